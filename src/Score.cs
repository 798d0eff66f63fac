/*
 * Shows one player's score and counts it up or down one point per tick toward Main.scoreP1 or
 * Main.scoreP2. When the menu is open it resets the display once. When the clock reaches zero it
 * plays a zoom once. startWin shows a record banner for player one against the AI.
 */
using UnityEngine;
public class Score : MonoBehaviour
{
    Transform t;
    tk2dTextMesh sText;
    tk2dTextMesh swText;
    bool isP1;
    Transform record;
    /// <summary>
    /// Seconds between display ticks. After a tick, d is refilled to dm and needs at least one more
    /// fixed step to reach zero; with a fixedDeltaTime of 0.02, ticks come every other step.
    /// </summary>
    const float dm = 0.02f;
    float d = dm;
    int shownScore;
    bool winZoomed;
    bool reseted;
    General g;
    void Start ()
    {
        t = transform;
        sText = t.GetComponent<tk2dTextMesh> ();
        swText = t.FindChild ("W").GetComponent<tk2dTextMesh> ();
        if (t.name == "ScoreP1") {
            isP1 = true;
            record = t.FindChild ("Record");
        } else {
            isP1 = false;
        }
        g = GameObject.Find ("Main Camera").GetComponent<General> ();
    }
    public void startWin ()
    {
        int highScore;
        // quickOn decides which stored high score applies.
        if (PlayerPrefs.GetInt ("quickOn") != 1) {
            highScore = PlayerPrefs.GetInt ("highscore");
        } else {
            highScore = PlayerPrefs.GetInt ("highscoreQuick");
        }
        // A score equal to the stored high score also shows the banner, while a score of 0 never
        // does.
        if (isP1 && Main.aiOn && Main.scoreP1 >= highScore && Main.scoreP1 > 0) {
            record.animation.Play ("RecordShow");
        }
    }
    void FixedUpdate ()
    {
        if (!Main.gameOn && Main.menuOn) {
            // reseted makes the reset run once per menu visit; the else branch re-arms it.
            if (!reseted) {
                shownScore = 0;
                reseted = true;
                sText.text = "0";
                swText.text = "0";
                sText.Commit ();
                swText.Commit ();
                t.animation.Play ("ScoreBounce");
                if (isP1) {
                    record.animation.Play ("InstaHideMove");
                }
            }
        } else {
            reseted = false;
            if (d <= 0) {
                int a;
                if (isP1) {
                    a = Main.scoreP1;
                } else {
                    a = Main.scoreP2;
                }
                // The display moves one point per tick, so a jump from 0 to 10 takes ten ticks.
                if (shownScore != a) {
                    if (a > shownScore) {
                        shownScore ++;
                    } else {
                        shownScore --;
                    }
                }
                sText.text = shownScore.ToString ();
                swText.text = shownScore.ToString ();
                sText.Commit ();
                swText.Commit ();
                // winZoomed plays the zoom once per clock expiry and re-arms when the clock is
                // positive again. It is checked only on tick steps.
                if (g.clock <= 0 && !winZoomed) {
                    t.animation.Play ("ScoreZoomIn");
                    winZoomed = true;
                } else if (g.clock > 0) {
                    winZoomed = false;
                }
                d = dm;
            } else {
                d -= 1 * Time.fixedDeltaTime;
            }
        }
    }
}

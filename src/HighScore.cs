/*
 * While the menu is on, shows the stored best score, "highscore" when the parent is named "Normal"
 * and "highscoreQuick" otherwise, in this text mesh and its "W" child, committing both each step.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {
	Transform t;
	tk2dTextMesh score;
	tk2dTextMesh scoreW;
	bool isNormal;

	void Start () {
		t = transform;
		score = t.GetComponent<tk2dTextMesh>();
		scoreW = t.FindChild("W").GetComponent<tk2dTextMesh>();
		if (t.parent.name == "Normal")
			isNormal = true;
	}

	void FixedUpdate () {
		if (Main.menuOn) {
			if (isNormal) {
				score.text = "" + PlayerPrefs.GetInt("highscore");
				scoreW.text = "" + PlayerPrefs.GetInt("highscore");
			}else{
				score.text = "" + PlayerPrefs.GetInt("highscoreQuick");
				scoreW.text = "" + PlayerPrefs.GetInt("highscoreQuick");
			}
			score.Commit();
			scoreW.Commit();
		}
	}
}

/*
 * Drives one pop-up creature, which is a normal mole, a long mole or a bunny depending on the
 * GameObject's name. Start caches scene references and hides the object. Each later activation
 * goes through OnEnable to bringToLife, which picks a look, restores health and plays the rise
 * animation. A caller reports hits through getHit, and knock-downs and timeouts hand control back
 * through General.startNewMole. All instances share the static Main.moleAlive flag and the alive
 * and dead timers that FixedUpdate advances.
 */
using UnityEngine;
public class Mole : MonoBehaviour
{
    Transform t;
    Transform p;
    General g;
    Transform bCont;
    Transform mCont;
    Transform back;
    Transform faces;
    GameObject fn;
    GameObject fh1;
    GameObject fh2;
    Transform eyes;
    GameObject bunnyhat;
    GameObject helmet;
    GameObject brown;
    GameObject gray;
    Rigidbody tc;
    Transform star;
    Transform longstar;
    ParticleSystem ps;
    ParticleSystem dps;
    ParticleSystem hps;
    Hammer h1;
    Hammer h2;
    /// <summary>
    /// Start sets at most one of isNormal, isBunny and isLong from the object's name; isHelmet is
    /// chosen again on every spawn.
    /// </summary>
    bool isNormal;
    bool isBunny;
    bool isLong;
    bool isHelmet;
    bool startedOnce;
    /// <summary>
    /// Number of hits the long mole absorbs before the next hit knocks it down; bringToLife
    /// restores longHP to this value.
    /// </summary>
    const int longHPMax = 20;
    int longHP = longHPMax;
    Transform[] glasses;
    Transform glassesT;
    GameObject mouthO;
    /// <summary>
    /// On first activation Unity calls OnEnable before Start, so startedOnce is still false and
    /// bringToLife is skipped until these references exist.
    /// </summary>
    void Start ()
    {
        t = transform;
        p = t.parent;
        g = GameObject.Find ("Main Camera").GetComponent<General> ();
        bCont = GameObject.Find ("BackContainer").transform;
        back = bCont.FindChild ("Grounds").FindChild ("Back");
        mCont = t.parent.transform;
        faces = t.FindChild ("Faces");
        fn = faces.FindChild ("FaceNormal").gameObject;
        fh1 = faces.FindChild ("FaceHurt1").gameObject;
        fh2 = faces.FindChild ("FaceHurt2").gameObject;
        eyes = fn.transform.FindChild ("Eyes");
        fh1.SetActive (false);
        fh2.SetActive (false);
        tc = GameObject.Find ("ThingConnector").rigidbody;
        star = GameObject.Find ("Star").transform;
        ps = GameObject.Find ("HurtParticles").transform.FindChild ("Particle System").GetComponent<ParticleSystem> ();
        dps = GameObject.Find ("DisappearParticles").transform.FindChild ("Particle System").GetComponent<ParticleSystem> ();
        h1 = GameObject.Find ("Hammer1").GetComponent<Hammer> ();
        h2 = GameObject.Find ("Hammer2").GetComponent<Hammer> ();
        glassesT = t.FindChild ("Faces").FindChild ("GlassesContainer");
        glasses = glassesT.GetComponentsInChildren<Transform> ();
        mouthO = t.FindChild ("Faces").FindChild ("FaceNormal").FindChild ("MouthOpen").gameObject;
        startedOnce = true;
        if (t.name == "Bunny") {
            isBunny = true;
            // Deactivating hides the creature until something re-enables it; the remaining lookups
            // in Start still run in this call.
            gameObject.SetActive (false);
        }
        // Bunny objects skip the Gray and Brown lookups, so gray and brown stay null for them.
        if (!isBunny) {
            gray = t.FindChild ("Gray").gameObject;
            brown = t.FindChild ("Brown").gameObject;
        }
        if (t.name == "MoleLong") {
            isLong = true;
            gameObject.SetActive (false);
            hps = t.FindChild ("HitParticles").transform.FindChild ("Particle System").GetComponent<ParticleSystem> ();
            longstar = t.FindChild ("LongStar");
        }
        if (t.name == "Mole") {
            isNormal = true;
            bunnyhat = t.FindChild ("BunnyHat").gameObject;
            bunnyhat.SetActive (false);
            helmet = t.FindChild ("Helmet").gameObject;
            helmet.SetActive (false);
            gameObject.SetActive (false);
        }
    }
    void OnEnable ()
    {
        if (startedOnce) {
            bringToLife ();
        }
    }
    /// <summary>
    /// Shows at most one randomly chosen pair of glasses and then makes sure the container itself
    /// is visible.
    /// </summary>
    void activateGlasses ()
    {
        int a = 0;
        int rand = Random.Range (0, glasses.Length - 1);
        foreach (Transform glass in glasses) {
            // Entries with these names are never toggled, but the counter still advances past
            // them, so each index keeps its fixed position in the array.
            if (glass.transform.name != "GlassesS" && glass.transform.name != "C" && glass.transform.name != "SSB") {
                if (a == rand) {
                    glass.gameObject.SetActive (true);
                } else {
                    glass.gameObject.SetActive (false);
                }
            }
            a ++;
        }
        glassesT.gameObject.SetActive (true);
    }
    void activateMouth ()
    {
        // About 30% of spawns show the open mouth.
        if (Random.value < 0.3f) {
            mouthO.SetActive (true);
        } else {
            mouthO.SetActive (false);
        }
    }
    /// <summary>
    /// Returns 0 when the hit changes nothing or only knocks off a helmet, 1 for a long-mole hit
    /// that leaves it standing, and 2 when the creature is knocked down.
    /// </summary>
    public int getHit (bool isH1, bool isPerfect)
    {
        int hitResult = 0;
        // Hits from a hammer whose hasMissed flag is set fall through and return 0.
        if ((isH1 && !h1.hasMissed) || (!isH1 && !h2.hasMissed)) {
            // mCont is the same transform as p. While its rise or previous hit animation is still
            // playing, long-mole hits are ignored.
            if (Main.moleAlive && isLong && !mCont.animation.isPlaying) {
                p.animation.Play ("MoleLongHit");
                // Example: longHP starts at 20. Hits 1 to 20 each return 1 and bring it down to 0,
                // and hit 21 takes the else branch and returns 2.
                if (longHP > 0) {
                    AudioManager.PlaySoundRandomPitchWithVolume (1, 0.12f, Random.Range (0.2f, 0.5f));
                    AudioManager.PlaySoundRandomPitchWithVolume (5, 0.12f, Random.Range (0.3f, 0.6f));
                    faces.animation.Play ("FacesHitLong2");
                    eyes.animation.Play ("BlinkForced");
                    // Each surviving hit sinks the long mole by 0.25, which adds up to 5 units
                    // after 20 hits; bringToLife resets localPosition to zero.
                    t.localPosition += new Vector3 (0, -0.25f, 0);
                    longHP --;
                    hitResult = 1;
                    hps.Emit (5);
                    longstar.animation.Stop ();
                    longstar.rotation = Quaternion.identity;
                    longstar.Rotate (Vector3.forward * Random.Range (-15f, 15f));
                    longstar.animation.Play ();
                } else {
                    hitResult = 2;
                    AudioManager.PlaySoundRandomPitchWithVolume (1, 0.1f, Random.Range (0.9f, 1));
                    AudioManager.PlaySoundRandomPitchWithVolume (5, 0.12f, Random.Range (0.3f, 0.6f));
                    faces.animation.Play ("FacesHitLong");
                    if (Random.value < 0.6f) {
                        fh1.SetActive (true);
                    } else {
                        fh2.SetActive (true);
                    }
                    fn.SetActive (false);
                    // moleAlive is cleared before startNewMole runs, so repeated hits on the
                    // falling mole fail the moleAlive checks and return 0.
                    Main.moleAlive = false;
                    p.animation.Play ("MoleDown");
                    AudioManager.PlaySoundDelayedRandomPitchVolume (8, 0.65f, 0.1f, Random.Range (0.1f, 0.15f));
                    if (isH1) {
                        bCont.animation.Play ("GameShake2");
                    } else {
                        bCont.animation.Play ("GameShake2B");
                    }
                    back.animation.Play ("BackZoom");
                    star.rotation = Quaternion.identity;
                    star.Rotate (Vector3.forward * Random.Range (-15f, 15f));
                    star.animation.Play ();
                    ps.Emit (20);
                    g.startNewMole (false);
                }
            } else if (Main.moleAlive && !isLong && !isHelmet) {
                hitResult = 2;
                AudioManager.PlaySoundRandomPitchWithVolume (1, 0.1f, Random.Range (0.9f, 1));
                AudioManager.PlaySoundRandomPitchWithVolume (5, 0.12f, Random.Range (0.3f, 0.6f));
                if (isBunny) {
                    AudioManager.PlaySoundDelayedRandomPitchVolume (9, 0.12f, 0.02f, Random.Range (0.55f, 0.65f));
                }
                if (Random.value < 0.5f) {
                    faces.animation.Play ("FacesHit");
                } else {
                    faces.animation.Play ("FacesHit2");
                }
                if (Random.value < 0.6f) {
                    fh1.SetActive (true);
                } else {
                    fh2.SetActive (true);
                }
                fn.SetActive (false);
                Main.moleAlive = false;
                p.animation.Play ("MoleDown");
                AudioManager.PlaySoundDelayedRandomPitchVolume (8, 0.65f, 0.1f, Random.Range (0.1f, 0.15f));
                if (isPerfect) {
                    if (isH1) {
                        bCont.animation.Play ("GameShake2");
                    } else {
                        bCont.animation.Play ("GameShake2B");
                    }
                } else {
                    if (isH1) {
                        bCont.animation.Play ("GameShake");
                    } else {
                        bCont.animation.Play ("GameShakeB");
                    }
                }
                back.animation.Play ("BackZoom");
                star.rotation = Quaternion.identity;
                star.Rotate (Vector3.forward * Random.Range (-15f, 15f));
                star.animation.Play ();
                ps.Emit (20);
                g.startNewMole (false);
            } else if (isHelmet) {
                if (Random.value < 0.5f) {
                    helmet.animation.Play ("HelmetDrop1");
                } else {
                    helmet.animation.Play ("HelmetDrop2");
                }
                AudioManager.PlaySoundRandomPitchWithVolume (11, 0.03f, Random.Range (0.4f, 0.55f));
                isHelmet = false;
                AudioManager.PlaySoundRandomPitchWithVolume (12, 0.12f, Random.Range (0.4f, 0.6f));
                AudioManager.PlaySoundRandomPitchWithVolume (5, 0.12f, Random.Range (0.3f, 0.6f));
                faces.animation.Play ("FacesHit");
                eyes.animation.Play ("BlinkForced");
                longHP --;
                hitResult = 0;
                ps.Emit (5);
            }
        }
        return hitResult;
    }
    /// <summary>
    /// Only the bunny calls this, from FixedUpdate; the moleAlive check makes repeated calls
    /// harmless.
    /// </summary>
    void timeOut ()
    {
        if (Main.moleAlive) {
            Main.moleAlive = false;
            p.animation.Play ("MoleDownTimed");
            if (Main.gameOn) {
                AudioManager.PlaySoundRandomPitchWithVolume (8, 0.1f, Random.Range (0.1f, 0.2f));
            }
            g.startNewMole (false);
        }
    }
    /// <summary>
    /// Runs on every re-activation after Start. It resets the shared timers and per-spawn state and
    /// sets moleAlive to true.
    /// </summary>
    void bringToLife ()
    {
        Main.moleDeadTime = 0;
        if (!isBunny) {
            if (Random.value < 0.5f) {
                gray.SetActive (true);
                brown.SetActive (false);
            } else {
                gray.SetActive (false);
                brown.SetActive (true);
            }
        }
        if (Main.gameOn) {
            if (!isLong) {
                AudioManager.PlaySoundRandomPitchWithVolume (7, 0.1f, Random.Range (0.5f, 0.7f));
            } else {
                AudioManager.PlaySoundRandomPitchWithVolume (18, 0.1f, Random.Range (0.5f, 0.7f));
            }
        }
        // A long mole also resets the combo count in Main and zooms the view out.
        if (isLong) {
            Main.resetCombos ();
            bCont.animation.Play ("GameZoomOut2");
        }
        // Once normalMolesSpawned exceeds 1, a helmet appears with probability 0.9 × 0.12 ≈ 10.8%
        // and a bunny hat with 10%. Before that, neither appears.
        if (isNormal) {
            isHelmet = false;
            helmet.SetActive (false);
            if (Random.value < 0.9f) {
                bunnyhat.SetActive (false);
                if (Main.normalMolesSpawned > 1 && Random.value < 0.12f) {
                    helmet.SetActive (true);
                    helmet.animation.Play ("HelmetReset");
                    isHelmet = true;
                } else {
                    helmet.SetActive (false);
                }
            } else {
                if (Main.normalMolesSpawned > 1) {
                    bunnyhat.SetActive (true);
                } else {
                    bunnyhat.SetActive (false);
                }
                helmet.SetActive (false);
            }
        }
        // These lines undo the sinking and damage from the last long-mole hits and switch back
        // from the hurt faces.
        t.localPosition = Vector3.zero;
        longHP = longHPMax;
        Main.moleAliveTime = 0;
        fh1.SetActive (false);
        fh2.SetActive (false);
        fn.SetActive (true);
        Main.moleAlive = true;
        p.animation.Play ("MoleUp");
        activateGlasses ();
        activateMouth ();
    }
    /// <summary>
    /// Adds fixedDeltaTime to moleAliveTime or moleDeadTime, so both count seconds.
    /// </summary>
    void FixedUpdate ()
    {
        if (Main.moleAlive) {
            Main.moleAliveTime += 1 * Time.fixedDeltaTime;
            // A bunny that stays up longer than 1.2 seconds leaves by itself.
            if (isBunny && Main.moleAliveTime > 1.2f) {
                timeOut ();
            }
        } else {
            Main.moleDeadTime += 1 * Time.fixedDeltaTime;
        }
        // When the game stops while a creature is up, it drops at once with a burst of 30
        // particles, without calling startNewMole.
        if (!Main.gameOn && Main.moleAlive) {
            Main.moleAlive = false;
            p.animation.Play ("MoleDownInstant");
            dps.Emit (30);
        }
    }
}

/*
 * Shows the clock from General on the Main Camera as m:ss in two text meshes and animates each
 * change. At 10 or less it adds alternating tick sounds, and it slides the pause button in while
 * time remains and out when it runs out.
 */
using UnityEngine;

public class ClockText : MonoBehaviour {

	private Transform t;

	private tk2dTextMesh txt;
	private tk2dTextMesh txtW;
	private General g;

	private int clock;
	private bool visible;
	
	private Transform pauseButton;

	void Start () {
	
		t = transform;
		
		txt = t.GetComponent<tk2dTextMesh>();
		txtW = t.FindChild("W").GetComponent<tk2dTextMesh>();
		
		g = GameObject.Find("Main Camera").GetComponent<General>();
		
		pauseButton = t.parent.parent;
	}
	
	public void showClock() {
	
		if (clock > 0 && !visible && Main.gameOn) {
			visible = true;
			
			pauseButton.animation.Play("PauseButtonIn");
		}
		
	}
		
	public void hideClock() {
	
		if (clock <= 0 && visible) {
			visible = false;
			
			pauseButton.animation.Play("PauseButtonOut");
		}
	}
	
	void FixedUpdate() {

		showClock();
		hideClock();
		
		// Redraws only when the value from General changes and is zero or more, so each new second
		// triggers one animation and one sound.
		if (g.clock != clock && g.clock > -1) {
	
			clock = g.clock;
	
			if (clock < 0) {

				clock = 0;
	
			}
	
			if (clock > 10) {
		
				t.animation.Play("ClockSecond");  
		
			} else {
		
				if (clock % 2 == 0) {
			
					t.animation.Play("ClockHurry1");  
					AudioManager.PlaySoundRandomPitchWithVolume(13, 0.02f, 0.5f);
			
				} else {
			
					t.animation.Play("ClockHurry2");  
					AudioManager.PlaySoundRandomPitchWithVolume(14, 0.02f, 0.5f);
				}
			}
		
		
			// For example, 75 gives mins 1 and secs 15, shown as 1:15, while 65 is padded to 1:05.
			int mins = clock/60;
			int secs = clock%60;
		
				string s = string.Empty;
				if (secs < 10) {
					s = "0";
				}
			
	
			string result = mins + ":" + s + secs;
		
			txt.text = result;
			txtW.text = txt.text;
			
			txt.Commit();
			txtW.Commit();
		}
		
	}

}

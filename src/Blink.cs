/*
 * Plays sound 10 quietly with a slight random pitch, only while Main.moleAlive and Main.gameOn are
 * both true.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

	void Start () {
	}
	
	public void blinkSound() {
	
		if (Main.moleAlive && Main.gameOn) {
	
			AudioManager.PlaySoundRandomPitchWithVolume(10, 0.12f, 0.6f);
		}
		
	}
}

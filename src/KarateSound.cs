/*
 * Plays a random sound, index 2 to 4, at a random pitch.
 */
using UnityEngine;

public class KarateSound : MonoBehaviour {

	void Start () {
	
	}

	public void playKarate () {
		AudioManager.PlaySoundRandomPitch(Random.Range (2,5), 0.1f);
	}
}

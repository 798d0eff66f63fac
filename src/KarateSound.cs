using UnityEngine;

public class KarateSound : MonoBehaviour {

	void Start () {
	
	}

	public void playKarate () {
	}
}

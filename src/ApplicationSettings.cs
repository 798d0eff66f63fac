/*
 * Asks the engine for 60 frames per second once, when the component starts.
 */
using UnityEngine;

public class ApplicationSettings : MonoBehaviour {

	void Start () {
	
		Application.targetFrameRate = 60;
		
	}
}

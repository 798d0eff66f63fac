/*
 * Once at start, sets the x position of four named objects to the aspect ratio times 7.2, positive
 * or negative depending on the name, and keeps their local y.
 */
using UnityEngine;

public class Anchor : MonoBehaviour {

	private Transform t;

	private float y;
	
	void Start () {
	
		float sW = Screen.width;
		float sH = Screen.height;
	
		float ratio = (sW / sH);
	
		// At 1920x1080 the ratio is about 1.778, so the multiplier is 12.8 and GUIP1 lands at x =
		// 12.8.
		float multiplier = ratio * 7.2f;
	
		t = transform;
		y = t.localPosition.y;
	
		if (t.name == "GUIP1") {

			t.localPosition = new Vector3((1 * multiplier), y, 0);

		} else if (t.name == "GUIP2") {
		
			t.localPosition = new Vector3((-1 * multiplier), y, 0);
		
		}  else if (t.name == "MMHighscoreContainer") {

			t.localPosition = new Vector3((1 * multiplier), y, 0);

		} else if (t.name == "MMGC") {
		
			t.localPosition = new Vector3((-1 * multiplier), y, 0);
		
		} 
	}
}

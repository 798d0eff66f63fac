/*
 * Starts each cloud container's drift animation and, by the container's own name, sets where its
 * Cloud1 clip begins and how fast it runs. It then gives the child named Cloud its own stretch
 * speed and a random start between 0 and 4.5 s, so the clouds don't stretch in step. A container
 * with any other name only plays its clip as it stands. On low-end devices the child's stretch is
 * stopped after it is set up.
 */
using UnityEngine;

public class CloudContainer : MonoBehaviour {

	private Transform t;
	private Transform c;

	void Start () {
	
		t = transform;
		c = t.FindChild("Cloud");
		
		t.animation.Play();

		if (t.name == "CloudContainer1") {
		
			t.animation["Cloud1"].time = 12;
			t.animation["Cloud1"].speed = 0.4f;
		
			c.animation["CloudStretch"].speed = 0.85f;
			c.animation["CloudStretch"].time = Random.Range(0.0f, 4.5f);
		
		} else if (t.name == "CloudContainer2") {
		
			t.animation["Cloud1"].time = 25;
			t.animation["Cloud1"].speed = 0.5f;
			
			c.animation["CloudStretch"].speed = 0.95f;
			c.animation["CloudStretch"].time = Random.Range(0.0f, 4.5f);
			
		
		} else if (t.name == "CloudContainer3") {
		
			t.animation["Cloud1"].time = 30;
			t.animation["Cloud1"].speed = 0.45f;
			
			c.animation["CloudStretch"].speed = 0.9f;
			c.animation["CloudStretch"].time = Random.Range(0.0f, 4.5f);
			
		
		} else if (t.name == "CloudContainer4") {
		
			t.animation["Cloud1"].time = 5;
			t.animation["Cloud1"].speed = 0.35f;
			
			c.animation["CloudStretch"].speed = 0.8f;
			c.animation["CloudStretch"].time = Random.Range(0.0f, 4.5f);
			
		
		} else if (t.name == "CloudContainer5") {
		
			t.animation["Cloud1"].time = 20;
			t.animation["Cloud1"].speed = 0.55f;
			
			c.animation["CloudStretch"].speed = 1.0f;
			c.animation["CloudStretch"].time = Random.Range(0.0f, 4.5f);
			
		
		} else if (t.name == "CloudContainer9") {
		
			t.animation["Cloud1"].time = 0;
			t.animation["Cloud1"].speed = 0.3f;
			
			

			c.animation["CloudStretch"].speed = 0.75f;
			c.animation["CloudStretch"].time = Random.Range(0.0f, 4.5f);
			
		
		}
		
		if (Main.isLowend) {
			
			c.animation.Stop();
		}
		
	}
	
}

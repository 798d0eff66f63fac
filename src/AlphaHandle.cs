/*
 * Keeps the sprite's starting RGB and, on every physics step, reapplies it with the alpha taken
 * from the public field a.
 */
using UnityEngine;

public class AlphaHandle : MonoBehaviour {
	
	private tk2dSprite s;
	public float a;
	float r;
	float g;
	float b;

	void Start () {

		s = transform.GetComponent<tk2dSprite>();
		r = s.color.r;
		g = s.color.g;
		b = s.color.b;
	
	}
	

	void FixedUpdate () {
		
		s.color = new Color(r, g, b, a);
	}
}

/*
 * Remembers the starting local positions of six named children and can put them all back on
 * request.
 */
using UnityEngine;

public class Back : MonoBehaviour {

	private Transform t;
	
	private Transform thing1;	
	private Transform thing2;	
	private Transform thing3;	
	private Transform thing4;	
	private Transform thingBigger1;		
	private Transform thingBigger2;		
	
	private Vector3 pos1;	
	private Vector3 pos2;	
	private Vector3 pos3;	
	private Vector3 pos4;	
	private Vector3 pos5;	
	private Vector3 pos6;
	
	void Start () {
	
		t = transform;
		
		thing1 = t.FindChild("Thing1");
		thing2 = t.FindChild("Thing2");
		thing3 = t.FindChild("Thing3");
		thing4 = t.FindChild("Thing4");
		thingBigger1 = t.FindChild("ThingBigger1");
		thingBigger2 = t.FindChild("ThingBigger2");
		
		// These are captured in Start, so resetPositions restores the layout the children had when
		// the scene began, whatever has moved them since.
		pos1 = thing1.localPosition;
		pos2 = thing2.localPosition;
		pos3 = thing3.localPosition;
		pos4 = thing4.localPosition;
		pos5 = thingBigger1.localPosition;
		pos6 = thingBigger2.localPosition;
	
	}
	
	/// <summary>
	/// Other scripts call this; it must run only after Start, because the fields are empty before
	/// then.
	/// </summary>
	public void resetPositions() {
		 
		 thing1.localPosition = pos1;
		 thing2.localPosition = pos2;
		 thing3.localPosition = pos3;
		 thing4.localPosition = pos4;
		 thingBigger1.localPosition = pos5;
		 thingBigger2.localPosition = pos6;
	}
		
}

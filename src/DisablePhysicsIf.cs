/*
 * On low-end devices, removes this object's physics at start: first any spring or fixed joint,
 * then its Rigidbody.
 */
using UnityEngine;

public class DisablePhysicsIf : MonoBehaviour {

	void Start () {
	
		if (Main.isLowend) {
			
			Rigidbody r = transform.GetComponent<Rigidbody>();
			SpringJoint s = transform.GetComponent<SpringJoint>();
			FixedJoint fix = transform.GetComponent<FixedJoint>();
		
			if (s != null) {
				Object.Destroy(s);
			}	
			
			
			if (fix != null) {
				Object.Destroy(fix);
			}	
				
			
			Object.Destroy(r);
		}
	
	}
}

/*
 * Each physics step, while the wheel touches ground, this sets both its sideways and forward
 * stiffness to the static friction of the touched collider's physic material.
 */
using UnityEngine;

public class WheelFriction : MonoBehaviour {


	private WheelFrictionCurve sidewaysFriction;
	private WheelFrictionCurve forwardFriction;
	private WheelCollider wheelCollider;
	void Start () {
		wheelCollider = GetComponent<WheelCollider>();
		// The curves saved here supply every field except stiffness, so those fields keep their
		// Start values. When there is no ground hit, the last stiffness stays in place.
		this.sidewaysFriction=wheelCollider.sidewaysFriction;
		this.forwardFriction=wheelCollider.forwardFriction;
	}

	void FixedUpdate () {
		WheelHit wheelHit;
	
		if (wheelCollider.GetGroundHit(out wheelHit)) {
			Debug.Log (wheelHit.collider.tag+"::"+wheelHit.collider.material.staticFriction);
			this.sidewaysFriction.stiffness=wheelHit.collider.material.staticFriction;
			this.forwardFriction.stiffness=wheelHit.collider.material.staticFriction;
			wheelCollider.sidewaysFriction=this.sidewaysFriction;
			wheelCollider.forwardFriction=this.forwardFriction;
		}

	}
}

/*
 * Logs this wheel's forward stiffness at start and every frame. When the wheel enters a trigger
 * tagged Grass, its forward and sideways stiffness switch to the grass values.
 */
using UnityEngine;

public class WheelEffect : MonoBehaviour {

	[Tooltip("The corresponding wheel of this script")]
	public WheelCollider wheel;
	[Tooltip("The grass forward property")]
	public float grassFwdStiffness=0.5f;
	[Tooltip("The grass side property")]
	public float grassSideStiffness=0.5f;

	void Start () {
		Debug.Log("initial forward stiffness:"+wheel.forwardFriction.stiffness);
	}

	void Update () {
		Debug.Log("current forward stiffness:"+wheel.forwardFriction.stiffness);
	}

	void OnCollisionEnter(Collision coll)
	{
		Debug.Log("collisions");
	}

	void OnTriggerEnter(Collider other){
		Debug.Log("trigger");
		if (other.tag=="Grass") {
			Debug.Log("GRAAAASSSSS");
			// The friction curves are structs, so each one is copied, edited and assigned back;
			// editing the copy alone would leave the wheel unchanged.
			WheelFrictionCurve forwardFriction=wheel.forwardFriction;
			WheelFrictionCurve sidewaysFriction=wheel.sidewaysFriction;
			sidewaysFriction.stiffness=grassSideStiffness;
			forwardFriction.stiffness=grassFwdStiffness;
			wheel.forwardFriction=forwardFriction;
			wheel.sidewaysFriction=sidewaysFriction;
							
			
		}
	}
	void OnTriggerExit(Collider other){

	}
}

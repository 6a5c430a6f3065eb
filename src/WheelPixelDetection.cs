/*
 * Each frame, unless the car is jumping, this asks the GroundManager to apply the ground under the
 * wheel. Ground types such as WaterGround and SpaceGround then call back into the fall actions and
 * StopTrailOnWheels defined here.
 */
using UnityEngine;

public class WheelPixelDetection : MonoBehaviour {
	[Tooltip("The type of ground that can be found by the wheel.")]
	public GroundManager.groundIds groundType;
	[Tooltip("The wheel that detect the ground")]
	public WheelCollider wheelCollider;
	[Tooltip("Wheel script that can change the color of the wheel.")]
	public Wheel wheel;
	private FallInWater _fallInWater;
	private FallInSpace _fallInSpace;
	[Tooltip("GetWheels script that contains all wheels")]
	public GetWheels getWheels;
	private GroundManager _groundManager;


	void Start () {
		// Start replaces the inspector values of wheelCollider and wheel with components on this
		// same object. The fall components come from the getWheels object.
		wheelCollider = GetComponent<WheelCollider>();
		wheel=GetComponent<Wheel>();
		_groundManager=GameObject.Find("GroundManager").GetComponent<GroundManager>();
		_fallInWater=getWheels.gameObject.GetComponent<FallInWater>();
		_fallInSpace=getWheels.gameObject.GetComponent<FallInSpace>();
	}

	void Update () {
		if(!getWheels.jumping.isJumping){
			_groundManager.applyGroundToWheel(this);
		}
	
	}

	public void fallInWaterAction(){
		_fallInWater.newWheelInWater();
	}
	public void fallInSpaceAction(){
		_fallInSpace.newWheelInSpace();
	}
	public void StopTrailOnWheels(){
		for(int i=0;i<getWheels.wheels.Length;i++){
			getWheels.wheels[i].wheel.StopTrail();
		}
	}
}

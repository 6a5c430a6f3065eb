/*
 * Logs the wheel and starts the water fall. It then stops every wheel's trail and this wheel's
 * smoke.
 */
using UnityEngine;

public class WaterGround : GroundType {

	public override void applyGround (WheelPixelDetection wpd)
	{

		Debug.Log ("on water " + wpd.wheel.name);
			wpd.fallInWaterAction ();
			wpd.StopTrailOnWheels();
			wpd.wheel.StopSmoke();

	}
}

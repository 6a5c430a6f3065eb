/*
 * Skips the base effect and starts the space fall. It then stops every wheel's trail and this
 * wheel's smoke.
 */
using UnityEngine;

public class SpaceGround : GroundType {

	public override void applyGround (WheelPixelDetection wpd)
	{
		wpd.fallInSpaceAction ();
		wpd.StopTrailOnWheels();
		wpd.wheel.StopSmoke();
	}
}

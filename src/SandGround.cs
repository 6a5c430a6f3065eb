/*
 * Runs the base ground effect, then turns on trail and smoke for this wheel.
 */
using UnityEngine;

public class SandGround : GroundType {

	public override void applyGround (WheelPixelDetection wpd)
	{
		base.applyGround (wpd);
		ActiveTrailOnWheel(wpd.wheel);
		ActiveSmokeOnWheel (wpd.wheel);
	}
}

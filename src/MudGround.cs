/*
 * Mud applies the base friction, switches the wheel to the mud trail and stops any smoke.
 */
using UnityEngine;

public class MudGround : GroundType {

    public override void applyGround(WheelPixelDetection wpd)
    {
        base.applyGround(wpd);
        ActiveTrailOnWheel(wpd.wheel);
        wpd.wheel.StopSmoke();
    }
}

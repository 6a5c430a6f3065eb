/*
 * Grass applies the base friction, switches the wheel to the grass trail and stops any smoke.
 */
using UnityEngine;

public class GrassGround : GroundType
{
    public override void applyGround(WheelPixelDetection wpd)
    {
        base.applyGround(wpd);
        ActiveTrailOnWheel(wpd.wheel);
        wpd.wheel.StopSmoke();

    }
}

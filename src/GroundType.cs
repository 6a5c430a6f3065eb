/*
 * Base ground behaviour: sets the forward and sideways stiffness of the wheel collider from this
 * ground's values and offers trail and smoke helpers that use its own materials. Subclasses call
 * the base and then choose which effects to show.
 */
using UnityEngine;

public class GroundType : MonoBehaviour {
    public Material matTrail;
    public Material matSmoke;
    public float sideStifness = 1;
    public float forwardStifness = 1;

    public virtual void applyGround(WheelPixelDetection wpd)
    {
        // While steering is blocked, friction changes are skipped so the puddle's grip setting
        // survives; BlockSteering reapplies the ground once the block ends.
        if (wpd.getWheels.blockSteering.bloque)
            return;
        WheelCollider wc = wpd.wheelCollider;
        // WheelFrictionCurve is a struct, so the curves are copied, edited and assigned back;
        // editing the copies alone would not change the collider.
        WheelFrictionCurve forwardFriction = wc.forwardFriction;
        WheelFrictionCurve sidewaysFriction = wc.sidewaysFriction;
        forwardFriction.stiffness = forwardStifness;
        sidewaysFriction.stiffness = sideStifness;
        wc.forwardFriction = forwardFriction;
        wc.sidewaysFriction = sidewaysFriction;

    }

    public virtual void ActiveTrailOnWheel(Wheel wheel)
    {
        wheel.ActiveTrail(matTrail);
    }

    public virtual void ActiveSmokeOnWheel(Wheel wheel)
    {
        wheel.ActiveSmoke(matSmoke);
    }
}

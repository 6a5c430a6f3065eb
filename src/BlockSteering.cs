/*
 * Temporarily replaces the sideways friction of every wheel on the car and shows a given trail on
 * each wheel. Once the set duration has passed, it asks the GroundManager to reapply each wheel's
 * current ground settings. While bloque is true, GroundType.applyGround returns early, so ground
 * changes cannot overwrite the reduced grip until Update clears the flag.
 */
using UnityEngine;

public class BlockSteering : MonoBehaviour 
{
    public bool bloque = false;
    public float sideStifness;

    private float _bloqueDuration;
    private float _lastBloque;

    private GroundManager _groundManager;
    private GetWheels _wheels;

    void Start()
    {
        _wheels = GetComponent<GetWheels>();
        _groundManager = GameObject.Find("GroundManager").GetComponent<GroundManager>();
    }

    void Update()
    {
        // The block ends on the first frame where Time.time is past _lastBloque + _bloqueDuration;
        // for example, BloqueSteering(0.5) at t = 10 ends just after t = 10.5.
        if (bloque && _lastBloque + _bloqueDuration < Time.time)
        {
            // bloque is cleared before the loop because forceApplyGroundToWheel goes through
            // applyGround, which would otherwise return early and leave the blocked friction in
            // place.
            bloque = false;
            for (int i = 0; i < _wheels.wheels.Length; i++)
            {
                _groundManager.forceApplyGroundToWheel(_wheels.wheels[i]);
            }
        }
    }

    /// <summary>
    /// Calling this again while already blocked restarts the timer from now rather than adding to
    /// the remaining time.
    /// </summary>
    public void BloqueSteering(float duration, Material blueTrail)
    {
        _bloqueDuration = duration;
        _lastBloque = Time.time;
        bloque = true;
        for (int i = 0; i < _wheels.wheels.Length; i++)
        {
            WheelCollider wc = _wheels.wheels[i].wheelCollider;
            WheelFrictionCurve sidewaysFriction = wc.sidewaysFriction;
            sidewaysFriction.stiffness = sideStifness;
            wc.sidewaysFriction = sidewaysFriction;
            _wheels.wheels[i].wheel.ActiveTrail(blueTrail);
        }
    }
}

/*
 * Holds the car's wheel detectors and caches the Jumping and BlockSteering components found on the
 * same object, so wheels and grounds can reach them.
 */
using UnityEngine;

public class GetWheels : MonoBehaviour {
    public WheelPixelDetection[] wheels;

    public Jumping jumping;
    public BlockSteering blockSteering;

    void Start()
    {
        jumping = gameObject.GetComponent<Jumping>();
        blockSteering = GetComponent<BlockSteering>();
    }

    void Update()
    {

    }
}

/*
 * Moves this object's local position to follow the car. It uses the same groundLimit mapping as
 * GroundManager to turn world XZ into 0..1, then scales that to -0.65..0.65. A car at the world
 * origin gives fx = fy = 0.5 and a local position of (0, 0).
 */
using UnityEngine;

public class Pastille : MonoBehaviour 
{
    public Transform car;
    public Vector3 groundLimit = new Vector3(-80, 80, 160);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        float fx = (car.position.x - groundLimit.x) / groundLimit.z;
        float fy = 1 + (car.position.z - groundLimit.y) / groundLimit.z;
        Vector3 pos = transform.localPosition;
        pos.x = -0.65f + fx * 1.3f;
        pos.y = -0.65f + fy * 1.3f;
        transform.localPosition = pos;
	}
}

/*
 * Reads the colour under this wheel from navMap and sets the wheel's friction stiffness to grass
 * values on grassColor, or to normal values otherwise. The collider is only written to when the
 * ground kind changes.
 */
using UnityEngine;

public class WheelPixelDetection2 : MonoBehaviour {

	public Texture2D navMap;
	/// <summary>
	/// A value of -1 means the ground is not yet known, so the first frame always writes one set of
	/// values. 1 is grass and 0 is normal.
	/// </summary>
	private int groundType=-1;
	public Rect screenLimit;
	public WheelCollider wheelCollider;
	public float normalSideStifness=1f;
	public float normalForwardStifness=1f;
	public Color grassColor=new Color(0.2f,1.0f,0.0f,1.0f);
	public float grassSideStifness=0.2f;
	public float grassForwardStifness=0.2f;
	// Use this for initialization
	public void Start () {
		wheelCollider = GetComponent<WheelCollider>();
	}
	
	// Update is called once per frame
	void Update () {
		float rx = (transform.position.x - screenLimit.x) / (screenLimit.width);
		// Both axes divide by screenLimit.width. With screenLimit x=0, y=0 and width=100, a wheel
		// at x=25, z=-30 samples at rx 0.25 and ry 0.7.
		float ry = 1+(transform.position.z - screenLimit.y) / (screenLimit.width);
		Color c = navMap.GetPixelBilinear(rx, ry);

		// Colours are compared with ==, so a blended pixel at the edge of a grass area counts as
		// normal ground.
		if (c == grassColor) {
			if(groundType!=1){
				groundType=1;
				WheelFrictionCurve forwardFriction=wheelCollider.forwardFriction;
				WheelFrictionCurve sidewaysFriction=wheelCollider.sidewaysFriction;
				forwardFriction.stiffness=grassForwardStifness;
				sidewaysFriction.stiffness=grassSideStifness;
				wheelCollider.forwardFriction=forwardFriction;
				wheelCollider.sidewaysFriction=sidewaysFriction;
			}
		}
		else {
			if(groundType!=0){
				groundType=0;
				WheelFrictionCurve forwardFriction=wheelCollider.forwardFriction;
				WheelFrictionCurve sidewaysFriction=wheelCollider.sidewaysFriction;
				forwardFriction.stiffness=normalForwardStifness;
				sidewaysFriction.stiffness=normalSideStifness;
				wheelCollider.forwardFriction=forwardFriction;
				wheelCollider.sidewaysFriction=sidewaysFriction;
			}
		}
	}
}

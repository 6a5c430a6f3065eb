/*
 * Applies the base ground effect and stops this wheel's smoke at once. When the wheel has
 * changeColorTrail set, its trail stops stopTrailTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class TrackGround : GroundType {

	public float stopTrailTime=0.5f;

	public override void applyGround (WheelPixelDetection wpd)
	{
		base.applyGround (wpd);
		if (wpd.wheel.changeColorTrail)
						StartCoroutine (StopTrail (wpd.wheel));
		wpd.wheel.StopSmoke ();

	}
	private IEnumerator StopTrail(Wheel wheel){
		yield return new WaitForSeconds(stopTrailTime);
		wheel.StopTrail ();
	}
}

using UnityEngine;

/// <summary>
/// Drives the kart's Rigidbody along its forward: Move turns it and speeds it up, brakes it or
/// reverses it, never beyond MaxSpeed either way.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CarController : MonoBehaviour
{
	#region Public Members
	/// <summary>
	/// Top speed in units per second, forward and backward; LapAccelerator raises it lap after lap.
	/// </summary>
	public float MaxSpeed = 20f;
	/// <summary>
	/// Speed gained per second at full throttle, and lost per second when the throttle eases off.
	/// </summary>
	public float fAcceleration = 10f;
	/// <summary>
	/// Speed lost per second at full brake while the kart still goes forward.
	/// </summary>
	public float fBrake = 30f;
	/// <summary>
	/// Degrees turned per second at full steer.
	/// </summary>
	public float fSteerSpeed = 120f;
	/// <summary>
	/// Holds the kart where it stands: before the start, while it falls and waits to respawn, and
	/// after the finish.
	/// </summary>
	public bool stopTheCar = false;
	#endregion

	public float CurrentSpeed
	{
		get { return rigidbody.velocity.magnitude; }
	}

	#region Public Methods
	/// <summary>
	/// Called each physics step. accelBrake aims for that fraction of MaxSpeed: 1 is full speed
	/// ahead, 0.5 half of it; a negative value first brakes the kart to a stop at fBrake, then
	/// reverses it. steer from -1 (left) to 1 (right) turns the kart about its up axis.
	/// </summary>
	public void Move(float steer, float accelBrake)
	{
		if (stopTheCar)
		{
			rigidbody.velocity = Vector3.zero;
			return;
		}
		transform.rotation = Quaternion.AngleAxis(Mathf.Clamp(steer, -1f, 1f) * fSteerSpeed * Time.fixedDeltaTime, Vector3.up) * transform.rotation;

		float fSpeed = Vector3.Dot(rigidbody.velocity, transform.forward);
		float fTarget = Mathf.Clamp(accelBrake, -1f, 1f) * MaxSpeed;
		float fStep = ((accelBrake < 0f && fSpeed > 0f) ? fBrake : fAcceleration) * Time.fixedDeltaTime;
		if (fSpeed < fTarget)
		{
			fSpeed = Mathf.Min(fSpeed + fStep, fTarget);
		}
		else
		{
			fSpeed = Mathf.Max(fSpeed - fStep, fTarget);
		}
		// A push from a booster is cut back to the top speed at once.
		rigidbody.velocity = transform.forward * Mathf.Clamp(fSpeed, -MaxSpeed, MaxSpeed);
	}
	#endregion
}

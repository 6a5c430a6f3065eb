using UnityEngine;

/// <summary>
/// Follows its kart along the circuit: ProgressDistance is how far along the route the kart has
/// come, lap after lap. A kart without an enabled KartController is an AI kart, which this drives
/// itself, full throttle towards the route point fLookAhead beyond its progress.
/// </summary>
public class WaypointProgressTrackerRace : MonoBehaviour
{
	#region Public Members
	public WaypointCircuit circuit;
	/// <summary>
	/// How far beyond its progress along the route an AI kart aims.
	/// </summary>
	public float fLookAhead = 10f;
	/// <summary>
	/// An AI kart steers fully once its aim is this many degrees off its heading.
	/// </summary>
	public float fFullSteerAngle = 30f;
	#endregion

	#region Private Members
	private float fProgressDistance = 0f;
	private CarController scrptCar;
	private KartController scrptKart;
	#endregion

	/// <summary>
	/// Starts at 0 and only grows: driving back does not lower it.
	/// </summary>
	public float ProgressDistance
	{
		get { return fProgressDistance; }
	}

	#region MonoBehaviour Methods
	private void Start()
	{
		scrptCar = GetComponent<CarController>();
		scrptKart = GetComponent<KartController>();
	}

	/// <summary>
	/// The progress point moves on by as far as the kart has got past it along the route.
	/// </summary>
	private void Update()
	{
		WaypointCircuit.RoutePoint progressPoint = circuit.GetRoutePoint(fProgressDistance);
		float fAhead = Vector3.Dot(transform.position - progressPoint.position, progressPoint.direction);
		if (fAhead > 0f)
		{
			fProgressDistance += fAhead;
		}
	}

	private void FixedUpdate()
	{
		if (scrptKart != null && scrptKart.enabled)
		{
			return;
		}
		// The sine of the angle to the aim, from the aim's place in the kart's own frame.
		Vector3 vAim = transform.InverseTransformPoint(circuit.GetRoutePoint(fProgressDistance + fLookAhead).position);
		float fSine = vAim.magnitude > 0f ? vAim.x / vAim.magnitude : 0f;
		scrptCar.Move(fSine / Mathf.Sin(fFullSteerAngle * Mathf.Deg2Rad), 1f);
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Where a fallen kart comes back: the route point at its progress, facing along the route.
	/// </summary>
	public WaypointCircuit.RoutePoint getRespawnPoint()
	{
		return circuit.GetRoutePoint(fProgressDistance);
	}
	#endregion
}

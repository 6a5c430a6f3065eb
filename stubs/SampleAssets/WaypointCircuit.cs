// Stands in for Unity Sample Assets' WaypointCircuit: a closed route through its waypoints, in straight lines
// from one to the next and back to the first, with the route point (position, direction) at a distance along it.
using UnityEngine;

public class WaypointCircuit : MonoBehaviour
{
	public Transform[] waypoints;

	public struct RoutePoint
	{
		public Vector3 position;
		public Vector3 direction;

		public RoutePoint(Vector3 position, Vector3 direction)
		{
			this.position = position;
			this.direction = direction;
		}
	}

	/// <summary>The length of one lap of the route.</summary>
	public float Length
	{
		get
		{
			float length = 0;
			for (int i = 0; i < waypoints.Length; i++)
				length += Vector3.Distance(waypoints[i].position, waypoints[(i + 1) % waypoints.Length].position);
			return length;
		}
	}

	/// <summary>The point at that distance from the first waypoint, lap after lap, facing along its leg.</summary>
	public RoutePoint GetRoutePoint(float dist)
	{
		dist = Mathf.Repeat(dist, Length);
		for (int i = 0; ; i = (i + 1) % waypoints.Length)
		{
			Vector3 from = waypoints[i].position, leg = waypoints[(i + 1) % waypoints.Length].position - from;
			if (dist < leg.magnitude)
				return new RoutePoint(from + leg.normalized * dist, leg.normalized);
			dist -= leg.magnitude;
		}
	}
}

using UnityEngine;

/// <summary>
/// A kart wheel's marks: the trail it leaves and the smoke it raises, each drawn with the material
/// of the ground under it.
/// </summary>
public class Wheel : MonoBehaviour
{
	#region Public Members
	public Renderer trailRenderer;
	public Renderer smokeRenderer;

	/// <summary>
	/// True while a ground trail is shown, so the track knows there is one to stop.
	/// </summary>
	public bool changeColorTrail = false;
	#endregion

	#region Public Methods
	public void ActiveTrail(Material _matTrail)
	{
		trailRenderer.material = _matTrail;
		trailRenderer.enabled = true;
		changeColorTrail = true;
	}

	public void StopTrail()
	{
		trailRenderer.enabled = false;
		changeColorTrail = false;
	}

	public void ActiveSmoke(Material _matSmoke)
	{
		smokeRenderer.material = _matSmoke;
		smokeRenderer.enabled = true;
	}

	public void StopSmoke()
	{
		smokeRenderer.enabled = false;
	}
	#endregion
}

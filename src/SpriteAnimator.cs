using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a strip of sprites once on this object's SpriteRenderer, fFrameTime seconds a frame, then
/// hides it (the splash of a kart falling in the water).
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
	#region Public Members
	public Sprite[] tSprtFrames;
	public float fFrameTime = 0.1f;
	#endregion

	#region Public Methods
	/// <summary>
	/// Playing again while the strip runs starts it over from the first frame.
	/// </summary>
	public void Play()
	{
		StopCoroutine("PlayFrames");
		StartCoroutine("PlayFrames");
	}
	#endregion

	#region Private Methods
	private IEnumerator PlayFrames()
	{
		SpriteRenderer sprtRenderer = GetComponent<SpriteRenderer>();
		sprtRenderer.enabled = true;
		for (int i = 0; i < tSprtFrames.Length; i++)
		{
			sprtRenderer.sprite = tSprtFrames[i];
			yield return new WaitForSeconds(fFrameTime);
		}
		sprtRenderer.enabled = false;
	}
	#endregion
}

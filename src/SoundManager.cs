using UnityEngine;

/// <summary>
/// The race scene's sound bank: one clip per track event, which the track pieces take through
/// Instance when they set up their audio sources.
/// </summary>
public class SoundManager : MonoBehaviour
{
	#region Public Members
	/// <summary>
	/// The sound bank of the scene being played; set in Awake, so it must come before the pieces
	/// that read it in their own Awake.
	/// </summary>
	public static SoundManager Instance;

	public AudioClip countdownClip;
	public AudioClip boosterClip;
	public AudioClip fallInWaterClip;
	public AudioClip puddleClip;
	public AudioClip jumpClip;
	public AudioClip linePassedClip;
	#endregion

	#region MonoBehaviour Methods
	private void Awake()
	{
		Instance = this;
	}
	#endregion
}

///--------
/// File: Assets/Scripts/Tweaks/TWEAK_Sound.cs
/// Summary: Joue les sons des menus
using UnityEngine;

/// <summary>
/// Plays the menu clips, taken by name from the sound manager, at the global sound volume.
/// </summary>
public class TWEAK_Sound : MonoBehaviour
{
	public LANROREX_Sound scrptSound;
	public AudioSource asSource;

	public void PlaySoundMenu(string _sSoundName, float _fVolume)
	{
		asSource.clip = scrptSound.GetSoundByName(_sSoundName);
		asSource.volume = _fVolume * scrptSound.fGlobaleSoundVolume;
		asSource.Play();
	}
}

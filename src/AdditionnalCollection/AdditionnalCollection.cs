using UnityEngine;

namespace AdditionnalCollection {
	/// <summary>
	/// Relays an action string from a menu to its listeners.
	/// </summary>
	public delegate void CallBackMenuActionString(string _sAction);

	/// <summary>
	/// A playing source with the volume and pitch it is meant to play at, before the global volume.
	/// </summary>
	public class Sound {
		public AudioSource asSource;
		public float fVolume;
		public float fPitch;
	}
}

// Stand-in for UnityEngine's audio: AudioSource, AudioClip and AudioListener hold their values and nothing is
// heard; isPlaying follows Play, Stop and Pause, and Play starts the clip from its beginning.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Length in seconds (read-only in Unity; the host sets it when it makes a clip).</summary>
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time, minDistance = 1, maxDistance = 500, dopplerLevel = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; time = 0; }
		public void Stop() { isPlaying = false; time = 0; }
		public void Pause() => isPlaying = false;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}

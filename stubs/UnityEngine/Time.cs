// Stands in for UnityEngine.Time: a simulated clock that UnityHost.Step advances (never the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, realNow, fixedNow;

		/// <summary>Game time: each frame adds its step times timeScale.</summary>
		public static float time { get { return (float)now; } }
		/// <summary>The scaled step of this frame; fixedDeltaTime inside FixedUpdate.</summary>
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>Each frame adds its step, whatever timeScale is.</summary>
		public static float realtimeSinceStartup { get { return (float)realNow; } }

		// Whether game time has reached t, give or take the rounding of float steps (50 steps of 0.02f reach 1).
		internal static bool Reached(double t) { return now >= t - 1e-5; }
	}
}

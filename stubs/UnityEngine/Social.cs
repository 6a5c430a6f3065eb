// Stand-in for UnityEngine.Social (Game Center / Google Play Games): no sign-in service exists here, so the local
// user is never signed in and every request answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: no sign-in service here, not signed in");
				callback(false);
			}
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(localUser.authenticated);

		public static void ShowAchievementsUI() => Debug.Log("Social: achievements UI (not signed in)");
	}
}

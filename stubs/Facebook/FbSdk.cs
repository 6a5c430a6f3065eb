// Stands in for the Facebook SDK calls that FbConnect makes. A login answers with the test account of facebook.json
// in this folder and its friends, or with an error when its "refuseLogin" is true; a share posts nothing and answers
// that it was posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public class FbUser
	{
		public string id;
		public string first_name;
		public string last_name;
	}

	/// <summary>What a login answers: an error, or the user and their friends.</summary>
	public class FbLogIn
	{
		public string error;
		public FbUser user;
		public List<FbUser> friends;
	}

	public static class FbSdk
	{
		/// <summary>The settings file; tests point it at their own.</summary>
		public static string settingsFile = Path.Combine(AppContext.BaseDirectory, "Facebook", "facebook.json");

		public class Settings
		{
			public bool refuseLogin;
			public FbUser user;
			public List<FbUser> friends;
		}

		public static void Init() { Debug.Log("Facebook: initialised"); }

		public static void LogIn(Action<FbLogIn> onDone)
		{
			Settings settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(settingsFile), new JsonSerializerOptions { IncludeFields = true });
			onDone(settings.refuseLogin ? new FbLogIn { error = "login refused" } : new FbLogIn { user = settings.user, friends = settings.friends });
		}

		public static void Share(string message, Action<bool> onDone)
		{
			Debug.Log("Facebook: share \"" + message + "\" (posted nowhere)");
			onDone(true);
		}
	}
}

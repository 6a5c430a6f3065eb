///--------
/// File: Assets/Scripts/Achievements/GameCenter.cs
/// Summary: Game Center (Google Play Games on Android) through Social
using UnityEngine;

/// <summary>
/// The platform's sign-in and achievements through the engine's Social API.
/// </summary>
public class GameCenter
{
	/// <summary>
	/// Asks the platform sign-in. It is marked as shown, so that it is asked once.
	/// </summary>
	public static void Authenticate()
	{
		SaveDataManager.GameCenterShown = true;
		Social.localUser.Authenticate(delegate(bool _bSuccess)
		{
			Debug.Log("GameCenter authenticate::" + _bSuccess);
		});
	}

	public static void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Reports a completed achievement under its id on this platform.
	/// </summary>
	public static void ReportAchievement(SaveDataManager.Achievement _achievement)
	{
		string sId = Application.platform == RuntimePlatform.IPhonePlayer ? _achievement.iosGameCenterId : _achievement.googlePlayId;
		Social.ReportProgress(sId, 100.0, delegate(bool _bSuccess)
		{
			Debug.Log("GameCenter report " + sId + "::" + _bSuccess);
		});
	}
}

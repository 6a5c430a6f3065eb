///--------
/// File: Assets/Scripts/Facebook/FbConnect.cs
/// Summary: Facebook login and shares
using UnityEngine;
using System.Collections.Generic;
using Facebook;
using RestKitAPI;
using RestKitData;
using StaticDataCollection;

/// <summary>
/// The game's Facebook link: the login with the rankings that follow it, and the shares that unlock
/// the expert level.
/// </summary>
public class FbConnect
{
	#region Login
	public static void Init()
	{
		FbSdk.Init();
	}

	/// <summary>
	/// Logs in; the answer goes to the menu through LANROREX_StaticData.FbConnectResult.
	/// </summary>
	public static void Connect()
	{
		FbSdk.LogIn(OnLogIn);
	}

	/// <summary>
	/// A refused or failed login leaves the status as it was. Otherwise the profile is saved, the
	/// server learns the player's friends and every ranking of every track is asked; the connected
	/// status and the result follow their answers.
	/// </summary>
	private static void OnLogIn(FbLogIn _logIn)
	{
		if (_logIn.error != null)
		{
			Debug.Log("facebook login failed::" + _logIn.error);
			LANROREX_StaticData.FbConnectResult(new FbError("ERROR", "FB_CONNECT_RESULT_ERROR"));
			return;
		}
		ProfileFacebook profile = new ProfileFacebook();
		profile.fbid = _logIn.user.id;
		profile.first_name = _logIn.user.first_name;
		profile.last_name = _logIn.user.last_name;
		SaveDataManager.ProfileFacebook = profile;
		PlayerPrefs.Save();

		List<string> lFriendIds = new List<string>();
		foreach (FbUser friend in _logIn.friends)
		{
			lFriendIds.Add(friend.id);
		}
		WebServices.Instance.RegisterPlayer(lFriendIds);
		foreach (string sTrackId in LANROREX_StaticData.GetAllTracks().Keys)
		{
			WebServices.Instance.GetGeneralRanking(sTrackId);
			WebServices.Instance.GetFriendRanking(sTrackId);
			WebServices.Instance.GetUserRanking(sTrackId);
		}
		// As TWEAK_StaticDataTester does: the rankings first, then the status, then the result.
		WebServices.Instance.AfterCalls(delegate
		{
			LANROREX_StaticData.SetFacebookConnectStatus(true);
			LANROREX_StaticData.FbConnectResult(new FbError("SUCCESS", "FB_CONNECT_RESULT_SUCCESS"));
		});
	}
	#endregion

	#region Share
	public static void ShareExpert()
	{
		FbSdk.Share("Expert level", OnShared);
	}

	/// <summary>
	/// Shares a result (or the game) on the named track.
	/// </summary>
	public static void ShareTime(ShareType _shareType, string _sTrackName)
	{
		FbSdk.Share(_shareType + " - " + _sTrackName, OnShared);
	}

	/// <summary>
	/// A share that was posted unlocks the expert level for good.
	/// </summary>
	private static void OnShared(bool _bPosted)
	{
		if (_bPosted)
		{
			SaveDataManager.ExpertDebloque = true;
			LANROREX_StaticData.PlayerHasShareOnFb();
		}
	}
	#endregion
}

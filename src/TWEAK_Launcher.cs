///--------
/// File: Assets/Scripts/Tweaks/TWEAK_Launcher.cs
/// Summary: Launch scene for a .dll build
using UnityEngine;
using System.Collections;
using RestKitAPI;

/// <summary>
/// Persistent bootstrap: the first instance registers handlers, difficulties, tracks and scene
/// names in LANROREX_StaticData, and later duplicates destroy themselves.
/// </summary>
public class TWEAK_Launcher : MonoBehaviour
{
	/// <summary>
	/// Its ReadConfig is called when the main menu reports ready.
	/// </summary>
	public ConfigReader configReader;
	private void OnEnable()
	{
		// Kept across scene loads so its handlers stay registered for the whole session.
		DontDestroyOnLoad(gameObject);
		// etape init StaticData
		if (LANROREX_StaticData.GetCurSelectedDifficulty () == null) {
			// gatan y'a rien de connu , on init
			LANROREX_StaticData.sMainMenuSceneName = "Main";
			// ajout des callback pour facebook
			LANROREX_StaticData.evtMenuAskForFbConnect += OnAskForFacebookConnect;
			// These subscriptions happen only on the init path; OnDisable removes them all.
			LANROREX_StaticData.evtMenuMainReady += OnMainMenuReady;
			LANROREX_StaticData.evtMenuAskForShare += OnAskForShare;
			LANROREX_StaticData.evtMenuAskForTrophy += OnAskForTrophy;
			LANROREX_StaticData.evtMenuAskForDownloadUpdate += OnAskForForDownloadUpdate;
			LANROREX_StaticData.evtMenuAskForSoundStateChange += OnAskForSoundStateChange;
			// The saved sound flag is in force from the start.
			OnAskForSoundStateChange(PlayerPrefs.GetInt("soundIsActive", 1) == 1);
			// Create the Google Analytics tag
			LANROREX_StaticData.evtGA += OnMenuGa;
			// add the available difficulties, bool available
			LANROREX_StaticData.AddDifficulty("beginner", true);
			LANROREX_StaticData.AddDifficulty("professional", true);
			LANROREX_StaticData.AddDifficulty("expert", false);
			// add the available scenes name
			LANROREX_StaticData.AddTrack("TRACK_1", true, 4);
			// Each track gets six scenes, one per difficulty and mode, with the scene name ending
			// in the difficulty's initial B, P or E; six tracks give 36 scenes.
			LANROREX_StaticData.AddScene("beginner", "training", "TRACK_1", "Monaco TrainingB");
			LANROREX_StaticData.AddScene("beginner", "race", "TRACK_1", "MonacoB");
			LANROREX_StaticData.AddScene("professional", "training", "TRACK_1", "Monaco TrainingP");
			LANROREX_StaticData.AddScene("professional", "race", "TRACK_1", "MonacoP");
			LANROREX_StaticData.AddScene("expert", "training", "TRACK_1", "Monaco TrainingE");
			LANROREX_StaticData.AddScene("expert", "race", "TRACK_1", "MonacoE");

			// Tracks are added in the order 1, 0, 3, 4, 5, 2, each with a distinct integer from 0
			// to 5.
			LANROREX_StaticData.AddTrack("TRACK_0", true, 2);
			LANROREX_StaticData.AddScene("beginner", "training", "TRACK_0", "Abu Dhabi TrainingB");
			LANROREX_StaticData.AddScene("beginner", "race", "TRACK_0", "Abu DhabiB");
			LANROREX_StaticData.AddScene("professional", "training", "TRACK_0", "Abu Dhabi TrainingP");
			LANROREX_StaticData.AddScene("professional", "race", "TRACK_0", "Abu DhabiP");
			LANROREX_StaticData.AddScene("expert", "training", "TRACK_0", "Abu Dhabi TrainingE");
			LANROREX_StaticData.AddScene("expert", "race", "TRACK_0", "Abu DhabiE");

			LANROREX_StaticData.AddTrack("TRACK_3", true, 3);
			LANROREX_StaticData.AddScene("beginner", "training", "TRACK_3", "Shangai TrainingB");
			LANROREX_StaticData.AddScene("beginner", "race", "TRACK_3", "ShangaiB");
			LANROREX_StaticData.AddScene("professional", "training", "TRACK_3", "Shangai TrainingP");
			LANROREX_StaticData.AddScene("professional", "race", "TRACK_3", "ShangaiP");
			LANROREX_StaticData.AddScene("expert", "training", "TRACK_3", "Shangai TrainingE");
			LANROREX_StaticData.AddScene("expert", "race", "TRACK_3", "ShangaiE");

			LANROREX_StaticData.AddTrack("TRACK_4", true, 1);
			LANROREX_StaticData.AddScene("beginner", "training", "TRACK_4", "Singapour TrainingB");
			LANROREX_StaticData.AddScene("beginner", "race", "TRACK_4", "SingapourB");
			LANROREX_StaticData.AddScene("professional", "training", "TRACK_4", "Singapour TrainingP");
			LANROREX_StaticData.AddScene("professional", "race", "TRACK_4", "SingapourP");
			LANROREX_StaticData.AddScene("expert", "training", "TRACK_4", "Singapour TrainingE");
			LANROREX_StaticData.AddScene("expert", "race", "TRACK_4", "SingapourE");

			LANROREX_StaticData.AddTrack("TRACK_5", true, 0);
			LANROREX_StaticData.AddScene("beginner", "training", "TRACK_5", "Spa TrainingB");
			LANROREX_StaticData.AddScene("beginner", "race", "TRACK_5", "SpaB");
			LANROREX_StaticData.AddScene("professional", "training", "TRACK_5", "Spa TrainingP");
			LANROREX_StaticData.AddScene("professional", "race", "TRACK_5", "SpaP");
			LANROREX_StaticData.AddScene("expert", "training", "TRACK_5", "Spa TrainingE");
			LANROREX_StaticData.AddScene("expert", "race", "TRACK_5", "SpaE");
			
			LANROREX_StaticData.AddTrack("TRACK_2", true, 5);
			LANROREX_StaticData.AddScene("beginner", "training", "TRACK_2", "MoonRace TrainingB");
			LANROREX_StaticData.AddScene("beginner", "race", "TRACK_2", "MoonRaceB");
			LANROREX_StaticData.AddScene("professional", "training", "TRACK_2", "MoonRace TrainingP");
			LANROREX_StaticData.AddScene("professional", "race", "TRACK_2", "MoonRaceP");
			LANROREX_StaticData.AddScene("expert", "training", "TRACK_2", "MoonRace TrainingE");
			LANROREX_StaticData.AddScene("expert", "race", "TRACK_2", "MoonRaceE");
		}
		else
		{
			// déjà init ? on se sabord
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Starts the delayed start-up: it records whether an update is available and runs the
	/// main-menu sequence after 1 s.
	/// </summary>
	public void configInit(bool update){
		LANROREX_StaticData.updateAvailable = update;
		// The same 1 s delay is used twice in DelayShowMainMenu, before showing the menu and again
		// before the login steps.
		StartCoroutine(DelayShowMainMenu(1.0f));
	}
	
	/// <summary>
	/// Also runs when a duplicate destroys itself; removing its own handlers, which were never
	/// added, does nothing and leaves the first instance's handlers in place.
	/// </summary>
	private void OnDisable()
	{
		LANROREX_StaticData.evtMenuAskForFbConnect -= OnAskForFacebookConnect;
		LANROREX_StaticData.evtMenuMainReady -= OnMainMenuReady;
		LANROREX_StaticData.evtMenuAskForShare -= OnAskForShare;
		LANROREX_StaticData.evtMenuAskForTrophy -= OnAskForTrophy;
		LANROREX_StaticData.evtMenuAskForDownloadUpdate -= OnAskForForDownloadUpdate;
		LANROREX_StaticData.evtMenuAskForSoundStateChange -= OnAskForSoundStateChange;
		LANROREX_StaticData.evtGA -= OnMenuGa;
	}

	/// <summary>
	/// Reading the config is the only reaction to the main menu being ready.
	/// </summary>
	private void OnMainMenuReady()
	{
		configReader.ReadConfig ();
	}
	
	private IEnumerator DelayShowMainMenu(float _fDelay)
	{
		// Order: load the save, so the first Home shows the saved results, show the menu, wait
		// another second, then ask for Game Center login only if it was not shown before.
		yield return new WaitForSeconds (_fDelay);
		SaveDataManager.LoadFromPlayerPrefs ();
		LANROREX_StaticData.ShowMainMenu();

		yield return new WaitForSeconds (_fDelay);

		// Test if already done
		Debug.Log("GamecenterShow::"+SaveDataManager.GameCenterShown);
		if (!SaveDataManager.GameCenterShown)
		{
			GameCenter.Authenticate();
		}
		// When expert is unlocked in the save, the static data is told the player has shared.
		if (SaveDataManager.ExpertDebloque)
		{
			// expert débloqué on le dit
			Debug.Log ("expertdebloque");
			LANROREX_StaticData.PlayerHasShareOnFb();
		}

		// Device registration runs on every launch, before the login state is resolved.
		RegisterDevice.Instance.Register ();

		// FbConnect is initialized before the saved profile decides the connect status that pages
		// such as the race start page read.
		FbConnect.Init ();
		// A saved profile counts as connected, so the status is set true and rankings are fetched;
		// otherwise the status is set false.
		if (SaveDataManager.ProfileFacebook != null) {
			Debug.Log ("joueur connecté::" + SaveDataManager.ProfileFacebook.fbid);
			LANROREX_StaticData.SetFacebookConnectStatus (true);

			// Three ranking requests are made for each registered track; with the six tracks added
			// above, that is 18 requests.
			foreach(string strtrack in LANROREX_StaticData.GetAllTracks().Keys)
			{
				WebServices.Instance.GetGeneralRanking(strtrack);
				WebServices.Instance.GetFriendRanking(strtrack);
				WebServices.Instance.GetUserRanking(strtrack);
			}
		}else{
			LANROREX_StaticData.SetFacebookConnectStatus(false);
		}
	}

	#region GUI Receivers
	/// <summary>
	/// Expert shares go through ShareExpert; every other share type sends a time share with the
	/// localized name of the selected track.
	/// </summary>
	private void OnAskForShare(StaticDataCollection.ShareType _shareType)
	{
		if (_shareType == StaticDataCollection.ShareType.Expert)
			FbConnect.ShareExpert();
		else
		{
			string sTrackName = Language.Get(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
			Debug.Log(sTrackName);
			FbConnect.ShareTime(_shareType, sTrackName);
		}
	}
	
	private void OnAskForFacebookConnect()
	{
		// This only starts the login; the connect status is not changed here.
		FbConnect.Connect();
	}

	private void OnAskForTrophy()
	{
		GameCenter.ShowAchievements ();
	}

	/// <summary>
	/// Opens the market URL held in the static data for the current device.
	/// </summary>
	private void OnAskForForDownloadUpdate()
	{
		Application.OpenURL(LANROREX_StaticData.curDeviceMarketUrl);
	}

	private void OnAskForSoundStateChange(bool _bSoundIsActive)
	{
		// Silences or restores all audio through the listener, as LANROREX_Sound.DisableSound does.
		AudioListener.volume = _bSoundIsActive ? 1 : 0;
	}

	/// <summary>
	/// An id containing GUIShown is reported as a screen change, and any other id as a Button/Click
	/// event with the id as label and -1 as value.
	/// </summary>
	private void OnMenuGa(string gaId)
	{
		if (gaId.Contains ("GUIShown")) {
			Analytics.changeScreen(gaId);
		} 
		else 
		{
			Analytics.gua.sendEventHit("Button", "Click", gaId, -1);
		}
	}
	#endregion
}

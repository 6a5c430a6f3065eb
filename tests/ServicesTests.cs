/*
 * Runs the game from the Main scene against GameServer on a free loopback port, using SEED as its
 * data file. It checks saves, achievements, rankings, Facebook login, Game Center, analytics and
 * store links. StartServer writes the seed and starts the server, LoadMain points ConfigReader at
 * it before the launcher loads the save, and StartMain runs both launcher waits. Server answers
 * arrive asynchronously, so RunUntil steps frames until a condition holds, and ServerData reads
 * the file the server writes. Dispose undoes the process-wide state that the tests change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Facebook;
using RestKitAPI;
using RestKitData;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as it ships, started from Main with the game server stand-in on a free loopback port:
/// saves, achievements, web services, Facebook, Game Center, analytics.
/// </summary>
public class ServicesTests : GameTest
{
	/// <summary>
	/// The test account of the Facebook stand-in (100001) knows 100002 and 100003; 100004 and 100005
	/// are strangers, two of them tied on TRACK_5, the track Home shows first.
	/// </summary>
	const string SEED = @"{
		""players"": [
			{ ""fbid"": ""100001"", ""firstName"": ""Alex"", ""lastName"": ""Martin"", ""friends"": [ ""100002"", ""100003"" ] },
			{ ""fbid"": ""100002"", ""firstName"": ""Julie"", ""lastName"": ""Bernard"", ""friends"": [ ""100001"" ] },
			{ ""fbid"": ""100003"", ""firstName"": ""Tom"", ""lastName"": ""Petit"", ""friends"": [ ""100001"" ] },
			{ ""fbid"": ""100004"", ""firstName"": ""Sam"", ""lastName"": ""Lee"", ""friends"": [] },
			{ ""fbid"": ""100005"", ""firstName"": ""Nina"", ""lastName"": ""Rossi"", ""friends"": [] } ],
		""scores"": [
			{ ""fbid"": ""100004"", ""trackId"": ""TRACK_5"", ""score"": -8800 },
			{ ""fbid"": ""100002"", ""trackId"": ""TRACK_5"", ""score"": -9200 },
			{ ""fbid"": ""100005"", ""trackId"": ""TRACK_5"", ""score"": -9200 },
			{ ""fbid"": ""100001"", ""trackId"": ""TRACK_5"", ""score"": -9900 } ] }";

	/// <summary>
	/// Each test instance gets its own temporary file, so tests do not share server data.
	/// </summary>
	readonly string sDataFile = Path.Combine(Path.GetTempPath(), "kart-server-" + Guid.NewGuid().ToString("N") + ".json");
	/// <summary>
	/// The Facebook settings path is captured at construction so that Dispose can restore it after
	/// a test points it elsewhere.
	/// </summary>
	readonly string sFacebookSettings = FbSdk.settingsFile;
	/// <summary>
	/// Stays null until StartServer runs. Dispose stops the server only when it is set, and
	/// StartMain starts one only when it is not, so a StartMain after Restart reuses the same
	/// server and data.
	/// </summary>
	string sServerUrl;

	public override void Dispose()
	{
		if (sServerUrl != null)
		{
			GameServer.Stop();
		}
		base.Dispose();
		File.Delete(sDataFile);
		// Resets the globals that tests change: the volume (sound toggle), the platform (iPhone
		// tests) and the Facebook settings file (refused-login test).
		AudioListener.volume = 1;
		Application.platform = RuntimePlatform.Android;
		FbSdk.settingsFile = sFacebookSettings;
		// Every RegisterDevice subscribes to the push plug-in's events, which outlive the objects.
		foreach (string sEvent in new[] { "registrationSucceededEvent", "registrationFailedEvent" })
		{
			// Setting each static event field to null drops all its handlers at once.
			typeof(GoogleCloudMessagingManager).GetField(sEvent, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
	}

	#region Helpers
	/// <summary>
	/// The server stand-in on a free loopback port, with the seed as its data file.
	/// </summary>
	void StartServer()
	{
		File.WriteAllText(sDataFile, SEED);
		// Binding to port 0 lets the system pick a free port. The probe is stopped so that
		// GameServer can bind the port itself.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int iPort = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer.Start(iPort, sDataFile);
		sServerUrl = "http://127.0.0.1:" + iPort;
	}

	/// <summary>
	/// Loads Main; the config, read on its first frame, is pointed at this test's server before the
	/// launcher loads the save a second later.
	/// </summary>
	void LoadMain()
	{
		Load("Main");
		// Only the server entry is overwritten, so the rest of the config read by the scene stays
		// in place.
		ConfigReader.config["server"] = sServerUrl;
	}

	/// <summary>
	/// Main up to the end of the launcher's start (two one-second waits).
	/// </summary>
	void StartMain()
	{
		if (sServerUrl == null)
		{
			StartServer();
		}
		LoadMain();
		// A run of 2.1 seconds covers both one-second launcher waits with a small margin.
		Run(2.1f);
	}

	/// <summary>
	/// Frames until the server's answers have done their work.
	/// </summary>
	void RunUntil(Func<bool> _done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		// Each step sleeps 2 ms so the server can answer. After ten seconds the assertion fails
		// with a message instead of looping forever.
		while (!_done())
		{
			Assert.True(watch.Elapsed.TotalSeconds < 10, "no answer from the server");
			UnityHost.Step();
			Thread.Sleep(2);
		}
	}

	string ServerData()
	{
		return File.ReadAllText(sDataFile);
	}

	static ProfileFacebook Alex()
	{
		ProfileFacebook profile = new ProfileFacebook();
		profile.fbid = "100001";
		profile.first_name = "Alex";
		profile.last_name = "Martin";
		return profile;
	}

	/// <summary>
	/// The static data the launcher registers, without the scene: the three difficulties, two tracks,
	/// the save loaded and the server address.
	/// </summary>
	void LoadSaveWithoutScene()
	{
		// Expert starts locked, and TRACK_5 and TRACK_1 are registered with orders 0 and 1.
		StartServer();
		LANROREX_StaticData.AddDifficulty("beginner", true);
		LANROREX_StaticData.AddDifficulty("professional", true);
		LANROREX_StaticData.AddDifficulty("expert", false);
		LANROREX_StaticData.AddTrack("TRACK_5", true, 0);
		LANROREX_StaticData.AddTrack("TRACK_1", true, 1);
		ConfigReader.config = new Dictionary<string, object> { { "server", sServerUrl } };
		SaveDataManager.LoadFromPlayerPrefs();
	}
	#endregion

	#region What the player does
	[Fact]
	public void Start_RegistersOnce_ShowsTheMenu_LoadsTheSave_AsksGameCenterOnce_RegistersTheDevice()
	{
		StartMain();

		Assert.Contains("[GUI_Home]", Show());
		Assert.NotNull(SaveDataManager.Achievements);
		Assert.True(SaveDataManager.GameCenterShown);
		Assert.Contains("Facebook: initialised", lLog);
		Assert.False(LANROREX_StaticData.GetFacebookStatus());
		// Device registration reaches the server with an empty token, because no push token has
		// been saved yet.
		RunUntil(() => ServerData().Contains(SystemInfo.deviceUniqueIdentifier));
		Assert.Contains("\"token\": \"\"", ServerData());

		// A second load of Main must not add a launcher or register anything twice. The counts
		// stay at three difficulties and six tracks, and Game Center is asked only once.
		LoadMain();
		Run(2.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(TWEAK_Launcher)));
		Assert.Equal(3, LANROREX_StaticData.GetAllDifficulties().Count);
		Assert.Equal(6, LANROREX_StaticData.GetAllTracks().Count);
		Assert.Single(lLog, s => s.StartsWith("GameCenter authenticate"));
	}

	[Fact]
	public void Start_WithASavedProfileAndToken_IsConnected_AsksTheRankings_SendsTheToken()
	{
		// The profile and device info are saved before Restart, so the start reads them as a
		// returning player.
		SaveDataManager.ProfileFacebook = Alex();
		DeviceInfos device = new DeviceInfos();
		device.token = "push-token-42";
		device.notificatioEnabled = true;
		SaveDataManager.DeviceInfos = device;
		SaveDataManager.NotificationStatus = true;
		Restart();

		StartMain();

		Assert.True(LANROREX_StaticData.GetFacebookStatus());
		// Connected at start, the game sends the saved token and fetches TRACK_5's general ranking
		// without any click.
		RunUntil(() => ServerData().Contains("push-token-42") && LANROREX_StaticData.GetAllPlayersGeneral("TRACK_5") != null);
	}

	[Fact]
	public void Connect_FromTheRacePage_ShowsTheFriendsBesideIt_WithTheResult_ThenTheGeneralRanking()
	{
		StartMain();
		Click("GUI_PopupUpdate", "BtnBackClicked");
		Run(1f);
		Click("GUI_Home", "RaceClicked");
		Run(1f);

		// The status and the result come after the rankings, so the panel opens with the friends.
		Click("GUI_StartRace", "FacebookConnectClicked");
		RunUntil(() => LANROREX_StaticData.GetFacebookStatus());
		// The player's general entry for TRACK_5 is already present when the status turns true.
		Assert.NotNull(LANROREX_StaticData.GetPlayerGeneral("TRACK_5", "100001"));
		Run(1f);
		string sRacePage = Show();
		Assert.Contains("You are connected to Facebook.", sRacePage);
		Assert.Equal("Alex", SaveDataManager.ProfileFacebook.first_name);
		Assert.Contains("[GUI_FacebookRanking]", sRacePage);
		Assert.Contains("Julie Bernard", sRacePage);
		// The panel shows friends only; the stranger appears only in the general ranking opened
		// later.
		Assert.DoesNotContain("Sam Lee", sRacePage);

		Click("GUI_PopupFBConnectResult", "BtnOKClicked");
		Run(1f);
		Click("GUI_StartRace", "BtnBackClicked");
		Run(1f);
		Click("GUI_Home", "RankingClicked");
		Run(1f);
		string sRanking = Show();
		Assert.Contains("[GUI_Ranking]", sRanking);
		Assert.Contains("Sam Lee", sRanking);
		Assert.Contains("Alex Martin", sRanking);
	}

	[Fact]
	public void Share_FromTheDifficultyPopup_UnlocksExpert_StillUnlockedAtTheNextStart()
	{
		StartMain();
		Click("GUI_PopupUpdate", "BtnBackClicked");
		Run(1f);
		Click("GUI_Home", "DifficultyClicked");
		Run(1f);

		Click("GUI_PopupDifficulty", "BtnFBConnectClicked");
		// The share unlocks expert at once, and the unlock is saved, so it survives Restart and a
		// new start.
		Assert.True(LANROREX_StaticData.GetDifficultyByName("expert").bIsUnlocked);

		Restart();
		StartMain();
		Assert.True(LANROREX_StaticData.GetDifficultyByName("expert").bIsUnlocked);
	}

	[Fact]
	public void UpdatePopup_WhenTheConfigHasANewerVersion_DownloadOpensThisPlatformsStore()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		StartMain();
		Assert.Contains("[GUI_PopupUpdate]", Show());

		Click("GUI_PopupUpdate", "BtnDownload");
		// With the platform set to iPhone, the store address is opened and logged. The Android
		// store address is also taken from the config.
		Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id684217395", lLog);
		Assert.Equal("market://details?id=com.example.kartrace", LANROREX_StaticData.androidUrl);
	}

	[Fact]
	public void SoundToggle_SilencesAndRestores_AndHoldsAfterARestart()
	{
		StartMain();
		Click("GUI_SettingsBar", "ChangeVolumeStateClicked");
		// The toggle mutes the AudioListener and saves that state. After Restart, with the volume
		// forced back to 1, the start mutes it again.
		Assert.Equal(0f, AudioListener.volume);

		Restart();
		AudioListener.volume = 1;
		StartMain();
		Assert.Equal(0f, AudioListener.volume);
		Click("GUI_SettingsBar", "ChangeVolumeStateClicked");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void Trophies_ShowTheAchievements_AnalyticsGetScreensAndButtons()
	{
		StartMain();
		// Showing a screen logs a screen view. A button click logs an event built from the screen
		// and button names, ending in -1.
		Assert.Contains("Analytics: screen view GUI_Home_GUIShown", lLog);

		Click("GUI_SettingsBar", "TrophiesClicked");
		Assert.Contains("Social: achievements UI (not signed in)", lLog);
		Assert.Contains("Analytics: event Button/Click/GUI_SettingsBar_ButtonTrophies/-1", lLog);
	}

	[Fact]
	public void SaveResult_IsThereAfterARestart_OnTheFirstHome()
	{
		StartMain();
		// The saved result comes back from PlayerPrefs: a podium of 0 counts as the beginner
		// podium and sets pretender to 1. Home shows the race and lap times formatted by
		// SecondsToFormatedString.
		SaveDataManager.SaveResult("TRACK_5", 95.5f, 30.25f, 0);

		Restart();
		StartMain();
		SaveDataManager.TrackResult result = SaveDataManager.TrackResults["TRACK_5"];
		Assert.Equal(30.25f, result.bestLap);
		Assert.Equal(0, result.podiumBeginer);
		Assert.Equal(1f, SaveDataManager.Achievements["pretender"].progression);
		string sHome = Show();
		Assert.Contains(LANROREX_StaticFunctions.SecondsToFormatedString(95.5f), sHome);
		Assert.Contains(LANROREX_StaticFunctions.SecondsToFormatedString(30.25f), sHome);
	}

	[Fact]
	public void TestSave_PrintsTheSavedFirstNameAndBestLap()
	{
		// The beginner difficulty is registered before SaveResult, which files each podium under a
		// difficulty. The TestSave scene then logs the saved first name and best lap.
		LANROREX_StaticData.AddDifficulty("beginner", true);
		SaveDataManager.LoadFromPlayerPrefs();
		SaveDataManager.SaveResult("tid", 80f, 25.5f, 1);
		SaveDataManager.ProfileFacebook = Alex();
		Restart();

		Load("TestSave");
		Assert.Contains("Alex", lLog);
		Assert.Contains("25.5", lLog);
	}
	#endregion

	#region Rules
	[Fact]
	public void SaveResult_KeepsTheBestTimeLapAndPodium_AndSendsABetterTimeToTheServer()
	{
		SaveDataManager.ProfileFacebook = Alex();
		LoadSaveWithoutScene();

		// Races of 100, 101 and 99.5 keep 99.5 as the best time, and laps of 33, 32 and 34 keep
		// 32. Podiums of 2, 1 and 2 keep the lowest, 1, for beginner, while pro stays at -1, and
		// each save raises challenger, ending at 3. The best time reaches the server as -9950, the
		// time in hundredths negated.
		SaveDataManager.SaveResult("TRACK_1", 100f, 33f, 2);
		Assert.Equal(1f, SaveDataManager.Achievements["rookie"].progression);
		SaveDataManager.SaveResult("TRACK_1", 101f, 32f, 1);
		SaveDataManager.SaveResult("TRACK_1", 99.5f, 34f, 2);

		SaveDataManager.TrackResult result = SaveDataManager.TrackResults["TRACK_1"];
		Assert.Equal(99.5f, result.bestTime);
		Assert.Equal(32f, result.bestLap);
		Assert.Equal(1, result.podiumBeginer);
		Assert.Equal(-1, result.podiumPro);
		Assert.Equal(3f, SaveDataManager.Achievements["challenger"].progression);
		RunUntil(() => ServerData().Contains("\"score\": -9950"));
	}

	[Fact]
	public void SaveResult_CountsTheTracksWonAtTheCurrentDifficulty()
	{
		LoadSaveWithoutScene();

		// A podium of 0 counts as a win. Beginner wins on TRACK_5 and TRACK_1 give
		// amateur_champion 2, since TRACK_1's second win counts once. One professional win gives
		// pro_champion 1, and champion counts wins at both levels, giving 3.
		SaveDataManager.SaveResult("TRACK_5", 90f, 30f, 0);
		SaveDataManager.SaveResult("TRACK_1", 90f, 30f, 2);
		SaveDataManager.SaveResult("TRACK_1", 91f, 30f, 0);
		Assert.Equal(2f, SaveDataManager.Achievements["amateur_champion"].progression);

		LANROREX_StaticData.SetCurSelectedDifficulty(LANROREX_StaticData.GetDifficultyByName("professional"));
		SaveDataManager.SaveResult("TRACK_1", 92f, 30f, 0);
		Assert.Equal(1f, SaveDataManager.Achievements["pro_champion"].progression);
		Assert.Equal(0, SaveDataManager.TrackResults["TRACK_1"].podiumBeginer);
		Assert.Equal(3f, SaveDataManager.Achievements["champion"].progression);
	}

	[Fact]
	public void Realize_AddsOrRises_StopsAtFull_AndReportsACompletedAchievementOnce()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		LoadSaveWithoutScene();

		// With true, Realize adds: 3 + 3 + 1 would give 7, but progression stops at 5, and Game
		// Center hears of the completion once. With false, it raises progression to the given
		// value, so 2 after 3 leaves 3 and hasChanged stays false.
		AchievementManager.Realize("frogman", 3, true);
		AchievementManager.Realize("frogman", 3, true);
		AchievementManager.Realize("frogman", 1, true);
		Assert.Equal(5f, SaveDataManager.Achievements["frogman"].progression);
		Assert.Single(lLog, s => s == "GameCenter report gc.kartrace.frogman::False");

		AchievementManager.Realize("amateur_champion", 3, false);
		AchievementManager.hasChanged = false;
		AchievementManager.Realize("amateur_champion", 2, false);
		Assert.Equal(3f, SaveDataManager.Achievements["amateur_champion"].progression);
		Assert.False(AchievementManager.hasChanged);
	}

	[Fact]
	public void ServerRanks_TiesShareARank_FriendsAreOnlyFriends_NoScoreIsNoRank()
	{
		SaveDataManager.ProfileFacebook = Alex();
		LoadSaveWithoutScene();

		// The calls are answered in the order asked: TRACK_1's are in once TRACK_5's friends are.
		foreach (string sTrackId in new[] { "TRACK_1", "TRACK_5" })
		{
			WebServices.Instance.GetGeneralRanking(sTrackId);
			WebServices.Instance.GetFriendRanking(sTrackId);
			WebServices.Instance.GetUserRanking(sTrackId);
		}
		RunUntil(() => LANROREX_StaticData.GetAllPlayers("TRACK_5") != null);

		// Scores are negated hundredths, so -8800 is best and ranks from 0. The two -9200 scores
		// share rank 1, the next player takes rank 3, and -9200 becomes a best race of 92. Friends
		// include only the friend with a TRACK_5 score, and TRACK_1, which has no scores, gets no
		// general ranking.
		Assert.Equal(0, LANROREX_StaticData.GetPlayerGeneral("TRACK_5", "100004").iRank);
		Assert.Equal(1, LANROREX_StaticData.GetPlayerGeneral("TRACK_5", "100002").iRank);
		Assert.Equal(1, LANROREX_StaticData.GetPlayerGeneral("TRACK_5", "100005").iRank);
		Assert.Equal(3, LANROREX_StaticData.GetPlayerGeneral("TRACK_5", "100001").iRank);
		Assert.Equal(92f, LANROREX_StaticData.GetPlayerGeneral("TRACK_5", "100002").fTrackBestRace);
		Assert.Equal(new[] { "100002" }, LANROREX_StaticData.GetAllPlayers("TRACK_5").Keys);
		Assert.Null(LANROREX_StaticData.GetAllPlayersGeneral("TRACK_1"));
	}

	[Fact]
	public void RefusedLogin_ShowsAnError_AndStaysDisconnected()
	{
		// A temporary settings file tells the Facebook SDK to refuse the login. It is deleted once
		// the error popup shows.
		string sSettings = Path.Combine(Path.GetTempPath(), "kart-facebook-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(sSettings, "{ \"refuseLogin\": true }");
		FbSdk.settingsFile = sSettings;
		StartMain();
		Click("GUI_PopupUpdate", "BtnBackClicked");
		Run(1f);

		Click("GUI_Home", "FacebookConnectClicked");
		Run(1f);
		File.Delete(sSettings);
		string sScreen = Show();
		Assert.Contains("The connection to Facebook failed.", sScreen);
		Assert.Contains("lblTitle: Error", sScreen);
		// The refusal leaves the status false and saves no profile.
		Assert.False(LANROREX_StaticData.GetFacebookStatus());
		Assert.Null(SaveDataManager.ProfileFacebook);
	}
	#endregion
}

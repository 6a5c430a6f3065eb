/*
 * Drives the menu scenes frame by frame through GameTest. Load opens a scene, Run advances
 * simulated time, Click calls a named handler on a named object, and Find returns the live
 * component. Most tests start with StartMenu, walk one flow, then check labels, the static data in
 * LANROREX_StaticData, and which screens exist. The waits after clicks matter because they let
 * transitions and waiting screens finish before the next step. The later tests build single
 * components on bare GameObjects so each can be checked without a scene.
 */
using StaticDataCollection;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus as the harness scenes run them.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>Starts MainMenu and closes the update popup the harness asks for.</summary>
	GUI_Home StartMenu()
	{
		Load("MainMenu");
		// The two-second wait gives the update popup time to appear before its back handler is
		// clicked. The one-second wait afterwards lets it close, so Find returns the home screen.
		Run(2f);
		Click("GUI_PopupUpdate", "BtnBackClicked");
		Run(1f);
		return Find<GUI_Home>();
	}

	/// <summary>
	/// Clicks a connect button and checks that a GUI_Waiter is showing half a second later. It then
	/// waits 2.5 seconds more so the connection completes before callers click the result popup.
	/// </summary>
	void Connect(string _sScreen, string _sButton)
	{
		Click(_sScreen, _sButton);
		Run(0.5f);
		Assert.NotNull(Find<GUI_Waiter>());
		Run(2.5f);
	}

	[Fact]
	public void StartShowsHomeAndThePlayersResultsOnceKnown()
	{
		GUI_Home home = StartMenu();
		Assert.NotNull(Find<GUI_Bg>());
		Assert.NotNull(Find<GUI_SettingsBar>());
		// Home starts on TRACK_0 and shows the track name after a "// " prefix. The best lap stays
		// empty and the rank stays hidden until results are known.
		Assert.Equal("// " + Language.Get("TRACK_0"), home.lblTrackName.text);
		Assert.Equal("", home.lblBestLap.text);
		Assert.False(home.lblRank.gameObject.activeSelf);

		// After connecting, the player's results appear. A rank of 1 gives the picto_rank1 sprite
		// and the ST suffix text, and the connect button is hidden.
		Connect("GUI_Home", "FacebookConnectClicked");
		Click("GUI_PopupFBConnectResult", "BtnOKClicked");
		Assert.Equal("25'42\"00", home.lblBestLap.text);
		Assert.Equal("25'48\"00", home.lblBestRace.text);
		Assert.Equal("1", home.lblRank.text);
		Assert.Equal(Language.Get("ST"), home.lblSt.text);
		Assert.Equal("picto_rank1", home.sprtRank.spriteName);
		Assert.False(home.goBtnFacebook.activeSelf);
	}

	[Fact]
	public void NextAndPreviousTrackWrapAround()
	{
		GUI_Home home = StartMenu();
		// Going back from TRACK_0 wraps to TRACK_5, so six tracks are cycled. Two nexts from
		// TRACK_5 give TRACK_0 and then TRACK_1, which checks the wrap in the other direction.
		Click("GUI_Home", "PrevTrack");
		Assert.Equal("TRACK_5", LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
		Assert.Equal("// " + Language.Get("TRACK_5"), home.lblTrackName.text);
		// The track texture is named after the selected track id.
		Assert.Equal("TRACK_5", home.textureTrack.mainTexture.name);
		Click("GUI_Home", "NextTrack");
		Click("GUI_Home", "NextTrack");
		Assert.Equal("TRACK_1", LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
		Assert.Equal("TRACK_1", home.textureTrack.mainTexture.name);
	}

	[Fact]
	public void DifficultyPopupChoosesAndUnlocksExpertByASharing()
	{
		GUI_Home home = StartMenu();
		Click("GUI_Home", "DifficultyClicked");
		Run(1f);
		// Choosing professional stores it as the current difficulty, closes the popup and puts its
		// translated name on the home button.
		Click("GUI_PopupDifficulty", "BtnProfessionalClicked");
		Run(1f);
		Assert.Equal("professional", LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty);
		Assert.Equal(Language.Get("PROFESSIONAL"), home.lblDifficultyButton.text);
		Assert.Null(Find<GUI_PopupDifficulty>());

		Click("GUI_Home", "DifficultyClicked");
		Run(1f);
		// Host.Click is called directly so that a refused click can be checked as a result: expert
		// cannot be chosen before the player has shared.
		Assert.False(Host.Click("scrptBtnExpert", "BtnExpertClicked", null));
		// Sharing through the popup sets the share flag and changes the popup text. After that,
		// the expert button accepts the click.
		Click("GUI_PopupDifficulty", "BtnFBConnectClicked");
		Assert.True(LANROREX_StaticData.GetPlayerHasShare());
		Assert.Equal(Language.Get("FACEBOOK_SHARE_TEXT3"), Find<GUI_PopupDifficulty>().lblFacebookText.text);
		Click("scrptBtnExpert", "BtnExpertClicked");
		Run(1f);
		Assert.Equal(Language.Get("EXPERT"), home.lblDifficultyButton.text);

		Click("GUI_Home", "DifficultyClicked");
		Run(1f);
		// While the popup is open, home buttons refuse clicks. Escape, held for one stepped frame
		// and then released, closes the popup, after which NextTrack works again.
		Assert.False(Host.Click("GUI_Home", "NextTrack", null));
		UnityHost.SetKey(KeyCode.Escape, true);
		UnityHost.Step();
		UnityHost.SetKey(KeyCode.Escape, false);
		Run(1f);
		Assert.Null(Find<GUI_PopupDifficulty>());
		Click("GUI_Home", "NextTrack");
	}

	[Fact]
	public void StartPagesShowTheTrackGoBackAndPlayLoadsTheLevel()
	{
		StartMenu();
		Click("GUI_Home", "RaceClicked");
		Run(1f);
		// Both the race page and the training page title the current track, TRACK_0, with the same
		// prefix as Home.
		Assert.Equal("// " + Language.Get("TRACK_0"), Find<GUI_StartRace>().lblTrackName.text);
		Click("GUI_StartRace", "BtnBackClicked");
		Run(1f);
		Assert.Null(Find<GUI_StartRace>());
		Click("GUI_Home", "TrainingClicked");
		Run(1f);
		Assert.Equal("// " + Language.Get("TRACK_0"), Find<GUI_StartTraining>().lblTrackName.text);

		// Play records the training mode and opens the loading screen at zero progress, with the
		// helmet at x = -200.
		Click("GUI_StartTraining", "BtnPlayClicked");
		Assert.Equal("training", LANROREX_StaticData.curSelectedMode);
		GUI_Loading loading = Find<GUI_Loading>();
		Assert.Equal(0f, loading.slider.value);
		Assert.Equal(-200f, loading.trsfHelmet.localPosition.x);
		Run(1.6f);
		float fProgress = loading.slider.value;
		Assert.InRange(fProgress, 0.01f, 1f);
		// The helmet moves linearly with progress: x = -200 + 374 × progress. At 0.5 it sits at
		// -13, and at 1 it sits at 174.
		Assert.Equal(-200f + 374f * fProgress, loading.trsfHelmet.localPosition.x, 3);
		Run(1f);
		// One more second completes the load into InGame.
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.NotNull(Find<LANROREX_InGame>());
	}

	[Fact]
	public void HelpStepsThroughItsHintsAndGoesBack()
	{
		StartMenu();
		Click("GUI_SettingsBar", "HelpClicked");
		Run(1f);
		GUI_Help help = Find<GUI_Help>();
		// Each timeStep shows the next hint. First text 0 alone, then text 1 with the left zone,
		// then text 2 with the right zone replacing the left, and finally text 3 with the brake
		// zone.
		Assert.True(help.texts[0].activeSelf);
		Assert.False(help.leftZone.activeSelf);
		Run(help.timeStep);
		Assert.True(help.texts[1].activeSelf && help.leftZone.activeSelf && !help.texts[0].activeSelf);
		Run(help.timeStep);
		Assert.True(help.texts[2].activeSelf && help.rightZone.activeSelf && !help.leftZone.activeSelf);
		Run(help.timeStep);
		Assert.True(help.texts[3].activeSelf && help.brakeZone.activeSelf);
		Click("GUI_Help", "BtnBackClicked");
		Run(1f);
		Assert.Null(Find<GUI_Help>());
		Assert.NotNull(Find<GUI_Home>());
	}

	[Fact]
	public void RankingAsksToConnectThenShowsTheGeneralRankingByTrack()
	{
		StartMenu();
		Click("GUI_Home", "RankingClicked");
		Run(1f);
		// Connecting from the ranking question shows the success result, and OK then opens the
		// general ranking.
		Connect("GUI_AskForFBConnect", "BtnFBConnectClicked");
		GUI_PopupFBConnectResult result = Find<GUI_PopupFBConnectResult>();
		Assert.Equal(Language.Get("FB_CONNECT_RESULT_SUCCESS"), result.lblResult.text);
		Click("GUI_PopupFBConnectResult", "BtnOKClicked");
		Run(1f);
		GUI_Ranking ranking = Find<GUI_Ranking>();
		// TRACK_0's general ranking fills five cells. After PrevTrack and a tenth of a second, the
		// grid holds TRACK_5's four.
		Assert.Equal(5, ranking.scrptGrid.GetComponentsInChildren<GUI_CellFacebook>().Length);
		Click("GUI_Ranking", "PrevTrack");
		Run(0.1f);
		Assert.Equal(Language.Get("TRACK_5"), ranking.lblTrackName.text);
		Assert.Equal(4, ranking.scrptGrid.GetComponentsInChildren<GUI_CellFacebook>().Length);
	}

	[Fact]
	public void RankingLeftAtTheConnectQuestionIsNotOpenedByALaterConnect()
	{
		StartMenu();
		Click("GUI_Home", "RankingClicked");
		Run(1f);
		// Leaving the question with Back cancels the pending ranking, so a later connect from Home
		// opens none. NextTrack still accepting the click shows that nothing covers Home.
		Click("GUI_AskForFBConnect", "BtnBackClicked");
		Run(1f);
		Connect("GUI_Home", "FacebookConnectClicked");
		Click("GUI_PopupFBConnectResult", "BtnOKClicked");
		Run(1f);
		Assert.Null(Find<GUI_Ranking>());
		Click("GUI_Home", "NextTrack");
	}

	[Fact]
	public void SceneAndPlayerTablesAreMadeByWhicheverCallComesFirst()
	{
		// Each call starts on fresh static state after Restart, so each of AddScene, DeletePlayer
		// and AddPlayerGeneral must create the table it uses. DeletePlayer on an empty table
		// returns false.
		LANROREX_StaticData.AddScene("beginner", "race", "TRACK_1", "MonacoB");
		Assert.Equal("MonacoB", LANROREX_StaticData.GetSceneName("beginner", "race", "TRACK_1"));
		Restart();
		Assert.False(LANROREX_StaticData.DeletePlayer(new PlayerTrackInfo("TRACK_1", 0f, 0f, "player", "Moi", "", 0, 0, 0, 0)));
		Restart();
		LANROREX_StaticData.AddPlayerGeneral("TRACK_1", 0f, 0f, "player", "Moi", "", 0, 0, 0, 0);
		Assert.NotNull(LANROREX_StaticData.GetPlayerGeneral("TRACK_1", "player"));
	}

	[Fact]
	public void FriendsPanelComesBesideTheRacePageOnceConnected()
	{
		StartMenu();
		Click("GUI_Home", "RaceClicked");
		Run(1f);
		// The friends panel is absent until the player connects. Then it lists four friend cells
		// and leaves out the player's own entry.
		Assert.Null(Find<GUI_FacebookRanking>());
		Connect("GUI_StartRace", "FacebookConnectClicked");
		GUI_FacebookRanking friends = Find<GUI_FacebookRanking>();
		GUI_CellFacebook[] tCells = friends.scrptGrid.GetComponentsInChildren<GUI_CellFacebook>();
		Assert.Equal(4, tCells.Length);
		Assert.Contains(tCells, c => c.lblName.text == "Anna B");
		Assert.DoesNotContain(tCells, c => c.lblName.text == "Moi");
	}

	[Fact]
	public void UpdatePopupClosesOrAsksForTheDownload()
	{
		// StartMenu is skipped here so the update popup is still open. Download raises
		// evtMenuAskForDownloadUpdate and closes the popup.
		Load("MainMenu");
		Run(2f);
		Assert.NotNull(Find<GUI_PopupUpdate>());
		bool bAsked = false;
		LANROREX_StaticData.evtMenuAskForDownloadUpdate += () => bAsked = true;
		Click("GUI_PopupUpdate", "BtnDownload");
		Run(1f);
		Assert.True(bAsked);
		Assert.Null(Find<GUI_PopupUpdate>());
	}

	[Fact]
	public void SettingsBarFlipsTheSoundAndAsksForTrophies()
	{
		StartMenu();
		bool? bSound = null;
		bool bTrophies = false;
		// Each click flips the saved soundIsActive flag, raises the state-change event with the
		// new state, and swaps the button sprite. The value 1 is the default read when the flag is
		// unset.
		LANROREX_StaticData.evtMenuAskForSoundStateChange += b => bSound = b;
		LANROREX_StaticData.evtMenuAskForTrophy += () => bTrophies = true;
		GUI_SettingsBar bar = Find<GUI_SettingsBar>();
		Click("GUI_SettingsBar", "ChangeVolumeStateClicked");
		Assert.Equal(0, PlayerPrefs.GetInt("soundIsActive", 1));
		Assert.Equal(false, bSound);
		Assert.Equal("button_sound_off", bar.scrptBtnSoundTextureHandler.sprt.spriteName);
		Click("GUI_SettingsBar", "ChangeVolumeStateClicked");
		Assert.Equal(true, bSound);
		Assert.Equal("button_sound_on", bar.scrptBtnSoundTextureHandler.sprt.spriteName);
		Click("GUI_SettingsBar", "TrophiesClicked");
		Assert.True(bTrophies);
	}

	[Fact]
	public void InGameHudFollowsTheClockAndPauseResumeRestartEndWork()
	{
		StartMenu();
		Click("GUI_Home", "TrainingClicked");
		Run(1f);
		Click("GUI_StartTraining", "BtnPlayClicked");
		Run(3f);
		Run(1.5f);
		GUI_InGame hud = Find<GUI_InGame>();
		// Four and a half seconds after Play, the HUD shows lap 0 of 3 and both lap-time entries.
		Assert.Contains("0[FFFFFF]/3", hud.lblRounds.text);
		Assert.Contains("00'15\"10", hud.lblTimeLaps.text);
		Assert.Contains("00'14\"99", hud.lblTimeLaps.text);
		// fCurTime follows game time: one second of Run adds one second, checked to one decimal
		// place. lblTime shows the value formatted by SecondsToFormatedString.
		float fBefore = LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime;
		Run(1f);
		float fNow = LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime;
		Assert.Equal(fBefore + 1f, fNow, 1);
		Assert.Contains(LANROREX_StaticFunctions.SecondsToFormatedString(fNow), hud.lblTime.text);

		// Escape pauses the game. timeScale becomes 0, the pause screen opens and the race clock
		// stops, so a further second leaves fCurTime unchanged. Resume sets timeScale back to 1.
		UnityHost.SetKey(KeyCode.Escape, true);
		UnityHost.Step();
		UnityHost.SetKey(KeyCode.Escape, false);
		Run(1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Find<GUI_Pause>());
		fBefore = LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime;
		Run(1f);
		Assert.Equal(fBefore, LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime);
		Click("GUI_Pause", "Resume");
		Run(1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find<GUI_Pause>());

		// The on-screen pause button opens the same screen. Restart goes through the loading
		// screen back into InGame, and End returns to MainMenu without leaving a loading screen
		// behind.
		Click("goBtnPause", "Pause");
		Run(1f);
		Click("GUI_Pause", "Restart");
		Run(1f);
		Assert.NotNull(Find<GUI_Loading>());
		Run(3f);
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.NotNull(Find<GUI_InGame>());

		Click("goBtnPause", "Pause");
		Run(1f);
		Click("GUI_Pause", "End");
		Run(4f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Find<GUI_Home>());
		Assert.Null(Find<GUI_Loading>());
	}

	[Fact]
	public void FadeOverlayFadesInStaysFadesOutThenIsGone()
	{
		// The menu component is disabled so that only FadeToBlack runs. With one second for each
		// phase, alpha is about 0.25 after a quarter second and 1 during the hold. It is about
		// 0.75 a quarter of the way into the fade-out, and the overlay is destroyed after that.
		LANROREX_MainMenu menu = new GameObject("menu").AddComponent<LANROREX_MainMenu>();
		GameObject prefab = UnityHost.CreatePrefab("Fade");
		prefab.AddComponent<GUITexture>();
		menu.scrptFadeToBlackPrefab = prefab.AddComponent<TWEAK_FadeToBlack>();
		menu.enabled = false;
		menu.FadeToBlack(1f, 1f, 1f);
		TWEAK_FadeToBlack fade = Find<TWEAK_FadeToBlack>();
		Run(0.25f);
		Assert.InRange(fade.guiTexture.color.a, 0.2f, 0.3f);
		Run(1f);
		Assert.Equal(1f, fade.guiTexture.color.a);
		Run(1f);
		Assert.InRange(fade.guiTexture.color.a, 0.65f, 0.85f);
		Run(1f);
		Assert.Null(Find<TWEAK_FadeToBlack>());
	}

	static T Add<T>(GameObject _go) where T : Component
	{
		return _go.AddComponent<T>();
	}

	[Fact]
	public void SoundFindsClipsMutesFromTheSavedFlagsAndPausesKeepingTheTime()
	{
		// The object stays inactive while the clips and the CfgSound flag are set, so its start-up
		// code sees them on activation. With CfgSound at 0, the global volume starts at 0.
		GameObject go = new GameObject("Sound");
		go.SetActive(false);
		LANROREX_Sound sound = Add<LANROREX_Sound>(go);
		AudioClip defaultClip = new AudioClip { name = "_default" };
		AudioClip engine = new AudioClip { name = "Engine" };
		sound.acSounds = new AudioClip[] { defaultClip, engine };
		PlayerPrefs.SetInt("CfgSound", 0);
		go.SetActive(true);
		Assert.Same(engine, sound.GetSoundByName("Engine"));
		// A name that matches no clip falls back to the clip named _default.
		Assert.Same(defaultClip, sound.GetSoundByName("Horn"));
		Assert.Equal(0f, sound.fGlobaleSoundVolume);

		AdditionnalCollection.Sound playing = new AdditionnalCollection.Sound { asSource = Add<AudioSource>(go), fVolume = 0.8f, fPitch = 1f };
		playing.asSource.Play();
		sound.AddSoundToPausable(playing);
		// Setting CfgSound to 1 and calling MuteSoundChanged restores the registered source to its
		// own fVolume of 0.8. TimeScaleChange then scales its pitch from fPitch 1 to 0.5.
		PlayerPrefs.SetInt("CfgSound", 1);
		sound.MuteSoundChanged();
		Assert.Equal(0.8f, playing.asSource.volume);
		sound.TimeScaleChange(0.5f);
		Assert.Equal(0.5f, playing.asSource.pitch);

		playing.asSource.time = 1.5f;
		// PauseAllSound stops the registered source. UnpauseAllSound plays it again from the saved
		// 1.5 s and resets its pitch to fPitch, even though timeScale is still 0.
		sound.PauseAllSound();
		Time.timeScale = 0f;
		UnityHost.Step();
		Assert.False(playing.asSource.isPlaying);
		sound.UnpauseAllSound();
		Assert.True(playing.asSource.isPlaying);
		Assert.Equal(1.5f, playing.asSource.time);
		Assert.Equal(1f, playing.asSource.pitch);
		Time.timeScale = 1f;
		playing.asSource.Stop();
		UnityHost.Step();
		sound.StopAllSound();
		// DisableSound sets the AudioListener volume: true gives 0 and false gives 1.
		sound.DisableSound(true);
		Assert.Equal(0f, AudioListener.volume);
		sound.DisableSound(false);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void WaitingScreenCyclesItsDice()
	{
		GameObject go = new GameObject("Waiting");
		go.SetActive(false);
		// The object stays inactive while MenuScenes.Fill wires its fields. Each die then shows
		// for about a second, and the third wraps back to the first.
		GUI_WaitingScreen waiting = Add<GUI_WaitingScreen>(go);
		MenuScenes.Fill(waiting);
		go.SetActive(true);
		Assert.True(waiting.tgoDices[0].activeSelf && !waiting.tgoDices[1].activeSelf);
		Run(1.1f);
		Assert.True(waiting.tgoDices[1].activeSelf && !waiting.tgoDices[2].activeSelf);
		Run(1.1f);
		Assert.True(waiting.tgoDices[2].activeSelf);
		Run(1.1f);
		Assert.True(waiting.tgoDices[0].activeSelf && !waiting.tgoDices[1].activeSelf && !waiting.tgoDices[2].activeSelf);
	}

	[Fact]
	public void DifficultyNameAndLocalizeTranslateTheirLabels()
	{
		// TWEAK_DifficultyName shows the translation of the registered professional difficulty.
		// TWEAK_Localize translates the key held by its label on activation, and a second
		// activation still leaves the translated text.
		LANROREX_StaticData.AddDifficulty("professional", true);
		GameObject go = new GameObject("Difficulty");
		UILabel difficulty = Add<UILabel>(go);
		Add<TWEAK_DifficultyName>(go);
		GameObject goText = new GameObject("Text");
		goText.SetActive(false);
		UILabel text = Add<UILabel>(goText);
		text.text = "TIME";
		Add<TWEAK_Localize>(goText);
		goText.SetActive(true);
		UnityHost.Step();
		Assert.Equal(Language.Get("PROFESSIONAL"), difficulty.text);
		Assert.Equal(Language.Get("TIME"), text.text);
		goText.SetActive(false);
		goText.SetActive(true);
		Assert.Equal(Language.Get("TIME"), text.text);
		Assert.NotEqual("TIME", text.text);
	}

	[Fact]
	public void DisablableButtonSwitchesItsColliderButtonAndOverlay()
	{
		GameObject go = new GameObject("Button");
		GUI_DisablableButton button = Add<GUI_DisablableButton>(go);
		MenuScenes.Fill(button);
		// Disabling turns off the collider and the button and shows the overlay sprite. Enabling
		// reverses all three.
		button.ChangeEnableState(false);
		Assert.False(go.GetComponent<Collider>().enabled);
		Assert.False(button.scrptButton.isEnabled);
		Assert.True(button.sprtToEnableOnDisabled.gameObject.activeSelf);
		button.ChangeEnableState(true);
		Assert.True(go.GetComponent<Collider>().enabled && button.scrptButton.isEnabled);
		Assert.False(button.sprtToEnableOnDisabled.gameObject.activeSelf);
	}

	[Fact]
	public void PressRelayersForwardTheHeldButtonsOfTheInGameScreen()
	{
		StartMenu();
		Click("GUI_Home", "RaceClicked");
		Run(1f);
		Click("GUI_StartRace", "BtnPlayClicked");
		Run(4.5f);
		GUI_InGame hud = Find<GUI_InGame>();
		string sHeld = "";
		LANROREX_StaticData.evtBtnBrake += b => sHeld += "brake " + b + ";";
		LANROREX_StaticData.evtBtnLeft += b => sHeld += "left " + b + ";";
		LANROREX_StaticData.evtBtnRight += b => sHeld += "right " + b + ";";
		// OnPress messages on the HUD buttons raise the matching static events with the press
		// state, in call order. MenuCanPressButton raises the right-button event directly.
		hud.scrptBtnBrake.SendMessage("OnPress", true);
		hud.scrptBtnGoLeft.SendMessage("OnPress", true);
		hud.scrptBtnGoLeft.SendMessage("OnPress", false);
		LANROREX_StaticData.MenuCanPressButton(ButtonType.Right, true);
		Assert.Equal("brake True;left True;left False;right True;", sHeld);
	}
}

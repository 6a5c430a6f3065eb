/*
 * Start builds every screen through InitMenu. Background and loading screens are reused when
 * tagged copies already exist. End screens are built only for the mode in
 * LANROREX_StaticData.curSelectedMode. Button handlers only send requests to LANROREX_StaticData.
 * Screen changes happen in handlers bound to its static events in OnEnable, and those handlers use
 * scprtGUICurrent to hide whichever overlay was shown last. OnDisable unbinds those events and
 * destroys the screens this menu owns.
 */
using UnityEngine;

/// <summary>
/// In-game menu state: builds the in-game and pause screens plus the end screens for the current
/// mode, and reacts to LANROREX_StaticData events.
/// </summary>
public class LANROREX_InGame : LANROREX_BaseMenu 
{
	/// <summary>
	/// These are templates only; CreateGUI builds the live copies kept in the private fields below.
	/// </summary>
	public GUI_Bg					scrptGUIBgPrefab;
	public GUI_Loading				scrptGUILoadingPrefab;
	public GUI_InGame				scrptGUIIngamePrefab;
	public GUI_Pause				scrptGUIPausePrefab;
	public GUI_PopupNewRecord		scrptGUIPopupNewRecordPrefab;
	public GUI_PopupWin				scprtGUIPopupWinPrefab;
	public GUI_RaceEnd				scrptGUIRaceEndPrefab;
	public GUI_TrainingEnd			scrptGUITrainingEndPrefab;
	
	private GUI_Bg					scrptGUIBg;	
	private GUI_Loading				scrptGUILoading;
	private GUI_InGame				scrptGUIIngame;
	private GUI_Pause				scrptGUIPause;
	private GUI_PopupNewRecord		scrptGUIPopupNewRecord;
	private GUI_PopupWin			scprtGUIPopupWin;
	private GUI_RaceEnd				scrptGUIRaceEnd;
	private GUI_TrainingEnd			scrptGUITrainingEnd;
	/// <summary>
	/// Set when the pause screen or an end screen is shown. The restart, end and go-to-race
	/// handlers hide whatever it points to.
	/// </summary>
	private GUI_Base				scprtGUICurrent;
	
	private void Start()
	{
		InitMenu();	
	}
	
	#region System
	private void InitMenu()
	{
		// This must come first: it fills camCameraGui and scrptRoot, which every InitGUI call
		// below uses.
		CreateUICamera();
		CreateAtlases(scrptRoot);
		
		// Reusing tagged objects avoids a second background or loading screen. OnDisable also
		// leaves these two alive.
		GameObject tmpGo = GameObject.FindGameObjectWithTag("GUI_Background");
		if (tmpGo == null)
		{
			scrptGUIBg = scrptGUIBgPrefab.CreateGUI(scrptGUIBg) as GUI_Bg;
			scrptGUIBg.InitGUI(camCameraGui, true, 1, scrptRoot, this);
		}
		else
		{
			scrptGUIBg = tmpGo.GetComponent<GUI_Bg>();
		}
		
		tmpGo = GameObject.FindGameObjectWithTag("GUI_Loading");
		if (tmpGo == null)
		{
			scrptGUILoading = scrptGUILoadingPrefab.CreateGUI(scrptGUILoading) as GUI_Loading;
			scrptGUILoading.InitGUI(camCameraGui, true, 1, scrptRoot, this);
		}
		else
		{
			scrptGUILoading = tmpGo.GetComponent<GUI_Loading>();
		}
		
		scrptGUIIngame = scrptGUIIngamePrefab.CreateGUI(scrptGUIIngame) as GUI_InGame;
		scrptGUIIngame.InitGUI(camCameraGui, true, 1, scrptRoot, this);
		
		scrptGUIPause = scrptGUIPausePrefab.CreateGUI(scrptGUIPause) as GUI_Pause;
		scrptGUIPause.InitGUI(camCameraGui, true, 1, scrptRoot, this);
		
		// Only the current mode's end screens exist. In training the race popups and race end stay
		// null, and in race the training end stays null, so OnShowMenuEnd branches on the same
		// string.
		if (LANROREX_StaticData.curSelectedMode == "race")
		{
			scrptGUIPopupNewRecord = scrptGUIPopupNewRecordPrefab.CreateGUI(scrptGUIPopupNewRecord) as GUI_PopupNewRecord;
			scrptGUIPopupNewRecord.InitGUI(camCameraGui, true, 1, scrptRoot, this);
			
			scprtGUIPopupWin = scprtGUIPopupWinPrefab.CreateGUI(scprtGUIPopupWin) as GUI_PopupWin;
			scprtGUIPopupWin.InitGUI(camCameraGui, true, 1, scrptRoot, this);
			
			scrptGUIRaceEnd = scrptGUIRaceEndPrefab.CreateGUI(scrptGUIRaceEnd) as GUI_RaceEnd;
			scrptGUIRaceEnd.InitGUI(camCameraGui, true, 1, scrptRoot, this);
			
			scrptGUIRaceEnd.evtBtnEndClicked += OnRaceEndEnd;
			scrptGUIRaceEnd.evtBtnShareClicked += OnRaceEndShare;
			scrptGUIRaceEnd.evtBtnTryAgainClicked += OnRaceTryAgain;
			
			scrptGUIPopupNewRecord.evtBtnNextClicked += OnPopupNewRecordNext;
			scrptGUIPopupNewRecord.evtBtnShareClicked += OnPopupNewRecordShare;
			
			scprtGUIPopupWin.evtBtnNextClicked += OnPopupWinNext;
			scprtGUIPopupWin.evtBtnShareClicked += OnPopupWinShare;
		}
		else
		{
			scrptGUITrainingEnd = scrptGUITrainingEndPrefab.CreateGUI(scrptGUITrainingEnd) as GUI_TrainingEnd;
			scrptGUITrainingEnd.InitGUI(camCameraGui, true, 1, scrptRoot, this);
			
			scrptGUITrainingEnd.evtBtnEndClicked += OnTrainingEnd;
			scrptGUITrainingEnd.evtBtnRaceClicked += OnTrainingRace;
			scrptGUITrainingEnd.evtBtnShareClicked += OnTrainingShare;
			scrptGUITrainingEnd.evtBtnTryAgainClicked += OnTrainingTryAgain;
		}
		
		scrptGUIIngame.evtBtnPauseClicked += OnInGamePause;
		
		scrptGUIIngame.evtBtnLeftClicked += OnBtnLeftInGame;
		scrptGUIIngame.evtBtnRightClicked += OnBtnRightInGame;
		scrptGUIIngame.evtBtnBrakeClicked += OnBtnBrakeInGame;
		
		scrptGUIPause.evtBtnEndClicked += OnPauseEnd;
		scrptGUIPause.evtBtnResumeClicked += OnPauseResume;
		scrptGUIPause.evtBtnRestartClicked += OnPauseRestart;
		
		// Readiness is reported only after every screen is built and every button handler is
		// attached.
		LANROREX_StaticData.MenuInGameReady();
	}
	#endregion
	
	#region InGame
	/// <summary>
	/// This handler does not change screens. The pause screen appears only in OnMenuCanPause, which
	/// is bound to evtMenuCanPause in OnEnable.
	/// </summary>
	private void OnInGamePause(object _sender)
	{
		LANROREX_StaticData.AskForPause();
	}
	
	/// <summary>
	/// Left, right and brake clicks are subscribed but have empty bodies.
	/// </summary>
	private void OnBtnLeftInGame(object _sender)
	{
	}
	
	private void OnBtnRightInGame(object _sender)
	{
	}
	
	private void OnBtnBrakeInGame(object _sender)
	{
		
	}
	#endregion
	
	#region End
	/// <summary>
	/// The pause screen is hidden only if it is active, since it may never have been opened. In
	/// race mode a first place wins over a new record. Rank 1 with a record goes win popup, then
	/// record popup, then race end. Rank 3 with a record goes record popup, then race end. Rank 3
	/// without one goes straight to race end.
	/// </summary>
	private void OnShowMenuEnd()
	{
		if (scrptGUIPause.gameObject.activeInHierarchy)
		{
			scrptGUIPause.HideGUITweenToLeft();
		}
		scrptGUIIngame.HideGUITweenToLeft();
		
		if (LANROREX_StaticData.curSelectedMode == "race")
		{
			if (LANROREX_StaticData.GetCurPlayerInGameInfo().iRank == 1)
			{
				scprtGUIPopupWin.ShowGUITween(null, 1);
				scprtGUICurrent = scprtGUIPopupWin;
			}
			else if (LANROREX_StaticData.GetCurPlayerInGameInfo().bNewRecord)
			{
				scrptGUIPopupNewRecord.ShowGUITween(null, 1);	
				scprtGUICurrent = scrptGUIPopupNewRecord;
			}
			else
			{
				scrptGUIRaceEnd.ShowGUITween(null, 1);	
				scprtGUICurrent = scrptGUIRaceEnd;
			}
		}
		else
		{
			scrptGUITrainingEnd.ShowGUITween(null, 1);	
			scprtGUICurrent = scrptGUITrainingEnd;
		}
	}
	
	#region PopupNewRecord
	/// <summary>
	/// The race end screen is always the last step of the race chain.
	/// </summary>
	private void OnPopupNewRecordNext(object _sender)
	{
		scrptGUIPopupNewRecord.HideGUITweenToLeft();
		
		scrptGUIRaceEnd.ShowGUITween(null, 1);	
		scprtGUICurrent = scrptGUIRaceEnd;
	}
	
	private void OnPopupNewRecordShare(object _sender)
	{
		LANROREX_StaticData.AskForShare(StaticDataCollection.ShareType.ShareNewRecord);
	}
	#endregion
	
	#region PopupWin
	/// <summary>
	/// After a win, the record popup is inserted only when a new record was also set.
	/// </summary>
	private void OnPopupWinNext(object _sender)
	{
		scprtGUIPopupWin.HideGUITweenToLeft();
		
		if (LANROREX_StaticData.GetCurPlayerInGameInfo().bNewRecord)
		{
			scrptGUIPopupNewRecord.ShowGUITween(null, 1);	
			scprtGUICurrent = scrptGUIPopupNewRecord;
		}
		else
		{
			scrptGUIRaceEnd.ShowGUITween(null, 1);	
			scprtGUICurrent = scrptGUIRaceEnd;
		}
	}
	
	private void OnPopupWinShare(object _sender)
	{
		LANROREX_StaticData.AskForShare(StaticDataCollection.ShareType.ShareWinRace);	
	}
	#endregion
	
	#region RaceEnd
	/// <summary>
	/// Race end, training end and pause buttons all route through the same LANROREX_StaticData
	/// requests.
	/// </summary>
	private void OnRaceEndEnd(object _sender)
	{
		LANROREX_StaticData.AskForEnd();
	}
	
	private void OnRaceEndShare(object _sender)
	{
		LANROREX_StaticData.AskForShare(StaticDataCollection.ShareType.ShareRaceScore);
	}
	
	private void OnRaceTryAgain(object _sender)
	{
		LANROREX_StaticData.AskForRestart();
	}
	#endregion
	
	#region TrainingEnd
	private void OnTrainingEnd(object _sender)
	{
		LANROREX_StaticData.AskForEnd();
	}
	
	/// <summary>
	/// Mode switching is finished in OnMenuCanGoToRaceMode once the matching event arrives.
	/// </summary>
	private void OnTrainingRace(object _sender)
	{
		LANROREX_StaticData.AskForGoToRaceMode();
	}
	
	private void OnTrainingShare(object _sender)
	{
		LANROREX_StaticData.AskForShare(StaticDataCollection.ShareType.ShareTrainingScore);
	}
	
	private void OnTrainingTryAgain(object _sender)
	{
		LANROREX_StaticData.AskForRestart();
	}
	#endregion
	#endregion
	
	#region Pause
	private void OnPauseEnd(object _sender)
	{
		LANROREX_StaticData.AskForEnd();
	}
	
	private void OnPauseResume(object _sender)
	{
		LANROREX_StaticData.AskForUnPause();
	}
	
	private void OnPauseRestart(object _sender)
	{
		LANROREX_StaticData.AskForRestart();
	}
	#endregion
	
	#region Handler
	/// <summary>
	/// Hides the HUD and the last overlay, then shows background and loading. The scene name is
	/// rebuilt from the current difficulty, mode and track, so the same level reloads.
	/// </summary>
	private void MenuCanRestartScene()
	{
		scrptGUIIngame.HideGUITweenToRight();
		scprtGUICurrent.HideGUITweenToRight();
		
		scrptGUIBg.ShowGUITween(null, -1);
		scrptGUILoading.SetLevelNameToLoad(LANROREX_StaticData.GetSceneName(LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty, LANROREX_StaticData.curSelectedMode, LANROREX_StaticData.GetCurSelectectedTrack().sTrackId));
		scrptGUILoading.ShowGUITween(null, -1);
	}
	
	/// <summary>
	/// Removes the loading layers and reveals the in-game HUD.
	/// </summary>
	private void OnShowMenu()
	{
		scrptGUIBg.HideGUITweenToLeft();
		scrptGUILoading.HideGUITweenToLeft();
		scrptGUIIngame.ShowGUITween(null, 1);
	}
	
	private void OnMenuCanPause()
	{
		// HUD buttons are disabled while paused and re-enabled in OnMenuCanUnPause.
		scrptGUIIngame.DisableButtons();
		
		scrptGUIPause.ShowGUITween(scrptGUIIngame, 1);
		scprtGUICurrent = scrptGUIPause;
	}
	
	/// <summary>
	/// scprtGUICurrent is not reset here and still refers to the pause screen afterwards.
	/// </summary>
	private void OnMenuCanUnPause()
	{
		scrptGUIIngame.EnableButtons();
		
		scrptGUIPause.HideGUITweenToRight();
	}
	
	private void OnMenuCanEnd()
	{
		scrptGUIIngame.HideGUITweenToRight();
		scprtGUICurrent.HideGUITweenToRight();
		
		scrptGUIBg.ShowGUITween(null, -1);
		// Ending loads the main menu scene instead of rebuilding a level name.
		scrptGUILoading.SetLevelNameToLoad(LANROREX_StaticData.sMainMenuSceneName);
		scrptGUILoading.ShowGUITween(null, -1);
	}
	
	private void OnMenuCanGoToRaceMode()
	{
		// The mode is changed before loading, so the next scene's InitMenu builds the race end
		// screens. The literal "race" is also passed to GetSceneName below.
		LANROREX_StaticData.curSelectedMode = "race";
		
		scrptGUIIngame.HideGUITweenToRight();
		scprtGUICurrent.HideGUITweenToRight();
		
		scrptGUIBg.ShowGUITween(null, -1);
		scrptGUILoading.SetLevelNameToLoad(LANROREX_StaticData.GetSceneName(LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty, "race", LANROREX_StaticData.GetCurSelectectedTrack().sTrackId));
		scrptGUILoading.ShowGUITween(null, -1);
	}
	#endregion
	
	#region Overrides
	/// <summary>
	/// The events are static, so each subscription here has a matching removal in OnDisable.
	/// Without it, a destroyed menu would still receive calls.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		
		LANROREX_StaticData.evtMenuCanRestart			+=	MenuCanRestartScene;
		LANROREX_StaticData.evtMenuInGameCanBeShown		+=	OnShowMenu;
		LANROREX_StaticData.evtMenuEndCanBeShown			+=	OnShowMenuEnd;
		
		LANROREX_StaticData.evtMenuCanPause				+=	OnMenuCanPause;
		LANROREX_StaticData.evtMenuCanUnPause			+=	OnMenuCanUnPause;
		
		LANROREX_StaticData.evtMenuCanEnd				+=  OnMenuCanEnd;
		LANROREX_StaticData.evtMenuCanGoToRaceMode		+=  OnMenuCanGoToRaceMode;
	}
	
	private void OnDisable()
	{
		LANROREX_StaticData.evtMenuCanRestart			-=	MenuCanRestartScene;
		LANROREX_StaticData.evtMenuInGameCanBeShown 		-=	OnShowMenu;
		LANROREX_StaticData.evtMenuEndCanBeShown			-=	OnShowMenuEnd;
		
		LANROREX_StaticData.evtMenuCanPause				-=	OnMenuCanPause;
		LANROREX_StaticData.evtMenuCanUnPause			-=	OnMenuCanUnPause;
		
		LANROREX_StaticData.evtMenuCanEnd				-=  OnMenuCanEnd;
		LANROREX_StaticData.evtMenuCanGoToRaceMode		-=  OnMenuCanGoToRaceMode;
		
		// Background and loading are not destroyed here. Null fields, such as the other mode's end
		// screens, are skipped by DestroyGUI.
		DestroyGUI(scrptGUIPause);
		DestroyGUI(scrptGUIIngame);
		DestroyGUI(scprtGUIPopupWin);
		DestroyGUI(scrptGUIPopupNewRecord);
		DestroyGUI(scrptGUIRaceEnd);
		DestroyGUI(scrptGUITrainingEnd);
	}
	#endregion
}

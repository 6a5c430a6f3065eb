/*
 * Drives the main menu: it builds every menu screen under the shared GUI camera and root, wires
 * each screen's button events to handlers here, and moves between screens by tweening one out and
 * another in. scrptCurGUI records the screen on top, and scrptAwaitingGUI holds a screen to open
 * once a Facebook link attempt is acknowledged. Home and the settings bar appear only after
 * LANROREX_StaticData raises evtMenuMainCanBeShown. Facebook linking runs as a round trip: a
 * handler shows the waiter and calls AskForFbConnect, then OnFbConnectResult shows the result
 * popup, and its OK button re-enables the screens or opens the awaited one.
 */
using UnityEngine;
using StaticDataCollection;

public class LANROREX_MainMenu : LANROREX_BaseMenu {
  /// <summary>
  /// Prefab references set in the Inspector; InitMenu builds the live instances below from them.
  /// </summary>
  public GUI_Bg scrptGUIBgPrefab;
  public GUI_Home scrptGUIHomePrefab;
  public GUI_PopupDifficulty scrptGUIPUPDifficultyPrefab;
  public GUI_SettingsBar scrptGUISettingBarPrefab;
  public GUI_StartTraining scrptGUIStartTrainingPrefab;
  public GUI_StartRace scrptGUIStartRacePrefab;
  public GUI_FacebookRanking scrptGUIFacebookRankingPrefab;
  public GUI_Loading scrptGUILoadingPrefab;
  public GUI_AskForFBConnect scrptAskForFBConnectPrefab;
  public GUI_Ranking scrptRankingPrefab;
  public GUI_Help scrptGUIHelpPrefab;
  public GUI_Waiter scrptGUIWaiterPrefab;
  public GUI_PopupFBConnectResult scrptGUIFbConnectResultPrefab;
  public GUI_PopupUpdate scrptGUIPopupUpdatePrefab;
  private GUI_Bg scrptGUIBg;
  private GUI_Home scrptGUIHome;
  private GUI_PopupDifficulty scrptGUIPUPDifficulty;
  private GUI_SettingsBar scrptGUISettingBar;
  private GUI_StartTraining scrptGUIStartTraining;
  private GUI_FacebookRanking scrptGUIFacebookRanking;
  private GUI_StartRace scrptGUIStartRace;
  private GUI_Loading scrptGUILoading;
  private GUI_AskForFBConnect scrptAskForFBConnect;
  private GUI_Ranking scrptRanking;
  private GUI_Help scrptGUIHelp;
  private GUI_Waiter scrptGUIWaiter;
  private GUI_PopupFBConnectResult scrptGUIFbConnectResult;
  private GUI_PopupUpdate scrptGUIPopupUpdate;
  /// <summary>
  /// Screen currently in front. Popups and the OK handler use it as the screen to restore or hide.
  /// </summary>
  private GUI_Base scrptCurGUI;
  /// <summary>
  /// Screen to open once the Facebook result popup is confirmed; set by the ranking button when not
  /// linked, cleared by OK or by backing out.
  /// </summary>
  private GUI_Base scrptAwaitingGUI;

  void Start() {
    InitMenu();
  }

  /// <summary>
  /// The camera and atlases must exist first, because every InitGUI call below is given
  /// camCameraGui and scrptRoot.
  /// </summary>
  private void InitMenu() {
    CreateUICamera();
    CreateAtlases(scrptRoot);
    scrptAwaitingGUI = null;

    // The background and loading screens are looked up by tag and reused when one already exists;
    // only a missing one is built from its prefab.
    GameObject _goBg = GameObject.FindGameObjectWithTag("GUI_Background");
    if(_goBg == null) {
      scrptGUIBg = scrptGUIBgPrefab.CreateGUI(scrptGUIBg) as GUI_Bg;
      scrptGUIBg.InitGUI(camCameraGui, false, 1, scrptRoot, this);
    } else {
      scrptGUIBg = _goBg.GetComponent<GUI_Bg>();
    }

    GameObject _goLoading = GameObject.FindGameObjectWithTag("GUI_Loading");
    if(_goLoading == null) {
      scrptGUILoading = scrptGUILoadingPrefab.CreateGUI(scrptGUILoading) as GUI_Loading;
      scrptGUILoading.InitGUI(camCameraGui, true, 1, scrptRoot, this);
    } else {
      scrptGUILoading = _goLoading.GetComponent<GUI_Loading>();
    }


    scrptGUIBg = scrptGUIBgPrefab.CreateGUI(scrptGUIBg) as GUI_Bg;
    scrptGUIBg.InitGUI(camCameraGui, false, 1, scrptRoot, this);

    // Each CreateGUI gets the current field value, which is null the first time the menu starts.
    scrptGUIHome = scrptGUIHomePrefab.CreateGUI(scrptGUIHome) as GUI_Home;
    scrptGUIHome.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUISettingBar = scrptGUISettingBarPrefab.CreateGUI(scrptGUISettingBar) as GUI_SettingsBar;
    scrptGUISettingBar.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIPUPDifficulty = scrptGUIPUPDifficultyPrefab.CreateGUI(scrptGUIPUPDifficulty) as GUI_PopupDifficulty;
    scrptGUIPUPDifficulty.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIStartTraining = scrptGUIStartTrainingPrefab.CreateGUI(scrptGUIStartTraining) as GUI_StartTraining;
    scrptGUIStartTraining.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIStartRace = scrptGUIStartRacePrefab.CreateGUI(scrptGUIStartRace) as GUI_StartRace;
    scrptGUIStartRace.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIFacebookRanking = scrptGUIFacebookRankingPrefab.CreateGUI(scrptGUIFacebookRanking) as GUI_FacebookRanking;
    scrptGUIFacebookRanking.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptAskForFBConnect = scrptAskForFBConnectPrefab.CreateGUI(scrptAskForFBConnect) as GUI_AskForFBConnect;
    scrptAskForFBConnect.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptRanking = scrptRankingPrefab.CreateGUI(scrptRanking) as GUI_Ranking;
    scrptRanking.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIHelp = scrptGUIHelpPrefab.CreateGUI(scrptGUIHelp) as GUI_Help;
    scrptGUIHelp.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIWaiter = scrptGUIWaiterPrefab.CreateGUI(scrptGUIWaiter) as GUI_Waiter;
    scrptGUIWaiter.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIFbConnectResult = scrptGUIFbConnectResultPrefab.CreateGUI(scrptGUIFbConnectResult) as GUI_PopupFBConnectResult;
    scrptGUIFbConnectResult.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    scrptGUIPopupUpdate = scrptGUIPopupUpdatePrefab.CreateGUI(scrptGUIPopupUpdate) as GUI_PopupUpdate;
    scrptGUIPopupUpdate.InitGUI(camCameraGui, true, 1, scrptRoot, this);

    // Register events
    scrptGUIHome.evtBtnDifficultyClicked += OnHomeBtnDifficulty;
    scrptGUIHome.evtBtnRaceClicked += OnHomeBtnRace;
    scrptGUIHome.evtBtnRankingClicked += OnHomeBtnRanking;
    scrptGUIHome.evtBtnTrainingClicked += OnHomeBtnTraining;
    scrptGUIHome.evtBtnFacebookConnectClicked += OnHomeFbConnect;

    scrptGUIPUPDifficulty.evtBtnBackClicked += OnPUPDiffBack;
    scrptGUIPUPDifficulty.evtBtnBeginnerClicked += OnPUPDiffBeginner;
    scrptGUIPUPDifficulty.evtBtnProfessionalClicked += OnPUPDiffBProfessional;
    scrptGUIPUPDifficulty.evtBtnExpertClicked += OnPUPDiffExpert;
    scrptGUIPUPDifficulty.evtFBConnectClicked += OnPUPDiffFBConnect;

    scrptGUIStartTraining.evtBtnBackClicked += OnStartTrainingBack;
    scrptGUIStartTraining.evtBtnPlayClicked += OnStartTrainingPlay;
    scrptGUIStartRace.evtBtnBackClicked += OnStartRaceBack;
    scrptGUIStartRace.evtBtnPlayClicked += OnStartRacePlay;
    scrptGUIStartRace.evtBtnFacebookConnectClicked += OnStartRaceFbConnect;

    scrptAskForFBConnect.evtBtnBackClicked += OnAskForFbBack;
    scrptAskForFBConnect.evtBtnFbConnectClicked += OnAskForFbConnect;

    scrptGUIPopupUpdate.evtBtnBackClicked += OnUpdateBack;
    scrptGUIPopupUpdate.evtBtnDownload += OnUpdateGoToMarket;

    scrptRanking.evtBtnBackClicked += OnRankingBack;
    scrptGUIHelp.evtBtnBackClicked += OnHelpBack;
    scrptGUISettingBar.evtBtnHelpClicked += OnHelp;
    scrptGUIFbConnectResult.evtBtnOktClicked += OnFbConnectResultOk;

    // Only the background is shown here. Home and the settings bar appear later, in OnShowMenu,
    // when LANROREX_StaticData raises evtMenuMainCanBeShown.
    scrptGUIBg.ShowGUI(null);
    LANROREX_StaticData.MenuMainReady();
  }

  /// <summary>
  /// Raised by LANROREX_StaticData after AskForFbConnect. The waiter is hidden only if a connect
  /// handler showed it, then the error, or its absence, is handed to the result popup.
  /// </summary>
  private void OnFbConnectResult(FbError _error) {
    if(scrptGUIWaiter.gameObject.activeInHierarchy) {
      scrptGUIWaiter.HideGUITweenToRight();
    }
    scrptGUIFbConnectResult.SetFbError(_error);
    scrptGUIFbConnectResult.ShowGUITween(scrptCurGUI, -1);
  }

  /// <summary>
  /// The Facebook ranking panel is shown only when the link is active, the panel is not already
  /// visible and the start race screen is open. For example, linking from the race screen shows it;
  /// linking from home does not.
  /// </summary>
  private void OnFacebookConnectStatusChanged(bool _bStatus) {
    if(scrptGUIFacebookRanking != null && _bStatus && !scrptGUIFacebookRanking.gameObject.activeInHierarchy && scrptGUIStartRace.gameObject.activeInHierarchy) {
      scrptGUIFacebookRanking.ShowGUITween(null, -1);
    }
  }

#region Event's Handler
  // HOME
  private void OnHomeBtnDifficulty(System.Object _sender) {
    DisableGuisForPopup(true);
    scrptGUIPUPDifficulty.ShowGUITween(scrptCurGUI, 1);
    scrptCurGUI = scrptGUIPUPDifficulty;
  }

  private void OnHomeBtnTraining(System.Object _sender) {
    scrptGUIHome.HideGUITweenToLeft();
    scrptGUIStartTraining.ShowGUITween(scrptGUIHome);
    scrptCurGUI = scrptGUIStartTraining;
  }

  /// <summary>
  /// The Facebook ranking panel opens beside the race screen only when a link already exists.
  /// </summary>
  private void OnHomeBtnRace(System.Object _sender) {
    scrptGUIHome.HideGUITweenToLeft();
    scrptGUIStartRace.ShowGUITween(scrptGUIHome);
    scrptCurGUI = scrptGUIStartRace;

    if(LANROREX_StaticData.GetFacebookStatus()) {
      scrptGUIFacebookRanking.ShowGUITween(null);
    }
  }

  /// <summary>
  /// Without a link, ranking is not opened; it is stored as awaited and the ask-to-link popup is
  /// shown instead, so OnFbConnectResultOk can open it after the attempt.
  /// </summary>
  private void OnHomeBtnRanking(System.Object _sender) {
    if(LANROREX_StaticData.GetFacebookStatus()) {
      scrptRanking.ShowGUITween(scrptGUIHome);
      scrptGUIHome.HideGUITweenToLeft();
      scrptCurGUI = scrptRanking;
    }else {
      scrptAwaitingGUI = scrptRanking;
      scrptAskForFBConnect.ShowGUITween(scrptGUIHome);
      DisableGuisForPopup(true);
    }
  }

  /// <summary>
  /// Only the waiter appears here; the rest of the flow continues in OnFbConnectResult when
  /// StaticData reports back.
  /// </summary>
  private void OnHomeFbConnect(System.Object _sender) {
    scrptGUIWaiter.ShowGUITween(scrptGUIHome);
    DisableGuisForPopup(true);
    LANROREX_StaticData.AskForFbConnect();
  }

  /// <summary>
  /// With an awaited screen, that screen replaces the current one. Otherwise the current screen's
  /// buttons and the bars are re-enabled, undoing DisableButtons calls made before the link
  /// request. The result popup is hidden in both cases.
  /// </summary>
  private void OnFbConnectResultOk(System.Object _sender) {
    if(scrptAwaitingGUI != null) {
      scrptAwaitingGUI.ShowGUITween(scrptRanking);
      scrptCurGUI.HideGUITweenToLeft();
      scrptCurGUI = scrptAwaitingGUI;
      scrptAwaitingGUI = null;
    } else {
      // Needed after OnStartRaceFbConnect, which disabled the race screen's buttons while
      // scrptCurGUI still pointed at it.
      scrptCurGUI.EnableButtons();
      DisableGuisForPopup(false);
    }
    scrptGUIFbConnectResult.HideGUITweenToLeft();
  }

  // POPUP DIFFICULTY
  private void OnPUPDiffBack(System.Object _sender) {
    DisableGuisForPopup(false);
    scrptGUIPUPDifficulty.HideGUITweenToRight();
    scrptCurGUI = scrptGUIHome;
  }

  /// <summary>
  /// Triggers the popup's back action first, then looks up and stores the chosen difficulty.
  /// </summary>
  private void OnPUPDiffBeginner(System.Object _sender) {
    scrptGUIPUPDifficulty.BtnBackClicked();
    // The name must match a sDifficulty known to LANROREX_StaticData.
    Difficulty _diff = LANROREX_StaticData.GetDifficultyByName("beginner");
    LANROREX_StaticData.SetCurSelectedDifficulty(_diff);
  }

  private void OnPUPDiffBProfessional(System.Object _sender) {
    scrptGUIPUPDifficulty.BtnBackClicked();
    Difficulty _diff = LANROREX_StaticData.GetDifficultyByName("professional");
    LANROREX_StaticData.SetCurSelectedDifficulty(_diff);
  }

  private void OnPUPDiffExpert(System.Object _sender) {
    scrptGUIPUPDifficulty.BtnBackClicked();
    Difficulty _diff = LANROREX_StaticData.GetDifficultyByName("expert");
    LANROREX_StaticData.SetCurSelectedDifficulty(_diff);
  }

  private void OnPUPDiffFBConnect(System.Object _sender) {

  }

  // START TRAINING
  private void OnStartTrainingBack(System.Object _sender) {
    scrptGUIStartTraining.HideGUITweenToRight();
    scrptGUIHome.ShowGUITween(scrptGUIStartTraining, -1);
    scrptCurGUI = scrptGUIHome;
  }

  /// <summary>
  /// curSelectedMode must be set before GetSceneName, which reads it. The scene name combines the
  /// selected difficulty's sDifficulty, the mode and the selected track's sTrackId, so both
  /// selections must be non-null here or this line throws.
  /// </summary>
  private void OnStartTrainingPlay(System.Object _sender) {
    LANROREX_StaticData.curSelectedMode = "training";
    scrptGUILoading.SetLevelNameToLoad(LANROREX_StaticData.GetSceneName(LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty, LANROREX_StaticData.curSelectedMode, LANROREX_StaticData.GetCurSelectectedTrack().sTrackId));
    // The loading screen receives the level name before it is shown; the menu screens and settings
    // bar slide out at the same time.
    scrptGUILoading.ShowGUITween(scrptGUIHome);
    scrptGUIStartTraining.HideGUITweenToLeft();
    scrptGUISettingBar.HideGUITweenToLeft();
  }

  // START RACE
  private void OnStartRaceBack(System.Object _sender) {
    scrptGUIStartRace.HideGUITweenToRight();
    scrptGUIHome.ShowGUITween(scrptGUIStartRace, -1);
    scrptCurGUI   = scrptGUIHome;
    // The Facebook ranking panel is only ever open next to the race screen, so leaving that screen
    // closes it too.
    if(scrptGUIFacebookRanking.gameObject.activeInHierarchy) {
      scrptGUIFacebookRanking.HideGUITweenToRight();
    }
  }

  /// <summary>
  /// Same sequence as OnStartTrainingPlay with the race mode; the Facebook ranking panel is closed
  /// if it is open.
  /// </summary>
  private void OnStartRacePlay(System.Object _sender) {
    LANROREX_StaticData.curSelectedMode = "race";
    scrptGUILoading.SetLevelNameToLoad(LANROREX_StaticData.GetSceneName(LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty, LANROREX_StaticData.curSelectedMode, LANROREX_StaticData.GetCurSelectectedTrack().sTrackId));
    scrptGUILoading.ShowGUITween(scrptGUIHome);
    scrptGUIStartRace.HideGUITweenToLeft();
    scrptGUISettingBar.HideGUITweenToLeft();
    if(scrptGUIFacebookRanking.gameObject.activeInHierarchy) {
      scrptGUIFacebookRanking.HideGUITweenToRight();
    }
  }

  /// <summary>
  /// Unlike the home connect button, this also locks the race screen's own buttons;
  /// OnFbConnectResultOk unlocks them through scrptCurGUI.
  /// </summary>
  private void OnStartRaceFbConnect(System.Object _sender) {
    scrptGUIWaiter.ShowGUITween(scrptGUIHome);
    DisableGuisForPopup(true);
    LANROREX_StaticData.AskForFbConnect();
    scrptGUIStartRace.DisableButtons();
  }

  // ASK FOR FB
  private void OnAskForFbBack(System.Object _sender) {
    // Back re-enables the bars and returns to home without attempting to link; the screen that
    // asked for the link is no longer awaited.
    DisableGuisForPopup(false);    
    scrptAskForFBConnect.HideGUITweenToRight();
    scrptCurGUI   = scrptGUIHome;
    scrptAwaitingGUI = null;
  }

  /// <summary>
  /// The ask popup leaves while the waiter appears; scrptAwaitingGUI stays set so the result's OK
  /// button can open ranking.
  /// </summary>
  private void OnAskForFbConnect(System.Object _sender) {
    scrptAskForFBConnect.HideGUITweenToLeft();
    scrptGUIWaiter.ShowGUITween(scrptGUIHome);
    DisableGuisForPopup(true);
    LANROREX_StaticData.AskForFbConnect();
  }

  // UPDATE
  private void OnUpdateBack(System.Object _sender) {
    scrptGUIPopupUpdate.HideGUITweenToLeft();
    OnFacebookConnectStatusChanged(LANROREX_StaticData.GetFacebookStatus());
  }

  private void OnUpdateGoToMarket(System.Object _sender) {
    scrptGUIPopupUpdate.HideGUITweenToLeft();
    OnFacebookConnectStatusChanged(LANROREX_StaticData.GetFacebookStatus());
  }

  // RANKING
  private void OnRankingBack(System.Object _sender) {
    scrptRanking.HideGUITweenToRight();
    scrptGUIHome.ShowGUITween(scrptRanking, -1);
    scrptCurGUI = scrptGUIHome;
  }

  private void OnHelpBack(System.Object _sender) {
    scrptGUIHelp.HideGUITweenToRight();
    scrptGUIHome.ShowGUITween(scrptGUIHelp, -1);
    scrptCurGUI = scrptGUIHome;
  }

  /// <summary>
  /// The guard stops help from being opened again while it is already the current screen.
  /// </summary>
  private void OnHelp(System.Object _sender) {
    if(scrptCurGUI != scrptGUIHelp) {
      scrptGUIHelp.ShowGUITween(scrptGUIHome);
      scrptGUIHome.HideGUITweenToLeft();
      scrptCurGUI = scrptGUIHelp;
    }
  }

  /// <summary>
  /// Raised through evtMenuMainCanBeShown. A visible loading screen is slid out. An available
  /// update takes priority over the Facebook panel check, which then runs when the update popup
  /// closes.
  /// </summary>
  private void OnShowMenu() {
    scrptGUIHome.ShowGUITween(null);
    scrptGUISettingBar.ShowGUITween(null);
    scrptCurGUI = scrptGUIHome;

    if(scrptGUILoading.gameObject.activeInHierarchy) {
      scrptGUILoading.HideGUITweenToLeft();
    }
    if(LANROREX_StaticData.updateAvailable) {
      scrptGUIPopupUpdate.ShowGUITween(scrptGUIHome);
    }else {
      OnFacebookConnectStatusChanged(LANROREX_StaticData.GetFacebookStatus());
    }
  }

  #endregion

  /// <summary>
  /// true disables and false re-enables the settings bar buttons and, only while it is visible, the
  /// Facebook ranking panel's buttons.
  /// </summary>
  private void DisableGuisForPopup(bool _b) {
    if(!_b) {
      scrptGUISettingBar.EnableButtons();
      if(scrptGUIFacebookRanking.gameObject.activeInHierarchy) {
        scrptGUIFacebookRanking.EnableButtons();
      }
    }else {
      scrptGUISettingBar.DisableButtons();
      if(scrptGUIFacebookRanking.gameObject.activeInHierarchy) {
        scrptGUIFacebookRanking.DisableButtons();
      }
    }
  }

  /// <summary>
  /// Unity calls OnEnable before Start, so these handlers are attached before InitMenu calls
  /// MenuMainReady.
  /// </summary>
  protected override void OnEnable() {
    base.OnEnable();
    LANROREX_StaticData.evtFacebookStatusChanged += OnFacebookConnectStatusChanged;
    LANROREX_StaticData.evtFbConnectResult += OnFbConnectResult;
    LANROREX_StaticData.evtMenuMainCanBeShown += OnShowMenu;
  }

  /// <summary>
  /// The background and loading screens are not passed to DestroyGUI; InitMenu reuses them by tag
  /// when they still exist. The static event handlers are removed here to balance OnEnable.
  /// </summary>
  void OnDisable() {
    DestroyGUI(scrptGUIHome);
    DestroyGUI(scrptGUISettingBar);
    DestroyGUI(scrptGUIPUPDifficulty);
    DestroyGUI(scrptGUIStartTraining);
    DestroyGUI(scrptAskForFBConnect);
    DestroyGUI(scrptGUIStartRace);
    DestroyGUI(scrptGUIWaiter);
    DestroyGUI(scrptRanking);
    DestroyGUI(scrptGUIHelp);
    DestroyGUI(scrptGUIFacebookRanking);
    DestroyGUI(scrptGUIFbConnectResult);
    DestroyGUI(scrptGUIPopupUpdate);

    LANROREX_StaticData.evtFacebookStatusChanged -= OnFacebookConnectStatusChanged;
    LANROREX_StaticData.evtFbConnectResult -= OnFbConnectResult;
    LANROREX_StaticData.evtMenuMainCanBeShown -= OnShowMenu;
  }
}

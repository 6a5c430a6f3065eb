/*
 * Drives the race HUD from the player info held by LANROREX_StaticData, which is read once on show
 * and then pushed through evtPlayerInGameInfoChanged; each label is rewritten only when its field
 * differs from the last kept snapshot. Button traffic runs both ways: presses are relayed to the
 * static data, and the static data can make buttons look pressed, show help bubbles and toggle the
 * pause button. It does so through events that are subscribed only while this component is
 * enabled. After the show tween, the screen rects of the three control buttons are sent to the
 * static data.
 */
using UnityEngine;

/// <summary>
/// In-race overlay: shows rounds, time, rank and lap times, and relays steer and brake presses to
/// LANROREX_StaticData.
/// </summary>
public class GUI_InGame : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnPauseClicked;
    public event ButtonHandler evtBtnBrakeClicked;
    public event ButtonHandler evtBtnLeftClicked;
    public event ButtonHandler evtBtnRightClicked;

    // Attributes
    public UIButtonScale scrptBtnBrake, scrptBtnGoLeft, scrptBtnGoRight;
    public GameObject helpBrake, helpLeft, helpRight;
    public UILabel lblHelpBrake, lblHelpLeft, lblHelpRight;
    public GameObject goBtnPause;

    // In game Infos
    public UILabel lblRounds, lblTimeLaps, lblTime, lblRank;
    /// <summary>
    /// Snapshot of the last info applied by a change event; while it is null,
    /// UpdateGuiWithPlayerInfo writes every label.
    /// </summary>
    private StaticDataCollection.PlayerInGameInfo curPlayerInGameInfo;

    // Events needed
    override protected void GuiShown()
    {
        base.GuiShown();
        UpdateGuiWithPlayerInfo(LANROREX_StaticData.GetCurPlayerInGameInfo());
        EventGA("GUIShown");
        // The pause button starts hidden on each show; within this class only evtShowButtonPause
        // can turn it back on.
        goBtnPause.SetActive(false);
    }

    override protected void TweenShownFinished()
    {
        base.TweenShownFinished();
        // Measured once the show tween has ended, so the rects describe where the buttons finally
        // sit rather than a point mid-animation.
        LANROREX_StaticData.MenuSendBounds(StaticDataCollection.ButtonType.Brake, GetButtonBounds(StaticDataCollection.ButtonType.Brake));
        LANROREX_StaticData.MenuSendBounds(StaticDataCollection.ButtonType.Left, GetButtonBounds(StaticDataCollection.ButtonType.Left));
        LANROREX_StaticData.MenuSendBounds(StaticDataCollection.ButtonType.Right, GetButtonBounds(StaticDataCollection.ButtonType.Right));
    }

    // Button bounds management
    public Rect GetButtonBounds(StaticDataCollection.ButtonType _eButtonType)
    {
        switch (_eButtonType)
        {
            case StaticDataCollection.ButtonType.Brake:
                return GetTransformScreenRect(scrptBtnBrake.transform);

            case StaticDataCollection.ButtonType.Left:
                return GetTransformScreenRect(scrptBtnGoLeft.transform);

            case StaticDataCollection.ButtonType.Right:
                return GetTransformScreenRect(scrptBtnGoRight.transform);

            // Any other type falls back to the brake button's rect.
            default:
                return GetTransformScreenRect(scrptBtnBrake.transform);
        }
    }

    /// <summary>
    /// Projects the widget's world bounds through curCam and flips y against Screen.height to get a
    /// top-left origin. Example: with Screen.height 480 and corners at (10, 100) and (90, 40), the
    /// result is Rect(10, 380, 80, 60).
    /// </summary>
    private Rect GetTransformScreenRect(Transform _trsf)
    {
        Bounds transformWorldBounds = NGUIMath.CalculateAbsoluteWidgetBounds(_trsf);
        // In screen space y grows upward, so the height is vTopLeft.y - vBottomRight.y.
        Vector3 vTopLeft = curCam.WorldToScreenPoint(new Vector3(transformWorldBounds.min.x, transformWorldBounds.max.y, 0));
        Vector3 vBottomRight = curCam.WorldToScreenPoint(new Vector3(transformWorldBounds.max.x, transformWorldBounds.min.y, 0));

        return new Rect(vTopLeft.x, Screen.height - vTopLeft.y, vBottomRight.x - vTopLeft.x, vTopLeft.y - vBottomRight.y);
    }

    // Callbacks
    private void OnPressButton(StaticDataCollection.ButtonType _buttonType, bool _bIsPressed)
    {
        // Lets the static data drive a button's press look by sending it the OnPress message that
        // NGUI button scripts react to. DontRequireReceiver avoids an error when no component
        // handles it, and other button types are ignored.
        switch (_buttonType)
        {
            case StaticDataCollection.ButtonType.Brake:
                scrptBtnBrake.SendMessage("OnPress", _bIsPressed, SendMessageOptions.DontRequireReceiver);
                break;
            case StaticDataCollection.ButtonType.Left:
                scrptBtnGoLeft.SendMessage("OnPress", _bIsPressed, SendMessageOptions.DontRequireReceiver);
                break;
            case StaticDataCollection.ButtonType.Right:
                scrptBtnGoRight.SendMessage("OnPress", _bIsPressed, SendMessageOptions.DontRequireReceiver);
                break;
        }
    }

    // Listeners
    public void OnBtnBrake(bool _b)
    {
        // Passes the press flag straight to the static data; the left and right listeners below do
        // the same for steering.
        LANROREX_StaticData.MenuBrake(_b);
    }

    public void OnBtnLeft(bool _b)
    {
        LANROREX_StaticData.MenuGoLeft(_b);
    }

    public void OnBtnRight(bool _b)
    {
        LANROREX_StaticData.MenuGoRight(_b);
    }

    // Gui management
    private void OnShowHelp(StaticDataCollection.ButtonType _buttonType, bool _show)
    {
        // Help text is set only when showing; hiding just deactivates the bubble and leaves the
        // old text in place.
        switch (_buttonType)
        {
            case StaticDataCollection.ButtonType.Brake:
                if (_show == true)
                {
                    lblHelpBrake.text = Language.Get("HELP_BRAKE");
                }
                helpBrake.SetActive(_show);
                break;
            case StaticDataCollection.ButtonType.Left:
                if (_show == true)
                {
                    lblHelpLeft.text = Language.Get("HELP_LEFT");
                }
                helpLeft.SetActive(_show);
                break;
            case StaticDataCollection.ButtonType.Right:
                if (_show == true)
                {
                    lblHelpRight.text = Language.Get("HELP_RIGHT");
                }
                helpRight.SetActive(_show);
                break;
        }
    }

    private void OnPlayerDatasChanged(StaticDataCollection.PlayerInGameInfo _playerInGameInfos)
    {
        // Labels are updated before the snapshot is replaced, because the update compares against
        // the old snapshot; the reverse order would make every field look unchanged.
        UpdateGuiWithPlayerInfo(_playerInGameInfos);

        // On copie les nouvelles infos à mettre à jour dans la gui
        curPlayerInGameInfo = new StaticDataCollection.PlayerInGameInfo(
            _playerInGameInfos.iNbRoundToReach,
            _playerInGameInfos.iNbRoundDone,
            _playerInGameInfos.fCurTime,
            _playerInGameInfos.iNbPlayer,
            _playerInGameInfos.iRank,
            _playerInGameInfos.sPlayerId,
            _playerInGameInfos.sPlayerName,
            _playerInGameInfos.bNewRecord);

        // The lap list is copied into a new List, so later changes to the sender's list cannot
        // alter the snapshot and mask a new lap.
        curPlayerInGameInfo.lTimeLaps = new System.Collections.Generic.List<float>(_playerInGameInfos.lTimeLaps);
    }

    private void UpdateGuiWithPlayerInfo(StaticDataCollection.PlayerInGameInfo _playerInGameInfos)
    {
        // Si pas encore de data entrant dans la ui ou que les données à afficher dans les labels ne sont plus les mêmes que celles affichées
        if (curPlayerInGameInfo == null || (curPlayerInGameInfo != null && curPlayerInGameInfo.iNbRoundDone != _playerInGameInfos.iNbRoundDone))
        {
            // NGUI colour tags give the caption, the value and the total their own colours.
            lblRounds.text = "[BEBEBE]" + Language.Get("ROUND") + " : [FF0000]" + _playerInGameInfos.iNbRoundDone + "[FFFFFF]/" + _playerInGameInfos.iNbRoundToReach;
        }

        if (curPlayerInGameInfo == null || (curPlayerInGameInfo != null && curPlayerInGameInfo.fCurTime != _playerInGameInfos.fCurTime))
        {
            lblTime.text = "[BEBEBE]" + Language.Get("TIME") + " : [FF0000]" + LANROREX_StaticFunctions.SecondsToFormatedString(_playerInGameInfos.fCurTime);
        }

        if (curPlayerInGameInfo == null || (curPlayerInGameInfo != null && curPlayerInGameInfo.iRank != _playerInGameInfos.iRank))
        {
            lblRank.text = "[BEBEBE]" + Language.Get("RANK") + " : [FF0000]" + _playerInGameInfos.iRank + "/" + _playerInGameInfos.iNbPlayer;
        }

        // Laps are compared by count only: going from 2 to 3 laps rebuilds the text, while a
        // changed time with the same count does not.
        if (curPlayerInGameInfo == null || (curPlayerInGameInfo != null && curPlayerInGameInfo.lTimeLaps.Count != _playerInGameInfos.lTimeLaps.Count))
        {
            lblTimeLaps.text = "[FFFFFF]" + Language.Get("TIMELAP") + " : [FF0000]" + "\n";

            foreach (float fTimeLap in _playerInGameInfos.lTimeLaps)
            {
                lblTimeLaps.text += LANROREX_StaticFunctions.SecondsToFormatedString(fTimeLap) + "\n";
            }
        }
    }

    private void OnShowButtonPause(bool _bShow)
    {
        goBtnPause.SetActive(_bShow);
        goBtnPause.collider.enabled = _bShow;
    }

    private void OnEnable()
    {
        // These are paired with the removals in OnDisable, so a disabled overlay stops receiving
        // the static events.
        LANROREX_StaticData.evtPlayerInGameInfoChanged += OnPlayerDatasChanged;
        LANROREX_StaticData.evtShowButtonPause += OnShowButtonPause;
        LANROREX_StaticData.evtMenuCanPressButton += OnPressButton;
        LANROREX_StaticData.evtMenuCanShowHelp += OnShowHelp;
    }

    private void OnDisable()
    {
        LANROREX_StaticData.evtPlayerInGameInfoChanged -= OnPlayerDatasChanged;
        LANROREX_StaticData.evtShowButtonPause -= OnShowButtonPause;
        LANROREX_StaticData.evtMenuCanPressButton -= OnPressButton;
        LANROREX_StaticData.evtMenuCanShowHelp -= OnShowHelp;
    }

    public void Pause()
    {
        if (evtBtnPauseClicked != null)
        {
            evtBtnPauseClicked(this);
        }
    }

    void Update()
    {
        // Escape acts as the pause button while bBlockedButton is false.
        if (!bBlockedButton)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Pause();
            }
        }
    }
}

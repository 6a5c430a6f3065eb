/*
 * Difficulty choice popup shown over the previous GUI: it disables that GUI's buttons when shown
 * and re-enables them on hide only if it was closed with Back or Escape. It also offers a Facebook
 * share, with texts that depend on whether the player has already shared, and it locks the expert
 * button while that difficulty is locked.
 */
using UnityEngine;

public class GUI_PopupDifficulty : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnBackClicked;
    public event ButtonHandler evtBtnBeginnerClicked;
    public event ButtonHandler evtBtnProfessionalClicked;
    public event ButtonHandler evtBtnExpertClicked;
    public event ButtonHandler evtFBConnectClicked;

    // Attributs
    private bool bCloseByBack;
    public UILabel lblFacebookText;
    public GUI_DisablableButton scrptBtnExpert;
    public GameObject goFacebookShare;

    // Events Needed

    override protected void GuiShown()
    {
        base.GuiShown();
        EventGA("GUIShown");
        bCloseByBack = false;
        SetupGui();
    }

    override protected void TweenShownFinished()
    {
        base.TweenShownFinished();
        // SetupGui runs again once the tween ends, so the texts and the expert state are refreshed
        // after the show as well as at its start.
        SetupGui();
    }

    private void SetupGui()
    {
        if (!LANROREX_StaticData.GetPlayerHasShare())
        {
            lblFacebookText.text = Language.Get("FACEBOOK_SHARE_TEXT1");
        }
        else
        {
            goFacebookShare.SetActive(false);
            lblFacebookText.text = Language.Get("FACEBOOK_SHARE_TEXT3");
        }

        StaticDataCollection.Difficulty diffExpert = LANROREX_StaticData.GetDifficultyByName("expert");
        // If no "expert" difficulty is found, the button stays enabled; it is disabled only when
        // that difficulty exists and is still locked.
        if (diffExpert != null && diffExpert.bIsUnlocked == false)
        {
            scrptBtnExpert.ChangeEnableState(false);
        }
        else
        {
            scrptBtnExpert.ChangeEnableState(true);
        }
    }

    // Listeners
    private void FacebookShareChanged()
    {
		// The share object is made visible before SetupGui, which hides it again when the player
		// is now marked as having shared.
		goFacebookShare.SetActive(true);
        SetupGui();
    }

    // Buttons events
    public void BtnBackClicked()
    {
        bCloseByBack = true;
        EventGA("ButtonBack");
        if (evtBtnBackClicked != null)
        {
            evtBtnBackClicked(this);
        }
    }

    public void BtnBeginnerClicked()
    {
        EventGA("ButtonBeginner");
        if (evtBtnBeginnerClicked != null)
        {
            evtBtnBeginnerClicked(this);
        }
    }

    public void BtnProfessionalClicked()
    {
        EventGA("ButtonProfessional");
        if (evtBtnProfessionalClicked != null)
        {
            evtBtnProfessionalClicked(this);
        }
    }

    public void BtnExpertClicked()
    {
        EventGA("ButtonExpert");
        if (evtBtnExpertClicked != null)
        {
            evtBtnExpertClicked(this);
        }
    }

    public void BtnFBConnectClicked()
    {
        EventGA("ButtonFBShare");
        // The share request goes to the static data before listeners hear of the click.
        LANROREX_StaticData.AskForShare(StaticDataCollection.ShareType.ShareGame);

        if (evtFBConnectClicked != null)
        {
            evtFBConnectClicked(this);
        }
    }

    override public void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);
        _scrptPreviousGUI.DisableButtons();
    }

    override protected void TweenHidenFinished()
    {
        base.TweenHidenFinished();

        if (bCloseByBack)
        {
            scrptPreviousGUI.EnableButtons();
        }
    }

    private void OnEnable()
    {
        LANROREX_StaticData.evtFbHasShare += FacebookShareChanged;
    }

    private void OnDisable()
    {
        LANROREX_StaticData.evtFbHasShare -= FacebookShareChanged;
    }

    void Update()
    {
        if (!bBlockedButton)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BtnBackClicked();
            }
        }
    }
}

/*
 * Popup that shows a Facebook result message over the previous GUI. GuiShown reads the title and
 * content keys of the error last passed to SetFbError, so that call has to come first for the
 * popup to show the right text. The previous GUI's buttons are disabled on show and re-enabled on
 * every hide, whichever button closed the popup.
 */
using UnityEngine;
public class GUI_PopupFBConnectResult : GUI_Base 
{
    // Evenements
    public event ButtonHandler evtBtnBackClicked;
    public event ButtonHandler evtBtnOktClicked;

    // Attributs
    public UILabel lblTitle;
    public UILabel lblResult;

    private StaticDataCollection.FbError fbError;

    // Events Needed

    override protected void GuiShown()
    {
        base.GuiShown();
        EventGA("GUIShown");
        SetupGui();
    }

    private void SetupGui()
    {
		lblTitle.text = Language.Get(fbError.sTitle);
        lblResult.text = Language.Get(fbError.sContent);
    }

    public void SetFbError(StaticDataCollection.FbError _fbError)
    {
        fbError = _fbError;
    }

    // Buttons events
    public void BtnBackClicked()
    {
        EventGA("ButtonBack");
        if (evtBtnBackClicked != null)
        {
            evtBtnBackClicked(this);
        }
    }

    public void BtnOKClicked()
    {
        EventGA("ButtonOK");
        if (evtBtnOktClicked != null)
        {
            evtBtnOktClicked(this);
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
        scrptPreviousGUI.EnableButtons();
    }

    void Update()
    {
        if (!bBlockedButton)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape closes the popup like the Back button, unless buttons are blocked.
                BtnBackClicked();
            }
        }
    }
}

/*
 * Update prompt shown over the previous GUI: Download asks the static data to fetch the update and
 * then raises its event, while Back or Escape raise the back event. The previous GUI's buttons
 * stay disabled while the prompt is up and are re-enabled on hide only after a Back close.
 */
using UnityEngine;

public class GUI_PopupUpdate : GUI_Base
{
    // Events
    public event ButtonHandler evtBtnBackClicked;
    public event ButtonHandler evtBtnDownload;

    // Attributs
    private bool bCloseByBack;

    // Implementation

    override protected void GuiShown()
    {
        base.GuiShown();
        EventGA("GUIShown");
        bCloseByBack = false;
    }

    public void BtnBackClicked()
    {
        bCloseByBack = true;
        EventGA("ButtonBack");
        if (evtBtnBackClicked != null)
        {
            evtBtnBackClicked(this);
        }
    }

    public void BtnDownload()
    {
        EventGA("ButtonDownload");
        LANROREX_StaticData.AskForDownloadUpdate();
        if (evtBtnDownload != null)
        {
            evtBtnDownload(this);
        }
    }

    override public void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);
        _scrptPreviousGUI.DisableButtons();
    }

    override protected void TweenShownFinished()
    {
        base.TweenShownFinished();
        // The previous GUI's buttons are disabled both when the tween starts and again when it
        // ends.
        scrptPreviousGUI.DisableButtons();
    }

    override protected void TweenHidenFinished()
    {
        base.TweenHidenFinished();

        if (bCloseByBack)
        {
            scrptPreviousGUI.EnableButtons();
        }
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

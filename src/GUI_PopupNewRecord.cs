/*
 * New-record popup: on show, the current run's time from the in-game info is written, formatted,
 * as the best time, and the Next and Share buttons raise events for listeners.
 */
using UnityEngine;

public class GUI_PopupNewRecord : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnNextClicked;
    public event ButtonHandler evtBtnShareClicked;

    // Attributs
    public UILabel lblBestTime;

    // Implementations
    override protected void GuiShown()
    {
        base.GuiShown();
        lblBestTime.text = LANROREX_StaticFunctions.SecondsToFormatedString(LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime);
    }

    public void BtnNextClicked()
    {
        if (evtBtnNextClicked != null)
        {
            evtBtnNextClicked(this);
        }
    }

    public void BtnShareClicked()
    {
        if (evtBtnShareClicked != null)
        {
            evtBtnShareClicked(this);
        }
    }
}

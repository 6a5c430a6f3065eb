/*
 * Win popup with no content of its own: its Next and Share buttons only raise events, and nothing
 * happens if no listener is attached.
 */
using UnityEngine;

public class GUI_PopupWin : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnNextClicked;
    public event ButtonHandler evtBtnShareClicked;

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

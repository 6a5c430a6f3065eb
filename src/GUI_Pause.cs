/*
 * Pause menu that shows the selected difficulty and track as localised text and turns its Resume,
 * Restart and End buttons into events for listeners.
 */
using UnityEngine;

public class GUI_Pause : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnResumeClicked;
    public event ButtonHandler evtBtnRestartClicked;
    public event ButtonHandler evtBtnEndClicked;

    // Attributes
    public UILabel lblDifficulty;
    public UILabel lblTrackName;

    // Overrides
    override protected void GuiShown()
    {
        base.GuiShown();

        EventGA("GUIShown");
        // The difficulty name, upper-cased, serves as the localisation key.
        lblDifficulty.text = Language.Get(LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty.ToUpper());
        // The track id serves as the localisation key for the track name.
        lblTrackName.text = "// " + Language.Get(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
    }

    // Methods
    public void Resume()
    {
        if (evtBtnResumeClicked != null)
        {
            evtBtnResumeClicked(this);
        }
    }

    public void Restart()
    {
        if (evtBtnRestartClicked != null)
        {
            evtBtnRestartClicked(this);
        }
    }

    public void End()
    {
        if (evtBtnEndClicked != null)
        {
            evtBtnEndClicked(this);
        }
    }
}

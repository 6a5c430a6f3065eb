/*
 * Settings bar: the sound button flips a persisted on/off flag, while Help and Trophies log the
 * click and raise events. Trophies first asks the static data for the Facebook trophy action.
 */
using UnityEngine;

public class GUI_SettingsBar : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnHelpClicked;
    public event ButtonHandler evtBtnTrophiesClicked;

    // Attributes
    public TWEAK_BtnSoundTextureHandler scrptBtnSoundTextureHandler;

    // Button
    public void ChangeVolumeStateClicked()
    {
        // The flag defaults to 1 when unset, so the first press stores 0 and reports sound off.
        PlayerPrefs.SetInt("soundIsActive", PlayerPrefs.GetInt("soundIsActive", 1) == 1 ? 0 : 1);
        LANROREX_StaticData.MenuAskForSoundStateChange(PlayerPrefs.GetInt("soundIsActive", 1) == 1);
        scrptBtnSoundTextureHandler.UpdateTexture();
    }

    public void HelpClicked()
    {
        EventGA("ButtonHelp");
        if (evtBtnHelpClicked != null)
        {
            evtBtnHelpClicked(this);
        }
    }

    public void TrophiesClicked()
    {
        LANROREX_StaticData.AskForFbTrophy();
        EventGA("ButtonTrophies");
        if (evtBtnTrophiesClicked != null)
        {
            evtBtnTrophiesClicked(this);
        }
    }
}

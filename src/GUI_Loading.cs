/*
 * Shows a loading screen that starts the asynchronous load of the level named through
 * SetLevelNameToLoad 0.7 seconds after the show tween ends. It mirrors the load progress on a
 * slider and on a helmet sliding from x -200 to 174.
 */
using UnityEngine;
using System.Collections;

public class GUI_Loading : GUI_Base
{
    private const float LERP_MIN_X = -200f;
    private const float LERP_MAX_X = 174f;

    // Attribut
    public UISlider slider;
    public Transform trsfHelmet;

    private string sLevelName;
    private AsyncOperation async;

    public void SetLevelNameToLoad(string _sLevelName)
    {
        sLevelName = _sLevelName;
    }

    override protected void GuiShown()
    {
        base.GuiShown();
        EventGA("GUIShown");
        // Cleared on each show, so LateUpdate does not move the bar for an earlier load before the
        // new one starts.
        async = null;
        slider.value = 0f;
        InterpolateHelmetPos(0f);
    }

    private void InterpolateHelmetPos(float _fSync)
    {
        Vector3 pos = trsfHelmet.localPosition;
        // Linear map of progress onto the helmet's local x: a progress of 0.5 gives -200 + 374 ×
        // 0.5 = -13.
        pos.x = LERP_MIN_X + (LERP_MAX_X - LERP_MIN_X) * _fSync;
        trsfHelmet.localPosition = pos;
    }

    override protected void TweenShownFinished()
    {
        base.TweenShownFinished();
        StartCoroutine(DelayLoadLevel(0.7f));
    }

    IEnumerator DelayLoadLevel(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        StartCoroutine(LoadALevel(sLevelName));
    }

    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }

    /* Loader */
    void LateUpdate()
    {
        if (async != null)
        {
            slider.value = async.progress;
            InterpolateHelmetPos(slider.value);
        }
    }
}

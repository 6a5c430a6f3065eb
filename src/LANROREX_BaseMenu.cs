/*
 * Shared base for menu controllers. It finds the GUI root tagged "GUIRoot" or instantiates one,
 * keeps it alive across scene loads, and caches the GUI camera and UIRoot that subclasses hand to
 * their screens. CreateUICamera must run before anything reads scrptRoot or camCameraGui;
 * CreateAtlases expects that cached root. Fade helpers spawn fade-to-black objects from a prefab,
 * and menu actions go out as strings to any subscriber of evtActionString.
 */
using UnityEngine;

public class LANROREX_BaseMenu : IgnoreTimeScale 
{
	public AdditionnalCollection.CallBackMenuActionString	evtActionString;
	
	public TWEAK_FadeToBlack		scrptFadeToBlackPrefab;
	public GameObject				goRoot;
	
	protected Camera				camCameraGui;
	protected UIRoot				scrptRoot;
	protected TWEAK_FadeToBlack		scprtCurFadeToBlack;
	
	protected void CreateUICamera()
	{
		// An existing tagged root is reused, so a root kept by DontDestroyOnLoad is not duplicated
		// on the next load.
		GameObject tmpGo = GameObject.FindGameObjectWithTag("GUIRoot");
		if (tmpGo == null)
		{
			// goRoot starts as the prefab reference and is replaced by the live instance.
			goRoot = Instantiate(goRoot) as GameObject;
		}
		else
		{
			goRoot = tmpGo;
		}
		
		DontDestroyOnLoad(goRoot);
		
		camCameraGui = GameObject.FindGameObjectWithTag("GUICamera").camera;
		scrptRoot = goRoot.GetComponent<UIRoot>();
	}
	
	protected void CreateAtlases(UIRoot _scrptRoot)
	{
		_scrptRoot.GetComponent<TWEAK_AtlasSwitcher>().CreateAtlases();
	}
	
	#region fade
	public void FadeOut(float _fDurationStay, float _fDurationOut)
	{
		// The first call creates the fade object; later FadeOut and FadeIn calls reuse the one
		// stored in scprtCurFadeToBlack.
		if (scprtCurFadeToBlack == null)
		{
			scprtCurFadeToBlack = Instantiate(scrptFadeToBlackPrefab) as TWEAK_FadeToBlack;
		}
		scprtCurFadeToBlack.FadeOut(_fDurationStay, _fDurationOut);
	}
	
	public void FadeIn(float _fDurationIn, float _fDurationStay)
	{
		if (scprtCurFadeToBlack == null)
		{
			scprtCurFadeToBlack = Instantiate(scrptFadeToBlackPrefab) as TWEAK_FadeToBlack;
			scprtCurFadeToBlack.FadeIn(_fDurationIn, _fDurationStay);
		}
		scprtCurFadeToBlack.FadeIn(_fDurationIn, _fDurationStay);
	}
	
	public void FadeToBlack(float _fDurationIn, float _fDurationStay, float _fDurationOut)
	{
		// Each call creates a new fade object that is not stored, unlike FadeIn and FadeOut.
		TWEAK_FadeToBlack curFadeToBlack = Instantiate(scrptFadeToBlackPrefab) as TWEAK_FadeToBlack;
		curFadeToBlack.Fade(_fDurationIn, _fDurationStay, _fDurationOut);
	}
	#endregion
	
	protected void DestroyGUI(GUI_Base scrptGUI)
	{
		if(scrptGUI)
		{
			Destroy (scrptGUI.gameObject);
		}	
	}
	
	protected void SendActionString(string _action)
	{
		if (evtActionString != null)
		{
			evtActionString(_action);
		}
	}
}

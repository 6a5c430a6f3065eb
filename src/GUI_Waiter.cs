///--------
/// File: Assets/Scripts/GUI/GUI_Waiter.cs
/// Summary: Used when a page is loading something.

using UnityEngine;

public class GUI_Waiter : GUI_Base 
{
	/// <summary>
	/// Set only by the timeout overload of ShowGUI; HideGUI stops it when present.
	/// </summary>
	private TWEAK_WaiterTimeOut scrptTimeOut;



	public UILabel lblText;
	/// <summary>
	/// The page shown before the waiter has its buttons disabled, so it cannot be used while
	/// waiting.
	/// </summary>
	public override void ShowGUI (GUI_Base _scrptPreviousGUI)
	{
		base.ShowGUI (_scrptPreviousGUI);
		if (scrptPreviousGUI != null)
			_scrptPreviousGUI.DisableButtons ();
	}

	public void ShowGUI (GUI_Base _scrptPreviousGUI, float _fTimeOut)
	{
		base.ShowGUI (_scrptPreviousGUI);
		if (scrptPreviousGUI != null) 
		{
			_scrptPreviousGUI.DisableButtons ();
		}
		// A new timeout component is added on each call of this overload.
		scrptTimeOut = gameObject.AddComponent<TWEAK_WaiterTimeOut>();
		scrptTimeOut.ActivateTimeOut(this, _fTimeOut);
	}

	public override void ShowGUITween (GUI_Base _scrptPreviousGUI, int _iOffSet)
	{
		base.ShowGUITween (_scrptPreviousGUI, _iOffSet);
		_scrptPreviousGUI.DisableButtons ();
	}
	protected override void TweenHidenFinished ()
	{
		base.TweenHidenFinished ();
	}

	/// <summary>
	/// Stops the timeout started by the overload, if there is one.
	/// </summary>
	public override void HideGUI ()
	{
		base.HideGUI ();
		if (scrptTimeOut != null) 
		{
			scrptTimeOut.StopTimeOut();
		}
	}

	public void SetText (string _sText)
	{
		lblText.text = _sText;
	}
}

///--------
/// File: Assets/Scripts/Tweaks/TWEAK_WaiterTimeOut.cs
/// Summary: Cache l'attente au bout d'un temps donné
using UnityEngine;
using System.Collections;

/// <summary>
/// Hides a waiter once its time is out, unless it is stopped first.
/// </summary>
public class TWEAK_WaiterTimeOut : MonoBehaviour
{
	private GUI_Waiter scrptWaiter;

	public void ActivateTimeOut(GUI_Waiter _scrptWaiter, float _fTimeOut)
	{
		scrptWaiter = _scrptWaiter;
		StartCoroutine("DelayHide", _fTimeOut);
	}

	public void StopTimeOut()
	{
		StopCoroutine("DelayHide");
		Destroy(this);
	}

	private IEnumerator DelayHide(float _fTimeOut)
	{
		yield return new WaitForSeconds(_fTimeOut);
		scrptWaiter.HideGUI();
	}
}

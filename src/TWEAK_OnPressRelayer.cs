///--------
/// File: Assets/Scripts/Tweaks/TWEAK_OnPressRelayer.cs
/// Summary: Permet d'accélérer les events sur le bouton au lieu de consulter si l'état à changé
using UnityEngine;

public class TWEAK_OnPressRelayer : MonoBehaviour 
{
	public StaticDataCollection.ButtonType btnType;

	public GUI_InGame scprtInGame;
	private void OnClick()
	{
		Debug.Log("ok");
	}

	/// <summary>
	/// NGUI sends OnPress true on touch down and false on release, so the held state is forwarded
	/// for brake, left and right. Other button types are ignored.
	/// </summary>
	private void OnPress(bool _b)
	{
		switch (btnType)
		{
		case StaticDataCollection.ButtonType.Brake:
			scprtInGame.OnBtnBrake(_b);
			break;
		case StaticDataCollection.ButtonType.Left:
			scprtInGame.OnBtnLeft(_b);
			break;
		case StaticDataCollection.ButtonType.Right:
			scprtInGame.OnBtnRight(_b);
			break;
		}
	}
}

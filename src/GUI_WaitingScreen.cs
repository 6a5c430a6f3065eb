///--------
/// File: Assets/Scripts/GUI/GUI_WaitingScreen.cs
/// Summary: Écran de chargement plein écran, animation de dés.
using UnityEngine;

public class GUI_WaitingScreen : MonoBehaviour {

	public GameObject[] tgoDices;
	private int iCurDices;
	private float fTimer;

	/// <summary>
	/// Needs at least three dice; each enable restarts the cycle with only the first die shown.
	/// </summary>
	private void OnEnable()
	{
		fTimer = 0.0f;
		iCurDices = 0;
		tgoDices[0].SetActive(true);
		tgoDices[1].SetActive(false);
		tgoDices[2].SetActive(false);
	}

	/// <summary>
	/// Each second of scaled time shows one more die: one, two, three, then back to one on wrap,
	/// since only dice two and three are hidden.
	/// </summary>
	private void LateUpdate()
	{
		fTimer += Time.deltaTime;
		if (fTimer > 1.0f)
		{
			fTimer = 0.0f;
			iCurDices++;
			if (iCurDices > 2)
			{
				iCurDices = 0;
				tgoDices[1].SetActive(false);
				tgoDices[2].SetActive(false);
			}
			else
			{
				tgoDices[iCurDices].SetActive(true);
			}
		}
	}
}

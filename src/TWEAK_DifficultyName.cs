///--------
/// File: Assets/Scripts/Tweaks/TWEAK_DifficultyName.cs
/// Summary: Set the name of the selected difficulty on the label
using UnityEngine;

public class TWEAK_DifficultyName : MonoBehaviour {

	private void Start()
	{
		// Difficulty label keys are the upper-cased difficulty id, read once at Start.
		GetComponent<UILabel>().text = Language.Get(LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty.ToUpper());
	}
}

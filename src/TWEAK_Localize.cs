///--------
/// File: Assets/Scripts/Tweaks/TWEAK_Localize.cs
/// Summary: Localization of the label on the gui button
using UnityEngine;

public class TWEAK_Localize : MonoBehaviour {

	private UILabel scrptLabel;
	private string sId = string.Empty;
	
	
	private void OnEnable()
	{
		if (scrptLabel == null)
			scrptLabel = gameObject.GetComponent<UILabel>();
		// The first text seen is kept as the key, so re-enabling translates the key again rather
		// than the already translated text.
		if (sId == string.Empty)
			sId = scrptLabel.text;
		scrptLabel.text = Language.Get(sId);
	}
}

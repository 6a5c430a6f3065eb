///--------
/// File: TWEAK_BtnSoundTextureHandler.cs
/// Summary: Gère l'affichate du bouton son par rapport à sa valeur
using UnityEngine;

public class TWEAK_BtnSoundTextureHandler : MonoBehaviour 
{
	public UISprite sprt;

	private void OnEnable()
	{
		UpdateTexture();
	}

	public void UpdateTexture()
	{
		// A missing key counts as sound on (default 1); any value other than 1 shows off.
		if (PlayerPrefs.GetInt("soundIsActive", 1) == 1)
			sprt.spriteName = "button_sound_on";
		else
			sprt.spriteName = "button_sound_off";
	}
}

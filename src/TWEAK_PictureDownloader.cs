///--------
/// File: Assets/Scripts/Tweaks/TWEAK_PictureDownloader.cs
/// Summary: Télécharge l'image d'un joueur
using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a player's picture into the cell's texture; on an error the placeholder stays.
/// </summary>
public class TWEAK_PictureDownloader : MonoBehaviour
{
	public UITexture scrptTexture;

	public void SetPictureUrl(string _sUrl)
	{
		StartCoroutine(DownloadPicture(_sUrl));
	}

	private IEnumerator DownloadPicture(string _sUrl)
	{
		WWW www = new WWW(_sUrl);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			scrptTexture.mainTexture = www.texture;
		}
	}
}

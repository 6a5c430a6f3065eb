///--------
/// File: Assets/Scripts/Tweaks/TWEAK_AtlasSwitcher.cs
/// Summary: Permet de switcher entre les atlas
using UnityEngine;

public class TWEAK_AtlasSwitcher : MonoBehaviour
{
	public UIAtlas scrptAtlas;
	public void CreateAtlases()
	{
		// Screen type 0 picks the SD atlas and 1 the HD atlas; any other value leaves the
		// replacement unchanged.
		int iResolution = LANROREX_StaticFunctions.ComputeScreenType();
		switch (iResolution)
		{
			case 0:
			{
				// The atlas is loaded only when no replacement is set or it has another name, so
				// repeated calls keep the current atlas.
				if (scrptAtlas.replacement == null || scrptAtlas.replacement.name != "Atlas_SD")
				{
					scrptAtlas.replacement = Resources.Load("Atlas/Atlas_SD", typeof(UIAtlas)) as UIAtlas;
				}
				break;
			}
			case 1:
			{
				if (scrptAtlas.replacement == null || scrptAtlas.replacement.name != "Atlas_HD")
				{
					scrptAtlas.replacement = Resources.Load("Atlas/Atlas_HD", typeof(UIAtlas)) as UIAtlas;
				}
				break;
			}
		}
		Resources.UnloadUnusedAssets();
	}
}

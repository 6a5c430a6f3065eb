// Stand-in for NGUI's widgets and containers (UIWidget, UILabel, UISprite, UITexture, UISlider, UIPanel, UIRoot,
// UIAnchor, UIButton, UIButtonScale, UIAtlas): they only hold the values the game's screens set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	/// <summary>Size in UI units, centred on the transform (NGUIMath.CalculateAbsoluteWidgetBounds reads it).</summary>
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	/// <summary>Part of the texture shown, in UV space.</summary>
	public Rect uvRect = new Rect( 0f, 0f, 1f, 1f );
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic;
}

public class UIRoot : MonoBehaviour
{
	/// <summary>Height of the screen in UI units.</summary>
	public int activeHeight = 720;
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

/// <summary>The game only needs it as a press target (OnPress is sent to its object).</summary>
public class UIButtonScale : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

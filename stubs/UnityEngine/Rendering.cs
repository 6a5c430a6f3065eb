// Stand-in for UnityEngine's rendering and immediate-mode GUI: Renderer, SpriteRenderer, GUIText, GUITexture,
// TextMesh, GUIStyle, GUIContent and Gizmos only hold their values (nothing is drawn); GUI.Button answers true on
// the frame the mouse goes down inside its rect.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent
	{
		public static GUIContent none => new GUIContent();
	}

	public static class GUI
	{
		/// <summary>True on the frame the left mouse button goes down inside the rect (GUI y runs down from the top of the screen).</summary>
		public static bool Button(Rect position, string text)
		{
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}

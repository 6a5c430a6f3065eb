// Stand-in for UnityEngine's textures and art assets: Texture, Texture2D (pixels kept in memory, real
// GetPixel/SetPixel/GetPixelBilinear with repeat wrapping), Sprite and Material (plain value holders).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		/// <summary>A new texture is white.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
		}

		static int Wrap(int v, int size) => ((v % size) + size) % size;

		public Color GetPixel(int x, int y) => pixels[Wrap(y, height) * width + Wrap(x, width)];

		public void SetPixel(int x, int y, Color color) => pixels[Wrap(y, height) * width + Wrap(x, width)] = color;

		/// <summary>Samples at normalized coordinates (0,0 the bottom-left corner), blending the four nearest pixels.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x = Mathf.FloorToInt(fx), y = Mathf.FloorToInt(fy);
			float tx = fx - x, ty = fy - y;
			Color bottom = Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx);
			Color top = Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		/// <summary>Uploads to the graphics card in Unity; nothing to do here.</summary>
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}
}

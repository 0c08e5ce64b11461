// Stands in for Unity's UnityEngine.Texture2D: an image that holds its pixels (row 0 at the bottom, as Unity's).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Coordinates outside the image repeat, as with Unity's default wrap mode.
		public void SetPixel(int x, int y, Color color)
		{
			x = (x % width + width) % width;
			y = (y % height + height) % height;
			pixels[y * width + x] = color;
		}

		public void SetPixels(Color[] colors)
		{
			System.Array.Copy(colors, pixels, pixels.Length);
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		// Unity uploads the pixels to the graphics card here; there is none.
		public void Apply()
		{
		}
	}
}

// Stands in for Unity's UnityEngine.GUIStyle, GUIStyleState and GUIContent. CalcSize estimates the size of
// a text from the font size: a half-width character is half the font size wide, a full-width one the whole.
namespace UnityEngine
{
	public class GUIStyle
	{
		// the size of Unity's default font, used when fontSize is 0
		private const int DefaultFontSize = 16;

		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float fixedWidth;
		public float fixedHeight;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			normal = new GUIStyleState(other.normal);
			hover = new GUIStyleState(other.hover);
			active = new GUIStyleState(other.active);
		}

		// Unity looks the name up in the current skin ("Button", ...); its styles start out as a plain one here.
		public static implicit operator GUIStyle(string str)
		{
			return new GUIStyle();
		}

		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : DefaultFontSize;
			string[] lines = (content.text ?? "").Split('\n');
			int halves = 0;
			foreach (string line in lines)
			{
				int n = 0;
				foreach (char c in line)
				{
					n += IsFullWidth(c) ? 2 : 1;
				}
				halves = System.Math.Max(halves, n);
			}
			float width = fixedWidth != 0 ? fixedWidth : (halves * size + 1) / 2;
			float height = fixedHeight != 0 ? fixedHeight : lines.Length * (size + (size + 4) / 5);
			return new Vector2(width, height);
		}

		private static bool IsFullWidth(char c)
		{
			return c >= 0x100 && !(c >= 0xFF61 && c <= 0xFF9F);
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;

		public GUIStyleState()
		{
		}

		internal GUIStyleState(GUIStyleState other)
		{
			background = other.background;
			textColor = other.textColor;
		}
	}

	public class GUIContent
	{
		internal string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}
}

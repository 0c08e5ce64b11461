// Stands in for Unity's UnityEngine.GUI (immediate-mode GUI). Nothing is drawn: every call is recorded by
// GUIRecorder with its rect on the screen. Buttons never report a press (the game decides taps itself
// through InputWrapper); a text field returns its text plus what was typed this frame.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUI
	{
		private static readonly GUISkin defaultSkin = new GUISkin();

		// Groups opened by BeginGroup: each one's rect on the GUI space, clipped by its parents.
		private static readonly Stack<Rect> groups = new Stack<Rect>();
		// and where each one's (0,0) lies on the GUI space, even when a parent clips it
		private static readonly Stack<Vector2> origins = new Stack<Vector2>();

		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get { return defaultSkin; } }

		public static void BeginGroup(Rect position)
		{
			Rect r = new Rect(position.x + Offset.x, position.y + Offset.y, position.width, position.height);
			groups.Push(groups.Count > 0 ? Intersect(r, groups.Peek()) : r);
			origins.Push(new Vector2(r.x, r.y));
		}

		public static void EndGroup()
		{
			groups.Pop();
			origins.Pop();
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", text, position);
		}

		public static void Box(Rect position, string text)
		{
			Record("box", text, position);
		}

		public static bool Button(Rect position, string text)
		{
			Record("button", text, position);
			return false;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", text, position);
			return false;
		}

		public static bool Button(Rect position, Texture image)
		{
			Record("button", NameOf(image), position);
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) return;
			Record("texture", NameOf(image), position);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			if (image == null) return;
			Record("texture", NameOf(image), position);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			text = text + Input.inputString;
			if (maxLength >= 0 && text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			Record("textfield", text, position);
			return text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Record("slider", value.ToString(CultureInfo.InvariantCulture), position);
			return value;
		}

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			Record("scrollbar", value.ToString(CultureInfo.InvariantCulture), position);
			return value;
		}

		// Where (0,0) of the innermost group lies on the GUI space (GUIClip.Unclip of Unity).
		internal static Vector2 Offset
		{
			get { return origins.Count > 0 ? origins.Peek() : Vector2.zero; }
		}

		// Start of an OnGUI pass: Unity's state at the start of OnGUI.
		internal static void ResetState()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
			groups.Clear();
			origins.Clear();
		}

		private static string NameOf(Texture image)
		{
			return image == null ? "" : (image.name ?? "");
		}

		private static Rect Intersect(Rect a, Rect b)
		{
			float x1 = System.Math.Max(a.xMin, b.xMin), y1 = System.Math.Max(a.yMin, b.yMin);
			float x2 = System.Math.Min(a.xMax, b.xMax), y2 = System.Math.Min(a.yMax, b.yMax);
			return new Rect(x1, y1, x2 - x1, y2 - y1);
		}

		// The rect on the GUI space, clipped by the open groups, then through GUI.matrix. Nothing is
		// recorded when the groups clip it away entirely.
		private static void Record(string kind, string text, Rect position)
		{
			Rect r = new Rect(position.x + Offset.x, position.y + Offset.y, position.width, position.height);
			if (groups.Count > 0)
			{
				r = Intersect(r, groups.Peek());
				if (r.width < 0 || r.height < 0) return;
			}
			Vector2 p1 = matrix.MultiplyPoint(r.xMin, r.yMin), p2 = matrix.MultiplyPoint(r.xMax, r.yMin);
			Vector2 p3 = matrix.MultiplyPoint(r.xMin, r.yMax), p4 = matrix.MultiplyPoint(r.xMax, r.yMax);
			float xMin = System.Math.Min(System.Math.Min(p1.x, p2.x), System.Math.Min(p3.x, p4.x));
			float yMin = System.Math.Min(System.Math.Min(p1.y, p2.y), System.Math.Min(p3.y, p4.y));
			float xMax = System.Math.Max(System.Math.Max(p1.x, p2.x), System.Math.Max(p3.x, p4.x));
			float yMax = System.Math.Max(System.Math.Max(p1.y, p2.y), System.Math.Max(p3.y, p4.y));
			GUIRecorder.items.Add(new GUIRecorder.Item(kind, text, new Rect(xMin, yMin, xMax - xMin, yMax - yMin), color));
		}
	}
}

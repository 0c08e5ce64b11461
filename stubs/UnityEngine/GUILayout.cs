// Stands in for Unity's UnityEngine.GUILayout and GUILayoutOption: labels laid out one under another.
namespace UnityEngine
{
	public class GUILayoutOption
	{
	}

	public class GUILayout
	{
		private static float nextY;

		public static void BeginVertical(params GUILayoutOption[] options)
		{
			nextY = 0f;
		}

		public static void EndVertical()
		{
		}

		/// <summary>
		/// The options are ignored here, while Unity applies them, such as GUILayout.Width.
		/// </summary>
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUIStyle style = new GUIStyle();
			Vector2 size = style.CalcSize(new GUIContent(text));
			GUI.Label(new Rect(0f, nextY, size.x, size.y), text, style);
			nextY += size.y;
		}
	}
}

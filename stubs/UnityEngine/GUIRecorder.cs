// Part of the Unity stand-in, not Unity's API: the record of the GUI calls of an OnGUI pass, for the player's screen print.
// The player calls Clear() before the frame's OnGUI calls and End() after them; items then holds the pass.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUIRecorder
	{
		public class Item
		{
			public readonly string kind;	// label, button, box, texture, textfield, slider, scrollbar
			public readonly string text;	// the text, or the texture's name
			public readonly Rect rect;		// on the screen (GUI coordinates, top-left origin)
			public readonly Color color;	// GUI.color at the call

			public Item(string kind, string text, Rect rect, Color color)
			{
				this.kind = kind;
				this.text = text ?? "";
				this.rect = rect;
				this.color = color;
			}

			// e.g.  button "OK" 100,200 300x40   |   texture "white" 0,0 1365x800 alpha 0.5
			public override string ToString()
			{
				string s = kind + " \"" + text.Replace("\n", "\\n") + "\" " + N(rect.x) + "," + N(rect.y) + " " + N(rect.width) + "x" + N(rect.height);
				return color.a < 1f ? s + " alpha " + N(color.a) : s;
			}

			private static string N(float f)
			{
				return f.ToString("0.##", CultureInfo.InvariantCulture);
			}
		}

		public static readonly List<Item> items = new List<Item>();

		// Start of a pass: forget the last one and reset the GUI state as Unity does before OnGUI.
		public static void Clear()
		{
			items.Clear();
			GUI.ResetState();
			Event.current = new Event();
		}

		// End of a pass: outside OnGUI there is no current event.
		public static void End()
		{
			Event.current = null;
		}
	}
}

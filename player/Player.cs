// The player: does the engine host's part. It opens scenes from its tables, runs frames, turns typed commands
// into input, and prints what the last frame drew. Used by the console program and by the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
	public const int SettleFrames = 30;		// frames run after each command (0.5 s)
	private const int DragFrames = 20;		// frames a drag takes to move

	private static bool stopped;

	static Player()
	{
		Engine.scenes = Tables.Scenes;
		Engine.prefabs = Tables.Prefabs;
	}

	// The log so far (Debug.Log, scene loads, URLs opened...).
	public static IList<string> Log
	{
		get { return Engine.log; }
	}

	// Application.Quit was called.
	public static bool QuitCalled
	{
		get { return Engine.quit; }
	}

	// The player has ended: Application.Quit or the quit command.
	public static bool Stopped
	{
		get { return stopped || Engine.quit; }
	}

	// A fresh start with no scene: no objects, time 0, no input, empty log, saved data read again.
	public static void Reset()
	{
		Engine.Reset();
		stopped = false;
	}

	// A fresh start that opens the scene, then runs SettleFrames frames.
	public static void Open(string scene)
	{
		Reset();
		Application.LoadLevel(scene);
		Frames(SettleFrames);
	}

	// The game going to the background (true) or coming back (false): OnApplicationPause.
	public static void Pause(bool paused)
	{
		Engine.Pause(paused);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
		{
			Engine.Frame();
		}
	}

	// Runs one typed command; returns what it prints ("" for most).
	// tap X Y | drag X1 Y1 X2 Y2 | hold X Y SECONDS | key NAME | type TEXT | wait SECONDS | load SCENE | screen | quit
	// X and Y are GUI coordinates (top-left origin, 1365x800).
	public static string Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
		{
			return "";
		}
		switch (a[0])
		{
		case "tap":
			Press(F(a[1]), F(a[2]), 1);
			break;
		case "hold":
			Press(F(a[1]), F(a[2]), Math.Max(1, Seconds(a[3])));
			break;
		case "drag":
			Mouse(F(a[1]), F(a[2]), true);
			for (int i = 1; i <= DragFrames; i++)
			{
				Mouse(F(a[1]) + (F(a[3]) - F(a[1])) * i / DragFrames, F(a[2]) + (F(a[4]) - F(a[2])) * i / DragFrames, true);
			}
			Mouse(F(a[3]), F(a[4]), false);
			break;
		case "key":
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
			Frames(1);
			break;
		case "type":
			Engine.TypeText(line.Trim().Substring(4).Trim());
			Frames(1);
			break;
		case "wait":
			Frames(Seconds(a[1]));
			return "";
		case "load":
			Application.LoadLevel(a[1]);
			break;
		case "screen":
			return Screen();
		case "quit":
			stopped = true;
			return "";
		default:
			return "unknown command: " + a[0] + "\n";
		}
		Frames(SettleFrames);
		return "";
	}

	// What the last frame drew, a line an item; the outline copies of a label are shown once.
	public static string Screen()
	{
		List<GUIRecorder.Item> shown = new List<GUIRecorder.Item>();
		GUIRecorder.Item first = null;	// the first copy of the label being shown
		foreach (GUIRecorder.Item item in GUIRecorder.items)
		{
			if (first != null && item.kind == "label" && item.text == first.text
				&& Math.Abs(item.rect.x - first.rect.x) <= 4.5f && Math.Abs(item.rect.y - first.rect.y) <= 4.5f)
			{
				shown[shown.Count - 1] = item;	// the last copy is the label itself
				continue;
			}
			shown.Add(item);
			first = item.kind == "label" ? item : null;
		}
		StringBuilder sb = new StringBuilder();
		foreach (GUIRecorder.Item item in shown)
		{
			sb.Append(item).Append('\n');
		}
		return sb.ToString();
	}

	// button down at (x, y) for that many frames, then up
	private static void Press(float x, float y, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Mouse(x, y, true);
		}
		Mouse(x, y, false);
	}

	// one frame with the mouse there; Unity's mouse position has its origin at the bottom left
	private static void Mouse(float x, float y, bool button)
	{
		Engine.SetMouse(x, UnityEngine.Screen.height - y, button);
		Frames(1);
	}

	private static int Seconds(string s)
	{
		return (int)Math.Round(F(s) * 60f);
	}

	private static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}

// Stands in for Unity's UnityEngine.Input and KeyCode: the state the player sets for a frame (Engine.SetMouse,
// PressKey, TypeText). Mouse position with Unity's bottom-left origin; button down/up only on the frame of the change.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
		Home,
		Menu,
	}

	public static class Input
	{
		internal static Vector3 mousePos;
		internal static bool button;
		private static bool buttonBefore;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition
		{
			get { return mousePos; }
		}

		// text typed this frame
		public static string inputString { get; internal set; } = "";

		public static bool GetMouseButton(int b)
		{
			return b == 0 && button;
		}

		public static bool GetMouseButtonDown(int b)
		{
			return b == 0 && button && !buttonBefore;
		}

		public static bool GetMouseButtonUp(int b)
		{
			return b == 0 && !button && buttonBefore;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		// no wheel or stick: every axis rests at 0
		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		internal static void EndFrame()
		{
			buttonBefore = button;
			keysDown.Clear();
			inputString = "";
		}

		internal static void Reset()
		{
			mousePos = new Vector3(0f, 0f, 0f);
			button = false;
			EndFrame();
		}
	}
}

/*
 * Draws a loading label with an animated icon on its left, with the pair centred on the screen.
 * Init loads six icon frames once. Draw picks a frame from the running time and places the icon
 * and the 20-point label so that their combined width is centred.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nowloading
{
	private static List<Texture2D> iconList = new List<Texture2D> ();
	private static bool isInit = false;
	public static void Init ()
	{
		if (isInit) return;
		isInit = true;

		for (int i = 0; i < 6; i ++)
		{
			iconList.Add (Resources.Load<Texture2D> ("Images/Nowloading/icon" + i));
		}
	}

	public static void Draw (string text)
	{
		Rect screen = GUIHelper.GetScreenAreaRect ();
		
		int fontSize = 20;
		Vector2 size = GUIHelper.GetLabelSize (text, fontSize);
		// The frame changes ten times per second; at 1.25 s the value is 12 % 6 = frame 0. Init
		// must have run first, or Count is 0 and the integer modulo throws.
		int icon = ((int)(Time.time * 10f)) % iconList.Count;
		Texture2D iconTexture = iconList [icon];

		float xBase = (screen.width  - size.x - iconTexture.width) / 2f;
		float yBase = (screen.height - size.y) / 2f - 1f;

		float xIcon = xBase;
		float yIcon = yBase + (size.y - iconTexture.height) / 2f;

		GUIHelper.DrawTexture (new Rect (xIcon, yIcon, iconTexture.width, iconTexture.height), iconTexture);

		float x = xBase + iconTexture.width;
		float y = yBase;
		GUIHelper.Label (new Vector2 (x, y), text, fontSize, Color.black);
	}
}

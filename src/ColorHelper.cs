/*
 * Converts between 0–255 channel values, Unity float colors and a packed 0xAARRGGBB int.
 */
using UnityEngine;

/// <summary>
/// Color用のヘルパー
/// </summary>
public class ColorHelper
{
	// 0～255で指定
	public static Color RGBA2Color(int r, int g, int b, int a)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	// アルファだけ差し替える
	public static Color ColorByAlpha(Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}

	// 0xAARRGGBB
	public static int Color2Int(Color color)
	{
		// Each channel is clamped and rounded to the nearest value, so 0.5 gives 128. An alpha
		// above 127 makes the packed int negative.
		int a = (int)(Mathf.Clamp01(color.a) * 255f + 0.5f);
		int r = (int)(Mathf.Clamp01(color.r) * 255f + 0.5f);
		int g = (int)(Mathf.Clamp01(color.g) * 255f + 0.5f);
		int b = (int)(Mathf.Clamp01(color.b) * 255f + 0.5f);
		return (a << 24) | (r << 16) | (g << 8) | b;
	}
}

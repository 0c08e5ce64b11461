/*
 * Small static Rect utilities for hit tests, offsets, insets and interpolation.
 */
using UnityEngine;

/// <summary>
/// Rect用のヘルパー
/// </summary>
public class RectHelper
{
	// 点が矩形の中にあるか
	public static bool IsCollisionToPoint(Rect rect, float x, float y)
	{
		// A half-open test: a point on xMax or yMax is outside, so two touching rects never both
		// report a hit.
		return (rect.xMin <= x && x < rect.xMax && rect.yMin <= y && y < rect.yMax);
	}

	// 平行移動
	public static Rect Add(Rect rect, Vector2 v)
	{
		return new Rect(rect.x + v.x, rect.y + v.y, rect.width, rect.height);
	}

	// 四辺をmarginだけ内側に寄せる
	public static Rect GetMarginRect(Rect rect, float margin)
	{
		// A margin larger than half the width or height yields a negative size.
		return new Rect(rect.x + margin, rect.y + margin, rect.width - margin * 2, rect.height - margin * 2);
	}

	public static Rect Lerp(Rect from, Rect to, float t)
	{
		return new Rect(Mathf.Lerp(from.x, to.x, t), Mathf.Lerp(from.y, to.y, t), Mathf.Lerp(from.width, to.width, t), Mathf.Lerp(from.height, to.height, t));
	}
}

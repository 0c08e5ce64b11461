/*
 * Lerp helpers whose snap overloads return the target once the value is within snap. For example,
 * 9.95 moving toward 10 with snap 0.1 returns exactly 10.
 */
using UnityEngine;

/// <summary>
/// 補間用のヘルパー
/// </summary>
public class FloatHelper
{
	public static float Lerp(float from, float to, float t)
	{
		return Mathf.Lerp(from, to, t);
	}

	// 目標との差がsnap以下ならば目標値にする
	public static float Lerp(float from, float to, float t, float snap)
	{
		if (Mathf.Abs(to - from) <= snap) {
			return to;
		}
		return Lerp(from, to, t);
	}

	// 目標との距離がsnap以下ならば目標値にする
	public static Vector2 Lerp(Vector2 from, Vector2 to, float t, float snap)
	{
		if ((to - from).magnitude <= snap) {
			return to;
		}
		return Vector2.Lerp(from, to, t);
	}
}

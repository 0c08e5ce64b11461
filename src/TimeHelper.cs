/*
 * Supplies a fixed frame time of one sixtieth of a second.
 */
using UnityEngine;

public class TimeHelper
{
	public static float GetDeltaTime()
	{
        // Time.deltaTimeの更新タイミングに依存するとFPSが安定しないため、
        // 最終的にTime.deltaTimeが60FPS扱いになる値を固定で設定している。
		return 1f / 60f;
	}
}

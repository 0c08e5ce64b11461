/*
 * Counts frames and elapsed time, and about once per second stores frames per second. For example,
 * 62 frames over 1.02 s gives about 60.8.
 */
using UnityEngine;

/// <summary>
/// フレームレート計測
/// </summary>
public class FPS
{
	private static int frameCount = 0;
	private static float timer = 0f;
	private static float fps = 0f;

	public static void Init()
	{
		frameCount = 0;
		timer = 0f;
		fps = 0f;
	}

	public static void Update()
	{
		frameCount++;
		timer += Time.deltaTime;

		// 1秒毎に更新
		if (timer >= 1f) {
			fps = frameCount / timer;
			frameCount = 0;
			timer = 0f;
		}
	}
}

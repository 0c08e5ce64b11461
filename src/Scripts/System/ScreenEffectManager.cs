/*
 * Drives a full-screen black fade for scene changes as a state machine. Start fades out, calls
 * onFinish once the screen is fully black, then waits. The next scene's Init reserves a fade-in,
 * and Update then fades back in and fires OnPostEffectFinish once. Draw paints the black overlay
 * and shows the loading display only while the screen is black.
 */
using System;
using UnityEngine;

/// <summary>
/// 画面切り替えの暗転管理クラス
/// </summary>
public class ScreenEffectManager
{
	public enum TYPE
	{
		Start,		// 暗転して遷移
	}

	enum State
	{
		None,		// 何もしていない
		FadeOut,	// 暗転中
		Black,		// 真っ暗(遷移待ち)
		FadeIn,		// 明転中
	}

	/// <summary>明転が終わった時に一度だけ呼ばれる</summary>
	public static Action OnPostEffectFinish;

	private static State state = State.None;
	private static float timer = 0f;
	private static float effectTime = 0f;
	private static float alpha = 0f;
	private static bool isPause = false;
	private static bool isFadeInReserve = false;
	private static Action onFinish = null;

	/// <summary>
	/// シーン毎の初期化
	/// 暗転したまま来た場合はポーズ解除で明転する
	/// </summary>
	public static void Init()
	{
		NowloadingManager.Init();
		NowloadingManager.SetText();

		// An Init in a scene that was not reached through a fade leaves the state alone.
		if (state == State.FadeOut || state == State.Black) {
			isFadeInReserve = true;
		}
	}

	/// <summary>
	/// 暗転開始 真っ暗になったらonFinishを呼ぶ
	/// </summary>
	public static void Start(TYPE type, float time, Action onFinish)
	{
		ScreenEffectManager.onFinish = onFinish;
		state = State.FadeOut;
		effectTime = time;
		timer = 0f;
		alpha = 0f;
		isPause = false;
		isFadeInReserve = false;
	}

	public static void SetIsEffectPause(bool flag)
	{
		isPause = flag;
	}

	public static bool IsEffect()
	{
		return state != State.None;
	}

	public static void Update()
	{
		NowloadingManager.Update();

		// While paused the state stays put, though the loading display keeps updating.
		if (isPause) {
			return;
		}

		switch (state) {
		case State.FadeOut:
			timer += Time.deltaTime;
			if (timer < effectTime) {
				// Alpha rises linearly: effectTime 0.5 and timer 0.25 give 0.5.
				alpha = timer / effectTime;
			} else {
				alpha = 1f;
				state = State.Black;
				if (onFinish != null) {
					// Cleared before the call so it runs once, and a Start made inside the
					// callback keeps its new onFinish.
					Action _onFinish = onFinish;
					onFinish = null;
					_onFinish();
				}
			}
			break;

		case State.Black:
			alpha = 1f;
			if (isFadeInReserve) {
				isFadeInReserve = false;
				NowloadingManager.Stop();
				// The fade-in reuses the effectTime given to Start.
				state = State.FadeIn;
				timer = 0f;
			}
			break;

		case State.FadeIn:
			timer += Time.deltaTime;
			if (timer < effectTime) {
				alpha = 1f - timer / effectTime;
			} else {
				alpha = 0f;
				state = State.None;
				if (OnPostEffectFinish != null) {
					Action _onPostEffectFinish = OnPostEffectFinish;
					OnPostEffectFinish = null;
					_onPostEffectFinish();
				}
			}
			break;
		}
	}

	public static void Draw()
	{
		if (state == State.None) {
			return;
		}

		GUIHelper.FillRect(GUIHelper.GetScreenAreaRect(), new Color(0f, 0f, 0f, alpha));

		if (state == State.Black) {
			NowloadingManager.Draw();
		}
	}
}

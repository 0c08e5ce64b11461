/*
 * Holds static state for a single press animation on an image button. Start records the rect and
 * textures and restarts the timer. Update adds Time.deltaTime to the timer and ends the effect
 * after EffectTime seconds. While the effect runs, GetButtonPosition shrinks the rect about its
 * centre and Draw overlays the pressed texture. Only one effect exists at a time, and a new Start
 * replaces the one running.
 */
using UnityEngine;

/// <summary>
/// 画像ボタンを押した時の演出管理クラス
/// GUIHelper.Buttonから使われる
/// </summary>
public class BtnEffectManager
{
	public const float EffectTime = 0.2f;		// 演出時間
	public const float EffectScaleMin = 0.9f;	// 一番縮んだ時の大きさ

	private static bool isInit = false;
	private static bool isEffect = false;
	/// <summary>
	/// Stays true from the end of an effect until the next Start or Init.
	/// </summary>
	private static bool isEffectFinish = false;
	private static float timer = 0f;

	private static Rect rect;
	private static Texture2D texOff = null;
	private static Texture2D texOn = null;

	public static void Init()
	{
		isEffect = false;
		isEffectFinish = false;
		timer = 0f;
		texOff = null;
		texOn = null;

		isInit = true;
	}

	public static bool IsInit()
	{
		return isInit;
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	/// <param name="r">論理解像度の座標(グループのオフセット込み)</param>
	public static void Start(Rect r, Texture2D off, Texture2D on)
	{
		rect = r;
		texOff = off;
		texOn = on;
		timer = 0f;
		isEffect = true;
		isEffectFinish = false;
	}

	public static void Update()
	{
		if (!isEffect) {
			return;
		}

		timer += Time.deltaTime;
		if (timer >= EffectTime) {
			isEffect = false;
			// 次のStartまで終了状態を保つ
			isEffectFinish = true;
		}
	}

	public static bool IsEffect()
	{
		return isEffect;
	}

	public static bool IsEffect(Rect r, Texture2D off, Texture2D on)
	{
		// The rect and both textures must all match the running effect, so a caller can tell
		// whether the effect belongs to its own button.
		return isEffect && rect == r && texOff == off && texOn == on;
	}

	public static bool IsEffectFinish()
	{
		return isEffectFinish;
	}

	/// <summary>
	/// 演出中の座標(中心を軸に一度縮んで戻る)
	/// </summary>
	public static Rect GetButtonPosition(Rect pos)
	{
		if (!isEffect) {
			return pos;
		}

		// The scale is 1 - 0.1*sin(pi*t/0.2). It is 1 at timer 0 and at 0.2 s, and 0.9 at 0.1 s,
		// so a 200-wide rect becomes 180 wide and moves 10 to the right.
		float scale = 1f - (1f - EffectScaleMin) * Mathf.Sin(Mathf.Clamp01(timer / EffectTime) * Mathf.PI);
		float width = pos.width * scale;
		float height = pos.height * scale;
		return new Rect(pos.center.x - width / 2f, pos.center.y - height / 2f, width, height);
	}

	public static void Draw()
	{
		if (!isEffect || texOn == null) {
			return;
		}

		// 押下画像を重ねる
		GUIHelper.DrawTexture(GetButtonPosition(rect), texOn);
	}
}

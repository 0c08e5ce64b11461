/*
 * Shows a rate change as a box that counts from the old rate to the new one. StartEffect stores
 * the start and the change and resets the timer, Update advances the timer by the frame time up to
 * COUNT_TIME, and Draw, called each GUI frame, prints the current count with the signed change
 * beside it. GetInstance hands out one shared instance.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////
// レート変動演出クラス
// 元のレートから新しいレートまで数えて、増減を表示する
////////////////////////////////////////////////////////////////

public class MatchingRateEffector {

	private const float COUNT_TIME = 1.5f;	// 数え終わるまでの秒数

	private static MatchingRateEffector mInstance;

	public bool isFocus;

	private int startRate;
	private int deltaRate;
	private float timer;

	public MatchingRateEffector() {
	}

	public static MatchingRateEffector GetInstance() {
		if (mInstance == null) {
			mInstance = new MatchingRateEffector();
		}
		return mInstance;
	}

	public void StartEffect(int _startRate, int _deltaRate) {
		startRate = _startRate;
		deltaRate = _deltaRate;
		timer = 0.0f;
		isFocus = true;
	}

	// 終わるまで出しっぱなし
	public void EndEffect() {
		isFocus = false;
	}

	public void Update() {
		if (!isFocus) return;

		timer += Time.deltaTime;
		// Clamping holds the count at startRate + deltaRate once 1.5 s have passed.
		if (timer > COUNT_TIME) {
			timer = COUNT_TIME;
		}
	}

	public void Draw() {
		if (!isFocus) return;

		var srect = GUIHelper.GetScreenAreaRect();
		var rect = new Rect(srect.center.x - 250.0f, 100.0f, 500.0f, 200.0f);
		GUIHelper.FillRect(rect, CardConsts.ColorWindowBack);
		GUIHelper.DrawRect(rect, Color.black, 3.0f);

		GUIHelper.LabelOutline(new Vector2(rect.center.x, rect.y + 35.0f), CardStrings.GetString(CardStrings.ID.マッチングレート, CardGlobal.langage), 36, CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center);

		// The cast truncates toward zero: start 1500, change -30 at timer 0.75 gives 1500 +
		// (int)(-15.0) = 1485.
		var rate = startRate + (int)(deltaRate * timer / COUNT_TIME);
		GUIHelper.LabelOutline(new Vector2(rect.center.x - 40.0f, rect.y + 120.0f), string.Empty + rate, 70, Color.white, Color.black, GUIHelper.TextAlign.Center);

		var color = deltaRate >= 0 ? Color.green : Color.red;
		GUIHelper.LabelOutline(new Vector2(rect.center.x + 130.0f, rect.y + 120.0f), CardStrings.GetRevise(deltaRate), 44, color, Color.black, GUIHelper.TextAlign.Center);
	}
}

/*
 * Shows queued character dialogue one phrase at a time in a balloon at the bottom of the screen.
 * AddPhrase enqueues phrases. Update starts the next phrase, reveals its text over time with a
 * typing sound, and on a tap either shows the rest or ends the phrase and runs its callbacks. Draw
 * renders the face, the balloon and the revealed characters. Update accepts a tap only if Draw has
 * run since the previous Update, and it swallows the frame's touch so buttons underneath do not
 * react.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラクターの会話
/// 積まれたフレーズを順番に一つずつ表示する
/// </summary>
public class TalkSystem
{
	public enum FacePlace
	{
		OverCenter,		// 吹き出しの上、中央
	}

	/// <summary>
	/// Same fallback rule as CharaID_Parser, with OverCenter as the default.
	/// </summary>
	public class FacePlace_Parser
	{
		// 知らない名前はOverCenter
		public static FacePlace Parse(string name)
		{
			FacePlace place;
			if (Enum.TryParse<FacePlace>(name, true, out place) && Enum.IsDefined(typeof(FacePlace), place)) {
				return place;
			}
			return FacePlace.OverCenter;
		}
	}

	class Phrase
	{
		public CharaID charaId;
		public FaceID faceId;
		public FacePlace facePlace;
		public string text;
		public int fontSize;
		public float textSpeed;
		public SE.ID seNext;
		public SE.ID seChar;
		public Action onStart;
		public Action onEnd;
		/// <summary>
		/// Filled on the phrase's first Draw using the balloon's wrap width, then reused.
		/// </summary>
		public ArrayList lines = null;		// 折り返し済みの行
	}

	const int DefaultFontSize = 28;
	const int DefaultFontSizeEnglish = 24;
	const float DefaultTextSpeed = 30f;		// 1秒あたりの文字数
	/// <summary>
	/// The typing sound plays on the first non-blank character and then on every second one.
	/// </summary>
	const int SeCharInterval = 2;			// 何文字毎に文字送りのSEを鳴らすか

	const float BalloonWidth = 1000f;
	const float BalloonHeight = 200f;
	const float BalloonBottomMargin = 40f;
	const float TextMargin = 24f;

	/// <summary>会話がすべて終わった時に一度だけ呼ばれる</summary>
	public static Action onFinishTalk = null;

	static Queue<Phrase> phraseQueue = new Queue<Phrase>();
	static Phrase nowPhrase = null;
	static float textTimer = 0f;
	static int textLength = 0;			// 表示している文字数
	static int seCharCount = 0;			// SEを鳴らすための文字数
	static bool isDraw = false;			// 前のUpdateの後に描画されたか

	/// <summary>
	/// Indexed by the enum values, so both enums need values starting at 0 with no gaps.
	/// </summary>
	static Texture2D[,] texFaces = null;

	public static void Init()
	{
		phraseQueue.Clear();
		nowPhrase = null;
		onFinishTalk = null;
		isDraw = false;

		if (texFaces != null) {
			return;
		}

		// 表情の画像
		Array charaIds = Enum.GetValues(typeof(CharaID));
		Array faceIds = Enum.GetValues(typeof(FaceID));
		texFaces = new Texture2D[charaIds.Length, faceIds.Length];
		foreach (CharaID charaId in charaIds) {
			foreach (FaceID faceId in faceIds) {
				texFaces[(int)charaId, (int)faceId] = Resources.Load<Texture2D>("Images/Talk/" + charaId + "/" + faceId);
			}
		}
	}

	public static void AddPhrase(CharaID charaId, FaceID faceId, FacePlace facePlace, string text, Action onStart = null, Action onEnd = null)
	{
		// 英語(半角だけの文)は少し小さく
		int fontSize = DefaultFontSizeEnglish;
		// Any character that is not half-width switches to the larger size; null text counts as
		// empty.
		foreach (char c in (text == null) ? string.Empty : text) {
			if (!CharHelper.IsHankaku(c)) {
				fontSize = DefaultFontSize;
				break;
			}
		}
		AddPhrase(charaId, faceId, facePlace, text, fontSize, DefaultTextSpeed, SE.ID.Click, SE.ID.Talk, onStart, onEnd);
	}

	/// <param name="textSpeed">1秒あたりの文字数(1未満は1文字あたりの秒数、0以下は一度に表示)</param>
	public static void AddPhrase(CharaID charaId, FaceID faceId, FacePlace facePlace, string text, int fontSize, float textSpeed, SE.ID seNext, SE.ID seChar, Action onStart = null, Action onEnd = null)
	{
		Phrase phrase = new Phrase();
		phrase.charaId = charaId;
		phrase.faceId = faceId;
		phrase.facePlace = facePlace;
		phrase.text = (text == null) ? string.Empty : text;
		phrase.fontSize = fontSize;
		phrase.textSpeed = textSpeed;
		phrase.seNext = seNext;
		phrase.seChar = seChar;
		phrase.onStart = onStart;
		phrase.onEnd = onEnd;
		phraseQueue.Enqueue(phrase);
	}

	/// <summary>
	/// コールバックを呼ばずにすべて消す
	/// </summary>
	public static void ClearPhrase()
	{
		phraseQueue.Clear();
		nowPhrase = null;
		isDraw = false;
	}

	public static int GetPhraseCount()
	{
		return phraseQueue.Count + ((nowPhrase != null) ? 1 : 0);
	}

	/// <summary>
	/// 更新
	/// </summary>
	/// <returns>フレーズを表示中ならtrue</returns>
	public static bool Update()
	{
		// Read and reset first, so the tap check uses whether the balloon was drawn since the last
		// Update. This stops a tap on the frame a phrase appears from skipping it.
		bool isVisible = isDraw;
		isDraw = false;

		if (nowPhrase == null) {
			if (phraseQueue.Count == 0) {
				return false;
			}
			StartNextPhrase();
			// onStart may have cleared the talk, leaving no phrase.
			if (nowPhrase == null) {
				return false;
			}
		}

		// 文字送り
		if (textLength < nowPhrase.text.Length) {
			textTimer += Time.deltaTime;
			UpdateTextLength();
		}

		// 画面効果中やウィンドウ表示中はタッチを取らない
		if (ScreenEffectManager.IsEffect() || WindowManager.GetWindowNum() > 0) {
			return true;
		}

		// 下のボタンが反応しないようにタッチを消化する
		bool isTap = InputWrapper.GetMouseButtonUp() && isVisible;
		InputWrapper.SetMouseButtonDown(false);
		InputWrapper.SetMouseButtonUpForButton(false);

		if (isTap) {
			// A tap during typing reveals the full text; the next tap ends the phrase.
			if (textLength < nowPhrase.text.Length) {
				// 全部表示
				textLength = nowPhrase.text.Length;
			} else {
				// 次へ
				SE.Play(nowPhrase.seNext);

				Phrase endPhrase = nowPhrase;
				// Cleared before onEnd so the callback can queue or start talk of its own.
				nowPhrase = null;
				if (endPhrase.onEnd != null) {
					endPhrase.onEnd();
				}

				// Advances only if onEnd did not already start a phrase. onFinishTalk fires once,
				// and only when a tap ends the last phrase.
				if (nowPhrase == null) {
					if (phraseQueue.Count > 0) {
						StartNextPhrase();
					} else if (onFinishTalk != null) {
						Action _onFinishTalk = onFinishTalk;
						onFinishTalk = null;
						_onFinishTalk();
					}
				}
			}
		}

		return nowPhrase != null;
	}

	static void StartNextPhrase()
	{
		nowPhrase = phraseQueue.Dequeue();
		textTimer = 0f;
		textLength = 0;
		seCharCount = 0;
		isDraw = false;

		Phrase startPhrase = nowPhrase;
		if (startPhrase.onStart != null) {
			startPhrase.onStart();
		}
		// Skips the first reveal if onStart replaced or cleared the phrase.
		if (nowPhrase == startPhrase) {
			UpdateTextLength();
		}
	}

	static void UpdateTextLength()
	{
		string text = nowPhrase.text;
		float speed = nowPhrase.textSpeed;

		int length = text.Length;
		// At 30 characters per second, 0.5 s shows 15 characters. At speed 0.25 (seconds per
		// character), 0.5 s shows 2. At 0 or less, the whole text shows at once.
		if (speed >= 1f) {
			length = (int)(textTimer * speed);
		} else if (speed > 0f) {
			length = (int)(textTimer / speed);
		}
		length = Mathf.Min(length, text.Length);

		// 空白と改行以外の文字数で一定毎にSE
		bool isSe = false;
		// Counts only newly revealed characters, and plays the sound at most once per call even
		// when several are due.
		for (int i = textLength; i < length; i++) {
			char c = text[i];
			if (c == ' ' || c == '\n' || c == '　') {
				continue;
			}
			if (seCharCount % SeCharInterval == 0) {
				isSe = true;
			}
			seCharCount++;
		}
		if (isSe) {
			SE.Play(nowPhrase.seChar);
		}

		textLength = length;
	}

	public static void Draw()
	{
		if (nowPhrase == null) {
			return;
		}
		isDraw = true;

		Rect screenRect = GUIHelper.GetScreenAreaRect();
		// The balloon is centered and sits 40 units above the bottom: a 1280×720 area at the
		// origin gives x 140, y 480.
		Rect balloonRect = new Rect(screenRect.x + (screenRect.width - BalloonWidth) / 2f, screenRect.y + screenRect.height - BalloonHeight - BalloonBottomMargin, BalloonWidth, BalloonHeight);

		// 顔
		Texture2D texFace = (texFaces == null) ? null : texFaces[(int)nowPhrase.charaId, (int)nowPhrase.faceId];
		if (texFace != null) {
			float faceWidth = TextureHelper.GetTextureWidth(texFace);
			float faceHeight = TextureHelper.GetTextureHeight(texFace);
			GUIHelper.DrawTexture(new Rect(balloonRect.center.x - faceWidth / 2f, balloonRect.y - faceHeight, faceWidth, faceHeight), texFace);
		}

		// 吹き出し
		GUIHelper.FillRect(balloonRect, CardConsts.ColorWindowBack);
		GUIHelper.DrawRect(balloonRect, Color.black, 3f);

		// 文字
		if (nowPhrase.lines == null) {
			nowPhrase.lines = TextureText.SplitTextByWidth(nowPhrase.text, nowPhrase.fontSize, balloonRect.width - TextMargin * 2f);
		}
		// Wrapped lines lose the text's line breaks, so IndexOf finds where each line starts and
		// the skipped characters are subtracted from rest. For example, "ab\ncd" split into "ab"
		// and "cd" with textLength 4 draws "ab", skips the newline, then draws "c".
		int rest = textLength;
		float y = balloonRect.y + TextMargin;
		int consumed = 0;
		foreach (string line in nowPhrase.lines) {
			// 改行で分けた分も数える
			int skip = nowPhrase.text.IndexOf(line, consumed, StringComparison.Ordinal);
			if (skip >= consumed) {
				rest -= skip - consumed;
				consumed = skip;
			}
			if (rest <= 0) {
				break;
			}
			string drawText = (line.Length <= rest) ? line : line.Substring(0, rest);
			GUIHelper.LabelOutline(new Vector2(balloonRect.x + TextMargin, y), drawText, nowPhrase.fontSize, CardConsts.ColorWindowText, Color.black);
			rest -= line.Length;
			consumed += line.Length;
			y += nowPhrase.fontSize * 1.3f;
		}

		// 全部表示したら次へのマーク
		if (textLength >= nowPhrase.text.Length) {
			GUIHelper.LabelOutline(new Vector2(balloonRect.xMax - TextMargin, balloonRect.yMax - TextMargin / 2f), "▼", nowPhrase.fontSize, CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Right | GUIHelper.TextAlign.Bottom);
		}
	}
}

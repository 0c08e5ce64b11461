/*
 * Static helper that draws onto a fixed logical canvas of 1365 by 800 and maps it onto the real
 * screen with one uniform scale plus a centring offset. It also runs immediate-mode button and
 * text-field input. Init computes drawSizeRatio and drawOffsetX/Y, and every draw, label and hit
 * test converts through GetScaledRect or the GetAbsPosition family. BeginGroup and EndGroup keep a
 * logical stack and a GUI-space stack in step with each other. Buttons share static touch, hover
 * and push ids: BeginButton renumbers from 1000 each frame, each Button call registers its rect,
 * and EndButton rolls the touch id into the previous-frame slot. Init must run before FillRect or
 * DrawRect, because it loads the fill texture they use.
 */
#define USE_LOG

using UnityEngine;
using System.Collections;

/// <summary>
/// GUI系の画面制御クラス
/// </summary>
public class GUIHelper {

	/// <summary>
	/// How a texture button behaves on release. With None, the press is reported on release. With
	/// Fast, the press effect starts and the press is reported in the same frame. With Wait, the
	/// effect starts and the press is reported only once BtnEffectManager says the effect has
	/// finished.
	/// </summary>
	public enum ButtonEffectType {
		None = 0,	// 無し
		Fast, 		// エフェクトを出して即座に押下とする
		Wait,		// エフェクトタイム分しっかり待つ
	}

	/// <summary>
	/// Direction a texture gauge grows in: Right fills from the left edge, and Up fills from the
	/// bottom edge.
	/// </summary>
	public enum GaugeDirc {
		Right = 0,	// 右
		Up,			// 上
	}

	/// <summary>
	/// Width of the logical canvas. Init compares its aspect ratio with the real screen to choose
	/// between pillarboxing and letterboxing.
	/// </summary>
	public const float LogicalScreenWidth = 1365;    // 論理解像度の横サイズ
	public const float LogicalScreenHeight = 800;   // 論理解像度の縦サイズ
	/// <summary>
	/// Multiplier applied to the colour's alpha when a texture is drawn disabled, so an opaque
	/// image is drawn at alpha 0.5.
	/// </summary>
	public const float DisableAlpha = 0.5f;         // 無効時のアルファ値
	
	/// <summary>
	/// Set from the logical constants by InitScreen. GetScreenAreaRect reports it together with
	/// screenPosX/Y.
	/// </summary>
	public static float screenWidth;			// 論理解像度の横サイズ(初期化時に上書きして使っているので)
	public static float screenHeight;			// 論理解像度の縦サイズ
	public static float screenPosX;				// 画面位置
	public static float screenPosY;				// 画面位置
	public static float bannerPosX;				// 画面位置
	public static float bannerPosY;				// 画面位置
	
	/// <summary>
	/// When false, every press or hit result is turned into false. Touch tracking, hover tracking
	/// and drawing still go on as usual.
	/// </summary>
	public static bool isControl = true;        // 操作可能か
    public static int bannerNo = -1;

    /// <summary>
    /// Guards the one-time texture load in Init. Release clears it so the next Init loads the
    /// texture again.
    /// </summary>
    private static bool isInit = false;

    /// <summary>
    /// Real pixels per logical unit, set by Init. Every logical-to-screen conversion multiplies by
    /// it and every screen-to-logical conversion divides by it.
    /// </summary>
    public static float drawSizeRatio = 1.0f;		// 画面のサイズと現在の論理解像度の比率
    public static float drawSizeRatioFont = 1.0f;	// 画面のサイズと現在の論理解像度の比率(文字用)
	/// <summary>
	/// Width of the empty bar on each side of the scaled canvas, in real pixels. Only one of X or Y
	/// is non-zero at a time, unless both aspect ratios match, in which case both are zero.
	/// </summary>
	public static float drawOffsetX = 0.0f;			// 描画オフセット
	public static float drawOffsetY = 0.0f;			// 描画オフセット

	/// <summary>
	/// White texture loaded by Init. FillRect, DrawRect and DrawOutOfScreen tint it with GUI.color
	/// or a colour argument to draw solid areas.
	/// </summary>
	private static Texture2D texWhite = null;		// 塗りつぶし用

	/// <summary>
	/// When true, DrawOutOfScreen blacks out the whole screen instead of only the bars around the
	/// canvas.
	/// </summary>
	private static bool isBlackScreen = false;		// 画面外は真っ暗
	/// <summary>
	/// Logical rects of the open groups. Each rect is relative to its parent. The hit-test and
	/// absolute-position helpers add up all of them.
	/// </summary>
	private static System.Collections.Stack rectGroupStack = new System.Collections.Stack();	// 座標群のスタック
	/// <summary>
	/// Screen-space rects actually passed to GUI.BeginGroup. Only the outermost one includes the
	/// draw offset. It is pushed only when Event.current exists, so it can be shorter than the
	/// logical stack.
	/// </summary>
	private static System.Collections.Stack rectGroupStackGUI = new System.Collections.Stack();	// 座標群のスタック(描画用)
	/// <summary>
	/// Font applied to every label and text style built here. GetLabelSize returns zero while this
	/// font lists no font names.
	/// </summary>
	private static Font useFont = new Font();					// 使用するフォント
	/// <summary>
	/// ButtonInfo entries for every button registered since the last BeginButton. Entries are kept
	/// in registration order, and their rects are absolute screen rects.
	/// </summary>
	private static System.Collections.ArrayList buttonInfoList = new System.Collections.ArrayList();// ボタン記録リスト

	/// <summary>
	/// One registered button: its absolute screen rect and the id it was given in this frame.
	/// </summary>
	private class ButtonInfo {
		public Rect rect;
		public int id;
		public ButtonInfo(Rect _rect, int _id)
		{
			// Rect is a struct, so the stored rect is independent of the caller's variable.
			rect = new Rect(_rect);
			id = _id;
		}
	}

	/// <summary>
	/// Sentinel meaning no button. Every id handed out starts at 1000, so -1 never collides with a
	/// real id.
	/// </summary>
	protected const int BUTTON_ID_NULL = -1;			// ボタンIDのnull
	/// <summary>
	/// Next id to hand out. BeginButton resets it to 1000, so a button keeps the same id from frame
	/// to frame only while buttons are registered in the same order.
	/// </summary>
	private static int newButtonId;									// 新しく追加するボタンID
	/// <summary>
	/// Id of the button the current touch started on. It stays set across frames until a release, a
	/// long press or a completed push clears it.
	/// </summary>
	protected static int touchDownButtonId = BUTTON_ID_NULL;		// ボタンにタッチした開始時のボタンID
	/// <summary>
	/// Copy of touchDownButtonId taken in EndButton. The texture buttons read it to show their
	/// pressed image one frame late.
	/// </summary>
	protected static int touchDownPreFrameButtonId = BUTTON_ID_NULL;// ボタンにタッチした開始時の１フレーム前のボタンID
	/// <summary>
	/// Absolute rect of the touched button. Texture buttons compare it with their own rect, so a
	/// different button that inherits the same ordinal id after a layout change cannot fire.
	/// </summary>
	protected static Rect touchDownButtonRect = new Rect(0,0,0,0);	// ボタンにタッチした開始時のボタンRect

	/// <summary>
	/// Button waiting for a Wait-type effect to finish. When the effect ends, the button with this
	/// id and rect reports the push.
	/// </summary>
	protected static int pushDownButtonId = BUTTON_ID_NULL;			// ボタンID
	protected static Rect pushDownButtonRect = new Rect(0,0,0,0);	// ボタンのRect

	/// <summary>
	/// Hover is confirmed only when the same id was hovered in the previous frame as well.
	/// BeginButton moves the current-frame value into this slot.
	/// </summary>
	protected static int hoverPreFrameButtonId = BUTTON_ID_NULL;	// １フレーム前のホバーボタンID
	protected static int hoverNowFrameButtonId = BUTTON_ID_NULL;	// 現フレームのホバーボタンID

	/// <summary>
	/// Blocks presses, long presses and new touch-downs on the texture buttons only. The simple and
	/// coloured text buttons ignore it.
	/// </summary>
	protected static bool isAllButtonDisable = false;				// すべてのボタンが無効

	/// <summary>
	/// Inset, in logical units, between a text field's outer rect and its editable area, applied on
	/// every side.
	/// </summary>
	public static float TextFieldMarginX = 5;
	public static float TextFieldMarginY = 5;

	/// <summary>
	/// 画面の初期化
	/// </summary>
	public static void InitScreen()
	{
		// Resets the canvas to the full logical size at origin 0,0 before the scale is computed.
		screenWidth = LogicalScreenWidth;
		screenHeight = LogicalScreenHeight;
		screenPosX = 0;
		screenPosY = 0;
		Init(screenWidth, screenHeight);
	}

	/// <summary>
	/// Logical rect of the canvas. With InitScreen's values this is (0, 0, 1365, 800).
	/// </summary>
	public static Rect GetScreenAreaRect()
	{
		return new Rect(screenPosX, screenPosY, screenWidth, screenHeight);
	}

	/// <summary>
	/// Returns the same rect as GetScreenAreaRect.
	/// </summary>
	public static Rect GetWindowAreaRect()
	{
		return GetScreenAreaRect();
	}

	/// <summary>
	/// 画面の初期化
	/// </summary>
	/// <param name="screenAreaWidth">Screen area width.</param>
	/// <param name="screenAreaHeight">Screen area height.</param>
	public static void Init(float screenAreaWidth, float screenAreaHeight)
	{
		// 画面オフセット設定

		// 画面サイズ
		float screenW = Screen.width;					
		// Picks the scale that fits the logical area inside the real screen and centres the rest.
		// For example, on 1920x1080 the screen ratio (1.778) is wider than 1365/800 (1.706), so
		// the height decides: the ratio is 1080/800 = 1.35 and the side bars are (1920 - 1842.75)
		// / 2 = 38.625 pixels. The scale is recomputed on every call, so calling Init again after
		// a resize updates it.
		float screenH = Screen.height;

        // 作成画面比率
		float screenAR = screenW / screenH;

        // 基準画面比率
		float logicalAR = screenAreaWidth / screenAreaHeight;

        // 画面比率が基準より横長の場合
		if(logicalAR < screenAR)
		{
			// 縮小　高さを合わせる
			drawSizeRatio = screenH / screenAreaHeight;
			// Height fits exactly, so the leftover width is split equally between the left and
			// right bars.
			drawOffsetX = (screenW - drawSizeRatio * screenAreaWidth) / 2;
			drawOffsetY = 0;
		}
		// 画面比率が高い場合
		else if(logicalAR > screenAR)
		{
            // 縮小　横幅を合わせる
			drawSizeRatio = screenW / screenAreaWidth;
			drawOffsetX = 0;
			// Width fits exactly, so the leftover height is split top and bottom. For example, on
			// 1024x768 the ratio is 1024/1365 ≈ 0.7502, the canvas is about 600.1 pixels tall, and
			// each bar is about 83.9 pixels.
			drawOffsetY = (screenH - drawSizeRatio * screenAreaHeight) / 2;
		}
		else
		{
            // 同じ画面比率
			drawSizeRatio = screenW / screenAreaWidth;
			drawOffsetX = 0;
			drawOffsetY = 0;
		}
		// Text sizing uses the same scale, so a font size of 30 becomes 40 at a ratio of 1.35 (30
		// × 1.35 = 40.5, truncated).
		drawSizeRatioFont = drawSizeRatio;


        // Everything above runs on every call. Only the texture load below happens once per
        // Init/Release cycle.
        if (isInit)
            return;
        isInit = true;

        // 画像リソースの読み込み
        texWhite = Resources.Load<Texture2D>("Images/white");
    }


    /// <summary>
    /// 解放
    /// </summary>
    public static void Release()
    {
        // Only the guard is cleared. The ratios, offsets and loaded texture stay as they were
        // until Init runs again.
        isInit = false;
	}

	/// <summary>
	/// 画面外を黒くするかどうか設定
	/// </summary>
	/// <param name="flag">真っ黒にする場合はtrue</param>
	/// <returns>None</returns>
	public static void SetIsBlackScreen(bool flag)
	{
		// Read by DrawOutOfScreen on every call, so the new setting applies from the next draw.
		isBlackScreen = flag;
	}

	/// <summary>
	/// 画面外を塗る
	/// </summary>
	/// <param name="color">色</param>
	/// <returns>None</returns>
	public static void DrawOutOfScreen(Color color)
	{
		// 画面外を黒く塗る
		if(isBlackScreen)
		{
			// 黒くする
			Color nowColor = GUI.color;
			// Covers the whole screen, not only the bars, and then restores the caller's
			// GUI.color.
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texWhite);
			GUI.color = nowColor;
		}
		else
		{
			// 指定色
			Color nowColor = GUI.color;
			GUI.color = color;

			// Pillarbox case: fills a bar of drawOffsetX on the left and on the right. With a
			// 38.625 offset on a 1920-wide screen, the bars span 0–38.625 and 1881.375–1920.
			if(drawOffsetX > 0)
			{
				GUI.DrawTexture(new Rect(0, 0, drawOffsetX, Screen.height), texWhite);
				GUI.DrawTexture(new Rect(Screen.width - drawOffsetX, 0, drawOffsetX, Screen.height), texWhite);
			}

			// Letterbox case: fills matching bars at the top and bottom. When the aspect ratios
			// are equal, neither bar is drawn.
			if(drawOffsetY > 0)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, drawOffsetY), texWhite);
				GUI.DrawTexture(new Rect(0, Screen.height - drawOffsetY, Screen.width, drawOffsetY), texWhite);
			}

			GUI.color = nowColor;
		}
	}

	/// <summary>
	/// 座標群スタック開始
	/// </summary>
	/// <param name="rect">座標</param>
	/// <returns>None</returns>
	public static void BeginGroup(Rect rect)
	{
		// The logical rect is pushed even when no GUI event is active, so hit-test coordinates
		// stay correct outside OnGUI.
		rectGroupStack.Push(rect);

		if(Event.current != null)
		{
			// Converts the logical rect to screen pixels, including the centring offset.
			Rect _rect = new Rect(rect.x * drawSizeRatio + drawOffsetX, rect.y * drawSizeRatio + drawOffsetY, rect.width * drawSizeRatio, rect.height * drawSizeRatio);

			// GUI groups are relative to their parent, and the parent already includes the offset,
			// so nested groups drop it again.
			if(rectGroupStackGUI.Count > 0)
			{

				_rect = RectHelper.Add(_rect, new Vector2(-drawOffsetX, -drawOffsetY));
			}

			rectGroupStackGUI.Push(_rect);
				
			// From here on, GUI coordinates inside this group are relative to _rect.
			// GetAbsPositionGUI relies on this.
			GUI.BeginGroup(_rect);
		}
	}

	/// <summary>
	/// 座標群スタック終了
	/// </summary>
	/// <param name="rect">座標</param>
	/// <returns>None</returns>
	public static void EndGroup()
	{
		// Must be paired with BeginGroup. The GUI stack is popped under the same Event.current
		// condition it was pushed under, which keeps both stacks in step.
		rectGroupStack.Pop();

		if(Event.current != null)
		{
			rectGroupStackGUI.Pop();

			GUI.EndGroup();
		}
	}

	/// <summary>
	/// 画面解像度に応じて座標を調整する
	/// </summary>
	/// <param name="rect">座標</param>
	/// <returns>座標</returns>
	public static Rect GetScaledRect(Rect rect) 
	{
		// Logical to screen pixels, with no group offsets added. At a ratio of 1.35 and an offset
		// of 38.625, (100, 50, 200, 40) becomes (173.625, 67.5, 270, 54).
		return new Rect(drawOffsetX + rect.x * drawSizeRatio, drawOffsetY + rect.y * drawSizeRatio, rect.width * drawSizeRatio, rect.height * drawSizeRatio);
	}

	/// <summary>
	/// 実解像度から論理解像度の座標を計算する
	/// </summary>
	/// <param name="rect">座標</param>
	/// <returns>座標</returns>
	public static Rect GetReScaledRect(Rect rect) 
	{
		// Exact inverse of GetScaledRect. (173.625, 67.5, 270, 54) maps back to (100, 50, 200,
		// 40). drawSizeRatio must be non-zero.
		return new Rect((rect.x - drawOffsetX) / drawSizeRatio, (rect.y - drawOffsetY) / drawSizeRatio, rect.width / drawSizeRatio, rect.height / drawSizeRatio);
	}

	/// <summary>
	/// 実解像度から論理解像度の座標を計算する
	/// </summary>
	/// <param name="position">座標(ポイント)</param>
	/// <returns>座標(ポイント)</returns>
	public static Vector2 GetReScaledPoint(Vector2 position) 
	{
		// Point form of GetReScaledRect. It removes the offset first, then divides by the scale.
		return new Vector2((position.x - drawOffsetX) / drawSizeRatio, (position.y - drawOffsetY) / drawSizeRatio);
	}

	/// <summary>
	/// 行列変換に応じた実座標を得る
	/// </summary>
	/// <param name="point">座標</param>
	/// <returns>座標</returns>
	public static Rect GetAbsPosition(Rect position)  
	{
		// Adds every open group's logical origin to the rect, then scales it to absolute screen
		// pixels. The buttons use this result both for hit testing against raw pointer coordinates
		// and as the key for registration.
		float _x = position.x;
		float _y = position.y;

		foreach(Rect rect in rectGroupStack)
		{
			_x += rect.x;
			_y += rect.y;
		}
		return GetScaledRect(new Rect(_x, _y, position.width, position.height));
	}

	/// <summary>
	/// 行列変換に応じた実座標を得る
	/// </summary>
	/// <param name="point">座標(ポイント)</param>
	/// <returns>座標(ポイント)</returns>
	public static Vector2 GetAbsPosition(Vector2 position)  
	{
		// Point version of the Rect overload above: it adds the group origins, then applies the
		// same scale and offset inline.
		float _x = position.x;
		float _y = position.y;
			
		foreach(Rect rect in rectGroupStack)
		{
			_x += rect.x;
			_y += rect.y;
		}
		return new Vector2(drawOffsetX + _x * drawSizeRatio, drawOffsetY + _y * drawSizeRatio);
	}

	/// <summary>
	/// 行列変換に応じた実座標(描画用)を得る
	/// </summary>
	/// <param name="point">座標</param>
	/// <returns>座標</returns>
	public static Rect GetAbsPositionGUI(Rect position)  
	{
		// Converts a rect that is local to the innermost group into GUI drawing coordinates. Group
		// origins are not added, because GUI.BeginGroup already shifted the GUI origin.
		position = GetScaledRect(position);
		float _x = position.x;
		float _y = position.y;
		
		// Inside any group, the offset is already part of the outermost group's origin, so it is
		// removed. With a 38.625 offset, a local x of 10 at ratio 1.35 draws at 13.5 instead of
		// 52.125.
		if(rectGroupStackGUI.Count > 0)
		{
			_x -= drawOffsetX;
			_y -= drawOffsetY;
		}
		return new Rect(_x, _y, position.width, position.height);
	}

	/// <summary>
	/// 行列変換に応じた実座標(描画用)を得る
	/// </summary>
	/// <param name="point">座標(ポイント)</param>
	/// <returns>座標(ポイント)</returns>
	public static Vector2 GetAbsPositionGUI(Vector2 position)  
	{
		// Same conversion as the Rect overload, applied to a point. Label, rotation and scaling
		// pivots go through it.
		position = new Vector2(drawOffsetX + position.x * drawSizeRatio, drawOffsetY + position.y * drawSizeRatio);
		float _x = position.x;
		float _y = position.y;
				
		if(rectGroupStackGUI.Count > 0)
		{
			_x -= drawOffsetX;
			_y -= drawOffsetY;
		}
		return new Vector2(_x, _y);
	}

	/// <summary>
	/// 行列変換に応じた実座標(ボタンエフェクト用)を得る
	/// </summary>
	/// <param name="point">座標</param>
	/// <returns>座標</returns>
	public static Rect GetAbsPositionBtnEffect(Rect position)  
	{
		// Absolute position in logical units: group origins are added but nothing is scaled.
		// BtnEffectManager receives rects in this form, both to start an effect and to check
		// whether a given button's effect is running.
		float _x = position.x;
		float _y = position.y;
		
		foreach(Rect rect in rectGroupStack)
		{
			_x += rect.x;
			_y += rect.y;
		}
		return new Rect(_x, _y, position.width, position.height);
	}

	/// <summary>
	/// 行列変換の逆変換をする
	/// </summary>
	/// <param name="point">座標(ポイント)</param>
	/// <returns>座標(ポイント)</returns>
	public static Vector2 GetReAbsPosition(Vector2 position)  
	{
		// Inverse of GetAbsPosition. It unscales the screen point, then subtracts every group
		// origin, giving coordinates local to the innermost open group.
		position = GetReScaledPoint(position);
		float _x = position.x;
		float _y = position.y;

		foreach(Rect rect in rectGroupStack)
		{
			_x -= rect.x;
			_y -= rect.y;
		}
		return new Vector2(_x, _y);
	}

	/// <summary>
	/// 行列変換の逆変換をする
	/// </summary>
	/// <param name="point">座標</param>
	/// <returns>座標</returns>
	public static Rect GetReAbsPosition(Rect position)  
	{
		// Rect version of GetReAbsPosition. Width and height are only unscaled, because group
		// offsets do not change size.
		position = GetReScaledRect(position);
		float _x = position.x;
		float _y = position.y;
			
		foreach(Rect rect in rectGroupStack)
		{
			_x -= rect.x;
			_y -= rect.y;
		}
		return new Rect(_x, _y, position.width, position.height);
	}

	/// <summary>
	/// 描画可能領域(クリップする)を座標群スタックを含めて返す
	/// </summary>
	/// <param name="rect">座標(ポイント)</param>
	/// <returns>座標(ポイント)</returns>
	public static Rect GetClipRect(float margin)
	{
		// Starts from the full screen and grows the result by margin on every side. With no group
		// open on a 1920x1080 screen and a margin of 10, it returns (-10, -10, 1940, 1100).
		float minX = 0;
		float maxX = Screen.width;
		float minY = 0;
		float maxY = Screen.height;

		float sumX = 0;
		float sumY = 0;


		// A Stack enumerates from the most recently pushed entry outwards. Each pass overwrites
		// the bounds, so the result is the last rect enumerated, shifted by the sum of the origins
		// enumerated before it.
		foreach(Rect rect in rectGroupStackGUI)
		{
			minX = rect.x + sumX;
			maxX = rect.xMax + sumX;
			minY = rect.y + sumY;
			maxY = rect.yMax + sumY;

			sumX += rect.x;
			sumY += rect.y;
		}

		return new Rect(minX - margin, minY - margin, maxX - minX + margin + margin, maxY - minY + margin + margin);
	}

	/// <summary>
	/// 入力装置のマウスポインタの位置を取得する
	/// </summary>
	/// <returns>論理解像度のマウスポインタ位置</returns>
	public static Vector2 GetMousePosition()  
	{
		// Turns the raw pointer position into logical coordinates local to the current group. It
		// goes through the same inverse mapping that GetAbsPosition's hit testing undoes.
		return GetReAbsPosition(new Vector2(InputWrapper.GetMousePositionX(), InputWrapper.GetMousePositionY()));
	}

	/// <summary>
	/// 画像の矩形情報を取得する
	/// </summary>
	/// <param name="image">画像リソース</param>
	/// <returns>座標</returns>
	public static Rect GetTextureSrcRect(Texture2D image)
	{
		// Source rect covering the whole texture, measured in texels, using the sizes
		// TextureHelper reports.
		return new Rect(0, 0, TextureHelper.GetTextureWidth(image), TextureHelper.GetTextureHeight(image));
	}

	/// <summary>
	/// 画像の描画
	/// </summary>
	/// <param name="rect">出力座標</param>
	/// <param name="image">画像リソース</param>
	/// <method name="srcRect">切り取り座標</param>
	/// <method name="isDisable">無効フラグ</param>
	/// <returns>None</returns>
	public static void DrawTexture(Rect rect, Texture2D image)
	{
		// The overloads below only supply defaults (full source rect, white, enabled, clipping on)
		// and forward to the six-argument version. The (x, y, image) forms size the destination to
		// the texture's own pixel size in logical units.
		DrawTexture(rect, image, GetTextureSrcRect(image), false, Color.white, true);
	}
	public static void DrawTexture(Rect rect, Texture2D image, float alpha)
	{
		DrawTexture(rect, image, GetTextureSrcRect(image), false, new Color(1f, 1f, 1f, alpha), true);
	}
	public static void DrawTexture(Rect rect, Texture2D image, Color color)
	{
		DrawTexture(rect, image, GetTextureSrcRect(image), false, color, true);
	}
	public static void DrawTexture(Rect rect, Texture2D image, bool isDisable)
	{
		DrawTexture(rect, image, GetTextureSrcRect(image), isDisable, Color.white, true);
	}
	public static void DrawTexture(Rect rect, Texture2D image, bool isDisable, Color color)
	{
		DrawTexture(rect, image, GetTextureSrcRect(image), isDisable, color, true);
	}
	public static void DrawTexture(Rect rect, Texture2D image, bool isDisable, bool isCliping)
	{
		DrawTexture(rect, image, GetTextureSrcRect(image), isDisable, Color.white, isCliping);
	}
	public static void DrawTexture(Rect rect, Texture2D image, bool isDisable, Color color, bool isCliping)
	{
		DrawTexture(rect, image, GetTextureSrcRect(image), isDisable, color, isCliping);
	}
	public static void DrawTexture(float x, float y, Texture2D image)
	{
		DrawTexture(new Rect(x, y, TextureHelper.GetTextureWidth(image), TextureHelper.GetTextureHeight(image)), image, GetTextureSrcRect(image), false, Color.white, true);
	}
	public static void DrawTexture(float x, float y, Texture2D image, float alpha)
	{
		DrawTexture(new Rect(x, y, TextureHelper.GetTextureWidth(image), TextureHelper.GetTextureHeight(image)), image, GetTextureSrcRect(image), false, new Color(1f, 1f, 1f, alpha), true);
	}
	public static void DrawTexture(float x, float y, Texture2D image, Color color)
	{
		DrawTexture(new Rect(x, y, TextureHelper.GetTextureWidth(image), TextureHelper.GetTextureHeight(image)), image, GetTextureSrcRect(image), false, color, true);
	}
	public static void DrawTexture(float x, float y, Texture2D image, bool isDisable)
	{
		DrawTexture(new Rect(x, y, TextureHelper.GetTextureWidth(image), TextureHelper.GetTextureHeight(image)), image, GetTextureSrcRect(image), isDisable, Color.white, true);
	}
	public static void DrawTexture(float x, float y, Texture2D image, bool isDisable, Color color)
	{
		DrawTexture(new Rect(x, y, TextureHelper.GetTextureWidth(image), TextureHelper.GetTextureHeight(image)), image, GetTextureSrcRect(image), isDisable, color, true);
	}
	public static void DrawTexture(Rect dstRect, Texture2D image, Rect srcRect, bool isDisable, Color color)
	{
		DrawTexture(dstRect, image, srcRect, isDisable, color, true);
	}
	/// <summary>
	/// Core texture draw that the other overloads, fills, outlines, gauges and buttons all reach. A
	/// null image is logged and skipped. The destination is converted with GetAbsPositionGUI, so it
	/// is treated as relative to the innermost group.
	/// </summary>
	public static void DrawTexture(Rect dstRect, Texture2D image, Rect srcRect, bool isDisable, Color color, bool isCliping)
	{
		if(image == null)
		{
			DebugUtils.LogError("image is null in DrawTexture");
			return;
		}

		// dstRect		描画する矩形
		// srcRect		TEXTUREの矩形
		// srcAreaRect	srcRectの表示領域

		// TEXTUREの場合はUVが逆になるため
		// TEXTUREの下側からになるように変換
		// こうしないと全部反転してるように見える
		srcRect = new Rect(srcRect.x, image.height - srcRect.y - srcRect.height, srcRect.width, srcRect.height);

		Rect	srcAreaRect;


		srcAreaRect = GetAbsPosition(dstRect);

		dstRect = GetAbsPositionGUI(dstRect);


		// A zero or negative source width or height draws nothing, which also avoids a zero-sized
		// coordinate rect.
		if(srcRect.width > 0 && srcRect.height > 0)
		{
			// Normalises to 0–1 texture coordinates. In the 256-high example, the y range becomes
			// 0.75–1.0.
			srcRect = new Rect(srcRect.x / image.width, srcRect.y / image.height, srcRect.width / image.width, srcRect.height / image.height);

			// GUIの色を一時退避してDrawする
			Color nowColor = GUI.color;

			// 無効時は半透明にする
			if(isDisable)
			{
				// Only alpha is reduced when disabled. The colour's own alpha is multiplied, so
				// 0.8 becomes 0.4.
				GUI.color = new Color(color.r, color.g, color.b, color.a * DisableAlpha);
			}
			else
			{
				GUI.color = color;
			}

			GUI.DrawTextureWithTexCoords(dstRect, image, srcRect);

			// 一時退避しておいた色に戻す
			GUI.color = nowColor;
		}
	}
	public static void DrawTexture(Rect dstRect, Texture2D image, Rect srcRect, bool isDisable)
	{
		DrawTexture(dstRect, image, srcRect, isDisable, Color.white, true);
	}
	public static void DrawTexture(Rect dstRect, Texture2D image, Rect srcRect)
	{
		DrawTexture(dstRect, image, srcRect, false, Color.white, true);
	}

	/// <summary>
	/// 軸指定で回転する
	/// </summary>
	/// <param name="angle">角度（ラジアンではなく度）</param>
	/// <param name="pivotPoint">軸</param>
	/// <returns>None</returns>
	public static void RotateAroundPivot(float angle, Vector2 pivotPoint) 
	{
		// Rotates the GUI matrix about a logical pivot. The matrix change affects every later GUI
		// draw until the caller restores GUI.matrix.
		GUIUtility.RotateAroundPivot(angle, GetAbsPositionGUI(pivotPoint));
	}

	/// <summary>
	/// 画像描画回転
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="image">画像</param>
	/// <param name="degreeRot">回転角度</param>
	/// <param name="pivot">軸</param>
	/// <param name="color">カラー</param>
	/// <returns>None</returns>
	public static void DrawTextureRotate(Rect position, Texture2D image, float degreeRot, Vector2 pivot, Color color)
	{
		// Saves the matrix first, so the rotation applies to this one image only.
		Matrix4x4 nowMatrix = GUI.matrix;

		if(degreeRot != 0)
		{
			RotateAroundPivot(degreeRot, pivot);
		}
		DrawTexture(position, image, color);

		// The matrix is restored only when it was changed. With an angle of 0, the image is drawn
		// unrotated and the matrix is left alone.
		if(degreeRot != 0)
		{
			GUI.matrix = nowMatrix;
		}
	}

	/// <summary>
	/// 軸指定で拡大する
	/// </summary>
	/// <param name="scale">拡大率</param>
	/// <param name="pivotPoint">軸</param>
	/// <returns>None</returns>
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
	{
		// Scales the GUI matrix about a logical pivot. Like rotation, the caller must restore
		// GUI.matrix afterwards.
		GUIUtility.ScaleAroundPivot(scale, GetAbsPositionGUI(pivotPoint));
	}

	/// <summary>
	/// 画像描画拡大
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="image">画像</param>
	/// <param name="scale">拡大率</param>
	/// <param name="pivot">軸</param>
	/// <returns>None</returns>
	public static void DrawTextureScale(Rect position, Texture2D image, Vector2 scale, Vector2 pivot)	
	{
		DrawTextureScale(position, image, scale, pivot, false, true, 1.0f);
	}
	public static void DrawTextureScale(Rect position, Texture2D image, Vector2 scale, Vector2 pivot, bool isDisable)	
	{
		DrawTextureScale(position, image, scale, pivot, isDisable, true, 1.0f);
	}
	public static void DrawTextureScale(Rect position, Texture2D image, Vector2 scale, Vector2 pivot, bool isDisable, bool isCliping)	
	{
		DrawTextureScale(position, image, scale, pivot, isDisable, isCliping, 1.0f);
	}
	/// <summary>
	/// A scale of zero on either axis skips the matrix change, and the image is drawn at its normal
	/// size. The alpha is applied to a white tint.
	/// </summary>
	public static void DrawTextureScale(Rect position, Texture2D image, Vector2 scale, Vector2 pivot, bool isDisable, bool isCliping, float alpha)	
	{
		Matrix4x4 nowMatrix = GUI.matrix;
		
		if(scale.x != 0 && scale.y != 0)
		{
			ScaleAroundPivot(scale, pivot);
		}
		DrawTexture(position, image, isDisable, ColorHelper.ColorByAlpha(Color.white, alpha), isCliping);
		
		if(scale.x != 0 && scale.y != 0)
		{
			GUI.matrix = nowMatrix;
		}
	}
	/// <summary>
	/// Same as the seven-argument version, but with clipping on and without a disabled flag.
	/// </summary>
	public static void DrawTextureScale(Rect position, Texture2D image, Vector2 scale, Vector2 pivot, float alpha)	
	{
		Matrix4x4 nowMatrix = GUI.matrix;
		
		if(scale.x != 0 && scale.y != 0)
		{
			ScaleAroundPivot(scale, pivot);
		}
		DrawTexture(position, image, alpha);
		
		if(scale.x != 0 && scale.y != 0)
		{
			GUI.matrix = nowMatrix;
		}
	}

	/// <summary>
	/// 塗りつぶし
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="color">カラー</param>
	/// <returns>None</returns>
	public static void FillRect(Rect rect, Color color)
	{
		// Solid fill made by stretching the white texture tinted with color. It needs Init to have
		// loaded that texture first.
		DrawTexture(rect, texWhite, color);
	}
	public static void FillRect(float left, float top, float width, float height, Color color)
	{
		FillRect(new Rect(left, top, width, height), color);
	}

	/// <summary>
	/// 矩形描画
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="color">カラー</param>
	/// <returns>None</returns>
	public static void DrawRect(Rect rect, Color color)
	{
		// Outline one logical unit thick, drawn as four strips: top, left, bottom, right. The
		// corners overlap. On screen the lines are drawSizeRatio pixels thick.
		DrawTexture(new Rect(rect.xMin, rect.yMin, rect.width, 1), texWhite, color);
		DrawTexture(new Rect(rect.xMin, rect.yMin, 1, rect.height), texWhite, color);
		DrawTexture(new Rect(rect.xMin, rect.yMax - 1, rect.width, 1), texWhite, color);
		DrawTexture(new Rect(rect.xMax - 1, rect.yMin, 1, rect.height), texWhite, color);
	}
	public static void DrawRect(float left, float top, float width, float height, Color color)
	{
		DrawRect(new Rect(left, top, width, height), color);
	}

	/// <summary>
	/// 矩形描画(線の太さ変更可)
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="color">カラー</param>
	/// <param name="lineWidth">線の太さ</param>
	/// <returns>None</returns>
	public static void DrawRect(Rect rect, Color color, float lineWidth)
	{
		// Thickness is given in screen pixels: it is multiplied by the scale, truncated, and held
		// at a minimum of 1. A lineWidth of 3 at ratio 1.35 gives 4 pixels.
		lineWidth = (int)(lineWidth * drawSizeRatio);
		if(lineWidth < 1)
		{
			lineWidth = 1;
		}

		// Adding the offset before GetReScaledPoint cancels the offset it subtracts, leaving just
		// lineWidth / drawSizeRatio in logical units: 4 / 1.35 ≈ 2.96.
		Vector2 linePos = GetReScaledPoint(new Vector2((lineWidth + drawOffsetX), (lineWidth + drawOffsetY)));

		// The strips are arranged in a pinwheel: top, right, bottom and left each stop one
		// thickness short at a different corner, so no corner is painted twice.
		DrawTexture(new Rect(rect.xMin, rect.yMin, rect.width - linePos.x, linePos.y), texWhite, color);
		DrawTexture(new Rect(rect.xMax - linePos.x, rect.yMin, linePos.x, rect.height - linePos.y), texWhite, color);
		DrawTexture(new Rect(rect.xMin + linePos.x, rect.yMax - linePos.y, rect.width - linePos.x, linePos.y), texWhite, color);
		DrawTexture(new Rect(rect.xMin, rect.yMin + linePos.y, linePos.x, rect.height - linePos.y), texWhite, color);
	}
	public static void DrawRect(float left, float top, float width, float height, Color color, float lineWidth)
	{
		DrawRect(new Rect(left, top, width, height), color, lineWidth);
	}

	/// <summary>
	/// 矩形描画(テクスチャ枠)
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="texture">テクスチャ</param>
	/// <returns>None</returns>
	public static void DrawRectTexture(Rect rect, Texture2D texture)
	{
		// Uses GUI.DrawTexture directly, so the rect is taken as raw GUI coordinates, with no
		// logical scaling and no group adjustment, unlike DrawRect.
		GUI.DrawTexture(new Rect(rect.xMin, rect.yMin, rect.width, 1), texture);
		GUI.DrawTexture(new Rect(rect.xMin, rect.yMin, 1, rect.height), texture);
		GUI.DrawTexture(new Rect(rect.xMin, rect.yMax - 1, rect.width, 1), texture);
		GUI.DrawTexture(new Rect(rect.xMax - 1, rect.yMin, 1, rect.height), texture);
	}

	/// <summary>
	/// 矩形描画(テクスチャ枠)
	/// </summary>
	/// <param name="left">x位置</param>
	/// <param name="top">y位置</param>
	/// <param name="width">幅</param>
	/// <param name="height">高さ</param>
	/// <param name="texture">テクスチャ</param>
	/// <returns>None</returns>
	public static void DrawRectTexture(float left, float top, float width, float height, Texture2D texture)
	{
		// Same four one-pixel strips as the Rect overload, built from separate edge values and
		// drawn in raw GUI coordinates.
		GUI.DrawTexture(new Rect(left, top, width, 1), texture);
		GUI.DrawTexture(new Rect(left, top, 1, height), texture);
		GUI.DrawTexture(new Rect(left, top + height - 1, width, 1), texture);
		GUI.DrawTexture(new Rect(left + width - 1, top, 1, height), texture);
	}

	/// <summary>
	/// 使用するフォントを設定
	/// </summary>
	/// <param name="font">フォントリソース</param>
	/// <returns>None</returns>
	public static void SetFont(Font font)
	{
		// Replaces the shared font for every later label, size query and text-field style.
		useFont = font;
	}

	/// <summary>
	/// 使用するフォントを取得
	/// </summary>
	/// <returns>フォントリソース</returns>
	public static Font GetFont()
	{
		return useFont;
	}

	/// <summary>
	/// 文字列長を取得する
	/// </summary>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <returns>長さ</returns>
	public static Vector2 GetLabelSize(string text, int fontSize)
	{
		// Measures in screen pixels, because the font size is scaled first. Divide by
		// drawSizeRatio to get logical units. Returns (0, 0) while the current font lists no font
		// names.
		GUIStyle style = new GUIStyle();
		Vector2 size = new Vector2(0, 0);
		if(useFont.fontNames.Length > 0)
		{
			style.font = useFont;
			style.fontSize = (int)(fontSize * drawSizeRatioFont);
			size = style.CalcSize(new GUIContent(text));
		}
		return size;
	}

	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="guiStyle">GUIStyle</param>
	/// <param name="isDisable">無効フラグ</param>
	/// <returns>None</returns>
	public static void Label(Rect rect, string text, GUIStyle guiStyle, bool isDisable)
	{
		// Writes the shared font into the caller's style object, so the change is still there
		// after the call. The disabled state darkens the whole draw through GUI.color, using grey
		// 128,128,128.
		guiStyle.font = useFont;
		Color save = GUI.color;
		if(isDisable)
		{
			GUI.color = ColorHelper.RGBA2Color(128, 128, 128, 255);
		}

		// The rect is treated as local to the innermost group.
		Rect  extPos = GetAbsPositionGUI(rect);

		GUI.Label(extPos, text, guiStyle);
		
		GUI.color = save;
	}

	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <returns>None</returns>
	public static void Label(Vector2 pos, string text, int fontSize, Color textColor)
	{
		// Top-left alignment, so pos is the label's top-left corner.
		Label(pos, text, fontSize, textColor, TextAlign.Default);
	}

	/// <summary>
	/// Packed alignment flags: the low four bits choose the horizontal alignment and the next four
	/// choose the vertical one. Center is 0x33 and Default is 0x11.
	/// </summary>
	public enum TextAlign
	{
		Left	= 1,
		Right	= 2,
		HCenter	= 3,
		HMask	= 0x0f,

		Top		= 1<<4,
		Bottom	= 2<<4,
		VCenter	= 3<<4,
		VMask	= 0xf<<4,

		Center = HCenter|VCenter,
		Default = Left|Top,
	}

	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <param name="align">文字寄せ</param>
	/// <returns>None</returns>
	public static void Label(Vector2 pos, string text, int fontSize, Color textColor, TextAlign align)
	{
		// The anchor is converted to GUI pixels first, and the text is measured at the scaled font
		// size, so alignment offsets are in screen pixels.
		pos = GetAbsPositionGUI(pos);
		GUIStyle style = new GUIStyle();
		style.font = useFont;
		style.fontSize = (int)(fontSize * drawSizeRatioFont);
		style.normal.textColor = textColor;
		Vector2 size = style.CalcSize(new GUIContent(text));

		float x = pos.x;
		float y = pos.y;
		// Right puts pos at the right edge: text 120 pixels wide anchored at x=500 starts at 380.
		// Left leaves x unchanged.
		if((align & TextAlign.HMask) == TextAlign.Right){
			x = pos.x - size.x;
		}
		else if((align & TextAlign.HMask) == TextAlign.HCenter){
			x = pos.x - size.x/2;
		}

		// Bottom puts pos at the baseline box's bottom edge. VCenter moves it up by half the
		// measured height.
		if((align & TextAlign.VMask) == TextAlign.Bottom){
			y = pos.y - size.y;
		}
		else if((align & TextAlign.VMask) == TextAlign.VCenter){
			y = pos.y - size.y/2;
		}

		// The label rect is exactly the measured size, so text is not wrapped.
		GUI.Label(new Rect(x, y, size.x, size.y), text, style);
	}

	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <param name="shadowColor">影色</param>
	/// <param name="isDisable">無効フラグ</param>
	/// <returns>None</returns>
	public static void LabelShadow(Vector2 pos, string text, int fontSize, Color textColor, Color shadowColor, bool isDisable = false){

		// The shadow is offset by one screen pixel, not one logical unit, so it stays one pixel at
		// any scale.
		pos = GetAbsPositionGUI(pos);
		GUIStyle style = new GUIStyle();
		style.font = useFont;
		style.fontSize = (int)(fontSize * drawSizeRatioFont);
		Vector2 size = style.CalcSize(new GUIContent(text));

		// グレーにする
		Color save = GUI.color;
		if(isDisable)
		{
			GUI.color = ColorHelper.RGBA2Color(128, 128, 128, 255);
		}

		style.normal.textColor = shadowColor;
		// The shadow is drawn first so that the main text draws over it.
		GUI.Label(new Rect(pos.x+1, pos.y+1, size.x, size.y), text, style);

		style.normal.textColor = textColor;
		GUI.Label(new Rect(pos.x, pos.y, size.x, size.y), text, style);
		GUI.color = save;
	}

	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <param name="isDisable">無効フラグ</param>
	/// <returns>None</returns>
	public static void LabelBold(Vector2 pos, string text, int fontSize, Color textColor, bool isDisable = false){
		
		// Thickens glyphs by drawing the same text twice, one screen pixel apart horizontally.
		pos = GetAbsPositionGUI(pos);
		GUIStyle style = new GUIStyle();
		style.font = useFont;
		style.fontSize = (int)(fontSize * drawSizeRatioFont);
		style.normal.textColor = textColor;
		Vector2 size = style.CalcSize(new GUIContent(text));
		
		// グレーにする
		Color save = GUI.color;
		if(isDisable)
		{
			GUI.color = ColorHelper.RGBA2Color(128, 128, 128, 255);
		}
		
		GUI.Label(new Rect(pos.x, pos.y, size.x, size.y), text, style);
		GUI.Label(new Rect(pos.x+1, pos.y, size.x, size.y), text, style);
		
		GUI.color = save;
	}
	
	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <param name="shadowColor">影色</param>
	/// <param name="isDisable">無効フラグ</param>
	/// <returns>None</returns>
	public static void LabelBoldShadow(Vector2 pos, string text, int fontSize, Color textColor, Color shadowColor, bool isDisable = false){
		
		// Bold plus shadow: two shadow copies at +1 down, then two text copies one pixel apart.
		// Each layer gets the same horizontal doubling.
		pos = GetAbsPositionGUI(pos);
		GUIStyle style = new GUIStyle();
		style.font = useFont;
		style.fontSize = (int)(fontSize * drawSizeRatioFont);
		Vector2 size = style.CalcSize(new GUIContent(text));
		
		// グレーにする
		Color save = GUI.color;
		if(isDisable)
		{
			GUI.color = ColorHelper.RGBA2Color(128, 128, 128, 255);
		}
		
		style.normal.textColor = shadowColor;
		GUI.Label(new Rect(pos.x+2, pos.y+1, size.x, size.y), text, style);
		GUI.Label(new Rect(pos.x+1, pos.y+1, size.x, size.y), text, style);
		
		style.normal.textColor = textColor;
		GUI.Label(new Rect(pos.x+1, pos.y, size.x, size.y), text, style);
		GUI.Label(new Rect(pos.x, pos.y, size.x, size.y), text, style);
		GUI.color = save;
	}

	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <param name="outlineColor">線色</param>
	/// <param name="align">文字寄せ</param>
	/// <param name="isTwo">２重線描画</param>
	/// <param name="isDisable">無効フラグ</param>
	/// <returns>None</returns>
	public static void LabelOutline(Vector2 pos, string text, int fontSize, Color textColor, Color outlineColor, TextAlign align, bool isTwo = false, bool isDisable = false)
	{
		// Measures the text once and aligns it the same way as the aligned Label. Every copy drawn
		// below reuses the same x, y and size.
		pos = GetAbsPositionGUI(pos);
		GUIStyle style = new GUIStyle();
		style.font = useFont;
		style.fontSize = (int)(fontSize * drawSizeRatioFont);
		Vector2 size = style.CalcSize(new GUIContent(text));

		float x = pos.x;
		float y = pos.y;
		if((align & TextAlign.HMask) == TextAlign.Right){
			x = pos.x - size.x;
		}
		else if((align & TextAlign.HMask) == TextAlign.HCenter){
			x = pos.x - size.x/2;
		}
		
		if((align & TextAlign.VMask) == TextAlign.Bottom){
			y = pos.y - size.y;
		}
		else if((align & TextAlign.VMask) == TextAlign.VCenter){
			y = pos.y - size.y/2;
		}

		// グレーにする
		Color save = GUI.color;
		if(isDisable)
		{
			GUI.color = ColorHelper.RGBA2Color(128, 128, 128, 255);
		}

		// 縁取り描画設定
		style.normal.textColor = outlineColor;
		
		// ２重ならば先に４辺描画
		if(isTwo)
		{
			// With isTwo, the 16 positions on the border of a 5x5 square around the text get the
			// outline colour first, giving a 2-pixel outline under the 1-pixel ring.
			GUI.Label(new Rect(x-2, y-2, size.x, size.y), text, style);	// \
			GUI.Label(new Rect(x-1, y-2, size.x, size.y), text, style);	
			GUI.Label(new Rect(x, y-2, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+1, y-2, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+2, y-2, size.x, size.y), text, style);	
			
			GUI.Label(new Rect(x-2, y-1, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+2, y-1, size.x, size.y), text, style);
			
			GUI.Label(new Rect(x-2, y, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+2, y, size.x, size.y), text, style);
			
			GUI.Label(new Rect(x-2, y+1, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+2, y+1, size.x, size.y), text, style);
			
			GUI.Label(new Rect(x-2, y+2, size.x, size.y), text, style);		
			GUI.Label(new Rect(x-1, y+2, size.x, size.y), text, style);	
			GUI.Label(new Rect(x, y+2, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+1, y+2, size.x, size.y), text, style);	
			GUI.Label(new Rect(x+2, y+2, size.x, size.y), text, style);
		}
		
		// The eight neighbours at a distance of one pixel form the inner ring of the outline. The
		// centre is left for the text colour.
		GUI.Label(new Rect(x-1, y-1, size.x, size.y), text, style);
		GUI.Label(new Rect(x, y-1, size.x, size.y), text, style);	
		GUI.Label(new Rect(x+1, y-1, size.x, size.y), text, style);	
		
		GUI.Label(new Rect(x-1, y, size.x, size.y), text, style);	
		GUI.Label(new Rect(x+1, y, size.x, size.y), text, style);	
		
		GUI.Label(new Rect(x-1, y+1, size.x, size.y), text, style);	
		GUI.Label(new Rect(x, y+1, size.x, size.y), text, style);	
		GUI.Label(new Rect(x+1, y+1, size.x, size.y), text, style);	
		
		// 縁取りの中を描画
		style.normal.textColor = textColor;
		// Text colour drawn last at the centre, over every outline copy. A total of 9 labels are
		// drawn, or 25 with isTwo.
		GUI.Label(new Rect(x, y, size.x, size.y), text, style);
		
		GUI.color = save;
	}
	
	/// <summary>
	/// ラベル
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="text">文字列</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="textColor">テキストカラー</param>
	/// <param name="outlineColor">線色</param>
	/// <returns>None</returns>
	public static void LabelOutline(Vector2 pos, string text, int fontSize, Color textColor, Color outlineColor)
	{
		// Top-left aligned, single-ring outline, enabled.
		LabelOutline(pos, text, fontSize, textColor, outlineColor, TextAlign.Default);
	}
	
	/// <summary>
	/// テクスチャを使用した直線描画
	/// </summary>
	/// <param name="_from">from座標</param>
	/// <param name="_to">to座標</param>
	/// <param name="image">テクスチャ</param>
	/// <returns>None</returns>
	public static void DrawLineTexture(Vector2 _from, Vector2 _to, Texture2D image)
	{
		// The texture is laid out as a strip one texture-width wide, centred on _from.x and
		// reaching up from _from by the distance to _to. The strip is then drawn rotated about
		// _from by the angle computed below, and the matrix is restored after the draw.
		Matrix4x4 nowMatrix = GUI.matrix;
		// ラインの角度を求める
		float angle = MathHelper.GetPositionDegree(_from, _to) + 90;
		Vector2 pivot = new Vector2(_from.x, _from.y);

		// ラインを角度に合わせて回転させる
		RotateAroundPivot(angle, pivot);

		// 長さを取る
		Vector2 tovec = _to - _from;
		float tolong = tovec.magnitude;

		// 描画
		DrawTexture(new Rect(_from.x - TextureHelper.GetTextureWidth(image) / 2, _from.y - tolong, TextureHelper.GetTextureWidth(image), tolong), image);

		GUI.matrix = nowMatrix;
    }


    /// <summary>
    /// ボタンにタッチしているIDを画面に表示する
    /// </summary>
    /// <param name="x">x座標</param>
    /// <param name="y">y座標</param>
    /// <returns>None</returns>
    public static void DrawTouchDownButtonId(float x, float y)
    {
        // Prints the current touch-down id at a logical position in white at size 20. It shows -1
        // when no touch is held.
        GUIHelper.Label(new Vector2(x, y), "" + touchDownButtonId, 20, Color.white);
    }

    /// <summary>
    /// ボタン記録リストを削除する
    /// </summary>
    /// <returns>None</returns>
    public static void ClearButtonInfo()
    {
        // Empties the registration list without resetting the id counter. Only BeginButton does
        // both.
        buttonInfoList.Clear();
    }

	/// <summary>
	/// ボタン記録リストを描画する
	/// </summary>
	/// <returns>None</returns>
	public static void DrawButtonInfo()
	{
		// Overlays each registered button's rect in translucent yellow (alpha 0x40). The rects are
		// absolute screen rects, so they line up correctly only when no group is open.
		foreach(ButtonInfo info in buttonInfoList)
		{
			// 描画
			GUIHelper.FillRect(info.rect, ColorHelper.RGBA2Color(0xFF, 0xFF, 0x00, 0x40));
		}
	}

	/// <summary>
	/// ボタンの開始
	/// ボタンが押された情報を消してよい時に呼ぶ
	/// </summary>
	/// <returns>None</returns>
	public static void BeginButton()
	{
		// 記録リストを削除する
		buttonInfoList.Clear();
		
		// ボタンIDをリセットする
		newButtonId = 1000;//IOS追加1000は誤押し防止　一度画像離して座標を取りに行ってるところのインデックスが他と同じでバグる

		// ボタンのためのフレームを繰り上げる
		hoverPreFrameButtonId = hoverNowFrameButtonId;
		// Called at the start of a frame's buttons: it empties the list, restarts ids at 1000 and
		// rolls hover into the previous-frame slot. Skipping it lets ids keep growing, so they no
		// longer match touchDownButtonId from the earlier frame.
		hoverNowFrameButtonId = BUTTON_ID_NULL;
	}

	/// <summary>
	/// ボタンの終了
	/// ボタンが押された情報を消してよい時に呼ぶ
	/// </summary>
	/// <returns>None</returns>
	public static void EndButton()
	{
		// ボタンのためのフレームを繰り上げる
		touchDownPreFrameButtonId = touchDownButtonId;

		// マウス（指）が離れたらタッチ終了
		if(InputWrapper.GetMouseButtonUp())
		{
			// Called after the frame's buttons. The touch id is copied before it is cleared, so a
			// button released in this frame still sees itself as pressed in the previous frame
			// during the next one.
			touchDownButtonId = BUTTON_ID_NULL;
		}
	}

	/// <summary>
	/// すべてのボタンを無効にする
	/// </summary>
	/// <returns>None</returns>
	public static void SetIsAllButtonDisable(bool flag)
	{
		// Persists until called again. While set, texture buttons neither start touches nor fire.
		isAllButtonDisable = flag;
	}

	/// <summary>
	/// 座標群から点が衝突しているか確認
	/// </summary>
	/// <param name="x">x座標</param>
	/// <param name="y">y座標</param>
	/// <returns>None</returns>
	public static bool IsCollisionButtonRectToPoint(float x, float y)
	{
		// Scans from the last registered button backwards and stops at the first rect containing
		// the point. It returns isControl for a hit and false when nothing is hit or the list is
		// empty.
		for(int i = buttonInfoList.Count - 1; i >= 0; i--)
		{
			ButtonInfo info = buttonInfoList[i] as ButtonInfo;
			if(RectHelper.IsCollisionToPoint(info.rect, x, y))
			{
				return isControl;
			}
		}
		return false;
	}

	/// <summary>
	/// ボタンID新規作成
	/// </summary>
	/// <param name="rect">座標</param>
	/// <returns>ボタンID</returns>
	protected static int AddNewButton(Rect position)
	{
		// Registers a rect for this frame and returns its id. Because isAlready is never set,
		// every call appends a new entry with the next number, so two buttons with equal rects
		// still get different ids.
		int id = BUTTON_ID_NULL;

		// 既に座標が存在するか調べる
		bool isAlready = false;
		for(int i = 0; i < buttonInfoList.Count; i++)
		{
			ButtonInfo info = buttonInfoList[i] as ButtonInfo;
			if(info.rect == position)
			{
				id = info.id;
				break;
			}
		}

		// 新しい座標ならば採番する
		if(isAlready == false)
		{
			id = newButtonId++;
			buttonInfoList.Add(new ButtonInfo(position, id));
		}
		return id;
	}

	/// <summary>
	/// デバグ用文字表示
	/// </summary>
	public static void DrawDebug()
	{
		// Lists each registered id and rect, 20 logical units apart vertically, starting at the
		// top.
		for(int i = 0; i < buttonInfoList.Count; i++)
		{
			ButtonInfo info = buttonInfoList[i] as ButtonInfo;
			Label(new Vector2(0f, i * 20f), "" + info.id + ":" + info.rect, 20, Color.white);
		}
	}

	/// <summary>
	/// GUI box
	/// </summary>
	/// <param name="position">座標</param>
	/// <method name="text">文字列</param>
	/// <returns>None</returns>
	public static void Box(Rect position, string text)
	{
		// Plain GUI box at the converted position. No input is tracked.
		GUI.Box(GetAbsPositionGUI(position), text);
	}

	/// <summary>
	/// ボタン(テクスチャのみのGUIボタン)
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="image">画像リソース</param>
	/// <returns>押されたかどうか</returns>
	public static bool ButtonWithTexture(Rect position, Texture2D image)
	{
		// Returns GUI.Button's own click result. Unlike the other buttons, it does not go through
		// the touch-id tracking.
		return GUI.Button(GetAbsPositionGUI(position), image);
	}

	/// <summary>
	/// ボタン(シンプル版)
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="text">テキスト</param>
	/// <param name="image">画像リソース</param>
	/// <param name="imageMargin">余白</param>
	/// <returns>押されたかどうか</returns>
	public static bool Button(Rect position, string text, Texture2D image = null, float imageMargin = 0)
	{
		// Text button with its own press logic: it fires on a release over the button whose id
		// received the touch. GUI.Button's own return value is ignored, and so are
		// isAllButtonDisable and the rect check.
		bool isPush = false;
		Rect absPos = GetAbsPosition(position);
		int btnId = AddNewButton(absPos);
		float mousePositionX = InputWrapper.GetMousePositionX();
		float mousePositionY = InputWrapper.GetMousePositionY();

		// The release is checked before this frame's touch-down, so a down and an up in the same
		// frame cannot be paired on the same pass. Clearing the button-up flag stops later buttons
		// from also consuming this release.
		if(InputWrapper.GetMouseButtonUpForButton() && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && touchDownButtonId == btnId && InputWrapper.CanButtonPush())
		{
			// ボタンのイベントを消化したとみなす
			InputWrapper.SetMouseButtonUpForButton(false);
			
			touchDownButtonId = BUTTON_ID_NULL;
			isPush = isControl;
		}
		// 押された
		if(InputWrapper.GetMouseButtonDown() && !BtnEffectManager.IsEffect() && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			// 範囲内のボタンを採番
			touchDownButtonId = btnId;
		}
		
		// ボタン描画　もしくは　テクスチャボタン描画
		GUI.Button(GetAbsPositionGUI(position), text);
		
		// The image is drawn over the GUI button, inset by imageMargin on each side.
		if(image != null)
		{
			// 画像
			DrawTexture(RectHelper.GetMarginRect(position, imageMargin), image);
		}
		
		// エフェクト中はタッチしない仕様
		if(ScreenEffectManager.IsEffect())
		{
			// While a screen effect runs, the press is swallowed. The touch id was still cleared
			// above, so the release is lost and is not replayed.
			isPush = false;
		}
		
		return isPush;
	}

	/// <summary>
	/// ボタン(テクスチャボタン版)
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="imageOff">ボタンOff画像リソース(必須項目)</param>
	/// <param name="imageOn">ボタンOn画像リソース(押した時に表示される)</param>
	/// <param name="imageHover">ボタンホバー画像リソース(ホバーした時に表示される)</param>
	/// <param name="isDisable">無効かどうか</param>
	/// <param name="isHoverPileup">ホバーを上書きするかどうか</param>
	/// <param name="buttonEffectType">ボタンが押された時のアクションタイプ</param>
	/// <param name="rolloverAlpha">ホバー画像のアルファ値</param>
	/// <param name="color">カラー</param>
	/// <param name="isLongDown">長押しされた</param>
	/// <returns>押されたかどうか</returns>
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup, ButtonEffectType buttonEffectType, float rolloverAlpha, Color color, out bool isLongDown)
	{
		// Full texture button. It registers its rect, resolves release, long press and touch-down
		// against the shared ids, then picks which image to draw. With all three images null, it
		// becomes an invisible hit area with no effect.
		bool isPush = false;	// 押された
		isLongDown = false;

		// 画像すべてがなければ無効にする
		if(imageOff == null &&
		   imageOn == null &&
		   imageHover == null)
		{
			buttonEffectType = ButtonEffectType.None;
		}

		Rect absPos = GetAbsPosition(position);
		int btnId = AddNewButton(absPos);

		// 入力装置のマウスポインタの位置を取得する
		float mousePositionX = InputWrapper.GetMousePositionX();
		float mousePositionY = InputWrapper.GetMousePositionY();

		// 押された
		if(InputWrapper.GetMouseButtonUpForButton() && !isAllButtonDisable && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && touchDownButtonRect == absPos && touchDownButtonId == btnId && InputWrapper.CanButtonPush() && !isDisable)
		{
			// ボタンのイベントを消化したとみなす
			InputWrapper.SetMouseButtonUpForButton(false);

			if(BtnEffectManager.IsInit() && buttonEffectType == ButtonEffectType.Wait)
			{
				// ボタン演出ありで、ウエイトがある場合はエフェクト後にタッチ処理をする
				
				// ボタンエフェクト開始
				BtnEffectManager.Start(GetAbsPositionBtnEffect(position), imageOff, imageOn);	// BtnEffect描画

				touchDownButtonId = BUTTON_ID_NULL;
				// Wait defers the result: the id and rect are kept until
				// BtnEffectManager.IsEffectFinish, and that later frame returns true.
				pushDownButtonId = btnId;
				pushDownButtonRect = absPos;
			}
			else if(BtnEffectManager.IsInit() && buttonEffectType == ButtonEffectType.Fast)
			{
				// ボタン演出ありで、ウエイトがない場合は即座にタッチ演出処理
				
				// ボタンエフェクト開始
				BtnEffectManager.Start(GetAbsPositionBtnEffect(position), imageOff, imageOn);	// BtnEffect描画

				touchDownButtonId = BUTTON_ID_NULL;
				isPush = isControl;
			}
			else
			{
				// ボタン演出無しの場合はすぐにタッチ処理をする
				touchDownButtonId = BUTTON_ID_NULL;
				// Also covers Wait or Fast when BtnEffectManager is not initialised, so a press is
				// never lost just because the effect system is absent.
				isPush = isControl;
			}
		}
		
		// 長押し
		if(InputWrapper.GetMouseButtonLongDown() && !isAllButtonDisable && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && touchDownButtonRect == absPos && touchDownButtonId == btnId && InputWrapper.CanButtonPush() && !isDisable)
		{
			touchDownButtonId = BUTTON_ID_NULL;
			isLongDown = true;
		}

		// 押された
		if(InputWrapper.GetMouseButtonDown())
		{
			// ボタンエフェクト時は前のタッチダウン情報が消えてはいけない
			if(!BtnEffectManager.IsEffect() || buttonEffectType != ButtonEffectType.Wait)
			{
				// 範囲内のボタンを採番
				if(!isAllButtonDisable && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && !isDisable)
				{
					touchDownButtonId = btnId;
					touchDownButtonRect = absPos;
				}
			}
		}

		// BtnEffectが終わったら「押された」にする
		if((pushDownButtonId == btnId) && BtnEffectManager.IsEffectFinish())
		{
			pushDownButtonId = BUTTON_ID_NULL;

			// ボタン範囲が同じならば
			if(pushDownButtonRect == absPos)
			{
				isPush = isControl;
			}
		}

		// ホバーされた
		bool isHover = false;
		// Hover requires the pointer inside in this frame and the same id hovered in the previous
		// frame. The touch check below then also requires this button to be the one being touched,
		// so hover effectively means held over the button.
		if(RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			isHover = true;
		}

		// ホバー情報を記録する
		if(isHover)
		{
			// Recorded even when hover is rejected below, so the next frame can confirm it.
			hoverNowFrameButtonId = btnId;
		
			// 前のフレームでホバーしていないならばホバーしていない
			if(hoverPreFrameButtonId != btnId)
			{
				isHover = false;
			}
		}
		
		// ボタン押下中のIDとボタンのIDが違うならば
		if(touchDownButtonId != btnId)
		{
			// ホバーしていないとみなす
			isHover = false;
		}

		// 描画
		{
			// 通常
			Texture2D useImage = imageOff;

			// 無効化されえていないならば
			if(!isDisable)
			{
				// ボタンの上に他のボタンがあるときはホバー処理をしないが、その場合は必ず表示する
				if(!isHoverPileup)
				{
					// 画像があるならば切り替える
					if(isHover && imageHover != null)
					{
						useImage = imageHover;
					}
				}

				// ボタンが押下中ならば
				if(btnId == touchDownPreFrameButtonId && imageOn != null)
				{
					if(buttonEffectType == ButtonEffectType.None)
					{
						// 画像があるならば切り替える
						useImage = imageOn;
					}
				}
			}

			// 画像があったら
			if(useImage != null)
			{
				// ボタンエフェクト中ならば回転角度をつける
				if(BtnEffectManager.IsEffect(GetAbsPositionBtnEffect(position), imageOff, imageOn))
				{
					// Button描画
					DrawTexture(BtnEffectManager.GetButtonPosition(position), useImage, isDisable, color);
				}
				else
				{
					// Button描画
					DrawTexture(position, useImage, isDisable, color);
				}
			}

			// ボタンエフェクト中でなく、ホバー可能ならば上書きする
			if(!BtnEffectManager.IsEffect(GetAbsPositionBtnEffect(position), imageOff, imageOn) && !isDisable && isHoverPileup && isHover && imageHover != null)
			{
				DrawTexture(position, imageHover, rolloverAlpha);
			}
		}
		
		// エフェクト中はタッチしない仕様
		if(ScreenEffectManager.IsEffect())
		{
			isPush = false;
		}
		
		return isPush;
	}
	/// <summary>
	/// The overloads below fill in rolloverAlpha 0.25, a white tint and, unless given, the Wait
	/// effect. They discard the long-press flag except where it is passed through.
	/// </summary>
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup, ButtonEffectType buttonEffectType)
	{
		bool isLongDown = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, isHoverPileup, buttonEffectType, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup)
	{
		bool isLongDown = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, isHoverPileup, ButtonEffectType.Wait, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable)
	{
		bool isLongDown = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, false, ButtonEffectType.Wait, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover)
	{
		bool isLongDown = false;
		return Button(position, imageOff, imageOn, imageHover, false, false, ButtonEffectType.Wait, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn)
	{
		bool isLongDown = false;
		return Button(position, imageOff, imageOn, null, false, false, ButtonEffectType.Wait, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D image, ButtonEffectType buttonEffectType, Color color, out bool isLongDown)
	{
		return Button(position, image, null, null, false, false, buttonEffectType, 0.25f, color, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D image, ButtonEffectType buttonEffectType, Color color)
	{
		bool isLongDown = false;
		return Button(position, image, null, null, false, false, buttonEffectType, 0.25f, color, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D image, ButtonEffectType buttonEffectType)
	{
		bool isLongDown = false;
		return Button(position, image, null, null, false, false, buttonEffectType, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position, Texture2D image)
	{
		bool isLongDown = false;
		return Button(position, image, null, null, false, false, ButtonEffectType.Wait, 0.25f, Color.white, out isLongDown);
	}
	public static bool Button(Rect position)
	{
		bool isLongDown = false;
		// Invisible hit area with no effect, useful for making any region tappable.
		return Button(position, null, null, null, false, false, ButtonEffectType.None, 0.25f, Color.white, out isLongDown);
	}

	/// <summary>
	/// ボタン(テクスチャボタン版 isLongDown不要版)
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="imageOff">ボタンOff画像リソース(必須項目)</param>
	/// <param name="imageOn">ボタンOn画像リソース(押した時に表示される)</param>
	/// <param name="imageHover">ボタンホバー画像リソース(ホバーした時に表示される)</param>
	/// <param name="isDisable">無効かどうか</param>
	/// <param name="isHoverPileup">ホバーを上書きするかどうか</param>
	/// <param name="buttonEffectType">ボタンが押された時のアクションタイプ</param>
	/// <param name="seId">タッチされた時のSE</param>
	/// <param name="color">カラー</param>
	/// <param name="isHover">指が乗ってるか</param>
	/// <returns>押されたかどうか</returns>
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup, ButtonEffectType buttonEffectType, SE.ID seId, Color color, ref bool isHover)
	{
		// Sound-playing texture button. It differs from the long-press version in four ways: a
		// disabled button still takes the touch and plays the MenuDisable sound on release; there
		// is no long-press check; the hover overlay alpha is fixed at 0.25; and hover state is
		// written to the caller's ref parameter.
		bool isPush = false;	// 押された

		// 画像すべてがなければ無効にする
		if(imageOff == null &&
		   imageOn == null &&
		   imageHover == null)
		{
			buttonEffectType = ButtonEffectType.None;
		}
		
		Rect absPos = GetAbsPosition(position);
		int btnId = AddNewButton(absPos);

		// 入力装置のマウスポインタの位置を取得する
		float mousePositionX = InputWrapper.GetMousePositionX();
		float mousePositionY = InputWrapper.GetMousePositionY();

		// 押された
		if(InputWrapper.GetMouseButtonUpForButton() && !isAllButtonDisable && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && touchDownButtonRect == absPos && touchDownButtonId == btnId && InputWrapper.CanButtonPush())
		{
			if(!isDisable)
			{
				// ボタンのイベントを消化したとみなす
				InputWrapper.SetMouseButtonUpForButton(false);

				if(BtnEffectManager.IsInit() && buttonEffectType == ButtonEffectType.Wait)
				{
					// ボタン演出ありで、ウエイトがある場合はエフェクト後にタッチ処理をする
					
					// ボタンエフェクト開始
					BtnEffectManager.Start(GetAbsPositionBtnEffect(position), imageOff, imageOn);	// BtnEffect描画
					
					touchDownButtonId = BUTTON_ID_NULL;
					pushDownButtonId = btnId;
					pushDownButtonRect = absPos;
				}
				else if(BtnEffectManager.IsInit() && buttonEffectType == ButtonEffectType.Fast)
				{
					// ボタン演出ありで、ウエイトがない場合は即座にタッチ演出処理
				
					// ボタンエフェクト開始
					BtnEffectManager.Start(GetAbsPositionBtnEffect(position), imageOff, imageOn);	// BtnEffect描画
				
					touchDownButtonId = BUTTON_ID_NULL;
					isPush = isControl;
				}
				else
				{
					// ボタン演出無しの場合はすぐにタッチ処理をする
					touchDownButtonId = BUTTON_ID_NULL;
					isPush = isControl;
				}

				// SE再生
				SE.Play(seId);
			}
			else
			{
				// 無効なbutton再生
				SE.Play(SE.ID.MenuDisable);
			}
		}

		// 押された
		if(InputWrapper.GetMouseButtonDown())
		{
			// ボタンエフェクト時は前のタッチダウン情報が消えてはいけない
			if(!BtnEffectManager.IsEffect() || buttonEffectType != ButtonEffectType.Wait)
			{
				// 範囲内のボタンを採番
				if(!isAllButtonDisable && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
				{
					touchDownButtonId = btnId;
					touchDownButtonRect = absPos;
				}
			}
		}

		// BtnEffectが終わったら「押された」にする
		if((pushDownButtonId == btnId) && BtnEffectManager.IsEffectFinish())
		{
			pushDownButtonId = BUTTON_ID_NULL;

			// ボタン範囲が同じならば
			if(pushDownButtonRect == absPos)
			{
				isPush = isControl;
			}
		}

		// ホバーされた
		isHover = false;
		if(RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			isHover = true;
		}

		// ホバー情報を記録する
		if(isHover)
		{
			hoverNowFrameButtonId = btnId;
		
			// 前のフレームでホバーしていないならばホバーしていない
			if(hoverPreFrameButtonId != btnId)
			{
				isHover = false;
			}
		}
		
		// ボタン押下中のIDとボタンのIDが違うならば
		if(touchDownButtonId != btnId)
		{
			// ホバーしていないとみなす
			isHover = false;
		}

		// 描画
		{
			// 通常
			Texture2D useImage = imageOff;

			// 無効化されえていないならば
			if(!isDisable)
			{
				// ボタンの上に他のボタンがあるときはホバー処理をしないが、その場合は必ず表示する
				if(!isHoverPileup)
				{
					// 画像があるならば切り替える
					if(isHover && imageHover != null)
					{
						useImage = imageHover;
					}
				}

				// ボタンが押下中ならば
				if(btnId == touchDownPreFrameButtonId && imageOn != null)
				{
					if(buttonEffectType == ButtonEffectType.None)
					{
						// 画像があるならば切り替える
						useImage = imageOn;
					}
				}
			}

			// 画像があったら
			if(useImage != null)
			{
				// ボタンエフェクト中ならば回転角度をつける
				if(BtnEffectManager.IsEffect(GetAbsPositionBtnEffect(position), imageOff, imageOn))
				{
					// Button描画
					DrawTexture(BtnEffectManager.GetButtonPosition(position), useImage, isDisable, color);
				}
				else
				{
					// Button描画
					DrawTexture(position, useImage, isDisable, color);
				}
			}

			// ボタンエフェクト中でなく、ホバー可能ならば上書きする
			if(!BtnEffectManager.IsEffect(GetAbsPositionBtnEffect(position), imageOff, imageOn) && !isDisable)
			{
				if(isHoverPileup)
				{
					if(isHover && imageHover != null)
					{
						// The overlay alpha is fixed at 0.25 here instead of being a parameter.
						DrawTexture(position, imageHover, 0.25f);
					}
				}
			}
		}

		// エフェクト中はタッチしない仕様
		if(ScreenEffectManager.IsEffect())
		{
			isPush = false;
		}
		
		return isPush;
	}
	/// <summary>
	/// The overloads below supply a white tint, the Wait effect and no pileup unless given, and
	/// discard the hover result.
	/// </summary>
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup, ButtonEffectType buttonEffectType, SE.ID seId, Color color)
	{
		bool isHover = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, isHoverPileup, buttonEffectType, seId, color, ref isHover);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup, ButtonEffectType buttonEffectType, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, isHoverPileup, buttonEffectType, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, bool isHoverPileup, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, isHoverPileup, ButtonEffectType.Wait, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, bool isDisable, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, imageOff, imageOn, imageHover, isDisable, false, ButtonEffectType.Wait, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, Texture2D imageHover, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, imageOff, imageOn, imageHover, false, false, ButtonEffectType.Wait, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, Texture2D imageOff, Texture2D imageOn, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, imageOff, imageOn, null, false, false, ButtonEffectType.Wait, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, Texture2D image, SE.ID seId, Color color)
	{
		bool isHover = false;
		return Button(position, image, null, null, false, false, ButtonEffectType.Wait, seId, color, ref isHover);
	}
	public static bool Button(Rect position, Texture2D image, ButtonEffectType buttonEffectType, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, image, null, null, false, false, buttonEffectType, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, Texture2D image, SE.ID seId)
	{
		bool isHover = false;
		return Button(position, image, null, null, false, false, ButtonEffectType.Wait, seId, Color.white, ref isHover);
	}
	public static bool Button(Rect position, SE.ID seId)
	{
		bool isHover = false;
		// Invisible hit area that plays the given sound on release.
		return Button(position, null, null, null, false, false, ButtonEffectType.None, seId, Color.white, ref isHover);
	}






	/// <summary>
	/// ボタン(カラーのみ)
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="color">色</param>
	/// <returns>押されたかどうか</returns>
	public static bool Button(Rect position, Color color)
	{
		// Builds a one-pixel texture of the colour on every call and destroys it after the button
		// is drawn. No texture outlives the call.
		Texture2D image = TextureHelper.CreateColorTexture(color);

		bool isHover = false;
		// SE.ID.Null is passed as the release sound, and the effect is None, so the press is
		// reported in the same frame.
		bool isPush = Button(position, image, null, null, false, false, ButtonEffectType.None, SE.ID.Null, Color.white, ref isHover);

		Object.Destroy(image);

		return isPush;
	}

	/// <summary>
	/// ボタン文字列カラー指定版
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="text">テキスト</param>
	/// <param name="colorBack">color</param>
	/// <param name="colorText">colorText</param>
	/// <returns>押されたかどうか</returns>
	public static bool Button(Rect position, string text, Color colorBack, Color colorText, int fontSize, float lineWidth = 3)
	{
		// Coloured text button. Its press logic matches the simple text button: there is no rect
		// comparison and no global disable. Its look is built per call from two 1x1 textures that
		// are destroyed after drawing.
		bool isPush = false;
		Rect absPos = GetAbsPosition(position);
		int btnId = AddNewButton(absPos);
		float mousePositionX = InputWrapper.GetMousePositionX();
		float mousePositionY = InputWrapper.GetMousePositionY();
		
		// 離された
		if(InputWrapper.GetMouseButtonUpForButton() && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && touchDownButtonId == btnId && InputWrapper.CanButtonPush())
		{
			// ボタンのイベントを消化したとみなす
			InputWrapper.SetMouseButtonUpForButton(false);
			
			touchDownButtonId = BUTTON_ID_NULL;
			isPush = isControl;
		}
		
		// 押された
		if(InputWrapper.GetMouseButtonDown() && !BtnEffectManager.IsEffect() && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			// 範囲内のボタンを採番
			touchDownButtonId = btnId;
		}
		
		// ホバーされた
		bool isHover = false;
		// Hover uses the same two checks as the texture buttons: the same id hovered in the
		// previous frame, and this button currently touched.
		if(RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			isHover = true;
		}
		
		// ホバー情報を記録する
		if(isHover)
		{
			hoverNowFrameButtonId = btnId;
			
			// 前のフレームでホバーしていないならばホバーしていない
			if(hoverPreFrameButtonId != btnId)
			{
				isHover = false;
			}
		}
		
		// ボタン押下中のIDとボタンのIDが違うならば
		if(touchDownButtonId != btnId)
		{
			// ホバーしていないとみなす
			isHover = false;
		}
		
		// 通常ボタン色
		Texture2D buttonBack = new Texture2D(1, 1);
		buttonBack.SetPixel(0, 0, colorBack);
		buttonBack.Apply();
		
		Texture2D buttonPressed = new Texture2D(1, 1);
		// The pressed colour is halfway between the background and opaque white. For example,
		// (0.2, 0.4, 0.6, 1) becomes (0.6, 0.7, 0.8, 1).
		buttonPressed.SetPixel(0, 0, Color.Lerp(colorBack, new Color(1, 1, 1, 1), 0.5f));
		buttonPressed.Apply();
		
		// スタイル設定
		GUIStyle style = new GUIStyle("Button");
		style.font = useFont;
		style.fontSize = (int)(fontSize * drawSizeRatioFont);
		style.normal.textColor = colorText;
		style.normal.background = buttonBack;
		
		// ホバーされたら色を変える
		if(isHover)
		{
			style.hover.textColor = new Color(1, 1, 1, 1);
		}
		else
		{
			style.hover.textColor = colorText;
		}
		style.hover.background = buttonBack;
		
		style.active.textColor = colorText;
		
		// ボタンを押下していたら色を変える
		if(isHover)
		{
			style.active.background = buttonPressed;
		}
		else
		{
			style.active.background = buttonBack;
		}
		
		// GUI.Button only draws here. Its return value is not used for the press result.
		GUI.Button(GetAbsPositionGUI(position), text, style);
		
		// Both textures are destroyed after GUI.Button, within this same call.
		Object.Destroy(buttonBack);
		Object.Destroy(buttonPressed);

		// Draws a black border on top. The default thickness of 3 means screen pixels, as DrawRect
		// scales and then truncates it.
		DrawRect(position, Color.black, lineWidth);
		
		// エフェクト中はタッチしない仕様
		if(ScreenEffectManager.IsEffect())
		{
			isPush = false;
		}
		
		return isPush;
	}
	public static bool Button(Rect position, string text, Color colorBack, Color colorText)
	{
		return Button(position, text, colorBack, colorText, 30, 3);
	}

	/// <summary>
	/// 矩形ゲージ描画
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="now">今</param>
	/// <param name="max">最大</param>
	/// <param name="backColor">裏色</param>
	/// <param name="lineColor">線色</param>
	/// <param name="gaugeColor">ゲージ色</param>
	/// <returns>None</returns>
	public static void DrawRectGauge(Rect rect, float now, float max, Color backColor, Color lineColor, Color gaugeColor)
	{
		// Background, then a one-logical-unit border, then the fill, inset by one unit on every
		// side.
		FillRect(rect, backColor);
		DrawRect(rect, lineColor, 1);

		// now is clamped to the range 0 to max, so negative or overflowing values draw an empty or
		// full bar.
		if(now < 0) now = 0;
		if(now > max) now = max;

		// A max of 0 draws the bar full. Otherwise the width is proportional: a 102-wide rect with
		// 30 of 60 gives (102 - 2) × 0.5 = 50.
		float gaugeWidth = (max == 0) ? rect.width - 2 : (rect.width - 2) * now / max;
		gaugeWidth = (gaugeWidth > rect.width - 2) ? rect.width - 2 : gaugeWidth;
		float gaugeHeight = rect.height - 2;
		float gaugeX = rect.x + 1;
		float gaugeY = rect.y + 1;

		FillRect(gaugeX, gaugeY, gaugeWidth, gaugeHeight, gaugeColor);
	}

	/// <summary>
	/// テクスチャ使用ゲージ描画
	/// </summary>
	/// <param name="rect">座標</param>
	/// <param name="now">今</param>
	/// <param name="max">最大</param>
	/// <param name="image">テクスチャ</param>
	/// <param name="imageCap">テクスチャ(最後に描画するほう・始点を基準位置に)</param>
	/// <param name="isDisable">無効かどうか</param>
	/// <param name="color">カラー</param>
	/// <param name="dirc">ゲージの伸びる方向</param>
	/// <returns>None</returns>
	public static void DrawTextureGauge(Rect rect, float now, float max, Texture2D image, Texture2D imageCap, float scale, bool isDisable, Color color, GaugeDirc dirc = GaugeDirc.Right)
	{
		// Clamps now to the range 0 to max before any sizing, so the fill never goes beyond the
		// rect.
		if(now < 0)
		{
			now = 0;
		}

		if(now > max)
		{
			now = max;
		}
		
		if(dirc == GaugeDirc.Right)
		{
			// 横の長さ
			float gWidth = (max == 0) ? rect.width : rect.width * now / max;
			gWidth = (gWidth > rect.width) ? rect.width : gWidth;
			
			// ゲージ
			DrawTexture(new Rect(rect.x, rect.y, gWidth * scale, rect.height * scale), image, new Rect(0, 0, gWidth, TextureHelper.GetTextureHeight(image)), isDisable, color, true);
			
			// RightCap
			if(imageCap != null)
			{
				// The cap is placed right after the end of the fill, at its own texture size times
				// scale.
				DrawTexture(new Rect(rect.x + gWidth * scale, rect.y, TextureHelper.GetTextureWidth(imageCap) * scale, TextureHelper.GetTextureHeight(imageCap) * scale), imageCap, isDisable, color);
			}
		}
		else if(dirc == GaugeDirc.Up)
		{
			// 縦の長さ
			float gHeight = (max == 0) ? rect.height : rect.height * now / max;
			gHeight = (gHeight > rect.height) ? rect.height : gHeight;
			
			// ゲージ
			DrawTexture(new Rect(rect.x, rect.y + (rect.height - gHeight) * scale, rect.width * scale, gHeight * scale), image, new Rect(0, rect.height - gHeight, TextureHelper.GetTextureWidth(image), gHeight), isDisable, color, true);
			
			// RightCap
			if(imageCap != null)
			{
				// The cap sits directly above the top edge of the fill.
				DrawTexture(new Rect(rect.x, rect.y + (rect.height - gHeight) * scale - TextureHelper.GetTextureHeight(imageCap) * scale, TextureHelper.GetTextureWidth(imageCap) * scale, TextureHelper.GetTextureHeight(imageCap) * scale), imageCap, isDisable, color);
			}
		}
	}
	/// <summary>
	/// The overloads below default to scale 1, growth to the right, a white tint and no cap unless
	/// given.
	/// </summary>
	public static void DrawTextureGauge(Rect rect, float now, float max, Texture2D image, Texture2D imageCap, bool isDisable, Color color)
	{
		DrawTextureGauge(rect, now, max, image, imageCap, 1, isDisable, color, GaugeDirc.Right);
	}
	public static void DrawTextureGauge(Rect rect, float now, float max, Texture2D image, Texture2D imageCap, bool isDisable)
	{
		DrawTextureGauge(rect, now, max, image, imageCap, 1, isDisable, Color.white, GaugeDirc.Right);
	}
	public static void DrawTextureGauge(Rect rect, float now, float max, Texture2D image, Texture2D imageCap)
	{
		DrawTextureGauge(rect, now, max, image, imageCap, 1, false, Color.white, GaugeDirc.Right);
	}
	public static void DrawTextureGauge(Rect rect, float now, float max, Texture2D image, bool isDisable)
	{
		DrawTextureGauge(rect, now, max, image, null, 1, isDisable, Color.white, GaugeDirc.Right);
	}
	public static void DrawTextureGauge(Rect rect, float now, float max, Texture2D image)
	{
		DrawTextureGauge(rect, now, max, image, null, 1, false, Color.white, GaugeDirc.Right);
	}

	/// <summary>
	/// テキストフィールド
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="returnWidth">折り返し幅</param>
	/// <param name="text">テクスチャ文字列</param>
	/// <param name="maxLength">最大文字数[全角=2文字,半角=1文字]</param>
	/// <param name="isSingleLine">1行のみ可能かどうか</param>
	/// <param name="texBack">テクスチャ</param>
	/// <param name="tt">入力変更文字列</param>
	/// <param name="isDisable">無効かどうか</param>
	/// <param name="isPushEnter">Enterが押されたか判定する場合はtrue</param>
	/// <returns>最終入力文字列</returns>
	public static string TextField(Rect position, float returnWidth, string text, int maxLength, bool isSingleLine, Texture2D texBack, TextureText tt, bool isDisable, ref bool isPushEnter, int fieldID = 1)
	{
		// テキストエリアのマージンを設定
		float marginX = TextFieldMarginX;
		// Text field drawn with its own texture text renderer. An editable GUI.TextField appears
		// only while the field counts as hovered. The returned string has been wrapped,
		// length-checked and cut to one line, and it is also pushed into tt.
		float marginY = TextFieldMarginY;
		float areaX = position.width - marginX * 2;
		float areaY = position.height - marginY * 2;
		float areaPosX = position.x + marginX;
		float areaPosY = position.y + marginY;
		
		// A null input is treated as empty. That empty string is also what a length overflow
		// reverts to.
		if(text == null)
		{
			text = "";
		}
		string preText = text;

		// The field registers as a button so it takes part in touch and hover tracking. It never
		// reports a press.
		Rect absPos = GetAbsPosition(position);
		int btnId = AddNewButton(absPos);
		float mousePositionX = InputWrapper.GetMousePositionX();
		float mousePositionY = InputWrapper.GetMousePositionY();
		
		// 離された
		if(InputWrapper.GetMouseButtonUpForButton() && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY) && touchDownButtonId == btnId && InputWrapper.CanButtonPush())
		{
			// ボタンのイベントを消化したとみなす
			InputWrapper.SetMouseButtonUpForButton(false);
			
			touchDownButtonId = BUTTON_ID_NULL;
		}
		
		// 押された
		if(InputWrapper.GetMouseButtonDown() && !BtnEffectManager.IsEffect() && RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			// 範囲内のボタンを採番
			touchDownButtonId = btnId;
		}
		
		// ホバーされた
		bool isHover = false;
		if(RectHelper.IsCollisionToPoint(absPos, mousePositionX, mousePositionY))
		{
			isHover = true;
		}
		
		// ホバー情報を記録する
		if(isHover)
		{
			hoverNowFrameButtonId = btnId;
			
			// 前のフレームでホバーしていないならばホバーしていない
			if(hoverPreFrameButtonId != btnId)
			{
				isHover = false;
			}
		}

		// テキストエリアを描画
		if(texBack != null)
		{
			DrawTexture(position, texBack);
		}

		// The live editor exists only while hovered and enabled. Moving the pointer away switches
		// back to tt's own rendering of the last applied text.
		if(isHover && !isDisable)
		{
			// 最後に入力したフィールドはこのフォントサイズと色を採用
			GUIStyle style = new GUIStyle();
			style.font = useFont;
			style.fontSize = (int)(tt.GetTextSize() * drawSizeRatioFont);
			style.normal.textColor = tt.GetColor();

			// maxLength + 1 lets one character past the limit through. The half-width/full-width
			// count below then rejects it, plays the sound and reverts.
			text = GUI.TextField(GetAbsPositionGUI(new Rect(areaPosX, areaPosY, areaX, areaY)), text, maxLength+1, style);
		}
		else
		{
			// 上のGUI描画と同じ座標で最後に設定したフォント色で文字列を描画
			tt.Draw(areaPosX, areaPosY);
		}

		// Enterが押されたら（改行で分割して２つ以上になるかで判定する）
		isPushEnter = false;
		// A newline anywhere in the text counts as Enter. "abc\n" splits into 2 parts, so
		// isPushEnter becomes true.
		if(text.Split('\n').Length >= 2)
		{
			isPushEnter = true;
		}
	
		// 指定した折り返し幅にして文字列を構成する
		if(returnWidth > 0)
		{
			// Rewraps the text to returnWidth using tt's size. If wrapping changed the text, the
			// overflow sound plays, but the wrapped text is kept.
			string nowText = text;

			text = StringHelper.ConvertStringListToString(TextureText.SplitTextByWidth(text, tt.GetTextSize(), returnWidth));

			if(nowText != text)
			{
				// 文字数オーバーならば効果音
				SE.Play(SE.ID.MenuDisable);
			}
		}

		// 入力制限の判定をする
		char[] charArray = text.ToCharArray();
		int nowLength = 0;
		// Half-width characters count 1 and all others count 2: "abあ" counts 1 + 1 + 2 = 4.
		for(int i = 0; i < charArray.Length; i++)
		{
			// 半角文字ならば１
			if(CharHelper.IsHankaku(charArray[i]))
			{
				nowLength++;
			}
			// その他は２
			else
			{
				nowLength += 2;
			}
		}

		// 文字列長が超えていたら元に戻して効果音
		if(nowLength > maxLength)
		{
			// Reverts to the text as it was on entry, which undoes both the edit and the
			// rewrapping.
			text = preText;

			// 文字数オーバーならば効果音
			SE.Play(SE.ID.MenuDisable);
		}

		// テキストが改行されていたらSingleLineを許さない
		// テキストにはEnter文字が含まれていてはいけない
		if(isSingleLine && text.IndexOf('\n') >= 0)
		{
			// In single-line mode, everything from the first newline on is dropped, so returned
			// text never contains Enter.
			text = text.Substring(0, text.IndexOf('\n'));
		}

		// 編集可能エリアサイズ設定
		tt.SetAreaSize(new Vector2(areaX, areaY));
		// テキストを設定
		tt.SetValue(text);
		// tt gets the final area and text before returning, so its next Draw shows exactly what
		// was returned.
		tt.Apply();
		
		return text;
	}
	public static string TextField(Rect position, string text, int maxLength, bool isSingleLine, Texture2D texBack, TextureText tt, bool isDisable, ref bool isPushEnter, int fieldID = 1)
	{
		return TextField(position, position.width, text, maxLength, isSingleLine, texBack, tt, isDisable, ref isPushEnter, fieldID);
	}
	public static string TextField(Rect position, string text, int maxLength, bool isSingleLine, Texture2D texBack, TextureText tt, ref bool isPushEnter, int fieldID = 1)
	{
		return TextField(position, position.width, text, maxLength, isSingleLine, texBack, tt, false, ref isPushEnter, fieldID);
	}
	public static string TextField(Rect position, string text, int maxLength, bool isSingleLine, Texture2D texBack, TextureText tt, bool isDisable, int fieldID = 1)
	{
		bool isPushEnter = false;
		return TextField(position, position.width, text, maxLength, isSingleLine, texBack, tt, isDisable, ref isPushEnter, fieldID);
	}
	public static string TextField(Rect position, string text, int maxLength, bool isSingleLine, Texture2D texBack, TextureText tt, int fieldID = 1)
	{
		bool isPushEnter = false;
		return TextField(position, position.width, text, maxLength, isSingleLine, texBack, tt, false, ref isPushEnter, fieldID);
	}

	/// <summary>
	/// Builds a 1x1 texture filled with the colour. The caller owns it and must destroy it, as
	/// Button(Rect, Color) does with TextureHelper's version.
	/// </summary>
	public static Texture2D CreateColorTexture(Color color)
	{
		Texture2D _image = new Texture2D(1, 1);
		for (int y = 0; y < _image.height; y++)
		{
			for (int x = 0; x < _image.width; x++) 
			{
				_image.SetPixel(x, y, color);
			}
		}
		_image.Apply();
		return _image;
	}
	/// <summary>
	/// Only the position is converted. The value and range are passed to GUI unchanged.
	/// </summary>
	public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
	{
		return GUI.VerticalScrollbar(GetAbsPositionGUI(position), value, size, topValue, bottomValue);
	}

	/// <summary>
	/// 横にスクロール可能なスライダー
	/// </summary>
	/// <param name="position">座標</param>
	/// <param name="value">基準位置</param>
	/// <param name="leftValue">左の値</param>
	/// <param name="rightValue">右の値</param>
	/// <param name="slider">カーソルスタイル</param>
	/// <param name="thumb">入力値スタイル</param>
	/// <returns>スクロール数値</returns>
	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
	{
		// The slider track is sized to the converted rect, and the thumb becomes a square as tall
		// as the track. These sizes are written into the style objects passed in.
		position = GetAbsPositionGUI(position);

		slider.fixedWidth = position.width;
		slider.fixedHeight = position.height;
		thumb.fixedWidth = position.height;
		thumb.fixedHeight = position.height;
		return GUI.HorizontalSlider(position, value, leftValue, rightValue, slider, thumb);
	}
	/// <summary>
	/// Passes GUI.skin's own slider styles, so the fixed sizes set above stay on the shared skin
	/// after the call.
	/// </summary>
	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
	{
		return HorizontalSlider(position, value, leftValue, rightValue, GUI.skin.horizontalSlider, GUI.skin.horizontalSliderThumb);
	}

}

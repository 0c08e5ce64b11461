/*
 * Plays queued sliding entries, each a texture, a text label or both, one at a time.
 * AddSlideTexture appends an entry; Update advances only the first entry through its waits and
 * slides, timed by Time.time, and removes it once finished so the next can start. Draw shows that
 * first entry while it slides in, rests or slides out. GetSlidePos maps a ratio from -1 to 1 onto
 * a path that starts off one screen edge, reaches posBase at 0 and leaves past the opposite edge.
 * GetInstance hands out a shared instance created on first use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/**
 * <summary>スライドテクスチャ管理クラス</summary>
 */
public class SlideTextureManager
{
	/// <summary>
	/// Direction of travel; LEFT_TO_RIGHT enters from the left edge and leaves past the right, and
	/// the others follow the same pattern.
	/// </summary>
	public enum TYPE
	{
		LEFT_TO_RIGHT = 0,
		RIGHT_TO_LEFT,
		TOP_TO_BOTTOM,
		BOTTOM_TO_TOP,
	};

	private class SlideTexture
	{
		/// <summary>
		/// Phases run in this order, at most one step per Update; Draw shows the entry only in
		/// SLIDE_IN, SLIDE_WAIT and SLIDE_OUT.
		/// </summary>
		public enum MODE
		{
			WAIT = 0,
			START_WAIT,
			SLIDE_IN,
			SLIDE_WAIT,
			SLIDE_OUT,
			END_WAIT,
			END,
		};

		public MODE mode;

		public TYPE type;

		public Texture2D texture;

		public string text;

		public int fontSize;

		/// <summary>
		/// Top-left corner where Draw places the entry, recomputed by Update from posBase, size and
		/// the phase.
		/// </summary>
		public Vector2 pos;

		/// <summary>
		/// Point the entry is centred on while it rests.
		/// </summary>
		public Vector2 posBase;

		public Vector2 size;

		public float startWaitTime;

		public float slideInTime;

		public float slideWaitTime;

		public float slideOutTime;

		public float endWaitTime;

		/// <summary>
		/// Time.time when the current phase began; each phase measures its progress from it.
		/// </summary>
		public float modeStartTime;

		public SlideTexture()
		{
		}

		public void Draw()
		{
			if ( this.texture != null ) {
				GUIHelper.DrawTexture( new Rect( pos.x, pos.y, size.x, size.y ), texture );
			}
			if ( this.text != null ) {
				// Text is centred on the middle of the entry's rectangle, white with a black
				// outline, and is drawn over the texture when both are set.
				GUIHelper.LabelOutline( this.pos + this.size / 2, text, this.fontSize, Color.white, Color.black, GUIHelper.TextAlign.Center, false, false );
			}
		}
	};

	/// <summary>
	/// Created by GetInstance on first call; the constructor is public, so other instances can
	/// still be made.
	/// </summary>
	private static SlideTextureManager mInstance;

	private ArrayList slideTextureList = new ArrayList();

	public SlideTextureManager()
	{
	}

	public static SlideTextureManager GetInstance()
	{
		if ( mInstance == null ) {
			mInstance = new SlideTextureManager();
		}
		return mInstance;
	}

	/// <summary>
	/// Drops every queued entry, including one midway through its animation.
	/// </summary>
	public void Init()
	{
		slideTextureList.Clear();
	}

	/**
	 * <summary>
	 * 登録
	 * @param	type	出現方法
	 * @param	text	表示文字列
	 * @param	fontSize	フォントサイズ
	 * @param	posBase	表示基準座標
	 * @param	startWaitTime	出現前の待ち時間（秒）
	 * @param	slideInTime	出現時間（秒）
	 * @param	slideWaitTime	出現後待機時間（秒）
	 * @param	slideOutTime	終了時間（秒）
	 * @param	endWaitTime	終了後待機時間（秒）
	 * </summary>
	 */
	public void AddSlideTexture( TYPE type, Texture2D texture, String text, int fontSize, Vector2 posBase, float startWaitTime, float slideInTime, float slideWaitTime, float slideOutTime, float endWaitTime )
	{
		// A texture gives the size, but when text is given its label size replaces it, so an entry
		// with both is sized to the text.
		Vector2 size = Vector2.zero;
		if ( texture != null ) {
			size = new Vector2( texture.width, texture.height );
		}
		if ( text != null ) {
			size = GUIHelper.GetLabelSize( text, fontSize );
		}
		AddSlideTexture( type, texture, text, fontSize, posBase, size, startWaitTime, slideInTime, slideWaitTime, slideOutTime, endWaitTime );
	}

	/**
	 * <summary>
	 * 登録
	 * @param	type	出現方法
	 * @param	text	表示文字列
	 * @param	fontSize	フォントサイズ
	 * @param	posBase	表示基準座標
	 * @param	startWaitTime	出現前の待ち時間（秒）
	 * @param	slideInTime	出現時間（秒）
	 * @param	slideWaitTime	出現後待機時間（秒）
	 * @param	slideOutTime	終了時間（秒）
	 * @param	endWaitTime	終了後待機時間（秒）
	 * </summary>
	 */
	public void AddSlideTexture( TYPE type, Texture2D texture, String text, int fontSize, Vector2 posBase, Vector2 size, float startWaitTime, float slideInTime, float slideWaitTime, float slideOutTime, float endWaitTime )
	{
		SlideTexture slideTexture;
		slideTexture = new SlideTexture();
		slideTexture.mode = SlideTexture.MODE.WAIT;
		slideTexture.type = type;
		slideTexture.texture = texture;
		slideTexture.text = text;
		slideTexture.fontSize = fontSize;
		// The entry starts at ratio -1, off screen on its entry side.
		slideTexture.pos = GetSlidePos( type, posBase, size, -1.0f );
		slideTexture.posBase = posBase;
		slideTexture.size = size;
		slideTexture.startWaitTime = startWaitTime;
		slideTexture.slideInTime = slideInTime;
		slideTexture.slideWaitTime = slideWaitTime;
		slideTexture.slideOutTime = slideOutTime;
		slideTexture.endWaitTime = endWaitTime;
		slideTextureList.Add( slideTexture );
	}

	/**
	 * <summary>
	 * 登録数を取得
	 * @return	登録数
	 * </summary>
	 */
	public int GetSlideTextureNum()
	{
		return slideTextureList.Count;
	}

	public void Update()
	{
		ArrayList removeSlideTextureList;
		removeSlideTextureList = new ArrayList();

		if ( slideTextureList.Count <= 0 ) {
		}
		else {
			SlideTexture slideTexture;
			slideTexture = (SlideTexture)slideTextureList[0];
			// Only the first entry animates; the rest wait untouched until it is removed, so
			// entries play in the order they were added.
			if ( slideTexture.mode == SlideTexture.MODE.WAIT ) {
				slideTexture.mode = SlideTexture.MODE.START_WAIT;
				slideTexture.modeStartTime = Time.time;
			}
			else if ( slideTexture.mode == SlideTexture.MODE.START_WAIT ) {
				float modeRatio;
				modeRatio = 1.0f;
				// A phase of zero or negative length gives ratio 1 and ends on its first Update;
				// otherwise ratio is elapsed time over length, so startWaitTime 2 with 0.5 seconds
				// passed gives 0.25.
				if ( slideTexture.startWaitTime > 0.0f ) {
					modeRatio = ( Time.time - slideTexture.modeStartTime ) / slideTexture.startWaitTime;
				}
				if ( modeRatio >= 1.0f ) {
					slideTexture.mode = SlideTexture.MODE.SLIDE_IN;
					// The clock restarts at the Update that detects the end, so time past the end
					// is dropped rather than carried into the next phase.
					slideTexture.modeStartTime = Time.time;
				}

				slideTexture.pos = GetSlidePos( slideTexture.type, slideTexture.posBase, slideTexture.size, -1.0f );
			}
			else if ( slideTexture.mode == SlideTexture.MODE.SLIDE_IN ) {
				float modeRatio;
				modeRatio = 1.0f;
				if ( slideTexture.slideInTime > 0.0f ) {
					modeRatio = ( Time.time - slideTexture.modeStartTime ) / slideTexture.slideInTime;
				}
				if ( modeRatio >= 1.0f ) {
					slideTexture.mode = SlideTexture.MODE.SLIDE_WAIT;
					slideTexture.modeStartTime = Time.time;
				}
				else {
					// Ratio 0 to 1 maps to slide positions -1 to 0, from off screen to posBase; on
					// the Update that ends the phase pos is not updated, and SLIDE_WAIT sets it to
					// posBase next.
					slideTexture.pos = GetSlidePos( slideTexture.type, slideTexture.posBase, slideTexture.size, -1.0f + modeRatio );
				}
			}
			else if ( slideTexture.mode == SlideTexture.MODE.SLIDE_WAIT ) {
				float modeRatio;
				modeRatio = 1.0f;
				if ( slideTexture.slideWaitTime > 0.0f ) {
					modeRatio = ( Time.time - slideTexture.modeStartTime ) / slideTexture.slideWaitTime;
				}
				if ( modeRatio >= 1.0f ) {
					slideTexture.mode = SlideTexture.MODE.SLIDE_OUT;
					slideTexture.modeStartTime = Time.time;
				}

				slideTexture.pos = GetSlidePos( slideTexture.type, slideTexture.posBase, slideTexture.size, 0.0f );
			}
			else if ( slideTexture.mode == SlideTexture.MODE.SLIDE_OUT ) {
				float modeRatio;
				modeRatio = 1.0f;
				if ( slideTexture.slideOutTime > 0.0f ) {
					modeRatio = ( Time.time - slideTexture.modeStartTime ) / slideTexture.slideOutTime;
				}
				if ( modeRatio >= 1.0f ) {
					slideTexture.mode = SlideTexture.MODE.END_WAIT;
					slideTexture.modeStartTime = Time.time;
				}
				else {
					// Ratio is used directly, moving from posBase at 0 to off screen at 1.
					slideTexture.pos = GetSlidePos( slideTexture.type, slideTexture.posBase, slideTexture.size, modeRatio );
				}
			}
			else if ( slideTexture.mode == SlideTexture.MODE.END_WAIT ) {
				float modeRatio;
				modeRatio = 1.0f;
				if ( slideTexture.endWaitTime > 0.0f ) {
					modeRatio = ( Time.time - slideTexture.modeStartTime ) / slideTexture.endWaitTime;
				}
				if ( modeRatio >= 1.0f ) {
					slideTexture.mode = SlideTexture.MODE.END;
					slideTexture.modeStartTime = Time.time;
				}

				slideTexture.pos = GetSlidePos( slideTexture.type, slideTexture.posBase, slideTexture.size, 1.0f );
			}
			else if ( slideTexture.mode == SlideTexture.MODE.END ) {
				// The finished entry is removed on this Update, and the next entry leaves WAIT on
				// the following one.
				removeSlideTextureList.Add( slideTexture );
			}
		}

		while ( removeSlideTextureList.Count > 0 ) {
			SlideTexture slideTexture;
			slideTexture = (SlideTexture)removeSlideTextureList[0];
			removeSlideTextureList.RemoveAt( 0 );
			slideTextureList.Remove( slideTexture );
		}
	}

	public void Draw()
	{
		if ( slideTextureList.Count <= 0 ) {
		}
		else {
			SlideTexture slideTexture;
			slideTexture = (SlideTexture)slideTextureList[0];
			if ( slideTexture.mode == SlideTexture.MODE.SLIDE_IN ||
				slideTexture.mode == SlideTexture.MODE.SLIDE_WAIT ||
				slideTexture.mode == SlideTexture.MODE.SLIDE_OUT ) {
				slideTexture.Draw();
			}
		}
	}
	/// <summary>
	/// Ratio -1 puts the rectangle just off its entry edge, 0 centres it on posBase, 1 puts it just
	/// past the far edge, with linear steps on each side. For LEFT_TO_RIGHT with width 100,
	/// posBase.x 400 and screen width 800: -1 gives X -100, 0 gives 350, 0.5 gives 575, 1 gives
	/// 800.
	/// </summary>
	private Vector2 GetSlidePos( TYPE type, Vector2 posBase, Vector2 size, float ratio )
	{
		Rect screenRect = GUIHelper.GetScreenAreaRect();
		float posX = 0.0f;
		float posY = 0.0f;
		if ( type == TYPE.LEFT_TO_RIGHT ) {
			if ( ratio < 0.0f ) {
				posX = -size.x / 2 + posBase.x + ( posBase.x - -size.x / 2 ) * ratio;
			}
			else {
				posX = -size.x / 2 + posBase.x + ( screenRect.width + size.x / 2 - posBase.x ) * ratio;
			}
			posY = -size.y / 2 + posBase.y;
		}
		else if ( type == TYPE.RIGHT_TO_LEFT ) {
			// Mirrors LEFT_TO_RIGHT: ratio -1 gives X equal to the screen width, and ratio 1 gives
			// X equal to minus the width.
			if ( ratio < 0.0f ) {
				posX = -size.x / 2 + posBase.x - ( screenRect.width + size.x / 2 - posBase.x ) * ratio;
			}
			else {
				posX = -size.x / 2 + posBase.x - ( posBase.x - -size.x / 2 ) * ratio;
			}
			posY = -size.y / 2 + posBase.y;
		}
		else if ( type == TYPE.TOP_TO_BOTTOM ) {
			// The vertical types use the same formulas on Y with the screen height, keeping X
			// centred on posBase.
			posX = -size.x / 2 + posBase.x;
			if ( ratio < 0.0f ) {
				posY = -size.y / 2 + posBase.y + ( posBase.y - -size.y / 2 ) * ratio;
			}
			else {
				posY = -size.y / 2 + posBase.y + ( screenRect.height + size.y / 2 - posBase.y ) * ratio;
			}
		}
		else if ( type == TYPE.BOTTOM_TO_TOP ) {
			posX = -size.x / 2 + posBase.x;
			if ( ratio < 0.0f ) {
				posY = -size.y / 2 + posBase.y - ( screenRect.height + size.y / 2 - posBase.y ) * ratio;
			}
			else {
				posY = -size.y / 2 + posBase.y - ( posBase.y - -size.y / 2 ) * ratio;
			}
		}
		return new Vector2( posX, posY );
	}
}

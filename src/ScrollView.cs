/*
 * Keeps a scroll offset for content whose size subclasses report through GetWholeWidth and
 * GetWholeHeight, and moves it as the mouse drags. Draw polls the mouse buttons, dispatches the
 * virtual OnMouseDown and OnMouseUp, and adds the pointer's movement to viewDrawPosX and
 * viewDrawPosY while a scroll is active. Update applies decaying velocity, clamps the position to
 * the limits from UpdateScrollLimit, and copies it into the integer viewDrawX and viewDrawY that
 * drawing code reads, so a drag shows only after the next Update.
 */
using UnityEngine;

public abstract class ScrollView
{
	public enum SCROLL_TYPE
	{
		NULL = 0,
		MOUSE_ALLSCROLL,
		MOUSE_HSCROLL,
		MOUSE_VSCROLL,
	};

	private SCROLL_TYPE scrollType;
	/// <summary>
	/// True from a press that starts a scroll until the next release.
	/// </summary>
	private bool isScroll;
	/// <summary>
	/// Pointer position at the press or at the last Draw that saw it move; the next movement is
	/// measured from it.
	/// </summary>
	private float mousePosXPrev;
	private float mousePosYPrev;
	/// <summary>
	/// Whole-pixel scroll offset, refreshed only in Update from the fractional position.
	/// </summary>
	private int viewDrawX;
	private float viewDrawPosX;
	private float viewDrawVelX;
	private int viewDrawY;
	private float viewDrawPosY;
	private float viewDrawVelY;
	/// <summary>
	/// When false the axis is not clamped; UpdateScrollLimit sets it from whether the content size
	/// is above zero.
	/// </summary>
	private bool isScrollLimitX;
	private bool isScrollLimitY;
	private float scrollLimitXMin;
	private float scrollLimitXMax;
	private float scrollLimitYMin;
	private float scrollLimitYMax;
	/// <summary>
	/// When true, a press starts a scroll only if it lands inside viewArea.
	/// </summary>
	private bool isViewAreaEnable;
	private Rect viewArea;

	public ScrollView()
	{
		scrollType = SCROLL_TYPE.NULL;
		isScroll = false;
		viewDrawPosX = 0.0f;
		viewDrawVelX = 0.0f;
		viewDrawPosY = 0.0f;
		viewDrawVelY = 0.0f;
		isScrollLimitX = false;
		isScrollLimitY = false;
	}

	public void SetScrollType( SCROLL_TYPE scrollType )
	{
		this.scrollType = scrollType;
	}

	public SCROLL_TYPE GetScrollType()
	{
		return this.scrollType;
	}

	public int GetViewDrawX()
	{
		return this.viewDrawX;
	}

	public int GetViewDrawY()
	{
		return this.viewDrawY;
	}

	public int GetViewAreaX()
	{
		return (int)viewArea.x;
	}

	public int GetViewAreaY()
	{
		return (int)viewArea.y;
	}

	public void SetViewDrawPosX( float x )
	{
		this.viewDrawPosX = x;
	}

	public float GetViewDrawPosX()
	{
		return this.viewDrawPosX;
	}

	public void SetViewDrawPosY( float y )
	{
		this.viewDrawPosY = y;
	}

	public float GetViewDrawPosY()
	{
		return this.viewDrawPosY;
	}

	public void SetViewDrawVelX( float x )
	{
		this.viewDrawVelX = x;
	}

	public float GetViewDrawVelX()
	{
		return this.viewDrawVelX;
	}

	public void SetViewDrawVelY( float y )
	{
		this.viewDrawVelY = y;
	}

	public float GetViewDrawVelY()
	{
		return this.viewDrawVelY;
	}

	private void SetIsScrollLimitX( bool flag )
	{
		this.isScrollLimitX = flag;
	}

	private bool GetIsScrollLimitX()
	{
		return this.isScrollLimitX;
	}

	private void SetIsScrollLimitY( bool flag )
	{
		this.isScrollLimitY = flag;
	}

	private bool GetIsScrollLimitY()
	{
		return this.isScrollLimitY;
	}

	private void SetScrollLimitXMin( float x )
	{
		this.scrollLimitXMin = x;
	}

	private float GetScrollLimitXMin()
	{
		return this.scrollLimitXMin;
	}

	private void SetScrollLimitXMax( float x )
	{
		this.scrollLimitXMax = x;
	}

	private float GetScrollLimitXMax()
	{
		return this.scrollLimitXMax;
	}

	private void SetScrollLimitYMin( float y )
	{
		this.scrollLimitYMin = y;
	}

	private float GetScrollLimitYMin()
	{
		return this.scrollLimitYMin;
	}

	private void SetScrollLimitYMax( float y )
	{
		this.scrollLimitYMax = y;
	}

	private float GetScrollLimitYMax()
	{
		return this.scrollLimitYMax;
	}

	public void SetViewArea( Rect viewArea )
	{
		this.isViewAreaEnable = true;
		this.viewArea = viewArea;
	}

	public void ClearViewArea()
	{
		this.isViewAreaEnable = false;
		this.viewArea = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
	}

	public bool GetIsViewAreaEnable()
	{
		return this.isViewAreaEnable;
	}

	public Rect GetViewArea()
	{
		return this.viewArea;
	}

	public virtual int GetWholeWidth()
	{
		return 0;
	}

	public virtual int GetWholeHeight()
	{
		return 0;
	}

	/// <summary>
	/// Max is 0 and Min is the view size minus the content size, so the offset runs from 0 down to
	/// minus the overflow; view height 200 and content 500 allow Y from -300 to 0. With smaller
	/// content Min exceeds Max and Update's two checks leave the offset at 0. Limits stay as
	/// computed until this is called again.
	/// </summary>
	public void UpdateScrollLimit()
	{
		int wholeWidth;
		wholeWidth = GetWholeWidth();

		int wholeHeight;
		wholeHeight = GetWholeHeight();

		SetIsScrollLimitX( ( wholeWidth > 0 ) );
		SetIsScrollLimitY( ( wholeHeight > 0 ) );

		if ( wholeWidth > 0 ) {
			SetScrollLimitXMax( 0.0f );
			SetScrollLimitXMin( this.viewArea.width - wholeWidth );
		}

		if ( wholeHeight > 0 ) {
			SetScrollLimitYMax( 0.0f );
			SetScrollLimitYMin( this.viewArea.height - wholeHeight );
		}
	}

	public bool IsMouseScroll()
	{
		if ( scrollType == SCROLL_TYPE.MOUSE_ALLSCROLL ) {
			return true;
		}

		if ( scrollType == SCROLL_TYPE.MOUSE_HSCROLL ) {
			return true;
		}

		if ( scrollType == SCROLL_TYPE.MOUSE_VSCROLL ) {
			return true;
		}

		return false;
	}

	public virtual void OnMouseDown()
	{
		float mousePosX;
		mousePosX = InputWrapper.GetMousePositionX();

		float mousePosY;
		mousePosY = InputWrapper.GetMousePositionY();

		// Scrolling starts only in a scroll mode, and with a view area only for presses inside it;
		// the press point becomes the reference so the first drag step does not jump.
		if ( IsMouseScroll() ) {
			if ( isViewAreaEnable ) {
				if ( RectHelper.IsCollisionToPoint( this.viewArea, mousePosX, mousePosY ) ) {
					this.isScroll = true;
					this.mousePosXPrev = mousePosX;
					this.mousePosYPrev = mousePosY;
				}
			}
			else {
				this.isScroll = true;
				this.mousePosXPrev = mousePosX;
				this.mousePosYPrev = mousePosY;
			}
		}
	}

	public virtual void OnMouseUp()
	{
		if ( IsMouseScroll() ) {
			this.isScroll = false;
		}
	}

	/// <summary>
	/// Moves only the fractional offset; viewDrawX and viewDrawY follow at the next Update, which
	/// also clamps it.
	/// </summary>
	public void OnScroll( float x, float y )
	{
		this.viewDrawPosX += x;
		this.viewDrawPosY += y;
	}

	/// <summary>
	/// Velocity shrinks by 10% before it is added, so a velocity of 10 moves 9, then 8.1, and so
	/// on. Dragging writes the position directly and never sets velocity.
	/// </summary>
	public virtual void Update()
	{
		this.viewDrawVelX *= 0.9f;
		this.viewDrawVelY *= 0.9f;

		this.viewDrawPosX += this.viewDrawVelX;
		this.viewDrawPosY += this.viewDrawVelY;

		if ( this.isScrollLimitX ) {
			if ( this.viewDrawPosX < this.scrollLimitXMin ) {
				this.viewDrawPosX = this.scrollLimitXMin;
			}
			if ( this.viewDrawPosX > this.scrollLimitXMax ) {
				this.viewDrawPosX = this.scrollLimitXMax;
			}
		}

		if ( this.isScrollLimitY ) {
			if ( this.viewDrawPosY < this.scrollLimitYMin ) {
				this.viewDrawPosY = this.scrollLimitYMin;
			}
			if ( this.viewDrawPosY > this.scrollLimitYMax ) {
				this.viewDrawPosY = this.scrollLimitYMax;
			}
		}

		// The cast truncates toward zero, so -12.7 becomes -12.
		this.viewDrawX = (int)this.viewDrawPosX;
		this.viewDrawY = (int)this.viewDrawPosY;
	}

	public virtual void Draw()
	{
		// Buttons are polled here, so OnMouseDown and OnMouseUp run only for views whose Draw is
		// called that frame.
		if ( InputWrapper.GetMouseButtonDown() ) {
			OnMouseDown();
		}
		if ( InputWrapper.GetMouseButtonUp() ) {
			OnMouseUp();
		}

		float mousePosX;
		mousePosX = InputWrapper.GetMousePositionX();

		float mousePosY;
		mousePosY = InputWrapper.GetMousePositionY();
		
		// The reference point is updated on every movement, even when not scrolling, so each step
		// adds only the distance moved since the last Draw; the scroll type picks which axes take
		// it.
		if ( mousePosX != this.mousePosXPrev || mousePosY != this.mousePosYPrev ) {
			if ( this.isScroll ) {
				if ( scrollType == SCROLL_TYPE.MOUSE_ALLSCROLL ) {
					OnScroll( mousePosX - this.mousePosXPrev, mousePosY - this.mousePosYPrev );
				}
				else if ( scrollType == SCROLL_TYPE.MOUSE_HSCROLL ) {
					OnScroll( mousePosX - this.mousePosXPrev, 0.0f );
				}
				else if ( scrollType == SCROLL_TYPE.MOUSE_VSCROLL ) {
					OnScroll( 0.0f, mousePosY - this.mousePosYPrev );
				}
			}
			this.mousePosXPrev = mousePosX;
			this.mousePosYPrev = mousePosY;
		}
	}
}

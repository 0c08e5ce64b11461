/*
 * Turns Unity's left mouse button, pointer position and scroll wheel into static per-frame flags,
 * with Y measured from the top of the screen. The static Update resets the one-frame flags and
 * then recomputes press, release, long press, fling direction and leaving the screen. The getters
 * return what the last Update call found, so it should run once per frame before they are read. A
 * press stores its start position and time, and CalcFlingDirc measures the release against them.
 */
using UnityEngine;

public class InputWrapper : MonoBehaviour {

	/// <summary>
	/// Seconds a press must last before Update reports it as a long press.
	/// </summary>
	public const float MouseButtonLongDownTime=0.5f;

	public enum FlingDirc {
		None=0,
		Left=1,
		Right=2,
		Up=3,
		Down=4,
	}

	private static bool		isMouseInScreenPre;
	/// <summary>
	/// The previous and current in-screen results; a change from inside to outside counts as a
	/// release.
	/// </summary>
	private static bool		isMouseInScreenNow;

	private static bool		isMouseButtonDown;
	private static bool		isMouseButtonUp;
	/// <summary>
	/// Set only by a real button release, unlike isMouseButtonUp, which is also set when the
	/// pointer leaves the screen.
	/// </summary>
	private static bool		isMouseButtonUpForButton;
	private static float	lastMouseButtonUpTime;
	private static bool		isMouseButtonLongDown;
	/// <summary>
	/// Armed on press and cleared once the long-press time has passed or on release, so a long
	/// press is reported at most once per press.
	/// </summary>
	private static bool		isMouseButtonLongDownFlag;

	/// <summary>
	/// Distance thresholds are in pixels and velocity thresholds in pixels per second;
	/// Screen.width/3 is integer division.
	/// </summary>
	public static float		FlingDeltaXThreshold	=Screen.width/3;
	public static float		FlingDeltaYThreshold	=Screen.height/3;
	public static float		FlingVelXThreshold		=Screen.width;
	public static float		FlingVelYThreshold		=Screen.height;
	private static FlingDirc	flingDirc				=FlingDirc.None;
	private static Vector2	mouseDownStartPos		=new Vector2(0,0);
	private static float	mouseDownStartTime		=Time.time;

	public static void Update () {
		float	mx=GetMousePositionX();
		float	my=GetMousePositionY();

		// 通常の判定
		flingDirc					=FlingDirc.None;
		isMouseButtonDown			=false;
		isMouseButtonUp				=false;
		isMouseButtonUpForButton	=false;
		isMouseButtonLongDown		=false;
		if (Input.GetMouseButtonDown(0)) {
			mouseDownStartPos	=new Vector2(mx,my);	
			mouseDownStartTime	=Time.time;
			isMouseButtonDown	=true;
			isMouseButtonLongDownFlag	=true;
		} 
		// With a press at t=2.0, the first frame with t>2.5 clears the flag whether or not the
		// button is still held, and sets the long press only if it is.
		if (isMouseButtonLongDownFlag && Time.time-mouseDownStartTime>MouseButtonLongDownTime) {
			isMouseButtonLongDownFlag	=false;
			if (Input.GetMouseButton(0)) {
				isMouseButtonLongDown	=true;
			}
		} 
		if (Input.GetMouseButtonUp(0)) {
			// The fling is measured from the press start to the position in the release frame.
			flingDirc					=CalcFlingDirc(mx, my);
			isMouseButtonUp				=true;
			isMouseButtonUpForButton	=true;
			lastMouseButtonUpTime		=Time.time;
			isMouseButtonLongDownFlag	=false;
		}

		// 画面外判定
		isMouseInScreenPre	=isMouseInScreenNow;
		isMouseInScreenNow	=RectHelper.IsCollisionToPoint(new Rect(0,0,Screen.width,Screen.height), mx, my);
		// Leaving the screen sets isMouseButtonUp, but not isMouseButtonUpForButton, and no fling
		// is computed.
		if (isMouseInScreenPre && !isMouseInScreenNow) {
			isMouseButtonUp		=true;
		}
	}

	/// <summary>
	/// Velocity is checked before distance. With a 900x600 screen, a 200 px rightward drag in 0.1 s
	/// gives 2000 px/s, over 900, so Right. The same drag over 1 s gives 200 px/s, and 200 px is
	/// under 300, so None.
	/// </summary>
	private static FlingDirc CalcFlingDirc(float x, float y) {
		FlingDirc	ret				=FlingDirc.None;

		// Flick判定
		float		deltaX			=x-mouseDownStartPos.x;
		float		deltaY			=y-mouseDownStartPos.y;
		float		deltaAbsX		=Mathf.Abs(deltaX);
		float		deltaAbsY		=Mathf.Abs(deltaY);
		float		deltaTime		=Time.time-mouseDownStartTime;
		// A zero elapsed time gives zero velocity, which avoids dividing by zero and leaves
		// distance alone to decide.
		float		velX			=(deltaTime==0.0f ? 0.0f : deltaX/deltaTime);
		float		velY			=(deltaTime==0.0f ? 0.0f : deltaY/deltaTime);
		float		velAbsX			=Mathf.Abs(velX);
		float		velAbsY			=Mathf.Abs(velY);
		if (velAbsX>FlingVelXThreshold || velAbsY>FlingVelYThreshold) {
			// Velocityでの判定
			if (velAbsX>=velAbsY) {
				if (velX<0.0f) {
					ret				=FlingDirc.Left;
				} else {
					ret				=FlingDirc.Right;
				}
			} else {
				// Negative Y means upward because GetMousePositionY makes Y grow downward.
				if (velY<0.0f) {
					ret				=FlingDirc.Up;
				} else {
					ret				=FlingDirc.Down;
				}
			}
		} else {
			// Deltaでの判定
			if (deltaAbsX>=deltaAbsY) {
				// 横方向の方が変化分が大きい
				if (deltaAbsX>FlingDeltaXThreshold) {
					if (deltaX<0.0f) {
						ret				=FlingDirc.Left;
					} else {
						ret				=FlingDirc.Right;
					}
				}
			} else {
				// 縦方向の方が変化分が大きい
				if (deltaAbsY>FlingDeltaYThreshold) {
					if (deltaY<0.0f) {
						ret				=FlingDirc.Up;
					} else {
						ret				=FlingDirc.Down;
					}
				}
			}
		}

		return ret;
	}

	public static void ClearFlingDirc() {
		flingDirc	=FlingDirc.None;
	}

	public static FlingDirc GetFlingDirc() {
		return flingDirc;
	}

	public static float GetMousePositionX() {
		return Input.mousePosition.x;
	}

	public static float GetMousePositionY() {
		// Flips Unity's bottom-left origin so that Y is measured from the top of the screen.
		return Screen.height-Input.mousePosition.y;
	}

	public static bool GetMouseButton() {
		return Input.GetMouseButton(0);
	}

	public static bool GetMouseButtonDown() {
		return isMouseButtonDown;
	}

	public static bool GetMouseButtonUp() {
		return isMouseButtonUp;
	}

	public static bool GetMouseButtonUpForButton() {
		return isMouseButtonUpForButton;
	}

	public static bool GetMouseButtonLongDown() {
		return isMouseButtonLongDown;
	}

	/// <summary>
	/// These setters let a caller consume an event, so readers later in the same frame see it
	/// cleared.
	/// </summary>
	public static void SetMouseButtonDown(bool flag) {
		isMouseButtonDown	=flag;
	}

	public static void SetMouseButtonUp(bool flag) {
		isMouseButtonUp	=flag;
	}

	public static void SetMouseButtonUpForButton(bool flag) {
		isMouseButtonUpForButton	=flag;
	}

	/// <summary>
	/// Measures from the last press start to the current pointer and time, and returns true when
	/// that movement would not count as a fling.
	/// </summary>
	public static bool CanButtonPush() {
		float mx=GetMousePositionX();
		float my=GetMousePositionY();
		FlingDirc fd=CalcFlingDirc(mx,my);
		if (fd==FlingDirc.None) {
			return true;
		}
		return false;
	}

	public static int GetMouseScrollWheelState() {
		// スクロールの状態
		//   0:変化無し
		//   1:下方向
		//   2:上方向
		float mouseScroll=Input.GetAxis("Mouse ScrollWheel");
		// A positive axis value returns 1 and a negative one returns 2.
		if (mouseScroll>0.0f) {
			return 1;
		} else if (mouseScroll<0.0f) {
			return 2;
		}
		return 0;
	}
}

/*
 * Animates a window rectangle between a closed and an open position and draws it with an optional
 * full-screen dark overlay. Open and Close act only when the state changes, and each restarts the
 * timer. Each Update then advances the timer and lerps rectNow, and Draw paints the overlay and
 * texWin at rectNow. Subclasses can override OnOpenFinish, which Update calls together with the
 * onOpenFinish delegate when opening ends.
 */
using System;
using UnityEngine;

public class Window
{
    /// <summary>
    /// Caps the time added per Update, so a 0.3-second frame hitch advances the animation by only
    /// 0.1 seconds.
    /// </summary>
    private float deltaTimeMax = 0.1f;
	private bool _isOpen;
	private bool _isOpenCloseFinish;
	private float openCloseTimeNow;
	private float openCloseTimeMax;
	protected float openCloseTimeRatio;
	protected Rect rectOpen;
	protected Rect rectClose;
	protected Rect rectNow;
	protected Texture2D texWin;
	private Texture2D texDarkScreen;
    public delegate void OnOpenFinishHandler(Window window);
    public OnOpenFinishHandler onOpenFinish;

	public Window(Rect rectOpen, Rect rectClose, Texture2D texWin)
	{
		isOpen = false;
		isOpenCloseFinish = true;
		
		this.rectOpen = rectOpen;
		this.rectClose = rectClose;
		rectNow = rectClose;
		this.texWin = texWin;
	}

	public bool isOpen {
		get {
			return _isOpen;
		}
		protected set {
			_isOpen = value;
		}
	}

	public bool isOpenCloseFinish {
		get {
			return _isOpenCloseFinish;
		}
		protected set {
			_isOpenCloseFinish = value;
		}
	}

	public void Open(float openTime)
	{
		if (isOpen == false) {
			isOpen = true;
			isOpenCloseFinish = false;
			openCloseTimeNow = 0;
			openCloseTimeMax = openTime;
			// With a zero openTime this ratio is 0/0, but the next Update ends the animation at
			// once because openCloseTimeMax <= openCloseTimeNow.
			openCloseTimeRatio = openCloseTimeNow / openCloseTimeMax;
		}
	}

	public void Close(float closeTime)
	{
		if (isOpen == true) {
			isOpen = false;
			isOpenCloseFinish = false;
			openCloseTimeNow = 0;
			openCloseTimeMax = closeTime;
			openCloseTimeRatio = openCloseTimeNow / openCloseTimeMax;
		}
	}
	
	public virtual void OnCloseFinish()
	{
		DisableDarkScreen();
	}
    protected virtual void OnOpenFinish()
	{
	}
	
	public virtual void Update()
	{
		if (isOpenCloseFinish == false) {
            openCloseTimeNow += Mathf.Min( Time.deltaTime, deltaTimeMax );
			// Finishing snaps rectNow exactly to the target. Update calls hooks only when opening
			// ends; closing ends with no hook called here.
			if (openCloseTimeMax <= openCloseTimeNow) {
				isOpenCloseFinish = true;
				if (isOpen) {
					rectNow = rectOpen;
					OnOpenFinish();
                    if (onOpenFinish!=null) {
                        onOpenFinish(this);
                    }
				} else {
					rectNow = rectClose;
				}
			} else {
				openCloseTimeRatio = openCloseTimeNow / openCloseTimeMax;
				if (isOpen) {
					// For a 0.5-second open, 0.25 seconds in gives ratio 0.5 and puts rectNow
					// halfway between rectClose and rectOpen.
					rectNow = RectHelper.Lerp(rectClose, rectOpen, openCloseTimeRatio);
				} else {
					rectNow = RectHelper.Lerp(rectOpen, rectClose, openCloseTimeRatio);
				}
			}
		}
	}
	
	public virtual void Draw()
	{
        if (texDarkScreen != null)
        {
            GUIHelper.Button(GUIHelper.GetScreenAreaRect(), texDarkScreen, null, null, false, false, GUIHelper.ButtonEffectType.None);
        }

		if (texWin != null) {
			GUIHelper.DrawTexture(rectNow, texWin);
		}
	}
    public void EnableDarkScreen(Color color)
    {
        // Any previous overlay texture is destroyed first, so each window holds at most one.
        DisableDarkScreen();
        
        // 画面を暗く覆う板
        texDarkScreen = TextureHelper.CreateColorTexture(color);
    }
    public void DisableDarkScreen()
    {
        if (texDarkScreen != null) {
            UnityEngine.Object.Destroy(texDarkScreen);
            texDarkScreen = null;
        }
    }
	protected void SetTexWin(Texture2D tex)
	{
		texWin = tex;
	}
	public bool IsOpenFinish()
	{
		return (isOpen && isOpenCloseFinish);
	}
}

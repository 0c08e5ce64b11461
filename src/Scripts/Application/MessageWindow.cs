/*
 * Shows a modal message with a single close button on top of the Window base class. CreateWindow
 * centres a window sized from the shared window texture. The constructor darkens the screen, cuts
 * the message to 512 characters and renders it into a TextureText. Draw shows the button and text
 * only once the window is fully open. A click plays a sound, records OK and starts closing. When
 * closing ends, OnCloseFinish frees the rendered text and then calls the caller's handler.
 */
#define USE_LOG

using UnityEngine;


public class MessageWindow : Window
{
	public delegate void OnCloseFinishHandler();
	private OnCloseFinishHandler onCloseFinish;
	
	
	
	
	private enum Result
	{
		Null,
		OK,
	}
	
	private Result result = Result.Null;

	private const int MaxTextLength	= 512;
	private TextureText ttMessage;

	private string closeButtonText;
	

	public MessageWindow (Rect rectOpen, Rect rectClose, Texture2D texWin, string message, int messageFontSize, string closeButtonText, OnCloseFinishHandler onCloseFinish)
		: base (rectOpen, rectClose, texWin)
	{
		// The message must not be null. Mathf.Min keeps Substring in range, so a 600-character
		// message keeps its first 512 characters and a 20-character one is kept whole.
		message = message.Substring (0, Mathf.Min (message.Length, MaxTextLength));
		
		// 画面全体を暗くする
		EnableDarkScreen (Consts.CommonDarkScreenColor);


		ttMessage = new TextureText (message, messageFontSize, CardConsts.ColorWindowText);
		// The text area takes the full window width and leaves 60 units of the window height
		// outside it.
		ttMessage.SetAreaSize (new Vector2 (rectOpen.width, rectOpen.height - 60f));
		ttMessage.Apply ();

		this.closeButtonText = closeButtonText;
		
		this.onCloseFinish = onCloseFinish;
	}

	/// <summary>
	/// Logs and returns null when the shared window texture is not loaded, so callers must check
	/// the result before using it.
	/// </summary>
	public static new MessageWindow CreateWindow (string message, int messageFontSize, string closeButtonText, OnCloseFinishHandler onCloseFinish)
	{
		Texture2D tex = CardTextureManager.texWindow;

		if (tex != null)
		{
			float width		= TextureHelper.GetTextureWidth (tex);
			float height	= TextureHelper.GetTextureHeight (tex);

			Rect window = GUIHelper.GetWindowAreaRect ();

			Rect rectOpen	= new Rect (window.x + (window.width - width) / 2f, window.y + (window.height - height) / 2f, width, height);
			// The close rect is 10 by 10, centred in the same area as the open rect, and is handed
			// to the base as the window's closed size.
			Rect rectClose	= new Rect (window.x + (window.width - 10f) / 2f, window.y + (window.height - 10f) / 2f, 10f, 10f);
			
			MessageWindow messageWindow = new MessageWindow (rectOpen, rectClose, tex, message, messageFontSize, closeButtonText, onCloseFinish);
		
			return messageWindow;
		}
		else
		{
			DebugUtils.Log (message + " texture null\n");
		}

		return null;
	}

	public override void OnCloseFinish ()
	{
		// The base runs first, then the text is freed, so the handler runs after this window has
		// released its TextureText.
		base.OnCloseFinish ();

		if (ttMessage != null)
		{
			ttMessage.Destroy ();
			ttMessage = null;
		}

		// コールバックを呼ぶ
		if (onCloseFinish != null)
		{
			onCloseFinish ();
		}
	}

	public override void Update ()
	{
		base.Update ();
	}
	
	public override void Draw ()
	{
		base.Draw ();
		
		// Nothing is drawn or clickable while the window is still opening or closing, which
		// prevents a second click from starting another close.
		if (isOpen && isOpenCloseFinish)
		{
			// Closeボタン
			float widthButton	= 200f;
			float heightButton	= 80f;
			
			float xButton = rectNow.x + (rectNow.width - widthButton) / 2f;
			// The button is centred horizontally, and its bottom edge sits 10 units above the
			// window's bottom edge.
			float yButton = rectNow.y + rectNow.height - heightButton - 10f;
			
			if (GUIHelper.Button (new Rect (xButton, yButton, widthButton, heightButton), closeButtonText, CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
			{
				SE.Play (SE.ID.MenuOK);
				
				result = Result.OK;
				
				Close (Consts.CommonWindowOpenCloseTime);
			}


			float x = rectNow.x + rectNow.width / 2f;
			float y = rectNow.y + 30f;
			
			ttMessage.Draw (x, y, TextureText.TextAlign.HCenter, TextureText.Style.Outline);
		}
	}
}

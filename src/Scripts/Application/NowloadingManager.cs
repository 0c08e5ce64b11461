/*
 * Keeps static state for a loading overlay. Init builds the "NowLoading" text and loads a logo
 * texture and an icon texture once. SetText places the text and icon at the bottom-right corner.
 * Update turns the icon. Draw shows the centred logo, the text and the rotating icon while Play
 * has switched display on. SetText needs Init to have run, because it measures the text and the
 * icon texture. Draw uses the positions SetText stored, so SetText should run before the first
 * visible Draw.
 */
using UnityEngine;

public class NowloadingManager
{
	private static bool isDisplay = false;
	
	private const int NowLoadingFontSize = 20;
	private static Vector2 posNowloading;
	private static Rect posIcon;
	
	private static float iconAngle;
	
	private static Texture2D texLogo;
	private static Texture2D texIcon;
	
	private static TextureText ttNowLoading;
	
	private static bool isInit = false;
	
	public static void Init ()
	{
		if (isInit)
		{
			return;
		}
		
		ttNowLoading = new TextureText ("NowLoading", NowLoadingFontSize, Color.white);
		
		texLogo = (Texture2D)Resources.Load ("Effect/nowloading_logo");
		texIcon = (Texture2D)Resources.Load ("Effect/nowloading_icon");
		
		isInit = true;
	}

	public static void Release ()
	{
		if (!isInit)
		{
			return;
		}
		
		// Only the texture references and the flag are cleared. A later Init reloads both textures
		// and builds a new TextureText.
		texLogo = null;
		texIcon = null;

		isInit = false;
	}


	public static void Update ()
	{
		iconAngle += 10f;
		// The angle advances 10 degrees per Update call, not per second, and wraps from 350
		// through 360 back to 0.
		iconAngle %= 360;
	}
	
	public static void Draw ()
	{
		if (isDisplay == true)
		{
			Rect screen	= GUIHelper.GetScreenAreaRect ();

			float widthLogo	= TextureHelper.GetTextureWidth (texLogo);
			float heightLogo = TextureHelper.GetTextureHeight (texLogo);
			
			float xLogo = (screen.width - widthLogo) / 2f;
			float yLogo = (screen.height - heightLogo) / 2f;
			
			GUIHelper.DrawTexture (new Rect (xLogo, yLogo, widthLogo, heightLogo), texLogo);
			
			ttNowLoading.Draw (posNowloading.x, posNowloading.y);
			
			// The pivot is the centre of posIcon, so the icon spins in place.
			GUIHelper.DrawTextureRotate (posIcon, texIcon, iconAngle, new Vector2 (posIcon.x + posIcon.width / 2f, posIcon.y + posIcon.height / 2f), Color.white);
		}
	}
	
	public static void Play ()
	{
		isDisplay = true;
	}
	
	public static void Stop ()
	{
		isDisplay = false;
	}
	
	public static bool IsPlay ()
	{
		return isDisplay;
	}
	
	public static void SetText ()
	{
		Rect screen	= GUIHelper.GetScreenAreaRect ();
		
		string name = "NowLoading";
		Vector2 size = ttNowLoading.GetDrawSize ();
		
		// The text sits 20 units in from the right and bottom edges. The icon goes 10 units to its
		// left and is vertically centred on the text's height.
		posNowloading = new Vector2 (screen.width - 20f - size.x, screen.height - 20f - size.y);
		posIcon = new Rect (screen.width - 20f - size.x - 10f - TextureHelper.GetTextureWidth (texIcon), screen.height - 20f - size.y + (size.y - TextureHelper.GetTextureHeight (texIcon)) / 2f, TextureHelper.GetTextureWidth (texIcon), TextureHelper.GetTextureHeight (texIcon));
		
		ttNowLoading.SetValue (name);
		ttNowLoading.Apply ();
	}
}

/*
 * Loads card textures from Resources and draws cards through Unity's immediate-mode GUI, showing
 * the face or the back depending on a Y rotation angle. Two static caches keyed by card ID hold
 * face images: middle images are loaded on demand for a given list of cards, small ones for every
 * ID from Start up to Max across frames in a coroutine, and both pick their folder from
 * CardGlobal.langage when loaded. Init must run before any card back can be drawn, since it loads
 * the shared back texture. DrawCard does the work for the fixed-size wrappers at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardImageManager
{
	public enum ImageType
	{
		Middle, //画面中
		Small, //画面小
	}
	
	public const float GAME_SIZE_WIDTH = 128f; //ゲーム中のスモールカードサイズ
	public const float GAME_SIZE_HEIGHT = 180f;
	public const float VIEWING_SIZE_WIDTH = 500f; //カード詳細ビューのサイズ
	public const float VIEWING_SIZE_HEIGHT = 700f;
	public const float SETUMEI_SIZE_WIDTH = 400f; //説明書のサイズ
	public const float SETUMEI_SIZE_HEIGHT = 560f;
	public const float SUPPLY_SIZE_WIDTH = 180f; //供給表示用のカードサイズ
	public const float SUPPLY_SIZE_HEIGHT = 252f;
	public const float MARKET_STOCK_SIZE_WIDTH = 128f; //マーケットカードストックのサイズ
	public const float MARKET_STOCK_SIZE_HEIGHT = 180f;
	public const float MARKET_USE_SIZE_WIDTH = 128f; //マーケットカード使用エリアのサイズ
	public const float MARKET_USE_SIZE_HEIGHT = 180f;
	public const float GARBAGE_VIEW_SIZE_WIDTH = 170f; //ゴミ箱のサイズ
	public const float GARBAGE_VIEW_SIZE_HEIGHT = 238f;
	
	/// <summary>
	/// Guards only Init and Destroy; the two image caches are filled and cleared independently of
	/// it.
	/// </summary>
	private static bool isInit = false;
	private static Texture2D texCardBack;
	
	//メモリ問題で動的に切り替えるのでなく、起動時に全てをロードして格納しておく方式に変更
	private static Dictionary<Card.ID, Texture2D> imageMiddleDict = new Dictionary<Card.ID, Texture2D>();
	private static Dictionary<Card.ID, Texture2D> imageSmallDict = new Dictionary<Card.ID, Texture2D>();
	
	public static void Init()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		
		texCardBack = Resources.Load("Images/Card/cardBack") as Texture2D;
	}

	public static void Destroy()
	{
		if (!isInit)
		{
			return;
		}
		isInit = false;
		
		texCardBack = null;

		Resources.UnloadUnusedAssets();
	}
	
	//対戦に必要なカードの全中画像をロードする
	public static void InitMiddleImage(List<Card.ID> cardIdList)
	{
		foreach (Card.ID id in cardIdList)
		{
			if (!imageMiddleDict.ContainsKey(id))
			{
				// The path uses the language name and the ID padded to three digits, e.g. ID 7
				// gives .../m/007. Resources.Load gives null for a missing file and that null is
				// cached; IDs already cached are skipped, so a language change shows only after
				// DestroyMiddleImage.
				imageMiddleDict.Add(id, Resources.Load<Texture2D>(string.Format("Images/Card/{0}/m/{1:000}", CardGlobal.langage.ToString(), (int)id)));
			}
		}
	}
	
	//中画像を破棄する
	public static void DestroyMiddleImage()
	{
		for (Card.ID id = Card.ID.Start; id < Card.ID.Max; id++)
		{
			if (imageMiddleDict.ContainsKey(id))
			{
				imageMiddleDict[id] = null;
			}
		}

		// Clearing drops the cache's references so UnloadUnusedAssets can release textures no
		// longer referenced anywhere.
		imageMiddleDict.Clear();

		Resources.UnloadUnusedAssets();
    }
	
	//全ての小画像をロードする
	public static void InitSmallImage()
	{
		// Runs on the active screen's MonoBehaviour, so loading stops if that object is destroyed
		// or deactivated; until an ID is loaded GetCardImageSmall returns null.
		BaseScreen.GetActiveScreen().StartCoroutine(InitSmallImageCoroutine());
	}
	
	//全ての小画像をコルーチンでロードする
	private static IEnumerator InitSmallImageCoroutine()
	{
		for (Card.ID id = Card.ID.Start; id < Card.ID.Max; id++)
		{
			if (!imageSmallDict.ContainsKey(id))
			{
				imageSmallDict.Add(id, Resources.Load<Texture2D>(string.Format("Images/Card/{0}/s/{1:000}", CardGlobal.langage.ToString(), (int)id)));
			}
			
			//ちょっと待ってロードする（ロード中に止まってしまう対策）
			yield return new WaitForSeconds(0.02f);
		}
	}
	
	//小画像を破棄する
	public static void DestroySmallImage()
	{
		for (Card.ID id = Card.ID.Start; id < Card.ID.Max; id++)
		{
			if (imageSmallDict.ContainsKey(id))
			{
				imageSmallDict[id] = null;
			}
		}

		imageSmallDict.Clear();

		Resources.UnloadUnusedAssets();
	}
	
	//カードの表面を表示中か判定する
	public static bool IsCardFace(float rotationY)
	{
		rotationY = MathHelper.ClampAngle(rotationY); //回転角度0～2πに補正
		
		// Face shows in [0, π/2) and [3π/2, 2π); π, for example, shows the back.
		if (rotationY >= Mathf.PI / 2f && rotationY < Mathf.PI * 3f / 2f)
		{
			//裏面を表示
			return false;
		}
		//それ以外は表面を表示
		return true;
	}
	
	public static Texture2D GetCardImageMiddle(Card.ID id)
	{
		if (imageMiddleDict.ContainsKey(id))
		{
			return imageMiddleDict[id];
		}
		return null;
	}
	
	public static Texture2D GetCardImageSmall(Card.ID id)
	{
		if (imageSmallDict.ContainsKey(id))
		{
			return imageSmallDict[id];
		}
		return null;
	}
	
	//カードを描画する（回転を反映）
	public static bool DrawCard(ImageType imageType, Card.ID id, float x, float y, float w, float h, float rotationY, float rotationZ, bool isSelector, Color selectorColor, int selectorLineWidth, float alpha, out bool isLongDown)
	{
		bool ret = false;
		isLongDown = false;

		rotationY = MathHelper.ClampAngle(rotationY); //回転角度0～2πに補正

		Texture2D tex = null;
		float drawWidth;
		if (CardImageManager.IsCardFace(rotationY)) //表面を表示中か判定
		{
			if (imageType == ImageType.Middle)
			{
				tex = GetCardImageMiddle(id);
				if (tex == null)
				{
					tex = GetCardImageSmall(id); //無い場合は小
				}
			}
			else if (imageType == ImageType.Small)
			{
				tex = GetCardImageSmall(id);
			}
			// Cosine narrows the card to fake a flip: 0 gives full width, π/3 half width. On the
			// back side cosine is negative, hence the sign change below; at π the back shows at
			// full width.
			drawWidth = Mathf.Cos(rotationY) * w;
		}
		else
		{
			tex = texCardBack; //裏表示カードここ
			drawWidth = -Mathf.Cos(rotationY) * w;
		}
		if (tex == null)
		{
			// Returns false without drawing when no texture exists, such as while small images are
			// still loading.
			return ret;
		}
		
		// Keeps the narrowed card centred in its w-wide slot.
		float drawX = x + w / 2f - drawWidth / 2f;
		
		//回転させているので、行列保存
		Matrix4x4 mat = GUI.matrix;

		//ここで回転させる。回転角度は引数
		if (rotationZ != 0)
		{
			//回転の中心を算出
			Vector2 pivot = new Vector2(drawX + w / 2, y + h - w / 2);
			GUIHelper.RotateAroundPivot(rotationZ, pivot);
		}

		// Draws as a clickable button tinted white with the given alpha, so the return value
		// reports a click and isLongDown a long press.
		ret = GUIHelper.Button(new Rect(drawX, y, drawWidth, h), tex, GUIHelper.ButtonEffectType.None, ColorHelper.ColorByAlpha(Color.white, alpha), out isLongDown);

		if (isSelector)
		{
			GUIHelper.DrawRect(new Rect(drawX, y, drawWidth, h), selectorColor, selectorLineWidth);
		}

		//行列を元に戻す
		if (rotationZ != 0)
		{
			// Restored under the same condition that rotated it, so later GUI drawing is not
			// rotated.
			GUI.matrix = mat;
		}

		return ret;
	}

    //ゲーム中のカード描画
    public static bool DrawGameCard(ImageType imageType, Card.ID id, float x, float y)
    {
        bool isLongDown = false;
        // Draws face up at the game size with no rotation or selector; the long-press result is
        // discarded, as in every wrapper below.
        return DrawCard(imageType, id, x, y, CardImageManager.GAME_SIZE_WIDTH, CardImageManager.GAME_SIZE_HEIGHT, 0f, 0f, false, Color.red, 3, 1f, out isLongDown);
    }
    public static bool DrawGameCard(ImageType imageType, Card.ID id, float x, float y, float rotationY, float rotationZ, bool isSelector, Color selectorColor, int selectorLineWidth, float alpha)
    {
        bool isLongDown = false;
        return DrawCard(imageType, id, x, y, CardImageManager.GAME_SIZE_WIDTH, CardImageManager.GAME_SIZE_HEIGHT, rotationY, rotationZ, isSelector, selectorColor, selectorLineWidth, alpha, out isLongDown);
    }

    //カードを表示ビューのサイズ描画
    public static bool DrawViewingCard(ImageType imageType, Card.ID id, float x, float y)
    {
        bool isLongDown = false;
        // Viewing and manual sizes also pass a zero selector width, but the selector is off in
        // both.
        return DrawCard(imageType, id, x, y, CardImageManager.VIEWING_SIZE_WIDTH, CardImageManager.VIEWING_SIZE_HEIGHT, 0f, 0f, false, Color.red, 0, 1f, out isLongDown);
    }

    //カードを説明書のカードサイズで描画
    public static bool DrawSetumeiCard(ImageType imageType, Card.ID id, float x, float y)
    {
        bool isLongDown = false;
        return DrawCard(imageType, id, x, y, CardImageManager.SETUMEI_SIZE_WIDTH, CardImageManager.SETUMEI_SIZE_HEIGHT, 0f, 0f, false, Color.red, 0, 1f, out isLongDown);
    }

    //Editor操作用に供給カードのサイズで描画
    public static bool DrawEditorCard(ImageType imageType, Card.ID id, float x, float y, bool isSelector, Color selectorColor, int selectorLineWidth)
    {
        bool isLongDown = false;
        return DrawCard(imageType, id, x, y, CardImageManager.SUPPLY_SIZE_WIDTH, CardImageManager.SUPPLY_SIZE_HEIGHT, 0f, 0f, isSelector, selectorColor, selectorLineWidth, 1f, out isLongDown);
    }
}

/*
 * Keeps shared textures in static fields loaded from Resources. Init loads the common images once,
 * guarded by isInit, and GetBackTexture loads the back texture on first use. The two Destroy
 * methods drop references and call Resources.UnloadUnusedAssets so the released textures can be
 * freed; because isInit stays true, a later Init does not load the logos again.
 */
using UnityEngine;

public class CardTextureManager
{
    private static bool isInit = false;

    public static Texture2D texLogo = null;
    public static Texture2D texUnityChanLogo = null;
    public static Texture2D texMana = null;
    public static Texture2D texArrow = null;
    public static Texture2D texWindow = null;
    public static Texture2D texHeartNormal = null;
    public static Texture2D texHeartNone = null;
    public static Texture2D texTwitterLogo = null;
    private static Texture2D texBack;

    public static void Init()
    {
        // Repeated calls return at once, so the textures are loaded by the first call only.
        if (isInit)
        {
            return;
        }
        isInit = true;

        // Resources.Load returns null for a path it cannot find, and the cast then leaves the
        // field null.
        texLogo = (Texture2D)Resources.Load("Images/Common/ellano_logo");
        texUnityChanLogo = (Texture2D)Resources.Load("Images/Common/unity_chan_logo");
        texMana = (Texture2D)Resources.Load("Images/Common/ManaIcon");
        texArrow = (Texture2D)Resources.Load("Images/Common/arrow");
        texWindow = (Texture2D)Resources.Load("Images/Common/window");
        texHeartNormal = (Texture2D)Resources.Load("Images/Common/heart_normal");
        texHeartNone = (Texture2D)Resources.Load("Images/Common/heart_none");
        texTwitterLogo = (Texture2D)Resources.Load("Images/Common/twitter_logo");
    }

    /// <summary>
    /// Only the two logo references are cleared; the unload frees them only if nothing else still
    /// holds them.
    /// </summary>
    public static void DestroyLogos()
    {
        texLogo = null;
        texUnityChanLogo = null;
        Resources.UnloadUnusedAssets();
    }

    public static void DestroyBackTexture()
    {
        texBack = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loads on the first call and after DestroyBackTexture; in between, the cached texture is
    /// returned.
    /// </summary>
    public static Texture2D GetBackTexture()
    {
        if (texBack == null)
        {
            texBack = (Texture2D)Resources.Load("Images/Common/back" + (CardGlobal.backNo % 1));
        }
        return texBack;
    }
}

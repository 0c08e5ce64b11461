/*
 * Handles scene navigation through static methods, backed by one persistent prefab instance that
 * hosts coroutines. Init instantiates the prefab once, and its Start stores the instance in own;
 * until then, coroutine steps are skipped or replaced by direct calls. LoadLevel plays the scene's
 * BGM, closes windows, records prevLevelName and loads, then waits for the new scene name before
 * firing onPreFinishScreenEffect once. LoadLevelWithEffect first runs a fade, then shows the
 * loading indicator, waits for the BGM fade and calls LoadLevel. A go-back list of at most five
 * scene names lets LoadLevelGoBack return to earlier scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApplicationHelper : MonoBehaviour
{
    #region Event

    public delegate void OnExitApplicationHandler();
    public delegate void OnPreFinishScreenEffectHandler();

    #endregion

    private static GameObject go = null;
    private static ApplicationHelper own = null;
    public static string prevLevelName = null;

    /// <summary>
    /// Used as a stack: AddGoBackLevelName pushes at the end and LoadLevelGoBack pops from the end.
    /// </summary>
    private static List<string> goBackLevelNameList = new List<string>();

    private static void AddGoBackLevelName(string name)
    {
        // Caps the history at five: with A,B,C,D,E stored, adding F drops A and leaves B,C,D,E,F.
        if(goBackLevelNameList.Count >= 5)
        {
            // リストが上限を超えてたら、一番初めに入れた要素を削除
            goBackLevelNameList.RemoveAt(0);
        }
        goBackLevelNameList.Add(name);
    }

    void Start()
    {
        own = this;

        // ゲームオブジェクト 破棄されないようにする
        DontDestroyOnLoad(this);
    }

    public static void Init()
    {
        // Prevents a second prefab; Destroy resets go so Init can create a new one.
        if (go != null)
        {
            return;
        }

        // ゲームオブジェクト(ApplicationHelper)生成
        go = (GameObject)Instantiate(Resources.Load("Prefab/ApplicationHelper"));
    }

    public static void Destroy()
    {
        if (go != null)
        {
            Destroy(go);
            go = null;
        }
    }

    private static void PlayBGM(string name)
    {
        if(name == "Game")
        {
            BGM.PlayWithFade(BGM.ID.Game, 0.5f);
        }
        else if(name == "Title")
        {
            BGM.PlayWithFade(BGM.ID.Title, 3.0f);
        }
        else if(name == "Matching")
        {
            BGM.PlayWithFade(BGM.ID.Matching, 1.0f);
        }
        else if(name == "Lobby")
        {
            BGM.PlayWithFade(BGM.ID.Matching, 1.0f);
        }
        else if(name == "Logo")
        {
        }
        else if(name == "UnityChanLogo")
        {
        }
        else
        {
            BGM.PlayWithFade(BGM.ID.Title, 1.0f);
        }
    }

    private static void _LoadLevel(string name)
    {
        PlayBGM(name);

        // Repeats the fast close until no windows remain, bounded to 100 passes so a window that
        // never closes cannot hang the load.
        for(int i = 0; i < 100; i ++)
        {
            WindowManager.CloseAllWindowFast();
            if(WindowManager.GetWindowNum() == 0)
            {
                break;
            }
        }

        // Captured before loading so it names the scene being left.
        prevLevelName = Application.loadedLevelName;
        try
        {
            Application.LoadLevel(name);
        }
        catch(System.Exception e)
        {
            // On a load exception the error text appears in a message window, and closing that
            // window returns to Title.
            WindowManager.AddWindow(MessageWindow.CreateWindow(e.ToString(), Consts.DefaultMessageFontSize, Consts.DefaultCloseButtonText, delegate(){OnCloseLoadLevelError();}), true, Consts.CommonWindowOpenCloseTime);
        }

        // HACK:
        // 遷移先の画面で ScreenEffectManager.own.Finish();
        // をしているが
        // Application.LoadLevel() が終わっただけでは、まだ画面は遷移していない
        // なぜなら、BaseScreen.Awake() が実行されていないから
        // なので、次の画面に遷移するのを待ってから
        // onPreFinishScreenEffect を実行するように、ここでメソッドを呼んでいる
        if(own != null)
        {
            own.StartCoroutine(DoOnPreFinishScreenEffect(name));
        }
    }

    private static void OnCloseLoadLevelError()
    {
        LoadLevel("Title");
    }

    public static void LoadLevel(string name, bool isResistGoBack)
    {
        if(isResistGoBack)
        {
            AddGoBackLevelName(Application.loadedLevelName);
        }
        _LoadLevel(name);
    }

    public static void LoadLevel(string name)
    {
        LoadLevel(name, false);
    }

    private static string nextLevelName;
    public static void LoadLevelWithEffect(string name, bool isResistGoBack)
    {
        // Requests made while an effect is running are dropped entirely, including their go-back
        // entry.
        if(ScreenEffectManager.IsEffect())
        {
            return;
        }

        if(isResistGoBack)
        {
            AddGoBackLevelName(Application.loadedLevelName);
        }

        // A single static slot, read back by OnPreEffectFinish when the fade completes.
        nextLevelName = name;
        ScreenEffectManager.Start(
            ScreenEffectManager.TYPE.Start,
            Consts.CommonScreenChangeFadeTime,
            delegate()
            {
                OnPreEffectFinish();
            });
    }

    public static void LoadLevelWithEffect(string name)
    {
        LoadLevelWithEffect(name, false);
    }

    public static void LoadLevelWithEffect(string name, string goBackLevel)
    {
        // Checked here as well so that goBackLevel is not pushed when the inner call would ignore
        // the request.
        if(ScreenEffectManager.IsEffect())
        {
            return;
        }

        LoadLevelWithEffect(name);
        // Pushed after the fade starts, and the stored name is goBackLevel rather than the current
        // scene.
        AddGoBackLevelName(goBackLevel);
    }

    public static void LoadLevelGoBack(string nameDefault, bool isEffect)
    {
        string name = null;

        // Pops the newest entry, and since this method loads without registering, going back never
        // pushes. With [Title, Lobby] stored it loads Lobby and leaves [Title].
        if(goBackLevelNameList.Count > 0)
        {
            name = goBackLevelNameList[goBackLevelNameList.Count - 1];
            goBackLevelNameList.RemoveAt(goBackLevelNameList.Count - 1);
        }

        // An empty list, or an empty stored name, falls back to nameDefault.
        if (name == null || name == string.Empty)
        {
            name = nameDefault;
        }

        if (isEffect)
        {
            LoadLevelWithEffect(name);
        }
        else
        {
            LoadLevel(name);
        }
    }

    public static void LoadLevelReload(bool isEffect)
    {
        string name = Application.loadedLevelName;

        if(isEffect)
        {
            LoadLevelWithEffect(name);
        }
        else
        {
            LoadLevel(name);
        }
    }

    public static void OnDisconnect()
    {
        LoadLevel("Title");
    }

    private static void OnPreEffectFinish()
    {
        // スクリーンエフェクトを停止
        ScreenEffectManager.SetIsEffectPause(true);

        NowloadingManager.Play();

        // Without the helper instance there is no object to run the coroutine on, so the level
        // loads at once without waiting for the BGM fade.
        if(own != null)
        {
            own.StartCoroutine(own.WaitBgmFadeFinish_LoadLevel(nextLevelName));
        }
        else
        {
            ApplicationHelper.LoadLevel(nextLevelName);
        }
    }

    private System.Collections.IEnumerator WaitBgmFadeFinish_LoadLevel(string level)
    {
        // Polls once per frame while BGM reports a fade in progress, then loads.
        while(BGM.IsFade())
        {
            yield return null;
        }

        ApplicationHelper.LoadLevel(level);
    }

    public static OnPreFinishScreenEffectHandler onPreFinishScreenEffect;
    private static IEnumerator DoOnPreFinishScreenEffect(string nextLevel)
    {
        while(true)
        {
            // Polls each frame until the loaded scene name matches the requested one.
            if(Application.loadedLevelName == nextLevel)
            {
                break;
            }

            yield return new WaitForSeconds(0);
        }

        if(onPreFinishScreenEffect != null)
        {
            // The handler is copied and the field cleared before the call, so it runs once, and a
            // handler registered from inside it is kept for the next load.
            OnPreFinishScreenEffectHandler _onPreFinishScreenEffect = onPreFinishScreenEffect;
            onPreFinishScreenEffect = null;

            _onPreFinishScreenEffect();
        }
    }

    public static void LoadLevelAdditive(string name)
    {
        Application.LoadLevelAdditive(name);
    }

    public static void ExitApplication(OnExitApplicationHandler onExit = null)
    {
        // 画面を黒塗りして隠してから終了
        GUIHelper.SetIsBlackScreen(true);
        // Needs an active BaseScreen to host the coroutine, because the helper instance is not
        // used here.
        BaseScreen.GetActiveScreen().StartCoroutine(DoApplicationQuit(onExit));
    }

    private static IEnumerator DoApplicationQuit(OnExitApplicationHandler onExit)
    {
        // 0.1秒だけ待ってから終了する必要がある
        yield return new WaitForSeconds(0.1f);
        Application.Quit();

        if(onExit != null)
        {
            onExit();
        }
    }

    public static void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

    public static void CaptureScreenshot(string fileName)
    {
        Application.CaptureScreenshot(fileName);
    }

    /// <summary>
    /// For "shot.png" this returns persistentDataPath + "/shot.png".
    /// </summary>
    public static string GetLocalImagePath(string fileName) 
    {
        // ローカルに保存した画像のパスを返します。
        return Application.persistentDataPath + "/" + fileName;
    }
}

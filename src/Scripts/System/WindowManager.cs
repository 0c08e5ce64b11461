/// <summary>
/// ウィンドウ管理クラス
/// </summary>
public class WindowManager
{

	/// <summary>ウィンドウリスト</summary>
	static System.Collections.ArrayList windowList = new System.Collections.ArrayList();

	/// <summary>
	/// ウィンドウマネージャ初期化
	/// </summary>
	static public void Init() { }

	/// <summary>
	/// ウィンドウ追加
	/// </summary>
	/// <param name="window">ウィンドウインスタンス</param>
	static public void AddWindow(Window window, bool isOpen, float openTime) {
		if (window == null) { return; }

		if (isOpen) {
			window.Open(openTime);
		}

		// List order is draw order, so the newest window is on top and has focus.
		windowList.Add(window);
	}

	/// <summary>
	/// ウィンドウ削除
	/// </summary>
	/// <param name="window">ウィンドウインスタンス</param>
	static public void RemoveWindow(Window window)
	{
		windowList.Remove(window);
	}

	/// <summary>
	/// 現在登録されているウィンドウの数を返す
	/// </summary>
	static public int GetWindowNum()
	{
		return windowList.Count;
	}

	/// <summary>
	/// ウィンドウ取得
	/// </summary>
	/// <typeparam name="Type">検索するウィンドウ</typeparam>
	/// <returns>検索結果のウィンドウインスタンス</returns>
	static public Type GetWindow<Type>()
		where Type : Window
	{
		// Searches from the oldest window, so when several windows match, the bottom-most one is
		// returned.
		foreach (Window window in windowList)
			if (window is Type) return (Type)window;

		return null;
	}

	/// <summary>
	/// ウィンドウが開いているかチェック
	/// </summary>
	/// <param name="window">検索するウィンドウ</param>
	/// <returns>true:開いている, false:開いていない</returns>
	static public bool IsExistWindow(Window window)
	{
		return windowList.Contains(window);
	}

	/// <summary>
	/// ウィンドウが開いているかチェック
	/// </summary>
	/// <typeparam name="Type">検索するウィンドウ</typeparam>
	/// <returns>検索結果のウィンドウインスタンス, nullなら開いてない</returns>
	static public bool IsExistWindow<Type>()
		where Type : Window
	{
		foreach (Window window in windowList)
			if (window is Type)
				return true;
		return false;
	}

	/// <summary>
	/// ウィンドウ更新
	/// </summary>
	static public void Update()
	{
		//Updateの間に変更可能性があるから
		System.Collections.ArrayList windowAl = new System.Collections.ArrayList(windowList);
		// Walks a copy of the list from top to bottom, so windows can add or remove windows during
		// their Update without breaking the loop.
		for (int i = windowAl.Count - 1; i >= 0; i--) {

			Window window = (Window)windowAl[i];
			window.Update();

			// A window is removed only once it is closed and its close animation has finished. It
			// is removed before OnCloseFinish, so that callback runs with the window already out
			// of the list.
			if (!window.isOpen && window.isOpenCloseFinish) {
				WindowManager.RemoveWindow(window);
				window.OnCloseFinish();
			}
		}
	}

	/// <summary>
	/// ウィンドウ描画
	/// </summary>
	static public void Draw()
	{
		//描画の間に変更可能性があるから
		System.Collections.ArrayList windowAl = new System.Collections.ArrayList(windowList);
		foreach (Window window in windowAl) {
			// Draws from the oldest window up, so later windows paint over earlier ones. Windows
			// that finished closing but are not yet removed are skipped.
			if (!window.isOpen && window.isOpenCloseFinish) { continue; }
			window.Draw();
		}
	}

	/// <summary>
	/// 指定のウィンドウにFocusが合っているか
	/// </summary>
	static public bool IsFocus(Window window)
	{
		// A window has focus when it is last in the list. The list must hold at least one window;
		// FocusWindow ensures this by checking that the window exists first.
		if (windowList[windowList.Count - 1] == window) {
			return true;
		}
		return false;
	}

	static public void CloseAllWindowFast()
	{
		System.Collections.ArrayList windowAl = new System.Collections.ArrayList(windowList);
		for (int i = windowAl.Count - 1; i >= 0; i--) {
			Window window = (Window)windowAl[i];
			// Closes each window with zero time and removes it at once, without waiting for
			// Update.
			window.Close(0);
			WindowManager.RemoveWindow(window);
			window.OnCloseFinish();
		}
	}


	/// <summary>
	/// 指定の要素をFocusフラグ。
	/// </summary>
	/// <param name="window"></param>
	static public void FocusWindow(Window window) {
		// Moving the window to the end raises it to the top for both drawing and focus.
		if (IsExistWindow(window) && !IsFocus(window)) {
			windowList.Remove(window);
			windowList.Add(window);
		}
	}
}

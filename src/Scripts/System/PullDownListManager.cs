/// <summary>
/// プルダウンリスト管理クラス
/// このゲームではプルダウンリストを使っていない
/// </summary>
public class PullDownListManager
{
	static public void Init() { }

	static public void Release() { }
}

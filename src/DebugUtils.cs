/*
 * Only Log carries the Conditional attribute, so LogError calls are always compiled and always
 * print.
 */
using System.Diagnostics;

/// <summary>
/// ログ出力
/// USE_LOGを定義したファイルからの呼び出しだけ出力する
/// </summary>
public class DebugUtils
{
	[Conditional("USE_LOG")]
	public static void Log(string message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static void LogError(string message)
	{
		UnityEngine.Debug.LogError(message);
	}
}

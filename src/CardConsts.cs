/*
 * Holds the app version strings and the shared UI colors. The colors are built once as static
 * readonly values from 0–255 channels through ColorHelper.RGBA2Color, and other screens read the
 * button, window and remaining-time colors from here.
 */
using UnityEngine;

/// <summary>
/// カードゲーム共通の定数
/// </summary>
public class CardConsts
{
	// アプリのバージョン(サーバのapp_versionと小数で比較する)
	private const string AppVersion = "1.0";
	// RC版の表記(リリース版は空)
	private const string RCVersionText = "";

	// ボタン
	public static readonly Color ColorButtonBack = ColorHelper.RGBA2Color(255, 128, 32, 255);
	public static readonly Color ColorButtonBack2 = ColorHelper.RGBA2Color(128, 64, 192, 255);
	public static readonly Color ColorButtonText = ColorHelper.RGBA2Color(32, 16, 8, 255);

	// ウィンドウ
	public static readonly Color ColorWindowBack = ColorHelper.RGBA2Color(32, 24, 48, 255);
	public static readonly Color ColorWindowText = ColorHelper.RGBA2Color(255, 255, 240, 255);

	// 残り時間
	public static readonly Color ColorRestTimeNormal = Color.white;
	public static readonly Color ColorRestTimeWarning = ColorHelper.RGBA2Color(255, 255, 0, 255);
	public static readonly Color ColorRestTimeWarning2 = ColorHelper.RGBA2Color(255, 32, 32, 255);

	/// <summary>
	/// The getters expose the private constants, so the version values can only be changed in this
	/// class.
	/// </summary>
	public static string GetAppVersion()
	{
		return AppVersion;
	}

	public static string GetRCVersionText()
	{
		return RCVersionText;
	}
}

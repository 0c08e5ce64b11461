/*
 * Shared constants: fade and window timings in seconds, a default message font size, Japanese
 * button labels, a PlayerPrefs key, and colors built from 0 to 255 RGBA components through
 * ColorHelper.
 */
using UnityEngine;

public class Consts
{
    public static readonly Color CommonDarkScreenColor = ColorHelper.RGBA2Color(0, 0, 0, 164);

    public const float CommonScreenChangeFadeTime = 0.35f;
    public const float CommonWindowOpenCloseTime = 0.2f;

    public const int DefaultMessageFontSize = 20;

    public const string DefaultCloseButtonText = "閉じる";
    public const string DefaultYesButtonText = "はい";
    public const string DefaultNoButtonText = "いいえ";

    public const string PlayerPrefsKey_FrameRate = "FrameRate";
}

public class Colors
{
    public static readonly Color orange = ColorHelper.RGBA2Color(255, 128, 32, 255);
    public static readonly Color darkOrange = ColorHelper.RGBA2Color(192, 64, 8, 255);
    public static readonly Color RecoveryEffect = ColorHelper.RGBA2Color(64, 255, 128, 255);
}

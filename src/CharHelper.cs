/// <summary>
/// 文字用のヘルパー
/// </summary>
public class CharHelper
{
	// 半角文字(ASCIIと半角カナ)ならばtrue
	public static bool IsHankaku(char c)
	{
		return (c <= '\u007e') || ('\uff61' <= c && c <= '\uff9f');
	}
}

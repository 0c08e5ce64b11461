using UnityEngine;
using System;
using System.Collections;
using System.Text;

/**
 * <summary>Stringヘルパークラス</summary>
 */
public class StringHelper
{
	/// <summary>
	/// Both width checks rely on Shift_JIS using 1 byte for half-width characters and 2 bytes for
	/// full-width characters.
	/// </summary>
	private static System.Text.Encoding sjisEnc = System.Text.CodePagesEncodingProvider.Instance.GetEncoding( "shift_jis" );

    /**
	 * @param	str	文字列
	 * @return	指定文字列が全角ならtrue
	 */
	public static bool IsZenkaku( String str )
	{
		int size;
		size = sjisEnc.GetByteCount( str );
		// "あい" is 4 bytes for 2 chars, so this is true. "aあ" is 3 bytes and fails both checks. An
		// empty string passes both, since 0 == 0.
		return ( size == str.Length * 2 );
	}

    /**
	 * @param	str	文字列
	 * @return	指定文字列が半角ならtrue
	 */
	public static bool IsHankaku( String str )
	{
		int size;
		size = sjisEnc.GetByteCount( str );
		return ( size == str.Length );
	}

    /// <summary>
    /// StringのArrayListを結合して1つのStringに変換
    /// @param	list	StringのArrayList文字列
    /// @return	変換した文字列
    /// </summary>
    public static string ConvertStringListToString( ArrayList list )
    {
        string str;
        str = string.Empty;

        string cr;
        cr = string.Empty;

        foreach ( string elem in list ){
            // The newline goes only between items: {"a","b"} gives "a\nb", and an empty list gives
            // "".
            str += cr + elem;
            cr = "\n";
        }

        return str;
    }

/**
	 * @param	str	文字列
	 * @return	指定文字列をそのまま返します
	 */
	public static String ReplaceIrregularChar( String str )
	{
		return str;
	}

}

/*
 * Builds request addresses from a fixed base and a file name, adding the local time to the second
 * as a query string, so repeated requests differ.
 */
using UnityEngine;

public class URLs
{
	public static string GetURL (string url)
	{
		return "http://www.games.example/PumpkinAndroid/" + url + "?" + System.DateTime.Now.ToString ("yyyyMMddHHmmss");
	}

	public const string CheckUpdate				= "checkUpdate.txt";			// バージョン増減に応じて上下する ダウンロードメッセージ用

	public const string CheckNews				= "checkNews.txt";				// タイトル画面でお知らせのチェックを行う新着があるかどうか

	public const string AdStatus				= "adStatus.txt";				// バナー広告出す、とかページ広告出す、とかできるよ
}

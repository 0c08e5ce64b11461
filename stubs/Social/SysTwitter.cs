// Stand-in for the Twitter posting plug-in (SysTwitter, outside code; reached as Singleton<SysTwitter>.I).
// There is no Twitter here: it logs what would be posted.
using UnityEngine;

public class SysTwitter
{
	public void PostTweet(string text)
	{
		Debug.Log("SysTwitter: post \"" + text + "\"");
	}
}

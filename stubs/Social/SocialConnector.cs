// Stand-in for the SocialConnector share plug-in (SocialConnector, outside code).
// There is no share sheet here: it logs what would be shared.
using UnityEngine;

public class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("SocialConnector: share \"" + text + "\" url " + url + " image " + textureUrl);
	}
}

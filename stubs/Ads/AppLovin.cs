// Stand-in for the AppLovin ad plug-in (AppLovin, outside code). No ad network here:
// a rewarded video is never loaded, so it is never ready; each request is logged.
using UnityEngine;

public class AppLovin
{
	public static void InitializeSdk()
	{
		Debug.Log("AppLovin: SDK started without an ad network");
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		Debug.Log("AppLovin: listener " + gameObjectName);
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("AppLovin: no rewarded video to load");
	}

	public static bool IsIncentInterstitialReady()
	{
		return false;
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin: no rewarded video to show");
	}
}

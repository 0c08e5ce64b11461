// Stand-in for the appC Cloud ad SDK (AppCCloud, outside code). No ad network here:
// no ad view is ever shown, so IsAdView/IsCutinView stay false; each request is logged.
using UnityEngine;

public class AppCCloud
{
	public enum API { AD }
	public enum Horizon { CENTER }
	public enum Vertical { BOTTOM }

	public class AdApi
	{
		public bool IsAdView()
		{
			return false;
		}

		public bool IsCutinView()
		{
			return false;
		}

		public void ShowMatchAppView(Horizon horizon, Vertical vertical)
		{
			Debug.Log("AppCCloud: no ad to show (match app view " + horizon + " " + vertical + ")");
		}

		public void HideMatchAppView()
		{
			Debug.Log("AppCCloud: hide match app view");
		}

		public void ShowRecInterstitialViewFinish_Android()
		{
			Debug.Log("AppCCloud: no ad to show (finish interstitial)");
		}
	}

	private readonly AdApi ad = new AdApi();

	public AdApi Ad
	{
		get { return ad; }
	}

	public AppCCloud SetMK_iOS(string mediaKey)
	{
		return this;
	}

	public AppCCloud On(API api)
	{
		return this;
	}

	public AppCCloud Start()
	{
		Debug.Log("AppCCloud: started without an ad network");
		return this;
	}
}

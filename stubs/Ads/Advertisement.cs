// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement, outside code).
// No ad network here: never ready, and a video shown anyway reports Failed to its resultCallback.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady()
		{
			return false;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Unity Ads: no video to show");
			if (showOptions != null && showOptions.resultCallback != null) {
				showOptions.resultCallback(ShowResult.Failed);
			}
		}
	}
}

// Stand-in for the AdMob banner wrapper (AdMobManager, outside code). No ad network here:
// show/hide only log that no banner is shown.
using UnityEngine;

public class AdMobManager
{
	private static readonly AdMobManager own = new AdMobManager();

	public static AdMobManager instance
	{
		get { return own; }
	}

	public void show()
	{
		Debug.Log("AdMob: no banner to show");
	}

	public void hide()
	{
		Debug.Log("AdMob: hide banner");
	}
}

// Stand-in for Unity Ads' ShowResult (UnityEngine.Advertisements, outside code), in Unity's order.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}
}

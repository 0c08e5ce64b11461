// Stand-in for Unity Ads' ShowOptions (UnityEngine.Advertisements, outside code).
namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback { get; set; }
	}
}

// Stands in for Unity's UnityEngine.QualitySettings (only the vSyncCount setting, which nothing here reads).
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}

// Stands in for Unity's UnityEngine.GUISkin (the styles this project takes from GUI.skin).
namespace UnityEngine
{
	public class GUISkin
	{
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
	}
}

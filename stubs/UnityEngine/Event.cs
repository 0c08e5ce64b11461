// Stands in for Unity's UnityEngine.Event: current is set only during an OnGUI pass (see GUIRecorder).
namespace UnityEngine
{
	public class Event
	{
		public static Event current;
	}
}

// Stands in for Unity's UnityEngine.Behaviour: the base of MonoBehaviour and NetworkView.
namespace UnityEngine
{
	/// <summary>
	/// This stub has no enabled flag, unlike Unity's Behaviour.
	/// </summary>
	public class Behaviour : Component
	{
	}
}

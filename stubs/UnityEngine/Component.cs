// Stands in for Unity's UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal bool started;

		/// <summary>
		/// Only the generic form exists here; Unity also has GetComponent(Type) and
		/// GetComponent(string).
		/// </summary>
		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}
}

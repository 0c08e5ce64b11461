// Stands in for Unity's UnityEngine.MonoBehaviour: a script component. The engine (Engine.cs) sends it
// its messages by name; StartCoroutine runs the coroutine at once up to its first yield.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
	}
}

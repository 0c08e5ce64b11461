// Stands in for Unity's UnityEngine.Object: a named engine object that Destroy ends at the end of the frame;
// a destroyed object compares equal to null, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; } = "";

		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.destroyed)
			{
				Engine.pendingDestroy.Add(obj);
			}
		}

		// Unity keeps the whole object that holds the component
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if ((object)go != null)
			{
				go.keep = true;
			}
		}

		// A copy of a GameObject (a prefab from Resources.Load, or one in the scene) with components of the same types.
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			return new GameObject(source.name + "(Clone)", source.ComponentTypes());
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}

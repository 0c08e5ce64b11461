// Stands in for Unity's UnityEngine.GameObject: a named object in the scene holding components.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;						// DontDestroyOnLoad
		internal System.Type[] prefabTypes;		// set on a prefab: an asset, not in the scene

		// with these components; Awake runs once it holds all of them
		public GameObject(string name, params System.Type[] components)
		{
			this.name = name;
			Engine.objects.Add(this);
			foreach (System.Type type in components)
			{
				Add(type);
			}
			foreach (Component c in this.components.ToArray())
			{
				Engine.Send(c, "Awake");
			}
		}

		private GameObject()
		{
		}

		// a prefab of the player's prefab table, as Resources.Load gives it: an asset, not in the scene
		internal static GameObject Prefab(string name, System.Type[] types)
		{
			GameObject prefab = new GameObject();
			prefab.name = name;
			prefab.prefabTypes = types;
			return prefab;
		}

		// adds what [RequireComponent] names first
		private void Add(System.Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!Has(rc.m_Type0))
				{
					Add(rc.m_Type0);
				}
			}
			Component c = (Component)System.Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
		}

		internal System.Type[] ComponentTypes()
		{
			if (prefabTypes != null)
			{
				return prefabTypes;
			}
			return components.ConvertAll(c => c.GetType()).ToArray();
		}

		private bool Has(System.Type type)
		{
			return components.Exists(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}
	}
}

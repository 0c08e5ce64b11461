// Stands in for the Unity engine's own loop (not an API the game calls): the player drives it. It holds the
// scene's objects, sends the messages of a frame in Unity's order, loads scenes from the player's scene table,
// and keeps the log.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		// the player's tables: scene name -> builds its objects; prefab path -> component types
		public static IDictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static IDictionary<string, System.Type[]> prefabs = new Dictionary<string, System.Type[]>();

		// the repository folder (Resources are under src/Assets/Resources there)
		public static readonly string projectPath = FindProjectPath();

		public static readonly List<string> log = new List<string>();
		public static System.Action<string> onLog;

		public static int frameCount { get; private set; }
		public static bool quit { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string loadedLevelName = "";
		private static string pendingLevel;
		private static bool pendingAdditive;

		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// A fresh start: no objects, time 0, no input, empty log, saved data read again.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				MarkDestroyed(go);
			}
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			log.Clear();
			frameCount = 0;
			quit = false;
			loadedLevelName = "";
			pendingLevel = null;
			Input.Reset();
			Screen.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Random.Reseed();
			GUIRecorder.Clear();
			GUIRecorder.End();
		}

		// One frame, in Unity's order.
		public static void Frame()
		{
			frameCount++;
			WWW.WaitPending();
			List<Component> toStart;
			while ((toStart = Unstarted()).Count > 0)
			{
				foreach (Component c in toStart)
				{
					c.started = true;
					if (!c.destroyed)
					{
						Send(c, "Start");
					}
				}
			}
			// Each frame sends FixedUpdate exactly once. Unity runs it on its own fixed timestep,
			// which can be zero or several times in one frame.
			SendAll("FixedUpdate");
			SendAll("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.Tick())
				{
					coroutines.Remove(c);
				}
			}
			SendAll("LateUpdate");
			GUIRecorder.Clear();
			// Each frame sends OnGUI once. Unity calls OnGUI several times a frame, once per GUI
			// event, and always at least for layout and repaint.
			SendAll("OnGUI");
			GUIRecorder.End();
			Input.EndFrame();
			DestroyPending();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level, pendingAdditive);
			}
		}

		private static List<Component> Unstarted()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (!c.started)
					{
						list.Add(c);
					}
				}
			}
			return list;
		}

		public static void SetMouse(float x, float y, bool button)
		{
			Input.mousePos = new Vector3(x, y, 0f);
			Input.button = button;
		}

		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
		}

		public static void TypeText(string text)
		{
			Input.inputString = text;
		}

		// the game going to or coming back from the background
		public static void Pause(bool paused)
		{
			SendAll("OnApplicationPause", paused);
		}

		internal static void Log(string line)
		{
			log.Add(line);
			if (onLog != null)
			{
				onLog(line);
			}
		}

		internal static void RequestLevel(string name, bool additive)
		{
			if (!scenes.ContainsKey(name))
			{
				Log("Level '" + name + "' couldn't be loaded because it is not in this build");
				return;
			}
			pendingLevel = name;
			pendingAdditive = additive;
		}

		private static void Load(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.keep)
					{
						DestroyNow(go);
					}
				}
				loadedLevelName = name;
			}
			scenes[name]();
		}

		private static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (obj is GameObject)
				{
					DestroyNow((GameObject)obj);
				}
				else if (obj is Component)
				{
					Component c = (Component)obj;
					Send(c, "OnDestroy");
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else
				{
					obj.destroyed = true;
				}
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				Send(c, "OnDestroy");
			}
			MarkDestroyed(go);
			objects.Remove(go);
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
		}

		private static void SendAll(string message, params object[] args)
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed)
					{
						Send(c, message, args);
					}
				}
			}
		}

		// Calls the instance method of that name, public or not, declared by the component's class or a base class.
		internal static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m != null)
			{
				Invoke(m, c, args);
			}
		}

		internal static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
		}

		private static MethodInfo FindMethod(System.Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (System.Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == argCount)
						{
							found = m;
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		private static string FindProjectPath()
		{
			foreach (AssemblyMetadataAttribute a in typeof(Engine).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
			{
				if (a.Key == "ProjectPath")
				{
					return a.Value;
				}
			}
			return ".";
		}
	}
}

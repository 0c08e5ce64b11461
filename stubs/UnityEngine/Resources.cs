// Stands in for Unity's UnityEngine.Resources and AsyncOperation. Load finds the file of that path under
// src/Assets/Resources whatever its extension: .png gives a blank Texture2D of the size in the PNG header,
// .wav an AudioClip, .txt a TextAsset; a path of the player's prefab table gives that prefab; else null.
// A path loaded again gives the same object, as in Unity.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object obj;
			if (!loaded.TryGetValue(path, out obj) || obj == null)
			{
				obj = Find(path);
				loaded[path] = obj;
			}
			return obj;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		// nothing is held that is not in use
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void Reset()
		{
			loaded.Clear();
		}

		private static Object Find(string path)
		{
			string name = Path.GetFileName(path);
			System.Type[] types;
			if (Engine.prefabs.TryGetValue(path, out types))
			{
				return GameObject.Prefab(name, types);
			}
			string dir = Path.Combine(Engine.projectPath, "src", "Assets", "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (Path.GetFileNameWithoutExtension(file) != name)
				{
					continue;
				}
				Object obj = ext == ".png" ? PngTexture(File.ReadAllBytes(file))
					: ext == ".wav" ? new AudioClip()
					: ext == ".txt" ? new TextAsset(File.ReadAllText(file))
					: null;
				if ((object)obj != null)
				{
					obj.name = name;
					return obj;
				}
			}
			return null;
		}

		// a blank texture of the size in the PNG header (width and height at bytes 16 and 20); null when not a PNG
		internal static Texture2D PngTexture(byte[] png)
		{
			if (png == null || png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G')
			{
				return null;
			}
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
		}

		private static int BigEndian(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}
}

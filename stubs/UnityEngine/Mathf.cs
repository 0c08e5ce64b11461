// Stands in for Unity's UnityEngine.Mathf (the members this project uses).
namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = 3.14159274f;

		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Cos(float f) { return (float)System.Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		internal static float Clamp01(float value) { return value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

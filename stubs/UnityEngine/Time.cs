// Stands in for Unity's UnityEngine.Time: a fixed step of 1/60 s a frame, no wall clock, so runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.FrameTime; }
		}

		// the sum of the steps so far
		public static float time
		{
			get { return Engine.frameCount * Engine.FrameTime; }
		}
	}
}

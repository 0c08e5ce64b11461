// Stands in for Unity's UnityEngine.Debug: lines go to the player's log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			// Errors go to the same log with an "Error: " prefix, whereas Unity logs them as their
			// own log type.
			Engine.Log("Error: " + (message == null ? "Null" : message.ToString()));
		}
	}
}

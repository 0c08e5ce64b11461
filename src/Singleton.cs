/// <summary>
/// 汎用シングルトン
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T instance = null;

	public static T I
	{
		get {
			// Created with new T() on the first read of I, then reused.
			if (instance == null) {
				instance = new T();
			}
			return instance;
		}
	}
}

/// <summary>
/// ビルド環境
/// </summary>
public class Env
{
	public enum Kind
	{
		debug,
		Retail,
		MANA_CLOUD,
	}

	public static Kind GetEnvKind()
	{
		// Always reports Retail; the other kinds are never returned here.
		return Kind.Retail;
	}
}

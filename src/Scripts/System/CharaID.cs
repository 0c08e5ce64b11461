/// <summary>
/// 会話のキャラクター
/// </summary>
public enum CharaID
{
	UnityChan,
}

public class CharaID_Parser
{
	// 知らない名前はUnityChan
	public static CharaID Parse(string name)
	{
		CharaID id;
		// TryParse ignores case and also accepts numeric strings, so IsDefined rejects numbers
		// outside the enum.
		if (System.Enum.TryParse<CharaID>(name, true, out id) && System.Enum.IsDefined(typeof(CharaID), id)) {
			return id;
		}
		return CharaID.UnityChan;
	}
}

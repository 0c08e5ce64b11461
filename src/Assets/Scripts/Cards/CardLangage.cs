/// <summary>
/// ゲーム言語(CardStringsの列番号)
/// </summary>
public enum CardLangage
{
	/// <summary>
	/// Changing these values changes which column of CardStrings is read.
	/// </summary>
	Japanese = 0,
	English = 1,
}

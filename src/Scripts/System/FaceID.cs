/// <summary>
/// 会話の表情
/// </summary>
public enum FaceID
{
	Normal,
	Egao,		// 笑顔
	Kanashimi,	// 悲しみ
	Bisyou,		// 微笑
}

public class FaceID_Parser
{
	// 知らない名前はNormal
	public static FaceID Parse(string name)
	{
		FaceID id;
		// IsDefined rejects numeric strings such as "7", which TryParse accepts even though no
		// member has that value. Null or unknown names fall through to Normal.
		if (System.Enum.TryParse<FaceID>(name, true, out id) && System.Enum.IsDefined(typeof(FaceID), id)) {
			return id;
		}
		return FaceID.Normal;
	}
}

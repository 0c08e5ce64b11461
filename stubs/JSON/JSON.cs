// Stand-in for the JSON decoder library (JSON.JsonDecode, outside code), handing on to System.Text.Json.
// Objects become Hashtable, arrays ArrayList, numbers double, strings string, true/false bool, null null.
// Text that does not parse gives null, as the decoder it stands in for.
using System.Collections;
using System.Text.Json;

public class JSON
{
	public static object JsonDecode(string json)
	{
		if (json == null) {
			return null;
		}
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return ToObject(doc.RootElement);
			}
		} catch (JsonException) {
			return null;
		}
	}

	private static object ToObject(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) {
				table[p.Name] = ToObject(p.Value);
			}
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray()) {
				list.Add(ToObject(item));
			}
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}

/*
 * Converts objects to and from XML text with XmlSerializer. Serialize uses the object's runtime
 * type and Deserialize uses the requested type. A failed Deserialize returns null instead of
 * throwing.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Classインスタンスをxml形式でシリアライズする静的クラス
/// </summary>
public class XmlConverter
{
	/// <summary>
	/// Classインスタンスをxml形式にシリアライズする
	/// </summary>
	/// <param name="obj">Classインスタンス</param>
	/// <returns>xml形式のデータ</returns>
	public static string Serialize(object obj)
	{
		// A null obj throws at GetType, because Serialize catches nothing.
		using (StringWriter stringWriter = new StringWriter()) {
			// Classの型でシリアライザを生成
			XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
			// シリアライズ実行
			xmlSerializer.Serialize(stringWriter, obj);
			return stringWriter.ToString();
		}
	}

	/// <summary>
	/// xml形式から指定の型にデイリアライズする
	/// </summary>
	/// <typeparam name="Type">敵値型</typeparam>
	/// <param name="data">xml形式のデータ</param>
	/// <returns>変換済みの値, 正しくない場合はnull</returns>
	public static Type Deserialize<Type>(string data)
		where Type : class
	{
		try {
			using (StringReader stringReader = new StringReader(data)) {
				// 外部エンティティを解決しない
				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, external entities and DTD references are not fetched.
				settings.XmlResolver = null;
				using (XmlReader xmlReader = XmlReader.Create(stringReader, settings)) {
					// Classの型でデシリアライザを生成
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(Type));
					// デシリアライズ実行してリターン
					return (Type)xmlSerializer.Deserialize(xmlReader);
				}
			}
		} catch (System.Exception) {
			//エラーは無視してnull
		}
		// Reached only after an exception, so null covers malformed XML and type mismatches alike.
		return null;
	}
}

// Stands in for Unity's UnityEngine.TextAsset: the text of a .txt file under Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}
}

// Stands in for Unity's UnityEngine.Font and FontStyle. A font asset set in Unity's inspector has the
// names of its family in fontNames; a font made with new Font() has none.
namespace UnityEngine
{
	public class Font : Object
	{
		public string[] fontNames { get; set; }

		public Font()
		{
			fontNames = new string[0];
		}
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
	}
}

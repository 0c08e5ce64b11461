// Stands in for Unity's UnityEngine.GUIUtility: turning and scaling GUI.matrix about a point, as Unity does.
namespace UnityEngine
{
	public class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			AroundPivot(pivotPoint, angle, 1f, 1f);
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			AroundPivot(pivotPoint, 0f, scale.x, scale.y);
		}

		// GUI.matrix = TRS(pivot, rotation, scale) * TRS(-pivot) * GUI.matrix, the pivot taken out of the open groups
		private static void AroundPivot(Vector2 pivotPoint, float angle, float scaleX, float scaleY)
		{
			Vector2 pivot = pivotPoint + GUI.Offset;
			Matrix4x4 m = Matrix4x4.Multiply(Matrix4x4.TRS(pivot, angle, scaleX, scaleY), Matrix4x4.TRS(pivot * -1f, 0f, 1f, 1f));
			GUI.matrix = Matrix4x4.Multiply(m, GUI.matrix);
		}
	}
}

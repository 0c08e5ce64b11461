// Stands in for Unity's UnityEngine.Matrix4x4, the GUI.matrix type. Only the 2D part the GUI uses
// (rotation and scale about z, translation in x/y) is held; the other entries stay those of identity.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		internal float m00, m01, m03;
		internal float m10, m11, m13;

		internal static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				return m;
			}
		}

		// TRS(pos, Quaternion.Euler(0, 0, degrees), (scaleX, scaleY, 1))
		internal static Matrix4x4 TRS(Vector2 pos, float degrees, float scaleX, float scaleY)
		{
			float rad = degrees * (Mathf.PI / 180f);
			float cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = cos * scaleX; m.m01 = -sin * scaleY; m.m03 = pos.x;
			m.m10 = sin * scaleX; m.m11 = cos * scaleY; m.m13 = pos.y;
			return m;
		}

		internal static Matrix4x4 Multiply(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = a.m00 * b.m00 + a.m01 * b.m10;
			m.m01 = a.m00 * b.m01 + a.m01 * b.m11;
			m.m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03;
			m.m10 = a.m10 * b.m00 + a.m11 * b.m10;
			m.m11 = a.m10 * b.m01 + a.m11 * b.m11;
			m.m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13;
			return m;
		}

		internal Vector2 MultiplyPoint(float x, float y)
		{
			return new Vector2(m00 * x + m01 * y + m03, m10 * x + m11 * y + m13);
		}
	}
}

// Stands in for Unity's UnityEngine.Vector3 (the members this project uses).
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f) { }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public Vector3 normalized
		{
			get
			{
				float mag = (float)System.Math.Sqrt(x * x + y * y + z * z);
				return mag > 1E-05f ? this * (1f / mag) : new Vector3(0f, 0f, 0f);
			}
		}

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}
}

// Stands in for Unity's UnityEngine.Vector2 (the members this project uses).
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y); } }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		// Unity compares vectors approximately
		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y;
			return dx * dx + dy * dy < 9.99999944E-11f;
		}

		public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Vector2 && x == ((Vector2)other).x && y == ((Vector2)other).y; }

		public override int GetHashCode() { return System.HashCode.Combine(x, y); }
	}
}

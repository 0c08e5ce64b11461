// Stands in for Unity's UnityEngine.Rect (the members this project uses).
namespace UnityEngine
{
	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Rect(Rect source) : this(source.x, source.y, source.width, source.height) { }

		/// <summary>
		/// Read-only in this stub; in Unity, xMin, yMin, xMax and yMax can also be set, which moves
		/// that edge and keeps the opposite one.
		/// </summary>
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		public static bool operator ==(Rect lhs, Rect rhs)
		{
			return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
		}

		public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }

		public override int GetHashCode() { return System.HashCode.Combine(x, y, width, height); }
	}
}

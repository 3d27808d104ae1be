// Stand-in for the Unity engine's math types (not the engine): the vector, rotation, rectangle and
// random operations the scripts and the stand-in itself use.
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public float magnitude { get { return System.MathF.Sqrt (x * x + y * y); } }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns the zero vector for one too
		/// short to normalize.
		/// </summary>
		public Vector2 normalized { get { return new Vector2 (x / magnitude, y / magnitude); } }

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return System.MathF.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN here too, where Unity returns the zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>
		/// Degrees about z, then x, then y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis (y, new Vector3 (0, 1, 0)) * Axis (x, new Vector3 (1, 0, 0)) * Axis (z, new Vector3 (0, 0, 1));
		}

		private static Quaternion Axis (float degrees, Vector3 axis)
		{
			float half = degrees * System.MathF.PI / 360;
			Vector3 v = axis * System.MathF.Sin (half);
			return new Quaternion (v.x, v.y, v.z, System.MathF.Cos (half));
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			float toDegrees = 180 / System.MathF.PI;
			return Euler (-System.MathF.Atan2 (forward.y, new Vector2 (forward.x, forward.z).magnitude) * toDegrees, System.MathF.Atan2 (forward.x, forward.z) * toDegrees, 0);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                       a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                       a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                       a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, width, height);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random ();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}
}

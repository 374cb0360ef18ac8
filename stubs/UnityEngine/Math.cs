// Stand-ins for UnityEngine's math types: vectors, quaternions (Unity's z, x, y order of Euler
// angles), rays, planes, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		/// <summary>
		/// A zero vector gives NaN here; Unity's normalized returns zero for a vector that short.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		/// <summary>
		/// Comparison is exact here, whereas Unity's == also counts vectors less than about 1e-5
		/// apart as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }

		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees, turned about z, then x, then y
		public Vector3 eulerAngles
		{
			get
			{
				double ax = Math.Asin(Math.Max(-1, Math.Min(1, -2 * (y * z - w * x))));
				double ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
			set
			{
				this = Axis(0, 1, 0, value.y) * Axis(1, 0, 0, value.x) * Axis(0, 0, 1, value.z);
			}
		}

		static float Degrees(double radians)
		{
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360), c = (float)Math.Cos(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, c);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		// How far along the ray it meets the plane; false when it runs parallel or away
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			if (Math.Abs(along) < 1e-6f)
			{
				enter = 0;
				return false;
			}
			enter = (-Vector3.Dot(ray.origin, normal) - distance) / along;
			return enter > 0;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color blue { get { return new Color { b = 1, a = 1 }; } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) { return Math.Abs(f); }

		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// max is left out
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>
		/// The result never reaches max here; Unity's float Range may return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

		/// <summary>
		/// Never 1 here; Unity's value may be 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }

		public static Quaternion rotation
		{
			get
			{
				Quaternion q = Quaternion.identity;
				q.eulerAngles = new Vector3(value * 360, value * 360, value * 360);
				return q;
			}
		}
	}
}

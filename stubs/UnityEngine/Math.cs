// Stand-in for UnityEngine's maths types: Vector2, Vector3, Quaternion, Rect, Color, Bounds, Mathf, Random and
// AnimationCurve/Keyframe, with the members the game, the host and the other stand-ins call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		/// <summary>
		/// Exact comparison here, while Unity's Vector2 == treats vectors closer than about 1e-5 as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object o) => o is Vector2 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => Mathf.Sqrt(sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// Unity compares vectors approximately: equal when closer than 1e-5.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x);
				float ax, ay, az;
				if (Mathf.Abs(m12) < 0.99999f)
				{
					ax = (float)Math.Asin(-m12);
					ay = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					az = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					ax = m12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
					ay = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					az = 0;
				}
				return new Vector3(Angle360(ax * Mathf.Rad2Deg), Angle360(ay * Mathf.Rad2Deg), Angle360(az * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		static float Angle360(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r == Vector3.zero) r = Vector3.Cross(Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			// Rotation matrix with columns r, u, f converted to a quaternion.
			float tr = r.x + u.y + f.z;
			if (tr > 0)
			{
				float s = Mathf.Sqrt(tr + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);
		// a + (b - a) * t: equal colours give back exactly that colour.
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		/// <summary>
		/// Exact per-channel comparison in this stub, while Unity's Color == is approximate, like
		/// its vector comparison.
		/// </summary>
		public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		public static bool operator !=(Color a, Color b) => !(a == b);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
	}

	/// <summary>Deterministic: the same seed gives the same draws on every run.</summary>
	public static class Random
	{
		/// <summary>
		/// Fixed seed 0 at start, so every run draws the same numbers unless seed is set; Unity
		/// starts from a different state each run.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static int seed { set => rng = new System.Random(value); }
		/// <summary>
		/// NextDouble never reaches 1, so value and the float Range never return max here, while
		/// Unity's Random.value and float Random.Range can return 1 and max.
		/// </summary>
		static float value => (float)rng.NextDouble();
		/// <summary>Integer range: max excluded (unless max == min).</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>Serializable, as in Unity, so Instantiate copies a script's curves.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length => keys.Length;

		/// <summary>Cubic Hermite between the two keys around time, using their tangents; held flat outside the keys.</summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (keys[i].time < time) i++;
			Keyframe k0 = keys[i - 1], k1 = keys[i];
			float dt = k1.time - k0.time, s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
				+ (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
	}
}

// Stand-in of the engine's math types: Vector2, Vector3, Quaternion, Mathf, Random, Color, Rect,
// behaving as the engine documents them (Euler order Z, then X, then Y).
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3 (0f, 0f, -1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3 (0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3 (-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt (sqrMagnitude); } }
		public Vector3 normalized {
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}
		public void Normalize () { this = normalized; }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDelta || m == 0f ? target : current + d / m * maxDelta;
		}
		// Angle in degrees between two directions (0..180).
		public static float Angle (Vector3 from, Vector3 to) {
			float m = Mathf.Sqrt (from.sqrMagnitude * to.sqrMagnitude);
			return m < 1e-15f ? 0f : Mathf.Acos (Mathf.Clamp (Dot (from, to) / m, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// Equal when closer than 1e-5, as the engine compares.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode () { return System.HashCode.Combine (x, y, z); }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public static Vector2 one { get { return new Vector2 (1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt (sqrMagnitude); } }
		public Vector2 normalized {
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}
		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode () { return System.HashCode.Combine (x, y); }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		// Rotates the vector: v + 2w(u x v) + 2u x (u x v), u the vector part.
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		public static bool operator == (Quaternion a, Quaternion b) { return Dot (a, b) > 0.999999f; }
		public static bool operator != (Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals (object o) { return o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
		public override int GetHashCode () { return System.HashCode.Combine (x, y, z, w); }

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			float h = angle * Mathf.Deg2Rad * 0.5f;
			Vector3 n = axis.normalized * Mathf.Sin (h);
			return new Quaternion (n.x, n.y, n.z, Mathf.Cos (h));
		}

		// Rotates z degrees round Z, then x round X, then y round Y.
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		// Degrees, each in 0..360.
		public Vector3 eulerAngles {
			get {
				float m12 = 2f * (y * z - w * x);
				float ex, ey, ez;
				if (Mathf.Abs (m12) < 0.99999f) {
					ex = Mathf.Asin (-m12);
					ey = Mathf.Atan2 (2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					ez = Mathf.Atan2 (2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				} else {
					ex = (m12 < 0f ? 0.5f : -0.5f) * Mathf.PI;
					ey = Mathf.Atan2 (-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
					ez = 0f;
				}
				return new Vector3 (Deg (ex), Deg (ey), Deg (ez));
			}
			set { this = Euler (value); }
		}
		static float Deg (float rad) { float d = Mathf.Repeat (rad * Mathf.Rad2Deg, 360f); return d > 359.9995f ? 0f : d; }

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation (forward, Vector3.up); }
		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			// A near-zero forward gives identity silently here; Unity also logs that the look
			// rotation viewing vector is zero.
			if (forward.sqrMagnitude < 1e-12f)
				return identity;
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (r.sqrMagnitude == 0f)
				r = Vector3.right;
			Vector3 u = Vector3.Cross (f, r);
			// From the rotation matrix whose columns are r, u, f.
			float t = r.x + u.y + f.z;
			float s;
			if (t > 0f) {
				s = Mathf.Sqrt (t + 1f) * 2f;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z) {
				s = Mathf.Sqrt (1f + r.x - u.y - f.z) * 2f;
				return new Quaternion (0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				s = Mathf.Sqrt (1f + u.y - r.x - f.z) * 2f;
				return new Quaternion ((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = Mathf.Sqrt (1f + f.z - r.x - u.y) * 2f;
			return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		// Angle in degrees between two rotations.
		public static float Angle (Quaternion a, Quaternion b) {
			// Unity returns exactly 0 when the two rotations count as equal under ==, but this
			// stub always takes the arc cosine, so nearly equal rotations can give a small nonzero
			// angle.
			return Mathf.Acos (Mathf.Min (Mathf.Abs (Dot (a, b)), 1f)) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float s = Dot (a, b) < 0f ? -1f : 1f;
			return Norm (new Quaternion (a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t,
				a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float d = Dot (a, b);
			if (d < 0f) {
				d = -d;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			if (d > 0.9995f)
				return Lerp (a, b, t);
			float th = Mathf.Acos (d), sn = Mathf.Sin (th);
			float wa = Mathf.Sin ((1f - t) * th) / sn, wb = Mathf.Sin (t * th) / sn;
			return new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}

		static Quaternion Norm (Quaternion q) {
			float m = Mathf.Sqrt (Dot (q, q));
			return m < 1e-6f ? identity : new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}

	public static class Mathf {
		public const float PI = 3.14159265f;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public static readonly float Epsilon = float.Epsilon;

		public static float Abs (float f) { return System.Math.Abs (f); }
		public static int Abs (int i) { return System.Math.Abs (i); }
		public static float Min (float a, float b) { return a < b ? a : b; }
		public static int Min (int a, int b) { return a < b ? a : b; }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static int Max (int a, int b) { return a > b ? a : b; }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp (int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0f, 1f); }
		public static float Sign (float f) { return f >= 0f ? 1f : -1f; }

		public static float Sin (float f) { return System.MathF.Sin (f); }
		public static float Cos (float f) { return System.MathF.Cos (f); }
		public static float Asin (float f) { return System.MathF.Asin (f); }
		public static float Acos (float f) { return System.MathF.Acos (f); }
		public static float Atan2 (float y, float x) { return System.MathF.Atan2 (y, x); }
		public static float Sqrt (float f) { return System.MathF.Sqrt (f); }
		public static float Pow (float f, float p) { return System.MathF.Pow (f, p); }
		public static float Floor (float f) { return System.MathF.Floor (f); }
		public static float Ceil (float f) { return System.MathF.Ceiling (f); }
		public static float Round (float f) { return System.MathF.Round (f); }
		public static int FloorToInt (float f) { return (int)Floor (f); }
		public static int CeilToInt (float f) { return (int)Ceil (f); }
		public static int RoundToInt (float f) { return (int)Round (f); }
		public static bool Approximately (float a, float b) {
			return Abs (b - a) < Max (1e-6f * Max (Abs (a), Abs (b)), Epsilon * 8f);
		}

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float MoveTowards (float current, float target, float maxDelta) {
			return Abs (target - current) <= maxDelta ? target : current + Sign (target - current) * maxDelta;
		}
		public static float Repeat (float t, float length) { return Clamp (t - Floor (t / length) * length, 0f, length); }
		public static float PingPong (float t, float length) { t = Repeat (t, length * 2f); return length - Abs (t - length); }
		// Shortest difference between two angles in degrees (-180..180).
		public static float DeltaAngle (float current, float target) {
			float d = Repeat (target - current, 360f);
			return d > 180f ? d - 360f : d;
		}
		public static float LerpAngle (float a, float b, float t) { return a + DeltaAngle (a, b) * Clamp01 (t); }
	}

	public static class Random {
		static System.Random rng = new System.Random ();

		// Integer range: max excluded (min when max <= min).
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
		// Float range: both ends included.
		public static float Range (float min, float max) { return min + (max - min) * value; }
		/// <summary>
		/// Taken from NextDouble, which stays below 1, while Unity's value includes both 0 and 1,
		/// so the float Range above reaches max here only through float rounding.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble (); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }

		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color black { get { return new Color (0f, 0f, 0f); } }
		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public static Color blue { get { return new Color (0f, 0f, 1f); } }
		public static Color clear { get { return new Color (0f, 0f, 0f, 0f); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}

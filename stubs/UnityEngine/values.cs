// Stand-in for the Unity engine: vectors, rotations, colours and the math helpers that the scripts call.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return Mathf.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 one = new Vector3 (1f, 1f, 1f);

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (float k, Vector3 a) {
			return new Vector3 (k * a.x, k * a.y, k * a.z);
		}

		public static Vector3 operator * (Vector3 a, float k) {
			return k * a;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static readonly Quaternion identity = new Quaternion (0f, 0f, 0f, 1f);

		// rotation by z, then x, then y, in degrees
		public static Quaternion Euler (float x, float y, float z) {
			double r = System.Math.PI / 360;
			double cx = System.Math.Cos (x * r), sx = System.Math.Sin (x * r);
			double cy = System.Math.Cos (y * r), sy = System.Math.Sin (y * r);
			double cz = System.Math.Cos (z * r), sz = System.Math.Sin (z * r);
			return new Quaternion ((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz),
			                       (float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
		}

		public static Quaternion Euler (Vector3 angles) {
			return Euler (angles.x, angles.y, angles.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f) {
		}
	}

	public static class Mathf {
		public static float Min (float a, float b) { return System.Math.Min (a, b); }
		public static float Max (float a, float b) { return System.Math.Max (a, b); }
		public static float Abs (float f) { return System.Math.Abs (f); }
		public static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }
		public static float Sin (float f) { return (float)System.Math.Sin (f); }
		public static float Cos (float f) { return (float)System.Math.Cos (f); }
		public static float Pow (float f, float p) { return (float)System.Math.Pow (f, p); }
		public static float Clamp01 (float f) { return System.Math.Clamp (f, 0f, 1f); }
	}

	public static class Random {
		static readonly System.Random generator = new System.Random ();

		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value can return 1.
		/// </summary>
		public static float value {
			get { return (float)generator.NextDouble (); }
		}

		// an integer from min up to, not including, max
		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}
}

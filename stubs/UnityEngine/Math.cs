// Stand-in for the Unity engine's API, written from the scripts' calls: vectors, colours, maths.
namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {

		public static Quaternion identity = new Quaternion ();
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {

		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180;

		public static float Abs (float f) {
			return System.Math.Abs (f);
		}

		public static float Atan (float f) {
			return (float)System.Math.Atan (f);
		}

		public static float Cos (float f) {
			return (float)System.Math.Cos (f);
		}

		public static float Sin (float f) {
			return (float)System.Math.Sin (f);
		}
	}

	public static class Random {

		private static System.Random random = new System.Random ();

		// The upper bound is excluded
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		// The upper bound is included
		public static float Range (float min, float max) {
			return min + (max - min) * (float)random.Next (0, 1 << 24) / ((1 << 24) - 1);
		}
	}
}

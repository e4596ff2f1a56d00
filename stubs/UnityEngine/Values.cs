// A stand-in for the Unity engine's value types and Mathf, only the members easyEasing, the example
// and the tests call. It is not Unity.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Vector3 also defines == and != with a small tolerance; this stub defines neither, so
	/// tests can compare values only through the default field-by-field struct Equals, which is
	/// exact.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => Mathf.Format("", x, y, z);
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x; this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public override string ToString() => Mathf.Format("", x, y);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color operator -(Color c, Color d) => new Color(c.r - d.r, c.g - d.g, c.b - d.b, c.a - d.a);
		public override string ToString() => Mathf.Format("RGBA", r, g, b, a);
	}

	public static class Mathf {
		public const float PI = (float) Math.PI;

		public static float Sin(float f) => (float) Math.Sin(f);
		public static float Cos(float f) => (float) Math.Cos(f);
		public static float Pow(float f, float p) => (float) Math.Pow(f, p);

		internal static string Format(string prefix, params float[] values) {
			return prefix + "(" + string.Join(", ", values.Select(v => v.ToString("F2", CultureInfo.InvariantCulture))) + ")";
		}
	}
}

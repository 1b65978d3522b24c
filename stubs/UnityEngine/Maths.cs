// Stand-in for the Unity engine (UnityEngine): vectors, rotations, matrices, colours and rects,
// with real maths and the engine's conventions (degrees, Euler order Z then X then Y).
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float) Math.PI;

		public static float Sin(float f) {
			return (float) Math.Sin(f);
		}

		public static float Cos(float f) {
			return (float) Math.Cos(f);
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 one { get { return new Vector2(1, 1); } }

		public static Vector2 operator -(Vector2 v) {
			return new Vector2(-v.x, -v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		/// <summary>
		/// Trailing zeros are dropped here, so (1, 0.5) prints as (1, 0.5), whereas Unity prints a
		/// fixed number of decimals, as in (1.00, 0.50). Vector3 and Quaternion below do the same.
		/// </summary>
		public override string ToString() {
			return string.Format("({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public override string ToString() {
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		private static Quaternion Axis(float ax, float ay, float az, float degrees) {
			float half = degrees * Mathf.PI / 360f;
			float sin = Mathf.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, Mathf.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public override string ToString() {
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, z, w);
		}
	}

	public struct Matrix4x4 {
		// Row by row; null stands for the zero matrix, as a matrix that was never set is.
		private readonly float[] m;

		private Matrix4x4(float[] values) {
			m = values;
		}

		public float this[int row, int column] { get { return m == null ? 0 : m[row * 4 + column]; } }

		public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4(new float[] {
				(1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - z * w) * s.y, 2 * (x * z + y * w) * s.z, pos.x,
				2 * (x * y + z * w) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - x * w) * s.z, pos.y,
				2 * (x * z - y * w) * s.x, 2 * (y * z + x * w) * s.y, (1 - 2 * (x * x + y * y)) * s.z, pos.z,
				0, 0, 0, 1 });
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
			float[] r = new float[16];
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 4; j++) {
					for (int k = 0; k < 4; k++) {
						r[i * 4 + j] += a[i, k] * b[k, j];
					}
				}
			}
			return new Matrix4x4(r);
		}

		public Vector3 MultiplyPoint(Vector3 p) {
			float[] r = new float[4];
			for (int i = 0; i < 4; i++) {
				r[i] = this[i, 0] * p.x + this[i, 1] * p.y + this[i, 2] * p.z + this[i, 3];
			}
			return new Vector3(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
		}

		// Gauss-Jordan elimination; a singular matrix gives the zero matrix.
		public Matrix4x4 inverse {
			get {
				float[] a = new float[16];
				float[] r = identity.m;
				for (int i = 0; i < 16; i++) {
					a[i] = this[i / 4, i % 4];
				}
				for (int col = 0; col < 4; col++) {
					int pivot = col;
					for (int row = col + 1; row < 4; row++) {
						if (Math.Abs(a[row * 4 + col]) > Math.Abs(a[pivot * 4 + col])) {
							pivot = row;
						}
					}
					if (Math.Abs(a[pivot * 4 + col]) < 1e-12) {
						return new Matrix4x4(new float[16]);
					}
					for (int k = 0; k < 4; k++) {
						(a[col * 4 + k], a[pivot * 4 + k]) = (a[pivot * 4 + k], a[col * 4 + k]);
						(r[col * 4 + k], r[pivot * 4 + k]) = (r[pivot * 4 + k], r[col * 4 + k]);
					}
					float div = a[col * 4 + col];
					for (int k = 0; k < 4; k++) {
						a[col * 4 + k] /= div;
						r[col * 4 + k] /= div;
					}
					for (int row = 0; row < 4; row++) {
						float f = a[row * 4 + col];
						if (row == col || f == 0) {
							continue;
						}
						for (int k = 0; k < 4; k++) {
							a[row * 4 + k] -= f * a[col * 4 + k];
							r[row * 4 + k] -= f * r[col * 4 + k];
						}
					}
				}
				return new Matrix4x4(r);
			}
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// Prints as (x, y, w x h) with trailing zeros dropped, whereas Unity labels each field, as
		/// in (x:0.00, y:0.00, width:768.00, height:80.00).
		/// </summary>
		public override string ToString() {
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##} x {3:0.##})", x, y, width, height);
		}
	}
}

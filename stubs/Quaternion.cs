// Stand-in for Unity's engine (not Unity itself): the Quaternion struct (rotations, angles in degrees).
using System;

namespace UnityEngine {
	// Unity's conventions: left-handed, y up, z forward; Euler angles are degrees,
	// applied Z first, then X, then Y (q = qY * qX * qZ).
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

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotates the vector: q * v * conjugate(q).
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			// t = 2 * cross(q.xyz, v); v' = v + w * t + cross(q.xyz, t)
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}

		// As Unity: equal when the dot product is (nearly) 1.
		public static bool operator ==(Quaternion a, Quaternion b) {
			return Dot(a, b) > 0.999999f;
		}

		public static bool operator !=(Quaternion a, Quaternion b) {
			return !(a == b);
		}

		public static float Dot(Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static Quaternion Inverse(Quaternion q) {
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n <= 0f) {
				return identity;
			}
			float inv = 1f / n;
			return new Quaternion(-q.x * inv, -q.y * inv, -q.z * inv, q.w * inv);
		}

		public static Quaternion Euler(float x, float y, float z) {
			double hx = x * (Math.PI / 180.0) * 0.5;
			double hy = y * (Math.PI / 180.0) * 0.5;
			double hz = z * (Math.PI / 180.0) * 0.5;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// qY * qX * qZ, expanded.
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		// Degrees, each in [0, 360); the inverse of Euler. At gimbal lock (pitch of +-90)
		// the roll is folded into the yaw and z is 0.
		public Vector3 eulerAngles {
			get {
				double qx = x, qy = y, qz = z, qw = w;
				double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
				if (n < 1e-12) {
					return Vector3.zero;
				}
				qx /= n; qy /= n; qz /= n; qw /= n;
				// Elements of the rotation matrix R = Ry * Rx * Rz.
				double m00 = 1 - 2 * (qy * qy + qz * qz);
				double m02 = 2 * (qx * qz + qw * qy);
				double m10 = 2 * (qx * qy + qw * qz);
				double m11 = 1 - 2 * (qx * qx + qz * qz);
				double m12 = 2 * (qy * qz - qw * qx);
				double m20 = 2 * (qx * qz - qw * qy);
				double m22 = 1 - 2 * (qx * qx + qy * qy);
				double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
				double ex, ey, ez;
				if (cosX > 1e-6) {
					ex = Math.Atan2(-m12, cosX);
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				} else {
					ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(WrapDegrees(ex), WrapDegrees(ey), WrapDegrees(ez));
			}
			set {
				this = Euler(value);
			}
		}

		private static float WrapDegrees(double radians) {
			double d = radians * (180.0 / Math.PI);
			d %= 360.0;
			if (d < 0) {
				d += 360.0;
			}
			float f = (float)d;
			if (f >= 360f) {
				f = 0f;
			}
			return f;
		}

		public static Quaternion LookRotation(Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		// Rotation whose +z points along forward and whose +y is as close to up as possible.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			double fx = forward.x, fy = forward.y, fz = forward.z;
			double fl = Math.Sqrt(fx * fx + fy * fy + fz * fz);
			if (fl < 1e-12) {
				return identity;
			}
			fx /= fl; fy /= fl; fz /= fl;
			// right = Cross(up, forward)
			double rx = upwards.y * fz - upwards.z * fy;
			double ry = upwards.z * fx - upwards.x * fz;
			double rz = upwards.x * fy - upwards.y * fx;
			double rl = Math.Sqrt(rx * rx + ry * ry + rz * rz);
			if (rl < 1e-9) {
				// up is parallel to forward (or zero): just turn +z onto forward.
				return FromToRotation(Vector3.forward, forward);
			}
			rx /= rl; ry /= rl; rz /= rl;
			// up = Cross(forward, right)
			double ux = fy * rz - fz * ry;
			double uy = fz * rx - fx * rz;
			double uz = fx * ry - fy * rx;
			return FromBasis(rx, ry, rz, ux, uy, uz, fx, fy, fz);
		}

		// Quaternion of the rotation matrix whose columns are the images of x, y and z.
		private static Quaternion FromBasis(double m00, double m10, double m20, double m01, double m11, double m21, double m02, double m12, double m22) {
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0) {
				double s = 0.5 / Math.Sqrt(trace + 1.0);
				qw = 0.25 / s;
				qx = (m21 - m12) * s;
				qy = (m02 - m20) * s;
				qz = (m10 - m01) * s;
			} else if (m00 > m11 && m00 > m22) {
				double s = 2.0 * Math.Sqrt(1.0 + m00 - m11 - m22);
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			} else if (m11 > m22) {
				double s = 2.0 * Math.Sqrt(1.0 + m11 - m00 - m22);
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			} else {
				double s = 2.0 * Math.Sqrt(1.0 + m22 - m00 - m11);
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		// Spherical interpolation along the shortest path, t clamped to [0, 1].
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			double ax = a.x, ay = a.y, az = a.z, aw = a.w;
			double bx = b.x, by = b.y, bz = b.z, bw = b.w;
			double dot = ax * bx + ay * by + az * bz + aw * bw;
			if (dot < 0) {
				bx = -bx; by = -by; bz = -bz; bw = -bw;
				dot = -dot;
			}
			double wa, wb;
			if (dot > 0.9995) {
				// Nearly the same rotation: linear blend, normalized below.
				wa = 1.0 - t;
				wb = t;
			} else {
				double theta = Math.Acos(Math.Min(dot, 1.0));
				double sin = Math.Sin(theta);
				wa = Math.Sin((1.0 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			double rx = wa * ax + wb * bx;
			double ry = wa * ay + wb * by;
			double rz = wa * az + wb * bz;
			double rw = wa * aw + wb * bw;
			double n = Math.Sqrt(rx * rx + ry * ry + rz * rz + rw * rw);
			if (n < 1e-12) {
				return identity;
			}
			return new Quaternion((float)(rx / n), (float)(ry / n), (float)(rz / n), (float)(rw / n));
		}

		// The shortest rotation turning direction from onto direction to.
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			double fx = fromDirection.x, fy = fromDirection.y, fz = fromDirection.z;
			double tx = toDirection.x, ty = toDirection.y, tz = toDirection.z;
			double fl = Math.Sqrt(fx * fx + fy * fy + fz * fz);
			double tl = Math.Sqrt(tx * tx + ty * ty + tz * tz);
			if (fl < 1e-12 || tl < 1e-12) {
				return identity;
			}
			fx /= fl; fy /= fl; fz /= fl;
			tx /= tl; ty /= tl; tz /= tl;
			double d = fx * tx + fy * ty + fz * tz;
			if (d >= 1.0 - 1e-9) {
				return identity;
			}
			if (d <= -1.0 + 1e-9) {
				// Opposite directions: half a turn about any axis perpendicular to from.
				// axis = Cross(from, right), or Cross(from, up) if from is along x.
				double ax = 0, ay = fz, az = -fy;
				if (ay * ay + az * az < 1e-6) {
					ax = -fz; ay = 0; az = fx;
				}
				double al = Math.Sqrt(ax * ax + ay * ay + az * az);
				return new Quaternion((float)(ax / al), (float)(ay / al), (float)(az / al), 0f);
			}
			// q = (cross(from, to), 1 + dot), normalized.
			double cx = fy * tz - fz * ty;
			double cy = fz * tx - fx * tz;
			double cz = fx * ty - fy * tx;
			double s = Math.Sqrt((1.0 + d) * 2.0);
			return new Quaternion((float)(cx / s), (float)(cy / s), (float)(cz / s), (float)(s * 0.5));
		}
	}
}

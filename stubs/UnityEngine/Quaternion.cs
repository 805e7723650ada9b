// Engine stand-in: Quaternion, the engine's rotation (arithmetic handed to System.Numerics).
using System;
using System.Globalization;
using SN = System.Numerics;

namespace UnityEngine
{
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 1e-6f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		internal Quaternion(SN.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		internal SN.Quaternion ToNumerics() { return new SN.Quaternion(x, y, z, w); }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// The engine's order: about Z, then X, then Y (degrees).
		public static Quaternion Euler(float x, float y, float z)
		{
			// In double, so that right angles come out exact (a float sine would tilt a turned floor).
			double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
			double cx = Math.Cos(hx), sx = Math.Sin(hx), cy = Math.Cos(hy), sy = Math.Sin(hy), cz = Math.Cos(hz), sz = Math.Sin(hz);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				SN.Quaternion n = SN.Quaternion.Normalize(ToNumerics());
				double qx = n.X, qy = n.Y, qz = n.Z, qw = n.W;
				// The image of forward gives the pitch (about X).
				double fx = 2 * (qx * qz + qy * qw), fy = 2 * (qy * qz - qx * qw), fz = 1 - 2 * (qx * qx + qy * qy);
				double cosPitch = Math.Sqrt(fx * fx + fz * fz);
				double pitch = Math.Atan2(-fy, cosPitch);
				// For q = Y * X * Z: w+x, y-z carry yaw-roll and w-x, y+z carry yaw+roll (half angles),
				// which stays well conditioned near looking straight up or down.
				double diff = 2 * Math.Atan2(qy - qz, qw + qx);
				double sum = 2 * Math.Atan2(qy + qz, qw - qx);
				double yaw, roll;
				if (cosPitch > 1e-5)
				{
					yaw = (sum + diff) / 2;
					roll = (sum - diff) / 2;
				}
				else
				{
					// Straight up or down: yaw and roll turn about the same axis; put it all in yaw.
					yaw = pitch > 0 ? diff : sum;
					roll = 0;
				}
				return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
			}
			set { this = Euler(value); }
		}

		static float Wrap(double radians)
		{
			float d = (float)(radians * (180.0 / Math.PI)) % 360f;
			if (d < 0f) d += 360f;
			return d >= 360f ? 0f : d;
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f)
			{
				// Up along forward: any right-angle axis will do.
				r = Vector3.Cross(Mathf.Abs(f.y) < 0.9f ? Vector3.up : Vector3.right, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// Rows are the images of the basis vectors (System.Numerics' row-vector convention).
			SN.Matrix4x4 m = new SN.Matrix4x4(
				r.x, r.y, r.z, 0f,
				u.x, u.y, u.z, 0f,
				f.x, f.y, f.z, 0f,
				0f, 0f, 0f, 1f);
			return new Quaternion(SN.Quaternion.Normalize(SN.Quaternion.CreateFromRotationMatrix(m)));
		}

		public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(SN.Quaternion.Inverse(rotation.ToNumerics())); }

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		// lhs * rhs: rotate by rhs first, then by lhs.
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) { return new Quaternion(lhs.ToNumerics() * rhs.ToNumerics()); }

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return new Vector3(SN.Vector3.Transform(point.ToNumerics(), rotation.ToNumerics()));
		}

		// Approximate, like the engine.
		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 1f - kEpsilon; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
		public override bool Equals(object other) { return other is Quaternion q && Equals(q); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}

// A plain stand-in of the Unity engine's vectors and rotations, written from what this project
// calls; it is not the engine. The arithmetic is handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public float magnitude => ((N.Vector3)this).Length();
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
		public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
		public static Vector3 operator *(Vector3 a, float d) => N.Vector3.Multiply(a, d);
		public static Vector3 operator /(Vector3 a, float d) => N.Vector3.Divide(a, d);
		/// <summary>
		/// Exact equality, unlike Unity, which treats vectors less than about 1e-5 apart as equal;
		/// the zero tests in Slerp and LookRotation use it.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => (N.Vector3)a == (N.Vector3)b;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0, 1));

		// kierunek po łuku, długość liniowo
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			float kat = MathF.Acos(Math.Clamp(N.Vector3.Dot(a.normalized, b.normalized), -1, 1));
			if (a == zero || b == zero || MathF.Sin(kat) < 1e-5f) {
				return Lerp(a, b, t);
			}
			var kierunek = a.normalized * (MathF.Sin((1 - t) * kat) / MathF.Sin(kat)) + b.normalized * (MathF.Sin(t * kat) / MathF.Sin(kat));
			return kierunek * (a.magnitude + (b.magnitude - a.magnitude) * t);
		}
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion AngleAxis(float angle, Vector3 axis) =>
			new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * MathF.PI / 180));

		// najpierw z, potem x, potem y
		public static Quaternion Euler(Vector3 euler) =>
			new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * MathF.PI / 180, euler.x * MathF.PI / 180, euler.z * MathF.PI / 180));

		// przód w zadanym kierunku, góra ku górze świata; wektor zerowy daje identity
		public static Quaternion LookRotation(Vector3 forward) => forward == Vector3.zero ? identity
			: new Quaternion(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -(N.Vector3)forward, N.Vector3.UnitY)));

		public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
	}
}

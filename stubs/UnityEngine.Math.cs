// Stand-in for Unity's math types (UnityEngine.Vector3, Quaternion, Mathf), on System.Numerics.
// Angles are in degrees; Euler angles turn about z, then x, then y, as Unity's do.
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Equality here is exact, field by field. Unity's == on Vector3 counts vectors within about
	/// 1e-5 of each other as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal N.Vector3 numeric => new N.Vector3(x, y, z);
		public float magnitude => numeric.Length();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.numeric + b.numeric);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.numeric - b.numeric);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.numeric * d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		/// <summary>
		/// A zero vector gives NaN here; Unity returns 0.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to) =>
			MathF.Acos(Math.Clamp(N.Vector3.Dot(from.numeric, to.numeric) / (from.magnitude * to.magnitude), -1, 1)) / Quaternion.Degree;

		public override string ToString() => "(" + Show(x) + ", " + Show(y) + ", " + Show(z) + ")";

		static string Show(float f) => (MathF.Round(f, 2) + 0).ToString(CultureInfo.InvariantCulture);
	}

	public struct Quaternion
	{
		internal const float Degree = MathF.PI / 180;
		N.Quaternion q;

		Quaternion(N.Quaternion q) => this.q = q;

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree));

		public static Quaternion LookRotation(Vector3 forward) =>
			Euler(-MathF.Asin(forward.y / forward.magnitude) / Degree, MathF.Atan2(forward.x, forward.z) / Degree, 0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

		public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(N.Vector3.Transform(point.numeric, rotation.q));

		public Vector3 eulerAngles {
			get {
				Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * new Vector3(0, 1, 0);
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
			}
		}

		// In [0, 360), as Unity gives them.
		static float Degrees(float radians) => (MathF.Round(radians / Degree, 3) % 360 + 360) % 360;
	}

	public static class Mathf
	{
		public static float Round(float f) => MathF.Round(f);
	}
}

// Stand-in for the Uno runtime's core (Uno.Float .. Float4x4, Math, Vector, Matrix, Random), which can't be had.
// Plain vector and matrix math over System.Numerics, written from the project's calls.
using N = System.Numerics;

namespace Uno
{
	public struct Float
	{
		public float Value;
		public Float(float value) { Value = value; }
		public static implicit operator Float(float v) { return new Float(v); }
		public static implicit operator float(Float v) { return v.Value; }
		public override string ToString() { return Value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}

	public struct Int2
	{
		public int X, Y;
		public Int2(int x, int y) { X = x; Y = y; }
		public Float2 ToFloat2() { return new Float2(X, Y); }
		public static Int2 operator /(Int2 a, int b) { return new Int2(a.X / b, a.Y / b); }
		public static implicit operator Float2(Int2 v) { return new Float2(v.X, v.Y); }
		public override string ToString() { return X + ", " + Y; }
	}

	public struct Float2 : System.IEquatable<Float2>
	{
		public float X, Y;
		public Float2(float v) { X = Y = v; }
		public Float2(float x, float y) { X = x; Y = y; }
		public float Ratio { get { return X / Y; } }
		public static Float2 operator +(Float2 a, Float2 b) { return new Float2(a.X + b.X, a.Y + b.Y); }
		public static Float2 operator -(Float2 a, Float2 b) { return new Float2(a.X - b.X, a.Y - b.Y); }
		public static Float2 operator *(Float2 a, Float2 b) { return new Float2(a.X * b.X, a.Y * b.Y); }
		public static Float2 operator /(Float2 a, Float2 b) { return new Float2(a.X / b.X, a.Y / b.Y); }
		public static Float2 operator +(Float2 a, float b) { return new Float2(a.X + b, a.Y + b); }
		public static Float2 operator *(Float2 a, float b) { return new Float2(a.X * b, a.Y * b); }
		public static Float2 operator *(float b, Float2 a) { return a * b; }
		public static Float2 operator /(Float2 a, float b) { return new Float2(a.X / b, a.Y / b); }
		public static Float2 operator -(Float2 a) { return new Float2(-a.X, -a.Y); }
		public static bool operator ==(Float2 a, Float2 b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(Float2 a, Float2 b) { return !(a == b); }
		public bool Equals(Float2 o) { return this == o; }
		public override bool Equals(object o) { return o is Float2 && this == (Float2)o; }
		public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() * 7; }
		public override string ToString() { return X + ", " + Y; }
	}

	public struct Float3 : System.IEquatable<Float3>
	{
		public float X, Y, Z;
		public Float3(float v) { X = Y = Z = v; }
		public Float3(float x, float y, float z) { X = x; Y = y; Z = z; }
		public static Float3 operator +(Float3 a, Float3 b) { return new Float3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Float3 operator -(Float3 a, Float3 b) { return new Float3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Float3 operator *(Float3 a, Float3 b) { return new Float3(a.X * b.X, a.Y * b.Y, a.Z * b.Z); }
		public static Float3 operator *(Float3 a, float b) { return new Float3(a.X * b, a.Y * b, a.Z * b); }
		public static Float3 operator /(Float3 a, float b) { return new Float3(a.X / b, a.Y / b, a.Z / b); }
		public static bool operator ==(Float3 a, Float3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
		public static bool operator !=(Float3 a, Float3 b) { return !(a == b); }
		public bool Equals(Float3 o) { return this == o; }
		public override bool Equals(object o) { return o is Float3 && this == (Float3)o; }
		public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() * 7 ^ Z.GetHashCode() * 13; }
		public override string ToString() { return X + ", " + Y + ", " + Z; }
	}

	public struct Float4 : System.IEquatable<Float4>
	{
		public float X, Y, Z, W;
		public Float4(float v) { X = Y = Z = W = v; }
		public Float4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
		public Float4(Float2 xy, Float2 zw) : this(xy.X, xy.Y, zw.X, zw.Y) { }
		public Float4(float x, float y, Float2 zw) : this(x, y, zw.X, zw.Y) { }
		public Float4(Float3 xyz, float w) : this(xyz.X, xyz.Y, xyz.Z, w) { }
		public static Float4 operator *(Float4 a, Float4 b) { return new Float4(a.X * b.X, a.Y * b.Y, a.Z * b.Z, a.W * b.W); }
		public static bool operator ==(Float4 a, Float4 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W; }
		public static bool operator !=(Float4 a, Float4 b) { return !(a == b); }
		public bool Equals(Float4 o) { return this == o; }
		public override bool Equals(object o) { return o is Float4 && this == (Float4)o; }
		public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() * 7 ^ Z.GetHashCode() * 13 ^ W.GetHashCode() * 17; }
		public override string ToString() { return X + ", " + Y + ", " + Z + ", " + W; }
	}

	public struct Float3x3
	{
		public Float3 Row0, Row1, Row2;
		public Float3x3(Float3 row0, Float3 row1, Float3 row2) { Row0 = row0; Row1 = row1; Row2 = row2; }
	}

	/** Row-major; vectors are rows, so Mul(world, viewProjection) applies world first. */
	public struct Float4x4
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		public Float4x4(Float4 row0, Float4 row1, Float4 row2, Float4 row3)
		{
			M11 = row0.X; M12 = row0.Y; M13 = row0.Z; M14 = row0.W; M21 = row1.X; M22 = row1.Y; M23 = row1.Z; M24 = row1.W;
			M31 = row2.X; M32 = row2.Y; M33 = row2.Z; M34 = row2.W; M41 = row3.X; M42 = row3.Y; M43 = row3.Z; M44 = row3.W;
		}

		public static Float4x4 Identity { get { return FromNumerics(N.Matrix4x4.Identity); } }

		public Float4 Row0 { get { return this[0]; } }
		public Float4 Row1 { get { return this[1]; } }
		public Float4 Row2 { get { return this[2]; } }
		public Float4 Row3 { get { return this[3]; } }

		public Float4 this[int row]
		{
			get
			{
				switch (row)
				{
					case 0: return new Float4(M11, M12, M13, M14);
					case 1: return new Float4(M21, M22, M23, M24);
					case 2: return new Float4(M31, M32, M33, M34);
					case 3: return new Float4(M41, M42, M43, M44);
				}
				throw new System.IndexOutOfRangeException();
			}
		}

		internal N.Matrix4x4 ToNumerics()
		{
			return new N.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
		}

		internal static Float4x4 FromNumerics(N.Matrix4x4 m)
		{
			return new Float4x4 { M11 = m.M11, M12 = m.M12, M13 = m.M13, M14 = m.M14, M21 = m.M21, M22 = m.M22, M23 = m.M23, M24 = m.M24,
				M31 = m.M31, M32 = m.M32, M33 = m.M33, M34 = m.M34, M41 = m.M41, M42 = m.M42, M43 = m.M43, M44 = m.M44 };
		}
	}

	public static class Math
	{
		public static float Abs(float a) { return System.Math.Abs(a); }
		public static Float3 Abs(Float3 a) { return new Float3(Abs(a.X), Abs(a.Y), Abs(a.Z)); }
		public static float Ceil(float a) { return System.MathF.Ceiling(a); }
		public static Float2 Ceil(Float2 a) { return new Float2(Ceil(a.X), Ceil(a.Y)); }
		public static float Floor(float a) { return System.MathF.Floor(a); }
		public static Float2 Floor(Float2 a) { return new Float2(Floor(a.X), Floor(a.Y)); }
		public static float Round(float a) { return System.MathF.Round(a); }
		public static Float2 Round(Float2 a) { return new Float2(Round(a.X), Round(a.Y)); }
		public static int Clamp(int v, int min, int max) { return Max(min, Min(max, v)); }
		public static float Clamp(float v, float min, float max) { return Max(min, Min(max, v)); }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static Float2 Min(Float2 a, Float2 b) { return new Float2(Min(a.X, b.X), Min(a.Y, b.Y)); }
		public static Float2 Max(Float2 a, Float2 b) { return new Float2(Max(a.X, b.X), Max(a.Y, b.Y)); }
		public static float Sin(float a) { return System.MathF.Sin(a); }
		public static double Sin(double a) { return System.Math.Sin(a); }
		public static float Cos(float a) { return System.MathF.Cos(a); }
		public static double Cos(double a) { return System.Math.Cos(a); }
		public static float Pow(float a, float b) { return System.MathF.Pow(a, b); }
		public static float Sqrt(float a) { return System.MathF.Sqrt(a); }
		public static float Saturate(float a) { return Clamp(a, 0f, 1f); }
	}

	public static class Vector
	{
		public static float Length(Float2 v) { return Math.Sqrt(v.X * v.X + v.Y * v.Y); }
		public static float Length(Float3 v) { return Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z); }

		public static Float3 TransformCoordinate(Float3 v, Float4x4 m)
		{
			var r = N.Vector4.Transform(new N.Vector4(v.X, v.Y, v.Z, 1), m.ToNumerics());
			return new Float3(r.X / r.W, r.Y / r.W, r.Z / r.W);
		}

		public static Float3 TransformNormal(Float3 v, Float4x4 m)
		{
			var r = N.Vector3.TransformNormal(new N.Vector3(v.X, v.Y, v.Z), m.ToNumerics());
			return new Float3(r.X, r.Y, r.Z);
		}
	}

	public static class Matrix
	{
		public static Float4x4 Mul(Float4x4 a, Float4x4 b) { return Float4x4.FromNumerics(a.ToNumerics() * b.ToNumerics()); }
		public static Float4x4 Transpose(Float4x4 m) { return Float4x4.FromNumerics(N.Matrix4x4.Transpose(m.ToNumerics())); }
		public static Float4x4 Scaling(Float3 s) { return Float4x4.FromNumerics(N.Matrix4x4.CreateScale(s.X, s.Y, s.Z)); }

		public static Float4x4 Invert(Float4x4 m)
		{
			N.Matrix4x4 r;
			N.Matrix4x4.Invert(m.ToNumerics(), out r);
			return Float4x4.FromNumerics(r);
		}
	}

	/** The same sequence for the same seed. */
	public class Random
	{
		readonly System.Random _rng;
		public Random(int seed) { _rng = new System.Random(seed); }
		public int NextInt(int min, int max) { return _rng.Next(min, max); }
		public float NextFloat() { return (float)_rng.NextDouble(); }
		public Float3 NextFloat3() { return new Float3(NextFloat(), NextFloat(), NextFloat()); }
	}

	public struct Recti
	{
		public Int2 Position, Size;
		public Recti(Int2 position, Int2 size) { Position = position; Size = size; }
	}
}

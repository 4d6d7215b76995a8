// Stand-in for XNA Framework 2.0: Vector2, Vector3, Vector4.
using SN = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X, Y;
        public Vector2(float x, float y) { X = x; Y = y; }
        public float Length() => (float)System.Math.Sqrt(X * X + Y * Y);
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        internal SN.Vector3 Num => new SN.Vector3(X, Y, Z);
        internal static Vector3 Of(SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 Zero => new Vector3();
        public static Vector3 One => new Vector3(1, 1, 1);
        public static Vector3 Up => new Vector3(0, 1, 0);
        public static Vector3 Down => new Vector3(0, -1, 0);
        public static Vector3 Left => new Vector3(-1, 0, 0);
        public static Vector3 Right => new Vector3(1, 0, 0);
        public static Vector3 Forward => new Vector3(0, 0, -1);
        public static Vector3 Backward => new Vector3(0, 0, 1);

        public float Length() => Num.Length();
        public float LengthSquared() => Num.LengthSquared();
        public void Normalize() => this = Normalize(this);
        public static Vector3 Normalize(Vector3 v) => Of(SN.Vector3.Normalize(v.Num));
        public static Vector3 Cross(Vector3 a, Vector3 b) => Of(SN.Vector3.Cross(a.Num, b.Num));
        public static float Dot(Vector3 a, Vector3 b) => SN.Vector3.Dot(a.Num, b.Num);
        public static float Distance(Vector3 a, Vector3 b) => SN.Vector3.Distance(a.Num, b.Num);
        public static Vector3 Transform(Vector3 v, Matrix m) => Of(SN.Vector3.Transform(v.Num, m.Num));
        public static Vector3 TransformNormal(Vector3 v, Matrix m) => Of(SN.Vector3.TransformNormal(v.Num, m.Num));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator -(Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);
        public static Vector3 operator *(Vector3 v, float s) => new Vector3(v.X * s, v.Y * s, v.Z * s);
        public static Vector3 operator *(float s, Vector3 v) => v * s;
        public static Vector3 operator *(Vector3 a, Vector3 b) => new Vector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z);
        public static Vector3 operator /(Vector3 v, float s) => new Vector3(v.X / s, v.Y / s, v.Z / s);
        public static bool operator ==(Vector3 a, Vector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => Num.GetHashCode();
        public override string ToString() => "{X:" + X + " Y:" + Y + " Z:" + Z + "}";
    }

    public struct Vector4
    {
        public float X, Y, Z, W;
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }
}

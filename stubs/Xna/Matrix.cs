// Stand-in for XNA Framework 2.0: Matrix (row vectors, v * M, right-handed).
using System.Xml.Serialization;
using SN = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        internal SN.Matrix4x4 Num => new SN.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        internal static Matrix Of(SN.Matrix4x4 m) => new Matrix
        {
            M11 = m.M11, M12 = m.M12, M13 = m.M13, M14 = m.M14, M21 = m.M21, M22 = m.M22, M23 = m.M23, M24 = m.M24,
            M31 = m.M31, M32 = m.M32, M33 = m.M33, M34 = m.M34, M41 = m.M41, M42 = m.M42, M43 = m.M43, M44 = m.M44
        };

        [XmlIgnore] public Vector3 Right { get => new Vector3(M11, M12, M13); set { M11 = value.X; M12 = value.Y; M13 = value.Z; } }
        [XmlIgnore] public Vector3 Left { get => -Right; set => Right = -value; }
        [XmlIgnore] public Vector3 Up { get => new Vector3(M21, M22, M23); set { M21 = value.X; M22 = value.Y; M23 = value.Z; } }
        [XmlIgnore] public Vector3 Down { get => -Up; set => Up = -value; }
        [XmlIgnore] public Vector3 Backward { get => new Vector3(M31, M32, M33); set { M31 = value.X; M32 = value.Y; M33 = value.Z; } }
        [XmlIgnore] public Vector3 Forward { get => -Backward; set => Backward = -value; }
        [XmlIgnore] public Vector3 Translation { get => new Vector3(M41, M42, M43); set { M41 = value.X; M42 = value.Y; M43 = value.Z; } }

        public static Matrix Identity => Of(SN.Matrix4x4.Identity);
        public static Matrix operator *(Matrix a, Matrix b) => Of(a.Num * b.Num);
        public static bool operator ==(Matrix a, Matrix b) => a.Num == b.Num;
        public static bool operator !=(Matrix a, Matrix b) => a.Num != b.Num;
        public override bool Equals(object o) => o is Matrix m && this == m;
        public override int GetHashCode() => Num.GetHashCode();

        public static Matrix Multiply(Matrix a, Matrix b) => a * b;
        public static Matrix Invert(Matrix m) { SN.Matrix4x4.Invert(m.Num, out var r); return Of(r); }
        public static Matrix CreateTranslation(Vector3 p) => Of(SN.Matrix4x4.CreateTranslation(p.Num));
        public static Matrix CreateTranslation(float x, float y, float z) => Of(SN.Matrix4x4.CreateTranslation(x, y, z));
        public static Matrix CreateRotationX(float radians) => Of(SN.Matrix4x4.CreateRotationX(radians));
        public static Matrix CreateRotationY(float radians) => Of(SN.Matrix4x4.CreateRotationY(radians));
        public static Matrix CreateRotationZ(float radians) => Of(SN.Matrix4x4.CreateRotationZ(radians));
        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle) => Of(SN.Matrix4x4.CreateFromAxisAngle(axis.Num, angle));
        public static Matrix CreateFromQuaternion(Quaternion q) => Of(SN.Matrix4x4.CreateFromQuaternion(q.Num));
        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 target, Vector3 up) =>
            Of(SN.Matrix4x4.CreateLookAt(cameraPosition.Num, target.Num, up.Num));
        public static Matrix CreatePerspective(float width, float height, float near, float far) =>
            Of(SN.Matrix4x4.CreatePerspective(width, height, near, far));
        public static Matrix CreatePerspectiveFieldOfView(float fov, float aspect, float near, float far) =>
            Of(SN.Matrix4x4.CreatePerspectiveFieldOfView(fov, aspect, near, far));
    }
}

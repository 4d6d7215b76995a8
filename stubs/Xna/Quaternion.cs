// Stand-in for XNA Framework 2.0: Quaternion.
using SN = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Quaternion
    {
        public float X, Y, Z, W;
        internal SN.Quaternion Num => new SN.Quaternion(X, Y, Z, W);
        static Quaternion Of(SN.Quaternion q) => new Quaternion { X = q.X, Y = q.Y, Z = q.Z, W = q.W };

        public static Quaternion CreateFromRotationMatrix(Matrix m) => Of(SN.Quaternion.CreateFromRotationMatrix(m.Num));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float amount) => Of(SN.Quaternion.Slerp(a.Num, b.Num, amount));
    }
}

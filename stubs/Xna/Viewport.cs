// Stand-in for XNA Framework 2.0: Viewport.
using SN = System.Numerics;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        public int X, Y, Width, Height;

        // Screen point (pixels from top-left, depth 0 = near, 1 = far) back to world space.
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            SN.Matrix4x4.Invert((world * view * projection).Num, out var inv);
            var ndc = new SN.Vector4((source.X - X) / Width * 2 - 1, 1 - (source.Y - Y) / Height * 2,
                source.Z, 1);
            var p = SN.Vector4.Transform(ndc, inv);
            return new Vector3(p.X / p.W, p.Y / p.W, p.Z / p.W);
        }
    }
}

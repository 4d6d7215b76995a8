// Stand-in for XNA Framework 2.0: BoundingBox, BoundingSphere, BoundingFrustum, Ray.
using SN = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min, Max;
        public BoundingBox(Vector3 min, Vector3 max) { Min = min; Max = max; }
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;
        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }
    }

    public struct Ray
    {
        public Vector3 Position, Direction;
        public Ray(Vector3 position, Vector3 direction) { Position = position; Direction = direction; }

        // Distance in units of Direction; 0 when starting inside, null on a miss.
        public float? Intersects(BoundingBox b)
        {
            float near = 0, far = float.MaxValue;
            if (Slab(Position.X, Direction.X, b.Min.X, b.Max.X, ref near, ref far)
                && Slab(Position.Y, Direction.Y, b.Min.Y, b.Max.Y, ref near, ref far)
                && Slab(Position.Z, Direction.Z, b.Min.Z, b.Max.Z, ref near, ref far))
                return near;
            return null;
        }

        static bool Slab(float p, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return p >= min && p <= max;
            float t1 = (min - p) / d, t2 = (max - p) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            if (t1 > near) near = t1;
            if (t2 < far) far = t2;
            return near <= far;
        }

        public float? Intersects(BoundingSphere s)
        {
            Vector3 o = Position - s.Center;
            float c = o.LengthSquared() - s.Radius * s.Radius;
            if (c <= 0) return 0;
            float a = Direction.LengthSquared(), b = Vector3.Dot(o, Direction), disc = b * b - a * c;
            if (disc < 0) return null;
            float t = (-b - (float)System.Math.Sqrt(disc)) / a;
            return t >= 0 ? t : (float?)null;
        }
    }

    /// <summary>
    /// A struct in this stub, while XNA's BoundingFrustum is a class, so a copy is a new value, yet
    /// copies share the same planes array.
    /// </summary>
    public struct BoundingFrustum
    {
        readonly SN.Vector4[] planes; // inside where dot(plane, (p, 1)) >= 0

        public BoundingFrustum(Matrix viewProjection)
        {
            Matrix m = viewProjection;
            var x = new SN.Vector4(m.M11, m.M21, m.M31, m.M41);
            var y = new SN.Vector4(m.M12, m.M22, m.M32, m.M42);
            var z = new SN.Vector4(m.M13, m.M23, m.M33, m.M43);
            var w = new SN.Vector4(m.M14, m.M24, m.M34, m.M44);
            planes = new[] { w + x, w - x, w + y, w - y, z, w - z };
        }

        // True when the box is inside or crosses the frustum.
        public bool Intersects(BoundingBox b)
        {
            foreach (var p in planes)
            {
                var v = new SN.Vector4(p.X > 0 ? b.Max.X : b.Min.X, p.Y > 0 ? b.Max.Y : b.Min.Y, p.Z > 0 ? b.Max.Z : b.Min.Z, 1);
                if (SN.Vector4.Dot(p, v) < 0) return false;
            }
            return true;
        }
    }
}

/*
 * Defines a vertex with a position, a normal and a colour, together with the matching XNA vertex
 * elements and byte stride, so that a VertexBuffer of these vertices can be bound and drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{

    public struct VertexPositionNormalColor
    {
        public Vector3 Position;

        public Vector3 Normal;   // 法線

        public Color Color;

        public VertexPositionNormalColor(Vector3 position, Vector3 normal, Color color)
        {
            Position = position;
            Normal = normal;
            Color = color;
        }

        /// <summary>
        /// The offsets are 0, 12 and 24 bytes on stream 0, and they must follow the field order of
        /// the struct.
        /// </summary>
        public static readonly VertexElement[] VertexElements = 
{ 
new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
new VertexElement(0, sizeof(float) * 3, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Normal, 0),
new VertexElement(0, sizeof(float) * 3 + sizeof(float) * 3, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0)
};

        /// <summary>
        /// The stride is 28 bytes: two 12-byte Vector3 values and a 4-byte packed Color, which is
        /// counted here as one float.
        /// </summary>
        public static readonly int Size = sizeof(float) * 3 + sizeof(float) * 3 + sizeof(float) * 1;
    }
}

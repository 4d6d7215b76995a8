// Stand-in for XNA Framework 2.0: the graphics device, its render states, vertex buffers and declarations, textures.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SD = System.Drawing;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum CullMode { None, CullClockwiseFace, CullCounterClockwiseFace }
    public enum Blend { Zero, One, SourceAlpha, InverseSourceAlpha }
    public enum PrimitiveType { LineList, LineStrip, TriangleList }
    public enum BufferUsage { None, WriteOnly }
    public enum VertexElementFormat { Vector2, Vector3, Color }
    public enum VertexElementMethod { Default }
    public enum VertexElementUsage { Position, Normal, Color, TextureCoordinate }

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    // Draws only what SpriteBatch draws, onto BackBuffer; 3D primitives draw nothing.
    public class GraphicsDevice
    {
        internal SD.Bitmap BackBuffer;
        internal List<string> DrawnStrings = new List<string>();

        internal GraphicsDevice(int width, int height) => Resize(width, height);

        public Viewport Viewport { get; private set; }
        public RenderState RenderState { get; } = new RenderState();
        public VertexDeclaration VertexDeclaration { get; set; }
        public VertexStreamCollection Vertices { get; } = new VertexStreamCollection();

        internal void Resize(int width, int height)
        {
            BackBuffer?.Dispose();
            BackBuffer = new SD.Bitmap(width, height);
            Viewport = new Viewport { Width = width, Height = height };
        }

        public void Clear(Color color)
        {
            using (var g = SD.Graphics.FromImage(BackBuffer)) g.Clear(color.ToDrawing());
            DrawnStrings.Clear();
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
    }

    /// <summary>
    /// These values are only stored and nothing drawn here reads them, unlike XNA, where they set
    /// how the device renders.
    /// </summary>
    public class RenderState
    {
        public CullMode CullMode { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public bool DepthBufferEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
    }

    public class VertexStreamCollection
    {
        /// <summary>
        /// There is one stream, so any index but 0 throws IndexOutOfRangeException, unlike XNA,
        /// whose device has several vertex streams.
        /// </summary>
        readonly VertexStream[] streams = { new VertexStream() };

        public VertexStream this[int index] => streams[index];
    }

    public class VertexStream
    {
        internal VertexBuffer Buffer;
        internal int Offset, Stride;

        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride)
        {
            Buffer = vertexBuffer;
            Offset = offsetInBytes;
            Stride = vertexStride;
        }
    }

    public class VertexBuffer
    {
        internal Array Data;

        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage) => SizeInBytes = sizeInBytes;

        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int elementCount, BufferUsage usage)
            : this(graphicsDevice, Marshal.SizeOf(vertexType) * elementCount, usage) { }

        public int SizeInBytes { get; }

        /// <summary>
        /// There is no size check: an array longer than the buffer is kept whole, where XNA throws.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct => Data = (T[])data.Clone();
    }

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat,
            VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
        {
            Stream = stream;
            Offset = offset;
            VertexElementFormat = elementFormat;
            VertexElementMethod = elementMethod;
            VertexElementUsage = elementUsage;
            UsageIndex = usageIndex;
        }

        public short Stream { get; }
        public short Offset { get; }
        public VertexElementFormat VertexElementFormat { get; }
        public VertexElementMethod VertexElementMethod { get; }
        public VertexElementUsage VertexElementUsage { get; }
        public byte UsageIndex { get; }
    }

    public class VertexDeclaration
    {
        internal readonly VertexElement[] Elements;

        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements) => Elements = elements;
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        public const int SizeInBytes = 16;

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0),
        };
    }

    public struct VertexPositionNormalTexture
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;

        public VertexPositionNormalTexture(Vector3 position, Vector3 normal, Vector2 textureCoordinate)
        {
            Position = position;
            Normal = normal;
            TextureCoordinate = textureCoordinate;
        }

        public const int SizeInBytes = 32;

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Normal, 0),
            new VertexElement(0, 24, VertexElementFormat.Vector2, VertexElementMethod.Default, VertexElementUsage.TextureCoordinate, 0),
        };
    }

    public class Texture2D : IDisposable
    {
        internal readonly SD.Bitmap Image;

        internal Texture2D(SD.Bitmap image) => Image = image;

        public int Width => Image.Width;
        public int Height => Image.Height;

        public void Dispose() => Image.Dispose();
    }
}

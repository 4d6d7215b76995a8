// Stand-in for XNA Framework 2.0: Color.
using System;
using SD = System.Drawing;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public Color(int r, int g, int b) : this(Clamp(r), Clamp(g), Clamp(b), 255) { }

        public Color(Vector4 rgba) : this(Unit(rgba.X), Unit(rgba.Y), Unit(rgba.Z), Unit(rgba.W)) { }

        Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        static byte Clamp(int v) => (byte)Math.Max(0, Math.Min(255, v));
        static byte Unit(float v) => Clamp((int)Math.Round(v * 255));
        static Color From(SD.Color c) => new Color(c.R, c.G, c.B, c.A);

        internal SD.Color ToDrawing() => SD.Color.FromArgb(A, R, G, B);

        public static Color Black => From(SD.Color.Black);
        public static Color Blue => From(SD.Color.Blue);
        public static Color CornflowerBlue => From(SD.Color.CornflowerBlue);
        public static Color DarkRed => From(SD.Color.DarkRed);
        public static Color DarkSlateBlue => From(SD.Color.DarkSlateBlue);
        public static Color Gray => From(SD.Color.Gray);
        public static Color Green => From(SD.Color.Green);
        public static Color MidnightBlue => From(SD.Color.MidnightBlue);
        public static Color Orange => From(SD.Color.Orange);
        public static Color Red => From(SD.Color.Red);
        public static Color Silver => From(SD.Color.Silver);
        public static Color Wheat => From(SD.Color.Wheat);
        public static Color White => From(SD.Color.White);
        public static Color Yellow => From(SD.Color.Yellow);
    }
}

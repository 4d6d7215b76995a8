// Stand-in for XNA Framework 2.0: MathHelper.
namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float Pi = (float)System.Math.PI;
        public const float PiOver2 = Pi / 2, PiOver4 = Pi / 4, TwoPi = Pi * 2;
        public static float ToRadians(float degrees) => degrees * (Pi / 180);
        public static float ToDegrees(float radians) => radians * (180 / Pi);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }
}

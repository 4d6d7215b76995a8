// Stand-in for XNA Framework 2.0: SpriteBatch and SpriteFont, drawn onto the device's back buffer with System.Drawing.
using SD = System.Drawing;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteFont
    {
        internal readonly SD.Font Font;

        internal SpriteFont(SD.Font font) => Font = font;
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        SD.Graphics canvas;

        public SpriteBatch(GraphicsDevice graphicsDevice) => device = graphicsDevice;

        /// <summary>
        /// Each Draw paints at once, while XNA's default deferred mode holds sprites until End.
        /// </summary>
        public void Begin() => canvas = SD.Graphics.FromImage(device.BackBuffer);

        // The tint is not applied.
        public void Draw(Texture2D texture, Vector2 position, Color color) =>
            canvas.DrawImage(texture.Image, position.X, position.Y, texture.Width, texture.Height);

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            device.DrawnStrings.Add(text);
            using (var brush = new SD.SolidBrush(color.ToDrawing()))
                canvas.DrawString(text, spriteFont.Font, brush, position.X, position.Y);
        }

        public void End()
        {
            canvas.Dispose();
            canvas = null;
        }
    }
}

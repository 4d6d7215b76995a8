/*
 * Builds a line-list vertex buffer for a wire sphere of radius m_半径 about its local origin and
 * draws it with a caller-supplied effect. Initialize needs the graphics device and must run before
 * any draw. Draw sets WorldViewProj from 単位行列 and pos, then Draw2 binds the buffer and draws 線数
 * lines in each pass.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
    /// <summary>
    /// Sphere of lines with its poles on the Y axis: circles of latitude, the equator in its own
    /// colour, and meridians when asked for. With 分割数 = 0 it is the equator ring alone.
    /// </summary>
    class 線球 : 基本Model
    {
        const int 円分割 = 32;
        float m_半径;
        int m_分割数;
        bool m_b経線;
        Color m_線色;
        Color m_赤道色;
        VertexDeclaration decl = null;
        VertexBuffer vb = null;
        int 線数 = 0;

        public 線球(float 半径, int 分割数, bool b経線, Color 線色, Color 赤道色)
        {
            m_半径 = 半径;
            m_分割数 = 分割数;
            m_b経線 = b経線;
            m_線色 = 線色;
            m_赤道色 = 赤道色;
        }

        public void Initialize(GraphicsDeviceManager graphics)
        {
            List<VertexPositionColor> lines = new List<VertexPositionColor>();
            // 緯線: evenly spaced between the poles, then the equator.
            for (int i = 1; i <= m_分割数; i++)
            {
                // A polar angle of π·i/(n+1) spaces the circles evenly without reaching the poles.
                // With 分割数 = 3 they fall at 45°, 90° and 135°, so the middle one lies on the
                // equator and is drawn over again in the equator colour.
                add緯線(lines, MathHelper.Pi * i / (m_分割数 + 1), m_線色);
            }
            add緯線(lines, MathHelper.PiOver2, m_赤道色);
            // 経線: half circles from pole to pole.
            for (int i = 0; m_b経線 && i < m_分割数; i++)
            {
                // Meridians are 360°/分割数 apart and each is half a circle, so 分割数 = 4 gives 0°,
                // 90°, 180° and 270°, which join into two full great circles.
                float 経度 = MathHelper.TwoPi * i / m_分割数;
                for (int n = 0; n < 円分割; n++)
                {
                    lines.Add(new VertexPositionColor(球面(MathHelper.Pi * n / 円分割, 経度), m_線色));
                    lines.Add(new VertexPositionColor(球面(MathHelper.Pi * (n + 1) / 円分割, 経度), m_線色));
                }
            }
            // Each line takes two vertices of its own. For example, 分割数 = 3 with meridians gives
            // (3 + 1 + 3) × 32 = 224 lines, or 448 vertices.
            線数 = lines.Count / 2;
            decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
            vb = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), lines.Count, BufferUsage.WriteOnly);
            vb.SetData(lines.ToArray());
        }

        void add緯線(List<VertexPositionColor> lines, float 極角, Color col)
        {
            for (int n = 0; n < 円分割; n++)
            {
                lines.Add(new VertexPositionColor(球面(極角, MathHelper.TwoPi * n / 円分割), col));
                // The last segment ends at 2π, the same point where the first one starts, which
                // closes the ring.
                lines.Add(new VertexPositionColor(球面(極角, MathHelper.TwoPi * (n + 1) / 円分割), col));
            }
        }

        /// <summary>極角（Y軸から）と経度から球面上の点</summary>
        Vector3 球面(float 極角, float 経度)
        {
            // This is the radius of the circle at that polar angle. Y takes the cosine, so 極角 0 is
            // the +Y pole.
            float r = m_半径 * (float)Math.Sin(極角);
            return new Vector3(r * (float)Math.Cos(経度), m_半径 * (float)Math.Cos(極角), r * (float)Math.Sin(経度));
        }

        public void Draw(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj)
        {
            effect.Parameters["WorldViewProj"].SetValue(単位行列 * Matrix.CreateTranslation(pos) * view * proj);
            Draw2(graphics, effect);
        }

        /// <summary>The effect already holds the matrix.</summary>
        public void Draw2(GraphicsDeviceManager graphics, Effect effect)
        {
            graphics.GraphicsDevice.VertexDeclaration = decl;
            graphics.GraphicsDevice.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList, 0, 線数);
                pass.End();
            }
            effect.End();
        }
    }
}

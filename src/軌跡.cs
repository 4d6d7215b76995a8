/*
 * Records a unit's positions in a fixed ring of 4096 colored vertices indexed by GameCount and
 * draws the latest stretch as line strips. Initialize must run first to create the vertex
 * declaration, the ring buffer and a two-vertex link buffer. 設定 writes one slot and uploads the
 * whole array, 初期化 fills every slot with one position, and Draw takes the window ending just
 * before the current slot, splitting it in two and adding the link line when it crosses the end of
 * the ring.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
    /// <summary>
    /// ユニットの移動軌跡をリングバッファで記録して線で表示します。
    /// </summary>
    class 軌跡
    {
        VertexBuffer vb軌跡;
        VertexBuffer vb接続;
        VertexDeclaration decl = null;
        VertexPositionColor[] vpc軌跡 = null;
        VertexPositionColor[] vpc接続 = null;
        Color m_col軌跡 = Color.Red;
        /// <summary>
        /// Ring length; GameCount modulo this picks the slot, so GameCount is expected to be
        /// non-negative.
        /// </summary>
        int vb軌跡size = 4096;

        public Color col軌跡
        {
            set { m_col軌跡 = value; }
        }

        public 軌跡()
        {
        }

        public void Initialize(GraphicsDeviceManager graphics)
        {
            decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
            vb軌跡 = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), vb軌跡size, BufferUsage.None);
            vpc軌跡 = new VertexPositionColor[vb軌跡size];
            vb接続 = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor), 2, BufferUsage.None);
            vpc接続 = new VertexPositionColor[2];
        }

        /// <summary>
        /// 現在位置を軌跡に記録します。
        /// </summary>
        public void 設定(Vector3 pos, int GameCount)
        {
            // Example: GameCount 4100 writes slot 4; the whole array is uploaded on every call,
            // not just the changed slot.
            int idx = GameCount % vb軌跡size;
            vpc軌跡[idx].Position = pos;
            vpc軌跡[idx].Color = m_col軌跡;
            vb軌跡.SetData<VertexPositionColor>(vpc軌跡);

            // バッファの末尾と先頭をつなぐ線
            if (idx == vb軌跡size - 1)
            {
                // vb接続 keeps the last ring slot in vertex 0 and slot 0 in vertex 1, so a single
                // line can bridge the jump from the end of the ring back to the start.
                vpc接続[0].Position = pos;
                vpc接続[0].Color = m_col軌跡;
                vb接続.SetData<VertexPositionColor>(vpc接続);
            }
            if (idx == 0)
            {
                vpc接続[1].Position = pos;
                vpc接続[1].Color = m_col軌跡;
                vb接続.SetData<VertexPositionColor>(vpc接続);
            }
        }

        /// <summary>
        /// 軌跡を全部指定位置で初期化します。
        /// </summary>
        public void 初期化(Vector3 pos)
        {
            // Does nothing before Initialize; otherwise every slot and both link vertices take
            // pos, so earlier segments collapse to a point.
            if (vb軌跡 == null) return;

            for (int i = 0; i < vpc軌跡.Length; i++)
            {
                vpc軌跡[i].Position = pos;
                vpc軌跡[i].Color = m_col軌跡;
            }
            vb軌跡.SetData<VertexPositionColor>(vpc軌跡);

            vpc接続[0].Position = pos;
            vpc接続[0].Color = m_col軌跡;
            vpc接続[1].Position = pos;
            vpc接続[1].Color = m_col軌跡;
            vb接続.SetData<VertexPositionColor>(vpc接続);
        }

        public void Draw(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj, int GameCount, int 軌跡長)
        {
            // Positions are stored in world space, so only view × projection is applied.
            effect.Parameters["WorldViewProj"].SetValue(view * proj);
            graphics.GraphicsDevice.VertexDeclaration = decl;

            int start = 0;
            int count = 0;
            int now = GameCount % vb軌跡size;
            graphics.GraphicsDevice.Vertices[0].SetSource(vb軌跡, 0, VertexPositionColor.SizeInBytes);

            // A window that crosses the start of the ring is drawn in two pieces. Example with 軌跡長
            // 100 and now 30: the tail strip starts at 4025 with 70 segments, covering slots 4025
            // to 4095; the head strip covers slots 0 to 29 with 29 segments; the link joins 4095
            // and 0.
            if (now <= 軌跡長)
            {
                // バッファ末尾側の部分
                start = vb軌跡size - 1 - (軌跡長 - now);
                count = 軌跡長 - now;
                if (0 < count)
                {
                    DrawPrimitives(graphics, effect, PrimitiveType.LineStrip, start, count);
                }
                start = 0;
                count = now - 1;
            }
            else
            {
                // One strip covers slots now − 101 to now − 1; example: now 500 draws 100 segments
                // over slots 399 to 499.
                start = now - (軌跡長 + 1);
                count = 軌跡長;
            }

            if (0 < count)
            {
                DrawPrimitives(graphics, effect, PrimitiveType.LineStrip, start, count);
            }

            // The link line is drawn only while the window wraps.
            if (now < 軌跡長)
            {
                graphics.GraphicsDevice.Vertices[0].SetSource(vb接続, 0, VertexPositionColor.SizeInBytes);
                DrawPrimitives(graphics, effect, PrimitiveType.LineList, 0, 1);
            }
        }

        void DrawPrimitives(GraphicsDeviceManager graphics, Effect effect, PrimitiveType type, int start, int count)
        {
            // The device call sits inside the Begin/End pairs of the effect and of each of its
            // passes, as the XNA effect API pairs them.
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawPrimitives(type, start, count);
                pass.End();
            }
            effect.End();
        }
    }
}

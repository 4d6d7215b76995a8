/*
 * Builds a cubic grid of regular tetrahedra centred on the origin, with flat per-face normals, and
 * uploads the vertices to a vertex buffer once. Initialize fills the declaration, the buffer and
 * the tetrahedron count, and Draw reads all three, so Initialize must run before Draw. Calling
 * Initialize again replaces all three.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

//正4面体で敷き詰める

namespace torbelix
{
    /// <summary>
    /// A gSize³ cube of identical tetrahedra, each one stored as four separate triangles (12
    /// vertices).
    /// </summary>
    class 正4面体グリッド : 基本Model
    {
        /// <summary>
        /// CPU-side copy of every vertex. It is filled in Initialize and copied into vバッファ by
        /// SetData.
        /// </summary>
        VertexPositionNormalColor[] Vertices;
        VertexBuffer vバッファ;
        VertexDeclaration v宣言 = null;
        int m_正4面体数 = 0;
        public 正4面体グリッド() { }
        /// <summary>
        /// len is the edge length, gSize the number of tetrahedra along each axis, and g間隔 the
        /// distance between neighbouring centres.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphics, float len, int gSize, float g間隔)
        {
            // Example: gSize 3 gives 27 tetrahedra and 324 vertices.
            int vertexCount = 4 * 3 * (gSize * gSize * gSize); //4面体 

            // Draw uses the tetrahedron count for the triangle count.
            m_正4面体数 = gSize * gSize * gSize;

            // Centres the grid on the origin. With spacing 2 and gSize 3, the offsets are -2, 0
            // and 2.
            float gOffset = g間隔 * ((gSize - 1) * 0.5f);

            v宣言 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalColor.VertexElements);
            // WriteOnly fits here because the buffer is only ever written, once, through SetData
            // at the end of this method.
            vバッファ = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionNormalColor), vertexCount, BufferUsage.WriteOnly);
            Vertices = new VertexPositionNormalColor[vertexCount];
            // Every vertex gets this single colour, so faces differ only through their normals.
            Color Color = Color.MidnightBlue;


            //参考 a丸四面体
            float s = len / 2.0f;       // 辺の長さの二分の一
            // With h = s·√2/2, every edge is 2s = len. For example, v0 to v2 is √(s² + 4h² + s²) =
            // 2s, so the tetrahedron is regular.
            float h = (float)Math.Sqrt((2.0)) / 2.0f * s; // テトラヘドロンの高さ

            // 頂点座標
            Vector3 v0 = new Vector3(-s, h, 0);    // 四面体頂点 
            // v0 and v1 lie along X at height h, and v2 and v3 lie along Z at height -h. The
            // centroid is therefore the origin, and each grid offset becomes the tetrahedron's
            // centre.
            Vector3 v1 = new Vector3(s, h, 0);    // 書く基本図形の場合は十字に交差する座標
            Vector3 v2 = new Vector3(0, -h, -s);    // 回転はGrid側で制御する。
            Vector3 v3 = new Vector3(0, -h, s);


            Vector3 norm0, norm1, norm2, norm3;

            // A zero placeholder normal. The real face normals are written below, once all 12
            // positions exist.
            Vector3 g = Vector3.Zero;
            // Advances by 12 per tetrahedron and ends equal to vertexCount.
            int Verteces_Step = 0;

            for (int x = 0; x < gSize; x++)
            {
                for (int y = 0; y < gSize; y++)
                {
                    // z is the innermost loop, so consecutive 12-vertex blocks step along z first.
                    for (int z = 0; z < gSize; z++)
                    {
                        Vector3 gridOffset = new Vector3(g間隔 * x - gOffset, g間隔 * y - gOffset, g間隔 * z - gOffset);

                        // Each triangle leaves out a different corner: the four faces omit v2, v3,
                        // v0 and v1 in turn, so together they close the solid.
                        Vertices[Verteces_Step] = new VertexPositionNormalColor(v0 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 1] = new VertexPositionNormalColor(v3 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 2] = new VertexPositionNormalColor(v1 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 3] = new VertexPositionNormalColor(v1 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 4] = new VertexPositionNormalColor(v2 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 5] = new VertexPositionNormalColor(v0 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 6] = new VertexPositionNormalColor(v3 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 7] = new VertexPositionNormalColor(v2 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 8] = new VertexPositionNormalColor(v1 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 9] = new VertexPositionNormalColor(v2 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 10] = new VertexPositionNormalColor(v3 + gridOffset, g, Color);
                        Vertices[Verteces_Step + 11] = new VertexPositionNormalColor(v0 + gridOffset, g, Color);

                        //法線座標

                        int tmpA = Verteces_Step;
                        // Each group of three vertices is one face. The vertex order above decides
                        // which way each normal points.
                        norm0 = NormalFromTriangle_法線設定2(Vertices[tmpA].Position, Vertices[1 + tmpA].Position, Vertices[2 + tmpA].Position);
                        // Moves to the first vertex of the next face.
                        tmpA += 3;
                        norm1 = NormalFromTriangle_法線設定2(Vertices[tmpA].Position, Vertices[1 + tmpA].Position, Vertices[2 + tmpA].Position);
                        tmpA += 3;
                        norm2 = NormalFromTriangle_法線設定2(Vertices[tmpA].Position, Vertices[1 + tmpA].Position, Vertices[2 + tmpA].Position);
                        tmpA += 3;
                        norm3 = NormalFromTriangle_法線設定2(Vertices[tmpA].Position, Vertices[1 + tmpA].Position, Vertices[2 + tmpA].Position);

                        // All three vertices of a face share its normal, which gives flat shading
                        // and replaces the zero placeholder g.
                        Vertices[Verteces_Step].Normal = norm0;
                        Vertices[Verteces_Step + 1].Normal = norm0;
                        Vertices[Verteces_Step + 2].Normal = norm0;
                        Vertices[Verteces_Step + 3].Normal = norm1;
                        Vertices[Verteces_Step + 4].Normal = norm1;
                        Vertices[Verteces_Step + 5].Normal = norm1;
                        Vertices[Verteces_Step + 6].Normal = norm2;
                        Vertices[Verteces_Step + 7].Normal = norm2;
                        Vertices[Verteces_Step + 8].Normal = norm2;
                        Vertices[Verteces_Step + 9].Normal = norm3;
                        Vertices[Verteces_Step + 10].Normal = norm3;
                        Vertices[Verteces_Step + 11].Normal = norm3;
                        Verteces_Step += 12;
                    }
                }

            }


            // Runs after the loop, so the buffer gets the final positions and normals in one
            // upload.
            vバッファ.SetData<VertexPositionNormalColor>(Vertices);

        }
        /// <summary>
        /// Renders at pos using the buffer and count set by Initialize.
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
        {

            // XNA multiplies row vectors, so 単位行列 is applied first and the translation to pos
            // second.
            effect.World = 単位行列 * Matrix.CreateTranslation(pos);
            effect.View = view;
            effect.Projection = proj;
            // VertexColorEnabled is not set here, so whether the vertex colour shows depends on
            // the effect state left by earlier calls.
            effect.TextureEnabled = false;
            graphics.GraphicsDevice.VertexDeclaration = v宣言;  //追加
            // Binds stream 0 from offset 0 with a stride of one vertex. This must match the
            // declaration set on the line above.
            graphics.GraphicsDevice.Vertices[0].SetSource(vバッファ, 0, VertexPositionNormalColor.Size);  //追加
            // Each pass draws between its own Begin and End, inside the effect's Begin and End.
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // Four triangles per tetrahedron.
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, m_正4面体数 * 4);
                pass.End();
            }

            effect.End();


        }
    }
}

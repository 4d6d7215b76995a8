/*
 * Builds a regular tetrahedron as four shaded triangles and draws it either once at the model's
 * position or as a cube-shaped grid of translated copies. Initialize fills a twelve-vertex buffer
 * without indices, three vertices per face. Draw uses the inherited 単位行列 and pos, while Drawグリッド
 * ignores both and places each copy by translation only. Call Initialize before either draw
 * method.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace torbelix {
    class 正4面体 : 基本Model {
        VertexBuffer vb = null;
        VertexDeclaration decl = null;
        VertexPositionColor[] vpc = null;

        public 正4面体() { }
        public void Initialize(GraphicsDeviceManager graphics, float size) {

            decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);

            vb = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor),
                                        4 * 3, BufferUsage.WriteOnly);

            vpc = new VertexPositionColor[12];

            float r = size / 2;
            // With r = size/2 and r2 = r·√2/2, every edge has length 2r, which equals size. For
            // size = 2, p0 to p1 spans 2 on X, and p0 to p2 is √(1 + 2 + 1) = 2.
            float r2 = (float)Math.Sqrt(2) / 2 * r;

            Vector3 p0 = new Vector3(-r, r2, 0);
            Vector3 p1 = new Vector3(r, r2, 0);
            Vector3 p2 = new Vector3(0, -r2, -r);
            Vector3 p3 = new Vector3(0, -r2, r);

            // Each face lists its corners in its own order, so one shared corner gets a different
            // colour on different faces.
            vpc[0].Position = p0;
            vpc[1].Position = p1;
            vpc[2].Position = p2;

            vpc[3].Position = p1;
            vpc[4].Position = p0;
            vpc[5].Position = p3;

            vpc[6].Position = p1;
            vpc[7].Position = p3;
            vpc[8].Position = p2;

            vpc[9].Position = p0;
            vpc[10].Position = p2;
            vpc[11].Position = p3;



            // The first, second and third corner of every face get the same three greys, so every
            // face shows the same shading gradient.
            vpc[0].Color = new Color(128, 128, 128);
            vpc[1].Color = new Color(73, 73, 73);
            vpc[2].Color = new Color(23, 23, 23);

            vpc[3].Color = new Color(128, 128, 128);
            vpc[4].Color = new Color(73, 73, 73);
            vpc[5].Color = new Color(23, 23, 23);

            vpc[6].Color = new Color(128, 128, 128);
            vpc[7].Color = new Color(73, 73, 73);
            vpc[8].Color = new Color(23, 23, 23);


            vpc[9].Color = new Color(128, 128, 128);
            vpc[10].Color = new Color(73, 73, 73);
            vpc[11].Color = new Color(23, 23, 23);

            vb.SetData(vpc);


        }


        public void Draw(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj) {

            Matrix world = 単位行列 * Matrix.CreateTranslation(pos);

            Matrix wvp = world * view * proj;
            effect.Parameters["WorldViewProj"].SetValue(wvp);


            graphics.GraphicsDevice.VertexDeclaration = decl;
            graphics.GraphicsDevice.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes) {
                pass.Begin();
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList,
                                                       0, 4);
                pass.End();
            }
            effect.End();
        }
        public void Drawグリッド(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj, int size, float グリッド間隔, Vector3 グリッドpos) {


            Matrix matWorld, wvp;

            Matrix V_P = view * proj;

            // All copies share one buffer, so the declaration and the vertex source are bound
            // once, outside the loops.
            graphics.GraphicsDevice.VertexDeclaration = decl;
            graphics.GraphicsDevice.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);

            Vector3 v;
            // The shift centres the grid on グリッドpos. With size = 3 and spacing 10, the shift is 10
            // and the offsets run −10, 0, 10. With size = 1 there is a single copy at グリッドpos, and
            // with size ≤ 0 nothing is drawn.
            float まと中心シフト = グリッド間隔 * ((size - 1) * 0.5f);
            for (int x = 0; x < size; x++) {
                for (int y = 0; y < size; y++) {
                    for (int z = 0; z < size; z++) {
                        v = new Vector3(グリッド間隔 * x - まと中心シフト, グリッド間隔 * y - まと中心シフト, グリッド間隔 * z - まと中心シフト);
                        v = v + グリッドpos;
                        matWorld = Matrix.CreateTranslation(v);
                        // Only a translation goes into the world matrix, so every grid copy keeps
                        // the base orientation whatever 単位行列 holds.
                        wvp = matWorld * V_P;


                        // The matrix is set before each Begin, so each copy is drawn at its own
                        // position.
                        effect.Parameters["WorldViewProj"].SetValue(wvp);
                        effect.Begin();
                        foreach (EffectPass pass in effect.CurrentTechnique.Passes) {
                            pass.Begin();
                            graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList,
                                                                   0, 4);
                            pass.End();
                        }
                        effect.End();
                    }
                }
            }
        }
    }
}

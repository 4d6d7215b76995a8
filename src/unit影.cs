/*
 * Draws a flat black line marker in the local XZ plane at the model's position. Initialize builds
 * the vertices once into a vertex buffer, and Draw places them using the inherited 単位行列 and pos
 * and renders them as a line list. Call Initialize before Draw, because the declaration and the
 * buffer stay null until then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix {
    class unit影 : 基本Model {
        VertexBuffer vbUnit = null;
        VertexDeclaration decl = null;
        VertexPositionColor[] vpcUnit = null;

        public unit影() { }
        public void Initialize(GraphicsDeviceManager graphics, float 半径) {
            float unitSize = 半径;

            decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);

            // Every vertex lies at half of 半径 from the origin. With 半径 = 4, the points reach ±2 on
            // X and Z.
            unitSize = 半径 / 2;
            vbUnit = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor),
                                        6 + 6, BufferUsage.WriteOnly);

            // The eight vertices form four lines: the X and Z crossbars, then two diagonals from
            // +X and -X to +Z that make a point aimed at +Z.
            vpcUnit = new VertexPositionColor[8];

            int p = 0;
            vpcUnit[p].Position = new Vector3(-unitSize, 0, 0);
            vpcUnit[p].Color = Color.Black;
            p++;
            vpcUnit[p].Position = new Vector3(unitSize, 0, 0);
            vpcUnit[p].Color = Color.Black;
            p++;

            vpcUnit[p].Position = new Vector3(0, 0, -unitSize);
            vpcUnit[p].Color = Color.Black;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.Black;
            p++;

            vpcUnit[p].Position = new Vector3(unitSize, 0, 0);
            vpcUnit[p].Color = Color.Black;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.Black;
            p++;

            vpcUnit[p].Position = new Vector3(-unitSize, 0, 0);
            vpcUnit[p].Color = Color.Black;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.Black;
            p++;

            vbUnit.SetData(vpcUnit);


        }


        public void Draw(GraphicsDeviceManager graphics, Effect effect2, Matrix view, Matrix proj) {

            // 単位行列 supplies the orientation and the translation is applied after it, so the marker
            // turns about its own centre before it is moved to pos.
            Matrix world = 単位行列 * Matrix.CreateTranslation(pos);

            Matrix wvp = world * view * proj;
            effect2.Parameters["WorldViewProj"].SetValue(wvp);


            graphics.GraphicsDevice.VertexDeclaration = decl;
            graphics.GraphicsDevice.Vertices[0].SetSource(vbUnit, 0, VertexPositionColor.SizeInBytes);
            effect2.Begin();
            foreach (EffectPass pass in effect2.CurrentTechnique.Passes) {
                pass.Begin();
                // A line list of four primitives reads eight vertices, which are exactly the ones
                // written by Initialize.
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList,
                                                       0, 4);
                pass.End();
            }
            effect2.End();
        }
    }
}

/*
 * Draws a unit marker made of a 線球 and coloured axes, plus a variant that draws only the axes at a
 * fixed offset. Initialize creates the 線球 and fills three vertex buffers: one for the axes and two
 * 33-vertex circles. Draw copies pos and 単位行列 into the 線球 so it follows this unit, draws it with
 * effect2, then draws the axes as lines with the same effect. Call Initialize before either draw
 * method, because the buffers and the 線球 are created there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace torbelix {
    class unit球 : 基本Model {
        VertexBuffer vbUnit = null;
        VertexBuffer vb射程1 = null;
        VertexBuffer vb射程2 = null;
        VertexDeclaration decl = null;
        VertexPositionColor[] vpcUnit = null;
        VertexPositionColor[] vpc射程1 = null;
        VertexPositionColor[] vpc射程2 = null;
        線球 unit線球;

        public unit球() { }
        public void Initialize(GraphicsDeviceManager graphics, float 半径) {
            float unitSize = 半径;

            unit線球 = new 線球(unitSize, 4, true, new Color(new Vector4(1f, 1f, 1f, 1f)), new Color(new Vector4(1f, 0f, 0f, 1f)));
            unit線球.Initialize(graphics);

            decl = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);

            // The axes use half of 半径, while the circles below switch back to the full 半径, which
            // they use only as their Z height.
            unitSize = 半径 / 2;
            vbUnit = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor),
                                        6 + 6, BufferUsage.WriteOnly);

            // The twelve vertices form six lines. X is red and Z is blue, both spanning negative
            // to positive. Y is green and runs only from the origin to +Y. Three dark slate blue
            // lines run from +X, +Y and -X to +Z and mark the +Z direction.
            vpcUnit = new VertexPositionColor[6 + 6];

            int p = 0;
            vpcUnit[p].Position = new Vector3(-unitSize, 0, 0);
            vpcUnit[p].Color = Color.Red;
            p++;
            vpcUnit[p].Position = new Vector3(unitSize, 0, 0);
            vpcUnit[p].Color = Color.Red;
            p++;

            vpcUnit[p].Position = new Vector3(0, 0, 0);
            vpcUnit[p].Color = Color.Green;
            p++;
            vpcUnit[p].Position = new Vector3(0, unitSize, 0);
            vpcUnit[p].Color = Color.Green;
            p++;

            vpcUnit[p].Position = new Vector3(0, 0, -unitSize);
            vpcUnit[p].Color = Color.Blue;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.Blue;
            p++;

            vpcUnit[p].Position = new Vector3(unitSize, 0, 0);
            vpcUnit[p].Color = Color.DarkSlateBlue;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.DarkSlateBlue;
            p++;

            vpcUnit[p].Position = new Vector3(0, unitSize, 0);
            vpcUnit[p].Color = Color.DarkSlateBlue;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.DarkSlateBlue;
            p++;

            vpcUnit[p].Position = new Vector3(-unitSize, 0, 0);
            vpcUnit[p].Color = Color.DarkSlateBlue;
            p++;
            vpcUnit[p].Position = new Vector3(0, 0, unitSize);
            vpcUnit[p].Color = Color.DarkSlateBlue;
            p++;

            vbUnit.SetData(vpcUnit);
            unitSize = 半径;

            vb射程1 = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor),
                                       32 + 1, BufferUsage.WriteOnly);
            vpc射程1 = new VertexPositionColor[32 + 1];
            // The circle radius is fixed at 1.5 and does not scale with 半径; only the Z height of
            // the ring depends on 半径.
            float r = 1.5f;
            // Thirty-three points over 32 angle steps make the last point repeat the first, which
            // closes the loop. For example, n = 8 gives the angle π/2, so x = 1 and y = 0, and the
            // point is (0, r, 半径).
            for (int n = 0; n < 32 + 1; n++) {
                float x = (float)Math.Sin(Math.PI * 2 / 32 * n);
                float y = (float)Math.Cos(Math.PI * 2 / 32 * n);

                float x1 = r * y;
                float y1 = r * x;
                vpc射程1[n].Position = new Vector3(x1, y1, unitSize);
                vpc射程1[n].Color = Color.Yellow;
            }
            vb射程1.SetData(vpc射程1);

            vb射程2 = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionColor),
                                       32 + 1, BufferUsage.WriteOnly);
            vpc射程2 = new VertexPositionColor[32 + 1];
            // The second ring is built the same way, with radius 1.0 and in blue.
            r = 1.0f;
            for (int n = 0; n < 32 + 1; n++) {
                float x = (float)Math.Sin(Math.PI * 2 / 32 * n);
                float y = (float)Math.Cos(Math.PI * 2 / 32 * n);

                float x1 = r * y;
                float y1 = r * x;
                vpc射程2[n].Position = new Vector3(x1, y1, unitSize);
                vpc射程2[n].Color = Color.Blue;
            }
            vb射程2.SetData(vpc射程2);
        }


        public void Draw(GraphicsDeviceManager graphics, Effect effect, Effect effect2, Matrix view, Matrix proj) {

            Matrix world = 単位行列 * Matrix.CreateTranslation(pos);


            Matrix wvp = world * view * proj;
            effect2.Parameters["WorldViewProj"].SetValue(wvp);
            // Both effects receive the same matrix, but only effect2 is used for drawing in this
            // method.
            effect.Parameters["WorldViewProj"].SetValue(wvp);

            graphics.GraphicsDevice.VertexDeclaration = decl;
            //unit線球を表示する
            unit線球.pos = pos;
            // Copying pos and 単位行列 on every draw keeps the 線球 at this unit's current place and
            // orientation.
            unit線球.単位行列 = 単位行列;

            unit線球.Draw(graphics, effect2, view, proj);



            //XYZ軸を表示する。
            graphics.GraphicsDevice.Vertices[0].SetSource(vbUnit, 0, VertexPositionColor.SizeInBytes);
            effect2.Begin();
            foreach (EffectPass pass in effect2.CurrentTechnique.Passes) {
                pass.Begin();
                // Six line primitives read all twelve axis vertices.
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList,
                                                       0, 6);
                pass.End();
            }
            effect2.End();
        }

        public void Draw方位表示(GraphicsDeviceManager graphics, Effect effect2, Matrix view, Matrix proj) {

            Matrix world = 単位行列 * Matrix.CreateTranslation(pos);

            Matrix wvp = world * view * proj;
            // In this row-vector convention M41 to M43 hold the translation row. Overwriting them
            // after projection drops pos and puts the axes at a fixed clip-space offset. The
            // rotation from 単位行列 and view is kept, so the axes show orientation only.
            wvp.M41 = 8;
            wvp.M42 = 8;
            wvp.M43 = 1;
            effect2.Parameters["WorldViewProj"].SetValue(wvp);


            graphics.GraphicsDevice.VertexDeclaration = decl;
            //XYZ軸を表示する。
            graphics.GraphicsDevice.Vertices[0].SetSource(vbUnit, 0, VertexPositionColor.SizeInBytes);
            effect2.Begin();
            foreach (EffectPass pass in effect2.CurrentTechnique.Passes) {
                pass.Begin();
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList,
                                                       0, 6);
                pass.End();
            }
            effect2.End();
        }
    }
}

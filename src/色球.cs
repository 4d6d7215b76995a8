/*
 * Builds a coloured sphere of radius 半径 as an unindexed triangle list and draws it with a
 * BasicEffect. Initialize puts the poles on the Z axis and Initialize2 puts them on the Y axis.
 * Each first computes the shared ring positions in oVertices_頂点配列, then expands every triangle
 * into three vertices with a per-face normal and colour, and uploads them to a vertex buffer. Draw
 * uses the declaration, buffer and face_面_Count left by whichever of the two ran last, so one of
 * them must run first. BoundingSphereレイ判定 tests rays against the bounding sphere those methods
 * set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

//Initialize 緯度に分ける
namespace torbelix
{
    public class 色球 : 基本Model
    {
        #region 
        /// <summary>
        /// Built from VertexPositionNormalColor.VertexElements and set on the device in Draw.
        /// </summary>
        VertexDeclaration decl_頂点宣言;
        /// <summary>
        /// Three entries per face and no shared vertices, so every face keeps its own flat normal
        /// and colour.
        /// </summary>
        VertexPositionNormalColor[] Vertices_頂点配列;
        VertexBuffer VB_頂点バッファ;
        /// <summary>
        /// Centred at the model origin rather than at pos; the ray test moves the ray instead.
        /// </summary>
        BoundingSphere 制限球;


        /// <summary>
        /// Shared positions: index 0 is the first pole, then vBloks rings of HCount vertices each,
        /// and the last index is the opposite pole.
        /// </summary>
        public  Vector3[] oVertices_頂点配列;
        /// <summary>
        /// A scratch triangle, reused for every face, that holds indices into oVertices_頂点配列.
        /// </summary>
        public Face Faces_面;

        /// <summary>
        /// The number of triangles written; Draw passes it as the primitive count.
        /// </summary>
        public int face_面_Count = 0;
        #endregion

        public 色球()
        {
        }
        /// <summary>
        /// Builds the sphere with its poles at +Z and -Z, colouring the caps and bands as it goes.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphics, int 円周, float 半径)
        {

#region Initialize setup the vertex declaration to the vertex shader
            decl_頂点宣言 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalColor.VertexElements);
#endregion
#region Initialize 制限球 セット
            制限球 = new BoundingSphere(Vector3.Zero, 半径);
#endregion



            int HCount = 円周;
            int VCount = 円周;

            // 円周 is clamped to the range 4 to 1024. For example, 2 becomes 4, which gives vBloks
            // 1: a single ring, only the two caps, and no middle band.
            if (円周 < 4)
                HCount = VCount = 4;
            if (円周 > 1024)
                HCount = VCount = 1024;
            // The latitude step equals the longitude step 2π/HCount, so pole to pole spans
            // VCount/2 steps with VCount/2-1 inner rings. Example with 円周 8: the step is 45°,
            // rings sit at 45°, 90° and 135°, vBloks is 3, Vertex_Count is 26, and there are 48
            // triangles in 144 entries. For an odd value such as 9, the rings fall at 40°, 80° and
            // 120°, and the last band spans 60°.
            int vBloks = VCount / 2 - 1;
            int Vertex_Count = vBloks * HCount + 2;
            // This is a triangle count: HCount for the top fan, 2*HCount*(vBloks-1) for the bands
            // and HCount for the bottom fan, which sum to 2*HCount*vBloks and fill the array
            // exactly.
            int Index_Count = vBloks * HCount * 2 /* 上下の円盤*/;

             Vertices_頂点配列 = new VertexPositionNormalColor[Index_Count * 3];
            oVertices_頂点配列 = new Vector3[Vertex_Count];

            
#region 各変数
            int i, j;
            int index = 0;

            float vCos, vSin;
            float hCos, hSin;
            float hAngle;
            float startV, addV;
            float startH, addH;
            float m間隔 = (float)(Math.PI * 2) / HCount;

            addV = addH = m間隔;
            startV = m間隔;
            startH = 0.0f;

            int vertex = 0;
            face_面_Count = 0;
            Color color = Color.Red;
#endregion

#region 上部
            oVertices_頂点配列[index++] = new Vector3(0.0f, 0.0f, 1f*半径);
            // Ring i lies at polar angle i*m間隔 from +Z. vSin is the radius of the ring's circle
            // and vCos its height. Vertex j of ring i is stored at (i-1)*HCount+1+j.
            for (i = 1; i <= vBloks; i++)
            {
                vCos = (float)Math.Cos(startV);
                vSin = (float)Math.Sin(startV);

                hAngle = startH;
                for (j = 0; j < HCount; j++)
                {
                    hCos = (float)Math.Cos(hAngle) * vSin;
                    hSin = (float)Math.Sin(hAngle) * vSin;

                    oVertices_頂点配列[index] = new Vector3(hCos * 半径, hSin * 半径, vCos * 半径);
                    hAngle += addH;
                    index++;
                }
                startV += addV;
            }
            // The south pole always takes index Vertex_Count-1.
            oVertices_頂点配列[index] = new Vector3(0f, 0f, -1 * 半径);

            index++;

            //頂点座標から法線を求める
            for (i = 1; i <= HCount; i++)
            {
                // The last fan triangle wraps back to index 1 to close the cap. With HCount 8, i =
                // 8 gives the face (0, 8, 1).
                int side = (i) == HCount ? 1 : i + 1;
                Faces_面.Set(0, i ,side );
                Vector3 normal_法線;
                // With the order pole, j, j+1, the cross product points away from the centre.
                NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                // Fan triangles alternate blue for odd i and white for even i.
                color = Color.Blue;
                if (i % 2 == 0)
                    color = Color.White;

                //頂点座標を入れる
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                face_面_Count++;
            }
#endregion



#region 中心
            // This fills the band between rings i and i+1, where threshold is the first index of
            // ring i. Example with HCount 8, i = 2 and j = 7: start is 16, next is 24, next2 wraps
            // to 17 and next3 wraps to 9.
            for (i = 1; i < vBloks; i++)
            {
                int threshold = (i - 1) * (HCount) + 1;
                for (j = 0; j < HCount; j++)
                {
                    int start = threshold + j;
                    int next  = start + HCount;
                    int next2 = (j == HCount - 1) ? threshold + HCount : next + 1;
                    int next3 = (j == HCount - 1) ? threshold : start + 1;

                    //法線座標
                    Faces_面.Set(start, next, next2);
                    Vector3 normal_法線;
                    NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                    //頂点座標
                    color = Color.White;

                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                    face_面_Count++;

                    //法線座標
                    Faces_面.Set(start, next2, next3);
                    NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);
                    //頂点座標
                    color = Color.White;
                    // The second triangles of band vBloks/2 are red and the rest gray; with vBloks
                    // 3 that is band 1.
                    if (vBloks/2 == i)
                        color = Color.Red;
                    else
                        color = Color.Gray;

                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                    face_面_Count++;
                }
            }
#endregion

#region 底部
            // The bottom fan uses the order pole, j+1, j, the reverse of the top fan, so these
            // normals also point outward. Example with HCount 8 and vBloks 3: threshold2 is 17,
            // bStart is 25, and i = 7 gives (25, 17, 24).
            int bStart = Vertex_Count - 1;
            int threshold2 = (vBloks - 1) * HCount + 1;
            for (i = 0; i < HCount; i++)
            {
                int bNext2 = i + threshold2;
                int bNext = (i == HCount - 1) ? threshold2 : bNext2 + 1;

                Faces_面.Set(bStart, bNext, bNext2);
                Vector3 normal_法線;
                NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);


                // Even i gives green and odd i gives white.
                color = Color.Green;
                if (i % 2 != 0)
                    color = Color.White;

                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                face_面_Count++;
            }
            #endregion


            // The size is in bytes; with 144 entries that is 144*28 = 4032.
            VB_頂点バッファ = new VertexBuffer(graphics.GraphicsDevice, VertexPositionNormalColor.Size * Vertices_頂点配列.Length, BufferUsage.None);
            VB_頂点バッファ.SetData<VertexPositionNormalColor>(Vertices_頂点配列);

        }
        /// <summary>
        /// Same topology, counts and index order as Initialize, but with y and z swapped so the
        /// poles lie on ±Y. Swapping two axes mirrors the winding, so here every computed normal
        /// points toward the centre. Only the colours differ otherwise.
        /// </summary>
        public void Initialize2(GraphicsDeviceManager graphics, int 円周, float 半径)
        {

#region Initialize setup the vertex declaration to the vertex shader
            decl_頂点宣言 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalColor.VertexElements);
#endregion
#region Initialize 制限球 セット
            制限球 = new BoundingSphere(Vector3.Zero, 半径);
#endregion



            int HCount = 円周;
            int VCount = 円周;

            if (円周 < 4)
                HCount = VCount = 4;
            if (円周 > 1024)
                HCount = VCount = 1024;
            int vBloks = VCount / 2 - 1;
            int Vertex_Count = vBloks * HCount + 2;
            int Index_Count = vBloks * HCount * 2 /* 上下の円盤*/;

             Vertices_頂点配列 = new VertexPositionNormalColor[Index_Count * 3];
            oVertices_頂点配列 = new Vector3[Vertex_Count];

            
#region 各変数
            int i, j;
            int index = 0;

            float vCos, vSin;
            float hCos, hSin;
            float hAngle;
            float startV, addV;
            float startH, addH;
            float m間隔 = (float)(Math.PI * 2) / HCount;

            addV = addH = m間隔;
            startV = m間隔;
            startH = 0.0f;

            int vertex = 0;
            face_面_Count = 0;
            Color color = Color.Red;
            Color w, g;
            w = Color.White;
            g = Color.Gray;
#endregion

#region 上部
            oVertices_頂点配列[index++] = new Vector3(0.0f, 半径 * 1f, 0f);
            for (i = 1; i <= vBloks; i++)
            {
                vCos = (float)Math.Cos(startV);
                vSin = (float)Math.Sin(startV);

                hAngle = startH;
                for (j = 0; j < HCount; j++)
                {
                    hCos = (float)Math.Cos(hAngle) * vSin;
                    hSin = (float)Math.Sin(hAngle) * vSin;

                    // Height vCos goes to Y and hSin goes to Z.
                    oVertices_頂点配列[index] = new Vector3(hCos * 半径, vCos * 半径, hSin * 半径);
                    hAngle += addH;
                    index++;
                }
                startV += addV;
            }
            oVertices_頂点配列[index] = new Vector3(0f, 半径 * -1f, 0f);

            index++;

            //頂点座標から法線を求める
            for (i = 1; i <= HCount; i++)
            {
                int side = (i) == HCount ? 1 : i + 1;
                Faces_面.Set(0, i ,side );
                Vector3 normal_法線;
                NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                // The top fan is green except for its first triangle, which is white.
                color = Color.Green;
                if (1 == i)
                    color = w;


                //頂点座標を入れる
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                face_面_Count++;
            }
#endregion



#region 中心
            for (i = 1; i < vBloks; i++)
            {
                int threshold = (i - 1) * (HCount) + 1;
                for (j = 0; j < HCount; j++)
                {
                    // The bands form a checkerboard by the parity of band i and column j, and both
                    // triangles of a quad share a colour. On band vBloks/2, odd columns turn red;
                    // with vBloks 3, band 1 shows red at odd j and gray at even j.
                    if (i % 2 == 1) { if (j % 2 == 1) { color = w; if (vBloks / 2 == i) color = Color.Red; } else color = g; }
                    else { if (j % 2 == 1) { color = g; if (vBloks / 2 == i) color = Color.Red; } else color = w; }
                    

                    int start = threshold + j;
                    int next  = start + HCount;
                    int next2 = (j == HCount - 1) ? threshold + HCount : next + 1;
                    int next3 = (j == HCount - 1) ? threshold : start + 1;

                    //法線座標
                    Faces_面.Set(start, next, next2);
                    Vector3 normal_法線;
                    NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                    face_面_Count++;

                    //法線座標
                    Faces_面.Set(start, next2, next3);
                    NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                    Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                    face_面_Count++;
                }
            }
#endregion

#region 底部
            int bStart = Vertex_Count - 1;
            int threshold2 = (vBloks - 1) * HCount + 1;
            for (i = 0; i < HCount; i++)
            {
                int bNext2 = i + threshold2;
                int bNext = (i == HCount - 1) ? threshold2 : bNext2 + 1;
                Faces_面.Set(bStart, bNext, bNext2);
                Vector3 normal_法線;
                NormalFromTriangle_法線設定(out normal_法線, oVertices_頂点配列[Faces_面.A], oVertices_頂点配列[Faces_面.B], oVertices_頂点配列[Faces_面.C]);

                // The bottom fan is blue except for the triangle at i = 1, which is gray.
                color = Color.Blue;
                if (1 == i)
                    color = g;

                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.A], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.B], normal_法線, color);
                Vertices_頂点配列[vertex++] = new VertexPositionNormalColor(oVertices_頂点配列[Faces_面.C], normal_法線, color);
                face_面_Count++;
            }
#endregion
            VB_頂点バッファ = new VertexBuffer(graphics.GraphicsDevice, VertexPositionNormalColor.Size * Vertices_頂点配列.Length, BufferUsage.None);
            VB_頂点バッファ.SetData<VertexPositionNormalColor>(Vertices_頂点配列);

        }

        /// <summary>
        /// Draws with vertex colours at position pos. face_面_Count is the triangle count of the
        /// last Initialize or Initialize2.
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
        {
            // The mesh is first transformed by 単位行列 about its own origin and then moved to pos.
            effect.World = 単位行列 * Matrix.CreateTranslation(pos);
            effect.View = view;
            effect.Projection = proj;
            effect.TextureEnabled = false;
            effect.VertexColorEnabled = true;
            // The declaration and the stream stride must both match VertexElements and Size, or
            // the position, normal and colour fields are read from the wrong offsets.
            graphics.GraphicsDevice.VertexDeclaration = decl_頂点宣言;  //追加
            graphics.GraphicsDevice.Vertices[0].SetSource(VB_頂点バッファ, 0, VertexPositionNormalColor.Size);

            //追加
            graphics.GraphicsDevice.RenderState.CullMode = CullMode.None;
            effect.Begin();

            foreach (EffectPass pass in  effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // Draws face_面_Count triangles from vertex 0, which is all of Vertices_頂点配列
                // divided by three.
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, face_面_Count);                
                pass.End();
            }

            effect.End();
            // This sets CullClockwiseFace afterwards, not whatever mode was active before Draw.
            graphics.GraphicsDevice.RenderState.CullMode = CullMode.CullClockwiseFace;

        }

        #region 法線系
       /// <summary>
       /// The normal is the cross product of the edges p0→p1 and p0→p2, scaled to unit length;
       /// swapping any two points flips its direction.
       /// </summary>
       static void   NormalFromTriangle_法線設定(out Vector3 normal, Vector3 p0, Vector3 p1, Vector3 p2)
       {
           Vector3 a = p1 - p0;
           Vector3 b = p2 - p0;

           normal = Vector3.Cross(a, b);
           normal.Normalize();
       }

        /// <summary>
        /// Moves the ray into the sphere's local frame instead of moving the sphere. The position
        /// is offset by -pos, and both the position and the direction pass through the inverse of
        /// 単位行列, using the translation row of translation matrices. The result is the distance to
        /// the hit, or null on a miss.
        /// </summary>
        public virtual  float? BoundingSphereレイ判定(Ray ray)
        {
            //回転
            Matrix pos_rotKm = Matrix.CreateTranslation(ray.Position);
            Matrix dir_rotKm = Matrix.CreateTranslation(ray.Direction);
            Matrix 単位行列_Km = Matrix.Invert(単位行列);

            //平行移動
            pos_rotKm *= Matrix.CreateTranslation(-this.pos) * 単位行列_Km;
            dir_rotKm *= 単位行列_Km;

            Ray ray_ = new Ray(pos_rotKm.Translation, dir_rotKm.Translation);
            float? result = ray_.Intersects(制限球);
            return result;

        }
        #endregion

    }
}

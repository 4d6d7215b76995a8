/*
 * Builds a stack of up to 100 axis-aligned boxes as one textured, lit vertex buffer and tests rays
 * against the bounds of any one box. Initialize must run first: it allocates the 3600-vertex array
 * and a matching GPU buffer, empties every bounding box and sets the counter 階 to zero. Each add
 * call writes one box's 36 vertices and its bounds into slot 階, re-uploads the whole array and
 * advances 階. Draw places the model with 単位行列 and pos and draws only the boxes added so far.
 * cubeSレイ判定 undoes that same placement on the ray before testing a single slot.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace torbelix
{
    /// <summary>
    /// 単位行列, pos and NormalFromTriangle_法線設定2 come from 基本Model. 単位行列 and pos are read at draw and
    /// ray-test time, so changing them moves the drawn boxes and the hit test together.
    /// </summary>
    public class cubeS : 基本Model
    {
        /// <summary>
        /// Describes the position-normal-texture layout to the device. Draw sets it before binding
        /// VBcube, and it must match the struct stored in Vertices.
        /// </summary>
        VertexDeclaration declCube;
        /// <summary>
        /// CPU copy of every box's vertices. Box k occupies indices k*36 through k*36+35, as six
        /// faces of two triangles each, in the order front, back, top, bottom, left, right.
        /// </summary>
        VertexPositionNormalTexture[] Vertices;
        /// <summary>
        /// GPU copy of Vertices, sized for the whole array. Each add overwrites all of it.
        /// </summary>
        VertexBuffer VBcube;
        Texture2D m_Texture = null;
        /// <summary>
        /// Write-only. Draw passes whatever was last set, null by default, to the effect.
        /// </summary>
        public Texture2D Texture
        {
            set { m_Texture = value; }
        }
        /// <summary>
        /// Slot k holds box k's local-space bounds, set by add. After Initialize, any slot not yet
        /// filled holds a zero-size box at the local origin.
        /// </summary>
        public BoundingBox[] m_BoundingBoxS = new BoundingBox[100];//boxの階の上限を100階とする。

        /// <summary>
        /// Counts the boxes added and is the slot the next add writes. Its range is 0 to 100; an
        /// add at 100 throws on the array index.
        /// </summary>
        public int 階 = 0;

        #region (テクスチャー座標）
        /// <summary>
        /// The texture is read as an atlas. Top and bottom share the left half: top in the upper
        /// square (u 0 to 0.5, v 0 to 0.5) and bottom in the lower one. The right half is split
        /// into four quarter-width cells, with front and back across the upper row and right and
        /// left across the lower row.
        /// </summary>
        Vector2 上texture上左 = new Vector2(0, 0);
        Vector2 上texture上右 = new Vector2(.5f, 0);
        Vector2 上texture下左 = new Vector2(0, .5f);
        Vector2 上texture下右 = new Vector2(.5f, .5f);

        Vector2 下texture上左 = new Vector2(0f, .5f);
        Vector2 下texture上右 = new Vector2(.5f, .5f);
        Vector2 下texture下左 = new Vector2(0, 1f);
        Vector2 下texture下右 = new Vector2(.5f, 1f);

        Vector2 前texture上左 = new Vector2(.5f, 0);
        Vector2 前texture上右 = new Vector2(.75f, 0);
        Vector2 前texture下左 = new Vector2(.5f, .5f);
        Vector2 前texture下右 = new Vector2(.75f, .5f);

        Vector2 後texture上左 = new Vector2(.75f, 0);
        Vector2 後texture上右 = new Vector2(1f, 0);
        Vector2 後texture下左 = new Vector2(.75f, .5f);
        Vector2 後texture下右 = new Vector2(1f, .5f);

        Vector2 右texture上左 = new Vector2(.5f, .5f);
        Vector2 右texture上右 = new Vector2(.75f, .5f);
        Vector2 右texture下左 = new Vector2(.5f, 1);
        Vector2 右texture下右 = new Vector2(.75f, 1);

        Vector2 左texture上左 = new Vector2(.75f, .5f);
        Vector2 左texture上右 = new Vector2(1, .5f);
        Vector2 左texture下左 = new Vector2(.75f, 1f);
        Vector2 左texture下右 = new Vector2(1f, 1f);
        #endregion

        /// <summary>レイに対する判定　戻り値は直線からの距離</summary>
        public virtual float? cubeSレイ判定(Ray ray, int i階)
        {
            // The ray is carried in translation matrices so its position and direction can go
            // through the same matrix products as points and be read back from Translation.
            Matrix mtxRay = Matrix.CreateTranslation(ray.Position);
            Matrix mtxRayDir = Matrix.CreateTranslation(ray.Direction);

            // Draw places the model with 単位行列 first, then translation by pos. Its inverse is
            // translation by -pos followed by this inverse, which is the order used on the next
            // line.
            Matrix invWorld = Matrix.Invert(単位行列);//単位行列はこのモデルの使用者が使うことができる。
            mtxRay *= Matrix.CreateTranslation(-(pos)) * invWorld;//（モデルの移行マトリクスの反対に移行）
            // The direction goes only through invWorld and not the -pos shift, because shifting a
            // direction by the model's position would change where it points.
            mtxRayDir *= invWorld;//モデル（移行後）のマトリクス側になる

            Ray localRay = new Ray(mtxRay.Translation, mtxRayDir.Translation);

            // Returns the distance along localRay to where it enters box i階, or null on a miss; an
            // i階 outside 0 to 99 throws. Example: pos (0,0,5), identity 単位行列, ray from (0,1,0)
            // along +z gives a local start of (0,1,-5). A 2×2×2 box at y 0 spans z -1 to 1, so the
            // result is 4.
            float? n = localRay.Intersects(m_BoundingBoxS[i階]);
            return n;
        }
        /// <summary>各ユニットの始まり時の設定</summary>
        public void Initialize(GraphicsDeviceManager graphics)
        {
            declCube = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalTexture.VertexElements);
            // Room for 100 boxes of 36 vertices each. The buffer's byte size is the vertex size
            // times these 3600 vertices.
            Vertices = new VertexPositionNormalTexture[6 * 6 * 100];
            VBcube = new VertexBuffer(graphics.GraphicsDevice, VertexPositionNormalTexture.SizeInBytes * Vertices.Length, BufferUsage.None);
            // Empties every slot, so boxes from an earlier setup are dropped. The new GPU buffer
            // stays unfilled until the first add.
            for (int ii = 0; ii < m_BoundingBoxS.Length; ii++)
            {
                m_BoundingBoxS[ii] = new BoundingBox();
            }
            階 = 0;
        }
        /// <summary>cubeの定義</summary>
        public void add(GraphicsDeviceManager graphics, float w, float d, float h, float y)
        {

            // The box is centred on the local x and z axes and rises from y to y+h. For w 4, d 2,
            // h 3, y 1: x spans -2 to 2, z -1 to 1, and y 1 to 4.
            float ww = w / 2;
            float dd = d / 2;
            Vector3 frontTopLeft = new Vector3(-ww, h + y, dd);
            Vector3 frontTopRight = new Vector3(ww, h + y, dd);
            Vector3 backTopLeft = new Vector3(-ww, h + y, -dd);
            Vector3 backTopRight = new Vector3(ww, h + y, -dd);
            Vector3 frontBottomLeft = new Vector3(-ww, 0 + y, dd);
            Vector3 frontBottomRight = new Vector3(ww, 0 + y, dd);
            Vector3 backBottomLeft = new Vector3(-ww, 0 + y, -dd);
            Vector3 backBottomRight = new Vector3(ww, 0 + y, -dd);
            // Same extents as the eight corners, so the ray test matches the drawn shape. It is in
            // local space because cubeSレイ判定 moves the ray rather than the box.
            m_BoundingBoxS[階] = new BoundingBox(new Vector3(-ww, 0 + y, -dd),
                                               new Vector3(ww, h + y, dd));
            Vector3 zero = Vector3.Zero;
            #region　四角系を構成する6平面の定義
            // Positions are written first with zero normals because the normal pass below reads
            // them back from Vertices. Each face is two triangles of three consecutive vertices.
            Vertices[階 * 36 + (0)] = new VertexPositionNormalTexture(frontTopLeft, zero, 前texture上左);
            Vertices[階 * 36 + (1)] = new VertexPositionNormalTexture(frontBottomLeft, zero, 前texture下左);
            Vertices[階 * 36 + (2)] = new VertexPositionNormalTexture(frontTopRight, zero, 前texture上右);
            Vertices[階 * 36 + (3)] = new VertexPositionNormalTexture(frontBottomLeft, zero, 前texture下左);
            Vertices[階 * 36 + (4)] = new VertexPositionNormalTexture(frontBottomRight, zero, 前texture下右);
            Vertices[階 * 36 + (5)] = new VertexPositionNormalTexture(frontTopRight, zero, 前texture上右);

            // Back-face u coordinates are swapped left for right: seen from behind, the box's left
            // edge is on the viewer's right, so the cell is not shown mirrored.
            Vertices[階 * 36 + (6)] = new VertexPositionNormalTexture(backTopLeft, zero, 後texture上右);
            Vertices[階 * 36 + (7)] = new VertexPositionNormalTexture(backTopRight, zero, 後texture上左);
            Vertices[階 * 36 + (8)] = new VertexPositionNormalTexture(backBottomLeft, zero, 後texture下右);
            Vertices[階 * 36 + (9)] = new VertexPositionNormalTexture(backBottomLeft, zero, 後texture下右);
            Vertices[階 * 36 + (10)] = new VertexPositionNormalTexture(backTopRight, zero, 後texture上左);
            Vertices[階 * 36 + (11)] = new VertexPositionNormalTexture(backBottomRight, zero, 後texture下左);

            Vertices[階 * 36 + (12)] = new VertexPositionNormalTexture(frontTopLeft, zero, 上texture下左);
            Vertices[階 * 36 + (13)] = new VertexPositionNormalTexture(backTopRight, zero, 上texture上右);
            Vertices[階 * 36 + (14)] = new VertexPositionNormalTexture(backTopLeft, zero, 上texture上左);
            Vertices[階 * 36 + (15)] = new VertexPositionNormalTexture(frontTopLeft, zero, 上texture下左);
            Vertices[階 * 36 + (16)] = new VertexPositionNormalTexture(frontTopRight, zero, 上texture下右);
            Vertices[階 * 36 + (17)] = new VertexPositionNormalTexture(backTopRight, zero, 上texture上右);

            Vertices[階 * 36 + (18)] = new VertexPositionNormalTexture(frontBottomLeft, zero, 下texture上左);
            Vertices[階 * 36 + (19)] = new VertexPositionNormalTexture(backBottomLeft, zero, 下texture下左);
            Vertices[階 * 36 + (20)] = new VertexPositionNormalTexture(backBottomRight, zero, 下texture下右);
            Vertices[階 * 36 + (21)] = new VertexPositionNormalTexture(frontBottomLeft, zero, 下texture上左);
            Vertices[階 * 36 + (22)] = new VertexPositionNormalTexture(backBottomRight, zero, 下texture下右);
            Vertices[階 * 36 + (23)] = new VertexPositionNormalTexture(frontBottomRight, zero, 下texture上右);

            Vertices[階 * 36 + (24)] = new VertexPositionNormalTexture(frontTopLeft, zero, 左texture上右);
            Vertices[階 * 36 + (25)] = new VertexPositionNormalTexture(backBottomLeft, zero, 左texture下左);
            Vertices[階 * 36 + (26)] = new VertexPositionNormalTexture(frontBottomLeft, zero, 左texture下右);
            Vertices[階 * 36 + (27)] = new VertexPositionNormalTexture(backTopLeft, zero, 左texture上左);
            Vertices[階 * 36 + (28)] = new VertexPositionNormalTexture(backBottomLeft, zero, 左texture下左);
            Vertices[階 * 36 + (29)] = new VertexPositionNormalTexture(frontTopLeft, zero, 左texture上右);

            Vertices[階 * 36 + (30)] = new VertexPositionNormalTexture(frontTopRight, zero, 右texture上左);
            Vertices[階 * 36 + (31)] = new VertexPositionNormalTexture(frontBottomRight, zero, 右texture下左);
            Vertices[階 * 36 + (32)] = new VertexPositionNormalTexture(backBottomRight, zero, 右texture下右);
            Vertices[階 * 36 + (33)] = new VertexPositionNormalTexture(backTopRight, zero, 右texture上右);
            Vertices[階 * 36 + (34)] = new VertexPositionNormalTexture(frontTopRight, zero, 右texture上左);
            Vertices[階 * 36 + (35)] = new VertexPositionNormalTexture(backBottomRight, zero, 右texture下右);
            #endregion
            #region　三角形ごとに法線を定義
            // Each triangle gets a normal computed from its own three stored positions, passed in
            // the order they sit in the array. Both triangles of a face are handled separately.
            Vector3 front1Normal;
            front1Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 0].Position, Vertices[階 * 36 + 1 + 0].Position, Vertices[階 * 36 + 2 + 0].Position);
            Vector3 front2Normal;
            front2Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 3].Position, Vertices[階 * 36 + 1 + 3].Position, Vertices[階 * 36 + 2 + 3].Position);
            Vector3 back1Normal;
            back1Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 6].Position, Vertices[階 * 36 + 1 + 6].Position, Vertices[階 * 36 + 2 + 6].Position);
            Vector3 back2Normal;
            back2Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 9].Position, Vertices[階 * 36 + 1 + 9].Position, Vertices[階 * 36 + 2 + 9].Position);
            Vector3 top1Normal;
            top1Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 12].Position, Vertices[階 * 36 + 1 + 12].Position, Vertices[階 * 36 + 2 + 12].Position);
            Vector3 top2Normal;
            top2Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 15].Position, Vertices[階 * 36 + 1 + 15].Position, Vertices[階 * 36 + 2 + 15].Position);
            Vector3 bottom1Normal;
            bottom1Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 18].Position, Vertices[階 * 36 + 1 + 18].Position, Vertices[階 * 36 + 2 + 18].Position);
            Vector3 bottom2Normal;
            bottom2Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 21].Position, Vertices[階 * 36 + 1 + 21].Position, Vertices[階 * 36 + 2 + 21].Position);
            Vector3 left1Normal;
            left1Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 24].Position, Vertices[階 * 36 + 1 + 24].Position, Vertices[階 * 36 + 2 + 24].Position);
            Vector3 left2Normal;
            left2Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 27].Position, Vertices[階 * 36 + 1 + 27].Position, Vertices[階 * 36 + 2 + 27].Position);
            Vector3 right1Normal;
            right1Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 30].Position, Vertices[階 * 36 + 1 + 30].Position, Vertices[階 * 36 + 2 + 30].Position);
            Vector3 right2Normal;
            right2Normal = NormalFromTriangle_法線設定2(Vertices[階 * 36 + 0 + 33].Position, Vertices[階 * 36 + 1 + 33].Position, Vertices[階 * 36 + 2 + 33].Position);
            #endregion
            // Rewrites the same 36 vertices with the computed normals. All three vertices of a
            // triangle share that triangle's normal, so each face shades flat. Positions and
            // texture coordinates must match the first pass exactly.
            Vertices[階 * 36 + (0)] = new VertexPositionNormalTexture(frontTopLeft, front1Normal, 前texture上左);
            Vertices[階 * 36 + (1)] = new VertexPositionNormalTexture(frontBottomLeft, front1Normal, 前texture下左);
            Vertices[階 * 36 + (2)] = new VertexPositionNormalTexture(frontTopRight, front1Normal, 前texture上右);
            Vertices[階 * 36 + (3)] = new VertexPositionNormalTexture(frontBottomLeft, front2Normal, 前texture下左);
            Vertices[階 * 36 + (4)] = new VertexPositionNormalTexture(frontBottomRight, front2Normal, 前texture下右);
            Vertices[階 * 36 + (5)] = new VertexPositionNormalTexture(frontTopRight, front2Normal, 前texture上右);

            Vertices[階 * 36 + (6)] = new VertexPositionNormalTexture(backTopLeft, back1Normal, 後texture上右);
            Vertices[階 * 36 + (7)] = new VertexPositionNormalTexture(backTopRight, back1Normal, 後texture上左);
            Vertices[階 * 36 + (8)] = new VertexPositionNormalTexture(backBottomLeft, back1Normal, 後texture下右);
            Vertices[階 * 36 + (9)] = new VertexPositionNormalTexture(backBottomLeft, back2Normal, 後texture下右);
            Vertices[階 * 36 + (10)] = new VertexPositionNormalTexture(backTopRight, back2Normal, 後texture上左);
            Vertices[階 * 36 + (11)] = new VertexPositionNormalTexture(backBottomRight, back2Normal, 後texture下左);

            Vertices[階 * 36 + (12)] = new VertexPositionNormalTexture(frontTopLeft, top1Normal, 上texture下左);
            Vertices[階 * 36 + (13)] = new VertexPositionNormalTexture(backTopRight, top1Normal, 上texture上右);
            Vertices[階 * 36 + (14)] = new VertexPositionNormalTexture(backTopLeft, top1Normal, 上texture上左);
            Vertices[階 * 36 + (15)] = new VertexPositionNormalTexture(frontTopLeft, top2Normal, 上texture下左);
            Vertices[階 * 36 + (16)] = new VertexPositionNormalTexture(frontTopRight, top2Normal, 上texture下右);
            Vertices[階 * 36 + (17)] = new VertexPositionNormalTexture(backTopRight, top2Normal, 上texture上右);

            Vertices[階 * 36 + (18)] = new VertexPositionNormalTexture(frontBottomLeft, bottom1Normal, 下texture上左);
            Vertices[階 * 36 + (19)] = new VertexPositionNormalTexture(backBottomLeft, bottom1Normal, 下texture下左);
            Vertices[階 * 36 + (20)] = new VertexPositionNormalTexture(backBottomRight, bottom1Normal, 下texture下右);
            Vertices[階 * 36 + (21)] = new VertexPositionNormalTexture(frontBottomLeft, bottom2Normal, 下texture上左);
            Vertices[階 * 36 + (22)] = new VertexPositionNormalTexture(backBottomRight, bottom2Normal, 下texture下右);
            Vertices[階 * 36 + (23)] = new VertexPositionNormalTexture(frontBottomRight, bottom2Normal, 下texture上右);

            Vertices[階 * 36 + (24)] = new VertexPositionNormalTexture(frontTopLeft, left1Normal, 左texture上右);
            Vertices[階 * 36 + (25)] = new VertexPositionNormalTexture(backBottomLeft, left1Normal, 左texture下左);
            Vertices[階 * 36 + (26)] = new VertexPositionNormalTexture(frontBottomLeft, left1Normal, 左texture下右);
            Vertices[階 * 36 + (27)] = new VertexPositionNormalTexture(backTopLeft, left2Normal, 左texture上左);
            Vertices[階 * 36 + (28)] = new VertexPositionNormalTexture(backBottomLeft, left2Normal, 左texture下左);
            Vertices[階 * 36 + (29)] = new VertexPositionNormalTexture(frontTopLeft, left2Normal, 左texture上右);

            Vertices[階 * 36 + (30)] = new VertexPositionNormalTexture(frontTopRight, right1Normal, 右texture上左);
            Vertices[階 * 36 + (31)] = new VertexPositionNormalTexture(frontBottomRight, right1Normal, 右texture下左);
            Vertices[階 * 36 + (32)] = new VertexPositionNormalTexture(backBottomRight, right1Normal, 右texture下右);
            Vertices[階 * 36 + (33)] = new VertexPositionNormalTexture(backTopRight, right2Normal, 右texture上右);
            Vertices[階 * 36 + (34)] = new VertexPositionNormalTexture(frontTopRight, right2Normal, 右texture上左);
            Vertices[階 * 36 + (35)] = new VertexPositionNormalTexture(backBottomRight, right2Normal, 右texture下右);
            // Uploads all 3600 vertices, including empty slots. It must follow the second pass, or
            // the GPU copy would carry the zero normals.
            VBcube.SetData<VertexPositionNormalTexture>(Vertices);
            // Advances only after the upload, so 階 counts boxes that are fully in VBcube and Draw
            // never reaches a slot that has not been written.
            階++;
        }
        /// <summary>
        /// Draw関数の定義
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
        {

            // 単位行列 is applied before the translation by pos. cubeSレイ判定 inverts this same product.
            effect.World = 単位行列 * Matrix.CreateTranslation(pos);
            effect.View = view;
            effect.Projection = proj;
            effect.TextureEnabled = true;
            effect.Texture = m_Texture;

            // Declaration and stream source must be set before the passes. The stride is one
            // vertex, so VBcube is read from its first byte.
            graphics.GraphicsDevice.VertexDeclaration = declCube;
            graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);
            // The effect's Begin and End enclose every pass, and each pass's Begin and End enclose
            // its draw call.
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // Each box is 12 triangles, so 12*階 triangles from vertex 0 cover exactly the
                // added boxes. With 3 boxes, that is 36 triangles over vertices 0 to 107.
                graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 12 * 階);
                pass.End();
            }
            effect.End();
        }

    }
}

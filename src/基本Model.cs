using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
    /// <summary>
    /// Base of every model: a position, an orientation whose rows are Right, Up and the model's
    /// forward (M31..M33), and the moves, turns and hit tests built on them.
    /// </summary>
    public class 基本Model
    {
        public Vector3 pos;
        public Matrix 単位行列 = Matrix.Identity;
        /// <summary>The model's box in its own frame.</summary>
        [XmlIgnore]
        public BoundingBox BoundingBoxA;

        /// <summary>
        /// Face normal of (p1 - p0) × (p2 - p0) at unit length, so the vertex order sets its side.
        /// </summary>
        protected static Vector3 NormalFromTriangle_法線設定2(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            return Vector3.Normalize(Vector3.Cross(p1 - p0, p2 - p0));
        }

        #region 回転
        /// <summary>自分のX軸で回転。正の値で機首が下がる</summary>
        public void RotateX_Pitch(float ang)
        {
            単位行列 = Matrix.CreateRotationX(ang) * 単位行列;
        }

        /// <summary>自分のY軸で回転。正の値で前方が+X（左）へ向く</summary>
        public void RotateY_Yaw(float ang)
        {
            単位行列 = Matrix.CreateRotationY(ang) * 単位行列;
        }

        /// <summary>自分のZ軸で回転。正の値で上が右へ傾く</summary>
        public void RotateZ_Roll(float ang)
        {
            単位行列 = Matrix.CreateRotationZ(ang) * 単位行列;
        }
        #endregion

        #region 移動
        /// <summary>前方（M31..M33）へ直進</summary>
        public void 直進(float 移動量)
        {
            pos += new Vector3(単位行列.M31, 単位行列.M32, 単位行列.M33) * 移動量;
        }

        /// <summary>右（-X、M11..M13の逆）へ横移動</summary>
        public void 横移動(float 移動量)
        {
            pos -= new Vector3(単位行列.M11, 単位行列.M12, 単位行列.M13) * 移動量;
        }

        /// <summary>
        /// Moves forward over the sphere about the world centre: position and orientation turn
        /// together about the model's X axis by the arc 移動量 at the model's own radius.
        /// </summary>
        public void 直進_Q(float 移動量)
        {
            球面回転(new Vector3(単位行列.M11, 単位行列.M12, 単位行列.M13), 移動量);
        }

        /// <summary>
        /// Moves to the right over the sphere: the same turn about the model's forward axis.
        /// </summary>
        public void 横移動_Q(float 移動量)
        {
            球面回転(new Vector3(単位行列.M31, 単位行列.M32, 単位行列.M33), 移動量);
        }

        void 球面回転(Vector3 軸, float 移動量)
        {
            Matrix rot = Matrix.CreateFromAxisAngle(Vector3.Normalize(軸), 移動量 / pos.Length());
            pos = Vector3.Transform(pos, rot);
            単位行列 *= rot;
        }
        #endregion

        #region 姿勢
        /// <summary>惑星上で水平にした姿勢（上は中心からの向き）</summary>
        public Matrix 水平姿勢()
        {
            return 水平姿勢_ビル(pos);
        }

        /// <summary>
        /// The orientation levelled with its up along ビルpos from the centre: the present forward
        /// laid flat on that plane, or the present up where the forward points straight up or down.
        /// </summary>
        public Matrix 水平姿勢_ビル(Vector3 ビルpos)
        {
            Vector3 up = Vector3.Normalize(ビルpos);
            Vector3 forward = new Vector3(単位行列.M31, 単位行列.M32, 単位行列.M33);
            forward -= up * Vector3.Dot(forward, up);
            if (forward.LengthSquared() < 1e-6f)
            {
                forward = 単位行列.Up - up * Vector3.Dot(単位行列.Up, up);
            }
            forward.Normalize();
            Matrix m = Matrix.Identity;
            m.Right = Vector3.Cross(up, forward);
            m.Up = up;
            m.Backward = forward;
            return m;
        }
        #endregion

        #region 判定
        /// <summary>
        /// The ray moved into the model's frame and tested against BoundingBoxA: the distance, 0
        /// from inside, null on a miss.
        /// </summary>
        public float? レイ判定(Ray ray)
        {
            Matrix invWorld = Matrix.Invert(単位行列);
            Ray localRay = new Ray(Vector3.Transform(ray.Position - pos, invWorld),
                                   Vector3.TransformNormal(ray.Direction, invWorld));
            return localRay.Intersects(BoundingBoxA);
        }

        /// <summary>マウス座標のピック判定</summary>
        public float? ピック判定(GraphicsDeviceManager graphics, Matrix view, Matrix proj, int x, int y)
        {
            Viewport viewport = graphics.GraphicsDevice.Viewport;
            Vector3 near = viewport.Unproject(new Vector3(x, y, 0f), proj, view, Matrix.Identity);
            Vector3 far = viewport.Unproject(new Vector3(x, y, 1f), proj, view, Matrix.Identity);
            return レイ判定(new Ray(near, Vector3.Normalize(far - near)));
        }

        /// <summary>BoundingBoxA, placed by pos and 単位行列, is in the frustum</summary>
        public bool すい台判定(Matrix viewProj)
        {
            Matrix world = 単位行列 * Matrix.CreateTranslation(pos);
            return new BoundingFrustum(world * viewProj).Intersects(BoundingBoxA);
        }
        #endregion
    }
}

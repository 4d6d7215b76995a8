using Microsoft.Xna.Framework;

namespace torbelix
{
    /// <summary>
    /// Orbit camera: it looks at a target from len away, turned by angX (pitch, positive lifts the
    /// camera above the target) and angY (yaw).
    /// </summary>
    class カメラ
    {
        const float 初期len = 3000f;
        /// <summary>見ている点からの距離</summary>
        public float len = 初期len;
        public float angX = 0f;
        public float angY = 0f;
        /// <summary>angXとangYから作り直す回転（蓄積しない）</summary>
        public Matrix 単位行列 = Matrix.Identity;

        /// <summary>angXをlimit以内でx回し、angYをy回して単位行列を作り直す</summary>
        public void RotateXYa(float x, float y, float limit)
        {
            angX = MathHelper.Clamp(angX + x, -limit, limit);
            angY += y;
            単位行列 = Matrix.CreateRotationX(angX) * Matrix.CreateRotationY(angY);
        }

        /// <summary>unitとビル用のカメラ回転</summary>
        public void RotateXYa_unit(float x, float y, float limit)
        {
            RotateXYa(x, y, limit);
        }

        public void 初期化()
        {
            angX = 0f;
            angY = 0f;
            単位行列 = Matrix.Identity;
            len = 初期len;
        }

        public Matrix view(Vector3 target)
        {
            return Matrix.CreateLookAt(target - 単位行列.Backward * len, target, 単位行列.Up);
        }
    }
}

/*
 * Combines an xModel with the movement, turning, combat and trail state of one unit. A 性能設定 method
 * fills the speed limits, turn limit, HP and range, and 初期化 then resets position, orientation, HP,
 * speed and trail. Each frame MovePos turns toward a target and adjusts speed before calling 直進,
 * which moves along the orientation's third row and records the new position in the trail. 攻撃判定
 * tests another unit against range and hit radius and sets the flags that ビームDraw and acDraw read,
 * so those draws reflect the most recent test.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
    /// <summary>
    /// この型は、モデルとユニットを組み合わせています。
    /// </summary>
    class unitModel : xModel
    {

        /// <summary>
        /// Ring-buffer trail fed by 直進 and reset by 初期化; 軌跡Initialize must run before 直進 records
        /// anything, because the trail's vertex arrays are created there.
        /// </summary>
        軌跡 軌跡 = new 軌跡();

        /// <summary>
        /// Turn limit per MovePos call in radians; only 性能設定unitB and 性能設定unitA write it, so after
        /// 性能設定unitAccc4 alone it keeps its earlier value, initially zero, and MovePos then does
        /// not turn the unit.
        /// </summary>
        float m_可能角度rad = 0.0f;
        float m_最高速度 = 0.0f;
        float m_最低速度 = 0.0f; // だんだん遅くしたりできるので可能な最低速度を変数にする
        /// <summary>
        /// Step sizes used by 加速, 減速 and MovePos; every settings method sets them to 1.6% and 2% of
        /// the top speed.
        /// </summary>
        float m_速度加速量 = 0f;
        float m_速度減速量 = 0f;
        float m_速度 = 0f;

        int m_HPmax = 0;
        int m_HP = 0;
        float m_AC = 0f; // アーマークラス半径

        float m_射程 = 0f;
        /// <summary>
        /// Set to 1.2 times 射程 by each settings method; 攻撃判定 reports level 1 when the target is
        /// inside this distance but not inside 射程.
        /// </summary>
        float m_射程2 = 0f; // この中には入るとロックされるとか、距離表示とか

        public float 速度
        {
            get { return m_速度; }
            set { m_速度 = value; }
        }

        public float 最高速度
        {
            get { return m_最高速度; }
        }

        public float 最低速度
        {
            get { return m_最低速度; }
        }
        /// <summary>
        /// Per-axis angle limits in radians, written by 性能設定unitA and 性能設定unitAccc4; 性能設定unitB
        /// leaves them as they were.
        /// </summary>
        public float angX
        {
            get { return m_angX;  }
        }
        public float angY
        {
            get { return m_angY; }
        }
        public float angZ
        {
            get { return m_angZ; }
        }
        public float AC
        {
            get { return m_AC; }
            set { m_AC = value; }
        }
        public int HP
        {
            get { return m_HP; }
            set { m_HP = value; }
        }
        public float 射程
        {
            get { return m_射程; }
        }
        public void 軌跡Initialize(GraphicsDeviceManager graphics, Color 軌跡カラー)
        {
            軌跡.Initialize(graphics);
            軌跡.col軌跡 = 軌跡カラー;
        }
        public void 軌跡初期化(Vector3 pos)
        {
            軌跡.初期化(pos);
        }
        public void 軌跡Draw(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj, int GameCount, int 軌跡長)
        {
            軌跡.Draw(graphics, effect, view, proj, GameCount, 軌跡長);
        }

        /// <summary>
        /// Set by 攻撃判定 on a hit and cleared at the start of each call; ビームDraw draws the beam model
        /// only while it is true.
        /// </summary>
        public bool m_bビーム = false;
        xModel beam = new xModel();

        /// <summary>
        /// Set on the unit that was hit by the attacker's 攻撃判定 and cleared by the next 攻撃判定 aimed
        /// at it or by 初期化; acDraw reads it.
        /// </summary>
        public bool m_bAC = false;
        xModel ac = new xModel();

        public void ビームInitialize(Microsoft.Xna.Framework.Content.ContentManager content, string assetName)
        {
            beam.Initialize(content, assetName);
        }
        public void ビームDraw(GraphicsDeviceManager graphics, Matrix view, Matrix proj)
        {
            if (m_bビーム)
            {
                // Copies the unit's position and orientation first, so the beam model is drawn
                // attached to the unit in its current pose.
                beam.pos = this.pos;
                beam.単位行列 = this.単位行列;
                beam.Drawアンビエント(graphics, view, proj, new Vector3(0.8f, 0.8f, 0.8f));
            }
        }


        public void acInitialize(Microsoft.Xna.Framework.Content.ContentManager content, string assetName)
        {
            ac.Initialize(content, assetName);
        }
        public void acDraw(GraphicsDeviceManager graphics, Matrix view, Matrix proj)
        {
            if (m_bAC)
            {
                // Same pose copy as the beam, so the hit model follows this unit.
                ac.pos = this.pos;
                ac.単位行列 = this.単位行列;
                ac.Drawアンビエント(graphics, view, proj, new Vector3(0.8f, 0.8f, 0.8f));
            }
        }


        /// <summary>
        /// 指定した長さの分、前方（＝Ｚ方向）に直進します。
        /// </summary>
        /// <param name="移動量">移動量です。</param>
        public void 直進(float 移動量, int GameCount)
        {
            // Row three of 単位行列 is the unit's forward axis in world space. Example: identity
            // orientation and 移動量 2 add (0, 0, 2) to pos.
            this.pos += new Vector3(this.単位行列.M31 * 移動量, this.単位行列.M32 * 移動量, this.単位行列.M33 * 移動量);  // 前進行列のＺ行を使って移動
            // GameCount picks the trail slot, so two calls within one GameCount overwrite the same
            // slot.
            this.軌跡.設定(this.pos, GameCount);
        }

        /// <summary>
        /// ちょっとずつ加速
        /// </summary>
        public void 加速()
        {
            m_速度 += m_速度加速量;
            // Clamps at the top speed, so repeated calls settle there.
            if (m_速度 > 最高速度)
            {
                m_速度 = 最高速度;
            }
        }

        /// <summary>
        /// ちょっとずつ減速
        /// </summary>
        public void 減速()
        {
            m_速度 -= m_速度減速量;
            if (m_速度 < 最低速度)
            {
                m_速度 = 最低速度;
            }
        }

        /// <summary>
        /// 速度初期化
        /// </summary>
        public void 速度初期化()
        {
            // Starts from the minimum speed rather than zero, matching the settings methods and
            // 初期化.
            m_速度 = 最低速度;
        }

        /// <summary>
        /// 自動追跡で移動
        /// </summary>
        /// <param name="目標">移動目標の座標</param>
        public void MovePos(Vector3 目標, int GameCount)
        {
            //----------------
            // 方向転換
            //----------------
            // 前方方向ベクトル作る軸行列
            Matrix mat = Matrix.Identity;
            // Row two holds the world offset to the target; multiplying by the inverse orientation
            // turns that row into the same offset in the unit's local frame, since XNA uses row
            // vectors.
            mat.M21 = 目標.X - this.pos.X;
            mat.M22 = 目標.Y - this.pos.Y;
            mat.M23 = 目標.Z - this.pos.Z;
            mat *= Matrix.Invert(this.単位行列);

            // 前方方向ベクトル作る
            Vector3 vec;
            vec.X = mat.M21;
            vec.Y = mat.M22;
            vec.Z = mat.M23;
            vec.Normalize();

            // z軸回転角度
            float rotz = -(float)Math.Atan2(vec.X, vec.Y);

            // z軸回転させて、x軸回転を調べてみる
            Vector3 tmp = new Vector3();
            // rotz is the roll about local Z that would bring the target into the local YZ plane;
            // rotating by it leaves tmp.Y equal to the length of the target's XY part, never
            // negative, so rotx is the angle from forward to target, 0 to π. Example: local
            // direction (0, 0.707, 0.707) gives rotz 0, tmp.Y 0.707 and rotx π/4.
            float sita = rotz;
            float sin = (float)Math.Sin(sita);
            float cos = (float)Math.Cos(sita);
            tmp.Y = vec.Y * cos - vec.X * sin;
            tmp.Z = vec.Z;
            float rotx = (float)Math.Atan2(tmp.Y, tmp.Z);
            float abs_rotx = Math.Abs(rotx);
            // The threshold is 0.05 degrees, about 0.00087 rad: outside it the unit slows by the
            // deceleration step, inside it speeds up, each clamped the same way as 減速 and 加速.
            if (abs_rotx > 0.05f / 180.0f * MathHelper.Pi)
            {
                // 方向が合っていないので、ブレーキふんで
                m_速度 -= m_速度減速量;
                if (m_速度 < m_最低速度)
                {
                    m_速度 = m_最低速度;
                }
            }
            else
            {
                // 方向が合っているので加速
                m_速度 += m_速度加速量;
                if (m_速度 > m_最高速度)
                {
                    m_速度 = m_最高速度;
                }
            }

            // 移動角度調整
            float angx = 0f;
            // The turn per call is capped at the limit, and because rotx is never negative the
            // capped value is always −m_可能角度rad. Example: a 5° limit and rotx 45° turn 5°; rotx 3°
            // turns the full 3° and lines up.
            if (m_可能角度rad < abs_rotx)
            {
                angx = -m_可能角度rad;
            }
            else
            {
                angx = -rotx;
            }

            Matrix rot;
            // Z軸回転行列作成
            rot = Matrix.CreateRotationZ(rotz /*yaw*/);
            Vector3 axis;
            // The first row of the Z rotation is (cos rotz, sin rotz, 0), which is perpendicular
            // both to local forward and to the target direction, so turning about it swings
            // forward straight toward the target.
            axis.X = rot.M11;
            axis.Y = rot.M12;
            axis.Z = rot.M13;
            axis.Normalize();
            float ang = angx;

            // X軸回転行列作成
            Matrix rot2 = Matrix.CreateFromAxisAngle(axis, ang);
            // Premultiplying applies the rotation in the unit's local frame. Example: target along
            // local (0, 1, 1) gives axis X, and the negative angle tips forward toward +Y, that is
            // toward the target.
            this.単位行列 = rot2 * this.単位行列;

            // 移動処理
            this.直進(m_速度, GameCount);
        }

        float m_angX = 0f;
        float m_angY = 0f;
        float m_angZ = 0f;

        /// <summary>
        /// unit(B) の性能設定
        /// </summary>
        public void 性能設定unitB(float 可能角度, float 最高速度, int HPmax, float AC, float 射程)
        {
            m_可能角度rad = (float)(可能角度 * Math.PI / 180.0);
            m_最高速度 = 最高速度;
            // Example for top speed 10: minimum 6.4, acceleration step 0.16, deceleration step
            // 0.2.
            m_最低速度 = m_最高速度 / 100f * 64f;
            m_速度加速量 = m_最高速度 / 100f * 1.6f;
            m_速度減速量 = m_最高速度 / 100f * 2f;
            m_速度 = m_最低速度;
            m_HPmax = HPmax;
            m_HP = m_HPmax;
            m_AC = AC;
            m_射程 = 射程;
            m_射程2 = m_射程 * 1.2f;

        }

        /// <summary>
        /// unit(A) の性能設定
        /// </summary>
        public void 性能設定unitA(Vector3 可能角度, float 最高速度, int HPmax, float AC, float 射程)
        {
            m_angX = MathHelper.ToRadians(可能角度.X);
            m_angY = MathHelper.ToRadians(可能角度.Y);
            m_angZ = MathHelper.ToRadians(可能角度.Z);
            // The turn limit is half the X limit, e.g. 可能角度.X of 10 allows 5° (about 0.087 rad)
            // per MovePos call; minimum speed here is 32% of the top speed.
            m_可能角度rad = (float)(MathHelper.ToRadians(可能角度.X) / 2.0);
            m_最高速度 = 最高速度;
            m_最低速度 = m_最高速度 / 100f * 32f;
            m_速度加速量 = m_最高速度 / 100f * 1.6f;
            m_速度減速量 = m_最高速度 / 100f * 2f;
            m_速度 = m_最低速度;
            m_HPmax = HPmax;
            m_HP = m_HPmax;
            m_AC = AC;
            m_射程 = 射程;
            m_射程2 = m_射程 * 1.2f;

        }

        /// <summary>
        /// 追跡者(A) の性能設定
        /// </summary>
        public void 性能設定unitAccc4(Vector3 可能角度, float 最低速度, float 最高速度, int HPmax, float AC, float 射程)
        {
            m_angX = MathHelper.ToRadians(可能角度.X);
            m_angY = MathHelper.ToRadians(可能角度.Y);
            m_angZ = MathHelper.ToRadians(可能角度.Z);
            // Minimum speed is taken as given instead of derived, and m_可能角度rad is not set here.
            m_最高速度 = 最高速度;
            m_最低速度 = 最低速度;
            m_速度加速量 = m_最高速度 / 100f * 1.6f;
            m_速度減速量 = m_最高速度 / 100f * 2f;
            m_速度 = m_最低速度;
            m_HPmax = HPmax;
            m_HP = m_HPmax;
            m_AC = AC;
            m_射程 = 射程;
            m_射程2 = m_射程 * 1.2f;

        }

        /// <summary>
        /// 敵ユニットを攻撃できるかを判定します
        /// </summary>
        /// <param name="敵Unit">敵ユニット</param>
        /// <param name="射程表示">射程表示の段階</param>
        /// <returns>攻撃できたかどうか</returns>
        public bool 攻撃判定(ref unitModel 敵Unit, ref int 射程表示)
        {
            // 自機の方向に敵機を回転
            Vector3 敵vec = 敵Unit.pos;
            // Only row one carries the enemy offset, with M44 set to 1 and the rest zero; after
            // multiplying by the inverse orientation, row one is the enemy offset in this unit's
            // local frame.
            Matrix mat = new Matrix();
            mat.M11 = 敵vec.X - this.pos.X;
            mat.M12 = 敵vec.Y - this.pos.Y;
            mat.M13 = 敵vec.Z - this.pos.Z;
            mat.M44 = 1;
            mat = mat * Matrix.Invert(this.単位行列);

            Vector3 vec;
            vec.X = mat.M11;
            vec.Y = mat.M12;
            vec.Z = mat.M13;

            // Flags and display level are reset first, so a miss or an out-of-range target leaves
            // them all off.
            敵Unit.m_bAC = false;
            this.m_bビーム = false;

            射程表示 = 0;

            // Only targets in front (local Z positive) count; level 1 means inside 1.2 × 射程, level
            // 2 inside 射程, and a hit also needs the sideways distance in local XY below the
            // target's AC. Example: 射程 100, AC 5 and local offset (3, 0, 50) give level 2 and a
            // hit; (3, 0, 110) gives level 1 and no hit.
            if (0f < vec.Z)
            {
                if (m_射程2 > vec.Length()) 射程表示 = 1;

                if (m_射程 > vec.Length())
                {
                    射程表示 = 2; 
                    Vector2 vec2;
                    vec2.X = vec.X;
                    vec2.Y = vec.Y;
                    if (vec2.Length() < 敵Unit.AC)
                    {
                        敵Unit.m_bAC = true;
                        this.m_bビーム = true;
                       
                        // Each successful call removes one HP, so calling this every frame while
                        // the target stays in the cone removes one HP per frame.
                        敵Unit.HP = 敵Unit.HP - 1;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 各Unitを初期化の位置にして生成します
        /// </summary>
        public void 初期化(Vector3 pos, float Yang)
        {
            // Needs a settings method called earlier, because HP and speed are restored from the
            // values it set; pos is assigned before 軌跡初期化 so the whole trail collapses onto the
            // new position.
            単位行列 = Matrix.Identity;
            this.pos = pos;
            RotateY_Yaw(Yang);
            m_HP = m_HPmax;
            m_速度 = m_最低速度;
            m_bビーム = false;
            m_bAC = false;
            軌跡初期化(this.pos);
        }

        /// <summary>
        /// Repeats MovePos's angle calculation without turning or moving and returns the angle
        /// between forward and the target direction in degrees, 0 to 180.
        /// </summary>
        public float 方位測定(Vector3 目標)
        {
            // 前方方向ベクトル作る軸行列
            Matrix mat = Matrix.Identity;
            mat.M21 = 目標.X - this.pos.X;
            mat.M22 = 目標.Y - this.pos.Y;
            mat.M23 = 目標.Z - this.pos.Z;
            mat *= Matrix.Invert(this.単位行列);

            // 前方方向ベクトル作る
            Vector3 vec;
            vec.X = mat.M21;
            vec.Y = mat.M22;
            vec.Z = mat.M23;
            vec.Normalize();

            // z軸回転角度
            float rotz = -(float)Math.Atan2(vec.X, vec.Y);

            // z軸回転させて、x軸回転を調べてみる
            Vector3 tmp = new Vector3();
            float sita = rotz;
            float sin = (float)Math.Sin(sita);
            float cos = (float)Math.Cos(sita);
            tmp.Y = vec.Y * cos - vec.X * sin;
            tmp.Z = vec.Z;
            float rotx = (float)Math.Atan2(tmp.Y, tmp.Z);
            float abs_rotx = Math.Abs(rotx);

            return MathHelper.ToDegrees(abs_rotx);
        }
    }
}

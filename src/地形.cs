/*
 * Holds 64 building objects with per-building display flags, lays them out in one of two
 * arrangements and draws them in several modes. Initialize or Initialize2 must run first: each
 * fills every array slot, places the buildings with 直進_Q and 横移動_Q from a shared start point, and
 * calls 床pos設定 only after all placement. Draw splits buildings by their display flag, sorts the
 * flagged ones by camera distance with SortByLength and gives the four nearest the detailed draw.
 * The two editor draws skip the sort and always draw the selected building in detail with its
 * bounding box.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections;
using System.Xml.Serialization;

namespace torbelix
{
    public class 地形
    {

        /// <summary>
        /// Fixed at 64 slots by the constructor; both layout methods place exactly 64 buildings in
        /// four groups of 16, so the array size and those loops must change together.
        /// </summary>
        public ビル[] ビル;
        /// <summary>
        /// XmlIgnore keeps this flag array out of XML serialization; the constructor allocates it
        /// at the same length as ビル.
        /// </summary>
        [XmlIgnore]
        public bool[] bビル表示;

        public float musicVolume = 0f;
        public string InitialDirectory = "";
        public bool b上下リバース = true;

        float def_h = 4f; // 初期設定のビル高さ

        public 地形()
        {
            ビル = new ビル[64];
            bビル表示 = new bool[ビル.Length];
        }

        public void Initialize(GraphicsDeviceManager graphics, float 球半径)
        {
            for (int i = 0; i < ビル.Length; i++)
            {
                ビル[i] = new ビル();
                // The value passed is (i + 1) × def_h, e.g. 4 for slot 0 and 256 for slot 63, and
                // the last argument numbers buildings from 1.
                ビル[i].Initialize(graphics, true, 8.0f, 8.0f, 56.0f, 56.0f, (i + 1) * def_h, i + 1);
                ビル[i].pos = new Vector3(0, 球半径 - 1, 0);
                ビル[i].単位行列 = Matrix.Identity;
                bビル表示[i] = false;

                ビル[i].m_外壁テクスチャNo = 7;
                ビル[i].m_床テクスチャNo = 7;

            }

            // t runs from 0 to 63 across four 4×4 blocks, one block for each sign combination of
            // the forward and sideways moves.
            int t=0;
            // With a 64-unit pitch and this offset, negative positions are −240, −176, −112, −48
            // and positive ones 48, 112, 176, 240, leaving a 96-unit gap across zero.
            float d_r_offset=16f; // ビルの負回転方向半径を微調整
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].直進_Q(-224 + (i * 64) - d_r_offset);
                    ビル[t].横移動_Q(-224 + (j * 64) - d_r_offset);
                    t++;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].直進_Q(32 + (i * 64) + d_r_offset);
                    ビル[t].横移動_Q(-224 + (j * 64) - d_r_offset);
                    t++;
                }
            }

            //今度は正回転方向にのびたビル
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].直進_Q(-224 + (i * 64) - d_r_offset);
                    ビル[t].横移動_Q(32 + (j * 64) + d_r_offset);
                    t++;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].直進_Q(32 + (i * 64) + d_r_offset);
                    ビル[t].横移動_Q(32 + (j * 64) + d_r_offset);
                    t++;
                }
            }
            for (int i = 0; i < ビル.Length; i++)
            {
                ビル[i].床pos設定(); // 位置調整が完了してから床pos設定
            }
        }

        public void Initialize2(GraphicsDeviceManager graphics, float 球半径) // Hard
        {
            for (int i = 0; i < ビル.Length; i++)
            {
                ビル[i] = new ビル();
            }

            // Every building here passes 1 where Initialize passes a growing value, and each group
            // of 16 gets its own size arguments and texture number 1 to 4. The grid is −96, −32,
            // 32, 96 both ways; the groups differ only in an extra forward push of 0, π·r/2, π·r
            // and −π·r/2 with r = 球半径, the arc lengths of a quarter and half turn around a circle
            // of that radius.
            int t = 0;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].Initialize(graphics, true, 8.0f, 8.0f, 56.0f, 56.0f, 1f, t + 1);
                    ビル[t].pos = new Vector3(0, 球半径 - 1, 0);
                    ビル[t].単位行列 = Matrix.Identity;

                    ビル[t].m_外壁テクスチャNo = 1;
                    ビル[t].m_床テクスチャNo = 1;

                    float 押し出し = 0f;
                    ビル[t].直進_Q(-96 + (i * 64) + 押し出し);
                    ビル[t].横移動_Q(-96+(j * 64));
                    t++;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].Initialize(graphics, true, 16.0f, 32.0f, 16.0f, 32.0f, 1f, t + 1);
                    ビル[t].pos = new Vector3(0, 球半径 - 1, 0);
                    ビル[t].単位行列 = Matrix.Identity;

                    ビル[t].m_外壁テクスチャNo = 2;
                    ビル[t].m_床テクスチャNo = 2;


                    float 押し出し = MathHelper.Pi * 球半径 / 2;
                    ビル[t].直進_Q(-96 + (i * 64) + 押し出し);
                    ビル[t].横移動_Q(-96 + (j * 64));
                    t++;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].Initialize(graphics, true, 1f, 56f, 56f, 1f, 1f, t + 1);
                    ビル[t].pos = new Vector3(0, 球半径 - 1, 0);
                    ビル[t].単位行列 = Matrix.Identity;

                    ビル[t].m_外壁テクスチャNo = 3;
                    ビル[t].m_床テクスチャNo = 3;


                    float 押し出し = MathHelper.Pi * 球半径;
                    ビル[t].直進_Q(-96 + (i * 64) + 押し出し);
                    ビル[t].横移動_Q(-96 + (j * 64));
                    t++;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    ビル[t].Initialize(graphics, true, 56f, 56f, 1f, 1f, 1f, t + 1);
                    ビル[t].pos = new Vector3(0, 球半径 - 1, 0);
                    ビル[t].単位行列 = Matrix.Identity;

                    ビル[t].m_外壁テクスチャNo = 4;
                    ビル[t].m_床テクスチャNo = 4;


                    float 押し出し = MathHelper.Pi * 球半径 / 2;
                    ビル[t].直進_Q(-96 + (i * 64) - 押し出し);
                    ビル[t].横移動_Q(-96 + (j * 64));
                    t++;
                }
            }

            for (int i = 0; i < ビル.Length; i++)
            {
                // Display flags are cleared only here, after all 64 buildings exist.
                bビル表示[i] = false;
                ビル[i].床pos設定(); // 位置調整が完了してから床pos設定
            }

        }

        /// <summary>
        /// ビルを全部表示します。
        /// </summary>
        public void Draw(GraphicsDeviceManager graphics, BasicEffect effect, Effect effect_simple, Matrix view, Matrix proj, Vector3 カメラ座標, int レイチェックビルNo)
        {
            // al collects flagged buildings for sorting and al_b the rest; the building at
            // レイチェックビルNo goes into neither and is drawn last in detail, or not at all when it is
            // −1.
            ArrayList al = new ArrayList();
            ArrayList al_b = new ArrayList();
            Vector3 vec_a;
            // ビルのソートしてフレーム削減
            for (int i = 0; i < ビル.Length; i++)
            {
                if (i == レイチェックビルNo)
                {
                    continue;
                }
                else if (bビル表示[i])
                {
                    // Stores the camera distance on the building itself for SortByLength to read;
                    // unflagged buildings keep whatever length they had.
                    vec_a = ビル[i].pos - カメラ座標;
                    ビル[i].length = vec_a.Length();
                    al.Add(ビル[i]);
                }
                else
                {
                    al_b.Add(ビル[i]);
                }
            }

            for (int i = 0; i < al_b.Count; i++)
            {
                ビル b = (ビル)al_b[i];
                b.Draw簡略1(graphics, effect, view, proj);
            }

            // SortByLength orders farthest first, so the nearest buildings end up at the end of
            // the list.
            al.Sort(new SortByLength());

            for (int i = 0; i < al.Count; i++)
            {
                ビル a = (ビル)al[i];
                // i > Count − 5 selects the last four entries, the four nearest. Example: 10
                // flagged buildings put indices 6 to 9 in detail; with four or fewer, every one is
                // detailed.
                if (i > al.Count - 5)
                {
                    a.Draw詳細(graphics, effect, view, proj);
                }
                else
                {
                    a.Draw簡略2(graphics, effect, effect_simple, view, proj);
                }
            }

            // Any value other than −1 must be a valid index, since it is used directly.
            if (-1 != レイチェックビルNo) this.ビル[レイチェックビルNo].Draw詳細(graphics, effect, view, proj);

        }

        /// <summary>
        /// ビルを編集する為に全部表示します。
        /// </summary>
        public void Drawビル編集(GraphicsDeviceManager graphics, BasicEffect effect, Effect effect_simple, Matrix view, Matrix proj, int i選択ビル)
        {
            // Same split as Draw but with no distance or sort, so every flagged building uses 簡略2;
            // i選択ビル must be a valid index because it is always drawn, with its bounding box.
            ArrayList al = new ArrayList();
            ArrayList al_b = new ArrayList();
            // ビルのソート
            for (int i = 0; i < ビル.Length; i++)
            {
                if (i == i選択ビル)
                {
                    continue;
                }
                else if (bビル表示[i])
                {
                    al.Add(ビル[i]);
                }
                else
                {
                    al_b.Add(ビル[i]);
                }
            }

            for (int i = 0; i < al_b.Count; i++)
            {
                ビル b = (ビル)al_b[i];
                b.Draw簡略1(graphics, effect, view, proj);
            }

            for (int i = 0; i < al.Count; i++)
            {
                ビル a = (ビル)al[i];
                a.Draw簡略2(graphics, effect, effect_simple, view, proj);
            }

            this.ビル[i選択ビル].Draw詳細(graphics, effect, view, proj);

            this.ビル[i選択ビル].DrawBoundingBox(graphics, effect, view, proj);

        }


        public void Drawビル編集2(GraphicsDeviceManager graphics, BasicEffect effect, Effect effect_simple, Effect effect2, Matrix view, Matrix proj, int i選択ビル, bool b非選択ビル線表示)
        {
            // The display flags are ignored here: every non-selected building gets either the line
            // draw with effect2 or 簡略1.
            for (int i = 0; i < ビル.Length; i++)
            {
                if (i == i選択ビル)
                {
                    continue;
                }
                else if (b非選択ビル線表示)
                {
                    ビル[i].Drawライン(graphics, effect2, view, proj);
                }
                else
                {
                    ビル[i].Draw簡略1(graphics, effect, view, proj);
                }
            }

            this.ビル[i選択ビル].Draw詳細(graphics, effect, view, proj);  // 選択ビルは常に詳細表示
            this.ビル[i選択ビル].DrawBoundingBox(graphics, effect, view, proj);

        }

    }

    /// <summary>
    /// Compares ビル objects by their length field in reverse, returning 1 when x is nearer, so
    /// ArrayList.Sort puts the largest distance first; equal distances compare as 0 and their order
    /// is not kept.
    /// </summary>
    public class SortByLength : IComparer
    {
        public SortByLength() { }
        public int Compare(object x, object y)
        {
            ビル a = (ビル)x;
            ビル b = (ビル)y;
            if (a.length < b.length) return 1;
            else if (a.length > b.length) return -1;
            else return 0;
        }
    }
}

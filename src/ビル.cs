/*
 * Builds and draws a building model whose outer wall can taper between a bottom footprint and a
 * top footprint. Initialize must run before any draw call or the frustum test. It clamps the
 * inputs, builds the wall, a display bounding box, evenly spaced floor slabs and four corner
 * pillars. The draw methods copy this object's pos and 単位行列 into those parts and then draw them.
 * すい台Box判定 tests this building's wall box against a thin frustum taken from another building.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace torbelix
{
	public class ビル : 基本Model
	{
		/// <summary>
		/// BoundingBox用
		/// </summary>
		[XmlIgnore]
		Box2 m_表示BoundingBox = new Box2();
		[XmlIgnore]
		public cube 柱;
		[XmlIgnore]
		public Box2 外壁 = new Box2();
		[XmlIgnore]
		public cubeS 床 = new cubeS();
		/// <summary>
		/// Offsets of the four pillars relative to pos. They are filled by Initialize, so Draw詳細
		/// needs Initialize to have run first.
		/// </summary>
		[XmlIgnore]
		Vector3[] 柱pos = new Vector3[4];
		public float m_上w;
		public float m_上d;
		public float m_下w;
		public float m_下d;
		public float m_h;
		public int m_階数 = 0;
		public int m_外壁テクスチャNo = 1;
		public int m_床テクスチャNo = 1;
		[XmlIgnore]
		float 床高 = 0;
		float 床厚 = 0.2f;
		[XmlIgnore]
		float def_h = 4;
		[XmlIgnore]
		float def_max = 128;
		[XmlIgnore]
		float def_min = 4;
		[XmlIgnore]
		float m_maxWD = 0;
		[XmlIgnore]
		public float length = 0;
		public ビル()
		{
		}

		public Box2 表示BoundingBox
		{
			get
			{
				return this.m_表示BoundingBox;
			}
		}
		public float maxWD
		{
			get
			{
				return this.m_maxWD;
			}
		}

		public void 床pos設定()
		{
			床.pos = this.pos;
			床.単位行列 = 単位行列;
		}

		/// <summary>
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="chk"></param>
		/// <param name="上w"></param>
		/// <param name="上d"></param>
		/// <param name="下w"></param>
		/// <param name="下d"></param>
		/// <param name="h"></param>
		/// <param name="階数"></param>
		public void Initialize(GraphicsDeviceManager graphics, bool chk, float 上w, float 上d, float 下w, float 下d, float h, int 階数)
		{

			m_上w = 上w;
			m_上d = 上d;
			m_下w = 下w;
			m_下d = 下d;
			m_h = h;
			this.m_階数 = 階数;

			//下限値チェック
			if (m_上w < def_min) m_上w = def_min;
			if (m_上d < def_min) m_上d = def_min;
			if (m_下w < def_min) m_下w = def_min;
			if (m_下d < def_min) m_下d = def_min;
			if (m_h < def_h) m_h = def_h;
			// Raises the height so each storey gets at least def_h, e.g. 10 storeys need at least
			// 40. The upper cap below runs afterwards, so it wins over this. Without chk the count
			// becomes one below, so the height is not raised for it.
			if (chk && m_h < m_階数 * def_h) m_h = m_階数 * def_h;

			//上限値チェック
			if (m_上w > def_max) m_上w = def_max;
			if (m_上d > def_max) m_上d = def_max;
			if (m_下w > def_max) m_下w = def_max;
			if (m_下d > def_max) m_下d = def_max;
			if (m_h > def_h * 100) m_h = def_h * 100;
			if (m_階数 < 1 || !chk) 
			{
				m_階数 = 1;
			}
			else if (m_階数 > 100) 
			{
				m_階数 = 100;
			}

			外壁.Initialize(graphics, m_上w, m_上d, m_下w, m_下d, m_h, this.m_階数);

			Vector3 MAX = 外壁.BoundingBoxA.Max;
			Vector3 MIN = 外壁.BoundingBoxA.Min;

			// The display box uses twice the wall box's positive X and Z extents for both its top
			// and bottom footprint. This makes it a straight, untapered block around the wall.
			m_表示BoundingBox.Initialize(graphics, MAX.X * 2, MAX.Z * 2, MAX.X * 2, MAX.Z * 2, m_h, this.m_階数);
			// maxWD is the larger of the two doubled extents. For example, MAX.X 10 and MAX.Z 15
			// give 30.
			m_maxWD = MAX.X * 2;
			if (m_maxWD < MAX.Z * 2) m_maxWD = MAX.Z * 2;

			床.Initialize(graphics);

			// Slabs sit at every multiple of this spacing, up to and including m_h. For example, a
			// height of 40 with 10 storeys places slabs at 4, 8, …, 40.
			床高 = m_h / m_階数;

			float h1 = 床高;

			// These are the width and depth change per unit of height. For example, a bottom width
			// of 20 and a top width of 10 over a height of 40 give -0.25. The first slab at 4 is
			// then 19 wide and the top slab is 10 wide.
			float wd = (m_上w - m_下w) / m_h;
			float dw = (m_上d - m_下d) / m_h;
			for (int i = 0; i < m_階数; i++) 
			{
				float vw = m_下w + (wd * h1);
				float vd = m_下d + (dw * h1);

				if (vw < def_min) vw = def_min;
				if (vd < def_min) vd = def_min;

				床.add(graphics,vw,vd,床厚,h1);

				h1 += 床高;
			}

			float 柱長 = 0.4f;
			float 柱ハング = 柱長/2;
			柱 = new cube();
			// The pillar is 2·def_h longer than the building. Each pillar's Y offset is -2·def_h,
			// so it reaches that far below pos.
			柱.Initialize(graphics, false, 柱長, 柱長, m_h + def_h * 2);
			float 柱X上 = (m_上w / 2) - 柱ハング;
			float 柱Z上 = (m_上d / 2) - 柱ハング;
			float 柱X下 = (m_下w / 2) - 柱ハング;
			float 柱Z下 = (m_下d / 2) - 柱ハング;
			// The pillars are pulled in by half their own thickness and then by 1%. This keeps
			// them slightly inside the wall edge. For example, a width of 20 gives (10 - 0.2) ×
			// 0.99 = 9.702.
			柱X上 *= 0.99f;
			柱Z上 *= 0.99f;
			柱X下 *= 0.99f;
			柱Z下 *= 0.99f;

			for (int i = 0; i < 4; i++) 
			{
				柱pos[i] = Vector3.Zero;
				柱pos[i].Y = -(def_h * 2);
			}

			//X
			if (上w > 下w) 
			{
				柱pos[0].X = -柱X下;
				柱pos[1].X = 柱X下;
				柱pos[2].X = -柱X下;
				柱pos[3].X = 柱X下;
			} 
			else 
			{
				柱pos[0].X = -柱X上;
				柱pos[1].X = 柱X上;
				柱pos[2].X = -柱X上;
				柱pos[3].X = 柱X上;
			}

			//Z
			if (上d > 下d)
			{
				柱pos[0].Z = 柱Z下;
				柱pos[1].Z = 柱Z下;
				柱pos[2].Z = -柱Z下;
				柱pos[3].Z = -柱Z下;
			} 
			else 
			{
				柱pos[0].Z = 柱Z上;
				柱pos[1].Z = 柱Z上;
				柱pos[2].Z = -柱Z上;
				柱pos[3].Z = -柱Z上;
			}
		}

		public void Draw詳細(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
		{
			// The single pillar cube is reused four times. Its pos is overwritten on each pass, so
			// the order of the set and the draw call matters.
			柱.単位行列 = 単位行列;
			for (int i = 0;i < 4;i++) 
			{
				// The offset is transformed by 単位行列, so the pillars turn with the building.
				Matrix mxa = Matrix.CreateTranslation(柱pos[i]) * 単位行列;
				柱.pos = this.pos + mxa.Translation;
				柱.Drawシンプル(graphics,effect,view,proj);
			}
			床.Draw(graphics, effect, view,proj);
			外壁.pos = this.pos;
			外壁.単位行列 = 単位行列;
			外壁.Drawシンプルa(graphics,effect,view,proj);
		}

		/// <summary>
		/// ビルのBoundingBoxを描画する
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="effect"></param>
		/// <param name="view"></param>
		/// <param name="proj"></param>
		public void DrawBoundingBox(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
		{
			m_表示BoundingBox.pos = this.pos;
			m_表示BoundingBox.単位行列 = 単位行列;
			m_表示BoundingBox.Drawシンプルa(graphics, effect, view, proj);
		}

		/// <summary>
		/// ポイントスプライトで描画　軽量版
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="BasicEffect"></param>
		/// <param name="view"></param>
		/// <param name="proj"></param>
		public void Draw簡略1(GraphicsDeviceManager graphics, BasicEffect BasicEffect, Matrix view, Matrix proj)
		{
			外壁.pos = this.pos;
			外壁.単位行列 = 単位行列;
			外壁.Drawシンプル(graphics,BasicEffect,view,proj);
		}

		/// <summary>
		/// ポイントスプライトで描画、重い
		/// </summary>
		/// <param name="effect_simple"></param>
		/// <param name="view"></param>
		/// <param name="proj"></param>
		public void Draw簡略2(GraphicsDeviceManager graphics, BasicEffect effect, Effect effect_simple, Matrix view, Matrix proj)
		{
			外壁.pos = this.pos;
			外壁.単位行列 = 単位行列;
			外壁.Draw(graphics, effect, effect_simple,view,proj);
		}

		/// <summary>
		/// ラインで描画　軽量版
		/// </summary>
		/// <param name="effect_simple"></param>
		/// <param name="view"></param>
		/// <param name="proj"></param>
		public void Drawライン(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj)
		{
			外壁.pos = this.pos;
			外壁.単位行列 = 単位行列;
			外壁.Drawライン(graphics, effect, view, proj);
		}

		public virtual bool すい台Box判定(ビル box)
		{
			float a = 10000;
			// The eye is 10000 units up the other building's Up axis, looking at its pos. The near
			// plane at a - 16 and the far plane at a bound the 16 units above that pos. The near
			// plane's size comes from the other building's display box.
			Matrix mx = Matrix.CreateLookAt(box.pos + (box.単位行列.Up * a), box.pos, box.単位行列.Forward);
			Matrix mx2 = Matrix.CreatePerspective(
					box.表示BoundingBox.上w,
					box.表示BoundingBox.上d,
					a - 16.0f,
					a);

			Matrix mx3 = Matrix.Multiply(mx, mx2);

			Matrix mxB = Matrix.Multiply(this.単位行列,Matrix.CreateTranslation(this.pos));

			// The frustum is built from this building's world matrix times the view-projection.
			// The wall's BoundingBoxA is tested in the wall's own coordinates.
			Microsoft.Xna.Framework.BoundingFrustum BF = new Microsoft.Xna.Framework.BoundingFrustum(Matrix.Multiply(mxB, mx3));

			return BF.Intersects(this.外壁.BoundingBoxA);
		}

	}

}

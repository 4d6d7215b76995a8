/*
 * Builds and draws a box with its base at y = 0, centred on X and Z, and optional outline rings
 * around its sides every 32 units of height. Initialize stores width, depth, height and a top-face
 * flag, then has resize fill a 36-vertex triangle list and a line-vertex array and upload both
 * into vertex buffers. Initialize must run before any draw method, because all three read the
 * buffers, declarations and ring count that resize sets. Draw renders every face with one texture
 * plus the rings. DrawUp renders the top face with a second texture, the other faces with the
 * first, and the rings. Drawシンプル renders the faces alone; each method places the box at pos.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace torbelix
{
	 /// <summary>
	 /// Keeps CPU-side vertex arrays next to the GPU buffers built from them; the geometry is fixed
	 /// by Initialize and only moved by the translation each draw method applies.
	 /// </summary>
	 public class cube :基本Model
	 {
		  //ワールド	for simple cube
		  VertexDeclaration declCube;
		  /// <summary>
		  /// 36 entries: six faces, two triangles each, three vertices per triangle, in face order
		  /// front 0–5, back 6–11, top 12–17, bottom 18–23, left 24–29 (x = -w/2) and right 30–35
		  /// (x = +w/2); the draw calls select faces by these offsets.
		  /// </summary>
		  VertexPositionNormalTexture[] Vertices;
		  VertexBuffer VBcube = null;
		  //ライン用
		  VertexDeclaration declLine;
		  /// <summary>
		  /// Room for 34 rings of 5 vertices; resize uses at most 32 rings (31 blue plus one red),
		  /// so trailing entries keep default values and are never drawn.
		  /// </summary>
		  VertexPositionColor[] lineVertices = null;
		  VertexBuffer VBline = null;
		  Texture2D m_Texture = null;
		  Texture2D m_TextureUp = null;
		  /// <summary>
		  /// Write-only; Draw and Drawシンプル sample it for every face, DrawUp for every face except
		  /// the top.
		  /// </summary>
		  public Texture2D Texture
		  {
				set { m_Texture = value; }
		  }
		  /// <summary>
		  /// Used only by DrawUp, and only for the top face.
		  /// </summary>
		  public Texture2D TextureUp
		  {
				set { m_TextureUp = value; }
		  }
		  /// <summary>
		  /// Set by Initialize; it changes nothing but the top face's texture coordinates.
		  /// </summary>
		  bool m_bUp = false;
		  /// <summary>
		  /// Count of 5-vertex rings in lineVertices to draw; at zero, Draw and DrawUp skip line
		  /// drawing.
		  /// </summary>
		  int 線数 = 0;

		  /// <summary>
		  /// Width along X, depth along Z and height along Y, as passed to Initialize.
		  /// </summary>
		  float m_w = 0;
		  float m_d = 0;
		  float m_h = 0;

		  public cube()
				: base()
		  {
		  }

		  /// <summary>
		  /// Each call rebuilds all geometry and allocates new buffers on the given device, so
		  /// calling it again with new sizes resizes the box.
		  /// </summary>
		  public void Initialize(GraphicsDeviceManager graphics, bool bUp , float w, float d, float h)
		  {
				m_bUp = bUp;
				m_w = w;
				m_d = d;
				m_h = h;
				resize(graphics);
		  }

		  /// <summary>
		  /// Derives everything from m_w, m_d, m_h and m_bUp in this order: corners and bounding
		  /// box, rings, texture coordinates, vertices with placeholder normals, per-triangle
		  /// normals, then the GPU upload.
		  /// </summary>
		  private void resize(GraphicsDeviceManager graphics)
		  {
				declCube = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalTexture.VertexElements);
				Vertices = new VertexPositionNormalTexture[36];

				declLine = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
				lineVertices = new VertexPositionColor[170];

				//基本頂点座標
				float V_size_X = m_w / 2;
				float V_size_Z = m_d / 2;
				// Corners span -w/2..w/2 on X, -d/2..d/2 on Z and 0..h on Y; for w = 10, d = 4, h
				// = 6 this first corner is (-5, 6, 2).
				Vector3 vt上面_左手前 = new Vector3( -V_size_X, m_h, V_size_Z);
				Vector3 vt上面_右手前 = new Vector3(  V_size_X, m_h, V_size_Z);
				Vector3 vt上面_左奥 = new Vector3( -V_size_X, m_h, -V_size_Z);
				Vector3 vt上面_右奥 = new Vector3(  V_size_X, m_h, -V_size_Z);
				Vector3 vt下面_左手前 = new Vector3( -V_size_X, 0, V_size_Z);
				Vector3 vt下面_右手前 = new Vector3(  V_size_X, 0, V_size_Z);
				Vector3 vt下面_左奥 = new Vector3( -V_size_X, 0, -V_size_Z);
				Vector3 vt下面_右奥 = new Vector3(  V_size_X, 0, -V_size_Z);
				// Matches the corner extents exactly; the rings, pushed 1% outward, lie slightly
				// outside this box.
				BoundingBoxA = new BoundingBox(new Vector3(-V_size_X, 0, -V_size_Z), new Vector3(V_size_X, m_h, V_size_Z));

				//ラインをはる
				float dh = 32.0f;
				// Boxes 32 units tall or less get no rings.
				線数 = 0;
				if (m_h > dh)
				{
					 // Truncating gives one ring per full 32 units. For example, h = 100
					 // gives rings at 32, 64 and 96. When h is an exact multiple, such as 96, the
					 // last ring lies at the top face.
					 線数=(int)(m_h / dh);
					 // The cap keeps 31 blue rings plus a possible red ring inside the 170-entry
					 // array; for h = 1100 truncation gives 34, cut to 31, so blue rings stop at y
					 // = 992, well below the top.
					 if (線数 > 31)
					 {
						 線数 = 31;
					 }
					 float y = dh;
					 int 座標インデックス = 0;
					 // Scaling X and Z by 1.01 puts the ring lines just outside the wall planes
					 // instead of on them.
					 float V_size_X2 = V_size_X*1.01f;
					 float V_size_Z2 = V_size_Z*1.01f;
					 // Each ring takes five vertices, back-left, back-right, front-right,
					 // front-left and back-left again; repeating the first corner lets one
					 // 4-segment line strip close the rectangle.
					 for (int i = 0; i < 線数; i++)
					 {
						 //ラインを使う
						 lineVertices[0 + 座標インデックス] = new VertexPositionColor(new Vector3(-V_size_X2, y, -V_size_Z2), Color.Blue);
						 lineVertices[1 + 座標インデックス] = new VertexPositionColor(new Vector3(V_size_X2, y, -V_size_Z2), Color.Blue);
						 lineVertices[2 + 座標インデックス] = new VertexPositionColor(new Vector3(V_size_X2, y, V_size_Z2), Color.Blue);
						 lineVertices[3 + 座標インデックス] = new VertexPositionColor(new Vector3(-V_size_X2, y, V_size_Z2), Color.Blue);
						 lineVertices[4 + 座標インデックス] = new VertexPositionColor(new Vector3(-V_size_X2, y, -V_size_Z2), Color.Blue);
						 y += dh;
						 座標インデックス += 5;
					 }
					 // Above 256 units 線数 is already at least 8, so this red ring is written right
					 // after the last blue one and counted like the others.
					 if (m_h > 256)
					 {
						 // At h = 300 the red ring sits at y = 303 and 線数 goes from 9 to 10.
						 y = m_h*1.01f;
						 //ラインを使う
						 lineVertices[0 + 座標インデックス] = new VertexPositionColor(new Vector3(-V_size_X2, y, -V_size_Z2), Color.Red);
						 lineVertices[1 + 座標インデックス] = new VertexPositionColor(new Vector3(V_size_X2, y, -V_size_Z2), Color.Red);
						 lineVertices[2 + 座標インデックス] = new VertexPositionColor(new Vector3(V_size_X2, y, V_size_Z2), Color.Red);
						 lineVertices[3 + 座標インデックス] = new VertexPositionColor(new Vector3(-V_size_X2, y, V_size_Z2), Color.Red);
						 lineVertices[4 + 座標インデックス] = new VertexPositionColor(new Vector3(-V_size_X2, y, -V_size_Z2), Color.Red);
						 線数 += 1;
					 }
				}

				//テクスチャの座標指定
				Vector2 vt座標付け_00画像左上 = new Vector2(0, 0.0f);
				// By default the top face samples the upper-left quarter of a shared atlas image,
				// u and v from 0 to 0.5.
				Vector2 vt座標付け_10画像右上 = new Vector2(0.5f, 0.0f);
				Vector2 vt座標付け_01画像左下 = new Vector2(0, 0.5f);
				Vector2 vt座標付け_11画像右下 = new Vector2(0.5f, 0.5f);
				// With m_bUp the top face spans the whole image, which pairs with DrawUp drawing
				// the top face with m_TextureUp alone.
				if (m_bUp)
				{
					vt座標付け_00画像左上 = new Vector2(0, 0.0f);
					vt座標付け_10画像右上 = new Vector2(1.0f, 0.0f);
					vt座標付け_01画像左下 = new Vector2(0, 1.0f);
					vt座標付け_11画像右下 = new Vector2(1.0f, 1.0f);
				}
				// Judged by which vertices use each set, the other faces share the atlas as:
				// bottom u 0–0.5, v 0.5–1; front u 0.5–0.75, v 0–0.5; back u 0.75–1, v 0–0.5;
				// right u 0.5–0.75, v 0.5–1; left u 0.75–1, v 0.5–1.
				Vector2 vt座標付け_左側壁左上 = new Vector2(0, 0.5f);
				Vector2 vt座標付け_左側壁右上 = new Vector2(0.5f, 0.5f);
				Vector2 vt座標付け_左側壁左下 = new Vector2(0, 1.0f);
				Vector2 vt座標付け_左側壁右下 = new Vector2(0.5f, 1.0f);

				Vector2 vt座標付け_手前壁左上 = new Vector2(0.5f, 0.0f);
				Vector2 vt座標付け_手前壁右上 = new Vector2(0.75f, 0.0f);
				Vector2 vt座標付け_手前壁左下 = new Vector2(0.5f, 0.5f);
				Vector2 vt座標付け_手前壁右下 = new Vector2(0.75f, 0.5f);

				Vector2 vt座標付け_右側壁左上 = new Vector2(0.75f, 0.0f);
				Vector2 vt座標付け_右側壁右上 = new Vector2(1.0f, 0.0f);
				Vector2 vt座標付け_右側壁左下 = new Vector2(0.75f, 0.5f);
				Vector2 vt座標付け_右側壁右下 = new Vector2(1.0f, 0.5f);

				Vector2 vt座標付け_奥側壁左上 = new Vector2(0.5f, 0.5f);
				Vector2 vt座標付け_奥側壁右上 = new Vector2(0.75f, 0.5f);
				Vector2 vt座標付け_奥側壁左下 = new Vector2(0.5f, 1.0f);
				Vector2 vt座標付け_奥側壁右下 = new Vector2(0.75f, 1.0f);
				Vector2 vt座標付け_底面左上 = new Vector2(0.75f, 0.5f);
				Vector2 vt座標付け_底面右上 = new Vector2(1.0f, 0.5f);
				Vector2 vt座標付け_底面左下 = new Vector2(0.75f, 1.0f);
				Vector2 vt座標付け_底面右下 = new Vector2(1.0f, 1.0f);

				// This first fill exists only so the normal calculation below can read positions
				// from Vertices; every vertex is rebuilt with a real normal afterwards.
				Vector3 vt法線なし = Vector3.Zero;

				//上頂点データ作る
				Vertices[0] = new VertexPositionNormalTexture(vt上面_左手前, vt法線なし, vt座標付け_手前壁左上);
				Vertices[1] = new VertexPositionNormalTexture(vt下面_左手前, vt法線なし, vt座標付け_手前壁左下);
				Vertices[2] = new VertexPositionNormalTexture(vt上面_右手前, vt法線なし, vt座標付け_手前壁右上);
				Vertices[3] = new VertexPositionNormalTexture(vt下面_左手前, vt法線なし, vt座標付け_手前壁左下);
				Vertices[4] = new VertexPositionNormalTexture(vt下面_右手前, vt法線なし, vt座標付け_手前壁右下);
				Vertices[5] = new VertexPositionNormalTexture(vt上面_右手前, vt法線なし, vt座標付け_手前壁右上);
				Vertices[6] = new VertexPositionNormalTexture(vt上面_左奥, vt法線なし, vt座標付け_右側壁右上);
				Vertices[7] = new VertexPositionNormalTexture(vt上面_右奥, vt法線なし, vt座標付け_右側壁左上);
				Vertices[8] = new VertexPositionNormalTexture(vt下面_左奥, vt法線なし, vt座標付け_右側壁右下);
				Vertices[9] = new VertexPositionNormalTexture(vt下面_左奥, vt法線なし, vt座標付け_右側壁右下);
				Vertices[10] = new VertexPositionNormalTexture(vt上面_右奥, vt法線なし, vt座標付け_右側壁左上);
				Vertices[11] = new VertexPositionNormalTexture(vt下面_右奥, vt法線なし, vt座標付け_右側壁左下);
				Vertices[12] = new VertexPositionNormalTexture(vt上面_左手前, vt法線なし, vt座標付け_01画像左下);
				Vertices[13] = new VertexPositionNormalTexture(vt上面_右奥, vt法線なし, vt座標付け_10画像右上);
				Vertices[14] = new VertexPositionNormalTexture(vt上面_左奥, vt法線なし, vt座標付け_00画像左上);
				Vertices[15] = new VertexPositionNormalTexture(vt上面_左手前, vt法線なし, vt座標付け_01画像左下);
				Vertices[16] = new VertexPositionNormalTexture(vt上面_右手前, vt法線なし, vt座標付け_11画像右下);
				Vertices[17] = new VertexPositionNormalTexture(vt上面_右奥, vt法線なし, vt座標付け_10画像右上);
				Vertices[18] = new VertexPositionNormalTexture(vt下面_左手前, vt法線なし, vt座標付け_左側壁左上);
				Vertices[19] = new VertexPositionNormalTexture(vt下面_左奥, vt法線なし, vt座標付け_左側壁左下);
				Vertices[20] = new VertexPositionNormalTexture(vt下面_右奥, vt法線なし, vt座標付け_左側壁右下);
				Vertices[21] = new VertexPositionNormalTexture(vt下面_左手前, vt法線なし, vt座標付け_左側壁左上);
				Vertices[22] = new VertexPositionNormalTexture(vt下面_右奥, vt法線なし, vt座標付け_左側壁右下);
				Vertices[23] = new VertexPositionNormalTexture(vt下面_右手前, vt法線なし, vt座標付け_左側壁右上);
				Vertices[24] = new VertexPositionNormalTexture(vt上面_左手前, vt法線なし, vt座標付け_底面右上);
				Vertices[25] = new VertexPositionNormalTexture(vt下面_左奥, vt法線なし, vt座標付け_底面左下);
				Vertices[26] = new VertexPositionNormalTexture(vt下面_左手前, vt法線なし, vt座標付け_底面右下);
				Vertices[27] = new VertexPositionNormalTexture(vt上面_左奥, vt法線なし, vt座標付け_底面左上);
				Vertices[28] = new VertexPositionNormalTexture(vt下面_左奥, vt法線なし, vt座標付け_底面左下);
				Vertices[29] = new VertexPositionNormalTexture(vt上面_左手前, vt法線なし, vt座標付け_底面右上);
				Vertices[30] = new VertexPositionNormalTexture(vt上面_右手前, vt法線なし, vt座標付け_奥側壁左上);
				Vertices[31] = new VertexPositionNormalTexture(vt下面_右手前, vt法線なし, vt座標付け_奥側壁左下);
				Vertices[32] = new VertexPositionNormalTexture(vt下面_右奥, vt法線なし, vt座標付け_奥側壁右下);
				Vertices[33] = new VertexPositionNormalTexture(vt上面_右奥, vt法線なし, vt座標付け_奥側壁右上);
				Vertices[34] = new VertexPositionNormalTexture(vt上面_右手前, vt法線なし, vt座標付け_奥側壁左上);
				Vertices[35] = new VertexPositionNormalTexture(vt下面_右奥, vt法線なし, vt座標付け_奥側壁右下);


				//求める
				Vector3 front1Normal = NormalFromTriangle_法線設定2(Vertices[0 + 0].Position, Vertices[0 + 1].Position, Vertices[0 + 2].Position);
				Vector3 front2Normal = NormalFromTriangle_法線設定2(Vertices[3 + 0].Position, Vertices[3 + 1].Position, Vertices[3 + 2].Position);
				Vector3 back1Normal = NormalFromTriangle_法線設定2(Vertices[6 + 0].Position, Vertices[6 + 1].Position, Vertices[6 + 2].Position);
				Vector3 back2Normal = NormalFromTriangle_法線設定2(Vertices[9 + 0].Position, Vertices[9 + 1].Position, Vertices[9 + 2].Position);
				Vector3 top1Normal = NormalFromTriangle_法線設定2(Vertices[12 + 0].Position, Vertices[12 + 1].Position, Vertices[12 + 2].Position);
				Vector3 top2Normal = NormalFromTriangle_法線設定2(Vertices[15 + 0].Position, Vertices[15 + 1].Position, Vertices[15 + 2].Position);
				Vector3 bottom1Normal = NormalFromTriangle_法線設定2(Vertices[18 + 0].Position, Vertices[18 + 1].Position, Vertices[18 + 2].Position);
				Vector3 bottom2Normal = NormalFromTriangle_法線設定2(Vertices[21 + 0].Position, Vertices[21 + 1].Position, Vertices[21 + 2].Position);
				Vector3 left1Normal = NormalFromTriangle_法線設定2(Vertices[24 + 0].Position, Vertices[24 + 1].Position, Vertices[24 + 2].Position);
				Vector3 left2Normal = NormalFromTriangle_法線設定2(Vertices[27 + 0].Position, Vertices[27 + 1].Position, Vertices[27 + 2].Position);
				Vector3 right1Normal = NormalFromTriangle_法線設定2(Vertices[30 + 0].Position, Vertices[30 + 1].Position, Vertices[30 + 2].Position);
				Vector3 right2Normal = NormalFromTriangle_法線設定2(Vertices[33 + 0].Position, Vertices[33 + 1].Position, Vertices[33 + 2].Position);


				//法線の割り当て
				Vertices[0] = new VertexPositionNormalTexture(vt上面_左手前, front1Normal, vt座標付け_手前壁左上);
				Vertices[1] = new VertexPositionNormalTexture(vt下面_左手前, front1Normal, vt座標付け_手前壁左下);
				Vertices[2] = new VertexPositionNormalTexture(vt上面_右手前, front1Normal, vt座標付け_手前壁右上);
				Vertices[3] = new VertexPositionNormalTexture(vt下面_左手前, front2Normal, vt座標付け_手前壁左下);
				Vertices[4] = new VertexPositionNormalTexture(vt下面_右手前, front2Normal, vt座標付け_手前壁右下);
				Vertices[5] = new VertexPositionNormalTexture(vt上面_右手前, front2Normal, vt座標付け_手前壁右上);
				Vertices[6] = new VertexPositionNormalTexture(vt上面_左奥, back1Normal, vt座標付け_右側壁右上);
				Vertices[7] = new VertexPositionNormalTexture(vt上面_右奥, back1Normal, vt座標付け_右側壁左上);
				Vertices[8] = new VertexPositionNormalTexture(vt下面_左奥, back1Normal, vt座標付け_右側壁右下);
				Vertices[9] = new VertexPositionNormalTexture(vt下面_左奥, back2Normal, vt座標付け_右側壁右下);
				Vertices[10] = new VertexPositionNormalTexture(vt上面_右奥, back2Normal, vt座標付け_右側壁左上);
				Vertices[11] = new VertexPositionNormalTexture(vt下面_右奥, back2Normal, vt座標付け_右側壁左下);
				Vertices[12] = new VertexPositionNormalTexture(vt上面_左手前, top1Normal, vt座標付け_01画像左下);
				Vertices[13] = new VertexPositionNormalTexture(vt上面_右奥, top1Normal, vt座標付け_10画像右上);
				Vertices[14] = new VertexPositionNormalTexture(vt上面_左奥, top1Normal, vt座標付け_00画像左上);
				Vertices[15] = new VertexPositionNormalTexture(vt上面_左手前, top2Normal, vt座標付け_01画像左下);
				Vertices[16] = new VertexPositionNormalTexture(vt上面_右手前, top2Normal, vt座標付け_11画像右下);
				Vertices[17] = new VertexPositionNormalTexture(vt上面_右奥, top2Normal, vt座標付け_10画像右上);
				Vertices[18] = new VertexPositionNormalTexture(vt下面_左手前, bottom1Normal, vt座標付け_左側壁左上);
				Vertices[19] = new VertexPositionNormalTexture(vt下面_左奥, bottom1Normal, vt座標付け_左側壁左下);
				Vertices[20] = new VertexPositionNormalTexture(vt下面_右奥, bottom1Normal, vt座標付け_左側壁右下);
				Vertices[21] = new VertexPositionNormalTexture(vt下面_左手前, bottom2Normal, vt座標付け_左側壁左上);
				Vertices[22] = new VertexPositionNormalTexture(vt下面_右奥, bottom2Normal, vt座標付け_左側壁右下);
				Vertices[23] = new VertexPositionNormalTexture(vt下面_右手前, bottom2Normal, vt座標付け_左側壁右上);
				Vertices[24] = new VertexPositionNormalTexture(vt上面_左手前, left1Normal, vt座標付け_底面右上);
				Vertices[25] = new VertexPositionNormalTexture(vt下面_左奥, left1Normal, vt座標付け_底面左下);
				Vertices[26] = new VertexPositionNormalTexture(vt下面_左手前, left1Normal, vt座標付け_底面右下);
				Vertices[27] = new VertexPositionNormalTexture(vt上面_左奥, left2Normal, vt座標付け_底面左上);
				Vertices[28] = new VertexPositionNormalTexture(vt下面_左奥, left2Normal, vt座標付け_底面左下);
				Vertices[29] = new VertexPositionNormalTexture(vt上面_左手前, left2Normal, vt座標付け_底面右上);
				Vertices[30] = new VertexPositionNormalTexture(vt上面_右手前, right1Normal, vt座標付け_奥側壁左上);
				Vertices[31] = new VertexPositionNormalTexture(vt下面_右手前, right1Normal, vt座標付け_奥側壁左下);
				Vertices[32] = new VertexPositionNormalTexture(vt下面_右奥, right1Normal, vt座標付け_奥側壁右下);
				Vertices[33] = new VertexPositionNormalTexture(vt上面_右奥, right2Normal, vt座標付け_奥側壁右上);
				Vertices[34] = new VertexPositionNormalTexture(vt上面_右手前, right2Normal, vt座標付け_奥側壁左上);
				Vertices[35] = new VertexPositionNormalTexture(vt下面_右奥, right2Normal, vt座標付け_奥側壁右下);

				//バッファの作成
				VBcube = new VertexBuffer(graphics.GraphicsDevice, VertexPositionNormalTexture.SizeInBytes * Vertices.Length, BufferUsage.None);
				VBline = new VertexBuffer(graphics.GraphicsDevice, VertexPositionColor.SizeInBytes * lineVertices.Length, BufferUsage.None);

				//バッファへのセット
				VBcube.SetData<VertexPositionNormalTexture>(Vertices);
				VBline.SetData<VertexPositionColor>(lineVertices);
		  }
		  /// <summary>
		  /// Draws all six faces with m_Texture, then the rings through effect_simple.
		  /// </summary>
		  public void Draw(GraphicsDeviceManager graphics, BasicEffect effect,Effect effect_simple, Matrix view, Matrix proj)
		  {
				// The same placement feeds both effects: BasicEffect gets it as World,
				// effect_simple gets it folded into one matrix below.
				Matrix matWorld = 単位行列 * Matrix.CreateTranslation(this.pos);
				//Effect
				effect.World = matWorld;
				effect.View = view;
				effect.Projection = proj;
				// effect_simple takes a single combined matrix, so world, view and projection are
				// multiplied here with world first; this happens after the BasicEffect already
				// received the plain world matrix.
				matWorld = matWorld * view * proj; //シンプル用
				//テクスチャ
				effect.TextureEnabled = true;
				effect.Texture = this.m_Texture;

				//VD情報と頂点情報をセット
				graphics.GraphicsDevice.VertexDeclaration = declCube;
				// Stream 0 with a one-vertex stride; the draw below reads 12 triangles from vertex
				// 0, that is all 36 vertices.
				graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);

				//描画処理
				effect.Begin();
				foreach (EffectPass pass in effect.CurrentTechnique.Passes)
				{
					 pass.Begin();
					 graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 12);
					 pass.End();
				}
				effect.End();
				// With 線数 at zero nothing was written into VBline, so the whole line setup is
				// skipped.
				if (線数 > 0)
				{
					//ライン
					effect_simple.Parameters["WorldViewProj"].SetValue(matWorld);
					// Declaration and stream switch to the line buffer; each draw method sets the
					// cube ones back itself before its own cube draw.
					graphics.GraphicsDevice.VertexDeclaration = declLine;
					graphics.GraphicsDevice.Vertices[0].SetSource(VBline, 0, VertexPositionColor.SizeInBytes);
					//描画処理
					effect_simple.Begin();
					foreach (EffectPass pass in effect_simple.CurrentTechnique.Passes)
					{
						pass.Begin();
						for (int i = 0; i < 線数; i++)
						{
							// Ring i starts at vertex 5i and its five vertices give four strip
							// segments; ring 2, for example, uses vertices 10 to 14.
							graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, (i * 5), 4);
						}
						pass.End();
					}
					effect_simple.End();
				}
		  }
		  /// <summary>
		  /// Same as Draw except the top face, vertices 12–17, is drawn in its own pass block with
		  /// m_TextureUp.
		  /// </summary>
		  public void DrawUp(GraphicsDeviceManager graphics, BasicEffect effect, Effect effect_simple, Matrix view, Matrix proj)
		  {
				Matrix matWorld = 単位行列 * Matrix.CreateTranslation(this.pos);
				//Effect
				effect.World = matWorld;
				effect.View = view;
				effect.Projection = proj;
				matWorld = matWorld * view * proj; //シンプル用
				//テクスチャ
				effect.TextureEnabled = true;
				//VD情報と頂点情報をセット
				graphics.GraphicsDevice.VertexDeclaration = declCube;
				graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);
				//土地
				effect.Texture = this.m_TextureUp;
				//描画処理
				effect.Begin();
				foreach (EffectPass pass in effect.CurrentTechnique.Passes)
				{
					 pass.Begin();
					 // Two triangles from vertex 12, the top face only.
					 graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 12, 2);
					 pass.End();
				}
				effect.End();

				//ほか
				effect.Texture = this.m_Texture;
				//描画処理
				effect.Begin();
				foreach (EffectPass pass in effect.CurrentTechnique.Passes)
				{
					 pass.Begin();
					 // Four triangles from vertex 0 cover front and back, six from vertex 18 cover
					 // bottom, left and right; with the first block that is all 12 triangles, each
					 // drawn once.
					 graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 4);
					 graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 18, 6);
					 pass.End();
				}
				effect.End();
				if (線数 > 0)
				{
					//ライン
					effect_simple.Parameters["WorldViewProj"].SetValue(matWorld);
					graphics.GraphicsDevice.VertexDeclaration = declLine;
					graphics.GraphicsDevice.Vertices[0].SetSource(VBline, 0, VertexPositionColor.SizeInBytes);
					//描画処理
					effect_simple.Begin();
					foreach (EffectPass pass in effect_simple.CurrentTechnique.Passes)
					{
						pass.Begin();
						// Rings are drawn exactly as in Draw, after all faces.
						for (int i = 0; i < 線数; i++)
						{
							graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, (i * 5), 4);
						}
						pass.End();
					}
					effect_simple.End();
				}
		  }

		  /// <summary>
		  /// Draws the faces exactly as Draw does but never touches effect_simple or the rings, so
		  /// it builds no combined matrix.
		  /// </summary>
		  public void Drawシンプル(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
		  {
				Matrix matWorld = 単位行列 * Matrix.CreateTranslation(this.pos);
				//基本設定
				effect.World = matWorld;
				effect.View = view;
				effect.Projection = proj;
				//テクスチャ
				effect.TextureEnabled = true;
				effect.Texture = this.m_Texture;

				//VD情報と頂点情報をセット
				graphics.GraphicsDevice.VertexDeclaration = declCube;
				graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);

				//描画処理
				effect.Begin();
				foreach (EffectPass pass in effect.CurrentTechnique.Passes)
				{
					 pass.Begin();
					 // All 12 triangles with m_Texture, as in Draw.
					 graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 12);
					 pass.End();
				}
				effect.End();
		  }
	 }
}

/*
 * Builds and draws a box whose top and bottom are axis-aligned rectangles of independent sizes, so
 * it can taper like a truncated pyramid. The box stands on y = 0 and is centred on the x and z
 * axes. Initialize stores the sizes and a level count, then calls resize, which fills three vertex
 * arrays and uploads each to its own vertex buffer: 36 textured, lit vertices for the six faces,
 * one closed five-vertex ring per level, and four closed loops outlining the side faces.
 * Initialize must run before any Draw method, because the draw methods bind those buffers and
 * declarations. Each draw method moves the shape by the inherited pos translation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace torbelix
{
	/// <summary>
	/// The members pos, 単位行列, BoundingBoxA and NormalFromTriangle_法線設定2 are not declared here and
	/// come from the base class; all vertices below are in model space.
	/// </summary>
	public class Box2 : 基本Model
	{
		/// <summary>
		/// Vertex layouts bound before each buffer is drawn: declCube matches the position, normal
		/// and texture vertices, while declLine and decl輪郭 both use the position and colour layout.
		/// </summary>
		VertexDeclaration declCube;
		VertexDeclaration declLine;
		VertexDeclaration decl輪郭;
		/// <summary>
		/// Six faces, two triangles each, three vertices per triangle; resize fills it twice, first
		/// without normals and then with them.
		/// </summary>
		VertexPositionNormalTexture[] Vertices;
		
		VertexBuffer VBcube;
		/// <summary>
		/// Five vertices per level, so the 512 slots hold at most 102 levels; a larger 階数 runs past
		/// the end of the array inside resize.
		/// </summary>
		VertexPositionColor[] lineVertices = null;
		VertexBuffer VBline = null;
		/// <summary>
		/// Four loops of five vertices each; Drawライン draws them as line strips starting at 0, 5, 10
		/// and 15.
		/// </summary>
		VertexPositionColor[] 輪郭Vertices = null;
		VertexBuffer VB輪郭 = null;
		public Texture2D Texture = null;
		/// <summary>
		/// Number of horizontal rings drawn on the sides; with zero, Draw skips the ring pass.
		/// </summary>
		int m_階数 = 0;

		/// <summary>
		/// Full extents, not half extents; resize halves the widths and depths itself. Only
		/// Initialize sets them, and the properties below only read them.
		/// </summary>
		float m_上w, m_上d, m_下w, m_下d, m_h;
		public float 上w 
		{
			get { return m_上w; }
		}
		public float 上d 
		{
			get { return m_上d; }
		}
		public float 下w 
		{
			get { return m_下w; }
		}
		public float 下d 
		{
			get { return m_下d; }
		}
		public float h 
		{
			get { return m_h; }
		}
		
		/// <summary>
		/// Stores the sizes and level count, then rebuilds every declaration, array and buffer. A
		/// second call creates new objects instead of updating the existing buffers.
		/// </summary>
		public void Initialize(GraphicsDeviceManager graphics, float 上w, float 上d, float 下w, float 下d, float h, int 階数)
		{
			this.m_上w = 上w;
			this.m_上d = 上d;
			this.m_下w = 下w;
			this.m_下d = 下d;
			this.m_h = h;
			this.m_階数 = 階数;
			resize(graphics);
		}
	
		/// <summary>
		/// Derives all geometry from the stored sizes. The vertex arrays must be complete before
		/// the SetData calls at the end.
		/// </summary>
		void resize(GraphicsDeviceManager graphics)
		{
			declCube = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalTexture.VertexElements);
			Vertices = new VertexPositionNormalTexture[36];
			declLine = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
			lineVertices = new VertexPositionColor[512];
			decl輪郭 = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
			輪郭Vertices = new VertexPositionColor[20];
			
			// Halved because the box is centred on x = 0 and z = 0, so each corner lies at plus or
			// minus half the width or depth.
			float 上半w  = this.m_上w / 2.0f;
			float 上半d  = this.m_上d / 2.0f;
			float 下半w  = this.m_下w / 2.0f;
			float 下半d  = this.m_下d / 2.0f;
			// v0 to v3 are the top corners at y = m_h and v4 to v7 the bottom corners at y = 0.
			// They share the same x and z sign pattern, so vN and vN+4 lie on the same slanted
			// edge.
			Vector3 v0 = new Vector3(-上半w  , m_h, 上半d   );
			Vector3 v1 = new Vector3( 上半w  , m_h, 上半d   );
			Vector3 v2 = new Vector3(-上半w  , m_h, -上半d  );
			Vector3 v3 = new Vector3( 上半w  , m_h, -上半d  );
			Vector3 v4 = new Vector3(-下半w  , 0f , 下半d   );
			Vector3 v5 = new Vector3( 下半w  , 0f , 下半d   );
			Vector3 v6 = new Vector3(-下半w  , 0f , -下半d  );
			Vector3 v7 = new Vector3( 下半w  , 0f , -下半d  );
			float max幅, max奥;
			// Takes the wider end on each axis so the box covers both rectangles. For example, 上w
			// = 2 and 下w = 4 give max幅 = 2.
			if (上半w > 下半w) max幅 = 上半w;
			else max幅 = 下半w;
			if (上半d > 下半d) max奥 = 上半d;
			else max奥 = 下半d;
			BoundingBoxA = new BoundingBox(new Vector3(-max幅, 0, -max奥), new Vector3(max幅, m_h, max奥));
			
			// The first ring sits one pitch above the floor and the last at the top. For example,
			// h = 10 and 階数 = 2 put the rings at y = 5 and y = 10. With 階数 = 0 the division yields
			// infinity, but the loop below never runs.
			float y_pitch = m_h / m_階数;
			float y = y_pitch;
			int VertexPositionColor座標インデックス = 0;
			
			float 現在w;
			float 現在d;
			// Change in width per unit of height, so 下w + w_pitch * y interpolates linearly
			// between the bottom and top sizes. For example, 下w = 4, 上w = 2 and h = 10 give -0.2,
			// and at y = 5 the width is 3.
			float w_pitch = (m_上w - m_下w)/m_h ;
			float d_pitch = (m_上d - m_下d)/m_h ;
			Color col = Color.Silver;
			for (int a = 0 ; a < m_階数 ; a++)
			{
				現在w = m_下w + w_pitch * y;
				現在d = m_下d + d_pitch * y;
				float 現在半w = 現在w / 2.0f;
				float 現在半d = 現在d / 2.0f;
				// Enlarges each ring by 1% so it lies just outside the slanted faces instead of
				// exactly on them. Continuing the example, a half width of 1.5 becomes 1.515.
				現在半w = 現在半w*1.01f;
				現在半d = 現在半d*1.01f;
				// The fifth vertex repeats the first to close the rectangle, which is why each
				// ring takes five slots and Draw reads four segments from line * 5.
				lineVertices[0 + VertexPositionColor座標インデックス] = new VertexPositionColor(new Vector3(-現在半w, y ,-現在半d), col);
				lineVertices[1 + VertexPositionColor座標インデックス] = new VertexPositionColor(new Vector3(+現在半w, y ,-現在半d), col);
				lineVertices[2 + VertexPositionColor座標インデックス] = new VertexPositionColor(new Vector3(+現在半w, y ,+現在半d), col);
				lineVertices[3 + VertexPositionColor座標インデックス] = new VertexPositionColor(new Vector3(-現在半w, y ,+現在半d), col);
				lineVertices[4 + VertexPositionColor座標インデックス] = new VertexPositionColor(new Vector3(-現在半w, y ,-現在半d), col);
				y += y_pitch;
				VertexPositionColor座標インデックス += 5;
			}

			// Each group of five traces one side face and returns to its start. The groups are, in
			// order: the +z face, the +x face, the -x face and the -z face. The top and bottom
			// edges come from these same loops.
			int VertexPositionColor輪郭 = 0;
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v0, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v1, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v5, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v4, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v0, col);

			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v1, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v3, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v7, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v5, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v1, col);

			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v0, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v2, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v6, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v4, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v0, col);

			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v2, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v3, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v7, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v6, col);
			輪郭Vertices[VertexPositionColor輪郭++] = new VertexPositionColor(v2, col);
			
			// Texture coordinates split a single image into regions. The left half holds the top
			// face (upper quarter) and the bottom face (lower quarter). The right half is split
			// into four quarter-width cells, one for each side face.
			Vector2 v00 = new Vector2(0, 0.0f);
			Vector2 v01 = new Vector2(0.5f, 0.0f);
			Vector2 v02 = new Vector2(0f, 0.5f);
			Vector2 v03 = new Vector2(0.5f, 0.5f);
			Vector2 v04 = new Vector2(0f, 0.5f);
			Vector2 v05 = new Vector2(0.5f, 0.5f);
			Vector2 v06 = new Vector2(0f, 1.0f);
			Vector2 v07 = new Vector2(0.5f, 1.0f);

			Vector2 v10 = new Vector2(0.5f, 0.0f);
			Vector2 v11 = new Vector2(0.75f, 0.0f);
			Vector2 v12 = new Vector2(0.5f, 0.5f);
			Vector2 v13 = new Vector2(0.75f, 0.5f);
			Vector2 v14 = new Vector2(0.75f, 0.0f);
			Vector2 v15 = new Vector2(1f, 0.0f);
			Vector2 v16 = new Vector2(0.75f, 0.5f);
			Vector2 v17 = new Vector2(1f, 0.5f);

			Vector2 v20 = new Vector2(0.5f, 0.5f);
			Vector2 v21 = new Vector2(0.75f, 0.5f);
			Vector2 v22 = new Vector2(0.5f, 1.0f);
			Vector2 v23 = new Vector2(0.75f, 1.0f);
			Vector2 v24 = new Vector2(0.75f, 0.5f);
			Vector2 v25 = new Vector2(1f, 0.5f);
			Vector2 v26 = new Vector2(0.75f, 1.0f);
			Vector2 v27 = new Vector2(1f, 1.0f);

			// The first pass only places positions, which the normal calculation below reads. The
			// zero normals are replaced before upload.
			Vector3 NullVector = Vector3.Zero ;
			// Triangles 0 and 1 cover the +z face using the cell u 0.5 to 0.75, v 0 to 0.5.
			Vertices[0 ] = new VertexPositionNormalTexture(v0, NullVector , v10);       //右下
			Vertices[1 ] = new VertexPositionNormalTexture(v4, NullVector , v12);       //右上
			Vertices[2 ] = new VertexPositionNormalTexture(v1, NullVector , v11);       //左下
			Vertices[3 ] = new VertexPositionNormalTexture(v4, NullVector , v12);       //右上
			Vertices[4 ] = new VertexPositionNormalTexture(v5, NullVector , v13);       //左上
			Vertices[5 ] = new VertexPositionNormalTexture(v1, NullVector , v11);       //左下
			// Triangles 2 and 3 cover the -z face using the cell u 0.75 to 1, v 0 to 0.5.
			Vertices[6 ] = new VertexPositionNormalTexture(v2, NullVector , v15);
			Vertices[7 ] = new VertexPositionNormalTexture(v3, NullVector , v14);
			Vertices[8 ] = new VertexPositionNormalTexture(v6, NullVector , v17);
			Vertices[9 ] = new VertexPositionNormalTexture(v6, NullVector , v17);
			Vertices[10] = new VertexPositionNormalTexture(v3, NullVector , v14);
			Vertices[11] = new VertexPositionNormalTexture(v7, NullVector , v16);
			// Triangles 4 and 5 cover the top using the upper left quarter of the image.
			Vertices[12] = new VertexPositionNormalTexture(v0, NullVector , v02);
			Vertices[13] = new VertexPositionNormalTexture(v3, NullVector , v01);
			Vertices[14] = new VertexPositionNormalTexture(v2, NullVector , v00);
			Vertices[15] = new VertexPositionNormalTexture(v0, NullVector , v02);
			Vertices[16] = new VertexPositionNormalTexture(v1, NullVector , v03);
			Vertices[17] = new VertexPositionNormalTexture(v3, NullVector , v01);
			// Triangles 6 and 7 cover the bottom using the lower left quarter.
			Vertices[18] = new VertexPositionNormalTexture(v4, NullVector , v04);
			Vertices[19] = new VertexPositionNormalTexture(v6, NullVector , v06);
			Vertices[20] = new VertexPositionNormalTexture(v7, NullVector , v07);
			Vertices[21] = new VertexPositionNormalTexture(v4, NullVector , v04);
			Vertices[22] = new VertexPositionNormalTexture(v7, NullVector , v07);
			Vertices[23] = new VertexPositionNormalTexture(v5, NullVector , v05);
			// Triangles 8 and 9 cover the -x face using the cell u 0.75 to 1, v 0.5 to 1.
			Vertices[24] = new VertexPositionNormalTexture(v0, NullVector , v25);
			Vertices[25] = new VertexPositionNormalTexture(v6, NullVector , v26);
			Vertices[26] = new VertexPositionNormalTexture(v4, NullVector , v27);
			Vertices[27] = new VertexPositionNormalTexture(v2, NullVector , v24);
			Vertices[28] = new VertexPositionNormalTexture(v6, NullVector , v26);
			Vertices[29] = new VertexPositionNormalTexture(v0, NullVector , v25);
			// Triangles 10 and 11 cover the +x face using the cell u 0.5 to 0.75, v 0.5 to 1.
			Vertices[30] = new VertexPositionNormalTexture(v1, NullVector , v20);
			Vertices[31] = new VertexPositionNormalTexture(v5, NullVector , v22);
			Vertices[32] = new VertexPositionNormalTexture(v7, NullVector , v23);
			Vertices[33] = new VertexPositionNormalTexture(v3, NullVector , v21);
			Vertices[34] = new VertexPositionNormalTexture(v1, NullVector , v20);
			Vertices[35] = new VertexPositionNormalTexture(v7, NullVector , v23);
			
			// One normal per triangle, computed from its three corners in array order and shared
			// by all three vertices, so each triangle is flat shaded. Reordering a triangle's
			// corners changes what is passed in.
			Vector3 b0 = NormalFromTriangle_法線設定2(Vertices[0].Position , Vertices[1  + 0].Position , Vertices[2  + 0].Position);
			Vector3 b1 = NormalFromTriangle_法線設定2(Vertices[3].Position , Vertices[1  + 3].Position , Vertices[2  + 3].Position);
			Vector3 b2 = NormalFromTriangle_法線設定2(Vertices[6].Position , Vertices[1  + 6].Position , Vertices[2  + 6].Position);
			Vector3 b3 = NormalFromTriangle_法線設定2(Vertices[9].Position , Vertices[1  + 9].Position , Vertices[2  + 9].Position);
			Vector3 b4 = NormalFromTriangle_法線設定2(Vertices[12].Position, Vertices[1 + 12].Position, Vertices[2 + 12].Position);
			Vector3 b5 = NormalFromTriangle_法線設定2(Vertices[15].Position, Vertices[1 + 15].Position, Vertices[2 + 15].Position);
			Vector3 b6 = NormalFromTriangle_法線設定2(Vertices[18].Position, Vertices[1 + 18].Position, Vertices[2 + 18].Position);
			Vector3 b7 = NormalFromTriangle_法線設定2(Vertices[21].Position, Vertices[1 + 21].Position, Vertices[2 + 21].Position);
			Vector3 b8 = NormalFromTriangle_法線設定2(Vertices[24].Position, Vertices[1 + 24].Position, Vertices[2 + 24].Position);
			Vector3 b9 = NormalFromTriangle_法線設定2(Vertices[27].Position, Vertices[1 + 27].Position, Vertices[2 + 27].Position);
			Vector3 b10= NormalFromTriangle_法線設定2(Vertices[30].Position, Vertices[1 + 30].Position, Vertices[2 + 30].Position);
			Vector3 b11= NormalFromTriangle_法線設定2(Vertices[33].Position, Vertices[1 + 33].Position, Vertices[2 + 33].Position);

			// Rebuilds the same positions and texture coordinates with the computed normals. Any
			// edit to the first pass must be repeated here, or the normals will describe different
			// triangles.
			Vertices[0 ] = new VertexPositionNormalTexture(v0, b0, v10);       //右下
			Vertices[1 ] = new VertexPositionNormalTexture(v4, b0, v12);       //右上
			Vertices[2 ] = new VertexPositionNormalTexture(v1, b0, v11);       //左下
			Vertices[3 ] = new VertexPositionNormalTexture(v4, b1, v12);       //右上
			Vertices[4 ] = new VertexPositionNormalTexture(v5, b1, v13);       //左上
			Vertices[5 ] = new VertexPositionNormalTexture(v1, b1, v11);       //左下
			Vertices[6 ] = new VertexPositionNormalTexture(v2, b2, v15);
			Vertices[7 ] = new VertexPositionNormalTexture(v3, b2, v14);
			Vertices[8 ] = new VertexPositionNormalTexture(v6, b2, v17);
			Vertices[9 ] = new VertexPositionNormalTexture(v6, b3, v17);
			Vertices[10] = new VertexPositionNormalTexture(v3, b3, v14);
			Vertices[11] = new VertexPositionNormalTexture(v7, b3, v16);
			Vertices[12] = new VertexPositionNormalTexture(v0, b4, v02);
			Vertices[13] = new VertexPositionNormalTexture(v3, b4, v01);
			Vertices[14] = new VertexPositionNormalTexture(v2, b4, v00);
			Vertices[15] = new VertexPositionNormalTexture(v0, b5, v02);
			Vertices[16] = new VertexPositionNormalTexture(v1, b5, v03);
			Vertices[17] = new VertexPositionNormalTexture(v3, b5, v01);
			Vertices[18] = new VertexPositionNormalTexture(v4, b6, v04);
			Vertices[19] = new VertexPositionNormalTexture(v6, b6, v06);
			Vertices[20] = new VertexPositionNormalTexture(v7, b6, v07);
			Vertices[21] = new VertexPositionNormalTexture(v4, b7, v04);
			Vertices[22] = new VertexPositionNormalTexture(v7, b7, v07);
			Vertices[23] = new VertexPositionNormalTexture(v5, b7, v05);
			Vertices[24] = new VertexPositionNormalTexture(v0, b8, v25);
			Vertices[25] = new VertexPositionNormalTexture(v6, b8, v26);
			Vertices[26] = new VertexPositionNormalTexture(v4, b8, v27);
			Vertices[27] = new VertexPositionNormalTexture(v2, b9, v24);
			Vertices[28] = new VertexPositionNormalTexture(v6, b9, v26);
			Vertices[29] = new VertexPositionNormalTexture(v0, b9, v25);
			Vertices[30] = new VertexPositionNormalTexture(v1, b10, v20);
			Vertices[31] = new VertexPositionNormalTexture(v5, b10, v22);
			Vertices[32] = new VertexPositionNormalTexture(v7, b10, v23);
			Vertices[33] = new VertexPositionNormalTexture(v3, b11, v21);
			Vertices[34] = new VertexPositionNormalTexture(v1, b11, v20);
			Vertices[35] = new VertexPositionNormalTexture(v7, b11, v23);
			
			// Sizes are the vertex stride times the array length, so the whole 512-slot ring array
			// is uploaded even when fewer levels are filled.
			VBcube = new VertexBuffer(graphics.GraphicsDevice, VertexPositionNormalTexture.SizeInBytes * Vertices.Length, BufferUsage.None);
			VBline = new VertexBuffer(graphics.GraphicsDevice, VertexPositionColor.SizeInBytes * lineVertices.Length, BufferUsage.None);
			VB輪郭 = new VertexBuffer(graphics.GraphicsDevice, VertexPositionColor.SizeInBytes * 輪郭Vertices.Length, BufferUsage.None);
			VBcube.SetData(Vertices);
			VBline.SetData(lineVertices);
			VB輪郭.SetData(輪郭Vertices);

			
		}


		/// <summary>
		/// Draws the textured faces with the lit effect, then, when levels exist, draws the rings
		/// with effect_simple, which takes a combined matrix through its WorldViewProj parameter.
		/// </summary>
		public void Draw(GraphicsDeviceManager graphics, BasicEffect effect, Effect effect_simple, Matrix view, Matrix proj)
		{
			Matrix worldPos = 単位行列	 * Matrix.CreateTranslation(pos);
			effect.World = worldPos;
			effect.View = view;
			effect.Projection = proj;
			// The lit effect has already received World, View and Projection separately. From here
			// on, worldPos holds the combined matrix for effect_simple.
			worldPos = worldPos * view * proj;
			effect.TextureEnabled = true;
			effect.Texture = Texture;

			graphics.GraphicsDevice.VertexDeclaration = declCube;
			graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);

			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();
				// Twelve triangles consume all 36 vertices of the face buffer.
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 12);
				pass.End();
			}
			effect.End();


			if (m_階数 > 0)
			{
				effect_simple.Parameters["WorldViewProj"].SetValue(worldPos);
				graphics.GraphicsDevice.VertexDeclaration = declLine;
				graphics.GraphicsDevice.Vertices[0].SetSource(VBline, 0, VertexPositionColor.SizeInBytes);
				effect_simple.Begin();
				foreach (EffectPass pass in effect_simple.CurrentTechnique.Passes)
				{
					pass.Begin();

					for (int line = 0; line < m_階数; line++)
					{
						// Ring number line starts at vertex line * 5; four strip segments close
						// its rectangle.
						graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, line * 5, 4);
						
					}
					pass.End();
				}
				effect_simple.End();
			}

		}
		/// <summary>
		/// Draws only the textured faces. It matches the first half of Draw, without the rings.
		/// </summary>
		public void Drawシンプル(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
		{
			effect.World =  単位行列	 * Matrix.CreateTranslation(pos);
			effect.View = view ;
			effect.Projection = proj;
			effect.TextureEnabled = true;
			effect.Texture = Texture;

			graphics.GraphicsDevice.VertexDeclaration = declCube;
			graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);

			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 12);
				pass.End();
			}
			effect.End();


		}
		/// <summary>
		/// Draws the four outline loops, each a four-segment strip over five vertices, with a
		/// simple effect that receives only the combined world, view and projection matrix.
		/// </summary>
		public void Drawライン(GraphicsDeviceManager graphics, Effect effect, Matrix view, Matrix proj)
		{
			Matrix worldPos = 単位行列	 * Matrix.CreateTranslation(pos);
			effect.Parameters["WorldViewProj"].SetValue(worldPos * view * proj);
			graphics.GraphicsDevice.VertexDeclaration = decl輪郭;
			graphics.GraphicsDevice.Vertices[0].SetSource(VB輪郭, 0, VertexPositionColor.SizeInBytes);
			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();

				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, 0, 4);
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, 5, 4);
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, 10, 4);
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.LineStrip, 15, 4);
				pass.End();
			}
			effect.End();
		}
		/// <summary>
		/// Draws the faces at half opacity by using standard source-alpha blending.
		/// </summary>
		public void Drawシンプルa(GraphicsDeviceManager graphics, BasicEffect effect, Matrix view, Matrix proj)
		{
			effect.World =  単位行列	 * Matrix.CreateTranslation(pos);
			effect.View = view ;
			effect.Projection = proj;
			effect.TextureEnabled = true;
			effect.Texture = Texture;

			graphics.GraphicsDevice.VertexDeclaration = declCube;
			graphics.GraphicsDevice.Vertices[0].SetSource(VBcube, 0, VertexPositionNormalTexture.SizeInBytes);

			// These blend factors make the output 0.5 of the face colour plus 0.5 of what is
			// already on screen.
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			effect.Alpha = 0.5f;


			effect.Begin();
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Begin();
				graphics.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 12);
				pass.End();
			}
			effect.End();


			// Restores full opacity and switches blending off so later draws are not blended. The
			// two blend factors stay set on the device.
			effect.Alpha = 1.0f;
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;

		}
	}
}

/*
 * Runs an XNA game in which a unit walks over a large ground sphere and the buildings standing on
 * it, or flies freely around it, while a second unit and several marker spheres are drawn nearby.
 * Initialize and LoadContent set up audio, effects, models and terrain, then restore the terrain
 * and settings from an XML config file that UnloadContent writes back. Each Update steps any
 * running animation, marks which buildings fall inside a frustum, reads the mouse, the gamepad and
 * the keyboard keys mapped to pad controls, applies gravity and landing in walking mode from
 * downward ray tests, and rebuilds the camera view. Draw renders according to the world or unit
 * display type, then overlays a button image and either building edit values or speed and
 * altitude. The methods share state through fields: previous input states give one-shot presses,
 * and the animation fields drive terrain morphs, the change to walking attitude and the move
 * through the sphere.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace torbelix
{
    /// <summary>
    /// これは、メイン ゲーム クラスです
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region メンバ変数
 
        //--------------------------------------------------------------------------
        // メンバ変数
        //--------------------------------------------------------------------------
        /// <summary>ワールド回転値</summary>
        float ライト回転角 = -0.0017453294f; // -0.1 ﾟ -1ﾟ -1/180π
        /// <summary>ライトカウンタ</summary>
        int ライトカウンタ = 0;
        /// <summary>サウンド使用判定</summary>
        bool m_bSoundUse = true;

        /// <summary>
        /// Prefix for every asset and audio file path loaded through content and the audio engine.
        /// </summary>
        const string ContentPath = @"Content\";
        /// <summary>
        /// Folder kept in the config; Initialize and 地形XMLload fall back to the startup path when
        /// it does not exist.
        /// </summary>
        public string InitialDirectory = "";
        /// <summary>
        /// When true, vertical stick input for the camera and flight pitch is applied without the
        /// sign flip used otherwise; it is saved to and read from the config.
        /// </summary>
        public bool b上下リバース = true;
        /// <summary>
        /// Clamped to 0..1 when read from the config and written back into it by UnloadContent.
        /// </summary>
        public float musicVolume = 0.4f; 
        SpriteFont font;

        enum 表示種別   { ワールド表示, ユニット表示}
        enum モード種別 { 飛行モード, 歩行モード}
        /// <summary>
        /// Chooses which cue unit操作_パッド振動 plays on each frame that the pad is vibrating.
        /// </summary>
        enum サウンド種別 { none, 着地, 変形, 端, 地形ロード}
        /// <summary>
        /// Selects the branch Update_アニメ runs; 変形 and 地中移動 also stop mouse handling and blank all
        /// input while they run.
        /// </summary>
        enum アニメ種別 { none, 地形ロード, 地形初期化, 変形, 地中移動 }

        サウンド種別 m_サウンド種別 = サウンド種別.none;
        /// <summary>
        /// Starts in the unit display; the BACK control toggles between the two display types.
        /// </summary>
        表示種別 m_表示種別 = 表示種別.ユニット表示;
        カメラ カメラ_ワールド = new カメラ();
        カメラ カメラ_ユニット = new カメラ();


        /// <summary>
        /// Rotation limits passed to the camera rotate calls: 80 degrees while steering the unit,
        /// 90 in world view and while editing buildings.
        /// </summary>
        float カメラ制限角80 = MathHelper.ToRadians(80f);
        float カメラ制限角90 = MathHelper.ToRadians(90f);

        /// <summary>
        /// Set by DrawUnit表示 and Drawビル表示 and passed to m_地形.Draw.
        /// </summary>
        Vector3 カメラ座標 = Vector3.Zero;
        /// <summary>
        /// Distance from the origin to the camera; Draw feeds it to effect2 as g_Len before
        /// ワールド線球.Draw2.
        /// </summary>
        float unit表示カメラ距離 = 0f;
        /// <summary>
        /// One degree in radians, the per-frame camera rotation step that stick and trigger values
        /// scale.
        /// </summary>
        float ang = MathHelper.ToRadians(1f);

        // キャラクターアニメ係数
        private float アニメangX;
        /// <summary>
        /// Together with アニメangX, the per-frame step that Update_アニメ subtracts from the camera
        /// angles during the 変形 animation so they reach zero by its end.
        /// </summary>
        private float アニメangY;

        #region XNA・・・・・・・・・

        //--------------------------------------------------------------------------
        //XNA
        //--------------------------------------------------------------------------
        GraphicsDeviceManager graphics;
        /// <summary>
        /// A separate ContentManager on the game's services; every asset load goes through it and
        /// UnloadContent unloads it.
        /// </summary>
        ContentManager content;
        SpriteBatch spBatch;
        Effect effect;
        Effect effect2;
        Texture2D textureボタン;
        Texture2D textureテキスト;

        Matrix view;
        Matrix proj;
        /// <summary>
        /// View from a fixed 10 units behind the unit, used only for the 方位球 display.
        /// </summary>
        Matrix view方位;
        /// <summary>
        /// Projection with near 1 and far 1000, used only to build the frustum in 地形すい台チェック.
        /// </summary>
        Matrix projB;
        /// <summary>
        /// Projection with near 10 and far 10000, used only for mouse picking of building walls.
        /// </summary>
        Matrix projP;
        /// <summary>
        /// Computed once in InitializeTransform and handed to both effects in InitializeEffect.
        /// </summary>
        Matrix ViewProj;
        BasicEffect basicEffect;

        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;
        /// <summary>
        /// The "Default" audio category; volume changes are applied through it.
        /// </summary>
        AudioCategory music;

        /// <summary>
        /// Spacing of the tetrahedral grid; Update_Unit表示 moves the grid by whole steps of this
        /// once the unit drifts more than half a step (グリッド間隔2) away on an axis.
        /// </summary>
        float グリッド間隔;
        float グリッド間隔2;

        /// <summary>
        /// Counts flight frames; passed to the flight move and to the trail drawing.
        /// </summary>
        int GameCount = 0;
        モード種別 m_モード = モード種別.歩行モード;
       

        正4面体グリッド 正4面体g = new 正4面体グリッド();
        Vector3 グリッドpos = Vector3.Zero;

 
        /// <summary>
        /// m_地形 is the live terrain that is drawn, picked, edited and saved; m_xml地形 is the terrain
        /// read from XML or a freshly initialized target; m_ani地形 holds the building sizes and
        /// poses captured when a terrain animation starts.
        /// </summary>
        public 地形 m_地形 = new 地形();
        public 地形 m_xml地形 = new 地形();
        public 地形 m_ani地形 = new 地形();

        unit球 unit球 = new unit球();
        unit影 unit影 = new unit影();
        unit球 方位球 = new unit球();
        unitModel unitA   = new unitModel();
        unitModel unitB   = new unitModel();
        xModel unitS1 = new xModel();
        xModel unitS2 = new xModel();

        xModel unitBall = new xModel();


        /// <summary>
        /// Wire spheres centred on the origin, one at radius 280 and one at radius 53.5.
        /// </summary>
        線球         ワールド線球 = new 線球(280f, 32, false, new Color(new Vector4(1f, 1f, 1f, 1f)), Color.Orange);
        線球         コア線球 = new 線球(53.5f, 32, false, Color.Red, Color.Orange);


        // グランド
        float ex色球半径 = 1000f;
        /// <summary>
        /// Created in LoadContent at 1.005 times the ground radius, so 1005 with the default 1000,
        /// just outside ex色球.
        /// </summary>
        線球         ex線球;
        色球         ex色球 = new 色球();

        /// <summary>
        /// Wire sphere with the unit sphere's radius, moved to the unit and aimed along its
        /// position in flight mode.
        /// </summary>
        線球         水平線球;


        /// <summary>ゲームパッドの状態を保存するための変数</summary>
        GamePadState gpState;
        /// <summary>
        /// Previous frame's pad state; "down now and up before" tests against it turn a held button
        /// into a single press.
        /// </summary>
        GamePadState 前gpState;

        KeyboardState keyState;
        KeyboardState 前keyState;
        MouseState mouseState;
        MouseState 前mouseState;
        /// <summary>
        /// Keyboard keys that the input code checks alongside each matching pad button, trigger and
        /// stick direction.
        /// </summary>
        Keys gpA     = Keys.Space;
        Keys gpB     = Keys.LeftControl;
        Keys gpX     = Keys.C;
        Keys gpY     = Keys.G;
        Keys gpSTART = Keys.Insert;
        Keys gpBACK  = Keys.Tab;

        Keys gpLB = Keys.Z;
        Keys gpRB = Keys.X;
        Keys gpLT = Keys.NumPad1;
        Keys gpRT = Keys.NumPad3;

        Keys gpDpadUp    = Keys.Up;
        Keys gpDpadDown  = Keys.Down;
        Keys gpDpadLeft  = Keys.Left;
        Keys gpDpadRight = Keys.Right;

        Keys gpLs      = Keys.Q;
        Keys gpLsUp    = Keys.W;
        Keys gpLsDown  = Keys.S;
        Keys gpLsLeft  = Keys.A;
        Keys gpLsRight = Keys.D;

        Keys gpRs      = Keys.NumPad5;
        Keys gpRsUp    = Keys.NumPad8;
        Keys gpRsDown  = Keys.NumPad2;
        Keys gpRsLeft  = Keys.NumPad4;
        Keys gpRsRight = Keys.NumPad6;
        /// <summary>
        /// Stick or trigger value used when a keyboard key replaces analog input.
        /// </summary>
        float fs = 0.7f;

        /// <summary>
        /// Toggled by X in the unit display and also set by the automatic camera distance code.
        /// </summary>
        bool b_unitA表示 = true;
        #endregion


        #region MY
        //--------------------------------------------------------------------------
        //MY
        //--------------------------------------------------------------------------
        int 振動回数 = 0;
        /// <summary>
        /// Vibration strength, and with 振動回数 the number of frames left to vibrate; unit操作_パッド振動
        /// counts it down.
        /// </summary>
        float 振動 = 0f;
        /// <summary>
        /// Radius of unit球 and unit影, and the offset at which the unitS marker is placed toward
        /// unitB.
        /// </summary>
        float 半径unit球 = 2f;
        float 増分FPSTime = 0f;
        /// <summary>
        /// Cleared at the start of each Update and set by the jump, sink and 地中移動 actions; while
        /// set, the walk step skips pushing the unit back from an edge.
        /// </summary>
        bool m_bJump = false;
        int mouseX = 0;
        int mouseY = 0;
        float tmpF = 0f;
        string tmpST  = null;
        string tmpST2 = null;
        string tmpST3 = null;
        /// <summary>
        /// Chooses whether Draw shows unitS2 or unitS1; set by Update_Unit表示.
        /// </summary>
        bool b_unitS表示判定 = true;
        #endregion

        #region movieX用メンバ変数
        //--------------------------------------------------------------------------
        //movieX用メンバ変数
        //--------------------------------------------------------------------------
        // 速度
        string[] 速度表示 = new string[8];
        /// <summary>
        /// Eight speed thresholds from the minimum to the maximum speed; 表示速度設定 picks the index of
        /// the 速度表示 bar to show.
        /// </summary>
        float[] 速度表示レベル = new float[8];

        /// <summary>
        /// Performance values handed to unitB in unit設定_入門パターン.
        /// </summary>
        float unitB角度 = 0f;
        float unitB速度 = 0f;
        float unitBAC = 0f;
        float unitB射程 = 0f;

        Vector3 unit初期座標 = Vector3.Zero;
        #endregion

        #region JPY用メンバ変数
 
        //--------------------------------------------------------------------------
        //JPY用メンバ変数
        //--------------------------------------------------------------------------

        // 落下
        float 落下速度 = 0f;
        /// <summary>
        /// Distance along the downward ray to the closest surface found by 地形レイチェック; Update
        /// compares it to 2.5, 0.55 and 0.49 to choose pushing back, falling, rising or resting.
        /// </summary>
        float minRay = float.MaxValue;

        /// <summary>
        /// Index into 速度表示 for the flight speed bar, 0..7.
        /// </summary>
        int i速度 = 0;
        /// <summary>
        /// Pose and building index captured before each walking move so Update can undo the move
        /// when the ground drops away more than 2.5 below.
        /// </summary>
        Vector3 旧pos = Vector3.Zero;
        Matrix  旧単位行列 = Matrix.Identity;
        int 旧使用配列判定ビルNo = -1;
        /// <summary>
        /// True while falling; also stops the edge push-back from firing in mid-air.
        /// </summary>
        bool b落下 = true;

        bool bビル編集 = false;
        /// <summary>
        /// Index of the building being edited, or -1 when none is selected.
        /// </summary>
        int i選択ビル = -1;

        // アニメメンバ変数
        int m_アニメカウンタ = 0;
        /// <summary>
        /// Length of the running animation in frames; each branch of Update_アニメ derives its blend
        /// factor as counter divided by this.
        /// </summary>
        int m_アニメフレーム = 0;
        /// <summary>
        /// Frames between wall texture swaps during a terrain animation: 400 frames over the
        /// building count, e.g. 50 with 8 buildings.
        /// </summary>
        int m_テクスチャ変更間隔 = 0;
        /// <summary>
        /// How many buildings have had their wall texture swapped so far in the current terrain
        /// animation.
        /// </summary>
        int m_テクスチャ変更済みビル = 0;
        アニメ種別 m_アニメ種別 = アニメ種別.none;
        /// <summary>
        /// Start and end orientation and position for the 変形 and 地中移動 animations.
        /// </summary>
        Matrix mアニメ変形開始;
        Matrix mアニメ変形終了;
        Vector3 アニメ開始pos;
        Vector3 アニメ終了pos;


        地形ダイアログ m_地形ダイアログ;

     
        //--------------------------------------------------------------------------


     

        bool m_bForm1 = false;

        /// <summary>
        /// Height added or removed with each floor while editing, so 3 floors of height 12 become 4
        /// floors of height 16.
        /// </summary>
        float def_h = 4f;

        /// <summary>
        /// Last viewport size, set by proj設定 and used to ignore mouse positions outside the window.
        /// </summary>
        int   m_ViewportWidth = 0;
        int   m_ViewportHeight = 0;

        /// <summary>
        /// Toggled with A while editing and passed to the edit drawing of the terrain.
        /// </summary>
        bool b非選択ビル線表示 = true;
        /// <summary>
        /// Set when the edited building overlaps another one; Draw then shows the overlap message
        /// in place of the exit hint.
        /// </summary>
        bool bビル衝突メッセージ表示 = false;


        /// <summary>
        /// Ramps 0..256 while both shoulders are held in flight; divided by 256 it is the blend
        /// toward level attitude.
        /// </summary>
        int 平行飛行カウンタ = 0;

        /// <summary>
        /// Automatic camera distance in walking mode; manual zoom turns it off and the unit camera
        /// reset turns it on again.
        /// </summary>
        bool m_bカメラ距離調整 = true;

 
        /// <summary>
        /// Building hit by the downward ray (-1 for none) and the distance of that hit; the
        /// distance is not reset on frames with no hit.
        /// </summary>
        int レイチェックビルNo = -1;
        float レイチェックビルlen = -1f;
        /// <summary>
        /// Set when the unit is under 3 above the ground with no building below but inside a wide
        /// building.
        /// </summary>
        bool bビル隙間判定 = false;
        /// <summary>
        /// Building whose frame the walking unit uses, or -1; 前回使用配列判定ビルNo holds the previous value
        /// so orientation is reset only on a change, and int.MaxValue makes the first check count
        /// as a change.
        /// </summary>
        int 使用配列判定ビルNo = -1;
        int 前回使用配列判定ビルNo = int.MaxValue;


        /// <summary>
        /// Tilt built from stick input each walking frame and passed to Draw歩行unit.
        /// </summary>
        Matrix m_m操作 = Matrix.Identity;
        #endregion





        #endregion

        #region コンストラクタ
        //--------------------------------------------------------------------------
        //    コンストラクタ
        //--------------------------------------------------------------------------
        /// <summary>
        /// ゲームのコンストラクタ
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Asset loads use this manager rather than the game's built-in one, and UnloadContent
            // unloads it.
            content = new ContentManager(Services);
            // IsFixedTimeStepをtrueにすると
            // 固定フレーム間隔で処理する。
            // falseにすると、CPUを使いきるまでフレーム間隔を
            // WindowsXpのタイマーでは増減設定するが
            // WindowsVistaでは実際動作すると処理が重くなって
            // ゲームの展開がおかしくなる
            IsFixedTimeStep = true;

            // Resizing is allowed, and the handler rebuilds the projections so the aspect ratio
            // follows the new window size.
            Window.AllowUserResizing = true;
            Window.ClientSizeChanged += new System.EventHandler(Window_ClientSizeChanged);

            //マウスを表示させておく
            this.IsMouseVisible = true;
        }
        #endregion
        //------------------------------------------------------------------
        // Initialize (初期化処理)
        //XNAフレームワークの初期化を担当します。
        //大抵の処理をこの場所を中心に進めていきます。
        //------------------------------------------------------------------
        #region 初期化//-----------------------------------------------------------------------------------
        protected override void Initialize()
        {
            // Prefers an "xml" folder beside the executable and falls back to the startup folder
            // when it is missing.
            InitialDirectory = Application.StartupPath + "\\xml";
            if (!System.IO.Directory.Exists(InitialDirectory))
            {
                InitialDirectory = Application.StartupPath;
            }

            // Any failure while creating the audio engine, sound bank or wave bank turns sound
            // off; every later audio call checks m_bSoundUse first.
            try
            {
                audioEngine = new AudioEngine(ContentPath + @"Audio\Audio.xgs");
                soundBank = new SoundBank(audioEngine, ContentPath + @"Audio\Sound Bank.xsb");
                waveBank = new WaveBank(audioEngine, ContentPath + @"Audio\Wave Bank.xwb");

            }
            catch (Exception)
            {
                m_bSoundUse = false;
            }
            if (m_bSoundUse)
            {
                music = audioEngine.GetCategory("Default");
            }

            // base.Initialize runs LoadContent, so the config file has been read and the terrain
            // built before the lines below.
            base.Initialize();



            graphics.GraphicsDevice.RenderState.CullMode = CullMode.CullClockwiseFace;
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;


            //3Dxyz
            InitializeTransform();
            InitializeEffect();
 
            //--------------------------------------------------------------------

            //--------------------------------------------------------------------
            速度表示[0] = "◆◇◇◇◇◇◇◇";
            速度表示[1] = "◆◆◇◇◇◇◇◇";
            速度表示[2] = "◆◆◆◇◇◇◇◇";
            速度表示[3] = "◆◆◆◆◇◇◇◇";
            速度表示[4] = "◆◆◆◆◆◇◇◇";
            速度表示[5] = "◆◆◆◆◆◆◇◇";
            速度表示[6] = "◆◆◆◆◆◆◆◇";
            速度表示[7] = "◆◆◆◆◆◆◆◆";

            // Default unit camera distance, the same value カメラ初期化unit操作 restores.
            カメラ_ユニット.len = 10f;
            // Sets unit performance, speed thresholds and walking mode before the unit is placed.
            ゲーム初期化();

            // The position passed to 初期化 is replaced right away by one 220 above the ground
            // radius, 1220 on Y with the default radius, before 直進_Q(-500f) is applied.
            unitA.初期化( new Vector3(0f, 8f, 0f), -MathHelper.PiOver2);
            unitA.pos = new Vector3(0, ex色球半径 + 220f, 0);
            unitA.直進_Q(-500f);
            // Tilts the unit camera 15 degrees within the 80 degree limit.
            カメラ_ユニット.RotateXYa_unit(MathHelper.ToRadians(15f), 0f, カメラ制限角80);
            unitB.pos = Vector3.Zero;
            unitB.単位行列 = Matrix.Identity;
        }


        /// <summary>
        /// グラフィック デバイスを作成する
        /// </summary>
        [Obsolete("xna2.0以降では、LoadContentを使用してください")]
        protected override void LoadGraphicsContent(bool loadAllContent)
        {            
        }


        [Obsolete("xna2.0以降では、UnloadContentを使用してください")]
        protected override void UnloadGraphicsContent(bool unloadAllContent)
        {
            
        }

        /// <summary>
        /// gameでコンテンツを適切にロードする
        /// </summary>
        protected override void LoadContent()
        {
            // Loads both effects before any drawing; they are loaded again in Initialize once
            // ViewProj exists.
            InitializeEffect();
            font = content.Load<SpriteFont>("SpriteFont1");
            // Builds the default terrain and its textures first, so the building array exists when
            // the config load copies values into it.
            地形初期化();



            unit球       .Initialize(graphics, 半径unit球);
            unitBall     .Initialize(content, ContentPath + "a_ball");

            unit影       .Initialize(graphics, 半径unit球);
       
            方位球       .Initialize(graphics, 半径unit球 * 0.5f);

            方位球.pos = Vector3.Zero;
            方位球.単位行列 = Matrix.Identity;
            // Pitches the 方位球 by -90 degrees as its base orientation.
            方位球.RotateX_Pitch(-MathHelper.PiOver2);

            ワールド線球     .Initialize(graphics);
            ワールド線球.pos = Vector3.Zero;

            コア線球     .Initialize(graphics);
            コア線球.pos = Vector3.Zero;

            /*グランド ex色球*/
            ex色球.Initialize2(graphics, 254, ex色球半径);
            ex色球.pos = Vector3.Zero;
            /*グランド ex線球*/
            ex線球 = new 線球(ex色球半径 * 1.005f, 32, false, Color.Wheat, Color.Red);
            ex線球.Initialize(graphics);
            ex線球.pos = Vector3.Zero;

            水平線球 = new 線球(半径unit球, 0, false, Color.Wheat, Color.Blue);
            水平線球.Initialize(graphics);
            水平線球.pos = Vector3.Zero;

            unitA.Initialize(content, ContentPath + "unitA_g2");
            unitA.軌跡Initialize(graphics, Color.White);
            unitA.ビームInitialize(content, ContentPath + "beamA");
            unitA.acInitialize    (content, ContentPath + "AC");

            unitB.Initialize(content, ContentPath + "unitB");
            unitB.軌跡Initialize(graphics, Color.Red);
            unitB.ビームInitialize(content, ContentPath + "beamB");
            unitB.acInitialize(content, ContentPath + "AC");

            // The grid starts centred on the unit and follows it from Update_Unit表示.
            グリッドpos = unitA.pos;
            グリッド間隔 = 100f;
            グリッド間隔2 = グリッド間隔 / 2f;
            正4面体g.Initialize(graphics, 2f, 6, グリッド間隔);

            unitS1.Initialize(content, ContentPath + "unitS1_a");
            unitS2.Initialize(content, ContentPath + "unitS2");


            spBatch = new SpriteBatch(graphics.GraphicsDevice);
            textureボタン = content.Load<Texture2D>(ContentPath + "ボタン1");
            textureテキスト = content.Load<Texture2D>(ContentPath + "ビルテキスト");

            // XMLファイルから地形と設定を読み込む

            try
            {
                // The config file sits beside the executable; a missing or unreadable file is
                // ignored and the default terrain stays.
                string fileName = Path.GetDirectoryName(Application.ExecutablePath) + @"\ExBall43.config";
                地形XMLload(fileName);
            }
            catch (Exception)
            {
            }

            // Created last, after the terrain and settings have been loaded.
            m_地形ダイアログ = new 地形ダイアログ( this );
        }

        /// <summary>
        /// このゲームで作成されたコンテンツを全てアンロードする
        /// </summary>
        protected override void UnloadContent()
        {
            try
            {
                // Overwrites the config with the live terrain; any failure while saving is
                // discarded so unloading continues.
                string fileName = Path.GetDirectoryName(Application.ExecutablePath) + @"\ExBall43.config";

                XmlSerializer serializer = new XmlSerializer(typeof(地形));
                FileStream fs = new FileStream(fileName, FileMode.Create);

                // The settings are copied into the terrain object because that object is the only
                // thing serialized.
                m_地形.musicVolume = musicVolume;
                m_地形.InitialDirectory = InitialDirectory;
                m_地形.b上下リバース = b上下リバース;


                serializer.Serialize(fs, m_地形);
                fs.Close();
            }
            catch (Exception)
            {
            }

            // Unloads everything loaded through this ContentManager.
            content.Unload();
        }

        #endregion
        //------------------------------------------------------------------
        // Update (更新処理)
        //ゲームが更新されている間は、常時呼ばれる処理です
        //プレーヤーの操作などの場所はすべてここに書いていきます
        //------------------------------------------------------------------
        #region 更新//-------------------------------------------------------------------------------------
        protected override void Update(GameTime gameTime)
        {
            // The counter wraps at 3600; at about -0.1 degrees per step, 3600 steps make one full
            // turn, so the light turns once every 3600 updates and restarts with no jump.
            ライトカウンタ++;
            ライトカウンタ %= 3600;
           
            Matrix m = Matrix.CreateRotationY(ライトカウンタ * ライト回転角);
            // The light direction is the Backward vector of the Y rotation, replacing the
            // direction InitializeEffect set.
            basicEffect.DirectionalLight0.Direction = m.Backward;

            // Cleared before the animation and input code so only actions from this frame can set
            // it.
            m_bJump = false;
            // Animation runs first so its pose changes are in place before input and the walking
            // physics read them; the frustum check uses the view from the previous frame.
            Update_アニメ();
            地形すい台チェック();

            // Mouse handling is skipped while the terrain dialog is open and during the 変形 and
            // 地中移動 animations.
            if (false == m_bForm1 && アニメ種別.変形 != m_アニメ種別 && アニメ種別.地中移動 != m_アニメ種別)
            {
                Update_マウス();
            }



            Update_インプット();


            if (モード種別.歩行モード == m_モード)
            {

                // Casts the downward rays, setting minRay and the building registration the
                // branches below rely on.
                地形レイチェック();


                tmpST += "  minRay:" + minRay.ToString("F2");


                // Ground more than 2.5 below while neither falling nor jumping means the last step
                // went over an edge, so the pose saved before the move is restored.
                if ((2.5f < minRay) && (false == b落下 && false == m_bJump ))
                {
                    unitA.pos   = 旧pos;
                    unitA.単位行列 = 旧単位行列;
                    使用配列判定ビルNo = 旧使用配列判定ビルNo;
                    // int.MinValue makes the next ray check see a change of building and reset the
                    // unit's orientation.
                    前回使用配列判定ビルNo = int.MinValue;

                    // One frame of light vibration with the edge cue.
                    振動 = 0.07f;
                    振動回数 = 1;

                    m_サウンド種別 = サウンド種別.端;
                    落下速度 = 0f;
                    b落下 = false;
                    tmpST2 = "踏みとどまる";
                }
                else if (0.55f < minRay)
                {
                    //-- 影
                    this.unit影.pos = unitA.pos + unitA.単位行列.Down * (minRay - 0.05f);
                    this.unit影.単位行列 = unitA.単位行列;
                    //-- 影
                    
                    落下速度 += -0.01f;
                    unitA.pos += unitA.単位行列.Up * 落下速度;
                    b落下 = true;
                    tmpST2 = "落下...oooooo";
                }
                else if (0.49f > minRay)
                {
                    unitA.pos += unitA.単位行列.Up * 0.04f;
                    // A fall faster than 0.3 per frame gives landing feedback: at -0.5 strength is
                    // 0.3 + 0.05 = 0.35 for 6 + 0 * -3 = 6 frames; at -1.2 it is 0.42 for 6 + (-1)
                    // * -3 = 9 frames.
                    if (落下速度 < -0.3f)
                    {
                        振動 = 0.3f + 落下速度 / -10f;
                        振動回数 = 6 + (int)(落下速度) * -3;

                        m_サウンド種別 = サウンド種別.着地;
                    }
                    落下速度 = 0f;
                    b落下 = false;
                    tmpST2 = "浮上---";
                }else
                {
                    m_サウンド種別 = サウンド種別.none;
                    if (落下速度 < -0.3f)
                    {
                        振動 = 0.3f + 落下速度 / -10f;
                        振動回数 = 6 + (int)(落下速度) * -3;

                        m_サウンド種別 = サウンド種別.着地;
                    }
                    落下速度 = 0f;
                    b落下 = false;
                    tmpST2 = "通常===";
                }


            }

            if (モード種別.飛行モード == m_モード)
            {
                // GameCount advances only in flight and is passed to the flight move and the
                // trail.
                GameCount++;

 
                unitA.直進(unitA.速度, GameCount);
            }


            // Rebuilds the unit view after all movement of this frame.
            Update_Unit表示();



            if (m_bSoundUse)
            {
                // The audio engine has to be updated each frame for its cues to run.
                audioEngine.Update();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Advances the current animation by one frame; each branch finishes once the counter
        /// passes m_アニメフレーム, so a 400-frame animation runs 401 steps before its exact final state
        /// is applied.
        /// </summary>
        private void Update_アニメ()
        {
            float 率;
            switch (m_アニメ種別)
            {
                case アニメ種別.none:
                    break;
                case アニメ種別.地形ロード:
                case アニメ種別.地形初期化:
                    // The terrain is rebuilt only every 20th frame; 率 is counter over frames, so
                    // counter 200 of 400 gives 0.5.
                    if (0 == m_アニメカウンタ % 20)
                    {
                        率 = m_アニメカウンタ * (1f / m_アニメフレーム);
                        アニメ地形( 率, false);
                    }

                    m_アニメカウンタ++;
                    // The final rebuild with 1 sets floors and copies textures and exact poses
                    // from the target, then the animation stops with one frame of vibration and
                    // the terrain cue.
                    if (m_アニメフレーム < m_アニメカウンタ)
                    {
                        アニメ地形(1f, true);
                        m_アニメカウンタ = 0;
                        m_アニメ種別 = アニメ種別.none;
                        振動 = 0.3f;
                        振動回数 = 1;
                        m_サウンド種別 = サウンド種別.地形ロード;
                    }
                    else
                    {
                        // Wall textures change one building at a time: with interval 50, building
                        // 0 swaps at counter 50, building 1 at 100, and so on.
                        if (m_テクスチャ変更間隔 * (m_テクスチャ変更済みビル + 1) == m_アニメカウンタ)
                        {
                            int i = m_テクスチャ変更済みビル;
                            if (i < m_地形.ビル.Length)
                            {
                                m_地形.ビル[i].m_外壁テクスチャNo = m_xml地形.ビル[i].m_外壁テクスチャNo;
                                ビル外壁テクスチャ(i, m_地形.ビル[i].m_外壁テクスチャNo);
                                m_テクスチャ変更済みビル++;
                            }
                        }
                    }
                    break;
                case アニメ種別.変形:
                    // Slerps the unit from its attitude at the mode switch to level attitude over
                    // 45 frames.
                    率 = m_アニメカウンタ * (1f / m_アニメフレーム);
                    unitA.単位行列 = アニメ変形(mアニメ変形開始, mアニメ変形終了, 率);
                    if (0 == m_アニメカウンタ)
                    {
                        // Backward of an X rotation by a is (0, -sin a, cos a), so Atan2 gives -a
                        // wrapped into -π..π, and the negation makes the step a divided by the
                        // frame count.
                        Matrix mm = Matrix.CreateRotationX(カメラ_ユニット.angX);
                        アニメangX = (float)Math.Atan2(mm.Backward.Y, mm.Backward.Z) / m_アニメフレーム;
                        アニメangX = -アニメangX;

                        // Backward of a Y rotation by b is (sin b, 0, cos b), so Atan2 gives b and
                        // the step is b over the frame count; subtracting it each frame brings
                        // angY to about zero.
                        mm = Matrix.CreateRotationY(カメラ_ユニット.angY);
                        アニメangY = (float)Math.Atan2(mm.Backward.X, mm.Backward.Z) / m_アニメフレーム;
                    }
                    else
                    {
                        カメラ_ユニット.angX -= アニメangX;
                        カメラ_ユニット.angY -= アニメangY;
                    }
                    m_アニメカウンタ++;
                    if (m_アニメフレーム < m_アニメカウンタ)
                    {
                        // Snaps to the exact target, zeroes the camera angles and sets b落下 so
                        // gravity takes over once walking resumes.
                        unitA.単位行列 = アニメ変形(mアニメ変形開始, mアニメ変形終了, 1f);
                        m_アニメカウンタ = 0;
                        m_アニメ種別 = アニメ種別.none;
                        b落下 = true;
                        カメラ_ユニット.angX = 0f;
                        カメラ_ユニット.angY = 0f;
                    }
                    break;
                case アニメ種別.地中移動:
                    // Orientation slerps through a half turn and position moves in a straight line
                    // to the opposite point, passing through the sphere's centre.
                    率 = m_アニメカウンタ * (1f / m_アニメフレーム);
                    unitA.単位行列 = アニメ変形(mアニメ変形開始, mアニメ変形終了, 率);
                    unitA.pos = アニメ開始pos + (アニメ終了pos - アニメ開始pos) * 率;
                    m_アニメカウンタ++;
                    if (m_アニメフレーム < m_アニメカウンタ)
                    {
                        unitA.単位行列 = mアニメ変形終了;
                        unitA.pos = アニメ終了pos;
                        m_アニメカウンタ = 0;
                        m_アニメ種別 = アニメ種別.none;
                        // Set after the final pose so the walking code of this same Update does
                        // not undo the move as a step over an edge.
                        m_bJump = true;
                    }

                    break;
            }
        }



        #endregion

        //------------------------------------------------------------------
        // Draw (描画処理)
        //ゲームが更新されている間は、常時呼ばれる処理です
        //ゲームの描画処理はここに書いていきます
        //------------------------------------------------------------------
        #region 描画//---------------------------------------------------------------------------------
        protected override void Draw(GameTime gameTime)
        {

            // クリアして描画
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);
 
            // unitB is drawn in both display types, before everything else.
            unitB.Draw(graphics, view, proj);


            // World view: the grid sits at the origin and the whole sphere setup is drawn around
            // it.
            if (表示種別.ワールド表示 == m_表示種別)
            {
                //-- 正4面体g
                正4面体g.pos = Vector3.Zero;
                正4面体g.Draw(graphics, basicEffect, view, proj);
                unitA.Draw(graphics, view, proj);
                //-- 軌跡
                
                    if (モード種別.飛行モード == m_モード)
                    {
                        unitA.軌跡Draw(graphics, effect, view, proj, GameCount, 200);
                    }
                    else
                    {
                        unitA.軌跡Draw(graphics, effect, view, proj, GameCount, 4000);
                    }

                // effect2 reads g_Len, so it is set to the world camera distance before the wire
                // spheres use it.
                effect2.Parameters["g_Len"].SetValue(カメラ_ワールド.len);
                ワールド線球.Draw(graphics, effect2, view, proj);
                ex色球.Draw(graphics, basicEffect, view, proj);
                ex線球.Draw(graphics, effect2, view, proj);
            }
            else if (表示種別.ユニット表示 == m_表示種別)
            {
                //-- 正4面体g
                正4面体g.pos = グリッドpos;
                正4面体g.Draw(graphics, basicEffect, view, proj);

               // The choice between unitS2 and unitS1 is made in Update_Unit表示 from the marker's
               // depth.
               if (true == b_unitS表示判定)
               {
                   unitS2.Draw(graphics, view, proj);
               }
               else
               {
                   unitS1.Draw(graphics, view, proj);
               }
                //------------------------------------------------------------

                //-- 軌跡
                    if (モード種別.歩行モード == m_モード)
                    {
                        unitA.軌跡Draw(graphics, effect, view, proj, GameCount, 4000);                        
                    }
                    else if (モード種別.飛行モード == m_モード && 120f < カメラ_ユニット.len )
                    {
                        unitA.軌跡Draw(graphics, effect, view, proj, GameCount, 200);
                    }
            

                    effect2.Parameters["g_Len"].SetValue(カメラ_ユニット.len);
                    this.unit球.Draw(graphics, effect, effect2, view, proj);
                    方位球.Draw方位表示(graphics, effect2, view方位, proj);
                    // The shadow is drawn only while falling in walking mode, when Update placed
                    // it on the ground below.
                    if (モード種別.歩行モード == m_モード && b落下)
                    {
                        this.unit影.Draw(graphics, effect2, view, proj);
                    }

                if (モード種別.飛行モード == m_モード)
                {
                    if (b_unitA表示)
                    {
                        unitA.Draw(graphics, view, proj);
                    }

                    水平線球.pos = unitA.pos;
                    // ang is the rotation about X that brings the position into the XY plane; ang2
                    // is the angle of that rotated vector from Y toward X, e.g. position (0,1,1)
                    // gives ang 45 degrees and ang2 0.
                    float ang = (float)Math.Atan2(unitA.pos.Z, unitA.pos.Y);
                    float ang2;

                    Matrix m = Matrix.Identity;
                    m.Up = unitA.pos;
                    m *= Matrix.CreateRotationX(-ang);
                    ang2 = (float)Math.Atan2(m.Up.X, m.Up.Y);

                    // Rotating about Z by -ang2 and then about X by ang turns the sphere's local
                    // Up axis to point from the origin toward the unit, e.g. position (1,1,0)
                    // gives Up (0.707, 0.707, 0).
                    水平線球.単位行列 = Matrix.CreateRotationZ(-ang2);
                    水平線球.単位行列 *= Matrix.CreateRotationX(ang);
                    水平線球.Draw(graphics, effect2, view, proj);
                }
                else
                {
                    if (b_unitA表示)
                    {
                        // The walking unit is drawn with the tilt matrix built from stick input.
                        unitA.Draw歩行unit(graphics, m_m操作, view, proj);
                    }
                }



                //-- 重ね合わせに寄る表示不具合対策
                effect2.Parameters["WorldViewProj"].SetValue(view * proj);
                // Here g_Len is the camera's distance from the origin rather than the camera's
                // distance to the unit.
                effect2.Parameters["g_Len"].SetValue(unit表示カメラ距離);


                ワールド線球.Draw2(graphics, effect2);

                //-- 重ね合わせに寄る表示不具合対策

                //--アルファ値を使っている系はソートが必要
                ex色球.Draw(graphics, basicEffect, view, proj);
            }

            // While editing, effect2 gets the distance of whichever camera is active, and the
            // terrain is drawn highlighting i選択ビル.
            if (bビル編集)
            {
                if (表示種別.ワールド表示 == m_表示種別)
                {
                    effect2.Parameters["g_Len"].SetValue(カメラ_ワールド.len);
                }
                else if (表示種別.ユニット表示 == m_表示種別)
                {
                    effect2.Parameters["g_Len"].SetValue(カメラ_ユニット.len);
                }
                m_地形.Drawビル編集2(graphics, basicEffect, effect, effect2, view, proj, i選択ビル, b非選択ビル線表示);            
            }
            else
            {
                //--これはワールド共通
                m_地形.Draw(graphics, basicEffect, effect, view, proj, カメラ座標, レイチェックビルNo);
            }
            spBatch.Begin();
            // The button image sits in the top-left corner, where Update_マウス treats the 128 by 32
            // pixel area as the dialog button.
            spBatch.Draw(textureボタン, new Vector2(0f, 0f), Color.White);

            if (モード種別.歩行モード == m_モード)
            {
                if (bビル編集)
                {
                    spBatch.Draw(textureテキスト, new Vector2(0f, 32f), Color.White);
                    // Edit lines start at y 36 and are 20 pixels apart.
                    int y = 36;
                    spBatch.DrawString(font, "選択ビル:" + i選択ビル.ToString("##0").PadLeft(3), new Vector2(10f, y), Color.Black);

                    y += 20;
                    // The "###" format prints an empty string for zero, so a zero value shows as
                    // three spaces after PadLeft(3); other values are rounded to whole numbers.
                    spBatch.DrawString(font, "階数:" + m_地形.ビル[i選択ビル].m_階数.ToString("###").PadLeft(3) +
                                            " 高さ:" + m_地形.ビル[i選択ビル].m_h.ToString("###").PadLeft(3), new Vector2(10f, y), Color.Black);
                    y += 20;
                    spBatch.DrawString(font, "上 幅:" + m_地形.ビル[i選択ビル].m_上w.ToString("###").PadLeft(3) + 
                                            " 奥行き:" + m_地形.ビル[i選択ビル].m_上d.ToString("###").PadLeft(3), new Vector2(10f, y), Color.Black);
                    y += 20;
                    spBatch.DrawString(font, "下 幅:" + m_地形.ビル[i選択ビル].m_下w.ToString("###").PadLeft(3) + 
                                            " 奥行き:" + m_地形.ビル[i選択ビル].m_下d.ToString("###").PadLeft(3), new Vector2(10f, y), Color.Black);
                    y += 20;
                    spBatch.DrawString(font, "テクスチャ 外壁X:" + m_地形.ビル[i選択ビル].m_外壁テクスチャNo.ToString() + 
                                            " 床Y:" + m_地形.ビル[i選択ビル].m_床テクスチャNo.ToString(), new Vector2(10f, y), Color.Black);
                    y += 20;
                    // Overlap warning in red takes the place of the exit hint while the edited
                    // building touches another one.
                    if (bビル衝突メッセージ表示)
                    {
                        spBatch.DrawString(font, "ビルが重なっています。", new Vector2(10f, y), Color.DarkRed);
                        y += 20;
                        spBatch.DrawString(font, "重ならないようにしてください。", new Vector2(10f, y), Color.DarkRed);
                        y += 20;

                    }
                    else
                    {
                        spBatch.DrawString(font, "Ｂボタン：編集終了", new Vector2(10f, y), Color.Black);
                        y += 20;
                    }

                }
                else
                {
                }
            }
            else
            {
                // Flight overlay: speed bar and altitude, the distance from the origin minus the
                // ground radius, so a unit at distance 1220 shows 220.
                spBatch.DrawString(font, 速度表示[i速度], new Vector2(10f, 32f), Color.Red);
                float 高度 = unitA.pos.Length() - ex色球半径;
                string st高度 = "高度: " + 高度.ToString("F0") ;
                spBatch.DrawString(font, st高度, new Vector2(10f, 52f), Color.Red);
 
            }
            spBatch.End();
 
            // SpriteBatch changes render states, so depth buffering is turned back on and alpha
            // blending and testing back off for the next frame's 3D drawing.
            graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            graphics.GraphicsDevice.RenderState.AlphaTestEnable = false;

 

            base.Draw(gameTime);
        }
        #endregion

        private void Window_ClientSizeChanged(object sender, EventArgs e) {
            // Rebuilds the projections with the new aspect ratio and stores the new viewport size.
            proj設定();
        }

        //------------------------------------------------------------------
        // XNA
        //基底がXNAの処理です。
        //画面表示の処理などをこの場所に書いていきます。
        //------------------------------------------------------------------
        #region XNA//------------------------------------------------------------------------
        //------------------------------------------------------------------
        // 拡張球EX8    
        //------------------------------------------------------------------
        private void proj設定() {

            proj = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.PiOver4,
                (float)graphics.GraphicsDevice.Viewport.Width /
                (float)graphics.GraphicsDevice.Viewport.Height,
                0.1f,
                100000f);

            projB = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.PiOver4,
                (float)graphics.GraphicsDevice.Viewport.Width /
                (float)graphics.GraphicsDevice.Viewport.Height,
                1f,
                1000f);

            projP = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.PiOver4,
                (float)graphics.GraphicsDevice.Viewport.Width /
                (float)graphics.GraphicsDevice.Viewport.Height,
                10f,
                10000f);
            m_ViewportWidth = graphics.GraphicsDevice.Viewport.Width;
            m_ViewportHeight = graphics.GraphicsDevice.Viewport.Height;

        }


        /// <summary>
        /// unit設定_入門パターン fills the speed thresholds before 表示速度設定 reads them.
        /// </summary>
        private void ゲーム初期化() {
            unit設定_入門パターン();
            表示速度設定();

            GameCount = 0;
            //--------------------------------------------------------------------
            //ゲームの初期状態設定


            m_モード = モード種別.歩行モード;
        }

        /// <summary>
        /// Stores the volume, applies it to the music category and plays a cue; with sound off the
        /// call changes nothing, not even musicVolume.
        /// </summary>
        public void ボリューム設定( float volume )
        {
            if (m_bSoundUse)
            {
                musicVolume = volume;

                music.SetVolume(musicVolume); //これは音楽を再生し直さないと効果ないよ

                soundBank.PlayCue("tenteki");
            }
        }

        /// <summary>
        /// Level 0 is the minimum speed, level 7 the maximum, and levels 1..6 are spaced by (max -
        /// min) / 6; with 2 and 8 the levels are 2,3,4,5,6,7,8,8, so level 6 equals the maximum
        /// too.
        /// </summary>
        private void unit設定_入門パターン()
        {
            unitA.性能設定unitAccc4( new Vector3(1f, 0.25f, 2.5f) , 0.1f, 2f, 100, 2f, 26.5f);
            速度表示レベル[0] = unitA.最低速度;
            速度表示レベル[7] = unitA.最高速度;

            float 差 = (unitA.最高速度 - unitA.最低速度) / 6f;
            for (int i = 1; i < 7; i++ )
            {
                速度表示レベル[i] = unitA.最低速度 + 差 * i;
            }

            //-- unitBの設定

            
            unitB角度 = 0.5f;
            unitB速度 = 0.5f;
            unitBAC = 2f;
            unitB射程 = 26.5f; //ビルに届く距離


            // unitB gets its fixed values; unitB射程 is the reach value passed with them.
            unitB.性能設定unitB(unitB角度, unitB速度, 100, unitBAC, unitB射程);

        }


        /// <summary>
        /// The world camera looks at the origin; the projections are built and combined into
        /// ViewProj for InitializeEffect.
        /// </summary>
        private void InitializeTransform()
        {
            view = カメラ_ワールド.view(Vector3.Zero);
            
            
            proj設定();
            ViewProj = view * proj;
 
        }

        /// <summary>
        /// Loads both effects with their techniques and sets the shared lighting for BasicEffect.
        /// </summary>
        private void InitializeEffect()
        {
            effect = content.Load<Effect>(ContentPath + "ReallySimpleEffect");
            effect.CurrentTechnique = effect.Techniques["TransformTechnique"];
            effect.Parameters["WorldViewProj"].SetValue(ViewProj);

            effect2 = content.Load<Effect>(ContentPath + "ccc2");
            effect2.CurrentTechnique = effect2.Techniques["RenderSphere"];
            effect2.Parameters["WorldViewProj"].SetValue(ViewProj);
            effect2.Parameters["g_Len"].SetValue(カメラ_ワールド.len);

            basicEffect = new BasicEffect(graphics.GraphicsDevice, null);
            basicEffect.View = Matrix.Identity;

            // テクスチャ
            basicEffect.TextureEnabled = true;

            basicEffect.Alpha = 1.0f;
            basicEffect.DiffuseColor = new Vector3(0.8f, 0.8f, 0.8f);

            basicEffect.SpecularColor = new Vector3(0.25f, 0.25f, 0.25f);
            basicEffect.SpecularPower = 5;

            basicEffect.AmbientLightColor = new Vector3(0.75f, 0.75f, 0.75f);

            // Update replaces the light direction every frame from ライトカウンタ, so the values set here
            // last only until the first Update.
            basicEffect.DirectionalLight0.Enabled = true;
            basicEffect.DirectionalLight0.DiffuseColor = Vector3.One;
            basicEffect.DirectionalLight0.Direction = Vector3.Normalize(new Vector3(0.4285f, 0.7673f, 0.343f));

            basicEffect.DirectionalLight0.Direction = Vector3.Normalize(new Vector3(1f, 0f, 0f));

            basicEffect.DirectionalLight0.SpecularColor = Vector3.One;
            basicEffect.LightingEnabled = true;
        }

        /// <summary>
        /// Both the live and the animation terrain are built at the ground radius, then each
        /// building's wall and floor textures are loaded from the numbers it stores.
        /// </summary>
        public void 地形初期化()
        {
            m_地形.Initialize(graphics, ex色球半径);
            m_ani地形.Initialize(graphics, ex色球半径);

            for (int i = 0; i < m_地形.ビル.Length; i++)
            {
                ビル外壁テクスチャ(i, m_地形.ビル[i].m_外壁テクスチャNo);
                ビル床テクスチャ(i, m_地形.ビル[i].m_床テクスチャNo);
            }
 
        }

        /// <summary>
        /// A document that contains a DTD makes the reader throw instead of processing it, and with
        /// no resolver nothing outside the stream is fetched.
        /// </summary>
        private static 地形 地形XML読込(XmlSerializer serializer, Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(stream, settings);
            return (地形)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Reads the file into m_xml地形, applies the stored settings, then rebuilds each live
        /// building from the file's sizes, pose and texture numbers; the file's building array is
        /// indexed with the live terrain's count, so it must hold at least that many.
        /// </summary>
        public void 地形XMLload(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(地形));
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                m_xml地形 = 地形XML読込(serializer, fs);
            }

            // Out-of-range volumes are clamped, so 1.5 in the file becomes 1.
            musicVolume = MathHelper.Clamp( m_xml地形.musicVolume, 0f, 1f );
            if (m_bSoundUse)
            {
                music.SetVolume(musicVolume);
            }
            InitialDirectory = m_xml地形.InitialDirectory;
            if (!System.IO.Directory.Exists(InitialDirectory))
            {
                InitialDirectory = Application.StartupPath;
            }
            b上下リバース = m_xml地形.b上下リバース;


            for (int i = 0; i < m_地形.ビル.Length; i++)
            {
                // Each building is rebuilt first, and its pose and textures are set after the
                // rebuild.
                m_地形.ビル[i].Initialize(graphics, true,
                                          m_xml地形.ビル[i].m_上w,
                                          m_xml地形.ビル[i].m_上d,
                                          m_xml地形.ビル[i].m_下w,
                                          m_xml地形.ビル[i].m_下d,
                                          m_xml地形.ビル[i].m_h,
                                          m_xml地形.ビル[i].m_階数);
                m_地形.ビル[i].pos        = m_xml地形.ビル[i].pos;
                m_地形.ビル[i].単位行列 = m_xml地形.ビル[i].単位行列;

                m_地形.ビル[i].床pos設定();

                m_地形.ビル[i].m_外壁テクスチャNo = m_xml地形.ビル[i].m_外壁テクスチャNo;
                ビル外壁テクスチャ(i, m_地形.ビル[i].m_外壁テクスチャNo);

                m_地形.ビル[i].m_床テクスチャNo = m_xml地形.ビル[i].m_床テクスチャNo;
                ビル床テクスチャ(i, m_地形.ビル[i].m_床テクスチャNo);

           

            }
 
            

        }

        /// <summary>
        /// Reads the target terrain and starts a 400-frame animation from the current buildings
        /// toward it; the current sizes and poses are copied into m_ani地形 as the start point.
        /// </summary>
        public void 地形XMLアニメload(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(地形));
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                m_xml地形 = 地形XML読込(serializer, fs);
            }

            m_アニメ種別 = アニメ種別.地形ロード;
            m_アニメカウンタ = 0;
            m_アニメフレーム = 400;

            // Integer division spreads the wall texture swaps over the animation, e.g. 400 / 8 =
            // 50 frames per building.
            m_テクスチャ変更間隔 = m_アニメフレーム / m_地形.ビル.Length;
            m_テクスチャ変更済みビル = 0;

            for (int i = 0; i < m_地形.ビル.Length; i++)
            {
                m_ani地形.ビル[i].m_上w = m_地形.ビル[i].m_上w;
                m_ani地形.ビル[i].m_上d = m_地形.ビル[i].m_上d;
                m_ani地形.ビル[i].m_下w = m_地形.ビル[i].m_下w;
                m_ani地形.ビル[i].m_下d = m_地形.ビル[i].m_下d;
                m_ani地形.ビル[i].m_h = m_地形.ビル[i].m_h;
                m_ani地形.ビル[i].m_階数 = m_地形.ビル[i].m_階数;
                m_ani地形.ビル[i].pos = m_地形.ビル[i].pos;
                m_ani地形.ビル[i].単位行列 = m_地形.ビル[i].単位行列;
            }

        }

        /// <summary>
        /// Starts the same 400-frame animation, but toward a freshly initialized default terrain
        /// instead of one from a file.
        /// </summary>
        public void 地形アニメ初期化()
        {
            m_アニメ種別 = アニメ種別.地形初期化;
            m_アニメカウンタ = 0;
            m_アニメフレーム = 400;
            m_テクスチャ変更間隔 = m_アニメフレーム / m_地形.ビル.Length;
            m_テクスチャ変更済みビル = 0;
            m_xml地形 = new 地形();
            m_xml地形.Initialize(graphics, ex色球半径);
            for (int i = 0; i < m_地形.ビル.Length; i++)
            {
                m_ani地形.ビル[i].m_上w     = m_地形.ビル[i].m_上w;
                m_ani地形.ビル[i].m_上d     = m_地形.ビル[i].m_上d;
                m_ani地形.ビル[i].m_下w     = m_地形.ビル[i].m_下w;
                m_ani地形.ビル[i].m_下d     = m_地形.ビル[i].m_下d;
                m_ani地形.ビル[i].m_h       = m_地形.ビル[i].m_h;
                m_ani地形.ビル[i].m_階数   = m_地形.ビル[i].m_階数;
                m_ani地形.ビル[i].pos       = m_地形.ビル[i].pos;
                m_ani地形.ビル[i].単位行列 = m_地形.ビル[i].単位行列;
            }

        }
     
        /// <summary>
        /// Exact matches pick the end bars; otherwise the first level from 1 to 6 at or above the
        /// speed wins, so with levels 2..8 a speed of 4.5 gives index 3; with no match the previous
        /// index stays.
        /// </summary>
        private void 表示速度設定() {
            if (unitA.速度 == 速度表示レベル[0])
            {
                i速度 = 0;
            }
            else if (unitA.速度 == 速度表示レベル[7])
            {
                i速度 = 7;
            }
            else
            {
                for (int i = 1; i < 7; i++)
                {
                    if (unitA.速度 <= 速度表示レベル[i])
                    {
                        i速度 = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The camera's own frame is combined with the unit's frame, and the camera is placed len
        /// units behind the unit along the combined Backward, looking at it with the combined Up.
        /// </summary>
        private void DrawUnit表示()
        {
            カメラ_ユニット.単位行列 = Matrix.Multiply(カメラ_ユニット.単位行列, unitA.単位行列);
            //--単位行列の直接操作でやるとカメラが重力と同化して回転が効かなくなったのでこういうやり方に変更
            カメラ座標 = unitA.pos + (-カメラ_ユニット.単位行列.Backward * カメラ_ユニット.len);
            unit表示カメラ距離 = カメラ座標.Length();
            view = Matrix.CreateLookAt(カメラ座標, unitA.pos, カメラ_ユニット.単位行列.Up);
            view方位 = Matrix.CreateLookAt(unitA.pos + (-カメラ_ユニット.単位行列.Backward * 10f), unitA.pos, カメラ_ユニット.単位行列.Up);
        }

        /// <summary>
        /// Same placement around the selected building, while the 方位球 view stays around the unit.
        /// </summary>
        private void Drawビル表示()
        {
          
            カメラ_ユニット.単位行列 *= m_地形.ビル[i選択ビル].単位行列;
            カメラ座標 = m_地形.ビル[i選択ビル].pos + (-カメラ_ユニット.単位行列.Backward * カメラ_ユニット.len);
            unit表示カメラ距離 = カメラ座標.Length();
            view = Matrix.CreateLookAt(カメラ座標, m_地形.ビル[i選択ビル].pos, カメラ_ユニット.単位行列.Up);
            view方位 = Matrix.CreateLookAt(unitA.pos + (-カメラ_ユニット.単位行列.Backward * 10f), unitA.pos, カメラ_ユニット.単位行列.Up);
        }


        /// <summary>
        /// Picking and button clicks are handled only while the cursor is inside the viewport;
        /// outside it the method returns before storing the previous mouse state.
        /// </summary>
        private void Update_マウス()
        {
            //ピック判定

            mouseState = Mouse.GetState();
            mouseX = mouseState.X;
            mouseY = mouseState.Y;

            if (0 > mouseX || m_ViewportWidth < mouseX)
            {
                return;
            }
            if (0 > mouseY || m_ViewportHeight < mouseY)
            {
                return;
            }
            if (ButtonState.Pressed == mouseState.RightButton)
            {
                // Holding the right button ends building editing.
                ビル編集終了();
            }
            if (ButtonState.Pressed == mouseState.LeftButton && 
                ButtonState.Pressed != 前mouseState.LeftButton)//--左クリック
            {
                // Each new left click first ends any edit, so a click on empty space deselects and
                // a click on a building selects it afresh.
                ビル編集終了();
                if ( 0<= mouseX && 127 >= mouseX )
                {
                    if (0 <= mouseY && 31 >= mouseY)
                    {
                        // m_bForm1 is set while the modal dialog is open, so Update skips mouse
                        // handling; the return after it skips picking for that click.
                        if (false == m_bForm1)
                        {
                            m_bForm1 = true;
                            if (DialogResult.OK == m_地形ダイアログ.ShowDialog())
                            {
                            }
                            m_bForm1 = false;
                            return;
                        }
                    }
                }
                if (モード種別.歩行モード == m_モード)
                {
                    float? ピック距離 = null;
                    float ピック距離最小 = float.MaxValue;
                    // Tests every building wall against the click and keeps the closest hit; since
                    // editing was just ended, bビル編集 is true only when some wall was hit.
                    for (int n = 0; n < m_地形.ビル.Length; n++)
                    {
                        ピック距離 = m_地形.ビル[n].外壁.ピック判定(graphics, view, projP, mouseState.X, mouseState.Y);
                        if (ピック距離 != null)
                        {
                            if (ピック距離最小 > ピック距離)
                            {
                                i選択ビル = n;
                                bビル編集 = true;
                                ピック距離最小 = (float)ピック距離;
                            }
                        }
                    }
                    if (true == bビル編集)
                    {
                        カメラ初期化ビル編集();
                    }
                }
               
            }
            前mouseState = mouseState;
        }


        /// <summary>
        /// The edit camera pitches 30 degrees and backs off 2.8 times the length of the wall's
        /// bounding box maximum corner, e.g. 20 gives a distance of 56.
        /// </summary>
        private void カメラ初期化ビル編集()
        {
            カメラ_ユニット.初期化();
            カメラ_ユニット.RotateXYa_unit(MathHelper.ToRadians(30f), 0f, カメラ制限角90);
            カメラ_ユニット.len = m_地形.ビル[i選択ビル].外壁.BoundingBoxA.Max.Length() * 2.8f;
        }

        /// <summary>
        /// Clears the selection and restores the unit camera; does nothing when no building is
        /// being edited.
        /// </summary>
        private void ビル編集終了()
        {
            if (bビル編集)
            {
                i選択ビル = -1;
                bビル編集 = false;
                カメラ初期化unit操作();
            }
        }



        /// <summary>
        /// Restores the default unit camera and turns the automatic distance back on.
        /// </summary>
        private void カメラ初期化unit操作() {
            //-- 初期化
            カメラ_ユニット.初期化();
            カメラ_ユニット.len = 10f;
            m_bカメラ距離調整 = true;
        }

        private void Update_インプット() {
            // ゲームパッドの状態読み込み
            gpState = GamePad.GetState(PlayerIndex.One);
            keyState = Keyboard.GetState();

            // Escape is checked before input is blanked, so it still works during animations.
            if (keyState.IsKeyDown(Keys.Escape))
            {
                this.Exit();
            }

            //----------------------------------------
            //変形シーン中は控える
            if (アニメ種別.変形 == m_アニメ種別 || アニメ種別.地中移動 == m_アニメ種別)
            {
                // Empty states make every button and key read as released while the unit is being
                // transformed or moved through the sphere.
                gpState = new GamePadState();
                keyState = new KeyboardState();
            }
            //------------------------------------------------------
 

            // BACKボタンが押された場合は表示切替
            if ((gpState.IsButtonDown(Buttons.Back) && 前gpState.IsButtonUp(Buttons.Back)) ||
                 ( keyState.IsKeyDown(gpBACK) && 前keyState.IsKeyUp(gpBACK))
                )
            {
                // BACK swaps between world and unit display on a new press only.
                switch (m_表示種別)
                {
                    case 表示種別.ワールド表示:
                        m_表示種別 = 表示種別.ユニット表示;
                        break;
                    case 表示種別.ユニット表示:
                        m_表示種別 = 表示種別.ワールド表示;
                        break;
                    default:
                        break;
                }
            }

            if (bビル編集)
            {
                //--ゲームパッドでビル編集
                ゲームパッド_ビル編集();
            }
            else
            {
                //--ゲームパッドでunit操作
                ゲームパッド_unit操作();
            }
 
 

            // The states are stored last so every check above compares with the previous frame.
            前gpState = gpState;
            前keyState = keyState;
        }

        private void ゲームパッド_ビル編集()
        {
            // Keyboard keys replace stick values: Up sets 0.7 and Down adds -0.7, so both together
            // give 0; Left and Right work the same way on X.
            Vector2 v2RS = gpState.ThumbSticks.Right;
            if (keyState.IsKeyDown(gpRsUp))
            {
                v2RS.Y = fs;
            }
            if (keyState.IsKeyDown(gpRsDown))
            {
                v2RS.Y += -fs;
            }
            if (keyState.IsKeyDown(gpRsLeft))
            {
                v2RS.X = -fs;
            }
            if (keyState.IsKeyDown(gpRsRight))
            {
                v2RS.X += fs;
            }

            if (表示種別.ワールド表示 == m_表示種別)
            {
                // In world view the right stick orbits the world camera and the D-pad zooms, but
                // only with no shoulder held, because shoulder plus D-pad edits building sizes.
                カメラ_ワールド.RotateXYa(-ang * v2RS.Y, ang * v2RS.X, カメラ制限角90);

                if ((gpState.IsButtonDown(Buttons.RightStick) && 前gpState.IsButtonUp(Buttons.RightStick)) ||
                     ( keyState.IsKeyDown(gpRs) && 前keyState.IsKeyUp(gpRs)))
                {
                    カメラ_ワールド.初期化();
                }
                if ((gpState.IsButtonDown(Buttons.DPadUp) && gpState.IsButtonUp(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder)) ||
                    (keyState.IsKeyDown(gpDpadUp) && keyState.IsKeyUp(gpLB) && keyState.IsKeyUp(gpRB))
                   )
                {
                    // Each frame moves 1/32 of the distance, so 320 becomes 310 zooming in and 330
                    // zooming out.
                    カメラ_ワールド.len -= カメラ_ワールド.len / 32f;
                }
                else if ((gpState.IsButtonDown(Buttons.DPadDown) && gpState.IsButtonUp(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder)) ||
                    (keyState.IsKeyDown(gpDpadDown) && keyState.IsKeyUp(gpLB) && keyState.IsKeyUp(gpRB))
                   )
                {
                    カメラ_ワールド.len += カメラ_ワールド.len / 32f;
                }
                // The world view is rebuilt here because Update_Unit表示 only builds the view in the
                // unit display.
                view = カメラ_ワールド.view(Vector3.Zero);
            }
            else if (表示種別.ユニット表示 == m_表示種別)
            {
                // Left trigger turns one way and right the other; the keys override the pad
                // trigger values.
                float Sti = -ang * gpState.Triggers.Left;
                Sti += ang * gpState.Triggers.Right;
                if (keyState.IsKeyDown(gpLT))
                {
                    Sti = -ang * fs;
                }
                if (keyState.IsKeyDown(gpRT))
                {
                    Sti += ang * fs;
                }

                if (true == b上下リバース)
                {
                    カメラ_ユニット.RotateXYa_unit(ang * v2RS.Y, Sti, カメラ制限角90);
                }
                else
                {
                    カメラ_ユニット.RotateXYa_unit(-ang * v2RS.Y, Sti, カメラ制限角90);
                }

                // Clicking the right stick resets the camera to the edit framing of the selected
                // building.
                if ((gpState.IsButtonDown(Buttons.RightStick) && 前gpState.IsButtonUp(Buttons.RightStick)) ||
                    (keyState.IsKeyDown(gpRs) && 前keyState.IsKeyUp(gpRs)))
                {
                    カメラ初期化ビル編集();
                }
                if ((gpState.IsButtonDown(Buttons.DPadUp) && gpState.IsButtonUp(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder)) ||
                    (keyState.IsKeyDown(gpDpadUp) && keyState.IsKeyUp(gpLB) && keyState.IsKeyUp(gpRB))
                   )
                {
                    カメラ_ユニット.len -= カメラ_ユニット.len / 32f;
                }
                else if ((gpState.IsButtonDown(Buttons.DPadDown) && gpState.IsButtonUp(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder)) ||
                    (keyState.IsKeyDown(gpDpadDown) && keyState.IsKeyUp(gpLB) && keyState.IsKeyUp(gpRB))
                   )
                {
                    カメラ_ユニット.len += カメラ_ユニット.len / 32f;
                }


            }


            // Holding B ends editing; the edit actions below run only on frames where B is not
            // held.
            if( gpState.IsButtonDown(Buttons.B) ||  keyState.IsKeyDown(gpB))
            {

                ビル編集終了();
            }
            else
            {
                //--非選択ビルの線表示切替え
                if ((gpState.IsButtonDown(Buttons.A) && 前gpState.IsButtonUp(Buttons.A)) ||
                    (keyState.IsKeyDown(gpA) && 前keyState.IsKeyUp(gpA))
                   )
                {
                    b非選択ビル線表示 = !b非選択ビル線表示;
                }


                // Sizes, textures and position can be changed only in the unit display.
                if (表示種別.ユニット表示 == m_表示種別)
                {
                    float 上w;
                    float 上d;
                    float 下w;
                    float 下d;
                    float h;
                    int 階数;
                    bool bChange;
                    int wk;

                    上w = m_地形.ビル[i選択ビル].m_上w;
                    上d = m_地形.ビル[i選択ビル].m_上d;
                    下w = m_地形.ビル[i選択ビル].m_下w;
                    下d = m_地形.ビル[i選択ビル].m_下d;
                    h = m_地形.ビル[i選択ビル].m_h;
                    階数 = m_地形.ビル[i選択ビル].m_階数;
                    bChange = false;
                    // While held, D-pad Up or Down with LB changes the lower depth and with RB the
                    // upper depth, by 1 per frame.
                    if (gpState.IsButtonDown(Buttons.DPadUp) || keyState.IsKeyDown(gpDpadUp))
                    {
                        if (gpState.IsButtonDown(Buttons.LeftShoulder) || keyState.IsKeyDown(gpLB))
                        {
                            bChange = true;
                            下d += 1f;
                        }
                        if (gpState.IsButtonDown(Buttons.RightShoulder) || keyState.IsKeyDown(gpRB))
                        {
                            bChange = true;
                            上d += 1f;
                        }
                    }
                    if (gpState.IsButtonDown(Buttons.DPadDown) || keyState.IsKeyDown(gpDpadDown))
                    {
                        if (gpState.IsButtonDown(Buttons.LeftShoulder) || keyState.IsKeyDown(gpLB))
                        {
                            bChange = true;
                            下d += -1f;
                        }
                        if (gpState.IsButtonDown(Buttons.RightShoulder) || keyState.IsKeyDown(gpRB))
                        {
                            bChange = true;
                            上d += -1f;
                        }
                    }
                    // D-pad Left or Right with the shoulders changes the widths the same way; a
                    // new Left press with no shoulder adds one floor and def_h of height, and a
                    // new Right press removes them.
                    if (gpState.IsButtonDown(Buttons.DPadLeft) || keyState.IsKeyDown(gpDpadLeft))
                    {
                        if (gpState.IsButtonDown(Buttons.LeftShoulder) || keyState.IsKeyDown(gpLB))
                        {
                            bChange = true;
                            下w += 1f;
                        }
                        if (gpState.IsButtonDown(Buttons.RightShoulder) || keyState.IsKeyDown(gpRB))
                        {
                            bChange = true;
                            上w += 1f;
                        }

                        if ((gpState.IsButtonDown(Buttons.DPadLeft) && gpState.IsButtonUp(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder) && 前gpState.IsButtonUp(Buttons.DPadLeft)) ||
                            (keyState.IsKeyDown(gpDpadLeft) && keyState.IsKeyUp(gpLB) && keyState.IsKeyUp(gpRB) && 前keyState.IsKeyUp(gpDpadLeft))
                           )
                        {
                            bChange = true;
                            h += def_h;
                            階数++;
                        }
 

                    }
                    if (gpState.IsButtonDown(Buttons.DPadRight) || keyState.IsKeyDown(gpDpadRight))
                    {
                        if (gpState.IsButtonDown(Buttons.LeftShoulder) || keyState.IsKeyDown(gpLB))
                        {
                            bChange = true;
                            下w += -1f;
                        }
                        if (gpState.IsButtonDown(Buttons.RightShoulder) || keyState.IsKeyDown(gpRB))
                        {
                            bChange = true;
                            上w += -1f;
                        }

                        if ((gpState.IsButtonDown(Buttons.DPadRight) && gpState.IsButtonUp(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder) && 前gpState.IsButtonUp(Buttons.DPadRight)) ||
                            (keyState.IsKeyDown(gpDpadRight) && keyState.IsKeyUp(gpLB) && keyState.IsKeyUp(gpRB) && 前keyState.IsKeyUp(gpDpadRight))
                           )
                        {
                            bChange = true;
                            h -= def_h;
                            階数--;
                        }
                        
                    }

                        // Any size or floor change rebuilds the building geometry, and both
                        // textures are set again after the rebuild.
                        if (bChange )
                        {
                            m_地形.ビル[i選択ビル].Initialize(graphics,true, 上w, 上d, 下w, 下d, h, 階数);
                            
                            ビル外壁テクスチャ(i選択ビル, m_地形.ビル[i選択ビル].m_外壁テクスチャNo); //-- クリアされるので再設定
                            ビル床テクスチャ(i選択ビル, m_地形.ビル[i選択ビル].m_床テクスチャNo);
                        }

                        wk = 0;
                        //--- テクスチャ切替え X
                        if ((gpState.IsButtonDown(Buttons.X) && 前gpState.IsButtonUp(Buttons.X)) ||
                                   (keyState.IsKeyDown(gpX) && 前keyState.IsKeyUp(gpX))
                                  )
                        {

                            wk = m_地形.ビル[i選択ビル].m_外壁テクスチャNo;
                            wk++;
                            if (8 < wk)
                            {
                                wk = 1;
                            }
                            m_地形.ビル[i選択ビル].m_外壁テクスチャNo = wk;

                            ビル外壁テクスチャ(i選択ビル, wk);
                            
                        }
                        //--- テクスチャ切替え Y
                        if ((gpState.IsButtonDown(Buttons.Y) && 前gpState.IsButtonUp(Buttons.Y)) ||
                                   (keyState.IsKeyDown(gpY) && 前keyState.IsKeyUp(gpY))
                                  )
                        {
 
                            wk = m_地形.ビル[i選択ビル].m_床テクスチャNo;
                            wk++;
                            if (8 < wk)
                            {
                                wk = 1;
                            }
                            m_地形.ビル[i選択ビル].m_床テクスチャNo = wk;
                            ビル床テクスチャ(i選択ビル, wk);
                        }

                        //--- ビルの移動
                        Vector2 v2LS = gpState.ThumbSticks.Left;
                        if (keyState.IsKeyDown(gpLsUp))
                        {
                            v2LS.Y = fs;
                        }
                        if (keyState.IsKeyDown(gpLsDown))
                        {
                            v2LS.Y += -fs;
                        }
                        if (keyState.IsKeyDown(gpLsLeft))
                        {
                            v2LS.X = -fs;
                        }
                        if (keyState.IsKeyDown(gpLsRight))
                        {
                            v2LS.X += fs;
                        }
                        // The left stick moves the building and the right stick's X turns it, then
                        // its distance from the origin is reset to one less than the ground
                        // radius, e.g. 999 with the default 1000.
                        if (0f != v2LS.Length() || 0f != v2RS.X)
                        {
                            m_地形.ビル[i選択ビル].RotateY_Yaw(v2RS.X * -MathHelper.ToRadians(1f));
                            m_地形.ビル[i選択ビル].直進_Q(v2LS.Y * 0.7f);
                            m_地形.ビル[i選択ビル].横移動_Q(v2LS.X * 0.5f);
                            m_地形.ビル[i選択ビル].床pos設定();
                                        //--- 重力になるけど、プレーヤーが飛ばないように調整
                                        Vector3 adjプレーヤー = m_地形.ビル[i選択ビル].pos;
                                        adjプレーヤー.Normalize();
                                        
                                        m_地形.ビル[i選択ビル].pos = adjプレーヤー *
                                                                      (ex色球半径 - 1f);

                        }

                        //--- ビル衝突判定
                        bビル衝突メッセージ表示 = false;
                        for (int i = 0; i < m_地形.ビル.Length; i++)
                        {
                            if (i == i選択ビル)
                            {
                                continue;
                            }
                            if (true == m_地形.ビル[i].すい台Box判定(m_地形.ビル[i選択ビル]))
                            {
                                bビル衝突メッセージ表示 = true;
                                break;
                            }
                        }

                }
            }
        }
        private void ビル外壁テクスチャ( int ビルNo, int テクスチャNo)
        {
            m_地形.ビル[ビルNo]. 外壁.Texture = ビル_テクスチャ切り替え(テクスチャNo);
        }

        private void ビル床テクスチャ(int ビルNo, int テクスチャNo)
        {
            m_地形.ビル[ビルNo].床.Texture = ビル_テクスチャ切り替え(テクスチャNo);
        }

        /// <summary>
        /// Numbers 1..8 load a building texture and any other number returns null; the
        /// ContentManager hands back the already loaded asset on later loads of the same name.
        /// </summary>
        private Texture2D ビル_テクスチャ切り替え(int テクスチャNo)
        {
            Texture2D texture2d = null;
            switch (テクスチャNo)
            {
                case 1:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用1");
                    break;
                case 2:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用2");
                    break;
                case 3:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用3");
                    break;
                case 4:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用4");
                    break;
                case 5:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用5");
                    break;
                case 6:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用6");
                    break;
                case 7:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用7");
                    break;
                case 8:
                    texture2d = content.Load<Texture2D>(ContentPath + "testビル用8");
                    break;
                default:
                    break;
            }
            return texture2d;
        }

   
        /// <summary>
        /// Only the rotation parts of both matrices are blended, so any translation is dropped; 0
        /// returns the start rotation and 1 the target.
        /// </summary>
        public Matrix アニメ変形(Matrix 開始行列, Matrix 目標行列, float 補間距離)
        {
            Quaternion q = Quaternion.Slerp(Quaternion.CreateFromRotationMatrix( 開始行列), 
                                            Quaternion.CreateFromRotationMatrix( 目標行列), 
                                            補間距離);
            return Matrix.CreateFromQuaternion(q);
        }

        /// <summary>
        /// Sizes move linearly from the start snapshot toward the target, while the floor count is
        /// the target's floors times the factor, truncated, so 6 floors give 3 at 0.5 and 2 at 0.4.
        /// </summary>
        public void アニメ地形( float 補間距離, bool b階設定)
        {
            for (int i = 0; i < m_地形.ビル.Length;i++ )
            {
                m_地形.ビル[i].Initialize(graphics,
                                          b階設定,
                                          m_ani地形.ビル[i].m_上w  + ((m_xml地形.ビル[i].m_上w - m_ani地形.ビル[i].m_上w) * 補間距離),
                                          m_ani地形.ビル[i].m_上d  + ((m_xml地形.ビル[i].m_上d - m_ani地形.ビル[i].m_上d) * 補間距離),
                                          m_ani地形.ビル[i].m_下w  + ((m_xml地形.ビル[i].m_下w - m_ani地形.ビル[i].m_下w) * 補間距離),
                                          m_ani地形.ビル[i].m_下d  + ((m_xml地形.ビル[i].m_下d - m_ani地形.ビル[i].m_下d) * 補間距離),
                                          m_ani地形.ビル[i].m_h    + ((m_xml地形.ビル[i].m_h   - m_ani地形.ビル[i].m_h)    * 補間距離),
                                          (int)(m_xml地形.ビル[i].m_階数 * 補間距離) );

                Quaternion q = Quaternion.Slerp(Quaternion.CreateFromRotationMatrix(m_ani地形.ビル[i].単位行列),
                                                Quaternion.CreateFromRotationMatrix(m_xml地形.ビル[i].単位行列),
                                                補間距離);
                m_地形.ビル[i].単位行列 = Matrix.CreateFromQuaternion(q);
                // Each building is placed on the ground sphere along its blended Up axis.
                m_地形.ビル[i].pos   = m_地形.ビル[i].単位行列.Up * ex色球半径;
                m_地形.ビル[i].床pos設定();

                // At exactly 1 the target's textures, orientation and position are copied so the
                // result matches the file exactly.
                if ( 1f == 補間距離)
                {
                    m_地形.ビル[i].m_外壁テクスチャNo = m_xml地形.ビル[i].m_外壁テクスチャNo;
                    ビル外壁テクスチャ(i, m_地形.ビル[i].m_外壁テクスチャNo);

                    m_地形.ビル[i].m_床テクスチャNo = m_xml地形.ビル[i].m_床テクスチャNo;
                    ビル床テクスチャ(i, m_地形.ビル[i].m_床テクスチャNo);

                    m_地形.ビル[i].単位行列 = m_xml地形.ビル[i].単位行列;
                    m_地形.ビル[i].pos = m_xml地形.ビル[i].pos;
                    m_地形.ビル[i].床pos設定();
                }

            }


        }

        private void ゲームパッド_unit操作() {
            #region ゲームパッド_unit操作
            //--- モード切替
            if ((gpState.IsButtonDown(Buttons.Start) && 前gpState.IsButtonUp(Buttons.Start)) ||
                (keyState.IsKeyDown(gpSTART) && 前keyState.IsKeyUp(gpSTART))
               )
            {
                // START switches between flying and walking on a new press; vibration and its cue
                // are ticked every frame.
                unit操作_モード切替();
            }
            unit操作_パッド振動();

            #endregion

            //-- アナログスティック
            Vector2 v2RS = gpState.ThumbSticks.Right;
            if (keyState.IsKeyDown(gpRsUp))
            {
                v2RS.Y = fs;
            }
            if (keyState.IsKeyDown(gpRsDown))
            {
                v2RS.Y += -fs;
            }
            if (keyState.IsKeyDown(gpRsLeft))
            {
                v2RS.X = -fs;
            }
            if (keyState.IsKeyDown(gpRsRight))
            {
                v2RS.X += fs;
            }

            if (表示種別.ワールド表示 == m_表示種別)
            {
                // World view: the right stick orbits the world camera, clicking it resets the
                // camera, and the D-pad zooms by 1/32 per frame.
                カメラ_ワールド.RotateXYa(-ang * v2RS.Y, ang * v2RS.X, カメラ制限角90);

                if ((gpState.IsButtonDown(Buttons.RightStick) && 前gpState.IsButtonUp(Buttons.RightStick)) ||
                    (keyState.IsKeyDown(gpRs) && 前keyState.IsKeyUp(gpRs)))
                {
                    カメラ_ワールド.初期化();
                }

                if (gpState.IsButtonDown(Buttons.DPadUp) || keyState.IsKeyDown(gpDpadUp))
                {
                    カメラ_ワールド.len -= カメラ_ワールド.len / 32f;
                }
                else if (gpState.IsButtonDown(Buttons.DPadDown) || keyState.IsKeyDown(gpDpadDown))
                {
                    カメラ_ワールド.len += カメラ_ワールド.len / 32f;
                }
                view = カメラ_ワールド.view( Vector3.Zero);
                

            }
            else if (表示種別.ユニット表示 == m_表示種別) {
                #region ユニット表示
                // In the unit display, clicking the right stick restores the default unit camera
                // and X shows or hides the unit on a new press.
                if ((gpState.IsButtonDown(Buttons.RightStick) && 前gpState.IsButtonUp(Buttons.RightStick)) ||
                    (keyState.IsKeyDown(gpRs) && 前keyState.IsKeyUp(gpRs))
                   )
                {
                    カメラ初期化unit操作();
                }

                //XのみunitA表示切替
                if ( (gpState.IsButtonDown(Buttons.X) && 前gpState.IsButtonUp(Buttons.X))  ||
                     (keyState.IsKeyDown(gpX) && 前keyState.IsKeyUp(gpX))
                   )
                {
                    b_unitA表示 = (false == b_unitA表示);
                }
 
                
                // Manual zoom switches off the automatic camera distance until the camera is
                // reset.
                if (gpState.IsButtonDown(Buttons.DPadUp) || keyState.IsKeyDown(gpDpadUp))
                {
                    カメラ_ユニット.len -= カメラ_ユニット.len / 32f;
                    m_bカメラ距離調整 = false;
                }
                else if (gpState.IsButtonDown(Buttons.DPadDown) || keyState.IsKeyDown(gpDpadDown))
                {
                    カメラ_ユニット.len += カメラ_ユニット.len / 32f;
                    m_bカメラ距離調整 = false;
                }
                #endregion
            }

            if (モード種別.飛行モード == m_モード)
            {
                //体制ベース change view
                if (b上下リバース)
                {
                    カメラ_ユニット.RotateXYa_unit(ang * v2RS.Y, ang * v2RS.X, カメラ制限角80);
                }
                else
                {
                    カメラ_ユニット.RotateXYa_unit(-ang * v2RS.Y, ang * v2RS.X, カメラ制限角80);
                }
            
                //単位行列の蓄積はゲームループ加算するところで修正

                Vector2 v2 = gpState.ThumbSticks.Left;
                if (keyState.IsKeyDown(gpLsUp))
                {
                    v2.Y = fs;
                }
                if (keyState.IsKeyDown(gpLsDown))
                {
                    v2.Y += -fs;
                }
                if (keyState.IsKeyDown(gpLsLeft))
                {
                    v2.X = -fs;
                }
                if (keyState.IsKeyDown(gpLsRight))
                {
                    v2.X += fs;
                }


                //--unitA-----------------------------------------------------------
                unitA.RotateZ_Roll(unitA.angZ * v2.X);
                if (b上下リバース)
                {
                    unitA.RotateX_Pitch(unitA.angX * v2.Y);
                }
                else
                {
                    unitA.RotateX_Pitch(-unitA.angX * v2.Y);
                }

                // Left trigger yaws positive and right negative; keyboard keys override the
                // triggers.
                float yaw = 0f;
                yaw = gpState.Triggers.Left;
                yaw -= gpState.Triggers.Right;
                if (keyState.IsKeyDown(gpLT))
                {
                    yaw = fs;
                }
                if (keyState.IsKeyDown(gpRT))
                {
                    yaw -= fs;
                }

                unitA.RotateY_Yaw(unitA.angY * yaw);



                //--------------------------------------------------------------------
                if ((gpState.IsButtonDown(Buttons.LeftShoulder) && gpState.IsButtonDown(Buttons.RightShoulder)) ||
                    (keyState.IsKeyDown(gpLB) && keyState.IsKeyDown(gpRB))
                   )
                {
                    // Each frame both shoulders are held the unit moves further toward level
                    // attitude, by counter / 256, e.g. 0.25 of the remaining turn after 64 frames;
                    // the counter caps at 256, where the attitude snaps to level.
                    平行飛行カウンタ++;
                    if (256 < 平行飛行カウンタ)
                    {
                        平行飛行カウンタ = 256;
                    }
                    unitA.単位行列 = アニメ変形(unitA.単位行列, unitA.水平姿勢(), 平行飛行カウンタ / 256f);
                }
                else if (gpState.IsButtonDown(Buttons.LeftShoulder) || keyState.IsKeyDown(gpLB))
                {
                    unitA.減速();
                    表示速度設定();
                }
                else if (gpState.IsButtonDown(Buttons.RightShoulder) || keyState.IsKeyDown(gpRB))
                {
                    unitA.加速();
                    表示速度設定();
                }
                else {
                    // Releasing the shoulders resets the ramp, so a later hold starts gently
                    // again.
                    平行飛行カウンタ = 0;
                }
            
            
            
            }
            else if (表示種別.ユニット表示 == m_表示種別)
            {

                // A jumps while held: with RB alone the unit rises 3 per frame, with LB alone it
                // moves forward 2.6 and up 2.6, otherwise it rises 0.42.
                if (((gpState.IsButtonDown(Buttons.A) || keyState.IsKeyDown(gpA) )))
                {
                    m_bJump = true;
                    if ((gpState.IsButtonDown(Buttons.RightShoulder) && gpState.IsButtonUp(Buttons.LeftShoulder)) ||
                        (keyState.IsKeyDown(gpRB) && keyState.IsKeyUp(gpLB))
                       )
                    {
                        unitA.pos += unitA.単位行列.Up * (90f / 30f);
                    }
                    else if ((gpState.IsButtonDown(Buttons.LeftShoulder) && gpState.IsButtonUp(Buttons.RightShoulder)) ||
                             (keyState.IsKeyDown(gpLB) && keyState.IsKeyUp(gpRB))
                            )
                    {
                        unitA.直進_Q(2.6f);
                        unitA.pos += unitA.単位行列.Up * (78f / 30f);
                    }
                    else
                    {
                        unitA.pos += unitA.単位行列.Up * 0.42f;
                    }
                }
                // B pushes the unit 0.16 down along its own axis and counts as a jump, so the edge
                // check does not undo it.
                if ((gpState.IsButtonDown(Buttons.B) || keyState.IsKeyDown(gpB)))
                {
                    unitA.pos += unitA.単位行列.Down * 0.16f;
                    m_bJump = true;
                }
                // Y starts the 400-frame move to the opposite point, e.g. (0,1010,0) to
                // (0,-1010,0), ending upside down after a half turn about the unit's Right axis.
                if ( ((gpState.IsButtonDown(Buttons.Y) || keyState.IsKeyDown(gpY))) && m_アニメ種別 != アニメ種別.地中移動 )
                {
                    m_アニメ種別 = アニメ種別.地中移動;
                    mアニメ変形開始 = unitA.単位行列;
                    mアニメ変形終了 = mアニメ変形開始 * Matrix.CreateFromAxisAngle(mアニメ変形開始.Right, MathHelper.Pi);
                    アニメ開始pos = unitA.pos;
                    アニメ終了pos = -unitA.pos;
                    m_アニメカウンタ = 0;
                    m_アニメフレーム = 400;
                    m_bJump = true;
                }

                float Sti = -ang * gpState.Triggers.Left;
                Sti += ang * gpState.Triggers.Right;
                if (keyState.IsKeyDown(gpLT))
                {
                    Sti = -ang * fs;
                }
                if (keyState.IsKeyDown(gpRT))
                {
                    Sti += ang * fs;
                }
                if (true == b上下リバース)
                {
                    カメラ_ユニット.RotateXYa_unit(ang * v2RS.Y, Sti, カメラ制限角80);
                }
                else
                {
                    カメラ_ユニット.RotateXYa_unit(-ang * v2RS.Y, Sti, カメラ制限角80);
                }

                //--カメラの自動距離調整
                if (m_bカメラ距離調整)
                {
                    // Target distance comes from the size of the camera pitch; below 0.05 it is 10
                    // with the unit shown.
                    float カメラ補正値 = Math.Abs(カメラ_ユニット.angX);
                    float 基本カメラ距離調整 = 0f;

                    tmpST3 = " カメラ_ユニットabsAng:" + カメラ補正値.ToString("0.00");

                    if (0.05f > カメラ補正値)
                    {
                        基本カメラ距離調整 = 10f;
                        b_unitA表示 = true;
                    }
                    else
                    {
                        // && binds tighter than ||, so this means a building hit at distance 0, or
                        // the gap flag set.
                        if (-1 != レイチェックビルNo && 0f == レイチェックビルlen || true == bビル隙間判定)
                        {
                            if (0f < カメラ_ユニット.angX)
                            {
                                // Looking down over a building the distance shrinks as pitch
                                // grows, e.g. 0.2 gives 2.8 and hides the unit.
                                基本カメラ距離調整 = 0.56f / カメラ補正値; //-- ビルのレイ交点接近に対応して次第にプレーヤーを小さく表示
                            }
                            else
                            {
                                // Pitching the other way shortens the distance fast with a floor
                                // of 0.4, e.g. 0.1 gives 1.8 and 0.2 gives 0.4.
                                基本カメラ距離調整 = 10f - カメラ補正値 * 82f;
                                if (0.4f > 基本カメラ距離調整)
                                {
                                    基本カメラ距離調整 = 0.4f;
                                }
                            }
 
                            b_unitA表示 = false;
                        }
                        else
                        {
                            if (0f < カメラ_ユニット.angX)
                            {
                                // Away from buildings, pitch in this direction lengthens the
                                // distance slightly, e.g. 0.5 gives 12.
                                基本カメラ距離調整 = 10f + カメラ補正値 * 4f;
                                b_unitA表示 = true;
                            }
                            else
                            {
                                基本カメラ距離調整 = 10f - カメラ補正値 * 82f;
                                if (0.4f > 基本カメラ距離調整)
                                {
                                    基本カメラ距離調整 = 0.4f;
                                }
                                b_unitA表示 = false;
                            }
                        }
                    }
                    // The camera moves a tenth of the way each frame and snaps once within 0.4,
                    // e.g. from 10 toward 2.8 it goes to 9.28.
                    float 距離差 = 基本カメラ距離調整 - カメラ_ユニット.len;
                    if (0.4f > Math.Abs( 距離差 ))
                    {
                        カメラ_ユニット.len = 基本カメラ距離調整;
                    }
                    else
                    {
                        カメラ_ユニット.len += 距離差 / 10f;
                    }
                }
                Vector2 v2 = gpState.ThumbSticks.Left;
                if (keyState.IsKeyDown(gpLsUp))
                {
                    v2.Y = fs;
                }
                if (keyState.IsKeyDown(gpLsDown))
                {
                    v2.Y += -fs;
                }
                if (keyState.IsKeyDown(gpLsLeft))
                {
                    v2.X = -fs;
                }
                if (keyState.IsKeyDown(gpLsRight))
                {
                    v2.X += fs;
                }


 

                        // Pose saved before this frame's move, for the edge push-back in Update.
                        旧pos = unitA.pos;
                        旧単位行列 = unitA.単位行列;
                        旧使用配列判定ビルNo = 使用配列判定ビルNo;


                        // The _Q moves are used while no building is registered, the plain moves
                        // while the unit stands on one.
                        unitA.RotateY_Yaw(-unitA.angX * v2RS.X);
                        if (-1 == 使用配列判定ビルNo)
                        {

                            unitA.直進_Q(v2.Y * 0.7f);//-- yに値返しだから
                            unitA.横移動_Q(v2.X * 0.5f);
                        }
                        else
                        {
                            unitA.直進(v2.Y * 0.7f);
                            unitA.横移動(v2.X * 0.5f);
                        
                        }
                    // Display-only tilt: a full stick gives 0.2 radians about the unit's forward,
                    // up or left axis.
                    m_m操作 = Matrix.CreateFromAxisAngle(unitA.単位行列.Forward, (-0.2f * v2.X) );
                    m_m操作 *= Matrix.CreateFromAxisAngle(unitA.単位行列.Up, (-0.2f * v2RS.X));
                    m_m操作 *= Matrix.CreateFromAxisAngle(unitA.単位行列.Left, (0.2f * v2.Y) );
                    //歩行はコントロールが直接反映


                
            
            }

        }

        /// <summary>
        /// Each frame with vibration left, the pad vibrates and the selected cue is played again,
        /// so a 6-frame landing plays its cue 6 times; vibration stops on the frame the count
        /// reaches zero.
        /// </summary>
        private void unit操作_パッド振動()
        {
            // コントローラを振動させる
            if (振動回数 > 0)
            {
                GamePad.SetVibration(PlayerIndex.One, 振動, 振動);
                振動回数--;
                if (m_bSoundUse)
                {
                    switch (m_サウンド種別)
                    {
                        case サウンド種別.none:
                            break;
                        case サウンド種別.着地: 
                            soundBank.PlayCue("cursor3");
                            break;
                        case サウンド種別.変形: 
                            soundBank.PlayCue("pi");
                            break;
                        case サウンド種別.端: 
                            soundBank.PlayCue("tenteki");
                            break;
                        case サウンド種別.地形ロード:
                            soundBank.PlayCue("decide13");
                            break;
                        default:
                            break;
                    }
                }

                if (振動回数 == 0)
                {
                    GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                }

            }
        }

        /// <summary>
        /// Toggles the mode and gives 8 frames of vibration with the transform cue; flying loads
        /// the flight model and resets speed, while walking loads the ground model and starts a
        /// 45-frame turn to level attitude.
        /// </summary>
        private void unit操作_モード切替() {
            if (モード種別.飛行モード == m_モード)
            {
                m_モード = モード種別.歩行モード;
            }
            else
            {
                m_モード = モード種別.飛行モード;
            }

            振動 = 0.3f;
            振動回数 = 8;
            m_サウンド種別 = サウンド種別.変形;
            if (モード種別.飛行モード == m_モード)
            {
                unitA.Initialize(content, ContentPath + "unitA_a2");
                unitA.速度初期化();
                表示速度設定();

            }
            else
            {
                unitA.Initialize(content, ContentPath + "unitA_g2");
                mアニメ変形開始 = unitA.単位行列;
                mアニメ変形終了 = unitA.水平姿勢();
                m_アニメ種別 = アニメ種別.変形;
                m_アニメカウンタ = 0;
                m_アニメフレーム = 45;
            }
        }

        public void 地形レイチェック()
        {
            float? レイ距離 = null;

            // The ray starts at the unit and points toward the origin.
            Vector3 v地球の中心 = unitA.pos;
            v地球の中心.Normalize();
            Ray ray = new Ray(unitA.pos, -v地球の中心);

            minRay = float.MaxValue;
            レイ距離 = ex色球.BoundingSphereレイ判定(ray);
            float 球高度;
            // The ground sphere hit sets the first minRay; with no hit minRay stays at
            // float.MaxValue.
            if (!(null == レイ距離))
            {
                minRay = (float)レイ距離;
                球高度 = (float)レイ距離;
                tmpST = " 球高度:" + 球高度.ToString("F2");
            }
            float 高度 = unitA.pos.Length() - ex色球半径;

            レイチェックビルNo = -1;
            float rayビルlen = minRay;
            // Takes the first building in array order whose wall hit is closer than the ground,
            // not the nearest of all buildings.
            for (int i = 0; i < m_地形.ビル.Length; i++)
            {
                レイ距離 = m_地形.ビル[i].外壁.レイ判定(ray);
                if (!(null == レイ距離))
                {
                    if (rayビルlen > レイ距離)
                    {
                        rayビルlen = (float)レイ距離;
                        レイチェックビルNo = i;
                        レイチェックビルlen = rayビルlen;
                        break;
                    }
                }
            }
            // A building is registered only when the unit is at least 3 above the ground and the
            // last building hit is within 1.
            if (3f > 高度 || 1f < レイチェックビルlen)
            {
                使用配列判定ビルNo = -1;
            }
            else
            {
                使用配列判定ビルNo = レイチェックビルNo;
            }



            //-- ビル屋上配列登録判定
            bビル隙間判定 = false;
            // Near the ground with nothing below, a ray pointing away from the origin is tested
            // against buildings at least 75 wide (maxWD); any hit sets the gap flag.
            if (3f > 高度)
            {
                if (-1 == レイチェックビルNo)
                {
                    //-- 中心向きにレイ
                    Ray rayG = new Ray(unitA.pos, v地球の中心);
                    for (int i = 0; i < m_地形.ビル.Length; i++)
                    {
                        if (75f > m_地形.ビル[i].maxWD)
                        {
                            continue;
                        }
                        レイ距離 = m_地形.ビル[i].外壁.レイ判定(rayG);
                        if (!(null == レイ距離))
                        {
                            // 高さの有無にかかわらず
                            bビル隙間判定 = true;
                            break;
                        }
                    }
                }
            }
            //-- ビルの屋上設定などの設定
            if ( 前回使用配列判定ビルNo != 使用配列判定ビルNo )
            {
                if (-1 != 使用配列判定ビルNo)
                {
                    unitA.単位行列 = unitA.水平姿勢_ビル(m_地形.ビル[使用配列判定ビルNo].pos);
                }
                else
                {
                    unitA.単位行列 = unitA.水平姿勢();
                }
            }
            前回使用配列判定ビルNo = 使用配列判定ビルNo;
            //-----------------------------


            //--  下方向レイチェック
            if (-1 != レイチェックビルNo)
            {
                // Floors are tested from the top one downward along the unit's Down axis; minRay
                // keeps each closer hit, and the scan stops at the first hit that is not closer.
                int y床階数 = m_地形.ビル[レイチェックビルNo].床.階 - 1;
                Ray ray床 = new Ray(unitA.pos, unitA.単位行列.Down);
                for (int k = y床階数; k >= 0; k--)
                {
                    レイ距離 = m_地形.ビル[レイチェックビルNo].床.cubeSレイ判定(ray床, k);
                    if (!(null == レイ距離))
                    {
                        if (minRay > レイ距離)
                        {
                            minRay = (float)レイ距離;
                        }
                        else
                        {
                            //-- minRay確定
                            break;
                        }
                    }
                }
            }
            
        }

        public void 地形すい台チェック()
        {
            // Combines the current view with projB, whose far plane is 1000, and stores for each
            // building whether its wall lies inside that frustum.
            Matrix m = Matrix.Multiply(view, projB);
            for (int i = 0; i < m_地形.ビル.Length; i++)
            {
                m_地形.bビル表示[i] = m_地形.ビル[i].外壁.すい台判定(m);
            }
        }

        /// <summary>
        /// Builds the unit or edit view and positions the unit's marker spheres, the unitS marker
        /// and the grid; all of it runs only in the unit display.
        /// </summary>
        private void Update_Unit表示() {
            if (表示種別.ユニット表示 == m_表示種別) {
                if (false == bビル編集)
                {
                    DrawUnit表示();
                }
                else
                {
                    Drawビル表示();
                }
            

            //--------------------------------------
            //--unitS1消滅対応
            Vector3 v = unitB.pos - unitA.pos;
            v.Normalize();
            v *= 半径unit球;
            v += unitA.pos;
            this.unit球.pos = unitA.pos;
            this.unit球.単位行列 = unitA.単位行列;//--方位なし

            方位球.pos  = unitA.pos;

            // M43 is the marker point's projected z, which with this projection is close to its
            // depth in front of the camera; depth beyond the camera's distance to the unit puts
            // the point behind the unit, which selects unitS2.
            Matrix Proj = Matrix.CreateTranslation(v) * view * proj;
            if (0f > カメラ_ユニット.len - Proj.M43) {
                b_unitS表示判定 = true;
                unitS2.pos = v;
                unitS2.単位行列 = unitB.単位行列;
            }
            else {
                b_unitS表示判定 = false;
                unitS1.pos = v;
                unitS1.単位行列 = unitB.単位行列;
            }
            //--------------------------------------

            Vector3 グリッド差 = グリッドpos - unitA.pos;
            if (グリッド差.X > グリッド間隔2)
            {
                グリッドpos.X -= グリッド間隔;
            }
            else if (グリッド差.X < -グリッド間隔2)
            {
                グリッドpos.X += グリッド間隔;
            }
            if (グリッド差.Y > グリッド間隔2)
            {
                グリッドpos.Y -= グリッド間隔;
            }
            else if (グリッド差.Y < -グリッド間隔2)
            {
                グリッドpos.Y += グリッド間隔;
            }
            if (グリッド差.Z > グリッド間隔2)
            {
                グリッドpos.Z -= グリッド間隔;
            }
            else if (グリッド差.Z < -グリッド間隔2)
            {
                グリッドpos.Z += グリッド間隔;
            }

            unitBall.pos = unitA.pos;
            unitBall.単位行列 = unitA.単位行列;
        }
            #endregion




        }
    }
}

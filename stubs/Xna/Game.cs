// Stand-in for XNA Framework 2.0: the game loop (Game, GameTime, GameWindow, services, GraphicsDeviceManager).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using XInput = Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; }
        public TimeSpan ElapsedGameTime { get; }
    }

    public class GameWindow
    {
        public bool AllowUserResizing { get; set; }
        public event EventHandler ClientSizeChanged;

        internal void OnClientSizeChanged() => ClientSizeChanged?.Invoke(this, EventArgs.Empty);
    }

    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>
        /// A second service of the same type replaces the first here, unlike XNA, which throws an
        /// ArgumentException.
        /// </summary>
        public void AddService(Type type, object provider) => services[type] = provider;

        public object GetService(Type type)
        {
            services.TryGetValue(type, out object provider);
            return provider;
        }
    }

    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            // This registers only IGraphicsDeviceService, while XNA's manager also registers
            // itself as IGraphicsDeviceManager.
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
        }

        public GraphicsDevice GraphicsDevice => game.Device;
    }

    public class Game : IDisposable
    {
        static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        internal GraphicsDevice Device;
        int frames;
        bool exitRequested, shutDown;

        public GameWindow Window { get; } = new GameWindow();
        public GameServiceContainer Services { get; } = new GameServiceContainer();
        public bool IsMouseVisible { get; set; }
        /// <summary>
        /// Nothing reads this: every Update gets exactly 1/60 s, unlike XNA, where false gives one
        /// Update per frame with the real elapsed time.
        /// </summary>
        public bool IsFixedTimeStep { get; set; } = true;

        public void Run()
        {
            StartUp();
            var clock = Stopwatch.StartNew();
            long due = 0;
            bool busy = false;
            using (var form = new GameForm(this))
            using (var timer = new Timer { Interval = 1 })
            {
                timer.Tick += (s, e) =>
                {
                    // A frame is due every 1/60 s of the clock. A late timer runs the missed frames, up to 4; a longer
                    // stall (a dialog shown from Update) is dropped. busy keeps such a dialog from re-entering the frame.
                    if (busy) return;
                    busy = true;
                    bool running = true;
                    for (int i = 0; running && i < 4 && clock.Elapsed.Ticks >= due; i++, due += FrameTime.Ticks)
                    {
                        form.ReleaseMouseButtons();
                        running = Tick();
                    }
                    due = Math.Max(due, clock.Elapsed.Ticks - FrameTime.Ticks);
                    busy = false;
                    if (running) form.Invalidate();
                    else { timer.Stop(); form.Close(); }
                };
                timer.Start();
                Application.Run(form);
            }
            if (!shutDown) ShutDown();
        }

        public void Exit() => exitRequested = true;

        /// <summary>
        /// This frees only the back buffer bitmap, unlike XNA, where disposing the game also
        /// disposes its graphics device.
        /// </summary>
        public void Dispose() => Device?.BackBuffer.Dispose();

        internal void StartUp()
        {
            Device = new GraphicsDevice(800, 600);
            Initialize();
        }

        internal bool Tick()
        {
            if (shutDown) return false;
            frames++;
            var time = new GameTime(TimeSpan.FromTicks(FrameTime.Ticks * frames), FrameTime);
            Update(time);
            // Draw follows every Update, even for frames the loop runs to catch up, whereas XNA
            // runs the missed Updates and then a single Draw.
            Draw(time);
            if (!exitRequested) return true;
            ShutDown();
            return false;
        }

        void ShutDown()
        {
            shutDown = true;
            UnloadContent();
        }

        internal void Resize(int width, int height)
        {
            Device.Resize(width, height);
            Window.OnClientSizeChanged();
        }

        protected virtual void Initialize() => LoadContent();
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        [Obsolete("Use LoadContent.")]
        protected virtual void LoadGraphicsContent(bool loadAllContent) { }

        [Obsolete("Use UnloadContent.")]
        protected virtual void UnloadGraphicsContent(bool unloadAllContent) { }
    }

    // The window: shows the back buffer and feeds Keyboard and Mouse from its events.
    sealed class GameForm : Form
    {
        readonly Game game;

        internal GameForm(Game game)
        {
            this.game = game;
            Text = game.GetType().Assembly.GetName().Name;
            DoubleBuffered = true;
            ClientSize = new Size(game.Device.Viewport.Width, game.Device.Viewport.Height);
            FormBorderStyle = game.Window.AllowUserResizing ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            MaximizeBox = game.Window.AllowUserResizing;
            if (!game.IsMouseVisible) Cursor.Hide();
        }

        protected override void OnPaint(PaintEventArgs e) => e.Graphics.DrawImageUnscaled(game.Device.BackBuffer, 0, 0);

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // A minimised window has no client area; the back buffer keeps its size then.
            int width = ClientSize.Width, height = ClientSize.Height;
            if (width > 0 && height > 0 && (width != game.Device.Viewport.Width || height != game.Device.Viewport.Height))
                game.Resize(width, height);
        }

        // Every key, Tab and the arrows too, goes to OnKeyDown instead of moving the focus.
        protected override bool IsInputKey(Keys keyData) => true;

        protected override void OnKeyDown(KeyEventArgs e) => XInput.Keyboard.Press(e.KeyCode, true);
        protected override void OnKeyUp(KeyEventArgs e) => XInput.Keyboard.Press(e.KeyCode, false);

        protected override void OnMouseMove(MouseEventArgs e) => MouseButton(e, MouseButtons.None, false);
        protected override void OnMouseDown(MouseEventArgs e) => MouseButton(e, e.Button, true);
        protected override void OnMouseUp(MouseEventArgs e) => MouseButton(e, e.Button, false);

        static void MouseButton(MouseEventArgs e, MouseButtons button, bool down)
        {
            var state = XInput.Mouse.GetState();
            bool left = state.LeftButton == XInput.ButtonState.Pressed, right = state.RightButton == XInput.ButtonState.Pressed;
            if (button == MouseButtons.Left) left = down;
            if (button == MouseButtons.Right) right = down;
            XInput.Mouse.SetState(e.X, e.Y, left, right);
        }

        // A button released over another window (a dialog shown from Update) sends no event here, and under Mono
        // the form is not deactivated by a modal dialog: a button that WinForms no longer holds is let go.
        internal void ReleaseMouseButtons()
        {
            var state = XInput.Mouse.GetState();
            bool left = (Control.MouseButtons & MouseButtons.Left) != 0, right = (Control.MouseButtons & MouseButtons.Right) != 0;
            XInput.Mouse.SetState(state.X, state.Y, left && state.LeftButton == XInput.ButtonState.Pressed, right && state.RightButton == XInput.ButtonState.Pressed);
        }

        // Key and button releases made while another window has the focus never arrive here.
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            XInput.Keyboard.SetState();
            var state = XInput.Mouse.GetState();
            XInput.Mouse.SetState(state.X, state.Y, false, false);
        }
    }
}

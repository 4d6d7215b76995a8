// Stand-in for XNA Framework 2.0: keyboard and mouse fed by the game window, and a gamepad that is not there.
using System;
using System.Collections.Generic;
using System.Linq;
using WF = System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    // The values are the Windows virtual key codes.
    public enum Keys
    {
        Tab = 9, Escape = 27, Space = 32, Insert = 45,
        Left = 37, Up = 38, Right = 39, Down = 40,
        A = 65, C = 67, D = 68, G = 71, Q = 81, S = 83, W = 87, X = 88, Z = 90,
        NumPad1 = 97, NumPad2 = 98, NumPad3 = 99, NumPad4 = 100, NumPad5 = 101, NumPad6 = 102, NumPad8 = 104,
        LeftShift = 160, LeftControl = 162,
    }

    public struct KeyboardState
    {
        readonly Keys[] down; // null in the empty state

        internal KeyboardState(Keys[] down) => this.down = down;

        public bool IsKeyDown(Keys key) => down != null && Array.IndexOf(down, key) >= 0;
        public bool IsKeyUp(Keys key) => !IsKeyDown(key);
    }

    public static class Keyboard
    {
        static readonly HashSet<Keys> down = new HashSet<Keys>();

        public static KeyboardState GetState() => new KeyboardState(down.ToArray());

        internal static void SetState(params Keys[] keys)
        {
            down.Clear();
            down.UnionWith(keys);
        }

        // From the window's key events; WinForms names both Ctrl keys ControlKey and both Shift keys ShiftKey.
        internal static void Press(WF.Keys code, bool isDown)
        {
            var key = code == WF.Keys.ControlKey ? Keys.LeftControl : code == WF.Keys.ShiftKey ? Keys.LeftShift : (Keys)code;
            if (isDown) down.Add(key);
            else down.Remove(key);
        }
    }

    public struct MouseState
    {
        internal MouseState(int x, int y, ButtonState leftButton, ButtonState rightButton)
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
            RightButton = rightButton;
        }

        public int X { get; }
        public int Y { get; }
        public ButtonState LeftButton { get; }
        public ButtonState RightButton { get; }
    }

    public static class Mouse
    {
        static MouseState state;

        /// <summary>
        /// This gives what the window's mouse events last recorded, not a fresh read of the cursor
        /// as XNA does.
        /// </summary>
        public static MouseState GetState() => state;

        internal static void SetState(int x, int y, bool left, bool right) =>
            state = new MouseState(x, y, left ? ButtonState.Pressed : ButtonState.Released, right ? ButtonState.Pressed : ButtonState.Released);
    }

    public enum Buttons
    {
        DPadUp, DPadDown, DPadLeft, DPadRight, Start, Back, RightStick, LeftShoulder, RightShoulder, A, B, X, Y,
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; }
        public Vector2 Right { get; }
    }

    public struct GamePadTriggers
    {
        public float Left { get; }
        public float Right { get; }
    }

    // Always neutral: sticks centred, triggers released, no button down.
    public struct GamePadState
    {
        public GamePadThumbSticks ThumbSticks { get; }
        public GamePadTriggers Triggers { get; }

        public bool IsButtonDown(Buttons button) => false;
        public bool IsButtonUp(Buttons button) => true;
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) => new GamePadState();

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) { }
    }
}

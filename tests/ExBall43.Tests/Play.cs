using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using torbelix;
using Xunit;

// Keyboard and mouse are one device for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExBall43.Tests
{
    /// <summary>
    /// Plays Game1 as a player would: start-up, held keys, clicks and frames through the
    /// stand-in's own loop, and reads the game's state back.
    /// </summary>
    static class Play
    {
        public static string ConfigFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ExBall43.config"); }
        }

        /// <summary>A first start, with no settings file.</summary>
        public static Game1 Start()
        {
            File.Delete(ConfigFile);
            return Resume();
        }

        /// <summary>A start that reads the settings file, if there is one.</summary>
        public static Game1 Resume()
        {
            Keyboard.SetState();
            Mouse.SetState(400, 300, false, false);
            Game1 game = new Game1();
            game.StartUp();
            return game;
        }

        /// <summary>Holds the keys for n frames, then lets them go.</summary>
        public static void Frames(this Game1 game, int n, params Keys[] keys)
        {
            Keyboard.SetState(keys);
            for (int i = 0; i < n; i++)
            {
                game.Tick();
            }
            Keyboard.SetState();
        }

        /// <summary>Presses the keys for one frame and lets them go for one.</summary>
        public static void Press(this Game1 game, params Keys[] keys)
        {
            game.Frames(1, keys);
            game.Frames(1);
        }

        public static void Click(this Game1 game, int x, int y)
        {
            Mouse.SetState(x, y, true, false);
            game.Tick();
            Mouse.SetState(x, y, false, false);
            game.Tick();
        }

        public static T Get<T>(this object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                {
                    return (T)f.GetValue(o);
                }
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static 基本Model UnitA(this Game1 game)
        {
            return game.Get<基本Model>("unitA");
        }

        public static float Height(this 基本Model model)
        {
            return model.pos.Length() - 1000f;
        }

        /// <summary>The strings the last frame drew.</summary>
        public static List<string> Screen(this Game1 game)
        {
            return game.Get<GraphicsDeviceManager>("graphics").GraphicsDevice.DrawnStrings;
        }

        public static List<string> Cues(this Game1 game)
        {
            return game.Get<SoundBank>("soundBank").PlayedCues;
        }

        /// <summary>
        /// Clicks the screen point of the building nearest to unit A, a third of the way up, and
        /// returns its number.
        /// </summary>
        public static int SelectNearestBuilding(this Game1 game)
        {
            ビル[] buildings = game.m_地形.ビル;
            int n = 0;
            for (int i = 1; i < buildings.Length; i++)
            {
                if (Vector3.Distance(buildings[i].pos, game.UnitA().pos) < Vector3.Distance(buildings[n].pos, game.UnitA().pos))
                {
                    n = i;
                }
            }
            Vector3 p = buildings[n].pos + buildings[n].単位行列.Up * (buildings[n].m_h / 3f);
            Matrix m = game.Get<Matrix>("view") * game.Get<Matrix>("proj");
            float x = p.X * m.M11 + p.Y * m.M21 + p.Z * m.M31 + m.M41;
            float y = p.X * m.M12 + p.Y * m.M22 + p.Z * m.M32 + m.M42;
            float w = p.X * m.M14 + p.Y * m.M24 + p.Z * m.M34 + m.M44;
            game.Click((int)((x / w + 1f) * 400f), (int)((1f - y / w) * 300f));
            return n;
        }
    }
}

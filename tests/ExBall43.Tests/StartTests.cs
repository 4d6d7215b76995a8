/*
 * Checks start-up and the settings file: the starting building layout, unit A's fall and landing,
 * saving on Esc and reading at the next start, and falling back to defaults when the file can't be
 * read. Start deletes the file and Resume keeps it, so the saving test's first game writes what
 * its two later games read.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using torbelix;
using Xunit;

namespace ExBall43.Tests
{
    public class StartTests
    {
        [Fact]
        public void BuildingsStandOnThePlanetAndUnitALands()
        {
            using (Game1 game = Play.Start())
            {
                ビル[] buildings = game.m_地形.ビル;
                Assert.Equal(64, buildings.Length);
                foreach (ビル b in buildings)
                {
                    Assert.InRange(b.pos.Length(), 998.9f, 999.1f);
                }
                for (int block = 0; block < 4; block++)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // The buildings form four blocks of 16, each a 4 by 4 grid; with j
                            // below 3, t and t+1 are row neighbours, and the second check pairs
                            // the same column in adjacent rows. For example, block 1, i 2, j 0
                            // gives the pairs 24–25 and 18–22, each about 64 apart.
                            int t = block * 16 + i * 4 + j;
                            Assert.InRange(Vector3.Distance(buildings[t].pos, buildings[t + 1].pos), 62f, 66f);
                            Assert.InRange(Vector3.Distance(buildings[block * 16 + j * 4 + i].pos, buildings[block * 16 + j * 4 + 4 + i].pos), 62f, 66f);
                        }
                    }
                }

                // Height counts from radius 1000, so the unit starts 200 to 230 up, rests near 0.5
                // after 400 frames, and is unchanged to three decimals 100 frames later.
                Assert.InRange(game.UnitA().Height(), 200f, 230f);
                game.Frames(400);
                float landed = game.UnitA().Height();
                Assert.InRange(landed, 0.4f, 0.6f);
                game.Frames(100);
                Assert.Equal(landed, game.UnitA().Height(), 3);
            }
        }

        [Fact]
        public void EscWritesTheSettingsAndTheNextStartReadsThem()
        {
            int n;
            float h;
            using (Game1 game = Play.Start())
            {
                game.Frames(400);
                n = game.SelectNearestBuilding();
                game.Press(Keys.Left);
                h = game.m_地形.ビル[n].m_h;
                game.ボリューム設定(0.7f);
                game.b上下リバース = false;

                Keyboard.SetState(Keys.Escape);
                // Tick returns false on the Esc frame, and the settings file exists once it has.
                Assert.False(game.Tick());
                Keyboard.SetState();
            }
            Assert.True(File.Exists(Play.ConfigFile));

            using (Game1 game = Play.Resume())
            {
                Assert.Equal(h, game.m_地形.ビル[n].m_h);
                Assert.Equal(0.7f, game.musicVolume);
                Assert.False(game.b上下リバース);
            }

            // Without its sound files the game still reads the saved layout.
            string audio = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Content", "Audio");
            // Restoring the folder in finally keeps a failed assertion from leaving later tests
            // without sound files.
            Directory.Move(audio, audio + ".off");
            try
            {
                using (Game1 game = Play.Resume())
                {
                    Assert.Equal(h, game.m_地形.ビル[n].m_h);
                }
            }
            finally
            {
                Directory.Move(audio + ".off", audio);
            }
        }

        [Fact]
        public void AnUnreadableSettingsFileLeavesTheStartingLayout()
        {
            File.WriteAllText(Play.ConfigFile, "not a terrain");
            using (Game1 game = Play.Resume())
            {
                Assert.Equal(4f, game.m_地形.ビル[0].m_h);
                Assert.Equal(0.4f, game.musicVolume);
            }
            File.Delete(Play.ConfigFile);
        }
    }
}

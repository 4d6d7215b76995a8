/*
 * Checks the two camera views and flight mode by holding keys for runs of frames and reading the
 * game's private fields by reflection. Tab toggles between unit and world views, Up, NumPad8 and
 * NumPad5 act on the world camera, and Insert toggles between flight and walking.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using torbelix;
using Xunit;

namespace ExBall43.Tests
{
    public class ViewAndFlightTests
    {
        [Fact]
        public void TabSwitchesToTheWorldViewWhereUpZoomsAndNumPad5Resets()
        {
            using (Game1 game = Play.Start())
            {
                // The later reads go through this one instance, so they rely on the game changing
                // its fields in place.
                object camera = game.Get<object>("カメラ_ワールド");
                game.Press(Keys.Tab);
                Assert.Equal("ワールド表示", game.Get<object>("m_表示種別").ToString());
                game.Frames(10, Keys.Up);
                Assert.True(camera.Get<float>("len") < 2500f);
                game.Frames(10, Keys.NumPad8);
                Assert.NotEqual(0f, camera.Get<float>("angX"));
                game.Press(Keys.NumPad5);
                Assert.Equal(3000f, camera.Get<float>("len"));
                Assert.Equal(0f, camera.Get<float>("angX"));
                game.Press(Keys.Tab);
                Assert.Equal("ユニット表示", game.Get<object>("m_表示種別").ToString());
            }
        }

        [Fact]
        public void TheUnitCameraStaysBehindAndAboveUnitA()
        {
            using (Game1 game = Play.Start())
            {
                基本Model unit = game.UnitA();
                for (int i = 0; i < 30; i++)
                {
                    // After each of 30 ten-frame runs of W and NumPad6, the vector to the camera
                    // must point more than 5 against the unit's Backward axis and more than 1
                    // along its Up axis.
                    game.Frames(10, Keys.W, Keys.NumPad6);
                    Vector3 toCamera = game.Get<Vector3>("カメラ座標") - unit.pos;
                    Assert.True(Vector3.Dot(toCamera, unit.単位行列.Backward) < -5f);
                    Assert.True(Vector3.Dot(toCamera, unit.単位行列.Up) > 1f);
                }
            }
        }

        [Fact]
        public void FlightShowsSpeedAndAltitudeAndWalkingLevelsTheUnit()
        {
            using (Game1 game = Play.Start())
            {
                基本Model unit = game.UnitA();
                game.Press(Keys.Insert);
                Assert.Equal("飛行モード", game.Get<object>("m_モード").ToString());
                Assert.Contains("◆◇◇◇◇◇◇◇", game.Screen());

                game.Frames(30, Keys.X);
                string bar = game.Screen().First(s => s.StartsWith("◆"));
                Assert.True(bar.Count(c => c == '◆') >= 4);

                // The climb outlasts the keys: 30 idle frames later the unit is over 10 higher,
                // and the altitude text tracks it with no decimals.
                game.Frames(60, Keys.S);
                float height = unit.Height();
                Assert.Contains("高度: " + height.ToString("F0"), game.Screen());
                game.Frames(30);
                Assert.True(unit.Height() > height + 10f);
                Assert.Contains("高度: " + unit.Height().ToString("F0"), game.Screen());

                game.Press(Keys.Insert);
                Assert.Equal("歩行モード", game.Get<object>("m_モード").ToString());
                Assert.Contains("pi", game.Cues());
                game.Frames(45);
                // A dot product above 0.999 puts the unit's Up within about 2.6 degrees of the
                // outward radius.
                Assert.True(Vector3.Dot(unit.単位行列.Up, Vector3.Normalize(unit.pos)) > 0.999f);
            }
        }
    }
}

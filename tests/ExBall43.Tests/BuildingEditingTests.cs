/*
 * Checks building editing after unit A has landed: a click selects the building nearest to it,
 * then key presses raise and lower the floors, step the wall texture and move the building, with
 * each change read back from its fields and from the strings the last frame drew.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using torbelix;
using Xunit;

namespace ExBall43.Tests
{
    public class BuildingEditingTests
    {
        [Fact]
        public void ClickSelectsABuildingThatThenGrowsMovesAndWarnsOfOverlap()
        {
            using (Game1 game = Play.Start())
            {
                game.Frames(400);
                int n = game.SelectNearestBuilding();
                ビル b = game.m_地形.ビル[n];
                // ToString("###") drops leading zeros and PadLeft(3) right-aligns, so building 5
                // is expected as "  5" after the label.
                Assert.Contains("選択ビル:" + n.ToString("###").PadLeft(3), game.Screen());

                float h = b.m_h;
                int floors = b.m_階数;
                game.Press(Keys.Left);
                // A Left press adds one floor and 4 to the height.
                Assert.Equal(h + 4f, b.m_h);
                Assert.Equal(floors + 1, b.m_階数);
                game.Press(Keys.Right);
                Assert.Equal(floors, b.m_階数);

                // Wall textures run 1 to 8 and wrap: the starting 7 goes to 8, then 1.
                game.Press(Keys.C);
                game.Press(Keys.C);
                Assert.Equal(1, b.m_外壁テクスチャNo);

                // W moves it toward its neighbour, 64 away: the 56 wide buildings then overlap.
                Assert.DoesNotContain("ビルが重なっています。", game.Screen());
                Vector3 p = b.pos;
                game.Frames(30, Keys.W);
                Assert.True(Vector3.Distance(p, b.pos) > 10f);
                Assert.InRange(b.pos.Length(), 998.9f, 999.1f);
                Assert.Contains("ビルが重なっています。", game.Screen());

                game.Press(Keys.LeftControl);
                Assert.False(game.Get<bool>("bビル編集"));
            }
        }
    }
}

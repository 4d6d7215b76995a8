/*
 * Checks walking, roof edges, jumping and tunnelling for unit A after Landed has started a fresh
 * game and run 400 frames. Positions are judged from the planet centre: Height is distance minus
 * 1000, and the outward direction is the normalised position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using torbelix;
using Xunit;

namespace ExBall43.Tests
{
    public class WalkingTests
    {
        static Game1 Landed()
        {
            Game1 game = Play.Start();
            game.Frames(400);
            return game;
        }

        [Fact]
        public void WalksOverTheGroundAndSidestepsBothWays()
        {
            using (Game1 game = Landed())
            {
                基本Model unit = game.UnitA();
                Vector3 start = unit.pos;
                float height = unit.Height();
                game.Frames(60, Keys.W);
                // 60 frames of W cover 25 to 35, about half a unit a frame, with the height
                // unchanged to one decimal.
                Assert.InRange(Vector3.Distance(start, unit.pos), 25f, 35f);
                Assert.Equal(height, unit.Height(), 1);

                Vector3 p = unit.pos;
                game.Frames(30, Keys.A);
                Vector3 left = unit.pos - p;
                p = unit.pos;
                game.Frames(30, Keys.D);
                Vector3 right = unit.pos - p;
                Assert.True(left.Length() > 10f && right.Length() > 10f);
                // A negative dot product is enough: the two sidesteps need only point in opposing
                // directions.
                Assert.True(Vector3.Dot(left, right) < 0f);
            }
        }

        [Fact]
        public void StepsBackAtTheEdgeOfARoof()
        {
            using (Game1 game = Landed())
            {
                ビル b = game.m_地形.ビル[5];
                Vector3 up = Vector3.Normalize(b.pos);
                // The unit rests 0.7 above the roof; dropped from 1 higher, it must settle within
                // 0.5 of that point.
                Vector3 roof = b.pos + up * (b.m_h + 0.7f);
                基本Model unit = game.UnitA();
                unit.pos = roof + up;
                game.Frames(60);
                Assert.True(Vector3.Distance(roof, unit.pos) < 0.5f);

                // At the walking rate above, 120 frames would cover about 60, past a 56 wide roof,
                // yet the unit must stay within 6 of its start at roof level.
                game.Frames(120, Keys.W);
                Assert.True(Vector3.Distance(roof, unit.pos) < 6f);
                Assert.Equal(b.m_h + 0.7f, Vector3.Dot(unit.pos - b.pos, up), 1);
                Assert.Contains("tenteki", game.Cues());
            }
        }

        [Fact]
        public void JumpsHighFallsAndLands()
        {
            using (Game1 game = Landed())
            {
                game.Frames(10, Keys.Space, Keys.X);
                Assert.True(game.UnitA().Height() > 25f);
                game.Frames(200);
                Assert.InRange(game.UnitA().Height(), 0.4f, 0.6f);
                Assert.Contains("cursor3", game.Cues());

                // A jump that falls for 40 frames and ends in the resting band plays the landing
                // cue too.
                基本Model unit = game.UnitA();
                game.Cues().Clear();
                // The lift is measured against minRay, and clearing the cues first means cursor3
                // must come from this jump.
                unit.pos += Vector3.Normalize(unit.pos) * (8.3f - game.Get<float>("minRay"));
                game.Frames(1, Keys.Space);
                game.Frames(60);
                Assert.Contains("cursor3", game.Cues());
            }
        }

        [Fact]
        public void TunnelsToTheOppositePointIn400Frames()
        {
            using (Game1 game = Landed())
            {
                基本Model unit = game.UnitA();
                Vector3 start = unit.pos;
                game.Frames(1, Keys.G);
                game.Frames(200);
                Assert.True(unit.pos.Length() < 600f);
                game.Frames(201);
                // At 200 frames the unit is deep inside the planet; at 401 it is within 0.5 of
                // -start, the opposite point, standing upright.
                Assert.True(Vector3.Distance(-start, unit.pos) < 0.5f);
                Assert.True(Vector3.Dot(unit.単位行列.Up, Vector3.Normalize(unit.pos)) > 0.999f);
            }
        }
    }
}

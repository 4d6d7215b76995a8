/*
 * Drives the terrain dialog held by Game1, reaching its private controls by reflection, and checks
 * the game's state over the frames that follow. It covers saving, resetting and loading a layout
 * through a temp file, and the volume and inversion controls taking effect in the game without a
 * frame. It also checks that an empty name or an unreadable file changes nothing.
 */
using System.IO;
using System.Windows.Forms;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using Microsoft.Xna.Framework.Input;
using torbelix;
using Xunit;

namespace ExBall43.Tests
{
    public class TerrainDialogTests
    {
        /// <summary>
        /// PerformClick only acts when the button can be selected, which needs its form visible, so
        /// the dialog is shown around each click.
        /// </summary>
        static void Click(Form dialog, string button)
        {
            dialog.Show();
            dialog.Get<Button>(button).PerformClick();
            dialog.Hide();
        }

        [Fact]
        public void SavesResetsAndLoadsTheLayout()
        {
            string file = Path.GetTempFileName();
            using (Game1 game = Play.Start())
            {
                game.Frames(400);
                int n = game.SelectNearestBuilding();
                game.Press(Keys.Left);
                game.Press(Keys.LeftControl);
                ビル b = game.m_地形.ビル[n];
                float h = b.m_h;

                Form dialog = game.Get<Form>("m_地形ダイアログ");
                dialog.Get<TextBox>("textBoxファイル名").Text = file;
                Click(dialog, "button保存");
                Click(dialog, "button初期化");
                // Reset runs over frames: after 401 of them the building is back one Left press,
                // 4, below the saved height.
                game.Frames(401);
                Assert.Equal(h - 4f, game.m_地形.ビル[n].m_h);

                Click(dialog, "button読込");
                // Loading also runs over frames: at 200 the height still differs from the saved
                // value, and by 402 it matches.
                game.Frames(200);
                Assert.NotEqual(h, game.m_地形.ビル[n].m_h);
                game.Frames(202);
                Assert.Equal(h, game.m_地形.ビル[n].m_h);
                Assert.Contains("decide13", game.Cues());
            }
            File.Delete(file);
        }

        [Fact]
        public void VolumeAndInversionReachTheGame()
        {
            using (Game1 game = Play.Start())
            {
                Form dialog = game.Get<Form>("m_地形ダイアログ");
                dialog.Get<TrackBar>("trackBar音量").Value = 7;
                // Setting Value alone sets musicVolume to a tenth of it, 7 giving 0.7, and plays
                // tenteki.
                Assert.Equal(0.7f, game.musicVolume);
                Assert.Contains("tenteki", game.Cues());

                CheckBox inversion = dialog.Get<CheckBox>("checkBox上下リバース");
                Assert.True(game.b上下リバース);
                inversion.Checked = false;
                Assert.False(game.b上下リバース);
            }
        }

        [Fact]
        public void AnEmptyOrUnreadableFileChangesNothing()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<地形>");
            using (Game1 game = Play.Start())
            {
                Form dialog = game.Get<Form>("m_地形ダイアログ");
                Label message = dialog.Get<Label>("labelメッセージ");
                dialog.Get<TextBox>("textBoxファイル名").Text = "";
                Click(dialog, "button読込");
                Assert.NotEqual("", message.Text);
                // m_アニメ種別 stays "none" after each failed load, so no animation starts and only the
                // message label changes.
                Assert.Equal("none", game.Get<object>("m_アニメ種別").ToString());

                message.Text = "";
                dialog.Get<TextBox>("textBoxファイル名").Text = file;
                Click(dialog, "button読込");
                Assert.NotEqual("", message.Text);
                Assert.Equal("none", game.Get<object>("m_アニメ種別").ToString());

                // The unreadable file is let go, so the layout can be saved over it.
                Click(dialog, "button保存");
                Assert.Equal("保存しました。", message.Text);
            }
            File.Delete(file);
        }
    }
}

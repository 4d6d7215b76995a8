/*
 * The dialog works directly on the Game1 passed to its constructor. Load and reset close the
 * dialog with OK, while save and any failure keep it open and report through labelメッセージ. Load and
 * save both first require a file name that is not blank. The volume and inversion controls write
 * to the game at once, as they change.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace torbelix
{
    /// <summary>
    /// Saves, loads and resets the terrain, and sets the volume and the up/down inversion.
    /// </summary>
    public partial class 地形ダイアログ : Form
    {
        Game1 m_game;

        public 地形ダイアログ(Game1 game)
        {
            InitializeComponent();
            m_game = game;
            // The events are joined after the start values, so opening changes nothing.
            trackBar音量.Value = (int)Math.Round(game.musicVolume * 10f);
            checkBox上下リバース.Checked = game.b上下リバース;
            trackBar音量.ValueChanged += new EventHandler(trackBar音量_ValueChanged);
            checkBox上下リバース.CheckedChanged += new EventHandler(checkBox上下リバース_CheckedChanged);
        }

        private void button参照_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "XML (*.xml)|*.xml";
            // File-exists checking is off, so the same browse can pick a new name to save to.
            dlg.CheckFileExists = false;
            dlg.InitialDirectory = m_game.InitialDirectory;
            if (DialogResult.OK == dlg.ShowDialog(this))
            {
                textBoxファイル名.Text = dlg.FileName;
                // The game remembers the folder, so the next browse starts there.
                m_game.InitialDirectory = Path.GetDirectoryName(dlg.FileName);
            }
        }

        private void button読込_Click(object sender, EventArgs e)
        {
            if (ファイル名確認())
            {
                try
                {
                    m_game.地形XMLアニメload(textBoxファイル名.Text);
                    // Setting DialogResult closes the modal dialog; this is reached only if
                    // loading did not throw.
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // The exception message is shown and the dialog stays open for another try.
                    labelメッセージ.Text = "読込できません: " + ex.Message;
                }
            }
        }

        private void button保存_Click(object sender, EventArgs e)
        {
            if (ファイル名確認())
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(地形));
                    // FileMode.Create truncates an existing file or makes a new one.
                    using (FileStream fs = new FileStream(textBoxファイル名.Text, FileMode.Create))
                    {
                        serializer.Serialize(fs, m_game.m_地形);
                    }
                    labelメッセージ.Text = "保存しました。";
                }
                catch (Exception ex)
                {
                    labelメッセージ.Text = "保存できません: " + ex.Message;
                }
            }
        }

        private void button初期化_Click(object sender, EventArgs e)
        {
            m_game.地形アニメ初期化();
            DialogResult = DialogResult.OK;
        }

        private void trackBar音量_ValueChanged(object sender, EventArgs e)
        {
            // The bar runs from 0 to 10, so each step is 0.1 of volume: 7 gives 0.7. The
            // constructor sets the bar from musicVolume times 10, rounded.
            m_game.ボリューム設定(trackBar音量.Value / 10f);
        }

        private void checkBox上下リバース_CheckedChanged(object sender, EventArgs e)
        {
            m_game.b上下リバース = checkBox上下リバース.Checked;
        }

        private bool ファイル名確認()
        {
            // A name of only spaces counts as empty.
            if (0 == textBoxファイル名.Text.Trim().Length)
            {
                labelメッセージ.Text = "ファイル名を入力してください。";
                return false;
            }
            return true;
        }
    }
}

namespace torbelix
{
    partial class 地形ダイアログ
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.labelファイル名 = new System.Windows.Forms.Label();
            this.textBoxファイル名 = new System.Windows.Forms.TextBox();
            this.button参照 = new System.Windows.Forms.Button();
            this.button読込 = new System.Windows.Forms.Button();
            this.button保存 = new System.Windows.Forms.Button();
            this.button初期化 = new System.Windows.Forms.Button();
            this.label音量 = new System.Windows.Forms.Label();
            this.trackBar音量 = new System.Windows.Forms.TrackBar();
            this.checkBox上下リバース = new System.Windows.Forms.CheckBox();
            this.button閉じる = new System.Windows.Forms.Button();
            this.labelメッセージ = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar音量)).BeginInit();
            this.SuspendLayout();
            //
            // labelファイル名
            //
            this.labelファイル名.AutoSize = true;
            this.labelファイル名.Location = new System.Drawing.Point(12, 15);
            this.labelファイル名.Name = "labelファイル名";
            this.labelファイル名.Text = "ファイル名";
            //
            // textBoxファイル名
            //
            this.textBoxファイル名.Location = new System.Drawing.Point(80, 12);
            this.textBoxファイル名.Name = "textBoxファイル名";
            this.textBoxファイル名.Size = new System.Drawing.Size(220, 19);
            //
            // button参照
            //
            this.button参照.Location = new System.Drawing.Point(306, 10);
            this.button参照.Name = "button参照";
            this.button参照.Size = new System.Drawing.Size(75, 23);
            this.button参照.Text = "参照...";
            this.button参照.Click += new System.EventHandler(this.button参照_Click);
            //
            // button読込
            //
            this.button読込.Location = new System.Drawing.Point(80, 40);
            this.button読込.Name = "button読込";
            this.button読込.Size = new System.Drawing.Size(70, 23);
            this.button読込.Text = "読込";
            this.button読込.Click += new System.EventHandler(this.button読込_Click);
            //
            // button保存
            //
            this.button保存.Location = new System.Drawing.Point(155, 40);
            this.button保存.Name = "button保存";
            this.button保存.Size = new System.Drawing.Size(70, 23);
            this.button保存.Text = "保存";
            this.button保存.Click += new System.EventHandler(this.button保存_Click);
            //
            // button初期化
            //
            this.button初期化.Location = new System.Drawing.Point(230, 40);
            this.button初期化.Name = "button初期化";
            this.button初期化.Size = new System.Drawing.Size(70, 23);
            this.button初期化.Text = "初期化";
            this.button初期化.Click += new System.EventHandler(this.button初期化_Click);
            //
            // label音量
            //
            this.label音量.AutoSize = true;
            this.label音量.Location = new System.Drawing.Point(12, 80);
            this.label音量.Name = "label音量";
            this.label音量.Text = "音量";
            //
            // trackBar音量
            //
            this.trackBar音量.Location = new System.Drawing.Point(80, 72);
            this.trackBar音量.Maximum = 10;
            this.trackBar音量.Minimum = 0;
            this.trackBar音量.Name = "trackBar音量";
            this.trackBar音量.Size = new System.Drawing.Size(220, 45);
            //
            // checkBox上下リバース
            //
            this.checkBox上下リバース.AutoSize = true;
            this.checkBox上下リバース.Location = new System.Drawing.Point(80, 120);
            this.checkBox上下リバース.Name = "checkBox上下リバース";
            this.checkBox上下リバース.Text = "上下リバース";
            //
            // button閉じる
            //
            this.button閉じる.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button閉じる.Location = new System.Drawing.Point(306, 150);
            this.button閉じる.Name = "button閉じる";
            this.button閉じる.Size = new System.Drawing.Size(75, 23);
            this.button閉じる.Text = "閉じる";
            //
            // labelメッセージ
            //
            this.labelメッセージ.AutoSize = true;
            this.labelメッセージ.Location = new System.Drawing.Point(12, 155);
            this.labelメッセージ.Name = "labelメッセージ";
            //
            // 地形ダイアログ
            //
            this.AcceptButton = this.button閉じる;
            this.ClientSize = new System.Drawing.Size(393, 185);
            this.Controls.Add(this.labelファイル名);
            this.Controls.Add(this.textBoxファイル名);
            this.Controls.Add(this.button参照);
            this.Controls.Add(this.button読込);
            this.Controls.Add(this.button保存);
            this.Controls.Add(this.button初期化);
            this.Controls.Add(this.label音量);
            this.Controls.Add(this.trackBar音量);
            this.Controls.Add(this.checkBox上下リバース);
            this.Controls.Add(this.button閉じる);
            this.Controls.Add(this.labelメッセージ);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "地形ダイアログ";
            this.Text = "地形";
            ((System.ComponentModel.ISupportInitialize)(this.trackBar音量)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelファイル名;
        private System.Windows.Forms.TextBox textBoxファイル名;
        private System.Windows.Forms.Button button参照;
        private System.Windows.Forms.Button button読込;
        private System.Windows.Forms.Button button保存;
        private System.Windows.Forms.Button button初期化;
        private System.Windows.Forms.Label label音量;
        private System.Windows.Forms.TrackBar trackBar音量;
        private System.Windows.Forms.CheckBox checkBox上下リバース;
        private System.Windows.Forms.Button button閉じる;
        private System.Windows.Forms.Label labelメッセージ;
    }
}

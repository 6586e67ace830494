namespace AlneNix
{
    partial class LanguageSelectionForm
    {
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.RB_Jp = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RB_VTN = new System.Windows.Forms.RadioButton();
            this.RB_Eng = new System.Windows.Forms.RadioButton();
            this.RB_Trad = new System.Windows.Forms.RadioButton();
            this.RB_Chi = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RB_Jp
            // 
            this.RB_Jp.AutoSize = true;
            this.RB_Jp.Checked = false;
            this.RB_Jp.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RB_Jp.Location = new System.Drawing.Point(24, 26);
            this.RB_Jp.Name = "RB_Jp";
            this.RB_Jp.Size = new System.Drawing.Size(72, 16);
            this.RB_Jp.TabIndex = 6;
            this.RB_Jp.TabStop = true;
            this.RB_Jp.Text = "日本語 (Japanese)";
            this.RB_Jp.UseVisualStyleBackColor = true;
            this.RB_Jp.CheckedChanged += new System.EventHandler(this.RBt_Language_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RB_VTN);
            this.groupBox1.Controls.Add(this.RB_Eng);
            this.groupBox1.Controls.Add(this.RB_Trad);
            this.groupBox1.Controls.Add(this.RB_Chi);
            this.groupBox1.Controls.Add(this.RB_Jp);
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(22, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 143);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select the language.";
            // 
            // RB_VTN
            // 
            this.RB_VTN.AutoSize = true;
            this.RB_VTN.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RB_VTN.Location = new System.Drawing.Point(24, 114);
            this.RB_VTN.Name = "RB_VTN";
            this.RB_VTN.Size = new System.Drawing.Size(83, 16);
            this.RB_VTN.TabIndex = 10;
            this.RB_VTN.Text = "Tiếng Việt (Vietnamese)";
            this.RB_VTN.UseVisualStyleBackColor = true;
            this.RB_VTN.CheckedChanged += new System.EventHandler(this.RBt_Language_CheckedChanged);
            // 
            // RB_Eng
            // 
            this.RB_Eng.AutoSize = true;
            this.RB_Eng.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RB_Eng.Location = new System.Drawing.Point(24, 92);
            this.RB_Eng.Name = "RB_Eng";
            this.RB_Eng.Size = new System.Drawing.Size(60, 16);
            this.RB_Eng.TabIndex = 9;
            this.RB_Eng.Text = "English";
            this.RB_Eng.UseVisualStyleBackColor = true;
            this.RB_Eng.CheckedChanged += new System.EventHandler(this.RBt_Language_CheckedChanged);
            // 
            // RB_Trad
            // 
            this.RB_Trad.AutoSize = true;
            this.RB_Trad.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RB_Trad.Location = new System.Drawing.Point(24, 70);
            this.RB_Trad.Name = "RB_Trad";
            this.RB_Trad.Size = new System.Drawing.Size(122, 16);
            this.RB_Trad.TabIndex = 8;
            this.RB_Trad.Text = "中文(繁體字) (Traditional Chinese)";
            this.RB_Trad.UseVisualStyleBackColor = true;
            this.RB_Trad.CheckedChanged += new System.EventHandler(this.RBt_Language_CheckedChanged);
            // 
            // RB_Chi
            // 
            this.RB_Chi.AutoSize = true;
            this.RB_Chi.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RB_Chi.Location = new System.Drawing.Point(24, 48);
            this.RB_Chi.Name = "RB_Chi";
            this.RB_Chi.Size = new System.Drawing.Size(64, 16);
            this.RB_Chi.TabIndex = 7;
            this.RB_Chi.Text = "中文(简体字) (Simplified Chinese)";
            this.RB_Chi.UseVisualStyleBackColor = true;
            this.RB_Chi.CheckedChanged += new System.EventHandler(this.RBt_Language_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(267, 183);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 236);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Language preference";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton RB_Jp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RB_Chi;
        private System.Windows.Forms.RadioButton RB_VTN;
        private System.Windows.Forms.RadioButton RB_Eng;
        private System.Windows.Forms.RadioButton RB_Trad;
        private System.Windows.Forms.Button btnOK;
    }
}

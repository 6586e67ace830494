/*
 * Shows a modal dialog of five radio buttons that lets the user pick the interface language. Each
 * change of a radio button writes that button's language key straight into
 * MessageTranslator.SelectedLanguage. The constructor tags the buttons with their keys, checks the
 * button matching the key passed in, and then blocks in ShowDialog until the form closes. Static
 * helpers map a Windows language ID, or a hexadecimal locale code, to the same keys. GetOSLang
 * reads the locale from WMI and sends it through the locale mapping; any unlisted code falls back
 * to Japanese.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNix
{
    public class LanguageSelectionForm : Form
    {
        private IContainer components;
        private RadioButton rbJapanese;
        private GroupBox groupBox;
        private RadioButton rbChinese;
        private RadioButton rbVietnamese;
        private RadioButton rbEnglish;
        private RadioButton rbTraditionalChinese;
        private Button btnOK;

        public LanguageSelectionForm(string dLng)
        {
            InitializeComponent();

            // Tags must be set before any Checked assignment below, because checking a button
            // raises CheckedChanged, and its handler reads Tag.
            rbJapanese.Tag = "Japanese";
            rbChinese.Tag = "Chinese";
            rbTraditionalChinese.Tag = "ChiTrad";
            rbEnglish.Tag = "English";
            rbVietnamese.Tag = "Vietnam";

            // An empty key selects Japanese. An unrecognized non-empty key leaves every button
            // unchecked, so this form does not set the shared language until the user clicks one.
            // Checking a button here already stores the selection before the dialog appears.
            if (dLng == "Japanese" || dLng == "")
            {
                rbJapanese.Checked = true;
            }
            if (dLng == "Chinese")
            {
                rbChinese.Checked = true;
            }
            if (dLng == "ChiTrad")
            {
                rbTraditionalChinese.Checked = true;
            }
            if (dLng == "English")
            {
                rbEnglish.Checked = true;
            }
            if (dLng == "Vietnam")
            {
                rbVietnamese.Checked = true;
            }

            // The constructor returns only after the dialog closes, so creating the form both
            // shows it and waits for the choice.
            this.ShowDialog();
        }

        /// <summary>
        /// Maps a decimal language ID string: "1041" gives "Japanese" and "2057" gives "English".
        /// Any unlisted ID, null included, reaches the default case.
        /// </summary>
        public static string GetLangfromOSLangID(string OSLangID)
        {
            string tackLang = "";
            switch (OSLangID)
            {
                case "1041":
                    tackLang = "Japanese";
                    break;
                case "2052":
                case "3076":
                case "4100":
                    tackLang = "Chinese";
                    break;
                case "1028":
                    tackLang = "ChiTrad";
                    break;
                case "1033":
                case "2057":
                case "11273":
                case "7177":
                case "3081":
                case "5129":
                case "8201":
                case "6153":
                case "4105":
                case "10249":
                    tackLang = "English";
                    break;
                case "1066":
                    tackLang = "Vietnam";
                    break;
                default:
                    tackLang = "Japanese";
                    break;
            }
            return tackLang;
        }

        /// <summary>
        /// Same mapping, keyed by four-digit hexadecimal strings: "0C04" is 3076 in decimal, which
        /// the ID helper also maps to Chinese. Matching is exact, so a lower-case "0c04" falls
        /// through to Japanese.
        /// </summary>
        public static string GetLangfromOSLocale(string OSLocale)
        {
            string tackLang = "";
            switch (OSLocale)
            {
                case "0411":
                    tackLang = "Japanese";
                    break;
                case "0804":
                case "0C04":
                case "1004":
                    tackLang = "Chinese";
                    break;
                case "0404":
                    tackLang = "ChiTrad";
                    break;
                case "0409":
                case "0809":
                case "2C09":
                case "1C09":
                case "0C09":
                case "1409":
                case "2009":
                case "1809":
                case "1009":
                case "2809":
                    tackLang = "English";
                    break;
                case "042A":
                    tackLang = "Vietnam";
                    break;
                default:
                    tackLang = "Japanese";
                    break;
            }
            return tackLang;
        }

        public static string GetOSLang()
        {
            string OSLang = "";
            // Keeps the Locale of the last instance enumerated. If none is returned, the empty
            // string maps to Japanese.
            System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_OperatingSystem");
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject os in moc)
            {
                OSLang = os["Locale"].ToString();
                os.Dispose();
            }
            moc.Dispose();
            mc.Dispose();
            return LanguageSelectionForm.GetLangfromOSLocale(OSLang);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK only closes the form, because the radio button handler has already stored the
            // selection.
            Close();
        }
        private void RB_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the tag string set in the constructor to the shared static setting, so the
            // choice takes effect without waiting for OK.
            MessageTranslator.SelectedLanguage = ((RadioButton)sender).Tag.ToString();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region フォーム デザイナーで生成されたコード

        /// <summary>
        /// Places all five radio buttons in one group box, so checking one unchecks the others.
        /// Every radio button's CheckedChanged is wired to the single shared handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbJapanese = new System.Windows.Forms.RadioButton();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.rbVietnamese = new System.Windows.Forms.RadioButton();
            this.rbEnglish = new System.Windows.Forms.RadioButton();
            this.rbTraditionalChinese = new System.Windows.Forms.RadioButton();
            this.rbChinese = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // RB_Jp
            // 
            this.rbJapanese.AutoSize = true;
            this.rbJapanese.Checked = false;
            this.rbJapanese.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbJapanese.Location = new System.Drawing.Point(24, 26);
            this.rbJapanese.Name = "RB_Jp";
            this.rbJapanese.Size = new System.Drawing.Size(72, 16);
            this.rbJapanese.TabIndex = 6;
            this.rbJapanese.TabStop = true;
            this.rbJapanese.Text = "日本語 (Japanese)";
            this.rbJapanese.UseVisualStyleBackColor = true;
            this.rbJapanese.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox.Controls.Add(this.rbVietnamese);
            this.groupBox.Controls.Add(this.rbEnglish);
            this.groupBox.Controls.Add(this.rbTraditionalChinese);
            this.groupBox.Controls.Add(this.rbChinese);
            this.groupBox.Controls.Add(this.rbJapanese);
            this.groupBox.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox.Location = new System.Drawing.Point(22, 22);
            this.groupBox.Name = "groupBox1";
            this.groupBox.Size = new System.Drawing.Size(320, 143);
            this.groupBox.TabIndex = 7;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Select the language.";
            // 
            // RB_VTN
            // 
            this.rbVietnamese.AutoSize = true;
            this.rbVietnamese.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbVietnamese.Location = new System.Drawing.Point(24, 114);
            this.rbVietnamese.Name = "RB_VTN";
            this.rbVietnamese.Size = new System.Drawing.Size(83, 16);
            this.rbVietnamese.TabIndex = 10;
            this.rbVietnamese.Text = "Tiếng Việt (Vietnamese)";
            this.rbVietnamese.UseVisualStyleBackColor = true;
            this.rbVietnamese.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
            // 
            // RB_Eng
            // 
            this.rbEnglish.AutoSize = true;
            this.rbEnglish.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbEnglish.Location = new System.Drawing.Point(24, 92);
            this.rbEnglish.Name = "RB_Eng";
            this.rbEnglish.Size = new System.Drawing.Size(60, 16);
            this.rbEnglish.TabIndex = 9;
            this.rbEnglish.Text = "English";
            this.rbEnglish.UseVisualStyleBackColor = true;
            this.rbEnglish.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
            // 
            // RB_Trad
            // 
            this.rbTraditionalChinese.AutoSize = true;
            this.rbTraditionalChinese.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbTraditionalChinese.Location = new System.Drawing.Point(24, 70);
            this.rbTraditionalChinese.Name = "RB_Trad";
            this.rbTraditionalChinese.Size = new System.Drawing.Size(122, 16);
            this.rbTraditionalChinese.TabIndex = 8;
            this.rbTraditionalChinese.Text = "中文(繁體字) (Traditional Chinese)";
            this.rbTraditionalChinese.UseVisualStyleBackColor = true;
            this.rbTraditionalChinese.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
            // 
            // RB_Chi
            // 
            this.rbChinese.AutoSize = true;
            this.rbChinese.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbChinese.Location = new System.Drawing.Point(24, 48);
            this.rbChinese.Name = "RB_Chi";
            this.rbChinese.Size = new System.Drawing.Size(64, 16);
            this.rbChinese.TabIndex = 7;
            this.rbChinese.Text = "中文(简体字) (Simplified Chinese)";
            this.rbChinese.UseVisualStyleBackColor = true;
            this.rbChinese.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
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
            this.Controls.Add(this.groupBox);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Language preference";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}

/*
 * A modal dialog for choosing one of five interface languages: Japanese, Chinese, ChiTrad, English
 * or Vietnam. When a radio button's checked state changes, its Tag string is written to
 * MessageTranslator.SelectedLanguage. The constructor pre-checks the button for the given name and
 * then shows the form modally, so creating the form blocks until OK closes it. The static helpers
 * map Windows locale codes to the same five names, using Japanese for any unknown code. GetOSLang
 * reads the code through WMI.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;

using System.Management;

namespace AlneNix
{
    public class LanguageSelectionForm : Form
    {

        private IContainer components;
        /// <summary>
        /// Each of the five radio buttons carries its language name in Tag, which the shared
        /// handler reads.
        /// </summary>
        private RadioButton RB_Jp;
        private GroupBox groupBox1;
        private RadioButton RB_VTN;
        private RadioButton RB_Eng;
        private RadioButton RB_Trad;
        private RadioButton RB_Chi;
        private Button btnOK;

        //--------------------------------------------------------------------
        public LanguageSelectionForm(String dLng)
        {
            // The Tag strings set below are what RadioButton_CheckedChanged copies into
            // MessageTranslator.SelectedLanguage, so they must match the values the constructor tests
            // for.
            InitializeComponent();

            // The Tags must be set before any Checked = true below, because checking a button
            // raises RadioButton_CheckedChanged, which calls Tag.ToString() and would fail on a
            // null Tag.
            RB_Jp.Tag = "Japanese";
            RB_Chi.Tag = "Chinese";
            RB_Trad.Tag = "ChiTrad";
            RB_Eng.Tag = "English";
            RB_VTN.Tag = "Vietnam";

            // Only one branch can match, so at most one button is checked; any other value,
            // including null, leaves none checked and MessageTranslator.SelectedLanguage is not set by
            // this form.
            if( dLng == "Japanese" || dLng == "" ) RB_Jp.Checked = true;
            if( dLng == "Chinese" ) RB_Chi.Checked = true;
            if( dLng == "ChiTrad" ) RB_Trad.Checked = true;
            if( dLng == "English" ) RB_Eng.Checked = true;
            if( dLng == "Vietnam" ) RB_VTN.Checked = true;

            // ShowDialog blocks until btnOK_Click closes the form, so the caller gets the instance
            // only after the choice is made.
            ShowDialog();
        }

        //--------------------------------------------------------------------
        public static String GetLangfromOSLangID( String OSLangID )
        {
            String lLang = "";

            // The input is a decimal LCID string; for example "1041" gives Japanese. Any unlisted
            // value, including "", falls through to Japanese.
            switch( OSLangID )
            {
                case "1041":
                    lLang = "Japanese";
                    break;

                case "2052":
                case "3076":
                case "4100":
                    lLang = "Chinese";
                    break;

                case "1028":
                    lLang = "ChiTrad";
                    break;

                case "2057":
                case "1033":
                case "4105":
                case "3081":
                case "5129":
                case "6153":
                case "7177":
                case "8201":
                case "10249":
                case "11273":
                    lLang = "English";
                    break;

                case "1066":
                    lLang = "Vietnam";
                    break;

                default:
                    lLang = "Japanese";
                    break;
            }

            return lLang;
        }

        //--------------------------------------------------------------------
        public static String GetLangfromOSLocale( String OSLocale )
        {
            String lLang = "";

            // These are the same IDs written as four hex digits, e.g. 1041 decimal is "0411".
            // Matching is exact and case-sensitive, so "042a" falls to the default Japanese, not
            // Vietnam.
            switch( OSLocale )
            {
                case "0411":
                    lLang = "Japanese";
                    break;

                case "0804":
                case "0C04":
                case "1004":
                    lLang = "Chinese";
                    break;

                case "0404":
                    lLang = "ChiTrad";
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
                    lLang = "English";
                    break;

                case "042A":
                    lLang = "Vietnam";
                    break;

                default:
                    lLang = "Japanese";
                    break;
            }

            return lLang;
        }

        //--------------------------------------------------------------------
        public static String GetOSLang()
        {
            String lRet = "";

            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection instances = mc.GetInstances();

            // If WMI returns several instances, the last Locale wins; if it returns none, lRet
            // stays "" and the result is Japanese.
            foreach (ManagementObject item in instances)
            {
                lRet = item["Locale"].ToString();
                item.Dispose();
            }

            instances.Dispose();
            mc.Dispose();

            return GetLangfromOSLocale(lRet);
        }

        //--------------------------------------------------------------------
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //--------------------------------------------------------------------
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // This runs for buttons being unchecked as well as checked and never tests Checked, so
            // the stored value is whichever event fires last.
            MessageTranslator.SelectedLanguage = ((RadioButton)sender).Tag.ToString();
        }

        //--------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All five radio buttons sit in groupBox1, so they are mutually exclusive, and all share
        /// one CheckedChanged handler.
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
            this.RB_Jp.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
            this.RB_VTN.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
            this.RB_Eng.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
            this.RB_Trad.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
            this.RB_Chi.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
    }
}

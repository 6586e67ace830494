/*
 * A borderless startup form whose controls are laid out in InitializeComponent, with texts looked
 * up through MessageTranslator.TransMsg. On Load it sets a prefix string in AppGlobals, centres
 * itself on the primary screen, picks a greeting by the hour of day and prefixes it, applies
 * colours, and in TALVERIOMode hides the default picture in favour of TALVERIO.png from the
 * startup folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Resolvers;

using BRABERIO.Properties;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Summary description for OpeningFrm.
    /// </summary>
    public class SplashForm : Form
    {
        private String openingState;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PictureBox PictBox;
        private Label LblCopy;
        private Label LblVer;
        private Label LblWelcome;
        private Panel panel1;
        private PictureBox PictBoxTALVERIO;



        public SplashForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            LblCopy = new System.Windows.Forms.Label();
            LblVer = new System.Windows.Forms.Label();
            LblWelcome = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            PictBox = new System.Windows.Forms.PictureBox();
            PictBoxTALVERIO = new System.Windows.Forms.PictureBox();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictBoxTALVERIO).BeginInit();
            SuspendLayout();
            // 
            // LblCopy
            // 
            LblCopy.AutoSize = true;
            LblCopy.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            LblCopy.Location = new System.Drawing.Point(161, 184);
            LblCopy.Name = MessageTranslator.TransMsg(35526);
            LblCopy.Size = new System.Drawing.Size(155, 13);
            LblCopy.TabIndex = 2;
            LblCopy.Text = MessageTranslator.TransMsg(21572);
            // 
            // LblVer
            // 
            LblVer.AutoSize = true;
            LblVer.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            LblVer.Location = new System.Drawing.Point(205, 129);
            LblVer.Name = "LblVer";
            LblVer.Size = new System.Drawing.Size(67, 16);
            LblVer.TabIndex = 3;
            LblVer.Text = "Ver. 4.1";
            // 
            // LblWelcome
            // 
            LblWelcome.AutoSize = true;
            LblWelcome.Font = new System.Drawing.Font("MS UI Gothic", 17.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            LblWelcome.Location = new System.Drawing.Point(10, 7);
            LblWelcome.Name = "LblWelcome";
            LblWelcome.Size = new System.Drawing.Size(74, 23);
            LblWelcome.TabIndex = 4;
            LblWelcome.Text = MessageTranslator.TransMsg(28922);
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(LblWelcome);
            panel1.Controls.Add(LblVer);
            panel1.Controls.Add(LblCopy);
            panel1.Controls.Add(PictBox);
            panel1.Controls.Add(PictBoxTALVERIO);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(323, 207);
            panel1.TabIndex = 5;
            // 
            // PictBox
            // 
            PictBox.Image = Resources.TPiCSXNavy;
            PictBox.Location = new System.Drawing.Point(44, 28);
            PictBox.Name = "PictBox";
            PictBox.Size = new System.Drawing.Size(230, 139);
            PictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            PictBox.TabIndex = 1;
            PictBox.TabStop = false;
            // 
            // PictBoxTALVERIO
            // 
            PictBoxTALVERIO.Location = new System.Drawing.Point(-2, -2);
            PictBoxTALVERIO.Name = "PictBoxTALVERIO";
            PictBoxTALVERIO.Size = new System.Drawing.Size(132, 69);
            PictBoxTALVERIO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            PictBoxTALVERIO.TabIndex = 6;
            PictBoxTALVERIO.TabStop = false;
            PictBoxTALVERIO.Visible = false;
            // 
            // OpeningFrm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(323, 207);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "OpeningFrm";
            Text = MessageTranslator.TransMsg(43992);

            Load += new EventHandler(OpeningFrm_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PictBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)PictBoxTALVERIO).EndInit();
            ResumeLayout(false);

        }
        #endregion


        private void OpeningFrm_Load(object sender, EventArgs e)
        {
            // If Nandokuka_Lib is false the first field ends the loop with the prefix set;
            // otherwise the prefix is set only when a field named DumFldForNandokuka exists.
            foreach (FieldInfo fi in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (AppGlobals.Nandokuka_Lib == false || fi.Name == "DumFldForNandokuka")
                {
                    AppGlobals.NotNandokukaStr = AppGlobals.cNotNandokuka;
                    break;
                }
            }
            // When the prefix is still empty by TextExtensions.isNull, cPreRelease is used
            // instead.
            if (TextExtensions.isNull(AppGlobals.NotNandokukaStr)) AppGlobals.NotNandokukaStr = AppGlobals.cPreRelease;

            Rectangle r = Screen.PrimaryScreen.Bounds;
            // Integer division centres the form; a 1920-wide screen and 323-wide form give Left =
            // 1597 / 2 = 798.
            this.Left = (r.Width - this.Width) / 2;
            this.Top = (r.Height - this.Height) / 2;


            DateTime n = DateTime.Now;

            // Hours 20 to 23 and 0 to 4 take the first text, 5 to 10 the second, 11 to 16 the
            // third, 17 to 19 the fourth, so every hour replaces the designer greeting.
            if (n.Hour < 5 || n.Hour >= 20)
            {
                LblWelcome.Text = MessageTranslator.TransMsg(28918);
            }
            else if (n.Hour < 11)
            {
                LblWelcome.Text = MessageTranslator.TransMsg(28919);
            }
            else if (n.Hour < 17)
            {
                LblWelcome.Text = MessageTranslator.TransMsg(28920);
            }
            else if (n.Hour < 20)
            {
                LblWelcome.Text = MessageTranslator.TransMsg(28921);
            }

            // The prefix is prepended after the greeting is chosen, so it appears in every case.
            LblWelcome.Text = AppGlobals.NotNandokukaStr + LblWelcome.Text;
            LblWelcome.ForeColor = System.Drawing.Color.Navy;
            LblVer.ForeColor = System.Drawing.Color.Navy;

            this.BackColor = AppGlobals.OpeningFrmColor;

            if (MessageTranslator.TALVERIOMode)
            {
                panel1.BackColor = Color.White;
                PictBox.Visible = false;

                // The box takes the panel's size before any image is loaded; if the file is
                // missing it is still shown, empty, on a white panel.
                PictBoxTALVERIO.Size = panel1.Size;
                string path = System.Windows.Forms.Application.StartupPath + "\\TALVERIO.png";
                if (File.Exists(path))
                {
                    PictBoxTALVERIO.Image = new Bitmap(path);
                }
                PictBoxTALVERIO.Visible = true;
                // Brought to front so it covers the labels drawn in the same panel.
                PictBoxTALVERIO.BringToFront();
            }

        }
    }
}

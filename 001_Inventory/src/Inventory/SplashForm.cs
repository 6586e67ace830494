/*
 * Borderless startup window. On Load it fills AppGlobals.NotNandokukaStr and centres itself on the
 * primary screen. It then shows a greeting chosen by the current hour, with that string in front.
 * When TALVERIOMode is set, the default picture is hidden and a panel-sized picture box shows
 * TALVERIO.png from the startup folder if that file exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;

namespace Inventory {
    public class SplashForm : Form {

	private IContainer components;
	private PictureBox PictBox;
	private Label LblInfo;
	private Label LblVer;
	private Label LblWelcome;
	private Panel panel1;
	private PictureBox PictBoxTALVERIO;

	public SplashForm() {
	    this.InitializeComponent();
	}

	void OpeningFrm_Load(object sender, EventArgs e) {
	    // With Nandokuka_Lib false, the first field ends the loop. With it true, only a field
	    // named DumFldForNandokuka sets the string.
	    foreach (FieldInfo cFI in this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)) {
		if (AppGlobals.Nandokuka_Lib && cFI.Name != "DumFldForNandokuka") {
		    continue;
		} else {
		    AppGlobals.NotNandokukaStr = AppGlobals.cNotNandokuka;
		    break;
		}
	    }
	    if (TextExtensions.isNull(AppGlobals.NotNandokukaStr)) {
		    AppGlobals.NotNandokukaStr = AppGlobals.cPreRelease;
        }

	    Rectangle r = Screen.PrimaryScreen.Bounds;
	    // Integer centring: a 323-pixel form on a 1920-pixel screen gets Left = (1920 - 323) / 2 =
	    // 798.
	    this.Left = (r.Width - this.Width) / 2;
	    this.Top = (r.Height - this.Height) / 2;
	    DateTime now = DateTime.Now;
	    // Hours 20 to 4 use the first message, 5 to 10 the second, 11 to 16 the third and 17 to 19
	    // the last. At 18:30 the hour is 18, so 28921 is shown.
	    if (now.Hour < 5 || now.Hour >= 20) {
		LblWelcome.Text = MessageTranslator.TransMsg(28918);
	    } else if (now.Hour < 11) {
		LblWelcome.Text = MessageTranslator.TransMsg(28919);
	    } else if (now.Hour < 17) {
		LblWelcome.Text = MessageTranslator.TransMsg(28920);
	    } else if (now.Hour < 20) {
		LblWelcome.Text = MessageTranslator.TransMsg(28921);
	    }
	    LblWelcome.Text = AppGlobals.NotNandokukaStr + LblWelcome.Text;
	    LblWelcome.ForeColor = Color.Navy;
	    LblVer.ForeColor = Color.Navy;
	    this.BackColor = AppGlobals.OpeningFrmColor;


        if (MessageTranslator.TALVERIOMode) {
		panel1.BackColor = Color.White;
		PictBox.Visible = false;
		PictBoxTALVERIO.Size = panel1.Size;
		var logoPath = Application.StartupPath + "\\TALVERIO.png";
        if (File.Exists(logoPath)) {
			PictBoxTALVERIO.Image = Image.FromFile(logoPath);
        }
		PictBoxTALVERIO.Visible = true;
		PictBoxTALVERIO.BringToFront();
        }
}

#region "System Use"
	protected override void Dispose(bool disposing) {
	    if (disposing && (components != null)) {
			components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	private void InitializeComponent() {
	    this.LblInfo = new Label();
	    this.LblVer = new Label();
	    this.LblWelcome = new Label();
	    this.panel1 = new Panel();
	    this.PictBox = new PictureBox();
	    this.PictBoxTALVERIO = new PictureBox();
	    this.panel1.SuspendLayout();
	    ((ISupportInitialize)(this.PictBox)).BeginInit();
	    ((ISupportInitialize)(this.PictBoxTALVERIO)).BeginInit();
	    this.SuspendLayout();
	    //
	    // LblInfo
	    //
	    this.LblInfo.AutoSize = true;
	    this.LblInfo.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
	    this.LblInfo.Location = new Point(161, 184);
	    this.LblInfo.Name = MessageTranslator.TransMsg(35526);
	    this.LblInfo.Size = new Size(155, 13);
	    this.LblInfo.TabIndex = 2;
	    this.LblInfo.Text = MessageTranslator.TransMsg(21572);
	    //
	    // LblVer
	    //
	    this.LblVer.AutoSize = true;
	    this.LblVer.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
	    this.LblVer.Location = new Point(205, 129);
	    this.LblVer.Name = "LblVer";
	    this.LblVer.Size = new Size(67, 16);
	    this.LblVer.TabIndex = 3;
	    this.LblVer.Text = "Ver. 4.1";
	    //
	    // LblWelcome
	    //
	    this.LblWelcome.AutoSize = true;
	    this.LblWelcome.Font = new Font("MS UI Gothic", 17.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
	    this.LblWelcome.Location = new Point(10, 7);
	    this.LblWelcome.Name = "LblWelcome";
	    this.LblWelcome.Size = new Size(74, 23);
	    this.LblWelcome.TabIndex = 4;
	    this.LblWelcome.Text = MessageTranslator.TransMsg(28922);
	    //
	    // panel1
	    //
	    this.panel1.BorderStyle = BorderStyle.Fixed3D;
	    this.panel1.Controls.Add(this.LblWelcome);
	    this.panel1.Controls.Add(this.LblVer);
	    this.panel1.Controls.Add(this.LblInfo);
	    this.panel1.Controls.Add(this.PictBox);
	    this.panel1.Controls.Add(this.PictBoxTALVERIO);
	    this.panel1.Dock = DockStyle.Fill;
	    this.panel1.Location = new Point(0, 0);
	    this.panel1.Name = "panel1";
	    this.panel1.Size = new Size(323, 207);
	    this.panel1.TabIndex = 5;
	    //
	    // PictBox
	    //
	    this.PictBox.Image = Properties.Resources.@as;
	    this.PictBox.Location = new Point(44, 28);
	    this.PictBox.Name = "PictBox";
	    this.PictBox.Size = new Size(230, 139);
	    this.PictBox.SizeMode = PictureBoxSizeMode.Zoom;
	    this.PictBox.TabIndex = 1;
	    this.PictBox.TabStop = false;
	    //
	    // PictBoxTALVERIO
	    //
	    this.PictBoxTALVERIO.Location = new Point(-2, -2);
	    this.PictBoxTALVERIO.Name = "PictBoxTALVERIO";
	    this.PictBoxTALVERIO.Size = new Size(132, 69);
	    this.PictBoxTALVERIO.SizeMode = PictureBoxSizeMode.Zoom;
	    this.PictBoxTALVERIO.TabIndex = 6;
	    this.PictBoxTALVERIO.TabStop = false;
	    this.PictBoxTALVERIO.Visible = false;
	    //
	    // OpeningFrm
	    //
	    this.AutoScaleDimensions = new SizeF(6F, 12F);
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.BackColor = Color.White;
	    this.ClientSize = new Size(323, 207);
	    this.Controls.Add(this.panel1);
	    this.FormBorderStyle = FormBorderStyle.None;
	    this.Name = "OpeningFrm";
	    this.Text = MessageTranslator.TransMsg(43992);
	    this.Load += new EventHandler(this.OpeningFrm_Load);
	    this.panel1.ResumeLayout(false);
	    this.panel1.PerformLayout();
	    ((ISupportInitialize)(this.PictBox)).EndInit();
	    ((ISupportInitialize)(this.PictBoxTALVERIO)).EndInit();
	    this.ResumeLayout(false);
	}

#endregion
    }

}

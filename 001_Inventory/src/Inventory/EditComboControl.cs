using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// The editor part of LabeledEditControl: a text box and a combo box laid over each other,
    /// of which only one is shown at a time.
    /// </summary>
    public class EditComboControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public TTextBoxLib EdCbEdt0;
        public TComboBoxLib EdCbCmb0;

        private bool m_isCombo;
        [DefaultValue(false)]
        public bool _isCombo { get { return m_isCombo; } set { m_isCombo = value; EdCbCmb0.Visible = value; EdCbEdt0.Visible = !value; } }

        public string _StrVal
        {
            // In combo mode the text is written, so the selected value follows only when the
            // text matches a display entry.
            set { if (_isCombo) { EdCbCmb0.Text = value; } else { EdCbEdt0.Text = value; } }
            get
            {
                // In combo mode this is the bound value column; _TextVal gives the shown text.
                if (_isCombo) { return AppGlobals.UL.ConvS(EdCbCmb0.SelectedValue, false); }
                else { return EdCbEdt0.Text; }
            }
        }

        public string _TextVal
        {
            set { if (_isCombo) { EdCbCmb0.Text = value; } else { EdCbEdt0.Text = value; } }
            get
            {
                if (_isCombo) { return EdCbCmb0.Text; }
                else { return EdCbEdt0.Text; }
            }
        }

        public EditComboControl()
        {
            InitializeComponent();

            // Starts in text mode.
            _isCombo = false;
        }

        /// <summary>
        /// Both editors take the whole control, so switching modes only switches visibility.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            EdCbEdt0.Location = new Point(0, 0);
            EdCbCmb0.Location = new Point(0, 0);
            EdCbEdt0.Size = Size;
            EdCbCmb0.Size = Size;
            SizeChanged += new EventHandler(OnSizeChanged);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            EdCbEdt0.Size = Size;
            EdCbCmb0.Size = Size;
        }

        public void SetFocus()
        {
            if (_isCombo)
            {
                EdCbCmb0.Focus();
            }
            else
            {
                EdCbEdt0.Focus();
            }
        }

        /// <summary>
        /// Only the setter is replaced, so reading BackColor gives the control's own colour.
        /// </summary>
        public override Color BackColor
        {
            set
            {
                EdCbEdt0.BackColor = value;
                EdCbCmb0.BackColor = value;
            }
        }

        [DefaultValue(System.Char.MinValue)]
        public char PasswordChar
        {
            set { EdCbEdt0.PasswordChar = value; }
            get { return EdCbEdt0.PasswordChar; }
        }

        [DefaultValue(false)]
        public bool Multiline
        {
            set { EdCbEdt0.Multiline = value; }
            get { return EdCbEdt0.Multiline; }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            set { EdCbEdt0.ReadOnly = value; }
            get { return EdCbEdt0.ReadOnly; }
        }

        [DefaultValue(true)]
        public bool WordWrap
        {
            set { EdCbEdt0.WordWrap = value; }
            get { return EdCbEdt0.WordWrap; }
        }

        [Localizable(true)]
        public ScrollBars ScrollBars
        {
            set { EdCbEdt0.ScrollBars = value; }
            get { return EdCbEdt0.ScrollBars; }
        }

        [Localizable(true)]
        public HorizontalAlignment TextAlign
        {
            set { EdCbEdt0.TextAlign = value; }
            get { return EdCbEdt0.TextAlign; }
        }

        /// <summary>
        /// The column's DataSource is a DataTable with the columns DD (shown) and VV (value).
        /// </summary>
        public void SetCmb(DataGridViewComboBoxColumn dc)
        {
            DataTable dt = (DataTable)dc.DataSource;
            EdCbCmb0.DisplayMember = "DD";
            EdCbCmb0.ValueMember = "VV";
            EdCbCmb0.DataSource = dt;
            EdCbEdt0.Text = "";
        }

        public void SetEdt(DataGridViewColumn dc)
        {
            if (dc is DataGridViewComboBoxColumn)
            {
                _isCombo = true;
                SetCmb((DataGridViewComboBoxColumn)dc);
            }
            else
            {
                _isCombo = false;
            }
        }

        /// <summary>
        /// Key presses in either editor are raised as this control's own KeyDown.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void CmbOnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.EdCbEdt0 = new TTextBoxLib();
            this.EdCbCmb0 = new TComboBoxLib();
            this.SuspendLayout();
            //
            // EdCbEdt0
            //
            this.EdCbEdt0.Location = new System.Drawing.Point(0, 0);
            this.EdCbEdt0.Name = "EdCbEdt0";
            this.EdCbEdt0.Size = new System.Drawing.Size(162, 19);
            this.EdCbEdt0.TabIndex = 0;
            this.EdCbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            //
            // EdCbCmb0
            //
            this.EdCbCmb0.FormattingEnabled = true;
            this.EdCbCmb0.Location = new System.Drawing.Point(0, 0);
            this.EdCbCmb0.Name = "EdCbCmb0";
            this.EdCbCmb0.Size = new System.Drawing.Size(121, 20);
            this.EdCbCmb0.TabIndex = 1;
            this.EdCbCmb0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmbOnKeyDown);
            //
            // EditComboControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EdCbCmb0);
            this.Controls.Add(this.EdCbEdt0);
            this.Name = "TEdCb";
            this.Size = new System.Drawing.Size(188, 23);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

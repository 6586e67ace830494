/*
 * Stacks a text box and a combo box at the same position and shows exactly one of them, depending
 * on _isCombo. Values are read and written through whichever editor is active. SetEdt chooses the
 * mode from a DataGridView column, and for combo columns it binds that column's DataTable. OnLoad
 * sizes both editors to the control and then keeps them matched on every later resize.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
  public class TextComboEditor : UserControl
  {
    private System.ComponentModel.IContainer components = null;
    public TTextBox EdCbEdt0;
    public TComboBox EdCbCmb0;

    private bool m_isCombo;
    [DefaultValue(false)]
    public bool _isCombo { get { return m_isCombo; } set { m_isCombo = value; EdCbCmb0.Visible = value; EdCbEdt0.Visible = !value; } }

    public string _StrVal
    {
      set { if (_isCombo) { EdCbCmb0.Text = value; } else { EdCbEdt0.Text = value; } }
      get
      {
        // In combo mode this returns the selected value column "VV" passed through ConvS, not the
        // shown text. For example, a row with DD "Red" and VV "1" yields ConvS of "1"; _TextVal
        // would give "Red".
        if (_isCombo) { return AlneNix.AppStartup.Ui.ConvS(EdCbCmb0.SelectedValue, false); }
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

    public TextComboEditor()
    {
      InitializeComponent();

      // Set after InitializeComponent because the setter touches both editors; this makes the text
      // box visible first.
      _isCombo = false;
    }

    private void OnLoad(System.Object sender, System.EventArgs e)
    {
      EdCbEdt0.Location = new Point(0, 0);
      EdCbCmb0.Location = new Point(0, 0);
      EdCbEdt0.Size = Size;
      EdCbCmb0.Size = Size;
      // Subscribed only once Load runs; before that, size changes are not mirrored to the editors.
      SizeChanged += new EventHandler(OnSizeChanged);
    }

    private void OnSizeChanged(System.Object sender, System.EventArgs e)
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

    public void SetStrVal(string str)
    {
      SetFocus();
      _StrVal = str;
    }

    /// <summary>
    /// Only the setter is overridden: both editors are recolored, while the getter is inherited
    /// from the base control.
    /// </summary>
    public override Color BackColor
    {
      set
      {
        EdCbEdt0.BackColor = value;
        EdCbCmb0.BackColor = value;
      }
    }

    /// <summary>
    /// This property and the text properties below act only on the text box, so they have no effect
    /// in combo mode.
    /// </summary>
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
    /// The cast throws if the column's DataSource is not a DataTable. The display and value members
    /// are set before DataSource is assigned.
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
      if(dc is DataGridViewComboBoxColumn)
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
    /// Re-raises the child's key press as this control's own KeyDown, so handlers on
    /// TextComboEditor see keys typed in either editor.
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
      this.EdCbEdt0 = new TTextBox();
      this.EdCbCmb0 = new TComboBox();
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
      // TextComboEditor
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

/*
 * A group box that builds one radio button for each item in a packed item string and exposes the
 * selected position as _ItemIndex, which can be data-bound to a named property. SetRButton parses
 * _Items, clears the old buttons and stacks the new ones in a column with optional tooltips.
 * Do_UseBinding binds _ItemIndex to the network binding source when it contains the property name,
 * and otherwise to the one assigned through BindingSource. ReadPos binds if enabled and then
 * builds the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace AlneNix {
  public   class RadioGroupBox : GroupBox {
    AppUtilities lxu = AppStartup.Ui;
    string propertyName, items;
    /// <summary>
    /// fldItemIndex is returned before the buttons exist or when no button is checked.
    /// </summary>
    public int fldItemIndex = 0;
    private System.Windows.Forms.BindingSource bindingSource;
	  bool useSSBinding = true;
    public List<System.Windows.Forms.RadioButton> radioButtons;

    public RadioGroupBox() {  this.InitializeComponent();  }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe) {
      base.OnPaint(pe);
    }
    public String _PropertyName { get { return propertyName; } set { propertyName = value; } }
    public string _Caption { get { return this.Text; }       set { this.Text = value; } }
    public string _Items   { get { return items; }             set { items = value; } }
    /// <summary>
    /// The last checked button wins; with buttons 0–2 and button 1 checked, the getter returns 1.
    /// </summary>
    public int _ItemIndex {
      get {
        int i2 = fldItemIndex;
        if (radioButtons != null) {
          for (int i = 0; i <= radioButtons.Count - 1; i++) {
            if (radioButtons[i].Checked == true) { i2 = i; }
          }
        }
        return i2;
      }
      set {
        fldItemIndex = value;
        // Checking one button unchecks its siblings, because they share this container.
        if (radioButtons != null) { radioButtons[value].Checked = true; }
      }
    }
    public void SetRButton() {
      radioButtons = new List<RadioButton>();
      List<string> Str1 = new List<string>(); List<string> Str2 = new List<string>();
      ToolTip TTip = new System.Windows.Forms.ToolTip();
      string S1 = ""; string t1 = "";

      String S2 = _Items;
      // Each piece is split at "//" into the button text (Str1) and its tooltip (Str2).
      while (!((S2 == null) || (S2 == ""))) {
        t1 = lxu.CutStr(ref S2);
        S1 = t1;
        t1 = lxu.CutStr("//", ref S1);
        Str1.Add(t1); Str2.Add(S1);
      }

      int i2 = Str1.Count;
      // Buttons sit at 15% of the width. The vertical step uses integer division, so a height of
      // 100 with 3 items gives tops of 25, 50 and 75.
      decimal XP1 = (decimal)this.Width * 0.15M;
      decimal YP = (decimal)(this.Height / (i2 + 1));
      // Clearing both the controls and the list lets repeated calls replace the buttons rather
      // than add more.
      this.Controls.Clear();

      for (int i = 0; i <= i2 - 1; i++) {
        RadioButton rb1 = new RadioButton();
        this.Controls.Add(rb1);
        radioButtons.Add(rb1);
        radioButtons[i].AutoSize = true;
        radioButtons[i].Left = (int)XP1;
        radioButtons[i].Top = (int)YP * (i + 1);
        radioButtons[i].Name = "rBtn" + (i).ToString();
        radioButtons[i].Size = new System.Drawing.Size(Str1[i].Length, 16);
        radioButtons[i].TabIndex = 0;
        radioButtons[i].TabStop = true;
        radioButtons[i].Text = Str1[i];
        radioButtons[i].UseVisualStyleBackColor = true;
        // No new button is checked before index i, so _ItemIndex here still returns fldItemIndex
        // and exactly that button gets checked.
        radioButtons[i].Checked = (i==this._ItemIndex);
        radioButtons[i].CheckedChanged += new System.EventHandler(this.radioButtons_CheckedChanged);
        // The group widens to fit any button that would overflow, plus 8px.
        if (radioButtons[i].Left + radioButtons[i].Size.Width > (this.Width)) { this.Width = radioButtons[i].Left + radioButtons[i].Size.Width + 8; }
        if (TextExtensions.isNotNull( Str2[i])) { TTip.SetToolTip(this.radioButtons[i], Str2[i]); }       
      }
    }

		/// <summary>
		/// Acts only when the sender becomes checked on a form whose title matches one translated
		/// message. Choosing the button whose text matches another message checks and enables the
		/// direct-child InputQueryPanels; any other choice unchecks and disables them. Panels whose
		/// checkbox has the excluded texts are skipped.
		/// </summary>
		void radioButtons_CheckedChanged(object sender, System.EventArgs e) {
			if (((RadioButton)sender).TopLevelControl.Text == MessageTranslator.TransMsg(38005) &&((RadioButton)sender).Checked){
				bool b1=false; 
				if (((RadioButton)sender).Text == MessageTranslator.TransMsg(39877)){ b1=true; }
				foreach (Control c2 in  ((RadioButton)sender).TopLevelControl.Controls) {
					if (c2 is InputQueryPanel&& ((InputQueryPanel)c2).Check0.Text != "tCheck0" && ((InputQueryPanel)c2).Check0.Text != MessageTranslator.TransMsg(36949)) {
						((InputQueryPanel)c2).Check0.Checked = b1;
						((InputQueryPanel)c2).Enabled =b1;
					}
				}
			}
    }

    public void WritePos() {
    }
    /// <summary>
    /// Binds only once. Binding to a name the network source lacks, with no BindingSource assigned,
    /// ends the program through Err.Exit.
    /// </summary>
    public void Do_UseBinding() {
      if (this.DataBindings.Count == 0) {
        if (AppStartup.Network.Contains(_PropertyName)){
          bindingSource=AppStartup.NetworkBinding;
        }
        else if (bindingSource == null) {
          AppStartup.Err.Exit("Set _BS " + this.Name);
        }
        this.DataBindings.Add("_ItemIndex", bindingSource, _PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
        toolTip.SetToolTip(this, _PropertyName);
      }
    }
    public System.Windows.Forms.BindingSource BindingSource {
      get { return bindingSource; }
      set { bindingSource = value; }
    }
    /// <summary>
    /// Does nothing once bound. Any exception is reported through Err.Show instead of being thrown.
    /// </summary>
    public void ReadPos() {
      try {
        if (this.DataBindings.Count > 0) { return; }
        if (TextExtensions.isNull( _PropertyName) && _UseSSBinding) {
          lxu.MsgS(MessageTranslator.TransMsg(29113)
        + "\r\nFormName=" + this.FindForm().Name + " PearentName=" + this.Parent.Name
        + " Name=" + this.Name);
          return;
        }
        if (_UseSSBinding) { Do_UseBinding(); }
        SetRButton();
      }
      catch (Exception err) {
        AppStartup.Err.Show(MessageTranslator.TransMsg(29114), err);
      }
    }
    /// <summary>
    /// _UseSSBinding reads false whenever no property name is set, whatever the stored flag says.
    /// </summary>
    [DefaultValue(true)]
    public bool _UseSSBinding { get { if (TextExtensions.isNull( _PropertyName)) { return false; } return this.useSSBinding; } set { useSSBinding = value; } }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      this.ResumeLayout(false);

    }
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolTip toolTip;
  }
}

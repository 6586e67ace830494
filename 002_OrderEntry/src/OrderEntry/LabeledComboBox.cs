/*
 * A labeled combo box that binds its text (_StrVal) to a named property of a data source found at
 * load time, and checks typed integer input against an optional range. On Load it hooks
 * SelectedValueChanged to record macros. Then, unless bindings already exist, it checks
 * _PropertyName and calls Do_UseBinding, which picks the binding source from the network settings
 * or from the hosting form's type. CheckVal runs both when Enter is pressed and during Validating,
 * and a failure cancels the focus change. Most other properties pass straight through to
 * CaptionLabel or ComboCbx0.
 */
namespace OrderEntry {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Linq;
    using AlneNix;

    public class LabeledComboBox: System.Windows.Forms.UserControl {

        private System.Windows.Forms.BindingSource bindingSource;

        /// <summary>
        /// Spacing handed to TextBoxWithLabel.SetBx only when _LblPos is assigned; changing Gap
        /// afterward has no effect until _LblPos is set again.
        /// </summary>
        public int Gap;

        /// <summary>
        /// Records that the _PropertyName getter turned the background red, so the getter only
        /// restores Transparent on a red it set itself.
        /// </summary>
        private bool isRedShown;


        private AlneNix.AppGlobals.EditLabelPos labelPosition;


        /// <summary>
        /// Lower bound for CheckVal, applied only to ftInteger fields.
        /// </summary>
        private decimal minValue;


        /// <summary>
        /// Upper bound for CheckVal; 0 means no upper bound.
        /// </summary>
        private decimal maxValue;


        /// <summary>
        /// When this holds the enum's zero value, CheckVal skips every check.
        /// </summary>
        private AlneNix.AppGlobals.TFieldType fieldType;

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.Label CaptionLabel;
        public TComboBox ComboCbx0;

        private AlneNix.AppUtilities utilities = AlneNix.AppStartup.Ui;
        // プロパティ保持用

        private string propertyName = "";

        /// <summary>
        /// The marker ErrFlg searches for in the property name through TextExtensions.Pos.
        /// </summary>
        private string propertyNameMarker = "/";

        /// <summary>
        /// When false, Load neither warns about an empty property name nor creates a binding.
        /// </summary>
        private bool useSSBinding = true;

        public LabeledComboBox() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Acts only when no bindings exist, so calling it again does not add a second "_StrVal"
        /// binding. The source is chosen in this order: the network binding if the network settings
        /// contain the property name, then the SourceBinding or DataBinder of a DataEntryForm,
        /// BaseDockForm or BaseDockForm2 host. If none match, bindingSource keeps its earlier value
        /// (null at first) and Add is still called. The binding has formatting enabled and pushes
        /// changes on property change.
        /// </summary>
        public void Do_UseBinding() {
            if (this.DataBindings.Count == 0) {
                if (AlneNix.AppStartup.Network.Contains(this._PropertyName)) {
                    bindingSource = AlneNix.AppStartup.NetworkBinding;
                } else if (this.FindForm() is DataEntryForm) {
                    bindingSource = ((DataEntryForm)this.FindForm()).SourceBinding;
                } else if (this.FindForm() is BaseDockForm) {
                    bindingSource = ((BaseDockForm)this.FindForm()).DataBinder;
                } else if (this.FindForm() is BaseDockForm2) {
                    bindingSource = ((BaseDockForm2)this.FindForm()).DataBinder;
                }
                this.DataBindings.Add("_StrVal", bindingSource, this._PropertyName, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        private void UserControl_Load(object sender, EventArgs e) {
            if (this.DesignMode) {
                return;
            }
            // Hooked here rather than in InitializeComponent, after the design-mode return, so the
            // designer never records macros.
            this.ComboCbx0.SelectedValueChanged += new System.EventHandler
                    (this.ComboCbx0_SelectedValueChanged);
            try {
                // Bindings added by the caller or by an earlier Do_UseBinding end setup here.
                if (this.DataBindings.Count > 0) {
                    return;
                }

                // An empty property name while binding is enabled is reported with the form,
                // parent and control names, and setup stops.
                if (TextExtensions.isNull(this._PropertyName) && this._UseSSBinding) {
                    utilities.MsgS(AlneNix.MessageTranslator.TransMsg(29054)
                            + "\r\nFormName=" + this.FindForm().Name
                            + " PearentName=" + this.Parent.Name
                            + " Name=" + this.Name);
                    return;
                }

                // A name that fails the ErrFlg marker check is not bound.
                if (this.ErrFlg == true) {
                    return;
                }
                if (_UseSSBinding) {
                    Do_UseBinding();
                }

            } catch (Exception ex) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(29055)
                        + "\r\nFormName=" + this.FindForm().Name
                        + " PearentName=" + this.Parent.Name
                        + " Name=" + this.Name
                        + " PropertyName=" + _PropertyName, ex);
            }
        }

        /// <summary>
        /// True when TextExtensions.Pos returns 0 for the marker in the current property name.
        /// </summary>
        private bool ErrFlg {
            get {
                return TextExtensions.Pos(propertyName, propertyNameMarker, false) == 0;
            }
        }

        [System.ComponentModel.DefaultValue("/")]
        public string _PropertyName {
            // Reading this property has a side effect: it paints the control red while ErrFlg
            // holds and restores Transparent once it clears. Load reads it, so a bad name shows up
            // red at runtime.
            get {
                if (this.ErrFlg) {
                    if (isRedShown == false) {
                        BackColor = Color.Red;
                        isRedShown = true;
                    }
                } else {
                    if (BackColor == Color.Red) {
                        if (isRedShown == true) {
                            BackColor = Color.Transparent;
                            isRedShown = false;
                        }
                    }
                }
                return propertyName;
            }
            set {
                propertyName = value;
            }
        }

        public string _Caption {
            get {
                return CaptionLabel.Text;
            }
            set {
                CaptionLabel.Text = value;
            }
        }

        [System.ComponentModel.DefaultValue(0)]
        public decimal MinValue {
            get {
                return minValue;
            }
            set {
                minValue = value;
            }
        }

        [System.ComponentModel.DefaultValue(0)]
        public decimal MaxValue {
            get {
                return maxValue;
            }
            set {
                maxValue = value;
            }
        }

        public AlneNix.AppGlobals.TFieldType _FieldType {
            get {
                return fieldType;
            }
            set {
                fieldType = value;
            }
        }

        /// <summary>
        /// Maps a field type to a short tag: string, memo and blob give "(Str)"; integer and
        /// autoinc give "(Int)"; double, decimal, float and currency give "(Dcm)"; every other type
        /// gives "".
        /// </summary>
        public string FTyp(AlneNix.AppGlobals.TFieldType ft) {
            string T = "";
            switch (ft) {
                case AlneNix.AppGlobals.TFieldType.ftString:
                case AlneNix.AppGlobals.TFieldType.ftMemo:
                case AlneNix.AppGlobals.TFieldType.ftBlob:
                    T = "(Str)";
                    break;
                default:
                    if (ft == AlneNix.AppGlobals.TFieldType.ftInteger
                            || ft == AlneNix.AppGlobals.TFieldType.ftAutoInc) {
                        T = "(Int)";
                    } else if (ft == AlneNix.AppGlobals.TFieldType.ftDouble
                            || ft == AlneNix.AppGlobals.TFieldType.ftDecimal
                            || ft == AlneNix.AppGlobals.TFieldType.ftFloat
                            || ft == AlneNix.AppGlobals.TFieldType.ftCurrency) {
                        T = "(Dcm)";
                    }
                    break;
            }
            return T;
        }

        [System.ComponentModel.Localizable(true)]
        public System.Windows.Forms.ImeMode _ImeMode {
            get {
                return this.ImeMode;
            }
            set {
                this.ImeMode = value;
                this.ComboCbx0.ImeMode = value;
            }
        }

        /// <summary>
        /// The property Do_UseBinding binds to. It reads and writes the combo's Text, not its
        /// SelectedValue.
        /// </summary>
        public string _StrVal {
            get {
                return ComboCbx0.Text;
            }
            set {
                ComboCbx0.Text = value;
            }
        }

        /// <summary>
        /// Both 0 and any value wider than the control become the control's width. With Width 246,
        /// setting 300 gives 246 and setting 100 gives 100.
        /// </summary>
        public int ComboWidth {
            get {
                return this.ComboCbx0.Width;
            }
            set {
                if (value == 0 || value > this.Width) {
                    value = this.Width;
                }
                this.ComboCbx0.Width = value;
            }
        }

        /// <summary>
        /// Assigning it repositions the label and combo through TextBoxWithLabel.SetBx, using the
        /// current Gap.
        /// </summary>
        public AlneNix.AppGlobals.EditLabelPos _LblPos {
            get {
                return labelPosition;
            }
            set {
                labelPosition = value;
                TextBoxWithLabel.SetBx(CaptionLabel, ComboCbx0, labelPosition, Gap);
            }
        }

        /// <summary>
        /// The getter joins item strings with a comma after each, so items "A" and "B" give "A,B,".
        /// The setter clears the items, then keeps cutting comma-separated pieces off a working
        /// copy with CutStr until the copy is null or empty, adding each piece as an item.
        /// </summary>
        public string _PullDownList {
            get {
                string I = "";
                foreach (object o in this.ComboCbx0.Items) {
                    I += o.ToString() + ",";
                }
                return I;
            }
            set {
                string T;
                string S;
                ComboCbx0.Items.Clear();
                T = value;
                while (AlneNix.TextExtensions.isNotNull(T)) {
                    S = utilities.CutStr(",", ref T, false);
                    ComboCbx0.Items.Add(S);
                }
            }
        }

        // フォント等が親のパネルの設定値を取得して使われる用にする
        [System.ComponentModel.AmbientValue("")]
        [System.Runtime.InteropServices.DispId(-512)]
        public System.Drawing.Font LabelFont {
            get {
                return this.CaptionLabel.Font;
            }
            set {
                this.CaptionLabel.Font = value;
            }
        }

        [System.ComponentModel.AmbientValue("")]
        [System.Runtime.InteropServices.DispId(-512)]
        public System.Drawing.Font CmbBxFont {
            get {
                return this.ComboCbx0.Font;
            }
            set {
                this.ComboCbx0.Font = value;
            }
        }

        [System.Runtime.InteropServices.DispId(-513)]
        public System.Drawing.Color LabelForeColor {
            get {
                return this.CaptionLabel.ForeColor;
            }
            set {
                this.CaptionLabel.ForeColor = value;
            }
        }

        [System.Runtime.InteropServices.DispId(-513)]
        public System.Drawing.Color CmbBxForeColor {
            get {
                return this.ComboCbx0.ForeColor;
            }
            set {
                this.ComboCbx0.ForeColor = value;
            }
        }

        // デフォルトのＴｒｕｅ以外を使用する場合は初めからＦｌａｓｅにセットしておくこと！！！！！！！
        [System.ComponentModel.DefaultValue(true)]
        public bool _UseSSBinding {
            get {
                return useSSBinding;
            }
            set {
                useSSBinding = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public object DataSource {
            get {
                return this.ComboCbx0.DataSource;
            }
            set {
                this.ComboCbx0.DataSource = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string ValueMember {
            get {
                return this.ComboCbx0.ValueMember;
            }
            set {
                this.ComboCbx0.ValueMember = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string DisplayMember {
            get {
                return this.ComboCbx0.DisplayMember;
            }
            set {
                this.ComboCbx0.DisplayMember = value;
            }
        }

        public int SelectedIndex {
            get {
                return this.ComboCbx0.SelectedIndex;
            }
            set {
                this.ComboCbx0.SelectedIndex = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public object SelectedValue {
            get {
                return this.ComboCbx0.SelectedValue;
            }
            set {
                this.ComboCbx0.SelectedValue = value;
            }
        }

        public System.Windows.Forms.ComboBox.ObjectCollection Items {
            get {
                return this.ComboCbx0.Items;
            }
        }

        [System.ComponentModel.DefaultValue(106)]
        public int DropDownHeight {
            get {
                return this.ComboCbx0.DropDownHeight;
            }
            set {
                this.ComboCbx0.DropDownHeight = value;
            }
        }

        public int DropDownWidth {
            get {
                return this.ComboCbx0.DropDownWidth;
            }
            set {
                this.ComboCbx0.DropDownWidth = value;
            }
        }

        /// <summary>
        /// Empty text always passes. Only ftInteger gets checked; other nonzero types pass without
        /// a message. The text goes through ConvD and then ConvI, and each failure appends a
        /// translated message. The range test runs only after both conversions succeed and at least
        /// one limit is nonzero. With Min 1 and Max 10, "12" fails on the upper limit and "0" on
        /// the lower; with Min 5 and Max 0, "100" passes and "3" fails. On failure the messages are
        /// shown and false is returned.
        /// </summary>
        public bool CheckVal() {
            if (_StrVal == "") {
                return true;
            }
            bool T = true;
            if (fieldType != 0) {
                string S = "";
                decimal D = decimal.Zero;
                bool converted = true;
                if (_FieldType == AlneNix.AppGlobals.TFieldType.ftInteger) {
                    try {
                        D = utilities.ConvD(_StrVal);
                    } catch {
                        S = AlneNix.MessageTranslator.TransMsg(29056);
                        converted = false;
                    }
                }
                if (converted && _FieldType == AlneNix.AppGlobals.TFieldType.ftInteger) {
                    try {
                        // D is overwritten by the integer conversion, so the range test compares
                        // the ConvI result.
                        D = utilities.ConvI(_StrVal);
                    } catch {
                        S += AlneNix.MessageTranslator.TransMsg(29057);
                        converted = false;
                    }
                }
                // Both limits at 0 means no range check; a MaxValue of 0 sets no upper bound.
                if (converted && _FieldType == AlneNix.AppGlobals.TFieldType.ftInteger
                        && (MinValue != decimal.Zero || MaxValue != decimal.Zero)) {
                    if (D < MinValue) {
                        S += MinValue + AlneNix.MessageTranslator.TransMsg(29058);
                    } else if (MaxValue != decimal.Zero && D > MaxValue) {
                        S += MaxValue + AlneNix.MessageTranslator.TransMsg(29059);
                    }
                }
                // Passes only when no message was collected.
                T = S == "";
                if (T == false) {
                    utilities.MsgS(S);
                }
            }
            return T;
        }

        /// <summary>
        /// Enter (char 13) runs CheckVal, and on failure focus returns to this control after the
        /// message.
        /// </summary>
        private void ComboCbx0_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (e.KeyChar == 13 && this.CheckVal() == false) {
                this.Focus();
            }
        }

        /// <summary>
        /// Cancelling keeps focus here until the value passes CheckVal.
        /// </summary>
        private void TextColumn1_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            if (this.CheckVal() == false) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Every change of selected value records a macro through the shared form manager.
        /// </summary>
        private void ComboCbx0_SelectedValueChanged(object sender, EventArgs e) {
            SharedState.Vocabulary.WriteMacro(this, true);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPress, Load and Validating are wired here; SelectedValueChanged is wired in Load
        /// instead.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.ComboCbx0 = new TComboBox();
            this.SuspendLayout();
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new System.Drawing.Point(1, 5);
            this.CaptionLabel.Name = "lbl0";
            this.CaptionLabel.Size = new System.Drawing.Size(45, 12);
            this.CaptionLabel.TabIndex = 0;
            this.CaptionLabel.Text = "lCmbBx";
            this.ComboCbx0.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.ComboCbx0.FormattingEnabled = true;
            this.ComboCbx0.Location = new System.Drawing.Point(123, 0);
            this.ComboCbx0.Name = "ComboCbx0";
            this.ComboCbx0.Size = new System.Drawing.Size(123, 20);
            this.ComboCbx0.TabIndex = 1;
            this.ComboCbx0.KeyPress += new KeyPressEventHandler(this.ComboCbx0_KeyPress);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ComboCbx0);
            this.Controls.Add(this.CaptionLabel);
            this.Name = "TCombo";
            this.Size = new System.Drawing.Size(246, 20);
            this.Load += new System.EventHandler(this.UserControl_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.TextColumn1_Validating);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
} // End of OrderEntry_LabeledComboBox

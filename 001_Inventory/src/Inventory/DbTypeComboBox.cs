/*
 * Pairs a caption label with a combo box and ties the combo's text, as _StrVal, to a named
 * setting. At load, a control with no binding yet and a usable _PropertyName is bound by
 * Do_UseBinding, either to the shared BNN source or to the hosting form's BSS. CheckVal converts
 * and range-checks the text; Enter and Validating both call it, and Validating cancels on failure.
 * Each change of selected value is written out as a macro step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// A caption label with a combo box, bound to a setting by _PropertyName like
    /// LabeledEditControl.
    /// </summary>
    public class DbTypeComboBox : UserControl
    {
        private BindingSource bindingSource;

        /// <summary>
        /// Spacing passed to LabeledEditControl.SetBx when the box width or label position changes;
        /// changing Gap alone does not re-lay the control.
        /// </summary>
        public int Gap;

        /// <summary>
        /// Records that the getter of _PropertyName painted the control red, so red is set once and
        /// only reverted when that getter set it.
        /// </summary>
        private bool isRedShown;

        private AppGlobals.EditLabelPos labelPosition;

        /// <summary>
        /// Lower and upper limits used by CheckVal; 0 in both turns the range check off.
        /// </summary>
        private decimal minValue;

        private decimal maxValue;

        /// <summary>
        /// While this holds the enum's zero value, CheckVal makes no checks at all.
        /// </summary>
        private AppGlobals.TFieldType fieldType;

        private System.ComponentModel.IContainer components;

        public Label CaptionLabel;
        public TComboBoxLib ComboCbx0;

        private AppUtilities utilities = AppGlobals.UL;

        private string propertyName = "";

        /// <summary>
        /// ErrFlg compares the position of this marker in propertyName with 0 through
        /// TextExtensions.Pos.
        /// </summary>
        private string propertyNameMarker = "/";

        /// <summary>
        /// When false, Load neither binds nor reports a missing name.
        /// </summary>
        private bool useSSBinding = true;

        public DbTypeComboBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Binds _StrVal once: names listed in AppGlobals.NN bind to the shared BNN source, any
        /// other name to the BSS of the hosting form.
        /// </summary>
        public void Do_UseBinding()
        {
            // Only an unbound control is bound, so calling this again does not add a second
            // binding for _StrVal.
            if (this.DataBindings.Count == 0)
            {
                // Names known to AppGlobals.NN are tested first, so such a name binds to BNN even
                // on a form that has its own BSS.
                if (AppGlobals.NN.Contains(this._PropertyName))
                {
                    bindingSource = AppGlobals.BNN;
                }
                else if (this.FindForm() is TemplatePage)
                {
                    // TemplatePage is tested before BaseForm and BindingFormC; the first matching
                    // form type supplies the source.
                    bindingSource = ((TemplatePage)this.FindForm()).BSS;
                }
                else if ((object)this.FindForm() is BaseForm)
                {
                    bindingSource = ((BaseForm)this.FindForm()).BSS;
                }
                else if ((object)this.FindForm() is BindingFormC)
                {
                    bindingSource = ((BindingFormC)this.FindForm()).BSS;
                }
                // Binds _StrVal to the member named by _PropertyName with formatting on;
                // OnPropertyChanged writes to the source whenever the binding sees the property
                // change, not only on validation.
                this.DataBindings.Add("_StrVal", bindingSource, this._PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        private void UserControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // Hooked at load, so values set while the form is built are not recorded as macro
            // steps.
            this.ComboCbx0.SelectedValueChanged += new EventHandler(this.ComboCbx0_SelectedValueChanged);
            try
            {
                // A control that already has a binding, for example from an earlier call to
                // Do_UseBinding, is left as it is.
                if (this.DataBindings.Count > 0)
                {
                    return;
                }

                // A control that should bind but has no property name is reported with its form,
                // parent and name.
                if (TextExtensions.isNull(this._PropertyName) && this._UseSSBinding)
                {
                    utilities.MsgS(MessageTranslator.TransMsg(29054)
                            + "\r\nFormName=" + this.FindForm().Name
                            + " PearentName=" + this.Parent.Name
                            + " Name=" + this.Name);
                    return;
                }

                // A name starting with the marker "/" counts as not set.
                if (this.ErrFlg)
                {
                    return;
                }
                // Binding happens only when _UseSSBinding is true; by this point the name is known
                // to be set.
                if (_UseSSBinding)
                {
                    Do_UseBinding();
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while binding is shown together with the form, parent,
                // control and property name.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(29055)
                        + "\r\nFormName=" + this.FindForm().Name
                        + " PearentName=" + this.Parent.Name
                        + " Name=" + this.Name
                        + " PropertyName=" + _PropertyName, ex);
            }
        }

        private bool ErrFlg
        {
            get
            {
                // Read by the getter of _PropertyName and by Load, so both agree on whether the
                // name counts as set.
                return TextExtensions.Pos(propertyName, propertyNameMarker, false) == 0;
            }
        }

        [DefaultValue("/")]
        public string _PropertyName
        {
            // Reading the name shows the control red while it is unset and clears the red once a
            // name is given.
            get
            {
                if (this.ErrFlg)
                {
                    if (isRedShown == false)
                    {
                        // Red is applied once per unset period, tracked by isRedShown.
                        BackColor = Color.Red;
                        isRedShown = true;
                    }
                }
                else
                {
                    // Reverts only when the control is still red and the red came from this
                    // getter, so a BackColor chosen elsewhere is kept.
                    if (BackColor == Color.Red && isRedShown)
                    {
                        BackColor = Color.Transparent;
                        isRedShown = false;
                    }
                }
                return propertyName;
            }
            set
            {
                // Setting the name does not repaint; the colour follows on the next read.
                propertyName = value;
            }
        }

        public string _Caption
        {
            get { return CaptionLabel.Text; }
            set { CaptionLabel.Text = value; }
        }

        [DefaultValue(0)]
        public decimal _Min
        {
            get { return minValue; }
            set { minValue = value; }
        }

        [DefaultValue(0)]
        public decimal _Max
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public AppGlobals.TFieldType _FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        [Localizable(true)]
        public ImeMode _ImeMode
        {
            get { return this.ImeMode; }
            set
            {
                // The IME mode goes to both the user control and the combo, so typing into the
                // combo uses it.
                this.ImeMode = value;
                this.ComboCbx0.ImeMode = value;
            }
        }

        public string _StrVal
        {
            // _StrVal reads and writes the combo's Text, not its SelectedValue.
            get { return ComboCbx0.Text; }
            set { ComboCbx0.Text = value; }
        }

        public int _BxWidth
        {
            get { return this.ComboCbx0.Width; }
            set
            {
                // 0 or a width past the control means the whole control width.
                if (value == 0 || value > this.Width)
                {
                    // For example, a control width of 246 and a requested 300 give a box width of
                    // 246.
                    value = this.Width;
                }
                this.ComboCbx0.Width = value;
                // After the width changes, SetBx re-places the label and box with the current
                // label position and Gap.
                LabeledEditControl.SetBx(CaptionLabel, ComboCbx0, labelPosition, Gap);
            }
        }

        public AppGlobals.EditLabelPos _LblPos
        {
            get { return labelPosition; }
            set
            {
                // Changing the label position re-lays label and box at once with the current Gap.
                labelPosition = value;
                LabeledEditControl.SetBx(CaptionLabel, ComboCbx0, labelPosition, Gap);
            }
        }

        /// <summary>
        /// The items joined with a trailing comma ("a,b,"); setting splits the text at the commas.
        /// </summary>
        public string _PullDownList
        {
            get
            {
                string I = "";
                foreach (object o in this.ComboCbx0.Items)
                {
                    // Each item adds its ToString and a comma, so items a and b give "a,b,", and
                    // an empty list gives "".
                    I += o.ToString() + ",";
                }
                return I;
            }
            set
            {
                string T;
                string S;
                // The list is cleared first, so setting replaces the items rather than adding to
                // them.
                ComboCbx0.Items.Clear();
                T = value;
                while (TextExtensions.isNotNull(T))
                {
                    // Each pass cuts the text up to the next comma off T and adds it; the loop
                    // stops when T is empty, so "a,b," yields items a and b.
                    S = utilities.CutStr(",", ref T, false);
                    ComboCbx0.Items.Add(S);
                }
            }
        }

        [AmbientValue("")]
        public Font LabelFont
        {
            get { return this.CaptionLabel.Font; }
            set { this.CaptionLabel.Font = value; }
        }

        [AmbientValue("")]
        public Font CmbBxFont
        {
            get { return this.ComboCbx0.Font; }
            set { this.ComboCbx0.Font = value; }
        }

        public Color LabelForeColor
        {
            get { return this.CaptionLabel.ForeColor; }
            set { this.CaptionLabel.ForeColor = value; }
        }

        public Color CmbBxForeColor
        {
            get { return this.ComboCbx0.ForeColor; }
            set { this.ComboCbx0.ForeColor = value; }
        }

        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            get { return useSSBinding; }
            set { useSSBinding = value; }
        }

        [DefaultValue("")]
        public object DataSource
        {
            get { return this.ComboCbx0.DataSource; }
            set { this.ComboCbx0.DataSource = value; }
        }

        [DefaultValue("")]
        public string ValueMember
        {
            get { return this.ComboCbx0.ValueMember; }
            set { this.ComboCbx0.ValueMember = value; }
        }

        [DefaultValue("")]
        public string DisplayMember
        {
            get { return this.ComboCbx0.DisplayMember; }
            set { this.ComboCbx0.DisplayMember = value; }
        }

        public int SelectedIndex
        {
            get { return this.ComboCbx0.SelectedIndex; }
            set { this.ComboCbx0.SelectedIndex = value; }
        }

        [DefaultValue("")]
        public object SelectedValue
        {
            get { return this.ComboCbx0.SelectedValue; }
            set { this.ComboCbx0.SelectedValue = value; }
        }

        public int DropDownWidth
        {
            get { return this.ComboCbx0.DropDownWidth; }
            set { this.ComboCbx0.DropDownWidth = value; }
        }

        /// <summary>
        /// An empty value always passes; the number and range checks apply to integer fields
        /// only.
        /// </summary>
        public bool CheckVal()
        {
            // Empty text passes even when a minimum is set, so the field can be left blank.
            if (_StrVal == "")
            {
                return true;
            }
            bool T = true;
            if (fieldType != 0)
            {
                string S = "";
                decimal D = decimal.Zero;
                bool converted = true;
                if (_FieldType == AppGlobals.TFieldType.ftInteger)
                {
                    try
                    {
                        // The text is tried first as a decimal; ConvI runs only if that worked,
                        // and each failure adds its own message to S.
                        D = utilities.ConvD(_StrVal);
                    }
                    catch
                    {
                        S = MessageTranslator.TransMsg(29056);
                        converted = false;
                    }
                }
                if (converted && _FieldType == AppGlobals.TFieldType.ftInteger)
                {
                    try
                    {
                        D = utilities.ConvI(_StrVal);
                    }
                    catch
                    {
                        S += MessageTranslator.TransMsg(29057);
                        converted = false;
                    }
                }
                // Both limits at 0 means no range check; a _Max of 0 sets no upper bound.
                if (converted && (_Min != decimal.Zero || _Max != decimal.Zero))
                {
                    // With _Min 1 and _Max 10, "0" adds the minimum message, "12" adds the maximum
                    // message and "5" passes; with _Min 1 and _Max 0, "1000" passes because no
                    // upper bound applies.
                    if (D < _Min)
                    {
                        S += _Min + MessageTranslator.TransMsg(29058);
                    }
                    else if (_Max != decimal.Zero && D > _Max)
                    {
                        S += _Max + MessageTranslator.TransMsg(29059);
                    }
                }
                // All collected messages are shown together in one box, and the result is false
                // whenever any was added.
                T = S == "";
                if (T == false)
                {
                    utilities.MsgS(S);
                }
            }
            return T;
        }

        private void ComboCbx0_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter on an invalid value keeps the focus here.
            if (e.KeyChar == 13 && this.CheckVal() == false)
            {
                this.Focus();
            }
        }

        private void On_Validating(object sender, CancelEventArgs e)
        {
            if (this.CheckVal() == false)
            {
                // Cancelling Validating keeps the focus in this control until the value passes
                // CheckVal.
                e.Cancel = true;
            }
        }

        private void ComboCbx0_SelectedValueChanged(object sender, EventArgs e)
        {
            // Records the control's new state as a macro step through the main library.
            StaticLoader.MainLibrary.WriteMacro(this, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combo is anchored on all four sides so it stretches with the control; KeyPress, Load
        /// and Validating are hooked here, while SelectedValueChanged waits until Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CaptionLabel = new Label();
            this.ComboCbx0 = new TComboBoxLib();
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
            this.Validating += new CancelEventHandler(this.On_Validating);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

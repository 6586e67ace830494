/*
 * Wraps a caption label and an EditComboControl into one input field that binds its _StrVal to a
 * data source, checks the text by field type and range, and moves focus between sibling fields on
 * Enter and arrow keys. The constructor sends key, text and selection events from the inner
 * editor's two boxes to the outer control's handlers, so On_KeyPress, On_KeyUp and _StrValChanged
 * see input from either box. On load the control picks a BindingSource, either a global one or the
 * host form's, and binds _StrVal to _PropertyName. CheckVal runs on Validating and on Enter. SetBx
 * places the label according to _LblPos, and ButtonEditControl adds a button beside the box and
 * redoes that layout on every resize.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using AlneNix;
using static AlneNix.TextExtensions;

namespace Inventory
{
    public partial class LabeledEditControl : UserControl
    {
        /// <summary>
        /// Data member that _StrVal binds to; it is read through _PropertyName, whose getter also
        /// colours the control.
        /// </summary>
        private string propertyName = "";

        /// <summary>
        /// Text whose Pos in propertyName being 0 marks the control as not yet given a real
        /// property name; see IsPropertyNameUnset.
        /// </summary>
        private string unsetMarker = "/";

        /// <summary>
        /// Tooltip text that On_Load applies to the control and its inner parts when it is not
        /// null.
        /// </summary>
        private string hintMsg;

        /// <summary>
        /// Set only when the _PropertyName getter painted the background red, so the getter
        /// restores Transparent only for a red it applied itself.
        /// </summary>
        private bool markedUnset;

        /// <summary>
        /// Where the caption sits relative to the box; every write through _LblPos reruns SetBx.
        /// </summary>
        private AppGlobals.EditLabelPos labelPos;
        /// <summary>
        /// Lower bound for the range check in CheckVal; when both this and maxValue are 0 the range
        /// check is skipped entirely.
        /// </summary>
        private decimal minValue;

        /// <summary>
        /// Upper bound; 0 means no upper limit, as long as minValue is not also 0.
        /// </summary>
        private decimal maxValue;

        /// <summary>
        /// Value that CheckVal writes into an empty ftDecimal field, and truncated toward zero for
        /// ftInteger (3.7 becomes "3", -3.7 becomes "-3").
        /// </summary>
        private decimal defNum;

        /// <summary>
        /// Chooses the check CheckVal applies; ftWideString skips every check.
        /// </summary>
        private AppGlobals.TFieldType fieldType;

        private int rowCount;

        /// <summary>
        /// Caption width remembered by TEdit_OnSizeChanged for the Left layout; it stays 0 until
        /// the first resize.
        /// </summary>
        private int labelWidth;

        /// <summary>
        /// Value saved by TextHidden when it blanks the box, and written back when TextHidden is
        /// set false.
        /// </summary>
        private string hiddenText = "";

        /// <summary>
        /// Raw flag; _UseSSBinding reports false whenever _PropertyName is null, whatever this
        /// holds.
        /// </summary>
        private bool useSSBinding = true;

        public LabeledEditControl()
        {
            InitializeComponent();
            // InitializeComponent only hooks the composite editor, so these lines also hook its
            // inner edit box and combo box, letting Enter and arrow keys typed into either one
            // reach On_KeyPress and On_KeyUp.
            EdtiEdCb0.EdCbEdt0.KeyPress += new KeyPressEventHandler(this.On_KeyPress);
            EdtiEdCb0.EdCbCmb0.KeyPress += new KeyPressEventHandler(this.On_KeyPress);
            EdtiEdCb0.EdCbEdt0.KeyUp += new KeyEventHandler(this.On_KeyUp);
            EdtiEdCb0.EdCbCmb0.KeyUp += new KeyEventHandler(this.On_KeyUp);
            // Typing in the text box and picking in the combo box both count as a change of
            // _StrVal.
            EdtiEdCb0.EdCbEdt0.TextChanged += (s, e) => _StrValChanged?.Invoke(this, e);
            EdtiEdCb0.EdCbCmb0.SelectedValueChanged += (s, e) => _StrValChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised when _StrVal changes: the OnPropertyChanged binding of Do_UseBinding writes the
        /// source back on it (Mono's binding has no other trigger in that mode).
        /// </summary>
        public event EventHandler _StrValChanged;

        /// <summary>
        /// Source that _StrVal is bound to, picked by Do_UseBinding.
        /// </summary>
        private BindingSource bindingSource;

        public void Do_UseBinding()
        {
            // Binds only once: nothing happens if any binding already exists. The source is chosen
            // in order: AppGlobals.BNN when AppGlobals.NN lists the property name, otherwise the
            // BSS of the host form when that form is a TemplatePage, BaseForm or BindingFormC.
            if (!(this.DataBindings.Count > 0))
            {
                if (AppGlobals.NN.Contains(_PropertyName)) // 代表原本的做法
                {
                    bindingSource = AppGlobals.BNN;
                }
                else if (this.FindForm() is TemplatePage) // 代表及新的作法
                {
                    // 接XSS window의 BindingSource
                    bindingSource = ((TemplatePage)this.FindForm()).BSS;
                }
                else if ((object)this.FindForm() is BaseForm) // 代表及新的作法
                {
                    // 接XSS window의 BindingSource
                    bindingSource = ((BaseForm)this.FindForm()).BSS;
                }
                else if ((object)this.FindForm() is BindingFormC) // 代表及新的作法
                {
                    // 接XSS window의 BindingSource
                    bindingSource = ((BindingFormC)this.FindForm()).BSS;
                }

                // Formatting is enabled, and OnPropertyChanged makes each _StrValChanged write the
                // value straight back to the source instead of waiting for validation.
                this.DataBindings.Add("_StrVal", bindingSource, _PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        /// <summary>
        /// Shared helper used for message boxes and for the IsDate, IsDcm and IsInt checks in
        /// CheckVal.
        /// </summary>
        AppUtilities messages = AppGlobals.UL;

        private void On_Load(object sender, EventArgs e)
        {
            // In the designer the control never binds, never adds tooltips and never hooks the
            // resize handler.
            if (this.DesignMode)
            {
                return;
            }

            try
            {
                // A binding added elsewhere takes priority; returning here inside the try also
                // skips the SizeChanged hookup at the end of the method.
                if (this.DataBindings.Count > 0)
                {
                    return;
                }

                if (TextExtensions.isNull(_PropertyName) && _UseSSBinding == true)
                {
                    messages.MsgS(
                        MessageTranslator.TransMsg(29069) + "\r\n" +
                        "FormName=" + this.FindForm().Name +
                        " PearentName=" + this.Parent.Name +
                        " Name=" + this.Name
                    );

                    return;
                }

                // A property name still carrying the unset marker leaves the control unbound;
                // reading _PropertyName above has already painted the background red.
                if (IsPropertyNameUnset)
                {
                    return;
                }

                if (_UseSSBinding)
                {
                    Do_UseBinding();
                }

                // 工具提示語
                if (TextExtensions.isNotNull(_HintMsg))
                {
                    // One ToolTip is registered on the outer control, on the caption and on each
                    // inner editor, so the hint shows wherever the pointer rests.
                    ToolTip hp = new ToolTip();
                    hp.SetToolTip(this, _HintMsg);
                    hp.SetToolTip(CaptionLabel, _HintMsg);
                    hp.SetToolTip(EdtiEdCb0, _HintMsg);
                    hp.SetToolTip(EdtiEdCb0.EdCbEdt0, _HintMsg);
                    hp.SetToolTip(EdtiEdCb0.EdCbCmb0, _HintMsg);
                }
            }
            catch (Exception err)
            {
                // Any failure while binding is reported with the form, parent, control and
                // property names, and loading then continues below.
                AppGlobals.Err.Show(
                    MessageTranslator.TransMsg(29070) +
                    "\r\n" +
                    "FormName=" + this.FindForm().Name +
                    " PearentName=" + this.Parent.Name +
                    " Name=" + this.Name +
                    " PropertyName=" + _PropertyName,
                    err, 0
                );
            }

            if (this != null)
            {
                // Hooked only after the try block finishes or its error has been reported; the
                // early returns above leave it unhooked.
                this.SizeChanged += new System.EventHandler(this.TEdit_OnSizeChanged);
            }
        }

        /// <summary>
        /// Only the Left layout keeps the caption a fixed width; the other positions rely on
        /// docking. The first resize records the label width (Width 246 with BoxWidth 123 gives
        /// 123), and later resizes give the box whatever is left (Width 300 then gives BoxWidth
        /// 177).
        /// </summary>
        private void TEdit_OnSizeChanged(object sender, EventArgs e)
        {
            if (this._LblPos != AlneNix.AppGlobals.EditLabelPos.Left)
            {
                return;
            }

            if (this.labelWidth <= 0)
            {
                this.labelWidth = this.Width - this.BoxWidth;
            }
            else
            {
                this.BoxWidth = this.Width - this.labelWidth;
            }
        }

        public string _HintMsg
        {
            get
            {
                return this.hintMsg;
            }
            set
            {
                this.hintMsg = value;
            }
        }

        /// <summary>
        /// True when Pos finds the unset marker at 0 in the raw field; it reads the field, not
        /// _PropertyName, so it has no effect on colour.
        /// </summary>
        bool IsPropertyNameUnset
        {
            get
            {
                return propertyName.Pos(unsetMarker, false) == 0;
            }
        }


        [DefaultValue("/")]
        public string _PropertyName
        {
            get
            {
                // Each read of the property also checks it visibly: an unset name paints the
                // control red once, and a valid name clears only a red that this getter applied.
                if (IsPropertyNameUnset == true)
                {
                    if (!this.markedUnset)
                    {
                        this.BackColor = System.Drawing.Color.Red;
                        this.markedUnset = true;
                    }
                }
                else
                {
                    if (this.BackColor == System.Drawing.Color.Red && this.markedUnset == true)
                    {
                        this.BackColor = System.Drawing.Color.Transparent;
                        this.markedUnset = false;
                    }
                }

                return this.propertyName;
            }
            set
            {
                this.propertyName = value;
            }
        }

        public void SetCmb(DataGridViewComboBoxColumn dc)
        {
            EdtiEdCb0.SetCmb(dc);
        }

        public void SetEdt(DataGridViewColumn dc)
        {
            EdtiEdCb0.SetEdt(dc);
        }

        public void WritePos() { }
        public void ReadPos() { }

        /// <summary>
        /// Cancelling keeps focus in the control until CheckVal accepts the value.
        /// </summary>
        protected void On_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!CheckVal())
            {
                e.Cancel = true;
            }
        }

        public string _Caption
        {
            get
            {
                return this.CaptionLabel.Text;
            }
            set
            {
                this.CaptionLabel.Text = value;
            }
        }

        //FYI, 提供TEdit内置的Edit组件Anchor属性
        [System.ComponentModel.DefaultValue(0)]
        public AnchorStyles _TBx0AnchorStyle
        {
            get
            {
                return this.EdtiEdCb0.Anchor;
            }
            set
            {
                this.EdtiEdCb0.Anchor = value;
            }
        }
        public decimal MinValue
        {
            get
            {
                return this.minValue;
            }
            set
            {
                this.minValue = value;
            }
        }

        [DefaultValue(0)]
        public decimal MaxValue
        {
            get
            {
                return this.maxValue;
            }
            set
            {
                this.maxValue = value;
            }
        }

        public decimal _DefNum
        {
            get
            {
                return this.defNum;
            }
            set
            {
                this.defNum = value;
            }
        }

        public AppGlobals.TFieldType _FieldType
        {
            get
            {
                return this.fieldType;
            }
            set
            {
                this.fieldType = value;
            }
        }

        public int _RowCount
        {
            get
            {
                return this.rowCount;
            }
            set
            {
                this.rowCount = value;
            }
        }

        /// <summary>
        /// Maps a field type to a short tag: dates, memos and blobs count as "(Str)", and
        /// ftWideString or any other unlisted type gives an empty string.
        /// </summary>
        public string GetFieldTypeTag(AppGlobals.TFieldType ft)
        {
            string result = "";

            if (TextExtensions.In(ft,
                AppGlobals.TFieldType.ftString,
                AppGlobals.TFieldType.ftDate,
                AppGlobals.TFieldType.ftDate99,
                AppGlobals.TFieldType.ftMemo,
                AppGlobals.TFieldType.ftBlob
            ))
            {
                result = "(Str)";
            }
            else if (TextExtensions.In(ft,
                AppGlobals.TFieldType.ftInteger,
                AppGlobals.TFieldType.ftAutoInc
            ))
            {
                result = "(Int)";
            }
            else if (TextExtensions.In(ft,
                AppGlobals.TFieldType.ftDouble,
                AppGlobals.TFieldType.ftDecimal,
                AppGlobals.TFieldType.ftFloat,
                AppGlobals.TFieldType.ftCurrency
            ))
            {
                result = "(Dcm)";
            }

            return result;
        }
        /// <summary>
        /// Places the caption and docks the box to the side opposite the label, so the box runs
        /// along that edge. gap is the caption's left offset for Left, Upper and Lower; for Right
        /// the caption starts 6 pixels past the box, so a box 123 wide puts it at x 129.
        /// </summary>
        public static void SetBx(System.Windows.Forms.Control Lbl, System.Windows.Forms.Control Bx, AppGlobals.EditLabelPos lPs, int gap)
        {
            if (lPs == AppGlobals.EditLabelPos.Left)
            {
                Lbl.Location = new System.Drawing.Point(gap, 3);
                Bx.Dock = System.Windows.Forms.DockStyle.Right;
            }
            else if (lPs == AppGlobals.EditLabelPos.Right)
            {
                Lbl.Location = new System.Drawing.Point(Bx.Width + 6, 3); //3 + 3
                Bx.Dock = System.Windows.Forms.DockStyle.Left;
            }
            else if (lPs == AppGlobals.EditLabelPos.Upper)
            {
                Lbl.Location = new System.Drawing.Point(gap, 3);
                Bx.Dock = System.Windows.Forms.DockStyle.Bottom;
            }
            else if (lPs == AppGlobals.EditLabelPos.Lower)
            {
                // The caption sits 2 pixels below the box, which is docked to the top.
                Lbl.Location = new System.Drawing.Point(gap, Bx.Height + 2);
                Bx.Dock = System.Windows.Forms.DockStyle.Top;
            }
        }

        [Localizable(true)]
        public ImeMode _ImeMode
        {
            get
            {
                return this.EdtiEdCb0.ImeMode;
            }
            set
            {
                this.EdtiEdCb0.ImeMode = value;
            }
        }
        /// <summary>
        /// Left offset of the caption passed to SetBx; it is 0 unless set.
        /// </summary>
        public int Gap;
        public Label CaptionLabel;
        public EditComboControl EdtiEdCb0;

        public string _StrVal
        {
            get
            {
                return this.EdtiEdCb0._StrVal;
            }
            set
            {
                this.EdtiEdCb0._StrVal = value;
            }
        }
        public string _TextVal
        {
            get
            {
                return this.EdtiEdCb0._TextVal;
            }
        }

        public void SetFocus()
        {
            this.EdtiEdCb0.SetFocus();
        }

        /// <summary>
        /// Focuses the inner editor first and then writes the value through _StrVal.
        /// </summary>
        public void SetStrVal(string str)
        {
            SetFocus();
            _StrVal = str;
        }

        public int BoxWidth
        {
            get
            {
                return this.EdtiEdCb0.Width;
            }
            set
            {
                // A width of 0, or one wider than the control, is clamped to the full width (300
                // on a control 246 wide becomes 246); SetBx then redoes the layout.
                if (value == 0 || value > this.Width)
                {
                    value = this.Width;
                }

                this.EdtiEdCb0.Width = value;

                SetBx(CaptionLabel, EdtiEdCb0, this.labelPos, this.Gap);
            }
        }

        public AppGlobals.EditLabelPos _LblPos
        {
            get
            {
                return this.labelPos;
            }
            set
            {
                // Changing the position redoes the layout at once with the current Gap.
                this.labelPos = value;

                SetBx(CaptionLabel, EdtiEdCb0, this.labelPos, this.Gap);
            }
        }
        [System.ComponentModel.DefaultValue('\0')]
        // FYI, 將TEditBx的PasswordChar提升到最外層, 他才可以用屬性編輯, 但Text不用, 原因不明
        public char PasswordChar
        {
            get
            {
                return this.EdtiEdCb0.PasswordChar;
            }
            set
            {
                this.EdtiEdCb0.PasswordChar = value;
            }
        }


        [System.ComponentModel.DefaultValue(false)]
        // FYI, 提升TEditBx的PasswordChar以外屬性到TEdit組件最頂
        public bool Multiline // FYI, CheckBox checked = false
        {
            get
            {
                return this.EdtiEdCb0.Multiline;
            }
            set
            {
                this.EdtiEdCb0.Multiline = value;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ReadOnly
        {
            set
            {
                this.EdtiEdCb0.ReadOnly = value;
            }
        }



        [System.ComponentModel.DefaultValue(true)]
        public bool WordWrap
        {
            get
            {
                return this.EdtiEdCb0.WordWrap;
            }
            set
            {
                this.EdtiEdCb0.WordWrap = value;
            }
        }

        [System.ComponentModel.Localizable(true)]
        public ScrollBars ScrollBars
        {
            get
            {
                return this.EdtiEdCb0.ScrollBars;
            }
            set
            {
                this.EdtiEdCb0.ScrollBars = value;
            }
        }

        [System.ComponentModel.Localizable(true)]
        public System.Windows.Forms.HorizontalAlignment TextAlign
        {
            get
            {
                return this.EdtiEdCb0.TextAlign;
            }
            set
            {
                this.EdtiEdCb0.TextAlign = value;
            }
        }

        [System.ComponentModel.AmbientValue("")]
        [DispId(-512)]
        public System.Drawing.Font LabelFont
        {
            get
            {
                return this.CaptionLabel.Font;
            }
            set
            {
                this.CaptionLabel.Font = value;
            }
        }

        [System.ComponentModel.AmbientValue("")]
        [DispId(-512)]
        public System.Drawing.Font TxBxFont
        {
            get
            {
                return this.EdtiEdCb0.Font;
            }
            set
            {
                this.EdtiEdCb0.Font = value;
            }
        }

        [DispId(-513)]
        public System.Drawing.Color LabelForeColor
        {
            get
            {
                return this.CaptionLabel.ForeColor;
            }
            set
            {
                this.CaptionLabel.ForeColor = value;
            }
        }

        [DispId(-513)]
        public System.Drawing.Color TxBxForeColor
        {
            get
            {
                return this.EdtiEdCb0.EdCbEdt0.ForeColor;
            }
            set
            {
                // The setter colours both inner editors, and the getter reads the edit box's
                // ForeColor.
                this.EdtiEdCb0.EdCbEdt0.ForeColor = value;
                this.EdtiEdCb0.EdCbCmb0.ForeColor = value;
            }
        }

        public System.Drawing.Color TxBxBackColor
        {
            set
            {
                this.EdtiEdCb0.BackColor = value;
            }
        }
        /// <summary>
        /// Write-only switch that empties the box but keeps its value: true saves a non-null value
        /// and blanks the box, and false writes the saved value back if there is one.
        /// </summary>
        public bool TextHidden
        {
            set
            {
                if (value == true)
                {
                    if (TextExtensions.isNotNull(_StrVal))
                    {
                        this.hiddenText = _StrVal;
                    }

                    _StrVal = "";
                }
                else
                {
                    if (TextExtensions.isNotNull(this.hiddenText))
                    {
                        _StrVal = this.hiddenText;
                    }
                }
            }
        }

        // FYI, Binding using
        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            // A null property name forces false whatever the stored flag says, so such a control
            // never binds.
            get
            {
                if (TextExtensions.isNull(_PropertyName))
                {
                    return false;
                }

                return useSSBinding;
            }
            set
            {
                this.useSSBinding = value;
            }
        }

        public bool CheckVal()
        {
            // ftWideString is accepted as it is. Other types are checked by type and then against
            // MinValue and MaxValue, and any message is shown before false is returned.
            bool rc = true;

            if (this._FieldType != AppGlobals.TFieldType.ftWideString)
            {
                string s = "";
                decimal i;

                // Parsed once, before the checks, for use in the range check: text that is not a
                // number counts as 0, and because this runs before the defaults below are filled
                // in, an empty field is range-checked as 0.
                decimal.TryParse(_StrVal, out i);

                // FYI, ftString, ftMemo, ftBlob 不檢查

                if (_FieldType == AppGlobals.TFieldType.ftDate)
                {
                    if (!messages.IsDate(_StrVal, false, true))
                    {
                        s = MessageTranslator.TransMsg(29071);
                    }
                }
                else if (_FieldType == AppGlobals.TFieldType.ftDate99)
                {
                    // A value ending in "99" keeps its first six characters and gets "011"
                    // appended before the date check, so "12345699" is tested as "123456011".
                    string ys = _StrVal;

                    if (ys.EndsWith("99"))
                    {
                        ys = ys.Substr(0, 6) + "011";
                    }

                    if (!messages.IsDate(ys, false, true))
                    {
                        s = MessageTranslator.TransMsg(29071);
                    }
                }
                else if (_FieldType == AppGlobals.TFieldType.ftDecimal)
                {
                    if (TextExtensions.isNull(_StrVal))
                    {
                        // An empty decimal field is given _DefNum before the format check.
                        _StrVal = this._DefNum.ToString();
                    }

                    if (!messages.IsDcm(_StrVal))
                    {
                        s = MessageTranslator.TransMsg(29056);
                    }
                }
                else if (_FieldType == AppGlobals.TFieldType.ftInteger)
                {
                    if (TextExtensions.isNull(_StrVal))
                    {
                        // An empty integer field gets _DefNum with its fraction dropped, so it
                        // passes IsInt even when _DefNum has decimals.
                        _StrVal = Math.Truncate(this._DefNum).ToString();
                    }

                    if (!messages.IsInt(_StrVal))
                    {
                        s = s + MessageTranslator.TransMsg(29057);
                    }
                }

                // The range check runs for every type that reaches here, dates and strings
                // included, using the number parsed above; with Min 5 and Max 0, a value of 3
                // fails and 100 passes.
                if (s == "" && !(this.MinValue == 0 && this.MaxValue == 0))
                {
                    // The lower bound is checked first, and the upper bound only when MaxValue is
                    // not 0.
                    if (i < this.MinValue)
                    {
                        s = s + this.MinValue.ToString() + MessageTranslator.TransMsg(29058);
                    }
                    else if (this.MaxValue != 0 && i > this.MaxValue)
                    {
                        s = s + this.MaxValue.ToString() + MessageTranslator.TransMsg(29059);
                    }
                }

                rc = (s == "");
                if (rc == false)
                {
                    // The combined message is shown before false is returned.
                    messages.MsgS(s, null);
                }
            }

            return rc;
        }

        //他層級也呼叫, 所以不能設為private
        public void On_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is checked first, and on failure focus returns to this control. The event is
            // then raised again on the outer control so that handlers attached to it also see keys
            // from the inner editor.
            if (e.KeyCode == Keys.Return)
            {
                if (!CheckVal())
                {
                    this.Focus();
                }
            }

            this.OnKeyDown(e);
        }

        private void On_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the sibling with the next TabIndex and then passes this control
            // to WriteMacro; On_KeyDown has already run CheckVal for the same key, and this step
            // does not depend on its result.
            if (e.KeyChar == (char)13)
            {
                On_Key(this, null);
                StaticLoader.MainLibrary.WriteMacro((Control)this, true);
            }
        }

        private void On_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the arrow keys move focus here, and the key event is passed on so that On_Key
            // can tell Up from Down.
            if (TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up))
            {
                On_Key(this, e);
            }
        }

        /// <summary>
        /// Focuses the first sibling LabeledEditControl or BxFieldControl whose TabIndex is one
        /// less for Up, or one more for anything else, including the null event sent on Enter; a
        /// control with TabIndex 4 moves to 3 on Up and to 5 on Down. Nothing happens when there is
        /// no parent or no such sibling.
        /// </summary>
        private void On_Key(object sender, object e = null, bool Test = false)
        {
            System.Windows.Forms.Control f = ((LabeledEditControl)sender).Parent;

            if (f != null)
            {
                int j;

                if (e is System.Windows.Forms.KeyEventArgs && ((System.Windows.Forms.KeyEventArgs)e).KeyCode == System.Windows.Forms.Keys.Up)
                {
                    j = ((LabeledEditControl)sender).TabIndex - 1;
                }
                else
                {
                    j = ((LabeledEditControl)sender).TabIndex + 1;
                }

                // Tab indexes are compared only among direct siblings, and controls of other types
                // that have the target index are passed over.
                foreach (object k in f.Controls)
                {
                    if (k is LabeledEditControl)
                    {
                        if (((LabeledEditControl)k).TabIndex != j)
                        {
                            continue;
                        }

                        ((LabeledEditControl)k).SetFocus();

                        return;
                    }
                    else if (k is BxFieldControl)
                    {
                        if (((BxFieldControl)k).TabIndex == j)
                        {
                            ((BxFieldControl)k).SetFocus();

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes this class's components container before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    //TEditBtn
    public partial class ButtonEditControl : LabeledEditControl
    {
        public ButtonEditControl()
        {
            // Runs after the base constructor, so the caption and editor already exist when this
            // InitializeComponent adds the button, sets the Upper label position and docks the
            // editor again.
            InitializeComponent();
        }

        public System.Drawing.Image _Image
        {
            get
            {
                return TEditBtnBtn0.Image;
            }
            set
            {
                TEditBtnBtn0.Image = value;
            }
        }

        /// <summary>
        /// Stacks the caption above the editor and puts a square button at the right end of the
        /// editor's row, sized from the editor's height. With an editor 19 high and a caption 12
        /// high on a control 238 wide, the button is 21 by 21 at x 217 and y 12, the editor is 216
        /// wide at y 14, and the control is 33 high.
        /// </summary>
        private void IniLayout()
        {
            // Docking is dropped so that the explicit positions below take effect instead of the
            // Bottom dock that SetBx applied.
            EdtiEdCb0.Dock = System.Windows.Forms.DockStyle.None;

            TEditBtnBtn0.Width = EdtiEdCb0.Height + 2;
            TEditBtnBtn0.Height = EdtiEdCb0.Height + 2;

            EdtiEdCb0.Width = this.Width - TEditBtnBtn0.Width - 1;

            TEditBtnBtn0.Left = this.Width - TEditBtnBtn0.Width;

            // The caption sits at the top of the control.
            CaptionLabel.Top = 0;

            EdtiEdCb0.Left = 0;
            EdtiEdCb0.Top = CaptionLabel.Height + 2;

            this.Height = CaptionLabel.Height + EdtiEdCb0.Height + 2;

            TEditBtnBtn0.Top = EdtiEdCb0.Top - 2;

            // A control that runs past its parent's right edge is shrunk to end 50 pixels short of
            // that edge. Setting Width or Height here raises SizeChanged and runs this method
            // again; the second pass computes the same values, so it settles.
            if (TextExtensions.isNotNull(this.Parent))
            {
                if (this.Parent.Width - this.Left < this.Width)
                {
                    this.Width = this.Parent.Width - (this.Left + 50);
                }
            }
        }

        /// <summary>
        /// Only returns early in design mode; the base class's own On_Load, hooked by the base
        /// InitializeComponent, still runs for this control.
        /// </summary>
        private void On_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
        }

        /// <summary>
        /// Every size change redoes the whole layout.
        /// </summary>
        private void On_SizeChanged(object sender, EventArgs e)
        {
            IniLayout();
        }

        /// <summary>
        /// Pressing the button raises this control's own Click, so callers handle the button
        /// through ButtonEditControl.Click.
        /// </summary>
        private void On_TEditBtnBtn0Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Disposes the components field declared for this class; the base override then disposes
        /// its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

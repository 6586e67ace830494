using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    /// <summary>
    /// Lib用のControl
    /// </summary>
    public class LabeledTextEdit : UserControl
    {
        //設計時に必要なフィールド定義
        private IContainer components;
        public System.Windows.Forms.Label CaptionLabel;//ラベル
        public TTextBoxLib EditBox;//テキスト
        private ToolTip toolTip1;        //ツールチップ表示

        #region "_PropertyName（バインドする先の変数となるメンバー変数）"

        /// <summary>
        /// バインドする先の変数となるメンバー変数
        /// </summary>
        private string _propertyName = "";

        #endregion

        #region "_BS"

        /// <summary>
        /// バインド先のBindingSource
        /// </summary>
        private BindingSource _bs;

        #endregion

        #region "_LblKeta"

        /// <summary>
        /// _PropertyNameの区切り文字
        /// </summary>
        private const string _lblKeta = @"/";

        #endregion

        #region "_NoBinding"

        /// <summary>
        /// 未バインド表示中かどうかのフラグ用変数
        /// </summary>
        private bool _noBinding = false;

        #endregion

        private AppUtilities Messenger = AppStartup.Ui;

        public int Gap = 0;


        /// <summary>
        /// 初期化
        /// </summary>
        public LabeledTextEdit()
        {
            InitializeComponent();
        }

        #region "Do_UseBinding"

        public void Do_UseBinding()
        {
            if (DataBindings.Count == 0)
            {
                if (AppStartup.Network.Contains(_PropertyName))
                {
                    _bs = AppStartup.NetworkBinding;
                }
                else
                {
                    if (_bs == null)
                    {
                        AppStartup.Err.Exit("Set _BS " + this.Name);
                    }
                }
                //データバインド設定
                DataBindings.Add("_StrVal", _bs, _PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);

                //ツールチップの設定
                toolTip1.SetToolTip(EditBox, _PropertyName);
                toolTip1.SetToolTip(CaptionLabel, _PropertyName);
            }
        }

        #endregion
        #region "TEdit_Load"
        private void TEdit_Load(object sender, System.EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            try
            {
                if (DataBindings.Count > 0)
                {
                    return;
                }
                if (TextExtensions.isNull(_PropertyName) && _UseSSBinding)
                {
                    Messenger.MsgS(MessageTranslator.TransMsg(29069) + "\r\nFormName=" + this.FindForm().Name + " PearentName=" + this.Parent.Name + " Name=" + this.Name, null);
                    return;
                }
                if (HasNoSeparator)
                {
                    return;
                }
                //データバインド設定
                if (_UseSSBinding)
                {
                    Do_UseBinding();
                }
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29070) + "\r\nFormName=" + this.FindForm().Name + " PearentName=" + this.Parent.Name + " Name=" + this.Name + " PropertyName=" + _PropertyName, ex);
            }
        }
        #endregion

        private bool HasNoSeparator
        {
            get
            {
                return TextExtensions.Pos(_propertyName, _lblKeta, false) == 0;
            }
        }

        #region "_PropertyName（バインドする先の変数となるメンバー変数をプロパティー化）"

        /// <summary>
        /// バインドする先の変数となるメンバー変数をプロパティー化
        /// </summary>
        [DefaultValue(_lblKeta)]
        public string _PropertyName
        {
            get
            {
                if(HasNoSeparator)
                {
                    if (!_noBinding)
                    {
                        BackColor = Color.Red;
                        _noBinding = true;
                    }
                }
                else
                {
                    if (BackColor == Color.Red && _noBinding)
                    {
                        BackColor = Color.Transparent;
                        _noBinding = false;
                    }
                }
                return _propertyName;
            }
            set
            {
                _propertyName = value;
            }
        }
        #endregion

        public void WritePos()
        {
        }

        public void ReadPos()
        {
        }

        protected void On_Validating(object sender, CancelEventArgs e)
        {
            if (!CheckVal())
            {
                e.Cancel = true;
            }
        }


        #region "_Caption（ラベルのテキスト）"

        public string _Caption
        {
            get
            {
                return CaptionLabel.Text;
            }
            set
            {
                CaptionLabel.Text = value;
            }
        }
        #endregion

        #region "MinValue（テキストの入力値の下限値）"

        private decimal _Min1 = 0;

        [DefaultValue(0)]
        public decimal MinValue
        {
            get
            {
                return _Min1;
            }
            set
            {
                _Min1 = value;
            }
        }
        #endregion
        #region "MaxValue（テキストの入力値の上限値）"

        private decimal _Max1 = 0;

        [DefaultValue(0)]
        public decimal MaxValue
        {
            get
            {
                return _Max1;
            }
            set
            {
                _Max1 = value;
            }
        }
        #endregion

        #region "_FieldType"

        private AppGlobals.TFieldType _FieldType1;


        public AppGlobals.TFieldType _FieldType
        {
            get
            {
                return _FieldType1;
            }
            set
            {
                _FieldType1 = value;
            }
        }
        #endregion

        #region "_RowCount"

        private int _RowCount1;


        public int _RowCount
        {
            get
            {
                return _RowCount1;
            }
            set
            {
                _RowCount1 = value;
            }
        }
        #endregion


        #region "FieldTypeTag（フィールドタイプの括弧内用文字列を返す）"

        public string FieldTypeTag(AppGlobals.TFieldType ft)
        {
            string result = "";
            switch (ft)
            {

                case AppGlobals.TFieldType.ftString:
                case AppGlobals.TFieldType.ftMemo:
                case AppGlobals.TFieldType.ftBlob:
                    result = "(Str)";
                    break;
                default:
                    if (ft == AppGlobals.TFieldType.ftInteger || ft == AppGlobals.TFieldType.ftAutoInc)
                    {
                        result = "(Int)";
                    }
                    else
                    {
                        if (ft == AppGlobals.TFieldType.ftDouble || ft == AppGlobals.TFieldType.ftDecimal || ft == AppGlobals.TFieldType.ftFloat || ft == AppGlobals.TFieldType.ftCurrency)
                        {
                            result = "(Dcm)";
                        }
                    }
                    break;
            }
            return result;
        }
        #endregion

        #region "SetBx"

        public static void SetBx(Control Lbl, Control Bx, AppGlobals.EditLabelPos lPs, int gap)
        {
            switch (lPs)
            {

                case AppGlobals.EditLabelPos.Left:
                    Lbl.Location = new Point(gap, 3);
                    Bx.Dock = DockStyle.Right;
                    break;
                case AppGlobals.EditLabelPos.Right:
                    Lbl.Location = new Point(Bx.Width + 6, 3);
                    Bx.Dock = DockStyle.Left;
                    break;
                case AppGlobals.EditLabelPos.Upper:
                    Lbl.Location = new Point(gap, 3);
                    Bx.Dock = DockStyle.Bottom;
                    break;
                case AppGlobals.EditLabelPos.Lower:
                    Lbl.Location = new Point(gap, Bx.Height);
                    Bx.Dock = DockStyle.Top;
                    break;

            }
        }
        #endregion
        #region "_ImeMode（テキストボックスのImeMode）"

        [Localizable(true)]
        public ImeMode _ImeMode
        {
            get
            {
                return ImeMode;
            }
            set
            {
                ImeMode = value;
                EditBox.ImeMode = value;
            }
        }
        #endregion
        #region "_StrVal（テキストボックスのText）"

        public string _StrVal
        {
            get
            {
                return EditBox.Text;
            }
            set
            {
                EditBox.Text = value;
            }
        }
        #endregion
        #region "EditBoxWidth（テキストボックスの幅）"

        public int EditBoxWidth
        {
            get
            {
                return EditBox.Width;
            }
            set
            {
                if (value == 0 || value > Width)
                {
                    value = Width;
                }
                EditBox.Width = value;
            }
        }
        #endregion
        #region "_LblPos（ラベルの位置設定用プロパティー）"

        AppGlobals.EditLabelPos _LblPos1;
        public AppGlobals.EditLabelPos _LblPos
        {
            get
            {
                return _LblPos1;
            }
            set
            {
                _LblPos1 = value;
                SetBx(CaptionLabel, EditBox, _LblPos1, Gap);
            }
        }
        #endregion
        #region "PasswordChar（テキストボックスのPasswordChar）"

        [DefaultValue('\0')]
        public char PasswordChar
        {
            get
            {
                return EditBox.PasswordChar;
            }
            set
            {
                EditBox.PasswordChar = value;
            }
        }
        #endregion
        #region "Multiline（テキストボックスのMultiline）"

        [DefaultValue(false)]
        public bool Multiline
        {
            get
            {
                return EditBox.Multiline;
            }
            set
            {
                EditBox.Multiline = value;
            }
        }
        #endregion
        #region "ReadOnly（テキストボックスのReadOnly）"

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return EditBox.ReadOnly;
            }
            set
            {
                EditBox.ReadOnly = value;
            }
        }
        #endregion
        #region "WordWrap（テキストボックスのWordWrap）"

        [DefaultValue(true)]
        public bool WordWrap
        {
            get
            {
                return EditBox.WordWrap;
            }
            set
            {
                EditBox.WordWrap = value;
            }
        }
        #endregion
        #region "ScrollBars（テキストボックスのScrollBars）"

        [Localizable(true)]
        public ScrollBars ScrollBars
        {
            get
            {
                return EditBox.ScrollBars;
            }
            set
            {
                EditBox.ScrollBars = value;
            }
        }
        #endregion
        #region "TextAlign（テキストボックスのHorizontalAlignment）"

        [Localizable(true)]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return EditBox.TextAlign;
            }
            set
            {
                EditBox.TextAlign = value;
            }
        }
        #endregion
        #region "LabelFont（ラベルのフォント）"

        [AmbientValue("")]
        [DispId(-512)]
        public Font LabelFont
        {
            get
            {
                return CaptionLabel.Font;
            }
            set
            {
                CaptionLabel.Font = value;
            }
        }
        #endregion
        #region "TxBxFont（テキストボックスのフォント）"

        [AmbientValue("")]
        [DispId(-512)]
        public Font TxBxFont
        {
            get
            {
                return EditBox.Font;
            }
            set
            {
                EditBox.Font = value;
            }
        }
        #endregion
        #region "LabelForeColor（ラベルのForeColor）"

        [DispId(-513)]
        public Color LabelForeColor
        {
            get
            {
                return CaptionLabel.ForeColor;
            }
            set
            {
                CaptionLabel.ForeColor = value;
            }
        }
        #endregion
        #region "TxBxForeColor（テキストボックスのForeColor）"

        [DispId(-513)]
        public Color TxBxForeColor
        {
            get
            {
                return EditBox.ForeColor;
            }
            set
            {
                EditBox.ForeColor = value;
            }
        }
        #endregion

        private bool _useSSBinding1 = true;

        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            get
            {
                if (TextExtensions.isNull(_PropertyName))
                {
                    return false;
                }
                return _useSSBinding1;
            }
            set
            {
                _useSSBinding1 = value;
            }
        }


        #region "CheckVal"

        public bool CheckVal()
        {
            //「true」入力エラー無し
            if (_StrVal == "")
            {
                return true;
            }
            bool result = true;
            if (_FieldType != AppGlobals.TFieldType.ftString)
            {
                //入力値エラー
                string s = "";
                decimal dVal = 0;
                bool converted = true;
                if (_FieldType == AppGlobals.TFieldType.ftInteger || _FieldType == AppGlobals.TFieldType.ftDouble || _FieldType == AppGlobals.TFieldType.ftDecimal || _FieldType == AppGlobals.TFieldType.ftFloat || _FieldType == AppGlobals.TFieldType.ftCurrency)
                {
                    try
                    {
                        dVal = Messenger.ConvD(_StrVal);
                    }
                    catch
                    {
                        s = MessageTranslator.TransMsg(29056);
                        converted = false;
                    }
                }
                if (converted && _FieldType == AppGlobals.TFieldType.ftInteger)
                {
                    try
                    {

                        dVal = Messenger.ConvI(_StrVal);
                    }
                    catch
                    {
                        s += MessageTranslator.TransMsg(29057);
                        converted = false;
                    }
                }

                if (converted && (MinValue != 0 || MaxValue != 0))
                {
                    //入力値レンジ外エラー
                    if (dVal < MinValue)
                    {
                        s = s + MinValue + MessageTranslator.TransMsg(29058);
                    }
                    else if (MaxValue != 0 && dVal > MaxValue)
                    {
                        s = s + MaxValue + MessageTranslator.TransMsg(29059);
                    }
                }

                result = (s == "");
                if (result ==false)
                AppStartup.Ui.MsgS(s, null);
            }
            //入力値エラー無し
            return result;

        }
        #endregion

        private void TxBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && !CheckVal())
            {
                Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.EditBox = new TTextBoxLib();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new System.Drawing.Point(1, 5);
            this.CaptionLabel.Name = "lbl0";
            this.CaptionLabel.Size = new System.Drawing.Size(32, 12);
            this.CaptionLabel.TabIndex = 0;
            this.CaptionLabel.Text = "TEdit";
            // 
            // EditBox
            // 
            this.EditBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditBox.Location = new System.Drawing.Point(120, 1);
            this.EditBox.Name = "tBx0";
            this.EditBox.Size = new System.Drawing.Size(123, 19);
            this.EditBox.TabIndex = 2;
            this.EditBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxBox_KeyPress);
            // 
            // LabeledTextEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EditBox);
            this.Controls.Add(this.CaptionLabel);
            this.Name = "TEdit";
            this.Size = new System.Drawing.Size(246, 20);
            this.Load += new System.EventHandler(this.TEdit_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.On_Validating);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

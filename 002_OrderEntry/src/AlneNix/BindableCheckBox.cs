/*
 * Binds a check box's Checked state to a data column named by _PropertyName. It uses the shared
 * AppStartup.NetworkBinding when AppStartup.Network contains that name, and the assigned
 * BindingSource otherwise. ReadPos decides whether to bind and then calls Do_UseBinding, which
 * adds the binding once and shows the name as a tooltip. Sibling check boxes that share this one's
 * AccessibleName are kept opposite to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static AlneNix.AppStartup;

namespace AlneNix
{
    /// <summary>
    /// Lib用のControl
    /// </summary>
    public class BindableCheckBox:CheckBox
    {
        //設計時に必要なフィールド定義
        private IContainer components;
        /// <summary>
        /// Owned by the components container, so Dispose releases it; Do_UseBinding sets the bound
        /// property name as its text.
        /// </summary>
        private ToolTip toolTip1;        //ツールチップ表示

        protected AppUtilities Messenger = AppStartup.Ui;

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
        private const string _LblKeta = @"/";
        #endregion
        #region "_NoBinding"

        /// <summary>
        /// 未バインド表示中かどうかのフラグ用変数
        /// </summary>
        private bool _noBinding = false;
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public BindableCheckBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the raw field rather than _PropertyName, so testing for the "/" separator does not
        /// trigger the getter's colour change.
        /// </summary>
        private bool HasNoSeparator
        {
            get
            {
                return TextExtensions.Pos(_propertyName, _LblKeta, false) == 0;
            }
        }

        #region "_PropertyName（バインドする先の変数となるメンバー変数をプロパティー化）"

        /// <summary>
        /// バインドする先の変数となるメンバー変数をプロパティー化
        /// </summary>
        [DefaultValue(_LblKeta)]
        public string _PropertyName
        {
            // Reading the name has a side effect: with no separator the control turns red once,
            // and _noBinding records that this getter did it.
            get
            {
                if (HasNoSeparator)
                {
                    if (!_noBinding)
                    {
                        BackColor = Color.Red;
                        _noBinding = true;
                    }
                }
                else
                {
                    // Both conditions are checked so the getter restores Transparent only for red
                    // it set itself, leaving a red colour set elsewhere alone.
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
        public string _Text
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public BindingSource BindingSource
        {
            get
            {
                return _bs;
            }
            set
            {
                _bs = value;
            }
        }

        public void WritePos()
        {
        }

        /// <summary>
        /// Binds only when no binding exists yet. A name listed in AppStartup.Network always uses
        /// NetworkBinding, replacing any assigned BindingSource. Otherwise a null _bs is reported
        /// through Err.Exit with the control name.
        /// </summary>
        public void Do_UseBinding()
        {
            if (DataBindings.Count == 0)
            {
                if (Network.Contains(_PropertyName))
                {
                    _bs = NetworkBinding;
                }
                else
                {
                    if (_bs == null)
                    {
                        Err.Exit("Set _BS "+this.Name);
                    }
                }

                // With OnPropertyChanged, each toggle writes to the data source at once instead of
                // waiting for validation.
                DataBindings.Add("Checked", _bs, _PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
                
                //ツールチップの設定
                toolTip1.SetToolTip(this, _PropertyName);
            }
        }

        /// <summary>
        /// Order matters: an existing binding ends the call first, and a name without the separator
        /// returns silently, leaving the control red from the getter. Only after those checks does
        /// _UseSSBinding decide whether to bind. Exceptions are shown through Err.Show, not
        /// rethrown.
        /// </summary>
        public void ReadPos()
        {
            try
            {
                if (DataBindings.Count > 0)
                {
                    return;
                }
                if (TextExtensions.isNull(_PropertyName) && _UseSSBinding)
                {
                    Messenger.MsgS(MessageTranslator.TransMsg(29052)
                        + "\r\nFormName=" + this.FindForm().Name
                        + " PearentName=" + this.Parent.Name
                        + " Name=" + this.Name, null);
                    return;
                }
                if(HasNoSeparator)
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
                Err.Show(MessageTranslator.TransMsg(29053), ex);
            }
        }

        private bool _useSSBinding1 = true;

        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            // Whenever TextExtensions.isNull accepts the property name, the getter returns false,
            // whatever the stored flag.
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

        /// <summary>
        /// Skipped in design mode. Example: boxes A and B share an AccessibleName; checking A sets
        /// B to false, then B's handler sets A to true, which it already is, so no further
        /// CheckedChanged fires.
        /// </summary>
        private void TComboChk_CheckedChanged(object sender, System.EventArgs e)
        {
            if (DesignMode || TextExtensions.isNull(AccessibleName))
            {
                return;
            }

            foreach (Control c in Parent.Controls)
            {

                if (!object.ReferenceEquals(c, this))
                {
                    if (c.AccessibleName == AccessibleName)
                    {
                        if (c is CheckBox)
                        {
                            ((CheckBox)c).Checked = !Checked;
                        }
                    }
                }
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.CheckedChanged += new System.EventHandler(this.TComboChk_CheckedChanged);
            this.ResumeLayout(false);
        }

    }
}

/*
 * A check box whose Checked state is bound to a field named by _PropertyName, taking its data
 * source from a global list or from the owning form. ReadPos is the entry point: it binds at most
 * once, skips names for which LdfPos1 is true, and turns off macro writing while binding. Each
 * click is passed to WriteMacro. Changing Checked flips any sibling check box that shares this
 * control's non-empty AccessibleName.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using AlneNix;

namespace Inventory
{
    public class SettingCheckBox : CheckBox
    {
        protected AppUtilities Messages = AppGlobals.UL;
        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// 必要ならデザイナで使用される変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BindingSource ALBS;
        /// <summary>
        /// Records that the _PropertyName getter painted the box red, so that it only resets a red
        /// background it set itself.
        /// </summary>
        private bool chgFlg = false;

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">
        /// アンマネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.CheckedChanged += new System.EventHandler(this.SettingCheckBox_CheckedChanged);
            this.ResumeLayout(false);

        }
        #endregion

        public SettingCheckBox()
        {
            InitializeComponent();
            this.Click += new EventHandler(SettingCheckBox_Click);
        }
        void SettingCheckBox_Click(object sender, EventArgs e)
        {
            StaticLoader.MainLibrary.WriteMacro(this, true);
        }

        



        #region プロパティ

        string _propertyName = "";
        /// <summary>
        /// True when TextExtensions.Pos(_propertyName, "/") returns 0. Both the red marking and
        /// ReadPos depend on this.
        /// </summary>
        private bool LdfPos1
        {
            get { return TextExtensions.Pos(_propertyName, "/") == 0; }
        }

        /// <summary>
        /// このコントロールがバインドしているテーブルのフィールド名を指定
        /// </summary>
        [DefaultValue("/")]
        public string _PropertyName
        {
            get
            {
                // Reading the property changes BackColor as a side effect, so the marking appears
                // as soon as anything reads the name.
                if (this.LdfPos1)
                {
                    if (!chgFlg)
                    {
                        this.BackColor = Color.Red;
                        chgFlg = true;
                    }
                }
                else
                {
                    // A red color set elsewhere, while chgFlg is false, is left alone.
                    if (this.BackColor == Color.Red && chgFlg)
                    {
                        this.BackColor = Color.Transparent;
                        chgFlg = false;
                    }
                }
                return _propertyName;
            }

            set
            {
                _propertyName = value;
            }
        }

        /// <summary>
        /// コントロールのテキストにデータを書き込む
        /// </summary>
        public string _Text
        {
            set
            {
                this.Text = value;
            }
            get
            {
                return this.Text;
            }
        }
        #endregion

        #region Method
        public void WritePos()
        {
        }

        /// <summary>
        /// このコントロールがバインドしているテーブルを指定
        /// </summary>
        public void Do_UseBinding()
        {
            if (this.DataBindings.Count == 0)
            {
                // The source is chosen in a fixed order: the global NN list wins over the form,
                // then TemplatePage, BaseForm and BindingFormC are tried in turn. The first match
                // supplies ALBS.
                if (AppGlobals.NN.Contains(_PropertyName))
                {
                    ALBS = AppGlobals.BNN;
                }
                else if (this.FindForm() is TemplatePage)
                {
                    ALBS = ((TemplatePage)this.FindForm()).BSS;
                }
                else if (this.FindForm() is BaseForm)
                {
                    ALBS = ((BaseForm)this.FindForm()).BSS;
                }else if (this.FindForm() is BindingFormC)
                {
                    ALBS = ((BindingFormC)this.FindForm()).BSS;
                }
                else
                {
                    // Only when no form type matches is the name rewritten by MakeNewWord and
                    // checked against NN again. The rewritten name is kept in _PropertyName and
                    // used for the binding. If that also fails, ALBS keeps its earlier value,
                    // which is null on a first call.
                    _PropertyName = AppUtilities.MakeNewWord(_PropertyName);
                    if (AppGlobals.NN.Contains(_PropertyName))
                    {
                        ALBS = AppGlobals.BNN;
                    }
                }

                // Formatting is enabled so the binding converts between the field type and bool.
                // OnPropertyChanged pushes each change of Checked to the source at once.
                this.DataBindings.Add("Checked", ALBS, _PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        /// <summary>
        /// 指定されたコードをテーブルから取得し、表示する
        /// </summary>
        public void ReadPos()
        {
            try
            {
                // A control that is already bound is left as it is, so calling ReadPos again never
                // adds a second binding.
                if (this.DataBindings.Count > 0)
                    return;
                if (TextExtensions.isNull(_PropertyName) && _UseSSBinding)
                {
                    Messages.MsgS(MessageTranslator.TransMsg(29052) + "\r\nFormName=" + this.FindForm().Name + " PearentName=" + this.Parent.Name + " Name=" + this.Name);
                    return;
                }
                // Names for which LdfPos1 is true are never bound.
                if (LdfPos1)
                    return;
                if (_UseSSBinding)
                {
                    // Macro writing is off while binding; the flag is reset even if Do_UseBinding
                    // throws.
                    AppGlobals.SkipWriteingMacro = true;
                    try
                    {
                        Do_UseBinding();
                    }
                    finally
                    {
                        AppGlobals.SkipWriteingMacro = false;
                    }
                }
            }
            catch (Exception Err)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(29053), Err, 0);
                return;
            }

            return;
        }
        #endregion

        bool group = true;

        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            get
            {
                // An empty name forces false regardless of the stored flag, so binding is only
                // attempted for named controls.
                if (TextExtensions.isNull(_PropertyName))
                    return false;
                return group;
            }
            set
            {
                group = value;
            }
        }

        void SettingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            if (TextExtensions.isNull(this.AccessibleName))
                return;
            // Example with two siblings A and B sharing an AccessibleName: checking A sets B to
            // false. If B is also a SettingCheckBox, its handler then sets A to true, which A
            // already is, so no further event fires and the pair settles opposite.
            foreach (Control c in this.Parent.Controls)
            {
                if (c == this)
                    continue;
                if (c.AccessibleName == this.AccessibleName)
                {
                    // Only CheckBox siblings are changed; other controls with the same
                    // AccessibleName are skipped.
                    if (c is CheckBox)
                    {
                        ((CheckBox)c).Checked = !Checked;
                    }
                }
            }
        }



    }
}

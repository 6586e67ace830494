/*
 * A GroupBox that builds a column or a row of radio buttons from the _Items string and exposes the
 * checked position as _ItemIndex. ReadPos is the entry point. It binds _ItemIndex to the form's
 * binding source through Do_UseBinding when a property name is set, then calls SetRButton to build
 * the buttons. On MakeSlipForm and CostSiboriForm, the chosen index is also read from the client
 * store by SetRButton and written back by WritePos, keyed by form, parent and control name. A
 * click raises On_Click with the group as sender and then goes to WriteMacro.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using global::AlneNix;
    using BRABERIO.CostForms;

    public class RadioButtonGroup : GroupBox
    {
        private BindingSource bSource;
        private string lPropertyName;
        private string lItems;
        /// <summary>
        /// The stored index. The _ItemIndex getter falls back to it while no button exists or none
        /// is checked.
        /// </summary>
        private int lItemIndex;
        /// <summary>
        /// Null until SetRButton first runs. Each SetRButton call replaces it with a new list.
        /// </summary>
        public List<RadioButton> RadioButtons;
        private bool lYokoNarabi;
        private IContainer components;
        private AppUtilities util = AppStartup.Ui;
        private bool useSSBinding = true;

        public RadioButtonGroup()
        {
            this.InitializeComponent();
        }

        public string _PropertyName
        {
            get
            {
                return this.lPropertyName;
            }
            set
            {
                this.lPropertyName = value;
            }
        }

        public string _Caption
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        public string _Items
        {
            get
            {
                return this.lItems;
            }
            set
            {
                this.lItems = value;
            }
        }

        public bool YokoNarabi
        {
            get
            {
                return this.lYokoNarabi;
            }
            set
            {
                this.lYokoNarabi = value;
            }
        }

        /// <summary>
        /// Scans every button and returns the position of the checked one, or the last stored index
        /// if none is checked or no buttons exist yet. The binding reads the bound value from here.
        /// </summary>
        public int _ItemIndex
        {
            get
            {
                int num = this.lItemIndex;
                if (this.RadioButtons != null)
                {
                    for (int i = 0; i <= (this.RadioButtons.Count - 1); i++)
                    {
                        if (this.RadioButtons[i].Checked)
                        {
                            num = i;
                        }
                    }
                }
                return num;
            }
            set
            {
                // The index is stored before the buttons are touched, so a value set before
                // SetRButton is still used when the buttons are built. A negative value unchecks
                // every button. Checking one button clears its siblings, because they share this
                // container.
                this.lItemIndex = value;
                if (this.RadioButtons != null)
                {
                    if (value >= 0)
                    {
                        this.RadioButtons[value].Checked = true;
                    }
                    else
                    {
                        foreach (RadioButton button in this.RadioButtons)
                        {
                            button.Checked = false;
                        }
                    }
                }
            }
        }

        public event Click On_Click;

        /// <summary>
        /// Every button shares this handler. Listeners receive the group rather than the clicked
        /// button, so they read _ItemIndex to learn which one was clicked.
        /// </summary>
        private void rBtn_Click(object sender, EventArgs e)
        {
            if (this.On_Click != null)
            {
                this.On_Click(this, e);
            }
            SharedState.Vocabulary.WriteMacro(this, true);
        }

        public void SetRButton()
        {
            // The button to check starts as the current _ItemIndex. On the two listed form types,
            // a saved non-null value replaces it.
            int num = this._ItemIndex;
            if ((base.FindForm() is MakeSlipForm) || (base.FindForm() is CostSiboriForm))
            {
                string frmNm = base.FindForm().Name;
                string parentNm = this.Parent.Name;
                TContRc rc = AppStartup.ClientDb.GetRc(frmNm, parentNm, this.Name, AppGlobals.AttribType.prv);
                if (TextExtensions.isNotNull(rc.TextVal))
                {
                    num = this.util.ConvI(rc.TextVal);
                }
            }
            this.RadioButtons = new List<RadioButton>();
            List<string> list = new List<string>();
            string str = "";
            string str2 = this._Items;
            // Items are split off one at a time. The loop depends on CutStr shortening str2
            // through the ref until it is null or empty. A null or empty _Items produces no
            // buttons.
            while ((str2 != null) && (str2 != ""))
            {
                str = this.util.CutStr(ref str2);
                list.Add(str);
            }
            int count = list.Count;
            // The left inset is 6% of the width. The vertical step is the height divided into
            // count+1 bands using integer division. For example, width 200 and height 100 with 3
            // items give left 12 and tops 25, 50 and 75.
            decimal num4 = base.Width * 0.06M;
            decimal num3 = base.Height / (count + 1);
            int num5 = 0;
            // Removing existing children first means repeated calls rebuild the buttons instead of
            // adding more.
            this.Controls.Clear();
            for (int i = 0; i <= (count - 1); i++)
            {
                RadioButton button = new RadioButton();
                this.Controls.Add(button);
                this.RadioButtons.Add(button);
                this.RadioButtons[i].Tag = i;
                this.RadioButtons[i].AutoSize = true;
                // With YokoNarabi set, each button after the first sits on the first button's row,
                // 8 pixels to the right of the previous button's right edge. Otherwise each button
                // gets its own band.
                if (this.YokoNarabi && (i > 0))
                {
                    num5 = i - 1;
                    this.RadioButtons[i].Left = this.RadioButtons[num5].Left + this.RadioButtons[num5].Width + 8;
                    this.RadioButtons[i].Top = this.RadioButtons[num5].Top;
                }
                else
                {
                    this.RadioButtons[i].Left = (int)num4;
                    this.RadioButtons[i].Top = ((int)num3) * (i + 1);
                }
                this.RadioButtons[i].Name = "rBtn" + i.ToString();
                this.RadioButtons[i].Size = new Size(list[i].Length, 0x10);
                this.RadioButtons[i].TabIndex = 0;
                this.RadioButtons[i].TabStop = true;
                this.RadioButtons[i].Text = list[i];
                this.RadioButtons[i].UseVisualStyleBackColor = true;
                // Only the button whose position equals num starts checked. A negative or
                // out-of-range num leaves all of them unchecked.
                this.RadioButtons[i].Checked = i == num;
                this.RadioButtons[i].Click += new EventHandler(this.rBtn_Click);
                // The group grows so the button's right edge plus an 8-pixel margin fits inside
                // it. The group never shrinks here.
                if (((this.RadioButtons[i].Left + this.RadioButtons[i].Size.Width) + 8) > base.Width)
                {
                    base.Width = (this.RadioButtons[i].Left + this.RadioButtons[i].Size.Width) + 8;
                }
            }
        }

        /// <summary>
        /// Saves the current index as text under the user id. It uses the same form, parent and
        /// name keys that SetRButton reads, so the choice returns on the next build.
        /// </summary>
        public void WritePos()
        {
            if ((base.FindForm() is MakeSlipForm) || (base.FindForm() is CostSiboriForm))
            {
                string frmNm = base.FindForm().Name;
                string atnNm = this.Parent.Name;
                string attribName = this.Name;
                string contVal = this.util.ConvS(this._ItemIndex, false);
                AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, frmNm, atnNm, attribName, "", this.TabIndex, 0M, contVal, AppGlobals.AttribType.prv);
            }
        }

        /// <summary>
        /// Sources are tried in this order: the shared network binding if it contains the property
        /// name, then the form's own source depending on the form type. Any existing binding makes
        /// the method return at once, so the binding is never added twice.
        /// </summary>
        public void Do_UseBinding()
        {
            if (this.DataBindings.Count != 0)
            {
                return;
            }
            if (AppStartup.Network.Contains(this._PropertyName))
            {
                this.bSource = AppStartup.NetworkBinding;
            }
            else if (base.FindForm() is DataEntryForm)
            {
                this.bSource = ((DataEntryForm) base.FindForm()).SourceBinding;
            }
            else if (base.FindForm() is BaseDockForm)
            {
                this.bSource = ((BaseDockForm) base.FindForm()).DataBinder;
            }
            else if (base.FindForm() is BaseDockForm2)
            {
                this.bSource = ((BaseDockForm2) base.FindForm()).DataBinder;
            }
            this.DataBindings.Add("_ItemIndex", this.bSource, this._PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
        }

        public void ReadPos()
        {
            try
            {
                // Once a binding exists, later calls return without rebuilding. With binding off,
                // DataBindings stays empty, so every call rebuilds the buttons.
                if (this.DataBindings.Count <= 0)
                {
                    if (TextExtensions.isNull(this._PropertyName) && this._UseSSBinding)
                    {
                        this.util.MsgS((MessageTranslator.TransMsg(0x71b9) + "\r\nFormName=" + base.FindForm().Name) + " PearentName=" + this.Parent.Name + " Name=" + this.Name, null, null);
                        return;
                    }
                    if (this._UseSSBinding)
                    {
                        this.Do_UseBinding();
                    }
                    this.SetRButton();
                }
            }
            catch (Exception exception)
            {
                // Failures are reported through Err.Show and not rethrown to the caller.
                AppStartup.Err.Show(MessageTranslator.TransMsg(0x71ba), exception, 0);
            }
        }

        /// <summary>
        /// Returns false whenever _PropertyName counts as null, whatever value was set. A group
        /// without a property name therefore never binds.
        /// </summary>
        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            get
            {
                if (TextExtensions.isNull(this._PropertyName))
                {
                    return false;
                }
                return this.useSSBinding;
            }
            set
            {
                this.useSSBinding = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            base.SuspendLayout();
            base.ResumeLayout(false);
        }

        public delegate void Click(object sender, EventArgs e);
    }
}

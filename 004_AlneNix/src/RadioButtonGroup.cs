/*
 * A GroupBox that turns a text list of items into radio buttons, reports which one is checked as
 * an index, and can bind that index to a property of a BindingSource. ReadPos is the entry point:
 * it binds _ItemIndex through Do_UseBinding when binding applies, then SetRButton rebuilds the
 * buttons. The radioButtons list is shared by the builder and _ItemIndex, and fldItemIndex holds
 * the wanted index until buttons exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNix
{
    public class RadioButtonGroup : GroupBox
    {
        public int fldItemIndex;
        public List<RadioButton> radioButtons;
        BindingSource dataSource;
        string propertyName;
        string items;
        bool useSSBinding = true;
        private IContainer components;
        private ToolTip toolTip;
        private AppUtilities cbx = AppGlobals.UL;

        public RadioButtonGroup() : base() { InitializeComponent(); }

        /// <summary>
        /// Raised when the user clicks one of the buttons; the clicked button is already checked.
        /// </summary>
        public delegate void Click(object sender, EventArgs e);
        public event Click On_Click;

        /// <summary>
        /// true lays the buttons out side by side, false (the default) one under another.
        /// </summary>
        public bool YokoNarabi { get; set; }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public string _PropertyName
        {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }

        public string _Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string _Items
        {
            get { return items; }
            set { items = value; }
        }

        public int _ItemIndex
        {
            // Returns the index of the checked button; if there are no buttons or none is checked,
            // the stored fldItemIndex is returned instead.
            get
            {
                int result = fldItemIndex;
                if (radioButtons != null)
                    for (int I = 0; I <= radioButtons.Count - 1; ++I)
                        if (radioButtons[I].Checked)
                            result = I;
                return result;
            }
            // Once buttons exist, value must be a valid list index or the indexer throws.
            set
            {
                fldItemIndex = value;
                if (radioButtons != null)
                    radioButtons[value].Checked = true;
            }
        }

        public void SetRButton()
        {
            radioButtons = new List<RadioButton>();
            List<string> items = new List<string>();
            List<string> toolTip = new List<string>();
            ToolTip tTip = new ToolTip();
            string item = "";
            string itemTip = "";
            string _items = _Items;
            // Each piece cut from the item string is split again on "//": what CutStr returns
            // becomes the button text, and what it leaves in item becomes that button's tooltip.
            while ((_items != null) && (_items != ""))
            {
                itemTip = cbx.CutStr(ref _items);
                item = itemTip;
                itemTip = cbx.CutStr("//", ref item, false);
                items.Add(itemTip);
                toolTip.Add(item);
            }

            int itemCount = items.Count;
            // Buttons start at 15% of the group width, so a width of 200 gives Left 30. T uses
            // integer division: a height of 100 with 3 items gives 25, so the tops are 25, 50 and
            // 75.
            decimal L = this.Width * 15M / 100;
            decimal T = this.Height / (itemCount + 1);
            // Clearing first means repeated calls replace the buttons instead of stacking them.
            this.Controls.Clear();

            for (int i = 0; i <= itemCount - 1; ++i)
            {
                RadioButton R = new RadioButton();
                this.Controls.Add(R);
                radioButtons.Add(R);
                radioButtons[i].AutoSize = true;
                // In a row layout, each later button starts 8 px to the right of the previous one,
                // and all of them sit at half the group height.
                radioButtons[i].Left = YokoNarabi && i > 0 ? radioButtons[i - 1].Right + 8 : (int)L;
                radioButtons[i].Top = YokoNarabi ? this.Height / 2 : (int)T * (i + 1);
                radioButtons[i].Name = "rBtn" + i.ToString();
                radioButtons[i].Size = new Size(items[i].Length, 16);
                radioButtons[i].TabIndex = 0;
                radioButtons[i].TabStop = true;
                radioButtons[i].Text = items[i];
                radioButtons[i].UseVisualStyleBackColor = true;
                // Handlers are attached only after this initial check, so building the buttons
                // does not fire CheckedChanged. Once button fldItemIndex is checked, the getter
                // returns it, so no later button matches.
                radioButtons[i].Checked = ((i == this._ItemIndex));
                radioButtons[i].CheckedChanged += RadioButton_CheckedChanged;
                radioButtons[i].Click += RadioButton_Click;
                // The group widens to fit a button that would overflow it, with an 8 px margin.
                if (radioButtons[i].Left + radioButtons[i].Size.Width > this.Width)
                    this.Width = radioButtons[i].Left + radioButtons[i].Size.Width + 8;
                if (TextExtensions.isNotNull(toolTip[i]))
                    tTip.SetToolTip(radioButtons[i], toolTip[i]);
            }
        }
        
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Reacts only when the owning form's text matches message 38005 and the button has
            // just become checked.
            if ((((RadioButton)sender).TopLevelControl.Text == MessageTranslator.TransMsg(38005)) && ((RadioButton)sender).Checked)
            {
                bool isM = false;
                if (((RadioButton)sender).Text == MessageTranslator.TransMsg(39877))
                    isM = true;
                // Only direct children of the top-level control are scanned. Each InputQueryPanel
                // whose Check0 is not excluded is checked and enabled when the button text matches
                // message 39877, and unchecked and disabled otherwise.
                foreach (System.Windows.Forms.Control C in ((RadioButton)sender).TopLevelControl.Controls)
                    if (C is InputQueryPanel)
                        if ((((InputQueryPanel)C).Check0.Text != "tCheck0") && (((InputQueryPanel)C).Check0.Text != MessageTranslator.TransMsg(36949)))
                        {
                            ((InputQueryPanel)C).Check0.Checked = isM;
                            ((InputQueryPanel)C).Enabled = isM;
                        }
            }
        }

        private void RadioButton_Click(object sender, EventArgs e)
        {
            // The group, not the clicked button, is passed as sender.
            if (On_Click != null)
                On_Click(this, e);
        }

        public void WritePos()
        {
        }

        public void Do_UseBinding()
        {
            // Runs only when nothing is bound yet. A property listed in AppGlobals.NN always uses
            // AppGlobals.BNN, replacing any DataSource that was set.
            if (this.DataBindings.Count == 0)
            {
                if (AppGlobals.NN.Contains(_PropertyName))
                    dataSource = AppGlobals.BNN;
                else if (this.dataSource == null)
                    AppGlobals.Err.Exit("Set _BS " + this.Name);
                // Changes in the checked index are written to the source as soon as the property
                // changes.
                this.DataBindings.Add("_ItemIndex", this.dataSource, _PropertyName, true, DataSourceUpdateMode.OnPropertyChanged);
                toolTip.SetToolTip(this, _PropertyName);
            }
        }

        public BindingSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public void ReadPos()
        {
            try
            {
                // An already bound group returns here, so its buttons are not rebuilt.
                if (this.DataBindings.Count > 0)
                    return;
                if (TextExtensions.isNull(_PropertyName) && _UseSSBinding)
                {
                    cbx.MsgS(MessageTranslator.TransMsg(29113) + "\r\nFormName=" + this.FindForm().Name + " PearentName=" + this.Parent.Name + " Name=" + this.Name, null);
                    return;
                }
                if (_UseSSBinding)
                    Do_UseBinding();
                SetRButton();
            }
            catch (Exception ex)
            {
                // Any failure while binding or building is shown through Err.Show with message
                // 29114, not rethrown.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(29114), ex);
            }
        }

        [DefaultValue(true)]
        public bool _UseSSBinding
        {
            get
            {
                // Binding is reported as off whenever no property name is set, whatever the stored
                // flag says.
                if (TextExtensions.isNull(_PropertyName))
                    return false;
                return useSSBinding;
            }
            set { useSSBinding = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip used by Do_UseBinding, so disposing it releases that
            // ToolTip too.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the ToolTip that Do_UseBinding needs; the constructor calls this first.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}

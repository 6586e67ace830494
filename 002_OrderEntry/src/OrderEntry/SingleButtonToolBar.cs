/*
 * A StatefulToolStrip that starts with the single check-on-click button BtnV, whose tooltip is
 * exposed as _Hint. Clicking BtnV passes it to SetBtnsVisible and re-sorts the parent panel's
 * toolbar, unless its Tag reads "NoContVisible". SetBtnCheckedList gathers the other checked
 * MacroButtons, but only while BtnV is checked.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SingleButtonToolBar : StatefulToolStrip
    {
        public const string cNoContVisible = "NoContVisible";
        private IContainer components;
        public MacroButton BtnV;
        protected FormManager LayoutHelper = SharedState.Vocabulary;
        public List<MacroButton> BtnCheckedList = new List<MacroButton>();
        public List<MacroButton> BtnVisibleList = new List<MacroButton>();

        public SingleButtonToolBar()
        {
            // With design mode on, InitializeComponent is skipped and BtnV stays null, so _Hint
            // and the click handler would have no button to use.
            if (!base.DesignMode)
            {
                this.InitializeComponent();
                this.BtnV.CheckOnClick = true;
                this.BtnV.Visible = true;
            }
        }

        private void BtnV_Click(object sender, EventArgs e)
        {
            // A Tag of "NoContVisible" limits the click to toggling BtnV's own check state. Other
            // items and the layout are left unchanged.
            if ((this.BtnV.Tag == null) || (this.BtnV.Tag.ToString() != "NoContVisible"))
            {
                StatefulToolStrip.SetBtnsVisible(this.BtnV, false);
                this.LayoutHelper.SortToolBar(base.FindForm(), (Panel)base.Parent);
            }
        }

        public string _Hint
        {
            get
            {
                return this.BtnV.ToolTipText;
            }
            set
            {
                this.BtnV.ToolTipText = value;
            }
        }

        /// <summary>
        /// The list is rebuilt from scratch on each call. If BtnV is unchecked, the list ends up
        /// empty. Only MacroButton items other than BtnV are considered.
        /// </summary>
        public void SetBtnCheckedList()
        {
            this.BtnCheckedList.Clear();
            foreach (ToolStripItem item in this.Items)
            {
                if (item is MacroButton)
                {
                    MacroButton button = (MacroButton) item;
                    if (((button != this.BtnV) && this.BtnV.Checked) && button.Checked)
                    {
                        this.BtnCheckedList.Add(button);
                    }
                }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SingleButtonToolBar));
            this.BtnV = new MacroButton(this.components);
            base.SuspendLayout();
            this.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.BtnV.Image = (Image) resources.GetObject("BtnV.Image");
            this.BtnV.ImageTransparentColor = Color.Magenta;
            this.BtnV.Name = "BtnV";
            this.BtnV.Size = new Size(0x17, 0x16);
            this.BtnV.Click += new EventHandler(this.BtnV_Click);
            base.Items.AddRange(new ToolStripItem[] { this.BtnV });
            base.ResumeLayout(false);
        }
    }
}

/*
 * A BindingNavigator with a view-toggle button in front of navigation and edit buttons. Every item
 * except the toggle starts hidden. Clicking the toggle flips the visibility of a set of items: the
 * list stored in its Tag if there is one, otherwise every other item on its strip. It then checks
 * the toggle to match and asks SortToolBar to re-lay out the parent panel.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using global::AlneNix;

    public class RecordNavigator : BindingNavigator
    {
        private IContainer components;
        public ToolStripLabel nvCount;
        public MacroButton ViewToggleButton;
        public MacroButton nvFirst;
        public MacroButton nvPrev;
        public ToolStripSeparator nvSeparator;
        public TToolStripTextBox nvPosition;
        public ToolStripSeparator nvSeparator1;
        public MacroButton nvNext;
        public MacroButton nvLast;
        public ToolStripSeparator nvSeparator2;
        public MacroButton nvAdd;
        public MacroButton nvDel;
        public MacroButton nvPut;
        public MacroButton nvCopy;
        public MacroButton nvCancel;

        public RecordNavigator()
        {
            this.InitializeComponent();
            this.ViewToggleButton.Click += new EventHandler(this.Do_HiddenBtnClick);
        }

        /// <summary>
        /// With a Tag list, the first item decides for all of them. For example, with [a hidden, b
        /// shown], both become shown, so mixed states become uniform. Without a list, each item
        /// flips on its own, and the toggle's check follows the last item flipped.
        /// </summary>
        private void Do_HiddenBtnClick(object sender, EventArgs e)
        {
            bool? visible = null;
            ToolStrip ownerToolStrip = this.ViewToggleButton.Owner;
            if ((this.ViewToggleButton.Tag != null) && (this.ViewToggleButton.Tag is List<ToolStripItem>))
            {
                foreach (ToolStripItem item in (List<ToolStripItem>)this.ViewToggleButton.Tag)
                {
                    if (!visible.HasValue)
                    {
                        visible = !item.Available;
                    }
                    item.Available = (bool)visible;
                }
            }
            else
            {
                foreach (ToolStripItem item2 in ownerToolStrip.Items)
                {
                    if (item2 != this.ViewToggleButton)
                    {
                        item2.Available = !item2.Available;
                        visible = item2.Available;
                    }
                }
            }
            if (visible.HasValue)
            {
                this.ViewToggleButton.Checked = (bool)visible;
            }
            SharedState.Vocabulary.SortToolBar((DataEntryForm)this.FindForm(), (Panel)this.Parent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// First, previous, next, last, position and count are handed to BindingNavigator's
        /// built-in handling. AddNewItem and DeleteItem are null, so the base class attaches no add
        /// or delete behaviour to nvAdd or nvDel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecordNavigator));
            this.nvCount = new ToolStripLabel();
            this.ViewToggleButton = new MacroButton();
            this.nvFirst = new MacroButton();
            this.nvPrev = new MacroButton();
            this.nvSeparator = new ToolStripSeparator();
            this.nvPosition = new TToolStripTextBox();
            this.nvSeparator1 = new ToolStripSeparator();
            this.nvNext = new MacroButton();
            this.nvLast = new MacroButton();
            this.nvSeparator2 = new ToolStripSeparator();
            this.nvAdd = new MacroButton();
            this.nvDel = new MacroButton();
            this.nvPut = new MacroButton();
            this.nvCopy = new MacroButton();
            this.nvCancel = new MacroButton();
            base.SuspendLayout();
            this.nvCount.Name = "nvCount";
            this.nvCount.Size = new Size(0x1b, 0x16);
            this.nvCount.Text = "/ {0}";
            this.nvCount.ToolTipText = MessageTranslator.TransMsg(0x13e9);
            this.nvCount.Visible = false;
            this.ViewToggleButton.CheckOnClick = true;
            this.ViewToggleButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ViewToggleButton.Image = (Image)resources.GetObject("BtnVnv.Image");
            this.ViewToggleButton.ImageTransparentColor = Color.Magenta;
            this.ViewToggleButton.Name = "nvBtnV";
            this.ViewToggleButton.Size = new Size(0x17, 0x16);
            this.ViewToggleButton.ToolTipText = MessageTranslator.TransMsg(0x7198);
            this.nvFirst.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvFirst.Image = (Image)resources.GetObject("nvFirst.Image");
            this.nvFirst.Name = "nvFirst";
            this.nvFirst.RightToLeftAutoMirrorImage = true;
            this.nvFirst.Size = new Size(0x17, 0x14);
            this.nvFirst.Text = MessageTranslator.TransMsg(0x7199);
            this.nvFirst.Visible = false;
            this.nvPrev.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvPrev.Image = (Image)resources.GetObject("nvPrev.Image");
            this.nvPrev.Name = "nvPrev";
            this.nvPrev.RightToLeftAutoMirrorImage = true;
            this.nvPrev.Size = new Size(0x17, 0x16);
            this.nvPrev.Text = MessageTranslator.TransMsg(0x719a);
            this.nvPrev.Visible = false;
            this.nvSeparator.Name = "nvSeparator";
            this.nvSeparator.Size = new Size(6, 0x19);
            this.nvSeparator.Visible = false;
            this.nvPosition.AccessibleName = MessageTranslator.TransMsg(0x197d);
            this.nvPosition.AutoSize = false;
            this.nvPosition.Name = "nvPosition";
            this.nvPosition.Size = new Size(50, 0x13);
            this.nvPosition.Text = "0";
            this.nvPosition.ToolTipText = MessageTranslator.TransMsg(0x719b);
            this.nvPosition.Visible = false;
            this.nvSeparator1.Name = "nvSeparator1";
            this.nvSeparator1.Size = new Size(6, 0x19);
            this.nvSeparator1.Visible = false;
            this.nvNext.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvNext.Image = (Image)resources.GetObject("nvNext.Image");
            this.nvNext.Name = "nvNext";
            this.nvNext.RightToLeftAutoMirrorImage = true;
            this.nvNext.Size = new Size(0x17, 0x16);
            this.nvNext.Text = MessageTranslator.TransMsg(0x719c);
            this.nvNext.Visible = false;
            this.nvLast.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvLast.Image = (Image)resources.GetObject("nvLast.Image");
            this.nvLast.Name = "nvLast";
            this.nvLast.RightToLeftAutoMirrorImage = true;
            this.nvLast.Size = new Size(0x17, 0x16);
            this.nvLast.Text = MessageTranslator.TransMsg(0x719d);
            this.nvLast.Visible = false;
            this.nvSeparator2.Name = "nvSeparator2";
            this.nvSeparator2.Size = new Size(6, 0x19);
            this.nvSeparator2.Visible = false;
            this.nvAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvAdd.Image = (Image)resources.GetObject("nvAdd.Image");
            this.nvAdd.ImageTransparentColor = Color.Magenta;
            this.nvAdd.Name = "nvAdd";
            this.nvAdd.Size = new Size(0x17, 0x16);
            this.nvAdd.Text = MessageTranslator.TransMsg(0x719e);
            this.nvAdd.Visible = false;
            this.nvDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvDel.Image = (Image)resources.GetObject("nvDel.Image");
            this.nvDel.ImageTransparentColor = Color.Magenta;
            this.nvDel.Name = "nvDel";
            this.nvDel.Size = new Size(0x17, 0x16);
            this.nvDel.Text = MessageTranslator.TransMsg(0x26f);
            this.nvDel.Visible = false;
            this.nvPut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvPut.Image = (Image)resources.GetObject("nvPut.Image");
            this.nvPut.ImageTransparentColor = Color.Magenta;
            this.nvPut.Name = "nvPut";
            this.nvPut.Size = new Size(0x17, 0x16);
            this.nvPut.Text = MessageTranslator.TransMsg(0x1b);
            this.nvPut.Visible = false;
            this.nvCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvCopy.Image = (Image)resources.GetObject("nvCopy.Image");
            this.nvCopy.ImageTransparentColor = Color.Magenta;
            this.nvCopy.Name = "nvCopy";
            this.nvCopy.Size = new Size(0x17, 0x16);
            this.nvCopy.Text = MessageTranslator.TransMsg(0x1abe);
            this.nvCopy.Visible = false;
            this.nvCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nvCancel.Image = (Image)resources.GetObject("nvCancel.Image");
            this.nvCancel.ImageTransparentColor = Color.Magenta;
            this.nvCancel.Name = "nvCancel";
            this.nvCancel.Size = new Size(0x17, 0x16);
            this.nvCancel.Text = MessageTranslator.TransMsg(0xeba);
            this.nvCancel.Visible = false;
            this.AddNewItem = null;
            this.CountItem = this.nvCount;
            this.DeleteItem = null;
            this.Dock = DockStyle.None;
            this.MoveFirstItem = this.nvFirst;
            this.MoveLastItem = this.nvLast;
            this.MoveNextItem = this.nvNext;
            this.MovePreviousItem = this.nvPrev;
            this.PositionItem = this.nvPosition;
            this.Items.AddRange(new ToolStripItem[] { 
                this.ViewToggleButton, this.nvFirst, this.nvPrev, this.nvSeparator, this.nvPosition, this.nvCount, this.nvSeparator1, this.nvNext, this.nvLast, this.nvSeparator2, 
                this.nvAdd, this.nvDel, this.nvPut, this.nvCopy, this.nvCancel
             });
            this.Name = "TNavi";
            this.Size = new Size(0x170, 0x19);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}

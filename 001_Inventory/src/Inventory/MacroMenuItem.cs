/*
 * Menu item that passes every click to StaticLoader.MainLibrary.WriteMacro. Each constructor,
 * including the one that sets the caption, unlinks the handler before linking it, so it stays
 * attached exactly once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.AppGlobals;

namespace Inventory
{
    public class MacroMenuItem : ToolStripMenuItem
    {
        private System.ComponentModel.IContainer components;

        public MacroMenuItem()
        {
            InitializeComponent();
            this.Click -= OnClickWriteMacro;
            this.Click += OnClickWriteMacro;
        }

        public MacroMenuItem(string Text)
        {
            InitializeComponent();
            this.Text = Text;
            this.Click -= OnClickWriteMacro;
            this.Click += OnClickWriteMacro;
        }

        public MacroMenuItem(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            this.Click -= OnClickWriteMacro;
            this.Click += OnClickWriteMacro;
        }

        void OnClickWriteMacro(object sender, EventArgs e)
        {
            // The item itself is passed, with no check of the recording flag here.
            StaticLoader.MainLibrary.WriteMacro(this);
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
            components = new System.ComponentModel.Container();
        }

    }
}

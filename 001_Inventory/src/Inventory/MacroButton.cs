/*
 * Tool strip button that reports each of its clicks to the macro writer in
 * StaticLoader.MainLibrary. Unlinking the handler before linking it keeps it attached once per
 * instance, whichever constructor runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.AppGlobals;

namespace Inventory
{
    public class MacroButton : ToolStripButton
    {
        private System.ComponentModel.IContainer components;

        public Boolean _WriteSelectedRows { get; set; } = true;

        public MacroButton()
        {
            InitializeComponent();
            this.Click -= OnClickWriteMacro;   //二重登録を避ける
            this.Click += OnClickWriteMacro;
        }

        public MacroButton(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            this.Click -= OnClickWriteMacro;
            this.Click += OnClickWriteMacro;
        }

        void OnClickWriteMacro(object sender, EventArgs e)
        {
            // The field-selection arrow in FilterRowControl carries this name and is never
            // recorded.
            if (Name == "BtnSelectTorikomi") return;
            // While recording, the selected grid rows of the hosting TemplatePage are written
            // first, so that replay restores the selection before the click.
            if (AppGlobals.WriteingMacro && _WriteSelectedRows)
            {
                Form fm = TextExtensions.FindForm(this);
                if (fm != null && fm is TemplatePage)
                {
                    StaticLoader.MainLibrary.WriteMacroSelectRows((TemplatePage)fm, this);
                }
            }
            // The click itself is written whether or not recording is on; any further check is
            // left to WriteMacro.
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

/*
 * A Button that records a macro through the shared form manager every time it is clicked.
 */
namespace OrderEntry {
    using System;
    using System.Windows.Forms;

    public class MacroButton2: Button {

        private System.ComponentModel.IContainer components;

        public MacroButton2() : base() {
            this.InitializeComponent();
            // Attached in the constructor, so instances created in code record clicks too.
            this.Click += new System.EventHandler(this.btn_Click);
        }

        private void btn_Click(object sender, EventArgs e) {
            SharedState.Vocabulary.WriteMacro(this, true);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();

            this.ResumeLayout(false);
        }
    }
} // End of OrderEntry_MacroButton2

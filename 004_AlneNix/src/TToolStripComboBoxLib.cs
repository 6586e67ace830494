/*
 * Combo box for tool strips that marks Enter and Escape key presses as handled, so default
 * key-press processing skips them.
 */
using System.Windows.Forms;

namespace AlneNix {
    public class TToolStripComboBoxLib : ToolStripComboBox {
        public TToolStripComboBoxLib() {
            this.set();
        }

        private void set() {
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb0KeyPress);
        }

        private void tb0KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == '\r' || e.KeyChar == (char)27) {
                e.Handled = true;
            }
        }
    }
}

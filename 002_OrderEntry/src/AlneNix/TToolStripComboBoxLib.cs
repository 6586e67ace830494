/*
 * A tool strip combo box that marks Enter and Escape key presses as handled, so those characters
 * get no further key-press handling.
 */
using System.Windows.Forms;

namespace AlneNix {
  public class TToolStripComboBoxLib : ToolStripComboBox {
    public TToolStripComboBoxLib() {
      this.InitializeComponent();
    }
    private void InitializeComponent() {
      //
      //TToolStripComboBoxLib
      //
      this.KeyPress += TToolStripComboBoxLib_KeyPress;
    }
    private void TToolStripComboBoxLib_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r' ||e.KeyChar ==  (char)27) {
        e.Handled = true;
      }
    }
  }
}

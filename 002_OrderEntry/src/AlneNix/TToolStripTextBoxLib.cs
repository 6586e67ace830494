/*
 * A tool strip text box that marks Enter and Escape key presses as handled, so the text box gets
 * no further key-press handling for them.
 */
using System.Windows.Forms;
namespace AlneNix {
  public class TToolStripTextBoxLib : ToolStripTextBox {
    public TToolStripTextBoxLib() {
      this.InitializeComponent();
    }
    private void InitializeComponent() {
      //
      //TToolStripTextBoxLib
      //
      this.KeyPress += TToolStripTextBoxLib_KeyPress;
    }
    private void TToolStripTextBoxLib_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r' || e.KeyChar == (char)27) {
        e.Handled = true;
      }
    }
  }
}

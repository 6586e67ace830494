/*
 * A combo box that marks Enter and Escape key presses handled, so the control gets no default
 * processing of them.
 */
using System.Windows.Forms;

namespace OrderEntry;

public class TComboBox : ComboBox
{
  public TComboBox()
  {
    InitializeComponent();
  }

  private void InitializeComponent()
  {
    KeyPress += TComboBox_KeyPress;
  }

  private void TComboBox_KeyPress(object sender, KeyPressEventArgs e)
  {
    if (e.KeyChar == '\r' || e.KeyChar == '\u001b')
    {
      e.Handled = true;
    }
  }
}

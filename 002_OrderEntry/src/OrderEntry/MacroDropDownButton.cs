/*
 * A toolbar drop-down button that records a macro through the shared form manager on each click.
 */
using System;
using System.Windows.Forms;

namespace OrderEntry;

public class MacroDropDownButton : ToolStripDropDownButton
{
  public MacroDropDownButton()
  {
    // Removing the handler before adding it keeps it attached only once.
    Click -= MacroDropDownButton_Click;
    Click += MacroDropDownButton_Click;
  }

  private void MacroDropDownButton_Click(object sender, EventArgs e)
  {
    SharedState.Vocabulary.WriteMacro(this, true);
  }
}

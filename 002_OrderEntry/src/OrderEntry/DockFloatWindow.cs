/*
 * A floating dock window that is made resizable, shown in the taskbar and brought to the front by
 * either constructor.
 */
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry;

public class DockFloatWindow : FloatWindow
{
  public DockFloatWindow(DockPanel dockPanel, DockPane pane)
    : base(dockPanel, pane)
  {
    base.FormBorderStyle = FormBorderStyle.Sizable;
    base.ShowInTaskbar = true;
    BringToFront();
  }

  public DockFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
    : base(dockPanel, pane, bounds)
  {
    base.FormBorderStyle = FormBorderStyle.Sizable;
    base.ShowInTaskbar = true;
    BringToFront();
  }
}

/*
 * Lets the dock panel create DockFloatWindow instances, passing bounds through when the caller
 * supplies them.
 */
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry;

public class DockFloatWindowFactory : DockPanelExtender.IFloatWindowFactory
{
  public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
  {
    return new DockFloatWindow(dockPanel, pane, bounds);
  }

  public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
  {
    return new DockFloatWindow(dockPanel, pane);
  }
}

namespace Inventory
{
    // Kinds of DockablePanel that DockablePanel treats apart by their type. Their layouts and jobs
    // belong to the client's screens and nothing in this library builds one, so these declare
    // only the kind.

    /// <summary>
    /// The search-condition panel: its tab order is left as laid out, and its BtnDo starts
    /// unchecked when the panel is first painted.
    /// </summary>
    public class ConditionPanel : DockablePanel
    {
    }

    /// <summary>
    /// The panel with a resizable content area: on its first paint its panels are fitted as its
    /// tab controls are.
    /// </summary>
    public class ExtendedDockPanel : DockablePanel
    {
    }
}

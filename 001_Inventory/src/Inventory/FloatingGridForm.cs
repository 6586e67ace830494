using System.Windows.Forms;

namespace Inventory
{
    /// <summary>
    /// Window that takes a tab's grid when the tab is floated out of its page
    /// (TemplatePage.TabMoveState.Form). Nothing in this library floats a tab yet.
    /// </summary>
    public class FloatingGridForm : Form
    {
    }
}

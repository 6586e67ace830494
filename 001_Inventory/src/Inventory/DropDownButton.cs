using System;
using System.Windows.Forms;

namespace Inventory
{
    /// <summary>
    /// A drop-down tool strip button whose every click is written to the macro recorder.
    /// </summary>
    public class DropDownButton : ToolStripDropDownButton
    {
        public DropDownButton()
        {
            // Removing before adding keeps the handler attached once.
            Click -= OnClickWriteMacro;
            Click += OnClickWriteMacro;
        }

        private void OnClickWriteMacro(object sender, EventArgs e)
        {
            StaticLoader.MainLibrary.WriteMacro(this, true);
        }
    }
}

/*
 * User control whose SplitterDistance is the height of the top panel; the splitter and the lower
 * panel lay out beneath it.
 */
using System;
using System.Windows.Forms;

/// CUSTOMIZE CODE
namespace Inventory
{
    public partial class SplitPanelControl : UserControl
    {
        public SplitPanelControl()
        {
            InitializeComponent();
        }

        public System.Int32 SplitterDistance
        {
            get { return Panel0.Height; }
            set { Panel0.Height = value; }
        }
    }
}

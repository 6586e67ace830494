using System.Windows.Forms;

namespace OrderEntry
{
    public partial class SplitPanelControl : UserControl
    {
        public SplitPanelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the top panel's height, which the top-docked splitter resizes.
        /// </summary>
        public int SplitterDistance
        {
            get { return Panel0.Height; }
            set { Panel0.Height = value; }
        }
    }
}

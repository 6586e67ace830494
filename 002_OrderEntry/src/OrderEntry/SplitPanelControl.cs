using System.Windows.Forms;

namespace OrderEntry
{
    public partial class SplitPanelControl : UserControl
    {
        public SplitPanelControl()
        {
            InitializeComponent();
            // Mono keeps a window cut to no height at its former size in X, and a late configure
            // event of that size gives the top panel its height back without laying this control
            // out again: a navigator closed at load (DataEntryForm.Lifecycle.cs:122) counted as open and
            // lay hidden under the tabs, so its toggle's first click closed it (DataEntryForm.RecordButtons.cs:
            // 508) and its boxes never showed. Under Mono a panel closed by SplitterDistance stays
            // closed until it is set again or its splitter is dragged.
            if (System.Type.GetType("Mono.Runtime") != null)
            {
                Panel0.SizeChanged += (s, e) => { if (closed && Panel0.Height > 0) Panel0.Height = 0; };
                Splitter.SplitterMoving += (s, e) => closed = false;
            }
        }

        private bool closed;

        /// <summary>
        /// Exposes the top panel's height, which the top-docked splitter resizes.
        /// </summary>
        public int SplitterDistance
        {
            get { return Panel0.Height; }
            set { closed = value == 0; Panel0.Height = value; }
        }
    }
}

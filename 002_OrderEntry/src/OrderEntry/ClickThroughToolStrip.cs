/*
 * A ToolStrip that, when ClickThrough is set, lets the click that activates its window also reach
 * the clicked item.
 */
namespace OrderEntry
{
    using System;
    using System.Windows.Forms;

    public class ClickThroughToolStrip : ToolStrip
    {
        private bool clickThrough;

        public bool ClickThrough
        {
            get
            {
                return this.clickThrough;
            }
            set
            {
                this.clickThrough = value;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // When the base handler answers WM_MOUSEACTIVATE (0x21) with "activate and discard the
            // click" (2), this changes it to "activate" (1), so the same click also runs the item.
            if (this.clickThrough && ((m.Msg == 0x21) && (((uint)m.Result) == 2)))
            {
                m.Result = (IntPtr)1;
            }
        }
    }
}

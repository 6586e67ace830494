using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class TTextBox : TextBox
    {
        public string DataPropertyName = "";
        public TTextBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.KeyPress += new KeyPressEventHandler(TTextBox_KeyPress);
        }

        // A click into a panel box: Mono's TextBox selects itself at the mouse-down and Mono's Control
        // selects it again, each validating the box left, so a value refused there was refused twice
        // for one click and the box clicked kept the refused box as its active control. As .NET, the
        // box is taken by its container first, and a click its container refused goes no further and
        // leaves the focus in the refused box.
        protected override void WndProc(ref Message m)
        {
            EditDbControl box = this.Parent as EditDbControl;
            IContainerControl c = m.Msg != 0x0201 || box == null || box.Parent == null || System.Type.GetType("Mono.Runtime") == null ? null : box.Parent.GetContainerControl(); // WM_LBUTTONDOWN
            if (c != null && c.ActiveControl != box)
            {
                c.ActiveControl = box;
                if (c.ActiveControl != box)
                {
                    if (c.ActiveControl is EditDbControl) ((EditDbControl)c.ActiveControl).SetFocus();
                    return;
                }
            }
            base.WndProc(ref m);
        }

        private void TTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The && binds before the ||, so Enter counts only in single-line boxes, while Esc
            // (27) counts in any box.
            if (e.KeyChar == '\r' && (false == ((TextBox)this).Multiline) || e.KeyChar == 27)
            {
                if (e.KeyChar == '\r')
                {
                    // The macro step is recorded only when the box is not hosted directly inside
                    // an EditDbControl.
                    if (false == (this.Parent != null) || !(this.Parent is EditDbControl))
                    {
                        SharedState.Vocabulary.WriteMacro(this, true);
                    }
                }
                // Swallowing the key stops the default beep for Enter and Esc.
                e.Handled = true;
            }
        }
    }
}

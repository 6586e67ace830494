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

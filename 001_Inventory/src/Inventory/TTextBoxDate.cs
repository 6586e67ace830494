/*
 * Date text box that, on Enter or on leaving the field, normalizes the entered text with
 * UL.SetYMD19S and shows it again through UL.ShowDateFormat.
 */
using System;
using System.Windows.Forms;
using NonMailNet;
using AlneNix;
using static AlneNix.AppGlobals;
namespace Inventory
{
	/// CUSTOMIZE CODE
	public class TTextBoxDate :TTextBoxLib
	{
        public TTextBoxDate()
        {
             TTextBoxDate_InitializeComponent();
        }

        void TTextBoxDate_InitializeComponent()
        {
            this.KeyPress += new KeyPressEventHandler(TTextBoxDate_KeyPress);
            this.Leave += new System.EventHandler(TTextBoxDate_Leave);
        }

        void TTextBoxDate_Leave(object sender, EventArgs e)
        {
            // The same conversion runs on Leave and on Enter, so the shown format does not depend
            // on how the field was exited.
            String Dt = UL.SetYMD19S(this.Text);
            this.Text = UL.ShowDateFormat(Dt);
        }

        void TTextBoxDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                String Dt = UL.SetYMD19S(this.Text);
                this.Text = UL.ShowDateFormat(Dt);
            }
        }
    }
}

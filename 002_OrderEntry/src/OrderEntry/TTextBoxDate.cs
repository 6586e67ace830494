/*
 * Date text box that rewrites its text in the display date format when Enter is pressed and when
 * focus leaves. Each time, SetYMD19S normalizes the text and ShowDateFormat turns the result back
 * into Text.
 */
using AlneNix;
using System;
using System.Windows.Forms;

namespace OrderEntry
{
    /// <summary>日付エディタとして使うための拡張</summary>
    public class TTextBoxDate : TTextBox
    {
        public TTextBoxDate()
        {
            this.KeyPress += new KeyPressEventHandler(OnLeft);
            this.Leave +=new EventHandler(OnLeft);
        }

        void OnLeft(object sender, EventArgs e)
        {
            string str;
            str = AppStartup.Ui.SetYMD19S( this.Text);
            this.Text = AppStartup.Ui.ShowDateFormat(str);
        }

        /// <summary>
        /// Overload picked by the KeyPress delegate type; only a carriage return triggers the
        /// rewrite.
        /// </summary>
        void OnLeft(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
            {
                string str;
                str = AppStartup.Ui.SetYMD19S( this.Text);
                this.Text = AppStartup.Ui.ShowDateFormat(str);
            }
        }
    }
}

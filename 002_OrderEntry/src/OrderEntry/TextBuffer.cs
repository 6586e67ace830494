/*
 * Accumulates text; each Append call adds "b " to the end.
 */
namespace OrderEntry
{
    public class TextBuffer
    {
        public string Text = "";
        public void Append()
        {
            this.Text += "b ";
        }
    }
}

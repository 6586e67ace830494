using System.Windows.Forms;

namespace OrderEntry
{
    public partial class FieldDefinitionForm
    {
        /// <summary>
        /// State of ActivateTextBox: switches one SQL text box between one line and several lines
        /// (the box being worked on shows all its lines, the others one).
        /// </summary>
        private sealed class MultilineToggle
        {
            public TextBox editBox;

            internal void SetSingleLine()
            {
                editBox.Multiline = false;
                editBox.ScrollBars = ScrollBars.None;
            }

            internal void SetMultiLine()
            {
                editBox.Multiline = true;
                editBox.ScrollBars = ScrollBars.Vertical;
            }
        }
    }
}

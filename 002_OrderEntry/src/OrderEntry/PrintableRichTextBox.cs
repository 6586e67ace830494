/*
 * Prints a range of the box's rich text onto one page during a PrintDocument PrintPage event by
 * sending EM_FORMATRANGE to the control. Print converts the page and margin bounds to twips, packs
 * them with the page's device context and the character range into a FormatRange struct, and
 * copies that struct to unmanaged memory for SendMessage. The three private structs mirror the
 * native layouts the message expects.
 */
namespace OrderEntry
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class PrintableRichTextBox : RichTextBox
    {
        /// <summary>
        /// These constants hold the same values as the literals 14.4 and 0x439 used in Print
        /// (EM_FORMATRANGE is WM_USER + 0x39), so a change to one needs the same change to the
        /// other.
        /// </summary>
        private const double TwipsPerHundredthInch = 14.4;
        private const int WmUser = 0x400;
        private const int EmFormatRange = 0x439;

        [DllImport("USER32.dll", EntryPoint="SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Draws characters charFrom to charTo inside the margins and returns what EM_FORMATRANGE
        /// returns: the index of the first character that did not fit. Passing that value as
        /// charFrom for the next page continues the text.
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            PrintRect rect;
            // PrintPageEventArgs bounds are in hundredths of an inch and the control measures in
            // twips (1440 per inch), so each edge is multiplied by 14.4. A 100-unit (one-inch)
            // margin becomes 1440, and the cast truncates any fraction.
            rect.Top = (int) (e.MarginBounds.Top * 14.4);
            rect.Bottom = (int) (e.MarginBounds.Bottom * 14.4);
            rect.Left = (int) (e.MarginBounds.Left * 14.4);
            rect.Right = (int) (e.MarginBounds.Right * 14.4);
            PrintRect rect2;
            rect2.Top = (int) (e.PageBounds.Top * 14.4);
            rect2.Bottom = (int) (e.PageBounds.Bottom * 14.4);
            rect2.Left = (int) (e.PageBounds.Left * 14.4);
            rect2.Right = (int) (e.PageBounds.Right * 14.4);
            IntPtr hdc = e.Graphics.GetHdc();
            FormatRange structure = new FormatRange {
                CharRangeValue = { 
                    Max = charTo,
                    Min = charFrom
                },
                Hdc = hdc,
                HdcTarget = hdc,
                PrintArea = rect,
                PageArea = rect2
            };
            IntPtr zero = IntPtr.Zero;
            IntPtr wParam = IntPtr.Zero;
            // A nonzero wParam tells the control to draw; zero would only measure the text.
            wParam = (IntPtr) 1;
            IntPtr lParam = IntPtr.Zero;
            // SendMessage takes a pointer, so the struct is copied into CoTaskMem. The call is
            // synchronous, so the block can be freed right afterwards. The HDC is then released,
            // because the Graphics cannot draw while its HDC is held.
            lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(structure));
            Marshal.StructureToPtr(structure, lParam, false);
            zero = SendMessage(this.Handle, 0x439, wParam, lParam);
            Marshal.FreeCoTaskMem(lParam);
            e.Graphics.ReleaseHdc(hdc);
            return zero.ToInt32();
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct CharRange
        {
            public int Min;
            public int Max;
        }

        /// <summary>
        /// The fields are marshalled by position, so their order must stay hdc, hdcTarget, rc,
        /// rcPage, chrg, as in the native FORMATRANGE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FormatRange
        {
            public IntPtr Hdc;
            public IntPtr HdcTarget;
            public PrintableRichTextBox.PrintRect PrintArea;
            public PrintableRichTextBox.PrintRect PageArea;
            public PrintableRichTextBox.CharRange CharRangeValue;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PrintRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}

/*
 * Names WM_MOUSEACTIVATE and its four return codes, which decide whether a click activates the
 * window and whether the click is discarded.
 */
namespace OrderEntry
{
    internal sealed class Win32MessageCodes
    {
        internal const uint WmMouseActivate = 0x21;
        internal const uint MaActivate = 1;
        internal const uint MaActivateAndEat = 2;
        internal const uint MaNoActivate = 3;
        internal const uint MaNoActivateAndEat = 4;

        private Win32MessageCodes()
        {
        }
    }
}

// Stand-in for Microsoft.Office.Interop.Excel (Excel by COM, a host program, not served). The
// client asks COM for Excel's class and casts what it gets to Application. No Excel is installed
// here, so that request fails and the caller's own failure path runs; these interfaces only let
// the code name the members it calls.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        string DefaultFilePath { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
    }
}

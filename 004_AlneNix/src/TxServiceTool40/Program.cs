/*
 * Runs a ServiceSettingForm as the main window of a single-threaded-apartment Windows Forms
 * message loop.
 */
namespace TxServiceTool40
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.Run(new ServiceSettingForm());
        }
    }
}

/*
 * Starts the database tool: it stops when its build stamp differs from the library's release
 * constant, otherwise loads the language, reads the /Trans flag and runs DbToolForm.
 */
namespace RaldaVel0
{
    using System;
    using System.Windows.Forms;
    using AlneNix;

    internal static class Program
    {
        public static string BuildDate = "2024/04/15";

        [STAThread]
        private static void Main(string[] args)
        {
            // A stamp of "$$$" skips this check; any other mismatch shows both values and exits.
            if (BuildDate != "$$$" && BuildDate != AppGlobals.cReleaseDate)
            {
                AppGlobals.UL.MsgBox(MessageTranslator.TransMsg(44464) + "\r\n" + MessageTranslator.TransMsg(44465) + " = " + BuildDate + "\r\n" + MessageTranslator.TransMsg(39672) + " = " + AppGlobals.cReleaseDate, null);
                return;
            }
            _ = MessageTranslator.ReadLanguage;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Contains("/Trans"))
                {
                    DbToolForm.IamTranslator = true;
                }
            }
            AppGlobals.IamTx = false;
            AppGlobals.Iam = AppGlobals.cDbTool;
            Application.Run(new DbToolForm());
        }
    }
}

/*
 * Runs the service process: it refuses to start when the embedded release date differs from
 * AppGlobals.cReleaseDate, logging both values, and otherwise hands a TxWindowsService to the
 * service control manager.
 */
using System;
using System.Configuration.Install;
using AlneNix;
using Module = System.Reflection.Module;

namespace TxService40
{
    static class ServiceEntry
    {
        public static string ReleaseDate = "2024/04/15";
        
        [STAThread]
        static void Main(string[] args)
        {
            // The value "$$$" skips the date comparison altogether.
            if (ReleaseDate != "$$$" && ReleaseDate != AppGlobals.cReleaseDate)
            {
                AppGlobals.Log.Text(MessageTranslator.TransMsg(46997) + "\r\n" + MessageTranslator.TransMsg(44467) + " = " + ReleaseDate + "\r\n" + MessageTranslator.TransMsg(39672) + " = " + AppGlobals.cReleaseDate);
                return;
            }

            for (int j = 0; j < args.Length; ++j) { }

            System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[]
            {
                new TxWindowsService()
            });
        }
    }
}

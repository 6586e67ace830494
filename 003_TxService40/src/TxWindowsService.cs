/*
 * Hosts the licensing server as a Windows service by mapping control-manager events onto two
 * shared routines. OnStart takes an optional config path from the start parameters, builds
 * AppStartup, creates the LicenseManager instance and calls Start_Service, and OnContinue calls
 * Start_Service again. OnStop and OnPause call Stop_Service, and OnShutdown calls it after a
 * ten-second sleep. Both routines work on static state in LicenseManager and AppGlobals rather
 * than on the instance, and each handler catches every exception and logs a translated message
 * instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Management;

using AlneNix;
using Module = System.Reflection.Module;
using LicenseManager = AlneNix.LicenseManager;

namespace TxService40
{
    public class TxWindowsService : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Instance field created per service object; Start_Service and Stop_Service work through
        /// LicenseManager.ServerManager instead.
        /// </summary>
        SettingStore Lsv = new SettingStore("RLV");

        /// <summary>
        /// Sets the process-wide identity in AppGlobals before the control manager invokes any
        /// handler.
        /// </summary>
        public TxWindowsService()
        {
            this.InitializeComponent();
            
            AppGlobals.MyUserID = LicenseManager.cService;
            AppGlobals.Iam = AppGlobals.cService;
        }
        void Start_Service()
        {
            // Every start, including a resume from pause, overwrites the recorded start time.
            LicenseTimerServer.StartTime = LicenseMailClient.GetTime();

            // Switches to the test environment when either test flag is set or when the dev-mode
            // constant is anything other than 1.
            if (LicenseManager.TestModeLicense || LicenseManager.TestModeWriteCKey || LicenseManager.cBairituForDevelopMode != 1)
            {
                LicenseManager.SetTestKankyou();
            }

            LicenseManager.DebLog(82, "=============================== Service Start =====================================", false);

            // One timer event runs at once with the start mark before the periodic timer begins.
            LicenseManager.ServerManager.TimerEventServer(AppGlobals.MailMarkOfStart);
            LicenseManager.ServerManager.StartTimer();
        }

        void Stop_Service()
        {
            // Reverses Start_Service: the timer is stopped first, and DeleteAll runs after it.
            LicenseManager.ServerManager.StopTimer();
            LicenseManager.ServerManager.DeleteAll(true, false, true);

            // A stop mail is sent only when MailLicenseMedia.NKey is not null, and Wait is called
            // before the stop is logged.
            if (TextExtensions.isNotNull(LicenseCore.MailLicenseMedia.NKey))
            {
                ((LicenseCore.ILicenseMedia)new LicenseCore.MailLicenseMedia()).SendMail(AppGlobals.MailMarkOfStop);
                LicenseMailClient.Wait(true);
            }

            LicenseManager.DebLog(82, "------------------------------- Service Stop -------------------------------------", false);
            LicenseManager.ServerManager.LogWrite(0, MessageTranslator.TransMsg(39586));
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                string sConfigFilePath = "";
                // With no start parameters the path stays empty and AppStartup receives "".
                if (!(args == null))
                {
                    // The value from ServiceConfig.GetArgs goes to AppStartup even when the check
                    // below leaves FF.ConfigFilePath unchanged.
                    sConfigFilePath = ServiceConfig.GetArgs(args);
                    if (TextExtensions.isNotNull(sConfigFilePath))
                    {
                        AppGlobals.FF.ConfigFilePath = sConfigFilePath;
                    }
                }

                new AppStartup(0, sConfigFilePath);

                // Runs after AppStartup and before Start_Service, which works through
                // LicenseManager.ServerManager.
                LicenseManager.MakeInstance(ApplicationRole.Service, AppGlobals.HowConnect);

                Start_Service();
            }
            catch(Exception ex)
            {
                // The failure goes to the event log and to LogWrite_Static, and MngeData is passed
                // as null if ServerManager is null. Because nothing is rethrown, OnStart returns
                // normally.
                AppGlobals.UL.WriteEventLog_New(MessageTranslator.TransMsg(32230) + "\r\n" + ex.Message, EventLogEntryType.Information, ".", "");

                LicenseManager.LogWrite_Static(LicenseManager.ServerManager?.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(32230), true);
            }
            
        }

        protected override void OnStop()
        {
            try
            {
                Stop_Service();
            }
            catch (Exception)
            {
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager?.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(32231), true);
            }
        }

        protected override void OnShutdown()
        {
            try
            {
                // Sleeps ten seconds before running the same stop sequence as OnStop, so shutdown
                // handling takes at least that long.
                Thread.Sleep(10000);
                Stop_Service();
            }
            catch (Exception)
            {
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager?.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(32232), true);
            }
        }

        protected override void OnPause()
        {
            try
            {
                // Pausing runs the full stop sequence, so OnContinue has to restart through
                // Start_Service.
                Stop_Service();
            }
            catch (Exception)
            {
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager?.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(32233), true);
            }
        }

        protected override void OnContinue()
        {
            try
            {
                Start_Service();
            }
            catch (Exception)
            {
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager?.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(32234), true);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// CanPauseAndContinue and CanShutdown enable OnPause, OnContinue and OnShutdown, and
        /// ServiceName matches the installer's.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "TxService41";
        } 
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Management;

using AlneNix;
using Module = System.Reflection.Module;

namespace TxService40
{
    public class TxWindowsService : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Instance field created per service object; Start_Service and Stop_Service work through
        /// FTOFDJmu.Lsv instead.
        /// </summary>
        CJmFHOnu Lsv = new CJmFHOnu("RLV");

        public TxWindowsService()
        {
            this.InitializeComponent();
            
            // Identity is set before OnStart so later library calls run as the service.
            GFE.MyUserID = FTOFDJmu.cService;
            GFE.Iam = GFE.cService;
        }
        void Start_Service()
        {
            SFWSFtFTOFDJmu.StartTime = FTOFDJmSPgMJBn.GetTime();

            // Test environment is set up when any test flag is on or the development multiplier is
            // not 1.
            if (FTOFDJmu.TestModeLicense || FTOFDJmu.TestModeWriteCKey || FTOFDJmu.cBairituForDevelopMode != 1)
            {
                FTOFDJmu.SetTestKankyou();
            }

            FTOFDJmu.DebLog(82, "=============================== Service Start =====================================", false);

            // Queues the start mail mark before the timer begins so the first tick sees it.
            FTOFDJmu.Lsv.TimerEventServer(GFE.MailMarkOfStart);
            FTOFDJmu.Lsv.StartTimer();
        }

        void Stop_Service()
        {
            FTOFDJmu.Lsv.StopTimer();
            // Timer stops first so no tick runs while entries are being deleted.
            FTOFDJmu.Lsv.DeleteAll(true, false, true);

            // The stop mail is sent, and completion waited for, only when a key is present.
            if (CJmUYf.isNotNull(ZFlFTOFDJmu.MJBnu.NKey))
            {
                ((ZFlFTOFDJmu.ILicenseMedia)new ZFlFTOFDJmu.MJBnu()).SendMail(GFE.MailMarkOfStop);
                FTOFDJmSPgMJBn.Wait(true);
            }

            FTOFDJmu.DebLog(82, "------------------------------- Service Stop -------------------------------------", false);
            FTOFDJmu.Lsv.LogWrite(0, UDE.TransMsg(39586));
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                string sConfigFilePath = "";
                // With no start parameters the path stays empty and EBPmFSq receives "".
                if (!(args == null))
                {
                    sConfigFilePath = FMJg_HGdu.GetArgs(args);
                    if (CJmUYf.isNotNull(sConfigFilePath))
                    {
                        tt.FF.ConfigFilePath = sConfigFilePath;
                    }
                }

                new EBPmFSq(0, sConfigFilePath);

                FTOFDJmu.MakeInstance(TIam.Service, GFE.HowConnect);

                Start_Service();
            }
            catch(Exception ex)
            {
                tt.UL.WriteEventLog_New(UDE.TransMsg(32230) + "\r\n" + ex.Message, EventLogEntryType.Information, ".", "");

                FTOFDJmu.LogWrite_Static(FTOFDJmu.Lsv.MngeData, FTOFDJmu.cService, 0, UDE.TransMsg(32230), true);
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
                FTOFDJmu.LogWrite_Static(FTOFDJmu.Lsv.MngeData, FTOFDJmu.cService, 0, UDE.TransMsg(32231), true);
            }
        }

        protected override void OnShutdown()
        {
            try
            {
                // Waits 10 seconds before stopping at shutdown.
                Thread.Sleep(10000);
                Stop_Service();
            }
            catch (Exception)
            {
                FTOFDJmu.LogWrite_Static(FTOFDJmu.Lsv.MngeData, FTOFDJmu.cService, 0, UDE.TransMsg(32232), true);
            }
        }

        protected override void OnPause()
        {
            try
            {
                // Pause runs the full stop sequence, including the stop mail, and Continue runs
                // the full start sequence again.
                Stop_Service();
            }
            catch (Exception)
            {
                FTOFDJmu.LogWrite_Static(FTOFDJmu.Lsv.MngeData, FTOFDJmu.cService, 0, UDE.TransMsg(32233), true);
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
                FTOFDJmu.LogWrite_Static(FTOFDJmu.Lsv.MngeData, FTOFDJmu.cService, 0, UDE.TransMsg(32234), true);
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
        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "TxService41";
        } 
    }
}

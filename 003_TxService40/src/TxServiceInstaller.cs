/*
 * Registers the Windows service at install time: install tooling finds this class through
 * RunInstaller(true) and runs both child installers, one setting the LocalSystem account and one
 * setting the service name and manual start.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace TxService40
{
    [RunInstaller(true)]
    public class TxServiceInstaller : Installer
    {
        private System.ComponentModel.IContainer components = null;
        protected System.ServiceProcess.ServiceProcessInstaller TxserviceProcessInstaller40;
        protected System.ServiceProcess.ServiceInstaller TxserviceInstaller40;

        public TxServiceInstaller()
        {
            InitializeComponent();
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
        /// The name registered here matches the ServiceName set in TxWindowsService.
        /// </summary>
        private void InitializeComponent()
        {
            this.TxserviceProcessInstaller40 = new System.ServiceProcess.ServiceProcessInstaller();
            this.TxserviceInstaller40 = new System.ServiceProcess.ServiceInstaller();
            this.TxserviceProcessInstaller40.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.TxserviceProcessInstaller40.Password = null;
            this.TxserviceProcessInstaller40.Username = null;
            this.TxserviceInstaller40.ServiceName = "TxService41";
            this.TxserviceInstaller40.StartType = System.ServiceProcess.ServiceStartMode.Manual;
            this.Installers.AddRange(new System.Configuration.Install.Installer[]
            {
                this.TxserviceProcessInstaller40,
                this.TxserviceInstaller40
            });
        }
    }
}

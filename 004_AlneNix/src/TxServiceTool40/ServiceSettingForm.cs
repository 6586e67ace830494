/*
 * Drives a Windows Forms tool that installs, starts, stops and configures the TxService41 Windows
 * service, and edits the settings the service keeps in a management table. Form_Load reads the
 * service state and the command-line arguments. Each tab switch runs TabMain_SelectedIndexChanged,
 * which loads that tab's data, and the toolbar handlers then act on it. Most database work first
 * calls EnsureConnection, which opens manageLib through AppStartup, and then OpenConnection, which
 * reopens it with FF.DataConn and sends the user to the settings tab on failure. Licence limits
 * come either from a hardware key (SentinelKeyMedia) or from a mail exchange (MailLicenseMedia),
 * chosen by RdoRemote and RdoHKey and stored in the HKey/Mail record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace TxServiceTool40
{
    public partial class ServiceSettingForm : Form
    {
        /// <summary>
        /// Selects which HKey records SaveHKeySettings writes. All writes every one of them,
        /// RetryCount writes only the retry count, and Mail writes only the mail record. The narrow
        /// scopes let a single changed value be saved without writing the rest of the screen.
        /// </summary>
        private enum SaveScope
        {
            All = 0,
            RetryCount = 1,
            Mail = 2
        }

        /// <summary>
        /// Win32 shell32 call that reports whether the current user runs with administrator rights.
        /// Form_Load uses it only to add a warning to EditStatus.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "IsUserAnAdmin")]
        private static extern bool IsUserAnAdmin();
        /// <summary>
        /// Full path of the service executable: the folder of this tool plus TxService41.exe.
        /// RunInstallUtil passes it to the installer, and ServiceExeExists checks that it exists.
        /// </summary>
        private string serviceExePath = Path.GetDirectoryName(Application.ExecutablePath) + @"\TxService41.exe";
        /// <summary>
        /// Connection for the reads and writes of this form, except those in EnsureAdminUser.
        /// EnsureConnection and OpenConnection open it, and the MngeData2 tables below are built on
        /// it.
        /// </summary>
        private AlneNix.SettingStore manageLib = new AlneNix.SettingStore("RLM");
        /// <summary>
        /// Role and user connection taken from AppGlobals.RLX. Within this form only
        /// EnsureAdminUser queries and inserts through it.
        /// </summary>
        public AlneNix.SettingStore RoleConnection = AlneNix.AppGlobals.RLX;
        /// <summary>
        /// Last licence media opened by BtnHKeyDisp_Click, either hardware or mail. It is reset to
        /// null at the start of each display.
        /// </summary>
        private AlneNix.LicenseCore.ILicenseMedia licenseMedia = null;
        /// <summary>
        /// Set when RunInstallUtil runs with "/u", so that a failed run adds the uninstall hint to
        /// its error text.
        /// </summary>
        private bool uninstalling = false;
        /// <summary>
        /// Set by Form_Load when a /a or /auto argument is given. It is public, so code outside the
        /// form can read it.
        /// </summary>
        public bool AutoMode = false;
        /// <summary>
        /// Index of the tab last handled by TabMain_SelectedIndexChanged. It starts at -1, so the
        /// first selection always counts as a change.
        /// </summary>
        private int lastTabIndex = -1;
        /// <summary>
        /// Set true by the start and stop branches of MenuService_Click only after the service
        /// reached the wanted state. The restart branch clears it and reads it to chain the stop
        /// and the start.
        /// </summary>
        private bool serviceOperationDone = false;
        /// <summary>
        /// Written as a side effect of GetServiceStatusText, true only for Running.
        /// LoadHKeySettings reads it to decide whether to ask for remote limits by mail.
        /// </summary>
        private bool serviceRunning = false;
        /// <summary>
        /// Tables created on first use over manageLib. logTable feeds the log grid. clientTable
        /// feeds the user grid and the client check in BtnHKeyDisp_Click.
        /// </summary>
        private AlneNix.MngeData2 logTable = null;
        private AlneNix.MngeData2 clientTable = null;
        /// <summary>
        /// Index of the log grid column that takes up spare width in Form_SizeChanged. It is static
        /// and is set to 3 again by InitLogGrid.
        /// </summary>
        private static int logFillColumn = 3;
        /// <summary>
        /// Column indexes of the user grid, all -1 until InitUserGrid sets them.
        /// GridUser_CellFormatting and BtnClear_Click use them to find the kind, encrypted text,
        /// user name, StrVal and clear-checkbox cells.
        /// </summary>
        private int kindColumn = -1;
        private int textColumn = -1;
        private int userNameColumn = -1;
        private int strValColumn = -1;
        private int checkColumn = -1;
        /// <summary>
        /// Table behind the hidden Mnge grid. LoadMnge creates it on first use.
        /// </summary>
        private AlneNix.MngeData2 mngeTable = null;
        /// <summary>
        /// Re-entrancy flag for UpdateKeyTypeControls, which sets the radio buttons itself.
        /// </summary>
        private bool updatingKeyType;
        /// <summary>
        /// The two captions of BtnHosyuKoushin. EditHoshuKigen_TextChanged shows the first when no
        /// Hosyu limit is shown and the second otherwise. BtnHosyuKoushin_Click chooses its branch
        /// by comparing the caption with these strings. The first equals the designer caption, so
        /// the button starts in the first mode.
        /// </summary>
        private string hosyuConfirmText = AlneNix.MessageTranslator.TransMsg(39657),
            hosyuUpdateText = AlneNix.MessageTranslator.TransMsg(33965);
        /// <summary>
        /// Builds the controls, then replaces the designer text of LblYobi3. It marks the process
        /// as the service tool in AppGlobals.Iam. Methods that blank Iam around a licence call
        /// restore this same value.
        /// </summary>
        public ServiceSettingForm()
        {
            InitializeComponent();
            LblYobi3.Text = AlneNix.MessageTranslator.TransMsg(32355);
            AlneNix.AppGlobals.Iam = AlneNix.AppGlobals.cServiceTool;
        }

        /// <summary>
        /// Shows a plain message box with the system name as its title.
        /// </summary>
        public void MsgS(string msg)
        {
            MessageBox.Show(msg, AlneNix.AppGlobals.MySystemName);
        }

        public static bool IsUacEnabled()
        {
            // Opens the policy key read-only, and the using block disposes it. A missing key means
            // false.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", false))
            {
                if (key == null) return false;
                // A missing EnableLUA value reads as the default 0, so false. Any non-zero value
                // counts as enabled.
                return (int)key.GetValue("EnableLUA", 0) != 0;
            }
        }

        /// <summary>
        /// Prepares the form once at start. It sets the title prefix, checks administrator rights
        /// and the test-mode licence flags, reads the service state and start type, rewrites the
        /// command-line arguments for LicenseManager, and fills the config folder and language box.
        /// It also hides the Mnge tab. Any exception is shown in EditStatus and as a tray message,
        /// and the form still opens.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // When Nandokuka_Lib is false, the first field examined already sets
                // NotNandokukaStr. Otherwise NotNandokukaStr is set only if some instance field of
                // this form, designer fields included, is named DumFldForNandokuka.
                foreach (var field in this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                {
                    if (AlneNix.AppGlobals.Nandokuka_Lib == false || field.Name == "DumFldForNandokuka")
                    {
                        AlneNix.AppGlobals.NotNandokukaStr = AlneNix.AppGlobals.cNotNandokuka;
                        break;
                    }
                }
                // When neither case above set it, NotNandokukaStr falls back to cPreRelease.
                // Either value becomes the prefix of the window title below.
                if (AlneNix.TextExtensions.isNull(AlneNix.AppGlobals.NotNandokukaStr) == true)
                {
                    AlneNix.AppGlobals.NotNandokukaStr = AlneNix.AppGlobals.cPreRelease;
                }

                // Without administrator rights only two lines of warning are added; the load
                // continues normally.
                if (ServiceSettingForm.IsUserAnAdmin() == false)
                {
                    EditStatus.Text += AlneNix.MessageTranslator.TransMsg(35574) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35575) + "\r\n";
                }

                // Any test-mode licence flag, or a cBairituForDevelopMode other than 1, shows a
                // warning in red and calls SetTestKankyou.
                if (AlneNix.LicenseManager.TestModeLicense || AlneNix.LicenseManager.TestModeWriteCKey || AlneNix.LicenseManager.cBairituForDevelopMode != 1)
                {
                    EditStatus.Text += "\r\n" + AlneNix.MessageTranslator.TransMsg(28955);
                    EditStatus.ForeColor = System.Drawing.Color.Red;
                    AlneNix.LicenseManager.SetTestKankyou();
                }
                // The title becomes NotNandokukaStr, then the designer title, two spaces, and the
                // text from GetExeCompileDateStr.
                this.Text = AlneNix.AppGlobals.NotNandokukaStr + this.Text + "  " + AlneNix.AppGlobals.UL.GetExeCompileDateStr();

                // getService(2) already writes the not-found text to the footer. EditStatus gets
                // the same text as well, so both show it.
                if (getService(2) == false)
                {
                    EditStatus.Text += AlneNix.MessageTranslator.TransMsg(44468);
                }
                else
                {
                    // The footer shows a label followed by the current status text.
                    // GetServiceStatusText also refreshes serviceRunning here.
                    string footerText = "";
                    footerText += AlneNix.MessageTranslator.TransMsg(32236);
                    ServiceController service;
                    if (getService(1, out service))
                    {
                        footerText += " " + GetServiceStatusText(service);
                    }
                    this.SetFooter(footerText);

                    // Registry start types follow the Windows service values: 2 is automatic
                    // (delayed when the delayed flag reads 1) and 3 is manual. Any other value,
                    // such as disabled, leaves all three menu items unchecked.
                    int startType = AlneNix.AppGlobals.FF.GetServiceStartTypeFromReg();
                    int delayedAutoStart = AlneNix.AppGlobals.FF.GetServiceDelayedAutoStartFromReg();
                    switch (startType)
                    {
                        case 2:
                            //Auto
                            if (delayedAutoStart == 1)
                            {
                                MenuToDelayedAuto.Checked = true;
                            }
                            else
                            {
                                MenuToAuto.Checked = true;
                            }
                            break;
                        case 3:
                            //Manual
                            MenuToManual.Checked = true;
                            break;
                    }
                }

                // TabMain_SelectedIndexChanged is also attached in InitializeComponent, so from
                // here on each tab change raises it twice. The lastTabIndex check turns the second
                // call into a no-op. CmbDBType's handler is attached only here.
                TabMain.SelectedIndexChanged += TabMain_SelectedIndexChanged;
                CmbDBType.SelectedIndexChanged += CmbDBType_SelectedIndexChanged;
                // The arguments are rewritten in place before SetArgs. /a or /auto, in any letter
                // case, turns on AutoMode. An argument that does not start with "/" has its part
                // before "=" lowercased, and the "=" is put back when a value follows, so CFG=X
                // becomes cfg=X.
                var commandArgs = System.Environment.GetCommandLineArgs();
                for (int index = 0; index < commandArgs.Length; index++)
                {
                    if (AlneNix.TextExtensions.In(commandArgs[index].ToLower(), "/a", "/auto") == true)
                    {
                        AutoMode = true;
                    }
                    else if (commandArgs[index].StartsWith("/") == false)
                    {
                        string argName, argValue = commandArgs[index];
                        argName = AlneNix.StringUtility.CutStr_static("=", ref argValue, false);
                        argName = argName.ToLower();
                        if (AlneNix.TextExtensions.isNotNull(argValue))
                        {
                            argName += "=";
                        }
                        commandArgs[index] = argName + argValue;
                    }
                }
                // SetArgs receives the whole rewritten array, including the program path at index
                // 0.
                AlneNix.LicenseManager.SetArgs(commandArgs);

                // ToolStrips dock at the top by default. Bringing the Fill-docked grids to the
                // front makes WinForms dock them last, so each takes only the space left below its
                // toolbar.
                GridUser.BringToFront();
                GridLog.BringToFront();
                string configFolder;
                // Shows the folder of the current config file. It is empty when there is no config
                // path or its folder no longer exists.
                configFolder = this.GetConfigFolder(out string configFilePath);
                EditCfgFolder.Text = configFolder;
                // Log dates are reformatted only for display, in GridLog_CellFormatting.
                GridLog.CellFormatting += GridLog_CellFormatting;

                // The Mnge tab starts hidden. Form_KeyDown adds it back after Ctrl+Alt+D and the
                // input "t".
                TabMain.TabPages.Remove(TabMnge);

                // 言語切替
                CmbLangforSVTool.Items.AddRange(AlneNix.AppGlobals.LangStrList);
                // Text is set before TextChanged is attached, so filling the box at load neither
                // saves the language nor shows the notice. The switch to DropDownList afterwards
                // stops the user from typing free text.
                CmbLangforSVTool.Text = AlneNix.MessageTranslator.ReadLanguage;
                CmbLangforSVTool.TextChanged += CmbLangforSVTool_TextChanged;
                CmbLangforSVTool.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            catch (Exception ex)
            {
                EditStatus.Text = AlneNix.AppGlobals.Err.GetErrMsg(ex);
                AlneNix.AppGlobals.UL.MsgNoLog(AlneNix.AppGlobals.Err.GetErrMsg(ex), AlneNix.AppGlobals.MyTrayName, System.Drawing.SystemIcons.Error);
            }
        }

        /// <summary>
        /// Runs once the window is visible, so any dialog from CheckServiceConfigPath appears over
        /// the form.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            CheckServiceConfigPath();
        }

        /// <summary>
        /// Compares the config path stored for the service in the registry with the path this tool
        /// uses. An empty registered path skips the check. When the paths differ and the user
        /// agrees, the current path is written into the registry. If the service is running at that
        /// moment, a further two-line notice is shown. A failed write shows its own message.
        /// </summary>
        private void CheckServiceConfigPath()
        {
            string registeredPath = AlneNix.AppGlobals.FF.GetWinServiceCfgFilePath();
            string currentPath = AlneNix.AppGlobals.FF.ConfigFilePath;
            if (AlneNix.TextExtensions.isNotNull(registeredPath) && registeredPath != currentPath && AlneNix.AppGlobals.UL.MsgDlgBox(AlneNix.MessageTranslator.TransMsg(36535) + "\r\n"
                + AlneNix.MessageTranslator.TransMsg(36536) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36537) + "\r\n\r\n"
                + AlneNix.MessageTranslator.TransMsg(36538) + "\r\n" + registeredPath + "\r\n\r\n"
                + AlneNix.MessageTranslator.TransMsg(36539) + "\r\n" + currentPath) == true)
            {
                if (AlneNix.AppGlobals.FF.SetServiceCfgFilePathToReg(currentPath) == true)
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(36540));
                    if (AlneNix.LicenseManager.GetService("TxService41").Status == ServiceControllerStatus.Running)
                    {
                        MsgS(AlneNix.MessageTranslator.TransMsg(36541) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36542));
                    }
                }
                else
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(36543));
                }
            }
        }

        /// <summary>
        /// Refreshes the server and database labels only while the settings tab is open.
        /// BtnConn_Click and EnsureConnection also call it directly with null arguments after
        /// connecting to Oracle.
        /// </summary>
        private void CmbDBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabMain.SelectedTab == TabCfg)
            {
                UpdateDbLabels();
            }
        }

        /// <summary>
        /// Every language change is written to the config at once through FF.Save, and a notice is
        /// shown.
        /// </summary>
        private void CmbLangforSVTool_TextChanged(object sender, EventArgs e)
        {
            AlneNix.ServiceConfig.MyLanguage = CmbLangforSVTool.Text;
            AlneNix.AppGlobals.FF.Save();
            MsgS(AlneNix.MessageTranslator.TransMsg(35290));
        }

        /// <summary>
        /// All the first toolbar buttons, BtnClose to BtnClose7 and BtnMnge, are wired here, so
        /// each of them closes the form.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Looks up TxService41 and reports whether it exists. MsgTo chooses where the not-found
        /// text goes: 1 replaces EditStatus, 2 sets the footer, and any other value stays silent,
        /// such as the 0 used by GetInstallInfo.
        /// </summary>
        public bool getService(int MsgTo, out ServiceController sc)
        {
            sc = AlneNix.LicenseManager.GetService("TxService41");
            bool hasService = (sc != null);
            if (hasService == false)
            {
                string message = AlneNix.MessageTranslator.TransMsg(44468);
                if (MsgTo == 1)
                {
                    EditStatus.Text = message;
                }
                else if (MsgTo == 2)
                {
                    SetFooter(message);
                }
            }
            return hasService;
        }

        /// <summary>
        /// Overload for callers that need only the yes/no answer, not the controller.
        /// </summary>
        public bool getService(int MsgTo)
        {
            ServiceController service;
            return getService(MsgTo, out service);
        }

        /// <summary>
        /// Tests whether the management database opens with FF.DataConn and reports the result in
        /// the footer. The config folder box must be filled and name an existing folder. An
        /// exception is swallowed, so the footer keeps its previous text.
        /// </summary>
        private void BtnStatus_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            // Validate commits the pending edit of the focused control, including the bound
            // connection fields, before the checks use them.
            this.Validate();
            if (AlneNix.TextExtensions.isNull(EditCfgFolder.Text))
            {
                SetFooter(AlneNix.MessageTranslator.TransMsg(32237));
                return;
            }
            if (Directory.Exists(EditCfgFolder.Text) == false)
            {
                SetFooter(AlneNix.MessageTranslator.TransMsg(32238));
                return;
            }
            try
            {
                // SetOpenConnection's result selects one of two footer texts; both paths return at
                // once.
                if (manageLib.SetOpenConnection(AlneNix.AppGlobals.FF.DataConn) == true)
                {
                    SetFooter(AlneNix.MessageTranslator.TransMsg(32239));
                    return;
                }
                else
                {
                    SetFooter(AlneNix.MessageTranslator.TransMsg(32240));
                    return;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the config location and language, then checks that the database opens and that the
        /// Mnge and Cont tables exist. On success it tells the user, and adds a note when the
        /// connection settings differ from those before the edit. Failures appear in the footer, in
        /// a message box, or in EditStatus, depending on the step that failed.
        /// </summary>
        private void BtnConn_Click(object sender, EventArgs e)
        {
            // Read before Validate commits the bound text boxes and combos into FF.DataConn. The
            // comparisons at the end test it against the committed values.
            AlneNix.DbConnectionSettings previousConn = AlneNix.AppGlobals.UL.CfgDBConnToTDBInfo(AlneNix.AppGlobals.FF.DataConn);
            string changedNote = "";

            this.Validate();
            this.Focus();
            if (AlneNix.TextExtensions.isNull(EditCfgFolder.Text))
            {
                SetFooter(AlneNix.MessageTranslator.TransMsg(32237));
                EditCfgFolder.Focus();
                return;
            }
            if (Directory.Exists(EditCfgFolder.Text) == false)
            {
                SetFooter(AlneNix.MessageTranslator.TransMsg(32238));
                EditCfgFolder.Focus();
                return;
            }
            // The config file name is fixed; only its folder comes from EditCfgFolder. For
            // example, the folder D:\cfg gives D:\cfg\TxService41.cfg.
            AlneNix.AppGlobals.FF.ConfigFilePath = EditCfgFolder.Text + @"\TxService41.cfg";
            AlneNix.ServiceConfig.MyLanguage = CmbLangforSVTool.Text;
            AlneNix.AppGlobals.FF.Save();
            try
            {
                ClearFooter();
                try
                {
                    if (manageLib.SetOpenConnection(AlneNix.AppGlobals.FF.DataConn) == true)
                    {
                        try
                        {
                            // The same startup call as EditConnection's non-create path fills
                            // HowConnect and Teigi. A non-empty HowConnect, or a missing Mnge or
                            // Cont table, ends the method here with no further message.
                            new AlneNix.AppStartup(3, "");
                            if (AlneNix.TextExtensions.isNotNull(AlneNix.AppGlobals.HowConnect) ||
                            !(AlneNix.AppGlobals.Teigi.Mnge.IsCreated) || !(AlneNix.AppGlobals.Teigi.Cont.IsCreated))
                            {
                                return;
                            }
                            SetFooter(AlneNix.MessageTranslator.TransMsg(32241));
                            // For Oracle the labels are refreshed, the combo is set to manageLib's
                            // connection type, and all four libraries switch to ReadCommitted, the
                            // same steps EnsureConnection takes.
                            if (manageLib.DBType == AlneNix.TDBType.OracleType)
                            {
                                CmbDBType_SelectedIndexChanged(null, null);
                                CmbDBType.SelectedValue = manageLib.DBConnType;
                                AlneNix.AppGlobals.LL.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                                AlneNix.AppGlobals.CL.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                                manageLib.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                                AlneNix.AppGlobals.GL.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                            }
                        }
                        catch
                        {
                            // An exception during startup or the Oracle setup ends here, with a
                            // three-line footer text.
                            SetFooter(AlneNix.MessageTranslator.TransMsg(32242) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32243) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32244));
                            return;
                        }
                    }
                    else
                    {
                        SetFooter(AlneNix.MessageTranslator.TransMsg(32245));
                        return;
                    }

                    // Only the Oracle types (both drivers) and MSSQL are compared. Oracle schema
                    // and user names are compared without case, MSSQL names exactly. For any other
                    // previous type changedNote stays empty.
                    if (AlneNix.TextExtensions.In(previousConn.DBConnType, AlneNix.TDBConnType.OracleType, AlneNix.TDBConnType.OracleODPType) == true)
                    {
                        if (previousConn.DBConnType != AlneNix.AppGlobals.FF.DataConn.DBConnType || previousConn.Server != AlneNix.AppGlobals.FF.DataConn.Server ||
                            previousConn.Database != AlneNix.AppGlobals.FF.DataConn.Database || previousConn.Schema.ToUpper() != AlneNix.AppGlobals.FF.DataConn.Schema.ToUpper() ||
                            previousConn.User.ToUpper() != AlneNix.AppGlobals.FF.DataConn.User.ToUpper() || previousConn.Password != AlneNix.AppGlobals.FF.DataConn.Password)
                        {
                            changedNote = "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45856);
                        }
                    }
                    else if (previousConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
                    {
                        if (previousConn.DBConnType != AlneNix.AppGlobals.FF.DataConn.DBConnType || previousConn.Server != AlneNix.AppGlobals.FF.DataConn.Server ||
                           previousConn.Database != AlneNix.AppGlobals.FF.DataConn.Database || previousConn.Schema != AlneNix.AppGlobals.FF.DataConn.Schema ||
                           previousConn.User != AlneNix.AppGlobals.FF.DataConn.User || previousConn.Password != AlneNix.AppGlobals.FF.DataConn.Password)
                        {
                            changedNote = "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45856);
                        }
                    }
                }
                catch
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(29144));
                    return;
                }
                // Reached only when the open and the table checks passed. changedNote, when set,
                // adds the note about changed settings.
                MsgS(AlneNix.MessageTranslator.TransMsg(32246) + changedNote);
                return;
            }
            catch (Exception ex)
            {
                // An exception from the outer steps is shown in EditStatus, and the service tab is
                // selected so that the text is visible.
                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32247) + "\r\n" + AlneNix.AppGlobals.Err.GetErrMsg(ex);
                this.TabMain.SelectedTab = this.TabService;
                return;
            }
        }

        /// <summary>
        /// Lets the user pick the config folder. Existing text seeds the dialog, and the box
        /// changes only when the user presses OK.
        /// </summary>
        private void BtnBrowsDialog_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = AlneNix.MessageTranslator.TransMsg(32202);
            dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (AlneNix.TextExtensions.isNotNull(EditCfgFolder.Text))
            {
                dialog.SelectedPath = EditCfgFolder.Text;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                EditCfgFolder.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Handles Start, Stop and Restart from the service menu; the sender tells which one.
        /// Restart calls this method again with MenuStop and then MenuStart as the sender, and
        /// relies on serviceOperationDone, which those branches set only after the service reached
        /// the wanted state within 60 seconds. When the service exists, the footer ends with the
        /// current status.
        /// </summary>
        private void MenuService_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClearFooter();
                EditStatus.Text = "";

                // GetService is asked directly, so a missing service gets this handler's own text
                // in EditStatus instead of getService's text.
                ServiceController WinServ = AlneNix.LicenseManager.GetService("TxService41");
                if (WinServ != null)
                {
                    ToolStripItem menuItem = (ToolStripItem)sender;
                    if (menuItem == MenuStart)
                    {
                        if (WinServ.Status == ServiceControllerStatus.Stopped)
                        {
                            try
                            {
                                // The registry config path is checked before every start, because
                                // the start argument below passes FF.ConfigFilePath to the
                                // service.
                                CheckServiceConfigPath();
                                // A stored RetryCount of 0 (10 when no record exists) triggers a
                                // question. On yes the box is set to 1 and only that record is
                                // saved, through SaveScope.RetryCount.
                                if (manageLib.GetInt("HKey", "RetryCount", 10, AlneNix.AppGlobals.AttribType.sys) == 0)
                                {
                                    if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(32248) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32249) + "\r\n\r\n"
                                        + AlneNix.MessageTranslator.TransMsg(32250) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32251)) == true)
                                    {
                                        EditRetryCount.Text = "1";
                                        this.SaveHKeySettings(SaveScope.RetryCount);
                                    }
                                }
                                // The service receives its config file as a single argument of the
                                // form cfg=<path>.
                                string[] args = new string[1];
                                args[0] = "cfg=" + AlneNix.AppGlobals.FF.ConfigFilePath;
                                WinServ.Start(args);
                                // WaitForStatus throws System.ServiceProcess.TimeoutException
                                // after 60 seconds. The catch below rereads the service and shows
                                // its status.
                                WinServ.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
                                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32252);
                                SetFooter(AlneNix.MessageTranslator.TransMsg(32252));
                                serviceOperationDone = true;
                            }
                            catch (System.ServiceProcess.TimeoutException)
                            {
                                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32253) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32254);
                                if (getService(1, out WinServ))
                                {
                                    ShowServiceStatus(WinServ);
                                }
                            }
                            catch (Exception Excp)
                            {
                                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32255) + "\r\n" + AlneNix.AppGlobals.Err.GetErrMsg(Excp);
                            }
                        }
                        else
                        {
                            EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32256);
                        }
                    }
                    else if (menuItem == MenuStop)
                    {
                        // CanStop is false when the service is not running or does not accept a
                        // stop, so that case only sets the footer.
                        if (WinServ.CanStop)
                        {
                            try
                            {
                                WinServ.Stop();
                                WinServ.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
                                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32257);
                                SetFooter(AlneNix.MessageTranslator.TransMsg(32257));
                                serviceOperationDone = true;
                            }
                            catch (System.ServiceProcess.TimeoutException)
                            {
                                // Stop failures appear as tray messages, whereas start failures go
                                // to EditStatus.
                                AlneNix.AppGlobals.UL.MsgNoLog(AlneNix.MessageTranslator.TransMsg(32258) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32254), AlneNix.AppGlobals.MyTrayName, System.Drawing.SystemIcons.Warning);
                                if (getService(1, out WinServ))
                                {
                                    ShowServiceStatus(WinServ);
                                }
                            }
                            catch (Exception Excp)
                            {
                                AlneNix.AppGlobals.UL.MsgNoLog(AlneNix.MessageTranslator.TransMsg(32259) + "\r\n" + AlneNix.AppGlobals.Err.GetErrMsg(Excp), AlneNix.AppGlobals.MyTrayName, System.Drawing.SystemIcons.Error);
                            }
                        }
                        else
                        {
                            SetFooter(AlneNix.MessageTranslator.TransMsg(32260));
                        }
                    }
                    else if (menuItem == MenuReStart)
                    {
                        // Cleared first so that a failed stop skips the start. The restart text
                        // appears only when both steps succeeded. EditStatus keeps that text,
                        // while the footer is overwritten by the status line after this branch.
                        serviceOperationDone = false;
                        MenuService_Click(MenuStop, null);
                        if (serviceOperationDone == true)
                        {
                            MenuService_Click(MenuStart, null);
                        }
                        if (serviceOperationDone == true)
                        {
                            EditStatus.Text = AlneNix.MessageTranslator.TransMsg(39489);
                            SetFooter(AlneNix.MessageTranslator.TransMsg(39489));
                        }
                    }
                    ShowServiceStatusInFooter(WinServ);
                }
                else
                {
                    EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32261);
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception EX)
            {
                Cursor.Current = Cursors.Default;
                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32262) + "\r\n" + AlneNix.AppGlobals.Err.GetErrMsg(EX);
            }
        }

        /// <summary>
        /// Replaces the whole of EditStatus with the service's status text.
        /// </summary>
        private void ShowServiceStatus(ServiceController service)
        {
            EditStatus.Refresh();
            EditStatus.Text = GetServiceStatusText(service);
        }

        private void ShowServiceStatusInFooter(ServiceController service)
        {
            SetFooter(GetServiceStatusText(service));
        }

        /// <summary>
        /// Maps the controller state to a translated text. As a side effect it sets serviceRunning
        /// to true only for Running. Every other state leaves it false, including unlisted ones,
        /// which give an empty text.
        /// </summary>
        private string GetServiceStatusText(ServiceController service)
        {
            string statusText;

            serviceRunning = false;
            switch (service.Status)
            {
                case ServiceControllerStatus.ContinuePending:
                    statusText = AlneNix.MessageTranslator.TransMsg(32263);
                    break;
                case ServiceControllerStatus.PausePending:
                    statusText = AlneNix.MessageTranslator.TransMsg(32264);
                    break;
                case ServiceControllerStatus.Paused:
                    statusText = AlneNix.MessageTranslator.TransMsg(32265);
                    break;
                case ServiceControllerStatus.Running:
                    statusText = AlneNix.MessageTranslator.TransMsg(32266);
                    serviceRunning = true;
                    break;
                case ServiceControllerStatus.StartPending:
                    statusText = AlneNix.MessageTranslator.TransMsg(32267);
                    break;
                case ServiceControllerStatus.StopPending:
                    statusText = AlneNix.MessageTranslator.TransMsg(42354);
                    break;
                case ServiceControllerStatus.Stopped:
                    statusText = AlneNix.MessageTranslator.TransMsg(32269);
                    break;
                default:
                    statusText = "";
                    break;
            }
            return statusText;
        }

        /// <summary>
        /// flText is the only item in the footer status strip.
        /// </summary>
        private void SetFooter(string text)
        {
            flText.Text = text;
        }

        /// <summary>
        /// Setting null empties the label, the same as an empty string.
        /// </summary>
        private void ClearFooter()
        {
            flText.Text = null;
        }

        /// <summary>
        /// Clears both outputs. When the service exists its status goes to EditStatus; otherwise
        /// getService(1) writes the not-found text there.
        /// </summary>
        private void MenuStatus_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            ClearFooter();
            EditStatus.Text = "";

            ServiceController WinServ;
            if (getService(1, out WinServ))
            {
                ShowServiceStatus(WinServ);
            }
        }

        /// <summary>
        /// Shows licence-key information in EditHKey. With RdoRemote unchecked it scans the
        /// connected hardware keys for one whose version equals cVerSV. With RdoRemote checked it
        /// reloads the HKey settings and connects by mail. After a key is found and the database
        /// opens, it checks for client rows with a StrVal and extends the message, which a box
        /// shows only in hardware mode.
        /// </summary>
        private void BtnHKeyDisp_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (RdoRemote.Checked == true)
                {
                    EditHKey.Text = AlneNix.MessageTranslator.TransMsg(39081);
                }
                else
                {
                    EditHKey.Text = "";
                }
                ClearFooter();

                // Cleared so that only an error status from this run is tested after the key calls
                // below.
                AlneNix.LicenseCore.HkeyErrStatus = "";

                #region 1
                this.licenseMedia = null;
                bool found = false;
                bool otherVersionFound = false;
                // ServerManager is created on first need; the same check appears before each
                // ServerManager use in this form.
                if (AlneNix.LicenseManager.ServerManager == null)
                {
                    AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
                }

                if (RdoRemote.Checked == false)
                {
                    this.licenseMedia = new AlneNix.LicenseCore.SentinelKeyMedia();
                    // NextKey moves to the next connected key. The loop stops at the first key
                    // with the wanted version. otherVersionFound records that at least one key of
                    // another version was passed over.
                    if (((AlneNix.LicenseCore.SentinelKeyMedia)licenseMedia).KeyConnect(AlneNix.AppGlobals.MailMarkOfTest) == true)
                    {
                        do
                        {
                            if (this.licenseMedia.GetTxVer() == AlneNix.AppGlobals.cVerSV)
                            {
                                found = true;
                                break;
                            }
                            else
                            {
                                otherVersionFound = true;
                            }
                        } while (((AlneNix.LicenseCore.SentinelKeyMedia)licenseMedia).NextKey() == true);
                    }
                }
                else if (RdoRemote.Checked == true)
                {
                    // Remote mode loads the mail settings first, so MailLicenseMedia's static
                    // ports, LID and NKey come from the stored record.
                    LoadHKeySettings();
                    this.licenseMedia = new AlneNix.LicenseCore.MailLicenseMedia();
                    try
                    {
                        // Iam is blank during the mail connect. The finally block restores it even
                        // when KeyConnect throws.
                        AlneNix.AppGlobals.Iam = "";
                        found = ((AlneNix.LicenseCore.MailLicenseMedia)licenseMedia).KeyConnect(AlneNix.AppGlobals.MailMarkOfTest);
                        if (AlneNix.TextExtensions.isNotNull(AlneNix.LicenseManager.KadouchuuMsg))
                        {
                            AlneNix.AppGlobals.UL.MsgS(AlneNix.LicenseManager.KadouchuuMsg, (System.Drawing.Icon)null, null);
                        }
                    }
                    finally
                    {
                        AlneNix.AppGlobals.Iam = AlneNix.AppGlobals.cServiceTool;
                    }
                }
                // Only keys of other versions were found: their information is shown and the
                // method stops.
                if (otherVersionFound == true && found == false)
                {
                    EditHKey.Text = AlneNix.TextExtensions.Text(AlneNix.LicenseCore.GetHkeyInfo(licenseMedia, ""));
                    return;
                }
                if (AlneNix.TextExtensions.isNotNull(AlneNix.LicenseCore.HkeyErrStatus))
                {
                    // Error status "70" gets its own two-line text. Any other status is shown
                    // after a generic line.
                    if (AlneNix.TextExtensions.In(AlneNix.LicenseCore.HkeyErrStatus, "70"))
                    {
                        EditHKey.Text = AlneNix.MessageTranslator.TransMsg(35462) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35463);
                    }
                    else
                    {
                        EditHKey.Text = AlneNix.MessageTranslator.TransMsg(35464) + "\r\nerror status : " + AlneNix.LicenseCore.HkeyErrStatus;
                    }
                    return;
                }
                if (found == false)
                {
                    if (RdoRemote.Checked)
                    {
                        EditHKey.Text = AlneNix.MessageTranslator.TransMsg(42314) + "\r\n" +
                     AlneNix.MessageTranslator.TransMsg(39532) + "\r\n" +
                     AlneNix.MessageTranslator.TransMsg(39479) + "\r\n" +
                     AlneNix.MessageTranslator.TransMsg(39480) + "\r\n" +
                     AlneNix.MessageTranslator.TransMsg(39481);
                    }
                    else
                    {
                        EditHKey.Text = AlneNix.MessageTranslator.TransMsg(32270) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35465);
                    }
                    return;
                }
                #endregion

                // A matching key: its information fills EditHKey before the database check.
                EditHKey.Text = AlneNix.TextExtensions.Text(AlneNix.LicenseCore.GetHkeyInfo(licenseMedia, ""));
                string message = AlneNix.MessageTranslator.TransMsg(39083);
                if (this.EnsureConnection(false) == true && OpenConnection() == true)
                {
                    // The client section name is stored encrypted, so the key is made and "CLIENT"
                    // is encrypted before the query uses it. When GetSQL returns true for client
                    // rows with a non-null STRVAL, three more lines are added to the message.
                    AlneNix.LicenseManager.ServerManager.MakeAngouKey(out AlneNix.LicenseManager.AngouKey, false);
                    string clientSection = AlneNix.LicenseManager.ToEncrypt("CLIENT".ToUpper(), true, true);
                    if (this.clientTable == null)
                    {
                        this.clientTable = new AlneNix.MngeData2(this.manageLib);
                    }
                    if (this.clientTable.GetSQL("select ENTRY,'Client' as KUBU," + this.manageLib.SQL.Cast("TEXTVAL", true) + " as TEXTVAL,STRVAL from "
                        + AlneNix.AppGlobals.MngeTbl + " where SECTION=" + this.manageLib.MojiIns(clientSection) + " and " + this.manageLib.IsNotNull("STRVAL", false), false, null) == true)
                    {
                        message += "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(39134) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39135) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39136);
                    }
                }
                // Remote mode leaves the result in EditHKey alone; hardware mode also shows the
                // message box.
                if (RdoRemote.Checked == false)
                {
                    MsgS(message);
                }
            }
            catch (BadImageFormatException Excp)
            {
                EditHKey.Text = Excp.Message + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(38119) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38120) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38121);
            }
            catch (Exception Excp)
            {
                Cursor.Current = Cursors.Default;
                EditHKey.Text = AlneNix.AppGlobals.Err.GetErrMsg(Excp);
                ClearFooter();
            }
        }

        /// <summary>
        /// Loads the data of the newly selected tab. The service tab gets the service presence, the
        /// settings tab the config file and the bound connection fields, the two key tabs the HKey
        /// settings, and the user and log grids their column setup. Errors appear as tray messages.
        /// </summary>
        private void TabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lastTabIndex == TabMain.SelectedIndex)
                {
                    return;
                }
                else
                {
                    lastTabIndex = TabMain.SelectedIndex;
                }
                ClearFooter();

                if (TabMain.SelectedTab == TabService)
                {
                    getService(2);
                }
                else if (TabMain.SelectedTab == TabCfg)
                {
                    if (ServiceExeExists() == false)
                    {
                        SetFooter(AlneNix.MessageTranslator.TransMsg(32272));
                    }
                    // FF.Load rereads the config file. If it fails, the tab still binds to
                    // whatever DataConn currently holds.
                    if (AlneNix.AppGlobals.FF.Load(null, null) == false)
                    {
                        EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32273);
                        SetFooter(AlneNix.MessageTranslator.TransMsg(32273));
                    }
                    // Existing bindings are cleared first, because WinForms throws when a second
                    // binding targets the same property and this branch runs on every visit to the
                    // tab.
                    CmbDBType.DataBindings.Clear();
                    CmbDBAuth.DataBindings.Clear();
                    txtServer.DataBindings.Clear();
                    txtDatabase.DataBindings.Clear();
                    txtSchema.DataBindings.Clear();
                    txtUser.DataBindings.Clear();
                    txtPassword.DataBindings.Clear();
                    // SelectedIndex 0 gives the combo a valid item before binding. The binding
                    // then shows DataConn's DBConnType instead, and user edits flow back on
                    // validation.
                    CmbDBType.DataSource = AlneNix.AppGlobals.DBConnTypeStrsAry;
                    CmbDBType.ValueMember = "Value";
                    CmbDBType.DisplayMember = "Key";
                    CmbDBType.SelectedIndex = 0;
                    CmbDBType.DataBindings.Add("SelectedValue", AlneNix.AppGlobals.FF.DataConn, "DBConnType");
                    CmbDBAuth.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
                    CmbDBAuth.ValueMember = "Value";
                    CmbDBAuth.DisplayMember = "Key";
                    CmbDBAuth.SelectedIndex = 0;
                    CmbDBAuth.DataBindings.Add("SelectedValue", AlneNix.AppGlobals.FF.DataConn, "DBAuth");
                    txtServer.DataBindings.Add("Text", AlneNix.AppGlobals.FF.DataConn, "Server");
                    txtDatabase.DataBindings.Add("Text", AlneNix.AppGlobals.FF.DataConn, "Database");
                    txtSchema.DataBindings.Add("Text", AlneNix.AppGlobals.FF.DataConn, "Schema");
                    txtUser.DataBindings.Add("Text", AlneNix.AppGlobals.FF.DataConn, "User");
                    txtPassword.DataBindings.Add("Text", AlneNix.AppGlobals.FF.DataConn, "Password");
                    UpdateDbLabels();
                }
                else if (TabMain.SelectedTab == TabHKeySet || TabMain.SelectedTab == TabHkey)
                {
                    LoadHKeySettings();
                }
                else if (TabMain.SelectedTab == TabUser)
                {
                    InitUserGrid();
                }
                else if (TabMain.SelectedTab == TabLog)
                {
                    GridLog.Dock = DockStyle.Fill;
                    InitLogGrid();
                }
            }
            catch (Exception Excp)
            {
                AlneNix.AppGlobals.UL.MsgNoLog(AlneNix.AppGlobals.Err.GetErrMsg(Excp), AlneNix.AppGlobals.MyTrayName, System.Drawing.SystemIcons.Error);
            }
        }

        /// <summary>
        /// Sets the database box and the server and database labels for the chosen DB type. MSSQL
        /// and Oracle ODP enable the database box. MSSQL gets its own database and server labels.
        /// Plain Oracle gets its own server label. Every other type gets the third server text. For
        /// example, OracleODPType enables the box, shows the non-MSSQL database label and the third
        /// server text.
        /// </summary>
        private void UpdateDbLabels()
        {
            // Until the settings tab has bound the combo to DBConnTypeStrsAry there is nothing to
            // update.
            if (CmbDBType.DataBindings.Count == 0)
            {
                return;
            }
            string oracleServerText = AlneNix.MessageTranslator.TransMsg(35291),
                       mssqlServerText = AlneNix.MessageTranslator.TransMsg(6453),
                       otherServerText = AlneNix.MessageTranslator.TransMsg(42290);
            // Commits the pending combo edit before SelectedValue is read below.
            this.Validate();

            txtDatabase.Enabled = AlneNix.TextExtensions.In((AlneNix.TDBConnType)CmbDBType.SelectedValue, AlneNix.TDBConnType.MSSQLType, AlneNix.TDBConnType.OracleODPType);
            lblDatabase.Enabled = txtDatabase.Enabled;

            if ((AlneNix.TDBConnType)CmbDBType.SelectedValue == AlneNix.TDBConnType.MSSQLType)
            {
                lblDatabase.Text = AlneNix.MessageTranslator.TransMsg(4128);
            }
            else
            {
                lblDatabase.Text = AlneNix.MessageTranslator.TransMsg(35359);
            }

            lblServer.Text =
                ((AlneNix.TDBConnType)CmbDBType.SelectedValue == AlneNix.TDBConnType.MSSQLType ? mssqlServerText
                : (AlneNix.TDBConnType)CmbDBType.SelectedValue == AlneNix.TDBConnType.OracleType ? oracleServerText : otherServerText);
        }

        private bool ServiceExeExists()
        {
            return File.Exists(serviceExePath);
        }

        /// <summary>
        /// Runs the installer program that lies beside the ServiceController assembly on the
        /// service executable: "" installs and "/u" uninstalls. It returns false without running
        /// when the service is already in the asked state, when the installer or the service
        /// executable is missing, or when the process cannot start. A non-zero exit code also
        /// returns false. Each failure writes its text to EditStatus.
        /// </summary>
        private bool RunInstallUtil(string installArgs = "")
        {
            bool installed;
            string installInfo = this.GetInstallInfo(out installed);
            // Example: installArgs "" while the service is already present shows the install info
            // instead of installing a second time; "/u" while absent does the same.
            if ((installed == true && AlneNix.TextExtensions.isNull(installArgs)) || (installed == false && installArgs == "/u"))
            {
                EditStatus.Text = installInfo;
                return false;
            }

            // installutil is the service manager stand-in's, beside its ServiceController (README).
            string installUtilPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ServiceController).Assembly.Location), "ServiceManager.exe");
            if (System.IO.File.Exists(installUtilPath) == false)
            {
                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32274);
                return false;
            }

            if (ServiceExeExists() == false)
            {
                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32275) + "\r\n" + serviceExePath;
                return false;
            }

            if (installArgs == "/u")
            {
                this.uninstalling = true;
            }

            Process process;
            try
            {
                // The executable path is quoted so that spaces survive, for example
                // "<folder>\TxService41.exe" /u. WaitForExit blocks the window until the installer
                // ends.
                process = Process.Start(installUtilPath, "\"" + serviceExePath + "\" " + installArgs);
                process.WaitForExit();
            }
            catch
            {
                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(46955);
                return false;
            }

            if (process.ExitCode != 0)
            {
                string exitCodeText = "";
                string uninstallNote = "";
                // An exit code of -1 is reported without its number; any other non-zero code is
                // appended.
                if (process.ExitCode != -1)
                {
                    exitCodeText = "\r\n" + AlneNix.MessageTranslator.TransMsg(32277) + process.ExitCode.ToString();
                }
                if (this.uninstalling == true)
                {
                    uninstallNote = "\r\n" + AlneNix.MessageTranslator.TransMsg(32278) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32279);
                }
                EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32280) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32243) + exitCodeText + uninstallNote;
                return false;
            }
            // On success the process exit code is set to 0.
            Environment.ExitCode = 0;
            return true;
        }

        /// <summary>
        /// Returns the folder of FF.ConfigFilePath without a trailing backslash. It returns "" when
        /// the path is empty or its folder does not exist. configFilePath always receives the full
        /// path unchanged.
        /// </summary>
        private string GetConfigFolder(out string configFilePath)
        {
            string folder = AlneNix.AppGlobals.FF.ConfigFilePath;
            configFilePath = folder;
            if (AlneNix.TextExtensions.isNotNull(folder))
            {
                folder = System.IO.Path.GetDirectoryName(folder);
                if (System.IO.Directory.Exists(folder))
                {
                    // GetDirectoryName keeps a backslash only for a root: D:\x.cfg gives D:\,
                    // which becomes D:. Other folders have no trailing backslash to remove.
                    folder = System.Text.RegularExpressions.Regex.Replace(folder, @"\\$", "", System.Text.RegularExpressions.RegexOptions.Singleline);
                    return folder;
                }
                folder = "";
            }
            return folder;
        }

        /// <summary>
        /// When UL.LL is already set it returns true at once, without looking at manageLib.
        /// Otherwise it runs AppStartup, opens manageLib with FF.DataConn and HowConnect, attaches
        /// Teigi, and reports whether manageLib opened. AppStartup gets 4 for forCreate and 3
        /// otherwise, or 0 when no config path is known yet and the edit box names an existing
        /// folder. An exception resets LL so the next call tries again; forCreate callers still get
        /// true.
        /// </summary>
        private bool EnsureConnection(bool forCreate = false)
        {
            // ShowConfigTabOnError selects the settings tab and puts an error text in the footer.
            Action showConfigTab = ShowConfigTabOnError;
            if (AlneNix.AppGlobals.UL.LL == null)
            {
                try
                {
                    AlneNix.AppGlobals.Err.ErrList.Clear();
                    // With no usable config path yet, the folder in the edit box is tried. A
                    // successful open on this path returns true before the Oracle setup below.
                    if (AlneNix.TextExtensions.isNull(this.GetConfigFolder(out string configFilePath)))
                    {
                        if (Directory.Exists(EditCfgFolder.Text))
                        {
                            AlneNix.AppGlobals.FF.ConfigFilePath = EditCfgFolder.Text + @"\TxService41.cfg";
                            new AlneNix.AppStartup(0, "");
                            manageLib.SetOpenConnection(AlneNix.AppGlobals.FF.DataConn, AlneNix.AppGlobals.HowConnect);
                            manageLib.teigi = AlneNix.AppGlobals.Teigi;
                            AlneNix.AppGlobals.Err.Return();
                            if (manageLib.IsOpened == false)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            showConfigTab();
                            return false;
                        }
                        return true;
                    }
                    if (forCreate == true)
                    {
                        new AlneNix.AppStartup(4, "");
                    }
                    else
                    {
                        new AlneNix.AppStartup(3, "");
                    }
                    manageLib.SetOpenConnection(AlneNix.AppGlobals.FF.DataConn, AlneNix.AppGlobals.HowConnect);
                    manageLib.teigi = AlneNix.AppGlobals.Teigi;
                    AlneNix.AppGlobals.Err.Return();
                    if (manageLib.IsOpened == false)
                    {
                        return false;
                    }
                    // Oracle on either manageLib or LL switches all four libraries to
                    // ReadCommitted and sets the DB type combo to match.
                    if (manageLib.DBType == AlneNix.TDBType.OracleType || AlneNix.AppGlobals.LL.DBType == AlneNix.TDBType.OracleType)
                    {
                        CmbDBType_SelectedIndexChanged(null, null);
                        CmbDBType.SelectedValue = manageLib.DBConnType;
                        AlneNix.AppGlobals.LL.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                        AlneNix.AppGlobals.CL.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                        manageLib.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                        AlneNix.AppGlobals.GL.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
                    }
                    return true;
                }
                catch (Exception)
                {
                    // forCreate callers still get true, so BtnCreateTable_Click can go on to build
                    // the tables; other callers are sent to the settings tab.
                    AlneNix.AppGlobals.UL.LL = null;
                    if (forCreate == true)
                    {
                        return true;
                    }
                    showConfigTab();
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Installs the service, then stores the config path and logon user in the registry. Those
        /// registry writes run only after RunInstallUtil succeeds. The final text depends on
        /// whether the service is found afterwards.
        /// </summary>
        private void MenuInstall_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (RunInstallUtil("") == false)
            {
                return;
            }
            AlneNix.AppGlobals.FF.SetServiceCfgFilePathToReg(AlneNix.AppGlobals.FF.ConfigFilePath);
            AlneNix.AppGlobals.FF.SetServiceLogOnUserToReg();
            string message;
            if (getService(1) == true)
            {
                message = AlneNix.MessageTranslator.TransMsg(32282);
            }
            else
            {
                message = AlneNix.MessageTranslator.TransMsg(32283);
            }
            EditStatus.Text = message;
            ClearFooter();
        }

        /// <summary>
        /// Uninstalls through RunInstallUtil("/u"). The final text depends on whether the service
        /// is still found afterwards.
        /// </summary>
        private void MenuUninstall_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (RunInstallUtil("/u") == false)
            {
                return;
            }
            string message;
            if (getService(1) == true)
            {
                message = AlneNix.MessageTranslator.TransMsg(32284);
            }
            else
            {
                message = AlneNix.MessageTranslator.TransMsg(32285);
            }
            EditStatus.Text = message;
            ClearFooter();
        }

        /// <summary>
        /// Builds a two-line text: a heading and the installed state, which is also returned
        /// through installed. getService(0) writes nothing of its own.
        /// </summary>
        private string GetInstallInfo(out bool installed)
        {
            installed = getService(0);
            string info = AlneNix.MessageTranslator.TransMsg(32286) + "\r\n";
            if (installed == true)
            {
                info += AlneNix.MessageTranslator.TransMsg(32287);
            }
            else
            {
                info += AlneNix.MessageTranslator.TransMsg(32288);
            }
            return info;
        }

        /// <summary>
        /// Shows the install state in EditStatus after the connection check.
        /// </summary>
        private void MenuInstInfo_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            string info;
            bool installed;
            info = this.GetInstallInfo(out installed);
            EditStatus.Text = info;
            ClearFooter();
        }

        /// <summary>
        /// Applies the level typed in EditLogLevel. It passes the level to LogLevelMent, stores it
        /// in LicenseManager.LogLevel, writes a log line about the change, and refreshes the grid
        /// through BtnLogHyouji.PerformClick. ConvI turns text such as "2" into 2.
        /// </summary>
        private void BtnLogLevel_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                TabMain.SelectedTab = this.TabCfg;
                return;
            }
            if (AlneNix.LicenseManager.ServerManager == null)
            {
                AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
            }
            AlneNix.LicenseManager.ServerManager.LogLevelMent(AlneNix.AppGlobals.UL.ConvI(EditLogLevel.Text));
            AlneNix.LicenseManager.LogLevel = AlneNix.AppGlobals.UL.ConvI(EditLogLevel.Text);
            AlneNix.LicenseManager.LogWrite_Static(AlneNix.LicenseManager.ServerManager.MngeData, this.Name, 0, AlneNix.MessageTranslator.TransMsg(32289) + EditLogLevel.Text, true);
            BtnLogHyouji.PerformClick();
        }

        /// <summary>
        /// Sets up the four log columns only while the grid has none, then reads the stored log
        /// level into EditLogLevel. Later calls do nothing, so the level is loaded into the box
        /// only the first time.
        /// </summary>
        private void InitLogGrid()
        {
            if (GridLog.ColumnCount == 0)
            {
                this.GridLog.ColumnCount = 4;
                this.GridLog.Columns[0].HeaderText = AlneNix.MessageTranslator.TransMsg(32290);
                this.GridLog.Columns[1].HeaderText = AlneNix.MessageTranslator.TransMsg(4150);
                this.GridLog.Columns[2].HeaderText = "ID";
                this.GridLog.Columns[3].HeaderText = AlneNix.MessageTranslator.TransMsg(2332);
                this.GridLog.Columns[0].DataPropertyName = "INPUTDATE";
                this.GridLog.Columns[1].DataPropertyName = "USERID";
                this.GridLog.Columns[2].DataPropertyName = "ENTRY";
                this.GridLog.Columns[3].DataPropertyName = "TEXTVAL";
                GridLog.Columns[0].Width = 110;
                GridLog.Columns[1].Width = 80;
                GridLog.Columns[2].Width = 50;
                GridLog.Columns[3].Width = 300;
                // The text column, index 3, is the one widened by Form_SizeChanged.
                logFillColumn = 3;
                GridLog.AutoGenerateColumns = false;
                GridLog.AllowUserToAddRows = false;
                this.GridLog.ReadOnly = true;
                this.GridLog.RowHeadersWidth = 21;

                // The connection checks come after the column setup, so a failed connection still
                // leaves the grid with its columns.
                if (this.EnsureConnection(false) == false)
                {
                    return;
                }
                if (OpenConnection() == false)
                {
                    TabMain.SelectedTab = this.TabCfg;
                    return;
                }

                if (AlneNix.LicenseManager.ServerManager == null)
                {
                    AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
                }
                // Called with -999; EditLogLevel then shows LicenseManager.LogLevel.
                AlneNix.LicenseManager.ServerManager.LogLevelMent(-999);
                EditLogLevel.Text = AlneNix.LicenseManager.LogLevel.ToString();
            }
        }

        /// <summary>
        /// On the log tab, widens or narrows the text column so the row header and all columns fill
        /// the client width. Example: 21 + 110 + 80 + 50 + 300 = 561 against a width of 711 adds
        /// 150, so the text column becomes 450. A narrower window gives a negative difference,
        /// which shrinks the column.
        /// </summary>
        private void Form_SizeChanged(object sender, EventArgs e)
        {
            int totalWidth = GridLog.RowHeadersWidth;
            if (TabMain.SelectedTab == TabLog)
            {
                for (int column = 0; column < GridLog.ColumnCount; column++)
                {
                    totalWidth += GridLog.Columns[column].Width;
                }
                int extraWidth = this.ClientRectangle.Width - totalWidth;
                GridLog.Columns[ServiceSettingForm.logFillColumn].Width = GridLog.Columns[ServiceSettingForm.logFillColumn].Width + extraWidth;
            }
        }

        /// <summary>
        /// Reloads the LOG, LOGINFO and SERVERERRMSG rows, ordered by date then entry, and scrolls
        /// to the last row. Columns map by DataPropertyName with AutoGenerateColumns off, so
        /// selected fields without a column stay hidden.
        /// </summary>
        private void LoadLog()
        {
            if (this.logTable == null)
            {
                this.logTable = new AlneNix.MngeData2(this.manageLib);
            }
            string fromClause = " from " + AlneNix.AppGlobals.MngeTbl
                + " where SECTION=" + manageLib.MojiIns("LOG")
                + " or SECTION=" + manageLib.MojiIns("LOGINFO")
                + " or SECTION=" + manageLib.MojiIns("SERVERERRMSG");
            this.logTable.GetSQL("select INPUTDATE,TEXTVAL,USERID,SECTION,ENTRY,CKEY " + fromClause + " order by INPUTDATE,ENTRY", false, null);
            this.GridLog.DataSource = this.logTable.Table;
            if (GridLog.RowCount > 0)
            {
                GridLog.FirstDisplayedScrollingRowIndex = GridLog.RowCount - 1;
            }
        }

        /// <summary>
        /// Splits the first column's stored value into fixed two-character slices joined by slashes
        /// and colons. For example "12345678901234" is shown as "12/34/56 78:90:12:34".
        /// </summary>
        private void GridLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value != null && e.ColumnIndex == 0)
            {
                string value = e.Value.ToString();
                e.Value = AlneNix.TextExtensions.Substr(value, 0, 2) + "/" + AlneNix.TextExtensions.Substr(value, 2, 2) + "/" + AlneNix.TextExtensions.Substr(value, 4, 2) + " "
                    + AlneNix.TextExtensions.Substr(value, 6, 2) + ":" + AlneNix.TextExtensions.Substr(value, 8, 2) + ":" + AlneNix.TextExtensions.Substr(value, 10, 2) + ":" + AlneNix.TextExtensions.Substr(value, 12, 2);
            }
        }

        /// <summary>
        /// Opens manageLib with FF.DataConn. A false result and an exception both set the same
        /// footer text and return false. Callers that get false switch to the settings tab.
        /// </summary>
        private bool OpenConnection()
        {
            try
            {
                if (this.manageLib.SetOpenConnection(AlneNix.AppGlobals.FF.DataConn) == false)
                {
                    SetFooter(AlneNix.MessageTranslator.TransMsg(29144));
                    return false;
                }
                return true;
            }
            catch
            {
                SetFooter(AlneNix.MessageTranslator.TransMsg(29144));
                return false;
            }
        }

        /// <summary>
        /// Shows the log. It checks both connections, makes sure the columns exist, then loads the
        /// rows.
        /// </summary>
        private void BtnLogHyouji_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                TabMain.SelectedTab = this.TabCfg;
                return;
            }
            InitLogGrid();
            LoadLog();
        }

        /// <summary>
        /// After confirmation, deletes every row of section LOG. LOGINFO and SERVERERRMSG rows
        /// stay, because the delete names only LOG.
        /// </summary>
        private void DDBtnDelAll_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }

            if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(32291)) == false)
            {
                return;
            }
            string fromClause = " from " + AlneNix.AppGlobals.MngeTbl
                + " where SECTION=" + manageLib.MojiIns("LOG");
            this.manageLib.ExeSQL("delete " + fromClause);
            this.LoadLog();
        }

        /// <summary>
        /// Deletes the selected log rows, skipping those whose ENTRY cell is empty, LOGKEY or
        /// SERVERERRMSG. It then posts the deletions and reloads the grid.
        /// </summary>
        private void DDBtnDelSelected_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }

            if (GridLog.SelectedRows.Count == 0)
            {
                MsgS(AlneNix.MessageTranslator.TransMsg(32292) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32293));
                return;
            }
            // Nothing to delete when the log was never loaded or holds no rows.
            if ((this.logTable == null) || !(this.logTable.ExistRecord))
            {
                return;
            }

            // Walks from the last row down, so a deletion does not shift rows not yet visited.
            for (int row = this.GridLog.Rows.Count - 1; row >= 0; row--)
            {
                // GridLog[2, row] is the ENTRY column set up in InitLogGrid.
                if ((
                    this.GridLog.Rows[row].Selected == true)
                    && AlneNix.TextExtensions.isNotNull(GridLog[2, row].Value.ToString())
                    && GridLog[2, row].Value.ToString() != "LOGKEY"
                    && this.GridLog.Rows[row].Selected == true
                    && GridLog[2, row].Value.ToString() != "SERVERERRMSG"
                )
                {
                    ((DataRowView)this.GridLog.Rows[row].DataBoundItem).Delete();
                }
            }
            // Deleting the bound rows only changes the table. Post is what writes those deletions
            // to the database.
            this.logTable.Post(true, false, true);
            LoadLog();
        }

        /// <summary>
        /// Reads the HKey/Mail record and publishes it to MailLicenseMedia's static settings. When
        /// StrVal, which holds the NKey, is set, a zero IntVal or FloatVal is replaced by the
        /// default SMTP or IMAP constant. The send port comes from IntVal, the receive port from
        /// FloatVal. A non-empty StrVal also turns on remote mode, both in
        /// LicenseManager.UseRemoteLK and in the radio button.
        /// </summary>
        private void LoadMailSettings(AlneNix.SettingStore library)
        {
            AlneNix.TMngeRc record = new AlneNix.TMngeRc();
            record.UserID = "ALL";
            record.GroupLevel = 333;
            record.Section = "HKey";
            record.Entry = "Mail";
            record = library.GetRc(record, AlneNix.AppGlobals.AttribType.sys);
            if (AlneNix.TextExtensions.isNotNull(record.StrVal))
            {
                if (record.IntVal == 0)
                {
                    record.IntVal = AlneNix.AppGlobals.UL.ConvI(AlneNix.AppGlobals.csmtp);
                }
                if (record.FloatVal == 0)
                {
                    record.FloatVal = AlneNix.AppGlobals.UL.ConvI(AlneNix.AppGlobals.cimap);
                }
            }
            AlneNix.LicenseCore.MailLicenseMedia.SendPortNum = record.IntVal;
            AlneNix.LicenseCore.MailLicenseMedia.RecePortNum = AlneNix.AppGlobals.UL.ConvI(record.FloatVal);
            AlneNix.LicenseCore.MailLicenseMedia.LID = record.TextVal;
            AlneNix.LicenseCore.MailLicenseMedia.NKey = record.StrVal;
            AlneNix.LicenseManager.UseRemoteLK = AlneNix.TextExtensions.isNotNull(record.StrVal);
            // Setting Checked in code does not raise Click, so RdoKeyType_Click and its save do
            // not run here. When this unchecks RdoRemote, UpdateKeyTypeControls then checks
            // RdoHKey.
            RdoRemote.Checked = AlneNix.TextExtensions.isNotNull(record.StrVal);
        }

        /// <summary>
        /// Fills the HKey settings tab from manageLib. It loads the mail fields through
        /// LoadMailSettings, then RetryCount (default 10), HoshuTuuchi (default 61), ReleaseTime
        /// (default 0) and OraKillSesson (default true). The two limit boxes are filled only while
        /// EditSiyouKigen is empty, so ReloadHKeySettings clears them first to force a new lookup.
        /// </summary>
        private void LoadHKeySettings()
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }

            this.LoadMailSettings(this.manageLib);
            // Runs before the boxes are filled, because in remote mode it resets EditSMTP and
            // EditIMAP to the default constants. The next lines then overwrite them with the
            // loaded ports.
            UpdateKeyTypeControls();
            EditSMTP.Text = AlneNix.LicenseCore.MailLicenseMedia.SendPortNum.ToString();
            EditIMAP.Text = AlneNix.LicenseCore.MailLicenseMedia.RecePortNum.ToString();
            EditLID.Text = AlneNix.LicenseCore.MailLicenseMedia.LID;
            EditNKey.Text = AlneNix.LicenseCore.MailLicenseMedia.NKey;

            int retryCount = this.manageLib.GetInt("HKey", "RetryCount", 10, AlneNix.AppGlobals.AttribType.sys);
            EditRetryCount.Text = retryCount.ToString();
            int hoshuTuuchi = this.manageLib.GetInt("HKey", "HoshuTuuchi", 61, AlneNix.AppGlobals.AttribType.sys);
            EditHoshuTuuchi.Text = hoshuTuuchi.ToString();
            int releaseTime = this.manageLib.GetInt("ServiceMemory", "ReleaseTime", 0, AlneNix.AppGlobals.AttribType.sys);
            EditMemoryRelease.Text = releaseTime.ToString();

            // When the loaded value differs from the box, CheckedChanged fires and
            // CBxOraKillSession_CheckedChanged writes the same value back.
            CBxOraKillSession.Checked = this.manageLib.GetBool("ServiceMemory", "OraKillSesson", true, AlneNix.AppGlobals.AttribType.sys);

            // A retry count of 0 shows the same text in both limit boxes and skips any key lookup.
            if (retryCount == 0)
            {
                EditSiyouKigen.Text = AlneNix.MessageTranslator.TransMsg(32294);
                EditHoshuKigen.Text = AlneNix.MessageTranslator.TransMsg(32294);
                return;
            }

            if (AlneNix.TextExtensions.isNull(EditSiyouKigen.Text) == true)
            {
                AlneNix.LicenseCore license = new AlneNix.LicenseCore();
                // Remote mode asks by mail only while the running flag from the last
                // GetServiceStatusText call is set, and keeps the first ten characters of each
                // date. Otherwise the hardware key is tried. When that also fails, both boxes get
                // a not-found text.
                if (RdoRemote.Checked == true && serviceRunning == true)
                {
                    try
                    {
                        AlneNix.AppGlobals.Iam = "";
                        license.ConnectKey(-1, AlneNix.LicenseCore.TConnectionType.Mail);
                    }
                    finally
                    {
                        AlneNix.AppGlobals.Iam = AlneNix.AppGlobals.cServiceTool;
                    }
                    EditSiyouKigen.Text = AlneNix.TextExtensions.Substr(license.GetKigen().ToString(), 0, 10);
                    EditHoshuKigen.Text = AlneNix.TextExtensions.Substr(license.GetHosyu().ToString(), 0, 10);
                    return;
                }
                if (license.ConnectKey(1343000, AlneNix.LicenseCore.TConnectionType.Sentinel))
                {
                    EditSiyouKigen.Text = license.GetKigen().ToString();
                    EditHoshuKigen.Text = license.GetHosyu().ToString();
                    return;
                }
                EditSiyouKigen.Text = AlneNix.MessageTranslator.TransMsg(32295);
                EditHoshuKigen.Text = AlneNix.MessageTranslator.TransMsg(32295);
                return;
            }
        }

        /// <summary>
        /// Resets the limit, port, LID and NKey boxes and loads everything again. Emptying
        /// EditSiyouKigen is what makes LoadHKeySettings look up the limits.
        /// </summary>
        private void ReloadHKeySettings()
        {
            EditSiyouKigen.Text = "";
            EditHoshuKigen.Text = "";
            EditSMTP.Text = AlneNix.AppGlobals.csmtp;
            EditIMAP.Text = AlneNix.AppGlobals.cimap;
            EditLID.Text = "";
            EditNKey.Text = "";
            LoadHKeySettings();
        }

        /// <summary>
        /// Writes the HKey settings chosen by scope, with UserID ALL, group level 333 and CKey
        /// NONE. One record object is reused, so values set for an earlier entry stay on it when
        /// the next entry is written. For All the order is HoshuTuuchi, Mail, RetryCount, then
        /// ReleaseTime under section ServiceMemory.
        /// </summary>
        private void SaveHKeySettings(SaveScope scope)
        {
            // Commits the focused box's pending edit before its text is read.
            this.Validate();

            AlneNix.TMngeRc record = new AlneNix.TMngeRc();
            record.UserID = "ALL";
            record.GroupLevel = 333;
            record.Section = "HKey";
            record.CKey = "NONE";

            if (scope == SaveScope.All)
            {
                record.Entry = "HoshuTuuchi";
                record.IntVal = AlneNix.AppGlobals.UL.ConvI(EditHoshuTuuchi.Text);
                this.manageLib.WriteMngRc(record, AlneNix.AppGlobals.AttribType.sys);
            }
            if (AlneNix.TextExtensions.In(scope, SaveScope.All, SaveScope.Mail))
            {
                // -1 means "still to be parsed", while an empty box gives 0 directly. Examples: ""
                // stores 0, "587" stores 587, and "abc" fails TryParse, shows a message and skips
                // the Mail record, leaving the static mail settings unchanged.
                int smtpPort = -1;
                int imapPort = -1;
                if (AlneNix.TextExtensions.isNull(EditSMTP.Text))
                {
                    smtpPort = 0;
                }
                if (AlneNix.TextExtensions.isNull(EditIMAP.Text))
                {
                    imapPort = 0;
                }

                if (((smtpPort < 0 && int.TryParse(EditSMTP.Text, out smtpPort) == false)) || ((imapPort < 0 && int.TryParse(EditIMAP.Text, out imapPort) == false)))
                {
                    AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(38853), (System.Drawing.Icon)null, null);
                }
                else
                {
                    record.Entry = "Mail";
                    record.IntVal = smtpPort;
                    record.FloatVal = imapPort;
                    record.StrVal = EditNKey.Text;
                    record.TextVal = EditLID.Text;
                    this.manageLib.WriteMngRc(record, AlneNix.AppGlobals.AttribType.sys);
                    // After the write, the static mail settings match what was stored, so later
                    // mail calls use them without a reload.
                    AlneNix.LicenseCore.MailLicenseMedia.SendPortNum = record.IntVal;
                    AlneNix.LicenseCore.MailLicenseMedia.RecePortNum = AlneNix.AppGlobals.UL.ConvI(record.FloatVal);
                    AlneNix.LicenseCore.MailLicenseMedia.LID = EditLID.Text;
                    AlneNix.LicenseCore.MailLicenseMedia.NKey = EditNKey.Text;
                }
            }
            if (AlneNix.TextExtensions.In(scope, SaveScope.All, SaveScope.RetryCount))
            {
                record.Entry = "RetryCount";
                record.IntVal = AlneNix.AppGlobals.UL.ConvI(EditRetryCount.Text);
                this.manageLib.WriteMngRc(record, AlneNix.AppGlobals.AttribType.sys);
                if (scope == SaveScope.All)
                {
                    record.Section = "ServiceMemory";
                    record.Entry = "ReleaseTime";
                    record.IntVal = AlneNix.AppGlobals.UL.ConvI(EditMemoryRelease.Text);
                    this.manageLib.WriteMngRc(record, AlneNix.AppGlobals.AttribType.sys);
                }
            }
        }

        /// <summary>
        /// Saves every HKey setting and confirms in the footer.
        /// </summary>
        private void BtnHkySet_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            SaveHKeySettings(ServiceSettingForm.SaveScope.All);
            SetFooter(AlneNix.MessageTranslator.TransMsg(1789));
        }

        /// <summary>
        /// Tests the mail route with the ports, LID and NKey typed on screen. A zero or empty port
        /// falls back to 587 or 143, and the box shows the default constant. A missing LID or NKey
        /// stops with a message. The button stays disabled until the finally block re-enables it,
        /// whatever path is taken.
        /// </summary>
        private void BtnMailTest_Click(object sender, EventArgs e)
        {
            try
            {
                BtnMailTest.Enabled = false;
                AlneNix.LicenseCore.MailLicenseMedia.SendPortNum = AlneNix.AppGlobals.UL.ConvI(EditSMTP.Text);
                if (AlneNix.LicenseCore.MailLicenseMedia.SendPortNum == 0)
                {
                    AlneNix.LicenseCore.MailLicenseMedia.SendPortNum = 587;
                    EditSMTP.Text = AlneNix.AppGlobals.csmtp;
                }
                AlneNix.LicenseCore.MailLicenseMedia.RecePortNum = AlneNix.AppGlobals.UL.ConvI(EditIMAP.Text);
                if (AlneNix.LicenseCore.MailLicenseMedia.RecePortNum == 0)
                {
                    AlneNix.LicenseCore.MailLicenseMedia.RecePortNum = 143;
                    EditIMAP.Text = AlneNix.AppGlobals.cimap;
                }
                AlneNix.LicenseCore.MailLicenseMedia.LID = EditLID.Text;
                AlneNix.LicenseCore.MailLicenseMedia.NKey = EditNKey.Text;
                if (AlneNix.TextExtensions.isNull(AlneNix.LicenseCore.MailLicenseMedia.NKey) || AlneNix.TextExtensions.isNull(AlneNix.LicenseCore.MailLicenseMedia.LID))
                {
                    AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(39337) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39338), (System.Drawing.Icon)null, null);
                    return;
                }
                AlneNix.LicenseCore.ILicenseMedia media = new AlneNix.LicenseCore.MailLicenseMedia();
                if (AlneNix.LicenseManager.ServerManager == null)
                {
                    AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
                }
                // A test mail is sent, and Wait(true) runs before the first receive.
                media.SendMail(AlneNix.AppGlobals.MailMarkOfTest);
                AlneNix.LicenseMailClient.Wait(true);
                // In the reply loop, a not-found reply ends it with a message. A "return" value of
                // 0 or less asks the user, waits three seconds and continues, which jumps to the
                // loop condition, so a retry happens only while GetClient() is 0 or less. A good
                // reply shows both limits, asks whether to save, and ends the loop either way; yes
                // saves only the Mail record.
                do
                {
                    // BoughtList is static and is emptied before each receive, so values from an
                    // earlier try are not read again.
                    AlneNix.LicenseCore.MailLicenseMedia.BoughtList.Clear();
                    media.ReceiveMail();
                    if (media.isNotFound())
                    {
                        AlneNix.AppGlobals.UL.MsgS(AlneNix.AppGlobals.cNotFoundStr + "\r\n" + AlneNix.MessageTranslator.TransMsg(39490)
                            + AlneNix.LicenseCore.MailLicenseMedia.LID + "\r\n" + AlneNix.MessageTranslator.TransMsg(39322) + AlneNix.LicenseCore.MailLicenseMedia.NKey, (System.Drawing.Icon)null, null);
                        break;
                    }
                    if (media.GetIntFromBoughtList("return") <= 0)
                    {
                        if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(42314) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39492)) == false)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }
                    EditSiyouKigen.Text = AlneNix.TextExtensions.Substr(media.GetKigen().ToString(), 0, 10);
                    EditHoshuKigen.Text = AlneNix.TextExtensions.Substr(media.GetHosyu().ToString(), 0, 10);
                    string runningNote = "";
                    if (AlneNix.TextExtensions.isNotNull(AlneNix.LicenseManager.KadouchuuMsg))
                    {
                        runningNote = "\r\n" + AlneNix.LicenseManager.KadouchuuMsg + "\r\n";
                    }
                    if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(39084) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39085)
                        + "\r\n" + runningNote
                        + "\r\n" + AlneNix.MessageTranslator.TransMsg(39086)) == false)
                    {
                        break;
                    }
                    else
                    {
                        SaveHKeySettings(ServiceSettingForm.SaveScope.Mail);
                        break;
                    }
                } while (media.GetClient() <= 0);

                return;
            }
            catch (Exception Excp)
            {
                AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(39269) + "\r\n" + Excp.Message, (System.Drawing.Icon)null, null);
                return;
            }
            finally
            {
                BtnMailTest.Enabled = true;
            }
        }

        /// <summary>
        /// Asks for the log keep period, prefilled from LOGINFO/LOGKEY, or 3 when nothing is
        /// stored. It writes the period back with the current highest log id and the log level,
        /// logs the change and refreshes the grid. Cancelling the input writes nothing.
        /// </summary>
        private void BtnLogKikan_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            decimal keepPeriod = this.manageLib.GetDcm("select FLOATVAL from " + AlneNix.AppGlobals.MngeTbl
                + " where SECTION=" + this.manageLib.MojiIns("LOGINFO") + " and ENTRY=" + this.manageLib.MojiIns("LOGKEY") + " and CKEY=" + this.manageLib.MojiIns("NONE"));
            if (keepPeriod == 0)
            {
                keepPeriod = 3;
            }
            string keepPeriodText = keepPeriod.ToString();
            // InputQuery returns true on confirmation and hands the edited text back through
            // keepPeriodText.
            if (AlneNix.AppGlobals.UL.InputQuery(this.Name, AlneNix.MessageTranslator.TransMsg(32296), ref keepPeriodText, null, false) == true)
            {
                AlneNix.TMngeRc record = new AlneNix.TMngeRc();
                record.UserID = AlneNix.LicenseManager.cService;
                record.GroupLevel = 333;
                record.Section = "LOGINFO";
                record.Entry = "LOGKEY";
                record.CKey = "NONE";
                // Saves the current highest log id and the log level together with the period:
                // the row is the service's own, as LogLevelMent writes it.
                record.IntVal = AlneNix.LicenseManager.GetMaxLogID(manageLib);
                // ConvD parses the typed text, so "7" stores 7 in FLOATVAL.
                record.FloatVal = AlneNix.AppGlobals.UL.ConvD(keepPeriodText);
                record.TextVal = AlneNix.LicenseManager.LogLevel.ToString();
                this.manageLib.WriteMngRc(record, AlneNix.AppGlobals.AttribType.pub);
                AlneNix.LicenseManager.LogWrite_Static(AlneNix.LicenseManager.ServerManager.MngeData, this.Name, 0, AlneNix.MessageTranslator.TransMsg(32297) + keepPeriodText, true);
                BtnLogHyouji.PerformClick();
            }
        }

        /// <summary>
        /// Sets up the user grid once: five bound read-only columns, plus an editable checkbox
        /// column at index 5 for marking rows to clear. The column index fields are set here for
        /// the formatting and clear handlers.
        /// </summary>
        private void InitUserGrid()
        {
            if (GridUser.ColumnCount == 0)
            {
                this.GridUser.ColumnCount = 5;
                this.GridUser.Columns[0].HeaderText = "No.";
                this.GridUser.Columns[1].HeaderText = AlneNix.MessageTranslator.TransMsg(3024);
                kindColumn = 1;
                this.GridUser.Columns[2].HeaderText = AlneNix.MessageTranslator.TransMsg(24780);
                textColumn = 2;
                this.GridUser.Columns[3].HeaderText = AlneNix.MessageTranslator.TransMsg(3923);
                userNameColumn = 3;
                this.GridUser.Columns[4].HeaderText = AlneNix.MessageTranslator.TransMsg(32298);
                strValColumn = 4;
                this.GridUser.Columns[0].DataPropertyName = "ENTRY";
                this.GridUser.Columns[1].DataPropertyName = "KUBU";
                this.GridUser.Columns[2].DataPropertyName = "TEXTVAL";
                this.GridUser.Columns[3].DataPropertyName = "USERNAME";
                this.GridUser.Columns[4].DataPropertyName = "STRVAL";

                GridUser.Columns[0].Width = 40;
                GridUser.Columns[1].Width = 60;
                GridUser.Columns[2].Width = 100;
                GridUser.Columns[3].Width = 120;
                GridUser.Columns[4].Width = 180;

                DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
                // Added after ColumnCount was set to 5, so this column takes index 5.
                this.GridUser.Columns.Add(checkBoxColumn);
                this.GridUser.Columns[5].HeaderText = AlneNix.MessageTranslator.TransMsg(13715);
                checkColumn = 5;
                GridUser.Columns[5].Width = 50;

                GridUser.AutoGenerateColumns = false;
                this.GridUser.RowHeadersWidth = 21;
                this.GridUser.AllowUserToAddRows = false;

                // Every column except the checkbox becomes read-only.
                foreach (DataGridViewColumn column in GridUser.Columns)
                {
                    if (column != GridUser.Columns[5])
                    {
                        column.ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the Client, f-MRP and Seiban rows into the grid through a union of three selects
        /// on their encrypted section names. Each row is tagged with a KUBU label and the result is
        /// sorted by it.
        /// </summary>
        private void LoadUsers()
        {
            string clientSection = AlneNix.LicenseManager.ToEncrypt("CLIENT".ToUpper(), true, true),
                fmrpSection = AlneNix.LicenseManager.ToEncrypt(AlneNix.OptCd.FMRP.ToString().ToUpper(), true, true),
                seibanSection = AlneNix.LicenseManager.ToEncrypt(AlneNix.OptCd.Seiban.ToString().ToUpper(), true, true);

            if (this.clientTable == null)
            {
                this.clientTable = new AlneNix.MngeData2(this.manageLib);
            }
            this.clientTable.GetSQL("select ENTRY,'Client' as KUBU," + this.manageLib.SQL.Cast("TEXTVAL", true) + " as TEXTVAL,STRVAL from "
                + AlneNix.AppGlobals.MngeTbl + " where SECTION=" + this.manageLib.MojiIns(clientSection) + "\r\n"
                + "union\r\n" + "select ENTRY,'f-MRP' as KUBU," + this.manageLib.SQL.Cast("TEXTVAL", true) + " as TEXTVAL,STRVAL from "
                + AlneNix.AppGlobals.MngeTbl + " where SECTION=" + this.manageLib.MojiIns(fmrpSection) + "\r\n"
                + "union\r\n" + "select ENTRY,'Seiban' as KUBU," + this.manageLib.SQL.Cast("TEXTVAL", true) + " as TEXTVAL,STRVAL from "
                + AlneNix.AppGlobals.MngeTbl + " where SECTION=" + this.manageLib.MojiIns(seibanSection) + "\r\n"
                + "order by KUBU", false, null);
            this.GridUser.DataSource = this.clientTable.Table;
        }

        /// <summary>
        /// Makes the key before LoadUsers encrypts the section names.
        /// </summary>
        private void BtnUser_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            if (AlneNix.LicenseManager.ServerManager == null)
            {
                AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
            }
            AlneNix.LicenseManager.ServerManager.MakeAngouKey(out AlneNix.LicenseManager.AngouKey, false);
            LoadUsers();
        }

        /// <summary>
        /// Formats the user grid for display. Column 0 shows the 0-based row number instead of
        /// ENTRY. The text column shows the decrypted user id and fills the name column from USERS.
        /// The StrVal column is decrypted with each "T" widened to two spaces, so "abcTdef" shows
        /// as "abc  def". Empty values are skipped; the connection checks run for every other
        /// formatted cell.
        /// </summary>
        private void GridUser_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (AlneNix.TextExtensions.isNull(e.Value))
            {
                return;
            }
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            if (AlneNix.LicenseManager.ServerManager == null)
            {
                AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
            }
            if (e.ColumnIndex == 0)
            {
                e.Value = e.RowIndex.ToString();
            }
            else if (e.ColumnIndex == this.textColumn)
            {
                string userId = AlneNix.LicenseManager.ToDecrypt(e.Value.ToString(), true, true);
                e.Value = userId;
                if (AlneNix.TextExtensions.isNotNull(userId))
                {
                    string userName = this.manageLib.GetStr("select STRVAL from " + AlneNix.AppGlobals.MngeTbl
                        + " where SECTION=" + this.manageLib.MojiIns("USERS") + " and ENTRY=" + this.manageLib.MojiIns(userId));
                    if (AlneNix.TextExtensions.isNotNull(userName))
                    {
                        // Writing the name cell raises formatting for that cell too. Its column is
                        // not one of those changed here.
                        GridUser[this.userNameColumn, e.RowIndex].Value = userName;
                    }
                }
            }
            else if (e.ColumnIndex == this.strValColumn)
            {
                string decrypted = AlneNix.LicenseManager.ToDecrypt(e.Value.ToString(), true, true);
                e.Value = decrypted.Replace("T", "  ");
            }
        }

        /// <summary>
        /// Clears StrVal and TextVal for each ticked Client row. Ticked f-MRP or Seiban rows are
        /// left unchanged but add a notice. Then the grid is reloaded and the count reported.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            if (!((this.clientTable != null) && (this.clientTable.ExistRecord == true && this.clientTable.CurrentExist() == true)))
            {
                return;
            }
            if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(32299)) == false)
            {
                return;
            }
            string entry;
            string section = "";

            string clientSection = AlneNix.LicenseManager.ToEncrypt("CLIENT".ToUpper(), true, true),
                fmrpSection = AlneNix.LicenseManager.ToEncrypt(AlneNix.OptCd.FMRP.ToString().ToUpper(), true, true),
                seibanSection = AlneNix.LicenseManager.ToEncrypt(AlneNix.OptCd.Seiban.ToString().ToUpper(), true, true);
            int clearedCount = 0;
            string optionNote = "";
            for (int row = 0; row < this.GridUser.RowCount; row++)
            {
                // EditedFormattedValue also counts a tick still being edited in the current cell,
                // before it is committed.
                if (AlneNix.AppGlobals.UL.ConvB(GridUser[this.checkColumn, row].EditedFormattedValue) == true && AlneNix.TextExtensions.isNotNull(GridUser[this.textColumn, row].Value))
                {
                    if (GridUser[this.kindColumn, row].Value.ToString() == "Client")
                    {
                        section = clientSection;
                        // Column 0's Value is the bound ENTRY; the row number seen on screen comes
                        // only from CellFormatting.
                        entry = GridUser[0, row].Value.ToString();
                        // The count adds what ExeSQL returns for each update.
                        clearedCount += this.manageLib.ExeSQL("update " + AlneNix.AppGlobals.MngeTbl + " set STRVAL='',TEXTVAL='' where SECTION=" + this.manageLib.MojiIns(section) + " and ENTRY=" + this.manageLib.MojiIns(entry));
                    }
                    else if (AlneNix.TextExtensions.In(GridUser[this.kindColumn, row].Value.ToString(), "f-MRP", "Seiban"))
                    {
                        optionNote = "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45913) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45914);
                    }
                }
            }
            this.LoadUsers();
            AlneNix.AppGlobals.UL.MsgS(clearedCount.ToString() + AlneNix.MessageTranslator.TransMsg(32300) + optionNote, (System.Drawing.Icon)null, null);
        }

        /// <summary>
        /// Rebuilds the service tables after a confirmation. It drops and recreates Cont, Mnge and
        /// Dict in that order, adds the admin user when missing, and rewrites the log counter row
        /// between Mnge and Dict. EnsureConnection(true) lets this go ahead even after a failed
        /// startup, but a non-empty HowConnect stops it. Any failure shows one error message.
        /// </summary>
        private void BtnCreateTable_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(true) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            if (AlneNix.TextExtensions.isNotNull(AlneNix.AppGlobals.HowConnect) == true)
            {
                return;
            }
            if (AlneNix.AppGlobals.UL.MsgDlgBox(AlneNix.MessageTranslator.TransMsg(32301)) == false)
            {
                return;
            }
            try
            {
                // Cont is dropped only when it exists, and its created flag is cleared before
                // Create runs.
                if (AlneNix.AppGlobals.Teigi.Cont.IsCreated == true)
                {
                    AlneNix.AppGlobals.Teigi.Cont.Drop();
                    AlneNix.AppGlobals.Teigi.Cont.ClearIsCreated();
                }
                AlneNix.AppGlobals.Teigi.Cont.Create();

                if (AlneNix.AppGlobals.Teigi.Mnge.IsCreated == true)
                {
                    AlneNix.AppGlobals.Teigi.Mnge.Drop();
                }
                AlneNix.AppGlobals.Teigi.Mnge.Create();
                // Runs right after Mnge is created, before LogLevelMent writes its row.
                EnsureAdminUser();
                // The log counter row (LOGINFO/LOGKEY) is written again as a licence manager's
                // start writes it, so a running service's next log finds it.
                if (AlneNix.LicenseManager.ServerManager == null)
                {
                    AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
                }
                AlneNix.LicenseManager.ServerManager.LogLevelMent(AlneNix.LicenseManager.LogLevel);

                if (AlneNix.AppGlobals.Teigi.Dict.IsCreated == true)
                {
                    AlneNix.AppGlobals.Teigi.Dict.Drop();
                }
                AlneNix.AppGlobals.Teigi.Dict.Create();

                AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(32302), (System.Drawing.Icon)null, null);
            }
            catch (Exception)
            {
                AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(32303), (System.Drawing.Icon)null, null);
                return;
            }
        }

        /// <summary>
        /// Hidden shortcuts, which the form receives because KeyPreview is set. Ctrl+Alt+D asks for
        /// a word, and "t" shows the Mnge tab. On the HKey settings tab, Ctrl+Alt+H sets the Hosyu
        /// limit and Ctrl+Alt+K the Kigen limit by password. EditStatus and EditHKey are also wired
        /// to this handler.
        /// </summary>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.D && e.Alt == true && e.Control == true)
            {
                e.Handled = true;
                string input = "";
                AlneNix.AppGlobals.UL.InputQuery("", "", ref input, null, false);
                if (input == "t")
                {
                    TabMain.TabPages.Add(TabMnge);
                    this.TabMain.SelectedTab = this.TabMnge;
                }
            }
            if (this.TabMain.SelectedTab == this.TabHKeySet)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.H && e.Alt == true && e.Control == true)
                {
                    e.Handled = true;
                    this.SetHosyuByPassword();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.K && e.Alt == true && e.Control == true)
                {
                    e.Handled = true;
                    this.SetKigenByPassword();
                }
            }
        }

        /// <summary>
        /// Sets the Kigen limit of a connected hardware key from a password. A zero random key on
        /// the key is first set to 1. The five-digit key plus "2", encrypted three times, becomes
        /// the request code shown to the user. The typed answer must decode through DecodeInputKey
        /// to the same five digits along with a year and a month. SetKigen then writes the limit,
        /// and the random key goes back to 0.
        /// </summary>
        private void SetKigenByPassword()
        {
            AlneNix.LicenseCore license = new AlneNix.LicenseCore();
            AlneNix.LicenseCore.ILicenseMedia media;
            if (license.ConnectKey(1667000, AlneNix.LicenseCore.TConnectionType.Sentinel) == true)
            {
                media = license.CurrentMedia;
            }
            else
            {
                return;
            }
            if (media.GetRandomKey() == 0)
            {
                media.SetRandomKey(1);
            }
            // "d5" pads with zeros to five digits, so 42 becomes "00042"; the decoded answer must
            // equal this string exactly.
            string randomKey = media.GetRandomKey().ToString("d5");
            string requestCode = AlneNix.AppGlobals.UL.GetEncryptPswd(AlneNix.AppGlobals.UL.GetEncryptPswd(AlneNix.AppGlobals.UL.GetEncryptPswd(randomKey + 2.ToString())));
            AlneNix.TResultRc[] results;
            if (AlneNix.AppGlobals.UL.InputQuery(AlneNix.MessageTranslator.TransMsg(33920), AlneNix.MessageTranslator.TransMsg(33921),
                new AlneNix.DialogButton[] { AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Cancel },
                AlneNix.MessageTranslator.TransMsg(33922),
                AlneNix.MessageTranslator.TransMsg(35524) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35525) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35466), "", AlneNix.TIQType.Lbl,
                "\r\n" + AlneNix.MessageTranslator.TransMsg(14211), requestCode, "", AlneNix.TIQType.Lbl,
                "", "\r\n" + AlneNix.MessageTranslator.TransMsg(33923), "", AlneNix.TIQType.Txt,
                out results, null) == AlneNix.DialogButton.Jikkou
            )
            {
                string answer = results[2].ResultStr;
                // ConvertNumStr is applied twice here, once in SetHosyuByPassword, and not at all
                // in BtnHosyuKoushin_Click.
                answer = AlneNix.AppGlobals.UL.ConvertNumStr(AlneNix.AppGlobals.UL.ConvertNumStr(answer, true), true);
                this.DecodeInputKey(ref answer, out string year, out string month);
                // A wrong length, an undecodable code, or a different key all lead to the same
                // error message.
                if (answer != randomKey || AlneNix.TextExtensions.isNull(year) || AlneNix.TextExtensions.isNull(month))
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(33924));
                    return;
                }
                if (this.SetKigen(media, year, month) == true)
                {
                    // With the random key back at 0, the next request sets it to 1 again before
                    // building its code.
                    media.SetRandomKey(0);
                    ReloadHKeySettings();
                    MsgS(AlneNix.MessageTranslator.TransMsg(33925));
                }
            }
        }

        /// <summary>
        /// Same flow as SetKigenByPassword but for the Hosyu limit: "4" is appended, the request
        /// code is encrypted twice, and ConvertNumStr is applied once to the answer.
        /// </summary>
        private void SetHosyuByPassword()
        {
            AlneNix.LicenseCore license = new AlneNix.LicenseCore();
            AlneNix.LicenseCore.ILicenseMedia media;
            if (license.ConnectKey(1722000, AlneNix.LicenseCore.TConnectionType.Sentinel) == true)
            {
                media = license.CurrentMedia;
            }
            else
            {
                return;
            }

            if (media.GetRandomKey() == 0)
            {
                media.SetRandomKey(1);
            }

            string randomKey = media.GetRandomKey().ToString("d5");
            string requestCode = AlneNix.AppGlobals.UL.GetEncryptPswd(AlneNix.AppGlobals.UL.GetEncryptPswd(randomKey + 4.ToString()));
            AlneNix.TResultRc[] results;
            if (AlneNix.AppGlobals.UL.InputQuery(AlneNix.MessageTranslator.TransMsg(25305), AlneNix.MessageTranslator.TransMsg(33921),
                new AlneNix.DialogButton[] { AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Cancel },
                AlneNix.MessageTranslator.TransMsg(33922),
                AlneNix.MessageTranslator.TransMsg(35524) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35525) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35466), "", AlneNix.TIQType.Lbl,
                "\r\n" + AlneNix.MessageTranslator.TransMsg(14211), requestCode, "", AlneNix.TIQType.Lbl,
                "", "\r\n" + AlneNix.MessageTranslator.TransMsg(33923), "", AlneNix.TIQType.Txt,
                out results, null) == AlneNix.DialogButton.Jikkou
            )
            {
                string answer = results[2].ResultStr;
                answer = AlneNix.AppGlobals.UL.ConvertNumStr(answer, true);
                this.DecodeInputKey(ref answer, out string year, out string month);
                if (answer != randomKey || AlneNix.TextExtensions.isNull(year) || AlneNix.TextExtensions.isNull(month))
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(33924));
                    return;
                }
                if (this.SetHosyu(media, year, month) == true)
                {
                    media.SetRandomKey(0);
                    ReloadHKeySettings();
                    MsgS(AlneNix.MessageTranslator.TransMsg(33926));
                }
            }
        }

        /// <summary>
        /// Turns a decoded year and month into the last day of that month and stores it as the
        /// Kigen limit. "00" with "00" clears the limit with null. The year counts from 2010: year
        /// "05" and month "04" give the year 2010 + 5 and day 30. A month outside 1 to 12 makes
        /// DaysInMonth throw.
        /// </summary>
        private bool SetKigen(AlneNix.LicenseCore.ILicenseMedia media, string year, string month)
        {
            if (year == "00" && month == "00")
            {
                return media.SetKigen(null);
            }
            int fullYear = 2010 + System.Convert.ToInt32(year);
            int monthNumber = System.Convert.ToInt32(month);
            int lastDay = System.DateTime.DaysInMonth(fullYear, monthNumber);
            DateTime limit = new DateTime(fullYear, monthNumber, lastDay);
            return media.SetKigen(limit);
        }

        /// <summary>
        /// Same conversion as SetKigen, stored as the Hosyu limit.
        /// </summary>
        private bool SetHosyu(AlneNix.LicenseCore.ILicenseMedia media, string year, string month)
        {
            if (year == "00" && month == "00")
            {
                return media.SetHosyu(null);
            }
            int fullYear = 2010 + System.Convert.ToInt32(year);
            int monthNumber = System.Convert.ToInt32(month);
            int lastDay = System.DateTime.DaysInMonth(fullYear, monthNumber);
            DateTime limit = new DateTime(fullYear, monthNumber, lastDay);
            return media.SetHosyu(limit);
        }

        /// <summary>
        /// Sets up the Mnge grid once: five columns named and titled after their data fields, so
        /// that GridMnge_CellFormatting can find cells by name.
        /// </summary>
        private void InitMngeGrid()
        {
            if (this.GridMnge.ColumnCount == 0)
            {
                this.GridMnge.ColumnCount = 5;
                this.GridMnge.Columns[0].DataPropertyName = "INPUTDATE";
                this.GridMnge.Columns[1].DataPropertyName = "SECTION";
                this.GridMnge.Columns[2].DataPropertyName = "ENTRY";
                this.GridMnge.Columns[3].DataPropertyName = "STRVAL";
                this.GridMnge.Columns[4].DataPropertyName = "TEXTVAL";
                this.GridMnge.Columns[0].Width = 110;
                this.GridMnge.Columns[1].Width = 110;
                this.GridMnge.Columns[2].Width = 80;
                this.GridMnge.Columns[3].Width = 80;
                this.GridMnge.Columns[4].Width = 300;

                foreach (DataGridViewColumn column in this.GridMnge.Columns)
                {
                    column.HeaderText = column.DataPropertyName;
                    column.Name = column.DataPropertyName;
                }
                GridMnge.AutoGenerateColumns = false;
                this.GridMnge.RowHeadersWidth = 21;
            }
        }

        /// <summary>
        /// Loads all management rows except sections LOG, USERS, ROLES and GROUPS into the Mnge
        /// grid.
        /// </summary>
        private void LoadMnge()
        {
            if (this.mngeTable == null)
            {
                this.mngeTable = new AlneNix.MngeData2(this.manageLib);
            }
            string fromClause = " from " + AlneNix.AppGlobals.MngeTbl
                + " where " + AlneNix.AppGlobals.LL.NotEqOrNull("SECTION", manageLib.MojiIns("LOG"))
                + " and " + AlneNix.AppGlobals.LL.NotEqOrNull("SECTION", "'USERS'")
                + "  and " + AlneNix.AppGlobals.LL.NotEqOrNull("SECTION", "'ROLES'")
                + "  and " + AlneNix.AppGlobals.LL.NotEqOrNull("SECTION", "'GROUPS'")
                + " ";
            this.mngeTable.GetSQL("select SECTION,ENTRY,STRVAL,INTVAL,CKEY,TEXTVAL,INPUTDATE,GROUPLEVEL " + fromClause, false, null);
            this.GridMnge.DataSource = this.mngeTable.Table;
        }

        /// <summary>
        /// Checks both connections, makes the key, then sets up and loads the Mnge grid.
        /// </summary>
        private void BtnHyoujiMnge_Click(object sender, EventArgs e)
        {
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            if (AlneNix.LicenseManager.ServerManager == null)
            {
                AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
            }
            AlneNix.LicenseManager.ServerManager.MakeAngouKey(out AlneNix.LicenseManager.AngouKey, false);
            InitMngeGrid();
            LoadMnge();
        }

        /// <summary>
        /// Formats the Mnge grid. Column 0 gets the same date slicing as the log grid. Other cells
        /// are decrypted except in rows of section LOGINFO. When the first five characters of the
        /// row's STRVAL equal AngouKey, the third decrypt argument is false; otherwise it is true.
        /// </summary>
        private void GridMnge_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (AlneNix.TextExtensions.isNull(e.Value))
            {
                return;
            }
            if (e.ColumnIndex == 0)
            {
                string value = e.Value.ToString();
                e.Value = AlneNix.TextExtensions.Substr(value, 0, 2) + "/" + AlneNix.TextExtensions.Substr(value, 2, 2) + "/" + AlneNix.TextExtensions.Substr(value, 4, 2)
                    + " " + AlneNix.TextExtensions.Substr(value, 6, 2) + ":" + AlneNix.TextExtensions.Substr(value, 8, 2) + ":" + AlneNix.TextExtensions.Substr(value, 10, 2)
                    + ":" + AlneNix.TextExtensions.Substr(value, 12, 2);
            }
            else
            {
                if (GridMnge.Columns[e.ColumnIndex].Name == "CKEY") return;

                string section = GridMnge["SECTION", e.RowIndex].Value.ToString();
                string keyPrefix = AlneNix.TextExtensions.Substr(GridMnge["STRVAL", e.RowIndex].Value.ToString(), 0, 5);
                if (section == "LOGINFO")
                {
                    return;
                }
                string decrypted;
                if (keyPrefix == AlneNix.LicenseManager.AngouKey)
                {
                    decrypted = AlneNix.LicenseManager.ToDecrypt(e.Value.ToString(), true, false);
                }
                else
                {
                    decrypted = AlneNix.LicenseManager.ToDecrypt(e.Value.ToString(), true, true);
                }

                e.Value = decrypted;
            }
        }

        /// <summary>
        /// Needs a loaded user table with a current row. After two confirmations and the connection
        /// checks, it makes the key and calls DeleteAll(true, true, true) on ServerManager, then
        /// reports. The designer starts this button hidden.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if (!((this.clientTable != null) && (this.clientTable.ExistRecord == true && this.clientTable.CurrentExist() == true)))
            {
                return;
            }
            if (AlneNix.AppGlobals.UL.MsgDlgNL(AlneNix.MessageTranslator.TransMsg(32304) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32305) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32306) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32307), null) == false)
            {
                return;
            }
            if (this.EnsureConnection(false) == false)
            {
                return;
            }
            if (this.OpenConnection() == false)
            {
                this.TabMain.SelectedTab = this.TabCfg;
                return;
            }
            if (AlneNix.LicenseManager.ServerManager == null)
            {
                AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.SettingTool, "");
            }

            AlneNix.LicenseManager.ServerManager.MakeAngouKey(out AlneNix.LicenseManager.AngouKey, false);
            AlneNix.LicenseManager.ServerManager.DeleteAll(true, true, true);
            AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(32308), System.Drawing.SystemIcons.Information, false);
        }

        /// <summary>
        /// Sets the service start type in the registry. Delayed auto writes 2 with the delayed
        /// flag, Auto writes 2 without it, and Manual writes 3. The service must exist and the
        /// connection must open. On success only the chosen menu item stays checked, and a further
        /// note is added when the result is automatic and the delayed flag was set before or is set
        /// now.
        /// </summary>
        private void MenuStartMode_Click(object sender, EventArgs e)
        {
            EditStatus.Text = "";
            if (this.getService(1) == true && this.EnsureConnection(false) == true)
            {
                int startType = 2;
                List<ToolStripMenuItem> startModeItems = new List<ToolStripMenuItem> { MenuToDelayedAuto, MenuToAuto, MenuToManual };
                bool delayedAutoStart = false;
                // For Auto, the old delayed flag is read before the write, so a change from
                // delayed to plain automatic can be noted.
                int previousDelayed = -1;
                if (sender == MenuToDelayedAuto)
                {
                    //Auto(DelayedAutoStart)
                    delayedAutoStart = true;
                }
                else if (sender == MenuToAuto)
                {
                    //Auto
                    previousDelayed = AlneNix.AppGlobals.FF.GetServiceDelayedAutoStartFromReg();
                }
                else if (sender == MenuToManual)
                {
                    //Manual
                    startType = 3;
                }
                // The write's result chooses between the done and failure texts; the menu checks
                // change only on success.
                if (AlneNix.AppGlobals.FF.SetServiceStartTypeToReg(startType, delayedAutoStart) == true)
                {
                    EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32309);
                    if (AlneNix.AppGlobals.FF.GetServiceStartTypeFromReg() == 2)
                    {
                        if (previousDelayed == 1 || AlneNix.AppGlobals.FF.GetServiceDelayedAutoStartFromReg() == 1)
                        {
                            EditStatus.Text += "\r\n" + AlneNix.MessageTranslator.TransMsg(35467);
                        }
                    }

                    // The three menu items behave like radio buttons: the others are unchecked,
                    // then the sender is checked.
                    foreach (var item in startModeItems)
                    {
                        if (sender != item)
                        {
                            item.Checked = false;
                        }
                    }
                    (sender as ToolStripMenuItem).Checked = true;
                }
                else
                {
                    EditStatus.Text = AlneNix.MessageTranslator.TransMsg(32310);
                }
            }
        }

        /// <summary>
        /// Asks the mail route for the current limits using the typed settings, after an optional
        /// confirmation; an empty text skips it. Zero ports fall back to 587 and 143. Replies are
        /// read until "return" is 0 or more, which shows both dates, or until the user declines
        /// another try. Unlike BtnMailTest_Click, 0 counts as a result, there is no pause between
        /// tries, and Iam is blank only around the send.
        /// </summary>
        private void RefreshRemoteLimits(string confirmMessage)
        {
            if (AlneNix.TextExtensions.isNotNull(confirmMessage) && AlneNix.AppGlobals.UL.MsgDlg(confirmMessage) == false)
            {
                return;
            }

            EditSiyouKigen.Text = "";
            EditHoshuKigen.Text = "";

            AlneNix.LicenseCore.MailLicenseMedia.SendPortNum = AlneNix.AppGlobals.UL.ConvI(EditSMTP.Text);
            if (AlneNix.LicenseCore.MailLicenseMedia.SendPortNum == 0)
            {
                AlneNix.LicenseCore.MailLicenseMedia.SendPortNum = 587;
                EditSMTP.Text = AlneNix.AppGlobals.csmtp;
            }

            AlneNix.LicenseCore.MailLicenseMedia.RecePortNum = AlneNix.AppGlobals.UL.ConvI(EditIMAP.Text);
            if (AlneNix.LicenseCore.MailLicenseMedia.RecePortNum == 0)
            {
                AlneNix.LicenseCore.MailLicenseMedia.RecePortNum = 143;
                EditIMAP.Text = AlneNix.AppGlobals.cimap;
            }

            AlneNix.LicenseCore.MailLicenseMedia.LID = EditLID.Text;
            AlneNix.LicenseCore.MailLicenseMedia.NKey = EditNKey.Text;
            AlneNix.LicenseCore.ILicenseMedia media = new AlneNix.LicenseCore.MailLicenseMedia();
            try
            {
                AlneNix.AppGlobals.Iam = "";
                media.SendMail(-2);
                AlneNix.LicenseMailClient.Wait(true);
            }
            finally
            {
                AlneNix.AppGlobals.Iam = AlneNix.AppGlobals.cServiceTool;
            }
            do
            {
                media.ReceiveMail();
                if (media.GetIntFromBoughtList("return") >= 0)
                {
                    EditSiyouKigen.Text = AlneNix.TextExtensions.Substr(media.GetKigen().ToString(), 0, 10);
                    EditHoshuKigen.Text = AlneNix.TextExtensions.Substr(media.GetHosyu().ToString(), 0, 10);
                    break;
                }

                if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(42314) + "\r\n"
                       + AlneNix.MessageTranslator.TransMsg(39492)) == false)
                {
                    break;
                }
            } while (true);
        }

        /// <summary>
        /// Switches BtnHosyuKoushin between its two captions: an empty limit gives the first
        /// caption, any text the second.
        /// </summary>
        private void EditHoshuKigen_TextChanged(object sender, EventArgs e)
        {
            if (AlneNix.TextExtensions.isNull(EditHoshuKigen.Text))
            {
                BtnHosyuKoushin.Text = this.hosyuConfirmText;
            }
            else
            {
                BtnHosyuKoushin.Text = this.hosyuUpdateText;
            }
        }

        /// <summary>
        /// In the first caption mode it reloads the limits in hardware mode, with a message if none
        /// is found, or asks by mail in remote mode. In the second mode, remote asks by mail after
        /// a four-line confirmation. Hardware mode needs a connected key that is not a Yobi key. It
        /// shows a request code built from the random key plus "6", and applies the decoded answer
        /// to both limits through ApplyHosyuDate.
        /// </summary>
        private void BtnHosyuKoushin_Click(object sender, EventArgs e)
        {
            if (BtnHosyuKoushin.Text == this.hosyuConfirmText)
            {
                if (RdoRemote.Checked == false)
                {
                    LoadHKeySettings();
                    if (AlneNix.TextExtensions.isNull(EditHoshuKigen.Text))
                    {
                        AlneNix.AppGlobals.UL.MsgS(AlneNix.MessageTranslator.TransMsg(39658), (System.Drawing.Icon)null, null);
                    }
                }
                else
                {
                    RefreshRemoteLimits("");
                }
                return;
            }
            if (RdoRemote.Checked == true)
            {
                RefreshRemoteLimits(AlneNix.MessageTranslator.TransMsg(39270) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39271) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39659) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39660));
                return;
            }

            AlneNix.LicenseCore.ILicenseMedia media;
            AlneNix.LicenseCore.SentinelKeyMedia sentinelMedia = new AlneNix.LicenseCore.SentinelKeyMedia();
            string randomKey = "";
            if (sentinelMedia.KeyConnect(-2205) == true)
            {
                media = sentinelMedia;
            }
            else
            {
                if (RdoRemote.Checked == false)
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(33930));
                }
                else
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(39474));
                }
                return;
            }
            // A Yobi key is refused here; BtnYobi_Click handles those keys.
            if (media.GetIsYobiKey())
            {
                MsgS(AlneNix.MessageTranslator.TransMsg(33942));
                return;
            }
            if (media.GetRandomKey() == 0)
            {
                media.SetRandomKey(1);
            }
            randomKey = media.GetRandomKey().ToString("d5");
            // Here the request code is a single encryption of the random key plus "6".
            string requestCode = AlneNix.AppGlobals.UL.GetEncryptPswd(randomKey + 6.ToString());
            AlneNix.TResultRc[] results;
            if (AlneNix.AppGlobals.UL.InputQuery(AlneNix.MessageTranslator.TransMsg(33943), AlneNix.MessageTranslator.TransMsg(33921),
                new AlneNix.DialogButton[] { AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Cancel },
                AlneNix.MessageTranslator.TransMsg(33922),
                AlneNix.MessageTranslator.TransMsg(35524) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35525) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35466), "", AlneNix.TIQType.Lbl,
                "\r\n" + AlneNix.MessageTranslator.TransMsg(14211), requestCode, "", AlneNix.TIQType.Lbl,
                "", "\r\n" + AlneNix.MessageTranslator.TransMsg(33923), "", AlneNix.TIQType.Txt,
                out results, null) == AlneNix.DialogButton.Jikkou
            )
            {
                string answer = results[2].ResultStr;
                this.DecodeInputKey(ref answer, out string year, out string month);
                if (answer != randomKey || AlneNix.TextExtensions.isNull(year) || AlneNix.TextExtensions.isNull(month))
                {
                    MsgS(AlneNix.MessageTranslator.TransMsg(33924));
                    return;
                }
                this.ApplyHosyuDate(media, year, month);
            }
        }

        /// <summary>
        /// Stores one limit as both Hosyu and Kigen; "00" with "00" clears both with null. Any
        /// other date must lie after now and no more than five years ahead: the last day of a month
        /// two years ahead passes, while last month fails with a message. SetKigen runs only when
        /// SetHosyu succeeded. On success the random key is reset and the tab reloaded.
        /// </summary>
        private void ApplyHosyuDate(AlneNix.LicenseCore.ILicenseMedia media, string year, string month)
        {
            System.Nullable<DateTime> limit = null;
            if (year == "00" && month == "00")
            {
                limit = default(DateTime?);
            }
            else
            {
                int fullYear = 2010 + System.Convert.ToInt32(year);
                int monthNumber = System.Convert.ToInt32(month);
                int lastDay = System.DateTime.DaysInMonth(fullYear, monthNumber);
                limit = new DateTime(fullYear, monthNumber, lastDay);
                if (limit <= DateTime.Now || limit > DateTime.Now.AddYears(5))
                {
                    this.MsgS(AlneNix.MessageTranslator.TransMsg(33924));
                    return;
                }
            }
            if (media.SetHosyu(limit) && media.SetKigen(limit))
            {
                media.SetRandomKey(0);
                ReloadHKeySettings();
                this.MsgS(AlneNix.MessageTranslator.TransMsg(33948));
            }
            else
            {
                this.MsgS(AlneNix.MessageTranslator.TransMsg(33951));
            }
        }

        /// <summary>
        /// Sets both limits of a Yobi key to the last day of the given month and clears its Yobi
        /// flag, stopping at the first call that fails. A four-character year is used as given;
        /// anything else is added to 2010. The network path passes DateTime's four-digit year
        /// unchanged, while the password path passes a decoded two-digit year such as "05", giving
        /// 2015.
        /// </summary>
        private bool SetYobiKeyLimits(AlneNix.LicenseCore.ILicenseMedia media, string year, string month)
        {
            int fullYear;
            if (year.Length != 4)
            {
                fullYear = 2010 + System.Convert.ToInt32(year);
            }
            else
            {
                fullYear = System.Convert.ToInt32(year);
            }
            int monthNumber = System.Convert.ToInt32(month);
            int lastDay = System.DateTime.DaysInMonth(fullYear, monthNumber);
            DateTime limit = new DateTime(fullYear, monthNumber, lastDay);
            return media.SetKigen(limit) && media.SetHosyu(limit) && media.SetIsYobiKey(false);
        }

        /// <summary>
        /// Splits a nine-character answer. Characters 2 and 7 form the year code and characters 5
        /// and 0 the month code, each decoded by DecryptKigenNum. The remaining characters 1, 3, 4,
        /// 6 and 8 are decrypted into input for comparison with the random key. Example:
        /// "abcdefghi" gives year code "ch", month code "fa" and remainder "bdegi". Any other
        /// length also empties input.
        /// </summary>
        private void DecodeInputKey(ref string input, out string year, out string month)
        {
            year = "";
            month = "";
            if (input.Length != 9)
            {
                input = "";
                return;
            }
            string yearCode = "";
            string monthCode = "";
            yearCode = input[2].ToString() + input[7].ToString();
            monthCode = input[5].ToString() + input[0].ToString();
            string decodedYear = AlneNix.AppGlobals.UL.DecryptKigenNum(AlneNix.AppGlobals.UL.ConvertNumStr(yearCode, true));
            string decodedMonth = AlneNix.AppGlobals.UL.DecryptKigenNum(AlneNix.AppGlobals.UL.ConvertNumStr(monthCode, true));
            // A code that does not decode leaves year and month empty and input unchanged, and the
            // caller then rejects it.
            if (AlneNix.TextExtensions.isNull(decodedYear) || AlneNix.TextExtensions.isNull(decodedMonth))
            {
                return;
            }
            year = decodedYear;
            month = decodedMonth;
            // After Remove(0,1) every later index shifts left, so these four removals drop the
            // original positions 0, 2, 5 and 7.
            input = input.Remove(0, 1);
            input = input.Remove(1, 1);
            input = input.Remove(3, 1);
            input = input.Remove(4, 1);
            input = AlneNix.AppGlobals.UL.GetDecryptPswd(input);
        }

        /// <summary>
        /// Releases a Yobi hardware key, either by password or from network time. It acts only when
        /// the key connects and is a Yobi key; when both of its limits are already set it returns
        /// without a message. The password path repeats the dialog until a valid answer sets the
        /// limits, and Cancel leaves. The network path asks twice, gets the SNTP time, and sets
        /// both limits three months ahead.
        /// </summary>
        private void BtnYobi_Click(object sender, EventArgs e)
        {
            AlneNix.LicenseCore.SentinelKeyMedia media = new AlneNix.LicenseCore.SentinelKeyMedia();
            // && stops early, so GetIsYobiKey is asked only of a key that connected.
            if (media.KeyConnect(-2428) == true && media.GetIsYobiKey())
            {
                if (AlneNix.TextExtensions.isNotNull(media.GetKigen()) && AlneNix.TextExtensions.isNotNull(media.GetHosyu()))
                {
                    return;
                }
                if (RbYobiKaijoOnPW.Checked == true)
                {
                    if (media.GetRandomKey() == 0)
                    {
                        media.SetRandomKey(1);
                    }
                    string randomKey = media.GetRandomKey().ToString("d5");
                    string requestCode = AlneNix.AppGlobals.UL.GetEncryptPswd(randomKey + 0.ToString());
                    bool released = false;
                    // Each round checks the connection again. An empty answer just shows the
                    // dialog again, while a wrong one shows an error first.
                    do
                    {
                        if (this.EnsureConnection(false) == false)
                        {
                            return;
                        }
                        AlneNix.TResultRc[] results;
                        AlneNix.DialogButton pressed = AlneNix.AppGlobals.UL.InputQuery(AlneNix.MessageTranslator.TransMsg(33952), AlneNix.MessageTranslator.TransMsg(33953),
                            new AlneNix.DialogButton[] { AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Cancel },
                            AlneNix.MessageTranslator.TransMsg(33922),
                            AlneNix.MessageTranslator.TransMsg(35524) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35525) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35466), "", AlneNix.TIQType.Lbl,
                            "\r\n" + AlneNix.MessageTranslator.TransMsg(14211), requestCode, "", AlneNix.TIQType.Lbl,
                            "", "\r\n" + AlneNix.MessageTranslator.TransMsg(33954), "", AlneNix.TIQType.Txt,
                            out results, null);
                        string answer = results[2].ResultStr;
                        if (pressed == AlneNix.DialogButton.Cancel)
                        {
                            return;
                        }
                        if (AlneNix.TextExtensions.isNotNull(answer))
                        {
                            string year, month;
                            this.DecodeInputKey(ref answer, out year, out month);
                            if (answer == randomKey && AlneNix.TextExtensions.isNotNull(year) && AlneNix.TextExtensions.isNotNull(month))
                            {
                                released = this.SetYobiKeyLimits(media, year, month);
                            }
                            else
                            {
                                MsgS(AlneNix.MessageTranslator.TransMsg(33955));
                            }
                        }
                    } while (released == false);
                    if (released == true)
                    {
                        media.SetRandomKey(0);
                        MsgS(AlneNix.MessageTranslator.TransMsg(33956));
                    }
                }
                else
                {
                    // Both yes/no dialogs must be accepted before the network time is fetched.
                    if (AlneNix.AppGlobals.UL.MsgDlgNL(AlneNix.MessageTranslator.TransMsg(17514) + "\r\n" + AlneNix.MessageTranslator.TransMsg(17515), null) == false)
                    {
                        return;
                    }
                    if (AlneNix.AppGlobals.UL.MsgDlgNL(AlneNix.MessageTranslator.TransMsg(2728), null) == false)
                    {
                        return;
                    }

                    DateTime? networkTime = AlneNix.AppGlobals.UL.GetSNTPTime();
                    // No time from the SNTP call shows an error and changes nothing on the key.
                    if (AlneNix.TextExtensions.isNull(networkTime))
                    {
                        MsgS(AlneNix.MessageTranslator.TransMsg(33957));
                        return;
                    }
                    // Example: a network month of 11 becomes month 2 of the following year after
                    // AddMonths(3), and the limit is the last day of that month.
                    DateTime limit = ((DateTime)networkTime).AddMonths(3);
                    int limitYear = limit.Year, limitMonth = limit.Month;
                    if (this.SetYobiKeyLimits(media, limitYear.ToString(), limitMonth.ToString()) == true)
                    {
                        media.SetRandomKey(0);
                        MsgS(AlneNix.MessageTranslator.TransMsg(33956));
                    }
                }
            }
            else
            {
                this.MsgS(AlneNix.MessageTranslator.TransMsg(33958));
            }
        }

        /// <summary>
        /// Makes the key-type controls follow RdoRemote: the type label, the other radio button,
        /// and the enabled state of the mail test button and the LID and NKey fields. Remote mode
        /// also resets both port boxes to the default constants. The flag stops nested calls while
        /// the radio buttons are being set.
        /// </summary>
        private void UpdateKeyTypeControls()
        {
            if (updatingKeyType)
            {
                return;
            }
            try
            {
                updatingKeyType = true;
                if (RdoRemote.Checked)
                {
                    LblHKeyType.Text = AlneNix.MessageTranslator.TransMsg(39272);
                    RdoRemote.Checked = true;
                    EditSMTP.Text = AlneNix.AppGlobals.csmtp;
                    EditIMAP.Text = AlneNix.AppGlobals.cimap;
                }
                else
                {
                    LblHKeyType.Text = AlneNix.MessageTranslator.TransMsg(39273);
                    RdoHKey.Checked = true;
                }
                // The mail-related controls are enabled only in remote mode.
                BtnMailTest.Enabled = RdoRemote.Checked;
                EditLID.Enabled = RdoRemote.Checked;
                EditNKey.Enabled = RdoRemote.Checked;
                LblNKey.Enabled = RdoRemote.Checked;
                LblLID.Enabled = RdoRemote.Checked;
            }
            finally
            {
                updatingKeyType = false;
            }
        }

        /// <summary>
        /// Saves only the Mail record after each switch of key type. In hardware mode with LID or
        /// NKey filled, it then offers to clear those boxes. The clearing comes after the save, so
        /// the stored values keep them until the next Mail save.
        /// </summary>
        private void RdoKeyType_Click(object sender, EventArgs e)
        {
            EditHoshuKigen.Text = "";//ハードモードか、リモートモードかの違いによって暫定のキーが出ているので、それは削除しておく
            EditSiyouKigen.Text = "";
            UpdateKeyTypeControls();

            this.SaveHKeySettings(ServiceSettingForm.SaveScope.Mail);
            if (RdoHKey.Checked)
            {
                if (AlneNix.TextExtensions.isNotNull(EditNKey.Text) || AlneNix.TextExtensions.isNotNull(EditLID.Text))
                {
                    if (AlneNix.AppGlobals.UL.MsgDlg(AlneNix.MessageTranslator.TransMsg(39661) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39662) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39663)))
                    {
                        EditNKey.Text = "";
                        EditLID.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Oracle kill-session choice as 1 or 0 to ServiceMemory/OraKillSesson as soon
        /// as it changes. LoadHKeySettings reads it back, with true as the default.
        /// </summary>
        private void CBxOraKillSession_CheckedChanged(object sender, EventArgs e)
        {
            AlneNix.TMngeRc record = new AlneNix.TMngeRc();
            record.UserID = "ALL";
            record.GroupLevel = 333;
            record.Section = "ServiceMemory";
            record.Entry = "OraKillSesson";
            record.CKey = "NONE";
            // sender is the checkbox itself, as wired in InitializeComponent.
            if (((System.Windows.Forms.CheckBox)sender).Checked == true)
            {
                record.IntVal = 1;
            }
            else
            {
                record.IntVal = 0;
            }
            this.manageLib.WriteMngRc(record, AlneNix.AppGlobals.AttribType.sys);
        }

        /// <summary>
        /// Seeds an ADMIN user when no ROLES/MYROLENAME row has a TEXTVAL containing Admin. It
        /// inserts a USERS row with the encrypted TextVal, a ROLES row naming it Admin, and a
        /// GROUPS row placing it in ALL, all through RoleConnection. BtnCreateTable_Click calls it
        /// right after Mnge is rebuilt.
        /// </summary>
        private void EnsureAdminUser()
        {
            var roleTable = new AlneNix.MngeData2(RoleConnection);
            if (roleTable.GetSQL("select * from " + AlneNix.AppGlobals.MngeTbl + " where SECTION=" + RoleConnection.MojiIns("ROLES")
                + " and ENTRY=" + RoleConnection.MojiIns("MYROLENAME") + " and TEXTVAL like " + RoleConnection.MojiIns("%Admin%"), false, null) == false)
            {
                roleTable.AddRow(true);
                roleTable.UserID = "ALL";
                roleTable.Entry = "ADMIN";
                roleTable.StrVal = "ADMIN";
                roleTable.TextVal = "ADMIN";
                var userRecord = new AlneNix.TMngeRc();
                userRecord.UserID = "ALL";
                userRecord.Section = "USERS".ToUpper();
                userRecord.Entry = roleTable.Entry;
                userRecord.CKey = "NONE";
                // The USERS row stores the encrypted form of roleTable.TextVal, which is "ADMIN"
                // here; StrVal and IntVal are copied unchanged.
                userRecord.TextVal = AlneNix.StringUtility.EncryptString(roleTable.TextVal, "PASSWORD_KEY_PLACEHOLDER");
                userRecord.StrVal = roleTable.StrVal;
                userRecord.IntVal = roleTable.IntVal;
                var roleRecord = new AlneNix.TMngeRc();
                roleRecord.UserID = roleTable.Entry;
                roleRecord.GroupLevel = 99;
                roleRecord.Section = "ROLES".ToUpper();
                roleRecord.Entry = "MYROLENAME";
                roleRecord.CKey = "NONE";
                roleRecord.TextVal = "Admin";
                var groupRecord = new AlneNix.TMngeRc();
                groupRecord.UserID = "ADMIN";
                groupRecord.GroupLevel = 99;
                groupRecord.Section = "GROUPS";
                groupRecord.Entry = "MYGROUPID";
                groupRecord.CKey = "NONE";
                groupRecord.TextVal = "ALL";
                roleTable.Insert(userRecord); roleTable.Insert(roleRecord); roleTable.Insert(groupRecord);
            }
        }
    }
}

/*
 * Copies configuration values into application-wide globals and normalizes the month start and end
 * date strings. It also sets transaction isolation on the open database connections and handles
 * the developer shortcut keys and the menu handlers that clear tables or switch the view style.
 * The second half drives recorded automation: a path string naming a control is walked through
 * nested controls, tool strips and menus until the named element is found, and the command is then
 * run on it with ExecuteCommand. Names are compared upper-cased throughout, so callers are
 * expected to pass the name and path segments in upper case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class MainForm6 : DockContent
    {

        /// <summary>
        /// Any exception thrown here is reported through Err.Show, and every assignment after the
        /// failing line is skipped. Statements that other settings depend on must therefore stay
        /// early in the method.
        /// </summary>
        public void TempTNetRead()
        {
            try
            {
                AppGlobals.EditWidth = Config.EditWidth;
                AppGlobals.EditHeight = Config.EditHeight;
                AppGlobals.EditBxLeft = Config.EditBxLeft;
                AppGlobals.UseTaskOnGetObj = Config.UseTaskOnGetObj;
                AppGlobals.MaxLevel = Config.MaxLevel;
                //以下日付補正
                string strY8M2D2;
                // The start date is expected to be exactly nine characters. A shorter value is
                // passed through SetYMD19S, a longer one keeps only its first nine characters, and
                // a value of exactly nine is left unchanged.
                if (Config.ZengetuStartDate.Length != 9)
                {
                    if (Config.ZengetuStartDate.Length < 9)//1～8
                    {
                        Config.ZengetuStartDate = messageService.SetYMD19S(Config.ZengetuStartDate);
                    }
                    else if (Config.ZengetuStartDate.Length > 9)
                    {
                        Config.ZengetuStartDate = TextExtensions.Substr(Config.ZengetuStartDate, 0, 9);
                    }
                }

                Config.ZengetuEndDate = Config.ZengetuEndDate;
                // The end date is only adjusted when it is empty or its length is not nine. An
                // empty end date is derived from the start date, a short one is run through
                // CutYMD8 with "z" appended, and a long one is cut to nine characters.
                if (TextExtensions.isNull(Config.ZengetuEndDate) || Config.ZengetuEndDate.Length != 9)
                {
                    if (TextExtensions.isNull(Config.ZengetuEndDate))
                    {
                        if (TextExtensions.isNotNull(Config.ZengetuStartDate))
                        {
                            strY8M2D2 = Config.ZengetuStartDate;
                            // The day offset passed to CalcYYMMDD is one less than the MaxDay
                            // value for the first six characters of the start date. For example,
                            // if MaxDay returns 31, the offset passed is 30.
                            strY8M2D2 = messageService.CalcYYMMDD(strY8M2D2, messageService.MaxDay(TextExtensions.Substr(strY8M2D2, 0, 6)) - 1, "");
                            Config.ZengetuEndDate = messageService.CutYMD8(strY8M2D2) + "z";
                        }
                    }
                    else if (Config.ZengetuEndDate.Length < 9)
                    {
                        Config.ZengetuEndDate = messageService.CutYMD8(Config.ZengetuEndDate) + "z";
                    }
                    else if (Config.ZengetuEndDate.Length > 9)
                    {
                        Config.ZengetuEndDate = TextExtensions.Substr(Config.ZengetuEndDate, 0, 9);
                    }
                }
                AppGlobals.HeaderWrapMode = Config.HeaderWrapMode;
                // All three tolerance globals come from Config.Gosa. For example, a Gosa of 0.001
                // gives 0.999 for f45GosaMinus, 0.499 for Gosa45Value049 and 0.001 for
                // Gosa45Value001.
                AppGlobals.f45GosaMinus = (Decimal)1.0 - Config.Gosa;
                AppGlobals.Gosa45Value049 = (Decimal)0.5 - Config.Gosa;
                AppGlobals.Gosa45Value001 = Config.Gosa;
                AppGlobals.MakeLogFields = Config.MakeLogFields;
                // When MakeDenpByPDate is set, the extra column list begins with a comma so it can
                // be appended directly to an existing select list. Otherwise it is empty, so
                // appending it changes nothing.
                if (Config.MakeDenpByPDate)
                {
                    AppGlobals.nnHyoujiItemDataSelectKoku = ",DKAKU,KOUKI,KOUKI2,TANIKOUKI";
                }
                else
                {
                    AppGlobals.nnHyoujiItemDataSelectKoku = "";
                }
                // With DispDateShift on, each of the three date length globals is one character
                // longer (9, 7 and 5) than with it off (8, 6 and 4).
                if (Config.DispDateShift)
                {
                    AppGlobals.YMD19len = 9;
                    AppGlobals.YMDlen = 7;
                    AppGlobals.MDlen = 5;
                }
                else
                {
                    AppGlobals.YMD19len = 8;
                    AppGlobals.YMDlen = 6;
                    AppGlobals.MDlen = 4;
                }
                AppGlobals.LockMaxRetryCount = Config.LockMaxRetryCount;
                // Second-based lock timeouts are converted to milliseconds and rounded up, not
                // truncated. For example, 1.2345 seconds gives 1234.5 and becomes 1235 ms, and
                // 0.0001 seconds still becomes 1 ms rather than 0.
                AppGlobals.LockQueryLockTimeoutFirstMSec = (int)Math.Ceiling(Config.LockQueryLockTimeoutFirstSec * 1000);
                AppGlobals.LockQueryLockTimeoutWaitMSec = (int)Math.Ceiling(Config.LockQueryLockTimeoutWaitSec * 1000);
                AppGlobals.LockLocalWaitMSec = (int)Math.Ceiling(Config.LockLocalWaitSec * 1000);
                AppGlobals.KeySearch = Config.KeySearch;

                // Isolation levels are only set when AppStartup.Teigi.Change.IsCreated is true. A
                // failure to set snapshot isolation is reported through ShowHelpMessage, with the
                // database name as its argument.
                if (AppStartup.Teigi.Change.IsCreated)
                {
                    Action<string> abort = ShowHelpMessage;
                    // For Oracle, the four connections get ReadCommitted. For other database
                    // types, each connection is asked in turn to enable snapshot isolation on its
                    // own database name.
                    if (database.DBType == TDBType.OracleType)//暫定
                    {
                        database.IsolationLvl = IsolationLevel.ReadCommitted;
                        boardStore.IsolationLvl = IsolationLevel.ReadCommitted;
                        AppStartup.ReportDb.IsolationLvl = IsolationLevel.ReadCommitted;
                        AppStartup.GeneralDb.IsolationLvl = IsolationLevel.ReadCommitted;
                    }
                    else
                    {
                        if (!database.SetSnapshotIsolationLevel(database.OOPdce.Database))
                        {
                            abort(database.OOPdce.Database);
                        }
                        if (!boardStore.SetSnapshotIsolationLevel(boardStore.OOPdce.Database))
                        {
                            abort(boardStore.OOPdce.Database);
                        }
                        if (!AppStartup.ReportDb.SetSnapshotIsolationLevel(AppStartup.ReportDb.OOPdce.Database))
                        {
                            abort(AppStartup.ReportDb.OOPdce.Database);
                        }
                        if (!AppStartup.GeneralDb.SetSnapshotIsolationLevel(AppStartup.GeneralDb.OOPdce.Database))
                        {
                            abort(AppStartup.GeneralDb.OOPdce.Database);
                        }
                    }
                    // An optional FMRP database is handled only when its name is configured. A
                    // temporary InventoryCalculator connects under the "FMRP" key and then enables
                    // snapshot isolation on that name. A failed connect shows a message but does
                    // not skip the snapshot call.
                    if (TextExtensions.isNotNull(Config.DatabaseFMRP))
                    {
                        InventoryCalculator fmrpDb = new InventoryCalculator("tmp");
                        if (!fmrpDb.ConnectDB("FMRP", ""))
                        {
                            messageService.MsgBox(MessageTranslator.TransMsg(35596), null);
                        }
                        if (!fmrpDb.SetSnapshotIsolationLevel(Config.DatabaseFMRP))
                        {
                            abort(Config.DatabaseFMRP);
                        }
                    }
                    // The same sequence as for FMRP is run for the optional Fuku database, using
                    // the "Fuku" connection key and its own message number.
                    if (TextExtensions.isNotNull(Config.DatabaseFuku))
                    {
                        InventoryCalculator fukuDb = new InventoryCalculator("tmp");
                        if (!fukuDb.ConnectDB("Fuku", ""))
                        {
                            messageService.MsgBox(MessageTranslator.TransMsg(35597), null);
                        }
                        if (!fukuDb.SetSnapshotIsolationLevel(Config.DatabaseFuku))
                        {
                            abort(Config.DatabaseFuku);
                        }
                    }
                }
                AppGlobals.cDefBumo = Config.DefaultBumo;
                AppGlobals.cProjBumo = Config.DefProjBumo;
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(28982), ex, 0);
            }
        }
        /// <summary>
        /// e.Handled is set to true at the end for every key. The only exception is the Ctrl+Alt+K
        /// path, which returns early when the confirmation is declined.
        /// </summary>
        public void TxMenu_KeyDown(object sender,KeyEventArgs e)
        {
            // Ctrl+Alt+D is always checked, whatever the mode. It asks for input and toggles
            // HostPanel only when the typed text equals the literal compared below. When the panel
            // becomes visible, it is moved into the currently selected tab.
            if (e.Control && e.Alt && e.KeyCode == Keys.D)
            {
                string strPass = "";
                messageService.InputQuery("", "", ref strPass);
                if (strPass == "t")
                {
                    HostPanel.Visible = !HostPanel.Visible;
                    if (HostPanel.Visible)
                    {
                        HostPanel.Parent = tabC.SelectedTab;
                    }
                }
            }
            // The remaining Ctrl+Alt shortcuts work only in develop mode, while a macro is being
            // written, or while an automatic task is running.
            if (Config.DevelopMode || AppGlobals.WriteingMacro || AppGlobals.AutoTask.On)
            {
                if (e.Control && e.Alt)
                {
                    if (e.KeyCode == Keys.C)
                    {
                        // TextReadForm.Instance is created on demand, so the key can be forwarded
                        // to it even if that form was never opened.
                        if (TextReadForm.Instance == null)
                        {
                            formManager.FormCreate(TextReadForm.formType, null, Commands.fcETxtRead, false);
                        }
                        TextReadForm.Instance.ETxtRead_KeyDown(sender, e);
                    }
                    else if (e.KeyCode == Keys.R)
                    {
                        formManager._WriteMacro("/ShortCutKey", "Control;Alt;R", false);
                        // Ctrl+Alt+R first records the shortcut into the macro and then shows the
                        // text-read form. It forwards the key, clicks the form's title button and
                        // finally calls ClearMailServer(false).
                        OwnerForm = formManager.FormShow(TextReadForm.formType, sender, "", Commands.fcETxtRead, MainForm2.Instance);
                        TextReadForm.Instance.ETxtRead_KeyDown(sender, e);
                        formManager.Click(TextReadForm.Instance.BtnTitle, true);
                        ClearMailServer(false);
                    }
                    else if (e.KeyCode == Keys.P)
                    {
                        MrpPlanner planner = new MrpPlanner();
                        planner.Seik0Clear(this);
                        if (AppStartup.Opt.SCM)
                        {
                            ClearMailServer(false);
                        }
                    }
                    else if (e.KeyCode == Keys.K)
                    {
                        // Ctrl+Alt+K asks for confirmation first. It then records the shortcut,
                        // loads every row of the slip table and passes them to Kousin with the "P"
                        // argument.
                        if (!messageService.MsgDlg(MessageTranslator.TransMsg(34311), null))
                        {
                            return;
                        }
                        formManager._WriteMacro("/ShortCutKey", "Control;Alt;K", false);
                        SlipProcessor processor = new SlipProcessor(Config);
                        SlipTable bt = new SlipTable();
                        bt.GetSQL("select * from " + AppStartup.SlipTbl);
                        processor.Kousin(bt, "P", null);
                    }
                }
            }
            e.Handled = true;
        }

        private void SetNoTransForDebug(object sender, EventArgs e)
        {
            AppGlobals.NoTransForDebug = Config.NoTransForDebug;
        }

        /// <summary>
        /// Runs only after the double confirmation succeeds. It deletes every row of the contents
        /// table and then calls EnableEditMode.
        /// </summary>
        private void ClearContTable(object sender, EventArgs e)
        {
            if (messageService.MsgDbl(MessageTranslator.TransMsg(28983), null))
            {
                // These nine settings are read before the delete and assigned back afterwards, so
                // their current values carry across the wipe of the contents table.
                int iViewStyle = Config.ViewStyle;
                bool bNoTransForDebug = Config.NoTransForDebug;
                bool bDevelopMode = Config.DevelopMode;
                double dFontSizeSys = Config.FontSizeSys;
                double dFontSizeData = Config.FontSizeData;
                string sReadFolder = Config.ReadFolder;
                bool bErrExitOnPool = Config.ErrExitOnPool;
                bool bLockTestMode = Config.LockTestMode;
                bool bDownBtnAll = Config.DownBtnAll;
                boardStore.ExeSQL("delete from " + AppStartup.ContTbl);
                Config.ViewStyle = iViewStyle;
                Config.NoTransForDebug = bNoTransForDebug;
                Config.DevelopMode = bDevelopMode;
                Config.FontSizeSys = dFontSizeSys;
                Config.FontSizeData = dFontSizeData;
                Config.ReadFolder = sReadFolder;
                Config.ErrExitOnPool = bErrExitOnPool;
                Config.LockTestMode = bLockTestMode;
                Config.DownBtnAll = bDownBtnAll;
                EnableEditMode(sender, e);
            }
        }

        private void ClearManageTable(object sender, EventArgs e)
        {
            // Shows a three-button dialog built from several translated lines. Cancel does
            // nothing, No deletes only the rows whose GROUPLEVEL is 123 or 321, and any other
            // answer deletes every row of the management table.
            DialogButton Result = messageService.MsgDlg3(MessageTranslator.TransMsg(28984) + "\r\n" + MessageTranslator.TransMsg(28985) + "\r\n" + MessageTranslator.TransMsg(28986) + "\r\n" + MessageTranslator.TransMsg(28987) + "\r\n" + MessageTranslator.TransMsg(19261), null);
            if (Result != DialogButton.Cancel)
            {
                string sWhere = "";
                if (Result == DialogButton.No)
                {
                    sWhere = " where GROUPLEVEL=123 or GROUPLEVEL=321";
                }
                AppStartup.ReportDb.ExeSQL("delete from " + AppStartup.MngeTbl + sWhere);
            }
        }

        private void ClearJournalTable(object sender, EventArgs e)
        {
            // Deletes every row of the journal table, but only after the double confirmation.
            if (messageService.MsgDbl(MessageTranslator.TransMsg(28988), null))
            {
                AppStartup.ReportDb.ExeSQL("delete from " + AppStartup.JrnlTbl);
            }
        }

        private void ShowTelephone(object sender, EventArgs e)
        {
            messageService.MsgT(AppGlobals.cTel, null, SystemIcons.Information, null);
        }

        /// <summary>
        /// After confirmation, a click on FilterMenu selects view style 0 and any other sender
        /// selects view style 1. Both menu check marks are then synced before Saikidou is called
        /// with the current user ID.
        /// </summary>
        private void SwitchViewStyle(object sender, EventArgs e)
        {
            if (messageService.MsgDlg(MessageTranslator.TransMsg(28989) + "\r\n" + MessageTranslator.TransMsg(28990), null))
            {
                if (sender == FilterMenu)
                {
                    Config.ViewStyle = 0;
                }
                else
                {
                    Config.ViewStyle = 1;
                }
                FilterMenu.Checked = (Config.ViewStyle == 0);
                ExportMenu.Checked = (Config.ViewStyle == 1);
                formManager.Saikidou("/Saikidou=" + AppGlobals.MyUserID + ",");
            }
        }

        private void ShowLogView(object sender, EventArgs e)
        {
            formManager.FormShow(LogViewForm.ViewType, sender, "", Commands.fcXLogVw, MainForm2.Instance);
        }

        private void ToggleErrExitOnPool(object sender, EventArgs e)
        {
            // The global is taken from the BottomPanel check state, not from Config.
            AppGlobals.ErrExitOnPool = BottomPanel.Checked;
        }

        private void ReservedHook()
        {
        }
        /************************* 以下自動実行 *******************************/

        private void SelectGridRows(EnhancedGrid grid, string rowSpec)
        {
            // rowSpec lists row groups separated by "|", and each group holds "column:value" pairs
            // joined by "&". For example, "CODE:A1&NO:3|CODE:B2" makes two Locate calls: one with
            // columns "CODE,NO" and values A1 and 3, and one with column "CODE" and value B2.
            string sVM, sVM2;
            string sWhere = "";
            List<object> val = new List<object>();
            List<int> arrays = new List<int>();
            // Multi-select is switched on only when a "|" is present, meaning more than one row is
            // wanted. This method never switches it off.
            if (TextExtensions.Pos(rowSpec, "|", false) > 0)
            {
                grid.MultiSelect = true;
            }
            sVM = messageService.CutStr("|", ref rowSpec, false);
            // sVM2 keeps the whole group text, because sVM is consumed while the pairs are parsed.
            // The error message can then show the group that failed to match.
            sVM2 = sVM;
            while (TextExtensions.isNotNull(sVM))
            {
                sWhere = "";
                val.Clear();
                do
                {
                    // Column names are joined with a leading comma on each one, and the first
                    // comma is removed after the loop.
                    sWhere = sWhere + "," + messageService.CutStr(":", ref sVM, false);//対象列 
                    val.Add(messageService.CutStr("&", ref sVM, false));//比較値 
                } while (TextExtensions.isNotNull(sVM));
                sWhere = TextExtensions.RemoveStart(sWhere, 1); //最初のカンマを消す
                // Locate moves the current row. For that reason, matched row indexes are collected
                // first and selected together at the end, instead of being selected inside the
                // loop.
                if (grid.Locate(sWhere, val.ToArray()))
                {
                    arrays.Add(grid.CurrentRow.Index);
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42379) + "\r\n" + MessageTranslator.TransMsg(42380) + sVM2);
                }
                sVM = messageService.CutStr("|", ref rowSpec, false);
                sVM2 = sVM;
            }
            foreach (int rowIndex in arrays)
            {
                grid.Rows[rowIndex].Selected = true;
            }
        }

        /// <summary>
        /// This is a recursive search for the control given by name. path is a dot-separated chain
        /// of container names, and found records whether the first path segment has already
        /// matched, which lets deeper levels match by name alone. Returns true once something has
        /// been handled.
        /// </summary>
        private bool FindInControl(Form form, Control control, bool found, string path, string name, string command, string value)
        {
            // A DLG command handles no control. It only stores the value as the button for the
            // automatic task to press.
            if (command == "DLG")
            {
                AppGlobals.AutoTask.Btn = value;
                return true;
            }
            if (control.Name.ToUpper() == name)
            {
                ExecuteCommand(form, control, command, value);
                return true;
            }
            string sTag = path, sVM;
            // For TAB, the tab control is shown and the page whose Text exactly equals the value
            // is selected. If no page matches, the search continues below.
            if (command == "TAB" && control is TabControl)
            {
                FocusedControl = control;
                control.Show();
                for (int i = 0; i < ((TabControl)control).TabPages.Count; i++)
                {
                    if (((TabControl)control).TabPages[i].Text == value)
                    {
                        ((TabControl)control).SelectedTab = ((TabControl)control).TabPages[i];
                        return true;
                    }
                }
            }
            // sVM takes the first path segment and sTag keeps the rest. The rest becomes the new
            // path once a child matching the first segment is found.
            sVM = messageService.CutStr(".", ref sTag, false);
            // Popup menu commands go to the tree-menu search when the path is MENUTREE and to the
            // form's context menu otherwise. This branch returns false whatever those searches
            // return.
            if (TextExtensions.In(command, new string[] { "TPUM" }))
            {
                if (path == "MENUTREE")
                {
                    FindInTreeMenu(form, path, name, command, value);
                }
                else
                {
                    FindInContextMenu(form, path, name, command, value);
                }
            }
            else if (TextExtensions.In(command, new string[] { "(SG" }))
            {
                SearchForm fm = null;
                // The open forms are scanned from last to first, and each name match overwrites
                // fm. As a result, the match with the lowest index in Application.OpenForms is
                // used. The matched form is cast to SearchForm.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form openForm = Application.OpenForms[i];
                    if (openForm.Name.ToUpper() == value.ToUpper())
                    {
                        fm = (SearchForm)openForm;
                    }
                }
                if (fm == null)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42355) + "\r\n" + MessageTranslator.TransMsg(42356) + value);
                    return true;
                }
                // The nested commands for the search form are cut from the shared remaining-task
                // text AutoTask.Nokori, up to the cTekiyou marker followed by ")," . This consumes
                // that text for later steps.
                string sWk = messageService.CutStr(AppGlobals.cTekiyou + ")," , ref AppGlobals.AutoTask.Nokori, false);
                do
                {
                    // A SELECTROWS=(...) entry has its parentheses stripped and is handed to
                    // SelectGridRows. It ends the command loop, so any commands after it in sWk
                    // are not run.
                    if (sWk.ToUpper().StartsWith("SELECTROWS"))
                    {
                        string sRows = messageService.CutStr("=" , ref sWk, false);
                        sRows = messageService.CutStr(ref sWk);
                        if (sRows.StartsWith("(") && sRows.EndsWith(")"))
                        {
                            sRows = TextExtensions.RemoveStart(sRows, 1);
                            sRows = TextExtensions.RemoveLast(sRows, 1);
                            SelectGridRows((EnhancedGrid)fm.MainDh.Grid, sRows);
                            autoLog.AddAutoLog(MessageTranslator.TransMsg(42408) + sRows);
                            break;
                        }
                        else
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(42381));
                            return true;
                        }
                    }
                    // Each other entry is split into path, name, command and value and searched
                    // for inside the search form. The button BtnTekiyou01 is clicked after the
                    // loop.
                    string sCmd = messageService.CutStr(ref sWk);
                    ParseCommand(sCmd, out path, out name, out command, out value);
                    FindInControl(fm, fm, false, path, name, command, value);
                } while (TextExtensions.isNotNull(sWk));
                formManager.Click(fm.BtnTekiyou01, true);

            }
            else
            {
                foreach (Control child in control.Controls)
                {
                    // Once an ancestor has matched the first path segment, a direct child whose
                    // name equals the target is run immediately.
                    if (found && name == child.Name.ToUpper())
                    {
                        ExecuteCommand(form, child, command, value);
                        return true;
                    }
                    if (child is ToolStrip)
                    {
                        if (FindInToolStrip(form, (ToolStrip)child, path, name, command, value))
                        {
                            return true;
                        }
                    }
                    // A child matching the current segment switches path to the remainder and sets
                    // found. Both changes stay in effect for the later siblings of that child.
                    if (sVM == child.Name.ToUpper())
                    {
                        path = sTag;
                        found = true;
                    }
                    // The search descends into a child only when the child matches the segment or
                    // when no segment has matched yet. This stops the search from wandering into
                    // unrelated branches after the path has been picked up.
                    if (sVM == child.Name.ToUpper() || !found)
                    {
                        if (FindInControl(form, child, found, path, name, command, value))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The first path segment must equal the strip's own name, otherwise the strip is skipped.
        /// After that, its items are checked, along with one level of items inside any
        /// MacroDropDownButton.
        /// </summary>
        private bool FindInToolStrip(Form form, ToolStrip strip, string path, string name, string command, string value)
        {
            string sPre;
            if (strip.Name.ToUpper() == name)
            {
                ExecuteCommand(form, strip, command, value);
                return true;
            }
            sPre = messageService.CutStr(".", ref path, false);
            if (sPre != strip.Name.ToUpper())
            {
                return false;
            }
            foreach (ToolStripItem item in strip.Items)
            {
                if (item.Name.ToUpper() == name)
                {
                    ExecuteCommand(form, item, command, value);
                    return true;
                }
                if (item is MacroDropDownButton)
                {
                    foreach (ToolStripItem subItem in ((MacroDropDownButton)item).DropDown.Items)
                    {
                        if (subItem.Name.ToUpper() == name)
                        {
                            ExecuteCommand(form, subItem, command, value);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Items directly under the menu item are matched by name only when no path remains.
        /// Otherwise the first segment must first match an item, and path then narrows to the
        /// remainder for the recursion.
        /// </summary>
        private bool FindInMenuItem(Form form, MacroMenuItem menuItem, bool found, string path, string name, string command, string value)
        {
            string sPre;
            if (menuItem.Name.ToUpper() == name)
            {
                ExecuteCommand(form, menuItem, command, value);
                return true;
            }
            string sWk = path;
            sPre = messageService.CutStr(".", ref sWk, false);
            // foreach casts every drop-down entry to MacroMenuItem, so each entry here must be of
            // that type.
            foreach (MacroMenuItem item in menuItem.DropDownItems)
            {
                if (TextExtensions.isNull(path) && item.Name.ToUpper() == name)
                {
                    ExecuteCommand(form, item, command, value);
                    return true;
                }
                if (sPre == item.Name.ToUpper())
                {
                    path = sWk;
                    found = true;
                }
                if (sPre == item.Name.ToUpper() || !found)
                {
                    if (FindInMenuItem(form, item, found, path, name, command, value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The form's ContextMenuStrip is used, so it must be set. The first path segment is
        /// discarded, the next one is matched against the top-level items, and once it matches,
        /// bPre stays true for the remaining items.
        /// </summary>
        private bool FindInContextMenu(Form form, string path, string name, string command, string value)
        {
            ContextMenuStrip menu = form.ContextMenuStrip;
            if (menu.Name.ToUpper() == name)
            {
                ExecuteCommand(form, menu, command, value);
                return true;
            }
            messageService.CutStr(".", ref path, false);
            string sPre, sWk = path;
            sPre = messageService.CutStr(".", ref sWk, false);
            bool bPre = false;
            foreach (MacroMenuItem item in menu.Items)
            {
                if (sPre == item.Name.ToUpper())
                {
                    path = sWk;
                    bPre = true;
                }
                if (FindInMenuItem(form, item, bPre, path, name, command, value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// path is not used here. Each child item's own recursion is given the parent item's name
        /// as its path, and recursion happens only while found is false.
        /// </summary>
        private bool FindInDropDown(Form form, MacroMenuItem menuItem, bool found, string path, string name, string command, string value)
        {
            if (menuItem.Name.ToUpper() == name)
            {
                ExecuteCommand(form, menuItem, command, value);
                return true;
            }
            foreach (MacroMenuItem item in menuItem.DropDownItems)
            {
                if (item.Name.ToUpper() == name)
                {
                    ExecuteCommand(form, item, command, value);
                    return true;
                }
                if (!found)
                {
                    if (FindInMenuItem(form, item, found, menuItem.Name, name, command, value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The tree menu is taken from whichever of the three forms is currently the active
        /// instance. Any other form returns false without searching.
        /// </summary>
        private bool FindInTreeMenu(Form form, string path, string name, string command, string value)
        {
            ContextMenuStrip menu;
            if (form == AllocationTreeForm.Instance)
            {
                menu = ((AllocationTreeForm)form).MenuTree;
            }
            else if (form == ProjectEditForm.Instance)
            {
                menu = ((ProjectEditForm)form).MenuTree;
            }
            else if (form == PartsStructureForm.Current)
            {
                menu = ((PartsStructureForm)form).MenuTree;
            }
            else
            {
                return false;
            }
            if (menu.Name.ToUpper() == name)
            {
                ExecuteCommand(form, menu, command, value);
                return true;
            }
            bool bPre = false;
            foreach (MacroMenuItem item in menu.Items)
            {
                // The top-level flag is set when the target name itself equals a top item's name,
                // not a path segment. From then on, deeper recursion in FindInDropDown is turned
                // off for that item and every later one.
                if (name == item.Name.ToUpper())
                {
                    bPre = true;
                }
                if (FindInDropDown(form, item, bPre, path, name, command, value))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

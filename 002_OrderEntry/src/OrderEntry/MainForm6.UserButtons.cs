/*
 * Handles the main menu form's user buttons and lifecycle: running button commands, loading and
 * saving button layouts, switching between arrangement and normal mode, closing, and a periodic
 * timer. While isInitializing is false, button clicks run commands. While it is true, buttons can
 * be dragged, and EnableEditMode later persists the arrangement. ExecuteButtonCommand reads a
 * button's string Tag and either runs a script file or starts a process with placeholders filled
 * in. Button positions, the abort text and the dock state are stored through boardStore under
 * cThisName or the abort-message keys. TimerMenu_Tick, HandleShutDown and EditShutDownMessage all
 * read or write that abort record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Diagnostics;
using AlneNix;
using System.Linq;
using System.Data;
using System.Runtime.Remoting;


using OrderEntry;




namespace OrderEntry
{
    public partial class MainForm6
    {
        #region OnClick



        //フォームの Click      

        private void ExecuteButtonCommand(object sender, EventArgs e)
        {
            string scriptTag = "";
            if (isInitializing == false)
            {
                // The clicked button's caption is logged only outside arrangement mode, before its
                // Tag is looked at.
                if (sender is Button)
                    AppStartup.Log.Write(0, MessageTranslator.TransMsg(28959), ((Button)sender).Text, "", true);
            }
            // A Tag that contains /SCRIPT= in any letter case switches to script mode: the rest of
            // the Tag is a file path, and the method returns without starting a process.
            if (isInitializing == false && sender is Button && TextExtensions.isNotNull(((Button)sender).Tag))
            {
                scriptTag = (string)((Button)sender).Tag;
                if (scriptTag.ToUpper().Contains("/SCRIPT="))
                {
                    scriptTag = scriptTag.Trim();
                    // The 8 matches the length of "/SCRIPT=", which is cut from the front of the
                    // trimmed Tag, leaving the script path.
                    messageService.CutStr(8, ref scriptTag);
                    AppGlobals.script = scriptTag;
                    // The file is read with the encoding named by Config.AutoExecChar. This read
                    // is outside the try below, so a missing file raises to the caller instead of
                    // showing the launch-failure message.
                    Encoding encoding = messageService.GetEncodingFromName(Config.AutoExecChar);
                    string[] scriptLines = File.ReadAllLines(AppGlobals.script, encoding);
                    StartAuotTaskShori(sender, e, scriptLines);
                    return;
                }
            }
            // Process start goes through LaunchHelper.Instance.StartProcess, called with the
            // program and the argument string.
            Action<string, string> launcher = LaunchHelper.Instance.StartProcess;
            string program, arguments, command;
            program = "";
            arguments = "";
            command = "";
            try
            {
                // Commands run only in normal mode, for a Button whose Tag is a non-empty string.
                if (isInitializing == false && sender is Button && ((Button)sender).Tag != null)
                {
                    if (TextExtensions.isNotNull(((Button)sender).Tag))
                    {
                        command = (string)((Button)sender).Tag;
                        command = command.Trim();
                        
                        // A leading double quote marks a quoted program path, which allows spaces.
                        // The first cut drops everything up to the opening quote; the second cut
                        // takes the path up to the closing quote, and quotes are added back around
                        // it.
                        if (command.StartsWith("\""))
                        {
                            messageService.CutStr("\"", ref command, false);
                            program = messageService.AddDoubleQuotation(messageService.CutStr("\"", ref command, false));
                        }
                        else
                        {
                            // Without quotes, the program is the text before the first space, and
                            // whatever CutStr leaves in command becomes the argument string.
                            program = messageService.CutStr(" ", ref command, false);
                        }
                                    
                        
                        arguments = command;
                        // Placeholders are replaced case-sensitively, and every occurrence is
                        // replaced. For example, with MyUserID "u01", the arguments -u $USERID$
                        // become -u u01. A placeholder written in lower case stays as it is.
                        if (arguments.Contains("$USERID$"))
                            arguments = arguments.Replace("$USERID$", AppGlobals.MyUserID);
                        if (arguments.Contains("$GROUPCODE$"))
                            arguments = arguments.Replace("$GROUPCODE$", AppGlobals.MyGroupID);
                        if (arguments.Contains("$EXEPATH$"))
                            arguments = arguments.Replace("$EXEPATH$", branch);
                        if (arguments.Contains("$WORKFOLDER$"))
                            arguments = arguments.Replace("$WORKFOLDER$", System.Environment.CurrentDirectory);
                        
                        if (arguments.Contains("$TODAY$"))
                            arguments = arguments.Replace("$TODAY$", AppGlobals.Today19S);
                        if (arguments.Contains("$DATABASE$"))
                            arguments = arguments.Replace("$DATABASE$", AppStartup.Config.DataConn.Database);
                        if (arguments.Contains("$SERVER$"))
                            arguments = arguments.Replace("$SERVER$", AppStartup.Config.DataConn.Server);
                        if (arguments.Contains("$SCHEMA$"))
                            arguments = arguments.Replace("$SCHEMA$", AppStartup.Config.DataConn.Schema);
                        if (arguments.Contains("$DBUSER$"))
                            arguments = arguments.Replace("$DBUSER$", AppStartup.Config.DataConn.User);
                        
                        // Runs inside the try, so a failure during parsing or launching ends in
                        // the message below instead of an unhandled exception.
                        launcher.Invoke(program, arguments);
                    }
                }
            }
            catch (Exception)
            {
                // The error text joins program and arguments with no separator between them.
                messageService.MsgS(MessageTranslator.TransMsg(38003) + "\r\n" + MessageTranslator.TransMsg(37939) + program + arguments);
            }

        }

        /// <summary>
        ///  初期化実行
        /// </summary>
        /// <remarks></remarks>

        private void LoadUserButtons()
        {
            // With the network not ready, no stored buttons are loaded and the tabs keep only
            // their designed controls.
            if (AppStartup.Network.IsReady == false)
            {
                return;
            }
            ContData data = new ContData();
            // Takes rows stored for everyone ("ALL"), for the user's group and for the user, under
            // this form's upper-case section name, where ENTRY starts with USERBUTTON and INTVAL
            // is 0. Rows are sorted by ENTRY, so buttons are added in entry-name order.
            if (data.GetSQL("select ENTRY,STRVAL,TEXTVAL from " + AppStartup.ContTbl
                + " where USERID in(" + database.QuoteValue("ALL") + ","
                + database.QuoteValue(AppGlobals.MyGroupID) + ","
                + database.QuoteValue(AppGlobals.MyUserID) 
                + ") and SECTION=" + database.QuoteValue(cThisName.ToUpper())
                + " and ENTRY like " + database.QuoteValue("USERBUTTON%") 
                + " and INTVAL=0 order by ENTRY") == false)
            {
                return;
            }
            // A do-while fits because GetSQL returning true leaves the first row current; Next
            // moves on until no rows are left.
            do
            {
                string entry = data.Entry;
                this.AddMenuButton(entry, data.StrVal, data.TextVal);
            } while (data.Next());
                    
        }




        private void CloseButtonClicked(object sender, EventArgs e)
        {
            BtnClose1_Click(sender, e);
        }

        #endregion

        private void SaveButtonLayout(TabPage page, int mode)
        {
            // When ButtonBarPanel.userbtnchanged is set, nothing is written.
            if (ButtonBarPanel.userbtnchanged == true) { return; }
            string bounds, kind;
            foreach (Control control in page.Controls)
            {
                if (control is MacroButton2)
                {
                    bounds = formManager.GetPositionString(control);
                    // Buttons whose name contains USERBUTTON are saved with kind POS, and all
                    // others with kind NONE. Buttons added by AddUserButton get names starting
                    // with "MY", so they are saved as NONE unless their name also contains
                    // USERBUTTON.
                    if (messageService.Pos("USERBUTTON", control.Name) < 0)
                        kind = "NONE";
                    else
                        kind = "POS";
                    // One private record per MacroButton2, keyed by the control's name under this
                    // form, holding its caption, the mode passed in (EnableEditMode passes 2) and
                    // its position string.
                    boardStore.WriteCnt(AppGlobals.MyUserID, cThisName, control.Name, 
                        kind, control.Text, 
                        mode, 0, bounds, AppGlobals.AttribType.prv);
                }
            }
        }

        private void ConfirmAndClose(object sender, FormClosingEventArgs e)
        {
            try
            {
                // BeginF and EndF bracket the whole closing check; the finally block makes sure
                // EndF runs on every early return.
                SharedState.ErrF.BeginF();
                // Each check below can stop the close by setting e.Cancel and returning. The order
                // matters, because later steps (closing other forms, rolling back) must not run
                // once an earlier check has refused.
                if (SharedState.Vocabulary.CheckShuuchuuReading(MessageTranslator.TransMsg(39212)) == true)
                {
                    e.Cancel = true;
                    return;
                }
                // A transaction that is still open while the counter panel is visible blocks
                // closing, and the message names the active transaction.
                if (database.InTrans() == true && formManager.CheckCounterVisible())
                {
                    messageService.MsgS(MessageTranslator.TransMsg(31152) + "\r\n" + MessageTranslator.TransMsg(33120) + database._ActTransName + "\r\n\r\n" + MessageTranslator.TransMsg(42937));
                    e.Cancel = true;
                    return;
                }
                if (SharedState.Vocabulary.MentFormClosing(sender, e) == false)
                {
                    e.Cancel = true;
                    return;
                }
                // All other forms must close first. If any refuses, the main form stays open.
                if (SharedState.Vocabulary.CloseAllFormEx(this, true, false, false) == false)
                {
                    e.Cancel = true;
                    return;
                }

                // Unlike the check above, this case does not cancel: the unfinished transaction is
                // rolled back by name, and closing goes on.
                if (database.InTrans() == true
                    && formManager.CheckPnlTransPnlIkkatuVisible() == false)
                {//アンカーフォーム間のトランザクションが終了していないとき
                    messageService.MsgS(MessageTranslator.TransMsg(42994) + "\r\n" + MessageTranslator.TransMsg(37997)
                        + " = " + database._ActTransName + "\r\n\r\n" + MessageTranslator.TransMsg(42995));
                    ((SqlBuilder)database).RBTrans(database._ActTransName);//強制ロールバック
                }

                // Without the network, the license logout and server-timer cleanup below are
                // skipped.
                if (AppStartup.Network.IsReady == false)
                {
                    return;
                }


                // Closing while in arrangement mode runs EnableEditMode first, so the current
                // button arrangement is saved before logout.
                if (isInitializing == true)
                {
                    EnableEditMode(sender, e);
                }
                // Writes the current row count of the head table to the license client before
                // logging out.
                LicenseManager.ClientManager.WriteHeadCount(database.GetInt("select count(*) from " + AppStartup.HeadTbl));
                LicenseManager.ClientManager.LogOut();

                // Only an instance whose server timer is running stops it and clears the server's
                // entries.
                if (LicenseManager.ServerManager.TimerServer.Enabled == true)
                {
                    LicenseManager.ServerManager.StopTimer();
                    LicenseManager.ServerManager.DeleteAll(true, false, true);
                }
            }
            finally
            {
                SharedState.ErrF.EndF();
            }

        }

        #region OnClosed

        private void SaveFormState(object sender, FormClosedEventArgs e)
        {
            // When a script was run, a public Application/Status record is written back with kind
            // NONE for this user.
            if (TextExtensions.isNotNull(AppGlobals.script))
            {
                boardStore.WriteCnt(AppGlobals.MyUserID, "Application", "Status", "NONE", "", 0, 0, "", AppGlobals.AttribType.pub);
            }
            switch (AppGlobals.ViewStyle)
            {
                case AppGlobals.TViewStyle.DockStyle:
                    // Any dock state other than right, top, bottom or document, such as a floating
                    // window, is stored as DockLeft.
                    string dockState = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft.ToString();
                    if (VisibleState == WeifenLuo.WinFormsUI.Docking.DockState.DockRight)
                        dockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRight.ToString();
                    else if (VisibleState == WeifenLuo.WinFormsUI.Docking.DockState.DockTop)
                        dockState = WeifenLuo.WinFormsUI.Docking.DockState.DockTop.ToString();
                    else if (VisibleState == WeifenLuo.WinFormsUI.Docking.DockState.DockBottom)
                        dockState = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom.ToString();
                    else if (VisibleState == WeifenLuo.WinFormsUI.Docking.DockState.Document)
                        dockState = WeifenLuo.WinFormsUI.Docking.DockState.Document.ToString();
                    // The dock position is stored in a public TXMENU/FORMPOSMDI record with kind
                    // "LOCAL". Other view styles store nothing here.
                    boardStore.WriteCnt(AppGlobals.MyUserID, "TXMENU", "FORMPOSMDI", "Local".ToUpper(), "",
                        0, 0, dockState, AppGlobals.AttribType.pub);
                    break;
            }
            // The application exits only after the status and dock records are written.
            Launcher.ExitApplication();
        }
        #endregion



        private void BeginDragButton(object sender, MouseEventArgs e)
        {
            // Dragging starts only in arrangement mode. ActionButton remembers which button the
            // mouse went down on.
            if (isInitializing == false) return;
            formManager.MoveStart((Control)sender, e);
            ActionButton = (Button)sender;
        }

        private void DragButton(object sender, MouseEventArgs e)
        {
            try
            {
                // Movement is passed to formManager only in arrangement mode. Any exception during
                // the move is shown instead of being raised.
                if (isInitializing == false) return;
                if (sender is Button)
                    formManager.MoveObj((Button)sender, e, false);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show("", ex, 0);
            }
        }

        private void ToggleHeaderView(object sender, EventArgs e)
        {
            // Acts as a toggle. When EdtDate's height equals PendingCount, the header expands to a
            // detailed multi-line view; any other height collapses it back to the single status
            // line.
            if (EdtDate.Height == PendingCount)
            {
                EdtDate.Dock = DockStyle.Fill;
                lblTitle.Visible = false;
                lblVer.Visible = false;
                LblKyousei.SendToBack();
                EdtDate.ScrollBars = ScrollBars.Both;
                EdtDate.TextAlign = HorizontalAlignment.Left;

                string connectionText;
                // The connection lines depend on the database type: SQL Server shows the database;
                // Oracle shows server and schema; ODP shows server, database and schema; any other
                // type shows a fixed message.
                if (database.DBConnType == TDBConnType.MSSQLType)
                {
                    connectionText = MessageTranslator.TransMsg(28969) + AppStartup.Config.DataConn.Database;
                } else if (database.DBConnType == TDBConnType.OracleType)
                {
                    connectionText = MessageTranslator.TransMsg(35028) + AppStartup.Config.DataConn.Server + "\r\n"
                        + MessageTranslator.TransMsg(40228) + AppStartup.Config.DataConn.Schema;
                }else if (database.DBConnType == TDBConnType.OracleODPType)
                {
                    connectionText = MessageTranslator.TransMsg(42287) + AppStartup.Config.DataConn.Server + "\r\n"
                        + MessageTranslator.TransMsg(42289) + AppStartup.Config.DataConn.Database + "\r\n"
                        + MessageTranslator.TransMsg(40228) + AppStartup.Config.DataConn.Schema;
                }
                else
                { connectionText = MessageTranslator.TransMsg(35031);}
                // A different label is used when AppGlobals.NotNandokukaStr is not empty.
                string dateLabel = MessageTranslator.TransMsg(42216);
                if(TextExtensions.isNotNull(AppGlobals.NotNandokukaStr))
                    dateLabel = MessageTranslator.TransMsg(42217);

                // The detail text starts with branch and fixed literals, followed by StatusText
                // and the DefDate setting. The license, user and server lines are each added
                // through AddCrlfBefore.
                EdtDate.Text = MessageTranslator.TransMsg(28964) + branch + "\r\n"
                    + MessageTranslator.TransMsg(28965) + "2024/03/11\r\n"
                    + dateLabel 
                    + " = 【" + messageService.ShowDateFormatSura(messageService.NumOnly("2024-04-15"))+"】\r\n"
                    + MessageTranslator.TransMsg(28967) + StatusText + "\r\n"
                    + MessageTranslator.TransMsg(28968) + messageService.ConvS(Config.DefDate, false) + "\r\n"
                    + connectionText
                    + messageService.AddCrlfBefore(LicenseManager.ClientManager.SystemStr)
                    + messageService.AddCrlfBefore(LicenseManager.ClientManager.UserStr)
                    + messageService.AddCrlfBefore(MessageTranslator.TransMsg(36125) + AppGlobals.MyUserName)
                    + messageService.AddCrlfBefore(ServerStr);
                // Expanding triples the panel height and collapsing divides it by 3 in integer
                // arithmetic. So 100 becomes 300 and then 100 again, but a height changed to 301
                // in between would collapse to 100.
                pnlHeader.Height = pnlHeader.Height * 3;
            }
            else
            {
                EdtDate.Dock = DockStyle.Bottom;
                lblTitle.Visible = true;
                lblVer.Visible = true;
                EdtDate.ScrollBars = ScrollBars.None;
                EdtDate.TextAlign = HorizontalAlignment.Center;

                // Restores the status line cached by SetHeaderDate.
                EdtDate.Text = StatusText;
                pnlHeader.Height = pnlHeader.Height / 3;
                // The label was sent to the back while expanded, so it is placed and raised again
                // here.
                LblKyouseiSet(Config.ViewStyle, LblKyousei.Visible);
            }
        }

        private void EnableNormalMode(object sender, EventArgs e)
        {
            // Entering arrangement mode restyles the buttons on all three tabs.
            Action<TabPage> styleTab = new Action<TabPage>(this.StyleTabButtons);
            styleTab(tabMy);
            styleTab(tabMain);
            styleTab(tabEnv);
            ItemContextMenu.Enabled = true;
            ToolsMenu.Enabled = true;
            ViewMenu.Enabled = false;
            ListMenu.Enabled = true;
            // The tree gets TreeContextMenu and the tree tab is selected, so functions can be
            // added as buttons with AddUserButton.
            NavTree.ContextMenuStrip = TreeContextMenu;
            tabC.SelectedTab = tabTrVw;
            // From here on, BeginDragButton and DragButton act, and ExecuteButtonCommand no longer
            // runs commands.
            isInitializing = true;

        }
        private void EnableEditMode(object sender, EventArgs e)
        {
            // ResetTabColors collects names into resetter.taggedNames while it restores each tab's
            // colors.
            ColorResetter resetter = new ColorResetter();
            resetter.owner = this;
            resetter.taggedNames = "";
            Action<TabPage> resetTab = new Action<TabPage>(resetter.ResetTabColors);
            // The buttons on tabMy are sorted before the colors are reset and the layout is saved.
            formManager.SortMenuBtn(tabMy, 0, true);
            resetTab.Invoke(tabMy);
            resetTab.Invoke(tabMain);
            resetTab.Invoke(tabEnv);
            // Drops the first character of the collected names before they are written. When
            // nothing was collected, an empty string is passed.
            string buttonNames = (resetter.taggedNames != "" ? TextExtensions.Substr(resetter.taggedNames, 1) : "");
            Commands.MyBtnWrite(buttonNames);
            ItemContextMenu.Enabled = false;
            ToolsMenu.Enabled = false;
            ViewMenu.Enabled = true;
            ListMenu.Enabled = false;
            NavTree.ContextMenuStrip = TxMenuFrm;
            // The positions are saved with mode 2, and only after sorting, so the stored layout
            // matches what is shown.
            this.SaveButtonLayout(tabMy, 2);
            // Leaving arrangement mode lets clicks run button commands again.
            isInitializing = false;
        }


        private void ConfirmRestart(object sender, EventArgs e)
        {
            // A restart is refused while AllocationLine reports pending data. Otherwise the user
            // must confirm before the form restarts with the current user ID.
            if (AllocationLine.ExistsMentData())
            {
                messageService.MsgS(MessageTranslator.TransMsg(46960));
            }else  if (messageService.MsgDlg(MessageTranslator.TransMsg(28970)))
            {
                // Only the user ID travels in the restart argument; with the password left empty the
                // restarted instance takes the user's stored password to sign the same user in.
                formManager.Saikidou("/Saikidou=" + AppGlobals.MyUserID
                + ",");
            }
        }

        private void ResizeButtons(object sender, EventArgs e)
        {
            int buttonWidth = 0;
            TabPage page = tabC.SelectedTab;
            // In arrangement mode the width comes from the form, less 20. Otherwise it comes from
            // the selected page, less 4. For example, a 200-pixel page with LeftPosMenuBtn 8 gives
            // 200 - 16 - 4 = 180.
            if (isInitializing)
            {
                buttonWidth = this.Width - (formManager.LeftPosMenuBtn * 2) - 20;
            }
            else
            {
                buttonWidth = page.Width - (formManager.LeftPosMenuBtn * 2) - 4;
            }

            foreach (Control control in page.Controls)
            {
                // A MenuButton also has its child label resized to the new width.
                if (control is MenuButton)
                {
                    MenuButton menuButton = (MenuButton)control;

                    menuButton.Width = buttonWidth;
                    menuButton.SetSizeChildLabel(buttonWidth);
                }
                if (control is Button)
                {
                    ((Button)control).Width = buttonWidth;
                }
                // Labels on the page take the button width and a fixed height of 70.
                if (control is Label)
                {
                    Label label = (Label)control;
                    label.Width = buttonWidth;
                    label.Height = 70;
                }
            }
            // The width is kept in Config.ButtonWidth, and AddUserButton uses it to size new
            // buttons.
            Config.ButtonWidth = buttonWidth;
            LblKyouseiSet(Config.ViewStyle, LblKyousei.Visible);
        }

        private void ResizeAndAddEditBoard(object sender, EventArgs e)
        {
            // After resizing, EditBoard is added to the selected tab, which moves it from
            // whichever tab held it before.
            ResizeButtons(sender, e);
            tabC.SelectedTab.Controls.Add(EditBoard);

        }

        public void SetHeaderDate(string HeaderDate)
        {
            EdtDate.Text = HeaderDate;
            // Places the caret at the start, so no text is left selected.
            EdtDate.Select(0, 0);
            // Caches the shown text so that ToggleHeaderView can restore it when collapsing.
            StatusText = EdtDate.Text;
        }
        private void HandleShutDown(object sender, EventArgs e)
        {
            // Both shutdown flags are set before any close path is taken.
            AppGlobals.NowShutDown = true;
            AppGlobals.NowForceShutDown = true;

            // The abort text is stored for every user under the TNet kind by EditShutDownMessage.
            string abortText = boardStore.GetTxt(funcHaveStore.AbortMsg.ParentFnc.Name, funcHaveStore.AbortMsg.Name,
                            "TNet", "", AppGlobals.AttribType.sys);
            // No abort text means the idle timeout triggered this, so the app either closes or
            // restarts depending on DordaVoClose.
            if (TextExtensions.isNull(abortText))
            {   //自動シャットダウン
                AppStartup.Log.Write(1, Config.ShutDownTime.ToString() + MessageTranslator.TransMsg(37691), true);
                if (AppStartup.Network.DordaVoClose)
                {
                    BtnClose1_Click(sender, e);
                }else
                {
                    formManager.Saikidou("/ShutDown=" + AppGlobals.MyUserID);

                }
            }else
            {
                
                // The log entry starts with the record's string value, which EditShutDownMessage
                // fills with the name of the user who set it. The abort text comes after it.
                AppStartup.Log.Write(1, boardStore.GetStr(
                    funcHaveStore.AbortMsg.ParentFnc.Name, funcHaveStore.AbortMsg.Name,
                    "TNet", "", AppGlobals.AttribType.sys) + MessageTranslator.TransMsg(37692) + "\r\n"
                    + MessageTranslator.TransMsg(37693)
                    + "\r\n\r\n" + abortText, true);
                BtnClose1_Click(sender, e);

            }
        }

        /// <summary>
        /// Sets the forced-shutdown flag and closes through SystemClose, without the abort-text
        /// checks in HandleShutDown.
        /// </summary>
        private void ForceShutDown(object sender, EventArgs e)
        {
            AppGlobals.NowForceShutDown = true;
            SharedState.Vocabulary.SystemClose();
        }



        ///<summary>
        ///時刻による切断とか
        ///</summary>
        ///<remarks></remarks>
        ///
        public void TimerMenu_Tick(object sender, EventArgs e)
        {
            try
            { 
                // A non-empty license exit text triggers a forced close. The message is shown only
                // when the text has more than whitespace, and with a double login the close timer
                // for that case is also started.
                if(TextExtensions.isNotNull(AppGlobals.ApplicationExitFromLicense))
                {
                    if (TextExtensions.isNotNull(AppGlobals.ApplicationExitFromLicense.Trim()))
                    {
                        if (AppGlobals.IsDblLogIn)
                            TmDblLogInClose.Enabled = true;
                        AppStartup.Ui.MsgS(AppGlobals.ApplicationExitFromLicense);
                     }
                    AppGlobals.NowForceShutDown = true;
                    SharedState.Vocabulary.SystemClose();

                }

                // Date rollover: the clock is shifted by AppGlobals.DefTime plus DefDate whole
                // days, and its yyyyMMdd value is compared as a number with the first eight
                // characters of AppGlobals.Today19S.
                if (Config.AutoSetDate == true)
                {
                    TimeSpan dayOffset = new TimeSpan(messageService.ConvI(Config.DefDate), 0, 0, 0);
                    DateTime targetTime = System.DateTime.Now + AppGlobals.DefTime + dayOffset;
                    decimal targetDay = messageService.ConvD( messageService.FormatDateTime("yyyyMMdd", targetTime));
                    decimal currentDay = messageService.ConvD(TextExtensions.Substr(AppGlobals.Today19S, 0, 8));
                    // Only a later day advances the working date. A shifted clock that lands on an
                    // earlier or equal day leaves it unchanged.
                    if (targetDay > currentDay)
                    {
                        // SetMachineDate decides whether the time comes from the database
                        // (SetDbTime) or from the defaults (SetDefTime) before TodaySet refreshes
                        // the date.
                        if (Config.SetMachineDate == true)
                            boardStore.SetDbTime(false);
                        else
                            boardStore.SetDefTime();
                        database.TodaySet("");
                        // The float style shows the new date in the header box; other styles put
                        // it in the form caption.
                        if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.FloatStyle)
                            SetHeaderDate(messageService.ShowDateFormatSura(AppGlobals.Today19S));
                        else
                        Instance.Text = "  " + AppStartup.Ui.ShowDateFormatSura(AppGlobals.Today19S);
                    }
                }


                // The board is refreshed only when TanaStartDate is set and EditBoard does not
                // have focus, so text being typed there is not overwritten.
                if (TextExtensions.isNotNull(Config.TanaStartDate) && !EditBoard.Focused)
                {
                    //まず棚送り文字列つける
                    string shelfText = boardStore.GetTxt(this.Name, "BoardTana"
                        , "NONE", "", AppGlobals.AttribType.pub);
                    // The BoardTana text is added to EditBoard.Tag only while the Tag does not
                    // already contain it, so repeated ticks do not stack copies.
                    if (TextExtensions.isNull(EditBoard.Tag)
                        || !(EditBoard.Tag.ToString().Contains(shelfText)))
                    {
                        EditBoard.Tag = EditBoard.Tag + shelfText + "\r\n\r\n";
                    }
                    // The shown text is the cached Tag prefix followed by the current public Board
                    // text, and it is shown in red.
                    EditBoard.Text = EditBoard.Tag + boardStore.GetTxt(this.Name, "Board"
                        , "NONE", "", AppGlobals.AttribType.pub);
                    EditBoard.ForeColor = Color.Red;
                    EditBoard.Visible = true;
                }


                // Message polling runs every TimerIntervalSCM minutes, counted from LastRefresh. A
                // value of 0 turns it off.
                if (AppStartup.Opt.SCM && Config.TimerIntervalSCM > 0)
                {
                    if ((System.DateTime.Now - LastRefresh).TotalMinutes >= Config.TimerIntervalSCM)
                    {
                        LastRefresh = System.DateTime.Now;
                        // The received label is shown when host or terminal data is waiting and
                        // the matching message form is not open. This block only shows the label
                        // and never hides it.
                        if (TextExtensions.isNotNull(Config.MsgSendFromAdr_Host)
                            && HostWindow.ReceiveDt_Static()
                             && formManager.Appeared(HostWindow.Instance) == false)//メッセージ送信画面が開かれていないとき
                        {

                                lblReceived.Visible = true;
                        }
                        if (TextExtensions.isNotNull(Config.MsgSendFromAdr_Trml)
                            && TerminalForm.ReceiveDt_Static()
                            && formManager.Appeared(TerminalForm.Frm) == false)//メッセージ送信画面が開かれていないとき
                        {

                                lblReceived.Visible = true;
                        }
                    }

               
                }

                // Users who hold ReadWrite2 rights for fcNoShutDown skip both the abort dialog and
                // the idle shutdown below.
                if (AppStartup.Sessions.MyKengen(Commands.fcNoShutDown) == TKengen.ReadWrite2)
                    return;



                // The abort text is read again on every tick, so clearing it with
                // MenuStopOtherStop_Click stops the prompt on later ticks.
                string abortText = boardStore.GetTxt(funcHaveStore.AbortMsg.ParentFnc.Name, funcHaveStore.AbortMsg.Name,
                    "TNet", "", AppGlobals.AttribType.sys);
                // The abort dialog is not shown while InputQueryForm is open or while the counter
                // panel is visible.
                if (InputQueryForm.Showed == false
                    && TextExtensions.isNotNull(abortText)
                    && formManager.CheckCounterVisible() == false)
                {//強制中断
                    // autoCloseTimer runs while the dialog is open. OK closes the form; declining
                    // turns the timer off and the session goes on.
                    autoCloseTimer.Enabled = true;
                    string abortTitle = boardStore.GetStr(
                            funcHaveStore.AbortMsg.ParentFnc.Name, funcHaveStore.AbortMsg.Name,
                            "TNet", "", AppGlobals.AttribType.sys);

                    if (messageService.MsgDlg(abortTitle + MessageTranslator.TransMsg(36676) + "\r\n"
                            + MessageTranslator.TransMsg(36677) + "\r\n"
                            + MessageTranslator.TransMsg(36678) + "\r\n" //ソフト終了いたします。Okで終了。
                            + "\r\n" + (abortText) + "\r\n\r\n" + MessageTranslator.TransMsg(36679)) //このままソフトを続行できます。
                        )
                       BtnClose1_Click(sender, e);

                    else
                        autoCloseTimer.Enabled = false;
                }

                // Idle time is measured from AppGlobals.LastOpeTime. With ShutDownTime 30, a last
                // action 31 minutes ago brings up the prompt, and ShutDownTime 0 turns it off.
                TimeSpan idleTime = DateTime.Now - AppGlobals.LastOpeTime;
                if (InputQueryForm.Showed == false && Config.ShutDownTime > 0 &&
                    idleTime.TotalMinutes
                    >= Config.ShutDownTime
                    && formManager.CheckCounterVisible() == false)
                {
                    autoCloseTimer.Enabled = true;
                    if (
                    messageService.MsgDlg(MessageTranslator.TransMsg(36680) + "\r\n" //自動シャットダウンまでの時刻となりました。
                        + MessageTranslator.TransMsg(36681) + "\r\n"
                        + MessageTranslator.TransMsg(28972) //入力を継続するには OKをクリック。
                        )
                        )
                    {
                        // Confirming counts as activity, so the next prompt comes only after
                        // another full idle period. If not confirmed, autoCloseTimer stays
                        // enabled.
                        AppGlobals.LastOpeTime = System.DateTime.Now;//日時を再更新。
                        autoCloseTimer.Enabled = false;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception in the tick is logged with its message and stack trace and is not
                // raised again, so later ticks still run.
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(39626) + "\r\n" + "ErrMessage="+ exp.Message + "\r\n Trace=" + exp.StackTrace, true);
            }
        }

        private void EditShutDownMessage(object sender, EventArgs e)
        {
            // The current abort text, if any, is used as the starting value for editing.
            string abortText = boardStore.GetTxt(funcHaveStore.AbortMsg.ParentFnc.Name, funcHaveStore.AbortMsg.Name,
                "TNet", "", AppGlobals.AttribType.sys);
            bool written = false;
            if (messageService.InputMemo(MessageTranslator.TransMsg(36682) //強制シャットダウン文字列
                , MessageTranslator.TransMsg(36683) //強制シャットダウンする文字列を入力して下さい。
                , ref abortText, null, true))
            {
                // An empty entry is rejected with a message, and nothing is written.
                if (TextExtensions.isNull(abortText))
                {
                    messageService.MsgS(MessageTranslator.TransMsg(36684));//入力がありません。
                    return;
                }
                // Stored for user "ALL" at system scope, so every client's TimerMenu_Tick finds
                // it. The string value holds the name of the user who set it.
                written = boardStore.WriteCnt("ALL", funcHaveStore.AbortMsg.ParentFnc.Name, funcHaveStore.AbortMsg.Name, "TNet", AppGlobals.MyUserName, 0, 0, abortText, AppGlobals.AttribType.sys);

                // The forced-stop label is shown only when the write reports success.
                LblKyouseiSet(Config.ViewStyle, written);
            }
        }
        public void MenuStopOtherStop_Click(object sender, EventArgs e)
        {
            // Success means at least one matching abort record was deleted. Zero rows gives the
            // failure message.
            if (boardStore.ExeSQL("delete from " + AppStartup.ContTbl
                + boardStore.MakeSetWhere("ALL", funcHaveStore.AbortMsg.ParentFnc.Name,
                    funcHaveStore.AbortMsg.Name, "TNet", AppGlobals.AttribType.sys, true)) > 0)
            {
                messageService.MsgS(MessageTranslator.TransMsg(36685)); //強制中断を解除しました。
            }
            else
                messageService.MsgS(MessageTranslator.TransMsg(36686));//強制中断を解除できませんでした。
            // The label is hidden whether or not the delete found a row.
            LblKyouseiSet(Config.ViewStyle, false);//強制中断Visible


        }

        // 来たとき、Lbl.Visibleした後、呼ぶ
        //KyouseichuLabelが出てるかでていないかチェックする。
        //強制復帰前に、呼ぶ
        public void LblKyouseiSet(int FrmStyle, bool Kyouseichu)
        {
            // Hiding needs no placement, so only the visible case goes on.
            LblKyousei.Visible = Kyouseichu;
            if (Kyouseichu == false)
                return;


            // In style 0 the label moves onto MainForm2.Instance at its top-left, 25 high and 2
            // pixels wider than this form.
            if (FrmStyle == 0)
            {
                MainForm2.Instance.Controls.Add(LblKyousei);
                LblKyousei.Location = new Point(0, 0);
                LblKyousei.Height = 25;
                LblKyousei.Width = this.Width + 2;
                Instance.LblKyousei.Padding = new Padding(0, 5, 0, 5);
                Instance.LblKyousei.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            }
            // Raised in every visible case, so that other controls do not cover it.
            LblKyousei.BringToFront();

        }

        private void AddUserButton(object sender, EventArgs e)
        {
            // A tree node must be selected first. The function to add comes from that node's Tag.
            if (NavTree.SelectedNode == null)
            {
                messageService.MsgS(MessageTranslator.TransMsg(28973) //登録するボタンを
                    + "\r\n" + MessageTranslator.TransMsg(28974));//左側のツリーからクリックして下さい。

                return;
            }
            //登録する
            TreeNode node = NavTree.SelectedNode;
            FuncItem selectedItem = (FuncItem)node.Tag;
            // Nodes with children are menus and are refused, except the node whose Tag is
            // Commands.fcMTogo.
            if (node.GetNodeCount(false) > 0
                && (!TextExtensions.isNotNull(node.Tag) || (FuncItem)node.Tag != Commands.fcMTogo))
            {
                MessageBox.Show(MessageTranslator.TransMsg(28975), //メニューフォームは登録
                    MessageTranslator.TransMsg(28976),//確認メッセージ
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
                   MessageBoxOptions.DefaultDesktopOnly);
                return;
            }
            if (node.Tag != null)
            {
                FuncItem item = (FuncItem)node.Tag;

                // Refuses a function that already has a MacroButton2 on tabMy. The Tags are
                // compared with ==, so each FuncItem can appear at most once there.
                foreach (Control control in this.tabMy.Controls)
                {
                    if (control is MacroButton2)
                    {
                        MacroButton2 existing = (MacroButton2)control;
                        if (existing.Tag is FuncItem)
                        {
                            FuncItem existingItem = (FuncItem)existing.Tag;
                            if (item == existingItem)
                            {
                                MessageBox.Show(MessageTranslator.TransMsg(28977), //既に登録されているボタンです。
                                                MessageTranslator.TransMsg(28976),//確認メッセージ
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
                                               MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }
                        }
                    }




                }
                MacroButton2 newButton = new MacroButton2();

                newButton.Padding = new System.Windows.Forms.Padding(AppGlobals.TButtonPadLeft, 0, 0, 0);
                newButton.TextAlign = ContentAlignment.MiddleLeft;
                newButton.AutoSize = false;
                newButton.Size = new Size(Config.ButtonWidth, Config.ButtonHeight);
                newButton.Tag = node.Tag;
                // The name is "MY" plus item.Name from its third character. Because it lacks
                // USERBUTTON, SaveButtonLayout stores it with kind NONE.
                newButton.Name = "MY" + TextExtensions.Substr(item.Name, 2);

                newButton.Text = item.Text;
                tabMy.Controls.Add(newButton);
                newButton.BackColor = SystemColors.ButtonFace;
                newButton.ForeColor = SystemColors.ControlText;
                // New buttons run btn_Click, take part in dragging and use the item context menu
                // that offers delete and color.
                newButton.Click += new EventHandler(this.btn_Click);
                newButton.MouseDown += new MouseEventHandler(this.BeginDragButton);
                newButton.MouseMove += new MouseEventHandler(this.DragButton);
                newButton.ContextMenuStrip = ItemContextStrip;
                // Re-sorting and renumbering TabIndex keep keyboard order in line with the new
                // vertical layout.
                formManager.SortMenuBtn(tabMy, 40, false);
                this.ReorderButtonTabIndex(tabMy);
                // The first button added switches to tabMy and focuses it without a message. Later
                // additions only confirm with a message.
                if (isFirstLoad == true)
                {
                    tabC.SelectedTab = tabMy;
                    newButton.Focus();
                    isFirstLoad = false;
                }
                else
                {
                    messageService.MsgS(MessageTranslator.TransMsg(28978)); //登録しました。
                }
            }
        }
        private void RestoreFocus(object sender, EventArgs e)
        {
            //点線の処理
            if (TextExtensions.isNotNull(MainForm2.Instance))
            {
                // This runs only while MainForm2.Instance exists; the form then handles losing
                // focus and focus moves to that form's dock panel.
                this.OnLostFocus(null);
                MainForm2.Instance.dockPanel1.Focus();
            }
        }
        /// <summary>
        /// Assigns TabIndex from top to bottom through an insertion sort on Location.Y; X is
        /// ignored.
        /// </summary>
        private void ReorderButtonTabIndex(TabPage page)
        {
            List<MacroButton2> ordered = new List<MacroButton2>();
            bool inserted = false;
            for (int index = 0; index < page.Controls.Count; index++)
            {
                if (page.Controls[index] is MacroButton2)
                {
                    MacroButton2 button = (MacroButton2)page.Controls[index];
                    if (ordered.Count > 0)
                    {
                        for (int i = 0; i < ordered.Count; i++)
                        {
                            // Equal Y values are inserted before the existing entry. Y values
                            // scanned as 40, 0, 40 end as [0, second 40, first 40].
                            if ((button.Location.Y < ordered[i].Location.Y)
                                || (button.Location.Y == ordered[i].Location.Y))
                            {
                                ordered.Insert(i, button);
                                inserted = true;
                                break;
                            }
                        }
                        if (inserted == false)
                            ordered.Add(button);
                        // The flag is reset for each button, so a button that found no place is
                        // appended at the end.
                        inserted = false;
                    }
                    else
                    { ordered.Add(button); }
                }
            }
            // TabIndex values run 0, 1, 2, … in sorted order. Controls that are not MacroButton2
            // keep their own indexes.
            for (int i = 0; i < ordered.Count; i++)
            {
                ordered[i].TabIndex = i;
            }
            ordered.Clear();

        }
        private void ResetButton(System.Windows.Forms.Button button)
        {
        }

        private void DeleteUserButton(object sender, EventArgs e)
        {
            // The button is the control the context menu was opened on.
            MacroButton2 button = (MacroButton2)(((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl);

            // Buttons with a string Tag hold command lines of the kind run by
            // ExecuteButtonCommand. They are not deleted here; the message points the user to the
            // user-button setting instead.
            if (button.Tag is string)
            {
                messageService.MsgS(messageService.MakeSetteiMsg(MessageTranslator.TransMsg(28979), Commands.envUserButton.Text) + MessageTranslator.TransMsg(28980));
                return;
            }
            // The private stored record is deleted before the control is removed from tabMy.
            boardStore.DelCnt(cThisName, button.Name, AppGlobals.AttribType.prv);
            tabMy.Controls.Remove(button);

        }

        private void ChooseButtonColor(object sender, EventArgs e)
        {
            MacroButton2 button = (MacroButton2)(((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl);
            colorDialog.AllowFullOpen = true;
            colorDialog.AnyColor = true;
            // Only the shown color changes when OK is pressed. Nothing is written to the store
            // here.
            if (DialogResult.OK == colorDialog.ShowDialog())
            {
                System.Drawing.Color chosenColor = colorDialog.Color;
                button.BackColor = colorDialog.Color;
            }
        }




        /// <summary>
        /// Sets the button back to the system ButtonFace color if it has any other color.
        /// </summary>
        private void ResetButtonColor(object sender, EventArgs e)
        {
            MacroButton2 button = (MacroButton2)(((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl);
            if (button.BackColor != SystemColors.ButtonFace)
            {
                button.BackColor = SystemColors.ButtonFace;
            }
        }



        private void TreeNodeDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeNode node = ((TreeView)sender).SelectedNode;
            // Only leaf nodes act on a double-click, so double-clicking a menu node only expands
            // or collapses it.
            if (node != null && node.GetNodeCount(false) <= 0)
            {
                if (node.Text == MessageTranslator.TransMsg(28958))
                {
                    BtnClose1_Click(sender, e);
                }
                else
                {
                    // Other leaves go to btn_Click with the tree as sender. The leaf whose text
                    // matches the close entry closes the form instead.
                    btn_Click(sender, e);
                }
            }
        }
    }
}

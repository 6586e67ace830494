/*
 * Shows rows of the journal table whose KUBU is LOG or ERR in the grid tab, and offers a second
 * tab that loads, searches, saves and prints a plain text file. MakeFilter builds the WHERE text
 * from the kind toggle buttons, the user combo, the date box with its comparison combo, and
 * AppStartup.Log.ProcessNum; every MainDh.GetSiboriData call goes through it. The previous,
 * current and next buttons first check that matching rows exist with GetDefFilter, then
 * MoveToProcess moves ProcessNum and requeries. Each_Load fills the user combo and userEntries
 * side by side, so a combo index can be turned into the stored INPUTUSER key. Splitter positions
 * are read from settings on load and written back on closing, and closing also deletes LOG and ERR
 * rows older than the retention days.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using AlneNix;
using System.Drawing;
using System.IO;
using System.Diagnostics;


namespace OrderEntry
{
    //================================================================
    //共通
    //ログビューワ（複数テーブル対応）
    public class LogViewForm : DataEntryForm
    {
        /// <summary>
        /// Created in the constructor and assigned to the base Lib as well, so both names refer to
        /// the same BasicModel instance.
        /// </summary>
        public BasicModel FrmLib;
        public static LogViewForm Frm;

        // for use expression in 'Form_format.txt'
        public static Type ViewType = typeof(LogViewForm);

        ////////////
        //一覧課目//
        ////////////
        //固定
        public const int OldPOrderCol = 0; // gCol_POrder      '変更前受注番号
        public const int OldEdaCol = 1; // gCol_Eda          '変更前受注枝番
        public const int NewPOrderCol = 2; // gCol_NewPOrder    '変更後受注番号
        public const int NewEdaCol = 3; // gCol_NewEda       '変更後受注枝番
        public const int ResultCol = 4; // gCol_Result       '結果
        public const int FixedRow = 0;

        //変数
        public static int OldCount = 0;
        /// <summary>
        /// Index into EditorFont.DropDownItems of the checked font item. The items are in the order
        /// MS1, MSP1, DataFont, SystemFont, so the default 2 means DataFont. The field is static,
        /// so the value is shared by every instance of this form.
        /// </summary>
        public static int ssEditorFontNum = 2;

        // setting for stored information
        public static AlneNix.SectionTable dSectData = null;

        public static bool KensakuTop = false;
        public static bool KensakuMode = false;
        public static bool BtnSanshouClickBl = false;
        /// <summary>
        /// Last search text from the search dialog. It is static, so it survives reopening the
        /// form. It prefills the next search dialog, and F3 uses it to continue searching.
        /// </summary>
        public static string rtBoxKensakuStr = "";

        /// <summary>
        /// Find options chosen in the last search dialog, reused by F3 so that it searches with the
        /// same whole-word and case settings.
        /// </summary>
        private RichTextBoxFinds rtBoxFinds;
        /// <summary>
        /// Character offset in rtBox where the next printed page starts. BeginPrint resets it and
        /// each PrintPage advances it.
        /// </summary>
        private int checkPrint;
        /// <summary>
        /// Maps each CombUser index to a pair of (ENTRY, STRVAL) from the management table; index 0
        /// is the blank entry. It is null until Each_Load reaches the combo fill.
        /// </summary>
        private Dictionary<int, KeyValuePair<string, string>> userEntries;
        /// <summary>
        /// Stream type for loading and saving the editor file; both paths set it to PlainText
        /// before use.
        /// </summary>
        private RichTextBoxStreamType FType = RichTextBoxStreamType.PlainText;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.TabPage tabpEditor;
        public SingleButtonToolBar BarTextEditor;
        public MacroButton BtnOpen;
        public MacroButton BtnSave;
        public MacroButton BtnKensaku;
        public MacroButton BtnPrint;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public MacroButton BtnLogFile;
        public StatefulToolStrip BarLogTbl;
        public MacroButton BtnRireki;
        public MacroMenuItem EditorFont;
        public MacroMenuItem MS1;
        public MacroMenuItem MSP1;
        public MacroMenuItem DataFont;
        public MacroMenuItem SystemFont;
        public TToolStripComboBox CBoxFileName;
        public MacroButton BtnSanshou;
        public System.Windows.Forms.OpenFileDialog FileDlg;
        public System.Drawing.Printing.PrintDocument rtBoxPDocument;
        public System.Windows.Forms.PrintDialog rtBoxPDialog;
        public System.Windows.Forms.PrintPreviewDialog rtBoxPreviewDialog;
        public PrintableRichTextBox rtBox;
        public MacroButton BtnErr;
        public MacroButton BtnBoth;
        public TTextBox EditBikou;
        public TTextBox EditCont;
        private System.Windows.Forms.Splitter Splitter1;
        private System.Windows.Forms.Panel PnlLogBase;
        private System.Windows.Forms.Panel PnlLogDetail;
        private System.Windows.Forms.Splitter Splitter2;
        private TTextBox EditBunrJ;
        private System.Windows.Forms.Splitter Splitter3;
        private System.Windows.Forms.Panel PnlCont;
        private System.Windows.Forms.Panel PnlBikou;
        private MacroButton BtnMae;
        private MacroButton BtnModoru;
        private MacroButton BtnMoto;
        private TToolStripComboBox CombUser;
        private MacroButton BtnCale;
        private System.Windows.Forms.ToolStripTextBox EditDate;
        private System.Windows.Forms.ToolStripComboBox CmbOpeDate;

        /// <summary>
        /// Turns off the base form's optional panels so that only the tab control is used, builds
        /// the controls, and then installs the BasicModel as Lib.
        /// </summary>
        public LogViewForm() : base() {
            FrmCnt.UseMainMei = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseRenkeiBtn = false;
            FrmCnt.NeedCaleOpen = false;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();

            FrmLib = new BasicModel();
            this.Lib = FrmLib;
        }

        /// <summary>
        /// The whole body is inside one try block. If any step throws, the error is reported
        /// through AppStartup.Err and the remaining setup steps are skipped.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e) {

            try {

                ClickInvoker.SetFill(rtBox, tabpEditor);

                this.BarGazou.Visible = false;
                this.MainDh.nvAdd.Visible = false;
                this.MainDh.nvDel.Visible = false;

                this.EditorFont.Enabled = false;

                this.MenuLog.Visible = false;

                // ログビューにユーザ選択なしの場合は全ユーザー表示
                this.MainDh.BarUser.Visible = false;

                // Replaces the title bar items with this form's own set. BtnAll gets the same
                // AccessibleName as the kind buttons, which all share "NAUPTBL".
                this.BarTitle.Items.Clear();
                MainDh.BtnAll.AccessibleName = BtnErr.AccessibleName;
                this.BarTitle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.BtnTitle00,
                    this.toolStripSeparator3,
                    this.MainDh.BtnAll,
                    this.BtnBoth,
                    this.BtnErr,
                    this.BtnRireki});
                // Checked by default, so the first filter selects both LOG and ERR rows.
                this.BtnBoth.Checked = true;

                this.SetHint(this.MainDh.BtnAll, MessageTranslator.TransMsg(44115));

                // Binds the three detail boxes to the BUNRJ, NOTE and BIKOU columns of the current
                // row. OnPropertyChanged writes edits back at once, which only matters when
                // SpeedTestMode makes the boxes writable.
                this.EditBunrJ.DataBindings.Add("Text", this.MainDh.bSrc, "BUNRJ", true, DataSourceUpdateMode.OnPropertyChanged);
                this.EditCont.DataBindings.Add("Text", MainDh.bSrc, "NOTE", true, DataSourceUpdateMode.OnPropertyChanged);
                this.EditBikou.DataBindings.Add("Text", this.MainDh.bSrc, "BIKOU", true, DataSourceUpdateMode.OnPropertyChanged);

                this.SplitBase.Size = this.Size;


                //---スプリッター位置
                TContRc cRc = new TContRc();
                // A single settings record holds all three splitter positions: IntVal, FloatVal
                // and StrVal. A zero or empty slot means unset and falls back to a fraction of the
                // form size, using integer division. For example, Height 600 gives 100 and Width
                // 960 gives 320.
                cRc = CommonLib.GetRc(this.Name, "SplitterDistance", AppGlobals.AttribType.prv);
                if (cRc.IntVal == 0) {
                    cRc.IntVal = (this.Height / 6);
                }
                if (cRc.FloatVal == 0) {
                    cRc.FloatVal = (this.Width / 3);
                }
                if (TextExtensions.isNull(cRc.StrVal)) {
                    cRc.StrVal = Convert.ToString(this.Width / 3);
                }
                // The slot for each splitter must match the one XLogVw_FormClosing writes to, or
                // the saved positions will be restored to the wrong splitter.
                this.Splitter1.SplitPosition = cRc.IntVal; // 上下
                this.Splitter2.SplitPosition = System.Convert.ToInt32(cRc.FloatVal); // 左右
                this.Splitter3.SplitPosition = System.Convert.ToInt32(cRc.StrVal); // 左右

                this.BtnMae.Image = BRABERIO.Properties.Resources.Mae;
                this.BtnMoto.Image = BRABERIO.Properties.Resources.Moto;
                this.BtnModoru.Image = BRABERIO.Properties.Resources.Modoru;
                this.BarTextEditor.BtnV.Image = BRABERIO.Properties.Resources.Folder;

                //---エディタ
                this.rtBox.ContextMenuStrip = MenuMain;
                this.MenuMain.Items.AddRange(new ToolStripItem[]{
                    this.EditorFont
                    });

                // The first two font items are shown only when the UI is Japanese.
                this.MS1.Visible = AppGlobals.isJapanese;
                this.MSP1.Visible = AppGlobals.isJapanese;

                // If the saved index is beyond the last item (index 3 for the four items), it
                // falls back to 2.
                ssEditorFontNum = SystemSettings.EditorFontNum;
                if (ssEditorFontNum > this.EditorFont.DropDownItems.Count - 1) {
                    ssEditorFontNum = 2;
                }
                // All four font items share one handler, which finds the clicked item by identity.
                this.DataFont.Click += new System.EventHandler(this.DataFont_Click);
                this.SystemFont.Click += new System.EventHandler(this.DataFont_Click);
                this.MS1.Click += new System.EventHandler(this.DataFont_Click);
                this.MSP1.Click += new System.EventHandler(this.DataFont_Click);
                // Applies the saved font at load time by simulating a click on that item. This
                // also writes the index back to SystemSettings.EditorFontNum.
                this.DataFont_Click(this.EditorFont.DropDownItems[ssEditorFontNum], null);
                this.DataFont.Text = MessageTranslator.TransMsg(24476) + " (" + SystemSettings.FontNameData + ")";
                this.SystemFont.Text = MessageTranslator.TransMsg(24477) + " (" + SystemSettings.FontNameSys + ")";

                ClickInvoker.SortToolBar(this, this.PnlHeader);
                // These print handlers carry the page offset across the pages of one print job.
                this.rtBoxPDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.rtBoxPDocument_BeginPrint);
                this.rtBoxPDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.rtBoxPDocument_PrintPage);

                // When MyKengenRW returns true for fcXLogVw, the grid becomes read-only and its
                // first column is tinted.
                if (AppStartup.Sessions.MyKengenRW(Fields.fcXLogVw)) {
                    MainDh.Grid.ReadOnly = true;
                    if (MainDh.Grid.ColumnCount > 0) {
                        MainDh.Grid.Columns[0].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
                    }
                }

                // The detail boxes and MainDh editing are writable only when
                // SystemSettings.SpeedTestMode is on.
                this.EditBunrJ.ReadOnly = !SystemSettings.SpeedTestMode; //内容、摘要、備考が編集できるように
                this.EditCont.ReadOnly = !SystemSettings.SpeedTestMode;
                this.EditBikou.ReadOnly = !SystemSettings.SpeedTestMode;

                this.MainDh.ReadOnlyMei = !SystemSettings.SpeedTestMode;
                this.MainDh.ReadOnlyGrid = !SystemSettings.SpeedTestMode;


                // combo box(user)
                MngeData2 acs = new MngeData2(AppStartup.ReportDb);
                CombUser.Items.Clear();
                this.userEntries = new Dictionary<int, KeyValuePair<string, string>>();
                // GetSQL returning true leaves the first row current, so the do/while reads each
                // row before Next moves on. Combo items and dictionary keys are added in the same
                // order so that they stay aligned. For example, rows A and B give items "", A, B
                // with keys 0, 1, 2. If the query fails, the combo gets no items at all, not even
                // the blank one.
                if (acs.GetSQL("select STRVAL,ENTRY from " + AppStartup.MngeTbl + " where USERID=" + SqlHelper.MojiIns("ALL") + " and SECTION=" + SqlHelper.MojiIns("USERS"), false)) {
                    int aci = 0;
                    CombUser.Items.Add("");
                    userEntries.Add(aci, new KeyValuePair<string, string>("", ""));
                    do {
                        aci = aci + 1;
                        CombUser.Items.Add(acs.StrVal);
                        userEntries.Add(aci, new KeyValuePair<string, string>(acs.Entry, acs.StrVal));
                    } while (acs.Next());
                }
                // Only sets the text; whether it matches an item is checked later by the filter
                // builders.
                CombUser.Text = AppGlobals.MyUserName;

                // BtnAll stays hidden and unchecked, so the three kind buttons alone choose the
                // KUBU filter.
                MainDh.BtnAll.Visible = false;
                MainDh.BtnAll.Checked = false;
                this.BtnCale.Image = BRABERIO.Properties.Resources.Calendar;
            }
            catch (Exception aey) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(44116), aey);
            }


        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public override void Each_Shown(object sender, EventArgs e) {

            // Each time the form is shown, the user and date are reset to the current user and
            // today, and a comparison mode is filled in if it is empty. Then the grid is requeried
            // through MakeFilter.
            CombUser.Text = AppGlobals.MyUserName;
            EditDate.Text = UiMessages.ShowDateFormatSura(AppGlobals.Today19S);
            if (TextExtensions.isNull(CmbOpeDate.Text)) {
                CmbOpeDate.Text = MessageTranslator.TransMsg(3821);
            }
            MainDh.GetSiboriData(true);

            //「SQL」使用禁止
            if (AppGlobals.ShuuchuuReading || ((TranReadForm.MainForm != null) && TranReadForm.MainForm.TimerTeik.Enabled)) {
                this.MenuPrint.Enabled = false;
                this.MenuPrint.DropDownItems.Clear();
                if (PermissionChecker.MyKengen(AppStartup.FileLib.fcXSQL) == AlneNix.TKengen.ReadWrite2) {
                    MenuSQL.Enabled = false;
                }
            }
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        protected override void MakeObjFuncList() {
            //Oraclog用のオブジェクト(パネル,プロシージャ)だけを登録
            EachFrmGeneralBarList.Clear();
            // Clears the list and registers only these two bars, by upper-case name, before the
            // base builds its own list.
            this.EachFrmGeneralBarList.Add(BarLogTbl.Name.ToUpper()); //OraLogで必要
            this.EachFrmGeneralBarList.Add(BarTextEditor.Name.ToUpper()); //OraLogで必要

            base.MakeObjFuncList();
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void MoveToProcess(int direction) {
            //処理番号を移動して再表示
            int oldCount = MainDh.Database.RecordCount_Old;
            // Direction comes from the callers: -1 from BtnMae, 1 from BtnModoru, 9 from BtnMoto
            // and 0 from a user change. GetMaxLogProcessNum picks the new ProcessNum for the
            // current user text, and the requery then applies it through MakeFilter.
            AppStartup.Log.ProcessNum = AppStartup.Log.GetMaxLogProcessNum(direction, CombUser.Text);
            MainDh.GetSiboriData(true);

            // Same user rule as GetDefFilter: the mapped ENTRY is used when the selected item
            // still matches the text, and the raw text is used otherwise.
            String userFilter = "";
            if (TextExtensions.isNotNull(this.CombUser.Text)) {
                if ((CombUser.SelectedIndex > 0) && this.userEntries.ContainsKey(CombUser.SelectedIndex)
                    && (this.userEntries[CombUser.SelectedIndex].Value == this.CombUser.Text)) {
                    userFilter = " and INPUTUSER=" + SqlHelper.MojiIns(this.userEntries[CombUser.SelectedIndex].Key);
                } else {
                    userFilter = " and INPUTUSER=" + SqlHelper.MojiIns(CombUser.Text);
                }
            }

            // Only for LOG-only or ERR-only views. If RecordCount_Old did not change and
            // ProcessNum is non-zero, it compares ProcessNum with the highest PROCNUM among
            // non-JRNL rows for the user, and while they differ it steps again in the same
            // direction. The recursion stops when the count changes, ProcessNum becomes 0, or
            // ProcessNum reaches that maximum. The maximum counts every non-JRNL kind, not only
            // the selected one.
            if (BtnRireki.Checked || BtnErr.Checked) {
                if ((oldCount == MainDh.Database.RecordCount_Old) && TextExtensions.isNotNull(direction) && (AppStartup.Log.ProcessNum != 0)) {
                    int procNum = AppStartup.Log.ProcessNum;
                    int? maxProcNum = SqlHelper.GetIntEx("select max(PROCNUM) from " + AppStartup.JrnlTbl + " where " +
                        AppStartup.LedgerDb.NotEqOrNull("KUBU", SqlHelper.MojiIns("JRNL")) + userFilter);
                    if (maxProcNum != procNum) {
                        MoveToProcess(direction);
                    }
                }
            }
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void XLogVw_FormClosing(object sender, FormClosingEventArgs e) {
            //---スプリッター位置の保存
            TContRc cRc = new TContRc();
            // Writes all three splitter positions as one record under this user, Section = form
            // Name, Entry SplitterDistance, using the same slots that Each_Load reads.
            cRc.UserID = AppGlobals.MyUserID;
            cRc.Section = this.Name;
            cRc.Entry = "SplitterDistance";
            cRc.IntVal = this.Splitter1.SplitPosition;
            cRc.FloatVal = Convert.ToDecimal(this.Splitter2.SplitPosition);
            cRc.StrVal = Convert.ToString(this.Splitter3.SplitPosition);
            CommonLib.WriteCntRc(cRc, AppGlobals.AttribType.prv);

            // Offers to save a modified editor file before its text is cleared.
            KakuninMSG();
            rtBox.Clear();

            //保管日数を過ぎた履歴を削除
            if (SystemSettings.RirekiHokanNissuu > 0) {
                String limitDate = UiMessages.FormatDateTime("yyMMdd", DateTime.Now.AddDays(-SystemSettings.RirekiHokanNissuu)) + "000000";
                int delCount = SqlHelper.ExeSQL("delete from " + AppStartup.JrnlTbl + " where (KUBU=" + SqlHelper.MojiIns("LOG") +
                    " or KUBU=" + SqlHelper.MojiIns("ERR") + ") and INPUTDATE<=" + limitDate);
                if (delCount > 0) {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(44117),
                        limitDate + MessageTranslator.TransMsg(30306) + delCount.ToString() + MessageTranslator.TransMsg(385), true);
                }
            }
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void rtBoxPDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            // Resets the offset so that each print job starts from the first character.
            checkPrint = 0;
        }
        private void rtBoxPDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {

            // The return value of Print is used as the next start offset. For example, with 5000
            // characters, a first page ending at 2100 sets HasMorePages, and pages continue until
            // the offset reaches 5000.
            checkPrint = this.rtBox.Print( checkPrint, rtBox.TextLength, e);

            if (checkPrint < rtBox.TextLength) {
                e.HasMorePages = true;
            } else {
                e.HasMorePages = false;
            }
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public override void On_BtnAll_Click(object sender, EventArgs e) {
            //「全表示」をオーバーライト

            base.On_BtnAll_Click(sender, e);

            // After the base handles the click, the grid moves to the last row, but only if there
            // are rows.
            if (MainDh.Database.ExistRecord) {
                ClickInvoker.Click(MainDh.nvLast, true);
            }
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e) {
            //メインとエディタタブの切り替え

            base.On_TabCntMain_SelectedIndexChanged(sender, e);

            // On the grid tab, the SQL menu is re-enabled for ReadWrite2 users unless reading or
            // the timer is active, and font choice and add/delete are turned off. On the editor
            // tab, font choice is on and SQL is off. The header toolbars are re-sorted for either
            // tab.
            if (TabCntMain.SelectedTab == TabMain) {

                // 「SQL」
                if (PermissionChecker.MyKengen(AppStartup.FileLib.fcXSQL) == AlneNix.TKengen.ReadWrite2) {
                    if (AppGlobals.ShuuchuuReading || ((TranReadForm.MainForm != null) && TranReadForm.MainForm.TimerTeik.Enabled)) {
                        MenuSQL.Enabled = false;
                    } else {
                        MenuSQL.Enabled = true;
                    }
                }

                this.EditorFont.Enabled = false;
                this.ActiveDh.nvAdd.Visible = false;
                this.ActiveDh.nvDel.Visible = false;

            } else if (TabCntMain.SelectedTab == tabpEditor) {

                this.EditorFont.Enabled = true;
                this.MenuSQL.Enabled = false;

            }

            ClickInvoker.SortToolBar(this, this.PnlHeader);

        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public override string MakeFilter(DataHouseControl Dh) {

            // A non-empty LinkSQL makes the base filter the whole answer, so none of this form's
            // conditions apply. BtnSelect_Click clears LinkSQL to bring them back.
            if (TextExtensions.isNotNull(Dh.LinkSQL)) {
                return base.MakeFilter(Dh);
            }
            //ここで、検索条件を決める。
            String MyFilter = "";
            String krLog = "";
            // The process bound applies only when ProcessNum is positive and no date is set, so
            // the date and process filters never combine. For example, ProcessNum 120 adds " and
            // PROCNUM>=120"; the -1 set by a user change adds nothing.
            if ((AppStartup.Log.ProcessNum > 0) && TextExtensions.isNull(EditDate.Text)) {
                krLog = " and PROCNUM>=" + Convert.ToString(AppStartup.Log.ProcessNum); //本処理番号以上（＝同じ処理番号のものを含める）
            } else {
                krLog = "";
            }
            // The kind buttons use CheckOnClick, so more than one can be checked; the first in the
            // order Rireki, Err, Both wins. If none is checked, LOG or ERR rows are shown without
            // a process bound.
            if (BtnRireki.Checked) {
                MyFilter = SqlHelper.PlusAnd(MyFilter) + "KUBU=" + SqlHelper.MojiIns("LOG".ToUpper()) + krLog;
            } else if (BtnErr.Checked) {
                MyFilter = SqlHelper.PlusAnd(MyFilter) + "KUBU=" + SqlHelper.MojiIns("ERR".ToUpper()) + krLog;
            } else if (BtnBoth.Checked) {
                MyFilter = SqlHelper.PlusAnd(MyFilter) + "((KUBU=" + SqlHelper.MojiIns("LOG".ToUpper()) + " or " +
                    "KUBU=" + SqlHelper.MojiIns("ERR".ToUpper()) + ")" + krLog + ")";
            } else {
                //ビューワタブで
                MyFilter = SqlHelper.PlusAnd(MyFilter) + "(KUBU=" + SqlHelper.MojiIns("LOG".ToUpper()) + " or " +
                     "KUBU=" + SqlHelper.MojiIns("ERR".ToUpper()) + ")";
            }

            // A selected item whose text still matches uses its cached ENTRY. Typed text is looked
            // up by STRVAL in the management table. An unmatched "admin", in any case, falls back
            // to ADMIN.
            if (TextExtensions.isNotNull(this.CombUser.Text)) {
                String asb = "";
                if ((CombUser.SelectedIndex > 0) && this.userEntries.ContainsKey(CombUser.SelectedIndex)
                    && (this.userEntries[CombUser.SelectedIndex].Value == this.CombUser.Text)) {
                    asb = this.userEntries[CombUser.SelectedIndex].Key;
                } else {
                    asb = AppStartup.ReportDb.GetStr("select ENTRY from " + AppStartup.MngeTbl + " where USERID=" + SqlHelper.MojiIns("ALL") + " and SECTION=" + SqlHelper.MojiIns("USERS") + " and STRVAL=" + SqlHelper.MojiIns(this.CombUser.Text));
                }
                //エントリーが取得できないとき（シリアル番号が合わないとき）
                //管理者にはとりあえず見せる
                if (TextExtensions.isNull(asb) && ((this.CombUser.Text.ToUpper() == "ADMIN"))) {
                    asb = "ADMIN";
                }
                MyFilter = SqlHelper.PlusAnd(MyFilter) + " INPUTUSER=" + SqlHelper.MojiIns(asb);
            }

            // The date condition needs both the date text and a comparison mode.
            if (TextExtensions.isNotNull(this.EditDate.Text) && TextExtensions.isNotNull(this.CmbOpeDate.Text)) {
                String asv = this.EditDate.Text;
                // After normalising, Substr(2, 6) drops the first two digits of an eight-digit
                // year-month-day, leaving the same six-digit form that INPUTDATE starts with.
                UiMessages.SetDateFormatChkEx(ref asv, false, AppGlobals.TShowShiftMode.NoShift, AppGlobals.TYMDFormat.DMY);
                asv = TextExtensions.Substr(asv, 2, 6);
                // Any non-digit leaves asw empty, so no date condition is built.
                bool asvIsNum = true;
                foreach (char ch in asv) {
                    if ((ch < '0') || (ch > '9')) {
                        asvIsNum = false;
                    }
                }
                String asw = "";
                if (asvIsNum) {
                    // Modes are matched by their translated item text: the first gives the whole
                    // day (asv000000 to asv999999), the second an upper bound only, and the third
                    // a lower bound only. A mode text that matches none of them also leaves asw
                    // empty.
                    if (this.CmbOpeDate.Text == MessageTranslator.TransMsg(3821)) {
                        asw = "INPUTDATE>=" + asv + "000000 and " + "INPUTDATE<=" + asv + "999999";
                    } else if (this.CmbOpeDate.Text == MessageTranslator.TransMsg(39449)) {
                        asw = "INPUTDATE<=" + asv + "999999";
                    } else if (this.CmbOpeDate.Text == MessageTranslator.TransMsg(39450)) {
                        asw = "INPUTDATE>=" + asv + "000000";
                    }
                }
                MyFilter = SqlHelper.BetweenAnd(MyFilter, asw);
            }
            // The base form's own filter is always combined in last.
            return SqlHelper.BetweenAnd(MyFilter, base.MakeFilter(Dh));
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        //['========================================================================================
        //	Entry		:		R/W
        //	Function	:		確認メッセージ
        //'========================================================================================
        public void KakuninMSG() {
            // Asks only when a file name is set and the editor text has changed. After a confirmed
            // plain-text save, Modified is cleared so that closing does not ask again.
            if ((TextExtensions.isNotNull(this.CBoxFileName.Text)) && this.rtBox.Modified) {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(1157) + this.CBoxFileName.Text, null)) {
                    this.FType = RichTextBoxStreamType.PlainText;
                    rtBox.SaveFile(this.CBoxFileName.Text, this.FType);
                    rtBox.Modified = false;
                }
            }
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public void BitBtnSaveClick(System.Object sender) {

            //['========================================================================================
            //	Entry		:		sender As Object
            //	Function	:		TextBoxから編集ファイルへ
            //	Comment		:		【引数】 sender(参照渡し)
            //'========================================================================================
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(1157) + this.CBoxFileName.Text, null)) {
                // Saves to ActiveDh.EditVal._Text with the default stream type, not to
                // CBoxFileName.
                this.rtBox.SaveFile(ActiveDh.EditVal._Text);
                this.rtBox.Modified = false;
            }
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public void BtnSelect_Click(System.Object sender, EventArgs e) {

            //また、ビューワタブで行わないといけない

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		取得ボタンクリック時
            //	Comment		:		【引数】sender(参照渡し) e(値渡し)
            //'========================================================================================

            if (TextExtensions.isNotNull(MainDh.LinkSQL)) {
                // Wired to all three kind buttons; CheckOnClick has already toggled the button
                // when this runs. Clearing LinkSQL makes MakeFilter build its own conditions
                // again, and the grid tab is shown before the requery.
                MainDh.LinkSQL = "";
            }
            if (this.TabCntMain.SelectedTab != TabMain) {
                this.TabCntMain.SelectedTab = TabMain;
            }
            MainDh.GetSiboriData(true);

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnOpen_Click(System.Object sender, System.EventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		ファイルを開く
            //	 Comment	:		【引数】 sender(参照渡し)
            //'========================================================================================
            try {
                // An empty file name does nothing. The editor tab is shown before loading, and a
                // missing file only shows a message.
                if (this.CBoxFileName.Text != "") {

                    if (this.TabCntMain.SelectedTab != tabpEditor) {
                        this.TabCntMain.SelectedTab = tabpEditor;
                    }

                    if (File.Exists(this.CBoxFileName.Text)) {
                        this.FType = RichTextBoxStreamType.PlainText;
                        this.rtBox.LoadFile(this.CBoxFileName.Text, this.FType);
                        this.rtBox.Modified = false;
                        // After a successful load, the file name is handed to
                        // ClickInvoker.MentPickList for CBoxFileName.
                        ClickInvoker.MentPickList(this.CBoxFileName, true, 0);
                    } else {
                        UiMessages.MsgS(MessageTranslator.TransMsg(1160) + this.CBoxFileName.Text);
                    }
                }
            }
            catch (Exception af) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30307), af);
            }

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnSanshou_Click(System.Object sender, System.EventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		「参照」ボタンクリック時、ファイルダイアログの初期化
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            if (this.TabCntMain.SelectedTab != tabpEditor) {
                this.TabCntMain.SelectedTab = tabpEditor;
            }
            // The dialog accepts only existing paths. OK only puts the path into CBoxFileName;
            // BtnOpen is still needed to load it.
            this.FileDlg.CheckFileExists = true;
            this.FileDlg.CheckPathExists = true;
            this.FileDlg.Title = MessageTranslator.TransMsg(30308);
            this.FileDlg.Filter = MessageTranslator.TransMsg(30309);
            if (this.FileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.CBoxFileName.Text = this.FileDlg.FileName;
                ClickInvoker.MentPickList(this.CBoxFileName, true, 0);
            }

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnKensaku_Click(System.Object sender, System.EventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		検索ボタンクリック時
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            if (this.TabCntMain.SelectedTab != tabpEditor) {
                this.TabCntMain.SelectedTab = tabpEditor;
            }

            int bax = 0;
            TResultRc[] bay;

            // Runs only when the editor has text. InputQuery returns 0 for the first button, OK,
            // and fills bay: [0] is the search text, [1] the whole-word box and [2] the match-case
            // box.
            if ((this.rtBox.Lines.Length != 0)
                && (UiMessages.InputQuery(MessageTranslator.TransMsg(30310), "", new DialogButton[2] {
                DialogButton.OK,
                DialogButton.Cancel}, "", MessageTranslator.TransMsg(30311), rtBoxKensakuStr, TIQType.Txt, "", MessageTranslator.TransMsg(30312), false, TIQType.Cbx, "", MessageTranslator.TransMsg(30313), false, TIQType.Cbx, out bay)
                == 0)) {

                rtBox.SelectionStart = 0; 
                rtBox.SelectionLength = 0; 
                rtBox.SelectionColor = Color.Yellow; 
                rtBox.Focus();

                rtBoxKensakuStr = bay[0].ResultStr;
                if (bay[1].Checked) {
                    this.rtBoxFinds = RichTextBoxFinds.WholeWord;
                } else {
                    this.rtBoxFinds = RichTextBoxFinds.None;
                }
                if (bay[2].Checked) {
                    this.rtBoxFinds = this.rtBoxFinds | RichTextBoxFinds.MatchCase;
                }
                // Each pass starts just after the current selection; Find selects the next match
                // and returns its index, or -1. For example, "ab ab" searched for "ab" colours
                // 0–2, then 3–5, then gets -1 at start 5.
                do {
                    rtBox.SelectionStart = rtBox.SelectionStart + rtBox.SelectionLength;

                    bax = rtBox.Find(bay[0].ResultStr, rtBox.SelectionStart, this.rtBoxFinds);

                    rtBox.SelectionColor = Color.Red;
                } while (bax > -1);
                // Puts the caret back at the start so that the next F3 search begins from the top.
                rtBox.SelectionStart = 0;
                rtBox.SelectionLength = 0;
            }
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void rtBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.Windows.Forms.KeyEventArgs
            //	Function		:		キーダウン
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================
            if ((rtBoxKensakuStr != "") && (e.KeyCode == Keys.F3)) {
                //検索途中でも検索が続行できるように
                rtBox.SelectionStart = rtBox.SelectionStart + rtBox.SelectionLength;

                // F3 continues from the end of the current selection with the stored text and
                // options. It does not wrap, so after the last match Find returns -1 and the
                // selection is left as it is.
                rtBox.Find(rtBoxKensakuStr, rtBox.SelectionStart, this.rtBoxFinds);
            }
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnSave_Click(System.Object sender, System.EventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		保存ボタンクリック時
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            KakuninMSG();
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnPrint_Click(System.Object sender, System.EventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		印刷ボタンクリック時
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            //エディタタブ以外では無効
            if (this.TabCntMain.SelectedTab != tabpEditor) {
                // Printing works only from the editor tab and only when there is text.
                // rtBoxPDialog shares rtBoxPDocument, whose handlers do the paging.
                return;
            }

            if (this.rtBox.Lines.Length != 0) {
                if (this.rtBoxPDialog.ShowDialog() == DialogResult.OK) {
                    this.rtBoxPDocument.Print();
                }
            }

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public void BtnLog_Click(System.Object sender, System.EventArgs e) {
            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		ログファイル用
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            if (this.TabCntMain.SelectedTab != tabpEditor) {
                this.TabCntMain.SelectedTab = tabpEditor;
            }
            // The default log path is built once and cached in AppGlobals.LogFileName: the
            // executable's name with extension "Log" in the current directory, so "Foo.exe"
            // becomes "Foo.Log". Loading goes through BtnOpen_Click.
            if (AppGlobals.LogFileName == "") {
                String LF = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                AppGlobals.LogFileName = Path.ChangeExtension(Path.Combine(Environment.CurrentDirectory, LF), "Log");
            }
            this.CBoxFileName.Text = AppGlobals.LogFileName;
            BtnOpen_Click(sender, e);
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public void DataFont_Click(object sender, System.EventArgs e) {

            string las;
            double lat;

            // Finds the sender's index and unchecks every item. If the sender is not in the list,
            // ssEditorFontNum keeps its old value.
            for (int lar = 0; lar < EditorFont.DropDownItems.Count; lar++) {
                if (((MacroMenuItem)EditorFont.DropDownItems[lar]) == sender) {
                    ssEditorFontNum = lar;
                }
                ((MacroMenuItem)EditorFont.DropDownItems[lar]).Checked = false;
            }
            // GetEditorFont maps the item's Name to a font family and size. The size is truncated
            // to int, so 10.5 becomes 10, and the current style is kept.
            UiMessages.GetEditorFont(((MacroMenuItem)sender).Name, out las, out lat);
            (sender as MacroMenuItem).Checked = true;
            rtBox.Font = new System.Drawing.Font(las, (int)lat, rtBox.Font.Style);
            // Persists the chosen index so that the next Each_Load restores it.
            SystemSettings.EditorFontNum = ssEditorFontNum;

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private string GetDefFilter() {
            // Used for the existence checks before navigation. The precedence here is Err before
            // Rireki, the reverse of MakeFilter, and without either, any kind except JRNL is
            // allowed.
            string las = "";
            if (this.BtnErr.Checked) {
                las = "KUBU=" + SqlHelper.MojiIns("ERR");
            } else if (this.BtnRireki.Checked) {
                las = "KUBU=" + SqlHelper.MojiIns("LOG");
            } else {
                las = "KUBU<>" + SqlHelper.MojiIns("JRNL");
            }

            // Typed text goes in as-is; unlike MakeFilter, there is no management-table lookup.
            if (TextExtensions.isNotNull(this.CombUser.Text)) {
                if ((CombUser.SelectedIndex > 0) && this.userEntries.ContainsKey(CombUser.SelectedIndex)
                    && (this.userEntries[CombUser.SelectedIndex].Value == this.CombUser.Text)) {
                    las = las + " and INPUTUSER=" + SqlHelper.MojiIns(this.userEntries[CombUser.SelectedIndex].Key);
                } else {
                    las = las + " and INPUTUSER=" + SqlHelper.MojiIns(CombUser.Text);
                }
            }
            return las;

        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtMae_Click(System.Object sender, System.EventArgs e) {
            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		指定日より前へ10Lineへボタンクリック時
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            EditDate.Text = "";
            // Clearing the date lets MakeFilter use the process bound. If no kind button is
            // checked, Both is forced on and BtnAll off, so that the filter has a kind.
            if (!this.BtnRireki.Checked && !this.BtnErr.Checked && !this.BtnBoth.Checked) {
                this.MainDh.BtnAll.Checked = false;
                this.BtnBoth.Checked = true;
            }

            // If no matching row has a lower PROCNUM, nothing changes.
            if (!(SqlHelper.ExistsSQL("select * from " + AppStartup.JrnlTbl + " where " +
                "PROCNUM<" + Convert.ToString(AppStartup.Log.ProcessNum) + " and " + GetDefFilter()))) {
                return;
            }
            MoveToProcess(-1);
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnMoto_Click(System.Object sender, System.EventArgs e) {
            //['========================================================================================
            //	Entry		:		 sender As Object, e As System.EventArgs
            //	Function	:		現時点を指すへボタンクリック時
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            EditDate.Text = "";
            if (!this.BtnRireki.Checked && !this.BtnErr.Checked && !this.BtnBoth.Checked) {
                this.MainDh.BtnAll.Checked = false;
                this.BtnBoth.Checked = true;
            }

            // Only requires that any matching row exists before jumping with direction 9.
            if (!(SqlHelper.ExistsSQL("select * from " + AppStartup.JrnlTbl + " where " + GetDefFilter()))) {
                return;
            }
            MoveToProcess(9);
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void BtnModoru_Click(System.Object sender, System.EventArgs e) {

            //['========================================================================================
            //	Entry		:		sender As Object, e As System.EventArgs
            //	Function	:		指定日より後へ10Lineへボタンクリック時
            //	Comment		:		【引数】 sender(参照渡し) e(値渡し)
            //'========================================================================================

            EditDate.Text = "";
            if (!this.BtnRireki.Checked && !this.BtnErr.Checked && !this.BtnBoth.Checked) {
                this.MainDh.BtnAll.Checked = false;
                this.BtnBoth.Checked = true;
            }

            // If no matching row has a higher PROCNUM, nothing changes.
            if (!(SqlHelper.ExistsSQL("select * from " + AppStartup.JrnlTbl + " where " +
                "PROCNUM>" + Convert.ToString(AppStartup.Log.ProcessNum) + " and " + GetDefFilter()))) {
                return;
            }
            MoveToProcess(1);
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void CombUser_SelectionChangeCommitted(System.Object sender, EventArgs e) {
            //コンボを選択時リストを更新
            if (Mada) {
                return;
            }
            // -1 drops the process bound in MakeFilter. If the user has no matching rows, the grid
            // is still requeried so that it shows the empty result.
            AppStartup.Log.ProcessNum = -1;
            if (!SqlHelper.ExistsSQL("select * from " + AppStartup.JrnlTbl + " where " + GetDefFilter())) {
                MainDh.GetSiboriData(true);
                return;
            }

            MoveToProcess(0);

        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void CombUser_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
            //コンボ内容変更しないと勝手に選択しない
            //逆でもだめ
            if (e.KeyCode == Keys.Enter) {
                // Enter applies typed text through the same path as a selection; the null
                // EventArgs is never read.
                CombUser_SelectionChangeCommitted(sender, null);
            }
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void btcale_Click(object sender, System.EventArgs e) {

            //「指定日」クリックでカレンダー開く

            String Dval = EditDate.Text;
            // An empty date starts the calendar at today. The Substr calls expect SetDateFormat to
            // return eight digits: year, month, day.
            if (TextExtensions.isNull(Dval)) {
                Dval = AppGlobals.Today19S;
            }
            Dval = UiMessages.SetDateFormat(Dval);

            DateTime ad = new DateTime(UiMessages.ConvI(TextExtensions.Substr(Dval, 0, 4)),
            UiMessages.ConvI(TextExtensions.Substr(Dval, 4, 2)),
            UiMessages.ConvI(TextExtensions.Substr(Dval, 6, 2)));


            this.DPnlCale.Switch(true);

            this.Calendar.SetDate(ad);

            // Tag records which box receives the chosen date; On_Calendar_DateSelected writes to
            // it.
            this.DPnlCale.Tag = this.EditDate;

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public override void On_Calendar_DateSelected(object sender, DateRangeEventArgs e) {

            // With no target recorded there is nothing to write, so the handler returns.
            if (this.DPnlCale.Tag == null) {
                return;
            }
            // Writes the chosen date in display form to the target box, then Redisplay(0)
            // requeries with the new date.
            ToolStripTextBox hel = (ToolStripTextBox)this.DPnlCale.Tag;
            String Dval = Calendar.SelectionStart.ToString("yyyyMMdd");
            hel.Text = UiMessages.ShowDateFormatSura(Dval);

            Redisplay(0);

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        public override void DPnlCale_BtnCancel_Click(object sender, EventArgs e) {

            base.DPnlCale_BtnCancel_Click(sender, e);

            // Calls the date handler with null arguments, which it never reads. If Tag is still
            // set, the calendar's current selection is written and the grid is redisplayed.
            On_Calendar_DateSelected(null, null);
        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void moyo_ValueChanged(System.Object sender, EventArgs e) {

            //コンボ内容変更した時リストを更新
            Redisplay(0);

        }
        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        protected override void Dispose(bool disposing) {
            // Releases the designer components before the base form is disposed.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewForm));
            this.tabpEditor = new System.Windows.Forms.TabPage();
            this.rtBox = new PrintableRichTextBox();
            this.BarTextEditor = new SingleButtonToolBar();
            this.BtnLogFile = new MacroButton();
            this.BtnSanshou = new MacroButton();
            this.CBoxFileName = new TToolStripComboBox();
            this.BtnOpen = new MacroButton();
            this.BtnKensaku = new MacroButton();
            this.BtnSave = new MacroButton();
            this.BtnPrint = new MacroButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BarLogTbl = new StatefulToolStrip();
            this.BtnBoth = new MacroButton();
            this.BtnErr = new MacroButton();
            this.BtnRireki = new MacroButton();
            this.BtnMae = new MacroButton();
            this.BtnMoto = new MacroButton();
            this.BtnModoru = new MacroButton();
            this.BtnCale = new MacroButton();
            this.EditDate = new System.Windows.Forms.ToolStripTextBox();
            this.CmbOpeDate = new System.Windows.Forms.ToolStripComboBox();
            this.CombUser = new TToolStripComboBox();
            this.EditorFont = new MacroMenuItem();
            this.MS1 = new MacroMenuItem();
            this.MSP1 = new MacroMenuItem();
            this.DataFont = new MacroMenuItem();
            this.SystemFont = new MacroMenuItem();
            this.FileDlg = new System.Windows.Forms.OpenFileDialog();
            this.rtBoxPDocument = new System.Drawing.Printing.PrintDocument();
            this.rtBoxPDialog = new System.Windows.Forms.PrintDialog();
            this.rtBoxPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.EditCont = new TTextBox();
            this.EditBikou = new TTextBox();
            this.Splitter1 = new System.Windows.Forms.Splitter();
            this.PnlLogBase = new System.Windows.Forms.Panel();
            this.Splitter2 = new System.Windows.Forms.Splitter();
            this.PnlLogDetail = new System.Windows.Forms.Panel();
            this.Splitter3 = new System.Windows.Forms.Splitter();
            this.PnlCont = new System.Windows.Forms.Panel();
            this.PnlBikou = new System.Windows.Forms.Panel();
            this.EditBunrJ = new TTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.PnlBaseMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.tabpEditor.SuspendLayout();
            this.BarTextEditor.SuspendLayout();
            this.BarLogTbl.SuspendLayout();
            this.PnlLogBase.SuspendLayout();
            this.PnlLogDetail.SuspendLayout();
            this.PnlCont.SuspendLayout();
            this.PnlBikou.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Location = new System.Drawing.Point(713, 193);
            this.DPanelSQL.Margin = new System.Windows.Forms.Padding(4);
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlJyoku
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(738, 152);
            this.DockPanelCondition.Margin = new System.Windows.Forms.Padding(4);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarLogTbl);
            this.PnlHeader.Controls.Add(this.BarTextEditor);
            this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
            this.PnlHeader.Size = new System.Drawing.Size(959, 41);
            this.PnlHeader.Controls.SetChildIndex(this.BarTextEditor, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarLogTbl, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.tabpEditor);
            this.TabCntMain.Margin = new System.Windows.Forms.Padding(4);
            this.TabCntMain.Size = new System.Drawing.Size(198, 150);
            this.TabCntMain.SelectedIndexChanged += new System.EventHandler(this.On_TabCntMain_SelectedIndexChanged);
            this.TabCntMain.Controls.SetChildIndex(this.tabpEditor, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            // 
            // TabMain
            // 
            this.TabMain.Margin = new System.Windows.Forms.Padding(4);
            this.TabMain.Padding = new System.Windows.Forms.Padding(4);
            this.TabMain.Size = new System.Drawing.Size(190, 124);
            // 
            // PnlBaseMain
            // 
            this.PnlBaseMain.Controls.Add(this.Splitter1);
            this.PnlBaseMain.Controls.Add(this.PnlLogBase);
            this.PnlBaseMain.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseMain.Margin = new System.Windows.Forms.Padding(2);
            this.PnlBaseMain.Size = new System.Drawing.Size(182, 116);
            // 
            // TabSub
            // 
            this.TabSub.Margin = new System.Windows.Forms.Padding(4);
            this.TabSub.Padding = new System.Windows.Forms.Padding(4);
            this.TabSub.Size = new System.Drawing.Size(190, 124);
            // 
            // PnlBaseSub
            // 
            this.PnlBaseSub.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseSub.Size = new System.Drawing.Size(182, 116);
            // 
            // DPnlTxMessage
            // 
            this.DPnlTxMessage.Location = new System.Drawing.Point(808, 63);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Location = new System.Drawing.Point(657, 227);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // DPnlIkkatu
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // tabpEditor
            // 
            this.tabpEditor.Controls.Add(this.rtBox);
            this.tabpEditor.Location = new System.Drawing.Point(4, 22);
            this.tabpEditor.Name = "tabpEditor";
            this.tabpEditor.Padding = new System.Windows.Forms.Padding(3);
            this.tabpEditor.Size = new System.Drawing.Size(156, 104);
            this.tabpEditor.TabIndex = 0;
            this.tabpEditor.Text = MessageTranslator.TransMsg(5152);
            this.tabpEditor.UseVisualStyleBackColor = true;
            // 
            // rtBox
            // 
            this.rtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBox.Location = new System.Drawing.Point(3, 3);
            this.rtBox.Name = "rtBox";
            this.rtBox.Size = new System.Drawing.Size(150, 98);
            this.rtBox.TabIndex = 26;
            this.rtBox.Text = "";
            // 
            // BarTextEditor
            // 
            this.BarTextEditor._AllUpOnClosing = true;
            this.BarTextEditor._Hint = "";
            this.BarTextEditor.Dock = System.Windows.Forms.DockStyle.None;
            this.BarTextEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.BtnLogFile,
                this.BtnSanshou,
                this.CBoxFileName,
                this.BtnOpen,
                this.BtnKensaku,
                this.BtnSave,
                this.BtnPrint});
            this.BarTextEditor.Location = new System.Drawing.Point(542, 2);
            this.BarTextEditor.Name = "BarTextEditor";
            this.BarTextEditor.Size = new System.Drawing.Size(33, 25);
            this.BarTextEditor.TabIndex = 30;
            this.BarTextEditor.Text = "EditorButton";
            // 
            // BtnLogFile
            // 
            this.BtnLogFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLogFile.Image = ((System.Drawing.Image)(resources.GetObject("BtnLogFile.Image")));
            this.BtnLogFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLogFile.Name = "BtnLogFile";
            this.BtnLogFile.Size = new System.Drawing.Size(46, 22);
            this.BtnLogFile.Text = "LogFile";
            this.BtnLogFile.ToolTipText = MessageTranslator.TransMsg(30315);
            this.BtnLogFile.Visible = false;
            this.BtnLogFile.Click += new System.EventHandler(this.BtnLog_Click);
            // 
            // BtnSanshou
            // 
            this.BtnSanshou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSanshou.Image = ((System.Drawing.Image)(resources.GetObject("BtnSanshou.Image")));
            this.BtnSanshou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSanshou.Name = "BtnSanshou";
            this.BtnSanshou.Size = new System.Drawing.Size(33, 22);
            this.BtnSanshou.Text = MessageTranslator.TransMsg(1136);
            this.BtnSanshou.ToolTipText = MessageTranslator.TransMsg(30316);
            this.BtnSanshou.Visible = false;
            this.BtnSanshou.Click += new System.EventHandler(this.BtnSanshou_Click);
            // 
            // CBoxFileName
            // 
            this.CBoxFileName.Name = "CBoxFileName";
            this.CBoxFileName.Size = new System.Drawing.Size(250, 25);
            this.CBoxFileName.ToolTipText = MessageTranslator.TransMsg(32637);
            this.CBoxFileName.Visible = false;
            // 
            // BtnOpen
            // 
            this.BtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnOpen.Image")));
            this.BtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnOpen.Name = "BtnOpen";
            this.BtnOpen.Size = new System.Drawing.Size(27, 22);
            this.BtnOpen.Text = MessageTranslator.TransMsg(5865);
            this.BtnOpen.ToolTipText = MessageTranslator.TransMsg(30318);
            this.BtnOpen.Visible = false;
            this.BtnOpen.Click += new System.EventHandler(this.BtnOpen_Click);
            // 
            // BtnKensaku
            // 
            this.BtnKensaku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKensaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnKensaku.Image")));
            this.BtnKensaku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKensaku.Name = "BtnKensaku";
            this.BtnKensaku.Size = new System.Drawing.Size(33, 22);
            this.BtnKensaku.Text = MessageTranslator.TransMsg(1166);
            this.BtnKensaku.ToolTipText = MessageTranslator.TransMsg(30319);
            this.BtnKensaku.Visible = false;
            this.BtnKensaku.Click += new System.EventHandler(this.BtnKensaku_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSave.Image = ((System.Drawing.Image)(resources.GetObject("BtnSave.Image")));
            this.BtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(33, 22);
            this.BtnSave.Text = MessageTranslator.TransMsg(3873);
            this.BtnSave.ToolTipText = MessageTranslator.TransMsg(30320);
            this.BtnSave.Visible = false;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrint.Image")));
            this.BtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrint.Name = "BtnPrint";
            this.BtnPrint.Size = new System.Drawing.Size(33, 22);
            this.BtnPrint.Text = MessageTranslator.TransMsg(1936);
            this.BtnPrint.ToolTipText = MessageTranslator.TransMsg(30321);
            this.BtnPrint.Visible = false;
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator3.Visible = false;
            // 
            // BarLogTbl
            // 
            this.BarLogTbl._AllUpOnClosing = false;
            this.BarLogTbl.Dock = System.Windows.Forms.DockStyle.None;
            this.BarLogTbl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.BtnBoth,
                this.BtnErr,
                this.BtnRireki,
                this.BtnMae,
                this.BtnMoto,
                this.BtnModoru,
                this.BtnCale,
                this.EditDate,
                this.CmbOpeDate,
                this.CombUser});
            this.BarLogTbl.Location = new System.Drawing.Point(444, 16);
            this.BarLogTbl.Name = "BarLogTbl";
            this.BarLogTbl.Size = new System.Drawing.Size(550, 25);
            this.BarLogTbl.TabIndex = 29;
            this.BarLogTbl.Text = "ttStrp2";
            // 
            // BtnBoth
            // 
            this.BtnBoth.AccessibleName = "NAUPTBL";
            this.BtnBoth.CheckOnClick = true;
            this.BtnBoth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnBoth.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnBoth.Image = ((System.Drawing.Image)(resources.GetObject("BtnBoth.Image")));
            this.BtnBoth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBoth.Name = "BtnBoth";
            this.BtnBoth.Size = new System.Drawing.Size(49, 22);
            this.BtnBoth.Text = MessageTranslator.TransMsg(30322);
            this.BtnBoth.ToolTipText = MessageTranslator.TransMsg(44112);
            this.BtnBoth.Click += new System.EventHandler(this.BtnSelect_Click);
            // 
            // BtnErr
            // 
            this.BtnErr.AccessibleName = "NAUPTBL";
            this.BtnErr.CheckOnClick = true;
            this.BtnErr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnErr.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnErr.Image = ((System.Drawing.Image)(resources.GetObject("BtnErr.Image")));
            this.BtnErr.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnErr.Name = "BtnErr";
            this.BtnErr.Size = new System.Drawing.Size(60, 22);
            this.BtnErr.Text = MessageTranslator.TransMsg(30324);
            this.BtnErr.ToolTipText = MessageTranslator.TransMsg(30325);
            this.BtnErr.Click += new System.EventHandler(this.BtnSelect_Click);
            // 
            // BtnRireki
            // 
            this.BtnRireki.AccessibleName = "NAUPTBL";
            this.BtnRireki.CheckOnClick = true;
            this.BtnRireki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnRireki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnRireki.Image = ((System.Drawing.Image)(resources.GetObject("BtnRireki.Image")));
            this.BtnRireki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnRireki.Name = "BtnRireki";
            this.BtnRireki.Size = new System.Drawing.Size(57, 22);
            this.BtnRireki.Text = MessageTranslator.TransMsg(44113);
            this.BtnRireki.ToolTipText = MessageTranslator.TransMsg(44114);
            this.BtnRireki.Click += new System.EventHandler(this.BtnSelect_Click);
            // 
            // BtnMae
            // 
            this.BtnMae.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnMae.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMae.Name = "BtnMae";
            this.BtnMae.Size = new System.Drawing.Size(23, 22);
            this.BtnMae.ToolTipText = MessageTranslator.TransMsg(30327);
            this.BtnMae.Click += new System.EventHandler(this.BtMae_Click);
            // 
            // BtnMoto
            // 
            this.BtnMoto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnMoto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMoto.Name = "BtnMoto";
            this.BtnMoto.Size = new System.Drawing.Size(23, 22);
            this.BtnMoto.ToolTipText = MessageTranslator.TransMsg(30328);
            this.BtnMoto.Click += new System.EventHandler(this.BtnMoto_Click);
            // 
            // BtnModoru
            // 
            this.BtnModoru.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnModoru.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnModoru.Name = "BtnModoru";
            this.BtnModoru.Size = new System.Drawing.Size(23, 22);
            this.BtnModoru.ToolTipText = MessageTranslator.TransMsg(30329);
            this.BtnModoru.Click += new System.EventHandler(this.BtnModoru_Click);
            // 
            // BtnCale
            // 
            this.BtnCale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnCale.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCale.Name = "BtnCale";
            this.BtnCale.Size = new System.Drawing.Size(23, 22);
            this.BtnCale.ToolTipText = MessageTranslator.TransMsg(30329);
            this.BtnCale.Click += new System.EventHandler(this.btcale_Click);
            // 
            // EditDate
            // 
            this.EditDate.Name = "EditDate";
            this.EditDate.Size = new System.Drawing.Size(80, 25);
            // 
            // CmbOpeDate
            // 
            this.CmbOpeDate.Items.AddRange(new object[] {
                MessageTranslator.TransMsg(3821),
                MessageTranslator.TransMsg(39449),
                MessageTranslator.TransMsg(39450)});
            this.CmbOpeDate.Name = "CmbOpeDate";
            this.CmbOpeDate.Size = new System.Drawing.Size(75, 25);
            this.CmbOpeDate.SelectedIndexChanged += new System.EventHandler(this.moyo_ValueChanged);
            // 
            // CombUser
            // 
            this.CombUser.Name = "CombUser";
            this.CombUser.Size = new System.Drawing.Size(121, 25);
            this.CombUser.ToolTipText = MessageTranslator.TransMsg(39451);
            this.CombUser.SelectedIndexChanged += new System.EventHandler(this.CombUser_SelectionChangeCommitted);
            this.CombUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CombUser_KeyDown);
            // 
            // EditorFont
            // 
            this.EditorFont.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.MS1,
                this.MSP1,
                this.DataFont,
                this.SystemFont});
            this.EditorFont.Name = "EditorFont";
            this.EditorFont.Size = new System.Drawing.Size(157, 22);
            this.EditorFont.Text = MessageTranslator.TransMsg(24475);
            // 
            // MS1
            // 
            this.MS1.Name = "MS1";
            this.MS1.Size = new System.Drawing.Size(241, 22);
            this.MS1.Text = MessageTranslator.TransMsg(1172);
            // 
            // MSP1
            // 
            this.MSP1.Name = "MSP1";
            this.MSP1.Size = new System.Drawing.Size(241, 22);
            this.MSP1.Text = MessageTranslator.TransMsg(622);
            // 
            // DataFont
            // 
            this.DataFont.Name = "DataFont";
            this.DataFont.Size = new System.Drawing.Size(241, 22);
            this.DataFont.Text = MessageTranslator.TransMsg(24476);
            // 
            // SystemFont
            // 
            this.SystemFont.Name = "SystemFont";
            this.SystemFont.Size = new System.Drawing.Size(241, 22);
            this.SystemFont.Text = MessageTranslator.TransMsg(30289);
            // 
            // FileDlg
            // 
            this.FileDlg.FileName = "openFileDialog1";
            // 
            // rtBoxPDialog
            // 
            this.rtBoxPDialog.Document = this.rtBoxPDocument;
            this.rtBoxPDialog.UseEXDialog = true;
            // 
            // rtBoxPreviewDialog
            // 
            this.rtBoxPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.rtBoxPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.rtBoxPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.rtBoxPreviewDialog.Document = this.rtBoxPDocument;
            this.rtBoxPreviewDialog.Enabled = true;
            this.rtBoxPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("rtBoxPreviewDialog.Icon")));
            this.rtBoxPreviewDialog.Name = "rtBoxPreviewDialog";
            this.rtBoxPreviewDialog.Visible = false;
            // 
            // EditCont
            // 
            this.EditCont.BackColor = System.Drawing.SystemColors.Window;
            this.EditCont.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditCont.Location = new System.Drawing.Point(0, 0);
            this.EditCont.Multiline = true;
            this.EditCont.Name = "EditCont";
            this.EditCont.ReadOnly = true;
            this.EditCont.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.EditCont.Size = new System.Drawing.Size(86, 35);
            this.EditCont.TabIndex = 0;
            // 
            // EditBikou
            // 
            this.EditBikou.BackColor = System.Drawing.SystemColors.Window;
            this.EditBikou.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditBikou.Location = new System.Drawing.Point(0, 0);
            this.EditBikou.Multiline = true;
            this.EditBikou.Name = "EditBikou";
            this.EditBikou.ReadOnly = true;
            this.EditBikou.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.EditBikou.Size = new System.Drawing.Size(58, 35);
            this.EditBikou.TabIndex = 1;
            // 
            // Splitter1
            // 
            this.Splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.Splitter1.Location = new System.Drawing.Point(0, 35);
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.Size = new System.Drawing.Size(182, 4);
            this.Splitter1.TabIndex = 7;
            this.Splitter1.TabStop = false;
            // 
            // PnlLogBase
            // 
            this.PnlLogBase.Controls.Add(this.Splitter2);
            this.PnlLogBase.Controls.Add(this.PnlLogDetail);
            this.PnlLogBase.Controls.Add(this.EditBunrJ);
            this.PnlLogBase.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlLogBase.Location = new System.Drawing.Point(0, 0);
            this.PnlLogBase.Name = "PnlLogBase";
            this.PnlLogBase.Size = new System.Drawing.Size(182, 35);
            this.PnlLogBase.TabIndex = 8;
            // 
            // Splitter2
            // 
            this.Splitter2.Location = new System.Drawing.Point(38, 0);
            this.Splitter2.Name = "Splitter2";
            this.Splitter2.Size = new System.Drawing.Size(3, 35);
            this.Splitter2.TabIndex = 39;
            this.Splitter2.TabStop = false;
            // 
            // PnlLogDetail
            // 
            this.PnlLogDetail.Controls.Add(this.Splitter3);
            this.PnlLogDetail.Controls.Add(this.PnlCont);
            this.PnlLogDetail.Controls.Add(this.PnlBikou);
            this.PnlLogDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlLogDetail.Location = new System.Drawing.Point(38, 0);
            this.PnlLogDetail.Name = "panel1";
            this.PnlLogDetail.Size = new System.Drawing.Size(144, 35);
            this.PnlLogDetail.TabIndex = 38;
            // 
            // Splitter3
            // 
            this.Splitter3.Dock = System.Windows.Forms.DockStyle.Right;
            this.Splitter3.Location = new System.Drawing.Point(83, 0);
            this.Splitter3.Name = "Splitter3";
            this.Splitter3.Size = new System.Drawing.Size(3, 35);
            this.Splitter3.TabIndex = 2;
            this.Splitter3.TabStop = false;
            // 
            // PnlCont
            // 
            this.PnlCont.Controls.Add(this.EditCont);
            this.PnlCont.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlCont.Location = new System.Drawing.Point(0, 0);
            this.PnlCont.Name = "panel2";
            this.PnlCont.Size = new System.Drawing.Size(86, 35);
            this.PnlCont.TabIndex = 38;
            // 
            // PnlBikou
            // 
            this.PnlBikou.Controls.Add(this.EditBikou);
            this.PnlBikou.Dock = System.Windows.Forms.DockStyle.Right;
            this.PnlBikou.Location = new System.Drawing.Point(86, 0);
            this.PnlBikou.Name = "panel3";
            this.PnlBikou.Size = new System.Drawing.Size(58, 35);
            this.PnlBikou.TabIndex = 39;
            // 
            // EditBunrJ
            // 
            this.EditBunrJ.BackColor = System.Drawing.SystemColors.Window;
            this.EditBunrJ.Dock = System.Windows.Forms.DockStyle.Left;
            this.EditBunrJ.Location = new System.Drawing.Point(0, 0);
            this.EditBunrJ.Multiline = true;
            this.EditBunrJ.Name = "EditBunrJ";
            this.EditBunrJ.ReadOnly = true;
            this.EditBunrJ.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.EditBunrJ.Size = new System.Drawing.Size(38, 35);
            this.EditBunrJ.TabIndex = 38;
            // 
            // XLogVw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(959, 599);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "XLogVw";
            this.Text = "XLogVW";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XLogVw_FormClosing);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.PnlBaseMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.tabpEditor.ResumeLayout(false);
            this.BarTextEditor.ResumeLayout(false);
            this.BarTextEditor.PerformLayout();
            this.BarLogTbl.ResumeLayout(false);
            this.BarLogTbl.PerformLayout();
            this.PnlLogBase.ResumeLayout(false);
            this.PnlLogBase.PerformLayout();
            this.PnlLogDetail.ResumeLayout(false);
            this.PnlCont.ResumeLayout(false);
            this.PnlCont.PerformLayout();
            this.PnlBikou.ResumeLayout(false);
            this.PnlBikou.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}

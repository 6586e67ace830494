/*
 * Shows journal rows for one processing run in a grid, with note and remarks boxes and a rich-text
 * editor tab. On load, the highest PROCNUM among JRNL rows is read into the shared
 * AppGlobals.JrnlKonkai, and both run-number boxes are set to it. PrepareSQL and MakeFilter then
 * read the EtHyoujiKaisuu box to restrict the query to that run. They can also add any ERR or LOG
 * rows that come after the run's first JRNL row. Toolbar buttons change the run number or toggle
 * those kinds and reload, while other buttons open related forms filtered by the grid's current
 * code. Splitter positions are saved on closing and restored on Shown, and the chosen editor font
 * index is kept in AppStartup.Network.EditorFontNum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Derives from DataEntryForm and overrides its load, shown, tab-change, SQL-building and
    /// filter hooks.
    /// </summary>
    public class JournalView : DataEntryForm
    {
        /// <summary>
        /// Created in the constructor and also assigned to the base Lib, so both refer to one
        /// DefaultLoginSetup.
        /// </summary>
        public DefaultLoginSetup FrmLib;

        public static Type ViewType = typeof(JournalView);
        public static new JournalView Instance;
        public const int OldPOrderCol = 0;
        public const int OldEdaCol = 1;
        public const int NewPOrderCol = 2;
        public const int NewEdaCol = 3;
        public const int ResultCol = 4;
        public const int FixedRow = 0;
        public static int OldCount = 0;
        public MacroMenuItem EditorFont;
        public MacroMenuItem MS1;
        public MacroMenuItem MSP1;
        public MacroMenuItem DataFont;
        public MacroMenuItem SystemFont;
        /// <summary>
        /// Index into EditorFont.DropDownItems of the checked font; static, so it is shared by
        /// every instance. With the designer order MS1, MSP1, DataFont, SystemFont, the default 2
        /// selects DataFont.
        /// </summary>
        public static int ssEditorFontNum = 2;
        public static SectionTable dSectData = null;
        public static bool KensakuTop = false;
        public static bool KensakuMode = false;
        public static bool BtnSanshouClickBl = false;
        private RichTextBoxFinds RTBsForm;
        public static string rtBoxKensakuStr = "";
        private RichTextBoxStreamType StreamType = RichTextBoxStreamType.PlainText;
        private int FindIndex;
        #region 本体のコードここから

        /// <summary>
        /// デザイナ使用時のコンストラクタ
        /// </summary>
        public JournalView()
        {
            FrmCnt.UseMainMei = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            // Lib is set after InitializeComponent, so designer-time code cannot see it.
            FrmLib = new DefaultLoginSetup();
            Lib = FrmLib;
        }

        /// <summary>
        /// 「このフォーム固有のLoad処理」
        /// 
        /// このLoad時固有の初期化処理を、この中に書いてください。
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            try
            {
                ClickInvoker.SetFill(rtBox, tabpEditor);
                BarGazou.Visible = false;
                MainDh.nvAdd.Visible = false;
                MainDh.nvDel.Visible = false;
                MenuLog.Visible = false;
                MainDh.BarUser.Visible = false;
                // The title bar is rebuilt from this list alone, so any item the base placed there
                // and not listed here is removed.
                BarTitle.Items.Clear();
                BarTitle.Items.AddRange(new ToolStripItem[] { 
                    BtnTitle00,
                    BarBaseSeparator1,
                    BtnKonkai,
                    BtnZenkai,
                    BtnZenzenkai,
                    BtnErrDisp,
                    BtnLogDisp,
                    BtnRedisplay,
                    BtnRenkei,
                    BarBaseSeparator2,
                    BtnUD,
                    BtnLeftRightLeft,
                    BtnLRRight
                });
                // Starts checked because the run-number boxes are filled with the latest run just
                // below.
                BtnKonkai.Checked = true;
                // Binding to MainDh.bSrc makes both boxes follow the current grid row's NOTE and
                // BIKOU columns.
                EditNote.DataBindings.Add("Text", MainDh.bSrc, "NOTE",true, DataSourceUpdateMode.OnPropertyChanged);
                EditBikou.DataBindings.Add("Text", MainDh.bSrc, "BIKOU",true, DataSourceUpdateMode.OnPropertyChanged);
                MainDh.Grid.BackColor = AppGlobals.NoFixReadOnlyColor;
                rtBox.ContextMenuStrip = MenuMain;
                // Highest PROCNUM of KUBU JRNL rows; BtnJrnl_Click, PrepareSQL and MakeFilter all
                // fall back to or offset from this shared value.
                AppGlobals.JrnlKonkai = SqlHelper.GetInt("select Max(PROCNUM) from " + AppStartup.JrnlTbl
                                    + " where KUBU=" + SqlHelper.MojiIns("JRNL"));
                EtHyoujiKaisuu._StrVal = AppGlobals.JrnlKonkai.ToString();
                EtKonkaiKaisuu._StrVal = AppGlobals.JrnlKonkai.ToString();
                // The box's button reloads the view, and Validating rejects text that is not an
                // integer.
                EtHyoujiKaisuu.TEditBtnBtn0.Click += new EventHandler(EtHyoujiKaisuu_Btn0Click);
                EtHyoujiKaisuu.EdtiEdCb0.Validating += new CancelEventHandler(EtHyoujiKaisuu_Validating);
                MenuMain.Items.AddRange(new ToolStripItem[] { EditorFont});
                // MS1 and MSP1 are offered only when AppGlobals.isJapanese is set.
                MS1.Visible = AppGlobals.isJapanese;
                MSP1.Visible = AppGlobals.isJapanese;
                ssEditorFontNum = AppStartup.Network.EditorFontNum;
                // With four font items the last valid index is 3, so a stored value of 4 or more
                // falls back to 2.
                if (ssEditorFontNum > EditorFont.DropDownItems.Count - 1)
                {
                    ssEditorFontNum = 2;
                }
                // All four font items share one handler, which finds the clicked item by comparing
                // it to each drop-down entry.
                DataFont.Click += new System.EventHandler(this.DataFont_Click);
                SystemFont.Click += new System.EventHandler(this.DataFont_Click);
                MS1.Click += new System.EventHandler(this.DataFont_Click);
                MSP1.Click += new System.EventHandler(this.DataFont_Click);
                // Applies the stored font at load by calling the handler as if that item had been
                // clicked.
                DataFont_Click(EditorFont.DropDownItems[ssEditorFontNum], null);
                // The captions show the actual font names taken from the network and system
                // settings.
                DataFont.Text = MessageTranslator.TransMsg(24476) + " (" + AppStartup.Network.FontNameData + ")";
                SystemFont.Text = MessageTranslator.TransMsg(24477) + " (" + AppGlobals.FontNameSys + ")";
                SetHint(EtHyoujiKaisuu.TEditBtnBtn0, MessageTranslator.TransMsg(30302));

                ClickInvoker.SortToolBar(this, PnlHeader);
                //フォーム権限を元に自動的に{ 読取専用 }設定
                if (AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcXJrnlVw))
                {
                    MainDh.Grid.ReadOnly = true;
                    MainDh.Grid.BackColor = AppGlobals.NoFixReadOnlyColor;
                }
                // Runs last so the run-number box and JrnlKonkai already hold the latest run when
                // data is fetched.
                MainDh.GetSiboriData(true);
            }
            catch (Exception ex)
            {
                // Any exception here stops the remaining setup and is shown with a message.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30276), ex);
            }
        }
        /// <summary>
        /// 「このフォーム固有のShown処理」
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Shown(object sender, EventArgs e)
        {
            //前回値呼び出し
            TContRc RcR = new TContRc();
            // IntVal holds the Splitter1 position and FloatVal the Splitter2 position, under the
            // same section and entry that closing writes.
            RcR = CommonLib.GetRc(this.Name, "SplitterDistance", AppGlobals.AttribType.prv);
            // Zero means nothing has been saved yet; Splitter1 then defaults to 100.
            if (RcR.IntVal == 0)
            {
                RcR.IntVal = 100;
            }
            if (RcR.FloatVal == 0)
            {
                // Integer division: a parent 599 pixels wide gives 199.
                RcR.FloatVal = this.Splitter2.Parent.Width / 3;
            }
            this.Splitter1.SplitPosition = RcR.IntVal;
            this.Splitter2.SplitPosition = Convert.ToInt32(RcR.FloatVal);
        }
        /// <summary>
        /// 回数の欄
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EtHyoujiKaisuu_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Keeps focus in the box until its text parses as an integer, after a message is
            // shown.
            if (!EtHyoujiKaisuuCheck(true))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// 
        /// -----------------------------------------------------------------------------------------------
        ///                                     回数のボタンクリック
        /// -----------------------------------------------------------------------------------------------
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EtHyoujiKaisuu_Btn0Click(object sender, EventArgs e)
        {
            Redisplay(0);
        }
        /// <summary>
        /// Trims the text and tries int.TryParse, so empty text or "12a" fails while " 12 " passes;
        /// MsgOn false suppresses the message.
        /// </summary>
        private bool EtHyoujiKaisuuCheck(bool MsgOn = true)
        {
            int A;
            if (!int.TryParse(EtHyoujiKaisuu._StrVal.Trim(), out A))
            {
                if (MsgOn)
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36694));
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// 「閉じる前処理」
        /// 
        /// 特別な処理が必要なForm個別処理は
        /// この中に書いてください。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JournalView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves both splitter positions under this.Name, which the designer sets to "XJrnlVw",
            // and the "SplitterDistance" entry that Each_Shown reads back.
            TContRc r = new TContRc();
            r.UserID = AppGlobals.MyUserID;
            r.Section = this.Name;
            r.Entry = "SplitterDistance";
            r.IntVal = Splitter1.SplitPosition;
            r.FloatVal = Convert.ToDecimal(Splitter2.SplitPosition);
            CommonLib.WriteCntRc(r, AppGlobals.AttribType.prv);
            // Empties the editor box and records the note box width in AppStartup.Network.
            rtBox.Clear();
            AppStartup.Network.JounaltBoxContWidth = EditNote.Width;
        }

        public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.On_TabCntMain_SelectedIndexChanged(sender, e);
            if (TabCntMain.SelectedTab == TabMain)
            {
                // When JrnlKonkai is -1, it is re-read as the highest PROCNUM in the whole table,
                // with no KUBU condition.
                if (AppGlobals.JrnlKonkai == -1)
                {
                    AppGlobals.JrnlKonkai = SqlHelper.GetInt("select Max(PROCNUM) from " + AppStartup.JrnlTbl);
                }
                // The SQL menu is enabled only on the main tab, and the editor font menu only on
                // the other tabs.
                MenuSQL.Enabled = true;
                EditorFont.Enabled = false;
                ActiveDh.nvAdd.Visible = false;
                ActiveDh.nvDel.Visible = false;
            }
            else
            {
                EditorFont.Enabled = true;
                MenuSQL.Enabled = false;
            }
            ClickInvoker.SortToolBar(this, PnlHeader);
        }

        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            if (this != null)
            {
                // Empty text uses JrnlKonkai, and text that does not parse does too, so the
                // subquery always gets an integer.
                string SS = EtHyoujiKaisuu._StrVal.Trim();
                if (TextExtensions.isNull(SS))
                {
                    SS = AppGlobals.JrnlKonkai.ToString();
                }
                int ProcNum;
                if (!int.TryParse(SS, out ProcNum))
                {
                    ProcNum = AppGlobals.JrnlKonkai;
                }
                // Adds a one-row derived table b holding the smallest JID of JRNL rows in the run.
                // For run 12 it appends "(select min(JID) as JID from <journal table> where KUBU=…
                // and PROCNUM=12) b". MakeFilter compares against b.JID.
                FromStr += ",(select min(JID) as JID from " + AppStartup.JrnlTbl
                                + " where KUBU=" + SqlHelper.MojiIns("JRNL")
                                + " and PROCNUM=" + ProcNum + ") b ";
            }
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
        }

        public override string MakeFilter(DataHouseControl Dh)
        {
            string Fil = "";
            // Only the main tab gets the run condition; every other tab passes just the base
            // filter.
            if (TabCntMain.SelectedTab == TabMain)
            {
                int ProcNum;
                if (!int.TryParse(EtHyoujiKaisuu._StrVal.Trim(), out ProcNum))
                {
                    ProcNum = AppGlobals.JrnlKonkai;
                }
                // Base condition: JRNL rows whose PROCNUM is the run in the box, falling back to
                // JrnlKonkai when the box does not parse.
                Fil = SqlHelper.PlusAnd(Fil) + "KUBU=" + SqlHelper.MojiIns("JRNL".ToUpper());
                Fil = SqlHelper.PlusAnd(Fil) + "PROCNUM=" + ProcNum;
                string Wk = "";
                // BtnErrDisp and BtnLogDisp add ERR and LOG rows; with both checked, Wk holds two
                // conditions joined by BetweenOr.
                if (BtnErrDisp.Checked)
                {
                    Wk = "KUBU=" + SqlHelper.MojiIns("ERR");
                }
                if (BtnLogDisp.Checked)
                {
                    Wk = SqlHelper.BetweenOr(Wk, "KUBU=" + SqlHelper.MojiIns("LOG"));
                }
                if (TextExtensions.isNotNull(Wk))
                {
                    // When Wk contains " or ", it is wrapped by Kakko so the following "and"
                    // covers both kinds.
                    if (Wk.Contains(" or "))
                    {
                        Wk = AppStartup.Ui.Kakko(Wk);
                    }
                    // ERR and LOG rows are ORed in when their JID exceeds the run's first JRNL
                    // JID, with no upper bound, so rows from later runs also match.
                    Fil = SqlHelper.BetweenOr(Fil, "(j.JID>b.JID and " + Wk + ")");
                }
            }
            else
            {
                Fil = "";
            }
            return SqlHelper.BetweenAnd(Fil, base.MakeFilter(Dh));
        }


        #endregion

        /// <summary>
        /// Also wired to BtnErrDisp and BtnLogDisp, so toggling either reloads with the new filter.
        /// </summary>
        private void BtnTitle00_Click(object sender, EventArgs e)
        {
            MainDh.GetSiboriData(true);
        }
        /// <summary>
        /// Shared by BtnKonkai, BtnZenkai and BtnZenzenkai; it switches to the main tab first, then
        /// reloads.
        /// </summary>
        public void BtnJrnl_Click(object sender, EventArgs e)
        {
            if (TabCntMain.SelectedTab != TabMain)
            {
                TabCntMain.SelectedTab = TabMain;
            }
            if (sender == BtnKonkai)
            {
                EtHyoujiKaisuu._StrVal = AppGlobals.JrnlKonkai.ToString();
            }
            else if (sender == BtnZenkai)
            {
                // Offsets from the latest run: with JrnlKonkai 15, BtnZenkai shows 14 and
                // BtnZenzenkai shows 13.
                EtHyoujiKaisuu._StrVal = (AppGlobals.JrnlKonkai - 1).ToString();
            }
            else if (sender == BtnZenzenkai)
            {
                EtHyoujiKaisuu._StrVal = (AppGlobals.JrnlKonkai - 2).ToString();
            }
            MainDh.GetSiboriData(true);
        }


        private void BtnJItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only on the main tab, and only with a non-empty code in the grid; otherwise
                // a message is shown.
                if (TabCntMain.SelectedTab != TabMain)
                {
                    return;
                }
                if (ActiveDh.Grid.Code == "")
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30277));
                    return;
                }
                // Opens ItemMasterForm2 filtered by "[Betumei]CODE=" and the quoted current code.
                string W = "[Betumei]CODE=" + SqlHelper.MojiIns(ActiveDh.Grid.Code);
                ClickInvoker.FormShow(ItemMasterForm2.formType, null, W, AppStartup.FileLib.fcMItem, MainForm2.Instance);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);
            }
        }

        private void BtnJSect_Click(object sender, EventArgs e)
        {
            try
            {
                if (TabCntMain.SelectedTab != TabMain)
                {
                    return;
                }
                if (ActiveDh.Grid.Code == "")
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30277));
                    return;
                }
                string W = "";
                SectionTable BU1 = new SectionTable();
                // Reads BUMO from every SeikTbl row for the current code with SKUBU=0. The
                // do/while uses the current row before calling Next.
                if (BU1.GetSQL("select BUMO from " + AppStartup.SeikTbl
                                + " where CODE=" + SqlHelper.MojiIns(ActiveDh.Grid.Code)
                                + " and SKUBU=0"))
                {
                    W = "";
                    do
                    {
                        W += " or [Betumei] BUMO=" + SqlHelper.MojiIns(BU1.Bumo);
                    } while (BU1.Next());
                    // Strips the leading " or ": rows A and B give "([Betumei] BUMO=A or [Betumei]
                    // BUMO=B)" with each value passed through MojiIns. With no rows, W stays
                    // empty.
                    W = W.Remove(0, 4);
                    W = "(" + W + ")";
                }
                ClickInvoker.FormShow(
                    SectionForm.FormType, null, W, AppStartup.FileLib.fcMSect, MainForm2.Instance);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);
            }
        }


        private void BtnJPrts_Click(object sender, EventArgs e)
        {
            string W = "";
            // Shared by BtnPrts and BtnGyakuJnl: BtnPrts filters on "[Betumei]CODE=", and any
            // other sender on "[Betumei]KCODE=".
            if (sender == BtnPrts)
            {
                W = "";
            }
            else
            {
                W = "K";
            }
            try
            {
                if (TabCntMain.SelectedTab != TabMain)
                {
                    return;
                }
                if (ActiveDh.Grid.Code == "")
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30277));
                    return;
                }
                string WW = "[Betumei]" + W + "CODE=" + SqlHelper.MojiIns(ActiveDh.Grid.Code);
                ClickInvoker.FormShow(PartsStructureForm.FormType,
                    null,
                    WW,
                    AppStartup.FileLib.fcMPrts,
                    MainForm2.Instance);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);
            }
        }



        private void BtnJSeik_Click(object sender, EventArgs e)
        {
            try
            {
                if (TabCntMain.SelectedTab != TabMain)
                {
                    return;
                }
                if (ActiveDh.Grid.Code == "")
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30277));
                    return;
                }
                string W = "[Betumei]CODE=" + SqlHelper.MojiIns(ActiveDh.Grid.Code);
                // DispToday(false) is called on MrpForm only when FormShow returns a form.
                if (ClickInvoker.FormShow(MrpForm.FormType,
                        null, W, AppStartup.FileLib.fcPSeik, MainForm2.Instance)!= null)
                {
                    MrpForm.Instance.DispToday(false);
                }
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);
            }
        }


        private void BtnJZaik_Click(object sender, EventArgs e)
        {
            try
            {
                if (TabCntMain.SelectedTab != TabMain)
                {
                    return;
                }
                if (ActiveDh.Grid.Code == "")
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30277));
                    return;
                }
                string W = "[Betumei]CODE=" + SqlHelper.MojiIns(ActiveDh.Grid.Code);
                // Opens QZaikForm filtered by the current code, in the same way as the item form.
                ClickInvoker.FormShow(QZaikForm.FormType, null, W, AppStartup.FileLib.fcQZaik, MainForm2.Instance);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);
            }
        }

        private void BtnLRClick(object sender, EventArgs e)
        { }
       
        public void DataFont_Click(object sender, System.EventArgs e)
        {
            string Name = "";
            double Size = 0;
            // Unchecks every item and records the index of the one that raised the click; if the
            // sender matches no item, the index is left unchanged.
            for (int i = 0; i < EditorFont.DropDownItems.Count; i++)
            {
                if ((MacroMenuItem)EditorFont.DropDownItems[i] == sender)
                {
                    ssEditorFontNum = i;
                }
                (EditorFont.DropDownItems[i] as MacroMenuItem).Checked = false;
            }
            // The item's Name selects the font; the size is cut to an int, so 10.5 becomes 10, and
            // the current style is kept.
            AppStartup.Ui.GetEditorFont((sender as MacroMenuItem).Name, out Name, out Size);
            (sender as MacroMenuItem).Checked = true;
            rtBox.Font = new System.Drawing.Font(Name, (int)Size, rtBox.Font.Style);
            // Stores the index so the next load restores this choice.
            AppStartup.Network.EditorFontNum = ssEditorFontNum;
        }

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TabPage tabpEditor;
        public StatefulToolStrip JournalToolBar;
        public MacroButton BtnKonkai;
        public MacroButton BtnZenkai;
        public MacroButton BtnZenzenkai;
        public MacroButton BtnItem;
        public MacroButton BtnSect;
        public MacroButton BtnPrts;
        public MacroButton BtnGyakuJnl;
        public MacroButton BtnSeik;
        public MacroButton BtnZaik;
        public System.Windows.Forms.Panel pnlJrnlBase;
        public System.Windows.Forms.Panel Panel4;
        public System.Windows.Forms.Panel Panel3;
        public TTextBox EditNote;
        public TTextBox EditBikou;
        public System.Windows.Forms.Splitter Splitter2;
        public System.Windows.Forms.Splitter Splitter1;
        /// <summary>
        /// Set once on load to the latest run and not read back in this form.
        /// </summary>
        public TextBoxWithLabel EtKonkaiKaisuu;
        /// <summary>
        /// Holds the run number that PrepareSQL and MakeFilter read, checked by Validating and
        /// reset by the run buttons.
        /// </summary>
        public TextBoxWithButton EtHyoujiKaisuu;
        public System.Windows.Forms.OpenFileDialog FileDlg;
        public System.Drawing.Printing.PrintDocument rtBoxPDocument;
        public System.Windows.Forms.PrintDialog rtBoxPDialog;
        public System.Windows.Forms.PrintPreviewDialog rtBoxPreviewDialog;
        /// <summary>
        /// Fills the editor tab, uses the font chosen in DataFont_Click and is cleared on closing.
        /// </summary>
        public PrintableRichTextBox rtBox;
        public MacroButton BtnErrDisp;
        public MacroButton BtnLogDisp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers. BtnKonkai, BtnZenkai and BtnZenzenkai go to
        /// BtnJrnl_Click, the ERR and LOG toggles to BtnTitle00_Click, and BtnPrts and BtnGyakuJnl
        /// to BtnJPrts_Click. The EditorFont drop-down order fixes the indexes that ssEditorFontNum
        /// uses. The form Name set here is the settings section used for the splitter positions.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalView));
            this.tabpEditor = new System.Windows.Forms.TabPage();
            this.rtBox = new PrintableRichTextBox();
            this.JournalToolBar = new StatefulToolStrip();
            this.BtnKonkai = new MacroButton();
            this.BtnZenkai = new MacroButton();
            this.BtnZenzenkai = new MacroButton();
            this.BtnErrDisp = new MacroButton();
            this.BtnLogDisp = new MacroButton();
            this.BtnItem = new MacroButton();
            this.BtnSect = new MacroButton();
            this.BtnPrts = new MacroButton();
            this.BtnGyakuJnl = new MacroButton();
            this.BtnSeik = new MacroButton();
            this.BtnZaik = new MacroButton();
            this.EditorFont = new MacroMenuItem();
            this.MS1 = new MacroMenuItem();
            this.MSP1 = new MacroMenuItem();
            this.DataFont = new MacroMenuItem();
            this.SystemFont = new MacroMenuItem();
            this.pnlJrnlBase = new System.Windows.Forms.Panel();
            this.Panel4 = new System.Windows.Forms.Panel();
            this.Splitter2 = new System.Windows.Forms.Splitter();
            this.EditNote = new TTextBox();
            this.EditBikou = new TTextBox();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.EtKonkaiKaisuu = new TextBoxWithLabel();
            this.EtHyoujiKaisuu = new TextBoxWithButton();
            this.Splitter1 = new System.Windows.Forms.Splitter();
            this.FileDlg = new System.Windows.Forms.OpenFileDialog();
            this.rtBoxPDocument = new System.Drawing.Printing.PrintDocument();
            this.rtBoxPDialog = new System.Windows.Forms.PrintDialog();
            this.rtBoxPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.tabpEditor.SuspendLayout();
            this.JournalToolBar.SuspendLayout();
            this.pnlJrnlBase.SuspendLayout();
            this.Panel4.SuspendLayout();
            this.Panel3.SuspendLayout();
            this.SuspendLayout();

            this.DPanelSQL.Location = new System.Drawing.Point(456, 361);
            this.DPanelSQL.Margin = new System.Windows.Forms.Padding(4);
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);

            this.DockPanelCondition.Margin = new System.Windows.Forms.Padding(4);

            this.PnlHeader.Controls.Add(this.JournalToolBar);
            this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
            this.PnlHeader.Size = new System.Drawing.Size(898, 41);
            this.PnlHeader.Controls.SetChildIndex(this.JournalToolBar, 0);

            this.TabCntMain.Controls.Add(this.tabpEditor);
            this.TabCntMain.Margin = new System.Windows.Forms.Padding(4);
            this.TabCntMain.SelectedIndexChanged += new System.EventHandler(this.On_TabCntMain_SelectedIndexChanged);
            this.TabCntMain.Controls.SetChildIndex(this.tabpEditor, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);

            this.TabMain.Controls.Add(this.Splitter1);
            this.TabMain.Controls.Add(this.pnlJrnlBase);
            this.TabMain.Margin = new System.Windows.Forms.Padding(4);
            this.TabMain.Padding = new System.Windows.Forms.Padding(4);
            this.TabMain.Controls.SetChildIndex(this.pnlJrnlBase, 0);
            this.TabMain.Controls.SetChildIndex(this.Splitter1, 0);
            this.TabMain.Controls.SetChildIndex(this.PnlBaseMain, 0);

            this.PnlBaseMain.Location = new System.Drawing.Point(4, 108);
            this.PnlBaseMain.Margin = new System.Windows.Forms.Padding(2);
            this.PnlBaseMain.Size = new System.Drawing.Size(148, 0);

            this.TabSub.Margin = new System.Windows.Forms.Padding(4);
            this.TabSub.Padding = new System.Windows.Forms.Padding(4);

            this.PnlBaseSub.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseSub.Size = new System.Drawing.Size(148, 96);

            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);

            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);

            this.tabpEditor.Controls.Add(this.rtBox);
            this.tabpEditor.Location = new System.Drawing.Point(4, 22);
            this.tabpEditor.Name = "tabpEditor";
            this.tabpEditor.Padding = new System.Windows.Forms.Padding(3);
            this.tabpEditor.Size = new System.Drawing.Size(156, 104);
            this.tabpEditor.TabIndex = 0;
            this.tabpEditor.Text = MessageTranslator.TransMsg(3879);
            this.tabpEditor.UseVisualStyleBackColor = true;

            this.rtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBox.Location = new System.Drawing.Point(3, 3);
            this.rtBox.Name = "rtBox";
            this.rtBox.Size = new System.Drawing.Size(150, 98);
            this.rtBox.TabIndex = 26;
            this.rtBox.Text = "";

            this.JournalToolBar._AllUpOnClosing = false;
            this.JournalToolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.JournalToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.BtnKonkai,
                this.BtnZenkai,
                this.BtnZenzenkai,
                this.BtnErrDisp,
                this.BtnLogDisp,
                this.BtnItem,
                this.BtnSect,
                this.BtnPrts,
                this.BtnGyakuJnl,
                this.BtnSeik,
                this.BtnZaik});
            this.JournalToolBar.Location = new System.Drawing.Point(373, 2);
            this.JournalToolBar.Name = "ttsJrnl";
            this.JournalToolBar.Size = new System.Drawing.Size(540, 25);
            this.JournalToolBar.TabIndex = 30;
            this.JournalToolBar.Text = "ttStrp2";

            this.BtnKonkai.AccessibleName = "NAUPJNL";
            this.BtnKonkai.CheckOnClick = true;
            this.BtnKonkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKonkai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKonkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnKonkai.Image")));
            this.BtnKonkai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKonkai.Name = "BtnKonkai";
            this.BtnKonkai.Size = new System.Drawing.Size(81, 22);
            this.BtnKonkai.Text = MessageTranslator.TransMsg(30279);
            this.BtnKonkai.ToolTipText = MessageTranslator.TransMsg(30280);
            this.BtnKonkai.Click += new System.EventHandler(this.BtnJrnl_Click);

            this.BtnZenkai.AccessibleName = "NAUPJNL";
            this.BtnZenkai.CheckOnClick = true;
            this.BtnZenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZenkai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnZenkai.Image")));
            this.BtnZenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZenkai.Name = "BtnZenkai";
            this.BtnZenkai.Size = new System.Drawing.Size(33, 22);
            this.BtnZenkai.Text = MessageTranslator.TransMsg(3721);
            this.BtnZenkai.ToolTipText = MessageTranslator.TransMsg(30281);
            this.BtnZenkai.Click += new System.EventHandler(this.BtnJrnl_Click);

            this.BtnZenzenkai.AccessibleName = "NAUPJNL";
            this.BtnZenzenkai.CheckOnClick = true;
            this.BtnZenzenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZenzenkai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZenzenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnZenzenkai.Image")));
            this.BtnZenzenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZenzenkai.Name = "BtnZenzenkai";
            this.BtnZenzenkai.Size = new System.Drawing.Size(45, 22);
            this.BtnZenzenkai.Text = MessageTranslator.TransMsg(24466);
            this.BtnZenzenkai.ToolTipText = MessageTranslator.TransMsg(30282);
            this.BtnZenzenkai.Click += new System.EventHandler(this.BtnJrnl_Click);

            this.BtnErrDisp.AccessibleName = "";
            this.BtnErrDisp.CheckOnClick = true;
            this.BtnErrDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnErrDisp.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnErrDisp.Image = ((System.Drawing.Image)(resources.GetObject("BtnErrDisp.Image")));
            this.BtnErrDisp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnErrDisp.Name = "BtnErrDisp";
            this.BtnErrDisp.Size = new System.Drawing.Size(33, 22);
            this.BtnErrDisp.Text = MessageTranslator.TransMsg(36696);
            this.BtnErrDisp.ToolTipText = MessageTranslator.TransMsg(36697);
            this.BtnErrDisp.Click += new System.EventHandler(this.BtnTitle00_Click);

            this.BtnLogDisp.AccessibleName = "";
            this.BtnLogDisp.CheckOnClick = true;
            this.BtnLogDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLogDisp.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnLogDisp.Image = ((System.Drawing.Image)(resources.GetObject("BtnLogDisp.Image")));
            this.BtnLogDisp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLogDisp.Name = "BtnLogDisp";
            this.BtnLogDisp.Size = new System.Drawing.Size(36, 22);
            this.BtnLogDisp.Text = MessageTranslator.TransMsg(36698);
            this.BtnLogDisp.ToolTipText = MessageTranslator.TransMsg(36699);
            this.BtnLogDisp.Click += new System.EventHandler(this.BtnTitle00_Click);

            this.BtnItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnItem.Image = ((System.Drawing.Image)(resources.GetObject("BtnItem.Image")));
            this.BtnItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnItem.Name = "BtnItem";
            this.BtnItem.Size = new System.Drawing.Size(46, 22);
            this.BtnItem.Text = MessageTranslator.TransMsg(5592);
            this.BtnItem.ToolTipText = MessageTranslator.TransMsg(30283);
            this.BtnItem.Click += new System.EventHandler(this.BtnJItem_Click);

            this.BtnSect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSect.Image = ((System.Drawing.Image)(resources.GetObject("BtnSect.Image")));
            this.BtnSect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSect.Name = "BtnSect";
            this.BtnSect.Size = new System.Drawing.Size(57, 22);
            this.BtnSect.Text = MessageTranslator.TransMsg(1916);
            this.BtnSect.ToolTipText = MessageTranslator.TransMsg(30284);
            this.BtnSect.Click += new System.EventHandler(this.BtnJSect_Click);

            this.BtnPrts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrts.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrts.Image")));
            this.BtnPrts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrts.Name = "BtnPrts";
            this.BtnPrts.Size = new System.Drawing.Size(45, 22);
            this.BtnPrts.Text = MessageTranslator.TransMsg(4651);
            this.BtnPrts.ToolTipText = MessageTranslator.TransMsg(30285);
            this.BtnPrts.Click += new System.EventHandler(this.BtnJPrts_Click);

            this.BtnGyakuJnl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnGyakuJnl.Image = ((System.Drawing.Image)(resources.GetObject("BtnGyakuJnl.Image")));
            this.BtnGyakuJnl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGyakuJnl.Name = "BtnGyakuJnl";
            this.BtnGyakuJnl.Size = new System.Drawing.Size(45, 22);
            this.BtnGyakuJnl.Text = MessageTranslator.TransMsg(28302);
            this.BtnGyakuJnl.ToolTipText = MessageTranslator.TransMsg(30286);
            this.BtnGyakuJnl.Click += new System.EventHandler(this.BtnJPrts_Click);

            this.BtnSeik.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSeik.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeik.Image")));
            this.BtnSeik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSeik.Name = "BtnSeik";
            this.BtnSeik.Size = new System.Drawing.Size(45, 22);
            this.BtnSeik.Text = MessageTranslator.TransMsg(24524);
            this.BtnSeik.ToolTipText = MessageTranslator.TransMsg(30287);
            this.BtnSeik.Click += new System.EventHandler(this.BtnJSeik_Click);

            this.BtnZaik.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZaik.Image = ((System.Drawing.Image)(resources.GetObject("BtnZaik.Image")));
            this.BtnZaik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZaik.Name = "BtnZaik";
            this.BtnZaik.Size = new System.Drawing.Size(33, 22);
            this.BtnZaik.Text = MessageTranslator.TransMsg(3726);
            this.BtnZaik.ToolTipText = MessageTranslator.TransMsg(30288);
            this.BtnZaik.Click += new System.EventHandler(this.BtnJZaik_Click);

            this.EditorFont.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.MS1,
                this.MSP1,
                this.DataFont,
                this.SystemFont});
            this.EditorFont.Name = "EditorFont";
            this.EditorFont.Size = new System.Drawing.Size(157, 22);
            this.EditorFont.Text = MessageTranslator.TransMsg(24475);

            this.MS1.Name = "MS1";
            this.MS1.Size = new System.Drawing.Size(241, 22);
            this.MS1.Text = MessageTranslator.TransMsg(1172);

            this.MSP1.Name = "MSP1";
            this.MSP1.Size = new System.Drawing.Size(241, 22);
            this.MSP1.Text = MessageTranslator.TransMsg(622);

            this.DataFont.Name = "DataFont";
            this.DataFont.Size = new System.Drawing.Size(241, 22);
            this.DataFont.Text = MessageTranslator.TransMsg(24476);

            this.SystemFont.Name = "SystemFont";
            this.SystemFont.Size = new System.Drawing.Size(241, 22);
            this.SystemFont.Text = MessageTranslator.TransMsg(30289);

            this.pnlJrnlBase.Controls.Add(this.Panel4);
            this.pnlJrnlBase.Controls.Add(this.Panel3);
            this.pnlJrnlBase.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlJrnlBase.Location = new System.Drawing.Point(4, 4);
            this.pnlJrnlBase.Name = "pnlJrnlBase";
            this.pnlJrnlBase.Size = new System.Drawing.Size(148, 100);
            this.pnlJrnlBase.TabIndex = 0;

            this.Panel4.Controls.Add(this.Splitter2);
            this.Panel4.Controls.Add(this.EditBikou);
            this.Panel4.Controls.Add(this.EditNote);
            this.Panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel4.Location = new System.Drawing.Point(134, 0);
            this.Panel4.Name = "Panel4";
            this.Panel4.Size = new System.Drawing.Size(14, 100);
            this.Panel4.TabIndex = 1;

            this.Splitter2.Location = new System.Drawing.Point(188, 0);
            this.Splitter2.Name = "Splitter2";
            this.Splitter2.Size = new System.Drawing.Size(3, 100);
            this.Splitter2.TabIndex = 2;
            this.Splitter2.TabStop = false;

            this.EditBikou.BackColor = System.Drawing.SystemColors.Window;
            this.EditBikou.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EditBikou.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditBikou.Location = new System.Drawing.Point(188, 0);
            this.EditBikou.Name = "EditBikou";
            this.EditBikou.Multiline = true;
            this.EditBikou.ReadOnly = true;
            this.EditBikou.Padding = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.EditBikou.Size = new System.Drawing.Size(0, 100);
            this.EditBikou.TabIndex = 1;

            this.EditNote.BackColor = System.Drawing.SystemColors.Window;
            this.EditNote.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EditNote.Dock = System.Windows.Forms.DockStyle.Left;
            this.EditNote.Location = new System.Drawing.Point(0, 0);
            this.EditNote.Name = "EditNote";
            this.EditNote.Multiline = true;
            this.EditNote.ReadOnly = true;
            this.EditNote.Padding = new System.Windows.Forms.Padding(3);
            this.EditNote.Size = new System.Drawing.Size(188, 100);
            this.EditNote.TabIndex = 0;

            this.Panel3.Controls.Add(this.EtKonkaiKaisuu);
            this.Panel3.Controls.Add(this.EtHyoujiKaisuu);
            this.Panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.Panel3.Location = new System.Drawing.Point(0, 0);
            this.Panel3.Name = "Panel3";
            this.Panel3.Size = new System.Drawing.Size(134, 100);
            this.Panel3.TabIndex = 0;

            this.EtKonkaiKaisuu.EditorWidth = 100;
            this.EtKonkaiKaisuu._Caption = MessageTranslator.TransMsg(24472);
            this.EtKonkaiKaisuu._FieldType = AppGlobals.TFieldType.ftUnknown;
            this.EtKonkaiKaisuu._ImeMode = System.Windows.Forms.ImeMode.Close;
            this.EtKonkaiKaisuu._LblPos = AppGlobals.EditLabelPos.Upper;
            this.EtKonkaiKaisuu.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EtKonkaiKaisuu.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EtKonkaiKaisuu._PropertyName = "";
            this.EtKonkaiKaisuu._RowCount = 0;
            this.EtKonkaiKaisuu._StrVal = "";
            this.EtKonkaiKaisuu._UseSSBinding = false;
            this.EtKonkaiKaisuu.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EtKonkaiKaisuu.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EtKonkaiKaisuu.Location = new System.Drawing.Point(12, 54);
            this.EtKonkaiKaisuu.Name = "EtKonkaiKaisuu";
            this.EtKonkaiKaisuu.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EtKonkaiKaisuu.Size = new System.Drawing.Size(100, 40);
            this.EtKonkaiKaisuu.TabIndex = 3;
            this.EtKonkaiKaisuu.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EtKonkaiKaisuu.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EtKonkaiKaisuu.TxBxForeColor = System.Drawing.SystemColors.ControlText;

            this.EtHyoujiKaisuu.EditorWidth = 78;
            this.EtHyoujiKaisuu._Caption = MessageTranslator.TransMsg(30290);
            this.EtHyoujiKaisuu._FieldType = AppGlobals.TFieldType.ftUnknown;
            this.EtHyoujiKaisuu._Image = global::BRABERIO.Properties.Resources.Hiraku;
            this.EtHyoujiKaisuu._ImeMode = System.Windows.Forms.ImeMode.Close;
            this.EtHyoujiKaisuu._LblPos = AppGlobals.EditLabelPos.Upper;
            this.EtHyoujiKaisuu.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EtHyoujiKaisuu.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EtHyoujiKaisuu._PropertyName = "";
            this.EtHyoujiKaisuu._RowCount = 0;
            this.EtHyoujiKaisuu._StrVal = "";
            this.EtHyoujiKaisuu._UseSSBinding = false;
            this.EtHyoujiKaisuu.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EtHyoujiKaisuu.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EtHyoujiKaisuu.Location = new System.Drawing.Point(12, 0);
            this.EtHyoujiKaisuu.Name = "EtHyoujiKaisuu";
            this.EtHyoujiKaisuu.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EtHyoujiKaisuu.Size = new System.Drawing.Size(100, 33);
            this.EtHyoujiKaisuu.TabIndex = 2;
            this.EtHyoujiKaisuu.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EtHyoujiKaisuu.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EtHyoujiKaisuu.TxBxForeColor = System.Drawing.SystemColors.ControlText;

            this.Splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.Splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.Splitter1.Location = new System.Drawing.Point(4, 104);
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.Size = new System.Drawing.Size(148, 4);
            this.Splitter1.TabIndex = 1;
            this.Splitter1.TabStop = false;

            this.FileDlg.FileName = "openFileDialog1";

            this.rtBoxPDialog.Document = this.rtBoxPDocument;
            this.rtBoxPDialog.UseEXDialog = true;

            this.rtBoxPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.rtBoxPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.rtBoxPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.rtBoxPreviewDialog.Document = this.rtBoxPDocument;
            this.rtBoxPreviewDialog.Enabled = true;
            this.rtBoxPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("rtBoxPreviewDialog.Icon")));
            this.rtBoxPreviewDialog.Name = "rtBoxPreviewDialog";
            this.rtBoxPreviewDialog.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(898, 599);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "XJrnlVw";
            this.Text = "XJrnlVw";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JournalView_FormClosing);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.tabpEditor.ResumeLayout(false);
            this.JournalToolBar.ResumeLayout(false);
            this.JournalToolBar.PerformLayout();
            this.pnlJrnlBase.ResumeLayout(false);
            this.Panel4.ResumeLayout(false);
            this.Panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Runs a slip print and export screen that works in two variants, chosen by whether the form's
 * Name is "PrinSagy". Each_Load binds the tab data houses and registers button permissions.
 * Toolbar toggles are kept consistent by MentBtnsChecked and turned into SQL by PrepareSQL and
 * _MakeFilter each time Redisplay runs. WriteDenp is the main path: it drops rows that fail the
 * approval or price rules, marks the target slip rows with PSUMI 'Z' and commits that mark, then
 * writes CSV files for an Excel template or for mail. funcWriteCSV then either applies
 * slipProcessor.Kousin to the rows or puts back the PSUMI values saved in the ChangeDb snapshot
 * tables. The Org* fields hold a snapshot of the button states so that ReSetBtnsChecked can
 * restore them.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using BRABERIO.Properties;

// 発注書印刷、製番確認書印刷
// FrmName：PrinSagy
namespace OrderEntry
{
    /// <summary>
    /// Members such as MainDh, ActiveDh, SqlHelper, SystemSettings, ClickInvoker and Redisplay are
    /// not declared in this class, so they come from DataEntryForm or one of its ancestors.
    /// </summary>
    public class PrinSagyForm : DataEntryForm
    {
        /// <summary>
        /// Passed as the owner argument when WriteVendorMailCsv creates genpDh the first time it
        /// runs.
        /// </summary>
        public static PrinSagyForm Instance;

        /// <summary>
        /// Created in the constructor and also stored in the inherited Lib member, so base code and
        /// this class share the same instance.
        /// </summary>
        public FormLibraryDefault FrmLib;

        /// <summary>
        /// ProdDh, MateDh and InfoDh are bound in Each_Load with indexes 2, 3 and 4 and MainDh as
        /// parent. HikiDh is bound only in the PrinSagy variant and stays null otherwise, which is
        /// why WriteDenp checks it for null before reading UserSQLList.
        /// </summary>
        public DataHouseControl ProdDh;
        public DataHouseControl MateDh;
        public DataHouseControl InfoDh;
        public DataHouseControl HikiDh;

        /// <summary>
        /// Built in Each_Load from SystemSettings. It stays null until then, and every update
        /// action (Kousin, SetSaihakkou, SetDDateToday) goes through it.
        /// </summary>
        SlipProcessor slipProcessor;

        /// <summary>
        /// True when the form's Name equals "PrinSagy", the name InitializeComponent assigns.
        /// Each_Load and MentBtnsChecked both recompute it. It decides whether TabHiki is kept and
        /// which permission functions (fcPrinS_* or fcPrinM_*) apply to the selection buttons.
        /// </summary>
        private bool isPrinSagy;

        /// <summary>
        /// These fields hide the base members of the same names. SetOrgBtnsChecked fills them with
        /// the toggle states from before a click, and ReSetBtnsChecked copies them back onto the
        /// buttons.
        /// </summary>
        new public bool OrgBtnSagyouChecked = false;
        new public bool OrgBtnHatuChecked = false;
        new public bool OrgBtnGaiChecked = false;
        new public bool OrgBtnShikyuChecked = false;
        new public bool OrgBtnPrintedChecked = false;
        new public bool OrgBtnChoukiChecked = false;
        new public bool OrgBtnBunnouChecked = false;
        new public bool OrgBtnMiChakushuChecked = false;
        new public bool OrgBtnMailNasiChecked = false;
        new public bool OrgBtnMailAriChecked = false;

        /// <summary>
        /// Created in Each_Load rather than in the designer. Its click runs PrintStatusClear_Click,
        /// which resets every PSUMI 'Z' row in the slip table.
        /// </summary>
        private MacroMenuItem menuPrintClear;

        /// <summary>
        /// Read only after a mail send in WriteDenp. When true, AppGlobals.AutoTask.On is cleared
        /// around EndMailMsg and then set back to true.
        /// </summary>
        public bool PrintKobetu = false;

        /// <summary>
        /// Created lazily by the first WriteVendorMailCsv call and reused afterwards. It is rebound
        /// to a different per-vendor table on each loop pass.
        /// </summary>
        private DataHouseControl genpDh;

        /// <summary>
        /// Owns the MacroButtons and MacroMenuItem created with it in InitializeComponent. Dispose
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;//デザイン用

        #region Designer
        private System.Windows.Forms.TabPage TabProd;
        private SplitPanelControl PnlBaseProd;
        private System.Windows.Forms.TabPage TabInfo;
        private SplitPanelControl PnlBaseInfo;
        private System.Windows.Forms.TabPage TabMate;
        private SplitPanelControl PnlBaseMate;
        /// <summary>
        /// Holds BtnPrinted, BtnBunnou, BtnMiChakushu, BtnSaihakkou, a separator, BtnChouki and
        /// BtnToday. All of these start invisible in InitializeComponent.
        /// </summary>
        private SingleButtonToolBar BarSonota;
        public MacroButton BtnKout;
        private MacroButton BtnBunnou;
        private MacroButton BtnMiChakushu;
        private MacroMenuItem MenuKoushin;
        private MacroButton BtnSaihakkou;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private MacroButton BtnChouki;
        private MacroButton BtnToday;
        private MacroButton BtnPrinted;
        private System.Windows.Forms.TabPage TabHiki;
        private SplitPanelControl PnlBaseHiki;
        private SplitPanelControl PnlBaseHTmp;
        /// <summary>
        /// Holds the four category toggles BtnHatu, BtnSagyou, BtnGai and BtnShikyu. WriteDenp
        /// refuses to run unless ClickInvoker.IsChecked reports at least one of them on, and
        /// TabChanged disables the bar on the HikiDh tab.
        /// </summary>
        public StatefulToolStrip BarSelect;
        public MacroButton BtnHatu;
        public MacroButton BtnSagyou;
        public MacroButton BtnGai;
        public MacroButton BtnShikyu;
        /// <summary>
        /// Holds the two mail filter toggles and the two output buttons. MentBtnsChecked enables
        /// BtnIkkatuSousin only while BtnMailAri is checked.
        /// </summary>
        private StatefulToolStrip BarPrint;
        public MacroButton BtnMailNasi;
        public MacroButton BtnMailAri;
        public MacroButton BtnPrint;
        public MacroButton BtnIkkatuSousin;
        #endregion

        #region Form
        /// <summary>
        /// Sets the FrmCnt layout switches before InitializeComponent builds the controls. It then
        /// replaces Lib with a FormLibraryDefault.
        /// </summary>
        public PrinSagyForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBtnKousei = false;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();

            FrmLib = new FormLibraryDefault();
            this.Lib = FrmLib;
        }

        public override void Each_Load(object sender, System.EventArgs e)
        {
            // Skipped in the designer, because the data house binding below needs runtime
            // services.
            if (base.DesignMode)
            {
                return;
            }
            // Each SetAllDh call stores a new data house in the ref field and ties it to its tab
            // and split panel. These three share MainDh as parent.
            this.SetAllDh(ref this.ProdDh, this.MainDh, 2, this.TabProd, true, PnlBaseProd.Panel1, PnlBaseProd.Panel2, PnlBaseProd, true, true);
            this.SetAllDh(ref this.MateDh, this.MainDh, 3, this.TabMate, true, PnlBaseMate.Panel1, PnlBaseMate.Panel2, PnlBaseMate, true, true);
            this.SetAllDh(ref this.InfoDh, this.MainDh, 4, this.TabInfo, true, PnlBaseInfo.Panel1, PnlBaseInfo.Panel2, PnlBaseInfo, true, true);
            this.slipProcessor = new SlipProcessor(this.SystemSettings);
            // The variant is chosen here, once per load. Everything below depends on the designer
            // name having survived or been changed before Load.
            this.isPrinSagy = (base.Name == "PrinSagy");
            if (this.isPrinSagy)
            {
                // HikiDh gets index 1 and no parent data house, unlike the other three.
                this.SetAllDh(ref this.HikiDh, null, 1, this.TabHiki, true, PnlBaseHiki.Panel1, PnlBaseHiki.Panel2, PnlBaseHiki, true, true);
                // A suffix ("S" here, "M" in the else branch) is appended to each button name
                // before the name is used as a permission key. Each variant therefore registers
                // its own entries, for example "BtnSagyouS" mapped to fcPrinS_Sagy.
                this.BtnSagyou.Name = this.BtnSagyou.Name + "S";
                this.BtnHatu.Name = this.BtnHatu.Name + "S";
                this.BtnGai.Name = this.BtnGai.Name + "S";
                this.BtnShikyu.Name = this.BtnShikyu.Name + "S";
                this.BtnToday.Name = this.BtnToday.Name + "S";
                PermissionChecker.SetObjFunc(this.BtnSagyou.Name, Fields.fcPrinS_Sagy);
                PermissionChecker.SetObjFunc(this.BtnHatu.Name, Fields.fcPrinS_Hatu);
                PermissionChecker.SetObjFunc(this.BtnGai.Name, Fields.fcPrinS_Gai);
                PermissionChecker.SetObjFunc(this.BtnShikyu.Name, Fields.fcPrinS_Shikyu);
                PermissionChecker.SetObjFunc(this.BtnToday.Name, Fields.fcPrinS_Honjitu);
            }
            else
            {
                // Removing the tab means SetActiveDh can never select HikiDh in this variant, so
                // HikiDh stays null.
                this.TabCntMain.TabPages.Remove(this.TabHiki);
                this.BtnSagyou.Name = this.BtnSagyou.Name + "M";
                this.BtnHatu.Name = this.BtnHatu.Name + "M";
                this.BtnGai.Name = this.BtnGai.Name + "M";
                this.BtnShikyu.Name = this.BtnShikyu.Name + "M";
                this.BtnToday.Name = this.BtnToday.Name + "M";
                PermissionChecker.SetObjFunc(this.BtnSagyou.Name, Fields.fcPrinM_Sagy);
                PermissionChecker.SetObjFunc(this.BtnHatu.Name, Fields.fcPrinM_Hatu);
                PermissionChecker.SetObjFunc(this.BtnGai.Name, Fields.fcPrinM_Gai);
                PermissionChecker.SetObjFunc(this.BtnShikyu.Name, Fields.fcPrinM_Shikyu);
                PermissionChecker.SetObjFunc(this.BtnToday.Name, Fields.fcPrinM_Honjitu);
            }
            // Registers the bars and the active DesName bar with ClickInvoker, so that its
            // IsChecked and OffAllBtns calls can operate on them later.
            this.ClickInvoker.ZokuseiSet(this.BarSelect);
            this.ClickInvoker.ZokuseiSet(this.BarSonota);
            this.ClickInvoker.ZokuseiSet(this.ActiveDh.BarDesName);
            // MenuKoushin is created by the designer but not placed anywhere. It goes in as the
            // first item of the data management menu.
            this.MenuDataKanri.DropDownItems.Insert(0, this.MenuKoushin);
            this.SystemSettings.SetHint(this.BtnPrint, this.SystemSettings.KeyMainBtn);
            this.BarSonota.BtnV.Image = global::BRABERIO.Properties.Resources.Sonota;
            this.SetHint(this.BarSonota.BtnV, MessageTranslator.TransMsg(32860));
            // This form hides and disables the shared action bar. Its own bars take that role.
            this.BarDousa.Enabled = false;
            this.BarDousa.Visible = false;
            // Shows the configured shortcut keys as hints. These are the same keys that
            // TX00_KeyDown maps to the category buttons.
            this.SystemSettings.SetHint(this.BtnSagyou, this.SystemSettings.KeyKansei);
            this.SystemSettings.SetHint(this.BtnHatu, this.SystemSettings.KeyHatu);
            this.SystemSettings.SetHint(this.BtnGai, this.SystemSettings.KeyGai);
            this.SystemSettings.SetHint(this.BtnShikyu, this.SystemSettings.KeyShikyu);

            this.menuPrintClear = new MacroMenuItem(MessageTranslator.TransMsg(41459));
            // Inserted just before the last entry of MenuDataKanri, not appended at the end.
            this.MenuDataKanri.DropDownItems.Insert(this.MenuDataKanri.DropDownItems.Count - 1, this.menuPrintClear);
            menuPrintClear.Click += new System.EventHandler(this.PrintStatusClear_Click);
            // The clear action is allowed under either of the two print functions, fcPrinMate or
            // fcPrinSagy.
            this.PermissionChecker.SetObjFunc("MenuPrintClear", new FuncItem[] { Fields.fcPrinMate, Fields.fcPrinSagy });
            menuPrintClear.ToolTipText = MessageTranslator.TransMsg(41460);
            menuPrintClear.Name = "PrintStatusClear";
        }

        public override void Each_Shown(object sender, System.EventArgs e)
        {
            // Does nothing unless the inherited CaleOpened flag is set.
            if (!base.CaleOpened)
            {
                return;
            }
            // Clears the four BarSonota filters, so each showing starts in the normal
            // unprinted-and-due mode of PrepareSQL.
            this.BtnPrinted.Checked = false;
            this.BtnBunnou.Checked = false;
            this.BtnMiChakushu.Checked = false;
            this.BtnChouki.Checked = false;
            // Passing a null object makes MentBtnsChecked skip the BtnAll branch and run only its
            // consistency and enablement rules.
            this.MentBtnsChecked(null, false, false, null);
            // Loads data only if some visible category or mail toggle is on. Otherwise the grid
            // stays empty until the user chooses a filter.
            if ((this.BtnSagyou.Visible && this.BtnSagyou.Checked) || (this.BtnHatu.Visible && this.BtnHatu.Checked) || (this.BtnGai.Visible && this.BtnGai.Checked) || (this.BtnShikyu.Visible && this.BtnShikyu.Checked) || (this.BtnMailNasi.Visible && this.BtnMailNasi.Checked) || (this.BtnMailAri.Visible && this.BtnMailAri.Checked))
            {
                this.Redisplay(0);
                return;
            }
        }

        public override void TabChanged()
        {
            base.TabChanged();
            // Only the PrinSagy variant has the HikiDh tab, so the other variant leaves the bars
            // alone.
            if (!this.isPrinSagy)
            {
                return;
            }
            // The three filter and print bars are disabled while the HikiDh tab is active and
            // enabled again on any other tab.
            if (this.ActiveDh == this.HikiDh)
            {
                this.BarSelect.Enabled = false;
                this.BarSonota.Enabled = false;
                this.BarPrint.Enabled = false;
            }
            else
            {
                this.BarSelect.Enabled = true;
                this.BarSonota.Enabled = true;
                this.BarPrint.Enabled = true;
            }
        }
        
        protected override void MakeObjFuncList()
        {
            // The list is rebuilt with only BarSelect's name, in upper case, before
            // base.MakeObjFuncList runs.
            this.EachFrmGeneralBarList.Clear();
            this.EachFrmGeneralBarList.Add(this.BarSelect.Name.ToUpper());
            base.MakeObjFuncList();
        }

        //派発注合計金額Field、GRIDにUDM小数位設定適応	
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            // LastRow is exclusive. Grid row i is translated to a data-table row r because the
            // grid order can differ from the table order.
            for (int i = StartRow; i < LastRow; i++)
            {
                ClickInvoker.SetNoSeibanRowColor(g, Db, i);
                int r = g.GetDtRowIndex(i);

                // HACHUUGAKU = KVOL × PRICE, rounded through CF45_Sect using the PeriodGaku
                // setting and the vendor. For example, KVOL 3 and PRICE 120.5 give 361.5 before
                // that rounding. The value is written only when all four fields exist.
                if (Db.FieldExist("HACHUUGAKU") && Db.FieldExist("KVOL") && Db.FieldExist("PRICE") && Db.FieldExist("VENDOR"))
                {
                    Db.Table.Rows[r]["HACHUUGAKU"] = this.UiMessages.CF45_Sect(this.UiMessages.ConvD(Db.GetDcm("KVOL", r)) * this.UiMessages.ConvD(Db.GetDcm("PRICE", r)), this.SystemSettings.PeriodGaku, this.UiMessages.ConvS(Db.GetStr("VENDOR", r)));
                }
                // The tax-inclusive amount is computed only when both columns are present in the
                // grid.
                if (g.GridExist("HACHUUGAKU") && g.GridExist("TAXGAKU"))
                {

                    // Picks the date for the vendor lookup. SearchTankDateHouhou 0 uses YDATE and
                    // 1 uses NDATE. With 2, the vendor's TANKSEARCHKU in SectTbl chooses (0 YDATE,
                    // 1 NDATE, anything else today). Any other setting, or a missing column, falls
                    // back to AppGlobals.Today19S.
                    string searchDate = "";
                    if (this.SystemSettings.SearchTankDateHouhou == 0 && Db.FieldExist("YDATE"))
                    {
                        searchDate = Db.GetStr("YDATE", r);
                    }
                    else if (this.SystemSettings.SearchTankDateHouhou == 1 && Db.FieldExist("NDATE"))
                    {
                        searchDate = Db.GetStr("NDATE", r);
                    }
                    else if (this.SystemSettings.SearchTankDateHouhou == 2 && Db.FieldExist("VENDOR"))
                    {
                        // Runs one query per grid row, and only when the setting is 2.
                        int tankSearchKbn = this.SqlHelper.GetInt("select TANKSEARCHKU from " + AppStartup.SectTbl + " where BUMO=" + this.SqlHelper.QuoteValue(Db.GetStr("VENDOR", r)));
                        if (tankSearchKbn == 0 && Db.FieldExist("YDATE"))
                        {
                            searchDate = Db.GetStr("YDATE", r);
                        }
                        else if (tankSearchKbn == 1 && Db.FieldExist("NDATE"))
                        {
                            searchDate = Db.GetStr("NDATE", r);
                        }
                        else
                        {
                            searchDate = AppGlobals.Today19S;
                        }
                    }
                    else
                    {
                        searchDate = AppGlobals.Today19S;
                    }
                    // Reads HACHUUGAKU back from the grid, not from the table row set above, and
                    // converts it with CurrVendorGF45 for this vendor and date.
                    decimal curVal = this.UiMessages.CurrVendorGF45(g.GetGridDcm("HACHUUGAKU", i), Db.GetStr("VENDOR", r), searchDate);
                    // TAXGAKU is the converted amount plus the row's TAX, rounded with the same
                    // CF45_Sect rule as HACHUUGAKU.
                    g.SetGrid("TAXGAKU", i, this.UiMessages.CF45_Sect(curVal + Db.GetDcm("TAX", r), this.SystemSettings.PeriodGaku, Db.GetStr("VENDOR", r)));
                }
            }
        }
        #endregion

        #region ToolStrip
        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the first matching key is dispatched, in this order: print, BtnSagyou, BtnHatu,
            // BtnGai, BtnShikyu. ClickV receives e by ref, and base.TX00_KeyDown still runs
            // afterwards for every key.
            if (TextExtensions.In(e.KeyCode, new Keys[1]{this.SystemSettings.KeyMainBtn}))
            {
                this.ClickInvoker.ClickV(this.BtnPrint, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, new Keys[1]{this.SystemSettings.KeyKansei}))
            {
                this.ClickInvoker.ClickV(this.BtnSagyou, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, new Keys[1]{this.SystemSettings.KeyHatu}))
            {
                this.ClickInvoker.ClickV(this.BtnHatu, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, new Keys[1]{this.SystemSettings.KeyGai}))
            {
                this.ClickInvoker.ClickV(this.BtnGai, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, new Keys[1]{this.SystemSettings.KeyShikyu}))
            {
                this.ClickInvoker.ClickV(this.BtnShikyu, ref e);
            }
            base.TX00_KeyDown(sender, e);
        }
        #endregion



        #region Func
        public override void SetActiveDh()
        {
            // The base choice is kept unless one of this form's four tabs is selected. In that
            // case the matching data house and panel replace it.
            base.SetActiveDh();
            if (this.TabCntMain.SelectedTab == this.TabProd)
            {
                this.ActiveDh = this.ProdDh;
                this.ActivePnl = this.PnlBaseProd;
            }
            else if (this.TabCntMain.SelectedTab == this.TabMate)
            {
                this.ActiveDh = this.MateDh;
                this.ActivePnl = this.PnlBaseMate;
            }
            else if (this.TabCntMain.SelectedTab == this.TabInfo)
            {
                this.ActiveDh = this.InfoDh;
                this.ActivePnl = this.PnlBaseInfo;
            }
            else if (this.TabCntMain.SelectedTab == this.TabHiki)
            {
                this.ActiveDh = this.HikiDh;
                this.ActivePnl = this.PnlBaseHiki;
            }
        }

        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // The base builds WhereStr with the literal placeholders [YDATE] and [SELECT]. The
            // steps below replace them and then append extra conditions.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

            // BtnChouki takes priority over BtnPrinted. Chouki lists rows whose YDATE is after
            // today, Printed lists rows that already have a DDATE, and the default lists rows with
            // YDATE up to today.
            if (this.BtnChouki.Checked)
            {
                WhereStr = WhereStr.Replace("[YDATE]", "s.YDATE>" + this.SqlHelper.QuoteValue(AppGlobals.Today19S));
            }
            else if (this.BtnPrinted.Checked)
            {
                // NoPrintDesName is a comma-separated list. Each entry is quoted and the results
                // are joined, so "A,B" becomes QuoteValue("A"),QuoteValue("B") inside not in(...).
                string[] noPrintStr = this.SystemSettings.NoPrintDesName.Split(new char[1]{','});

                string noPrintCnd = "";
                if (noPrintStr.Length > 0)
                {
                    foreach (string desName in noPrintStr)
                    {
                        if (TextExtensions.isNotNull(noPrintCnd))
                        {
                            noPrintCnd += ",";
                        }
                        noPrintCnd += this.SqlHelper.QuoteValue(desName);
                    }
                }

                WhereStr = WhereStr.Replace("[YDATE]", this.SqlHelper.SQL.IsNotNull("s.DDATE", false) + " and s.DESNAME not in(" + noPrintCnd + ")");
            }
            else
            {
                WhereStr = WhereStr.Replace("[YDATE]", "s.YDATE<=" + this.SqlHelper.QuoteValue(AppGlobals.Today19S));
            }
            // BtnBunnou alone lists partially delivered rows, where 0 < KVOLZAN < KVOL, for
            // example KVOL 10 and KVOLZAN 4. BtnMiChakushu alone lists rows with TJITU = 0. Both
            // or neither set falls to the else branch.
            if (this.BtnBunnou.Checked && !this.BtnMiChakushu.Checked)
            {
                WhereStr = WhereStr.Replace("[SELECT]", " and (s.KVOL > s.KVOLZAN and s.KVOLZAN>0) ");
            }
            else
            {
                if (!this.BtnBunnou.Checked && this.BtnMiChakushu.Checked)
                {
                    WhereStr = WhereStr.Replace("[SELECT]", " and (s.TJITU = 0)");
                }
                else
                {
                    // With both or neither toggle set, printed mode adds nothing. Otherwise only
                    // rows with a null DDATE are shown, except for the HikiTbl and VHtpTbl tables,
                    // which get no extra condition.
                    if (this.BtnPrinted.Checked)
                    {
                        WhereStr = WhereStr.Replace("[SELECT]", "");
                    }
                    else
                    {
                        string selectBunnou = " and " + this.SqlHelper.SQL.IsNull("s.DDATE", false);

                        if (TextExtensions.In(Dh.MainTblStr, AppStartup.HikiTbl, AppStartup.VHtpTbl))
                        {
                            selectBunnou = "";
                        }

                        WhereStr = WhereStr.Replace("[SELECT]", selectBunnou);
                    }
                }

            }


            WhereStr = WhereStr + " and " + this.SqlHelper.NotEqOrNull("s.PSUMI", this.SqlHelper.QuoteValue("N")) + " and " + this.SqlHelper.NotEqOrNull("s.PSUMI", this.SqlHelper.QuoteValue("I")) + " and (s.DESNAME<>" + this.SqlHelper.QuoteValue("KOUTEI") + ")";

            // Only on this class (not on MainForm), with PrintSagyKout on and the VDnpTbl main
            // table: branch rows (KBAN non-zero) are dropped unless they are KOUTEI rows.
            if (!(this is MainForm) && this.SystemSettings.PrintSagyKout && Dh.MainTblStr == AppStartup.VDnpTbl)
            {
                WhereStr = this.SqlHelper.BetweenAnd(WhereStr, "not (s.KBAN<>0 and s.DESNAME<>'KOUTEI')");
            }

            // Mail filter. With both toggles visible and checked nothing is added. Only MailAri
            // gives MAIL not null, only MailNasi gives MAIL null, and with neither checked nothing
            // is added either.
            if (!TextExtensions.In(Dh.MainTblStr, AppStartup.HikiTbl, AppStartup.VHtpTbl))
            {
                if (!this.BtnMailAri.Checked || !this.BtnMailAri.Visible || !this.BtnMailNasi.Checked || !this.BtnMailNasi.Visible)
                {
                    if (this.BtnMailAri.Checked && this.BtnMailAri.Visible)
                    {
                        WhereStr = this.SqlHelper.BetweenAnd(WhereStr, " " + this.SqlHelper.IsNotNull("s.MAIL", false));
                    }
                    else if (this.BtnMailNasi.Checked && this.BtnMailNasi.Visible)
                    {
                        WhereStr = this.SqlHelper.BetweenAnd(WhereStr, " " + this.SqlHelper.IsNull("s.MAIL", false));
                    }
                }
            }

            // In printed mode, when either of the two network slip settings is off, rows where
            // KVOL equals TJITU are also hidden.
            if (this.BtnPrinted.Checked)
            {
                if (!AppStartup.Network.MakeMentSlipDenp || !AppStartup.Network.MakeCloseDenp)
                {
                    WhereStr = WhereStr + " and (s.KVOL != s.TJITU)";
                }
            }

        }
        /// <summary>
        /// Builds an OR of up to four category clauses. A clause is included when BtnAll, printed
        /// or long-term mode, or its own button is on, and the button is visible or TeikeiReadMode
        /// is set. The bm prefix is placed before DESNAME; MakeFilter passes "".
        /// </summary>
        public string _MakeFilter(string bm)
        {
            string where = "";

            // hikiDsp means a visible and checked BtnPrinted or BtnChouki. Either one turns on
            // every category, just like BtnAll.
            bool hikiDsp = this.BtnPrinted.Checked && this.BtnPrinted.Visible || this.BtnChouki.Checked && this.BtnChouki.Visible;

            // The non-short-circuit | evaluates every operand, but the outcome is the same as ||.
            if (this.ActiveDh.BtnAll.Checked | hikiDsp | this.BtnSagyou.Checked)
            {
                // The WORK, SLIP and GAIC clauses all require DOFUKUSUU other than 5 or KBAN > 0.
                // The BtnShikyu clause takes the opposite case, DOFUKUSUU = 5 with KBAN = 0, so
                // each row falls into at most one of these groups.
                if (this.BtnSagyou.Visible || AppGlobals.TeikeiReadMode)
                {
                    where = this.SqlHelper.PlusOr(where) + " (" + AppStartup.LedgerDb.NotEqOrNull("s.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "s.DESNAME like " + this.SqlHelper.QuoteValue("WORK%");
                }
            }

            if (this.ActiveDh.BtnAll.Checked | hikiDsp | this.BtnHatu.Checked)
            {
                if (this.BtnHatu.Visible || AppGlobals.TeikeiReadMode)
                {
                    where = this.SqlHelper.PlusOr(where) + " (" + AppStartup.LedgerDb.NotEqOrNull("s.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "s.DESNAME like " + this.SqlHelper.QuoteValue("SLIP%");
                }
            }


            if (this.ActiveDh.BtnAll.Checked | hikiDsp | this.BtnShikyu.Checked)
            {
                if (this.BtnShikyu.Visible || AppGlobals.TeikeiReadMode)
                {
                    where = this.SqlHelper.PlusOr(where) + " (s.DOFUKUSUU=5 and s.KBAN=0 and s.DESNAME<>" + this.SqlHelper.QuoteValue("KOUTEI") + ") ";
                }
            }

            if (this.ActiveDh.BtnAll.Checked | hikiDsp | this.BtnGai.Checked)
            {
                if (this.BtnGai.Visible || AppGlobals.TeikeiReadMode)
                {
                    where = this.SqlHelper.PlusOr(where) + " (" + AppStartup.LedgerDb.NotEqOrNull("s.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "s.DESNAME like " + this.SqlHelper.QuoteValue("GAIC%");
                }
            }


            // When no clause applies the result is "", which adds nothing. Otherwise the OR chain
            // is wrapped in parentheses so it can be ANDed safely.
            if (where != "")
                where = "(" + where + ")";

            return where;
        }

        public override string MakeFilter(DataHouseControl Dh)
        {
            // Only SubDh skips the category filter. Every other data house gets _MakeFilter ANDed
            // with the base filter.
            if (Dh != this.SubDh)
            {
                string sWhere = this._MakeFilter("");
                return this.SqlHelper.BetweenAnd(sWhere, base.MakeFilter(Dh));
            }
            return "";

        }

        public override void On_BtnDesName_Click(object sender, EventArgs e)
        {
            // Clicking any DesName button other than the active bar's BtnV clears every toggle in
            // BarSonota before the base handler runs.
            if (sender != this.ActiveDh.BarDesName.BtnV)
            {
                this.ClickInvoker.OffAllBtns(this.BarSonota);
            }

            base.On_BtnDesName_Click(sender, e);
        }
        // 全て選択
        public override void On_BtnAll_Click(object sender, System.EventArgs e)
        {
            // Turning on BtnAll while nothing in BarTitle is checked is refused. A message is
            // shown, MentBtnsChecked re-syncs the buttons from BtnAll, and the base handler is
            // skipped.
            if (this.ActiveDh.BtnAll.Checked && !this.ClickInvoker.IsChecked(this.BarTitle))
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(30855), null);
                this.MentBtnsChecked(this.ActiveDh.BtnAll, false, false, null);
                return;
            }
            base.On_BtnAll_Click(sender, e);
        }

        //	データを抽出
        public void DataSelect_Click(object sender, System.EventArgs e)
        {
            // Shared click handler for the filter toggles. A MacroButton sender passes its
            // already-toggled state with OnClick true; any other sender passes null and false.
            MacroButton HtnSender = null;
            bool checkVal = false;
            bool isOnClick = false;
            // sender type 捕捉
            if (sender is MacroButton)
            {
                HtnSender = (MacroButton)sender;
                checkVal = HtnSender.Checked;
                isOnClick = true;
            }
            this.MentBtnsChecked(HtnSender, checkVal, isOnClick, null);
            // Every toggle change re-runs the query, which goes back through PrepareSQL and
            // MakeFilter.
            this.Redisplay(0);
        }

        public override void SetOrgBtnsChecked(DataHouseControl dh, Object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dh, btn, OnClick);
            // A CheckOnClick button has already flipped its state when this runs. It is flipped
            // back so the Org fields record the state from before the click, then flipped again
            // below to restore the current state.
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
            this.OrgBtnSagyouChecked = this.BtnSagyou.Checked;
            this.OrgBtnHatuChecked = this.BtnHatu.Checked;
            this.OrgBtnGaiChecked = this.BtnGai.Checked;
            this.OrgBtnShikyuChecked = this.BtnShikyu.Checked;
            this.OrgBtnPrintedChecked = this.BtnPrinted.Checked;
            this.OrgBtnChoukiChecked = this.BtnChouki.Checked;
            this.OrgBtnBunnouChecked = this.BtnBunnou.Checked;
            this.OrgBtnMiChakushuChecked = this.BtnMiChakushu.Checked;
            this.OrgBtnMailNasiChecked = this.BtnMailNasi.Checked;
            this.OrgBtnMailAriChecked = this.BtnMailAri.Checked;
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
        }

        public override void ReSetBtnsChecked()
        {
            // Restores the ten toggles saved by SetOrgBtnsChecked, after the base restores its
            // own.
            base.ReSetBtnsChecked();
            this.BtnSagyou.Checked = this.OrgBtnSagyouChecked;
            this.BtnHatu.Checked = this.OrgBtnHatuChecked;
            this.BtnGai.Checked = this.OrgBtnGaiChecked;
            this.BtnShikyu.Checked = this.OrgBtnShikyuChecked;
            this.BtnPrinted.Checked = this.OrgBtnPrintedChecked;
            this.BtnChouki.Checked = this.OrgBtnChoukiChecked;
            this.BtnBunnou.Checked = this.OrgBtnBunnouChecked;
            this.BtnMiChakushu.Checked = this.OrgBtnMiChakushuChecked;
            this.BtnMailNasi.Checked = this.OrgBtnMailNasiChecked;
            this.BtnMailAri.Checked = this.OrgBtnMailAriChecked;
        }

        public override void MentBtnsChecked(Object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            MacroButton btn = null;
            if (obj is MacroButton)
            {
                btn = (MacroButton)obj;
            }

            // MainDh.BtnDo's state is read before the base call and re-applied afterwards, so a
            // checked BtnDo on MainDh is still checked after the base runs.
            bool isDoSelect = this.MainDh.BtnDo.Checked;
            DataHouseControl dh;
            // A null MyDh means the active data house.
            if (TextExtensions.isNull(MyDh))
            {
                dh = this.ActiveDh;
            }
            else
            {
                dh = MyDh;
            }
            base.MentBtnsChecked(obj, SelectChecked, OnClick, dh);
            if (isDoSelect)
            {
                this.MainDh.BtnDo.Checked = true;
            }

            bool isLinkSQL = false;
            // A string argument that contains "LinkSQL" is handled like a click on BtnAll.
            if (obj is string && (this.UiMessages.ConvS(obj).Contains("LinkSQL")))
            {
                isLinkSQL = true;
            }

            // In the BtnAll branch the four categories and BtnMailAri follow BtnAll, BtnMailNasi
            // is forced on, and the BarSonota toggles and dh.BtnDo are cleared. Unchecking BtnAll
            // therefore leaves only BtnMailNasi checked.
            if (btn == dh.BtnAll | isLinkSQL)
            {
                this.BtnSagyou.Checked = dh.BtnAll.Checked;
                this.BtnHatu.Checked = dh.BtnAll.Checked;
                this.BtnGai.Checked = dh.BtnAll.Checked;
                this.BtnShikyu.Checked = dh.BtnAll.Checked;
                this.BtnPrinted.Checked = false;
                this.BtnChouki.Checked = false;
                this.BtnBunnou.Checked = false;
                this.BtnMiChakushu.Checked = false;
                dh.BtnDo.Checked = false;

                this.BtnMailNasi.Checked = true;
                this.BtnMailAri.Checked = dh.BtnAll.Checked;
            }
            else
            {
                // The two mail toggles are never both off. Unchecking one re-checks the other.
                if (btn == this.BtnMailNasi && !this.BtnMailNasi.Checked)
                {
                    this.BtnMailAri.Checked = true;
                }
                else if (btn == this.BtnMailAri && !this.BtnMailAri.Checked)
                {
                    this.BtnMailNasi.Checked = true;
                }

                // BtnBunnou and BtnMiChakushu only make sense inside printed mode, so they are
                // cleared unless BtnPrinted is on and BtnChouki is off.
                if (!this.BtnPrinted.Checked || this.BtnChouki.Checked)
                {
                    this.BtnBunnou.Checked = false;
                    this.BtnMiChakushu.Checked = false;
                }
                // If BtnDo is on but no visible category is checked, clicking BtnDo itself turns
                // on every visible category; any other cause turns BtnDo off.
                if (this.ActiveDh.BtnDo.Checked)
                {
                    if (!(this.BtnSagyou.Visible && this.BtnSagyou.Checked))
                    {
                        if (!(this.BtnHatu.Visible && this.BtnHatu.Checked))
                        {
                            if (!(this.BtnGai.Visible && this.BtnGai.Checked))
                            {
                                if (!(this.BtnShikyu.Visible && this.BtnShikyu.Checked))
                                {
                                    if (obj is MacroButton && (obj as MacroButton) == this.ActiveDh.BtnDo)
                                    {
                                        if (this.BtnSagyou.Visible)
                                        {
                                            this.BtnSagyou.Checked = true;
                                        }

                                        if (this.BtnHatu.Visible)
                                        {
                                            this.BtnHatu.Checked = true;
                                        }
                                        if (this.BtnGai.Visible)
                                        {
                                            this.BtnGai.Checked = true;
                                        }
                                        if (this.BtnShikyu.Visible)
                                        {
                                            this.BtnShikyu.Checked = true;
                                        }
                                    }
                                    else
                                    {
                                        this.ActiveDh.BtnDo.Checked = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Reprint, partial delivery and not-started filters are usable only in printed mode.
            this.BtnSaihakkou.Enabled = this.BtnPrinted.Checked;	// 再発行データ抽出
            this.BtnBunnou.Enabled = this.BtnPrinted.Checked;	// 発行済のみ分納抽出
            this.BtnMiChakushu.Enabled = this.BtnPrinted.Checked;	// 発行済のみ未着手抽出

            // BtnToday is enabled only in long-term mode, and only with read-write permission on
            // the variant's Honjitu function.
            this.isPrinSagy = (base.Name == "PrinSagy");
            if (this.isPrinSagy)
            {
                this.BtnToday.Enabled = (this.BtnChouki.Checked && this.PermissionChecker.MyKengenRW(Fields.fcPrinS_Honjitu));
            }
            else
            {
                this.BtnToday.Enabled = (this.BtnChouki.Checked && this.PermissionChecker.MyKengenRW(Fields.fcPrinM_Honjitu));
            }

            // Printing, Excel output, the BtnMenuOPRO action and MenuKoushin are all disabled in
            // printed or long-term mode. Bulk send also needs BtnMailAri.
            this.BtnPrint.Enabled = (!this.BtnPrinted.Checked && !this.BtnChouki.Checked);
            this.BtnIkkatuSousin.Enabled = (!this.BtnPrinted.Checked && !this.BtnChouki.Checked && this.BtnMailAri.Checked);
            this.MenuExcel.Enabled = (!this.BtnPrinted.Checked && !this.BtnChouki.Checked);
            this.MenuOPRO.Enabled = (!this.BtnPrinted.Checked && !this.BtnChouki.Checked);

            // Without read-write permission on ThisFunc, MenuKoushin keeps whatever state it
            // already had.
            if (this.PermissionChecker.MyKengenRW(ThisFunc))
            {
                this.MenuKoushin.Enabled = (!this.BtnPrinted.Checked && !this.BtnChouki.Checked);
            }
        }


        private void MenuKoushin_Click(object sender, System.EventArgs e)
        {
            try
            {
                // RecordCount_Old at zero or below means there is nothing to update, so a message
                // is shown and the method returns.
                if (this.ActiveData.RecordCount_Old <= 0)
                {
                    this.UiMessages.MsgS(MessageTranslator.TransMsg(698), null);
                    return;
                }


                // A null result means the dialog was cancelled. An empty list means all rows, as
                // the Count == 0 test below shows.
                List<int> chkRowIndex = this.ClickInvoker.MsgDlgDh(this.ActiveDh, MessageTranslator.TransMsg(30762), true, false);
                if (chkRowIndex == null)
                {
                    return;
                }

                // Checks approval before anything is written. A row is checked only if it is
                // chosen, has no DDate, and falls in an enabled approval class (DSyounin with GKU
                // 0 and not CONS, DSyouninSyanai with GKU 1, DSyouninSikyu with CONS). Its PSumi
                // must also not be B or I.
                int bKbn = 0;
                this.ActiveData.First();
                do
                {
                    if (chkRowIndex.Count == 0 || chkRowIndex.Contains(this.ActiveData.CurrentIndex))
                    {
                        if (this.ActiveData.DDate == "")
                        {
                            bKbn = this.SqlHelper.GetGku(this.ActiveData.Vendor, true);	// 自社

                            if ((this.SystemSettings.DSyounin && bKbn == 0 && !this.ActiveData.DesName.Contains("CONS")) || (this.SystemSettings.DSyouninSyanai && bKbn == 1) || (this.SystemSettings.DSyouninSikyu && this.ActiveData.DesName.Contains("CONS")))
                            {
                                if (!TextExtensions.In(this.ActiveData.PSumi, "B", "I"))
                                {
                                    // A non-empty ApproveKey must equal EncodeStr over Code,
                                    // Price, KeyVolume, NDate and Vendor, so a later change to any
                                    // of them invalidates the key. One mismatch aborts the whole
                                    // update. An empty key passes this check.
                                    if (TextExtensions.isNotNull(this.ActiveData.ApproveKey) && this.ActiveData.ApproveKey != this.UiMessages.EncodeStr(this.ActiveData.Code + this.UiMessages.ConvS(this.ActiveData.Price) + this.UiMessages.ConvS(this.ActiveData.KeyVolume) + this.ActiveData.NDate + this.ActiveData.Vendor, 5))
                                    {
                                        this.UiMessages.MsgS(MessageTranslator.TransMsg(46372) + "\r\n" + MessageTranslator.TransMsg(46373), null);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                while (this.ActiveData.Next());

                // Kousin with "P" on the chosen rows, then the refresh, both inside the
                // transaction. Any exception rolls back everything through RBTransErr.
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(32750), true);
                this.slipProcessor.Kousin(this.ActiveData, "P", chkRowIndex, true);
                this.ActiveDh.GetData();
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(32750));
                this.UiMessages.MsgEnd(AppGlobals.EndMsg);
            }
            catch (System.Exception ex)
            {
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(32750), ex);
                return;
            }
        }

        //再発行
        private void BtnSaihakkou_Click(object sender, System.EventArgs e)
        {
            if (this.ActiveData.RecordCount_Old <= 0)
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(698), null);
                return;
            }
            try
            {
                // Cancelling the row dialog returns at once and skips the re-selection below.
                List<int> chkRowIndex = this.ClickInvoker.MsgDlgDh(this.ActiveDh, MessageTranslator.TransMsg(30859), true, false);
                if (chkRowIndex == null)
                {
                    return;
                }

                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(30858), true);
                // The codes of the filtered rows are locked before SetSaihakkou changes them in
                // the same transaction.
                this.SqlHelper.LockWithCodesFromDt(this.ClickInvoker.DbFilter(this.ActiveDh, "", true));
                this.slipProcessor.SetSaihakkou(this.ActiveData, chkRowIndex);
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(30858));
            }
            catch (System.Exception ex)
            {
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(30858), ex);
            }
            //再発行以外のCheckの解除
            this.BtnBunnou.Checked = false;
            this.BtnMiChakushu.Checked = false;
            this.BtnPrinted.Checked = false;
            this.DataSelect_Click(sender, e);
            this.UiMessages.MsgEnd(AppGlobals.EndMsg);
        }
        //本日指定
        private void BtnToday_Click(object sender, System.EventArgs e)
        {
            // Same shape as BtnSaihakkou_Click, but works on MainDh and MainData instead of the
            // active data house, and calls SetDDateToday.
            if (this.MainData.RecordCount_Old <= 0)
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(698), null);
                return;
            }
            try
            {
                List<int> chkRowIndex = this.ClickInvoker.MsgDlgDh(this.MainDh, MessageTranslator.TransMsg(42300), true, false);
                if (chkRowIndex == null)
                {
                    return;
                }

                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(30860), true);
                this.SqlHelper.LockWithCodesFromDt(this.ClickInvoker.DbFilter(this.MainDh, "", true));
                this.slipProcessor.SetDDateToday(this.MainData, chkRowIndex);
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(30860));
            }
            catch (System.Exception ex)
            {
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(30860), ex);
            }
            // Re-runs the selection after both success and rollback, while BtnChouki stays
            // checked.
            this.DataSelect_Click(sender, e);
            this.UiMessages.MsgEnd(AppGlobals.EndMsg);
        }

        private void BtnPrint_Click(object sender, System.EventArgs e)
        {
            // Print path: WriteDenp with mail off.
            this.WriteDenp(false);
        }

        private void BtnIkkatuSousin_Click(object sender, EventArgs e)
        {
            // Mail path: WriteDenp with mail on.
            this.WriteDenp(true);
        }

        // 再発行状態解除
        private void PrintStatusClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Nothing happens unless the user confirms.
                if (!this.UiMessages.MsgDlg(MessageTranslator.TransMsg(41462) + "\r\n" + MessageTranslator.TransMsg(41519) + "\r\n" + MessageTranslator.TransMsg(41464)))
                {
                    return;
                }

                //ロック処理 全てのテーブルCODEのLOCKを取る
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(42317), true);
                // Works on the whole slip table, not only the displayed rows. Codes of every PSUMI
                // 'Z' row are locked, then all those rows are set back to an empty PSUMI.
                this.SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AppStartup.SlipTbl + " Where PSUMI=" + this.SqlHelper.QuoteValue("Z") + ")", true);
                this.SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set PSUMI=" + this.SqlHelper.QuoteValue("") + this.SqlHelper.SetInputDate(false) + " where PSUMI=" + this.SqlHelper.QuoteValue("Z"));
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(42317));
            }
            catch (System.Exception ee)
            {
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(42317), ee);
            }
            // Reloads and shows the end message after both success and rollback.
            this.ActiveDh.GetData();
            this.UiMessages.MsgEnd(AppGlobals.EndMsg);
        }

        private void UpdatePSumi(SlipTable Db, string Psumi)
        {
            // A null or empty Db changes nothing.
            if (TextExtensions.isNotNull(Db) && Db.RecordCount > 0)
            {
                Db.First();
                do
                {
                    string sWhere = " where " + Db.MakePOrderPKStr("");
                    // Each update matches the row's primary key and also requires PSUMI 'Z'. Rows
                    // that Kousin already moved off 'Z' are left alone, so only rows still holding
                    // the temporary mark get their earlier value back.
                    this.SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set PSUMI=" + this.SqlHelper.QuoteValue(Psumi) + this.SqlHelper.SetInputDate(false) + sWhere + " and PSUMI=" + this.SqlHelper.QuoteValue("Z"));
                }
                while (Db.Next());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region WindowsFormDesigner generated code
        /// <summary>
        /// Builds the controls. BtnMailNasi and BtnMailAri start checked, BtnBunnou, BtnMiChakushu,
        /// BtnSaihakkou and BtnToday start disabled, every BarSonota item starts hidden, and the
        /// form's Name is set to the "PrinSagy" value that Each_Load tests.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinSagyForm));
            this.TabProd = new System.Windows.Forms.TabPage();
            this.PnlBaseProd = new SplitPanelControl();
            this.TabInfo = new System.Windows.Forms.TabPage();
            this.PnlBaseInfo = new SplitPanelControl();
            this.TabMate = new System.Windows.Forms.TabPage();
            this.PnlBaseMate = new SplitPanelControl();
            this.BarSonota = new SingleButtonToolBar();
            this.BtnPrinted = new MacroButton(this.components);
            this.BtnBunnou = new MacroButton(this.components);
            this.BtnMiChakushu = new MacroButton(this.components);
            this.BtnSaihakkou = new MacroButton(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnChouki = new MacroButton(this.components);
            this.BtnToday = new MacroButton(this.components);
            this.BtnKout = new MacroButton(this.components);
            this.MenuKoushin = new MacroMenuItem(this.components);
            this.TabHiki = new System.Windows.Forms.TabPage();
            this.PnlBaseHiki = new SplitPanelControl();
            this.PnlBaseHTmp = new SplitPanelControl();
            this.BarSelect = new StatefulToolStrip();
            this.BtnHatu = new MacroButton(this.components);
            this.BtnSagyou = new MacroButton(this.components);
            this.BtnGai = new MacroButton(this.components);
            this.BtnShikyu = new MacroButton(this.components);
            this.BarPrint = new StatefulToolStrip();
            this.BtnMailNasi = new MacroButton(this.components);
            this.BtnMailAri = new MacroButton(this.components);
            this.BtnPrint = new MacroButton(this.components);
            this.BtnIkkatuSousin = new MacroButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.TabProd.SuspendLayout();
            this.TabInfo.SuspendLayout();
            this.TabMate.SuspendLayout();
            this.BarSonota.SuspendLayout();
            this.TabHiki.SuspendLayout();
            this.BarSelect.SuspendLayout();
            this.BarPrint.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarPrint);
            this.PnlHeader.Controls.Add(this.BarSonota);
            this.PnlHeader.Controls.Add(this.BarSelect);
            this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
            this.PnlHeader.Size = new System.Drawing.Size(1167, 33);
            this.PnlHeader.Controls.SetChildIndex(this.BarSelect, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarSonota, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarPrint, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabProd);
            this.TabCntMain.Controls.Add(this.TabMate);
            this.TabCntMain.Controls.Add(this.TabInfo);
            this.TabCntMain.Controls.Add(this.TabHiki);
            this.TabCntMain.Controls.SetChildIndex(this.TabHiki, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabInfo, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMate, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabProd, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // TabMain
            // 
            this.TabMain.Margin = new System.Windows.Forms.Padding(4);
            this.TabMain.Padding = new System.Windows.Forms.Padding(4);
            // 
            // PnlBaseMain
            // 
            this.PnlBaseMain.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseMain.Margin = new System.Windows.Forms.Padding(2);
            this.PnlBaseMain.Size = new System.Drawing.Size(148, 96);
            // 
            // TabSub
            // 
            this.TabSub.Margin = new System.Windows.Forms.Padding(4);
            this.TabSub.Padding = new System.Windows.Forms.Padding(4);
            // 
            // PnlBaseSub
            // 
            this.PnlBaseSub.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseSub.Margin = new System.Windows.Forms.Padding(2);
            this.PnlBaseSub.Size = new System.Drawing.Size(148, 96);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // DPnlIkkatu
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.EditKoumoku00.Margin = new System.Windows.Forms.Padding(4);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // TabProd
            // 
            this.TabProd.Controls.Add(this.PnlBaseProd);
            this.TabProd.Location = new System.Drawing.Point(4, 22);
            this.TabProd.Name = "TabProd";
            this.TabProd.Padding = new System.Windows.Forms.Padding(3);
            this.TabProd.Size = new System.Drawing.Size(156, 104);
            this.TabProd.TabIndex = 2;
            this.TabProd.Text = "TabProd";
            this.TabProd.UseVisualStyleBackColor = true;
            // 
            // PnlBaseProd
            // 
            this.PnlBaseProd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseProd.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseProd.Name = "PnlBaseProd";
            this.PnlBaseProd.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseProd.SplitterDistance = 70;
            this.PnlBaseProd.TabIndex = 1;
            // 
            // TabInfo
            // 
            this.TabInfo.Controls.Add(this.PnlBaseInfo);
            this.TabInfo.Location = new System.Drawing.Point(4, 22);
            this.TabInfo.Name = "TabInfo";
            this.TabInfo.Padding = new System.Windows.Forms.Padding(3);
            this.TabInfo.Size = new System.Drawing.Size(156, 104);
            this.TabInfo.TabIndex = 3;
            this.TabInfo.Text = "TabInfo";
            this.TabInfo.UseVisualStyleBackColor = true;
            // 
            // PnlBaseInfo
            // 
            this.PnlBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseInfo.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseInfo.Name = "PnlBaseInfo";
            this.PnlBaseInfo.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseInfo.SplitterDistance = 70;
            this.PnlBaseInfo.TabIndex = 1;
            // 
            // TabMate
            // 
            this.TabMate.Controls.Add(this.PnlBaseMate);
            this.TabMate.Location = new System.Drawing.Point(4, 22);
            this.TabMate.Name = "TabMate";
            this.TabMate.Padding = new System.Windows.Forms.Padding(3);
            this.TabMate.Size = new System.Drawing.Size(156, 104);
            this.TabMate.TabIndex = 4;
            this.TabMate.Text = "TabMate";
            this.TabMate.UseVisualStyleBackColor = true;
            // 
            // PnlBaseMate
            // 
            this.PnlBaseMate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseMate.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseMate.Name = "PnlBaseMate";
            this.PnlBaseMate.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseMate.SplitterDistance = 70;
            this.PnlBaseMate.TabIndex = 1;
            // 
            // BarSonota
            // 
            this.BarSonota._AllUpOnClosing = false;
            this.BarSonota._Hint = "";
            this.BarSonota.ClickThrough = false;
            this.BarSonota.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSonota.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnPrinted,
            this.BtnBunnou,
            this.BtnMiChakushu,
            this.BtnSaihakkou,
            this.toolStripSeparator3,
            this.BtnChouki,
            this.BtnToday});
            this.BarSonota.Location = new System.Drawing.Point(821, 2);
            this.BarSonota.Name = "BarSonota";
            this.BarSonota.Size = new System.Drawing.Size(35, 25);
            this.BarSonota.TabIndex = 24;
            this.BarSonota.Text = "tBar1";
            // 
            // BtnPrinted
            // 
            this.BtnPrinted._WriteSelectedRows = true;
            this.BtnPrinted.AccessibleName = "pm";
            this.BtnPrinted.CheckOnClick = true;
            this.BtnPrinted.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrinted.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnPrinted.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrinted.Name = "BtnPrinted";
            this.BtnPrinted.Size = new System.Drawing.Size(47, 22);
            this.BtnPrinted.Text = MessageTranslator.TransMsg(30866);
            this.BtnPrinted.ToolTipText = MessageTranslator.TransMsg(30867);
            this.BtnPrinted.Visible = false;
            this.BtnPrinted.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnBunnou
            // 
            this.BtnBunnou._WriteSelectedRows = true;
            this.BtnBunnou.AccessibleName = "bm";
            this.BtnBunnou.CheckOnClick = true;
            this.BtnBunnou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnBunnou.Enabled = false;
            this.BtnBunnou.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnBunnou.Image = ((System.Drawing.Image)(resources.GetObject("BtnBunnou.Image")));
            this.BtnBunnou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBunnou.Name = "BtnBunnou";
            this.BtnBunnou.Size = new System.Drawing.Size(35, 22);
            this.BtnBunnou.Text = MessageTranslator.TransMsg(30868);
            this.BtnBunnou.ToolTipText = MessageTranslator.TransMsg(30869);
            this.BtnBunnou.Visible = false;
            this.BtnBunnou.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnMiChakushu
            // 
            this.BtnMiChakushu._WriteSelectedRows = true;
            this.BtnMiChakushu.AccessibleName = "bm";
            this.BtnMiChakushu.CheckOnClick = true;
            this.BtnMiChakushu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMiChakushu.Enabled = false;
            this.BtnMiChakushu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMiChakushu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMiChakushu.Name = "BtnMiChakushu";
            this.BtnMiChakushu.Size = new System.Drawing.Size(47, 22);
            this.BtnMiChakushu.Text = MessageTranslator.TransMsg(30870);
            this.BtnMiChakushu.ToolTipText = MessageTranslator.TransMsg(30871);
            this.BtnMiChakushu.Visible = false;
            this.BtnMiChakushu.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnSaihakkou
            // 
            this.BtnSaihakkou._WriteSelectedRows = true;
            this.BtnSaihakkou.AccessibleName = "bm";
            this.BtnSaihakkou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSaihakkou.Enabled = false;
            this.BtnSaihakkou.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnSaihakkou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSaihakkou.Name = "BtnSaihakkou";
            this.BtnSaihakkou.Size = new System.Drawing.Size(47, 22);
            this.BtnSaihakkou.Text = MessageTranslator.TransMsg(3240);
            this.BtnSaihakkou.ToolTipText = MessageTranslator.TransMsg(30872);
            this.BtnSaihakkou.Visible = false;
            this.BtnSaihakkou.Click += new System.EventHandler(this.BtnSaihakkou_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator3.Visible = false;
            // 
            // BtnChouki
            // 
            this.BtnChouki._WriteSelectedRows = true;
            this.BtnChouki.AccessibleName = "pm";
            this.BtnChouki.CheckOnClick = true;
            this.BtnChouki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnChouki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnChouki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnChouki.Name = "BtnChouki";
            this.BtnChouki.Size = new System.Drawing.Size(35, 22);
            this.BtnChouki.Text = MessageTranslator.TransMsg(30873);
            this.BtnChouki.ToolTipText = MessageTranslator.TransMsg(30874);
            this.BtnChouki.Visible = false;
            this.BtnChouki.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnToday
            // 
            this.BtnToday._WriteSelectedRows = true;
            this.BtnToday.AccessibleName = "bm";
            this.BtnToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnToday.Enabled = false;
            this.BtnToday.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnToday.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnToday.Name = "BtnToday";
            this.BtnToday.Size = new System.Drawing.Size(59, 22);
            this.BtnToday.Text = MessageTranslator.TransMsg(30875);
            this.BtnToday.ToolTipText = MessageTranslator.TransMsg(30876);
            this.BtnToday.Visible = false;
            this.BtnToday.Click += new System.EventHandler(this.BtnToday_Click);
            // 
            // BtnKout
            // 
            this.BtnKout._WriteSelectedRows = true;
            this.BtnKout.AccessibleName = "";
            this.BtnKout.CheckOnClick = true;
            this.BtnKout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKout.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKout.Name = "BtnKout";
            this.BtnKout.Size = new System.Drawing.Size(36, 22);
            this.BtnKout.Text = MessageTranslator.TransMsg(7668);
            this.BtnKout.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // MenuKoushin
            // 
            this.MenuKoushin.Name = "MenuKoushin";
            this.MenuKoushin.Size = new System.Drawing.Size(152, 22);
            this.MenuKoushin.Text = MessageTranslator.TransMsg(30762);
            this.MenuKoushin.Click += new System.EventHandler(this.MenuKoushin_Click);
            // 
            // TabHiki
            // 
            this.TabHiki.Controls.Add(this.PnlBaseHiki);
            this.TabHiki.Location = new System.Drawing.Point(4, 22);
            this.TabHiki.Name = "TabHiki";
            this.TabHiki.Padding = new System.Windows.Forms.Padding(3);
            this.TabHiki.Size = new System.Drawing.Size(156, 104);
            this.TabHiki.TabIndex = 5;
            this.TabHiki.Text = "tabPage1";
            this.TabHiki.UseVisualStyleBackColor = true;
            // 
            // PnlBaseHiki
            // 
            this.PnlBaseHiki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseHiki.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseHiki.Name = "PnlBaseHiki";
            this.PnlBaseHiki.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseHiki.SplitterDistance = 70;
            this.PnlBaseHiki.TabIndex = 2;
            // 
            // PnlBaseHTmp
            // 
            this.PnlBaseHTmp.Location = new System.Drawing.Point(0, 0);
            this.PnlBaseHTmp.Name = "PnlBaseHTmp";
            this.PnlBaseHTmp.Size = new System.Drawing.Size(249, 166);
            this.PnlBaseHTmp.SplitterDistance = 70;
            this.PnlBaseHTmp.TabIndex = 0;
            // 
            // BarSelect
            // 
            this.BarSelect._AllUpOnClosing = false;
            this.BarSelect.ClickThrough = false;
            this.BarSelect.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnHatu,
            this.BtnSagyou,
            this.BtnGai,
            this.BtnShikyu});
            this.BarSelect.Location = new System.Drawing.Point(735, 3);
            this.BarSelect.Name = "BarSelect";
            this.BarSelect.Size = new System.Drawing.Size(152, 25);
            this.BarSelect.TabIndex = 22;
            this.BarSelect.Text = "tBar1";
            // 
            // BtnHatu
            // 
            this.BtnHatu._WriteSelectedRows = true;
            this.BtnHatu.AccessibleName = "";
            this.BtnHatu.CheckOnClick = true;
            this.BtnHatu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHatu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnHatu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHatu.Name = "BtnHatu";
            this.BtnHatu.Size = new System.Drawing.Size(35, 22);
            this.BtnHatu.Text = MessageTranslator.TransMsg(18562);
            this.BtnHatu.ToolTipText = MessageTranslator.TransMsg(45263);
            this.BtnHatu.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnSagyou
            // 
            this.BtnSagyou._WriteSelectedRows = true;
            this.BtnSagyou.AccessibleName = "";
            this.BtnSagyou.CheckOnClick = true;
            this.BtnSagyou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSagyou.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSagyou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSagyou.Name = "BtnSagyou";
            this.BtnSagyou.Size = new System.Drawing.Size(35, 22);
            this.BtnSagyou.Text = MessageTranslator.TransMsg(18564);
            this.BtnSagyou.ToolTipText = MessageTranslator.TransMsg(45264);
            this.BtnSagyou.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnGai
            // 
            this.BtnGai._WriteSelectedRows = true;
            this.BtnGai.AccessibleName = "";
            this.BtnGai.CheckOnClick = true;
            this.BtnGai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnGai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnGai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGai.Name = "BtnGai";
            this.BtnGai.Size = new System.Drawing.Size(35, 22);
            this.BtnGai.Text = MessageTranslator.TransMsg(8588);
            this.BtnGai.ToolTipText = MessageTranslator.TransMsg(45265);
            this.BtnGai.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnShikyu
            // 
            this.BtnShikyu._WriteSelectedRows = true;
            this.BtnShikyu.AccessibleName = "";
            this.BtnShikyu.CheckOnClick = true;
            this.BtnShikyu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnShikyu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnShikyu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnShikyu.Name = "BtnShikyu";
            this.BtnShikyu.Size = new System.Drawing.Size(35, 22);
            this.BtnShikyu.Text = MessageTranslator.TransMsg(4991);
            this.BtnShikyu.ToolTipText = MessageTranslator.TransMsg(45266);
            this.BtnShikyu.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BarPrint
            // 
            this.BarPrint._AllUpOnClosing = false;
            this.BarPrint.ClickThrough = false;
            this.BarPrint.Dock = System.Windows.Forms.DockStyle.None;
            this.BarPrint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnMailNasi,
            this.BtnMailAri,
            this.BtnPrint,
            this.BtnIkkatuSousin});
            this.BarPrint.Location = new System.Drawing.Point(874, 8);
            this.BarPrint.Name = "BarPrint";
            this.BarPrint.Size = new System.Drawing.Size(202, 25);
            this.BarPrint.TabIndex = 23;
            this.BarPrint.Text = "BarPrint";
            // 
            // BtnMailNasi
            // 
            this.BtnMailNasi._WriteSelectedRows = true;
            this.BtnMailNasi.AccessibleName = "";
            this.BtnMailNasi.Checked = true;
            this.BtnMailNasi.CheckOnClick = true;
            this.BtnMailNasi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnMailNasi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMailNasi.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMailNasi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMailNasi.Name = "BtnMailNasi";
            this.BtnMailNasi.Size = new System.Drawing.Size(59, 22);
            this.BtnMailNasi.Text = MessageTranslator.TransMsg(37057);
            this.BtnMailNasi.ToolTipText = MessageTranslator.TransMsg(38659);
            this.BtnMailNasi.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnMailAri
            // 
            this.BtnMailAri._WriteSelectedRows = true;
            this.BtnMailAri.AccessibleName = "";
            this.BtnMailAri.Checked = true;
            this.BtnMailAri.CheckOnClick = true;
            this.BtnMailAri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnMailAri.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMailAri.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMailAri.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMailAri.Name = "BtnMailAri";
            this.BtnMailAri.Size = new System.Drawing.Size(61, 22);
            this.BtnMailAri.Text = MessageTranslator.TransMsg(38825);
            this.BtnMailAri.ToolTipText = MessageTranslator.TransMsg(38661);
            this.BtnMailAri.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint._WriteSelectedRows = true;
            this.BtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrint.ForeColor = System.Drawing.Color.Maroon;
            this.BtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrint.Name = "BtnPrint";
            this.BtnPrint.Size = new System.Drawing.Size(35, 22);
            this.BtnPrint.Text = MessageTranslator.TransMsg(1936);
            this.BtnPrint.ToolTipText = MessageTranslator.TransMsg(38662);
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // BtnIkkatuSousin
            // 
            this.BtnIkkatuSousin._WriteSelectedRows = true;
            this.BtnIkkatuSousin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnIkkatuSousin.ForeColor = System.Drawing.Color.Maroon;
            this.BtnIkkatuSousin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnIkkatuSousin.Name = "BtnIkkatuSousin";
            this.BtnIkkatuSousin.Size = new System.Drawing.Size(35, 22);
            this.BtnIkkatuSousin.Text = MessageTranslator.TransMsg(36465);
            this.BtnIkkatuSousin.ToolTipText = MessageTranslator.TransMsg(38663);
            this.BtnIkkatuSousin.Click += new System.EventHandler(this.BtnIkkatuSousin_Click);
            // 
            // PrinSagyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1167, 599);
            this.Name = "PrinSagy";
            this.Text = "PrinSagy";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.TabProd.ResumeLayout(false);
            this.TabInfo.ResumeLayout(false);
            this.TabMate.ResumeLayout(false);
            this.BarSonota.ResumeLayout(false);
            this.BarSonota.PerformLayout();
            this.TabHiki.ResumeLayout(false);
            this.BarSelect.ResumeLayout(false);
            this.BarSelect.PerformLayout();
            this.BarPrint.ResumeLayout(false);
            this.BarPrint.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// Exposes the form's type through a static field.
        /// </summary>
        public static Type FormType = typeof(PrinSagyForm);

        public void WriteDenp(bool isMail)
        {
            // errMsg is passed to DbFilter as the action caption, using a different message for
            // mail.
            string errMsg = MessageTranslator.TransMsg(1936);
            if (isMail)
            {
                errMsg = MessageTranslator.TransMsg(36465);
            }

            // Holds the print-control CSV open from just after it is written until the method
            // ends. Every exit path after it is opened closes it.
            System.IO.FileStream fs = null;

            // CSV作成先ファイル指定
            string CSVName = AppStartup.Network.ExcelPrintFileNameDenp;
            string CSVNameO = AppStartup.Network.ExcelPrintFileNameHiki;	// 引当明細CSV
            string CSVDir;	// CSVの作成先
            string ExcelDir;	// Excelテンプレートのパス
            string GenpName = AppStartup.Network.ExcelPrintFileNameGenpS;	// 材料用
            const string tyouhyouCtrlCSV = "TxPrintControl.csv";

            CSVDir = AppStartup.Network.ExcelPrintDirectory;
            ExcelDir = AppStartup.Network.ExcelPrintDesignDirectory;

            // Only CSVName gets a ".csv" extension added, and only the two directories get a
            // trailing backslash. CSVNameO and GenpName are used as configured.
            if (!CSVName.EndsWith(".csv")) { CSVName = CSVName + ".csv"; }
            if (!CSVDir.EndsWith(@"\")) { CSVDir = CSVDir + @"\"; }
            if (!ExcelDir.EndsWith(@"\")) { ExcelDir = ExcelDir + @"\"; };

            Encoding enc = this.UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);

            var CSVPathTyouhyouCtrl = CSVDir + tyouhyouCtrlCSV;
            // One timestamp is shared by the per-vendor CSV names and the merged PDF name, so both
            // carry the same yyMMddHHmmss.
            var isMailSendDatetime = DateTime.Now;

            // The template is checked only when Excel will be opened later, under the same
            // condition as the second try block.
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3) || isMail || AppGlobals.TeikeiReadMode)
            {
                if (!this.ClickInvoker.ExcelFileChk(ExcelDir + this.SystemSettings.ExcelDesignName))
                {
                    return;
                }
            }

            // At least one BarSelect category must be checked.
            if (!this.ClickInvoker.IsChecked(this.BarSelect))
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(30855), null);
                return;
            }

            // In TeikeiReadMode the active data is narrowed to rows with a MAIL address for mail,
            // or rows without one for print.
            if (AppGlobals.TeikeiReadMode)
            {
                if (isMail)
                {
                    this.ActiveDh.GetSiboriData(" "+this.SqlHelper.IsNotNull("s.MAIL", false));
                }
                else
                {
                    this.ActiveDh.GetSiboriData(" "+this.SqlHelper.IsNull("s.MAIL", false));
                }
            }

            // Derived amounts such as HACHUUGAKU and TAXGAKU are recomputed before the rows are
            // exported.
            this.ActiveDh.CallCalcFields(true);

            if (!this.ActiveData.ExistRecord)
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(30898), null);
                return;
            }

            if (!PrintMaeChk(this.ActiveDh, "s", isMail))
            {
                return;
            }

            // Partial print means some but not all grid rows are selected. With 50 rows, 10
            // selected is partial, while 0 or 50 selected is a full print. A partial selection
            // above 300 rows is refused.
            bool isPartialPrint = false;
            if (!AppGlobals.TeikeiReadMode)
            {
                int selectedCnt = this.ActiveDh.Grid.SelectedList().Count;
                isPartialPrint = (selectedCnt > 0) && (selectedCnt < this.ActiveDh.Grid.Rows.Count);
                if (isPartialPrint && selectedCnt > 300)
                {
                    this.UiMessages.MsgS(MessageTranslator.TransMsg(41062), null);
                    return;
                }
            }

            DataRowEditor Db = this.ClickInvoker.DbFilter(this.ActiveDh, errMsg, true);
            // A null result from DbFilter aborts the print.
            if (Db == null)
            {
                return;
            }

            // Select() takes an array snapshot first, so removing rows from Db.Table inside the
            // loop does not shift the index r.
            DataRow[] delDataRow = Db.Table.Select();
            bool isExcessApporvalData = false;
            bool isCancelApprovalData = false;
            bool isNonCheckApporvalData = false;

            // Per-row rules, in order. A stale approval key aborts the whole run. A zero-price row
            // is dropped when its class is not allowed at price 0. An approval-class row without a
            // key is dropped. A row already at PSUMI 'Z' is dropped. Each drop sets a flag that is
            // asked about below.
            for (int r = 0; r < delDataRow.Length; r++)
            {
                int bKbn = this.SqlHelper.GetGku(this.UiMessages.ConvS(delDataRow[r]["VENDOR"]), true);

                if ((this.SystemSettings.DSyounin && bKbn == 0 && !this.UiMessages.ConvS(delDataRow[r]["DESNAME"]).Contains("CONS")) || (this.SystemSettings.DSyouninSyanai && bKbn == 1) || (this.SystemSettings.DSyouninSikyu && this.UiMessages.ConvS(delDataRow[r]["DESNAME"]).Contains("CONS")))
                {
                    if (!TextExtensions.In(this.UiMessages.ConvS(delDataRow[r]["PSUMI"]), "B", "I"))
                    {
                        if (TextExtensions.isNotNull(this.UiMessages.ConvS(delDataRow[r]["APPROVEKEY"])) && this.UiMessages.ConvS(delDataRow[r]["APPROVEKEY"]) != this.UiMessages.EncodeStr(this.UiMessages.ConvS(delDataRow[r]["CODE"]) + this.UiMessages.ConvS(delDataRow[r]["PRICE"]) + this.UiMessages.ConvS(delDataRow[r]["KVOL"]) + this.UiMessages.ConvS(delDataRow[r]["NDATE"]) + this.UiMessages.ConvS(delDataRow[r]["VENDOR"]), 5))
                        {
                            this.UiMessages.MsgS(MessageTranslator.TransMsg(46372) + "\r\n" + MessageTranslator.TransMsg(46373), null);
                            return;
                        }
                    }
                }

                if (this.UiMessages.ConvD(delDataRow[r]["PRICE"]) == 0)
                {
                    // Grouped by && precedence, this reads: (SLIP zero price not allowed and
                    // DESNAME contains SLIP) or (GAIC zero price not allowed and DESNAME contains
                    // GAIC).
                    if ((!this.SystemSettings.MakeSlipEvenIfSlipPrice0 && (this.UiMessages.ConvS(delDataRow[r]["DESNAME"]).Contains("SLIP")) || (!this.SystemSettings.MakeSlipEvenIfGaicPrice0 && this.UiMessages.ConvS(delDataRow[r]["DESNAME"]).Contains("GAIC"))))
                    {
                        Db.Table.Rows.Remove(delDataRow[r]);
                        isCancelApprovalData = true;
                        continue;
                    }
                }
                if ((this.SystemSettings.DSyounin && bKbn == 0 && !this.UiMessages.ConvS(delDataRow[r]["DESNAME"]).Contains("CONS")) || (this.SystemSettings.DSyouninSyanai && bKbn == 1) || (this.SystemSettings.DSyouninSikyu && this.UiMessages.ConvS(delDataRow[r]["DESNAME"]).Contains("CONS")))
                {
                    if (!TextExtensions.In(this.UiMessages.ConvS(delDataRow[r]["PSUMI"]), "B", "I"))
                    {
                        if (TextExtensions.isNull(this.UiMessages.ConvS(delDataRow[r]["APPROVEKEY"])))
                        {
                            Db.Table.Rows.Remove(delDataRow[r]);
                            isNonCheckApporvalData = true;
                            continue;
                        }
                    }
                }
                if (this.UiMessages.ConvS(delDataRow[r]["PSUMI"]) == "Z")
                {
                    Db.Table.Rows.Remove(delDataRow[r]);
                    isExcessApporvalData = true;
                }
            }
            // The price-0 warning goes through MsgCheck3 with its own key and is skipped in
            // TeikeiReadMode. The other two confirmations are always asked, and declining any of
            // them aborts.
            if (!AppGlobals.TeikeiReadMode && isCancelApprovalData)
            {
                if (!this.UiMessages.MsgCheck3("PrinSagy", "MsgForPrice0", "\r\n" + MessageTranslator.TransMsg(41935) + "\r\n" + MessageTranslator.TransMsg(93) + "\r\n" + MessageTranslator.TransMsg(39363) + "\r\n\r\n"))
                {
                    return;
                }
            }

            if (isNonCheckApporvalData)
            {
                if (!this.UiMessages.MsgDlg(MessageTranslator.TransMsg(40598)))
                {
                    return;
                }
            }

            if (isExcessApporvalData)
            {
                if (!this.UiMessages.MsgDlg(MessageTranslator.TransMsg(41461) + "\r\n" + MessageTranslator.TransMsg(43470)))
                {
                    return;
                }
            }

            // If every row was dropped, the method returns without a message.
            if (Db.Table.Rows.Count <= 0)
            {
                return;
            }

            bool nonmailerExist = false;

            //メール時のチェック。Mailなし、印刷のみが押されている時は、メールありのダイアログを出す
            if (isMail && !AppGlobals.TeikeiReadMode)
            {
                Db.First();
                do
                {
                    if (TextExtensions.isNull(Db.Mail))
                    {
                        this.UiMessages.MsgS(MessageTranslator.TransMsg(38670)+"\r\n"+MessageTranslator.TransMsg(38671), null);
                        return;
                    }
                }
                while (Db.Next());
            }
            else
            if (!isMail && !AppGlobals.TeikeiReadMode && this.BtnMailNasi.Checked && this.BtnMailAri.Checked)
            {
                Db.First();
                nonmailerExist = false;
                do
                {
                    if (TextExtensions.isNotNull(Db.Mail))
                    {
                        nonmailerExist = true;
                        break;
                    }
                }
                while (Db.Next());

                if(nonmailerExist && !this.UiMessages.MsgCheck3("PrinMate","MsgForPrinMate",MessageTranslator.TransMsg(41602) + "\r\n" + MessageTranslator.TransMsg(41603) + "\r\n" + MessageTranslator.TransMsg(41604) + "\r\n"))
                {
                    return;
                }
            }

            //一部分印刷のとき
            string pkWhere = "";
            string zenhanWhere = "";
            if (isPartialPrint)
            {
                Db.First();
                string sWhereOne = "";
                string sWhereZenhanOne = "";
                do
                {
                    sWhereOne = this.UiMessages.Kakko(Db.MakePOrderPKStr(""));
                    sWhereZenhanOne = this.UiMessages.Kakko(Db.MakePOrderPStr(""));

                    if (!pkWhere.Contains(sWhereOne))
                    {
                        pkWhere = this.SqlHelper.BetweenOr(pkWhere, sWhereOne);
                        zenhanWhere = this.SqlHelper.BetweenOr(zenhanWhere, sWhereZenhanOne);
                    }
                }
                while (Db.Next());
                pkWhere = this.UiMessages.Kakko(pkWhere);
                zenhanWhere = this.UiMessages.Kakko(zenhanWhere);
            }

            MailDispatcher mailInfo = null;
            if (isMail)
            {
                // Mail setup uses fcPrinMate and its module name on MainForm, and fcPrinSagy
                // otherwise. Setup failure aborts, and so does an existing file reported by
                // ExistFile.
                mailInfo = new MailDispatcher(null);
                var formId = Fields.fcPrinSagy;
                var moduleName = MessageTranslator.TransMsg(45275);
                if (this is MainForm)
                {
                    formId = Fields.fcPrinMate;
                    moduleName = MessageTranslator.TransMsg(45276);
                }

                if(!mailInfo.InitMail(moduleName, formId, !AppGlobals.TeikeiReadMode))
                {
                    return;
                }

                
                if (mailInfo.ExistFile())
                {
                    this.UiMessages.MsgS(MessageTranslator.TransMsg(36567), null);
                    return;
                }
            }

            // VDb is filtered by zenhanWhere, so a partial print only loads the related records.
            DataRowEditor VDb = this.ClickInvoker.MakeVHtmpData(this, zenhanWhere);

            //現場の写を入れるかチェックしながら設定する
            Db.First();
            string genpTEST = "";
            do
            {
                //行き戻りがあれば
                if (TextExtensions.In(Db.DoRirekiOya, 2))
                {
                    //戻し行先の現場を抽出
                    DataRow[] genpPriecSelectDr = VDb.Table.Select(" PORDER = '" + (Db.POrder ?? "").Replace("'", "''") + "' and PEDA= '" + Db.ProcessBranch.ToString() + "' and (IPORDER = '' or IPORDER is null) and DORIREKIKO = 1");
                    if (TextExtensions.isNotNull(genpPriecSelectDr))
                    {
                        foreach (DataRow d in genpPriecSelectDr)
                        {
                            genpTEST += MessageTranslator.TransMsg(352) + d["PORDER"] + MessageTranslator.TransMsg(42557) + d["PEDA"].ToString() + MessageTranslator.TransMsg(42558) + d["CODE"] + "\r\n";
                        }
                    }
                }
            }
            while (Db.Next());



            if (TextExtensions.isNotNull(genpTEST))
            {
                if (!this.UiMessages.MsgDlg(MessageTranslator.TransMsg(42559) + "\r\n" + MessageTranslator.TransMsg(41604) + "\r\n" + MessageTranslator.TransMsg(42560) + "\r\n\r\n" + genpTEST))
                {
                    return;
                }
            }

            // Snapshots of the rows about to be marked 'Z', split by their earlier PSUMI: null, P,
            // H and D. UpdatePSumi uses them to put those values back.
            SlipTable ChangeDb = new SlipTable();
            SlipTable ChangeDbPTBN = new SlipTable();
            SlipTable ChangeDbHTBN = new SlipTable();
            SlipTable ChangeDbDZBN = new SlipTable();

            // The grid sort is captured inside the main transaction and re-applied after MainDh is
            // reloaded in funcWriteCSV.
            DataGridViewColumn sortCol = null;
            ListSortDirection sortDirection = ListSortDirection.Ascending;
            // sortLoopCnt counts lock failures in funcWriteCSV. After the first failure
            // isForceUnLock is set to true and passed to Kousin and LockWithAllHead on the
            // retries.
            int sortLoopCnt = 0;
            bool isForceUnLock = false;

            // Locks every head whose code still has an undated 'Z' row, then restores the four
            // PSUMI snapshots. Rows that Kousin already updated keep their new value.
            Action funcFileEdit = () =>
               {
                   this.SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.SlipTbl + " where " + this.SqlHelper.IsNull("DDATE", false) + " and PSUMI=" + this.SqlHelper.QuoteValue("Z") + ")", true, "", isForceUnLock);
                   this.UpdatePSumi(ChangeDb, "");
                   this.UpdatePSumi(ChangeDbPTBN, "P");
                   this.UpdatePSumi(ChangeDbHTBN, "H");
                   this.UpdatePSumi(ChangeDbDZBN, "D");
               };

            // With omitSaisyu false, db is committed through Kousin "P" (skipped when db is
            // empty), and the marks are restored as well when mailing. With omitSaisyu true, only
            // the marks are restored. It returns false only when the user gives up after lock
            // failures.
            Func<DataRowEditor, bool, bool> funcWriteCSV = (DataRowEditor db, bool omitSaisyu) =>
               {
                   string msg = MessageTranslator.TransMsg(42501);
                   if (omitSaisyu)
                   {
                       msg = MessageTranslator.TransMsg(42502);
                   }
                   msg += "\r\n" + MessageTranslator.TransMsg(42513) + "\r\n" + MessageTranslator.TransMsg(42514);

                   while (true)
                   {
                       try
                       {
                           this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);
                           if (db.Table.Rows.Count != 0 && !omitSaisyu)
                           {
                               this.slipProcessor.Kousin(db, "P", null, false, isForceUnLock);
                           }
                           if (isMail || omitSaisyu)
                           {
                               funcFileEdit();
                           }
                       }
                       catch (Exception ex) // ロック例外
                       {
                           // Lock failure path. The user is asked on the first failure and again
                           // after LockMaxRetryCount; cancelling the counter also stops it. With a
                           // maximum of 5, failure 1 asks and starts the counter, failures 2 to 5
                           // count silently, and failure 6 asks again and restarts at 1.
                           if (!AppGlobals.SuccessLock)
                           {
                               sortLoopCnt += 1;
                               if (AppStartup.Counter.Visible && AppStartup.Counter.Canceled || (sortLoopCnt == 1  || sortLoopCnt > AppGlobals.LockMaxRetryCount) && !this.UiMessages.MsgDlg(msg + "\r\n\r\n" + MessageTranslator.TransMsg(42503)))
                               {
                                   // Giving up rolls back, reloads the screen, shows cDoPSumiSet
                                   // and returns false.
                                   AppStartup.Counter.Stop();
                                   this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                                   this.Redisplay(0);
                                   this.UiMessages.MsgS(AppGlobals.cDoPSumiSet, null);
                                   return false;
                               }
                               if (sortLoopCnt > AppGlobals.LockMaxRetryCount)
                               {
                                   sortLoopCnt = 1;
                                   AppStartup.Counter.Stop();
                               }
                               this.SqlHelper.RBTrans(MessageTranslator.TransMsg(32749));
                               // Removes the entries this failure added to the error list: the
                               // last two when more than one exists, otherwise the last one. This
                               // keeps the retries from piling up errors.
                               if (AppStartup.Err.ErrList.Count > 1)
                               {
                                   AppStartup.Err.ErrList.RemoveRange(AppStartup.Err.ErrList.Count - 2, 2);
                               }
                               else
                               {
                                   AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                               }

                               // Waits LockLocalWaitMSec, then starts or advances the counter and
                               // loops again with isForceUnLock set.
                               System.Threading.Thread.Sleep(AppGlobals.LockLocalWaitMSec);

                               if (sortLoopCnt == 1)
                               {
                                   AppStartup.Counter.Start(MessageTranslator.TransMsg(42504), AppGlobals.LockMaxRetryCount);
                               }
                               else if (AppStartup.Counter.Visible)
                               {
                                   AppStartup.Counter.Count();
                               }
                               isForceUnLock = true;
                               continue;
                           }
                           else
                           {
                               // A failure that is not a lock failure stops the counter and is
                               // reported through Err.InCatch. The loop then exits through the
                               // break below.
                               AppStartup.Counter.Stop();
                               AppStartup.Err.InCatch(ex, false, false);
                           }
                       }
                       break;
                   }
                   AppStartup.Counter.Stop();
                   if (!omitSaisyu)
                   {
                       // The data source is detached before GetData reloads MainDh, then the
                       // captured sort is applied again.
                       this.MainDh.bSrc.DataSource = null;
                       this.MainDh.GetData();
                       if (sortCol != null)
                       {
                           this.MainDh.Grid.Sort(sortCol, sortDirection);
                       }
                   }
                   this.SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
                   return true;
               };

            try
            {
                // Phase one, in its own transaction: the target rows are snapshotted, locked and
                // marked 'Z', and the CSV files are written.
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(42316), false);

                string DSyouninFilter;
                SortedList<string, TUserSQL> CSVUserSQL;
                DataRowEditor CSVDb;
                // 指定行だけ履歴処理用データ作成
                if (isPartialPrint)
                {
                    // In partial mode the target is every selected primary key not already at 'Z'.
                    // The snapshots read the same filter combined with each earlier PSUMI value.
                    DSyouninFilter = " where " + pkWhere + " and " + this.SqlHelper.NotEqOrNull("PSUMI", this.SqlHelper.QuoteValue("Z"));
                    ChangeDb.GetSQL("select PORDER,PEDA,KBAN,CODE from " + AppStartup.SlipTbl + DSyouninFilter + " and " + this.SqlHelper.IsNull("PSUMI", false));

                    ChangeDbPTBN.GetSQL("select PORDER,PEDA,KBAN,CODE from " + AppStartup.SlipTbl + DSyouninFilter + " and PSUMI=" + this.SqlHelper.QuoteValue("P"));

                    ChangeDbHTBN.GetSQL("select PORDER,PEDA,KBAN,CODE from " + AppStartup.SlipTbl + DSyouninFilter + " and PSUMI=" + this.SqlHelper.QuoteValue("H"));

                    ChangeDbDZBN.GetSQL("select PORDER,PEDA,KBAN,CODE from " + AppStartup.SlipTbl + DSyouninFilter + " and PSUMI=" + this.SqlHelper.QuoteValue("D"));

                    //ロック処理 全てのテーブルCODEのLOCKを取る
                    this.SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.SlipTbl + DSyouninFilter + ")", true);

                    this.SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set PSUMI=" + this.SqlHelper.QuoteValue("Z") + this.SqlHelper.SetInputDate(false) + DSyouninFilter);
                }
                else
                {
                    string cond = "";

                    // cond is the OR of the enabled approval classes (GKU 1, GKU 0 with DOFUKUSUU
                    // other than 5, DOFUKUSUU 5), ANDed with a non-null APPROVEKEY. It is then
                    // added to the exists subquery.
                    if (this.SystemSettings.DSyounin)
                    {
                        cond = " (select c.GKU from " + AppStartup.SectTbl + " c where s.VENDOR = c.BUMO)=1 ";
                    }

                    if (this.SystemSettings.DSyouninSyanai)
                    {
                        cond = this.SqlHelper.BetweenOr(cond, " ((select c.GKU from " + AppStartup.SectTbl + " c where s.VENDOR = c.BUMO)=0 and " + this.SqlHelper.NotEqOrNull("s.DOFUKUSUU", "5") + ")");
                    }

                    if (this.SystemSettings.DSyouninSikyu)
                    {
                        cond = this.SqlHelper.BetweenOr(cond, " s.DOFUKUSUU = 5 ");
                    }

                    if (TextExtensions.isNotNull(cond))
                    {
                        cond = this.SqlHelper.BetweenAnd(this.UiMessages.Kakko(cond), this.SqlHelper.IsNotNull("s.APPROVEKEY", false));
                    }

                    string nonPriceFilter = "";

                    // Repeats at SQL level the zero-price exclusion applied to the rows above, so
                    // those rows are never marked.
                    if (!this.SystemSettings.MakeSlipEvenIfSlipPrice0)
                    {
                        nonPriceFilter = " not (s.DESNAME like " + this.SqlHelper.QuoteValue("SLIP%") + " and s.PRICE=0)";
                    }
                    if (!this.SystemSettings.MakeSlipEvenIfGaicPrice0)
                    {
                        nonPriceFilter = this.SqlHelper.BetweenAnd(nonPriceFilter, " not (s.DESNAME like " + this.SqlHelper.QuoteValue("GAIC%") + " and s.PRICE=0)");
                    }

                    // The exists subquery re-runs the active data house's FROM and WHERE and
                    // correlates with the outer alias ss on PORDER, PEDA and KBAN. It skips rows
                    // already at 'Z'.
                    DSyouninFilter = " where exists(select s.PORDER,s.PEDA " + this.ActiveDh.FromActStr + this.ActiveDh.WhereActStr + " and ss.PORDER = s.PORDER and ss.PEDA = s.PEDA and ss.KBAN = s.KBAN and  " + this.SqlHelper.NotEqOrNull("s.PSUMI", this.SqlHelper.QuoteValue("Z")) + this.SqlHelper.AndPlus(cond) + this.SqlHelper.AndPlus(nonPriceFilter) + ")";
                    ChangeDb.GetSQL("select ss.PORDER,ss.PEDA,ss.KBAN,ss.CODE from " + AppStartup.SlipTbl + " ss " + DSyouninFilter + " and " + this.SqlHelper.IsNull("ss.PSUMI", false));

                    ChangeDbPTBN.GetSQL("select ss.PORDER,ss.PEDA,ss.KBAN,ss.CODE from " + AppStartup.SlipTbl + " ss " + DSyouninFilter + " and ss.PSUMI=" + this.SqlHelper.QuoteValue("P"));

                    ChangeDbHTBN.GetSQL("select ss.PORDER,ss.PEDA,ss.KBAN,ss.CODE from " + AppStartup.SlipTbl + " ss " + DSyouninFilter + " and ss.PSUMI=" + this.SqlHelper.QuoteValue("H"));

                    ChangeDbDZBN.GetSQL("select ss.PORDER,ss.PEDA,ss.KBAN,ss.CODE from " + AppStartup.SlipTbl + " ss " + DSyouninFilter + " and ss.PSUMI=" + this.SqlHelper.QuoteValue("D"));

                    //ロック処理 全てのテーブルCODEのLOCKを取る
                    this.SqlHelper.LockWithAllHead(" where CODE in (select ss.CODE from " + AppStartup.SlipTbl + " ss " + DSyouninFilter + ")", true);

                    // The aliased update is passed through ReSetUpdateBetu before execution.
                    this.SqlHelper.ExeSQL(this.SqlHelper.SQL.Query.ReSetUpdateBetu("update " + AppStartup.SlipTbl + " ss set PSUMI=" + this.SqlHelper.QuoteValue("Z") + this.SqlHelper.SetInputDate(false) + DSyouninFilter));
                }

                // The print-control CSV is written, then opened with FileShare.Read and kept open.
                // An IOException here falls into the catch that reports the control file as
                // locked.
                this.UiMessages.WritePrintCtrlCSV(CSVPathTyouhyouCtrl, 0, enc, 0, false, isMail);
                fs = new FileStream(CSVPathTyouhyouCtrl, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Records the grid's sort column and direction so funcWriteCSV can apply them
                // again after reloading.
                if (this.MainDh.Grid.SortedColumn != null)
                {
                    sortCol = this.MainDh.Grid.SortedColumn;
                    switch (this.MainDh.Grid.SortOrder)
                    {
                        case SortOrder.Ascending:
                            sortDirection = ListSortDirection.Ascending;
                            break;
                        case SortOrder.Descending:
                            sortDirection = ListSortDirection.Descending;
                            break;
                    }
                }
                
                CSVUserSQL = this.MakeUserSqlList(this.ActiveDh);

                CSVDb = new DataRowEditor();
                // The DataRowEditor created on the line above is replaced at once by the
                // MakeDenpCsvData result.
                CSVDb = this.MakeDenpCsvData(Db, zenhanWhere);

                // CSVs for the Excel template are written for print, and for mail when
                // DenpAttachMode is 0 or 2. If the main CSV write returns 0, the method rolls
                // back, closes fs and returns.
                if (!isMail || TextExtensions.In(this.SystemSettings.DenpAttachMode, 0, 2))
                {
                    if (CSVDb.WriteCSV(CSVDir + CSVName, null, false, true, enc, false, true, false, CSVUserSQL, false, false, true) == 0)
                    {
                        this.UiMessages.MsgS(MessageTranslator.TransMsg(34907), null);
                        this.SqlHelper.RBTrans(MessageTranslator.TransMsg(42316));
                        if (fs != null)
                        {
                            fs.Close();
                        }
                        return;
                    }

                    // 代理店従用受発注データ作成
                    SortedList<string, TUserSQL> useHikiDhUserSQLList = null;
                    // The linked CSV uses HikiDh's user SQL list when that data house exists,
                    // otherwise null.
                    if (this.HikiDh != null)
                    {
                        useHikiDhUserSQLList = this.HikiDh.UserSQLList;
                    }
                    VDb.WriteCSV(CSVDir + CSVNameO, null, false, true, enc, false, false, false, useHikiDhUserSQLList, false, false,true);

                    // 現場の写用データリスト作成
                    DataRowEditor GenpSyaseiDataBase = this.MakeGenpSyaseiData(Db);
                    GenpSyaseiDataBase.WriteCSV(CSVDir + GenpName, null, false, true, enc, false, true, false, CSVUserSQL, false, false, true);
                }

                // Per-vendor CSVs are written into the mail folder for DenpAttachMode 1 or 2.
                if (isMail && TextExtensions.In(this.SystemSettings.DenpAttachMode, 1, 2))
                {
                    this.WriteVendorMailCsv(Db, isMailSendDatetime);
                }

                // The 'Z' marks are committed here, before Excel or mail runs. The second phase
                // then either turns them into real updates or restores them.
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(42316));
                
            }
            catch (System.IO.IOException)
            {
                // An IO failure rolls back phase one and reports that the print-control file in
                // CSVDir is locked.
                this.SqlHelper.RBTrans(MessageTranslator.TransMsg(42316));
                this.UiMessages.MsgS(CSVDir + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780), null);
                if (fs != null)
                {
                    fs.Close();
                }
                return;
            }
            catch (System.Exception ex)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(42316), ex);
                return;
            }

            try
            {
                // マス連　自動起動
                if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3) || isMail || AppGlobals.TeikeiReadMode)
                {
                    if (!isMail || TextExtensions.In(this.SystemSettings.DenpAttachMode, 0, 2))
                    {
                        this.ClickInvoker.OpenExcel(ExcelDir + this.SystemSettings.ExcelDesignName, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 2, 3) || isMail || AppGlobals.TeikeiReadMode);
                    }

                    // マスメール送信
                    if (isMail)
                    {
                        if (TextExtensions.In(this.SystemSettings.DenpAttachMode, 0, 2))
                        {
                            // The PDF is merged only when the template CSVs were produced
                            // (DenpAttachMode 0 or 2), using the shared timestamp.
                            mailInfo.MergePDF(true, this.UiMessages.FormatDateTime("yyMMddHHmmss", isMailSendDatetime));
                        }

                        mailInfo.SendFiles(this, "", "", "PDF");

                        // An empty table with MainDh's schema (the where 1=2 matches nothing),
                        // filled from Db with the rows matching MailSumiKousinWhereStr or KBAN >
                        // 0. If that string is empty it becomes 1=2, and no rows are taken.
                        DataRowEditor mailSumiKousinDb = new DataRowEditor();
                        mailSumiKousinDb.tName = this.MainDh.Database.tName;
                        mailSumiKousinDb.GetSQL(this.MainDh.SelectActStr + this.MainDh.FromActStr + " where 1=2");

                        if (TextExtensions.isNull(mailInfo.MailSumiKousinWhereStr))
                        {
                            mailInfo.MailSumiKousinWhereStr = "1=2";
                        }
                        else
                        {
                            mailInfo.MailSumiKousinWhereStr = this.SqlHelper.BetweenOr(this.SqlHelper.SetKakko(mailInfo.MailSumiKousinWhereStr), "KBAN>0");
                        }

                        foreach (DataRow d in Db.Table.Select(mailInfo.MailSumiKousinWhereStr))
                        {
                            mailSumiKousinDb.Table.ImportRow(d);
                        }

                        // Only the rows taken above go through Kousin. funcFileEdit then restores
                        // every other row still marked 'Z'.
                        if (funcWriteCSV(mailSumiKousinDb, false))
                        {
                            if (!AppStartup.Network.DoKakuninBeforeSend)
                            {
                                // EndMailMsg runs with AutoTask.On cleared, unless AutoTask is on
                                // and PrintKobetu is false. PrintKobetu turns AutoTask back on
                                // afterwards.
                                if (!AppGlobals.AutoTask.On || this.PrintKobetu)
                                {
                                    AppGlobals.AutoTask.On = false;
                                    mailInfo.EndMailMsg();
                                    if (this.PrintKobetu)
                                    {
                                        AppGlobals.AutoTask.On = true;
                                    }
                                }
                            }
                            else
                            {
                                this.UiMessages.MsgEnd(AppGlobals.EndMsg);
                            }
                        }
                    }
                    // 一覧印刷送信
                    else
                    {
                        // For print, the user chooses between committing the printed rows (Kousin)
                        // and only restoring the marks. TeikeiReadMode always commits.
                        if (AppGlobals.TeikeiReadMode || this.UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857)))
                        {
                            if (funcWriteCSV(Db, false))
                            {
                                this.UiMessages.MsgEnd(AppGlobals.EndMsg);
                            }
                        }
                        else
                        {
                            funcWriteCSV(Db, true);
                        }
                    }
                }
                else if (funcWriteCSV(Db, true))// 自動起動しない
                {
                    this.UiMessages.MsgS(MessageTranslator.TransMsg(30856), null);
                }
            }
            catch (Exception ex)
            {
                // Rolls back the phase-two transaction and shows cDoPSumiSet.
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                this.UiMessages.MsgS(AppGlobals.cDoPSumiSet, null);
            }
            finally
            {
                // 一応戻しとく。
                this.Redisplay(0);
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        //発注先ごとのCSV作成
        private void WriteVendorMailCsv(DataRowEditor Db, DateTime sendDatetime)
        {
            // On first use, genpDh is built with index 7, no tab and no parent. Its EMA column is
            // typed as decimal and it gets the CellFormatting handler.
            if (genpDh == null)
            {
                this.genpDh = new DataHouseControl(Instance, false, null, null, null, false, 7, null, null);
                this.SetAllDh(ref this.genpDh, null, 7, null, false, null, null, null, false, true);
                this.genpDh.NoWritePos = true;

                // グリッド列 型変換
                this.ClickInvoker.SetGridCombBox(this.genpDh.Grid, this.MainDh.Database, this.genpDh.FrmName, this.genpDh.DropDownStr, new SortedList<string, System.Type>() { { "EMA", typeof(decimal) } });

                this.genpDh.Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(On_CellFormatting);
            }

            // 同一発注先の現場はひとくくりにする
            Dictionary<string, DataRowEditor> vHtmpDbStore = new Dictionary<string, DataRowEditor>();
            Db.First();
            do
            {
                int r = Db.CurrentIndex;
                string vendor = Db.Vendor;
                if (Db.DoMultiplicity == 5)
                {
                    vendor = Db.Bumo;
                }

                if (vHtmpDbStore.ContainsKey(vendor))
                {
                    DataRow drNew;
                    drNew = vHtmpDbStore[vendor].Table.NewRow();
                    drNew.ItemArray = Db.Table.Rows[r].ItemArray;
                    vHtmpDbStore[vendor].Table.Rows.Add(drNew);
                }
                else
                {
                    DataRowEditor DbWk1 = new DataRowEditor();
                    // Clone copies only the schema. Each row's values are then copied through
                    // ItemArray.
                    DbWk1.Table = Db.Table.Clone();
                    DbWk1.tName = Db.tName;

                    DataRow drNew;
                    drNew = DbWk1.Table.NewRow();
                    drNew.ItemArray = Db.Table.Rows[r].ItemArray;

                    vHtmpDbStore.Add(vendor, DbWk1);
                    DbWk1.Table.Rows.Add(drNew);
                }
            }
            while (Db.Next());

            // 名前を変えて吐く
            string fileNameCloseStr = this.UiMessages.FormatDateTime("yyMMddHHmmss", sendDatetime);
            string MailFolderPath = AppStartup.Network.MailFolder;

            if (!MailFolderPath.EndsWith(@"\"))
            {
                MailFolderPath = MailFolderPath + @"\";
            }

            foreach (KeyValuePair<string, DataRowEditor> kvp in vHtmpDbStore)
            {
                // Trailing digits are stripped from the group's DesName. For example "SLIP12" with
                // vendor "V01" becomes SLIP_V01_<yyMMddHHmmss>.csv.
                string tokumsNo = Regex.Replace(kvp.Value.DesName, @"\d+$", "");
                string vendorCode = kvp.Key;
                string genpSyaseiDataFileName = tokumsNo + "_" + vendorCode + "_" + fileNameCloseStr + ".csv";
                // genpDh is rebound to each group in turn. Conversions are initialised and derived
                // fields recomputed before the grid writes its CSV, using
                // SystemSettings.PrintCSVFileEncode as the encoding.
                this.genpDh.Database = kvp.Value;
                this.genpDh.Database.Table = kvp.Value.Table;

                this.genpDh.bSrc.DataSource = this.genpDh.Database.Table;
                this.genpDh.Grid.DataSource = this.genpDh.bSrc;
                this.genpDh.Grid.First();
                AppStartup.Transactions.InitializeKanzan(this.genpDh.Database, false);
                this.genpDh.CallCalcFields(true);
                this.genpDh.Grid.WriteCSV(MailFolderPath + genpSyaseiDataFileName, null, null, false, true, this.UiMessages.GetEncodingFromName(this.SystemSettings.PrintCSVFileEncode), false, false, "", "", false, "", 0, true, "", false, true, true);
            }
        }

        private DataRowEditor MakeGenpSyaseiData(DataRowEditor Db)
        {
            // Returns null when Db has no PCAPA or no KVOL column.
            if (!Db.Table.Columns.Contains("PCAPA") || !Db.Table.Columns.Contains("KVOL")) return null;

            DataRowEditor wDb = new DataRowEditor();
            foreach (DataColumn dc in Db.Table.Columns)
            {
                DataColumn wCol = new DataColumn();
                wCol.ColumnName = dc.ColumnName;
                wCol.DataType = dc.DataType;
                wDb.Table.Columns.Add(wCol);
            }

            // Adds three columns to the copied schema. INNER_VOL holds the quantity of one piece,
            // SEQ_NUM its 1-based position, and DIVIDE_COUNT the number of pieces.
            DataColumn innerVolCol = new DataColumn();
            innerVolCol.ColumnName = "INNER_VOL";
            innerVolCol.DataType = typeof(decimal);
            wDb.Table.Columns.Add(innerVolCol);

            DataColumn seqNumCol = new DataColumn();
            seqNumCol.ColumnName = "SEQ_NUM";
            seqNumCol.DataType = typeof(int);
            wDb.Table.Columns.Add(seqNumCol);

            DataColumn divCntCol = new DataColumn();
            divCntCol.ColumnName = "DIVIDE_COUNT";
            divCntCol.DataType = typeof(int);
            wDb.Table.Columns.Add(divCntCol);

            // Splits each row's KVOLZAN into pieces of at most PCAPA. With KVOLZAN 25 and PCAPA
            // 10, DIVIDE_COUNT is ceil(2.5) = 3 and three rows are produced: 10 (seq 1), 10 (seq
            // 2) and 5 (seq 3).
            for (int r = 0; r < Db.Table.Rows.Count; r++)
            {
                // Pcapa0は払い出し無し、除外
                if (this.UiMessages.ConvD(Db.Table.Rows[r]["PCAPA"]) == 0 || TextExtensions.isNull(Db.Table.Rows[r]["DESNAMEGENP"].ToString())) continue;

                DataRow dr;
                dr = wDb.Table.NewRow();
                dr.ItemArray = Db.Table.Rows[r].ItemArray;

                dr["INNER_VOL"] = dr["KVOLZAN"];
                dr["DIVIDE_COUNT"] = Math.Ceiling(this.UiMessages.ConvD(dr["KVOLZAN"]) / this.UiMessages.ConvD(dr["PCAPA"]));
                //数量<=入り数
                if (this.UiMessages.ConvD(dr["INNER_VOL"]) <= this.UiMessages.ConvD(dr["PCAPA"]))
                {
                    dr["SEQ_NUM"] = 1;
                    wDb.Table.Rows.Add(dr);
                }
                else
                {
                    int i = 1;
                    do
                    {
                        DataRow NewDr;
                        NewDr = wDb.Table.NewRow();
                        NewDr.ItemArray = dr.ItemArray;
                        NewDr["INNER_VOL"] = this.UiMessages.ConvD(NewDr["PCAPA"]);
                        NewDr["SEQ_NUM"] = i++;

                        wDb.Table.Rows.Add(NewDr);

                        dr["INNER_VOL"] = this.UiMessages.ConvD(dr["INNER_VOL"]) - this.UiMessages.ConvD(dr["PCAPA"]);
                    }
                    while (this.UiMessages.ConvD(dr["INNER_VOL"]) > this.UiMessages.ConvD(dr["PCAPA"]));

                    // The remainder row is the original row. It is added last with the final
                    // sequence number.
                    dr["SEQ_NUM"] = i;
                    wDb.Table.Rows.Add(dr);
                }
            }

            wDb.tName = Db.tName;

            return wDb;
        }

        private DataRowEditor MakeDenpCsvData(DataRowEditor Db, string denpZenhanWhere)
        {
            // A null input returns null.
            if (Db == null) return null;
            DataRowEditor DbWk = new DataRowEditor();

            string Select = "", SelectAct = "", WhereAct = "";
            this.ClickInvoker.GetSQLStr(this, out Select, out SelectAct, out WhereAct);
            // Prefixes PORDER= and PEDA= with the vd alias so the partial-print condition applies
            // to the VDnpTbl side of the join.
            denpZenhanWhere = denpZenhanWhere.Replace("PORDER=", "vd.PORDER=");
            denpZenhanWhere = denpZenhanWhere.Replace("PEDA=", "vd.PEDA=");

            //子現場と親現場の取り出し
            string sql = "select * from (select vd.* from " + AppStartup.VDnpTbl + " vd ,(" + Select + "\r\n" + SelectAct + "\r\n" + WhereAct + " and s.KBAN=0) ss where vd.PORDER=ss.PORDER and vd.PEDA=ss.PEDA and vd.DESNAME='KOUTEI' and vd.KBAN<>0 " + this.SqlHelper.AndPlus(denpZenhanWhere) + ") v order by v.CODE,v.KBAN";
            DbWk.GetSQL(sql);

            // When there are no such rows, Db itself is returned unchanged.
            if (DbWk == null || DbWk.Table.Rows.Count == 0)
            {
                return Db;
            }
            DataRowEditor DbWk1 = new DataRowEditor();
            // The result has Db's columns, holding Db's rows first and then the fetched rows.
            foreach (DataColumn dc in Db.Table.Columns)
            {
                DataColumn wCol = new DataColumn();
                wCol.ColumnName = dc.ColumnName;
                wCol.DataType = dc.DataType;
                DbWk1.Table.Columns.Add(wCol);
            }
            for (int r = 0; r < Db.Table.Rows.Count; r++)
            {
                DataRow dr;
                dr = DbWk1.Table.NewRow();
                int c = 0;
                for (; c < Db.Table.Columns.Count; c++)
                {
                    dr[c] = Db.Table.Rows[r][c];
                }
                DbWk1.Table.Rows.Add(dr);
            }
            // The fetched rows are copied by column position, not by name. VDnpTbl's leading
            // columns must therefore line up with Db's schema.
            for (int r = 0; r < DbWk.Table.Rows.Count; r++)
            {
                DataRow dr;
                dr = DbWk1.Table.NewRow();
                int c = 0;
                for (; c < DbWk.Table.Columns.Count; c++)
                {
                    dr[c] = DbWk.Table.Rows[r][c];
                }
                DbWk1.Table.Rows.Add(dr);
            }

            DbWk1.tName = this.MainDh.Database.tName;

            return DbWk1;
        }

        public override void On_DebBtn_Click(object sender, System.EventArgs e)
        {
            // Writes the per-vendor CSVs for every row of MainData, using the current time.
            this.WriteVendorMailCsv(this.MainData, DateTime.Now);
        }

        /// <summary>
        /// The registration button does nothing on this form.
        /// </summary>
        public override void On_BtnTouroku_Click(object sender, System.EventArgs e)
        {
        }

        //データ更新
        public override void MenuOPRO_Click(object sender, System.EventArgs e)
        {
            // Needs a BarTitle check and existing MainData records. The rows come from DbFilter on
            // MainDh, and a null result aborts.
            if (!this.ClickInvoker.IsChecked(this.BarTitle))
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(30855), null);
                return;
            }
            if (!this.MainData.ExistRecord)
            {
                this.UiMessages.MsgS(MessageTranslator.TransMsg(30850), null);
                return;
            }
            DataRowEditor Db = this.ClickInvoker.DbFilter(this.MainDh, MessageTranslator.TransMsg(1936), true);

            if (Db == null)
            {
                return;
            }
            try
            {
                // The transaction opens before the confirmation. Declining still ends it through
                // EndTrans without any update. Accepting runs Kousin "P" on the filtered rows and
                // reloads MainDh.
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(30762), true);
                if (this.UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857)))
                {
                    this.slipProcessor.Kousin(Db, "P", null, false, false);
                    this.MainDh.GetData();
                    this.UiMessages.MsgEnd(AppGlobals.EndMsg);
                }
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(30762));
            }
            catch (System.Exception ex)
            {
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(30762), ex);
            }

        }
    }

}

/*
 * A Windows Forms screen that lists order rows in a main grid and four extra tabs (GenpDh, AkaDh,
 * LnkADh, NouhDh) and filters them by a date box, a single-choice AKUBU button group and a
 * printed/unprinted toggle. It also prints the shown rows through CSV files that an Excel design
 * reads. Toolbar state reaches each data house's query through MakeFilter and PrepareSQL, and most
 * clicks end with Redisplay(0). A print button switches to its tab, checks the design file,
 * confirms with the user and passes a filtered DataRowEditor to PrintJitu. PrintJitu writes the
 * CSVs in one transaction and stamps GDDATE or DDATE in a second. BtnReissue_Click blanks those
 * dates again so rows count as unprinted.
 */
namespace OrderEntry {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using AlneNix;

    public partial class ReceiptActPrintForm : DataEntryForm {
        /// <summary>
        /// The layout flags on FrmCnt are set first, then InitializeComponent builds the controls;
        /// FrmLib and Lib end up referring to the same FormLibRoot instance.
        /// </summary>
        public ReceiptActPrintForm() {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBtnKousei = false;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseBarDesName = false;
            FrmCnt.UseNippouMenu = true;
            InitializeComponent();
            FrmLib = new FormLibRoot();
            Lib = FrmLib;
        }

#pragma warning disable 0169
#pragma warning disable 0649
        // mGdh
        public static ReceiptActPrintForm Current;
        public FormLibRoot FrmLib;
        /// <summary>
        /// One data house per extra tab: Each_Load binds each to its TabPage and split panel, and
        /// SetActiveDh chooses among them by the selected tab.
        /// </summary>
        public DataHouseControl GenpDh;
        public DataHouseControl AkaDh;
        public DataHouseControl LnkADh;
        public DataHouseControl NouhDh;

        // mLocal
        private Boolean isPrinMateSagy;
        public static Type FormType = typeof(ReceiptActPrintForm);

        // 帳票ｺﾝﾎﾟ
        // ﾍｯﾀﾞ
        private TToolStripTextBox EdtFDate;

        #region ソースの入力制御 追加分
        /// <summary>
        /// Tells PrintJitu what to write and what to stamp. Genp rows are first split by box
        /// capacity. When ExcelPrintAuto is 1 to 3, Nouh stamps DDATE, Nippo stamps nothing and
        /// Genp and Aka stamp GDDATE.
        /// </summary>
        public enum TOutPutMode {
            Genp,
            Aka,
            Nippo,
            Nouh
        }
#pragma warning restore 0169
#pragma warning restore 0649

        /// <summary>
        /// Hides the select, action and display controls, sets bar icons and hints, binds the four
        /// data houses to their tabs and registers the six AKUBU buttons with session functions.
        /// </summary>
        public override void Each_Load(Object sender, EventArgs e) {
            // ﾎﾞﾀﾝ初期化
            BarSelect.Visible = false;
            BarDousa.Visible = false;
            BtnDispGenp.Visible = false;
            BtnDispAka.Visible = false;

            BarAkubuOnPlan.BtnV.Image = BRABERIO.Properties.Resources.OnPlan;
            BarAkubuOffPlan.BtnV.Image = BRABERIO.Properties.Resources.OffPlan;

            BarOthers.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            SetHint(BarAkubuOnPlan.BtnV, MessageTranslator.TransMsg(46858));
            SetHint(BarAkubuOffPlan.BtnV, MessageTranslator.TransMsg(46859));

            SetAllDh(ref GenpDh, null, 2, TabGenp, true, PnlBaseGenp.Panel1, PnlBaseGenp.Panel2, PnlBaseGenp);
            SetAllDh(ref AkaDh, null, 3, TabAka, true, PnlBaseAka.Panel1, PnlBaseAka.Panel2, PnlBaseAka);
            SetAllDh(ref LnkADh, null, 1, TabLnkA, true, PnlBaseLnkA.Panel1, PnlBaseLnkA.Panel2, PnlBaseLnkA);
            SetAllDh(ref NouhDh, null, 4, TabNouh, true, PnlBaseNouh.Panel1, PnlBaseNouh.Panel2, PnlBaseNouh);

            // The "PRJ" suffix is added before SetObjFunc, which is keyed by the new Name, so
            // "BtnAkubu_S" is registered as "BtnAkubu_SPRJ"; swapping the two blocks would
            // register the designer names instead.
            BtnAkubuS.Name = BtnAkubuS.Name + "PRJ";
            BtnAkubuV.Name = BtnAkubuV.Name + "PRJ";
            BtnAkubuX.Name = BtnAkubuX.Name + "PRJ";
            BtnAkubuR.Name = BtnAkubuR.Name + "PRJ";
            BtnAkubuP.Name = BtnAkubuP.Name + "PRJ";
            BtnAkubuY.Name = BtnAkubuY.Name + "PRJ";

            AppStartup.Sessions.SetObjFunc(BtnAkubuS.Name, AppStartup.FileLib.fcPrinRAct_AkubuS);
            AppStartup.Sessions.SetObjFunc(BtnAkubuV.Name, AppStartup.FileLib.fcPrinRAct_AkubuV);
            AppStartup.Sessions.SetObjFunc(BtnAkubuX.Name, AppStartup.FileLib.fcPrinRAct_AkubuX);

            AppStartup.Sessions.SetObjFunc(BtnAkubuR.Name, AppStartup.FileLib.fcPrinRAct_AkubuR);
            AppStartup.Sessions.SetObjFunc(BtnAkubuP.Name, AppStartup.FileLib.fcPrinRAct_AkubuP);
            AppStartup.Sessions.SetObjFunc(BtnAkubuY.Name, AppStartup.FileLib.fcPrinRAct_AkubuY);

            // Hides each bar's own BtnV button, which BtnAkubu_Click also ignores when clicked.
            StatefulToolStrip.SetBtnsVisible(BarAkubuOnPlan.BtnV, false);
            StatefulToolStrip.SetBtnsVisible(BarAkubuOffPlan.BtnV, false);
        }

        /// <summary>
        /// Runs each time the form is shown: printed view is switched off and today's date goes
        /// into the filter box before MainDh.GetSiboriData, so the first query already carries that
        /// date through _MakeFilterMain.
        /// </summary>
        public override void Each_Shown(Object sender, EventArgs e) {
            BtnPrinted.Checked = false;
            EdtFDate.Text = AppStartup.Ui.ShowDateFormat(AppGlobals.Today19S);

            MainDh.GetSiboriData();
        }

        /// <summary>
        /// Maps the selected tab to ActiveDh and ActivePnl and sets which buttons apply. BtnPrinted
        /// is enabled on the Genp, Aka and Nouh tabs, BtnNippoOne only on TabMain, and MenuNippou
        /// on every handled tab except TabLnkA. On TabMain, or a tab not listed, ActiveDh stays as
        /// base.SetActiveDh left it. The active house is queried again at the end.
        /// </summary>
        public override void SetActiveDh() {
            base.SetActiveDh();
            if (TabCntMain.SelectedTab == TabGenp) {
                ActiveDh = GenpDh;
                ActivePnl = PnlBaseGenp;
                BtnNippoOne.Enabled = false;
                BtnPrinted.Enabled = true;
                MenuNippou.Enabled = true;
            } else if (TabCntMain.SelectedTab == TabAka) {
                ActiveDh = AkaDh;
                ActivePnl = PnlBaseAka;
                BtnNippoOne.Enabled = false;
                BtnPrinted.Enabled = true;
                MenuNippou.Enabled = true;
            } else if (TabCntMain.SelectedTab == TabLnkA) {
                ActiveDh = LnkADh;
                ActivePnl = PnlBaseLnkA;
                BtnNippoOne.Enabled = false;
                BtnPrinted.Enabled = false;
                MenuNippou.Enabled = false;
            } else if (TabCntMain.SelectedTab == TabNouh) {
                ActiveDh = NouhDh;
                ActivePnl = PnlBaseNouh;
                BtnNippoOne.Enabled = false;
                BtnPrinted.Enabled = true;
                MenuNippou.Enabled = true;
            } else if (TabCntMain.SelectedTab == TabMain) {
                BtnNippoOne.Enabled = true;
                BtnPrinted.Enabled = false;
                MenuNippou.Enabled = true;
            }
            ActiveDh.GetSiboriData();
        }
        // 参照系計算用
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db) {
            // Shades grid rows after the base calculation. A row whose SORDER and SEDA match the
            // row above, and whose BUN also matches on any house but MainDh, gets the read-only
            // colours and several detail columns greyed. Every other row gets BGray1 unless it has
            // RequiredColor. E.g. rows (A,1,1) then (A,1,2): on MainDh the second row is dimmed;
            // on GenpDh it is not, because BUN differs.
            base.On_CalcFields(g, StartRow, LastRow, Db);
            // 同じ指示No.の行は薄く表示
            Action<Int32> cl = new Action<Int32>(bot => {
                if (g.Rows[bot].DefaultCellStyle.BackColor != AppGlobals.RequiredColor) {
                    g.Rows[bot].DefaultCellStyle.BackColor = AppGlobals.BGray1;
                }
            });
            // Without all three key columns no comparison can be made, so the grid gets no shading
            // from this method.
            if (!g.GridExist("SORDER") || !g.GridExist("SEDA") || !g.GridExist("BUN")) {
                return;
            }
            // 指示No行用
            Int32 intOrderNo = g.Columns["SORDER"].Index;
            Int32 intSeda = g.Columns["SEDA"].Index;
            Int32 intBun = g.Columns["BUN"].Index;
            Boolean isMain = ActiveDh == MainDh;
            // Each row is compared only with the row directly above, so repeats are dimmed only
            // when the rows are adjacent. Row 0 has nothing above and always counts as a first
            // row. Cell values are compared as strings via ToString.
            for (Int32 i = StartRow; i < LastRow; i++) {
                if (i == 0) {
                    cl(i);
                    continue;
                }
                if (g[intOrderNo, i - 1].Value.ToString() == g[intOrderNo, i].Value.ToString() && g[intSeda, i - 1].Value.ToString() == g[intSeda, i].Value.ToString()) {
                    if (isMain || g[intBun, i - 1].Value.ToString() == g[intBun, i].Value.ToString()) {
                        g.Rows[i].DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
                        g.Rows[i].DefaultCellStyle.ForeColor = AppGlobals.ReadOnlyForeColor;

                        // Each detail column is greyed only if this grid has it.
                        if (g.GridExist("JITU")) {
                            g["JITU", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("JITU0")) {
                            g["JITU0", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("IPORDER")) {
                            g["IPORDER", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("IEDA")) {
                            g["IEDA", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("IBUN")) {
                            g["IBUN", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("FROMPS")) {
                            g["FROMPS", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("LOTNAME")) {
                            g["LOTNAME", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("REID")) {
                            g["REID", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("RAID")) {
                            g["RAID", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("INPUTDATE")) {
                            g["INPUTDATE", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                        if (g.GridExist("INPUTUSER")) {
                            g["INPUTUSER", i].Style.ForeColor = AppGlobals.Gray9;
                        }
                    } else cl(i);
                } else cl(i);
            }
        }

        /// <summary>
        /// Adds printed-state and AKUBU conditions to the query pieces the base class has prepared.
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref String SelectStr, ref String FromStr, ref String WhereStr, ref String UnionStr, ref String OrderByStr) {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
            // [TANIKANZAN] in the select list stands for the unit column. It becomes h.TANI1, or,
            // with DispByKanzanJ on, i.TANI2 for rows whose i.KANZANJ is non-zero.
            if (SelectStr.Contains("[TANIKANZAN]")) {
                String tannikanzan = " h.TANI1 ";
                if (AppStartup.Network.DispByKanzanJ) {
                    tannikanzan = " (case when i.KANZANJ=0 then h.TANI1 else i.TANI2 end) ";
                }
                SelectStr = SelectStr.Replace("[TANIKANZAN]", tannikanzan);
            }
            // For GenpDh and AkaDh, the printed toggle chooses between rows with r.GDDATE set and
            // rows without it; NouhDh uses r.DDATE the same way. MainDh and LnkADh get no printed
            // condition here.
            if (TextExtensions.In(Dh, GenpDh, AkaDh)) {
                if (BtnPrinted.Checked) {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.IsNotNull("r.GDDATE", false));
                    // In printed view, a checked BtnAll on the active house is cleared together
                    // with its BtnDo and LinkSQL through ClearAllSelection.
                    if (ActiveDh.BtnAll.Checked) {
                        ClearAllSelection();
                    }
                } else {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.IsNull("r.GDDATE", false));
                }
            } else if (TextExtensions.In(Dh, NouhDh)) {
                if (BtnPrinted.Checked) {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.IsNotNull("r.DDATE", false));
                    if (ActiveDh.BtnAll.Checked) {
                        ClearAllSelection();
                    }
                } else {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.IsNull("r.DDATE", false));
                }
                // Nouh rows are also limited to the AKUBU values in the NouhJituKubu setting; an
                // empty list adds no limit.
                String tStr = MakeNouhAkubuList();
                if (tStr.isNotNull()) {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " (r.AKUBU in(" + tStr + "))");
                }
            }
        }
        /// <summary>
        /// Builds the extra WHERE text for MainDh. The date-box condition and the selected AKUBU
        /// condition are ANDed and wrapped in parentheses; the result is "" when neither is set. It
        /// also checks BtnCalendar exactly while the box holds a date. Adding either condition
        /// clears the active house's all-selection. The three other _MakeFilter methods have the
        /// same body.
        /// </summary>
        public String _MakeFilterMain(String bm = "") {
            String s = "";
            if (EdtFDate.Text.isNotNull()) {
                String tDt = AppStartup.Ui.SetDateFormat(EdtFDate.Text);
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.FDATE=" + SqlHelper.QuoteValue(tDt) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
                BtnCalendar.Checked = true;
            } else {
                BtnCalendar.Checked = false;
            }
            // GetSelectedAkubu returns at most one letter, so this is an equality test, not a
            // list.
            String tAkubu = GetSelectedAkubu();
            if (tAkubu.isNotNull()) {
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.AKUBU=" + SqlHelper.QuoteValue(tAkubu) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
            }
            if (s != "") {
                s = "(" + s + ")";
            }
            return s;
        }

        /// <summary>
        /// Same rules as _MakeFilterMain; MakeFilter uses it for NouhDh, and the setting-based
        /// AKUBU list for Nouh is added separately in PrepareSQL.
        /// </summary>
        public String _MakeFilterNouh(String bm = "") {
            String s = "";
            if (EdtFDate.Text.isNotNull()) {
                String tDt = AppStartup.Ui.SetDateFormat(EdtFDate.Text);
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.FDATE=" + SqlHelper.QuoteValue(tDt) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
                BtnCalendar.Checked = true;
            } else {
                BtnCalendar.Checked = false;
            }
            String tAkubu = GetSelectedAkubu();
            if (tAkubu.isNotNull()) {
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.AKUBU=" + SqlHelper.QuoteValue(tAkubu) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
            }
            if (s != "") {
                s = "(" + s + ")";
            }
            return s;
        }
        /// <summary>
        /// Reads the NouhJituKubu setting token by token with CutStr and keeps each token whose
        /// trimmed upper-case form is in AppGlobals.jKubuSet. The kept tokens are quoted as read
        /// and joined with commas for an SQL IN list. E.g. tokens S, Q, V with only S and V in the
        /// set give the quoted S and V joined by one comma. Returns "" when the setting is empty or
        /// nothing matches.
        /// </summary>
        private String MakeNouhAkubuList() {
            String jitSel = AppStartup.Network.NouhJituKubu;
            if (jitSel.isNull()) {
                return "";
            }
            String buf = "";
            String work = jitSel;
            string s = "";
            do {
                buf = AppStartup.Ui.CutStr(ref work);
                if (TextExtensions.In(buf.Trim().ToUpper(), AppGlobals.jKubuSet)) {
                    s = s + SqlHelper.QuoteValue(buf) + ",";
                }
            } while (work.isNotNull());
            // Each kept token is followed by a comma, so the final one is removed.
            if (s.EndsWith(",")) {
                s = s.RemoveLast(1);
            }
            return s;
        }

        /// <summary>
        /// Same rules as _MakeFilterMain; MakeFilter uses it for both GenpDh and AkaDh.
        /// </summary>
        public String _MakeFilterGenpAka(String bm = "") {
            String s = "";
            if (EdtFDate.Text.isNotNull()) {
                String tDt = AppStartup.Ui.SetDateFormat(EdtFDate.Text);
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.FDATE=" + SqlHelper.QuoteValue(tDt) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
                BtnCalendar.Checked = true;
            } else {
                BtnCalendar.Checked = false;
            }
            String tAkubu = GetSelectedAkubu();
            if (tAkubu.isNotNull()) {
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.AKUBU=" + SqlHelper.QuoteValue(tAkubu) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
            }
            if (s != "") {
                s = "(" + s + ")";
            }
            return s;
        }

        /// <summary>
        /// Same rules as _MakeFilterMain, used by MakeFilter for LnkADh.
        /// </summary>
        public String _MakeFilterLnkA(String bm = "") {
            String s = "";
            if (EdtFDate.Text.isNotNull()) {
                String tDt = AppStartup.Ui.SetDateFormat(EdtFDate.Text);
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.FDATE=" + SqlHelper.QuoteValue(tDt) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
                BtnCalendar.Checked = true;
            } else {
                BtnCalendar.Checked = false;
            }
            String tAkubu = GetSelectedAkubu();
            if (tAkubu.isNotNull()) {
                s = SqlHelper.PlusAnd(AppStartup.Ui.KakkoChk(s)) + " (r.AKUBU=" + SqlHelper.QuoteValue(tAkubu) + ")";
                if (ActiveDh.BtnAll.Checked) {
                    ClearAllSelection();
                }
            }
            if (s != "") {
                s = "(" + s + ")";
            }
            return s;
        }
        /// <summary>
        /// Picks the filter builder for the given data house and ANDs its result with the base
        /// filter through SqlHelper.BetweenAnd. A house matching none of the five gets "", and the
        /// base filter is not asked.
        /// </summary>
        public override String MakeFilter(DataHouseControl Dh) {
            if (Dh == MainDh) {
                String tWhereAdd = _MakeFilterMain();
                return SqlHelper.BetweenAnd(tWhereAdd, base.MakeFilter(Dh));
            } else if (TextExtensions.In(Dh, GenpDh, AkaDh)) {
                String tWhereAdd = _MakeFilterGenpAka();
                return SqlHelper.BetweenAnd(tWhereAdd, base.MakeFilter(Dh));
            } else if (Dh == LnkADh) {
                String tWhereAdd = _MakeFilterLnkA();
                return SqlHelper.BetweenAnd(tWhereAdd, base.MakeFilter(Dh));
            } else if (Dh == NouhDh) {
                String tWhereAdd = _MakeFilterNouh();
                return SqlHelper.BetweenAnd(tWhereAdd, base.MakeFilter(Dh));
            }
            return "";
        }

        /// <summary>
        /// Shared handler for the selection buttons. A MacroButton sender is passed on as a click
        /// with its own checked state; any other sender is passed as null and not a click. The grid
        /// is redisplayed afterwards.
        /// </summary>
        public void DataSelect_Click(Object sender, EventArgs e) {
            MacroButton dSend = null;
            Boolean mChecked = false;
            Boolean mSend = false;
            if (sender is MacroButton) {
                dSend = (MacroButton)sender;
                mChecked = dSend.Checked;
                mSend = true;
            }
            MentBtnsChecked(dSend, mChecked, mSend);
            Redisplay(0);
        }
        /// <summary>
        /// Runs the base button logic on MyDh, or on ActiveDh when MyDh is null, then applies this
        /// form's toolbar rules on top.
        /// </summary>
        public override void MentBtnsChecked(Object obj, Boolean SelectChecked, Boolean OnClick, DataHouseControl MyDh = null) {
            MacroButton tSend = null;
            if (obj is MacroButton) {
                tSend = (MacroButton)obj;
            }
            // MainDh.BtnDo is read before the base call and set back on afterwards if it was on,
            // so a clear by the base logic does not stick.
            Boolean dNippo = MainDh.BtnDo.Checked;
            DataHouseControl myDh;
            if (MyDh.isNull()) {
                myDh = ActiveDh;
            } else {
                myDh = MyDh;
            }
            base.MentBtnsChecked(obj, SelectChecked, OnClick, myDh);
            if (dNippo) {
                MainDh.BtnDo.Checked = true;
            }
            Boolean linkSql = false;
            // A string argument containing "LinkSQL" is handled like a BtnAll click.
            if (obj is string && AppStartup.Ui.ConvS(obj).Contains("LinkSQL")) {
                linkSql = true;
            }
            // Selecting all resets the other filters. The four kind buttons follow BtnAll, and
            // printed view, BtnDo, the date box and all six AKUBU buttons are cleared. Any other
            // button instead switches off the buttons on the active house's BarDesName.
            if (tSend == myDh.BtnAll || linkSql) {
                BtnSagyou.Checked = myDh.BtnAll.Checked;
                BtnHatu.Checked = myDh.BtnAll.Checked;
                BtnGai.Checked = myDh.BtnAll.Checked;
                BtnShikyu.Checked = myDh.BtnAll.Checked;
                BtnPrinted.Checked = false;
                myDh.BtnDo.Checked = false;
                EdtFDate.Clear();
                SetAkubuBtnsChecked(false);
            } else {
                SharedState.Vocabulary.OffAllBtns(ActiveDh.BarDesName);
            }
            // BtnReissue is enabled only in printed view, while the Excel and OPRO menus are
            // enabled only outside it.
            BtnReissue.Enabled = BtnPrinted.Checked;
            isPrinMateSagy = (Name == "PrinMateSagy");
            MenuExcel.Enabled = !BtnPrinted.Checked;
            MenuOPRO.Enabled = !BtnPrinted.Checked;
        }

        #region 印刷
        // 現品票（下工程）
        private void BtnPrintGenp_Click(Object sender, EventArgs dHa) {
            // Prints from the Genp tab. It switches to the tab and, when ExcelPrintAuto is 1 to 3,
            // checks the design file. It stops on an empty house or a null DbFilter result. It
            // then confirms with the row count and calls PrintJitu in Genp mode. Answering no only
            // redisplays. BtnPrintNouh_Click follows the same steps.
            if (TabCntMain.SelectedTab != TabGenp) {
                TabCntMain.SelectedTab = TabGenp;
            }

            // The design directory gets a trailing backslash so a file name can be appended
            // directly.
            String desDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!desDir.EndsWith("\\")) {
                desDir = desDir + "\\";
            }
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3)) {
                if (!SharedState.Vocabulary.ExcelFileChk(desDir + AppStartup.Network.ExcelDesignNameRact)) {
                    return;
                }
            }
            // ri only chooses the message: with no selected rows, the count is replaced by a
            // different prompt plus cTargetSelectMsg.
            List<int> ri = GenpDh.SelectedList();
            if (!GenpDh.Database.ExistRecord) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(40012));
                return;
            }
            DataRowEditor db = SharedState.Vocabulary.DbFilter(GenpDh, "", true);
            if (db == null) {
                return;
            }
            String msg = MessageTranslator.TransMsg(46861)
                           + db.Table.Rows.Count.ToString();
            if (ri.Count == 0) {
                msg = MessageTranslator.TransMsg(46862) + "\r\n" + AppGlobals.cTargetSelectMsg;
            }
            if (AppStartup.Ui.MsgDlg(msg)) {
                PrintJitu(db, true, desDir, TOutPutMode.Genp);
            } else {
                Redisplay(0);
            }
        }

        // 納品書
        private void BtnPrintNouh_Click(Object sender, EventArgs dHa) {
            // Same flow as BtnPrintGenp_Click for the Nouh tab, with its own messages, ending in
            // PrintJitu in Nouh mode, which stamps DDATE in the Excel path.
            if (TabCntMain.SelectedTab != TabNouh) {
                TabCntMain.SelectedTab = TabNouh;
            }

            String desDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!desDir.EndsWith("\\")) {
                desDir = desDir + "\\";
            }
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3)) {
                if (!SharedState.Vocabulary.ExcelFileChk(desDir + AppStartup.Network.ExcelDesignNameRact)) {
                    return;
                }
            }
            List<int> ri = NouhDh.SelectedList();
            if (!NouhDh.Database.ExistRecord) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(40012));
                return;
            }
            DataRowEditor db = SharedState.Vocabulary.DbFilter(NouhDh, "", true);
            if (db == null) {
                return;
            }
            String msg = MessageTranslator.TransMsg(46939)
                           + db.Table.Rows.Count.ToString();
            if (ri.Count == 0) {
                msg = MessageTranslator.TransMsg(46940) + "\r\n" + AppGlobals.cTargetSelectMsg;
            }
            if (AppStartup.Ui.MsgDlg(msg)) {
                PrintJitu(db, true, desDir, TOutPutMode.Nouh);
            } else {
                Redisplay(0);
            }
        }

        /// <summary>
        /// Reads the DDListRActPrintName setting, dropping the text up to the first "=". The rest
        /// is split at ";" into entries and each entry at ":" into a key and a display text. Only
        /// entries whose key contains key1 are kept, numbered 0, 1, 2… in the order met, so an
        /// index from a choice list maps back to its entry.
        /// </summary>
        private SortedList<Int32, KeyValuePair<String, String>> GetPrintDesignList(String key1) {
            String s1 = AppStartup.Network.DDListRActPrintName;
            AppStartup.Ui.CutStr("=", ref s1, false);
            SortedList<Int32, KeyValuePair<String, String>> rs = new SortedList<Int32, KeyValuePair<String, String>>();
            Int32 c = 0;
            do {
                String s = AppStartup.Ui.CutStr(";", ref s1, false);
                String k = AppStartup.Ui.CutStr(":", ref s, false);
                if (k.Contains(key1)) {
                    rs.Add(c, new KeyValuePair<String, String>(k, s));
                    c++;
                }
            } while (s1.isNotNull());
            return rs;
        }
        /// <summary>
        /// Joins the display texts in index order, each preceded by a comma, so the result starts
        /// with a comma and can be appended to the prompt text as the list of radio choices; an
        /// empty list gives "".
        /// </summary>
        private String MakeDesignChoices(SortedList<Int32, KeyValuePair<String, String>> pList) {
            if (pList.Count == 0) {
                return "";
            }
            String ds = "";
            foreach (KeyValuePair<Int32, KeyValuePair<String, String>> kp in pList) {
                ds = ds + "," + kp.Value.Value;
            }
            return ds;
        }

        // 赤伝
        private void BtnPrintAka_Click(Object sender, EventArgs dHa) {
            // Like BtnPrintGenp_Click for the Aka tab. After counting, it asks the user to pick
            // one "AKAD" design as a radio choice, with the first preselected. The chosen key is
            // written into every row as DESNAMETEMP before the confirmation and PrintJitu in Aka
            // mode. Cancelling the choice returns without redisplaying.
            if (TabCntMain.SelectedTab != TabAka) {
                TabCntMain.SelectedTab = TabAka;
            }

            String desDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!desDir.EndsWith("\\")) {
                desDir = desDir + "\\";
            }
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3)) {
                if (!SharedState.Vocabulary.ExcelFileChk(desDir + AppStartup.Network.ExcelDesignNameRact)) {
                    return;
                }
            }
            List<int> ri = AkaDh.SelectedList();
            if (!AkaDh.Database.ExistRecord) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46863));
                return;
            }
            DataRowEditor db = SharedState.Vocabulary.DbFilter(AkaDh, "", true);
            if (db == null) {
                return;
            }
            String msg = MessageTranslator.TransMsg(46864)
                           + db.Table.Rows.Count.ToString();
            if (ri.Count == 0) {
                msg = MessageTranslator.TransMsg(46865) + "\r\n" + AppGlobals.cTargetSelectMsg;
            }
            SortedList<Int32, KeyValuePair<String, String>> rs = GetPrintDesignList("AKAD");
            String rStr = MakeDesignChoices(rs);
            TResultRc[] rc;
            DialogButton btn = AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(46866), MessageTranslator.TransMsg(46867),
                  new DialogButton[] { DialogButton.OK, DialogButton.Cancel },
                  "", MessageTranslator.TransMsg(13059) + rStr, "0", TIQType.RBtn, out rc );
            if (btn != DialogButton.OK) {
                return;
            }
            // The radio index is used directly as the key into rs because GetPrintDesignList
            // numbered its entries in the same order MakeDesignChoices listed their texts.
            String desNam = rs[rc[0].SelectedIndex].Key;
            SetDesNameTemp(db, desNam);
            if (AppStartup.Ui.MsgDlg(msg)) {
                PrintJitu(db, true, desDir, TOutPutMode.Aka);
            } else {
                Redisplay(0);
            }
        }

        /// <summary>
        /// The same flow for the main grid. It checks ExcelDesignNameSact instead, offers the
        /// "NIPPO" designs and prints in Nippo mode, which stamps no date in the Excel path.
        /// BtnNippoOne calls it as well.
        /// </summary>
        public void MenuPrintNippoOneByOne_Click(Object sender, EventArgs e) {
            if (TabCntMain.SelectedTab != TabMain) {
                TabCntMain.SelectedTab = TabMain;
            }

            String desDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!desDir.EndsWith("\\")) {
                desDir = desDir + "\\";
            }
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3)) {
                if (!SharedState.Vocabulary.ExcelFileChk(desDir + AppStartup.Network.ExcelDesignNameSact)) {
                    return;
                }
            }
            List<int> ri = MainDh.SelectedList();
            if (!MainData.ExistRecord) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(40012));
                return;
            }
            DataRowEditor db = SharedState.Vocabulary.DbFilter(MainDh, "", true);
            if (db == null) {
                return;
            }
            String msg = MessageTranslator.TransMsg(46868)
                            + db.Table.Rows.Count.ToString();
            if (ri.Count == 0) {
                msg = MessageTranslator.TransMsg(46869) + "\r\n" + AppGlobals.cTargetSelectMsg;
            }
            SortedList<Int32, KeyValuePair<String, String>> rs = GetPrintDesignList("NIPPO");
            String rStr = MakeDesignChoices(rs);
            TResultRc[] rc;
            DialogButton btn = AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(46870), MessageTranslator.TransMsg(46867),
                  new DialogButton[] { DialogButton.OK, DialogButton.Cancel },
                  "", MessageTranslator.TransMsg(13059) + rStr, "0", TIQType.RBtn, out rc );
            if (btn != DialogButton.OK) {
                return;
            }
            String desNam = rs[rc[0].SelectedIndex].Key;
            SetDesNameTemp(db, desNam);
            if (AppStartup.Ui.MsgDlg(msg)) {
                PrintJitu(db, true, desDir, TOutPutMode.Nippo);
            } else {
                Redisplay(0);
            }
        }

        /// <summary>
        /// Adds a DESNAMETEMP column to the editor's table, fills every row with setStr and rewinds
        /// to the first row. If the column already exists nothing is changed, so an earlier value
        /// stays.
        /// </summary>
        public void SetDesNameTemp(DataRowEditor ad, String setStr) {
            if (!ad.FieldExist("DESNAMETEMP")) {
                ad.Table.Columns.Add("DESNAMETEMP", typeof(String));
                ad.First();
                do {
                    ad.SetStr("DESNAMETEMP", setStr);
                } while (ad.Next());
                ad.First();
            }
        }

        // 印刷を行う。
        public void PrintJitu(DataRowEditor ad, Boolean DoMsg, String DesignDir, TOutPutMode outPutMode) {
            // Writes the print files, then marks rows printed, in two separate transactions. Any
            // error in the first phase returns before the second, so rows are stamped only after
            // their files were written.
            String FNameTemp = AppStartup.Network.ExcelPrintFileNameJituR;
            String PrintDir = AppStartup.Network.ExcelPrintDirectory;

            // The output name always ends in ".csv", compared case-insensitively, and the print
            // directory in a backslash; e.g. a setting "JituR" becomes "JituR.csv".
            if (!FNameTemp.ToLower().EndsWith(".csv")) {
                FNameTemp = FNameTemp + ".csv";
            }
            if (!PrintDir.EndsWith("\\")) {
                PrintDir = PrintDir + "\\";
            }
            Encoding enc = AppStartup.Ui.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);  //CSVﾌｧｲﾙ用
            String PrintConFileName = PrintDir + "TxPrintControl.csv";

            FileStream finfo = null;

            DataRowEditor exportDat1 = new DataRowEditor();
            DataRowEditor exportDat2 = new DataRowEditor();

            exportDat1.tName = MainDh.Database.tName;
            // "where 1=2" matches no rows, so these editors hold only MainDh's column layout.
            exportDat1.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");
            exportDat2.tName = MainDh.Database.tName;
            exportDat2.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");

            try {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42316));
                AppStartup.Ui.WritePrintCtrlCSV(PrintConFileName, 0, enc, 0, false, false);
                // The control file is kept open for reading, with FileShare.Read, until the method
                // ends; every exit path closes it.
                finfo = new FileStream(PrintConFileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                // In Genp mode the rows are first expanded by box capacity in SplitGenpRows. In
                // every mode, the LnkA rows for the same keys go to a second CSV when GetLnkAData
                // returned an editor.
                if (outPutMode == TOutPutMode.Genp) {
                    DataRowEditor tad = SplitGenpRows(ad);
                    DataRowEditor exportDat3 = GetLnkAData(ad);
                    tad.WriteCSV(PrintDir + FNameTemp, null, false, true, enc, false, false, false, ActiveDh.UserSQLList,
                        false, false, true);
                    if (exportDat3 != null) {
                        exportDat3.WriteCSV(PrintDir + AppStartup.Network.ExcelPrintFileNameLnkA, null, false, true, enc, false, false, false, LnkADh.UserSQLList,
                                false, false, true);
                    }
                } else {
                    DataRowEditor exportDat3 = GetLnkAData(ad);
                    ad.WriteCSV(PrintDir + FNameTemp, null, false, true, enc, false, false, false, ActiveDh.UserSQLList,
                        false, false, true);
                    if (exportDat3 != null) {
                        exportDat3.WriteCSV(PrintDir + AppStartup.Network.ExcelPrintFileNameLnkA, null, false, true, enc, false, false, false, LnkADh.UserSQLList,
                                false, false, true);
                    }
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(42316));

            } catch (IOException) {        // 開かれている場合
                SqlHelper.RBTrans(MessageTranslator.TransMsg(42316));
                AppStartup.Ui.MsgS(PrintDir + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780));
                Redisplay(0);

                if (finfo != null) {
                    finfo.Close();
                }
                return;
            } catch (Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42316), ex);
                Redisplay(0);

                if (finfo != null) {
                    finfo.Close();
                }
                return;
            }

            try {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749));
                // The Excel design is opened only when ExcelPrintAuto is 1, 2 or 3; its last
                // argument is true for 2 and 3. Outside Nippo mode the rows are then locked and
                // stamped. With DoMsg the user is asked first; without it they are stamped
                // directly.
                if (AppStartup.Network.ExcelPrintAuto == 1 || AppStartup.Network.ExcelPrintAuto == 2 || AppStartup.Network.ExcelPrintAuto == 3) {
                    SharedState.Vocabulary.OpenExcel(DesignDir + AppStartup.Network.ExcelDesignNameRact, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 2, 3));
                    if (outPutMode != TOutPutMode.Nippo && (!DoMsg || AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857), null))) {    // 印刷済みにするか確認

                        SqlHelper.LockWithCodesFromDt(ad);     // 更新前にﾛｯｸを掛ける
                        if (outPutMode == TOutPutMode.Nouh) {
                            if (SetDDate(ad) && DoMsg) {
                                AppStartup.Ui.MsgEnd(AppGlobals.EndMsg);
                            }
                        } else {
                            if (SetGDDate(ad) && DoMsg) {
                                AppStartup.Ui.MsgEnd(AppGlobals.EndMsg);
                            }
                        }
                    }

                } else {
                    // With Excel printing off, GDDATE is stamped for every mode without asking;
                    // with DoMsg the printed notice is shown when a row changed.
                    if (SetGDDate(ad) && DoMsg) {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30856));
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
            } catch (Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                AppStartup.Ui.MsgS(AppGlobals.cDoPSumiSet);
            } finally {
                // Runs whatever the second phase did: pending row edits are accepted, the grid is
                // redisplayed and the control file is closed.
                ad.AcceptChanges();
                Redisplay(0);

                if (finfo != null) {
                    finfo.Close();
                }
            }
        }

        /// <summary>
        /// Always returns true and changes nothing.
        /// </summary>
        public Boolean Kousin(DataRowEditor ad, Boolean reset) {
            return true;
        }

        /// <summary>
        /// Copies the SORDER, SEDA and BUN of each row of ad into a temporary table created with
        /// RActTbl's column types. It then loads the LnkADh query limited to rows whose key exists
        /// there. tmpName is passed by ref, so the name actually created is used afterwards. The
        /// temp table is dropped in every case. A DbOperationException rolls back and can leave the
        /// result null.
        /// </summary>
        private DataRowEditor GetLnkAData(DataRowEditor ad) {
            DataRowEditor rad = null;
            string tmpName = "TRACT";
            try {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(46871));
                SqlHelper.Ddl.TempTable.CreateTempTableFromSubQuery(ref tmpName, "select SORDER,SEDA,BUN from " + AppStartup.RActTbl + " where 1=2", new List<String>(), false);
                ad.First();
                do {
                    // SOrder is quoted while SlipNumber and Portion are inserted as plain numbers;
                    // the do-while inserts the current first row before testing Next.
                    SqlHelper.ExeSQLNoInputDate("Insert into " + tmpName + "(SORDER,SEDA,BUN) values(" +
                        SqlHelper.QuoteValue(ad.SOrder) + "," + ad.SlipNumber.ToString() + "," + ad.Portion.ToString() + ")");
                } while(ad.Next());
                rad = new DataRowEditor();
                rad.tName = AppStartup.LnkATbl;
                rad.GetSQL(LnkADh.SelectActStr + "\r\n" + LnkADh.FromActStr + "\r\n" +
                    " where exists(select * from " + tmpName + " tmp where tmp.SORDER=l.SORDER and tmp.SEDA=l.SEDA and tmp.BUN=l.BUN)");
                SqlHelper.EndTrans(MessageTranslator.TransMsg(46871));
            } catch (DbOperationException ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(46871), ex);
            } finally {
                SqlHelper.Ddl.TempTable.Drop(tmpName);
            }
            return rad;
        }

        /// <summary>
        /// Expands each row into one row per box of PCAPA units. The copy has all source columns
        /// plus INNER_VOL (units in this box), SEQ_NUM (box number) and DIVIDE_COUNT (box total).
        /// Returns null when PCAPA or JITU0 is missing. Rows with PCAPA 0 or an empty DESNAMEGENP
        /// are left out, which also keeps the division below from seeing zero.
        /// </summary>
        private DataRowEditor SplitGenpRows(DataRowEditor ad) {
            if (!ad.Table.Columns.Contains("PCAPA") || !ad.Table.Columns.Contains("JITU0")) {
                return null;
            }
            DataRowEditor rad = new DataRowEditor();
            foreach (DataColumn dc in ad.Table.Columns) {
                DataColumn dc2 = new DataColumn();
                dc2.ColumnName = dc.ColumnName;
                dc2.DataType = dc.DataType;
                rad.Table.Columns.Add(dc2);
            }
            DataColumn dcINNER_VOL = new DataColumn();
            dcINNER_VOL.ColumnName = "INNER_VOL";
            dcINNER_VOL.DataType = typeof(Decimal);
            rad.Table.Columns.Add(dcINNER_VOL);
            DataColumn dcNUM = new DataColumn();
            dcNUM.ColumnName = "SEQ_NUM";
            dcNUM.DataType = typeof(Int32);
            rad.Table.Columns.Add(dcNUM);
            DataColumn dcDIVIDE = new DataColumn();
            dcDIVIDE.ColumnName = "DIVIDE_COUNT";
            dcDIVIDE.DataType = typeof(Int32);
            rad.Table.Columns.Add(dcDIVIDE);

            // レコード数分ループ
            for (int i = 0; i < ad.Table.Rows.Count; i++) {
                if (AppStartup.Ui.ConvD(ad.Table.Rows[i]["PCAPA"]) == 0 || ad.Table.Rows[i]["DESNAMEGENP"].ToString().isNull()) {
                    continue;
                }
                DataRow dr = rad.Table.NewRow();
                dr.ItemArray = ad.Table.Rows[i].ItemArray;
                dr["INNER_VOL"] = dr["JITU0"];
                // The box count rounds up: JITU0 25 with PCAPA 10 gives 3.
                dr["DIVIDE_COUNT"] = (Decimal)System.Math.Ceiling(AppStartup.Ui.ConvD(dr["JITU0"]) / AppStartup.Ui.ConvD(dr["PCAPA"]));
                // 個数が箱立当数以下ならそのまま行を追加
                if (AppStartup.Ui.ConvD(dr["INNER_VOL"]) <= AppStartup.Ui.ConvD(dr["PCAPA"])) {
                    dr["SEQ_NUM"] = 1;
                    rad.Table.Rows.Add(dr);
                } else {
                    // Full boxes are split off until at most PCAPA remains; the original row then
                    // carries the remainder and the last SEQ_NUM. Trace 25 and 10: rows (10, 1),
                    // (10, 2), then (5, 3). With 20 and 10 the loop runs once and the last row is
                    // (10, 2), so an exact multiple ends in a full box.
                    Int32 c = 1;
                    // 個数が箱立当数より上ならば箱立当数で割った分だけ
                    // 行を追加、追加後の行は箱立当数分の個数となる
                    do {
                        DataRow dr2 = rad.Table.NewRow();
                        dr2.ItemArray = dr.ItemArray;
                        dr2["INNER_VOL"] = AppStartup.Ui.ConvD(dr2["PCAPA"]);

                        dr2["SEQ_NUM"] = (Int32)c++;
                        rad.Table.Rows.Add(dr2);
                        dr["INNER_VOL"] = AppStartup.Ui.ConvD(dr["INNER_VOL"]) - AppStartup.Ui.ConvD(dr["PCAPA"]);
                    } while (AppStartup.Ui.ConvD(dr["INNER_VOL"]) > AppStartup.Ui.ConvD(dr["PCAPA"]));
                    // 余り分を行に追加
                    dr["SEQ_NUM"] = (Int32)c;
                    rad.Table.Rows.Add(dr);
                }
            }
            // The copy keeps the source table name so the CSV export treats it like the source.
            rad.tName = ad.tName;
            return rad;
        }
        /// <summary>
        /// For each row of boa, sets PSUMI in ReceTbl to bob where the row's MakeSOrderSStr
        /// condition holds and PSUMI is "Z"; other PSUMI values are never touched. When bob is "P",
        /// a row whose KariVol is non-zero and whose KariVol plus ActualQuantity is below
        /// CaseVolume gets "V" instead. A null or empty editor does nothing.
        /// </summary>
        private void SetPSumi(DataRowEditor boa, String bob) {
            if (boa.isNotNull() && boa.RecordCount > 0) {
                boa.First();
                if (bob == "P") {       // 通常
                    do {
                        String tWSql = " where " + boa.MakeSOrderSStr();
                        if (boa.KariVol != 0 && boa.KariVol + boa.ActualQuantity < boa.CaseVolume) {
                            SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue("V") + SqlHelper.SetInputDate(false) + tWSql + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
                        } else {
                            SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue(bob) + SqlHelper.SetInputDate(false) + tWSql + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
                        }
                    } while (boa.Next());
                } else {
                    do {
                        String tWSql = " where " + boa.MakeSOrderSStr();
                        SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue(bob) + SqlHelper.SetInputDate(false) + tWSql + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
                    } while (boa.Next());
                }
            }
        }
        #endregion 毎回必要とは限らない処理


        /// <summary>
        /// Checking BtnDispGenp unchecks BtnDispAka and the reverse; unchecking leaves the other as
        /// it is. The click then follows the normal selection path.
        /// </summary>
        private void BtnDisp_Click(Object sender, EventArgs e) {
            if (!(sender is MacroButton)) return;
            MacroButton mSend = (MacroButton)sender;
            if (mSend.Checked) {
                if (mSend == BtnDispGenp) {
                    BtnDispAka.Checked = false;
                } else if (mSend == BtnDispAka) {
                    BtnDispGenp.Checked = false;
                }
            }
            DataSelect_Click(sender, e);
        }

        private void Reserved() {
        }

        /// <summary>
        /// Reissue follows printed view, and the redisplay lets PrepareSQL switch the printed
        /// condition.
        /// </summary>
        private void BtnPrinted_Click(Object sender, EventArgs e) {
            BtnReissue.Enabled = BtnPrinted.Checked;
            Redisplay(0);
        }

        /// <summary>
        /// Stamps today's GDDATE in RActTbl once per distinct key condition from MakeSOrderSBStr,
        /// so rows sharing a key cause one update. Returns true when any database row changed. It
        /// rewinds first, and the do-while handles the first row before testing Next.
        /// </summary>
        public Boolean SetGDDate(DataRowEditor ad) {
            // 一度開始位置へ戻す
            ad.First();

            String tWhere;
            List<String> wl = new List<String>();
            String tDt = AppGlobals.Today19S;
            Int32 effRecord = 0;

            do {
                tWhere = "where " + ad.MakeSOrderSBStr();
                if (!wl.Contains(tWhere)) {
                    wl.Add(tWhere);
                    effRecord += SqlHelper.ExeSQL("update " + AppStartup.RActTbl + " set GDDATE=" + SqlHelper.QuoteValue(tDt) + " " + SqlHelper.SetInputDate(false) + tWhere);

                }
            } while (ad.Next());
            return (effRecord > 0);
        }

        /// <summary>
        /// Same as SetGDDate but sets DDATE; PrintJitu uses it in Nouh mode.
        /// </summary>
        public Boolean SetDDate(DataRowEditor ad) {
            // 一度開始位置へ戻す
            ad.First();

            String tWhere;
            List<String> wl = new List<String>();
            String tDt = AppGlobals.Today19S;
            Int32 effRecord = 0;

            do {
                tWhere = "where " + ad.MakeSOrderSBStr();
                if (!wl.Contains(tWhere)) {
                    wl.Add(tWhere);
                    effRecord += SqlHelper.ExeSQL("update " + AppStartup.RActTbl + " set DDATE=" + SqlHelper.QuoteValue(tDt) + " " + SqlHelper.SetInputDate(false) + tWhere);

                }
            } while (ad.Next());
            return (effRecord > 0);
        }

        /// <summary>
        /// Sets GDDATE, or DDATE when isNouh, to '' for the keys of the chosen rows, once per
        /// distinct key. A null or empty lst means every row; otherwise only rows whose
        /// CurrentIndex is listed.
        /// </summary>
        public void SetSaihakkou(DataRowEditor ad, List<Int32> lst, Boolean isNouh = false) {
            List<String> wl = new List<String>();
            ad.First();
            do {
                if  (lst == null || lst.Count == 0 || lst.Contains(ad.CurrentIndex)) {
                    String tWhere = "where " + ad.MakeSOrderSBStr();
                    if (!wl.Contains(tWhere)) {
                        wl.Add(tWhere);
                        String tDatNam = "GDDATE";
                        if (isNouh) {
                            tDatNam = "DDATE";
                        }
                        SqlHelper.ExeSQL("update " + AppStartup.RActTbl + " set " + tDatNam + "='' " + SqlHelper.SetInputDate(false) + tWhere);
                    }
                }
            } while (ad.Next());
        }

        /// <summary>
        /// Needs at least one record; a null list from MsgDlgDh means the user cancelled. The
        /// filtered rows are locked and their dates blanked in one transaction. Afterwards printed
        /// view is switched off, the lists reload through DataSelect_Click and the end message is
        /// shown.
        /// </summary>
        private void BtnReissue_Click(Object sender, EventArgs e) {
            if (ActiveData.RecordCount_Old <= 0) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));
                return;
            }
            try {
                List<Int32> li = SharedState.Vocabulary.MsgDlgDh(ActiveDh, MessageTranslator.TransMsg(30859), true, false);
                if (li == null) {
                    return;
                }

                SqlHelper.BeginTrans(MessageTranslator.TransMsg(30858));
                SqlHelper.LockWithCodesFromDt(SharedState.Vocabulary.DbFilter(ActiveDh, "", true));     // 更新前にﾛｯｸを掛ける
                SetSaihakkou(ActiveData, li, (ActiveDh == NouhDh));
                SqlHelper.EndTrans(MessageTranslator.TransMsg(30858));
            } catch (Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(30858), ex);
            }
            BtnPrinted.Checked = false;
            DataSelect_Click(sender, e);
            AppStartup.Ui.MsgEnd(AppGlobals.EndMsg);
        }

        /// <summary>
        /// Toolbar shortcut for MenuPrintNippoOneByOne_Click.
        /// </summary>
        private void BtnNippoOne_Click(Object sender, EventArgs gea) {
            MenuPrintNippoOneByOne_Click(sender, gea);
        }

        /// <summary>
        /// Opens the calendar panel at the date in the box, or today when it is empty. Year, month
        /// and day are read from offsets 0, 4 and 6 of the SetDateFormat result, so that result
        /// must be in yyyyMMdd order. Tag records which box receives the pick.
        /// </summary>
        private void BtnCalendar_Click(Object sender, EventArgs e) {
            String s = EdtFDate.Text;
            if (s.isNull()) {
                s = AppGlobals.Today19S;
            }
            s = AppStartup.Ui.SetDateFormat(s);
            DateTime dTe = new DateTime(AppStartup.Ui.ConvI(s.Substr(0, 4)), AppStartup.Ui.ConvI(s.Substr(4, 2)), AppStartup.Ui.ConvI(s.Substr(6, 2)));
            DPnlCale.Switch(true);
            Calendar.SetDate(dTe);
            DPnlCale.Tag = EdtFDate;
        }

        /// <summary>
        /// Writes the calendar's selection into the box held in DPnlCale.Tag, in display form, and
        /// redisplays; without a Tag nothing happens. It reads Calendar.SelectionStart rather than
        /// e, so it also runs when called with null arguments.
        /// </summary>
        public override void On_Calendar_DateSelected(Object sender, DateRangeEventArgs e) {
            if (DPnlCale.Tag == null) {
                return;
            }
            ToolStripTextBox te = (ToolStripTextBox)DPnlCale.Tag;
            String tDt = Calendar.SelectionStart.ToString("yyyyMMdd");
            te.Text = AppStartup.Ui.ShowDateFormat(tDt);
            Redisplay(0);
        }

        /// <summary>
        /// Cancel closes through the base handler but still copies the calendar's current selection
        /// into the box and redisplays.
        /// </summary>
        public override void DPnlCale_BtnCancel_Click(Object sender, EventArgs e) {
            base.DPnlCale_BtnCancel_Click(sender, e);
            On_Calendar_DateSelected(null, null);
        }

        /// <summary>
        /// Enter applies the typed date at once instead of waiting for validation.
        /// </summary>
        private void EdtFDate_KeyDown(Object sender, KeyEventArgs kea) {
            if (kea.KeyCode == Keys.Return) {
                Redisplay(0);
            }
        }

        /// <summary>
        /// Makes the six AKUBU buttons on both bars one single-choice group: checking one unchecks
        /// the rest, and the bars' own BtnV buttons are ignored. Unchecking leaves no choice, which
        /// removes the AKUBU condition.
        /// </summary>
        private void BtnAkubu_Click(Object sender, EventArgs e) {
            if (!(sender is MacroButton)) {
                return;
            }
            MacroButton sen1 = (MacroButton)sender;
            if (sen1 == BarAkubuOffPlan.BtnV || sen1 == BarAkubuOnPlan.BtnV) {
                return;
            }

            if (sen1.Checked) {
                foreach (MacroButton bi in BarAkubuOnPlan.Items) {
                    if (bi != sen1 && bi != BarAkubuOnPlan.BtnV) {
                        bi.Checked = false;
                    }
                }
                foreach (MacroButton bi in BarAkubuOffPlan.Items) {
                    if (bi != sen1 && bi != BarAkubuOffPlan.BtnV) {
                        bi.Checked = false;
                    }
                }
            }

            Redisplay(0);
        }

        /// <summary>
        /// Sets all six AKUBU buttons at once; MentBtnsChecked uses it to clear them on select-all.
        /// </summary>
        private void SetAkubuBtnsChecked(Boolean FSet) {
            BtnAkubuS.Checked = FSet;
            BtnAkubuV.Checked = FSet;
            BtnAkubuX.Checked = FSet;

            BtnAkubuR.Checked = FSet;
            BtnAkubuP.Checked = FSet;
            BtnAkubuY.Checked = FSet;
        }

        /// <summary>
        /// Checked in the order S, V, X, R, P, Y; the first checked button wins and "" means no
        /// AKUBU condition.
        /// </summary>
        private String GetSelectedAkubu() {
            if (BtnAkubuS.Checked) {
                return "S";
            } else if (BtnAkubuV.Checked) {
                return "V";
            } else if (BtnAkubuX.Checked) {
                return "X";
            } else if (BtnAkubuR.Checked) {
                return "R";
            } else if (BtnAkubuP.Checked) {
                return "P";
            } else if (BtnAkubuY.Checked) {
                return "Y";
            }
            return "";
        }
        /// <summary>
        /// Round-trips the text through SetDateFormat and ShowDateFormat so the box always shows
        /// the display form of the date the filters use.
        /// </summary>
        private void EdtFDate_Validating(Object sender, System.ComponentModel.CancelEventArgs e) {
            EdtFDate.Text = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.SetDateFormat(EdtFDate.Text));
        }

        #endregion 個別関数編集域

        /// <summary>
        /// Unchecks BtnAll and BtnDo on the active house and empties its LinkSQL. The filter
        /// builders and PrepareSQL call it when BtnAll is checked and a narrowing condition is
        /// added.
        /// </summary>
        private void ClearAllSelection() {
            ActiveDh.BtnAll.Checked = false;
            ActiveDh.BtnDo.Checked = false;
            ActiveDh.LinkSQL = "";
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            if (disposing && (components != null)) {
                components.Dispose();

            }
            base.Dispose(disposing);
        }

        #region FrmFormControlLists

        /// <summary>
        /// Creates the toolbars, buttons and four extra tab pages, suspends layout while parents
        /// receive children, and wires each click to its handler. Each SetChildIndex(…, 0) call
        /// moves that control to the front, so the last call wins. BtnPrinted and BtnReissue start
        /// hidden and disabled, while BtnDispGenp and BtnDispAka start checked.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiptActPrintForm));

            // メニュー部ツールバー
            BarOthers = new SingleButtonToolBar();
            BtnPrinted = new MacroButton(components);
            BtnReissue = new MacroButton(components);
            BtnKout = new MacroButton(components);
            MenuUpdate = new MacroMenuItem(components);

            // バー
            BarSelect = new StatefulToolStrip();
            BtnHatu = new MacroButton(components);
            BtnSagyou = new MacroButton(components);
            BtnGai = new MacroButton(components);
            BtnShikyu = new MacroButton(components);

            BarPrintSlips = new StatefulToolStrip();
            BtnDispGenp = new MacroButton(components);
            BtnPrintGenp = new MacroButton(components);
            BtnDispAka = new MacroButton(components);
            BtnPrintAka = new MacroButton(components);
            BarFDate = new StatefulToolStrip();
            BtnCalendar = new MacroButton(components);
            EdtFDate = new TToolStripTextBox();
            BtnNippoOne = new MacroButton(components);
            TabGenp = new System.Windows.Forms.TabPage();
            PnlBaseGenp = new SplitPanelControl();
            TabAka = new System.Windows.Forms.TabPage();
            PnlBaseAka = new SplitPanelControl();
            TabLnkA = new System.Windows.Forms.TabPage();
            PnlBaseLnkA = new SplitPanelControl();
            BarAkubuOnPlan = new SingleButtonToolBar();
            BtnAkubuS = new MacroButton(components);
            BtnAkubuV = new MacroButton(components);
            BtnAkubuX = new MacroButton(components);
            BarAkubuOffPlan = new SingleButtonToolBar();
            BtnAkubuR = new MacroButton(components);
            BtnAkubuP = new MacroButton(components);
            BtnAkubuY = new MacroButton(components);
            TabNouh = new System.Windows.Forms.TabPage();
            PnlBaseNouh = new SplitPanelControl();
            BtnPrintNouh = new MacroButton(components);

            // SourceBinding
            ((System.ComponentModel.ISupportInitialize)(SourceBinding)).BeginInit();
            // DPanelSQL
            DPanelSQL.SuspendLayout();

            // PnlHeader
            PnlHeader.SuspendLayout();

            // TabCntMain
            TabCntMain.SuspendLayout();

            // TabMain
            TabMain.SuspendLayout();

            // TabSub
            TabSub.SuspendLayout();

            // DPnlTrans
            DPnlTrans.SuspendLayout();

            // Pnl00Sita
            Pnl00Sita.SuspendLayout();

            // BatchPanel
            BatchPanel.SuspendLayout();

            // DPnlCale
            DPnlCale.SuspendLayout();

            // SplitBase
            SplitBase.SuspendLayout();

            // DPnlSort
            DPnlSort.SuspendLayout();
            // plSort
            plSort.SuspendLayout();

            BarOthers.SuspendLayout();
            BarSelect.SuspendLayout();
            BarPrintSlips.SuspendLayout();
            BarFDate.SuspendLayout();
            TabGenp.SuspendLayout();
            TabAka.SuspendLayout();
            TabLnkA.SuspendLayout();
            BarAkubuOnPlan.SuspendLayout();
            BarAkubuOffPlan.SuspendLayout();
            TabNouh.SuspendLayout();
            SuspendLayout();

            //
            // DPanelSQL
            //
            DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
            //
            // PnlHeader
            //
            PnlHeader.Controls.Add(BarAkubuOffPlan);
            PnlHeader.Controls.Add(BarAkubuOnPlan);
            PnlHeader.Controls.Add(BarFDate);
            PnlHeader.Controls.Add(BarOthers);
            PnlHeader.Controls.Add(BarPrintSlips);
            PnlHeader.Controls.Add(BarSelect);
            PnlHeader.Margin = new Padding(4);
            PnlHeader.Size = new System.Drawing.Size(1167, 33);
            PnlHeader.Controls.SetChildIndex(BarSelect, 0);
            PnlHeader.Controls.SetChildIndex(BarPrintSlips, 0);
            PnlHeader.Controls.SetChildIndex(BarOthers, 0);
            PnlHeader.Controls.SetChildIndex(BarFDate, 0);
            PnlHeader.Controls.SetChildIndex(BarAkubuOnPlan, 0);
            PnlHeader.Controls.SetChildIndex(BarAkubuOffPlan, 0);
            //
            // TabCntMain
            //
            TabCntMain.Controls.Add(TabGenp);
            TabCntMain.Controls.Add(TabAka);
            TabCntMain.Controls.Add(TabLnkA);
            TabCntMain.Controls.Add(TabNouh);
            TabCntMain.Controls.SetChildIndex(TabNouh, 0);
            TabCntMain.Controls.SetChildIndex(TabLnkA, 0);
            TabCntMain.Controls.SetChildIndex(TabAka, 0);
            TabCntMain.Controls.SetChildIndex(TabGenp, 0);
            TabCntMain.Controls.SetChildIndex(TabSub, 0);
            TabCntMain.Controls.SetChildIndex(TabMain, 0);
            //
            // TabMain
            //
            TabMain.Margin = new Padding(4);
            TabMain.Padding = new Padding(4);
            //
            // PnlBaseMain
            //
            PnlBaseMain.Location = new System.Drawing.Point(4, 4);
            PnlBaseMain.Margin = new Padding(2);
            PnlBaseMain.Size = new System.Drawing.Size(148, 96);
            //
            // TabSub
            //
            TabSub.Margin = new Padding(4);
            TabSub.Padding = new Padding(4);
            //
            // PnlBaseSub
            //
            PnlBaseSub.Location = new System.Drawing.Point(4, 4);
            PnlBaseSub.Margin = new Padding(2);
            PnlBaseSub.Size = new System.Drawing.Size(148, 96);
            //
            // DPnlTrans
            //
            DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
            DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);

            //
            // BatchPanel
            //
            BatchPanel.Controls.SetChildIndex(CBxDelete, 0);
            BatchPanel.Controls.SetChildIndex(BtnDoHenkan00, 0);
            BatchPanel.Controls.SetChildIndex(ECValue, 0);
            BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
            EditKoumoku00.Margin = new Padding(4);
            //
            // DPnlCale
            //
            DPnlCale.Controls.SetChildIndex(Calendar, 0);
            //
            // DPnlSort
            //
            DPnlSort.Controls.SetChildIndex(plSort, 0);
            //
            // BarOthers
            //
            BarOthers._AllUpOnClosing = false;
            BarOthers._Hint = "";
            BarOthers.ClickThrough = false;
            BarOthers.Dock = DockStyle.None;
            BarOthers.Items.AddRange(new ToolStripItem[] {
BtnPrinted,
BtnReissue});
            BarOthers.Location = new System.Drawing.Point(821, 2);
            BarOthers.Name = "BarSonota";
            BarOthers.Size = new System.Drawing.Size(35, 25);
            BarOthers.TabIndex = 26;
            BarOthers.Text = "tBar1";
            //
            // BtnPrinted
            //
            BtnPrinted._WriteSelectedRows = true;
            BtnPrinted.AccessibleName = "pm";
            BtnPrinted.CheckOnClick = true;
            BtnPrinted.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnPrinted.Enabled = false;
            BtnPrinted.ForeColor = Color.MediumBlue;
            BtnPrinted.ImageTransparentColor = Color.Magenta;
            BtnPrinted.Name = "BtnPrinted";
            BtnPrinted.Size = new System.Drawing.Size(47, 22);
            BtnPrinted.Text = MessageTranslator.TransMsg(30866);
            BtnPrinted.ToolTipText = MessageTranslator.TransMsg(30867);
            BtnPrinted.Visible = false;
            BtnPrinted.Click += new EventHandler(BtnPrinted_Click);
            //
            // BtnReissue
            //
            BtnReissue._WriteSelectedRows = true;
            BtnReissue.AccessibleName = "bm";
            BtnReissue.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnReissue.Enabled = false;
            BtnReissue.ForeColor = System.Drawing.SystemColors.ControlText;
            BtnReissue.ImageTransparentColor = Color.Magenta;
            BtnReissue.Name = "BtnSaihakkou";
            BtnReissue.Size = new System.Drawing.Size(47, 22);
            BtnReissue.Text = MessageTranslator.TransMsg(3240);
            BtnReissue.ToolTipText = MessageTranslator.TransMsg(30872);
            BtnReissue.Visible = false;
            BtnReissue.Click += new EventHandler(BtnReissue_Click);
            //
            // BtnKout
            //
            BtnKout._WriteSelectedRows = true;
            BtnKout.AccessibleName = "";
            BtnKout.CheckOnClick = true;
            BtnKout.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnKout.ForeColor = Color.MediumBlue;
            BtnKout.ImageTransparentColor = Color.Magenta;
            BtnKout.Name = "BtnKout";
            BtnKout.Size = new System.Drawing.Size(36, 22);
            BtnKout.Text = MessageTranslator.TransMsg(7668);
            //
            // MenuUpdate
            //
            MenuUpdate.Name = "MenuKoushin";
            MenuUpdate.Size = new System.Drawing.Size(152, 22);
            MenuUpdate.Text = MessageTranslator.TransMsg(30762);
            //
            // BarSelect
            //
            BarSelect._AllUpOnClosing = false;
            BarSelect.ClickThrough = false;
            BarSelect.Dock = DockStyle.None;
            BarSelect.Items.AddRange(new ToolStripItem[] {
BtnHatu,
BtnSagyou,
BtnGai,
BtnShikyu});
            BarSelect.Location = new System.Drawing.Point(590, 2);
            BarSelect.Name = "BarSelect";
            BarSelect.Size = new System.Drawing.Size(152, 25);
            BarSelect.TabIndex = 22;
            BarSelect.Text = "tBar1";
            //
            // BtnHatu
            //
            BtnHatu._WriteSelectedRows = true;
            BtnHatu.AccessibleName = "";
            BtnHatu.CheckOnClick = true;
            BtnHatu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnHatu.ForeColor = Color.MediumBlue;
            BtnHatu.ImageTransparentColor = Color.Magenta;
            BtnHatu.Name = "BtnHatu";
            BtnHatu.Size = new System.Drawing.Size(35, 22);
            BtnHatu.Text = MessageTranslator.TransMsg(18562);
            BtnHatu.ToolTipText = MessageTranslator.TransMsg(45263);
            BtnHatu.Click += new EventHandler(DataSelect_Click);
            //
            // BtnSagyou
            //
            BtnSagyou._WriteSelectedRows = true;
            BtnSagyou.AccessibleName = "";
            BtnSagyou.CheckOnClick = true;
            BtnSagyou.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnSagyou.ForeColor = Color.MediumBlue;
            BtnSagyou.ImageTransparentColor = Color.Magenta;
            BtnSagyou.Name = "BtnSagyou";
            BtnSagyou.Size = new System.Drawing.Size(35, 22);
            BtnSagyou.Text = MessageTranslator.TransMsg(18564);
            BtnSagyou.ToolTipText = MessageTranslator.TransMsg(45264);
            BtnSagyou.Click += new EventHandler(DataSelect_Click);
            //
            // BtnGai
            //
            BtnGai._WriteSelectedRows = true;
            BtnGai.AccessibleName = "";
            BtnGai.CheckOnClick = true;
            BtnGai.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnGai.ForeColor = Color.MediumBlue;
            BtnGai.ImageTransparentColor = Color.Magenta;
            BtnGai.Name = "BtnGai";
            BtnGai.Size = new System.Drawing.Size(35, 22);
            BtnGai.Text = MessageTranslator.TransMsg(8588);
            BtnGai.ToolTipText = MessageTranslator.TransMsg(45265);
            BtnGai.Click += new EventHandler(DataSelect_Click);
            //
            // BtnShikyu
            //
            BtnShikyu._WriteSelectedRows = true;
            BtnShikyu.AccessibleName = "";
            BtnShikyu.CheckOnClick = true;
            BtnShikyu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnShikyu.ForeColor = Color.MediumBlue;
            BtnShikyu.ImageTransparentColor = Color.Magenta;
            BtnShikyu.Name = "BtnShikyu";
            BtnShikyu.Size = new System.Drawing.Size(35, 22);
            BtnShikyu.Text = MessageTranslator.TransMsg(4991);
            BtnShikyu.ToolTipText = MessageTranslator.TransMsg(45266);
            BtnShikyu.Click += new EventHandler(DataSelect_Click);
            //
            // BarPrintSlips
            //
            BarPrintSlips._AllUpOnClosing = false;
            BarPrintSlips.ClickThrough = false;
            BarPrintSlips.Dock = DockStyle.None;
            BarPrintSlips.Items.AddRange(new ToolStripItem[] {
BtnDispGenp,
BtnPrintGenp,
BtnDispAka,
BtnPrintAka,
BtnPrintNouh});
            BarPrintSlips.Location = new System.Drawing.Point(874, 8);
            BarPrintSlips.Name = "BarPrint";
            BarPrintSlips.Size = new System.Drawing.Size(374, 25);
            BarPrintSlips.TabIndex = 25;
            BarPrintSlips.Text = "BarPrint";
            //
            // BtnDispGenp
            //
            BtnDispGenp._WriteSelectedRows = true;
            BtnDispGenp.AccessibleName = "";
            BtnDispGenp.Checked = true;
            BtnDispGenp.CheckOnClick = true;
            BtnDispGenp.CheckState = CheckState.Checked;
            BtnDispGenp.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnDispGenp.ForeColor = Color.MediumBlue;
            BtnDispGenp.ImageTransparentColor = Color.Magenta;
            BtnDispGenp.Name = "BtnDispGenp";
            BtnDispGenp.Size = new System.Drawing.Size(71, 22);
            BtnDispGenp.Text = MessageTranslator.TransMsg(46826);
            BtnDispGenp.ToolTipText = MessageTranslator.TransMsg(46827);
            BtnDispGenp.Click += new EventHandler(BtnDisp_Click);
            //
            // BtnPrintGenp
            //
            BtnPrintGenp._WriteSelectedRows = true;
            BtnPrintGenp.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnPrintGenp.ForeColor = Color.Maroon;
            BtnPrintGenp.ImageTransparentColor = Color.Magenta;
            BtnPrintGenp.Name = "BtnPrintGenp";
            BtnPrintGenp.Size = new System.Drawing.Size(71, 22);
            BtnPrintGenp.Text = MessageTranslator.TransMsg(37026);
            BtnPrintGenp.ToolTipText = MessageTranslator.TransMsg(46849);
            BtnPrintGenp.Click += new EventHandler(BtnPrintGenp_Click);
            //
            // BtnDispAka
            //
            BtnDispAka._WriteSelectedRows = true;
            BtnDispAka.AccessibleName = "";
            BtnDispAka.Checked = true;
            BtnDispAka.CheckOnClick = true;
            BtnDispAka.CheckState = CheckState.Checked;
            BtnDispAka.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnDispAka.ForeColor = Color.MediumBlue;
            BtnDispAka.ImageTransparentColor = Color.Magenta;
            BtnDispAka.Name = "BtnDispAka";
            BtnDispAka.Size = new System.Drawing.Size(59, 22);
            BtnDispAka.Text = MessageTranslator.TransMsg(46829);
            BtnDispAka.ToolTipText = MessageTranslator.TransMsg(46830);
            BtnDispAka.Click += new EventHandler(BtnDisp_Click);
            //
            // BtnPrintAka
            //
            BtnPrintAka._WriteSelectedRows = true;
            BtnPrintAka.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnPrintAka.ForeColor = Color.Maroon;
            BtnPrintAka.ImageTransparentColor = Color.Magenta;
            BtnPrintAka.Name = "BtnPrintAka";
            BtnPrintAka.Size = new System.Drawing.Size(59, 22);
            BtnPrintAka.Text = MessageTranslator.TransMsg(46831);
            BtnPrintAka.ToolTipText = MessageTranslator.TransMsg(46850);
            BtnPrintAka.Click += new EventHandler(BtnPrintAka_Click);
            //
            // BarFDate
            //
            BarFDate._AllUpOnClosing = false;
            BarFDate.ClickThrough = false;
            BarFDate.Dock = DockStyle.None;
            BarFDate.Items.AddRange(new ToolStripItem[] {
BtnCalendar,
EdtFDate,
BtnNippoOne});
            BarFDate.Location = new System.Drawing.Point(685, 2);
            BarFDate.Name = "BarFDateNippo";
            BarFDate.Size = new System.Drawing.Size(200, 25);
            BarFDate.TabIndex = 24;
            BarFDate.Text = "BarFDateNippo";
            //
            // BtnCalendar
            //
            BtnCalendar._WriteSelectedRows = true;
            BtnCalendar.DisplayStyle = ToolStripItemDisplayStyle.Image;
            BtnCalendar.Image = BRABERIO.Properties.Resources.Calendar;
            BtnCalendar.ImageTransparentColor = Color.Magenta;
            BtnCalendar.Name = "BtnCale";
            BtnCalendar.Size = new System.Drawing.Size(23, 22);
            BtnCalendar.Text = "tToolStripButton1";
            BtnCalendar.ToolTipText = MessageTranslator.TransMsg(46833);
            BtnCalendar.Click += new EventHandler(BtnCalendar_Click);
            //
            // EdtFDate
            //
            EdtFDate.Name = "EdtFDate";
            EdtFDate.Size = new System.Drawing.Size(80, 25);
            EdtFDate.KeyDown += new KeyEventHandler(EdtFDate_KeyDown);
            EdtFDate.Validating += new System.ComponentModel.CancelEventHandler(EdtFDate_Validating);
            //
            // BtnNippoOne
            //
            BtnNippoOne._WriteSelectedRows = true;
            BtnNippoOne.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnNippoOne.ImageTransparentColor = Color.Magenta;
            BtnNippoOne.Name = "BtnNippoOne";
            BtnNippoOne.Size = new System.Drawing.Size(83, 22);
            BtnNippoOne.Text = MessageTranslator.TransMsg(46851);
            BtnNippoOne.Click += new EventHandler(BtnNippoOne_Click);
            //
            // TabGenp
            //
            TabGenp.Controls.Add(PnlBaseGenp);
            TabGenp.Location = new System.Drawing.Point(4, 22);
            TabGenp.Name = "TabGenp";
            TabGenp.Padding = new Padding(3);
            TabGenp.Size = new System.Drawing.Size(156, 104);
            TabGenp.TabIndex = 2;
            TabGenp.Text = "TabGenp";
            TabGenp.UseVisualStyleBackColor = true;
            //
            // PnlBaseGenp
            //
            PnlBaseGenp.Dock = DockStyle.Fill;
            PnlBaseGenp.Location = new System.Drawing.Point(3, 3);
            PnlBaseGenp.Name = "PnlBaseGenp";
            PnlBaseGenp.Size = new System.Drawing.Size(150, 98);
            PnlBaseGenp.SplitterDistance = 70;
            PnlBaseGenp.TabIndex = 0;
            //
            // TabAka
            //
            TabAka.Controls.Add(PnlBaseAka);
            TabAka.Location = new System.Drawing.Point(4, 22);
            TabAka.Name = "TabAka";
            TabAka.Padding = new Padding(3);
            TabAka.Size = new System.Drawing.Size(156, 104);
            TabAka.TabIndex = 3;
            TabAka.Text = "TabAka";
            TabAka.UseVisualStyleBackColor = true;
            //
            // PnlBaseAka
            //
            PnlBaseAka.Dock = DockStyle.Fill;
            PnlBaseAka.Location = new System.Drawing.Point(3, 3);
            PnlBaseAka.Name = "PnlBaseAka";
            PnlBaseAka.Size = new System.Drawing.Size(150, 98);
            PnlBaseAka.SplitterDistance = 70;
            PnlBaseAka.TabIndex = 0;
            //
            // TabLnkA
            //
            TabLnkA.Controls.Add(PnlBaseLnkA);
            TabLnkA.Location = new System.Drawing.Point(4, 22);
            TabLnkA.Name = "TabLnkA";
            TabLnkA.Padding = new Padding(3);
            TabLnkA.Size = new System.Drawing.Size(156, 104);
            TabLnkA.TabIndex = 4;
            TabLnkA.Text = "TabHact";
            TabLnkA.UseVisualStyleBackColor = true;
            //
            // PnlBaseLnkA
            //
            PnlBaseLnkA.Dock = DockStyle.Fill;
            PnlBaseLnkA.Location = new System.Drawing.Point(3, 3);
            PnlBaseLnkA.Name = "PnlBaseLnkA";
            PnlBaseLnkA.Size = new System.Drawing.Size(150, 98);
            PnlBaseLnkA.SplitterDistance = 70;
            PnlBaseLnkA.TabIndex = 0;
            //
            // BarAkubuOnPlan
            //
            BarAkubuOnPlan._AllUpOnClosing = false;
            BarAkubuOnPlan._Hint = "";
            BarAkubuOnPlan.ClickThrough = false;
            BarAkubuOnPlan.Dock = DockStyle.None;
            BarAkubuOnPlan.Items.AddRange(new ToolStripItem[] {
BtnAkubuS,
BtnAkubuV,
BtnAkubuX});
            BarAkubuOnPlan.Location = new System.Drawing.Point(784, 2);
            BarAkubuOnPlan.Name = "BarAkubuOnPlan";
            BarAkubuOnPlan.Size = new System.Drawing.Size(152, 25);
            BarAkubuOnPlan.TabIndex = 46;
            BarAkubuOnPlan.Text = "tBar1";
            //
            // BtnAkubuS
            //
            BtnAkubuS._WriteSelectedRows = true;
            BtnAkubuS.CheckOnClick = true;
            BtnAkubuS.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnAkubuS.ForeColor = Color.MediumBlue;
            BtnAkubuS.Image = (Image)resources.GetObject("BtnAkubu_S.Image");
            BtnAkubuS.ImageTransparentColor = Color.Magenta;
            BtnAkubuS.Name = "BtnAkubu_S";
            BtnAkubuS.Size = new System.Drawing.Size(35, 22);
            BtnAkubuS.Text = MessageTranslator.TransMsg(3812);
            BtnAkubuS.ToolTipText = MessageTranslator.TransMsg(46852);
            BtnAkubuS.Click += new EventHandler(BtnAkubu_Click);
            //
            // BtnAkubuV
            //
            BtnAkubuV._WriteSelectedRows = true;
            BtnAkubuV.CheckOnClick = true;
            BtnAkubuV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnAkubuV.ForeColor = Color.MediumBlue;
            BtnAkubuV.Image = (Image)resources.GetObject("BtnAkubu_V.Image");
            BtnAkubuV.ImageTransparentColor = Color.Magenta;
            BtnAkubuV.Name = "BtnAkubu_V";
            BtnAkubuV.Size = new System.Drawing.Size(47, 22);
            BtnAkubuV.Text = MessageTranslator.TransMsg(32733);
            BtnAkubuV.ToolTipText = MessageTranslator.TransMsg(46853);
            BtnAkubuV.Click += new EventHandler(BtnAkubu_Click);
            //
            // BtnAkubuX
            //
            BtnAkubuX._WriteSelectedRows = true;
            BtnAkubuX.CheckOnClick = true;
            BtnAkubuX.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnAkubuX.ForeColor = Color.MediumBlue;
            BtnAkubuX.Image = (Image)resources.GetObject("BtnAkubu_X.Image");
            BtnAkubuX.ImageTransparentColor = Color.Magenta;
            BtnAkubuX.Name = "BtnAkubu_X";
            BtnAkubuX.Size = new System.Drawing.Size(35, 22);
            BtnAkubuX.Text = MessageTranslator.TransMsg(30393);
            BtnAkubuX.ToolTipText = MessageTranslator.TransMsg(46854);
            BtnAkubuX.Click += new EventHandler(BtnAkubu_Click);
            //
            // BarAkubuOffPlan
            //
            BarAkubuOffPlan._AllUpOnClosing = false;
            BarAkubuOffPlan._Hint = "";
            BarAkubuOffPlan.ClickThrough = false;
            BarAkubuOffPlan.Dock = DockStyle.None;
            BarAkubuOffPlan.Items.AddRange(new ToolStripItem[] {
BtnAkubuR,
BtnAkubuP,
BtnAkubuY});
            BarAkubuOffPlan.Location = new System.Drawing.Point(850, 1);
            BarAkubuOffPlan.Name = "BarAkubuOffPlan";
            BarAkubuOffPlan.Size = new System.Drawing.Size(233, 25);
            BarAkubuOffPlan.TabIndex = 47;
            BarAkubuOffPlan.Text = "taBar1";
            //
            // BtnAkubuR
            //
            BtnAkubuR._WriteSelectedRows = true;
            BtnAkubuR.CheckOnClick = true;
            BtnAkubuR.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnAkubuR.ForeColor = Color.MediumBlue;
            BtnAkubuR.Image = (Image)resources.GetObject("BtnAkubu_R.Image");
            BtnAkubuR.ImageTransparentColor = Color.Magenta;
            BtnAkubuR.Name = "BtnAkubu_R";
            BtnAkubuR.Size = new System.Drawing.Size(71, 22);
            BtnAkubuR.Text = MessageTranslator.TransMsg(287);
            BtnAkubuR.ToolTipText = MessageTranslator.TransMsg(46855);
            BtnAkubuR.Click += new EventHandler(BtnAkubu_Click);
            //
            // BtnAkubuP
            //
            BtnAkubuP._WriteSelectedRows = true;
            BtnAkubuP.CheckOnClick = true;
            BtnAkubuP.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnAkubuP.ForeColor = Color.MediumBlue;
            BtnAkubuP.Image = (Image)resources.GetObject("BtnAkubu_P.Image");
            BtnAkubuP.ImageTransparentColor = Color.Magenta;
            BtnAkubuP.Name = "BtnAkubu_P";
            BtnAkubuP.Size = new System.Drawing.Size(56, 22);
            BtnAkubuP.Text = MessageTranslator.TransMsg(32737);
            BtnAkubuP.ToolTipText = MessageTranslator.TransMsg(46856);
            BtnAkubuP.Click += new EventHandler(BtnAkubu_Click);
            //
            // BtnAkubuY
            //
            BtnAkubuY._WriteSelectedRows = true;
            BtnAkubuY.CheckOnClick = true;
            BtnAkubuY.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnAkubuY.ForeColor = Color.MediumBlue;
            BtnAkubuY.Image = (Image)resources.GetObject("BtnAkubu_Y.Image");
            BtnAkubuY.ImageTransparentColor = Color.Magenta;
            BtnAkubuY.Name = "BtnAkubu_Y";
            BtnAkubuY.Size = new System.Drawing.Size(71, 22);
            BtnAkubuY.Text = MessageTranslator.TransMsg(32739);
            BtnAkubuY.ToolTipText = MessageTranslator.TransMsg(46857);
            BtnAkubuY.Click += new EventHandler(BtnAkubu_Click);
            //
            // TabNouh
            //
            TabNouh.Controls.Add(PnlBaseNouh);
            TabNouh.Location = new System.Drawing.Point(4, 22);
            TabNouh.Name = "TabNouh";
            TabNouh.Padding = new Padding(3);
            TabNouh.Size = new System.Drawing.Size(156, 104);
            TabNouh.TabIndex = 5;
            TabNouh.Text = "TabHact";
            TabNouh.UseVisualStyleBackColor = true;
            //
            // PnlBaseNouh
            //
            PnlBaseNouh.Dock = DockStyle.Fill;
            PnlBaseNouh.Location = new System.Drawing.Point(3, 3);
            PnlBaseNouh.Name = "PnlBaseNouh";
            PnlBaseNouh.Size = new System.Drawing.Size(150, 98);
            PnlBaseNouh.SplitterDistance = 70;
            PnlBaseNouh.TabIndex = 0;
            //
            // BtnPrintNouh
            //
            BtnPrintNouh._WriteSelectedRows = true;
            BtnPrintNouh.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnPrintNouh.ForeColor = Color.Maroon;
            BtnPrintNouh.ImageTransparentColor = Color.Magenta;
            BtnPrintNouh.Name = "BtnPrintNouh";
            BtnPrintNouh.Size = new System.Drawing.Size(71, 22);
            BtnPrintNouh.Text = MessageTranslator.TransMsg(46927);
            BtnPrintNouh.ToolTipText = MessageTranslator.TransMsg(46928);
            BtnPrintNouh.Click += new EventHandler(BtnPrintNouh_Click);

            // ReceiptActPrintForm
            AutoScaleDimensions = new SizeF(6F, 12F);
            ClientSize = new System.Drawing.Size(1167, 599);
            Name = "PrinRAct";
            Text = "PrinRAct";
            // Controls
            Controls.SetChildIndex(PnlShadow00, 0);
            Controls.SetChildIndex(DPnlSort, 0);
            Controls.SetChildIndex(SplitBase, 0);
            Controls.SetChildIndex(DPnl10Key, 0);
            Controls.SetChildIndex(DPnlCale, 0);
            Controls.SetChildIndex(BatchPanel, 0);
            Controls.SetChildIndex(DPnlTrans, 0);
            Controls.SetChildIndex(PnlHeader, 0);
            Controls.SetChildIndex(DPnlTxMessage, 0);
            Controls.SetChildIndex(DockPanelCondition, 0);
            Controls.SetChildIndex(DPanelSQL, 0);

            // SourceBinding
            ((System.ComponentModel.ISupportInitialize)(SourceBinding)).EndInit();

            // DPanelSQL
            DPanelSQL.ResumeLayout(false);
            DPanelSQL.PerformLayout();

            // PnlHeader
            PnlHeader.ResumeLayout(false);
            PnlHeader.PerformLayout();

            // TabCntMain
            TabCntMain.ResumeLayout(false);

            // TabMain
            TabMain.ResumeLayout(false);

            // TabSub
            TabSub.ResumeLayout(false);

            // DPnlTrans
            DPnlTrans.ResumeLayout(false);
            DPnlTrans.PerformLayout();

            // Pnl00Sita
            Pnl00Sita.ResumeLayout(false);
            Pnl00Sita.PerformLayout();

            // BatchPanel
            BatchPanel.ResumeLayout(false);
            BatchPanel.PerformLayout();

            // DPnlCale
            DPnlCale.ResumeLayout(false);
            DPnlCale.PerformLayout();

            // SplitBase
            SplitBase.ResumeLayout(false);

            // DPnlSort
            DPnlSort.ResumeLayout(false);
            DPnlSort.PerformLayout();
            // plSort
            plSort.ResumeLayout(false);
            plSort.PerformLayout();

            BarOthers.ResumeLayout(false);
            BarOthers.PerformLayout();
            BarSelect.ResumeLayout(false);
            BarSelect.PerformLayout();
            BarPrintSlips.ResumeLayout(false);
            BarPrintSlips.PerformLayout();
            BarFDate.ResumeLayout(false);
            BarFDate.PerformLayout();
            TabGenp.ResumeLayout(false);
            TabAka.ResumeLayout(false);
            TabLnkA.ResumeLayout(false);
            BarAkubuOnPlan.ResumeLayout(false);
            BarAkubuOnPlan.PerformLayout();
            BarAkubuOffPlan.ResumeLayout(false);
            BarAkubuOffPlan.PerformLayout();
            TabNouh.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion FrmFormControlLists

        #endregion Windows フォーム デザイナで生成されたコード

        #region コンポーネント デザイナで生成されたコード

        #region 非帳票 コンポーネント 定義部

        // メニュー/ツールバー
        SingleButtonToolBar BarOthers;
        public MacroButton BtnKout;
        MacroMenuItem MenuUpdate;
        MacroButton BtnReissue;
        MacroButton BtnPrinted;

        // 業務バー
        public StatefulToolStrip BarSelect;
        public MacroButton BtnHatu;
        public MacroButton BtnSagyou;
        public MacroButton BtnGai;
        public MacroButton BtnShikyu;

        // 帳票
        StatefulToolStrip BarPrintSlips;
        /// <summary>
        /// Both start checked in InitializeComponent and are hidden in Each_Load; BtnDisp_Click
        /// keeps at most one checked after a click.
        /// </summary>
        public MacroButton BtnDispGenp;
        public MacroButton BtnDispAka;
        public MacroButton BtnPrintGenp;   //下工程
        public MacroButton BtnPrintNouh;   //納品
        public MacroButton BtnPrintAka;    //赤伝

        // フィルタ系
        StatefulToolStrip BarFDate;
        /// <summary>
        /// Its checked state is set by the _MakeFilter methods to show whether the date box holds a
        /// date.
        /// </summary>
        MacroButton BtnCalendar;
        MacroButton BtnNippoOne;
        System.Windows.Forms.TabPage TabGenp;
        SplitPanelControl PnlBaseGenp;
        System.Windows.Forms.TabPage TabAka;
        SplitPanelControl PnlBaseAka;
        System.Windows.Forms.TabPage TabLnkA;
        SplitPanelControl PnlBaseLnkA;

        /// <summary>
        /// BarAkubuOffPlan holds BtnAkubuR, P and Y and BarAkubuOnPlan holds BtnAkubuS, V and X;
        /// BtnAkubu_Click treats all six as one single-choice group.
        /// </summary>
        SingleButtonToolBar BarAkubuOffPlan;
        MacroButton BtnAkubuR;
        MacroButton BtnAkubuP;
        MacroButton BtnAkubuY;

        SingleButtonToolBar BarAkubuOnPlan;
        MacroButton BtnAkubuS;
        MacroButton BtnAkubuV;
        MacroButton BtnAkubuX;
        System.Windows.Forms.TabPage TabNouh;
        SplitPanelControl PnlBaseNouh;

        #endregion 非帳票 コンポーネント 定義部

        #endregion コンポーネント デザイナで生成されたコード
    }
}

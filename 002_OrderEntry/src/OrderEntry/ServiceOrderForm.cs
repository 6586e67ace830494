/*
 * Manages service rows in a two-tab data-entry form. The main tab (MainDh) lists service rows,
 * filtered by expiry and month. The sub tab (SubDh) lists source rows, from which service rows are
 * issued in bulk through the PnlSrvc panel. BtnDo_Click checks the panel fields and then, inside
 * one transaction, calls IssueService for each selected row; each issued volume is capped by
 * GetRemainingVolume. BtnRsrv_Click calls IssueReservations for each selected service row, which
 * starts the recursive IssuePartsReservation walk that inserts dated reservation rows. The
 * base-form overrides fill customer fields while editing, cancel saves that exceed the RActTbl
 * volume, offer repricing of reservations and delete reservations along with their service row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Flags set in the constructor and the SORDER search button rewired in Each_Load both depend
    /// on SystemSettings.CanMakeNewSrvc, so the two places must stay in step.
    /// </summary>
    public class ServiceOrderForm : DataEntryForm
    {
        public static ServiceOrderForm Current;

        /// <summary>
        /// Created in the constructor and also assigned to the base form's Lib property, so both
        /// names refer to the same DefaultComponent instance.
        /// </summary>
        public DefaultComponent FrmLib;

        private AlneNix.PartsSearcher partsSearcher;
        private EditDbControl EditSOrder;
        /// <summary>
        /// Shared lookup buffer: EachValidatingChk refills it through GetCustRc for each CUST,
        /// CNTCT or NOUBA edit before copying its fields into the row.
        /// </summary>
        private AlneNix.TCustRc custRec;
        /// <summary>
        /// Starts as today in Each_Load and is updated whenever FDATE is validated, so each new row
        /// from On_BtnAdd_Click gets the FDate that was entered last.
        /// </summary>
        private String lastFDate;
        private MacroButton BtnList;
        /// <summary>
        /// Both messages are shown when a requested volume exceeds the remaining volume or is zero
        /// or negative. IssueService, BtnDo_Click and Edit_KeyDown all use them.
        /// </summary>
        private string msgOverRemaining = AlneNix.MessageTranslator.TransMsg(40757);
        private string msgInvalidVolume = AlneNix.MessageTranslator.TransMsg(40758);// 指定数量が無効です

        private ToolStripSeparator separatorList;
        private ToolStripComboBox CBoxRecentMonth;
        /// <summary>
        /// Codes whose Code equals their KCode are added here the first time IssuePartsReservation
        /// expands them, so that self-referencing entries are followed only once. The list is
        /// created in Each_Load.
        /// </summary>
        private List<string> expandedCodes;

        private System.ComponentModel.IContainer components;
        private StatefulToolStrip tBar1;
        private MacroButton BtnRsrv;
        private MacroButton BtnHaiki;
        private ToolStripComboBox CBoxMonth;
        private TransactionPanel PnlSrvc;
        private EditDbControl EditVol;
        private Label label6;
        private Label LblNoubaName;
        private Label LblCntctName;
        private Label label2;
        private EditDbControl EditNouba;
        private EditDbControl EditCntct;

        public static Type FormType = typeof(ServiceOrderForm);

        public ServiceOrderForm()
        {
            // These FrmCnt flags pick which standard panels the base DataEntryForm shows. The
            // action bar (UseDousaBtn) appears only when new service orders may be created.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBtnSelectRecord = true;
            FrmCnt.UseBarMaster = false;
            FrmCnt.UseBarDesName = false;
            FrmCnt.UseDousaBtn = SystemSettings.CanMakeNewSrvc;

            InitializeComponent();

            FrmLib = new DefaultComponent();
            Lib = FrmLib;
        }

        /// <summary>
        /// Builds the filter combo boxes, adds BtnList and CBoxRecentMonth to the front of BarDousa
        /// and wires the PnlSrvc edit events. When new orders are allowed, it also turns the SORDER
        /// field's search button into a shortcut for adding a row.
        /// </summary>
        public override void Each_Load(Object sender, EventArgs e)
        {
            expandedCodes = new List<string>();
            // Twelve month entries plus a trailing empty item. Index 0 to 11 selects a month in
            // PrepareSQL; index 12 (the empty item) fails the "< 12" test there and so applies no
            // month filter.
            CBoxMonth.Items.AddRange(new object[] {// 月別絞込
                MessageTranslator.TransMsg(40368),// １月
                MessageTranslator.TransMsg(40369),// ２月
                MessageTranslator.TransMsg(40370),// ３月
                MessageTranslator.TransMsg(40371),// ４月
                MessageTranslator.TransMsg(40372),// ５月
                MessageTranslator.TransMsg(40373),// ６月
                MessageTranslator.TransMsg(40374),// ７月
                MessageTranslator.TransMsg(40375),// ８月
                MessageTranslator.TransMsg(40376),// ９月
                MessageTranslator.TransMsg(40377),// １０月
                MessageTranslator.TransMsg(40378),// １１月
                MessageTranslator.TransMsg(40379),// １２月
                ""});

            partsSearcher = new AlneNix.PartsSearcher(SystemSettings.Search255NoFMRP);
            custRec = new AlneNix.TCustRc();
            lastFDate = AppGlobals.Today19S;

            separatorList = new ToolStripSeparator();
            CBoxRecentMonth = new ToolStripComboBox();
            var _dateM = AppGlobals.Today19S;
            var _dateL = AppGlobals.Today19S;
            var _dateE = AppGlobals.Today19S;
            // CalcZengetuDate adjusts _dateL (and _dateE) in place. The first six characters of
            // _dateL and of today then become the two filter values.
            UiMessages.CalcZengetuDate(ref _dateL, ref _dateE);
            // Items are the prefix from _dateL, the prefix of today, and "". PrepareSQL applies
            // the filter only for index 0 or 1, so the empty item shows every row.
            CBoxRecentMonth.Items.AddRange(new object[] { _dateL.Substr(0, 6), _dateM.Substr(0, 6), "" });
            CBoxRecentMonth.SelectedIndexChanged += new System.EventHandler(this.Filter_SelectedIndexChanged);
            CBoxRecentMonth.ToolTipText = AlneNix.MessageTranslator.TransMsg(43333);// 今月と先月を絞込み
            CBoxRecentMonth.SelectedItem = "";
            
            BtnList = new MacroButton();
            BtnList.Text = AlneNix.MessageTranslator.TransMsg(40755);
            BtnList.ForeColor = Color.Maroon;
            BtnList.ToolTipText = AlneNix.MessageTranslator.TransMsg(40756);
            BtnList.Click += new System.EventHandler(BtnList_Click);
            PnlSrvc.BtnDo.Click += new System.EventHandler(this.BtnDo_Click);


            // Inserting at indexes 0, 1 and 2 puts the list button, the recent-month combo and a
            // separator ahead of whatever BarDousa already holds.
            BarDousa.Items.Insert(0, BtnList);
            BarDousa.Items.Insert(1, CBoxRecentMonth);
            BarDousa.Items.Insert(2, separatorList);

            // Enter-key chaining covers all three panel fields. Validating is attached only to
            // EditCntct and EditNouba, because only those two hold customer codes that GetCustRc
            // can look up.
            EditCntct.EditDbEdt0.KeyDown += new KeyEventHandler(Edit_KeyDown);
            EditNouba.EditDbEdt0.KeyDown += new KeyEventHandler(Edit_KeyDown);
            EditVol.EditDbEdt0.KeyDown += new KeyEventHandler(Edit_KeyDown);
            EditCntct.EditDbEdt0.Validating += new CancelEventHandler(Edit_Validating);
            EditNouba.EditDbEdt0.Validating += new CancelEventHandler(Edit_Validating);

            if (SystemSettings.CanMakeNewSrvc)
            {
                // The loop casts every control in PnlBaseMain.Panel1 to EditDbControl, so that
                // panel is expected to contain only EditDbControl children.
                foreach (EditDbControl pc in PnlBaseMain.Panel1.Controls)
                {
                    if (pc._DataField == "SORDER")
                    {
                        EditSOrder = pc;
                        EditSOrder._UseSearchBtn = true;
                        EditSOrder._ReadOnly = false;
                        // The default search handler is removed first, so clicking the button runs
                        // only BtnNewOrder_Click. That handler clicks BtnAdd00, which starts a new
                        // row.
                        EditSOrder.EditDbBtn0.Click -= new System.EventHandler(EditSOrder.On_btn0_Click);
                        EditSOrder.EditDbBtn0.Click += new System.EventHandler(this.BtnNewOrder_Click);
                        EditSOrder._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.NewOrder;//受注登録を使って新規登録
                        SetHint(EditSOrder.EditDbBtn0, AlneNix.MessageTranslator.TransMsg(30534));
                    }
                }
            }

            // A left mouse-up on the sub grid refreshes the service panel, so the panel fields
            // follow the selected row while the panel is open.
            SubDh.Grid.MouseUp += new MouseEventHandler(this.SubGrid_MouseUp);
        }

        private void SubGrid_MouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                RefreshServicePanel();
            }
        }

        /// <summary>
        /// Clears the expiry toggle, preselects the current month from characters 4-5 (zero-based)
        /// of today, then lets the base form load.
        /// </summary>
        public override void Each_AfterShown()
        {
            BtnHaiki.Checked = false;

            // Example: if characters 4-5 are "03", _mon becomes 2, which is the third entry of
            // CBoxMonth.
            var _mon = UiMessages.ConvI(AppGlobals.Today19S.Substr(4, 2)) - 1;

            CBoxMonth.SelectedIndex = _mon;

            base.Each_AfterShown();

            // The handler is attached only after SelectedIndex has been set, so the preset above
            // does not trigger an extra Redisplay.
            CBoxMonth.SelectedIndexChanged += new System.EventHandler(Filter_SelectedIndexChanged);

            // BtnList is usable only while the sub tab is showing, matching the rule in
            // TabChanged.
            BtnList.Enabled = (TabCntMain.SelectedTab != TabMain);
        }

        /// <summary>
        /// Adds filters on top of the base query. For MainDh they are the expiry toggle and the
        /// month combo; for the other data house it is the recent-month combo.
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

            if (Dh == MainDh)
            {
                if (BtnHaiki.Checked)
                {
                    // With BtnHaiki checked, only rows whose CDATE is set and earlier than today
                    // are listed. Otherwise, rows with no CDATE or a CDATE from today on are
                    // listed.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " (" + SqlHelper.IsNotNull("CDATE") + " and CDATE<" + AppGlobals.Today19S + ") ");
                }
                else
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " (" + SqlHelper.IsNull("CDATE") + " or CDATE>=" + AppGlobals.Today19S + ") ");
                }
                //月に絞込
                if (CBoxMonth.SelectedIndex >= 0 && CBoxMonth.SelectedIndex < 12)
                {
                    // PadLeft(2) pads with a space and Replace turns it into a zero. Example:
                    // SelectedIndex 2 gives "3", then " 3", then "03", which is compared with SQL
                    // characters 5-6 of FDATE.
                    var _mm = (CBoxMonth.SelectedIndex + 1).ToString().PadLeft(2);
                    _mm = _mm.Replace(" ", "0");
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.SQL.Substr("FDATE", 5, 2) + "=" + SqlHelper.MojiIns(_mm));
                }

             }
            else
            {
                //今月と先月に絞込
                if (CBoxRecentMonth.isNotNull() && CBoxRecentMonth.SelectedIndex >= 0 && CBoxRecentMonth.SelectedIndex < 2)
                {
                    // Compares the first six characters of FDATE with the selected combo text.
                    // That text comes from the same six-character prefixes built in Each_Load.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.SQL.Substr("FDATE", 1, 6) + "=" + SqlHelper.MojiIns(CBoxRecentMonth.SelectedItem.ToString()));
                }
            }
        }

        /// <summary>
        /// Main-tab editing buttons are enabled only on TabMain and BtnList only off it. The panel
        /// therefore works on sub-tab rows, while reservations and expiry filtering work on
        /// main-tab rows.
        /// </summary>
        public override void TabChanged()
        {
            base.TabChanged();

            bool _UseMainDh = (TabCntMain.SelectedTab == TabMain);

            BtnList.Enabled = !_UseMainDh;

            BtnAdd00.Enabled = _UseMainDh;
            BtnTouroku00.Enabled = _UseMainDh;
            BtnCancel00.Enabled = _UseMainDh;
            BtnRsrv.Enabled = _UseMainDh;
            BtnHaiki.Enabled = _UseMainDh;

        }

        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);
        }

        /// <summary>
        /// Writes one service row into target from the source row. It returns early, without
        /// throwing, when the volume is above GetRemainingVolume(source) or not positive, or when
        /// service rows already exist for the same order key and the user declines. In bulk runs
        /// those rejections are logged, so the other rows in the transaction still go ahead.
        /// </summary>
        private void IssueService(AlneNix.ServiceTable target, AlneNix.DataRowEditor source, Int32 selectedCount, String contact, String nouba, String volume)
        {
            //--定型サービス発行-------------------------------------------------------
            if (UiMessages.ConvD(volume) > GetRemainingVolume(source))
            {
                // With a single selected row the user sees a message box; with several rows,
                // Err.Log records the message with the row's key so that one bad row does not
                // interrupt the loop.
                if (selectedCount == 1)
                {
                    UiMessages.MsgS(msgOverRemaining);
                }
                else
                {
                    AppStartup.Err.Log(msgOverRemaining + "\r\n" + SqlHelper.MakeCodeSOrderEBMsg(source.Code, source.SOrder, source.SlipNumber, source.Portion));
                }
                return;
            }
            if (UiMessages.ConvD(volume) <= 0M)
            {
                if (selectedCount == 1)
                {
                    UiMessages.MsgS(msgInvalidVolume);
                }
                else
                {
                    AppStartup.Err.Log(msgInvalidVolume + "\r\n" + SqlHelper.MakeCodeSOrderEBMsg(source.Code, source.SOrder, source.SlipNumber, source.Portion));
                }
                return;
            }

            // target is reused across calls, so its rows are cleared first to make sure Post
            // writes only this one record.
            target.Table.Rows.Clear();

            var _lis = new AlneNix.ServiceTable();
            // Looks for existing rows in SrvcTbl with the same SORDER, slip number and portion.
            // The user may confirm to add another row; declining shows the first existing SID and
            // skips this source row.
            if (_lis.GetSQL("select SID,SORDER,SEDA,BUN,JITU0 from " + AppStartup.SrvcTbl + " where " + SqlHelper.MakeSOrderEBStr(source.SOrder, source.SlipNumber, source.Portion))
                && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43334) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43335) + "\r\n\r\n" + SqlHelper.MakeCodeSOrderEBMsg("", source.SOrder, source.SlipNumber, source.Portion)))
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(43336) + "\r\nSID=" + _lis.StoreId);
                return;
            }
            // Copies the matching columns from source into target. Contact, Nouba and volume are
            // then overridden below, but only where the caller supplied a non-empty value.
            SqlHelper.CopyDt2Dt(source, target, null, false, null, true, true);

            if (contact.isNotNull())
            {
                target.ContactPerson = contact;
            }
            if (nouba.isNotNull())
            {
                target.Nouba = nouba;
            }
            // The issued volume is stored in OriginalUnitPrice. GetRemainingVolume and
            // EachCheckUpdateRecord read that same column as the row's volume.
            target.OriginalUnitPrice = UiMessages.ConvD(volume);
            if (target.CCode.isNull())
            {
                target.CCode = target.Code;
            }
            // 受注の製番、製番枝番
            if (SqlHelper.GetDoSeiban(target.Code) != 0)
            {
                var _lis2 = new AlneNix.SalesLinkLedger();
                if (_lis2.GetSQL("select SEIBAN,BEDA from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSOrderEStr(target.SOrder, source.SlipNumber) + " order by HVOL desc"))
                {
                    target.Seiban = _lis2.Seiban;
                    target.BEda = _lis2.BEda;
                }
            }

            target.Opt = SqlHelper.GetStr("select OPT from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(target.SOrder, source.SlipNumber));

            // A new StoreId is taken from GetMaxID right before Post, inside the caller's
            // transaction.
            target.StoreId = CommonLib.GetMaxID(AppStartup.SrvcTbl);
            target.Post(true, false, true);
        }

        /// <summary>
        /// Runs the bulk issue from PnlSrvc. For each selected sub row it validates the panel
        /// values, then calls IssueService inside one transaction, closes the panel and redisplays.
        /// </summary>
        private void BtnDo_Click(Object sender, EventArgs e)
        {
            //--定型サービス一括発行--------------------------------
            if (!SubData.ExistRecord)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698));// 選択したデータがありません
                return;
            }

            // SelectedList(1, true) gives the indexes of the selected sub rows. Its Count decides
            // between the bulk path and the single-row path below.
            var _crnts = SubDh.SelectedList(1, true);

            string _msg;
            if (_crnts.Count > 1)
            {
                _msg = AlneNix.MessageTranslator.TransMsg(40390);// 発行を開始しますか
            }
            else
            {
                // In single-row mode an excessive volume is rejected here, before the confirmation
                // dialog. IssueService checks it again later.
                if (UiMessages.ConvD(EditVol._StrVal) > GetRemainingVolume(SubData))
                {
                    UiMessages.MsgS(msgOverRemaining);
                    return;
                }
                _msg = AlneNix.MessageTranslator.TransMsg(40945) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(SubData.Code, SubData.SOrder, SubData.SlipNumber);// 発行を開始しますか
            }

            if (!UiMessages.MsgDlg(_msg))
            {
                return;
            }
            string _cplace = EditCntct._StrVal;
            string _noubaplace = EditNouba._StrVal;
            string _defvol = EditVol._StrVal;

            // Non-empty EditCntct and EditNouba values must resolve to a customer with a name. An
            // empty value skips the check, and each row's own Cust or Nouba is used instead.
            if (_cplace.isNotNull())
            {
                var _rec = new AlneNix.TCustRc();
                SqlHelper.GetCustRc(_cplace, ref _rec);
                if (_rec.CName.isNull())
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(40627));// 担当者が見つかりません
                    return;
                }
            }
            if (_noubaplace.isNotNull())
            {
                var _rec = new AlneNix.TCustRc();
                SqlHelper.GetCustRc(_noubaplace, ref _rec);
                if (_rec.CName.isNull())
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(40628));// 納場先が見つかりません
                    return;
                }
            }

            try
            {
                var _lis = new AlneNix.ServiceTable();

                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(40395));//定型サービス一括発行
                if (_crnts.Count > 1)
                {
                    // Moving SubData.CurrentIndex makes SubData the row being issued. For each
                    // field left blank in the panel, the default is taken again from that row, and
                    // the volume falls back to the row's own remaining volume.
                    foreach (Int32 _crnt in _crnts)
                    {
                        SubData.CurrentIndex = _crnt;

                        if (EditCntct._StrVal.isNull())
                        {
                            _cplace = SubData.Cust;
                        }
                        if (EditNouba._StrVal.isNull())
                        {
                            _noubaplace = SubData.Nouba;
                        }
                        if (EditVol._StrVal.isNull())
                        {
                            _defvol = (GetRemainingVolume(SubData)).ToString();
                        }

                        IssueService(_lis, SubData, _crnts.Count, _cplace, _noubaplace, _defvol);
                    }
                }
                else
                {
                    // The single-row path passes the panel values unchanged, including empty
                    // strings; IssueService keeps the row's own contact and Nouba when those are
                    // empty.
                    IssueService(_lis, SubData, _crnts.Count, EditCntct._StrVal, EditNouba._StrVal, EditVol._StrVal);
                }
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(40395));

                PnlSrvc.Switch(-1);//パネルを閉じる
                // Called after EndTrans, then Redisplay(0) reloads the grids so the new service
                // rows appear.
                SharedState.ErrF.Return(null);

                Redisplay(0);
                UiMessages.MsgEnd();
            }
            catch (Exception ex)
            {
                // Any exception from the issue loop is handed to RBTransErr with the same
                // transaction label used by BeginTrans.
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(40395), ex);
            }
        }

        /// <summary>
        /// Remaining = SubData.OriginalUnitPrice minus the summed JITU0 of service rows with the
        /// row's SORDER, slip number and portion. The CASE turns a null sum into 0. Example: 10
        /// minus issued rows of 3 and 4 gives 3; with no rows issued, it gives 10.
        /// </summary>
        private decimal GetRemainingVolume(AlneNix.DataRowEditor row)
        {
            return SubData.OriginalUnitPrice - SqlHelper.GetDcm("select case when sum(JITU0) is null then 0 else sum(JITU0) end " +
                " from " + AppStartup.SrvcTbl + " where " + SqlHelper.MakeSOrderEBStr(row.SOrder, row.SlipNumber, row.Portion));
        }

        /// <summary>
        /// Fills the panel only while it is visible. A single selected row loads its Cust and Nouba
        /// with their names and its remaining volume; a multi-row selection clears every field, so
        /// that BtnDo_Click uses each row's own defaults.
        /// </summary>
        private void RefreshServicePanel()
        {
            if (PnlSrvc.Visible)
            {
                if (SubData.ExistRecord && SubDh.Grid.SelectedRows.Count <= 1)
                {
                    var _rec = new AlneNix.TCustRc();
                    EditCntct._StrVal = SubData.Cust;
                    // The same _rec buffer is reused for both lookups, so each label is set right
                    // after its own GetCustRc call.
                    SqlHelper.GetCustRc(SubData.Cust, ref _rec, true, true);
                    LblCntctName.Text = _rec.CName;
                    EditNouba._StrVal = SubData.Nouba;
                    SqlHelper.GetCustRc(SubData.Nouba, ref _rec, true, true);
                    LblNoubaName.Text = _rec.CName;
                    EditVol._StrVal = ((GetRemainingVolume(SubData)).ToString());
                }
                else
                {
                    EditCntct._StrVal = "";
                    LblCntctName.Text = "";
                    EditNouba._StrVal = "";
                    LblNoubaName.Text = "";
                    EditVol._StrVal = "";
                }
            }
        }

        /// <summary>
        /// Enter moves focus from EditCntct to EditNouba and then to EditVol. On EditVol, Enter
        /// rechecks the volume against the current sub row and then clicks BtnDo as if the user had
        /// pressed it.
        /// </summary>
        private void Edit_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (sender == EditCntct.EditDbEdt0)
                {
                    EditNouba.Focus();
                }
                else if (sender == EditNouba.EditDbEdt0)
                {
                    EditVol.Focus();
                }
                else
                {
                    if (UiMessages.ConvD(EditVol._StrVal) > GetRemainingVolume(SubData))
                    {
                        UiMessages.MsgS(msgOverRemaining);
                        return;
                    }
                    ClickInvoker.Click(PnlSrvc.BtnDo, true);
                }
            }
        }

        /// <summary>
        /// Looks up the customer code typed in EditCntct or EditNouba and shows its name in the
        /// matching label. An empty value is accepted without a lookup. An unknown code only shows
        /// a message; e.Cancel is not set, so focus still moves on.
        /// </summary>
        private void Edit_Validating(Object sender, CancelEventArgs e)
        {
            var _val = "";
            if (sender == EditCntct.EditDbEdt0)
            {
                _val = EditCntct._StrVal;
            }
            else
            {
                _val = EditNouba._StrVal;
            }

            if (_val.isNull())
            {
                return;
            }
            try
            {
                var _rec = new AlneNix.TCustRc();
                SqlHelper.GetCustRc(_val, ref _rec);
                if (_rec.CName.isNull())
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(29074));// 正しく入力してください
                }
                else
                {
                    if (sender == EditCntct.EditDbEdt0)
                    {
                        LblCntctName.Text = _rec.CName;
                    }
                    else
                    {
                        LblNoubaName.Text = _rec.CName;
                    }
                }
            }
            catch (Exception _ex)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(40396) + "\r\n" + _ex.Message);
            }
        }

        private void BtnList_Click(Object sender, EventArgs e)
        {
            // 選択行をサービスへ受け渡しボタン
            PnlSrvc.Switch(EditCntct);
            RefreshServicePanel();
        }

        private void BtnNewOrder_Click(Object sender, System.EventArgs e)
        {
            ClickInvoker.Click(BtnAdd00, true);
        }

        /// <summary>
        /// Add, Put and Cancel clicks from MainDh go to this form's own handlers; the other data
        /// houses keep the base behaviour.
        /// </summary>
        public override void Dh_Add_Click(Object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Add_Click(sender, e);
                return;
            }

            On_BtnAdd_Click(sender, e);
        }

        /// <summary>
        /// Switches to the main tab if needed and adds a row. It then gives the row an SORDER (when
        /// MakeSOrderAut is set), an OriginalUnitPrice of 1, the last entered FDate and a new
        /// StoreId, and focuses CODE.
        /// </summary>
        public override void On_BtnAdd_Click(Object sender, EventArgs e)
        {
            if (ActiveDh != MainDh)
            {
                TabCntMain.SelectedTab = TabMain;
            }

            MainDh.On_nvAdd_Click(BtnAdd00, null);

            if (SystemSettings.MakeSOrderAut)
            {
                MainDh.Grid.SetGrid("SORDER", UiMessages.GetSetLastOrder(25, SystemSettings.MultiSetSOrder));
            }

            // The default volume is 1. EachCheckUpdateRecord later checks this value against the
            // RActTbl total before the row is saved.
            MainData.OriginalUnitPrice = 1M;
            MainData.FDate = lastFDate;
            MainData.StoreId = CommonLib.GetMaxID(AppStartup.SrvcTbl);

            SetBtnAndSkipFlg(true);
            MainDh.MeisaiHyouji();
            MainDh.MeisaiFocus("CODE");
        }

        /// <summary>
        /// Per-field hook for edits. Rows of CustTbl are left alone. Otherwise, when TextReadWrite
        /// is off, CODE/CUST, CNTCT and NOUBA edits pull related values through GetCCode and
        /// GetCustRc. Every path returns true, so this hook never rejects a value.
        /// </summary>
        public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            if (TextExtensions.In(AllData.tName, new string[] { AppStartup.CustTbl }))
            {
                return true;
            }

            var _ret = true;

            if (!AppGlobals.TextReadWrite)
            {
                if (TextExtensions.In(FName, new string[] { "CODE", "CUST" })
                    && AllData.Code.isNotNull() && AllData.Cust.isNotNull())
                {
                    AllData.CCode = SqlHelper.GetCCode(AllData.Code, AllData.Cust);
                }

                if (TextExtensions.In(FName, new string[] { "CUST" }) && AllData.Cust.isNotNull())
                {
                    SqlHelper.GetCustRc(AllData.Cust, ref custRec, true, true);
                    AllData.CustName = custRec.CName;
                    // Contact fields are copied from the customer only when ContactPerson is still
                    // empty, and Nouba only when Nouba is empty, so values already entered survive
                    // a CUST change.
                    if (AllData.ContactPerson.isNull())
                    {
                        void _subInit()
                        {
                            AllData.ContactPerson = custRec.Cust;
                            AllData.SetStr("CNTCTNAME", custRec.CName);
                            AllData.Busho = custRec.Busho;
                            AllData.Hito = custRec.Hito;
                            AllData.Phone = custRec.Tel;
                            AllData.Mail = custRec.Mail;
                        }
                        _subInit();
                    }
                    if (AllData.Nouba.isNull())
                    {
                        AllData.Nouba = custRec.Cust;
                        AllData.NoubaName = custRec.CName;
                    }
                }

                // Unlike a CUST edit, a CNTCT edit always overwrites the contact fields and also
                // replaces Nouba and NoubaName with the looked-up customer.
                if (TextExtensions.In(FName, new string[] { "CNTCT" }) && AllData.ContactPerson.isNotNull())
                {
                    SqlHelper.GetCustRc(AllData.ContactPerson, ref custRec, true, true);
                    void _subInit()
                    {
                        AllData.ContactPerson = custRec.Cust;
                        AllData.SetStr("CNTCTNAME", custRec.CName);
                        AllData.Busho = custRec.Busho;
                        AllData.Hito = custRec.Hito;
                        AllData.Phone = custRec.Tel;
                        AllData.Mail = custRec.Mail;
                    }
                    _subInit();
                    AllData.Nouba = custRec.Cust;
                    AllData.NoubaName = custRec.CName;
                }
                if (TextExtensions.In(FName, new string[] { "NOUBA" }) && AllData.Nouba.isNotNull())
                {
                    SqlHelper.GetCustRc(AllData.Nouba, ref custRec, true, true);
                    AllData.NoubaName = custRec.CName;
                }

                // Remembers the last FDate so the next row added through On_BtnAdd_Click starts
                // with it.
                if (FName == "FDATE")
                {
                    lastFDate = AllData.FDate;
                }

            }
            return _ret;
        }

        /// <summary>
        /// Runs before a MainDh row is saved. It cancels the save when the service volumes for the
        /// order key would exceed RActTbl's JITU0. It also offers to reprice open reservations for
        /// this SID when HDate has changed.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            if (Dh == MainDh)
            {
                var _rec2 = SqlHelper.GetDcmEx("select JITU0 from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEBStr(MainData.SOrder, MainData.SlipNumber, MainData.Portion));
                if (_rec2.HasValue)
                {
                    // Sums the JITU0 of other service rows (SID other than this one) and adds this
                    // row's OriginalUnitPrice. Example: RActTbl 10, other rows 6, this row 5 gives
                    // 11 > 10, so the save is cancelled.
                    var _sum = SqlHelper.GetDcm("select case when sum(JITU0) is null then 0 else sum(JITU0) end " +
                        " from " + AppStartup.SrvcTbl + " where " + SqlHelper.MakeSOrderEBStr(MainData.SOrder, MainData.SlipNumber, MainData.Portion) +
                        " and SID<>" + MainData.StoreId) + MainData.OriginalUnitPrice;
                    if (_rec2 < _sum)
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(40759) + "\r\n" + AlneNix.MessageTranslator.TransMsg(40616));
                        koushinMode = AppGlobals.TKoushinMode.Cancel;
                    }
                }
                try
                {
                    var _rec = new AlneNix.SparePartTable();
                    var _rec2wst = new AlneNix.ReservationTable();
                    AlneNix.ServiceRecord _org2, _new;

                    // With no original row (a new record), an empty ServiceRecord stands in, so
                    // any HDate on the new row counts as a change.
                    if (Dh.Database.HaveOrgRow)
                    {
                        _org2 = ((AlneNix.ServiceTable)Dh.Database).AllOrg;
                    }
                    else
                    {
                        _org2 = new AlneNix.ServiceRecord();
                    }
                    _new = ((AlneNix.ServiceTable)Dh.Database).All;

                    var _b = _rec2wst.GetSQL("select * from " + AppStartup.RsrvTbl + " where SID = " + MainData.StoreId);
                    // The prompt appears only when HDate changed and the first reservation read
                    // for this SID has HDate set and DDate empty. Yes reprices every reservation
                    // row of the SID, Cancel cancels the save, and No saves without repricing.
                    if (_org2.HDate != _new.HDate && _b && _rec2wst.HDate.isNotNull() && _rec2wst.DDate.isNull())
                    {
                        var _r = UiMessages.InputQuery("", AlneNix.MessageTranslator.TransMsg(43424), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.No, AlneNix.DialogButton.Cancel });

                        if (_r == AlneNix.DialogButton.Yes)
                        {
                            if (_rec2wst.GetSQL("select * from " + AppStartup.RsrvTbl + " where SID = " + MainData.StoreId))
                            {
                                do
                                {
                                    _rec.GetSQL("select * from " + AppStartup.SPrtTbl + " where (CODE=" + SqlHelper.MojiIns(_rec2wst.Code) + " and OYA=" + SqlHelper.MojiIns("ALL")
                                        + " or OYA=" + SqlHelper.MojiIns(_rec2wst.Oya) + ") ");
                                    // Uses the spare part's HPrice when the service HDate is on or
                                    // after the reservation's HDate, and Price otherwise.
                                    // IssuePartsReservation applies the same rule when it inserts
                                    // rows.
                                    if (MainData.HDate.isNotNull() && MainData.HDate.CompareTo(_rec2wst.HDate) >= 0)
                                    {
                                        _rec2wst.Price = _rec.HPrice;
                                    }
                                    else
                                    {
                                        _rec2wst.Price = _rec.Price;
                                    }
                                    _rec2wst.Post(true, false, true);

                                } while (_rec2wst.Next());
                            }
                        }
                        else if (_r == AlneNix.DialogButton.Cancel)
                        {
                            koushinMode = AppGlobals.TKoushinMode.Cancel;
                        }
                    }
                }
                catch
                {
                    //異常終了対策
                }
            }
        }

        public override void Dh_Put_Click(Object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Put_Click(sender, e);
                return;
            }

            On_BtnTouroku_Click(sender, e);
        }

        /// <summary>
        /// After the base handling, unsaved errors on the active data house lead to an offer to
        /// cancel the edit. Otherwise the grid is validated, copied to MainDh and put. The skip
        /// flag is cleared and changes are accepted only when the result is Succeed.
        /// </summary>
        public override void On_BtnTouroku_Click(Object sender, EventArgs e)
        {
            base.On_BtnTouroku_Click(sender, e);

            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30017) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }

            if (!Validate()) { return; }

            SetBtnAndSkipFlg(true);

            GridToDh(MainDh);
            MainDh.On_nvPut_Click(sender, e);
            if (MainDh.result == AppGlobals.KoushinResult.Succeed)
            {
                MainDh.Database.AcceptChanges();

                SetBtnAndSkipFlg(false);
            }
        }

        public override void Dh_Cancel_Click(Object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Cancel_Click(sender, e);
                return;
            }

            On_BtnCancel_Click(sender, e);
        }

        public override void On_BtnCancel_Click(Object sender, EventArgs e)
        {
            ActiveDh.On_nvCancel_Click(sender, e);

            SetBtnAndSkipFlg(false);
        }

        /// <summary>
        /// Requires the original row and stops through Err.Exit without one. Unless TextReadWrite
        /// is set, it asks for confirmation and calls CancelProc if declined. It then deletes the
        /// reservations keyed by the row's SORDER, SEda and Bun.
        /// </summary>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            AlneNix.ServiceRecord _org2;
            _org2 = new AlneNix.ServiceRecord();
            if (Dh.Database.HaveOrgRow)
            {
                _org2 = ((AlneNix.ServiceTable)Dh.Database).AllOrg;
            }
            else
            { 
                AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(40617));
            }

            if (!AppGlobals.TextReadWrite && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(40618)))
            {
                AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(40619));
            }
            SqlHelper.ExeSQL("delete from " + AppStartup.RsrvTbl + " where " + SqlHelper.MakeSOrderEBStr(_org2.SOrder, _org2.SEda, _org2.Bun, ""));
        }

        /// <summary>
        /// Builds a date from CalcYY(baseDate, years), the two month characters at positions 4-5 of
        /// baseDate, and the fixed suffix "011". Example: a 3-year TaiyouCode uses CalcYY(baseDate,
        /// 3) followed by baseDate's month digits and then "011".
        /// </summary>
        private string CalcServiceDate(string baseDate, Int32 years)
        {
            return UiMessages.CalcYY(baseDate, years) + TextExtensions.Substr(baseDate, 4, 2) + "011";
        }

        /// <summary>
        /// Recursive step of reservation issuing. It inserts reservations for the spare parts of
        /// part, then recurses into children. mode 0 (the root) follows both existing reservations
        /// and purchase/parts structure, mode 1 follows only existing reservations, and mode -1
        /// follows only HikiTbl and the parts structure. codePath is the stack of codes from the
        /// root down to part.
        /// </summary>
        private void IssuePartsReservation(AlneNix.DataRowEditor row, Int32 mode, Int32 level, List<String> codePath, String rootCode, String pOrder, Int32 pEda, String baseDate, String opt, Int32 taiyouLimit, AlneNix.TPrtsMemoryRc part, decimal volume, String dueDate, AlneNix.SparePartTable spareParts, AlneNix.ReservationTable reservations, bool firstLevel = false)
        {
            //--定型サービスを発行---------------------------------------------------------
            if (codePath.Count == 0)
            {
                // The root pushes its Code. Later levels push KCode only if it is not already on
                // the stack, and pop it at the end, so the root entry is never removed (the pops
                // need Count > 1).
                codePath.Add(part.Code);
            }

            // _siyou is the usage volume for this part; it is stored as each reservation's
            // KeyVolume and passed down as the volume for children.
            var _siyou = SqlHelper.SiyouVolMemory(volume, part, 0, 1);
            var _ls = taiyouLimit;

            // On the first level, finding existing reservations under this part's KCode clears
            // firstLevel, which lets the mode 0/1 branch below follow those reservations. On a
            // fresh root they are skipped.
            if (firstLevel)
            {
                var _lis = new AlneNix.ReservationTable();
                if (_lis.GetSQL("select r.CODE,r.KVOL,r.REV from " + AppStartup.RsrvTbl + " r where r.SID=" + row.StoreId + " and r.OYACODE=" + SqlHelper.MojiIns(part.KCode) + "\r\n" +
                "and r.NDATE=(select max(rr.NDATE) from " + AppStartup.RsrvTbl + " rr where r.SID=rr.SID and r.OYACODE=rr.OYACODE and r.CODE=rr.CODE)"))
                {
                    firstLevel = false;
                }
            }

            var _oyaKop = codePath[codePath.Count - 1];
            // Reads spare parts for part.KCode, either generic (OYA = "ALL") or specific to it,
            // whose TAIYOU is below taiyouLimit. Each accepted TAIYOU becomes _ls, and children
            // are later filtered against the last value read.
            if (spareParts.GetSQL("select CODE,NEWCODE,OYA,TAIYOU,TEHAILEAD,PRICE,HPRICE,TAXRATE,NOTE from " + AppStartup.SPrtTbl + " where (CODE=" + SqlHelper.MojiIns(part.KCode) + " and OYA=" + SqlHelper.MojiIns("ALL")
                + " or OYA=" + SqlHelper.MojiIns(part.KCode) + ") and TAIYOU<" + taiyouLimit))
            {
                do
                {
                    var _today = CalcServiceDate(baseDate, spareParts.TaiyouCode);
                    _ls = spareParts.TaiyouCode;

                    // 最近挿入した同一品番サービス日を検査
                    var _recentDates = new List<string>();
                    var _wst2 = new AlneNix.ReservationTable();
                    foreach (string _ks in codePath)
                    {
                        // Checks earlier reservations of every code on the path for this order. An
                        // exact match with the computed date ends the whole call after popping
                        // part.KCode; strictly earlier dates are collected in _recentDates.
                        if (_wst2.GetSQL("select NDATE from " + AppStartup.RsrvTbl + " where " + SqlHelper.MakeSOrderEStr(row.SOrder, row.SlipNumber) + " and CODE=" + SqlHelper.MojiIns(_ks) + " order by NDATE desc "))
                        {
                            do
                            {
                                // 今回計算日と厳密一致 → 計算終了
                                if (_wst2.NDate == _today)
                                {
                                    if (codePath.Count > 1 && codePath[codePath.Count - 1] == part.KCode)
                                    {
                                        codePath.RemoveAt(codePath.Count - 1);
                                    }
                                    return;
                                }
                                if (_wst2.NDate.isNotNull() && _wst2.NDate.CompareTo(_today) < 0)
                                {
                                    _recentDates.Add(_wst2.NDate);
                                }
                            }
                            while (_wst2.Next());
                        }
                    }
                    
                    
                    var _kop = _oyaKop;
                    if (!codePath.Contains(part.KCode))
                    {
                        codePath.Add(part.KCode);
                    }

                    // A reservation is inserted only when no row with an empty JDATE already
                    // exists for this SID, spare code and parent. That makes repeated runs add
                    // nothing for reservations that are still open.
                    if (SqlHelper.GetStr("select SORDER from " + AppStartup.RsrvTbl + " where SID=" + row.StoreId + " and CODE=" + SqlHelper.MojiIns(spareParts.Code) + " and OYA=" + SqlHelper.MojiIns((spareParts.Oya == "ALL" || spareParts.Oya.isNull()) ? part.Code : spareParts.Oya) + " and " + SqlHelper.IsNull("JDATE")).isNull())
                    {
                        reservations.Table.Rows.Clear();
                        // CODE and PRICE are passed in the list to CopyDt2Dt, and both are then
                        // set explicitly below from the spare-part row.
                        SqlHelper.CopyDt2Dt(row, reservations, new List<String>() { "CODE", "PRICE" }, false, null, true, true);

                        reservations.Code = spareParts.Code;
                        reservations.StoreId = row.StoreId;
                        reservations.RecordId = CommonLib.GetMaxID(AppStartup.RsrvTbl);
                        if (spareParts.Oya == "ALL" || spareParts.Oya.isNull())  // サービスパーツが共通で  
                        {
                            reservations.Oya = part.Code;
                        }
                        else                // 特別なら
                        {
                            reservations.Oya = spareParts.Oya;
                        }
                        reservations.OyaCode = _kop;
                        reservations.NewCode = spareParts.NewCode;
                        reservations.PDate = AppGlobals.Today19S;  // 今日
                        reservations.Note = spareParts.Note;         // 定型サービスから 

                        // When older reservations exist, the next date counts from the latest of
                        // them instead of baseDate. Example: with a TaiyouCode of 2, the date
                        // comes two years after the latest earlier NDate.
                        if (_recentDates.Count > 0)
                        {
                            _recentDates.Sort();
                            var _last = _recentDates[_recentDates.Count - 1];
                            _today = CalcServiceDate(_last, spareParts.TaiyouCode);
                        }
                        reservations.NDate = _today;
                        // The other dates are derived from NDate. HDate is one month earlier plus
                        // SrvcPrtsTeahaiDate and "1"; YDate is SrvcPrtsMailLeadMonth months
                        // earlier; TDate is TehaiLead months earlier; the last two end in "011".
                        reservations.HDate = UiMessages.CalcYYMM(reservations.NDate, -1) + SystemSettings.SrvcPrtsTeahaiDate + "1";
                        reservations.YDate = UiMessages.CalcYYMM(reservations.NDate, -SystemSettings.SrvcPrtsMailLeadMonth) + "011";
                        reservations.TDate = UiMessages.CalcYYMM(reservations.NDate, -spareParts.TehaiLead) + "011";
                        reservations.Revision = part.Revision;
                        if (row.HDate.isNotNull() && row.HDate.CompareTo(reservations.HDate) >= 0)
                        {
                            reservations.Price = spareParts.HPrice; //  値段
                        }
                        else
                        {
                            reservations.Price = spareParts.Price; //  値段
                        }
                        reservations.TaxRate = spareParts.TaxRate;
                        reservations.KeyVolume = _siyou;
                        reservations.Post(true, false, true);
                    }
                }
                while (spareParts.Next());
            }

            var _o = new AlneNix.TPrtsMemoryRc();

            // Follows the latest reservation of each code under part.KCode and recurses in mode 1.
            // Usage = Waru0(KVOL, volume). A code that is its own parent is expanded only if it is
            // not yet in expandedCodes, which stops endless self-recursion.
            if (mode.In(new int[] { 0, 1 }))
            {
                var _lis = new AlneNix.ReservationTable();
                if (!firstLevel
                    && _lis.GetSQL("select r.CODE,r.KVOL,r.REV,r.OYA from " + AppStartup.RsrvTbl + " r where r.SID=" + row.StoreId + " and r.OYACODE=" + SqlHelper.MojiIns(part.KCode) + "\r\n" +
                    "and r.NDATE=(select max(rr.NDATE) from " + AppStartup.RsrvTbl + " rr where r.SID=rr.SID and r.OYACODE=rr.OYACODE and r.CODE=rr.CODE)"))
                {
                    mode = 1;
                    do
                    {
                        _o.Code = _lis.Oya;
                        _o.KCode = _lis.Code;
                        _o.Revision = _lis.Revision;
                        _o.Usage = UiMessages.Waru0(_lis.KeyVolume, volume);
                        if (_o.Code != _o.KCode || !expandedCodes.Contains(_o.Code))
                        {
                            if (_o.Code == _o.KCode)
                            {
                                expandedCodes.Add(_o.Code);
                            }
                            IssuePartsReservation(row, 1, PartsSearcher.MagoLevel + 1, codePath, rootCode, "", 0, baseDate, opt, _ls, _o, _siyou, "", spareParts, reservations);
                        }
                    }
                    while (_lis.Next());
                }
            }
            if (mode.In(new int[] { -1, 0 }))
            {
                var _lisk = new AlneNix.HikiTable();
                // With a purchase order, each HikiTbl row for it (with its slip revision) is
                // followed in mode -1, passing that row's own IPORDER and IEDA down.
                if (pOrder.isNotNull())
                {
                    if (_lisk.GetSQL("select h.CODE,h.KVOL,s.REV,h.IPORDER,h.IEDA from " + AppStartup.HikiTbl + " h left join " + AppStartup.SlipTbl + " s on s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.KBAN=0 where " + SqlHelper.MakePOrderEStr(pOrder, pEda, "h")))
                    {
                        do
                        {
                            _o.Code = part.KCode;
                            _o.KCode = _lisk.Code;
                            _o.Revision = _lisk.Revision;
                            _o.Usage = UiMessages.Waru0(_lisk.KeyVolume, volume);
                            IssuePartsReservation(row, -1, PartsSearcher.MagoLevel + 1, codePath, rootCode, _lisk.iPOrder, _lisk.iEda, baseDate, opt, _ls, _o, _siyou, "", spareParts, reservations);
                        }
                        while (_lisk.Next());
                    }
                }
                var _pt = new AlneNix.TItemMemoryRc();
                var _st = new AlneNix.TSectRc();
                decimal _qu, _fu;
                String _du;

                // Walks child parts through SearchPrtsLK/NextPrtsLK. Only children valid at
                // dueDate whose item DoSeiban is in f0_SeibanSet are followed, and each child's
                // due date is moved by its lead times and by CalcKouki using the section calendar.
                if (partsSearcher.SearchPrtsLK(level, part.KCode, "", opt, out _o, out _qu, out _fu, out _du, 1, 1, true))
                {
                    String _uk;
                    do
                    {
                        if (SqlHelper.OyakYuukMemory(dueDate, _o))
                        {
                            SqlHelper.GetItemRc(_o.KCode, "", ref _pt);

                            if (_pt.DoSeiban.In(AppGlobals.f0_SeibanSet))
                            {
                                SqlHelper.GetSectRc(_pt.Bumo, ref _st);
                                var _yy = UiMessages.OiageDate(dueDate, _pt.Lead + _pt.Lead2, _st.CaleN);
                                _yy = UiMessages.OiageDate(_yy, UiMessages.CalcKouki(_pt.ExpiryPeriod, _pt.ExpiryPeriod2, _pt.TaniKouki, SqlHelper.SiyouVolMemory(_siyou, _o, _pt.Furyou, 1)), _st.CaleN);
                                IssuePartsReservation(row, -1, PartsSearcher.MagoLevel + 1, codePath, rootCode, "", 0, baseDate, opt, _ls, _o, _siyou, _yy, spareParts, reservations);
                            }
                        }
                    }
                    while (partsSearcher.NextPrtsLK(level, out _o, out _qu, out _fu, out _uk, 1, 1));
                }
            }
            // Pops this part's code once its branch is done, so sibling branches see only their
            // own ancestors in codePath.
            if (codePath.Count > 1 && codePath[codePath.Count - 1] == part.KCode)
            {
                codePath.RemoveAt(codePath.Count - 1);
            }
        }

        /// <summary>
        /// Starts the reservation walk for one service row. It uses the PORDER/PEDA linked through
        /// matching SEIBAN/BEDA in the purchase and sales link tables, if one is found, and builds
        /// a root part with Code = KCode = row.Code and Usage 1. Base date is today, taiyouLimit
        /// 9999, volume is OriginalUnitPrice and due date is FDate.
        /// </summary>
        private void IssueReservations(AlneNix.DataRowEditor row, AlneNix.SparePartTable spareParts, AlneNix.ReservationTable reservations)
        {
            SqlHelper.GetDoSeiban(row.Code);
            String _poorder = "";
            Int32 _peda = 0;
            var _rec = new AlneNix.PurchaseLinkLedger();
            if (_rec.GetSQL("select PORDER,PEDA from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where " + SqlHelper.MakeSOrderEStr(row.SOrder, row.SlipNumber) + " and s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA"))
            {
                _poorder = _rec.POrder;
                _peda = _rec.ProcessBranch;
            }
            AlneNix.TPrtsMemoryRc _tDh;
            _tDh = new AlneNix.TPrtsMemoryRc();
            _tDh.Code = row.Code;
            _tDh.KCode = row.Code;
            _tDh.Usage = 1;
            IssuePartsReservation(row, 0, 0, new List<String>(), row.Code, _poorder, _peda, AppGlobals.Today19S, row.Opt, 9999, _tDh, row.OriginalUnitPrice, row.FDate, spareParts, reservations, true);
        }

        /// <summary>
        /// Issues reservations for the selected main rows inside one transaction. A single row gets
        /// an extra confirmation if reservations with a PDATE in the current month already exist
        /// for its SID. Rows with an ODate before today are skipped.
        /// </summary>
        private void BtnRsrv_Click(Object sender, EventArgs e)
        {
            // 定型サービス発行ボタン
            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698));// 選択したデータがありません
                return;
            }

            // The SelectedList(9, true) index list drives both the confirmation text and the loop;
            // the count is shown in the multi-row message.
            var _crnts = MainDh.SelectedList(9, true);

            string _msg;
            if (_crnts.Count > 1)
            {
                _msg = AlneNix.MessageTranslator.TransMsg(40380) + "\r\n" + AlneNix.MessageTranslator.TransMsg(40620) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30633) + _crnts.Count;
            }
            else
            {
                if (SqlHelper.GetInt("select count(SID) from " + AppStartup.RsrvTbl + " where SID=" + MainData.StoreId + " and " + SqlHelper.SQL.Substr("PDATE", 1, 6) + "=" + SqlHelper.MojiIns(AppGlobals.Today19S.Substr(0, 6))) > 0)
                {
                    if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(40621) + "\r\n" + AlneNix.MessageTranslator.TransMsg(40383)))// 既に発行しています \r\n 再度処理をしますか
                    {
                        return;
                    }

                }
                _msg = AlneNix.MessageTranslator.TransMsg(40946) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber);// 発行を開始しますか
            }

            if (!UiMessages.MsgDlg(_msg))
            {
                return;
            }

            // Both table objects are shared by every IssueReservations call in the loop;
            // IssuePartsReservation clears the reservation rows before each insert.
            var _rec = new AlneNix.ReservationTable();
            var _lis = new AlneNix.SparePartTable();

            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(40622));//定型サービス発行

                if (_crnts.Count > 0)
                {
                    foreach (Int32 _crnt in _crnts)
                    {
                        MainData.CurrentIndex = _crnt;
                        if (MainData.ODate.isNull() || MainData.ODate.CompareTo(AppGlobals.Today19S) >= 0)
                        {
                            IssueReservations(MainData, _lis, _rec);
                        }
                    }
                }

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(40622));
                UiMessages.MsgEnd();
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(40622), ex);
            }
        }

        /// <summary>
        /// BtnHaiki checks on click, so its Checked state has already flipped when this runs.
        /// Redisplay then rebuilds the query, and PrepareSQL reads that state.
        /// </summary>
        private void BtnHaiki_Click(Object sender, EventArgs e)
        {
            //期限切れ含めて表示にチェック
            Redisplay(0);
        }

        /// <summary>
        /// Shared by CBoxMonth and CBoxRecentMonth. Any selection change reloads through
        /// Redisplay(0), and PrepareSQL reads the new selection.
        /// </summary>
        private void Filter_SelectedIndexChanged(Object sender, EventArgs e)
        {
            Redisplay(0);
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
        /// Designer layout. It puts BtnRsrv, BtnHaiki and CBoxMonth on tBar1 in the header, and
        /// builds PnlSrvc hidden with EditCntct bound to "CUST", EditNouba to "NOUBA" and an
        /// unbound EditVol. The button click handlers are attached here rather than in Each_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceOrderForm));
            this.tBar1 = new StatefulToolStrip();
            this.BtnRsrv = new MacroButton();
            this.BtnHaiki = new MacroButton();
            this.CBoxMonth = new System.Windows.Forms.ToolStripComboBox();
            this.PnlSrvc = new TransactionPanel();
            this.EditVol = new EditDbControl();
            this.label6 = new System.Windows.Forms.Label();
            this.LblNoubaName = new System.Windows.Forms.Label();
            this.LblCntctName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.EditNouba = new EditDbControl();
            this.EditCntct = new EditDbControl();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.tBar1.SuspendLayout();
            this.PnlSrvc.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.tBar1);
            this.PnlHeader.Controls.SetChildIndex(this.tBar1, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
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
            // tBar1
            // 
            this.tBar1._AllUpOnClosing = false;
            this.tBar1.Dock = System.Windows.Forms.DockStyle.None;
            this.tBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnRsrv,
            this.BtnHaiki,
            this.CBoxMonth});
            this.tBar1.Location = new System.Drawing.Point(836, 2);
            this.tBar1.Name = "tBar1";
            this.tBar1.Size = new System.Drawing.Size(229, 25);
            this.tBar1.TabIndex = 26;
            this.tBar1.Text = "tBar1";
            // 
            // BtnRsrv
            // 
            this.BtnRsrv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnRsrv.ForeColor = System.Drawing.Color.Maroon;
            this.BtnRsrv.Image = ((System.Drawing.Image)(resources.GetObject("BtnRsrv.Image")));
            this.BtnRsrv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnRsrv.Name = "BtnRsrv";
            this.BtnRsrv.Size = new System.Drawing.Size(57, 22);
            this.BtnRsrv.Text = AlneNix.MessageTranslator.TransMsg(40664);
            this.BtnRsrv.ToolTipText = AlneNix.MessageTranslator.TransMsg(40665);
            this.BtnRsrv.Click += new System.EventHandler(this.BtnRsrv_Click);
            // 
            // BtnHaiki
            // 
            this.BtnHaiki.CheckOnClick = true;
            this.BtnHaiki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHaiki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnHaiki.Image = ((System.Drawing.Image)(resources.GetObject("BtnHaiki.Image")));
            this.BtnHaiki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHaiki.Name = "BtnHaiki";
            this.BtnHaiki.Size = new System.Drawing.Size(70, 22);
            this.BtnHaiki.Text = AlneNix.MessageTranslator.TransMsg(40744);
            this.BtnHaiki.ToolTipText = AlneNix.MessageTranslator.TransMsg(43321);
            this.BtnHaiki.Click += new System.EventHandler(this.BtnHaiki_Click);
            // 
            // CBoxMonth
            // 
            this.CBoxMonth.Name = "CBoxMonth";
            this.CBoxMonth.Size = new System.Drawing.Size(90, 25);
            this.CBoxMonth.ToolTipText = AlneNix.MessageTranslator.TransMsg(40359);
            // 
            // PnlSrvc
            // 
            this.PnlSrvc._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.PnlSrvc._BtnDoText = AlneNix.MessageTranslator.TransMsg(27);
            this.PnlSrvc._CanClose = true;
            this.PnlSrvc._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.PnlSrvc._HeaderText = AlneNix.MessageTranslator.TransMsg(40401);
            this.PnlSrvc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlSrvc.Controls.Add(this.EditVol);
            this.PnlSrvc.Controls.Add(this.label6);
            this.PnlSrvc.Controls.Add(this.LblNoubaName);
            this.PnlSrvc.Controls.Add(this.LblCntctName);
            this.PnlSrvc.Controls.Add(this.label2);
            this.PnlSrvc.Controls.Add(this.EditNouba);
            this.PnlSrvc.Controls.Add(this.EditCntct);
            this.PnlSrvc.Location = new System.Drawing.Point(411, 135);
            this.PnlSrvc.MinimumSize = new System.Drawing.Size(100, 28);
            this.PnlSrvc.Name = "PnlSrvc";
            this.PnlSrvc.Size = new System.Drawing.Size(364, 241);
            this.PnlSrvc.TabIndex = 46;
            this.PnlSrvc.Visible = false;
            // 
            // EditVol
            // 
            this.EditVol._BackColor = System.Drawing.Color.White;
            this.EditVol._BxLeft = 123;
            this.EditVol._Caption = AlneNix.MessageTranslator.TransMsg(1176);
            this.EditVol._DataField = "";
            this.EditVol._DspOrder = 0;
            this.EditVol._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditVol._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditVol._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditVol._MaxLen = 0;
            this.EditVol._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditVol._OrgBxWidth = 0;
            this.EditVol._OrgReadOnly = false;
            this.EditVol._PullDownList = "";
            this.EditVol._ReadOnly = false;
            this.EditVol._RowCount = 0;
            this.EditVol._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditVol._StrVal = "";
            this.EditVol._UseSearchBtn = true;
            this.EditVol.BackColor = System.Drawing.SystemColors.Control;
            this.EditVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditVol.Location = new System.Drawing.Point(34, 174);
            this.EditVol.Name = "EditVol";
            this.EditVol.Size = new System.Drawing.Size(290, 20);
            this.EditVol.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(257, 36);
            this.label6.TabIndex = 7;
            this.label6.Text = AlneNix.MessageTranslator.TransMsg(40629);
            // 
            // LblNoubaName
            // 
            this.LblNoubaName.AutoSize = true;
            this.LblNoubaName.Location = new System.Drawing.Point(43, 155);
            this.LblNoubaName.Name = "LblNoubaName";
            this.LblNoubaName.Size = new System.Drawing.Size(81, 12);
            this.LblNoubaName.TabIndex = 6;
            this.LblNoubaName.Text = "LblNoubaName";
            // 
            // LblCntctName
            // 
            this.LblCntctName.AutoSize = true;
            this.LblCntctName.Location = new System.Drawing.Point(43, 115);
            this.LblCntctName.Name = "LblCntctName";
            this.LblCntctName.Size = new System.Drawing.Size(77, 12);
            this.LblCntctName.TabIndex = 5;
            this.LblCntctName.Text = "LblCntctName";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(34, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(246, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = AlneNix.MessageTranslator.TransMsg(40630);
            // 
            // EditNouba
            // 
            this.EditNouba._BackColor = System.Drawing.Color.White;
            this.EditNouba._BxLeft = 123;
            this.EditNouba._Caption = AlneNix.MessageTranslator.TransMsg(40631);
            this.EditNouba._DataField = "NOUBA";
            this.EditNouba._DspOrder = 0;
            this.EditNouba._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditNouba._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNouba._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNouba._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditNouba._MaxLen = 0;
            this.EditNouba._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditNouba._OrgBxWidth = 0;
            this.EditNouba._OrgReadOnly = false;
            this.EditNouba._PullDownList = "";
            this.EditNouba._ReadOnly = false;
            this.EditNouba._RowCount = 0;
            this.EditNouba._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditNouba._StrVal = "";
            this.EditNouba._UseSearchBtn = true;
            this.EditNouba.BackColor = System.Drawing.SystemColors.Control;
            this.EditNouba.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNouba.Location = new System.Drawing.Point(34, 134);
            this.EditNouba.Name = "EditNouba";
            this.EditNouba.Size = new System.Drawing.Size(290, 20);
            this.EditNouba.TabIndex = 2;
            // 
            // EditCntct
            // 
            this.EditCntct._BackColor = System.Drawing.Color.White;
            this.EditCntct._BxLeft = 123;
            this.EditCntct._Caption = AlneNix.MessageTranslator.TransMsg(40632);
            this.EditCntct._DataField = "CUST";
            this.EditCntct._DspOrder = 0;
            this.EditCntct._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditCntct._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditCntct._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditCntct._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCntct._MaxLen = 0;
            this.EditCntct._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCntct._OrgBxWidth = 0;
            this.EditCntct._OrgReadOnly = false;
            this.EditCntct._PullDownList = "";
            this.EditCntct._ReadOnly = false;
            this.EditCntct._RowCount = 0;
            this.EditCntct._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditCntct._StrVal = "";
            this.EditCntct._UseSearchBtn = true;
            this.EditCntct.BackColor = System.Drawing.SystemColors.Control;
            this.EditCntct.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditCntct.Location = new System.Drawing.Point(34, 94);
            this.EditCntct.Name = "EditCntct";
            this.EditCntct.Size = new System.Drawing.Size(290, 20);
            this.EditCntct.TabIndex = 1;
            // 
            // ServiceOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Controls.Add(this.PnlSrvc);
            this.Name = "VSrvc";
            this.Text = "VSrvc";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.PnlSrvc, 0);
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
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.tBar1.ResumeLayout(false);
            this.tBar1.PerformLayout();
            this.PnlSrvc.ResumeLayout(false);
            this.PnlSrvc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}

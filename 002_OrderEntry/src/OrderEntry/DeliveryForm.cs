/*
 * Lists delivery header rows in MainDh (backed by DispatchDataAccess) and manages the load rows in
 * AppStartup.LoadTbl that point at them through VORDER. MakeFilter and the toolbar toggles decide
 * which headers are fetched, and On_CalcFields fills each listed row's loadage and percentage
 * columns by summing its load rows through GetLoadage. Toolbar actions do several jobs: create
 * headers from vehicle records, post loads into result records and undo that posting, write CSV
 * files for printing, and trim or grow load quantities against stock totals kept in stockByKey.
 * Dragging a load row from LoadForm onto a header row moves it to that VORDER and updates the
 * NOUBA/ROUTE slots of both headers. Database work runs between SqlHelper.BeginTrans and EndTrans,
 * with RBTransErr rolling back when an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    /// <summary>配車</summary>
    public class DeliveryForm : DataEntryForm
    {
        /// <summary>自分を得る</summary>
        public static DeliveryForm Instance;

        public static Type ThisType4 = typeof(DeliveryForm);

        /// <summary>
        /// Created in the constructor and also assigned to the base Lib property, so both names
        /// refer to the same PlainFormLib instance.
        /// </summary>
        public PlainFormLib FrmLib;

        /// <summary>
        /// Copy of the current header's record: cleared in Each_Load and MakeNewBin, refreshed from
        /// MainData by SetMentRc after a put, and loaded from the original row in
        /// EachCheckDeleteRecord before its FDate and VOrder are checked.
        /// </summary>
        THaisRc haisRecord;
        /// <summary>
        /// Passed to MakeNewBin by On_BtnAdd_Click; MakeNewBin copies vehicle, carrier, capacity
        /// and payload from it only when its Vehicle is not null.
        /// </summary>
        VehicleRecord vehicleRecord;
        /// <summary>未出発で積込のある配送だけを抽出する</summary>
        bool listUndeparted;
        /// <summary>
        /// Row filter for On_CalcFields: while empty, every row in the given range is recalculated;
        /// once set, only rows whose VORDER equals it are recalculated.
        /// </summary>
        public string RefreshVOrder = "";

        /// <summary>品番・保管場所ごとの在庫数</summary>
        Dictionary<string, decimal> stockByKey = new Dictionary<string, decimal>();

        private IContainer components;
        private StatefulToolStrip BarHyouji;
        private MacroButton BtnRece;
        private MacroButton BtnLoad;
        /// <summary>
        /// BtnCanLoad and BtnNotLeave are CheckOnClick toggles whose Checked state MakeFilter
        /// reads; both are wired to BtnCanLoad_Click in InitializeComponent.
        /// </summary>
        private MacroButton BtnCanLoad;
        private MacroButton BtnJyouyou;
        private MacroButton BtnShuppatu;
        private ToolStripSeparator toolStripSeparator2;
        private MacroButton BtnDenp;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private MacroButton BtnZaik;
        private MacroButton BtnNotLeave;
        private MacroButton BtnSptCancel;

        /// <summary>
        /// 初期化
        /// </summary>
        public DeliveryForm()
        {
            // These base-form switches are set before InitializeComponent runs; of the eight, only
            // UseMainMei and UseSubMei are turned on.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();

            FrmLib = new PlainFormLib();
            Lib = FrmLib;
        }
        /// <summary>
        /// Starts as a stand-alone instance; Each_Load disposes it and points the field at the
        /// panel's VORDER editor once that editor is found.
        /// </summary>
        EditDbControl vorderEdit = new EditDbControl();
        /// <summary>
        /// 各データを消去する
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // In the designer nothing is cleared and no handlers are attached, so the form can be
            // opened there without data.
            if (DesignMode)
                return;

            haisRecord.Clear();
            // The foreach casts every child of Panel1 to EditDbControl, so a child of any other
            // type would throw InvalidCastException here.
            foreach (EditDbControl c in PnlBaseMain.Panel1.Controls)
            {
                if (c._DataField == "VORDER")
                {
                    // Whatever vorderEdit held before is disposed first, then the field takes the
                    // matching control and gets its search button reconfigured.
                    vorderEdit.Dispose();
                    vorderEdit = c;
                    vorderEdit._UseSearchBtn = true;
                    // The editor's own search handler is detached and BtnAtAdd_Click attached, so
                    // the button next to VORDER starts a new header through BtnAdd00 instead of
                    // searching.
                    vorderEdit.EditDbBtn0.Click -= new System.EventHandler(vorderEdit.On_btn0_Click);
                    vorderEdit.EditDbBtn0.Click += new System.EventHandler(BtnAtAdd_Click);
                    vorderEdit.EditDbBtn0.Image = global::BRABERIO.Properties.Resources.NewOrder;
                    vorderEdit._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
                    SetHint(vorderEdit.EditDbBtn0, MessageTranslator.TransMsg(38277));
                }
            }

            BarMultiSelect.BtnV.ToolTipText = MessageTranslator.TransMsg(38457);
            // Drag handlers on the main grid; both return at once unless LoadForm.Current is shown
            // and the form is not read-only.
            MainDh.Grid.DragOver += new DragEventHandler(Grid_DragOver);
            MainDh.Grid.DragDrop += new DragEventHandler(Grid_DragDrop);
        }

        /// <summary>
        /// "NOUBA0=nb or NOUBA1=nb or NOUBA2=nb ・・・"を文字列で返す
        /// </summary>
        public string MakeNoubaStr(string nb)
        {
            // Each pass appends " or NOUBAi=value", so RemoveStart(4) strips the leading " or " of
            // the first term; with MaxNouba 3 the result is (NOUBA0=v or NOUBA1=v or NOUBA2=v),
            // where v is SqlHelper.QuoteValue(nb).
            string s = "";
            for (int i = 0; i < SystemSettings.MaxNouba; i++)
                s += " or NOUBA" + i.ToString() + "=" + SqlHelper.QuoteValue(nb);
            s = s.RemoveStart(4);

            return "(" + s + ")";
        }

        /// <summary>
        /// h(配送ヘッダ)の抽出条件文字列の作成
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            // Only the main data house gets the extra header conditions; every other data house
            // receives the base filter unchanged.
            if (Dh == MainDh)
            {
                string sWhere = "";
                // listUndeparted takes precedence over both toolbar toggles; it is true only for
                // the single Redisplay in On_BtnDenp_Click.
                if (listUndeparted)
                {
                    sWhere = SqlHelper.IsNull("h.FDATE") +                      // 出発日が空白
                             " and exists(select d.VORDER" +                    // 積込がある
                             " from " + AppStartup.LoadTbl + " d" +
                             " where d.VORDER=h.VORDER )";
                }
                else
                {
                    // Keeps headers that still have room: summed PVOL*VOLUME must be below
                    // CAPACITY and summed PVOL*WEIGHT below PAYLOAD, with null sums counted as 0,
                    // plus HDATE not after today and FDATE null. Example: capacity 10 and two
                    // loads of PVOL 2 and VOLUME 2 give 8, so the header stays listed; a header
                    // with no loads passes when capacity and payload are above 0.
                    if (BtnCanLoad.Checked)
                    {
                        sWhere = " h.CAPACITY>(select " +                       // 車輌の容積・重量が積込の合計より大きい（まだ積めそう）
                                 SqlHelper.SQL.Case("", "when sum(d.PVOL*d.VOLUME) is null then 0", "sum(d.PVOL*d.VOLUME)") +
                                 " from " + AppStartup.LoadTbl + " d where d.VORDER=h.VORDER) \r\nand \r\n" +
                                 "h.PAYLOAD>(select " +
                                 SqlHelper.SQL.Case("", " when sum(d.PVOL*d.WEIGHT) is null then 0", "sum(d.PVOL*d.WEIGHT)") +
                                 " from " + AppStartup.LoadTbl + " d where d.VORDER=h.VORDER)" +
                                 " and h.HDATE<=" + SqlHelper.QuoteValue(AppGlobals.Today19S) + " and " + SqlHelper.SQL.IsNull("h.FDATE");
                        // The shipping-date order is set only while BtnCanLoad is checked.
                        MainDh.OrderByWorkStr = " order by HDATE"; // 出荷日順に
                    }

                    // The FDATE-null condition is joined through BetweenAnd with whatever the
                    // BtnCanLoad branch produced, which may still be empty.
                    if (BtnNotLeave.Checked)
                    {
                        sWhere = SqlHelper.BetweenAnd(sWhere, " " + SqlHelper.IsNull("h.FDATE") + " "); // 出発していないもの
                    }
                }
                // The toolbar conditions are joined with the base filter, so the user's own search
                // conditions still apply.
                return SqlHelper.BetweenAnd(sWhere, base.MakeFilter(Dh));
            }
            return base.MakeFilter(Dh);
        }

        /// <summary>
        /// 積込可能・未出発ボタンが押されたとき
        /// </summary>
        void BtnCanLoad_Click(object sender, EventArgs e)
        {
            // Turning either toggle on unchecks the active data house's All button; Redisplay(0)
            // then refetches with the new MakeFilter result.
            if (BtnCanLoad.Checked || BtnNotLeave.Checked)
                ActiveDh.BtnAll.Checked = false;
            Redisplay(0);                                                       //取得できるデータが変わるため、再表示
        }

        /// <summary>
        /// 全件ボタンが押されたとき
        /// </summary>
        public override void On_BtnAll_Click(object sender, EventArgs e)
        {
            // The reverse rule: checking All clears both toggles before the base handler runs, so
            // MakeFilter adds no toolbar conditions.
            if (ActiveDh.BtnAll.Checked)
            {
                BtnCanLoad.Checked = false;
                BtnNotLeave.Checked = false;
            }
            base.On_BtnAll_Click(sender, e);
        }

        /// <summary>
        /// Sums the load rows of one VORDER: the pack count is PVOL, plus one when BARA is above 0,
        /// times VOLUME for CL and times WEIGHT for WL. Example: PVOL 3, BARA 5, VOLUME 2 gives
        /// (3+1)*2 = 8. When no load row matches, both outputs are 0. Used by On_CalcFields and
        /// On_BtnZaik_Click.
        /// </summary>
        public static void GetLoadage(string VOrder, out decimal CLoadage, out decimal WLoadage)
        {
            DataRowEditor rec = new DataRowEditor();
            if (rec.GetSQL("select d.VORDER,sum((case when d.BARA>0 then d.PVOL+1 else d.PVOL end)*d.VOLUME) as CL,sum((case when d.BARA>0 then d.PVOL+1 else d.PVOL end)*d.WEIGHT) as WL\r\n" +
                "from " + AppStartup.LoadTbl + " d \r\n" +
                "where d.VORDER=" + SqlBuilder.MojiIns_static(VOrder) + " group by d.VORDER"))
            {
                CLoadage = rec.GetDcm("CL");
                WLoadage = rec.GetDcm("WL");
            }
            else
            {
                CLoadage = 0;
                WLoadage = 0;
            }
        }

        /// <summary>
        /// 一覧表（MainDh）の計算データの集計を行うメソッド
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            // VRow runs over view rows from StartRow up to but not including LastRow;
            // GetDtRowIndex maps each to its row in Db.Table.
            for (int VRow = StartRow; VRow < LastRow; VRow++)
            {
                int DtRow = g.GetDtRowIndex(VRow);
                // The row state is captured before any computed cell is written, so the check at
                // the end of the loop can undo the Modified state those writes cause.
                DataRowState RowState0 = Db.Table.Rows[DtRow].RowState;

                string VOrder = g["VORDER", VRow].Value.ToString();
                if (RefreshVOrder.isNull() || VOrder == RefreshVOrder)
                {
                    // An empty carrier (as judged by isNullBumo) is highlighted with NeedColor;
                    // the colour is not reset here when a carrier is present.
                    if (g["CARRIER", VRow].Value.ToString().isNullBumo())
                        g["CARRIER", VRow].Style.BackColor = AppGlobals.NeedColor;
                    decimal CLoadage, WLoadage;
                    // Loadage is read from the database for each row, so one query runs per
                    // recalculated row.
                    GetLoadage(VOrder, out CLoadage, out WLoadage);
                    g["CLOADAGE", VRow].Value = CLoadage;
                    g["WLOADAGE", VRow].Value = WLoadage;
                    // CPCNT is CLOADAGE divided by CAPACITY through Waru, times 100, passed to f45
                    // with 0, 0; WPCNT does the same with WLOADAGE and PAYLOAD. Example: loadage 8
                    // and capacity 10 give 80. Values above 100 turn the cell red, anything else
                    // takes NoFixReadOnlyColor.
                    g["CPCNT", VRow].Value = UiMessages.f45(UiMessages.Waru(UiMessages.ConvD(g["CLOADAGE", VRow].Value), UiMessages.ConvD(g["CAPACITY", VRow].Value)) * 100, 0, 0);
                    g["WPCNT", VRow].Value = UiMessages.f45(UiMessages.Waru(UiMessages.ConvD(g["WLOADAGE", VRow].Value), UiMessages.ConvD(g["PAYLOAD", VRow].Value)) * 100, 0, 0);
                    if (UiMessages.ConvD(g["CPCNT", VRow].Value) > 100) g["CPCNT", VRow].Style.BackColor = Color.Red;
                    else g["CPCNT", VRow].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
                    if (UiMessages.ConvD(g["WPCNT", VRow].Value) > 100) g["WPCNT", VRow].Style.BackColor = Color.Red;
                    else g["WPCNT", VRow].Style.BackColor = AppGlobals.NoFixReadOnlyColor;

                    // For every empty NOUBA slot, the matching ROUTE cell gets the grid's
                    // background colour as its text colour, so its value does not show.
                    for (int i = 0; i < SystemSettings.MaxNouba; i++)
                    {
                        if (g["NOUBA" + i.ToString(), VRow].Value.ToString().isNull())
                            g["ROUTE" + i.ToString(), VRow].Style.ForeColor = g.DefaultCellStyle.BackColor;
                    }
                }
                // If the row was Unchanged before the computed cells were written and is Modified
                // now, AcceptChanges returns it to Unchanged so the calculated values are not
                // treated as user edits; rows that were already Added or Modified keep their
                // state.
                if (RowState0.In(DataRowState.Unchanged) && Db.Table.Rows[DtRow].RowState.In(DataRowState.Modified))
                    Db.Table.Rows[DtRow].AcceptChanges();
            }
        }

        /// <summary>
        /// Handler that Each_Load attaches to the VORDER editor's button; it clicks BtnAdd00
        /// through ClickInvoker.
        /// </summary>
        void BtnAtAdd_Click(object sender, EventArgs e)
        {
            ClickInvoker.Click(BtnAdd00, true);
        }

        /// <summary>
        /// Copies the current MainData record (All) into the caller's variable; called with
        /// haisRecord after a successful put.
        /// </summary>
        public void SetMentRc(ref THaisRc SlipRc)
        {
            SlipRc = ((DispatchDataAccess)MainData).All;
        }
        /// <summary>
        /// 新規データを作る
        /// </summary>
        public void MakeNewBin(DispatchDataAccess HaisData, VehicleRecord VhclRc)
        {
            // The new row is added on MainDh first, so the HaisData fields set below land on it;
            // the checker and haisRecord are cleared afterwards.
            MainDh.On_nvAdd_Click(BtnAdd00, null);
            MasterChecker.Clear();
            haisRecord.Clear();

            // With no usable order length, the message shows the configured header and length, and
            // CancelEdit drops the row just added, so no header is created.
            if (SystemSettings.LengthOrder <= 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38352) + "\r\n" + SystemSettings.HeadOrderHaiso + ":" + UiMessages.Kakko(SystemSettings.LengthOrder));
                HaisData.CancelEdit(false);
                return;
            }
            HaisData.VOrder = UiMessages.GetSetLastOrder(22, SystemSettings.MultiSetHaisoOrder);
            // HDate is today offset by -HaisoStartDays through OiageDate.
            HaisData.HDate = UiMessages.OiageDate(AppGlobals.Today19S, -SystemSettings.HaisoStartDays);

            // Vehicle data is copied only when the record names a vehicle; a carrier of "ALL" is
            // not copied, which leaves Carrier empty so EachValidatingChk can fill it from the
            // vehicle table.
            if (VhclRc.Vehicle.isNotNull())
            {
                HaisData.Vehicle = VhclRc.Vehicle;
                if (VhclRc.Carrier != "ALL")
                    HaisData.Carrier = VhclRc.Carrier;
                HaisData.Capacity = VhclRc.Capacity;
                HaisData.Payload = VhclRc.Payload;
            }
        }
        /// <summary>
        /// Dhの新規ボタンを押したとき
        /// </summary>
        public override void Dh_Add_Click(object sender, EventArgs e)
        {
            // Add on any other data house keeps the base behaviour; on MainDh it goes through the
            // confirmation in On_BtnAdd_Click.
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Add_Click(sender, e);
                return;
            }
            On_BtnAdd_Click(sender, e);
        }
        public override void On_BtnAdd_Click(object sender, EventArgs e)
        {
            // Runs only after confirmation: brings TabMain forward when another data house is
            // active, creates the header with MakeNewBin, shows the detail and focuses Vehicle.
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(38278)))
            {
                if (ActiveDh != MainDh)                                                 // MainDh以外は新規入力前にMainDhを前面に持ってくる
                    TabCntMain.SelectedTab = TabMain;
                MakeNewBin((DispatchDataAccess)MainData, vehicleRecord);
                MainDh.MeisaiHyouji();
                MainDh.MeisaiFocus("Vehicle");
                // Reads a field name from ContTbl for this form's upper-cased name (the form is
                // named "Haiso" in InitializeComponent) under key EDITFOCUS, and focuses that
                // field after Vehicle.
                string sFocus = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.QuoteValue(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.QuoteValue("EDITFOCUS"));
                MainDh.MeisaiFocus(sFocus);
            }
        }
        public override void Dh_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel on other data houses keeps the base behaviour; on MainDh it runs
            // On_BtnCancel_Click.
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Cancel_Click(sender, e);
                return;
            }
            On_BtnCancel_Click(sender, e);
        }
        public override void On_BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancels the active data house's edit, clears the flag set before saving, and clears
            // the master checker.
            ActiveDh.On_nvCancel_Click(sender, e);

            SetBtnAndSkipFlg(false);
            MasterChecker.Clear();
        }
        public override void Dh_Put_Click(object sender, EventArgs e)
        {
            // After a put on any other data house, haisRecord is refreshed from MainData, since a
            // change there can affect the current header record.
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Put_Click(sender, e);
                SetMentRc(ref haisRecord);
                return;
            }
            On_BtnTouroku_Click(sender, e);
        }
        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            // A pending database error blocks saving: the error text is shown, a positive answer
            // cancels the edit, and the method returns in either case.
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) +
                                ActiveDh.Database.Err_Naiyou))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }

            if (!Validate()) return;

            // The flag is set before the grid is copied into the data house and the put runs; it
            // is reset to false only when the put reports Succeed.
            SetBtnAndSkipFlg(true);
            GridToDh(MainDh);

            MainDh.On_nvPut_Click(sender, e);
            if (MainDh.result == AppGlobals.KoushinResult.Succeed)
            {
                // On success the data house accepts its changes and haisRecord is refreshed before
                // the detail panel closes.
                MainDh.Database.AcceptChanges();
                SetBtnAndSkipFlg(false);

                SetMentRc(ref haisRecord);
            }
            // The detail panel is closed whether or not the put succeeded.
            CloseDPnl();
        }
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            // Only the VEHICLE field is checked here; every other field yields true, and null is
            // never returned.
            bool res = true;

            if (FName == "VEHICLE")
            {
                VehicleDataAccess DvBc = new VehicleDataAccess();
                // When the vehicle exists, Carrier and VName are filled only if Carrier is empty,
                // while Capacity and Payload are always overwritten with the vehicle's values; an
                // unknown vehicle shows a message and fails validation.
                if (DvBc.GetSQL("select * from " + AppStartup.VhclTbl + " where VEHICLE=" + AppStartup.LedgerDb.QuoteValue(AllData.Vehicle)))
                {
                    if (AllData.Carrier.isNullBumo())
                    {
                        AllData.Carrier = DvBc.Carrier;
                        AllData.VName = DvBc.VName;
                    }
                    AllData.Capacity = DvBc.Capacity;
                    AllData.Payload = DvBc.Payload;
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(39455));
                    res = false;
                }
            }
            return res;
        }

        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // Deletion needs the original row; without one Err.Exit is called with a message.
            if (Dh.Database.HaveOrgRow)
                haisRecord = ((DispatchDataAccess)Dh.Database).AllOrg;
            else AppStartup.Err.Exit(MessageTranslator.TransMsg(35979));

            // A set FDate pools an error rather than leaving the method, so the load rows for the
            // VORDER are still deleted before SharedState.ErrF.Return() runs.
            if (haisRecord.FDate.isNotNull())
                AppStartup.Err.Pool(MessageTranslator.TransMsg(38280));
            SqlHelper.ExeSQL("delete from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.QuoteValue(haisRecord.VOrder));
            SharedState.ErrF.Return();
        }

        /// <summary>
        /// 削除ボタンが押されたとき
        /// </summary>
        public override void Dh_Del_Click(object sender, EventArgs e)
        {
            // The FDate message does not return; execution continues to the load-count check and
            // the base delete.
            if (MainData.FDate.isNotNull())
                UiMessages.MsgS(MessageTranslator.TransMsg(38280));
            // The extra confirmation appears only when load rows still exist for this VORDER;
            // declining stops the delete, and with zero load rows no prompt is shown.
            if (SqlHelper.GetInt("select count(*) from " + AppStartup.LoadTbl +                  // 積込データの件数を取得
                          " where VORDER=" + SqlHelper.QuoteValue(MainData.VOrder)) > 0 &&      // 積込が残っている場合は確認
                !UiMessages.MsgDlg(MessageTranslator.TransMsg(38458)))
                return;

            base.Dh_Del_Click(sender, e);
        }
        void On_BtnRece_Click(object sender, EventArgs e)
        {
            // The list is redisplayed first, then sSDate is computed as today offset by
            // -HaisoSakuseiKikan.
            Redisplay(0);
            bool dateError;
            string sSDate = UiMessages.GetOiageDate(AppGlobals.Today19S, -SystemSettings.HaisoSakuseiKikan, 0, 0, false, out dateError, false);
            ClickInvoker.FormShow(ReceiptAllocationForm.FormType, null, "", AppStartup.FileLib.fcSRece, null);               // SRece
            ReceiptAllocationForm.Instance.BtnAri.Visible = true;
            ReceiptAllocationForm.Instance.andWhere = "";
            DataHouseControl receDh = ReceiptAllocationForm.Instance.MainDh;
            // ZAN is ordered minus loaded quantity; for a receipt with no load rows d.KVOL is
            // NULL, so in SQL the subtraction yields NULL rather than the full quantity.
            receDh.SelectOrgStr =
            " select r.*,h.NAME,c1.CNAME as CUSTNAME,r.KVOL-d.KVOL as ZAN";
            receDh.FromOrgStr =
            " from " + AppStartup.ReceTbl + " r \r\n" +
            "left join " + AppStartup.HeadTbl + " h on h.CODE=r.CODE \r\n" +
            "left join " + AppStartup.CustTbl + " c1 on r.CUST=c1.CUST \r\n" +
            "left join (select d2.SORDER, d2.SEDA, SUM(d2.KVOL) as KVOL from " + AppStartup.LoadTbl + " d2 " + // 積込済み数量
                      " group by d2.SORDER, d2.SEDA) d on r.SORDER=d.SORDER and r.SEDA=d.SEDA";
            // Example: a receipt with KVOL 10 and 6 already loaded is listed with ZAN 4; once
            // loads total 10 it drops out of the list.
            receDh.WhereOrgStr =
            " r.HDATE<=" + SqlHelper.QuoteValue(sSDate) +                       //指定日より前の出荷予定
            " and r.KVOL>r.TJITU" +                                             //受注数量が出荷実績より多い
            " and r.RSTATUS=0 and (r.KVOL>d.KVOL or d.KVOL is null)";           //未積込分が残っている

            receDh.OrderByOrgStr =
            " order by r.HDATE,r.NOUBA";

            // The allocation form is linked back to BtnRece and this form before GetSiboriData
            // runs the query built above.
            ReceiptAllocationForm.Instance.BringToFront();
            ReceiptAllocationForm.Instance.LinkedEdt = null;
            ReceiptAllocationForm.Instance.SetLinkedBtn(BtnRece, this, true);
            receDh.GetSiboriData(true);
        }
        void On_BtnLoad_Click(object sender, EventArgs e)
        {
            string sWhere = "";
            // With a current header, LoadForm opens filtered to that VORDER; without one it opens
            // with no filter.
            if (MainData.ExistRecord)
                sWhere = " d.VORDER=" + SqlHelper.QuoteValue(MainData.VOrder) + " ";
            ClickInvoker.FormShow(LoadForm.FormType, null, sWhere, AppStartup.FileLib.fcHLoad, this);     // HLoad
            ((Form)LoadForm.Current).BringToFront();
        }
        /// <summary>
        /// 常用ボタンを押したとき
        /// </summary>
        void On_BtnJyouyou_Click(object sender, EventArgs e)
        {
            // After confirmation, one header is created for every vehicle with VKUBU=1 whose
            // capacity or payload is non-zero, each through MakeNewBin on MainData.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38611))) return;                    // 一括新規の為の確認メッセージ
            VehicleDataAccess rec = new VehicleDataAccess();
            if (rec.GetSQL("select * from " + AppStartup.VhclTbl + " where VKUBU=1 and (CAPACITY<>0 or PAYLOAD<>0)"))
            {
                // GetSQL returning true leaves the first vehicle current, so do/while handles it
                // before Next advances.
                do
                    MakeNewBin((DispatchDataAccess)MainData, rec.All);
                while (rec.Next());
            }
            else
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(39896));   // 常用の車輌レコードが１件も見つかりませんでした。
            }
        }
        void On_BtnShppt_Click(object sender, EventArgs e)
        {
            // For a single selected row, an already posted header is refused up front; in a
            // multi-row selection, posted headers are skipped inside the loop instead.
            List<int> ilist = MainDh.SelectedList(1, true);
            if (ilist.Count == 1 && MainData.FDate.isNotNull())
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38403));
                return;
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38404) + "\r\n" + MessageTranslator.TransMsg(31009) + ilist.Count.ToString())) return;

            // An already visible ReceiptEntryForm is closed before FormCreate builds the instance
            // whose MentJAct posts each result row.
            if (ClickInvoker.Appeared(ReceiptEntryForm.Instance))
                ((Form)ReceiptEntryForm.Instance).Close();
            try
            {
                //出荷データ作成処理
                LoadTable load = new LoadTable();
                ReceiptTableAccess rece = new ReceiptTableAccess();
                RActTable ract = new RActTable();
                ClickInvoker.FormCreate(ReceiptEntryForm.FormType, null, Fields.fcJInpt, false);
                ReceManager receManager = new ReceManager(SystemSettings);
                TItemMemoryRc ZakM = new TItemMemoryRc();
                TSectRc SctM = new TSectRc();
                TCustRc CusM = new TCustRc();
                TCustRc DesM = new TCustRc();
                TCurrRc ZaiM = new TCurrRc();
                string sPrc = "";

                // "where 1=2" returns no rows, so ract gets only the column layout (with the extra
                // IPORDER, IEDA, IBUN and FROMPS columns); AddRow then creates the single working
                // row reused for every load.
                ract.GetSQL("select r.*," + SqlHelper.QuoteValue("") + " as IPORDER,0 as IEDA,0 as IBUN," + SqlHelper.QuoteValue("") + " as FROMPS from  " +
                        AppStartup.RActTbl + " r where 1=2");
                ract.AddRow(true);

                // Reset in the finally block, so it is turned off even when an exception aborts
                // the loop.
                AppGlobals.TextReadWrite = true;                                    // <Read Only>表示しないために

                bool bSeikyu = false;
                foreach (int CrntRow in ilist)
                {
                    // Each selected header becomes current in turn; only headers with an empty
                    // FDate are processed, and each one gets its own transaction.
                    MainData.CurrentIndex = CrntRow;
                    if (!MainData.FDate.isNotNull())
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(38405), false);  // 出荷登録
                        bSeikyu = false;
                        // FDate and the two account classes are set once per header, before any
                        // load row is copied in.
                        if (load.GetSQL("select * from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.QuoteValue(MainData.VOrder)))
                        {
                            ract.FDate = AppGlobals.Today19S;
                            ract.AccountClass = "S";
                            ract.AccountClass2 = SystemSettings.HaisAKubu2;

                            do
                            {
                                // In a do/while, continue jumps to the while condition, so
                                // load.Next() still advances past loads whose quantity is zero or
                                // less.
                                if (load.KeyVolume <= 0) continue;

                                bSeikyu = true;
                                // Receipt columns are copied first and load columns second, so
                                // where both have a column of the same name the load value wins; a
                                // missing receipt only pools an error.
                                if (rece.GetSQL("select CCODE from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(load.SOrder, load.SlipNumber, "")))
                                    SqlHelper.CopyDt2Dt(rece, ract, null, false, null, true, true);
                                else
                                    Err.Pool(MessageTranslator.TransMsg(38406));

                                SqlHelper.CopyDt2Dt(load, ract, null, false, null, true, true);   // 同一名のフィールド

                                ract.UnitPrice = load.KeyVolume;                                  // 納品数量
                                // Example: PackedVolume 3, LotS 12 and Bara 5 give 3*12+5 = 41.
                                ract.OriginalUnitPrice = load.PackedVolume * load.LotS + load.Bara;  // ロット数量
                                ract.APrice = -999;
                                ract.UriageGaku = -999;
                                // After pre-processing and posting, the Portion assigned to the
                                // result record is written back to the load; On_BtnSptCancel_Click
                                // later uses it to find that record again.
                                receManager.TranMaeShoriRAct(ract, TDMode.New, ref ZakM, ref SctM, ref CusM, ref DesM, ref ZaiM, ref sPrc);
                                ReceiptEntryForm.Instance.MentJAct(ract, TDMode.New);
                                load.Portion = ract.Portion;
                                load.FDate = AppGlobals.Today19S;
                            } while (load.Next());

                            // One Post writes the new Portion and FDate of every load row of this
                            // header.
                            load.Post(true, false, true);
                        }

                        // The header's FDate is set only when at least one load had a positive
                        // quantity; a header with only zero quantities stays unposted.
                        if (bSeikyu)
                        {
                            MainData.FDate = AppGlobals.Today19S;
                            MainDh.DataKoushin();
                        }
                        // Pooled errors are raised before EndTrans, so the transaction of this
                        // header is not committed when one was pooled.
                        SharedState.ErrF.Return();
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(38405));      // 出荷登録
                    }
                }
            }
            catch (Exception r)
            {
                // Only the transaction that is open when the exception occurs is rolled back;
                // headers finished earlier in the loop were already committed by their own
                // EndTrans.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(38405), r);
            }
            finally
            {
                AppGlobals.TextReadWrite = false;                                   // <Read Only>表示しないために
                Redisplay(0);
            }
        }
        void On_BtnSptCancel_Click(object sender, EventArgs e)
        {
            List<int> ilist = MainDh.SelectedList(1, true);
            // For a single selected row, a header that was never posted is refused up front; in a
            // multi-row selection, such headers just find no posted loads.
            if (ilist.Count == 1 && MainData.FDate.isNull())
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(39540));
                return;
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39637) + "\r\n" + MessageTranslator.TransMsg(31009) + ilist.Count.ToString())) return;

            try
            {
                //出荷データ削除処理
                LoadTable load = new LoadTable();
                RActTable ract = new RActTable();
                // Unlike posting, this uses a new ReceiptEntryForm instance directly instead of
                // the one FormCreate prepares.
                ReceiptEntryForm entryForm = new ReceiptEntryForm();
                ReceManager receManager = new ReceManager(SystemSettings);
                TItemMemoryRc ZakM = new TItemMemoryRc();
                TSectRc SctM = new TSectRc();
                TCustRc CusM = new TCustRc();
                TCustRc DesM = new TCustRc();
                TCurrRc ZaiM = new TCurrRc();
                string sPrc = "";

                AppGlobals.TextReadWrite = true;                                    // <Read Only>表示しないために

                bool bCanceled = false;
                foreach (int CrntRow in ilist)
                {
                    // A transaction is opened for every selected header, including ones with an
                    // empty FDate.
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(39542), false);  // 出発取消
                    MainData.CurrentIndex = CrntRow;

                    bCanceled = false;
                    if (load.GetSQL("select * from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.QuoteValue(MainData.VOrder)))
                    {
                        do
                        {
                            // Only posted loads are undone; the result record is located by
                            // SORDER, slip number and the Portion stored at posting time.
                            if (!load.FDate.isNull())
                            {
                                if (ract.GetSQL("select r.*," + SqlHelper.QuoteValue("") + " as IPORDER,0 as IEDA,0 as IBUN," + SqlHelper.QuoteValue("") + " as FROMPS from  " +
                                                AppStartup.RActTbl + " r where " + SqlHelper.MakeSOrderEBStr(load.SOrder, load.SlipNumber, load.Portion, "")))
                                {
                                    bCanceled = true;
                                    // The deletion runs in this order: the result row is read back
                                    // for deletion, pre-processed, then removed through MentJAct;
                                    // the load's Portion and FDate are then cleared so it can be
                                    // posted again.
                                    receManager.ReadToDataTable_AtoShoriRAct(TDMode.Del, null, ract);
                                    receManager.TranMaeShoriRAct(ract, TDMode.Del, ref ZakM, ref SctM, ref CusM, ref DesM, ref ZaiM, ref sPrc);
                                    entryForm.MentJAct(ract, TDMode.Del);
                                    load.Portion = 0;
                                    load.FDate = "";
                                }
                                else
                                {
                                    // When the result record is missing, an error is pooled and
                                    // the load keeps its FDate and Portion.
                                    Err.Pool(MessageTranslator.TransMsg(39543));
                                }
                            }
                        } while (load.Next());
                        load.Post(true, false, true);
                    }
                    // The header's FDate is cleared only when at least one load was actually
                    // undone.
                    if (bCanceled)
                    {
                        MainData.FDate = "";
                        MainDh.DataKoushin();
                    }
                    SharedState.ErrF.Return();
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(39542));       // 出発取消
                }
            }
            catch (Exception r)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(39542), r);
            }
            finally
            {
                AppGlobals.TextReadWrite = false;   // <Read Only>表示しないために
                Redisplay(0);
            }
        }

        void On_BtnDenp_Click(object sender, EventArgs e)
        {
            string s = "\r\n\r\n" + MessageTranslator.TransMsg(39373);
            // If any listed header already has a DDATE, the list is refetched once with
            // listUndeparted set, the flag is reset, a message is shown and nothing is printed.
            DataRow[] rows = MainData.Table.Select("DDATE<>''");
            if (rows.Length > 0)
            {
                listUndeparted = true;
                Redisplay(0);
                listUndeparted = false;
                UiMessages.MsgS(MessageTranslator.TransMsg(39502) + "\r\n" + MessageTranslator.TransMsg(39375) + s);
                return;
            }
            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(699) + "\r\n" +
                        MessageTranslator.TransMsg(38612) + "\r\n" +
                        MessageTranslator.TransMsg(38768));
                return;
            }
            // PrintMaeChk runs against the active data house with alias "h"; a false result stops
            // the job.
            if (!PrintMaeChk(ActiveDh, "h", false, false))
                return;

            string str;
            if (SystemSettings.PrintShukkaDenpWithLoadDenp)
                str = MessageTranslator.TransMsg(45260) +
                      "\r\n" + MessageTranslator.TransMsg(39377);
            else str = MessageTranslator.TransMsg(45261);
            // Cancel stops here; Yes versus NoNeed matters later, since only Yes can lead to
            // printing the slips.
            DialogButton btn = UiMessages.InputQuery(MessageTranslator.TransMsg(39378), MessageTranslator.TransMsg(38409) +
                                    "\r\n\r\n" + str + s, new DialogButton[] { DialogButton.Yes, DialogButton.NoNeed, DialogButton.Cancel });
            if (btn == DialogButton.Cancel)
                return;

            string sFileName1 = AppStartup.Network.ExcelPrintFileNameHais;
            string sFileName2 = AppStartup.Network.ExcelPrintFileNameRoute;
            string sFileName3 = AppStartup.Network.ExcelPrintFileNameLoad;
            string sDir = AppStartup.Network.ExcelPrintDirectory;
            string sDesignDir = AppStartup.Network.ExcelPrintDesignDirectory;
            // File names get ".csv" appended unless they already end with it in any case, so
            // "Hais" becomes "Hais.csv" and "HAIS.CSV" is left as is; both directories get a
            // trailing backslash.
            if (!sFileName1.ToLower().EndsWith(".csv"))
                sFileName1 += ".csv";
            if (!sFileName2.ToLower().EndsWith(".csv"))
                sFileName2 += ".csv";
            if (!sFileName3.ToLower().EndsWith(".csv"))
                sFileName3 += ".csv";
            if (!sDir.EndsWith("\\"))
                sDir += "\\";
            if (!sDesignDir.EndsWith("\\"))
                sDesignDir += "\\";
            Encoding enc = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
            //EXCELが開かれているときはここでエラー
            string sCtrlFile = sDir + "TxPrintControl.csv";
            FileStream fs = null;

            // The selected row indexes are taken before the loop below moves the Database cursor;
            // they later decide which headers get a DDATE.
            List<int> CrntRows = MainDh.SelectedList(9, false);
            try
            {
                // The control CSV is written and then held open with FileShare.Read until the
                // finally block, so the file stays locked for the whole export; an IOException
                // here goes to the IOException handler.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), false);
                UiMessages.WritePrintCtrlCSV(sCtrlFile, 0, enc, 0, false, false);
                fs = new FileStream(sCtrlFile, FileMode.Open, FileAccess.Read, FileShare.Read);

                //配車データCSVファイル作成
                MainDh.Grid.WriteCSV(sDir + sFileName1, null, null, false, false, enc, MainDh.Grid.MultiSelect, false);
                // When the grid has selected rows, only those headers go into the route file and
                // the load query; with no selection every row is used.
                bool bMulti = MainDh.Grid.SelectedRows.Count > 0;
                // The key is VORDER padded to OrderLen, then "_" and the ROUTE text, then "_" and
                // NOUBA padded to BumoLen, so lines come out ordered by header, then route, then
                // place; route values compare as text, so "10" sorts before "2". A repeated key
                // makes Add throw ArgumentException, which the general catch rolls back.
                SortedList<string, string> NKeyDHed = new SortedList<string, string>();

                string sNKeyDHed;
                string sHeder, sGaibu;
                string sVSel = "";
                CustomerTable cust = new CustomerTable();
                // First plus do/while visits every row once; a record exists because ExistRecord
                // was checked above.
                MainDh.Database.First();
                string sCase = "case when d.NOUBA=h.NOUBA0 then ROUTE0" + "\r\n";
                string sEnd = "end";
                do
                {
                    if (!bMulti || MainDh.Grid.Rows[MainDh.Grid.GridRowIndex(MainDh.Database)].Selected)
                    {
                        sVSel += "," + SqlHelper.QuoteValue(MainDh.Database.VOrder);

                        for (int i = 0; i < SystemSettings.MaxNouba; i++)
                        {
                            sHeder = MainDh.Database.GetStr("NOUBA" + i.ToString());
                            if (sHeder.isNotNull())
                            {
                                sNKeyDHed = MainDh.Database.VOrder.PadRight(SystemSettings.OrderLen) + "_" + MainDh.Database.GetStr("ROUTE" + i.ToString()) + "_" + sHeder.PadRight(SystemSettings.BumoLen);
                                // A known customer gives the full CSV line matching the header
                                // written below; an unknown one gives VORDER, NOUBA and a fixed
                                // message.
                                if (cust.GetSQL("select * from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.QuoteValue(sHeder)))
                                    sGaibu = MainDh.Database.VOrder + "," + sHeder + "," + cust.CName + "," + cust.Zip + "," + cust.AddressLine1 + "," + cust.AddressLine2 + "," + cust.Hito + "," + cust.Mail + "," + cust.Phone;
                                else
                                    sGaibu = MainDh.Database.VOrder + "," + sHeder + "," + MessageTranslator.TransMsg(1567);

                                NKeyDHed.Add(sNKeyDHed, sGaibu);
                            }
                        }
                    }
                } while (MainDh.Database.Next());
                // sVSel is built with a leading comma, so ",x,y" becomes "(x,y)" for the IN list.
                if (sVSel.isNotNull()) sVSel = "(" + sVSel.RemoveStart(1) + ")";
                StreamWriter sw = null;
                sw = new StreamWriter(sDir + sFileName2, false, enc);
                sw.WriteLine("VORDER,NOUBA,NOUBANAME,ZIP,ADR1,ADR2,HITO,MAIL,TEL");
                foreach (var item in NKeyDHed)
                {
                    sw.WriteLine(item.Value);
                }
                sw.Close();


                // Builds one nested CASE per further slot, each needing its own "end". Example
                // with MaxNouba 3: "case when d.NOUBA=h.NOUBA0 then ROUTE0 else case when ...
                // NOUBA1 then ROUTE1 else case when ... NOUBA2 then ROUTE2 else 999 end end end",
                // so OD is the route of the load's place in its header, or 999 when that place is
                // not in any slot.
                for (int i = 1; i < SystemSettings.MaxNouba; i++)
                {
                    sCase += "else case when d.NOUBA=h.NOUBA" + i.ToString() + " then ROUTE" + i.ToString() + "\r\n";
                    sEnd += " end";
                }
                //積込データCSVファイル作成
                ClickInvoker.FormCreate(LoadForm.FormType, null, AppStartup.FileLib.fcHLoad, true);
                DataHouseControl DhHL = LoadForm.Current.MainDh;
                DhHL.SelectOrgStr =
                        "select d.*," + "\r\n" + sCase +
                        "else 999 " + "\r\n" + sEnd +
                        " as OD," + "\r\n" +
                        " i.NAME";
                DhHL.FromOrgStr =
                        " from " + AppStartup.LoadTbl + " d" +
                        " left join " + AppStartup.HeadTbl + " i on i.CODE=d.CODE," + AppStartup.HaisTbl + " h";
                DhHL.OrderByOrgStr = " order by d.VORDER,OD";
                DhHL.GetSiboriData(" d.VORDER=h.VORDER and d.VORDER in " + sVSel, "");

                // When loads exist, their CSV is written, LoadForm is closed, and the Excel design
                // is opened when ExcelPrintAuto is 1, 2 or 3, with the last argument true only for
                // 2 or 3.
                if (DhHL.Database.ExistRecord)
                {
                    DhHL.Database.WriteCSV(sDir + sFileName3, null, false, true, enc, false, false, false, MainDh.UserSQLList, false, false, true);
                    ((Form)LoadForm.Current).Close();
                    if (AppStartup.Network.ExcelPrintAuto.In(1, 2, 3))
                        ClickInvoker.OpenExcel(sDesignDir + SystemSettings.ExcelDesignNameHais, "", AppStartup.Network.ExcelPrintAuto.In(2, 3));

                    string sW1 = "";
                    string sW2 = "";
                    foreach (int CrntRow in CrntRows)
                        sW1 += "," + SqlHelper.QuoteValue(MainData.GetStr("VORDER", CrntRow));
                    if (sW1.isNotNull())
                    {
                        sW1 = sW1.RemoveStart(1);
                        sW2 = " VORDER in (" + sW1 + ")";

                    }
                    // On confirmation, DDATE of the headers in sW2 is set to today, together with
                    // the input-date columns from SetInputDate.
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(37580)))
                        SqlHelper.ExeSQL("update " + AppStartup.HaisTbl + " set DDATE=" + SqlHelper.QuoteValue(AppGlobals.Today19S)
                                                          + SqlHelper.SetInputDate(false)
                                                          + " where " + sW2);
                    // Slips are offered only when the setting is on, Yes was chosen in the first
                    // dialog and this confirmation is accepted; sW2 is rebuilt with an "and h."
                    // prefix to fit into WhereOrgStr.
                    if (SystemSettings.PrintShukkaDenpWithLoadDenp && btn == DialogButton.Yes && UiMessages.MsgDlg(MessageTranslator.TransMsg(45262)))
                    {
                        if (sW1.isNotNull())
                            sW2 = " and h.VORDER in (" + sW1 + ")";

                        ClickInvoker.FormShow(ReceivableSlipForm.FormType, sender, "", Fields.fcJPrin, MainForm2.Instance);
                        ReceivableSlipForm.Instance.BtnAri.Checked = false;
                        ReceivableSlipForm.Instance.BtnAri.Enabled = false;
                        DataHouseControl slipDh = ReceivableSlipForm.Instance.MainDh;
                        slipDh.SelectOrgStr =
                        "select r.KARIVOL,r.*";
                        // Receipt rows are matched to the load rows of the chosen headers through
                        // SORDER and SEDA, then sorted by header, customer, place and item.
                        slipDh.FromOrgStr =
                        " from " + AppStartup.VRceTbl + " r, " + AppStartup.HaisTbl + " h left join " + AppStartup.LoadTbl + " d on d.VORDER=h.VORDER ";
                        slipDh.WhereOrgStr =
                            " r.SORDER=d.SORDER and r.SEDA=d.SEDA " + sW2;
                        slipDh.OrderByOrgStr =
                            " order by h.VORDER,r.CUST,r.NOUBA,r.CODE";

                        ReceivableSlipForm.Instance.FromHais = true;
                        slipDh.GetSiboriData(" 1=1 ", "");
                    }
                    else
                    {
                        UiMessages.MsgEnd(AppGlobals.EndMsg);                      // ジョブ終了時のメッセージ
                    }

                }
                else UiMessages.MsgS(MessageTranslator.TransMsg(34127));   // 対象となるレコードがありませんでした。


                // Committed also when there were no load records and only a message was shown.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));

            }
            catch (IOException)
            {
                // An IOException, typically the locked control file, rolls back and names the
                // directory in the message; other exceptions go through RBTransErr, and the
                // finally releases the control file either way.
                SqlHelper.RBTrans(MessageTranslator.TransMsg(32749));
                UiMessages.MsgS(sDir + AppGlobals.PrintControlLockedMsg + "\r\n" +
                        MessageTranslator.TransMsg(35780));
                return;
            }
            catch (Exception w)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), w);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Key for stockByKey; for example "A100" and "W1" give "A100)(W1".
        /// </summary>
        string GetNKeys(string s1, string s2)
        {
            return s1 + ")(" + s2;
        }

        void SetStock(string sNKeys, decimal des)
        {
            // Remove returns false without throwing when the key is absent, so this overwrites or
            // inserts.
            stockByKey.Remove(sNKeys);
            stockByKey.Add(sNKeys, des);
        }
        decimal GetStock(string sNKeys)
        {
            // Keys never collected in the first pass count as stock 0.
            if (stockByKey.ContainsKey(sNKeys))
                return stockByKey[sNKeys];
            return 0;
        }
        void On_BtnZaik_Click(object sender, EventArgs e)
        {
            // Works in two passes over the selected headers; the counter total of twice the row
            // count matches the two Count() calls per row.
            List<int> ilist = MainDh.SelectedList(9, true);
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38494))) return;

            LoadTable HL = new LoadTable();

            //品番・保管場所ごとの在庫数
            stockByKey.Clear();

            AppStartup.Counter.Start(MessageTranslator.TransMsg(38495), ilist.Count * 2, "", true);
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(38495), false);                //在庫調整
                decimal dSoz; string N; decimal Jzyo, Bara, Zyo, BZyo, PZyo, SZyo, FZyo;

                //同品番・同保管場所を重複しないように現在庫数を集める
                foreach (int CrntRow in ilist)
                {
                    MainData.CurrentIndex = CrntRow;

                    AppStartup.Counter.Count();
                    // Cancelling rolls back everything done so far in either pass; the finally
                    // block stops the counter.
                    if (AppStartup.Counter.Canceled)
                    {
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(38495)); // 在庫調整
                        return;
                    }
                    if (HL.GetSQL("select * from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.QuoteValue(MainData.VOrder)))
                    {
                        do
                        {
                            // First pass: current stock for each item and storage place, excluding
                            // JYOGAI rows, is stored only the first time its key appears, so every
                            // load with that key later draws on one running total.
                            dSoz = SqlHelper.GetDcm("select sum(z.ZAIK) " +
                                             "from " + AppStartup.ZaikTbl + " z " +
                                             "where z.CODE=" + SqlHelper.QuoteValue(HL.Code) +
                                             " and z.HOKAN=" + SqlHelper.QuoteValue(HL.Hokan) +
                                             "  and z.JYOGAI=0");             // 現在庫数
                            N = GetNKeys(HL.Code, HL.Hokan);
                            if (!stockByKey.ContainsKey(N))
                                stockByKey.Add(N, dSoz);

                        } while (HL.Next());
                    }
                }

                //積込ごとに在庫を割り振る
                ReceiptTableAccess r = new ReceiptTableAccess();
                TPackRc Pac = new TPackRc();
                foreach (int CrntRow in ilist)
                {
                    MainData.CurrentIndex = CrntRow;
                    AppStartup.Counter.Count();
                    if (AppStartup.Counter.Canceled)
                    {
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(38495)); // 在庫調整
                        return;
                    }
                    // Second pass handles headers without a DDATE, or all selected headers when
                    // DoZaikChouseiPrinted is set.
                    if (!MainData.DDate.isNotNull() || SystemSettings.DoZaikChouseiPrinted)
                    {
                        if (HL.GetSQL("select * from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.QuoteValue(MainData.VOrder)))
                        {
                            do
                            {
                                N = GetNKeys(HL.Code, HL.Hokan);
                                // dSoz is the stock still unassigned after the loads handled
                                // earlier in this run, because SetStock below subtracts each
                                // load's final quantity.
                                dSoz = GetStock(N);

                                Jzyo = HL.KeyVolume;
                                SqlHelper.GetPackRc(HL.Code, HL.Cust, ref Pac, true);

                                // Shortage: the quantity drops to the remaining stock and the
                                // shortfall comes out of Bara first. Example: quantity 50, stock
                                // 42, Bara 10 gives a shortfall of 8, Bara 2 and quantity 42; with
                                // Bara 5 instead, Bara becomes 0.
                                if (HL.KeyVolume > dSoz)
                                {
                                    //在庫不足
                                    Zyo = HL.KeyVolume - dSoz;
                                    if (HL.Bara > Zyo)              // 不足分はバラから引いていく
                                        HL.Bara -= Zyo;
                                    else
                                        HL.Bara = 0;

                                    HL.KeyVolume = dSoz;
                                }
                                else if (HL.KeyVolume < dSoz)
                                {
                                    //在庫が余っている
                                    if (!r.GetSQL("select CODE,CUST,KVOL,TJITU from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(HL.SOrder, HL.SlipNumber, "")))
                                        Err.Exit(MessageTranslator.TransMsg(39504) + SqlHelper.MakeCodeSOrderEMsg(HL.Code, HL.SOrder, HL.SlipNumber));

                                    // Open order quantity still free to load; the subtraction
                                    // includes this load's own quantity. Example: ordered 100,
                                    // shipped 30, unposted loads 50 gives 20 more.
                                    Zyo = r.KeyVolume - r.ActualQuantity - SqlHelper.GetDcm("select sum(KVOL) " +   // 受注残から未出荷の積込分を引く
                                                                                   "from " + AppStartup.LoadTbl +
                                                                                   " where " + SqlHelper.MakeSOrderEStr(HL.SOrder, HL.SlipNumber, "") + " and " + SqlHelper.IsNull("FDATE"));

                                    if (Zyo > 0)
                                    {
                                        GetLoadage(MainData.VOrder, out SZyo, out FZyo);

                                        // The increase is capped by spare stock, then by room in
                                        // the vehicle: free capacity divided by volume times LotS,
                                        // and free payload divided by weight times LotS. Example:
                                        // need 20, spare stock 15, capacity 100 with 94 loaded and
                                        // volume 2 gives 3*12 = 36, so 15 is added.
                                        Zyo = UiMessages.Small(Zyo, dSoz - HL.KeyVolume);
                                        if (HL.Volume != 0)
                                        {
                                            BZyo = UiMessages.Waru(MainData.Capacity - SZyo, HL.Volume) * Pac.LotS;
                                            if (BZyo < Zyo)
                                                Zyo = BZyo;
                                        }

                                        if (HL.Weight != 0)
                                        {
                                            PZyo = UiMessages.Waru(MainData.Payload - FZyo, HL.Weight) * Pac.LotS;
                                            if (PZyo < Zyo)
                                                Zyo = PZyo;
                                        }

                                        HL.KeyVolume += Zyo;                             // 数量増やして
                                    }
                                }

                                // Only a changed quantity is repacked: quantity minus Bara is
                                // split by LotMatomeLoad into packs and a new Bara, the load is
                                // posted, and a header that had a DDATE loses it.
                                if (Jzyo != HL.KeyVolume)
                                {
                                    Jzyo = HL.KeyVolume - HL.Bara;
                                    HL.PackedVolume = UiMessages.LotMatomeLoad(Jzyo, out Bara, Pac);
                                    HL.Bara = Bara;
                                    HL.Post(true, false, true);
                                    if (MainData.DDate.isNotNull())
                                    {
                                        MainData.DDate = "";
                                        MainData.Update(false, "", false, true);
                                    }
                                }
                                // The running stock is reduced by the final quantity whether or
                                // not the load changed.
                                dSoz -= HL.KeyVolume;
                                SetStock(N, dSoz);
                            } while (HL.Next());
                        }
                    }
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(38495));   // 在庫調整
                AppStartup.Counter.Stop();
                UiMessages.MsgS(AppGlobals.EndMsg);
                Redisplay(0);                                                       //取得できるデータが変わるため、再表示
            }
            catch (Exception w)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(38495), w);
            }
            finally
            {
                AppStartup.Counter.Stop();
            }
        }
        void Grid_DragOver(object sender, DragEventArgs q)
        {
            // Starts with no drop allowed; only a valid target row switches the effect to Move.
            q.Effect = DragDropEffects.None;
            if (!ClickInvoker.Appeared(LoadForm.Current)) return;
            if (ThisReadOnly) return;
            int x, y;
            int col, row;
            MainDh.Grid.GetClientFromScreen(q.X, q.Y, out x, out y);
            MainDh.Grid.Point2Index(x, y, out col, out row);
            if (row >= 0 && row < MainDh.Grid.Rows.Count)
            {
                BringToFront();

                LoadTable bc = LoadForm.Current.MainData as LoadTable;
                // A header with a DDATE, or the header the load already belongs to, is never
                // offered as a target.
                if (MainDh.Grid.GetGridStr("DDATE", row).isNotNull()) return; //出発済みなら不可
                if (MainDh.Grid.GetGridStr("VORDER", row) != bc.VOrder)
                {
                    decimal CLoadage = MainDh.Grid.GetGridDcm("CLoadage", row);
                    decimal WLoadage = MainDh.Grid.GetGridDcm("WLoadage", row);
                    // Only full packs (PackedVolume) of the dragged load are added. Example:
                    // capacity 100, loadage 90, 3 packs of volume 4 gives 102, so the drop is
                    // refused.
                    CLoadage += bc.PackedVolume * bc.Volume;
                    if (MainDh.Grid.GetGridDcm("Capacity", row) < CLoadage)  //容積オーバー
                        return;
                    WLoadage += bc.PackedVolume * bc.Weight;
                    if (MainDh.Grid.GetGridDcm("Payload", row) < WLoadage)  //重量オーバー
                        return;
                    // Selecting the row and making it current matters: Grid_DragDrop accepts only
                    // a selected row, and GridToVOrder reads the NOUBA and ROUTE slots of the
                    // current MainData row.
                    MainDh.Grid.CurrentCell = MainDh.Grid[1, row];
                    MainDh.Grid.Rows[row].Selected = true;
                    MainDh.Database.CurrentIndex = MainDh.Grid.GetDtRowIndex(row);
                    q.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// True only when the area exists and one of its NOUBA slots equals nr; an unknown area
        /// also gives false.
        /// </summary>
        bool CheckArea(string ar, string nr)
        {
            AreaDataAccess AL = new AreaDataAccess();
            if (AL.GetSQL("select * from " + AppStartup.AreaTbl + " where AREA=" + SqlHelper.QuoteValue(ar)))
            {
                for (int i = 0; i < SystemSettings.MaxNouba; i++)
                {
                    if (AL.GetStr("NOUBA" + i.ToString()) == nr)
                        return true;
                }
                return false;
            }
            return false;

        }

        /// <summary>
        /// Reads the current header's slots: NBank is the last slot holding Drag, EBank the first
        /// empty slot, Route the highest ROUTE value. Example: NOUBA X, empty, Y with routes 1, 0,
        /// 2 and Drag Y gives NBank 2, EBank 1, Route 2; -1 means nothing found.
        /// </summary>
        void GridToVOrder(string Drag, out int EBank, out int NBank, out int Route)
        {
            EBank = -1;
            NBank = -1;
            Route = -1;

            for (int i = 0; i < SystemSettings.MaxNouba; i++)
            {
                if (MainData.GetStr("NOUBA" + i.ToString()) == Drag)
                    NBank = i;
                if (MainData.GetStr("NOUBA" + i.ToString()).isNull() && EBank < 0)
                    EBank = i;
                if (MainData.GetInt("ROUTE" + i.ToString()) > Route)
                    Route = MainData.GetInt("ROUTE" + i.ToString());
            }
        }
        void SetNoubaInfo(string sVOrder, DataRowEditor AllData)
        {
            LoadTable r = new LoadTable();
            // When another load of the old header still goes to the same place (different SORDER
            // or SEDA), the old header keeps its slot and nothing changes.
            if (r.GetSQL("select VORDER from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.QuoteValue(sVOrder) +
                         " and  NOUBA=" + SqlHelper.QuoteValue(AllData.Nouba) +                     // 同じ納場の他の積込が残っている
                         " and (SORDER<>" + SqlHelper.QuoteValue(AllData.SOrder) +
                         " or SEDA<>" + AllData.SlipNumber.ToString() + ")")) return;

            // Clears every slot of the old header that names the moved load's place, setting NOUBA
            // to empty and ROUTE to 0.
            Action<DataRowEditor> Lock = Bco =>  //移動した納場を配送ヘッダから空白・０にする
                {
                    for (int i = 0; i < SystemSettings.MaxNouba; i++)
                    {
                        if (Bco.GetStr("NOUBA" + i.ToString()) == AllData.Nouba)
                        {
                            Bco.SetStr("NOUBA" + i.ToString(), "");
                            Bco.SetInt("ROUTE" + i.ToString(), 0);
                        }
                    }
                };

            // A header shown in the list is changed through the grid's data house so the screen
            // matches; otherwise the header row is read and posted directly.
            if (MainDh.Grid.Locate("VORDER", sVOrder))                                      //一覧に移動元オーダーがある
            {
                Lock(MainDh.Database);
                MainDh.DataKoushin();
            }
            else                                                                            //一覧に移動元オーダーがない
            {
                DataRowEditor h = new DataRowEditor();
                if (h.GetSQL("select * from " + AppStartup.HaisTbl + " where VORDER=" + SqlHelper.QuoteValue(sVOrder)))
                {
                    Lock(h);
                    h.Post(true, false, true);
                }
            }
        }

        void Grid_DragDrop(object sender, DragEventArgs q)
        {
            if (!ClickInvoker.Appeared(LoadForm.Current)) return;
            if (ThisReadOnly) return;
            MainDh.Grid.CancelEdit();

            int x, y;                               //取得したスクリーンの座標と
            int col, row;                           //それをグリッド上の座標に変えたもの
            MainDh.Grid.GetClientFromScreen(q.X, q.Y, out x, out y);
            MainDh.Grid.Point2Index(x, y, out col, out row);

            // A drop on a row that DragOver did not select is ignored.
            if (row >= 0 && row < MainDh.Grid.Rows.Count && !MainDh.Grid.Rows[row].Selected)
            {
                return;
            }

            string sArea = MainDh.Grid.GetGridStr("AREA", row);
            // The text payload of the drag is used as the place code for the slot lookup and the
            // area check.
            string sNouba = (string)q.Data.GetData(DataFormats.Text);

            int nEBank, nNBank, nRoute;
            GridToVOrder(sNouba, out nEBank, out nNBank, out nRoute);
            // When the place is not in the target header and no slot is free, the move is refused
            // with a message.
            if (nNBank < 0 && nEBank < 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(40302) + "\r\n" +
                     MessageTranslator.TransMsg(40303) + "\r\n" +
                     MessageTranslator.TransMsg(40304));
                return;
            }

            //納場がエリアの納場でない場合
            if (!CheckArea(sArea, sNouba) && UiMessages.MsgDlg(MessageTranslator.TransMsg(40305) + "\r\n" +
                                                          MessageTranslator.TransMsg(40306)))
                return;

            LoadForm loadForm = LoadForm.Current;
            string sToMsg = MessageTranslator.TransMsg(40307) + loadForm.MainData.VOrder + " " + loadForm.MainData.Name + MessageTranslator.TransMsg(299) + loadForm.MainData.CustName + MessageTranslator.TransMsg(68) + loadForm.MainData.Nouba + MessageTranslator.TransMsg(15) + loadForm.MainData.KeyVolume.ToString();
            string sFrMsg = MessageTranslator.TransMsg(40307) + MainData.VOrder + MessageTranslator.TransMsg(40308) + MainData.VName + MessageTranslator.TransMsg(40309) + MainData.AName + MessageTranslator.TransMsg(40310) + MainData.HDate;
            string sMsg = MessageTranslator.TransMsg(40311) + "\r\n" + sToMsg + "\r\n" + sFrMsg;

            if (!UiMessages.MsgDlg(sMsg)) return;

            // Key-field editing is enabled only around the load's update, because its VORDER
            // changes; the old value is restored right after and again in finally.
            bool fp = SystemSettings.CanModifyKeyField;//キー項目変更可否の設定を保存
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(40312), true);

                //積込のVOrderを移動先のVOrderに変更
                string sPrevVOrder = loadForm.MainData.VOrder;
                loadForm.MainData.VOrder = MainData.VOrder;

                // When the place is new to the target header, it takes the first free slot with
                // route Route+1; with the example above that puts Y... in slot 1 with route 3.
                if (nNBank < 0 && nEBank >= 0)
                {
                    MainData.SetStr("NOUBA" + nEBank.ToString(), loadForm.MainData.Nouba);
                    MainData.SetInt("ROUTE" + nEBank.ToString(), nRoute + 1);
                    MainDh.DataKoushin();
                }
                SystemSettings.CanModifyKeyField = true;
                loadForm.MainDh.DataKoushin();
                SystemSettings.CanModifyKeyField = fp;

                // Runs after the load has moved, so the remaining-loads check on the old header no
                // longer sees the moved load.
                SetNoubaInfo(sPrevVOrder, loadForm.MainData);

                // Recalculates the list's loadage columns and redraws the detail before the
                // transaction is committed.
                MainDh.CallCalcFields(false);
                MainDh.MeisaiHyouji();

                SqlHelper.EndTrans(MessageTranslator.TransMsg(40312));
            }
            catch (Exception r)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(40312), r);
            }
            finally
            {
                SystemSettings.CanModifyKeyField = fp;
            }

        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, before the base
            // form releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the BarHyouji toolbar with its toggles, action buttons and separators, wires each
        /// button's Click (BtnCanLoad and BtnNotLeave both go to BtnCanLoad_Click), and names the
        /// form "Haiso", the name On_BtnAdd_Click upper-cases for its ContTbl lookup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeliveryForm));
            this.BarHyouji = new StatefulToolStrip();
            this.BtnJyouyou = new MacroButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnCanLoad = new MacroButton();
            this.BtnNotLeave = new MacroButton();
            this.BtnRece = new MacroButton();
            this.BtnDenp = new MacroButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnShuppatu = new MacroButton();
            this.BtnSptCancel = new MacroButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnZaik = new MacroButton();
            this.BtnLoad = new MacroButton();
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
            this.BarHyouji.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarHyouji);
            this.PnlHeader.Controls.SetChildIndex(this.BarHyouji, 0);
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
            // BarHyouji
            // 
            this.BarHyouji._AllUpOnClosing = false;
            this.BarHyouji.Dock = System.Windows.Forms.DockStyle.None;
            this.BarHyouji.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnJyouyou,
            this.toolStripSeparator2,
            this.BtnCanLoad,
            this.BtnNotLeave,
            this.BtnRece,
            this.BtnDenp,
            this.toolStripSeparator1,
            this.BtnShuppatu,
            this.BtnSptCancel,
            this.toolStripSeparator3,
            this.BtnZaik,
            this.BtnLoad});
            this.BarHyouji.Location = new System.Drawing.Point(655, 2);
            this.BarHyouji.Name = "BarHyouji";
            this.BarHyouji.Size = new System.Drawing.Size(524, 25);
            this.BarHyouji.TabIndex = 21;
            this.BarHyouji.Text = "toolStrip1";
            // 
            // BtnJyouyou
            // 
            this.BtnJyouyou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnJyouyou.Image = ((System.Drawing.Image)(resources.GetObject("BtnJyouyou.Image")));
            this.BtnJyouyou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnJyouyou.Name = "BtnJyouyou";
            this.BtnJyouyou.Size = new System.Drawing.Size(45, 22);
            this.BtnJyouyou.Text = MessageTranslator.TransMsg(38618);
            this.BtnJyouyou.ToolTipText = MessageTranslator.TransMsg(38351);
            this.BtnJyouyou.Click += new System.EventHandler(this.On_BtnJyouyou_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnCanLoad
            // 
            this.BtnCanLoad.CheckOnClick = true;
            this.BtnCanLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnCanLoad.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnCanLoad.Image = ((System.Drawing.Image)(resources.GetObject("BtnCanLoad.Image")));
            this.BtnCanLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCanLoad.Name = "BtnCanLoad";
            this.BtnCanLoad.Size = new System.Drawing.Size(45, 22);
            this.BtnCanLoad.Text = MessageTranslator.TransMsg(38348);
            this.BtnCanLoad.ToolTipText = MessageTranslator.TransMsg(38349);
            this.BtnCanLoad.Click += new System.EventHandler(this.BtnCanLoad_Click);
            // 
            // BtnNotLeave
            // 
            this.BtnNotLeave.CheckOnClick = true;
            this.BtnNotLeave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotLeave.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotLeave.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotLeave.Image")));
            this.BtnNotLeave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotLeave.Name = "BtnNotLeave";
            this.BtnNotLeave.Size = new System.Drawing.Size(45, 22);
            this.BtnNotLeave.Text = MessageTranslator.TransMsg(39544);
            this.BtnNotLeave.ToolTipText = MessageTranslator.TransMsg(39545);
            this.BtnNotLeave.Click += new System.EventHandler(this.BtnCanLoad_Click);
            // 
            // BtnRece
            // 
            this.BtnRece.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnRece.Image = ((System.Drawing.Image)(resources.GetObject("BtnRece.Image")));
            this.BtnRece.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnRece.Name = "BtnRece";
            this.BtnRece.Size = new System.Drawing.Size(57, 22);
            this.BtnRece.Text = MessageTranslator.TransMsg(38415);
            this.BtnRece.ToolTipText = MessageTranslator.TransMsg(38468);
            this.BtnRece.Click += new System.EventHandler(this.On_BtnRece_Click);
            // 
            // BtnDenp
            // 
            this.BtnDenp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDenp.ForeColor = System.Drawing.Color.Maroon;
            this.BtnDenp.Image = ((System.Drawing.Image)(resources.GetObject("BtnDenp.Image")));
            this.BtnDenp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDenp.Name = "BtnDenp";
            this.BtnDenp.Size = new System.Drawing.Size(57, 22);
            this.BtnDenp.Text = MessageTranslator.TransMsg(38420);
            this.BtnDenp.Click += new System.EventHandler(this.On_BtnDenp_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnShuppatu
            // 
            this.BtnShuppatu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnShuppatu.ForeColor = System.Drawing.Color.Maroon;
            this.BtnShuppatu.Image = ((System.Drawing.Image)(resources.GetObject("BtnShuppatu.Image")));
            this.BtnShuppatu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnShuppatu.Name = "BtnShuppatu";
            this.BtnShuppatu.Size = new System.Drawing.Size(33, 22);
            this.BtnShuppatu.Text = MessageTranslator.TransMsg(38418);
            this.BtnShuppatu.ToolTipText = MessageTranslator.TransMsg(38419);
            this.BtnShuppatu.Click += new System.EventHandler(this.On_BtnShppt_Click);
            // 
            // BtnSptCancel
            // 
            this.BtnSptCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSptCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnSptCancel.Image")));
            this.BtnSptCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSptCancel.Name = "BtnSptCancel";
            this.BtnSptCancel.Size = new System.Drawing.Size(57, 22);
            this.BtnSptCancel.Text = MessageTranslator.TransMsg(39546);
            this.BtnSptCancel.ToolTipText = MessageTranslator.TransMsg(39547);
            this.BtnSptCancel.Click += new System.EventHandler(this.On_BtnSptCancel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnZaik
            // 
            this.BtnZaik.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZaik.Image = ((System.Drawing.Image)(resources.GetObject("BtnZaik.Image")));
            this.BtnZaik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZaik.Name = "BtnZaik";
            this.BtnZaik.Size = new System.Drawing.Size(69, 22);
            this.BtnZaik.Text = MessageTranslator.TransMsg(38498);
            this.BtnZaik.ToolTipText = MessageTranslator.TransMsg(38499);
            this.BtnZaik.Click += new System.EventHandler(this.On_BtnZaik_Click);
            // 
            // BtnLoad
            // 
            this.BtnLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLoad.Image = ((System.Drawing.Image)(resources.GetObject("BtnLoad.Image")));
            this.BtnLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLoad.Name = "BtnLoad";
            this.BtnLoad.Size = new System.Drawing.Size(57, 22);
            this.BtnLoad.Text = MessageTranslator.TransMsg(38619);
            this.BtnLoad.ToolTipText = MessageTranslator.TransMsg(38620);
            this.BtnLoad.Click += new System.EventHandler(this.On_BtnLoad_Click);
            // 
            // DeliveryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "Haiso";
            this.Text = "Haiso";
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
            this.BarHyouji.ResumeLayout(false);
            this.BarHyouji.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

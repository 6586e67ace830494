/*
 * Turns the selected delivery rows on the form into receipt records, using one database
 * transaction per row, and then creates or maintains the related seiban and allocation data. The
 * selected rows are first filtered, and the user confirms the run. For each remaining row, the
 * item or linked slip is locked and the latest delivery-detail records are read. Each record
 * either updates the existing receipt with the same order and branch or inserts a new one, with
 * values taken from the delivery detail, the form row, the item master and customer calendars. The
 * record is then passed through ReceManager and AllocationManager before saving. Failures on a row
 * log a message and roll back its transaction, while lock timeouts, update conflicts and a stopped
 * progress counter end the whole run.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace OrderEntry
{
    public partial class DeliveryForm2 : DataEntryForm
    {
        /// <summary>納入状況から受業務の仮登録をします</summary>
        private void MakeSeibanForSelectedRows(object sender, EventArgs e)
        {
            // Working receipt record, reused for every delivery record. It holds either the
            // existing receipt found by order and branch or a freshly added row, and it is what
            // finally gets updated or inserted.
            AlneNix.ReceiptTableAccess CReceFrom = new AlneNix.ReceiptTableAccess();
            // Before-image of the receipt, passed to MentRece and MentSeibanFromRece. It is a copy
            // of the found record when modifying and is cleared when creating.
            AlneNix.TReceRc RReceTo = new AlneNix.TReceRc();
            // After-image taken from CReceFrom. MentRece edits it by ref, SetAll copies the result
            // back, and it is taken again as the source for Insert.
            AlneNix.TReceRc RReceFrom = new AlneNix.TReceRc();
            // Item master record. It is loaded first for the row's code to choose the lock, then
            // reloaded and filled further by SetRcs before MentRece and seiban work.
            AlneNix.TItemMemoryRc RItem = new AlneNix.TItemMemoryRc();
            AlneNix.TSectRc RSect = new AlneNix.TSectRc();
            // Customer record shared across delivery records. GetCustRc fills it when a Nouba is
            // present and it is passed to SetRcs. It is cleared at the end of each record.
            AlneNix.TCustRc RCustJ = new AlneNix.TCustRc();
            AlneNix.TCurrRc RJSyk = new AlneNix.TCurrRc();
            AlneNix.ReceManager JmReceItemLib = new AlneNix.ReceManager(SystemSettings);
            AlneNix.AllocationManager ObJmLib = new AlneNix.AllocationManager(SystemSettings);
            int i, i2;
            // Delivery-detail cursor. GetSQL loads the matching rows and Next advances through
            // them in the do loop.
            AlneNix.DeliveryDetailTable NouRireki = new AlneNix.DeliveryDetailTable();
            // JobBranch of the first delivery-detail row. Only later rows with the same value
            // update an existing receipt; rows with a different value are inserted as new.
            int OldJEda = 0;
            AlneNix.TDMode DlgKind;
            bool IsNewData;

            int CheckRowNumber;
            // Taken before filtering, because the filter deselects grid rows. This flag decides
            // which of two messages opens the notice shown when nothing is left.
            bool IsSelectedChecked = MainDh.Grid.SelectedRows.Count > 0;

            // Row indexes of the chosen grid rows, which the filter below trims in place.
            List<int> SelectedList = MainDh.SelectedList(9);
            CheckRowNumber = SelectedList.Count;
            if (CheckRowNumber> 0)
            {
                // Walks the list from the end so that removing an entry does not shift entries
                // still to be visited. A row is dropped when its status is 2 or 3, or when it has
                // no customer, Nouba or delivery date. 3 is also the status this method writes to
                // delivery rows it has processed.
                for (i = CheckRowNumber - 1; i >= 0; i--)
                {
                    // 行のSTATUSが「取消」
                    // 得意先が未入力
                    // 納品No・納品日が未入力
                    if (AlneNix.TextExtensions.In(UiMessages.ConvI(MainDh.Database.Table.Rows[SelectedList[i]]["RSTATUS"]), new int[] { 2, 3 }) ||
                        AlneNix.TextExtensions.isNull(UiMessages.ConvS(MainDh.Database.Table.Rows[SelectedList[i]]["CUST"]))||
                        AlneNix.TextExtensions.isNull(UiMessages.ConvS(MainDh.Database.Table.Rows[SelectedList[i]]["NOUBA"]))||
                        AlneNix.TextExtensions.isNull(UiMessages.ConvS(MainDh.Database.Table.Rows[SelectedList[i]]["NDATE"])))
                    {
                        // Also clears the matching grid row's selection; the search stops at the
                        // first grid row whose index equals the dropped row index.
                        for (i2 = 0; i2 < MainDh.Grid.SelectedRows.Count; i2++)
                        {
                            if (SelectedList[i] == MainDh.Grid.SelectedRows[i2].Index)
                            {
                                MainDh.Grid.SelectedRows[i2].Selected = false;
                                break;
                            }
                        }
                        // Removes by value, the row index just checked.
                        SelectedList.Remove(SelectedList[i]);
                    }
                }
            }
            //対象なし
            if (SelectedList.Count == 0)
            {
                string s = "";
                // The notice starts with one of two texts depending on whether any grid row was
                // selected at all. It is followed by a heading and three indented lines that share
                // the same prefix.
                if (IsSelectedChecked)
                {
                    s = AlneNix.MessageTranslator.TransMsg(43371);
                }
                else
                {
                    s = AlneNix.MessageTranslator.TransMsg(43372);
                }

                UiMessages.MsgS( s + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43373) +
                                 "\r\n  " + AlneNix.MessageTranslator.TransMsg(28257) + AlneNix.MessageTranslator.TransMsg(43374) +
                                 "\r\n  " + AlneNix.MessageTranslator.TransMsg(28257) + AlneNix.MessageTranslator.TransMsg(43375) +
                                 "\r\n  " + AlneNix.MessageTranslator.TransMsg(28257) + AlneNix.MessageTranslator.TransMsg(43376));
                // Returns before the progress counter starts, so nothing has to be stopped.
                return;
            }

            // Confirmation shows how many rows will be processed; declining ends the method with
            // nothing changed.
            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43200) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + SelectedList.Count.ToString()))
            {
                return;
            }
            try
            {
                // Progress counter sized to the number of rows. It is stepped per delivery record,
                // its stopped state is checked in the catch block, and StopAbs in finally closes
                // it.
                AlneNix.AppStartup.Counter.StartAbs(AlneNix.MessageTranslator.TransMsg(43188), SelectedList.Count);
                //引当の方法(受登録時)
                AlneNix.TMakeSeibanMode HikiateMode;
                // The numeric setting is mapped to an allocation mode once for the whole run. Any
                // value not listed, such as 7 or -1, falls through to ProjHikiate.
                if (SystemSettings.MakeSeibanAut == 0)
                    HikiateMode = AlneNix.TMakeSeibanMode.SeibanAuto;
                else if (SystemSettings.MakeSeibanAut == 9)
                    HikiateMode = AlneNix.TMakeSeibanMode.SeibanAutoAut;
                else if (SystemSettings.MakeSeibanAut == 1)
                    HikiateMode = AlneNix.TMakeSeibanMode.SeibanKakunin;
                else if (SystemSettings.MakeSeibanAut == 2)
                    HikiateMode = AlneNix.TMakeSeibanMode.NoHikiMakeSeiban;
                else if (SystemSettings.MakeSeibanAut == 3)
                    HikiateMode = AlneNix.TMakeSeibanMode.ProjAuto;
                else if (SystemSettings.MakeSeibanAut == 4)
                    HikiateMode = AlneNix.TMakeSeibanMode.HikiateAuto;
                else if (SystemSettings.MakeSeibanAut == 5)
                    HikiateMode = AlneNix.TMakeSeibanMode.ManualHikiate;
                else if (SystemSettings.MakeSeibanAut == 6)
                    HikiateMode = AlneNix.TMakeSeibanMode.DontCare;
                else if (SystemSettings.MakeSeibanAut == 8)
                    HikiateMode = AlneNix.TMakeSeibanMode.AutoChoose;
                else
                    HikiateMode = AlneNix.TMakeSeibanMode.ProjHikiate;

                // Each selected row runs in its own transaction, so a rollback on one row leaves
                // earlier rows' transactions as they ended.
                foreach (int c in SelectedList)
                {
                    try
                    {
                        SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43188));
                        // Points MainData at grid row c. Every MainData field read below, such as
                        // Code, SOrder, IraiEda, Cust, Nouba, NDate, HDate and fromR, comes from
                        // this row.
                        MainData.CurrentIndex = c;

                        // The item record for the row's code decides the lock. A nonzero LinkSlip
                        // locks by code, order and branch; otherwise only the code is locked.
                        SqlHelper.GetItemRc(MainData.Code, "", ref RItem);
                        if (AlneNix.TextExtensions.NotIn(RItem.LinkSlip,0))
                        {
                            SqlHelper.LockWithHiki(MainData.Code, MainData.SOrder, MainData.IraiEda);
                        }
                        else
                        {
                            SqlHelper.LockWithCode(MainData.Code);
                        }

                        //納品データ納品マスターから最新検収・納品に関する情報を取得する
                        if (NouRireki.GetSQL("select * from " + AlneNix.AppStartup.DlvMTbl +
                                            " where SORDER=" + SqlHelper.QuoteValue(MainData.SOrder) +
                                            " and IRAIEDA=" + MainData.IraiEda.ToString() +
                                            " and CODE=" + SqlHelper.QuoteValue(MainData.Code) +
                                            " and PROCDATE=(select max(d.PROCDATE) from " + AlneNix.AppStartup.DlvMTbl + " d where d.SORDER=" + AlneNix.AppStartup.DlvMTbl + ".SORDER and d.IRAIEDA=" + AlneNix.AppStartup.DlvMTbl + ".IRAIEDA)" +
                                            " and PROCNUM=(select max(d2.PROCNUM) from " + AlneNix.AppStartup.DlvMTbl + " d2 where d2.SORDER=" + AlneNix.AppStartup.DlvMTbl + ".SORDER and d2.IRAIEDA=" + AlneNix.AppStartup.DlvMTbl + ".IRAIEDA and d2.PROCDATE=" + AlneNix.AppStartup.DlvMTbl + ".PROCDATE)" +
                                            " order by DANDATE"))
                        {
                            // The query keeps rows of this order, branch and code whose PROCDATE
                            // is the latest and, within that date, whose PROCNUM is highest,
                            // ordered by DANDATE. Both maxima are taken over all rows of the order
                            // and branch regardless of code. OldJEda stores the first row's
                            // JobBranch before looping.
                            OldJEda = NouRireki.JobBranch;
                            do
                            {
                                // Per-record progress step. The catch block checks
                                // Counter.BtnStoped to decide whether an exception ends the whole
                                // run.
                                AlneNix.AppStartup.Counter.Count_CancelExit();
                                // Only delivery records whose processing date is today are
                                // converted. Any other record is logged with its keys, rolled
                                // back, and the do loop is left.
                                if (NouRireki.ProcDate != AlneNix.AppGlobals.Today19S)
                                {
                                    //処理日が本日でない納品からは、仮登録しない
                                    AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(43378) + "\r\n" +
                                                     AlneNix.MessageTranslator.TransMsg(43379) + "\r\n" +
                                                     AlneNix.MessageTranslator.TransMsg(43380) + "\r\n    [" + AlneNix.MessageTranslator.TransMsg(43381) + "] : " +
                                                     AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda + ", " +
                                                     AlneNix.MessageTranslator.TransMsg(42589) + "=" + NouRireki.ProcDate + ", " + AlneNix.MessageTranslator.TransMsg(24492) + "=" + NouRireki.ProcNum + ", " + AlneNix.MessageTranslator.TransMsg(43406) + "=" + NouRireki.JobBranch + ", " +
                                                     AlneNix.MessageTranslator.TransMsg(1808) + "=" + NouRireki.Code);
                                    // Each failure path inside the loop follows the same order:
                                    // roll back, show the log view, then break out of the do loop,
                                    // so execution continues after the loop.
                                    SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                                    SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                                    break;
                                }

                                // Update path, taken only when the row's fromR is R and this
                                // record has the first record's JobBranch. The receipt is looked
                                // up by order and a SEDA equal to the delivery's IraiEda.
                                if (MainData.fromR == "R" && OldJEda == NouRireki.JobBranch)
                                {
                                    // Not finding that receipt fails the row: it is logged with
                                    // both key pairs and rolled back, and the loop is left.
                                    if (!CReceFrom.GetSQL("select * from " + AlneNix.AppStartup.ReceTbl + " where SORDER=" + SqlHelper.QuoteValue(NouRireki.SOrder) + " and SEDA=" + NouRireki.IraiEda.ToString()))
                                    {
                                        //指定した照会の受データが見つからない
                                        AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(43407) + "\r\n    " +
                                        AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda + ", " + AlneNix.MessageTranslator.TransMsg(3315) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(43408) + "=" + NouRireki.IraiEda);
                                        SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                                        SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                                        break;
                                    }
                                    else
                                    {
                                        //指定した照会の受データが見つかった場合は、そのデータの部分を更新する
                                        IsNewData = false;
                                        // RReceTo keeps the receipt as it was before any change,
                                        // so MentRece and the seiban maintenance can compare old
                                        // and new values such as KVol and NDate.
                                        DlgKind = AlneNix.TDMode.Modi;
                                        RReceTo = CReceFrom.All;
                                        // When receipts are not meant to be provisional, a nonzero
                                        // status on the found receipt is reset to 0 and the reset
                                        // is logged.
                                        if (!SystemSettings.MakeReceNaijiInDelv && CReceFrom.RStatus != 0)
                                        {
                                            CReceFrom.RStatus = 0;
                                            AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(43416) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(3315) + "=" + CReceFrom.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(43408) + "=" + CReceFrom.SlipNumber, true);
                                        }
                                        // SLevel 1 or 2 is reset to 0 and logged; other levels are
                                        // kept.
                                        if (AlneNix.TextExtensions.In(CReceFrom.SLevel, new int[] { 1, 2 }))
                                        {
                                            CReceFrom.SLevel = 0;
                                            AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(43417) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(3315) + "=" + CReceFrom.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(43408) + "=" + CReceFrom.SlipNumber, true);
                                        }
                                    }
                                }
                                else
                                {
                                    //常に新規登録とする
                                    //仮登録とするかは設定へ依存する
                                    IsNewData = true;
                                    DlgKind = AlneNix.TDMode.New;
                                    // Cleared so the before-image carries nothing over from a
                                    // previous delivery record.
                                    RReceTo.Clear();    //きれいにしてから
                                    CReceFrom.AddRow();
                                    if (SystemSettings.MakeReceNaijiInDelv)
                                    {
                                        // Status 1 is set only when the setting asks for
                                        // provisional receipts; otherwise the status left by
                                        // AddRow stays.
                                        CReceFrom.RStatus = 1;
                                    }
                                    CReceFrom.SOrder = NouRireki.SOrder;
                                    CReceFrom.SlipNumber = UiMessages.GetMaxEdaPlusOne(10, CReceFrom.SOrder);
                                }
                                // Code comes from the delivery detail, which the query limited to
                                // MainData.Code. Customer, Nouba and Opt come from the form row,
                                // and CaseVolume and KeyVolume both take the handled arrival
                                // volume.
                                CReceFrom.Code = NouRireki.Code;
                                CReceFrom.Cust = MainData.Cust;
                                CReceFrom.Nouba = MainData.Nouba;
                                CReceFrom.Opt = MainData.Opt;
                                CReceFrom.CaseVolume = NouRireki.ArrivalHandledVolume;
                                CReceFrom.KeyVolume = NouRireki.ArrivalHandledVolume;
                                CReceFrom.NDate = NouRireki.dANDate;
                                // The existing note and a line break go through AddStrAfter, then
                                // an entry naming the delivery's order and branch is appended.
                                CReceFrom.SysNote = UiMessages.AddStrAfter(CReceFrom.SysNote, "\r\n") + AlneNix.MessageTranslator.TransMsg(43418) +
                                                  " : " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda + ";";
                                // The loop variable i is reused here as the calendar number for
                                // the delivery's Bumo, used by both date shifts below.
                                i = SqlHelper.GetCaleNo(NouRireki.Bumo);
                                // HDate equals the delivery date only when nothing has accumulated
                                // and the delivery date, today, the row's NDate and the row's
                                // HDate all match. Otherwise it is NDate moved back by both lead
                                // times on calendar i; for example, Lead 3 and Lead2 2 give an
                                // offset of -5.
                                if (NouRireki.AccumulatedVolume == 0 && NouRireki.dANDate == AlneNix.AppGlobals.Today19S
                                    && NouRireki.dANDate == MainData.NDate && MainData.NDate == MainData.HDate)
                                {
                                    CReceFrom.HDate = NouRireki.dANDate;
                                }
                                else
                                {
                                    CReceFrom.HDate = UiMessages.OiageDate(CReceFrom.NDate, -(RItem.Lead + RItem.Lead2), i);
                                }
                                // CDate is set only when a Nouba is given. HDate is located in the
                                // calendar, shifted back by that customer's YLead using its CaleN
                                // and calendar i, and then turned back into a date.
                                if (AlneNix.TextExtensions.isNotNull(MainData.Nouba))
                                {
                                    SqlHelper.GetCustRc(MainData.Nouba, ref RCustJ);
                                    int Jcalno2, Jcale2;
                                    Boolean JMoyo2;
                                    Jcalno2 = UiMessages.CaleFind(CReceFrom.HDate, -1, out JMoyo2);
                                    Jcale2 = UiMessages.CaleOiageYLead(Jcalno2, -RCustJ.YLead, RCustJ.CaleN, i);
                                    CReceFrom.CDate = UiMessages.GetDate(Jcale2);
                                }

                                // Reloads the item for the receipt's code, the same code used for
                                // the lock, before its flags are copied onto the receipt.
                                SqlHelper.GetItemRc(CReceFrom.Code, "", ref RItem);

                                CReceFrom.Hokan = RItem.Hokan;
                                // The DoSeiban copied here is the same item value tested later to
                                // decide whether seiban work runs.
                                CReceFrom.DoSeiban = RItem.DoSeiban;
                                CReceFrom.DoMultiplicity = RItem.DoMultiple;
                                CReceFrom.LinkSlip = RItem.LinkSlip;

                                //営業
                                if (AlneNix.AppStartup.Network.BumoLen < AlneNix.AppGlobals.MyUserName.Length)
                                {
                                    // A user name longer than Network.BumoLen is cut to its first
                                    // BumoLen characters and the cut is logged. With a limit of 4,
                                    // a 6-character name keeps its first 4 characters.
                                    CReceFrom.SalesOffice = AlneNix.TextExtensions.Substr(AlneNix.AppGlobals.MyUserName, 0, AlneNix.AppStartup.Network.BumoLen);
                                    AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(43383) + "\r\n" + AlneNix.MessageTranslator.TransMsg(40244) + "\r\n｢" + AlneNix.MessageTranslator.TransMsg(3923) + "｣=" + AlneNix.AppGlobals.MyUserName + " (" + UiMessages.ConvS(AlneNix.AppGlobals.MyUserName.Length) + AlneNix.MessageTranslator.TransMsg(40245) + ")\r\n[" + AlneNix.MessageTranslator.TransMsg(27932) + "]=" + UiMessages.ConvS(SystemSettings.BumoLen) + AlneNix.MessageTranslator.TransMsg(40245), true);
                                }
                                else
                                {
                                    // Names no longer than the limit are used whole.
                                    CReceFrom.SalesOffice = AlneNix.AppGlobals.MyUserName;
                                }

                                string GetPriceDate;
                                // Price lookup date: SearchByJDate 1 uses JDate and 0 or 2 uses
                                // CDate, each only if the receipt has that column. Every other
                                // case falls back to today.
                                if (SystemSettings.SearchByJDate == 1 && CReceFrom.FieldExist("JDATE"))
                                {
                                    GetPriceDate = CReceFrom.JDate;
                                }
                                else if (AlneNix.TextExtensions.In(SystemSettings.SearchByJDate, 0, 2) && CReceFrom.FieldExist("CDATE"))
                                {
                                    GetPriceDate = CReceFrom.CDate;
                                }
                                else
                                {
                                    GetPriceDate = AlneNix.AppGlobals.Today19S;
                                }

                                // Loads item, section, customer and currency records into the ref
                                // arguments for the receipt's code, Hokan, customer and price
                                // date, ready for the price check and MentRece.
                                JmReceItemLib.SetRcs(CReceFrom.Code, RItem.Hokan, CReceFrom.Cust, GetPriceDate, ref RItem, ref RSect, ref RCustJ, ref RJSyk);

                                //単価マスターが存在するか確認する
                                if (!AlneNix.AppGlobals.TextReadWrite)
                                {
                                    // The price-master check runs only when TextReadWrite is off.
                                    // With no price master, CanInputNoBaik lets the user choose to
                                    // continue. Declining, or the setting being off, logs the
                                    // record, rolls back and leaves the loop.
                                    bool ExistBaikM = JmReceItemLib.isExistBaikM(CReceFrom, true);
                                    if (!ExistBaikM)
                                    {
                                        if (SystemSettings.CanInputNoBaik)
                                        {
                                            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34886) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda))
                                            {
                                                AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(34887) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda);
                                                SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                                                SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (!ExistBaikM && !SystemSettings.CanInputNoBaik)
                                            {
                                                AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(34888) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda);
                                                SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                                                SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                                                break;
                                            }
                                        }
                                    }
                                }

                                // After-image of everything set so far, handed to MentRece
                                // together with the before-image and DlgKind.
                                RReceFrom = CReceFrom.All;
                                //受登録更新
                                bool DoHikiate;
                                string HikiMsg;
                                // The mode chosen from the settings is passed as it is; DoHikiate
                                // and HikiMsg come back as outputs.
                                JmReceItemLib.MentRece(DlgKind, RReceTo, ref RReceFrom, RItem, ref RSect, HikiateMode, false, out DoHikiate, out HikiMsg, null, false);
                                CReceFrom.SetAll(RReceFrom, 0);

                                // Seiban work runs only when the item's DoSeiban is in
                                // fbs_SeibanSet and MentRece reported no allocation through
                                // DoHikiate.
                                if (AlneNix.TextExtensions.In(RItem.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet) && !DoHikiate)
                                {
                                    // HikiateMode2 is the mode actually used for seiban work.
                                    // AutoChoose resolves by the item's ProjOnly: 0 or 2 gives
                                    // SeibanAuto and anything else gives ProjAuto.
                                    AlneNix.TMakeSeibanMode HikiateMode2 = HikiateMode;
                                    if (HikiateMode == AlneNix.TMakeSeibanMode.AutoChoose)
                                    {
                                        if (AlneNix.TextExtensions.In(RItem.ProjOnly, new int[] { 0, 2 }))
                                            HikiateMode2 = AlneNix.TMakeSeibanMode.SeibanAuto;
                                        else
                                            HikiateMode2 = AlneNix.TMakeSeibanMode.ProjAuto;
                                    }

                                    // ManualHikiate and ProjHikiate are logged with the record's
                                    // keys and turned into DontCare for the seiban calls.
                                    if (AlneNix.TextExtensions.In(HikiateMode, new object[] { AlneNix.TMakeSeibanMode.ManualHikiate, AlneNix.TMakeSeibanMode.ProjHikiate }))
                                    {
                                        AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(43384) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43385) + "\r\n    " +
                                                                      AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda + ", " +
                                                                      AlneNix.MessageTranslator.TransMsg(3315) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(43408) + "=" + NouRireki.IraiEda, true);
                                        HikiateMode2 = AlneNix.TMakeSeibanMode.DontCare;
                                    }

                                    // For a new receipt, the list is tested against the original
                                    // HikiateMode, so ManualHikiate, ProjHikiate and DontCare
                                    // never create a seiban here. MakeNaijiSeibanAut must also be
                                    // on, or the receipt must have an RSTATUS column equal to 0.
                                    if (IsNewData)
                                    {
                                        if (AlneNix.TextExtensions.In(HikiateMode, new object[] { AlneNix.TMakeSeibanMode.SeibanAuto,
                                                                                          AlneNix.TMakeSeibanMode.SeibanAutoAut,
                                                                                          AlneNix.TMakeSeibanMode.AutoChoose,
                                                                                          AlneNix.TMakeSeibanMode.SeibanKakunin,
                                                                                          AlneNix.TMakeSeibanMode.HikiateAuto,
                                                                                          AlneNix.TMakeSeibanMode.NoHikiMakeSeiban,
                                                                                          AlneNix.TMakeSeibanMode.ProjAuto })
                                                  && (SystemSettings.MakeNaijiSeibanAut || (CReceFrom.FieldExist("RSTATUS") && CReceFrom.RStatus == 0)))
                                        {
                                            //内示立ち上げ　(受指定時の制番立ち上げ が真　もしくは　受が仮登録(内示)  => 内示から制番立ち上げ)
                                            AlneNix.SalesLinkLedger BuSeiban = new AlneNix.SalesLinkLedger();
                                            // Fresh ledger and seiban table objects are created
                                            // for each call; HikiateMode2 and decimal.MinusOne are
                                            // passed through.
                                            AlneNix.SeibanTable BuPj = new AlneNix.SeibanTable();
                                            ObJmLib.MakeSeibanFromRece(JmReceItemLib, BuSeiban, BuPj, CReceFrom, ref RItem, HikiateMode2, false, decimal.MinusOne);
                                        }
                                    }
                                    else
                                    {
                                        // With TextReadWrite on and IsLogicNasiTextRead off,
                                        // HVolume is read again from the stored receipt by order
                                        // and slip number.
                                        if (AlneNix.AppGlobals.TextReadWrite && !AlneNix.AppGlobals.IsLogicNasiTextRead)
                                        {
                                            CReceFrom.HVolume = SqlHelper.GetDcm(" select HVOL from " + AlneNix.AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(CReceFrom.SOrder, CReceFrom.SlipNumber));
                                        }
                                        //引当確認
                                        bool KanryouHikaku = SqlHelper.ExistsSQL("select CODE from " + AlneNix.AppStartup.SeibTbl + " s , " + AlneNix.AppStartup.LnkSTbl + " ls where ls.SORDER = " + SqlHelper.QuoteValue(CReceFrom.SOrder) + " and ls.SEDA = " + CReceFrom.SlipNumber + " and s.SEIBAN = ls.SEIBAN and s.BEDA = ls. BEDA and s.HLEVEL = 3 ");

                                        // KanryouHikaku, computed just above, is true when a
                                        // seiban linked to this order and branch has HLEVEL 3. It
                                        // skips the shortfall prompt and enables the change prompt
                                        // below.
                                        if (AlneNix.TextExtensions.In(HikiateMode, new object[] { AlneNix.TMakeSeibanMode.ManualHikiate, AlneNix.TMakeSeibanMode.ProjHikiate }))
                                        {
                                            HikiateMode2 = AlneNix.TMakeSeibanMode.DontCare;
                                        }
                                        // An HVolume above the new KeyVolume, for example 100
                                        // against 80, forces HikiateAuto. The prompt appears only
                                        // when KanryouHikaku and TextReadWrite are both false, and
                                        // declining logs, rolls back and leaves the loop.
                                        if (CReceFrom.HVolume > CReceFrom.KeyVolume) //不足がある
                                        {
                                            if (KanryouHikaku || AlneNix.AppGlobals.TextReadWrite || UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(46662) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46663) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46664) + "\r\n" + AlneNix.MessageTranslator.TransMsg(29534)))
                                            {
                                                HikiateMode2 = AlneNix.TMakeSeibanMode.HikiateAuto;
                                            }
                                            else
                                            {
                                                AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(41987) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda + ", " + AlneNix.MessageTranslator.TransMsg(3315) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(43408) + "=" + NouRireki.IraiEda);
                                                SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                                                SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                                                break;
                                            }
                                        }
                                        else if (!IsNewData && RReceTo.KVol != CReceFrom.KeyVolume || RReceTo.NDate != CReceFrom.NDate)
                                        {
                                            // A change in key volume or delivery date needs the
                                            // user's consent when KanryouHikaku is set and
                                            // TextReadWrite is off. Declining logs, rolls back and
                                            // leaves the loop.
                                            if (!AlneNix.AppGlobals.TextReadWrite & KanryouHikaku)
                                            {
                                                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(41988) + "\r\n" + AlneNix.MessageTranslator.TransMsg(41989) +
                                                               "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(21689) + CReceFrom.SOrder + AlneNix.MessageTranslator.TransMsg(2) + CReceFrom.SlipNumber +
                                                               "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(41990)))
                                                {
                                                    AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(41987) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda + ", " + AlneNix.MessageTranslator.TransMsg(3315) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(43408) + "=" + NouRireki.IraiEda);
                                                    SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                                                    SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                                                    break;
                                                }
                                            }
                                        }

                                        // Applies the before and after receipts to the linked
                                        // seibans with HikiateMode2 as a modification. A positive
                                        // HVolume also triggers maintenance of the seiban delivery
                                        // dates.
                                        ObJmLib.MentSeibanFromRece(RReceTo, CReceFrom, ref RItem, IsNewData, HikiateMode2, false, AlneNix.TDMode.Modi);

                                        if (CReceFrom.HVolume > 0)
                                        {
                                            ObJmLib.MentSeibanNDateFromRece(RReceTo, CReceFrom);
                                        }
                                    }
                                }
                                // A null PSumi is stored as an empty string before saving.
                                if (AlneNix.TextExtensions.isNull(CReceFrom.PSumi))
                                    CReceFrom.PSumi = "";
                                // Clears the shared customer record so the next delivery record
                                // does not start with this one's data.
                                RCustJ.Clear();
                                SharedState.ErrF.Return(null);
                                // Same test as the branch that chose between lookup and AddRow, so
                                // a found receipt is updated and a freshly added row is inserted.
                                if (MainData.fromR == "R" && OldJEda == NouRireki.JobBranch)
                                {
                                    //更新
                                    CReceFrom.Update(false);
                                }
                                else
                                {
                                    // A fresh after-image is taken because CReceFrom may have
                                    // changed after SetAll, for example PSumi. It is then inserted
                                    // as new.
                                    RReceFrom = CReceFrom.All;
                                    CReceFrom.Insert(RReceFrom, AlneNix.TDMode.New, true, false, false);
                                }

                                //納品データを処理済みに更新
                                SqlHelper.ExeSQL("update " + AlneNix.AppStartup.DelvTbl + " set RSTATUS=3" + SqlHelper.SetInputDate(false) +
                                                                    " where SORDER=" + SqlHelper.QuoteValue(NouRireki.SOrder) +
                                                                    " and IRAIEDA=" + NouRireki.IraiEda);
                                // The update above set every delivery row of this order and branch
                                // to RSTATUS 3, with input-date columns from SetInputDate. The
                                // detail record then receives the receipt's slip number and is
                                // saved.
                                NouRireki.SlipNumber = CReceFrom.SlipNumber;
                                NouRireki.Update(false);
                            } while (NouRireki.Next());
                            // Shown once after the do loop, also when the loop was left by break.
                            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                        }
                        else
                        {
                            // 納品が見つからなかった場合
                            AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(43395) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43205) + "\r\n    [" + AlneNix.MessageTranslator.TransMsg(41339) + "] : " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda);
                            // No delivery detail found: the row is logged and rolled back, and
                            // continue skips EndTrans for it.
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                            continue;
                        }
                        // Ends the row's transaction under the same label used by BeginTrans and
                        // by every rollback.
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43188));
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from any step of the row arrive here and are converted so
                        // that a database error, if present, can be examined.
                        AlneNix.DbOperationException OPE = AlneNix.AppStartup.Err.ConvertToTException(ex);
                        // A failed lock, a lock-timeout or update-conflict database error, or a
                        // stopped counter ends the whole run after rollback and redisplay. Any
                        // other exception only rolls back this row and is logged with its order
                        // and branch, and the foreach moves on.
                        if (!AlneNix.AppGlobals.SuccessLock ||
                            (OPE.DbErr != null
                                && (SqlHelper.IsLockTimeoutErr(SqlHelper.Info.DBConnType, OPE.DbErr) || SqlHelper.IsUpdateConflictErr(SqlHelper.Info.DBConnType, OPE.DbErr))
                            || AlneNix.AppStartup.Counter.BtnStoped))
                        {
                            SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43188), ex);
                            Redisplay(0);
                            return;
                        }
                        else
                        {
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(43188));
                            AlneNix.AppStartup.Err.WriteToLog(AlneNix.MessageTranslator.TransMsg(43386) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + NouRireki.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + NouRireki.IraiEda, true);

                            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
                        }
                    }
                }//foreach
                // Redisplay(0) runs after all rows, just as it does on the fatal path in the catch
                // block.
                Redisplay(0);
            }
            finally
            {
                // Runs on every exit after the counter started, including the return from the
                // catch block.
                AlneNix.AppStartup.Counter.StopAbs();
            }
        }
    }
}

/*
 * Saves receipt actual records from the entry form in new, modify, delete and minus modes, and
 * offers the same save to callers outside the form. The register button handler checks the screen
 * state, works out the account type and mode, and opens one transaction for the whole save or one
 * per selected row. Inside it, Touroku may queue the change as a remote activity or hold the user
 * in a link panel first, and then ApplyRegistration passes the row to Seiki or Except. MentJAct
 * takes a row editor instead, copies it into the shared afq table, gives new keys when SOrder is
 * empty, and ends with the same Seiki or Except choice. SubRActData, Records.NewRc, afq,
 * batchMode, isBusy, and the cancelRequested and isEnterPressed flags polled while the link panel
 * is open are state shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Data;

namespace OrderEntry
{
    public partial class ReceiptEntryForm : DataEntryForm
    {
        /// <summary>
        /// Writes one receipt row that is not in Seiki mode. Delete removes the link rows and then
        /// the row. Modify runs as a delete followed by a re-add, and the re-add runs only when the
        /// delete succeeds. New fills Records.NewRc and adds it. On success the footer shows the
        /// key and prices, and for non-delete modes "SOrder,SEda,Bun" is saved per user under
        /// LastInputData, for example "A001,2,3" for SOrder A001, SEda 2, Bun 3. On failure the
        /// footer is cleared, and a failed modify also calls Redisplay(1).
        /// </summary>
        public void Except(AlneNix.TDMode DMode, AlneNix.RActTable RActData)
            {
            // With no current row nothing is written and no footer message is shown.
            if (RActData.CurrentExist() == false) {
                return;
            }

            // bExecF holds the result of the last step that ran, and the final if/else uses it to
            // choose between the success message and the failure path.
            bool bExecF = false;
            AlneNix.TRActRc ua;
            ua = new AlneNix.TRActRc();
            string GetSO = "";

            // ExceptNewCheck runs for every non-delete mode before any write is tried.
            if (DMode != AlneNix.TDMode.Del) {
                bExecF = ExceptNewCheck(RActData, DMode);
            }
            if (DMode == AlneNix.TDMode.Del) {
                // The key and both unit prices are copied into ua before the delete, because the
                // delete message built further down needs them after the row is gone.
                ua.SOrder = RActData.SOrder;
                ua.SEda = RActData.SlipNumber;
                ua.Bun = RActData.Portion;
                ua.Code = RActData.Code;
                ua.Jitu = RActData.UnitPrice;
                ua.Jitu0 = RActData.OriginalUnitPrice;
                // Link rows for the record are removed first, and then ExceptDelAct removes the
                // receipt row itself.
                DeleteLnkA(RActData, false);
                bExecF = ExceptDelAct(RActData, DMode);
            }
            else {
                //後でMakeUserFldListしないと取りこぼすフィールドがある
                RActData.MakeUserFldList(RActData);

                if (DMode == AlneNix.TDMode.Modi) {
                    // For modify, Records.NewRc is filled from RActData before the old row is
                    // deleted, so the values to re-add are held while the delete runs.
                    SetMentRcR(RActData, ref Records.NewRc);

                    // When this delete fails, bExecF stays false, no re-add is tried, and the
                    // failure path clears the footer and redisplays.
                    bExecF = ExceptDelAct(RActData, DMode);

                    if (bExecF) {
                        // The HeaderHandler query is captured between the delete and the re-add, then
                        // written back after a successful modification. After the grid is re-read,
                        // it moves back to the changed row by SORDER, SEDA and BUN.
                        if (HeaderHandler != null) {
                            GetSO = HeaderHandler.MemoSQL.Text;
                        }
                        // A Keiri of 1 on the re-added row becomes 2, and any other Keiri value is
                        // left as it is.
                        if (Records.NewRc.Keiri == 1) {
                            Records.NewRc.Keiri = 2;
                        }
                        bExecF = ExceptNewAct(RActData, DMode);
                    }
                }
                else {
                    // New mode fills Records.NewRc from RActData and adds it without deleting
                    // anything first.
                    SetMentRcR(RActData, ref Records.NewRc);
                    bExecF = ExceptNewAct(RActData, DMode);
                }
            }
            if (bExecF) {
                // GetSO is read only when HeaderHandler is not null, and this check needs the
                // same, so the query text written back here is the one saved during the modify.
                if ((DMode == AlneNix.TDMode.Modi)==true && HeaderHandler != null) {
                    HeaderHandler.MemoSQL.Text = GetSO;
                    HeaderHandler.GetData();
                    HeaderHandler.Grid.Locate("SORDER,SEDA,BUN", new object[] {Records.NewRc.SOrder, Records.NewRc.SEda, Records.NewRc.Bun});
                }
                if (DMode == AlneNix.TDMode.Del) {
                    // The delete message uses the ua snapshot, because the row is already removed.
                    // The other modes below read the same fields from Records.NewRc.
                    UiMessages.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(368) + ua.SOrder + "/" + ua.SEda.ToString() + "/" + ua.Bun.ToString() + AlneNix.MessageTranslator.TransMsg(118) + ua.Code + AlneNix.MessageTranslator.TransMsg(8752) + UiMessages.ConvS(ua.Jitu, false) + AlneNix.MessageTranslator.TransMsg(8753) + UiMessages.ConvS(ua.Jitu0, false));
                }
                else {
                    UiMessages.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(406) + Records.NewRc.SOrder + "/" + Records.NewRc.SEda.ToString() + "/" + Records.NewRc.Bun.ToString() + AlneNix.MessageTranslator.TransMsg(118) + Records.NewRc.Code + AlneNix.MessageTranslator.TransMsg(8752) + UiMessages.ConvS(Records.NewRc.Jitu, false) + AlneNix.MessageTranslator.TransMsg(8753) + UiMessages.ConvS(Records.NewRc.Jitu0, false));
                    // The key is stored as a private setting keyed by the user ID and this form's
                    // Name, with fields joined by commas.
                    CommonLib.SetTxt(AlneNix.AppGlobals.MyUserID, Name, "LastInputData",
                        Records.NewRc.SOrder + "," + Records.NewRc.SEda.ToString() + "," + Records.NewRc.Bun.ToString(), AlneNix.AppGlobals.AttribType.prv);
                }
            }
            else {
                // A failed save leaves no message in the footer. Only a modify redisplays, so the
                // grid shows the stored row again after a delete-and-re-add that did not finish.
                UiMessages.MsgFClear(Footer);
                if (DMode == AlneNix.TDMode.Modi) {
                    Redisplay(1);
                }
            }

        }

            /// <summary>
            /// Saves one receipt actual passed in as a row editor, without going through the button
            /// handler. It sets batchMode, locks the item code, creates itemResolver and Records if
            /// they do not exist yet, and loads the data into afq. When the stored row exists, NorM
            /// is turned into Modi. Delete or modify with no stored row ends through Err.Exit and
            /// returns false. After the link and allocation steps it calls Seiki or Except. One
            /// path returns true right after AllocateStock and skips that final call.
            /// </summary>
            public bool MentJAct(AlneNix.DataRowEditor dRActData, AlneNix.TDMode DMode)
            {
            bool bExecF;
            batchMode = true;
            // The lock is taken on the item code before any record for that code is read or
            // written here.
            SqlHelper.LockWithCode(dRActData.Code, true);

            // Records is built on itemResolver, so itemResolver must be created first.
            if (itemResolver == null) {
                itemResolver = new AlneNix.ReceManager(AlneNix.AppStartup.Network);
            }
            if (Records == null) {
                Records = new AlneNix.StockMovementProcessor(AlneNix.AppStartup.Network, itemResolver);
            }

            if (dRActData is AlneNix.RActTable)
            {
                // An RActTable argument is used as afq itself. Later changes here, such as key
                // numbering or clearing iPOrder, are therefore also seen by the caller.
                afq = (AlneNix.RActTable)dRActData;
            }
            else
            {
                if (afq == null) {
                    afq = new AlneNix.RActTable();
                }

                // afq is reused between calls, so its rows are cleared and one fresh row is added
                // before the copy. AddMode is then turned off for that row.
                afq.Table.Rows.Clear();
                afq.AddRow(true);
                afq.AddMode = false;
                // DataTable.Columns.Add throws on a duplicate name, so each of these extra columns
                // is added only when afq does not have it yet. This keeps repeat calls on the same
                // afq working.
                if (afq.FieldExist("IPORDER") == false) {
                    afq.Table.Columns.Add("IPORDER");
                }
                if (afq.FieldExist("IEDA") == false) {
                    afq.Table.Columns.Add("IEDA");
                }
                if (afq.FieldExist("IBUN") == false) {
                    afq.Table.Columns.Add("IBUN");
                }
                if (afq.FieldExist("FROMPS") == false) {
                    afq.Table.Columns.Add("FROMPS");
                }
                if (afq.FieldExist("LOTNAME") == false) {
                    afq.Table.Columns.Add("LOTNAME");
                }

                // The copy renames PORDER to SORDER, PEDA to SEDA and KUBU to FROMPS on the way
                // in. This fills the key fields and fromPS used further down.
                SqlHelper.CopyDt2Dt(dRActData, afq, null, false, new Dictionary<string, string>() { { "PORDER", "SORDER" }, { "PEDA", "SEDA" }, { "KUBU", "FROMPS" } }, false, true);
            }

            AlneNix.AppGlobals.TextReadWrite = true;

            // The message is built from the key as it stands, before any new numbers are given
            // below.
            SqlHelper.MakeCodeSOrderEBMsg(afq.Code, afq.SOrder, afq.SlipNumber, afq.Portion);

            //新規
            if (AlneNix.TextExtensions.isNull(afq.SOrder))
            {
                // An empty SOrder means a new record. SOrder comes from GetSetLastOrder,
                // SlipNumber is the current highest value plus one, and Portion comes from
                // GetMaxBunRAct1 for that SOrder and SlipNumber.
                afq.SOrder = UiMessages.GetSetLastOrder(11, SystemSettings.MultiSetHandOrder);
                afq.SlipNumber = UiMessages.GetMaxEdaPlusOne(11, afq.SOrder);
                afq.Portion = SqlHelper.GetMaxBunRAct1(afq.SOrder, afq.SlipNumber);
            }

            if (SubRActData == null) {
                SubRActData = new AlneNix.RActTable();
            }
            // These helpers are created only when the history or Seiban options are on, and only
            // the first time. Later calls reuse the same objects.
            if (AlneNix.AppStartup.Opt.Rireki || AlneNix.AppStartup.Opt.Seiban) {
                if (AlneNix.TextExtensions.isNull(SeibanDb)) {
                    SeibanDb = new AlneNix.PActBusiness();
                }
                if (AlneNix.TextExtensions.isNull(HistoryDb)) {
                    HistoryDb = new AlneNix.ActTable2();
                }
            }
            if (AlneNix.AppStartup.Opt.Seiban) {
                if (AlneNix.TextExtensions.isNull(SeibanSaver)) {
                    SeibanSaver = new AlneNix.SeibanTable();
                }
                if (AlneNix.TextExtensions.isNull(allocator)) {
                    allocator = new AlneNix.AllocationManager(SystemSettings);
                }
                if (AlneNix.TextExtensions.isNull(SeibanTable)) {
                    SeibanTable = new AlneNix.SalesLinkLedger();
                }
                if (AlneNix.TextExtensions.isNull(SeibanQuery)) {
                    SeibanQuery = new AlneNix.PurchaseLinkLedger();
                }
            }

            //該当実績無く、修正か削除→エラー
            string sn = SqlHelper.MakeSOrderEBStr(afq.SOrder, afq.SlipNumber, afq.Portion);

            //対象ヘッダがあれば読込む
            if (SubRActData.GetSQL("select * from " + AlneNix.AppStartup.RActTbl + " where " + sn, false, null) == true)
            {
                // A stored row exists, so its values become the original record, and NorM becomes
                // Modi because the record is already there.
                SetOrgRecord(SubRActData.All);
                if (AlneNix.TextExtensions.In((object)DMode, new object[] {AlneNix.TDMode.NorM}))
                {
                    DMode = AlneNix.TDMode.Modi;
                }
                // The DoRirekiKo flag is taken from the stored row, not from the input, because
                // the history checks below read it from afq.
                afq.DoRirekiKo = SubRActData.DoRirekiKo;
            }
            else
            {
                if (AlneNix.TextExtensions.In((object)DMode, new object[] {AlneNix.TDMode.Del, AlneNix.TDMode.Modi}))
                {
                    // Delete or modify needs a stored row. Without one the key is reported through
                    // Err.Exit and the method returns false before anything is written.
                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34883) + afq.SOrder + AlneNix.MessageTranslator.TransMsg(2) + afq.SlipNumber.ToString() + AlneNix.MessageTranslator.TransMsg(3) + afq.Portion.ToString());
                    return false;
                }
            }

            int xbun;

            TAkubu bv;
            int du;
            //新規で追加モードの場合
            if (AlneNix.TextExtensions.In((object)DMode, new object[] {AlneNix.TDMode.New}))
            {
                // For New, Portion is raised to at least the current highest Bun and is never
                // lowered. For example, Portion 1 with a highest value of 3 becomes 3, while
                // Portion 5 stays 5.
                int last = SqlHelper.GetMaxBunRAct1(afq.SOrder, afq.SlipNumber);
                if (afq.Portion < last)
                {
                    afq.Portion = last;
                }
            }


            // bv is worked out from AccountClass and decides both the Seiki/Except choice and the
            // allocation branch below.
            bv = GetAKTYpe(afq.AccountClass);
            if (AlneNix.TextExtensions.In((object)DMode, new object[] {AlneNix.TDMode.MinusJitu}))
            {
                // For MinusJitu the details in afq are set before the copy into SubRActData, so
                // the copied row already holds them.
                MeisaiSet_forMinusJitu(afq);
            }

            //afq --> SubRActData　転送
            SqlHelper.CopyDt2Dt(afq,SubRActData, null, false, null, true, true);

            // JizennSet gets the mode that may have been changed above, afq, the main data and afm
            // by reference.
            JizennSet(DMode, bv, afq, (AlneNix.ReceiptTableAccess)MainData, ref afm);
            if (this.isSeikiMode(bv))
            {
                // du starts as the item's DoSeiban. In Seiki mode it is then replaced by DOSEIBAN
                // read from the receipt table for this SOrder and SlipNumber.
                du = Records.ItemRc.DoSeiban;
            }
            else
            {
                du = Records.ItemRc.DoSeiban;
            }
                string sq = SqlHelper.MakeSOrderEStr(afq.SOrder, afq.SlipNumber);
                if (isSeikiMode(bv) == true) {
                    du = SqlHelper.GetInt("select DOSEIBAN from " + AlneNix.AppStartup.ReceTbl + " where " + sq);
                }

            // New and not Seiki, with du not zero: for the 計画外 account type, an empty iPOrder
            // leads to AllocateStock and an immediate return of true, so Seiki and Except further
            // down are not called on that path.
            if (((DMode == AlneNix.TDMode.New && du != 0 && !isSeikiMode(bv)))==true) {
                if (bv == ReceiptEntryForm.TAkubu.計画外) {
                    if (AlneNix.TextExtensions.isNull(afq.iPOrder)) {
                        AllocateStock(afq);

                        return true;
                    }
                    else {
                        // When iPOrder is set, AllocateReceipt runs first and the links are then
                        // built from the source key. The method goes on to Except below.
                        AllocateReceipt();
                        MakeLnkAFromIPOrder(afq, afq.iPOrder, afq.iEda, afq.iBun, afq.fromPS, DMode, true);
                    }
                }
            }
            else
            {
                //実績から入ってきたときで、変更して登録するとき
                if (AlneNix.TextExtensions.isNull(afq.iPOrder))
                {
                    // Links are built only when history or Seiban is active, and only for account
                    // classes S, V and R. The link rows are then read back and used for
                    // MentHikiateFromLnkA.
                    if (afq.DoRirekiKo != 0 || du != 0)
                    {
                        if (AlneNix.TextExtensions.In(afq.AccountClass, new string[] {"S", "V", "R"}))
                        {
                            MakeLnkA(afq, DMode);

                            AlneNix.LnkATable lm;
                            lm = new AlneNix.LnkATable();

                            xbun = afq.Portion;
                            if (DMode == AlneNix.TDMode.MinusJitu)
                            {
                                // MinusJitu reads link rows at the current highest Bun instead of
                                // afq.Portion.
                                xbun = SqlHelper.GetMaxBunRAct1(afq.SOrder, afq.SlipNumber);
                            }
                            bExecF = lm.GetSQL("select * from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(afq.SOrder, afq.SlipNumber, xbun));
                            if (bExecF == false)
                            {
                                // No link rows after MakeLnkA is an error, and the method returns
                                // false through Err.Exit.
                                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(44643));
                                return false;
                            }
                            MentHikiateFromLnkA(afq, lm, DMode);
                        }
                    }
                }
                else
                {
                    //実績から入ってきたときで、それを登録するとき
                    if (DMode == AlneNix.TDMode.New && AlneNix.TextExtensions.isNotNull(afq.iPOrder))
                    {
                        if (afq.DoRirekiKo != 0 || du != 0)
                        {
                            // After the links are built from the source key, the four source
                            // fields are cleared in afq before Seiki or Except runs.
                            MakeLnkAFromIPOrder(afq, afq.iPOrder, afq.iEda, afq.iBun, afq.fromPS, DMode, true);
                            afq.iPOrder = "";
                            afq.iEda = 0;
                            afq.iBun = 0;
                            afq.fromPS = "";
                        }
                    }
                }
            }

            // This is the final dispatch, and the same choice is made in ApplyRegistration for the
            // form path.
            if (this.isSeikiMode(bv))
            {
                Seiki(DMode, afq, (AlneNix.ReceiptTableAccess)MainData);
            }
            else
            {
                Except(DMode, afq);
            }
            return true;
        }

            /// <summary>
            /// Registers SubRActData for the given account type and mode. Ikkatu is stored in
            /// batchMode. Modes other than New and MinusJitu first restore the original record from
            /// AllOrg. In remote mode the change is written as an activity row and the method
            /// returns without saving locally. Otherwise it locks the code and, when links are
            /// needed, opens the link panel and waits on it. Finally ApplyRegistration does the
            /// save.
            /// </summary>
            public void Touroku(ReceiptEntryForm.TAkubu AKtype, AlneNix.TDMode DMode, bool Ikkatu)
            {
            batchMode = Ikkatu;

            if (AlneNix.TextExtensions.NotIn((object)DMode, new object[] {AlneNix.TDMode.New, AlneNix.TDMode.MinusJitu}))
            {
                // Modify and delete compare against the values loaded at read time, so those
                // original values are restored before JizennSet. New only copies FDate into
                // ReceiptRecord.
                SetOrgRecord(SubRActData.AllOrg);
            }
            else {
                if (DMode == AlneNix.TDMode.New) {
                    ReceiptRecord.FDate = SubRActData.FDate;
                }
            }

            JizennSet(DMode, AKtype, SubRActData, (AlneNix.ReceiptTableAccess)MainData, ref afm);

            if (NowRemoteActMode() == true) {
                // The activity kind is "RA-" followed by the DKubu text for the mode.
                string st = "RA-" + UiMessages.GetDKubu(DMode);

                AlneNix.AppGlobals.TextReadWrite = true;

                AlneNix.ActivityTable tn;
                tn = new AlneNix.ActivityTable();
                tn.GetNoData();
                tn.AddRow(true);
                // The copy renames SORDER to PORDER and SEDA to PEDA, the reverse of the renames
                // in MentJAct, because activity rows are keyed by PORDER, PEDA and BUN.
                SqlHelper.CopyDt2Dt(SubRActData, tn, null, false,
                    new Dictionary<string, string>() { { "SORDER", "PORDER" }, { "SEDA", "PEDA" } }, true, true);

                string tw = " where " +
                            "PORDER=" + SqlHelper.QuoteValue(SubRActData.SOrder) + " and " +
                            "PEDA=" + SubRActData.SlipNumber.ToString() + " and " +
                            "BUN=" + SubRActData.Portion.ToString();

                string ty = "";
                // With NotUseWroteFlagOnRemoteAct on, only a pending delete request for the same
                // key blocks the save. Otherwise a pending request of this same kind also blocks
                // it.
                if (SystemSettings.NotUseWroteFlagOnRemoteAct == true) {
                    ty = "DKUBU=" + SqlHelper.QuoteValue("RA-" + SystemSettings.DKubuDel);
                }
                else {
                    ty = "DKUBU in(" +
                         SqlHelper.QuoteValue(st) + "," +
                         SqlHelper.QuoteValue("RA-" + SystemSettings.DKubuDel) + ")";
                }

                // When any activity row for this key has ASTATUS 0, 2 or 8 and a matching DKUBU,
                // the new activity row is dropped. isBusy and TextReadWrite are reset, and nothing
                // is posted.
                if (0 < SqlHelper.GetInt("select Count(*) from " + AlneNix.AppStartup.AActTbl + tw + " and ASTATUS in(0,2,8) and " + ty)) {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32650) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32651));
                    isBusy = false;
                    AlneNix.AppGlobals.TextReadWrite = false;
                    
                    tn.CancelEdit(false);
                    return;
                }

                // AllActSet stamps the activity row with the kind st before it is posted.
                SqlHelper.AllActSet(tn, st);
                tn.Post(true, false, true);

                AlneNix.AppGlobals.TextReadWrite = false;

                // On the remote path only the activity row is written. The button text is reset
                // and the edit is cancelled, so the receipt row itself is not changed here.
                BtnTouroku00.Text = AlneNix.MessageTranslator.TransMsg(408);
                SubDh.CancelEdit();
                return;
            }

            // The item code is locked before the link check and the save that follow.
            SqlHelper.LockWithCode(SubRActData.Code, true);
            // Links must be handled when Seiki mode has history, or has a non-zero DOSEIBAN for
            // this SOrder and SlipNumber. They must also be handled for account class R when a
            // modify's item DoSeiban is in fbs_SeibanSet, or when the item keeps history with
            // DoSeiban zero.
            if (isSeikiMode(AKtype)==true && ((SubRActData.DoRirekiKo!=0 ||
                                               SqlHelper.GetInt("select DOSEIBAN from " + AlneNix.AppStartup.ReceTbl + " where " +
                                                         SqlHelper.MakeSOrderEStr(SubRActData.SOrder, SubRActData.SlipNumber, "")) != 0)) ||
                (((DMode == AlneNix.TDMode.Modi && SubRActData.AccountClass == "R" && AlneNix.TextExtensions.In(Records.ItemRc.DoSeiban,AlneNix.AppGlobals.fbs_SeibanSet)) ||
                  (SubRActData.AccountClass == "R" && Records.ItemRc.DoRirekiKo != 0 && Records.ItemRc.DoSeiban == 0))==true))
            {
                // New, Modify and MinusJitu open the link panel. Any other mode, such as Delete,
                // only removes the existing link rows.
                if (AlneNix.TextExtensions.In((object)DMode, new object[] {AlneNix.TDMode.New, AlneNix.TDMode.Modi, AlneNix.TDMode.MinusJitu}))
                {
                    // cancelRequested is set before the panel opens, so the wait loop below keeps
                    // running until an event handler clears it or clears isEnterPressed.
                    cancelRequested = true;
                    ShowLnkAPanel(SubRActData);
                    if (AlneNix.TextExtensions.In(SubRActData.AccountClass, new string[] {"S", "V", "R"}))
                    {
                        int abun = SubRActData.Portion;
                        if (DMode == AlneNix.TDMode.MinusJitu)
                        {
                            // MinusJitu checks the links stored at the current highest Bun instead
                            // of SubRActData.Portion.
                            abun = SqlHelper.GetMaxBunRAct1(SubRActData.SOrder, SubRActData.SlipNumber);
                        }
                        Decimal xxsum = SqlHelper.GetDcm("select sum(JITU0) from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(SubRActData.SOrder, SubRActData.SlipNumber, abun));
                        // The JITU0 values on the link rows must add up to at least
                        // OriginalUnitPrice. For example, links of 30 and 50 give 80, which is
                        // below 100, so the panel is cancelled and the shortfall is reported
                        // through Err.Exit.
                        if (xxsum < SubRActData.OriginalUnitPrice)
                        {
                            this.CancelLnkA(null, null);
                            AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(45615) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45616) + SubRActData.Hokan + AlneNix.MessageTranslator.TransMsg(45617) + xxsum.ToString());
                        }
                    }

                    // This loop blocks the click handler on the UI thread and pumps messages every
                    // 10 ms. Nothing inside the loop changes isEnterPressed or cancelRequested, so an event handler run
                    // by DoEvents must clear one of them, or the loop never ends. Under AutoTask
                    // the wait is skipped and cancelRequested stays true.
                    if (!AlneNix.AppGlobals.AutoTask.On)
                    {
                        do
                        {
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                        } while (isEnterPressed && cancelRequested);
                    }

                    // When the loop ends because isEnterPressed went false, cancelRequested is
                    // still true and the save goes on. When the loop ends because cancelRequested
                    // went false, CancelProc runs.
                    if (cancelRequested == false)
                    {
                        //修正前にエラーメッセージを表示した場合も、キャンセルが押されたとみなす
                        AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(32452));
                    }
                }
                else
                {
                    // Modes that do not open the panel get their link rows deleted before the
                    // save.
                    DeleteLnkA(SubRActData, false);
                }
            }
            // Runs on every path through Touroku that is not the remote one.
            ApplyRegistration(DMode, AKtype);
        }

            /// <summary>
            /// Saves SubRActData through Seiki or Except depending on the account type, then calls
            /// Err.Return and clears the customer record. It then records SubRActData.All as the
            /// new original values, which Touroku restores for the next modify or delete.
            /// </summary>
            private void ApplyRegistration(AlneNix.TDMode epi, TAkubu epj)
            {
            if (isSeikiMode(epj))
            {
                Seiki(epi, SubRActData, (AlneNix.ReceiptTableAccess)MainData);
            }
            else
            {
                Except(epi, SubRActData);
            }

                AlneNix.AppStartup.Err.Return();
                Records.CustRc.Clear();
                SetOrgRecord(SubRActData.All);
        }

            public override void On_BtnTouroku_Click(object sender, EventArgs e)
            {
            // The account type starts from the bar's setting and the mode from SelectedDMode.
            // Either may change before anything is saved.
            ReceiptEntryForm.TAkubu bv = this.GetAKTYpe(this.GetAkubuFromBar());
            AlneNix.TDMode epi = this.SelectedDMode;
            EditDbControl ef;

            if (epi != AlneNix.TDMode.New)
            {
                // Outside New mode the SORDER field must hold a value. When it is empty, a message
                // is shown and the handler returns before any transaction starts.
                ef = SubDh.FindEditDb("SORDER", true);
                if (ef != null && AlneNix.TextExtensions.isNull(ef._StrVal))
                {
                    this.UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(9343));
                    return;
                }
            }

            //サブのアクブがセットされている場合
            if (AlneNix.TextExtensions.isNotNull(SubRActData.AccountClass))
            {
                //アクブが未セット、あるいは新規以外
                if (bv == ReceiptEntryForm.TAkubu.err || epi != AlneNix.TDMode.New)
                {
                    // The row's own AccountClass is used for the type when the bar's type is err
                    // or the mode is not New.
                    bv = GetAKTYpe(SubRActData.AccountClass);
                }
            }

            //新規登録時のキー未入力
            if (AlneNix.TextExtensions.NotIn((object)epi, new object[] {AlneNix.TDMode.Del}) && !isSeikiMode(bv)) {
                // Outside Delete and Seiki mode, an empty SOrder or Code stops the save. The
                // message differs for New.
                if (AlneNix.TextExtensions.isNull(SubRActData.SOrder) || AlneNix.TextExtensions.isNull(SubRActData.Code)) {
                    string strErrMsg = AlneNix.MessageTranslator.TransMsg(9343); //修正・削除においてF8キー未押下
                    if (epi == AlneNix.TDMode.New) {
                        strErrMsg = AlneNix.MessageTranslator.TransMsg(9327); //新規時はF8でのみ新規登録なので
                    }
                    this.UiMessages.MsgS(strErrMsg);
                    return;
                }
            }

            // Modify or Delete on a row whose SkyOrder is not blank after Trim only shows a
            // message, and nothing is saved.
            if (AlneNix.TextExtensions.In((object)epi, new object[] {AlneNix.TDMode.Modi, AlneNix.TDMode.Del}) &&
                AlneNix.TextExtensions.isNotNull(SubRActData.SkyOrder.Trim()))
            {
                this.UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(45918));
            }
            else
            {
                //新規登録時の個口・・
                if (bv == ReceiptEntryForm.TAkubu.計画外 && epi == AlneNix.TDMode.New && AlneNix.TextExtensions.In(Records.ItemRc.DoSeiban,AlneNix.AppGlobals.fbs_SeibanSet))
                {
                    // New with the 計画外 type and a Seiban item only switches to view 1 and
                    // refreshes the labels. No save happens on this path.
                    this.viewSwitcher.Switch(1);
                    this.RefreshHeaderLabels();
                }
                else
                {
                    // isBusy stays set until the finally block, which runs on every return below,
                    // including those inside the transaction paths.
                    this.isBusy = true;
                    try
                    {
                        // When the active data has an error, the user is asked whether to cancel
                        // the edit, and nothing is saved either way.
                        if (this.ActiveDh.Database.Err_Have)
                        {
                            if (this.UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30017) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30018) + this.ActiveDh.Database.Err_Naiyou))
                            {
                                this.ActiveDh.On_nvCancel_Click(null, null);
                            }
                        }
                        else
                        {
                            if(this.Validate() == false)
                            {
                            }
                            else
                            {
                                // Pending edits in both panels are ended so their values reach the
                                // data before the checks and the save.
                                this.MainDh.EndEditAll();
                                this.SubDh.EndEditAll();
                                if (this.UiMessages.CanJituInput(true) == false)
                                {
                                }
                                else
                                {
                                    if (epi == AlneNix.TDMode.New || epi == AlneNix.TDMode.MinusJitu)
                                    {
                                        AlneNix.CustomerTable bVdu = new AlneNix.CustomerTable();
                                        // string.Compare is run on the customer's LASTSIMEDATE and
                                        // the row's FDate. When LASTSIMEDATE sorts equal to or
                                        // after FDate, New and MinusJitu saves are refused with a
                                        // message.
                                        if (bVdu.GetSQL("Select LASTSIMEDATE from " + AlneNix.AppStartup.CustTbl + " where CUST=" + AlneNix.AppStartup.LedgerDb.QuoteValue(this.SubRActData.Cust)) &&
                                                (string.Compare(bVdu.LastSimeDate, this.SubRActData.FDate) >= 0))
                                        {
                                            this.UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(45962));
                                            return;
                                        }
                                    }
                                    // Delete runs Tourokucheck here, before any transaction. Other
                                    // modes run it after the save, inside the transaction, where a
                                    // failing check rolls the save back.
                                    if (AlneNix.TextExtensions.isNotNull(SubDh) && AlneNix.TextExtensions.isNotNull(this.SubDh.UserWhereStr))
                                    {
                                        bool bOkF = true;
                                        if (epi == AlneNix.TDMode.Del) {
                                            ClickInvoker.Tourokucheck(SubDh, epi, SubRActData, ref bOkF, true, false);
                                        }
                                        if (bOkF == false) {
                                            return;
                                        }
                                    }
                                    if (isSeikiMode(bv))
                                    {
                                        // With more than one selected row, each row is saved in
                                        // its own transaction, and afu stays true for the loop
                                        // until the finally block resets it.
                                        List<int> myRowKeys = MainDh.SelectedList(0, true, "");

                                        if (myRowKeys.Count > 1)
                                        {
                                            afu = true;

                                            foreach (int i in myRowKeys)
                                            {
                                                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(32728), true);

                                                MainData.CurrentIndex = i;
                                                // SetNewData loads the main row at index i into
                                                // SubRActData, so each pass saves a different row
                                                // through the same object.
                                                SetNewData((AlneNix.ReceiptTableAccess)MainData, ref SubRActData);
                                                bool bLinked = false;
                                                if (epi == AlneNix.TDMode.New)
                                                {
                                                    if ((SubRActData.DoRirekiKo != 0 ||
                                                         MainData.DoSeiban != 0)==true)
                                                    {
                                                        // When AllTourokMode is 1 and the account class is S
                                                        // or V, links are built and the row is saved
                                                        // directly. This skips Touroku, and with it the
                                                        // remote path and the link panel wait.
                                                        if (SystemSettings.AllTourokMode == 1 && AlneNix.TextExtensions.In(SubRActData.AccountClass,new string[] {"S", "V"}))
                                                        {
                                                            //伝送指定がどうか
                                                            MakeLnkA(SubRActData, epi);

                                                            AlneNix.LnkATable xlm;
                                                            xlm = new AlneNix.LnkATable();
                                                            if (
                                                                xlm.GetSQL("select * from " + AlneNix.AppStartup.LnkATbl + " where " +
                                                                        SqlHelper.MakeSOrderEBStr(SubRActData.SOrder,
                                                                            SubRActData.SlipNumber, SubRActData.Portion)) == false) {
                                                                // No link rows after MakeLnkA is reported through
                                                                // Err.Exit.
                                                                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(44666));
                                                            }
                                                            MentHikiateFromLnkA(SubRActData, xlm, epi);

                                                            if (isSeikiMode(bv))
                                                            {
                                                                Seiki(epi, SubRActData, (AlneNix.ReceiptTableAccess)MainData);
                                                            }
                                                            else
                                                            {
                                                                Except(epi, SubRActData);
                                                            }
                                                            bLinked = true;
                                                        }
                                                    }
                                                }
                                                if (bLinked == false)
                                                {
                                                    // The true argument sets batchMode, which marks the save
                                                    // as part of a batch.
                                                    Touroku(bv, epi, true);
                                                }
                                                if (AlneNix.TextExtensions.isNotNull(SubDh) && AlneNix.TextExtensions.isNotNull(this.SubDh.UserWhereStr))
                                                {
                                                    bool bOkF = true;
                                                    if (epi != AlneNix.TDMode.Del) {
                                                        ClickInvoker.Tourokucheck(SubDh, epi, SubRActData, ref bOkF, true, false);
                                                    }
                                                    // A row that fails the check has only its own
                                                    // transaction rolled back, and the loop goes on with
                                                    // the next selected row.
                                                    if (bOkF == false) {
                                                        SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(32728));
                                                        continue;
                                                    }
                                                }
                                                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(32728));
                                            }
                                        }
                                        else {
                                            // The single-row Seiki path uses one transaction with
                                            // the same direct link branch as the loop above.
                                            SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(32728), true);
                                            bool bLinked = false;
                                            if (epi == AlneNix.TDMode.New)
                                            {
                                                if ((SubRActData.DoRirekiKo != 0 ||
                                                     MainData.DoSeiban != 0)==true)
                                                {
                                                    if (SystemSettings.AllTourokMode == 1 && AlneNix.TextExtensions.In(SubRActData.AccountClass,new string[] { "S", "V" }))
                                                    {
                                                        //伝送指定がどうか
                                                        MakeLnkA(SubRActData, epi);

                                                        AlneNix.LnkATable xlm;
                                                        xlm = new AlneNix.LnkATable();
                                                        if (
                                                            xlm.GetSQL("select * from " + AlneNix.AppStartup.LnkATbl + " where " +
                                                                    SqlHelper.MakeSOrderEBStr(SubRActData.SOrder,
                                                                        SubRActData.SlipNumber, SubRActData.Portion)) == false)
                                                        {
                                                            AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(44666));
                                                        }
                                                        MentHikiateFromLnkA(SubRActData, xlm, epi);

                                                        if (isSeikiMode(bv))
                                                        {
                                                            Seiki(epi, SubRActData, (AlneNix.ReceiptTableAccess)MainData);
                                                        }
                                                        else
                                                        {
                                                            Except(epi, SubRActData);
                                                        }

                                                        SetAddBtn();
                                                        bLinked = true;
                                                    }
                                                }
                                            }
                                            if (bLinked == false)
                                            {
                                                Touroku(bv, epi, false);
                                            }

                                            // After a New save in the detail view, the detail
                                            // fields are cleared when ClearNaviPnl is set, and
                                            // focus moves to the first field with TabIndex 0 with
                                            // its text selected.
                                            if (SelectedDMode == AlneNix.TDMode.New && BarNaviPnl.BtnV.Checked &&
                                                SubDh.MeisaiPanel != null)
                                            {
                                                //新規モードで、NaviMeisaiビューでは、下部明細をクリアしてフォーカスセットする
                                                if (SystemSettings.ClearNaviPnl)
                                                {
                                                    //明細エリアをクリア（設定により）
                                                    foreach (Control c in PnlNaviMeisai.Controls)
                                                    {
                                                        if (c is EditDbControl)
                                                        {
                                                            ((EditDbControl) c)._StrVal = "";
                                                        }
                                                    }
                                                }

                                                //フォーカスをセット
                                                foreach (Control c in PnlNaviMeisai.Controls)
                                                {
                                                    if (c is EditDbControl && ((EditDbControl) c).TabIndex == 0)
                                                    {
                                                        ((EditDbControl) c).SetFocus();
                                                        ((EditDbControl) c).EditDbEdt0.SelectAll();
                                                        // Only the first control with TabIndex 0 gets focus.
                                                        break;
                                                    }
                                                }
                                            }

                                            if (AlneNix.TextExtensions.isNotNull(SubDh) && AlneNix.TextExtensions.isNotNull(SubDh.UserWhereStr)) {
                                                bool bOkF = true;
                                                if (epi != AlneNix.TDMode.Del) {
                                                    ClickInvoker.Tourokucheck(SubDh, epi, SubRActData, ref bOkF, true, false);
                                                }
                                                // A failed check rolls back this save. The return
                                                // still runs the finally block.
                                                if (bOkF == false) {
                                                    SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(32728));
                                                    return;
                                                }
                                            }
                                            SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(32728));
                                        }
                                    }
                                    else
                                    {
                                        // A save outside Seiki mode uses one transaction around
                                        // Touroku. Afterwards SOrder, SlipNumber and Cust are kept
                                        // in fubanSOrder, lastEda and lastCust.
                                        SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(32728), true);
                                        Touroku(bv, epi, false);

                                        fubanSOrder = SubRActData.SOrder;
                                        lastEda = SubRActData.SlipNumber;
                                        lastCust = SubRActData.Cust;
                                        if (AlneNix.TextExtensions.isNotNull(SubDh) && AlneNix.TextExtensions.isNotNull(SubDh.UserWhereStr)) {
                                            bool bOkF = true;
                                            if (epi != AlneNix.TDMode.Del) {
                                                ClickInvoker.Tourokucheck(SubDh, epi, SubRActData, ref bOkF, true, false);
                                            }
                                            if (bOkF == false) {
                                                SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(32728));
                                                return;
                                            }
                                        }
                                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(32728));
                                    }

                                    SetAddBtn();
                                }
                            }
                        }
                    }
                    catch(Exception ef1)
                    {
                        // Any exception in the save paths rolls back the transaction through
                        // RBTransErr instead of reaching the caller.
                        SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(32728), ef1);
                    }
                    finally
                    {
                        // The reset in this finally block depends on akubuValue and the mode. New
                        // outside except mode redisplays. Modify and Delete clear the details and
                        // redisplay. Other modes reload the sub panel with no record.
                        afu = false;
                        this.isBusy = false;
                        if (!this.isExceptMode(this.akubuValue) && epi == AlneNix.TDMode.New)
                        {
                            Redisplay(0);
                        }
                        if (AlneNix.TextExtensions.NotIn((object)epi, new object[] {AlneNix.TDMode.Modi, AlneNix.TDMode.Del}))
                        {
                            SubDh.GetNoRecord();
                        }
                        else
                        {
                            this.SubDh.MeisaiClear();
                            Redisplay(0);
                        }
                        BtnTouroku00.Text = AlneNix.MessageTranslator.TransMsg(408);
                    }
                }
            }
        }

        //キャンセルボタンが押されたときの処理
            public override void On_BtnCancel_Click(object sender, System.EventArgs e)
            {
                // Cancelling drops the sub panel's edit and redisplays it. MinusJitu sets its
                // detail values again, and the add button is reset.
                SubDh.CancelEdit();
                SaiHyoujiSub(0);
            if (AlneNix.TextExtensions.In((object)this.SelectedDMode, new object[] {AlneNix.TDMode.MinusJitu}))
            {
                MeisaiSet_forMinusJitu(SubRActData);
            }

            SetAddBtn();
        }

        protected bool NowRemoteActMode()
            {
            // Remote mode needs UseRemoteAct. New is always remote under that setting, and other
            // modes are remote only with UseRemoteModi. For example, Modi with UseRemoteModi off
            // returns false.
            return (SystemSettings.UseRemoteAct == true && (SelectedDMode == AlneNix.TDMode.New || SystemSettings.UseRemoteModi == true))? true:false;
        }

        protected void KarivolReset(AlneNix.DataRowEditor ReceData)
        {
            // Sets KARIVOL to 0 on every receipt row with this SOrder and SEDA that meets the
            // NotEqOrNull condition on KARIVOL against -999999.
            SqlHelper.ExeSQLNoInputDate("update " + AlneNix.AppStartup.ReceTbl + " set KARIVOL=0 where SORDER=" +
                                 SqlHelper.QuoteValue(ReceData.SOrder) +
                                 " and SEDA=" + ReceData.SlipNumber.ToString() +
                                 " and " + SqlHelper.NotEqOrNull("KARIVOL", "-999999"));
        }

            public void ExceptTouroku_そのうち消す(object sender)
        {
            if (NowRemoteActMode() == true) {
                return;
            }
        }
    }
}

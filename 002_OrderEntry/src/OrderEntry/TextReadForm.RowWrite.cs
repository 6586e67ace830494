/*
 * Writes the rows of the loaded text data (insertData) into table tbl one row at a time, and
 * collects every error into dbErrors, which is handed to SharedState.ErrF.Return before the method
 * returns. Flags for which columns are present are worked out once. Each row then gets default
 * dates, an optional refresh of its key fields through MessageService, and validation through
 * OwnerFrm.ValidatingChkAll. After that it goes to a branch chosen by tbl, and each branch calls
 * its own pre-processing and maintenance helpers. When isTranMode and SetTransactionOneRecord are
 * both set, each row runs in its own transaction, committed on success and rolled back in the
 * per-row catch. A failing row writes its message into its EResult column and the loop moves on to
 * the next row. The finally block always closes any ProjectEditForm opened for project rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.TextExtensions;
using static AlneNix.MessageTranslator;
using Err = AlneNix.ErrorHandler;

namespace OrderEntry {
  public partial class TextReadForm : BaseDockForm2 {
    /// <summary>
    /// 新規登録前/変更前/削除前ロジック/一括４
    /// </summary>
    /// <param name="OwnerFrm">自画面インスタンス</param>
    /// <param name="tbl">対象テーブル</param>
    /// <param name="TransName">読み込みトランザクション名</param>
    public bool NewData_LogicNasiCheck_LogicAriWrite(DataEntryForm OwnerFrm, string tbl, string TransName) {
      // With both settings on, the rows are emptied, so the method always returns at one of the
      // two zero-row checks below: false when isChecking is set, true otherwise. The loop is never
      // reached.
      if (UseAlternateStockForm && AppStartup.Network.SetTransactionOneRecordTana) {
        //[表記：1]
        insertData.Table.Rows.Clear();
      }
      //エラー
      if (UseAlternateStockForm && insertData.Table.Rows.Count == 0 && isChecking) {//[表記：2]
        // Even with nothing to write, the error container is filled and returned, so the caller
        // always receives a result object with its count and loop count set.
        dbErrors.ErrCount = dbErrors.ErrList.Count;
        dbErrors.LoopCount = AppStartup.Err.LoopCount;
        SharedState.ErrF.Return(dbErrors);
        return false;
      }
      //正常
      if (insertData.Table.Rows.Count == 0) {//[表記：3]
        // An empty input that is not under checking counts as success. Returning here also ensures
        // the do/while below, which starts with First(), always has at least one row.
        dbErrors.ErrCount = dbErrors.ErrList.Count;
        dbErrors.LoopCount = AppStartup.Err.LoopCount;
        SharedState.ErrF.Return(dbErrors);
        return true;
      }

      // Starts true and is cleared when a row's validation leaves a message, when any error sits
      // in the global error list after validation, when a row throws, or when On_CheckUpdateRecord
      // answers Cancel. Once cleared, it stays false for the rest of the call.
      bool bKENNG = true;//権限チェック
      // Set true only when a row gets through the whole per-row try. It is never reset, so a
      // single completed row is enough to keep it true.
      bool bTranCompl = false;
      // Created on the first slip row and reused for every later slip row, so it always holds the
      // last row copied into it.
      SlipTable JmcLotLis_Slip = null;
      //全体の訂正前レコード用pportyを追加
      TSlipRc ORE_SlipOrgAll;
      // Filled through out parameters by MaeShoriSlip and TranMaeShoriRece on each row of those
      // tables, before any read.
      TSlipRc ORE_SlipAll;
      TReceRc ORE_SlipReceOrgAll;
      TReceRc ORE_SlipReceAll;
      // These record holders are passed by ref into the pre-processing and maintenance calls. They
      // are created once per call, not per row, so a value one row leaves behind is still present
      // when the next row starts.
      TItemMemoryRc ORE_SlipItemMemoryAll = new TItemMemoryRc();
      TSectRc ORE_SlipSectAll = new TSectRc();
      TCustRc ORE_SlipCustAll = new TCustRc();
      TCustRc ORE_CopyCustAll = new TCustRc();
      TCurrRc ORE_SlipCurrAll = new TCurrRc();  

      // The helpers are created lazily inside the branches that need them and then shared by all
      // later rows of the same call.
      ReceiptTableAccess JmcSInKPSq = null;
      SeibanTable JmcSInSeib = null;
      AllocationManager JmcSInSei = null;
      // Decides, together with the mode and DoSeiban, which flag is passed to MentSlip for slip
      // rows.
      bool sinVol0Mt = true;

      try {
        insertData.tName = tbl;
        // Column-presence flags are computed once because every row of insertData has the same
        // columns. Some flags are also switched off for specific tables, such as CODE for the head
        // and Teik tables, or BUMO and MainBUMO for the section table.
        bool fc_CODE = insertData.FieldExist("CODE") && tbl != AppStartup.HeadTbl && tbl != AppStartup.TeikTbl;
        bool fc_BUMO = insertData.FieldExist("BUMO") && tbl != AppStartup.SectTbl;
        bool fc_MAIN = insertData.FieldExist("MainBUMO") && tbl != AppStartup.SectTbl;
        bool fc_VEND = insertData.FieldExist("VENDOR");
        bool fc_HOKAN = insertData.FieldExist("HOKAN");
        insertData.FieldExist("PORDER");
        insertData.FieldExist("SORDER");
        // The SDATE default is not applied for the EPBM, seiban and change tables, even when the
        // column exists.
        bool fc_SDATE = insertData.FieldExist("SDATE") && TextExtensions.NotIn(tbl, AppStartup.EPBMTbl, AppStartup.SeibTbl, AppStartup.ChngTbl);//[表記：6]
        bool fc_EDATE = insertData.FieldExist("EDATE") && tbl != AppStartup.EPBMTbl;//[表記：7]
        bool fc_TDATE = insertData.FieldExist("TDATE");//[表記：8]
        bool fc_INPUTDATE = insertData.FieldExist("INPUTDATE");//[表記：9]
        // Holds the customer value read from a row of the RAct table before pre-processing, so it
        // can be put back afterwards.
        string slashCode = "";
        string sMsg = "";
        // All rows of tbl fetched once up front and passed to the activity and withdrawal
        // pre-processing routines on every row.
        DataRowEditor allD = Dialogs.GetAllData(tbl);

        //トランザクションファイルアクセッサ
        currentDataHolder.Database = insertData;
        // The shared data holder points at the same insertData object, so whatever validation does
        // through currentDataHolder acts on the row being written.
        currentDataHolder.Database.tName = tbl;
        // The old list is cleared before the holder is pointed at the field list from the table
        // definition of tbl.
        currentDataHolder.LstMainTblField.Clear();
        currentDataHolder.LstMainTblField = AppStartup.Teigi.GetTable(currentDataHolder.Database.tName).GetFieldNameList;//トランザクション「各種入出力共通」で使用

        // Created on the first slip row and reused for the later ones.
        global::AlneNix.SlipProcessor JmcLotLisOBMqu = null;//インスタンス初期化スキップのため

        if (MessageService == null) MessageService = new DepartmentChangeService(null);
        // Reset here and raised by one for each row that is not skipped, so it counts the rows
        // actually processed in this call.
        AppGlobals.TextReadRowNum = 0;

        insertData.First();
        do {
          // The division column decides the mode. An unknown value falls back to NorM, and an
          // empty value means New.
          TDMode uDMode = Dialogs.GetDMode(insertData.DivisionClass, TDMode.NorM);
          if (TextExtensions.isNull(insertData.DivisionClass)) uDMode = TDMode.New;
          // Counted before the skip check, so skipped rows are counted too.
          AppStartup.Counter.Count();
          // Outside transaction mode, rows marked for delete or modify are skipped; the comparison
          // ignores letter case. Inside a do/while, continue jumps to insertData.Next(), so the
          // loop still moves forward.
          if (!isTranMode && TextExtensions.In(insertData.DivisionClass.ToUpper(), AppConfig.DKubuDel.ToUpper(), AppConfig.DKubuModi.ToUpper())) {//[表記：12]
            continue;
          }

          int tranRNo = insertData.CurrentIndex;
          sMsg = "";
          // Emptied for every row, so the errors gathered below into EResult and dbErrors belong
          // only to the current row.
          if (AppStartup.Err.ErrList.Count > 0) AppStartup.Err.ErrList.Clear();//[表記：14]

          //日付補正
          if (fc_SDATE) {
            // An empty start date gets a fixed low default value. The end date below gets a fixed
            // high one.
            if (TextExtensions.isNull(insertData.SDate)) insertData.SDate = "000000011";
          }//[表記：15]
          if (fc_EDATE) {
            if (TextExtensions.isNull(insertData.EDate)) insertData.EDate = "999999991";
          }//[表記：16]
          if (fc_TDATE) {
            if (TextExtensions.isNull(insertData.TDate)) insertData.TDate = "000000011";
          }

          //未登録時登録日付を補正
          if (fc_INPUTDATE && insertData.InputDate == 0) insertData.InputDate = Database.TodayInputDate();//[表記：18]

          //部門>>全体のチェック
          bool p_TranNoCheck = fc_BUMO && insertData.Bumo != AppGlobals.cDefBumo && insertData.Bumo != "ALL";//[表記：19]

          // Each row has its own try, so an exception from one row is recorded for that row and
          // the loop goes on with the next.
          try {

            // Raised only for rows that get past the skip check.
            AppGlobals.TextReadRowNum++;

            // Opens the per-row transaction. It is ended after the branch work, or rolled back in
            // the catch below.
            if (isTranMode && AppConfig.SetTransactionOneRecord) {//単独 or 追加で各行でトランする対応
              Database.BeginTrans(TransName, true);//[表記：21]

              // A result text left on the row from an earlier run stops the row unless forceWrite
              // is set. The column is emptied first, so any text later written into EResult for
              // this row starts from empty.
              if (!forceWrite && insertData.FieldExist("EResult") && TextExtensions.isNotNull(insertData.EResult)) {
                string sEResult = insertData.EResult; insertData.EResult = "";
                AppStartup.Err.Exit(sEResult);//[表記：23]
              }
            }

            // Each key column present in the row is copied into MessageService. When Check
            // succeeds for tbl, SetVals writes the values taken from other tables back into
            // insertData, using keyIndexMap. The message from Check stays in sMsg, which then goes
            // into validation.
            if (AppConfig.DoUpdateCheck) {//登録時、自動でセットするキー項目を更新（他のテーブルから値を持ってくる項目）
              MessageService.Clear();
              if (fc_CODE) MessageService.SetFld(Code: insertData.Code);
              if (fc_BUMO) MessageService.SetFld(Bumo: insertData.Bumo);
              if (fc_MAIN) MessageService.SetFld(MainBumo: insertData.MainBumo);
              if (fc_VEND) MessageService.SetFld(Vendor: insertData.Vendor);
              if (fc_HOKAN) MessageService.SetFld(Hokan: insertData.Hokan);
              if (insertData.FieldExist("MOTO")) MessageService.SetFld(Moto: insertData.Moto);//[表記：24]
              if (insertData.FieldExist("KCODE")) MessageService.SetFld(KCode: insertData.KCode);
              if (insertData.FieldExist("NEWCODE")) MessageService.SetFld(NewCode: insertData.NewCode);
              if (insertData.FieldExist("VCODE")) MessageService.SetFld(VCode: insertData.VCode);
              if (insertData.FieldExist("NEXTBOMO")) MessageService.SetFld(NextBumo: insertData.NextBumo);
              if (insertData.FieldExist("NOUBA")) MessageService.SetFld(Nouba: insertData.Nouba);
              if (insertData.FieldExist("NDATE")) MessageService.SetFld(NDate: insertData.NDate);
              if (insertData.FieldExist("PDATE")) MessageService.SetFld(PDate: insertData.PDate);
              // The DDATE column is passed as the YDate argument.
              if (insertData.FieldExist("DDATE")) MessageService.SetFld(YDate: insertData.DDate);
              if (insertData.FieldExist("WCODE")) MessageService.SetFld(WCode: insertData.WCode);
              if (insertData.FieldExist("JCODE")) MessageService.SetFld(JCode: insertData.JCode);
              if (insertData.FieldExist("CUST")) MessageService.SetFld(Cust: insertData.Cust);
              if (insertData.FieldExist("KVOL")) MessageService.SetFld(KVol: insertData.KeyVolume);
              if (insertData.FieldExist("KBAN")) MessageService.SetFld(KBan: insertData.BatchNumber);
              if (MessageService.Check(tbl, out sMsg)) {
                MessageService.SetVals(ref insertData, keyIndexMap);
              }
            }

            // Slip rows without a department take the vendor's. A delete or modify row must match
            // an existing slip by order, branch and batch number, or it stops with a message
            // naming those three values.
            if (isTranMode && tbl == AppStartup.SlipTbl) {//[表記：25]
              if (TextExtensions.isNullBumo(insertData.Bumo) && TextExtensions.isNotNullBumo(insertData.Vendor))
                insertData.Bumo = insertData.Vendor;

              if (TextExtensions.In(uDMode, TDMode.Del, TDMode.Modi)) {
                // Only the order number is quoted; the branch and batch values go into the SQL
                // text as plain numbers.
                if (!Database.ExistsSQL("select * from " + AppStartup.SlipTbl + " where PORDER=" + Database.QuoteValue(insertData.POrder) + " and PEDA=" + insertData.ProcessBranch + " and KBAN=" + insertData.BatchNumber)) {
                  AppStartup.Err.Exit(TransMsg(34987)
                    , TransMsg(6) + insertData.POrder + TransMsg(2) + insertData.ProcessBranch + TransMsg(29915) + insertData.BatchNumber
                   );
                }
              }
            } else if (isTranMode && tbl == AppStartup.RActTbl) {//[表記：29]
              ((ReceiptEntryForm)OwnerFrm).SelectedDMode = uDMode;
              // The customer is saved here, before the pre-processing in the RAct branch runs, so
              // it can be put back there.
              slashCode = insertData.Cust;
            }

            // Validation appends its messages to sMsg by ref, after any message that Check already
            // left there.
            OwnerFrm.ValidatingChkAll(currentDataHolder, insertData, ref sMsg);//[表記：26]

            // A failed validation does not stop the row. The row still goes on into the table
            // branch below, and only the returned flag records the failure.
            if (TextExtensions.isNotNull(sMsg)) {
              AppStartup.Err.Pool(sMsg);
              bKENNG = false;
            } else {
              insertData.EResult = "";
            }
            // C#では表記：22の処理でThrowしていないエラーメッセージはforeachで取得
            foreach (DbOperationException er in AppStartup.Err.ErrList) {
              // Each pooled error message is added to the row's result with a trailing space.
              insertData.EResult = insertData.EResult + er.TMessage + " ";
              bKENNG = false;//[表記：27]
            }

            // Activity rows take one of two paths, depending on whether the account class is in
            // SeikiKubuSet. Each path reads the existing record, runs pre-processing that fills
            // OrgRc and NewRc, and then runs the matching maintenance call.
            if (isTranMode && tbl == AppStartup.SActTbl) {

              ActivityValidator JmcUMa_SAct = new ActivityValidator(AppConfig, null, null, null, null);
              if (TextExtensions.In(insertData.AccountClass, AppGlobals.SeikiKubuSet)) {
                // The slip's PSUMI check is done only when at least one of the two permissions is
                // off.
                if (!(AppConfig.CanSagyInptFromTranWithoutPSumi && AppConfig.CanSizaiInptFromTranWithoutPSumi)) {
                  var tm = new DataRowEditor();
                  // Reads the slip's PSUMI and, through the vendor's section record, its GKU
                  // value, for the row's order, branch and batch.
                  tm.GetSQL("select s.PSUMI,c.GKU from " + AppStartup.SlipTbl + " s"
                    + " left join " + AppStartup.SectTbl + " c on s.VENDOR=c.BUMO"
                    + " where " + Database.MakePOrderEKStr(insertData.POrder, insertData.ProcessBranch, insertData.BatchNumber, "s")
                  , false);
                  if (tm.RecordCount > 0) {
                    if (!AppConfig.CanSagyInptFromTranWithoutPSumi) {
                      // GakuCode 1 is governed by the Sagy permission and any other code by the
                      // Sizai permission. For example, with Sagy off, GakuCode 1 and a PSumi value
                      // outside cPSumiSet, the row stops with the settings message.
                      if (tm.GakuCode == 1 && TextExtensions.NotIn(tm.PSumi, AppGlobals.cPSumiSet)) {
                        AppStartup.Err.Exit(Dialogs.MakeSetteiMsg(TransMsg(42181)
                                                     , AppStartup.Pipeline.CanSagyInptFromTranWithoutPSumi, true
                                                     , true/*一括訂正のため*/
                                    ));
                      }
                    }
                    if (!AppConfig.CanSizaiInptFromTranWithoutPSumi) {
                      if (tm.GakuCode != 1 && TextExtensions.NotIn(tm.PSumi, AppGlobals.cPSumiSet)) {
                        AppStartup.Err.Exit(Dialogs.MakeSetteiMsg(TransMsg(42181)
                                                     , AppStartup.Pipeline.CanSizaiInptFromTranWithoutPSumi, true
                                                     , true/*一括訂正のため*/
                                    ));
                      }
                    }
                  }
                }

                // insertData is cast through object so the maintenance routine can treat it as an
                // activity table.
                ActTable2 actRow = (ActTable2)(object)insertData;
                JmcUMa_SAct.ReadToDataTable_AtoShori(uDMode, indexKeyMap, ref actRow, null);// 訂正前レコードをフィールド項目型DataTable化　//[表記：34]
                JmcUMa_SAct.MaeShoriSAct(insertData, uDMode, out JmcUMa_SAct.OrgRc, out JmcUMa_SAct.NewRc, allD
                                      , ref sMsg
                                      , false, null, indexKeyMap);

                JmcUMa_SAct.MentSAct(insertData, uDMode, false, true, false, indexKeyMap
                                    , "", "", "");
              } else {
                ActTable2 actRow = (ActTable2)(object)insertData;
                JmcUMa_SAct.ReadToDataTable_AtoShori_AExpt(uDMode, indexKeyMap, ref actRow, null);
                // With the update-check box ticked, the activity's CODE must exist in the head
                // table.
                if (DoUpdateCheckBox.Checked) {
                  if (!tempData.GetSQL("select CODE from " + AppStartup.HeadTbl + " where CODE=" + Database.QuoteValue(actRow.Code), false)) {
                    AppStartup.Err.Exit(TransMsg(53387));
                  }
                }
                JmcUMa_SAct.MaeShoriSAct(insertData, uDMode, out JmcUMa_SAct.OrgRc, out JmcUMa_SAct.NewRc, allD
                                      , ref sMsg
                                      , true, null, indexKeyMap);
                // Set before MentSAct_AExpt is called.
                JmcUMa_SAct.IkkatuBtnClick = true;
                JmcUMa_SAct.MentSAct_AExpt(insertData, uDMode, false, indexKeyMap, null
                                    , "", "", "");
              }
            }
            //----------------------------------------------------- 倉庫間移動処理
            else if (isTranMode && UsePreferredPayableForm) {//注意タイプおよび伝票番号等の関係で全ファイル処理時のみ実行
              // The processor gets the required-field list for ASOKO, filled by
              // Dialogs.GetFieldRequiredOfEfld.
              StockTransferProcessor Kham7 = new StockTransferProcessor(AppConfig, null);
              List<string> subSet = new List<string>();
              Dialogs.GetFieldRequiredOfEfld(ref subSet, "ASOKO", 0);
              Kham7.MentPAct_ASoko((PActBusiness)(object)insertData, null, uDMode, subSet, "", "", "");
            } else if (isTranMode && UseEditPayableForm) {//注意タイプおよび伝票番号等の関係で全ファイル処理時のみ実行
                                  //---------------------------------------------------- 入出庫処理
              if (TextExtensions.isNull(insertData.FDate)) insertData.FDate = AppGlobals.Today19S;
              // Before registration, an empty date becomes today and an empty class becomes H, and
              // fromHR is always set to R.
              if (TextExtensions.isNull(insertData.Kubu)) insertData.Kubu = "H";
              insertData.fromHR = "R";
              ((ActEntryForm)OwnerFrm).TranTouroku(insertData, uDMode, false);
            } else if (tbl == AppStartup.PActTbl) {//[表記：30]
              // These defaults are applied to PAct rows in every mode, but the row is registered
              // only in transaction mode. This test does not check isTranMode, so PAct rows
              // outside transaction mode also stop here instead of reaching the generic update
              // check further down.
              if (TextExtensions.isNull(insertData.FDate)) insertData.FDate = AppGlobals.Today19S;
              if (TextExtensions.isNull(insertData.Kubu)) insertData.Kubu = "H";
              //-------------------------------------------------- 出庫依頼書
              if (isTranMode) {
                ((PickActForm)OwnerFrm).TranTouroku(insertData, uDMode, false);
              }
            }

            else if (isTranMode && tbl == AppStartup.RActTbl) {//[表記：31]

              // The owner form is cast to the receipt entry form, which handles the final
              // maintenance through MentJAct.
              ReceiptEntryForm receiptForm = (ReceiptEntryForm)OwnerFrm;

              if (columnFilter == null) columnFilter = new ReceManager(AppConfig);
              // Pre-processing may change the row's customer. The value saved earlier is restored
              // for new and modify rows when SearchByNouba is on.
              columnFilter.TranMaeShoriRAct(insertData, uDMode, ref ORE_SlipItemMemoryAll, ref ORE_SlipSectAll, ref ORE_SlipCustAll, ref ORE_CopyCustAll, ref ORE_SlipCurrAll, ref sMsg);

              if (TextExtensions.In(uDMode, TDMode.New, TDMode.Modi) && TextExtensions.isNotNull(slashCode) && AppConfig.SearchByNouba) {
                insertData.Cust = slashCode;
              }

              // 訂正で変更できない項目の変更・入力を再考しようとした場合、エラー
              if (TextExtensions.In(uDMode, TDMode.New, TDMode.Modi) && TextExtensions.In(insertData.AccountClass, AppGlobals.jSeikiKubuSet) && !AppConfig.CanInputCustRAct && TextExtensions.isNotNull(insertData.Cust) && insertData.Cust != AppConfig.AActNullVal
                  && insertData.Cust != Database.GetStr("select CUST from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(insertData.SOrder, insertData.SlipNumber))
              ) {
                // Stops a new or modify row of a regular account class when customer input is not
                // permitted and its customer differs from the one stored on the receipt. An empty
                // customer, or the configured null value, is allowed.
                AppStartup.Err.Exit("[" + AppStartup.Pipeline.CanInputCustRAct.Title + TransMsg(45506), sMsg);
              }
              // If MentJAct reports failure, the row is stopped with the no-message constant.
              if (!receiptForm.MentJAct(insertData, uDMode)) {
                AppStartup.Err.Exit(AppGlobals.cNoMsg);
              }
            } else if (isTranMode && tbl == AppStartup.HActTbl) {
              // The allowed withdrawal classes follow the user's two permissions. ReadWrite2 on
              // both gives H and C, ReadWrite2 on one gives only that one, and neither leaves the
              // set null.
              string[] hKubuSet = null;
              TKengen kengenH = AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAInptH_H);
              TKengen kengenC = AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAInptH_C);
              if (kengenH == TKengen.ReadWrite2 && kengenC == TKengen.ReadWrite2) {
                hKubuSet = new string[] { "H", "C" };
              } else if (kengenH == TKengen.ReadWrite2) {
                hKubuSet = new string[] { "H" };
              } else if (kengenC == TKengen.ReadWrite2) {
                hKubuSet = new string[] { "C" };
              }
              WithdrawalForm withdrawal = new WithdrawalForm(AppConfig, null, null, hKubuSet);
              withdrawal.MaeShoriHAct(insertData, uDMode, out withdrawal.OrgHActrc, out withdrawal.HNewRc, allD, ref sMsg, indexKeyMap);
              withdrawal.MentHAct_AInptH((ActTable)(object)insertData, uDMode, false, false, indexKeyMap);
            } else if (isTranMode && tbl == AppStartup.SlipTbl) {
              // Slip rows: pre-processing fills the original and new slip records and the item
              // record. If the item's DoSeiban is in fbs_SeibanSet, seiban allocation is
              // maintained by mode. Then the row is copied into the slip table and maintained.
              if (JmcLotLis_Slip == null) JmcLotLis_Slip = new SlipTable();
              if (JmcLotLisOBMqu == null) JmcLotLisOBMqu = new global::AlneNix.SlipProcessor(AppConfig);
              JmcLotLisOBMqu.MaeShoriSlip(insertData, uDMode, ref ORE_SlipItemMemoryAll, out ORE_SlipOrgAll, out ORE_SlipAll, JmcLotLis_Slip, ref sMsg, indexKeyMap);
              if (TextExtensions.In(ORE_SlipItemMemoryAll.DoSeiban, AppGlobals.fbs_SeibanSet)) {
                if (JmcSInSei == null) JmcSInSei = new AllocationManager(AppConfig);
                TSlipRc parentRc = new TSlipRc();
                SlipTable parentSlip = new SlipTable();
                // A new row with a parent order looks up the parent slip at batch 0. If a parent
                // order is named but not found, the row's result is set, the transaction is rolled
                // back, and the loop goes to the next row without marking the row as completed.
                if (uDMode == TDMode.New) {
                  if (parentSlip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(insertData.iPOrder, insertData.iEda, 0, ""), false)) {
                    parentRc = parentSlip.All;
                  } else if (TextExtensions.isNotNull(insertData.iPOrder)) {
                    insertData.EResult = TransMsg(35949);
                    ((SqlBuilder)Database).RBTrans(TransMsg(30522));
                    continue;
                  }
                  string seibMsg = "";
                  // With no parent order, the new slip serves as its own parent with code and
                  // seiban blanked. Allocation is expanded, released again through KaijyoSons, and
                  // the held volume is set to zero.
                  if (TextExtensions.isNull(insertData.iPOrder)) {
                    parentRc = ORE_SlipAll;
                    parentRc.Code = "";
                    parentRc.Seiban = "";
                    JmcSInSei.Tenkai(parentRc, ref ORE_SlipAll, ref seibMsg, false, -1, "", false);
                    JmcSInSei.KaijyoSons(ORE_SlipAll.POrder, ORE_SlipAll.PEda, ORE_SlipAll.DoSeiban, parentRc.Seiban, parentRc.BEda, true, false);
                    ORE_SlipAll.HVol = 0;
                  } else {
                    JmcSInSei.Tenkai(parentRc, ref ORE_SlipAll, ref seibMsg, false, -1, "", false);
                  }
                } else if (uDMode == TDMode.Modi) {
                  // && binds tighter than ||, so this reads: (MentMaeKouteiSeib and the delivery
                  // date changed) or KVol changed or HVol changed. For example, with
                  // MentMaeKouteiSeib off, only the date changed and the volumes equal, the test
                  // is false and the date-shift path below is tried.
                  if (AppConfig.MentMaeKouteiSeib && ORE_SlipAll.NDate != ORE_SlipOrgAll.NDate || (ORE_SlipAll.KVol != ORE_SlipOrgAll.KVol || ORE_SlipAll.HVol != ORE_SlipOrgAll.HVol)) {
                    // The held volume is put back to its original value before all allocations for
                    // the order are maintained.
                    ORE_SlipAll.HVol = ORE_SlipOrgAll.HVol;
                    string seibMsg = "";
                    JmcSInSei.MentSeibAllPOrder(ORE_SlipOrgAll, ORE_SlipAll, JmcLotLis_Slip, ref seibMsg, false, true, false, false, AppConfig.MentMaeKouteiSeib, false);
                  } else if (TextExtensions.isNotNull(ORE_SlipOrgAll.POrder) && ORE_SlipOrgAll.NDate != ORE_SlipAll.NDate && ORE_SlipOrgAll.PSumi != "Q") {
                    HikiTable hiki = new HikiTable();
                    // Allocation rows are ordered by code, then those whose slip seiban matches
                    // theirs, then other matches, then those with no slip seiban, and finally by
                    // HID.
                    string seibOrder = "case when s.SEIBAN=h.SEIBAN then '11' else '22' end";
                    if (hiki.GetSQL("select h.*,s.PORDER as PO,s.PEDA as PE,s.SEIBAN as SS,s.BEDA as SB from " + AppStartup.HikiTbl + " h"
                      + " left join " + AppStartup.SlipTbl + " s on s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.KBAN=0 "
                      + " where " + Database.MakePOrderEStr(ORE_SlipOrgAll.POrder, ORE_SlipOrgAll.PEda, "h")
                      + " order by h.CODE, case when " + Database.IsNull("s.SEIBAN", false) + " then '55' else " + seibOrder + " end,HID", false)) {
                      do {
                        hiki.NDate = ORE_SlipAll.NDate;
                        // Each allocation's PDate is moved by the day difference between the
                        // original and new slip PDate. The message passed in names the HID and the
                        // old date.
                        hiki.PDate = Dialogs.CalcYYMMDD(hiki.PDate, Dialogs.NissuuSa(ORE_SlipOrgAll.PDate, ORE_SlipAll.PDate)
                          , TransMsg(9682) + " : HID=" + hiki.HID + ", " + TransMsg(16861) + "=" + hiki.PDate + "\r\n" + TransMsg(12398));
                        hiki.Update(false, "", false, true);
                      } while (hiki.Next());
                    }
                  }
                  // After the date handling, the new record takes its held volume from the slip
                  // table.
                  ORE_SlipAll.HVol = JmcLotLis_Slip.HVolume;
                } else if (uDMode == TDMode.Del) {
                  // Deleting a child slip first removes its allocation rows under the parent. If
                  // none were deleted, a message is shown, the transaction is rolled back, and the
                  // row is skipped.
                  if (TextExtensions.isNotNull(insertData.iPOrder)
                      && Database.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + Database.MakePOrderECodeStr(insertData.iPOrder, insertData.iEda, insertData.Code, "")
                                        + " and " + Database.MakeIPOrderEStr(insertData.POrder, insertData.ProcessBranch, "")) == 0) {
                    Dialogs.MsgS(TransMsg(36777) + "\r\n" + TransMsg(39735) + "\r\n" + TransMsg(36760)
                      + Database.MakeCodePOrderEKMsg(insertData.Code, insertData.POrder, insertData.ProcessBranch, insertData.BatchNumber), null);
                    ((SqlBuilder)Database).RBTrans(TransMsg(30522));
                    continue;
                  }
                  // The original record with key volume zero is passed as the new state, so
                  // allocations across the order are maintained as if the quantity were removed.
                  ORE_SlipAll = ORE_SlipOrgAll;
                  ORE_SlipAll.KVol = 0;
                  string seibMsg = "";
                  JmcSInSei.MentSeibAllPOrder(ORE_SlipOrgAll, ORE_SlipAll, null, ref seibMsg, false, true, false, false, true, false);
                  if (TextExtensions.In(ORE_SlipOrgAll.DoSeiban, AppGlobals.bs_SeibanSet)) {
                    JmcLotLisOBMqu.CloseShori(ORE_SlipOrgAll, true, true, true, false, new TSlipRc(), false, false, false, true, false);
                  }
                }
              }
              // The file row is copied into the slip table, which MentSlip then maintains. Delete
              // rows get no slip maintenance here.
              Database.CopyDt2Dt(insertData, JmcLotLis_Slip, null, false, null, true, true);
              if (uDMode != TDMode.Del) {
                // sinVol0Mt is true only for DoSeiban 1 on a non-new row. For example, DoSeiban 1
                // with Modi gives true, DoSeiban 1 with New gives false, and DoSeiban 0 gives
                // false. For new rows, the flag passed to MentSlip is true only when DoSeiban is
                // 0.
                sinVol0Mt = TextExtensions.In(ORE_SlipItemMemoryAll.DoSeiban, 1);
                if (TextExtensions.In(ORE_SlipItemMemoryAll.DoSeiban, 1) && uDMode == TDMode.New) sinVol0Mt = false;
                JmcLotLisOBMqu.MentSlip(JmcLotLis_Slip, JmcLotLis_Slip, ORE_SlipOrgAll, ref ORE_SlipAll, ref ORE_SlipItemMemoryAll, TMentHost.Yes
                  , uDMode != TDMode.New || TextExtensions.In(ORE_SlipItemMemoryAll.DoSeiban, 0) || sinVol0Mt && TextExtensions.isNull(ORE_SlipAll.Seiban)
                  , false, false, false, true, false, false, false, false, true, null, false, false);
                // Start-of-work stock is maintained only when a BDate is given and the row is new
                // or had no BDate before.
                if (TextExtensions.isNotNull(insertData.BDate)) {
                  if (uDMode == TDMode.New || TextExtensions.isNull(ORE_SlipOrgAll.BDate)) Database.MentChakushuZaik(JmcLotLis_Slip, ORE_SlipOrgAll, true);
                }
                // A slip whose PSumi is still empty and that has a DDate is updated with the P
                // status for its current row.
                if (JmcLotLis_Slip.PSumi == "" && TextExtensions.isNotNull(JmcLotLis_Slip.DDate)) {
                  SlipProcessor slipProc = new SlipProcessor(AppConfig);
                  slipProc.Kousin(JmcLotLis_Slip, "P", new List<int>() { JmcLotLis_Slip.CurrentIndex }, true, false);
                }
              }
            } else if (isTranMode && tbl == AppStartup.ReceTbl) {
              // Becomes true when MentRece has already made the seiban, so the seiban block below
              // is skipped.
              bool seibanMade = false;
              if (JmcSInKPSq == null) JmcSInKPSq = new ReceiptTableAccess();
              if (columnFilter == null) columnFilter = new ReceManager(AppConfig);
              if (JmcSInSei == null) JmcSInSei = new AllocationManager(AppConfig);
              columnFilter.TranMaeShoriRece(insertData, uDMode, out ORE_SlipReceOrgAll, out ORE_SlipReceAll, ref JmcSInKPSq, ref ORE_SlipItemMemoryAll
                , ref ORE_SlipSectAll, ref ORE_SlipCustAll, ref ORE_CopyCustAll, ref ORE_SlipCurrAll, ref sMsg, indexKeyMap);
              // A receipt whose original key volume was 0, now raised above 0 with a linked slip,
              // first has its linked slip and allocation rows for that order deleted.
              if (TextExtensions.isNotNull(ORE_SlipReceOrgAll.Code) && ORE_SlipReceOrgAll.KVol == 0 && ORE_SlipReceAll.KVol > 0 && ORE_SlipReceAll.LinkSlip == 1) {
                Database.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(ORE_SlipReceAll.SOrder, ORE_SlipReceAll.SEda, ""));
                Database.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(ORE_SlipReceAll.SOrder, ORE_SlipReceAll.SEda, ""));
              }
              if (uDMode != TDMode.Del) {
                // The held volume is read from the stored receipt, not from the file, so the text
                // import cannot overwrite it.
                ORE_SlipReceAll.HVol = Database.GetDcm(" select HVOL from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(insertData.SOrder, insertData.SlipNumber, ""));
                // A receipt allocated from another order loses the NaijiKesikomi status and is
                // reset to 0.
                if (insertData.FieldExist("IPORDER") && TextExtensions.isNotNull(insertData.iPOrder) && ORE_SlipReceAll.RStatus == AppConfig.NaijiKesikomi) {
                  ORE_SlipReceAll.RStatus = 0;
                }
                string receMsg;
                columnFilter.MentRece(uDMode, ORE_SlipReceOrgAll, ref ORE_SlipReceAll, ORE_SlipItemMemoryAll, ref ORE_SlipSectAll
                  , JmcSInSei.GetMakeSeibanMode(true), false, out seibanMade, out receMsg, null, false);
                JmcSInKPSq.RStatus = ORE_SlipReceAll.RStatus;
                JmcSInKPSq.MakeUserFldList(JmcSInKPSq);
                // For a new linked-slip receipt, each XSLIP user-field definition whose SQL
                // mentions XRECE is evaluated against every slip row of the order, in KBAN order,
                // and the results are posted together.
                if (uDMode == TDMode.New) {
                  JmcSInKPSq.Insert(ORE_SlipReceAll, TDMode.New, true, false, false);
                  if (ORE_SlipReceAll.LinkSlip == 1) {
                    UserFieldDataAccess userFld = new UserFieldDataAccess();
                    if (userFld.GetSQL("select * from " + AppStartup.UfldTbl + " where TNAME=" + Database.QuoteValue("XSLIP") + " and USERSQL like " + Database.QuoteValue("%XRECE%"), false)) {
                      SlipTable linkSlip = new SlipTable();
                      if (linkSlip.GetSQL("select * from " + AppStartup.SlipTbl + " where PORDER=" + Database.QuoteValue(ORE_SlipReceAll.SOrder) + " and PEDA=" + ORE_SlipReceAll.SEda + " order by KBAN", false)) {
                        do {
                          userFld.First();
                          do {
                            object userVal = JmcSInKPSq.GetUserSQLValue(userFld.UserSql, linkSlip);
                            linkSlip.SetVal(userFld.Field, userVal, null);
                          } while (userFld.Next());
                        } while (linkSlip.Next());
                        linkSlip.Post(true, false, true);
                      }
                    }
                  }
                } else {
                  JmcSInKPSq.All = ORE_SlipReceAll;
                }
              }
              SalesLinkLedger linkLedger = new SalesLinkLedger();
              SeibanTable seibTbl = new SeibanTable();
              // When the item code changed on a receipt whose original DoSeiban is not 0,
              // allocation is released, unless actual quantities exist, which stops the row.
              if (ORE_SlipReceAll.Code != ORE_SlipReceOrgAll.Code && ORE_SlipReceOrgAll.DoSeiban != 0) {
                if (JmcSInSei == null) JmcSInSei = new AllocationManager(AppConfig);
                if (ORE_SlipReceAll.TJitu > 0 || ORE_SlipReceAll.TJituM > 0) {
                  AppStartup.Err.Exit(TransMsg(38887));
                }
                JmcSInSei._KaijyoFromRece(linkLedger, seibTbl, JmcSInKPSq.HVolume, 0, JmcSInKPSq.SOrder, JmcSInKPSq.SlipNumber, JmcSInKPSq, true, TDMode.Modi);
              }
              // New rows make seiban records, modify rows update them and their delivery date, and
              // any other mode deletes them.
              if (TextExtensions.In(ORE_SlipItemMemoryAll.DoSeiban, AppGlobals.fbs_SeibanSet) && !seibanMade) {
                if (JmcSInSei == null) JmcSInSei = new AllocationManager(AppConfig);
                TMakeSeibanMode makeMode = JmcSInSei.GetMakeSeibanMode(true);
                if (uDMode == TDMode.New) {
                  JmcSInSei.MakeSeibanFromRece(columnFilter, linkLedger, seibTbl, JmcSInKPSq, ref ORE_SlipItemMemoryAll, makeMode, true, -1);
                } else if (uDMode == TDMode.Modi) {
                  JmcSInSei.MentSeibanFromRece(ORE_SlipReceOrgAll, JmcSInKPSq, ref ORE_SlipItemMemoryAll, false, makeMode, true, TDMode.Modi);
                  JmcSInSei.MentSeibanNDateFromRece(ORE_SlipReceOrgAll, JmcSInKPSq);
                } else {
                  JmcSInSei.DeleteFromRece(linkLedger, seibTbl, JmcSInKPSq.HVolume, 0, JmcSInKPSq, true, TDMode.Del);
                }
              }
              // Allocation from a source receipt named by iPOrder and iEda: the source must exist,
              // and the allocated quantity is taken off the source's case and key volumes.
              if (TextExtensions.In(uDMode, TDMode.New, TDMode.Modi) && insertData.FieldExist("IPORDER") && TextExtensions.isNotNull(insertData.iPOrder)) {
                TMakeSeibanMode moveMode = JmcSInSei.GetMakeSeibanMode(true);
                string moveMsg;
                ReceiptTableAccess motoRece = new ReceiptTableAccess();
                if (!motoRece.GetSQL("select * from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(insertData.iPOrder, insertData.iEda, ""), false)) {
                  AppStartup.Err.Exit(TransMsg(46951));
                } else {
                  TItemMemoryRc motoItem = new TItemMemoryRc();
                  // A different item code needs CanHikiateOtherCode and a confirmation from the
                  // user. Declining cancels processing. The item record is then taken from the
                  // source's code and storage place.
                  if (JmcSInKPSq.Code != motoRece.Code) {
                    if (!AppConfig.CanHikiateOtherCode) {
                      AppStartup.Err.Exit(Dialogs.MakeSetteiMsg(TransMsg(34889) + "\r\n" + TransMsg(34890) + "\r\n\r\n" + TransMsg(34891)
                        , AppStartup.Pipeline.CanHikiateOtherCode, true, true));
                    }
                    if (!Dialogs.MsgDlg(TransMsg(34442) + "\r\n" + TransMsg(34443) + "\r\n" + TransMsg(34444), null)) {
                      AppStartup.Err.CancelProc(TransMsg(34445));
                    }
                    columnFilter.SetItem(motoRece.Code, motoRece.Hokan, ref motoItem);
                  } else {
                    motoItem = ORE_SlipItemMemoryAll;
                  }
                  // Remaining = key volume minus actual quantity. For example, 10 − 4 = 6. Zero
                  // stops the row, and a request of 8 against 6 needs CanHikiateLargeVol.
                  decimal remainVol = motoRece.KeyVolume - motoRece.ActualQuantity;
                  if (remainVol == 0) {
                    AppStartup.Err.Exit(TransMsg(34448));
                  }
                  if (JmcSInKPSq.KeyVolume > remainVol && !AppConfig.CanHikiateLargeVol) {
                    AppStartup.Err.Exit(Dialogs.MakeSetteiMsg(TransMsg(34892) + "\r\n" + TransMsg(34893) + "\r\n\r\n" + TransMsg(34891)
                      , AppStartup.Pipeline.CanHikiateLargeVol, true, true));
                  }
                  TReceRc motoOrgRc = motoRece.All;
                  TReceRc motoRc = motoOrgRc;
                  // A source with a linked slip needs CanHikiateLinkSlip, and the new receipt must
                  // also be linked.
                  if (TextExtensions.NotIn(motoOrgRc.LinkSlip, 0)) {
                    if (!AppConfig.CanHikiateLinkSlip) {
                      AppStartup.Err.Exit(Dialogs.MakeSetteiMsg(TransMsg(34894) + "\r\n" + TransMsg(34895) + "\r\n" + TransMsg(1872) + "\r\n" + TransMsg(34896)
                        , AppStartup.Pipeline.CanHikiateLinkSlip, true, true));
                    }
                    if (TextExtensions.In(JmcSInKPSq.LinkSlip, 0)) {
                      AppStartup.Err.Exit(TransMsg(34897) + "\r\n" + TransMsg(34898));
                    }
                  }
                  // Large floors the results at zero. For example, a key volume of 10 minus 8
                  // gives 2, and 10 minus 12 gives 0.
                  motoRc.CVol = Dialogs.Large(motoRc.CVol - JmcSInKPSq.KeyVolume, 0);
                  motoRece.CaseVolume = motoRc.CVol;
                  motoRc.KVol = Dialogs.Large(motoRc.KVol - JmcSInKPSq.KeyVolume, 0);
                  motoRece.KeyVolume = motoRc.KVol;
                  // Each receipt's system note gets the other's order and branch appended, and the
                  // new receipt is updated at once.
                  if (AppConfig.MemoMotoOrder) {
                    JmcSInKPSq.SysNote = JmcSInKPSq.SysNote + TransMsg(34899) + motoOrgRc.SOrder + TransMsg(2) + motoOrgRc.SEda;
                    JmcSInKPSq.Update(false, "", false, true);
                    motoRece.SysNote = motoRece.SysNote + TransMsg(34899) + JmcSInKPSq.SOrder + TransMsg(2) + JmcSInKPSq.SlipNumber;
                  }
                  // The source is maintained as a modify with the reduced quantities. Its seiban
                  // allocation is reconciled only while it still has held volume.
                  columnFilter.MentRece(TDMode.Modi, motoOrgRc, ref motoRc, motoItem, ref ORE_SlipSectAll, moveMode, false, out seibanMade, out moveMsg, null, true);
                  if (motoRece.HVolume > 0) {
                    JmcSInSei.MentSeibanFromRece(motoOrgRc, motoRece, ref motoItem, false, moveMode, false, TDMode.Kesikomi);
                  }
                  // A source whose key volume reached zero is deleted; otherwise it is posted.
                  if (motoRece.KeyVolume == 0) {
                    motoRece.Delete(true, true, true);
                  } else {
                    motoRece.Post(true, true, true);
                  }
                }
              }
            } else if (AppStartup.Opt.Seiban && isTranMode && tbl == AppStartup.SeibTbl) {
              // Shows progress with the code and seiban of the current row.
              AppStartup.CounterForETranRead.CMsg1(TransMsg(1612) + insertData.Code + TransMsg(39100) + insertData.Seiban, false);
              if (JmcSInSei == null) JmcSInSei = new AllocationManager(AppConfig);
              if (columnFilter == null) columnFilter = new ReceManager(AppConfig);
              if (JmcSInSeib == null) JmcSInSeib = new SeibanTable();
              TSeibRc seibOrgRc, seibRc;
              JmcSInSei.TranMaeShoriSeib(insertData, JmcSInSeib, uDMode, out seibOrgRc, out seibRc, ref sMsg, indexKeyMap);
              // Locks every record belonging to the seiban and branch before the checks and writes
              // that follow.
              Database.LockWithSeibAll(seibRc.Seiban, seibRc.BEda, false);
              JmcSInSei.CheckNewSeib(JmcSInSeib, false);
              // A Naiji change on level 1 or 3 is pooled as an error when the setting forbids it,
              // but processing continues. For DoSeiban in bs_SeibanSet, the position of the N
              // argument depends on whether the new Naiji is 0.
              if (seibOrgRc.Naiji != seibRc.Naiji && TextExtensions.In(seibRc.HLevel, 1, 3)) {
                if (!AppConfig.ChngSeibNaijiTrn) {
                  AppStartup.Err.Pool(TransMsg(39158));
                }
                if (TextExtensions.In(seibRc.DoSeiban, AppGlobals.bs_SeibanSet)) {
                  if (TextExtensions.In(seibRc.Naiji, 0)) {
                    JmcSInSei.ResetPsumiToSlipHiki(seibRc.Seiban, seibRc.BEda.ToString(), "N", "");
                  } else {
                    JmcSInSei.ResetPsumiToSlipHiki(seibRc.Seiban, seibRc.BEda.ToString(), "", "N");
                  }
                }
              }
              if (uDMode == TDMode.New) {
                JmcSInSeib.Insert(seibRc, TDMode.New, true);
                // The new seiban is inserted before its settlement record is created.
                JmcSInSei.MentSeibSeikNewRecord(seibRc);
              } else if (uDMode == TDMode.Modi) {
                // Only level-1 seibans propagate changes to all their related seibans before
                // settlement is maintained.
                if (JmcSInSeib.HLevel == 1) {
                  string seibMsg = "";
                  JmcSInSei.MentSeibAllSeib(JmcSInSeib, seibOrgRc, seibRc, ref seibMsg, false);
                }
                JmcSInSei.MentSeibSeik(seibOrgRc, seibRc);
                JmcSInSeib.Post(true, false, true);
              } else if (uDMode == TDMode.Del) {
                // By default actual results are cancelled. DelSeibTrn keeps them instead.
                AllocationManager.TSeibShoriMode shoriMode = AllocationManager.TSeibShoriMode.CancelJitu;
                if (AppConfig.DelSeibTrn) {
                  shoriMode = AllocationManager.TSeibShoriMode.NokosuJitu;
                }
                JmcSInSei.DeleteSeib(JmcSInSeib, shoriMode, true);
                JmcSInSeib.Delete(true, false, true);
              }
            } else if (isTranMode && tbl == AppStartup.ProjTbl) {
              // The project form is created once and reused for later project rows. The finally
              // block closes it.
              if (ProjectEditForm.Instance == null || !FormEnvironment.Created(ProjectEditForm.Instance)) {
                FormEnvironment.FormCreate(ProjectEditForm.ImporterType, null, FieldList.fcProje, true);
              }
              ProjectEditForm.Instance.DModeOfTextRead = uDMode;
              // The key text is used in the duplicate and not-found messages.
              string projKey = TransMsg(2277) + "=" + insertData.Seiban
                + ", " + TransMsg(12880) + "=" + insertData.BEda
                + ", " + TransMsg(2278) + "=" + insertData.JobBranch
                + ", " + TransMsg(19111) + "=" + insertData.ReceiptNumber;
              if (uDMode == TDMode.New) {
                // A new project that already exists with the same key stops the row.
                if (Database.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + Database.MakeProjStr(insertData.Seiban, insertData.BEda, insertData.JobBranch, 0, "")) > 0) {
                  AppStartup.Err.Exit(TransMsg(43707) + " → " + projKey);
                }
              } else if (TextExtensions.In(uDMode, TDMode.Modi, TDMode.Del)) {
                // Modify and delete rows load the existing project. Missing records stop the row,
                // with a separate message for each mode.
                ProjectEditForm.Instance.MainDh.GetSiboriData(" " + Database.MakeProjStr(insertData.Seiban, insertData.BEda, insertData.JobBranch, 0, ""), "", true, null);
                if (!ProjectEditForm.Instance.MainDh.Database.ExistRecord) {
                  if (uDMode == TDMode.Modi) {
                    AppStartup.Err.Exit(TransMsg(42182) + " → " + projKey);
                  } else if (uDMode == TDMode.Del) {
                    AppStartup.Err.Exit(TransMsg(42183) + " → " + projKey);
                  }
                }
                ProjectEditForm.Instance.OrgRc = ((ProjectTable)(object)ProjectEditForm.Instance.MainDh.Database).All;
              }
              if (uDMode == TDMode.Del) {
                ProjectEditForm.Instance.MainData = ProjectEditForm.Instance.MainDh.Database;
                ProjectEditForm.Instance.Dh_Del_Click(ProjectEditForm.Instance.MainDh.nvDel, null);
              } else {
                // Excluded fields are not copied. For a new row, DOSEIBAN is set directly even
                // when it is excluded. Any value other than 0, 1, 2 or 4 becomes 2, so 3 becomes
                // 2.
                Database.CopyDt2Dt(insertData, ProjectEditForm.Instance.MainDh.Database, excludedFields, uDMode == TDMode.New, null, true, true);
                if (uDMode == TDMode.New) {
                  ProjectEditForm.Instance.OrgRc = ((ProjectTable)(object)ProjectEditForm.Instance.MainDh.Database).All;
                  if (excludedFields.Contains("DOSEIBAN")) {
                    ProjectEditForm.Instance.MainDh.Database.DoSeiban = insertData.DoSeiban;
                  }
                  if (TextExtensions.NotIn(ProjectEditForm.Instance.MainDh.Database.DoSeiban, 0, 1, 2, 4)) {
                    ProjectEditForm.Instance.MainDh.Database.DoSeiban = 2;
                  }
                }
                ProjectEditForm.Instance.Dh_Put_Click(ProjectEditForm.Instance.MainDh.nvPut, null);
              }
              // Called after the form handler has deleted or saved the project.
              AppStartup.Err.Return();
            }
            else if (TextExtensions.In(AppStartup.Teigi.GetTable(tbl).TableKind, TTableKind.Master
                                                                , TTableKind.HaisMst
                                                                , TTableKind.SrvcMst
                                                                , TTableKind.Kanri)
                         && AppConfig.DoUpdateCheck || isTranMode) {//[表記：32]

              // Reached by rows whose table matched no branch above: master-type tables when the
              // update check is on, or any table in transaction mode (&& binds before ||). A
              // Cancel answer fails the result flag.
              AppGlobals.TKoushinMode retKoushin = AppGlobals.TKoushinMode.Normal;
              OwnerFrm.On_CheckUpdateRecord(currentDataHolder, true, ref retKoushin);
              if (TextExtensions.In(retKoushin, AppGlobals.TKoushinMode.Cancel)) {
                bKENNG = false;
              }
            }

            //工程分割があるか
            if (tbl == AppStartup.KoutTbl && insertData.BatchNumber % 10 > 0) {
              // A batch number whose last digit is not zero sets hasErrors. For example, 25 % 10 =
              // 5 sets it, and 20 does not.
              hasErrors = true;
            }
            // Reaching this point means the row completed without an exception.
            bTranCompl = true;

            if (isTranMode && AppConfig.SetTransactionOneRecord) Database.EndTrans(TransName);//[表記：33]
          } catch (Exception e) {
            // The row failed. The per-row transaction is rolled back, and the exception's text is
            // appended to the row's result.
            bKENNG = false;
            if (isTranMode && AppConfig.SetTransactionOneRecord) {
              ((SqlBuilder)Database).RBTrans(TransName);// [表記：283]
            }
            
            // Errors of the program's own type carry their text in TMessage; any other exception
            // is turned into text through GetErrMsg.
            string sEMsg;
            if (e is DbOperationException)
              sEMsg = ((DbOperationException)e).TMessage;
            else
              sEMsg = Err.GetErrMsg(e, "");
            string s2;
            // One leading CRLF is removed, so appending after the separator does not leave an
            // empty line.
            if (sEMsg.StartsWith("\r\n"))
              s2 = sEMsg.Remove(0, "\r\n".Length);
            else
              s2 = sEMsg;
            insertData.EResult = Dialogs.AddStrAfter(insertData.EResult, "  \r\n") + s2;

            // Other exceptions are converted before being stored, so dbErrors only holds the
            // program's own error type.
            if (e is DbOperationException)
              dbErrors.ErrList.Add((DbOperationException)e);
            else
              dbErrors.ErrList.Add(dbErrors.ConvertToTException(e, ""));
            // Errors pooled for this row before the throw are added once each, both to dbErrors
            // and to the row's result.
            foreach (DbOperationException insE in AppStartup.Err.ErrList) {
              if (!dbErrors.ErrList.Contains(insE)) {
                dbErrors.ErrList.Add(insE);
                sEMsg = insE.TMessage;

                string w_eResult;
                if (sEMsg.StartsWith("\r\n"))
                  w_eResult = sEMsg.Remove(0, "\r\n".Length);
                else
                  w_eResult = sEMsg;
                insertData.EResult = Dialogs.AddStrAfter(insertData.EResult, "  \r\n") + w_eResult;
              }
            }
          }

          // Runs for every row, successful or not, so errors only pooled during a row (for example
          // the seiban Naiji check) still end up in dbErrors. Contains keeps an entry from being
          // added twice.
          foreach (DbOperationException ere in AppStartup.Err.ErrList) {
            if (!dbErrors.ErrList.Contains(ere)) {
              dbErrors.ErrList.Add(ere);
            }
          }
        } while (insertData.Next());

        // The count is taken after all rows are done, so it covers every collected error.
        dbErrors.ErrCount = dbErrors.ErrList.Count;


        //エラーファイル作成
        dbErrors.SetLog(AppStartup.Log);
        dbErrors.LoopCount = AppStartup.Err.LoopCount;

        // The result is handed back the same way as in the zero-row returns at the top.
        SharedState.ErrF.Return(dbErrors);
      } finally {
        // Runs even when an exception leaves the loop. Clearing the instance makes the next
        // project import create a new form.
        if (ProjectEditForm.Instance != null) {
          ProjectEditForm.Instance.GaibuClose();
          ProjectEditForm.Instance = null;
        }
      }// try ... finally
      // True only when no row cleared bKENNG and at least one row finished its try. If every row
      // was skipped, or each failed before finishing, bTranCompl stays false and the result is
      // false.
      return bKENNG & bTranCompl;
    }
  }
}

/*
 * Releases allocations that link project plan rows, allocation (HIKI) rows and slip rows, and
 * builds the lookup lists that the release needs. ResetPOrderOnClick clears order references in
 * one SQL update inside a transaction, then logs the grid rows it had copied beforehand.
 * ReleaseProjectAllocations walks the project tree by NEXTEDA. For each allocated row it rebuilds
 * the shared hikiateKeys list through GetProjPOrderPEdaList, then passes each allocation amount to
 * ReallocateSlip, which recurses through the slips feeding that slip. RecalcSeibanKVol and
 * ReleaseHikiateVolume target a single branch and work a negated quantity down across its
 * allocations. State that outlives a call lives in the class fields hikiateKeys, hikiatePOrderMap
 * and confirmShown.
 */
namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        ////////////////////////////////////////////////////////////
        //	「引当解除ハンドラ」	(ALL/製番)
        private void ResetPOrderOnClick(object sender, System.EventArgs eventArgs)
        {
            // Every exception in the try block, including one thrown after BeginTrans, reaches
            // RBTransErr in the catch with the same label the transaction was opened with.
            try
            {
                // When base.Validate reports false, the handler returns before any prompt, table
                // copy or database work.
                if (!base.Validate())
                {
                    return;
                }
                // This is a reference comparison of the two data handlers. When the sub handler is
                // active, the main tab is selected again before the release starts.
                if (((System.Object)ActiveDh) == ((System.Object)SubDh))
                {
                    // タブをmainに戻す（引当解除処理のため、引当解除ボタンが退避されている為）
                    TabCntMain.SelectedTab = TabMain;
                }
                // The search handler is called directly with a null sender and null args, so it
                // has to cope with both being null.
                OnSearchClick(null, null);//フォーカスアウトさせる

                // Declining here returns before the log entry, the table copy and the transaction
                // start, so nothing is changed.
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(47062) /* 引当解除処理開始
引当結果（計画入力済品）、指図、手配、在庫、
発注（下請発注書・購買発注書）の引当の解除をします。
引当解除後は、再引当処理をして下さい。
よろしいですか？ */))
                {
                    return;
                }
                //７分ぐらいかかる場合もあります。
                AlneNix.AppStartup.Log.Write(0, AlneNix.MessageTranslator.TransMsg(47063) /* データ収集中(7分ぐらいかかる場合もあります。) */, true);

                // hRest gets a copy of the grid's current table before the reload below. The log
                // loop therefore reports the rows as they were shown, not as they look after the
                // reload.
                AlneNix.ProjectTable hRest = new AlneNix.ProjectTable(); hRest.Table = MainDh.Database.Table.Copy();

                int hRet = 0;
                string hSQL = "";
                string hProjOnlySQL = "";
                // The lock, the update and the reload all run between BeginTrans and EndTrans
                // under one label. An exception before EndTrans skips it and goes to the catch.
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(47064) /* 引当結果の解除 */, true);
                // With no seiban entered, hSQL stays empty and the conditions below apply to every
                // seiban. A department entered without a seiban is ignored.
                if (AlneNix.TextExtensions.isNotNull(EditChkSeiban._StrVal))
                {   //製番指定の時
                    hSQL = " SEIBAN="+SqlHelper.MojiIns(EditChkSeiban._StrVal);

                    if (AlneNix.TextExtensions.isNotNull(EditChkBEda._StrVal))
                    {   //製番指定かつ部課指定が有る場合
                        // The department text goes through ConvI and back to text, so it reaches
                        // the SQL as an integer literal, not as a quoted string.
                        hSQL = hSQL + " and BEDA="+UiMessages.ConvI(EditChkBEda._StrVal).ToString();
                    }
                }
                // This locks by CODE the rows whose CODE appears among project rows that match the
                // filter, have RBAN=0 and a non-null PORDER, and have no slip with the same PORDER
                // and PEDA and KBAN=0. The update and the reload repeat the same conditions, so
                // all three steps target one row set.
                SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AlneNix.AppStartup.ProjTbl + " p where " + SqlHelper.PlusAnd(hSQL) + " RBAN=0  and " + SqlHelper.IsNotNull("p.PORDER", false) + " and not exists(select s.PORDER from " + AlneNix.AppStartup.SlipTbl + " s where s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0))", true);
                // The line break written into SYSNOTE has to use the database's own SQL dialect:
                // CHAR joined with + for SQL Server, and CHR joined with || for the other type.
                if (SqlHelper.Info.DBType == AlneNix.TDBType.MSSQLType)
                {
                    hProjOnlySQL = "CHAR(13) + CHAR(10)";
                }
                else
                {
                    hProjOnlySQL = "CHR(13) || CHR(10)";
                }

                // The update sets PSTATUS to 2 and empties PORDER and PEDA. It prepends to SYSNOTE
                // a label, the old PORDER, a second label, PEDA cast to text, spaces and a line
                // break, followed by the old SYSNOTE. SET expressions read the row as it was
                // before the update, so the note keeps the order number and branch that are being
                // cleared. hRet is reported below as the number of rows.
                hRet = SqlHelper.ExeSQL("update " + AlneNix.AppStartup.ProjTbl + " set PSTATUS=2,PORDER = '',PEDA = 0,SYSNOTE=" + SqlHelper.MojiInsS(AlneNix.MessageTranslator.TransMsg(47065) + ":") + SqlHelper.SQL.Joint() + "PORDER" + SqlHelper.SQL.Joint() + SqlHelper.MojiInsS("  ") + SqlHelper.SQL.Joint() + SqlHelper.MojiInsS(AlneNix.MessageTranslator.TransMsg(12881) + ":") + SqlHelper.SQL.Joint() + SqlHelper.SQL.Cast("PEDA", false) + SqlHelper.SQL.Joint() + SqlHelper.MojiInsS("  ") + SqlHelper.SQL.Joint() + hProjOnlySQL + SqlHelper.SQL.Joint() + "SYSNOTE" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.PlusAnd(hSQL) + " RBAN=0 and " + SqlHelper.IsNotNull(AlneNix.AppStartup.ProjTbl + ".PORDER", false) + " and not exists(select s.PORDER from " + AlneNix.AppStartup.SlipTbl + " s where s.PORDER=" + AlneNix.AppStartup.ProjTbl + ".PORDER and s.PEDA=" + AlneNix.AppStartup.ProjTbl + ".PEDA and s.KBAN=0)");

                //異常個所の表示のためのデータ抽出
                MainDh.GetData(MainDh.SelectOrgStr
                    + MainDh.FromOrgStr + " where " + SqlHelper.PlusAnd(hSQL) + " RBAN=0 and " + SqlHelper.IsNotNull("p.PORDER", false) + " and not exists(select s.PORDER from " + AlneNix.AppStartup.SlipTbl + " s where s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0) "
                    + MainDh.OrderByOrgStr, true
                );

                // EndTrans comes after the reload, so the grid is read inside the same transaction
                // as the update.
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(47064) /* 引当結果の解除 */);

                // The do/while logs the current row of hRest before calling Next, so the first row
                // is written without a move. Each entry lists the seiban, department, branch,
                // code, order and process branch of the copied row.
                do
                {
                    AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(47064) /* 引当結果の解除 */, AlneNix.MessageTranslator.TransMsg(32417) /* 異常　 */ + ":  " + AlneNix.MessageTranslator.TransMsg(2277) /* 製番 */ + "=" + hRest.Seiban + " " + AlneNix.MessageTranslator.TransMsg(12880) /* 部課 */ + "=" + hRest.BEda.ToString() + " " + AlneNix.MessageTranslator.TransMsg(2278) /* 枝番 */ + "=" + hRest.JobBranch.ToString() + " " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hRest.Code + " " + AlneNix.MessageTranslator.TransMsg(47065) /* 計発注書 */ + "=" + hRest.POrder + " " + AlneNix.MessageTranslator.TransMsg(47066) /* 枝番 */ + "=" + hRest.ProcessBranch.ToString(), true);
                } while (hRest.Next());

                // hFile adds an extra line to the message only when hRet is above zero. With zero
                // rows, the message shows just the count.
                string hFile = "";
                if (hRet > 0)
                {
                    hFile = "\r\n" + AlneNix.MessageTranslator.TransMsg(47067);
                }
                // The view is switched before the result message appears, the same switch that
                // ClearInputsOnClick performs.
                viewSwitcher2.Switch();
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(688) /* データ */ + hRet.ToString() + AlneNix.MessageTranslator.TransMsg(385) /* 件ワーク出力しましたので参照して下さい。 */ + hFile, null);
                AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(47068), true);
            }
            catch (System.Exception e)
            {
                // Any failure between BeginTrans and the final log entry is handed to RBTransErr
                // together with the exception.
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(47064) /* 引当結果の解除 */, e);
            }
        }
        ////////////////////////////////////////////////////////////
        //	「入力クリアハンドラ」
        private void ClearInputsOnClick(object sender, System.EventArgs eventArgs)
        {
            // Validation must pass before the view switches and both filter fields are emptied.
            // With the fields empty, the next release covers all seibans.
            if (!base.Validate())
            {
                return;
            }
            viewSwitcher2.Switch();
            EditChkSeiban._StrVal = "";
            EditChkBEda._StrVal = "";
        }
        /////////////////////////////////////////////////////////////
        public void GetHikiatePOrderPEdaList(string dSeiban, int dBEda)
        {
            // Rebuilds hikiatePOrderMap for one seiban and department. Each RBAN=0 project row,
            // taken in JEDA order, gets one or more entries keyed "JEDA,index". The value is
            // "order,branch" of an allocation, or empty text when the row has none.
            AlneNix.ProjectTable dProj = new AlneNix.ProjectTable();
            AlneNix.DataRowEditor dHiki = new AlneNix.DataRowEditor();
            string dPOrder = "";
            string dPEda = "";
            int dIndex = 0;

            // The map is cleared first, so after the call it holds only this seiban and
            // department. When the query finds no rows, the map stays empty.
            hikiatePOrderMap.Clear();
            if (dProj.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, dBEda, "") + " and RBAN=0 order by JEDA", false))
            {
                do
                {
                    //引当確定データならば引当解除データを作成する
                    dIndex = 0;  //リスト内部のインデックス初期化
                    // Rows whose status is in this list take the last else branch and get a single
                    // empty entry at index 0.
                    if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                    {                                                                       //未引当以外なら
                        // A status in the second list still counts as allocated when KeyVolume is
                        // non-zero. Only such a status combined with a zero KeyVolume leads to the
                        // empty entry.
                        if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 77, 772, 88, 882 })         //発注以外も確定
                            || dProj.KeyVolume != 0)                                         //オーダありなら
                        {
                            // Each allocation row returned in dHiki becomes its own entry. For
                            // example, JEDA 3 with two rows gives the keys "3,0" and "3,1".
                            if (projCalculator.GetProjPOrderWhenNullOrFukusuuOfHiki(dProj, ref dHiki))
                            {
                                do
                                {
                                    //発注品レコードで自分自身が対象オーダ
                                    if (dHiki.HID == 0)
                                    {
                                        // HID 0 marks a row that stands for the project's own
                                        // order, so its POrder and ProcessBranch are used.
                                        // Otherwise the linked iPOrder and iEda are taken.
                                        dPOrder = dHiki.POrder;
                                        dPEda = dHiki.ProcessBranch.ToString();
                                    }
                                    //引当指図紐付きオーダ（自動計画品のオーダ
                                    else
                                    {
                                        dPOrder = dHiki.iPOrder;
                                        dPEda = dHiki.iEda.ToString();
                                    }
                                    // The value joins order and branch with a comma. hikiateKeys,
                                    // by contrast, stores the two concatenated with no separator.
                                    hikiatePOrderMap.Add(dProj.JobBranch.ToString() + "," + dIndex.ToString(), dPOrder + "," + dPEda);
                                    dIndex++;
                                } while (dHiki.Next());
                            }
                            else
                            {
                                hikiatePOrderMap.Add(dProj.JobBranch.ToString() + "," + dIndex.ToString(), "");
                            }
                        }
                        else//発注品
                        {
                            hikiatePOrderMap.Add(dProj.JobBranch.ToString() + "," + dIndex.ToString(), "");
                        }
                    }
                    else//未引当
                    {
                        hikiatePOrderMap.Add(dProj.JobBranch.ToString() + "," + dIndex.ToString(), "");
                    }
                } while (dProj.Next());
            }
        }
        /// <summary>
        /// Recursive helper for GetProjPOrderPEdaList. It adds to hikiateKeys every allocated row
        /// whose NEXTEDA equals dJEda, at depth Kaisou, after first visiting that row's own
        /// children at Kaisou+1. Keys are depth, code, a comma and JEDA; values are PORDER and PEDA
        /// concatenated. For example, depth 1, code A100, JEDA 5, PORDER P01 and PEDA 2 give the
        /// key "1A100,5" and the value "P012".
        /// </summary>
        public void _GetProjPOrderPEdaList(string dSeiban, int dBEda, int dJEda, int Kaisou)
        {
            AlneNix.ProjectTable dProj = new AlneNix.ProjectTable();
            string dPOrder = "";
            string dPEda = "";

            if (dProj.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, dBEda, "") + " and RBAN=0 and NEXTEDA=" + dJEda.ToString() + " order by CODE", false))
            {
                do
                {
                    // Only rows that pass the same two status tests used elsewhere in this class
                    // are recorded. The recursion sits inside the test, so children under a
                    // failing row are never visited.
                    if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                    {                                                                       //未引当以外なら
                        if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 77, 772, 88, 882 })         //発注以外も確定
                            || dProj.KeyVolume != 0)                                         //オーダありなら
                        {
                            // The recursion runs before Add, so deeper entries are inserted before
                            // their parent. SortedList keeps its entries ordered by key, so
                            // insertion order does not change the result.
                            _GetProjPOrderPEdaList(dSeiban, dBEda, dProj.JobBranch, (Kaisou + 1));
                            // An empty PORDER gives an empty value, not a bare PEDA, so later
                            // comparisons only match rows that have an order.
                            if (AlneNix.TextExtensions.isNotNull(dProj.POrder))
                            {
                                dPOrder = dProj.POrder;
                                dPEda = dProj.ProcessBranch.ToString();
                            }
                            else
                            {
                                dPOrder = "";
                                dPEda = "";
                            }
                            // SortedList.Add throws on a duplicate key, so two allocated rows with
                            // the same depth, code and JEDA would end the walk with an exception.
                            hikiateKeys.Add(Kaisou.ToString() + dProj.Code + "," + dProj.JobBranch.ToString(), dPOrder + dPEda);
                        }
                    }
                } while (dProj.Next());
            }
        }
        /// <summary>
        /// Builds and returns hikiateKeys for one project row and its allocated descendants. The
        /// return value is the shared field itself, so the next call clears this same instance.
        /// dJEda 0 selects the root row (NEXTEDA=0); any other value selects the row with that
        /// JEDA.
        /// </summary>
        public System.Collections.Generic.SortedList<string, string> GetProjPOrderPEdaList(string dSeiban, int dBEda, int dJEda = 0)
        {
            hikiateKeys.Clear();
            AlneNix.ProjectTable dProj = new AlneNix.ProjectTable();
            string hJedaWhere = " and NEXTEDA=0";
            // The default message labels the branch with one text. A non-zero dJEda switches both
            // the filter and the label together below.
            string hJedaMsg = ", " + AlneNix.MessageTranslator.TransMsg(18208) /* 製番枝番 */ + "=" + dJEda.ToString();

            if (dJEda != 0)
            {
                hJedaWhere = " and JEDA=" + dJEda.ToString();
                hJedaMsg = ", " + AlneNix.MessageTranslator.TransMsg(2278) /* 枝番 */ + "=" + dJEda.ToString();
            }
            // Only the row that the query positions on first is tested. No loop follows, so if
            // several rows match, the rest are not read.
            if (dProj.GetSQL("select PSTATUS,CODE,JEDA,PORDER,PEDA,KVOL from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, dBEda, "") + " and RBAN=0 " + hJedaWhere, false, null))
            {
                if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 })    //未引当以外	
                    && (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 77, 772, 88, 882 }) || dProj.KeyVolume != 0))   //発注以外も確定
                {                                     //オーダありなら
                    string hPOrder = "";    //計画書PORDER
                    string hPEda = "";    //計画書PEDA
                    if (AlneNix.TextExtensions.isNotNull(dProj.POrder))
                    {
                        hPOrder = dProj.POrder;
                        hPEda = dProj.ProcessBranch.ToString();
                    }
                    // The starting row is keyed at depth "0", and its children start at depth 1.
                    // ReallocateSlip matches on these depths.
                    hikiateKeys.Add("0" + dProj.Code + "," + dProj.JobBranch.ToString(), hPOrder + hPEda);
                    _GetProjPOrderPEdaList(dSeiban, dBEda, dProj.JobBranch, 1);
                }
            }
            else
            {
                // A missing row ends the run through Err.Exit. The message carries the seiban, the
                // department and the branch label chosen above.
                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43121) /* No Table:計画書 */ + "\r\n    " + AlneNix.MessageTranslator.TransMsg(2277) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) /* 部課 */ + "=" + dBEda.ToString() + hJedaMsg);
            }
            return hikiateKeys;
        }
        ////////////////////////////////////////////////////////////
        //	引当解除専用 処理のポジションが他の処理と違うので処理を移動
        private void ReallocateSlip(string dPOrder, int dPEda, string dSeiban, int dBEda, decimal dVol, string dProjPOrder, int dProjPEda, AlneNix.TSlipRc dSaki, bool dSeizDel, bool dSeizRep, int dKaisou)
        {
            // Releases dVol of allocation from slip dPOrder/dPEda for the project seiban
            // dSeiban/dBEda. The caller's dSeizDel (delete mode) and dSeizRep (replace mode) are
            // copied into locals, so this call can raise them without changing the caller's flags.
            // dKaisou is the recursion depth, and calls from ReleaseProjectAllocations pass 0.
            bool hSeizDel = dSeizDel;
            bool hSeizRep = dSeizRep;
            bool hNoPlaned = false;
            string hSumi = "";
            // hSaki starts as default and is overwritten with the slip's full record once the slip
            // is found.
            AlneNix.SlipTable hSlip = new AlneNix.SlipTable(); AlneNix.HikiTable hKabHiki = new AlneNix.HikiTable(); AlneNix.TSlipRc hSaki = default(AlneNix.TSlipRc);
            AlneNix.PurchaseLinkLedger hSeiz2Seib = new AlneNix.PurchaseLinkLedger();
            AlneNix.SeibanTable hSeiz = new AlneNix.SeibanTable();
            //
            AlneNix.THikiRc hAsHiki;
            decimal hVolAM;
            decimal hMaxAllot;
            //
            AlneNix.SlipTable QSlip = hSlip;
            // When no slip matches, the method does nothing: no HIKI row, link ledger entry or
            // slip is touched.
            if (QSlip.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(dPOrder, dPEda, 0, ""), false))
            {
                // The snapshot taken here is the owner that a slip or HIKI row is handed to in
                // replace mode, unless the lookup below overwrites it.
                hSaki = hSlip.All;	//引当結果を指図から全部貰ってくる

                //注番残数を調べる
                if ((hSlip.ActualQuantity + hSlip.ActualQuantityM) > 0)
                {
                    // Any received quantity forces delete mode for this slip. HIKI rows of this
                    // seiban are then detached rather than deleted, and the slip's quantity is
                    // reduced instead of the slip being removed.
                    hSeizDel = true;

                    // confirmShown is a class field that is set after the first prompt. While it
                    // stays true, later slips with received quantity are only logged, not asked
                    // about again.
                    if (!confirmShown)
                    {
                        // Any answer other than Yes goes to CancelProc.
                        if (AlneNix.TextExtensions.NotIn(UiMessages.MsgDlgManual(AlneNix.MessageTranslator.TransMsg(43037) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(2277) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) /* 部課 */ + "=" + dBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hSlip.Code + ", " + AlneNix.MessageTranslator.TransMsg(3226) /* 指図番号 */ + "=" + dPOrder + ", " + AlneNix.MessageTranslator.TransMsg(2278) /* 枝番 */ + "=" + dPEda.ToString() + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43122), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.Abort }, null), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes }))
                        {
                            AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(42872) /* ユーザーの意思により処理を取消しました。 */);
                        }

                        confirmShown = true;
                    }
                    else
                    {
                        AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(43123) + AlneNix.MessageTranslator.TransMsg(2277) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) /* 部課 */ + "=" + dBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hSlip.Code + ", " + AlneNix.MessageTranslator.TransMsg(3226) /* 指図番号 */ + "=" + dPOrder + ", " + AlneNix.MessageTranslator.TransMsg(2278) /* 枝番 */ + "=" + dPEda.ToString(), true);
                    }

                }

                else if (!hSeizDel && SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.HActTbl + " where " + SqlHelper.MakePOrderEStr(dPOrder, dPEda, "")) > 0)
                {
                    // This prompt is reached only when there is no received quantity, delete mode
                    // is off and HActTbl has rows for this order. Confirming switches this call to
                    // delete mode; declining cancels.
                    if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(55145) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47143) + "\r\n" + AlneNix.MessageTranslator.TransMsg(55143) + "\r\n" + AlneNix.MessageTranslator.TransMsg(55144)))
                    {
                        AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(29786));
                    }
                    else
                    {
                        hSeizDel = true;
                    }
                }

                // When the slip holds more than is being released, it has to stay with another
                // user. Replace mode is set, and the first HIKI row by NDATE that consumes this
                // slip for a different, non-empty seiban supplies the seiban and department it is
                // handed to.
                if (hSlip.HVolume > dVol)   //指図の引当数量 > 引当解除数
                {
                    hSeizRep = true;

                    // QKabHiki and QHiki both alias hKabHiki, so the next query replaces this
                    // result. Only the two fields copied into hSaki survive.
                    AlneNix.HikiTable QKabHiki = hKabHiki;
                    if (QKabHiki.GetSQL("select SEIBAN,BEDA from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakeIPOrderEStr(dPOrder, dPEda, "") + " and " + SqlHelper.IsNotNull("SEIBAN", false) + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SEIBAN", SqlHelper.MojiIns(dSeiban)) + " order by NDATE", false))
                    {
                        hSaki.Seiban = hKabHiki.Seiban;
                        hSaki.BEda = hKabHiki.BEda;
                    }
                }

                AlneNix.HikiTable QHiki = hKabHiki;
                // This selects the HIKI rows that draw on this slip, ordered by CODE and, within a
                // code, with rows whose KVOL equals dVol first.
                if (QHiki.GetSQL("select * from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(dPOrder, dPEda, "") + " order by CODE,(case when KVOL=" + SqlHelper.KakkoF(dVol) + " then 0 else 1 end)", false))
                {
                    do
                    {
                        // A row of this seiban and department consumes another slip
                        // (iPOrder/iEda), so that slip is released first, recursively, using the
                        // row's KVOL, the current flags and depth+1. The "-999" project order is
                        // never compared, because that check only runs at depth 0.
                        if (hKabHiki.Seiban == dSeiban && hKabHiki.BEda == dBEda)
                        {
                            ReallocateSlip(hKabHiki.iPOrder, hKabHiki.iEda, dSeiban, dBEda, hKabHiki.KeyVolume, "-999" /* 指図番号中断用のダミー */, 0, hSaki, hSeizDel, hSeizRep, dKaisou + 1);
                        }

                        // The row is cached before CheckDelPickByDelHiki runs, and that call
                        // receives the copy, not the live row.
                        hAsHiki = hKabHiki.All;	//他から使われる場合があるのでキャッシュしておく

                        closer.CheckDelPickByDelHiki(hAsHiki, null, true);

                        // For codes whose GetDoSeiban value is 4, the quantity also has to be
                        // taken back from the seiban rows listed in the link ledger. A missing
                        // ledger entry ends the run.
                        if (AlneNix.TextExtensions.In(SqlHelper.GetDoSeiban(hKabHiki.Code), new int[] { 4 })) //リンク先等品なら
                        {
                            AlneNix.PurchaseLinkLedger QSeiz2Seib = hSeiz2Seib;
                            if (!QSeiz2Seib.GetSQL("select * from " + AlneNix.AppStartup.LnkPTbl + " where PORDER=" + SqlHelper.MojiIns(hKabHiki.iPOrder) + " and PEDA=" + hKabHiki.iEda.ToString(), false))
                            {
                                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43940) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43941) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(43967) /* 部課 */ + "=" + dBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hKabHiki.Code + ", " + AlneNix.MessageTranslator.TransMsg(43943) /* 計発注書 */ + "=" + hKabHiki.iPOrder + ", " + AlneNix.MessageTranslator.TransMsg(43944) /* 計発枝番 */ + "=" + hKabHiki.iEda.ToString());
                            }

                            // hVolAM starts at the negated KVOL. The loop continues while it is
                            // below zero and ledger rows remain.
                            hVolAM = -hKabHiki.KeyVolume;
                            do
                            {
                                ///////////////////////////////////////
                                AlneNix.SeibanTable QSeiz = hSeiz;
                                if (!QSeiz.GetSQL("select * from " + AlneNix.AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(hSeiz2Seib.Seiban, hSeiz2Seib.BEda, ""), false))
                                {
                                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43945) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43941) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(43967) /* 部課 */ + "=" + dBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hKabHiki.Code + ", " + AlneNix.MessageTranslator.TransMsg(43946) /* 注番 */ + "=" + hSeiz2Seib.Seiban + ", " + AlneNix.MessageTranslator.TransMsg(43947) /* 部課 */ + "=" + hSeiz2Seib.BEda.ToString());
                                }

                                // Each step is chosen by Large from the remaining negative amount
                                // and the negated HVolume of this seiban row. The same step is
                                // added to HVolume and subtracted from hVolAM, so both move by
                                // equal amounts.
                                hMaxAllot = UiMessages.Large(hVolAM, -hSeiz.HVolume);
                                hVolAM = hVolAM - hMaxAllot;

                                hSeiz.HVolume = hSeiz.HVolume + hMaxAllot;
                                hSeiz.Post();
                                ///////////////////////////////////////
                            } while (hSeiz2Seib.Next() && hVolAM < 0);
                        }


                        //使用引当は削除したくないケース
                        if (hSeizRep | dSeizRep)
                        {
                            // In replace mode, HIKI rows of this seiban are reassigned to a new
                            // owner instead of being deleted. Rows of other seibans are left as
                            // they are.
                            if (hKabHiki.Seiban == dSeiban && hKabHiki.BEda == dBEda)
                            {	//削除せずに更新
                                if (hSeizRep)
                                {
                                    hKabHiki.Seiban = hSaki.Seiban;
                                    hKabHiki.BEda = hSaki.BEda;
                                }
                                else
                                {
                                    hKabHiki.Seiban = dSaki.Seiban; //引数として渡ってきた指図情報を直接みる
                                    hKabHiki.BEda = dSaki.BEda;
                                }
                                hKabHiki.Post();
                            }
                        }
                        else if (hSeizDel | dSeizDel)
                        {
                            // In delete mode, rows of this seiban keep their quantity but lose
                            // their seiban and department. Other seibans' rows are not touched.
                            if (hKabHiki.Seiban == dSeiban && hKabHiki.BEda == dBEda)
                            {	//削除せずに更新
                                hKabHiki.Seiban = "";
                                hKabHiki.BEda = 0;
                                hKabHiki.Post();
                            }
                        }
                        //通常ケース
                        else
                        {
                            // With neither mode on, every HIKI row on this slip is deleted,
                            // whichever seiban it belongs to.
                            hKabHiki.Delete();
                        }
                    } while (hKabHiki.Next());
                }


                // hNoPlaned decides below whether a fully released slip is the project's own
                // planned order. At depth 0, the slip is compared with the project row's PORDER
                // and PEDA passed in.
                hNoPlaned = false;
                if (dKaisou == 0)
                {
                    //今引き当てている指図情報がPORDER・PEDA一致で
                    hNoPlaned = (hSlip.POrder == dProjPOrder && hSlip.ProcessBranch == dProjPEda);
                }
                else
                {
                    // Deeper levels look the slip up in hikiateKeys, which GetProjPOrderPEdaList
                    // built before the top-level call. A match needs the key's depth+code part to
                    // equal this depth and the slip's code, and the value to equal the slip's
                    // order+branch with no separator.
                    string QKey = "";
                    foreach (System.Collections.Generic.KeyValuePair<string, string> kv in hikiateKeys)
                    {
                        // kv.Key is a property and cannot be passed by ref, so it is copied into
                        // QKey before CutStr takes it.
                        QKey = kv.Key;
                        if (dKaisou.ToString() + hSlip.Code == UiMessages.CutStr(ref QKey))
                        {
                            if (AlneNix.TextExtensions.isNotNull(kv.Value))
                            {
                                if (hSlip.POrder + hSlip.ProcessBranch.ToString() == kv.Value)
                                {
                                    hNoPlaned = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Slips with DoSeiban 4 are not changed in this part. For all other slips, the
                // caller's modes are checked first, and each of them ends the call after one Post.
                if (!AlneNix.TextExtensions.In(hSlip.DoSeiban, new int[] { 4 }))
                {
                    // In the caller's replace mode, a slip still under this seiban moves to the
                    // caller's dSaki owner. A slip of another seiban passes through with no
                    // update.
                    if (dSeizRep)
                    {
                        if (hSlip.Seiban == dSeiban && hSlip.BEda == dBEda)
                        {
                            hSlip.Seiban = dSaki.Seiban; //引数として渡ってきた指図情報を直接みる
                            hSlip.BEda = dSaki.BEda;
                            //引当削除と同じだが更新と内容がかぶるので、ここで終結
                            hSlip.Post();
                            return;
                        }
                    }
                    else if (dSeizDel)
                    {
                        // In the caller's delete mode, a slip still under this seiban loses its
                        // seiban and department but keeps its quantities.
                        if (hSlip.Seiban == dSeiban && hSlip.BEda == dBEda)
                        {
                            //引当削除と同じだが更新と内容がかぶるので、ここで終結
                            hSlip.Seiban = "";
                            hSlip.BEda = 0;
                            hSlip.Post();
                            return;
                        }
                    }
                    else
                    {
                        // When the slip holds more than is released, only dVol is subtracted and
                        // the slip stays; for example, HVolume 10 and dVol 4 leave 6. This path
                        // implies that replace mode was set above, so a slip still under this
                        // seiban moves to hSaki's owner.
                        if (hSlip.HVolume > dVol)
                        {
                            hSlip.HVolume = hSlip.HVolume - dVol;
                            if (hSeizRep && hSlip.Seiban == dSeiban && hSlip.BEda == dBEda)
                            {
                                hSlip.Seiban = hSaki.Seiban;
                                hSlip.BEda = hSaki.BEda;
                            }
                            hSlip.Post();
                        }
                        else if (AlneNix.TextExtensions.In(hSlip.DoSeiban, new int[] { 0, 1 }) || hSeizDel || !hNoPlaned)
                        {
                            // This branch covers DoSeiban 0 or 1, delete mode, or a slip that is
                            // not the project's own planned order. The quantity is reduced, and at
                            // zero the seiban and department are cleared; for example, HVolume 4
                            // and dVol 4 give 0 and a freed slip.
                            hSlip.HVolume = hSlip.HVolume - dVol;

                            if (hSlip.HVolume == 0)
                            {
                                hSlip.Seiban = "";
                                hSlip.BEda = 0;
                            }

                            hSlip.Post();
                        }
                        else
                        {
                            // Otherwise the slip is the project's own planned order. It is deleted
                            // outright only when both DDate and PSumi are empty; if either is set,
                            // the row is kept and closed instead.
                            if (AlneNix.TextExtensions.isNull(hSlip.DDate) && AlneNix.TextExtensions.isNull(hSlip.PSumi))//出荷とかも含めて
                            {
                                SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.SlipTbl + "" +
                                       " where " + SqlHelper.MakePOrderEStr(dPOrder, dPEda, ""));
                            }
                            //Ｓｔａｔｕｓ変えずに注番・部課を解除
                            else
                            {
                                // The note puts a label and the old KeyVolume before the previous
                                // SysNote and is passed through CutStr with 1000. The update then
                                // moves KVOL into WVOL, zeroes KVOL, KVOL0 and HVOL, sets PSUMI to
                                // D, empties DDATE and sets EMA to -1.
                                hSumi = UiMessages.CutStr(AlneNix.MessageTranslator.TransMsg(3772) /* 引当解除済 */ + AlneNix.MessageTranslator.TransMsg(31559) + UiMessages.ConvS(hSlip.KeyVolume, false) + " " + hSlip.SysNote, 1000);
                                SqlHelper.ExeSQL("update " + AlneNix.AppStartup.SlipTbl +
                                       " Set WVOL=KVOL,KVOL=0,KVOL0=0,HVOL=0,PSUMI=" + SqlHelper.MojiIns("D") + ",DDATE='',EMA=-1,SYSNOTE=" + SqlHelper.MojiIns(hSumi) + SqlHelper.SetInputDate(false) +
                                       " Where " + SqlHelper.MakePOrderEStr(dPOrder, dPEda, ""));
                            }

                            // After the delete or close, MentSeik is called with the negated
                            // KeyVolume when FuncWriteSeikProjOnly accepts the item's PROJONLY
                            // value from the head table.
                            if (closer.FuncWriteSeikProjOnly(SqlHelper.GetInt("select PROJONLY from " + AlneNix.AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(hSlip.Code))))
                            {
                                closer.MentSeik(hSlip.Code, hSlip.Bumo, hSlip.NextBumo, hSlip.Hokan, 0, (-hSlip.KeyVolume), hSlip.NDate, hSlip.DoMultiplicity, hSlip.DoSeiban, true, false, false, false);
                            }
                        }
                    }
                }
            }
        }

        //指図の有無で、同じことしかしていないので、一個にした
        private void ReleaseProjectAllocations(string dSeiban, int dBEda, int dNextEda, string dWhere = "")
        {
            // Walks the project tree under the seiban and department, starting from rows whose
            // NEXTEDA equals dNextEda. For each allocated row it releases the slips, then recurses
            // into the children. dWhere narrows only this first level, and the recursive calls
            // pass none. Slips are released only for rows reached with an empty dWhere, so a row
            // picked by dWhere is reset, but its own allocations are never passed to
            // ReallocateSlip.
            decimal dRest;
            decimal dAllot;
            AlneNix.DataRowEditor dHiki = new AlneNix.DataRowEditor();
            AlneNix.ProjectTable dProj = new AlneNix.ProjectTable();
            // hSaki stays default for every ReallocateSlip call made from here, and both modes are
            // passed as false at depth 0.
            AlneNix.TSlipRc hSaki = default(AlneNix.TSlipRc);
            string hPOrder = "";
            int hPEda = 0;

            // Only the listed columns are loaded, and the fields written later (PSTATUS, VCODE,
            // PORDER, PEDA, KVOL) are among them.
            if (dProj.GetSQL("select PORDER,PEDA,SEIBAN,BEDA,JEDA,RBAN,NEXTEDA,PSTATUS,CODE,KVOL,VCODE,DOSEIBAN,INPUTDATE,INPUTUSER from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, dBEda, "") + " and NEXTEDA=" + dNextEda.ToString() + " and RBAN=0" + dWhere, false))
            {

                do
                {
                    if (AlneNix.TextExtensions.isNull(dWhere))//孫が対象の処理
                    {
                        if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))//未引当以外
                        {
                            if (AlneNix.TextExtensions.NotIn(dProj.PStatus, new int[] { 77, 772, 88, 882 })         //発注以外も確定
                                || dProj.KeyVolume != 0)                                         //オーダありなら
                            {
                                //指図あり
                                if (projCalculator.GetProjPOrderWhenNullOrFukusuuOfHiki(dProj, ref dHiki))
                                {

                                    //この計画書を元に残オーダを取得
                                    GetProjPOrderPEdaList(dProj.Seiban, dProj.BEda, dProj.JobBranch);

                                    // hikiateKeys is rebuilt for this row just before its slips
                                    // are released, because ReallocateSlip reads it at deeper
                                    // levels. For the listed statuses, the amount to release comes
                                    // from GetOldDcm on KVOL; otherwise it comes from the current
                                    // KeyVolume.
                                    if (AlneNix.TextExtensions.In(dProj.PStatus, new int[] { 10, 102, 7, 72, 8, 82, 9, 92, -7, -72, -8, -82 }))
                                    {
                                        dRest = dProj.GetOldDcm("KVOL");
                                    }
                                    else
                                    {
                                        dRest = dProj.KeyVolume;
                                    }
                                    do
                                    {
                                        // HID above zero means the allocation is recorded in HIKI,
                                        // so the consumed slip iPOrder/iEda is released. Otherwise
                                        // the row's own order is used.
                                        if (dHiki.HID > 0)//HIKIにあるならそれを
                                        {
                                            hPOrder = dHiki.iPOrder;
                                            hPEda = dHiki.iEda;
                                        }
                                        else//HIKIにないなら自分自身
                                        {
                                            hPOrder = dHiki.POrder;
                                            hPEda = dHiki.ProcessBranch;

                                            // For the row's own order, any slip with TJITU+TJITUM
                                            // above zero ends the run through Err.Exit before
                                            // anything is released. Otherwise the link ledger rows
                                            // of this seiban for that order are deleted.
                                            if (0 < SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(hPOrder, hPEda, 0, "") + " and TJITU+TJITUM>0"))
                                            {
                                                //注番残が１以上の発注品
                                                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(44469) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2277) /* 製番 */ + "=" + dProj.Seiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) /* 部課 */ + "=" + dProj.BEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(2278) /* 枝番 */ + "=" + dProj.JobBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + dProj.Code);
                                            }

                                            SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, dBEda, "") + " and PORDER=" + SqlHelper.MojiIns(hPOrder) + " and PEDA=" + hPEda.ToString() + "");
                                        }

                                        // Each allocation takes what Small returns from the
                                        // remainder and the allocation's KVOL, and exactly that
                                        // amount goes to ReallocateSlip. The loop stops when
                                        // allocations run out or the remainder is no longer
                                        // positive.
                                        dAllot = UiMessages.Small(dRest, dHiki.KeyVolume);
                                        dRest = dRest - dAllot;
                                        ReallocateSlip(hPOrder, hPEda, dSeiban, dBEda, dAllot, dProj.POrder, dProj.ProcessBranch, hSaki, false, false, 0);
                                    } while (dHiki.Next() && dRest > 0);
                                }
                            }
                        }
                    }


                    // Children are processed after this row's slips are released and before this
                    // row is reset. Each child rebuilds hikiateKeys, so the list only serves the
                    // row being released at that moment.
                    ReleaseProjectAllocations(dSeiban, dBEda, dProj.JobBranch);//子供に対する処理
                    //KVOLが0なら、直前に保存しておいた値で埋めておく。
                    if (dProj.KeyVolume == 0)
                    {
                        // A zero KVOL is refilled from GetOldDcm before the status reset.
                        dProj.KeyVolume = dProj.GetOldDcm("KVOL");
                    }

                    // For these statuses, the IraiTbl rows of the project's order get ISTATUS 9.
                    // This has to run before PORDER and PEDA are cleared below, because it filters
                    // on them.
                    if (AlneNix.TextExtensions.In(dProj.PStatus, new int[] { 5, 52, 50, 502, 59, 592, 55, 552 }))
                    {
                        //内示・発注中・手配中 だったので計画状態にもどす
                        SqlHelper.ExeSQL("update " + AlneNix.AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) +
                                  " where " + SqlHelper.MakePOrderEStr(dProj.POrder, dProj.ProcessBranch, ""));
                    }

                    // The status goes back to 0 and the order link is removed, so the row leaves
                    // the allocated set that the other walkers here test for.
                    dProj.PStatus = 0;
                    dProj.VCode = "";
                    dProj.POrder = "";
                    dProj.ProcessBranch = 0;
                } while (dProj.Next());
                // Post is called once, after the loop has changed every row at this level.
                dProj.Post();

            }
        }


        /// <summary>
        /// Releases one project branch given as text. Its allocations go through
        /// ReleaseProjectAllocations; for branches above 1, the HIKI rows the branch uses are then
        /// reduced. Finally the root row's KVOL is copied into this seiban's SeibTbl rows whose
        /// KVOL is zero.
        /// </summary>
        private void RecalcSeibanKVol(string dSeiban, string dBEda, string dJEda)
        {
            int hBEda = UiMessages.ConvI(dBEda);
            int hJEda = UiMessages.ConvI(dJEda);
            // The branch's NEXTEDA is looked up so that ReleaseProjectAllocations starts at the
            // branch's own level, with dWhere picking the branch itself.
            int hNextJEda = SqlHelper.GetInt("select NEXTEDA from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(dSeiban, hBEda, hJEda, 0, ""));

            ReleaseProjectAllocations(dSeiban, hBEda, hNextJEda, " and JEDA=" + hJEda.ToString());

            //親部品いじらない
            if (hJEda > 1)
            {
                //自分の引当を解除する.
                AlneNix.ProjectTable hRestProj = new AlneNix.ProjectTable();
                AlneNix.DataRowEditor hRestHiki = new AlneNix.DataRowEditor();
                AlneNix.HikiTable hKabHiki = new AlneNix.HikiTable();
                // A missing branch row ends the run through Err.Exit, naming the seiban,
                // department and branch.
                if (!hRestProj.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where" + SqlHelper.MakeProjStr(dSeiban, hBEda, hJEda, 0, ""), false))
                {
                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43032) /* No Table:計画書 */ + "\r\n" + AlneNix.MessageTranslator.TransMsg(2312) + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(43033) + hBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(2) + hJEda.ToString());
                }
                // dRest is the negated KVOL, or for the listed statuses the negated GetOldDcm
                // KVOL, so the loops below work toward zero from below.
                decimal dRest = -hRestProj.KeyVolume;
                decimal dMaxAllot;
                decimal dLinkAllot;
                decimal dLinkRest;
                AlneNix.PurchaseLinkLedger hSeiz2Seib = new AlneNix.PurchaseLinkLedger();
                AlneNix.SeibanTable hSeiz = new AlneNix.SeibanTable();

                if (AlneNix.TextExtensions.In(hRestProj.PStatus, new int[] { 6, 62, 7, 72, 8, 82, 9, 92, 10, 102, -7, -72, -8, -82 }))
                {
                    dRest = -hRestProj.GetOldDcm("KVOL");
                }
                // dLinkRest tracks link ledger adjustments separately. Neither it nor dRest is
                // reset between HIKI rows, so whatever one row leaves over carries into the next.
                dLinkRest = dRest;

                if (projCalculator.GetProjPOrderWhenNullOrFukusuuOfHiki(hRestProj, ref hRestHiki))
                {
                    do
                    {
                        // Each allocation's HIKI row is reloaded by HID. An HID with no row is
                        // skipped, and dRest does not change.
                        if (hKabHiki.GetSQL("select * from " + AlneNix.AppStartup.HikiTbl + " where HID=" + hRestHiki.HID.ToString(), false))
                        {
                            // For linked items (DoSeiban 4), the same amount is first taken back
                            // from the seiban rows in the link ledger, as ReallocateSlip does.
                            // Missing ledger or seiban rows end the run.
                            if (AlneNix.TextExtensions.In(hKabHiki.DoSeiban, new int[] { 4 })) //リンク先等品なら
                            {
                                if (!hSeiz2Seib.GetSQL("select * from " + AlneNix.AppStartup.LnkPTbl + " where PORDER=" + SqlHelper.MojiIns(hKabHiki.iPOrder) + " and PEDA=" + hKabHiki.iEda.ToString(), false))
                                {
                                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43940) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43941) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(43967) /* 部課 */ + "=" + hBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hKabHiki.Code + ", " + AlneNix.MessageTranslator.TransMsg(43943) + "=" + hKabHiki.iPOrder + ", " + AlneNix.MessageTranslator.TransMsg(43944) + "=" + hKabHiki.iEda.ToString());
                                }
                                do
                                {
                                    if (!hSeiz.GetSQL("select * from " + AlneNix.AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(hSeiz2Seib.Seiban, hSeiz2Seib.BEda, ""), false))
                                    {
                                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43945) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43941) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(43967) /* 部課 */ + "=" + hBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hKabHiki.Code + ", " + AlneNix.MessageTranslator.TransMsg(43946) + "=" + hSeiz2Seib.Seiban + ", " + AlneNix.MessageTranslator.TransMsg(43947) + "=" + hSeiz2Seib.BEda.ToString());
                                    }
                                    // The step comes from Large on the remaining link amount and
                                    // the negated HVolume; it is added to HVolume and removed from
                                    // dLinkRest.
                                    dLinkAllot = UiMessages.Large(dLinkRest, -hSeiz.HVolume);
                                    dLinkRest = dLinkRest - dLinkAllot;
                                    hSeiz.HVolume = hSeiz.HVolume + dLinkAllot;
                                    hSeiz.Post();
                                } while (hSeiz2Seib.Next() && dLinkRest < 0);
                            }

                            // The same kind of step is added to the HIKI row's KeyVolume and
                            // removed from dRest. A row left at zero is deleted, and any other
                            // value is posted.
                            dMaxAllot = UiMessages.Large(dRest, -hKabHiki.KeyVolume);
                            dRest = dRest - dMaxAllot;
                            hKabHiki.KeyVolume = hKabHiki.KeyVolume + dMaxAllot;
                            if (hKabHiki.KeyVolume == 0)
                            {
                                hKabHiki.Delete();
                            }
                            else
                            {
                                hKabHiki.Post();
                            }
                        }
                    } while (hRestHiki.Next() && dRest < 0);
                }
            }

            // After the release, the KVOL of the root row (NEXTEDA=0) is written only to this
            // seiban's SeibTbl rows whose KVOL is zero.
            decimal hLastK = SqlHelper.GetDcm("select KVOL from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, hBEda, "") + " and RBAN=0 and NEXTEDA=0");

            SqlHelper.ExeSQL("update " + AlneNix.AppStartup.SeibTbl + " set KVOL=" + SqlHelper.KakkoF(hLastK) + SqlHelper.SetInputDate(false) +
                      " where " + SqlHelper.MakeSeibEStr(dSeiban, hBEda, "") + " and KVOL=0");
        }

        //引当強制解除  
        private void ReleaseHikiateVolume(string dSeiban, string dBEda, string dJEda)
        {
            // Checks one branch above 1 for allocations that were already received. Any
            // HIKI-backed allocation (HID above zero) with ActualQuantity above zero cancels the
            // run through CancelProc. Nothing is written here.
            int hBEda = UiMessages.ConvI(dBEda);
            int hJEda = UiMessages.ConvI(dJEda);

            //親部品いじらない
            if (hJEda > 1)
            {
                //自分の引当を解除する.
                AlneNix.ProjectTable hRestProj = new AlneNix.ProjectTable();
                AlneNix.DataRowEditor hRestHiki = new AlneNix.DataRowEditor();
                if (!hRestProj.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where" + SqlHelper.MakeProjStr(dSeiban, hBEda, hJEda, 0, ""), false))
                {
                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(43032) /* No Table:計画書 */ + "\r\n" + AlneNix.MessageTranslator.TransMsg(2312) + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(43033) + hBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(2) + hJEda.ToString());
                }
                decimal dRest = -hRestProj.KeyVolume;
                decimal dMaxAllot;

                // For the listed statuses, the amount comes from GetOldDcm on KVOL instead of the
                // current KVOL, matching RecalcSeibanKVol.
                if (AlneNix.TextExtensions.In(hRestProj.PStatus, new int[] { 6, 62, 7, 72, 8, 82, 9, 92, 10, 102, -7, -72, -8, -82 }))
                {
                    dRest = -hRestProj.GetOldDcm("KVOL");
                }

                if (projCalculator.GetProjPOrderWhenNullOrFukusuuOfHiki(hRestProj, ref hRestHiki))
                {
                    do
                    {
                        // Allocations without a HIKI row (HID 0) are passed over without the
                        // received-quantity check.
                        if (hRestHiki.HID > 0)
                        {
                            if (hRestHiki.ActualQuantity > 0)	//受入済み
                            {
                                AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(43039) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2277) /* 製番 */ + "=" + dSeiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) /* 部課 */ + "=" + hBEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(2278) /* 枝番 */ + "=" + hJEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) /* コード */ + "=" + hRestProj.Code);
                            }
                            // dRest moves toward zero by each step. Once it is no longer negative
                            // the loop ends, so allocations beyond the covered amount are not
                            // checked.
                            dMaxAllot = UiMessages.Large(dRest, -hRestHiki.KeyVolume);
                            dRest = dRest - dMaxAllot;


                        }
                    } while (hRestHiki.Next() && dRest < 0);
                }
            }
        }
    }
}

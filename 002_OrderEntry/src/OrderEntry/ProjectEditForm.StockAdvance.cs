/*
 * Checks quotation project rows and then carries them forward into stock plans. ValidateBeforePlan
 * runs a series of SQL checks in a fixed order. Each failing check shows a message, usually
 * narrows the grid to the offending rows and returns false; a few checks only warn or ask the
 * user. When every check passes, it calls ApplyPlanChanges with the same seiban prefix.
 * ApplyPlanChanges handles each top-level row in its own transaction and feeds projCalculator,
 * affectedCount and pendingItems. CancelProjectRows walks child rows recursively through
 * NEXTEDA=JEDA, and CheckCancelOrder wraps it in a transaction; CanStartPlan is a separate
 * confirmation gate.
 */
using System;
using System.Windows.Forms;
using AlneNix;
using System.Data.OleDb;
using System.Data;
using WeifenLuo.WinFormsUI.Docking;
using System.ServiceProcess;
using HtmlAgilityPack;
using ClosedXML.Excel;
using Oracle.ManagedDataAccess.Client;
using System.Security.Policy;
using System.Runtime.InteropServices;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;


namespace OrderEntry
{
    /// <summary>
    /// 在庫繰り上げ
    /// </summary>
    public partial class ProjectEditForm : DataEntryForm
    {
        #region プライベートメソッド

        /// <summary>
        /// 在庫繰り上げ処理
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        private bool ApplyPlanChanges(string sWhere)
        {
            // ppit, prt and slp are created once and reused for every row, so each row must
            // overwrite the fields it relies on.
            TItemMemoryRc ppit = new();                 //在庫品目構成情報
            TPrtsMemoryRc prt = new();                  //工順部品情報
            TSlipRc slp = new();                        //伝票情報

            SeibanTable fnSeiban = new();
            ItemTable fnItem = new();
            SlipTable fnSlip = new();
            HikiTable fnHiki = new();
            ProjectTable ds = new();

            // Copied from the current row just before the header PDATE update, which uses these
            // copies rather than ds.
            int kheda = 0;                              // 作番枝番待避用
            string sqseiban = "";                       // 作番待避用

            AppStartup.Counter.CMsg3(MessageTranslator.TransMsg(34913), true);     //在庫繰り上げ

            // Selects top-level rows (NEXTEDA=0, RBAN=0, ITEMKUBU not 5 or null) whose seiban and
            // branch have an RBAN=0 row passing GetPStatusStr, ordered by NDATE then SEIBAN.
            // sWhere goes directly before "p.NEXTEDA", so it must be empty or end in " and ", e.g.
            // "p.SEIBAN = 'A1' and ".
            string SQL = "select p.* from " + AppStartup.ProjTbl + " p where " + sWhere + "p.NEXTEDA=0 and p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + " and p.SEIBAN in(select SEIBAN from " + AppStartup.ProjTbl + " where SEIBAN=p.SEIBAN and BEDA=p.BEDA and RBAN=0 " + this.GetPStatusStr("", "") + " and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5") + ") order by p.NDATE,p.SEIBAN";
            // If no row matches, the method returns false at the end, so an empty selection is
            // reported to the caller like a failure.
            if (ds.GetSQL(SQL))
            {

                // One try covers the whole loop, but the transaction is opened and ended per row,
                // so rows already ended are not rolled back when a later row throws.
                try
                {
                    // GetSQL has already positioned on the first row, so do-while handles it
                    // before calling Next.
                    do
                    {
                        AppStartup.Counter.Count_CancelExit();
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(34913), true);   //在庫繰上げ

                        // Called with false at the start of every row and with true in the catch,
                        // so a failure pairs with the call made for the failing row.
                        this.SaveOrRestoreCounts(false);

                        // The lock is taken after BeginTrans, so it belongs to this row's
                        // transaction.
                        SqlHelper.LockWithProjeAll(ds.Seiban, ds.BEda, 1, false);


                        // Registers the row's seiban, branch and job branch in
                        // projCalculator.MentRcList; the Contains check keeps one entry per key,
                        // as far as TMentRc equality allows.
                        AllocationManager.TMentRc mr = new();
                        mr.Seiban = ds.Seiban;
                        mr.BEda = ds.BEda;
                        mr.JEda = ds.JobBranch;
                        if (!projCalculator.MentRcList.Contains(mr))
                        {
                            projCalculator.MentRcList.Add(mr);
                        }

                        // Stays "" unless the seiban header exists with InternalNote 1; it is
                        // passed to the expansion call below.
                        string naiji = "";

                        if (fnSeiban.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(ds.Seiban, ds.BEda, "")))
                        {
                            if (fnSeiban.InternalNote == 1)
                            {
                                naiji = "N";
                            }

                            //見積書出荷数の更新
                            if (ds.PStatus.In(0, 2, 1, 12, 4, 42, 5, 52, 50, 502, 59, 592, 55, 552, 11, 112, 13) || (ds.PStatus.In(6, 62, 77, 772, 88, 882) && ds.KeyVolume > 0))
                            {
                                // Sums KVOL of the top-level RBAN=0 rows of this seiban and
                                // branch, e.g. two rows with KVOL 3 and 5 give 8. The header is
                                // written only when its KeyVolume differs.
                                decimal iKvol = SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(ds.Seiban, ds.BEda, "") + " and RBAN=0 and NEXTEDA=0");  // 該当作番にかかる最上位数
                                if (iKvol != fnSeiban.KeyVolume)
                                {
                                    // 最上位数
                                    fnSeiban.KeyVolume = iKvol;

                                    fnSeiban.Update(false);
                                }
                            }
                        }

                        // Item structure comes from the in-memory store when it is loaded,
                        // otherwise from a CODE/BUMO lookup; when neither finds it, Code is set to
                        // "" as a not-found marker.
                        if (AppGlobals.GottenMemoryItem)
                        {
                            AppStartup.MonitorLib.ItemMemory.GetItemMemory(ds.Code, ds.Bumo, out ppit);
                        }
                        else if (fnItem.FindCodeBumoHIF("h.CODE,h.DOSEIBAN,h.DOFUKUSUU,OYAK,i.NEXTBUMO", ds.Code, ds.Bumo, false))
                        {
                            ppit.Code = fnItem.Code;
                            ppit.DoSeiban = fnItem.DoSeiban;
                            ppit.DoMultiple = fnItem.DoMultiplicity;
                            ppit.NextBumo = fnItem.NextBumo;
                        }
                        else
                        {
                            ppit.Code = "";
                        }

                        // Processing continues when the item was not found or its DoSeiban is
                        // inside bs_SeibanSet. Any other row skips expansion, status, pending and
                        // date updates but still reaches EndTrans.
                        if (!ppit.Code.isNotNull() || !ppit.DoSeiban.NotIn(AppGlobals.bs_SeibanSet))
                        {
                            string sNextBumo;
                            // The item's NextBumo is used only if the item was found, its
                            // DoMultiple is in NextBumoSet and NextBumo is a real section; every
                            // other case falls back to NotNextBumo.
                            if (ppit.Code.isNotNull() && ppit.DoMultiple.In(AppGlobals.NextBumoSet) && ppit.NextBumo.isNotNullBumo())
                            {
                                sNextBumo = ppit.NextBumo;
                            }
                            else
                            {
                                sNextBumo = AppGlobals.NotNextBumo;
                            }

                            //品目が作番に属するか確認
                            slp.POrder = "";
                            int found = 0;

                            if (ds.NextEda != 0)
                            {
                                ProjectTable ds2 = new ProjectTable();
                                if (ds2.GetSQL("select PORDER,PEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(ds.Seiban, ds.BEda, ds.NextEda, 0, "")))
                                {
                                    if (fnSlip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(ds2.POrder, ds2.ProcessBranch, 0, "")))
                                    {
                                        slp = fnSlip.All;

                                        //詳細の使用用途を合わせる
                                        prt.Code = slp.Code;
                                        prt.KCode = ds.Code;
                                        prt.Usage = UiMessages.Waru(ds.KeyVolume, slp.KVol);
                                        found = 1;
                                    }
                                }
                            }

                            // With no slip found, the slip is built from the project row and the
                            // seiban header's Opt, and the parts link gets an empty parent code
                            // and usage 1.
                            if (slp.POrder.isNull())
                            {
                                slp.Code = ds.Code;
                                slp.Bumo = ds.Bumo;
                                slp.Vendor = ds.Vendor;
                                slp.NextBumo = sNextBumo;
                                slp.Hokan = ds.Hokan;
                                slp.KVol = ds.KeyVolume;
                                slp.Opt = fnSeiban.Opt;
                                slp.YDate = ds.YDate;
                                slp.PDate = ds.PDate;
                                slp.NDate = ds.NDate;

                                prt.Code = "";
                                prt.KCode = ds.Code;
                                prt.Usage = 1;
                            }
                            // Only ITEMKUBU 0 or 1 is expanded; other kinds go straight to the
                            // status and pending updates.
                            if (ds.ItemKubu.In(0, 1))
                            {

                                TSlipRc smrch = new();
                                string SIORDER = "";

                                // affectedCount is passed by ref, so rows added by the expansion
                                // add to the same running total; smrch and SIORDER start fresh for
                                // each row.
                                projCalculator.SeibanTenkaiSons(found, fnSlip, fnHiki, ds, ds.Seiban, ds.BEda, slp, prt, naiji, ref affectedCount, smrch, ref SIORDER, null, false, TSeibanTenkaiMode.NormalSeibanTenkai, true, false, -1m, true);

                                // DoFHikiate is read from projCalculator after the expansion call
                                // and decides whether a full allocation pass runs for this seiban.
                                if (projCalculator.DoFHikiate)
                                {
                                    projCalculator.HikiateAll(fnSeiban, null, false, false, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, false);
                                }

                            }

                            sqseiban = ds.Seiban;
                            kheda = ds.BEda;

                            // NewPStatus maps the current status; zero or less means the row keeps
                            // its status. The update skips rows at PSTATUS 13 through its where
                            // clause, yet affectedCount is still incremented once.
                            int newjspstat = projCalculator.NewPStatus(ds.PStatus, false);
                            if (newjspstat > 0)
                            {
                                SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set PSTATUS=" + newjspstat + ",PORDER=" + SqlHelper.QuoteValue(ds.POrder) + ",PEDA=" + ds.ProcessBranch + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(ds.Seiban, ds.BEda, ds.JobBranch, 0, "") + " and PSTATUS <> 13 ");
                                affectedCount++;
                            }


                            // Adds the seiban and branch with Ban 0 to pendingItems once; the
                            // catch removes the entry for the failing row through RemovePending.
                            if (ds.Seiban.isNotNull())
                            {
                                pendingKey.Seiban = ds.Seiban;
                                pendingKey.Eda = ds.BEda;
                                pendingKey.Ban = 0;
                                if (!pendingItems.Contains(pendingKey))
                                {
                                    pendingItems.Add(pendingKey);

                                }
                            }


                            if (ds.NextEda == 0) //見積書作番本体だけ
                            {
                                // The seiban header's PDATE is set from projCalculator.FirstPDate
                                // as it stands after this row's expansion.
                                SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set PDATE=" + SqlHelper.QuoteValue(projCalculator.FirstPDate) + SqlHelper.SetInputDate(false) + " where SEIBAN = " + SqlHelper.QuoteValue(sqseiban) + " and BEDA = " + kheda.ToString());
                            }
                        }
                        // Ends this row's transaction before moving on to the next row.
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(34913));     //在庫繰上げ


                    } while (ds.Next());

                }
                catch (Exception e)
                {
                    // ds still points at the failing row, so only that row's pending entry is
                    // removed before the rollback and count restore.
                    this.RemovePending(ds.Seiban, ds.BEda);
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(34913), e);      //在庫繰上げ
                    this.SaveOrRestoreCounts(true);
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 在庫繰り上げ前のチェック処理
        /// </summary>
        /// <returns></returns>
        private bool ValidateBeforePlan(string Seiban, string Beda)
        {
            // Every plan is removed first; if that fails, nothing else runs.
            if (!PlanItem.DeleteAllPlan(true))
            {
                return false;
            }
            // An open plan editor is closed before the data it shows is changed.
            if (PlanEditorForm.Current.isNotNull() && PlanEditorForm.Current.Visible)
            {
                ((Form)PlanEditorForm.Current).Close();
            }

            string sSeibanSql, sqSeiban, sWhere, sNoCalen;
            string tag = "";
            string tag2 = "";
            string calMsg = "";

            // Unsaved edits in the main record must be saved first; declining the prompt stops the
            // run.
            if (MainDh.State.In(DataRowState.Added, DataRowState.Modified))
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(45254) + MessageTranslator.TransMsg(2277) + "=" + MainDh.Database.Seiban + "\r\n" + "\r\n" + MessageTranslator.TransMsg(45255), null))
                {
                    MainDh.DataKoushin();
                }
                else
                {
                    return false;
                }
            }


            // Log entry written once the main record is saved and before any check runs.
            AppStartup.Log.Write(2, MessageTranslator.TransMsg(22797), true);


            // Builds two prefixes ending in " and ": sSeibanSql uses the p alias and sqSeiban is
            // unqualified for subqueries. Seiban A1 and Beda 2 give "p.SEIBAN = <A1 quoted> and
            // p.BEDA = 2 and ". An empty Seiban leaves both empty, so every check covers all
            // seibans.
            if (Seiban.isNull())
            {
                sSeibanSql = "";
                sqSeiban = "";
            }
            else
            {
                sSeibanSql = "p.SEIBAN = " + SqlHelper.QuoteValue(Seiban) + " and ";
                sqSeiban = "SEIBAN = " + SqlHelper.QuoteValue(Seiban) + " and ";
                if (Beda.isNotNull())
                {
                    sSeibanSql += " p.BEDA = " + UiMessages.ConvI(Beda) + " and ";
                    sqSeiban += " BEDA = " + UiMessages.ConvI(Beda) + " and ";
                }
            }

            ProjectTable ds = new();

            // Rows whose NDATE or PDATE equals this literal are matched by the calendar check next
            // to rows dated outside WideCaleP1..WideCalePEnd.
            sNoCalen = "  NoCalen";

            //カレンダ範囲外の見積計画伝票チェック
            string SQL5 = "Select p.SEIBAN,p.BEDA,p.CODE,p.NDATE,p.PDATE,p.JEDA from " + AppStartup.ProjTbl + " p where " + sSeibanSql +
            " (p.NDATE=" + SqlHelper.QuoteValue(sNoCalen) + " or p.PDATE=" + SqlHelper.QuoteValue(sNoCalen) +
            " or p.NDATE>" + SqlHelper.QuoteValue(UiMessages.GetDate(AppGlobals.WideCalePEnd)) + " or p.PDATE>" + SqlHelper.QuoteValue(UiMessages.GetDate(AppGlobals.WideCalePEnd)) +
            " or p.NDATE<" + SqlHelper.QuoteValue(UiMessages.GetDate(AppGlobals.WideCaleP1)) + " or p.PDATE<" + SqlHelper.QuoteValue(UiMessages.GetDate(AppGlobals.WideCaleP1)) + ") " +
            this.GetPStatusStr("p.", ",10,102") + " and p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") +
            " and ((Exists(select p2.SEIBAN from " + AppStartup.ProjTbl + " p2 where p2.SEIBAN=p.SEIBAN and p2.NEXTEDA=p.JEDA and p2.RBAN=0)) or (p.KAHI=1 and p.PSTATUS not in(5,52,50,502,59,592)))";


            // Calendar check: only rows that have a child (a row whose NEXTEDA is their JEDA), or
            // KAHI=1 rows outside the listed statuses, count. Every hit is listed in calMsg and
            // logged with the range. The grid is not filtered here.
            if (ds.GetSQL(SQL5))
            {
                do
                {
                    calMsg += "\r\n" + MessageTranslator.TransMsg(12910) + ds.Seiban + MessageTranslator.TransMsg(2) + ds.JobBranch + MessageTranslator.TransMsg(118) + ds.Code
                        + MessageTranslator.TransMsg(291) + UiMessages.ShowDateFormat(ds.NDate) + MessageTranslator.TransMsg(21558) + UiMessages.ShowDateFormat(ds.PDate);
                } while (ds.Next());
                UiMessages.MsgS(MessageTranslator.TransMsg(46250) + "\r\n" + MessageTranslator.TransMsg(46251) + "\r\n\r\n" + MessageTranslator.TransMsg(44207), null);
                AppStartup.Log.Write(1, "｢" + MessageTranslator.TransMsg(46252) + "｣ → " + MessageTranslator.TransMsg(45903) + "=" + UiMessages.ShowDateFormat(UiMessages.GetDate(AppGlobals.WideCaleP1)) + " " + MessageTranslator.TransMsg(46253) + " =" + UiMessages.ShowDateFormat(UiMessages.GetDate(AppGlobals.WideCalePEnd)) + calMsg, true);
                return false;
            }


            //品目部門マスタチェック

            if (!SystemSettings.CanNoSectMst)
            {

                // Lists sections used by rows where no SectTbl entry matches p.BUMO or p.HOKAN, or
                // where BUMO is null; this runs only when CanNoSectMst is off.
                string sql1 = "Select distinct p.BUMO from " + AppStartup.ProjTbl + " p where " + sSeibanSql + "p.RBAN=0 " + this.GetPStatusStr("p.", ",10,102") + " and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  and " +
                       SqlHelper.NotInOrNull("p.BUMO", "(select s.BUMO from " + AppStartup.SectTbl + " s where p.BUMO=s.BUMO or p.HOKAN=s.BUMO)");

                // Builds an OR of one term per section, wrapped in parentheses, to filter the
                // grid. tag stays empty after this check unless it returns, so the next check
                // starts clean.
                if (ds.GetSQL(sql1))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(33812) + "\r\n" + MessageTranslator.TransMsg(33813), null);
                    ReturnToMainTab();
                    do
                    {
                        tag = SqlHelper.PlusOr(tag) + "(p.BUMO=" + SqlHelper.QuoteValue(ds.Bumo) + ")";
                    }
                    while (ds.Next());
                    tag = "(" + tag + ")";
                    ActiveDh.GetSiboriDataByLinkSQL(sSeibanSql + " p.RBAN=0 " + this.GetPStatusStr("p.", ",10,102") + " and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " + SqlHelper.AndPlus(tag));
                    return false;
                }
            }


            //見積計画伝票がないことチェック

            string sql2 = "select distinct p.SEIBAN,p.BEDA from " + AppStartup.ProjTbl + " p where " + sSeibanSql + " p.RBAN=0 " + this.GetPStatusStr("p.", ",10,102") + " and p.SEIBAN in (select SEIBAN from " + AppStartup.ProjTbl + " where " + sqSeiban + "RBAN=0 group by SEIBAN having " + SqlHelper.NotEqOrNull("min(NEXTEDA)", "0") + ")";

            // Seibans whose smallest RBAN=0 NEXTEDA is not 0 or is null, meaning no top-level row
            // exists, stop the run and are shown in the grid.
            if (ds.GetSQL(sql2))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(34116), null);
                this.ReturnToMainTab();
                do
                {
                    tag = SqlHelper.PlusOr(tag) + "(p.SEIBAN=" + SqlHelper.QuoteValue(ds.Seiban) + ")";
                } while (ds.Next());
                tag = "(" + tag + ")";
                ActiveDh.GetSiboriDataByLinkSQL(sSeibanSql + " p.RBAN=0 " + this.GetPStatusStr("p.", ",10,102") + " and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " + SqlHelper.AndPlus(tag));
                return false;
            }


            //品目区分5以外の見積計画伝票がない作番
            sql2 = "select distinct p.SEIBAN,p.BEDA from " + AppStartup.ProjTbl + " p where " + sSeibanSql + " p.RBAN=0 " + this.GetPStatusStr("p.", ",10,102") + " and p.SEIBAN in (select SEIBAN from " + AppStartup.ProjTbl + " where " + sqSeiban + "RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5") + " group by SEIBAN having " + SqlHelper.NotEqOrNull("min(NEXTEDA)", "0") + ")";

            // Same test limited to ITEMKUBU other than 5; hits are only logged through tag2 and
            // the run goes on.
            if (ds.GetSQL(sql2))
            {
                do
                {
                    tag2 = tag2 + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + SqlHelper.QuoteValue(ds.Seiban); //作番=
                } while (ds.Next());
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(34117) + tag2, true);
                ReturnToMainTab();
            }

            //必須項目未入力チェック
            sWhere = sSeibanSql + " p.RBAN=0 " + this.GetPStatusStr("p.", ",10,102") + " and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  and(" +
                SqlHelper.IsNull("p.SEIBAN", false) + " or " + SqlHelper.IsNull("p.CODE", false) + " or " + SqlHelper.IsNull("p.BUMO", false) + " or " +
                SqlHelper.IsNull("p.VENDOR", false) + " or " + SqlHelper.IsNull("p.HOKAN", false) + " or " + SqlHelper.IsNull("p.PDATE", false) + " or " +
                SqlHelper.IsNull("p.NDATE", false) + " or p.KVOL=0)";
            // Flags rows missing SEIBAN, CODE, BUMO, VENDOR, HOKAN, PDATE or NDATE, or with KVOL
            // 0; the same sWhere then filters the grid.
            if (SqlHelper.GetStr("select SEIBAN from " + AppStartup.ProjTbl + " p where " + sWhere).isNotNull())
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(33814), null);
                ReturnToMainTab();
                ActiveDh.GetSiboriDataByLinkSQL(sWhere);
                return false;
            }

            //部品構成チェック
            tag = "";

            // p is a child row and p2 its parent (p.NEXTEDA = p2.JEDA). A hit is a parts record
            // linking parent code to child code whose OPT is null.
            string sql3 = "select distinct p.SEIBAN,p.BEDA from " + AppStartup.ProjTbl + " p," + AppStartup.ProjTbl + " p2," + AppStartup.PrtsTbl + " pt where " + sSeibanSql +
                "p.SEIBAN=p2.SEIBAN and p.NEXTEDA=p2.JEDA and pt.CODE=p2.CODE and pt.KCODE=p.CODE and p.RBAN=0 and " +
                AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  and p2.RBAN=0 and " +
                AppStartup.LedgerDb.NotEqOrNull("p2.ITEMKUBU", "5") + "  " + GetPStatusStr("p.", "") + " and " + SqlHelper.IsNull("pt.OPT", false);
            // The confirmation dialog appears only when such pairs exist; if the user agrees, the
            // run goes on despite them.
            if (ds.GetSQL(sql3) && !UiMessages.MsgDlg(MessageTranslator.TransMsg(22469) + "\r\n" + MessageTranslator.TransMsg(22470) + "\r\n" + MessageTranslator.TransMsg(22471), null))
            {
                ReturnToMainTab();
                do
                {
                    tag = SqlHelper.PlusOr(tag) + "(SEIBAN=" + SqlHelper.QuoteValue(ds.Seiban) + " and BEDA=" + ds.BEda.ToString() + ")";
                } while (ds.Next());
                tag = "(" + tag + ")";
                ActiveDh.GetSiboriDataByLinkSQL(sSeibanSql + " p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " + GetPStatusStr("p.", "") + SqlHelper.AndPlus(tag));
                return false;
            }


            //最上位品目の作番区分チェック
            sWhere = sqSeiban + " p.NEXTEDA=0 and ((not(h.DOSEIBAN=2 )) and (not(h.DOSEIBAN=4 ))) " + this.GetPStatusStr("p.", ",10,102") + " and p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + " ";
            // Rejects top-level rows whose item head record has DOSEIBAN other than 2 or 4.
            if (SqlHelper.GetStr("select p.* from " + AppStartup.ProjTbl + " p, " + AppStartup.HeadTbl + " h where p.CODE=h.CODE and " + sWhere).isNotNull())
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(34118) + "\r\n" + MessageTranslator.TransMsg(1872), null);
                this.ReturnToMainTab();
                ActiveDh.GetSiboriDataByLinkSQL(sWhere);

                return false;
            }



            //見積計画伝票で明細無し
            tag = "";

            // Rows at PSTATUS 50, 502, 59 or 592 that still have child rows stop the run.
            sql2 = "select distinct p.SEIBAN,p.BEDA from " + AppStartup.ProjTbl + " p where " + sqSeiban + " (p.PSTATUS in(50,502,59,592)) and p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + " " +
                   " and Exists(select p2.SEIBAN from " + AppStartup.ProjTbl + " p2 where p2.SEIBAN=p.SEIBAN and p2.NEXTEDA=p.JEDA and p2.RBAN=0) ";
            if (ds.GetSQL(sql2))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(23694) + "\r\n" +
                        MessageTranslator.TransMsg(9341) + "=50,59\r\n" +
                        MessageTranslator.TransMsg(23462) + "\r\n" + MessageTranslator.TransMsg(1872), null);
                TabCntMain.SelectedTab = TabMain;
                // Instead of ReturnToMainTab, this switches to the main tab and turns on modify
                // mode only if it is not already active.
                if (!isEditing && !BtnModi000.Checked)
                {
                    ClickInvoker.Click(BtnModi000, true);
                }
                do
                {
                    tag = SqlHelper.PlusOr(tag) + "(p.SEIBAN=" + SqlHelper.QuoteValue(ds.Seiban) + " and p.BEDA=" + ds.BEda.ToString() + ")";
                } while (ds.Next());
                tag = "(" + tag + ")";
                ActiveDh.GetSiboriDataByLinkSQL(sSeibanSql + " p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " + SqlHelper.AndPlus(tag));

                return false;

            }


            //依頼データなしチェック
            tag = "";

            // Rows at PSTATUS 5 or 52 with child rows but no IraiTbl row matching PORDER, PEDA,
            // SEIBAN and BEDA with ISTATUS other than 8 (or null) stop the run.
            sql2 = "select distinct p.SEIBAN,p.BEDA from " + AppStartup.ProjTbl + " p where " + sqSeiban + " (p.PSTATUS in(5,52)) and p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " +
                   "and (Exists(select p2.SEIBAN from " + AppStartup.ProjTbl + " p2 where p2.SEIBAN=p.SEIBAN and p2.BEDA=p.BEDA and p2.NEXTEDA=p.JEDA and p2.RBAN=0)) and (not " +
                   "Exists(select r.PORDER from " + AppStartup.IraiTbl + " r where " + "r.PORDER=p.PORDER and r.PEDA=p.PEDA and " +
                   "r.SEIBAN=p.SEIBAN and r.BEDA=p.BEDA and " + AppStartup.LedgerDb.NotEqOrNull("r.ISTATUS", "8") + " " + "))";
            if (ds.GetSQL(sql2))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(34507) + "\r\n\r\n" + MessageTranslator.TransMsg(23462) + "\r\n" + MessageTranslator.TransMsg(1872), null);
                TabCntMain.SelectedTab = TabMain;
                if (!isEditing && !BtnModi000.Checked)
                {
                    ClickInvoker.Click(BtnModi000, true);
                }
                do
                {
                    tag = SqlHelper.PlusOr(tag) + "(p.SEIBAN=" + SqlHelper.QuoteValue(ds.Seiban) + " and p.BEDA=" + ds.BEda.ToString() + ")";
                } while (ds.Next());

                tag = "(" + tag + ")";
                ActiveDh.GetSiboriDataByLinkSQL(sSeibanSql + " p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " + SqlHelper.AndPlus(tag));
                return false;

            }


            //下位伝票なしチェック
            tag = "";

            // Rows with no child row that are KAHI=0 and pass the status filter, or sit at one of
            // the listed statuses, need confirmation; declining filters the grid and stops.
            sql2 = "select distinct p.SEIBAN,p.BEDA from " + AppStartup.ProjTbl + " p where " + sqSeiban +
                "p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " +
                "and (((p.KAHI=0)" + this.GetPStatusStr("p.", "") +
                 ")or(p.PSTATUS in(5,52,50,502,59,592))) and (not" +
                "(Exists(select p2.SEIBAN from " + AppStartup.ProjTbl + " p2 where p2.SEIBAN=p.SEIBAN and p2.BEDA=p.BEDA and p2.NEXTEDA=p.JEDA and p2.RBAN=0)))";

            if (ds.GetSQL(sql2))
            {
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33815) + "\r\n" + MessageTranslator.TransMsg(22471), null))
                {
                    ReturnToMainTab();
                    do
                    {
                        tag = SqlHelper.PlusOr(tag) + "(p.SEIBAN=" + SqlHelper.QuoteValue(ds.Seiban) + " and p.BEDA=" + ds.BEda.ToString() + ")";
                    } while (ds.Next());
                    tag = "(" + tag + ")";
                    ActiveDh.GetSiboriDataByLinkSQL(sSeibanSql + " p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + "  " + SqlHelper.AndPlus(tag));
                    return false;
                }
            }

            // sSeibanSql is passed because ApplyPlanChanges uses the same p alias and expects the
            // trailing " and ".
            return ApplyPlanChanges(sSeibanSql);
        }


        // 下位の見積計画伝票を取消す
        private void CancelProjectRows(string Seiban, int BEda, int JEda)
        {
            // Each call uses its own ProjectTable, so recursing into a child does not move the
            // caller's cursor.
            ProjectTable rs = new();
            if (rs.GetSQL("select SEIBAN,BEDA,JEDA,PSTATUS,KVOL,PORDER,PEDA from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(Seiban) + " and BEDA=" + BEda + " and RBAN=0 and NEXTEDA=" + JEda))
            {
                do
                {

                    // Only these statuses, or 77/772/88/882 with KVOL > 0, are cancelled; other
                    // rows are left as they are, but their children are still visited.
                    if (rs.PStatus.In(0, 2, 4, 42, 10, 102, 11, 112, 1, 12, 6, 62, 5, 52, 50, 502, 59, 592, 55, 552) || (rs.PStatus.In(77, 772, 88, 882) && rs.KeyVolume > 0))
                    {
                        projCalculator.MentRBan(rs);

                        // Example: a child at PSTATUS 5 becomes 882 with KVOL 0, while one at
                        // PSTATUS 10 becomes 82. Each update repeats the status test in its where
                        // clause.
                        if (rs.PStatus.In(0, 2, 4, 42, 5, 52, 50, 502, 59, 592))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set PSTATUS=882,KVOL=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(Seiban, BEda, rs.JobBranch, 0, "") + " and (PSTATUS in (0,2,4,42,5,52,50,502,59,592))");
                        }
                        else
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set PSTATUS=82,KVOL=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(Seiban, BEda, rs.JobBranch, 0, "") + " and ((PSTATUS in (1,12,10,102,11,112,6,62,55,552)) or (PSTATUS in (77,772,88,882) and KVOL>0))");
                        }

                        // The request rows tied to this row's PORDER and PEDA get ISTATUS 9.
                        SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.QuoteValue(rs.POrder) + " and PEDA=" + UiMessages.ConvS(rs.ProcessBranch));
                    }
                    // Recursion runs for every child whatever its status, so the whole subtree
                    // below the starting JEda is walked depth-first.
                    CancelProjectRows(Seiban, BEda, rs.JobBranch);

                } while (rs.Next());
            }
        }


        private void CheckCancelOrder(string Seiban, string BEdas)
        {
            try
            {
                // All cancellations below run in one named transaction, rolled back as a whole if
                // anything throws.
                SqlHelper.BeginTrans("CheckCancel", false);
                ProjectTable rs = new();
                // Starts from KAHI=1 rows at PSTATUS 88 or 882 for one seiban and branch (BEdas
                // converted by ConvI), ordered by NEXTEDA descending.
                if (rs.GetSQL("select SEIBAN,BEDA,JEDA,KVOL from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(Seiban, UiMessages.ConvI(BEdas), "") + " and (PSTATUS in(88,882)) and RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5") + " and KAHI=1 order by NEXTEDA desc"))
                {
                    do
                    {

                        // Only rows with KVOL 0 have their descendants cancelled; rows that still
                        // have volume are kept.
                        if (rs.KeyVolume == 0)                   //該当数なし
                        {
                            CancelProjectRows(rs.Seiban, rs.BEda, rs.JobBranch);
                        }
                    } while (rs.Next());
                }
                SqlHelper.EndTrans("CheckCancel");
            }
            catch (Exception e)
            {
                ((SqlBuilder)SqlHelper).RBTrans("CheckCancel");
                // The error is reported here and not rethrown, and the method returns nothing, so
                // the caller cannot tell success from rollback.
                AppStartup.Err.InCatch(e, false, false);
            }
        }


        private bool CanStartPlan()
        {
            // Counts rows at PSTATUS 9 or 92 across the whole project table, with no seiban
            // filter; any such row needs confirmation, and declining returns false.
            if (SqlHelper.GetInt("select count(*) from " + AppStartup.ProjTbl + " where (PSTATUS in(9,92))") > 0)
            {
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34915) + "\r\n" + MessageTranslator.TransMsg(360), null))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

    }
}

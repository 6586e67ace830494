/*
 * Derives cost, time and level figures from ledger tables and builds a start-date notice for the
 * month-closing run. CalcKMotoTime sums per-process activity rows for one order and branch and
 * writes the totals back into the caller's record. CalcProjItemOyakLevel walks project and parts
 * trees with recursive SQL and stores each item's deepest level in HeadTbl's OYAK column. On MSSQL
 * this is one UPDATE; on other databases the levels are read first and each row is updated
 * separately. ToukiStartDateNoticeMsg reads Options and ZOldTbl and returns an error block or a
 * notice text.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
    public partial class InventoryCalculator :SqlBuilder
	{
        public void CalcKMotoTime(ref TSActRc Newrc,int sw)
        {

			// Cursor over the query result; one row per KBAN group. The loop below only runs when
			// GetSQL returns true, so with no rows every total stays 0.
			ActTable2 TUAct = new ActTable2();
			decimal KounyuuVMTime = 0;
			decimal ATime = 0;
			decimal VmTime, KounyuuGaku;

			Util.GetAKubu(Newrc.AKubu, Newrc.AKubu2);

			KounyuuGaku=0;
			VmTime=0;
			// Joins SActTbl to SectTbl on VENDOR = BUMO and skips rows whose AKUBU is "M" or whose
			// KBAN equals AppGlobals.LastProc. VMTIME is summed with RATE applied (VMTIME) and
			// without it (ATIME).
			if(TUAct.GetSQL("select Sum(k.VMTIME*k.RATE) as VMTIME,"
				+"Sum(k.VMTIME) as ATIME,"
				+"Sum(k.KOUNYUUGAKU) as KOUNYUUGAKU,"
				+"Sum(JITU0) as JITU0 from "+AppStartup.SActTbl+" k,"+AppStartup.SectTbl+" s where k.PORDER=" + QuoteValue(Newrc.POrder)
				+" and k.PEDA="+Newrc.PEda.ToString()
				+" and "+NotEqStr("k.AKUBU", "M")
				+" and "+AppStartup.LedgerDb.NotEqOrNull("k.KBAN", AppGlobals.LastProc.ToString())
				+" and k.VENDOR=s.BUMO group by KBAN", false, null))
			
			do {
					// Each row's total is multiplied by the record's Jitu and passed through
					// Util.Waru with the row's OriginalUnitPrice. Only KounyuuGaku skips the Jitu
					// factor.
					KounyuuVMTime += Util.Waru((TUAct.VMTime+TUAct.KounyuuGaku) * Newrc.Jitu, TUAct.OriginalUnitPrice);
					KounyuuGaku += Util.Waru(TUAct.KounyuuGaku, TUAct.OriginalUnitPrice);
					VmTime += Util.Waru(TUAct.VMTime * Newrc.Jitu, TUAct.OriginalUnitPrice);
					ATime += Util.Waru(TUAct.ATime * Newrc.Jitu, TUAct.OriginalUnitPrice);
			}while (TUAct.Next());
		
			// VMTime receives the plain time total and ATime receives that total taken through
			// Util.Waru against Jitu. Rate is the rated total taken through Util.Waru against the
			// plain total. With no rows, both Util.Waru calls get zero inputs.
			Newrc.VMTime = ATime;
			Newrc.Rate= Util.Waru(VmTime, ATime);
			Newrc.ATime = Util.Waru(ATime, Newrc.Jitu);
			Newrc.APrice = KounyuuGaku;
			Newrc.KounyuuGaku = KounyuuVMTime;
			Newrc.CRate=1;
		
		}

		/// <summary>
		/// 仮品番親別レベル算出順序の計算を行う
		/// </summary>
		public void CalcProjItemOyakLevel()
		{
			// With this option, an odd OYAK below 100 (other than 255) already stored on an item
			// is kept as the item's level rather than recomputed.
			bool aUseOddOyak = AppStartup.Network.UseOddOyak;
			string sql_addcondition = "";
			string sql_replace_decode = @" pj_l.LV + 2 ";
			string sql_addcondition_for_o_decode = "0";

			// The MSSQL branch uses the % operator and a single UPDATE ... FROM. It returns before
			// the row-by-row path below.
			if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
			{
				if (aUseOddOyak)
				{
					sql_addcondition = " and (OYAK >= 100 or( OYAK <100 and OYAK % 2 =0 )) ";
                    // The child level is normally the parent LV + 2. A stored odd OYAK larger than
                    // that wins. Otherwise an odd result drops to LV + 1, so it turns even.
                    // Example: parent LV 3, hd.OYAK 20 gives 5, which is odd, so the level becomes
                    // 4.
                    sql_replace_decode = @" (case when(pj_l.LV + 2 < hd.OYAK and hd.OYAK % 2 = 1 and hd.OYAK <> 255 and hd.OYAK<100) then hd.OYAK else (case when((pj_l.LV + 2) % 2 = 1) then pj_l.LV + 1 else pj_l.LV + 2 END) END) ";
					sql_addcondition_for_o_decode = @" (case when (hd.OYAK % 2 = 1 and hd.OYAK <> 255 and hd.OYAK<100) then hd.OYAK else 0 END) ";
				}
				// PROJ_BS keeps ProjTbl rows with RBAN 0, PSTATUS above 0 and not 88 or 77, and
				// KVOL above 0. PROJ_RP starts from rows with JEDA 1 and NEXTEDA 0 and follows
				// rows of the same SEIBAN whose NEXTEDA equals the parent's JEDA. PROJ_LV keeps
				// the highest LV per CODE. PRTS_LV then descends the parts table, adding 2 per
				// step. Each KCODE gets its maximum level.
				AppStartup.LedgerDb.ExeSQL("with  "+
					"PROJ_BS as(" +
					@"select * from "+AppStartup.ProjTbl+@" where RBAN = 0 and(" +
					@"0 <[PSTATUS] and([PSTATUS] not in (88,77) and KVOL>0 )" +
					@")" +
					")" +
					@",PROJ_RP as(" +
					@"select " +
					@"pbs.SEIBAN, " +
					@"pbs.CODE, " +
					@"pbs.JEDA, " +
					@"pbs.NEXTEDA," + sql_addcondition_for_o_decode + @" as LV " +
					@"From PROJ_BS pbs " +
					@"inner join "+AppStartup.HeadTbl+@" hd on hd.CODE = pbs.CODE " +
					@"where pbs.JEDA = 1 and pbs.NEXTEDA = 0" +
					@"union ALL " +
					@"select " +
					@"pj_b.SEIBAN,pj_b.CODE,pj_b.JEDA,pj_b.NEXTEDA," + sql_replace_decode + " as LV " +
					@"From PROJ_RP pj_l inner join PROJ_BS pj_b on pj_b.SEIBAN = pj_l.SEIBAN and pj_b.NEXTEDA = pj_l.JEDA " +
					@"inner join "+AppStartup.HeadTbl+@" hd on pj_b.CODE = hd.CODE " +
					@") " +
					@",PROJ_LV as " +
					@"(select Distinct CODE as CODE,MAX(LV) LV from PROJ_RP group by CODE) " +
					@",PRTS_LV as (" +
				    "select pj_l.CODE as CODE,pj_l.CODE as KCODE,pj_l.LV as LV " +
					"From PROJ_LV pj_l " +
					"union ALL " +
					"select pt2.CODE as CODE,pt2.KCODE as KCODE,pr_l.LV + 2 as LV " +
					@"From PRTS_LV pr_l inner join "+AppStartup.PrtsTbl+@" pt2 on pr_l.KCODE = pt2.CODE" +
					@")" +
					@" update " + AppStartup.HeadTbl +" set OYAK = pr_d.LV " + AppStartup.LedgerDb.SetInputDate(false) +
					@" from(" +
					@"select Distinct KCODE as CODE, MAX(LV) as LV  from PRTS_LV  group by KCODE" +
					@") pr_d  " +
					@"where "+AppStartup.HeadTbl + @" .CODE = pr_d.CODE "+ sql_addcondition
					);
				return;
			}
			// Same rules for other databases, written with Mod() in place of %.
			if (aUseOddOyak)
			{
				sql_addcondition = " and (OYAK >= 100 or( OYAK <100 and Mod(OYAK,2)=0)) ";
				sql_replace_decode = @" (case when(pj_l.LV + 2 < hd.OYAK and Mod(hd.OYAK,2)= 1 and hd.OYAK <> 255 and hd.OYAK<100) then hd.OYAK else (case when( Mod((pj_l.LV + 2),2) = 1) then pj_l.LV + 1 else pj_l.LV + 2 END) END) ";
				sql_addcondition_for_o_decode = @" (case when(MOD(hd.OYAK,2) = 1 and hd.OYAK <> 255 and hd.OYAK<100) then hd.OYAK else 0 END) ";
			}

            DataRowEditor TUPARENT1 = new DataRowEditor();
            // The query returns each item's computed level as OYAK together with its CODE. When it
            // returns true, the loop writes each level back with its own UPDATE.
            if (TUPARENT1.GetSQL("with " +
					"PROJ_BS(SEIBAN, NEXTEDA, JEDA, CODE) as (" +
					@"select SEIBAN, NEXTEDA, JEDA, CODE from " + AppStartup.ProjTbl + @" where RBAN= 0 and(" +
					@"0 < PSTATUS and (PSTATUS not in (88,77) and KVOL>0 )" +
					@")" +
					")" +
					" , PROJ_RP(SEIBAN, CODE, JEDA, NEXREDA, LV) as (" +
					@"select " +
					@"pbs.SEIBAN, " +
					@"pbs.CODE, " +
					@"pbs.JEDA, " +
					@"pbs.NEXTEDA," + sql_addcondition_for_o_decode + @" as LV " +
					@" From PROJ_BS pbs " +
					@" inner join "+AppStartup.HeadTbl+@" hd on hd.CODE = pbs.CODE  " +
					@" where pbs.JEDA = 1 and pbs.NEXTEDA = 0 " +
					"union ALL " +
					@"select " +
					@"pb.SEIBAN,pb.CODE,pb.JEDA,pb.NEXTEDA," + sql_replace_decode + " as LV " +
					"From PROJ_RP pj_l inner join PROJ_BS pb on pb.SEIBAN = pj_l.SEIBAN and pb.NEXTEDA = pj_l.JEDA " +
					@"inner join "+AppStartup.HeadTbl+@" hd on hd.CODE = pb.CODE " +
					@") " +
					@",PROJ_LV(CODE, LV) as " +
					@"(select Distinct CODE as CODE,MAX(LV) LV from PROJ_RP group by CODE " +
					@") " +
					@", PRTS_LV(CODE, KCODE, LV) as (" +
				    @" select " +
					@"pj_l.CODE as CODE,pj_l.CODE as KCODE,pj_l.LV as LV " +
					"From PROJ_LV pj_l " +
					"union ALL " +
					"select pt2.CODE as CODE,pt2.KCODE as KCODE,pr_l.LV + 2 as LV " +
					@"From PRTS_LV pr_l inner join XPRTS pt2 on pr_l.KCODE = pt2.CODE " +
					@") " +
					"select pr_d.LV as OYAK,a.CODE from " + AppStartup.HeadTbl +" a," +
					@"(select Distinct KCODE as CODE,MAX(LV) as LV " +
					"from PRTS_LV group by KCODE) pr_d " +
					@"where a.CODE = pr_d.CODE "+ sql_addcondition, false, null
					)) do {
                AppStartup.LedgerDb.ExeSQL(" update " + AppStartup.HeadTbl + " set OYAK =" + TUPARENT1.ParentFlag.ToString() +AppStartup.LedgerDb.SetInputDate(false) 
							+ " where CODE = " + LLWriteTrn.QuoteValue(TUPARENT1.Code)
							);
            } while (TUPARENT1.Next());
		}

        /// <summary>
        /// 開始日の設定状況に応じたメッセージを作成する
        /// </summary>
        /// <param name="KishoDateMisettei">開始日が未設定の場合 true</param>
        /// <param name="CalcTougetuMode">当月計算モード</param>
        /// <returns>メッセージ</returns>
        public string ToukiStartDateNoticeMsg(out bool KishoDateMisettei, bool CalcTougetuMode = true)
        {

            // Stays empty, and the out flag stays false, unless JituTankaH is 3.
            String KishoMsg = "";
            String Tuub = "   ------------------------------------------------------------------------";

            KishoDateMisettei = false;
            // 実績払で月締め処理を行う場合
            if (Options.JituTankaH == 3)
            {
                string date;
                // Uses the previous period's start date only when not in current-month mode and
                // the current start date sorts after the previous month's end date. This is an
                // ordinal string comparison.
                bool IsPrevProc = !CalcTougetuMode && Options.ToukiStartDate.CompareTo(Options.ZengetuEndDate) > 0;
                if (IsPrevProc)
                {
                    date = Options.ZenkiStartDate;
                }
                else
                {
                    date = Options.ToukiStartDate;
                }

                // An empty date, or either of the two listed values, counts as not set.
                if (TextExtensions.In(date, new string[] { "", "000000011", "999999991" }))
                {
                    KishoDateMisettei = true;

                    string msg = "";
                    if (IsPrevProc)
                    {
                        msg = MessageTranslator.TransMsg(45946);  //Transfer language : "前回処理"
                    }
                    else
                    {
                        msg = MessageTranslator.TransMsg(45945); //Transfer language : "今回処理"
                    }

                    // The error text names the run (previous or current) and shows the menu path
                    // that leads to the fix, framed by dashed lines. Star lines are then wrapped
                    // around it.
                    KishoMsg = "\r\n" +
                    string.Format(MessageTranslator.TransMsg(46246), msg) +   //Transfer language : "【ERROR】【   】月の開始日付が未設定となっています。"
                    "\r\n\r\n" + MessageTranslator.TransMsg(46233) + "\r\n" + Tuub + "\r\n" +   //Transfer language : "＜対処方＞"
                    "   [" + AppStartup.FileLib.ecUpdate.ParentFunc.Text + "]-[" + AppStartup.FileLib.ecUpdate.Text + "]-[" + MessageTranslator.TransMsg(29473) + "]-[" + MessageTranslator.TransMsg(25046) + "]\r\n" + Tuub;//Transfer language : "月初処理" //Transfer language :"実績払締め処理"
                    string Star = "\r\n***********************************************************************************";
                    return Star + KishoMsg + Star + "\r\n";
                }

                // ta is the date the Y4MMDD lookup below matches against. emp is the fallback date
                // used when ta has no rows.
                string ta = GetKisho(date);
                string emp = GetZengetu(date, false);
                Tuub = "   ------------------------------------------------------------------------------------";
                KishoMsg = "\r\n   " + MessageTranslator.TransMsg(46143) + "\r\n" + Tuub + "\r\n   「" + MessageTranslator.TransMsg(46144) + date + "」";   //Transfer language : "＜メッセージ＞" //Transfer language : "今回開始日「"
                // 工程データの存在有無チェック 今回開始日
                if (0 < GetInt("Select Count(*) from " + AppStartup.ZOldTbl + " where Y4MMDD=" + QuoteValue(ta)))
                {
                    KishoMsg += "\r\n   " + MessageTranslator.TransMsg(46145) + ta + "）";   //Transfer language : "※旧品番工程には、"
                }
                else if (Options.ToukiStartDate == "000000011" || TextExtensions.isNull(Options.ToukiStartDate) || GetInt("Select Count (*) from " + AppStartup.ZOldTbl + " where Y4MMDD=" + QuoteValue(emp)) == 0)
                {
                    KishoMsg += "\r\n   " + MessageTranslator.TransMsg(46146);   //Transfer language : "※本機能は、開始日だけを絞っているため、売上入力日は対象となっていません。"
                }
                else
                {
                    KishoMsg += "\r\n   " + MessageTranslator.TransMsg(46147) + emp + "）";   //Transfer language : "※今回開始日が「
                }
                KishoMsg += "\r\n" + Tuub + "\r\n";

            }
            return KishoMsg;
        }


    }//ClassEnd
}

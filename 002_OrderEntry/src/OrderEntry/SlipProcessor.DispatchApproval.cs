/*
 * Approves, deletes and resets slips, auto-approves low-value details, and rebuilds hiki
 * (allocation) rows when a part group change is pending. All of it works by building SQL strings
 * and running them through Database. Kousin reads the row editor twice. The first pass collects
 * every affected CODE and locks them. The second pass deletes or updates each selected row. For
 * group changes with FIXED=3, call SwitchHikiOnGroupChange before KirikaeKoushinn: the first
 * clears and rebuilds hiki rows, and the second then marks the change FIXED=9. A null or empty
 * index list means every row.
 */
using System;
using AlneNix;

namespace OrderEntry
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// Returns how many selected rows were handled. A row counts if it was deleted, had its
		/// batch slip deleted, or had a slip update that changed at least one row. A row that is
		/// filtered out, or whose update changes nothing, is not counted.
		/// </summary>
		public int Kousin(AlneNix.DataRowEditor ad, string psumi, System.Collections.Generic.List<int> lst,  bool SkipNoSeibanCheck = true, bool isRetry = false)
		{
			string dDate = "";
			int ret = 0;
			// This is not reset for each row. Once a row's own DDATE is copied in, later rows keep
			// that value unless another row replaces it.
			string InputDate1 = AlneNix.AppGlobals.Today19S;
			int gku;
			string inputDate = "";
			string inputDate2 = "";
			// Counts the codes in the current inputDate chunk. At 999 the chunk is moved into
			// inputDate2 as its own IN clause, joined with OR. For example, 2000 distinct codes
			// give IN lists of 999, 999 and 2.
			int CNT = 0;
			var codelist = new System.Collections.Generic.List<string>();
			string str_branch = "";
			ad.First();
			do
			{
				if ((lst == null) || (lst.Count == 0) || (lst.Contains(ad.CurrentIndex)))
				{
					if ((SkipNoSeibanCheck) || (ad.CheckCanPrintNoSeiban()))
					{
						// Rows that match the zero-key-volume delete case are left out of
						// str_branch, so their hiki codes are not gathered through the join.
						if ((!settings.Del0KVol) || (ad.KeyVolume != 0m) || (!(ad.WeightVolume > 0m)) || (ad.PSumi != "D"))
						{
							// KouteiType 4 rows with a batch number are deleted in the second
							// pass, so their hiki rows are also not looked up here.
							if ((settings.KouteiType != 4) || (ad.BatchNumber <= 0))
							{
								str_branch = Database.BetweenOr(str_branch, Ui.Kakko(ad.MakePOrderPStr("")));
							}
						}
						// The code is still gathered even when the two filters above dropped the
						// row from str_branch.
						if (!codelist.Contains(ad.Code))
						{
							if (CNT == 999)
							{
								CNT = 0;
								// RemoveStart drops the leading comma, so ",'A','B'" becomes
								// "'A','B'".
								inputDate2 = Database.BetweenOr(inputDate2, " CODE in (" + AlneNix.TextExtensions.RemoveStart(inputDate, 1) + ")");
								inputDate = "";
							}
							codelist.Add(ad.Code);
							inputDate = inputDate + "," + Database.QuoteValue(ad.Code);
							CNT++;
						}
					}
				}
			} while (ad.Next());

			if (str_branch != "")
			{
				var hikitbl = new AlneNix.DataRowEditor();
				// Codes from hiki rows linked to the selected rows join the same set, so the lock
				// below also covers them.
				hikitbl.GetSQL("select CODE from " + AlneNix.AppStartup.HikiTbl + " where " + str_branch, false);
				hikitbl.First();
				do
				{
					if (!codelist.Contains(hikitbl.Code))
					{
						if (CNT == 999)
						{
							CNT = 0;
							inputDate2 = Database.BetweenOr(inputDate2, " CODE in (" + AlneNix.TextExtensions.RemoveStart(inputDate, 1) + ")");
							inputDate = "";
						}
						codelist.Add(hikitbl.Code);
						inputDate = inputDate + "," + Database.QuoteValue(hikitbl.Code);
						CNT++;
					}
				} while (hikitbl.Next());
			}
			// Moves the last, partly filled chunk, which the 999 check never reached.
			if (inputDate != "")
			{
				inputDate2 = Database.BetweenOr(inputDate2, " CODE in (" + AlneNix.TextExtensions.RemoveStart(inputDate, 1) + ")");
			}

			if (inputDate2 != "")
			{
				// Locking happens once, before any row is changed. isRetry is passed straight
				// through.
				Database.LockWithAllHead(" where " + inputDate2, true, "", isRetry);
			}
			ad.First();
			string name = AlneNix.MessageTranslator.TransMsg(41640);
			// The counter is sized by RecordCount and ticks on every row, including rows that the
			// list filter skips.
			AlneNix.AppStartup.Counter.Start(name, ad.RecordCount, "", true);
			do
			{
				AlneNix.AppStartup.Counter.Count();
				if ((lst == null) || (lst.Count == 0) || (lst.Contains(ad.CurrentIndex)))
				{
					if ((SkipNoSeibanCheck) || (ad.CheckCanPrintNoSeiban()))
					{
						gku = Database.GetGku(ad.Vendor, true);
						if (((!settings.DSyounin) || (gku != 0) || (ad.DesName.Contains("CONS"))) && ((!settings.DSyouninSyanai) || (gku != 1)) && ((!settings.DSyouninSikyu) || (!ad.DesName.Contains("CONS"))) || ((!AlneNix.TextExtensions.NotIn(ad.PSumi, new string[] { "B", "I" })) || (!AlneNix.TextExtensions.isNull(ad.ApproveKey))))
						{
							// str limits the slip delete and update to this row; str_add limits
							// the hiki update.
							string str = " where " + ad.MakePOrderPKStr("");
							string str_add = " where " + ad.MakePOrderPStr("");
							string str_NoSeiban = "";
							// This reduces to !SkipNoSeibanCheck || !DevelopMode. The extra filter
							// is left out only when both flags are true.
							if ((!SkipNoSeibanCheck) || (!(settings.DevelopMode & SkipNoSeibanCheck)))
							{
								// Rows with PSUMI 'N' are never touched. When CanPrintNoSeiban is
								// off, a DOSEIBAN 1, 2 or 4 row also needs a SEIBAN and an HVOL
								// above 0.
								string s = " and " + Database.NotEqOrNull("PSUMI", Database.QuoteValue("N"));
								if (!settings.CanPrintNoSeiban)
								{
									s = s + " and (DOSEIBAN in(0) or (DOSEIBAN in(1,2,4) and not(" + Database.IsNull("SEIBAN", false) + " or HVOL<=0)))";
								}
								str = str + s;
							}
							// This is a string comparison on the Today19S format. A result below 1
							// means the row's DDATE is on or before today.
							if ((AlneNix.AppGlobals.TextReadWrite) && (ad.FieldExist("DDATE")) && (AlneNix.TextExtensions.isNotNull(ad.DDate)) && (ad.DDate.CompareTo(AlneNix.AppGlobals.Today19S) < 1))
							{
								InputDate1 = ad.DDate;
							}
							// A zero key volume with positive weight volume and PSUMI D is deleted
							// when Del0KVol is on or the branch is at least PEda9000. Such a row
							// is counted but not updated.
							if ((settings.Del0KVol || ad.ProcessBranch >= settings.PEda9000) && ((ad.KeyVolume == 0m && ad.WeightVolume > 0m && ad.PSumi == "D")))
							{
								Database.ExeSQL("delete  from " + AlneNix.AppStartup.SlipTbl + str);
							}
							else
								if ((settings.KouteiType == 4) && (ad.BatchNumber > 0))
							{
								Database.ExeSQL("delete  from " + AlneNix.AppStartup.SlipTbl + str);
								// After the batch slip is deleted, if the order branch has no slip
								// left with KBAN>0 and KVOL>0, JCODE is cleared on its KBAN 0
								// slip.
								if (Database.GetInt("select count(*) from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(ad.POrder, ad.ProcessBranch, "") + " and KBAN>0 and KVOL>0")==0)
								{
									Database.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set JCODE=" + Database.QuoteValue("") + Database.SetInputDate(false) + " where " + Database.MakePOrderEKStr(ad.POrder, ad.ProcessBranch, 0, ""));
								}
								string str_msg1 = AlneNix.MessageTranslator.TransMsg(19926) + " " + AlneNix.MessageTranslator.TransMsg(352) + ad.POrder + AlneNix.MessageTranslator.TransMsg(2) + ad.ProcessBranch.ToString() + AlneNix.MessageTranslator.TransMsg(29915) + ad.BatchNumber.ToString();
								string str_msg2 = AlneNix.MessageTranslator.TransMsg(35981) + "\r\n" + str_msg1;
								// In text read/write mode the notice goes to the log, because no
								// message box is shown.
								if (AlneNix.AppGlobals.TextReadWrite)
								{
									AlneNix.AppStartup.Log.Write(1, str_msg2, true);
								}
								else
								{
									Ui.MsgCheck("Udenp", "DelKouteiSlipMsg", str_msg2, null, false);
								}
							}
							else
							{
								if (AlneNix.TextExtensions.isNull(ad.FstDDate))//FSTDDATEはnullか""
								{//初めて担出確定するときだけ初回担出確定した日付を記録する
									dDate = ",FSTDDATE=" + Database.QuoteValue(InputDate1);
								}
								else
								{
									dDate = "";
								}

								// A negative EMA is set back to 0 in the same update statement.
								if (ad.MovingAverage < 0)
								{
									str_NoSeiban = ",EMA=0";
								}
								// num is the number of slip rows changed. The filters added to str
								// can make it zero.
								int num = Database.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set PSUMI=" + Database.QuoteValue(psumi) + ",WVOL=" + ad.KeyVolume.ToString() + ",DDATE=" + Database.QuoteValue(InputDate1) + dDate + str_NoSeiban + Database.SetInputDate(false) + str);
								if (settings.PrintSagyKout && (ad.BatchNumber == 0))
								{
									// With PrintSagyKout on and no batch number, the sibling KBAN
									// rows of the same order and branch get the same values. Rows
									// with a VDnp entry whose DESNAME starts with GAIC or SLIP are
									// left out.
									Database.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set PSUMI=" + Database.QuoteValue(psumi) + ",WVOL=" + ad.KeyVolume.ToString() + ",DDATE=" + Database.QuoteValue(InputDate1) + dDate + str_NoSeiban + Database.SetInputDate(false) + " where PORDER=" + Database.QuoteValue(ad.POrder) + " and PEDA=" + ad.ProcessBranch.ToString() + " and KBAN<>0 and not exists(select * from " + AlneNix.AppStartup.VDnpTbl + " vd where vd.PORDER=" + Database.QuoteValue(ad.POrder) + " and vd.PEDA=" + ad.ProcessBranch.ToString() + " and vd.KBAN=" + AlneNix.AppStartup.SlipTbl + ".KBAN and ((vd.DESNAME like " + Database.QuoteValue("GAIC%") + ") or (vd.DESNAME like " + Database.QuoteValue("SLIP%") + ")))");
								}
								if (num <= 0)
								{
									// Inside a do-while, continue jumps to ad.Next(), so both the
									// hiki update and ret++ are skipped for this row.
									continue;
								}
								Database.ExeSQL("update " + AlneNix.AppStartup.HikiTbl + " set PSUMI=" + Database.QuoteValue(psumi) + Database.SetInputDate(false) + str_add);
							}
							ret++;
						}
					}
				}
			} while (ad.Next());
			AlneNix.AppStartup.Counter.Stop();
			return ret;
		}

		/// <summary>
		/// Clears DDATE on the slip of each selected row.
		/// </summary>
		public void SetSaihakkou(AlneNix.DataRowEditor ad, System.Collections.Generic.List<int> lst)
		{
			ad.First();
			do
			{
				if ((lst == null) || (lst.Count == 0) || (lst.Contains(ad.CurrentIndex)))
				{
					string str = "where " + ad.MakePOrderPKStr("");
					Database.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set DDATE='' " + Database.SetInputDate(false) + str);
				}
			} while (ad.Next());
		}

		/// <summary>
		/// Sets YDATE, not DDATE, to today on the slip of each selected row.
		/// </summary>
		public void SetDDateToday(AlneNix.DataRowEditor ad, System.Collections.Generic.List<int> lst)
		{
			ad.First();
			do
			{
				if ((lst == null) || (lst.Count == 0) || (lst.Contains(ad.CurrentIndex)))
				{
					string str = "where " + ad.MakePOrderPKStr("");
					Database.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set YDATE=" + Database.QuoteValue(AlneNix.AppGlobals.Today19S) + Database.SetInputDate(false) + str);
				}
			} while (ad.Next());
		}
		/// <summary>
		/// Builds the amount query for details awaiting approval in three nested layers. MDen takes
		/// details filtered by WhereStr. NAtu/Kinga works out STANKA. The outer query converts
		/// STANKA to KINGAKU and keeps rows that have no APPROVEDATE, a DDATE other than 999999999,
		/// and a PSUMI other than I.
		/// </summary>
		public string GetSyouninSql(string WhereStr)
		{
			string Kinga;
			string LCurr;
			string Cur;
			// For each currency, picks the rate row with the latest TDATE on or before the
			// detail's DDATE. Details with no such row get a null COPE.
			Cur = "Left Join (select c1.* from " + AlneNix.AppStartup.CurrTbl + " c1,(select CURRE,max(TDATE) as TDATE from " + AlneNix.AppStartup.CurrTbl + " where TDATE<=NDen.DDATE group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) Cur On NDen.CURRE=Cur.CURRE";
			// SKVOL is CVOL when EMA is 2 or 4, and KVOL otherwise. NATUMIPRICE values it at the
			// item's STUMIPRICE.
			LCurr = Database.MakeJoinSQLStr("SELECT MDen.DID,MDen.BUMO,MDen.STIME,MDen.PRICE,MDen.CURRE,MDen.APPROVEDATE,MDen.DDATE,MDen.PSUMI,MDen.DESNAME,MDen.VENDOR,MDen.DTIME,MDen.KBAN,MDen.KBUMO,MDen.RATE " + "\r\n" + ",abs((CASE WHEN EMA IN (2,4) THEN CVOL ELSE KVOL END)*SIte.STUMIPRICE) As NATUMIPRICE " + "\r\n" + ",(CASE WHEN EMA IN (2,4) THEN CVOL ELSE KVOL END) As SKVOL ", "FROM (Select * FROM " + AlneNix.AppStartup.DenpTbl + " WHERE DID >0" + Database.AndPlus(WhereStr) + ") MDen ", new string[] { "Left Join  " + AlneNix.AppStartup.ItemTbl + " SIte On MDen.CODE=SIte.CODE And MDen.BUMO=SIte.BUMO" }, "");
            // For a DESNAME that does not match the translated pattern: PRICE 10, SKVOL -3, DTIME
            // 5, STIME 2 and RATE 1.5 give 30 + (5+6)*1.5 = 46.5. A matching DESNAME with PRICE 0
            // falls back to NATUMIPRICE.
            Kinga = Database.MakeJoinSQLStr("Select NAtu.DID,NAtu.APPROVEDATE,NAtu.PSUMI,NAtu.DDATE,Sec.CURRE,Sec.GKU " + "\r\n" + ",(Case When NAtu.DESNAME LIKE " + Database.QuoteValue(AlneNix.MessageTranslator.TransMsg(22007)) + " And NAtu.PRICE>0 Then abs(NAtu.PRICE*NAtu.SKVOL) " + "\r\n" + "       When NAtu.DESNAME LIKE " + Database.QuoteValue(AlneNix.MessageTranslator.TransMsg(22007)) + " And NAtu.PRICE=0 Then NAtu.NATUMIPRICE " + "\r\n" + "       When NAtu.DESNAME NOT LIKE " + Database.QuoteValue(AlneNix.MessageTranslator.TransMsg(22007)) + " Then abs(NAtu.PRICE*NAtu.SKVOL)+(NAtu.DTIME+abs(NAtu.STIME*NAtu.SKVOL))*NAtu.RATE " + "\r\n" + "  End) As STANKA ", "From (" + LCurr + ") NAtu ", new string[] { "Left Join  " + AlneNix.AppStartup.SectTbl + " Sec On (Case When NAtu.KBAN=0 Then NAtu.VENDOR" + "\r\n" + "    When NAtu.KBAN>0 Then NAtu.KBUMO END)=Sec.BUMO" }, "");
			// Multiplies by CRATES for '*', divides for '/', and leaves STANKA as it is when no
			// rate was found. For example, 100 with '/' and 4 gives 25. Any other COPE gives a
			// null amount.
			return Database.MakeJoinSQLStr("Select NDen.DID,(Case When Cur.COPE=" + Database.QuoteValue("*") + " Then STANKA*Cur.CRATES " + "\r\n" + "When Cur.COPE=" + Database.QuoteValue("/") + " Then STANKA/Cur.CRATES " + "\r\n" + "When (Cur.COPE Is null) Then STANKA End) As KINGAKU ", "From (" + Kinga + ") NDen ", new string[] { Cur }, " Where " + Database.IsNull("NDen.APPROVEDATE", false) + " and " + Database.NotEqOrNull("NDen.DDATE", Database.QuoteValue("999999999")) + "and " + Database.NotEqStr("NDen.PSUMI", "I"));
		}
		public bool dSyougakuSyounin()
		{
			return true;
		}
		public bool dMitumoriSyounin()
		{
			AlneNix.DenpyoTable ad;
			string str2;
			string str3;
			string str5;
			string where = "";
			ad = new AlneNix.DenpyoTable();
			int num = 0;
			if (!(settings.DSyounin || settings.DSyouninSyanai || settings.DSyouninSikyu))
			{
				return true;
			}
			// With DSyounin off, details for GKU 0 vendors are taken out. When DSyouninSikyu is
			// on, CONS details are added back with an OR.
			if (!settings.DSyounin)
			{
				where = Database.NotEqOrNull("v.GKU", "0");
				if (settings.DSyouninSikyu)
				{
					where = Database.SetKakko(Database.BetweenOr(where, "d.DESNAME like (" + Database.QuoteValue("CONS%") + ")"));
				}
			}
			if (!settings.DSyouninSyanai)
			{
				where = Database.BetweenAnd(where, Database.NotEqOrNull("v.GKU", "1"));
			}
			if (!settings.DSyouninSikyu)
			{
				where = Database.SetKakko(Database.BetweenAnd(where, "d.DESNAME not like " + Database.QuoteValue("CONS%")));
			}
			// For DOFUKUSUU 5 with a zero price, the amount is STUMIPRICE*KVOL. Otherwise it is
			// price plus time cost, times a currency factor: -1/CRATE when CRATE is negative (so
			// -4 gives 0.25), 1 when CRATE is 0, and CRATE otherwise.
			if (ad.GetSQL(Database.BetweenAnd("SELECT d.* FROM " + AlneNix.AppStartup.DenpTbl + " d left join " +AlneNix.AppStartup.ItemTbl+ " i on d.CODE=i.CODE and d.BUMO=i.BUMO left join " +AlneNix.AppStartup.SectTbl+ " v on d.VENDOR=v.BUMO Where (( PSUMI =" + Database.QuoteValue("I") + " or PSUMI =" + Database.QuoteValue("B") + ") or " + Database.SQL.Case("", new AlneNix.WhenThenPair("d.DOFUKUSUU = 5 and (d.PRICE*d.KVOL)=0", " i.STUMIPRICE*d.KVOL "), "((d.PRICE*d.KVOL) +((d.DTIME+d.STIME*d.KVOL)*d.RATE))*" + Database.SQL.Case("", new AlneNix.WhenThenPair("d.CRATE<0", "(-1/d.CRATE)"), Database.SQL.Case("", new AlneNix.WhenThenPair("d.CRATE=0", "1"), "d.CRATE"))) + "<=" + settings.DSyougaku.ToString() + ")", where), false))
			{
				ad.First();
				do
				{
					// Only rows where ConvD of ApproveDate is 0 or more get the APPROVEKEY,
					// APPROVER and APPROVEDATE stamp.
					if (Ui.ConvD(ad.ApproveDate) >= 0)
					{
						int num2 = ad.DetailId;
						str3 = num2.ToString();
						str2 = Database.ParenthesizeNumber(Database.TodayInputDate(false,false));
						// The key text joins code, price, case volume, NDate and vendor, and is
						// passed to EncodeStr with 5.
						string str4 = ad.Code + Ui.ConvS(ad.Price, false) + Ui.ConvS(ad.CaseVolume, false) + ad.NDate + ad.Vendor;
						str5 = Ui.EncodeStr(str4, 5);
						Database.ExeSQL("update " + AlneNix.AppStartup.DenpTbl + " SET APPROVEKEY=" + Database.QuoteValue(str5) + ",APPROVER=" + Database.QuoteValue("AutoAprvd") + ",APPROVEDATE=" + Database.QuoteValue(str2) + Database.SetInputDate(false) + "\r\n" + "where DID=" + str3);
						num++;
					}
				} while (ad.Next());
			}
			ad.Free();
			return true;
		}
		public bool Dnoukihenkousyounin()
		{
			return true;
		}
		/// <summary>
		/// Pairs each section's APPROVEMAX row with its APPROVEMIN row from the control table. Sw 0
		/// lists all sections. Sw 1 lists only the section equal to MyUserID. Any other value
		/// returns an empty string. A section that has only an APPROVEMIN row is not listed.
		/// </summary>
		public  string GetAPPROVERSql(int Sw)
		{
			string sql = "";
			switch (Sw)
			{
				case (0):
					sql = Database.MakeJoinSQLStr("Select APMAX.MAXSECTION as SECTION,APMIN.CKEY,APMAX.MAXINTVAL,APMIN.MINFLOATVAL,APMAX.MAXCKEY,APMAX.MAXFLOATVAL,APMIN.INPUTDATE,APMIN.INPUTUSER",
					 "From (Select SECTION as  MAXSECTION, CKEY as  MAXCKEY,INTVAL as MAXINTVAL,FLOATVAL as  MAXFLOATVAL, INPUTDATE as  MAXINPUTDATE, INPUTUSER as  MAXINPUTUSER From " + AlneNix.AppStartup.ContTbl + " Where CKEY = " + Database.QuoteValue("APPROVEMAX") + ")  APMAX",
					 new string[] { "Left Join (Select SECTION , CKEY,INTVAL,FLOATVAL as MINFLOATVAL, INPUTDATE , INPUTUSER From " + AlneNix.AppStartup.ContTbl + " Where CKEY = " + Database.QuoteValue("APPROVEMIN") + ")  APMIN\r\n On APMIN.SECTION = APMAX.MAXSECTION" },
					 "") + " ORDER BY SECTION";
					break;
				case (1):
					sql = Database.MakeJoinSQLStr("Select APMAX.MAXSECTION as SECTION,APMIN.CKEY,APMAX.MAXINTVAL,APMIN.MINFLOATVAL,APMAX.MAXCKEY,APMAX.MAXFLOATVAL,APMIN.INPUTDATE,APMIN.INPUTUSER",
					 "From (Select SECTION as  MAXSECTION, CKEY as  MAXCKEY,INTVAL as MAXINTVAL,FLOATVAL as  MAXFLOATVAL, INPUTDATE as  MAXINPUTDATE, INPUTUSER as  MAXINPUTUSER From " + AlneNix.AppStartup.ContTbl + " Where CKEY = " + Database.QuoteValue("APPROVEMAX") + "and SECTION =" + Database.QuoteValue(AlneNix.AppGlobals.MyUserID) + ")   APMAX",
					 new string[] { "Left Join (Select SECTION , CKEY,INTVAL,FLOATVAL as MINFLOATVAL, INPUTDATE , INPUTUSER From " + AlneNix.AppStartup.ContTbl + " Where CKEY = " + Database.QuoteValue("APPROVEMIN") + ") APMIN\r\n On APMIN.SECTION = APMAX.MAXSECTION "},
					 "") + " ORDER BY SECTION";
					break;
			}
			return sql;
		}
		/// <summary>
		/// For slips of code past the cutoff with no actual quantities and no picked volume,
		/// deletes their hiki rows for childCode. Before each delete it backs that row out of the
		/// slip it references, lowering HVOL and clearing SEIBAN and BEDA when DoSeiban is
		/// positive. It also lowers SAct KARIUVOL when the parent's DORIREKIOYA is 2 and DoRirekiKo
		/// is positive.
		/// </summary>
		private void ClearHikiByCode(string code, string childCode, string cutoffDate)
		{
			AlneNix.SlipTable slips = new AlneNix.SlipTable();
			string str = "select s.PORDER,s.PEDA,s.PDATE,s.TJITU,s.TJITUM,sum(h.PICKVOL) as PICKVOL,s.DORIREKIOYA \r\n" + "from " + AlneNix.AppStartup.SlipTbl + " s left join " +AlneNix.AppStartup.HikiTbl+  " h on h.PORDER=s.PORDER and h.PEDA=s.PEDA \r\n" + "where s.CODE=" + Database.QuoteValue(code) + " and s.NDATE>" + Database.QuoteValue(cutoffDate) + " and s.PDATE>" + Database.QuoteValue(cutoffDate) + " and s.TJITU=0 and s.TJITUM=0\r\n group by s.PORDER,s.PEDA,s.PDATE,s.TJITU,s.TJITUM,s.DORIREKIOYA";
			if (slips.GetSQL(str, false))
			{
                AlneNix.HikiTable hikis = new AlneNix.HikiTable();
				do
				{
					if (slips.ActualQuantity == 0m && slips.ActualQuantityM == 0m && slips.PickVol == 0m)
					{
						string str2 = "select HID,CODE,BUMO,NEXTBUMO,IPORDER,IEDA,IBUN,KVOL,DOSEIBAN,DORIREKIKO from " + AlneNix.AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(slips.POrder, slips.ProcessBranch, "") + " and CODE=" + Database.QuoteValue(childCode);
						if (hikis.GetSQL(str2, false))
						{
							do
							{
								if (AlneNix.TextExtensions.isNotNull(hikis.iPOrder))
								{
									if (hikis.DoSeiban > 0)
									{
										Database.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set HVOL=HVOL-" + hikis.KeyVolume.ToString() + ",SEIBAN='',BEDA=0" + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(hikis.iPOrder, hikis.iEda, ""));
									}
									if ((slips.DoRirekiOya == 2) && (hikis.DoRirekiKo > 0))
									{
										Database.ExeSQL("update " + AlneNix.AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + hikis.KeyVolume.ToString() + Database.SetInputDate(false) + " where " + Database.MakePOrderEBStr(hikis.iPOrder, hikis.iEda, hikis.iBun, ""));
									}
								}
								// The row is deleted only after its effects on the referenced slip
								// and SAct have been reversed.
								Database.ExeSQL("delete " + AlneNix.AppStartup.HikiTbl + " where HID=" + hikis.HID.ToString());
							} while (hikis.Next());
						}
					}
				} while (slips.Next());
			}
		}
		/// <summary>
		/// Creates fresh hiki rows, for the KCode child, on each matching slip of the part's code
		/// that has no actual quantities or picks after the cutoff.
		/// </summary>
		private void RebuildHikiRecords(AlneNix.TPrtsMemoryRc parts, string cutoffDate)
		{
            AlneNix.SlipTable slips = new AlneNix.SlipTable();
			if (slips.GetSQL("select s.PORDER,s.PEDA,s.CODE,s.BUMO,s.HAND,s.KVOL,s.WCODE,s.PSUMI,s.PICKKU,s.SEIBAN,s.BEDA,s.PDATE,s.NDATE,s.IDATE,s.TJITU,s.TJITUM,s.DORIREKIOYA,sum(h.PICKVOL) as PICKVOL \r\n" + "from " + AlneNix.AppStartup.SlipTbl + " s left join " + AlneNix.AppStartup.HikiTbl + " h on h.PORDER=s.PORDER and h.PEDA=s.PEDA \r\n" + "where s.CODE=" + Database.QuoteValue(parts.Code) + " and s.NDATE>" + Database.QuoteValue(cutoffDate) + " and s.PDATE>" + Database.QuoteValue(cutoffDate) + " and s.TJITU=0 and s.TJITUM=0\r\n group by s.PORDER,s.PEDA,s.CODE,s.BUMO,s.HAND,s.KVOL,s.WCODE,s.PSUMI,s.PICKKU,s.SEIBAN,s.BEDA,s.PDATE,s.NDATE,s.IDATE,s.TJITU,s.TJITUM,s.DORIREKIOYA", false))
			{
				AlneNix.HikiTable hikis = new AlneNix.HikiTable();
				AlneNix.THikiRc hiki, emptyHiki;
				emptyHiki = default(AlneNix.THikiRc);
				AlneNix.TItemMemoryRc item;
				item = default(AlneNix.TItemMemoryRc);
				AlneNix.TItemMemoryRc bumoItem;
				bumoItem = default(AlneNix.TItemMemoryRc);
				AlneNix.TSlipRc slip;
				slip = default(AlneNix.TSlipRc);
				// The item record is read once, using the code and BUMO of the first returned
				// slip, and is reused for every slip.
				Database.GetItemRc(slips.Code, slips.Bumo, ref item, "", true);
				do
				{
					if (slips.ActualQuantity == 0m && slips.ActualQuantityM == 0m && slips.PickVol == 0m)
					{
						slip.POrder = slips.POrder;
						slip.PEda = slips.ProcessBranch;
						slip.Code = slips.Code;
						slip.Bumo = slips.Bumo;
						slip.Hand = slips.Hand;
						slip.KVol = slips.KeyVolume;
						slip.NDate = slips.NDate;
						slip.DoRirekiOya = slips.DoRirekiOya;
						slip.WCode = slips.WCode;
						slip.PSumi = slips.PSumi;
						slip.Seiban = slips.Seiban;
						slip.BEda = slips.BEda;
						slip.IDate = slips.IDate;
						slip.PDate = slips.PDate;
						slip.PickKu = slips.PickKu;
						Database.GetBumoItemRcFromOyaBumo(parts.KCode, slips.Bumo, out bumoItem);
						 hiki = approvalService.SetNaiyouHiki(parts.KCode, bumoItem.Bumo, false, false, parts, slip, "", "", emptyHiki, ref bumoItem, false, -1, -1, 0);
						// DoMultiple values in BunkHikiSet are split through BunkHiki. Any other
						// value is stored as one hiki row under a new ID from GetMaxID.
						if (AlneNix.TextExtensions.In(bumoItem.DoMultiple, AlneNix.AppGlobals.BunkHikiSet))
						{
							approvalService.BunkHiki(hiki, slip, item, bumoItem.DoMultiple, false, parts);
						}
						else
						{
							hiki.HID = Ids.GetMaxID(AlneNix.AppStartup.HikiTbl);
							Database.AddHiki(hikis, ref hiki, true, false, false);
						}
					}
				} while (slips.Next());
			}
		}
		/// <summary>
		/// For each pending change (FIXED=3), clears hiki rows for parts in the old group first,
		/// then rebuilds them for parts in the new group. The cutoff is CDATE moved by -1 through
		/// CalcYYMMDD. It always returns true.
		/// </summary>
		public bool SwitchHikiOnGroupChange()
		{
			bool ret = true;
			AlneNix.PrtsTable parts = new AlneNix.PrtsTable();

			if (parts.GetSQL("select p.CODE,p.KCODE,p.CHGGRP,c.CDATE from " + AlneNix.AppStartup.PrtsTbl + " p , " + AlneNix.AppStartup.ChngTbl + " c where c.FIXED=3 and p.CHGGRP=c.OLDGRP", false))
			{
				do
				{
					this.ClearHikiByCode(parts.Code, parts.KCode, Ui.CalcYYMMDD(parts.CDate, -1, ""));
				} while (parts.Next());
			}

			if (parts.GetSQL("select " + AlneNix.PrtsTable.SelectStr + ",c.CDATE  from " + AlneNix.AppStartup.PrtsTbl + " p , " + AlneNix.AppStartup.ChngTbl + " c where c.FIXED=3 and p.CHGGRP=c.NEWGRP", false))

			{
				do
				{
					string str = Ui.CalcYYMMDD(parts.CDate, -1, "");
					this.RebuildHikiRecords(parts.AllMemory(), str);
				} while (parts.Next());
			}

			return ret;
		}

		/// <summary>
		/// Marks a pending change FIXED=9 if any part in its old or new group has a slip with NDATE
		/// and PDATE after the cutoff. Changes with no such slips stay at 3. It always returns
		/// true.
		/// </summary>
		public bool KirikaeKoushinn()
		{
			bool ret = true;
			AlneNix.PrtsTable parts = new AlneNix.PrtsTable();
			if (parts.GetSQL("select p.CODE,c.CDATE,c.OLDGRP,c.NEWGRP  from " + AlneNix.AppStartup.PrtsTbl + " p , " + AlneNix.AppStartup.ChngTbl + " c where c.FIXED=3 and (p.CHGGRP=c.OLDGRP or p.CHGGRP=c.NEWGRP)", false))
			{
				do
				{
					string str = Ui.CalcYYMMDD(parts.CDate, -1, "");
					if (0 < Database.GetInt("select count(*) from " + AlneNix.AppStartup.SlipTbl + " s where s.CODE=" + Database.QuoteValue(parts.Code) + " and s.NDATE>" + Database.QuoteValue(str) + " and s.PDATE>" + Database.QuoteValue(str)))
					{
						Database.ExeSQL("update " + AlneNix.AppStartup.ChngTbl + " set FIXED=9" + Database.SetInputDate(false) + " where FIXED=3 and OLDGRP=" + Database.QuoteValue(parts.OldGrp) + " and NEWGRP=" + Database.QuoteValue(parts.NewGrp));
					}
				} while (parts.Next());
			}
			return ret;
		}
		/// <summary>
		/// When the condition contains the word BUNR, it is unwrapped and split into at most 11
		/// predicates, stopping at the first empty one. Each predicate naming ShiboriBetu.BUNR
		/// becomes an Exists subquery on the item table, using i.BUNR and matched on alias CODE and
		/// BUMO. The rewritten text is then put back into the condition. Without BUNR the condition
		/// is returned unchanged.
		/// </summary>
		private string RewriteShiboriSearch(string condition, string alias)
		{
			string LItem;
			string Where;
			int i;
			string SRWhere;
			string Bunrui;
			string[] sxs = new string[11];
			string[] sxo = new string[11];
			LItem = condition;
			if (Ui.SQLSearchPos("BUNR", condition, 1, new AlneNix.TSQLSearchPosOptions[] { AlneNix.TSQLSearchPosOptions.OpWordSearch }) != 0)
			{
				Bunrui = Ui.DelKakko(condition);
				Where = Bunrui;
				Database.SetWherePredicateArray(Where, ref sxs, ref sxo);
				for (i = 0; i <= 10; i++)
				{
					if (AlneNix.TextExtensions.isNull(sxs[i]))
					{
						break;
					}
					if (Ui.SQLSearchPos("ShiboriBetu.BUNR", sxs[i], 1, new AlneNix.TSQLSearchPosOptions[] { AlneNix.TSQLSearchPosOptions.OpWordSearch }) != 0)
					{
						SRWhere = sxs[i];
						Ui.ReplaseSearchStr(ref SRWhere, "ShiboriBetu.BUNR", "i.BUNR", true, new AlneNix.TSQLSearchPosOptions[] { AlneNix.TSQLSearchPosOptions.OpWordSearch });
						Ui.ReplaseSearchStr(ref Where, sxs[i], " Exists(Select CODE,BUMO from " + AlneNix.AppStartup.ItemTbl + " i Where " + SRWhere + " and " + alias + ".CODE=i.CODE and " + alias + ".BUMO=i.BUMO) ", false, new AlneNix.TSQLSearchPosOptions[0]);
					}
				}
				Ui.ReplaseSearchStr(ref condition, Bunrui, Where, false, new AlneNix.TSQLSearchPosOptions[0]);
				LItem = condition;
			}
			return LItem;
		}
		/// <summary>
		/// Builds a join condition for a period row: the same CODE, a date between SDATE and EDATE,
		/// and a value compared to TAISHOU with &gt;= or &gt;. BKUBU is limited by table: 0 or 1
		/// for HsForecast, and for Denp 0 or 1 when EMA is 0 and 0 or 2 when EMA is 1. Any other
		/// table gives an empty string.
		/// </summary>
		private string BuildPeriodCondition(AlneNix.TxTable table, string dateColumn, string valueColumn, string periodAlias, string alias, bool inclusive)
		{
			string ret = "";
			string str;
			if (inclusive)
			{
				str = ">=";
			}
			else
			{
				str = ">";
			}

			if (table.TableName == AlneNix.AppStartup.Teigi.HsForecast.TableName)
			{
				ret = Ui.AddPeriod(alias) + "CODE=" + Ui.AddPeriod(periodAlias) + "CODE and (" + Ui.AddPeriod(alias) + dateColumn + " between " + Ui.AddPeriod(periodAlias) + "SDATE and " + Ui.AddPeriod(periodAlias) + "EDATE) and " + Ui.AddPeriod(alias) + valueColumn + str + Ui.AddPeriod(periodAlias) + "TAISHOU and " + Ui.AddPeriod(periodAlias) + "BKUBU in (0,1)";
			}
			else
				if (table.TableName == AlneNix.AppStartup.Teigi.Denp.TableName)
			{
				ret = Ui.AddPeriod(alias) + "CODE=" + Ui.AddPeriod(periodAlias) + "CODE and (" + Ui.AddPeriod(alias) + dateColumn + " between " + Ui.AddPeriod(periodAlias) + "SDATE and " + Ui.AddPeriod(periodAlias) + "EDATE) and " + Ui.AddPeriod(alias) + valueColumn + str + Ui.AddPeriod(periodAlias) + "TAISHOU and ( (" + Ui.AddPeriod(alias) + "EMA=0 and " + Ui.AddPeriod(periodAlias) + "BKUBU in (0,1)) or (" + Ui.AddPeriod(alias) + "EMA=1 and " + Ui.AddPeriod(periodAlias) + "BKUBU in (0,2)) )";
			}
			return ret;
		}
		/// <summary>
		/// Returns the BKUBU filter for HsForecast or Denp, and an empty string for any other
		/// table.
		/// </summary>
		private string BuildBkubuCondition(AlneNix.TxTable table, string alias)
		{

			string ret = "";
			if (table.TableName == AlneNix.AppStartup.Teigi.HsForecast.TableName)
			{
				ret = Ui.AddPeriod(alias) + "BKUBU in (0,1)";
			}
			else
				if (table.TableName == AlneNix.AppStartup.Teigi.Denp.TableName)
			{
				ret = Ui.AddPeriod(alias) + "BKUBU in (0,1,2)";
			}
			return ret;
		}
	}
}

/*
 * Allocates a received quantity against in-process or finished stock inside one database
 * transaction, then registers the receipt row, and picks the active grid for the current entry
 * mode. AllocateReceipt copies SubDb into a receipt row and reads candidate sources from a
 * four-part union query. It totals the free stock for that source, then either allocates to an
 * existing seiban link or builds or extends a seiban and allocates through a placeholder link. It
 * then writes the source back onto SubDb, validates every column, inserts the receipt and ends the
 * transaction. The allocator, itemResolver and Records helpers are created on first use and kept
 * on the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlneNix;

namespace OrderEntry
{
	public partial class ReceiptEntryForm : DataEntryForm
	{
		/// <summary>
		/// Reads SubDb's Code, iPOrder, iEda, iBun, FDate, SOrder, SlipNumber and
		/// OriginalUnitPrice, and overwrites several of its columns. It returns nothing and reports
		/// no outcome: any exception inside the try is rolled back and not rethrown, so the method
		/// returns normally either way.
		/// </summary>
		private void AllocateReceipt()
		{
			ReceiptTableAccess cc = new ReceiptTableAccess();
			var cd = new RActTable();
			cc.GetNoData();
			// cd is used below only for its column list in the validation loop; cc gets the same
			// copy after GetNoData, with the JITU0/KVOL pair mapped between the two tables.
			SqlHelper.CopyDt2Dt(SubDb, cd, null, false, null, true);
			SqlHelper.CopyDt2Dt(SubDb, cc, null, false, new Dictionary<string, string>{{"JITU0", "KVOL"}}, true);

			// These three helpers persist across calls, so later receipts reuse the instances
			// built here.
			if (allocator == null)
			{
				allocator = new AllocationManager(SystemSettings);
			}

			if (itemResolver == null)
			{
				itemResolver = new ReceManager(SystemSettings);
			}

			// Records must be built after itemResolver because its constructor takes the resolver.
			if (Records == null)
			{
				Records = new StockMovementProcessor(SystemSettings, itemResolver);
			}

			// 生産管理個別調整
			cc.DoSeiban = Records.ItemRc.DoSeiban;

			// Everything from BeginTrans to EndTrans runs in one transaction; BeginTrans, EndTrans
			// and the rollback in the catch all use message 40318.
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(40318), true);

				// 引当および履歴登録

				var ce = default(decimal);

				// ce ends up holding the quantity allocated by whichever branch below runs, and
				// stays zero if neither runs; cf is the seiban-link share.
				var cf = default(decimal);
				// cg holds candidate sources for SubDb.Code and the iPOrder/iEda/iBun keys from
				// four unioned selects. These are seiban-linked and unlinked in-process rows, with
				// AKUBU I, J, K, L, T, Z or Q required for unlinked ones, and the same split over
				// XPACT finished rows, tagged S or P in FROMPS. ZAN is the free amount
				// JITU0-(TUVOL+KARIUVOL) capped by the seiban's KVOL-HVOL and then the link's
				// HVOL. With free 7, KVOL-HVOL 5 and link HVOL 4, ZAN is 4; with free 3 it is 3.
				// Rows whose ZAN is not positive are dropped.
				var cg = new DataRowEditor();

				// PC出荷時仮押さえ時の所要量は(製造オーダーの所要量個数 - 製造オーダーの引当個数)を超えた製造オーダーのみを引き当てる仕様
				cg.GetSQL( // 製番
					"select lp.SEIBAN,lp.BEDA,'S' as FROMPS,s.PORDER,s.PEDA,s.BUN,s.CODE,s.VCODE,s.VENDOR,s.BUMO," +
                    SqlHelper.MojiIns_Cast("") + " as KUBU,0 as HID," + "\r\n" +
                    SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair(
                        "(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)",
                        SqlHelper.SQL.Case("", new WhenThenPair(
                            "(se.KVOL-se.HVOL)>=lp.HVOL",
                            "lp.HVOL"), "(se.KVOL-se.HVOL)")),
                        "(s.JITU0)-(s.TUVOL+s.KARIUVOL)"), false) + " as ZAN " + "\r\n" +
                    ",s.JITU0,s.TUVOL,s.KARIUVOL" +
                    ",s.HAIKI,s.FURYOUVOL,s.MINASIZAIK,s.AKUBU,s.AKUBU2,s.IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE," +
                    "h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME" + "\r\n" +

					"from " + AppStartup.SActTbl + " s left join " + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER and lp.PEDA = s.PEDA " + "left join XSEIB se on lp.SEIBAN = se.SEIBAN and lp.BEDA = se.BEDA " + "left join XHEAD h on s.CODE=h.CODE " + "left join XSECT c2 on s.VENDOR=c2.BUMO " + "left join XSECT c3 on s.HOKAN=c3.BUMO left join XSLIP s2 on s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s2.KBAN=0 " + "" + "where " + SqlHelper.IsNotNull("se.SEIBAN", false) +
                    " and " + SqlHelper.SQL.Case("", new WhenThenPair(
                        "(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)",
                        SqlHelper.SQL.Case("", new WhenThenPair(
                            "(se.KVOL-se.HVOL)>=lp.HVOL",
                            "lp.HVOL"), "(se.KVOL-se.HVOL)")),
                        "(s.JITU0)-(s.TUVOL+s.KARIUVOL)") + " >0 " +
                    " and s.KBAN=0 " + SqlHelper.AndPlus(SqlHelper.MakeKubu(AppStartup.Network.SikaJituKubu, "s")) + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(AppStartup.Network.SikaJituKubuHojyo, "s")) + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(SubDb.Code)) + SqlHelper.AndPlus(SqlHelper.MakePOrderEKBStr(SubDb.iPOrder, SubDb.iEda, 0, SubDb.iBun, "s")) +

                    "\r\n" + "union " + "\r\n" + // 製造オーダー

                    "select NULL as SEIBAN,NULL as BEDA,'S' as FROMPS,s.PORDER,s.PEDA,s.BUN,s.CODE,s.VCODE,s.VENDOR,s.BUMO,NULL as KUBU,0 as HID, " + "\r\n" +
					SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair(
                        SqlHelper.IsNull("lp.PORDER", false),
                        "((s.JITU0)-(s.TUVOL+s.KARIUVOL))"), // lp.PORDERがNULLの場合

						SqlHelper.SQL.Case("", new WhenThenPair(
                            "((s.JITU0)-(s.TUVOL+s.KARIUVOL))>=tes.SumZan - tes2.LpHVol",
							"tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))")), false) + " as ZAN" + "\r\n" +
                    ",s.JITU0,s.TUVOL,s.KARIUVOL" +
                    ",s.HAIKI,s.FURYOUVOL,s.MINASIZAIK ,s.AKUBU,s.AKUBU2,s.IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN," +
                    "s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME " + "\r\n" +

                    "from " + AppStartup.SActTbl + " s " + "left join " + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER " + " and lp.PEDA = s.PEDA " + "left join XHEAD h on s.CODE=h.CODE " + "left join  XSECT c2 on s.VENDOR=c2.BUMO " + "\r\n" +
                    " left join XSECT c3 on s.HOKAN=c3.BUMO left join XSLIP s2 on s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s2.KBAN=0 " + "" +
                    "left join( select  SUM(sa2.JITU0) as SumZan, sa2.PORDER,sa2.PEDA from " + AppStartup.SActTbl + " sa2 " + "\r\n" +

                    " where  (sa2.JITU0-sa2.HAIKI)-(sa2.TUVOL+sa2.KARIUVOL)>0 and sa2.KBAN=0   and (sa2.AKUBU=N'I' or sa2.AKUBU=N'J' or sa2.AKUBU=N'K' or sa2.AKUBU=N'L' or sa2.AKUBU=N'T' or sa2.AKUBU=N'Z' or sa2.AKUBU=N'Q')" +

                    "\r\n" + " group by sa2.PORDER,sa2.PEDA) " + "\r\n" +

                    " tes on tes.PORDER = s.PORDER and tes.PEDA = s.PEDA " +

                    "left join (select SUM(HVOL) as LpHVol,lp2.PORDER,lp2.PEDA from " + AppStartup.LnkPTbl + " lp2 group by lp2.PORDER,lp2.PEDA) tes2 on lp.PORDER = tes2.PORDER" + " and lp.PEDA = tes2.PEDA " + ",(select N'' as SEIBAN,0 as BEDA " + SqlHelper.SQL.FromDummyTbl() + " ) se " + "\r\n" +

                    " Where  " + SqlHelper.SQL.Case("", new WhenThenPair("((s.JITU0)-(s.TUVOL+s.KARIUVOL)) >= tes.SumZan - tes2.LpHVol", "tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))") + ">0 and s.KBAN=0 and (s.AKUBU=N'I' or s.AKUBU=N'J' or s.AKUBU=N'K' or s.AKUBU=N'L' or s.AKUBU=N'T' or s.AKUBU=N'Z' or s.AKUBU=N'Q') " + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(SubDb.Code)) + SqlHelper.AndPlus(SqlHelper.MakePOrderEKBStr(SubDb.iPOrder, SubDb.iEda, 0, SubDb.iBun, "s")) +

                    "\r\n" + " union " + "\r\n" +

                    // 完成品
                    "select lp.SEIBAN,lp.BEDA, 'P' as FROMPS," + "s.PORDER,s.PEDA,s.BUN,s.CODE," +
					SqlHelper.MojiIns_Cast("") + " as VCODE," + // 完成品側はこのフィールド存在しない為
					SqlHelper.MojiIns_Cast("") + " as VENDOR," + SqlHelper.MojiIns_Cast("") + " as BUMO,s.KUBU,s.HID,\r\n" +
					SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair(
                        "(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)",
                        SqlHelper.SQL.Case("", new WhenThenPair(
                            "(se.KVOL-se.HVOL)>=lp.HVOL",
                            "lp.HVOL"), "(se.KVOL-se.HVOL)")),
                        "(s.JITU0)-(s.TUVOL+s.KARIUVOL)"), false) + " as ZAN " + "\r\n" +
                    ",s.JITU0,s.TUVOL,s.KARIUVOL" +
                    ",s.HAIKI,0 as FURYOUVOL,0 as MINASIZAIK," + SqlHelper.MojiIns_Cast("") + " as AKUBU," + SqlHelper.MojiIns_Cast("") + " as AKUBU2," + SqlHelper.MojiIns_Cast("") + " as IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE,h.NAME," + "c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME" + "\r\n" +

                    "from XPACT s " +

                    "left join " + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER and lp.PEDA = s.PEDA " + "left join XSEIB se on lp.SEIBAN = se.SEIBAN and lp.BEDA = se.BEDA " + "left join XHEAD h on s.CODE=h.CODE " + "left join XSECT c2 on " + SqlHelper.MojiIns_Cast("") + "=c2.BUMO " + "" + "left join XSECT c3 on s.HOKAN=c3.BUMO left join XPICK s2 on s.HID=s2.HID and s.PORDER=s2.PORDER " + "and s.PEDA=s2.PEDA and s.CODE=s2.CODE" + "\r\n" +

                    " where  " + SqlHelper.IsNotNull("se.SEIBAN", false) + " and " + SqlHelper.SQL.Case("", new WhenThenPair(
                           "(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)",
                           SqlHelper.SQL.Case("", new WhenThenPair(
                               "(se.KVOL-se.HVOL)>=lp.HVOL",
                               "lp.HVOL"), "(se.KVOL-se.HVOL)")),
                           "(s.JITU0)-(s.TUVOL+s.KARIUVOL)") +
                    " >0 " + " and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4)) " + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(SubDb.Code)) + SqlHelper.AndPlus(SqlHelper.MakePOrderEBStr(SubDb.iPOrder, SubDb.iEda, SubDb.iBun, "s")) +

                    "\r\n" + " union " + "\r\n" + // 製造オーダー完成品

					"select NULL as SEIBAN,NULL as BEDA,'P' as FROMPS," + "s.PORDER,s.PEDA,s.BUN,s.CODE," + SqlHelper.MojiIns_Cast("") + " as VCODE," + SqlHelper.MojiIns_Cast("") + " as VENDOR," +
					SqlHelper.MojiIns_Cast("") + " as BUMO,NULL as KUBU,0 as HID," + "\r\n" +

					SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair(
                        SqlHelper.IsNull("lp.PORDER", false), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))"), // lp.PORDERがNULLの場合

						SqlHelper.SQL.Case("", new WhenThenPair(
                            "((s.JITU0)-(s.TUVOL+s.KARIUVOL))>=tes.SumZan - tes2.LpHVol",
							"tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))")), false) + " as ZAN" + "\r\n" +

                    ",s.JITU0,s.TUVOL,s.KARIUVOL,s.HAIKI,0 as FURYOUVOL,0 as MINASIZAIK," + SqlHelper.MojiIns_Cast("") + " as AKUBU," + SqlHelper.MojiIns_Cast("") + " as AKUBU2," + SqlHelper.MojiIns_Cast("") + " as IDATE,s.FDATE," + "s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME" + "\r\n" +

                    "from XPACT s " +

                    "left join " + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER and lp.PEDA = s.PEDA " + "left join XHEAD h on s.CODE=h.CODE " + "left join XSECT c2 on " + SqlHelper.MojiIns_Cast("") + "=c2.BUMO " + "" +
                    "left join XSECT c3 on s.HOKAN=c3.BUMO left join XPICK s2 on s.HID=s2.HID and s.PORDER=s2.PORDER " + "and s.PEDA=s2.PEDA and s.CODE=s2.CODE" + "\r\n" +

                    " left join( select  SUM(sa2.JITU0) as SumZan, sa2.PORDER,sa2.PEDA" + "\r\n" +

                    " from XPACT sa2 " +

                    " where  (sa2.JITU0)-(sa2.TUVOL+sa2.KARIUVOL)>0 and  (sa2.DORIREKIKO<>0 or sa2.DOSEIBAN in(1,2,4)) " + "\r\n" +

                    " group by sa2.PORDER,sa2.PEDA) " + "\r\n" +

                    " tes on tes.PORDER = s.PORDER and tes.PEDA = s.PEDA " +

                    "left join (select SUM(HVOL) as LpHVol,lp2.PORDER,lp2.PEDA from " + AppStartup.LnkPTbl + " lp2 group by lp2.PORDER,lp2.PEDA) tes2 on lp.PORDER = tes2.PORDER" + " and lp.PEDA = tes2.PEDA " + ",(select N'' as SEIBAN,0 as BEDA " + SqlHelper.SQL.FromDummyTbl() + " ) se " + "\r\n" +

                    " Where " + SqlHelper.SQL.Case("", new WhenThenPair("((s.JITU0)-(s.TUVOL+s.KARIUVOL)) >= tes.SumZan - tes2.LpHVol", "tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))") + ">0 and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4)) " + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(SubDb.Code)) + SqlHelper.AndPlus(SqlHelper.MakePOrderEBStr(SubDb.iPOrder, SubDb.iEda, SubDb.iBun, "s")) + " order by PORDER ");
				cc.NDate = SubDb.FDate;
				cc.CDate = SubDb.FDate;
				cc.HDate = SubDb.FDate;

				decimal ch; // 在庫と製番所要量、製造所要量などの在庫引当対象合計
				var ci = 0;
				// （在庫品＋製番品＋製造品（原価管理単位仕掛品）＋完成品）
				ch = default;
				// ch adds the free amount over XPACT-style finished rows to that over uncancelled
				// in-process rows with an allocatable AKUBU, both limited to cg's CODE, HOKAN and
				// order/branch. It bounds both allocation branches, and the fallback branch needs
				// it positive.
				ch = SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.PActTbl + " where ( JITU0)>( TUVOL +  KARIUVOL) and   CODE=" + SqlHelper.QuoteValue(cg.Code) + " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and   HOKAN=" + SqlHelper.QuoteValue(cg.Hokan) + " and " + SqlHelper.MakePOrderEStr(cg.POrder, cg.ProcessBranch));
				ch = ch + SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.SActTbl + " where ( JITU0)>( TUVOL+ KARIUVOL) and  KBAN=0 " + " and ( AKUBU=N'I' or " + " AKUBU=N'J' or " + // (製造オーダー)引当可能区分 手配対象(N'J')
					" AKUBU=N'K' or " + " AKUBU=N'L' or " + " AKUBU=N'T' or " + " AKUBU=N'Z' or " + " AKUBU=N'Q') " +
					" and   CODE=" + SqlHelper.QuoteValue(cg.Code) + " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and   HOKAN=" + SqlHelper.QuoteValue(cg.Hokan) + " and " + SqlHelper.MakePOrderEStr(cg.POrder, cg.ProcessBranch));

				// SQLに在庫は含まれない。
				// SQLに段階が含まれない。

				var cj = new DataRowEditor();
				// Records whether the seiban-link branch ran, so the fallback branch below is
				// skipped after it.
				var seibanAllocated = false;

				// Taken only when cg's row has a seiban and a link row joins cg's order/branch to
				// that SEIBAN and BEDA; otherwise control falls through to the fallback.
				if (TextExtensions.isNotNull(cg.Seiban))
				{
					// 引当対象が製番品
					if (cj.GetSQL(" select se.KVOL-se.HVOL as SZAN,se.SEIBAN,se.BEDA,lp.HVOL,se.KVOL from " + AppStartup.LnkPTbl + " lp inner join " + AppStartup.SeibTbl + " se on se.SEIBAN = lp.SEIBAN and se.BEDA = lp.BEDA where " + SqlHelper.MakePOrderEStr(cg.POrder, cg.ProcessBranch, "lp") + SqlHelper.AndPlus("( se.SEIBAN = " + SqlHelper.QuoteValue(cg.Seiban) + " and se.BEDA = " + cg.BEda + ")")))
					{
						// 在庫引当数を製番所要量、所要量、製番品所要量－出荷数の最小値以内で引当する
						cf = UiMessages.Small(cj.HVolume, UiMessages.Small(SubDb.OriginalUnitPrice, UiMessages.Small(cj.GetDcm("SZAN"), ch)));

						// cf combines the link's HVolume, SubDb.OriginalUnitPrice, the seiban's
						// SZAN (KVOL-HVOL), ch and finally cg's ZAN through nested Small calls
						// before HikiateFromRece uses it.
						cf = UiMessages.Small(UiMessages.ConvD(cg.GetStr("ZAN")), cf);

						allocator.HikiateFromRece(cc, cj.Seiban, cj.BEda, false, cf, false);

						// ce carries this amount forward so JITU and JITU0 below are bounded by
						// it.
						ce = cf;
						seibanAllocated = true;
					}
				}
				// The fallback branch needs free stock and a positive OriginalUnitPrice. If either
				// is missing, ce stays zero and JITU becomes Small(ZAN, 0).
				if (!seibanAllocated && ch > decimal.Zero && SubDb.OriginalUnitPrice > decimal.Zero)
				{
					var cq = new SalesLinkLedger();
					var dy = new PurchaseLinkLedger();
					var cr = new SeibanTable();

					// 製番品処理

					decimal cs = UiMessages.Small(SubDb.OriginalUnitPrice, UiMessages.Small(UiMessages.ConvD(cg.GetStr("ZAN")), cc.KeyVolume));

					// Seiban keyed by the receipt's SOrder and SlipNumber. When found, cs is added
					// to KeyVolume and saved, then HVolume is raised to the new KeyVolume and only
					// the rise over the old HVolume (cx) is allocated. With HVolume and KeyVolume
					// both 5 and cs 3, both become 8 and 3 is allocated; cs is reset to that rise.
					if (cr.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(cc.SOrder, cc.SlipNumber)))
					{
						decimal cx = cr.HVolume;
						cr.KeyVolume = cr.KeyVolume + cs;
						cr.Update(false);

						cr.HVolume = cr.KeyVolume;
						allocator.HikiateFromRece(cc, cc.SOrder, cc.SlipNumber, true, cr.HVolume - cx, true);
						cs = cr.HVolume - cx;
					}
					else
					{
						// No seiban exists, so one is created from the receipt in ExceptMakeSeiban
						// mode; its KeyVolume is then bounded again by ch and ZAN, and that value
						// becomes cs.
						allocator.MakeSeibanFromRece(itemResolver, cq, cr, cc, ref Records.ItemRc, TMakeSeibanMode.ExceptMakeSeiban, false, cs);
						cr.KeyVolume = UiMessages.Small(UiMessages.Small(cs, ch), UiMessages.ConvD(cg.GetStr("ZAN")));
						cs = cr.KeyVolume;
					}

					ci++;

					cr.HLevel = 1; // 手配段階は最初仮

					// The allocation target is the source's code and order/branch, placed in a map
					// keyed by code for HikiateAll.
					var ct = default(TTaishouRc);
					ct.Code = cg.Code;
					ct.POrder = cg.POrder;
					ct.PEda = cg.ProcessBranch;
					var cu = new MultiValueMap();
					cu.Add(ct.Code, ct);
					ce = cs;

					// ここで登録している時点では在庫引き当てをまだ行っていません。
					// その為、SQLの製番引き当て量は見ていませんが問題ありません。
					var cw = default(LinkPRecord);
					// A link row with the marker order Mihikiate and branch 0 is inserted for the
					// whole of cs before HikiateAll runs. The check after HikiateAll treats that
					// row still being present as a shortage.
					cw.Seiban = cr.Seiban;
					cw.BEda = cr.BEda;
					cw.HVol = cs;
					cw.POrder = "Mihikiate";
					cw.PEda = 0;
					dy.GetNoData();
					dy.Insert(cw);

					// 引当段階で余りが出来る事があるが、どうする必要もないようだ。
					// 余りは在庫に戻されているようだ。

					// ここでちゃんと在庫関係の引当が終了しています。
					allocator.HikiateAll(cr, cu, true, true, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai);
					// This Update also saves the HVolume, KeyVolume and HLevel set above, since
					// the existing-seiban path's earlier Update ran before they changed.
					cr.Update(false);

					// 引き当てがなかった場合は、不足と見なす。
					if (SqlHelper.ExistsSQL(" select SEIBAN from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(cw.Seiban, cw.BEda) + " and " + SqlHelper.MakePOrderEStr("Mihikiate", 0)))
					{
						// The same message 43587 ends the entry after the insert below when part
						// of the receipt stays unallocated.
						AppStartup.Err.Exit(MessageTranslator.TransMsg(43587));
					}
				}

				// 製造品での引当情報補正
				SubDb.SetVal("IPORDER", cg.POrder);
				SubDb.SetVal("IEDA", cg.ProcessBranch);
				SubDb.SetVal("IBUN", cg.Portion);
				SubDb.SetVal("FROMPS", cg.fromPS);
				// BUN comes from GetMaxBunRAct1 for the receipt's SOrder and SlipNumber.
				SubDb.SetVal("BUN", SqlHelper.GetMaxBunRAct1(SubDb.SOrder, SubDb.SlipNumber));
				// JITU and JITU0 take cg's ZAN combined with ce through Small; ce is zero when
				// neither allocation branch ran.
				SubDb.SetVal("JITU", UiMessages.Small(UiMessages.ConvD(cg.GetStr("ZAN")), ce));
				SubDb.SetVal("JITU0", UiMessages.Small(UiMessages.ConvD(cg.GetStr("ZAN")), ce));
				// ActualQuantity grows by OriginalUnitPrice, the same value that bounded both
				// allocation branches.
				cc.ActualQuantity += SubDb.OriginalUnitPrice;
				SubDb.Hokan = cg.Hokan;
				SubDb.LotName = cg.LotName;

				// ItemRc, SectRc, CustRc and CurrRc are reloaded for the updated Hokan and date,
				// so the checks below read records for the chosen source.
				itemResolver.SetRcs(SubDb.Code, SubDb.Hokan, SubDb.Cust, SubDb.FDate, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc);

				bool ck;
				int cl;
				string cm;

				// ck starts false. If cd has no columns the loop never runs, CheckRAct is skipped
				// and Exit receives the empty cm.
				ck = false;
				cl = 0;
				cm = "";

				// The column checks stop at the first column that fails. CheckRAct runs only when
				// every column passed, and a failed check ends the entry below.
				foreach (DataColumn da in cd.Table.Columns)
				{
					ck = itemResolver.CheckRece(false, SubDb, SelectedDMode, da.ColumnName, ref cl, ref cm, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.NoubaRc, ref Records.CurrRc, true);
					if (!ck)
					{
						break;
					}
				}

				if (ck)
				{
					// MainData is cast through object to ReceiptTableAccess; a MainData of another
					// type throws here and is rolled back by the catch.
					ck = itemResolver.CheckRAct(SubDb, (ReceiptTableAccess)(object)MainData, thisTaxRate, Records.ItemRc, Records.CustRc);
				}

				if (!ck)
				{
					// cm holds the text set by the failing CheckRece; when CheckRAct fails
					// instead, cm is whatever the last CheckRece left.
					AppStartup.Err.Exit(cm);
				}

				// バーコードから読み取られる区分が取得できなかった場合は、明細の区分から判断する
				TAkubu cn;
				cn = GetAKTYpe(GetAkubuFromBar());

				if (TextExtensions.isNotNull(SubDb.AccountClass) && cn == TAkubu.err)
				{
					cn = GetAKTYpe(SubDb.AccountClass);
				}

				cc.SLevel = 2;
				cc.CaseVolume = cc.KeyVolume;

				cc.Insert(cc.All, TDMode.New, true);
				// Any KeyVolume left above HVolume after the insert means part of the receipt was
				// not allocated.
				if (cc.KeyVolume - cc.HVolume > decimal.Zero)
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(43587));
				}

				// エラーがない場合はトランザクション終了
				SqlHelper.EndTrans(MessageTranslator.TransMsg(40318));
			}

			catch (Exception)
			{
				((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(40318), (Exception)null); // なぜか、ここのExit(exc0)からのRBTrans(err0,exc0)がエラーを出す
			}
		}

		/// <summary>
		/// New makes MainDh active and hides the popup grid. Modi, Del and MinusJitu make
		/// PopupHandler active, hide MainDh's grid and lock SubDh read-only. Any other mode leaves
		/// ActiveDh, ActivePnl and grid visibility unchanged. Both handled cases share PnlBaseMain.
		/// </summary>
		public override void SetActiveDh()
		{
			if (SelectedDMode == TDMode.New)
			{
				ActiveDh = MainDh; // 本科目で使用しているDBKintGrid
				ActivePnl = PnlBaseMain; // DBKintGridを含んでいるPanel
				PopupHandler.Grid.Visible = false;
				MainDh.Grid.Visible = true; // 区分表示LabelをMainDhの方に変更
			}
			else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
			{
				ActiveDh = PopupHandler;
				ActivePnl = PnlBaseMain;
				MainDh.Grid.Visible = false;
				PopupHandler.Grid.Visible = true; // 区分表示LabelをPopupHandlerの方に変更
									    // 修正、削除はグリッドの編集を禁止
				SubDh.ReadOnlyGrid = true;
				// ReadOnlyGrid is set first, then SetReadOnlyAndColor applies the lock and
				// colouring for ThisFunc.
				SubDh.SetReadOnlyAndColor(ThisFunc);
			}
		}

		/// <summary>
		/// components is disposed only on an explicit dispose and only when present; the base form
		/// is disposed in every case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);

		}
	}
}

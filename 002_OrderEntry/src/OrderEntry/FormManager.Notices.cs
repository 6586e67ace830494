/*
 * Builds per-destination notice CSV lines from planned quantities and writes them out as files. It
 * also spreads a pending quantity over open HAct rows. MakeNaijiCSVList selects the rows whose
 * destination section has a mail address and a mail term, and passes each row to MakeNaijiList.
 * MakeNaijiList appends one TMailBuffRc per period and destination into a MultiValueMap keyed by
 * that destination. WriteNaijiCSV runs this with no MailDh and hands each key's list to
 * WriteWriteNaijiCSV1, which writes one CSV file per key. The list builders share the class fields
 * itemMemory, clipRange and mailBuffer and read AppGlobals.TodayPoint, so TodayPoint must be set
 * before MakeNaijiList runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using AlneNix;

namespace OrderEntry
{
    public partial class FormManager
    {
        //--------------------------------------------------

        public int MakeNaijiList(AlneNix.SeikTable sd, ref AlneNix.MultiValueMap lst, OrderEntry.DataHouseControl MailDh, string dVendor = "")
        {
            // Returns the number of entries added to lst, or 0 at once when SegmentCode2 is not 0.
            // Periods run from the one after SalesDetailConfirm up to, but not including,
            // AppGlobals.Maxb. Only periods with a nonzero GetPV value produce entries.
            int Rtn = 0;
            if (AlneNix.TextExtensions.NotIn(sd.SegmentCode2, 0)) { return Rtn; }
            int I;
            int y;
            string BL;
            string S2;
            string SCode = sd.Code;
            string SBumo = sd.Bumo;
            int t = sd.SalesDetailConfirm + 1;
            for (I = t; I < AlneNix.AppGlobals.Maxb; I++)
            {
                if (sd.GetPV(I) != 0)
                {
                    // Reloads the item record into the shared itemMemory for each period;
                    // DoMultiple, TankaH, the Kanzan fields, Name and Bunr below are all read from
                    // it.
                    sqlHelper.GetItemRc(SCode, SBumo, ref itemMemory);
                    //-- 内示書 --
                    string S1 = AlneNix.AppStartup.Ui.GetDate(I);
                    // Periods up to SalesConfirm are taken from slip rows when MakeNaijiFromSlip
                    // is on; every other period uses the planned value GetPV(I) and a vendor found
                    // by the price lookup.
                    if (I <= sd.SalesConfirm && AlneNix.AppStartup.Network.MakeNaijiFromSlip)
                    {
                        AlneNix.SlipTable SlipMtu = new SlipTable();
                        string V = ""; if (AlneNix.TextExtensions.isNotNullBumo(dVendor)) { V = " and VENDOR=" + sqlHelper.QuoteValue(dVendor); }
                        // Sums KVOL per CODE, VENDOR, VCODE and BUMO for the period date, counting
                        // only slips whose DDATE is null; when dVendor is given, only that
                        // vendor's slips are summed. NDATE comes back empty and is filled in
                        // below.
                        if (SlipMtu.GetSQL("Select CODE,VENDOR,sum(KVOL) as KVOL,VCODE,BUMO, '' as NDATE from " + AlneNix.AppStartup.SlipTbl + " where CODE=" + sqlHelper.QuoteValue(SCode) + " and BUMO=" + sqlHelper.QuoteValue(SBumo) + " and NDATE=" + sqlHelper.QuoteValue(S1) + " and " + sqlHelper.IsNull("DDATE", false) + V + " group by CODE,VENDOR,VCODE,BUMO", false))
                        {//--- 伝票 ---
                            
                            do
                            {
                                S2 = SlipMtu.Vendor;
                                // With DoMultiple 5 the entry is keyed by the slip's BUMO instead
                                // of its VENDOR.
                                if (itemMemory.DoMultiple == 5) { S2 = SlipMtu.Bumo; }//!!2009/04/16
                                sqlHelper.GetSectRc(S2, ref clipRange, true);
                                // A continue inside this do-while still evaluates SlipMtu.Next(),
                                // so a destination without a mail address or mail term skips only
                                // this slip row.
                                if (TextExtensions.isNull(clipRange.Mail) || clipRange.MailTerm == 0) { continue; }
                                // A period is sent only while it is within MailTerm of today: with
                                // TodayPoint 10 and MailTerm 3, y is 13, so period 13 is kept and
                                // period 14 is skipped.
                                y = AlneNix.AppGlobals.TodayPoint + clipRange.MailTerm;
                                if (I > y) { continue; }
                                decimal Dc = SlipMtu.KeyVolume;
                                // SetKanzanVol rewrites Dc in place from the item's KanzanK and
                                // KanzanV before it is written.
                                AlneNix.AppStartup.Transactions.SetKanzanVol(itemMemory.KanzanK, itemMemory.KanzanV, ref Dc);
                                string V1 = SlipMtu.VCode;
                                if (TextExtensions.isNull(MailDh))
                                {
                                    // Without a MailDh the line has a fixed layout: quoted code,
                                    // name, Bunr, VCode and formatted date, followed by the
                                    // unquoted volume.
                                    BL = "\"" + SCode + "\",\"" + itemMemory.Name + "\",\"" + itemMemory.Bunr + "\",\"" + V1 + "\",\"" + appHelper.ShowDateFormat(S1) + "\"," + Dc.ToString();
                                }
                                else
                                {
                                    // NDate is set on the slip row so that BuildCsvValues can read
                                    // the period date, which the query left empty.
                                    SlipMtu.NDate = S1;
                                    BL = BuildCsvValues(MailDh.GrdFieldStr, MailDh.UserSQLList, SlipMtu, itemMemory);
                                }
                                mailBuffer.Mail = clipRange.Mail;
                                mailBuffer.BName = clipRange.BName;
                                mailBuffer.Buff = BL;
                                // Entries are grouped under destination key S2, so one key
                                // collects lines from every period and every row that resolves to
                                // it.
                                lst.Add(S2, mailBuffer);
                                Rtn += 1;

                            } while (SlipMtu.Next());
                        }
                    }
                    else
                    {
                        //----
                        string Ho = sd.Hokan;
                        Decimal Tu = sd.GetPV(I);
                        S2 = "";
                        string HC = "";
                        string VC = "";
                        string Vd = "";
                        // TankaH 2 starts the vendor lookup from the item's vendor and TankaH 3
                        // from NextBumo; otherwise S2 starts empty. _GetVendorVCodeTanka may
                        // replace S2, VC and Ho through their refs.
                        if (itemMemory.TankaH == 2) { S2 = itemMemory.Vendor; }
                        else if (itemMemory.TankaH == 3) { S2 = sd.NextBumo; }
                        if (!sqlHelper._GetVendorVCodeTanka(ref SCode, 0, SBumo, out Decimal TNk, ref S2, out Decimal Kou, HC, ref VC, ref Ho, S1, Vd, Tu, 0, out Decimal BKei, AlneNix.TUseVCodeMode.cNoUseVCode, 0, false, out int AID, true, 1, true))
                        {
                            // In this branch, a failed lookup, a vendor other than dVendor, a
                            // missing mail setting or a period past the mail term all return at
                            // once, so no later period of this row is processed either.
                            return Rtn;
                        }
                        if (AlneNix.TextExtensions.isNotNullBumo(dVendor) && dVendor != S2) { return Rtn; }
                        if (itemMemory.DoMultiple == 5) { S2 = SBumo; }//!!2009/04/16
                        sqlHelper.GetSectRc(S2, ref clipRange, true);
                        if (TextExtensions.isNull(clipRange.Mail) || clipRange.MailTerm == 0) { return Rtn; }
                        y = AlneNix.AppGlobals.TodayPoint + clipRange.MailTerm;
                        if (I > y) { return Rtn; }
                        AlneNix.AppStartup.Transactions.SetKanzanVol(itemMemory.KanzanK, itemMemory.KanzanV, ref Tu);

                        AlneNix.SlipTable beu = new SlipTable();//2015.06.29仮想で項目が参照できるようにしている。
                        // GetNoData plus AddRow gives an empty in-memory slip row. Filling Code,
                        // VCode, NDate and KeyVolume lets BuildCsvValues read the same fields as
                        // in the slip branch.
                        beu.GetNoData();
                        beu.AddRow();
                        beu.Code = SCode;
                        beu.VCode = VC;
                        beu.NDate = S1;
                        beu.KeyVolume = Tu;
                        if (TextExtensions.isNull(MailDh))
                        {
                            BL = "\"" + SCode + "\",\"" + itemMemory.Name + "\",\"" + itemMemory.Bunr + "\",\"" + VC + "\",\"" + appHelper.ShowDateFormat(S1) + "\"," + Tu.ToString();
                        }
                        else
                        {
                            BL = BuildCsvValues(MailDh.GrdFieldStr, MailDh.UserSQLList, beu, itemMemory);
                        }
                        mailBuffer.Mail = clipRange.Mail;
                        mailBuffer.BName = clipRange.BName;
                        mailBuffer.Buff = BL;
                        lst.Add(S2, mailBuffer);
                        Rtn += 1;
                    }
                }
            }
            return Rtn;
        }
        //--------------------------------------------------
        public void MakeNaijiCSVList(ref AlneNix.MultiValueMap dd, DataHouseControl MailDh, string Vendor = "")
        {
            // Fills dd for every qualifying row and reports by message box when nothing was
            // produced; the text depends on whether Vendor was given.
            AlneNix.SeikTable Jm = new AlneNix.SeikTable();
            string w = "";
            if (AlneNix.TextExtensions.isNotNull(Vendor))
            {
                // With a Vendor, rows whose DOFUKUSUU is 0 to 4 are matched on the section's BUMO,
                // and rows with DOFUKUSUU 5 on the row's own BUMO.
                w = " and ((h.DOFUKUSUU in(0,1,2,3,4) and c.BUMO=" + sqlHelper.QuoteValue(Vendor) + ") or (h.DOFUKUSUU=5 and s.BUMO=" + sqlHelper.QuoteValue(Vendor) + "))";
            }
            // Selects only rows with SKUBU 0 whose item has a TankTbl record with a VENDOR that is
            // a section with a positive MAILTERM and a non-null MAIL. distinct drops the
            // duplicates the joins produce.
            if (Jm.GetSQL("select distinct s.*,h.DOFUKUSUU from "
                + AlneNix.AppStartup.SeikTbl + " s,"
                + AlneNix.AppStartup.HeadTbl + " h,"
                + AlneNix.AppStartup.TankTbl + " t,"
                + AlneNix.AppStartup.SectTbl + " c"
                + " where c.MAILTERM>0 and " + sqlHelper.IsNotNull("c.MAIL")
                + " and c.BUMO=t.VENDOR"
                + " and s.CODE=t.CODE"
                + " and s.SKUBU=0 and s.CODE=h.CODE " + w + "")
            )
            {
                AlneNix.AppStartup.MonitorLib.AllMemoryRead();
                AlneNix.AppStartup.Counter.Start(MessageTranslator.TransMsg(36463)/*内示書作成中*/, Jm.RecordCount * 2);
                // TodayPoint must be set here because MakeNaijiList compares each period against
                // TodayPoint plus MailTerm.
                AlneNix.AppGlobals.TodayPoint = appHelper.CaleFind(AlneNix.AppGlobals.Today19S, 0, out bool found);
                int w1 = 0;
                do
                {
                    AlneNix.AppStartup.Counter.Count();
                    // For DoMultiplicity 5 the row's NextBumo becomes the vendor filter, replacing
                    // the Vendor argument for that row.
                    if (Jm.DoMultiplicity == 5)
                    {
                        w1 += MakeNaijiList(Jm, ref dd, MailDh, Jm.NextBumo);
                    }
                    else
                    {
                        w1 += MakeNaijiList(Jm, ref dd, MailDh, Vendor);
                    }
                } while (Jm.Next());
                // w1 totals the entries added across all rows; 0 means rows matched but no line
                // was made.
                if (AlneNix.TextExtensions.isNotNull(Vendor) && w1 == 0)
                {
                    appHelper.MsgS(MessageTranslator.TransMsg(42315) + "\r\n" + MessageTranslator.TransMsg(8745) + Vendor);
                }
                else if (w1 == 0)
                {
                    appHelper.MsgS(MessageTranslator.TransMsg(43041));
                }
            }
            else
            {
                // Reached when the query returns no row at all.
                string w2 = "";
                if (AlneNix.TextExtensions.isNotNull(Vendor))
                {
                    w2 = MessageTranslator.TransMsg(43042)/*協力会社に対応する内示書はありません*/
                        + Environment.NewLine + MessageTranslator.TransMsg(43043)/*メール送信管理で協力会社に対応するメールアドレスを登録してください*/;
                }
                else
                {
                    w2 = MessageTranslator.TransMsg(43044)/*内示書印刷条件に該当するレコードはありません*/
                        +
                        Environment.NewLine + MessageTranslator.TransMsg(43043)/*メール送信管理で協力会社に対応するメールアドレスを登録してください*/;
                }
                appHelper.MsgS(w2);
            }
        }
        //--------------------------------------------------
        public void WriteWriteNaijiCSV1(AlneNix.MailSender ML, string Vendor, string Mail, string BName, List<object> TMailBuffRcList, out string FName, string EncodeTypeStr, string TaishouStr = "")
        {
            // The file is written into MailFolder as Naiji_<Vendor>_<today>.CSV, with the date
            // separator removed from the formatted date. An existing file of that name is
            // overwritten because append is false.
            FName = AlneNix.AppStartup.Network.MailFolder + "\\Naiji_" + Vendor + "_" + appHelper.ShowDateFormat(AlneNix.AppGlobals.Today19S).Replace(AlneNix.AppStartup.Network.DateSeparator, "") + ".CSV";
            //------
            StreamWriter SW = new StreamWriter(FName, false, appHelper.GetEncodingFromName(EncodeTypeStr));
            // The first line comes from ML.TopLine with the mail address and name; the second line
            // is the column header.
            SW.WriteLine(ML.TopLine(MessageTranslator.TransMsg(2239)/*注文書メール文*/, Mail, BName));
            string TaishouStr1 = "";
            // CutStr takes items off TaishouStr through its ref until it is empty, and each item
            // is quoted and joined with commas. An empty TaishouStr gives a blank header line.
            while (TextExtensions.isNotNull(TaishouStr))
            {
                TaishouStr1 = sqlHelper.PlusComma(TaishouStr1) + "\"" + appHelper.CutStr(ref TaishouStr) + "\"";
            }
            SW.WriteLine(TaishouStr1);
            // The foreach casts each element to TMailBuffRc, so the list must hold only that type.
            foreach (TMailBuffRc Rec in TMailBuffRcList)
            {
                SW.WriteLine(Rec.Buff);
            }
            SW.Close();
        }
        //--------------------------------------------------
        public void WriteNaijiCSV(AlneNix.MailSender ML, string EncodeTypeStr, string Vendor = "")
        {
            // Passes a null MailDh, so every line uses the fixed layout, and passes an empty
            // header string.
            string FName;
            AlneNix.AppGlobals.TodayPoint = appHelper.CaleFind(AlneNix.AppGlobals.Today19S, 0, out bool found);
            AlneNix.MultiValueMap dd1 = new MultiValueMap();
            MakeNaijiCSVList(ref dd1, null, Vendor);
            foreach (KeyValuePair<string, List<Object>> a in dd1.Entries)
            {
                // The mail address and name for each file are taken from the first entry under
                // that key.
                WriteWriteNaijiCSV1(ML, a.Key, ((TMailBuffRc)a.Value[0]).Mail, ((TMailBuffRc)a.Value[0]).BName, a.Value, out FName, EncodeTypeStr, "");
            }
        }

        /// <summary>
        /// Spreads Dh.Database.UnitPrice (w) and OriginalUnitPrice (w0) over HAct rows with the
        /// same order, branch, code and HOKAN. These rows have a null IDATE, an IPORDER, and an AID
        /// that differs from the account id or is null. Each row takes as much as its remaining
        /// room allows until both amounts are used up. The unspent UnitPrice is written back to Dh,
        /// OriginalUnitPrice is cleared and the form is marked for redisplay.
        /// </summary>
        public void HActJituZeroSet(DataHouseControl Dh)
        {
            AlneNix.ActTable Ft = new ActTable();
            AlneNix.DataRowEditor Gm = new DataRowEditor();
            List<int> HidLt = new List<int>();

            Decimal w = Dh.Database.UnitPrice;
            Decimal Kome;
            Decimal w0 = Dh.Database.OriginalUnitPrice;
            Decimal Down = 0;
            Decimal Cod;

            //中間仕掛り
            if (Ft.GetSQL("select AID,HID,PORDER,PEDA,CODE,HOKAN,JITU,JITU0,IPORDER,IEDA,IBUN,FROMPS from " + AlneNix.AppStartup.HActTbl + " "
                + " where " + sqlHelper.NotEqOrNull("AID", Dh.Database.AccountId.ToString()) + " and " + sqlHelper.IsNull("IDATE") + " and PORDER=" + sqlHelper.QuoteValue(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and HOKAN=" + sqlHelper.QuoteValue(Dh.Database.Hokan) + " "
                + "and " + sqlHelper.IsNotNull("IPORDER") + " order by case when HID=" + Dh.Database.HID + " then '11' else '55' end,HID"))
            {
                // The query sorts rows with Dh's HID first, since '11' sorts before '55', then the
                // rest by HID, and this loop follows that order.
                do
                {
                    if (!HidLt.Contains(Ft.HID))//同じ引き用番号を複数処理しない。＊１
                    {
                        HidLt.Add(Ft.HID);
                        //Amt
                        if (w > 0)
                        {
                            // Kome is the room left on the HikiTbl record for this HID. It is KVOL
                            // minus TJITU, minus the JITU on open HAct rows for this code and Dh's
                            // HID, minus what this row already holds. The two subqueries together
                            // cover rows with and without the iPOrder/iEda pair. Example: KVOL 20,
                            // TJITU 5, recorded 8 and held 2 give a Kome of 5.
                            Kome = sqlHelper.GetDcm("select (k.KVOL-k.TJITU)"
                            + "-(select " + sqlHelper.SQL.Case("", new AlneNix.WhenThenPair("sum(h.JITU) is null ", "0"), "sum(h.JITU)") + " from " + AlneNix.AppStartup.HActTbl + " h where (" + sqlHelper.NotEqOrNull("h.PORDER", sqlHelper.QuoteValue(Dh.Database.iPOrder)) + " or " + sqlHelper.NotEqOrNull("h.PEDA", Dh.Database.iEda.ToString()) + ") and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE") + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString())
                            + ")"
                            + "-(select " + sqlHelper.SQL.Case("", new AlneNix.WhenThenPair("sum(h.JITU) is null ", "0"), "sum(h.JITU)") + " from " + AlneNix.AppStartup.HActTbl + " h where h.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and h.PEDA=" + Dh.Database.iEda + " and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE") + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString())
                            + ") from " + AlneNix.AppStartup.HikiTbl + " k where k.HID=" + Ft.HID) - Ft.UnitPrice;
                            if (Kome <= 0)
                            {
                                // A continue in this do-while still advances with Ft.Next(), so a
                                // full row also skips the OriginalUnitPrice step and the break
                                // test.
                                continue;
                            }
                            // Adds the smaller of Kome and w. With w 10 and Kome 4 the row gains 4
                            // and w drops to 6; with Kome 12 the row gains 10 and w becomes 0.
                            if (Kome >= w)
                            {
                                Ft.UnitPrice += w;
                                w = 0;
                            }
                            else
                            {
                                Ft.UnitPrice += Kome;
                                w -= Kome;
                            }
                        }
                        if (w0 > 0)
                        {
                            if (Ft.OriginalUnitPrice <= 0)
                            {
                                continue;
                            }
                            Down = 0;
                            // When fromPS is "S" the source row is read from SActTbl with KBAN 0
                            // and a constant HID of 0; otherwise it is read from PActTbl for the
                            // same HID. Both queries return JITU0 minus TUVOL, KARIUVOL and HAIKI
                            // in the JITU0 column. If no source row is found, this HAct row is
                            // skipped.
                            if (Ft.fromPS == "S")
                            {
                                if (!Gm.GetSQL("select PORDER,PEDA,BUN,CODE,JITU0-(TUVOL+KARIUVOL+HAIKI) as JITU0,KARIUVOL,0 as HID from " + AlneNix.AppStartup.SActTbl + " where PORDER=" + sqlHelper.QuoteValue(Ft.iPOrder) + " and PEDA=" + Ft.iEda + " and KBAN=0 and BUN=" + Ft.iBun + " and CODE=" + sqlHelper.QuoteValue(Ft.Code) + " and HOKAN=" + sqlHelper.QuoteValue(Ft.Hokan))) continue;
                            }
                            else
                            {
                                if (!Gm.GetSQL("select PORDER,PEDA,BUN,CODE,JITU0-(TUVOL+KARIUVOL+HAIKI) as JITU0,KARIUVOL,HID from " + AlneNix.AppStartup.PActTbl + " where HID=" + Ft.HID + " and PORDER=" + sqlHelper.QuoteValue(Ft.iPOrder) + " and PEDA=" + Ft.iEda + " and BUN=" + Ft.iBun + " and CODE=" + sqlHelper.QuoteValue(Ft.Code) + " and HOKAN=" + sqlHelper.QuoteValue(Ft.Hokan))) continue;
                            }
                            if (Gm.OriginalUnitPrice <= 0 && Ft.HID == Gm.HID)
                            {//＊１引き抜いた受払いの次をそのまま使用する場合
                                // Cod sums the JITU0 already placed on open HAct rows that draw
                                // from the same source for Dh's HID. Only the amount by which
                                // KariUVol exceeds Cod can still be added, and no source row is
                                // updated on this path.
                                Cod = sqlHelper.GetDcm("select " + sqlHelper.SQL.Case("", new AlneNix.WhenThenPair("sum(JITU0) is null ", "0"), "sum(JITU0)") + " from " + AlneNix.AppStartup.HActTbl + " where PORDER=" + sqlHelper.QuoteValue(Ft.POrder) + " and PEDA=" + Ft.ProcessBranch + " and CODE=" + sqlHelper.QuoteValue(Ft.Code) + " and IPORDER=" + sqlHelper.QuoteValue(Ft.iPOrder) + " and IEDA=" + Ft.iEda + " and IBUN=" + Ft.iBun + " and HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("IDATE"));
                                if (Gm.KariUVol - Cod >= w0)
                                {
                                    Ft.OriginalUnitPrice += w0;
                                    w0 = 0;
                                }
                                else if (Gm.KariUVol - Cod > 0)
                                {
                                    Ft.OriginalUnitPrice += Gm.KariUVol - Cod;
                                    w0 -= Gm.KariUVol - Cod;
                                }
                            }
                            else if (Gm.OriginalUnitPrice > 0)
                            {
                                // Takes the smaller of the source remainder and w0 and records it
                                // in Down. With w0 5 and a remainder of 3, the row gains 3, Down
                                // is 3 and w0 becomes 2.
                                if (Gm.OriginalUnitPrice >= w0)
                                {
                                    Ft.OriginalUnitPrice += w0;
                                    Down = w0;
                                    w0 = 0;
                                }
                                else
                                {
                                    Ft.OriginalUnitPrice += Gm.OriginalUnitPrice;
                                    Down = Gm.OriginalUnitPrice;
                                    w0 -= Gm.OriginalUnitPrice;
                                }

                                // Down is added to the source row's KARIUVOL, which lowers the
                                // remainder that later queries compute for that source.
                                if (Down > 0)
                                {
                                    if (Ft.fromPS == "S")
                                    {
                                        sqlHelper.ExeSQL("update " + AlneNix.AppStartup.SActTbl + " set KARIUVOL=KARIUVOL+" + sqlHelper.ParenthesizeNumber(Down) + sqlHelper.SetInputDate(false) + " where " + sqlHelper.MakePOrderEKBStr(Gm.POrder, Gm.ProcessBranch, 0, Gm.Portion));
                                    }
                                    else
                                    {
                                        sqlHelper.ExeSQL("update " + AlneNix.AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + sqlHelper.ParenthesizeNumber(Down) + sqlHelper.SetInputDate(false) + " where " + sqlHelper.MakePOrderECodeBStr(Gm.POrder, Gm.ProcessBranch, Gm.Code, Gm.Portion));//ＨＩＤ指定ではない'6に送る。
                                    }
                                }
                            }
                        }
                    }
                    // Stops once both amounts are fully spread, leaving the remaining rows
                    // untouched.
                    if (w <= 0 && w0 <= 0)
                        break;
                } while (Ft.Next());
                // Post writes back the UnitPrice and OriginalUnitPrice changes made on the rows.
                Ft.Post(true, false, true);


                // Whatever could not be spread stays in UnitPrice, while OriginalUnitPrice is
                // cleared whether or not all of it was placed.
                Dh.Database.UnitPrice = w;
                Dh.Database.OriginalUnitPrice = 0;
                ((InputForm)Dh.OwnerFrm).DoRedisplay = true;

            }
            else
            {
                // With no matching rows nothing is spread, and UnitPrice keeps its value.
                Dh.Database.OriginalUnitPrice = 0;
            }
        }
    }
}

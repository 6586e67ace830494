/*
 * Validates a proposed change to one slip record before it is saved: it compares the original
 * record with the edited one, works out whether the change is a new entry, a modification or a
 * deletion, and pools error messages through AppStartup.Err for every rule the change breaks.
 * Along the way it fills defaults into the edited record from the item and vendor masters, and
 * mirrors some changed values into the passed-in row editor. It also rewrites sibling slip rows
 * and calls SetHikiHokanFromSlip, ahead of the final Err.Return. Checks run in sequence, and the
 * method itself does not return early after pooling a message.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using AlneNix;

namespace AlneNix
{
    //-------------------------------
    //伝票新規変更削除の事前チェック
    public partial class SlipProcessor
    {
        /// <summary>
        /// Returns false only when SlipData is null and every compared field is unchanged;
        /// otherwise it runs all checks, calls Err.Return and returns true. NewRc and ItemRc are
        /// passed by ref because both are changed here. ItemRc also acts as a cache that callers
        /// can reuse across calls. The parameter Db is the caller's row editor and differs from the
        /// field this.Db, which is used for queries.
        /// </summary>
        public bool MaeCheckForMentSlip(DataRowEditor Db, SlipTable SlipData, TSlipRc OrgRc, ref TSlipRc NewRc, ref TItemMemoryRc ItemRc, bool FromSCMHost = false, bool FromProjForProccesCount = false)
        {
            // A null SlipData combined with no difference in any listed field means nothing needs
            // checking. Fields outside this list, such as SysNote or LinkSlip, do not count toward
            // this test.
            if (TextExtensions.isNull(SlipData) && OrgRc.Code == NewRc.Code && OrgRc.Bumo == NewRc.Bumo && OrgRc.Vendor == NewRc.Vendor && OrgRc.WCode == NewRc.WCode && OrgRc.NextBumo == NewRc.NextBumo && OrgRc.TJitu == NewRc.TJitu && OrgRc.PDate == NewRc.PDate && OrgRc.NDate == NewRc.NDate && OrgRc.JCode == NewRc.JCode && OrgRc.KVol == NewRc.KVol && OrgRc.Hand == NewRc.Hand && OrgRc.PEda == NewRc.PEda && OrgRc.Hokan == NewRc.Hokan && OrgRc.Price == NewRc.Price && OrgRc.STime == NewRc.STime && OrgRc.DTime == NewRc.DTime)
            {
                return false;
            }

            // Mode rule: an empty original POrder means New; otherwise a new KVol of exactly 0
            // means Del; anything else means Modi. For example, an existing slip edited from 10 to
            // 0 becomes Del.
            TDMode mode = TDMode.Modi;
            if (TextExtensions.isNull(OrgRc.POrder))
            {
                mode = TDMode.New;
            }
            else if (NewRc.KVol == 0.0m)
            {
                mode = TDMode.Del;
            }

            TSectRc vendorRc = default(TSectRc);
            TSectRc vendorRcIncCritic = default(TSectRc);
            DataRowEditor rowEditor = new DataRowEditor();

            int orgNo = 0;
            int newNo = 0;

            bool ok;
            bool flg_ApproveChng = false;

            string codePOrderEKMsg;

            // The context text attached to every pooled message is built from the new record for a
            // new slip and from the original record for an existing one, so messages name the slip
            // as it was stored.
            if (TextExtensions.isNull(OrgRc.POrder))
            {
                codePOrderEKMsg = this.Db.MakeCodePOrderEKMsg(NewRc.Code, NewRc.POrder, NewRc.PEda, NewRc.KBan) + MessageTranslator.TransMsg(20) + NewRc.KVol.ToString() + MessageTranslator.TransMsg(31514) + NewRc.NDate;
            }
            else
            {
                codePOrderEKMsg = this.Db.MakeCodePOrderEKMsg(OrgRc.Code, OrgRc.POrder, OrgRc.PEda, OrgRc.KBan) + MessageTranslator.TransMsg(31515) + OrgRc.KVol.ToString() + MessageTranslator.TransMsg(31516) + OrgRc.NDate;
            }

            // For existing slips with a nonzero LinkSlip, quantity, delivery date and the link
            // itself may not change when either side has KBan 0.
            if (mode != TDMode.New && NewRc.LinkSlip != 0)
            {
                if (NewRc.KBan == 0 || OrgRc.KBan == 0)
                {
                    if (OrgRc.KVol != NewRc.KVol || OrgRc.NDate != NewRc.NDate || OrgRc.LinkSlip != NewRc.LinkSlip)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(33082), "", codePOrderEKMsg);
                    }
                }
            }
            if (TextExtensions.isNull(NewRc.Code))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(8806), "", codePOrderEKMsg);
            }
            if (TextExtensions.isNullBumo(NewRc.Bumo))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(11694), "", codePOrderEKMsg);
            }
            if (NewRc.KVol < 0.0m)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(31517), "", codePOrderEKMsg);
            }
            if (TextExtensions.isNull(NewRc.NDate))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(11696), "", codePOrderEKMsg);
            }
            if (mode != TDMode.New && OrgRc.InputDate != NewRc.InputDate)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(17739), MessageTranslator.TransMsg(17740), codePOrderEKMsg);
            }
            if (mode != TDMode.New && (OrgRc.POrder != NewRc.POrder || OrgRc.PEda != NewRc.PEda))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33083), MessageTranslator.TransMsg(12398), codePOrderEKMsg);
            }

            // Only the first 8 characters of the original YDate are compared. The check is skipped
            // entirely when the caller passes FromProjForProccesCount.
            if (!FromProjForProccesCount && TextExtensions.Substr(OrgRc.YDate, 0, 8) == "99999999")
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(25339), MessageTranslator.TransMsg(25337), codePOrderEKMsg);
            }

            // A record with a nonzero KBan needs a slip row for the same POrder and PEda with KBan
            // 0; a count of 0 pools an error.
            if (NewRc.KBan != 0 && this.Db.GetInt(" select Count(*) from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEKStr(NewRc.POrder, NewRc.PEda, 0, "")) == 0)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(36597), "", codePOrderEKMsg);
            }

            if (NewRc.PSumi == "D" && NewRc.KVol > NewRc.WVol)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(38955), "", codePOrderEKMsg);
            }

            // UsePrevDay is set before the CaleFind lookups below and is not reset afterwards, so
            // it stays set after the method returns.
            config.UsePrevDay = true;
            if (mode != TDMode.New && TextExtensions.isNotNull(OrgRc.NDate))
            {
                // A failed lookup leaves orgNo at 0. The later stock-comparison check treats 0 as
                // "skip".
                orgNo = Calendar.CaleFind(OrgRc.NDate, -1, out ok);
                if (!ok)
                {
                    orgNo = 0;
                }
            }

            // The original and the new delivery dates are looked up separately. The holiday check
            // runs only when the new date is found in the calendar; otherwise only the Maxb case
            // below applies.
            newNo = Calendar.CaleFind(NewRc.NDate, -1, out ok);
            if (ok)
            {
                int calCalNo = this.Db.GetCaleNo(NewRc.Bumo);
                // The check fires only when the delivery date actually changed and the day has
                // zero calendar days for the department's calendar. PDate is then restored from
                // the original record, both in NewRc and in the caller's row editor.
                if (NewRc.NDate != OrgRc.NDate && Calendar.GetCDays(calCalNo, newNo) == 0.0m && config.CancelNDateHoliday)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(24904), MessageTranslator.TransMsg(43563), codePOrderEKMsg + MessageTranslator.TransMsg(31520) + NewRc.NDate);
                    if (TextExtensions.isNull(OrgRc.POrder))
                    {
                        NewRc.PDate = "";
                    }
                    NewRc.PDate = OrgRc.PDate;
                    if (Db != null)
                    {
                        Db.PDate = OrgRc.PDate;
                    }
                }
            }
            else if (newNo == AppGlobals.Maxb && !config.CanChngNDateBeyondSeik)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(22879), "", codePOrderEKMsg);
            }

            SeikTable seikTable = new SeikTable();
            // The department link must exist in the SeikTbl table with SKUBU=0. This uses
            // NewRc.DoFukusuu as passed in, because the item master value is copied over it later,
            // at the item lookup.
            if (TextExtensions.In(NewRc.DoFukusuu, AppGlobals.NextBumoSet) && !seikTable.GetSQL("select HOKAN from " + AppStartup.SeikTbl + " where CODE=" + this.Db.MojiIns(NewRc.Code) + " and BUMO=" + this.Db.MojiIns(NewRc.Bumo) + " and NEXTBUMO=" + this.Db.MojiIns(NewRc.NextBumo) + " and HOKAN = " + this.Db.MojiIns(NewRc.Hokan) + " and SKUBU=0"))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(31507), MessageTranslator.TransMsg(42509) + "\r\n", codePOrderEKMsg);
            }

            this.Db.ChkSeibanFinished(NewRc.Seiban, NewRc.BEda);
            // Changing JCode on an existing slip is refused when the original already has TJitu or
            // TJituM above 0. It is also refused when any KBAN>0 row in SActTbl has a positive
            // summed JITU.
            if (mode != TDMode.New && NewRc.JCode != OrgRc.JCode)
            {
                if (0.0m < OrgRc.TJitu || 0.0m < OrgRc.TJituM)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(41328), MessageTranslator.TransMsg(31522), codePOrderEKMsg + MessageTranslator.TransMsg(31523) + NewRc.JCode);
                }
                decimal sumJitu = this.Db.GetDcm("select  sum(JITU) from " + AppStartup.SActTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0");
                if (0.0m < sumJitu)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31521), MessageTranslator.TransMsg(31522), codePOrderEKMsg + MessageTranslator.TransMsg(31523) + NewRc.JCode);
                }
            }
            // The calendar lookup here uses PDate, not NDate.
            if (TextExtensions.isNotNull(NewRc.JCode))
            {
                int calJituNo = Calendar.CaleFind(NewRc.PDate, -1, out ok);
                if (!ok && calJituNo == AppGlobals.Maxb && !config.CanChngNDateBeyondSeik)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(25231), MessageTranslator.TransMsg(31524), codePOrderEKMsg);
                }
            }

            // new int[1] is the array {0}, so this block runs only when the option is on and
            // LinkSlip is nonzero. In that case, key fields of a KBan 0 slip may not change.
            if (AppStartup.Opt.Jyuchuu && TextExtensions.NotIn(NewRc.LinkSlip, new int[1]))
            {
                if (NewRc.KBan == 0 && (OrgRc.POrder != NewRc.POrder || OrgRc.PEda != NewRc.PEda || OrgRc.Bumo != NewRc.Bumo || OrgRc.KVol != NewRc.KVol || (TextExtensions.In(OrgRc.DoFukusuu, AppGlobals.MultiHikiSet) && OrgRc.Hokan != NewRc.Hokan)))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(34600), MessageTranslator.TransMsg(31526), codePOrderEKMsg);
                }
            }
            // A quantity change is refused when the history option is on, the new record has
            // DoRirekiOya 2, and HikiTbl holds child rows (DORIREKIKO=1) with IPORDER set.
            if (TextExtensions.isNotNull(OrgRc.Code) && 0.0m != OrgRc.KVol && OrgRc.KVol != NewRc.KVol && AppStartup.Opt.Rireki && NewRc.DoRirekiOya == 2 && 0 < this.Db.GetInt("Select Count (*) from " + AppStartup.HikiTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and DORIREKIKO=1 " + " and " + this.Db.IsNotNull("IPORDER", false)))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(43113), "", codePOrderEKMsg);
            }

            // Changing Hokan on an existing slip with a JCode and KoutHiki 1 is handled against
            // the row with the smallest KBan. If that row already has TJITU, the change is refused
            // for KBan 0 or that KBan. Otherwise Hokan is copied to sibling rows.
            if (TextExtensions.isNotNull(OrgRc.Code) && NewRc.Hokan != OrgRc.Hokan && TextExtensions.isNotNull(NewRc.JCode) && NewRc.KoutHiki == 1)
            {
                if (!AppGlobals.TextReadWrite || (AppGlobals.TextReadWrite && TextExtensions.In(config.MakeKout, new int[2]
                {
                    1,
                    3
                })))
                {
                    // The minimum KBan is fetched first; its TJITU is read before the minKBan > 0
                    // test, so the query also runs when there is no such row.
                    int minKBan = this.Db.GetMinKBan(NewRc.POrder, NewRc.PEda, "", true);
                    decimal minKBanTjitu = this.Db.GetDcm("select TJITU from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEKStr(NewRc.POrder, NewRc.PEda, minKBan, ""));
                    if (minKBan > 0)
                    {
                        if (minKBanTjitu > 0.0m && (NewRc.KBan == 0 || NewRc.KBan == minKBan))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(43783));
                        }
                        else if (minKBanTjitu == 0.0m)
                        {
                            if (NewRc.KBan == 0)
                            {
                                SlipTable slipTable = new SlipTable();
                                // For a KBan 0 slip, every row of the same order with KBAN>0 gets
                                // the new Hokan. Post is called once, after the loop has set each
                                // row.
                                if (slipTable.GetSQL("select PORDER,PEDA,KBAN,HOKAN,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0"))
                                {
                                    do
                                    {
                                        slipTable.Hokan = NewRc.Hokan;
                                    }
                                    while (slipTable.Next());
                                    slipTable.Post(true, false, true);
                                }
                            }
                            else if (NewRc.KBan == minKBan)
                            {
                                SlipTable slipTable = new SlipTable();
                                // For the minimum-KBan row itself, every other row of the order
                                // (KBAN different or null) is updated instead.
                                if (slipTable.GetSQL("select PORDER,PEDA,KBAN,HOKAN,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and " + this.Db.NotEqOrNull("KBAN", NewRc.KBan.ToString())))
                                {
                                    do
                                    {
                                        slipTable.Hokan = NewRc.Hokan;
                                    }
                                    while (slipTable.Next());
                                    slipTable.Post(true, false, true);
                                }
                            }
                        }
                    }
                }
            }
            // A DoFukusuu value in NextBumoSet needs a real NextBumo. Both empty and the
            // NotNextBumo marker are rejected.
            if (TextExtensions.In(NewRc.DoFukusuu, AppGlobals.NextBumoSet) && (TextExtensions.isNull(NewRc.NextBumo) || NewRc.NextBumo == AppGlobals.NotNextBumo))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13345) + AppGlobals.NextBumoMsg + MessageTranslator.TransMsg(13450), "", codePOrderEKMsg);
            }
            // The reverse rule applies to KBan 0 slips: a DoFukusuu value in NotNextBumoSet allows
            // only an empty NextBumo or the NotNextBumo marker.
            if (NewRc.KBan == 0 && TextExtensions.In(NewRc.DoFukusuu, AppGlobals.NotNextBumoSet) && NewRc.NextBumo != AppGlobals.NotNextBumo && TextExtensions.isNotNull(NewRc.NextBumo))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13451) + AppGlobals.NotNextBumoMsg + MessageTranslator.TransMsg(31527), "", codePOrderEKMsg);
            }

            // Rows are read in descending TJITU order, and each row whose ActualQuantity exceeds
            // the new KVol pools its own message with its BatchNumber. For example, with KVol 5
            // and rows at 8 and 3, only the first is reported.
            if (NewRc.KVol >= 0.0m && NewRc.KVol != OrgRc.KVol && TextExtensions.isNotNull(NewRc.JCode) && rowEditor.GetSQL("select KBAN,TJITU from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEKStr(NewRc.POrder, NewRc.PEda, NewRc.KBan, "") + " order by TJITU desc"))
            {
                do
                {
                    if (rowEditor.ActualQuantity > NewRc.KVol)
                    {
                        ErrorHandler err = AppStartup.Err;
                        string message = MessageTranslator.TransMsg(7356);
                        string text = MessageTranslator.TransMsg(7357) + "\r\n" + MessageTranslator.TransMsg(31528);
                        int kBan = rowEditor.BatchNumber;
                        err.Pool(message, text + kBan.ToString() + " " + MessageTranslator.TransMsg(49) + Calendar.ConvS(rowEditor.ActualQuantity));
                    }
                }
                while (rowEditor.Next());
            }

            if (TextExtensions.isNotNull(NewRc.Code))
            {
                // The item master is reloaded only when the cached ItemRc is for another code or
                // department. When it is not reloaded, none of the defaults below are applied.
                if (ItemRc.Code != NewRc.Code || ItemRc.Bumo != NewRc.Bumo)
                {
                    this.Db.GetItemRc(NewRc.Code, NewRc.Bumo, ref ItemRc, "", true);
                    if (TextExtensions.isNull(NewRc.NextBumo))
                    {
                        if (TextExtensions.isNotNull(ItemRc.NextBumo))
                        {
                            NewRc.NextBumo = ItemRc.NextBumo;
                        }
                        else
                        {
                            // When neither the record nor the item supplies a NextBumo, the
                            // NotNextBumo marker is stored, so NextBumo is not left empty.
                            NewRc.NextBumo = AppGlobals.NotNextBumo;
                        }
                    }
                    if (mode == TDMode.New && TextExtensions.isNull(NewRc.JCode))
                    {
                        NewRc.JCode = ItemRc.JCode;
                    }
                    // DoFukusuu is always replaced by the item's DoMultiple here. Checks after
                    // this point see the item value, while earlier checks saw the caller's value.
                    NewRc.DoFukusuu = ItemRc.DoMultiple;
                    // A vendor default is filled only for a KBan 0 slip whose department changed
                    // while the vendor stayed the same and is empty. Items with DoMultiple 5 or
                    // TankaH 3 take the item's NextBumo as vendor; all others take the item's
                    // Vendor.
                    if (TextExtensions.isNullBumo(NewRc.Vendor) && OrgRc.KBan == 0 && OrgRc.Bumo != NewRc.Bumo && OrgRc.Vendor == NewRc.Vendor)
                    {
                        if (ItemRc.DoMultiple == 5 || ItemRc.TankaH == 3)
                        {
                            NewRc.Vendor = ItemRc.NextBumo;
                        }
                        else
                        {
                            NewRc.Vendor = ItemRc.Vendor;
                        }
                    }
                }
            }

            // Comparing after the default above means a vendor filled in by the item lookup is
            // also treated as a vendor change.
            if (NewRc.Vendor != OrgRc.Vendor)
            {
                if (0.0m < OrgRc.TJitu || 0.0m < OrgRc.TJituM)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(35256));
                }
                if (vendorRc.Bumo != NewRc.Vendor)
                {
                    this.Db.GetSectRc(NewRc.Vendor, ref vendorRc, true, true);
                    // The vendor's rate replaces NewRc.Rate when the rate still holds the
                    // configured default, or whenever TextReadWrite is off.
                    if (NewRc.Rate == config.AActFloatDefVal || !AppGlobals.TextReadWrite)
                    {
                        NewRc.Rate = vendorRc.Rate;
                    }
                }
                // Exactly one of the two SetHikiHokanFromSlip calls can apply. With
                // SetPickSakiVendor on, it follows a vendor change; with it off, it follows a
                // department change.
                if (config.SetPickSakiVendor)
                {
                    SetHikiHokanFromSlip(OrgRc, NewRc.Vendor);
                }
            }

            if (!config.SetPickSakiVendor && NewRc.Bumo != OrgRc.Bumo)
            {
                SetHikiHokanFromSlip(OrgRc, NewRc.Bumo);
            }

            // Ema values 3 and 13 need a DDate on the original record, unless the call comes from
            // the SCM host path.
            if (!FromSCMHost && TextExtensions.In(OrgRc.Ema, new int[2] { 3, 13 }) && TextExtensions.isNull(OrgRc.DDate))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(36531), "", codePOrderEKMsg);
            }
            if (OrgRc.Ema < 0 && OrgRc.KVol == 0.0m)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(36598) + "\r\n" + MessageTranslator.TransMsg(36599) + "\r\n\r\n", "", codePOrderEKMsg);
            }

            // The vendor record is loaded again into a separate variable only when an approval
            // setting is on. Its Gku feeds AutoApprove below.
            if (config.DSyounin || config.DSyouninSikyu || config.DSyouninSyanai)
            {
                this.Db.GetSectRc(NewRc.Vendor, ref vendorRcIncCritic, true, true);
            }
            if (mode == TDMode.New)
            {
                // For new slips, KoutHiki always comes from ItemRc, which may be the caller's
                // cached record when no item lookup ran.
                NewRc.KoutHiki = ItemRc.KoutHiki;
                if (TextExtensions.In(NewRc.DoFukusuu, AppGlobals.NotNextBumoSet) && TextExtensions.isNull(NewRc.NextBumo))
                {
                    NewRc.NextBumo = AppGlobals.NotNextBumo;
                }
                if (NewRc.KVol == 0.0m)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(11695), "", codePOrderEKMsg);
                }
                // Negative quantities are allowed on new slips only when Ema is below 0.
                if (0.0m <= NewRc.Ema && NewRc.KVol < 0.0m)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31533), MessageTranslator.TransMsg(46398));
                }
                if (NewRc.TJitu != 0.0m || TextExtensions.isNotNull(NewRc.IDate))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31535), "", codePOrderEKMsg);
                }
                // A new slip must not already have rows in DenpTbl for the same order and KBan; an
                // empty POrder skips this test.
                if (0 < this.Db.GetInt("select count(*) from " + AppStartup.DenpTbl + " where " + this.Db.MakePOrderEKStr(NewRc.POrder, NewRc.PEda, NewRc.KBan, "")) && TextExtensions.isNotNull(NewRc.POrder))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31536));
                }
            }
            else
            {
                if (config.DSyounin || config.DSyouninSikyu || config.DSyouninSyanai)
                {
                    // Approval is re-evaluated only when vendor, quantity, price, code or delivery
                    // date changed. When AutoApprove returns true, its key, approver and date are
                    // copied to the caller's row editor.
                    if ((OrgRc.Vendor != NewRc.Vendor || OrgRc.KVol != NewRc.KVol || OrgRc.Price != NewRc.Price
                        || OrgRc.Code != NewRc.Code || OrgRc.NDate != NewRc.NDate)
                        && AutoApprove(vendorRcIncCritic.Gku, ItemRc.DoMultiple, OrgRc, ref NewRc, ref flg_ApproveChng, true) && TextExtensions.isNotNull(Db))
                        {
                            Db.ApproveKey = NewRc.ApproveKey;
                            Db.Approver = NewRc.Approver;
                            Db.ApproveDate = NewRc.ApproveDate;
                        }
                }

                // Each tag is appended to SysNote at most once, because of the Contains test, and
                // the result is cut to 1000 characters. Repeated pre-checks of the same edit
                // therefore do not stack duplicate tags.
                if (OrgRc.Price != NewRc.Price && OrgRc.Vendor == NewRc.Vendor)
                {
                    string requeststr = MessageTranslator.TransMsg(31538);
                    if (!NewRc.SysNote.Contains(requeststr))
                    {
                        NewRc.SysNote = Calendar.CutStr(NewRc.SysNote + requeststr, 1000);
                        if (Db != null)
                        {
                            Db.SysNote = NewRc.SysNote;
                        }
                    }
                }
                if (OrgRc.STime != NewRc.STime || OrgRc.DTime != NewRc.DTime)
                {
                    string requeststr = MessageTranslator.TransMsg(31539);
                    if (!NewRc.SysNote.Contains(requeststr))
                    {
                        NewRc.SysNote = Calendar.CutStr(NewRc.SysNote + requeststr, 1000);
                        if (Db != null)
                        {
                            Db.SysNote = NewRc.SysNote;
                        }
                    }
                }
                if (OrgRc.KVol != NewRc.KVol)
                {
                    string requeststr = MessageTranslator.TransMsg(35706);
                    if (!NewRc.SysNote.Contains(requeststr))
                    {
                        NewRc.SysNote = Calendar.CutStr(NewRc.SysNote + requeststr, 1000);
                        if (Db != null)
                        {
                            Db.SysNote = NewRc.SysNote;
                        }
                    }
                }

                // The item code may not be swapped between two non-empty values on an existing
                // slip.
                if (TextExtensions.isNotNull(NewRc.Code) && TextExtensions.isNotNull(OrgRc.Code) && OrgRc.Code != NewRc.Code)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(15591), "", codePOrderEKMsg);
                }
                if (0 < NewRc.KBan)
                {
                    string msg = "";
                    // ChekLastKBanJitu fills msg by reference, and that text is pooled as-is when
                    // the check fails.
                    if (!ChekLastKBanJitu(NewRc.KBan, NewRc.POrder, NewRc.PEda, ref msg, ""))
                    {
                        AppStartup.Err.Pool(msg);
                    }
                }
                if (0 < NewRc.KBan && NewRc.JCode != OrgRc.JCode)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31541), MessageTranslator.TransMsg(31542), codePOrderEKMsg);
                }

                // The check runs only when the original delivery date falls between today's
                // calendar index and Maxb, for non-manual slips whose DoSeiban is in the set. The
                // PV column for that day is compared between SKUBU 0 and 1. For example, 10
                // against 9.5 with Gosa 0.1 pools an error.
                if (0 != orgNo && Calendar.CaleFind(AppGlobals.Today19S, -1, out ok) <= orgNo && orgNo <= AppGlobals.Maxb && NewRc.Hand == 0 && TextExtensions.In(NewRc.DoSeiban, AppGlobals.f0_SeibanSet))
                {
                    //整版で数量が違うとき
                    decimal jitu = this.Db.GetDcm("Select PV" + orgNo.ToString() + " from " + AppStartup.SeikTbl + " where CODE=" + this.Db.MojiIns(OrgRc.Code) + " and BUMO=" + this.Db.MojiIns(OrgRc.Bumo) + " and NEXTBUMO=" + this.Db.MojiIns(OrgRc.NextBumo) + " and SKUBU=0");
                    decimal tanaP = this.Db.GetDcm("Select PV" + orgNo.ToString() + " from " + AppStartup.SeikTbl + " where CODE=" + this.Db.MojiIns(OrgRc.Code) + " and BUMO=" + this.Db.MojiIns(OrgRc.Bumo) + " and NEXTBUMO=" + this.Db.MojiIns(OrgRc.NextBumo) + " and SKUBU=1");
                    if (System.Math.Abs(jitu - tanaP) > config.Gosa)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(14351), MessageTranslator.TransMsg(14352) + "\r\n" + MessageTranslator.TransMsg(31545), codePOrderEKMsg);
                    }
                }
                // The allocated TJITU total must not exceed the allocated KVOL total scaled by
                // new/old quantity, rounded to PeriodVol decimals. For example, 33.335 scaled from
                // 100 to 80 gives 26.668, which becomes 26.66 under Floor (V45 -1) and 26.67 under
                // Round or Ceiling.
                if (NewRc.KVol >= 0.0m && OrgRc.KVol > 0.0m && NewRc.KVol != OrgRc.KVol)
                {
                    //引当と納入
                    string kVol = "sum(KVOL)*" + this.Db.KakkoF(NewRc.KVol) + "/" + this.Db.KakkoF(OrgRc.KVol);
                    string cmpsum = "";
                    string power = "Power(10," + Calendar.ConvS(config.PeriodVol) + ")";
                    // Only V45 values -1, 0 and 1 set cmpsum. Ceiling is spelled per database type
                    // because the MDB engine and the others use different function names.
                    switch (config.V45)
                    {
                        case -1:
                            cmpsum = "Floor(" + kVol + " * " + power + ")/" + power;
                            break;
                        case 0:
                            cmpsum = "Round(" + kVol + "," + Calendar.ConvS(config.PeriodVol) + ")";
                            break;
                        case 1:
                            if (this.Db.DBType == TDBType.MDBType)
                            {
                                cmpsum = "Ceiling(" + kVol + " * " + power + ")/" + power;
                            }
                            else
                            {
                                cmpsum = "CEIL(" + kVol + " * " + power + ")/" + power;
                            }

                            break;
                    }

                    if (0 < this.Db.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where " + this.Db.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda, "") + " having sum(TJITU)>(" + cmpsum + ")"))
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(12360), MessageTranslator.TransMsg(12361), codePOrderEKMsg);
                    }
                }
                // These rules apply only when the order already has rows in SActTbl, meaning
                // actuals exist. With actuals present, the department cannot change and the
                // quantity cannot drop below TJitu or TJituM.
                if (0 < this.Db.GetInt("select Count( * ) from " + AppStartup.SActTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "")))
                {
                    if (OrgRc.Bumo != NewRc.Bumo)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(31546), "", codePOrderEKMsg);
                    }
                    if (0.0m <= NewRc.KVol && OrgRc.TJitu > NewRc.KVol)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(549), "", codePOrderEKMsg);
                    }
                    if (0.0m <= NewRc.KVol && OrgRc.TJituM > NewRc.KVol)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(23189), "", codePOrderEKMsg);
                    }
                    if (OrgRc.PDate != NewRc.PDate && NewRc.KVol == NewRc.TJitu && !config.CanMentFinishedNDate)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(34270), "", codePOrderEKMsg);
                    }
                    if (OrgRc.NDate != NewRc.NDate && NewRc.KVol == NewRc.TJitu && !config.CanMentFinishedNDate)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(31547), "", codePOrderEKMsg);
                    }
                    if (TextExtensions.isNotNull(OrgRc.JCode) && 0.0m < OrgRc.KVol)
                    {
                        // Each KBAN>0 row's KVOL is scaled by new/old quantity and compared with
                        // its TJITU and TJITUM. For example, going from 100 to 50 with a row of
                        // KVOL 40 and TJITU 25 gives 20 < 25, which pools an error.
                        if (0 != this.Db.GetInt("select count(*) from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0" + " and (KVOL*" + NewRc.KVol.ToString() + "/" + OrgRc.KVol.ToString() + "<TJITU" + " or KVOL*" + NewRc.KVol.ToString() + "/" + OrgRc.KVol.ToString() + "<TJITUM)"))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(36053), "", codePOrderEKMsg);
                        }
                    }
                }
                // A department change with the same non-empty JCode is copied to all KBAN>0 rows
                // of the order when the slip is KBan 0. For any other KBan it is refused, and the
                // message quotes the original department.
                if (TextExtensions.isNotNull(NewRc.JCode) && OrgRc.JCode == NewRc.JCode && TextExtensions.isNotNull(OrgRc.Code) && NewRc.Bumo != OrgRc.Bumo)
                {
                    if (NewRc.KBan == 0)
                    {
                        SlipTable slipTable = new SlipTable();
                        if (slipTable.GetSQL("select PORDER,PEDA,KBAN,BUMO,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0"))
                        {
                            do
                            {
                                slipTable.Bumo = NewRc.Bumo;
                            }
                            while (slipTable.Next());
                            slipTable.Post(true, false, true);
                        }
                    }
                    else
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(46947) + "\r\n" + MessageTranslator.TransMsg(46948), "", this.Db.MakeCodePOrderEKMsg(OrgRc.Code, OrgRc.POrder, OrgRc.PEda, OrgRc.KBan) + " " + MessageTranslator.TransMsg(46949) + " : " + OrgRc.Bumo);
                    }
                }
            }

            // Err.Return is reached once, after every check and every write above, and the method
            // reports true only if it returns.
            AppStartup.Err.Return();
            return true;
        }
    }
}

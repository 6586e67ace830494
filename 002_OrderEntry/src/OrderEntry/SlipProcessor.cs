/*
 * Validates planning data and turns it into slip records in DenpTbl. DenpCheck runs SQL
 * consistency checks and pools one error per offending row. MakeDenpData walks the SKUBU=0 rows of
 * SeikTbl and compares each row's PV per period with its SKUBU=1 companion row. It inserts a slip
 * for each difference or new volume, then advances SKAKU/SDKAKU and writes the issued PV values
 * back to the companion. MakePKanpDenp creates one slip per KanmTbl row that has a positive KVOL
 * and a delivery date, then calls ClearVol to zero the volumes. Both generators refuse to run
 * while DenpTbl already holds records, and both set the dtMakeSlip running flag, which they later
 * reset or mark as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 納期・伝票設定を処理するクラスです
    /// </summary>
    public partial class SlipProcessor
    {
        /// <summary>
        /// Option flags read by the generators, such as MultiSetPOrder, MakeDenpByPDate,
        /// UseSameOrder, SetBikouToSlip and PlantID; supplied through the constructor.
        /// </summary>
        private AlneNix.AppSettings settings;
        private AlneNix.SlipProcessor approvalService;
        private AlneNix.OrderDataExchange hostSender;
        private AlneNix.TItemMemoryRc itemMemory;
        /// <summary>
        /// 現在、納期を計算しており、伝票を自動発行する可能性のある処理をしているかどうかを設定/取得します。
        /// </summary>
        public static bool NowIamDoingKakutei = false;
        private AlneNix.AllocationManager helper;
        /// <summary>
        /// Database helper taken from AppStartup.LedgerDb when the instance is created; it builds
        /// the SQL fragments, runs the updates and looks up items, vendors and destination names.
        /// </summary>
        public AlneNix.InventoryCalculator Database = AlneNix.AppStartup.LedgerDb;
        /// <summary>
        /// Calendar and dialog helper; period points are converted to and from dates through it
        /// (GetDate, CaleFind, CaleOiage).
        /// </summary>
        public AlneNix.AppUtilities Ui = AlneNix.AppStartup.Ui;
        public FormManager Forms = SharedState.Vocabulary;
        /// <summary>
        /// Source of the DID values given to new slip records.
        /// </summary>
        public AlneNix.ContStore Ids = AlneNix.AppStartup.ClientDb;
        /// <summary>
        /// In-memory record caches; MakeDenpData closes them when PlantID is set, and reads and
        /// writes SeikMemory and OrgSeikMemory when seik memory was loaded.
        /// </summary>
        private AlneNix.MemoryCache memory = AlneNix.AppStartup.MonitorLib;
        private AlneNix.ErrorHandler errorLog = AlneNix.AppStartup.Err;
        private AlneNix.SeikTable seikQuery = new AlneNix.SeikTable();
        /// <summary>
        /// Keeps the settings object and builds the AlneNix.SlipProcessor from it, so both share
        /// the same option values.
        /// </summary>
        public SlipProcessor(AlneNix.AppSettings _SS)
        {
            settings = _SS;
            approvalService = new AlneNix.SlipProcessor(settings);
        }
        /// <summary>
        /// 管理テーブルの生産数、見込の合計数が、0でないことを確認します。
        /// </summary>
        public bool TotalNotZeroCheck(AlneNix.DataRowEditor ad)
        {
            // Decimal keeps the sum of PV values exact, so the comparison with zero at the end is
            // not affected by rounding.
            decimal total;
            total = 0.0M;
            // The loop sums PV over the periods from TodayPoint through Maxb inclusive. The method
            // returns true only when that sum is not zero.
            for (int point = AppGlobals.TodayPoint;point <= AppGlobals.Maxb;point++)
            {
                // Example: TodayPoint=3 and Maxb=5 with PV3=2, PV4=-2 and PV5=0 gives a total of
                // 0, so the method returns false even though single periods hold volume.
                total += ad.GetPV(point,false);
            }

            return total != decimal.Zero;
        }
        /// <summary>
        /// 発令を確認する時の情報チェック処理をします。
        /// </summary>
        public bool DenpCheck(bool DoMsg)
        {
            // Starts true and becomes false as soon as any check finds rows; later checks still
            // run, so every problem is pooled in one pass.
            bool ok = true;
            AlneNix.DataRowEditor query;
            string sql = "";
            string pvCondition = "";

            // With DoMsg false the checks run without asking; with DoMsg true they run only if the
            // user confirms the dialog, and a declined dialog returns true unchanged.
            if( !DoMsg || Ui.MsgDlg(MessageTranslator.TransMsg(29841) + "\r\n" + MessageTranslator.TransMsg(14610) + "\r\n" + MessageTranslator.TransMsg(245) + "\r\n" + MessageTranslator.TransMsg(13615),null) ) 
            {
                // The progress counter starts with a total of 0 because the number of offending
                // rows is not known in advance.
                AppStartup.Counter.Start(MessageTranslator.TransMsg(29842), 0,"", true);
        
                query = new AlneNix.DataRowEditor();
                for (int point = AppGlobals.TodayPoint;point <= AppGlobals.Maxb;point++) 
                {
                    // For points 3 to 5 this builds "+PV3+PV4+PV5", a sum over every period column
                    // from today up to Maxb.
                    pvCondition = pvCondition + "+PV" + point.ToString();
                }
                // The built string is passed through Substr and wrapped as " and <sum>>0", so the
                // first two queries only pick rows whose PV columns over the horizon add up to
                // more than zero.
                pvCondition = " and " + AlneNix.TextExtensions.Substr(pvCondition,1) + ">0";
                // First check: SKUBU=0 rows with positive volume whose CODE/BUMO has no ItemTbl
                // row; the left join leaves i.CODE null for them.
                sql = "Select distinct s.CODE,s.BUMO from " + AppStartup.SeikTbl + " s left join " + AppStartup.ItemTbl + " i on s.CODE=i.CODE and s.BUMO=i.BUMO where s.SKUBU=0 and " + Database.IsNull("i.CODE",false) + pvCondition;
                // A true result from GetSQL is treated as "a row is positioned", so the do/while
                // pools exactly one entry per returned row.
                if(query.GetSQL(sql,false,new bool?())) 
                {
                    ok = false;
                    do 
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(29843),MessageTranslator.TransMsg(1348) + query.Code + MessageTranslator.TransMsg(145) + query.Bumo);
                    } while (query.Next());
                }
                // Second check: SKUBU=0 rows with positive volume whose BunkTbl vendor has no
                // SectTbl entry, found through the left join on b.VENDOR=c.BUMO.
                sql = "Select distinct s.CODE,b.VENDOR from " + AppStartup.SeikTbl + " s," + AppStartup.BunkTbl + " b left join " + AppStartup.SectTbl + " c on b.VENDOR=c.BUMO where s.CODE=b.CODE and s.SKUBU=0 and " + Database.IsNull("c.BUMO",false) + pvCondition;
                if (query.GetSQL(sql,false,new bool?())) 
                {
                    ok = false;
                    do 
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(29847),MessageTranslator.TransMsg(1348) + query.Code + MessageTranslator.TransMsg(247)+ query.Vendor);
                    } while (query.Next());
                }
                // Third check: SectTbl entries with GKU 0 or 1 and no DESNAME, leaving out the
                // default cDefBumo entry; this check does not depend on volume.
                sql = "select BUMO,BNAME from " + AppStartup.SectTbl + " c where GKU in (0,1)   and " + Database.IsNull("DESNAME", false) + " and " + AppStartup.LedgerDb.NotEqOrNull("BUMO", Database.MojiIns(AppGlobals.cDefBumo));
                if (query.GetSQL(sql, false, new bool?())) 
                {
                    ok = false;
                    do 
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(38399), MessageTranslator.TransMsg(7024) + query.Bumo + MessageTranslator.TransMsg(20253) + query.BName);
                    } while (query.Next());
                }
                // The fourth check runs only when the session has read-write rights for OptKoutei:
                // items with a JCODE, on heads with PROJONLY=0, that have no matching KoutTbl row.
                if (AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.OptKoutei)) 
                {
                    sql = "Select s.CODE,s.BUMO,i.JCODE from " + AppStartup.ItemTbl + " i," + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h where s.CODE=i.CODE " + " and s.BUMO=i.BUMO and i.CODE=h.CODE " + " and " + Database.IsNotNull("i.JCODE",false) + " and h.PROJONLY=0 and not Exists(Select JCODE From " + AppStartup.KoutTbl + " where i.JCODE=JCODE)";
                    if (query.GetSQL(sql,false,new bool?())) 
                    {
                        ok = false;
                        do 
                        {
                            AppStartup.Counter.Count();
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(29850),MessageTranslator.TransMsg(1348) + query.Code + MessageTranslator.TransMsg(13693) + query.Bumo + MessageTranslator.TransMsg(29851) + query.JCode);
                        } while (query.Next());
                    }
                }
                // Runs after every applicable check, whether or not any of them found errors; the
                // pooled entries are then passed to ErrF.Return.
                Ui.CheckLastOrderNum();
                SharedState.ErrF.Return(null);
            }
        
            return ok;
        }
        /// <summary>
        /// 管理データを元に伝票データを作成します
        /// </summary>
        /// <param name="Tday">開始年月日を文字列で指定します</param>
        /// <param name="AskRemake">(使用していません)</param>
        /// <param name="DoBothKakutei">(false=指示分のみ true=納品分も同時作成)</param>
        /// <param name="HandClear">(使用していません)</param>
        /// <param name="WhereSQL">SQLのWhere句(記入しない場合は"")</param>
        public int MakeDenpData(string Tday,
		    bool AskRemake,
		    bool DoBothKakutei = true,
		    int HandClear = 0,
		    string WhereSQL = "",
            bool FromETeik = false)
        {
            // Count of inserted slips and the return value; -1 is returned for a refused, failed
            // or cancelled run.
            int count = 0;
            // seikReader walks the query rows, seik holds the current SKUBU=0 record, and prevSeik
            // holds its SKUBU=1 companion, whose PV values are those already turned into slips.
            AlneNix.SeikTable seikReader = new AlneNix.SeikTable();
            AlneNix.TSeikRc seik = new AlneNix.TSeikRc(0);
            // Used only to insert a new SKUBU=1 companion when a key had none.
            AlneNix.SeikTable seikWriter = new AlneNix.SeikTable();
            AlneNix.TSeikRc prevSeik = new AlneNix.TSeikRc(0);
            AlneNix.DenpyoTable denpTable = new AlneNix.DenpyoTable();
            AlneNix.TDenpRc denp;
            denp = default(AlneNix.TDenpRc);
            AlneNix.TItemMemoryRc item;
            item = default(AlneNix.TItemMemoryRc);
            int startPoint;
            int sdKakuPoint;
            int sKakuPoint;
            int point;
            int caleNo;
            bool found;
            decimal kouki2;
            string columns;
            string orderSuffix;
            string vendor;
            string where;
            // Collects ",PV<n>=<value>" assignments for the companion row, covering only the
            // periods that produced volume for the current key.
            string pvUpdates = "";
            // Slips cannot be generated while DenpTbl still contains records; the run stops with
            // -1 before any flag is set.
            if (0 < Database.UsedRecs(AppStartup.DenpTbl)) 
            {
                Ui.MsgS(MessageTranslator.TransMsg(29859), null, new bool?());
                return -1;
            }
            if (Ui.DoingCancel(AppGlobals.DoingAllForMakeSlip, AppGlobals.DoingType.dtMakeSlip, false, false)) 
            {
                return -1;
            }
            // From here on, each early exit either resets the dtMakeSlip flag or marks it as an
            // error.
            Ui.DoingSet(AppGlobals.DoingType.dtMakeSlip, false);
            // Tday is normalised with SetYMD19S and then turned into the starting period point; if
            // no matching calendar point is found, the run stops.
            Tday = Ui.SetYMD19S(Tday);
            startPoint = Ui.CaleFindStart(Tday, 2, out found);
            if (!found) 
            {
                Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
                return -1;
            }
            // With a PlantID configured, all caches are closed first so MemoryJyunnbiOK reloads
            // them.
            if (AlneNix.TextExtensions.isNotNull(settings.PlantID)) 
            {
                memory.AllMemoryClose();
            }
            // If memory preparation fails, the flag is reset and -1 is returned.
            if (!MemoryJyunnbiOK(1, FromETeik)) 
            {
                Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
                return -1;
            }
            // These five pairs only write to the log which memory areas were loaded; they do not
            // change the flow.
            if (AppGlobals.GottenMemoryItem) 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29861), true);
            }
            else 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29862), true);
            }
            if (AppGlobals.GottenMemorySect) 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29863), true);
            }
            else 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29864), true);
            }
            if (AppGlobals.GottenMemoryChng) 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29865), true);
            }
            else 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29866), true);
            }
            if (AppGlobals.GottenMemoryPrts) 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29867), true);
            }
            else 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29868), true);
            }
            if (AppGlobals.GottenMemorySeik) 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29869), true);
            }
            else 
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(29870), true);
            }
            where = WhereSQL;
            // With seik memory loaded, only key columns of SKUBU=0 rows are read and the PV data
            // comes from memory. Otherwise all columns of both SKUBU=0 and SKUBU=1 rows are read,
            // and ",s.SKUBU" in the ordering places each companion row straight after its SKUBU=0
            // row.
            if (AppGlobals.GottenMemorySeik) 
            {
                columns = "s.CODE,s.BUMO,s.NEXTBUMO,s.SKUBU";
                where = Database.PlusAnd(where) + "(s.SKUBU=0)";
                orderSuffix = "";
            }
            else 
            {
                columns = "s.*";
                where = Database.PlusAnd(where) + "(s.SKUBU=0 or s.SKUBU=1)";
                orderSuffix = ",s.SKUBU";
            }
            // Items must have NOKANRI 0 or 2 and heads DOSEIBAN 0 or 1. The where text always
            // holds the SKUBU condition, so the appended " and ..." joins always follow a valid
            // where clause.
            string seikSql = "select " + columns + " from " + AppStartup.SeikTbl + 
                         " s," + AppStartup.ItemTbl + 
                         " i," + AppStartup.HeadTbl + " h " + 
                         Database.PlusWhere(where) + 
                         " and i.CODE=s.CODE and i.BUMO=s.BUMO and i.NOKANRI in(0,2) and i.CODE=h.CODE and h.DOSEIBAN in(0,1) " ;

            // Ordering by CODE, BUMO and NEXTBUMO keeps each key's rows adjacent, which the
            // look-ahead pairing below depends on.
            seikSql += " Order By s.CODE,s.BUMO,s.NEXTBUMO" + orderSuffix;


            // If no row matches, a message is shown, the flag is reset and 0 is returned.
            if (seikReader.GetSQL(seikSql,false,new bool?())) 
            {
                denpTable.Open();
                // The progress total is the number of query rows; companion rows read by the
                // look-ahead are not counted separately.
                AppStartup.Counter.Start(MessageTranslator.TransMsg(29871), seikReader.RecordCount,"", true);
                
                if (AppGlobals.GottenMemorySeik) 
                {
                    AppStartup.Counter.CMsg3("W/Memory", false);
                }
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(29872),true);
                settings.ClearedFMRPData = false;
                seikQuery.GetSQL("select CODE,BUMO,SKUBU,NEXTBUMO,SDKAKU from " + AppStartup.SeikTbl + " where SKUBU=0",false,new bool?());
                do 
                {
                    AppStartup.Counter.Count();
                    // Only the key is copied into the cleared record, because the memory lookup
                    // needs the key before it fills seik.
                    seik.Clear(0);
                    seik.Code = seikReader.Code;
                    seik.Bumo = seikReader.Bumo;
                    seik.NextBumo = seikReader.NextBumo;
                    AppStartup.Counter.CMsg1(seik.Code,false);
                    // Cancelling marks the running flag as an error, frees the tables and returns
                    // -1.
                    if (AppStartup.Counter.Canceled) 
                    {
                        Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip,MessageTranslator.TransMsg(29877), false);
                        seikReader.Free();
                        seikWriter.Free();
                        denpTable.Free();
                        return -1;
                    } 
                    if (AppGlobals.GottenMemorySeik) 
                    {
                        // In a do/while, continue jumps to the condition, so seikReader.Next()
                        // still advances past a key missing from memory.
                        if (!memory.SeikMemory.GetSeikMemory0(seik.Code, seik.Bumo, seik.NextBumo, 0, out seik)) 
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(29873),"Code=" + seikReader.Code + MessageTranslator.TransMsg(145) + seikReader.Bumo);
                            continue;
                        }
                        // A key with no SKUBU=1 record in memory gets a cleared companion, so all
                        // of its volume counts as new.
                        if (!memory.SeikMemory.GetSeikMemory0(seik.Code, seik.Bumo, seik.NextBumo, 1, out prevSeik)) 
                        {
                            prevSeik.Clear(0);
                        }
                    }
                    else 
                    {
                        // Peeks at the next row: with the same key and SegmentCode2 equal to 1 it
                        // becomes the companion, and the cursor stays on it so the loop's Next
                        // skips it. Otherwise Prev steps back. Example: rows A/0, A/1, B/0 pair
                        // A/0 with A/1, and the next pass reads B/0.
                        seik = seikReader.All;
                        if (seikReader.Next()) 
                        {
                            if (seikReader.Code == seik.Code && seikReader.Bumo == seik.Bumo && seikReader.NextBumo == seik.NextBumo && seikReader.SegmentCode2 == 1) 
                            {
                                prevSeik = seikReader.All;
                            }
                            else 
                            {
                                prevSeik.Clear(0);
                                seikReader.Prev();
                            }
                        } 
                        else
                        {
                            prevSeik.Clear(0);
                        }
                        // A SKUBU=1 row reached as the current row had no SKUBU=0 row before it,
                        // so it is skipped.
                        if (seik.SKubu == 1) 
                        {
                            continue;
                        }
                    }
                    // With MultiSetPOrder on, a key whose companion already has a nonzero SDKaku
                    // is skipped entirely: no slips and no updates.
                    if (!settings.MultiSetPOrder || prevSeik.SDKaku == 0) 
                    {
                        Database.GetItemRc(seik.Code,seik.Bumo,ref item,"",true);
                        // Items with NoKanri 1 or 9, or with a DoSeiban value in bjs_SeibanSet,
                        // produce no slips and keep their stored points.
                        if (!AlneNix.TextExtensions.In(item.NoKanri,new int[] {1,9}) && !AlneNix.TextExtensions.In(item.DoSeiban, AppGlobals.bjs_SeibanSet)) 
                        {
                            // Calendar number for the BUMO; every date shift for this key uses it.
                            caleNo = Database.GetCaleNo(seik.Bumo);
                            // The SDKaku point comes either from ComputeSDKakuPoint using the
                            // item's lead-time fields, or from startPoint shifted by -DRate
                            // combined with the stored SDKaku through Ui.Large. It is then passed
                            // through Ui.Small with Maxb, the last period the loops use.
                            if (settings.MakeDenpByPDate) 
                            {
                                sdKakuPoint = Database.ComputeSDKakuPoint(startPoint,seik,item.DRate,item.ExpiryPeriod,item.ExpiryPeriod2,item.TaniKouki,caleNo);
                            }
                            else 
                            {
                                sdKakuPoint = Ui.Large(Ui.CaleOiageDenp(startPoint,- item.DRate,caleNo),seik.SDKaku);
                            }
                    
                            sdKakuPoint = Ui.Small(sdKakuPoint,AppGlobals.Maxb);
                            // With DoBothKakutei the SKaku point is derived from startPoint
                            // shifted by -Rate; without it, only the stored SKaku and the new
                            // SDKaku point are combined.
                            if (DoBothKakutei) 
                            {
                                sKakuPoint = Ui.Large(Ui.CaleOiageDenp(startPoint,- item.Rate,caleNo),seik.SKaku);
                                sKakuPoint = Ui.Small(sKakuPoint,AppGlobals.Maxb);
                            }
                            else 
                            {
                                sKakuPoint = Ui.Large(seik.SKaku,sdKakuPoint);
                            }
                            // The loop below runs up to sKakuPoint, so raising it to sdKakuPoint
                            // guarantees that the whole SDKaku range is visited.
                            if (sKakuPoint < sdKakuPoint) 
                            {
                                sKakuPoint = sdKakuPoint;
                            }
                            // The slip is cleared once per key; item-level fields are set here,
                            // and per-period fields are overwritten on each loop pass.
                            denp.Clear();
                            denp.Code = seik.Code;
                            denp.YDate = AppGlobals.Today19S;
                            denp.Bumo = seik.Bumo;
                            denp.NextBumo = seik.NextBumo;
                            denp.DoFukusuu = item.DoMultiple;
                            AlneNix.TItemRc itemRc;
                            itemRc = default(AlneNix.TItemRc);
                            itemRc.TankaH = item.TankaH;
                            itemRc.Vendor = item.Vendor;
                            // Only TankaH and Vendor are copied into itemRc for GetDenpVendor,
                            // which also weighs DoFukusuu, BUMO and NEXTBUMO.
                            denp.Vendor = Database.GetDenpVendor(itemRc,denp.DoFukusuu,seik.Bumo,seik.NextBumo);
                            denp.Hokan = Database.GetDenpHokan(denp.DoFukusuu,seik.Hokan,seik.NextBumo);
                            // If no storage location could be resolved, items with ProjOnly=1 fall
                            // back to the item's own Hokan.
                            if (AlneNix.TextExtensions.isNullBumo(denp.Hokan) && item.ProjOnly == 1) 
                            {
                                denp.Hokan = item.Hokan;
                            }
                            // For DoFukusuu values in SikyuuSet the destination name comes from
                            // the own BUMO; otherwise it comes from the vendor.
                            if (AlneNix.TextExtensions.In(denp.DoFukusuu, AppGlobals.SikyuuSet))
                            {
                                denp.DesName = Database.GetDesName(denp.Bumo);
                            } 
                            else
                            {
                                denp.DesName = Database.GetDesName(denp.Vendor);
                            }
                            if (AlneNix.TextExtensions.isNotNull(item.JCode)) 
                            {
                                denp.JCode = item.JCode;
                            }
                    
                            denp.KoutHiki = item.KoutHiki;
                            denp.DoSeiban = item.DoSeiban;
                            denp.DoRirekiKo = item.DoRirekiKo;
                            denp.DoRirekiOya = item.DoRirekiOya;
                            denp.Himoku = item.Himoku;
                            if (AlneNix.TextExtensions.In(item.PickKu,AppGlobals.PickOyaSet) ) 
                            {
                                denp.PickKu = item.PickKu;
                            }
                            if(settings.SetBikouToSlip) 
                            {
                                // With SetBikouToSlip on, the item's NOTE is read with a separate
                                // query for every key.
                                denp.Note = Database.GetStr(" select NOTE from " + AppStartup.ItemTbl + " where CODE= " + Database.MojiIns(item.Code) + " and BUMO= " + Database.MojiIns(item.Bumo));
                            }
                            denp.PSumi = "";
                            // The resolved vendor is kept because a period can blank denp.Vendor,
                            // and each pass restores it before reuse.
                            vendor = denp.Vendor;
                            pvUpdates = "";

                            for (point = startPoint;point <= sKakuPoint;point ++) 
                            {
                                bool hasVolume = false;
                                denp.Vendor = vendor;
                                // Periods up to the stored SKaku were issued before, so only the
                                // change against the companion becomes a slip. Later periods are
                                // new, so their full PV is used. Example with SKaku=5: PV4=10 and
                                // prev 6 gives KVol=4; PV7=3 gives KVol=3 and Ema=0.
                                if (point <= seik.SKaku) 
                                {
                                    // The difference is rounded with RoundVolume before testing,
                                    // so a difference that rounds to zero creates no slip and
                                    // leaves the companion value unchanged.
                                    if (Ui.RoundVolume(Math.Abs(seik.PV[point] - prevSeik.PV[point])) > decimal.Zero) 
                                    {
                                        hasVolume = true;
                                        denp.KVol = seik.PV[point] - prevSeik.PV[point];
                                        denp.Ema = Ui.SetPlusMinus(1, denp.KVol);
                                        // CVol takes the difference only when UseSameOrder is 0,
                                        // the change is an increase, and either
                                        // MakeTokkyuuCancelDenp is on or Kuriage is not 1. All
                                        // other cases, including decreases, use the full PV.
                                        if (settings.UseSameOrder == 0 && denp.KVol > decimal.Zero) 
                                        {
                                            if(settings.MakeTokkyuuCancelDenp || ( item.Kuriage != 1 )) 
                                            {
                                                denp.CVol = denp.KVol;
                                            }
                                            else
                                            {
                                                denp.CVol = seik.PV[point];
                                            }
                                        }
                                        else 
                                        {
                                            denp.CVol = seik.PV[point];
                                        }
                                        // A decrease inside the SDKaku range for an item with
                                        // nonzero TankaH gets an empty vendor on its slip.
                                        if (point <= seik.SDKaku && denp.KVol < decimal.Zero && item.TankaH != 0) 
                                        { 
                                            denp.Vendor = "";
                                        }
                                        // The companion is updated to the issued value so that the
                                        // row written after the loop reflects this run.
                                        prevSeik.PV[point] = seik.PV[point];
                                    }
                                } 
                                else if (seik.PV[point] != decimal.Zero) 
                                {
                                    hasVolume = true;
                                    denp.KVol = seik.PV[point];
                                    denp.CVol = denp.KVol;
                                    prevSeik.PV[point] = seik.PV[point];
                                    denp.Ema = 0;
                                }
                                if (hasVolume) 
                                {
                                    // Example: volumes at points 4 and 7 build ",PV4=10,PV7=3";
                                    // the current PV is written, not the difference.
                                    pvUpdates = pvUpdates + ",PV" + point.ToString() + "=" + seik.PV[point].ToString();
                                    denp.NDate = Ui.GetDate(point);
                                    // With Ema equal to 1 the second period value is left out of
                                    // the lead-time calculation.
                                    if (denp.Ema == 1) 
                                    {
                                        kouki2 = decimal.Zero;
                                    } 
                                    else
                                    {
                                        kouki2 = item.ExpiryPeriod2;
                                    }
                                    // The production date is the delivery point shifted by the
                                    // lead time from CalcKouki on the key's calendar. A result on
                                    // or before TodayPoint is replaced by today, so the slip never
                                    // carries a past date.
                                    int pDatePoint = Ui.CaleOiage(Ui.CaleFind(denp.NDate, 1, out found), Ui.CalcKouki(item.ExpiryPeriod, kouki2, item.TaniKouki, denp.KVol), caleNo, true, false, false);
                                    if (pDatePoint > AppGlobals.TodayPoint) 
                                    {
                                        denp.PDate = Ui.GetDate(pDatePoint);
                                    }
                                    else 
                                    {
                                        denp.PDate = Ui.GetDate(AppGlobals.TodayPoint);
                                    }
                                    // Within the SDKaku range the issue date stays Today19S;
                                    // beyond it, CalcYDate derives the date from PDate, NDate, the
                                    // vendor's slip pattern and DRate.
                                    if (point > sdKakuPoint) 
                                    {
                                        denp.YDate = Ui.CalcYDate(denp.PDate,denp.NDate,Database.GetDenpPattern(denp.Vendor),item.DRate,caleNo);
                                    }
                                    if (denp.KVol != decimal.Zero) 
                                    {
                                        // A DID is drawn from GetMaxID for each insert.
                                        denp.DID = Ids.GetMaxID(AppStartup.DenpTbl);
                                        if (denpTable.Insert(denp)) 
                                        {
                                            count ++;
                                            // For SikyuuSet slips, a log line is written when the
                                            // destination name is set and IsEqDesName does not
                                            // match it to "CONS".
                                            if (AlneNix.TextExtensions.In(denp.DoFukusuu, AppGlobals.SikyuuSet)) 
                                            {
                                                if (!(!AlneNix.TextExtensions.isNotNull(denp.DesName) || (Ui.IsEqDesName(denp.DesName, "CONS")))) 
                                                {
                                                    AppStartup.Log.Write(0, MessageTranslator.TransMsg(29874) + MessageTranslator.TransMsg(118) + denp.Code + MessageTranslator.TransMsg(15760) + denp.DesName + " DID=" + denp.DID.ToString(), true);
                                                }
                                            }
                                        } 
                                        else
                                        {
                                          // A failed insert is pooled as an error and the run goes
                                          // on; count is not increased, but the PV update for that
                                          // period stays queued.
                                          AppStartup.Err.Pool(MessageTranslator.TransMsg(1591), denp.Code + " " + denp.Bumo + Ui.YMDc(denp.NDate));
                                        }
                                    }
                                }
                            }

                            // The stored points advance to this run's range even when no slip was
                            // inserted, so the next run treats these periods as already issued.
                            seik.SKaku = sKakuPoint;
                            seik.SDKaku = sdKakuPoint;
                            Database.ExeSQLNoInputDate("update " + AppStartup.SeikTbl + 
                                              " set SKAKU=" + seik.SKaku.ToString() + ",SDKAKU=" + 
                                              seik.SDKaku.ToString() + " where CODE=" + Database.MojiIns(seik.Code) + 
                                              " and BUMO=" + Database.MojiIns(seik.Bumo) + " and NEXTBUMO=" + Database.MojiIns(seik.NextBumo) + 
                                              " and SKUBU=0");
                            // A companion that came from the query or memory carries the same key
                            // and is updated in place for the changed periods. A cleared companion
                            // has no key, so it is filled in and inserted as a new SKUBU=1 row
                            // with the PV values set in the loop.
                            if (prevSeik.Code == seik.Code && prevSeik.Bumo == seik.Bumo) 
                            {
                                if (AlneNix.TextExtensions.isNotNull(pvUpdates)) 
                                {
                                    // The first assignment starts with a comma, which must be
                                    // removed for the SET clause to parse.
                                    if (pvUpdates.StartsWith(",")) 
                                    {
                                        pvUpdates = pvUpdates.Remove(0, 1);
                                    }
                                    Database.ExeSQLNoInputDate("update " + AppStartup.SeikTbl + " set " + 
                                        pvUpdates + 
                                        " where CODE=" + Database.MojiIns(seik.Code) + 
                                        " and BUMO=" + Database.MojiIns(seik.Bumo) + " and NEXTBUMO=" + 
                                        Database.MojiIns(seik.NextBumo) + 
                                        " and SKUBU=1");
                                    pvUpdates = "";
                                }
                            } 
                            else 
                            {
                                prevSeik.Code = seik.Code;
                                prevSeik.SKubu = 1;
                                prevSeik.Bumo = seik.Bumo;
                                prevSeik.NextBumo = seik.NextBumo;
                                seikWriter.Insert(prevSeik);
                            }
                            // Both the working and the Org caches receive the updated record and
                            // companion, so later lookups in the same session see this run's
                            // values.
                            if (AppGlobals.GottenMemorySeik) 
                            {
                                memory.SeikMemory.PutSeikMemory(seik);
                                memory.OrgSeikMemory.PutSeikMemory(seik);
                                memory.SeikMemory.PutSeikMemory(prevSeik);
                                memory.OrgSeikMemory.PutSeikMemory(prevSeik);
                            }
                        }
                    }
                } while (seikReader.Next());
            }
            else 
            {
                Ui.MsgSW(true, MessageTranslator.TransMsg(29875) + "\r\n" + 
                         MessageTranslator.TransMsg(13631), null);
                Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
                return count;
            }
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(34806) + count.ToString() + MessageTranslator.TransMsg(2441), true);
        
            // After a successful run the flag is reset only with MultiSetPOrder on or when no slip
            // was made; otherwise it stays in its running state.
            if (0 <= count) 
            {
                if (settings.MultiSetPOrder || count == 0) 
                {
                    Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
                }
            } 
            else 
            {
                Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip,MessageTranslator.TransMsg(29877), false);
            }
            // The readers and the slip table are freed only on this path and on cancel; the
            // earlier returns happen before they are opened.
            seikReader.Free();
            seikWriter.Free();
            denpTable.Free();
            return count;
        }
        /// <summary>
        /// 手配数を予定数に一致させ、伝票(納品指示)を作成します。
        /// </summary>
        /// <param name="WhereSQL"> 絞込指示文字列(初期設定=空)(where句を含めない) </param>
        public int MakePKanpDenp(string WhereSQL)
        {
            int count;
            
            AlneNix.DenpyoTable denpTable;
            AlneNix.LedgerAccess kanm;
            AlneNix.LedgerAccess spare;
            AlneNix.StockEntity stock;
            int total;
            AlneNix.TDenpRc denp;
        
            denp = default(AlneNix.TDenpRc);
            
            count = 0;
            // Same guard as MakeDenpData: a non-empty DenpTbl stops the run before the flag is
            // set.
            if (0 < Database.UsedRecs(AppStartup.DenpTbl)) 
            {
                Ui.MsgS(MessageTranslator.TransMsg(29859),null,new bool?());
                count = -1;
                return count;
            }
            // Each slip needs a delivery date, so any KanmTbl row with positive KVOL and no NDATE
            // stops the run.
            if (0 < Database.GetInt("Select Count(CODE) from " + AppStartup.KanmTbl + " where " + Database.IsNull("NDATE",false) + " and 0<KVOL")) 
            {
                Ui.MsgS(MessageTranslator.TransMsg(29878),null,new bool?());
                count = -1;
                return count;
            }
        
            if (Ui.DoingCancel(AppGlobals.DoingAllForMakeSlip,AppGlobals.DoingType.dtMakeSlip,false,false)) 
            {
                count = -1;
                return count;
            }
            Ui.DoingSet(AppGlobals.DoingType.dtMakeSlip,false);
            denpTable = new AlneNix.DenpyoTable();
            denpTable.Open();
            kanm = new AlneNix.LedgerAccess();
            spare = new AlneNix.LedgerAccess();
            stock = new AlneNix.StockEntity();
            // Counts the rows the main query will read, so the progress bar has a total.
            total = Database.GetInt("Select Count(CODE) from " + AppStartup.KanmTbl + " where KVOL>0 and " + Database.IsNotNull("NDATE",false));
            AppStartup.Counter.Start(MessageTranslator.TransMsg(29879), total, "", true);
            
            // The finally block runs on every exit, including the early returns of -1, so the flag
            // is always reset or marked and the tables are always freed.
            try 
            {
                string where = Database.ChgWhereBetu(WhereSQL,"");
                where = Database.ChgWhereBetu(WhereSQL,"i.");

                // Reads KanmTbl rows with KVOL>0 and an NDATE, joined to item, head and section
                // data; the user filter is applied with the "i." prefix.
                if (kanm.GetSQL("Select m.*,i.BUMO as BUNR,i.HOKAN,i.VENDOR,i.NEXTBUMO,h.DOSEIBAN,h.DORIREKIKO,h.DORIREKIOYA,i.PICKKU,h.DOFUKUSUU," + 
                             "i.JCODE,i.KANZANV,i.NOTE,i.KOUKI,i.KOUKI2,i.TANIKOUKI,i.LOTS,i.FURYOU,s.BUMO,s.CALEN from " +
                             AppStartup.ItemTbl + " i," + 
                             AppStartup.HeadTbl + " h," + 
                             AppStartup.SectTbl + " s," + 
                             AppStartup.KanmTbl + " m where KVOL>0 and "
                             + Database.IsNotNull("NDATE",false) + 
                             " and m.CODE=i.CODE and m.BUMO=i.BUMO and i.CODE=h.CODE and m.BUMO=s.BUMO" + Database.AndPlus(where),false,new bool?())) 
                {
                    do 
                    {
                        
                        AppStartup.Counter.Count();
                        denp.Clear();
                        // Each slip gets a DID from GetNextID_fromTbl_or_Cont before insert.
                        denp.DID = Ids.GetNextID_fromTbl_or_Cont(AppStartup.DenpTbl); 
                        denp.Code = kanm.Code; 
                        denp.KVol = kanm.KeyVolume; 
                        denp.NDate = kanm.NDate; 
                        denp.YDate = AppGlobals.Today19S; 
                        denp.Bumo = kanm.Bumo;  
                        // DoFukusuu values in NotMultiHikiSet force NextBumo to NotNextBumo.
                        if (AlneNix.TextExtensions.In(kanm.DoMultiplicity,AppGlobals.NotMultiHikiSet)) 
                        {
                            denp.NextBumo = AppGlobals.NotNextBumo;
                        }
                        else 
                        {
                            denp.NextBumo = kanm.NextBumo;
                        }
                        // Supplied slips use the own BUMO as vendor and take the destination from
                        // the storage location. Other slips take the storage location from
                        // FindZaikJYOGAI, fall back to the item's location with a warning, and use
                        // the BUMO for the destination.
                        if (AlneNix.TextExtensions.In(kanm.DoMultiplicity,AppGlobals.SikyuuSet)) 
                        {
                            denp.Vendor = kanm.Bumo;
                            denp.Hokan = kanm.Hokan;
                            denp.DesName = Database.GetDesName(denp.Hokan);
                        } 
                        else
                        {
                            if (stock.FindZaikJYOGAI(denp.Code)) 
                            {
                                denp.Hokan = stock.Hokan;
                            }
                            else 
                            {
                                denp.Hokan = kanm.Hokan;
                                Ui.MsgSW(!AppGlobals.TextReadWrite,MessageTranslator.TransMsg(29880) + "\r\n" + MessageTranslator.TransMsg(29881) + denp.Hokan + "\r\n" + MessageTranslator.TransMsg(7513) + "\r\n" + Database.MakeCodePOrderEMsg(denp.Code,denp.POrder,denp.PEda) + "\r\n" + MessageTranslator.TransMsg(7640),null);
                            }
                            denp.DesName = Database.GetDesName(denp.Bumo);
                        }
                        if (AlneNix.TextExtensions.isNotNull(kanm.JCode)) 
                        {
                            denp.JCode = kanm.JCode;
                        }
                        denp.Note = kanm.Note; 
                        bool found;
                        // The production date is NDate shifted by the lead time on the section
                        // calendar CaleN; unlike MakeDenpData, it is not clamped to today.
                        int pDatePoint = Ui.CaleOiage(Ui.CaleFind(denp.NDate, 1, out found), Ui.CalcKouki(kanm.PeriodCode, kanm.Kouki2, kanm.TaniKouki, denp.KVol),kanm.CaleN,true,false,false);
                
                        denp.PDate = Ui.GetDate(pDatePoint);
                
                        denp.DoFukusuu = kanm.DoMultiplicity;
                        denp.DoSeiban = kanm.DoSeiban;
                        denp.DoRirekiKo = kanm.DoRirekiKo;
                        denp.DoRirekiOya = kanm.DoRirekiOya;
                        denp.PickKu = kanm.PickKu;
                        // Hand=1 is set on every slip made here.
                        denp.Hand = 1;
                        // A failed insert ends the whole run with -1, and ClearVol is not reached.
                        if (!denpTable.Insert(denp)) 
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(1591), denp.Code + " " + denp.Bumo + Ui.YMDc(denp.NDate));
                            count = -1;
                            return count;
                        }
                        count ++;
                        AppStartup.Counter.CMsg1(denp.Code, false);
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg3(count.ToString(), false);
                
                        // A cancel returns -1 before ClearVol, so the KanpTbl and KanmTbl volumes
                        // are left as they were.
                        if (AppStartup.Counter.Canceled) 
                        {
                            count = -1;
                            return count;
                        }
                
                      } while (kanm.Next());
                }
                // The volumes are cleared only after every row became a slip, using the same
                // filter; this also runs when the query found no rows.
                if (!ClearVol(false,WhereSQL)) 
                {
                    count = -1;
                    return count;
                }
                
            } 
            finally 
            {
                if (0 <= count) 
                {
                    // On success the flag is reset only with MultiSetPOrder on or when DenpTbl is
                    // empty again.
                    if (settings.MultiSetPOrder || Database.GetInt("Select Count(DID) from " + AppStartup.DenpTbl) == 0) 
                    {
                        Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
                    }
                
                } 
                else 
                {
                    Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29882),false);
                }
                denpTable.Free();
                kanm.Free();
                spare.Free();
                stock.Free();
            }
            return count;
        }
        /// <summary>
        /// 手配数・所要数などの値を0に初期化します
        /// </summary>
        /// <param name="ClearKanmOnly">(false=両方とも初期化して値を0にする true=KANMのみ)</param>
        /// <param name="WhereStr">絞込条件の文字列</param>
        public bool ClearVol(bool ClearKanmOnly, string WhereStr)
        {
            bool ok;
            // The filter is rewritten through RewriteShiboriSearch for each table alias before
            // ChgWhereBetu is applied to it.
            System.Func<string,string,string> rewrite = new System.Func<string,string,string>(RewriteShiboriSearch);
            ok = true;
            string where;
            // Unless ClearKanmOnly is set, KanpTbl is cleared first; a negative ExeSQL result
            // returns false before KanmTbl is touched.
            if (!ClearKanmOnly) 
            {
                where = rewrite(WhereStr, "p");
                where = Database.ChgWhereBetu(where, "p");
                where = Database.PlusWhere(where);
                // ZAIK, HZAN, NEED, SVOL and KVOL are set to 0, NDATE to MojiIns("") plus the
                // SetInputDate text; ReSetUpdateBetu reshapes the aliased update for the database.
                ok = (0 <= Database.ExeSQL(Database.SQL.Query.ReSetUpdateBetu("Update " + AppStartup.KanpTbl + 
                    " p set ZAIK=0,HZAN=0,NEED=0,SVOL=0,KVOL=0,NDATE=" + 
                    Database.MojiIns("") + Database.SetInputDate(false) + where)));
                if (!ok) 
                {
                    return ok;
                }
            }
            where = rewrite(WhereStr, "k");
            where = Database.ChgWhereBetu(where, "k");
            // KanmTbl is always cleared, with HIKI and HVOL as well; the method's result is this
            // update's success.
            ok = (0 <= Database.ExeSQL(Database.SQL.Query.ReSetUpdateBetu("Update " + AppStartup.KanmTbl + 
                " k set ZAIK=0,HZAN=0,HIKI=0,HVOL=0,SVOL=0,KVOL=0,NDATE=" + 
                Database.MojiIns("") + Database.SetInputDate(false) + Database.PlusWhere(where))));

            return ok;
        }
    }
}

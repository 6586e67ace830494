/*
 * Updates the slip table's KBAN>0 rows for an order when its dates or quantity are edited, and
 * creates rows for a new branch when a plan split calls for them. MentKoutNew walks the order's
 * rows. For each row it shifts the dates, scales the volumes, resets status and approval and
 * writes the row, then it may rewrite the order's PDate and YDate. MakeKoutByBunkatu copies the
 * source branch's rows onto NewRc's branch with recomputed quantities and inserts them. SetSlip
 * and SetSlipSeib fill a slip record from item and section records, deriving the missing date and
 * the currency rate. AutoApprove is called once per row by both row-writing methods, and its
 * DoApprove flag is carried across rows. calcHelper and hostSender are created on first use and
 * then reused.
 */
using System;
using System.Linq;

namespace AlneNix
{
    ///<summary>EDIT Cメント出庫</summary>
    public partial class SlipProcessor
    {
        /// <summary>
        /// Does nothing unless NDate, YDate or KVol differ between NewRc and OrgRc. The Db
        /// parameter hides the field: this.Db runs every query, while the parameter, which may be
        /// null, only receives the new PDate and YDate. NewRc is ref because its PDate and YDate
        /// may be rewritten.
        /// </summary>
        public void MentKoutNew(ref TSlipRc NewRc, TSlipRc OrgRc, DataRowEditor Db, TItemMemoryRc ItemRc, TMentHost MentHost, string InfMsg, 
            bool IsPInpt = false, bool FromProjForProccesCount = false, bool NoMentTankaJika = false)
        {
            // TorikRc is the working copy handed to AutoApprove for each row, and only its three
            // approval fields are copied back onto the row.
            TSlipRc TorikRc = new TSlipRc();
            TSlipRc PrevRc = new TSlipRc();

            if (calcHelper == null)
                calcHelper = new AllocationManager(AppStartup.Network);

            TSlipRc ReadSlipRc = new TSlipRc();
            // setSlipRc returns the cursor's current row through All and also stores it in
            // ReadSlipRc. It is used to take PrevRc before any change and the changed state later.
            System.Func<SlipTable, TSlipRc> setSlipRc = delegate(SlipTable IndRc)
            {
                ReadSlipRc = IndRc.All;
                return ReadSlipRc;
            };

            // 納期、数量が変更されたら
            if (NewRc.NDate != OrgRc.NDate || NewRc.YDate != OrgRc.YDate || NewRc.KVol != OrgRc.KVol)
            {
                string NewPDate = "";

                #region 発注、支給、引当、出庫の修正と処理
                SlipTable dt = new SlipTable();
                // Rows are visited from the highest KBAN to the lowest, so after the loop NewPDate
                // holds the unshifted PDate of the lowest KBAN row. Every step after the loop,
                // including the YDate work and the logging, runs only when this query returns
                // rows.
                if (dt.GetSQLw("select * from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder,
                                    NewRc.PEda, "") + " and KBAN>0 order by KBAN desc"))
                {
                    // ApproveFlg lives across all rows. Once AutoApprove sets it, because the user
                    // confirmed clearing approval or config allowed it, later rows skip the
                    // confirmation dialog.
                    bool ApproveFlg = false;
                    do
                    {
                        // PrevRc is taken before any field changes, so it serves as the original
                        // for the status test and for AutoApprove.
                        PrevRc = setSlipRc(dt);

                        // 納期を変更する時は
                        if (NewRc.NDate != OrgRc.NDate)
                        {
                            // Each row's NDate is moved by IdouDateWithOutSide, using the old and
                            // new order NDate with the row's own vendor, rather than being
                            // overwritten with the order's date.
                            dt.NDate = Calendar.IdouDateWithOutSide(OrgRc.NDate, NewRc.NDate, dt.NDate, dt.Vendor);

                            // 最後にYDATEを再計算して登録する。
                            NewPDate = dt.PDate;
                            // NewPDate was read just before this shift, so it keeps the unshifted
                            // PDate for the comparison after the loop.
                            dt.PDate = Calendar.IdouDateWithOutSide(OrgRc.NDate, NewRc.NDate, dt.PDate, dt.Vendor);
                        }
                        if (NewRc.YDate != OrgRc.YDate)
                        {
                            // A changed YDate is copied unchanged to every row, not shifted.
                            dt.YDate = NewRc.YDate;
                        }
                        // 数量の変更は比率計算に稼ぐ。
                        if (NewRc.KVol != OrgRc.KVol && OrgRc.KVol != 0)
                        {
                            // Example: KeyVolume 30, OrgRc.KVol 10 and NewRc.KVol 15 give 30*15/10
                            // = 45. An OrgRc.KVol of 0 fails the condition, so the volumes are
                            // left as they are rather than divided by zero.
                            dt.KeyVolume = dt.KeyVolume * NewRc.KVol / OrgRc.KVol;
                            dt.KeyVolumeOriginal = dt.KeyVolumeOriginal * NewRc.KVol / OrgRc.KVol;
                            // 完了登録済みの場合があって、数量を0にしたらこうして
                            dt.DDate = "";
                            // Equal volumes, including both 0 when the quantity is set to 0, mark
                            // P with NewRc.DDate. With WeightVolume above 0, a larger KeyVolume
                            // gives MovingAverage 1 and a smaller one gives -1, both with H. When
                            // WeightVolume is 0 or less and the volumes differ, MovingAverage and
                            // PSumi are left as read.
                            if (dt.KeyVolume == dt.WeightVolume)
                            {
                                dt.MovingAverage = 0;
                                dt.DDate = NewRc.DDate;
                                dt.PSumi = "P";
                            }
                            else if (dt.WeightVolume > 0 && dt.KeyVolume > dt.WeightVolume)
                            {
                                dt.MovingAverage = 1;
                                dt.PSumi = "H";
                            }
                            else if (dt.WeightVolume > 0 && dt.KeyVolume < dt.WeightVolume)
                            {
                                dt.MovingAverage = -1;
                                dt.PSumi = "H";
                            }
                        }

                        //SCM hostシステム送信
                        if (AppStartup.Opt.SCM && (int)MentHost == (int)TMentHost.Yes &&
                            this.Db.GetIsSCM(dt.Vendor, ""))
                        {
                            // The host receives the row as it stands here, before the status,
                            // no-print, price reset and approval steps below change it.
                            TSlipRc rc = dt.All;
                            if (hostSender == null)
                                hostSender = new OrderDataExchange(TMailServerInfo.Host, this.config);
                            hostSender.SlipToHost(rc, null, true);
                        }

                        // 手配先もメンテで変わったら、Hへ
                        if (TextExtensions.In(PrevRc.PSumi, AppGlobals.cPSumiSet) && PrevRc.NDate != dt.NDate)
                        {
                            // Reached only when the row's previous PSumi is in cPSumiSet and its
                            // NDate actually moved. For Seiban orders the row becomes H only when
                            // MakeChouseiDenp is on or the edit itself switched PSumi to H. Other
                            // orders depend on whether the vendor changed and on the matching
                            // config flag, and DDate is cleared only under MakeMentSlipDenp.
                            if (AppStartup.Opt.Seiban && TextExtensions.In(NewRc.DoSeiban, AppGlobals.bs_SeibanSet))
                            {
                                if (config.MakeChouseiDenp || (OrgRc.PSumi != NewRc.PSumi && NewRc.PSumi == "H"))
                                {
                                    dt.PSumi = "H";
                                    dt.DDate = "";
                                }
                            }
                            else if (OrgRc.Vendor == NewRc.Vendor && config.MakeMentSlipDenp ||
                               OrgRc.Vendor != NewRc.Vendor && config.MakeNewVendorSlipDenp)
                            {
                                dt.PSumi = "H";
                                if (config.MakeMentSlipDenp)
                                {
                                    dt.DDate = "";
                                }
                            }
                        }
                        // This runs after the status logic, so a no-print vendor ends up as P with
                        // today's date and WeightVolume equal to KeyVolume, overriding any H set
                        // above.
                        if (this.Db.IsNoPrintVendor(dt.Vendor, dt.Bumo, dt.DoMultiplicity))
                        {
                            dt.DDate = AppGlobals.Today19S;
                            dt.PSumi = "P";
                            dt.WeightVolume = dt.KeyVolume;
                        }

                        // Skipped when NoMentTankaJika is true, leaving the row's price fields as
                        // read.
                        if (!NoMentTankaJika)
                        {
                            AutoReSetSlipFromTankTbl(ref dt);
                        }
                        if (FromProjForProccesCount)
                        {
                            // Compares PrevRc with the row as changed so far; setSlipRc also
                            // refreshes ReadSlipRc here.
                            calcHelper.CountHenkouSlipForProjTorikomi(PrevRc, setSlipRc(dt), false);
                        }
                        TorikRc = dt.All;
                        // GKU comes from the row's vendor and PrevRc is the original. AutoApprove
                        // may round TorikRc's Price and KVol, but only ApproveKey, ApproveDate and
                        // Approver are written back.
                        if (AutoApprove(this.Db.GetGku(dt.Vendor, true), dt.DoMultiplicity, PrevRc, ref TorikRc, ref ApproveFlg))
                        {
                            dt.ApproveKey = TorikRc.ApproveKey;
                            dt.ApproveDate = TorikRc.ApproveDate;
                            dt.Approver = TorikRc.Approver;
                        }
                        dt.Update(false, "", false, true);
                    }
                    while (dt.Next());
                    // 納期の最後を取得し、NewRcの日付と異なる場合はNewRcのPDATEを変更する
                    if (TextExtensions.isNotNull(NewPDate) && NewPDate != dt.PDate)
                    {
                        // The order's PDate follows the rows only if it equalled the unshifted row
                        // PDate, equalled the original PDate, or the original had none. A PDate
                        // set by hand to something else is kept. For example, if NewRc.PDate
                        // equalled NewPDate and the row moved, NewRc.PDate takes the row's new
                        // PDate.
                        if (NewPDate == NewRc.PDate || NewPDate == OrgRc.PDate || TextExtensions.isNull(OrgRc.PDate))
                        {
                            NewRc.PDate = dt.PDate;
                            if (Db != null)
                            {
                                // Db here is the method parameter, not this.Db; when it is null
                                // there is no editor to keep in step.
                                Db.PDate = NewRc.PDate;
                            }
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(25230), InfMsg + MessageTranslator.TransMsg(31549) + "=" + Calendar.CutYYMMDD(NewRc.PDate), true);
                        }
                    }
                    // 日付を変えて、切支指であれば手配日付は丸めない。ただし、切支指の納期が変わったとき。
                    if (AppStartup.Opt.Seiban && TextExtensions.In(NewRc.DoSeiban, AppGlobals.bs_SeibanSet) &&
                            TextExtensions.NotIn(NewRc.PSumi, AppGlobals.cPSumiSet))
                    {
                        // Applies only to Seiban orders whose PSumi is outside cPSumiSet, and only
                        // when NDate or PDate changed. The calendar number comes from the original
                        // Bumo.
                        if (NewRc.NDate != OrgRc.NDate || NewRc.PDate != OrgRc.PDate)
                        {
                            int CaleNo = this.Db.GetCaleNo(OrgRc.Bumo);
                            // If the stored YDate equals what CalcYDate gives for the original
                            // dates, it is treated as computed and recomputed for the new dates.
                            // Otherwise it is kept unless it passes the limit worked out below.
                            if (OrgRc.YDate == Calendar.CalcYDate(OrgRc.PDate, OrgRc.NDate, this.Db.GetDenpPattern(OrgRc.Vendor), ItemRc.DRate, CaleNo))
                            {
                                NewRc.YDate = Calendar.CalcYDate(NewRc.PDate, NewRc.NDate, this.Db.GetDenpPattern(NewRc.Vendor), ItemRc.DRate, CaleNo);
                            }
                            else
                            {
                                // The limit starts at the new PDate. With a JCode, the lowest-KBAN
                                // row's NDATE (or its PDATE under MakeDenpByPDate) is located with
                                // CaleFind and advanced by DRate through CaleOiage. The limit is
                                // lowered to that date when it is earlier.
                                string LastYouDate = NewRc.PDate;
                                if (TextExtensions.isNotNull(NewRc.JCode))
                                {
                                    // NewPDate is reused to hold this lookup's result, replacing
                                    // the value used above.
                                    if (!config.MakeDenpByPDate)
                                        NewPDate = this.Db.GetStr("select NDATE from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0 order by KBAN asc");
                                    else
                                        NewPDate = this.Db.GetStr("select PDATE from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0 order by KBAN asc");
                                    bool TateJun;
                                    int NewY = Calendar.CaleFind(NewPDate, -1, out TateJun);
                                    NewY = Calendar.CaleOiage(NewY, ItemRc.DRate, CaleNo);
                                    // Dates are compared as strings, so this depends on a date
                                    // format that sorts in date order.
                                    if (LastYouDate.CompareTo(Calendar.GetDate(NewY)) > 0)
                                    {
                                        LastYouDate = Calendar.GetDate(NewY);
                                    }
                                }
                                // A YDate later than the limit is recomputed from the new dates;
                                // an earlier or equal one is kept.
                                if (NewRc.YDate.CompareTo(LastYouDate) > 0)
                                {
                                    NewRc.YDate = Calendar.CalcYDate(NewRc.PDate, NewRc.NDate, this.Db.GetDenpPattern(NewRc.Vendor), ItemRc.DRate, CaleNo);
                                }
                            }
                            if (Db != null)
                            {
                                Db.YDate = NewRc.YDate;
                            }
                            if (TextExtensions.isNotNull(NewRc.JCode))
                            {
                                // With a JCode, the new YDate is also written to every KBAN>0 row
                                // of the order.
                                this.Db.ExeSQL("update " + AppStartup.SlipTbl + " set YDATE=" + this.Db.MojiIns(NewRc.YDate) +
                                    this.Db.SetInputDate(false) + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0");
                            }
                            // The order's Hiki rows get both PDATE and NDATE set to the order's
                            // new PDate.
                            this.Db.ExeSQL("update " + AppStartup.HikiTbl + " set PDATE=" + this.Db.MojiIns(NewRc.PDate)
                                    + ",NDATE= " + this.Db.MojiIns(NewRc.PDate) + this.Db.SetInputDate(false) +
                                    " where PORDER=" + this.Db.MojiIns(NewRc.POrder) +
                                    " and PEDA=" + NewRc.PEda.ToString());
                        }
                    }
                    // With IsPInpt and DoLogWriteSlip 1, the rows are read again after all updates
                    // and each is logged as a modification, with the same current record passed as
                    // both the before and after values.
                    if (IsPInpt && config.DoLogWriteSlip == 1)
                    {
                        SlipTable rs = new SlipTable();
                        if (rs.GetSQL(" select * from " + AppStartup.SlipTbl + " where  " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0 "))
                        {
                            do
                            {
                                rs.InsertLogATrn(rs.All, rs.All, TDMode.Modi);
                            } while (rs.Next());
                        }
                    }
                }
                #endregion
            }
        }

        ///<summary>EDIT 分割でＺ発のとき出庫を作る</summary>
        public void MakeKoutByBunkatu(ref TSlipRc NewRc, TMentHost MentHost, bool FromProjForProccesCount = false,
                             bool FromPlanBunkatu = false, SlipTable SlipKouteiBunkatuMotoData = null)
        {
            if (calcHelper == null)
                calcHelper = new AllocationManager(AppStartup.Network);

            TSlipRc ReadSlipRc = new TSlipRc();
            System.Func<SlipTable, TSlipRc> setSlipRc = delegate(SlipTable IndRc)
            {
                ReadSlipRc = IndRc.All;
                return ReadSlipRc;
            };

            #region eda行目を行目にして劣後がある場合行目になった親を全力投球する処理
            // Nothing happens unless the call comes from a plan split, NewRc.KBan is 0, NewRc has
            // a JCode and SlipKouteiBunkatuMotoData holds rows.
            if (FromPlanBunkatu && NewRc.KBan == 0 && TextExtensions.isNotNull(NewRc.JCode) && TextExtensions.isNotNull(SlipKouteiBunkatuMotoData) && SlipKouteiBunkatuMotoData.RecordCount > 0)
            {
                SlipTable dt = new SlipTable();
                TSlipRc BunkatuKatSlip;
                TSlipRc BChousei;
                TWorkRc BWorkRc = new TWorkRc();
                WorkTable WorkDt = new WorkTable();
                decimal KatKVol = 0;
                // Eda is the branch the split came from. Rows are read from that branch and
                // inserted under NewRc.PEda.
                int Eda = SlipKouteiBunkatuMotoData.ProcessBranch;
                if (dt.GetSQLw("select * from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEStr(NewRc.POrder, Eda, "") + " and KBAN>0 order by KBAN desc"))
                {
                    bool ApproveFlg = false;
                    do
                    {
                        // Two snapshots of the same row are taken. BunkatuKatSlip keeps the row's
                        // current KVol for the difference below, and BChousei becomes the new row.
                        BunkatuKatSlip = setSlipRc(dt);
                        BChousei = setSlipRc(dt);
                        // The new row keeps the source row's KBAN and other fields but moves to
                        // NewRc's branch.
                        BChousei.PEda = NewRc.PEda;

                        // Furyou comes from the work row for the step's WCode. If none is found,
                        // BWorkRc keeps the value it already had.
                        if (WorkDt.GetSQL("select * from " + AppStartup.WorkTbl + " where WCODE=" + Db.MojiIns(BChousei.WCode)))
                        {
                            BWorkRc = WorkDt.All;
                        }
                        // Looks up the same KBAN in the split source data to get its planned KVOL.
                        System.Data.DataRow[] dr = SlipKouteiBunkatuMotoData.Table.Select(" PORDER=" +
                                                              Db.MojiInsS(NewRc.POrder) + " and PEDA=" + Eda.ToString() + " and KBAN=" +
                                                              BChousei.KBan.ToString());

                        if (dr.Length > 0)
                        {
                            // Example: KatKVol 120, row KVol 100 and Furyou 5 pass 20 and 0.95 to
                            // Waru, and the result goes through RoundVolume. A KatKVol below the
                            // row's KVol gives a negative first argument, which the comment below
                            // allows for.
                            KatKVol = Calendar.ConvD(dr[0]["KVOL"]);
                            // 計画で調整数がマイナスの場合の考慮入り
                            BChousei.KVol = Calendar.RoundVolume(Calendar.Waru(KatKVol - BunkatuKatSlip.KVol, (1 - BWorkRc.Furyou * 0.01m)));
                        }
                        else
                        {
                            // Without a matching source row, the whole NewRc.KVol is used with the
                            // same Furyou factor.
                            BChousei.KVol = Calendar.RoundVolume(Calendar.Waru(NewRc.KVol, (1 - BWorkRc.Furyou * 0.01m)));
                        }

                        // KVol0 is derived from the adjusted KVol with the same Furyou.
                        BChousei.KVol0 = Calendar.FuryouNasiVol(BChousei.KVol, BWorkRc.Furyou);

                        // Volume and status fields are reset so the new row starts with no
                        // progress recorded.
                        BChousei.HVol = 0;
                        BChousei.Ema = 0;
                        BChousei.PSumi = "";
                        BChousei.DDate = "";
                        BChousei.WVol = 0;

                        // Same no-print override as in MentKoutNew, applied to the new row.
                        if (Db.IsNoPrintVendor(BChousei.Vendor, BChousei.Bumo, BChousei.DoFukusuu))
                        {
                            BChousei.DDate = AppGlobals.Today19S;
                            BChousei.PSumi = "P";
                            BChousei.WVol = BChousei.KVol;
                        }

                        AutoReSetSlipFromTankTbl(ref BChousei);

                        // Approval is cleared, so AutoApprove takes its unapproved branch. The row
                        // is approved only when the amount rules allow it, and otherwise stays
                        // unapproved.
                        BChousei.ApproveKey = "";
                        BChousei.ApproveDate = "";
                        BChousei.Approver = "";
                        BunkatuKatSlip = BChousei;
                        if (AutoApprove(Db.GetGku(dt.Vendor, true), dt.DoMultiplicity, BChousei, ref BunkatuKatSlip, ref ApproveFlg))
                        {
                            BChousei.ApproveKey = BunkatuKatSlip.ApproveKey;
                            BChousei.ApproveDate = BunkatuKatSlip.ApproveDate;
                            BChousei.Approver = BunkatuKatSlip.Approver;
                        }

                        //SCM hostシステム送信
                        if (AppStartup.Opt.SCM && (int)MentHost == (int)TMentHost.Yes &&
                            Db.GetIsSCM(dt.Vendor, ""))
                        {
                            // Unlike MentKoutNew, the host here receives the row after approval
                            // has been decided.
                            if (hostSender == null)
                                hostSender = new OrderDataExchange(TMailServerInfo.Host, this.config);
                            hostSender.SlipToHost(BChousei, null, true);
                        }
                        dt.Insert(BChousei, TDMode.New, true, false, false);
                        if (FromProjForProccesCount)
                        {
                            // Counts inserted rows in a global total only when called for project
                            // import.
                            AppGlobals.ProjTorikomiSlipAddCount++;
                        }
                    }
                    while (dt.Next());
                }
            }
            #endregion
        }

        /// <summary>
        /// メンテで納期、数量が変更された時に工程の伝票へ反映する。
        /// </summary>
        /// <param name="NewRc">今回のもの</param>
        /// <param name="OrgRc">元のもの</param>
        /// <param name="Db"></param>
        /// <param name="ItemRc"></param>
        /// <param name="MentHost"></param>
        /// <param name="InfMsg"></param>
        /// <param name="IsPInpt">特注からインプットに入って来たらtrue</param>
        /// <param name="FromProjForProccesCount"></param>
        /// <param name="NoMentTankaJika"></param>
        public void MentKout(ref TSlipRc NewRc, TSlipRc OrgRc, DataRowEditor Db, TItemMemoryRc ItemRc, TMentHost MentHost, string InfMsg,
            bool IsPInpt = false, bool FromProjForProccesCount = false, bool NoMentTankaJika = false)
        {
            // Forwards every argument unchanged to MentKoutNew.
            MentKoutNew(ref NewRc, OrgRc, Db, ItemRc, MentHost, InfMsg, IsPInpt, FromProjForProccesCount, NoMentTankaJika);
        }

        ///<summary>伝票に品目、部署の情報をセットする。</summary>
        ///<param name="RetNoErr">カレンダー外の日付でもエラーにしない</param>
        public TSlipRc SetSlip(TSlipRc rc, TItemMemoryRc ItemRc, TSectRc SectRc, bool RetNoErr, out bool CaleOk)
        {
            // When the quantity is 0, POrder is missing, both dates are missing, the item code is
            // missing or the section Bumo is missing, the method returns rc unchanged with CaleOk
            // true.
            if (rc.KVol == 0 || TextExtensions.isNull(rc.POrder) || (TextExtensions.isNull(rc.NDate) && TextExtensions.isNull(rc.PDate)) ||
                TextExtensions.isNull(ItemRc.Code) || TextExtensions.isNull(ItemRc.Code) || TextExtensions.isNullBumo(SectRc.Bumo))
            {
                CaleOk = true;
                return rc;
            }
            if (TextExtensions.isNull(rc.PDate))
            {
                // Only a missing date is derived; when both are present neither changes.
                // GetOiageDate sets CaleOk, and RetNoErr governs dates outside the calendar.
                rc.PDate = Calendar.GetOiageDate(rc.NDate, rc.KVol, ItemRc, SectRc, RetNoErr, out CaleOk);
            }
            else if (TextExtensions.isNull(rc.NDate))
            {
                // NDate is derived from PDate by passing the negated CalcKouki result, so a result
                // of 3 is passed as -3.
                decimal KkTmp = Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, rc.KVol);
                rc.NDate = Calendar.GetOiageDate(rc.PDate, -KkTmp,
                                        SectRc.CaleN, ItemRc.DoSeiban, RetNoErr, out CaleOk, false);
            }
            CaleOk = true;
            // YDate is computed once both dates are present, using the vendor's pattern and the
            // section calendar.
            rc.YDate = Calendar.CalcYDate(rc.PDate, rc.NDate, Db.GetDenpPattern(rc.Vendor), ItemRc.DRate, SectRc.CaleN);
            rc.ODate = rc.NDate;
            rc.DoFukusuu = ItemRc.DoMultiple;
            rc.DoSeiban = ItemRc.DoSeiban;
            rc.DoRirekiOya = ItemRc.DoRirekiOya;
            rc.DoRirekiKo = ItemRc.DoRirekiKo;
            // Bumo always comes from the item. The item's vendor replaces rc.Vendor only when
            // TankaH is nonzero; otherwise the caller's vendor stays.
            rc.Bumo = ItemRc.Bumo;
            // 支給計画とかでの部署指定をずらす
            if (ItemRc.TankaH != 0)
                rc.Vendor = ItemRc.Vendor;
            rc.NextBumo = ItemRc.NextBumo;
            rc.Hokan = ItemRc.Hokan;
            rc.JCode = ItemRc.JCode;
            rc.KoutHiki = ItemRc.KoutHiki;
            rc.WCode = "NONE";
            // PickKu is copied only for item values 1, 3 or 13; any other value leaves rc.PickKu
            // as passed.
            if (TextExtensions.In(ItemRc.PickKu, new int[] { 1, 3, 13 }))
            {
                rc.PickKu = ItemRc.PickKu;
            }
            rc.Rate = SectRc.Rate;
            if (TextExtensions.isNotNull(SectRc.Curre))
            {
                // The subquery finds the latest TDATE not after the slip's NDate for the section's
                // currency, and the rate of that row is read. A section without a currency gives
                // rate 1.
                rc.CRate = Db.GetDcm("select c.CRATES from " + AppStartup.CurrTbl + " c," +
                  "(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where CURRE=" + Db.MojiIns(SectRc.Curre) +
                  " and TDATE<=" + Db.MojiIns(rc.NDate) + " group by CURRE) c2 " +
                  " where c.CURRE=c2.CURRE and c.TDATE=c2.TDATE");
            }
            else
            {
                rc.CRate = 1;
            }

            // Prices are read with the section's Gku after the rates are set.
            ReadJikaTankForSlip(SectRc.Gku, ref rc, true, false, false);
            // クライアントコードをセットしないと....訳わかりませんね
            if (TextExtensions.isNull(rc.VCode))
                rc.VCode = rc.Code;
            return rc;
        }

        /// <summary>
        /// SetSlip。ただし、手配先部署(SectVRc)も読み直して返す。
        /// </summary>
        /// <param name="rc">自社の納期等を書いている伝票Rc</param>
        /// <param name="ItemRc"></param>
        /// <param name="SectBRc">部署</param>
        /// <param name="SectVRc">発生部署(手配先)</param>
        /// <param name="RetNoErr"></param>
        public TSlipRc SetSlipSeib(TSlipRc rc, TItemMemoryRc ItemRc, TSectRc SectBRc, ref TSectRc SectVRc, bool RetNoErr, bool FromProj=false)
        {

            // Same early-return test as SetSlip, but with no calendar flag to report.
            if (rc.KVol == 0 || TextExtensions.isNull(rc.POrder) || (TextExtensions.isNull(rc.NDate) && TextExtensions.isNull(rc.PDate)) ||
                TextExtensions.isNull(ItemRc.Code) || TextExtensions.isNull(ItemRc.Code) || TextExtensions.isNullBumo(SectBRc.Bumo))
            {
                return rc;
            }

            string strCRateField;
            if (TextExtensions.isNull(rc.PDate))
            {
                decimal KkTmp = Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, rc.KVol);
                // Both missing-date cases use OiageDate on SectBRc.CaleN with the CalcKouki
                // result: KkTmp to derive PDate from NDate, -KkTmp to derive NDate from PDate.
                rc.PDate = Calendar.OiageDate(rc.NDate, KkTmp, SectBRc.CaleN);
            }
            else if (TextExtensions.isNull(rc.NDate))
            {
                decimal KkTmp = Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, rc.KVol);
                rc.NDate = Calendar.OiageDate(rc.PDate, -KkTmp, SectBRc.CaleN);
            }
            // 空白のところは、呼びだし側で好きにしてくださいってことで。
            rc.YDate = Calendar.CalcYDate(rc.PDate, rc.NDate, Db.GetDenpPattern(rc.Vendor), ItemRc.DRate, SectBRc.CaleN);
            rc.ODate = rc.NDate;
            rc.DoFukusuu = ItemRc.DoMultiple;
            rc.DoSeiban = ItemRc.DoSeiban;
            rc.DoRirekiOya = ItemRc.DoRirekiOya;
            rc.DoRirekiKo = ItemRc.DoRirekiKo;
            rc.Bumo = ItemRc.Bumo;
            // The item's vendor is always used here, unlike SetSlip, which applies it only for a
            // nonzero TankaH.
            rc.Vendor = ItemRc.Vendor;
            rc.Hokan = ItemRc.Hokan;
            rc.JCode = ItemRc.JCode;
            rc.Note = ItemRc.Note;
            // KoutHiki is copied only when KouteiType is 1 or 2.
            if (TextExtensions.In(config.KouteiType, new int[] { 1, 2 }))
            {
                rc.KoutHiki = ItemRc.KoutHiki;
            }
            rc.WCode = "NONE";
            if (TextExtensions.In(ItemRc.PickKu, new int[] { 1, 3, 13 }))
            {
                rc.PickKu = ItemRc.PickKu;
            }
            // Prices are read with the Gku of SectVRc as passed in, before SectVRc may be reloaded
            // below.
            ReadJikaTankForSlip(SectVRc.Gku, ref rc, true, FromProj, false);
            // If SectVRc is not rc.Vendor's section, it is reloaded and returned to the caller by
            // ref. A missing section calls Err.Exit, except for DefProjBumo, where SectVRc stays
            // as passed.
            if (SectVRc.Bumo != rc.Vendor)
            {
                SectionTable BumonDt = new SectionTable();
                if (BumonDt.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + Db.MojiIns(rc.Vendor)))
                {
                    SectVRc = BumonDt.All;
                }
                else if (rc.Vendor != config.DefProjBumo)   // プロジェクト全員登録の部署なら
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33645));
                }
            }

            if (TextExtensions.isNull(rc.VCode))
                rc.VCode = rc.Code;
            // Rate is taken after any reload, so it belongs to rc.Vendor's section when that
            // section was found.
            rc.Rate = SectVRc.Rate;
            strCRateField = "";
            // UseCRateF selects which rate column the query below reads.
            if (config.UseCRateF)
            {
                strCRateField = "CRATEF";
            }
            else
            {
                strCRateField = "CRATES";
            } 
            if (TextExtensions.isNotNull(SectVRc.Curre) )
            {
                // The selected value is a CASE on c.COPE. With '/', the rate is negated, so 150
                // becomes -150. With any other COPE, a rate of 0 becomes 1 and other rates are
                // kept. The row is the one with the latest TDATE not after NDate.
                rc.CRate = Db.GetDcm("select " + Db.SQL.Case("c.COPE", " when '/' then c." + strCRateField +" * -1 ", Db.SQL.Case("c."+ strCRateField ," when 0 then 1", "c."+ strCRateField)) + " from " + AppStartup.CurrTbl + " c," +
                  "(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where CURRE=" + Db.MojiIns(SectVRc.Curre) +
                  " and TDATE<=" + Db.MojiIns(rc.NDate) + " group by CURRE) c2 " +
                  " where c.CURRE=c2.CURRE and c.TDATE=c2.TDATE");
            }
            else
            {
                rc.CRate = 1;
            }
            // Same no-print override as the other methods, with WVol set to KVol.
            if (Db.IsNoPrintVendor(rc.Vendor, rc.Bumo, rc.DoFukusuu))
            {
                rc.PSumi = "P";
                rc.DDate = AppGlobals.Today19S;
                rc.WVol = rc.KVol;
            }        

            return rc;
        }

        /// <summary>
        /// 作業マスタのリードタイムと工期から手配日付、納期を計算する。
        /// </summary>
        /// <param name="Slip">出庫伝票</param>
        /// <param name="BaseDate">基準日付</param>
        /// <param name="PDate">手配日付</param>
        /// <param name="NDate">納期</param>
        private void ComputeDeliveryDates(SlipTable Slip, string BaseDate, ref string PDate, ref string NDate)
        {
            bool TateJun;
            int Y = 0;
            int CaleNo;
            WorkTable WorkDt = new WorkTable();

            // The start index comes from BaseDate through CaleFind with +2; CaleNo comes from the
            // slip's vendor.
            Y = Calendar.CaleFind(BaseDate, +2, out TateJun);

            CaleNo = Db.GetCaleNo(Slip.Vendor);
            WorkDt.GetSQL(" select KOUKI,LEAD,TANIKOUKI from " + AppStartup.WorkTbl + " where WCODE = " + Db.MojiIns(Slip.WCode));
            // The PDate index is the start advanced by the work row's Lead on the vendor calendar.
            Y = Calendar.CaleOiage(Y, WorkDt.Lead, CaleNo);

            // CanNotPastPDate1_NDate2Kout 0 clamps neither date. A value of 1 clamps both PDate
            // and NDate to TodayPoint, and any other nonzero value clamps only PDate. For example,
            // with 2 and Y before today, PDate becomes today while NDate is built from the
            // unclamped Y.
            if (config.CanNotPastPDate1_NDate2Kout == 0)
            {
                PDate = Calendar.GetDate(Y);
            }
            else
            {
                if (Y > AppGlobals.TodayPoint)
                {
                    PDate = Calendar.GetDate(Y);
                }
                else
                {
                    PDate = Calendar.GetDate(AppGlobals.TodayPoint);
                }
            }
            // The NDate index continues from the unclamped PDate index, advanced by CalcKouki on
            // the slip's KeyVolume.
            Y = Calendar.CaleOiage(Y, Calendar.CalcKouki(WorkDt.PeriodCode, 0, WorkDt.TaniKouki, Slip.KeyVolume), CaleNo);
            if (config.CanNotPastPDate1_NDate2Kout != 1)
            {
                NDate = Calendar.GetDate(Y);
            }
            else
            {
                if (Y > AppGlobals.TodayPoint)
                {
                    NDate = Calendar.GetDate(Y);
                }
                else
                {
                    NDate = Calendar.GetDate(AppGlobals.TodayPoint);
                }
            }
        }


        ///<summary>メンテのために増設</summary>
        public void SetHikiHokanFromSlip(TSlipRc OrgRc, string NewHikiHokan)
        {
            // Hiki rows for the order, branch and WCode with PICKKU 2, 3, 12 or 13 are grouped, so
            // each loop pass handles one combination of code, Hokan, kind, flags and PDATE with a
            // summed PICKVOL.
            HikiTable HikiDt = new HikiTable();
            // 引当集計テーブル
            if (HikiDt.GetSQL("select PORDER,PEDA,WCODE,CODE,HOKAN,PICKKU,DOFUKUSUU,DOSEIBAN,DORIREKIKO,PDATE,sum(PICKVOL) " +
                    "as PICKVOL from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEWStr(OrgRc.POrder, OrgRc.PEda, OrgRc.WCode,
                    "") + " and PICKKU in(2,3,12,13) group by PORDER,PEDA,WCODE,CODE,HOKAN,PICKKU,DOFUKUSUU,DOSEIBAN,DORIREKIKO,PDATE"))
            {
                new PickBusiness();
                // Kensuu counts pick rows deleted for kinds 12/13 and HokKen those for kinds 2/3.
                // Each count drives one closing message.
                int Kensuu = 0;
                int HokKen = 0;
                do
                {
                    string BumonWhere = "";
                    // BumonWhere narrows the later Hiki update to DOFUKUSUU 0, 1 or 2 when
                    // SetPickSakiVendor is on and DoMultiplicity is in NotMultiHikiSet; otherwise
                    // it adds nothing.
                    if (config.SetPickSakiVendor && TextExtensions.In(HikiDt.DoMultiplicity, AppGlobals.NotMultiHikiSet))
                    {
                        BumonWhere = Db.AndPlus("DOFUKUSUU in (0,1,2)");
                    }
                    // For kinds 12/13 with a summed PickVol of 0 or less, the pick table is
                    // untouched and only the Hiki rows move to the new Hokan.
                    if (TextExtensions.In(HikiDt.PickKu, new int[] { 12, 13 }))
                    {
                        // 引当数量ミタされば弾く
                        if (HikiDt.PickVol > 0)
                        {
                            // A nonzero DoSeiban or DoRirekiKo pools an error and returns at once.
                            // Err.Return and the closing messages are not reached, and groups
                            // already handled keep their updates.
                            if (HikiDt.DoSeiban != 0 || HikiDt.DoRirekiKo != 0)
                            {
                                if (config.SetPickSakiVendor)
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(36976));
                                }
                                else
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(36977));
                                }
                                return;
                            }
                            // Pick rows for this order, branch, code and Hokan are deleted only if
                            // none has PACTVOL above 0. Otherwise an error naming the code and
                            // order is pooled and the loop ends: later groups are skipped, earlier
                            // updates stay, and Err.Return still runs.
                            if (Db.GetInt("select count(*) from " + AppStartup.PickTbl + " where " +
                              Db.MakePOrderECodeStr(HikiDt.POrder, HikiDt.ProcessBranch, HikiDt.Code, "") + " and HOKAN=" + Db.MojiIns(HikiDt.Hokan) +
                              " and PACTVOL>0") == 0)
                            {
                                Kensuu += Db.ExeSQL("delete from " + AppStartup.PickTbl + " where " +
                                  Db.MakePOrderECodeStr(HikiDt.POrder, HikiDt.ProcessBranch, HikiDt.Code, "") + " and HOKAN=" + Db.MojiIns(HikiDt.Hokan));
                            }
                            else
                            {
                                if (config.SetPickSakiVendor && TextExtensions.In(HikiDt.DoMultiplicity, AppGlobals.NotMultiHikiSet))
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(36978) + "\r\n" + Db.MakeCodePOrderEMsg(HikiDt.Code, HikiDt.POrder, HikiDt.ProcessBranch));
                                }
                                else
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(36979) + "\r\n" + Db.MakeCodePOrderEMsg(HikiDt.Code, HikiDt.POrder, HikiDt.ProcessBranch));
                                }
                                break;
                            }
                        }
                        // Moves kinds 12/13 to the new Hokan and zeroes PICKVOL in the same
                        // update.
                        Db.ExeSQL("update " + AppStartup.HikiTbl + " set HOKAN=" + Db.MojiIns(NewHikiHokan) +
                          ",PICKVOL=0" + Db.SetInputDate(false) + " where " + Db.MakePOrderEWStr(HikiDt.POrder, HikiDt.ProcessBranch, HikiDt.WCode, "") +
                          " and PICKKU in(12,13)" + BumonWhere);
                    }
                    else if (TextExtensions.In(HikiDt.PickKu, new int[] { 2, 3 }))
                    {
                        // Kinds 2/3 check pick rows by code and Hokan only, not by order, and only
                        // those dated on or before the group's PDATE.
                        if (Db.GetInt("select count(*) from " + AppStartup.PickTbl + " where CODE=" + Db.MojiIns(HikiDt.Code) + " and HOKAN=" +
                          Db.MojiIns(HikiDt.Hokan) + " and PICKKU in(2,3) and PACTVOL>0 and PICKDATE<=" + Db.MojiIns(HikiDt.PDate)) == 0)
                        {
                            HokKen += Db.ExeSQL("delete from " + AppStartup.PickTbl + " where CODE=" + Db.MojiIns(HikiDt.Code) + " and HOKAN=" +
                              Db.MojiIns(HikiDt.Hokan) + " and PICKKU in(2,3) and PICKDATE<=" + Db.MojiIns(HikiDt.PDate));
                        }
                        else
                        {
                            if (config.SetPickSakiVendor && TextExtensions.In(HikiDt.DoMultiplicity, AppGlobals.NotMultiHikiSet))
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(36978) + "\r\n" + Db.MakeCodePOrderEMsg(HikiDt.Code, HikiDt.POrder, HikiDt.ProcessBranch));
                            }
                            else
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(36979) + "\r\n" + Db.MakeCodePOrderEMsg(HikiDt.Code, HikiDt.POrder, HikiDt.ProcessBranch));
                            }
                            break;
                        }
                        // Kinds 2/3 move to the new Hokan but keep their PICKVOL.
                        Db.ExeSQL("update " + AppStartup.HikiTbl + " set HOKAN=" + Db.MojiIns(NewHikiHokan) +
                          "" + Db.SetInputDate(false) + " where " + Db.MakePOrderEWStr(HikiDt.POrder, HikiDt.ProcessBranch, HikiDt.WCode, "") +
                          " and PICKKU in(2,3)" + BumonWhere);
                    }
                } while (HikiDt.Next());
                AppStartup.Err.Return();
                // The messages appear only when TextReadWrite is false, and only for the kinds
                // whose deletions occurred.
                if (!AppGlobals.TextReadWrite)
                {
                    if (Kensuu > 0)
                    {
                        Calendar.MsgS(MessageTranslator.TransMsg(36980) + "\r\n\r\n" + MessageTranslator.TransMsg(36981) + "\r\n" + MessageTranslator.TransMsg(45393));
                    }
                    if (HokKen > 0)
                    {
                        Calendar.MsgS(MessageTranslator.TransMsg(36983) + "\r\n\r\n" + MessageTranslator.TransMsg(36984) + "\r\n" + MessageTranslator.TransMsg(45394) + "\r\n" + MessageTranslator.TransMsg(36986));
                    }
                }
            }
        }

        /// <summary>
        /// 承認処理をかける。
        /// </summary>
        /// <param name="NewRc"></param>
        public void WriteApprove(ref TSlipRc NewRc, string Approver = "AutoAprvd")
        {
            // ApproveKey is EncodeStr, with 5, of Code, Price, KVol, NDate and Vendor joined
            // together. A change to any of them changes the input string, which is why AutoApprove
            // rebuilds the key when only NDate moves.
            NewRc.ApproveDate = Db.TodayInputDate(false, false).ToString();
            NewRc.ApproveKey = Calendar.EncodeStr(NewRc.Code + Calendar.ConvS(NewRc.Price, false) + Calendar.ConvS(NewRc.KVol, false) +
                NewRc.NDate + NewRc.Vendor, 5);
            NewRc.Approver = Approver;
        }

        /// <summary>
        /// 自動承認かける処理をここに集める。
        /// 金額で切ることと、変更がかかった場合のみの区別、新規追加時に切る処理を追加したり、共通化しました。
        /// </summary>
        /// <param name="GKU"></param>
        /// <param name="Dofukusuu"></param>
        /// <param name="OrgRc"></param>
        /// <param name="NewRc"></param>
        public bool AutoApprove(int GKU, int Dofukusuu, TSlipRc OrgRc, ref TSlipRc NewRc, ref bool DoApprove, bool DoErr = true)
        {
            bool Ret = false;

            // Returns false and leaves NewRc untouched when all three approval settings are off.
            if (!config.DSyounin && !config.DSyouninSikyu && !config.DSyouninSyanai)
            {
                return Ret;
            }

            #region GFETrnAppのAppDidEndで条件追加をして、フラグを立ててる。新規登録を連続で行い、NEWを手動で押すと自動承認になってしまったため。
            // The global SkipAutoApprove flag also returns false before anything changes.
            if (AppGlobals.SkipAutoApprove)
            {
                return Ret;
            }
            #endregion
            // DVol is Calendar.Large of KVol and WVol. Example: Price 100, DVol 10, DTime 50,
            // STime 2 and Rate 3 give 1000 + (50 + 20) * 3 = 1210 before CalcGaku applies CRate.
            decimal DVol = Calendar.Large(NewRc.KVol, NewRc.WVol);
            decimal spr = System.Math.Abs(NewRc.Price * DVol + (NewRc.DTime + NewRc.STime * DVol) * NewRc.Rate);
            spr = Calendar.CalcGaku(spr, NewRc.CRate);
            // ChgVendorFuKo is true only when vendor, KVol and Price are all unchanged from OrgRc.
            bool ChgVendorFuKo = OrgRc.Vendor == NewRc.Vendor && OrgRc.KVol == NewRc.KVol && OrgRc.Price == NewRc.Price;

            // Trailing zeros after a decimal point are trimmed, so "12.500" becomes "12.5" and
            // "12.0" becomes "12". On MSSQL, or when a point remains, Price is reformatted to
            // PeriodTanka places. spr above was computed from the values before this rounding.
            if (config.PeriodTanka > 0)
            {
                string stmp = Calendar.ConvS(NewRc.Price, true);
                if (stmp.Contains(".") && stmp.EndsWith("0"))
                {
                    stmp = stmp.TrimEnd('0');
                    if (stmp.EndsWith("."))
                        stmp = stmp.TrimEnd('.');
                    NewRc.Price = Calendar.ConvD(stmp);
                }
                if (Db.DBType == TDBType.MSSQLType || stmp.Contains("."))
                {
                    NewRc.Price = Calendar.ConvD(Calendar.FormatDcm(Calendar.MakeNonConmaFormat(config.PeriodTanka), NewRc.Price));
                }
            }
            // Same trimming and reformatting for KVol, using PeriodVol.
            if (config.PeriodVol > 0)
            {
                string stmp = Calendar.ConvS(NewRc.KVol, true);
                if (stmp.Contains(".") && stmp.EndsWith("0"))
                {
                    stmp = stmp.TrimEnd('0');
                    if (stmp.EndsWith("."))
                        stmp = stmp.TrimEnd('.');
                    NewRc.KVol = Calendar.ConvD(stmp);
                }
                if (Db.DBType == TDBType.MSSQLType || stmp.Contains("."))
                {
                    NewRc.KVol = Calendar.ConvD(Calendar.FormatDcm(Calendar.MakeNonConmaFormat(config.PeriodVol), NewRc.KVol));
                }
            }

            // An empty ApproveKey means the slip is unapproved. For Dofukusuu other than 5, it is
            // approved when spr is within DSyougaku and either GKU is 0 with DSyounin or GKU is 1
            // with DSyouninSyanai. When no rule matches, NewRc is left unapproved and false is
            // returned.
            if (TextExtensions.isNull(NewRc.ApproveKey))
            {
                // 通常部署                                （部署照会ないからsaveで処理を）
                if (Dofukusuu != 5 && spr <= config.DSyougaku)
                {
                    if (GKU == 0 && config.DSyounin || GKU == 1 && config.DSyouninSyanai)
                    {
                        WriteApprove(ref NewRc, "AutoAprvd");
                        Ret = true;
                    }
                }
                // 支給での承認                           （部署照会ないからsaveで処理を）
                if (Dofukusuu == 5 && config.DSyouninSikyu)
                {
                    // For Dofukusuu 5, a positive price is checked by spr. Otherwise the absolute
                    // value of GetSTumiPrice times DVol is checked against the same DSyougaku
                    // limit.
                    if (NewRc.Price > 0)                //増し支給とか引取支給含む
                    {
                        if (spr <= config.DSyougaku)
                        {
                            WriteApprove(ref NewRc, "AutoAprvd");
                            Ret = true;
                        }
                    }
                    else if (System.Math.Abs(Db.GetSTumiPrice(NewRc.Code, NewRc.Bumo, 5) * DVol) <= config.DSyougaku)
                    {
                        WriteApprove(ref NewRc, "AutoAprvd");
                        Ret = true;
                    }
                }
            }
            else if ((config.DNoukihen && OrgRc.NDate != NewRc.NDate) & ChgVendorFuKo)
            {
                // Already approved, DNoukihen on, NDate changed and nothing else: the approver and
                // approval date are kept, and the key is rebuilt with the new NDate.
                NewRc.ApproveDate = OrgRc.ApproveDate;
                NewRc.ApproveKey = Calendar.EncodeStr(NewRc.Code + Calendar.ConvS(NewRc.Price, false) + Calendar.ConvS(NewRc.KVol, false) +
                    NewRc.NDate + NewRc.Vendor, 5);
                NewRc.Approver = OrgRc.Approver;
                Ret = true;
            }
            else if ((spr <= config.DSyougaku && Dofukusuu != 5) || (Dofukusuu == 5 &&
                    System.Math.Abs(Db.GetSTumiPrice(NewRc.Code, NewRc.Bumo, 5) * DVol) <= config.DSyougaku))
            {
                // Already approved and within the limit: the slip is re-approved as AutoAprvd
                // without the GKU and DSyounin checks of the unapproved branch.
                WriteApprove(ref NewRc, "AutoAprvd");
                Ret = true;
            }
            else if (OrgRc.NDate != NewRc.NDate || !ChgVendorFuKo)     //  日付を変えた場合はここに飛ぶ。単価、数量、取引先を変えればここに飛ぶ。
            {
                // Over the limit with a changed value: a new record, one whose OrgRc.Code is
                // empty, simply loses its approval.
                if (TextExtensions.isNull(OrgRc.Code))
                {
                    NewRc.ApproveDate = "";
                    NewRc.ApproveKey = "";
                    NewRc.Approver = "";
                    Ret = true;
                }
                else if ((config.DSyouninHenkou == 0) || (config.DSyouninHenkou == 1 && (DoApprove || Calendar.MsgDlg(MessageTranslator.TransMsg(37502) + "\r\n" +
                                                                                      MessageTranslator.TransMsg(37503)))))
                {
                    // DSyouninHenkou 0 clears approval silently. A value of 1 clears it when
                    // DoApprove is already true or the user confirms the dialog. DoApprove is then
                    // set, so later calls sharing the flag skip the dialog.
                    NewRc.ApproveDate = "";
                    NewRc.ApproveKey = "";
                    NewRc.Approver = "";
                    DoApprove = true;
                    Ret = true;
                }
                else
                {
                    // A refused change with DoErr calls CancelProc for DSyouninHenkou 1 and Exit
                    // for any other value; without DoErr it only shows the message. Either way it
                    // returns false with approval untouched.
                    if (DoErr)
                    {
                        if (config.DSyouninHenkou == 1)
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(37504));
                        }
                        else
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(37505));
                        }
                    }
                    else
                    {
                        if (config.DSyouninHenkou == 1)
                        {
                            Calendar.MsgS(MessageTranslator.TransMsg(37504));
                        }
                        else
                        {
                            Calendar.MsgS(MessageTranslator.TransMsg(37505));
                        }
                    }
                    return false;
                }
            }
            // An approved slip over the limit with nothing changed, other than the DNoukihen case,
            // reaches here with false and keeps its approval.
            return Ret;
        }
    }
}

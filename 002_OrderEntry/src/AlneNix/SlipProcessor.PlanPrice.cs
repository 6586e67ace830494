/*
 * Keeps per-period quantity columns (PV followed by a calendar index) in the table named by
 * AppStartup.SeikTbl, whose rows are keyed by CODE, SKUBU, BUMO and NEXTBUMO, and fills unit
 * price, tax and process time on slip records. MentSeik is the main entry point; MentSeikforRece,
 * MentSeikIdou and MentSeikVol are simpler variants that only add, move or shift a quantity with a
 * single UPDATE. ReadJikaTank and ReadJikaTankForSlip look up a unit price and a process time.
 * They decide from config and the slip's DoFukusuu and Vendor whether a missed lookup is an error.
 * AutoReSetSlipFromTankTbl runs ReadJikaTankForSlip and copies the result back onto a slip record,
 * or onto a SlipTable through its All record.
 */
namespace AlneNix
{
    public partial class SlipProcessor
    {
        /// <summary>
        /// Adds NewVol to the PV column for NewDate's calendar period. SKUBU 0 rows outside the
        /// seiban set with a positive NewVol go through a loaded SeikTable record so that
        /// SalesConfirm and SalesDetailConfirm can move forward. Every other case is a direct
        /// UPDATE. When WithZenk is set and dSKubu is 0, the same amount is also added to the
        /// matching SKUBU 1 row. DoDateCheck is not read in this method.
        /// </summary>
        public void MentSeik(string dCode, string dBumo, string dNextBumo, string dHokan, int dSKubu, decimal NewVol, string NewDate, int dDoFukusuu, int dDoSeiban, bool DoDateCheck, bool AddMode, bool WithZenk, bool MentSDkaku)
        {
            // A zero quantity changes nothing, so the method returns before any lookup or error is
            // raised.
            if (NewVol == default(decimal))
                return;
            int Gx;
            bool NoUse;
            bool IsZenkei = dSKubu == 0 & WithZenk;
            string SKubuTitle = Calendar.GetSKubuTitle(dSKubu);
            string UMsg;
            // EMsg is the shared context text (code, BUMO, NEXTBUMO, SKUBU title, date, quantity)
            // attached to every error and log entry below.
            string EMsg = MessageTranslator.TransMsg(575) + dCode + MessageTranslator.TransMsg(250) + dBumo + MessageTranslator.TransMsg(31490) + dNextBumo + MessageTranslator.TransMsg(31491) + SKubuTitle + MessageTranslator.TransMsg(31492) + Calendar.ShowDateFormat(NewDate) + MessageTranslator.TransMsg(20) + NewVol;
            var tmpSRc = default(TItemMemoryRc);
            // With no NEXTBUMO, both BUMO and NEXTBUMO are resolved from the storage location,
            // overwriting the dBumo passed in.
            if (TextExtensions.isNull(dNextBumo))
            {
                if (TextExtensions.isNull(dHokan))
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(39301), "", EMsg);
                if (!Db.GetBumoNextBumoFromHokan(dCode, dHokan, dDoFukusuu, out dBumo, out dNextBumo))
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31494), "", EMsg);
            }

            // Gx is the calendar period index for NewDate. Processing goes on only when Gx is at
            // least 1 and the NoUse flag comes back true.
            Gx = Calendar.CaleFindNr(NewDate, -1, out NoUse);
            if (Gx < 1)
                return;
            if (!NoUse)
                return;
            // The item record read here supplies DoSeiban for the next test and DRate and the
            // expiry fields for the detail-confirm calculation further down.
            AppStartup.LedgerDb.GetItemRc(dCode, dBumo, ref tmpSRc, "", true);
            // When the caller's seiban flag is in bs_SeibanSet but the item's own flag is not, no
            // quantity is recorded.
            if (TextExtensions.NotIn(tmpSRc.DoSeiban, AppGlobals.bs_SeibanSet) && TextExtensions.In(dDoSeiban, AppGlobals.bs_SeibanSet))
                return;
            var tk = new SeikTable();
            string UWhere = " where CODE=" + Db.QuoteValue(dCode) + " and SKUBU=" + dSKubu + " and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo);
            string ks = "*";
            // new int[1] holds only 0, so the full row ("*") is loaded only for non-seiban SKUBU 0
            // calls. Those are the only calls that later read SalesConfirm and the PV fields from
            // tk. Other calls only need to know that the row exists.
            if (TextExtensions.In(dDoSeiban, AppGlobals.bs_SeibanSet) || TextExtensions.NotIn(dSKubu, new int[1]))
                ks = "CODE";
            // When the row is missing, a negative quantity outside AddMode ends with Err.Exit.
            // Otherwise an empty row is inserted so that the UPDATEs below have a target.
            if (!tk.GetSQL(@"Select " + ks + @" from " + AppStartup.SeikTbl + UWhere))
            {
                if (!AddMode && NewVol < decimal.Zero)
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(31496), EMsg);
                else
                {
                    InsertSeik(tk, dCode, dBumo, dNextBumo, dHokan, dSKubu, dDoFukusuu, dDoSeiban);
                    {
                        var withBlock = tk;
                        // After an insert the full row is read back only when it is needed for the
                        // record-based path below.
                        if (ks == "*")
                            withBlock.GetSQL(@"select * from " + AppStartup.SeikTbl + " where CODE=" + Db.QuoteValue(dCode) + " and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo) + " and SKUBU=" + dSKubu);
                    }
                }
            }

            // The record path covers non-seiban, SKUBU 0 and positive NewVol. Negative quantities,
            // seiban rows and other SKUBU values take the plain UPDATE in the else branch.
            if (!TextExtensions.In(dDoSeiban, AppGlobals.bs_SeibanSet) && dSKubu == 0 && NewVol > decimal.Zero)
            {
                // Only a period later than the current SalesConfirm needs the record path. An
                // earlier or equal period is added with a plain UPDATE.
                if (Gx > tk.SalesConfirm & NoUse)
                {
                    bool Canceled = false;
                    if (!config.PermitMoveToOverMikakuValOnSlip)
                    {
                        // Unless config allows it, any nonzero quantity already sitting in a
                        // period after SalesConfirm up to Gx blocks the move. For example, with
                        // SalesConfirm 3 and Gx 6, periods 4, 5 and 6 are checked.
                        for (int Gkj = tk.SalesConfirm + 1, loopTo = Gx; Gkj <= loopTo; Gkj++)
                        {
                            if (tk.GetPV(Gkj) != 0)
                            {
                                if (AppGlobals.TextReadWrite)
                                    UMsg = MessageTranslator.TransMsg(33074) + "\r\n" + MessageTranslator.TransMsg(33075);
                                else
                                    UMsg = MessageTranslator.TransMsg(33076) + "\r\n" + MessageTranslator.TransMsg(33077);
                                AppStartup.Err.Pool(UMsg, "", EMsg);
                                tk.CancelEdit();
                                Canceled = true;
                            }
                        }
                    }

                    // NewVol is positive here, so this only trips when the stored period value is
                    // already negative by more than NewVol.
                    if (tk.GetPV(Gx) + NewVol < 0M)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(31499), "", EMsg + MessageTranslator.TransMsg(31500) + tk.GetPV(Gx) + MessageTranslator.TransMsg(31501) + NewVol);
                        tk.CancelEdit();
                    }
                    else if (!Canceled)
                    {
                        // SalesConfirm moves forward to the new period. SalesDetailConfirm follows
                        // at once only when MentSDkaku is set.
                        tk.SalesConfirm = Gx;
                        if (MentSDkaku & Gx > tk.SalesDetailConfirm)
                            tk.SalesDetailConfirm = Gx;
                        int GkCale;
                        // GkCale is a calendar index for the detail-confirm point. It is derived
                        // from today's point and the item's DRate, either through
                        // Db.ComputeSDKakuPoint or by moving back DRate periods on the BUMO's
                        // calendar and keeping the larger of that and the current
                        // SalesDetailConfirm.
                        if (config.MakeDenpByPDate)
                            GkCale = Db.ComputeSDKakuPoint(AppGlobals.TodayPoint, tk.All, tmpSRc.DRate, tmpSRc.ExpiryPeriod, tmpSRc.ExpiryPeriod2, tmpSRc.TaniKouki, Db.GetCaleNo(tk.Bumo));
                        else
                            GkCale = Calendar.Large(Calendar.CaleOiageDenp(AppGlobals.TodayPoint, -tmpSRc.DRate, Db.GetCaleNo(tk.Bumo)), tk.SalesDetailConfirm);
                        // The point is capped at Maxb, the highest period index.
                        // SalesDetailConfirm is only raised, never lowered, and never above
                        // SalesConfirm. For example, with SalesConfirm 6, SalesDetailConfirm 2 and
                        // GkCale 8, it becomes 6.
                        GkCale = Calendar.Small(GkCale, AppGlobals.Maxb);
                        if (tk.SalesDetailConfirm < GkCale)
                            tk.SalesDetailConfirm = Calendar.Small(GkCale, tk.SalesConfirm);
                        // The quantity is added on the record and written with Post, together with
                        // the input date.
                        tk.SetPV(Gx, tk.GetPV(Gx) + NewVol);
                        Db.SetTodayInputDate(tk, false, false);
                        tk.Post();
                    }
                }
                else
                {
                    // Within the already confirmed range the quantity is added in SQL without
                    // reading the row.
                    string Gsw = " where CODE=" + Db.QuoteValue(dCode) + " and SKUBU=0 and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo);
                    string Gk = " PV" + Gx;
                    Db.ExeSQL("update " + AppStartup.SeikTbl + " set " + Gk + "=" + Gk + "+" + Db.ParenthesizeNumber(NewVol) + Db.SetInputDate(false) + Gsw);
                }
            }
            else
            {
                string Gsw = " where CODE=" + Db.QuoteValue(dCode) + " and SKUBU=" + dSKubu + " and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo);
                string IDankSet = "";
                string Gk = " PV" + Gx;
                // Only a decrease can take the stored value below zero, so only a decrease
                // re-reads the current period value first.
                if (NewVol < decimal.Zero)
                {
                    if (Db.GetDcm("select " + Gk + " from " + AppStartup.SeikTbl + Gsw) + NewVol < decimal.Zero)
                    {
                        // A shortfall on a date before today is only logged at level 1 and the
                        // UPDATE still runs. A shortfall on today or later ends with Err.Exit.
                        if (string.Compare(NewDate, AppGlobals.Today19S) < 0)
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(33641) + "\r\n" + MessageTranslator.TransMsg(43515) + "\r\n" + MessageTranslator.TransMsg(43516) + "\r\n" + EMsg);
                        else
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(33641) + "\r\n" + MessageTranslator.TransMsg(33642) + "\r\n" + MessageTranslator.TransMsg(33080), EMsg);
                    }
                }
                else if (TextExtensions.In(dDoSeiban, AppGlobals.bs_SeibanSet) && dSKubu == 0)
                {
                    bool NP;
                    int GOP = Calendar.CaleFindStart(AppGlobals.Today19S, 2, out NP);
                    int Gy = Db.GetCaleNo(dBumo);
                    int Gow = Calendar.CaleOiageDenp(GOP, -Db.GetInt("select DKAKU from " + AppStartup.ItemTbl + " where CODE=" + Db.QuoteValue(dCode) + " and BUMO=" + Db.QuoteValue(dBumo)), Gy);
                    IDankSet = ",SKAKU=" + AppGlobals.Maxb + ",SDKAKU=" + Gow;
                }

                Db.ExeSQL("update " + AppStartup.SeikTbl + " set " + Gk + "=" + Gk + "+" + Db.ParenthesizeNumber(NewVol) + IDankSet + Db.SetInputDate(false) + Gsw);
            }

            // IsZenkei mirrors a SKUBU 0 change into the SKUBU 1 row. The row is inserted when it
            // is missing, and a result below zero is pooled as an error instead of being written.
            if (IsZenkei)
            {
                string Gsw = " where CODE=" + Db.QuoteValue(dCode) + " and SKUBU=1 and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo);
                string Gk = " PV" + Gx;
                // This reuses tk and loads only the one PV column, so GetPV(Gx) below reads that
                // column.
                if (!tk.GetSQL("Select " + Gk + " from " + AppStartup.SeikTbl + Gsw))
                    InsertSeik(tk, dCode, dBumo, dNextBumo, dHokan, 1, dDoFukusuu, dDoSeiban);
                if (tk.GetPV(Gx) + NewVol < 0M)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(31499), "", EMsg + MessageTranslator.TransMsg(31502) + tk.GetPV(Gx) + MessageTranslator.TransMsg(31501) + NewVol);
                }
                else
                {
                    Db.ExeSQL("update " + AppStartup.SeikTbl + " set " + Gk + "=" + Gk + "+" + Db.ParenthesizeNumber(NewVol) + Db.SetInputDate(false) + Gsw);
                }
            }

            // Err.Return runs after all the steps above. The in-memory cache from chngMemoryHub is
            // then cleared so that later reads see the changed rows.
            AppStartup.Err.Return();
            chngMemoryHub.SeikMemoryClearMemory();
        }

        /// <summary>
        /// Applies a receipt to two SKUBU buckets, each in AddMode. SLevel 1 updates only SKUBU 5
        /// with CVol on CDate, SLevel 3 only SKUBU 3 with KVol on HDate, and SLevel 0 updates both.
        /// Any other SLevel does nothing.
        /// </summary>
        public void MentSeikforRece(string dCode, string dBumo, string dNextBumo, string dNouba, int SLevel, decimal CVol, string CDate, decimal KVol, string HDate, int dDoFukusuu, int dDoSeiban)
        {
            if (TextExtensions.In(SLevel, new int[2] { 0, 1 }))
                MentSeik(dCode, dBumo, dNextBumo, dNouba, 5, CVol, CDate, dDoFukusuu, dDoSeiban, false, true, false, false);
            if (TextExtensions.In(SLevel, new int[2] { 0, 3 }))
                MentSeik(dCode, dBumo, dNextBumo, dNouba, 3, KVol, HDate, dDoFukusuu, dDoSeiban, false, true, false, false);
        }

        /// <summary>
        /// Moves NewVol from OrgDate's period to NewDate's period in one UPDATE. If either date
        /// lookup reports false, nothing happens. A period index outside 1..Maxb drops only its own
        /// side. For example, with OrgPointer 3, NewPointer 5 and NewVol 10, PV3 is reduced and PV5
        /// is raised by 10.
        /// </summary>
        public void MentSeikIdou(string dCode, string dBumo, string dNextBumo, string dHokan, int dSKubu, decimal NewVol, string OrgDate, string NewDate)
        {
            bool UNouban;
            int OrgPointer = Calendar.CaleFind(OrgDate, 0, out UNouban);
            if (!UNouban)
                return;
            int NewPointer = Calendar.CaleFind(NewDate, 0, out UNouban);
            if (!UNouban)
                return;
            string OrgSA = "";
            string NewSA = "";
            if (OrgPointer >= 1 && OrgPointer <= AppGlobals.Maxb)
                OrgSA = "PV" + OrgPointer + "=PV" + OrgPointer + "-" + Db.ParenthesizeNumber(NewVol);
            if (NewPointer >= 1 && NewPointer <= AppGlobals.Maxb)
                NewSA = "PV" + NewPointer + "=PV" + NewPointer + "+" + Db.ParenthesizeNumber(NewVol);
            // When both sides were dropped, the joined SET list is empty and no UPDATE is sent.
            string UCol = Calendar.BetweenAddStr(",", OrgSA, NewSA);
            if (TextExtensions.isNull(UCol))
                return;
            string UWhere = " where CODE=" + Db.QuoteValue(dCode) + " and SKUBU=" + dSKubu + " and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo);
            Db.ExeSQL("update " + AppStartup.SeikTbl + " set " + UCol + Db.SetInputDate(false) + UWhere);
        }

        /// <summary>
        /// Adds sa, which may be negative, to the PV column for NewDate's period, with no range or
        /// negativity checks. It returns when the date lookup flag is false or the index is not
        /// positive.
        /// </summary>
        public void MentSeikVol(string dCode, string dBumo, string dNextBumo, int dSKubu, decimal sa, string NewDate)
        {
            bool NoUse;
            int Gu = Calendar.CaleFind(NewDate, -1, out NoUse);
            if (!NoUse || Gu <= 0)
                return;
            string Gk = "PV" + Gu;
            string GWQ = Gk + "=" + Gk + "+" + Db.ParenthesizeNumber(sa);
            string UWhere = " where CODE=" + Db.QuoteValue(dCode) + " and SKUBU=" + dSKubu + " and BUMO=" + Db.QuoteValue(dBumo) + " and NEXTBUMO=" + Db.QuoteValue(dNextBumo);
            Db.ExeSQL("update " + AppStartup.SeikTbl + " set " + GWQ + Db.SetInputDate(false) + UWhere);
        }

        /// <summary>
        /// Returns false only when kb is past the highest existing KBan for po/pe and that last
        /// KBan has a nonzero JITU+JITU0. A positive total also appends a message to ErrMsg. kb of
        /// 0 or less, or a negative MaxKBan, always returns true. For example, with kb 4, MaxKBan 3
        /// and a total of 12, it returns false.
        /// </summary>
        public bool ChekLastKBanJitu(int kb, string po, int pe, ref string ErrMsg, string betu = "")
        {
            if (kb > 0)
            {
                int MaxKBan = AppStartup.LedgerDb.GetMaxKBan(po, pe, true);
                if (MaxKBan >= 0 && kb > MaxKBan)
                {
                    decimal GX8 = AppStartup.LedgerDb.GetDcm("select JITU+JITU0 from " + AppStartup.SActTbl + " where " + AppStartup.LedgerDb.MakePOrderEKStr(po, pe, MaxKBan, ""));
                    if (GX8 > decimal.Zero)
                        ErrMsg = TextExtensions.AddLine(ErrMsg, MessageTranslator.TransMsg(31503) + "\r\n" + MessageTranslator.TransMsg(31504));
                    return GX8 == decimal.Zero;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the unit price when Gku9 is 0 or SerachTankShanai is on, and the process time
        /// when Gku9 is 1 or SerachJikaShagai is on. Both lookups can run. The method returns false
        /// only when DoCheckItem is set, neither lookup found anything, DoFukusuu is outside
        /// SikyuuSet and Vendor is not DefProjVendor. That is also the case that calls Err.Exit.
        /// </summary>
        public bool ReadJikaTank(int Gku9, ref TSlipRc NewRc, bool DoCheckItem)
        {
            bool TankIsFound = false;
            var tb = new ProcessTimeTable();
            decimal tPrice = -1m;
            decimal tTax = -1m;
            if (Gku9 == 0 || config.SerachTankShanai)
            {
                // Vendor, VCode, Hokan and Code are passed by ref, so they can be changed by the
                // lookup even when no price is copied.
                TankIsFound = Db._GetVendorVCodeTanka(ref NewRc.Code, NewRc.KBan, NewRc.Bumo, out tPrice, ref NewRc.Vendor, out NewRc.CRate, NewRc.WCode, ref NewRc.VCode, ref NewRc.Hokan, NewRc.NDate, NewRc.YDate, NewRc.KVol, NewRc.Ema, out tTax, TUseVCodeMode.cNoUseVCode, default, false, out int LR, true, 1, true);
                // Price, Tax and TID are copied only when the lookup returned a positive row id.
                // This applies for a numbered KBan, no JCode, or SumSyousaiPrice off. A detail
                // line with a JCode under summed pricing keeps its price.
                if (NewRc.KBan != 0 || !TextExtensions.isNotNull(NewRc.JCode) || !config.SumSyousaiPrice)
                {
                    if (LR > 0)
                    {
                        NewRc.TID = LR;
                        NewRc.Price = tPrice;
                        NewRc.Tax = tTax;
                    }
                }
            }

            if (Gku9 == 1 || config.SerachJikaShagai)
            {
                if (TextExtensions.NotIn(NewRc.DoFukusuu, AppGlobals.SikyuuSet))
                {
                    if (tb.FindJika(NewRc.Code, NewRc.Vendor, NewRc.WCode))
                    {
                        TankIsFound = true;
                        // DTime follows the same JCode/KBan rule as the price. STime is always
                        // taken when a time row is found.
                        if (NewRc.KBan != 0 || !TextExtensions.isNotNull(NewRc.JCode) || !config.SumSyousaiTime)
                            NewRc.DTime = tb.DTime;
                        NewRc.STime = tb.STime;
                    }
                }
            }

            // Whenever this error branch is not taken, the lookup counts as found, so the return
            // below is true.
            if (DoCheckItem && !TankIsFound && TextExtensions.NotIn(NewRc.DoFukusuu, AppGlobals.SikyuuSet) && NewRc.Vendor != config.DefProjVendor)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31505) + "\r\n" + MessageTranslator.TransMsg(33643) + "\r\n" + Db.MakeCodePOrderEKMsg(NewRc.Code, NewRc.POrder, NewRc.PEda, NewRc.KBan) + MessageTranslator.TransMsg(13928) + NewRc.Vendor);
            }
            else
                TankIsFound = true;

            return TankIsFound | TextExtensions.In(NewRc.DoFukusuu, AppGlobals.SikyuuSet) | NewRc.Vendor == config.DefProjVendor;
        }

        /// <summary>
        /// Same lookups as ReadJikaTank, but a missed lookup clears the price and tax or the two
        /// times. How a miss is reported depends on config per unit price or process time, and per
        /// direct or FromProj entry. ReturnFoundJikaTanka makes the method return the raw found
        /// flags instead of a forced true.
        /// </summary>
        public bool ReadJikaTankForSlip(int Gku9, ref TSlipRc NewRc, bool DoCheckItem, bool FromProj = false, bool ReturnFoundJikaTanka = false)
        {
            bool TankIsFound = false;
            bool JikaIsFound = false;
            bool Exited = false;
            var tb = new ProcessTimeTable();
            decimal tPrice = -1m;
            decimal tTax = -1m;
            string UMsg = "";
            string UMsg1 = "";
            if (Gku9 == 0 || config.SerachTankShanai)
            {
                TankIsFound = Db._GetVendorVCodeTanka(ref NewRc.Code, NewRc.KBan, NewRc.Bumo, out tPrice, ref NewRc.Vendor, out NewRc.CRate, NewRc.WCode, ref NewRc.VCode, ref NewRc.Hokan, NewRc.NDate, NewRc.YDate, NewRc.KVol, NewRc.Ema, out tTax, TUseVCodeMode.cNoUseVCode, default, false, out int LR, true, 1, DoCheckItem);
                if (NewRc.KBan != 0 || !TextExtensions.isNotNull(NewRc.JCode) || !config.SumSyousaiPrice)
                {
                    if (LR > 0)
                    {
                        NewRc.TID = LR;
                        NewRc.Price = tPrice;
                        NewRc.Tax = tTax;
                    }
                }

                if (!TankIsFound)
                {
                    NewRc.Price = default(decimal);
                    NewRc.Tax = default(decimal);
                }
            }

            if (Gku9 == 1 || config.SerachJikaShagai)
            {
                if (TextExtensions.NotIn(NewRc.DoFukusuu, AppGlobals.SikyuuSet))
                {
                    JikaIsFound = tb.FindJika(NewRc.Code, NewRc.Vendor, NewRc.WCode);
                    if (JikaIsFound)
                    {
                        if (NewRc.KBan != 0 || !TextExtensions.isNotNull(NewRc.JCode) || !config.SumSyousaiTime)
                            NewRc.DTime = tb.DTime;
                        NewRc.STime = tb.STime;
                    }
                    else
                    {
                        NewRc.DTime = default(decimal);
                        NewRc.STime = default(decimal);
                    }
                }
            }

            if (DoCheckItem)
            {
                // A miss counts only when the lookup for Gku9's own kind failed and the other kind
                // either was not searched or also failed.
                if (Gku9 == 0 && !TankIsFound && (!config.SerachJikaShagai || !JikaIsFound) || Gku9 == 1 && !JikaIsFound && (!config.SerachTankShanai || !TankIsFound))
                {
                    if (TextExtensions.NotIn(NewRc.DoFukusuu, AppGlobals.SikyuuSet) && NewRc.Vendor != config.DefProjVendor)
                    {
                        // The check is skipped only when TextReadWrite and IsLogicNasiTextRead are
                        // both true.
                        if (!AppGlobals.TextReadWrite | !AppGlobals.IsLogicNasiTextRead)
                        {
                            if (Gku9 == 0 && !config.SerachJikaShagai)
                                UMsg1 = MessageTranslator.TransMsg(43110) + "\r\n" + Db.MakeCodePOrderEKMsg(NewRc.Code, NewRc.POrder, NewRc.PEda, NewRc.KBan) + MessageTranslator.TransMsg(13928) + NewRc.Vendor + "\r\n\r\n";
                            else if (Gku9 == 1 && !config.SerachTankShanai)
                                UMsg1 = MessageTranslator.TransMsg(43112) + "\r\n" + Db.MakeCodePOrderEKMsg(NewRc.Code, NewRc.POrder, NewRc.PEda, NewRc.KBan) + MessageTranslator.TransMsg(13928) + NewRc.Vendor + "\r\n\r\n";
                            else
                                UMsg1 = MessageTranslator.TransMsg(31505) + "\r\n" + Db.MakeCodePOrderEKMsg(NewRc.Code, NewRc.POrder, NewRc.PEda, NewRc.KBan) + MessageTranslator.TransMsg(13928) + NewRc.Vendor + "\r\n\r\n";
                            // UMsg is the title of the config setting that controls this check,
                            // shown to the user so they can find it.
                            if (Gku9 == 0)
                            {
                                if (!FromProj)
                                    UMsg = AppStartup.Pipeline.TankaCheckForTourokuSlip.Title;
                                else
                                    UMsg = AppStartup.Pipeline.FromProjTankaCheckForTourokuSlip.Title;
                            }
                            else if (!FromProj)
                                UMsg = AppStartup.Pipeline.JikaCheckForTourokuSlip.Title;
                            else
                                UMsg = AppStartup.Pipeline.FromProjJikaCheckForTourokuSlip.Title;
                            // A setting value of 1 is a hard stop through Err.Exit. A value of 2
                            // asks for confirmation, with no dialog in text read/write mode, and
                            // exits when Calendar.MsgDlgNo returns false. Any other value lets the
                            // slip through.
                            if (Gku9 == 0 && (!FromProj && TextExtensions.In(config.TankaCheckForTourokuSlip, new int[1] { 1 }) || FromProj && TextExtensions.In(config.FromProjTankaCheckForTourokuSlip, new int[1] { 1 })) || Gku9 != 0 && (!FromProj && TextExtensions.In(config.JikaCheckForTourokuSlip, new int[1] { 1 }) || FromProj && TextExtensions.In(config.FromProjJikaCheckForTourokuSlip, new int[1] { 1 })))
                            {
                                AppStartup.Err.Exit(UMsg1 + "※" + MessageTranslator.TransMsg(40470) + "=｢" + UMsg + "｣");
                                Exited = true;
                            }
                            else if (Gku9 == 0 && (!FromProj && TextExtensions.In(config.TankaCheckForTourokuSlip, new int[1] { 2 }) || FromProj && TextExtensions.In(config.FromProjTankaCheckForTourokuSlip, new int[1] { 2 })) || Gku9 != 0 && (!FromProj && TextExtensions.In(config.JikaCheckForTourokuSlip, new int[1] { 2 }) || FromProj && TextExtensions.In(config.FromProjJikaCheckForTourokuSlip, new int[1] { 2 })))
                            {
                                if (!AppGlobals.TextReadWrite && !Calendar.MsgDlgNo(UMsg1 + MessageTranslator.TransMsg(42024) + "\r\n\r\n\r\n※" + MessageTranslator.TransMsg(40470) + "=｢" + UMsg + "｣"))
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(22929));
                                    Exited = true;
                                }
                            }
                        }
                    }
                }
            }

            // Without an exit and without ReturnFoundJikaTanka, both flags are forced true, so the
            // method returns true. After an exit it returns false unless DoFukusuu is in SikyuuSet
            // or Vendor is DefProjVendor.
            if (!Exited)
            {
                if (ReturnFoundJikaTanka)
                {
                    return TankIsFound | JikaIsFound;
                }
                else
                {
                    TankIsFound = true;
                    JikaIsFound = true;
                }
            }

            return TankIsFound | JikaIsFound | TextExtensions.In(NewRc.DoFukusuu, AppGlobals.SikyuuSet) | NewRc.Vendor == config.DefProjVendor;
        }

        /// <summary>
        /// Refreshes a slip's price, tax, times, codes and rate from the lookup without any item
        /// check. The Gku9 value comes from the slip's BUMO. A changed price or STime appends a
        /// marker text to SysNote. When neither lookup finds anything, only the tax is recomputed
        /// from the existing price and quantity.
        /// </summary>
        public void AutoReSetSlipFromTankTbl(ref TSlipRc KoSlipRc)
        {
            var RC = KoSlipRc;
            if (ReadJikaTankForSlip(Db.GetGku(KoSlipRc.Bumo, true), ref RC, false, false, true))
            {
                // WCode and VCode are overwritten only when the lookup produced a value. An empty
                // VCode then falls back to the item code.
                if (TextExtensions.isNotNull(RC.WCode))
                    KoSlipRc.WCode = RC.WCode;
                if (TextExtensions.isNotNull(RC.VCode))
                    KoSlipRc.VCode = RC.VCode;
                KoSlipRc.TID = RC.TID;
                if (KoSlipRc.Price != RC.Price)
                {
                    KoSlipRc.Price = RC.Price;
                    KoSlipRc.SysNote = KoSlipRc.SysNote + MessageTranslator.TransMsg(31538);
                }

                KoSlipRc.Tax = RC.Tax;
                if (KoSlipRc.STime != RC.STime)
                {
                    KoSlipRc.STime = RC.STime;
                    KoSlipRc.SysNote = KoSlipRc.SysNote + MessageTranslator.TransMsg(31539);
                }

                KoSlipRc.DTime = RC.DTime;
                KoSlipRc.CRate = RC.CRate;
                if (TextExtensions.isNull(KoSlipRc.VCode))
                    KoSlipRc.VCode = KoSlipRc.Code;
            }
            else
            {
                string GYCS;
                // SearchTankDateHouhou chooses the tax date: 0 uses YDate, 1 uses NDate, and 2
                // uses the vendor's own TANKSEARCHKU in SectTbl with the same 0/1 meaning. Any
                // other value uses today.
                if (config.SearchTankDateHouhou == 0)
                    GYCS = KoSlipRc.YDate;
                else if (config.SearchTankDateHouhou == 1)
                    GYCS = KoSlipRc.NDate;
                else if (config.SearchTankDateHouhou == 2)
                {
                    int GJHO = Db.GetInt("select TANKSEARCHKU from " + AppStartup.SectTbl + " where BUMO=" + Db.QuoteValue(KoSlipRc.Vendor));
                    if (GJHO == 0)
                        GYCS = KoSlipRc.YDate;
                    else if (GJHO == 1)
                        GYCS = KoSlipRc.NDate;
                    else
                        GYCS = AppGlobals.Today19S;
                }
                else
                    GYCS = AppGlobals.Today19S;
                decimal GHT;
                // The tax is computed from the vendor, price, quantity and amount (KVol times
                // Price) as of the chosen date. Only the resulting tax value is written back.
                Db.GetTax(KoSlipRc.Vendor, 1, KoSlipRc.Price, KoSlipRc.KVol, KoSlipRc.KVol * KoSlipRc.Price, config.Tax, GYCS, out GHT, true);
                KoSlipRc.Tax = GHT;
            }
        }

        /// <summary>
        /// Runs the record overload on the table's All record, then copies each field that method
        /// can change back onto the SlipTable properties.
        /// </summary>
        public void AutoReSetSlipFromTankTbl(ref SlipTable KoSlipData)
        {
            var Rc = KoSlipData.All;
            AutoReSetSlipFromTankTbl(ref Rc);
            KoSlipData.TradeId = Rc.TID;
            KoSlipData.Price = Rc.Price;
            KoSlipData.Tax = Rc.Tax;
            KoSlipData.WCode = Rc.WCode;
            KoSlipData.VCode = Rc.VCode;
            KoSlipData.DTime = Rc.DTime;
            KoSlipData.STime = Rc.STime;
            KoSlipData.CRate = Rc.CRate;
            KoSlipData.SysNote = Rc.SysNote;
        }
    }
}

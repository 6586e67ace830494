/*
 * Validates, inserts and deletes receipt rows for the receipt entry form's exception mode, and
 * checks each field as it is edited. ExceptNewCheck runs field and database checks on an incoming
 * row, collecting problems through AppStartup.Err.Pool, and may add a missing price-table row.
 * ExceptNewAct then settles the order numbering and storage location on Records.NewRc, applies
 * stock with direction 1 and inserts the row. ExceptDelAct applies stock with direction -1 from
 * Records.OrgRc and then deletes the row. EachValidatingChk refreshes the item, section, customer
 * and currency records for each edited field before calling the resolver's checks, and uses
 * lastNoubaKey and lastRowIndex so that the lot-tracking block runs once per order and slip.
 */
namespace OrderEntry
{
    using System;
    using AlneNix;
    using System.Collections.Generic;
    public partial class ReceiptEntryForm : DataEntryForm
    {
        /// <summary>
        /// Checks one incoming row against required fields, linked-lot totals, date windows, time
        /// format, account class filters, the price table, zero quantity and the over-receipt
        /// percentage. Problems are pooled through AppStartup.Err.Pool rather than returned. The
        /// method reaches its end returning true, and it may also write the normalized time and the
        /// default account class back into both RActData and Records.NewRc.
        /// </summary>
        public bool ExceptNewCheck(RActTable RActData, TDMode DMode)
        {
            string
              sAKubu
              , CodeCCode
            ;
            decimal
              Cost
            ;

            // Cost must start at zero so that, when the quantity total d0 is zero, the percentage
            // test further down compares against 0 rather than an unset value.
            Cost = 0;
            // This call must run first, because later checks read Records.ItemRc (DoSeiban and
            // DefaultJKu) for this row's code, location, customer and date.
            itemResolver.SetRcs(RActData.Code, RActData.Hokan, RActData.Cust, RActData.FDate
                       , ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc
                     );

            SharedState.ErrF.Return();

            // 必須チェック
            if (TextExtensions.isNull(RActData.Cust))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(32729));
            }

            if (TextExtensions.isNull(RActData.Nouba))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(19520));
            }
            else
            {
                // The delivery destination must match a CUST in the customer table. An empty CNAME
                // is rejected the same way as a missing row, because isNull is applied to the
                // query result.
                if (TextExtensions.isNull(SqlHelper.GetStr("select CNAME from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.MojiIns(RActData.Nouba))))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(1567) + RActData.Nouba);
                }
            }

            if (TextExtensions.isNull(RActData.Code))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(62));
            }

            // 入力された「受入２」の数量がロット数量の合計と異なるものがあったらエラー
            if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.Modi, TDMode.MinusJitu }))
            {
                if (TextExtensions.In(RActData.AccountClass, "S", "V", "R"))
                {
                    if (TextExtensions.In(RActData.DoRirekiKo, new int[] { 1, 2 }) || Records.ItemRc.DoSeiban != 0)
                    {
                        int Bun;
                        Bun = RActData.Portion;
                        // In MinusJitu mode the portion is replaced by the highest BUN found in
                        // the link table for this order and slip, so the lot totals come from that
                        // portion rather than from the row's own one.
                        if (DMode == TDMode.MinusJitu)
                        {
                            Bun = SqlHelper.GetInt("select max(BUN) from " + AppStartup.LnkATbl + " where SORDER=" + SqlHelper.MojiIns(RActData.SOrder) + " and SEDA=" + RActData.SlipNumber.ToString());
                        }
                        decimal dTmp;
                        dTmp = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, Bun, ""));
                        // The row's OriginalUnitPrice must equal the sum of JITU0 over the linked
                        // lots. For example, a row of 10 against lots of 4 and 5 sums to 9 and
                        // pools an error that shows both values.
                        if (RActData.OriginalUnitPrice != dTmp)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(45268) + MessageTranslator.TransMsg(45269) + RActData.OriginalUnitPrice.ToString() + MessageTranslator.TransMsg(45270) + dTmp.ToString());
                        }
                        // Any linked lot row without an IPORDER is rejected, and so is any linked
                        // lot row stored at a different HOKAN than this row.
                        if (0 < SqlHelper.GetInt("select count(*) from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, Bun, "") + " and " + SqlHelper.IsNull("IPORDER", false)))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(45271));
                        }
                        if (0 < SqlHelper.GetInt("select count(*) from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, Bun, "") + " and HOKAN<>" + SqlHelper.MojiIns(RActData.Hokan)))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(45272));
                        }
                        // The date-order check is limited to New and Modi, and it uses the row's
                        // own Portion. The union joins S-sourced links to SActTbl and P-sourced
                        // links to PActTbl, keeping only those with a GDATE earlier than this
                        // row's FDate. When a row comes back, its GDate is shown in the error.
                        if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.Modi }))
                        {
                            DataRowEditor BMaster = new DataRowEditor();
                            if (BMaster.GetSQL(
                               SqlHelper.MakeUnionSQLStr("union all", new string[] {
                                            "select l.*,s.GDATE from " + AppStartup.LnkATbl + " l left join " + AppStartup.SActTbl + " s"
                                            + " on l.IPORDER=s.PORDER and l.IEDA=s.PEDA and l.IBUN=s.BUN"
                                            + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, RActData.Portion, "l.")
                                            + " and l.FROMPS=" + SqlHelper.MojiIns("S")
                                            + " and " + SqlHelper.IsNotNull("GDATE", false) + " and GDATE<" + SqlHelper.MojiIns(RActData.FDate)
                                          , "select l.*,p.GDATE from " + AppStartup.LnkATbl + " l left join " + AppStartup.PActTbl + " p"
                                            + " on l.IPORDER=p.PORDER and l.IEDA=p.PEDA and l.IBUN=p.BUN"
                                            + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, RActData.Portion, "l.")
                                            + " and l.FROMPS=" + SqlHelper.MojiIns("P")
                                            + " and " + SqlHelper.IsNotNull("GDATE", false) + " and GDATE<" + SqlHelper.MojiIns(RActData.FDate)
                                 }))
                            )
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(45273) + "\r\n" + MessageTranslator.TransMsg(45274) + UiMessages.ShowDateFormat(BMaster.GDate));
                            }
                        }
                    }
                }
            }

            // FDate is compared as a string with CompareTo, so it must be in a format that sorts
            // correctly as text. Dates before ZengetuStartDate are always rejected. The
            // prior-month and next-month limits apply only when their settings are true.
            if (RActData.FDate.CompareTo(SystemSettings.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorPriorMonth);
            }

            if (SystemSettings.NoInputLastMonthJitu == true && RActData.FDate.CompareTo(SystemSettings.TogetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorMonth);
            }

            if (SystemSettings.NoInputNextMonthJitu == true && RActData.FDate.CompareTo(SystemSettings.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotInputNextMonth);
            }

            // 時刻のフォーマットチェック
            if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.Modi }))
            {
                string sTmp;
                sTmp = RActData.FTime;
                if (!UiMessages.SetTimeFormatChk(ref sTmp))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(46456) + "\r\n" + MessageTranslator.TransMsg(352) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString() + MessageTranslator.TransMsg(46457) + RActData.FTime);
                }
                else
                {
                    RActData.FTime = sTmp;
                    Records.NewRc.FTime = RActData.FTime;
                }
            }

            // A blank account class falls back to the item's DefaultJKu and is copied into
            // NewRc.AKubu. If it is still blank, the row is reported.
            if (TextExtensions.isNull(RActData.AccountClass))
            {
                RActData.AccountClass = Records.ItemRc.DefaultJKu;
                Records.NewRc.AKubu = RActData.AccountClass;
                if (TextExtensions.isNull(RActData.AccountClass))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(350) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString());
                }
            }

            // 入力できない受注区分
            if (TextExtensions.NotIn(RActData.AccountClass, AppGlobals.jExceptKubuSet))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(1439) + RActData.AccountClass + MessageTranslator.TransMsg(6) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString());
            }
            // The combined class code comes from AccountClass and AccountClass2. An empty
            // SelectedCodes means no filter. Otherwise the code must be one of the selected codes,
            // and the error lists the entries of AkubuEditor.EditDbCmb0.
            sAKubu = UiMessages.GetAKubu(RActData.AccountClass, RActData.AccountClass2);
            if (SelectedCodes.Length != 0)
            {
                if (TextExtensions.NotIn(sAKubu, SelectedCodes))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(30453) + "\r\n" + MessageTranslator.TransMsg(6) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString() + "\r\n" + MessageTranslator.TransMsg(30454) + TextExtensions.CommaText(AkubuEditor.EditDbCmb0));
                }
            }

            if (RActData.Portion == 0)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(1440));
            }

            // The price-table lookup uses a where clause built from code, CCode, customer and
            // delivery destination. It is ordered CUST DESC and CCODE DESC, with CUST and CCODE
            // passed to the helper's null-field ordering, so rows with those values set sort ahead
            // of rows where they are empty. Nothing more happens when a row is found.
            if (SystemSettings.SonotaHaneiJ)
            {
                CodeCCode = itemResolver.MakeBaikWhereSQL(RActData.Code, RActData.CCode, RActData.Cust, RActData.Nouba);

                if (!Records.BaikData.GetSQL(
                    "select * from " + AppStartup.BaikTbl + CodeCCode
                    + SqlHelper.SQL.Query.MakeOrderByStrWithNullFields("CUST DESC,CCODE DESC,PRICE", "CUST,CCODE")
                    , false
                ))
                {
                    string sCheck;

                    // sCheck is the customer key shown in messages and the log: the delivery
                    // destination when SearchByNouba is set, otherwise the customer.
                    if (SystemSettings.SearchByNouba)
                    {
                        sCheck = RActData.Nouba;
                    }
                    else
                    {
                        sCheck = RActData.Cust;
                    }
                    // NotFindBaik 2 adds the missing price row. In interactive mode the user is
                    // asked first, and declining calls CancelProc. NotFindBaik 1 calls Err.Exit,
                    // and any other value lets the row through with no price row.
                    if (SystemSettings.NotFindBaik == 2)
                    {
                        if (!AppGlobals.TextReadWrite)
                        {
                            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(14452) + MessageTranslator.TransMsg(1612) + RActData.Code + MessageTranslator.TransMsg(299) + sCheck + MessageTranslator.TransMsg(127) + RActData.CCode, null))
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452));
                            }
                        }

                        int iNextID;
                        // The new price row gets the next ID from GetNextID_fromTbl_or_Cont for
                        // the price table. Its Price is taken from the row's APrice, and its other
                        // columns come from CopyDt2Dt with the NOTE and HOKAN list.
                        iNextID = CommonLib.GetNextID_fromTbl_or_Cont(AppStartup.BaikTbl);

                        BaikRecordTable BaikRc = new BaikRecordTable();

                        SqlHelper.CopyDt2Dt(RActData, BaikRc, new List<string>() { "NOTE", "HOKAN" }, false, null);
                        BaikRc.BuyerId = iNextID;
                        BaikRc.Price = RActData.APrice;

                        BaikRc.Insert(BaikRc.All, TDMode.New, true, false);
                        // In text read/write mode no dialog is shown, so the automatic insert is
                        // written to the log instead.
                        if (AppGlobals.TextReadWrite)
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(39379) + "\r\n\r\n" + MessageTranslator.TransMsg(39380) + RActData.Code + MessageTranslator.TransMsg(39381) + sCheck + MessageTranslator.TransMsg(39382) + RActData.CCode);
                        }
                    }
                    else
                    {
                        switch (SystemSettings.NotFindBaik)
                        {
                            case 1:
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(1441) + RActData.Code + " " + RActData.CCode + " " + sCheck);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }

            // Outside Del mode, a row whose UnitPrice and OriginalUnitPrice are both zero needs
            // confirmation in interactive mode. Declining cancels through CancelProc, while text
            // mode lets it pass silently.
            if (TextExtensions.NotIn(DMode, new object[] { TDMode.Del }))
            {
                if (RActData.UnitPrice == 0 && RActData.OriginalUnitPrice == 0)
                {
                    if (!AppGlobals.TextReadWrite)
                    {
                        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34430) + "\r\n" + MessageTranslator.TransMsg(52), null))
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39383) + "\r\n" + MessageTranslator.TransMsg(29786));
                        }
                    }
                }
            }

            // A CanInputPercentRece of 999 or more switches the over-receipt check off. d0 and
            // dZan add this row's JITU and JITU0 to the totals of the other portions of the same
            // order and slip. NotEqOrNull leaves out this BUN but keeps any rows whose BUN is
            // null.
            if (SystemSettings.CanInputPercentRece < 999)
            {
                decimal d0, dZan;
                d0 = RActData.UnitPrice + SqlHelper.GetDcm(
                  "Select sum(JITU)  from " + AppStartup.RActTbl
                  + " where SORDER=" + SqlHelper.MojiIns(RActData.SOrder) + " and SEDA=" + RActData.SlipNumber.ToString()
                  + " and " + SqlHelper.NotEqOrNull("BUN", RActData.Portion.ToString())
                );

                dZan = RActData.OriginalUnitPrice + SqlHelper.GetDcm(
                  "Select sum(JITU0) from " + AppStartup.RActTbl
                  + " where SORDER=" + SqlHelper.MojiIns(RActData.SOrder) + " and SEDA=" + RActData.SlipNumber.ToString()
                  + " and " + SqlHelper.NotEqOrNull("BUN", RActData.Portion.ToString())
                );

                // Cost stays zero when d0 is zero, because then the Waru call is skipped.
                if (d0 != 0)
                {
                    Cost = (UiMessages.Waru(dZan, d0) - 1) * 100;
                }

                // An error is pooled when dZan is positive while d0 is zero, or when Cost exceeds
                // the limit by more than Gosa. For example, with a limit of 10 and a Gosa of 0.5,
                // a Cost of 10.4 passes and a Cost of 11 fails.
                if ((d0 == 0 && dZan > 0)
                 || Cost - SystemSettings.CanInputPercentRece > SystemSettings.Gosa
                )
                {
                    AppStartup.Err.Pool(
                        MessageTranslator.TransMsg(32716) + "\r\n" + MessageTranslator.TransMsg(16940) + SystemSettings.CanInputPercentRece.ToString() + "%"
                    );
                }
            }

            return true;
        }

        /// <summary>
        /// Applies a checked new row. The fields it uses come from Records.NewRc, not RActData,
        /// except for the MinusJitu note. It returns false when the user declines to add the stock
        /// location or when ZaikMentJ_New fails, and in both cases nothing is inserted. It returns
        /// true after the insert.
        /// </summary>
        public bool ExceptNewAct(RActTable RActData, TDMode DMode)
        {
            bool rb = false;

            // The resolver records are refreshed from NewRc, because NewRc may differ from
            // RActData after ExceptNewCheck.
            itemResolver.SetRcs(Records.NewRc.Code, Records.NewRc.Hokan, Records.NewRc.Cust, Records.NewRc.FDate, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc);

            SharedState.ErrF.Return();

            UiMessages.GetAKubu(Records.NewRc.AKubu, Records.NewRc.AKubu2);

            SubReceiptRecord.Clear();

            // For a New row whose AKubu is not A, the order, slip and portion are checked for
            // duplicates. CheckDuplicatedOrderAndSet may renumber them through the ref arguments,
            // and only on success are they copied back. In every other case the portion becomes
            // GetMaxBunRAct1's value for the order and slip.
            if (DMode == TDMode.New && Records.NewRc.AKubu != "A")
            {
                string AOrder = Records.NewRc.SOrder;
                int AEda = Records.NewRc.SEda, sTmp = Records.NewRc.Bun;

                if (UiMessages.CheckDuplicatedOrderAndSet(11, ref AOrder, ref AEda, ref sTmp, true, SystemSettings.FubanMethodSonataJ != 2, true, true, true, MessageTranslator.TransMsg(3226), MessageTranslator.TransMsg(2278), MessageTranslator.TransMsg(3255),
                    MessageTranslator.TransMsg(45) + "\r\n" + MessageTranslator.TransMsg(21674) + "\r\n" + MessageTranslator.TransMsg(21675),
                    MessageTranslator.TransMsg(45) + "\r\n" + MessageTranslator.TransMsg(21676) + "\r\n" + MessageTranslator.TransMsg(32730)))
                {
                    Records.NewRc.SOrder = AOrder;
                    Records.NewRc.SEda = AEda;
                    Records.NewRc.Bun = sTmp;
                }
                else
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(445));
                }
            }
            else
            {
                Records.NewRc.Bun = SqlHelper.GetMaxBunRAct1(Records.NewRc.SOrder, Records.NewRc.SEda);
            }

            // A blank location is filled in from the stock data through FindOneZaikHokan for the
            // code. If no location is found, the error is pooled and processing continues.
            if (TextExtensions.isNullBumo(Records.NewRc.Hokan))
            {
                string WkHokan;
                WkHokan = "";
                if (Records.ZaikData.FindOneZaikHokan(Records.NewRc.Code, ref WkHokan, 9))
                {
                    Records.NewRc.Hokan = WkHokan;
                }
                else
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(1433) + Records.NewRc.SOrder + MessageTranslator.TransMsg(2) + Records.NewRc.SEda.ToString() + MessageTranslator.TransMsg(3) + Records.NewRc.Bun.ToString());
                }
            }

            // When there is no stock record for the code and location, AutoAddNouba (unless AKubu
            // is P) offers to insert one, with GENKA from GetGenkaFromCodeHokan and the date and
            // user columns. MsgDlgSW receives !batchMode. Declining returns false before any stock
            // change.
            if (!Records.ZaikData.FindZaik(Records.NewRc.Code, Records.NewRc.Hokan, 9))
            {
                if (SystemSettings.AutoAddNouba && Records.NewRc.AKubu != "P")
                {
                    if (UiMessages.MsgDlgSW(!batchMode, MessageTranslator.TransMsg(9325) + Records.NewRc.Code + MessageTranslator.TransMsg(11) + Records.NewRc.Hokan, null))
                    {
                        SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false)
                          + ") values ("
                          + SqlHelper.MojiIns(Records.NewRc.Code) + "," + SqlHelper.MojiIns(Records.NewRc.Hokan) + "," + SqlHelper.MojiIns(SqlHelper.GetGenkaFromCodeHokan(Records.NewRc.Code, Records.NewRc.Hokan))
                          + SqlHelper.DateUserVal(false)
                          + ")", true);
                    }
                    else
                    {
                        return rb;
                    }
                }
                else
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(9326) + Records.NewRc.Code + ":" + Records.NewRc.Hokan);
                }
            }

            // Stock is applied with direction 1 before the row is inserted. A failure returns
            // false, so no row is inserted without its stock movement.
            if (!Records.ZaikMentJ_New(itemResolver, Records.NewRc, 1, Footer, batchMode, true, ListCache))
            {
                return rb;
            }

            // In MinusJitu mode the source order, slip and portion are appended to SysNote,
            // separated by a line break, and SkyOrder is cleared on the new row.
            if (DMode == TDMode.MinusJitu)
            {
                Records.NewRc.SysNote = UiMessages.BetweenAddStr("\r\n", Records.NewRc.SysNote
                , MessageTranslator.TransMsg(46561) + RActData.SOrder + " " + MessageTranslator.TransMsg(56) + UiMessages.ConvS(RActData.SlipNumber, false)
                + " " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(RActData.Portion, false)
                );
                Records.NewRc.SkyOrder = "";
            }

            RActData.Insert(Records.NewRc, DMode, true);

            return true;
        }

        /// <summary>
        /// Reverses a row. It checks the class filter on Records.OrgRc, applies stock with
        /// direction -1 and then deletes the row. A missing stock location shows a message and
        /// returns false before anything is deleted. The order mismatch with SameOrderJ is checked
        /// only after the stock has been applied.
        /// </summary>
        public bool ExceptDelAct(RActTable RActData, TDMode DMode)
        {
            bool rb = false;

            string sAKubu = UiMessages.GetAKubu(Records.OrgRc.AKubu, Records.OrgRc.AKubu2);
            if (SelectedCodes.Length != 0)
            {
                if (TextExtensions.NotIn(sAKubu, SelectedCodes))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(30453) + "\r\n" + MessageTranslator.TransMsg(6) + Records.OrgRc.SOrder + MessageTranslator.TransMsg(2) + Records.OrgRc.SEda.ToString() + MessageTranslator.TransMsg(3) + Records.OrgRc.Bun.ToString()
                                + "\r\n" + MessageTranslator.TransMsg(30454) + TextExtensions.CommaText(AkubuEditor.EditDbCmb0));
                }
            }

            if (Records.ZaikData.FindZaik(Records.OrgRc.Code, Records.OrgRc.Hokan, 9))
            {
                // The sixth argument is true only in Del mode, which lets ZaikMentJ_New tell a
                // pure delete apart from the delete half of another mode.
                if (!Records.ZaikMentJ_New(itemResolver, Records.OrgRc, -1, Footer, batchMode, DMode == TDMode.Del, ListCache))
                {
                    return rb;
                }
            }
            else
            {
                UiMessages.MsgS(AppGlobals.NoTarget + Records.OrgRc.Code + ":" + Records.OrgRc.Hokan);
                return rb;
            }

            if (Records.SameOrderJ(Records.OrgRc, RActData))
            {
                // Text read/write mode deletes by the order, slip and portion key with SQL.
                // Otherwise the row's own Delete is used. A log entry, with OrgRc as both images,
                // is written only in Del mode.
                if (AppGlobals.TextReadWrite)
                {
                    SqlHelper.ExeSQL("delete from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, RActData.Portion, ""));
                }
                else
                {
                    RActData.Delete();
                }
                if (DMode == TDMode.Del)
                {
                    RActData.InsertLogATrn(Records.OrgRc, Records.OrgRc, DMode, false);
                }
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(61));
            }

            return true;
        }

        /// <summary>
        /// Used by EachValidatingChk together with RememberOrder, so that the lot-tracking block
        /// runs once per run of rows that share an order and slip number.
        /// </summary>
        private bool IsSameOrderAsLast(DataRowEditor row)
        {
            return row.SOrder == lastNoubaKey && row.SlipNumber == lastRowIndex;
        }

        private void RememberOrder(DataRowEditor row)
        {
            lastNoubaKey = row.SOrder;
            lastRowIndex = row.SlipNumber;
        }

        /// <summary>
        /// Called per edited field. In interactive mode it returns true at once for the header
        /// data, recomputing the allocation when KARIVOL changes, and for the link grid. Otherwise
        /// it builds the resolver and Records if needed, picks the date, refreshes the records and
        /// returns the combined result of CheckRece and CheckRAct.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            // The casts to object make these reference-identity tests, so only the exact MainData
            // instance takes this path.
            if (!AppGlobals.TextReadWrite && (object)AllData == (object)MainData)
            {
                if (TextExtensions.In(FName, "KARIVOL"))
                {
                    ComputeAllocation((ReceiptTableAccess)MainData, ref SubRActData);
                    SubDh.MeisaiHyouji();
                }
                return true;
            }
            if (!AppGlobals.TextReadWrite && (object)AllData == (object)LinkAHandle.Database)
            {
                SearchedRc = null;
                return true;
            }

            // The resolver must exist before Records, because StockMovementProcessor is built with
            // it.
            if (itemResolver == null)
            {
                itemResolver = new ReceManager(SystemSettings);
            }
            if (Records == null)
            {
                Records = new StockMovementProcessor(SystemSettings, itemResolver);
            }

            string sDate;
            sDate = "";
            // The header takes JDATE when SearchByJDate is 1, CDATE when it is 0 or 2, and today
            // otherwise. Detail rows use FDATE. A row with neither keeps the empty string.
            if ((object)AllData == (object)MainData)
            {
                if (SystemSettings.SearchByJDate == 1 && AllData.FieldExist("JDATE"))
                {
                    sDate = AllData.JDate;
                }
                else if (TextExtensions.In(SystemSettings.SearchByJDate, 0, 2) && AllData.FieldExist("CDATE"))
                {
                    sDate = AllData.CDate;
                }
                else
                {
                    sDate = AppGlobals.Today19S;
                }
            }
            else if (AllData.FieldExist("FDATE"))
            {
                sDate = AllData.FDate;
            }

            itemResolver.SetRcs(AllData.Code, AllData.Hokan, AllData.Cust, sDate, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc);

            // In interactive New mode the account class is forced to the form's akubuValue,
            // whatever was typed.
            if (!AppGlobals.TextReadWrite && SelectedDMode == TDMode.New)
            {
                if (AllData.AccountClass != akubuValue)
                {
                    AllData.AccountClass = akubuValue;
                }
            }

            // When the snapshot's code, CCode, customer and destination are all empty and this row
            // is a modified one with an original, the original values seed the snapshot, so
            // CheckRece compares against the values from before the edit.
            if (TextExtensions.isNull(ReceiptRecordCopy.Code) && TextExtensions.isNull(ReceiptRecordCopy.CCode) && TextExtensions.isNull(ReceiptRecordCopy.Cust) && TextExtensions.isNull(ReceiptRecordCopy.Nouba))
            {
                if (AllData.DbState == System.Data.DataRowState.Modified && AllData.HaveOrgRow)
                {
                    ReceiptRecordCopy = ((RActTable)AllData).AllOrg;
                }
            }
            if (!AppGlobals.TextReadWrite && !AppGlobals.IsTranRead)
            {
                // When HOKAN is entered on a new lot or seiban row, the quantity defaults to the
                // header's remainder, for example a KeyVolume of 100 minus an ActualQuantity of 60
                // gives 40. JITU0 gets the same value before SetJituFromLotZan runs.
                if (SelectedDMode == TDMode.New && FName == "HOKAN")
                {
                    if (Records.ItemRc.DoSeiban != 0 || AllData.DoRirekiKo != 0)
                    {
                        AllData.UnitPrice = MainData.KeyVolume - MainData.ActualQuantity;
                        AllData.OriginalUnitPrice = AllData.UnitPrice;
                        SetJituFromLotZan((RActTable)AllData);
                    }
                }
            }

            // The rate is saved before the checks, because CheckRece may overwrite CRate and the
            // block below can restore it.
            decimal d0 = AllData.CRate;

            bool rb = true;
            rb = itemResolver.CheckRece(
                          false
                        , AllData, SelectedDMode, FName, ref CurrentId, ref ErrStr, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.NoubaRc, ref Records.CurrRc
                        , true, default(TReceRc), isBusy, false, ReceiptRecordCopy);

            // CheckRAct runs only when CheckRece passed, and it is skipped while ShuuchuuReading
            // is set.
            if (rb && !AppGlobals.ShuuchuuReading)
            {
                rb = itemResolver.CheckRAct((RActTable)AllData, (ReceiptTableAccess)MainData, 0, Records.ItemRc, Records.CustRc, FName);
            }

            // For classes in jSeikiKubuSet the saved rate is restored, unless CUST was edited or
            // FDATE was edited while GetCRateForRAct is on. Those two edits keep the rate that the
            // checks set.
            if (!AppGlobals.TextReadWrite && TextExtensions.In(AllData.AccountClass, AppGlobals.jSeikiKubuSet)
                && FName != "CUST"
            )
            {
                if (FName != "FDATE" || SystemSettings.GetCRateForRAct == false)
                {
                    AllData.CRate = d0;
                }
            }

            // AKUBUSet runs only when CODE is edited, akubuSetDone is false and the row has an
            // AKUBU2 column.
            if (!AppGlobals.TextReadWrite && !akubuSetDone && AllData.FieldExist("AKUBU2") && FName == "CODE")
            {
                AKUBUSet(AllData.Code, AllData.Hokan, (RActTable)AllData, Records.ItemRc);
            }

            // This block runs once per order and slip for DoSeiban items. Taken together, the two
            // class tests pass only for class R.
            if (!AppGlobals.IsLogicNasiTextRead && Records.ItemRc.DoSeiban != 0 && !IsSameOrderAsLast(AllData))
            {
                if (TextExtensions.In(AllData.AccountClass, "R", "P", "Y")
                  && SelectedDMode == TDMode.New
                    && TextExtensions.NotIn(AllData.AccountClass, "P", "Y")
                )
                {
                    UiMessages.MsgCheck("JInpt", "SeibExceptMsg", MessageTranslator.TransMsg(34055) + "\r\n"
                      + MessageTranslator.TransMsg(39742) + "\r\n"
                      + MessageTranslator.TransMsg(34057) + "\r\n"
                      + MessageTranslator.TransMsg(34058));
                }

                // A new row with a positive OriginalUnitPrice needs an existing stock record for
                // its code and location, and Err.Exit is called if none is found.
                if (SelectedDMode == TDMode.New && AllData.OriginalUnitPrice > 0)
                {
                    if (!Records.ZaikData.FindZaik(AllData.Code, AllData.Hokan, 9))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(34049));
                    }
                }

                RememberOrder(AllData);
            }

            // The snapshot is refreshed after the checks, so the next field check compares against
            // this row's current values.
            ReceiptRecordCopy = ((RActTable)AllData).All;

            SearchedRc = null;

            return rb;
        }
    }
}

/*
 * Runs the entry checks for one activity record, Nrc, in NewActCheck. It compares the record with
 * several sources: the parent row in Pdata, the MotoRc, OrgRc, OrgActrc, AkaMotoRc and NewRc
 * records held on the class, option flags, and counts and sums read from the activity, slip,
 * stock, price and time tables. Problems are reported through AppStartup.Err.Exit, Err.Pool or
 * Err.CancelProc, and the method returns true at its end after the last check. SetMotoRc must run
 * before the many MotoRc reads, and it runs only when dPOrderNullMode is false. Besides checking,
 * the method can rewrite Nrc.FTime and Nrc.TUVol, set Actions.RirekiOyaMode and
 * GenrTourokuBtnClick, post a stock exclusion flag, and insert missing stock, price and time rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using AlneNix;


namespace OrderEntry
{
    public partial class ActivityValidator
    {
        /// <summary>
        /// Nrc is taken by reference because SetTimeFormatChk may rewrite Nrc.FTime and the
        /// minus-quantity path may set Nrc.TUVol. DMode selects which quantity rules apply (New,
        /// Modi or MinusJitu). When dPOrderNullMode is true, the method skips the order lookup,
        /// SetMotoRc, and the status and quantity rules built on them. It keeps the date, item,
        /// department, vendor and location rules. The method body ends by returning true, so every
        /// failure is signalled through AppStartup.Err and not through the return value.
        /// </summary>
        public bool NewActCheck(DataRowEditor Pdata, ref TSActRc Nrc, TDMode DMode, bool dPOrderNullMode, ref string ErrMsgStr)
        {
            // Test starts as NewRc.Jitu for the capacity checks and is later reused for the
            // order-wide Jitu total in the limit check; Test1 holds a net Jitu0 quantity and Test2
            // the order-wide Jitu0 total.
            decimal Test, Test1, Test2;
            string sTime, s, s1, s2, s4;
            DialogButton iqbtnretu;
            int gCnt, id;
            int chkzai = 0;
            string AddBetumei, t;
            decimal Test4;
            // Test4 is filled through the ref argument of Actions.IsTargetToChkActLimit and
            // appears with a percent sign in the limit messages.
            Test4 = 0;

            // sTime is a context label built once from the order, branch, KBan, Bun and item code.
            // Many messages below append it so each report names the record. It is built before
            // SetTimeFormatChk runs and never includes FTime.
            sTime = MessageTranslator.TransMsg(6) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(30449) + Nrc.KBan.ToString()
                + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString() + MessageTranslator.TransMsg(118) + Nrc.Code;
            // In text read/write mode the prefix t carries the current input row number from
            // AppGlobals.TextReadRowNum, so pooled messages point to their source row; otherwise
            // the prefix is left blank. The same flag also suppresses the zero-quantity
            // confirmation dialogs further down.
            if (AppGlobals.TextReadWrite)
            {
                t = MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum.ToString() + MessageTranslator.TransMsg(29672) + ": ";
            }
            else
            {
                t = "";
            }
            // With dPOrderNullMode the only order-level rule kept is that Jitu may not be
            // negative. The order existence, first-step history, storage location, PSumi and
            // preceding-process rules in the else branch are skipped.
            if (dPOrderNullMode)
            {
                if (Nrc.Jitu < 0)
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(21198));
                }
            }
            else
            {
                //生産番号の有無
                if (TextExtensions.isNull(Nrc.POrder.Trim())) AppStartup.Err.Exit(t + MessageTranslator.TransMsg(481));

                // The order, branch and KBan must be found in Pdata, and Pdata.Code, read after
                // the lookup, must match Nrc.Code. Both failures go through Err.Exit and quote the
                // order, branch, KBan and code.
                if (Pdata.FindPOrderEdaKBanA(Nrc.POrder, Nrc.PEda, Nrc.KBan))
                {
                    if (Pdata.Code != Nrc.Code)
                    {
                        AppStartup.Err.Exit(
                        AppGlobals.NoTarget
                            + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(29915) + Nrc.KBan.ToString()
                            + MessageTranslator.TransMsg(118) + Nrc.Code + MessageTranslator.TransMsg(30450));
                    }
                }
                else
                {
                    AppStartup.Err.Exit(SlipNotFoundMsg
                        + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(29915)
                        + Nrc.KBan.ToString() + MessageTranslator.TransMsg(118) + Nrc.Code);
                }

                // For KouteiType 1 or 2 the WCODE condition built here narrows both the
                // minimum-KBAN lookup and the history query below to this record's WCode; for
                // other KouteiType values no such condition is added.
                AddBetumei = ""; // 親品目がダミーの場合でも別名で指定されるケースがあるので,それを確認するため
                if (TextExtensions.In(Options.KouteiType, 1, 2))
                {
                    AddBetumei = "WCODE=" + Database.MojiIns(Nrc.WCode);
                }
                //完了と取消以外はエラー(過去にやっていたので取消しでは入力できないように)(修理品の部品購入の場合)

                if (TextExtensions.In(Nrc.AKubu, AppGlobals.SeikiKubuSet))
                {
                    // Only the first step of the order qualifies. For KouteiType 1 or 2 that is
                    // the smallest KBAN on the slip table for this order and branch; for
                    // KouteiType 3 or 4 it is KBan 0. For example, with slip rows at KBAN 10, 20
                    // and 30, only an entry with KBan 10 goes on to the history query.
                    if (
                        (TextExtensions.In(Options.KouteiType, 1, 2) && Nrc.KBan == Database.GetInt("Select Min(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder)
                            + " and PEDA=" + Nrc.PEda.ToString() + Database.AndPlus(AddBetumei)))
                        || (TextExtensions.In(Options.KouteiType, 3, 4) && Nrc.KBan == 0)
                        )
                    {
                        ActTable rs = new ActTable();
                        // The query joins history activity rows to HikiTbl rows of the same order,
                        // branch and code for this Bun. It leaves out HikiTbl rows whose HIKIKU is
                        // 8 and activity rows whose AKUBU is C. A found row with no IDATE stops
                        // the entry. A found row with an IDATE stops New and MinusJitu entries
                        // unless AKubu is L.
                        if (rs.GetSQL("Select a.IDATE from " + AppStartup.HActTbl + " a," + AppStartup.HikiTbl + " h"
                            + " where a.PORDER=" + Database.MojiIns(Nrc.POrder) + " and a.PEDA=" + Nrc.PEda.ToString()
                            + " and a.BUN=" + Nrc.Bun.ToString() + " and a.PORDER=h.PORDER" + Database.AndPlus(Database.AddBetumei("a.", AddBetumei)) + " and a.PEDA=h.PEDA and a.CODE=h.CODE"
                            + " and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "8") + " and " + Database.NotEqOrNull("a.AKUBU", Database.MojiIns("C"))))
                        {
                            if (TextExtensions.isNull(rs.IDate))
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(25507) + "\r\n" + MessageTranslator.TransMsg(31580) + "\r\n\r\n"
                                    + MessageTranslator.TransMsg(40082) + Nrc.POrder + MessageTranslator.TransMsg(40083) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString() + MessageTranslator.TransMsg(40084) + Nrc.Code);
                            }
                            else if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu) && Nrc.AKubu != "L")
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(17291) + Nrc.POrder + "/" + Nrc.PEda.ToString() + "/" + Nrc.Bun.ToString()
                                    + "\r\n" + MessageTranslator.TransMsg(17292));
                            }
                        }
                    }
                }
                //048>
                SetMotoRc(Pdata, ref MotoRc);
                //199>
                if (Nrc.Hokan != MotoRc.Hokan)
                {
                    // A storage location different from MotoRc.Hokan is refused on any KBan above
                    // 0. Otherwise it is refused when MotoRc.DoFukusuu is in MultiHikiSet, unless
                    // ShowJyogaiZaikOnMultiHiki is on and the ZaikTbl row for this code and
                    // location has JYOGAI equal to 1.
                    if (Nrc.KBan > 0)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(36088));
                    }
                    if (TextExtensions.In(MotoRc.DoFukusuu, AppGlobals.MultiHikiSet))
                    {
                        if (!(Options.ShowJyogaiZaikOnMultiHiki && (1 == Database.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl
                            + " where CODE=" + Database.MojiIns(Nrc.Code) + " and HOKAN=" + Database.MojiIns(Nrc.Hokan)))))
                        {
                            string Js = "";
                            // The settings hint naming ShowJyogaiZaikOnMultiHiki is appended only
                            // while that option is off; with the option on, the refusal means the
                            // location's JYOGAI is not 1.
                            if (!Options.ShowJyogaiZaikOnMultiHiki)
                            {
                                Js = "\r\n" + Helper.MakeSetteiMsg(MessageTranslator.TransMsg(42999) + "\r\n", AppStartup.Pipeline.ShowJyogaiZaikOnMultiHiki, true, true);
                            }
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36089) + Js);
                        }
                    }
                }
                // PSumi N and PSumi B on the parent row each add a pooled message with the order
                // and branch; other PSumi values pass.
                if (Pdata.PSumi == "N")
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(47164) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString());
                }
                // 125
                if (Pdata.PSumi == "B")
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(35542) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString());
                }
                //086 追加
                //発行が未済はエラーですが,クイック入力の場合以外
                if (parentForm is Form
                    && TextExtensions.In((Form)parentForm, ASingForm.Instance)
                    && !Options.CanInputNoPrts
                    && !MaekoutZaikCheckOK(Pdata.KeyVolume, Nrc))
                {
                    // This rule applies only on the ASingForm screen and only while CanInputNoPrts
                    // is off. MaekoutZaikCheckOK receives Pdata.KeyVolume and the record, and a
                    // false result adds a pooled message.
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(483));
                }
            }

            //生産日付と予定日付の確認
            if (string.Compare(Nrc.FDate, Options.ZengetuStartDate) < 0)
            {
                // The date rules compare date strings with string.Compare, so they follow text
                // order, which matches date order only when both sides use the same fixed-width
                // digit form. An FDate earlier than ZengetuStartDate is pooled whatever the option
                // flags.
                AppStartup.Err.Pool(t + AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n" + sTime + MessageTranslator.TransMsg(8780) + Nrc.FDate);
            }
            //103,開始日付が先月
            if (Options.NoInputLastMonthJitu && string.Compare(Nrc.FDate, Options.TogetuStartDate) < 0)
            {
                // The next three rules are each switched by an option: FDate before the current
                // month's start, FDate after its end, and the parent's NDate after its end. The
                // NDate rule reads MotoRc, which SetMotoRc does not refresh in dPOrderNullMode.
                AppStartup.Err.Pool(t + AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + sTime + MessageTranslator.TransMsg(8780) + Nrc.FDate);
            }
            //103,開始日付が翌月
            if (Options.NoInputNextMonthJitu && string.Compare(Nrc.FDate, Options.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(t + AppGlobals.MsgDoNotInputNextMonth + "\r\n" + sTime + MessageTranslator.TransMsg(8780) + Nrc.FDate);
            }
            if (Options.NoInputNextMonthNDate && string.Compare(MotoRc.NDate, Options.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(t + AppGlobals.MsgDoNotInputNextMonthNdate + "\r\n" + sTime + MessageTranslator.TransMsg(291) + MotoRc.NDate);
            }


            // On a process step (KBan above 0) MinasiZaik must be 0 or the AActFloatDefVal
            // default; any other value stops the entry.
            if (Nrc.KBan > 0 && Nrc.MinasiZaik != Options.AActFloatDefVal && Nrc.MinasiZaik != 0)
            {
                AppStartup.Err.Exit(t + MessageTranslator.TransMsg(44664) + sTime);
            }

            // SetTimeFormatChk receives FTime by reference and may rewrite it in place. It runs
            // only for New and Modi, so a MinusJitu entry keeps its FTime as given.
            if (TextExtensions.In(DMode, TDMode.New, TDMode.Modi) && !Helper.SetTimeFormatChk(ref Nrc.FTime))
            {
                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(46456) + "\r\n" + sTime + MessageTranslator.TransMsg(46457) + Nrc.FTime);
            }

            //品目の有無
            if (TextExtensions.isNull(Nrc.Code.Trim()))
            {
                // Code is trimmed before the empty test, so a code made only of blanks counts as
                // missing.
                AppStartup.Err.Exit(t + MessageTranslator.TransMsg(62) + sTime);
            }
            //品目の存在確認
            if (!Actions.UAct_ItemData.FindCodeBumoH(Nrc.Code, Nrc.Bumo, false))
            {
                // When the item is not found under this department, RirekiOyaMode is reset to 0
                // before stopping. Later rules read Actions.UAct_ItemData (KigenKubu, LotCount,
                // Vendor) after this lookup.
                Actions.RirekiOyaMode = 0;
                AppStartup.Err.Exit(t + MessageTranslator.TransMsg(30432) + Nrc.Code + " in NewAct");
            }
            //外作先の存在確認
            if (TextExtensions.isNotNull(Nrc.Vendor) && TextExtensions.isNull(Database.GetDesName(Nrc.Vendor)))
            {
                // A vendor code that is present but gets no name from Database.GetDesName stops
                // the entry. An empty vendor passes here and is handled by the isNullBumo rule
                // further down.
                AppStartup.Err.Exit(t + MessageTranslator.TransMsg(39104) + Nrc.Code + " in NewAct");
            }
            //032>
            Actions.RirekiOyaMode = Nrc.DoRirekiOya;
            //039>
            if (Nrc.DoRirekiKo == 1 && Nrc.AKubu == "N")
            {
                // Records with DoRirekiKo 1 cannot use AKubu N; the combination adds a pooled
                // message.
                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(23249) + "\r\n" + sTime);
            }
            //055 親品目が履歴品目の場合で,入出実を見ます
            if (Nrc.AKubu != "A" && Nrc.DoRirekiOya == 2 && Nrc.AKubu != "L")
            {
                // This rule covers DoRirekiOya 2 with an AKubu other than A and L. HikiTbl rows of
                // this order with DORIREKIKO 1 are followed through IPORDER, IEDA and IBUN to
                // their activity records. If any of those records has a GDATE earlier than this
                // FDate, a message is pooled.
                if (0 < Database.GetInt("Select count(h.HID) from " + AppStartup.HikiTbl + " h," + AppStartup.SActTbl + " a"
                                + " where h.PORDER=" + Database.MojiIns(Nrc.POrder) + " and h.PEDA=" + Nrc.PEda.ToString() + " and h.DORIREKIKO=1"
                                + " and h.IPORDER=a.PORDER and h.IEDA=a.PEDA and h.IBUN=a.BUN"
                                + " and (" + Database.IsNotNull("a.GDATE", false) + " and a.GDATE<" + Database.MojiIns(Nrc.FDate) + ")"))
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(23555) + "\r\n" + MessageTranslator.TransMsg(23556) + "\r\n" + sTime);
                }
            }

            // A new record with negative Jitu0 stops when DoRirekiKo is 1 or DoSeiban is in
            // fbs_SeibanSet; MinusJitu mode is not covered by this rule.
            if (DMode == TDMode.New && Nrc.Jitu0 < 0)
            {
                if (Nrc.DoRirekiKo == 1 || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(37390));
                }
            }
            if (DMode == TDMode.MinusJitu)
            {
                // In MinusJitu mode the entry must reverse AkaMotoRc: Jitu0 may not share its
                // sign, and neither Jitu0 nor Jitu may exceed it in size. With AkaMotoRc.Jitu0 10,
                // Jitu0 -4 passes, -12 fails on size, and 3 fails because 3 times 10 is positive.
                // A zero on either side passes the sign test.
                if (Nrc.Jitu0 * AkaMotoRc.Jitu0 > 0 || Math.Abs(Nrc.Jitu0) > Math.Abs(AkaMotoRc.Jitu0)
                    || Math.Abs(Nrc.Jitu) > Math.Abs(AkaMotoRc.Jitu))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(37420));
                }
            }

            // This applies to AKubu N records with DoSeiban in fbs_SeibanSet that other HikiTbl
            // rows point to through IPORDER and IEDA. The remainder KVol0 - Jitu + OrgRc.Jitu -
            // HVol must not fall below -Gosa. OrgRc.Jitu is added back so a modified record does
            // not count its old quantity twice. With KVol0 100, HVol 90, OrgRc.Jitu 0 and Jitu 15
            // the result is -5, so the entry stops and the message shows 10.
            if (TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet) && Nrc.AKubu == "N"
                && 0 < Database.GetInt("Select Count (HID) from " + AppStartup.HikiTbl + " where IPORDER=" + Database.MojiIns(Nrc.POrder)
                + " and IEDA=" + Helper.ConvS(Nrc.PEda, false))
                && MotoRc.KVol0 - Nrc.Jitu + OrgRc.Jitu - MotoRc.HVol < -Options.Gosa)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(41914) + "\r\n"
                   + MessageTranslator.TransMsg(41915) + Helper.ConvS(MotoRc.KVol0 + OrgRc.Jitu - MotoRc.HVol, false));
            }

            if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
            {
                // For New and MinusJitu, the order's stored Jitu0 total plus this Jitu0 must not
                // go below zero. With a total of 5 and Jitu0 -7 the result is -2, and a message
                // quoting both numbers is pooled.
                Decimal Sum = Database.GetDcm(" select sum(JITU0) from " + AppStartup.SActTbl + " where " + Database.MakePOrderEStr(Nrc.POrder, Nrc.PEda, ""));
                if (Sum + Nrc.Jitu0 < 0)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(36371) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(36372) + Helper.ConvS(Sum, false) + " " + MessageTranslator.TransMsg(30494) + Helper.ConvS(Nrc.Jitu0, false));
                }
            }
            //055 親品目が履歴品目の場合で,入出実を見ます
            if (DMode == TDMode.Modi && Nrc.AKubu != "A" && Nrc.DoRirekiOya == 2 && Nrc.AKubu != "L")
            {
                // In Modi mode for DoRirekiOya 2 (AKubu not A or L), any DORIREKIKO 1 row of this
                // order in HikiTbl whose IPORDER is still empty adds a pooled message.
                if (0 < Database.GetInt("Select count(HID) from " + AppStartup.HikiTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString()
                                  + " and DORIREKIKO=1 and " + Database.IsNull("IPORDER", false)))
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(486) + "\r\n" + MessageTranslator.TransMsg(25608) + "\r\n" + sTime);
                }
            }
            //親品目の変更は不可
            if (DMode == TDMode.Modi && Nrc.AKubu != "A" && Nrc.DoRirekiOya == 2 && Nrc.AKubu != "L")
            {
                // Under the same condition, changing Jitu or Jitu0 by Gosa or more from OrgRc is
                // pooled. GenrTourokuBtnClick is set whenever the condition holds, whether or not
                // a message was pooled.
                if (Math.Abs(Nrc.Jitu - OrgRc.Jitu) >= Options.Gosa || Math.Abs(Nrc.Jitu0 - OrgRc.Jitu0) >= Options.Gosa)
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(25362) + "\r\n" + MessageTranslator.TransMsg(30452) + sTime);
                }
                GenrTourokuBtnClick = true;
            }
            //304>
            if (DMode == TDMode.MinusJitu && Nrc.KBan == 0)
            {
                // On KBan 0 in MinusJitu mode, records with DoRirekiKo 1 or DoSeiban in
                // fbs_SeibanSet may not reverse more than AkaMotoRc still has remaining.
                if (Nrc.DoRirekiKo == 1 || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    Decimal sDecHik = AkaMotoRc.GetHikiZan();
                    // Subtracting the negated Jitu0 is the same as adding the negative reversal to
                    // GetHikiZan's remainder. With 3 remaining and Jitu0 -5 the result is -2,
                    // below -Gosa, so the entry stops and the message shows -3.
                    if (sDecHik - -Nrc.Jitu0 < -Options.Gosa)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(37391) + "\r\n" + MessageTranslator.TransMsg(37392) + "\r\n" + MessageTranslator.TransMsg(37393) + "-" + Helper.ConvD(sDecHik).ToString());
                    }
                }
            }
            if (DMode == TDMode.Modi && OrgRc.Jitu0 > 0)
            {
                // Modifying a record with positive OrgRc.Jitu0 is checked for negative records on
                // the same order, branch and KBan. The check runs when NoInputModiWhenAkaExist is
                // on or when DoSeiban is in fbs_SeibanSet.
                if (Options.NoInputModiWhenAkaExist || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    string akubus;
                    akubus = AppGlobals.SeikiHaneiKubu;
                    // Negative records are searched among the AKUBU codes in SeikiHaneiKubu,
                    // narrowed to M alone when the original record itself has AKUBU M.
                    if (OrgRc.AKubu == "M")
                    {
                        akubus = Database.MojiIns("M");
                    }
                    if (0 < Database.GetInt("Select Count(*) from " + AppStartup.SActTbl + " where " + Database.MakePOrderEKStr(OrgRc.POrder, OrgRc.PEda, OrgRc.KBan, "")
                        + " and AKUBU in (" + akubus + ") and (JITU<0 or JITU0<0)"))
                    {
                        string s4s = "";
                        // With NoInputModiWhenAkaExist on, the entry stops with a settings hint.
                        // Without it, the entry stops only when OrgRc.TUVol is above 0 and
                        // otherwise passes.
                        if (Options.NoInputModiWhenAkaExist)
                        {
                            s4s = Helper.MakeSetteiMsg(MessageTranslator.TransMsg(39007), AppStartup.Pipeline.NoInputModiWhenAkaExist, true, true);
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(39006) + "\r\n" + s4s);
                        }
                        else if (OrgRc.TUVol > 0)
                        {
                            s4s = MessageTranslator.TransMsg(39105);
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(39006) + "\r\n" + s4s);
                        }
                    }
                }
            }

            //入力
            if (DMode == TDMode.New && 
                Nrc.AKubu != "A" && Nrc.DoRirekiOya == 2 && Nrc.AKubu != "L")
            {
                if (Nrc.AKubu == "I")
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(489) + "\r\n" + sTime);
                }
                if (0 < Database.GetInt("Select count(HID) from " + AppStartup.HikiTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString()
                                  + " and DORIREKIKO=1 and " + Database.IsNull("IPORDER", false)))
                {
                    AppStartup.Err.Exit(t + MessageTranslator.TransMsg(35618) + "\r\n" + sTime);
                }
                if (Math.Abs(Nrc.Jitu - MotoRc.KVol) >= Options.Gosa)
                {
                    AppStartup.Err.Exit(t + MessageTranslator.TransMsg(33765) + "\r\n" + MessageTranslator.TransMsg(490) + sTime);
                }
            }
            //312>
            if (AppStartup.Opt.Rireki && TextExtensions.In(Actions.UAct_ItemData.KigenKubu, AppGlobals.NeedKigenSet) && TextExtensions.isNull(Nrc.GDate))
            {
                // An expiry date is needed when Rireki is on, the item's KigenKubu is in
                // NeedKigenSet and GDate is empty. The condition reduces to: always at KBan 0, and
                // on process steps only when RequiresExpDateKoutei is on.
                if (Options.RequiresExpDateKoutei || (!Options.RequiresExpDateKoutei && Nrc.KBan == 0))
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(23554) + "\r\n" + sTime);
                }
            }
            //
            //状況チェック
            if (Nrc.AKubu != "A" && !TextExtensions.In(Helper.Character(Nrc.AKubu), AppGlobals.SeikiKubuSet))
            {
                // AKubu A is accepted as is; any other AKubu is judged by its first character,
                // taken with Helper.Character, against SeikiKubuSet.
                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(430) + sTime);
            }
            // s1 is the effective status derived from AKubu and AKubu2; it chooses between the M,
            // K and other branches below.
            s1 = Helper.GetAKubu(Nrc.AKubu, Nrc.AKubu2);

            // The first character of s1 must be in ssCanInputAKubu, and the pooled message lists
            // that allowed set with CommaText.
            if (!TextExtensions.In(Helper.Character(s1), ssCanInputAKubu))
            {
                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30453) + "\r\n" + sTime + "\r\n" + MessageTranslator.TransMsg(30454) + TextExtensions.CommaText(ssCanInputAKubu));
            }
            //ロットNoのチェック
            if (Actions.UAct_ItemData.LotCount == 1)
            {
                // For items with LotCount 1 a lot name is required, with two exceptions. AKubu M
                // is exempt when CanOmitLotNameOnAKubuM is on. A nonzero KBan is exempt when
                // CanOmitLotNameOnKoutei is on. The lot name checked is the one on NewRc, not on
                // Nrc.
                if (Nrc.AKubu != "M" || !Options.CanOmitLotNameOnAKubuM)
                {
                    if (Nrc.KBan == 0 || !Options.CanOmitLotNameOnKoutei)
                    {
                        if (NewRc.KBan != 0)
                        {
                            if (TextExtensions.isNull(NewRc.LotName))
                            {
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(491) + sTime);
                            }
                        }
                        else
                        {
                            if (TextExtensions.isNull(NewRc.LotName))
                            {
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(491) + sTime);
                            }
                        }
                    }
                }
            }

            // Test holds NewRc's quantity for the capacity checks of the K, M and other branches;
            // the limit check further down overwrites it with an order total.
            Test = NewRc.Jitu;
            //入庫修正のみはチェックしない
            if (!dPOrderNullMode)
            {
                // Within one order and branch, AKubu L records and records of the SeikiHaneiKubu
                // codes exclude each other. An L entry is pooled when non-L records of those codes
                // exist; any other entry is pooled when an L record exists. AKubu A skips this
                // rule.
                if (Nrc.AKubu != "A")
                {
                    //修理品の場合、受入系状況は入力出来ないはず
                    if (Nrc.AKubu == "L")
                    {
                        s = " and AKUBU in (" + AppGlobals.SeikiHaneiKubu + ") and " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", Database.MojiIns("L"));
                        s2 = MessageTranslator.TransMsg(30459) + "\r\n" + MessageTranslator.TransMsg(30460);
                    }
                    else
                    {
                        s = " and AKUBU=" + Database.MojiIns("L");
                        s2 = MessageTranslator.TransMsg(30461) + "\r\n" + MessageTranslator.TransMsg(30462);
                    }
                    //返品以外の場合、修理品の状況は入力できない。返品の場合、作業中以外の受入系状況は入力出来ないということもチェック
                    if (Database.GetInt("select count( * ) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString() + s)
                        > 0)
                    {
                        AppStartup.Err.Pool(t + s2 + "\r\n" + sTime);
                    }
                }
                //入庫状況の場合、ここで抜ける
                if (TextExtensions.In(Helper.Character(s1), "M", "K"))
                {
                    //出庫、指図間の出し入れ含む以外の入庫は入力不可
                    if (Database.GetInt("select count( * ) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString()
                                  + " and KBAN=" + Nrc.KBan.ToString() + " and " + Database.NotInOrNull("AKUBU", Database.MojiIns("K") + "," + Database.MojiIns("M") + "," + Database.MojiIns("A") + "," + Database.MojiIns("D")) + " and " + Database.NotInOrNull("AKUBU", AppGlobals.ExceptKubu))
                        > 0)
                    {
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30463) + "\r\n" + sTime);
                    }
                }
                //受入の場合、工手がなくて作業完了、入庫がある場合は、入力出来ない
                else
                {
                    if (Pdata.ActualQuantityM != 0)
                    {
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30464) + "\r\n" + sTime);
                    }
                }

                // Status K is checked only at KBan 0 or at AppGlobals.LastProc; K entries on other
                // steps skip this whole block.
                if (s1 == "K")
                {
                    //指示外および工手最終工程以外は入庫できない
                    if (Nrc.KBan == 0 || (Nrc.KBan != 0 && Nrc.KBan == AppGlobals.LastProc))
                    {
                        if (DMode == TDMode.Modi)
                        {
                            // In Modi mode the new quantity may exceed KVol minus the other
                            // recorded quantity by no more than Gosa, after the old quantity is
                            // taken back. With KVol 100, TJitu 80 and OrgActrc.Jitu 30 the limit
                            // is 50, so Test 52 is pooled with 50 in the message.
                            if (Test - (MotoRc.KVol - (MotoRc.TJitu - OrgActrc.Jitu)) > Options.Gosa)
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(494)
                                    + Helper.ConvS(MotoRc.KVol - (MotoRc.TJitu - OrgActrc.Jitu), false) + sTime);
                            // A Modi entry whose original AKUBU was M cannot be turned into K
                            // here.
                            if (OrgRc.AKubu == "M")
                            {
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(10445) + sTime);
                            }
                        }
                        else
                        {
                            // For New and MinusJitu the K quantity is capped by TJituM - TJitu.
                            // With TJituM 60 and TJitu 45, anything above 15 plus Gosa is pooled.
                            if (Test - (MotoRc.TJituM - MotoRc.TJitu) > Options.Gosa)
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(495)
                                    + Helper.ConvS(MotoRc.TJituM - MotoRc.TJitu, false) + sTime);
                        }
                        //指示外より大きい場合は搬入不可
                        Test1 = Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder)
                            + " and PEDA=" + Nrc.PEda.ToString()
                            + " and (AKUBU=" + Database.MojiIns("M") + " or (AKUBU=" + Database.MojiIns("A") + " and AKUBU2=" + Database.MojiIns("M") + "))")
                            - Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder)
                            + " and PEDA=" + Nrc.PEda.ToString()
                            + " and (AKUBU=" + Database.MojiIns("D") + " or (AKUBU=" + Database.MojiIns("A") + " and AKUBU2=" + Database.MojiIns("D") + "))")
                            - Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder)
                            + " and PEDA=" + Nrc.PEda.ToString()
                            + " and (AKUBU=" + Database.MojiIns("K") + " or (AKUBU=" + Database.MojiIns("A") + " and AKUBU2=" + Database.MojiIns("K") + "))");
                        // 057 add
                        if (Nrc.AKubu != "A" && Nrc.Jitu0 - OrgRc.Jitu0 - Test1 > Options.Gosa)
                        {
                            // Test1 is the order's Jitu0 total for M minus the totals for D and K,
                            // each counting A rows whose AKUBU2 carries that code. The rise over
                            // OrgRc.Jitu0 must not exceed it. With M 50, D 5 and K 30, Test1 is
                            // 15, so raising Jitu0 from 10 to 30 pools a message showing 25.
                            AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30465) + "\r\n" + MessageTranslator.TransMsg(12532) + Helper.ConvS(Test1 + OrgRc.Jitu0, false) + sTime);
                        }

                    }
                }
                else if (s1 == "M")
                {
                    //搬入実績より大きい場合エラー
                    if (MotoRc.TJitu - (MotoRc.TJituM - OrgActrc.Jitu + Test) > Options.Gosa)
                    {
                        // An M quantity may not bring the M total below TJitu. With TJitu 40,
                        // TJituM 45, OrgActrc.Jitu 10 and Test 3, the new M total is 38, which is
                        // 2 short, so the entry stops and the message shows both totals.
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(36959) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString()
                            + MessageTranslator.TransMsg(29915) + Nrc.KBan.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString()
                            + "\r\n" + MessageTranslator.TransMsg(36165) + Helper.ConvS(MotoRc.TJituM, false)
                            + " " + MessageTranslator.TransMsg(11270) + Helper.ConvS(MotoRc.TJitu, false));
                    }

                    // M entries are also capped by KVol minus the other M quantity, taking
                    // OrgActrc.Jitu back first, in the same way as the K branch.
                    if (Test - (MotoRc.KVol - (MotoRc.TJituM - OrgActrc.Jitu)) > Options.Gosa)
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(496)
                            + Helper.ConvS(MotoRc.KVol - (MotoRc.TJituM - OrgActrc.Jitu), false) + sTime);
                    if (
                        Nrc.KBan == 0 || (Nrc.KBan != 0 && Nrc.KBan == AppGlobals.LastProc))
                    {
                        // A Modi entry at KBan 0 or at the last process may not turn an original K
                        // record into M.
                        if (DMode == TDMode.Modi && OrgRc.AKubu == "K")
                        {
                            AppStartup.Err.Pool(t + MessageTranslator.TransMsg(10446) + sTime);
                        }
                    }
                }
                else
                { //受入系
                    // Statuses other than K and M use the cap KVol - (TJitu - OrgActrc.Jitu) on
                    // every KBan, with no last-process condition.
                    if (Test - (MotoRc.KVol - (MotoRc.TJitu - OrgActrc.Jitu)) > Options.Gosa)
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(494)
                            + Helper.ConvS(MotoRc.KVol - (MotoRc.TJitu - OrgActrc.Jitu), false) + sTime);
                }

                // 046>
                //数量ゼロは確認する
                if (Nrc.Jitu == 0 && Nrc.Jitu0 == 0)
                {
                    // When both quantities are zero, the user is asked to confirm, and declining
                    // calls CancelProc. In text read/write mode no dialog appears and the zero
                    // entry goes on.
                    if (!AppGlobals.TextReadWrite && !Helper.MsgDlg(MessageTranslator.TransMsg(34422) + "\r\n" + MessageTranslator.TransMsg(52)))
                    {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34423));
                    }
                }
                //058 add
                if (Nrc.Jitu == 0 && Nrc.Jitu0 > 0)
                {
                    // Jitu zero with positive Jitu0 gets the same confirmation treatment with its
                    // own messages.
                    if (!AppGlobals.TextReadWrite && !Helper.MsgDlg(MessageTranslator.TransMsg(47284) + "\r\n" + MessageTranslator.TransMsg(52)))
                    {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(47285));
                    }
                }

                //012>
                //出庫済み以上の工程で出庫可能数を超えるならエラー
                if (MotoRc.KVol > 0)
                {
                    // When the parent has a positive KVol, negative entries may not drive the
                    // matching running total below -Gosa. The total is TJituM for M (or A with
                    // AKubu2 M) and TJitu otherwise, each after removing OrgActrc.Jitu. With TJitu
                    // 5, OrgActrc.Jitu 0 and Jitu -8 the total would be -3, and a message is
                    // pooled.
                    if (Nrc.AKubu == "M" || (Nrc.AKubu == "A" && Nrc.AKubu2 == "M"))
                    {
                        if (MotoRc.TJituM + Nrc.Jitu - OrgActrc.Jitu < -Options.Gosa)
                        {
                            AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30467) + "\r\n" + MessageTranslator.TransMsg(30468) + "\r\n" + sTime);
                        }
                    }
                    else
                    {
                        if (MotoRc.TJitu + Nrc.Jitu - OrgActrc.Jitu < -Options.Gosa)
                        {
                            AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30467) + "\r\n" + MessageTranslator.TransMsg(30469) + "\r\n" + sTime);
                        }
                    }
                }

                //101>
                //積算限度値を超えた場合の処理
                if (Actions.IsTargetToChkActLimit(ref Test4, Nrc.Code, Nrc.Bumo, DMode))
                {
                    // Test and Test2 become order totals: this record's Jitu and Jitu0 plus the
                    // stored rows whose BUN is not this Bun, so a modified line is not counted
                    // twice.
                    Test = Nrc.Jitu + Database.GetDcm("Select sum(JITU)  from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder)
                        + " and PEDA=" + Nrc.PEda.ToString() + " and " + Database.NotEqOrNull("BUN", Nrc.Bun.ToString()));
                    Test2 = Nrc.Jitu0 + Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder)
                        + " and PEDA=" + Nrc.PEda.ToString() + " and " + Database.NotEqOrNull("BUN", Nrc.Bun.ToString()));
                    // ChkActLimit compares the totals with Test4; results 1 and -1 are handled and
                    // any other result passes. With ActLimitCancelInput on, the message is pooled.
                    // Otherwise MsgDlgSwYesNo is called with !IkkatuBtnClick, and a false answer
                    // cancels through CancelProc.
                    switch (Actions.ChkActLimit(Test4, Test, Test2))
                    {
                        case 1:
                            if (Options.ActLimitCancelInput)
                            {
                                s = t + MessageTranslator.TransMsg(30470) + "\r\n"
                                    + MessageTranslator.TransMsg(30471) + "\r\n"
                                    + sTime + " " + MessageTranslator.TransMsg(16940)
                                    + Helper.ConvS(Test4, false) + "%";
                                AppStartup.Err.Pool(s);

                            }
                            else
                            {
                                s = t + MessageTranslator.TransMsg(30472) + "\r\n"
                                    + MessageTranslator.TransMsg(2189) + "\r\n"
                                    + sTime + " " + MessageTranslator.TransMsg(16940)
                                    + Helper.ConvS(Test4, false) + "%";
                                if (!Helper.MsgDlgSwYesNo(!IkkatuBtnClick, s))
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                }
                            }
                            break;
                        // The -1 case follows the same pattern as case 1 with its own message
                        // text.
                        case -1:
                            if (Options.ActLimitCancelInput)
                            {
                                s = t + MessageTranslator.TransMsg(30470) + "\r\n"
                                    + MessageTranslator.TransMsg(30473) + "\r\n"
                                    + sTime + " " + MessageTranslator.TransMsg(16940)
                                    + Helper.ConvS(Test4, false) + "%";
                                AppStartup.Err.Pool(s);
                            }
                            else
                            {
                                s = t + MessageTranslator.TransMsg(30474) + "\r\n"
                                    + MessageTranslator.TransMsg(2189) + "\r\n"
                                    + sTime + " " + MessageTranslator.TransMsg(16940)
                                    + Helper.ConvS(Test4, false) + "%";
                                if (!Helper.MsgDlgSwYesNo(!IkkatuBtnClick, s))
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                }
                            }
                            break;
                    }
                }
            }

            //098>
            //部門
            if (TextExtensions.isNullBumo(Nrc.Bumo) && !dPOrderNullMode)
            {
                // Outside dPOrderNullMode an empty department stops the entry; a non-empty one
                // must be found by UAct_SectData.FindBumoR in either mode.
                AppStartup.Err.Exit(t + MessageTranslator.TransMsg(498) + sTime);
            }
            //
            if (TextExtensions.isNotNullBumo(Nrc.Bumo) && !Actions.UAct_SectData.FindBumoR(Nrc.Bumo))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(557) + MessageTranslator.TransMsg(5433) + Nrc.Bumo);
            }

            // 236
            if (Pdata.DoSeiban != 0)
            {
                // ChkSeibanFinished runs for parents with a nonzero DoSeiban and receives
                // Pdata.Seiban and Pdata.BEda.
                Database.ChkSeibanFinished(Pdata.Seiban, Pdata.BEda);
            }
  
            //外作先
            if (TextExtensions.isNullBumo(Nrc.Vendor) && !dPOrderNullMode)
            {
                // The vendor follows the department pattern: it is required outside
                // dPOrderNullMode and, when present, looked up with the same FindBumoR section
                // lookup.
                AppStartup.Err.Exit(t + cVendorTitle + MessageTranslator.TransMsg(14358) + sTime);
            }
            if (TextExtensions.isNotNullBumo(Nrc.Vendor))
            {
                if (!Actions.UAct_SectData.FindBumoR(Nrc.Vendor))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(557) + cVendorTitle + "=" + Nrc.Vendor);
                }
            }

            //外作到着場所
            if (TextExtensions.isNullBumo(Nrc.Hokan) && !dPOrderNullMode)
            {
                // The location follows the same pattern, but its existence is checked with
                // Database.CheckHokan.
                AppStartup.Err.Exit(t + MessageTranslator.TransMsg(12974) + sTime);
            }
            if (TextExtensions.isNotNullBumo(Nrc.Hokan))
            {
                if (!Database.CheckHokan(Nrc.Hokan))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(557) + MessageTranslator.TransMsg(6235) + Nrc.Hokan);
                }
            }

            if (TextExtensions.isNotNullBumo(Nrc.Hokan))
            {
                // FindZaik looks for a stock record for this item and location. When none exists
                // and AutoAddNouba is on, the code logs if IkkatuBtnClick is set and otherwise
                // asks, cancelling on refusal. It then inserts a ZaikTbl row with GENKA from
                // GetGenkaFromCodeBumo. Without the option a message is pooled.
                if (!Actions.UAct_ZaikData.FindZaik(Nrc.Code, Nrc.Hokan, 9))
                {
                    //ヌーバ在庫の新規登録
                    if (Options.AutoAddNouba)
                    {
                        if (IkkatuBtnClick)
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(12697)
                                + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(6235) + Nrc.Hokan, true);
                        }
                        else if (!Helper.MsgDlg(MessageTranslator.TransMsg(12698) + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(11)
                            + Nrc.Hokan))
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                        }
                        Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + Database.DateUserStr(false) + ") values (" + Database.MojiIns(Nrc.Code) + ","
                            + Database.MojiIns(Nrc.Hokan) + "," + Database.MojiIns(Database.GetGenkaFromCodeBumo(Nrc.Code, Nrc.Bumo)) + Database.DateUserVal(false) + ")", true);
                    }
                    else
                    {
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(8782) + Nrc.Code + MessageTranslator.TransMsg(18) + Nrc.Hokan + sTime);
                    }
                }
                else
                {
                    // For an existing stock record, a Hand 0 parent on a location with
                    // ExclusionFlag 1 is logged when IkkatuBtnClick is set and passes without a
                    // message otherwise.
                    if (Pdata.Hand == 0 && Actions.UAct_ZaikData.ExclusionFlag == 1 && IkkatuBtnClick)
                    {
                        AppStartup.Log.Write(1, t + MessageTranslator.TransMsg(8783) + "\r\n" + MessageTranslator.TransMsg(8784) + "\r\n" + sTime + MessageTranslator.TransMsg(8785) + Nrc.Hokan, true);
                    }
                    //支給できない保管場所の時に,在庫マスタの除外がOFFならとっとと外す
                    if (TextExtensions.In(Pdata.Hand, 1, 2) && Actions.UAct_ZaikData.ExclusionFlag != 1)
                    {
                        // When Pdata.Hand is 1 or 2 and the location's ExclusionFlag is not 1, the
                        // case is logged if IkkatuBtnClick is set; otherwise a three-way dialog
                        // follows.
                        if (IkkatuBtnClick)
                        {
                            AppStartup.Log.Write(1, t + MessageTranslator.TransMsg(30475) + "\r\n" + MessageTranslator.TransMsg(7513) + "\r\n" + sTime + MessageTranslator.TransMsg(8785) + Nrc.Hokan, true);
                        }
                        else
                        {
                            iqbtnretu = Helper.MsgDlg3(MessageTranslator.TransMsg(30475) + "\r\n" + MessageTranslator.TransMsg(7513) + "\r\n" + MessageTranslator.TransMsg(52) + MessageTranslator.TransMsg(8785) + Nrc.Hokan + "\r\n\r\n" + MessageTranslator.TransMsg(8788));
                            // Yes keeps the entry as is. No sets ExclusionFlag to 1 on the stock
                            // record and posts it before continuing. Any other answer cancels.
                            if (iqbtnretu != DialogButton.Yes )
                            {
                                if (iqbtnretu == DialogButton.No )
                                {
                                    Actions.UAct_ZaikData.ExclusionFlag = 1;
                                    Actions.UAct_ZaikData.Post(true, false, true);
                                }
                                else
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                }
                            }
                        }
                    }

                }
            }

            if (TextExtensions.isNotNullBumo(Nrc.Vendor))
            {
                // gCnt holds GetGku for the vendor; the rules below treat 0 and 1 as two separate
                // cases and apply neither set of rules to other values.
                gCnt = Database.GetGku(Nrc.Vendor, true);
                //005>
                //承認情報を他社,外注指示,支給指示では必須にする
                if (Options.NoInputShouninNull)
                {
                    // Approval key, date and approver are all required when NoInputShouninNull is
                    // on and one of three cases holds. These are DSyounin with gCnt 0 and
                    // DoMultiplicity not 5, DSyouninSikyu with DoMultiplicity 5, or DSyouninSyanai
                    // with gCnt 1. One missing field is enough to pool the message.
                    if ((Options.DSyounin && gCnt == 0 && Pdata.DoMultiplicity != 5)
                        || (Options.DSyouninSikyu && Pdata.DoMultiplicity == 5)
                        || (Options.DSyouninSyanai && gCnt == 1))
                    {
                        if ((TextExtensions.isNull(Pdata.ApproveKey))
                          || (TextExtensions.isNull(Pdata.ApproveDate))
                          || (TextExtensions.isNull(Pdata.Approver)))
                        {
                            AppStartup.Err.Pool(t + MessageTranslator.TransMsg(37482) + "\r\n" + AppStartup.Pipeline.NoInputShouninNull.Title + " = ON" + "\r\n\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString());
                        }
                    }
                }

                //入力は他社だけ?
                if (Options.NotInputJ
                    && (Nrc.AKubu == "J")
                    && gCnt == 0)
                {
                    // With NotInputJ on, AKubu J is refused for gCnt 0 vendors.
                    AppStartup.Err.Pool(t + cVendorTitle + MessageTranslator.TransMsg(30476) + "\r\n" + MessageTranslator.TransMsg(30477) + "\r\n" + sTime);
                }
                //039補
                if ((Nrc.APrice != 0 && (!dPOrderNullMode || Nrc.APrice != Options.AActFloatDefVal))
                    || (gCnt == 0 // 外作は必須
                    && !TextExtensions.In(Pdata.DoMultiplicity, AppGlobals.SikyuuSet)))
                {
                    // A TankTbl row for this item and vendor is looked for in two cases. One is a
                    // nonzero APrice; in dPOrderNullMode an APrice equal to AActFloatDefVal does
                    // not count. The other is a gCnt 0 vendor on a parent outside SikyuuSet.
                    if (Database.GetInt("Select count(TID) from " + AppStartup.TankTbl + " where CODE=" + Database.MojiIns(Nrc.Code)
                        + " and VENDOR=" + Database.MojiIns(Nrc.Vendor)) == 0)
                    {
                        // A missing row is tolerated only for a gCnt 1 vendor at KBan 0 on a
                        // parent with a JCode; every other case goes to the UseItemVendorTank
                        // rule.
                        if (! TextExtensions.isNotNull(Pdata.JCode)
                            || Nrc.KBan != 0
                            || gCnt != 1 )//社内作業は適用外
                        {
                            switch (Options.UseItemVendorTank)
                            {
                                // Mode 0 accepts the entry only when the item's default vendor
                                // differs from this vendor and has its own TankTbl row. Mode 2
                                // pools a message. Values other than 0, 2 and 3 do nothing.
                                case 0: //品目マスタの外作先のデフォルト値を参照する
                                    if (Nrc.Vendor == Actions.UAct_ItemData.Vendor
                                        ||
                                        Database.GetInt("Select count(TID) from " + AppStartup.TankTbl + " where CODE=" + Database.MojiIns(Nrc.Code)
                                        + " and VENDOR=" + Database.MojiIns(Actions.UAct_ItemData.Vendor)) == 0
                                        )
                                    {
                                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(14359) + cVendorTitle + MessageTranslator.TransMsg(14360)
                                            + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + " " + cVendorTitle + "=" + Nrc.Vendor
                                            + MessageTranslator.TransMsg(12629) + Actions.UAct_ItemData.Vendor);
                                    }
                                    break;
                                case 2:
                                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(11266)
                                        + MessageTranslator.TransMsg(1612) + Nrc.Code + " " + cVendorTitle + "=" + Nrc.Vendor);
                                    break;
                                case 3:
                                    //帳票にデータがない場合、新規登録させる
                                    if (IkkatuBtnClick)
                                    {
                                        AppStartup.Log.Write(1, t + MessageTranslator.TransMsg(12699)
                                            + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + " " + cVendorTitle + "=" + Nrc.Vendor, true);
                                    }
                                    else if (!Helper.MsgDlg(MessageTranslator.TransMsg(11265)
                                        + MessageTranslator.TransMsg(1612) + Nrc.Code + " " + cVendorTitle + "=" + Nrc.Vendor))
                                    {
                                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(30478)
                                            + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + " " + cVendorTitle + "=" + Nrc.Vendor);
                                    }
                                    // Mode 3 logs or asks. It then inserts the TankTbl row with a
                                    // new TID from GetNextID_fromTbl_or_Cont, and the insert
                                    // follows the dialog whatever the answer.
                                    id = CommonHelpers.GetNextID_fromTbl_or_Cont(AppStartup.TankTbl);
                                    Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.TankTbl + "("
                                        + "CODE,VENDOR,TID" + Database.DateUserStr(false) + ") values ("
                                        + Database.MojiIns(Nrc.Code) + "," + Database.MojiIns(Nrc.Vendor) + "," + id.ToString()
                                        + Database.DateUserVal(false) + ")", true);
                                    break;
                            }
                        }
                    }
                }
                // WManNullChk receives gCnt and WMan for every entry that has a vendor.
                WManNullChk(gCnt, Nrc.WMan);

                //内作過程,基本値がない場合,帳票データがなければエラー
                if (gCnt == 1)
                {
                    // For gCnt 1 vendors with ATime plus ADTime nonzero or a parent outside
                    // SikyuuSet, a JikaTbl row for item, vendor and WCode is required. A found row
                    // is copied into JikaMentRc from JikaData.All.
                    if (Nrc.ATime + Nrc.ADTime != 0 || !TextExtensions.In(Pdata.DoMultiplicity, AppGlobals.SikyuuSet))
                    {
                        if (JikaData.FindJika(Nrc.Code, Nrc.Vendor, Nrc.WCode))
                        {
                            JikaMentRc = JikaData.All;
                        }
                        else
                        {
                            // UseItemVendorKout mode 0 falls back to the item's default vendor,
                            // and mode 2 pools a message. Mode 3 logs or asks, inserts a JikaTbl
                            // row, and sets only Code, Vendor and WCode on JikaMentRc, leaving its
                            // other fields as they were.
                            switch (Options.UseItemVendorKout)
                            {
                                case 0:
                                    if (Nrc.Vendor != Actions.UAct_ItemData.Vendor
                                        && JikaData.FindJika(Nrc.Code, Actions.UAct_ItemData.Vendor, Nrc.WCode))
                                    {
                                        JikaMentRc = JikaData.All;
                                    }
                                    else
                                    {
                                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(14359) + cVendorTitle + MessageTranslator.TransMsg(14361)
                                           + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + " " + cVendorTitle + "=" + Nrc.Vendor
                                           + MessageTranslator.TransMsg(12629)
                                           + Actions.UAct_ItemData.Vendor);
                                    }
                                    break;
                                case 2:
                                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(12964) + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(13928) + Nrc.Vendor);
                                    break;
                                case 3:
                                    if (IkkatuBtnClick)
                                    {
                                        AppStartup.Log.Write(1, t + MessageTranslator.TransMsg(12975) + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(13928)
                                            + Nrc.Vendor, true);
                                    }
                                    else if (!Helper.MsgDlg(MessageTranslator.TransMsg(12962) + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(13928) + Nrc.Vendor))
                                    {
                                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(36915) + "\r\n" + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(13928) + Nrc.Vendor);
                                    }
                                    Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.JikaTbl + "("
                                        + "CODE,VENDOR,WCODE" + Database.DateUserStr(false) + ") values ("
                                        + Database.MojiIns(Nrc.Code) + "," + Database.MojiIns(Nrc.Vendor) + "," + Database.MojiIns(Nrc.WCode)
                                        + Database.DateUserVal(false) + ")", true);
                                    JikaMentRc.Code = Nrc.Code;
                                    JikaMentRc.Vendor = Nrc.Vendor;
                                    JikaMentRc.WCode = Nrc.WCode;
                                    break;
                            }
                        }
                    }
                }
            }

            if (!dPOrderNullMode)
            {
                if (MotoRc.KVol != Nrc.Jitu && Nrc.AKubu == "I"
                      && MotoRc.KVol != Nrc.Jitu + MotoRc.TJitu)
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(36916) + sTime);
                }
                //seiban利用の場合，受入系はだめで他社から
                if (AppStartup.Opt.Seiban && Nrc.AKubu == "I" && TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    // With the Seiban option on, records whose DoSeiban is in fbs_SeibanSet cannot
                    // use AKubu I.
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(21777) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString());
                }
            }
            // For statuses whose first character is in ZaikInKubuSetch or is M, two zero-value
            // rules apply. With NoInputShagaiPrice0 on, a zero APrice is refused for gCnt 0
            // vendors outside SikyuuSet. With NoInputShanaiTime0 on, a zero APrice together with a
            // zero ATime is refused for gCnt 1 vendors.
            if (TextExtensions.In(Helper.Character(Nrc.AKubu), TextExtensions.Concat(AppGlobals.ZaikInKubuSetch, new string[] { "M" })))
            {
                if (Options.NoInputShagaiPrice0 && Nrc.APrice == 0 && TextExtensions.isNotNullBumo(Nrc.Vendor) && Database.GetGku(Nrc.Vendor, true) == 0
                    && !TextExtensions.In(MotoRc.DoFukusuu, AppGlobals.SikyuuSet))
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(19994) + sTime);
                }

                if (Options.NoInputShanaiTime0
                    && Nrc.APrice == 0 && Nrc.ATime == 0 && TextExtensions.isNotNullBumo(Nrc.Vendor) && Database.GetGku(Nrc.Vendor, true) == 1)
                {
                    AppStartup.Err.Pool(t + MessageTranslator.TransMsg(19996) + sTime);
                }
            }

            if (Nrc.KBan == 0)
            {
                //支給は支給設定で指定したものを変更したら警告する
                if (chkzai == 1)
                {
                    if (Nrc.APrice != Pdata.Price)
                    {
                        s4 = MessageTranslator.TransMsg(22869) + Helper.ConvS(Nrc.APrice, false) + MessageTranslator.TransMsg(22870) + Helper.ConvS(Pdata.Price, false);
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(22871) + sTime + s4);
                    }
                    if (Nrc.Vendor != Pdata.Vendor)
                    {
                        s4 = MessageTranslator.TransMsg(18443) + Nrc.Vendor + MessageTranslator.TransMsg(18443) + Pdata.Vendor;
                        AppStartup.Err.Pool(t + MessageTranslator.TransMsg(22871) + sTime + s4);
                    }
                }
            }
            else//指示外でも登録済みなら支給設定のチェックを行わない
            {
                if (Database.GetInt("Select Count( * ) FROM " + AppStartup.JikaTbl + " j1," + AppStartup.SectTbl + " s WHERE CODE= " + Database.MojiIns(Nrc.Code)
                    + " and VENDOR =" + Database.MojiIns(Nrc.Vendor) + " and WCODE=" + Database.MojiIns(Nrc.WCode) + " and j1.VENDOR=s.BUMO and s.GKU = 0")
                    == 0)
                {
                    {
                        if (chkzai == 1)
                        {
                            if (Nrc.APrice != Pdata.Price)
                            {
                                s4 = MessageTranslator.TransMsg(22869) + Helper.ConvS(Nrc.APrice, false) + MessageTranslator.TransMsg(22870) + Helper.ConvS(Pdata.Price, false);
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(22871) + sTime + s4);
                            }
                            if (Nrc.Vendor != Pdata.Vendor)
                            {
                                s4 = MessageTranslator.TransMsg(18443) + Nrc.Vendor + MessageTranslator.TransMsg(18443) + Pdata.Vendor;
                                AppStartup.Err.Pool(t + MessageTranslator.TransMsg(22871) + sTime + s4);
                            }
                        }
                    }
                }
            }
            //
            if (DMode == TDMode.MinusJitu || (DMode == TDMode.Modi && OrgRc.Jitu0 < 0))
            {
                // On KBan 0 for records with DoRirekiKo 1 or DoSeiban in fbs_SeibanSet, MinusJitu
                // entries and modifications of a negative original copy Jitu0 into Nrc.TUVol. The
                // caller sees the change through the ref parameter.
                if (Nrc.KBan == 0)
                {
                    if (Nrc.DoRirekiKo == 1 || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        Nrc.TUVol = Nrc.Jitu0;
                    }
                }
            }

            //締日チェック
            if (Actions.UAct_SectData.Sime > 0 && Actions.UAct_SectData.Sime <= 31)
            {
                // When UAct_SectData.Sime is between 1 and 31, a vendor LASTSIMEDATE on or after
                // FDate (in text order) pools a message for New and MinusJitu. For Modi it does so
                // only when HenkouAriChkForSiharai finds a change between OrgRc and Nrc.
                if (string.Compare(Database.GetStr("select LASTSIMEDATE from " + AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(Nrc.Vendor)), Nrc.FDate) >= 0)
                {
                    s4 = "";
                    if ( TextExtensions.In(DMode , TDMode.New , TDMode.MinusJitu) ||
                        (DMode == TDMode.Modi && Actions.HenkouAriChkForSiharai(OrgRc, Nrc)))
                    {
                        // The pooled text is chosen by DMode, one message for each of the three
                        // modes the enclosing test admits.
                        switch (DMode)
                        {
                            case TDMode.New:
                                s4 = MessageTranslator.TransMsg(44137);
                                break;
                            case TDMode.Modi:
                                s4 = MessageTranslator.TransMsg(44138);
                                break;
                            case TDMode.MinusJitu:
                                s4 = MessageTranslator.TransMsg(44139);
                                break;
                        }
                        AppStartup.Err.Pool(s4);
                    }
                }
            }

            //開始日時と終了日時のチェック
            if (parentForm == ASingForm.Instance)
            {
                // On the ASingForm screen, start date and time must be given together. With both
                // present, CalcWorkTime measures the span from start to FDate and FTime, and a
                // negative span pools a message showing both ends. A null result skips the
                // comparison.
                if (TextExtensions.isNotNull(Nrc.BDate) && TextExtensions.isNotNull(Nrc.BTime))
                {
                    var d = CalcWorkTime(Nrc.BDate, Nrc.BTime, Nrc.FDate, Nrc.FTime);
                    if (TextExtensions.isNotNull(d))
                    {
                        if (d.Value.TotalHours < 0)
                        {
                            var s41 = string.Format(MessageTranslator.TransMsg(44783), Helper.ShowDateFormat(Nrc.BDate), Nrc.BTime);
                            var s42 = string.Format(MessageTranslator.TransMsg(44784), Helper.ShowDateFormat(Nrc.FDate), Nrc.FTime);
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(44785) + "\r\n" + s41 + "\r\n" + s42);
                        }
                    }
                }
                else if (TextExtensions.isNotNull(Nrc.BDate) && TextExtensions.isNull(Nrc.BTime))
                {
                    // Giving only one of BDate and BTime pools the message matching the missing
                    // half.
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(44786));
                }
                else if (TextExtensions.isNull(Nrc.BDate) && TextExtensions.isNotNull(Nrc.BTime))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(44787));
                }
            }

            // ErrF.Return(null) runs just before the method returns true, the only value this
            // method returns.
            SharedState.ErrF.Return(null);
            return true;
        }
    }
}

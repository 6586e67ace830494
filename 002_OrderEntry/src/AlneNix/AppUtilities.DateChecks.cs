/*
 * Handles date strings packed as eight date digits plus one shift character, for example
 * "202405071", and converts them to and from DateTime values and display text. Dates can also be
 * checked against the work calendar held in WideCale. _SetDateFormat turns typed input into the
 * packed form, and _ShowDateFormat turns the packed form back into text with a chosen order,
 * separator and shift position. CalcYYMMDD moves a packed date by days, and CalcTogetuDate and
 * CalcZengetuDate use it to build month-long ranges ending in the shift "z". The Cale* methods map
 * a date to a calendar position jp through FindCalePoint and the SaCaleP offset, and report a hit,
 * a step back or an out-of-range date through CaleOk, CaleStatus and the CaleFindIndex field.
 * State is read from AppGlobals and Settings, above all Today19S, the calendar bounds and the
 * TextReadWrite flag, which switches message and check behaviour.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace AlneNix
{
    public partial class AppUtilities
    {
        /// <summary>
        /// Adds d days to a packed date and keeps its ninth (shift) character. For example,
        /// "202401301" with d = 5 becomes 2024/01/30 + 5 days = "20240204" + "1" = "202402041", and
        /// a negative d moves the date back. A failure to normalize or parse the date goes to the
        /// catch block. ErrMsgStr only adds text to the failure message.
        /// </summary>
        public string CalcYYMMDD(string ymd, int d, string ErrMsgStr = "")
        {
            string Result = "";
            // The global separator and short date format are saved so they can be put back,
            // because the method changes both while it converts.
            string DateSeparatorOrg = AppGlobals.DateSeparator; string ShortDateFormatOrg = AppGlobals.ShortDateFormat;
            try
            {
                string Dddao_d0; double dao;
                dao = ConvDbl(d);
                // The globals stay changed for the whole conversion. Both exit paths restore them,
                // so no caller sees the temporary values.
                AppGlobals.DateSeparator = "/";
                AppGlobals.ShortDateFormat = "YY/MM/DD";
                // SetYMD19S normalizes the input before it is sliced. The slicing assumes yyyyMMdd
                // in the first eight characters, and ymd[8] below needs at least nine characters.
                ymd = SetYMD19S(ymd);
                Dddao_d0 = (TextExtensions.Substr(ymd, 0, 4) + "/" + TextExtensions.Substr(ymd, 4, 2) + "/" + TextExtensions.Substr(ymd, 6, 2));
                DateTime mTDateTime = Convert.ToDateTime(Dddao_d0);
                // The shift character is copied through unchanged; only the date part is shifted.
                // ymd[8] throws on a shorter string, and that exception also leads to the catch
                // block.
                Result = FormatDateTime("yyyyMMdd", mTDateTime.AddDays(dao)) + ymd[8];
                // The settings are restored here on success; when an exception is thrown, the
                // catch block puts the separator and format back.
                AppGlobals.DateSeparator = DateSeparatorOrg;
                AppGlobals.ShortDateFormat = ShortDateFormatOrg;
            }
            catch
            {
                AppGlobals.DateSeparator = DateSeparatorOrg;
                AppGlobals.ShortDateFormat = ShortDateFormatOrg;
                // While AppGlobals.EnvVerUp_Upgrading is set, a bad date is only logged and the
                // fixed string "999999991" is returned, so processing can go on. Otherwise control
                // passes to AppStartup.Err.Exit, and Result is still "" if that call returns.
                if (AppGlobals.EnvVerUp_Upgrading == true)
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(43525) + "\r\n" + ymd + "\r\n" + ErrMsgStr, true);
                    Result = "999999991";
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(43525) + "\r\n" + ErrMsgStr);
                }
            }
            return Result;
        }


        /// <summary>
        /// Returns true for the two fixed strings "000000011" and "999999991" and for null input,
        /// without parsing them. Any other value is normalized by SetDateFormat when doSet is true
        /// and then converted. doMsg shows message 31674 when the date is rejected.
        /// </summary>
        public bool IsDate(String YYYYMMDDS, bool doMsg = false, bool doSet = true)
        {
            bool result = (YYYYMMDDS == "000000011" || YYYYMMDDS == "999999991") || TextExtensions.isNull(YYYYMMDDS);
            if (result == true) return true;
            if (doSet)
            {
                YYYYMMDDS = SetDateFormat(YYYYMMDDS);
            }
            DateTime chk = YYYYMMDDSToTDateTime(YYYYMMDDS);

            // YYYYMMDDSToTDateTime gives back 1000/01/01 for input it cannot read, so a result
            // equal to that date is the one case treated as invalid.
            if (Convert.ToDateTime("1000/01/01") == chk)
            {
                result = false;
                if (doMsg)
                    MsgS(MessageTranslator.TransMsg(31674));

            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 受け取った日付が採番として正しく無い場合、
        /// 正しい日付が受け取れるまで入力ダイアログ通知する
        /// </summary>
        /// <param name="dDate"></param>
        /// <returns></returns>
        public bool isDateLoop(ref string dDate)
        {
            // dDate is passed by reference and holds whatever the user last typed, in raw form.
            // SetDateFormat is applied only to the copy passed to IsDate, so the caller still gets
            // the unformatted text and must normalize it itself.
            bool result = false;
            result = IsDate(SetDateFormat(dDate));
            if (result == false)
            {
                // ダイアログ通知の場合は正しい日付はダイアログからもらう
                do
                {
                    // ダイアログでエスケープが押されたら処理を抜ける
                    if (InputQuery(MessageTranslator.TransMsg(15652), MessageTranslator.TransMsg(15653), ref dDate, null, true) == false)
                        return result;

                } while (!IsDate(SetDateFormat(dDate)));  // 日付形式が正しくない間は入力を繰り返す

                // The loop only exits here after IsDate accepts the input. A cancelled dialog has
                // already returned false above, leaving dDate as last typed.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 日付の減算を行う
        /// </summary>
        /// <param name="OrgDate"></param>
        /// <param name="NewDate"></param>
        /// <returns></returns>
        public int NissuuSa(string OrgDate, string NewDate)
        {
            // Only the first eight characters of each argument are used, so a trailing shift
            // character is ignored. Convert.ToDateTime throws a FormatException if either value is
            // not a real date.
            string Dddao_d0; string Dddao_d1;
            Dddao_d0 = (TextExtensions.Substr(OrgDate, 0, 4) + "/" + TextExtensions.Substr(OrgDate, 4, 2) + "/" + TextExtensions.Substr(OrgDate, 6, 2));
            DateTime tTDateTime = Convert.ToDateTime(Dddao_d0);
            Dddao_d1 = (TextExtensions.Substr(NewDate, 0, 4) + "/" + TextExtensions.Substr(NewDate, 4, 2) + "/" + TextExtensions.Substr(NewDate, 6, 2));
            // The result is NewDate minus OrgDate in whole days. For example, OrgDate "20240101"
            // and NewDate "20240301" give 60, because 2024 is a leap year. Swapping the two
            // arguments gives -60.
            TimeSpan tTimeSpan = Convert.ToDateTime(Dddao_d1) - tTDateTime;
            return tTimeSpan.Days;
        }

        /// <summary>
        /// Counts calendar months between two packed dates from year and month alone; the day is
        /// parsed only to validate the date. The month difference is then folded into the year
        /// difference.
        /// </summary>
        public int MonthSa(string OrgDate, string NewDate)
        {
            string Dddao_org; string Dddao_new;
            Dddao_org = (TextExtensions.Substr(OrgDate, 0, 4) + "/" + TextExtensions.Substr(OrgDate, 4, 2) + "/" + TextExtensions.Substr(OrgDate, 6, 2));
            DateTime orgTDateTime = Convert.ToDateTime(Dddao_org);
            Dddao_new = (TextExtensions.Substr(NewDate, 0, 4) + "/" + TextExtensions.Substr(NewDate, 4, 2) + "/" + TextExtensions.Substr(NewDate, 6, 2));
            DateTime newTDateTime = Convert.ToDateTime(Dddao_new);

            int yearManthSa = 0, monthSa=0;
            // Example: OrgDate "20231115" and NewDate "20240203" give a year difference of 1 and a
            // month difference of -9. The borrow below turns this into 0 years and 3 months, so
            // the result is 3 even though fewer than three full months have passed.
            yearManthSa = newTDateTime.Year - orgTDateTime.Year;
            monthSa = newTDateTime.Month - orgTDateTime.Month;

            // newDateの月の方が小さい場合は1年繰り下げる
            if (monthSa < 0)
            {
                yearManthSa--;
                monthSa += 12;
            }

            // When NewDate is in an earlier year, yearManthSa is negative and is added as well, so
            // the result is then a negative month count.
            if (yearManthSa != 0)
            {
                monthSa += yearManthSa * 12;
            }
                
            return monthSa;
        }




        /// <summary>
        /// 日付変換ユーティリティ
        /// </summary>
        /// <param name="dDate"></param>
        /// <param name="dYear2"></param>
        /// <returns></returns>
        public string TDateTimeToDateStrSura(DateTime dDate, Boolean dYear2)
        {
            // The DateTime is formatted as yyyyMMdd and the fixed shift "1" is appended, giving
            // the nine-character form that ShowDateFormatOrg expects. The output order, shift
            // position and separator come from Settings, and dYear2 selects the year style.
            string yyyymmdds = FormatDateTime("yyyyMMdd", dDate) + "1";    
            return ShowDateFormatOrg(yyyymmdds, true, true, true, dYear2, true, true, false, Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
        }




        /// <summary>
        /// DateTime型を時間として整形する
        /// </summary>
        /// <param name="dTime">DateTime型時間</param>
        /// <param name="ShowS">秒まで表示するかどうか</param>
        /// <param name="ShowMS">ミリ秒まで表示するかどうか</param>
        /// <returns></returns>
        public string TDateTimeToTimeStr(DateTime dTime, Boolean ShowS, Boolean ShowMS)
        {
            string result = "";
            // "HH" is the 24 hour clock, so 13:05 comes out as "13:05" and 01:05 as "01:05".
            result = "HH:mm";
            // ShowMS does not require ShowS. The ".fff" fraction is appended through BetweenAddStr
            // to whatever pattern has been built so far, so ShowMS alone adds milliseconds
            // directly after the minutes.
            if(ShowS)
            {
                result = BetweenAddStr(":", result, "ss");
            }
            if(ShowMS)
            {
                result = BetweenAddStr(".", result, "fff");
            }
            return FormatDateTime(result, dTime);
        }
      
        // 工期端数切上げに対応するメソッド
        public decimal CalcKouki(decimal Kouki, decimal Kouki2, decimal TaniKouki, decimal Vol)
        {
            // Only the per-unit part, TaniKouki × Vol, goes through OrgF45 when
            // Settings.KuriageTaniKouki is on. Kouki and Kouki2 are added exactly as given. For
            // example, 2.5 × 3 = 7.5 is passed to OrgF45 before the two fixed terms are added.
            decimal wVal = TaniKouki * Vol;
            if(Settings.KuriageTaniKouki == true)
            {
                wVal = OrgF45(wVal, 0, 1);
            }
            return Kouki + Kouki2 + wVal;
        }

        /// <summary>
        /// Parses free-form date input into the packed form yyyy + MM + dd + shift and writes it
        /// back into dDate. Input is split on Settings.DateSeparator into up to four parts. The
        /// local helpers then assign the parts to year, month, day and shift by format, count and
        /// OrderByDay. Missing parts are filled from Today19S and defaults, and the result can
        /// optionally be validated. The return value is false for an empty part, for a failed check
        /// in a check mode, or for null input in DateNulCheck mode.
        /// </summary>
        public bool _SetDateFormat(ref String dDate, AppGlobals.TYMDFormat YMDFormat, AppGlobals.TDateCheckMode DateCheckMode, bool ShowCheckMsg, bool OrderByDay, AppGlobals.TShowShiftMode ShiftMode, AppGlobals.TShowYearMode YearMode)
        {
            bool result;
            string parsms, tTagNo;
            string tYYYY, tMM, tDD, tSS;
            // Slots 1 to 4 hold the split parts. Slot 0 is never written and stays empty, so
            // ConNvFormatArrayLength, which counts all five slots, returns the number of parts.
            string[] yms = new string[5] { "", "", "", "", "" };
            // The only characters accepted as a shift by DateCheck are the letters A to O, "z",
            // and the digits 1 to 9.
            string[] Shiftchar = new string[24 + 1] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O",  "z", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            int idx;

            parsms = Settings.DateSeparator;
            tTagNo = "";
            tYYYY = ""; tMM = ""; tDD = ""; tSS = "";
            // The shared error text is cleared first, so a message built later only describes this
            // call. DateCheck fills it in when it rejects a date.
            AppGlobals.ShiftErrStr = "";

            // 指定された年月日の配列の空の値を除いた個数を取得する
            Func<string[], int> ConNvFormatArrayLength = datevalue =>
            {
                // Counts the slots that are not empty. The dispatch below re-reads this count
                // after each helper, because the helpers empty slots as they consume parts.
                int cnt = datevalue.Length;
                foreach (string v in datevalue)
                {
                    if (string.IsNullOrEmpty(v))
                        cnt--;
                }
                return cnt;
            };

            // 年月日シフトの4区切りの入力からシフトを取り出し、年月日の3区切りに詰める
            Action<string[], AppGlobals.TYMDFormat, AppGlobals.TShowShiftMode> RestDateFormat2 = (tyms, tYMDFormat, tShiftMode) =>
            {
                // With the shift at the head, the first part becomes tSS and the other three move
                // left one slot. In any other mode, including NoShowShift, the fourth part is
                // taken as the shift. Slot 4 is then cleared so the count drops to three.
                switch (tShiftMode)
                {
                    case AppGlobals.TShowShiftMode.ShowShiftHead:
                        tSS = tyms[1];
                        tyms[1] = tyms[2];
                        tyms[2] = tyms[3];
                        tyms[3] = tyms[4];
                        break;
                    default:
                        tSS = tyms[4];
                        break;
                }
                tyms[4] = "";
            };

            // 年月日の3区切りの入力を書式に従って年月日に振り分ける
            Action<string[], AppGlobals.TYMDFormat, AppGlobals.TShowShiftMode, bool> RestDateFormat1 = (tyms, tYMDFormat, tShiftMode, tOrderByDay) =>
            {
                // Three parts are assigned by YMDFormat. YMD reads year, month, day, and DMY reads
                // day, month, year. Every other format falls to month, day, year.
                switch (tYMDFormat)
                {
                    case AppGlobals.TYMDFormat.YMD:
                        tYYYY = tyms[1]; tMM = tyms[2]; tDD = tyms[3];
                        break;
                    case AppGlobals.TYMDFormat.DMY:
                        tDD = tyms[1]; tMM = tyms[2]; tYYYY = tyms[3];
                        break;
                    default:
                        tMM = tyms[1]; tDD = tyms[2]; tYYYY = tyms[3];
                        break;
                }
            };

            // 2区切りの入力を振り分ける（伝票入力は月日、それ以外は年月）
            Action<string[], AppGlobals.TYMDFormat, AppGlobals.TShowShiftMode, bool> SortDateFormat = (tyms, tYMDFormat, tShiftMode, tOrderByDay) =>
            {
                // With OrderByDay, two parts are read as month and day, except in DMY, where they
                // are day and month. Without it, they are read as year and month, in the order the
                // format implies.
                switch (tYMDFormat)
                {
                    case AppGlobals.TYMDFormat.YMD:
                        if (tOrderByDay)
                        {
                            tMM = tyms[1]; tDD = tyms[2];
                        }
                        else
                        {
                            tYYYY = tyms[1]; tMM = tyms[2];
                        }
                        break;
                    case AppGlobals.TYMDFormat.DMY:
                        if (tOrderByDay)
                        {
                            tDD = tyms[1]; tMM = tyms[2];
                        }
                        else
                        {
                            tMM = tyms[1]; tYYYY = tyms[2];
                        }
                        break;
                    default:
                        if (tOrderByDay)
                        {
                            tMM = tyms[1]; tDD = tyms[2];
                        }
                        else
                        {
                            tMM = tyms[1]; tYYYY = tyms[2];
                        }
                        break;
                }
            };

            // 区切りなしの入力値を日付としてフォーマットする
            Action<string, AppGlobals.TYMDFormat, AppGlobals.TShowShiftMode, AppGlobals.TShowYearMode, bool> SortDateFormatSingle = (tDate, tYMDFormat, tShiftMode, tYearMode, tOrderByDay) =>
            {
                // A one-character shift is cut from the head or tail first, so "0507A" in tail
                // mode becomes tSS = "A" and "0507". In NoShowShift mode nothing is removed.
                switch (tShiftMode)
                {
                    case AppGlobals.TShowShiftMode.ShowShiftHead:
                        tSS = TextExtensions.Substr(tDate, 0, 1);
                        tDate = TextExtensions.Substr(tDate, 1, tDate.Length - 1);
                        break;
                    case AppGlobals.TShowShiftMode.ShowShfitTail:
                        tSS = TextExtensions.Substr(tDate, tDate.Length - 1, 1);
                        tDate = TextExtensions.Substr(tDate, 0, tDate.Length - 1);
                        break;
                }
                // yearLen is the width left for the year once month and day take four characters:
                // 2 for six digits and 4 for eight. Lengths other than 2, 4, 6 or 8 leave every
                // part empty.
                int yearLen = tDate.Length - 4;
                if (tDate.Length == 2)
                {
                    if (tOrderByDay)
                        tDD = tDate;
                    else
                        tYYYY = tDate;
                }
                else if (tDate.Length == 4)
                {
                    if (tOrderByDay)
                    {
                        tMM = TextExtensions.Substr(tDate, 0, 2);
                        tDD = TextExtensions.Substr(tDate, 2, 2);
                    }
                    else
                    {
                        tYYYY = TextExtensions.Substr(tDate, 0, 2);
                        tMM = TextExtensions.Substr(tDate, 2, 2);
                    }
                }
                else if (tDate.Length == 6 || tDate.Length == 8)
                {
                    // Example: "240507" in YMD gives tYYYY "24", tMM "05" and tDD "07". The same
                    // digits in DMY give tDD "24", tMM "05" and tYYYY "07".
                    switch (tYMDFormat)
                    {
                        case AppGlobals.TYMDFormat.YMD:
                            tYYYY = TextExtensions.Substr(tDate, 0, yearLen);
                            tMM = TextExtensions.Substr(tDate, yearLen, 2);
                            tDD = TextExtensions.Substr(tDate, yearLen + 2, 2);
                            break;
                        case AppGlobals.TYMDFormat.DMY:
                            tDD = TextExtensions.Substr(tDate, 0, 2);
                            tMM = TextExtensions.Substr(tDate, 2, 2);
                            tYYYY = TextExtensions.Substr(tDate, 4, yearLen);
                            break;
                        default:
                            tMM = TextExtensions.Substr(tDate, 0, 2);
                            tDD = TextExtensions.Substr(tDate, 2, 2);
                            tYYYY = TextExtensions.Substr(tDate, 4, yearLen);
                            break;
                    }
                }
            };

            // Validates the assembled parts only when AppGlobals.TextReadWrite is set. In every
            // other mode it returns true at once, so neither the calendar date nor the shift
            // character is checked here. On rejection it stores a description of the parts in
            // AppGlobals.ShiftErrStr for the caller's message.
            Func<string, string, string, string, bool> DateCheck = (yyyy, mm, dd, ss) =>
            {
                if (AppGlobals.TextReadWrite)
                {
                    DateTime TestTime;
                    bool bl;
                    DateTime MaxDateTime;
                    bool TimeOK;

                    bl = TextExtensions.DateTimeParse("9999/12/31 z", out MaxDateTime, null);
                    // A combined length over nine characters skips parsing the input and goes
                    // straight to the fixed fallback text.
                    if ((yyyy + mm + dd + ss).Length <= 9)
                    {
                        TimeOK = TextExtensions.DateTimeParse(yyyy + "/" + mm + "/" + dd + " " + ss, out TestTime, null);
                        if (DateTime.Compare(TestTime, MaxDateTime) > 0)
                            TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                        if (TimeOK == false)
                            TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                    }
                    else
                        TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);

                    {
                        var withBlock = TestTime;
                        if (TextExtensions.In(AppGlobals.WideType, new[] { AppGlobals.DBType.DBOracleODP, AppGlobals.DBType.DBOdpMan }))
                            TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);

                        if (withBlock.Day != Convert.ToInt32(dd))

                            TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                        if (withBlock.Month != Convert.ToInt32(mm))
                            TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                        if (withBlock.Year != Convert.ToInt32(yyyy))
                            TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                        if (TextExtensions.In(AppGlobals.WideType, new[] { AppGlobals.DBType.DBSQLServerODBC, AppGlobals.DBType.DBSQLServerODBC2, AppGlobals.DBType.DBSQLServer, AppGlobals.DBType.DBSQLServer2 }))
                        {
                            if (TimeOK == false)
                                TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                            if (withBlock.Day != Convert.ToInt32(dd))
                                TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                            if (withBlock.Month != Convert.ToInt32(mm))
                                TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                            if (withBlock.Year != Convert.ToInt32(yyyy))
                                TimeOK = TextExtensions.DateTimeParse("9999/01/01 1", out TestTime, null);
                        }
                        else
                            TimeOK = TestTime.ToString("yyyy/MM/dd z") == yyyy + "/" + mm + "/" + dd + " " + ss;
                    }
                    // シフト文字として使用できない文字はエラー
                    if (Array.IndexOf(Shiftchar, ss) < 0)
                        TimeOK = false;
                    if (!TimeOK)
                    {
                        // The parts are written out with labels so the check message shows exactly
                        // what was split out of the input.
                        AppGlobals.ShiftErrStr = MessageTranslator.TransMsg(19829) + ":yyyy=" + yyyy + "mm=" + mm + "dd=" + dd + "ss=" + ss;
                        return false;
                    }
                }
                return true;
            };

            // The method starts from success. Each later check can only set result to false.
            result = true;

            // For null input dDate is left unchanged. The call fails only in DateNulCheck mode,
            // which also shows messages 19827 and 17479 when ShowCheckMsg is set. Every other mode
            // accepts an empty date.
            if (TextExtensions.isNull(dDate))
            {
                if (DateCheckMode == AppGlobals.TDateCheckMode.DateNulCheck)
                {
                    result = false;

                    if (ShowCheckMsg)
                        MsgS( MessageTranslator.TransMsg(19827) + "\r\n" + MessageTranslator.TransMsg(17479));

                }
                return result;
            }

            // The slots and parts are cleared before splitting. The lambdas write into these
            // captured locals rather than returning values.
            for (idx = 1; idx <= 4; idx++)
            {
                yms[idx] = "";
            }
            tYYYY = ""; tMM = ""; tDD = ""; tSS = "";
            tTagNo = dDate;
            int ynull = 0;
            idx = 1;
            // CutStr takes the next part off tTagNo. The loop continues while text remains and
            // fewer than four parts have been taken, so any text after the fourth part is not
            // used. Empty parts are counted in ynull.
            do
            {
                yms[idx] = CutStr(parsms, ref tTagNo, false);
                if (TextExtensions.isNull(yms[idx]))
                    ynull++;
                ++idx;
            } while (!(!(!TextExtensions.isNull(tTagNo)) || idx == 5));

            // An empty part, as in "2024//05", makes the call fail here. dDate keeps its original
            // text and no check message is shown.
            if (ynull >= 1)
                return false;



            // 年月日とシフトの4区切り
            if (ConNvFormatArrayLength(yms) == 4)
            {
                // The four dispatch steps cascade. After the shift is removed, four parts fall
                // through to the three-part step. For example, "A/2024/5/7" with the shift at the
                // head in YMD gives tSS "A", then 2024, "5" and "7", which later become
                // "20240507A".
                RestDateFormat2(yms, YMDFormat, ShiftMode);
            }
            // 年月日の3区切り
            if (ConNvFormatArrayLength(yms) == 3)
            {
                // Three parts, whether typed that way or left by the four-part step, are assigned
                // by YMDFormat.
                RestDateFormat1(yms, YMDFormat, ShiftMode, OrderByDay);
            }
            // 2区切り
            if (ConNvFormatArrayLength(yms) == 2)
            {
                // Two parts are read as month and day with OrderByDay, or as year and month
                // without it.
                SortDateFormat(yms, YMDFormat, ShiftMode, OrderByDay);
            }
            // 区切りなし
            if (ConNvFormatArrayLength(yms) == 1)
            {
                // With no separator, the whole text is split by its length in
                // SortDateFormatSingle.
                SortDateFormatSingle( yms[1],  YMDFormat,  ShiftMode,  YearMode,  OrderByDay);
            }

            //WMSの入力（伝票）は日付の曜日番号は任意になる
            if (OrderByDay == true)
            {
                //日の入力がない場合は空にする、シフト番号がある場合はそのまま使用する
                if (TextExtensions.isNull(tDD))
                {
                    tMM = ""; tYYYY = ""; tSS = "";
                }
                else
                {
                    // With OrderByDay, a day is required and everything else defaults: shift "1",
                    // this month and this year from Today19S. For example, "5/7" in YMD becomes
                    // the current year + "05" + "07" + "1".
                    if (TextExtensions.isNull(tSS))
                        tSS = "1";
                    if (tDD.Length == 1)
                        tDD = "0" + tDD;
                    if (TextExtensions.isNull(tMM))
                        tMM = TextExtensions.Substr(AppGlobals.Today19S, 4, 2);
                    if (tMM.Length == 1)
                        tMM = "0" + tMM;
                    if (TextExtensions.isNull(tYYYY))
                        tYYYY = TextExtensions.Substr(AppGlobals.Today19S, 0, 4);
                    // A short year keeps its typed digits, and the missing leading digits are
                    // taken from the current year in Today19S. For example, "24" becomes the first
                    // two characters of Today19S + "24".
                    if (tYYYY.Length < 4)
                        tYYYY = TextExtensions.Substr(AppGlobals.Today19S, 0, 4 - tYYYY.Length) + tYYYY;
                }
            }
            //月の入力がなかった場合、本日の月に置き換える
            else
            {
                if (TextExtensions.isNull(tYYYY))
                {
                    // Without OrderByDay, a year is required. When none was found, every part is
                    // emptied and dDate becomes "".
                    tMM = ""; tDD = ""; tSS = "";
                }
                else
                {
                    // Without OrderByDay the defaults are shift "1", day "01" and this month. For
                    // example, "24/5" in YMD becomes year-prefixed "2024" + "05" + "01" + "1",
                    // given that Today19S starts with "20".
                    if (TextExtensions.isNull(tSS))
                        tSS = "1";
                    if (TextExtensions.isNull(tDD))
                        tDD = "01";
                    if (tDD.Length == 1)
                        tDD = "0" + tDD;
                    if (TextExtensions.isNull(tMM))
                        tMM = TextExtensions.Substr(AppGlobals.Today19S, 4, 2);
                    if (tMM.Length == 1)
                        tMM = "0" + tMM;
                    if (tYYYY.Length < 4)
                        tYYYY = TextExtensions.Substr(AppGlobals.Today19S, 0, 4 - tYYYY.Length) + tYYYY;

                }
            }

            // Width limits and DateCheck apply only in the DateCheck and DateNulCheck modes. Other
            // modes accept any assembled parts.
            if ((TextExtensions.In(DateCheckMode, new AppGlobals.TDateCheckMode[] { AppGlobals.TDateCheckMode.DateCheck, AppGlobals.TDateCheckMode.DateNulCheck })))
            {
                if (4 < tYYYY.Length)
                    result = false;
                if (2 < tMM.Length)
                    result = false;
                if (2 < tDD.Length)
                    result = false;
                if (1 < tSS.Length)
                    result = false;
                if (!DateCheck(tYYYY, tMM, tDD, tSS))
                    result = false;
            }

            // The message is shown only on failure when ShowCheckMsg is set. It includes the raw
            // input and each split part so the user can see how the text was read.
            if ((!result & ShowCheckMsg))
                MsgSW(!AppGlobals.TextReadWrite,MessageTranslator.TransMsg(19828) + AppGlobals.ShiftErrStr + "\r\n" + MessageTranslator.TransMsg(17479) + "\r\n" + dDate
                    + "\r\n Y:" + tYYYY + " M:" + tMM + " D:" + tDD + " S:" + tSS, null);

            // dDate is rewritten even when the check failed, so the caller gets the assembled
            // parts in either case.
            dDate = tYYYY + tMM + tDD + tSS;
            return result;
        }

        /// <summary>
        /// Renders a packed date as text. A six or seven character input is read as a two-digit
        /// year plus month, day and optional shift; an eight or nine character input uses a
        /// four-digit year. The parts that are kept are then joined in YMD, DMY or MDY order, with
        /// the shift placed at the head or tail as requested. Any other length leaves every part
        /// empty.
        /// </summary>
        public String _ShowDateFormat(string yyyymmdds, AppGlobals.TYMDFormat YMDFormat, 
            AppGlobals.TShowYearMode ShowYearMode, Boolean ShowMonth, Boolean ShowDay,
            AppGlobals.TShowShiftMode ShowShiftMode, Boolean ShowDateKugiri, String DateKugiriChar)
        {
            string result;
            string yyyy = "", mm = "", dd = "", ss = "";
            string Kugiri = "";

            string ymd;

            result = "";
            ymd = "";
            // 区切り文字を挟んで年月日の要素を連結する
            Action<string, string> InSEPDT = (part, sep) =>
            {
                ymd = BetweenAddStr(sep, ymd, part);
            };
            result = yyyymmdds;
            if (TextExtensions.isNull(yyyymmdds))
                return result;
            // In the six and seven character forms the year is two digits, so "2405071" gives
            // "24", "05", "07" and "1".
            if (TextExtensions.In(yyyymmdds.Length, new int[] { 6, 7 }))
            {
                yyyy = TextExtensions.Substr(yyyymmdds, 0, 2);
                mm = TextExtensions.Substr(yyyymmdds, 2, 2);
                dd = TextExtensions.Substr(yyyymmdds, 4, 2);
                if (yyyymmdds.Length == 7)
                {
                    ss = TextExtensions.Substr(yyyymmdds, 6, 1);
                }
            }
            if (TextExtensions.In(yyyymmdds.Length, new int[] { 8, 9 }))
            {
                yyyy = TextExtensions.Substr(yyyymmdds, 0, 4);
                mm = TextExtensions.Substr(yyyymmdds, 4, 2);
                dd = TextExtensions.Substr(yyyymmdds, 6, 2);
                if (yyyymmdds.Length == 9)
                    ss = TextExtensions.Substr(yyyymmdds, 8, 1);
            }
            // ShowYear2 keeps the last two digits of a four-digit year. ShowYear4 prefixes a
            // two-digit year with the first two characters of Today19S, so "24" becomes "2024" in
            // the same century.
            switch (ShowYearMode)
            {
                case AppGlobals.TShowYearMode.NoYear:
                    yyyy = "";
                    break;
                case AppGlobals.TShowYearMode.ShowYear2:
                    if (yyyy.Length == 4)
                        yyyy = TextExtensions.Substr(yyyy, 2, 2);
                    break;
                case AppGlobals.TShowYearMode.ShowYear4:
                    if (yyyy.Length == 2)
                        yyyy = TextExtensions.Substr(AppGlobals.Today19S, 0, 2) + yyyy;
                    break;
            }
            if (!ShowMonth)
            {
                mm = "";
            }
            if (!ShowDay)
            {
                dd = "";
            }
            if (ShowShiftMode == AppGlobals.TShowShiftMode.NoShowShift)
            {
                ss = "";
            }

            // One separator is used between every part, including the shift. With ShowDateKugiri
            // off the parts are simply run together.
            if (ShowDateKugiri)
                Kugiri = DateKugiriChar;
            else
                Kugiri = "";

            // The first part is assigned directly and the rest are appended through InSEPDT, so
            // the separator only appears between parts.
            switch (YMDFormat)
            {
                case AppGlobals.TYMDFormat.YMD:  
                    ymd = yyyy;

                    InSEPDT(mm, Kugiri);
                    InSEPDT(dd, Kugiri);
                    break;
                case AppGlobals.TYMDFormat.DMY:
                    ymd = dd;
                    InSEPDT(mm, Kugiri);
                    InSEPDT(yyyy, Kugiri);
                    break;
                case AppGlobals.TYMDFormat.MDY:   
                    ymd = mm;
                    InSEPDT(dd, Kugiri);
                    InSEPDT(yyyy, Kugiri);
                    break;
            }
            // ＳＨＩＦＴ
            switch (ShowShiftMode)
            {
                //シフト表示が日付の先頭ならシフトを年月日の先頭に同一区切り文字で連結する
                case AppGlobals.TShowShiftMode.ShowShiftHead:
                    // The shift and separator are prepended by plain concatenation. With an
                    // eight-character input ss is empty, so the result then begins with the
                    // separator.
                    ymd = ss + Kugiri + ymd;
                    break;
                //シフト表示が日付の後ろならシフトを年月日の後ろに同一区切り文字で連結する
                case AppGlobals.TShowShiftMode.ShowShfitTail:
                    // For example, "202405071" in YMD with ShowYear2 and the shift at the tail is
                    // built as "24", "05" and "07", with "1" appended last through the same
                    // separator.
                    InSEPDT(ss, Kugiri);
                    break;
            }

            result = ymd;
            return result;
        }

        /// <summary>
        /// Inserts "/" after the year and after the month. An input of eight or more characters is
        /// taken to have a four-digit year, and a shorter one a two-digit year. Null input is
        /// returned as is.
        /// </summary>
        public String InsSura(string Dt)
        {
            string result = Dt;
            if (TextExtensions.isNull(Dt))
                return result;
            int  ino;
            if (result.Length >= 8)
                ino = 2;
            else
                ino = 0;
            // Example: "20240507" gives "2024/0507" after the first insert at index 4, then
            // "2024/05/07" after the second at index 7. "240507" gives "24/05/07" with inserts at
            // 2 and 5. Under eight characters, input shorter than four characters makes the second
            // Insert throw.
            result = result.Insert(ino+3-1, "/");
            result = result.Insert(ino+6-1, "/");
            return result;
        }

        /// <summary>
        /// Returns the yyyyMM that a date counts toward, followed by fukaStr. A day of 15 or less
        /// keeps its own month, and a later day moves to the next month.
        /// </summary>
        public string GetGetuStart(string DateshiftStr, string fukaStr)
        {
            string result = TextExtensions.Substr(DateshiftStr, 0, 6);
            string YearStr, MonthStr;
            MonthStr = TextExtensions.Substr(DateshiftStr, 4, 2);
            YearStr = TextExtensions.Substr(DateshiftStr, 0, 4);
            int dao;
            int vt;
            int vo;
            int vt2;
            vo = ConvI(YearStr);
            vt = ConvI(MonthStr);
            vt2 = ConvI(TextExtensions.Substr(DateshiftStr, 6, 2));
            dao = ConvI(result);
            // Example: "20240520" has day 20, so 202405 + 1 = "202406". "20241220" is in December,
            // so the year rolls over to "202501" instead of giving 202413.
            if (vt2 > 15)
            {
                if (vt < 12)
                    result = (dao + 1).ToString();
                else
                    result = (vo + 1).ToString() + "01";
            }
            return result + fukaStr;
        }

        /// <summary>
        /// 当月以降をセットする
        /// </summary>
        /// <param name="TougetuStartDate"></param>
        /// <param name="TougetuEndDate"></param>
        public void CalcTogetuDate(ref string TougetuStartDate,ref string TougetuEndDate)
        {
            // Replaces a start date with the same day in the month that follows it, and sets an
            // end date MaxDay days later minus one, with the shift "z". The fixed string
            // "000000011" is handled separately, using the current month from its first to its
            // last day.
            int MonthEnd;
            string NextMonthStr, DayStr, NextMonthDayStr, NextMonthEndDayStr;
            DayStr = "";
            NextMonthStr = "";
            // This case covers the month of Today19S. The start is day "01" with shift "1", and
            // the end is day MaxDay with shift "z".
            if (TougetuStartDate == "000000011")
            {
                TougetuStartDate = TextExtensions.Substr(AppGlobals.Today19S, 0, 6) + "011";
                MonthEnd = MaxDay(TextExtensions.Substr(AppGlobals.Today19S, 0, 6));
                TougetuEndDate = TextExtensions.Substr(AppGlobals.Today19S, 0, 6) + MonthEnd + "z";
                return;
            }
            // The day is taken from the start date, or "01" when the start date is empty.
            if (TextExtensions.isNotNull(TougetuStartDate))
                DayStr = TextExtensions.Substr(TougetuStartDate, 6, 2);
            else
                DayStr = "01";
            NextMonthStr = TextExtensions.Substr(TougetuStartDate, 0, 6);
            SetYMD19S(NextMonthStr + DayStr);
            NextMonthStr = CalcYYMM(NextMonthStr, 1);
            MonthEnd = MaxDay(NextMonthStr);
            // Both sides are two-digit strings, so the string comparison orders them numerically.
            // A day past the end of the target month is clamped; for example, "31" becomes "29"
            // when MaxDay returns 29.
            if (String.Compare(DayStr, MonthEnd.ToString()) > 0)
                DayStr = MonthEnd.ToString();
            NextMonthDayStr = SetYMD19S(NextMonthStr + DayStr);
            // The end date is the new start moved forward by MonthEnd - 1 days. For example,
            // 20240201 with MonthEnd 29 gives 20240229, and CutYMD8 and "z" then complete the
            // packed end date.
            NextMonthEndDayStr = CutYMD8(CalcYYMMDD(NextMonthDayStr, MonthEnd - 1,"")) + "z";
            TougetuStartDate = NextMonthDayStr;
            TougetuEndDate = NextMonthEndDayStr;
        }

        /// <summary>
        /// Sets a month-long range in the month before the one in Today19S, keeping the given start
        /// date's day where the month allows it. When the given start is already in that previous
        /// month, the range moves back one more month.
        /// </summary>
        public void CalcZengetuDate(ref string TempTougetuStartDate2, ref string TempTougetuEndDate2)
        {
            int MonthEnd;
            string DayStr;
            string ThisMonthStr;
            string TodayMonthStr;
            string PrevMonthStr;
            string PrevMonthDayStr;
            string PrevMonthEndDayStr;
            DayStr = "";
            // A null start defaults the day to "01". The fixed "000000011" keeps its day digits
            // but does not count as a month for the comparison below.
            if (TextExtensions.isNotNull(TempTougetuStartDate2))
            {
                DayStr = TextExtensions.Substr(TempTougetuStartDate2, 6, 2);
                if (TempTougetuStartDate2 != "000000011")
                    ThisMonthStr = TextExtensions.Substr(TempTougetuStartDate2, 0, 6);
                else
                    ThisMonthStr = "";
            }
            else
            {
                DayStr = "01";
                ThisMonthStr = "";
            }
            //本日の前月をセットし、指定された月と同じ場合はさらに前の月をセットする
            TodayMonthStr = TextExtensions.Substr(AppGlobals.Today19S, 0, 6);
            // Example: if Today19S is in 2024-05 and the given start is "202404151", then
            // ThisMonthStr matches the previous month "202404", so the range moves to March 2024,
            // starting on day 15.
            PrevMonthStr = CalcYYMM(TodayMonthStr, -1);
            if (ThisMonthStr == PrevMonthStr)
                PrevMonthStr = CalcYYMM(TodayMonthStr, -2);
            MonthEnd = MaxDay(PrevMonthStr);
            if (DayStr.CompareTo(MonthEnd.ToString()) > 0)
                DayStr = MonthEnd.ToString();
            PrevMonthDayStr = SetYMD19S(PrevMonthStr + DayStr);
            // The end is MonthEnd - 1 days after the start, with shift "z", as in CalcTogetuDate.
            PrevMonthEndDayStr = CutYMD8(CalcYYMMDD(PrevMonthDayStr,MonthEnd - 1,"")) + "z";
            TempTougetuStartDate2 = PrevMonthDayStr;
            TempTougetuEndDate2 = PrevMonthEndDayStr;
        }



        /// <summary>
        /// Falls back to Today19S for a null date; any other value is returned unchanged.
        /// </summary>
        public string GetTodayIfDateIsNull(string dDate)
        {
            if (TextExtensions.isNull(dDate))
                return AppGlobals.Today19S;
            else
                return dDate;

        }

        // SNTPサーバー
        //   タイムゾーンを日本時間にしたいので書く必要がある
        public Nullable<DateTime> GetSNTPTime()
        {
            Nullable<DateTime> result;
            result = null;
            
            // The hosts in hostNames are tried in order, and the first time a host answers, that
            // result is returned. Null comes back when every host fails or the list is empty.
            foreach(string host  in  hostNames)
            {
                result = GetSNTPTime(host);
                if (TextExtensions.isNotNull(result))
                    return result;
            }
            return result;
        }

        // SNTPサーバー取得
        public Nullable<DateTime> GetSNTPTime(string HostName)
        {    
            // Sends one 48-byte SNTP request to UDP port 123 and reads the whole seconds of the
            // server's transmit timestamp. On any failure during the exchange it returns null
            // instead of throwing. The socket is closed in every case.
            UdpClient udp;
            IPEndPoint ep = new IPEndPoint( IPAddress.Any, 0 );

            //ソケットの生成
            udp = new UdpClient( ep );
            byte[] buf = new byte[48];
            buf[ 0 ] = 0xe3;
            buf[ 1 ] = 0;
            buf[ 2 ] = 0x06;
            buf[ 3 ] = 0xec;
            try
            {
                udp.Send( buf, buf.GetLength( 0 ), HostName, 123 );
                // The timeout is set before Receive so that a silent server ends the wait after
                // 500 ms. The resulting exception is caught below and turned into null.
                udp.Client.ReceiveTimeout = 500; //受信タイムアウトを500msに設定
                byte[] data = udp.Receive( ref ep );
                UInt32 tt;
                UInt32 a4 = data[ 40 ];
                UInt32 a3 = data[ 41 ];
                UInt32 a2 = data[ 42 ];
                UInt32 a1 = data[ 43 ];
                // Bytes 40 to 43 of the reply are combined most significant byte first into a
                // 32-bit count of seconds. The fraction bytes that follow are not read, so the
                // time has one-second resolution.
                tt = ( a4 << 24 ) | ( a3 << 16 ) | ( a2 << 8 ) | a1;
                // The count is measured from 1900-01-01. A fixed nine hours is then added rather
                // than using the machine's time zone.
                DateTime tdate = new DateTime( 1900, 1, 1 );
                tdate = tdate.AddSeconds( tt );
                tdate = tdate.AddHours( 9 );     // + 9時間
                return tdate;
            }
            catch (Exception)
            {
                // Timeouts, unreachable hosts and short replies all end here, and the caller then
                // moves on to the next host.
                return null;
            }
            finally
            {
                //ソケットを閉じる
                udp.Close( );                
            }
        }

        /// <summary>
        /// 指定された日付の中で最大限界値を取得
        /// </summary>
        /// <param name="Dates"></param>
        /// <returns></returns>
        public DateTime GetMaxDate(params DateTime[] Dates)
        {
            // At least one date is required; an empty call throws at Dates[0]. Ties keep the
            // earlier entry.
            DateTime result = Dates[0];
            for (int idx = 0; idx < Dates.Length; idx++)
            {
                if (result < Dates[idx])
                    result = Dates[idx];
            }
            return result;
        }

        /// <summary>
        /// 指定された日付の中で最小限界値を取得
        /// </summary>
        /// <param name="Dates"></param>
        /// <returns></returns>
        public DateTime GetMinDate(params DateTime[] Dates)
        {
            // As in GetMaxDate, an empty call throws at Dates[0], and ties keep the earlier entry.
            DateTime result = Dates[0];
            for (int idx = 0; idx < Dates.Length; idx++)
            {
                if (result > Dates[idx])
                    result = Dates[idx];
            }
            return result;
        }

        /// <summary>
        /// Reads the date at calendar position jp. If it is before today and past dates are not
        /// allowed, it returns Today19S and moves jp to today's position. CaleFind is called with
        /// -1 so no message is shown.
        /// </summary>
        public string CheckPastDate(ref int jp)
        {
            bool CaleOk;
            string result;

            result = GetDate(jp);
            // Packed dates have a fixed width of digits, so a string comparison orders them by
            // date.
            if (string.Compare(result, AppGlobals.Today19S) < 0 && !Settings.CanInputPastDate)
            {
                result = AppGlobals.Today19S;
                jp = CaleFind(AppGlobals.Today19S, -1, out CaleOk);
            }
            return result;
        }

        /// <summary>
        /// 受け取った日付が今日の日付より前かを判定する
        /// 昨日以前の場合は本日の日付を返す
        /// ※Settings.CanInputPastDateがTrueの場合は受け取った日付をそのまま返す
        /// </summary>
        /// <param name="dDate"></param>
        /// <returns></returns>
        public string CheckPastDate(string dDate)
        {
            //テキスト仕様の場合は何もしない 

            if (AppGlobals.TextReadWrite)
                return dDate;

            // string.Compare puts null before any string, so a null date counts as past and
            // becomes Today19S unless past dates are allowed.
            if (string.Compare(dDate,AppGlobals.Today19S) < 0 && !Settings.CanInputPastDate)
            {
                return AppGlobals.Today19S ;
            }
            else
            {
                return dDate;
            }
        }

        /// <summary>
        /// The first date of the loaded calendar, read at position AppGlobals.WideCaleP1.
        /// </summary>
        public string GetCaleStartDate()
        {
            return GetDate(AppGlobals.WideCaleP1);
        }

        /// <summary>
        /// The last date of the loaded calendar, read at position AppGlobals.WideCalePEnd.
        /// </summary>
        public string GetCaleLastDate()
        {
            return GetDate(AppGlobals.WideCalePEnd);
        }

        /// <summary>
        /// 指定された日付がカレンダーに存在するかを判定する
        /// </summary>
        /// <param name="Dt"></param>
        /// <returns></returns>
        public bool IsInCale(String Dt)
        {
            // The date is normalized before the inclusive string comparison with both ends, so a
            // date equal to either end counts as inside.
            Dt = SetYMD19S(Dt);
            if (String.Compare(GetCaleStartDate(), Dt) <= 0 && String.Compare(Dt , GetCaleLastDate()) <= 0)
            {
                return true;
            }   
            else
            {
                return false;
            }   
        }


        /// <summary>
        /// カレンダー位置とジャンプ値の差分を調整する
        /// </summary>
        /// <param name="jp"></param>
        /// <param name="Enzansi"></param>
        /// <returns></returns>
        public Int32 CalePointChange(Int32 jp, Int32 Enzansi)
        {
            // Only -1 subtracts AppGlobals.SaCaleP; any other value of Enzansi adds it.
            Int32 result;
            if (Enzansi == -1)
                result = jp - AppGlobals.SaCaleP;
            else
                result = jp + AppGlobals.SaCaleP;
            return result;
        }

        /// <summary>
        /// Returns the position of the first WideCale entry not less than kds, converted by the
        /// SaCaleP offset. When no entry qualifies, it uses LDateCalePoint, the last index, so the
        /// callers' checks after this call handle dates past the end.
        /// </summary>
        private int FindCalePoint(string kds)
        {
            int result = AppGlobals.LDateCalePoint;
            // A linear scan from index 1 up to LDateCalePoint; it stops at the first match, which
            // relies on WideCale being in ascending order.
            for (int idx = 1; idx <= AppGlobals.LDateCalePoint; idx++)
            {
                if (string.Compare(AppUtilities.WideCale[idx], kds) >= 0)
                {
                    result = idx;
                    break;
                }
            }
            result = CalePointChange(result, -1);
            return result;
        }

        /// <summary>
        /// Maps a date to a calendar position clamped to 1 to Maxb and reports whether the date was
        /// usable. An exact hit leaves CaleOk true and CaleFindIndex 0. A date between two entries
        /// may step back to the earlier entry and set CaleFindIndex to 1. DoMsg chooses the
        /// messages: -1 shows none, 0 shows a plain message, 2 asks through JobCancel, and 3 or
        /// another value shows the step-back message.
        /// </summary>
        public int CaleFindNr(string Dt, int DoMsg, out bool CaleOk)
        {
            CaleOk = true;
            Dt = SetYMD19S(Dt);
            CaleFindIndex = 0;

            // The clamp keeps jp a valid index for GetDate, so a date outside the calendar is
            // compared against the first or last entry.
            var jp = FindCalePoint(Dt);

            //カレンダーの範囲外は範囲内に丸める
            if (jp < 1)
                jp = 1;
            else if (AppGlobals.Maxb < jp)
                jp = AppGlobals.Maxb;

            // Every branch below handles a date that is not itself a calendar entry.
            if (GetDate(jp) != Dt)
            {
                if (Settings.UsePrevDay)
                {
                    // With UsePrevDay, a date after the last entry is rejected. DoMsg -1
                    // suppresses the message.
                    if (jp == AppGlobals.Maxb && (string.Compare(GetDate(jp), Dt) < 0))
                    {
                        CaleOk = false;
                        if (DoMsg != -1)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2841) + ShowDateFormat(Dt),null);
                        }
                    }
                    else if (jp > 1 && (string.Compare(GetDate(jp), Dt) > 0))
                    {
                        // Here the date falls between two entries, so the earlier one is used and
                        // the call still counts as successful. Only DoMsg 3 reports the step back.
                        jp -= 1;
                        CaleFindIndex = 1;
                        if (DoMsg == 3)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2844) + ShowDateFormat(Dt) + "-->" + GetDate(jp),null);
                        }
                    }
                    else
                    {
                        // This case is reached when jp is 1 and the date is before the first
                        // entry. It is rejected, and DoMsg -1 and 3 both suppress the message.
                        CaleOk = false;

                        if (DoMsg != -1 && DoMsg != 3)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2842) + ShowDateFormat(Dt),null);
                        }
                    }
                }
                else
                {

                    // An empty date is replaced by message text 2843. This only affects the
                    // messages below, because the comparison with the calendar has already been
                    // made.
                    if (TextExtensions.isNull(Dt))
                        Dt = MessageTranslator.TransMsg(2843);

                    CaleOk = false;

                    // Without UsePrevDay, a miss is always a failure, but jp still moves to the
                    // earlier entry when one exists, so the caller gets a usable position.
                    if (jp > 1)
                    {
                        jp -= 1;
                        CaleFindIndex = 1;
                    }

                    if (DoMsg != -1)
                    {
                        if (DoMsg == 0)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2842) + ShowDateFormat(Dt),null);
                        }
                        else if (DoMsg == 2)
                        {
                            // With DoMsg 2 the user confirms the step back. When JobCancel returns
                            // false, the earlier entry is accepted and CaleOk becomes true again.
                            if (!JobCancel(MessageTranslator.TransMsg(2844) + ShowDateFormat(Dt) + "-->" + GetDate(jp), null))
                            {
                                CaleOk = true;
                            }
                        }
                        else
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2844) + ShowDateFormat(Dt) + "-->" + GetDate(jp),null);
                        }
                    }
                }
            }
            return jp;
        }

        /// <summary>
        /// Works like CaleFindNr, with three differences: the bounds are WideCaleP1 and
        /// WideCalePEnd instead of 1 and Maxb, jp is not clamped, and a UsePrevDay step back shows
        /// no message. MsgM1_0_2 selects the messages: -1 shows none, 0 shows a plain message, 2
        /// asks through JobCancel, and other values show the step-back message.
        /// </summary>
        public int CaleFind(string Dt, int MsgM1_0_2, out bool CaleOk)
        {
            CaleOk = true;
            Dt = SetYMD19S(Dt);
            CaleFindIndex = 0;
            var jp = FindCalePoint(Dt);

            // Any date that is not an exact hit, including one before the first or after the last
            // entry, goes through the branches below.
            if (GetDate(jp) != Dt)
            {
                if (Settings.UsePrevDay)
                {
                    // A date after the last entry is rejected, with message 37932 unless MsgM1_0_2
                    // is -1.
                    if (jp == AppGlobals.WideCalePEnd && (string.Compare(GetDate(jp), Dt) < 0))
                    {
                        CaleOk = false;

                        if (MsgM1_0_2 != -1)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(37932) + ShowDateFormat(Dt),null);
                        }
                    }
                    else if (jp > AppGlobals.WideCaleP1 && String.Compare(GetDate(jp), Dt) > 0)
                    {
                        jp -= 1;
                        CaleFindIndex = 1;
                    }
                    else
                    {
                        CaleOk = false;

                        if (MsgM1_0_2 != -1)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(37933) + ShowDateFormat(Dt),null);
                        }
                    }
                }
                else
                {

                    // An empty date is shown as message text 2843. Without UsePrevDay the result
                    // is always CaleOk false, unless the JobCancel confirmation below restores it.
                    if (TextExtensions.isNull(Dt))
                        Dt = MessageTranslator.TransMsg(2843);

                    CaleOk = false;

                    if (jp > 1)
                    {
                        jp -= 1;
                        CaleFindIndex = 1;
                    }

                    if (MsgM1_0_2 != -1)
                    {
                        if (MsgM1_0_2 == 0)
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(37933) + ShowDateFormat(Dt),null);
                        }
                        else if (MsgM1_0_2 == 2)
                        {
                            if (!JobCancel(MessageTranslator.TransMsg(37934) + ShowDateFormat(Dt) + "-->" + GetDate(jp), null))
                            {
                                CaleOk = true;
                            }
                        }
                        else
                        {
                            MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(37934) + ShowDateFormat(Dt) + "-->" + GetDate(jp),null);
                        }
                    }
                }
            }
            return jp;
        }

        /// <summary>
        /// Reports the match as CaleStatus instead of a flag. The codes are 0 for an exact hit, -1
        /// for a date before the first entry at jp 1, 1 for a date after the last entry at Maxb,
        /// and 2 for a date between entries. For code 2, jp is moved back to the earlier entry. jp
        /// is clamped to 1 to Maxb first.
        /// </summary>
        public int CaleFindNewNr(string Dt, int w, out int CaleStatus)
        {
            Dt = SetYMD19S(Dt);
            var jp = FindCalePoint(Dt);

            if (jp < 1)
                jp = 1;
            else if (AppGlobals.Maxb < jp)
                jp = AppGlobals.Maxb;

            // The exact hit is tested first, so a date equal to the first or last entry gives 0
            // and not -1 or 1.
            if (GetDate(jp) == Dt)
            {
                CaleStatus = 0;
            }
            else if (jp == 1 && string.Compare(GetDate(jp), Dt) > 0)
            {
                if (w != -1)
                {
                    MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2845) + ShowDateFormat(Dt),null );
                }
                CaleStatus = -1;
            }
            else if (jp == AppGlobals.Maxb && string.Compare(GetDate(jp), Dt) < 0)
            {
                if (w != -1)
                {
                    MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2841) + ShowDateFormat(Dt), null);
                }
                CaleStatus = 1;
            }
            else
            {
                // Code 2 always steps back. Without UsePrevDay, w 2 followed by a JobCancel that
                // returns false, or any w other than 0, 2 and -1, changes the code to 0, while w 0
                // leaves it at 2. With UsePrevDay, or with w -1, no message is shown and the code
                // stays 2.
                CaleStatus = 2;
                jp -= 1;
                if (!Settings.UsePrevDay && w != -1)
                {
                    if (w == 0)
                    {
                        MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2842) + ShowDateFormat(Dt),null);
                    }
                    else if (w == 2)
                    {
                        if (!JobCancel(MessageTranslator.TransMsg(2844) + ShowDateFormat(Dt) + "-->" + GetDate(jp), null))
                        {
                            CaleStatus = 0;
                        }
                    }
                    else
                    {
                        MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2844) + ShowDateFormat(Dt) + "-->" + GetDate(jp),null);
                        CaleStatus = 0;
                    }
                }
            }
            return jp;
        }

        /// <summary>
        /// Works like CaleFindNewNr, with the same CaleStatus codes, but the bounds are WideCaleP1
        /// and WideCalePEnd, jp is not clamped, and messages go through MsgS with their own message
        /// numbers.
        /// </summary>
        public int CaleFindNew(string Dt, int w, out int CaleStatus)
        {
            Dt = SetYMD19S(Dt);
            var jp = FindCalePoint(Dt);
            if (GetDate(jp) == Dt)
            {
                CaleStatus = 0;
            }
            else if (jp == AppGlobals.WideCaleP1 && (string.Compare(GetDate(jp), Dt) > 0))
            {
                if (w != -1)
                {
                    MsgS(MessageTranslator.TransMsg(33904) + ShowDateFormat(Dt));
                }
                CaleStatus = -1;
            }
            else if (jp == AppGlobals.WideCalePEnd && (string.Compare(GetDate(jp), Dt) < 0))
            {
                if (w != -1)
                {
                    MsgS(MessageTranslator.TransMsg(33901) + ShowDateFormat(Dt));
                }
                CaleStatus = 1;
            }
            else
            {
                CaleStatus = 2;
                jp -= 1;
                if (!Settings.UsePrevDay && w != -1)
                {
                    if (w == 0)
                    {
                        MsgS(MessageTranslator.TransMsg(33902) + ShowDateFormat(Dt));
                    }
                    else if (w == 2)
                    {
                        if (!JobCancel(MessageTranslator.TransMsg(33903) + ShowDateFormat(Dt) + "-->" + GetDate(jp), null))
                        {
                            CaleStatus = 0;
                        }
                    }
                    else
                    {
                        MsgS(MessageTranslator.TransMsg(33903) + ShowDateFormat(Dt) + "-->" + GetDate(jp));
                        CaleStatus = 0;
                    }
                }
            }
            return jp;
        }

        /// <summary>
        /// Turns the step back of code 2 into a step forward: jp + 1 is the first entry after the
        /// date, for use as a range start. CaleOk is true for codes 0 and 2. When the message
        /// branch changed code 2 to 0, the increment is skipped and the earlier entry is returned.
        /// </summary>
        public int CaleFindStartNr(string Dt, int w, out bool CaleOk)
        {
            int jp, CaleStatus;
            jp = CaleFindNewNr(Dt, w, out CaleStatus);
            if (CaleStatus == 2)
            {
                jp += 1;
            }
            CaleOk = TextExtensions.In(CaleStatus, new int[] { 0, 2 });
            return jp;
        }

        /// <summary>
        /// The same as CaleFindStartNr, built on CaleFindNew and its WideCaleP1 and WideCalePEnd
        /// bounds.
        /// </summary>
        public int CaleFindStart(string Dt, int w, out bool CaleOk)
        {
            int jp, CaleStatus;
            jp = CaleFindNew(Dt, w, out CaleStatus);
            if (CaleStatus == 2)
            {
                jp += 1;
            }
            CaleOk = TextExtensions.In(CaleStatus, new int[] { 0, 2 });
            return jp;
        }

        /// <summary>
        /// カレンダーのjp位置からoi稼働日だけ進める／戻す
        /// </summary>
        /// <param name="jp">日付番号</param>
        /// <param name="oi">相対移動の稼働日数</param>
        /// <param name="cn">CALEN</param>
        /// <param name="RetNoErr">結果のoiageAmountの数値不問で返却する</param>
        /// <returns></returns>
        public int CaleOiageNr(int jp, decimal oi, int cn, bool RetNoErr = true)
        {
            // CaleOiage is always called with skipping enabled here; the two flags after it are
            // passed as false.
            bool Skip = true;

            // oiageAmount is set to the requested amount before the call and read again after it.
            // A non-zero value left afterwards marks a move that could not be completed.
            oiageAmount = oi;

            jp = CaleOiage(jp, oi, cn, Skip, false, false);

            //カレンダーの範囲外は範囲内に丸める

            if (jp < 1)
                jp = 1;
            else if (AppGlobals.Maxb < jp)
                jp = AppGlobals.Maxb;

            // The clamped position is returned when the full amount was applied or when RetNoErr
            // is true, which is the default. Only RetNoErr false with an amount left over returns
            // -1.
            if (oiageAmount == 0m || RetNoErr == true)
                return jp;

            return -1;
        }

        /// <summary>
        /// エラーメッセージを作成する
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="CnOfSect">カレンダー変更に伴い退避されている所属を取得するか</param>
        /// <returns></returns>
        public String MakeErrStrOfCaleN(Int32 cn, bool CnOfSect)
        {
            // Builds a message for a calendar number cn above Settings.CaleCnt, listing the
            // records that still use cn. Section rows are queried first when CnOfSect is set.
            // Customer rows are queried only if that found nothing. The result is "" when cn is
            // within range or no record uses it.
            String result = "";
            if (cn > Settings.CaleCnt)
            {
                string Son;
                Son = "";
                if (CnOfSect)
                {                    
                    SectionTable CSQL5= new SectionTable();
                    {                       
                        var withBlock5 = CSQL5;
                        // The loop runs only when the query returned a row, and it joins every
                        // returned BUMO value into Son. The message also gives cn and
                        // Settings.CaleCnt.
                        if (withBlock5.GetSQL("select BUMO from " + AppStartup.SectTbl + " where CALEN=" + cn, false))
                        {
                            do
                            {
                                Son = AddStrAfter(Son, ", ", true) + withBlock5.Bumo;
                            } while (withBlock5.Next());
                            result = MessageTranslator.TransMsg(44018) + "\r\n" + MessageTranslator.TransMsg(1916) + "=" + Son + "\r\n" + MessageTranslator.TransMsg(44019) + "=" + cn + "\r\n" + MessageTranslator.TransMsg(27998) + "=" + Settings.CaleCnt;
                        }
                    }              
                }


                // The customer lookup runs only when no section message was built, so at most one
                // kind of record is listed. Son is still empty here, because it only gains names
                // when a section row is found, and that case fills result and skips this lookup.
                if (TextExtensions.isNull(result))
                {
                    CustomerTable CSQL6 =  new CustomerTable();
                    {
                        var withBlock6 = CSQL6;
                        if (withBlock6.GetSQL("select CUST from " + AppStartup.CustTbl + " where CALEN=" + cn, false))
                        {
                            do
                            {
                                Son = AddStrAfter(Son, ", ", true) + withBlock6.Cust;
                            } while (withBlock6.Next());
                            result = MessageTranslator.TransMsg(40279) + "\r\n" + MessageTranslator.TransMsg(3316) + "=" + Son + "\r\n" + MessageTranslator.TransMsg(3190) + "=" + cn + "\r\n" + MessageTranslator.TransMsg(27998) + "=" + Settings.CaleCnt;
                        }
                    }
                }
            }
            return result;
        }
    }
}

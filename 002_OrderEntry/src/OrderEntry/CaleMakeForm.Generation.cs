/*
 * Generates calendar rows in the calendar table for one month or a run of months, and keeps the
 * change timestamp up to date. The single-month path runs OnMakeModeClick, then OnMakeCaleExecute,
 * SetToMakeCale, MakeCale and _MakeCale. The range and bulk paths run MakeCaleHani and then
 * MakeCaleMonthCountFromToday19S, which calls _MakeCale once for each month. _MakeCale first makes
 * sure the month row exists (CALETYPE=1) through MakeCaleRow. MakeWorkCaleRow then inserts or
 * overwrites the working-hours rows (CALETYPE=2, one per calendar number and shift) and the power
 * rows (CALETYPE=3, one per number). The form fields isOtherRangeMode and
 * NeedMCaleStartMonth/NeedMCaleEndMonth are set by the range-mode handlers and
 * SetlblCaleRangeText_Ikkatu, and are read later by MakeCaleHani and CheckCaleRange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class CaleMakeForm : DataEntryForm
    {

        #region 【自作メソッド】

        /// <summary>
        /// 年月日入力チェック
        /// </summary>
        /// <param name="ChkStartEdit">開始年月日の入力内容をチェックする時true</param>
        /// <param name="ChkEndEdit">終了年月日の入力内容をチェックする時true</param>
        /// <param name="DoMsg">エラー箇所が特定できるようにチェック途中でエラーがあったらメッセージをだすかどうか</param>
        /// <returns>エラーがない場合True</returns>
        public bool EditYM_InputCheck(bool ChkStartEdit, bool ChkEndEdit, bool DoMsg=false)
        {
            //指定月１チェック
            if (ChkStartEdit)
            {
                // The field must hold exactly six characters (yyyyMM). The error message adds an
                // example built from today's year and the month padded to two digits, so month 3
                // shows as "03".
                if (EditStartYM.Text.Length != 6)
                {
                    if (DoMsg) AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44188/*指定月１が正しくありません。*/) + "\r\n" + MessageTranslator.TransMsg(36202/*例）*/) + System.DateTime.Today.Year.ToString() + System.DateTime.Today.Month.ToString().PadLeft(2, '0'));
                    return false;
                }
                // Characters 5–6 are the month part, and only they are range-checked; the year
                // part is not. For example, a month part of "13" converts to 13, is not in 1–12,
                // and fails.
                var wMonth = EditStartYM.Text.Substr(4, 2);
                if (!(AppStartup.Ui.ConvI(wMonth).In(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12)))
                {
                    // The hint in the message uses the first six characters of AppGlobals.Today19S
                    // as its example value.
                    if (DoMsg) AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44189/*指定月１の月部分が正しくありません。*/) + "\r\n「" + AppGlobals.Today19S.Substr(0, 6) + MessageTranslator.TransMsg(30569));
                    return false;
                }
            }
            //指定月２チェック
            if (ChkEndEdit)
            {
                // This is the same check for the end field. It runs only when ChkEndEdit is true,
                // so callers can validate one field without the other.
                if (EditEndYM.Text.Length != 6)
                {
                    if (DoMsg) AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44190/*指定月２が正しくありません。*/) + "\r\n" + MessageTranslator.TransMsg(36202/*例）*/) + System.DateTime.Today.Year.ToString() + System.DateTime.Today.Month.ToString().PadLeft(2, '0'));
                    return false;
                }
                // As for the start field, only the two month digits are checked against 1–12.
                var wMonth = EditEndYM.Text.Substr(4, 2);
                if (!(AppStartup.Ui.ConvI(wMonth).In(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12)))
                {
                    if (DoMsg) AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44191/*指定月２の月部分が正しくありません。*/) + "\r\n「" + AppGlobals.Today19S.Substr(0, 6) + MessageTranslator.TransMsg(30569));
                    return false;
                }
            }
            // True is also returned when both flags are false, because then nothing is checked.
            return true;
        }

        /// <summary>
        /// Single-month entry point. It validates the start month and shift count, reconciles the
        /// shift rows already stored for that month, parses the calendar-number lists and weekday
        /// values, then calls MakeCale. Each rejected input shows a message and returns normally,
        /// so the caller cannot tell a stop from a success.
        /// </summary>
        public void SetToMakeCale()
        {
            List<int> MentCaleNumberList = new List<int>();
            List<int> MentCalePowerNumberList = new List<int>();
            // Only the start month is validated, with messages shown; the end field plays no part
            // in single-month mode.
            if (!EditYM_InputCheck(true, false, true)) return;
            var wYYYYMM = EditStartYM.Text.TrimEnd();
            // The shift count must be 1 to 24. It becomes the upper bound of the shift loop in
            // MakeWorkCaleRow.
            var wCaleShiftCount = AppStartup.Ui.ConvI(EditShift.Text);
            if (!(wCaleShiftCount >= 1 && wCaleShiftCount <= 24))
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30570));
                return;
            }
            var wMentCaleNumberString = mentCaleNumberText.Text;
            // Reads the highest CALES stored for the month across all calendar types. A result of
            // 0 is treated below as "no shift rows exist yet".
            var wCalesS = SqlHelper.GetInt("Select MAX(CALES) from " + AppStartup.CaleTbl +
                          " where CALENAME=" + SqlHelper.MojiIns(wYYYYMM));
            // Runs when the requested shift count differs from the stored one. If specific
            // calendar numbers were entered, the change is refused. Otherwise a smaller count
            // deletes the surplus working-hours rows: stored 3 and requested 2 removes the
            // CALETYPE=2 rows with CALES=3. A larger count deletes nothing; the missing shifts are
            // inserted later.
            if (wCaleShiftCount != wCalesS && wCalesS != 0)
            {
                if (wMentCaleNumberString.isNotNull())
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44192/*設定変更のためカレンダーを編集（月追加、削除）できません。*/) + MessageTranslator.TransMsg(17182) + wCalesS.ToString() + "\r\n" + MessageTranslator.TransMsg(30572/*編集する場合、先に月間シフトを変更してください。 */));
                    return;
                }
                if (wCaleShiftCount < wCalesS)
                    SqlHelper.ExeSQL("delete from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(wYYYYMM)
                        + " and CALETYPE=2 and CALES>" + wCaleShiftCount);
            }
            // CutInt takes the next integer off the front of the string through the ref argument,
            // so the loop ends once the text is used up. Each number must not exceed
            // Network.CaleCnt, the upper bound of the working-hours calendar loop.
            while (wMentCaleNumberString.isNotNull())
            {
                var CaleNumber = AppStartup.Ui.CutInt(ref wMentCaleNumberString);
                if (CaleNumber > AppStartup.Network.CaleCnt)
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44193));
                    return;
                }
                MentCaleNumberList.Add(CaleNumber);
            }
            var wMentCalePowerNumberString = mentCalePowerText.Text;
            // With overwrite checked and the shift type set to all or power, at least one power
            // calendar number must be given. Otherwise every existing power row would be a target
            // and the request is refused.
            if (CbxRemarks.Checked && ((shiftTypeCombo.Text).In(MessageTranslator.TransMsg(44194/*すべて*/), MessageTranslator.TransMsg(44195/*電　力*/)) && wMentCalePowerNumberString.isNull()))
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44196/*上書き指定がありますが、カレンダー番号が指定されていません。*/) + "\r\n" + MessageTranslator.TransMsg(44197/*上書きを利用して、起点照査のみを新規で作成することはできません。*/));
                return;
            }
            // Power numbers are parsed the same way but are not checked against CalePowerCnt here.
            while (wMentCalePowerNumberString.isNotNull())
            {
                var CaleNumber = AppStartup.Ui.CutInt(ref wMentCalePowerNumberString);
                MentCalePowerNumberList.Add(CaleNumber);
            }
            var wUwagaki = CbxRemarks.Checked;
            // Keys 1–7 stand for Sunday to Saturday, the same numbering used by SetWorkDayFromCkb.
            System.Collections.Generic.SortedList<int, decimal> wWorkDayPowerList = new System.Collections.Generic.SortedList<int, decimal>();
            // MakeCale runs only when all seven weekday values parsed; its bool result is not used
            // here.
            if (SetWorkDayPowerFromEdit(ref wWorkDayPowerList))
            {
                MakeCale(wYYYYMM, wCaleShiftCount
                    , SetWorkDayFromCkb(cBxSunday, cBxMonday, cBxTuesday, cBxWednesday
                        , cBxThursday, cBxFriday, cBxSaturday)
                    , wWorkDayPowerList
                    , MentCaleNumberList, MentCalePowerNumberList, wUwagaki);
            }
        }

        /// <summary>
        /// カレンダー実行可能な曜日をリスト化
        /// </summary>
        /// <param name="ckbSun"></param>
        /// <param name="ckbMon"></param>
        /// <param name="ckbTue"></param>
        /// <param name="ckbWed"></param>
        /// <param name="ckbThu"></param>
        /// <param name="ckbFri"></param>
        /// <param name="ckbSat"></param>
        /// <returns></returns>
        public List<int> SetWorkDayFromCkb(CheckBox ckbSun, CheckBox ckbMon, CheckBox ckbTue, CheckBox ckbWed, CheckBox ckbThu, CheckBox ckbFri, CheckBox ckbSat)
        {
            // Weekday numbers run from Sunday=1 to Saturday=7, matching the keys of
            // WorkDayPowerList. If no box is checked the list is empty, and every day of the
            // working-hours rows gets 0 in MakeWorkCaleRow.
            List<int> WorkDayList = new List<int>();
            if(ckbSun.Checked) WorkDayList.Add(1);
            if(ckbMon.Checked) WorkDayList.Add(2);
            if(ckbTue.Checked) WorkDayList.Add(3);
            if(ckbWed.Checked) WorkDayList.Add(4);
            if(ckbThu.Checked) WorkDayList.Add(5);
            if(ckbFri.Checked) WorkDayList.Add(6);
            if(ckbSat.Checked) WorkDayList.Add(7);
            return WorkDayList;
        }

        /// <summary>
        /// 曜日毎の変動単価のリスト化
        /// </summary>
        /// <returns></returns>
        public bool SetWorkDayPowerFromEdit(ref SortedList<int, decimal> WorkDayPowerList)
        {
            // All seven fields must be non-empty and parse as decimal. The parsed out values are
            // not used later; the texts are converted again with ConvD below.
            if (sundayText.Text.isNull() || mondayText.Text.isNull() || tuesdayText.Text.isNull() || wednesdayText.Text.isNull() || thursdayText.Text.isNull() || fridayText.Text.isNull() || saturdayText.Text.isNull()
                || !decimal.TryParse(sundayText.Text, out decimal rwz_Hendou1)
                || !decimal.TryParse(mondayText.Text, out decimal rwz_Hendou2)
                || !decimal.TryParse(tuesdayText.Text, out decimal rwz_Hendou3)
                || !decimal.TryParse(wednesdayText.Text, out decimal rwz_Hendou4)
                || !decimal.TryParse(thursdayText.Text, out decimal rwz_Hendou5)
                || !decimal.TryParse(fridayText.Text, out decimal rwz_Hendou6)
                || !decimal.TryParse(saturdayText.Text, out decimal rwz_Hendou7))
                
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44198/*変動単価の値が入力されていない、または数値以外が入力されているため、カレンダー作成を中断しました。*/));
                return false;
            }

            // The list is cleared first because SortedList.Add throws on a duplicate key, and
            // callers may pass a list that is already filled.
            WorkDayPowerList.Clear();
            WorkDayPowerList.Add(1, AppStartup.Ui.ConvD(sundayText.Text));
            WorkDayPowerList.Add(2, AppStartup.Ui.ConvD(mondayText.Text));
            WorkDayPowerList.Add(3, AppStartup.Ui.ConvD(tuesdayText.Text));
            WorkDayPowerList.Add(4, AppStartup.Ui.ConvD(wednesdayText.Text));
            WorkDayPowerList.Add(5, AppStartup.Ui.ConvD(thursdayText.Text));
            WorkDayPowerList.Add(6, AppStartup.Ui.ConvD(fridayText.Text));
            WorkDayPowerList.Add(7, AppStartup.Ui.ConvD(saturdayText.Text));
            return true;
        }

        /// <summary>
        /// 指定月のカレンダーを作成する
        /// </summary>
        /// <returns></returns>
        public bool MakeCale(string YYYYMM, int CaleShiftCount,
            List<int> WorkDayList, SortedList<int, decimal> WorkDayPowerList,
            List<int> MentCaleNumberList, List<int> MentCalePowerNumberList,
            bool Uwagaki)
        {
            // The progress counter is opened with a maximum of 1 around the single month and
            // filled with Max() before Stop. Calls from MakeCaleMonthCountFromToday19S use their
            // own counter and call _MakeCale directly.
            AppStartup.Counter.Start(MessageTranslator.TransMsg(30574/*カレンダー情報を生成しています。*/), 1);
            var ret = _MakeCale(YYYYMM, CaleShiftCount,
                WorkDayList, WorkDayPowerList,
                MentCaleNumberList, MentCalePowerNumberList,
                Uwagaki);
            AppStartup.Counter.Max();
            AppStartup.Counter.Stop();
            return ret;

        }

        /// <summary>
        /// 指定月のカレンダーを作成する
        /// </summary>
        /// <returns></returns>
        public bool _MakeCale(string YYYYMM, int CaleShiftCount,
            List<int> WorkDayList, SortedList<int, decimal> WorkDayPowerList,
            List<int> MentCaleNumberSet, List<int> MentCalePowerNumberSet,
            bool Uwagaki)
        {
            TCaleRc CaleRowRc;
            // The month row produced by MakeCaleRow supplies the month name, the day count and
            // each day's yyyyMMdd value for MakeWorkCaleRow. MakeCaleRow's bool result is not
            // checked here.
            MakeCaleRow(YYYYMM, ref MentCaleNumberSet, out CaleRowRc);

            return (MakeWorkCaleRow(CaleRowRc, CaleShiftCount,
                WorkDayList, WorkDayPowerList,
                MentCaleNumberSet, MentCalePowerNumberSet,
                Uwagaki));
        }

        /// <summary>
        /// カレンダーテーブル作成①（CALETYPE=1）
        /// </summary>
        /// <param name="YYYYMM"></param>
        /// <param name="CaleRc"></param>
        /// <returns></returns>
        public bool MakeCaleRow(string YYYYMM, ref List<int> MentCaleNumberSet, out TCaleRc CaleRc)
        {
            // Ensures the month row with CALENO=0 and CALES=0 exists for YYYYMM, inserting it if
            // missing, and returns it through CaleRc with CaleType set to 1. The month string is
            // validated with IsYearMonth first; an invalid value shows a message and returns
            // false.
            bool flgResult = true;
            var In = new CalendarTable();
            CaleRc = new TCaleRc();
            Func<string, bool> CheckYYYYMM;
            CheckYYYYMM = IsYearMonth;
            flgResult = true;
            if (!CheckYYYYMM(YYYYMM))
            {
                flgResult = false;
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44199/*カレンダー生成テーブルの作成で処理エラーが発生しました。*/) + "\r\n" + MessageTranslator.TransMsg(44200/*継続処理する場合、カレンダー作成をし直してください。*/) + "\r\n" + MessageTranslator.TransMsg(19433/*想定外*/) + YYYYMM);
                return flgResult;
            }
            // Looks for an existing month row; a new one is built only when none is found.
            if (!In.GetSQLw("SELECT * FROM " + AppStartup.CaleTbl + " WHERE CALENAME=" + SqlHelper.MojiIns(YYYYMM) + "AND CALENO=0 AND CALES=0"))
            {
                CaleRc.Clear();
                // DayN is the number of days in the month. WdayNum[1..DayN] hold each date as a
                // yyyyMMdd decimal: day 5 gives YYYYMM followed by "05". Slots after DayN, up to
                // 31, are set to 0.
                CaleRc.DayN = AppStartup.Ui.MaxDay(YYYYMM);
                for (int ii = 0; ii <= 31; ii++)
                {
                    if (ii <= CaleRc.DayN)
                    {
                        CaleRc.WdayNum[ii] = AppStartup.Ui.ConvD(YYYYMM + AppStartup.Ui.LeftZero(ii.ToString(), 2));
                    }
                    else
                    {
                        CaleRc.WdayNum[ii] = 0;
                    }
                }

                CaleRc.CaleName = YYYYMM;
                CaleRc.CaleType = 1;
                // The new month row is inserted with TDMode.err.
                In.Insert(CaleRc, TDMode.err, true, false);
            }
            else
            {
                // An existing row is reused as it is stored. CaleType is set to 1 only on the
                // in-memory copy; nothing is written back.
                CaleRc = In.All;
                CaleRc.CaleType = 1;
            }
            // Free releases the table object on both branches before returning.
            In.Free();
            return flgResult;
        }

        /// <summary>
        /// カレンダーテーブルから指定日の月の指定タイプのレコードを取得する（最小のカレンダー番号）。
        /// 見つからなければクリアしたレコード
        /// </summary>
        /// <param name="YMD8">yyyyMMdd</param>
        /// <param name="CaleType">CALETYPE</param>
        /// <returns></returns>
        public TCaleRc GetCaleRowRc(string YMD8, int CaleType)
        {
            // Queries rows for the first six characters of YMD8 (the month) and the given type,
            // ordered by CALENO, so the record read is the lowest calendar number. When nothing
            // matches, the cleared record from the previous line is returned.
            var In = new CalendarTable();
            TCaleRc Rc = new TCaleRc();
            Rc.Clear();
            if (In.GetSQLParams("SELECT * FROM " + AppStartup.CaleTbl + " WHERE CALENAME={0} AND CALETYPE={1} ORDER BY CALENO",
                YMD8.Substr(0, 6), CaleType))
            {
                Rc = In.All;
            }
            In.Free();
            return Rc;
        }

        /// <summary>
        /// カレンダーテーブル必要レコード分をインサートする
        /// </summary>
        /// <param name="CaleRowRc"></param>
        /// <param name="CaleShiftCount"></param>
        /// <param name="WorkDayList"></param>
        /// <param name="WorkDayPowerList"></param>
        /// <param name="MentCaleNumberList"></param>
        /// <param name="MentCalePowerNumberList"></param>
        /// <returns></returns>
        public bool MakeWorkCaleRow(TCaleRc CaleRowRc, int CaleShiftCount
            , List<int> WorkDayList, SortedList<int, decimal> WorkDayPowerList
            , List<int> MentCaleNumberList, List<int> MentCalePowerNumberList
            , bool Uwagaki)
        {
            // Builds two templates from the month row: working-hours days and power days. It then
            // inserts each missing CALETYPE=2 row (calendar number × shift) and CALETYPE=3 row
            // (power number), or overwrites existing ones when Uwagaki is set. It returns false
            // only when the progress counter is cancelled.
            bool flgResult = true;
            var wCaleRowRc = CaleRowRc;
            TCaleRc wCaleRc = new TCaleRc();
            TCaleRc wPowerCaleRc = new TCaleRc();

            Action<List<int>, SortedList<int, decimal>> OffWorkDayPower;
            // For each weekday key 1–7, this fetches a CALETYPE=3 record for the month derived
            // from the month's first day with offset Key-1, and stores its CaleNo in WPwrNum[Key].
            // wPowerCaleRc is reassigned on each pass, so it ends as the record fetched for key 7.
            // Its fields that are not overwritten below carry into the power rows.
            OffWorkDayPower = (WorkDayList1, WorkDayPowerList1) =>
            {
                foreach (var PowerCale in WorkDayPowerList1)
                {
                    wCaleRc.Clear();
                    wPowerCaleRc = GetCaleRowRc(AppStartup.Ui.CutYMD8(wCaleRowRc.CaleName + "01", PowerCale.Key - 1), 3);
                    wCaleRowRc.WPwrNum[PowerCale.Key] = wPowerCaleRc.CaleNo;
                }
            };
            OffWorkDayPower(WorkDayList, WorkDayPowerList);
            // Both templates take the month row's name and days: each day gets the value of its
            // weekday (Sunday=1), which the working-hours rows keep on the work days only.
            wCaleRc.CaleName = wPowerCaleRc.CaleName = wCaleRowRc.CaleName;
            wCaleRc.DayN = wPowerCaleRc.DayN = wCaleRowRc.DayN;
            // WdayNum[ii] holds the yyyyMMdd value and is turned into a weekday number. For a
            // Wednesday (4), the power template gets WorkDayPowerList[4]. The working-hours
            // template gets the same value only if 4 is in WorkDayList, and 0 otherwise. A weekday
            // number outside the list's keys would throw on lookup.
            for (int ii = 1; ii <= wCaleRowRc.DayN; ii++)
            {
                int wWeek = AppStartup.Ui.GetWeek(AppStartup.Ui.ConvS(wCaleRowRc.WdayNum[ii], false));
                wPowerCaleRc.WdayNum[ii] = WorkDayPowerList[wWeek];
                wCaleRc.WdayNum[ii] = WorkDayList.Contains(wWeek) ? WorkDayPowerList[wWeek] : 0;
            }

            //存在フラグチェック用
            var CaleChkRc = new CalendarTable();
            var PowerCaleChkRc = new CalendarTable();

            // The working-hours rows are built only for the "all" choice (44194) or the choice
            // shown by message 44201.
            if (shiftTypeCombo.Text.In(MessageTranslator.TransMsg(44194), MessageTranslator.TransMsg(44201)))
            {
                // The counter ticks once per calendar-number and shift pair, including pairs
                // skipped by the number filter. That matches the maximum of months × CaleCnt ×
                // shifts set in MakeCaleMonthCountFromToday19S.
                for (int wload = 1; wload <= AppStartup.Network.CaleCnt; wload++)
                {
                    for (int wShift = 1; wShift <= CaleShiftCount; wShift++)
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg(MessageTranslator.TransMsg(44202) + " : " + MessageTranslator.TransMsg(30575/*計算月 ＝ */) + wCaleRc.CaleName + MessageTranslator.TransMsg(44203) + wload.ToString());
                        // The break leaves only the shift loop. The next calendar number ticks the
                        // counter and checks Canceled again before doing any work.
                        if (AppStartup.Counter.Canceled)
                        {
                            flgResult = false;
                            break;
                        }
                        // An empty number list means every calendar number from 1 to CaleCnt is
                        // processed.
                        if (MentCaleNumberList.Count == 0 || MentCaleNumberList.Contains(wload))
                        {
                            wCaleRc.CaleNo = wload;
                            wCaleRc.CaleS = wShift;
                            wCaleRc.CaleType = 2;
                            // Each row is keyed by month, type 2, calendar number and shift. A
                            // missing row is inserted as new. An existing row is rewritten from
                            // the template only when overwrite is on, and is otherwise left as it
                            // is.
                            if (!CaleChkRc.GetSQLw("SELECT * FROM " + AppStartup.CaleTbl
                                                  + " WHERE CALENAME=" + SqlHelper.MojiIns(wCaleRc.CaleName)
                                                  + " AND CALETYPE=2" + " AND CALENO=" + wload.ToString() + " AND CALES=" + wShift.ToString()))
                            {
                                CaleChkRc.Insert(wCaleRc, TDMode.New, true, false);
                            }
                            else
                            {
                                if (Uwagaki)
                                {
                                    CaleChkRc.All = wCaleRc.All;
                                    CaleChkRc.InsertLogATrn(wCaleRc.All, wCaleRc.All, TDMode.Modi, false);
                                }
                            }
                        }
                    }
                }
            }

            // The power rows are built for the "all" choice or the power choice. There is one row
            // per power number, always with CALES=0 and CALETYPE=3.
            if (shiftTypeCombo.Text.In(MessageTranslator.TransMsg(44194), MessageTranslator.TransMsg(44195/*電　力*/)))
            {
                for (int ii = 1; ii <= AppStartup.Network.CalePowerCnt; ii++)
                {
                    AppStartup.Counter.Count();
                    AppStartup.Counter.CMsg(MessageTranslator.TransMsg(44186) + " : " + MessageTranslator.TransMsg(30575/*計算月 ＝ */) + wPowerCaleRc.CaleName + MessageTranslator.TransMsg(30576/* 起 点= */) + ii.ToString());
                    if (AppStartup.Counter.Canceled)
                    {
                        flgResult = false;
                        break;
                    }
                    // As for working hours, an empty list selects every power number from 1 to
                    // CalePowerCnt.
                    if (MentCalePowerNumberList.Count == 0 || MentCalePowerNumberList.Contains(ii))
                    {
                        wPowerCaleRc.CaleNo = ii;
                        wPowerCaleRc.CaleS = 0;
                        wPowerCaleRc.CaleType = 3;
                        // Same insert-or-overwrite rule as above, keyed by month, type 3, number
                        // and CALES=0.
                        if (!PowerCaleChkRc.GetSQLw("SELECT * FROM " + AppStartup.CaleTbl
                                                   + " WHERE CALENAME=" + SqlHelper.MojiIns(wPowerCaleRc.CaleName)
                                                   + " AND CALETYPE=3" + " AND CALENO=" + ii.ToString() + " AND CALES=0"))
                        {
                            PowerCaleChkRc.Insert(wPowerCaleRc, TDMode.New, true, false);

                        }
                        else
                        {
                            if (Uwagaki)
                            {
                                PowerCaleChkRc.All = wPowerCaleRc.All;
                                PowerCaleChkRc.InsertLogATrn(wPowerCaleRc.All, wPowerCaleRc.All, TDMode.Modi, false);
                            }
                        }
                    }
                }
            }
            // Both check tables are freed after both sections, whether or not either section ran.
            CaleChkRc.Free();
            PowerCaleChkRc.Free();
            // Returns false when the counter was cancelled in either loop, and true otherwise.
            return flgResult;
        }

        /// <summary>
        /// 登録ボタンでカレンダー作成条件の入力パネルを切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void On_BtnTouroku_Click(Object sender, EventArgs e)
        {
            //カレンダー作成対象期間の部分表示
            editPanel.Switch(EditStartYM);

            // Visible means the entry panel has just been opened. The range labels are then filled
            // without validation messages, and the bulk-range fields are refreshed.
            if (editPanel.Visible)
            {
                //単月で過去データある場合は一番最初のデータの起点を入れるようにした
                SetlblCaleRangeText(true, true, false);
                SetlblCaleRangeText_Ikkatu(false);
                // In single-month mode, if the list has records, the start month defaults to the
                // month name of the current record.
                if (RGMakeCaleHani._ItemIndex == 0 && MainDh.Database.RecordCount > 0) EditStartYM.Text = MainDh.Database.CaleName;
            }
        }

        /// <summary>
        /// カレンダー作成対象期間の指定の選択にしたがって表示を切り替えるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRangeModeChanged(Object sender, EventArgs e)
        {
            //一括（当月以降）が紐づいているのでわかりやすいように敢えて分岐処理を冗長にしてる
            if(RGMakeCaleHani._ItemIndex == 2)
            {
                //一括（当月以降）
                isOtherRangeMode = true;

                // In bulk mode SetlblCaleRangeText_Ikkatu fills both month fields from today's
                // required range, so the end field is enabled to show it.
                EditEndYM.Enabled = true;
                SetlblCaleRangeText_Ikkatu(false);
            }
            else
            {
                // Both fields are cleared first so that SetlblCaleRangeText refills them with
                // defaults: the current month, and an end at offset 11 from it.
                EditStartYM.Text = "";
                EditEndYM.Text = "";
                SetlblCaleRangeText(true, true, false);

                isOtherRangeMode = false;
                if (RGMakeCaleHani._ItemIndex ==0)
                {
                    //単月
                    EditEndYM.Enabled = false;
                }
                else if(RGMakeCaleHani._ItemIndex == 1)
                {
                    //範囲
                    EditEndYM.Enabled = true;
                }
            }
        }
        /// <summary>
        /// カレンダー衝突範囲にかかるカレンダーが作成された時に、カレンダー変更日時を更新するためのメソッド
        /// </summary>
        public void CheckCaleRange(string RengeStartOrHenkouYM, string RengeEndYM, bool InPowerRc)
        {
            // Runs only when a SeikTbl row with SKUBU=-1 exists. It compares the given months with
            // the required range held in NeedMCaleStartMonth/NeedMCaleEndMonth, and writes a new
            // change timestamp if any of them fall in the checked span. The comparisons use
            // String.Compare on six-digit yyyyMM strings, which follows month order.
            if (SqlHelper.ExistsSQL("select CODE from " + AppStartup.SeikTbl + " where SKUBU=-1"))
            {
                //カレンダー衝突範囲にかかる場合にtrue
                bool HaniBool = false;
                // For power rows (InPowerRc), a hit is either month lying anywhere between
                // NeedMCaleStartMonth and NeedMCaleEndMonth, ends included.
                if (InPowerRc)
                {
                    if(RengeStartOrHenkouYM.isNotNull() && String.Compare(NeedMCaleStartMonth, RengeStartOrHenkouYM) <= 0 && String.Compare(RengeStartOrHenkouYM, NeedMCaleEndMonth) <= 0)
                    {
                        HaniBool = true;
                    }
                    if (RengeEndYM.isNotNull() && String.Compare(NeedMCaleStartMonth, RengeEndYM) <= 0 && String.Compare(RengeEndYM, NeedMCaleEndMonth) <= 0)
                    {
                        HaniBool = true;
                    }
                }
                else
                {
                    // Otherwise two edge days are derived. One comes from the PV1 column of the
                    // SKUBU=-1 row, shifted by -1 through CalcYYMMDD. The other comes from the PV
                    // column numbered AppGlobals.Maxb, shifted by +1.
                    var NeedMaxb1 = SqlHelper.GetDcm("select PV1 from " + AppStartup.SeikTbl + " where SKUBU=-1");
                    var NeedMCaleStartDay1 = AppStartup.Ui.CalcYYMMDD(AppStartup.Ui.CutYMD8(AppStartup.Ui.ConvS(NeedMaxb1, false)) + "1", -1);

                    var NeedMaxbEnd1 = SqlHelper.GetDcm("select PV" + AppGlobals.Maxb.ToString() + " from " + AppStartup.SeikTbl + " where SKUBU=-1");
                    var NeedMCaleEndDay1 = AppStartup.Ui.CalcYYMMDD(AppStartup.Ui.CutYMD8(AppStartup.Ui.ConvS(NeedMaxbEnd1, false)) + "1", 1);

                    if (RengeStartOrHenkouYM.isNotNull())
                    {
                        // A hit is a month lying between the required start month and the month of
                        // the first edge day, or between the month of the last edge day and the
                        // required end month. These are the two edges of the required range.
                        if ((String.Compare(NeedMCaleStartMonth, RengeStartOrHenkouYM) <= 0 && String.Compare(RengeStartOrHenkouYM, NeedMCaleStartDay1.Substr(0, 6)) <= 0)
                        ||(String.Compare(RengeStartOrHenkouYM, NeedMCaleEndMonth) <= 0 && String.Compare(NeedMCaleEndDay1.Substr(0, 6), RengeStartOrHenkouYM) <= 0))
                        {
                            HaniBool = true;
                        }

                    }
                    if(RengeEndYM.isNotNull())
                    {
                        if ((String.Compare(NeedMCaleStartMonth, RengeEndYM) <= 0 && String.Compare(RengeEndYM, NeedMCaleStartDay1.Substr(0, 6)) <= 0)
                        ||(String.Compare(RengeEndYM, NeedMCaleEndMonth) <= 0 && String.Compare(NeedMCaleEndDay1.Substr(0, 6), RengeEndYM) <= 0))
                        {
                            HaniBool = true;
                        }
                    }
                }
                // The timestamp is the current time formatted with "yMMddHHmmss" and converted to
                // decimal. It is written by CommonLib.WriteCnt under the MCALEHENKOUDATETIME key.
                if(HaniBool)
                {
                    DateTime dt = DateTime.Now;
                    decimal dt2 = AppStartup.Ui.ConvD(AppStartup.Ui.FormatDateTime("yMMddHHmmss", dt));
                    CommonLib.WriteCnt("ALL", "GENERAL", "MCALEHENKOUDATETIME"
                                                    , "NONE", "", 0, dt2, ""
                                                    , AppGlobals.AttribType.pub);
                }
            }
        }
        /// <summary>
        /// カレンダー作成実行時の実際の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMakeModeClick(Object sender, EventArgs e)
        {
            //選択肢によって実行する操作を変える
            if(RGMakeCaleHani._ItemIndex == 0)
            {
                //単月
                isOtherRangeMode = false;
                // isOtherRangeMode is set before each call because MakeCaleHani reads it to decide
                // whether to recompute the bulk range.
                OnMakeCaleExecute(sender, e);
            }
            else if(RGMakeCaleHani._ItemIndex == 1)
            {
                //範囲
                isOtherRangeMode = false;
                MakeCaleHani(sender, e);
            }
            else if(RGMakeCaleHani._ItemIndex == 2)
            {
                //一括（当月以降）
                isOtherRangeMode = true;
                MakeCaleHani(sender, e);
            }        
        }
        /// <summary>
        /// カレンダー作成DB登録関係の単月モードの実際の作成処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMakeCaleExecute(Object sender, EventArgs e)
        {
            try
            {
                // SetToMakeCale runs inside one transaction with the list reload. When it stops on
                // a validation message it returns normally, so the transaction is still ended. Any
                // exception rolls back through RBTransErr.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44575/*カレンダー作成*/), false);
                // The start month is captured before SetToMakeCale runs. It is passed to
                // CheckCaleRange after commit with no end month; power mode applies for the "all"
                // or power shift type.
                var CaleStartOrHenkou = EditStartYM.Text.TrimEnd();
                SetToMakeCale();
                MainDh.GetAllData();
                SetEnabledLblNowNeedMCaleRange();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(44575/*カレンダー作成*/));
                CheckCaleRange(CaleStartOrHenkou, "", (shiftTypeCombo.Text).In(MessageTranslator.TransMsg(44194), MessageTranslator.TransMsg(44195)));
            }
            catch(Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44575/*カレンダー作成*/), ex);
            }
        }
        /// <summary>
        /// 条件部分表示用
        /// </summary>
        public void SetlblCaleRangeText_Ikkatu(bool MakeMode = false)
        {
            // The required range runs from today minus CalendarRangePastDays to today plus
            // CalendarRangeFutureDays. Its yyyyMM months are stored in form fields that
            // CheckCaleRange and MakeCaleHani read.
            NeedMCaleStartDay = AppStartup.Ui.CalcYYMMDD(AppGlobals.Today19S, -(AppStartup.Network.CalendarRangePastDays));
            NeedMCaleStartMonth = NeedMCaleStartDay.Substr(0, 6);
            NeedMCaleEndDay = AppStartup.Ui.CalcYYMMDD(AppGlobals.Today19S, AppStartup.Network.CalendarRangeFutureDays);
            NeedMCaleEndMonth = NeedMCaleEndDay.Substr(0, 6);
            LblNowNeedMCaleRange.Text = MessageTranslator.TransMsg(33772) + " : " + NeedMCaleStartMonth + " ～ " + NeedMCaleEndMonth;
            // The month fields are filled only in bulk mode and only when not called from
            // MakeCaleHani (MakeMode true). In that case the user-visible fields keep their
            // values.
            if (!MakeMode && isOtherRangeMode)
            {
                EditStartYM.Text = NeedMCaleStartMonth;
                // The end field takes CalcYYMM applied to the future end day with an offset of 1.
                EditEndYM.Text = AppStartup.Ui.CalcYYMM(AppStartup.Ui.CalcYYMMDD(AppGlobals.Today19S, AppStartup.Network.CalendarRangeFutureDays),1);
                lblCaleRange.Text = EditStartYM.Text + " ～ " + EditEndYM.Text;
                lblCaleMonth.Text = EditStartYM.Text;
                editPanel.BtnCancel.ToolTipText = MessageTranslator.TransMsg(44204/*今回は以下の項目でカレンダーを作成します。*/) + "\r\n" + MessageTranslator.TransMsg(33774/*カレンダー作成対象期間*/) + "\r\n" + lblCaleRange.Text + "\r\n" + MessageTranslator.TransMsg(44205/*カレンダー作成対象期間が間違っている場合、1つ前の画面に戻ってください。*/);
            }
        }
        /// <summary>
        /// 条件部分表示用
        /// </summary>
        public bool SetlblCaleRangeText(bool ChkStartEdit, bool ChkEndEdit, bool DoMsg = false)
        {
            // Validation and its messages happen only when DoMsg is true. With DoMsg false, empty
            // fields are just given defaults.
            if (DoMsg && !EditYM_InputCheck(ChkStartEdit, ChkEndEdit, DoMsg))
            {
                return false;
            }
            if (EditStartYM.Text.isNull())
            {
                EditStartYM.Text = AppGlobals.Today19S.Substr(0, 6);
            }
            if (EditEndYM.Text.isNull())
            {
                // An empty end month defaults to offset 11 from the start. With MakeCaleHani
                // counting the difference plus one, that gives a 12-month run.
                EditEndYM.Text = AppStartup.Ui.CalcYYMM(EditStartYM.Text, 11);
            }
            lblCaleRange.Text = EditStartYM.Text + " ～ " + EditEndYM.Text;
            lblCaleMonth.Text = this.EditStartYM.Text;
            editPanel.BtnCancel.ToolTipText = MessageTranslator.TransMsg(44204/*今回は以下の項目でカレンダーを作成します。*/) + "\r\n" + MessageTranslator.TransMsg(33774/*カレンダー作成対象期間*/) + "\r\n" + lblCaleRange.Text + "\r\n" + MessageTranslator.TransMsg(44205/*カレンダー作成対象期間が間違っている場合、1つ前の画面に戻ってください。*/);
            return true;
        }
        /// <summary>
        /// 年月入力欄でEnterキーが押された時に入力内容をチェックする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditYmKeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter validates only the field that raised the event, and keeps focus in that
                // field when it fails.
                bool IsStartEdit = sender == EditStartYM;
                if (!SetlblCaleRangeText(IsStartEdit, !IsStartEdit, true))
                {
                    if (IsStartEdit)
                    {
                        EditStartYM.Focus();
                        return;
                    }
                    EditEndYM.Focus();
                }
            }
        }
        /// <summary>
        /// 開始月から指定月数分のカレンダーを作成する
        /// </summary>
        public void MakeCaleMonthCountFromToday19S(string StartYYYYMMDDS, int MakeMonthCount, int CaleShiftCount,
            List<int> WorkDayList, SortedList<int, decimal> WorkDayPowerList,
            List<int> MentCaleNumberSet, List<int> MentCalePowerNumberSet,
            bool Uwagaki)
        {
            // The counter maximum is months × CaleCnt × shifts, matching one tick per
            // calendar-number and shift pair in MakeWorkCaleRow.
            AppStartup.Counter.Start(MessageTranslator.TransMsg(30574/*カレンダー情報を生成しています。*/), MakeMonthCount * AppStartup.Network.CaleCnt * CaleShiftCount, "", true);
            for (int MonthNo = 1; MonthNo <= MakeMonthCount; MonthNo++)
            {
                // The first month uses the start as given. For later months, a six-character
                // yyyyMM start has "01" appended once so OffsetMonth receives a full date, which
                // is then moved forward one month.
                if (MonthNo > 1)
                {
                    if (StartYYYYMMDDS.Length == 6)
                    {
                        StartYYYYMMDDS += "01";
                    }
                    StartYYYYMMDDS = AppStartup.Ui.OffsetMonth(StartYYYYMMDDS, 1);
                }
                // The month is converted back to yyyyMM for _MakeCale. Its result is ignored, so
                // the loop continues through every month even after a cancel.
                _MakeCale(AppStartup.Ui.YYYYMMDDSToYYYYMM(StartYYYYMMDDS), CaleShiftCount,
                    WorkDayList, WorkDayPowerList,
                    MentCaleNumberSet, MentCalePowerNumberSet,
                    Uwagaki);
            }
            AppStartup.Counter.Max();
            AppStartup.Counter.Stop();
        }
        /// <summary>
        /// 範囲指定でカレンダーを作成する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="FromOther">他の画面から呼ばれた時true</param>
        public bool MakeCaleHani(Object sender, EventArgs e, bool FromOther = false)
        {
            // Both month fields are validated with messages; on failure focus returns to the start
            // field.
            if (!SetlblCaleRangeText(true, true, true))
            {
                //カレンダー作成対象期間に作成したい月がはいってなかったためカーソル移動
                EditStartYM.Focus();
                return false;
            }
            if (isOtherRangeMode)
            {
                //一括の条件である本日からの年月と通算月数をセットする
                SetlblCaleRangeText_Ikkatu(true);
            }

            var wUwagaki = CbxRemarks.Checked;
            // The confirmation dialog is skipped when called from another screen.
            if (!FromOther && !AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(44204/*今回は以下の項目でカレンダーを作成します。*/) + "\r\n" + MessageTranslator.TransMsg(33774/*カレンダー作成対象期間*/) + "\r\n" + lblCaleRange.Text))
            {
                return false;
            }
            SortedList<int, decimal> wWorkDayPowerList = new SortedList<int, decimal>();
            // Weekday values are checked before the transaction starts, so a bad value writes
            // nothing.
            if (!SetWorkDayPowerFromEdit(ref wWorkDayPowerList))
            {
                return false;
            }
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(30578/*カレンダーを生成*/), false);
                List<int> MentCaleNumberList = new List<int>();
                var wMentCaleNumberString = mentCaleNumberText.Text;
                while (wMentCaleNumberString.isNotNull())
                {
                    MentCaleNumberList.Add(AppStartup.Ui.CutInt(ref wMentCaleNumberString));
                }
                List<int> MentCalePowerNumberList = new List<int>();
                var wMentCalePowerNumberString = mentCalePowerText.Text;
                while (wMentCalePowerNumberString.isNotNull())
                {
                    MentCalePowerNumberList.Add(AppStartup.Ui.CutInt(ref wMentCalePowerNumberString));
                }
                string wCaleStartMonth = EditStartYM.Text;
                //月数
                int wCaleMonthNumber = AppStartup.Ui.MonthSa(EditStartYM.Text + "01", EditEndYM.Text + "01") + 1;
                if (FromOther)
                {
                    wCaleStartMonth = NeedMCaleStartMonth;
                    // From another screen, the run covers the whole required range: the months
                    // from today to the end month plus one, plus the months from the start month
                    // to today. Start 2 months before today and end 3 after gives 3 + 1 + 2 = 6.
                    wCaleMonthNumber = AppStartup.Ui.MonthSa(AppGlobals.Today19S, NeedMCaleEndMonth + "01") + 1 + AppStartup.Ui.MonthSa(NeedMCaleStartMonth + "01", AppGlobals.Today19S);
                }
                MakeCaleMonthCountFromToday19S(wCaleStartMonth, wCaleMonthNumber, AppStartup.Ui.ConvI(EditShift.Text), SetWorkDayFromCkb(cBxSunday, cBxMonday, cBxTuesday, cBxWednesday
                                , cBxThursday, cBxFriday, cBxSaturday)
                        , wWorkDayPowerList
                        , MentCaleNumberList, MentCalePowerNumberList, wUwagaki);

                // The panel, the list reload and the range label are refreshed only for the
                // screen's own use, before the commit.
                if (!FromOther)
                {
                    editPanel.Switch();
                    MainDh.GetAllData();
                    SetEnabledLblNowNeedMCaleRange();
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(30578/*カレンダーを生成*/));
                // The change check runs after commit, using the start month actually used and the
                // end field's text.
                CheckCaleRange(wCaleStartMonth, EditEndYM.Text, (shiftTypeCombo.Text).In(MessageTranslator.TransMsg(44194), MessageTranslator.TransMsg(44195)));

                //スケジュール情報作成チェック
                if (FromOther && SqlHelper.GetInt("select count(*) from " + AppStartup.SeikTbl + " where CODE =" + SqlHelper.MojiIns(" Cale") + " and SKUBU=-1") == 0)
                {
                    if (!ClickInvoker.CaleCheck(false)) return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception during generation rolls back the whole multi-month run and returns
                // false.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(30578/*カレンダーを生成*/), ex);
                return false;
            }
        }

        /// <summary>
        /// 一覧の列幅が変更された時に列幅を調整する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnColumnWidthChanged(Object sender, DataGridViewColumnEventArgs e)
        {
            if (ActiveDh.StartEvent)
            {
                // Widths are adjusted only while ActiveDh.StartEvent is set. The shared width
                // base, offset and adjusted flag are passed by ref so that ClickInvoker.SetWidth
                // can update them.
                ClickInvoker.SetWidth(MainDh, 4, ref columnWidthBase, ref columnWidthOffset, e, ref widthAdjusted);
            }
        }

        /// <summary>
        /// カレンダー作成範囲の確認
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowCaleInfo(Object sender, EventArgs e)
        {
            // Two date ranges are shown when AppGlobals.Cale2SeikRead is set and GetDate(1) is
            // non-empty: GetDate(1) to GetDate(Maxb), and GetDate(WideCaleP1) to
            // GetDate(WideCalePEnd). Otherwise a fixed two-part notice is shown.
            if (AppGlobals.Cale2SeikRead && AppStartup.Ui.GetDate(1).isNotNull())
            {
                AppStartup.Ui.MsgS("●" + MessageTranslator.TransMsg(33777) + "\r\n\r\n   " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(33778) + "\r\n        " + MessageTranslator.TransMsg(22987) + AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDate(1)) + " : " + MessageTranslator.TransMsg(33779) + AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDate(AppGlobals.Maxb)) + "\r\n\r\n   " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(33780) + "\r\n        " +
                    MessageTranslator.TransMsg(22987) + AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDate(AppGlobals.WideCaleP1)) + " : " + MessageTranslator.TransMsg(33779) + AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDate(AppGlobals.WideCalePEnd)));
            }
            else
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(33775) + "\r\n\r\n" + MessageTranslator.TransMsg(33776));
            }
        }

        /// <summary>
        /// 選択中のカレンダーに該当する部署を検索して表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowSectionSearch(Object sender, EventArgs e)
        {
            // The section filter depends on the current record's type. Types 0 and 1 use "1=2",
            // which matches no rows. Type 2 matches CALEN, and type 3 matches CALEPOWERN, against
            // the calendar number. Any other type leaves no filter, so every section is listed.
            var KousSQL = "select v.BUMO,v.BNAME";
            var KousSQLFrom = " from " + AppStartup.SectTbl + " v";
            string KousSQLWhere;
            if (MainData.CaleType.In(0, 1))
            {
                KousSQLWhere = " where 1=2";
            }
            else if (MainData.CaleType == 2)
            {
                KousSQLWhere = " where v.CALEN=" + MainData.CaleNo.ToString();
            }
            else if (MainData.CaleType == 3)
            {
                KousSQLWhere = " where v.CALEPOWERN=" + MainData.CaleNo.ToString();
            }
            else
            {
                KousSQLWhere = "";
            }

            SectDh.GetData(KousSQL, KousSQLFrom, KousSQLWhere, " Order By v.BUMO", true);

            LblOnPnlSearchBumo.Text = "        " + MessageTranslator.TransMsg(44590/*カレンダー情報による該当部署検索*/)
                                      + "\r\n            " + MessageTranslator.TransMsg(44407/*カレンダー*/) + " = " + MainDh.Dict["CALETYPE"].EditDbEdt0.Text
                                      + "\r\n            " + MessageTranslator.TransMsg(3190/*番　号*/) + " = " + MainData.CaleNo.ToString();
            DblPanelSearchBumo.Switch(true);
            // The search panel's top height is the label height plus a quarter of it, using
            // integer division: 40 gives 50.
            DblPanelSearchBumo.topPanel.Height = this.LblOnPnlSearchBumo.Height + (this.LblOnPnlSearchBumo.Height / 4);
        }

        /// <summary>
        /// 一覧がクリックされた時、行の上なら該当部署を検索する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSectionMouseClick(Object sender, MouseEventArgs e)
        {
            // A click counts only on a cell with a non-negative row index, so clicks on headers or
            // empty space do nothing.
            if (MainDh.Grid.GetCellFromMose(e.X, e.Y) != null)
            {
                //選択した行が異常値出ないことを確認してから回す
                if (MainDh.Grid.GetCellFromMose(e.X, e.Y).RowIndex >= 0)
                {
                    ShowSectionSearch(null, null);
                }
            }
        }

        private void CopyStartYmFromDb(Object sender, EventArgs e)
        {
            if (MainDh.Database.RecordCount > 0)
            {
                // In bulk mode the month fields are filled automatically, so copying the record's
                // month is refused.
                if (RGMakeCaleHani._ItemIndex == 2)
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44591/*カレンダー作成対象期間で一括を選ぶと指定できません。*/));
                    return;
                }
                EditStartYM.Text = MainDh.Database.CaleName;
            }
        }
        #endregion

        #region 【継承メソッド】

        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            // Returns true when AppGlobals.TextReadWrite is set, and null otherwise.
            if (AppGlobals.TextReadWrite) return true;
            return null;
        }
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord
                                                    , ref AppGlobals.TKoushinMode koushinMode)
        {
            // Before the base update handles the record, the lock check is set and CheckCaleRange
            // runs with the record's month. Power mode is used when the record's CaleType is 3.
            SqlHelper.SetNoLockCheck();
            CheckCaleRange(Dh.Database.CaleName, "", (Dh.Database.CaleType == 3));
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
        }
        public override void Dh_Add_Click(Object sender, EventArgs e)
        {
            // The sender and event arguments are passed through only from a MacroButton; any other
            // sender triggers the add with nulls.
            if(sender is MacroButton)
            {
                MainDh.On_nvAdd_Click(sender, e);
            }
            else
            {
                MainDh.On_nvAdd_Click(null, null);
            }
        }
        #endregion

    }
}

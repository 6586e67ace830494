/*
 * Runs the month-close, snapshot and reference-price maintenance commands of the date-range form
 * against the stock tables. Most handlers first confirm with the user and then pick a target
 * table: ZaikTbl in TeikaHouTougetuMode, otherwise ZOldTbl limited to the Y4MMDD key returned by
 * GetZengetu. Each database step builds SQL text and runs it between Database.BeginTrans and
 * EndTrans under one translated message, and any exception goes to RBTransErr for rollback. The
 * snapshot methods copy ZaikTbl rows into ZOldTbl under a month key after deleting that key.
 * FromSAct and FromTank fill TEIKA columns through correlated subqueries, and many handlers then
 * turn the clicked button blue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using AlneNix;

namespace OrderEntry
{
    public partial class DateRangeForm : BaseDockForm
    {
        //-------------------------------------------------------------
        void OnCloseMonthClick(object sender, EventArgs e)
        {
            // Closing the month is refused while another user is connected.
            if (Dialogs.ExistAnotherUser(true, "", false))
                return;
            //確認
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(39416)))
                return;
            // Runs only after both the other-user check and the confirmation pass. This handler
            // passes true, while the rebuild handler passes false inside its own transaction.
            ResetDefaultDateRange(true);
            
            Dialogs.MsgEnd(AppGlobals.EndMsg);
        }
        //-------------------------------------------------------------
        void OnKishoRebuildClick(object sender, EventArgs e)
        {
            // Uses the same guard as closing the month, so the rebuild is refused before any
            // confirmation appears.
            if (Dialogs.ExistAnotherUser(true, "", false))
                return;
            //確認
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(39417)))
                return;
            // Both steps share one transaction. If ResetDefaultDateRange or MakeOldRecords throws,
            // the catch rolls back through RBTransErr and skips the panel hiding and the end
            // message.
            try
            {
                // The same message text 39418 is given to BeginTrans, EndTrans and RBTransErr, so
                // all three calls refer to the same operation.
                Database.BeginTrans(MessageTranslator.TransMsg(39418), true);
                // The month is read before ResetDefaultDateRange runs, because that call can
                // change the screen's dates.
                string NyuukinSimebi = TargetMonthInput._StrVal;
                ResetDefaultDateRange(false);
                MakeOldRecords(NyuukinSimebi, false);
                Database.EndTrans(MessageTranslator.TransMsg(39418));
                // The info panel is hidden only after the commit has returned.
                InfoPanel.Visible = false;
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception ex)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(39418), ex);
            }
        }



        //-------------------------------------------------------------
        void OnToggleLogClick(object sender, EventArgs e)
        {
            // The toolbar button's checked state follows the panel's visibility.
            InfoPanel.Visible = !InfoPanel.Visible;
            InfoActionButton.Checked = InfoPanel.Visible;
        }


        //-------------------------------------------------------------
        void OnShowSettingsClick(object sender, EventArgs e)
        {
            // Each translated line is joined with CRLF, with a blank line after the first one. The
            // text has no trailing newline, so anything appended later must start with its own
            // CRLF.
            string Memo = MessageTranslator.TransMsg(25055) + "\r\n\r\n"
                        + MessageTranslator.TransMsg(8552) + "\r\n"
                        + MessageTranslator.TransMsg(29435) + "\r\n"
                        + MessageTranslator.TransMsg(29436) + "\r\n"
                        + MessageTranslator.TransMsg(29437) + "\r\n"
                        + MessageTranslator.TransMsg(29438) + "\r\n"
                        + MessageTranslator.TransMsg(29439) + "\r\n"
                        + MessageTranslator.TransMsg(13056) + "\r\n"
                        + MessageTranslator.TransMsg(29440) + "\r\n"
                        + MessageTranslator.TransMsg(29441) + "\r\n"
                        + MessageTranslator.TransMsg(29442) + "\r\n"
                        + MessageTranslator.TransMsg(29443) + "\r\n"
                        + MessageTranslator.TransMsg(759) + "\r\n"
                        + MessageTranslator.TransMsg(45931) + "\r\n"
                        + MessageTranslator.TransMsg(45932)
                        ;
            // Three more lines are added only when the Jyuchuu option is on. Each one is prefixed
            // with CRLF to follow the last line of the base text.
            if (AppStartup.Opt.Jyuchuu)
                Memo = Memo + "\r\n" + MessageTranslator.TransMsg(768)
                       + "\r\n" + MessageTranslator.TransMsg(29433)
                       + "\r\n" + MessageTranslator.TransMsg(29434)
                       ;

            // NoteTextB shows ZenkiStartDate and NoteTextA shows ToukiStartDate as they are
            // stored, before the range boxes are filled.
            NoteLabelI.Text = Memo;
            NoteTextB.Text = DisplaySettings.ZenkiStartDate;
            NoteTextA.Text = DisplaySettings.ToukiStartDate;
            // This value acts as an unset marker, so the previous-term start date is shown
            // instead.
            if (DisplaySettings.ToukiStartDate == "999999991")
                ToDateText.Text = NoteTextB.Text;
            else
                ToDateText.Text = DisplaySettings.ToukiStartDate;
            // Default start is the first of the current month. The first six characters of today's
            // date are the year and month, and "011" is appended after them.
            FromDateText.Text = TextExtensions.Substr(AppGlobals.Today19S, 0, 6) + "011";
            // The panel is switched only after every field above has been filled, so it opens with
            // the defaults already in place.
            CloseOldPanel.Switch(ContentPanel);
        }

        //初期化ボタン
        void OnClearTotalClick(object sender, EventArgs e)
        {
            // The handler only delegates. ClearTotalInOut is public, so the same sequence can also
            // run without this button.
            ClearTotalInOut();
        }

        /// <summary>
        /// Asks for a start date in an input dialog, defaulting to the first of the current month.
        /// On Jikkou it resets the stock totals, clears the outgoing totals and then writes the
        /// ZOldTbl snapshot for that date's month.
        /// </summary>
        public void ClearTotalInOut()
        {
            // When the Jyuchuu option is off this stays empty, so the memo simply has no extra
            // line.
            string JyuchuuMemo;
            if (AppStartup.Opt.Jyuchuu)
                JyuchuuMemo = "\r\n" + MessageTranslator.TransMsg(7230);
            else
                JyuchuuMemo = "";

            // The memo ends with two CRLFs, which separate it from the input field in the dialog.
            string Memo = MessageTranslator.TransMsg(25050) + "\r\n\r\n"
                        + MessageTranslator.TransMsg(25051) + "\r\n"
                        + MessageTranslator.TransMsg(11139) + "\r\n"
                        + MessageTranslator.TransMsg(13132) + "\r\n"
                        + MessageTranslator.TransMsg(25052) + JyuchuuMemo + "\r\n\r\n"
                        ;

            TResultRc[] rc;
            // The dialog offers Jikkou and Cancel and returns its results in rc. The code reads
            // rc[0], so it relies on at least one result being returned.
            DialogButton Btn = Dialogs.InputQuery(MessageTranslator.TransMsg(25047), "\t\t\t\t\t\t\t\t", new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }
                                , Memo, MessageTranslator.TransMsg(45933)
                                , Dialogs.ShowDateFormat(TextExtensions.Substr(AppGlobals.Today19S, 0, 6) + "011"), TIQType.Txt, out rc);
            // The date is read and checked before the button is tested, so an invalid date ends
            // the method even when Cancel was pressed.
            string ImDateStr = rc[0].ResultStr;
            // SetDateFormatChk takes the string by ref and may rewrite it. If it returns false,
            // the method ends before any data is touched.
            if (!Dialogs.SetDateFormatChk(ref ImDateStr, true))
                return;

            // Only Jikkou runs the steps. Cancel falls through with nothing changed.
            if (Btn == DialogButton.Jikkou)
            {
                // Each step returns false to stop the sequence. The snapshot is only written after
                // both totals have been cleared.
                if (!ResetStockTotals())
                    return;
                // ClearOutgoingTotals runs only if ResetStockTotals returned true. A false from
                // either call ends the sequence before MakeKishoZaikInit.
                if (!ClearOutgoingTotals())
                    return;
                //月別在庫残数を作成する
                MakeKishoZaikInit(ImDateStr);

                // The end message appears only after all three steps have returned.
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
        }








        //-------------------------------------------------------------
        //集計在庫を更新する
        public bool UpdateTotalInOut(bool DoZengetu)
        {
            // Nominal is the result. It becomes true only after the commit.
            bool Nominal = false;
            // An unchecked option counts as nothing done, so the method returns false without
            // opening a transaction.
            if (!NoteDateBoxA.Checked)
                return Nominal;
            
            // MouseH is paired with MouseD in the finally block, so it is undone on both success
            // and failure.
            Dialogs.MouseH();
            // BeginTrans is called before the try, so an exception from it is not rolled back here
            // and passes to the caller.
            Database.BeginTrans(MessageTranslator.TransMsg(35065), false);
            try
            {
                // Incoming and outgoing totals are recalculated in one transaction, so either both
                // are kept or both are rolled back.
                RecalcStockIn(DoZengetu);
                // Both recalculations receive the same DoZengetu flag, so they work on the same
                // period.
                RecalcStockOut(DoZengetu);

                Database.EndTrans(MessageTranslator.TransMsg(35065));
                // This is set after EndTrans returns, so a failed commit leaves the result false.
                Nominal = true;
            }
            catch (Exception e)
            {
                // After a rollback the method still returns normally, with false.
                Database.RBTransErr(MessageTranslator.TransMsg(35065), e);
            }
            finally
            {
                Dialogs.MouseD();
            }

            return Nominal;

        }

        /// <summary>
        /// Builds a ZOldTbl snapshot for the current term's opening key. It copies every ZaikTbl
        /// row into a temp table, replaces the balance, price and last-date columns with
        /// MakeZengetuStr expressions and zeroes the movement columns. It then replaces the ZOldTbl
        /// rows for that key. It returns true only after the commit, and false when the option is
        /// unchecked, the start date is unusable or a step fails.
        /// </summary>
        public bool MakeKishoZaik()
        {
            bool Nominal = false;
            // An unchecked option returns false without any message.
            if (!NoteDateBoxB.Checked)
                return Nominal;

            // An empty current-term start date, or one of these two placeholder dates, gives no
            // usable opening date, so the snapshot is not built.
            if (TextExtensions.In(DisplaySettings.ToukiStartDate, new string[] { "", "000000011", "999999991" }))
            {
                // The user is told why and false is returned before any transaction is opened.
                Dialogs.MsgS(MessageTranslator.TransMsg(46218) + "\r\n" + MessageTranslator.TransMsg(46219), null);
                return Nominal;
            }
            // Kisho is derived from the current-term start date by GetKisho. It is written into
            // every copied row and is also the key used to delete old snapshot rows.
            string Kisho = Database.GetKisho(DisplaySettings.ToukiStartDate);

            // Every stock row is copied with the opening date placed in front as Y4MMDD. The
            // column order must match ZOldTbl, because the insert at 246 uses select *.
            string SelTmpOld = "select " + Database.MojiIns(Kisho) + " as Y4MMDD,z.* from " + AppStartup.ZaikTbl + " z";
            // Where is empty, so the update applies to every row in the temp table.
            string Where = "";

            // TmpOldName is passed by ref to CreateTempTableFromSubQuery, so later statements and
            // the drop use whatever name that call leaves in it.
            string TmpOldName = "tmpZOLD";

            Dialogs.MouseH();
            Database.BeginTrans(MessageTranslator.TransMsg(46220), false);
            try
            {
                try
                {
                    //全在庫を作業用テーブルにコピーする
                    Database.Ddl.TempTable.CreateTempTableFromSubQuery(ref TmpOldName, SelTmpOld, new List<string>(), false);

                    // Each expression is built from the temp table name and Kisho and pasted in
                    // parentheses into the update. ZenAsumZan is reused for ZAIK, SOUSUUIN and
                    // SOUKINGAKU.
                    string ZenAsumZan = Database.MakeZengetuStr("ZAIK", TmpOldName, Kisho);
                    // ZenAsum feeds ASUMPRICE directly, and multiplied by ZenAsumZan it gives
                    // SOUKINGAKU. For example, a balance of 10 at 150 gives 1500. ZenAtum and
                    // SOUTUMIKINGAKU work the same way.
                    string ZenAsum = Database.MakeZengetuStr("ASUMPRICE", TmpOldName, Kisho);
                    string ZenAtum = Database.MakeZengetuStr("ATUMIPRICE", TmpOldName, Kisho);
                    string ZenKyodaku = Database.MakeZengetuStr("ZAIKK", TmpOldName, Kisho);
                    string ZenIkouyote = Database.MakeZengetuStr("CHAKUSHUZAIK", TmpOldName, Kisho);
                    string ZenSikari = Database.MakeZengetuStr("SIKAZAIK", TmpOldName, Kisho);
                    string ZenMinasi = Database.MakeZengetuStr("MINASIZAIK", TmpOldName, Kisho);
                    string ZenZaikm = Database.MakeZengetuStr("ZAIKM", TmpOldName, Kisho);
                    // SAIGO and the two final dates use the FieldStr variant. The update assigns
                    // their expressions directly and never multiplies them.
                    string ZenSaigo = Database.MakeZengetuStrFieldStr("SAIGO", TmpOldName, Kisho);
                    string ZenFinalIn = Database.MakeZengetuStrFieldStr("FINALINDATE", TmpOldName, Kisho);
                    string ZenFinalOut = Database.MakeZengetuStrFieldStr("FINALOUTDATE", TmpOldName, Kisho);

                    //前月在庫を算出する
                    Database.ExeSQL("update " + TmpOldName + " set ASUMPRICE=(" + ZenAsum + ")"
                        + ",ATUMIPRICE=(" + ZenAtum + ")"
                        + ",ZAIK=(" + ZenAsumZan + ")"
                        + ",ZAIKK=(" + ZenKyodaku + ")"
                        + ",CHAKUSHUZAIK=(" + ZenIkouyote + ")"
                        + ",SIKAZAIK=(" + ZenSikari + ")"
                        + ",MINASIZAIK=(" + ZenMinasi + ")"
                        + ",ZAIKM=(" + ZenZaikm + ")"
                        + ",SOUSUUIN=(" + ZenAsumZan + ")"
                        + ",SOUKINGAKU=(" + ZenAsumZan + ")*(" + ZenAsum + ")"
                        + ",SOUTUMIKINGAKU=(" + ZenAsumZan + ")*(" + ZenAtum + ")"
                        + ",SOUSUUOUT=0"
                        + ",SOUOUTKINGAKU=0"
                        + ",TMIN=0"
                        + ",TMOUT=0"
                        + ",TMOIN=0"
                        + ",TMOOUT=0"
                        + ",TMHIKI=0"
                        + ",TMOHIKI=0"
                        + ",TMKIGENOUT=0"
                        + ",SAIGO=(" + ZenSaigo + ")"
                        + ",FINALINDATE=(" + ZenFinalIn + ")"
                        + ",FINALOUTDATE=(" + ZenFinalOut + ")"
                        + Where + Database.SetInputDate(false));

                    //既存データがあれば削除する
                    Database.ExeSQL("delete from " + AppStartup.ZOldTbl + " where Y4MMDD=" + Database.MojiIns(Kisho));
                    // Any old snapshot for this date was deleted just above, so repeated runs
                    // replace that month instead of duplicating it.
                    Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZOldTbl + " select * from " + TmpOldName, true);
                }
                finally
                {
                    //一時テーブルを削除する
                    Database.Ddl.TempTable.Drop(TmpOldName);
                    // The temp table is dropped even when a statement fails. RBTransErr in the
                    // outer catch then rolls the transaction back.
                    Dialogs.MouseD();
                }
                // The commit comes after the inner finally, so the temp table is already dropped
                // when EndTrans runs.
                Database.EndTrans(MessageTranslator.TransMsg(46220));

                // True only after the commit has returned.
                Nominal = true;
            }
            catch (Exception e)
            {
                // This catches failures from the copy, the update, the delete, the insert and the
                // commit, after the inner finally has run.
                Database.RBTransErr(MessageTranslator.TransMsg(46220), e);
            }
            return Nominal;
        }

        //●月別在庫残数テーブル作成サブルーチン
        public void MakeKishoZaikInit(string KiStartDate)//新期開始日
        {
            //月別在庫残数テーブルの開始日付を求める
            string Kisho = TextExtensions.Substr(KiStartDate, 0, 6) + "00";

            //在庫情報→月別在庫残数テーブルにデータコピーする
            try
            {
                // The key is the first six characters of KiStartDate followed by "00". For
                // example, a date beginning "202404" gives "20240400". The delete and the insert
                // share this key, so a rerun replaces that month.
                Database.BeginTrans(MessageTranslator.TransMsg(45934), true);
                // The rows for the key are deleted first, so the insert cannot add a second copy
                // of the same month.
                Database.ExeSQL("delete from " + AppStartup.ZOldTbl + " where Y4MMDD=" + Database.MojiIns(Kisho));
                // The key is put in front of every ZaikTbl column, so ZOldTbl must keep the same
                // column layout.
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZOldTbl + " select " + Database.MojiIns(Kisho) + ",z.* from " + AppStartup.ZaikTbl + " z", true);

                // The delete and the insert are committed together.
                Database.EndTrans(MessageTranslator.TransMsg(45934));
            }
            catch (DbOperationException e)
            {
                // Only DbOperationException is caught and rolled back here. Any other exception
                // type leaves the method.
                Database.RBTransErr(MessageTranslator.TransMsg(45934), e);
            }

        }

        //-------------------------------------------------------------
        void OnAtumiPriceCheckClick(object sender, EventArgs e)
        {
            // Nominal receives the outcome of the recalculation, and only a true value opens the
            // error log view.
            bool Nominal = false;
            bool BackOut;
            AccountingFormatter _ob = new AccountingFormatter(AppStartup.Network);
            // The recalculation runs only if the check passes. The button still turns blue either
            // way.
            if (_ob.ATumiPriceSaisyuukeiCheck(MessageTranslator.TransMsg(3159), true, TeikaHouTougetuMode))
            {
                // BackOut is received but not read in this handler.
                _ob.ATumiPriceSaisyuukei(MessageTranslator.TransMsg(3157), MessageTranslator.TransMsg(3159), true, true, null, out Nominal, out BackOut, TeikaHouTougetuMode, false);
                if (Nominal)
                    LayoutManager.ShowErrLogVw(false);
            }
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        //リセット
        //-------------------------------------------------------------
        void OnClearTeikaClick(object sender, EventArgs e)
        {
            //確認
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(23965)))
                return;

            // Where stays empty in current-month mode, so the ZaikTbl updates are not limited to
            // one month.
            string TableName = "";
            string Where = "";
            if (TeikaHouTougetuMode)
                TableName = AppStartup.ZaikTbl;
            else
            {
                TableName = AppStartup.ZOldTbl;
                // In ZOldTbl mode every update is limited to the snapshot whose Y4MMDD equals the
                // key from GetZengetu.
                Where = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("", false)) + " ";
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(35066), false);
                // TEIKAFROM is set to the value MojiIns gives for an empty string on every row in
                // scope, without a value filter.
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKAFROM=" + Database.MojiIns("") + " "
                    + Database.PlusWhere(Where));
                // The NotEqOrNull conditions limit the update to rows that actually hold a value,
                // which keeps the number of changed rows down.
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKA=0,TEIKATUMI=0 where (" + AppStartup.LedgerDb.NotEqOrNull("TEIKA", "0") + " or " + AppStartup.LedgerDb.NotEqOrNull("TEIKATUMI", "0") + ")"
                    + Database.AndPlus(Where));
                // Each column is zeroed in its own statement, so each NotEqOrNull filter tests
                // only the column being set.
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKASACT=0 where " + AppStartup.LedgerDb.NotEqOrNull("TEIKASACT", "0")
                    + Database.AndPlus(Where));
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKARACT=0 where " + AppStartup.LedgerDb.NotEqOrNull("TEIKARACT", "0")
                    + Database.AndPlus(Where));
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKATANK=0 where " + AppStartup.LedgerDb.NotEqOrNull("TEIKATANK", "0")
                    + Database.AndPlus(Where));
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKABAIK=0 where " + AppStartup.LedgerDb.NotEqOrNull("TEIKABAIK", "0")
                    + Database.AndPlus(Where));
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKAJIKA=0 where " + AppStartup.LedgerDb.NotEqOrNull("TEIKAJIKA", "0")
                    + Database.AndPlus(Where));

                // All the updates are committed together. A failure in any of them rolls all of
                // them back.
                Database.EndTrans(MessageTranslator.TransMsg(35066));
            }
            catch (Exception ex)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35066), ex);
            }

            (sender as Button).ForeColor = System.Drawing.Color.Blue;
            // The blue colour and the end message follow the try, so they also appear after the
            // rollback path whenever RBTransErr returns.
            Dialogs.MsgEnd(AppGlobals.EndMsg);
        }

        //日付確認
        bool ValidateDateInput(string StartDate)
        {
            // Stays false for an empty date, which only shows a message.
            bool r = false;
            //日付設定不正
            if (TextExtensions.isNull(StartDate))
                Dialogs.MsgS(MessageTranslator.TransMsg(36717), null);
            else
            {
                // Only the local copy is reformatted. Callers still pass the raw combo text to
                // FromSAct, which formats it again.
                StartDate = Dialogs.SetDateFormat(StartDate);
                if (TeikaHouTougetuMode)
                {
                    // Dates are compared as strings, which gives the correct order only if both
                    // use the same fixed-width format from SetDateFormat. A start date after the
                    // period end is rejected.
                    r = string.Compare(StartDate, DisplaySettings.TogetuEndDate) <= 0;
                    if (!r)
                        Dialogs.MsgS(MessageTranslator.TransMsg(36718), null);
                }
                else
                {
                    // In ZOldTbl mode the limit is the previous-period end date, and a different
                    // message is shown.
                    r = string.Compare(StartDate, DisplaySettings.ZengetuEndDate) <= 0;
                    if (!r)
                        Dialogs.MsgS(MessageTranslator.TransMsg(36719), null);

                }
            }
            return r;
        }

        //洗替ボタン
        void OnSActPriceApplyClick(object sender, EventArgs e)
        {
            //日付確認
            if (!ValidateDateInput(PeriodCombo.Text))
                return;

            // This is the plain-price path (KakeRate false), and RightDateBoxB decides whether
            // sections are filtered.
            FromSAct(false, MonthCombo.Text, PeriodCombo.Text, RightDateBoxB.Checked);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        void OnFromTankClick(object sender, EventArgs e)
        {
            // FromTank runs without ValidateDateInput. An empty PeriodText makes it use the
            // current-period end date instead.
            FromTank(PeriodText.Text, RightDateBox.Checked);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        //実績洗替ボタン
        void OnFromSActAverageClick(object sender, EventArgs e)
        {
            //日付確認
            if (!ValidateDateInput(PeriodCombo.Text))
                return;

            // This is the rate path (KakeRate true), and LeftDateBoxB decides whether sections are
            // filtered.
            FromSAct(true, MonthCombo.Text, PeriodCombo.Text, LeftDateBoxB.Checked);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        void OnFromJikaClick(object sender, EventArgs e)
        {
            FromJika(LeftDateBox.Checked);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        void OnSetLowPriceClick(object sender, EventArgs e)
        {
            SetLowPrice();
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        //-------------------------------------------------------------
        //単価入れ替え
        void OnSwapTeikaClick(object sender, EventArgs e)
        {
            // Nothing is changed unless the user confirms.
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(24273)))
                return;

            string TableName = "";
            string Where = "";
            if (TeikaHouTougetuMode)
                TableName = AppStartup.ZaikTbl;
            else
            {
                TableName = AppStartup.ZOldTbl;
                Where = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("", false)) + " ";
            }

            try
            {
                // Both swaps rely on the database evaluating every SET right-hand side from the
                // row's old values, as standard SQL does. Only then is the pair exchanged.
                Database.BeginTrans(MessageTranslator.TransMsg(29444), false);
                // Swap the stocked prices into the TEIKA columns so that ATumiPriceSaisyuukei
                // below recalculates against the reference prices. The update at 448 swaps them
                // back, so both swaps must stay inside one transaction.
                Database.ExeSQLNoInputDate("update " + TableName + " set ASUMPRICE=TEIKA,TEIKA=ASUMPRICE"
                                        + ",ATUMIPRICE=TEIKATUMI,TEIKATUMI=ATUMIPRICE"
                                        + Database.PlusWhere(Where));

                // If the check fails, the recalculation is skipped and the reverse swap still
                // runs, which puts the prices back where they were.
                bool Nominal = false;
                AccountingFormatter _ob = new AccountingFormatter(AppStartup.Network);
                if (_ob.ATumiPriceSaisyuukeiCheck(MessageTranslator.TransMsg(23964), true, TeikaHouTougetuMode))
                {
                    // BackOut is declared inline and discarded.
                    _ob.ATumiPriceSaisyuukei(MessageTranslator.TransMsg(24274), MessageTranslator.TransMsg(23964), true, false, null, out Nominal, out bool BackOut, TeikaHouTougetuMode, false);
                    if (Nominal)
                        LayoutManager.ShowErrLogVw(false);
                }

                // Reverse swap. Pairing TEIKA with ASUMPRICE and TEIKATUMI with ATUMIPRICE
                // restores the stocked prices and leaves the recalculated values in the TEIKA
                // columns.
                Database.ExeSQLNoInputDate("update " + TableName + " set TEIKA=ASUMPRICE,ASUMPRICE=TEIKA"
                                        + ",TEIKATUMI=ATUMIPRICE,ATUMIPRICE=TEIKATUMI"
                                        + Database.PlusWhere(Where));

                // The commit follows the reverse swap, so an exception between the two swaps rolls
                // back the first swap as well.
                Database.EndTrans(MessageTranslator.TransMsg(29444));

                (sender as Button).ForeColor = System.Drawing.Color.Blue;
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception ex)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(29444), ex);
            }
        }

        void OnFromRActClick(object sender, EventArgs e)
        {
            //日付確認
            if (!ValidateDateInput(PeriodCombo.Text))
                return;

            // FromRAct receives the raw combo texts after ValidateDateInput has accepted the end
            // date.
            FromRAct(MonthCombo.Text, PeriodCombo.Text);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        //洗替ボタン
        void OnFromBaikClick(object sender, EventArgs e)
        {
            FromBaik(PeriodText.Text);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        //洗替ボタン
        void OnSetTeikaTumiClick(object sender, EventArgs e)
        {
            SetTeikaTumiFromBaika();
            (sender as Button).ForeColor = System.Drawing.Color.Blue;
        }

        void OnWriteTeikaSaClick(object sender, EventArgs e)
        {
            // WriteTeikaSa receives the box's _StrVal rather than a formatted date.
            WriteTeikaSa(TeikaHouDateBox._StrVal);
            (sender as Button).ForeColor = System.Drawing.Color.Blue;

        }

        //-------------------------------------------------------------
        void OnCopyAtumiClick(object sender, EventArgs e)
        {
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(24272)))
                return;

            string TableName = "";
            string Where = "";
            if (TeikaHouTougetuMode)
                TableName = AppStartup.ZaikTbl;
            else
            {
                TableName = AppStartup.ZOldTbl;
                Where = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("", false)) + " ";
            }

            try
            {
                // The condition compares only ATUMIPRICE with TEIKATUMI, yet ASUMPRICE is
                // overwritten by TEIKA on the same rows.
                Database.BeginTrans(MessageTranslator.TransMsg(35067), false);
                // Only rows whose stocked price is above the reference price are replaced by the
                // reference prices.
                Database.ExeSQLNoInputDate("update " + TableName + " set ASUMPRICE=TEIKA,ATUMIPRICE=TEIKATUMI where ATUMIPRICE>TEIKATUMI"
                                        + Database.AndPlus(Where));
                (sender as Button).ForeColor = System.Drawing.Color.Blue;
                // Only the single update is committed, after the button has turned blue.
                Database.EndTrans(MessageTranslator.TransMsg(35067));
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception ex)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35067), ex);
            }
        }

        //-------------------------------------------------------------
        public void FromSAct(bool KakeRate, string StartFDate, string LastFDate, bool Only)
        {
            // UseSourceTable comes from KakeRate. It decides the price formula, whether the
            // section table is joined, the GKU value and the source SQL that BuildSourceSql
            // returns.
            ActualPriceQuery Query = new ActualPriceQuery();
            Query.UseSourceTable = KakeRate;

            string TableName = "";
            string Where = "";
            if (TeikaHouTougetuMode)
                TableName = AppStartup.ZaikTbl;
            else
            {
                TableName = AppStartup.ZOldTbl;
                Where = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("", false)) + " ";
            }

            // Both dates are normalised before they are put into the SQL, so string comparison
            // with FDATE works only if FDATE uses the same format.
            StartFDate = Dialogs.SetDateFormat(StartFDate);
            LastFDate = Dialogs.SetDateFormat(LastFDate);
            string Msg = MessageTranslator.TransMsg(25102);

            string DateWhere;
            // An empty start date gives an upper bound only, and an empty end date gives a lower
            // bound only. When both are set, the range is inclusive at both ends, for example
            // 20240101 to 20240131.
            if (TextExtensions.isNull(StartFDate))
                DateWhere = " and ss.FDATE<=" + Database.MojiIns(LastFDate);
            else if (TextExtensions.isNull(LastFDate))
                DateWhere = " and ss.FDATE>=" + Database.MojiIns(StartFDate);
            else
                DateWhere = "and (" + Database.MojiIns(StartFDate) + "<=ss.FDATE and ss.FDATE<=" + Database.MojiIns(LastFDate) + ")";

            string KubuWhere;
            // With SonotaHanei on, AKUBU values T, Z and G are accepted besides the SeikiHaneiKubu
            // list.
            if (DisplaySettings.SonotaHanei)
                KubuWhere = " and AKUBU in (" + AppGlobals.SeikiHaneiKubu + "," + Database.MojiIns("T") + "," + Database.MojiIns("Z") + "," + Database.MojiIns("G") + ")";
            else
                KubuWhere = " and AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")";

            // These stay empty unless sections are filtered or the rate formula is used, so they
            // add nothing to the SQL in that case.
            string SectFrom = "";
            string GkuWhere = "";
            string SubGkuWhere = "";
            string SectWhere = "";
            string SubSectWhere = "";
            // The section table is joined only when sections are filtered or the rate formula is
            // used. The GKU filter below is 1 for the rate path and 0 otherwise.
            if (Only || Query.UseSourceTable)
            {
                SectFrom = "," + AppStartup.SectTbl + " c";
                SectWhere = " and c.BUMO=s.VENDOR";
                SubSectWhere = " and cc.BUMO=ss.VENDOR";
            }

            string PriceExpr;
            string PriceWhere;
            string SubPriceWhere;
            if (Query.UseSourceTable)
            {
                // When the source table is used, the price also carries the rate share of VMTIME
                // per JITU0 unit. s.JITU0>0 in SubWhere keeps this division away from zero.
                PriceExpr = "VMTIME*s.RATE/JITU0+APRICE";
                PriceWhere = "";
                SubPriceWhere = "";
            }
            else
            {
                PriceExpr = "APRICE";
                // The plain path skips rows whose APRICE is zero or null, in both the outer query
                // and the max(FDATE) subquery. The rate path has no such filter.
                PriceWhere = AppStartup.LedgerDb.NotEqOrNull("s.APRICE", "0") + " and ";
                SubPriceWhere = AppStartup.LedgerDb.NotEqOrNull("ss.APRICE", "0") + " and ";
            }

            if (Only)
            {
                if (Query.UseSourceTable)
                {
                    GkuWhere = " and c.GKU=1";
                    SubGkuWhere = " and cc.GKU=1";
                }
                else
                {
                    GkuWhere = " and c.GKU=0";
                    SubGkuWhere = " and cc.GKU=0";
                }
            }

            // The confirmation comes after all the filters are built. Declining leaves the data
            // untouched.
            if (Dialogs.MsgDlg(Msg))
            {
                try
                {
                    Database.BeginTrans(MessageTranslator.TransMsg(35068), false);
                    // The source SQL is built inside the transaction, just before it is used.
                    string SourceTbl = Query.BuildSourceSql();
                    // SubWhere ties the source rows to the updated row through CODE and HOKAN with
                    // KBAN=0. The max(FDATE) subquery applies the date range while the outer
                    // condition does not. For example, two rows on the latest date priced 100 and
                    // 120 average to 110.
                    string SubWhere = " where " + PriceWhere + " s.CODE=" + TableName + ".CODE and s.HOKAN=" + TableName + ".HOKAN and s.KBAN=0 \r\n and s.JITU0>0 "
                                    + KubuWhere + SectWhere + GkuWhere
                                    + "\r\n and s.FDATE=(select max(FDATE) from " + AppStartup.SActTbl + " ss," + AppStartup.SectTbl + " cc where "
                                    + SubPriceWhere + " ss.CODE=" + TableName + ".CODE and ss.HOKAN=" + TableName + ".HOKAN and ss.KBAN=0 \r\n and ss.JITU0>0 "
                                    + DateWhere + KubuWhere + SubSectWhere + SubGkuWhere + ")";
                    // TEIKASACT becomes the average price of the source rows dated on the latest
                    // FDATE that passes the date, AKUBU and section filters for the same CODE and
                    // HOKAN. The exists clause repeats that subquery, so rows with no matching
                    // purchase keep their old value instead of being set to null.
                    int Count = Database.ExeSQLNoInputDate("update " + TableName + " set TEIKASACT=\r\n(select avg(" + PriceExpr + ") from " + SourceTbl + " s" + SectFrom + "\r\n"
                                    + SubWhere + ")\r\n where exists(select s.CODE,s.HOKAN from " + SourceTbl + " s" + SectFrom + "\r\n"
                                    + SubWhere + ")" + Database.AndPlus(Where));
                    Database.EndTrans(MessageTranslator.TransMsg(35068));
                    // Count is the number of rows the update reports, shown in front of the
                    // translated text.
                    Dialogs.MsgEnd(Count.ToString() + MessageTranslator.TransMsg(23953));
                }
                catch (Exception e)
                {
                    Database.RBTransErr(MessageTranslator.TransMsg(35068), e);
                }
            }
        }

        //-------------------------------------------------------------
        public void FromTank(string TekiyouDate, bool Only)
        {
            // PeriodFilter is read when BuildPriceSql runs, so it must be set before that call
            // inside the transaction.
            PriceQueryBuilder Query = new PriceQueryBuilder();
            Query.Owner = this;
            Query.PeriodFilter = "";

            string TableName = "";
            string Where = "";
            if (TeikaHouTougetuMode)
                TableName = AppStartup.ZaikTbl;
            else
            {
                TableName = AppStartup.ZOldTbl;
                Where = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("", false)) + " ";
            }

            TekiyouDate = Dialogs.SetDateFormat(TekiyouDate);
            string Msg;
            string DateWhere;
            // With no date, price rows are not filtered by validity period, and PeriodFilter is
            // capped at the current-period end date instead.
            if (TextExtensions.isNull(TekiyouDate))
            {
                Msg = MessageTranslator.TransMsg(23954);
                DateWhere = "";
                Query.PeriodFilter = " and xc2.TDATE<=" + Database.MojiIns(DisplaySettings.TogetuEndDate);
            }
            else
            {
                Msg = MessageTranslator.TransMsg(23955) + Dialogs.ShowDateFormat(TekiyouDate);
                // A price row qualifies when the date falls between its TDATE and EDATE inclusive,
                // for example a TDATE of 20240101 with an EDATE of 20241231 covers 20240415.
                DateWhere = " and t.TDATE<=" + Database.MojiIns(TekiyouDate) + " and " + Database.MojiIns(TekiyouDate) + "<=t.EDATE";
                Query.PeriodFilter = " and xc2.TDATE<=" + Database.MojiIns(TekiyouDate);
            }

            string SectFrom;
            string SectWhere;
            // Filtering joins the section table on VENDOR and keeps only GKU=0 sections.
            if (Only)
            {
                SectFrom = AppStartup.SectTbl + " s,";
                SectWhere = " and s.BUMO=t.VENDOR and s.GKU=0 ";
            }
            else
            {
                SectFrom = "";
                SectWhere = "";
            }

            if (Dialogs.MsgDlg(Msg))
            {
                try
                {
                    Database.BeginTrans(MessageTranslator.TransMsg(14767), false);
                    string SourceTbl = Query.BuildPriceSql();
                    // SectFrom carries its own trailing comma, so it sits between h and i whether
                    // it is empty or not.
                    string BaseFrom = SourceTbl + " t," + AppStartup.HeadTbl + " h," + SectFrom + AppStartup.ItemTbl + " i";
                    // The second item alias ii is needed only by the TANKAH 1 to 3 passes, which
                    // match the vendor against that item row.
                    string ItemFrom = BaseFrom + "," + AppStartup.ItemTbl + " ii";
                    // BaseCond ends with "i.TANKAH=", so each caller must append the TANKAH value
                    // (0 to 3) straight after it.
                    string BaseCond = AppStartup.LedgerDb.NotEqOrNull("t.PRICE", "0") + "  and t.CODE=" + TableName + ".CODE and (t.HOKAN=" + TableName + ".HOKAN or " + Database.IsNull("t.HOKAN", false) + ")"
                                    + DateWhere + "\r\n and h.CODE=t.CODE " + SectWhere + " and i.CODE=t.CODE and i.BUMO=h.MAINBUMO and i.TANKAH=";

                    // Items with TANKAH 0 take the lowest table price. Types 1, 2 and 3 take the
                    // average price, matching the vendor on BUMO, VENDOR and NEXTBUMO
                    // respectively. Count adds up the rows touched by all four passes.
                    int Count = Database.ExeSQLNoInputDate(BuildTankUpdateSql(TableName, "min", BaseFrom, BaseCond + "0")
                                    + Database.AndPlus(Where));
                    Count += Database.ExeSQLNoInputDate(BuildTankUpdateSql(TableName, "avg", ItemFrom, BaseCond + "1\r\n and ii.CODE=t.CODE and ii.BUMO=t.VENDOR")
                                    + Database.AndPlus(Where));
                    Count += Database.ExeSQLNoInputDate(BuildTankUpdateSql(TableName, "avg", ItemFrom, BaseCond + "2\r\n and ii.CODE=t.CODE and ii.VENDOR=t.VENDOR")
                                    + Database.AndPlus(Where));
                    Count += Database.ExeSQLNoInputDate(BuildTankUpdateSql(TableName, "avg", ItemFrom, BaseCond + "3\r\n and ii.CODE=t.CODE and ii.NEXTBUMO=t.VENDOR")
                                    + Database.AndPlus(Where));
                    Database.EndTrans(MessageTranslator.TransMsg(14767));
                    // The total from the four passes is shown, so a row counts once for each pass
                    // that changes it.
                    Dialogs.MsgEnd(Count.ToString() + MessageTranslator.TransMsg(23953));
                }
                catch (Exception e)
                {
                    Database.RBTransErr(MessageTranslator.TransMsg(14767), e);
                }
            }
        }

        /// <summary>
        /// Sets TEIKATANK only where the same From and Cond find at least one price row. Without
        /// the exists clause every other row would be set to null.
        /// </summary>
        static string BuildTankUpdateSql(string TableName, string Aggregate, string From, string Cond)
        {
            // The caller appends AndPlus(Where) to the returned text, so the month filter follows
            // the exists clause as an extra condition on the outer update.
            return "update " + TableName + " set TEIKATANK=(select " + Aggregate + "(PRICE2) from " + From
                 + "\r\n where " + Cond + ")\r\n where exists(select t.CODE from " + From
                 + "\r\n where " + Cond + ")";
        }
    }
}

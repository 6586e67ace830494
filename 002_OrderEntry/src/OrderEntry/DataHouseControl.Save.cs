/*
 * Saves the row being edited in a grid-backed data control, and handles adding new rows and moving
 * between rows. Row validation, the DataKoushin entry points and the add button all lead into
 * SaveRow. SaveRow either drops an untouched row or writes an insert or update inside a named
 * transaction, calling the owner's update-check, after-update, before-commit and after-commit
 * hooks in that order. The isChecking and lastKeyWhere fields guard SaveRow against re-entry for
 * the same row. SkipValidateFlg and From_nvBtnClick mark row changes made in code, so
 * RowValidating and RowEnter leave those changes alone. Most success paths end by clearing the
 * owner form's master checker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        /*------------------------------*/
        /* 処理本体のメソッド           */
        /*------------------------------*/
        #region 処理本体のメソッド

        /*****************************/
        /*   データ更新確認          */
        /*   SaveRow(row)            */
        /*   DataKoushin()           */
        /*   DataKoushin(int idx)    */
        /*****************************/
        #region データ更新確認

        private AppGlobals.KoushinResult SaveRow(DataRow row)
        {
            // ss2 is true when there is no table name or when the table definition says the source
            // is a view. The flag both short-circuits re-entrant calls and stops lastKeyWhere from
            // being recorded for such sources.
            bool ss2 = TextExtensions.isNull(Database.tName) || AppStartup.Teigi.GetTable(Database.tName).TableType == TTableType.View;

            // While an outer SaveRow is still running, a nested call returns Succeed at once if
            // nothing would be saved or if it targets the same row, which is identified by its
            // primary-key where clause. A nested call for a different row falls through and runs.
            // This early return leaves isChecking set because the outer call's finally block
            // clears it.
            if (isChecking)
            {
                if (ss2 || this.SkipDataKoushinFlg || lastKeyWhere == Database.MakeWhereByPrimaryKey(false, row, ""))
                {
                    return AppGlobals.KoushinResult.Succeed;
                }
            }
            // From here on, every exit must reset isChecking and lastKeyWhere. The two early
            // returns below do it by hand, and the try block's finally does it for the rest.
            isChecking = true;
            if (ss2 == false && this.SkipDataKoushinFlg == false)
            {
                // Records which row this call is saving, so a nested call for the same row is
                // treated as already handled. Such a call can come from row validation fired
                // during the Delete or MeisaiHyouji below.
                lastKeyWhere = Database.MakeWhereByPrimaryKey(false, row, "");
            }
            bool FormatFldClr = false;
            // A pending database error blocks the save. The two messages and the stored error text
            // are shown, and if the user answers yes, the edits are cancelled through the
            // navigator's cancel handler. The result is Failed either way.
            if (Database.Err_Have)
            {
                if (Messenger.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + Database.Err_Naiyou) == true)
                {
                    On_nvCancel_Click(null, null);
                }
                isChecking = false;
                lastKeyWhere = "";
                return AppGlobals.KoushinResult.Failed;
            }
            // Because && binds tighter than ||, this reads as: no table name, or a view that is
            // neither MituTbl nor DictTbl. Those two tables go on to the save path even when they
            // are defined as views. Any other case here counts as saved without writing anything.
            if (TextExtensions.isNull(Database.tName) || AppStartup.Teigi.GetTable(Database.tName).TableType == TTableType.View && TextExtensions.NotIn(Database.tName, new string[] { AppStartup.MituTbl, AppStartup.DictTbl }))
            {
                ClearMasterCheck();
                isChecking = false;
                lastKeyWhere = "";
                return AppGlobals.KoushinResult.Succeed;
            }
            try
            {
                // SkipDataKoushinFlg makes the call report success without touching the database
                // or the row state. FormatFldClr is still false here, so the finally block only
                // resets the guard fields.
                if (this.SkipDataKoushinFlg)
                {
                    result = AppGlobals.KoushinResult.Succeed;
                    ClearMasterCheck();
                    return AppGlobals.KoushinResult.Succeed;
                }

                // Pending cell edits are committed into the DataRow first, so RowState and the
                // change checks below see the latest values.
                EndEditAll();

                // Unchanged, Deleted and Detached rows leave here; only Added and Modified rows go
                // on to be written.
                if (TextExtensions.In(row.RowState, DataRowState.Added, DataRowState.Modified) == false)
                {
                    /* 更新の必要が無いので終了 */
                    result = AppGlobals.KoushinResult.Succeed;
                    ClearMasterCheck();
                    return AppGlobals.KoushinResult.Succeed;
                }

                // For tables other than MituTbl and DictTbl, a row that ChkChanged reports as
                // unchanged is not written. A new row is removed unless it is the only row in the
                // table. For example, with three rows the blank added row is deleted; with one row
                // it stays.
                if (TextExtensions.NotIn(Database.tName, new string[] { AppStartup.MituTbl, AppStartup.DictTbl }) && ChkChanged(row, true) == false)
                {
                    /* 項目が変更されていない場合、追加行であれば行データ削除 */

                    if (Database.DbState == DataRowState.Added
                      && Database.Table.Rows.Count != 1  //2008/06/05 追加
                       )
                    {
                        // SkipValidateFlg stops On_g_RowValidating from trying to save again while
                        // the row is deleted. MeisaiHyouji then redraws the details for whichever
                        // row is now current.
                        this.SkipValidateFlg = true;
                        row.Delete();
                        this.SkipValidateFlg = false;
                        MeisaiHyouji(Database.CurrentIndex);
                    }
                    result = AppGlobals.KoushinResult.Succeed;
                    ClearMasterCheck();
                    return AppGlobals.KoushinResult.Succeed;
                }

                // When the form requires the register button and this save did not come from it
                // (FromBtn false), edits are discarded instead of written. A new row is removed
                // under the same only-row rule as above. The result is still Succeed, so
                // navigation carries on.
                if (NeedTourokuBtn && (FromBtn == false))
                {
                    /* 登録ボタンを押下しないと */
                    /* データ更新しない、とするための流れ                       */
                    CancelEdit();
                    if (Database.DbState == DataRowState.Added
                      && Database.Table.Rows.Count != 1  //2008/06/05 追加
                       )
                    {
                        this.SkipValidateFlg = true;
                        row.Delete();
                        this.SkipValidateFlg = false;
                        MeisaiHyouji(Database.CurrentIndex);
                    }
                    ClearMasterCheck();
                    return AppGlobals.KoushinResult.Succeed;
                }
                // Past this point a real write is attempted, so the finally block restores the
                // required-field colouring.
                FormatFldClr = true;


                // FlgA is set by the after-update and before-commit hooks to ask for a rollback.
                // mode is set by the update-check hook and selects Skip, Cancel, ByPrimaryKey or
                // the normal where clause.
                bool FlgA = false;
                AppGlobals.TKoushinMode mode = AppGlobals.TKoushinMode.Normal;
                if (TextExtensions.In(row.RowState, DataRowState.Added, DataRowState.Modified))
                {
                    string key = "";
                    // Insert path: everything up to EndTrans runs inside the transaction named
                    // cDhAddTransName, and any exception rolls it back in the catch below.
                    if (row.RowState == DataRowState.Added)
                    {
                        /* 追加行の場合 */
                        try
                        {
                            /* 処理をTransactionで包み込む */
                            Sql.BeginTrans(AppGlobals.cDhAddTransName, true);
                            // The hook's mode decides what happens next. Skip commits the empty
                            // transaction and accepts the row as if it had been written. Cancel
                            // rolls back and returns Warn. Any other mode goes on to the insert.
                            CallUpdateCheck(this, true, ref mode);

                            if (mode == AppGlobals.TKoushinMode.Skip)
                            {
                                Sql.EndTrans(AppGlobals.cDhAddTransName);
                                this.Modified = false;
                                row.AcceptChanges();
                                CallAfterCommit(this, true);
                                ClearMasterCheck();
                                return AppGlobals.KoushinResult.Succeed;
                            }
                            else if (mode == AppGlobals.TKoushinMode.Cancel)
                            {
                                if (!AppGlobals.TextReadWrite && TextExtensions.isNull(Sql.UnderLockWith))
                                {
                                    Sql.UnderLockWith = "NoCheck";
                                }
                                // After the rollback, the stored error is cleared only when
                                // Sql._ActTransName equals the add transaction's name. The call
                                // reports Warn rather than Failed.
                                Sql.RBTrans(AppGlobals.cDhAddTransName, ErrorHandler.CancelException);
                                if (Sql._ActTransName == AppGlobals.cDhAddTransName)
                                {
                                    AppStartup.Err.Clear();
                                }
                                result = AppGlobals.KoushinResult.Warn;
                                return AppGlobals.KoushinResult.Warn;
                            }
                            // Outside text read/write mode, a lock is taken before writing if none
                            // is held yet. Tables whose main field list contains CODE are locked
                            // by the current code value; others are only marked "NoCheck".
                            if (!AppGlobals.TextReadWrite && TextExtensions.isNull(Sql.UnderLockWith))
                            {
                                if (this.LstMainTblField.Contains("CODE"))
                                {
                                    Sql.LockWithCode(Database.Code);
                                }
                                else
                                {
                                    Sql.UnderLockWith = "NoCheck";
                                }
                            }

                            // The input date is stamped into the row before its values are copied
                            // into AddDb, so the insert carries it.
                            Sql.SetTodayInputDate(row, isLocal);
                            // The where 1=2 query returns no rows, so it only reloads AddDb's
                            // column layout from SelectStrMain as an empty table to insert into.
                            if (TextExtensions.isNotNull(AddDb.tName))
                                AddDb.GetSQL("select " + SelectStrMain + " from " + AddDb.tName + " where 1=2");

                            // Each AddDb column that also exists in the edited table is copied
                            // from the row at Database.CurrentIndex. On PostgreSQL the name is
                            // upper-cased first so that it matches. Columns missing from the
                            // edited table stay unset.
                            AddDb.AddMode = true;
                            for (int i = 0; i < AddDb.Table.Columns.Count; i++)
                            {
                                key = AddDb.Table.Columns[i].ColumnName;
                                if (Sql.DBType == TDBType.PostgreSQLType)
                                {
                                    key = key.ToUpper();
                                }
                                // 編集しているテーブルの値を
                                // 入力処理テーブルの同名フィールドへ設定する。
                                if (Database.Table.Columns.Contains(key) == true)
                                {
                                    AddDb.SetVal(key, Database.Table.Rows[Database.CurrentIndex][key]);
                                }
                            }

                            // InputUserSetFlg is cleared only for the HActTbl and PActTbl forms
                            // whose titles match the given messages. It is passed as both
                            // user-field switches of Post.
                            bool InputUserSetFlg = true;
                            if (Database.tName == AppStartup.HActTbl && FrmTitleStr == MessageTranslator.TransMsg(29129))   /* 支払い先担当者マスター登録 */
                            {
                                InputUserSetFlg = false;
                            }
                            if (Database.tName == AppStartup.PActTbl && FrmTitleStr == MessageTranslator.TransMsg(30201))   /* 得意先担当者マスター更新 */
                            {
                                InputUserSetFlg = false;
                            }
                            // AddDb's user-field list is built before Post writes the prepared
                            // row. AddMode stays on only while the row is copied and posted.
                            AddDb.MakeUserFldList(AddDb);
                            AddDb.Post(true, InputUserSetFlg, InputUserSetFlg);
                            AddDb.AddMode = false;
                            // After-update runs first, then before-commit. Either hook setting
                            // FlgA leads to a rollback with Warn instead of a commit.
                            CallAfterUpdate(this, true, ref FlgA);
                            CallBeforeCommit(this, true, ref FlgA);
                            if (FlgA == true)
                            {
                                if (!AppGlobals.TextReadWrite && TextExtensions.isNull(Sql.UnderLockWith))
                                {
                                    Sql.UnderLockWith = "NoCheck";
                                }
                                Sql.RBTrans(AppGlobals.cDhAddTransName, ErrorHandler.CancelException);
                                if (Sql._ActTransName == AppGlobals.cDhAddTransName)
                                {
                                    AppStartup.Err.Clear();
                                }
                                result = AppGlobals.KoushinResult.Warn;
                                return AppGlobals.KoushinResult.Warn;
                            }

                            // A final registration check runs only outside text mode, and only
                            // when a user where clause and an owner form exist. If it clears
                            // SaisyuuGaitouFlg, the row's changes are rejected, the details are
                            // cleared and the transaction is rolled back without an exception,
                            // giving Failed.
                            if (!AppGlobals.TextReadWrite &&
                                TextExtensions.isNotNull(UserWhereStr) &&
                                TextExtensions.isNotNull(OwnerFrm))
                            {
                                bool SaisyuuGaitouFlg = true;
                                ColumnHelper.Tourokucheck(this, TDMode.New, Database, ref SaisyuuGaitouFlg, false, false);
                                if (SaisyuuGaitouFlg == false)
                                {
                                    row.RejectChanges();
                                    MeisaiClear();
                                    Sql.RBTrans(AppGlobals.cDhAddTransName, (Exception)null);
                                    return AppGlobals.KoushinResult.Failed;
                                }
                            }

                            // AcceptChanges before EndTrans turns the Added row into Unchanged, so
                            // a later save of the same row finds nothing to write. AddDb is
                            // emptied and IsAfterCopy is reset only after the commit.
                            row.AcceptChanges();
                            Sql.EndTrans(AppGlobals.cDhAddTransName);
                            this.IsAfterCopy = false;
                            this.AddDb.Table.Clear();
                            CallAfterCommit(this, true);
                            result = AppGlobals.KoushinResult.Succeed;
                            ClearMasterCheck();
                            return AppGlobals.KoushinResult.Succeed;
                        }
                        catch (Exception ex)
                        {
                            // Any exception on the insert path rolls back the add transaction,
                            // shows the error and returns Failed.
                            Sql.RBTrans(AppGlobals.cDhAddTransName, ex);
                            AppStartup.Err.Show(MessageTranslator.TransMsg(30019), ex);
                            result = AppGlobals.KoushinResult.Failed;
                            return AppGlobals.KoushinResult.Failed;
                        }
                    }
                    // Update path: only changed main-table fields are written, inside the
                    // transaction named cDhUpdateTransName.
                    if (row.RowState == DataRowState.Modified)
                    {
                        // 更新データの場合
                        try
                        {
                            // CballUpdate records whether Database itself reports changed data.
                            // When it is false, the update-check hook is never called, mode stays
                            // Normal, and the final update is keyed by the primary key.
                            bool CballUpdate = Database.ChkChangedData(false);
                            List<string> hensyuField = new List<string>();
                            string TmpSql = "";
                            string Wstr = "";
                            string WstrOther = "";
                            List<string> MojiFldList = new List<string>();

                            // MojiFldList starts as the primary key fields (left empty for MituTbl
                            // and DictTbl), and the changed field names are appended to it later.
                            if (TextExtensions.NotIn(Database.tName, AppStartup.MituTbl, AppStartup.DictTbl))
                            {
                                MojiFldList = AppStartup.Teigi.GetTable(Database.tName).PrimaryIndex.FieldStrs;
                            }

                            /* 処理をTransactionで包み込む */
                            Sql.BeginTrans(AppGlobals.cDhUpdateTransName, true);

                            if (CballUpdate)
                            {
                                CallUpdateCheck(this, false, ref mode);
                            }

                            // Skip accepts the row and commits without writing. After-commit runs
                            // only if the hook was actually consulted.
                            if (mode == AppGlobals.TKoushinMode.Skip)
                            {
                                row.AcceptChanges();
                                Sql.EndTrans(AppGlobals.cDhUpdateTransName);
                                this.Modified = false;
                                if (CballUpdate)
                                {
                                    CallAfterCommit(this, true);
                                }
                                ClearMasterCheck();
                                return AppGlobals.KoushinResult.Succeed;
                            }
                            else if (TextExtensions.In(mode, AppGlobals.TKoushinMode.Cancel))
                            {
                                if (!AppGlobals.TextReadWrite && TextExtensions.isNull(Sql.UnderLockWith))
                                {
                                    Sql.UnderLockWith = "NoCheck";
                                }
                                ErrorHandler.CancelException.TMessage = AppGlobals.cCancelMsg;
                                Sql.RBTrans(AppGlobals.cDhUpdateTransName, ErrorHandler.CancelException);
                                AppStartup.Err.Clear();
                                result = AppGlobals.KoushinResult.Warn;
                                return AppGlobals.KoushinResult.Warn;
                            }
                            // A lock is taken the same way as on insert. It is also taken for
                            // ProjTbl in text read/write mode, unless IsLogicNasiTextRead is set.
                            if ((!AppGlobals.TextReadWrite && TextExtensions.isNull(Sql.UnderLockWith))
                                || (Database.tName == AppStartup.ProjTbl && AppGlobals.TextReadWrite && AppGlobals.IsLogicNasiTextRead == false))
                                /* #283 テキスト保存する前にロックされてない場合の処理を追加 */
                            {
                                if (this.LstMainTblField.Contains("CODE"))
                                {
                                    Sql.LockWithCode(Database.Code);
                                }
                                else
                                {
                                    Sql.UnderLockWith = "NoCheck";
                                }
                            }
                            // Tables with an INPUTUSER column get a two-step update. First
                            // INPUTUSER is set to 'UPDATING' on the rows matched by MakeWhereStr,
                            // or by the primary key in ByPrimaryKey mode. WstrOther then limits
                            // the real update to rows carrying that marker. The field loop always
                            // includes INPUTUSER, so the real update overwrites the marker with
                            // the row's value.
                            if (row.Table.Columns.Contains("INPUTUSER"))
                            {
                                if (mode == AppGlobals.TKoushinMode.ByPrimaryKey)
                                {
                                    Wstr = Database.MakeWhereByPrimaryKey(false, row, "");
                                }
                                else
                                {
                                    Wstr = MakeWhereStr(row, false);
                                }
                                TmpSql = "update " + Sql.X_TblHenkan(Database.tName, true, true) + " set INPUTUSER=" + Sql.QuoteValue("UPDATING") + Wstr;
                                // MngeTbl is written through ReportDb, for both the marker update
                                // and the real update; every other table goes through Sql.
                                if (TextExtensions.isNotNull(Database.tName)
                                    && Database.tName == AppStartup.MngeTbl)
                                {
                                    AppStartup.ReportDb.ExeSQLNoInputDate(TmpSql);
                                }
                                else
                                {
                                    Sql.ExeSQLNoInputDate(TmpSql);
                                }
                                WstrOther = " and INPUTUSER=" + Sql.QuoteValue("UPDATING");
                                TmpSql = ""; // the marker's statement ran; the SET terms below start the update anew
                            }
                            // The input date is stamped before the SET list is built, so the loop
                            // compares the stamped value against the original.
                            Sql.SetTodayInputDate(row, isLocal);
                            try
                            {
                                // For each column that is in the main table's field list and
                                // differs from its original value, a ",col=literal" term is added;
                                // INPUTUSER is added even when unchanged. hensyuField collects the
                                // edited names but leaves out INPUTDATE and INPUTUSER.
                                for (int i = 0; i < row.ItemArray.Length; i++)
                                {
                                    if (Sql.DBType == TDBType.PostgreSQLType)
                                    {
                                        key = row.Table.Columns[i].ColumnName.ToUpper();
                                    }
                                    else
                                    {
                                        key = row.Table.Columns[i].ColumnName;
                                    }
                                    if (this.LstMainTblField.Contains(key.ToUpper()))
                                    {
                                        // The field type tells Sql.SQL.Literal how to render the
                                        // row's value as an SQL literal of that type.
                                        AppGlobals.TFieldType fType = Sql.GetFieldType(Database.Table.Columns[key], Database);

                                        if (ChkChangedField(Database.Table, key, row[key], row[key, DataRowVersion.Original])
                                         || key == "INPUTUSER")       //#4200 ユーザレベル限定設定を調整
                                        {
                                            if (key != "INPUTDATE" && key != "INPUTUSER")
                                            {
                                                hensyuField.Add(key);
                                            }
                                            TmpSql = TmpSql + "," + key + "=" + Sql.SQL.Literal(fType, row[key]);
                                        }
                                    }
                                }
                            }
                            catch (Exception exsn)
                            {
                                // A failure while building the SET list reports the column reached
                                // so far (key) and returns Warn.
                                AppStartup.Err.Show(MessageTranslator.TransMsg(30020) + key, exsn);
                                result = AppGlobals.KoushinResult.Warn;
                                return AppGlobals.KoushinResult.Warn;
                            }
                            // If TmpSql is still empty, no main-table field changed and there is
                            // no INPUTUSER column. The transaction is then ended without an
                            // update.
                            if (TmpSql != "")
                            {
                                // The leading comma is dropped. For example,
                                // ",NAME='A',INPUTUSER='u1'" becomes "NAME='A',INPUTUSER='u1'".
                                TmpSql = TmpSql.Remove(0, 1);
                                MojiFldList.AddRange(hensyuField);
                                // In ByPrimaryKey mode, or when Database reported no changed data,
                                // the row is matched by primary key alone. Otherwise
                                // MakeWhereStr's clause plus the UPDATING marker condition is
                                // used.
                                if (mode == AppGlobals.TKoushinMode.ByPrimaryKey || !CballUpdate)
                                {
                                    Wstr = Database.MakeWhereByPrimaryKey(false, row, "");
                                }
                                else
                                {
                                    Wstr = MakeWhereStr(row, false) + WstrOther;
                                }
                                TmpSql = "update " + Sql.X_TblHenkan(Database.tName, true, true) + " set " + TmpSql + Wstr;
                                // RecNum is the affected row count, and it decides the outcome.
                                // Above zero goes on to commit, zero means no row matched, and
                                // below zero is treated as an irregular failure.
                                int RecNum = 0;
                                if (TextExtensions.isNotNull(Database.tName)
                                    && Database.tName == AppStartup.MngeTbl)
                                {
                                    RecNum = AppStartup.ReportDb.ExeSQL(TmpSql);
                                }
                                else
                                {
                                    RecNum = Sql.ExeSQL(TmpSql);
                                }
                                // History and the SeibTbl transaction record are written before
                                // RecNum is checked, while the update transaction is still open.
                                if (Sql.HoldLogTbl(Database.tName))
                                {
                                    if ( //#5396 支払い先担当者マスター登録で履歴テーブルに書き込まないように修正
                                        Database.tName == AppStartup.HActTbl && FrmTitleStr == MessageTranslator.TransMsg(29129)
                                     )
                                    {
                                    }
                                    else
                                    {
                                        Database.MakeUserFldList(Database); //#5135 履歴テーブルにユーザフラグを追加 Append user fields to history table
                                        Sql.WriteRirekiTbl(Database, Database.tName, TDMode.Modi);
                                    }
                                }
                                if (Database.tName == AppStartup.SeibTbl)
                                {
                                    Database.WriteATrn(Database.tName, TDMode.Modi, null, false, null);
                                }

                                // With at least one row updated, the after-update and
                                // before-commit hooks can still veto through FlgA, which rolls
                                // back with Warn. The registration check can then reject the row
                                // and fail. Otherwise the row is accepted and the transaction
                                // committed.
                                if (RecNum > 0)
                                {
                                    CallAfterUpdate(this, false, ref FlgA);
                                    if (FlgA == true)
                                    {
                                        Sql.RBTrans(AppGlobals.cDhUpdateTransName, ErrorHandler.CancelException);
                                        // 正常にTransactionをロールバックしたので、例外情報をクリアする
                                        AppStartup.Err.Clear();
                                        result = AppGlobals.KoushinResult.Warn;
                                        return AppGlobals.KoushinResult.Warn;
                                    }
                                    CallBeforeCommit(this, false, ref FlgA);
                                    if (FlgA == true)
                                    {
                                        Sql.RBTrans(AppGlobals.cDhUpdateTransName, ErrorHandler.CancelException);
                                        // 正常にTransactionをロールバックしたので、例外情報をクリアする
                                        AppStartup.Err.Clear();
                                        result = AppGlobals.KoushinResult.Warn;
                                        return AppGlobals.KoushinResult.Warn;
                                    }

                                    if (!AppGlobals.TextReadWrite &&
                                        TextExtensions.isNotNull(UserWhereStr) &&
                                        TextExtensions.isNotNull(OwnerFrm))
                                    {
                                        bool SaisyuuGaitouFlg = true;
                                        ColumnHelper.Tourokucheck(this, TDMode.Modi, Database, ref SaisyuuGaitouFlg, false, true);
                                        if (SaisyuuGaitouFlg == false)
                                        {
                                            row.RejectChanges();
                                            Sql.RBTrans(AppGlobals.cDhUpdateTransName, (Exception)null);
                                            return AppGlobals.KoushinResult.Failed;
                                        }
                                    }

                                    row.AcceptChanges();
                                    Sql.EndTrans(AppGlobals.cDhUpdateTransName);
                                }
                                else if (RecNum == 0)
                                {
                                    // No row matched the where clause, so the stored row no longer
                                    // has the values this row was read with. The stored row is
                                    // looked up again by its original primary key values so the
                                    // differences can be logged.
                                    List<string> Pkeys = AppStartup.Teigi.GetTable(Database.tName).PrimaryIndex.FieldStrs;

                                    string wStr = "";
                                    string keyval = "";
                                    // For each key, a term built from its original value is added
                                    // to the where clause through PlusAnd, and a "name=value  "
                                    // pair is added to keyval for the log text.
                                    foreach (string s in Pkeys)
                                    {
                                        wStr = Sql.PlusAnd(wStr) + s + "=" + Sql.QuoteValue(row[s, DataRowVersion.Original].ToString());
                                        keyval += s + "=" + row[s, DataRowVersion.Original].ToString() + "  ";
                                    }
                                    DataRowEditor cchgDb = new DataRowEditor();
                                    if (cchgDb.GetSQL("select * from " + Database.tName + " where " + wStr))
                                    {
                                        string cchgDtl = "";
                                        string cchgDtl2 = "";
                                        string rowName = "";

                                        // For every column of the re-read row, cchgDtl lists local
                                        // edits (original against current in this row). cchgDtl2
                                        // lists what changed in the database since reading
                                        // (original against the stored value). Both go into one
                                        // log entry.
                                        for (int i = 0; i < cchgDb.Table.Columns.Count; i++)
                                        {
                                            rowName = cchgDb.GetFieldName(i);

                                            if (row[rowName].ToString() != row[rowName, DataRowVersion.Original].ToString())
                                            {
                                                cchgDtl += "\r\n   " + rowName + "  " + MessageTranslator.TransMsg(39905) + row[rowName, DataRowVersion.Original].ToString() + "  " + MessageTranslator.TransMsg(39906) + row[rowName].ToString();
                                            }
                                            if (cchgDb.Table.Rows[0][rowName].ToString() != row[rowName, DataRowVersion.Original].ToString())
                                            {
                                                cchgDtl2 += "\r\n   " + rowName + "  " + MessageTranslator.TransMsg(39905) + row[rowName, DataRowVersion.Original].ToString() + "  " + MessageTranslator.TransMsg(39906) + cchgDb.Table.Rows[0][rowName].ToString();
                                            }
                                        }
                                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(30021) + "\r\n" + MessageTranslator.TransMsg(36356) + "  " + Database.tName + "\r\n" + MessageTranslator.TransMsg(32417) + "  " + keyval + "\r\n" + MessageTranslator.TransMsg(39907) + cchgDtl + "\r\n" + MessageTranslator.TransMsg(39908) + cchgDtl2, true);
                                    }
                                    else
                                    {
                                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(30021) + "\r\n" + MessageTranslator.TransMsg(36356) + "  " + Database.tName + "\r\n" + MessageTranslator.TransMsg(32417) + "  " + keyval, true);

                                    }
                                    /* save current position */
                                    int recPosition = bSrc.Position;

                                    /* irregular case */
                                    Sql.RBTrans(AppGlobals.cDhUpdateTransName, MessageTranslator.TransMsg(33999));
                                    // Reloading replaces the table's rows, so the binding position
                                    // taken before the reload is put back afterwards to keep the
                                    // same grid position selected.
                                    GetData();
                                    // restore position after reload
                                    bSrc.Position = recPosition;

                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(30021) + "\r\n" + MessageTranslator.TransMsg(30022) + "\r\n" + MessageTranslator.TransMsg(38203));
                                }
                                else
                                {
                                    /* irregular case */
                                    Sql.RBTrans(AppGlobals.cDhUpdateTransName, MessageTranslator.TransMsg(34000));
                                    // A negative count is reported together with the failing
                                    // statement text and returns Failed.
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(30021) + "\r\n" + TmpSql);
                                    result = AppGlobals.KoushinResult.Failed;
                                    return AppGlobals.KoushinResult.Failed;
                                }
                            }
                            else
                            {
                                // Nothing needed writing, so the transaction is simply ended and
                                // after-commit still runs below.
                                Sql.EndTrans(AppGlobals.cDhUpdateTransName);
                            }
                            CallAfterCommit(this, false);
                            result = AppGlobals.KoushinResult.Succeed;
                            ClearMasterCheck();
                            return AppGlobals.KoushinResult.Succeed;
                        }
                        catch (Exception exsn)
                        {
                            // Any exception on the update path, including ones thrown by the
                            // hooks, rolls back the update transaction and returns Failed.
                            Sql.RBTrans(AppGlobals.cDhUpdateTransName, exsn);
                            AppStartup.Err.Show(MessageTranslator.TransMsg(30024), exsn);
                            result = AppGlobals.KoushinResult.Failed;
                            return AppGlobals.KoushinResult.Failed;
                        }
                    }
                }
                Modified = false;
                Database.AcceptChanges();
                result = AppGlobals.KoushinResult.Succeed;
                ClearMasterCheck();
                return AppGlobals.KoushinResult.Succeed;
            }
            finally
            {
                // The finally block runs for every exit inside the try, including the early
                // success returns before FormatFldClr is set.
                if (FormatFldClr)
                {
                    SetRequiredColor(true);
                }
                // If the row is still Modified after a Warn or Failed outcome that was not a user
                // cancel, the user is asked whether to discard the edits through the cancel
                // handler.
                if (row.RowState == DataRowState.Modified
                    && TextExtensions.In(result, AppGlobals.KoushinResult.Warn, AppGlobals.KoushinResult.Failed)
                    && !AppStartup.Err.isCancel)
                {
                    if (Messenger.MsgDlg(MessageTranslator.TransMsg(36695)))
                    {
                        On_nvCancel_Click(null, null);
                    }
                }
                // Clearing the guard here lets the next SaveRow, for this row or another, run in
                // full.
                isChecking = false;
                lastKeyWhere = "";
            }
        }

        /// <summary>
        /// Saves the current row. An out-of-range CurrentIndex, such as -1 with no rows, leaves the
        /// result as Succeed. result is the shared field that SaveRow also sets and that its
        /// finally block checks.
        /// </summary>
        public AppGlobals.KoushinResult DataKoushin()
        {
            result = AppGlobals.KoushinResult.Succeed;
            if (Database.CurrentIndex >= 0 && Database.CurrentIndex < Database.Table.Rows.Count)
            {
                result = SaveRow(Database.Table.Rows[Database.CurrentIndex]);
            }
            return result;
        }

        /// <summary>
        /// Saves the row at idx rather than the current one, committing grid edits first. An idx
        /// outside 0 to Rows.Count-1 returns Succeed without saving.
        /// </summary>
        public AppGlobals.KoushinResult DataKoushin(int idx)
        {
            result = AppGlobals.KoushinResult.Succeed;
            if (idx >= 0 && idx < Database.Table.Rows.Count)
            {
                EndEditAll();
                result = SaveRow(Database.Table.Rows[idx]);
            }
            return result;
        }

        /// <summary>
        /// Empties the owner form's MasterChecker when it has one. OwnerFrm itself is dereferenced,
        /// so it must be set.
        /// </summary>
        public void ClearMasterCheck()
        {
            if (this.OwnerFrm.MasterChecker != null)
            {
                OwnerFrm.MasterChecker.Clear();
            }
        }

        /// <summary>
        /// Grid row-leave handler. It saves the current row before the grid moves, and cancels the
        /// move through e.Cancel when the save does not succeed, so the user stays on the row.
        /// FrmClosingNGFlg is cleared at the start and set whenever the move is blocked.
        /// </summary>
        public void On_g_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // When another data control is active and either that control or this one has an
            // AlterDh, validation is skipped entirely, without clearing the master check.
            if (OwnerFrm.ActiveDh != null && OwnerFrm.ActiveDh != this)
            {
                if (OwnerFrm.ActiveDh.AlterDh != null || AlterDh != null)
                {
                    return;
                }
            }

            this.FrmClosingNGFlg = false;

            // Read-only grids, and moves made while SkipValidateFlg is set (row deletes and adds
            // done in code), are never saved here.
            if (ReadOnly == true)
            {
                ClearMasterCheck();
                return;
            }
            if (SkipValidateFlg)
            {
                ClearMasterCheck();
                return;
            }
            // With SkipDataKoushinFlg the master check is kept, unlike in the two cases above.
            if (this.SkipDataKoushinFlg)
            {
                return;
            }

            EndEditAll();

            if (OwnerFrm.ActiveControlIsTEditDB())
                return;

            if (Database.DbState == DataRowState.Unchanged)
            {
                ClearMasterCheck();
                return;
            }

            // Added, Modified or Deleted rows are saved unless the form sets
            // NotCommitOnGridRowChng00. With that flag set, On_g_RowEnter rejects the changes
            // instead.
            if (TextExtensions.In(Database.DbState, DataRowState.Added, DataRowState.Modified, DataRowState.Deleted)
                && !OwnerFrm.NotCommitOnGridRowChng00)
            {
                /* 他の行に移る時に更新の必要が有るか確認 */
                try
                {
                    if (SaveRow(Database.Table.Rows[Database.CurrentIndex]) != AppGlobals.KoushinResult.Succeed)
                    {
                        this.FrmClosingNGFlg = true;
                        e.Cancel = true;   // NG 他の行へ移動できない
                    }
                }
                catch (Exception)
                {
                    // Only two setups absorb an exception from SaveRow: the current InputForm's
                    // HActDh in Modi mode, and the ReceiptEntryForm instance's LinkAHandle. Every
                    // other exception is rethrown with the move allowed and FrmClosingNGFlg
                    // cleared.
                    bool handled = false;
                    if (TextExtensions.isNotNull(OwnerFrm))
                    {
                        //#3889 例外をCatchした場合、内容を上書きしないようにRejectChangesを行い
                        //#3889 セルから移動しないようにした
                        if (OwnerFrm == InputForm.Current
                            && this == InputForm.Current.HActDh
                            && OwnerFrm.SelectedDMode == TDMode.Modi
                           )
                        {/* 入力 -> 支払い先 */
                            Database.Table.Rows[Database.CurrentIndex].RejectChanges();
                            this.FrmClosingNGFlg = true;
                            e.Cancel = true;   // NG 他の行へ移動できない
                            handled = true;
                        }
                        else if (OwnerFrm == ReceiptEntryForm.Instance
                            && this == ReceiptEntryForm.Instance.LinkAHandle
                        )
                        {/* 複写機器→紐付用機器 */
                            Database.Table.Rows[Database.CurrentIndex].RejectChanges();
                            this.FrmClosingNGFlg = true;
                            e.Cancel = true;   // NG 他の行へ移動できない
                            handled = true;
                        }
                    }
                    if (!handled)
                    {
                        this.FrmClosingNGFlg = false;
                        e.Cancel = false;
                        throw;
                    }
                }
            }
            ClearMasterCheck();
        }

        #endregion

        /*****************************/
        /* ローカル処理のメソッド    */
        /*****************************/
        #region ローカル処理のメソッド

        public event GridRowEnterEvent On_GridRowEnter
        {
            // Forwards subscriptions to the gridRowEnterEvent delegate that On_g_RowEnter invokes.
            add { gridRowEnterEvent += value; }
            remove { gridRowEnterEvent -= value; }
        }

        /// <summary>
        /// Grid row-enter handler. It maps the grid row to its table row, sets
        /// Database.CurrentIndex, and announces the scroll only when the newly current row has no
        /// pending changes.
        /// </summary>
        public void On_g_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Guards against indexes from an empty grid, or one whose binding list or columns are
            // not populated yet.
            if (e.RowIndex < Database.Table.Rows.Count
             && e.RowIndex >= 0
             && bSrc.List.Count > 0
             && Database.Table.Columns.Count > 0)
            {
                Grid.CurrentRowIndex = e.RowIndex;

                /* 2008/06/27 新規データで行を削除するとExceptionが発生するので処理を追加 */
                DataRow tmpRow = ((DataRowView)bSrc.List[Grid.CurrentRowIndex]).Row;
                // The grid row index is a position in the binding list, which may be sorted, so
                // the DataRow is looked up in the table to get its real index. A row no longer in
                // the table gives -1, and nothing changes.
                int TmpCrnt = Database.Table.Rows.IndexOf(tmpRow);
                if (TmpCrnt < 0)
                {
                    return;
                }
                // If the row being left is Deleted or Detached and sits before the entered row,
                // the entered index drops by one. For example, with current row 2 deleted,
                // entering table row 5 yields 4.
                if (TextExtensions.In(Database.DbState, DataRowState.Deleted, DataRowState.Detached) && Database.CurrentIndex < TmpCrnt)
                {
                    TmpCrnt -= 1;
                }

                // Leaving a row with unsaved edits by moving in the grid discards those edits when
                // the form is set not to commit on a grid row change. Moves started by a navigator
                // button are exempt; that flag is read from AlterDh when one exists.
                if (TextExtensions.In(Database.DbState, DataRowState.Added, DataRowState.Modified) && Database.CurrentIndex != TmpCrnt)
                {
                    if (AlterDh != null && !AlterDh.From_nvBtnClick
                     || AlterDh == null && !From_nvBtnClick)
                    {
                        if (OwnerFrm.NotCommitOnGridRowChng00)
                        {
                            this.RejectChanges();
                        }
                    }
                }
                /* 暫定 */
                Database.CurrentIndex = TmpCrnt;
                // DbState now reflects the newly current row. After-scroll and the row-enter event
                // fire only when that row is Unchanged or Deleted.
                if (TextExtensions.In(Database.DbState, DataRowState.Unchanged, DataRowState.Deleted))
                {
                    CallAfterScroll(this, e);
                    if (gridRowEnterEvent != null)
                    {
                        gridRowEnterEvent(this, e);
                    }
                }
            }
        }

        #endregion

        /*****************************/
        /* データ登録のイベントメソッド     */
        /*****************************/
        #region データ登録・入力用処理のメソッド



        public void On_nvAdd_Click(object sender, EventArgs e)
        {
            // The two-argument form always moves focus into the details, then clears the master
            // check.
            On_nvAdd_Click(sender, e, false);
            ClearMasterCheck();
        }

        // データグリッドのボタンクリック
        public void Set_nvBtnClick()
        {
            // From_nvBtnClick marks that a row change came from a navigator button, which
            // On_g_RowEnter checks before rejecting edits. On_nvAdd_Click sets it for its whole
            // run and resets it in finally.
            From_nvBtnClick = true;
        }
        public void Reset_nvBtnClick()
        {
            From_nvBtnClick = false;
        }

        /// <summary>
        /// Adds a new row to the table. Unless the grid is in empty-query mode (MemoSQL contains
        /// "1=2"), the form is validated and the current row saved first, and a failure stops the
        /// add. Where the row goes depends on sender and sort order. Afterwards the new row becomes
        /// current, the details are redrawn and, unless SkipMeisaiFocus is set, they get focus.
        /// </summary>
        public void On_nvAdd_Click(object sender, EventArgs e, bool SkipMeisaiFocus = false)
        {
            bool bMultiSelect = Grid.MultiSelect;
            try
            {
                Set_nvBtnClick();
                Grid.MultiSelect = false;
                if (!this.MemoSQL.Text.Contains("1=2"))
                {
                    EndEditAll();
                    /* 移動の必要があるかどうか確認 */
                    if (!((ContainerControl)OwnerFrm).Validate())
                    {
                        return;
                    }
                    if (DataKoushin(Database.CurrentIndex) != AppGlobals.KoushinResult.Succeed)
                    {
                        return;
                    }
                }
                // A read-only grid may get a row only while it has none. A grid whose only row is
                // still an unsaved new row does not get a second one.
                if (ReadOnly == true
                 && this.bSrc.Count != 0)
                {
                    return;
                }
                if (Database.Table.Rows.Count == 1
                 && this.State == DataRowState.Added)
                {
                    return;
                }
                DataRow added = Database.Table.NewRow();

                if (sender is MacroButton || sender is DataEntryForm || Grid.SortOrder != SortOrder.None)
                /* MultiSelectがtrueのときGridRowEnterが発生しない->Validatingが発生しスクロールしない */
                /* スクロールのため 一時 MultiSelect プロパティをfalse にする */
                {
                    this.SkipValidateFlg = true;

                    // For button-driven adds and sorted grids, ascending order inserts the row at
                    // the top and descending order appends it at the end.
                    if (this.Grid.SortOrder == SortOrder.Ascending)
                    {
                        FocusNewRow = true;
                        Database.Table.Rows.InsertAt(added, 0);
                        int k;
                        // k becomes the first column whose cell in row 0 is visible; if none is
                        // visible, k ends at Columns.Count.
                        for (k = 0; k < Grid.Columns.Count; k++)
                        {
                            if (Grid[k, 0].Visible) break;
                        }
                        Grid[k, this.NewRowNum].Selected = true;

                        if (!(sender is MacroButton) && !(sender is DataEntryForm))
                        { /* 2009/02/19 明細の新規ボタンを押してDetailに遷移してもそのときは最終行が表示されないので 一時的に対応*/
                            this.Grid.SkipProcessDataGridViewKeyFlg = true;
                        }
                    }
                    else if (this.Grid.SortOrder == SortOrder.Descending)
                    {
                        FocusNewRow = true;
                        Database.Table.Rows.Add(added);
                        int k;
                        for (k = 0; k < Grid.Columns.Count; k++)
                        {
                            if (Grid[k, 0].Visible) break;
                        }
                        Grid[k, this.NewRowNum].Selected = true;

                    }
                    else if (this.Grid.SortOrder == SortOrder.None)
                    {
                        // Unsorted: a TogoTable with rows inserts after the current row and
                        // advances CurrentIndex to it. Otherwise the row is inserted at the
                        // current index, pushing the current row down.
                        if (Database is TogoTable && Grid.RowCount > 0)
                        {
                            Database.Table.Rows.InsertAt(added, Database.CurrentIndex + 1);
                            Database.CurrentIndex = Database.CurrentIndex + 1;
                        }
                        else
                        {
                            Database.Table.Rows.InsertAt(added, Database.CurrentIndex);
                        }

                        /* 追加した行を選択する */
                        if (this.Grid.RowCount > 0)
                        {
                            int k;
                            for (k = 0; k < this.Grid.Columns.Count; k++)
                            {
                                if (Grid[k, 0].Visible) break;
                            }


                            // When the add happened at index 0 or at the last grid row, the cell
                            // at CurrentIndex is selected, one less for TogoTable, and a failed
                            // selection is ignored. Otherwise the neighbouring cell is selected
                            // only if it is visible.
                            if (Database.CurrentIndex == 0 || (Grid.CurrentRow.Index == Grid.RowCount - 1 && !(Database is TogoTable) || Grid.CurrentRow.Index == Grid.RowCount && Database is TogoTable))
                            {
                                try
                                {
                                    if (Database is TogoTable)
                                    {
                                        Grid[k, Database.CurrentIndex - 1].Selected = true;
                                    }
                                    else
                                    {
                                        Grid[k, Database.CurrentIndex].Selected = true;
                                    }
                                }
                                catch (Exception) { }
                            }
                            else
                            {
                                if (Database is TogoTable)
                                {
                                    if (Grid[k, Database.CurrentIndex].Visible)
                                    {
                                        Grid[k, Database.CurrentIndex].Selected = true;
                                    }
                                }
                                else
                                {
                                    if (Grid[k, Database.CurrentIndex - 1].Visible)
                                    {
                                        Grid[k, Database.CurrentIndex - 1].Selected = true;
                                    }

                                }
                            }
                        }
                    }
                    this.SkipValidateFlg = false;
                }
                else
                {
                    /* 最終行に追加行を加える */
                    Database.Table.Rows.Add(added);

                    int k;
                    for (k = 0; k < Grid.Columns.Count; k++)
                    {
                        if (Grid[k, 0].Visible) break;
                    }

                    // In empty-query mode, or when the new row is the only row, the single grid
                    // row at the binding position is selected. Otherwise the row one past the
                    // binding position is selected.
                    if (MemoSQL.Text.Contains("1=2") || Database.Table.Rows[0].RowState == DataRowState.Added && Database.Table.Rows.Count == 1)
                    {
                        if (this.Grid.Rows.Count == 1)
                        {
                            Grid[k, this.bSrc.Position].Selected = true;
                        }
                    }
                    else
                    {
                        Grid[k, this.bSrc.Position + 1].Selected = true;
                    }
                }

                // SkipValidateFlg keeps row validation from saving while the current cell moves to
                // the added row and the details are redrawn.
                this.SkipValidateFlg = true;
                // The added row becomes the current one, which the details show and take what is
                // typed into; the grid keeps the row it was on current when one is inserted above.
                for (int r = 0; r < Grid.RowCount; r++)
                {
                    // The current cell moves only when one exists, and it keeps its column.
                    if (Grid.CurrentCell != null && Grid.CurrentCell.RowIndex != r && Grid.Rows[r].DataBoundItem is DataRowView view && view.Row == added)
                        Grid.CurrentCell = Grid[Grid.CurrentCell.ColumnIndex, r];
                }
                // The owner form's per-add checks run before the details show the new row.
                OwnerFrm.EachCheckAfterAddRecord(this);

                /* 明細表示 */
                MeisaiHyouji();

                if (SkipMeisaiFocus == false)
                {
                    MeisaiFocus();
                }

                this.SkipValidateFlg = false;
            }
            finally
            {
                // MultiSelect and the button flag are restored even when validation or the save
                // stopped the add early.
                Grid.MultiSelect = bMultiSelect;
                Reset_nvBtnClick();
            }
        }

        /// <summary>
        /// Moves focus into the details panel. While StartEvent is true, a subscribed
        /// On_MeisaiFocus handler takes over. Otherwise the first visible EditDbControl with
        /// _DspOrder 0 gets focus, its caption label first and then its editor, and the search
        /// stops there. With no panel, nothing happens.
        /// </summary>
        public void MeisaiFocus()
        {
            if (this.MeisaiPanel == null)
            {
                return;
            }

            if (this.On_MeisaiFocus != null
                &&
                this.StartEvent == true)
            {
                this.On_MeisaiFocus(this);
            }
            else
            {
                foreach (Control c in MeisaiPanel.Controls)
                {
                    if (c.Visible && c is EditDbControl)
                    {
                        EditDbControl F = (EditDbControl)c;

                        if (F._DspOrder == 0)
                        {
                            F.captionLabel.Focus();
                            F.EditDbEdt0.Focus();
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}

/*
 * These SqlBuilder helpers handle four jobs: copying field values between two DataRowEditor rows,
 * stamping INPUTDATE and INPUTUSER (and USERID for local tables) on rows or in SQL text, building
 * USERID filter fragments, and rewriting table names in SQL strings between logical and physical
 * forms. TodayInputDate is the single source of the input-date number. SetTodayInputDate,
 * SetInputDate, UpdateDateUserSQL and DateUserVal all take it from there, and GetDBTimeSQL gives
 * the database-side form of it. The code depends on shared state outside these methods: DBType,
 * Name and Info on the builder, the AppGlobals settings, and the table names held by AppStartup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        //==============================================================            
        /// <summary>
        /// ソースデータをターゲットに設定
        /// </summary>
        /// <param name="MotoSakiChngDict">Moto->Sakiのフィールド名異名対象</param>
        public bool CopyDt2Dt(DataRowEditor Moto, DataRowEditor Saki, List<string> ExFldList = null, bool DoClear = false,
            Dictionary<string, string> MotoSakiChngDict = null, bool CopyKuu = true, bool CopyUserFld = true)
        {
            // The result becomes true as soon as any value is written into Saki. It stays false
            // when every field was skipped, excluded or already equal.
            bool result = false;
            string ErStr = "";
            // A target with no columns is first passed to GetNoData. Otherwise DoClear drops its
            // existing rows. In both cases a row is added below if none remains, so SetVal has a
            // row to write into.
            if (Saki.Table.Columns.Count == 0)
            {
                Saki.GetNoData();
            }
            else if (DoClear)
            {
                Saki.Table.Rows.Clear();
            }
            if (Saki.Table.Rows.Count == 0)
            {
                Saki.AddRow(true);
            }
            // A null exclusion list is replaced by an empty one. When the caller passes a list,
            // INPUTDATE is appended to that same list object, so the caller sees the change after
            // the call.
            if (ExFldList == null)
            {
                ExFldList = new List<string>();
            }
            // INPUTDATE is never copied, whatever the caller excludes, because the target row is
            // meant to keep its own input stamp.
            if (!ExFldList.Contains("INPUTDATE"))
            {
                ExFldList.Add("INPUTDATE");
            }
            // With no mapping supplied, each source field is written to the target field of the
            // same name.
            if (MotoSakiChngDict == null)
            {
                MotoSakiChngDict = new Dictionary<string, string>();
            }
            bool IsUserFld;
            // The loop walks the source columns by index. GetVal(i), GetStr(i) and GetDcm(i) all
            // read the source's current row at that column.
            for (int i = 0; i < Moto.Table.Columns.Count; i++)
            {
                string Fld = Moto.Table.Columns[i].ColumnName;
                // A field is skipped here only when CopyUserFld is false, Saki has a table name,
                // and the table definition marks the field as a user field. The lookup uses the
                // source name Fld, not the mapped target name.
                if (CopyUserFld || !Saki.tName.isNotNull()
                    || AppStartup.Teigi.GetTable(Saki.tName).GetField(Fld).isUserField == false)
                {
                    string SakiFldName = Fld;
                    if (MotoSakiChngDict.ContainsKey(Fld))
                    {
                        SakiFldName = MotoSakiChngDict[Fld];
                    }
                    // Despite its name, IsUserFld means "the source has a value". On Oracle only
                    // DBNull counts as missing. On other databases a plain null counts as missing
                    // too.
                    if (DBType == TDBType.OracleType)
                    {
                        IsUserFld = !(Moto.GetVal(i) is DBNull);
                    }
                    else
                    {
                        IsUserFld = !((Moto.GetVal(i) is DBNull) || Moto.GetVal(i) == null);
                    }
                    // A value is written only when four things hold: the field is not excluded,
                    // the target has the mapped field, the source has a value, and the two values
                    // differ after Util.ConvS. Values that already match are left alone, so the
                    // result reports only real changes.
                    if (!ExFldList.Contains(Fld) && Saki.FieldExist(SakiFldName) && IsUserFld
                        && Util.ConvS(Saki.GetVal(SakiFldName)) != Util.ConvS(Moto.GetVal(i)))
                    {
                        // A decimal column in the AAct table whose value equals
                        // Options.AActFloatDefVal is not copied. The target keeps what it has.
                        if (!(Moto.tName == AppStartup.AActTbl && Moto.Table.Columns[i].DataType.Name == "Decimal"
                            && Moto.GetDcm(i) == Options.AActFloatDefVal))
                        {
                            // A source value equal to AppGlobals.cDefBumo is not copied, except
                            // when the source table is the Togo table.
                            if (!(Moto.GetStr(i) == AppGlobals.cDefBumo && Moto.tName != AppStartup.TogoTbl))
                            {
                                // This checks types using the source name Fld on both tables, not
                                // SakiFldName. A copy is refused when the target column is a date
                                // or number type and the source column is a string or DateTime of
                                // a different type. For example, a string source into a decimal
                                // target is reported. A decimal source into a string target is
                                // copied. Equal types always pass.
                                if (Saki.Table.Columns[Fld].isNotNull() &&
                                    Saki.Table.Columns[Fld].DataType != Moto.Table.Columns[Fld].DataType &&
                                    (Saki.Table.Columns[Fld].DataType.In(typeof(DateTime), typeof(decimal), typeof(double), typeof(long), typeof(int), typeof(short)) &&
                                    Moto.Table.Columns[Fld].DataType.In(typeof(string), typeof(DateTime))))
                                {
                                    // The error is not shown here. Messages for all rejected
                                    // fields build up in ErStr, so one run reports every mismatch
                                    // together.
                                    ErStr += "\r\n" + MessageTranslator.TransMsg(36278) + Fld + ") datatype=("
                                        + Saki.Table.Columns[Fld].DataType.Name + "," + Moto.Table.Columns[Fld].DataType.Name
                                        + MessageTranslator.TransMsg(36279) + Moto.tName + "," + Saki.tName + ")";
                                }
                                else if (CopyKuu || Moto.GetStr(i) != "")
                                {
                                    // This is reached only for compatible types. With CopyKuu
                                    // false, a source whose GetStr is empty is not written, so
                                    // blanks don't overwrite target values.
                                    result = true;
                                    Saki.SetVal(SakiFldName, Moto.GetVal(i));
                                }
                            }
                        }
                    }
                }
            }
            // Type errors are shown once, in a single message with a header line. The method still
            // returns true if any other field was copied.
            if (ErStr.isNotNull())
            {
                ErStr = MessageTranslator.TransMsg(36280) + "\r\n" + ErStr;
                Util.MsgS(ErStr);
            }
            return result;
        }
        /// <summary>
        /// Copies grid-cell values into MeiSubData's current row for each field named in the
        /// comma-separated GridField. A field is copied only when MeiSubData has it, MainData lacks
        /// it, and the row has a non-null cell with a non-null value. Values are stored as the
        /// string from Util.ConvS.
        /// </summary>
        public void UserFldMakeActData(DataRowEditor MeiSubData, DataRowEditor MainData, DataGridViewRow CurrentRow, string GridField)
        {
            // If the sub-data has no table name, nothing is copied.
            if (MeiSubData.tName.isNull())
            {
                return;
            }
            foreach (string Fld in TextExtensions.CommaTextToList(GridField))
            {
                if (MeiSubData.FieldExist(Fld) && !MainData.FieldExist(Fld)
                    && CurrentRow.Cells[Fld].isNotNull() && CurrentRow.Cells[Fld].Value.isNotNull())
                {
                    // The value is written straight into Table.Rows[CurrentIndex], not through
                    // SetVal, so CurrentIndex must point at an existing row.
                    MeiSubData.Table.Rows[MeiSubData.CurrentIndex][Fld] = Util.ConvS(CurrentRow.Cells[Fld].Value);
                }
            }
        }
        //=============================================================================
        // 入力日添加
        //==============================================================            
        public string GetDBTimeSQL(int DateLen)
        {
            // Builds SQL text that yields the database's current timestamp as a digit string or
            // number. For any DBType other than the three handled, an empty string is returned.
            string result = "";
            string Mojiretu;
            switch (DBType)
            {
                case TDBType.OracleType:
                    // On Oracle, a DateLen of 12 selects the seconds-level to_char pattern, and
                    // any other length selects the longer one. The select is completed with
                    // SQL.FromDummyTbl() and returns to_char text, not a number.
                    if (DateLen == 12)
                    {
                        Mojiretu = "yymmddhh24miss";
                    }
                    else
                    {
                        Mojiretu = "yyymmddhh24missff3";
                    }
                    result = "Select to_char(current_timestamp," + QuoteValue(Mojiretu) + ") " + SQL.FromDummyTbl();
                    break;
                case TDBType.MSSQLType:
                    // SQL Server convert style 120 gives "yyyy-mm-dd hh:mi:ss" and style 121 adds
                    // ".mmm". Every other length, not only 14, gets style 121.
                    if (DateLen == 12)
                    {
                        Mojiretu = "120";
                    }
                    else
                    {
                        Mojiretu = "121";
                    }
                    // The timestamp is stripped of '-', ':', ' ' and '.', the rightmost DateLen
                    // digits are kept, and the result is converted to DECIMAL. Example: style 120
                    // leaves 14 digits, and Right(…,12) drops the century to give yyMMddHHmmss.
                    // Style 121 leaves 17 digits, and Right(…,14) keeps the last year digit
                    // through the milliseconds. Unlike the other branches, this result is wrapped
                    // in parentheses as a subquery.
                    result = "(SELECT CONVERT(DECIMAL,(SELECT Right((SELECT CONVERT(nvarchar,(select replace(replace(replace(replace" +
                        "(convert(varchar(23), current_timestamp," + Mojiretu + "), " + QuoteValue("-") + ", " + QuoteValue("") + "), " +
                        QuoteValue(":") + ", " + QuoteValue("") + "), " + QuoteValue(" ")
                        + ", " + QuoteValue("") + "), " + QuoteValue(".") + ", " + QuoteValue("") + "))))," + DateLen.ToString() + "))))";
                    break;
                case TDBType.PostgreSQLType:
                    string PosMoji;
                    // Unlike the other branches, PostgreSQL tests DateLen against 14. Any other
                    // length, including 12, uses the second pattern. The to_char text is turned
                    // into a number with to_number.
                    if (DateLen == 14)
                    {
                        PosMoji = "YYYMMDDHH24MIMS";
                    }
                    else
                    {
                        PosMoji = "YYYMMDDHH24MISS";
                    }
                    result = "select to_number(to_char(current_timestamp," + QuoteValue(PosMoji) + ")," + QuoteValue("9999999999999999") + ")";
                    break;
            }
            return result;
        }
        /// <summary>
        /// 当日の入力日の値を(yyMMddHHmmss or yyMMddHHmmssfff)packedDecimalで返す
        /// </summary>
        /// <param name="MilliSec">true=yaaMMddhhmmssFFF</param>
        public decimal TodayInputDate(bool MilliSec = false, bool _UseDbDate = false)
        {
            MilliSec = false;
            decimal result;
            // There are four paths. Passing _UseDbDate, or setting AppGlobals.UseDbDate, picks the
            // database clock over the local one. AppGlobals.InputDate then decides whether the
            // configured day and time offsets are applied.
            if (_UseDbDate || AppGlobals.UseDbDate)
            {
                if (AppGlobals.InputDate)
                {
                    int rptDateLen;
                    if (MilliSec)
                    {
                        rptDateLen = 14;
                    }
                    else
                    {
                        rptDateLen = 12;
                    }
                    string DateSQL = GetDBTimeSQL(rptDateLen);
                    // With InputDate set, the database time comes from GetDBNow and is shifted by
                    // DefDate days. It is then formatted in .NET, so DefTime is not applied on
                    // this path.
                    DateTime DT = GetDBNow();
                    DT = DT.AddDays(AppGlobals.DefDate);
                    if (MilliSec)
                    {
                        result = Util.ConvD(Util.FormatDateTime("yMMddHHmmssfff", DT));
                    }
                    else
                    {
                        // The .NET "y" pattern gives the year without century and without a
                        // leading zero. Example: 2024-03-05 14:07:09 becomes "240305140709", and
                        // Util.ConvD turns that into 240305140709.
                        result = Util.ConvD(Util.FormatDateTime("yMMddHHmmss", DT));
                    }
                }
                else
                {
                    int rptDateLen;
                    if (MilliSec)
                    {
                        rptDateLen = 14;
                    }
                    else
                    {
                        rptDateLen = 12;
                    }
                    string DateSQL = GetDBTimeSQL(rptDateLen);
                    // The number comes from GetDcm on the database SQL, so neither DefDate nor
                    // DefTime is added on this path.
                    result = GetDcm(DateSQL);
                }
            }
            else
            {
                if (AppGlobals.InputDate)
                {
                    // The local clock is moved by DefDate days here, and then by DefTime when that
                    // is non-zero.
                    DateTime Wnow = DateTime.Now;
                    Wnow = Wnow.AddDays(AppGlobals.DefDate);
                    if (AppGlobals.DefTime != TimeSpan.Zero)
                    {
                        Wnow = Wnow.Add(AppGlobals.DefTime);
                    }
                    if (MilliSec)
                    {
                        result = Util.ConvD(Util.FormatDateTime("yMMddHHmmssfff", Wnow));
                    }
                    else
                    {
                        result = Util.ConvD(Util.FormatDateTime("yMMddHHmmss", Wnow));
                    }
                }
                else
                {
                    // Without InputDate, only DefTime is added to the local time. DefDate is
                    // ignored.
                    DateTime Wnow = DateTime.Now;
                    if (AppGlobals.DefTime != TimeSpan.Zero)
                    {
                        Wnow = Wnow.Add(AppGlobals.DefTime);
                    }
                    if (MilliSec)
                    {
                        result = Util.ConvD(Util.FormatDateTime("yMMddHHmmssfff", Wnow));
                    }
                    else
                    {
                        result = Util.ConvD(Util.FormatDateTime("yMMddHHmmss", Wnow));
                    }
                }
            }
            return result;
        }
        public string TodayKousinDate()
        {
            // Today's date comes from the local clock with no offsets, formatted as yyyyMMdd by
            // the UI helper.
            return AppStartup.Ui.FormatDateTime("yyyyMMdd", DateTime.Today);
        }
        public void SetTodayInputDate(DataRow DRow, bool isLocal = false, bool MilliSec = false)
        {
            // Only rows that are Added, Modified or Detached are stamped. Unchanged and Deleted
            // rows are left as they are.
            if (DRow.RowState.In(new DataRowState[] { DataRowState.Added, DataRowState.Modified, DataRowState.Detached }))
            {
                DataTable DTab = DRow.Table;
                // The presence of INPUTDATE is the only column check. The row's table must also
                // have INPUTUSER, and USERID when isLocal, or the assignments below fail.
                if (DTab.Columns.Contains("INPUTDATE"))
                {
                    // _UseDbDate is passed as false, so the database clock is used only when
                    // AppGlobals.UseDbDate is set.
                    DRow["INPUTDATE"] = TodayInputDate(MilliSec, false);
                    DRow["INPUTUSER"] = AppGlobals.MyUserID;
                    if (isLocal)
                    {
                        DRow["USERID"] = AppGlobals.MyUserID;
                    }
                }
            }
        }
        /// <summary>
        /// Dbが最新か、入力日がない場合は処理なし
        /// </summary>
        public void SetTodayInputDate(DataRowEditor Db, bool isLocal = false, bool MilliSec = false)
        {
            // This overload stamps the editor's current row, so CurrentIndex must be a valid row
            // index.
            SetTodayInputDate(Db.Table.Rows[Db.CurrentIndex], isLocal, MilliSec);
        }
        /// <summary>
        /// 入力日時を登録するSQL文を返す
        /// </summary>
        public string SetInputDate(bool isLocal = false)
        {
            // Returns a SET-clause fragment that starts with a comma and ends with a space, so it
            // can be appended after other assignments.
            string result, DTSQL;
            string LocalUser = "";
            if (isLocal)
            {
                LocalUser = ",USERID=" + QuoteValue(AppGlobals.MyUserID);
            }
            // With UseDbDate, the GetDBTimeSQL(12) expression is embedded as a subquery, so the
            // database computes INPUTDATE when the statement runs. Otherwise the number is
            // computed now and put in as a literal.
            if (AppGlobals.UseDbDate)
            {
                DTSQL = GetDBTimeSQL(12);
                result = ",INPUTDATE=(" + DTSQL + "),INPUTUSER=" + QuoteValue(AppGlobals.MyUserID) + LocalUser + " ";
            }
            else
            {
                result = ",INPUTDATE=" + ParenthesizeNumber(TodayInputDate(false, false)) + ",INPUTUSER=" + QuoteValue(AppGlobals.MyUserID) + LocalUser + " ";
            }
            return result;
        }
        //XX30751 追加
        public string UpdateDateUserSQL(string InsertedTable)
        {
            // A table counts as local when its name is in AppGlobals.LocalTblSet, which also adds
            // the USERID assignment. The fragment from SetInputDate starts with a comma, and
            // RemoveStart(SQL, 1) is applied to it before it follows "Set".
            string SQL = SetInputDate(InsertedTable.In(AppGlobals.LocalTblSet));
            // The WHERE clause is built from IsNull0 on INPUTDATE or IsNull on INPUTUSER.
            return "Update " + InsertedTable + " Set " + Util.RemoveStart(SQL, 1) + " Where " + IsNull0("INPUTDATE") + " or" + IsNull("INPUTUSER");
        }
        // 日時追加のSQL文 ,INPUTDATE,INPUTUSER 
        public string DateUserVal(bool Local = false)
        {
            // Returns the values that match the columns from DateUserStr, in the same order:
            // INPUTDATE, INPUTUSER and, when local, USERID. The same MyUserID fills both user
            // columns. INPUTDATE is always put in as a number from TodayInputDate, never as a
            // database expression.
            if (Local)
            {
                return "," + ParenthesizeNumber(TodayInputDate(false, false)) + "," + QuoteValue(AppGlobals.MyUserID) + "," + QuoteValue(AppGlobals.MyUserID);
            }
            else
            {
                return "," + ParenthesizeNumber(TodayInputDate(false, false)) + "," + QuoteValue(AppGlobals.MyUserID);
            }
        }
        // 日時追加のSQL文 ,INPUTDATE,INPUTUSER,USERID
        public string DateUserStr(bool Local = false)
        {
            // The column list pairs with DateUserVal. Both calls must get the same Local flag or
            // the INSERT column and value counts won't match.
            if (Local)
            {
                return ",INPUTDATE,INPUTUSER,USERID";
            }
            else
            {
                return ",INPUTDATE,INPUTUSER";
            }
        }
        //  Where句にユーザー追加
        public string WhereUser(string betumei, bool Local)
        {
            // Non-local calls return an empty string. betumei is joined directly before USERID, so
            // an alias must include its own dot; for example, "A." gives A.USERID=… and "" gives a
            // bare USERID.
            string U = "";
            if (Local)
            {
                U = betumei + "USERID=" + QuoteValue(AppGlobals.MyUserID);
            }
            return U;
        }
        public string WhereUserAnd(string betumei, bool Local = false)
        {
            // " and " is added only when a condition exists, so the result can go straight in
            // front of further WHERE conditions.
            string U = WhereUser(betumei, Local);
            if (U.isNotNull())
            {
                U += " and ";
            }
            return U;
        }
        public string WhereUserMaeAnd(string betumei, bool Local = false)
        {
            // Same as WhereUserAnd, but the connector goes in front, so the result can be appended
            // after existing conditions.
            string U = WhereUser(betumei, Local);
            if (U.isNotNull())
            {
                U = " and " + U;
            }
            return U;
        }
        //=============================================================================
        #region SQLテーブル変換

        private string ReplaceDirectional(string text, string logicalName, string physicalName, bool toPhysical)
        {
            // This is a plain substring replace with no word boundaries. A name that appears
            // inside a longer identifier or a literal is replaced there too.
            if (toPhysical)
            {
                return text.Replace(logicalName, physicalName);
            }
            else
            {
                return text.Replace(physicalName, logicalName);
            }
        }
        /// <summary>
        /// Rewrites table names inside SQL text. With sw12 true, logical names from the table
        /// definitions become schema-qualified physical names. With sw12 false, the fixed list
        /// below maps AppStartup physical names back to logical ones, followed by the user tables.
        /// </summary>
        public string X_TblHenkan(string str, bool CheckPrd, bool sw12 = true)
        {
            // When CheckPrd is set, any text already containing a dot is returned untouched, on
            // the view that it is already qualified.
            if (CheckPrd && TextExtensions.Pos(str, ".") >= 0)
            {
                return str;
            }
            if (str.isNull())
            {
                return "";
            }
            // Each pass runs over every defined table in two steps. The first step wraps
            // whole-word table names in brackets. The second step turns the bracketed forms into
            // physical names. Because the brackets mark only true word matches, a name contained
            // in another name, or in an inserted schema name, is not replaced a second time.
            if (sw12)
            {
                foreach (TxTable T in AppStartup.Teigi.Tables)
                {
                    string Tbl = T.TableName;
                    // Example: "select * from XITEM" becomes "select * from [XITEM]". Words such
                    // as XITEMS are left alone because of the \b boundaries.
                    str = System.Text.RegularExpressions.Regex.Replace(str, @"\b" + Tbl + @"\b", "[" + Tbl + "]");
                }
                foreach (TxTable T in AppStartup.Teigi.Tables)
                {
                    string Atbl = "[" + T.TableName + "]";
                    // Unless Name is "LL", XHEAD and XSECT are qualified with Info.SchemaName
                    // instead of their SchemaTable. All other tables always use SchemaTable.
                    if (Name != "LL")
                    {
                        if (T.TableName.In(new string[] { "XHEAD", "XSECT" }))
                        {
                            str = str.Replace(Atbl, Info.SchemaName + "." + T.TableName);
                        }
                        else
                        {
                            str = str.Replace(Atbl, T.SchemaTable);
                        }
                    }
                    else
                    {
                        str = str.Replace(Atbl, T.SchemaTable);
                    }
                }
            }
            else
            {
                // This branch runs only when sw12 is false, so every ReplaceDirectional call here
                // replaces the physical name with the logical one. The calls run in the order
                // listed, so a physical name that is a substring of a later one will change it
                // before that later line runs.
                str = ReplaceDirectional(str, "XCONT", AppStartup.ContTbl, sw12);
                str = ReplaceDirectional(str, "XMNGE", AppStartup.MngeTbl, sw12);
                str = ReplaceDirectional(str, "XEFLD", AppStartup.EfldTbl, sw12);
                str = ReplaceDirectional(str, "XUFLD", AppStartup.UfldTbl, sw12);
                str = ReplaceDirectional(str, "XDICT", AppStartup.DictTbl, sw12);
                str = ReplaceDirectional(str, "XUSER", AppStartup.UserTbl, sw12);
                str = ReplaceDirectional(str, "XAACT", AppStartup.AActTbl, sw12);
                str = ReplaceDirectional(str, "XATRN", AppStartup.ATrnTbl, sw12);
                // XHEAD and XSECT follow the same rule as the bracket branch: AppStartup names
                // when Name is "LL", and Info.SchemaName plus the logical name otherwise.
                if (Name == "LL")
                {
                    str = ReplaceDirectional(str, "XHEAD", AppStartup.HeadTbl, sw12);
                }
                else
                {
                    str = ReplaceDirectional(str, "XHEAD", Info.SchemaName + ".XHEAD", sw12);
                }
                str = ReplaceDirectional(str, "XITEM", AppStartup.ItemTbl, sw12);
                str = ReplaceDirectional(str, "XTOGO", AppStartup.TogoTbl, sw12);
                str = ReplaceDirectional(str, "XTORG", AppStartup.TOrgTbl, sw12);
                str = ReplaceDirectional(str, "XMMST", AppStartup.MMstTbl, sw12);
                str = ReplaceDirectional(str, "XTMPL", AppStartup.TmplTbl, sw12);
                if (Name == "LL")
                {
                    str = ReplaceDirectional(str, "XSECT", AppStartup.SectTbl, sw12);
                }
                else
                {
                    str = ReplaceDirectional(str, "XSECT", Info.SchemaName + ".XSECT", sw12);
                }
                str = ReplaceDirectional(str, "XWMAN", AppStartup.WManTbl, sw12);
                str = ReplaceDirectional(str, "XPRTS", AppStartup.PrtsTbl, sw12);
                str = ReplaceDirectional(str, "XZAIK", AppStartup.ZaikTbl, sw12);
                str = ReplaceDirectional(str, "XJIKA", AppStartup.JikaTbl, sw12);
                str = ReplaceDirectional(str, "XKOUT", AppStartup.KoutTbl, sw12);
                str = ReplaceDirectional(str, "XCHNG", AppStartup.ChngTbl, sw12);
                str = ReplaceDirectional(str, "XSLIP", AppStartup.SlipTbl, sw12);
                str = ReplaceDirectional(str, "XSACT", AppStartup.SActTbl, sw12);
                str = ReplaceDirectional(str, "XHIKI", AppStartup.HikiTbl, sw12);
                str = ReplaceDirectional(str, "XHACT", AppStartup.HActTbl, sw12);
                str = ReplaceDirectional(str, "XBUNK", AppStartup.BunkTbl, sw12);
                str = ReplaceDirectional(str, "XDIVI", AppStartup.DiviTbl, sw12);
                str = ReplaceDirectional(str, "XTANK", AppStartup.TankTbl, sw12);
                str = ReplaceDirectional(str, "XBAIK", AppStartup.BaikTbl, sw12);
                str = ReplaceDirectional(str, "XCUST", AppStartup.CustTbl, sw12);
                str = ReplaceDirectional(str, "XSEIK", AppStartup.SeikTbl, sw12);
                str = ReplaceDirectional(str, "XTIME", AppStartup.TimeTbl, sw12);
                str = ReplaceDirectional(str, "XPICK", AppStartup.PickTbl, sw12);
                str = ReplaceDirectional(str, "XPACT", AppStartup.PActTbl, sw12);
                str = ReplaceDirectional(str, "XTACT", AppStartup.TActTbl, sw12);
                str = ReplaceDirectional(str, "XRECE", AppStartup.ReceTbl, sw12);
                str = ReplaceDirectional(str, "XRACT", AppStartup.RActTbl, sw12);
                str = ReplaceDirectional(str, "XLNKP", AppStartup.LnkPTbl, sw12);
                str = ReplaceDirectional(str, "XLNKS", AppStartup.LnkSTbl, sw12);
                str = ReplaceDirectional(str, "XRHIK", AppStartup.RHikTbl, sw12);
                str = ReplaceDirectional(str, "XLNKA", AppStartup.LnkATbl, sw12);
                str = ReplaceDirectional(str, "XMFCT", AppStartup.MfctTbl, sw12);
                str = ReplaceDirectional(str, "XSEIB", AppStartup.SeibTbl, sw12);
                str = ReplaceDirectional(str, "XZOLD", AppStartup.ZOldTbl, sw12);
                str = ReplaceDirectional(str, "XJRNL", AppStartup.JrnlTbl, sw12);
                str = ReplaceDirectional(str, "VGNKB", AppStartup.GnkBTbl, sw12);
                str = ReplaceDirectional(str, "XKANM", AppStartup.KanmTbl, sw12);
                str = ReplaceDirectional(str, "VGNKI", AppStartup.GnkITbl, sw12);
                str = ReplaceDirectional(str, "XKANP", AppStartup.KanpTbl, sw12);
                str = ReplaceDirectional(str, "VGNKS", AppStartup.GnkSTbl, sw12);
                str = ReplaceDirectional(str, "XKENS", AppStartup.KensTbl, sw12);
                str = ReplaceDirectional(str, "VKAIK", AppStartup.KaikTbl, sw12);
                str = ReplaceDirectional(str, "VMITU", AppStartup.MituTbl, sw12);
                str = ReplaceDirectional(str, "VSIKA", AppStartup.SikaTbl, sw12);
                str = ReplaceDirectional(str, "XZLOT", AppStartup.ZLotTbl, sw12);
                str = ReplaceDirectional(str, "VUKEB", AppStartup.UkebTbl, sw12);
                str = ReplaceDirectional(str, "XNYUK", AppStartup.NyukTbl, sw12);
                str = ReplaceDirectional(str, "VURIK", AppStartup.UrikTbl, sw12);
                str = ReplaceDirectional(str, "VZAIS", AppStartup.ZaisTbl, sw12);


                // This group maps the XL-prefixed logical names. Each one pairs with an AppStartup
                // property of matching letters, and the same pattern holds for every group below.
                str = ReplaceDirectional(str, "XLHIK", AppStartup.LHikTbl, sw12);
                str = ReplaceDirectional(str, "XLSLP", AppStartup.LSlpTbl, sw12);
                str = ReplaceDirectional(str, "XLREC", AppStartup.LRecTbl, sw12);
                str = ReplaceDirectional(str, "XLRAC", AppStartup.LRAcTbl, sw12);
                str = ReplaceDirectional(str, "XLSAC", AppStartup.LSAcTbl, sw12);
                str = ReplaceDirectional(str, "XLHAC", AppStartup.LHAcTbl, sw12);
                str = ReplaceDirectional(str, "XLPAC", AppStartup.LPAcTbl, sw12);
                str = ReplaceDirectional(str, "XLHED", AppStartup.LHedTbl, sw12);
                str = ReplaceDirectional(str, "XLITM", AppStartup.LItmTbl, sw12);
                str = ReplaceDirectional(str, "XLSCT", AppStartup.LSctTbl, sw12);
                str = ReplaceDirectional(str, "XLMAN", AppStartup.LManTbl, sw12);
                str = ReplaceDirectional(str, "XLPRT", AppStartup.LPrtTbl, sw12);
                //        ，XLCUR,XLTNK,XLBNK,XLDIV,XLCHG,XLKOU
                str = ReplaceDirectional(str, "XLCUR", AppStartup.LCurTbl, sw12);
                str = ReplaceDirectional(str, "XLTNK", AppStartup.LTnkTbl, sw12);
                str = ReplaceDirectional(str, "XLBNK", AppStartup.LBnkTbl, sw12);
                str = ReplaceDirectional(str, "XLDIV", AppStartup.LDivTbl, sw12);
                str = ReplaceDirectional(str, "XLCHG", AppStartup.LChgTbl, sw12);
                str = ReplaceDirectional(str, "XLKOU", AppStartup.LKouTbl, sw12);
                //        ，XLJIK,XLCAL,XLCST,XLBAI,XLTEK,XLWRK
                str = ReplaceDirectional(str, "XLJIK", AppStartup.LJikTbl, sw12);
                str = ReplaceDirectional(str, "XLCAL", AppStartup.LCalTbl, sw12);
                str = ReplaceDirectional(str, "XLCST", AppStartup.LCstTbl, sw12);
                str = ReplaceDirectional(str, "XLBAI", AppStartup.LBaiTbl, sw12);
                str = ReplaceDirectional(str, "XLTEK", AppStartup.LTekTbl, sw12);
                str = ReplaceDirectional(str, "XLWRK", AppStartup.LWrkTbl, sw12);
                //        ，XLTOG,               XLPYA,XLNYK,XLSKY
                str = ReplaceDirectional(str, "XLTOG", AppStartup.LTogTbl, sw12);
                str = ReplaceDirectional(str, "XLPYA", AppStartup.LPyATbl, sw12);
                str = ReplaceDirectional(str, "XLNYK", AppStartup.LNykTbl, sw12);
                str = ReplaceDirectional(str, "XLSKY", AppStartup.LSkyTbl, sw12);


                // This group maps the V-prefixed names through the same one-to-one AppStartup
                // mapping. Adding a table means adding a line here and keeping the order in mind.
                str = ReplaceDirectional(str, "VSLIP", AppStartup.VSlpTbl, sw12);
                str = ReplaceDirectional(str, "VSACT", AppStartup.VSAcTbl, sw12);
                str = ReplaceDirectional(str, "VHIKI", AppStartup.VHikTbl, sw12);
                str = ReplaceDirectional(str, "VRACT", AppStartup.VRAcTbl, sw12);
                str = ReplaceDirectional(str, "VHACT", AppStartup.VHAcTbl, sw12);
                str = ReplaceDirectional(str, "VLREC", AppStartup.VLReTbl, sw12);
                str = ReplaceDirectional(str, "VPACT", AppStartup.VPAcTbl, sw12);
                str = ReplaceDirectional(str, "VHEAD", AppStartup.VHedTbl, sw12);
                str = ReplaceDirectional(str, "VITEM", AppStartup.VItmTbl, sw12);
                str = ReplaceDirectional(str, "VSECT", AppStartup.VSctTbl, sw12);
                str = ReplaceDirectional(str, "VWMAN", AppStartup.VManTbl, sw12);
                str = ReplaceDirectional(str, "VPRTS", AppStartup.VPrtTbl, sw12);
                //        ，VCURR,VTANK,VBUNK,VDIVI,VCHNG,VKOUT
                str = ReplaceDirectional(str, "VCURR", AppStartup.VCurTbl, sw12);
                str = ReplaceDirectional(str, "VTANK", AppStartup.VTnkTbl, sw12);
                str = ReplaceDirectional(str, "VBUNK", AppStartup.VBnkTbl, sw12);
                str = ReplaceDirectional(str, "VDIVI", AppStartup.VDivTbl, sw12);
                str = ReplaceDirectional(str, "VCHNG", AppStartup.VChgTbl, sw12);
                str = ReplaceDirectional(str, "VKOUT", AppStartup.VKouTbl, sw12);
                //        ，VJIKA,VCALE,VCUST,VBAIK,VTEIK,VWORK
                str = ReplaceDirectional(str, "VJIKA", AppStartup.VJikTbl, sw12);
                str = ReplaceDirectional(str, "VCALE", AppStartup.VCalTbl, sw12);
                str = ReplaceDirectional(str, "VCUST", AppStartup.VCstTbl, sw12);
                str = ReplaceDirectional(str, "VBAIK", AppStartup.VBaiTbl, sw12);
                str = ReplaceDirectional(str, "VTEIK", AppStartup.VTekTbl, sw12);
                str = ReplaceDirectional(str, "VWORK", AppStartup.VWrkTbl, sw12);
                //        ，VZAIK,VPAYA,VNYUK,VSKYU
                str = ReplaceDirectional(str, "VZAIK", AppStartup.VZaiTbl, sw12);
                str = ReplaceDirectional(str, "VPAYA", AppStartup.VPyATbl, sw12);
                str = ReplaceDirectional(str, "VNYUK", AppStartup.VNykTbl, sw12);
                str = ReplaceDirectional(str, "VSKYU", AppStartup.VSkyTbl, sw12);

                // These names are mapped in the same way. Only the name text matters to the
                // replacement, not whether the name starts with X or V.
                str = ReplaceDirectional(str, "XPROJ", AppStartup.ProjTbl, sw12);
                str = ReplaceDirectional(str, "XBANK", AppStartup.BankTbl, sw12);
                str = ReplaceDirectional(str, "XCALE", AppStartup.CaleTbl, sw12);
                str = ReplaceDirectional(str, "XSAIB", AppStartup.SaiBTbl, sw12);
                str = ReplaceDirectional(str, "XSKYU", AppStartup.SkyuTbl, sw12);
                str = ReplaceDirectional(str, "XCOST", AppStartup.CostTbl, sw12);
                str = ReplaceDirectional(str, "XSRCH", AppStartup.SrchTbl, sw12);
                str = ReplaceDirectional(str, "XCST2", AppStartup.Cst2Tbl, sw12);
                str = ReplaceDirectional(str, "XCURR", AppStartup.CurrTbl, sw12);
                str = ReplaceDirectional(str, "XTEIK", AppStartup.TeikTbl, sw12);
                str = ReplaceDirectional(str, "XDELV", AppStartup.DelvTbl, sw12);
                str = ReplaceDirectional(str, "XDLVM", AppStartup.DlvMTbl, sw12);
                str = ReplaceDirectional(str, "XTEMP", AppStartup.TempTbl, sw12);
                str = ReplaceDirectional(str, "XDENP", AppStartup.DenpTbl, sw12);
                str = ReplaceDirectional(str, "XTMFC", AppStartup.TmFcTbl, sw12);
                str = ReplaceDirectional(str, "XEPBM", AppStartup.EPBMTbl, sw12);
                str = ReplaceDirectional(str, "XTRCE", AppStartup.TrceTbl, sw12);
                str = ReplaceDirectional(str, "XGAME", AppStartup.GameTbl, sw12);
                str = ReplaceDirectional(str, "XTRML", AppStartup.TrmlTbl, sw12);
                str = ReplaceDirectional(str, "XGNKL", AppStartup.GnkLTbl, sw12);
                str = ReplaceDirectional(str, "VGNKL", AppStartup.VGnkLTbl, sw12);
                str = ReplaceDirectional(str, "XWORK", AppStartup.WorkTbl, sw12);
                str = ReplaceDirectional(str, "XHOST", AppStartup.HostTbl, sw12);
                str = ReplaceDirectional(str, "XHSFC", AppStartup.HsFcTbl, sw12);
                str = ReplaceDirectional(str, "XHTMP", AppStartup.HTmpTbl, sw12);
                str = ReplaceDirectional(str, "XZUCD", AppStartup.ZuCdTbl, sw12);
                str = ReplaceDirectional(str, "XIRAI", AppStartup.IraiTbl, sw12);
                str = ReplaceDirectional(str, "VATOK", AppStartup.AtoKTbl, sw12);
                str = ReplaceDirectional(str, "VDENP", AppStartup.VDnpTbl, sw12);
                str = ReplaceDirectional(str, "VHTMP", AppStartup.VHtpTbl, sw12);
                str = ReplaceDirectional(str, "VSLHI", AppStartup.SlHiTbl, sw12);
                str = ReplaceDirectional(str, "VMSEI", AppStartup.MSeiTbl, sw12);
                str = ReplaceDirectional(str, "VRECE", AppStartup.VRceTbl, sw12);
                str = ReplaceDirectional(str, "XPACK", AppStartup.PackTbl, sw12);
                str = ReplaceDirectional(str, "XLPCK", AppStartup.LPckTbl, sw12);
                str = ReplaceDirectional(str, "VPACK", AppStartup.VPckTbl, sw12);
                str = ReplaceDirectional(str, "XVHCL", AppStartup.VhclTbl, sw12);
                str = ReplaceDirectional(str, "XLVHC", AppStartup.LVhcTbl, sw12);
                str = ReplaceDirectional(str, "VVHCL", AppStartup.VVhcTbl, sw12);
                str = ReplaceDirectional(str, "XAREA", AppStartup.AreaTbl, sw12);
                str = ReplaceDirectional(str, "XLARE", AppStartup.LAreTbl, sw12);
                str = ReplaceDirectional(str, "VAREA", AppStartup.VAreTbl, sw12);
                str = ReplaceDirectional(str, "XHAIS", AppStartup.HaisTbl, sw12);
                str = ReplaceDirectional(str, "XLHAI", AppStartup.LHaiTbl, sw12);
                str = ReplaceDirectional(str, "VHAIS", AppStartup.VHaiTbl, sw12);
                str = ReplaceDirectional(str, "XLOAD", AppStartup.LoadTbl, sw12);
                str = ReplaceDirectional(str, "XLLOA", AppStartup.LLoaTbl, sw12);
                str = ReplaceDirectional(str, "VLOAD", AppStartup.VLoaTbl, sw12);
                str = ReplaceDirectional(str, "VSNCP", AppStartup.VSncPTbl, sw12);
                str = ReplaceDirectional(str, "VSNCJ", AppStartup.VSncJTbl, sw12);

                // More V-prefixed names follow. Like every line in this branch, each goes from the
                // AppStartup value back to the logical name.
                str = ReplaceDirectional(str, "VZSUI", AppStartup.VZSuiTbl, sw12);
                str = ReplaceDirectional(str, "VTEHI", AppStartup.VTehiTbl, sw12);
                str = ReplaceDirectional(str, "VNORI", AppStartup.VNoriTbl, sw12);
                str = ReplaceDirectional(str, "VCDWN", AppStartup.VCDwnTbl, sw12);
                str = ReplaceDirectional(str, "VMBSK", AppStartup.VMBskTbl, sw12);
                str = ReplaceDirectional(str, "VBDMR", AppStartup.VBdmrTbl, sw12);
                str = ReplaceDirectional(str, "VSSDK", AppStartup.VSsDkTbl, sw12);

                // The last fixed entries. Tables not listed here or defined as user tables are
                // left as they appear in the text.
                str = ReplaceDirectional(str, "XSPRT", AppStartup.SPrtTbl, sw12);
                str = ReplaceDirectional(str, "XSRVC", AppStartup.SrvcTbl, sw12);
                str = ReplaceDirectional(str, "XRSRV", AppStartup.RsrvTbl, sw12);
                str = ReplaceDirectional(str, "XPAYM", AppStartup.PayMTbl, sw12);
                str = ReplaceDirectional(str, "XPAYS", AppStartup.PaySTbl, sw12);
                str = ReplaceDirectional(str, "XPAYA", AppStartup.PayATbl, sw12);
                // User tables from the table definitions are handled last, mapping between
                // _tableName and SchemaTable, so they are applied after all the fixed names.
                foreach (TxTable T in AppStartup.Teigi.Tables)
                {
                    if (T.IsUserTable)
                    {
                        str = ReplaceDirectional(str, T._tableName, T.SchemaTable, sw12);
                    }
                }
            }
            // The rewritten text is returned. An input with no table names comes back unchanged.
            return str;
        }
        #endregion
    }
}

/*
 * A grid-editing user control gets its event contracts and helper objects here, along with row and
 * query holders and list-box filter items. GridEditor declares delegate types for its hosts, a
 * static search-field table and a timer tick that copies the clicked column's header into the edit
 * field. Its private nested helpers carry their state in public fields set by the creator. They
 * splice fragments into SELECT and WHERE text, build "and field=value" conditions from a row's
 * original values, ask the ledger database for next branch and KBAN numbers, and pick field
 * expressions out of select lists and CASE text. QueryState, RowAccessor, FieldValueStore and
 * ListFilterItem hold query strings, original/current value pairs and aligned filter display text,
 * with widths counted as 1 for half-width characters and 2 for all others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.AppGlobals;
using TFieldType = AlneNix.AppGlobals.TFieldType;
namespace Inventory
{
    public partial class GridEditor : UserControl
    {
        /// <summary>
        /// Taken from AppStartup.LedgerDb when the control is constructed. Every nested helper
        /// reaches the database through owner.LL or grid.LL, so they all share this one instance.
        /// </summary>
        public InventoryCalculator LL = AppStartup.LedgerDb;
        /// <summary>
        /// Most delegates pass the raising GridEditor as Dh. Because of the language, any parameter
        /// declared ref (Cancel, koushinMode) lets a handler write a value back that the raiser
        /// sees after the call.
        /// </summary>
        public delegate void AfterCommitEvent(GridEditor Dh, bool NewRecord);

        public delegate void AfterDeleteEvent(DataRowEditor DelDb, ref bool Cancel);

        public delegate void AfterScrollEvent(GridEditor Dh, DataGridViewCellEventArgs e);

        public delegate void AfterUpdateEvent(GridEditor Dh, bool NewRecord, ref bool Cancel);

        public delegate void BeforeCancelEditEvent(GridEditor Dh);

        public delegate void BeforeCommitEvent(GridEditor Dh, bool NewRecord, ref bool Cancel);

        public delegate void BtnAllClickEvent(object sender, EventArgs e);

        public delegate void BtnDesNameClickEvent(object sender, EventArgs e);

        /// <summary>
        /// The row range is given as a start row and a last row together with a DataRowEditor, so a
        /// single call can cover several grid rows.
        /// </summary>
        public delegate void CalcFieldEvent(ItemGrid g, int StartRow, int LastRow, DataRowEditor Db);

        public delegate void CellDoubleClickEvent(ItemGrid g, DataGridViewCellEventArgs e);

        public delegate void DeleteCheckEvent(GridEditor Dh, ref bool Cancel);

        public delegate void GridRowEnterEvent(GridEditor Dh, DataGridViewCellEventArgs e);

        public delegate string MakeFilterEvent(GridEditor Dh);

        public delegate void MeisaiFocusEvent(GridEditor Dh);

        public delegate void OnNewRecordEvent(DataTableNewRowEventArgs e);

        /// <summary>
        /// OnNullErr defaults to true, so callers may invoke the handler with no argument.
        /// </summary>
        public delegate void SetRequiredColorEvent(bool OnNullErr = true);

        public delegate void UpdateCheckEvent(GridEditor Dh, bool NewRecord, ref TKoushinMode koushinMode);

        /// <summary>
        /// Value type stored in SearchFieldList: an array of form names, a message and a form name
        /// kept together under one search key.
        /// </summary>
        public struct TFrmMsgRc
        {
            public string[] Frms;

            public string Msg;

            public string FrmName;
        }

        /// <summary>
        /// 登録画面コントロール検索用項目名一覧
        /// </summary>
        public static SortedList<string, TFrmMsgRc> SearchFieldList = new SortedList<string, TFrmMsgRc>();

        /// <summary>
        /// MouseDoubleClick を使用するとイベントが2回起動するため、Giridのダブルクリックイベントを見る時間を稼ぐ
        /// </summary>
        private void OnEditTimerTick(object sender, EventArgs e)
        {
            // Disabling and stopping mmo before any other work makes the body run once for each
            // start of the timer, not repeatedly while it keeps ticking.
            mmo.Enabled = false;
            mmo.Stop();
            // Both sides are cast to object, so this is a reference comparison. When the owner is
            // PlanGrid.Frm and the column at mmp.ColumnIndex is bound to SKUBU, the tick does
            // nothing further.
            if ((object)OwnerFrm == PlanGrid.Frm && grid.Columns[mmp.ColumnIndex].DataPropertyName == "SKUBU")
            {
                return;
            }
            // Only when EditField is visible is the column's header text copied into it and passed
            // to EditVal.SetEdt, after which BtnDo is unchecked if it was checked.
            if (EditField.Visible)
            {
                EditField.Text = grid.Columns[mmp.ColumnIndex].HeaderText;
                EditVal.SetEdt(this, EditField.Text);
                if (BtnDo.Checked)
                {
                    BtnDo.Checked = false;
                }
            }
        }

        /// <summary>
        /// Holds the owner form context, the text to splice after SELECT (injectText) and the extra
        /// condition for WHERE (extraWhere). matchPos is shared scratch that each call overwrites.
        /// </summary>
        private sealed class SqlSelectInjector
        {
            public GridEditor owner;

            public string injectText;

            public int matchPos;

            public string extraWhere;

            internal string InjectSelectFilter(string sql)
            {
                // If either string is empty by isNull, or the SQL already contains injectText, the
                // SQL comes back unchanged. This makes repeated calls on the same statement add
                // the text only once.
                if (TextExtensions.isNull(sql) || TextExtensions.isNull(injectText) || sql.Contains(injectText))
                {
                    return sql;
                }
                // For the MainFormHolder form, text is inserted only in front of one fixed select
                // list. num + 6 is the index just past the 6 letters of "select", so the fragment
                // lands before " s.PORDER".
                if ((object)owner.OwnerFrm == MainFormHolder.Frm)
                {
                    int num = TextExtensions.Pos(sql, "select s.PORDER, s.PEDA, s.KBAN, s.CODE, s.DENGON,", false);
                    // If that exact select list is missing, DevelopMode raises an exception.
                    // Otherwise the SQL is returned untouched and no fragment is added.
                    if (num >= 0)
                    {
                        sql = sql.Insert(num + 6, injectText);
                    }
                    else if (owner.mml.DevelopMode)
                    {
                        throw new Exception("●◆●◆● DevelopMode Err Message ●◆●◆●\r\nPGntCht no SQL ga kawattayoudesu. 'top n' wo irerutokorowo menntenannsu site kudasai.\r\n[DataHouse.cs] no [GetData] wo shuusei sitekudasai.");
                    }
                    return sql;
                }
                // The search runs on a lowercased copy so it ignores case, and the index found is
                // used on the original text. 15 is the length of "select distinct". For "SELECT
                // DISTINCT a FROM t" with an injectText of, say, " top 10", the result is "SELECT
                // DISTINCT top 10 a FROM t".
                matchPos = owner.mmj.Pos("select distinct", sql.ToLower());
                if (matchPos >= 0)
                {
                    sql = sql.Insert(matchPos + 15, injectText);
                }
                else
                {
                    // The plain "select" is tried only after "select distinct" fails. This keeps
                    // the fragment from being put between SELECT and DISTINCT.
                    matchPos = owner.mmj.Pos("select", sql.ToLower());
                    if (matchPos >= 0)
                    {
                        sql = sql.Insert(matchPos + 6, injectText);
                    }
                    else
                    {
                        // If the text has no select keyword at all, the fragment is simply
                        // prepended.
                        sql = injectText + sql;
                    }
                }
                return sql;
            }

            internal string InjectWhereFilter(string where)
            {
                // Same guards as InjectSelectFilter. An empty where, an empty extraWhere or an
                // extraWhere already present all return the input unchanged.
                if (TextExtensions.isNull(where) || TextExtensions.isNull(this.extraWhere) || where.Contains(this.extraWhere))
                {
                    return where;
                }
                matchPos = owner.mmj.Pos("where", where.Trim().ToLower());
                // When "where" is found, the condition goes right after "where " with " and "
                // joining it to the existing test. For example "where a=1" becomes "where " +
                // extraWhere + " and a=1". Text with no WHERE keyword gets a new "where extraWhere
                // and" prefix.
                if (matchPos >= 0)
                {
                    where = where.Insert(matchPos + 6, this.extraWhere + " and ");
                }
                else if (TextExtensions.isNull(where))
                {
                    where = "where " + this.extraWhere;
                }
                else
                {
                    where = "where " + this.extraWhere + " and " + where;
                }
                return where;
            }
        }

        /// <summary>
        /// Builds one condition fragment for a column from the row's original values. formCode
        /// selects per-form exclusions, and skipNulls drops conditions on empty values.
        /// </summary>
        private sealed class RowWhereBuilder
        {
            public string formCode;

            public DataRow row;

            public GridEditor grid;

            public bool skipNulls;

            internal string BuildFilterClause(string fieldName)
            {
                // Some fields never add a condition. INPUTUSER is always excluded. TEXTVAL is
                // excluded when formCode is one of the listed codes, which include the empty
                // string. NOTE is excluded for XUSER.
                if (fieldName == "INPUTUSER" || (fieldName == "TEXTVAL" && TextExtensions.In(formCode, new string[3]
                {
            "XCONT",
            "XMNGE",
            ""
                })) || (fieldName == "NOTE" && TextExtensions.In(formCode, new string[] { "XUSER" })))
                {
                    return "";
                }
                string text = "";
                // Reads the Original version, so the condition matches the row as it was loaded,
                // not as it has been edited. DataRow throws for a row that has no original
                // version, such as a newly added one.
                object obj = row[fieldName, DataRowVersion.Original];
                string s = obj.ToString();
                // The column's type from LL.GetFieldType picks the form of the condition. String
                // and DateTime values are quoted through MojiIns, while every other type is
                // written as raw text.
                if (grid.LL.GetFieldType(grid.Db.Table.Columns[fieldName]) == TFieldType.ftString || grid.LL.GetFieldType(grid.Db.Table.Columns[fieldName]) == TFieldType.ftDateTime)
                {
                    // A database null becomes an empty string through ToString, so it takes this
                    // branch. The condition is then LL.IsNull(fieldName), or nothing when
                    // skipNulls is set.
                    if (obj == null || TextExtensions.isNull(s))
                    {
                        text = (skipNulls ? "" : grid.LL.IsNull(fieldName));
                    }
                    else if (grid.LL.GetFieldType(grid.Db.Table.Columns[fieldName]) == TFieldType.ftDateTime)
                    {
                        // On Oracle the date comparison goes through DateTimeIns. Any other DBType
                        // converts both sides with CONVERT using style 20, so matching is on the
                        // formatted date text.
                        text = ((grid.LL.DBType != TDBType.OracleType) ? ("CONVERT(NVARCHAR," + fieldName + " , 20)=CONVERT(DATETIME," + grid.LL.MojiIns(s) + " , 20)") : (fieldName + "=" + grid.LL.DateTimeIns(grid.LL.MojiIns(s))));
                    }
                    else
                    {
                        text = fieldName + "=" + grid.LL.MojiIns(s);
                    }
                }
                else if (obj == null || TextExtensions.isNull(s))
                {
                    // A null numeric value gives "field is null " unless skipNulls is set. A
                    // non-null value gives field=value using the value's own ToString text.
                    text = (skipNulls ? "" : (fieldName + " is null "));
                }
                else
                {
                    text = fieldName + "=" + s;
                }
                // Non-empty results are prefixed with " and " so that results can be appended
                // straight after a base condition. An original QTY of 5 yields " and QTY=5", and
                // an excluded or skipped field yields "".
                if (text != "")
                {
                    text = " and " + text;
                }
                return text;
            }
        }

        /// <summary>
        /// Reads key values from the row via getString and getInt, which the creator supplies, and
        /// asks LL for maximum numbers. Each Next* method adds 1 to the maximum it gets. If
        /// GetMaxPEda returns 3 for the row's PORDER, NextPEda gives 4.
        /// </summary>
        private sealed class KeyNumberCalculator
        {
            public DataRow row;

            public GridEditor owner;

            public Func<string, string> getString;

            public Func<string, int> getInt;

            public Func<int> getNewBan;

            public List<string> items;

            /// <summary>
            /// GetText, GetDecimal and GetInt read the row's current value as text. The last two
            /// convert that text through mmj.ConvD and mmj.ConvI.
            /// </summary>
            internal string GetText(string fieldName)
            {
                return row[fieldName].ToString();
            }

            internal decimal GetDecimal(string fieldName)
            {
                return owner.mmj.ConvD(row[fieldName].ToString());
            }

            internal int GetInt(string fieldName)
            {
                return owner.mmj.ConvI(row[fieldName].ToString());
            }

            internal int NextPEda()
            {
                return owner.LL.GetMaxPEda(getString("PORDER")) + 1;
            }

            internal int NextSEda()
            {
                return owner.LL.GetMaxSEda(getString("SORDER")) + 1;
            }

            internal int NextBEda()
            {
                return owner.LL.GetMaxBEda(getString("SEIBAN")) + 1;
            }

            internal int MaxIBan()
            {
                return owner.LL.GetMaxIBan1(getString("PORDER"), getInt("PEDA"));
            }

            internal int NextJEda()
            {
                return owner.LL.GetMaxJEda(getString("SEIBAN"), getInt("BEDA")) + 1;
            }

            internal int NextTeikJEda()
            {
                return owner.LL.GetMaxTeikJEda(getString("PCODE")) + 1;
            }

            internal int NextNEda()
            {
                return owner.LL.GetMaxNEda(getString("NNUM")) + 1;
            }

            /// <summary>
            /// Starts from the row's KBAN + 1. If no slip row uses that number yet for this
            /// PORDER/PEDA, it is returned at once.
            /// </summary>
            internal int FindFreeKBan()
            {
                int num = getInt("KBAN") + 1;
                if (owner.LL.GetInt("select count(PORDER) from " + AppGlobals.SlipTbl + " where " + owner.LL.MakePOrderEKStr(getString("PORDER"), getInt("PEDA"), num, "")) >= 1)
                {
                    // num2 is the highest KBAN in use. The gap search below runs only when SActTbl
                    // shows a positive JITU+JITU0 total for that highest number. Otherwise KBAN +
                    // 1 is returned even though a slip already uses it.
                    int num2 = owner.LL.GetMaxKBan(getString("PORDER"), getInt("PEDA"));
                    if (owner.LL.GetDcm("select sum(JITU+JITU0) from " + AppGlobals.SActTbl + " where " + owner.LL.MakePOrderEKStr(getString("PORDER"), getInt("PEDA"), num2, "")) > 0m)
                    {
                        // Checks each number from KBAN + 1 up to num2 - 1 and returns the first
                        // one with no slip. With KBAN 2, slips at 3, 4 and 6, and activity on 6,
                        // it checks 3 and 4 and returns 5.
                        for (int i = num; i < num2; i++)
                        {
                            if (owner.LL.GetInt("select count(PORDER) from " + AppGlobals.SlipTbl + " where " + owner.LL.MakePOrderEKStr(getString("PORDER"), getInt("PEDA"), i, "")) == 0)
                            {
                                num = i;
                                return num;
                            }
                        }
                        // -1 means every number between KBAN + 1 and the highest used KBAN is
                        // taken.
                        num = -1;
                    }
                }
                return num;
            }

            internal int FindPrevFreeKBan()
            {
                // Searches downward instead: KBAN - 1 is returned right away if no slip uses it.
                int num = getInt("KBAN") - 1;
                if (owner.LL.GetInt("select count(PORDER) from " + AppGlobals.SlipTbl + " where " + owner.LL.MakePOrderEKStr(getString("PORDER"), getInt("PEDA"), num, "")) >= 1)
                {
                    // Scans from KBAN - 2 down to 1 and stops at the first number without a slip.
                    // Zero is never checked. With KBAN 5 and slips at 4 and 3, the result is 2.
                    for (int num2 = num - 1; num2 > 0; num2--)
                    {
                        if (owner.LL.GetInt("select count(PORDER) from " + AppGlobals.SlipTbl + " where " + owner.LL.MakePOrderEKStr(getString("PORDER"), getInt("PEDA"), num2, "")) == 0)
                        {
                            num = num2;
                            return num;
                        }
                    }
                    // When every lower number is taken, getNewBan supplies the number. A negative
                    // result shows message 30028, and that negative value is still returned.
                    num = getNewBan();
                    if (num < 0)
                    {
                        owner.mmj.MsgS(MessageTranslator.TransMsg(30028));
                    }
                }
                return num;
            }

            /// <summary>
            /// AddToList adds only absent items and RemoveFromList removes only present ones, so
            /// items holds each string at most once when changed only through these two methods.
            /// </summary>
            internal void RemoveFromList(string item)
            {
                if (items.Contains(item))
                {
                    items.Remove(item);
                }
            }

            internal void AddToList(string item)
            {
                if (!items.Contains(item))
                {
                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// Parses a select list held in sql, which FindLastField shortens as it searches. Callers
        /// should read sql again after a call. isDistinct is set by ExtractField, and
        /// ParseCaseFields appends to fields.
        /// </summary>
        private sealed class WhereClauseParser
        {
            public string sql;

            public bool isDistinct;

            public GridEditor owner;

            public string whereText;

            public List<string> fields;

            /// <summary>
            /// Finds the last place where name stands as a whole select item name, comparing
            /// without case. A match must be preceded by a boundary (IsFieldBoundary) and followed
            /// by one (ClauseFieldMatcher.IsWordBoundary). It returns the index, or -1 with sql
            /// emptied when the list runs out.
            /// </summary>
            internal int FindLastField(string name)
            {
                ClauseFieldMatcher matcher = new ClauseFieldMatcher();
                matcher.parser = this;
                matcher.fieldName = name;
                Func<int, bool> isBoundary = IsFieldBoundary;
                Func<int, bool> isWordEnd = matcher.IsWordBoundary;
                int num;
                do
                {
                    num = sql.ToUpper().LastIndexOf(matcher.fieldName.ToUpper());
                    // A rejected match is cut off along with everything after it, and sql is then
                    // trimmed back to the previous top-level comma. The search resumes on the item
                    // before. Position 0 is accepted without checks.
                    while (num > 0 && (!isBoundary(num) || !isWordEnd(num)))
                    {
                        sql = sql.Remove(num);
                        num = sql.LastIndexOf(",");
                        int closePos = sql.LastIndexOf(")");
                        // A comma found before the last ')' may lie inside parentheses. The walk
                        // then moves back from that ')', starting at depth 1. It adds one for each
                        // ')' and subtracts one for each '(' until the matching '(' is dropped. In
                        // "a, f(b, c)" this skips the comma inside f(...) and finds the comma at
                        // index 1.
                        if (num != -1 && closePos != -1 && num < closePos)
                        {
                            int depth = 1;
                            string str = TextExtensions.Substr(sql, 0, closePos);
                            while (depth != 0 && TextExtensions.isNotNull(str))
                            {
                                if (str[str.Length - 1] == '(')
                                {
                                    depth--;
                                }
                                else if (str[str.Length - 1] == ')')
                                {
                                    depth++;
                                }
                                str = str.Remove(str.Length - 1);
                            }
                            // If the walk uses up all the text before the depth reaches 0, num
                            // keeps the comma found inside the group.
                            if (TextExtensions.isNotNull(str))
                            {
                                num = str.LastIndexOf(",");
                            }
                        }
                        // With no comma left, there is no earlier item to search, so sql is
                        // cleared and -1 is returned.
                        if (num < 0)
                        {
                            sql = "";
                            return -1;
                        }
                        sql = sql.Remove(num);
                        num = sql.ToUpper().LastIndexOf(matcher.fieldName.ToUpper());
                    }
                    // A match at index 0, or one passing both boundary tests, is returned to the
                    // caller, who passes it to ExtractField.
                    if (num <= 0 || (isBoundary(num) && isWordEnd(num)))
                    {
                        return num;
                    }
                    sql = sql.Remove(num);
                }
                while (sql != "");
                return -1;
            }

            /// <summary>
            /// Index 0 always counts as a boundary. Elsewhere the previous character must be '.',
            /// ',' or a space, so "t.QTY" and ", QTY" match QTY but "AQTY" does not.
            /// </summary>
            internal bool IsFieldBoundary(int pos)
            {
                if (pos == 0)
                {
                    return true;
                }
                string text = TextExtensions.Substr(sql, pos - 1, 1);
                return text == "." || text == "," || text == " ";
            }

            /// <summary>
            /// Returns the select item text that comes before pos. This is the expression ahead of
            /// a field name found by FindLastField.
            /// </summary>
            internal string ExtractField(int pos, bool checkBetumei)
            {
                // Text after "distinct" (8 characters) is the start of the list, and isDistinct
                // records the keyword. Without it the text starts at 0, so a first item with no
                // comma before it keeps any leading "select".
                int num = TextExtensions.Pos(sql.ToLower(), "distinct", false);
                if (num >= 0)
                {
                    num += 8;
                    isDistinct = true;
                }
                else
                {
                    num = 0;
                }
                // The same parenthesis walk as FindLastField skips commas inside function calls.
                // For "select a, sum(x) as TOT" with pos at TOT, the comma inside "sum(x" is
                // skipped and the result is " sum(x) as ".
                string text = TextExtensions.Substr(sql, num, pos - num);
                pos = text.LastIndexOf(",");
                int num2 = text.LastIndexOf(")");
                if (pos != -1 && num2 != -1 && pos < num2)
                {
                    int num3 = 1;
                    string str = TextExtensions.Substr(text, 0, num2);
                    while (num3 != 0 && TextExtensions.isNotNull(str))
                    {
                        if (str[str.Length - 1] == '(')
                        {
                            num3--;
                        }
                        else if (str[str.Length - 1] == ')')
                        {
                            num3++;
                        }
                        str = str.Remove(str.Length - 1);
                    }
                    if (TextExtensions.isNotNull(str))
                    {
                        pos = str.LastIndexOf(",");
                    }
                }
                text = TextExtensions.Substr(text, pos + 1);
                // This check applies only in DevelopMode. An extracted text equal to owner.Betumei
                // shows a message that includes Db.tName.
                if (checkBetumei && text == owner.Betumei && owner.mml.DevelopMode)
                {
                    owner.mmj.MsgS("LstMainTblField no List ga set sarete imasenn." + owner.Db.tName);
                }
                return text;
            }

            /// <summary>
            /// Rejects a value that starts with a quote or a digit, or with "cast(" followed by a
            /// quote or digit. Such text is a literal, not a field. The result is "&lt;ERR&gt;"
            /// plus a message showing whereText. value must be non-empty because value[0] is read
            /// first.
            /// </summary>
            internal string CheckValue(string value)
            {
                string text = value;
                int result = 0;
                // int.TryParse on a single character acts as a digit test. result is only needed
                // for the out argument.
                if (owner.mmj.ConvS(value[0]) == "'" || int.TryParse(owner.mmj.ConvS(value[0]), out result) || (value.Length > 5 && owner.mmj.ConvS(TextExtensions.Substr(value, 0, 5)) == "cast(" && (owner.mmj.ConvS(value[5]) == "'" || int.TryParse(owner.mmj.ConvS(value[5]), out result))))
                {
                    // Message 38555 replaces 38554 when the owner form's DPnlSort panel is
                    // visible.
                    string text2 = MessageTranslator.TransMsg(38554);
                    if (owner.OwnerFrm.DPnlSort.Visible)
                    {
                        text2 = MessageTranslator.TransMsg(38555);
                    }
                    text = "<ERR>";
                    owner.mmj.MsgS(text2 + "\r\n" + MessageTranslator.TransMsg(7847) + "=" + whereText);
                }
                return text;
            }

            /// <summary>
            /// Collects the result expressions of CASE text into fields and returns that same list.
            /// Each value runs from a " then " to the next " else " or " end". As CutStr is used
            /// here, it takes the text before a marker. So "case when a=1 then X else Y end" adds X
            /// and then Y.
            /// </summary>
            internal List<string> ParseCaseFields(string text)
            {
                while (TextExtensions.isNotNull(text))
                {
                    int thenPos = TextExtensions.Pos(text, " then ", true);
                    int elsePos = TextExtensions.Pos(text, " else ", true);
                    // Skips past every " then " that comes before the next " else ", leaving text
                    // at the current result value. If no " else " remains, its position is -1 and
                    // this loop does not run.
                    while (thenPos >= 0 && thenPos < elsePos)
                    {
                        owner.mmj.CutStr(" then ", ref text, true);
                        thenPos = TextExtensions.Pos(text, " then ", true);
                        elsePos = TextExtensions.Pos(text, " else ", true);
                    }
                    if (TextExtensions.isNotNull(text))
                    {
                        // A leading ')' left over from a closed nested parenthesis is removed
                        // before the value is cut.
                        if (text.StartsWith(")"))
                        {
                            text = owner.mmj.RemoveStart(text, 1);
                        }
                        elsePos = TextExtensions.Pos(text, " else ", true);
                        int endPos = TextExtensions.Pos(text, " end", true);
                        // If " end" comes before the next " else ", the value stops at " end", as
                        // when an inner CASE closes first. Otherwise it stops at " else ". Empty
                        // values are not added.
                        if (endPos >= 0 && endPos < elsePos)
                        {
                            string text3 = owner.mmj.CutStr(" end", ref text, true).Trim();
                            if (TextExtensions.isNotNull(text3))
                            {
                                fields.Add(text3);
                            }
                        }
                        else
                        {
                            string text4 = owner.mmj.CutStr(" else ", ref text, true).Trim();
                            if (TextExtensions.isNotNull(text4))
                            {
                                fields.Add(text4);
                            }
                        }
                    }
                    thenPos = TextExtensions.Pos(text, " then ", true);
                    elsePos = TextExtensions.Pos(text, " else ", true);
                    // When no " then " or " else " is left, the rest of the text up to " end" is
                    // the final value, and the loop ends.
                    if (thenPos < 0 && elsePos < 0 && TextExtensions.isNotNull(text))
                    {
                        fields.Add(owner.mmj.CutStr(" end", ref text, true));
                        break;
                    }
                }
                return fields;
            }
        }

        /// <summary>
        /// Shares its parser's sql through the parser field and tests what follows a match of
        /// fieldName in it.
        /// </summary>
        private sealed class ClauseFieldMatcher
        {
            public string fieldName;

            public WhereClauseParser parser;

            /// <summary>
            /// Returns true when the match ends the text or is followed by ',' or '\r'.
            /// </summary>
            internal bool IsWordBoundary(int pos)
            {
                if (pos + fieldName.Length == parser.sql.Length)
                {
                    return true;
                }
                string text = TextExtensions.Substr(parser.sql, pos + fieldName.Length, 1);
                // After a space, the item from the match up to its comma, or to the end, is
                // checked for "as". Any occurrence rejects the match, including "as" inside
                // another word. So "QTY as Q" is not a match for QTY.
                if (text == " ")
                {
                    string text2 = TextExtensions.Substr(parser.sql, pos, parser.sql.Length);
                    int num = TextExtensions.Pos(text2.ToLower(), ",");
                    if (num >= 0)
                    {
                        // num is an index into text2, which starts at pos, so here it is used as
                        // the length that ends the item at its comma.
                        text2 = TextExtensions.Substr(parser.sql, pos, num);
                    }
                    num = TextExtensions.Pos(text2.ToLower(), "as");
                    if (num >= 0)
                    {
                        return false;
                    }
                    return true;
                }
                return text == "," || text == "\r";
            }
        }
    }
    /// <summary>
    /// Holds one screen's query flags and clause pieces. All string fields start as "" rather than
    /// null, so concatenation never sees null from these defaults.
    /// </summary>
    public class QueryState
    {
        /// <summary>
        /// 明細部をワークデータにコピーするのを判定する
        /// </summary>
        public bool _SkipValidateFlg;

        /// <summary>
        /// 画面がクローズしたいフラグ
        /// </summary>
        public bool _FrmClosingNGFlg;

        /// <summary>
        /// 自動更新をスキップするフラグ
        /// </summary>
        public bool _SkipDataKoushinFlg;

        /// <summary>
        /// 明細を表示しない
        /// </summary>
        public bool _SkipMeisaiHyoujiFlg;

        /// <summary>
        /// イベントの開始フラグ
        /// </summary>
        public bool _StartEvent;

        /// <summary>
        /// 「コピー登録」や「複写登録」指示時のフラグ
        /// </summary>
        public bool _IsAfterCopy;

        public string _WhereBunStr = "";

        /// <summary>
        /// Starts as a condition that no row satisfies, so a query run before a real condition is
        /// set returns no rows.
        /// </summary>
        public string _NowWhereStr = "WHERE 1=2";

        public string _HeaderWhereStr = "";

        public string _OrgHeaderWhereStr = "";

        public string _OrgHeaderWhereField = "";

        public string _MinyuuryokuWhereStr = "";

        public string _OrgMinyuuryokuWhereStr = "";

        public string _WithActStr = "";

        public string _SelectActStr = "";

        public string _FromActStr = "";

        public string _WhereActStr = "";

        public string _GroupByActStr = "";

        public string _OrderByActStr = "";

        public string _OrderByPrintStr = "";
    }
    /// <summary>
    /// Wraps one DataRow and reads current and original values by index or column name. Field types
    /// come from Database, which defaults to AppGlobals.LL.
    /// </summary>
    public class RowAccessor
    {
        private DataRow row;

        public InventoryCalculator Database = AppGlobals.LL;

        /// <summary>
        /// Maps null to "" and anything else to its ToString. Changed compares with this, so DBNull
        /// and an empty string count as equal.
        /// </summary>
        private Func<object, string> valueToString = o => o == null ? "" : o.ToString();

        /// <summary>
        /// 値を保持するフィールドの構造体
        /// </summary>
        public struct FieldVal
        {
            /// <summary>
            /// フィールド名
            /// </summary>
            public string FiledName;

            /// <summary>
            /// 元の値
            /// </summary>
            public object OrgVal;

            /// <summary>
            /// 新しい値
            /// </summary>
            public object NewVal;

            /// <summary>
            /// フィールドタイプ
            /// </summary>
            public TFieldType FieldType;
        }

        /// <summary>
        /// The row is kept by reference, so every getter and setter works directly on the caller's
        /// DataRow.
        /// </summary>
        public RowAccessor(DataRow _DR)
        {
            row = _DR;
        }

        /// <summary>
        /// 列の数
        /// </summary>
        public int Count
        {
            get
            {
                return row.Table.Columns.Count;
            }
        }

        /// <summary>
        /// 列名称
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string FieldName(int i)
        {
            return row.Table.Columns[i].ColumnName;
        }

        /// <summary>
        /// 値を取得する
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public FieldVal GetVal(int i)
        {
            // An index at or past Count gives a default FieldVal with null name and values. This
            // overload reads Original in every row state, and DataRow throws for a row without
            // one.
            if (i < Count)
            {
                FieldVal result = default(FieldVal);
                result.FiledName = FieldName(i);
                result.FieldType = FieldType(i);
                result.NewVal = row[i, DataRowVersion.Current];
                result.OrgVal = row[i, DataRowVersion.Original];
                return result;
            }
            return default(FieldVal);
        }

        /// <summary>
        /// 値を取得する
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public FieldVal GetVal(string fld)
        {
            FieldVal result = default(FieldVal);
            result.FiledName = fld;
            result.FieldType = FieldType(fld);
            // An added row has no Original version, so Current fills both values. Changed-style
            // comparisons on such a row then see no difference.
            if (row.RowState == DataRowState.Added)
            {
                result.NewVal = row[fld, DataRowVersion.Current];
                result.OrgVal = row[fld, DataRowVersion.Current];
            }
            else
            {
                result.NewVal = row[fld, DataRowVersion.Current];
                result.OrgVal = row[fld, DataRowVersion.Original];
            }
            return result;
        }

        /// <summary>
        /// 値をセットする
        /// </summary>
        /// <param name="i"></param>
        /// <param name="fv"></param>
        public void SetVal(int i, FieldVal fv)
        {
            // Only NewVal is written. OrgVal and FieldType in the struct are ignored, and DataRow
            // keeps the original until AcceptChanges.
            row[i] = fv.NewVal;
        }

        /// <summary>
        /// 値をセットする
        /// </summary>
        /// <param name="fv"></param>
        public void SetVal(FieldVal fv)
        {
            row[fv.FiledName] = fv.NewVal;
        }

        /// <summary>
        /// 新しい値を取得する
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public object NewVal(int i)
        {
            if (i < Count)
            {
                return row[i, DataRowVersion.Current];
            }
            return null;
        }

        /// <summary>
        /// 新しい値を取得する
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public object NewVal(string fld)
        {
            return row[fld, DataRowVersion.Current];
        }

        /// <summary>
        /// 新しい値をセットする
        /// </summary>
        /// <param name="i"></param>
        /// <param name="obj"></param>
        public void SetNew(int i, object obj)
        {
            row[i] = obj;
        }

        /// <summary>
        /// 新しい値をセットする
        /// </summary>
        /// <param name="fld"></param>
        /// <param name="obj"></param>
        public void SetNew(string fld, object obj)
        {
            row[fld] = obj;
        }

        /// <summary>
        /// 古い値を取得する
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public object OrgVal(int i)
        {
            if (i < Count)
            {
                return row[i, DataRowVersion.Original];
            }
            return null;
        }

        /// <summary>
        /// 古い値を取得する
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public object OrgVal(string fld)
        {
            return row[fld, DataRowVersion.Original];
        }

        /// <summary>
        /// 値が変更されているかどうか
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public bool Changed(int i)
        {
            // Compares the string forms of both versions, so 5 and "5" count as unchanged. A row
            // without an original version throws.
            return valueToString(row[i, DataRowVersion.Original]) != valueToString(row[i, DataRowVersion.Current]);
        }

        /// <summary>
        /// 値が変更されているかどうか
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public bool Changed(string fld)
        {
            return valueToString(row[fld, DataRowVersion.Original]) != valueToString(row[fld, DataRowVersion.Current]);
        }

        /// <summary>
        /// フィールドタイプを取る
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public TFieldType FieldType(int i)
        {
            // Both FieldType overloads pass the DataColumn to Database.GetFieldType. An unknown
            // name or index fails in the column lookup.
            return Database.GetFieldType(row.Table.Columns[i]);
        }

        /// <summary>
        /// フィールドタイプを取る
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public TFieldType FieldType(string fld)
        {
            return Database.GetFieldType(row.Table.Columns[fld]);
        }
    }
    /// <summary>
    /// フィルタ条件画面の条件値部分用
    /// ListBoxに格納するため、このクラスが必要
    /// </summary>
    public class ListFilterItem
    {
        /// <summary>
        /// 表示文字列格納
        /// </summary>
        private string itemDisp;

        /// <summary>
        /// Tab-separated form of the item (field, value, condition, 0 or 1), kept separately from
        /// the padded display text.
        /// </summary>
        private string itemValue;

        /// <summary>
        /// フィールド
        /// </summary>
        public string fld;

        /// <summary>
        /// 値
        /// </summary>
        public string val;

        /// <summary>
        /// 条件
        /// </summary>
        public string jouken;

        /// <summary>
        /// is not フラグ
        /// </summary>
        public bool isNot;

        /// <summary>
        /// Convert.ToInt32 on the bool gives 1 for isNot and 0 otherwise. This number is what
        /// ItemValue stores.
        /// </summary>
        private int notFlag;

        public string ItemDisp
        {
            get
            {
                return itemDisp;
            }
            set
            {
                itemDisp = value;
            }
        }

        public string ItemValue
        {
            get
            {
                return itemValue;
            }
            set
            {
                itemValue = value;
            }
        }

        /// <summary>
        /// フィールド部分の表示バイト数を求める
        /// </summary>
        public int fldByteLen
        {
            get
            {
                return GetByteLen(fld);
            }
        }

        /// <summary>
        /// 値部分の表示バイト数を求める
        /// </summary>
        public int valByteLen
        {
            get
            {
                return GetByteLen(val);
            }
        }

        /// <summary>
        /// 条件部分の表示バイト数を求める
        /// </summary>
        public int joukenByteLen
        {
            get
            {
                return GetByteLen(jouken);
            }
        }

        /// <summary>
        /// Fills the public fields and builds both strings. fld "A", val "1", jouken "=" and isNot
        /// false give ItemDisp "A    1    =    " and ItemValue "A\t1\t=\t0".
        /// </summary>
        public ListFilterItem(string _fld, string _val, string _jouken, bool _isNot)
        {
            fld = _fld;
            val = _val;
            jouken = _jouken;
            isNot = _isNot;
            notFlag = Convert.ToInt32(_isNot);
            string str = "  ";
            if (_isNot)
            {
                // "×" marks a negated condition at the end of the display text. Without it the
                // display ends in two spaces.
                str = "×   ";
            }
            ItemDisp = _fld + "    " + _val + "    " + _jouken + "  " + str;
            ItemValue = _fld + "\t" + _val + "\t" + _jouken + "\t" + notFlag;
        }

        /// <summary>
        /// 表示文字列を編集して作る
        /// </summary>
        /// <param name="fldByteLen"></param>
        /// <param name="valByteLen"></param>
        /// <param name="joukenByteLen"></param>
        /// <returns></returns>
        public string FormatItemDisp(int fldByteLen, int valByteLen, int joukenByteLen)
        {
            // Rebuilds ItemDisp with each part padded to the given display widths, so items line
            // up in a list box when all of them use the same widths. Parts wider than their width
            // are kept whole.
            string str = "  ";
            if (isNot)
            {
                str = "×   ";
            }
            ItemDisp = PadToLength(fld, fldByteLen) + "  " + PadToLength(val, valByteLen) + "  " + PadToLength(jouken, joukenByteLen) + "  " + str;
            return ItemDisp;
        }

        /// <summary>
        /// 表示バイト数を求める
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private int GetByteLen(string s)
        {
            // Counts display width after removing CRLF pairs: 1 for each character IsHankaku
            // accepts and 2 for every other character. "Aあ" counts 3.
            int num = 0;
            string text = s.Replace("\r\n", "");
            for (int i = 0; i < text.Length; i++)
            {
                if (IsHankaku(text[i].ToString()))
                {
                    num++;
                }
                else
                {
                    num += 2;
                }
            }
            return num;
        }

        /// <summary>
        /// 指定長に満たない場合には、あま分を半角空白で埋めます
        /// </summary>
        /// <param name="s"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private string PadToLength(string s, int len)
        {
            int num = GetByteLen(s);
            int num2 = len - num;
            // Pads with half-width spaces only. fld "AB" with width 5 becomes "AB   ", and longer
            // text is never cut.
            if (num2 > 0)
            {
                return s + new string(' ', num2);
            }
            return s;
        }

        /// <summary>
        /// 半角文字のチェック
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool IsHankaku(string s)
        {
            // Accepts printable ASCII from space to '~' and the half-width katakana range ｦ to ﾟ.
            // A new Regex is built on each call.
            return new System.Text.RegularExpressions.Regex("^[ -~ｦ-ﾟ]+$").IsMatch(s);
        }
    }
    public class FieldValueStore
    {
        /// <summary>
        /// 値を保持するフィールドの構造体
        /// </summary>
        public struct FieldVal
        {
            /// <summary>
            /// フィールド名
            /// </summary>
            public string FiledName;

            /// <summary>
            /// 元の値
            /// </summary>
            public object OrgVal;

            /// <summary>
            /// 新しい値
            /// </summary>
            public object NewVal;

            /// <summary>
            /// フィールドタイプ
            /// </summary>
            public TFieldType FieldType;
        }

        /// <summary>
        /// Maps each key to its position in values, so lookups go through the dictionary and
        /// entries keep their insertion order in the list.
        /// </summary>
        private Dictionary<string, int> indexes = new Dictionary<string, int>();

        private List<FieldVal> values = new List<FieldVal>();

        /// <summary>
        /// アイテム数
        /// </summary>
        public int Count
        {
            get
            {
                return indexes.Count;
            }
        }

        /// <summary>
        /// 保持しているデータを消去する
        /// </summary>
        public void Clear()
        {
            indexes.Clear();
            values.Clear();
        }

        /// <summary>
        /// データが存在するか
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key)
        {
            return indexes.ContainsKey(key);
        }

        /// <summary>
        /// データを追加する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        public void Add(string key, FieldVal obj)
        {
            // The key must be new. Dictionary.Add throws ArgumentException on a duplicate, and Set
            // is the path that replaces an existing entry.
            values.Add(obj);
            indexes.Add(key, values.Count - 1);
        }

        /// <summary>
        /// データを取得する
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public FieldVal Get(string key)
        {
            // A missing key gives default(FieldVal), with null name and values, rather than an
            // exception.
            if (indexes.ContainsKey(key))
            {
                return values[indexes[key]];
            }
            return default(FieldVal);
        }

        /// <summary>
        /// データを更新する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        public void Set(string key, FieldVal obj)
        {
            // An existing key keeps its position and has its value replaced. A new key is appended
            // through Add.
            if (indexes.ContainsKey(key))
            {
                values[indexes[key]] = obj;
            }
            else
            {
                Add(key, obj);
            }
        }
    }
}

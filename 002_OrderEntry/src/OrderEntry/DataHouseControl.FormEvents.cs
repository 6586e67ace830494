/*
 * Computes user-defined calculated columns for grid rows and colors status columns in the same
 * pass. LoadUserSql parses UserSQLStr into UserSQLList, and CallCalcFields reads those entries, so
 * the templates only take effect after LoadUserSql has run. For each row, CallCalcFields
 * substitutes the row's cell values into each template, runs the result as SQL, and stores the
 * result in the cell. It can also write that value back to the table. The calcSuspended field
 * stops a nested pass while the method restores the scroll position. The remaining members forward
 * events to private handler fields, or forward property access to Database and the shared Flags
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Data.OracleClient;
using System.Reflection;
using System.Resources;

using Microsoft.Win32;
using AlneNix;
using AppGlobals = AlneNix.AppGlobals;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        #region イベント
        /// <summary>
        /// Handlers get a half-open row range: rows from RowStrt up to, but not including, RowEnd,
        /// matching the loop below.
        /// </summary>
        public delegate void CalcFieldEvent(OrderGrid grid, int RowStrt, int RowEnd, DataRowEditor Db);

        /// <summary>
        /// By default only the rows on screen are recalculated; DoAll widens the range to every
        /// grid row.
        /// </summary>
        public void CallCalcFields(bool DoAll = false)
        {
            // calcSuspended is set around the scroll restore further down, so a nested call made
            // during that restore returns without doing anything.
            if (calcSuspended) return;

            if (Database != null && Database.ExistRecord)
            {
                List<string> NumFlds = new List<string>();
                int RowStrt = this.Grid.FirstDisplayedScrollingRowIndex;
                // DisplayedRowCount(true) also counts a partly visible last row. For example, a
                // first displayed row of 10 with 8 rows shown gives rows 10 to 17.
                int RowEnd = RowStrt + this.Grid.DisplayedRowCount(true);

                if (DoAll)
                {
                    // RowCount is used as an exclusive end, so the last processed index is
                    // RowCount - 1.
                    RowStrt = 0; RowEnd = this.Grid.RowCount;
                }
                // RowEnd is negative when nothing is displayed (first index -1 plus a count of 0).
                // In that case the backing table is cleared, but only when the owner is the same
                // object as TranReadForm.MainForm.
                if (RowEnd < 0 && TextExtensions.isNotNull(this.OwnerFrm) && (object)this.OwnerFrm == (object)TranReadForm.MainForm)
                {
                    Database.Table.Clear();
                }

                // With no displayed rows, the external handler, the calculations and the coloring
                // are all skipped.
                if (RowEnd >= 0)
                {
                    // The external handler runs before the built-in templates and sees the same
                    // row range.
                    if (On_CalcFields != null) On_CalcFields(this.Grid, RowStrt, RowEnd, this.Database);  //外部用入り口
                    string ResValStr;
                    Type ValType;

                    // This table definition supplies the table type, field defaults and user-field
                    // flags that are checked below.
                    TxTable Table = AppStartup.Teigi.GetTable(this.Database.tName);
                    // An out-of-range current index is reset to 0 before the current row's state
                    // is read.
                    if (Database.CurrentIndex > Database.Table.Rows.Count - 1) Database.CurrentIndex = 0;
                    // This flag describes the current record, not row j, yet it gates write-back
                    // for every row in the pass.
                    bool CurrNotChg = Database.Table.Rows[Database.CurrentIndex].RowState == DataRowState.Unchanged;

                    for (int j = RowStrt; j < RowEnd; j++)
                    {
                        // Grid rows map to DataTable rows through GetDtRowIndex; a negative result
                        // means the grid row is skipped entirely.
                        int dtRowIndex = Grid.GetDtRowIndex(j);
                        if (dtRowIndex >= 0)
                        {
                            if (TextExtensions.isNotNull(UserSQLStr))
                            {
                                string SQLStr, ValStr; bool UpdateFlg = false;
                                // The row state is captured before any writes so that only rows
                                // that started Unchanged are accepted again afterwards.
                                DataRowState RowStBefore = Database.Table.Rows[dtRowIndex].RowState;

                                // Each key is the target column name, and each value holds the SQL
                                // template plus the placeholders it uses.
                                foreach (KeyValuePair<string, TUserSQL> item in UserSQLList)
                                {
                                    TUserSQL Temp = item.Value;
                                    SQLStr = Temp.SQLStr;
                                    // Write-back is allowed only for Table or TempTable
                                    // definitions that contain the field as a user field, and only
                                    // while the current record is unchanged.
                                    UpdateFlg = TextExtensions.In(Table.TableType, TTableType.Table, TTableType.TempTable) && Table._fields.ContainsKey(item.Key)
                                              && CurrNotChg && Table.GetField(item.Key).isUserField;
                                    foreach (TFld_Type Tf in Temp.OkikaeList)
                                    {
                                        // Each "[FIELD]" placeholder is replaced with that row's
                                        // cell text. Strings are always quoted. Numeric text stays
                                        // bare only if it parses under the invariant culture, so
                                        // "1,234.5" is inserted as 1234.5 while "abc" is quoted.
                                        if (Tf.fType == AppGlobals.TFieldType.ftString) ValStr = Sql.QuoteValue(Grid.GetGridStr(Tf.Fld, j));  //文字列は囲む
                                        else ValStr = ToSqlNumericLiteral(Grid.GetGridStr(Tf.Fld, j));
                                        // Replace substitutes every occurrence of the same
                                        // placeholder, so a field used twice in a template gets
                                        // the same value twice.
                                        SQLStr = SQLStr.Replace("[" + Tf.Fld + "]", ValStr);
                                    }

                                    // The column's value type, read through the current row's
                                    // cell, decides both the default comparison and the conversion
                                    // of the result.
                                    ValType = Grid.CurrentRow.Cells[item.Key].ValueType;
                                    bool ChkDefault = false;
                                    // A value is computed only when the cell is empty, the field
                                    // is undefined, or the cell still equals the field default.
                                    // Otherwise the existing cell value is kept. For example, with
                                    // a default of 0, a cell holding 0 is recalculated but a cell
                                    // holding 5 is left alone.
                                    if (!Table._fields.ContainsKey(item.Key) || Grid[item.Key, j].Value == null 
                                        || TextExtensions.isNull(Grid[item.Key, j].Value.ToString().Trim()))
                                    {
                                        ChkDefault = true;
                                    }
                                    else if (TextExtensions.In(ValType, typeof(int), typeof(decimal), typeof(double)))
                                        ChkDefault = (Messenger.ConvD(Grid[item.Key,j].Value) == Messenger.ConvD(Table.GetField(item.Key).DefaultVal));
                                    else
                                        ChkDefault = (Grid[item.Key, j].Value.ToString().Trim().Equals(Messenger.ConvS(Table.GetField(item.Key).DefaultVal)));
                                    if (ChkDefault)
                                    {                                      
                                        // The substituted expression is executed and its result
                                        // comes back as a string.
                                        ResValStr = Sql.GetStr(SQLStr);     //項目名置換変換された式をSQLで実行
                                        string wh = "";

                                        int pos;
                                        // SetTpFromList reports pos. When pos is 0, the column is
                                        // treated as a candidate for the alignment handling below.
                                        SetTpFromList(item.Key, out pos);

                                        // Candidates are collected only from the first row of the
                                        // range, and each column is added once.
                                        if (pos == 0 && (j == RowStrt) && !NumFlds.Contains(item.Key))
                                        {
                                            NumFlds.Add(item.Key);
                                        }
                                        decimal decChk;
                                        // A non-empty result that is not a decimal switches the
                                        // column to left alignment and drops it from the
                                        // right-align list. This check runs on every row, so a
                                        // text value on any row counts. For example, "Mon" aligns
                                        // left, while "12" leaves the column as a candidate.
                                        if (pos == 0 && !decimal.TryParse(ResValStr.ToString(), out decChk)
                                            && TextExtensions.isNotNull(ResValStr))
                                        {
                                            //文字列の時は左寄せにする(曜日取得するために、一行目だけのチェックはやめる)
                                            if (Grid.Columns[item.Key].DefaultCellStyle.Alignment != DataGridViewContentAlignment.BottomLeft && Grid.Columns[item.Key].Visible)
                                            {
                                                // The matching detail editor, if one exists, gets
                                                // the same left alignment so the panel agrees with
                                                // the grid.
                                                EditDbControl ed = FindEditDb(item.Key);
                                                if (TextExtensions.isNotNull(ed))
                                                {
                                                    ed.EditDbEdt0.TextAlign = HorizontalAlignment.Left;
                                                }
                                                Grid.Columns[item.Key].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
                                            }
                                            NumFlds.Remove(item.Key);
                                        }

                                        // The WHERE clause is built from the primary key of this
                                        // row and appended to each UPDATE.
                                        if (UpdateFlg)
                                        {
                                            //カレント行の条件式を作成
                                            wh = Database.MakeWhereByPrimaryKey(false, Database.Table.Rows[dtRowIndex], "", false);
                                        }
                                        
                                        // Each branch stores the converted value in the cell and,
                                        // when automatic write-back is on, writes the same
                                        // converted value to the database.
                                        if(ValType == typeof(int)){
                                            Grid[item.Key,j].Value = Messenger.ConvI(ResValStr);  //戻り値をセルにNumericとして格納
                                            if (ConfigSettings.WriteUserFieldAuto && UpdateFlg)
                                            {
                                                Sql.ExeSQLNoInputDate("update " + Database.tName + " set " + item.Key + "=" + Messenger.ConvI(ResValStr).ToString() + wh);
                                            }
                                        }
                                        else if (ValType == typeof(decimal))
                                        {
                                            Grid[item.Key,j].Value = Messenger.ConvD(ResValStr);  //戻り値をセルにNumericとして格納
                                            if (ConfigSettings.WriteUserFieldAuto && UpdateFlg)
                                            {
                                                Sql.ExeSQLNoInputDate("update " + Database.tName + " set " + item.Key + "=" + Messenger.ConvD(ResValStr).ToString() + wh);
                                            }
                                        }
                                        else if (ValType == typeof(double))
                                        {
                                            Grid[item.Key,j].Value = Messenger.ConvDbl(ResValStr);  //戻り値をセルにNumericとして格納
                                            if (ConfigSettings.WriteUserFieldAuto && UpdateFlg)
                                            {
                                                Sql.ExeSQLNoInputDate("update " + Database.tName + " set " + item.Key + "=" + Messenger.ConvDbl(ResValStr).ToString() + wh);
                                            }
                                        }
                                        else
                                        {
                                            Grid[item.Key,j].Value = Messenger.ConvS(ResValStr);
                                            if (ConfigSettings.WriteUserFieldAuto && UpdateFlg)
                                            {
                                                // String results are quoted for the UPDATE
                                                // statement, whereas the numeric branches write the
                                                // converted number bare.
                                                Sql.ExeSQLNoInputDate("update " + Database.tName + " set " + item.Key + "=" + Sql.QuoteValue(ResValStr) + wh);
                                            }
                                        }
                                    }
                                }
                                // UpdateFlg here holds the value set for the last template entry
                                // in the loop above.
                                if (ConfigSettings.WriteUserFieldAuto && UpdateFlg)  //参照中のﾚｺｰﾄの場合はｶﾚﾝﾄ行を更新しておく
                                {
                                    int FirstRow = this.Grid.FirstDisplayedScrollingRowIndex;
                                    // Rows that were Added or Modified before the pass keep their
                                    // pending state. Only rows that started Unchanged are marked
                                    // clean again, so the value just written does not show as a
                                    // local edit.
                                    if (RowStBefore == DataRowState.Unchanged) Database.Table.Rows[dtRowIndex].AcceptChanges();  //追加行は除く
                                    /*フォーカス位置の保持*/
                                    calcSuspended = true;
                                    // The scroll position saved above is put back while
                                    // calcSuspended blocks a nested calculation.
                                    this.Grid.FirstDisplayedScrollingRowIndex = FirstRow;
                                    calcSuspended = false;
                                    /*フォーカス位置の保持*/
                                }
                            }
                            //parameter、規格コンで使用している場合がありそうなのでこのまま
                            if (FukusuuPos >= 0 && TextExtensions.NotIn(Database.GetInt("DOFUKUSUU", dtRowIndex), 0) && Grid.Columns.Contains(AppGlobals.FukusuuFld))
                            {
                                // Rows with a nonzero DOFUKUSUU get FukusuuColor text in the flag
                                // column, provided that column exists.
                                Grid[AppGlobals.FukusuuFld, j].Style.ForeColor = AppGlobals.FukusuuColor;
                            }
                            // This color applies only when DOFUKUSUU is one of the values in
                            // NextBumoSet.
                            if (NextBumoPos >= 0 && TextExtensions.In(Database.GetInt("DOFUKUSUU", dtRowIndex), AppGlobals.NextBumoSet) && Grid.Columns.Contains(AppGlobals.NextBumoFld))
                            {
                                Grid[AppGlobals.NextBumoFld, j].Style.ForeColor = AppGlobals.NextBumoColor;
                            }
                            // A nonzero DORIREKIKO colors the history column; the next check
                            // applies the same rule to the K-prefixed history column.
                            if (KoRirekiPos >= 0 && Database.GetInt("DORIREKIKO", dtRowIndex) != 0 && Grid.Columns.Contains(AppGlobals.RirekiFld))
                            {
                                Grid[AppGlobals.RirekiFld, j].Style.ForeColor = AppGlobals.KoRirekiColor;
                            }
                            if (KKoRirekiPos >= 0 && Database.GetInt("DORIREKIKO", dtRowIndex) != 0 && Grid.Columns.Contains(AppGlobals.KRirekiFld))
                            {
                                Grid[AppGlobals.KRirekiFld, j].Style.ForeColor = AppGlobals.KoRirekiColor;
                            }
                            // A nonzero LINKSLIP colors both link columns, each checked separately
                            // for presence.
                            if (LinkSlipPos >= 0 && TextExtensions.NotIn(Database.GetInt("LINKSLIP", dtRowIndex), 0) && Grid.Columns.Contains(AppGlobals.LinkFld))
                            {
                                Grid[AppGlobals.LinkFld, j].Style.ForeColor = AppGlobals.LinkSlipColor;
                            }
                            if (KLinkSlipPos >= 0 && TextExtensions.NotIn(Database.GetInt("LINKSLIP", dtRowIndex), 0) && Grid.Columns.Contains(AppGlobals.KLinkFld))
                            {
                                Grid[AppGlobals.KLinkFld, j].Style.ForeColor = AppGlobals.LinkSlipColor;
                            }
                            // When KVOL0 is present, HVOL is compared with KVOL0; otherwise it is
                            // compared with KVOL. For example, HVOL 3 against KVOL0 5 gives
                            // MihikiSeibColor whenever DOSEIBAN is nonzero.
                            if (SeibPos >= 0 && Grid.Columns.Contains(AppGlobals.SeibanFld))
                            {
                                int DOSEIBAN = Database.GetInt("DOSEIBAN", dtRowIndex);
                                if (KVol0Pos >= 0 && DOSEIBAN != 0)
                                {
                                    decimal _HVOL = Database.GetDcm("HVOL", dtRowIndex), _KVOL0 = Database.GetDcm("KVOL0", dtRowIndex);
                                    if (_HVOL < _KVOL0)
                                    {
                                        Grid[AppGlobals.SeibanFld, j].Style.ForeColor = AppGlobals.MihikiSeibColor;
                                    }
                                }
                                else if (KVolPos >= 0 && DOSEIBAN != 0)
                                {
                                    decimal _HVOL = Database.GetDcm("HVOL", dtRowIndex), _KVOL = Database.GetDcm("KVOL", dtRowIndex);
                                    if (_HVOL < _KVOL)
                                    {
                                        Grid[AppGlobals.SeibanFld, j].Style.ForeColor = AppGlobals.MihikiSeibColor;
                                    }
                                }
                                //既存の色をここで上書きすると未引き１が全部白字になってしまう
                                if (Grid[AppGlobals.SeibanFld, j].Style.ForeColor != AppGlobals.MihikiSeibColor)
                                {
                                    // The set-based colors are applied only when the shortfall
                                    // color was not set, so they never replace it.
                                    if (TextExtensions.In(DOSEIBAN, AppGlobals.bs_SeibanSet))
                                    {
                                        Grid[AppGlobals.SeibanFld, j].Style.ForeColor = AppGlobals.SeibanColor;
                                    }
                                    else if (TextExtensions.In(DOSEIBAN, 1))
                                    {
                                        Grid[AppGlobals.SeibanFld, j].Style.ForeColor = AppGlobals.FSeibanColor;
                                    }
                                }
                            }
                            if (KSeibPos >= 0 && Grid.Columns.Contains(AppGlobals.KSeibanFld))
                            {
                                // The K-prefixed seiban column follows the same DOSEIBAN rules but
                                // has no volume comparison.
                                int DOSEIBAN = Database.GetInt("DOSEIBAN", dtRowIndex);
                                if (TextExtensions.In(DOSEIBAN, AppGlobals.bs_SeibanSet))
                                {
                                    Grid[AppGlobals.KSeibanFld, j].Style.ForeColor = AppGlobals.SeibanColor;
                                }
                                else if (TextExtensions.In(DOSEIBAN, 1))
                                {
                                    Grid[AppGlobals.KSeibanFld, j].Style.ForeColor = AppGlobals.FSeibanColor;
                                }
                            }
                            // A nonzero KBAN colors each KBAN column independently; both checks
                            // first confirm that the KBAN field exists.
                            if (KBanPos2 >= 0 && Database.FieldExist("KBAN") && TextExtensions.NotIn(Database.GetInt("KBAN", dtRowIndex), 0) && Grid.Columns.Contains(AppGlobals.KBan2Fld))
                            {
                                Grid[AppGlobals.KBan2Fld, j].Style.ForeColor = AppGlobals.KBanColor2;
                            }
                            if (KBanPos1 >= 0 && Database.FieldExist("KBAN") && TextExtensions.NotIn(Database.GetInt("KBAN", dtRowIndex), 0) && Grid.Columns.Contains(AppGlobals.KBan1Fld))
                            {
                                Grid[AppGlobals.KBan1Fld, j].Style.ForeColor = AppGlobals.KBanColor1;
                            }
                            // Any process value other than "NONE" gets a background color, not a
                            // text color. This check also requires the KBAN field to exist.
                            if(KouteiPos >= 0 && Database.FieldExist("KBAN") && Database.GetStr(AppGlobals.KouteiFld, dtRowIndex) != "NONE" && Grid.Columns.Contains(AppGlobals.KouteiFld))
                            {
                                Grid[AppGlobals.KouteiFld, j].Style.BackColor = AppGlobals.KouteiColor;
                            }
                            // Only the form named QZaikAct colors this column, and only when SA is
                            // nonzero.
                            if (FrmName == "QZaikAct" && Database.FieldExist("SA") && TextExtensions.NotIn(Database.GetDcm("SA", dtRowIndex),0) && Grid.Columns.Contains(AppGlobals.ZaikActFld))
                            {
                                Grid[AppGlobals.ZaikActFld, j].Style.ForeColor = AppGlobals.SaColor;
                            }

                            //入力者名表示
                            if (ConfigSettings.DispUserName)
                            {
                                string FName = "INPUTUSER";
                                if (Database.FieldExist(FName))
                                {
                                    // The stored user code is replaced with the display name from
                                    // AllUserNameList. Entries that map to themselves are skipped.
                                    string fld = Database.GetStr(FName, dtRowIndex);
                                    if (AppGlobals.AllUserNameList.ContainsKey(fld) && AppGlobals.AllUserNameList[fld] != fld)
                                    {
                                        // The row state is saved so that a row which was clean
                                        // before the name swap can be accepted again and does not
                                        // look edited.
                                        DataRowState Srs = Database.Table.Rows[dtRowIndex].RowState; 
                                        Database.SetVal(FName, AppGlobals.AllUserNameList[fld], dtRowIndex);
                                        if (TextExtensions.In(Srs,DataRowState.Unchanged) && TextExtensions.In(Database.Table.Rows[dtRowIndex].RowState, DataRowState.Modified))
                                        {
                                            Database.Table.Rows[dtRowIndex].AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Columns that remain here produced numeric results on the first row, and no
                    // row produced text, so they are right aligned in both the grid and the
                    // editor.
                    foreach (string Itm in NumFlds)
                    {
                        if (Grid.Columns[Itm].Visible)
                        {
                            EditDbControl ed = FindEditDb(Itm, false);
                            if (TextExtensions.isNotNull(ed))
                            {
                                ed.EditDbEdt0.TextAlign = HorizontalAlignment.Right;
                            }
                            Grid.Columns[Itm].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty or null input is returned unchanged, so an empty placeholder becomes nothing in
        /// the SQL. Text that parses as a number, including an exponent or group separators, is
        /// returned with its group separators removed. Anything else is quoted, so it still forms a single literal.
        /// </summary>
        private string ToSqlNumericLiteral(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            decimal num;
            if (decimal.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out num))
            {
                // Only the invariant group separator is removed. An input such as "1E3" passes
                // through unchanged and relies on the SQL engine to read the exponent.
                return value.Replace(CultureInfo.InvariantCulture.NumberFormat.NumberGroupSeparator, "");
            }
            return Sql.QuoteValue(value);
        }

        /// <summary>
        /// Splits UserSQLStr at ';' into entries, and cuts each entry at '=' into a target column
        /// name and an expression. It then records the bracketed field names in each expression.
        /// </summary>
        private void LoadUserSql()
        {
            if (TextExtensions.isNull(UserSQLStr)) return;
            string tmpStr = UserSQLStr;
            while (TextExtensions.isNotNull(tmpStr))
            {
                string strTmp = Messenger.CutStr(";", ref tmpStr, false), strTmp2, tp, SQLStr; int pos, pos2;
                TUserSQL SQLRec = new TUserSQL();
                SQLRec.OkikaeList = new List<TFld_Type>();
                tp = Messenger.CutStr("=", ref strTmp, false);
                
                // The converted expression is stored as the template with its bracket placeholders
                // intact; those placeholders are replaced later, row by row.
                SQLRec.SQLStr = Sql.X_TblHenkan(strTmp, false, true);
                SQLStr = SQLRec.SQLStr;
                
                // Each bracketed name is cut out of a working copy so that the next search finds
                // the following one. For example, "[A]+[B]" yields A and then B.
                pos = TextExtensions.Pos(SQLStr, "[");
                while (pos >= 0)
                {
                    pos2 = TextExtensions.Pos(SQLStr, "]");
                    strTmp2 = TextExtensions.SubstringPos(SQLStr, pos, pos2); SQLStr = SQLStr.Remove(pos, strTmp2.Length);
                    strTmp2 = TextExtensions.Substr(strTmp2, 1, strTmp2.Length - 2);

                    TFld_Type Tf = new TFld_Type();
                    Tf.Fld = strTmp2;
                    // The field type is taken from the data source. An unknown field becomes a
                    // string, unless FieldtypeList maps it to "2", in which case it stays unknown
                    // and takes the numeric path.
                    Tf.fType = Database.GetFieldType(strTmp2);
                    if (Tf.fType == AppGlobals.TFieldType.ftUnknown)
                    {
                        if (!FieldtypeList.ContainsKey(Tf.Fld) || (FieldtypeList[Tf.Fld] != "2"))
                        {
                            Tf.fType = AppGlobals.TFieldType.ftString;
                        }
                    }
                    // Contains decides whether an equivalent placeholder record is already listed,
                    // so a repeated name is not added again.
                    if (!SQLRec.OkikaeList.Contains(Tf))
                    {
                        SQLRec.OkikaeList.Add(Tf);
                    }
                    pos = TextExtensions.Pos(SQLStr, "[");
                }
                // If two entries target the same column, the first one is kept and the later one
                // is ignored.
                if (!UserSQLList.ContainsKey(tp))
                {
                    UserSQLList.Add(tp, SQLRec);
                }            
            }
        }

        public delegate void CellDoubleClickEvent(OrderGrid grid, DataGridViewCellEventArgs e);
        public event CellDoubleClickEvent On_CellDblClick
        {
            add 
            {
                // Subscriptions go into a private delegate field, which the protected raiser below
                // invokes.
                cellDoubleClickHandler += value;
            }
            remove
            {
                cellDoubleClickHandler -= value;
            }
        }
        protected void On_g_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (cellDoubleClickHandler != null)
            {
                // Handlers receive this control's Grid, not the original sender.
                cellDoubleClickHandler(this.Grid, e);
            }
        }

        public delegate void BeforeCancelEditEvent(DataHouseControl Dh);
        public event BeforeCancelEditEvent On_BeforeCancelEdit
        {
            add
            {
                beforeCancelEditHandler += value;
            }
            remove
            {
                beforeCancelEditHandler -= value;
            }
        }
        public void CallBeforeCancelEdit(DataHouseControl Dh)
        {
            // Handlers run only when a current record exists.
            if (beforeCancelEditHandler != null && Database.CurrentExist())
            {
                beforeCancelEditHandler(Dh);
            }
        }

        public delegate void BtnAllClickEvent(object sender, EventArgs e);
        public event BtnAllClickEvent BtnAllClick
        {
            add
            {
                btnAllClickHandler += value;
            }
            remove
            {
                btnAllClickHandler -= value;
            }
        }
        protected void CallBtnAllClick(object sender, EventArgs e)
        {
            if (btnAllClickHandler != null)
            {
                btnAllClickHandler(sender, e);
            }
        }
        public void On_BtnAll_Click(object sender, EventArgs e)
        {
            // Subscribers run first, and then focus returns to the grid.
            CallBtnAllClick(sender, e);
            Grid.Focus(); //一応
        }

        public delegate void BtnDesNameClickEvent(object sender, EventArgs e);
        public event BtnDesNameClickEvent BtnDesNameClick
        {
            add
            {
                this.btnDesNameClickHandler += value;
            }
            remove
            {
                this.btnDesNameClickHandler -= value;
            }
        }
        protected void CallBtnDesNameClick(object sender, EventArgs e)
        {
            if (btnDesNameClickHandler != null)
            {
                btnDesNameClickHandler(sender, e);
            }
        }
        private void OnBtnDesNameClick(object sender, EventArgs e)
        {
            // Button click handler that raises BtnDesNameClick with the original sender and
            // arguments.
            CallBtnDesNameClick(sender, e);
        }

        #endregion イベント

        #region プロパティ
        public bool ReadOnlyGrid           // グリッドのReadOnlyをセットする
        {
            get { return _ReadOnlyGrid; }
            set { _ReadOnlyGrid = value; }
        }
        public bool ReadOnlyMei           // 明細ﾊﾟﾈﾙのReadOnlyをセットする
        {
            get { return _ReadOnlyMei; }
            set { _ReadOnlyMei = value; }
        }
        public bool ReadOnly
        {
            // True only when both the grid and the detail panel are read-only.
            get { return ReadOnlyMei && ReadOnlyGrid; }
        }
        public bool Modified
        {
            // The modified state lives on Database, so setting it here changes what Database
            // reports.
            get { return Database.Modified; }
            set { Database.Modified = value; }
        }
        public DataRowState State
        {
            get { return Database.DbState; }
        }
        /// <summary>
        /// BeforeCancelEdit handlers run before the current row's edit is cancelled. An index past
        /// the last row skips both steps.
        /// </summary>
        public void CancelEdit()
        {
            if (Database.CurrentIndex < Database.Table.Rows.Count)
            {
                CallBeforeCancelEdit(this);
                Database.Table.Rows[Database.CurrentIndex].CancelEdit();
            }
        }
        public void RejectChanges()
        {
            if (Database.CurrentIndex < Database.Table.Rows.Count)
            {
                // Reverts all pending changes on the current row, not just the current edit.
                Database.Table.Rows[Database.CurrentIndex].RejectChanges();
            }
        }

        public bool CurrentReadOnly        // フォーム表示時はカレントレコードだけ表示するようにしているのでReadOnlyのｾｯﾄ
        {
            get { return _CurrentReadOnly; }
            set
            {
                _CurrentReadOnly = value;
            }
        }

        /*ﾌﾗｸﾞ類*/
        public bool SkipValidateFlg
        {
            // This property and those that follow read and write fields of the shared Flags
            // object, so every holder of the same Flags sees the same values.
            get { return Flags._SkipValidateFlg; }
            set { Flags._SkipValidateFlg = value; }
        }
        public bool SkipDataKoushinFlg
        {
            get { return Flags._SkipDataKoushinFlg; }
            set { Flags._SkipDataKoushinFlg = value; }
        }
        public bool SkipMeisaiHyoujiFlg
        {
            get { return Flags._SkipMeisaiHyoujiFlg; }
            set { Flags._SkipMeisaiHyoujiFlg = value; }
        }
        public bool StartEvent
        {
            get { return Flags._StartEvent; }
            set { Flags._StartEvent = value; }
        }
        public bool IsAfterCopy
        {
            get { return Flags._IsAfterCopy; }
            set { Flags._IsAfterCopy = value; }
        }
        public string WhereBunStr
        {
            get { return Flags._WhereBunStr; }
            set { Flags._WhereBunStr = value; }
        }
        public string NowWhereStr
        {
            get { return Flags._NowWhereStr; }
            set { Flags._NowWhereStr = value; }
        }
        public string HeaderWhereStr
        {
            get { return Flags._HeaderWhereStr; }
            set { Flags._HeaderWhereStr = value; }
        }
        public string OrgHeaderWhereStr
        {
            get { return Flags._OrgHeaderWhereStr; }
            set { Flags._OrgHeaderWhereStr = value; }
        }
        public string OrgHeaderWhereField
        {
            get { return Flags._OrgHeaderWhereField; }
            set { Flags._OrgHeaderWhereField = value; }
        }
        public string MinyuuryokuWhereStr
        {
            get { return Flags._MinyuuryokuWhereStr; }
            set { Flags._MinyuuryokuWhereStr = value; }
        }
        public string OrgMinyuuryokuWhereStr
        {
            get { return Flags._OrgMinyuuryokuWhereStr; }
            set { Flags._OrgMinyuuryokuWhereStr = value; }
        }
        public string WithActStr
        {
            get { return Flags._WithActStr; }
            set { Flags._WithActStr = value; }
        }
        public string SelectActStr
        {
            get { return Flags._SelectActStr; }
            set { Flags._SelectActStr = value; }
        }
        public string FromActStr
        {
            get { return Flags._FromActStr; }
            set { Flags._FromActStr = value; }
        }
        public string WhereActStr
        {
            get { return Flags._WhereActStr; }
            set { Flags._WhereActStr = value; }
        }
        public string GroupByActStr
        {
            get { return Flags._GroupByActStr; }
            set { Flags._GroupByActStr = value; }
        }
        public string OrderByActStr
        {
            get { return Flags._OrderByActStr; }
            set { Flags._OrderByActStr = value; }
        }
        public string OrderByPrintStr
        {
            get { return Flags._OrderByPrintStr; }
            set { Flags._OrderByPrintStr = value; }
        }
        public bool FrmClosingNGFlg
        {
            get { return Flags._FrmClosingNGFlg; }
            set { Flags._FrmClosingNGFlg = value; }
        }
        /*ﾌﾗｸﾞ類*/

        #endregion プロパティ   
    }
}

/*
 * Helpers on FormManager that copy the rows selected in a DataHouseControl's grid into a new
 * DataRowEditor or print grid, ask the user to confirm the selection, build WHERE-clause fragments
 * for searches, size and align grid columns, commit pending grid edits, and swap grid columns for
 * combo-box columns. Selection reaches DbFilter through Dh.SelectedList or MsgDlgDh → MsgDlgGrid;
 * a null list means cancelled and is passed back as null. MakeSQL and MakeSQLNum both pass the
 * value through SetParcent and append to a WHERE string held by ref. The nested classes keep small
 * pieces of state for label recoloring, key/value row upserts, launching Excel, header maps and
 * CSV lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Resources;
using System.Linq;

namespace OrderEntry
{
    public partial class FormManager
    {
        /// <summary>
        /// Returns the selected rows of Dh as a separate DataRowEditor. With
        /// AppGlobals.TeikeiReadMode set, or when TextExtensions.isNull reports job empty, the
        /// selection is read silently with SelectedList(0, true, ""). Otherwise MsgDlgDh shows a
        /// confirmation naming job. A null list (refused or cancelled) returns null. An empty list
        /// returns Dh.Database itself rather than a copy, so a caller that changes the result
        /// changes the source.
        /// </summary>
        public DataRowEditor DbFilter(DataHouseControl Dh, string job = "", bool AllowOneSelect = true)
        {
            DataRowEditor Result = null;
            List<int> Lst;

            if (AppGlobals.TeikeiReadMode || TextExtensions.isNull(job))
            {
                Lst = Dh.SelectedList(0, true, "");
            }
            else
            {
                Lst = MsgDlgDh(Dh, job, AllowOneSelect, false);
            }
            if (Lst == null) { return null; }
            if (Lst.Count == 0) { return Dh.Database; }

            // Only the name and data type of each column are carried over; constraints, defaults
            // and expressions of the source columns are not set on the new ones.
            Result = new DataRowEditor();
            foreach (DataColumn dc in Dh.Database.Table.Columns)
            {
                DataColumn dcOut = new DataColumn();
                dcOut.ColumnName = dc.ColumnName;
                dcOut.DataType = dc.DataType;
                Result.Table.Columns.Add(dcOut);
            }
            // Each si is a position in Dh.Database.Table.Rows. Values are copied by ordinal, which
            // lines up because the columns above were added in the source order.
            foreach (int si in Lst)
            {
                DataRow dr = Result.Table.NewRow();
                for (int i = 0; i < Dh.Database.Table.Columns.Count; i++)
                {
                    dr[i] = Dh.Database.Table.Rows[si][i];
                }
                Result.Table.Rows.Add(dr);
            }

            // The name is copied so that code reading tName sees the source table.
            Result.tName = Dh.Database.tName;
            return Result;
        }
        /// <summary>
        /// Ｆトラからデータを取り出しＴｘＬａｍｅｐｏｓｔ用にして返す
        /// </summary>
        /// <param name="Dh">Ｆトラを指定する</param>
        /// <param name="Zero1">対象とする票区分を指定する</param>
        /// <param name="shoujyunn">指定した票区分のみを対象とするのかそれ以外を対象とするのか</param>
        /// <param name="fld">positionの項目名。指定された場合に表示列か否かの判定になる。</param>
        /// <returns>Dbを出力します。対象となるデータがない場合は行のないデータを出力します。</returns>
        public DataRowEditor DbFilterForLogic(DataHouseControl Dh, int Zero1 = 0, bool shoujyunn = false, string fld = "", bool ForPostData = false)
        {
            // Builds an empty DataRowEditor whose schema comes from the database, then fills it
            // with the selected rows. The management table gets MngeData2 on AppStartup.ReportDb.
            // Other tables get the type appHelper.GetAllDataType returns for MainTblStr, built by
            // Activator, so that type needs a parameterless constructor and must derive from
            // DataRowEditor. If no type is found, a plain DataRowEditor on AppStartup.LedgerDb is
            // used and Dh.isTxTable is set to false.
            DataRowEditor Result = null;
            System.Type tp = null;

            if (Dh.MainTblStr == AppStartup.MngeTbl)
            {
                Result = new MngeData2(AppStartup.ReportDb);
                Result.tName = Dh.MainTblStr;
            }
            else
            {
                if (Dh.MainTblStr != "")
                {
                    tp = appHelper.GetAllDataType(Dh.MainTblStr);
                }
                if (tp != null)
                {
                    Result = (DataRowEditor)Activator.CreateInstance(tp);
                    Result.tName = Dh.MainTblStr;
                }
                else
                {
                    Result = new DataRowEditor(AppStartup.LedgerDb);
                    Result.tName = Dh.MainTblStr;
                    Dh.isTxTable = false;
                }
            }
            // "where 1=2" matches no row, so this loads only the column schema into Result.Table.
            // The ForPostData branch depends on that schema through FieldExist.
            Result.GetSQL("select * from " + Result.tName + " where 1=2");

            int iii = Dh.Grid.SelectedRows.Count;
            // Zero1, shoujyunn and fld are handed straight to SelectedList. Unlike DbFilter, no
            // confirmation dialog is shown here.
            List<int> Lst = Dh.SelectedList(Zero1, shoujyunn, fld);
            if (Lst == null) { return null; }
            // With nothing selected, the empty but schema-loaded Result is returned, not the
            // source table as DbFilter does.
            if (Lst.Count <= 0) { return Result; }

            // For post data, values are copied by column name, and only for columns present in the
            // queried schema. Grid-only columns of the Ｆトラ are dropped, and schema columns the Ｆトラ
            // lacks keep their defaults.
            if (ForPostData)
            {
                foreach (int si in Lst)
                {
                    DataRow dr = Result.Table.NewRow();
                    foreach (DataColumn dc in Dh.Database.Table.Columns)
                    {
                        if (Result.FieldExist(dc.ColumnName))
                        {
                            dr[dc.ColumnName] = Dh.Database.Table.Rows[si][dc.ColumnName];
                        }
                    }
                    Result.Table.Rows.Add(dr);
                }
            }
            else
            {
                //Ｆトラのフィールド構成を移す。列を足したりする
                Result.Table = Dh.Database.Table.Clone();

                // After the Clone the result has the Ｆトラ's exact column layout, so copying by
                // ordinal is valid here.
                foreach (int si in Lst)
                {
                    DataRow dr = Result.Table.NewRow();
                    for (int i = 0; i < Dh.Database.Table.Columns.Count; i++)
                    {
                        dr[i] = Dh.Database.Table.Rows[si][i];
                    }
                    Result.Table.Rows.Add(dr);
                }
            }

            // tName is overwritten with the Ｆトラ table name, which can differ from the MainTblStr
            // used above to choose the type.
            Result.tName = Dh.Database.tName;
            // AcceptChanges marks the copied rows Unchanged, so they are not treated as inserts if
            // the result is later saved. First then positions the cursor on the first row.
            Result.AcceptChanges();
            Result.First();
            return Result;
        }
        /// <summary>
        /// column定義コピー
        /// </summary>
        private void CopyColumnSettings(DataGridViewColumn dgvc, DataGridViewColumn dgvc2)
        {
            dgvc.Name = dgvc2.Name;
            dgvc.HeaderText = dgvc2.HeaderText;
            dgvc.DataPropertyName = dgvc2.DataPropertyName;
            dgvc.DefaultCellStyle = dgvc2.DefaultCellStyle;
            dgvc.ValueType = dgvc2.ValueType;
            dgvc.Visible = dgvc2.Visible;
        }
        /// <summary>
        /// Ｆトラからデータを取り出し一時的なグリッドビュー（EnhancedGrid型）にして返す
        /// </summary>
        /// <param name="Dh">Ｆトラを指定する</param>
        /// <returns>一時的なグリッドビュー（EnhancedGrid型）</returns>
        public EnhancedGrid GridFilterForPrint(DataHouseControl Dh, string job, bool AllowOneSelect)
        {
            string MsgStr;
            int LstCnt = Dh.Grid.SelectedRows.Count;
            if (LstCnt == 0)
            {
                if (AllowOneSelect)
                {
                    MsgStr = MessageTranslator.TransMsg(30367) + "\r\n" +
                    MessageTranslator.TransMsg(39218) + AppStartup.Network.ExcelPrintDirectory + MessageTranslator.TransMsg(39219) + job + MessageTranslator.TransMsg(3407);
                }
                else
                {
                    appHelper.MsgS(MessageTranslator.TransMsg(32638)); return null;
                }
            }
            else
            {
                MsgStr = MessageTranslator.TransMsg(30368) + "\r\n" + MessageTranslator.TransMsg(39218) + AppStartup.Network.ExcelPrintDirectory + MessageTranslator.TransMsg(39219) + job + MessageTranslator.TransMsg(30369) + LstCnt.ToString();
            }

            if (!appHelper.MsgDlg(MsgStr)) { return null; }

            if (LstCnt == 0)
            {
                return Dh.Grid; //何も選択されていないときは印字する内容を全行にする
            }
            OrderGrid Grid = new OrderGrid();
            //グリッドに項目を移す
            foreach (DataGridViewColumn dcAt in Dh.Grid.Columns)
            {
                if (dcAt is DataGridViewTextBoxColumn || dcAt is DataGridViewComboBoxColumn)
                {
                    DataGridViewTextBoxColumn clmAt = new DataGridViewTextBoxColumn();
                    CopyColumnSettings(clmAt, dcAt);
                    Grid.Columns.Add(clmAt);
                }
                else if (dcAt is DataGridViewCheckBoxColumn)
                {
                    DataGridViewCheckBoxColumn clmAt = new DataGridViewCheckBoxColumn();
                    CopyColumnSettings(clmAt, dcAt);
                    Grid.Columns.Add(clmAt);
                }
                else
                {
                    Grid.Columns.Add((DataGridViewColumn)dcAt.Clone());
                }
            }
            // Example: 3 selected rows on a grid that already holds one row add 2 more, giving 3.
            // On an empty grid all 3 are added.
            if (Grid.Rows.Count == 0) { Grid.Rows.Add(Dh.Grid.SelectedRows.Count); }
            else { Grid.Rows.Add(Dh.Grid.SelectedRows.Count - 1); }   /*すでに一行は追加してあるのでー１*/
            // RowPos starts at the selection count and is decremented before each use. The first
            // entry of SelectedRows therefore fills the last row, and the last entry fills row 0.
            int RowPos = Dh.Grid.SelectedRows.Count;
            foreach (DataGridViewRow dtrAt in Dh.Grid.SelectedRows)
            {
                RowPos--;
                // The Ｆトラ's current index is moved to each source row and stays on the last one
                // visited when the loop ends.
                Dh.Database.CurrentIndex = dtrAt.Index;
                for (int i = 0; i < Dh.Grid.Columns.Count; i++)
                {
                    // Cells are copied by column index over every source column, which lines up
                    // because every source column was added above in the same order.
                    Grid[i, RowPos].Value = Dh.Grid[i, dtrAt.Index].Value;
                }
            }
            // The copy keeps its owner and uses the owner form's CellFormatting handler, so
            // printed cells are formatted as in the source grid.
            Grid.OwnerDh = Dh;
            Grid.CellFormatting += Grid.OwnerDh.OwnerFrm.On_CellFormatting;
            return Grid;
        }
        /// <summary>
        /// Gridの中の状態が選択されている場合にメッセージを出力してListを返す
        /// </summary>
        /// <param name="g">グリッドを指定する</param>
        /// <param name="job">メッセージの中に埋め込む文字を指定する</param>
        /// <param name="AllowOneSelect">選択がされていない場合にOKボタンを押下した場合の状態を指定する</param>
        public List<int> MsgDlgGrid(EnhancedGrid g, string job, bool AllowOneSelect, bool DelMode)
        {
            List<int> Lst;
            if (DelMode)
            {
                Lst = g.SelectedList(9, false, null); //選票区分をみる
            }
            else
            {
                Lst = g.SelectedList(0, true, null);
            }
            string s = "";
            if (Lst.Count == 0)
            {
                if (AllowOneSelect)
                {
                    s = MessageTranslator.TransMsg(30367) + job + MessageTranslator.TransMsg(3407) + "\r\n" + AppGlobals.cTargetSelectMsg;
                }
                else
                {
                    appHelper.MsgS(MessageTranslator.TransMsg(32638)); return null;
                }
            }
            else
            {
                // The prompt ends with the number of selected rows.
                s = MessageTranslator.TransMsg(30368) + job + MessageTranslator.TransMsg(30369) + Lst.Count.ToString();
            }
            if (!appHelper.MsgDlg(s)) { return null; }
            return Lst;
        }
        /// <summary>
        /// Dhの中の状態が選択されている場合にメッセージを出力してListを返す
        /// </summary>
        /// <param name="Dh">ＦトラＤＨを指定する</param>
        /// <param name="job">メッセージの中に埋め込む文字を指定する</param>
        /// <param name="AllowOneSelect">選択がされていない場合にOKボタンを押下した場合の状態を指定する</param>
        public List<int> MsgDlgDh(DataHouseControl Dh, string job, bool AllowOneSelect, bool DelMode = false)
        {
            // Passes the Ｆトラ's grid to MsgDlgGrid, so the dialog and return rules are the same.
            return MsgDlgGrid(Dh.Grid, job, AllowOneSelect, DelMode);
        }
        /// <summary>
        /// 検索文言の%を適正なsqlに合わせる
        /// </summary>
        public void SetParcent(ref string val, ref string para)
        {
            if (TextExtensions.isNull(val)) { para = " = "; return; }

            appHelper.ChgMatchingChar(ref val);

            // The first and last characters are read below, so this branch needs a non-empty
            // value.
            if (val.Length > 0)
            {
                if (para == " Like %")
                {
                    if (TextExtensions.NotIn(val[0], '_', '%')) //mysqlでは何も指定しないと完全一致だった。like検索前提にした。
                    {
                        val = "%" + val;
                    }
                    para = LikeOperator;
                    if (TextExtensions.NotIn(val[val.Length - 1], '_', '%'))
                    {
                        val = val + "%";
                    }
                }
                else if (para == LikeOperator)
                {
                    if (TextExtensions.NotIn(val[val.Length - 1], '_', '%'))
                    {
                        val = val + "%";
                    }
                }
            }
        }
        /// <summary>
        /// 入力されたパラメータを使ってＷＨＥＲＥ句を作成する
        /// </summary>
        /// <param name="WhereStr">ＳＱＬ文字列なしの状態でＷＨＥＲＥの.以降を作る</param>
        /// <param name="fld">該当のフィールド名</param>
        /// <param name="_and">and 条件の場合は true or 条件の場合は false</param>
        /// <param name="val">条件文に使用する値</param>
        /// <param name="para">条件文に使用するパラメータ = 等</param>
        /// <param name="NotStr">NotやBetweenで使う条件文を入力する</param>
        /// <param name="tp">入力フィールドの型を指定する</param>
        public string MakeSQL(ref string WhereStr, string fld, bool _and, string val, string para, string NotStr, int tp)
        {
            // Appends one condition to WhereStr and returns it. An empty para means no condition
            // for this field, and WhereStr comes back unchanged.
            if (TextExtensions.isNull(para)) { return WhereStr; }

            string Condtion = "";
            if (_and)
            {
                Condtion = "and ";
            }
            else
            {
                Condtion = "or ";
            }

            // Only for tp 9999, fields whose TextExtensions.Substr(fld, 1, 4) is "DATE", plus the
            // listed date fields, have their value converted by SetYMD19S. LIKE searches keep the
            // text as typed so partial dates still match.
            if (tp == 9999)
            {
                if (TextExtensions.Substr(fld, 1, 4) == "DATE" || fld == "SEIKATA" || fld == "DELVDATE" || fld == "SAIGO" || fld == "FINALINDATE" || fld == "FINALOUTDATE")
                {
                    if (para != LikeOperator)
                    {
                        val = appHelper.SetYMD19S(val);
                    }
                }
            }

            // SetParcent runs after the date conversion and may change both val and para.
            SetParcent(ref val, ref para);

            string ValStr;
            // An equality test on an empty value becomes IS NULL, or IS NOT NULL when NotStr is
            // given, instead of comparing with an empty literal.
            if (para == " = " && TextExtensions.isNull(val))
            {
                if (TextExtensions.isNull(NotStr))
                {
                    ValStr = sqlHelper.IsNull(fld);
                }
                else
                {
                    ValStr = sqlHelper.IsNotNull(fld);
                }
            }
            else
            {
                // Example: fld "CODE", para LikeOperator, val "AB" reach here as val "AB%", giving
                // "CODE" + LikeOperator + MojiIns("AB%"). NotStr is put in front of the field
                // name.
                ValStr = NotStr + fld + para + sqlHelper.MojiIns(val);
            }

            // In SQL a negated comparison on a NULL column is unknown, so those rows would be
            // excluded. For SQLType0 the negated condition is therefore wrapped with "or fld is
            // null" to keep rows where fld is null.
            if (sqlHelper.SQLType == TSQLType.SQLType0 && TextExtensions.isNotNull(NotStr) && TextExtensions.isNotNull(val))
            {
                ValStr = "(" + ValStr + " or " + sqlHelper.IsNull(fld) + ")";
            }

            // The first condition gets no connector. Later ones are prefixed with "and " or "or "
            // per _and.
            if (TextExtensions.isNotNull(WhereStr))
            {
                WhereStr = WhereStr + " " + Condtion + ValStr;
            }
            else
            {
                WhereStr = ValStr;
            }
            return WhereStr;
        }
        /// <summary>
        /// 数字の昨日検索のヘルパー条件を作る
        /// </summary>
        public bool MakeSQLNum(ref string WhereStr, string fld, bool _and, string val, string para, string NotStr, int tp, AppGlobals.TFieldType FType)
        {
            bool Result = false;
            Func<string, AppGlobals.TFieldType, string> tochar = ToComparableText;
            val = appHelper.NumOnly(val.Trim());
            if (TextExtensions.isNull(para)) { return Result; }

            //数値以外の文字が含まれている場合は、エラーにしたい
            try
            {
                appHelper.ConvD(val);
            }
            catch
            {
                appHelper.MsgS(MessageTranslator.TransMsg(30370) + val); return Result;
            }
            Result = true;

            string Condtion = "";
            if (_and)
            {
                Condtion = "and ";
            }
            else
            {
                Condtion = "or ";
            }

            //それ以外のDBは一緒に比較する
            //PostgreSQL数値型しか該当しない
            if (para == LikeOperator || para == " Like %")
            {
                fld = tochar(fld, FType);
            }

            SetParcent(ref val, ref para);

            // Only LIKE values are quoted. Plain comparisons insert the numeric text as is, e.g.
            // fld "QTY", para " = ", val "10" gives "QTY = 10".
            if (para == LikeOperator || para == " Like %")
            {
                val = sqlHelper.MojiIns(val);
            }

            val = NotStr + fld + para + val;

            if (TextExtensions.isNotNull(WhereStr))
            {
                // Unlike MakeSQL, an extra space sits between the connector and the condition,
                // which SQL ignores.
                WhereStr = WhereStr + " " + Condtion + " " + val;
            }
            else
            {
                WhereStr = val;
            }
            return Result;
        }
        /// <summary>
        /// グリッドのカラム項目の属性を数の右詰に変更するクラス
        /// </summary>
        public void SetGridAlignment(DataGridView Grid, bool SetWidth)
        {
            int Size = 1;
            int sw = 50;
            double sd = 1;
            DataGridViewContentAlignment da = DataGridViewContentAlignment.BottomLeft;

            for (int i = 0; i < Grid.ColumnCount; i++)
            {
                if (Grid.Columns[i].ValueType == typeof(int) ||
                    Grid.Columns[i].DataPropertyName == "DKUBU")
                {
                    sw = 25;
                }
                else if (Grid.Columns[i].ValueType == typeof(decimal))
                {
                    sw = 40;
                }
                else
                {
                    sw = 50;
                }
                Size += sw;
            }
            sd = (double)Grid.ClientSize.Width / Size;
            // The scale never drops below 0.9. With a client width of 50 in the example above, the
            // scale is 0.9 instead of about 0.5, and the widths truncate to 22, 22, 45.
            if (sd < 0.9) { sd = 0.9; }
            for (int i = 0; i < Grid.ColumnCount; i++)
            {
                if (Grid.Columns[i].ValueType == typeof(int) ||
                    Grid.Columns[i].DataPropertyName == "DKUBU")
                {
                    sw = 25;
                    da = DataGridViewContentAlignment.BottomRight;
                }
                else if (Grid.Columns[i].ValueType == typeof(decimal))
                {
                    sw = 40;
                    da = DataGridViewContentAlignment.BottomRight;
                }
                else
                {
                    sw = 50;
                    DataGridViewContentAlignment ew = DataGridViewContentAlignment.BottomLeft;
                    da = ew;
                }
                if (SetWidth)
                {
                    Grid.Columns[i].Width = (int)(sw * sd);
                }
                // Alignment is applied even when SetWidth is false: BottomRight for numeric and
                // DKUBU columns, BottomLeft for the rest.
                Grid.Columns[i].DefaultCellStyle.Alignment = da;
            }
        }
        /// <summary>
        /// ＦトラのＤＨを見てグリッドに現在年度の変異がないか
        /// または、カレントの値を保存中の場合は、保存しておく
        /// </summary>
        public Boolean GridState(DataHouseControl dh)
        {
            Boolean bl = true;
            if (dh.Grid.CurrentCell != null)
            {
                dh.Grid.EndEdit();
                dh.bSrc.EndEdit();
                // Any update result other than Succeed makes this return false, and the caller stops.
                if (dh.DataKoushin() != AppGlobals.KoushinResult.Succeed)
                {
                    bl = false; //中止
                }
            }
            return bl;
        }

        /// <summary>
        /// グリッドのフィールドに対して特別なリストが指定されていたら複合リストに変更する
        /// </summary>
        public void SetGridCombBox(EnhancedGrid g, DataRowEditor Db, string FrmName, string DropDownStr, SortedList<string, System.Type> FTypeList = null)
        {
            string DataName, MachingStr;
            string ddStr = DropDownStr;

            if (FrmName.ToUpper() == "XQAVW")
            {
                AddUserComboColumn(g, "SYS");
                AddUserComboColumn(g, "FUNC");
            }

            int dmy;
            bool TempExist = false;
            if (TextExtensions.In(FrmName.ToUpper(), "AINPT", "AINPTM", "AINPTK", "ASING"))
            {
                if (Db.tName == AppStartup.HActTbl)
                {
                    TempExist = true;
                }
            }
            // Each pass cuts the field name before '=' and the entry text before the
            // "////--<Kugiri>--////," delimiter off ddStr. The loop ends once ddStr is empty.
            while (TextExtensions.isNotNull(ddStr)) //guridのカラムに指定された項目名を探し、指定された項目名のものはリストの値を書き換えると言う作業を行っている
            {
                #region ドロップダウンリストを実現する為の設定。リストの値はシステム共通パラメータの表示可能フィールド設定から取り出している
                DataName = appHelper.CutStr("=", ref ddStr).ToUpper();        // "," で区切られていたら最初の=までをチェックデータにする

                string KoushinName = appHelper.CutStr("////--<Kugiri>--////,", ref ddStr);
                KoushinName = TextExtensions.RemoveLast(KoushinName, "////--<Kugiri>--////");

                // The entry text is split at "SQL::": the part before it is the fixed list for
                // AddDDList, and what remains in KoushinName is SQL text for AddDDListFromSQL.
                MachingStr = appHelper.CutStr("SQL::", ref KoushinName);
                // An entry is processed when it has a fixed list or SQL text, or names HOKAN or
                // NOUBA, which get their list from the section query below.
                if (!TextExtensions.isNull(MachingStr) || !TextExtensions.isNull(KoushinName) || !TextExtensions.NotIn(DataName, "HOKAN", "NOUBA"))
                {
                    //システム共通パラメータで設定を変化できるフィールド名の場合に
                    if (AppStartup.Sessions.MyKengenRW(DataName))
                    {
                        if (FrmName.ToUpper() == "XQAVW" && TextExtensions.In(DataName, "SYS", "FUNC"))
                        {
                            //グループによっては開くことができないタブがある。特別なグループはここで排除して複合リストを生成しないようにしている
                            continue;
                        }

                        // Only existing, editable, visible columns are swapped.
                        if (g.GridExist(DataName) && !g.Columns[DataName].ReadOnly && g.Columns[DataName].Visible)
                        {
                            DataGridViewComboBoxColumn DdcbCol = new DataGridViewComboBoxColumn();

                            // The item value type comes from Db's column type, then from
                            // FTypeList, then int when the first character of the fixed list
                            // parses as an integer, and string otherwise. The last AddDDList
                            // argument is true only for AKUBU on QRire.
                            if (Db != null && Db.FieldExist(DataName))
                            {
                                AddDDList(ref DdcbCol, MachingStr, Db.Table.Columns[DataName].DataType, (FrmName == "QRire" && DataName == "AKUBU"));
                                if (TextExtensions.isNotNull(KoushinName))
                                {
                                    // SQL-based items are added after the fixed ones.
                                    AddDDListFromSQL(ref DdcbCol, ref KoushinName, Db.Table.Columns[DataName].DataType);
                                }
                            }
                            else if (TextExtensions.isNotNull(FTypeList) && FTypeList.ContainsKey(DataName))
                            {
                                AddDDList(ref DdcbCol, MachingStr, FTypeList[DataName], false);
                            }
                            else if (int.TryParse(appHelper.ConvS(MachingStr[0]), out dmy))
                            {
                                AddDDList(ref DdcbCol, MachingStr, typeof(int), false);
                            }
                            else
                            {
                                AddDDList(ref DdcbCol, MachingStr, typeof(string), false);
                            }

                            DdcbCol.DataPropertyName = DataName;
                            DdcbCol.HeaderText = g.Columns[DataName].HeaderText;
                            DdcbCol.ToolTipText = g.Columns[DataName].ToolTipText;
                            // In develop mode the tooltip also shows the SQL text, so the source
                            // of the list can be seen in the grid.
                            if (TextExtensions.isNotNull(KoushinName) && AppStartup.Network.DevelopMode)
                            {
                                DdcbCol.ToolTipText = DdcbCol.ToolTipText + "\r\n\r\n" + MessageTranslator.TransMsg(45940) + "\r\n" + KoushinName;
                            }
                            DdcbCol.Width = g.Columns[DataName].Width;
                            DdcbCol.Frozen = g.Columns[DataName].Frozen;
                            DdcbCol.ReadOnly = g.Columns[DataName].ReadOnly;
                            DdcbCol.DefaultCellStyle.BackColor = g.Columns[DataName].DefaultCellStyle.BackColor;
                            DdcbCol.FlatStyle = FlatStyle.Flat;
                            DdcbCol.SortMode = DataGridViewColumnSortMode.Programmatic; //コンボボックスでソートしてしまうことを排除 

                            // Inserting at the old column's index and then removing the old column
                            // keeps the column position unchanged.
                            g.Columns.Insert(g.Columns[DataName].Index, DdcbCol);
                            g.Columns.Remove(DataName);
                            DdcbCol.Name = DataName; //ここでnameを入れるとDdcbCol.ValueTypeが消えちゃう

                            if (TextExtensions.In(DataName, "HOKAN", "NOUBA"))
                            {                             // 個別に行う必要がある特別なコード値
                                if (DataName == "HOKAN")
                                {
                                    // HOKAN is handled in this pass, so TempExist is cleared to
                                    // keep the block after the loop from replacing it again.
                                    TempExist = false;
                                }

                                SectionTable coDh = new SectionTable();
                                // The list is every section code with its name, plus each HOKAN
                                // value in ZaikTbl that has no matching section, shown with the
                                // code as its own name.
                                coDh.GetSQL(sqlHelper.MakeUnionSQLStr("Union ", new string[] {
                                    "Select BUMO,BNAME from " + AppStartup.SectTbl,
                                    "Select HOKAN,HOKAN from " + AppStartup.ZaikTbl +
                                    " where not exists(Select BUMO from " + AppStartup.SectTbl +
                                    " where BUMO=" + AppStartup.ZaikTbl + ".HOKAN)" }, ""));
                                // The do/while checks the current row before each Next, looking
                                // for AppStartup.Network.DefaultBumo.
                                bool bl = true;
                                do
                                {
                                    if (coDh.Bumo == AppStartup.Network.DefaultBumo)
                                    {
                                        bl = false;
                                    }
                                } while (coDh.Next());

                                // When the default section is missing from the list, it is added
                                // under AppGlobals.cDefaultBumoName.
                                if (bl)
                                {
                                    DataRow dr = coDh.Table.NewRow();
                                    dr["BUMO"] = AppStartup.Network.DefaultBumo;
                                    dr["BNAME"] = AppGlobals.cDefaultBumoName;
                                    coDh.Table.Rows.Add(dr);
                                }
                                // This uses Db's column type, so Db must be non-null on this path.
                                AddDDListFromDt(ref DdcbCol, coDh.Table, Db.Table.Columns[DataName].DataType);
                                // The table is emptied once the combo list has been filled from
                                // it, and the added default row is rejected first.
                                coDh.Table.RejectChanges();
                                coDh.Table.Clear();
                            }
                        }
                    }
                }
                #endregion
            }
            // Same combo as the HOKAN case in the loop, for the HActTbl forms whose DropDownStr
            // did not list HOKAN. It has no fixed or SQL items, and permission is checked after
            // the column checks.
            if (TempExist)
            {
                DataName = "HOKAN";

                if (g.GridExist(DataName) && !g.Columns[DataName].ReadOnly && g.Columns[DataName].Visible)
                {
                    if (AppStartup.Sessions.MyKengenRW(DataName))
                    {

                        DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();

                        cb.DataPropertyName = DataName;
                        cb.HeaderText = g.Columns[DataName].HeaderText;
                        cb.ToolTipText = g.Columns[DataName].ToolTipText;
                        cb.Width = g.Columns[DataName].Width;
                        cb.Frozen = g.Columns[DataName].Frozen;
                        cb.ReadOnly = g.Columns[DataName].ReadOnly;
                        cb.DefaultCellStyle.BackColor = g.Columns[DataName].DefaultCellStyle.BackColor; //これしないで２象限目から編集不能になる!
                        cb.FlatStyle = FlatStyle.Flat;
                        cb.SortMode = DataGridViewColumnSortMode.Programmatic; //コンボボックスでソートしてしまうことを排除 

                        g.Columns.Insert(g.Columns[DataName].Index, cb);
                        g.Columns.Remove(DataName);
                        cb.Name = DataName; //ここでnameを入れるとcb.ValueTypeが消えちゃう

                        SectionTable coDh = new SectionTable();
                        coDh.GetSQL(sqlHelper.MakeUnionSQLStr("Union ", new string[] {
                            "Select BUMO,BNAME from " + AppStartup.SectTbl,
                            "Select HOKAN,HOKAN from " + AppStartup.ZaikTbl +
                            " where not exists(Select BUMO from " + AppStartup.SectTbl +
                            " where BUMO=" + AppStartup.ZaikTbl + ".HOKAN)" }, ""));
                        bool bl = true;
                        do
                        {
                            if (coDh.Bumo == AppStartup.Network.DefaultBumo)
                            {
                                bl = false;
                            }
                        } while (coDh.Next());

                        if (bl)
                        {
                            DataRow dr = coDh.Table.NewRow();
                            dr["BUMO"] = AppStartup.Network.DefaultBumo;
                            dr["BNAME"] = AppGlobals.cDefaultBumoName;
                            coDh.Table.Rows.Add(dr);
                        }
                        AddDDListFromDt(ref cb, coDh.Table, Db.Table.Columns[DataName].DataType);
                        coDh.Table.RejectChanges();
                        coDh.Table.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Turns a SYS or FUNC column into a combo listing the distinct values of that field in
        /// AppStartup.UserTbl, each used as both value and display text. It returns early without
        /// the permission from MyKengenRW.
        /// </summary>
        private void AddUserComboColumn(EnhancedGrid g, string DataName)
        {
            //オブジェクトを調査してGridに開くことができるグループ（コードが書かれているリスト）を加える
            if (!AppStartup.Sessions.MyKengenRW(DataName)) { return; }

            if (g.GridExist(DataName) && !g.Columns[DataName].ReadOnly && g.Columns[DataName].Visible)
            {
                DataGridViewComboBoxColumn DdcbCol = new DataGridViewComboBoxColumn();

                UserAccess coDhSys = new UserAccess();
                // If the query fails, the column is still replaced, but by a combo with no data
                // source.
                if (coDhSys.GetSQL("select distinct " + DataName + " from " + AppStartup.UserTbl))
                {
                    Label lbl = new Label();
                    int iii = 0;
                    int wW = DdcbCol.DropDownWidth;
                    // 検索対象のDataTableオブジェクトを作成
                    DataTable dtAllTran = new DataTable();

                    // DataTableオブジェクトに列を追加　でも必須ではない
                    dtAllTran.CaseSensitive = false;
                    dtAllTran.Columns.Add("VV", typeof(string));
                    dtAllTran.Columns.Add("DD", typeof(string));

                    string str = "";
                    // Each row's text is measured through a Label, and the drop-down widens to the
                    // widest text plus 5. The data source and members are reassigned on every
                    // pass, which leaves the same final state as assigning them once.
                    do
                    {
                        str = appHelper.ConvS(coDhSys.GetVal(DataName), false);
                        DataRow dr = dtAllTran.NewRow();
                        dr["VV"] = str;
                        dr["DD"] = str;
                        dtAllTran.Rows.Add(dr);
                        lbl.Text = str;
                        iii = appHelper.TextWidth(lbl);
                        if (iii + 5 > wW) { wW = iii + 5; }
                        dtAllTran.AcceptChanges();
                        DdcbCol.DataSource = dtAllTran;
                        DdcbCol.ValueMember = "VV"; /*実際の値*/
                        DdcbCol.DisplayMember = "DD"; /*表示値DataField*/
                        DdcbCol.DropDownWidth = wW;
                    } while (coDhSys.Next());
                }

                DdcbCol.DataPropertyName = DataName;
                DdcbCol.HeaderText = g.Columns[DataName].HeaderText;
                DdcbCol.ToolTipText = g.Columns[DataName].ToolTipText;
                DdcbCol.Width = g.Columns[DataName].Width;
                DdcbCol.Frozen = g.Columns[DataName].Frozen;
                DdcbCol.ReadOnly = g.Columns[DataName].ReadOnly;
                DdcbCol.DefaultCellStyle.BackColor = g.Columns[DataName].DefaultCellStyle.BackColor; //これしないで２象限目から編集不能になる!
                DdcbCol.FlatStyle = FlatStyle.Flat;
                DdcbCol.SortMode = DataGridViewColumnSortMode.Programmatic; //コンボボックスでソートしてしまうことを排除 

                g.Columns.Insert(g.Columns[DataName].Index, DdcbCol);
                g.Columns.Remove(DataName);
                DdcbCol.Name = DataName; //ここでnameを入れるとDdcbCol.ValueTypeが消えちゃう
            }
        }

        private static string emptyValue = "";

        /// <summary>
        /// 主系列の帳票の一覧
        /// </summary>
        public static List<string> X00KeishouMotoList = new List<string>()
        {
            "TX00"
            , "TX01"
            , "TX02"
            , "FX00"
            , "QList"
            , "QKaik"
            , "QGnkS"
            , "PSeib"
            , "AInpt"
            , "PrinSagy"
            , "XContVw"
            , "ETranRead"
            , "PrinMateJitu"};
        public static List<string> M00KeishouMotoList = new List<string>()
        {
            "TM00"
            , "ETxtRead" //読取見本
            , "ETxtWrite"  //書込見本
        };
        public static List<string> E00KeishouMotoList = new List<string>()
        {
            "TE00"  //過去実績
        };

        /// <summary>
        /// 再表示用の左上の位置
        /// </summary>
        public static int StartX = 0;
        public static int StartY = 0;

        /// <summary>
        /// Returns the control name passed through QuoteValue, prefixed with its direct parent's
        /// name unless the parent is a Form, a TabControl or null. Example: a control "txtCode" in
        /// a panel "pnlHead" gives QuoteValue("pnlHead") + "." + QuoteValue("txtCode"). Only one
        /// parent level is included.
        /// </summary>
        private string GetControlPath(System.Windows.Forms.Control c)
        {
            string Result = "";
            if (!(c.Parent is Form) && !(c.Parent is TabControl) && c.Parent != null)
            {
                Result = Result + "." + QuoteValue(c.Parent.Name);
            }
            Result = Result + "." + QuoteValue(c.Name);
            // When there is no parent part the string starts with ".", and that leading dot is
            // removed.
            if (Result.StartsWith("."))
            {
                Result = TextExtensions.RemoveStart(Result, 1);
            }
            return Result;
        }
        /// <summary>
        /// Builds the same string as GetControlPath by identical steps.
        /// </summary>
        private string GetControlKey(System.Windows.Forms.Control c)
        {
            string Result = "";
            if (!(c.Parent is Form) && !(c.Parent is TabControl) && c.Parent != null)
            {
                Result = Result + "." + QuoteValue(c.Parent.Name);
            }
            Result = Result + "." + QuoteValue(c.Name);
            if (Result.StartsWith("."))
            {
                Result = TextExtensions.RemoveStart(Result, 1);
            }
            return Result;
        }
        /// <summary>
        /// Returns the SQL text used to compare a field as characters. Only on PostgreSQL are
        /// integer, auto-increment and float fields wrapped as "cast(field as varchar)". SQL Server
        /// and any other DBType get the field name back unchanged through the initial value.
        /// </summary>
        private string ToComparableText(string ADbl, AppGlobals.TFieldType ftp)
        {
            string Result = ADbl;
            switch (sqlHelper.DBType)
            {
                case TDBType.MSSQLType:
                    Result = ADbl;
                    break;
                case TDBType.PostgreSQLType:
                    if (ftp == AppGlobals.TFieldType.ftInteger || ftp == AppGlobals.TFieldType.ftAutoInc || ftp == AppGlobals.TFieldType.ftFloat)
                    {
                        //オラクルもSQLServerも数値型がtoStringすると比較できるが
                        //PostgreSQLは数値型のままだと比較ができない！
                        Result = "cast(" + ADbl + " as varchar)";
                    }
                    else
                    {
                        Result = ADbl;
                    }
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Recolors the FlatButtons that sit directly inside MenuButtons directly inside a control.
        /// Buttons are changed from sourceColor to targetColor, and both colours must be set before
        /// the call.
        /// </summary>
        private sealed class ColorHighlighter
        {
            public Color sourceColor;
            public Color targetColor;

            internal void RecolorMatchingLabels(System.Windows.Forms.Control ct)
            {
                foreach (System.Windows.Forms.Control ctt1 in ct.Controls)
                {
                    if (ctt1 is MenuButton)
                    {
                        foreach (System.Windows.Forms.Control ctt2 in ctt1.Controls)
                        {
                            // Buttons showing the texts of messages 43993 and 3945 are never
                            // recolored.
                            if (ctt2 is FlatButton && ctt2.ForeColor == sourceColor &&
                                ctt2.Text != MessageTranslator.TransMsg(43993) && ctt2.Text != MessageTranslator.TransMsg(3945))
                            {
                                // The button showing message 28350 is recolored only when
                                // ETeikForm.Current is null or not visible.
                                if (ctt2.Text != MessageTranslator.TransMsg(28350) ||
                                    !TextExtensions.isNotNull(ETeikForm.Current) ||
                                    !((System.Windows.Forms.Control)ETeikForm.Current).Visible)
                                {
                                    ctt2.ForeColor = targetColor;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds what is needed to write key/value rows into a DataTable. owner supplies the key
        /// and value column names. UpsertRow goes through the findRow and insertRow delegates,
        /// which must be assigned first, for example to FindRowByKey and TryInsertRow.
        /// </summary>
        private sealed class AutoPrintContext
        {
            public FormManager owner;
            public Func<DataTable, string, DataRow> findRow;
            public Func<DataTable, string, string, bool> insertRow;

            internal DataRow FindRowByKey(DataTable dt, string key)
            {
                // The column name is bracketed and single quotes in the key are doubled for the
                // DataTable filter syntax. For example key "O'Neil" becomes ='O''Neil'. A null key
                // filters on ''.
                string filter = "[" + owner.keyColumnName + "]='" + (key ?? "").Replace("'", "''") + "'";
                DataRow[] rows = dt.Select(filter);
                // With several matches, the first row returned by Select is used.
                if (rows.Count() == 0) { return null; }
                return rows[0];
            }

            /// <summary>
            /// Any exception while creating or adding the row, such as a type conversion or
            /// constraint failure, makes this return false, and no row is added.
            /// </summary>
            internal bool TryInsertRow(DataTable dt, string key, string value)
            {
                bool Result = true;
                try
                {
                    DataRow dr = dt.NewRow();
                    dr[owner.keyColumnName] = key;
                    dr[owner.valueColumnName] = value;
                    dt.Rows.Add(dr);
                }
                catch
                {
                    Result = false;
                }
                return Result;
            }

            /// <summary>
            /// Updates the value of an existing row, or inserts a new row when none is found. The
            /// insert result is not checked.
            /// </summary>
            internal void UpsertRow(DataTable dt, string key, string value)
            {
                DataRow dr = findRow(dt, key);
                if (dr == null)
                {
                    insertRow(dt, key, value);
                    return;
                }
                dr[owner.valueColumnName] = value;
                dr.EndEdit();
            }
        }

        /// <summary>
        /// Opens a workbook in a separate Excel process and waits for it to close. excelPath
        /// overrides the default "Excel.exe" executable, which Process.Start then resolves.
        /// </summary>
        private sealed class ExcelLaunchContext
        {
            public string excelPath;
            public string workbookPath;
            public string arguments;

            internal void OpenInExcel()
            {
                string ExcelExePath = "Excel.exe";
                if (TextExtensions.isNotNull(excelPath)) { ExcelExePath = excelPath; }

                // A COM Excel Application is created from its CLSID so its DefaultFilePath can
                // point at workbookPath while the launched process runs.
                Microsoft.Office.Interop.Excel.Application app = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                string OldPath = app.DefaultFilePath;
                try
                {
                    app.DefaultFilePath = workbookPath;
                    // WaitForExit blocks the calling thread until the launched Excel process ends.
                    Process.Start(ExcelExePath, "/x " + arguments).WaitForExit();
                    app.Quit();
                }
                finally
                {
                    // The finally block restores the previous DefaultFilePath and releases the COM
                    // objects even if launching or quitting throws.
                    app.DefaultFilePath = OldPath;
                    Marshal.ReleaseComObject(app.Workbooks);
                    Marshal.ReleaseComObject(app);
                }
            }
        }

        /// <summary>
        /// Maps DataPropertyName to header text for a DataEntryForm and records visible columns in
        /// visibleColumns, which must be set before the call. It returns null when the form, its
        /// DhList or its ActiveDh is null.
        /// </summary>
        private sealed class ColumnHeaderBuilder
        {
            public List<string> visibleColumns;

            internal Dictionary<string, string> BuildColumnHeaders(DataEntryForm frm)
            {
                if ((object)frm == null || frm.DhList == null || frm.ActiveDh == null) { return null; }

                Dictionary<string, string> Result = new Dictionary<string, string>();
                foreach (DataHouseControl dh in frm.DhList)
                {
                    // Only grids on the active table are read, except on ItemMasterForm2.Instance,
                    // where every grid is read.
                    if (dh.MainTblStr == frm.ActiveDh.MainTblStr || (object)frm == (object)ItemMasterForm2.Instance)
                    {
                        foreach (DataGridViewColumn clm in dh.Grid.Columns)
                        {
                            // The first header for a property wins, with line breaks replaced by
                            // "/". On ItemMasterForm2, repeats in Data1 other than CODE and NAME
                            // are stored under the property name plus "1".
                            if (!Result.ContainsKey(clm.DataPropertyName))
                            {
                                Result.Add(clm.DataPropertyName, clm.HeaderText.Replace("\r\n", "/"));
                            }
                            else if ((object)frm == (object)ItemMasterForm2.Instance && dh.Name == "Data1" && TextExtensions.NotIn(clm.Name, "CODE", "NAME"))
                            {
                                Result.Add(clm.DataPropertyName + "1", clm.HeaderText.Replace("\r\n", "/"));
                            }
                            // A visible property is recorded once. On ItemMasterForm2, Data1
                            // columns other than CODE and NAME that are hidden or already recorded
                            // are added with the "1" suffix.
                            if (clm.Visible && !visibleColumns.Contains(clm.DataPropertyName))
                            {
                                visibleColumns.Add(clm.DataPropertyName);
                            }
                            else if ((object)frm == (object)ItemMasterForm2.Instance && dh.Name == "Data1" && TextExtensions.NotIn(clm.Name, "CODE", "NAME"))
                            {
                                visibleColumns.Add(clm.DataPropertyName + "1");
                            }
                        }
                    }
                }
                return Result;
            }
        }

        [Serializable]
        private sealed partial class CsvDelegateCache
        {
            public static Func<SortedList<string, string>, string, string> SortedListLookup;
            public static Func<DataRowEditor, bool> TableFilter;
            public static Func<Dictionary<string, string>, string, string> DictionaryLookup;
            public static readonly CsvDelegateCache Instance = new CsvDelegateCache();

            /// <summary>
            /// Returns the mapped value when the key exists. Otherwise, or when list is null, it
            /// returns the key itself, e.g. "A" maps to "Alpha" only if list holds "A".
            /// </summary>
            internal string LookupOrKey(SortedList<string, string> list, string key)
            {
                if (list == null) { return key; }
                if (list.ContainsKey(key)) { return list[key]; }
                return key;
            }
        }
    }
}

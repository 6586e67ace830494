/*
 * Holds a DataTable filled by an SQL query and treats it as a record set with a current row index.
 * Callers load rows through the GetSQL family, move with First, Next and Prev, and read fields of
 * the current row through typed getters that give "" or 0 for a missing, deleted or DBNull value.
 * WriteXML and WriteCSV drive the same index: they call First, then Next, to export rows, keep
 * only the columns that Sessions.MyKengenRW or WriteNoOptField allow, and convert values through
 * AppStartup.Transactions. Per-field input errors are kept in a dictionary, and change checks
 * compare the current and Original versions of a row. Table, CurrentIndex, atEof and Dlted are
 * shared by all of these methods, and every load resets the index to 0 before any read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using System.IO;
using System.Data.OracleClient;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        //----------------

        // フィールド名とエラー状態のディクショナリ
        private Dictionary<string, bool> errorFields = new Dictionary<string, bool>();
        // Err_Set(fld, err) メソッド⇒ bool byte True:エラー True以外:正常、
        // Err_Naiyou       ⇒ エラーのフィールド名を改行で区切った文字列
        // Err_Have         ⇒ エラーのフィールドがあるか (True or False)

        //----------------
        public string tName = "";                // table名
        /// <summary>
        /// Backing store for CurrentIndex; every getter, DbState, HaveOrgRow and both export loops
        /// index Table.Rows with it, and GetSQL and First reset it to 0.
        /// </summary>
        public int RowIndex = 0;                  // 現在、編集中のレコード番号
        public int SavedCurrent = 0;                 // 退避用のCrnt
        /// <summary>
        /// Set only by the constructor that takes a user ID, as a leading space, USERID= and the ID
        /// passed through DbControl.QuoteValue.
        /// </summary>
        public string WhereUserID = "";        // WHERE句 USERID=SQLSvr.Q(DisVar.UserName) 

        public int Tag = 0;                    // 付属情報(自由に使って結構)
        public string FStr = "";               // 同 フィールド名
        public string VStr = "";               // 同 値


        /// <summary>
        /// Filled through ref by DbControl.GetDataTable in GetSQL; Opened treats the editor as open
        /// once this table has any column, even with no rows.
        /// </summary>
        public DataTable Table = new DataTable();  // 親データセット
        /// <summary>
        /// When set, the next call to Next clears it and returns true without advancing, so the
        /// current index is visited again; on a one-row table at the end it likewise yields one
        /// extra true.
        /// </summary>
        public Boolean Dlted = false;
        /// <summary>
        /// Single multicast delegate behind the ReCreatedDataTable event; GetSQL invokes it after
        /// each load and passes this editor.
        /// </summary>
        ReCreatedDataTableEvent reCreatedDataTableHandler = null;                           //'RefreshEventが発生したことを通知する

        /// <summary>
        /// ReCreatedDataTable イベント
        /// </summary>
        public event ReCreatedDataTableEvent ReCreatedDataTable
        {
            // Delegate.Combine appends the handler, so adding the same handler twice makes it run
            // twice per raise.
            add { reCreatedDataTableHandler = (ReCreatedDataTableEvent)System.Delegate.Combine(reCreatedDataTableHandler, value); }
            // Delegate.Remove drops the last matching occurrence; removing the final handler
            // leaves the field null, which OnReCreatedDataTableEvent checks for.
            remove { reCreatedDataTableHandler = (ReCreatedDataTableEvent)System.Delegate.Remove(reCreatedDataTableHandler, value); }
        }

        /// <summary>
        /// ReCreatedDataTableEvent 発生
        /// </summary>
        protected virtual void OnReCreatedDataTableEvent()
        {
            // With no subscribers the field is null and raising does nothing.
            if (reCreatedDataTableHandler != null)
            {
                reCreatedDataTableHandler(this);
            }
        }

        public string CammandText = "";    // SQL文
        public string Betumei = "";       // 別名テーブルで使用
        public DataRow NewAddRow;        // 新規行の設定行
        public int XCurre = -1;          // X 直前の列
        public Boolean AddMode = false;  // 任意AddNewモード TX26 V108で実装状況が確認できず、未使用の項目となる
        /// <summary>
        /// Only the constructor taking a bool sets this.
        /// </summary>
        public Boolean AutoCommit = false;  // 自動的に更新する

        private bool codeStale;
        private bool isLoading;
        private bool bumoStale;
        private bool custStale;

        /// <summary>
        /// 現在、編集中のレコード番号
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return RowIndex;
            }
            set
            {
                RowIndex = value;
            }
        }

        /// <summary>
        /// SQL文を返す
        /// </summary>
        public string SQLText
        {
            get
            {
                // Returns the select text of the adapter from the last GetSQL, or "" before the
                // first load while DataAdapter is still null.
                if (DataAdapter != null)
                {
                    return DataAdapter.SelectCommand.CommandText;
                }
                else
                {
                    return "";
                }
            }
        }

        public bool Modified; // dataset が編集中か

        /// <summary>
        /// Replaced through an out parameter of DbControl.GetDataTable on every GetSQL, together
        /// with commandBuilder.
        /// </summary>
        protected DbDataAdapter DataAdapter;       //= null; // DataAdapter
        private DbCommandBuilder commandBuilder; //= null; // CommandBuilder
        public Boolean Err_Have
        {
            get
            {
                // True as soon as any entry holds true; fields set back to false through Err_Set
                // keep their entry but do not count.
                foreach (KeyValuePair<string, Boolean> pair in errorFields)
                {
                    if (pair.Value)
                        return (true);
                }

                return (false);
            }
            set
            {
                // The assigned value is ignored: any assignment, even true, empties the error map,
                // the same as Err_Clear.
                errorFields.Clear();
            }
        }

        public string Err_Naiyou
        {
            get
            {
                string nai = "";

                // Each field flagged true is appended after a CRLF; with CODE and NAME in error
                // the result is CRLF, the translated heading, CRLF, CODE, CRLF, NAME, in the
                // dictionary's enumeration order.
                foreach (KeyValuePair<string, Boolean> pair in errorFields)
                {
                    if (pair.Value)
                        nai = nai + "\r\n" + pair.Key;
                }
                // With no flagged field nai stays "", and the heading is put in front only when
                // isNotNull accepts the collected text.
                if (TextExtensions.isNotNull(nai)) nai = "\r\n" + MessageTranslator.TransMsg(31730 /* 次の項目に入力エラーがあります。 */ ) + nai;
                return (nai);
            }
        }

        /// <summary>
        /// エラーがあるかどうかを設定
        /// </summary>
        /// <param name="fld">フィールド名</param>
        /// <param name="er">True:エラーあり</param>
        public void Err_Set(String fld, Boolean er)
        {
            // Adds the field on first use and overwrites its flag afterwards, so there is one
            // entry per name; keys use the dictionary's default string comparison, which is
            // case-sensitive.
            if (errorFields.ContainsKey(fld))
            {
                errorFields[fld] = er;
            }
            else
            {
                errorFields.Add(fld, er);
            }
        }

        public void Err_Clear()
        {
            errorFields.Clear();
        }

        public DataGridView Grid;
        /// <summary>
        /// Database helper used here for loading, quoting, table-name mapping and user SQL; every
        /// constructor sets it through SetDBCtrl.
        /// </summary>
        public SqlBuilder DbControl = null;
        /// <summary>
        /// Holds DbControl again, typed, when it is an InventoryCalculator; ExistRecord reads its
        /// DBType.
        /// </summary>
        public InventoryCalculator LL_DBLib = null;

        public List<Userfld> UserfldList = new List<Userfld>();

        /// <summary>
        /// Both are read from AppStartup when the editor is constructed, so a later reassignment of
        /// AppStartup.Ui or AppStartup.Err does not reach an existing editor.
        /// </summary>
        AppUtilities converter = AppStartup.Ui;
        ErrorHandler errorHandler = AppStartup.Err;

        /// <summary>
        /// XMLへ書き込みを行う
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="HenkanList"></param>
        /// <param name="Bikou"></param>
        /// <param name="Skip"></param>
        /// <param name="DoKanzan"></param>
        /// <param name="EncodeType"></param>
        /// <param name="WriteFldList"></param>
        /// <param name="FromTxtWrite"></param>
        /// <returns></returns>
        public int WriteXML(string FileName, SortedList<string, string> HenkanList, string Bikou, bool Skip, bool DoKanzan, Encoding EncodeType,
            List<string> WriteFldList = null, bool FromTxtWrite = false)
        {
            // Result counts the record elements written; -2 means the file existed and Skip was
            // set, and -1 means an exception was shown to the user.
            int Result = 0;
            string Caption = "";

            try
            {
                // The progress counter is started only when none is showing; a non-empty Caption
                // then marks that this call owns it, so only this call counts rows and stops it in
                // finally.
                if (!AppStartup.Counter.Visible)
                {
                    Caption = MessageTranslator.TransMsg(26236 /* XMLに出力 */ );
                    AppStartup.Counter.Start(Caption, Table.Rows.Count + 1, "", true);
                }

                // This return sits inside the try, so finally still stops a counter that this call
                // started.
                if (Skip && File.Exists(FileName))
                {
                    return -2;
                }

                // Runs once on this editor before the row loop, ahead of the EachGetText calls
                // made for its values.
                AppStartup.Transactions.InitializeKanzan(this, false);
                string itmn = "";
                string buf = "";
                XmlDocWriter XW = new XmlDocWriter(FileName, EncodeType);
                XW.WriteStartDocument();
                XW.WriteComment(Bikou + " " + DateTime.Now.ToString());
                // The root element is named after tName with .xml appended, for example ORDERS.xml
                // for a table named ORDERS.
                XW.WriteStartElement(tName + ".xml");
                // Rewinds CurrentIndex to 0, so the loop, which advances with Next, starts at the
                // first row.
                First();
                do
                {
                    XW.WriteStartElement("record");
                    // A column is written only when the session's MyKengenRW allows it, or for a
                    // text-file export when WriteNoOptField is set.
                    for (int i = 0; i < Table.Columns.Count; i++)
                    {
                        // 参照権限があるか、テキストファイルインポート出力か
                        if (AppStartup.Sessions.MyKengenRW(Table.Columns[i].ColumnName) || (FromTxtWrite && AppStartup.Network.WriteNoOptField))
                        {
                            // Without a WriteFldList every allowed column passes; otherwise only
                            // listed column names pass, compared before HenkanList renaming.
                            if (!TextExtensions.isNotNull(WriteFldList) || WriteFldList.Contains(Table.Columns[i].ColumnName))
                            {
                                buf = Get(i);
                                // HenkanList renames the element, and a column with no entry keeps
                                // its own name; the renamed name is also the key for the field
                                // definition lookup below.
                                itmn = MapName(HenkanList, Table.Columns[i].ColumnName);

                                TFieldTp FldTp = AppStartup.Teigi.GetTable(tName).GetField(itmn).Tp;

                                //XMLの場合は常に換算する
                                if (DoKanzan || TextExtensions.In(FldTp, TFieldTp.tpDate, TFieldTp.tpSDate, TFieldTp.tpEDate))
                                {
                                    // Date, short-date and end-date types are always converted,
                                    // other types only when DoKanzan is true; the converted text
                                    // replaces buf through ref.
                                    AppStartup.Transactions.EachGetText(this, FldTp, itmn, ref buf);
                                }

                                // '%dd'表記にする
                                if (int.TryParse(itmn, out _))
                                {
                                    // XML element names cannot begin with a digit, so a purely
                                    // numeric name such as 12 becomes D12.
                                    itmn = "D" + itmn;
                                }

                                //変な文字の置換
                                if (buf.Contains("&"))
                                {
                                    // The ampersand must be replaced first, because an & added
                                    // later by &lt; would otherwise turn into &amp;lt;; for
                                    // example a<b&c becomes a&lt;b&amp;c.
                                    buf = buf.Replace("&", "&amp;");
                                }

                                if (buf.Contains("<"))
                                {
                                    buf = buf.Replace("<", "&lt;");
                                }

                                if (buf.Contains(">"))
                                {
                                    buf = buf.Replace(">", "&gt;");
                                }

                                if (buf.Contains("'"))
                                {
                                    buf = buf.Replace("'", "&apos;");
                                }

                                if (buf.Contains("\""))
                                {
                                    buf = buf.Replace("\"", "&quot;");
                                }

                                // The text is already escaped by hand, so if XmlDocWriter escapes
                                // as well, "&" appears as "&amp;amp;" in the file.
                                XW.WriteElementString(itmn, buf);
                            }
                        }
                    }
                    XW.WriteEndElement();
                    Result = Result + 1;

                    if (TextExtensions.isNotNull(Caption))
                    {
                        AppStartup.Counter.Count();
                    }
                } while (!Next() == false);
                // The loop above repeats while Next returns true, since !Next() == false reads as
                // Next(); Next sets Eof when it stops at the last row.
                XW.WriteEndElement();
                XW.WriteEndDocument();
                XW.Close();
            }
            catch (Exception ex)
            {
                // The failure is reported to the user here rather than thrown, and the caller sees
                // only -1.
                AppStartup.Err.Show(MessageTranslator.TransMsg(31729 /* 以下のXMLファイルの出力に失敗しました。 */ ) + FileName + MessageTranslator.TransMsg(29127 /* 内容を確認してください。 */ ), ex, 0);
                Result = -1;
            }
            finally
            {
                if (TextExtensions.isNotNull(Caption))
                {
                    AppStartup.Counter.Stop();
                }
            }

            
            return Result;
        }

        /// <summary>
        /// XMLへ書き込みを行う
        /// </summary>
        public void WriteXML(string FileName, string Bikou, bool Skip, bool DoKanzan, Encoding EncodeType)
        {
            // Short form with no renaming, no field filter and no text-export flag; the count from
            // the full overload is dropped.
            WriteXML(FileName, null, Bikou, Skip, DoKanzan, EncodeType);
        }

        private string MapName(SortedList<string, string> map, string name)
        {
            // With no map every name is kept, and a name missing from the map is kept as well, so
            // renaming applies only to listed columns.
            if (map == null) { return name; }
            return (map.ContainsKey(name) ? map[name] : name);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="HenkanList"></param>
        /// <param name="Skip"></param>
        /// <param name="DoKanzan"></param>
        /// <param name="EncodeType"></param>
        /// <param name="WriteDKubu"></param>
        /// <param name="CheckNoSeiban"></param>
        /// <param name="Append"></param>
        /// <param name="UserSQLList"></param>
        /// <param name="WriteCaption"></param>
        /// <param name="NoShiftMode"></param>
        /// <param name="ForPrint"></param>
        /// <returns></returns>
        public int WriteCSV(string FileName, SortedList<string, string> HenkanList, bool Skip, bool DoKanzan, Encoding EncodeType, bool WriteDKubu = true, bool CheckNoSeiban = false, bool Append = false,
            SortedList<string, TUserSQL> UserSQLList = null, bool WriteCaption = false, bool NoShiftMode = false, bool ForPrint = false)
        {
            // Holds the mapped names of the table columns written in the header; a user SQL column
            // whose key is already here is skipped, both in the header and in each row.
            List<string> SQLNameList = new List<string>();
            string itmn = "";
            // DoQuote is passed to AddQuotation for non-print output; print output always goes
            // through AddDoubleQuotation.
            bool DoQuote = AppStartup.Network.DoQuote;
            bool TsvText = (AppStartup.Network.WriteTSVText && !ForPrint); //変数文字列置換時DKUBU以外のフィールドのシングルクォートをはずす
            bool TsvKanri = (AppStartup.Network.WriteTSVKanri && !ForPrint); //管理ファイルの出力フォーマット

            // These two file names get their own separator rule below, and they also lose the
            // WriteNoOptField column override.
            bool TsvParPub = FileName.EndsWith("TVKAIK.csv");
            bool TsvUri = FileName.EndsWith("TVURIK.csv");
            bool TsvParPubUri = TsvParPub || TsvUri;

            /// 区切り文字を作成します
            string split = "";
            // A tab is used for TSV text output of other files, or for the two named files when
            // WriteTSVKanri is set. WriteTSVText on and a file Items.csv gives a tab, and
            // TVKAIK.csv with WriteTSVKanri off gives a comma; ForPrint clears both flags, so
            // print output always uses commas.
            if (TsvText && !TsvParPubUri)
            {
                split = "\x9";
            }
            else if (TsvKanri && TsvParPubUri)
            {
                split = "\x9";
            }
            else
            {
                split = ",";
            }

            int Result = 0;
            StreamWriter XW = null;
            try
            {
                // These globals stay set for the whole export and are reset in finally, including
                // after the early -2 return or an error.
                AppGlobals.TextReadWrite = true;
                // NowPrinting is true only for print output whose file name ends with one of the
                // configured Excel print names; it later forces double quotes around each table
                // field not already quoted.
                AppGlobals.NowPrinting = (ForPrint &&
                    (FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameDenp) ||
                    FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameHiki) ||
                    FileName.EndsWith(AppStartup.Network.ExcelPrintFileNamePick) ||
                    FileName.EndsWith(AppStartup.Network.ExcelPrintFileNamePList) ||
                    (FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameRece)) ||
                    (FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameRact)) ||
                    (FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameSkyu)))
                    );

              // TextNoKanzan mirrors !DoKanzan during the export, and finally sets it to the
              // configured Network value rather than to the value it had before.
              AppGlobals.TextNoKanzan = !DoKanzan;
              if (Skip && File.Exists(FileName)) { return -2; }
              AppStartup.Transactions.InitializeKanzan(this, false);
              // With Append the existing content is kept, and the header lines are written again
              // after it.
              XW = new StreamWriter(FileName, Append, EncodeType);
              XW.NewLine = "\r\n"; // the readers split lines at CR LF, the line end of the files on Windows

              string line = "", a = "", bufSub = "",buf12 = "";
              // Header pass: builds the field-name line and, with WriteCaption, the caption line;
              // each item is prefixed by the separator, so both lines start with one.
              for (int i = 0; i < Table.Columns.Count; i++)
              {
                // 参照権限があるか、プリント時・YUCAN時は念のためすべてのフィールドを出力する
                if (AppStartup.Sessions.MyKengenRW(Table.Columns[i].ColumnName) || (!(ForPrint | TsvParPubUri) && AppStartup.Network.WriteNoOptField))
                {
                  // The same permission test is repeated in the row pass, which keeps data columns
                  // aligned with these header names; for print output and the two named files only
                  // MyKengenRW counts.
                  itmn = MapName(HenkanList, Table.Columns[i].ColumnName);
                  SQLNameList.Add(itmn); // フィールド、カテゴリ
                  if (ForPrint)
                  {
                      //ビジネスシステム出力は、ダブルクォーテーションを管理ファイルにも付ける
                      line = line + split + converter.AddDoubleQuotation(itmn);
                  }
                  else
                  {
                      line = line + split + converter.AddQuotation(itmn, DoQuote);
                  }

                  if (WriteCaption)
                  {
                      // The caption comes from the field definition, renamed through HenkanList;
                      // failing that, an XSEIKPLAN file gets fixed translated names for four
                      // columns, and other files get the column name in angle brackets, for
                      // example <CODE>.
                      if (TextExtensions.isNotNull(AppStartup.Teigi.GetField(tName, Table.Columns[i].ColumnName).Caption))
                      {
                          bufSub = MapName(HenkanList, AppStartup.Teigi.GetField(tName, Table.Columns[i].ColumnName).Caption);
                      }else if (FileName.Contains("XSEIKPLAN"))
                      {
                          //製番計画表用
                          if(Table.Columns[i].ColumnName == "DATE")
                          {
                              bufSub = MessageTranslator.TransMsg(3025 /* 年月日 */);
                          }else if(Table.Columns[i].ColumnName == "VOL")
                          {
                              bufSub = MessageTranslator.TransMsg(1176 /* 数量 */);
                          }else if (Table.Columns[i].ColumnName == "DENPSUMI")
                          {
                              bufSub = MessageTranslator.TransMsg(39324 /* 伝票済込 */);
                          }else if(Table.Columns[i].ColumnName == "KOTEISUMI")
                          {
                              bufSub = MessageTranslator.TransMsg(39325 /* 工程済込 */);
                          }
                      }else {
                          bufSub = "<" + MapName(HenkanList, Table.Columns[i].ColumnName) + ">";
                      }

                      //XMLと違って置換が入ったら出力しない
                      if (ForPrint)
                      {
                          buf12 = buf12 + split + converter.AddDoubleQuotation(bufSub);
                      }
                      else
                      {
                          buf12 = buf12 + split + converter.AddQuotation(bufSub, DoQuote);
                      }
                  }
                }
              }
              // User SQL columns follow the table columns in the header, written under their list
              // key renamed through HenkanList.
              if (UserSQLList != null)
              {
                foreach (KeyValuePair<string, TUserSQL> pair in UserSQLList)
                {
                  if (!SQLNameList.Contains(pair.Key)) {
                    if (ForPrint)
                    {
                        line = line + split + converter.AddDoubleQuotation(MapName(HenkanList, pair.Key));
                    }else
                    {
                        line = line + split + converter.AddQuotation(MapName(HenkanList, pair.Key), DoQuote);
                    }
                  }
                }
              }
              // Every item so far began with the separator. With WriteDKubu the DKUBU name is put
              // in front, so columns A and B give DKUBU,A,B (quotes aside); without it the leading
              // separator is removed, giving A,B.
              if (WriteDKubu) {
                  if (ForPrint)
                  {
                      line = converter.AddDoubleQuotation("DKUBU") + line;
                      if (WriteCaption)
                      {
                          buf12 = converter.AddDoubleQuotation(MessageTranslator.TransMsg(10737)) + buf12;
                      }
                  }
                  else
                  {
                      line = converter.AddQuotation("DKUBU", DoQuote) + line;
                      if (WriteCaption)
                      {
                          buf12 = converter.AddQuotation(MessageTranslator.TransMsg(10737), DoQuote) + buf12;
                      }
                  }
              }else {
                //採番出力時は先頭の区分が不要
                   line = line.Remove(0, 1);
                   if (WriteCaption)
                   {
                       buf12 = buf12.Remove(0, 1);
                   }
              }

                //項目名も行末抑止
                if (WriteCaption)
                {
                    // The caption line is written before the field-name line.
                    XW.WriteLine(buf12);
                }
                XW.WriteLine(line);


              // Rewinds to row 0 before the data pass.
              First();
              // As in WriteXML, the body runs once before Next is tested; with an empty table the
              // row-count check below skips it, so no data line is written.
              do
              {
                // Rows that fail CheckCanPrintNoSeiban are skipped only when CheckNoSeiban is set,
                // and a skipped row is not counted in Result.
                if (Table.Rows.Count > 0 && (!CheckNoSeiban || CheckCanPrintNoSeiban()))
                {
                  // Each data item gets the separator in front as in the header; with WriteDKubu
                  // nothing goes before it, so the column under DKUBU stays empty, as in ,x,y.
                  line = "";
                  for (int i = 0; i < Table.Columns.Count; i++)
                  {
                    // 参照権限があるか、プリント時・YUCAN時は念のためすべてのフィールドを出力する
                    if (AppStartup.Sessions.MyKengenRW(Table.Columns[i].ColumnName) || (!(ForPrint | TsvParPubUri) && AppStartup.Network.WriteNoOptField))
                    {
                      // Text of column i in the current row, or "" when it is DBNull or the row is
                      // Deleted.
                      a = GetStr(i);

                        /// 伝表
                        if (Table.TableName == AppStartup.SeikTbl)
                        {
                            // 出荷日の重複を避ける
                            if (Table.Columns[i].ColumnName == "SKAKU" || Table.Columns[i].ColumnName == "SDKAKU")
                            {
                                // In the table named by SeikTbl, a nonzero SKAKU or SDKAKU value
                                // is read as an integer, turned into a date by GetDate and trimmed
                                // by CutYMD19; zero is left as read.
                                if (converter.ConvI(a) != 0)
                                {
                                    a = converter.CutYMD19(converter.GetDate(converter.ConvI(a)));
                                }
                            }
                        }

                        // テーブル名+フィールド名(単独フィールド)
                        string fldNm = Table.Columns[i].ColumnName;
                        // 提言書の型を取得
                        TFieldTp tEFldTp = AppStartup.Teigi.GetTable(tName).GetField(fldNm).Tp;
                        // 未設定かつマスタフィールド取得リストに含まれていたら
                        if (tEFldTp == TFieldTp.tpNon && UserSQLList != null && UserSQLList.ContainsKey(fldNm))
                        {
                            // 設定
                            tEFldTp = UserSQLList[fldNm].Tp;
                        }
                        // The type comes from the field definition of tName, and a column
                        // undefined there (tpNon) takes the type of a matching user SQL entry;
                        // date types are converted even when DoKanzan is false.
                        if (DoKanzan || TextExtensions.In(tEFldTp, TFieldTp.tpDate, TFieldTp.tpSDate, TFieldTp.tpEDate)) // TX-26 V120 delegate化対応 tpEDate追加
                        {
                            // NoShiftMode is passed through, and the last argument is true only
                            // for non-print output.
                            AppStartup.Transactions.EachGetText(this, tEFldTp, fldNm, ref a, null, NoShiftMode, !ForPrint);
                        }

                        // Comma exchange, CRLF exchange and the first quoting step apply only to
                        // String and DateTime columns; Decimal columns are handled by the block
                        // after.
                        if (TextExtensions.In(Table.Columns[i].DataType.ToString(), "System.String", "System.DateTime"))
                        {
                            /// 型が文字列であるフィールドをプリント出力する場合は、カンマあり/なしの指定を反映する
                            if (TextExtensions.isNotNull(AppStartup.Network.ChangeComma))
                            {
                                a = converter.ExchangeComma(a);
                            }
                            // 加工状態メモに改行を行った場合、プリント出力設定の置き換え改行を行うCRLFを復帰させる
                            a = converter.ExchangeCRLF(a);

                            if (ForPrint)
                            {
                                a = converter.AddDoubleQuotation(a);
                            }
                            else
                            {
                                //置換でDtoSで再度表示形式に変換すると数値になっているため、ダブルクォーテーションの付加を行わない（金額は校生内等）
                                //文字のままのため、付加を行わないと空白区切りで出力されてくるため、ダブルクォーテーションの有無は変えない
                                a = converter.AddQuotation(a, DoQuote);
                            }
                        }

                        //分かりにくいので明確化
                        if (Table.Columns[i].DataType.ToString() == "System.Decimal" || AppGlobals.NowPrinting)
                        {
                            //数値型と定例書出力でカンマ区切りdはダブルクォーテーションで囲む（Excel文句）
                            if (a.Contains(",") || AppGlobals.NowPrinting)
                            {
                                //変数置換を行う運用で、置換で書き換えられた場合はデータの内容にダブルｑが含まれるか
                                //そのフィールドに戻すことを自動化しているため、再度のダブルｑの置換は行わない

                                if (!a.StartsWith("\"") && !a.EndsWith("\""))
                                {
                                    // Wraps in double quotes only when neither end already has
                                    // one; a decimal shown as 1,234 becomes "1,234", so the comma
                                    // does not split the field.
                                    a = "\"" + a + "\"";
                                }
                            }
                        }
                        line = line + split + a;
                    }
                  }

                  #region "ユーザー登録関数"

                  // User SQL values are added to each row in the same order, and under the same
                  // skip rule, as their header names.
                  if (UserSQLList != null && Table.Rows.Count > 0)
                  {
                    foreach (KeyValuePair<string, TUserSQL> pair in UserSQLList)
                    {
                      if (!(SQLNameList.Contains(pair.Key)))
                      {
                        // 初期化
                        // ユーザー設定SQL
                        string sql;
                        // ユーザー設定SQL
                        TUserSQL uSql = pair.Value;

                        // Each placeholder written as [FIELD] in SQLStr is replaced by the current
                        // row's value of that field, and string fields go through
                        // DbControl.QuoteValue first; CODE=[CODE] with CODE holding A1 becomes
                        // CODE= followed by QuoteValue("A1").
                        sql = uSql.SQLStr;

                        // 置き換え文字ができたらそれに置き換える
                        foreach (TFld_Type okikaeStr in uSql.OkikaeList)
                        {
                          // 文字型は、シングルクォーテーションを付与する
                          if (okikaeStr.fType == AppGlobals.TFieldType.ftString)
                          {
                            itmn = DbControl.QuoteValue(GetStr(okikaeStr.Fld));
                          }
                          else
                          {
                            itmn = GetStr(okikaeStr.Fld);
                          }

                          sql = sql.Replace("[" + okikaeStr.Fld + "]", itmn);
                        }

                        // select list作成
                        itmn = DbControl.GetStr(sql);
                        // The text DbControl.GetStr returns for the finished query gets the same
                        // CRLF exchange as table text.
                        itmn = converter.ExchangeCRLF(itmn);

                        // 日付
                        switch (uSql.Tp)
                        {
                          // Only tpDate results are converted; other types are written as
                          // returned.
                          case TFieldTp.tpDate:
                            AppStartup.Transactions.EachGetText(this, uSql.Tp, pair.Key, ref itmn);
                            break;
                        }

                        if (ForPrint)
                        {
                            line = line + split + converter.AddDoubleQuotation(itmn);
                        }
                        else
                        {
                            line = line + split + converter.AddQuotation(itmn, DoQuote);
                        }
                      }
                    }
                  }

                  #endregion

                  //端数区分を使わない場合は先頭のDKUBUは不要
                  if (!WriteDKubu)
                  {
                      // Drops the leading separator, matching a header that has no DKUBU in front.
                      line = line.Remove(0, 1);
                  }
                  //項目名も行末抑止
                  XW.WriteLine(line); //行末
                  // Result counts data lines only, never the caption or field-name lines.
                  Result = Result + 1;



                }
                  
              } while (!Next() == false);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29126 /* 以下のファイルの出力に失敗しました。 */ ) + FileName + MessageTranslator.TransMsg(29127 /* 内容を確認してください。 */ ), ex, 0);
                // The failure is shown to the user and reported as -1; lines already written stay
                // in the file when finally closes the writer.
                Result = -1;
            }
            finally
            {
                AppGlobals.TextNoKanzan = AppStartup.Network.TextNoKanzan;    //【027】
                AppGlobals.NowPrinting = false;
                AppGlobals.TextReadWrite = false;
                // XW is still null when the method returned -2 or failed before opening the file.
                if (XW != null)
                {
                    XW.Close();
                }
            }



            return Result;
        }
        public void WriteCSV(string FileName, bool Skip, bool DoKanzan, Encoding EncodeType, bool NoShiftMode = false)
        {
            // Short form: no renaming, DKUBU column on, no SEIBAN filter, file overwritten, no
            // user SQL, captions as WriteFieldCaption sets them, and not print output.
            WriteCSV(FileName, null, Skip, DoKanzan, EncodeType, true, false, false, null, AppStartup.Network.WriteFieldCaption, NoShiftMode, false);
        }

        /// <summary>
        /// 印刷できる製番かを返す
        /// </summary>
        /// <returns></returns>
        public Boolean CheckCanPrintNoSeiban()
        {
            // Returns false only when CanPrintNoSeiban is off, DOSEIBAN exists with DoSeiban in
            // fbs_SeibanSet, SEIBAN and HVOL both exist, and Seiban is empty or HVolume is zero or
            // less; every other combination allows printing.
            if (AppStartup.Network.CanPrintNoSeiban)
            {
                return true; //伝票印刷可
            }
            else
            {
                if (FieldExist("DOSEIBAN")
                    && TextExtensions.In(DoSeiban, AppGlobals.fbs_SeibanSet)) //表示する区分か？
                {
                    if (FieldExist("SEIBAN") && FieldExist("HVOL"))
                    {
                        if (TextExtensions.isNull(Seiban) || HVolume <= 0)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

        //-----------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataRowEditor()
        {
            // Every constructor goes through SetDBCtrl, so DbControl, and LL_DBLib when the type
            // fits, are set before any load.
            SetDBCtrl(AppStartup.LedgerDb);
        }

        //------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataRowEditor(string _UserID)
        {
            SetDBCtrl(AppStartup.LedgerDb);
            // QuoteValue needs DbControl, which is why SetDBCtrl runs first.
            WhereUserID = " USERID=" + DbControl.QuoteValue(_UserID);
        }

        //------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataRowEditor(Boolean _AutoCommit)
        {
            AutoCommit = _AutoCommit;
            SetDBCtrl(AppStartup.LedgerDb);
        }

        //------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataRowEditor(InventoryCalculator dbLib)
        {
            // Uses the given library instead of AppStartup.LedgerDb; being an InventoryCalculator,
            // it also becomes LL_DBLib.
            SetDBCtrl(dbLib);
        }

        /// <summary>
        /// DB制御クラスを設定する
        /// </summary>
        public void SetDBCtrl(SqlBuilder dbCtrl)
        {
            DbControl = dbCtrl;
            // A helper of another SqlBuilder type leaves LL_DBLib as it was, which is null for a
            // new editor.
            if (dbCtrl is InventoryCalculator)
            {
                LL_DBLib = (InventoryCalculator)dbCtrl;
            }
        }

        public Int32 GetCrnt()
        {
            return CurrentIndex;
        }

        public Boolean GetSQL(Boolean keepDataTbl, string SQLStr, bool CheckWhere = true, bool SetDef = false,
            bool? isLocal = null)
        {
            // When isNull accepts SQLStr, false is returned before anything changes, so Table and
            // CurrentIndex keep their previous state.
            if (TextExtensions.isNull(SQLStr)) { return false; }

            // The index is reset before the load, so reads do not point past the end of a table
            // that has shrunk.
            CurrentIndex = 0;

            // Fills Table through ref, keeping or replacing it as keepDataTbl says, and returns
            // the new adapter and command builder; Betumei, isLocal and CheckWhere are passed on
            // unchanged.
            DbControl.GetDataTable(out DataAdapter, out commandBuilder, keepDataTbl, ref Table, SQLStr, Betumei, isLocal, CheckWhere);

            // NewAddRow is rebuilt from the new schema so it carries the current columns; it is
            // not added to Table.
            NewAddRow = Table.NewRow();
            // Subscribers hear of the reload before Ment_Eof and the optional SetDefaultValue run.
            OnReCreatedDataTableEvent();
            // ﾃｷｽﾄﾐﾝｸﾞｸﾗｽ変更による検索ﾂｰﾙﾊﾞｰの状態をEOF/BOF連動へ変更
            //  中途やめが確認できない不都合の修正
            Ment_Eof();

            if (SetDef)
            {
                SetDefaultValue();
            }

            /// 件数がゼロ件か
            if (Table.Rows.Count == 0)
            {
                // An empty result returns false even though its columns were loaded; Opened can
                // tell such a table apart from one that was never loaded.
                return false;
            }
            else
            {
                return true;
            }
        }
        public Boolean GetSQL(string SQLStr, bool SetDef = false, bool? isLocal = null)
        {
            // New table, WHERE check on, isLocal as given.
            return GetSQL(false, SQLStr: SQLStr, true, SetDef, isLocal);
        }
        public Boolean GetSQLNoCheck(string SQLStr, Boolean SetDef = false)
        {
            // Same as GetSQL, but with CheckWhere off.
            return GetSQL(false, SQLStr: SQLStr, CheckWhere: false, SetDef, isLocal: null);
        }
        public Boolean GetLocalSQL(string SQLStr, Boolean SetDef = false)
        {
            // Passes isLocal as true.
            return GetSQL(false, SQLStr: SQLStr, true, SetDef, isLocal: true);
        }
        public Boolean GetPubSQL(string SQLStr, Boolean SetDef = false)
        {
            // Passes isLocal as false.
            return GetSQL(false, SQLStr: SQLStr, true, SetDef, isLocal: false);
        }

        public Boolean GetSQLKeep(string SQLStr, bool SetDef = false)
        {
            // Passes keepDataTbl as true.
            return GetSQL(true, SQLStr: SQLStr, true, SetDef, isLocal: null);
        }

        public Boolean GetSQLw(string SQLStr)
        {
            // A named SQLStr in first position binds to the three-parameter overload, so this is
            // GetSQL(SQLStr) with SetDef false.
            return GetSQL(SQLStr: SQLStr, false, isLocal: null);
        }

        //-----------------------------------
        public Boolean Next()
        {
            // Advances while a next row exists; at the last row it sets atEof and returns false,
            // with CurrentIndex left there. With three rows, Next from index 2 returns false and
            // Eof becomes true.
            if (CurrentIndex < Table.Rows.Count - 1)
            {

                // With Dlted set, the index stays where it is once and the flag is cleared.
                if (Dlted)
                {
                    Dlted = false;
                }
                else
                {
                    CurrentIndex = CurrentIndex + 1;
                }

                return true;
            }
            else
            {
                atEof = true;

                // Only on a one-row table does a pending Dlted give one more true, with atEof
                // already set; the following call returns false.
                if (Dlted && Table.Rows.Count == 1)
                {
                    Dlted = false;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Set only by Next at the end and cleared only by Prev; First and GetSQL call Ment_Eof
        /// instead of assigning it here.
        /// </summary>
        private Boolean atEof = false; // 独自導入 テーブルの終わりかどうか

        //-----------------------------------
        public Boolean Prev()
        {
            // Moving back always clears the end state, even when the index is already 0.
            atEof = false;

            if (CurrentIndex > 0)
            {
                CurrentIndex = CurrentIndex - 1;
                return true;
            }
            else
            {
                // At row 0 the index stays 0, and Ment_Eof runs before false is returned.
                Ment_Eof();
                return false;
            }
        }

        /// <summary>
        /// Eof
        /// </summary>
        public bool Eof
        {
            get
            {
                return atEof;
            }
        }

        /// <summary>
        /// NotEof
        /// </summary>
        public bool NotEof
        {
            get
            {
                return !atEof;
            }
        }

        /// <summary>
        /// First
        /// </summary>
        public void First()
        {
            CurrentIndex = 0;
            Ment_Eof();

        }

        /// <summary>
        /// Opened
        /// </summary>
        public bool Opened
        {
            get
            {
                // Columns alone count, so Open's where 1=2 query, which brings no rows, still
                // leaves the editor opened.
                return Table.Columns.Count > 0;
            }
        }

        /// <summary>
        /// Active
        /// </summary>
        public bool Active
        {
            get
            {
                return Opened;
            }
        }

        /// <summary>
        /// レコード状態
        /// </summary>
        public DataRowState DbState
        {
            get
            {
                // With no row at the index, Unchanged is reported instead of reading a row.
                if (Table.Rows.Count == 0 || CurrentIndex >= Table.Rows.Count)
                {
                    return DataRowState.Unchanged;
                }
                else
                {
                    return Table.Rows[CurrentIndex].RowState;
                }
            }
        }

        /// <summary>
        /// AcceptChanges
        /// </summary>
        public void AcceptChanges()
        {
            // Commits every row of Table, not just the current one: Deleted rows are removed and
            // all others become Unchanged.
            Table.AcceptChanges();
        }

        /// <summary>
        /// Open
        /// </summary>
        public void Open()
        {
            // Loads only while there are no columns; a table already loaded, even with zero rows,
            // is kept.
            if (!(Opened))
            {
                GetSQL("select * from " + tName + " where 1=2"); // ﾚｺｰﾄﾞは返りませんがﾌｨｰﾙﾄﾞ名は
            }
        }

        /// <summary>
        /// RecordCount
        /// </summary>
        public bool ExistRecord
        {
            get
            {

                // Zero rows means no record and more than one means a record; only a single row is
                // examined further.
                int rc = Table.Rows.Count;
                if (rc == 0)
                {
                    return false;
                }
                else if (rc == 1)
                {
                    // A row with no columns cannot be examined and counts as no record.
                    if (Table.Columns.Count == 0)
                        return false;

                    Boolean inputOk = false;

                    // The single row counts when INPUTDATE is non-null, non-empty, not DBNull and
                    // nonzero by ConvD; a table without INPUTDATE uses its first column, which
                    // only has to be non-DBNull.
                    string inputDateFld = "INPUTDATE";
                    if (!FieldExist(inputDateFld))
                    {
                        inputDateFld = "";
                    }

                    // マスタは作成日付
                    if (TextExtensions.isNotNull(inputDateFld))
                    {
                        // NULLかデータを備ていない時は、データなしと見なす
                        inputOk = Table.Rows[rc - 1][inputDateFld] != null
                                  && Table.Rows[rc - 1][inputDateFld].ToString() != "" //ADD 2006/03/14  DBNullオブジェクトでなくnullになる場合もあるらしい
                                  && !(Table.Rows[rc - 1][inputDateFld] is DBNull)
                                  && converter.ConvD(Table.Rows[rc - 1][inputDateFld]) != 0;
                    }
                    else
                    {
                        // 抽出フィールド(数値型も含む抽出)
                        inputOk = !(Table.Rows[rc - 1][0] is DBNull);
                    }

                    /// 異常な数値対応
                    if (!inputOk)
                    {
                        // Second chance when the first test fails: AINPUTDATE gets the same four
                        // checks, and without that column an Oracle database with a ViewShuukei
                        // table kind counts the row as existing.
                        string _inputDateFld = "AINPUTDATE";
                        if (!FieldExist(_inputDateFld))
                        {
                            _inputDateFld = "";
                        }

                        if (TextExtensions.isNotNull(_inputDateFld))
                        {
                            inputOk = Table.Rows[rc - 1][_inputDateFld] != null
                                      && Table.Rows[rc - 1][_inputDateFld].ToString() != "" //ADD 2006/03/14  DBNullオブジェクトでなくnullになる場合もあるらしい
                                      && !(Table.Rows[rc - 1][_inputDateFld] is DBNull)
                                      && converter.ConvD(Table.Rows[rc - 1][_inputDateFld]) != 0;
                        }
                        else if (LL_DBLib.DBType == TDBType.OracleType
                            && TextExtensions.In(AppStartup.Teigi.GetTable(tName).TableKind, TTableKind.ViewShuukei))
                        {
                            inputOk = true;
                        }
                    }
                    return inputOk;
                }
                else
                {
                    return true;
                }
            }
        }

        public int RecordCount
        {
            get
            {
                // Raw row count, which includes rows in Deleted state until AcceptChanges.
                return Table.Rows.Count;
            }
        }

        public int RecordCount_Old
        {
            get
            {

                // Runs the single-row test of ExistRecord as a count: one row becomes 0 when
                // INPUTDATE is empty or zero, or the first column is DBNull when INPUTDATE is
                // missing; tables named by AActTbl and ATrnTbl keep 1, and there is no AINPUTDATE
                // or Oracle fallback.
                int rc = Table.Rows.Count;
                if (rc == 1)
                {
                    if (TextExtensions.NotIn(tName, AppStartup.AActTbl, AppStartup.ATrnTbl))
                    {
                        string inputDateFld = "INPUTDATE";
                        if (!FieldExist(inputDateFld))
                        {
                            inputDateFld = "";
                        }

                        // マスタは作成日付
                        if (TextExtensions.isNotNull(inputDateFld))
                        {
                            // NULLかデータを備ていない時は、データなしと見なす
                            if (Table.Rows[0][inputDateFld] == null
                                || Table.Rows[0][inputDateFld].ToString() == "" //ADD 2006/03/14  DBNullオブジェクトでなくnullになる場合もあるらしい
                                || Table.Rows[0][inputDateFld] is DBNull
                                || converter.ConvD(Table.Rows[0][inputDateFld]) == 0)
                                rc = 0;
                        }
                        else
                        {
                            // 抽出フィールド(数値型も含む抽出)
                            if (Table.Rows[0][0] is DBNull)
                                rc = 0;
                        }
                    }
                }
            
                return rc;
            }
        }

        /// <summary>
        /// DataTableに何かしらのデータが存在するか
        /// </summary>
        public Boolean CurrentExist() {
            //dtのindexがCrntの時にデータが存在するかどうか
            if (CurrentIndex >= 0 && CurrentIndex < Table.Rows.Count && Table.Rows[CurrentIndex] != null) {
                // True exactly when CurrentIndex lies in 0 to Rows.Count - 1; a Deleted row at
                // that index still counts.
                return true;
            } else {
                return false;
            }
        }

        public int FieldCount
        {
            get
            { return Table.Columns.Count; }
        }

        /// <summary>
        /// GetNoData
        /// </summary>
        public void GetNoData()
        {
            // Like Open, but it always reloads and takes the table name from
            // DbControl.X_TblHenkan; the result is an empty table that carries the schema.
            GetSQL("select * from " + DbControl.X_TblHenkan(tName, true, true) + " where 1=2");
        }

        /// <summary>
        /// レコードを元に戻す
        /// </summary>
        public void CancelEdit(bool DoReset = false)
        {
            // Needs CurrentIndex below the row count; otherwise nothing happens.
            if (CurrentIndex < Table.Rows.Count)
            {
                if (DoReset)
                {
                    for (int i = 0; i < Table.Columns.Count; i++)
                    {
                        // DoReset copies the Original version back into each column, so edits made
                        // outside BeginEdit, which CancelEdit alone would keep, are undone.
                        Table.Rows[CurrentIndex][i] = Table.Rows[CurrentIndex][i, DataRowVersion.Original];
                    }
                }
                // CancelEdit only discards a pending BeginEdit; AcceptChanges then makes the
                // remaining values the new originals and the row Unchanged, so ChkChangedData
                // finds no difference afterwards.
                Table.Rows[CurrentIndex].CancelEdit();
                Table.Rows[CurrentIndex].AcceptChanges();
            }
        }

        /// <summary>
        /// 一括編集後、仮更新前に行う再読込前の値もどし
        /// </summary>
        public void CancelEditAll(bool DoReset = false)
        {
            // Handles every row the same way but without AcceptChanges, so changed rows stay
            // Modified and keep their originals, even when DoReset restored their values.
            for (int j = 0; j < Table.Rows.Count; j++)
            {
                if (DoReset)
                {
                    for (int i = 0; i < Table.Columns.Count; i++)
                    {
                        Table.Rows[j][i] = Table.Rows[j][i, DataRowVersion.Original];
                    }
                }
                Table.Rows[j].CancelEdit();
            }
        }


        public void RejectChanges()
        {
            // 対象レコードを元に戻す（行追加を単にCancelEditしても何も起こらない
            if (CurrentIndex < Table.Rows.Count)
            {
                // For an Added row this removes it from Table, so the count drops by one and later
                // rows move up one index; for other rows the original values come back.
                Table.Rows[CurrentIndex].RejectChanges();
            }
        }


        /// <summary>
        /// 変更があるかをチェックする
        /// </summary>
        /// <param name="UserFld">True:ユーザーフィールドもチェックする</param>
        /// <param name="UserFldOnly">True:ユーザーフィールドののみをチェックする</param>
        /// <returns></returns>
        public bool ChkChangedData(bool UserFld = true, bool UserFldOnly = false)
        {
            // ''データを変更したときは、終了前にＤＢに書き込むことを確認させる
            // 一時的な処理の中間データの時は、true
            if (TextExtensions.isNull(tName)) { return true; }
            #region "局所ファンクション群"
            // Non-numeric columns are compared as the strings that XmJL_UserWhereNullOld returns
            // for the current and original values.
            Func<object, string> a = new Func<object, string>((value) => {
                // MsAccessが""からnullを返した時の為、値があるか判定
                return converter.XmJL_UserWhereNullOld(value);
            });
            #endregion
            
            // Numeric columns are compared as the decimals ToDecimal returns.
            Func<object, decimal> b = new Func<object, decimal>(ToDecimal);

            bool rtn = false;
            TxTable myT = new TxTable();
            FieldDef rec = new FieldDef();
            // The table definition is loaded only when user fields must be told apart; with
            // UserFld true and UserFldOnly false, myT is never consulted.
            if (!(UserFld) || UserFldOnly)
            {
                myT = AppStartup.Teigi.GetTable(tName);
            }

            /// 存在しない場合、新規データで入力とする
            if (HaveOrgRow)
            {
                // UserFld true with UserFldOnly false checks all columns; UserFld false checks
                // non-user fields whatever UserFldOnly is; both true checks user fields only. The
                // loop stops at the first column that differs.
                for (int i = 0; i < Table.Columns.Count; i++)
                {
                    if (UserFld || !(TextExtensions.isNotNull(tName)) || !(myT.GetField(Table.Columns[i].ColumnName).isUserField))
                    {
                        if (!(UserFld & UserFldOnly) || myT.GetField(Table.Columns[i].ColumnName).isUserField)
                        {
                            if (TextExtensions.In(DbControl.GetFieldType(Table.Columns[i]), AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat))
                            {
                                rtn = (b(Table.Rows[CurrentIndex][i]) != b(Table.Rows[CurrentIndex][i, DataRowVersion.Original]));
                            }
                            else
                            {
                                rtn = (a(Table.Rows[CurrentIndex][i]) != a(Table.Rows[CurrentIndex][i, DataRowVersion.Original]));
                            }

                            if (rtn) break;
                        }
                    }
                }
            }
            else
            {
                // A new row or an empty table counts as changed.
                rtn = true;
            }
            return rtn;//信用してよい
        }

        /// <summary>
        /// データの変更があるか判定
        /// </summary>
        public bool HaveOrgRow
        {
            get
            {
                // An empty table or an Added row has no Original version; any other row is tested
                // on the original of column 0 against null, a test that a DBNull value passes.
                if (Table.Rows.Count <= 0) { return false; }

                // 存在しない場合、新規データで入力とする
                if (Table.Rows[CurrentIndex].RowState == DataRowState.Added)
                {
                    return false;
                }
                else
                {
                    return Table.Rows[CurrentIndex][0, DataRowVersion.Original] != null;
                }
            }
        }

        /// <summary>
        /// フィールド（文字型）の値を返す
        /// </summary>
        public String GetStr(int i)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][i] is DBNull)
            {
                // An index past the end, a Deleted row or DBNull gives ""; RowState is tested
                // before the column is read, because reading a Deleted row's current value throws.
                return "";
            }
            else
            {
                return Table.Rows[CurrentIndex][i].ToString();
            }
        }
        /// <summary>
        /// Same as GetStr(int), but by column name.
        /// </summary>
        public String GetStr(String fld)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
            {
                return "";
            }
            else
            {
                return Table.Rows[CurrentIndex][fld].ToString();
            }
        }
        public String GetStr(String fld, Boolean Org)
        {
            // Org reads the Original version, which a Deleted row still has, so that branch needs
            // no Deleted check.
            if (Org)
            {
                // 範囲外
                if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex][fld, DataRowVersion.Original] is DBNull)
                {
                    return "";
                }
                else
                {
                    return Table.Rows[CurrentIndex][fld, DataRowVersion.Original].ToString();
                }
            }
            else
            {
                // 範囲外
                if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
                {
                    return "";
                }
                else
                {
                    return Table.Rows[CurrentIndex][fld].ToString();
                }
            }
        }

        /// <summary>
        /// Reads row y instead of the current row; CurrentIndex is left unchanged.
        /// </summary>
        public String GetStr(String fld, int y)
        {
            // 範囲外
            if (y >= Table.Rows.Count || Table.Rows[y].RowState == DataRowState.Deleted || Table.Rows[y][fld] is DBNull)
            {
                return "";
            }
            else
            {
                return Table.Rows[y][fld].ToString();
            }
        }

        /// <summary>
        /// フィールド（数値型）の値を返す
        /// </summary>
        public int GetInt(int i)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][i] is DBNull)
            {
                // Same guards as GetStr, with 0 as the fallback; any other value goes through
                // ConvI.
                return 0;
            }
            else
            {
                return converter.ConvI(Table.Rows[CurrentIndex][i]);
            }
        }
        public int GetInt(String fld)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
            {
                return 0;
            }
            else
            {
                return converter.ConvI(Table.Rows[CurrentIndex][fld]);
            }
        }
        public int GetInt(String fld, Boolean Org)
        {
            if (Org)
            {
                // 範囲外
                if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex][fld, DataRowVersion.Original] is DBNull)
                {
                    return 0;
                }
                else
                {
                    return converter.ConvI(Table.Rows[CurrentIndex][fld, DataRowVersion.Original]);
                }
            }
            else
            {
                // 範囲外
                if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
                {
                    return 0;
                }
                else
                {
                    return converter.ConvI(Table.Rows[CurrentIndex][fld]);
                }
            }
        }

        public int GetInt(String fld, int y)
        {
            // 範囲外
            if (y >= Table.Rows.Count || Table.Rows[y].RowState == DataRowState.Deleted || Table.Rows[y][fld] is DBNull)
            {
                return 0;
            }
            else
            {
                return converter.ConvI(Table.Rows[y][fld]);
            }
        }

        public Int64 GetInt_64(String fld)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
            {
                // Same guards, with the value converted by ConvI_64 into a 64-bit integer.
                return 0;
            }
            else
            {
                return converter.ConvI_64(Table.Rows[CurrentIndex][fld]);
            }
        }

        public double GetDbl(String fld)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
            {
                // Same guards, with the value converted by ConvDbl.
                return 0;
            }
            else
            {
                return converter.ConvDbl(Table.Rows[CurrentIndex][fld]);
            }
        }

        /// <summary>
        /// フィールド（数値型）の値を返す
        /// </summary>
        public Decimal GetDcm(int i)
        {
            // 範囲外、データ削除
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][i] is DBNull)
            {
                return 0;
            }
            else
            {
                // Unlike GetInt, nothing is converted: the stored value must be a boxed decimal,
                // or the cast throws InvalidCastException, which includes a column holding an int.
                return (decimal)Table.Rows[CurrentIndex][i];
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Decimal GetDcm(string fld)
        {
            // Reads the current version of the named field of the current row.
            return GetDcm(fld,false);
        }

        public Decimal GetDcm(String fld, Boolean Org)
        {
            if (Org)
            {
                // 範囲外
                if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex][fld, DataRowVersion.Original] is DBNull)
                {
                    return 0;
                }
                else
                {
                    return (decimal)Table.Rows[CurrentIndex][fld, DataRowVersion.Original];
                }
            }
            else
            {
                // 範囲外
                if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState == DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull)
                {
                    return 0;
                }
                else
                {
                    return (decimal)Table.Rows[CurrentIndex][fld];
                }
            }
        }

        public Decimal GetDcm(String fld, int y)
        {
            // Same guards as GetStr(fld, y) on row y, and the same boxed-decimal requirement for
            // the cast.
            if (y >= Table.Rows.Count || Table.Rows[y].RowState == DataRowState.Deleted || Table.Rows[y][fld] is DBNull)
            {
                return 0;
            }
            else
            {
                return (decimal)Table.Rows[y][fld];
            }
        }

        public Decimal GetPV(int i, bool Org = false)
        {
            // GetPV(3) reads the decimal column PV3 of the current row, or its original value when
            // Org is true.
            string fld = "PV" + i.ToString();

            return GetDcm(fld, Org);
        }
        public String GetNouba(int i, bool Org = false)
        {
            // GetNouba(2) reads column NOUBA2 as text, under the same guards as GetStr(fld, Org).
            string fld = "NOUBA" + i.ToString();

            return GetStr(fld, Org);
        }

    }
}

/*
 * Converts field values between their stored form and the text shown in grids and forms, covering
 * choice lists, dates, input timestamps, numbers and item quantities. EachGetText turns stored
 * text into display text, and EachSetText reverses it. Both pick a branch from the field type and
 * read decimal places and choice lists from db's table definition through TableField. Quantity
 * fields are scaled by the current row's item, found through GetRowItem, using a
 * StockMovementProcessor that is created on first use. Fields that are not in a table definition
 * get their type from a name map that InitializeKanzan_PreChk builds, or that ReSetTpWhenCalcField
 * builds on its first lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// 項目の値と表示文字列の相互変換（日付、数値の書式、数量の換算、区分の表示名）。
    /// AppStartup.Transactions として一つだけ作られる。
    /// </summary>
    public class TransactionBag
    {
        /// <summary>数量として品目の換算（KanzanZ と KanzanK）を掛ける項目種類。tpNoKanzanVol は換算しない</summary>
        private static readonly TFieldTp[] KanzanVolTpSet = new TFieldTp[] {
            TFieldTp.tpVol, TFieldTp.tpJVol, TFieldTp.tpIVol, TFieldTp.tpZaik, TFieldTp.tpZaiTai, TFieldTp.tpSeikVol,
            TFieldTp.tpVol0, TFieldTp.tpPlusMinusVol, TFieldTp.tpStZaik, TFieldTp.tpVolMitu };
        /// <summary>保存形式 YYYYMMDDS の日付項目</summary>
        private static readonly TFieldTp[] DateTpSet = new TFieldTp[] {
            TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate, TFieldTp.tpNoChkDate };

        /// <summary>テーブル定義にない項目（集計・計算項目）の名前 → 他のテーブル定義での項目種類</summary>
        private Dictionary<string, TFieldTp> calcFieldTp = null;
        /// <summary>
        /// Stays null until the KanzanLib property first needs it, and is then reused for every
        /// later conversion.
        /// </summary>
        private StockMovementProcessor kanzanLib = null;

        #region 換算の準備
        /// <summary>
        /// db.tName のテーブル定義から換算の準備をする。XCurre は 1：複数通貨を使い、テーブルに外貨の単価・金額・レートの項目がある、0：それ以外
        /// （-1 は未準備）。Force は呼出し側の区別のみで、どちらでも準備し直す。
        /// </summary>
        public void InitializeKanzan(DataRowEditor db, bool Force = true)
        {
            // XCurre is reset before any early return, so a table with no name or no definition,
            // or a setup without multiple currencies, always ends at 0.
            db.XCurre = 0;
            if (!AppStartup.Network.UseFukusuuCurre || TextExtensions.isNull(db.tName)) return;
            TxTable tbl = AppStartup.Teigi.GetTable(db.tName);
            if (tbl == null) return;
            // The loop stops at the first field whose type is in either rate or currency set,
            // because one such field is enough to set 1.
            foreach (FieldDef f in DefinedFields(tbl))
            {
                if (TextExtensions.In(f.Tp, AppGlobals.RateCurrKaiTpSet) || TextExtensions.In(f.Tp, AppGlobals.RateCurrUriTpSet))
                {
                    db.XCurre = 1;
                    return;
                }
            }
        }

        /// <summary>
        /// 常設の集計項目を調べる：全テーブルの定義から、項目名ごとに最初に見つかった項目種類（tpNon 以外）を覚える
        /// </summary>
        public void InitializeKanzan_PreChk()
        {
            // The map is rebuilt from scratch on each call, so calling this again picks up the
            // current definitions.
            calcFieldTp = new Dictionary<string, TFieldTp>();
            foreach (TxTable tbl in AppStartup.Teigi.Tables)
            {
                foreach (FieldDef f in DefinedFields(tbl))
                {
                    // The first table wins. A name that appears in several tables keeps the type
                    // from the earliest table in Teigi.Tables order, and later duplicates are
                    // ignored.
                    if (f.Tp != TFieldTp.tpNon && TextExtensions.isNotNull(f.Name) && !calcFieldTp.ContainsKey(f.Name))
                    {
                        calcFieldTp.Add(f.Name, f.Tp);
                    }
                }
            }
        }

        /// <summary>
        /// db のテーブル定義にない項目なら、集計項目として調べた項目種類を tp に入れる。定義にある項目、見つからない項目は tp のまま
        /// </summary>
        public void ReSetTpWhenCalcField(DataRowEditor db, ref TFieldTp tp, string fieldName)
        {
            // A field defined in db's own table keeps the type the caller passed. Only names
            // missing from that table are looked up.
            if (TextExtensions.isNull(fieldName) || TableField(db, fieldName) != null) return;
            // The map is built lazily here, so callers do not have to call InitializeKanzan_PreChk
            // first.
            if (calcFieldTp == null) InitializeKanzan_PreChk();
            TFieldTp calcTp;
            // The lookup uses the upper-cased name with the dictionary's default comparer, so only
            // keys stored in upper case can match.
            if (calcFieldTp.TryGetValue(fieldName.ToUpper(), out calcTp))
            {
                tp = calcTp;
            }
        }
        #endregion

        #region 値 → 表示
        /// <summary>
        /// 保存値の文字列 Text を表示文字列にする。
        /// コンボボックス列は値を表示名に、tpSeikKubu は選択肢の表示名に、日付は ShowDateFormat で、tpTeis（入力日時）は日付と時刻に、
        /// 数値の項目（IntDcmTpSet）は品目の換算（数量）の後、項目の小数桁でカンマ付きにする。
        /// テキスト入出力中（TextReadWrite）で TextNoKanzan の時は、数値は換算も書式もしない。NoShiftMode の時は、日付にシフトを付けない。
        /// ReadBack（取込みで読み戻すテキスト）の時は、表示形式が 9 桁になる日付は保存形式のままにする：取込み（SetDateFormat）は 9 桁の日付を保存形式として読む。
        /// </summary>
        public void EachGetText(DataRowEditor db, TFieldTp tp, string colName, ref string Text, DataGridViewColumn Column = null, bool NoShiftMode = false, bool ReadBack = false)
        {
            if (TextExtensions.isNull(Text) || tp == TFieldTp.tpNoSetEvent) return;

            // A combo box column takes priority over the field type. The value becomes the display
            // member of the first data row whose value-member text equals it, and no other
            // conversion runs. If no row matches, or if the source is not a DataTable holding both
            // columns, Text stays as it was.
            if (Column is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxColumn cmb = (DataGridViewComboBoxColumn)Column;
                DataTable dt = cmb.DataSource as DataTable;
                if (dt != null && dt.Columns.Contains(cmb.ValueMember) && dt.Columns.Contains(cmb.DisplayMember))
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        if (AppStartup.Ui.ConvS(r[cmb.ValueMember]) == Text)
                        {
                            Text = AppStartup.Ui.ConvS(r[cmb.DisplayMember]);
                            break;
                        }
                    }
                }
                return;
            }

            if (tp == TFieldTp.tpSeikKubu)
            {
                // A display name that matches no entry in the list leaves Text unchanged.
                foreach (ChoiceItem item in SeikKubuList(db, colName))
                {
                    if (AppStartup.Ui.ConvS(item.InpuVal) == Text)
                    {
                        Text = item.ShowVal;
                        break;
                    }
                }
            }
            else if (TextExtensions.In(tp, DateTpSet))
            {
                // 保存形式（6～9桁）のものだけ表示形式にする
                if (Text.Length >= 6 && Text.Length <= 9)
                {
                    // NoShiftMode selects the year-month-day form, so no shift part is shown.
                    string shown = NoShiftMode ? AppStartup.Ui.ShowDateFormatYMD(Text) : AppStartup.Ui.ShowDateFormat(Text);
                    if (!ReadBack || shown.Length != 9) Text = shown;
                }
            }
            else if (tp == TFieldTp.tpTeis)
            {
                Text = ShowTimeStamp(Text);
            }
            else if (TextExtensions.In(tp, AppGlobals.IntDcmTpSet) && !NoKanzanText())
            {
                decimal v;
                // Text that still does not parse after its commas are removed is left exactly as
                // it was.
                if (!decimal.TryParse(AppStartup.Ui.DelComma(Text), out v)) return;
                // Quantity types are scaled only when conversion is switched on and an item is
                // found for the row's CODE and BUMO. Otherwise v keeps the stored number and is
                // only formatted.
                if (TextExtensions.In(tp, KanzanVolTpSet) && AppStartup.Network.DoKanzan)
                {
                    TItemMemoryRc itemRc;
                    if (GetRowItem(db, out itemRc))
                    {
                        // The item record's KanzanZ is passed as the mode and its KanzanK as the
                        // factor.
                        SetKanzanVol(itemRc, itemRc.KanzanZ, ref v);
                    }
                }
                int period;
                // Decimal places come from the field definition first. A field outside the
                // definition falls back to the system quantity precision only for quantity types.
                // Any other undefined numeric field keeps its original text.
                FieldDef fd = TableField(db, colName);
                if (fd != null)
                {
                    period = fd.DecimalPoint;
                }
                else if (TextExtensions.In(tp, KanzanVolTpSet))
                {
                    period = AppStartup.Network.PeriodVol;
                }
                else
                {
                    return;
                }
                Text = AppStartup.Ui.FormatDbl(AppStartup.Ui.MakeFormat(period), v);
            }
        }
        #endregion

        #region 表示 → 値
        /// <summary>
        /// 表示文字列 Value を保存する値にする（EachGetText の逆）。
        /// tpSeikKubu は選択肢の値に、日付は SetDateFormat で YYYYMMDDS に、数値の項目はカンマを除いた decimal（列が他の数値型ならその型）にし、
        /// 数量は品目の換算を戻す。変換しないものは Value そのものを返す。
        /// </summary>
        public object EachSetText(DataRowEditor db, TFieldTp tp, string colName, string Value)
        {
            // Empty values and tpNoSetEvent return the input string unchanged, so the result can
            // be either a string or a converted object.
            if (TextExtensions.isNull(Value) || tp == TFieldTp.tpNoSetEvent) return Value;

            if (tp == TFieldTp.tpSeikKubu)
            {
                return SeikKubuValue(SeikKubuList(db, colName), Value);
            }
            if (TextExtensions.In(tp, DateTpSet))
            {
                return AppStartup.Ui.SetDateFormat(Value);
            }
            if (TextExtensions.In(tp, AppGlobals.IntDcmTpSet) && !NoKanzanText())
            {
                decimal v;
                // Unparseable text is returned as the original string, not as a number.
                if (!decimal.TryParse(AppStartup.Ui.DelComma(Value), out v)) return Value;
                if (TextExtensions.In(tp, KanzanVolTpSet) && AppStartup.Network.DoKanzan)
                {
                    TItemMemoryRc itemRc;
                    if (GetRowItem(db, out itemRc))
                    {
                        // The scaling is undone with the same item mode and factor that
                        // EachGetText used, so a display-then-store round trip gives the stored
                        // quantity back.
                        v = ResetKanzanVol(itemRc, itemRc.KanzanZ, v);
                    }
                }
                // The result matches the column's numeric type so it can be stored in the
                // DataTable directly. Decimal columns and columns of other types receive the
                // decimal itself.
                if (db.FieldExist(colName))
                {
                    Type t = db.Table.Columns[colName].DataType;
                    if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(double) || t == typeof(float))
                    {
                        // For integer columns, Convert.ChangeType rounds to the nearest integer
                        // with ties going to even, so 2.5 becomes 2 and 3.5 becomes 4. It throws
                        // OverflowException when the value does not fit the type.
                        return Convert.ChangeType(v, t);
                    }
                }
                return v;
            }
            return Value;
        }

        /// <summary>
        /// 入力された値（表示形式）の換算前の値（保存する値）。EachSetText と同じ変換
        /// </summary>
        public object GetKanzanMaeVal(DataRowEditor db, TFieldTp tp, string fieldName, object Value)
        {
            // The object is turned into text first, so every value goes through the same string
            // path as typed input.
            return EachSetText(db, tp, fieldName, AppStartup.Ui.ConvS(Value));
        }

        /// <summary>
        /// 製造（SeikTbl）の区分の表示名 Text を区分の値にする。表示名に当たらなければ Text のまま
        /// </summary>
        public object GQFSeikKubuSetText(string field, string Text)
        {
            // The SeikTbl field is read directly without a row editor, so this works when no db is
            // at hand.
            return SeikKubuValue(AppStartup.Teigi.GetTable(AppStartup.SeikTbl).GetField(field).PullDowmList, Text);
        }
        #endregion

        #region 数量の換算
        /// <summary>
        /// 確定単位の数量を表示単位にする（KanzanJ 0:そのまま 1:×KanzanK 2:÷KanzanK）。KanzanK が 0 の時はそのまま
        /// </summary>
        public void SetKanzanVol(decimal KanzanK, int KanzanJ, ref decimal vol)
        {
            // A zero factor leaves vol unchanged in every mode, and ResetKanzanVol checks the same
            // condition.
            if (KanzanK == 0) return;
            vol = KanzanLib.SetKanzanJ(vol, KanzanJ, KanzanK);
        }

        public void SetKanzanVol(TItemMemoryRc ItemRc, int KanzanJ, ref decimal vol)
        {
            SetKanzanVol(ItemRc.KanzanK, KanzanJ, ref vol);
        }

        /// <summary>
        /// 表示単位の数量を確定単位に戻す（SetKanzanVol の逆）。KanzanK が 0 の時はそのまま
        /// </summary>
        public decimal ResetKanzanVol(TItemMemoryRc ItemRc, int KanzanJ, decimal vol)
        {
            if (ItemRc.KanzanK == 0) return vol;
            return KanzanLib.ResetKanzanJ(vol, KanzanJ, ItemRc.KanzanK);
        }
        #endregion

        #region 内部
        private StockMovementProcessor KanzanLib
        {
            get
            {
                // The processor is built once, on first access, from the Network settings and is
                // shared by both directions of conversion.
                if (kanzanLib == null) kanzanLib = new StockMovementProcessor(AppStartup.Network, null);
                return kanzanLib;
            }
        }

        /// <summary>テキスト入出力中で、換算しない設定の時</summary>
        private bool NoKanzanText()
        {
            // Both flags must be set. Only then do numeric fields skip conversion and formatting,
            // in both EachGetText and EachSetText.
            return AppGlobals.TextReadWrite && AppGlobals.TextNoKanzan;
        }

        /// <summary>db のテーブル定義の項目（定義にない時は null）</summary>
        private FieldDef TableField(DataRowEditor db, string colName)
        {
            // Null here means "not defined", which sends callers to their fallbacks, such as
            // quantity precision or the SeikTbl choice list.
            if (TextExtensions.isNull(db.tName) || TextExtensions.isNull(colName)) return null;
            TxTable tbl = AppStartup.Teigi.GetTable(db.tName);
            if (tbl == null) return null;
            FieldDef fd = tbl.GetField(colName);
            // A field with an empty name counts as undefined.
            return TextExtensions.isNull(fd.Name) ? null : fd;
        }

        /// <summary>テーブルに定義された項目（TxTable.GetField と同じく、未初期化なら初期化する）</summary>
        private IEnumerable<FieldDef> DefinedFields(TxTable tbl)
        {
            // The table is initialized only when it is not marked as initialized and has no fields
            // yet.
            if (!tbl.Inited & tbl._fields.Count == 0)
            {
                tbl.Init();
            }
            // A copy of the values is returned, so the loops that use it do not run over the live
            // collection.
            return new List<FieldDef>(tbl._fields.Values);
        }

        /// <summary>現在行の CODE・BUMO の品目情報</summary>
        private bool GetRowItem(DataRowEditor db, out TItemMemoryRc itemRc)
        {
            // itemRc is always a fresh record, so a false result hands the caller an empty record,
            // not stale data.
            itemRc = new TItemMemoryRc();
            if (!db.FieldExist("CODE")) return false;
            string code = AppStartup.Ui.ConvS(db.GetVal("CODE"));
            // A table without a BUMO column looks the item up with an empty department.
            string bumo = db.FieldExist("BUMO") ? AppStartup.Ui.ConvS(db.GetVal("BUMO")) : "";
            return AppStartup.LedgerDb.GetItemRc(code, bumo, ref itemRc, "", false);
        }

        /// <summary>区分の選択肢：db のテーブルの項目、無ければ製造（SeikTbl）の項目のもの</summary>
        private List<ChoiceItem> SeikKubuList(DataRowEditor db, string colName)
        {
            FieldDef fd = TableField(db, colName);
            List<ChoiceItem> list = fd == null ? null : fd.PullDowmList;
            // A field that is undefined or has no choice list falls back to the SeikTbl field of
            // the same name.
            if (list == null) list = AppStartup.Teigi.GetTable(AppStartup.SeikTbl).GetField(colName).PullDowmList;
            // This never returns null, so callers can loop over the result without checking it.
            return list ?? new List<ChoiceItem>();
        }

        private object SeikKubuValue(List<ChoiceItem> list, string Text)
        {
            if (list != null && TextExtensions.isNotNull(Text))
            {
                foreach (ChoiceItem item in list)
                {
                    // The first entry whose display text matches exactly wins. The comparison is
                    // ordinal and case-sensitive.
                    if (item.ShowVal == Text) return item.InpuVal;
                }
            }
            return Text;
        }

        /// <summary>
        /// 入力日時（TodayInputDate の yyMMddHHmmss、ミリ秒付きは yyMMddHHmmssfff）を ShowDateFormattpTeis の日付と時刻にする。
        /// 数値でない、桁数が合わない時はそのまま
        /// </summary>
        private string ShowTimeStamp(string Text)
        {
            decimal d;
            // Non-numeric, zero or negative values come back unchanged.
            if (!decimal.TryParse(Text, out d) || d <= 0) return Text;
            // Truncating drops any fraction and the leading zero of the number, which is why an
            // 11- or 14-digit result gets a zero put back in front.
            string s = Math.Truncate(d).ToString("0");
            if (s.Length == 11 || s.Length == 14) s = "0" + s;   // 年の10の位が0の時
            if (s.Length != 12 && s.Length != 15) return Text;
            // Characters 6-7, 8-9 and 10-11 become hh:mm:ss, and in the 15-digit form the last
            // three characters are added as milliseconds. The first six characters are passed to
            // the date formatter.
            string t = s.Substring(6, 2) + ":" + s.Substring(8, 2) + ":" + s.Substring(10, 2);
            if (s.Length == 15) t = t + "." + s.Substring(12, 3);
            return AppStartup.Ui.ShowDateFormattpTeis(s.Substring(0, 6)) + " " + t;
        }
        #endregion
    }
}

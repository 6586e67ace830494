/*
 * Wraps a data grid so callers read and write named columns as typed values instead of raw cell
 * objects. There are two ways in: properties such as Code, RBan or Hand work on CurrentRow and can
 * be set, while the methods ending in R take a row index and only read. Every accessor except
 * GetPV runs inside try/catch. On failure it reports through frmErr, with a translated message
 * plus the member name, and returns a default: "" for strings, 0 for numbers. Numeric readers also
 * turn DBNull into 0, so callers cannot tell an empty cell, a real zero and a failed read apart.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// This is My Base Class for DataGridView
    /// </summary>
    public class ItemGrid : ExtendedDataGrid
    {
        /// <summary>
        /// 必要ならデザイナで使用される変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The handler is taken from AppGlobals.Err once, when the grid is constructed. Assigning
        /// AppGlobals.Err afterwards does not change where this instance sends its reports.
        /// </summary>
        private ErrorHandler frmErr = AppGlobals.Err;

        /// <summary>
        /// Constructor for use without a container; InitializeComponent still creates the
        /// components container.
        /// </summary>
        public ItemGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 指定された IContainer に追加して新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">このコントロールを含む IContainer 。</param>
        public ItemGrid(IContainer container)
        {
            // コンポーネント デザイナ サポートに必要です。
            container.Add(this);
            // The grid is added to the container before it is initialized, so disposing that
            // container also disposes this grid, and with it its own components.
            InitializeComponent();
        }

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is null until InitializeComponent has run, so this check keeps Dispose
            // from failing on a partly built grid. base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// PVを取得する
        /// </summary>
        /// <param name="i"></param>
        /// <param name="RowInd"></param>
        /// <returns></returns>
        public decimal GetPV(int i,int RowInd)
        {
            // The column name is built by appending the number without padding. For example, i = 3
            // gives "PV3" and i = 12 gives "PV12".
            string s = "PV" + i.ToString();
            // Unlike the other accessors this has no try/catch. A missing column, a bad row index
            // or a failure inside ConvD reaches the caller, and a DBNull cell is passed to ConvD
            // as is rather than mapped to 0 here.
            return AppGlobals.UL.ConvD(this[s,RowInd].Value);
        }


        /// <summary>
        /// コードプロパティ
        /// </summary>
        public string Code
        {
            get
            {
                try
                {
                    // With no current row, for example in an empty grid, the getter returns ""
                    // without reporting anything.
                    if (CurrentRow == null)
                        return "";
                    // ToString on a null cell value throws, and the catch below turns that into ""
                    // plus an error report. DBNull converts to "" silently.
                    return CurrentRow.Cells["CODE"].Value.ToString();

                }
                catch (Exception Err)
                {
                    // The message is two translated texts joined by a space, followed by the
                    // member name with no separator. Every accessor builds it this way, so reports
                    // differ only in that suffix.
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Code", Err, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    // Without a current row the assignment is dropped silently, so callers must
                    // select a row first if the value has to be stored.
                    if (CurrentRow == null)
                        return;
                    // The string is stored exactly as given. Any exception raised by the
                    // assignment ends in the catch, where it is reported and the value is
                    // discarded.
                    CurrentRow.Cells["CODE"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Code", Err, false, false);
                    return;
                }
            }
        }
        /// <summary>
        ///     行指定付きのコードプロパティ。
        ///</summary>
        public string CodeR(int RowInd)
        {
            try
            {
                // An index outside the row collection makes the indexer throw, and the catch
                // converts that to "". So CodeR(-1) or CodeR(RowCount) returns "" after reporting
                // an error.
                if (Rows[RowInd] == null)
                    return "";
                // Reads by column name and row index, so the result does not depend on which row
                // is current.
                return this["CODE", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Code(int RowInd)", Err, false, false);
                return "";
            }
        }


        /// <summary>
        ///     追番プロパティ
        /// </summary>
        public int BunR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                // DBNull is checked before conversion because Convert.ToInt32 throws on it. Here
                // it becomes 0 with no error report.
                if (this["BUN", RowInd].Value is DBNull)
                    return 0;
                // Convert.ToInt32 accepts numbers and numeric strings, and a null value gives 0.
                // Text such as "abc" throws and is reported before 0 is returned. A fractional
                // value is rounded to even, so 2.5 gives 2 and 3.5 gives 4.
                return Convert.ToInt32(this["BUN", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Bun(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        ///  定欠区分プロパティ
        /// </summary>
        public int TKubuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["TKUBU", RowInd].Value is DBNull)
                    return 0;
                // Callers cannot separate an unset TKUBU from a stored 0, because a DBNull, a
                // missing column and a bad index all end as 0.
                return Convert.ToInt32(this["TKUBU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "TKubu(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        ///  定時間プロパティ
        /// </summary>
        public decimal TJituR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["TJITU", RowInd].Value is DBNull)
                    return 0;
                // Convert.ToDecimal keeps fractions, so a cell holding 7.25 returns 7.25. A string
                // value is parsed with the current culture's number format.
                return Convert.ToDecimal(this["TJITU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "TJitu(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// 作2区分プロパティ
        /// </summary>
        public int SKubuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["SKUBU", RowInd].Value is DBNull)
                    return 0;
                // Reads SKUBU with the same int rules as BunR: an empty cell or any failure gives
                // 0.
                return Convert.ToInt32(this["SKUBU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "SKubu(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// 作2確区分プロパティ
        /// </summary>
        public int SKakuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["SKAKU", RowInd].Value is DBNull)
                    return 0;
                // Reads SKAKU under the same rules; 0 is returned both for a stored 0 and for a
                // failed read.
                return Convert.ToInt32(this["SKAKU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "SKaku(int RowInd)", Err, false, false);
                return 0;
            }
        }
        /// <summary>
        /// 調整区分プロパティ
        /// </summary>
        public int SDKakuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["SDKAKU", RowInd].Value is DBNull)
                    return 0;
                // Reads SDKAKU under the same int rules as the readers above.
                return Convert.ToInt32(this["SDKAKU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "SDKaku(int RowInd)", Err, false, false);
                return 0;
            }
        }


        /// <summary>
        /// 振替先RBANプロパティ
        /// </summary>
        public int RBan
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return 0;
                    // Reads RBAN from the current row with the same rules as RBanR: no row, DBNull
                    // or a failed conversion all give 0.
                    if (CurrentRow.Cells["RBAN"].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(CurrentRow.Cells["RBAN"].Value);

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "RBan", Err, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    // The int is boxed into the cell. DBNull is never written here, so setting 0
                    // stores 0 rather than clearing the cell.
                    CurrentRow.Cells["RBAN"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "RBan", Err, false, false);
                    return;
                }
            }
        }
        /// <summary>
        ///     行指定付きの振替先RBANプロパティ。
        ///</summary>
        public int RBanR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["RBAN", RowInd].Value is DBNull)
                    return 0;
                // Works independently of CurrentRow, so for the current row
                // RBanR(CurrentRow.Index) and RBan apply the same conversion to the same cell.
                return Convert.ToInt32(this["RBAN", RowInd].Value);

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "RBan(int RowInd)", Err, false, false);
                return 0;
            }
        }


        /// <summary>
        /// 登録順下位3桁プロパティ
        /// </summary>
        public string POrder
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return "";
                    // Returns the cell text as stored, with no trimming or padding applied.
                    return CurrentRow.Cells["PORDER"].Value.ToString();

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "POrder", Err, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    // The string is stored as given; its length and format are not checked here.
                    CurrentRow.Cells["PORDER"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "POrder", Err, false, false);
                    return;
                }
            }
        }
        /// <summary>
        ///     行指定付きの登録順下位3桁プロパティ。
        ///</summary>
        public string POrderR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                // Row-indexed form of the POrder getter; a blank or DBNull cell gives "" with no
                // report.
                return this["PORDER", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "POrder(int RowInd)", Err, false, false);
                return "";
            }
        }

        /// <summary>
        /// 枝番上位3桁プロパティ
        /// </summary>
        public int PEda
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return 0;
                    // An empty PEDA cell gives 0 before Convert.ToInt32 is reached, where DBNull
                    // would throw.
                    if (CurrentRow.Cells["PEDA"].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(CurrentRow.Cells["PEDA"].Value);

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "PEda", Err, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    // Writes the int to the current row's PEDA cell. The getter reads it back
                    // through Convert.ToInt32.
                    CurrentRow.Cells["PEDA"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "PEda", Err, false, false);
                    return;
                }
            }
        }
        /// <summary>
        ///     行指定付きの枝番上位3桁プロパティ。
        ///</summary>
        public int PEdaR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["PEDA", RowInd].Value is DBNull)
                    return 0;
                // Row-indexed form of PEda, with the same mapping of DBNull and failures to 0.
                return Convert.ToInt32(this["PEDA", RowInd].Value);

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "PEda(int RowInd)", Err, false, false);
                return 0;
            }
        }


        /// <summary>
        /// 親コードプロパティ
        /// </summary>
        public string OyaCodeR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                // An empty result can mean a blank cell, a DBNull, a null value (reported) or a
                // bad index (reported).
                return this["OYACODE", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "OyaCode(int RowInd)", Err, false, false);
                return "";
            }
        }

        /// <summary>
        /// Reads NOUBA as text under the same rules as CodeR.
        /// </summary>
        public string NoubaR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                return this["NOUBA", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Nouba(int RowInd)", Err, false, false);
                return "";
            }
        }

        /// <summary>
        /// カンバン量プロパティ
        /// </summary>
        public decimal KVolR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["KVOL", RowInd].Value is DBNull)
                    return 0;
                // KVOL is read as a decimal, so fractional amounts survive. DBNull and failures
                // give 0.
                return Convert.ToDecimal(this["KVOL", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "KVol(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// カンバンコードプロパティ
        /// </summary>
        public string KCodeR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                // Reads KCODE as text. A null cell value reaches the catch and yields "" after a
                // report.
                return this["KCODE", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "KCode(int RowInd)", Err, false, false);
                return "";
            }
        }

        /// <summary>
        /// 確定数プロパティ
        /// </summary>
        public decimal KakuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["KAKU", RowInd].Value is DBNull)
                    return 0;
                // Reads KAKU as a decimal under the same rules as KVolR.
                return Convert.ToDecimal(this["KAKU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Kaku(int RowInd)", Err, false, false);
                return 0;
            }
        }
        /// <summary>
        /// 照合登録順下位3桁
        /// </summary>
        public string iPOrderR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                // Reads IPORDER, which is a separate column from the PORDER read by POrderR; the
                // two are not compared here.
                return this["IPORDER", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "iPOrder(int RowInd)", Err, false, false);
                return "";
            }
        }

        /// <summary>
        /// 手配指示区分プロパティ
        /// </summary>
        public int Hand
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return 0;
                    if (CurrentRow.Cells["HAND"].Value is DBNull)
                        return 0;
                    // Reads HAND from the current row; no row, DBNull or a conversion failure
                    // gives 0.
                    return Convert.ToInt32(CurrentRow.Cells["HAND"].Value);

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Hand", Err, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    // Stores the int in HAND of the current row. With no current row nothing is
                    // written and nothing is reported.
                    CurrentRow.Cells["HAND"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Hand", Err, false, false);
                    return;
                }
            }
        }

        /// <summary>
        /// 手配抑制区分プロパティ
        /// </summary>
        public int FixLevelR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["FIXLEVEL", RowInd].Value is DBNull)
                    return 0;
                // Reads FIXLEVEL as an int; an empty cell and a failed read are both 0.
                return Convert.ToInt32(this["FIXLEVEL", RowInd].Value);

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "FixLevel(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// 動的履歴更新区分プロパティ
        /// </summary>
        public int DoRirekiKoR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["DORIREKIKO", RowInd].Value is DBNull)
                    return 0;
                // Reads DORIREKIKO as an int under the same rules.
                return Convert.ToInt32(this["DORIREKIKO", RowInd].Value);

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "DoRirekiKo(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// 動的確定数プロパティ
        /// </summary>
        public decimal dKakuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["DKAKU", RowInd].Value is DBNull)
                    return 0;
                // Reads DKAKU, a different column from the KAKU read by KakuR, as a decimal.
                return Convert.ToDecimal(this["DKAKU", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "dKaku(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// 日付Ｎプロパティ
        /// </summary>
        public int DayNR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["DAYN", RowInd].Value is DBNull)
                    return 0;
                // Returns DAYN as an integer; nothing here converts it to a date.
                return Convert.ToInt32(this["DAYN", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "DayN(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// カレンダプロパティ
        /// </summary>
        public int CaleSR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["CALES", RowInd].Value is DBNull)
                    return 0;
                // Reads CALES as an int; 0 covers empty, missing and failed cases alike.
                return Convert.ToInt32(this["CALES", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "CaleS(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// カレンダNoプロパティ
        /// </summary>
        public int CaleNoR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return 0;
                if (this["CALENO", RowInd].Value is DBNull)
                    return 0;
                // Reads CALENO as an int under the same rules as CaleSR.
                return Convert.ToInt32(this["CALENO", RowInd].Value);
            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "CaleNo(int RowInd)", Err, false, false);
                return 0;
            }
        }

        /// <summary>
        /// 備考プロパティ
        /// </summary>
        public string BumoR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                // Reads BUMO as text, so a DBNull cell gives "" silently.
                return this["BUMO", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "Bumo(int RowInd)", Err, false, false);
                return "";
            }
        }

        /// <summary>
        /// 変更区分プロパティ
        /// </summary>
        public string AKubuR(int RowInd)
        {
            try
            {
                if (Rows[RowInd] == null)
                    return "";
                // Row-indexed counterpart of the AKubu property below, with the same "" result for
                // missing rows or values.
                return this["AKUBU", RowInd].Value.ToString();

            }
            catch (Exception Err)
            {
                frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "AKubu(int RowInd)", Err, false, false);
                return "";
            }
        }
        /// <summary>
        /// Exposes FDATE of the current row as text; dates are neither parsed nor formatted here.
        /// The getter returns whatever ToString gives for the stored value, which for a DateTime
        /// depends on the current culture. The setter stores the string itself.
        /// </summary>
        public string FDate
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return "";
                    return CurrentRow.Cells["FDATE"].Value.ToString();

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "FDate", Err, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    CurrentRow.Cells["FDATE"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "FDate", Err, false, false);
                    return;
                }
            }
        }

        /// <summary>
        /// Works like FDate but on the SFDATE column; the two cells are independent.
        /// </summary>
        public string SFDate
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return "";
                    return CurrentRow.Cells["SFDATE"].Value.ToString();

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "SFDate", Err, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    CurrentRow.Cells["SFDATE"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "SFDate", Err, false, false);
                    return;
                }
            }
        }
        /// <summary>
        /// Read/write form of AKubuR for the current row. A set with no current row is dropped
        /// without a report.
        /// </summary>
        public string AKubu
        {
            get
            {
                try
                {
                    if (CurrentRow == null)
                        return "";
                    return CurrentRow.Cells["AKUBU"].Value.ToString();

                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "AKubu", Err, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (CurrentRow == null)
                        return;
                    CurrentRow.Cells["AKUBU"].Value = value;
                }
                catch (Exception Err)
                {
                    frmErr.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "AKubu", Err, false, false);
                    return;
                }
            }
        }
    }
}

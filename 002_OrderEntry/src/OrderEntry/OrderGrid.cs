/*
 * Extends EnhancedGrid with corrections that run only under the Mono runtime, plus typed accessors
 * for named columns. Under Mono, SetCurrentCellAddressCore detects a grid still holding a row its
 * bound list has dropped. It records the requested cell in removedRowColumn/removedRowNext and
 * clears the current cell; OnRowsRemoved then places the cell once the row is gone. It also raises
 * RowValidating/RowValidated on row changes, and FirstDisplayedScrollingRowIndex reads the base
 * grid's private first-row state. The accessors read or write one column of the current row or of
 * a row index, log exceptions through Err.InCatch and return 0 or "" instead.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using AlneNix;

namespace OrderEntry
{
    public class OrderGrid : EnhancedGrid    //DGV
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Taken from AppStartup.Err once, when each grid instance is created; every accessor below
        /// reports its caught exceptions to it.
        /// </summary>
        private ErrorHandler Err = AppStartup.Err;

        public OrderGrid()
        {
            // この呼び出しはデザイナーで必要です。
            InitializeComponent();
        }

        /// <summary>
        /// Adding the grid to the container ties its disposal to the container's, before the
        /// designer-generated setup runs.
        /// </summary>
        public OrderGrid(System.ComponentModel.IContainer container)
        {
            ///
            /// この呼び出しは COM コンポーネント デザイナーで必要です。
            ///
            container.Add(this);
            // この呼び出しはデザイナーで必要です。
            InitializeComponent();
        }

        #region コンポーネント デザイナで生成されたコード

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose later disposes; nothing is added to it here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        // A row its list has dropped (a master row deleted, a pending line dropped) is still in Mono's grid
        // when Mono moves the current cell off it, onto the next row by its grid index, an index the list
        // already gives to the row after that: On_g_RowEnter read past the list, DataView swallowed the
        // exception with the rest of the removal, and the row stayed in the grid as current (#31630 "There
        // is no row at position 1." in MeisaiHyouji). As under .NET, the row is left first and the row
        // that takes its place is entered once it is out of the grid.
        private int removedRowColumn = -1, removedRowNext = -1;

        /// <summary>
        /// The base call runs first so Rows.Count already excludes the removed row when the
        /// recorded target is checked below.
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            // The target index was taken before removal, so a target after the removed row shifts
            // down by one. Example: current row 1 is dropped, Mono asks for row 2, e.RowIndex is
            // 1; since 2 > 1 the cell goes to row 1, the row that followed. A target at or before
            // e.RowIndex keeps its index.
            int row = removedRowNext > e.RowIndex ? removedRowNext - 1 : removedRowNext;
            // Cleared at once so a later, unrelated removal does not move the current cell again.
            removedRowNext = -1;
            // Acts only when a target was recorded, the current cell was cleared by that
            // recording, and the target is still inside the grid. The call goes through this
            // class's override, which now finds grid and list counts equal and passes the move to
            // the base method without raising validation, as no cell is current.
            if (row != -1 && CurrentCell == null && row < Rows.Count) SetCurrentCellAddressCore(removedRowColumn, row, true, false, false);
        }

        // Mono's DataGridView raises no RowValidating/RowValidated; .NET raises them for the row being
        // left before the current cell moves to another row, and a cancel keeps it (the data panel saves
        // the row there, DataHouseControl.On_g_RowValidating). A move that follows the list's own
        // position (its data reloaded) validates nothing, as under .NET; there a cell left in edit whose
        // list row is gone is dropped, as under .NET (Mono would commit and check it into no row: #31155).
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // Checked on every call; under .NET all three Mono branches are skipped and the method
            // only forwards to the base.
            bool mono = Type.GetType("Mono.Runtime") != null;
            // True when the grid holds more data rows than the bound list, leaving out the new-row
            // placeholder if there is one. Example: list count 2, grid Rows.Count 4 including the
            // new row gives 4 - 1 = 3 > 2. rowIndex != -1 keeps the clearing call below from
            // entering this branch again.
            if (mono && DataSource != null && CurrentCell != null && rowIndex != -1
                && Rows.Count - (NewRowIndex == -1 ? 0 : 1) > BindingContext[DataSource, DataMember].Count)
            {
                removedRowColumn = columnIndex;
                removedRowNext = rowIndex;
                // The nested call with -1, -1 skips the branch above and goes through the edit and
                // validation checks below before the base clears the current cell.
                SetCurrentCellAddressCore(-1, -1, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
                // Reports the move as not made; OnRowsRemoved finishes it once the stale row has
                // left the grid.
                return false;
            }
            // An edit on a row whose list item is gone is discarded before the move, so no value
            // is committed to a missing row.
            if (mono && DataSource != null && IsCurrentCellInEditMode && CurrentRow.DataBoundItem == null) CancelEdit();
            // Validation is raised only for a change of row. For a bound grid it is skipped when
            // the target equals the list's Position, a move driven by the list itself; an unbound
            // grid validates every row change.
            if (mono && CurrentCell != null && rowIndex != CurrentCell.RowIndex
                && (DataSource == null || BindingContext[DataSource, DataMember].Position != rowIndex))
            {
                // Built from the row being left, not the target, matching the row and column .NET
                // reports for RowValidating.
                DataGridViewCellCancelEventArgs e = new DataGridViewCellCancelEventArgs(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
                OnRowValidating(e);
                // A handler that cancels keeps the current cell where it is, and RowValidated is
                // not raised.
                if (e.Cancel) return false;
                OnRowValidated(new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
            }
            // Performs the actual move with the caller's original arguments once no correction has
            // stopped it.
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        // Mono's DataGridView gives back the FirstDisplayedScrollingRowIndex last set (it neither scrolls
        // there nor follows the rows), while its DisplayedRowCount counts from the row it shows first; .NET
        // gives the row shown first. Under Mono the row shown first is given, as under .NET, so CallCalcFields
        // stays within the list (a redisplay set it to the found slip's row: #42334 "Index was out of range").
        public new int FirstDisplayedScrollingRowIndex
        {
            // Declared with new, so only callers holding an OrderGrid reference get this reading;
            // access through a DataGridView reference reaches the base property. Under Mono the
            // value comes from the base class's private first_row_index field by reflection.
            get { return Type.GetType("Mono.Runtime") != null ? (int)typeof(DataGridView).GetField("first_row_index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this) : base.FirstDisplayedScrollingRowIndex; }
            // Setting is passed straight to the base, so under Mono a value set here can differ
            // from what the getter returns.
            set { base.FirstDisplayedScrollingRowIndex = value; }
        }

        #region PV(DGCの値取得)

        /// <summary>
        /// Reads one of the numbered PV columns. The column name is built from i: i = 3 reads
        /// column "PV3". There is no try/catch here, unlike the accessors below. A missing column
        /// or an out-of-range row throws to the caller. The cell value is converted by
        /// AppStartup.Ui.ConvD, so how empty or DBNull cells are handled depends on that helper.
        /// </summary>
        public decimal GetPV(int i, int RowInd)
        {
            string PVFldName = "PV" + i.ToString();
            return AppStartup.Ui.ConvD(this[PVFldName, RowInd].Value);
        }

        #endregion //PV

        #region Code(DGCの値取得)

        /// <summary>
        /// Reads and writes the CODE cell of the current row. With no current row the getter
        /// returns "" and the setter does nothing, without logging. A DBNull cell reads as "",
        /// since DBNull.ToString gives an empty string.
        /// </summary>
        public string Code
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                        return CurrentRow.Cells["CODE"].Value.ToString();
                    else
                        return "";
                }
                catch (Exception ex)
                {
                    // A null cell value throws NullReferenceException from ToString; it is logged
                    // here with the member name appended and "" is returned.
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Code", ex);
                    return "";
                }
            }
            set
            {
                try
                {
                    // A failed assignment is only logged, so the caller gets no sign that the cell
                    // kept its old value.
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["CODE"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Code", ex);
                }
            }
        }
        /// <summary>
        /// Reads CODE at a row index. An index outside Rows throws from the Rows indexer, and that
        /// exception is caught, logged and turned into "".
        /// </summary>
        public string CodeR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["CODE", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Code(int RowInd)", ex);
                return "";
            }
        }

        #endregion //Code

        #region Bun(DGCの値取得)

        /// <summary>
        /// Returns BUN as an int. DBNull is tested first because Convert.ToInt32 throws on DBNull,
        /// while a null value converts to 0. Decimal values are rounded to even, so 2.5 gives 2 and
        /// 3.5 gives 4. Text that does not parse, or a value beyond Int32, throws, is logged and
        /// yields 0.
        /// </summary>
        public int RowBunAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["BUN", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["BUN", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Bun(int RowInd)", ex);
                return 0;
            }
        }

        #endregion //Bun

        #region TKubu(DGCの値取得）

        /// <summary>
        /// Same int conversion as RowBunAt, for TKUBU: DBNull, a null value, a bad index and a
        /// failed conversion all give 0, and only the last two are logged.
        /// </summary>
        public int RowTKubuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["TKUBU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["TKUBU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"TKubu(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region TJitu（DGCの値取得

        /// <summary>
        /// Returns TJITU as a decimal, unlike the int accessors around it, so fractional values are
        /// kept unrounded; DBNull and failures give 0.
        /// </summary>
        public decimal TJituR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["TJITU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToDecimal(this["TJITU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"TJitu(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region SKubu（DGCの値取得

        /// <summary>
        /// Int reading of SKUBU with the same rules as RowBunAt, including rounding of decimal
        /// values and 0 on DBNull or a logged failure.
        /// </summary>
        public int RowSKubuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["SKUBU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["SKUBU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"SKubu(int RowInd)", ex);
                return 0;
            }
        }

        #endregion
        #region SKaku（DGCの値取得

        /// <summary>
        /// Int reading of SKAKU. A decimal cell loses its fraction by rounding to even, for example
        /// 10.5 becomes 10.
        /// </summary>
        public int RowSKakuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["SKAKU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["SKAKU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"SKaku(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region SDKaku（DGCの値取得

        /// <summary>
        /// Int reading of SDKAKU, following the same DBNull, rounding and logging rules as
        /// RowBunAt.
        /// </summary>
        public int RowSDKakuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["SDKAKU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["SDKAKU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"SDKaku(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region RBan（DGCの値取得

        /// <summary>
        /// RBAN of the current row as an int. The getter returns 0 with no current row or on
        /// DBNull, so 0 cannot be told apart from a missing value. The setter stores the int as
        /// given and is skipped silently when no row is current.
        /// </summary>
        public int RowRBan
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                    {
                        if (CurrentRow.Cells["RBAN"].Value is DBNull)
                            return 0;
                        return Convert.ToInt32(CurrentRow.Cells["RBAN"].Value);
                    }
                    else
                        return 0;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"RBan", ex);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["RBAN"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"RBan", ex);
                }
            }
        }

        /// <summary>
        /// Index-based counterpart of RowRBan, with the same int rules; an index outside Rows is
        /// logged and gives 0.
        /// </summary>
        public int RowRBanAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["RBAN", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["RBAN", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"RBan(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region POrder（DGCの値取得

        /// <summary>
        /// PORDER of the current row as text, following the same rules as Code: "" with no row or
        /// on DBNull, and a logged "" on a null value.
        /// </summary>
        public string POrder
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                        return CurrentRow.Cells["PORDER"].Value.ToString();
                    else
                        return "";
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"POrder", ex);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["PORDER"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"POrder", ex);
                }
            }
        }
        /// <summary>
        /// PORDER at a row index as text; any exception, including a bad index, is logged and
        /// yields "".
        /// </summary>
        public string POrderR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["PORDER", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"POrder(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region PEda（DGCの値取得

        /// <summary>
        /// PEDA of the current row as an int. The getter converts like RowBunAt and returns 0 for
        /// no row, DBNull or a logged failure; the setter writes only when a row is current.
        /// </summary>
        public int RowPEda
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                    {
                        if (CurrentRow.Cells["PEDA"].Value is DBNull)
                            return 0;
                        return Convert.ToInt32(CurrentRow.Cells["PEDA"].Value);
                    }
                    else
                        return 0;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"PEda", ex);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["PEDA"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"PEda", ex);
                }
            }
        }

        /// <summary>
        /// Index-based counterpart of RowPEda, with the same conversion and defaults.
        /// </summary>
        public int RowPEdaAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["PEDA", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["PEDA", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"PEda(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region OyaCode（DGCの値取得

        /// <summary>
        /// OYACODE at a row index as text: DBNull reads as "", while a null value or bad index is
        /// logged and returns "".
        /// </summary>
        public string OyaCodeR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["OYACODE", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"OyaCode(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region Nouba（DGCの値取得

        /// <summary>
        /// NOUBA at a row index, read by ToString with the same "" defaults as OyaCodeR.
        /// </summary>
        public string NoubaR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["NOUBA", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Nouba(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region KVol（DGCの値取得

        /// <summary>
        /// KVOL as a decimal, keeping fractions; a value Convert.ToDecimal cannot convert is logged
        /// and gives 0.
        /// </summary>
        public decimal RowKVolAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["KVOL", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToDecimal(this["KVOL", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"KVol(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region KCode（DGCの値取得

        /// <summary>
        /// KCODE at a row index as text, with the shared "" defaults for DBNull, null values and
        /// bad indexes.
        /// </summary>
        public string KCodeR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["KCODE", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"KCode(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region Kaku（DGCの値取得

        /// <summary>
        /// KAKU as a decimal, with DBNull giving 0 before conversion is tried.
        /// </summary>
        public decimal RowKakuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["KAKU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToDecimal(this["KAKU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Kaku(int RowInd)", ex);
                return 0;
            }
        }
        #endregion

        #region iPOrder（DGCの値取得

        /// <summary>
        /// IPORDER at a row index as text; its log label writes the member as iPOrder, matching the
        /// method name.
        /// </summary>
        public string iPOrderR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    return this["IPORDER", RowInd].Value.ToString();
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"iPOrder(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region 手配先コード(DGC)
        /// <summary>
        /// HAND of the current row as an int, read and written like RowRBan. The setter assigns an
        /// int, whatever type the bound column holds.
        /// </summary>
        public int Hand
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                    {
                        if (CurrentRow.Cells["HAND"].Value is DBNull)
                            return 0;
                        return Convert.ToInt32(CurrentRow.Cells["HAND"].Value);
                    }
                    else
                        return 0;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Hand", ex);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["HAND"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Hand", ex);
                }
            }
        }
        #endregion //Hand

        #region FixLevel（DGCの値取得

        /// <summary>
        /// FIXLEVEL at a row index as an int, with the same DBNull, rounding and failure handling
        /// as RowBunAt.
        /// </summary>
        public int FixLevelR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["FIXLEVEL", RowInd].Value is DBNull) return 0;

                    return Convert.ToInt32(this["FIXLEVEL", RowInd].Value);
                }
                else return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " " + MessageTranslator.TransMsg(29112) + "FixLevel(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region DoRirekiKo（DGCの値取得

        /// <summary>
        /// DORIREKIKO at a row index as an int; DBNull, a null value and failures all give 0.
        /// </summary>
        public int DoRirekiKoR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["DORIREKIKO", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["DORIREKIKO", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"DoRirekiKo(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region dKaku（DGCの値取得

        /// <summary>
        /// DKAKU as a decimal. The log label spells it dKaku, so search the log under that name.
        /// </summary>
        public decimal RowDKakuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["DKAKU", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToDecimal(this["DKAKU", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"dKaku(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region DayN（DGCの値取得

        /// <summary>
        /// DAYN at a row index as an int, converted with Convert.ToInt32 after the DBNull check.
        /// </summary>
        public int DayNR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["DAYN", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["DAYN", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"DayN(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region CaleS（DGCの値取得

        /// <summary>
        /// CALES at a row index as an int. A string cell must parse as an integer under the current
        /// culture, otherwise the failure is logged and 0 returned.
        /// </summary>
        public int CaleSR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["CALES", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["CALES", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"CaleS(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region CaleNo（DGCの値取得

        /// <summary>
        /// CALENO at a row index as an int, following the rules of the other int readers.
        /// </summary>
        public int CaleNoR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                {
                    if (this["CALENO", RowInd].Value is DBNull)
                        return 0;
                    return Convert.ToInt32(this["CALENO", RowInd].Value);
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"CaleNo(int RowInd)", ex);
                return 0;
            }
        }

        #endregion

        #region Bumo（DGCの値取得

        /// <summary>
        /// BUMO at a row index as text, with "" for DBNull and a logged "" for a null value or a
        /// bad index.
        /// </summary>
        public string BumoR(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["BUMO", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"Bumo(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region AKubu(DGCの値取得

        /// <summary>
        /// Despite the Row...At pattern used by the numeric readers, this returns AKUBU as text by
        /// ToString, with "" defaults rather than 0.
        /// </summary>
        public string RowAKubuAt(int RowInd)
        {
            try
            {
                if (this.Rows[RowInd] != null)
                    return this["AKUBU", RowInd].Value.ToString();
                else
                    return "";
            }
            catch (Exception ex)
            {
                Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"AKubu(int RowInd)", ex);
                return "";
            }
        }

        #endregion

        #region FDate(DGCの値取得)
        /// <summary>
        /// FDATE of the current row as text. It is not parsed, so the string follows the cell
        /// value's own ToString formatting. The setter stores the string given.
        /// </summary>
        public string FDate
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                        return CurrentRow.Cells["FDATE"].Value.ToString();
                    else
                        return "";
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"FDate", ex);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["FDATE"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"FDate", ex);
                }
            }
        }

        #endregion //FDate

        #region SFDate(DGCの値取得)
        /// <summary>
        /// SFDATE of the current row, with the same text behaviour as FDate: no parsing, "" for no
        /// row or DBNull, and the setter skipped without a current row.
        /// </summary>
        public string SFDate
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                        return CurrentRow.Cells["SFDATE"].Value.ToString();
                    else
                        return "";
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"SFDate", ex);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["SFDATE"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"SFDate", ex);
                }
            }
        }

        #endregion //SFDate

        #region AKubu(DGCの値取得)
        /// <summary>
        /// AKUBU of the current row as text, the current-row companion of RowAKubuAt, with the same
        /// "" defaults.
        /// </summary>
        public string RowAKubu
        {
            get
            {
                try
                {
                    if (this.CurrentRow != null)
                        return CurrentRow.Cells["AKUBU"].Value.ToString();
                    else
                        return "";
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"AKubu", ex);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (this.CurrentRow != null)
                        CurrentRow.Cells["AKUBU"].Value = value;
                }
                catch (Exception ex)
                {
                    Err.InCatch(MessageTranslator.TransMsg(29111) + " "+MessageTranslator.TransMsg(29112)+"AKubu", ex);
                }
            }
        }

        #endregion //AKubu

    }
}

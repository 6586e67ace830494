/*
 * Extends the WinForms DataGridView with what the order-entry screens rely on: Enter-key movement
 * to the next editable column, typed getters and setters for cell values by column name or index,
 * row lookup by key columns, selection lists mapped to data-table rows, and export of rows to CSV
 * or TSV files, including a print layout with subtotal rows. Much of it goes through OwnerDh, the
 * DataHouseControl that owns the grid, whose Database.Table supplies DataRow order, read-only
 * column rules and the sort string; many methods dereference OwnerDh and expect it set. Keys are
 * handled in ProcessDialogKey and ProcessDataGridViewKey, which apply matching Enter, Escape and
 * Space rules, while ProcessCmdKey and the mouse handlers feed macro recording. Each export
 * switches shared AppGlobals flags for its duration and resets them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using AlneNix;

using SumKeyMap = System.Collections.Generic.Dictionary<string, int>;

namespace OrderEntry
{
    public class EnhancedGrid : DataGridView
    {
        #region メンバ変数

        public DataGridViewCell Cell; // クリック後のセル値　判定用
        /// <summary>
        /// Filled by SaveCurrent and assigned back to CurrentCell by RestorCurrent; it holds the
        /// cell object itself, so it only means something while the grid keeps the same rows and
        /// columns.
        /// </summary>
        public DataGridViewCell SvCell;
        /// <summary>
        /// Set by outside code and consumed once: the next ProcessDataGridViewKey call that gets
        /// past the Enter, Escape and SettingsGridView checks clears it and reports that key as
        /// handled without passing it to the base grid.
        /// </summary>
        public bool SkipProcessDataGridViewKeyFlg; // OnGridEnterKey_SetFieldFocus~の中でValidationするとき専用のSkipフラグ

        /// <summary>
        /// When set, Enter moves through OnGridEnterKey_SetFieldFocus and SelectedList returns
        /// data-table indexes; when null, Enter falls back to ProcessTabKey. GetDtRowIndex,
        /// SetGrid(string, object), the fixed-key Locate variants and the print export read it
        /// without a null check, so they require it.
        /// </summary>
        public DataHouseControl OwnerDh;   // 自分を OwnerDh にセット

        public int CurrentRowIndex;

        /// <summary>
        /// Rewritten on every mouse press from the pointer's X against RowHeadersWidth, so it
        /// reflects only the latest press.
        /// </summary>
        public bool isRowSelecter; //クリック位置が選択行のマス目かどうかを検査用

        //値が変わったかどうかを見るためのフラグ
        public bool Changed;

        /// <summary>
        /// One-shot static switch: the next grid constructed outside design mode wraps and
        /// auto-sizes its column headers even when AppGlobals.HeaderWrapMode is off, and that
        /// constructor clears it again, so it has to be set right before creating each grid it
        /// should affect.
        /// </summary>
        public static bool OnlyWrapMode;      // ＤＧＶ列見出し折返し表示のみ

        #region 初期化
        /// <summary>
        /// Upper bound on summed columns in a print export: subTotals is sized with it, FieldCalc
        /// compares its date-column counter against it, and WriteCSV calls Err.Exit when the key
        /// map from FieldCalc holds more entries.
        /// </summary>
        const int MAX_SORTKEYS = 33;  //集計数も同じ数
        /// <summary>
        /// Number of subtotal levels: hyphen and the second dimension of subTotals use this size,
        /// level 0 is the blank grand-total level, and prepareSumKeys fills at most levels 1 to 4
        /// with sort fields because it stops once n reaches this value.
        /// </summary>
        const int MAX_CHK_SORTKEYS = 5;

        /// <summary>
        /// Designer container; Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Helper taken from AppStartup.Ui when the grid is constructed; it supplies the message
        /// boxes and the ConvS, ConvI, ConvD, ConvDbl and ConvB conversions used by the getters.
        /// </summary>
        private AppUtilities util = AppStartup.Ui;

        /// <summary>
        /// Applies layout and events; header wrapping is decided once here from
        /// AppGlobals.HeaderWrapMode or OnlyWrapMode.
        /// </summary>
        public EnhancedGrid()
        {
            #region InitializeComponent
            InitializeComponent();
            #endregion

            // Design-time instances stop here, so neither styles nor event handlers are attached
            // in the designer, and OnlyWrapMode is left as it was.
            if (DesignMode)
                return;

            DoubleBuffered = true;

            // Row headers and rows are 21 pixels; when headers do not wrap, ColumnHeadersHeight is
            // also set to this row height below.
            RowHeadersWidth = 21;
            RowTemplate.Height = 21;
            EnableHeadersVisualStyles = false;
            AllowUserToOrderColumns = true;
            MultiSelect = false;
            // Clicking a row header selects the whole row while clicking a cell selects only that
            // cell; MultiSelect starts off and is switched by callers, and the Enter handling,
            // mouse handlers and SelectedList all test it.
            SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            // Editing starts on a keystroke rather than on entering a cell, which is why the key
            // handlers test IsCurrentCellInEditMode to tell navigation from typing.
            EditMode = DataGridViewEditMode.EditOnKeystroke;
            AllowUserToResizeRows = false;
            // Columns are defined by the screens, so binding a DataSource adds none; with no
            // new-row placeholder, RowCount counts only data rows, which the last-row test in
            // ProcessDialogKey and the export loops rely on.
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AlternatingRowsDefaultCellStyle.BackColor = AppGlobals.BGray1;

            // Wrapped headers need AutoSize height so multi-line captions are fully shown;
            // otherwise headers stay one row high and the user may drag them taller.
            if (AppGlobals.HeaderWrapMode || OnlyWrapMode)
            {
                ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            }
            else
            {
                ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                ColumnHeadersHeight = RowTemplate.Height;
            }
            // Cleared after use so later grids fall back to AppGlobals.HeaderWrapMode alone.
            OnlyWrapMode = false;


            // MouseDown records whether the press hit the row header; MouseMove and MouseClick
            // widen cell selections to whole rows under MultiSelect, and MouseClick also records
            // the grid for macros.
            MouseDown += EnhancedGrid_MouseDown;
            MouseMove += EnhancedGrid_MouseMove;
            MouseClick += EnhancedGrid_MouseClick;


            // With a DataError handler attached, the grid does not show its own error dialog;
            // EnhancedGrid_DataError decides what is reported. CellValueChanged only raises the
            // Changed flag, which nothing in this class clears.
            DataError += EnhancedGrid_DataError;
            CellValueChanged += EnhancedGrid_CellValueChanged;
        }

        /// <summary>
        /// Only the first distinct data error in this grid's lifetime is shown in a dialog; later
        /// distinct errors are written to the log instead.
        /// </summary>
        bool firstMsg = true;
        /// <summary>
        /// Keys of data errors already reported, so each distinct column-and-value combination is
        /// shown or logged once.
        /// </summary>
        List<string> List = new List<string>();
        /// <summary>
        /// The key most recently built by EnhancedGrid_DataError.
        /// </summary>
        string msg = "";
        /// <summary>
        /// Does nothing when DoDataErrMsg is false or the event carries no exception. Otherwise it
        /// builds a key from translated captions, the column header text and the cell's current
        /// value, ignores keys seen before, and reports a new key by dialog the first time and
        /// through the log afterwards.
        /// </summary>
        void EnhancedGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (DoDataErrMsg && e.Exception != null)
            {
                // The row is not part of the key, so the same bad value in another row of the same
                // column counts as a repeat: a value "ABC" failing in column Qty on rows 3 and 7
                // produces a single report.
                msg = MessageTranslator.TransMsg(33204) + Columns[e.ColumnIndex].HeaderText + MessageTranslator.TransMsg(21286) + this[e.ColumnIndex, e.RowIndex].Value.ToString();
                if (!List.Contains(msg))
                {//メッセージは一度表示して覚えておく
                    List.Add(msg);
                    if (firstMsg)//メッセージ表示は一回のみ
                    {
                        firstMsg = false;
                        // First report: the dialog adds further translated explanation lines after
                        // the column and value lines.
                        util.MsgS(MessageTranslator.TransMsg(33203) + "\r\n"
                            + MessageTranslator.TransMsg(33204) + Columns[e.ColumnIndex].HeaderText + "\r\n"
                            + MessageTranslator.TransMsg(21286) + this[e.ColumnIndex, e.RowIndex].Value.ToString()
                            + "\r\n\r\n"
                            + MessageTranslator.TransMsg(38125) + "\r\n" + MessageTranslator.TransMsg(38126) + "\r\n\r\n" + MessageTranslator.TransMsg(45971)
                            );
                    }
                    else
                    {
                        // Later distinct reports go to AppStartup.Log with a different closing
                        // message, so the user sees only the first one.
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(33203) + "\r\n"
                            + MessageTranslator.TransMsg(33204) + Columns[e.ColumnIndex].HeaderText + "\r\n"
                            + MessageTranslator.TransMsg(21286) + this[e.ColumnIndex, e.RowIndex].Value.ToString()
                            + "\r\n\r\n"
                            + MessageTranslator.TransMsg(45972), true);

                    }
                }
            }
        }

        /// <summary>
        /// Any edit or programmatic change to a cell sets Changed; callers read and reset it
        /// themselves.
        /// </summary>
        void EnhancedGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            Changed = true;
        }

        /// <summary>
        /// When true, Enter runs the field-move logic even while a cell is being edited; when
        /// false, Enter during editing is left to the base handling, except that on the last row
        /// ProcessDialogKey sends Tab and then Left.
        /// </summary>
        public bool Enter2Yoko = true;
        /// <summary>
        /// Setting it false silences EnhancedGrid_DataError completely, with neither dialog nor log
        /// entry.
        /// </summary>
        public bool DoDataErrMsg = true;

        #endregion
        #endregion

        #region メソッド

        #region オーバーライド
        /// <summary>
        /// Painting is skipped once the control is disposed, and a NullReferenceException raised
        /// while painting is swallowed, so that paint pass ends without the exception propagating.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (!IsDisposed)
                    base.OnPaint(e);
            }
            catch (NullReferenceException) { }

            return;
        }

        /// <summary>
        /// Mono moves a bound grid's current cell to the binding position before it adds the row
        /// there, so a grid that had no rows is left with no current cell when its first row comes;
        /// .NET makes that row's first visible cell current, which the screens read.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Moves the ListChanged subscription from the previous bound list to the new one
            // before the base runs, so only the current list notifies this grid; a DataSource that
            // is not an IBindingList, such as a bare DataTable, leaves boundList null and no
            // handler attached.
            if (boundList != null) boundList.ListChanged -= OnBoundListChanged;
            boundList = DataSource as IBindingList;
            if (boundList != null) boundList.ListChanged += OnBoundListChanged;
            base.OnDataSourceChanged(e);
        }

        /// <summary>
        /// The list currently subscribed to, kept so its handler can be detached when DataSource
        /// changes.
        /// </summary>
        private IBindingList boundList;

        /// <summary>
        /// Reacts only to ItemAdded while the grid has no current cell, making the first visible
        /// column of the new row current. The column is found by collection index, not display
        /// order: with column 0 hidden and column 1 visible, an empty grid that receives row 0 gets
        /// CurrentCell at column 1 of row 0.
        /// </summary>
        private void OnBoundListChanged(object sender, ListChangedEventArgs e)
        {
            DataGridViewColumn first = Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
            // NewIndex < RowCount skips the event when the grid has not created the row yet, and a
            // grid with no visible column is left without a current cell.
            if (e.ListChangedType == ListChangedType.ItemAdded && CurrentCell == null && e.NewIndex < RowCount && first != null)
                CurrentCell = this[first.Index, e.NewIndex];
        }
        #endregion

        #region 特殊

        /// <summary>
        /// Reports whether any column to the right of Dh.Grid's current cell is visible, by
        /// collection index; with no current cell it returns false. It looks at Dh.Grid, which need
        /// not be this grid.
        /// </summary>
        public bool GridMigigawaVisibleCheck(DataHouseControl Dh)
        {
            //右側に見える列が存在するか
            if (Dh.Grid.CurrentCell != null)
            {
                for (int i = Dh.Grid.CurrentCell.ColumnIndex + 1; i < Dh.Grid.Columns.Count - 1; i++)
                {
                    if (Dh.Grid.Columns[i].Visible)
                        return true;
                }
            }
            return false;
        }
        ///<summary>データグリッド用 Enterキー押下時のカーソル振り分け</summary>
        public void OnGridEnterKey_SetFieldFocus(DataHouseControl Dh)
        {
            // Searches rightward from the current column for the first visible column whose
            // DataPropertyName Dh does not treat as read-only, and selects that cell in the
            // current row. Example: current column 2, column 3 hidden, column 4 visible but
            // read-only, column 5 visible and editable selects column 5; with nothing editable
            // after column 4, column 4 is selected instead.
            if (Dh.Grid.CurrentCell == null) return;

            // With MultiSelect on, the method stops once Dh.SelectedList(0, false, "") returns any
            // entries, so Enter leaves an existing multi-row selection untouched.
            if (MultiSelect && Dh.SelectedList(0, false, "").Count > 0) return;

            // ii starts at the current column and becomes the first visible column to the right,
            // which is the target when no editable column is found.
            int ii = Dh.Grid.CurrentCell.ColumnIndex;
            string ret = "";
            bool first = true;

            int i = 0;
            if (Dh.Grid.CurrentCell != null)
            {
                i = Dh.Grid.CurrentCell.ColumnIndex + 1;

                for (; i < Dh.Grid.Columns.Count; i++)
                {
                    // The DataPropertyName is what Dh.IsReadOnlyColumn tests, not the column Name.
                    ret = Dh.Grid.Columns[i].DataPropertyName;
                    if (Dh.Grid.Columns[i].Visible)
                    {
                        if (first)
                        {
                            ii = i;
                            first = false;
                        }
                        if (!Dh.IsReadOnlyColumn(ret))
                        {
                            //複数行選択が可能な状態で呼ばれて
                            //フォーカスが移動すると、移動先のセルだけが選択
                            //される。
                            if (MultiSelect)
                            {
                                // MultiSelect is switched off around the assignment so selecting
                                // the target replaces the existing selection instead of adding to
                                // it, then switched back on.
                                MultiSelect = false;
                                Dh.Grid[i, Dh.Grid.CurrentRow.Index].Selected = true;
                                MultiSelect = true;
                            }
                            else
                                Dh.Grid[i, Dh.Grid.CurrentRow.Index].Selected = true;


                            if (!Dh.Grid[i, Dh.Grid.CurrentRow.Index].Selected)
                            {
                                //移動先のセルが選択不可だったらもとのセルを選択して
                                //おいて編集不可が分かるようにしておく
                                Dh.Grid[Dh.Grid.CurrentCell.ColumnIndex, Dh.Grid.CurrentRow.Index].Selected = true;
                            }

                            // Ends at the first editable visible column; the fallback below runs
                            // only when the loop finds none.
                            return;
                        }
                    }
                }
                // No editable column to the right: the first visible column to the right, or the
                // current column when there is none, is selected with the same MultiSelect switch
                // and the same fallback to the current cell.
                if (MultiSelect)
                {
                    MultiSelect = false;
                    Dh.Grid.Rows[Dh.Grid.CurrentRow.Index].Cells[ii].Selected = true;
                    MultiSelect = true;
                }
                else
                    Dh.Grid.Rows[Dh.Grid.CurrentRow.Index].Cells[ii].Selected = true;

                if (!Dh.Grid[ii, Dh.Grid.CurrentRow.Index].Selected)
                {
                    //移動先のセルが選択不可だったらもとのセルを選択して
                    //おいて編集不可が分かるようにしておく
                    Dh.Grid[Dh.Grid.CurrentCell.ColumnIndex, Dh.Grid.CurrentRow.Index].Selected = true;
                }
            }
        }

        #endregion

        #region キーコントロール
        /// <summary>
        /// Enter (outside SettingsGridView, when not editing or when Enter2Yoko is on) moves
        /// through OwnerDh or acts as Tab; Escape goes to ProcessEscapeKey; Space in an edited
        /// combo box commits its selection; Enter on the last row while editing becomes Tab plus
        /// Left; SettingsGridView arrows during editing are neutralised; anything else goes to the
        /// base.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Masking with Keys.KeyCode drops Shift, Ctrl and Alt, so Shift+Enter takes the same
            // path as Enter.
            if ((keyData & Keys.KeyCode) == Keys.Return && !(this is SettingsGridView))
            {
                if (!IsCurrentCellInEditMode || Enter2Yoko)
                {
                    // ret stays true when OwnerDh handles the move, so the key counts as processed
                    // whether or not a cell ends up selected.
                    bool ret = true;
                    if (OwnerDh != null)
                        OnGridEnterKey_SetFieldFocus(OwnerDh);
                    else
                        ret = ProcessTabKey(keyData);
                    return ret;
                }
            }

            if ((keyData & Keys.KeyCode) == Keys.Escape)
            {
                return ProcessEscapeKey(keyData);
            }

            // Space while a combo-box cell is being edited copies the dropdown's SelectedValue
            // text into the cell at once, writing only when the cell's text differs; the key then
            // continues through the checks below.
            if ((keyData & Keys.KeyCode) == Keys.Space && OwnerDh != null && !(this is SettingsGridView) && CurrentCell is DataGridViewComboBoxCell && IsCurrentCellInEditMode)
            {
                var val = ((DataGridViewComboBoxEditingControl)EditingControl).SelectedValue.ToString();
                if (CurrentCell.Value.ToString() != val)
                    CurrentCell.Value = val;
            }

            // Index of the last data row; with 5 rows this is 4.
            int row = RowCount - 1;

            // Reached for Enter only while editing with Enter2Yoko off, or in a SettingsGridView.
            // On the last row the base Enter handling is replaced by ProcessTabKey followed by
            // ProcessLeftKey, and the Left result is returned.
            if ((keyData & Keys.KeyCode) == Keys.Return && row == CurrentCell.RowIndex && !Enter2Yoko)
            {
                ProcessTabKey(keyData);
                return ProcessLeftKey(keyData);
            }

            // In a SettingsGridView being edited, Left and Right are passed to the base as
            // Keys.Shift, so the base never receives an arrow key here.
            if (this is SettingsGridView && TextExtensions.In(keyData, Keys.Left, Keys.Right) && IsCurrentCellInEditMode)
            {
                keyData = Keys.Shift;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Matches ProcessDialogKey for keys the grid processes itself, with the same Enter, Escape
        /// and combo-box Space rules; e.KeyCode already carries no modifiers. It adds the one-shot
        /// SkipProcessDataGridViewKeyFlg and lacks the last-row Tab plus Left step.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            //Enterキーでフィールド移動
            if (e.KeyCode == Keys.Return && !(this is SettingsGridView))
            {
                if (!IsCurrentCellInEditMode || Enter2Yoko)
                {
                    bool ret = true;
                    if (OwnerDh != null)
                        OnGridEnterKey_SetFieldFocus(OwnerDh);
                    else
                        ret = ProcessTabKey(e.KeyCode);
                    return ret;
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                return ProcessEscapeKey(e.KeyCode);
            }

            if (e.KeyCode == Keys.Space && OwnerDh != null && !(this is SettingsGridView) && CurrentCell is DataGridViewComboBoxCell && IsCurrentCellInEditMode)
            {
                var val = ((DataGridViewComboBoxEditingControl)EditingControl).SelectedValue.ToString();
                if (CurrentCell.Value.ToString() != val)
                    CurrentCell.Value = val;
            }


            // In a SettingsGridView being edited, Left and Right are marked handled and reported
            // as not processed, so the grid does not move between cells on them.
            if (this is SettingsGridView && TextExtensions.In(e.KeyCode, Keys.Left, Keys.Right) && IsCurrentCellInEditMode)
            {
                e.Handled = true;
                return false;
            }
            //右矢印ボタンを押下した時に
            //本メソッド内で左矢印ボタン押下のハンドルが走っていたので追加
            if (SkipProcessDataGridViewKeyFlg == true)
            {
                // Cleared on use, so only the first key reaching this point after the flag is set
                // is swallowed; Enter and Escape return earlier and leave the flag set.
                SkipProcessDataGridViewKeyFlg = false;
                return true;
            }

            return base.ProcessDataGridViewKey(e);
        }


        #endregion

        #region カレントセル移動関連
        /// <summary>マウス位置から座標取得（UV2014変更点）</summary>
        public Point GetColRowPointFromMosePoint(int x, int y)
        {
            // Converts a client point to (column, row) through HitTest; a point over a header or
            // empty space gives (0, 0), which looks the same as the top-left cell.
            var p = new Point();
            var ht = HitTest(x, y);
            if (ht.ColumnIndex >= 0 && ht.RowIndex >= 0)
            {
                p.X = ht.ColumnIndex;
                p.Y = ht.RowIndex;
            }
            return p;
        }
        /// <summary>マウス位置からセル取得（UV2014変更点）</summary>
        public DataGridViewCell GetCellFromMose(int x, int y)
        {
            // Same hit test, but null comes back when the point is not over a data cell.
            var ht = HitTest(x, y);
            if (ht.ColumnIndex >= 0 && ht.RowIndex >= 0)
                return this[ht.ColumnIndex, ht.RowIndex];
            else
                return null;
        }

        /// <summary>マウス位置からColumIndexとRowIndex取得</summary>
        public void Point2Index(int x, int y, out int col, out int row)
        {
            // Passes HitTest's indexes through unchanged, so -1 marks a header or empty area; a
            // point on a column header gives a valid column and row -1.
            var ht = HitTest(x, y);
            col = ht.ColumnIndex;
            row = ht.RowIndex;
        }

        /// <summary>マウスのX,YをこのＤＧＶの座標に変換</summary>
        public void GetClientFromScreen(int x, int y, out int xx, out int yy)
        {
            // Turns screen coordinates, such as Cursor.Position, into this grid's client
            // coordinates, the form the HitTest-based methods above expect.
            var p = new Point();
            var screenP = new Point(x, y);
            p = PointToClient(screenP);
            xx = p.X;
            yy = p.Y;
        }

        /// <summary>マウスカーソルをセルへ移動させる(Cellが無い場合はCurrentCell)</summary>
        public void SetMouseCurrentCell(DataGridViewCell Cell = null)
        {
            // Without an argument the current cell is used; with neither, the cursor is not moved.
            if (Cell == null)
            {
                if (CurrentCell != null)
                    Cell = CurrentCell;
                else
                    return;
            }
            // The cursor goes to the horizontal middle and one third down the cell's visible part.
            // Example: a cell at client (100, 42) sized 80 by 21, in a grid whose origin is at
            // screen (500, 300), puts the cursor at (640, 349). A cell scrolled out of view has an
            // empty rectangle, which puts the cursor on the grid's top-left corner.
            Rectangle dispRect = GetCellDisplayRectangle(Cell.ColumnIndex, Cell.RowIndex, true);
            Point p = PointToScreen(new Point(0, 0));
            int x = dispRect.X + p.X + dispRect.Width / 2;
            int y = dispRect.Y + p.Y + dispRect.Height / 3;
            Cursor.Position = new Point(x, y);
        }

        /// <summary>現在行のDtRowIndexを返す</summary>
        /// <param name="y"></param>
        /// <returns></returns>
        public int GetDtRowIndex(int y)
        {
            // Maps a grid row to its position in OwnerDh.Database.Table.Rows through the DataRow
            // behind the row's DataRowView; it differs from the grid index when the view is sorted
            // or filtered, so a grid sorted to show table row 2 first gives GetDtRowIndex(0) == 2.
            // An index past the last row returns 0, the same as table row 0.
            if (y >= Rows.Count) return 0;
            DataRow row = ((DataRowView)Rows[y].DataBoundItem).Row;
            return OwnerDh.Database.Table.Rows.IndexOf(row);
        }

        /// <summary>[Data]と同じレコードのグリッド上でのカーソル位置を返します</summary>
        public int GridRowIndex(DataRowEditor Data)
        {
            // Scans grid rows 0 to Data.RecordCount - 1 and returns the first whose table index
            // equals Data.CurrentIndex, or -1. Indexes at or beyond the grid's row count map to
            // table row 0 through GetDtRowIndex.
            for (int i = 0; i < Data.RecordCount; i++)
            {
                if (Data.CurrentIndex == GetDtRowIndex(i))
                    return i;
            }
            return -1;
        }

        /// <summary>指定した行、列のセルへ移動</summary>
        public void CallCellClick(int c, int r)
        {
            // Invokes the protected OnCellClick with the given column and row, raising CellClick
            // as if that cell had been clicked; GetMethod finds the DataGridView member through
            // the type hierarchy.
            typeof(EnhancedGrid)
                .GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, new object[] { new DataGridViewCellEventArgs(c, r) });
        }

        public void CallClick(int c, int r)
        {
            // Builds a single left click at the centre of the cell's visible rectangle and passes
            // it to OnClick; a cell out of view has an empty rectangle, so the click carries (0,
            // 0).
            Rectangle dispRect = GetCellDisplayRectangle(c, r, true);
            typeof(EnhancedGrid)
                .GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, new object[] { new MouseEventArgs(MouseButtons.Left, 1, dispRect.Left + dispRect.Width / 2, dispRect.Top + dispRect.Height / 2, 0) });
        }

        public void CallRowEnter(int r)
        {
            // Raises RowEnter for row r with column index 0.
            typeof(EnhancedGrid)
                .GetMethod("OnRowEnter", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, new object[] { new DataGridViewCellEventArgs(0, r) });
        }

        public void CallKeyDown(string keystr)
        {
            // Hands the key string, this type and this instance to SharedState.Vocabulary, which
            // decides how the string is turned into key events.
            SharedState.Vocabulary.CallKeyDown(typeof(EnhancedGrid), this, keystr);
        }
        #endregion

        #region セル値の設定

        /// <summary>SetGrid</summary>
        public void SetGrid(string fld, object val)
        {
            // Does nothing when the grid has no column of that Name. Null values are replaced by
            // field type: integer and decimal fields get the table definition's DefaultVal as
            // text, or "0" when that is null; string fields get ""; other types keep null.
            // Example: a null for an integer field with no default is stored as "0". The value
            // then goes to the current row.
            if (!GridExist(fld)) return;
            var Ft = AppStartup.LedgerDb.GetFieldType(OwnerDh.Database.Table.Columns[fld]);
            var fild = AppStartup.Teigi.GetField(OwnerDh.Database.tName, fld);
            var Tp = fild.Tp;

            if (TextExtensions.In(Ft, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDecimal) && TextExtensions.isNull(val))
            {
                object tmp = AppStartup.Teigi.GetTable(OwnerDh.MainTblStr).GetField(fld).DefaultVal;
                if (TextExtensions.isNotNull(tmp))
                    val = tmp.ToString();
                else
                    val = "0";
            }
            if (TextExtensions.In(Ft, AppGlobals.TFieldType.ftString) && TextExtensions.isNull(val))
                val = "";

            // The current-row check follows the field lookups, so those run, and need OwnerDh,
            // even when nothing is written.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29110));
                return;
            }

            CurrentRow.Cells[fld].Value = val;
        }

        /// <summary>SetGrid</summary>
        public void SetGrid(string fld, int RowID, object val)
        {
            // Writes straight to the given column and row, with no null replacement and no
            // current-row check; an unknown column or row index throws.
            this[fld, RowID].Value = val;
        }

        /// <summary>SetGrid</summary>
        public void SetGrid(int i, object val)
        {
            // By column index on the current row, with no null replacement; with no current row a
            // message is shown and nothing is written.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29110));
                return;
            }

            CurrentRow.Cells[i].Value = val;
        }

        /// <summary>SetGrid</summary>
        public void SetGrid(int i, int RowID, object val)
        {
            // Index-only write with no checks, like the name-and-row overload.
            this[i, RowID].Value = val;
        }

        /// <summary>SetGrid</summary>
        public void SetGridFunc(int RowID, object val, FuncItem func)
        {
            // The FuncItem goes into the row's Tag before the value goes into column 0, so a
            // CellValueChanged handler fired by that write can already read the new Tag.
            Rows[RowID].Tag = func;
            this[0, RowID].Value = val;
        }
        #endregion

        #region セル値の取得
        /// <summary>GetGridXXX</summary>
        public object GetGridVal(string fld)
        {
            // With no current row it shows a message and returns the int 0 boxed as object, not
            // null, so callers cannot tell it from a stored 0.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return 0;
            }

            return CurrentRow.Cells[fld].Value;
        }

        /// <summary>GetGridXXX</summary>
        public object GetGridVal(string fld, int RowID)
        {
            // Reads the named column of the given row directly, with no current-row check.
            return this[fld, RowID].Value;
        }

        /// <summary>GetGridXXX</summary>
        public object GetGridVal(int ColID, int RowID)
        {
            return this[ColID, RowID].Value;
        }

        /// <summary>GetGridXXX</summary>
        public string GetGridStr(string fld, bool Val = true)
        {
            // Val true reads the stored Value, false the FormattedValue the cell displays; for a
            // decimal cell formatted N2, the formatted text is "1,234.50" while Value is 1234.5.
            // Both go through util.ConvS, and no current row gives "" after a message.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return "";
            }

            if (Val)
                return util.ConvS(CurrentRow.Cells[fld].Value);
            else
                return util.ConvS(CurrentRow.Cells[fld].FormattedValue);
        }

        /// <summary>GetGridXXX</summary>
        public string GetGridStr(string fld, int RowID, bool Val = true)
        {
            // Same Value or FormattedValue choice for an explicit row, without any current-row
            // check.
            if (Val)
                return util.ConvS(this[fld, RowID].Value);
            else
                return util.ConvS(this[fld, RowID].FormattedValue);
        }

        /// <summary>GetGridXXX</summary>
        public string GetGridStr(int ColID, int RowID, bool Val = true)
        {
            if (Val)
                return util.ConvS(this[ColID, RowID].Value);
            else
                return util.ConvS(this[ColID, RowID].FormattedValue);
        }

        /// <summary>GetGridXXX</summary>
        public int GetGridInt(string fld)
        {
            // Converts through util.ConvI; with no current row it returns 0 after a message, so
            // the message is the only sign that no row was read.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return 0;
            }

            return util.ConvI(CurrentRow.Cells[fld].Value);
        }

        /// <summary>GetGridXXX</summary>
        public int GetGridInt(string fld, int RowID)
        {
            // Explicit-row integer read with no current-row check.
            return util.ConvI(this[fld, RowID].Value);
        }

        /// <summary>GetGridXXX</summary>
        public int GetGridInt(int ColID, int RowID)
        {
            return util.ConvI(this[ColID, RowID].Value);
        }

        /// <summary>GetGridXXX</summary>
        public decimal GetGridDcm(string fld)
        {
            // Current-row decimal through util.ConvD; 0 with a message when there is none.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return 0;

            }

            return util.ConvD(CurrentRow.Cells[fld].Value);
        }
        public decimal GetGridDcm(int ColID)
        {
            // Same as the name-based overload but by column index.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return 0;
            }

            return util.ConvD(CurrentRow.Cells[ColID].Value);
        }

        /// <summary>GetGridXXX</summary>
        public decimal GetGridDcm(string fld, int RowID)
        {
            // Reads the stored Value, unlike the index-based overload below.
            return util.ConvD(this[fld, RowID].Value);
        }
        public decimal GetGridDcm(int ColID, int RowID)
        {
            // Unlike the other numeric getters this converts FormattedValue, the displayed text,
            // so column formatting such as thousands separators passes through util.ConvD;
            // WriteCSV's subtotal sums read cells through this overload.
            return util.ConvD(this[ColID, RowID].FormattedValue);
        }

        /// <summary>GetGridXXX</summary>
        public double GridDbl(string fld)
        {
            // Current-row double through util.ConvDbl; 0.0 with a message when there is none.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return 0.0;
            }

            return util.ConvDbl(CurrentRow.Cells[fld].Value);
        }
        public double GetGridDbl(string fld, int RowID)
        {
            return util.ConvDbl(this[fld, RowID].Value);
        }
        public double GetGridDbl(int ColID, int RowID)
        {
            return util.ConvDbl(this[ColID, RowID].Value);
        }
        public string GetGridDC(string fld, int RowID, bool Val = true)
        {
            // Builds one export field: string-typed columns are always read from Value and wrapped
            // in double quotes whatever Val says, while other types use Val to choose Value or
            // FormattedValue and stay unquoted. A string cell ABC yields "ABC" with its quotes and
            // a decimal 12.5 yields 12.5.
            if (Columns[fld].ValueType == typeof(string))
                return "\"" + GetGridStr(fld, RowID, true) + "\"";
            else
                return GetGridStr(fld, RowID, Val);
        }
        public string GetGridDC(int ColID, int RowID, bool Val = true)
        {
            // Same rule by column index; WriteCSV and WriteCSVForGnt call this form.
            if (Columns[ColID].ValueType == typeof(string))
                return "\"" + GetGridStr(ColID, RowID, true) + "\"";
            else
                return GetGridStr(ColID, RowID, Val);
        }

        /// <summary>GetGridXXX</summary>
        public bool GetGridBool(string fld)
        {
            // Current-row bool through util.ConvB; false with a message when there is none.
            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return false;
            }

            return util.ConvB(CurrentRow.Cells[fld].Value);
        }
        public bool GetGridBool(string fld, int RowID)
        {
            // Explicit-row bool read with no current-row check.
            return util.ConvB(this[fld, RowID].Value);
        }

        /// <summary>GetGridXXX</summary>
        /// <param name="RowID"></param>
        /// <returns></returns>
        public bool GetGridBool(int ColID, int RowID)
        {
            // Index-based bool read with no current-row check.
            return util.ConvB(this[ColID, RowID].Value);
        }

        #endregion

        #region グリッドのフィールド名とか取得
        /// <summary>
        /// Returns the DataPropertyName of column i, reached through the current row's cell, so a
        /// current row is needed even though the answer depends only on the column; without one it
        /// shows a message and returns "".
        /// </summary>
        public string GetFieldName(int i)
        {
            // 指定したＩＤポジションのフィールド名を得る

            if (CurrentRow == null)
            {
                util.MsgS(MessageTranslator.TransMsg(29109));
                return "";
            }

            return CurrentRow.Cells[i].OwningColumn.DataPropertyName;
        }
        /// <summary>
        /// Looks up header text by column Name, first in this grid and then in each grid of the
        /// owning form's DhList in order, falling back to the name itself. WriteCSV's subtotal
        /// lines use it for level field titles. A name not found here needs OwnerDh set.
        /// </summary>
        public string GetGridTitle(string fld)
        {
            if (Columns.Contains(fld))
                return Columns[fld].HeaderText;
            else
            {
                foreach (DataHouseControl dh in OwnerDh.OwnerFrm.DhList)
                {
                    if (dh.Grid.Columns.Contains(fld))
                        return dh.Grid.Columns[fld].HeaderText;
                }
                return fld;
            }
        }
        /// <summary>
        /// Returns the DataPropertyName of the first column whose header text matches exactly, or
        /// null; repeated header texts resolve to the lowest column index.
        /// </summary>
        public String GetFieldName(String title)
        {
            // 指定した見出しのフィールド名を得る

            foreach (DataGridViewColumn i in Columns)
            {
                if (i.HeaderText == title)
                    return i.DataPropertyName;
            }

            return null;
        }
        /// <summary>
        /// Tests the column Name, which may differ from DataPropertyName.
        /// </summary>
        public Boolean GridExist(String fld)
        {
            return Columns.Contains(fld);
        }

        /// <summary>
        /// Index of the first column whose header text matches, -1 when none does.
        /// </summary>
        public int GetGridTitlePos(string ttl)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].HeaderText == ttl)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Searches DataPropertyName rather than Name, returning -1 when absent; WriteCSV uses it
        /// for the TOUGETU and RAIGETU columns.
        /// </summary>
        public int GetGridFieldPos(string fld)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].DataPropertyName == fld)
                    return i;
            }
            return -1;
        }
        /// <summary>GetGridXXX</summary>
        public Int32 GetGridSeikPos(String dt)
        {
            // Normalises the date, asks util.CaleFind for its calendar position and shifts it by
            // 検索項目数(); returns -1 when the date is not found. Example: calendar position 4 with
            // PV1 at column index 10 gives 4 + 9 = 13.
            dt = util.SetDateFormat(dt);
            bool found;
            int calePos = util.CaleFind(dt, -1, out found);

            int addnum = calePos + 検索項目数();

            if (!found)
                return -1;

            return addnum;
        }

        public Int32 GetGridTimePos(String dt)
        {
            // Same as GetGridSeikPos but shifted by OwnerDh.FixCol, or by 3 without an owner:
            // position 0 with FixCol 5 gives column 5.
            dt = util.SetDateFormat(dt);
            bool found;
            int calePos;
            if (TextExtensions.isNotNull(OwnerDh))
                calePos = util.CaleFind(dt, -1, out found) + OwnerDh.FixCol;
            else
                calePos = util.CaleFind(dt, -1, out found) + 3;

            if (!found)
                return -1;

            return calePos;
        }

        int 検索項目数()
        {
            // When OwnerDh's grid, not necessarily this one, has a PV1 column, the count is PV1's
            // index minus one; otherwise AppGlobals.SeikFixGridCol. WriteCSV also uses it as the
            // last fixed column kept in SeikTbl print output.
            if (TextExtensions.isNotNull(OwnerDh) && TextExtensions.isNotNull(OwnerDh.Grid.Columns["PV1"]))
                return OwnerDh.Grid.Columns["PV1"].Index - 1;
            return AppGlobals.SeikFixGridCol;
        }
        #endregion

        #region Locate

        /// <summary>
        /// Finds the first row whose cells match every value and makes the first field's cell
        /// current. Fields is a list that util.CutStr splits one name at a time, and it must yield
        /// exactly as many names as Vals; an empty list or a count mismatch goes to Err.ExitEmg.
        /// Two names with Vals "A1" and 10 select the first row whose cells read A1 and 10.
        /// </summary>
        public bool Locate(String Fields, params object[] Vals)
        {
            // 指定したフィールドの複数の条件を満たす行を見つけます
            bool ret = true;
            string str = Fields;
            string[] fld = null;
            int n = 0;

            // The first pass only counts the names; the second pass below cuts them again from a
            // fresh copy of Fields.
            while (TextExtensions.isNotNull(str))
            {
                util.CutStr(ref str);
                n = n + 1;
            }

            if (TextExtensions.isNull(Fields) || n != Vals.Length || n <= 0 || Vals.Length == 0)
            {
                AppStartup.Err.ExitEmg("Locate de Hikisuu ga tadasiku sitei sarete imasen.");
            }

            fld = new string[n];
            str = Fields;
            for (int k = 0; k < n; k++)
            {
                fld[k] = util.CutStr(ref str);

            }

            // Compares row ii, field kk as ConvS strings, so an int 10 in Vals matches a cell
            // holding "10".
            Func<int, int, bool> dele = (ii, kk) => util.ConvS(Vals[kk]) == util.ConvS(this[fld[kk], ii].Value);


            for (int j = 0; j < RowCount; j++)
            {
                ret = true;
                for (int k = 0; k < n; k++)
                {
                    if (!dele(j, k))
                    {
                        ret = false;
                        break;
                    }
                }
                if (ret)
                {
                    // 座標ロックの解除
                    if (OwnerDh != null)
                        OwnerDh.SkipValidateFlg = true;

                    // OwnerDh.SkipValidateFlg is held true only for this one CurrentCell
                    // assignment and lowered right after, so only this move runs under it.
                    this.CurrentCell = this[fld[0], j];

                    // 座標ロックの解除
                    if (OwnerDh != null)
                        OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        public bool Locate(String Field, object Val)
        {
            // Single-field form, passed on as a one-element value array.
            return Locate(Field, new object[] { Val });
        }

        public bool Locate(String Code, int SKubu, String Bumo, String NextBumo)
        {
            // Fixed-key lookup over CODE, SKUBU, BUMO and NEXTBUMO: strings compare through
            // Value.ToString(), SKUBU through Convert.ToInt32, and the first match's CODE cell
            // becomes current. OwnerDh must be set.
            for (int j = 0; j < RowCount; j++)
            {
                if (Code == this["CODE", j].Value.ToString()
                    && SKubu == Convert.ToInt32(this["SKUBU", j].Value)
                    && Bumo == this["BUMO", j].Value.ToString()
                    && NextBumo == this["NEXTBUMO", j].Value.ToString())
                {
                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = true;

                    this.CurrentCell = this["CODE", j];

                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        public bool LocatePEC(string POrder, int PEda, String Code)
        {
            // Matches PORDER, PEDA and CODE and moves to the PORDER cell of the first match;
            // OwnerDh must be set.
            for (int j = 0; j < RowCount; j++)
            {
                if (POrder == this["PORDER", j].Value.ToString()
                    && PEda == Convert.ToInt32(this["PEDA", j].Value)
                    && Code == this["CODE", j].Value.ToString())
                {
                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = true;

                    this.CurrentCell = this["PORDER", j];

                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        public bool LocatePEK(string POrder, int PEda, String KCode)
        {
            // Like LocatePEC but with KCODE in place of CODE.
            for (int j = 0; j < RowCount; j++)
            {
                if (POrder == this["PORDER", j].Value.ToString()
                    && PEda == Convert.ToInt32(this["PEDA", j].Value)
                    && KCode == this["KCODE", j].Value.ToString())
                {
                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = true;

                    this.CurrentCell = this["PORDER", j];

                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        public bool LocateHID(int HID)
        {
            // Matches HID, but the cursor lands on the PORDER column, so the grid needs a PORDER
            // column for this to succeed.
            for (int j = 0; j < RowCount; j++)
            {
                if (HID == Convert.ToInt32(this["HID", j].Value))
                {
                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = true;

                    this.CurrentCell = this["PORDER", j];

                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        public bool LocateC(String Code)
        {
            // Matches CODE alone and moves to the first matching row's CODE cell.
            for (int j = 0; j < RowCount; j++)
            {
                if (Code == this["CODE", j].Value.ToString())
                {
                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = true;

                    this.CurrentCell = this["CODE", j];

                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        public bool LocateSBJ(string Seiban, int BEda, int JEda)
        {
            // Matches SEIBAN, BEDA and JEDA and moves to the SEIBAN cell of the first match.
            for (int j = 0; j < RowCount; j++)
            {
                if (Seiban == this["SEIBAN", j].Value.ToString()
                    && BEda == Convert.ToInt32(this["BEDA", j].Value)
                    && JEda == Convert.ToInt32(this["JEDA", j].Value))
                {
                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = true;

                    this.CurrentCell = this["SEIBAN", j];

                    // 座標ロックの解除
                    OwnerDh.SkipValidateFlg = false;

                    return true;
                }
            }
            return false;
        }

        #endregion

        #region セルのバックアップ復帰

        public void SaveCurrent()
        {
            // Pair with RestorCurrent to put the cursor back after an operation that moves it;
            // RestorCurrent assigns whatever was saved, null included.
            SvCell = CurrentCell;
        }

        public void RestorCurrent()
        {
            CurrentCell = SvCell;
        }

        #endregion

        #region 画面復元
        /// <summary>
        /// Scrolls so column i is the first scrolling column. Does nothing while the grid is
        /// hidden. When no scrolling column is displayed, the user is asked first and a refusal
        /// ends the method; after that the loop below tries to make room before the index is set.
        /// </summary>
        public void SetDispColumn(int i)
        {

            if (!Visible)
                return;

            if (this.FirstDisplayedScrollingColumnIndex < 0)
            {
                if (!util.MsgDlg(MessageTranslator.TransMsg(40229) + "\r\n\r\n" + MessageTranslator.TransMsg(40230)))
                    return;
            }



            // When the grid shows no scrollable column, the form is widened 30 pixels at a time
            // until one is visible, and the method returns once the grid no longer grows with
            // its form. In docked mode the main window width is set to 1000 instead and the
            // method returns.
            while (FirstDisplayedScrollingColumnIndex < 0)
            {
                // In docked view for the main display form, the main window is widened to 1000 if
                // it is not already wider, and the method returns without scrolling in both cases.
                if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle && FindForm() == DispForm.Frm)
                {
                    if (MainForm2.Instance.Width > 1000)
                        return;
                    MainForm2.Instance.Width = 1000;
                    return;
                }
                else
                {
                    // A form 400 wide becomes 430; the loop only continues while the grid grows
                    // with it.
                    int gridWidth = Width;
                    FindForm().Width = FindForm().Width + 30;
                    if (Width == gridWidth)
                        return;
                }
            }

            // Reached once a scrolling column is displayed; i must name a visible column that is
            // not frozen for the grid to accept it.
            FirstDisplayedScrollingColumnIndex = i;
        }
        #endregion
        #endregion

        #region イベント関連

        #region マウスイベント

        /// <summary>
        /// X is measured from the grid's left edge, so this test assumes row headers shown on the
        /// left.
        /// </summary>
        void EnhancedGrid_MouseDown(object sender, MouseEventArgs e)
        {
            //マウスクリック位置が選択行マス目の上かどうか判定
            isRowSelecter = e.X <= RowHeadersWidth;
        }

        void EnhancedGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Move passes 0 and click passes 1 as the minimum selected-cell count: a drag widens
            // to whole rows as soon as one cell is selected, a click only when at least two are.
            multiSelect(e, 0);
        }

        void EnhancedGrid_MouseClick(object sender, MouseEventArgs e)
        {
            multiSelect(e, 1);
            // After widening, the grid is recorded for macros with (true, true); Enter is recorded
            // with (false, true) in ProcessCmdKey.
            SharedState.Vocabulary.WriteMacroGrid(this, true, true);
        }

        /// <summary>
        /// Under MultiSelect with the left button down, each row owning a selected cell is selected
        /// whole, turning a cell drag into a row selection.
        /// </summary>
        private void multiSelect(MouseEventArgs e, int kensuu)
        {
            if (MultiSelect && e.Button == MouseButtons.Left && SelectedCells.Count > kensuu)
            {
                foreach (DataGridViewCell c in SelectedCells)
                {
                    Rows[c.RowIndex].Selected = true;
                }
            }
        }
        #endregion

        #region キー入力のマクロ記録
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only a bare Return is recorded, not Shift+Enter or Ctrl+Enter, and the key still
            // goes on to the base processing.
            if (keyData == Keys.Return)
            {
                SharedState.Vocabulary.WriteMacroGrid(this, false, true);
            }

            return base.ProcessCmdKey(ref msg, keyData);

        }
        #endregion
        #endregion

        #region グリッドのレイアウト・表示

        #region レイアウト変更
        /// <summary>DeleteRows</summary>
        public void DeleteRows()
        {
            // Removes every selected row, or the current cell's row when no row is selected.
            if (SelectedRows.Count == 0)
                Rows.RemoveAt(CurrentCell.RowIndex);
            else
            {
                foreach (DataGridViewRow Row in SelectedRows)
                    Rows.Remove(Row);
            }

        }
        #endregion

        #region コレクション等

        /// <summary>
        /// Resolves SelectedList's mode 8: 1 (current row) with MultiSelect on, 9 (all rows) with
        /// it off.
        /// </summary>
        public int SelectDefaultCount()
        {
            if (MultiSelect)
                return 1;
            else
                return 9;
        }

        /// <summary>SelectedList</summary>
        public List<int> SelectedList(Int32 Zero1 = 9, Boolean shoujyunn = false, String fld = null)
        {
            // Selected rows take precedence; otherwise Zero1 picks rows: 1 the current row, 9
            // every row, 8 resolved by SelectDefaultCount, any other value none. Without fld the
            // result is grid indexes, turned into table indexes when OwnerDh is set, ascending
            // when shoujyunn is true and descending otherwise; with fld it is table indexes
            // ordered by keys built from those fields' values.
            Func<String, int, String> zeroPad1 = ZeroPadKey;


            // Field ordering reads values from OwnerDh.Database, so a field list without an owner
            // goes to Err.Exit.
            if (TextExtensions.isNull(OwnerDh) && TextExtensions.isNotNull(fld))
            {//OwnerDhがない場合、フィールドの指定は出来ません
                AppStartup.Err.Exit(MessageTranslator.TransMsg(39360));
            }

            List<int> li = new List<int>();
            var sli = new SortedList<String, int>();

            if (SelectedRows.Count >= 1) //選択されているのはSelectedRowsの方
            {
                for (int i = 0; i < SelectedRows.Count; i++)
                {
                    if (TextExtensions.isNull(fld))
                        li.Add(SelectedRows[i].Index);
                    else
                    {
                        var calcRowIndex = GetDtRowIndex(SelectedRows[i].Index);
                        // The key is the padded field values plus the selection position padded to
                        // four with underscores, keeping keys unique when values repeat: a
                        // 5-character CODE holding A at position 0 and B at position 1 gives
                        // ____A___0 and ____B___1.
                        var tmp = zeroPad1(fld, calcRowIndex) + i.ToString().PadLeft(4, '_');
                        sli.Add(tmp, calcRowIndex);
                    }
                }
            }
            else
            {
                // Mode 8 is resolved first, so it then behaves exactly as 1 or 9.
                if (Zero1 == 8)
                    Zero1 = SelectDefaultCount();

                if (Zero1 == 1)
                {
                    if (CurrentRow != null)
                    {
                        if (TextExtensions.isNull(fld))
                            li.Add(CurrentRow.Index);
                        else
                        {
                            var calcRowIndex = GetDtRowIndex(CurrentRow.Index);
                            // A single row cannot collide, so its key has no position suffix.
                            var tmp = zeroPad1(fld, calcRowIndex);
                            sli.Add(tmp, calcRowIndex);
                        }
                        // The current row is marked selected as a side effect, so a later call
                        // finds it among SelectedRows.
                        CurrentRow.Selected = true;
                    }
                }
                else if (Zero1 == 9)
                {
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        if (TextExtensions.isNull(fld))
                            li.Add(Rows[i].Index);
                        else
                        {
                            var calcRowIndex = GetDtRowIndex(Rows[i].Index);
                            var tmp = zeroPad1(fld, calcRowIndex) + i.ToString().PadLeft(4, '_');
                            sli.Add(tmp, calcRowIndex);
                        }

                        // In mode 9 the rows are also marked selected, but only with MultiSelect
                        // on.
                        if (MultiSelect)
                            Rows[i].Selected = true;
                    }
                }
            }

            //行番号を昇順・降順で並び変え
            if (TextExtensions.isNull(fld))
            {
                if (shoujyunn)
                    li.Sort();
                else
                    li = li.OrderByDescending(t => t).ToList();
            }
            else
            {
                // SortedList enumerates in key order; ascending appends, while descending inserts
                // at the front and so reverses it.
                foreach (var pair in sli)
                {
                    if (shoujyunn)
                        li.Add(pair.Value);
                    else
                        li.Insert(0, pair.Value);
                }
            }

            #region OwnerDhがあれば戻り値はGetDtRowIndexのindexで返す
            // With an owner, grid indexes become table indexes and are sorted again, so the order
            // is by table index, not grid position: grid rows 0 and 1 showing table rows 5 and 2
            // give [2, 5] ascending and [5, 2] descending. The field-keyed path already holds
            // table indexes and skips this.
            if (OwnerDh != null && TextExtensions.isNull(fld))
            {
                var result = new List<int>();
                foreach (int i in li) result.Add(GetDtRowIndex(i));

                if (shoujyunn)
                    result.Sort();
                else
                    result = result.OrderByDescending(t => t).ToList();

                return result;
            }
            #endregion
            return li;
        }

        /// <summary>並べ替え用に各フィールド値を左詰め(_)したキーを作る</summary>
        string ZeroPadKey(string flds, int row)
        {
            // For each field cut from flds, the row's value is left-padded with underscores:
            // decimal, int and double columns to 15 characters, others to the field Length in the
            // table definition. An int 42 becomes thirteen underscores then 42, and AB in a
            // 6-character field becomes ____AB. PadLeft never shortens, so a value longer than its
            // width lengthens the key.
            string key = "";
            while (TextExtensions.isNotNull(flds))
            {
                string fld = util.CutStr(ref flds);
                int width = 15;
                if (!TextExtensions.In(OwnerDh.Database.Table.Columns[fld].DataType, typeof(decimal), typeof(int), typeof(double)))
                    width = AppStartup.Teigi.GetTable(OwnerDh.Database.tName).GetField(fld).Length;
                key += OwnerDh.Database.GetStr(fld, row).PadLeft(width, '_');
            }
            return key;
        }

        /// <summary>グリッドを一番下にスクロールする</summary>
        public void Last()
        {
            // Asks the grid to show the last row as the first displayed row.
            FirstDisplayedScrollingRowIndex = RowCount - 1;

        }

        /// <summary>グリッドを一番上にスクロールする</summary>
        public void First(bool ForGnt = false)
        {
            // With ForGnt, hidden rows are skipped until the first visible one: rows 0 and 1
            // hidden and row 2 visible scroll to row 2, and if every row is hidden nothing is
            // scrolled. Without it row 0 is used directly.
            if (ForGnt)
            {
                int i = 0;
                while (!Rows[i].Visible && RowCount - 1 > i)
                { i++; }
                if (Rows[i].Visible)
                {
                    FirstDisplayedScrollingRowIndex = i;
                    return;
                }
            }
            else
            {
                FirstDisplayedScrollingRowIndex = 0;
            }

        }


        string TransI(SortedList<string, string> HenkanList, string fld)
        {
            // Renames a field through HenkanList when it has an entry; a null list or a missing
            // key returns the name unchanged.
            if (HenkanList != null)
            {
                if (HenkanList.ContainsKey(fld))
                    return HenkanList[fld];
                else
                    return fld;
            }
            else
            {
                return fld;
            }
        }



        /// <summary>
        /// Builds the map from DataPropertyName to subtotal slot used by WriteCSV. For SeikTbl and
        /// TimeTbl, visible columns in either given range whose names contain PV or TM, plus
        /// TOUGETU and RAIGETU for SeikTbl, are numbered in column order. For other tables, visible
        /// columns named in PrintSumField are numbered in column order, so fields QTY and AMT with
        /// AMT further left give AMT 0 and QTY 1.
        /// </summary>
        void FieldCalc(string kubun, DataGridView dgv, out SumKeyMap ck, int fromCol, int toCol, int fromCol2, int toCol2)
        {
            var JknList = new List<string>();
            ck = new SumKeyMap();

            //合計項目の列
            string str = AppStartup.Network.PrintSumField;
            // count numbers the non-date columns and calePos the date columns; a single call uses
            // only one of them.
            int count = 0;
            while (TextExtensions.isNotNull(str))
            {
                JknList.Add(util.CutStr(ref str));
            }

            int calePos = 0;
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                str = dgv.Columns[i].DataPropertyName;
                if (!Columns[i].Visible)
                    continue;

                bool isDateTable = TextExtensions.In(kubun, AppStartup.SeikTbl, AppStartup.TimeTbl);
                // The two ranges are the ones WriteCSV prints, so only printed date columns get a
                // slot.
                if (isDateTable && !util.isBetween(i, fromCol, toCol) && !util.isBetween(i, fromCol2, toCol2))
                    continue;

                if (isDateTable)
                {
                    //日付列と当月・来月を集計
                    if (calePos <= MAX_SORTKEYS
                        && (str.Contains("PV") || str.Contains("TM") || (kubun == AppStartup.SeikTbl && (str == "TOUGETU" || str == "RAIGETU"))))
                    {
                        ck.Add(str, calePos);
                        calePos++;
                    }
                }
                else
                {
                    foreach (var fld in JknList)
                    {
                        // ContainsKey keeps a name that appears on two columns from being added
                        // twice, since Add throws on a duplicate key.
                        if (str == fld && !ck.ContainsKey(str))
                        {
                            ck.Add(str, count);
                            count++;
                            break;
                        }
                    }
                }
            }
        }

        //各フォーム毎に出力列が異なる
        /// <summary>WriteCSV</summary>
        public int WriteCSV(String FileName, SortedList<String, String> HenkanList, List<String> JyogaiList, Boolean Skip, Boolean DoKanzan, Encoding EncodeType,
            Boolean SelectedOnly = true, Boolean WriteDKubu = true, String PrintType = "", String SubTitle = "", Boolean ForPrint = false, String StartDate = "", int PrintNissuu = 0, Boolean WriteHeaderTitle = false
            , String Atesaki = "", Boolean tana = false, Boolean ForMail = false, Boolean NotWriteFieldCaption = false)
        {
            // Returns the number of data rows written, 0 for an empty grid, -2 when Skip is set
            // and the file already exists, or -1 after an error has been shown. ForPrint writes a
            // fixed print layout with subtotal lines; otherwise an optional Atesaki line, an
            // optional caption row and a field-name row precede the data.
            if (RowCount == 0) return 0;

            //既存ファイルは上書きしない
            if (Skip && File.Exists(FileName)) return -2;

            int ct = 0;
            // These bounds matter only for SeikTbl and TimeTbl; inRange accepts every column for
            // any other kubun, and outside print mode kubun stays empty so every column passes.
            int fixColEnd = -1;             //固定列の終わり
            int rangeStart = 0;             //出力する日付列の範囲
            int rangeEnd = Columns.Count;
            int extraStart = 0;             //当月・来月の列
            int extraEnd = 0;

            // The file is created or overwritten here; SW is closed in the finally block.
            StreamWriter SW = new StreamWriter(FileName, false, EncodeType);

            //CSV書き出しの作業は印刷目的だろう
            AppGlobals.NowPrinting = FileName.EndsWith("ForPrint.csv") || ForMail;
            AppGlobals.TextNoKanzan = !DoKanzan && !AppStartup.Network.PrnDoComma;

            bool wTxtOldSv = AppGlobals.TextReadWrite;
            AppGlobals.TextReadWrite = true;

            string Counting0 = "";

            // Tab separation applies only to non-print exports; print files always use commas.
            bool IsTsv = AppStartup.Network.WriteTSV && !ForPrint;     //ExcelのCSVをタブ区切りに

            // Delimiter is used only for header rows. When quoting, it ends with an opening quote,
            // so each header is appended as Delimiter, text and closing quote: headers A and B
            // give ,"A","B" before the leading separator is removed.
            string Delimiter;
            if (IsTsv)
            {
                if (tana && !AppStartup.Network.DoQuote)
                    Delimiter = "\t";              // タブ区切り
                else
                    Delimiter = "\t\"";           // タブ区切り（引用符付き）
            }
            else
            {
                if (tana && !AppStartup.Network.DoQuote)
                    Delimiter = ",";              // カンマ区切り
                else
                    Delimiter = ",\"";            // カンマ区切り（引用符付き）
            }


            try
            {
                // The progress counter is started only when nobody else is showing it; Counting0
                // otherwise stays empty, and this method then neither counts nor stops it.
                if (!AppStartup.Counter.Visible)
                {
                    Counting0 = MessageTranslator.TransMsg(26236);
                    AppStartup.Counter.Start(Counting0, Rows.Count + 1);
                }

                string StrOutD = "";
                string wWK = "";
                string kubun = "";
                string StrOutR = "";
                SumKeyMap conditionSortKeys = null;
                // subTotals[slot, level] holds one running total per summed column and level;
                // hyphen[0, level] holds the level's field name and hyphen[1, level] the last
                // value seen for it.
                decimal[,] subTotals = new decimal[MAX_SORTKEYS, MAX_CHK_SORTKEYS];
                string[,] hyphen = new string[2, MAX_CHK_SORTKEYS];
                int countSortKeys = 0;

                // SelectedOnly with no selected rows falls back to all rows.
                if (SelectedOnly && SelectedRows.Count == 0)
                {
                    SelectedOnly = false;
                }

                //出力対象の列か
                Func<Int32, Boolean> inRange = (col) =>
                    !TextExtensions.In(kubun, AppStartup.SeikTbl, AppStartup.TimeTbl)
                    || util.isBetween(col, 0, fixColEnd)
                    || util.isBetween(col, rangeStart, rangeEnd)
                    || util.isBetween(col, extraStart, extraEnd);

                //除外列か
                Func<Int32, Boolean> isExcluded = (col) =>
                    JyogaiList != null && JyogaiList.Contains(Columns[col].DataPropertyName);

                //小計の加算
                Action<Int32, Int32> dele1 = (ii, kk) =>
                {
                    // Adds cell (row ii, column kk) to every active level's total for that column,
                    // read through GetGridDcm(int, int); unmapped columns are ignored. With
                    // countSortKeys 3 and AMT in slot 1, an AMT of 500 adds 500 to subTotals[1,
                    // 0], [1, 1] and [1, 2].
                    if (conditionSortKeys.ContainsKey(Columns[kk].DataPropertyName))
                    {
                        for (int j = 0; j < countSortKeys; j++)
                        {
                            int calePos = conditionSortKeys[Columns[kk].DataPropertyName];
                            subTotals[calePos, j] += GetGridDcm(kk, ii);
                        }
                    }
                };

                //小計行の作成
                Func<Int32, String> dele2 = (ii) =>
                {
                    // Builds the subtotal line for level ii: column 0 gets an indented caption
                    // with the level's field title and last value, summed columns their formatted
                    // total, and other printed columns an empty field. The caption depends on both
                    // countSortKeys and ii.
                    string wStrOut = "";
                    string wFldCap = "";
                    if (countSortKeys == 5)
                    {
                        if (ii == 0)
                        {
                            wFldCap = MessageTranslator.TransMsg(32370);
                        }
                        else if (ii == 1)
                        {
                            wFldCap = MessageTranslator.TransMsg(2111);
                        }
                        else if (ii == 2)
                        {
                            wFldCap = MessageTranslator.TransMsg(32371);
                        }
                        else if (ii == 3)
                        {
                            wFldCap = MessageTranslator.TransMsg(2110);
                        }
                        else if (ii == 4)
                        {
                            wFldCap = MessageTranslator.TransMsg(32372);
                        }
                    }
                    else if (countSortKeys == 4)
                    {
                        if (ii == 0)
                        {
                            wFldCap = MessageTranslator.TransMsg(32370);
                        }
                        else if (ii == 1)
                        {
                            wFldCap = MessageTranslator.TransMsg(2111);
                        }
                        else if (ii == 2)
                        {
                            wFldCap = MessageTranslator.TransMsg(32371);
                        }
                        else if (ii == 3)
                        {
                            wFldCap = MessageTranslator.TransMsg(2110);
                        }
                    }
                    else if (countSortKeys == 3)
                    {
                        if (ii == 0)
                        {
                            wFldCap = MessageTranslator.TransMsg(32370);
                        }
                        else if (ii == 1)
                        {
                            wFldCap = MessageTranslator.TransMsg(2111);
                        }
                        else if (ii == 2)
                        {
                            wFldCap = MessageTranslator.TransMsg(2110);
                        }
                    }
                    else if (countSortKeys == 2)
                    {
                        if (ii == 0)
                        {
                            wFldCap = MessageTranslator.TransMsg(32370);
                        }
                        else if (ii == 1)
                        {
                            wFldCap = MessageTranslator.TransMsg(2111);
                        }
                    }
                    for (int j = 0; j < Columns.Count; j++)
                    {
                        if (Columns[j].Visible && inRange(j))
                        {
                            if (j == 0)
                            {
                                // Indent is two characters per level below the top: with
                                // countSortKeys 3, level 0 pads the caption to width 8 and level 2
                                // to width 4, and PadLeft never shortens it.
                                var kk = Math.Max((countSortKeys - ii + 1) * 2, 0);
                                var wFldOut = wFldCap.PadLeft(kk, ' ');
                                wStrOut = "," + wFldOut + " " + GetGridTitle(hyphen[0, ii]) + " " + hyphen[1, ii];
                            }
                            else if (conditionSortKeys.ContainsKey(Columns[j].DataPropertyName))
                            {
                                int calePos = conditionSortKeys[Columns[j].DataPropertyName];
                                String outWIng = util.FormatDcm(util.MakeFormat(util.GetColumnScale(kubun, Columns[j].DataPropertyName)), subTotals[calePos, ii]);

                                // A total formatted with a thousands comma is quoted so the comma
                                // is not read as a field separator.
                                if (outWIng.Contains(","))
                                {
                                    outWIng = "\"" + outWIng + "\"";
                                }
                                wStrOut += "," + outWIng;
                                // Reset after writing, so the next group at this level starts from
                                // zero.
                                subTotals[calePos, ii] = 0;
                            }
                            else
                            {
                                wStrOut += ",";
                            }
                        }
                    }
                    // Drops the leading comma added in front of the first field.
                    wStrOut = wStrOut.Remove(0, 1);
                    return wStrOut;
                };

                //並び順から小計キーを準備
                Action prepareSumKeys = () =>
                {
                    // Reads the owner's sort string. No subtotals (hyphen set null) when it is
                    // blank, or when the table is a Master, HaisMst or SrvcMst kind and
                    // PrintSumRowMaster is off. Otherwise level 0 is the blank grand total and
                    // levels 1 to 4 take the sort fields that exist in the table, are absent from
                    // NoSumKeyFiled and pass the table-specific exclusions.
                    if (TextExtensions.isNull(OwnerDh.OrderByActStr.Trim())
                        || (!AppStartup.Network.PrintSumRowMaster
                            && TextExtensions.In((object)AppStartup.Teigi.GetTable(kubun).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst)))
                    {
                        hyphen = null;
                        return;
                    }

                    string skey = OwnerDh.OrderByActStr;
                    var NoSumList = new List<string>();
                    string str = AppStartup.Network.NoSumKeyFiled;
                    while (TextExtensions.isNotNull(str))
                    {
                        NoSumList.Add(util.CutStr(ref str));
                    }

                    // The first two space-separated words are cut off and any remaining "order by"
                    // text removed; the rest is split with util.CutStr, and the part before a dot
                    // is cut from a field written as T.BUMO, leaving BUMO.
                    skey = skey.Trim();
                    string fld = util.CutStr(" ", ref skey, false);
                    fld = util.CutStr(" ", ref skey, false);
                    skey = skey.Trim();
                    skey = skey.Replace("order by", "");
                    hyphen[0, 0] = "";
                    hyphen[1, 0] = "";
                    int n = 1;
                    while (TextExtensions.isNotNull(skey))
                    {
                        fld = util.CutStr(ref skey);
                        if (TextExtensions.Pos(fld, ".", false) >= 0)
                            util.CutStr(".", ref fld, false);

                        if (OwnerDh.Database.FieldExist(fld) && !NoSumList.Contains(fld))
                        {
                            // SeikTbl, ZaikTbl, ZaisTbl and ZOldTbl never subtotal on CODE, and
                            // TimeTbl never on BUMO or TKUBU; n < MAX_CHK_SORTKEYS caps the levels
                            // at four fields.
                            if ((TextExtensions.NotIn(kubun, AppStartup.SeikTbl, AppStartup.ZaikTbl, AppStartup.ZaisTbl, AppStartup.ZOldTbl) || TextExtensions.NotIn(fld, "CODE"))
                                && (TextExtensions.NotIn(kubun, AppStartup.TimeTbl) || TextExtensions.NotIn(fld, "BUMO", "TKUBU"))
                                && n < MAX_CHK_SORTKEYS)
                            {
                                hyphen[0, n] = fld;
                                hyphen[1, n] = "";
                                n++;
                            }
                        }
                    }

                    // A sort string that util.CountField counts as one field gives no subtotals
                    // unless PrintSumRowBy1Key is on. countSortKeys includes level 0, so two
                    // accepted fields give 3.
                    if (util.CountField(OwnerDh.OrderByActStr) == 1 && !AppStartup.Network.PrintSumRowBy1Key)
                    {
                        hyphen = null;
                        countSortKeys = 0;
                        return;
                    }
                    countSortKeys = n;
                };

                // Print layout: an identification line, column names, header texts and column
                // types are written before the data, and only SeikTbl and TimeTbl narrow the
                // columns to the printed date range.
                if (ForPrint)
                {
                    kubun = OwnerDh.Database.tName;
                    if (TextExtensions.In(kubun, AppStartup.SeikTbl))
                    {
                        // Date columns run from the StartDate column for PrintNissuu columns, so
                        // start column 13 with 7 days covers 13 to 19; the TOUGETU to RAIGETU
                        // block and the fixed columns 0 to 検索項目数() are printed as well.
                        rangeStart = GetGridSeikPos(StartDate);
                        rangeEnd = rangeStart + PrintNissuu - 1;
                        extraStart = GetGridFieldPos("TOUGETU");
                        extraEnd = GetGridFieldPos("RAIGETU");
                        fixColEnd = 検索項目数();
                    }
                    else if (TextExtensions.In(kubun, AppStartup.TimeTbl))
                    {
                        rangeStart = GetGridTimePos(StartDate);
                        rangeEnd = rangeStart + PrintNissuu - 1;
                        extraStart = -1;
                        extraEnd = -1;
                        if (TextExtensions.isNotNull(OwnerDh))
                            fixColEnd = OwnerDh.FixCol;
                        else
                            fixColEnd = 3;
                    }

                    // The subtotal map uses the same ranges, so only printed columns are summed.
                    FieldCalc(kubun, this, out conditionSortKeys, rangeStart, rangeEnd, extraStart, extraEnd);
                    if (conditionSortKeys.Count > MAX_SORTKEYS)
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(32373));

                    //印刷用-ページ左上の表記
                    StrOutD = "Ver4.1," + ((Control)OwnerDh.OwnerFrm).Name + "," + OwnerDh.Name + "," + PrintType + ","
                        + util.AddQuotation(OwnerDh.OwnerFrm.BtnTitle00.Text + "(" + OwnerDh.TabTitleStr + ")", true) + ","
                        + util.AddQuotation(SubTitle, true) + ","
                        + util.ShowDateFormatSura(AppGlobals.Today19S) + ","
                        + AppStartup.Network.ExcelPrintAuto.ToString() + ","
                        + AppStartup.Network.MyLanguage + ","
                        + AppStartup.Network.ReadCSVDataAsStr.ToString();
                    // The first line identifies the layout and source: form and control names,
                    // print type, quoted title and subtitle, today's date and three Network
                    // settings.
                    SW.WriteLine(StrOutD);

                    //列名
                    StrOutD = "";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible && inRange(i))
                            StrOutD = StrOutD + ",\"" + Columns[i].Name.Replace("\r\n", "/") + "\"";
                    }
                    StrOutD = StrOutD.Remove(0, 1);
                    SW.WriteLine(StrOutD);

                    //列見出し
                    StrOutD = "";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible && inRange(i))
                            StrOutD = StrOutD + ",\"" + Columns[i].HeaderText.Replace("\r\n", "/") + "\"";
                    }
                    StrOutD = StrOutD.Remove(0, 1);
                    SW.WriteLine(StrOutD);

                    //列の型
                    StrOutD = "";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible && inRange(i))
                        {
                            string colType;
                            Type vType = Columns[i].ValueType;
                            // Type codes: Str for string, bool and DateTime, Int for short, int
                            // and long, Dcm(n) with the field definition's decimal places for
                            // decimal and double, None otherwise.
                            if (vType == typeof(string) || vType == typeof(bool) || vType == typeof(DateTime))
                                colType = "Str";
                            else if (vType == typeof(short) || vType == typeof(int) || vType == typeof(long))
                                colType = "Int";
                            else if (vType == typeof(decimal) || vType == typeof(double))
                            {
                                // The field definition is looked up by the column Name in
                                // OwnerDh's table.
                                FieldDef fieldDef = AppStartup.Teigi.GetField(OwnerDh.Database.tName, Columns[i].Name);
                                colType = "Dcm(" + fieldDef.DecimalPoint.ToString() + ")";
                            }
                            else
                                colType = "None";

                            //右寄せでない列は文字列扱い
                            if (TextExtensions.NotIn(Columns[i].DefaultCellStyle.Alignment,
                                DataGridViewContentAlignment.BottomRight, DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.TopRight))
                                colType = "Str";

                            StrOutD = StrOutD + "," + colType;
                        }
                    }
                    StrOutD = StrOutD.Remove(0, 1);
                    SW.WriteLine(StrOutD);
                    StrOutD = "";

                    // Subtotal levels exist only in print mode; otherwise conditionSortKeys stays
                    // null and all subtotal steps below are skipped.
                    prepareSumKeys();
                }
                else
                {
                    //1行目
                    if (TextExtensions.isNotNull(Atesaki))
                    {
                        // Atesaki is written as is, as the first line.
                        SW.WriteLine(Atesaki);
                    }

                    // When both the caption row and header titles are configured, the user is
                    // asked; if util.MsgDlg returns true, header titles are turned off for this
                    // export and in the Network settings for later ones.
                    if (AppStartup.Network.WriteFieldCaption && AppStartup.Network.WriteHeaderTitle)
                    {
                        string wStrLong = "";
                        wStrLong = util.MakeSetteiMsg(MessageTranslator.TransMsg(39591), AppStartup.Pipeline.WriteFieldCaption, true, true);
                        wStrLong = util.MakeSetteiMsg(wStrLong, AppStartup.Pipeline.WriteHeaderTitle, true, true) + "\r\n\r\n\r\n";
                        wStrLong = util.MakeSetteiMsg(wStrLong + MessageTranslator.TransMsg(39592) + "  "
                            + MessageTranslator.TransMsg(39593) + "\r\n\r\n" + MessageTranslator.TransMsg(39594) + " = ", AppStartup.Pipeline.WriteHeaderTitle, false, true);
                        if (util.MsgDlg(wStrLong))
                        {
                            AppStartup.Network.WriteHeaderTitle = false;
                            WriteHeaderTitle = false;
                        }
                    }

                    // One pass builds two header strings: StrOutR holds captions when
                    // WriteFieldCaption is on, and StrOutD holds header titles under
                    // WriteHeaderTitle or field names renamed through HenkanList otherwise.
                    // WriteHeaderBetumei lets HenkanList replace the displayed captions too.
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible && !isExcluded(i) && inRange(i))
                        {
                            if (AppStartup.Network.WriteFieldCaption)
                            {
                                String wW = Columns[i].HeaderText;
                                if (AppStartup.Network.WriteHeaderBetumei && HenkanList != null && HenkanList.ContainsKey(Columns[i].DataPropertyName))
                                    wW = TransI(HenkanList, Columns[i].DataPropertyName);

                                //TSV時はそのまま出力
                                if (tana && !AppStartup.Network.DoQuote)
                                {
                                    // In unquoted tana mode the caption is written bare, with no
                                    // closing quote and with its line breaks kept.
                                    StrOutR = StrOutR + Delimiter + wW;
                                }
                                else
                                {
                                    wW = wW.Replace("\r\n", "/");
                                    StrOutR = StrOutR + Delimiter + wW + "\"";
                                }
                            }
                            if (WriteHeaderTitle)
                            {
                                String wW = Columns[i].HeaderText;
                                if (AppStartup.Network.WriteHeaderBetumei && HenkanList != null && HenkanList.ContainsKey(Columns[i].DataPropertyName))
                                    wW = TransI(HenkanList, Columns[i].DataPropertyName);
                                wW = wW.Replace("\r\n", "/");
                                StrOutD = StrOutD + Delimiter + wW + "\"";
                            }
                            else
                            {
                                if (tana && !AppStartup.Network.DoQuote)
                                {
                                    StrOutD = StrOutD + Delimiter + TransI(HenkanList, Columns[i].DataPropertyName);
                                }
                                else
                                {
                                    StrOutD = StrOutD + Delimiter + TransI(HenkanList, Columns[i].DataPropertyName) + "\"";
                                }
                            }
                        }
                    }

                    // With WriteDKubu a translated lead cell goes before the first delimiter;
                    // otherwise Remove(0, 1) strips only the separator and keeps the opening
                    // quote, turning ,"A","B" into "A","B".
                    if (AppStartup.Network.WriteFieldCaption && !NotWriteFieldCaption)
                    {
                        if (WriteDKubu)
                        {
                            StrOutR = MessageTranslator.TransMsg(39595) + StrOutR;
                        }
                        else
                        {
                            StrOutR = StrOutR.Remove(0, 1);
                        }

                        SW.WriteLine(StrOutR);
                    }

                    //列見出し
                    if (WriteDKubu)
                    {
                        // "DKUBU" leads the field-name row; data rows keep their leading separator
                        // in that case, so their first field is empty under it.
                        StrOutD = "\"DKUBU\"" + StrOutD;
                    }
                    else
                    {
                        StrOutD = StrOutD.Remove(0, 1);
                    }

                    SW.WriteLine(StrOutD);
                }

                First();

                bool useValue = true;
                for (int j = 0; j < RowCount; j++)
                {
                    if (SelectedOnly && !Rows[j].Selected)
                        continue;

                    //キーが変わったら小計行を出力
                    if (TextExtensions.isNotNull(conditionSortKeys) && conditionSortKeys.Count > 0 && countSortKeys > 0)
                    {
                        // Levels are checked from deepest to shallowest: level k breaks when any
                        // of fields 1 to k differs from its stored value, so an outer change
                        // closes inner groups too. Lines are written only for levels that already
                        // hold a value, which skips the first row. With BUMO and CODE levels and
                        // rows (10, A), (10, B), (20, B), row 2 closes A, and row 3 closes B and
                        // then 10.
                        for (int k = countSortKeys - 1; k > 0; k--)
                        {
                            string subTotalFld = hyphen[0, k];
                            bool ItemChanged = false;
                            for (int kk = k; kk > 0; kk--)
                            {
                                if (hyphen[1, kk] != OwnerDh.Database.GetStr(hyphen[0, kk], j))
                                    ItemChanged = true;
                            }

                            if (ItemChanged)
                            {
                                if (TextExtensions.isNotNull(hyphen[1, k]))
                                {
                                    StrOutD = dele2(k);
                                    SW.WriteLine(StrOutD);
                                }
                                hyphen[1, k] = OwnerDh.Database.GetStr(subTotalFld, j);
                            }
                        }
                    }

                    StrOutD = "";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (!Columns[i].Visible || isExcluded(i) || !inRange(i))
                            continue;

                        //集計
                        if (TextExtensions.isNotNull(conditionSortKeys) && conditionSortKeys.Count > 0)
                        {
                            // Sums are added only for SeikTbl rows with SKUBU 0 and never for
                            // TimeTbl; other tables sum every written row. The group lines above
                            // are written before this row is added, so it opens the next group.
                            if ((kubun != AppStartup.SeikTbl || GetGridInt("SKUBU", j) == 0)
                                && TextExtensions.NotIn(kubun, AppStartup.TimeTbl))
                                dele1(j, i);
                        }

                        // SKUBU and combo-box columns are written by their displayed text, all
                        // others by stored value.
                        useValue = Columns[i].DataPropertyName != "SKUBU" && !(Columns[i] is DataGridViewComboBoxColumn);
                        // In tana mode, string and date fields go through ExchangeComma when
                        // ChangeComma is set and AddQuotation with DoQuote; otherwise GetGridDC
                        // quotes every string column.
                        if (tana)
                        {
                            wWK = GetGridStr(i, j, useValue);
                            if (Columns[i].ValueType == typeof(string) || Columns[i].ValueType == typeof(DateTime))
                            {
                                if (TextExtensions.isNotNull(AppStartup.Network.ChangeComma))
                                    wWK = util.ExchangeComma(wWK);
                                wWK = util.AddQuotation(wWK, AppStartup.Network.DoQuote);
                            }
                        }
                        else
                        {
                            wWK = GetGridDC(i, j, useValue);
                        }

                        // While printing every field is quoted unless it already starts or ends
                        // with a quote; otherwise only CSV fields containing a comma are, so 1,200
                        // becomes "1,200".
                        if (AppGlobals.NowPrinting || (TextExtensions.isNotNull(wWK) && wWK.Contains(",") && !IsTsv))
                        {
                            if (!wWK.StartsWith("\"") && !wWK.EndsWith("\""))
                                wWK = "\"" + wWK + "\"";
                        }

                        if (AppStartup.Network.WriteTSV && !ForPrint)
                            StrOutD = StrOutD + "\t" + wWK;
                        else
                            StrOutD = StrOutD + "," + wWK;
                    }

                    // The leading separator stays only for non-print exports with WriteDKubu,
                    // leaving the first field blank under the DKUBU header.
                    if (!WriteDKubu || ForPrint)
                        StrOutD = StrOutD.Remove(0, 1);

                    // ExchangeCRLF runs over the whole line so line breaks inside cells are dealt
                    // with before the row is written.
                    StrOutD = util.ExchangeCRLF(StrOutD);
                    SW.WriteLine(StrOutD);
                    ct++;
                    // 経過メーター
                    if (Counting0 != "")
                        AppStartup.Counter.Count();
                }

                //最後の小計・合計行
                if (TextExtensions.isNotNull(conditionSortKeys) && conditionSortKeys.Count > 0 && countSortKeys > 1)
                {
                    // After the last row every level from the deepest up to level 0 is written,
                    // closing the final groups and the grand total; this needs at least one sort
                    // field, so countSortKeys above 1.
                    for (int k = countSortKeys - 1; k >= 0; k--)
                    {
                        StrOutD = dele2(k);
                        SW.WriteLine(StrOutD);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure shows the error with the file name and sets the result to -1; rows
                // already written stay in the file.
                AppStartup.Err.Show(MessageTranslator.TransMsg(29126) +
                    FileName + MessageTranslator.TransMsg(29127), e);
                ct = -1;
            }
            finally
            {
                // TextNoKanzan goes back to the Network setting, not to the value it had on entry,
                // while TextReadWrite gets its saved value back.
                AppGlobals.TextNoKanzan = AppStartup.Network.TextNoKanzan;
                AppGlobals.NowPrinting = false;
                AppGlobals.TextReadWrite = wTxtOldSv;
                SW.Close();
                if (Counting0 != "")
                    AppStartup.Counter.Stop();
            }

            return ct;
        }

        /// <summary>WriteCSV</summary>
        public void WriteCSV(String FileName, Boolean Skip, Boolean DoKanzan, Encoding EncodeType, Boolean SelectedOnly = true)
        {
            // Convenience overload with no renaming or exclusions and defaults for the rest; the
            // row count is discarded.
            WriteCSV(FileName, null, null, Skip, DoKanzan, EncodeType, SelectedOnly);
        }

        //ガントのCSV書き出し
        public int WriteCSVForGnt(String FileName, List<string> JyogaiList, Encoding EncodeType, String sdate, String edate, Boolean WriteHeaderTitle = false)
        {

            // Writes visible rows in which date columns have no DataPropertyName and carry their
            // date in ToolTipText; dates outside sdate to edate are left out, and VENDOR and BUMO
            // get an extra name column. Returns rows written, 0 for an empty grid, or -1 after an
            // error has been shown.
            if (RowCount == 0) return 0;

            int ct = 0;
            // getudojune to getudonatsu spans every column and i1 and i2 are both 0, so the range
            // test below admits every column that survives the date filter.
            int getudojune = 0;
            int getudonatsu = Columns.Count;
            int i1 = 0, i2 = 0;


            StreamWriter SW = new StreamWriter(FileName, false, EncodeType);

            //CSV書き出しの作業は印刷目的だろう
            AppGlobals.NowPrinting = FileName.EndsWith("ForPrint.csv");

            string Counting0 = "";
            string Delimiter;
            if (AppStartup.Network.WriteTSV)
                Delimiter = "\t\"";
            else
                Delimiter = ",\"";
            try
            {
                if (!AppStartup.Counter.Visible)
                {
                    Counting0 = MessageTranslator.TransMsg(26236);
                    AppStartup.Counter.Start(Counting0, Rows.Count + 1);
                }

                string wAtai = "";
                string wWK = "";
                string StrOut = "";
                string wKey = "";
                string WizardList = "";

                //ヘッダ情報
                if (AppStartup.Network.WriteFieldCaption && AppStartup.Network.WriteHeaderTitle)
                {
                    string wStrLong = "";
                    wStrLong = util.MakeSetteiMsg(MessageTranslator.TransMsg(39591), AppStartup.Pipeline.WriteFieldCaption, true, true);
                    wStrLong = util.MakeSetteiMsg(wStrLong, AppStartup.Pipeline.WriteHeaderTitle, true, true) + "\r\n\r\n\r\n";
                    wStrLong = util.MakeSetteiMsg(wStrLong + MessageTranslator.TransMsg(39592) + "  "
                        + MessageTranslator.TransMsg(39593) + "\r\n\r\n" + MessageTranslator.TransMsg(39594) + " = ", AppStartup.Pipeline.WriteHeaderTitle, false, true);
                    if (util.MsgDlg(wStrLong))
                    {
                        AppStartup.Network.WriteHeaderTitle = false;
                        WriteHeaderTitle = false;
                    }
                }

                //見出し
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (AppStartup.Network.WriteFieldCaption)
                    {
                        String wW = Columns[i].HeaderText;
                        wW = wW.Replace("\r\n", "/");
                        if (TextExtensions.isNotNull(Columns[i].DataPropertyName))
                            StrOut = StrOut + Delimiter + wW + "\"";
                    }

                    if (TextExtensions.isNotNull(Columns[i].DataPropertyName))
                    {//フィールド名あり

                        if (WriteHeaderTitle)
                        {
                            String wW = Columns[i].HeaderText;
                            wW = wW.Replace("\r\n", "/");
                            wAtai = wAtai + Delimiter + wW + "\"";
                        }
                        else
                        {
                            wAtai = wAtai + Delimiter + Columns[i].DataPropertyName + "\"";
                        }
                    }
                    else
                    {//フィールド名なし（日付列）

                        wKey = Columns[i].ToolTipText;
                        util.SetDateFormatChk(ref wKey, false);

                        if ((TextExtensions.isNotNull(sdate) && wKey.CompareTo(sdate) < 0)
                            || (TextExtensions.isNotNull(edate) && wKey.CompareTo(edate) > 0))
                            continue;

                        wAtai = wAtai + Delimiter + Columns[i].ToolTipText + "\"";
                        if (AppStartup.Network.WriteFieldCaption)
                        {
                            StrOut = StrOut + Delimiter + Columns[i].ToolTipText + "\"";
                        }
                    }

                    // VENDOR and BUMO each add a name column after their own, which the data rows
                    // fill with a second value.
                    if (TextExtensions.In(Columns[i].DataPropertyName, "VENDOR", "BUMO"))
                    {//名称列
                        if (WriteHeaderTitle)
                        {
                            wAtai = wAtai + Delimiter + Columns[i].HeaderText + MessageTranslator.TransMsg(42471);
                        }
                        else
                        {
                            wAtai = wAtai + Delimiter + Columns[i].DataPropertyName + "NAME\"";
                        }
                        if (AppStartup.Network.WriteFieldCaption)
                        {
                            StrOut = StrOut + Delimiter + Columns[i].HeaderText + MessageTranslator.TransMsg(42471);
                        }
                    }
                }
                wAtai = wAtai.Remove(0, 1);
                SW.WriteLine(wAtai);

                if (AppStartup.Network.WriteFieldCaption)
                {
                    StrOut = StrOut.Remove(0, 1);
                    SW.WriteLine(StrOut);
                }

                // Scrolls to the first visible row before writing.
                First(true);

                //項目物
                var vdr = "";
                var siyousha = "";
                var tantousha = "";
                var tantousha_na = "";
                // These persist across rows: an empty VENDOR, BUMO or NEXTBUMO cell borrows values
                // found further down, and without a new find the values from earlier rows stay.
                var name_pos = 0;

                for (int j = 0; j < RowCount; j++)
                {
                    if (!Rows[j].Visible)
                        continue;

                    vdr = "";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (TextExtensions.In(Columns[i].DataPropertyName, "KUBU"))
                        {
                            // name_pos stays 0 when the grid has no KUBU column.
                            name_pos = i;
                        }

                        // For an empty VENDOR or BUMO cell, the first non-empty value at or below
                        // this row becomes siyousha, and when the row after it also has a value
                        // that becomes tantousha and the search stops. Rows 3 empty, 4 X and 5 Y
                        // give siyousha X and tantousha Y.
                        if (TextExtensions.In(Columns[i].DataPropertyName, "VENDOR", "BUMO") && TextExtensions.isNull(Rows[j].Cells[i].Value))
                        {
                            for (int z = j; z < RowCount; z++)
                            {
                                if (TextExtensions.isNotNull(Rows[z].Cells[i].Value))
                                {
                                    siyousha = "\"" + GetGridStr(i, z) + "\"";
                                    if (z + 1 < RowCount && TextExtensions.isNotNull(Rows[z + 1].Cells[i].Value))
                                    {
                                        tantousha = "\"" + GetGridStr(i, z + 1) + "\"";
                                        break;
                                    }
                                }
                            }
                        }

                        // For an empty NEXTBUMO cell the scan runs to the end without stopping, so
                        // tantousha_na ends as the last non-empty value below.
                        if (TextExtensions.In(Columns[i].DataPropertyName, "NEXTBUMO") && TextExtensions.isNull(Rows[j].Cells[i].Value))
                        {
                            for (int z = j; z < RowCount; z++)
                            {
                                if (TextExtensions.isNotNull(Rows[z].Cells[i].Value))
                                {
                                    tantousha_na = "\"" + GetGridStr(i, z) + "\"";
                                }
                            }
                        }

                        #region 日付範囲

                        wKey = Columns[i].ToolTipText;
                        util.SetDateFormatChk(ref wKey, false);

                        // Date columns outside sdate to edate are skipped, matching the header
                        // row.
                        if (TextExtensions.isNull(Columns[i].DataPropertyName))
                        {
                            if (TextExtensions.isNotNull(sdate) && wKey.CompareTo(sdate) < 0)
                                continue;
                            if (TextExtensions.isNotNull(edate) && wKey.CompareTo(edate) > 0)
                                continue;
                        }

                        #endregion


                        if ((util.isBetween(i, i1, i2) || util.isBetween(i, getudojune, getudonatsu)))
                        {
                            // VENDOR and BUMO write two fields, tantousha then siyousha, matching
                            // the extra header column; the values come from the borrowing search,
                            // not from the row's own cell.
                            if (TextExtensions.In(Columns[i].DataPropertyName, "VENDOR", "BUMO"))
                            {
                                wWK = tantousha + "," + siyousha;
                            }
                            else if (TextExtensions.In(Columns[i].DataPropertyName, "NEXTBUMO"))
                            {
                                wWK = tantousha_na;
                            }
                            else
                            {
                                wWK = GetGridDC(i, j, true);
                            }

                            if (AppStartup.Network.WriteTSV)
                            {
                                vdr = vdr + "\t" + wWK;
                            }
                            else
                            {
                                vdr = vdr + "," + wWK;
                            }
                        }
                    }

                    // Line breaks are handled first, then the leading separator is removed.
                    vdr = util.ExchangeCRLF(vdr);
                    vdr = vdr.Remove(0, 1);

                    // Rows with an empty KUBU cell are neither written nor counted.
                    if (!TextExtensions.isNull(Rows[j].Cells[name_pos].Value))
                    {
                        SW.WriteLine(vdr);
                        if (TextExtensions.isNotNull(Rows[j].Cells[name_pos].Value))
                        {
                            if (j + 1 < RowCount)
                            {
                                if (TextExtensions.isNotNull(Rows[j + 1].Cells[name_pos].Value))
                                {
                                    // WizardList keeps this line when the next row also has a KUBU
                                    // value, for the ratio line.
                                    WizardList = vdr;
                                }
                            }
                        }

                        //比率の出力
                        if (j > 0 && TextExtensions.isNotNull(WizardList))
                        {
                            // When this and the previous row both have KUBU values, fields of
                            // WizardList and this row's line are paired in order: two positive
                            // numbers give WizardList's value over this row's times 100 through
                            // util.Tf45, so 30 and 120 give 25; other numeric pairs give 0, the
                            // field equal to the previous row's KUBU text becomes a translated
                            // label, and others are copied.
                            if (TextExtensions.isNotNull(Rows[j].Cells[name_pos].Value)
                                && TextExtensions.isNotNull(Rows[j - 1].Cells[name_pos].Value))
                            {
                                string wOut = "";
                                string wString1 = "";
                                string wString2 = "";

                                // CutStr consumes both strings, so WizardList is empty afterwards
                                // and must be set again before another ratio line.
                                while (TextExtensions.isNotNull(WizardList))
                                {
                                    wString1 = util.CutStr(ref WizardList);
                                    wString2 = util.CutStr(ref vdr);

                                    decimal wDATA1, wDATA2;
                                    if (decimal.TryParse(wString1, out wDATA1)
                                        && decimal.TryParse(wString2, out wDATA2))
                                    {
                                        if (wDATA1 > 0 && wDATA2 > 0)
                                            wString1 = (util.Tf45(wDATA1 / wDATA2 * 100)).ToString();
                                        else
                                            wString1 = "0";
                                    }
                                    else if (wString1 == Rows[j - 1].Cells[name_pos].Value.ToString())
                                    {
                                        wString1 = MessageTranslator.TransMsg(42416);
                                    }
                                    wOut = wOut + "," + wString1;
                                }
                                if (TextExtensions.isNotNull(wOut))
                                {
                                    wOut = wOut.Remove(0, 1);
                                    SW.WriteLine(wOut);
                                }
                            }
                        }

                        // Only written data rows count; ratio lines do not.
                        ct++;
                        if (Counting0 != "")
                            AppStartup.Counter.Count();
                    }
                }
            }
            catch (Exception e)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29126) + FileName + MessageTranslator.TransMsg(29127), e);
                ct = -1;
            }
            finally
            {
                AppGlobals.NowPrinting = false;
                SW.Close();
                if (Counting0 != "")
                    AppStartup.Counter.Stop();
            }

            return ct;
        }

        /// <summary>
        /// Appends to CopyGrid one new column per column here: text-box columns as text-box columns
        /// and every other kind as combo-box columns, with no items or data source set. Name,
        /// header text, cell template and default style are carried over, and DataPropertyName is
        /// set to the column Name rather than the source's DataPropertyName.
        /// </summary>
        public void ColumCopy(EnhancedGrid CopyGrid)
        {

            string ColName = "";
            string ColHederName = "";

            //列移動
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i] is DataGridViewTextBoxColumn)
                {
                    DataGridViewTextBoxColumn TextBosColumn = new DataGridViewTextBoxColumn();
                    ColName = Columns[i].Name;
                    ColHederName = Columns[i].HeaderText;

                    TextBosColumn.CellTemplate = Columns[i].CellTemplate;
                    TextBosColumn.DefaultCellStyle = Columns[i].DefaultCellStyle;

                    TextBosColumn.Name = ColName;
                    TextBosColumn.DataPropertyName = ColName;
                    TextBosColumn.HeaderText = ColHederName;
                    CopyGrid.Columns.Add(TextBosColumn);
                }
                else
                {
                    DataGridViewComboBoxColumn ComboBosColumn = new DataGridViewComboBoxColumn();
                    ColName = Columns[i].Name;
                    ColHederName = Columns[i].HeaderText;

                    ComboBosColumn.CellTemplate = Columns[i].CellTemplate;
                    ComboBosColumn.DefaultCellStyle = Columns[i].DefaultCellStyle;

                    ComboBosColumn.Name = ColName;
                    ComboBosColumn.DataPropertyName = ColName;
                    ComboBosColumn.HeaderText = ColHederName;
                    CopyGrid.Columns.Add(ComboBosColumn);
                }
            }
        }

        #endregion
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are released before the base grid disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// MultiSelect off and 21-pixel rows are set here and again in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // EnhancedGrid
            // 
            this.MultiSelect = false;
            this.RowTemplate.Height = 21;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }

    /// <summary>
    /// Modes of SelectedList when no row is selected: with 一行以上行 the current row is taken.
    /// </summary>
    public static class IDMode
    {
        public const int 一行以上行 = 1;
    }
}

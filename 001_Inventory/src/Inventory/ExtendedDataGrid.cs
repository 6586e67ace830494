/*
 * Extends the WinForms DataGridView with helpers that the editor screens call. The constructor
 * fixes look and selection, and the key overrides send Enter to the next editable visible column
 * through the owning GridEditor (OwnerDh) or to Tab handling. Typed getters and setters work by
 * column name or index, for the current row or a given row. Locate methods move the current cell
 * to a matching row while OwnerDh.SkipValidateFlg is raised, and SelectedList maps the selection
 * to row positions. WriteCSV and WriteCSVForGnt export visible columns as delimited text, setting
 * AppGlobals flags and restoring them in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Reflection;
using AlneNix;

namespace Inventory {
    /// <summary>
    /// DataGridViewを拡張し、データベースを扱いやすくしたもの
    /// </summary>
    public class ExtendedDataGrid : DataGridView
    {
        /// <summary>
        /// True:Enterキーで右の列へ移動する
        /// </summary>
        public bool Enter2Yoko=true;
        public DataGridViewCell  Cell;
        /// <summary>
        /// 一時待避用
        /// </summary>
        public DataGridViewCell  SvCell;
        /// <summary>
        /// セットしておくとProcessDataGridViewKeyを1回処理しない
        /// </summary>
        public bool SkipProcessDataGridViewKeyFlg;
        /// <summary>
        /// DataGridが属するタブページのインスタンスを格納しておく
        /// </summary>
        public GridEditor OwnerDh;
        /// <summary>
        /// 現在の行位置
        /// </summary>
        public int CurrentIndex;
        #region variables(コントロール)
        /// <summary>
        /// Designer container; Dispose releases it only when disposing and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
        #region variables(変数)
        /// <summary>
        /// DataGridViewにデータ修正があった
        /// </summary>
        public bool Changed;
        /// <summary>
        /// データエラー時にメッセージを出す
        /// </summary>
        public bool DoDataErrMsg = true;
        /// <summary>
        /// Captured once per grid from AppGlobals.UL; every lb call in this class, including the
        /// message boxes and the string and number conversions, goes through this instance.
        /// </summary>
        AppUtilities lb = AppGlobals.UL;
        /// <summary>
        /// Stays true until the first data error dialog has been shown for this grid; after that,
        /// new data errors are only written to the log.
        /// </summary>
        bool fSt = true;
        /// <summary>
        /// Texts of data errors already reported by this grid. A text found here is neither shown
        /// nor logged again, and the list is never cleared, so it grows for the life of the grid.
        /// </summary>
        List<string> lsSt = new List<string>();
        /// <summary>
        /// Dedup key built by EJGrid_DataError from the column header and the offending cell value.
        /// </summary>
        string strSt = "";
        /// <summary>
        /// ヘッダー行の文字折り返し
        /// </summary>
        public static bool OnlyWrapMode;
        /// <summary>
        /// 行選択ヘッダー列を押下したとき
        /// </summary>
        public bool isRowSelecter;
        /// <summary>
        /// First dimension of the subtotal array in WriteCSV, and the limit on how many summed
        /// columns BuildSumColumns may assign and WriteCSV will accept.
        /// </summary>
        const int MaxCount1 = 33;
        /// <summary>
        /// Second dimension of the subtotal arrays: level 0 plus the grouping keys that
        /// forPrintData3 takes from the sort order, so at most MaxCount2 - 1 keys are used.
        /// </summary>
        const int MaxCount2 = 5;
        #endregion

        public ExtendedDataGrid() {
            InitializeComponent();
            // In the designer the runtime settings below are skipped, so the design surface shows
            // a plain DataGridView.
            if (DesignMode) return;

            // Double buffering cuts flicker when many rows are repainted during scrolling.
            DoubleBuffered = true;
            // Row header width 21 is also the limit that EJGrid_MouseDown tests against to decide
            // whether a press hit the row selector.
            RowHeadersWidth = 21;
            RowTemplate.Height = 21;
            //Rowsでコード・品名を表示時 色が変わらない対策
            EnableHeadersVisualStyles = false;
            AllowUserToOrderColumns = true;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            EditMode = DataGridViewEditMode.EditOnKeystroke;
            AllowUserToResizeRows = false;
            // Columns must be added by the caller; binding a DataTable does not create any, so
            // only defined columns are shown and exported.
            AutoGenerateColumns = false;
            // With no placeholder new row, RowCount equals the number of data rows, which the
            // loops in Locate, SelectedList and the exporters rely on.
            AllowUserToAddRows = false;
            // Alternate rows take AppGlobals.BGray1 as their background colour.
            AlternatingRowsDefaultCellStyle.BackColor = AppGlobals.BGray1;
            // Header wrapping is on when the global setting asks for it or when the static
            // OnlyWrapMode was set just before this grid was created.
            if (AppGlobals.HeaderWrapMode || OnlyWrapMode) {
                ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            } else {
                ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                // Without wrapping, the header is exactly one row high (21 pixels).
                ColumnHeadersHeight = RowTemplate.Height;
            }
            // OnlyWrapMode is static and cleared here, so setting it affects only the next grid
            // constructed, not every later one.
            OnlyWrapMode = false;

            // The mouse handlers keep isRowSelecter up to date and extend multi-cell selections to
            // whole rows; the click handler also passes the grid to WriteMacroGrid.
            this.MouseDown += new MouseEventHandler(EJGrid_MouseDown);
            this.MouseMove += new MouseEventHandler(EJGrid_MouseMove);
            this.MouseClick += new MouseEventHandler(EJGrid_MouseClick);

            // DataError is handled here so bad values give one dialog and then log entries instead
            // of the default per-error dialog.
            DataError += new DataGridViewDataErrorEventHandler(EJGrid_DataError);
            // Every cell value change, whether typed or set through SetGrid, marks the grid as
            // Changed.
            CellValueChanged += new DataGridViewCellEventHandler(EJGrid_CellValueChanged);
        }
        private void EJGrid_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Nothing is reported when DoDataErrMsg is false or the event carries no exception.
            if (DoDataErrMsg && anError.Exception != null)
            {
                //同一フィールドに対して、1回目はエラーダイアログで知らせ以降はログに書く
                strSt = MessageTranslator.TransMsg(33204) + Columns[anError.ColumnIndex].HeaderText + MessageTranslator.TransMsg(21286) +
                    this[anError.ColumnIndex, anError.RowIndex].Value.ToString();
                // Only an error text not seen before is reported; the same column and value
                // failing again is silently ignored.
                if (!lsSt.Contains(strSt))
                {
                    lsSt.Add(strSt);
                    // The first distinct error of the grid's lifetime opens a dialog; each later
                    // distinct error goes to AppGlobals.Log with level 1 instead, so a bad import
                    // does not open a dialog per cell.
                    if (fSt)
                    {
                        fSt = false;
                        lb.MsgS(MessageTranslator.TransMsg(33203) + "\r\n" + MessageTranslator.TransMsg(33204) + Columns[anError.ColumnIndex].HeaderText + "\r\n" +
                            MessageTranslator.TransMsg(21286) + this[anError.ColumnIndex, anError.RowIndex].Value.ToString() +
                            "\r\n\r\n" + MessageTranslator.TransMsg(38125) + "\r\n" + MessageTranslator.TransMsg(38126) + "\r\n\r\n" + MessageTranslator.TransMsg(45971));
                    }
                    else
                        AppGlobals.Log.Write(1, MessageTranslator.TransMsg(33203) + "\r\n" + MessageTranslator.TransMsg(33204) + Columns[anError.ColumnIndex].HeaderText + "\r\n" + MessageTranslator.TransMsg(21286) +
                        this[anError.ColumnIndex, anError.RowIndex].Value.ToString() +
                        "\r\n\r\n" + MessageTranslator.TransMsg(45972), true);
                }
            }
        }

        private void EJGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changed is only ever set to true here; clearing it after saving is up to the caller.
            Changed = true;
        }

        /// <summary>
        /// 破棄後の描画で発生するNullReferenceExceptionを無視する
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // A disposed grid skips base painting entirely; only a NullReferenceException from
                // base painting is swallowed, any other exception still propagates.
                if (!IsDisposed) base.OnPaint(e);
            }
            catch (NullReferenceException) { }
        }
        /// <summary>
        /// Grid上に表示されている右の列がないかチェック
        /// </summary>
        /// <param name="Dh">GridEditor</param>
        /// <returns></returns>
        public bool GridMigigawaVisibleCheck(GridEditor Dh)
        {
            // Reads Dh.grid, not this grid. The loop stops before the last column, so that column
            // never counts as visible to the right. Example: with 5 columns and the current cell
            // in column 2, only column 3 is checked. Returns false when there is no current cell.
            if (Dh.grid.CurrentCell != null)
            {
                for (int i = Dh.grid.CurrentCell.ColumnIndex + 1; i < Dh.grid.Columns.Count - 1; i++)//最終列はダミーフィールドなので
                {
                    if (Dh.grid.Columns[i].Visible)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// エンターキーで右へ移動、移動できないとき最初の表示列へ
        /// </summary>
        /// <param name="Dh">更新対象テーブル</param>
        public void OnGridEnterKey_SetFieldFocus(GridEditor Dh)
        {
            // Enter handling used when OwnerDh is set: it walks right from the current column,
            // selects the first visible column that the owner does not report as read-only, and
            // otherwise selects the first visible column to the right, or the current column when
            // none is visible.
            if (Dh.grid.CurrentCell == null) return;
            // With MultiSelect on, Enter does nothing while the owner's SelectedList (called with
            // 0, which adds nothing when no rows are selected) returns any row.
            if (MultiSelect && Dh.SelectedList(0, false, "").Count > 0) return;
            int i = Dh.grid.CurrentCell.ColumnIndex;
            string s = "";
            // cFst makes i remember only the first visible column to the right, used as the
            // fallback when no editable column follows.
            bool cFst = true;
            int column;
            if (Dh.grid.CurrentCell != null)
            {
                for (column = Dh.grid.CurrentCell.ColumnIndex + 1; column < Dh.grid.Columns.Count; column++)
                {
                    s = Dh.grid.Columns[column].DataPropertyName;
                    if (Dh.grid.Columns[column].Visible)
                    {
                        if (cFst)
                        {
                            i = column;
                            cFst = false;
                        }
                        if (!Dh.IsReadOnlyColumn(s))
                        {
                            // MultiSelect is turned off around the assignment so that selecting
                            // the target cell drops the other selected cells, then it is turned
                            // back on.
                            if (MultiSelect)
                            {
                                MultiSelect = false;
                                Dh.grid[column, Dh.grid.CurrentRow.Index].Selected = true;
                                MultiSelect = true;
                            }
                            else
                            {
                                Dh.grid[column, Dh.grid.CurrentRow.Index].Selected = true;
                            }
                            // If the selection did not take, the cell in the current column is
                            // selected again so the row keeps a selected cell.
                            if (!Dh.grid[column, Dh.grid.CurrentRow.Index].Selected)
                            {//選択がキャンセルされたとき
                                Dh.grid[Dh.grid.CurrentCell.ColumnIndex, Dh.grid.CurrentRow.Index].Selected = true;
                            }
                            // Returns after the first editable visible column is found; later
                            // columns are not examined.
                            return;
                        }
                    }
                }
                // No editable column was found to the right: the fallback column i is selected
                // with the same MultiSelect toggling.
                if (MultiSelect)
                {
                    MultiSelect = false;
                    Dh.grid.Rows[Dh.grid.CurrentRow.Index].Cells[i].Selected = true;
                    MultiSelect = true;
                }
                else
                {
                    Dh.grid.Rows[Dh.grid.CurrentRow.Index].Cells[i].Selected = true;
                }
                if (!Dh.grid[i, Dh.grid.CurrentRow.Index].Selected)
                {//選択がキャンセルされたとき
                    Dh.grid[Dh.grid.CurrentCell.ColumnIndex, Dh.grid.CurrentRow.Index].Selected = true;
                }
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // The KeyCode mask ignores Shift, Ctrl and Alt, so Shift+Enter is treated like Enter;
            // SettingGrid instances keep standard Enter behaviour.
            if (((keyData & Keys.KeyCode) == Keys.Return) && !(this is SettingGrid))
            {
                // Outside edit mode Enter is always redirected; in edit mode only when Enter2Yoko
                // is true, otherwise base handling commits the edit.
                if (!IsCurrentCellInEditMode || Enter2Yoko)
                {
                    bool ok=true;
                    // With an owning GridEditor the move goes through
                    // OnGridEnterKey_SetFieldFocus; without one Enter is turned into ordinary Tab
                    // navigation, whose result is returned.
                    if(OwnerDh!=null){
                        OnGridEnterKey_SetFieldFocus(OwnerDh);
                    }else{
                        ok = ProcessTabKey(keyData);
                    }
                    return ok;
                }
            }
            if (((keyData & Keys.KeyCode) == Keys.Escape))
            {
                // Escape is passed straight to ProcessEscapeKey and its result returned, bypassing
                // the later checks and the base dialog-key handling.
                return ProcessEscapeKey(keyData);
            }
            // For a combo box cell being edited, Space copies the editor's SelectedValue into the
            // cell so the choice is stored; processing then continues to the base handler.
            if (((keyData & Keys.KeyCode) == Keys.Space) && OwnerDh != null
                        && !(this is SettingGrid)
                        && CurrentCell is DataGridViewComboBoxCell 
                        && IsCurrentCellInEditMode)
            {//コンボボックスのセルでスペースを押したらセルに値を反映する
                string cmbval = ((DataGridViewComboBoxEditingControl)EditingControl).SelectedValue.ToString();
                if (CurrentCell.Value.ToString() != cmbval)
                    CurrentCell.Value = cmbval;
            }
            //これが今の最終行
            int se = RowCount - 1;
            // Enter on the last row with Enter2Yoko off runs Tab and then Left key processing, and
            // returns the result of the Left step instead of handing Enter to the base class.
            if (((keyData & Keys.KeyCode) == Keys.Return) && se == CurrentCell.RowIndex && !Enter2Yoko)
            {
                ProcessTabKey(keyData);
                return ProcessLeftKey(keyData);
            }
            // In a SettingGrid under edit, Left and Right are replaced with a bare Shift before
            // base processing, so the caret moves inside the text instead of the grid changing
            // cell.
            if (this is SettingGrid && TextExtensions.In(keyData, Keys.Left, Keys.Right) && IsCurrentCellInEditMode)
            {//編集中は左、右でセル移動をさせないようLeft、Rightキーを封じる
                keyData = Keys.Shift;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Mirrors ProcessDialogKey for keys routed through the grid's key-down path. Here
        /// e.KeyCode is compared directly, so Enter and Escape are matched whatever modifiers are
        /// held.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !(this is SettingGrid))
            {
                if (!IsCurrentCellInEditMode || Enter2Yoko)
                {
                    bool ok = true;
                    if (OwnerDh != null)
                    {
                        OnGridEnterKey_SetFieldFocus(OwnerDh);
                    }
                    else
                    {
                        ok = ProcessTabKey(e.KeyCode);
                    }
                    return ok;
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                return ProcessEscapeKey(e.KeyCode);
            }
            if (e.KeyCode == Keys.Space && OwnerDh != null
                        && !(this is SettingGrid)
                        && CurrentCell is DataGridViewComboBoxCell 
                        && IsCurrentCellInEditMode)
            {//コンボボックスのセルでスペースを押したらセルに値を反映する
                string cmbval = ((DataGridViewComboBoxEditingControl)EditingControl).SelectedValue.ToString();
                if (CurrentCell.Value.ToString() != cmbval)
                    CurrentCell.Value = cmbval;
            }
            // Marks Left and Right as handled and reports them unprocessed, so a SettingGrid in
            // edit mode does not change cell.
            if (this is SettingGrid && TextExtensions.In(e.KeyCode, Keys.Left, Keys.Right) && IsCurrentCellInEditMode)
            {//編集中は左、右でセル移動をさせないようLeft、Rightキーを封じる
                e.Handled = true;
                return false;
            }
            // One-shot switch: the first key reaching this point after the flag is set is
            // swallowed and reported as handled, and the flag clears itself. Enter, Escape and the
            // SettingGrid arrows return earlier and do not consume it.
            if(SkipProcessDataGridViewKeyFlg){
                SkipProcessDataGridViewKeyFlg = false;
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        /// マウスの座標から、マウスのあるセルの位置（列、行）を求める
        /// </summary>
        /// <param name="x">画像座標系Ｘ</param>
        /// <param name="y">画像座標系Ｙ</param>
        /// <returns>マウスの座標から、マウスのあるセルの位置（列、行）</returns>
        public Point GetColRowPointFromMosePoint(int x, int y)
        {
            // The point starts at (0, 0) and is only filled when the hit lies on a cell, so a
            // position on a header or empty area yields (0, 0), the same as the top-left cell.
            Point colRow = new Point();

            //マウスの位置にあるセルを求める
            DataGridView.HitTestInfo hti = HitTest(x, y);

            //セル上にあるとき列と行を求める
            if (hti.ColumnIndex >= 0 && hti.RowIndex >= 0)
            {
                colRow.X = hti.ColumnIndex;
                colRow.Y = hti.RowIndex;
            }
            return colRow;
        }

        /// <summary>
        /// マウスの座標から、マウスのあるセルを求める
        /// </summary>
        /// <param name="x">画像座標系Ｘ</param>
        /// <param name="y">画像座標系Ｙ</param>
        /// <returns>マウスの座標から、マウスのあるセル</returns>
        public DataGridViewCell GetCellFromMose(int x, int y)
        {
            //マウスの位置にあるセルを求める
            DataGridView.HitTestInfo hti = HitTest(x, y);

            // Headers and the empty area give negative indices from HitTest, so null is returned
            // for them.
            if (hti.ColumnIndex >= 0 && hti.RowIndex >= 0)
            {
                return this[hti.ColumnIndex, hti.RowIndex];
            }

            return null;
        }

        /// <summary>Cells プロパティに渡すための列と行のインデックス値を検索します。</summary>
        /// <param name="x">画像座標系Ｘ</param>
        /// <param name="y">画像座標系Ｙ</param>
        /// <param name="col">列のインデックス</param>
        /// <param name="row">行のインデックス</param>
        public void Point2Index(int x, int y, out int col, out int row)
        {
            //マウスの位置にあるセルを求める
            DataGridView.HitTestInfo hti = HitTest(x, y);
            // Unlike GetColRowPointFromMosePoint, the raw HitTest indices are passed out, so -1
            // marks a header or empty position.
            col = hti.ColumnIndex;
            row = hti.RowIndex;
        }

        /// <summary>スクリーン座標をクライアント座標に変換します。</summary>
        /// <param name="x">スクリーン座標Ｘ</param>
        /// <param name="y">スクリーン座標Ｙ</param>
        /// <param name="xx">クライアント座標Ｘ</param>
        /// <param name="yy">クライアント座標Ｙ</param>
        public void GetClientFromScreen(int x, int y, out int xx, out int yy)
        {
            Point cPt; //クライアント座標
            Point sPt = new Point(x, y);
            // Converts through the control's own PointToClient, so the result is relative to this
            // grid's client area.
            cPt = this.PointToClient(sPt); //スクリーン座標からクライアント座標に変換
            xx = cPt.X;
            yy = cPt.Y;
        }

        /// <summary>
        /// マウスポインタをセルの位置へ移動する
        /// </summary>
        /// <param name="Cell">
        /// 指定がないとき CurrentCellを使用
        /// </param>
        public void SetMouseCurrentCell(DataGridViewCell Cell = null)
        {
            // With no argument the current cell is used; when there is no current cell either, the
            // cursor is left where it is.
            if (Cell == null)
            {
                if (CurrentCell != null)
                    Cell = CurrentCell;
                else
                    return;
            }
            // GetCellDisplayRectangle with cutOverflow true gives an empty rectangle for a cell
            // not shown, in which case the cursor lands on the grid's top-left corner.
            Rectangle rc = GetCellDisplayRectangle(Cell.ColumnIndex, Cell.RowIndex, true);
            Point pt = PointToScreen(new Point(0, 0));
            // The cursor goes to the horizontal centre and one third down the cell. Example: cell
            // at client X 100, width 80, grid origin at screen X 500 gives screen X 640.
            int x = rc.X + pt.X + rc.Width / 2;
            int y = rc.Y + pt.Y + rc.Height / 3;
            Cursor.Position = new Point(x, y);
        }

        /// <summary>
        /// Gridの行位置をDataTableの行位置へ
        /// </summary>
        /// <param name="y">Grid行位置</param>
        /// <returns>DataTable行位置</returns>
        public int GetDtRowIndex(int y)
        {
            // A grid row past the end gives 0 rather than an error, covering clicks below the last
            // row.
            if (y >= Rows.Count) return 0;  //Row最後の余白部分をクリックした時
            // The grid must be bound to a DataView or DataTable so each row's DataBoundItem is a
            // DataRowView; the grid order can differ from the table order after sorting or
            // filtering, which is why this conversion exists.
            DataRow r = ((DataRowView)Rows[y].DataBoundItem).Row;
            // Position of the same DataRow within OwnerDh.Db.Table.Rows; needs OwnerDh set, and
            // IndexOf yields -1 for a row not in that table.
            return OwnerDh.Db.Table.Rows.IndexOf(r);
        }
        /// <summary>
        /// DataTableの行位置をGridの行位置へ変換
        /// 該当無しは-1
        /// </summary>
        /// <param name="Data">SQL結果が入っているDataRowEditor</param>
        /// <returns>見つからなかったときは-1</returns>
        public int GridRowIndex(DataRowEditor Data)
        {
            // Linear search over grid positions 0 to Data.RecordCount - 1, converting each to its
            // table position and returning the first grid row whose table position equals
            // Data.CurrentIndex.
            for (int i = 0; i < Data.RecordCount; i++)
            {
                if (Data.CurrentIndex == GetDtRowIndex(i)) return i;
            }
            return -1;
        }

        /// <summary>
        /// CellClick イベントの呼び出し
        /// </summary>
        public void CallCellClick(int c, int r)
        {
            // Calls the protected OnCellClick through reflection, so CellClick subscribers run
            // with the given column and row as if the user had clicked.
            typeof(ExtendedDataGrid).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, new object[] { new DataGridViewCellEventArgs(c, r) });
        }
        /// <summary>
        /// Click イベントの呼び出し
        /// </summary>
        public void CallClick(int c, int r)
        {
            // The synthetic left click carries the centre of the cell's displayed rectangle; for a
            // cell that is not displayed the rectangle is empty and the point is (0, 0).
            Rectangle rc = GetCellDisplayRectangle(c, r, true);
            typeof(ExtendedDataGrid).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, new object[] 
                { new MouseEventArgs(MouseButtons.Left, 1, 
                    rc.Left + rc.Width /2, rc.Top + rc.Height / 2, 0) });
        }
        /// <summary>
        /// RowEnter イベントの呼び出し
        /// </summary>
        public void CallRowEnter(int r)
        {
            // RowEnter is raised for the given row with column index 0, whichever column is
            // current.
            typeof(ExtendedDataGrid).GetMethod("OnRowEnter", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, new object[] { new DataGridViewCellEventArgs(0, r) });
        }
        /// <summary>
        /// KeyDown イベントの呼び出し
        /// sample xxxDataGridView1.CallKeyDown("{Tab}");
        /// sample xxxDataGridView1.CallKeyDown("^A"); //Ctrl + "A"
        /// </summary>
        /// <param name="keystr"></param>
        public void CallKeyDown(string keystr)
        {
            // Key string parsing and the event dispatch are done by
            // StaticLoader.MainLibrary.CallKeyDown for this grid type.
            StaticLoader.MainLibrary.CallKeyDown(typeof(ExtendedDataGrid), this, keystr);
        }        
        #region DataGridViewのCellの値の取得・設定する
        /// <summary>
        /// DataGridViewのCellの値を設定する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="val">設定する値</param>
        public void SetGrid(string fld, object val)
        {
            // Does nothing when no column has this name; otherwise the field type is read from
            // OwnerDh.Db.Table, so OwnerDh must be set.
            if (!GridExist(fld)) return;
            AppGlobals.TFieldType Tp = AppGlobals.LL.GetFieldType(OwnerDh.Db.Table.Columns[fld]);
            string STp = AppGlobals.Teigi.GetField(OwnerDh.Db.tName, fld).Tp.ToString();
            // Integer and decimal fields given a null become the field's default value from the
            // definition of OwnerDh.MainTblStr as a string, or "0" when it has none.
            if (TextExtensions.In(Tp, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDecimal) && TextExtensions.isNull(val))
            {
                Object DefaultVal = AppGlobals.Teigi.GetTable(OwnerDh.MainTblStr).GetField(fld).DefaultVal;
                if (TextExtensions.isNotNull(DefaultVal)) val = DefaultVal.ToString();
                else val = "0";
            }
            // String fields given a null become an empty string.
            if (TextExtensions.In(Tp, AppGlobals.TFieldType.ftString) && TextExtensions.isNull(val)) val = "";
            // The null substitutions are done first; without a current row a message is shown and
            // nothing is written.
            if (CurrentRow == null) { lb.MsgS(MessageTranslator.TransMsg(29110)); return; }
            CurrentRow.Cells[fld].Value = val;
        }

        /// <summary>
        /// DataGridViewのCellの値を設定する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行番号</param>
        /// <param name="val">設定する値</param>
        public void SetGrid(string fld, int RowID, object val)
        {
            // Unlike SetGrid(fld, val), no column check, no null substitution and no current-row
            // message: the value goes straight into the indexed cell.
            this[fld, RowID].Value = val;
        }

        /// <summary>
        /// DataGridViewのCellの値を設定する。
        /// </summary>
        /// <param name="i">設定する列番号</param>
        /// <param name="val">設定する値</param>
        public void SetGrid(int i, object val)
        {
            // Column-index variant for the current row: only the current-row check is made, with
            // no type-based substitution.
            if (CurrentRow == null) { lb.MsgS(MessageTranslator.TransMsg(29110)); return; }
            CurrentRow.Cells[i].Value = val;
        }

        /// <summary>
        /// DataGridViewのCellの値を設定する。
        /// </summary>
        /// <param name="i">設定する列番号</param>
        /// <param name="RowID">行番号</param>
        /// <param name="val">設定する値</param>
        public void SetGrid(int i, int RowID, object val)
        {
            this[i, RowID].Value = val;
        }

        /// <summary>
        /// 行のTagに関数を格納し、先頭列に値を設定する
        /// </summary>
        /// <param name="RowID">行番号</param>
        /// <param name="val">設定する値</param>
        /// <param name="func">行に格納させる関数</param>
        public void SetGridFunc(int RowID, object val, FuncItem func)
        {
            // The row's Tag holds the FuncItem so handlers can read it later from the row; the
            // value is written into column 0 of that row.
            this.Rows[RowID].Tag = func;
            this[0, RowID].Value = val;
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        public object GetGridVal(string fld)
        {
            // Without a current row a message is shown and a boxed 0 is returned, which callers
            // cannot tell apart from a real 0.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return 0;
            }
            return CurrentRow.Cells[fld].Value;
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行</param>
        public object GetGridVal(string fld, int RowID)
        {
            // No current-row check or message here; the indexer is used directly.
            return this[fld, RowID].Value;
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行番号</param>
        public object GetGridVal(int ColID, int RowID)
        {
            return this[ColID, RowID].Value;
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="Val">true:Value false:FormattedValue</param>
        /// <returns></returns>
        public string GetGridStr(string fld, bool Val = true)
        {
            // Without a current row a message is shown and an empty string returned.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return "";
            }
            // Val true reads the stored Value, false the FormattedValue as displayed, for example
            // a combo box's item text instead of its stored value.
            if (Val) return lb.ConvS(CurrentRow.Cells[fld].Value, false);
            else return lb.ConvS(CurrentRow.Cells[fld].FormattedValue, false);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行番号</param>
        public string GetGridStr(string fld, int RowID, bool Val = true)
        {
            // Used by GetGridDC for string output; Val picks Value or FormattedValue as in the
            // current-row overload.
            if (Val) return lb.ConvS(this[fld, RowID].Value, false);
            else return lb.ConvS(this[fld, RowID].FormattedValue, false);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行番号</param>
        public string GetGridStr(int ColID, int RowID, bool Val = true)
        {
            if (Val) return lb.ConvS(this[ColID, RowID].Value, false);
            else return lb.ConvS(this[ColID, RowID].FormattedValue, false);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        public int GetGridInt(string fld)
        {
            // Without a current row a message is shown and 0 returned.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return 0;
            }
            return lb.ConvI(CurrentRow.Cells[fld].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行</param>
        public int GetGridInt(string fld, int RowID)
        {
            return lb.ConvI(this[fld, RowID].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行</param>
        public int GetGridInt(int ColID, int RowID)
        {
            return lb.ConvI(this[ColID, RowID].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        public decimal GetGridDcm(string fld)
        {
            // Without a current row a message is shown and 0 returned.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return 0;
            }
            return lb.ConvD(CurrentRow.Cells[fld].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID"></param>
        public decimal GetGridDcm(int ColID)
        {
            // Same as the field-name overload, with the column given by index.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return 0;
            }
            return lb.ConvD(CurrentRow.Cells[ColID].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行</param>
        public decimal GetGridDcm(string fld, int RowID)
        {
            return lb.ConvD(this[fld, RowID].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行</param>
        public decimal GetGridDcm(int ColID, int RowID)
        {
            // Unlike the other decimal getters this one converts FormattedValue, the displayed
            // text; WriteCSV's subtotals add up cells through this overload.
            return lb.ConvD(this[ColID, RowID].FormattedValue);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        public double GridDbl(string fld)
        {
            // Without a current row a message is shown and 0 returned.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return 0;
            }
            return lb.ConvDbl(CurrentRow.Cells[fld].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行</param>
        public double GetGridDbl(string fld, int RowID)
        {
            return lb.ConvDbl(this[fld, RowID].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行番号</param>
        public double GetGridDbl(int ColID, int RowID)
        {
            return lb.ConvDbl(this[ColID, RowID].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。文字列はダブルクォーテーションで囲む
        /// </summary>
        /// <param name="fld">フィールド名</param>
        /// <param name="RowID">行番号</param>
        public string GetGridDC(string fld, int RowID, bool Val=true)
        {
            // Columns whose ValueType is string are wrapped in double quotes and always use the
            // stored Value, ignoring Val. Example: ABC becomes "ABC". Other types honour Val and
            // are not quoted.
            if (Columns[fld].ValueType == typeof(string))
            {
                return "\"" + GetGridStr(fld, RowID, true) + "\"";
            }
            else
            {
                return GetGridStr(fld, RowID, Val);
            }
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。文字列はダブルクォーテーションで囲む
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行番号</param>
        public string GetGridDC(int ColID, int RowID, bool Val = true)
        {
            // Index variant with the same rule: string columns are quoted from Value, others
            // follow Val unquoted.
            if (Columns[ColID].ValueType == typeof(string))
            {
                return "\"" + GetGridStr(ColID, RowID, true) + "\"";
            }
            else
            {
                return GetGridStr(ColID, RowID, Val);
            }
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        public bool GetGridBool(string fld)
        {
            // Without a current row a message is shown and false returned.
            if (CurrentRow == null) {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return false;
            }
            return lb.ConvB(CurrentRow.Cells[fld].Value);
        }

        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="fld">フィールド</param>
        /// <param name="RowID">行</param>
        public bool GetGridBool(string fld, int RowID)
        {
            return lb.ConvB(this[fld, RowID].Value);
        }
        /// <summary>
        /// DataGridViewのCellの値を取得する。
        /// </summary>
        /// <param name="ColID">コラム番号</param>
        /// <param name="RowID">行番号</param>
        public bool GetGridBool(int ColID, int RowID)
        {
            return lb.ConvB(this[ColID, RowID].Value);
        }
        /// <summary>
        /// DataPropertyNameを返す
        /// </summary>
        /// <param name="i">列番号</param>
        /// <returns>DataPropertyName</returns>
        public string GetFieldName(int i)
        {
            // The column's DataPropertyName does not depend on the row, but a current row is still
            // required; without one a message is shown and an empty string returned.
            if (CurrentRow == null)
            {
                lb.MsgS(MessageTranslator.TransMsg(29109)); return "";
            }
            return CurrentRow.Cells[i].OwningColumn.DataPropertyName;
        }
        #endregion
        /// <summary>
        /// 列名から列見出しを返す
        /// 見つからないときは同じ画面の他のタブページの列も探す
        /// </summary>
        /// <param name="fld">列名</param>
        /// <returns></returns>
        public string GetGridTitle(string fld)
        {
            // Columns.Contains matches the column Name; when this grid has no such column the
            // other grids in the owner form's DhList are searched, which needs OwnerDh set.
            if (Columns.Contains(fld)) {
                return Columns[fld].HeaderText;
            }
            foreach (GridEditor item in this.OwnerDh.OwnerFrm.DhList)
            {
                if (item.grid.Columns.Contains(fld)) return item.grid.Columns[fld].HeaderText;
            }
            // When no grid has the column, the field name itself is returned as its title.
            return fld;
        }

        /// <summary>
        /// HeaderText表題からfieldを返す 
        /// </summary>
        /// <param name="title">Field表題</param>
        /// <returns></returns>
        public string GetFieldName(string title)
        {
            // Matches on HeaderText and returns the DataPropertyName of the first match; null when
            // no header matches.
            foreach (DataGridViewColumn x in Columns)
            {
                if (x.HeaderText == title) { return x.DataPropertyName; }
            }
            return null;
        }
        /// <summary>
        /// Fieldが存在するか
        /// </summary>
        /// <param name="fld">フィールド名</param>
        /// <returns></returns>
        public bool GridExist(string fld)
        {
            // Checks column Name, not DataPropertyName; SetGrid(fld, val) uses this to skip absent
            // columns silently.
            return Columns.Contains(fld);
        }
        /// <summary>
        /// DataGridViewの列位置を列見出しからもとめる
        /// </summary>
        /// <param name="ttl"></param>
        /// <returns>列位置が返る</returns>
        public int GetGridTitlePos(string ttl)
        {
            // First column whose HeaderText equals ttl; -1 when none does.
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].HeaderText == ttl) return i;
            }
            return -1;
        }

        /// <summary>
        /// DataGridViewの列位置をFieldからもとめる
        /// </summary>
        /// <param name="fld"></param>
        /// <returns>列位置が返る</returns>
        public int GetGridFieldPos(string fld)
        {
            // Matches DataPropertyName rather than Name; -1 when none does.
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].DataPropertyName == fld) return i;
            }
            return -1;
        }
        /// <summary>
        /// 指定日付をGridの列位置にして返す
        /// </summary>
        /// <param name="dt">日付</param>
        /// <returns>見つからなかったときは-1</returns>
        public int GetGridSeikPos(string dt)
        {
            // The date is normalised by lb.SetDateFormat, located by lb.CaleFind, and shifted by
            // the index of the last fixed column. Example: a CaleFind result of 4 with PV1 at
            // column 10 gives 4 + 9 = 13. Not found gives -1.
            dt = lb.SetDateFormat(dt);
            bool found;
            int w = lb.CaleFind(dt , -1, out found) + GetFixColEndIndex();
            return found ? w : -1;
        }
        public int GetGridTimePos(string dt)
        {
            dt = lb.SetDateFormat(dt);
            bool found;
            int w;
            // Same lookup as GetGridSeikPos, but the offset is OwnerDh.FixCol, or 3 when the grid
            // has no owner.
            if (TextExtensions.isNotNull(OwnerDh))
            {
                w = lb.CaleFind(dt, -1, out found) + OwnerDh.FixCol;
            }
            else
            {
                w = lb.CaleFind(dt, -1, out found) + 3;
            }
            return found ? w : -1;
        }

        /// <summary>
        /// 固定列の最終位置を返す
        /// </summary>
        /// <returns></returns>
        private int GetFixColEndIndex()
        {
            // When the owner's grid has a PV1 column, the column before it ends the fixed part
            // (PV1 at index 10 gives 9); otherwise AppGlobals.SeikFixGridCol is used.
            return TextExtensions.isNotNull(OwnerDh) && TextExtensions.isNotNull(OwnerDh.grid.Columns["PV1"]) ?
                OwnerDh.grid.Columns["PV1"].Index - 1 : AppGlobals.SeikFixGridCol;
        }

        /// <summary>
        /// フィールドを指定し、引数で指定した行の列へカーソルを移動
        /// </summary>
        /// <param name="Fields">引数で指定した行を合わせるカラム名</param>
        /// <param name="Vals">引数で指定した値</param>
        /// <returns>見つかったときTrue</returns>
        public bool Locate(string Fields, object[] Vals) 
        {
            int xx;
            int xRowcnt = -1;
            bool 找 = true;
            //行位置検索
            string fields = Fields;
            int FieldCount = 0;
            // First pass only counts the fields by cutting copies of the list with lb.CutStr until
            // nothing remains.
            while (TextExtensions.isNotNull(fields))
            {
                lb.CutStr(ref fields);
                FieldCount++;
            }
            // The field count must be positive and equal to the number of values; otherwise the
            // program is stopped through AppGlobals.Err.ExitEmg. Example: two fields with one
            // value stops here.
            if (TextExtensions.isNull(Fields) ||
                FieldCount != Vals.Length ||
                FieldCount <= 0 ||
                Vals.Length == 0)
            {
                AppGlobals.Err.ExitEmg("Locate de Hikisuu ga tadasiku sitei sarete imasen.");
            }
            string[] myFields = new string[FieldCount];
            fields = Fields;
            // Second pass cuts the same list again, this time storing each field name.
            for (int i = 0; i < FieldCount; i++)
            {
                myFields[i] = lb.CutStr(ref fields);
            }
            // Rows are scanned from the top and the first row whose every listed field matches is
            // taken; later matches are ignored.
            for (int i = 0; i < RowCount; i++)
            {
                找 = true;
                for (xx = 0; xx < FieldCount; xx++)
                {
                    // Values are compared as strings produced by lb.ConvS on both sides, so the
                    // passed value's string form must equal the cell's string form exactly.
                    if (lb.ConvS(Vals[xx], false) != lb.ConvS(this[myFields[xx], i].Value, false))
                    {
                        找 = false;
                        break;
                    }
                }
                if (找)
                {
                    xRowcnt = i;
                    break;
                }
            }
            if (xRowcnt >= 0)
            {
                // SkipValidateFlg is raised only while CurrentCell moves, so the owner's
                // validation does not run for this programmatic jump; the cursor lands in the
                // first listed field.
                if (OwnerDh != null) OwnerDh.SkipValidateFlg = true;
                CurrentCell = this[myFields[0], xRowcnt];
                if (OwnerDh != null) OwnerDh.SkipValidateFlg = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// フィールドを指定し、引数で指定した行の列へカーソルを移動
        /// </summary>
        /// <param name="Field">引数で指定した行を合わせるカラム名</param>
        /// <param name="Val">引数で指定した値</param>
        /// <returns>見つかったときTrue</returns>
        public bool Locate(string Field, object Val)
        {
            // A single-field search through the array overload, so the same argument checks apply.
            return Locate(Field, new object[] { Val });
        }

        /// <summary>
        /// 品番、区分、部門、次部門の4項目のLocate
        /// </summary>
        public bool Locate(string Code, int SKubu, string Bumo, string NextBumo)
        {
            // Cell values are compared through ToString and Convert.ToInt32 for SKUBU, so the
            // CODE, SKUBU, BUMO and NEXTBUMO columns must exist and hold values. OwnerDh must be
            // set, as its validation flag is raised around the move.
            for (int i = 0; i < RowCount; i++)
            {
                if (Code == this["CODE", i].Value.ToString()
                    && SKubu == Convert.ToInt32(this["SKUBU", i].Value)
                    && Bumo == this["BUMO", i].Value.ToString()
                    && NextBumo == this["NEXTBUMO", i].Value.ToString())
                {
                    OwnerDh.SkipValidateFlg = true;
                    CurrentCell = this["CODE", i];
                    OwnerDh.SkipValidateFlg = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 注文、枝番、品番の3項目のLocate
        /// </summary>
        public bool LocatePEC(string POrder, int PEda, string Code)
        {
            // Finds the first row matching order, branch and code, then makes its PORDER cell
            // current with the owner's validation suppressed; OwnerDh must be set.
            for (int i = 0; i < RowCount; i++)
            {
                if (POrder == this["PORDER", i].Value.ToString()
                    && PEda == Convert.ToInt32(this["PEDA", i].Value)
                    && Code == this["CODE", i].Value.ToString())
                {
                    OwnerDh.SkipValidateFlg = true;
                    CurrentCell = this["PORDER", i];
                    OwnerDh.SkipValidateFlg = false;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 注文、枝番、顧客部品の3項目のLocate
        /// </summary>
        public bool LocatePEK(string POrder, int PEda, string KCode)
        {
            // Same as LocatePEC but matched on KCODE instead of CODE.
            for (int i = 0; i < RowCount; i++)
            {
                if (POrder == this["PORDER", i].Value.ToString()
                    && PEda == Convert.ToInt32(this["PEDA", i].Value)
                    && KCode == this["KCODE", i].Value.ToString())
                {
                    OwnerDh.SkipValidateFlg = true;
                    CurrentCell = this["PORDER", i];
                    OwnerDh.SkipValidateFlg = false;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// HIDによる行指定
        /// </summary>
        public bool LocateHID(int HID)
        {
            for (int i = 0; i < RowCount; i++)
            {
                // Matching is on the HID column, but the current cell is moved to that row's
                // PORDER cell, so the grid needs both columns.
                if (HID == Convert.ToInt32(this["HID", i].Value) )
                {
                    OwnerDh.SkipValidateFlg = true;
                    CurrentCell = this["PORDER", i];
                    OwnerDh.SkipValidateFlg = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 品番単独の行検索
        /// </summary>
        public bool LocateC(string Code)
        {
            for (int i = 0; i < RowCount; i++)
            {
                // Only CODE is compared, so the first row with that code wins even if later rows
                // share it.
                if (Code == this["CODE", i].Value.ToString())
                {
                    OwnerDh.SkipValidateFlg = true;
                    CurrentCell = this["CODE", i];
                    OwnerDh.SkipValidateFlg = false;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 製番情報検索
        /// </summary>
        /// <param name="Seiban">製番</param>
        /// <param name="BEda">材料枝番</param>
        /// <param name="JEda">順字枝番</param>
        /// <returns></returns>
        public bool LocateSBJ(string Seiban, int BEda, int JEda)
        {
            for (int i = 0; i < RowCount; i++)
            {
                // Finds the first row matching SEIBAN, BEDA and JEDA and makes its SEIBAN cell
                // current with owner validation suppressed.
                if (Seiban == this["SEIBAN", i].Value.ToString()
                    && BEda == Convert.ToInt32(this["BEDA", i].Value)
                    && JEda == Convert.ToInt32(this["JEDA", i].Value))
                {
                    OwnerDh.SkipValidateFlg = true;
                    CurrentCell = this["SEIBAN", i];
                    OwnerDh.SkipValidateFlg = false;
                    return true;
                }
            }
            return false;
        }
        public void SaveCurrent()
        {
            // One saved slot only: a second SaveCurrent overwrites the first.
            SvCell = CurrentCell;
        }
        public void RestorCurrent()
        {
            // Puts back the cell saved by SaveCurrent; assigning CurrentCell raises the usual
            // cell-change and validation events.
            CurrentCell = SvCell;
        }
        /// <summary>
        /// 横スクロール位置をセット
        /// </summary>
        public void SetDispColumn(int i)
        {
            // Nothing happens while the grid is hidden.
            if (!Visible) return;
            // When no column can be scrolled yet, the user is asked first; declining leaves the
            // scroll position unchanged.
            if (FirstDisplayedScrollingColumnIndex < 0 &&
                !lb.MsgDlg(MessageTranslator.TransMsg(40229) + "\r\n\r\n" + MessageTranslator.TransMsg(40230), null)) return;
            while (true)
            {
                // Once a scrollable column exists the requested column becomes the first displayed
                // one and the loop ends.
                if (FirstDisplayedScrollingColumnIndex >= 0)
                {
                    FirstDisplayedScrollingColumnIndex = i;
                    break;
                }
                else
                {
                    // For the main form in dock style the loop does not grow the grid step by
                    // step; it ends after at most one width change, without setting the scroll
                    // position.
                    if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle
                        && FindForm() == MainFormHolder.Frm)
                    {
                        // A main form 1000 pixels wide or narrower is widened to exactly 1000; a
                        // wider one is left as is.
                        if (FormSizeHolder.Frm.Width <= 1000)
                        {//幅に余裕がないと落ちるためのガード
                            FormSizeHolder.Frm.Width = 1000;
                            break;
                        }
                        else break;
                    }
                    else
                    {
                        // Other forms grow by 30 pixels on each pass until a scrollable column
                        // appears; once the grid no longer grows with its form (maximized, at
                        // its maximum size, or a grid that does not widen) the loop stops.
                        int gridWidth = Width;
                        this.FindForm().Width = this.FindForm().Width + 30;
                        if (Width == gridWidth) break;
                    }
                }
            }
        }
        /// <summary>
        /// 複数Grid Row移動時に正しい選択を行う
        /// </summary>
        void _GridClick(MouseEventArgs e, int work)
        {
            // Only with MultiSelect on and the left button down: when more cells are selected than
            // work allows, every row that holds a selected cell becomes a selected row.
            if (MultiSelect && e.Button == MouseButtons.Left && SelectedCells.Count > work)
            {
                foreach (DataGridViewCell ds in SelectedCells)
                {
                    Rows[ds.RowIndex].Selected = true;
                }
            }
        }
        void EJGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // A press whose X lies within the row header width (21 by default) counts as a
            // row-selector press.
            isRowSelecter = e.X <= RowHeadersWidth;
        }
        void EJGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove passes 0, so any selected cell during a left-button drag extends the
            // selection to whole rows.
            _GridClick(e, 0);
        }
        void EJGrid_MouseClick(object sender, MouseEventArgs e)
        {
            // A click passes 1, so rows are selected only when more than one cell is selected.
            _GridClick(e, 1);
            // Each click is passed to WriteMacroGrid for this grid.
            StaticLoader.MainLibrary.WriteMacroGrid(this, true, true);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only an unmodified Enter is passed to WriteMacroGrid, and that happens before base
            // processing runs.
            if (keyData == Keys.Return)
                StaticLoader.MainLibrary.WriteMacroGrid(this, false, true);
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 現在の行及び複数選択されている場合は選択された行を削除する
        /// </summary>
        public void DeleteRows()
        {
            // With no selected rows, the row of the current cell is removed; this needs a current
            // cell.
            if (this.SelectedRows.Count == 0)
            {
                this.Rows.RemoveAt(this.CurrentCell.RowIndex);
                return;
            }

            // Otherwise each selected row is removed, while the current row is kept unless it is
            // itself selected.
            foreach (DataGridViewRow r in this.SelectedRows)
            {
                this.Rows.Remove(r);
            }
        }
        /// <summary>
        /// 複数選択できる場合:1
        /// 複数選択できない場合:9を返す
        /// </summary>
        /// <returns></returns>
        public int SelectDefaultCount(){
            // SelectedList maps the value 8 to this: current row only (1) when MultiSelect is on,
            // all rows (9) when it is off.
            return MultiSelect ? 1 : 9;
        }
        /// <summary>
        /// 選択された行位置のリストを作る 選択なしのとき 1:Current行 9:全行 8:SelectDefaultCountに従う
        /// </summary>
        /// <param name="Zero1">選択なしのときの扱い</param>
        /// <param name="shoujyunn">true:昇順に並び替え</param>
        /// <param name="fld">並び替えに使うフィールド(カンマ区切り)</param>
        /// <returns>選択された行のリストを返す</returns>
        public List<int> SelectedList(int Zero1 = 9, bool shoujyunn = false, string fld = null)
        {
            // A sort field needs OwnerDh, since sort keys and table positions come from
            // OwnerDh.Db; without it the program exits through AppGlobals.Err.Exit.
            if (TextExtensions.isNull(OwnerDh) && TextExtensions.isNotNull(fld))
            {
                AppGlobals.Err.Exit(MessageTranslator.TransMsg(39360));
            }
            List<int> workList = new List<int>();
            // SDic maps sort key to DataTable position and keeps its keys ordered by the default
            // string comparer.
            SortedList<string, int> SDic = new SortedList<string, int>();
            // Selected rows take priority; Zero1 is only consulted when no row is selected.
            if (SelectedRows.Count >= 1)
            {
                for (int i = 0; i < SelectedRows.Count; i++)
                {
                    if (TextExtensions.isNull(fld))
                        workList.Add(SelectedRows[i].Index);
                    else
                    {
                        int Row = GetDtRowIndex(SelectedRows[i].Index);
                        //同じキーでも重複しないよう_付きの連番を付加
                        string wfld = BuildSortKey(fld, Row) + i.ToString().PadLeft(4,'_');
                        SDic.Add(wfld, Row);
                    }
                }
            }
            else
            {
                // Zero1 values other than 1, 8 and 9 (such as 0) add nothing when no row is
                // selected, giving an empty list.
                if (Zero1 == 8) Zero1 = SelectDefaultCount();
                if (Zero1 == 1 && CurrentRow != null)
                {
                    if (TextExtensions.isNull(fld))
                        workList.Add(CurrentRow.Index);
                    else
                    {
                        int nRow = GetDtRowIndex(CurrentRow.Index);
                        string wfld = BuildSortKey(fld, nRow);
                        SDic.Add(wfld, nRow);
                    }
                    // The current row is also marked selected, so the grid shows which row the
                    // list refers to.
                    CurrentRow.Selected = true;
                }
                else if (Zero1 == 9)
                {
                    // Every row is included; with MultiSelect each is also marked selected on
                    // screen.
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        if (TextExtensions.isNull(fld))
                            workList.Add(Rows[i].Index);
                        else
                        {
                            int Row = GetDtRowIndex(Rows[i].Index);
                            //同じキーでも重複しないよう_付きの連番を付加
                            string wfld = BuildSortKey(fld, Row) + i.ToString().PadLeft(4,'_');
                            SDic.Add(wfld, Row);
                        }
                        if (MultiSelect)
                            Rows[i].Selected = true;
                    }
                }
            }
            // Without a sort field, grid positions are sorted ascending when shoujyunn is true,
            // otherwise descending.
            if (TextExtensions.isNull(fld))
            {
                if (shoujyunn)
                    workList.Sort();
                else
                    workList = workList.OrderByDescending(a => a).ToList<int>();
            }
            else
            {
                // SDic already iterates in key order; appending keeps it ascending, while
                // inserting at the front reverses it for descending order.
                foreach (KeyValuePair<string, int> kvp in SDic)
                {
                    if (shoujyunn)
                        workList.Add(kvp.Value);
                    else
                        workList.Insert(0, kvp.Value);
                }
            }
            // With an owner and no sort field, grid positions are turned into DataTable positions
            // and sorted again, so the result follows table order, not grid order. Without an
            // owner, grid positions are returned.
            if (OwnerDh != null && TextExtensions.isNull(fld))
            {
                //DataTableの行位置に変換する
                List<int> workList2 = new List<int>();
                foreach (int item in workList)
                {
                    workList2.Add(GetDtRowIndex(item));
                }
                if (shoujyunn)
                    workList2.Sort();
                else
                    workList2 = workList2.OrderByDescending(a => a).ToList<int>();
                return workList2;
            }
            return workList;
        }

        /// <summary>
        /// Focusを最下行へ
        /// </summary>
        public void Last()
        {
            // Scrolls so the last row is in view; the current cell is not changed.
            FirstDisplayedScrollingRowIndex = RowCount - 1;
        }

        /// <summary>
        /// Focusを最上行へ
        /// </summary>
        public void First(bool ForGnt=false)
        {
            if (ForGnt)
            {
                // For the Gantt export the first visible row is sought. Example: rows 0 and 1
                // hidden and row 2 visible scrolls to row 2.
                int i = 0;
                while(!Rows[i].Visible && RowCount - 1 > i )
                {
                    i++;
                }
                // If every row is hidden the loop stops at the last row, this test fails, and the
                // scroll position stays as it was.
                if (Rows[i].Visible)
                    FirstDisplayedScrollingRowIndex = i;
            }
            else
            {
                // Scrolls back to row 0 without changing the current cell.
                FirstDisplayedScrollingRowIndex = 0;
            }
        }

        /// <summary>
        /// 変換リストに別名があれば別名を返す
        /// </summary>
        private string toCaliasAdd(SortedList<string,string> alc, string fd){
            // A null list or a field without an alias yields the field name unchanged.
            if (alc == null)
                return fd;
            if (alc.ContainsKey(fd))
                return alc[fd];
            else 
                return fd;
        }

        /// <summary>
        /// 集計対象の列と集計配列の位置を求める
        /// </summary>
        private void BuildSumColumns(string table, DataGridView grid, out Dictionary<string, int> sumColumns,
            int start1, int end1, int start2, int end2)
        {
            List<string> sumFields = new List<string>();
            sumColumns = new Dictionary<string, int>();
            string fd = AppGlobals.NN.PrintSumField;
            int idx = 0;
            // The field list in AppGlobals.NN.PrintSumField is cut into names one by one with
            // lb.CutStr.
            while (TextExtensions.isNotNull(fd))
            {
                sumFields.Add(lb.CutStr(ref fd));
            }
            int pvIdx = 0;
            // Names come from grid.Columns and visibility from this grid; WriteCSV passes this
            // grid as grid, so both refer to the same columns.
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                fd = grid.Columns[i].DataPropertyName;
                if (Columns[i].Visible)
                {
                    // For tables other than SeikTbl and TimeTbl every visible column qualifies;
                    // for those two, only columns lb.isBetween places in either date range do.
                    if (TextExtensions.NotIn(table, AppGlobals.SeikTbl, AppGlobals.TimeTbl) ||
                        lb.isBetween(i, start1, end1) ||
                        lb.isBetween(i, start2, end2))
                    {
                        if (TextExtensions.In(table, AppGlobals.SeikTbl, AppGlobals.TimeTbl))
                        {
                            // In those two tables, qualifying columns whose name contains PV or
                            // TM, plus TOUGETU and RAIGETU for SeikTbl, receive consecutive slots
                            // in grid order.
                            if (pvIdx <= MaxCount1 && (fd.Contains("PV") || fd.Contains("TM") ||
                                table == AppGlobals.SeikTbl && (fd == "TOUGETU" || fd == "RAIGETU")))
                            {
                                sumColumns.Add(fd, pvIdx);
                                pvIdx++;
                            }
                        }
                        else
                        {
                            // For other tables, a column is summed when its name is in
                            // PrintSumField. Slots follow grid order, not list order: if the list
                            // names QTY then AMT and AMT comes first in the grid, AMT gets 0 and
                            // QTY 1.
                            for (int r = 0; r < sumFields.Count; r++)
                            {
                                if (fd == sumFields[r] && !sumColumns.ContainsKey(fd))
                                {
                                    sumColumns.Add(fd, idx);
                                    idx++;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 引数で指定したファイル名で、CSV形式のファイルを作成する
        /// </summary>
        public void WriteCSV(string FileName, bool Skip, bool DoKanzan, System.Text.Encoding EncodeType, bool SelectedOnly= true)
        {
            // Convenience overload with no alias or exclusion lists; the row count returned by the
            // full overload is discarded.
            WriteCSV(FileName, null, null, Skip, DoKanzan, EncodeType,
                SelectedOnly);
        }

        /// <summary>
        /// 引数で指定したファイル名で、Excelで扱えるCSV形式のファイルを作成する
        /// </summary>
        /// <param name="FileName">作成するCSV形式ファイルの名称</param>
        /// <param name="Skip">CSVファイルが存在するときスキップする</param>
        /// <param name="DoKanzan">換算するならTrue</param>
        /// <param name="EncodeType">文字コードを指定する</param>
        /// <param name="PrintType">出力する帳票の種類</param>
        /// <param name="SubTitle">帳票の副題</param>
        /// <returns>出力件数 Skipした：-2 エラー：-1</returns>
        public int WriteCSV(string FileName, SortedList<string, string> HenkanList, List<string> JyogaiList, bool Skip,
            bool DoKanzan, System.Text.Encoding EncodeType, bool SelectedOnly = true, bool WriteDKubu = true, string PrintType = "",
            string SubTitle ="", bool ForPrint = false,string StartDate="", int PrintNissuu = 0,
            bool WriteHeaderTitle = false, string Atesaki = "", bool tana = false,
            bool ForMail = false, bool NotWriteFieldCaption = false)
        {
            // An empty grid returns 0 before any file is touched; with Skip set, an existing file
            // is left alone and -2 returned.
            if (RowCount == 0)
                return 0;
            if (Skip && System.IO.File.Exists(FileName)) return -2;
            int kosuu = 0;
            #region ForPrint only
            // Column bounds used only for ForPrint: cTS ends the fixed columns, and index 0 and 1
            // of 最初 and 最後 hold the start and end of two column ranges. With these defaults range
            // 0 runs from 0 to Columns.Count.
            int cTS = -1;
            int[] 最初 = new int[] { 0, 0 };
            int[] 最後 = new int[] { Columns.Count, 0 };
            #endregion
            // The file is opened before any global flag changes, so if it cannot be created the
            // exception reaches the caller with the globals untouched.
            System.IO.StreamWriter fObj = new System.IO.StreamWriter(FileName, false, EncodeType);
            // NowPrinting is on for a file name ending in ForPrint.csv or for mail output; while
            // it is on, every data field is wrapped in quotes.
            AppGlobals.NowPrinting = FileName.EndsWith("ForPrint.csv")|ForMail;
            AppGlobals.TextNoKanzan = !DoKanzan && !AppGlobals.NN.PrnDoComma;
            bool TextReadWritePSv = AppGlobals.TextReadWrite;
            // TextReadWrite is forced on for the export and its previous value restored in
            // finally.
            AppGlobals.TextReadWrite = true;
            string msg = "";
            // Tab separation is only used outside print mode, since the print format is always
            // comma separated.
            bool tsv = AppGlobals.NN.WriteTSV && !ForPrint;
            string dlmt;
            // Each header field is written as dlmt plus text; dlmt carries the opening quote
            // unless tana is set and AppGlobals.NN.DoQuote is off.
            if (tsv)
            {
                if (tana && !AppGlobals.NN.DoQuote)
                    dlmt = "\t";
                else
                    dlmt = "\t\"";
            }
            else
            {
                if (tana && !AppGlobals.NN.DoQuote)
                    dlmt = ",";
                else
                    dlmt = ",\"";
            }
            try
            {
                // The progress counter is started only when none is showing; a non-empty msg marks
                // that this call owns it, so Count and Stop are called only then.
                if (!AppGlobals.Counter.Visible)
                {
                    msg = MessageTranslator.TransMsg(26236);/*エクスポート中*/
                    AppGlobals.Counter.Start(msg, Rows.Count + 1, "", true);
                }
                string workstr = "";
                string workstr3 = "";
                string table="";
                Dictionary<string, int> SDic = null;
                int w = 0;
                decimal[,] workDecimal = new decimal[MaxCount1, MaxCount2];
                string[,] workField = new string[2, MaxCount2];
                int nokori = 0;
                // Asking for selected rows with none selected exports every row instead of none.
                if (SelectedOnly && SelectedRows.Count == 0) SelectedOnly = false;

                #region Local Methods
                //集計列の値を各集計レベルに加算する
                void forPrintData1(int i, int j)
                {
                    // Adds this row's cell in a summed column to every active level below nokori,
                    // reading it through GetGridDcm(j, i), which converts the formatted text.
                    if (SDic.ContainsKey(Columns[j].DataPropertyName))
                    {
                        for (int k = 0; k < nokori; k++)
                        {
                            w = SDic[Columns[j].DataPropertyName];
                            workDecimal[w, k] = workDecimal[w, k] + GetGridDcm(j, i);
                        }
                    }
                }
                //集計行を作成し、集計値をクリアする
                string forPrintData2(int k)
                {
                    // Writes the subtotal line for level k and clears that level's sums; it must
                    // be called before the current row is added to the sums.
                    string workstrk = "";
                    string label = "";
                    int[] msgIds = null;
                    // The label message set depends on how many levels are active; with nokori
                    // outside 2 to 5 the label stays empty.
                    switch (nokori)
                    {
                        case 5: msgIds = new int[] { 32370, 2111, 32371, 2110, 32372 }; break;
                        case 4: msgIds = new int[] { 32370, 2111, 32371, 2110 }; break;
                        case 3: msgIds = new int[] { 32370, 2111, 2110 }; break;
                        case 2: msgIds = new int[] { 32370, 2111 }; break;
                    }
                    if (msgIds != null && k >= 0 && k < msgIds.Length)
                        label = MessageTranslator.TransMsg(msgIds[k]);
                    for (int j = 0; j < Columns.Count; j++)
                    {
                        if (Columns[j].Visible)
                        {
                            if (TextExtensions.NotIn(table, AppGlobals.SeikTbl, AppGlobals.TimeTbl) ||
                                lb.isBetween(j, 0, cTS) ||
                                lb.isBetween(j, 最初[0], 最後[0]) ||
                                lb.isBetween(j, 最初[1], 最後[1]))
                            {
                                // Column 0 restarts the line with the label indented by (nokori -
                                // k + 1) * 2 spaces, then the key field's title and its last
                                // value. Example: nokori 3 and k 1 give 6 spaces.
                                if (j == 0)
                                {
                                    int pad = (nokori - k + 1) * 2;
                                    if (pad < 0) pad = 0;
                                    workstrk = "," + label.PadLeft(pad, ' ') + " " +
                                        GetGridTitle(workField[0, k]) + " " + workField[1, k];
                                }
                                else if (SDic.ContainsKey(Columns[j].DataPropertyName))
                                {
                                    // Summed columns are formatted with the column's scale, quoted
                                    // when the text contains a comma, and the level's sum is reset
                                    // to 0 after use.
                                    w = SDic[Columns[j].DataPropertyName];
                                    string xaa = lb.FormatDcm(lb.MakeFormat(lb.GetColumnScale(table, Columns[j].DataPropertyName)),
                                        workDecimal[w, k]);
                                    if (xaa.Contains(","))
                                        xaa = "\"" + xaa + "\"";
                                    workstrk = workstrk + "," + xaa;
                                    workDecimal[w, k] = 0;
                                }
                                else
                                    workstrk = workstrk + ",";
                            }
                        }
                    }
                    // Drops the leading comma so the line starts with the first column's value.
                    workstrk = workstrk.Remove(0, 1);
                    return workstrk;
                }
                //並び順から集計キーを求める
                void forPrintData3()
                {
                    // Grouping is off when the owner has no sort order, or when the table is a
                    // master kind and AppGlobals.NN.PrintSumRowMaster is false; workField becomes
                    // null and nokori stays 0.
                    if (TextExtensions.isNull(OwnerDh.OrderByActStr.Trim()) ||
                        (!AppGlobals.NN.PrintSumRowMaster &&
                        TextExtensions.In(AppGlobals.Teigi.GetTable(table).TableKind, TTableKind.Master, TTableKind.HaisMst,
                        TTableKind.SrvcMst)))
                    {
                        workField = null;
                        return;
                    }
                    string wGopr = OwnerDh.OrderByActStr;
                    List<string> workField2 = new List<string>();
                    string wgg1 = AppGlobals.NN.NoSumKeyFiled;
                    // Fields listed in AppGlobals.NN.NoSumKeyFiled are never used as grouping
                    // keys.
                    while (TextExtensions.isNotNull(wgg1))
                    {
                        workField2.Add(lb.CutStr(ref wgg1));
                    }
                    wGopr = wGopr.Trim();
                    // The first two space-separated tokens of the sort string are cut off, and any
                    // remaining "order by" text is removed.
                    wgg1 = lb.CutStr(" ", ref wGopr, false);
                    wgg1 = lb.CutStr(" ", ref wGopr, false);
                    wGopr = wGopr.Trim();
                    wGopr = wGopr.Replace("order by", "");
                    // Level 0 has an empty key and acts as the grand total written at the end.
                    workField[0, 0] = "";
                    workField[1, 0] = "";
                    int n4 = 1;
                    while (TextExtensions.isNotNull(wGopr))
                    {
                        wgg1 = lb.CutStr(ref wGopr);
                        // A name containing a dot is first cut at the dot by lb.CutStr before the
                        // field check.
                        if (TextExtensions.Pos(wgg1, ".", false) >= 0)
                        {
                            lb.CutStr(".", ref wgg1, false);
                        }
                        // A sort field becomes a key only if it exists in OwnerDh.Db and is not
                        // excluded; CODE is skipped for the stock and plan tables and BUMO and
                        // TKUBU for TimeTbl.
                        if (OwnerDh.Db.FieldExist(wgg1) && !workField2.Contains(wgg1))
                        {
                            if (TextExtensions.NotIn(table, AppGlobals.SeikTbl,
                                AppGlobals.ZaikTbl, AppGlobals.ZaisTbl, AppGlobals.ZOldTbl) ||
                                TextExtensions.NotIn(wgg1, "CODE"))
                            {
                                if (TextExtensions.NotIn(table, AppGlobals.TimeTbl) ||
                                    TextExtensions.NotIn(wgg1, "BUMO", "TKUBU"))
                                {
                                    // Keys fill levels 1 to MaxCount2 - 1; further sort fields are
                                    // ignored.
                                    if (n4 < MaxCount2)
                                    {
                                        workField[0, n4] = wgg1;
                                        workField[1, n4] = "";
                                        n4++;
                                    }
                                }
                            }
                        }
                    }
                    // A single-field sort gives no subtotals unless
                    // AppGlobals.NN.PrintSumRowBy1Key is set; otherwise nokori counts level 0 plus
                    // the keys, so two keys give 3.
                    if (lb.CountField(OwnerDh.OrderByActStr) == 1 && !AppGlobals.NN.PrintSumRowBy1Key)
                    {
                        workField = null;
                        nokori = 0;
                    }
                    else
                        nokori = n4;
                }
                //除外リストにある列か
                bool header(int j, List<string> JL)
                {
                    // A null exclusion list excludes nothing; otherwise a column is excluded when
                    // its DataPropertyName is listed.
                    if (JL == null)
                    {
                        return false;
                    }
                    return JL.Contains(Columns[j].DataPropertyName);
                }
                #endregion Local Methods

                if (ForPrint)
                {
                    // In print mode the table name decides which columns are limited to the
                    // printed date range; other tables export every visible column.
                    table = OwnerDh.Db.tName;
                    if (TextExtensions.In(table, AppGlobals.SeikTbl))
                    {//計画有り
                        // For SeikTbl, range 0 covers PrintNissuu columns from StartDate's column
                        // (column 13 and 7 days give 13 to 19), range 1 runs from TOUGETU to
                        // RAIGETU, and cTS ends the fixed columns.
                        最初[0] = GetGridSeikPos(StartDate);
                        最後[0] = 最初[0] + PrintNissuu - 1;
                        最初[1] = GetGridFieldPos("TOUGETU");
                        最後[1] = GetGridFieldPos("RAIGETU");
                        cTS = GetFixColEndIndex();
                    }
                    else if (TextExtensions.In(table, AppGlobals.TimeTbl))
                    {
                        // For TimeTbl only range 0 is used; range 1 is set to -1 on both ends so
                        // it matches no real column.
                        最初[0] = GetGridTimePos(StartDate);
                        最後[0] = 最初[0] + PrintNissuu - 1;
                        最初[1] = -1;
                        最後[1] = -1;
                        if (TextExtensions.isNotNull(OwnerDh)) cTS = OwnerDh.FixCol;
                        else cTS = 3;
                    }
                    // SDic then maps each summed column name to its slot in workDecimal.
                    BuildSumColumns(table, this, out SDic, 最初[0], 最後[0], 最初[1], 最後[1]);
                    // More summed columns than MaxCount1 stops the program through
                    // AppGlobals.Err.Exit.
                    if (SDic.Count > MaxCount1)
                    {
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(32373));
                    }
                    // The first print line describes the job: form and tab names, print type,
                    // quoted title and subtitle, today's date and print settings, each separated
                    // by commas.
                    workstr = "Ver4.1," +
                          OwnerDh.OwnerFrm.Name + "," +
                          OwnerDh.Name + "," +
                          PrintType + "," +
                          lb.AddQuotation(OwnerDh.OwnerFrm.BtnTitle00.Text + "(" + OwnerDh.TabTitleStr + ")",true) + "," +
                          lb.AddQuotation(SubTitle,true) + "," +
                          lb.ShowDateFormatSura(AppGlobals.Today19S) + "," +
                          AppGlobals.NN.ExcelPrintAuto.ToString() + "," +
                          AppGlobals.NN.MyLanguage + "," +
                          AppGlobals.NN.ReadCSVDataAsStr.ToString();
                    fObj.WriteLine(workstr);
                    workstr = "";
                    string wsubtit = "";
                    //列名を書き出す
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible)
                        {
                            if (TextExtensions.NotIn(table,AppGlobals.SeikTbl,AppGlobals.TimeTbl) ||
                                lb.isBetween(i, 0, cTS) ||
                                lb.isBetween(i, 最初[0], 最後[0]) ||
                                lb.isBetween(i, 最初[1], 最後[1]))
                            {
                                wsubtit = Columns[i].Name;
                                wsubtit = wsubtit.Replace("\r\n", "/");
                                workstr = workstr + ",\"" + wsubtit + "\"";
                            }
                        }
                    }
                    workstr = workstr.Remove(0, 1);
                    fObj.WriteLine(workstr);
                    //列見出しを書き出す
                    workstr = "";
                    // The third line lists the HeaderText of the same columns in the same order.
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible)
                        {
                            if (TextExtensions.NotIn(table,AppGlobals.SeikTbl,AppGlobals.TimeTbl) ||
                                lb.isBetween(i, 0, cTS) ||
                                lb.isBetween(i, 最初[0], 最後[0]) ||
                                lb.isBetween(i, 最初[1], 最後[1]))
                            {
                                wsubtit = Columns[i].HeaderText;
                                wsubtit = wsubtit.Replace("\r\n", "/");
                                workstr = workstr + ",\"" + wsubtit + "\"";
                            }
                        }
                    }
                    workstr = workstr.Remove(0, 1);
                    fObj.WriteLine(workstr);
                    //列の型を書き出す
                    workstr = "";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible)
                        {
                            if (TextExtensions.NotIn(table, AppGlobals.SeikTbl, AppGlobals.TimeTbl) ||
                                lb.isBetween(i, 0, cTS) ||
                                lb.isBetween(i, 最初[0], 最後[0]) ||
                                lb.isBetween(i, 最初[1], 最後[1]))
                            {
                                workstr3 = "";
                                // The fourth line gives a type code per column: string, bool and
                                // DateTime give Str, integer types Int, decimal and double Dcm
                                // with the field's decimal places, and anything else None.
                                switch (Columns[i].ValueType?.ToString())
                                {
                                    case "System.String":
                                    case "System.Boolean":
                                    case "System.DateTime":
                                        workstr3 = "Str";
                                        break;
                                    case "System.Int16":
                                    case "System.Int32":
                                    case "System.Int64":
                                        workstr3 = "Int";
                                        break;
                                    case "System.Decimal":
                                    case "System.Double":
                                        // The decimal places come from the field definition looked
                                        // up by column Name in OwnerDh.Db.tName. Example: a
                                        // 2-place decimal gives Dcm(2).
                                        FieldDef tMY =
                                        AppGlobals.Teigi.GetField(OwnerDh.Db.tName,Columns[i].Name);
                                        workstr3 = "Dcm(" + tMY.DecimalPoint.ToString() + ")";
                                        break;
                                    default:
                                        workstr3 = "None"; break;
                                }
                                // Any column not right-aligned is written as Str whatever its
                                // type, so a left-aligned decimal column is reported as Str.
                                if (TextExtensions.NotIn(Columns[i].DefaultCellStyle.Alignment,
                                   DataGridViewContentAlignment.BottomRight,
                                   DataGridViewContentAlignment.MiddleRight,
                                   DataGridViewContentAlignment.TopRight))
                                {
                                    workstr3 = "Str";
                                }
                                workstr = workstr + "," + workstr3;
                            }
                        }
                    }
                    workstr = workstr.Remove(0, 1);
                    fObj.WriteLine(workstr);
                    workstr = "";
                    // Grouping keys are set up only after the header lines, ready for the row
                    // loop.
                    forPrintData3();
                }
                else
                {
                    // Outside print mode an addressee line, when given, comes before everything
                    // else.
                    if (TextExtensions.isNotNull(Atesaki)) fObj.WriteLine(Atesaki);
                    #region ヘッダ見出しの措置
                    // With both caption and title output on, the user is asked; confirming
                    // switches title output off both for this call and in AppGlobals.NN.
                    if (AppGlobals.NN.WriteFieldCaption && AppGlobals.NN.WriteHeaderTitle)
                    {
                        string wgg1 = "";
                        wgg1 = lb.MakeSetteiMsg(MessageTranslator.TransMsg(39591),AppGlobals.PP.WriteFieldCaption, true, true);
                        wgg1 = lb.MakeSetteiMsg(wgg1, AppGlobals.PP.WriteHeaderTitle, true, true) + "\r\n\r\n\r\n";
                        wgg1 = lb.MakeSetteiMsg(wgg1 + MessageTranslator.TransMsg(39592) + "  " +
                             MessageTranslator.TransMsg(39593) + "\r\n\r\n" + MessageTranslator.TransMsg(39594) + " = ", AppGlobals.PP.WriteHeaderTitle, false, true);
                        if (lb.MsgDlg(wgg1, null))
                        {
                            AppGlobals.NN.WriteHeaderTitle = false;
                            WriteHeaderTitle = false;
                        }
                    }
                    #endregion
                    foreach (DataGridViewColumn column in Columns)
                    {
                        if (column.Visible && 
                            !header(Columns.IndexOf(column),JyogaiList))
                        {
                            if (TextExtensions.NotIn(table, AppGlobals.SeikTbl, AppGlobals.TimeTbl) ||
                                lb.isBetween(Columns.IndexOf(column), 0, cTS) ||
                                lb.isBetween(Columns.IndexOf(column), 最初[0], 最後[0]) ||
                                lb.isBetween(Columns.IndexOf(column), 最初[1], 最後[1]))
                            {
                                // workstr3 collects the caption line of header texts, replaced by
                                // aliases from HenkanList when AppGlobals.NN.WriteHeaderBetumei is
                                // set; line breaks become slashes when quoting.
                                if (AppGlobals.NN.WriteFieldCaption)
                                {//列見出しだけの行を追加する
                                    string wheadtext = column.HeaderText;
                                    if (AppGlobals.NN.WriteHeaderBetumei && TextExtensions.isNotNull(HenkanList) &&
                                        HenkanList.ContainsKey(column.DataPropertyName))
                                    {
                                        wheadtext = toCaliasAdd(HenkanList,column.DataPropertyName);
                                    }
                                    if (tana && !AppGlobals.NN.DoQuote)
                                        workstr3 = workstr3 + dlmt + wheadtext;
                                    else
                                    {
                                        wheadtext = wheadtext.Replace("\r\n", "/");
                                        workstr3 = workstr3 + dlmt + wheadtext + "\"";//ダブルクォーテーション
                                    }
                                }
                                // workstr collects the header line: header texts when
                                // WriteHeaderTitle is on, otherwise field names passed through the
                                // alias list.
                                if (WriteHeaderTitle)
                                {//列見出しを表題にする場合
                                    string wheadtext = column.HeaderText;
                                    if (AppGlobals.NN.WriteHeaderBetumei && TextExtensions.isNotNull(HenkanList) &&
                                        HenkanList.ContainsKey(column.DataPropertyName))
                                    {
                                        wheadtext = toCaliasAdd(HenkanList,column.DataPropertyName);
                                    }
                                    wheadtext = wheadtext.Replace("\r\n", "/");
                                    workstr = workstr + dlmt + wheadtext + "\"";//ダブルクォーテーション
                                }
                                else
                                    if (tana && !AppGlobals.NN.DoQuote)
                                        workstr = workstr + dlmt + toCaliasAdd(HenkanList, column.DataPropertyName) ;
                                    else
                                        workstr = workstr + dlmt + toCaliasAdd(HenkanList, column.DataPropertyName) + "\"";//ダブルクォーテーション
                            }
                        }
                    }
                    // The caption line is written only when captions are on and
                    // NotWriteFieldCaption is false; with WriteDKubu it is prefixed by a message
                    // text.
                    if (AppGlobals.NN.WriteFieldCaption && !NotWriteFieldCaption)
                    {
                        if (WriteDKubu)
                            workstr3 = MessageTranslator.TransMsg(39595) + workstr3;
                        else
                            workstr3 = workstr3.Remove(0, 1);
                        fObj.WriteLine(workstr3);
                    }
                    //フィールド名を書き込む
                    if (WriteDKubu)
                        workstr = "\"DKUBU\"" + workstr;
                    else
                        workstr = workstr.Remove(0, 1);
                    fObj.WriteLine(workstr);
                }

                First();
                bool tabPV = true;
                for (int i = 0; i < RowCount; i++)
                {
                    // Either every row or only selected rows are written, in grid order.
                    if (!SelectedOnly || Rows[i].Selected)
                    {
                        #region キーが変わったら集計行を書き込む
                        // Before a row is written, subtotals are closed from the deepest level up
                        // to level 1. A level closes when its own key or any key above it differs
                        // from this row's value in OwnerDh.Db.
                        if (TextExtensions.isNotNull(SDic) && SDic.Count > 0 && nokori > 0)
                        {
                            for (int j = nokori - 1; j > 0; j--)
                            {
                                string work1 = workField[0, j];
                                bool found = false;
                                for (int k = j; k > 0; k--)
                                {
                                    if (workField[1, k] != OwnerDh.Db.GetStr(workField[0, k], i))
                                    {
                                        found = true;
                                    }
                                }
                                if (found)
                                {
                                    // A level with no recorded key yet, such as on the first row,
                                    // records the new key without writing a subtotal.
                                    if (TextExtensions.isNotNull(workField[1, j]))
                                    {
                                        workstr = forPrintData2(j);
                                        fObj.WriteLine(workstr);
                                    }
                                    workField[1, j] = OwnerDh.Db.GetStr(work1, i);
                                }
                            }
                        }
                        #endregion
                        workstr = "";
                        for (int j = 0; j < Columns.Count; j++)
                        {
                            if (Columns[j].Visible && 
                                !header(j, JyogaiList))
                            {
                                if (TextExtensions.NotIn(table,AppGlobals.SeikTbl, AppGlobals.TimeTbl) ||
                                    lb.isBetween(j, 0, cTS) ||
                                    lb.isBetween(j, 最初[0], 最後[0]) ||
                                    lb.isBetween(j, 最初[1], 最後[1]))
                                {
                                    if (TextExtensions.isNotNull(SDic) && SDic.Count > 0)
                                    {
                                        // Sums are added only for SeikTbl rows with SKUBU 0 and
                                        // for tables other than SeikTbl; TimeTbl rows are never
                                        // added, so its subtotals stay 0.
                                        if (table != AppGlobals.SeikTbl ||
                                                GetGridInt("SKUBU", i) == 0)
                                        {//生産計画部分は"SKUBU=0"のみ対象
                                            if (TextExtensions.NotIn(table,AppGlobals.TimeTbl))
                                            {//時間計画部分は対象外
                                                forPrintData1(i, j);
                                            }
                                        }
                                    }
                                    // SKUBU and combo box columns are exported from
                                    // FormattedValue, so a combo storing a code writes its
                                    // displayed item text.
                                    tabPV =
                                        !(Columns[j].DataPropertyName == "SKUBU") &&
                                        !(Columns[j] is DataGridViewComboBoxColumn);
                                    // In tana mode raw text is used; only string and DateTime
                                    // columns get comma replacement and quoting through
                                    // lb.AddQuotation.
                                    if (tana)
                                    {
                                        workstr3 = GetGridStr(j, i, tabPV);
                                        if (Columns[j].ValueType == typeof(string)
                                            || Columns[j].ValueType == typeof(DateTime))
                                        {
                                            if (TextExtensions.isNotNull(AppGlobals.NN.ChangeComma)) workstr3 = lb.ExchangeComma(workstr3);
                                            workstr3 = lb.AddQuotation(workstr3, AppGlobals.NN.DoQuote);
                                        }
                                    }
                                    else
                                        workstr3 = GetGridDC(j, i, tabPV);
                                    // While printing every value is quoted, and in CSV mode any
                                    // value containing a comma is quoted, unless it already starts
                                    // or ends with a quote.
                                    if (AppGlobals.NowPrinting || (TextExtensions.isNotNull(workstr3)
                                        && workstr3.Contains(",") && !tsv))
                                    {
                                        if (!workstr3.StartsWith("\"") &&
                                            !workstr3.EndsWith("\""))
                                            workstr3 = "\"" + workstr3 + "\"";
                                    }
                                    if (AppGlobals.NN.WriteTSV && !ForPrint)
                                        workstr = workstr + "\t" + workstr3;
                                    else
                                        workstr = workstr + "," + workstr3;
                                }
                            }
                        }
                        // The leading delimiter is removed unless an empty DKUBU field is wanted;
                        // in print mode it is always removed.
                        if (!WriteDKubu | ForPrint) workstr = workstr.Remove(0, 1);
                        // Line breaks inside the whole line go through lb.ExchangeCRLF so one grid
                        // row stays one file line.
                        workstr = lb.ExchangeCRLF(workstr);
                        fObj.WriteLine(workstr);
                        // kosuu counts data rows only; header and subtotal lines are not included.
                        kosuu = kosuu + 1;
                        if (TextExtensions.isNotNull(msg))
                        AppGlobals.Counter.Count();
                    }
                }
                #region 最後の集計行を書き込む
                // After the last row every level from the deepest down to level 0, the grand
                // total, is written; this happens only when at least one grouping key exists.
                if (TextExtensions.isNotNull(SDic) && SDic.Count > 0 && nokori > 1)
                {
                    for (int j = nokori - 1; j >= 0; j--)
                    {
                        workstr = forPrintData2(j);
                        fObj.WriteLine(workstr);
                     }
                }
                #endregion
            }
            catch (Exception e1)
            {
                // On any failure a message is shown and -1 returned; lines already written stay in
                // the file, which is closed in finally.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(29126) + FileName + MessageTranslator.TransMsg(29127), e1, 0);
                kosuu = -1;
            }
            finally
            {
                // TextNoKanzan goes back to the AppGlobals.NN setting rather than its earlier
                // value, while TextReadWrite returns to the value saved at the start.
                AppGlobals.TextNoKanzan = AppGlobals.NN.TextNoKanzan;
                AppGlobals.NowPrinting = false;
                AppGlobals.TextReadWrite = TextReadWritePSv;
                fObj.Close();
                if (TextExtensions.isNotNull(msg))
                AppGlobals.Counter.Stop();
            }
            return kosuu;
        }

        /// <summary>
        /// Gantt export: bound columns are written by field name or header, unbound columns are
        /// date columns named by their ToolTipText and limited to sdate through edate, and rows
        /// with an empty KUBU cell are skipped.
        /// </summary>
        public int WriteCSVForGnt(string FileName, List<string> JyogaiList, System.Text.Encoding EncodeType, 
            string sdate, string edate, bool WriteHeaderTitle = false)
        {
            if (RowCount == 0)
                return 0;
            int kosuu = 0;
            // The plan column bounds are fixed from 0 to Columns.Count and from 0 to 0 and are
            // never changed here.
            int 計画最初PV = 0;
            int 計画最後PV = Columns.Count;
            int 計画最初BG = 0;
            int 計画最後BG = 0;
            System.IO.StreamWriter fObj = new System.IO.StreamWriter(FileName, false, EncodeType);
            AppGlobals.NowPrinting = FileName.EndsWith("ForPrint.csv");
            string msg = "";
            string dlmt;
            // Header fields are always quoted here, unlike WriteCSV's tana mode.
            if (AppGlobals.NN.WriteTSV)
                dlmt = "\t\"";
            else
                dlmt = ",\"";
            try
            {
                if (!AppGlobals.Counter.Visible)
                {
                    msg = MessageTranslator.TransMsg(26236);/*エクスポート中*/
                    AppGlobals.Counter.Start(msg, Rows.Count + 1, "", true);
                }
                string workstr = "";
                string wTp = "";
                string workstr3 = "";

                for (int i = 0; i < Columns.Count; i++)
                {
                    // The caption and title question is asked while looping over columns;
                    // confirming clears the global flag, so later columns are not asked again.
                    if (AppGlobals.NN.WriteFieldCaption && AppGlobals.NN.WriteHeaderTitle)
                    {
                        string wgg1 = "";
                        wgg1 = lb.MakeSetteiMsg(MessageTranslator.TransMsg(39591), AppGlobals.PP.WriteFieldCaption, true, true);
                        wgg1 = lb.MakeSetteiMsg(wgg1, AppGlobals.PP.WriteHeaderTitle, true, true) + "\r\n\r\n\r\n";
                        wgg1 = lb.MakeSetteiMsg(wgg1 + MessageTranslator.TransMsg(39592) + "  " +
                             MessageTranslator.TransMsg(39593) + "\r\n\r\n" + MessageTranslator.TransMsg(39594) + " = ", AppGlobals.PP.WriteHeaderTitle, false, true);
                        if (lb.MsgDlg(wgg1, null))
                        {
                            AppGlobals.NN.WriteHeaderTitle = false;
                            WriteHeaderTitle = false;                                
                        }
                    }
                    if (AppGlobals.NN.WriteFieldCaption)
                    {//列見出しだけの行を追加する
                        string wheadtext = Columns[i].HeaderText;
                        // Line breaks in header texts are replaced by a double quote here, not by
                        // a slash as in WriteCSV.
                        wheadtext = wheadtext.Replace("\r\n", "\"");
                        if (TextExtensions.isNotNull(Columns[i].DataPropertyName))
                            workstr3 = workstr3 + dlmt + wheadtext + "\"";//ダブルクォーテーション
                    }
                    if (TextExtensions.isNotNull(Columns[i].DataPropertyName))
                    {
                        if (WriteHeaderTitle)
                        {//列見出しを表題にする場合
                            string wheadtext = Columns[i].HeaderText;
                            wheadtext = wheadtext.Replace("\r\n", "\"");
                            workstr = workstr + dlmt + wheadtext + "\"";//ダブルクォーテーション
                        }
                        else
                            workstr = workstr + dlmt + Columns[i].DataPropertyName + "\"";//ダブルクォーテーション
                    }
                    else
                    {
                        // Unbound columns are dated by their ToolTipText after
                        // lb.SetDateFormatChk; those before sdate or after edate are left out, and
                        // an empty bound sets no limit.
                        wTp = Columns[i].ToolTipText;
                        lb.SetDateFormatChk(ref wTp, false);
                        if (TextExtensions.isNotNull(sdate) && wTp.CompareTo(sdate) < 0 ||
                           TextExtensions.isNotNull(edate) && wTp.CompareTo(edate) > 0)
                        {
                            continue;
                        }
                        workstr = workstr + dlmt + Columns[i].ToolTipText + "\"";//ダブルクォーテーション
                        if (AppGlobals.NN.WriteFieldCaption)
                        {
                            workstr3 = workstr3 + dlmt + Columns[i].ToolTipText + "\"";//ダブルクォーテーション
                        }
                    }
                    // VENDOR and BUMO columns get a second header field, either their header plus
                    // a message text or their field name plus NAME, matching the two values each
                    // row writes there.
                    if (TextExtensions.In(Columns[i].DataPropertyName, "VENDOR", "BUMO"))
                    {
                        if (WriteHeaderTitle)
                        {
                            workstr = workstr + dlmt + Columns[i].HeaderText +
                                MessageTranslator.TransMsg(42471);
                        }
                        else
                        {
                            workstr = workstr + dlmt + Columns[i].DataPropertyName +
                                "NAME\"";
                        }
                        if (AppGlobals.NN.WriteFieldCaption)
                        {
                            workstr3 = workstr3 + dlmt + Columns[i].HeaderText +
                                MessageTranslator.TransMsg(42471);
                        }
                    }
                }
                // Only the first delimiter character is dropped, so the line starts with the
                // opening quote of the first field.
                workstr = workstr.Remove(0, 1);
                fObj.WriteLine(workstr);
                if (AppGlobals.NN.WriteFieldCaption)
                {
                    workstr3 = workstr3.Remove(0, 1);
                    fObj.WriteLine(workstr3);
                }
                // Scrolls to the first visible row; hidden rows are also skipped by the row loop
                // below.
                First(true);//Gantt用
                string workKubu="";
                string wVendor="";
                string wNVendor ="";
                string wBumo ="";
                int posKubu = 0;
                for (int i = 0; i < RowCount; i++)
                {
                    if (Rows[i].Visible)
                    {
                        workstr = "";
                        for (int j = 0; j < Columns.Count; j++)
                        {
                            // posKubu remembers the KUBU column for the row checks after the
                            // column loop; without a KUBU column it stays 0.
                            if (TextExtensions.In(Columns[j].DataPropertyName,"KUBU")){
                                posKubu = j;
                            }
                            if (TextExtensions.In(Columns[j].DataPropertyName, "VENDOR", "BUMO"))
                            {
                                // For an empty VENDOR or BUMO cell the rows from here on are
                                // scanned: each non-empty cell becomes wVendor, and the scan stops
                                // at the first non-empty cell whose next row is also non-empty,
                                // which gives wNVendor. A filled cell keeps the previous values.
                                if (TextExtensions.isNull(Rows[i].Cells[j].Value))
                                {
                                    for (int k = i; k < RowCount; k++)
                                    {
                                        if (TextExtensions.isNotNull(Rows[k].Cells[j].Value))
                                        {
                                            wVendor = "\"" + GetGridStr(j, k) + "\"";
                                            if (k + 1 < RowCount && TextExtensions.isNotNull(Rows[k + 1].Cells[j].Value))
                                            {
                                                wNVendor = "\"" + GetGridStr(j, k + 1) + "\"";
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // For an empty NEXTBUMO cell the scan runs to the end without
                            // stopping, so wBumo takes the last non-empty value below.
                            if (TextExtensions.In(Columns[j].DataPropertyName, "NEXTBUMO"))
                            {
                                if (TextExtensions.isNull(Rows[i].Cells[j].Value))
                                {
                                    for (int k = i; k < RowCount; k++)
                                    {
                                        if (TextExtensions.isNotNull(Rows[k].Cells[j].Value))
                                        {
                                            wBumo = "\"" + GetGridStr(j, k) + "\"";
                                        }
                                    }
                                }
                            }
                            wTp = Columns[j].ToolTipText;
                            lb.SetDateFormatChk(ref wTp, false );
                            // Rows skip the same out-of-range date columns as the header, so
                            // fields stay aligned with it.
                            if ((
                                TextExtensions.isNull(Columns[j].DataPropertyName) &&
                                TextExtensions.isNotNull(sdate) && wTp.CompareTo(sdate) < 0) ||
                                (TextExtensions.isNull(Columns[j].DataPropertyName) &&
                                TextExtensions.isNotNull(edate) && wTp.CompareTo(edate) > 0))
                            {
                                continue;
                            }
                            if (lb.isBetween(j, 計画最初PV, 計画最後PV) ||
                                lb.isBetween(j, 計画最初BG, 計画最後BG))
                            {
                                // VENDOR and BUMO write two fields, wNVendor then wVendor;
                                // NEXTBUMO writes wBumo; every other column goes through
                                // GetGridDC.
                                if (TextExtensions.In(Columns[j].DataPropertyName, "VENDOR", "BUMO")){
                                    workstr3 = wNVendor + "," + wVendor;
                                }
                                else if (TextExtensions.In(Columns[j].DataPropertyName, "NEXTBUMO"))
                                {
                                    workstr3 = wBumo ;
                                }                                
                                else
                                {
                                    workstr3 = GetGridDC(j, i);
                                }
                                if (AppGlobals.NN.WriteTSV)
                                    workstr = workstr + "\t" + workstr3;
                                else
                                    workstr = workstr + "," + workstr3;
                            }
                        }
                        workstr = lb.ExchangeCRLF(workstr);
                        workstr = workstr.Remove(0, 1);
                        // A row whose KUBU cell is empty is neither written nor counted.
                        if (!TextExtensions.isNull(Rows[i].Cells[posKubu].Value))
                        {
                            fObj.WriteLine(workstr);
                            // The written line is kept in workKubu when the next row also has a
                            // KUBU value.
                            if (TextExtensions.isNotNull(Rows[i].Cells[posKubu].Value)
                                && i + 1 < RowCount && TextExtensions.isNotNull(Rows[i + 1].Cells[posKubu].Value))
                            {
                                workKubu = workstr;
                            }
                            // When the previous row also has a KUBU value, an extra line is built
                            // by cutting workKubu and the current line field by field.
                            if (i > 0
                            && TextExtensions.isNotNull(workKubu) && 
                            TextExtensions.isNotNull(Rows[i].Cells[posKubu].Value)
                            && TextExtensions.isNotNull(Rows[i - 1].Cells[posKubu].Value))
                            {
                                string kPer = "";
                                string wSP = "";
                                string wEP = "";
                                while (TextExtensions.isNotNull(workKubu))
                                {
                                    //数値の列は比率(%)に置き換える
                                    wSP = lb.CutStr(ref workKubu);
                                    wEP = lb.CutStr(ref workstr);
                                    decimal d;
                                    decimal d2;
                                    // A numeric pair becomes wSP / wEP * 100 through lb.Tf45, or 0
                                    // unless both are positive. Example: 50 against 200 gives 25.
                                    // A text equal to the previous row's KUBU value becomes a
                                    // message text; other text is kept.
                                    if (decimal.TryParse(wSP,out d) && decimal.TryParse(wEP ,out d2))
                                    {
                                        if (d > 0 && d2 > 0)
                                            wSP = lb.Tf45((d / d2)*100).ToString();
                                        else
                                            wSP = "0";
                                    }
                                    else if(wSP == Rows[i - 1].Cells[posKubu].Value.ToString())
                                    {
                                        wSP = MessageTranslator.TransMsg(42416) /*同じ*/;
                                    }
                                    kPer = kPer + "," + wSP;
                                }
                                if (TextExtensions.isNotNull(kPer))
                                {
                                    kPer = kPer.Remove(0, 1);
                                    fObj.WriteLine(kPer);
                                }
                            }
                            // kosuu counts written data rows; the percentage lines are not
                            // included.
                            kosuu = kosuu + 1;
                            if (TextExtensions.isNotNull(msg))
                                AppGlobals.Counter.Count();
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(29126) + FileName + MessageTranslator.TransMsg(29127), e1, 0);
                kosuu = -1;
            }
            finally
            {
                AppGlobals.NowPrinting = false;
                fObj.Close();
                if (TextExtensions.isNotNull(msg))
                    AppGlobals.Counter.Stop();
            }
            return kosuu;
        }

        public void ColumCopy(ExtendedDataGrid CopyGrid)
        {
    		string wna = "";
    		string wnb = "";
            // Each column of this grid is added to CopyGrid in order: text box columns as new text
            // box columns, every other kind as a combo box column.
            for (int cnt = 0; cnt < Columns.Count; cnt++)
            {
                if (Columns[cnt] is DataGridViewTextBoxColumn)
                {
                    DataGridViewTextBoxColumn TBoxCol = new DataGridViewTextBoxColumn();
                    wna = Columns[cnt].Name;
                    wnb = Columns[cnt].HeaderText;
                    TBoxCol.CellTemplate = Columns[cnt].CellTemplate;
                    TBoxCol.DefaultCellStyle = Columns[cnt].DefaultCellStyle;
                    TBoxCol.Name = wna;
                    // DataPropertyName is set from the source column's Name, and only template,
                    // style, name and header are set; data source, items, width and visibility are
                    // not.
                    TBoxCol.DataPropertyName = wna;
                    TBoxCol.HeaderText = wnb;
                    CopyGrid.Columns.Add(TBoxCol);
                }
                else
                {
                    DataGridViewComboBoxColumn CmbBoxCol = new DataGridViewComboBoxColumn();
                    wna = Columns[cnt].Name;
                    wnb = Columns[cnt].HeaderText;
                    CmbBoxCol.CellTemplate = Columns[cnt].CellTemplate;
                    CmbBoxCol.DefaultCellStyle = Columns[cnt].DefaultCellStyle;
                    CmbBoxCol.Name = wna;
                    CmbBoxCol.DataPropertyName = wna;
                    CmbBoxCol.HeaderText = wnb;
                    CopyGrid.Columns.Add(CmbBoxCol);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container before the base grid is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit bracket the settings so the grid applies them as one batch;
        /// MultiSelect and row height match the constructor's values.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            MultiSelect = false;
            RowTemplate.Height = 21;
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 指定フィールドの値を桁を揃えてつなげ、並び替え用のキーを作る
        /// </summary>
        private string BuildSortKey(string fields, int row)
        {
            string key = "";
            while (TextExtensions.isNotNull(fields))
            {
                // Each field from the list is cut with lb.CutStr and its value from OwnerDh.Db
                // padded on the left with underscores.
                string fd = lb.CutStr(ref fields);
                // Decimal, int and double fields are padded to 15 characters; other fields to
                // their defined length. Example: 42 becomes 13 underscores then 42.
                int len = 15;
                if (!TextExtensions.In(OwnerDh.Db.Table.Columns[fd].DataType, typeof(decimal), typeof(int), typeof(double)))
                {
                    len = AppGlobals.Teigi.GetTable(OwnerDh.Db.tName).GetField(fd).Length;
                }
                // PadLeft never shortens, so a value longer than its width is kept whole and
                // shifts the following fields.
                key += OwnerDh.Db.GetStr(fd, row).PadLeft(len, '_');
            }
            return key;
        }
    }
}

/*
 * Drives the DataHouseControl search box history, prunes navigator buttons, looks up field types,
 * saves column layout and header filters, and sets the read-only state and colors of the grid and
 * the MeisaiPanel detail controls. LoadSearchHistory fills searchHistory from one IdGenerator text
 * value, SaveSearchHistory reorders it, and RefreshHistoryList renders it into filterCombo.
 * ShowHistoryDropDown then places filterCombo over the value editor. Read-only state is kept in
 * BaseReadOnlyList, ColumnsReadOnlyList and MeisaiReadOnlyList: SetReadOnly updates them and
 * SetColor reads them through IsReadOnlyColumn and IsReadOnlyEdit, so SetReadOnlyAndColor calls
 * the two in that order. WritePos and WritePullDouwn save grid column order, widths and header
 * filters per user and form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using AlneNix;

namespace OrderEntry {
    public partial class DataHouseControl : System.Windows.Forms.UserControl {

        /// <summary>
        /// Rebuilds searchHistory from one stored text value, clearing it first so an empty stored
        /// value leaves no history. Entries are separated by Environment.NewLine and each must hold
        /// exactly four tab-separated columns; blank entries and entries with another column count
        /// are skipped. The fourth column must parse as an integer, otherwise Convert throws and
        /// the remaining entries are not loaded.
        /// </summary>
        private void LoadSearchHistory() {
            searchHistory.Clear();

            string readTxt = this.IdGenerator.GetTxt(FrmName, "PNLHEADER", this.Name + "_SEARCH_HISTORY", "", AppGlobals.AttribType.prv);
            if (TextExtensions.isNull(readTxt)) {
                return;
            }

            string[] history = readTxt.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            foreach (string item in history) {
                if (TextExtensions.isNull(item)) {
                    continue;
                }

                string[] itemValues = item.Split('\t');
                if (itemValues.Length != 4) {
                    continue;
                }

                // Field names are stored with "[CrLf]" in place of line breaks, since a real line
                // break would split the entry; e.g. "A[CrLf]B" comes back as "A\r\nB".
                string fieldName = itemValues[0].Replace("[CrLf]", "\r\n");
                string oprValue = itemValues[1];
                string joukenValue = itemValues[2];
                // Goes through an integer, so "0" gives false and any other number true; e.g. "1"
                // is true and "x" throws FormatException.
                bool notFlag = Convert.ToBoolean(Convert.ToInt32(itemValues[3]));
                SearchCondition sysHistoryData = new SearchCondition(fieldName, oprValue, joukenValue, notFlag);
                this.searchHistory.Add(sysHistoryData);
            }
        }

        /// <summary>
        /// Moves the highlight one entry down, opening the drop-down first if it is closed. Opening
        /// resets SelectedIndex to -1, so the first call lands on entry 0. At the last entry the
        /// index stays where it is.
        /// </summary>
        private void SelectNextHistory() {
            if (!this.filterCombo.DroppedDown) {
                ShowHistoryDropDown(true);
            }
            int selectedIndex = this.filterCombo.SelectedIndex;
            if (selectedIndex + 1 < filterCombo.Items.Count) {
                this.filterCombo.SelectedIndex = selectedIndex + 1;
            }
        }

        /// <summary>
        /// Moves the highlight one entry up. From entry 0 it goes to -1 and the overlay is hidden,
        /// returning the user to the edit box. With nothing selected (-1) the call does nothing.
        /// </summary>
        private void SelectPreviousHistory() {
            int selectedIndex = this.filterCombo.SelectedIndex;
            if (selectedIndex >= 0 && selectedIndex < filterCombo.Items.Count) {
                this.filterCombo.SelectedIndex = selectedIndex - 1;
                if (this.filterCombo.SelectedIndex < 0) {
                    ShowHistoryDropDown(false);
                }
            }
        }

        /// <summary>
        /// Opens or closes filterCombo as an overlay on the value editor, and clears the selection
        /// on both paths. The editor sits inside SearchStrip, so its position is converted from
        /// strip coordinates to screen coordinates and then to this control's client coordinates.
        /// The combo-mode editor uses the bounds of valueCombo, and the plain editor uses the
        /// TextBox location.
        /// </summary>
        private void ShowHistoryDropDown(bool VisibleQ) {
            if (VisibleQ) {
                this.filterCombo.Size = this.EditVal.TextBox.Size;
                if (this.EditVal._isCombo) {
                    int cmbBarLocX = this.EditVal.valueCombo.Bounds.X;
                    int cmbBarLocY = this.EditVal.valueCombo.Bounds.Y;
                    Point cmbBarPos = new System.Drawing.Point(cmbBarLocX, cmbBarLocY);
                    this.filterCombo.Location = this.PointToClient(this.SearchStrip.PointToScreen(cmbBarPos));
                }
                else {
                    this.filterCombo.Location = this.PointToClient(this.SearchStrip.PointToScreen(this.EditVal.TextBox.Location));
                }
                this.filterCombo.Visible = true;
                this.filterCombo.DroppedDown = true;

                this.filterCombo.SelectedIndex = -1;
            }
            else {
                this.filterCombo.SelectedIndex = -1;
                this.filterCombo.Visible = false;
                // A blank item is present only while DroppedDown is set to false and is removed
                // right after, so Items comes back unchanged. Remove("") finds the added item
                // because the history entries are SearchCondition objects, not strings.
                this.filterCombo.Items.Add("");
                if (this.filterCombo.DroppedDown) {
                    this.filterCombo.DroppedDown = false;
                }
                this.filterCombo.Items.Remove("");
            }
        }

        /// <summary>
        /// Puts the condition now in the search fields at the top of searchHistory. Nothing is
        /// stored when the field or operator text is empty, but an empty value is allowed. A
        /// combo-mode editor supplies its valueCombo text as the value. The first entry with the
        /// same ItemValue is dropped so the condition appears once, most recent first; e.g. history
        /// [B, A] plus A gives [A, B].
        /// </summary>
        private void SaveSearchHistory() {
            string itemName = this.EditField.Text;
            string valueName = this.EditVal.Text;
            if (this.EditVal._isCombo) {
                valueName = this.EditVal.valueCombo.Text;
            }
            string oprName = this.ComboOpe.Text;
            bool notFlag = this.BtnNot.Checked;

            if (TextExtensions.isNull(itemName) || TextExtensions.isNull(oprName)) {
                return;
            }
            SearchCondition updHistoryData = new SearchCondition(itemName, valueName, oprName, notFlag);

            for (int i = 0; i < this.searchHistory.Count; i++) {
                if (updHistoryData.ItemValue == this.searchHistory[i].ItemValue) {
                    this.searchHistory.Remove(this.searchHistory[i]);
                    break;
                }
            }
            this.searchHistory.Insert(0, updHistoryData);

            RefreshHistoryList(searchHistory);
        }

        /// <summary>
        /// Rebuilds filterCombo from the list in its order. The first pass finds the largest
        /// fldByteLen, valByteLen and joukenByteLen over all entries. The second pass formats every
        /// entry's ItemDisp against those same three maxima, adds the entry, and measures the text.
        /// The drop-down becomes as wide as the widest text, never narrower than EditVal.
        /// </summary>
        private void RefreshHistoryList(List<SearchCondition> sysHisList) {
            this.filterCombo.Items.Clear();
            this.filterCombo.DisplayMember = "ItemDisp";
            this.filterCombo.ValueMember = "ItemValue";
            int nFieldLength = 0;
            int nValueLength = 0;
            int nOyyLength = 0;
            int iDropDownWidth;
            foreach (SearchCondition item in sysHisList) {
                if (nFieldLength < item.fldByteLen) {
                    nFieldLength = item.fldByteLen;
                }
                if (nValueLength < item.valByteLen) {
                    nValueLength = item.valByteLen;
                }
                if (nOyyLength < item.joukenByteLen) {
                    nOyyLength = item.joukenByteLen;
                }
            }
            iDropDownWidth = EditVal.Width;
            foreach (SearchCondition item in sysHisList) {
                item.FormatItemDisp(nFieldLength, nValueLength, nOyyLength);
                this.filterCombo.Items.Add(item);
                int width = TextRenderer.MeasureText(item.ItemDisp, this.filterCombo.Font).Width;
                if (iDropDownWidth < width) {
                    iDropDownWidth = width;
                }
            }

            this.filterCombo.DropDownWidth = iDropDownWidth;
        }

        /// <summary>
        /// Leaving clears the pending-click flag and hides the history overlay if it is showing.
        /// </summary>
        private void OnHistoryLeave(object sender, System.EventArgs e) {
            isCellClicking = false;
            if (this.filterCombo.Visible) {
                ShowHistoryDropDown(false);
            }
        }

        /// <summary>
        /// Selects the whole value on entry and sets isCellClicking, so the mouse-up from the click
        /// that gave focus can restore the selection if that click cleared it.
        /// </summary>
        private void OnSearchEnter(object sender, System.EventArgs e) {
            isCellClicking = true;
            this.EditVal.SelectAll();
        }

        /// <summary>
        /// Re-selects only on the first mouse-up after entering, and only when nothing is selected.
        /// The flag is cleared here, so later clicks place the caret normally.
        /// </summary>
        private void OnSearchMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (isCellClicking && TextExtensions.isNull(this.EditVal.SelectedText)) {
                this.EditVal.SelectAll();
            }
            isCellClicking = false;
        }

        /// <summary>
        /// Keeps only the navigator buttons named in SaveBtns ("Add", "Del", "Copy", "Put",
        /// "Cancel", matched case-sensitively) and removes the rest from Navigator. A list that
        /// isNull reports as null removes all five. E.g. {"Add","Cancel"} keeps nvAdd and nvCancel.
        /// Removed Add, Copy, Put and Cancel items are also disposed, while nvDel is only removed
        /// and hidden.
        /// </summary>
        public void DeleteNVBtns(List<string> SaveBtns = null) {
            if (TextExtensions.isNull(SaveBtns) || !SaveBtns.Contains("Add")) {
                this.Navigator.Items.Remove(nvAdd);
                this.nvAdd.Visible = false;
                this.nvAdd.Dispose();
            }
            if (TextExtensions.isNull(SaveBtns) || !SaveBtns.Contains("Del")) {
                this.Navigator.Items.Remove(nvDel);
                this.nvDel.Visible = false;
            }
            if (TextExtensions.isNull(SaveBtns) || !SaveBtns.Contains("Copy")) {
                this.Navigator.Items.Remove(nvCopy);
                this.nvCopy.Visible = false;
                this.nvCopy.Dispose();
            }
            if (TextExtensions.isNull(SaveBtns) || !SaveBtns.Contains("Put")) {
                this.Navigator.Items.Remove(nvPut);
                this.nvPut.Visible = false;
                this.nvPut.Dispose();
            }
            if (TextExtensions.isNull(SaveBtns) || !SaveBtns.Contains("Cancel")) {
                this.Navigator.Items.Remove(nvCancel);
                this.nvCancel.Visible = false;
                this.nvCancel.Dispose();
            }
        }

        /// <summary>
        /// Ctrl+A selects the text of both MemoSQL and MemoWhere, whichever control raised the
        /// event.
        /// </summary>
        private void OnSearchKeyDown2(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.Control && e.KeyCode == Keys.A) {
                this.MemoSQL.SelectAll();
                this.MemoWhere.SelectAll();
            }
        }

        /// <summary>フィールドタイプ一覧を参照します。なければフィールド定義を参照します。</summary>
        /// <param name="FName">項目名です。</param>
        /// <param name="type">返却:フィールドのデータタイプの数値です。</param>
        /// <param name="TP">既定のフィールドタイプです。</param>
        /// <returns>TNoSetEvent : Event設定が必要なフィールド。tpDate : 日付フィールド</returns>
        public TFieldTp SetTpFromList(string FName, out int type, TFieldTp TP = TFieldTp.tpNon) {
            // type is always assigned and stays 0 unless FName has a type code. FName is
            // upper-cased, so both lists are searched with upper-case keys.
            type = 0;
            FName = FName.ToUpper();
            // When this control is the AlterDh of the owner's ActiveDh, it borrows that control's
            // field lists; otherwise it uses its own. The choice is written into dOrgFieldList and
            // dFieldtypeList on every call, so those fields always hold the lists of the latest
            // lookup.
            if (TextExtensions.isNotNull(OwnerFrm) && TextExtensions.isNotNull(OwnerFrm.ActiveDh) && TextExtensions.isNotNull(OwnerFrm.ActiveDh.AlterDh) && this == OwnerFrm.ActiveDh.AlterDh) {
                this.dOrgFieldList = OwnerFrm.ActiveDh.OrgFieldList;
                this.dFieldtypeList = OwnerFrm.ActiveDh.FieldtypeList;
            }
            else {
                this.dOrgFieldList = this.OrgFieldList;
                this.dFieldtypeList = this.FieldtypeList;
            }
            // A name containing DATE that is absent from dOrgFieldList makes tpNoSetEvent the
            // fallback; e.g. "SHIPDATE" not in the list. A type code of "3" below still returns
            // tpDate.
            if (FName.Contains("DATE") && !this.dOrgFieldList.Contains(FName)) {
                TP = TFieldTp.tpNoSetEvent;
            }
            // Type code "1" always gives tpNoSetEvent and "3" gives tpDate. Code "2" is
            // conditional, and any other code falls through to the fallback TP.
            if (this.dFieldtypeList.ContainsKey(FName)) {
                type = this.Messenger.ConvI(this.dFieldtypeList[FName]);
                if (this.dFieldtypeList[FName] == "1") {
                    return TFieldTp.tpNoSetEvent;
                }
                if (this.dFieldtypeList[FName] == "2") {
                    // && binds tighter than ||, so code "2" gives tpNoSetEvent in two cases. One
                    // is when Database is set and the Teigi field is not a user field. The other
                    // is whenever TP is no longer tpNon, whether passed in or set by the DATE rule
                    // above.
                    if (TextExtensions.isNotNull(this.Database) && AppStartup.Teigi.GetField(Database.tName, FName).isUserField == false || TP != TFieldTp.tpNon) {
                        return TFieldTp.tpNoSetEvent;
                    }
                }
                if (dFieldtypeList[FName] == "3") {
                    return TFieldTp.tpDate;
                }
            }
            else if (TextExtensions.isNotNull(this.Database) && AppStartup.Teigi.GetField(Database.tName, FName).isUserField) {
                // Reached only for a name without a type code whose Teigi field is a user field.
                return TFieldTp.tpNoSetEvent;
            }
            return TP;
        }

        public bool IsReadOnlyColumn(string dColumnName) {
            // On the project table of an editable owner form, NAME, HIMOKU, TANI and BUNRM are
            // decided only by GetProjOnlyWithNewCode for the current Code, and the lists are not
            // consulted. Those columns are read-only unless it returns 2 or 3. Other columns are
            // read-only when listed in BaseReadOnlyList or ColumnsReadOnlyList.
            if (this.MainTblStr == AppStartup.ProjTbl && this.OwnerFrm.ThisReadOnly == false && TextExtensions.In(dColumnName, "NAME", "HIMOKU", "TANI", "BUNRM")) {
                return TextExtensions.NotIn(this.Sql.GetProjOnlyWithNewCode(Database.Code), 2, 3);
            }
            return this.BaseReadOnlyList.Contains(dColumnName) || this.ColumnsReadOnlyList.Contains(dColumnName);
        }

        public bool IsReadOnlyEdit(string dDataField) {
            // Follows the same rule as IsReadOnlyColumn, but detail fields use MeisaiReadOnlyList
            // as the second list, so grid and detail read-only states are tracked apart.
            if (this.MainTblStr == AppStartup.ProjTbl && this.OwnerFrm.ThisReadOnly == false && TextExtensions.In(dDataField, "NAME", "HIMOKU", "TANI", "BUNRM")) {
                return TextExtensions.NotIn(this.Sql.GetProjOnlyWithNewCode(Database.Code), 2, 3);
            }
            return this.BaseReadOnlyList.Contains(dDataField) || this.MeisaiReadOnlyList.Contains(dDataField);
        }

        /// <summary>
        /// すべての編集を終了します。
        /// </summary>
        public void EndEditAll() {
            // A missing Grid is reported through Messenger instead of throwing, and the binding
            // source edit is still ended afterwards.
            if (Grid == null) {
                Messenger.MsgS("EndEditAll de g==null", null, null);
            }
            else {
                Grid.EndEdit();
            }
            bSrc.EndEdit();
        }

        /// <summary>フィールドを編集不可に設定します。</summary>
        /// <param name="dColumnName">GridのDataPropertyNameを指定</param>
        public void AddROList(string dColumnName) {
            // Checking first keeps each name in the list at most once, so one RemoveROList call
            // takes it out of this list again.
            if (!this.ColumnsReadOnlyList.Contains(dColumnName)) {
                this.ColumnsReadOnlyList.Add(dColumnName);
            }
        }

        /// <summary>フィールドを編集不可に設定します。</summary>
        /// <param name="dColumnName">GridのDataPropertyNameを指定</param>
        /// <param name="dList">追加先のリスト</param>
        public void AddROList(string dColumnName, List<string> dList) {
            if (!dList.Contains(dColumnName)) {
                dList.Add(dColumnName);
            }
        }

        /// <summary>フィールドを編集可に設定します。</summary>
        /// <param name="dColumnName">GridのDataPropertyNameを指定</param>
        public void RemoveROList(string dColumnName) {
            if (this.ColumnsReadOnlyList.Contains(dColumnName)) {
                this.ColumnsReadOnlyList.Remove(dColumnName);
            }
        }

        /// <summary>フィールドを編集可に設定します。</summary>
        /// <param name="dColumnName">GridのDataPropertyNameを指定</param>
        /// <param name="dList">削除元のリスト</param>
        public void RemoveROList(string dColumnName, List<string> dList) {
            if (dList.Contains(dColumnName)) {
                dList.Remove(dColumnName);
            }
        }

        public void SetTDBCtrl(InventoryCalculator dbLib) {
            this.Sql = dbLib;
        }

        public bool Active {
            get {
                return this.Database.Active;
            }
        }

        /// <summary>GridとDETAILパネル間のスプリッターが移動したら位置を保存します。 </summary>
        private void OnSplitterMoved(object sender, EventArgs e) {
            // The distance is saved only when OwnerFrm.thisShown is true and this control is the
            // owner's ActiveDh. Splitter moves on other instances, or before that point, leave the
            // stored value alone.
            if (OwnerFrm.thisShown && this == OwnerFrm.ActiveDh) {
                this.IdGenerator.SetInt(AppGlobals.MyUserID, this.FrmName, this.Name, "SplitterDistance", this.PnlBase.SplitterDistance, AppGlobals.AttribType.prv);
            }
        }

        private void OnColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e) {
            WritePos();
        }

        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
            WritePos();
        }

        /// <summary>列位置をEFLDに記録する</summary>
        public void WritePos() {
            // No layout is saved without an owner form, for TableViewForm.Frm, or while NoWritePos
            // is set. The display-index and width change handlers call this on every change.
            if (this.OwnerFrm == null) {
                return;
            }
            if (this.OwnerFrm == TableViewForm.Frm) {
                return;
            }
            if (this.NoWritePos) {
                return;
            }

            // Columns are keyed by DisplayIndex. DataGridView keeps display indexes unique, so
            // SortedList.Add meets no duplicate key.
            var seqList = new SortedList<int, DataGridViewColumn>();
            foreach (DataGridViewColumn col in this.Grid.Columns) {
                if (MainTblStr != AppStartup.GnkLTbl && TextExtensions.In(col.DataPropertyName, "tree")) {
                    continue;
                }
                // Skips names that start with PV or TM followed by a digit, e.g. "PV3" or "TM0QTY"
                // but not "PVAL". The tree column above is skipped except on GnkLTbl.
                if (TextExtensions.In(TextExtensions.Substr(col.DataPropertyName, 0, 2), "PV", "TM") && TextExtensions.In(TextExtensions.Substr(col.DataPropertyName, 2, 1), "0", "1", "2", "3", "4", "5", "6", "7", "8", "9")) {
                    continue;
                }
                seqList.Add(col.DisplayIndex, col);
            }
            FieldDataAccess ff = new FieldDataAccess();
            // If GetSQL finds rows for this user, form, language and gNum at GROUPLEVEL 99, each
            // row's Seq and Width are refreshed in place from the grid column of the same name and
            // then posted. Seq here is the raw DisplayIndex, skipped columns included. Rows whose
            // field has no grid column keep their old values.
            if (ff.GetSQL("select * from " + AppStartup.EfldTbl + " where USERID=" + Sql.MojiIns(AppGlobals.MyUserID) + " and FORM=" + Sql.MojiIns(this.FrmName.ToUpper()) + " and LANG=" + Sql.MojiIns(MessageTranslator.ReadLanguage.ToUpper()) + " and DATANUM=" + this.gNum + " and GROUPLEVEL=99")) {
                do {
                    if (this.Grid.Columns.Contains(ff.Field)) {
                        ff.Seq = this.Grid.Columns[ff.Field].DisplayIndex;
                        ff.Width = this.Grid.Columns[ff.Field].Width;
                    }
                }
                while (ff.Next());
                ff.Post(true, false, true);
            } else {
                // Otherwise any rows at GROUPLEVEL -99 are deleted before inserting; when there
                // are none, the insert runs alone. Inserted rows get consecutive Seq values over
                // the kept columns only; e.g. display order tree, CODE, NAME saves CODE as 0 and
                // NAME as 1.
                if (ff.GetSQL("select * from " + AppStartup.EfldTbl + " where USERID=" + Sql.MojiIns(AppGlobals.MyUserID) + " and FORM=" + Sql.MojiIns(this.FrmName.ToUpper()) + " and LANG=" + Sql.MojiIns(MessageTranslator.ReadLanguage.ToUpper()) + " and DATANUM=" + this.gNum + " and GROUPLEVEL=-99")) {
                    this.Sql.ExeSQL("delete from " + AppStartup.EfldTbl + " where USERID=" + Sql.MojiIns(AppGlobals.MyUserID) + " and FORM=" + Sql.MojiIns(this.FrmName.ToUpper()) + " and LANG=" + Sql.MojiIns(MessageTranslator.ReadLanguage.ToUpper()) + " and DATANUM=" + this.gNum + " and GROUPLEVEL=-99");
                    int seq = 0;
                    foreach (DataGridViewColumn col in seqList.Values) {
                        TEfldRc dR = new TEfldRc();
                        dR.Undifined(FrmName, gNum, col.DataPropertyName, col.HeaderText);
                        dR.Seq = seq++;
                        dR.Width = col.Width;
                        ff.Insert(dR);
                    }
                }
                else {
                    int seq = 0;
                    foreach (DataGridViewColumn col in seqList.Values) {
                        TEfldRc dR = new TEfldRc();
                        dR.Undifined(FrmName, gNum, col.DataPropertyName, col.HeaderText);
                        dR.Seq = seq++;
                        dR.Width = col.Width;
                        ff.Insert(dR);
                    }
                }
            }
        }

        /// <summary>プルダウン検索条件を保存する</summary>
        public void WritePullDouwn() {
            // Re-saves GrdPullDownStr with each listed field's current header filters. Each unit
            // cut from the front gives its field name as the part CutStr takes before ':'. The
            // string is rebuilt as "FIELD:f1;f2" units joined by commas; e.g. a CODE unit whose
            // FilterHeaderCell holds A and B becomes "CODE:A;B". An empty stored string returns
            // without writing.
            if (TextExtensions.isNull(this.GrdPullDownStr)) {
                return;
            }
            string grdStr = this.GrdPullDownStr;
            string fieldName, unitStr;
            string filters = "";

            // The property is cleared and rebuilt from scratch, while grdStr still holds the old
            // content being consumed.
            this.GrdPullDownStr = "";
            while (grdStr != "") {
                unitStr = Messenger.CutStr(ref grdStr);
                fieldName = Messenger.CutStr(":", ref unitStr, false);
                if (this.Grid.Columns[fieldName] != null) {
                    FilterHeaderCell pvHead = this.Grid.Columns[fieldName].HeaderCell as FilterHeaderCell;
                    filters = "";
                    if (pvHead != null && pvHead.FiltersList != null) {
                        foreach (string filter in pvHead.FiltersList) {
                            filters = filters + ";" + filter;
                        }
                    }
                    // Each filter was added with a leading ';', so the leading separators are
                    // trimmed here: ";A;B" becomes "A;B".
                    while (filters.StartsWith(";")) {
                        filters = filters.Remove(0, 1);
                    }
                }

                this.GrdPullDownStr = this.GrdPullDownStr + "," + fieldName + ":" + filters;
            }
            // Drops the comma added before the first unit.
            this.GrdPullDownStr = Messenger.RemoveStart(this.GrdPullDownStr, 1);

            this.IdGenerator.WriteCnt(AppGlobals.MyUserID, this.FrmName, this.Name, "PullDownSearchList", "", 0, 0, this.GrdPullDownStr, AppGlobals.AttribType.prv);
        }

        /// <summary>ceControlの編集可能状態を設定する。</summary>
        public void SetReadOnly(ref EditDbControl edt, bool dReadOnly) {
            edt._ReadOnly = dReadOnly;

            Color color;
            if (dReadOnly) {
                color = AppGlobals.ReadOnlyColor;
            }
            else {
                color = AppGlobals.NoFixReadWriteColor;
            }
            edt._BackColor = color;
        }

        /// <summary>Gridと 指定したコントロールの編集可能状態、フォーカスを設定する。</summary>
        /// <param name="DoGrid">Gridの操作有無を指定</param>
        /// <param name="dReadOnlyGrid">Gridの編集可否を指定</param>
        /// <param name="DoMei">Keyコンポーネント(DETAIL)の操作有無を指定</param>
        /// <param name="dReadOnlyMei">KEYコンポーネント(DETAIL)の編集可否を指定</param>
        /// <param name="FieldName">FieldNameが指定されたい場合は、その項目のみ編集可否を設定する</param>
        public void SetReadOnly(bool DoGrid, bool dReadOnlyGrid, bool DoMei, bool dReadOnlyMei, string FieldName) {
            if (DoGrid) {
                // When ConfigSettings.ReadOnlyGridOnly is set and the owner form uses UseMainMei,
                // the grid is forced read-only whatever the caller asked for.
                if (this.ConfigSettings.ReadOnlyGridOnly && this.OwnerFrm.FrmCnt.UseMainMei) {
                    dReadOnlyGrid = true;
                }
                for (int i = 0; i < this.Grid.ColumnCount; i++) {
                    // An empty FieldName means every column. Otherwise only the column whose
                    // DataPropertyName equals FieldName upper-cased is changed, so matching
                    // expects upper-case property names.
                    if (FieldName == "" || this.Grid.Columns[i].DataPropertyName == FieldName.ToUpper()) {
                        // While CurrentReadOnly is set, ColumnsReadOnlyList is left as it is. The
                        // per-column choices therefore survive until the flag is cleared.
                        if (!CurrentReadOnly) {
                            if (dReadOnlyGrid) {
                                AddROList(Grid.Columns[i].DataPropertyName);
                            } else {
                                RemoveROList(Grid.Columns[i].DataPropertyName);
                            }
                        }
                    }
                    // SetKengen runs for every column, not only the matched one, and receives
                    // BaseReadOnlyList by ref. BDATE on NyukTbl or VNykTbl is exempt.
                    if (this.Grid.Columns[i].DataPropertyName.ToUpper() != "BDATE"
                     || TextExtensions.NotIn(this.MainTblStr, AppStartup.NyukTbl, AppStartup.VNykTbl)) {
                        //権限に応じて列を設定する
                        this.Permissions.SetKengen(this.Grid.Columns[i].DataPropertyName, this.Grid.Columns[i], ref this.BaseReadOnlyList, this.NoDispList);
                    }
                }
            }
            if (DoMei) {
                if (MeisaiPanel != null) {
                    foreach (Control DetailCtl in MeisaiPanel.Controls) {
                        if (DetailCtl is EditDbControl) {
                            EditDbControl myKeyCtl = (EditDbControl)DetailCtl;

                            var hintTooltip = this.OwnerFrm.Hint00;

                            string dispMsg = "";
                            var kn = TKengen.ReadWrite2;

                            //権限情報を取得してTooltipに設定
                            string dataField = myKeyCtl._DataField.ToUpper();

                            // The tooltip text joins the Text of every FuncItem listed for this
                            // field under a translated heading, and kn keeps the permission of the
                            // last FuncItem. Fields with no FuncItem keep ReadWrite2 and get no
                            // tooltip. BDATE on NyukTbl or VNykTbl never gets one.
                            if (this.Permissions.ObjFuncList.ContainsKey(dataField)) { //権限に従属する項目であれば
                                foreach (FuncItem func in this.Permissions.ObjFuncList[dataField]) {
                                    kn = this.Permissions.MyKengen(func);
                                    dispMsg += func.Text;
                                }

                                if (TextExtensions.isNotNull(dispMsg)) {
                                    dispMsg = MessageTranslator.TransMsg(33278) + "\r\n" + dispMsg;
                                    if (dataField == "BDATE" && TextExtensions.In(this.MainTblStr, AppStartup.NyukTbl, AppStartup.VNykTbl)) {
                                        dispMsg = "";
                                    }
                                }
                            }

                            string dFieldName = myKeyCtl._DataField.ToUpper();
                            // A FieldName that isNull reports as null handles every detail
                            // control; otherwise only the control whose upper-cased _DataField
                            // matches is changed.
                            if (TextExtensions.isNull(FieldName) || dFieldName == FieldName.ToUpper()) {
                                if (!CurrentReadOnly) {
                                    if (dReadOnlyMei) {
                                        AddROList(dFieldName, MeisaiReadOnlyList);
                                    } else {
                                        RemoveROList(dFieldName, MeisaiReadOnlyList);
                                    }
                                }
                                // Fields read-only by list or by CurrentReadOnly are locked with
                                // _OrgReadOnly as well, while the others follow dReadOnlyMei. In
                                // both branches the permission tooltip is set only on a read-only
                                // control whose permission isn't ReadWrite2. It goes on the
                                // control, its caption and both inner editors.
                                if (IsReadOnlyEdit(dFieldName) || CurrentReadOnly) {
                                    myKeyCtl._ReadOnly = true;
                                    myKeyCtl._OrgReadOnly = true;

                                    if (myKeyCtl._ReadOnly && TextExtensions.isNotNull(dispMsg) && kn != TKengen.ReadWrite2 ) {
                                        hintTooltip.SetToolTip(myKeyCtl, dispMsg);
                                        hintTooltip.SetToolTip(myKeyCtl.captionLabel, dispMsg);
                                        hintTooltip.SetToolTip(myKeyCtl.EditDbEdt0, dispMsg);
                                        hintTooltip.SetToolTip(myKeyCtl.EditDbCmb0, dispMsg);
                                    }
                                } else {
                                    myKeyCtl._ReadOnly = dReadOnlyMei;
                                    if (myKeyCtl._ReadOnly && TextExtensions.isNotNull(dispMsg) && kn != TKengen.ReadWrite2) {
                                        hintTooltip.SetToolTip(myKeyCtl, dispMsg);
                                        hintTooltip.SetToolTip(myKeyCtl.captionLabel, dispMsg);
                                        hintTooltip.SetToolTip(myKeyCtl.EditDbEdt0, dispMsg);
                                        hintTooltip.SetToolTip(myKeyCtl.EditDbCmb0, dispMsg);
                                    }
                                }

                                // For controls that use a search button, the button is hidden
                                // whenever the control ends up read-only.
                                if (myKeyCtl._UseSearchBtn) { //_UseSearchBtnで、ボタンの利用を決める。
                                    myKeyCtl.EditDbBtn0.Visible = !myKeyCtl._ReadOnly;
                                }

                                // Ends the whole panel scan after the first match.
                                if (TextExtensions.isNotNull(FieldName)) { //FieldNameが指定されている場合は1回のみ
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Gridと 指定したコントロールの背景色を設定する。</summary>
        /// <param name="DoGrid">Gridの操作有無を指定</param>
        /// <param name="DoMei">Keyコンポーネント(DETAIL)の操作有無を指定</param>
        /// <param name="FieldName">FieldNameが指定されたい場合は、その項目のみ設定する</param>
        public void SetColor(bool DoGrid, bool DoMei, string FieldName) {
            if (DoGrid) {
                for (int i = 0; i < this.Grid.ColumnCount; i++) {
                    if (TextExtensions.isNull(FieldName) || this.Grid.Columns[i].DataPropertyName == FieldName.ToUpper()) {
                        // Only columns still in an unset color (Name "0"), in one of the five
                        // managed colors, or in a color whose name contains Window are recolored,
                        // so colors set elsewhere survive this call.
                        if (this.Grid.Columns[i].DefaultCellStyle.BackColor.Name == "0" || TextExtensions.In(this.Grid.Columns[i].DefaultCellStyle.BackColor, AppGlobals.FixReadOnlyColor, AppGlobals.NoFixReadOnlyColor, AppGlobals.ReadOnlyColor, AppGlobals.FixReadWriteColor, AppGlobals.NoFixReadWriteColor) || this.Grid.Columns[i].DefaultCellStyle.BackColor.Name.Contains("Window")) {

                            if (IsReadOnlyColumn(this.Grid.Columns[i].DataPropertyName) || CurrentReadOnly) {
                                // Columns left of FixCol + ExtraFrozenCount get the Fix colors;
                                // e.g. FixCol 2 and ExtraFrozenCount 1 use them for columns 0 to
                                // 2.
                                if (i < this.FixCol + this.ExtraFrozenCount) {
                                    this.Grid.Columns[i].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
                                } else {
                                    this.Grid.Columns[i].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
                                }
                            }
                            else if (i < this.FixCol + this.ExtraFrozenCount) {
                                this.Grid.Columns[i].DefaultCellStyle.BackColor = AppGlobals.FixReadWriteColor;
                            }
                            else {
                                this.Grid.Columns[i].DefaultCellStyle.BackColor = AppGlobals.NoFixReadWriteColor;
                            }
                            // Unlike in SetReadOnly, SetKengen here runs only on columns that
                            // passed the color check.
                            if (this.Grid.Columns[i].DataPropertyName.ToUpper() != "BDATE" 
                             || TextExtensions.NotIn(this.MainTblStr, AppStartup.NyukTbl, AppStartup.VNykTbl)) {
                                this.Permissions.SetKengen(this.Grid.Columns[i].DataPropertyName, this.Grid.Columns[i], ref this.BaseReadOnlyList, this.NoDispList);
                            }

                            // The break sits inside the color check, so a matched column with a
                            // custom color doesn't end the loop.
                            if (TextExtensions.isNotNull(FieldName)) {
                                break;
                            }
                        }
                    }
                }
            }
            if (DoMei) {
                if (MeisaiPanel != null) {
                    foreach (Control DetailCtl in MeisaiPanel.Controls) {
                        if (DetailCtl is EditDbControl) {
                            EditDbControl myKeyCtl = (EditDbControl)DetailCtl;
                            string dFieldName = myKeyCtl._DataField.ToUpper();
                            if (dFieldName == "USERNOTE") { //ユーザメモとして特別に残す
                                continue;
                            }
                            if (TextExtensions.isNull(FieldName) || dFieldName == FieldName.ToUpper()) {
                                // Uses the same guard as the grid, judged by the inner EditDbEdt0
                                // color, and also accepts RequiredColor and NeedColor.
                                if (myKeyCtl.EditDbEdt0.BackColor.Name == "0" || TextExtensions.In(myKeyCtl.EditDbEdt0.BackColor, AppGlobals.FixReadOnlyColor, AppGlobals.NoFixReadOnlyColor, AppGlobals.ReadOnlyColor, AppGlobals.FixReadWriteColor, AppGlobals.NoFixReadWriteColor, AppGlobals.RequiredColor, AppGlobals.NeedColor) || myKeyCtl.EditDbEdt0.BackColor.Name.Contains("Window")) {

                                    // An inner editor that is read-only by itself, without being
                                    // in the lists, gets ReadOnlyColor rather than
                                    // NoFixReadOnlyColor.
                                    if (IsReadOnlyEdit(dFieldName) || CurrentReadOnly) {
                                        myKeyCtl._BackColor = AppGlobals.NoFixReadOnlyColor;
                                    } else if (myKeyCtl.EditDbEdt0.ReadOnly) {
                                        myKeyCtl._BackColor = AppGlobals.ReadOnlyColor;
                                    } else {
                                        myKeyCtl._BackColor = AppGlobals.NoFixReadWriteColor;
                                    }
                                    // Detail controls mirror their grid column: a hidden column
                                    // hides the control. A column whose back color equals its fore
                                    // color passes that color to both of the control's colors and
                                    // locks it. This reads Grid even when DoGrid is false.
                                    if (this.Grid.Columns[dFieldName] != null) {
                                        if (this.Grid.Columns[dFieldName].Visible == false && dFieldName != "USERNOTE") {
                                            myKeyCtl.Visible = false;
                                        } else if (this.Grid.Columns[dFieldName].DefaultCellStyle.BackColor == this.Grid.Columns[dFieldName].DefaultCellStyle.ForeColor) {
                                            myKeyCtl._BackColor = this.Grid.Columns[dFieldName].DefaultCellStyle.BackColor;
                                            myKeyCtl._ForeColor = this.Grid.Columns[dFieldName].DefaultCellStyle.BackColor;
                                            myKeyCtl._ReadOnly = true;
                                            myKeyCtl._OrgReadOnly = true;
                                         }
                                    }

                                    if (TextExtensions.isNotNull(FieldName)) {
                                        break;
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>Grid、Detail 背景色ともにすべて設定する。</summary>
        public void SetColor() {
            SetColor(true, true, "");
        }


        /// <summary>Gridと 指定したコントロールの編集可能状態、背景色を設定する。</summary>
        /// <param name="DoGrid">Gridの操作有無を指定</param>
        /// <param name="dReadOnlyGrid">Gridの編集可否を指定</param>
        /// <param name="DoMei">Keyコンポーネント(DETAIL)の操作有無を指定</param>
        /// <param name="dReadOnlyMei">KEYコンポーネント(DETAIL)の編集可否を指定</param>
        /// <param name="FieldName">FieldNameが指定されたい場合は、その項目のみ設定する</param>
        public void SetReadOnlyAndColor(bool DoGrid, bool dReadOnlyGrid, bool DoMei, bool dReadOnlyMei, string FieldName) {
            // An owner form in ThisReadOnly overrides both flags. SetReadOnly must run before
            // SetColor, because SetColor chooses colors from the lists and flags SetReadOnly has
            // just updated.
            if (this.OwnerFrm.ThisReadOnly) {
                dReadOnlyGrid = true;
                dReadOnlyMei = true;
            }
            SetReadOnly(DoGrid, dReadOnlyGrid, DoMei, dReadOnlyMei, FieldName);
            SetColor(DoGrid, DoMei, FieldName);
        }

        /// <summary>
        /// Always includes the detail controls and uses one flag for both grid and detail.
        /// </summary>
        public void SetReadOnlyAndColor(bool DoGrid, string FieldName, bool dReadOnly) {
            SetReadOnlyAndColor(DoGrid, dReadOnly, true, dReadOnly, FieldName);
        }

        public void SetReadOnlyAndColor(string FieldName, bool dReadOnly) {
            this.SetReadOnlyAndColor(true, dReadOnly, true, dReadOnly, FieldName);
        }

        ///<summary>機能の権限がなければ編集不可に設定します。</summary>
        public void SetReadOnlyAndColor(FuncItem fc) {
            bool Kengen = false;
            if (fc != null) {
                // A null FuncItem adds no restriction. Otherwise, lacking read-write permission
                // forces both parts read-only, on top of ReadOnlyGrid and ReadOnlyMei.
                Kengen = !AppStartup.Sessions.MyKengenRW(fc);
            }
            this.SetReadOnlyAndColor(true, ReadOnlyGrid || Kengen, true, ReadOnlyMei || Kengen, "");
        }

        /// <summary>Gridと Keyコンポーネント(DETAIL)の編集可能状態、背景色を設定する。</summary>
        /// <param name="dReadOnly">編集可否を指定</param>
        public void SetReadOnlyAndColor(bool dReadOnly)
        {
            this.SetReadOnlyAndColor(true, dReadOnly, true, dReadOnly, "");
        }

        /// <summary>Gridと 指定したコントロール操作の編集可能状態、背景色を設定する。</summary>
        /// <param name="DoGrid">Gridの操作有無を指定</param>
        /// <param name="dReadOnlyGrid">Gridの編集の可否を指定</param>
        /// <param name="DoMei">Keyコンポーネント(DETAIL)操作の有無を指定</param>
        /// <param name="dReadOnlyMei">KEYコンポーネント(DETAIL)の編集可否を指定</param>
        public void SetReadOnlyAndColor(bool DoGrid, bool dReadOnlyGrid, bool DoMei, bool dReadOnlyMei) {
            this.SetReadOnlyAndColor(DoGrid, dReadOnlyGrid, DoMei, dReadOnlyMei, "");
        }

        /// <summary>
        /// Picks pull-down candidates from a field list. A unit is kept when its name contains
        /// NAME, CODE, BUMO, BUNR, ORDER, DATE, HOKAN, NOUBA or VENDOR, or equals SIGNAL, SEIBAN,
        /// CUST or EIGYOU. It is excluded when it is a key of Sql.IDTbls or is SORTORDER, INPUTDATE
        /// or COUNTORDER. E.g. CODE, QTY, INPUTDATE, CUSTNAME give "CODE,CUSTNAME" when neither
        /// kept name is in IDTbls.
        /// </summary>
        public string MakeDefPullDownList(string _GrdFieldStr) {
            string GrdFieldStr;
            string HINTtext = "";

            GrdFieldStr = _GrdFieldStr;
            
            // The body runs at least once, even for an empty input.
            do {
                string unitStr = Messenger.CutStr(ref GrdFieldStr);

                if (unitStr.Contains("NAME") || unitStr.Contains("CODE") || unitStr.Contains("BUMO") || unitStr.Contains("BUNR") || unitStr.Contains("ORDER") || unitStr.Contains("DATE") || unitStr.Contains("HOKAN") || unitStr.Contains("NOUBA") || unitStr.Contains("VENDOR") || TextExtensions.In(unitStr, "SIGNAL", "SEIBAN", "CUST", "EIGYOU")) {
                    if (!Sql.IDTbls.ContainsKey(unitStr) && TextExtensions.NotIn(unitStr, "SORTORDER", "INPUTDATE", "COUNTORDER")) {
                        HINTtext = HINTtext + "," + unitStr;
                    }
                }
            } while (TextExtensions.isNotNull(GrdFieldStr));
            // Drops the comma added before the first kept unit.
            HINTtext = Messenger.RemoveStart(HINTtext, 1);
            return HINTtext;
        }

        private void UpdateFrozenColumn() {
            // Returns when there are no columns or when no column exists at index FixCol.
            if (this.Grid.ColumnCount == 0 || this.Grid.ColumnCount <= this.FixCol) { return; }
            // DataGridView also freezes every column to the left of a frozen one in display order.
            // So while ExtraFrozenCount is positive, FixCol + 1 columns stay fixed; otherwise
            // column FixCol is unfrozen.
            if (this.ExtraFrozenCount > 0) {
                this.Grid.Columns[this.FixCol].Frozen = true;
            }
            else {
                this.Grid.Columns[this.FixCol].Frozen = false;
            }
        }

        /// <summary>
        /// Sets widths for editable columns only, and read-only columns keep theirs. The bases are
        /// 50 for integer fields, 60 for INPUTDATE and INPUTUSER, and 150 for names containing NAME
        /// but not DESNAME. Other columns use their displayed-cell preferred width, but never less
        /// than the header's.
        /// </summary>
        private void AdjustColumnWidths(DataGridView myGrid) {
            foreach (DataGridViewColumn col in myGrid.Columns) {
                int v = 1920;
                // sr scales widths to the primary screen against a 1920-pixel-wide screen; e.g. a
                // 1280 screen gives about 0.667, so a 150 base becomes 100.
                double sr = (double)Screen.PrimaryScreen.Bounds.Width / (double)v;
                if (!col.ReadOnly) {
                    var colW = 0;
                    // The field type comes from the Database table column whose name equals the
                    // grid column's DataPropertyName.
                    if (Sql.GetFieldType(this.Database.Table.Columns[col.DataPropertyName]) == AppGlobals.TFieldType.ftInteger) {
                        colW = 50;
                    }
                    else if (TextExtensions.In(col.DataPropertyName, "INPUTDATE", "INPUTUSER")) {
                        colW = 60;
                    }
                    else if (col.DataPropertyName.Contains("NAME") && !col.DataPropertyName.Contains("DESNAME")) {
                        colW = 150;
                    }
                    else {
                        colW = col.GetPreferredWidth(DataGridViewAutoSizeColumnMode.DisplayedCells, true);
                        // Mono leaves the header cell out of the displayed cells; .NET counts it.
                        colW = Math.Max(colW, col.HeaderCell.PreferredSize.Width);
                    }
                    colW = (int)(colW * sr);
                    // The 40-pixel floor for filter header columns is applied after scaling, so it
                    // still holds on narrow screens.
                    if (col.HeaderCell is FilterHeaderCell && colW < 40) {
                        colW = 40;
                    }
                    col.Width = colW;
                }
            }
        }

    }
}

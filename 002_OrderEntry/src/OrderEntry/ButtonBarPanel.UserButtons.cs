/*
 * Keeps a list of drop-down names in a NumberSettings string, and runs three editable grids whose
 * rows are stored as keyed records in the ContTbl table under the sections TXMENU, ENVTEIKUSERSQL
 * and ENVYOBIDASI. For each grid, a form-load handler first stores its WHERE fragment in a field
 * (PendingSql, LastStatus or ErrorText), then builds the columns once, then binds the rows that
 * fragment selects. Saving runs in one DbConnection transaction: it removes the section's stored
 * rows and inserts one record per filled grid row, with entry keys numbered by row index. The
 * user-button save also carries linked rows across the renumbering through temporary "_OLD" keys.
 * Row deletions reach the database at once, outside any transaction, and the name editor writes
 * ScratchNames back after each add or remove.
 */
using AlneNix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
namespace OrderEntry {
    public partial class ButtonBarPanel : WeifenLuo.WinFormsUI.Docking.DockContent {


        /// <summary>
        /// Joins ScratchNames with ";" and stores the result after an "=" in the NumberSettings
        /// property that Set selects. The part before "=" is whatever messenger.CutStr("=") returns
        /// from the old setting. A null Set is handled as DDListDesName, the same default
        /// IsNameDuplicate uses. A Set matching none of the seven names leaves every setting
        /// unchanged. Callers run FillDDListItems afterwards so the drop-down shows the new list.
        /// </summary>
        private void UpdateDropDownList() {

            // Each name is prefixed with ";" and RemoveStart then strips the leading one:
            // ["A1","A2"] gives ";A1;A2" and then "A1;A2".
            string stc = "";
            foreach (string stm in ScratchNames) {
                stc = stc + ";" + stm;
            }
            stc = TextExtensions.RemoveStart(stc, ";");

            // The seven branches differ only in which property they read and write back.
            if (Set == null || Set == DropDownNames.DDListDesName) {
                string st9 = NumberSettings.DDListDesName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListDesName = stv + "=" + stc;
            } else if (Set == DropDownNames.DDListGenpName) {
                string st9 = NumberSettings.DDListGenpName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListGenpName = stv + "=" + stc;
            } else if (Set == DropDownNames.DDListKensName) {
                string st9 = NumberSettings.DDListKensName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListKensName = stv + "=" + stc;
            } else if (Set == DropDownNames.DDListNouhName) {
                string st9 = NumberSettings.DDListNouhName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListNouhName = stv + "=" + stc;
            } else if (Set == DropDownNames.DDListSkyuName) {
                string st9 = NumberSettings.DDListSkyuName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListSkyuName = stv + "=" + stc;
            } else if (Set == DropDownNames.DDListSActPrintName) {
                string st9 = NumberSettings.DDListSActPrintName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListSActPrintName = stv + "=" + stc;
            } else if (Set == DropDownNames.DDListRActPrintName) {
                string st9 = NumberSettings.DDListRActPrintName;
                string stv = messenger.CutStr("=", ref st9, false);
                NumberSettings.DDListRActPrintName = stv + "=" + stc;
            }
        }

        // ==================================================
        // 追加ボタンクリック時 
        // ==================================================
        // 
        //   入力データに不備があれば登録中止 
        private void OnAddClick(object sender, EventArgs e) {

            // An empty name box skips the insert, but the list is still written back, the
            // drop-down refilled and both boxes cleared.
            if (TextExtensions.isNotNull(UserBtnNameBox.Text)) {

                int ca;
                string sta = UserBtnNameBox.Text;
                // stb receives what messenger.CutStr yields for ":" from the typed name; only that
                // part is checked against the selected prefix below.
                string stb = messenger.CutStr(":", ref sta, false);

                string stv;
                string std;
                // The return value of GetDDListSelection replaces whatever it wrote to its out
                // parameter stv; std is not used afterwards.
                stv = GetDDListSelection(out stv, out std);

                // The first stv.Length characters of stb must equal the selected prefix stv. With
                // stv "AB", "AB12" passes, while "AC12" shows the two messages and returns before
                // the list changes.
                if (TextExtensions.Substr(stb, 0, stv.Length) != stv) {
                    messenger.MsgS(MessageTranslator.TransMsg(29346) 
                             + "\r\n" + MessageTranslator.TransMsg(29347), null, null);
                    return;
                }
                // ca is the index of the highest existing entry with this prefix. The new name
                // goes directly after it, so entries sharing a prefix stay together in the list
                // (an empty list takes it as its first entry).
                FindMaxSequence(stv, out ca);

                ScratchNames.Insert(Math.Min(ca + 1, ScratchNames.Count), UserBtnNameBox.Text);
            }
            // This runs even when nothing was inserted, so a click with an empty name still
            // rewrites the setting from ScratchNames.
            UpdateDropDownList();
            FillDDListItems();
            UserBtnNameBox.Text = "";
            UserBtnKindBox.Text = "";
        }

        /// <summary>
        /// Returns true when the code part of stk (what CutStr yields for ":") equals the first
        /// column of any row that NumberSettings.getDataSetForDDListName returns for the table and
        /// column chosen by set. OnRemoveClick uses this to refuse removing a name that is still
        /// referenced. For DDListGenpName the customer table is searched only if the section table
        /// had no match. DDListSActPrintName and DDListRActPrintName select no table or column
        /// here.
        /// </summary>
        private bool IsNameDuplicate(ConfigItem set, string stk) {

            string stc = stk;
            bool f = false;

            string std = "";
            string stt = "";
            string sts = "";

            string stm = stc;
            stc = messenger.CutStr(":", ref stm, false);

            if (set == null || set == DropDownNames.DDListDesName) {
                stt = AppStartup.SectTbl;
                std = "DESNAME";
            } else if (set == DropDownNames.DDListGenpName) {
                stt = AppStartup.SectTbl;
                sts = AppStartup.CustTbl;
                std = "DESNAMEGENP";
            } else if (set == DropDownNames.DDListKensName) {
                stt = AppStartup.ItemTbl;
                std = "KDESNAME";
            } else if (set == DropDownNames.DDListNouhName) {
                stt = AppStartup.CustTbl;
                std = "DESNAME";
            } else if (set == DropDownNames.DDListSkyuName) {
                stt = AppStartup.CustTbl;
                std = "DESNAMESKYU";
            }

            // The lambda captures stc and std, so each call varies only the table name. It
            // compares rw[0] as a string and stops at the first match.
            Func<string, bool> substKokyaku = delegate (string s) {
                bool fu = false;
                DataSet s4 = NumberSettings.getDataSetForDDListName(s, std);

                foreach (DataRow rw in s4.Tables[0].Rows) {
                    if (rw[0].ToString() == stc) {
                        fu = true;
                        break;
                    }
                }

                return fu;
            };

            if (TextExtensions.isNotNull(stt)) {
                f = substKokyaku(stt);
            }

            // The second lookup runs only when sts was set (the DDListGenpName case) and the first
            // lookup found nothing.
            if (TextExtensions.isNotNull(sts) && !f) {
                f = substKokyaku(sts);
            }

            return f;
        }

        /// <summary>
        /// The checks run in order: a name must be selected, IsNameDuplicate must not report it in
        /// use, and the user must confirm. Any failure returns before ScratchNames is touched.
        /// </summary>
        private void OnRemoveClick(object sender, EventArgs e) {

            if (TextExtensions.isNull(UserBtnKindBox.Text)) {
                messenger.MsgS(MessageTranslator.TransMsg(29348), null, null);
                return;
            }

            if (IsNameDuplicate(Set, UserBtnKindBox.Text)) {
                messenger.MsgS(MessageTranslator.TransMsg(29349), null, null);
                return;
            }

            if (messenger.MsgDlg(MessageTranslator.TransMsg(29350) + UserBtnKindBox.Text, null) == false) {
                return;
            }

            // List.Remove drops only the first exact match of the full text, including the part
            // after ":". If nothing matches, the list is unchanged but is still written back.
            ScratchNames.Remove(UserBtnKindBox.Text);
            UpdateDropDownList();
            FillDDListItems();
            UserBtnNameBox.Text = "";
            UserBtnKindBox.Text = "";
        }

        /// <summary>
        /// Columns are created only while the grid has none, so later calls just empty the rows and
        /// re-run sizing. Three text columns bound to STRVAL, TEXTVAL and ENTRY are made first.
        /// Then a combo column bound to USERID is inserted at SlotOneValue, and SlotTwoValue and
        /// SlotThreeValue are reassigned to match the shift.
        /// </summary>
        private void InitUserButtonGrid() {

            // The binding source is emptied first, so the grid holds no bound rows when they are
            // cleared.
            UserBtnBindingSource.DataSource = null;
            GridUserBtn.Rows.Clear();
            if (GridUserBtn.ColumnCount == 0) {

                GridUserBtn.DataSource = null;

                GridUserBtn.ColumnCount = 3;  // まず最初に分かっている数だけ設定しておく 

                SlotTwoValue = 1;
                SlotThreeValue = 2;

                GridUserBtn.Columns[StateCodeB].HeaderText = MessageTranslator.TransMsg(10642);
                GridUserBtn.Columns[SlotTwoValue].HeaderText = MessageTranslator.TransMsg(29351);
                GridUserBtn.Columns[SlotThreeValue].HeaderText = MessageTranslator.TransMsg(43557);
                GridUserBtn.Columns[StateCodeB].DataPropertyName = "STRVAL";
                GridUserBtn.Columns[SlotTwoValue].DataPropertyName = "TEXTVAL";
                GridUserBtn.Columns[SlotThreeValue].DataPropertyName = "ENTRY";

                DataGridViewComboBoxColumn clm = new DataGridViewComboBoxColumn();
                clm.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;  //ヘッダーの横位置調整
                clm.FlatStyle = FlatStyle.Flat;
                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                clm.FlatStyle = FlatStyle.Flat;
                clm.Resizable = DataGridViewTriState.True;

                // Insert, rather than Add, places the user column at index SlotOneValue among the
                // existing columns.
                GridUserBtn.Columns.Insert(SlotOneValue, clm);

                GridUserBtn.Columns[SlotOneValue].DataPropertyName = "USERID";
                GridUserBtn.Columns[SlotOneValue].HeaderText = MessageTranslator.TransMsg(29352);

                // MakeDDList fills the combo's choices from ALL, the groups and the users, so a
                // loaded USERID shows only if it is one of those values.
                MakeDDList(ref clm); // 対象者DDLの設定

                SlotTwoValue = 2; //項目が一つ追加されているので右に一つずれる
                SlotThreeValue = 3;

                GridUserBtn.Columns[StateCodeB].Width = 100;
                GridUserBtn.Columns[SlotOneValue].Width = 120;
                // The ENTRY column holds each row's stored key. It is hidden and read-only, but
                // the save and delete handlers read it to find the row's records, and the save
                // writes the new key back into it.
                GridUserBtn.Columns[SlotThreeValue].Width = 1;
                GridUserBtn.Columns[SlotThreeValue].ReadOnly = true;
                GridUserBtn.Columns[SlotThreeValue].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
                GridUserBtn.Columns[SlotThreeValue].Visible = false;

                // The binding is attached only after every column carries its DataPropertyName, so
                // the loaded table's STRVAL, TEXTVAL, ENTRY and USERID fields fill these columns.
                GridUserBtn.DataSource = UserBtnBindingSource;
            }

            // Sizing uses SlotTwoValue, so it must run after SlotTwoValue has been moved to its final index.
            ResizeUserButtonGrid();
        }

        /// <summary>
        /// Passes the index of the TEXTVAL column to SharedState.Vocabulary.SetGridWidth. After
        /// InitUserButtonGrid has built the columns, that index is 2.
        /// </summary>
        private void ResizeUserButtonGrid() {

            SharedState.Vocabulary.SetGridWidth(GridUserBtn, SlotTwoValue, 0);
        }

        /// <summary>
        /// Builds the TEIKUSERSQL grid the same way as InitUserButtonGrid, using StateCodeC and the
        /// Mode fields as column indexes. ResizeTeikUserSqlGrid reads ModeTwoValue, so it runs only
        /// after those fields have been shifted.
        /// </summary>
        private void InitTeikUserSqlGrid() {

            TeikUserSqlBindingSource.DataSource = null;
            GridTeikUserSql.Rows.Clear();
            if (GridTeikUserSql.ColumnCount == 0) {

                GridTeikUserSql.DataSource = null;

                GridTeikUserSql.ColumnCount = 3;  // まず最初に分かっている数だけ設定しておく 

                ModeTwoValue = 1;
                ModeThreeValue = 2;

                GridTeikUserSql.Columns[StateCodeC].HeaderText = MessageTranslator.TransMsg(46263);
                GridTeikUserSql.Columns[ModeTwoValue].HeaderText = MessageTranslator.TransMsg(46264);
                GridTeikUserSql.Columns[ModeThreeValue].HeaderText = MessageTranslator.TransMsg(43557);
                GridTeikUserSql.Columns[StateCodeC].DataPropertyName = "STRVAL";
                GridTeikUserSql.Columns[ModeTwoValue].DataPropertyName = "TEXTVAL";
                GridTeikUserSql.Columns[ModeThreeValue].DataPropertyName = "ENTRY";

                DataGridViewComboBoxColumn clm = new DataGridViewComboBoxColumn();
                clm.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;  //ヘッダーの横位置調整
                clm.FlatStyle = FlatStyle.Flat;
                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                clm.FlatStyle = FlatStyle.Flat;
                clm.Resizable = DataGridViewTriState.True;

                GridTeikUserSql.Columns.Insert(ModeOneValue, clm);

                GridTeikUserSql.Columns[ModeOneValue].DataPropertyName = "USERID";
                GridTeikUserSql.Columns[ModeOneValue].HeaderText = MessageTranslator.TransMsg(29352);

                MakeDDList(ref clm); // 対象者DDLの設定

                ModeTwoValue = 2; //項目が一つ追加されているので右に一つずれる
                ModeThreeValue = 3;

                GridTeikUserSql.Columns[StateCodeC].Width = 100;
                GridTeikUserSql.Columns[ModeOneValue].Width = 120;
                GridTeikUserSql.Columns[ModeThreeValue].Width = 1;
                GridTeikUserSql.Columns[ModeThreeValue].ReadOnly = true;
                GridTeikUserSql.Columns[ModeThreeValue].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
                GridTeikUserSql.Columns[ModeThreeValue].Visible = false;

                GridTeikUserSql.DataSource = TeikUserSqlBindingSource;
            }

            ResizeTeikUserSqlGrid();
        }

        private void ResizeTeikUserSqlGrid() {

            SharedState.Vocabulary.SetGridWidth(GridTeikUserSql, ModeTwoValue, 0);
        }

        //DDLに対象者IDをセット
        public void MakeDDList(ref DataGridViewComboBoxColumn clm) {

            // Items are cleared because a combo column cannot use its Items list and a DataSource
            // together.
            clm.Items.Clear();

            // One MngeData2 reader serves both queries. A true result from GetSQL is treated as a
            // current row, so the do/while reads that row before Next advances, and Next returning
            // false ends the block.
            MngeData2 aa = new MngeData2(AppStartup.ReportDb);
            DataTable dt = new DataTable();
            dt.Columns.Add("VV", typeof(String));
            dt.Columns.Add("DD", typeof(String));
            DataRow dr = dt.NewRow();
            // ALL comes first in the list and is also the value the RowAdded handlers put into new
            // rows.
            dr["VV"] = "ALL";
            dr["DD"] = "ALL";
            dt.Rows.Add(dr);

            string SQLStr1 = "select ENTRY,TEXTVAL from " + AppStartup.MngeTbl + 
                                 " where USERID = " + DbConnection.QuoteValue("ALL") + 
                                   " and SECTION = " + DbConnection.QuoteValue("GROUPS".ToUpper()) + 
                                   " and CKEY = " + DbConnection.QuoteValue("NONE") + " ORDER BY ENTRY";

            if (aa.GetSQL(SQLStr1, false, null) == true) {

                do {
                    dr = dt.NewRow();
                    dr["VV"] = aa.Entry;
                    dr["DD"] = aa.TextVal;
                    dt.Rows.Add(dr);
                } while (aa.Next());
            }

            string SQLStr = "select ENTRY,STRVAL from " + AppStartup.MngeTbl + 
                                " where USERID = " + DbConnection.QuoteValue("ALL") + 
                                  " and SECTION = " + DbConnection.QuoteValue("USERS".ToUpper()) + 
                                  " and CKEY = " + DbConnection.QuoteValue("NONE") + " ORDER BY ENTRY";

            if (aa.GetSQL(SQLStr, false, null) == true) {

                do {
                    dr = dt.NewRow();
                    dr["VV"] = aa.Entry;
                    dr["DD"] = aa.StrVal;
                    dt.Rows.Add(dr);
                } while (aa.Next());
            }

            // AcceptChanges marks the built rows unchanged before the table becomes the column's
            // source.
            dt.AcceptChanges();

            clm.DataSource = dt;
            clm.ValueMember = "VV";
            clm.DisplayMember = "DD";
        }

        /// <summary>
        /// PendingSql must already be set by OnUserButtonFormLoad, because it is pasted between the
        /// table name and the ORDER BY. If GetSQL fails, the binding source keeps its previous
        /// data, which is null after InitUserButtonGrid. Both change flags are reset so that
        /// loading does not count as an edit.
        /// </summary>
        private void LoadUserButtons() {

            UserBtnChanged = false;
            ContData a = new ContData();
            if (a.GetSQL("select * from " + AppStartup.ContTbl + PendingSql + " order by STRVAL", false, null) == true) {
                UserBtnBindingSource.DataSource = a.Table;
            }
            GridUserBtn.Changed = false;
        }

        /// <summary>
        /// Works like LoadUserButtons, but is driven by the LastStatus fragment from
        /// OnTeikUserSqlFormLoad.
        /// </summary>
        private void LoadTeikUserSql() {

            TeikUserSqlChanged = false;
            ContData a = new ContData();
            if (a.GetSQL("select * from " + AppStartup.ContTbl + LastStatus + " order by STRVAL", false, null) == true) {
                TeikUserSqlBindingSource.DataSource = a.Table;
            }
            GridTeikUserSql.Changed = false;
        }

        /// <summary>
        /// Only rows with INTVAL 0 are shown. The save handler also relies on INTVAL 2 rows under
        /// the same USERBUTTON keys and on COLORUSERBUTTON rows. The LIKE pattern only matches keys
        /// that start with USERBUTTON, so it leaves the COLOR rows out.
        /// </summary>
        private void OnUserButtonFormLoad(object sender, EventArgs e) {

            PendingSql = " where SECTION=" + DbConnection.QuoteValue("TXMENU") + 
                          " and ENTRY like " + DbConnection.QuoteValue("USERBUTTON%") + 
                          " and INTVAL=0";

            // The fragment must be set before InitUserButtonGrid and LoadUserButtons run, since
            // loading concatenates it into the query.
            InitUserButtonGrid();

            LoadUserButtons();
        }

        private void OnTeikUserSqlFormLoad(object sender, EventArgs e) {

            LastStatus = " where SECTION=" + DbConnection.QuoteValue("ENVTEIKUSERSQL") +
                             " and ENTRY like " + DbConnection.QuoteValue("TEIKUSERSQL%") +
                             " and INTVAL=0";

            InitTeikUserSqlGrid();

            LoadTeikUserSql();
        }

        /// <summary>
        /// Rewrites the TXMENU user-button records from the grid in one transaction. Every INTVAL 0
        /// row is replaced. Each button's INTVAL 2 and COLOR rows are first parked under an "_OLD"
        /// key and then moved onto the button's new key, so they follow the button when row
        /// positions change. Example: a button stored as USERBUTTON3 and now in row 0 has those
        /// rows renamed to USERBUTTON3_OLD and COLORUSERBUTTON3_OLD, then to USERBUTTON0 and
        /// COLORUSERBUTTON0.
        /// </summary>
        public void BtnUserBtnTouroku_Click(object sender, EventArgs e) {

            try {

                string stv = "";
                // Validate and EndEdit commit a cell that is still being edited, so the loop below
                // reads its final value.
                base.Validate();
                GridUserBtn.EndEdit();

                // The steps are: drop "_OLD" rows left by the previous save, delete the INTVAL 0
                // rows, append "_OLD" to the remaining INTVAL 2 and COLOR keys, then insert and
                // relink row by row. The order matters: renaming before the leftover delete would
                // delete the rows that were just parked.
                DbConnection.BeginTrans(MessageTranslator.TransMsg(29353), true);

                // "_OLD"データをまず削除
                DbAccess.ExeSQL("delete from " + AppStartup.ContTbl + 
                              " where SECTION=" + DbConnection.QuoteValue("TXMENU") + 
                              " and ENTRY like " + DbConnection.QuoteValue("USERBUTTON%") +
                              " and ENTRY like " + DbConnection.QuoteValue(@"%\_OLD") + 
                                                   " escape " + DbConnection.QuoteValue(@"\") + 
                              " and INTVAL=2");
                // Unlike the USERBUTTON delete above it, this one has no INTVAL condition, so
                // every parked COLOR row goes. The "\" escape makes "_" literal; without it, "_"
                // matches any one character and "%_OLD" would also match any entry of four or more
                // characters ending in OLD.
                DbAccess.ExeSQL("delete from " + AppStartup.ContTbl + 
                              " where SECTION=" + DbConnection.QuoteValue("TXMENU") +
                              " and ENTRY like " + DbConnection.QuoteValue("COLORUSERBUTTON%") +
                              " and ENTRY like " + DbConnection.QuoteValue(@"%\_OLD") + 
                                                   " escape " + DbConnection.QuoteValue(@"\"));

                // 現在のデータを削除
                DbAccess.ExeSQL("delete " + AppStartup.ContTbl + 
                              " where SECTION=" + DbConnection.QuoteValue("TXMENU") +
                              " and ENTRY like " + DbConnection.QuoteValue("USERBUTTON%") +
                              " and INTVAL=0");

                // 既存データのキーに_OLDを付ける
                DbAccess.ExeSQL("update " + AppStartup.ContTbl + 
                              " set ENTRY=ENTRY" + DbConnection.SQL.Joint() + DbConnection.QuoteValue("_OLD") + DbConnection.SetInputDate(false) +
                              " where SECTION=" + DbConnection.QuoteValue("TXMENU") + 
                              " and ENTRY like " + DbConnection.QuoteValue("USERBUTTON%") +
                              " and ENTRY not like " + DbConnection.QuoteValue(@"%\_OLD") + 
                                                       " escape " + DbConnection.QuoteValue(@"\") +
                              " and INTVAL=2");
                // The "not like '%\_OLD'" condition keeps keys that already carry the suffix from
                // getting a second one.
                DbAccess.ExeSQL("update " + AppStartup.ContTbl + 
                              " set ENTRY=ENTRY" + DbConnection.SQL.Joint() + DbConnection.QuoteValue("_OLD") + DbConnection.SetInputDate(false) +
                              " where SECTION=" + DbConnection.QuoteValue("TXMENU") +
                              " and ENTRY like " + DbConnection.QuoteValue("COLORUSERBUTTON%") +
                              " and ENTRY not like " + DbConnection.QuoteValue(@"%\_OLD") + 
                                                       " escape " + DbConnection.QuoteValue(@"\"));

                // 書き込み
                ContData b = new ContData();
                TContRc cont = new TContRc();

                // STATIC初期化
                cont.UserID = AppGlobals.MyUserID.ToUpper();
                cont.Section = "TXMENU";

                if (cont.UserID == "ALL") {
                    cont.GroupLevel = 0;
                } else if (cont.UserID == AppGlobals.MyGroupID) {
                    cont.GroupLevel = AppGlobals.MyGroupLevel;
                } else if (cont.UserID == AppGlobals.MyUserID) {
                    cont.GroupLevel = AppGlobals.MaxDataCount99;
                } else {
                    cont.GroupLevel = AppGlobals.MyGroupLevel;  // 指定しきれなかった場合
                }

                // Section, CKey, IntVal and FloatVal are set once and shared by every inserted
                // record. The loop overwrites the other fields of the reused record before each
                // insert.
                cont.CKey = "NONE";
                cont.IntVal = 0;
                cont.FloatVal = 0;

                for (int row = 0; row < GridUserBtn.RowCount; row++) {

                    cont.StrVal = "";

                    // Keys follow grid position, so each save renumbers the buttons in display
                    // order. A row with an empty caption is skipped but still uses up its number:
                    // captions only in rows 0 and 2 give USERBUTTON0 and USERBUTTON2.
                    cont.Entry = "USERBUTTON" + row.ToString();

                    string st1 = GridUserBtn.GetGridStr(SlotOneValue, row, true);
                    // The selected USERID goes through DbAccess.GetGroupCode, and the group level
                    // is then looked up from that code. Each row's owner and level therefore come
                    // from its combo value.
                    string sti = DbAccess.GetGroupCode(AppStartup.ReportDb, st1);

                    cont.UserID = sti;
                    cont.GroupLevel = DbAccess.GetGroupLevel(AppStartup.ReportDb, cont.UserID);

                    cont.StrVal = GridUserBtn.GetGridStr(StateCodeB, row, true);
                    cont.TextVal = GridUserBtn.GetGridStr(SlotTwoValue, row, true);
                    // stv is read before the hidden cell is overwritten below, so it still holds
                    // the key the row had when it was loaded or last saved.
                    stv = GridUserBtn.GetGridStr(SlotThreeValue, row, true);

                    // Rows with an empty caption are not stored. Their parked "_OLD" rows stay
                    // until the start of the next save deletes them.
                    if (TextExtensions.isNotNull(cont.StrVal)){

                        b.Insert(cont);

                        // 更新と同時に、新規レコードで強制再表示させる
                        GridUserBtn.Rows[row].Cells[SlotThreeValue].Value = cont.Entry;

                        // A row added since the last load or save has no key, so nothing is
                        // relinked for it. Otherwise the two updates move the parked INTVAL 2 row
                        // and the COLOR row onto the new key and copy the caption into their
                        // STRVAL and TEXTVAL respectively.
                        if (TextExtensions.isNotNull(stv)) {

                            // 旧キーデータを新規キーデータで更新する
                            DbAccess.ExeSQL("update " + AppStartup.ContTbl + 
                                          " set ENTRY=" + DbConnection.QuoteValue(cont.Entry) +
                                            ",STRVAL=" + DbConnection.QuoteValue(cont.StrVal) + DbConnection.SetInputDate(false) +
                                          " where SECTION=" + DbConnection.QuoteValue("TXMENU") + 
                                          " and ENTRY=" + DbConnection.QuoteValue(stv + "_OLD") +
                                          " and INTVAL=2");
                            DbAccess.ExeSQL("update " + AppStartup.ContTbl + 
                                          " set ENTRY=" + DbConnection.QuoteValue("COLOR" + cont.Entry) +
                                            ",TEXTVAL=" + DbConnection.QuoteValue(cont.StrVal) + DbConnection.SetInputDate(false) +
                                          " where SECTION=" + DbConnection.QuoteValue("TXMENU") +
                                          " and ENTRY=" + DbConnection.QuoteValue("COLOR" + stv + "_OLD"));
                        }
                    }
                }

                // This is reached only when no exception occurred; after a rollback,
                // UserBtnChanged keeps its value.
                UserBtnChanged = false;
                GridUserBtn.EndEdit();

                DbConnection.EndTrans(MessageTranslator.TransMsg(29353));

            } catch (System.Exception ex) { 

                // Any exception, whether from SQL or from grid access, rolls back the deletes,
                // renames and inserts together.
                DbConnection.RBTransErr(MessageTranslator.TransMsg(29353), ex);
            }
        }

        /// <summary>
        /// Rewrites the ENVTEIKUSERSQL records from the grid after a duplicate check. Captions are
        /// compared upper-cased, so "abc" and "ABC" count as the same; the first repeat shows the
        /// message with that value and nothing is written. There is no "_OLD" relinking here:
        /// INTVAL 0 rows are deleted and reinserted as TEIKUSERSQL0, TEIKUSERSQL1 and so on, by row
        /// index.
        /// </summary>
        public void BtnTeikUserSqlTouroku_Click(object sender, EventArgs e) {

            // 入力重複チェック
            List<string> li = new List<string>();

            for (int row = 0; row < GridTeikUserSql.RowCount; row++) {
                string st = GridTeikUserSql.GetGridStr(StateCodeC, row, true).ToUpper();
                if (li.Contains(st) == false) {
                    li.Add(st);
                } else {
                    messenger.MsgS(MessageTranslator.TransMsg(46265) + "\r\n" 
                                 + MessageTranslator.TransMsg(46262) + st, null, null);
                    return;
                }
            }


            try {

                base.Validate();
                GridTeikUserSql.EndEdit();

                DbConnection.BeginTrans(MessageTranslator.TransMsg(29353), true);

                // Only INTVAL 0 rows are removed; other rows under these keys in the section stay.
                DbAccess.ExeSQL("delete " + AppStartup.ContTbl + 
                              " where SECTION=" + DbConnection.QuoteValue("ENVTEIKUSERSQL") +
                              " and ENTRY like " + DbConnection.QuoteValue("TEIKUSERSQL%") + 
                              " and INTVAL=0");

                ContData b = new ContData();
                TContRc cont = new TContRc();

                // STATIC初期化
                cont.UserID = AppGlobals.MyUserID.ToUpper();
                cont.Section = "ENVTEIKUSERSQL";

                if (cont.UserID == "ALL") {
                    cont.GroupLevel = 0;
                } else if (cont.UserID == AppGlobals.MyGroupID) {
                    cont.GroupLevel = AppGlobals.MyGroupLevel;
                } else if (cont.UserID == AppGlobals.MyUserID) {
                    cont.GroupLevel = AppGlobals.MaxDataCount99;
                } else {
                    cont.GroupLevel = AppGlobals.MyGroupLevel;  // 指定しきれなかった場合
                }

                cont.CKey = "NONE";
                cont.IntVal = 0;
                cont.FloatVal = 0;

                for (int row = 0; row < GridTeikUserSql.RowCount; row++) {

                    cont.StrVal = "";

                    // As in the user-button save, the key number is the grid row index, whether or
                    // not earlier rows were skipped.
                    cont.Entry = "TEIKUSERSQL" + row.ToString();

                    string st1 = GridTeikUserSql.GetGridStr(SlotOneValue, row, true);
                    string sti = DbAccess.GetGroupCode(AppStartup.ReportDb, st1);

                    cont.UserID = sti;
                    cont.GroupLevel = DbAccess.GetGroupLevel(AppStartup.ReportDb, cont.UserID);

                    cont.StrVal = GridTeikUserSql.GetGridStr(StateCodeC, row, true);
                    cont.TextVal = GridTeikUserSql.GetGridStr(ModeTwoValue, row, true);
                    GridTeikUserSql.GetGridStr(ModeThreeValue, row, true);

                    if (TextExtensions.isNotNull(cont.StrVal)){

                        b.Insert(cont);

                        // 更新と同時に、新規レコードで強制再表示させる
                        GridTeikUserSql.Rows[row].Cells[ModeThreeValue].Value = cont.Entry;
                    }
                }

                // This is reached only after every insert has succeeded; an exception leaves the
                // flag and the hidden keys as the loop left them.
                TeikUserSqlChanged = false;
                GridTeikUserSql.EndEdit();

                DbConnection.EndTrans(MessageTranslator.TransMsg(29353));

            } catch (System.Exception ex) { 

                DbConnection.RBTransErr(MessageTranslator.TransMsg(29353), ex);
            }
        }

        /// <summary>
        /// Deletes the selected button's records immediately, outside the save transaction. This
        /// removes every TXMENU row whose key equals the hidden key or "COLOR" plus that key,
        /// whatever its INTVAL. The grid row is removed only after the SQL call.
        /// </summary>
        private void DeleteUserButton(object sender, EventArgs e) {

            if (GridUserBtn.CurrentRow == null) {
                messenger.MsgS(MessageTranslator.TransMsg(28241), null, null);
                return;
            }

            if (messenger.MsgDlg(MessageTranslator.TransMsg(29354), null) == false) {
                return;
            }

            string st = GridUserBtn.GetGridStr(SlotThreeValue, GridUserBtn.CurrentRow.Index, true);
            DbAccess.ExeSQL("delete from " + AppStartup.ContTbl + 
                          " where SECTION=" + DbConnection.QuoteValue("TXMENU") +
                          " and (ENTRY=" + DbConnection.QuoteValue(st) +
                              " or ENTRY=" + DbConnection.QuoteValue("COLOR" + st) + ")");
            GridUserBtn.Rows.Remove(GridUserBtn.CurrentRow);
        }

        /// <summary>
        /// Works like DeleteUserButton, but in section ENVTEIKUSERSQL and keyed by the
        /// ModeThreeValue column.
        /// </summary>
        private void DeleteTeikUserSql(object sender, EventArgs e) {

            if (GridTeikUserSql.CurrentRow == null) {
                messenger.MsgS(MessageTranslator.TransMsg(28241), null, null);
                return;
            }

            if (messenger.MsgDlg(MessageTranslator.TransMsg(29354), null) == false) {
                return;
            }

            string st = GridTeikUserSql.GetGridStr(ModeThreeValue, GridTeikUserSql.CurrentRow.Index, true);
            DbAccess.ExeSQL("delete from " + AppStartup.ContTbl + 
                          " where SECTION=" + DbConnection.QuoteValue("ENVTEIKUSERSQL") +
                          " and (ENTRY=" + DbConnection.QuoteValue(st) +
                              " or ENTRY=" + DbConnection.QuoteValue("COLOR" + st) + ")");
            GridTeikUserSql.Rows.Remove(GridTeikUserSql.CurrentRow);
        }

        /// <summary>
        /// Any cell change sets both flags. If the caption is emptied on a row that already has a
        /// stored key, the user is warned and the caption is reloaded from the TXMENU row with that
        /// key. Both checks read the current row rather than the event's row index.
        /// </summary>
        private void OnUserButtonCellValueChanged(object sender, DataGridViewCellEventArgs e) {

            UserBtnChanged = true;
            userbtnchanged = true;

            if (GridUserBtn.CurrentRow == null) {
                return;
            }

            // 文言が空白でキーが入力されている場合
            if (TextExtensions.isNull(GridUserBtn.GetGridStr(StateCodeB, GridUserBtn.CurrentRow.Index, true)) &&
                TextExtensions.isNotNull(GridUserBtn.GetGridStr(SlotThreeValue, GridUserBtn.CurrentRow.Index, true))) {

                messenger.MsgS(MessageTranslator.TransMsg(46980), null, null);

                // 登録済みの文言を読み直す
                string stMemo = DbConnection.GetStr("select STRVAL from " + AppStartup.ContTbl + 
                                              " where SECTION=" + DbConnection.QuoteValue("TXMENU") + 
                                              " and ENTRY=" + DbConnection.QuoteValue(GridUserBtn.GetGridStr(SlotThreeValue, GridUserBtn.CurrentRow.Index, true)));

                // Writing this cell raises the handler again; if the reloaded caption is not
                // empty, the restore branch is not taken a second time.
                GridUserBtn.Rows[GridUserBtn.CurrentRow.Index].Cells[StateCodeB].Value = stMemo;
            }
        }

        /// <summary>
        /// New rows start with ALL, the first entry MakeDDList puts in the combo's list.
        /// </summary>
        private void OnUserButtonRowAdded(object sender, DataGridViewRowEventArgs e) {

            e.Row.Cells[SlotOneValue].Value = "ALL";
        }

        private void OnTeikUserSqlRowAdded(object sender, DataGridViewRowEventArgs e) {

            e.Row.Cells[ModeOneValue].Value = "ALL";
        }

        /// <summary>
        /// A two-column version of InitUserButtonGrid: STRVAL at RetryCount and TEXTVAL at
        /// KindTwoValue, plus the USERID combo inserted at KindOneValue. It has no hidden ENTRY
        /// column, so its records are identified by caption rather than by key.
        /// </summary>
        private void InitYobidasiGrid() {

            YobidasiBindingSource.DataSource = null;
            GridYobidasiBtn.Rows.Clear();
            if (GridYobidasiBtn.ColumnCount == 0) {

                GridYobidasiBtn.DataSource = null;

                GridYobidasiBtn.ColumnCount = 2;  // まず最初に分かっている数だけ設定しておく 

                KindTwoValue = 1;

                GridYobidasiBtn.Columns[RetryCount].HeaderText = MessageTranslator.TransMsg(10642);
                GridYobidasiBtn.Columns[KindTwoValue].HeaderText = MessageTranslator.TransMsg(40605);
                GridYobidasiBtn.Columns[RetryCount].DataPropertyName = "STRVAL";
                GridYobidasiBtn.Columns[KindTwoValue].DataPropertyName = "TEXTVAL";

                DataGridViewComboBoxColumn clm = new DataGridViewComboBoxColumn();
                clm.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;  //ヘッダーの横位置調整
                clm.FlatStyle = FlatStyle.Flat;
                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                clm.FlatStyle = FlatStyle.Flat;
                clm.Resizable = DataGridViewTriState.True;

                GridYobidasiBtn.Columns.Insert(KindOneValue, clm);

                GridYobidasiBtn.Columns[KindOneValue].DataPropertyName = "USERID";
                GridYobidasiBtn.Columns[KindOneValue].HeaderText = MessageTranslator.TransMsg(29352);

                MakeDDList(ref clm); // 対象者DDLの設定

                KindTwoValue = 2; //項目が一つ追加されているので右に一つずれる

                GridYobidasiBtn.Columns[RetryCount].Width = 100;
                GridYobidasiBtn.Columns[KindOneValue].Width = 120;

                GridYobidasiBtn.DataSource = YobidasiBindingSource;
            }

            ResizeYobidasiGrid();
        }

        private void ResizeYobidasiGrid() {

            SharedState.Vocabulary.SetGridWidth(GridYobidasiBtn, KindTwoValue, 0);
        }

        /// <summary>
        /// Needs ErrorText from OnYobidasiFormLoad; otherwise it works like LoadUserButtons.
        /// </summary>
        private void LoadYobidasiButtons() {

            YobidasiBtnChanged = false;
            ContData a = new ContData();
            if (a.GetSQL("select * from " + AppStartup.ContTbl + ErrorText + " order by STRVAL", false, null) == true) {
                YobidasiBindingSource.DataSource = a.Table;
            }
            GridYobidasiBtn.Changed = false;
        }

        private void OnYobidasiFormLoad(object sender, EventArgs e) {

            ErrorText = " where SECTION=" + DbConnection.QuoteValue("ENVYOBIDASI") +
                         " and ENTRY like " + DbConnection.QuoteValue("YOBIDASIBUTTON%") +
                         " and INTVAL=0";

            InitYobidasiGrid();

            LoadYobidasiButtons();
        }

        /// <summary>
        /// Replaces the ENVYOBIDASI records in one transaction with one record per grid row, keyed
        /// YOBIDASIBUTTON plus the row index. Any exception rolls the whole save back.
        /// </summary>
        public void BtnYobidasiBtnTouroku_Click(object sender, EventArgs e) {

            try {

                base.Validate();
                GridYobidasiBtn.EndEdit();

                DbConnection.BeginTrans(MessageTranslator.TransMsg(40606), true);

                // This delete has no INTVAL condition, unlike the load filter, so every
                // YOBIDASIBUTTON row of the section is replaced by the inserted ones.
                DbAccess.ExeSQL("delete " + AppStartup.ContTbl + 
                              " where SECTION=" + DbConnection.QuoteValue("ENVYOBIDASI") +
                              " and ENTRY like " + DbConnection.QuoteValue("YOBIDASIBUTTON%"));

                // 書き込み
                ContData b = new ContData();
                TContRc cont = new TContRc();

                // STATIC初期化
                cont.UserID = AppGlobals.MyUserID.ToUpper();
                cont.Section = "ENVYOBIDASI";

                if (cont.UserID == "ALL") {
                    cont.GroupLevel = 0;
                } else if (cont.UserID == AppGlobals.MyGroupID) {
                    cont.GroupLevel = AppGlobals.MyGroupLevel;
                } else if (cont.UserID == AppGlobals.MyUserID) {
                    cont.GroupLevel = AppGlobals.MaxDataCount99;
                } else {
                    cont.GroupLevel = AppGlobals.MyGroupLevel;  // 指定しきれなかった場合
                }

                cont.CKey = "NONE";
                cont.IntVal = 0;
                cont.FloatVal = 0;

                for (int row = 0; row < GridYobidasiBtn.RowCount; row++) {

                    cont.Entry = "YOBIDASIBUTTON" + row.ToString();

                    string st1 = GridYobidasiBtn.GetGridStr(KindOneValue, row, true);
                    string sti = DbAccess.GetGroupCode(AppStartup.ReportDb, st1);

                    cont.UserID = sti;
                    cont.GroupLevel = DbAccess.GetGroupLevel(AppStartup.ReportDb, cont.UserID);

                    cont.StrVal = GridYobidasiBtn.GetGridStr(RetryCount, row, true);
                    cont.TextVal = GridYobidasiBtn.GetGridStr(KindTwoValue, row, true);

                    // Both caption and TEXTVAL are required here, whereas the other two saves need
                    // only the caption.
                    if (TextExtensions.isNotNull(cont.StrVal) && TextExtensions.isNotNull(cont.TextVal)) {
                        b.Insert(cont);
                    }
                }

                YobidasiBtnChanged = false;

                DbConnection.EndTrans(MessageTranslator.TransMsg(40606));

            } catch (System.Exception ex) { 

                DbConnection.RBTransErr(MessageTranslator.TransMsg(40606), ex);
            }
        }

        /// <summary>
        /// Deletes immediately, outside a transaction, and matches by caption: every YOBIDASIBUTTON
        /// row in the section whose STRVAL equals the selected row's caption is removed. Two grid
        /// rows sharing a caption therefore both lose their records, while only the selected grid
        /// row disappears.
        /// </summary>
        private void DeleteYobidasiButton(object sender, EventArgs e) {

            if (GridYobidasiBtn.CurrentRow == null) {
                messenger.MsgS(MessageTranslator.TransMsg(28241), null, null);
                return;
            }

            if (messenger.MsgDlg(MessageTranslator.TransMsg(29354), null) == false) {
                return;
            }

            DbAccess.ExeSQL("delete from " + AppStartup.ContTbl + 
                          " where SECTION=" + DbConnection.QuoteValue("ENVYOBIDASI") + 
                          " and ENTRY like " + DbConnection.QuoteValue("YOBIDASIBUTTON%") + 
                          " and STRVAL=" + DbConnection.QuoteValue(GridYobidasiBtn.GetGridStr(RetryCount, GridYobidasiBtn.CurrentRow.Index, true)));
            GridYobidasiBtn.Rows.Remove(GridYobidasiBtn.CurrentRow);
        }
        
        /// <summary>
        /// Sets both flags, as OnUserButtonCellValueChanged does.
        /// </summary>
        private void OnYobidasiCellValueChanged(object sender, DataGridViewCellEventArgs e) {

            YobidasiBtnChanged = true;
            yobidasibtnchanged = true;
        }

        private void OnYobidasiRowAdded(object sender, DataGridViewRowEventArgs e) {

            e.Row.Cells[KindOneValue].Value = "ALL";
        }

        /// <summary>
        /// Rewrites column 0 of every row as the translated label plus a 1-based position, so rows
        /// 0, 1 and 2 get the suffixes 1, 2 and 3 and the labels stay consecutive after rows are
        /// added.
        /// </summary>
        private void RenumberMySelectRows() {
            for (var i = 0; i < GrdMySelect.Rows.Count; i++) {
                GrdMySelect[0, i].Value = MessageTranslator.TransMsg(29355) + (i + 1).ToString();
            }
        }

        /// <summary>
        /// Adds one row to GrdMySelect and fills columns 1 to 4 of row la with four successive
        /// pieces cut from pzKPi_. Each CutStr(ref) call consumes its piece, so the order of the
        /// calls decides which piece lands in which column.
        /// </summary>
        private void AddMySelectRow(string pzKPi_, int lb = -1) {
            int la;
            if (lb == -1) {
                // la is computed before Rows.Add, so by default it is the index that was last
                // before the add: with RowCount 3, la is 2. Passing lb writes into that row
                // instead, though a row is still added.
                la = GrdMySelect.RowCount - 1;
            } else {
                la = lb;
            }
            GrdMySelect.Rows.Add();
            // Renumbering after the add gives the new row its label as well.
            RenumberMySelectRows();
            GrdMySelect[1, la].Value = messenger.CutStr(ref pzKPi_);
            GrdMySelect[2, la].Value = messenger.CutStr(ref pzKPi_);
            GrdMySelect[3, la].Value = messenger.CutStr(ref pzKPi_);
            GrdMySelect[4, la].Value = messenger.CutStr(ref pzKPi_);
            GrdMySelect.EndEdit();
        }

    }

}

/*
 * Builds and drives the field-attribute settings tree and grid. BuildTree reads form and tab rows
 * into a two-level tree for each form type and records selectable nodes in functionNodes;
 * RebuildTree prunes that list before rebuilding. Selecting a tagged node makes ShowSelectedNode
 * load that data house's settings and parse its packed attribute, drop-down, SQL, default-value,
 * pull-down and read-only strings into lookups. It then builds one FieldDefinition2 per grid field
 * into fieldDefs, binds the list to fieldGrid and snapshots it through BackupFields. The export
 * handlers write either fieldDefs or, for each node in functionNodes, the rows LoadFields leaves
 * in removedFieldDefs, to a fixed-name workbook in a chosen folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using AlneNix;

namespace OrderEntry {
    /// <summary>
    /// 新フォーム用フィールド属性設定画面
    /// </summary>
    public partial class FieldDefinitionForm : BaseDockForm2 {

        /// <summary>
        /// Excel出力（全て）ボタン処理
        /// </summary>
        private void ExportAllFieldList(object sender, EventArgs e) {
            // The configured output directory is only the starting suggestion; the folder picked
            // in the dialog below replaces it.
            string strPath = AppConfig.OutputFileDirectory;

            // Excelファイル名は「TableFieldList_All.xlsx」固定とする。
            if (!Directory.Exists(strPath)) {
                // A missing directory only produces a warning and does not stop the export, so the
                // user can still browse to another folder.
                Dialogs.MsgS(MessageTranslator.TransMsg(33560) + "\r\n"
                      + "\"" + strPath + "\"");
            }
            FolderBrowserDialog bdlg = new FolderBrowserDialog();
            bdlg.Description = MessageTranslator.TransMsg(29699)
                             + "\r\n"
                             + MessageTranslator.TransMsg(29688) + strPath;
            bdlg.RootFolder = Environment.SpecialFolder.MyComputer;
            bdlg.SelectedPath = strPath;
            // Cancelling the folder dialog ends the export before any confirmation or data
            // collection happens.
            if (bdlg.ShowDialog() == DialogResult.OK) {
                strPath = bdlg.SelectedPath;
            } else {
                return;     // 取消
            }

            //フルパス
            string strFile = strPath + @"\" + @"TableFieldList_All.xlsx";

            //Excelファイルへの出力
            if (Dialogs.MsgDlg(MessageTranslator.TransMsg(41190) + "\r\n" + strFile)) {
                // Each column is named by its translated caption, and rows are filled by those
                // same strings. The 22 translations must therefore be distinct, or Columns.Add
                // rejects the duplicate name.
                DataTable dt = new DataTable();

                // カラム作成
                string strC001 = MessageTranslator.TransMsg(9202);
                // Columns 3 to 22 use the same message numbers, in the same order, as the
                // single-node export below, so both workbooks share their field layout after the
                // two identifying columns.
                string strC002 = MessageTranslator.TransMsg(46476);
                string strC003 = MessageTranslator.TransMsg(5356);
                string strC004 = MessageTranslator.TransMsg(7847);
                string strC005 = MessageTranslator.TransMsg(5358);
                string strC006 = MessageTranslator.TransMsg(29193);
                string strC007 = MessageTranslator.TransMsg(3927);
                string strC008 = MessageTranslator.TransMsg(32375);
                string strC009 = MessageTranslator.TransMsg(1412);
                string strC010 = MessageTranslator.TransMsg(36030);
                string strC011 = MessageTranslator.TransMsg(29194);
                string strC012 = MessageTranslator.TransMsg(29195);
                string strC013 = MessageTranslator.TransMsg(29196);
                string strC014 = MessageTranslator.TransMsg(29197);
                string strC015 = MessageTranslator.TransMsg(44745);
                string strC016 = MessageTranslator.TransMsg(44747);
                string strC017 = MessageTranslator.TransMsg(29198);
                string strC018 = MessageTranslator.TransMsg(41395);
                string strC019 = MessageTranslator.TransMsg(44751);
                string strC020 = MessageTranslator.TransMsg(44753);
                string strC021 = MessageTranslator.TransMsg(45049);
                string strC022 = MessageTranslator.TransMsg(29199);

                dt.Columns.Add(strC001);
                dt.Columns.Add(strC002);
                dt.Columns.Add(strC003);
                dt.Columns.Add(strC004);
                dt.Columns.Add(strC005);
                dt.Columns.Add(strC006);
                dt.Columns.Add(strC007);
                dt.Columns.Add(strC008);
                dt.Columns.Add(strC009);
                dt.Columns.Add(strC010);
                dt.Columns.Add(strC011);
                dt.Columns.Add(strC012);
                dt.Columns.Add(strC013);
                dt.Columns.Add(strC014);
                dt.Columns.Add(strC015);
                dt.Columns.Add(strC016);
                dt.Columns.Add(strC017);
                dt.Columns.Add(strC018);
                dt.Columns.Add(strC019);
                dt.Columns.Add(strC020);
                dt.Columns.Add(strC021);
                dt.Columns.Add(strC022);

                // 進捗表示開始
                AppStartup.Counter.Start(MessageTranslator.TransMsg(46477), functionNodes.Count, "", true);

                // ノードの数だけ
                string str = "";
                // The progress counter was started with functionNodes.Count as its total, and it
                // advances once per node, before that node's fields are loaded.
                for (int ix = 0; ix < functionNodes.Count; ix++) {
                    AppStartup.Counter.Count();

                    // フィールド情報を取得
                    LoadFields(functionNodes[ix], ref removedFieldDefs, ref str, true);

                    // DataTableに連携
                    for (int num = 0; num < removedFieldDefs.Count; num++) {
                        // Each row is prefixed with the node's parent text and the node's own
                        // text. For a user-form tab, that is the form title and the tab title. For
                        // a search-form node, it is the search root's text and the form title.
                        DataRow dr0 = dt.NewRow();
                        dr0[strC001] = functionNodes[ix].Parent.Text;
                        dr0[strC002] = functionNodes[ix].Text;
                        dr0[strC003] = removedFieldDefs[num].Caption;
                        dr0[strC004] = removedFieldDefs[num].Field;
                        dr0[strC005] = removedFieldDefs[num].DefVal;
                        dr0[strC006] = removedFieldDefs[num].TabOrder;
                        dr0[strC007] = removedFieldDefs[num].DoDisp;
                        dr0[strC008] = removedFieldDefs[num].ROnly;
                        dr0[strC009] = removedFieldDefs[num].FontSize;
                        dr0[strC010] = removedFieldDefs[num].IMEMode;
                        dr0[strC011] = removedFieldDefs[num].RowCount;
                        dr0[strC012] = removedFieldDefs[num].GrdPullDown;
                        dr0[strC013] = removedFieldDefs[num].LabelUpper;
                        dr0[strC014] = removedFieldDefs[num].HalfSize;
                        dr0[strC015] = removedFieldDefs[num].BColor;
                        dr0[strC016] = removedFieldDefs[num].FColor;
                        dr0[strC017] = removedFieldDefs[num].DropDown;
                        dr0[strC018] = removedFieldDefs[num].FieldType;
                        dr0[strC019] = removedFieldDefs[num].BtnType;
                        dr0[strC020] = removedFieldDefs[num].Required;
                        dr0[strC021] = removedFieldDefs[num].Hint;
                        dr0[strC022] = removedFieldDefs[num].UserSQL;
                        dt.Rows.Add(dr0);
                    }
                }

                // The counter is stopped before saving, so the save step runs without the progress
                // display.
                AppStartup.Counter.Stop();

                // 帳票一覧をExcelファイルに保存
                Dialogs.SaveByCXML(dt, strFile, "TableFieldList_All", true);
            }
        }

        /// <summary>
        /// Excel出力ボタン処理
        /// </summary>
        private void ExportFieldList(object sender, EventArgs e) {
            // Same flow as ExportAllFieldList, but it exports only the fields currently loaded in
            // fieldDefs, with no group or node columns.
            string strPath = AppConfig.OutputFileDirectory;

            // Excelファイル名は「TableFieldList.xlsx」固定とする。
            if (!Directory.Exists(strPath)) {
                Dialogs.MsgS(MessageTranslator.TransMsg(33560) + "\r\n"
                      + "\"" + strPath + "\"");
            }
            FolderBrowserDialog bdlg = new FolderBrowserDialog();
            bdlg.Description = MessageTranslator.TransMsg(29699)
                             + "\r\n"
                             + MessageTranslator.TransMsg(29688) + strPath;
            bdlg.RootFolder = Environment.SpecialFolder.MyComputer;
            bdlg.SelectedPath = strPath;
            if (bdlg.ShowDialog() == DialogResult.OK) {
                strPath = bdlg.SelectedPath;
            } else {
                return;     // 取消
            }

            //フルパス
            string strFile = strPath + @"\" + @"TableFieldList.xlsx";

            //Excelファイルへの出力
            if (Dialogs.MsgDlg(MessageTranslator.TransMsg(41190) + "\r\n" + strFile)) {
                // Twenty columns keyed by translated captions. The names must be distinct for
                // Columns.Add to accept them.
                DataTable dt = new DataTable();

                // カラム作成
                string strC001 = MessageTranslator.TransMsg(5356);
                string strC002 = MessageTranslator.TransMsg(7847);
                string strC003 = MessageTranslator.TransMsg(5358);
                string strC004 = MessageTranslator.TransMsg(29193);
                string strC005 = MessageTranslator.TransMsg(3927);
                string strC006 = MessageTranslator.TransMsg(32375);
                string strC007 = MessageTranslator.TransMsg(1412);
                string strC008 = MessageTranslator.TransMsg(36030);
                string strC009 = MessageTranslator.TransMsg(29194);
                string strC010 = MessageTranslator.TransMsg(29195);
                string strC011 = MessageTranslator.TransMsg(29196);
                string strC012 = MessageTranslator.TransMsg(29197);
                string strC013 = MessageTranslator.TransMsg(44745);
                string strC014 = MessageTranslator.TransMsg(44747);
                string strC015 = MessageTranslator.TransMsg(29198);
                string strC016 = MessageTranslator.TransMsg(41395);
                string strC017 = MessageTranslator.TransMsg(44751);
                string strC018 = MessageTranslator.TransMsg(44753);
                string strC019 = MessageTranslator.TransMsg(45049);
                string strC020 = MessageTranslator.TransMsg(29199);

                dt.Columns.Add(strC001);
                dt.Columns.Add(strC002);
                dt.Columns.Add(strC003);
                dt.Columns.Add(strC004);
                dt.Columns.Add(strC005);
                dt.Columns.Add(strC006);
                dt.Columns.Add(strC007);
                dt.Columns.Add(strC008);
                dt.Columns.Add(strC009);
                dt.Columns.Add(strC010);
                dt.Columns.Add(strC011);
                dt.Columns.Add(strC012);
                dt.Columns.Add(strC013);
                dt.Columns.Add(strC014);
                dt.Columns.Add(strC015);
                dt.Columns.Add(strC016);
                dt.Columns.Add(strC017);
                dt.Columns.Add(strC018);
                dt.Columns.Add(strC019);
                dt.Columns.Add(strC020);

                // 行の作成
                for (int num = 0; num < fieldDefs.Count; num++) {
                    // Rows follow fieldDefs order, which is the grid's bound list, so any unsaved
                    // edits in the grid appear in the export.
                    DataRow dr0 = dt.NewRow();

                    dr0[strC001] = fieldDefs[num].Caption;
                    dr0[strC002] = fieldDefs[num].Field;
                    dr0[strC003] = fieldDefs[num].DefVal;
                    dr0[strC004] = fieldDefs[num].TabOrder;
                    dr0[strC005] = fieldDefs[num].DoDisp;
                    dr0[strC006] = fieldDefs[num].ROnly;
                    dr0[strC007] = fieldDefs[num].FontSize;
                    dr0[strC008] = fieldDefs[num].IMEMode;
                    dr0[strC009] = fieldDefs[num].RowCount;
                    dr0[strC010] = fieldDefs[num].GrdPullDown;
                    dr0[strC011] = fieldDefs[num].LabelUpper;
                    dr0[strC012] = fieldDefs[num].HalfSize;
                    dr0[strC013] = fieldDefs[num].BColor;
                    dr0[strC014] = fieldDefs[num].FColor;
                    dr0[strC015] = fieldDefs[num].DropDown;
                    dr0[strC016] = fieldDefs[num].FieldType;
                    dr0[strC017] = fieldDefs[num].BtnType;
                    dr0[strC018] = fieldDefs[num].Required;
                    dr0[strC019] = fieldDefs[num].Hint;
                    dr0[strC020] = fieldDefs[num].UserSQL;
                    dt.Rows.Add(dr0);
                }

                // 帳票一覧をExcelファイルに保存
                Dialogs.SaveByCXML(dt, strFile, "TableFieldList", true);
            }
        }

        /// <summary>
        /// ソート順初期化メニュー処理
        /// </summary>
        private void ResetSortingOrder(object sender, EventArgs e) {
            // The reset runs only after the user confirms the two-part message.
            if (Dialogs.MsgDlg(MessageTranslator.TransMsg(47121) + "\r\n" + MessageTranslator.TransMsg(47122))) {
                // BeginTrans, EndTrans and RBTransErr are matched by the shared name
                // InitSortingOrder, so all three must use the same string.
                try {
                    Database.BeginTrans("InitSortingOrder", true);

                    // ソート順情報をグループレベルが（－９９）のものを全部消す
                    Database.ExeSQL("delete from " + AppStartup.EfldTbl + " where GROUPLEVEL=(-99)");

                    // The completion message is shown only after the commit succeeds. On a
                    // DbOperationException, control goes to the rollback instead.
                    Database.EndTrans("InitSortingOrder");    //コミット
                    Dialogs.MsgEnd();
                }
                catch (DbOperationException err) {
                    // Rolls back the named transaction and passes the error on for handling; no
                    // completion message is shown.
                    Database.RBTransErr("InitSortingOrder", err);
                }
            }
        }

        /// <summary>
        /// フォームノード初期化
        /// </summary>
        private void RebuildTree() {
            // Both roots are emptied and removed before BuildTree adds fresh ones; their nodes
            // (user-form tabs and search forms) leave functionNodes here, the function tabs stay.
            this.FunctionRootNode.Nodes.Clear();
            // Clearing the children first and then removing the two roots leaves formTree ready
            // for BuildTree to add new roots and reassign both fields.
            this.CurrentFunctionNode.Nodes.Clear();
            formTree.Nodes.Remove(this.FunctionRootNode);
            formTree.Nodes.Remove(this.CurrentFunctionNode);
            // Kept entries are exactly those tagged with a TTblGNum whose IsUserForm is false.
            // Untagged search-form nodes fail the first test, and user-form tabs fail the second.
            functionNodes.RemoveAll(n => !(n.Tag is TTblGNum) || ((TTblGNum)n.Tag).IsUserForm);
            // BuildTree appends user-form tabs and search-form nodes to functionNodes again, so
            // the pruning above keeps them from appearing twice.
            BuildTree();
        }

        //=====[ ツリービュー作成 ] =================================================================
        // 入力画面、検索画面のノード作成
        private void BuildTree() {
            //入力画面
            this.FunctionRootNode = this.formTree.Nodes.Add(FieldList.fcN_UserForm.Text);
            // Both data-access objects are reused across the user-form pass and the search-form
            // pass. Each GetSQL call starts a new result, and the do/while then walks it with
            // Next.
            FormDataAccess frmDAL = new FormDataAccess();
            TabDataAccess tabDAL = new TabDataAccess();
            //      1階層　入力画面
            if (frmDAL.GetSQL("select * from " + AppStartup.EFrmTbl + " where FORMTYPE=0 order by FORMID")) {
                // The do/while body runs first for the row GetSQL positioned on, and only then
                // calls Next. The whole loop is skipped when GetSQL returns false.
                do {
                    TreeNode nNew = new TreeNode();
                    nNew.Name = frmDAL.FormName;
                    nNew.Text = frmDAL.FormTitle;
                    nNew.ContextMenuStrip = GroupContextMenu;

                    //      2階層　入力画面のデータ部
                    if (tabDAL.GetSQL("select * from " + AppStartup.ETabTbl + " where FORMNAME=" + Database.MojiIns(nNew.Name))) {
                        do {
                            TreeNode nSub = new TreeNode();
                            // Tab node names combine the form name and tab number. For example,
                            // form A1 with tab 2 gives A1_Data2, so names are unique per form and
                            // tab.
                            nSub.Name = nNew.Name + "_Data" + tabDAL.TabNum.ToString();
                            nSub.Text = tabDAL.TabTitle;
                            // The TTblGNum tag is what ShowSelectedNode needs. Only tab-level
                            // nodes receive one, so selecting a form-level node does nothing.
                            nSub.Tag = new TTblGNum() { FieldConfig = FieldList.fcN_UserForm, gnum = tabDAL.TabNum, IsUserForm = true };
                            nSub.ContextMenuStrip = this.TreeContextMenu;

                            nNew.Nodes.Add(nSub);//2階層
                            // Only user-form tab nodes are recorded here; their parent form nodes
                            // are not.
                            functionNodes.Add(nSub);
                        } while (tabDAL.Next());
                    }
                    FunctionRootNode.Nodes.Add(nNew);//1階層
                } while (frmDAL.Next());
            }

            //検索画面
            this.CurrentFunctionNode = this.formTree.Nodes.Add(FieldList.fcN_UserSearchForm.Text);
            //      1階層　検索画面
            if (frmDAL.GetSQL("select * from " + AppStartup.EFrmTbl + " where FORMTYPE=1 order by FORMID")) {
                // Search forms repeat the user-form structure but with FORMTYPE=1, rooted under
                // CurrentFunctionNode.
                do {
                    TreeNode nNew = new TreeNode();
                    nNew.Name = frmDAL.FormName;
                    nNew.Text = frmDAL.FormTitle;
                    nNew.ContextMenuStrip = this.GroupContextMenu;
                    //      2階層　検索画面のデータ部
                    if (tabDAL.GetSQL("select * from " + AppStartup.ETabTbl + " where FORMNAME=" + Database.MojiIns(nNew.Name))) {
                        do {
                            TreeNode nSub = new TreeNode();
                            nSub.Name = nNew.Name + "_Data" + tabDAL.TabNum.ToString();
                            nSub.Text = tabDAL.TabTitle;
                            // Search tabs carry their own FieldConfig but are also flagged
                            // IsUserForm, so RebuildTree removes them from functionNodes as well.
                            nSub.Tag = new TTblGNum() { FieldConfig = FieldList.fcN_UserSearchForm, gnum = tabDAL.TabNum, IsUserForm = true };
                            nSub.ContextMenuStrip = this.TreeContextMenu;

                            nNew.Nodes.Add(nSub);//2階層
                        } while (tabDAL.Next());
                    }
                    CurrentFunctionNode.Nodes.Add(nNew);//1階層
                    // For search forms, the untagged form-level node goes into functionNodes
                    // rather than its tabs, and the all-fields export iterates these nodes.
                    functionNodes.Add(nNew);
                } while (frmDAL.Next());
            }
        }

        /// <summary>
        /// 個別フィールド検索
        /// </summary>
        private bool LoadTableInfo(FuncItem drv, DataHouseControl inf) {
            // Returns true as soon as loading data house index 0 yields a non-empty tab title, and
            // false otherwise.
            bool isEx = false;
            // Drops the first two characters of the item name, so drv.Name needs at least two
            // characters or Remove throws.
            string strName = drv.Name.Remove(0, 2);

            for (int IX = 0; IX < 1; IX++) {
                FormFieldConfig.EachDataHouse(strName, inf, IX, false, 1, Database, true);
                if (TextExtensions.isNotNull(inf.TabTitleStr)) { return true; }
            }
            return isEx;
        }

        //=====[ 表示データをバッファに退避する処理 ] =============================================
        private void BackupFields() {
            // Each field is rebuilt through the constructor into a new object, so later edits to
            // rows in fieldDefs do not change the snapshot in backupFields.
            backupFields.Clear();
            foreach (FieldDefinition2 rw in fieldDefs) {
                FieldDefinition2 inf = new FieldDefinition2(rw.Field, rw.Caption, rw.DefVal, rw.DoDisp,
                    rw.ROnly, rw.TabOrder, rw.FontSize, rw.RowCount, rw.GrdPullDown, rw.LabelUpper,
                    rw.HalfSize, rw.BColor, rw.FColor, rw.DropDown, rw.FieldType, rw.BtnType,
                    rw.Required, rw.Hint, rw.UserSQL, rw.IsReadOnly, rw.IMEMode, rw.Width);

                backupFields.Add(inf);
            }
            // The snapshot becomes the baseline, so the form is considered unchanged right after
            // it is taken.
            isDirty = false;
        }
        //=====[ ツリービュー選択 ] =================================================================
        private void ShowSelectedNode(object sender, TreeViewEventArgs e) {
            //データが変更されているかどうかチェック
            if (fieldDefs.Count > 0) {
                // Called with null event args, purely to run the unsaved-change check before
                // fieldDefs is replaced.
                OnFormClosing(sender, null);
            }

            //データ部以外を指定した場合
            if (formTree.SelectedNode == null || formTree.SelectedNode.Tag == null)
            { return; }

            // MyUserID is swapped to this form's userId only around EachDataHouse, so the settings
            // are read for that user, and it is restored right after.
            string saveuserid = AppGlobals.MyUserID;
            AppGlobals.MyUserID = userId;

            SortedList<string, string> dropDowns = new SortedList<string, string>();
            SortedList<string, string> oLst = new SortedList<string, string>();
            SortedList<string, string> userSQL = new SortedList<string, string>();
            SortedList<string, string> dfvalue = new SortedList<string, string>();

            List<string> pullDowns = new List<string>();
            List<string> readOnlyFields = new List<string>();

            //ツリービューのデータを取得
            SelectedTag = (TTblGNum)formTree.SelectedNode.Tag;

            //設定中のフォーム名が何かを取得
            string strName = SelectedTag.FieldConfig.Name.Remove(0, 2);

            // A fresh DataHouseControl is built for the selected tab number, with its name derived
            // from the form name and that number.
            tableInfo = null; tableInfo = new DataHouseControl(null, false, null, null, null, false, SelectedTag.gnum, null, null); tableInfo.Name = Database.DhName(strName, SelectedTag.gnum);

            //情報を取得
            FormFieldConfig.EachDataHouse(strName, tableInfo, SelectedTag.gnum, false, 0, Database, false);

            AppGlobals.MyUserID = saveuserid;

            string mTbl = tableInfo.MainTblStr;
            // Keeps only the first space-separated token of the main table text, so for example
            // TBL X becomes TBL, and then converts it.
            tableInfo.MainTblStr = Database.X_TblHenkan(Dialogs.CutStr(" ", ref mTbl, false), true, true);

            if (TextExtensions.isNull(tableInfo.MainTblStr) ||                            //テーブルが指定されていない
                AppStartup.Teigi.GetTable(tableInfo.MainTblStr) == null ||                //テーブル定義がない
                ! AppStartup.Teigi.GetTable(tableInfo.MainTblStr).IsCreated)              //テーブルが未作成
            {
                // Returns before fieldDefs is cleared, so the grid keeps showing the previously
                // loaded fields.
                Dialogs.MsgS(MessageTranslator.TransMsg(29201));
                return;
            }

            //テーブルのフィールド構成を取得
            DataRowEditor dal = new DataRowEditor();
            if (TextExtensions.isNotNull(tableInfo.MainTblStr)) {
                // The condition 1=2 returns no rows. The query only supplies the table's column
                // set, which FieldExist checks later.
                dal.GetSQL("select * from " + tableInfo.MainTblStr + " where 1=2");
            }

            // The field list is uppercased, so each fld taken from it matches the uppercase keys
            // of the lookups built below.
            string saveGflds = tableInfo.GrdFieldStr.ToUpper();
            string saveGcaps = tableInfo.GrdCaptnStr;
            // For PDELV tab 1, DCDATE and its caption are removed together, with their leading
            // commas, so the field list and caption list stay in step.
            if (strName.ToUpper() == "PDELV" && SelectedTag.gnum == 1) {
                saveGflds = saveGflds.Replace(",DCDATE", "");
                saveGcaps = saveGcaps.Replace("," + MessageTranslator.TransMsg(43355), "");
            }

            //デフォルトプルダウンリスト作成
            if (TextExtensions.isNull(tableInfo.GrdPullDownStr)) {
                // With no stored pull-down list, one is generated from the grid field list.
                tableInfo.GrdPullDownStr = tableInfo.MakeDefPullDownList(tableInfo.GrdFieldStr);
            }

            //文字列に分解して取得
            string punDowns = tableInfo.GrdPullDownStr;
            string retDowns = tableInfo.DropDownStr;
            string aZokusei = tableInfo.ZokuseiStr;
            List<string> lNoDisp = tableInfo.NoDispList;
            string strUserSQL = tableInfo.UserSQLStr;
            string strTabOrder = tableInfo.TabOrderStr;

            //デフォルト値を取得
            TContRc valRc = AppStartup.ClientDb.GetRc("ALL", "GENERAL", "DefaultVal", Database.X_TblHenkan(tableInfo.MainTblStr, false, false), "", 0, decimal.Zero, "", AppGlobals.AttribType.sys);
            // LastSearchText is left holding the raw default-value text from the client settings
            // for this table.
            LastSearchText = valRc.TextVal;
            string defVals = LastSearchText;

            //変数定義
            string strStt = "", strLen = "";
            string strBackColor = "", strForColor = "";
            string fld, strSize, strOrder, attrib, wTmp, TiName;
            // Starting at -1 means that, when no order is given for any field, the first field
            // gets order 0 and each later one gets one more.
            int tabOrder = -1;
            int rowCount = 1;
            bool hasPullDown, checkDp;
            bool isRO = false;
            int jogai = 0;
            int imeMode = 0;
            object dfv = null;
            // Holds the size from each field's attributes, falling back to the global data font
            // size.
            float width = AppGlobals.FontSizeData;
            string strRO = "";
            string roList = "";

            if (TextExtensions.isNotNull(tableInfo.ReadOnlyStr)) {
                roList = tableInfo.ReadOnlyStr.ToUpper();
            }

            //属性を抽出して辞書（連想配列）に格納
            while (TextExtensions.isNotNull(aZokusei)) {
                // Each entry is split at the first equals sign into an uppercase name and a value,
                // and a trailing semicolon is removed. For example, NOTE=2; gives NOTE with value
                // 2.
                wTmp = Dialogs.CutStr(ref aZokusei);
                TiName = Dialogs.CutStr("=", ref wTmp, false).ToUpper();
                if (wTmp.EndsWith(";")) {
                    wTmp = TextExtensions.Substr(wTmp, 0, wTmp.Length - 1);
                }

                if (TextExtensions.isNotNull(TiName) && TextExtensions.isNotNull(wTmp))        //属性名(TiName)+属性の値(wTmp)
                {
                    if (! oLst.ContainsKey(TiName)) {
                        oLst.Add(TiName, wTmp);
                    } else {
                        // The first value for an attribute name is kept; later duplicates only
                        // produce a warning.
                        ShowDuplicateWarning(MessageTranslator.TransMsg(29089), TiName, wTmp);
                    }
                }
            }

            // Built-in attributes apply only when no attributes are stored at all. Contains
            // matches substrings, so USERNOTE in the field list also adds NOTE.
            if (oLst.Count == 0) {
                if (saveGflds.Contains("USERNOTE")) {
                    oLst.Add("USERNOTE", "3;U");
                }
                if (saveGflds.Contains("ERESULT")) {
                    oLst.Add("ERESULT", "3;U");
                }
                if (saveGflds.Contains("NOTE")) {
                    oLst.Add("NOTE", "2");
                }
                if (saveGflds.Contains("ANOTE")) {
                    oLst.Add("ANOTE", "2");
                }
            }

            //ドロップダウン
            while (TextExtensions.isNotNull(retDowns)) {
                // Drop-down entries use the same name=value form. Duplicate names are reported
                // under the drop-down column's header text.
                wTmp = Dialogs.CutStr(ref retDowns);
                TiName = Dialogs.CutStr("=", ref wTmp, false).ToUpper();
                if (TextExtensions.isNotNull(TiName) && TextExtensions.isNotNull(wTmp))
                {
                    if (! dropDowns.ContainsKey(TiName)) {
                        dropDowns.Add(TiName, wTmp);
                    } else {
                        ShowDuplicateWarning(fieldGrid.Columns[DropDownColumnIndex].HeaderText, TiName, wTmp);
                    }
                }
            }

            //フィールド作成時のSQL
            while (TextExtensions.isNotNull(strUserSQL)) {
                // SQL entries are separated by semicolons rather than the default separator, and
                // the name is uppercased only when stored, not in the warning.
                wTmp = Dialogs.CutStr(";", ref strUserSQL, false);
                TiName = Dialogs.CutStr("=", ref wTmp, false);

                if (TextExtensions.isNotNull(TiName) && TextExtensions.isNotNull(wTmp))
                {
                    if (! userSQL.ContainsKey(TiName.ToUpper())) {
                        userSQL.Add(TiName.ToUpper(), wTmp);
                    } else {
                        ShowDuplicateWarning(fieldGrid.Columns[LastVisibleColumnIndex].HeaderText, TiName, wTmp);
                    }
                }
            }

            //デフォルト値
            while (TextExtensions.isNotNull(defVals)) {
                // Default values parsed here take precedence over the table definition's default
                // for the same field.
                wTmp = Dialogs.CutStr(ref defVals);
                TiName = Dialogs.CutStr("=", ref wTmp, false).ToUpper();
                if (TextExtensions.isNotNull(TiName) && TextExtensions.isNotNull(wTmp))
                {
                    if (! dfvalue.ContainsKey(TiName)) {
                        dfvalue.Add(TiName, wTmp);
                    } else {
                        ShowDuplicateWarning(fieldGrid.Columns[TypeColumnIndex].HeaderText, TiName, wTmp);
                    }
                }
            }

            //プルダウン
            string chk = "";
            while (TextExtensions.isNotNull(punDowns)) {
                chk = Dialogs.CutStr(ref punDowns);
                // For a pull-down entry containing a colon, only the part before the colon is kept
                // as the field name.
                if (chk.Contains(":")) {
                    chk = Dialogs.CutStr(":", ref chk, false);
                }
                pullDowns.Add(chk);
            }

            //読み取り専用
            while (TextExtensions.isNotNull(roList)) {
                readOnlyFields.Add(Dialogs.CutStr(ref roList));
            }
            // INPUTUSER and INPUTDATE are always read-only, whatever the stored list says.
            if (! readOnlyFields.Contains("INPUTUSER")) {
                readOnlyFields.Add("INPUTUSER");
            }
            if (! readOnlyFields.Contains("INPUTDATE")) {
                readOnlyFields.Add("INPUTDATE");
            }

            // Cleared only after all settings are parsed, so this is the first point at which the
            // old field list is lost.
            fieldDefs.Clear();

            //フィールドプロパティに格納していく
            while (TextExtensions.isNotNull(saveGflds)) {
                //フィールド名
                fld = Dialogs.CutStr(",", ref saveGflds, false);

                //順序
                strOrder = Dialogs.CutStr(",", ref strTabOrder, false);

                //指定がなければ今までの値＋１にする
                if (TextExtensions.isNotNull(strOrder)) {
                    // An explicit order resets the running counter. For example, orders 5,, give
                    // the three fields 5, 6 and 7.
                    tabOrder = Dialogs.ConvI(strOrder);
                } else {
                    tabOrder = tabOrder + 1;
                }

                //そのフィールドの属性を取得
                FormEnvironment.GetZokusei(oLst, fld,
                    out strBackColor,
                    out strForColor,
                    out rowCount,
                    out strStt,
                    out strLen,
                    out strSize,
                    out strRO,
                    out jogai);

                if (TextExtensions.isNotNull(strSize)) {
                    // The size attribute is parsed as a double; without one, the global data font
                    // size applies.
                    width = (float)Dialogs.ConvDbl(strSize);
                } else {
                    width = AppGlobals.FontSizeData;
                }

                //ドロップダウン
                if (dropDowns.ContainsKey(fld)) {
                    attrib = dropDowns[fld];
                } else {
                    attrib = "";
                }

                if (userSQL.ContainsKey(fld)) {
                    // strUserSQL is reused here: the parsing loop above left it empty, and now it
                    // holds this field's SQL or an empty string.
                    strUserSQL = userSQL[fld];
                } else {
                    strUserSQL = "";
                }

                hasPullDown = pullDowns.Contains(fld);
                Color tBColor = new Color();
                Color tFColor = new Color();

                if (TextExtensions.isNotNull(strBackColor)) {
                    // Colors are stored as Win32 integer strings; a missing value leaves the color
                    // empty.
                    tBColor = ColorTranslator.FromWin32(Convert.ToInt32(strBackColor));
                }
                if (TextExtensions.isNotNull(strForColor)) {
                    tFColor = ColorTranslator.FromWin32(Convert.ToInt32(strForColor));
                }

                //テーブルにフィールドが存在するか
                bool exist = dal.FieldExist(fld);

                //デフォルト値を取得
                if (dfvalue.ContainsKey(fld)) {
                    dfv = dfvalue[fld];
                } else {
                    // Falls back to the table definition's default value when no stored default
                    // exists for the field.
                    dfv = AppStartup.Teigi.GetField(tableInfo.MainTblStr, fld).DefaultVal;
                }

                //非表示フィールドか
                checkDp = lNoDisp.Contains(fld);

                //読み取り専用フィールドか
                isRO = readOnlyFields.Contains(fld) || ! exist;

                //IMEModeセット
                if (oLst.ContainsKey(fld)) {
                    // When the field has an attribute entry, the value returned by GetZokusei is
                    // used as its IME mode; otherwise the table definition's Ime setting applies.
                    imeMode = jogai;
                } else {
                    imeMode = Dialogs.ConvI(AppStartup.Teigi.GetField(tableInfo.MainTblStr, fld).Ime);
                }

                int fieldType = 0;
                if (tableInfo.FieldtypeList.ContainsKey(fld))
                    fieldType = Dialogs.ConvI(tableInfo.FieldtypeList[fld]);

                // Captions are taken one per field, in step with the field list. The parsed size
                // goes into FontSize, while BtnType, Required and Width are 0 and Hint is empty.
                // ROnly also honours an R attribute, but IsReadOnly reflects only the list and
                // table-existence checks.
                FieldDefinition2 inf = new FieldDefinition2(fld, Dialogs.CutStr(ref saveGcaps), dfv,
                    ! checkDp, isRO || strRO == "R", tabOrder, width, rowCount,
                    hasPullDown, strStt == "U", strLen == "H", tBColor, tFColor, attrib,
                    fieldType, 0, 0, "", strUserSQL, isRO, imeMode, 0);

                fieldDefs.Add(inf);
            }

            //表にフィールドを表示する
            fieldGrid.DataSource = null;
            fieldGrid.Columns.Clear(); // Mono, unlike .NET, leaves the combo columns in front of the ones a rebind makes
            fieldGrid.DataSource = fieldDefs;
            // The snapshot and dirty reset happen after the rebind, so the freshly loaded list
            // becomes the baseline.
            BackupFields();
            ApplyGridHeaders();
            ApplyPermissions();

            // The SELECT box's state is decided first, and each following SQL box copies its color
            // and read-only flag, so this order must be kept.
            this.selectBox.Text = Database.X_TblHenkan(this.tableInfo.SelectOrgStr, false, false);

            // All SQL boxes are locked when there is no SELECT text or when the data house does
            // not allow SQL changes.
            if (TextExtensions.isNull(this.selectBox.Text) || ! this.tableInfo.CanChangeSQL) {
                this.selectBox.BackColor = AppGlobals.ReadOnlyColor;
                this.selectBox.ReadOnly = true;
            } else {
                this.selectBox.BackColor = System.Drawing.SystemColors.Window;
                this.selectBox.ReadOnly = false;
            }

            this.fromBox.Text = Database.X_TblHenkan(this.tableInfo.FromOrgStr, false, false);
            this.fromBox.BackColor = this.selectBox.BackColor;
            this.fromBox.ReadOnly = this.selectBox.ReadOnly;

            this.whereBox.Text = Database.X_TblHenkan(this.tableInfo.WhereOrgStr, false, false);
            this.whereBox.BackColor = this.selectBox.BackColor;
            this.whereBox.ReadOnly = this.selectBox.ReadOnly;

            this.groupByBox.Text = Database.X_TblHenkan(this.tableInfo.GroupByOrgStr, false, false);
            this.groupByBox.BackColor = this.selectBox.BackColor;
            this.groupByBox.ReadOnly = this.selectBox.ReadOnly;

            this.orderByBox.Text = Database.X_TblHenkan(this.tableInfo.OrderByOrgStr, false, false);
            this.orderByBox.BackColor = this.selectBox.BackColor;
            this.orderByBox.ReadOnly = this.selectBox.ReadOnly;

            this.unionBox.Text = Database.X_TblHenkan(this.tableInfo.UnionOrgStr, false, false);
            this.unionBox.BackColor = this.selectBox.BackColor;
            this.unionBox.ReadOnly = this.selectBox.ReadOnly;

            this.orderByPrintBox.Text = Database.X_TblHenkan(this.tableInfo.OrderByPrintStr, false, false);
            this.orderByPrintBox.BackColor = this.selectBox.BackColor;
            this.orderByPrintBox.ReadOnly = this.selectBox.ReadOnly;

            this.fixColBox.Text = this.tableInfo.FixCol.ToString();
            this.editSizeBox.Text = this.tableInfo.EditSizeStr;

            //フォーカス
            string focus = Database.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + Database.MojiIns(strName) + " and CKEY=" + Database.MojiIns("EDITFOCUS"));
            this.editFocusBox.Text = focus;
          
            bool exists = false;
            foreach (FieldDefinition2 rw in fieldDefs)
            {
                if (rw.Field == "USERNOTE")
                {
                    exists = true;
                    break;
                }
            }

            // The user-note box is shown as editable only when a USERNOTE field exists. The stored
            // text is preferred, and the global default is used otherwise.
            if (exists) {
                string usernote = SettingStore.GetTxt(strName, "UserNote", Database.DhName(strName, SelectedTag.gnum), "", AppGlobals.AttribType.pub);
                if (TextExtensions.isNotNull(usernote)) {
                    this.userNoteBox.Text = usernote;
                } else {
                    this.userNoteBox.Text = AppGlobals.cUserNote;
                }
                this.userNoteBox.BackColor = System.Drawing.SystemColors.Window;
            } else {
                this.userNoteBox.Text = string.Empty;
                this.userNoteBox.BackColor = AppGlobals.ReadOnlyColor;
            }

            isDirty = false;            //読み込んだ直後は変更なし
            // columnEdited is reset together with isDirty, so none of the loading above counts as
            // an edit.
            columnEdited = false;

        }
    }
}

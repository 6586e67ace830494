/*
 * Validates, saves and reloads the field layout of the form and tab chosen in the tree. The save
 * button handler checks the grid rows and asks the user about blank rows and stray whitespace.
 * Inside one transaction it then renumbers tab order, rebuilds the field table rows for the
 * current user, and spreads added or removed fields to other users' rows. It also stores changed
 * SQL clauses and form settings, snapshots the saved fields and reloads the grid. The other
 * handlers insert a blank row and rebind the grid, or clear and rebuild the grid by finding the
 * selected node in the tree again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using AlneNix;
using System.Data;

namespace OrderEntry {
    public partial class FieldDefinitionForm : BaseDockForm2 {

        #region ソートボタン整列処理
        /// <summary>
        /// 表示順の整列
        /// </summary>
        void ApplyTabOrder() {
            // Sorts by TabOrder with a stable OrderBy, so ties keep their fieldDefs order. The
            // list is new, but its elements are the same FieldDefinition2 objects as in fieldDefs,
            // so the writes below change the fields themselves. The order of fieldDefs is left as
            // it is.
            List<FieldDefinition2> gridlist = new List<FieldDefinition2>();
            gridlist = fieldDefs.OrderBy((FieldDefinition2 e) => e.TabOrder).ToList();
            int befcode = -1;
            // 重複コードごとにカラム（行）を一つ下にずらす
            for (int i = 0; i < gridlist.Count; i++) {
                if (gridlist[i].TabOrder == befcode) {
                    for (int j = i; j < gridlist.Count; j++) {
                        if (gridlist[j].TabOrder != -1) {
                            gridlist[j].TabOrder = gridlist[j].TabOrder + 1;
                        }
                    }
                }
                befcode = gridlist[i].TabOrder;
            }
            // 非表示-1 だけ変更
            for (int i = 0; i < gridlist.Count; i++) {
                if (gridlist[i].TabOrder != -1) {
                    gridlist[i].TabOrder = i;
                }
            }
            // 表示順の整合性復元
            int count = 0;
            // This final pass decides the stored result: each non-hidden entry gets 0, 1, 2… in
            // sorted order, and -1 (hidden) stays. For example, TabOrders 3, -1, 1, 1 sort to -1,
            // 1, 1, 3 and end as -1, 0, 1, 2.
            for (int i = 0; i < gridlist.Count; i++) {
                if (gridlist[i].TabOrder != -1) {
                    gridlist[i].TabOrder = count;
                    count++;
                }
            }
        }
        #endregion

        /// <summary>
        /// 決定ボタン 更新
        /// </summary>
        private void SaveFieldDefinitions(object sender, EventArgs args) {
            #region エラーチェック
            // With one grid row or fewer nothing is validated or saved.
            if (fieldGrid.RowCount <= 1) {
                return;
            }
            // Asks once for each entry whose Field and Caption are both empty; choosing Cancel on
            // any of them aborts the whole save before the transaction starts.
            foreach (FieldDefinition2 t in fieldDefs) {
                if (TextExtensions.isNull(t.Field) && TextExtensions.isNull(t.Caption)) {
                    if (Dialogs.MsgDlgManual(MessageTranslator.TransMsg(46057) + "\r\n" + MessageTranslator.TransMsg(46058), new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }) == DialogButton.Cancel) {
                        return;
                    }
                }
            }
            // 先頭末尾空白エラーチェック
            List<FieldDefinition2> spcList = new List<FieldDefinition2>();
            // Collects entries whose Field or Caption begins or ends with a half-width space, a
            // full-width space, CR or LF, so the user can decide about all of them in one dialog
            // per column.
            List<FieldDefinition2> captionSpcList = new List<FieldDefinition2>();
            foreach (FieldDefinition2 t in fieldDefs) {
                if (t.Field.StartsWith(" ") || t.Field.StartsWith("　") || t.Field.EndsWith(" ") || t.Field.EndsWith("　") || t.Field.StartsWith("\r\n") || t.Field.StartsWith("\r") || t.Field.StartsWith("\n") || t.Field.EndsWith("\r\n") || t.Field.EndsWith("\r") || t.Field.EndsWith("\n")) {
                    spcList.Add(t);
                }
                if (t.Caption.StartsWith(" ") || t.Caption.StartsWith("　") || t.Caption.EndsWith(" ") || t.Caption.EndsWith("　") || t.Caption.StartsWith("\r\n") || t.Caption.StartsWith("\r") || t.Caption.StartsWith("\n") || t.Caption.EndsWith("\r\n") || t.Caption.EndsWith("\r") || t.Caption.EndsWith("\n")) {
                    captionSpcList.Add(t);
                }
            }
            // Yes trims the listed names, No saves them unchanged, and Cancel (or any other
            // answer) aborts the save. The message lists each offending name after the translated
            // prefix and closes it with "]".
            if (spcList.Count > 0) {
                string item = "";
                foreach (FieldDefinition2 t in spcList) {
                    item += "\r\n" + MessageTranslator.TransMsg(46309) + t.Field + "]";
                }
                DialogButton ttt;
                ttt = Dialogs.MsgDlgManual(MessageTranslator.TransMsg(46310) + "\r\n" + MessageTranslator.TransMsg(46311) + "\r\n\r\n" + MessageTranslator.TransMsg(46312) + item, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Cancel });
                if (ttt == DialogButton.Yes) {
                    foreach (FieldDefinition2 gr in spcList) {
                        // String.Trim removes all leading and trailing Unicode white space, which
                        // covers the full-width space and CR/LF as well as ordinary spaces.
                        gr.Field = gr.Field.Trim();
                    }
                } else if (ttt == DialogButton.No) {
                } else {
                    return;
                }
            }
            // The same Yes / No / Cancel handling as for field names, applied to captions with
            // their own messages.
            if (captionSpcList.Count > 0) {
                string item = "";
                foreach (FieldDefinition2 t in captionSpcList) {
                    item += "\r\n" + MessageTranslator.TransMsg(46309) + t.Caption + "]";
                }
                DialogButton ttt;
                ttt = Dialogs.MsgDlgManual(MessageTranslator.TransMsg(46313) + "\r\n" + MessageTranslator.TransMsg(46311) + "\r\n\r\n" + MessageTranslator.TransMsg(46314) + item, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Cancel });
                if (ttt == DialogButton.Yes) {
                    foreach (FieldDefinition2 gr in captionSpcList) {
                        gr.Caption = gr.Caption.Trim();
                    }
                } else if (ttt == DialogButton.No) {
                } else {
                    return;
                }
            }
            #endregion
            #region ヘッダ情報の登録更新
            try {
                // Every database write below, including the writes to other users' rows, happens
                // in this one transaction. The catch at the end hands the exception to RBTransErr.
                Database.BeginTrans(MessageTranslator.TransMsg(29202), false);
                // Commits any cell still being edited into the bound definitions before tab order
                // and values are read.
                fieldGrid.EndEdit();
                // 表示順を整列
                ApplyTabOrder();
                fieldGrid.Refresh();

                // The form key is the config name in upper case without its first two characters,
                // for example "ABORDERS" becomes "ORDERS". For user-defined forms the parent tree
                // node's Name is used instead.
                string t1 = SelectedTag.FieldConfig.Name.ToUpper().Remove(0, 2);
                if (SelectedTag.IsUserForm) {
                    t1 = formTree.SelectedNode.Parent.Name;
                }

                string errMsg = "";
                List<string> dd = new List<string>();
                DataRowEditor RS1th = new DataRowEditor();
                FieldDataAccess RS2th = new FieldDataAccess();
                List<AlneNix.TEfldRc> EfldList = new List<AlneNix.TEfldRc>();
                // 表示順を項目指定
                int seq = 0;
                List<AlneNix.TEfldRc> addList = new List<AlneNix.TEfldRc>();
                List<string> removedFields = new List<string>();
                List<string> addedFields = new List<string>();
                List<string> backupNames = new List<string>();
                // backupFields is the snapshot taken by BackupFields at the last load or save.
                // Comparing its names with the current grid gives the fields added or removed
                // since then.
                foreach (FieldDefinition2 bk in backupFields) {
                    backupNames.Add(bk.Field);
                }
                List<string> currentNames = new List<string>();
                foreach (FieldDefinition2 cur in fieldDefs) {
                    currentNames.Add(cur.Field);
                }
                // 削除された項目
                foreach (string name in backupNames) {
                    // The comparison is by exact, case-sensitive Field text. For example, backup
                    // A, B against current B, C gives removed [A] and added [C]; the second check
                    // keeps each name in the list only once.
                    if (!currentNames.Contains(name) && !removedFields.Contains(name)) {
                        removedFields.Add(name);
                    }
                }
                // 追加された項目
                foreach (string name in currentNames) {
                    if (!backupNames.Contains(name) && !addedFields.Contains(name)) {
                        addedFields.Add(name);
                    }
                }
                // The language key falls back from the configured language to the translator's
                // language and finally to "JAPANESE". All rows read and written below are filtered
                // by this value.
                string lang = AppConfig.MyLanguage.ToUpper();
                if (TextExtensions.isNull(lang)) {
                    lang = MessageTranslator.ReadLanguage.ToUpper();
                }
                if (TextExtensions.isNull(lang)) {
                    lang = "Japanese".ToUpper();
                }
                foreach (FieldDefinition2 fe in fieldDefs) {
                    // A field name that appears twice in the grid is reported through Err.Exit
                    // with a translated message; otherwise the name is remembered for the next
                    // rows.
                    if (dd.Contains(fe.Field)) {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(32377) + "\r\n" + MessageTranslator.TransMsg(32378));
                    } else {
                        dd.Add(fe.Field);
                    }
                    AlneNix.TEfldRc Rc;
                    // Each row becomes one record for the current user. Form and Field are stored
                    // in upper case, and Seq counts 0, 1, 2… in grid row order. TabOrder, set
                    // later from the definition, comes from ApplyTabOrder and can differ from Seq.
                    Rc = new AlneNix.TEfldRc { UserID = userId, GroupLevel = SettingStore.GetGroupLevel(AppStartup.ReportDb, userId), Form = t1.ToUpper(), Field = fe.Field.ToUpper(), Caption = fe.Caption, Lang = lang, DataNum = SelectedTag.gnum,
                                            LineCount = fe.RowCount, 
                                            // 表示順を項目指定
                                            Seq = seq++,
                                            LabelUpper = Convert.ToInt32(fe.LabelUpper), 
                                            HalfSize = Convert.ToInt32(fe.HalfSize), 
                                            FontSize = Convert.ToInt32(fe.FontSize), 
                                            ROnly = Convert.ToInt32(fe.ROnly)
                                            ,
                                            Hint = fe.Hint
                    };
                    // Colors are stored as the decimal text of their Win32 color value, and only
                    // when a color is set; Color.Empty leaves the record's color unassigned.
                    if (fe.BColor != System.Drawing.Color.Empty) {
                        Rc.BColor = System.Drawing.ColorTranslator.ToWin32(fe.BColor).ToString();
                    }
                    if (fe.FColor != System.Drawing.Color.Empty) {
                        Rc.FColor = System.Drawing.ColorTranslator.ToWin32(fe.FColor).ToString();
                    }
                    Rc.ImeMode = fe.IMEMode;
                    Rc.DoDisp = Convert.ToInt32(fe.DoDisp);
                    Rc.GrdPullDown = Convert.ToInt32(fe.GrdPullDown);
                    Rc.DropDown = fe.DropDown;
                    Rc.TabOrder = fe.TabOrder;
                    Rc.FieldType = fe.FieldType;

                    Rc.BtnType = fe.BtnType;

                    // Required
                    Rc.Required = fe.Required;

                    #region 初期値に対する入力チェック
                    // A default value is checked against the column type of the main table before
                    // it is stored. The error texts are gathered in errMsg and reported together
                    // after all rows are built.
                    if (TextExtensions.isNotNull(fe.DefVal) && fe.DefVal != System.DBNull.Value) {
                        // The "where 1=2" condition returns no rows but still loads the column
                        // definitions, which is all the type checks need. The query runs again for
                        // each field that has a default.
                        RS1th.GetSQL("Select * from " + tableInfo.MainTblStr + " where 1=2", false);
                        if (TextExtensions.isNotNull(RS1th.Table.Columns[fe.Field])) {
                            // 日時系は初期値を登録してはいけない
                            if (RS1th.Table.Columns[fe.Field].DataType == typeof(DateTime)) {
                                errMsg = errMsg + MessageTranslator.TransMsg(36234) + fe.Field + "\r\n";
                            }
                            // Numeric columns need a default that parses as a number. The text is
                            // first converted with ConvS, then tested with int.TryParse for
                            // integer column types and with decimal.TryParse for the others.
                            // DefValFmtIjou is true when parsing succeeds.
                            if (TextExtensions.In(RS1th.Table.Columns[fe.Field].DataType, typeof(decimal), typeof(double), typeof(long), typeof(int), typeof(short))) {
                                string dlns = Dialogs.ConvS(fe.DefVal, false);
                                bool DefValFmtIjou = false;
                                if (TextExtensions.In(RS1th.Table.Columns[fe.Field].DataType, typeof(long), typeof(int), typeof(short))) {
                                    int defInt = 0;
                                    DefValFmtIjou = int.TryParse(dlns, out defInt);
                                } else {
                                    decimal defVal = 0;
                                    DefValFmtIjou = decimal.TryParse(dlns, out defVal);
                                }
                                // 数値化数値以外の場合
                                if (!DefValFmtIjou) {
                                    errMsg = errMsg + MessageTranslator.TransMsg(36235) + fe.Field + "）\r\n";
                                }
                            }
                        }
                        // The default is copied to the record even when a check failed; such
                        // errors are then reported through errMsg below.
                        Rc.DefVal = fe.DefVal.ToString();
                    }
                    #endregion

                    // SELECT文任意指定
                    Rc.UserSql = fe.UserSQL;

                    EfldList.Add(Rc);
                    if (addedFields.Contains(fe.Field)) {
                        addList.Add(Rc);
                    }
                }
                // All default-value errors from every row are reported in one Err.Exit call,
                // before any rows are deleted or inserted.
                if (TextExtensions.isNotNull(errMsg)) {
                    AppStartup.Err.Exit(errMsg);
                }

                #region  GroupLevel>0(ALL優先)設定
                // 追加項目
                if (addList.Count > 0) {
                    // When the shared "ALL" layout gains fields, this branch looks for users with
                    // their own rows for this form, tab and language at a group level above 0.
                    // Only if there are such users and the dialog is confirmed are the new fields
                    // copied into their layouts.
                    if (userId == "ALL") {
                        FieldDataAccess users = new FieldDataAccess();
                        if (users.GetSQL("select distinct USERID,GROUPLEVEL from " + AppStartup.EfldTbl + " where USERID<>" + Database.MojiIns("ALL") + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang) + " and GROUPLEVEL>0", false)
                            && Dialogs.MsgDlg(MessageTranslator.TransMsg(45587) + "\r\n" + MessageTranslator.TransMsg(45588) + "\r\n\r\n" + MessageTranslator.TransMsg(45589) + "\r\n" + TextExtensions.Text(addedFields), (System.Drawing.Icon)null)) {
                            foreach (AlneNix.TEfldRc Rc in addList) {
                                // Any earlier rows for the added field names are deleted for those
                                // users first, so the inserts below do not create a second row for
                                // the same field.
                                Database.ExeSQL("delete from " + AppStartup.EfldTbl + " where USERID<>" + Database.MojiIns("ALL") + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang) + " and FIELD=" + Database.MojiIns(Rc.Field) + " and GROUPLEVEL>0");
                            }
                            // The do…while walks the distinct user/group-level rows returned by
                            // the query; for each one, every added record is inserted under that
                            // user ID and group level.
                            do {
                                foreach (AlneNix.TEfldRc Rc in addList) {
                                    AlneNix.TEfldRc userRc = Rc;
                                    userRc.UserID = users.UserID;
                                    userRc.GroupLevel = users.GroupLevel;
                                    users.Insert(userRc);
                                }
                            } while (users.Next());
                        }
                    } else if (SettingStore.GetGroupLevel(AppStartup.ReportDb, userId) == 1) {
                        // GroupLevel>0(MyGroupID優先)設定
                        MngeData2 members = new MngeData2(AppStartup.ReportDb);
                        // A group-level-1 user is treated as a group: members are the users whose
                        // MYGROUPID entry in the management table matches this user ID. Their
                        // group-level-99 rows receive the changes.
                        if (members.GetSQL("select USERID from " + AppStartup.MngeTbl + " where SECTION=" + AppStartup.ReportDb.MojiIns("GROUPS") + " and ENTRY=" + AppStartup.ReportDb.MojiIns("MYGROUPID") + " and TEXTVAL like " + AppStartup.ReportDb.MojiIns(userId), false)) {
                            int cnt = 0;
                            // Stops as soon as one member has group-level-99 rows. A count above 0
                            // only shows that at least one member has such a layout, and only then
                            // is the user asked.
                            do {
                                cnt += Database.GetInt("select count(*) from " + AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(members.UserID) + " and GROUPLEVEL=99 and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang));
                            } while (cnt == 0 && members.Next());
                            if (cnt > 0 && Dialogs.MsgDlg(MessageTranslator.TransMsg(45590) + "\r\n" + MessageTranslator.TransMsg(45591) + "\r\n\r\n" + MessageTranslator.TransMsg(45592) + "\r\n" + TextExtensions.Text(addedFields), (System.Drawing.Icon)null)) {
                                // Rewinds to the first member, because the counting loop may have
                                // moved the cursor. The added fields are then replaced for every
                                // member, including members with no level-99 rows.
                                members.First();
                                do {
                                    foreach (AlneNix.TEfldRc Rc in addList) {
                                        Database.ExeSQL("delete from " + AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(members.UserID) + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang) + " and FIELD=" + Database.MojiIns(Rc.Field) + " and GROUPLEVEL=99");
                                        AlneNix.TEfldRc memberRc = Rc;
                                        memberRc.UserID = members.UserID;
                                        memberRc.GroupLevel = 99;
                                        RS2th.Insert(memberRc);
                                    }
                                } while (members.Next());
                            }
                        }
                    }
                }

                // 無登録項目
                if (removedFields.Count > 0) {
                    // Removed fields go to the same users as added fields, with the same checks
                    // and confirmation dialogs, but here rows are only deleted.
                    if (userId == "ALL") {
                        FieldDataAccess users = new FieldDataAccess();
                        if (users.GetSQL("select distinct USERID,GROUPLEVEL from " + AppStartup.EfldTbl + " where USERID<>" + Database.MojiIns("ALL") + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang) + " and GROUPLEVEL>0", false)
                            && Dialogs.MsgDlg(MessageTranslator.TransMsg(45593) + "\r\n" + MessageTranslator.TransMsg(45594) + "\r\n\r\n" + MessageTranslator.TransMsg(45595) + "\r\n" + TextExtensions.Text(removedFields), (System.Drawing.Icon)null)) {
                            foreach (string name in removedFields) {
                                Database.ExeSQL("delete from " + AppStartup.EfldTbl + " where USERID<>" + Database.MojiIns("ALL") + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang) + " and FIELD=" + Database.MojiIns(name) + " and GROUPLEVEL>0");
                            }
                        }
                    } else if (SettingStore.GetGroupLevel(AppStartup.ReportDb, userId) == 1) {
                        MngeData2 members = new MngeData2(AppStartup.ReportDb);
                        if (members.GetSQL("select USERID from " + AppStartup.MngeTbl + " where SECTION=" + AppStartup.ReportDb.MojiIns("GROUPS") + " and ENTRY=" + AppStartup.ReportDb.MojiIns("MYGROUPID") + " and TEXTVAL like " + AppStartup.ReportDb.MojiIns(userId), false)) {
                            int cnt = 0;
                            do {
                                cnt += Database.GetInt("select count(*) from " + AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(members.UserID) + " and GROUPLEVEL=99 and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang));
                            } while (cnt == 0 && members.Next());
                            if (cnt > 0 && Dialogs.MsgDlg(MessageTranslator.TransMsg(45596) + "\r\n" + MessageTranslator.TransMsg(45597) + "\r\n\r\n" + MessageTranslator.TransMsg(45598) + "\r\n" + TextExtensions.Text(removedFields), (System.Drawing.Icon)null)) {
                                members.First();
                                do {
                                    foreach (string name in removedFields) {
                                        Database.ExeSQL("delete from " + AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(members.UserID) + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang) + " and FIELD=" + Database.MojiIns(name) + " and GROUPLEVEL=99");
                                    }
                                } while (members.Next());
                            }
                        }
                    }
                }
                #endregion

                #region ****** データ更新
                // 修正・追加
                if (EfldList.Count > 0) {
                    // The current user's layout is replaced as a whole: every row for this user,
                    // form, tab and language is deleted and the full list is inserted again in Seq
                    // order. This runs after the changes to other users' rows.
                    Database.ExeSQL("delete from " + AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(userId) + " and FORM=" + Database.MojiIns(t1.ToUpper()) + " and DATANUM=" + SelectedTag.gnum.ToString() + " and LANG=" + Database.MojiIns(lang));
                    foreach (AlneNix.TEfldRc Rc in EfldList) {
                        RS2th.Insert(Rc);
                    }
                }
                #endregion

                #region SQL文の登録更新
                // Each SQL clause is saved only when its text differs from the original after
                // X_TblHenkan. User forms update the matching column in the tab table directly.
                // For other forms, text that equals PreviewContext's original removes the "ALL"
                // override, and any other text stores it. The From, Where, Group By, Order By and
                // Union blocks below follow the same pattern.
                if (Database.X_TblHenkan(tableInfo.SelectOrgStr, false, false) != selectBox.Text) {
                    if (SelectedTag.IsUserForm) {
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set SELECTSTR=" + Database.MojiInsLarge(selectBox.Text) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(t1.ToUpper()) + " and TABNUM=" + SelectedTag.gnum.ToString());
                    } else if (TextExtensions.isNotNull(PreviewContext) && Database.X_TblHenkan(PreviewContext.SelectOrgStr, false, false) == selectBox.Text) {
                        SettingStore.DelCnt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Select", AlneNix.AppGlobals.AttribType.pub);
                    } else {
                        SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Select", selectBox.Text, AlneNix.AppGlobals.AttribType.pub);
                    }
                }
                if (Database.X_TblHenkan(tableInfo.FromOrgStr, false, false) != fromBox.Text) {
                    if (SelectedTag.IsUserForm) {
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set FROMSTR=" + Database.MojiInsLarge(fromBox.Text) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(t1.ToUpper()) + " and TABNUM=" + SelectedTag.gnum.ToString());
                    } else if (TextExtensions.isNotNull(PreviewContext) && Database.X_TblHenkan(PreviewContext.FromOrgStr, false, false) == fromBox.Text) {
                        SettingStore.DelCnt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "From", AlneNix.AppGlobals.AttribType.pub);
                    } else {
                        SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "From", fromBox.Text, AlneNix.AppGlobals.AttribType.pub);
                    }
                }
                if (Database.X_TblHenkan(tableInfo.WhereOrgStr, false, false) != whereBox.Text) {
                    if (SelectedTag.IsUserForm) {
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set WHERESTR=" + Database.MojiInsLarge(whereBox.Text) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(t1.ToUpper()) + " and TABNUM=" + SelectedTag.gnum.ToString());
                    } else if (TextExtensions.isNotNull(PreviewContext) && Database.X_TblHenkan(PreviewContext.WhereOrgStr, false, false) == whereBox.Text) {
                        SettingStore.DelCnt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Where", AlneNix.AppGlobals.AttribType.pub);
                    } else {
                        SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Where", whereBox.Text, AlneNix.AppGlobals.AttribType.pub);
                    }
                }
                // The user Where clause is kept per user and is never saved for "ALL"; filled text
                // is stored and empty text deletes the entry.
                if (TextExtensions.isNotNull(userWhereBox.Text) && userId != "ALL") {
                    SettingStore.SetTxt(userId, t1, Database.DhName(t1, SelectedTag.gnum), "UserWhere", userWhereBox.Text, AlneNix.AppGlobals.AttribType.pub);
                }
                if (TextExtensions.isNull(userWhereBox.Text) && userId != "ALL") {
                    SettingStore.DelCnt(userId, t1, Database.DhName(t1, SelectedTag.gnum), "USERWHERE", AlneNix.AppGlobals.AttribType.pub);
                }
                if (Database.X_TblHenkan(tableInfo.GroupByOrgStr, false, false) != groupByBox.Text) {
                    if (SelectedTag.IsUserForm) {
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set GROUPBYSTR=" + Database.MojiInsLarge(groupByBox.Text) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(t1.ToUpper()) + " and TABNUM=" + SelectedTag.gnum.ToString());
                    } else if (TextExtensions.isNotNull(PreviewContext) && Database.X_TblHenkan(PreviewContext.GroupByOrgStr, false, false) == groupByBox.Text) {
                        SettingStore.DelCnt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Groupby", AlneNix.AppGlobals.AttribType.pub);
                    } else {
                        SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Groupby", groupByBox.Text, AlneNix.AppGlobals.AttribType.pub);
                    }
                }
                if (Database.X_TblHenkan(tableInfo.OrderByOrgStr, false, false) != orderByBox.Text) {
                    if (SelectedTag.IsUserForm) {
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set ORDERBYSTR=" + Database.MojiInsLarge(orderByBox.Text) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(t1.ToUpper()) + " and TABNUM=" + SelectedTag.gnum.ToString());
                    } else if (TextExtensions.isNotNull(PreviewContext) && Database.X_TblHenkan(PreviewContext.OrderByOrgStr, false, false) == orderByBox.Text) {
                        SettingStore.DelCnt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Orderby", AlneNix.AppGlobals.AttribType.pub);
                    } else {
                        SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Orderby", orderByBox.Text, AlneNix.AppGlobals.AttribType.pub);
                    }
                }
                if (Database.X_TblHenkan(tableInfo.UnionOrgStr, false, false) != unionBox.Text) {
                    if (SelectedTag.IsUserForm) {
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set UNIONSTR=" + Database.MojiInsLarge(unionBox.Text) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(t1.ToUpper()) + " and TABNUM=" + SelectedTag.gnum.ToString());
                    } else if (TextExtensions.isNotNull(PreviewContext) && Database.X_TblHenkan(PreviewContext.UnionOrgStr, false, false) == unionBox.Text) {
                        SettingStore.DelCnt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Union", AlneNix.AppGlobals.AttribType.pub);
                    } else {
                        SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "Union", unionBox.Text, AlneNix.AppGlobals.AttribType.pub);
                    }
                }
                // Unlike the clauses above, the print sort order and edit size have no delete
                // branch. When they differ from the original, they are always stored as "ALL"
                // overrides.
                if (Database.X_TblHenkan(tableInfo.OrderByPrintStr, false, false) != orderByPrintBox.Text) {
                    SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "OrderbyPrint", orderByPrintBox.Text, AlneNix.AppGlobals.AttribType.pub);
                }
                if (AlneNix.AppGlobals.cUserNote != userNoteBox.Text) {
                    // The note is saved when it differs from the global value. Its key order is
                    // "UserNote" then the DhName, the reverse of the other entries.
                    SettingStore.SetTxt("ALL", t1, "UserNote", Database.DhName(t1, SelectedTag.gnum), userNoteBox.Text, AlneNix.AppGlobals.AttribType.pub);
                }
                if (tableInfo.EditSizeStr != editSizeBox.Text) {
                    SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "EditSize", editSizeBox.Text, AlneNix.AppGlobals.AttribType.pub);
                }
                // The number of fixed columns is stored as an integer under a key that ends in the
                // tab number, with "NONE" as the sub-key. The textbox text is converted with ConvI
                // before it is compared and saved.
                if (tableInfo.FixCol != Dialogs.ConvI(fixColBox.Text)) {
                    SettingStore.SetInt("ALL", t1, "FixColCount" + SelectedTag.gnum.ToString(), "NONE", Dialogs.ConvI(fixColBox.Text), AlneNix.AppGlobals.AttribType.pub);
                }
                // Every EDITFOCUS row for this form section is deleted whether or not the text
                // changed, and a value is written again only when the box is not empty. Each save
                // therefore rewrites the focus setting.
                if (SettingStore.ExistsSQL("select * from " + AppStartup.ContTbl + " where SECTION=" + Database.MojiIns(t1) + " and CKEY=" + Database.MojiIns("EDITFOCUS"))) {
                    SettingStore.ExeSQL("delete from " + AppStartup.ContTbl + " where SECTION=" + Database.MojiIns(t1) + " and CKEY=" + Database.MojiIns("EDITFOCUS"));
                }
                if (editFocusBox.Text != "") {
                    SettingStore.SetTxt("ALL", t1, Database.DhName(t1, SelectedTag.gnum), "EditFocus", editFocusBox.Text, AlneNix.AppGlobals.AttribType.pub);
                }
                #endregion
                // Takes the new snapshot of the saved fields so the next save compares added and
                // removed fields against this state.
                this.BackupFields();
                Database.EndTrans(MessageTranslator.TransMsg(29202));
                // After the commit, the grid is rebuilt from what is now stored.
                ReloadFields(sender, args);
            } catch (Exception e) {
                // Any exception thrown in the block, including from the dialogs shown inside the
                // transaction, is passed with the translated label to RBTransErr.
                Database.RBTransErr(MessageTranslator.TransMsg(29202), e);
            }
            #endregion
        }
        // 現在行の位置に空行を挿入
        private void AddFieldRow(object sender, EventArgs e) {
            // Nothing is inserted when no form config is selected in the tree.
            if (TextExtensions.isNull(SelectedTag.FieldConfig)) {
                return;
            }
            // New rows start empty, with the global default font size and no colors. The other
            // constructor arguments are fixed defaults.
            FieldDefinition2 edd = new FieldDefinition2("", "", null, true, false, 1, AlneNix.AppGlobals.FontSizeData, 1, false, false, false, System.Drawing.Color.Empty, System.Drawing.Color.Empty, "", 0, 0, 0, "", "", false,0,0);
            // The blank definition goes in before the current row, so the current row and the rows
            // after it move down by one.
            fieldDefs.Insert(fieldGrid.CurrentRow.Index, edd);
            // Clearing DataSource and the columns, then binding again, makes the grid rebuild its
            // rows from fieldDefs with the new entry. Cell styles and read-only flags set earlier
            // are lost, so the steps below must apply them again.
            fieldGrid.DataSource = null;
            fieldGrid.Columns.Clear(); // Mono, unlike .NET, leaves the combo columns in front of the ones a rebind makes
            fieldGrid.DataSource = fieldDefs;

            this.ApplyGridHeaders();

            // Column 1 holds the field name. For fields of the original table and for USERNOTE,
            // the Required cell is made read-only and given the read-only color.
            for (int i = 0; i < fieldGrid.Rows.Count; i++) {
                string t1 = fieldGrid[1, i].Value.ToString().ToUpper();
                if (tableInfo.OrgFieldList.Contains(t1) || t1=="USERNOTE") {
                    fieldGrid[RequiredColumnIndex, i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                    fieldGrid[RequiredColumnIndex, i].ReadOnly = true;
                }

            }

            // For mail-template layouts, every column from index 2 on is locked. Column 19 is the
            // exception: it stays editable except on rows for original-table fields.
            if (tableInfo.IsMailTempDh) {
                for (int i = 2; i < fieldGrid.Columns.Count; i++) {
                    // ハイパーリンクの紐付け項目は編集可能とする
                    if(i==19) {
                        // Only single cells are locked here; the continue skips the column-wide
                        // lock applied to every other column.
                        for(int j = 0; j < fieldGrid.Rows.Count; j++) {
                            string t1 = fieldGrid[1, j].Value.ToString().ToUpper();
                            if (tableInfo.OrgFieldList.Contains(t1)){
                                fieldGrid[i, j].ReadOnly = true;
                                fieldGrid[i, j].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                            }
                        }
                        
                        continue;
                    }

                    fieldGrid.Columns[i].ReadOnly = true;
                    fieldGrid.Columns[i].DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                    // Columns 4, 5, 8, 9 and 10 get flat check boxes on every row so that locked
                    // check boxes look like the other read-only cells.
                    if (TextExtensions.In(i, 4, 5, 8, 9, 10)) {
                        for (int j = 0; j < fieldGrid.Rows.Count; j++) {
                            if (fieldGrid[i, j] is System.Windows.Forms.DataGridViewCheckBoxCell) {
                                ((System.Windows.Forms.DataGridViewCheckBoxCell)fieldGrid[i, j]).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ツリービュー内ノードから、指定テーブル番号を探して選択状態にする。
        /// 再帰処理
        /// </summary>
        /// <param name="node">検索開始ノード</param>
        /// <param name="target">検索するテーブル番号</param>
        /// <returns>見つかった場合 true</returns>
        private bool FindAndSelectNode(System.Windows.Forms.TreeNode node, TTblGNum target) {
            // Searches depth-first, checking each node before its children, and selects the first
            // node whose tag has the same FieldConfig and table number as the target. A node
            // without a tag is skipped, but its children are still searched.
            bool result = false;
            //再帰処理
            if (node.Tag != null) {
                // A node's Tag is cast to TTblGNum whenever it is set, so every tagged node in the
                // tree must hold that type.
                if (((TTblGNum)node.Tag).FieldConfig == target.FieldConfig && ((TTblGNum)node.Tag).gnum == target.gnum) {
                    formTree.SelectedNode = node;
                    return true;
                }
            }
            // Stops at the first match in a child subtree; result is returned unchanged when
            // nothing in this subtree matches.
            foreach (System.Windows.Forms.TreeNode wsnode in node.Nodes) {
                if (FindAndSelectNode(wsnode, target)) {
                    return true;
                }
            }
            return result;
        }
        /// <summary>
        /// クリアボタン
        /// </summary>
        private void ReloadFields(object sender, EventArgs e) {
            // Serves as the clear button and as the reload after a save. Without a selected form
            // config the grid is left as it is.
            if (TextExtensions.isNull(SelectedTag.FieldConfig)) {
                return;
            }
            // The grid is detached before the lists and rows are cleared. backupFields is emptied
            // too, and OnTreeNodeSelected is expected to load both lists again.
            fieldGrid.DataSource = null;
            fieldDefs.Clear();
            backupFields.Clear();
            fieldGrid.Rows.Clear();
            // User-defined forms are reloaded for the node that is already selected, without
            // searching the tree.
            if (SelectedTag.IsUserForm) {
                OnTreeNodeSelected(sender, null);
                return;
            }
            // Searches each root for the node of the current selection and reloads through
            // OnTreeNodeSelected. If no node matches, the grid stays empty.
            foreach (System.Windows.Forms.TreeNode node in formTree.Nodes) {
                if (FindAndSelectNode(node, SelectedTag)) {
                    OnTreeNodeSelected(sender, null);
                    return;
                }
            }
        }
    }
}

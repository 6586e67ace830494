//------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
    //************************************************************
    //*  親画面クラス定義部
    //************************************************************
    public partial class FieldDefinitionForm : BaseDockForm2
    {
        #region Private メソッド

        /// <summary>
        /// Handles a tree selection by loading that node's field definitions and SQL clauses into
        /// the editor. LoadFields refills fieldDefs and sets tableInfo and SelectedTag. The grid is
        /// rebound and its headers and permissions are reapplied. Each clause box is then filled
        /// from tableInfo, and its read-only state is chosen from userId and the tableInfo flags.
        /// Finally per-row locks and the user note are set, and both change flags are cleared.
        /// </summary>
        private void OnTreeNodeSelected(object sender, TreeViewEventArgs e)
        {
            // A non-empty fieldDefs means another node's definitions are still loaded. The form's
            // closing handler is therefore run with null event args before the list is replaced.
            if (fieldDefs.Count > 0)
            {
                OnFormClosing(sender, null);
            }

            // Nothing is loaded unless the selected node carries a Tag, because LoadFields casts
            // that Tag to TTblGNum.
            if (formTree.SelectedNode != null && formTree.SelectedNode.Tag != null) {
                // LoadFields sets nam to the form name. That name is later used for the EDITFOCUS
                // lookup and the SettingStore read of the user note.
                string nam = "";

                // fieldDefs is cleared and refilled in place, and tableInfo, PreviewContext and
                // SelectedTag are replaced; everything below reads them. If LoadFields returns
                // early because the main table is missing, fieldDefs keeps its previous contents.
                LoadFields(formTree.SelectedNode, ref fieldDefs, ref nam);

                // fieldDefs is the same list object that was bound before. Setting DataSource to
                // null first makes the assignment below a real rebind that regenerates the columns
                // from the refilled list.
                fieldGrid.DataSource = null;
                fieldGrid.Columns.Clear(); // Mono, unlike .NET, leaves the combo columns in front of the ones a rebind makes
                fieldGrid.DataSource = fieldDefs;

                // The backup is taken right after binding, so it holds the definitions exactly as
                // loaded, before any user edit.
                BackupFields();
                ApplyGridHeaders();
                // This must run after the rebind, because ApplyPermissions addresses cells by
                // column and row index and reads their values.
                ApplyPermissions();

                // The select box decides the state of most other clause boxes. It is read-only
                // when its text is empty, when tableInfo disallows SQL changes, or when the edited
                // user is not "ALL". From, group by, order by, union and print-order copy its
                // colour and read-only flag, and so does where for "ALL".
                selectBox.Text = Database.X_TblHenkan(tableInfo.SelectOrgStr, false, false);
                if (TextExtensions.isNull(selectBox.Text) || !tableInfo.CanChangeSQL || userId != "ALL")
                {
                    selectBox.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                    selectBox.ReadOnly = true;
                }
                else
                {
                    selectBox.BackColor = SystemColors.Window;
                    selectBox.ReadOnly = false;
                }

                fromBox.Text = Database.X_TblHenkan(tableInfo.FromOrgStr, false, false);
                fromBox.BackColor = selectBox.BackColor;
                fromBox.ReadOnly = selectBox.ReadOnly;

                // Both where boxes are cleared first, so no text from the previous node survives
                // in whichever box the branch below leaves unfilled.
                whereBox.Text = "";
                userWhereBox.Text = "";
                if (userId != "ALL")
                {
                    // For a specific user, the shared where clause (AllWhereStr) is always shown
                    // read-only. That user's own clause goes into userWhereBox.
                    whereBox.Text = Database.X_TblHenkan(tableInfo.AllWhereStr, false, false);
                    userWhereBox.Text = Database.X_TblHenkan(tableInfo.UserWhereStr, false, false);
                    whereBox.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                    whereBox.ReadOnly = true;
                    // For a user such as "U01", userWhereBox is editable only when select text
                    // exists and both CanChangeSQL and CanChangeUserWhere are true; any one
                    // failing locks it.
                    if (TextExtensions.isNull(selectBox.Text) || !tableInfo.CanChangeSQL || !tableInfo.CanChangeUserWhere)
                    {
                        userWhereBox.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                        userWhereBox.ReadOnly = true;
                    }
                    else
                    {
                        userWhereBox.BackColor = SystemColors.Window;
                        userWhereBox.ReadOnly = false;
                    }
                }
                else
                {
                    // For "ALL", the base where clause follows the select box's state.
                    // userWhereBox is always locked because no per-user clause applies.
                    whereBox.Text = Database.X_TblHenkan(tableInfo.WhereOrgStr, false, false);
                    whereBox.BackColor = selectBox.BackColor;
                    whereBox.ReadOnly = selectBox.ReadOnly;
                    userWhereBox.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                    userWhereBox.ReadOnly = true;
                }

                groupByBox.Text = Database.X_TblHenkan(tableInfo.GroupByOrgStr, false, false);
                groupByBox.BackColor = selectBox.BackColor;
                groupByBox.ReadOnly = selectBox.ReadOnly;

                orderByBox.Text = Database.X_TblHenkan(tableInfo.OrderByOrgStr, false, false);
                orderByBox.BackColor = selectBox.BackColor;
                orderByBox.ReadOnly = selectBox.ReadOnly;

                unionBox.Text = Database.X_TblHenkan(tableInfo.UnionOrgStr, false, false);
                unionBox.BackColor = selectBox.BackColor;
                unionBox.ReadOnly = selectBox.ReadOnly;

                orderByPrintBox.Text = Database.X_TblHenkan(tableInfo.OrderByPrintStr, false, false);
                orderByPrintBox.BackColor = selectBox.BackColor;
                orderByPrintBox.ReadOnly = selectBox.ReadOnly;

                // The fixed-column count and edit size are shown as loaded; their read-only state
                // is not changed here.
                fixColBox.Text = tableInfo.FixCol.ToString();
                editSizeBox.Text = tableInfo.EditSizeStr;

                // Reads the EDITFOCUS value stored in ContTbl under the section named by nam. Both
                // values pass through MojiIns before being concatenated into the query.
                string focus = Database.GetStr("select TEXTVAL from " + AlneNix.AppStartup.ContTbl + " where SECTION=" + Database.MojiIns(nam) + " and CKEY=" + Database.MojiIns("EDITFOCUS"));
                editFocusBox.Text = focus;

                // The column context menu is attached only to editable boxes, and never on user
                // forms. The same rule is repeated for each SQL box below; orderByPrintBox gets no
                // menu here.
                if (selectBox.ReadOnly == false && SelectedTag.IsUserForm == false)
                {
                    selectBox.ContextMenuStrip = ColumnContextMenu;
                }
                else
                {
                    selectBox.ContextMenuStrip = null;
                }

                if (fromBox.ReadOnly == false && SelectedTag.IsUserForm == false)
                {
                    fromBox.ContextMenuStrip = ColumnContextMenu;
                }
                else
                {
                    fromBox.ContextMenuStrip = null;
                }

                if (whereBox.ReadOnly == false && SelectedTag.IsUserForm == false)
                {
                    whereBox.ContextMenuStrip = ColumnContextMenu;
                }
                else
                {
                    whereBox.ContextMenuStrip = null;
                }

                if (groupByBox.ReadOnly == false && SelectedTag.IsUserForm == false)
                {
                    groupByBox.ContextMenuStrip = ColumnContextMenu;
                }
                else
                {
                    groupByBox.ContextMenuStrip = null;
                }

                if (orderByBox.ReadOnly == false && SelectedTag.IsUserForm == false)
                {
                    orderByBox.ContextMenuStrip = ColumnContextMenu;
                }
                else
                {
                    orderByBox.ContextMenuStrip = null;
                }

                if (unionBox.ReadOnly == false && SelectedTag.IsUserForm == false)
                {
                    unionBox.ContextMenuStrip = ColumnContextMenu;
                }
                else
                {
                    unionBox.ContextMenuStrip = null;
                }

                // Per-row locks. Because && binds tighter than ||, a row whose ROnly is true gets
                // its BtnType cell locked even when SearchFieldList is empty. A field listed in
                // SearchFieldList is locked only when that list is non-empty.
                for (int i = 0; i < fieldGrid.Rows.Count; i++)
                {
                    //检索字段
                    if (DataHouseControl.SearchFieldList.Count > 0
                            && DataHouseControl.SearchFieldList.ContainsKey(Dialogs.ConvS(fieldGrid["Field", i].Value))
                            || Dialogs.ConvB(fieldGrid["ROnly", i].Value))
                    {
                        fieldGrid["BtnType", i].ReadOnly = true;
                        fieldGrid["BtnType", i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                    }

                    //key值字段
                    if (tableInfo.RequiredList.Contains(Dialogs.ConvS(fieldGrid["Field", i].Value))
                            || Dialogs.ConvB(fieldGrid["ROnly", i].Value))
                    {
                        // A field in tableInfo.RequiredList, or any read-only row, cannot have its
                        // Required flag changed.
                        fieldGrid["Required", i].ReadOnly = true;
                        fieldGrid["Required", i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                    }
                }
                //用户注解字段定义
                bool unoteYn = false;
                //通过循环找出用户注解字段定义
                foreach (FieldDefinition2 item in fieldDefs)
                {
                    //用户注解有字段定义
                    if (item.Field == "USERNOTE")
                    {
                        //用户注解字段定义
                        unoteYn = true;
                        //结束循环
                        break;
                    }
                }

                //　用户注解字段定义
                if (unoteYn)
                {
                    //获取用户注解字段定义
                    string tunote = SettingStore.GetTxt(nam, "UserNote", Database.DhName(nam, SelectedTag.gnum), "", AppGlobals.AttribType.pub);
                    //用户注解字段定义存在时添加字段
                    if (TextExtensions.isNotNull(tunote))
                    {
                        // The stored note is read under the data house name built from nam and
                        // gnum. When nothing is stored, the default cUserNote text is shown.
                        userNoteBox.Text = tunote;
                    }
                    else
                    {
                        userNoteBox.Text = AlneNix.AppGlobals.cUserNote;
                    }
                    // Only the background colour is switched here. It shows whether a USERNOTE
                    // field exists in the loaded definitions.
                    userNoteBox.BackColor = SystemColors.Window;
                }
                else
                {
                    userNoteBox.Text = "";
                    userNoteBox.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                }
                // The flags are cleared last, so none of the loading above counts as an unsaved
                // change.
                isDirty = false;
                columnEdited = false;
            }
        }

        /// <summary>
        /// Builds the field definition list for a tree node and sets SelectedTag, tableInfo,
        /// PreviewContext and nam as side effects. Saved definitions are used when a query on
        /// EfldTbl finds rows, tried in order for the user, then the user's group, then "ALL".
        /// Otherwise the list is derived from tableInfo's comma-separated strings and the main
        /// table's columns. When isLoad is true, a missing main table returns silently instead of
        /// showing a message.
        /// </summary>
        private void LoadFields(TreeNode curNode, ref List<FieldDefinition2> list, ref string nam, bool isLoad = false)
        {
            // AppGlobals.MyUserID is switched to the edited user while the data houses are read
            // and the search field list is built. The caller's ID is restored after
            // AddSearchFieldList.
            string UserID = AppGlobals.MyUserID;
            AppGlobals.MyUserID = userId;

            SortedList<string, string> htDropDown = new SortedList<string, string>();
            SortedList<string, string> htZokusei = new SortedList<string, string>();
            SortedList<string, string> htUserSql = new SortedList<string, string>();
            List<string> gridList = new List<string>();
            List<string> reqList = new List<string>();

            // The node Tag must be a TTblGNum; any other type throws here.
            SelectedTag = (TTblGNum)curNode.Tag;

            // The first two characters of the config name are dropped, so "ABORDER" gives "ORDER".
            // A name shorter than two characters makes Remove throw.
            nam = SelectedTag.FieldConfig.Name.Remove(0, 2);

            //データハウス
            tableInfo = null;
            // A fresh tableInfo is built for this data number on every load. For user forms, nam
            // is then taken from the parent node's Name instead.
            tableInfo = new DataHouseControl(null, false, null, null, null, false, SelectedTag.gnum, null, null);
            if (SelectedTag.IsUserForm)
            {
                nam = curNode.Parent.Name;
                tableInfo.IsUserForm = true;
            }

            tableInfo.Name = Database.DhName(nam, SelectedTag.gnum);

            // tableInfo is passed to EachDataHouse for nam and gnum. MainTblStr, GrdFieldStr,
            // ZokuseiStr and the other strings read below are taken from tableInfo after this
            // call.
            FormFieldConfig.EachDataHouse(nam, tableInfo, SelectedTag.gnum, false, 0, Database, false);

            int required = 0;
            //データハウス
            PreviewContext = null;
            // PreviewContext is built the same way, but with the static GetDefaultSQLFromEnvField
            // flag set during the call. The finally block resets the flag even if EachDataHouse
            // throws. User forms get no preview context filled.
            PreviewContext = new DataHouseControl(null, false, null, null, null, false, SelectedTag.gnum, null, null);
            if (!(SelectedTag.IsUserForm))
            {
                try
                {
                    PreviewContext.Name = Database.DhName(nam, SelectedTag.gnum);
                    //+++ Change Start 2017/12/13 +++//
                    FormFieldConfig.GetDefaultSQLFromEnvField = true;
                    //+++ Change End 2017/12/13 +++//
                    FormFieldConfig.EachDataHouse(nam, PreviewContext, SelectedTag.gnum, false, 0, Database, false);
                }
                finally
                {
                    //+++ Change Start 2017/12/13 +++//
                    FormFieldConfig.GetDefaultSQLFromEnvField = false;
                    //+++ Change End 2017/12/13 +++//
                }
            }

            // This runs while MyUserID still holds the edited user.
            tableInfo.AddSearchFieldList(true);

            AppGlobals.MyUserID = UserID;

            string ml = tableInfo.MainTblStr;
            // MainTblStr is cut to the first space-delimited token returned by CutStr, then
            // converted by X_TblHenkan.
            tableInfo.MainTblStr = Database.X_TblHenkan(Dialogs.CutStr(" ", ref ml), true, true);

            if (SelectedTag.IsUserForm == false)
            {
                // For non-user forms, loading stops when the main table name is empty, unknown to
                // Teigi, or not created. This return happens before list.Clear, so the caller's
                // list is untouched.
                if ((TextExtensions.isNull(tableInfo.MainTblStr)) || AlneNix.AppStartup.Teigi.GetTable(tableInfo.MainTblStr) == null || AlneNix.AppStartup.Teigi.GetTable(tableInfo.MainTblStr).IsCreated == false)
                {
                    if (isLoad)
                    {
                        return;
                    }
                    else
                    {
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(29201));
                        return;
                    }
                }
            }

            //*****************************
            //Teigi.GetFieldRequiredListのため追加/2008/11/20
            tableInfo.Database.tName = tableInfo.MainTblStr;
            // tName is set so the Teigi lookup below can take the required list from the table
            // definition. If the table is not found, RequiredList keeps whatever EachDataHouse
            // set.
            if (TextExtensions.isNotNull(tableInfo.Database.tName))
            {
                TxTable tbl = AlneNix.AppStartup.Teigi.GetTable(tableInfo.Database.tName);
                if (TextExtensions.isNotNull(tbl))
                {
                    tableInfo.RequiredList = tbl.GetFieldRequiredList;
                }
            }
            //*****************************

            list.Clear();

            //定義のフィールド順を保つため
            FieldDataAccess eflDt = new FieldDataAccess();

            // Looks up the user's group ID in MngeTbl under GROUPS/MYGROUPID. If none is stored,
            // teigi falls back to userId itself.
            string teigi = AlneNix.AppStartup.ReportDb.GetStr("select TEXTVAL" + "  from " + AlneNix.AppStartup.MngeTbl + " where SECTION=" + Database.MojiIns("GROUPS") + " and ENTRY=" + Database.MojiIns("MYGROUPID") + " and USERID=" + Database.MojiIns(userId));
            if (TextExtensions.isNull(teigi))
            {
                teigi = userId;
            }

            // The three queries short-circuit, and the first that GetSQL reports as true supplies
            // the rows. They are the user's rows at GROUPLEVEL MaxDataCount99, then the group's at
            // level 1, then "ALL" at level 0, each filtered by uppercased form, DATANUM and
            // language and ordered by SEQ. For example, a user with no saved rows whose group has
            // some gets the group's layout.
            if (eflDt.GetSQL("select * from " + AlneNix.AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(userId) + " and FORM=" + Database.MojiIns(nam.ToUpper()) + " and DATANUM=" + SelectedTag.gnum + " and LANG=" + Database.MojiIns(AlneNix.MessageTranslator.ReadLanguage.ToUpper()) + " and GROUPLEVEL=" + AppGlobals.MaxDataCount99 + " Order by SEQ") 
                || eflDt.GetSQL("select * from " + AlneNix.AppStartup.EfldTbl + " where USERID=" + Database.MojiIns(teigi) + " and FORM=" + Database.MojiIns(nam.ToUpper()) + " and DATANUM=" + SelectedTag.gnum + " and LANG=" + Database.MojiIns(AlneNix.MessageTranslator.ReadLanguage.ToUpper()) + " and GROUPLEVEL=1 Order by SEQ") 
                || eflDt.GetSQL("select * from " + AlneNix.AppStartup.EfldTbl + " where USERID=" + Database.MojiIns("ALL") + " and FORM=" + Database.MojiIns(nam.ToUpper()) + " and DATANUM=" + SelectedTag.gnum + " and LANG=" + Database.MojiIns(AlneNix.MessageTranslator.ReadLanguage.ToUpper()) + " and GROUPLEVEL=0 Order by SEQ"))
            {
                DataRowEditor dt = new DataRowEditor();
                // "where 1=2" returns no rows but yields the table's column set. FieldExist uses
                // it to tell real columns from the rest.
                dt.GetSQL("select * from " + tableInfo.MainTblStr + " where 1=2", false, null);

                // The read-only names come from ReadOnlyStr plus the input date/user fields, their
                // A-prefixed forms and USERNOTE. Each name is added only if absent, so there are
                // no duplicates.
                List<string> ROList = AlneNix.TextExtensions.CommaTextToList(tableInfo.ReadOnlyStr);
                if (!ROList.Contains("INPUTDATE"))
                {
                    ROList.Add("INPUTDATE");
                }
                if (!ROList.Contains("INPUTUSER"))
                {
                    ROList.Add("INPUTUSER");
                }
                if (!ROList.Contains("AINPUTDATE"))
                {
                    ROList.Add("AINPUTDATE");
                }
                if (!ROList.Contains("AINPUTUSER"))
                {
                    ROList.Add("AINPUTUSER");
                }
                if (!ROList.Contains("USERNOTE"))
                {
                    ROList.Add("USERNOTE");
                }
                // For XQAVW, a first pass blanks the DropDown of the SYS and FUNC rows. First()
                // then rewinds so the main loop below still sees every row.
                if (nam.ToUpper() == "XQAVW")
                {
                    do
                    {
                        if (AlneNix.TextExtensions.In(eflDt.Field, new string[] { "SYS", "FUNC" }))
                        {
                            eflDt.DropDown = "";
                        }
                    } while (eflDt.Next());
                    
                    eflDt.First();
                }
                // do-while is used because the successful GetSQL already leaves the first row
                // current. An empty colour string leaves a default Color; otherwise FromWin32
                // reads the integer as a Win32 colour, so "255" gives red.
                do
                {
                    Color bColor = new Color();
                    Color foreColor = new Color();
                    if (TextExtensions.isNotNull(eflDt.BColor))
                    {
                        bColor = ColorTranslator.FromWin32(Convert.ToInt32(eflDt.BColor));
                    }
                    if (TextExtensions.isNotNull(eflDt.FColor))
                    {
                        foreColor = ColorTranslator.FromWin32(Convert.ToInt32(eflDt.FColor));
                    }
                    FieldDefinition2 fld = new FieldDefinition2(
                                                eflDt.Field,
                                                eflDt.Caption,
                                                eflDt.DefVal,
                                                Convert.ToBoolean(eflDt.DoDisp),
                                                Convert.ToBoolean(eflDt.ROnly),
                                                eflDt.TabOrder,
                                                eflDt.FontSize,
                                                eflDt.LineCount,
                                                Convert.ToBoolean(eflDt.GrdPullDown),
                                                Convert.ToBoolean(eflDt.LabelUpper),
                                                Convert.ToBoolean(eflDt.HalfSize),
                                                bColor,
                                                foreColor,
                                                eflDt.DropDown,
                                                eflDt.FieldType,
                                                eflDt.BtnType,
                                                eflDt.Required,
                                                eflDt.Hint, 
                                                eflDt.UserSql,
                                                !dt.FieldExist(eflDt.Field) || ROList.Contains(eflDt.Field),
                                                eflDt.IMEMode,
                                                eflDt.Width);
                    // The 20th argument is true when the field is not a real column of the main
                    // table or is in ROList. Fields from a view or expression therefore count as
                    // read-only.
                    list.Add(fld);
                } while (eflDt.Next());
            }
            else
            {
                // Derived path: the layout is assembled from tableInfo's strings when no saved
                // definitions exist.
                DataRowEditor subDt = new DataRowEditor();
                if (TextExtensions.isNotNull(tableInfo.MainTblStr))
                {
                    if (TextExtensions.In(tableInfo.MainTblStr, new string[] { AlneNix.AppStartup.TogoTbl, AlneNix.AppStartup.TmplTbl, AlneNix.AppStartup.LTogTbl, AlneNix.AppStartup.MMstTbl }))
                    {
                        // For these four tables, the KOUT...1 columns are aliased without the
                        // trailing 1. FieldExist then recognises the unsuffixed field names as
                        // real columns.
                        subDt.GetSQL("select " + tableInfo.MainTblStr + ".*,KOUTKBAN1 as KOUTKBAN,KOUTWCODE1 as KOUTWCODE,KOUTWNAME1 as KOUTWNAME,KOUTVENDOR1 as KOUTVENDOR,KOUTLEAD1 as KOUTLEAD,KOUTKOUKI1 as KOUTKOUKI,KOUTTANIKOUKI1 as KOUTTANIKOUKI,KOUTFURYOU1 as KOUTFURYOU,KOUTDTIME1 as KOUTDTIME,KOUTSTIME1 as KOUTSTIME,KOUTTID1 as KOUTTID,KOUTVCODE1 as KOUTVCODE,KOUTTDATE1 as KOUTTDATE,KOUTEDATE1 as KOUTEDATE,KOUTTVOL1 as KOUTTVOL,KOUTSPRICE1 as KOUTSPRICE,KOUTPRICE1 as KOUTPRICE,KOUTTAXRATE1 as KOUTTAXRATE,KOUTTAXKUBU1 as KOUTTAXKUBU,KOUTHIMOKU1 as KOUTHIMOKU from " + tableInfo.MainTblStr + " where 1=2", false, null);
                    }
                    else
                    {
                        subDt.GetSQL("select * from " + tableInfo.MainTblStr + " where 1=2", false, null);
                    }
                }

                // fld and head are parallel comma lists of field names and captions. Both are
                // consumed one entry at a time in the field loop below.
                string fld = tableInfo.GrdFieldStr.ToUpper();
                string head = tableInfo.GrdCaptnStr;
                //入金締日がターゲットDHのグリッドから除く
                if (nam.ToUpper() == "PDELV" && SelectedTag.gnum == 1)
                {
                    // For PDELV with data number 1, the DCDATE field and its caption are removed
                    // together, so the two lists stay aligned.
                    fld = fld.Replace(",DCDATE", "");
                    head = head.Replace("," + AlneNix.MessageTranslator.TransMsg(43355), "");
                }
                //*****************************
                //文字型プルダウンリストを補完
                if (TextExtensions.isNull(tableInfo.GrdPullDownStr))
                {
                    // An empty pull-down list is replaced by a default one built from the grid
                    // field string.
                    tableInfo.GrdPullDownStr = tableInfo.MakeDefPullDownList(tableInfo.GrdFieldStr);
                }
                //*******************************

                string pull = tableInfo.GrdPullDownStr;
                string drop = tableInfo.DropDownStr;
                string atbs = tableInfo.ZokuseiStr;
                List<string> noDispList = tableInfo.NoDispList;
                string sql = tableInfo.UserSQLStr;
                string tabOrder = tableInfo.TabOrderStr;
                string eNam, fontSizeStr, order;
                string labelUpper = "";
                string halfSize = "";
                string bCol = "";
                string fCol = "";
                string dropDown;
                // tabIdx starts at -1, so a first field without an explicit tab order gets 0.
                int tabIdx = -1;
                int lineCount = 1;
                bool pullYn, noDisp;
                bool roYN = false;
                int imeSetting = 0;
                int ime = 0;
                object defv = null;
                float fontSize = 0f;
                string key, val;
                string roFlag = "";
                string readOnlyStr = "";

                if (TextExtensions.isNotNull(tableInfo.ReadOnlyStr))
                {
                    // Uppercased so the read-only names match the uppercased field names taken
                    // from fld.
                    readOnlyStr = tableInfo.ReadOnlyStr.ToUpper();
                }

                //属性
                while (TextExtensions.isNotNull(atbs))
                {
                    // Attribute entries are parsed as KEY=VALUE with the key uppercased and one
                    // trailing ";" dropped, so "NOTE=2;" gives NOTE → "2". Entries with an empty
                    // key or value are skipped. On a duplicate key the first value is kept and a
                    // warning is shown.
                    val = Dialogs.CutStr(ref atbs);
                    key = Dialogs.CutStr("=", ref val).ToUpper();
                    if (val.EndsWith(";"))
                    {
                        val = AlneNix.TextExtensions.Substr(val, 0, val.Length - 1);
                    }
                    if (TextExtensions.isNotNull(key) && TextExtensions.isNotNull(val))
                    {
                        if (!htZokusei.ContainsKey(key))
                        {
                            htZokusei.Add(key, val);
                        }
                        else
                        {
                            ShowDuplicateWarning(AlneNix.MessageTranslator.TransMsg(29089), key, val);
                        }
                    }
                }

                // Defaults are added only when no attribute entries were parsed at all. Contains
                // is a substring test on the whole field list, so a list holding only USERNOTE
                // also matches NOTE, and both keys are added.
                if (htZokusei.Count == 0)
                {
                    if (fld.Contains("USERNOTE"))
                    {
                        htZokusei.Add("USERNOTE", "3;U");
                    }
                    if (fld.Contains("ERESULT"))
                    {
                        htZokusei.Add("ERESULT", "3;U");
                    }
                    if (fld.Contains("NOTE"))
                    {
                        htZokusei.Add("NOTE", "2");
                    }
                    if (fld.Contains("ANOTE"))
                    {
                        htZokusei.Add("ANOTE", "2");
                    }
                    if (fld.Contains("SYSNOTE"))
                    {
                        htZokusei.Add("SYSNOTE", "2");
                    }
                    if (fld.Contains("ASYSNOTE"))
                    {
                        htZokusei.Add("ASYSNOTE", "2");
                    }
                }

                //表示フォーマット
                while (TextExtensions.isNotNull(drop))
                {
                    // Display-format entries are separated by a marker string followed by a comma.
                    // For XQAVW, SYS and FUNC are skipped, matching the saved-definition path. A
                    // duplicate is reported with the drop-down column's header as its label.
                    val = Dialogs.CutStr("////--<Kugiri>--////,", ref drop);
                    key = Dialogs.CutStr("=", ref val).ToUpper();
                    if (!(nam.ToUpper() == "XQAVW") || !TextExtensions.In(key, new string[] { "SYS", "FUNC" }))
                    {
                        if (TextExtensions.isNotNull(key) && TextExtensions.isNotNull(val))
                        {
                            if (!htDropDown.ContainsKey(key))
                            {
                                htDropDown.Add(key, val);
                            }
                            else
                            {
                                ShowDuplicateWarning(fieldGrid.Columns[DropDownColumnIndex].HeaderText, key, val);
                            }
                        }
                    }
                }

                //SQL文
                while (TextExtensions.isNotNull(sql))
                {
                    // SQL entries are separated by ";" and stored under the uppercased key, so the
                    // uppercased field names find them. sql is consumed to empty here and reused
                    // below for each field's value.
                    val = Dialogs.CutStr(";", ref sql);
                    key = Dialogs.CutStr("=", ref val);
                    if (TextExtensions.isNotNull(key) && TextExtensions.isNotNull(val))
                    {
                        if (!htUserSql.ContainsKey(key.ToUpper()))
                        {
                            htUserSql.Add(key.ToUpper(), val);
                        }
                        else
                        {
                            ShowDuplicateWarning(fieldGrid.Columns[LastVisibleColumnIndex].HeaderText, key, val);
                        }
                    }
                }

                //データフィールド
                string gf = "";
                while (TextExtensions.isNotNull(pull))
                {
                    // Only the part before ":" is kept, so "KBN:1" adds "KBN". Membership in
                    // gridList later gives pullYn.
                    gf = Dialogs.CutStr(ref pull);
                    if (gf.Contains(":"))
                    {
                        gf = Dialogs.CutStr(":", ref gf);
                    }
                    gridList.Add(gf);
                }

                while (TextExtensions.isNotNull(readOnlyStr))
                {
                    // reqList holds the read-only names plus INPUTUSER and INPUTDATE. It drives
                    // roYN below.
                    reqList.Add(Dialogs.CutStr(ref readOnlyStr));
                }
                if (!reqList.Contains("INPUTUSER"))
                {
                    reqList.Add("INPUTUSER");
                }
                if (!reqList.Contains("INPUTDATE"))
                {
                    reqList.Add("INPUTDATE");
                }

                list.Clear();

                // fld and tabOrder are consumed in step. An empty tab-order entry continues from
                // the previous index, so "3,,7" gives 3, 4, 7. Each field also takes the next
                // caption from head.
                while (TextExtensions.isNotNull(fld))
                {
                    eNam = Dialogs.CutStr(",", ref fld);
                    order = Dialogs.CutStr(",", ref tabOrder);
                    if (TextExtensions.isNotNull(order))
                    {
                        tabIdx = Dialogs.ConvI(order);
                    }
                    else
                    {
                        tabIdx++;
                    }

                    // Unpacks the field's attribute string into colours, line count,
                    // label/half-size markers, font size, read-only flag and IME setting.
                    FormEnvironment.GetZokusei(htZokusei, eNam, out bCol, out fCol, out lineCount, out labelUpper, out halfSize, out fontSizeStr, out roFlag, out imeSetting);
                    if (TextExtensions.isNotNull(fontSizeStr))
                    {
                        // No font size in the attributes gives 0, which is reset on every field so
                        // no value leaks from the previous one.
                        fontSize = (float)Dialogs.ConvDbl(fontSizeStr);
                    }
                    else
                    {
                        fontSize = 0f;
                    }
                    if (htDropDown.ContainsKey(eNam))
                    {
                        dropDown = htDropDown[eNam];
                    }
                    else
                    {
                        dropDown = "";
                    }
                    if (htUserSql.ContainsKey(eNam))
                    {
                        sql = htUserSql[eNam];
                    }
                    else
                    {
                        sql = "";
                    }
                    pullYn = gridList.Contains(eNam);

                    Color bColor = new Color();
                    Color foreColor = new Color();
                    if (TextExtensions.isNotNull(bCol))
                    {
                        bColor = ColorTranslator.FromWin32(System.Convert.ToInt32(bCol));
                    }
                    if (TextExtensions.isNotNull(fCol))
                    {
                        foreColor = ColorTranslator.FromWin32(System.Convert.ToInt32(fCol));
                    }
                    bool exists = subDt.FieldExist(eNam);
                    defv = AlneNix.AppStartup.Teigi.GetField(tableInfo.MainTblStr, eNam).DefaultVal;
                    noDisp = noDispList.Contains(eNam);
                    // A field is read-only when listed in reqList or when it is not a column of
                    // the main table.
                    roYN = reqList.Contains(eNam) || !exists;

                    // The IME value from the attributes is used only if the field has an attribute
                    // entry; otherwise the table definition's IME is used.
                    if (htZokusei.ContainsKey(eNam))
                    {
                        ime = imeSetting;
                    }
                    else 
                    {
                        ime = Dialogs.ConvI(AlneNix.AppStartup.Teigi.GetField(tableInfo.MainTblStr, eNam).Ime);
                    }
                    // Types stays 0 unless FieldtypeList has the field.
                    int Types = 0;
                    if (tableInfo.FieldtypeList.ContainsKey(eNam))
                    {
                        Types = Dialogs.ConvI(tableInfo.FieldtypeList[eNam]);
                    }
                    if (tableInfo.RequiredList.Contains(eNam))
                    {
                        required = 1;
                    }
                    else
                    {
                        required = 0;
                    }
                    // The stored width is looked up by user, form, data number and field.
                    int fis = FormFieldConfig.GetWidth(userId, nam, SelectedTag.gnum, eNam);
                    // The fifth argument also honours the "R" attribute flag, while the 20th takes
                    // roYN alone. So "R" marks the field read-only without the lock that a missing
                    // column or listed name gives. BtnType is 0 and the hint is empty on this
                    // path.
                    FieldDefinition2 fld2 = new FieldDefinition2(eNam, Dialogs.CutStr(ref head), defv, !noDisp, roYN || roFlag == "R", tabIdx, fontSize, lineCount, pullYn, labelUpper == "U", halfSize == "H", bColor, foreColor, dropDown, Types, 0, required, "", sql, roYN, ime, fis);
                    list.Add(fld2);
                }
            }
        }

        /// <summary>
        /// Shows a duplicate-entry message. The template is built from messages 39887 and 39888,
        /// with 39886 appended on a new line when the language is not Japanese. It is formatted
        /// with msg, name and caple as arguments 0 to 2.
        /// </summary>
        private void ShowDuplicateWarning(string msg, string name, string caple)
        {
            string otherMsg = "";
            if (AppConfig.MyLanguage != "Japanese")
            {
                otherMsg = "\r\n" + AlneNix.MessageTranslator.TransMsg(39886);
            }

            otherMsg = AlneNix.MessageTranslator.TransMsg(39887) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39888) + otherMsg;

            {
                string[] tempVar = new string[] { msg, name, caple };
                Dialogs.MsgS(string.Format(otherMsg, tempVar));
            }
        }

        /// <summary>
        /// 編集権限に応じてグリッドの入力可、不可を指定します。
        /// </summary>
        private void ApplyPermissions()
        {
            DataRowEditor dt;

            //編集を認めない場合
            if (!Permissions.MyKengenRW(ThisFunc))
            {
                // Without write permission the detail panel is disabled, and every header item
                // except BtnTitle is disabled.
                DetailSplitter.Panel2.Enabled = false;

                foreach (ToolStripItem b in BarHeader.Items)
                {
                    if (b.Name != "BtnTitle")
                    {
                        b.Enabled = false;
                    }
                }

                // All columns become read-only and grey. Check-box cells in columns 4, 5, 8, 9 and
                // 10 are drawn flat. The return skips every finer per-cell rule below.
                for (int i = 0; i < fieldGrid.Columns.Count; i++)
                {
                    fieldGrid.Columns[i].ReadOnly = true;
                    fieldGrid.Columns[i].DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;

                    if (TextExtensions.In(i, new int[] { 4, 5, 8, 9, 10 }))
                    {
                        for (int j = 0; j < fieldGrid.Rows.Count; j++)
                        {
                            if (fieldGrid[i, j] is DataGridViewCheckBoxCell)
                            {
                                ((DataGridViewCheckBoxCell)fieldGrid[i, j]).FlatStyle = FlatStyle.Flat;
                            }
                        }
                    }
                }
                return;
            }

            //編集を認める場合
            dt = new DataRowEditor();
            // The same empty-result probe gives the main table's columns. With no main table, dt
            // has no fields, so every row counts as not a real column.
            if (TextExtensions.isNotNull(tableInfo.MainTblStr))
            {
                dt.GetSQL("select * from " + tableInfo.MainTblStr + " where 1=2");
            }

            //背景色・文字色の設定
            for (int i = 0; i < fieldGrid.Rows.Count; i++)
            {
                if (fieldGrid[ContextColumnIndexA, i] != null)
                {
                    // Each colour cell's background is set to its own value. The cast requires
                    // these cells to hold a Color.
                    fieldGrid[ContextColumnIndexA, i].Style.BackColor = (Color)fieldGrid[ContextColumnIndexA, i].Value;
                }

                if (fieldGrid[ContextColumnIndexB, i] != null)
                {
                    fieldGrid[ContextColumnIndexB, i].Style.BackColor = (Color)fieldGrid[ContextColumnIndexB, i].Value;
                }

                //画面上のフィールド名
                string str = fieldGrid[1, i].Value.ToString().ToUpper();
                // Fields from OrgFieldList and USERNOTE cannot have their Required flag changed.
                if (tableInfo.OrgFieldList.Contains(str) || str == "USERNOTE")
                {
                    fieldGrid[RequiredColumnIndex, i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;

                    fieldGrid[RequiredColumnIndex, i].ReadOnly = true;
                }

                // A field that is not a real column cannot change type. For USERNOTE, the
                // LastVisibleColumnIndex and FlagColumnIndex cells are locked as well.
                if (!dt.FieldExist(fieldGrid[1, i].Value.ToString()))
                {
                    fieldGrid[TypeColumnIndex, i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                    fieldGrid[TypeColumnIndex, i].ReadOnly = true;
                    if (TextExtensions.In(fieldGrid[NameColumnIndex, i].Value.ToString(), new string[] { "USERNOTE" }))
                    {
                        fieldGrid[LastVisibleColumnIndex, i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                        fieldGrid[LastVisibleColumnIndex, i].ReadOnly = true;
                        fieldGrid[FlagColumnIndex, i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                        fieldGrid[FlagColumnIndex, i].ReadOnly = true;
                    }
                }

                // When the hidden column is true, the IME check box is locked and drawn flat. The
                // cast requires a non-null bool.
                if ((bool)fieldGrid[HiddenColumnIndex, i].Value)
                {
                    fieldGrid[ImeColumnIndex, i].ReadOnly = true;

                    ((DataGridViewCheckBoxCell)fieldGrid[ImeColumnIndex, i]).FlatStyle = FlatStyle.Flat;
                }
            }

            //帳票編集設計などで作った汎用画面からの参照データハウス
            if (tableInfo.IsMailTempDh)
            {
                // For this data house, every column from index 2 up is locked, except column 19.
                // Column 19 is locked only on rows whose field is in OrgFieldList. Columns 0 and 1
                // are left as they are.
                for (int k = 2; k < fieldGrid.Columns.Count; k++)
                {
                    if (k == 19)
                    {
                        for (int rows = 0; rows < fieldGrid.Rows.Count; rows++)
                        {
                            //画面上のフィールド名
                            string str = fieldGrid[1, rows].Value.ToString().ToUpper();
                            //サーバ側と画面上のフィールドを比べる

                            if (tableInfo.OrgFieldList.Contains(str))
                            {
                                fieldGrid[k, rows].ReadOnly = true;
                                fieldGrid[k, rows].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                            }
                        }
                    }
                    else
                    {
                        fieldGrid.Columns[k].ReadOnly = true;
                        fieldGrid.Columns[k].DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                        if (AlneNix.TextExtensions.In(k, new int[] { 4, 5, 8, 9, 10 }))
                        {
                            for (int l = 0; l < fieldGrid.Rows.Count; l++)
                            {
                                if (fieldGrid[k, l] is DataGridViewCheckBoxCell)
                                {
                                    ((DataGridViewCheckBoxCell)fieldGrid[k, l]).FlatStyle = FlatStyle.Flat;
                                }
                            }
                        }
                    }
                }
            }

            // For the user table, the SYS and FUNC rows cannot change their drop-down. The negated
            // NotIn is an In test.
            if (TextExtensions.isNotNull(tableInfo.MainTblStr) && tableInfo.MainTblStr == AlneNix.AppStartup.UserTbl)
            {
                for (int i = 0; i < fieldGrid.Rows.Count; i++)
                {
                    if (!TextExtensions.NotIn(fieldGrid[NameColumnIndex, i].Value.ToString(), new string[] { "SYS", "FUNC" }))
                    {
                        fieldGrid[DropDownColumnIndex, i].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;

                        fieldGrid[DropDownColumnIndex, i].ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the current row one place up by removing its FieldDefinition2 from fieldDefs and
        /// reinserting it one index earlier. The current cell then follows the row to its new
        /// position.
        /// </summary>
        private void MoveRowUp(object sender, EventArgs e)
        {
            int MoveNum = 1;

            // After a move the current index becomes row - 1, so later iterations never match
            // again. Row 0 is never moved, because row - MoveNum would be negative.
            for (int row = 0; row < fieldGrid.Rows.Count; row++)
            {
                //現在位置が表示の1行目でない時
                if (fieldGrid.CurrentRow.Index == row && row - MoveNum >= 0)
                {
                    //行データを取得
                    FieldDefinition2 tlocal = fieldDefs[row];
                    //行データを削除
                    fieldDefs.RemoveAt(row);
                    //行データを追加
                    fieldDefs.Insert(row - MoveNum, tlocal);

                    //移動前の行を未選択にする
                    fieldGrid.Rows[row].Selected = false;
                    //移動先の行を現在の選択位置にする
                    fieldGrid.CurrentCell = fieldGrid[fieldGrid.CurrentCell.ColumnIndex, row - MoveNum];
                    // fieldDefs is a plain List, which raises no change notifications, so the grid
                    // must be refreshed to show the new order.
                    fieldGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// Moves the current row by one. When the sender is EditButton, MoveNum is -1 and the row
        /// moves down; any other sender moves it up. From row 3 moving down, the item is removed
        /// and reinserted at index 4, after the former row 4.
        /// </summary>
        private void MoveRow(object sender, EventArgs e)
        {
            int MoveNum;

            if (sender == EditButton)
            {
                MoveNum = -1;
            }
            else
            {
                MoveNum = 1;
            }

            for (int row = fieldGrid.Rows.Count - 1; row >= 0; row += -1)
            {
                // The bounds check stops a move past either end, and break ensures only one move
                // happens per click.
                if (fieldGrid.CurrentRow.Index == row && row - MoveNum < fieldGrid.Rows.Count && row - MoveNum >= 0)
                {
                    //行データを取得
                    FieldDefinition2 tlocal = fieldDefs[row];
                    //行データを削除
                    fieldDefs.RemoveAt(row);
                    //行データを追加
                    fieldDefs.Insert(row - MoveNum, tlocal);

                    //移動前の行を未選択にする
                    fieldGrid.Rows[row].Selected = false;
                    //移動先の行を現在の選択位置にする
                    fieldGrid.CurrentCell = fieldGrid[fieldGrid.CurrentCell.ColumnIndex, row - MoveNum];
                    break;
                }
            }
            fieldGrid.Refresh();
        }

        #endregion

        //項目名称序号排序
        private static int CompareTabOrder(FieldDefinition2 x, FieldDefinition2 y)
        {
            // Null entries sort before all others, and two nulls compare equal.
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Ordering is by ascending TabOrder via subtraction, so a negative result puts x
            // first.
            return x.TabOrder - y.TabOrder;
        }

        //項目名称按序次序排序
        private void SortFields()
        {
            // List.Sort is not stable, so fields that share a TabOrder have no guaranteed relative
            // order afterwards.
            fieldDefs.Sort(CompareTabOrder);
        }
   }
}

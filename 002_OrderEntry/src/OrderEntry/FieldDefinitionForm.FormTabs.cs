/*
 * Handles the editor's form and tab maintenance: resetting a tab's field layout and stored query
 * settings, creating, renaming and deleting user forms and their tabs, picking cell colors in the
 * field grid, and expanding one query text box at a time. Most handlers read the selected tree
 * node: for a tab node, its parent's Name is the form name and its Tag (a TTblGNum) holds the tab
 * number. Database changes go to EFrmTbl, ETabTbl and EfldTbl between BeginTrans and EndTrans,
 * with RBTransErr rolling back on failure. After a commit the tree is rebuilt and SelectTab
 * reselects the affected tab by its node name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public partial class FieldDefinitionForm:BaseDockForm2
	{
		//初期表示+保存
		private void DeleteFormSettings(object sender, EventArgs e)
		{ if(TextExtensions.isNull(SelectedTag.FieldConfig)) return;
			// The form name comes from the uppercased config name minus its first two characters,
			// e.g. "fmOrder" becomes "FMORDER" and then "ORDER".
			string formName = SelectedTag.FieldConfig.Name.ToUpper().Remove(0, 2);
			// For user forms the tree overrides the name: the parent node's Name is the form, and
			// SelectedTag.gnum is overwritten with the node's tab number so every later query and
			// setting key uses it.
			if(SelectedTag.IsUserForm){ TreeNode node = formTree.SelectedNode;
				if(node==null || node.Tag==null) return;
				formName = node.Parent.Name;
				SelectedTag.gnum = ((TTblGNum)(node.Tag)).gnum;
			}
			// Runs before tableInfo.TabTitleStr is read, and that title is shown in the
			// confirmation message.
			FormFieldConfig.EachDataHouse(formName, tableInfo, SelectedTag.gnum, false, 1, Database, false);
			string tabTitle = tableInfo.TabTitleStr;
			// The group label comes from VVList at the combo box's current index; CutStr takes the
			// text by ref, and its result is the group name shown in the prompt.
			string groupText = Dialogs.ConvS(VVList[GroupComboBox.SelectedIndex],false);
			string groupName = Dialogs.CutStr(ref groupText);
			// Declining the prompt returns before any transaction starts, so nothing is deleted.
			if(!Dialogs.MsgDlg(string.Format(MessageTranslator.TransMsg(40780)+"\r\n"+
			MessageTranslator.TransMsg(43965)+groupName, tabTitle), null)) return;
			try {
				// Every delete and update below shares one transaction; only DbOperationException
				// is caught here and rolled back by RBTransErr.
				Database.BeginTrans(MessageTranslator.TransMsg(29208), true);
				// Removes this user's field rows for the form, the current language and this tab
				// number only; other users and languages keep theirs.
				Database.ExeSQL("delete from "+AppStartup.EfldTbl+" where USERID="+Database.MojiIns(userId)
				+" and FORM="+Database.MojiIns(formName)+" and LANG="+Database.MojiIns(AppConfig.MyLanguage.ToUpper())
				+" and DATANUM="+SelectedTag.gnum.ToString());
				if(SelectedTag.IsUserForm){
					// Field defaults are reset and columnEdited cleared so that the reload after
					// commit does not treat the grid as edited.
					Database.InitializeFldDefVal();
					columnEdited = false;
					// The shared "ALL" user resets the whole tab definition; any other user only
					// loses the personal USERWHERE setting in the else branch.
					if(userId=="ALL"){
						// MAINTABLE is read first because it supplies both the new FROM text and
						// the column list for InsertFieldDefaults.
						string mainTable = Database.GetStr("select MAINTABLE from "+AppStartup.ETabTbl+" where FORMNAME="
						+Database.MojiIns(formName)+" and TABNUM="+SelectedTag.gnum.ToString());
						string selectStr = "select * ";
						string fromStr = " from "+mainTable+" ";
						// Restores the default query "select * " / " from <main table> ", sets the
						// WHERE, GROUP BY, ORDER BY and UNION text to a single space, and stamps
						// the input date.
						Database.ExeSQL("update "+AppStartup.ETabTbl+" set SELECTSTR="+Database.MojiIns(selectStr)
						+",FROMSTR="+Database.MojiIns(fromStr)
						+",WHERESTR="+Database.MojiIns(" ")
						+",GROUPBYSTR="+Database.MojiIns(" ")
						+",ORDERBYSTR="+Database.MojiIns(" ")
						+",UNIONSTR="+Database.MojiIns(" ")
						+Database.SetInputDate(false)
						+" where FORMNAME="+Database.MojiIns(formName)
						+" and TABNUM="+SelectedTag.gnum.ToString());
						//新たにEfldTblを作る
						InsertFieldDefaults(mainTable, userId, formName, SelectedTag.gnum);
						// The stored query pieces are keyed by the DhName section for this form
						// and tab; each DelCnt removes one key under the shared "ALL" user.
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Select", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "From", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Where", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Groupby", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Orderby", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Union", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "OrderbyPrint", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "EditSize", AppGlobals.AttribType.pub);
						// The fixed-column count uses its own section name, "FixColCount" plus the
						// tab number, e.g. "FixColCount2" for tab 2.
						SettingStore.DelCnt("ALL", formName, "FixColCount"+SelectedTag.gnum.ToString(), "NONE", AppGlobals.AttribType.pub);
						// This EDITFOCUS delete matches on the form section alone, so it clears
						// the setting for every tab of the form.
						SettingStore.ExeSQL("delete "+AppStartup.ContTbl+" where SECTION="+Database.MojiIns(formName)+" and CKEY="+Database.MojiIns("EDITFOCUS"));
					}else{
						// A non-ALL user keeps the shared layout; only that user's USERWHERE entry
						// for this tab is removed.
						SettingStore.DelCnt(userId, formName, Database.DhName(formName, SelectedTag.gnum), "USERWHERE", AppGlobals.AttribType.pub);
					}
				}else{
					// For forms that are not user forms, ETabTbl is left untouched and no field
					// rows are regenerated; only the stored settings are cleared.
					Database.InitializeFldDefVal();
					columnEdited = false;
					if(userId=="ALL"){
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Select", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "From", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Where", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Groupby", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Orderby", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "Union", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "OrderbyPrint", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, Database.DhName(formName, SelectedTag.gnum), "EditSize", AppGlobals.AttribType.pub);
						SettingStore.DelCnt("ALL", formName, "FixColCount"+SelectedTag.gnum.ToString(), "NONE", AppGlobals.AttribType.pub);
						SettingStore.ExeSQL("delete "+AppStartup.ContTbl+" where SECTION="+Database.MojiIns(formName)+" and CKEY="+Database.MojiIns("EDITFOCUS"));
					}else{
						SettingStore.DelCnt(userId, formName, Database.DhName(formName, SelectedTag.gnum), "USERWHERE", AppGlobals.AttribType.pub);
					}
				}
				// The commit comes before ReloadFields so that the grid reloads the state just
				// written.
				Database.EndTrans(MessageTranslator.TransMsg(29208));
				ReloadFields(sender, e);
			}catch(DbOperationException ex){ Database.RBTransErr(MessageTranslator.TransMsg(29208), ex); }
		}

		//DB定義情報の場合、EfldTblに再登録
		private void InsertFieldDefaults(string tableName, string user, string form, int dataNum)
		{ DataRowEditor editor = new DataRowEditor();
			// The "where 1=2" query returns no rows but yields the table's columns in
			// editor.Table; if it fails, a message is shown and nothing is deleted.
			try{ editor.GetSQL("select * from "+tableName+" where 1=2", false, null);
			}catch(DbOperationException){ Dialogs.MsgS(MessageTranslator.TransMsg(47175)+"\r\n"+MessageTranslator.TransMsg(46549)+tableName, null, null); return; }
			// Existing rows for this user, form, language and tab are deleted first, so the rows
			// inserted below do not duplicate them.
			Database.ExeSQL("delete from "+AppStartup.EfldTbl+" where USERID="+Database.MojiIns(user)
			+" and FORM="+Database.MojiIns(form)+" and LANG="+Database.MojiIns(MessageTranslator.ReadLanguage.ToUpper())
			+" and DATANUM="+dataNum.ToString());
			// Sequence numbers start at 0 here, so the first column gets Seq 0, the second Seq 1,
			// and so on in table column order.
			int seq = 0;
			FieldDataAccess fields = new FieldDataAccess();
			foreach(DataColumn column in editor.Table.Columns){
				string fieldName = column.ColumnName;
				TEfldRc rec = new TEfldRc();
				// GroupLevel stays 0 for "ALL" and is otherwise looked up for the user; each
				// column's caption starts as its own name and is marked displayed.
				rec.Form=form.ToUpper(); rec.DataNum=dataNum; rec.Lang=MessageTranslator.ReadLanguage.ToUpper(); rec.UserID=userId;
				rec.GroupLevel=0; if(user!="ALL") rec.GroupLevel=Records.GetGroupLevel(Records, user); rec.Field=fieldName; rec.Caption=fieldName;
				rec.Seq=seq; rec.DoDisp=1;
				// Each column adds and fills one row; the single Post after the loop writes them
				// all.
				fields.AddRow(true); fields.Put(rec); seq++;
			}
			fields.Post(true, false, true);
		}

		//色ボタン
		private void PickCellColor(object sender, EventArgs e)
		{ if(TextExtensions.isNull(SelectedTag.FieldConfig)) return;
			// Allows custom colors in the dialog as well as the basic palette.
			ColorPicker.AllowFullOpen = true;
			ColorPicker.AnyColor = true;
			if(ColorPicker.ShowDialog()==DialogResult.OK){
				// Only a current cell in the BColor or FColor column takes the color; a cell in
				// any other column leaves the grid unchanged after OK.
				if(TextExtensions.isNotNull(fieldGrid.CurrentCell)){
					if(fieldGrid.CurrentCell.OwningColumn.DataPropertyName=="BColor"){
						// Both the cell value and its background are set, so each color cell shows
						// the stored color as its own background.
						fieldGrid.CurrentRow.Cells["BColor"].Value = ColorPicker.Color;
						fieldGrid.CurrentRow.Cells["BColor"].Style.BackColor = ColorPicker.Color;
					}
					if(fieldGrid.CurrentCell.OwningColumn.DataPropertyName=="FColor"){
						fieldGrid.CurrentRow.Cells["FColor"].Value = ColorPicker.Color;
						fieldGrid.CurrentRow.Cells["FColor"].Style.BackColor = ColorPicker.Color;
					}
				}
			}
		}

		//変更時
		private void MarkDirty(object sender, EventArgs e){ isDirty = true; }

		//左固定カラム指定のテキスト変更
		private void ApplyColumnWidth(object sender, EventArgs e)
		{ FormEnvironment.SetGridWidth(fieldGrid, WidthColumnIndex, 0);
			if(fieldGrid.Columns.Count>WidthColumnIndex && fieldGrid.Columns[WidthColumnIndex].Width<MinDropDownWidth)
				fieldGrid.Columns[WidthColumnIndex].Width = MinDropDownWidth;
		}

		//表示位置
		private void ActivateTextBox(TextBox textBox, int mode)
		{ MultilineToggle toggle=new MultilineToggle(); toggle.editBox=textBox;
			// Both delegates act on the same toggle, which wraps the given text box.
			System.Action singleLine = new System.Action(toggle.SetSingleLine);
			System.Action multiLine = new System.Action(toggle.SetMultiLine);
			// isBuildingGrid guards against re-entry: while one toggle is running, nested calls
			// return at once and change nothing.
			if(isBuildingGrid) return;
			isBuildingGrid = true;
			// Mode 0 always leaves the box single-line. Mode 1 flips it: a multiline box becomes
			// single-line and a single-line box becomes multiline, so clicking the same icon twice
			// expands and then collapses a box.
			if(toggle.editBox.Multiline || mode==0){ singleLine(); }
			else if(toggle.editBox.Multiline){ singleLine(); }else{ multiLine(); }
			isBuildingGrid = false;
		}

		//コントロールのフォーカス
		private void ActivateSelectedEditor(object sender, EventArgs e)
		{ if(sender==(object)ListIcon || sender==(object)LeftAnchorBox){ ActivateTextBox(LeftAnchorBox, 1);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)ColorIconA || sender==(object)selectBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 1); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)FontIcon || sender==(object)fromBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 1); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)ColorIconB || sender==(object)whereBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 1); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)ExportIcon || sender==(object)userWhereBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 1);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)TreeIcon || sender==(object)groupByBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 1); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)ImageIcon || sender==(object)orderByBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 1); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)HelpIcon || sender==(object)unionBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 1);
			}else if(sender==(object)SearchIcon || sender==(object)orderByPrintBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 1); ActivateTextBox(userNoteBox, 0); ActivateTextBox(unionBox, 0);
			}else if(sender==(object)ToggleIcon || sender==(object)userNoteBox){ ActivateTextBox(LeftAnchorBox, 0);
				ActivateTextBox(selectBox, 0); ActivateTextBox(fromBox, 0); ActivateTextBox(whereBox, 0); ActivateTextBox(userWhereBox, 0);
				ActivateTextBox(groupByBox, 0); ActivateTextBox(orderByBox, 0); ActivateTextBox(orderByPrintBox, 0); ActivateTextBox(userNoteBox, 1); ActivateTextBox(unionBox, 0); }
		}
		/// <summary>
		/// Entering a box only triggers the toggle while it is single-line, so focusing an already
		/// expanded box does not collapse it.
		/// </summary>
		private void OnEditorEnter2(object sender, EventArgs e)
		{ if(sender is TextBox && !((TextBox)sender).Multiline) ActivateSelectedEditor(sender, e); }
		/// <summary>
		/// Leaving any text box forces it back to a single line.
		/// </summary>
		private void OnEditorLeave(object sender, EventArgs e){ if(sender is TextBox) ActivateTextBox((TextBox)sender, 0); }

		//カラー
		private void OnPickColor(object sender, EventArgs e){ PickCellColor(sender, e); }

		//列指定(Tabを移動する)
		private void ShowSwitchView(object sender, EventArgs e){ FormDialog.Switch(true); }

		//ユーザーフォーム新規登録
		private void CreateForm(int formType, string formName, string formTitle, string tabTitle, string mainTable)
		{ DataRowEditor editor=new DataRowEditor();
			// The probe query only checks that the main table exists and provides its columns; any
			// failure shows a message and returns before any write.
			try{ editor.GetSQL("select * from "+mainTable+" where 1=2", false, null);
			}catch{
				Dialogs.MsgS(MessageTranslator.TransMsg(46097), null, null); return; }
			// If a form with this name already exists, the user must confirm replacing it;
			// forms.FormID at the replace step refers to the record this query found.
			FormDataAccess forms=new FormDataAccess(); bool replace=false;
			if(forms.GetSQL("select * from "+AppStartup.EFrmTbl+" where FORMNAME="+Database.MojiIns(formName), false, null)){
				if(Dialogs.MsgDlg(MessageTranslator.TransMsg(46098)+"\r\n"
				+MessageTranslator.TransMsg(46099)+MessageTranslator.TransMsg(42356)+formName, null)){ replace=true;
				}else{ return; }
			}
			try{ Database.BeginTrans(MessageTranslator.TransMsg(46084), true);
				if(replace){
					// Replacing first removes the old form, its tabs and its field rows, then
					// resets any BTNTYPE that points at the old form ID to 0 without touching the
					// input date.
					Database.ExeSQL("delete from "+AppStartup.EFrmTbl+" where FORMNAME="+Database.MojiIns(formName));
					Database.ExeSQL("delete from "+AppStartup.ETabTbl+" where FORMNAME="+Database.MojiIns(formName));
					Database.ExeSQL("delete from "+AppStartup.EfldTbl+" where FORM="+Database.MojiIns(formName));
					Database.ExeSQLNoInputDate("update "+AppStartup.EfldTbl+" set BTNTYPE=0 where BTNTYPE="+forms.FormID.ToString());
				}
				EditorFormDefinition form = new EditorFormDefinition();
				form.FormName=formName.ToUpper(); form.FormTitle=formTitle; form.FormType=formType;
					// Form type 1 gets the search-form container name; every other type gets the
					// ordinary user-form container.
					if(formType==1){ form.Container=FieldList.fcN_UserSearchForm.Name.ToUpper(); }else{
						form.Container=FieldList.fcN_UserForm.Name.ToUpper(); } form.Seq=0;
					// The new form gets its ID from NextFormId, which never returns a value below
					// 10000.
					form.FormID=NextFormId(); forms.Insert(form);
				TabDataAccess tabs = new TabDataAccess();
					TETabRc tab = new TETabRc();
					// A new form starts with a single tab, number 0, whose query is "select * "
					// from the main table.
					tab.FormName=formName.ToUpper(); tab.TabNum=0; tab.TabTitle=tabTitle; tab.MainTable=mainTable;
					tab.SelectStr="select * "; tab.FromStr=" from "+mainTable+" ";
						tabs.Insert(tab);
						FieldDataAccess fields = new FieldDataAccess();

							// Field rows start at Seq 1 and use DataNum 0 to match tab 0, with one
							// shared "ALL" row per column.
							int seq = 1;
							foreach(DataColumn column in editor.Table.Columns){
								TEfldRc rec = new TEfldRc();
								rec.Clear(); rec.UserID="ALL"; rec.GroupLevel=0; rec.Lang=MessageTranslator.ReadLanguage.ToUpper();
								rec.Form=formName.ToUpper(); rec.DataNum=0; rec.Seq=seq; rec.Field=column.ColumnName; rec.Caption=rec.Field; rec.DoDisp=1;
									fields.AddRow(true); fields.Put(rec); seq++;
							}
							fields.Post(true, false, true);
							// Once the commit succeeds, the tree is rebuilt and the new form's
							// first tab is selected.
							Database.EndTrans(MessageTranslator.TransMsg(46084));
							RebuildTree();
							SelectTab(formName, 0);
			}catch(Exception ex){
				// Any exception raised after BeginTrans rolls back every step above, including the
				// deletes done for a replace.
				Database.RBTransErr(MessageTranslator.TransMsg(46084), ex);
			}
		}
		private int NextFormId()
		{ int maxId=SettingStore.GetMaxID(AppStartup.EFrmTbl);
			int result=maxId;
			bool exists = Database.GetInt("select count(*) from "+AppStartup.EFrmTbl+" where FORMID="+maxId.ToString())>0;
			// A reported ID of 10000 or more that is not yet in use is returned as is, and the
			// stored last ID is not rewritten.
			if(maxId>=10000 && !exists)
				return maxId;
			// Otherwise the new ID is the larger of 10000 and MAX(FORMID)+1, and it is saved as
			// XEFRM_LastID. For example, a reported 500 with a table maximum of 120 gives 10000,
			// and a reported 10005 that is in use with a maximum of 10010 gives 10011.
			if(maxId<10000 || exists){
				int nextId = Database.GetInt("select MAX(FORMID) from "+AppStartup.EFrmTbl)+1;
				int newId = 10000;
				if(10000<nextId)
					newId = nextId;
				SettingStore.SetDcm("ALL", "GENERAL", "XEFRM_LastID", "NONE", newId, AppGlobals.AttribType.pub);
				result = newId;
			}
			return result;
		}

		//新規登録ボタン
		private void AddTabToParentForm(object sender, EventArgs e){ TreeNode node = formTree.SelectedNode;
			// Treats the selected node as a tab, so its parent's Name is the form that gets the
			// new tab.
			if(node==null) return; MakeNewTab(node.Parent.Name);
		}
		/// <summary>
		/// Uses the selected node's own Name as the form, for when a form node itself is selected.
		/// </summary>
		private void AddTabToSelectedForm(object sender, EventArgs e)
		{ TreeNode node = formTree.SelectedNode; if(node==null) return; MakeNewTab(node.Name); }

		//選択フォームの選択
		private void SelectTab(string formName, int tabNum){ TreeNode node = FindTabNode(formName, tabNum, formTree.Nodes); if(node!=null) formTree.SelectedNode = node; }
		/// <summary>
		/// Searches depth-first for a node whose Name matches "&lt;FORM&gt;_DATA&lt;tab&gt;"
		/// regardless of case, e.g. ("order", 2) matches "ORDER_DATA2". It returns the first match
		/// in tree order, or null.
		/// </summary>
		private TreeNode FindTabNode(string formName, int tabNum, TreeNodeCollection nodes)
		{ if(nodes==null) return null; TreeNode found = null;
			foreach(TreeNode child in nodes){
				if(child.Name.ToUpper()==formName.ToUpper()+"_DATA"+tabNum.ToString()) found = child;
				else { found = FindTabNode(formName, tabNum, child.Nodes); }
				if(found!=null) break; } return found; }

		//フォーム(タブ)新規登録
		public void MakeNewTab(string formName)
		{ TResultRc[] results;
			// Asks for two text values, the tab title first and the main table second; only OK
			// continues.
			if(Dialogs.InputQuery(MessageTranslator.TransMsg(46084), MessageTranslator.TransMsg(46100),
			new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", MessageTranslator.TransMsg(46093), "", TIQType.Txt, "", MessageTranslator.TransMsg(46092), "", TIQType.Txt, out results)==DialogButton.OK){
				DataRowEditor editor = new DataRowEditor();
				string tabTitle = results[0].ResultStr;
				string mainTable = results[1].ResultStr;
				// The main table is probed before the transaction starts; if it can't be queried,
				// nothing is written.
				try{ editor.GetSQL("select * from "+mainTable+" where 1=2", false, null);
				}catch{
					Dialogs.MsgS(MessageTranslator.TransMsg(46097)+"\r\n"+MessageTranslator.TransMsg(46101)+mainTable, null, null); return; }
				try{ Database.BeginTrans(MessageTranslator.TransMsg(46102), true);
					TabDataAccess tabs = new TabDataAccess();
					TETabRc tab = new TETabRc();
						tab.FormName=formName;
						// The new tab number is one past the form's highest, e.g. existing tabs 0,
						// 1 and 2 give 3.
						tab.TabNum=Database.GetInt("select MAX(TABNUM)+1 from "+AppStartup.ETabTbl+" where FORMNAME="+Database.MojiIns(formName));
						tab.TabTitle=tabTitle; tab.MainTable=mainTable; tab.SelectStr="select * "; tab.FromStr=" from "+mainTable+" ";
						tabs.Insert(tab);

							FieldDataAccess fields = new FieldDataAccess();
								int seq = 1;
								foreach(DataColumn column in editor.Table.Columns){
									TEfldRc rec = new TEfldRc();
									rec.Clear(); rec.UserID="ALL"; rec.GroupLevel=0; rec.Lang=MessageTranslator.ReadLanguage.ToUpper();
									// DataNum ties each field row to the new tab number, with Seq
									// starting at 1 in column order.
									rec.Form=formName; rec.DataNum=tab.TabNum; rec.Seq=seq; rec.Field=column.ColumnName; rec.Caption=rec.Field; rec.DoDisp=1;
										fields.AddRow(true); fields.Put(rec); seq++;
								}
								fields.Post(true, false, true);
								Database.EndTrans(MessageTranslator.TransMsg(46102));
								// After the commit, the tree is rebuilt and the new tab is
								// selected by form name and number.
								RebuildTree();
								SelectTab(formName, tab.TabNum);
				}catch(Exception ex){
					Database.RBTransErr(MessageTranslator.TransMsg(46102), ex);
				}
			}
		}

		//フォーム名の更新
		private void RenameTab(object sender, EventArgs e)
		{ TreeNode node = formTree.SelectedNode;
			// Needs a tab node with a Tag, because the tab number is read from it.
			if(node==null || node.Tag==null) return;
			TResultRc[] results;
			if(Dialogs.InputQuery(MessageTranslator.TransMsg(46103), "",
			new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", MessageTranslator.TransMsg(46104), node.Text, TIQType.Txt, out results)==DialogButton.OK){
				string newTitle = results[0].ResultStr;
				// An empty title shows a message and writes nothing.
				if(TextExtensions.isNull(newTitle)){
					Dialogs.MsgS(MessageTranslator.TransMsg(46105), null, null);
				}else{
					string formName = node.Parent.Name;
					int tabNum = ((TTblGNum)(node.Tag)).gnum;
					// A single update outside any transaction; the tree text changes only after it
					// returns without an exception.
					Database.ExeSQL("update "+AppStartup.ETabTbl+" set TABTITLE="+Database.MojiIns(newTitle)
					+" where FORMNAME="+Database.MojiIns(formName)+" and TABNUM="+tabNum.ToString());
					node.Text = newTitle;
				}
			}
		}

		//フォーム(タブ)削除
		private void DeleteTab(object sender, EventArgs e)
		{ TreeNode node = formTree.SelectedNode;
			if(node==null) return;
			if(Dialogs.MsgDlg(MessageTranslator.TransMsg(46106)+"\r\n\r\n"
			+MessageTranslator.TransMsg(46107)+node.Parent.Text+"  "+MessageTranslator.TransMsg(46108)+node.Text, null)){
				try{ Database.BeginTrans(MessageTranslator.TransMsg(46090), true);
					// The tab number is read inside the try, so a node without a TTblGNum tag is
					// handled by the rollback path.
					int tabNum = ((TTblGNum)(node.Tag)).gnum;
					string formName = node.Parent.Name;
					// Deletes the tab and its field rows for every user and language.
					Database.ExeSQL("delete from "+AppStartup.ETabTbl+" where FORMNAME="+Database.MojiIns(formName)
					+" and TABNUM="+tabNum.ToString());
					Database.ExeSQL("delete from "+AppStartup.EfldTbl+" where FORM="+Database.MojiIns(formName)
					+" and DATANUM="+tabNum.ToString());
					TabDataAccess tabs = new TabDataAccess();
					// Renumbers the remaining tabs from 0 in ascending TABNUM order and moves
					// their field rows along, e.g. after deleting tab 1 of 0, 1 and 2, tab 2
					// becomes 1. Ascending order means each tab moves to a number that no tab
					// still waiting to be processed holds.
					if(tabs.GetSQL("select * from "+AppStartup.ETabTbl+" where FORMNAME="+Database.MojiIns(formName)+" order by TABNUM", false, null)){
						int newNum = 0;
						do{
							Database.ExeSQL("update "+AppStartup.ETabTbl+" set TABNUM="+newNum.ToString()
							+Database.SetInputDate(false)+" where FORMNAME="+Database.MojiIns(formName)
							+" and TABNUM="+tabs.TabNum.ToString());

							Database.ExeSQL("update "+AppStartup.EfldTbl+" set DATANUM="+newNum.ToString()
							+Database.SetInputDate(false)+" where FORM="+Database.MojiIns(formName)
							+" and DATANUM="+tabs.TabNum.ToString());

							newNum++;
						}while(tabs.Next());
					}
					Database.EndTrans(MessageTranslator.TransMsg(46090));
					// The node is removed and the tree rebuilt after the commit; tab 0 is selected
					// only if the form still has tabs.
					node.Parent.Nodes.Remove(node);
					RebuildTree();
					if(tabs.RecordCount>0){
						SelectTab(formName, 0); }
				}catch(Exception ex){
					Database.RBTransErr(MessageTranslator.TransMsg(46090), ex);
				}
			}
		}

		//生フォーム編集
		private void OnSwitchViewClick(object sender, EventArgs e){ ShowSwitchView(sender, e); }

		//ユーザーフォーム名の更新
		private void RenameForm(object sender, EventArgs e)
		{ TreeNode node = formTree.SelectedNode;
			// For a form node, node.Name is the FORMNAME key, and only the title in EFrmTbl
			// changes.
			if(node==null) return;
			TResultRc[] results;
			if(Dialogs.InputQuery(MessageTranslator.TransMsg(46109), "",
			new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", MessageTranslator.TransMsg(46104), node.Text, TIQType.Txt, out results)==DialogButton.OK){
				string newTitle = results[0].ResultStr;
				if(TextExtensions.isNull(newTitle)){
					Dialogs.MsgS(MessageTranslator.TransMsg(46105), null, null);
				}else{
					Database.ExeSQL("update "+AppStartup.EFrmTbl+" set FORMTITLE="+Database.MojiIns(newTitle)
					+" where FORMNAME="+Database.MojiIns(node.Name));
					node.Text = newTitle;
				}
			}
		}

		//ユーザーフォーム削除
		private void DeleteForm(object sender, EventArgs e)
		{ TreeNode node = formTree.SelectedNode;
			if(node==null) return;
			if(Dialogs.MsgDlg(MessageTranslator.TransMsg(46110)+"\r\n\r\n"+MessageTranslator.TransMsg(46107)+node.Text, null)){
				try{
					Database.BeginTrans(MessageTranslator.TransMsg(46087), true);
					string formName = node.Name;
					// FORMID is read before the form row is deleted, because it is needed
					// afterwards to clear the BTNTYPE references.
					int formId = Database.GetInt("select FORMID from "+AppStartup.EFrmTbl+" where FORMNAME="+Database.MojiIns(formName));

						Database.ExeSQL("delete from "+AppStartup.ETabTbl+" where FORMNAME="+Database.MojiIns(formName));
						Database.ExeSQL("delete from "+AppStartup.EFrmTbl+" where FORMNAME="+Database.MojiIns(formName));
						Database.ExeSQL("delete from "+AppStartup.EfldTbl+" where FORM="+Database.MojiIns(formName));
						Database.ExeSQLNoInputDate("update "+AppStartup.EfldTbl+" set BTNTYPE=0 where BTNTYPE="+formId.ToString());
					Database.EndTrans(MessageTranslator.TransMsg(46087));
						// The tree node is removed only after the commit succeeds, so a rollback
						// leaves the tree matching the database.
						node.Parent.Nodes.Remove(node);
				}catch(Exception ex){
					Database.RBTransErr(MessageTranslator.TransMsg(46087), ex);
				}
			}
		}
	}
}

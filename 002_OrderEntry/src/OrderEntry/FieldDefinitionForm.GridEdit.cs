/*
 * Handles the menu, dialog, grid and tree events of the field definition form. It validates and
 * creates new screen definitions, swaps a tab's main table and can regenerate its field rows in
 * one transaction, moves values between the field grid and a single text editor, keeps the color
 * cells in step with two stored colors, and writes the generated SQL of the walked functions to a
 * text file. Table names typed by the user are checked against a character pattern and then probed
 * with a query that returns no rows before they are used. Grid editing shares state:
 * LeftAnchorBox.Tag holds the cell being edited, and editorDirty records whether its text changed
 * since it was loaded. The SQL export recurses through the function tree, reports progress and
 * honors cancellation at each step, and its finally block resets the export flags and stops the
 * counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry
{


    public partial class FieldDefinitionForm : BaseDockForm2
    {

        /// <summary>
        /// Leaves both menu items unchanged when there is no selected node or the node has no tag,
        /// so they keep whatever state the previous call gave them.
        /// </summary>
        private void UpdateMenuEnabled(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = this.formTree.SelectedNode;
            if (node == null || node.Tag == null)
            {
                return;
            }
            // Compares references through object casts, so only the very same configuration
            // instance counts as the user search form, not an equal one.
            bool isUserSearch = (object)((FieldDefinitionForm.TTblGNum)node.Tag).FieldConfig == (object)FieldList.fcN_UserSearchForm;
            this.ExpandMenuItem.Enabled = !isUserSearch;
            this.RefreshMenuItem.Enabled = !isUserSearch;
        }

        /// <summary>
        /// Fills ColumnNames with a fixed list of reserved form names; later calls return early
        /// while the list is non-empty, so the list is built only on the first call.
        /// </summary>
        private void LoadReservedNames()
        {
            if (this.ColumnNames != null && this.ColumnNames.Count > 0)
            {
                return;
            }
            this.ColumnNames = new List<string>(new string[] {
                "AINPT", "AINPTH", "AINPTK", "AINPTM", "AKENS", "AOKUR", "APAY", "APICK", "ARIRE", "ASING", "ASOKO", "ATACT",
                "ETRANREAD", "ETRANWRITE", "HAISO", "HLOAD",
                "JINPT", "JLIST", "JLNKA", "JMITU", "JNYUK", "JOKUR", "JPACT", "JPICK", "JPRIN", "JRECE", "JRIRE", "JSKYU", "JURIK",
                "MAREA", "MBAIK", "MBANK", "MBUNK", "MCALE", "MCHNG", "MCURR", "MCUST", "MDIVI", "MINFO", "MITEM", "MJIKA", "MKOUT",
                "MPACK", "MPAY", "MPRTS", "MSECT", "MSPRT", "MTANK", "MTEIK", "MTMPL", "MTOGO", "MVHCL", "MWMAN", "MWORK",
                "PAPPROVE", "PBUMO", "PCHNG", "PDELV", "PGNTCRT", "PINPT", "PINPTH", "PKANP", "PLOAD", "PMAKESLIP", "PPAY", "PPICK",
                "PRINMATE", "PRINSAGY", "PROJE", "PSEIB", "PSEIK",
                "QATOK", "QCOST", "QCOSTSIBORI", "QFUKU", "QGNKB", "QGNKI", "QGNKL", "QGNKS", "QIRAI", "QKAIK", "QLIST", "QLISTH",
                "QLISTP", "QLISTSH", "QLTOG", "QMMST", "QRIRE", "QSAIB", "QSEIB", "QSIKA", "QSLTH", "QUKEB", "QUSER", "QZAIK",
                "QZAIKACT", "QZOLD", "TDICT", "TESTFRM", "VRSRV", "VSRVC", "WHOST", "WTRML",
                "SBAIK", "SBANK", "SCURR", "SCUST", "SINFO", "SITEM", "SJEXCEPT", "SJIKA", "SKOUT", "SMFCT", "SPAYM", "SPROJ",
                "SRECE", "SSACT", "SSECT", "SSEIB", "SSLIP", "STANK", "STEIK", "STOGO", "STREE", "SVHCL", "SWMAN", "SWORK", "SZAIK",
                "EDATABASE", "ENVALLCHANGE", "ENVDABASE", "ENVDATACHECK", "ENVDELOLDDATA", "ENVFIELD", "ENVHARDKEY", "ENVRECALC",
                "ENVREVCHECK", "ENVRIREKIZAIKODIFF", "ENVROLL", "ENVSET", "ENVSET_HOJYO", "ENVTANA", "ENVUPDATE", "ENVUSER",
                "ENVUSERFIELD", "ENVVERUP", "ETEIK", "ETRANTXTREAD", "ETRANTXTWRITE", "ETXTREAD", "ETXTWRITE"
            });
        }

        /// <summary>
        /// Accepts only word characters, dots and square brackets, e.g. 'dbo.[ORDERS]' passes while
        /// 'ORDERS x' or 'A;B' fails on the space or semicolon; null and the empty string return
        /// false.
        /// </summary>
        private static bool IsPlainTableName(string name)
        {
            return name != null && Regex.IsMatch(name, @"^[\w.\[\]]+$");
        }

        private void SaveNewTable(object sender, System.EventArgs e)
        {
            // Reads the dialog inputs: group index, form name, form title, tab title and main
            // table.
            int groupIndex = this.StatusPanel._ItemIndex;
            string formName = this.BottomSideItem._TextVal;
            string formTitle = this.TopSideItem._TextVal;
            string tabTitle = this.RightSideItem._TextVal;
            string mainTable = this.LeftSideItem._TextVal;
            // Collects validation failures; the three form-name checks assign message directly, so
            // a later name error replaces an earlier one, while the title and table checks pass
            // the existing message to BetweenAddStr with a line break.
            string message = "";
            if (TextExtensions.isNull(formName))
            {
                message = MessageTranslator.TransMsg(46111);
            }
            // Rejects any character outside letters, digits and the listed punctuation, e.g.
            // 'ORDER_1' passes and 'Order 1' fails on its space.
            if (TextExtensions.isNotNull(formName) && Regex.IsMatch(formName, "[^a-zA-Z0-9-_]"))
            {
                message = MessageTranslator.TransMsg(46211);
            }
            LoadReservedNames();
            // Compares the upper-cased input, so a form name 'mitem' clashes with the reserved
            // 'MITEM'.
            if (this.ColumnNames.Contains(formName.ToUpper()))
            {
                message = MessageTranslator.TransMsg(46544) + "\r\n" + MessageTranslator.TransMsg(42356) + formName;
            }
            if (TextExtensions.isNull(formTitle))
            {
                message = Dialogs.BetweenAddStr("\r\n", message, MessageTranslator.TransMsg(46112));
            }
            if (TextExtensions.isNull(tabTitle))
            {
                message = Dialogs.BetweenAddStr("\r\n", message, MessageTranslator.TransMsg(46113));
            }
            if (TextExtensions.isNull(mainTable))
            {
                message = Dialogs.BetweenAddStr("\r\n", message, MessageTranslator.TransMsg(46114));
            }
            else
            {
                // Probes the table with a 'where 1=2' query, which returns no rows but still fails
                // if the name cannot be queried; any exception, including the ArgumentException
                // from the pattern check, appends the table error to the message.
                DataRowEditor probe = new DataRowEditor();
                try
                {
                    if (!IsPlainTableName(mainTable))
                    {
                        throw new ArgumentException(mainTable);
                    }
                    probe.GetSQL("select * from " + mainTable + " where 1=2", false, null);
                }
                catch
                {
                    message = Dialogs.BetweenAddStr("\r\n", message, MessageTranslator.TransMsg(46097) + "\r\n" + MessageTranslator.TransMsg(46101) + mainTable);
                    AppStartup.Err.Clear();
                }
            }
            // All collected errors are shown together and the method returns, so nothing is
            // created and the dialog stays open for correction.
            if (TextExtensions.isNotNull(message))
            {
                Dialogs.MsgS(message, null, null);
                return;
            }
            // Reached only when every check passed: creates the form, switches the dialog off and
            // empties the inputs so the next entry starts blank.
            this.CreateForm(groupIndex, formName, formTitle, tabTitle, mainTable);
            this.FormDialog.Switch(false);
            this.ClearInputFields();
        }

        /// <summary>
        /// Cancel runs the same cleanup as a successful save without creating anything.
        /// </summary>
        private void CancelNewTable(object sender, System.EventArgs e)
        {
            this.FormDialog.Switch(false);
            this.ClearInputFields();
        }

        private void ClearInputFields()
        {
            this.BottomSideItem.SetStrVal("");
            this.TopSideItem.SetStrVal("");
            this.RightSideItem.SetStrVal("");
            this.LeftSideItem.SetStrVal("");
        }

        /// <summary>
        /// Replaces the text of whichever SQL clause box has focus with X_TblHenkan applied to the
        /// matching original string in PreviewContext; boxes are tested in the order select, from,
        /// where, group by, order by, union and only the first focused one changes. Nothing happens
        /// for user forms, when no tagged node is selected, or when PreviewContext is null.
        /// </summary>
        private void ConvertFocusedText(object sender, System.EventArgs e)
        {
            if (this.formTree.SelectedNode != null && this.formTree.SelectedNode.Tag != null && !((FieldDefinitionForm.TTblGNum)this.formTree.SelectedNode.Tag).IsUserForm && TextExtensions.isNotNull(this.PreviewContext))
            {
                if (this.selectBox.Focused)
                {
                    this.selectBox.Text = Database.X_TblHenkan(this.PreviewContext.SelectOrgStr, false, false);
                    return;
                }
                if (this.fromBox.Focused)
                {
                    this.fromBox.Text = Database.X_TblHenkan(this.PreviewContext.FromOrgStr, false, false);
                    return;
                }
                if (this.whereBox.Focused)
                {
                    this.whereBox.Text = Database.X_TblHenkan(this.PreviewContext.WhereOrgStr, false, false);
                    return;
                }
                if (this.groupByBox.Focused)
                {
                    this.groupByBox.Text = Database.X_TblHenkan(this.PreviewContext.GroupByOrgStr, false, false);
                    return;
                }
                if (this.orderByBox.Focused)
                {
                    this.orderByBox.Text = Database.X_TblHenkan(this.PreviewContext.OrderByOrgStr, false, false);
                    return;
                }
                if (this.unionBox.Focused)
                {
                    this.unionBox.Text = Database.X_TblHenkan(this.PreviewContext.UnionOrgStr, false, false);
                }
            }
        }

        /// <summary>
        /// When the current cell is in a color column, copies that row's back color from the column
        /// at ContextColumnIndexA or ContextColumnIndexB into PrimaryColor or SecondaryColor, which
        /// ApplyCellColor later writes back.
        /// </summary>
        private void GridCellChanged(object sender, System.EventArgs e)
        {
            if (TextExtensions.isNotNull(this.fieldGrid.CurrentCell))
            {
                if (this.fieldGrid.CurrentCell.OwningColumn.DataPropertyName == "BColor")
                {
                    this.PrimaryColor = this.fieldGrid[this.ContextColumnIndexA, this.fieldGrid.CurrentRow.Index].Style.BackColor;
                }
                if (this.fieldGrid.CurrentCell.OwningColumn.DataPropertyName == "FColor")
                {
                    this.SecondaryColor = this.fieldGrid[this.ContextColumnIndexB, this.fieldGrid.CurrentRow.Index].Style.BackColor;
                }
            }
        }

        /// <summary>
        /// Replaces the main table of the selected tab: reads the current table, prompts until a
        /// non-empty name or cancel, probes the new name, then updates the tab row in a transaction
        /// and, if the user agrees, resets the SQL clauses and rebuilds one field row per column of
        /// the new table.
        /// </summary>
        private void ChangeMainTable(object sender, System.EventArgs e)
        {
            TreeNode node = this.formTree.SelectedNode;
            if (node == null || node.Tag == null)
            {
                return;
            }
            // The selected node's parent supplies the form name and the tag's gnum the tab number,
            // which is used as TABNUM in the tab table and DATANUM in the field table.
            string formName = node.Parent.Name;
            int tabNum = ((FieldDefinitionForm.TTblGNum)node.Tag).gnum;
            string currentTable = Database.GetStr("select MAINTABLE from " + AppStartup.ETabTbl + " where FORMNAME=" + Database.MojiIns(formName) + " and TABNUM=" + tabNum.ToString());
            string newTable = "";
            TResultRc[] results;
            DialogButton answer;
            // An empty answer shows a warning and prompts again; any answer other than OK leaves
            // the method at once, so the loop ends only with a non-empty name.
            do
            {
                answer = Dialogs.InputQuery(MessageTranslator.TransMsg(46545), "", new DialogButton[] {
                    DialogButton.OK,
                    DialogButton.Cancel
                }, "", MessageTranslator.TransMsg(46546) + "\r\n" + MessageTranslator.TransMsg(46547) + currentTable, newTable, TIQType.Txt, out results, null);
                if (answer != DialogButton.OK)
                {
                    return;
                }
                newTable = results[0].ResultStr;
                if (TextExtensions.isNull(newTable))
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(46548), null, null);
                }
            }
            while (TextExtensions.isNull(newTable));
            // answer is always OK here, because every other answer returned inside the loop.
            if (answer == DialogButton.OK)
            {
                // probe keeps the zero-row result; its Table.Columns later supplies the column
                // list for the rebuilt field rows, so the probe has to succeed before any update.
                DataRowEditor probe = new DataRowEditor();
                try
                {
                    if (!IsPlainTableName(newTable))
                    {
                        throw new ArgumentException(newTable);
                    }
                    probe.GetSQL("select * from " + newTable + " where 1=2", false, null);
                }
                catch
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(46097) + "\r\n" + MessageTranslator.TransMsg(46549) + newTable, null, null);
                    AppStartup.Err.Clear();
                    return;
                }
                try
                {
                    // Both updates and the field delete and insert run between BeginTrans and
                    // EndTrans with the same label; an exception skips EndTrans and goes to
                    // RBTransErr instead.
                    Database.BeginTrans(MessageTranslator.TransMsg(46550), true);
                    Database.ExeSQL("update " + AppStartup.ETabTbl + " set MAINTABLE=" + Database.MojiIns(newTable) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(formName) + " and TABNUM=" + tabNum.ToString());
                    Dialogs.MsgS(MessageTranslator.TransMsg(46551) + "\r\n" + MessageTranslator.TransMsg(46552) + newTable, null, null);
                    // Optional second step confirmed by the user: resets the stored clauses and
                    // replaces this tab's field definitions.
                    if (Dialogs.MsgDlg(MessageTranslator.TransMsg(46553) + "\r\n" + MessageTranslator.TransMsg(46554), null))
                    {
                        string selectStr = "select * ";
                        // fromStr starts with a space, so selectStr plus fromStr reads 'select *
                        // from NEWTBL' for a table NEWTBL.
                        string fromStr = " from " + newTable;
                        string whereStr = "";
                        string groupByStr = "";
                        string orderByStr = "";
                        string unionStr = "";
                        Database.ExeSQL("update " + AppStartup.ETabTbl + " set SELECTSTR=" + Database.MojiIns(selectStr) + ",FROMSTR=" + Database.MojiIns(fromStr) + ",WHERESTR=" + Database.MojiIns(whereStr) + ",GROUPBYSTR=" + Database.MojiIns(groupByStr) + ",ORDERBYSTR=" + Database.MojiIns(orderByStr) + ",UNIONSTR=" + Database.MojiIns(unionStr) + Database.SetInputDate(false) + " where FORMNAME=" + Database.MojiIns(formName) + " and TABNUM=" + tabNum.ToString());
                        Database.ExeSQLNoInputDate("delete from " + AppStartup.EfldTbl + " where FORM=" + Database.MojiIns(formName) + " and DATANUM=" + tabNum.ToString());
                        FieldDataAccess fieldData = new FieldDataAccess();
                        // Sequence numbers start at 1 and follow the probe's column order, e.g.
                        // columns ID, NAME, QTY become Seq 1, 2, 3, each displayed and captioned
                        // with its own name, for user ALL at group level 0 in the current
                        // upper-cased language.
                        int seq = 1;
                        foreach (DataColumn column in probe.Table.Columns)
                        {
                            TEfldRc fieldRec;
                            fieldRec = default(TEfldRc);
                            fieldRec.Clear();
                            fieldRec.UserID = "ALL";
                            fieldRec.GroupLevel = 0;
                            fieldRec.Lang = MessageTranslator.ReadLanguage.ToUpper();
                            fieldRec.Form = formName;
                            fieldRec.DataNum = tabNum;
                            fieldRec.Seq = seq;
                            fieldRec.Field = column.ColumnName;
                            fieldRec.Caption = fieldRec.Field;
                            fieldRec.DoDisp = 1;
                            fieldData.AddRow(true);
                            fieldData.Put(fieldRec);
                            seq++;
                        }
                        // All new rows are posted in one call after the loop, still inside the
                        // transaction.
                        fieldData.Post(true, false, true);
                    }
                    Database.EndTrans(MessageTranslator.TransMsg(46550));
                    // The tree is rebuilt after EndTrans and the same tab is selected again, so
                    // the view shows the new table.
                    this.RebuildTree();
                    this.SelectTab(formName, tabNum);
                }
                catch (Exception ex)
                {
                    Database.RBTransErr(MessageTranslator.TransMsg(46550), ex);
                }
            }
        }

        /// <summary>
        /// Writes the stored color into both the value and the back color of the current row's
        /// BColor or FColor cell, depending on which color column holds the current cell.
        /// </summary>
        private void ApplyCellColor(object sender, System.EventArgs e)
        {
            if (TextExtensions.isNotNull(this.fieldGrid.CurrentCell))
            {
                if (this.fieldGrid.CurrentCell.OwningColumn.DataPropertyName == "BColor")
                {
                    this.fieldGrid.CurrentRow.Cells["BColor"].Value = this.PrimaryColor;
                    this.fieldGrid.CurrentRow.Cells["BColor"].Style.BackColor = this.PrimaryColor;
                }
                if (this.fieldGrid.CurrentCell.OwningColumn.DataPropertyName == "FColor")
                {
                    this.fieldGrid.CurrentRow.Cells["FColor"].Value = this.SecondaryColor;
                    this.fieldGrid.CurrentRow.Cells["FColor"].Style.BackColor = this.SecondaryColor;
                }
            }
        }

        /// <summary>
        /// Sets the row's color value at ContextColumnIndexA or ContextColumnIndexB to null and
        /// restores the grid's default back color, so the cell no longer shows a color.
        /// </summary>
        private void ClearCellColor(object sender, System.EventArgs e)
        {
            if (TextExtensions.isNotNull(this.fieldGrid.CurrentCell))
            {
                if (this.fieldGrid.CurrentCell.OwningColumn.DataPropertyName == "BColor")
                {
                    this.fieldGrid[this.ContextColumnIndexA, this.fieldGrid.CurrentRow.Index].Value = null;
                    this.fieldGrid[this.ContextColumnIndexA, this.fieldGrid.CurrentRow.Index].Style.BackColor = this.fieldGrid.DefaultCellStyle.BackColor;
                }
                if (this.fieldGrid.CurrentCell.OwningColumn.DataPropertyName == "FColor")
                {
                    this.fieldGrid[this.ContextColumnIndexB, this.fieldGrid.CurrentRow.Index].Value = null;
                    this.fieldGrid[this.ContextColumnIndexB, this.fieldGrid.CurrentRow.Index].Style.BackColor = this.fieldGrid.DefaultCellStyle.BackColor;
                }
            }
        }

        /// <summary>
        /// Only edits in the column at TypeColumnIndex set columnEdited; this method sets the flag
        /// but does not clear it.
        /// </summary>
        private void FlagEditedColumn(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == this.TypeColumnIndex)
            {
                this.columnEdited = true;
            }
        }

        /// <summary>
        /// Returns without change when the selected tag has no field configuration; otherwise
        /// removes rows from fieldDefs and rebinds the grid to it.
        /// </summary>
        private void DeleteSelectedRows(object sender, System.EventArgs e)
        {
            if (TextExtensions.isNull(this.SelectedTag.FieldConfig))
            {
                return;
            }
            if (this.fieldGrid.SelectedRows.Count > 0)
            {
                // Walks from the last row down, so removing index i does not shift rows not yet
                // checked; e.g. with rows 1 and 3 selected, 3 goes first and 1 still points at the
                // right item.
                for (int i = this.fieldGrid.Rows.Count - 1; i >= 0; i--)
                {
                    if (this.fieldGrid.Rows[i].Selected)
                    {
                        this.fieldDefs.RemoveAt(i);
                    }
                }
            }
            else
            {
                // With no whole-row selection, removes only the row that holds the current cell.
                for (int i = this.fieldGrid.Rows.Count - 1; i >= 0; i--)
                {
                    if (this.fieldGrid.CurrentRow.Index == i)
                    {
                        this.fieldDefs.RemoveAt(i);
                    }
                }
            }
            // Unbinding and clearing the columns before rebinding makes the grid generate its
            // columns afresh from fieldDefs; ApplyGridHeaders then labels them again.
            this.fieldGrid.DataSource = null;
            this.fieldGrid.Columns.Clear(); // Mono, unlike .NET, leaves the combo columns in front of the ones a rebind makes
            this.fieldGrid.DataSource = this.fieldDefs;
            this.ApplyGridHeaders();
            // The new cells carry no earlier styling, so rows whose field name in column 1 is an
            // original table field or USERNOTE get their required cell locked again; e.g.
            // 'usernote' upper-cases to USERNOTE and is locked.
            for (int row = 0; row < this.fieldGrid.Rows.Count; row++)
            {
                string fieldName = this.fieldGrid[1, row].Value.ToString().ToUpper();
                if (this.tableInfo.OrgFieldList.Contains(fieldName) || fieldName == "USERNOTE")
                {
                    this.fieldGrid[this.RequiredColumnIndex, row].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
                    this.fieldGrid[this.RequiredColumnIndex, row].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Loads a cell into LeftAnchorBox and keeps the cell in its Tag, which CommitOnReturn
        /// later writes back to; editorDirty is cleared because the box now matches the cell.
        /// </summary>
        private void LoadCellToEditor(object sender, DataGridViewCellEventArgs e)
        {
            // Negative indexes come from header clicks and are ignored.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridViewCell cell = this.fieldGrid[e.ColumnIndex, e.RowIndex];
                this.LeftAnchorBox.Tag = cell;
                if (cell.Value == null)
                {
                    this.LeftAnchorBox.Text = "";
                }
                else
                {
                    this.LeftAnchorBox.Text = cell.Value.ToString();
                }
                // A read-only cell shows an empty, read-only box in the read-only color, so its
                // value cannot be edited through the box.
                if (cell.ReadOnly)
                {
                    this.LeftAnchorBox.Text = "";
                    this.LeftAnchorBox.BackColor = AppGlobals.ReadOnlyColor;
                    this.LeftAnchorBox.ReadOnly = true;
                }
                else
                {
                    this.LeftAnchorBox.BackColor = SystemColors.Window;
                    this.LeftAnchorBox.ReadOnly = false;
                }
                this.editorDirty = false;
            }
        }

        /// <summary>
        /// Commits any pending edit through the same path as pressing Return, then activates the
        /// box with mode 0.
        /// </summary>
        private void OnEditorEnter(object sender, System.EventArgs e)
        {
            this.CommitOnReturn(sender, new KeyEventArgs(Keys.Return));
            this.ActivateTextBox(this.LeftAnchorBox, 0);
        }

        /// <summary>
        /// Writes the box text into the cell held in Tag only when Return was pressed, the text
        /// changed since loading, and Tag really holds a cell; the value is stored as a string.
        /// </summary>
        private void CommitOnReturn(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.editorDirty && this.LeftAnchorBox.Tag is DataGridViewCell)
                {
                    ((DataGridViewCell)this.LeftAnchorBox.Tag).Value = this.LeftAnchorBox.Text;
                    this.ActivateTextBox(this.LeftAnchorBox, 0);
                }
            }
        }

        /// <summary>
        /// Clicks in BColor or FColor are forwarded as a click on ImportButton, and clicks in
        /// DropDown as a click on BtnDDListPnl; any other column activates the editor with mode 1
        /// unless it is multiline, focuses it and marks it unchanged.
        /// </summary>
        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (TextExtensions.In(((EnhancedGrid)sender).CurrentCell.OwningColumn.DataPropertyName, new string[] {
                "BColor",
                "FColor"
            }))
            {
                FormEnvironment.CallClick(this.ImportButton);
                return;
            }
            if (((EnhancedGrid)sender).CurrentCell.OwningColumn.DataPropertyName == "DropDown")
            {
                FormEnvironment.CallClick(this.BtnDDListPnl);
                return;
            }
            if (!this.LeftAnchorBox.Multiline)
            {
                this.ActivateTextBox(this.LeftAnchorBox, 1);
            }
            this.LeftAnchorBox.Focus();
            this.editorDirty = false;
        }

        /// <summary>
        /// Set on each text change; LoadCellToEditor and OnGridCellClick clear it again, so only
        /// typing after a load makes a commit possible.
        /// </summary>
        private void MarkEditorDirty(object sender, System.EventArgs e)
        {
            this.editorDirty = true;
        }

        /// <summary>
        /// Toggles the header panel and, if it is now visible while PrintButton is checked, brings
        /// it in front of the other controls.
        /// </summary>
        private void TogglePanel(object sender, System.EventArgs e)
        {
            this.DialogHeaderPanel.Switch();
            if (this.PrintButton.Checked && this.DialogHeaderPanel.Visible)
            {
                this.DialogHeaderPanel.BringToFront();
            }
        }

        /// <summary>
        /// Depth-first walk that appends the SQL blocks for parent's children to lines and returns
        /// whether any screen was found below parent. A child qualifies when it is not in
        /// NoDispFuncList, is a menu item, a search form or one of the five listed functions, and
        /// LoadTableInfo succeeds for it.
        /// </summary>
        private bool CollectFunctionSql(FuncItem parent, List<string> lines)
        {
            bool found = false;
            string sql = "";
            foreach (FuncItem child in parent.ChildFuncs)
            {
                // Each child is one progress step; on cancel the method returns what was found so
                // far and skips the remaining siblings.
                AppStartup.Counter.Count();
                AppStartup.Counter.CMsg(child.Name);
                if (AppStartup.Counter.Canceled)
                {
                    return found;
                }
                if (!FieldList.NoDispFuncList.Contains(child))
                {
                    if (child.IsMenuItem || child.IsSearchFrm || TextExtensions.In(child, new FuncItem[] {
                        FieldList.fcQLHAc,
                        FieldList.fcQLRAc,
                        FieldList.fcQLRec,
                        FieldList.fcQLSAC,
                        FieldList.fcQLPAc
                    }))
                    {
                        if (this.LoadTableInfo(child, this.SelectionContext))
                        {
                            // A child subtree that found screens marks this level as found.
                            if (this.CollectFunctionSql(child, lines))
                            {
                                found = true;
                            }
                            // Drops the first two characters of the function name to form the
                            // code, e.g. 'ABCDE' becomes 'CDE'.
                            string code = child.Name.Remove(0, 2);
                            // Tries data numbers 0 through 19 for each qualifying child, one
                            // progress step each; only numbers that yield non-blank SQL and a tab
                            // title are written out.
                            for (int dataNum = 0; dataNum < 20; dataNum++)
                            {
                                AppStartup.Counter.Count();
                                AppStartup.Counter.CMsg(code);
                                if (AppStartup.Counter.Canceled)
                                {
                                    return found;
                                }
                                this.SelectionContext.Name = Database.DhName(code, dataNum);
                                // EachDataHouse runs under this form's userId by swapping
                                // AppGlobals.MyUserID; the finally block restores the previous
                                // user even when generation throws.
                                string savedUserId = AppGlobals.MyUserID;
                                AppGlobals.MyUserID = this.userId;
                                try
                                {
                                    sql = FormFieldConfig.EachDataHouse(code, this.SelectionContext, dataNum, false, 0, this.Database, false);
                                }
                                finally
                                {
                                    AppGlobals.MyUserID = savedUserId;
                                }
                                if (TextExtensions.isNotNull(sql.Trim()) && TextExtensions.isNotNull(this.SelectionContext.TabTitleStr))
                                {
                                    lines.Add("");
                                    // Each block is a blank line, a header with the form and tab
                                    // titles, the SQL text and another blank line.
                                    lines.Add("---- [" + this.SelectionContext.FrmTitleStr + "]" + MessageTranslator.TransMsg(39165) + "(" + this.SelectionContext.TabTitleStr + MessageTranslator.TransMsg(46153) + ") -----------");
                                    lines.Add(sql);
                                    lines.Add("");
                                }
                            }
                            // A qualifying child marks this level as found unless it is fcMTmpl or
                            // fcQLTog, which count only through their own subtree.
                            if (TextExtensions.NotIn(child, new FuncItem[] {
                                FieldList.fcMTmpl,
                                FieldList.fcQLTog
                            }))
                            {
                                found = true;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Writes the generated SQL of the walked functions to a UTF-8 text file whose path the
        /// user can edit. The menu item that raised the event picks the default file name and which
        /// FormFieldConfig flag is on during the export.
        /// </summary>
        private void ExportSqlList(object sender, System.EventArgs e)
        {
            try
            {
                string path = "";
                // EditMenuItem gives SQLDefaultList.txt with GetDefaultSQLFromEnvField; any other
                // item gives SQLChangedList.txt with GetChangedSQLFromEnvField. The finally block
                // clears both flags, including on cancel.
                if ((object)(ToolStripMenuItem)sender == (object)this.EditMenuItem)
                {
                    path = Directory.GetCurrentDirectory() + "\\SQLDefaultList.txt";
                    FormFieldConfig.GetDefaultSQLFromEnvField = true;
                }
                else
                {
                    path = Directory.GetCurrentDirectory() + "\\SQLChangedList.txt";
                    FormFieldConfig.GetChangedSQLFromEnvField = true;
                }
                TResultRc result;
                if (Dialogs.InputQuery(MessageTranslator.TransMsg(46154) + " (" + ((ToolStripMenuItem)sender).Text + ")", "", new DialogButton[] {
                    DialogButton.OK,
                    DialogButton.Cancel
                }, "", MessageTranslator.TransMsg(46155), path, TIQType.Txt, out result, null, true, DialogButton.Yes) != DialogButton.OK)
                {
                    return;
                }
                path = result.ResultStr;
                List<string> lines = new List<string>();
                DateTime now = DateTime.Now;

                // The first line holds the system name, the menu text and the current date as
                // two-digit year, month and day.
                lines.Add("  " + AppGlobals.MySystemName + " " + MessageTranslator.TransMsg(46156) + "(" + ((ToolStripMenuItem)sender).Text + ")    (" + now.ToString("yy/MM/dd") + ")");

                //現在の処理中の画面情報
                this.SelectionContext = null;
                // One fresh DataHouseControl serves as SelectionContext for every LoadTableInfo
                // and EachDataHouse call in the walk, so each data number overwrites the previous
                // one's values.
                this.SelectionContext = new DataHouseControl(null, false, null, null, null, false, -1, null, null);
                AppStartup.Counter.Start(MessageTranslator.TransMsg(46157) + "(" + ((ToolStripMenuItem)sender).Text + ")...", ProgressCounterForm.DefMax, "", true);
                // Only top-level functions in GyoumuFuncList plus fcN_Search and fcMentLog are
                // walked; a cancel here returns before anything is written.
                foreach (FuncItem func in FieldList.fcRoot.ChildFuncs)
                {
                    AppStartup.Counter.Count();
                    AppStartup.Counter.CMsg(func.Name);
                    if (AppStartup.Counter.Canceled)
                    {
                        return;
                    }
                    if (FieldList.GyoumuFuncList.Contains(func) || TextExtensions.In(func, new FuncItem[] {
                        FieldList.fcN_Search,
                        FieldList.fcMentLog
                    }))
                    {
                        this.CollectFunctionSql(func, lines);
                    }
                }
                // The file is written only after the whole walk finishes, and append is false, so
                // an existing file at the path is overwritten.
                StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8);
                writer.WriteLine(TextExtensions.Text(lines));
                writer.Close();
                Dialogs.MsgS(MessageTranslator.TransMsg(688), null, null);
                return;
            }
            catch (Exception ex)
            {
                // Any exception, including a write error, is shown with its message; the finally
                // block still runs afterwards.
                AppStartup.Err.Show(MessageTranslator.TransMsg(46158), ex, 0);
                return;
            }
            finally
            {
                FormFieldConfig.GetDefaultSQLFromEnvField = false;
                FormFieldConfig.GetChangedSQLFromEnvField = false;
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.Components != null)
            {
                this.Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

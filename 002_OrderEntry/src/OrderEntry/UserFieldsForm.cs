/*
 * Lets a user attach a SQL expression to each user-defined field of a table, and stores those
 * expressions in the table named by AppStartup.UfldTbl. On load, a tree is built from
 * AppStartup.Teigi's table definitions under three root groups. Choosing a table node reads that
 * table's user fields, with each field's stored USERSQL, into ufldData, and the grid is bound to
 * ufldData. FldGrid.Tag holds the name of the table now loaded; the save, reload and delete
 * handlers read it, or ufldData, to know which table to act on. As wired in the designer, the
 * register button saves, the cancel button reloads from the database, the default button deletes
 * the table's stored SQL, and the title button closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ClosedXML.Excel;
using AlneNix;
using BRABERIO.Properties;

namespace OrderEntry
{
	public partial class UserFieldsForm : BaseDockForm2
    {
        public static System.Type FormType = typeof(UserFieldsForm);

        /// <summary>
        /// Holds the rows the grid is bound to. FldSet fills it, the user edits it through the
        /// grid, and Toroku reads it back to save.
        /// </summary>
        public UserFieldDataAccess ufldData = new UserFieldDataAccess();
		
		public UserFieldsForm()
		{
            // A static setting, so it applies to every EnhancedGrid, not only this form's. It is
            // set before InitializeComponent creates FldGrid.
            EnhancedGrid.OnlyWrapMode = true;

            InitializeComponent();

            // Columns are generated from ufldData.Table on each bind, and FldColSet then addresses
            // them by position.
            FldGrid.AutoGenerateColumns = true;
		}


        /// <summary>
        /// Relies on the bound table having at least five columns in a fixed order. Only columns 1
        /// and 2 stay visible, and 0, 3 and 4 are hidden.
        /// </summary>
        private void FldColSet()
        {
            // Nothing is bound yet, so indexing the columns would fail.
            if (ufldData.Table.Columns.Count == 0) { return; }
            FldGrid.Columns[1].HeaderText = MessageTranslator.TransMsg(44765);    //"項目名"
            FldGrid.Columns[2].HeaderText = MessageTranslator.TransMsg(29199);    //"説明文"

            FldGrid.Columns[0].Width  = FldGrid.Columns[0].MinimumWidth; FldGrid.Columns[0].Visible = false;
            FldGrid.Columns[3].Width = FldGrid.Columns[3].MinimumWidth; FldGrid.Columns[3].Visible = false;
            FldGrid.Columns[4].Width = FldGrid.Columns[4].MinimumWidth; FldGrid.Columns[4].Visible = false;

            // Column 2 takes the width left over after column 1, minus 50. For example, a 566-wide
            // grid with column 1 at 100 gives column 2 a width of 416.
            FldGrid.Columns[2].Width = FldGrid.Width - 
                                       FldGrid.Columns[1].Width - 50;
        }

        private void FldRefresh()
        {
            FldGrid.DataSource = ufldData.Table;
            FldColSet();
        }

        #region フォームのイベント

        private void FrmLoad(object sender, EventArgs e)
        {

            SharedState.Vocabulary.SetFill(SPnl, this);
            // Binds the grid before any table is chosen. FldColSet returns early while the table
            // has no columns.
            FldRefresh();

            // Shares the main form's image list, so the indexes TVSet gets from GetImegeIndex pick
            // icons from it.
            TrVw.ImageList = MainForm6.Instance.ImageForMenu;
            TVSet();

            // Shows the shortcut hint on the register button. TM00_KeyDown handles the same key.
            AppStartup.Network.SetHint(BtnTouroku,AppStartup.Network.KeyMainBtn);
            BtnHelp.Image = BRABERIO.Properties.Resources.Help;

            // Adds the form title to the help panel header, for example "Header (Title)".
            DPanelHelp._HeaderText += " (" + BtnTitle.Text + ")";
            // Builds the help text from translated messages and sample SQL. The samples show
            // bracketed field names such as [CODE] being replaced by the current row's values
            // before the query runs.
            string hlp =  MessageTranslator.TransMsg(45511)
                       + "\r\n" + MessageTranslator.TransMsg(45512)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45513)
                       + "\r\n" + MessageTranslator.TransMsg(45514)
                       + "\r\n" + MessageTranslator.TransMsg(45515)
                       + "\r\n" + MessageTranslator.TransMsg(45516)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45517)
                       + "\r\n[CODE] → 'A'\r\n[VENDOR] → 'S01'\r\n[KVOL] → 100"
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45518)
                       + "\r\nselect NAME from XHEAD where CODE=[CODE]"            //部品名を取得する。
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45519)
                       + "\r\n" + MessageTranslator.TransMsg(45520)
                       + "\r\n→select NAME from XHEAD where CODE='A'"
                       + "\r\n" + MessageTranslator.TransMsg(45521)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45522)
                       + "\r\n→select NAME from XHEAD where CODE='A1'"
                       + "\r\n" + MessageTranslator.TransMsg(45523)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45524)
                       + "\r\n→select NAME from XHEAD where CODE='X'"
                       + "\r\n" + MessageTranslator.TransMsg(45525)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45526)
                       + "\r\n" + MessageTranslator.TransMsg(45527)
                       + "\r\n  select MAINBUMO from XHEAD where CODE=[CODE]"
                       + "\r\n" + MessageTranslator.TransMsg(45528)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45529)
                       + "\r\n  select NOTE from XITEM where CODE=[CODE] and BUMO=[BUMO]"
                       + "\r\n" + MessageTranslator.TransMsg(45530)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45531)
                       + "\r\n  select CUST from XRECE where SORDER=[SEIBAN] and SEDA=[BEDA]"
                       + "\r\n" + MessageTranslator.TransMsg(45532)
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45533)
                       + "\r\n" + MessageTranslator.TransMsg(45534)
                       + "\r\n  select [KVOL]"
                       + "\r\n\r\n" + MessageTranslator.TransMsg(45535)
                       + "\r\n  select [KVOL] from dual"
                       + "\r\n" + MessageTranslator.TransMsg(45536)  ;



            tBxHelp.Text = hlp;
        }

        #region キー操作
        public override void TM00_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Lets the main-button key run the register action the same way a click does, before
            // normal key handling continues.
            if (e.KeyCode == AppStartup.Network.KeyMainBtn) { SharedState.Vocabulary.ClickV(BtnTouroku, ref e); }

            base.TM00_KeyDown(sender, e);
        }
        #endregion

        #region コントロールのイベント
        private void BtnTouroku_Click(object sender, EventArgs e)
        {
        }


        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion
        #endregion

        #region TreeView関係
        /// <summary>
        /// Builds three root groups, at index 0, 1 and 2, and files each qualifying table under one
        /// of them by its kind. Root nodes get no Tag, so selecting one loads nothing.
        /// </summary>
        private void TVSet()
        {
            TreeNode nd = null;

            TrVw.Nodes.Add(MessageTranslator.TransMsg(44766));
            TrVw.Nodes[0].ImageIndex = SharedState.Vocabulary.GetImegeIndex(AppStartup.FileLib.fcN_Master);
            TrVw.Nodes[0].SelectedImageIndex = TrVw.Nodes[0].ImageIndex;

            TrVw.Nodes.Add(MessageTranslator.TransMsg(44767));
            TrVw.Nodes[1].ImageIndex = SharedState.Vocabulary.GetImegeIndex(AppStartup.FileLib.fcN_Act);
            TrVw.Nodes[1].SelectedImageIndex = TrVw.Nodes[1].ImageIndex;

            TrVw.Nodes.Add(MessageTranslator.TransMsg(44768));
            TrVw.Nodes[2].ImageIndex = SharedState.Vocabulary.GetImegeIndex(AppStartup.FileLib.fcN_KanriD);
            TrVw.Nodes[2].SelectedImageIndex = TrVw.Nodes[2].ImageIndex;


            // Keeps only tables of type Table or TempTable, and skips system, license, log and the
            // listed kinds as well as the named tables.
            foreach (TxTable td in AppStartup.Teigi.Tables)
            {
                if (TextExtensions.NotIn(td.TableType,TTableType.Table,TTableType.TempTable)) { continue; }
                if (TextExtensions.In(td.TableKind,
                                    TTableKind.System
                                    ,TTableKind.LicenseKanri
                                    ,TTableKind.MikanMst
                                    ,TTableKind.MikanTran
                                    ,TTableKind.MikanLog
                                    ,TTableKind.MasterLog
                                    ,TTableKind.TransactionLog
                                    ,TTableKind.KanriLog
                                    ,TTableKind.SrvcLog
                                    ,TTableKind.HaisLog
                                    ,TTableKind.ShuukeiLog)) { continue; }
                if (TextExtensions.In(td.TableName ,"XAACT"
                                           ,"XATRN"
                                           ,"XDENP"
                                           ,"XHTMP"
                                           ,"XSAIB"
                                           ,"XSRCH"
                                           ,"XGAME")) { continue; }

                // Master kinds go under root 0 and transaction kinds under root 1. Every other
                // kind that passed the filters goes under root 2.
                if (TextExtensions.In(td.TableKind,TTableKind.Master,TTableKind.SrvcMst,TTableKind.HaisMst))
                {
                    nd = TrVw.Nodes[0].Nodes.Add(td.TableCaption);
                }
                else if (TextExtensions.In(td.TableKind,TTableKind.Transaction,TTableKind.SrvcTran,TTableKind.HaisTran))
                {
                    nd = TrVw.Nodes[1].Nodes.Add(td.TableCaption);

                }
                else
                {
                    nd = TrVw.Nodes[2].Nodes.Add(td.TableCaption);

                }

                // The table name in Tag is what TrVwAfterSelect passes on to FldSet.
                nd.Tag = td.TableName;
            }


            // Keeps the chosen table highlighted while focus is in the grid.
            TrVw.HideSelection=false;
        }
        #region フィールドのソース
        /// <summary>
        /// Rebuilds ufldData with one row for each field of the selected node's table whose
        /// isUserField is set. Each row is stamped with ss as its table name and filled with the
        /// USERSQL stored for that table and field, using one query per field.
        /// </summary>
        private void FldSet(string ss)
        {
            ufldData.GetNoData();
            foreach (FieldDef fld in AppStartup.Teigi.GetTable(TrVw.SelectedNode.Tag.ToString()).Fields)
                {
                if (fld.isUserField==false) continue;

                ufldData.AddRow(true);

                ufldData.TName = ss;
                // Field names are stored upper-cased, and the USERSQL lookup and the saved rows
                // use the same form.
                ufldData.Field    = fld.Name.ToUpper();
                ufldData.UserSql  = Database.GetStr("select USERSQL from " + AppStartup.UfldTbl + " where TNAME=" + Database.MojiIns(ss) + " and FIELD=" + Database.MojiIns(fld.Name.ToUpper()));


            }

            // Clearing the source first makes the grid rebind and regenerate its columns, even
            // though the same table object is assigned again.
            FldGrid.DataSource=null;


            FldGrid.DataSource = ufldData.Table;

            // The field name identifies the row, so only the SQL is editable.
            FldGrid.Columns["FIELD"].ReadOnly=true;
            FldGrid.Columns["FIELD"].DefaultCellStyle.BackColor= AppGlobals.FixReadOnlyColor;

            FldColSet();
            // Records which table the grid holds. The reload and delete handlers use this.
            FldGrid.Tag=ss;
        }
        private void TrVwAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root group nodes have no Tag. Selecting one clears FldGrid.Tag but leaves the grid's
            // rows on screen, so reload and delete then do nothing.
            if (TrVw.SelectedNode != null && TrVw.SelectedNode.Tag != null)
            {
                string ss = TrVw.SelectedNode.Tag.ToString();
                FldSet(ss);
            }
            else
            {
                FldGrid.Tag=null;
            }
        }
        #endregion
        #endregion

        #region 登録
        /// <summary>
        /// Saves by replacing the table's stored rows as a whole, inside one transaction. All rows
        /// for the table are deleted, and only rows whose SQL is not blank are inserted again. For
        /// example, three fields with SQL on one of them leave a single stored row, so blanking a
        /// field's SQL removes it.
        /// </summary>
        private void Toroku(object sender, EventArgs e)
        {
            // Commits any cell still being edited, so its value is in ufldData before the rows are
            // read.
            FldGrid.EndEdit();
            if (ufldData.Table.Rows.Count==0) return;

            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(44769),false);

                ufldData.First();
                List<TUfldRc> ulist = new List<TUfldRc>();

                // In a do-while, continue still goes to the condition, so Next() advances past
                // skipped rows too.
                do
                {
                    if (TextExtensions.isNull(ufldData.UserSql.Trim())) continue;

                    ulist.Add(ufldData.All);
                } while (ufldData.Next());

                // All rows carry the same TName from FldSet, so reading it at the current position
                // names the loaded table.
                Database.ExeSQL("delete from " + AppStartup.UfldTbl + " where TNAME=" + Database.MojiIns(ufldData.TName));

                if (ulist.Count > 0)
                {
                    UserFieldDataAccess ubd = new UserFieldDataAccess();
                    foreach (TUfldRc ur in ulist)
                    {
                        ubd.Insert(ur);
                    }
                }

                Database.EndTrans(MessageTranslator.TransMsg(44769));
            }
            catch (Exception Err)
            {
                // Any failure in the delete or the inserts goes to RBTransErr under the same
                // transaction label.
                Database.RBTransErr(MessageTranslator.TransMsg(44769), Err);
            }
        }

        /// <summary>
        /// Throws away unsaved edits by reading the loaded table again from the database.
        /// </summary>
        private void Back_user_field(object sender, EventArgs e)
        {
            if (FldGrid.Tag != null)
            {
                string ss = FldGrid.Tag.ToString();
                FldSet(ss);
            }
        }
        #endregion

        private void Del_user_field(object sender, EventArgs e)
        {
            // Reset needs both a table node selected and a table loaded in the grid, and returns
            // at once when either is missing.
            if (TrVw.SelectedNode == null || TrVw.SelectedNode.Tag == null || FldGrid.Tag == null) return;
            string caption = TrVw.SelectedNode.Text;
            string msg = string.Format(MessageTranslator.TransMsg(44770), caption);   //"{0}のユーザ項目を削除しますか？"
            // Deletes only after the user confirms the message that names the table caption.
            if (AppStartup.Ui.MsgDbl(msg))
            {
                string ss = FldGrid.Tag.ToString();
                Database.ExeSQL("delete from " + AppStartup.UfldTbl + " where TNAME=" + Database.MojiIns(ss));
                // Reloads so the grid reflects the table after its stored rows are removed.
                FldSet(ss);

            }

        }

        private void FldGrid_SizeChanged(object sender, EventArgs e)
        {
        }

        #region TextBoxのサイズを変更する フィールド

        #region 迅速な処理

        /// <summary>
        /// Set for the length of a ResizeTextBox call. A nested call made during that time returns
        /// without changing anything.
        /// </summary>
        private bool isBusy = false;

        #endregion

        #region モードにより必要なサイズになるようにする。これ以降は TextBoxの機能

        /// <summary>
        /// Works as a toggle. A box that is already multiline, or any call with newMode 0, goes
        /// back to one line. Only a single-line box with a non-zero newMode grows to four edit
        /// heights with a vertical scroll bar.
        /// </summary>
        private void ResizeTextBox(TextBox TBox, int newMode)
        {
            Action actSingle = delegate ()
            {
                TBox.Multiline=false;
                TBox.ScrollBars=ScrollBars.None;
                TBox.Height=AppGlobals.EditHeight;

            };
            Action actMulti = delegate ()
            {
                TBox.Multiline=true;
                TBox.ScrollBars=ScrollBars.Vertical;
                TBox.Height=AppGlobals.EditHeight * 4;

                // Brings the taller box to the front so it draws over the controls below it.
                TBox.BringToFront();
            };

            if (isBusy) return;

            isBusy=true;


            if (TBox.Multiline == true || newMode == 0)
            {
                actSingle();
            }
            else if (TBox.Multiline)
            {
                actSingle();

            }
            else
            {
                actMulti();
            }

            isBusy=false;
        }
        #endregion

        #endregion

        #region Barの編集
        private void BarEdit(object sender, EventArgs e)
        {
        }
        #endregion

        private void BtnHelp_Click(object sender, EventArgs e)
        {
			// BtnHelp has CheckOnClick, so Checked has already flipped before this runs.
			DPanelHelp.Switch();
            if (BtnHelp.Checked && DPanelHelp.Visible)
            {
                // The help panel shares its parent with the docked grid, so it is brought to the
                // front to appear over the grid.
                DPanelHelp.BringToFront();
            }
        }


        #region ウィンドウの終了
        /// <summary>
        /// 使用終了しているリソースをクリア
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        public struct TTblGNum
        {
            public int gnum;
            public FuncItem  FieldConfig;
        }
    }


}

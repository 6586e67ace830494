/*
 * Drives a docked form that deletes old or unneeded rows from the application's database, with one
 * panel per kind of data. A menu panel, dPnlDel, holds buttons that prefill a date or a grid and
 * then switch to the matching panel. That panel's OK button asks the user to confirm and then runs
 * DELETE statements through listHelper, some of them inside a transaction. The SEIBAN panel does
 * the most work: BtnDispSeiban_Click lists candidates and marks deletable ones with D using
 * DelSeibanChkOK, CollectOwnerSeibans and DelOwnerSeibanChkOK, which share the ownerSeibanKeys
 * list, and BtnDelOKSeiban_Click runs those checks again before it deletes. The code grid and the
 * SEIBAN grid can also be filled from a delimited file or by pasting tab-separated clipboard text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using AlneNix;
namespace OrderEntry
{
    /// <summary>
    /// Handlers are attached in two places. InitializeComponent wires button clicks, the panels'
    /// VisibleChanged handlers and GridDelCode.CellLeave. OldDataDeleteForm_Load adds the grid key,
    /// edit and mouse handlers, the context-menu reset handlers and the code panel's BtnDo click.
    /// </summary>
    public class OldDataDeleteForm : BaseDockForm
    {
        public static OldDataDeleteForm Instance;
        /// <summary>
        /// True only while PasteClipboard writes cells, so GridDelCode_CellLeave skips its NAME
        /// lookup for cells filled by a paste. The finally block in PasteClipboard resets it even
        /// after an error.
        /// </summary>
        private bool isPasting;
        /// <summary>
        /// These table objects are replaced by a new instance on each query rather than reused.
        /// FreeTables releases whichever of them are set when the SEIBAN panel hides or the form
        /// closes.
        /// </summary>
        private HikiTable hikiTable;
        private SeibanTable seibanList;
        private SeibanTable seibanToDelete;
        private ProjectTable projectTable;
        /// <summary>
        /// Keys built as SEIBAN + "_" + BEDA and filled by CollectOwnerSeibans for the pair being
        /// checked. The list is cleared for each grid row and then read by DelOwnerSeibanChkOK, so
        /// the collect step must run first for the same row.
        /// </summary>
        private List<String> ownerSeibanKeys = new List<string>();
        /// <summary>
        /// Stops DPnlDelSeiban_VisibleChanged from running again while that handler briefly shows
        /// and hides the panel itself.
        /// </summary>
        public bool SkipVisibleChanged;
        /// <summary>
        /// Set by BtnDelHostOrTrml_Click from the button that was pressed. BtnDelOKHost_Click uses
        /// it to pick HostTbl when true and TrmlTbl when false, because one panel serves both
        /// tables.
        /// </summary>
        public bool HostMode;
        /// <summary>
        /// Same pattern for dPnlDelAAct: true means AActTbl with an ASTATUS filter, false means
        /// ATrnTbl with no extra filter.
        /// </summary>
        public bool AActMode;
        public static System.Type ownerType = typeof(OldDataDeleteForm);
        /// <summary>
        /// The grid last clicked, set in Grid_MouseDown. Both the context-menu paste and the
        /// editing-control paste write into this grid.
        /// </summary>
        private EnhancedGrid activeGrid;
        /// <summary>
        /// The grid's text editing control, kept so EditingControl_KeyDown can be detached later
        /// from the same instance it was attached to.
        /// </summary>
        private DataGridViewTextBoxEditingControl editingControl;
        /// <summary>
        /// Records whether EditingControl_KeyDown is attached, so Grid_EditingControlShowing adds
        /// it only once and a second subscription cannot run the paste twice.
        /// </summary>
        private bool editingKeyHooked;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label label3;
        private MacroButton2 btnDelATrn;
        private MacroButton2 btnDelAAct;
        private MacroButton2 btnDelTrmlData;
        private MacroButton2 btnDelHostData;
        private MacroButton2 btnDelSkyu;
        private MacroButton2 btnDelJData;
        private MacroButton2 btnDelSeiban;
        private MacroButton2 btnDelSData;
        public TransactionPanel dPnlDelSData;
        private System.Windows.Forms.Label label33;
        private BindingCheckBox cBxDoDelSeiban;
        private TTextBox tBxDelDate;
        private BindingCheckBox cBxDelMikan;
        private System.Windows.Forms.Label label32;
        private MacroButton2 btnDelOK;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label34;
        private TTextBox tBxDelDateK2;
        private System.Windows.Forms.Label label35;
        private MacroButton2 btnDelK2;
        public TransactionPanel dPnlDelSeiban;
        private BindingCheckBox cBxDelMikanSeiban;
        private System.Windows.Forms.RadioButton buttonOr;
        private System.Windows.Forms.RadioButton buttonAnd;
        private ConditionRow ttsNdate;
        private System.Windows.Forms.Label label43;
        private ConditionRow ttsSeiban;
        private System.Windows.Forms.Label label41;
        private MacroButton2 btnDispSeiban;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private MacroButton2 btnDelOKSeiban;
        public TransactionPanel dPnlDelAAct;
        private System.Windows.Forms.Label lblAAct;
        private TTextBox tBxDelAAct;
        private System.Windows.Forms.Label label56;
        private MacroButton2 btnDelOKAAct;
        public TransactionPanel dPnlDelHostData;
        private System.Windows.Forms.Label label51;
        private TTextBox tBxDelDateHost;
        private System.Windows.Forms.Label label54;
        private MacroButton2 btnDelOKHost;
        public TransactionPanel SkyuDeletePanel;
        private System.Windows.Forms.Label label52;
        private TTextBox tBxDelSkyu;
        private System.Windows.Forms.Label label53;
        private MacroButton2 btnDelOKSkyu;
        public TransactionPanel dPnlDelJData;
        private BindingCheckBox cBxDelMinyukinJ;
        private System.Windows.Forms.Label label46;
        private BindingCheckBox cBxDelMikanJ;
        private TTextBox tBxDelDateJ;
        private System.Windows.Forms.Label label47;
        private MacroButton2 btnDelOKJ;
        private MacroButton2 btnDelSeik3;
        private MacroButton2 btnDelSeikData;
        /// <summary>
        /// The menu panel. Every menu button handler calls Switch on its own panel and passes
        /// dPnlDel.
        /// </summary>
        public LockOverlay dPnlDel;
        private MacroButton2 btnDelRec;
        public TransactionPanel dPnlDelZOld;
        private BindingCheckBox cbxDelZOldAll;
        private MacroButton2 btnDoDelZOld;
        private TComboBox bxY4MMDD;
        private System.Windows.Forms.Label label1;
        private MacroButton2 btnDelZOld;
        public TransactionPanel dPnlDelCode;
        /// <summary>
        /// Item code grid: column 0 holds the typed or pasted CODE, column 1 the NAME looked up
        /// from HeadTbl, and column 2 a read-only result.
        /// </summary>
        public EnhancedGrid GridDelCode;
        /// <summary>
        /// SEIBAN candidate grid with columns for the D mark, SEIBAN, BEDA, CODE and a read-only
        /// result, in that order.
        /// </summary>
        public EnhancedGrid GridDelSeiban;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private StatefulToolStrip barReadSeib;
        public MacroButton BtnReadSeib;
        private TToolStripTextBox editFileNameSeib;
        private MacroButton btnFolderSeib;
        private StatefulToolStrip barReadCode;
        public MacroButton BtnReadCode;
        private TToolStripTextBox editFileNameCode;
        private MacroButton btnFolderCode;
        private MacroButton2 btnDelDelv;
        public TransactionPanel dPnlDelDelv;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private TTextBox tBxDelDelv;
        private System.Windows.Forms.Label label17;
        private MacroButton2 btnDelOKDelv;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label18;
        private MacroButton2 btnDelLTog;
        private TransactionPanel dPnlDelLTog;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private MacroButton2 btnDelOkLTog;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label14;
        private TTextBox tBxDelTogDate;
        private TTextBox tBxDelTogCode;
        private System.Windows.Forms.ContextMenuStrip menuGridMigi;
        private System.Windows.Forms.ToolStripMenuItem menuCtrlShiftV;
        private ConditionRow ttsFdate;
        public OldDataDeleteForm()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Runs when the form loads. If CloseFormWithErr is set, all of the setup below is skipped.
        /// </summary>
        private void OldDataDeleteForm_Load(object sender, System.EventArgs e)
        {
            if (CloseFormWithErr)
            {
                return;
            }
            // Each group of menu buttons is disabled when its application option is off, so its
            // delete routines cannot be reached from this menu. Buttons not listed here keep their
            // designer state.
            if (!AppStartup.Opt.Jyuchuu)
            {
                btnDelJData.Enabled = false;
                btnDelSkyu.Enabled = false;
            }
            if (!AppStartup.Opt.SCM)
            {
                btnDelHostData.Enabled = false;
                btnDelTrmlData.Enabled = false;
            }
            if (!AppStartup.Opt.Transaction)
            {
                btnDelAAct.Enabled = false;
                btnDelATrn.Enabled = false;
            }
            if (!AppStartup.Opt.Seiban)
            {
                btnDelSeiban.Enabled = false;
            }
            // The code panel uses the TransactionPanel's own BtnDo button as its OK button. This
            // fits its _DPnlStyle of Normal; the other panels use NoBtn and have separate OK
            // buttons.
            dPnlDelCode.BtnDo.Click += DeleteCodes_Click;
            // Both grids share the editing, end-edit and mouse handlers. Grid_MouseDown tells the
            // two grids apart by sender.
            GridDelCode.KeyDown += GridDelCode_KeyDown;
            GridDelSeiban.KeyDown += GridDelSeiban_KeyDown;
            GridDelCode.EditingControlShowing += Grid_EditingControlShowing;
            GridDelSeiban.EditingControlShowing += Grid_EditingControlShowing;
            GridDelCode.CellEndEdit += Grid_CellEndEdit;
            GridDelSeiban.CellEndEdit += Grid_CellEndEdit;
            GridDelCode.MouseDown += Grid_MouseDown;
            GridDelSeiban.MouseDown += Grid_MouseDown;
            // Clicking the form or a panel outside the grids puts back the main form's context
            // menu that Grid_MouseDown replaced.
            MouseDown += ResetContextMenu_MouseDown;
            dPnlDel.MouseDown += ResetContextMenu_MouseDown;
            dPnlDelCode.MouseDown += ResetContextMenu_MouseDown;
            dPnlDelSeiban.MouseDown += ResetContextMenu_MouseDown;
        }
        /// <summary>
        /// If the form closes while the SEIBAN panel is still shown, its control settings are
        /// written and its tables freed here. This is the same work DPnlDelSeiban_VisibleChanged
        /// does when the panel hides.
        /// </summary>
        private void OldDataDeleteForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (dPnlDelSeiban.Visible)
            {
                LayoutManager.AllWriteControlEnv(dPnlDelSeiban);
                FreeTables();
            }
        }
        private void BtnDelZOld_Click(object sender, System.EventArgs e)
        {
            dPnlDelZOld.Switch(dPnlDel);
        }
        /// <summary>
        /// Rebuilds the month list each time the panel appears, so the list follows the current
        /// date.
        /// </summary>
        private void DPnlDelZOld_VisibleChanged(object sender, System.EventArgs e)
        {
            if (dPnlDelZOld.Visible)
            {
                // There are 25 slots. The loop adds the 24 months before the current one as
                // yyyyMM, newest first (for i = 1 last month, for i = 24 the month two years
                // back), then one blank entry. Index 0 selects last month.
                int itemCount = 25;
                bxY4MMDD.MaxDropDownItems = itemCount;
                bxY4MMDD.Items.Clear();
                for (int i = 1; i <= (itemCount - 1); i++)
                {
                    bxY4MMDD.Items.Add(DateTime.Now.AddMonths(-i).Date.ToString("yyyyMM"));
                }
                bxY4MMDD.Items.Add("");
                bxY4MMDD.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Deletes rows of ZOldTbl for the month chosen in bxY4MMDD: either that month only, or
        /// that month and everything before it.
        /// </summary>
        private void BtnDoDelZOld_Click(object sender, System.EventArgs e)
        {
            string month = bxY4MMDD.Text;
            DateTime date;
            // The text must be exactly six characters and must parse as a date once a slash is
            // placed after the year, turning yyyyMM into yyyy/MM. The blank list entry, or a typed
            // value of another length, stops here with a message.
            if (((month.Length != 6) || (!DateTime.TryParse(month.Insert(4, "/"), out date))))
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(34319) + "\r\n" + MessageTranslator.TransMsg(34320));
                return;
            }
            // Year and month are rebuilt from the parsed date with fixed widths of four and two
            // digits before they go into the SQL.
            string year = date.Year.ToString("d4");
            string mon = date.Month.ToString("d2");
            bool deleteAll = cbxDelZOldAll.Checked;
            string suffix;
            if (deleteAll)
            {
                suffix = MessageTranslator.TransMsg(34321);
            }
            else
            {
                suffix = MessageTranslator.TransMsg(34322);
            }
            if (!ColorHelper.MsgDlg(year + MessageTranslator.TransMsg(32804) + mon + suffix))
            {
                return;
            }
            string where;
            // The comparison is on text. With deleteAll, the bound yyyyMM99 sorts after any value
            // that starts with yyyyMM followed by two digits, so that month and all earlier values
            // go. Otherwise LIKE yyyyMM% limits the delete to values that start with the chosen
            // month.
            if (deleteAll)
            {
                where = " Where Y4MMDD <=" + listHelper.QuoteValue(year + mon + "99");
            }
            else
            {
                where = " Where Y4MMDD like " + listHelper.QuoteValue(year + mon + "%");
            }
            // The count returned by ExeSQL is shown with a suffix message. This delete runs
            // outside any transaction.
            int count = listHelper.ExeSQL("delete " + AppStartup.ZOldTbl + where);
            ColorHelper.MsgS(count.ToString() + MessageTranslator.TransMsg(7827));
        }
        /// <summary>
        /// When a cell is left, the edit is committed first. If the cell was in column 0, column 1
        /// of the same row gets NAME from HeadTbl for that CODE. During CellLeave, CurrentCell is
        /// still the cell being left.
        /// </summary>
        private void GridDelCode_CellLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            GridDelCode.EndEdit();
            // A paste fills many cells at once and would otherwise run one lookup per cell, so the
            // NAME column keeps what was pasted.
            if (isPasting)
            {
                return;
            }
            if (GridDelCode.CurrentCell.ColumnIndex == 0)
            {
                GridDelCode[1, GridDelCode.CurrentRow.Index].Value = listHelper.GetStr("select NAME from " + AppStartup.HeadTbl + " where CODE=" + listHelper.QuoteValue(ColorHelper.ConvS(GridDelCode[0, GridDelCode.CurrentRow.Index].Value)));
            }
        }
        /// <summary>
        /// Prepares GridDelCode for a new code list: the rows are cleared and three columns are set
        /// up, the last one read-only for the per-code results that DeleteCodes_Click writes.
        /// </summary>
        private void BtnDelRec_Click(object sender, System.EventArgs e)
        {
            // AllowUserToAddRows adds a trailing new row, which is why every loop over this grid
            // stops at RowCount - 1.
            GridDelCode.AllowUserToAddRows = true;
            GridDelCode.Rows.Clear();
            GridDelCode.ColumnCount = 3;
            GridDelCode.Columns[0].HeaderText = MessageTranslator.TransMsg(34704);
            GridDelCode.Columns[1].HeaderText = MessageTranslator.TransMsg(34705);
            GridDelCode.Columns[2].HeaderText = MessageTranslator.TransMsg(4138);
            GridDelCode.Columns[0].Width = 140;
            GridDelCode.Columns[1].Width = 160;
            GridDelCode.Columns[2].Width = 120;
            GridDelCode.Columns[2].ReadOnly = true;
            GridDelCode.Columns[2].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
            dPnlDelCode.Switch(dPnlDel);
            // The file-reading tool strip is moved and brought to the front each time. The SEIBAN
            // panel places its own strip at a different x.
            barReadCode.Location = new System.Drawing.Point(270, 0);
            barReadCode.BringToFront();
        }
        /// <summary>
        /// Deletes every row tied to one item code from all created tables in
        /// AppStartup.Teigi.Tables, then from ItemTbl last, and adds each table's deleted count to
        /// TotalCount. TotalCount is set to zero on entry, so after a call it holds only this
        /// code's total. result is set to true and never changed; a failing statement throws out of
        /// the method after the finally block stops the counter.
        /// </summary>
        public bool DelRecord(string dCode, bool ShowCount, ref int TotalCount)
        {
            bool result;
            string where, tableName, logPrefix, logCode;
            int count = 0;
            result = true;
            TotalCount = 0;
            if (ShowCount)
            {
                // With ShowCount the method runs its own progress counter, one step per table.
                // DeleteCodes_Click passes false because it runs the counter itself.
                AppStartup.Counter.Start("Del...", AppStartup.Teigi.Tables.Count, "", true);
            }
            // The log prefix and label are translated once and reused in every log line.
            logPrefix = MessageTranslator.TransMsg(25437);
            logCode = MessageTranslator.TransMsg(1612);
            try
            {
                foreach (TxTable table in AppStartup.Teigi.Tables)
                {
                    tableName = table.SchemaTable;
                    if (ShowCount)
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg2(tableName);
                    }
                    // ItemTbl is skipped inside the loop and deleted after it, so the item row is
                    // removed only after its rows in every other table.
                    if (tableName != AppStartup.ItemTbl)
                    {
                        // Tables whose TableName starts with AppGlobals.CharV, and tables that are
                        // not created, are left alone. Only tables that have a CODE field are
                        // touched.
                        if (TextExtensions.Substr(table.TableName, 0, 1) != AppGlobals.CharV && table.IsCreated)
                        {
                            if (table.GetFieldNameList.Contains("CODE"))
                            {
                                where = " where CODE=" + listHelper.QuoteValue(dCode);
                                // The WHERE clause grows with OR terms for KCODE and NEWCODE when
                                // the table has those fields. For a table with CODE and KCODE and
                                // code X, the statement becomes delete from the table where
                                // CODE=<X> or KCODE=<X>.
                                if (table.GetFieldNameList.Contains("KCODE"))
                                {
                                    where = where + " or KCODE=" + listHelper.QuoteValue(dCode);
                                }
                                if (table.GetFieldNameList.Contains("NEWCODE"))
                                {
                                    where = where + " or NEWCODE=" + listHelper.QuoteValue(dCode);
                                }
                                count = listHelper.ExeSQL("delete from " + tableName + where);
                                // Only tables that lost rows are logged, one line each with the
                                // table name, the code and the count.
                                if (count > 0)
                                {
                                    AppStartup.Log.Write(1, logPrefix + " " + tableName + " " + logCode + " " + dCode + " " + ColorHelper.ConvS(count) + MessageTranslator.TransMsg(385));
                                    TotalCount = (TotalCount + count);
                                }
                            }
                        }
                    }
                }
                // ItemTbl is matched on CODE only, without the KCODE and NEWCODE terms.
                count = listHelper.ExeSQL("delete from " + AppStartup.ItemTbl + " where CODE=" + listHelper.QuoteValue(dCode));
                if (count > 0)
                {
                    AppStartup.Log.Write(1, logPrefix + " " + AppStartup.ItemTbl + " " + logCode + " " + dCode + " " + ColorHelper.ConvS(count) + MessageTranslator.TransMsg(385));
                    TotalCount = (TotalCount + count);
                }
            }
            finally
            {
                // The counter stops in finally, so a failing delete does not leave it running.
                if (ShowCount)
                {
                    AppStartup.Counter.Stop();
                }
            }
            return result;
        }
        /// <summary>
        /// Runs from the code panel's BtnDo button. Deletes every code listed in GridDelCode inside
        /// one transaction, and asks again first if any of those codes still has stock.
        /// </summary>
        private void DeleteCodes_Click(object sender, System.EventArgs e)
        {
            int i;
            int total = 0;
            string code;
            string codes = "";
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(9492)))
            {
                return;
            }
            try
            {
                // One transaction covers all codes, so a failure or a cancel on any code rolls
                // back the deletes already done for earlier codes.
                listHelper.BeginTrans(MessageTranslator.TransMsg(11765), false);
                AppStartup.Counter.Start("Delete...", (GridDelCode.RowCount - 1));
                // The first pass only builds an OR list, such as CODE=<a> or CODE=<b>, from the
                // non-empty cells of column 0 for the stock check. Rows are deleted in the second
                // pass.
                for (i = 0; i < (GridDelCode.RowCount - 1); i++)
                {
                    if (TextExtensions.isNotNull(GridDelCode[0, i].Value))
                    {
                        codes = listHelper.PlusOr(codes) + " CODE= " + listHelper.QuoteValue(ColorHelper.ConvS(GridDelCode[0, i].Value));
                    }
                }
                // An empty list means no code was entered, and that case goes to Err.Exit.
                if (TextExtensions.isNull(codes))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(39186));
                }
                DataRowEditor stock = new DataRowEditor();
                // Codes with a positive value in any of the five stock columns of ZaikTbl are
                // collected. When GetSQL finds any, codes is reused to hold them as a comma list
                // for the warning, and answering no rolls back before anything is deleted.
                if (stock.GetSQL(" select distinct CODE from " + AppStartup.ZaikTbl + " where " + ColorHelper.Kakko(codes) + "  and ( ZAIK >0 or ZAIKK>0 or ZAIKM>0 or SIKAZAIK>0 or CHAKUSHUZAIK >0 )"))
                {
                    codes = "";
                    do
                    {
                        codes = listHelper.PlusComma(codes) + " " + stock.Code;
                    } while (stock.Next());
                    if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(36937) + "\r\n" + MessageTranslator.TransMsg(36938) + codes))
                    {
                        listHelper.RBTrans(MessageTranslator.TransMsg(11765));
                        return;
                    }
                }
                // In the second pass, Count_CancelExit is called once per row, empty rows
                // included, so the steps match the RowCount - 1 given to Start.
                for (i = 0; i < (GridDelCode.RowCount - 1); i++)
                {
                    AppStartup.Counter.Count_CancelExit();
                    code = ColorHelper.ConvS(GridDelCode[0, i].Value);
                    if (!TextExtensions.isNull(code))
                    {
                        AppStartup.Counter.CMsg2(code);
                        // total is passed by ref and reset inside DelRecord, so column 2 shows the
                        // count for this code alone. For example, 12 rows removed across all
                        // tables gives the message followed by 12.
                        if (!DelRecord(code, false, ref total))
                        {
                            // A false result marks the row Err and rolls back the whole batch. The
                            // finally block keeps the Err marks.
                            GridDelCode[2, i].Value = "Err";
                            listHelper.RBTrans(MessageTranslator.TransMsg(11765));
                            return;
                        }
                        GridDelCode[2, i].Value = MessageTranslator.TransMsg(34706) + total.ToString();
                    }
                }
                listHelper.EndTrans(MessageTranslator.TransMsg(11765));
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
                return;
            }
            catch (System.Exception ex)
            {
                listHelper.RBTransErr(MessageTranslator.TransMsg(11765), ex);
                return;
            }
            finally
            {
                AppStartup.Counter.Stop();
                // Column 2 is cleared for each row except rows marked Err, so after the run only a
                // failed code stays flagged in the grid.
                for (i = 0; i < (GridDelCode.RowCount - 1); i++)
                {
                    if (ColorHelper.ConvS(GridDelCode[2, i].Value) != "Err")
                    {
                        GridDelCode[2, i].Value = "";
                    }
                }
            }
        }
        /// <summary>
        /// Loads codes from the file named in the tool strip into GridDelCode after a confirmation.
        /// The rows are added after any rows already in the grid.
        /// </summary>
        private void BtnReadCode_Click(object sender, System.EventArgs e)
        {
            string fileName = editFileNameCode.Text;
            if (TextExtensions.isNull(fileName))
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(42599));
                return;
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" + MessageTranslator.TransMsg(34076) + fileName))
            {
                return;
            }
            ReadFileIntoGrid(fileName, "CODE", GridDelCode);
        }
        /// <summary>
        /// Removes SeikTbl rows whose PV total is zero and that no matching slip or receipt row
        /// still refers to. It can then insert a SKUBU 0 row again for items that lack one. None of
        /// these statements run in a transaction.
        /// </summary>
        private void BtnDelSeikData_Click(object sender, System.EventArgs e)
        {
            string sumExpr, hokanCond;
            int i;
            // MsgDlg3 returns one of three answers. Abort cancels. No deletes regardless of HOKAN.
            // Any other answer limits both deletes to rows where HOKAN passes IsNull.
            DialogButton answer = ColorHelper.MsgDlg3(MessageTranslator.TransMsg(10041) + "\r\n" + MessageTranslator.TransMsg(34707) + "\r\n\r\n" + MessageTranslator.TransMsg(34708) + "\r\n" + MessageTranslator.TransMsg(13125));
            if (answer == DialogButton.Abort)
            {
                return;
            }
            if (answer == DialogButton.No)
            {
                hokanCond = "";
            }
            else
            {
                hokanCond = " and " + listHelper.IsNull("HOKAN");
            }
            try
            {
                ColorHelper.MouseH();
                sumExpr = "";
                // sumExpr adds the columns PV1 through PV<Maxb>. For Maxb = 3 the loop produces
                // PV1+PV2+ and the next line appends PV3, giving PV1+PV2+PV3.
                for (i = 1; i < AppGlobals.Maxb; i++)
                {
                    sumExpr = sumExpr + "PV" + i.ToString() + "+";
                }
                sumExpr = sumExpr + "PV" + AppGlobals.Maxb.ToString();
                // First delete: rows with a zero PV sum whose SKUBU passes NotInOrNull with
                // 0,1,6,9. A row is kept if a SlipTbl row with HAND=0, or a ReceTbl row, exists
                // for the same CODE with NDATE up to today and TJITU tested against KVOL through
                // NotEqOrNull.
                listHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where " + sumExpr + "=0" + hokanCond + " and " + listHelper.NotInOrNull("SKUBU", "0,1,6,9") + " and " + "not Exists(select CODE from " + AppStartup.SlipTbl + " where " + AppStartup.SlipTbl + ".CODE=" + AppStartup.SeikTbl + ".CODE and NDATE<=" + listHelper.QuoteValue(AppGlobals.Today19S) + " and " + listHelper.NotEqOrNull("TJITU", "KVOL") + " and HAND=0) and " + "not Exists(select CODE from " + AppStartup.ReceTbl + " where " + AppStartup.ReceTbl + ".CODE=" + AppStartup.SeikTbl + ".CODE and NDATE<=" + listHelper.QuoteValue(AppGlobals.Today19S) + " and " + listHelper.NotEqOrNull("TJITU", "KVOL") + ")");
                // Second delete: rows with SKUBU 0, 1, 6 or 9 under the same slip and receipt
                // conditions. A row is also kept when a SKUBU 0 or 1 row with the same CODE, BUMO
                // and NEXTBUMO has a nonzero PV sum; inside the alias s, the unqualified PV
                // columns belong to that other row.
                listHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where SKUBU in(0,1,6,9) " + hokanCond + " and " + "not Exists(select CODE from " + AppStartup.SeikTbl + " s where s.CODE=" + AppStartup.SeikTbl + ".CODE and s.BUMO=" + AppStartup.SeikTbl + ".BUMO and s.NEXTBUMO=" + AppStartup.SeikTbl + ".NEXTBUMO and s.SKUBU in (0,1) and " + sumExpr + "<>0) " + " and " + "not Exists(select CODE from " + AppStartup.SlipTbl + " where " + AppStartup.SlipTbl + ".CODE=" + AppStartup.SeikTbl + ".CODE and NDATE<=" + listHelper.QuoteValue(AppGlobals.Today19S) + " and " + listHelper.NotEqOrNull("TJITU", "KVOL") + " and HAND=0) and " + "not Exists(select CODE from " + AppStartup.ReceTbl + " where " + AppStartup.ReceTbl + ".CODE=" + AppStartup.SeikTbl + ".CODE and NDATE<=" + listHelper.QuoteValue(AppGlobals.Today19S) + " and " + listHelper.NotEqOrNull("TJITU", "KVOL") + ")");
                // Optional rebuild. The first insert adds a SKUBU 0 row for each ItemTbl code
                // whose FIXLEVEL and NOKANRI pass NotEqOrNull against 0 and 9. The second does the
                // same for HCTENKANRI=1 items. Both skip codes that already have a SKUBU 0 row, so
                // a code hit by both inserts still gets only one.
                if (ColorHelper.MsgDlg(MessageTranslator.TransMsg(1329)))
                {
                    listHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.SeikTbl + "(CODE,BUMO,SKUBU" + listHelper.DateUserStr(false) + ")select CODE,BUMO,0" + listHelper.DateUserVal(false) + " from " + AppStartup.ItemTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("FIXLEVEL", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " and(not Exists(select CODE from " + AppStartup.SeikTbl + " where (CODE=" + AppStartup.ItemTbl + ".CODE)and(SKUBU=0)))", true);
                    listHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.SeikTbl + "(CODE,BUMO,SKUBU" + listHelper.DateUserStr(false) + ")select CODE,BUMO,0" + listHelper.DateUserVal(false) + " from " + AppStartup.ItemTbl + " " + "where HCTENKANRI=1 and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " " + "and not Exists(select CODE from " + AppStartup.SeikTbl + " where (CODE=" + AppStartup.ItemTbl + ".CODE)and(SKUBU=0))", true);
                }
            }
            finally
            {
                // The end message is shown from the finally block, so it also appears when a
                // statement throws.
                ColorHelper.MouseD();
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
            }
        }
        /// <summary>
        /// Removes SeikTbl rows with SKUBU 3 and a zero PV sum, unless a ReceTbl row for the same
        /// CODE has NDATE up to today and TJITU tested against KVOL through NotEqOrNull. It then
        /// removes every SKUBU 5 row with a zero PV sum. No transaction wraps the two statements.
        /// </summary>
        private void BtnDelSeik3_Click(Object sender, EventArgs e)
        {
            if (ColorHelper.MsgDlg(MessageTranslator.TransMsg(25635) + "\r\n" + MessageTranslator.TransMsg(25636)))
            {
                try
                {
                    ColorHelper.MouseH();
                    string sumExpr = "";
                    // Builds the same sum expression as BtnDelSeikData_Click, for example
                    // PV1+PV2+PV3 when Maxb is 3.
                    for (int i = 1; i < AppGlobals.Maxb; i++)
                    {
                        sumExpr = sumExpr + "PV" + i + "+";
                    }
                    sumExpr = sumExpr + "PV" + AppGlobals.Maxb;
                    listHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where SKUBU=3 and " + sumExpr + "=0" + " and " + "not Exists(select CODE from " + AppStartup.ReceTbl + " " + "where " + AppStartup.ReceTbl + ".CODE=" + AppStartup.SeikTbl + ".CODE and NDATE<=" + listHelper.QuoteValue(AppGlobals.Today19S) + " and " + listHelper.NotEqOrNull("TJITU", "KVOL") + ")");
                    listHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where SKUBU=5 and " + sumExpr + "=0");
                }
                finally
                {
                    ColorHelper.MouseD();
                    ColorHelper.MsgEnd(AppGlobals.EndMsg);
                }
            }
        }
        /// <summary>
        /// Frees each SEIBAN-panel table that has been created. A field that was never assigned is
        /// skipped.
        /// </summary>
        private void FreeTables()
        {
            if (TextExtensions.isNotNull(hikiTable))
            {
                hikiTable.Free();
            }
            if (TextExtensions.isNotNull(seibanList))
            {
                seibanList.Free();
            }
            if (TextExtensions.isNotNull(seibanToDelete))
            {
                seibanToDelete.Free();
            }
            if (TextExtensions.isNotNull(projectTable))
            {
                projectTable.Free();
            }
        }
        /// <summary>
        /// Writes the SEIBAN panel's control settings when it hides and reads them back when it
        /// shows.
        /// </summary>
        private void DPnlDelSeiban_VisibleChanged(Object sender, EventArgs e)
        {
            if (SkipVisibleChanged)
            {
                return;
            }
            // On show, the saved settings are read back into the panel's controls.
            if (dPnlDelSeiban.Visible)
            {
                LayoutManager.AllReadControlEnv(dPnlDelSeiban);
                return;
            }
            // On hide, the panel is made visible again just long enough to write its settings and
            // is then hidden. SkipVisibleChanged keeps those two changes from running this handler
            // again. The tables are freed afterwards.
            SkipVisibleChanged = true;
            dPnlDelSeiban.Visible = true;
            LayoutManager.AllWriteControlEnv(dPnlDelSeiban);
            dPnlDelSeiban.Visible = false;
            SkipVisibleChanged = false;
            FreeTables();
        }
        /// <summary>
        /// Resets the SEIBAN panel before switching to it. The three ConditionRow field boxes
        /// become fixed read-only captions, cBxDelMikanSeiban is enabled according to
        /// DisplaySettings and cleared, and the grid is rebuilt with five columns.
        /// </summary>
        private void BtnDelSeiban_Click(Object sender, EventArgs e)
        {
            ttsSeiban.BtnSelectTorikomi.Visible = false;
            ttsSeiban.BtnNot.Visible = false;
            ttsSeiban.EditField.Text = MessageTranslator.TransMsg(2277);
            ttsSeiban.EditField.ReadOnly = true;
            ttsSeiban.EditField.BackColor = AppGlobals.NoFixReadOnlyColor;
            ttsNdate.BtnSelectTorikomi.Visible = false;
            ttsNdate.BtnNot.Visible = false;
            ttsNdate.EditField.Text = MessageTranslator.TransMsg(3249);
            ttsNdate.EditField.ReadOnly = true;
            ttsNdate.EditField.BackColor = AppGlobals.NoFixReadOnlyColor;
            ttsFdate.BtnSelectTorikomi.Visible = false;
            ttsFdate.BtnNot.Visible = false;
            ttsFdate.EditField.Text = MessageTranslator.TransMsg(8758);
            ttsFdate.EditField.ReadOnly = true;
            ttsFdate.EditField.BackColor = AppGlobals.NoFixReadOnlyColor;
            cBxDelMikanSeiban.Enabled = DisplaySettings.CanDelMikanSeiban;
            cBxDelMikanSeiban.Checked = false;
            // Column positions matter: 0 is the D mark, 1 SEIBAN, 2 BEDA, 3 CODE and 4 the result
            // text. The check, delete, file-reading and paste code all address cells by these
            // indexes.
            GridDelSeiban.AllowUserToAddRows = true;
            // DataSource is cleared before Rows.Clear, so the grid holds unbound rows that the
            // display and file-reading code add one at a time.
            GridDelSeiban.DataSource = null;
            GridDelSeiban.Rows.Clear();
            GridDelSeiban.AutoGenerateColumns = true;
            GridDelSeiban.ColumnCount = 5;
            GridDelSeiban.Columns[0].HeaderText = MessageTranslator.TransMsg(623);
            GridDelSeiban.Columns[1].HeaderText = MessageTranslator.TransMsg(2277);
            GridDelSeiban.Columns[2].HeaderText = MessageTranslator.TransMsg(12880);
            GridDelSeiban.Columns[3].HeaderText = MessageTranslator.TransMsg(1739);
            GridDelSeiban.Columns[4].HeaderText = MessageTranslator.TransMsg(7581);
            GridDelSeiban.Columns[0].Width = 60;
            GridDelSeiban.Columns[1].Width = 100;
            GridDelSeiban.Columns[2].Width = 90;
            GridDelSeiban.Columns[3].Width = 100;
            GridDelSeiban.Columns[4].Width = 300;
            GridDelSeiban.Columns[4].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
            dPnlDelSeiban.Switch(dPnlDel);
            barReadSeib.Location = new System.Drawing.Point(180, 0);
            barReadSeib.BringToFront();
        }
        /// <summary>
        /// Adds to ownerSeibanKeys the SEIBAN and BEDA of each HikiTbl row whose IPORDER and IEDA
        /// match a saiki row from the WITH clause built by MakeWithKuSeib (joined on koip and
        /// koed), when another HikiTbl row with the same IPORDER and IEDA has a different SEIBAN or
        /// BEDA. The starting pair itself is included when it shares such an order. Each key is
        /// SEIBAN + "_" + BEDA and is added only once.
        /// </summary>
        private void CollectOwnerSeibans(string seiban, int bEda)
        {
            // A new HikiTable replaces the field on every call, including every call made by the
            // expansion loops in BtnDispSeiban_Click and BtnDelOKSeiban_Click.
            hikiTable = new HikiTable();
            if (hikiTable.GetSQL(listHelper.MakeWithKuSeib(seiban, ColorHelper.ConvS(bEda)) + "select h.SEIBAN,h.BEDA,h.IPORDER,h.IEDA,h.IBUN " + "from " + AppStartup.HikiTbl + " h, saiki where h.IPORDER = saiki.koip and h.IEDA = saiki.koed " + "and " + listHelper.IsNotNull("h.IPORDER") + " " + "and " + listHelper.IsNotNull("saiki.koip") + " " + "and " + listHelper.IsNotNull("h.SEIBAN") + " " + "and exists" + "(select h2.HID from " + AppStartup.HikiTbl + " h2 " + "where " + listHelper.IsNotNull("h2.SEIBAN") + " " + "and (h2.SEIBAN<>h.SEIBAN or h2.BEDA<>h.BEDA) " + "and h2.IPORDER=h.IPORDER " + "and h2.IEDA=h.IEDA)"))
            {
                string key = "";
                do
                {
                    key = hikiTable.Seiban + "_" + ColorHelper.ConvS(hikiTable.BEda);
                    // The Contains check keeps the keys unique. The callers' expansion loops
                    // depend on this to end, because the list grows only when a new pair is found.
                    if (!ownerSeibanKeys.Contains(key))
                    {
                        ownerSeibanKeys.Add(key);
                    }
                } while (hikiTable.Next());
            }
        }
        /// <summary>
        /// Checks one SEIBAN and BEDA against the start date dSDate and returns false if any check
        /// fails. Every check runs even after an earlier one fails, so ChkMsg gathers one message
        /// for each failed condition. With ChkMikanMode true, the four checks that compare KVOL0 or
        /// KVOL with TJITU are skipped.
        /// </summary>
        public bool DelSeibanChkOK(bool ChkMikanMode, string dSeiban, int dBEda, string dSDate, ref string ChkMsg)
        {
            bool ok = true;
            ChkMsg = "";
            // The WITH clause is built once and put in front of each query that joins on saiki.
            string withClause = listHelper.MakeWithKuSeib(dSeiban, ColorHelper.ConvS(dBEda));
            // The pair fails if any of its SeibTbl rows has FDATE null, or has FDATE on or after
            // dSDate.
            if (0 < listHelper.GetInt("select count(*) from " + AppStartup.SeibTbl + " where " + listHelper.MakeSeibEStr(dSeiban, dBEda) + " and " + listHelper.IsNull("FDATE")))
            {
                ChkMsg = ChkMsg + MessageTranslator.TransMsg(35035) + " ";
                ok = false;
            }
            if (0 < listHelper.GetInt("select count(*) from " + AppStartup.SeibTbl + " " + "where " + listHelper.MakeSeibEStr(dSeiban, dBEda) + " and " + listHelper.IsNotNull("FDATE") + " and FDATE>=" + listHelper.QuoteValue(dSDate)))
            {
                ChkMsg = ChkMsg + MessageTranslator.TransMsg(35036) + " ";
                ok = false;
            }
            // A SlipTbl row reached through saiki with NDATE on or after dSDate also blocks the
            // delete.
            if (0 < listHelper.GetInt(withClause + "select count(*) from " + AppStartup.SlipTbl + " s,saiki  where s.PORDER=saiki.koip and s.PEDA=saiki.koed and s.NDATE>=" + listHelper.QuoteValue(dSDate)))
            {
                ChkMsg = ChkMsg + MessageTranslator.TransMsg(35037) + " ";
                ok = false;
            }
            if (!ChkMikanMode)
            {
                // Four checks add their own messages: two SlipTbl checks for DOSEIBAN 2 or 4 with
                // KVOL0 above TJITU (one for KBAN 0, one for KBAN passing NotEqOrNull with 0), and
                // HikiTbl and ReceTbl rows with KVOL above TJITU.
                if (0 < listHelper.GetInt(withClause + "select count(*) from " + AppStartup.SlipTbl + " s,saiki  where s.PORDER=saiki.koip and s.PEDA=saiki.koed and s.KBAN=0 and s.DOSEIBAN in(2,4) and s.KVOL0>s.TJITU"))
                {
                    ChkMsg = ChkMsg + MessageTranslator.TransMsg(35038) + " ";
                    ok = false;
                }
                if (0 < listHelper.GetInt(withClause + "select count(*) from " + AppStartup.SlipTbl + " s,saiki  where s.PORDER=saiki.koip and s.PEDA=saiki.koed and " + AppStartup.LedgerDb.NotEqOrNull("s.KBAN", "0") + "  and s.DOSEIBAN in(2,4) and s.KVOL0>s.TJITU"))
                {
                    ChkMsg = ChkMsg + MessageTranslator.TransMsg(7585) + " ";
                    ok = false;
                }
                if (0 < listHelper.GetInt(withClause + "select count(*) from " + AppStartup.HikiTbl + " h,saiki  where h.PORDER=saiki.koip and h.PEDA=saiki.koed and h.KVOL>h.TJITU"))
                {
                    ChkMsg = ChkMsg + MessageTranslator.TransMsg(7586) + " ";
                    ok = false;
                }
                if (0 < listHelper.GetInt(withClause + "select count(*) from " + AppStartup.ReceTbl + " r,saiki  where r.SORDER=saiki.koip and r.SEDA=saiki.koed and r.KVOL>r.TJITU"))
                {
                    ChkMsg = ChkMsg + MessageTranslator.TransMsg(21928);
                    ok = false;
                }
            }
            return ok;
        }
        /// <summary>
        /// Checks the group of SEIBANs that share HikiTbl orders with dSeiban, using
        /// ownerSeibanKeys as filled by CollectOwnerSeibans. The pair passes when the list is empty
        /// or when dSeiban is empty or not in the list. Otherwise every key must appear in
        /// GridDelSeiban, pass DelSeibanChkOK, and carry D in column 0 unless OnCheck is true. At
        /// the first failure, ChkMsg is replaced by a message listing all keys.
        /// </summary>
        public bool DelOwnerSeibanChkOK(bool ChkMikanMode, string dSeiban, string dBEda, string dSDate, ref string ChkMsg, bool OnCheck)
        {
            int row;
            bool found;
            string entry;
            string key;
            bool ok = true;
            string list = "";
            // Any row that CollectOwnerSeibans accepts has a partner row with another SEIBAN or
            // BEDA that also matches, so a non-empty list holds at least two keys. This test
            // therefore only skips an empty list.
            if (ownerSeibanKeys.Count > 1)
            {
                found = false;
                if (TextExtensions.isNotNull(dSeiban))
                {
                    if (!(ownerSeibanKeys.Contains(dSeiban + "_" + dBEda)))
                    {
                        return ok;
                    }
                }
                else
                {
                    return ok;
                }
                for (int i = 0; i < ownerSeibanKeys.Count; i++)
                {
                    key = ownerSeibanKeys[i];
                    found = false;
                    // RowCount - 1 skips the trailing new row. Each key is compared with column 1
                    // and column 2 joined by an underscore, the same format CollectOwnerSeibans
                    // builds.
                    for (row = 0; row < (GridDelSeiban.RowCount - 1); row++)
                    {
                        if (key == (ColorHelper.ConvS(GridDelSeiban[1, row].Value) + "_" + ColorHelper.ConvS(GridDelSeiban[2, row].Value)))
                        {
                            // With OnCheck false, as in BtnDelOKSeiban_Click, a group member that
                            // is not marked D fails the whole group without running its checks.
                            // With OnCheck true, as in BtnDispSeiban_Click, only the member's own
                            // checks count. DelSeibanChkOK resets ChkMsg on each call.
                            if (((ColorHelper.ConvS(GridDelSeiban[0, row].Value) != "D") && (!OnCheck)) || !(DelSeibanChkOK(ChkMikanMode, ColorHelper.ConvS(GridDelSeiban[1, row].Value), ColorHelper.ConvI(GridDelSeiban[2, row].Value), dSDate, ref ChkMsg)))
                            {
                                ok = false;
                            }
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ok = false;
                    }
                    if (!ok)
                    {
                        break;
                    }
                }
                // Example: with keys A_0 and B_1 and B_1 missing from the grid, ChkMsg becomes the
                // message, two spaces and A_0,B_1 joined through AddStrAfter. The pair is refused
                // even if its own checks passed.
                if (!ok)
                {
                    for (int i = 0; i < ownerSeibanKeys.Count; i++)
                    {
                        entry = ownerSeibanKeys[i];
                        list = ColorHelper.AddStrAfter(list, ",") + entry;
                    }
                    ChkMsg = (MessageTranslator.TransMsg(35039) + "  " + list);
                    ok = false;
                }
            }
            return ok;
        }
        /// <summary>
        /// Queries SeibTbl for candidate SEIBAN rows using up to three conditions from the
        /// ConditionRow controls and fills GridDelSeiban. Each row is then marked D if it and its
        /// group pass the checks; otherwise the reasons go into column 4.
        /// </summary>
        private void BtnDispSeiban_Click(Object sender, EventArgs e)
        {
            string seibanVal, seibanOpe;
            int row;
            string seibanCond;
            string chkMsg = "";
            string startDate, ndateVal, ndateOpe, ndateCond, fdateCond, fdateVal, fdateOpe;
            string where = "";
            GridDelSeiban.DataSource = null;
            GridDelSeiban.Rows.Clear();
            seibanVal = ttsSeiban.EditVal.Text;
            // An empty value drops that condition. A value without a chosen operator colours the
            // operator box and stops with a message.
            if (TextExtensions.isNull(seibanVal))
            {
                seibanCond = "";
            }
            else
            {
                seibanOpe = ttsSeiban._OpeStr;
                if (TextExtensions.isNull(seibanOpe))
                {
                    ttsSeiban.ComboOpe.BackColor = AppGlobals.ErrColor;
                    ColorHelper.MsgS(MessageTranslator.TransMsg(30031));
                    return;
                }
                else
                {
                    ttsSeiban.ComboOpe.BackColor = System.Drawing.SystemColors.Window;
                }
                // The value and operator both pass through SetParcent by ref before they are
                // joined into SEIBAN<op><quoted value>.
                LayoutManager.SetParcent(ref seibanVal, ref seibanOpe);
                seibanCond = " SEIBAN" + seibanOpe + listHelper.QuoteValue(seibanVal);
            }
            ndateVal = ttsNdate.EditVal.Text;
            if (TextExtensions.isNull(ndateVal))
            {
                ndateCond = "";
            }
            else
            {
                // Dates go through SetDateFormatChk, which can rewrite the text by ref. A false
                // result ends the display without a message from this method.
                if (!ColorHelper.SetDateFormatChk(ref ndateVal))
                {
                    return;
                }
                ndateOpe = ttsNdate._OpeStr;
                if (TextExtensions.isNull(ndateOpe))
                {
                    ttsNdate.ComboOpe.BackColor = AppGlobals.ErrColor;
                    ColorHelper.MsgS(MessageTranslator.TransMsg(30031));
                    return;
                }
                else
                {
                    ttsNdate.ComboOpe.BackColor = System.Drawing.SystemColors.Window;
                }
                LayoutManager.SetParcent(ref ndateVal, ref ndateOpe);
                ndateCond = " NDATE" + ndateOpe + listHelper.QuoteValue(ndateVal);
            }
            fdateVal = ttsFdate.EditVal.Text;
            if (TextExtensions.isNull(fdateVal))
            {
                fdateCond = "";
            }
            else
            {
                if (!ColorHelper.SetDateFormatChk(ref fdateVal))
                {
                    return;
                }
                fdateOpe = ttsFdate._OpeStr;
                if (TextExtensions.isNull(fdateOpe))
                {
                    ttsFdate.ComboOpe.BackColor = AppGlobals.ErrColor;
                    ColorHelper.MsgS(MessageTranslator.TransMsg(30031));
                    return;
                }
                else
                {
                    ttsFdate.ComboOpe.BackColor = System.Drawing.SystemColors.Window;
                }
                LayoutManager.SetParcent(ref fdateVal, ref fdateOpe);
                fdateCond = " FDATE" + fdateOpe + listHelper.QuoteValue(fdateVal);
            }
            // AND or OR, chosen by the radio buttons, joins the non-empty conditions. SetKakko
            // wraps them and PlusAnd adds the leading keyword.
            if (buttonAnd.Checked)
            {
                where = listHelper.PlusAnd(listHelper.SetKakko(listHelper.BetweenAnd(listHelper.BetweenAnd(ndateCond, seibanCond), fdateCond)));
            }
            else
            {
                where = listHelper.PlusAnd(listHelper.SetKakko(listHelper.BetweenOr(listHelper.BetweenOr(ndateCond, seibanCond), fdateCond)));
            }
            // seibanList is a new SeibanTable on each display. FreeTables releases it when the
            // panel hides.
            seibanList = new SeibanTable();
            try
            {
                AppStartup.Counter.StartAbs("Disp...", (GridDelCode.RowCount - 1));
                ColorHelper.MouseH();
                // Each SeibTbl row is loaded with blank placeholder columns DELFRG and RESULT.
                // HLEVEL is also filtered through NotEqOrNull, and the rows come back sorted by
                // SEIBAN.
                if (seibanList.GetSQL("select '' as DELFRG,SEIBAN,BEDA,CODE,'' as RESULT " + " from " + AppStartup.SeibTbl + " " + "where " + where + " " + AppStartup.LedgerDb.NotEqOrNull("HLEVEL", "0") + " order by SEIBAN"))
                {
                    if (seibanList.RecordCount > 0)
                    {
                        // Rows are added one at a time, with idx tracking the row just added,
                        // because the grid is unbound.
                        int idx = -1;
                        do
                        {
                            idx++;
                            GridDelSeiban.Rows.Add();
                            GridDelSeiban[0, idx].Value = seibanList.GetStr("DELFRG");
                            GridDelSeiban[1, idx].Value = seibanList.GetStr("SEIBAN");
                            GridDelSeiban[2, idx].Value = seibanList.GetInt("BEDA");
                            GridDelSeiban[3, idx].Value = seibanList.GetStr("CODE");
                            GridDelSeiban[4, idx].Value = seibanList.GetStr("RESULT");
                        } while (seibanList.Next());
                    }
                    // Headers and widths are set again after filling, matching BtnDelSeiban_Click.
                    GridDelSeiban.Columns[0].HeaderText = MessageTranslator.TransMsg(623);
                    GridDelSeiban.Columns[1].HeaderText = MessageTranslator.TransMsg(2277);
                    GridDelSeiban.Columns[2].HeaderText = MessageTranslator.TransMsg(12880);
                    GridDelSeiban.Columns[3].HeaderText = MessageTranslator.TransMsg(1739);
                    GridDelSeiban.Columns[4].HeaderText = MessageTranslator.TransMsg(7581);
                    GridDelSeiban.Columns[0].Width = 60;
                    GridDelSeiban.Columns[1].Width = 100;
                    GridDelSeiban.Columns[2].Width = 90;
                    GridDelSeiban.Columns[3].Width = 100;
                    GridDelSeiban.Columns[4].Width = 300;
                    GridDelSeiban.Columns[4].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
                    // The start date is PV1 of the SeikTbl row with SKUBU=-1 and is used unchanged
                    // here. BtnDelOKSeiban_Click cuts it to eight characters and converts it with
                    // SetYMD19S.
                    startDate = listHelper.GetStr("select PV1 from " + AppStartup.SeikTbl + " where SKUBU=-1");
                    AppStartup.Counter.Start("DispSeiban...", GridDelSeiban.RowCount - 1);
                    for (row = 0; row < (GridDelSeiban.RowCount - 1); row++)
                    {
                        // ownerSeibanKeys is cleared for each row, so each row's group is built
                        // from scratch.
                        ownerSeibanKeys.Clear();
                        AppStartup.Counter.CMsg2(ColorHelper.ConvS(GridDelSeiban[1, row].Value) + "_" + ColorHelper.ConvS(GridDelSeiban[2, row].Value));
                        AppStartup.Counter.Count_CancelExit();
                        // The first call collects the pairs that share orders with this row. The
                        // for loop below reads Count again on every pass, so pairs found during
                        // expansion are expanded too, until no new key appears. Example: A shares
                        // with B and B shares with C; the first call gives A and B, expanding B
                        // adds C, and expanding C adds nothing new.
                        CollectOwnerSeibans(ColorHelper.ConvS(GridDelSeiban[1, row].Value), ColorHelper.ConvI(GridDelSeiban[2, row].Value));
                        if (ownerSeibanKeys.Count > 0)
                        {
                            string ownerSeiban, ownerBEda;
                            ownerSeiban = "";
                            ownerBEda = "";
                            for (int i = 0; i < ownerSeibanKeys.Count; i++)
                            {
                                ownerBEda = ownerSeibanKeys[i];
                                // As used here, CutStrEnd returns the SEIBAN part before the
                                // underscore and leaves the BEDA part in ownerBEda.
                                ownerSeiban = ColorHelper.CutStrEnd("_", ref ownerBEda);
                                CollectOwnerSeibans(ownerSeiban, ColorHelper.ConvI(ownerBEda));
                            }
                        }
                        // A row gets D only when both its own checks and its group check pass. A
                        // failed group check clears column 0 and shows the group message. A failed
                        // own check shows its reasons and leaves column 0 as it was loaded.
                        if (DelSeibanChkOK(cBxDelMikanSeiban.Checked, ColorHelper.ConvS(GridDelSeiban[1, row].Value), ColorHelper.ConvI(GridDelSeiban[2, row].Value), startDate, ref chkMsg))
                        {
                            if (!(DelOwnerSeibanChkOK(cBxDelMikanSeiban.Checked, ColorHelper.ConvS(GridDelSeiban[1, row].Value), ColorHelper.ConvS(ColorHelper.ConvI(GridDelSeiban[2, row].Value)), startDate, ref chkMsg, true)))
                            {
                                GridDelSeiban[0, row].Value = "";
                                GridDelSeiban[4, row].Value = chkMsg;
                            }
                            else
                            {
                                GridDelSeiban[0, row].Value = "D";
                                GridDelSeiban[4, row].Value = "";
                            }
                        }
                        else
                        {
                            GridDelSeiban[4, row].Value = chkMsg;
                        }
                    }
                }
                else
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(8986));
                }
            }
            finally
            {
                AppStartup.Counter.StopAbs();
                ColorHelper.MouseD();
            }
            GridDelSeiban.Focus();
        }
        /// <summary>
        /// Deletes each SEIBAN row marked D. The display's checks run again first, and the outcome
        /// is written to column 4 of each row. Each SEIBAN gets its own transaction, so rows
        /// handled before an error stay deleted.
        /// </summary>
        private void BtnDelOKSeiban_Click(Object sender, EventArgs e)
        {
            int row, bEda;
            string seiban, startDate;
            string result = "";
            string chkMsg = "";
            string codeCond = "";
            bool mikanMode = cBxDelMikanSeiban.Checked;
            AllocationManager allocation = new AllocationManager(DisplaySettings);
            // result and chkMsg are used to build the confirmation text, with an extra line when
            // the Proj option is on. Both are reset for each row.
            result = "\r\n" + MessageTranslator.TransMsg(35040);
            if (AppStartup.Opt.Proj)
            {
                chkMsg = "\r\n" + MessageTranslator.TransMsg(18505);
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(35041) + result + chkMsg))
            {
                return;
            }
            try
            {
                AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(14414), GridDelSeiban.RowCount - 1);
                ColorHelper.MouseH();
                // Nothing is deleted when SeikTbl has no SKUBU=-1 start date or when CaleCheck
                // fails. Otherwise the start date is cut to its first eight characters and
                // converted with SetYMD19S.
                startDate = listHelper.GetStr("select PV1 from " + AppStartup.SeikTbl + " where SKUBU=-1");
                if (TextExtensions.isNull(startDate))
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(35042));
                    return;
                }
                if (!LayoutManager.CaleCheck(true))
                {
                    return;
                }
                startDate = ColorHelper.SetYMD19S(TextExtensions.Substr(startDate, 0, 8));
                for (row = 0; row <= (GridDelSeiban.RowCount - 1); row++)
                {
                    AppStartup.Counter.CMsg2(ColorHelper.ConvS(GridDelSeiban[1, row].Value) + "_" + ColorHelper.ConvS(GridDelSeiban[2, row].Value));
                    AppStartup.Counter.Count_CancelExit();
                    seiban = ColorHelper.ConvS(GridDelSeiban[1, row].Value);
                    bEda = ColorHelper.ConvI(GridDelSeiban[2, row].Value);
                    result = "";
                    chkMsg = "";
                    // Only rows with a SEIBAN and with D in column 0, in either case, are
                    // processed. Any other row gets an empty result in column 4.
                    if ((!TextExtensions.isNull(seiban) && (ColorHelper.ConvS(GridDelSeiban[0, row].Value).ToUpper()) == "D"))
                    {
                        if (AppStartup.Opt.Proj)
                        {
                            // With projects enabled, a SEIBAN is refused with a message when its
                            // RBAN=0 project rows include a PROJONLY=1 item whose ZAIK+ZAIKK+ZAIKM
                            // total passes NotEqOrNull with 0.
                            if (0 < listHelper.GetInt("select count(h.CODE) " + "from " + AppStartup.HeadTbl + " h," + AppStartup.ZaikTbl + " z " + "where z.CODE=h.CODE and h.PROJONLY=1 " + "and " + AppStartup.LedgerDb.NotEqOrNull("z.ZAIK+z.ZAIKK+z.ZAIKM", "0") + " and z.CODE in(select p.CODE from " + AppStartup.ProjTbl + " p where p.SEIBAN=" + AppStartup.LedgerDb.QuoteValue(seiban) + " and p.BEDA=" + bEda + " and p.RBAN=0)"))
                            {
                                result += MessageTranslator.TransMsg(18507);
                            }
                        }
                        // Collects the group the same way as BtnDispSeiban_Click, so the checks
                        // see the current marks in the grid.
                        ownerSeibanKeys.Clear();
                        CollectOwnerSeibans(seiban, bEda);
                        if (ownerSeibanKeys.Count > 0)
                        {
                            string ownerSeiban, ownerBEda; ownerSeiban = "";
                            ownerBEda = "";
                            for (int i = 0; i < ownerSeibanKeys.Count; i++)
                            {
                                ownerBEda = ownerSeibanKeys[i];
                                ownerSeiban = ColorHelper.CutStrEnd("_", ref ownerBEda);
                                CollectOwnerSeibans(ownerSeiban, ColorHelper.ConvI(ownerBEda));
                            }
                        }
                        if (!DelSeibanChkOK(mikanMode, seiban, bEda, startDate, ref chkMsg))
                        {
                            result += chkMsg;
                        }
                        // OnCheck is false here, so every other member of the group must also be
                        // marked D in this grid. The first check's message is already in result
                        // before this call can overwrite chkMsg.
                        if (!DelOwnerSeibanChkOK(mikanMode, seiban, ColorHelper.ConvS(bEda), startDate, ref chkMsg, false))
                        {
                            result += chkMsg;
                        }
                        // The delete runs only when no check added text to result.
                        if (!TextExtensions.isNotNull(result))
                        {
                            bool deleted = false;
                            try
                            {
                                seibanToDelete = new SeibanTable();
                                // Only the pair's SeibTbl rows with FDATE set and before the start
                                // date are deleted. If none are found, a message is added instead.
                                if (seibanToDelete.GetSQL("select * from " + AppStartup.SeibTbl + " where SEIBAN=" + listHelper.QuoteValue(seiban) + " and BEDA=" + bEda + " and " + listHelper.IsNotNull("FDATE") + " and FDATE<" + listHelper.QuoteValue(startDate)))
                                {
                                    // The transaction opens only after rows are found and covers
                                    // every record of this pair together with its related deletes.
                                    listHelper.BeginTrans(MessageTranslator.TransMsg(14414), true);
                                    do
                                    {
                                        // For each record: lock it by SEIBAN and BEDA, pass it to
                                        // AllocationManager.DeleteFinishSeib, remove the project
                                        // and link rows, and finally delete the record itself.
                                        listHelper.LockWithSeibAll(seibanToDelete.Seiban, seibanToDelete.BEda);
                                        allocation.DeleteFinishSeib(seibanToDelete);
                                        int? bEdaValue;
                                        bEdaValue = bEda;
                                        if (AppStartup.Opt.Proj)
                                        {
                                            projectTable = new ProjectTable();
                                            if (projectTable.GetSQL("select * from " + AppStartup.ProjTbl + " where " + listHelper.MakeSeibEStr(seiban, bEdaValue) + " and NEXTEDA=0 and RBAN=0"))
                                            {
                                                // codeCond selects the CODEs in this pair's project
                                                // rows whose HeadTbl PROJONLY is 1 or 3 and that no
                                                // other project row still uses. Other rows are those
                                                // with RBAN=0, PSTATUS not 88 or 882, and SEIBAN or
                                                // BEDA differing through NotEqOrNull.
                                                codeCond = " where CODE in (select p.CODE from " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h " + "where " + listHelper.MakeSeibEStr(seiban, bEdaValue, "p.") + " and p.CODE=h.CODE " + "and h.PROJONLY in(1,3) and not exists" + "(select p2.CODE from " + AppStartup.ProjTbl + " p2 " + "where p2.CODE=p.CODE " + "and (" + AppStartup.LedgerDb.NotEqOrNull("p2.SEIBAN", listHelper.QuoteValue(seiban)) + " or " + AppStartup.LedgerDb.NotEqOrNull("p2.BEDA", bEda.ToString()) + ") and p2.RBAN=0 and (not p2.PSTATUS in(88,882)))) ";
                                                // HeadTbl is deleted last among the item tables, and
                                                // ProjTbl after it, because codeCond reads both.
                                                // Deleting either one earlier would empty the
                                                // subquery, and the remaining tables would keep
                                                // their rows.
                                                listHelper.ExeSQL("delete from " + AppStartup.ItemTbl + codeCond);
                                                listHelper.ExeSQL("delete from " + AppStartup.JikaTbl + codeCond);
                                                listHelper.ExeSQL("delete from " + AppStartup.TankTbl + codeCond);
                                                listHelper.ExeSQL("delete from " + AppStartup.ZaikTbl + codeCond);
                                                listHelper.ExeSQL("delete from " + AppStartup.SeikTbl + codeCond);
                                                listHelper.ExeSQL("delete from " + AppStartup.HeadTbl + codeCond);
                                                listHelper.ExeSQL("delete from " + AppStartup.ProjTbl + " where " + listHelper.MakeSeibEStr(seiban, bEdaValue));
                                            }
                                        }
                                        if (AppStartup.Opt.Jyuchuu)
                                        {
                                            // With the Jyuchuu option on, the pair's LnkSTbl rows
                                            // are removed as well.
                                            listHelper.ExeSQL("delete from " + AppStartup.LnkSTbl + " where " + listHelper.MakeSeibEStr(seiban, bEdaValue));
                                        }
                                        seibanToDelete.Delete(true, false, true);
                                    } while (seibanToDelete.Next());
                                    listHelper.EndTrans(MessageTranslator.TransMsg(14414));
                                    deleted = true;
                                }
                                else
                                {
                                    result += MessageTranslator.TransMsg(35043);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                listHelper.RBTransErr(MessageTranslator.TransMsg(14414), ex);
                                result += MessageTranslator.TransMsg(12358);
                            }
                            // On success, the whole result text is replaced by the completion
                            // message.
                            if (deleted)
                            {
                                result = MessageTranslator.TransMsg(7379);
                            }
                        }
                    }
                    GridDelSeiban[4, row].Value = result;
                }
            }
            finally
            {
                AppStartup.Counter.StopAbs();
                ColorHelper.MouseD();
                // cBxDelMikanSeiban is unchecked after every run, so the next deletion starts with
                // all checks enabled.
                cBxDelMikanSeiban.Checked = false;
                ColorHelper.MsgS(AppGlobals.EndMsg);
            }
        }
        /// <summary>
        /// Loads SEIBAN rows from a file into GridDelSeiban after a confirmation. File values,
        /// including any D mark, go into the grid as read, without running the checks.
        /// </summary>
        private void BtnReadSeib_Click(Object sender, EventArgs e)
        {
            string fileName = editFileNameSeib.Text;
            if (TextExtensions.isNull(fileName))
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(42599));
                return;
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" + MessageTranslator.TransMsg(34076) + fileName))
            {
                return;
            }
            ReadFileIntoGrid(fileName, "SEIB", GridDelSeiban);
        }
        /// <summary>
        /// Prefills the cut-off with the month given by CalcYYMM two months back, plus MaxDay of
        /// that month, and clears both checkboxes. cBxDoDelSeiban is shown only when cBxDelMikan is
        /// enabled.
        /// </summary>
        private void BtnDelSData_Click(Object sender, EventArgs e)
        {
            string month = ColorHelper.CalcYYMM(AppGlobals.Today19S, -2);
            tBxDelDate.Text = month + ColorHelper.MaxDay(month);
            cBxDelMikan.Enabled = DisplaySettings.CanDelMikan;
            cBxDelMikan.Checked = false;
            cBxDoDelSeiban.Visible = cBxDelMikan.Enabled;
            cBxDoDelSeiban.Checked = false;
            dPnlDelSData.Switch(dPnlDel);
        }
        /// <summary>
        /// Deletes past data up to the entered date through SlipProcessor in one transaction, then
        /// closes the form whatever the outcome.
        /// </summary>
        private void BtnDelOK_Click(Object sender, EventArgs e)
        {
            bool delMikan = false;
            bool delSeiban = false;
            string date = ColorHelper.SetYMD19S(tBxDelDate.Text);
            // The converted date, compared as text, must be earlier than today; otherwise a
            // message is shown and nothing runs.
            if (string.Compare(date, ColorHelper.SetYMD19S(AppGlobals.TodayS)) >= 0)
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(1325));
                return;
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(35044)))
            {
                return;
            }
            try
            {
                ColorHelper.MouseH();
                delMikan = cBxDelMikan.Checked;
                delSeiban = cBxDoDelSeiban.Checked;
                listHelper.BeginTrans(MessageTranslator.TransMsg(35045), false);
                AlneNix.SlipProcessor processor = new AlneNix.SlipProcessor(DisplaySettings);
                // Five passes run in this order: Renzoku, SlipSAct with the second argument false
                // and then true, HikiHAct, then PickPAct. All of them get the same date and the
                // two checkbox flags.
                processor.DeletePastDataRenzoku(date, delMikan, delSeiban);
                processor.DeletePastDataSlipSAct(date, false, delMikan, delSeiban);
                processor.DeletePastDataSlipSAct(date, true, delMikan, delSeiban);
                processor.DeletePastDataHikiHAct(date, delMikan, delSeiban);
                processor.DeletePastDataPickPAct(date, delMikan, delSeiban);
                listHelper.EndTrans(MessageTranslator.TransMsg(35045));
                return;
            }
            catch (System.Exception ex)
            {
                listHelper.RBTransErr(MessageTranslator.TransMsg(35045), ex);
                return;
            }
            finally
            {
                ColorHelper.MouseD();
                cBxDelMikan.Checked = false;
                cBxDoDelSeiban.Checked = false;
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
                // Close runs in finally, so the form closes after success, after a rollback, and
                // after an early return inside the try.
                Close();
            }
        }
        /// <summary>
        /// Shared by the host and terminal buttons. sender sets HostMode and the panel header, and
        /// the default date is set as in the other panels.
        /// </summary>
        private void BtnDelHostOrTrml_Click(Object sender, EventArgs e)
        {
            if (sender == btnDelHostData)
            {
                HostMode = true;
                dPnlDelHostData._HeaderText = MessageTranslator.TransMsg(28368);
            }
            else
            {
                HostMode = false;
                dPnlDelHostData._HeaderText = MessageTranslator.TransMsg(29183);
            }
            // The default date is the month given by CalcYYMM two months back, joined with MaxDay
            // of that month.
            string month = ColorHelper.CalcYYMM(AppGlobals.Today19S, -2);
            tBxDelDateHost.Text = month + ColorHelper.MaxDay(month);
            dPnlDelHostData.Switch(dPnlDel);
        }
        private void BtnDelOKHost_Click(Object sender, EventArgs e)
        {
            // IsDate checks the text first; a false result stops here.
            if (!ColorHelper.IsDate(tBxDelDateHost.Text, true, true))
            {
                return;
            }
            string table;
            string date = ColorHelper.SetYMD19S(tBxDelDateHost.Text);
            if (string.Compare(date, ColorHelper.SetYMD19S(AppGlobals.Today19S)) >= 0)
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(1325));
                return;
            }
            // Both the table and its confirmation text follow the HostMode set when the panel was
            // opened.
            if (HostMode)
            {
                table = AppStartup.HostTbl;
                if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(43558)))
                {
                    return;
                }
            }
            else
            {
                table = AppStartup.TrmlTbl;
                if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(43559)))
                {
                    return;
                }
            }
            try
            {
                ColorHelper.MouseH();
                // Rows are removed only when RNDATE and ANDATE are both on or before the date and
                // ANDATE passes IsNotNull. No transaction wraps this delete.
                listHelper.ExeSQL("delete from " + table + " where RNDATE<=" + listHelper.QuoteValue(date) + " and ANDATE<=" + listHelper.QuoteValue(date) + " and " + listHelper.IsNotNull("ANDATE"));
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
            }
            finally
            {
                ColorHelper.MouseD();
                Close();
            }
        }
        /// <summary>
        /// Shared by the AAct and ATrn buttons. sender sets AActMode, the header, the label and the
        /// tooltip; the tooltip is cleared for ATrn.
        /// </summary>
        private void BtnDelAActOrATrn_Click(Object sender, EventArgs e)
        {
            if (sender == btnDelAAct)
            {
                AActMode = true;
                dPnlDelAAct._HeaderText = MessageTranslator.TransMsg(28369);
                lblAAct.Text = MessageTranslator.TransMsg(23654);
                Hint.SetToolTip(tBxDelAAct, MessageTranslator.TransMsg(23725));
            }
            else
            {
                AActMode = false;
                dPnlDelAAct._HeaderText = MessageTranslator.TransMsg(29182);
                lblAAct.Text = MessageTranslator.TransMsg(22846);
                Hint.SetToolTip(tBxDelAAct, "");
            }
            string month = ColorHelper.CalcYYMM(AppGlobals.Today19S, -2);
            tBxDelAAct.Text = month + ColorHelper.MaxDay(month);
            dPnlDelAAct.Switch(dPnlDel);
        }
        private void BtnDelOKAAct_Click(Object sender, EventArgs e)
        {
            string date = ColorHelper.SetYMD19S(tBxDelAAct.Text);
            if (string.Compare(date, ColorHelper.SetYMD19S(AppGlobals.Today19S)) >= 0)
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(1325));
                return;
            }
            string table, cond;
            // AActTbl deletes are limited to ASTATUS 1 or 11. ATrnTbl deletes have no extra filter
            // but need a date.
            if (AActMode)
            {
                table = AppStartup.AActTbl;
                if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(34711)))
                {
                    return;
                }
                cond = "ASTATUS in (1,11)";
            }
            else
            {
                table = AppStartup.ATrnTbl;
                if (TextExtensions.isNull(date))
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(11720));
                    return;
                }
                if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(34712)))
                {
                    return;
                }
                cond = "";
            }
            try
            {
                ColorHelper.MouseH();
                // The date is padded with 99999 and then passed through CutStr(2, ...) to form the
                // INPUTDATE bound. If nothing remains, the delete runs with cond alone; for
                // AActTbl that removes every row with ASTATUS 1 or 11.
                date += "99999";
                ColorHelper.CutStr(2, ref date);
                if (TextExtensions.isNotNull(date))
                {
                    listHelper.ExeSQL("delete from " + table + " where INPUTDATE<=" + listHelper.QuoteValue(date) + " and " + listHelper.IsNotNull(listHelper.QuoteValue("INPUTDATE")) + listHelper.AndPlus(cond));
                }
                else
                {
                    listHelper.ExeSQL("Delete from " + table + listHelper.PlusWhere(cond));
                }
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
            }
            finally
            {
                ColorHelper.MouseD();
                Close();
            }
        }
        /// <summary>
        /// Prefills the date two months back and clears cBxDelMikanJ, which is enabled according to
        /// DisplaySettings.
        /// </summary>
        private void BtnDelJData_Click(Object sender, EventArgs e)
        {
            string month = ColorHelper.CalcYYMM(AppGlobals.Today19S, -2);
            tBxDelDateJ.Text = month + ColorHelper.MaxDay(month);
            cBxDelMikanJ.Enabled = DisplaySettings.CanDelMikanJ;
            cBxDelMikanJ.Checked = false;
            dPnlDelJData.Switch(dPnlDel);
        }
        /// <summary>
        /// Deletes order data up to the date across LnkATbl, RHikTbl, RActTbl and ReceTbl. With
        /// cBxDelMikanJ checked, the rules are based on CDATE, HDATE, and AKUBU R, P or Y with
        /// FDATE. Otherwise rows also need FDATE and IDATE up to the date and KVOL equal to TJITU,
        /// and, when cBxDelMinyukinJ is unchecked, the SKYORDER conditions.
        /// </summary>
        private void BtnDelOKJ_Click(Object sender, EventArgs e)
        {
            // akubuList is the quoted R, P and Y list used in the IN clauses of the checked
            // branch.
            string akubuList = listHelper.QuoteValue("R") + "," + listHelper.QuoteValue("P") + "," + listHelper.QuoteValue("Y");
            string date;
            string receKanCond = "";
            string ractSkyCond = "";
            string receSkyCond = "";
            string rKanCond = "";
            string rSkyCond = "";
            string dumSkyCond = "";
            // SetYMD19S converts the entered date once for the check against today and for every
            // bound below.
            date = ColorHelper.SetYMD19S(tBxDelDateJ.Text);
            if (string.Compare(date, ColorHelper.SetYMD19S(AppGlobals.Today19S)) >= 0)
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(1325));
                return;
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(6297)))
            {
                return;
            }
            // These fragments stay empty unless their checkbox is off. Each comes in one variant
            // per alias, because the statements below correlate on different names: the table
            // itself, r, or dum.
            if (!cBxDelMikanJ.Checked)
            {
                receKanCond = " and(KVOL=TJITU)";
                rKanCond = " and(r.KVOL=r.TJITU)";
            }
            // With cBxDelMinyukinJ off, a receipt is kept while any RActTbl row with its SORDER
            // and SEDA has SKYORDER null. An RActTbl row is kept unless a row with the same
            // SORDER, SEDA and BUN has SKYORDER set.
            if (!cBxDelMinyukinJ.Checked)
            {
                ractSkyCond = " and Exists(Select * from " + AppStartup.RActTbl + " ra " + "where (ra.SORDER=" + AppStartup.RActTbl + ".SORDER) " + "and (ra.SEDA=" + AppStartup.RActTbl + ".SEDA) " + "and (ra.BUN=" + AppStartup.RActTbl + ".BUN) and " + listHelper.SQL.IsNotNull("ra.SKYORDER") + ")";
                receSkyCond = " and not Exists(Select * from " + "(SELECT SORDER,SEDA FROM " + AppStartup.RActTbl + " WHERE " + listHelper.SQL.IsNull("SKYORDER") + " GROUP BY SORDER,SEDA" + ") nr " + "where (nr.SORDER=" + AppStartup.ReceTbl + ".SORDER) " + "and (nr.SEDA=" + AppStartup.ReceTbl + ".SEDA))";
                rSkyCond = " and not Exists(Select * from " + "(SELECT SORDER,SEDA FROM " + AppStartup.RActTbl + " WHERE " + listHelper.SQL.IsNull("SKYORDER") + " GROUP BY SORDER,SEDA" + ") nr " + "where (nr.SORDER=r.SORDER) " + "and (nr.SEDA=r.SEDA))";
                dumSkyCond = " and Exists(Select * from " + AppStartup.RActTbl + " ra " + "where (ra.SORDER=dum.SORDER) " + "and (ra.SEDA=dum.SEDA) " + "and (ra.BUN=dum.BUN) and " + listHelper.SQL.IsNotNull("ra.SKYORDER") + ")";
            }
            try
            {
                ColorHelper.MouseH();
                if (cBxDelMikanJ.Checked)
                {
                    // Order is LnkATbl, then RHikTbl, then RActTbl, then ReceTbl, because each
                    // earlier statement finds its rows through RActTbl or ReceTbl rows that a
                    // later one removes. ReceTbl rows go when no row with the same SORDER and SEDA
                    // has a CDATE or HDATE after the date.
                    listHelper.ExeSQL("delete from " + AppStartup.LnkATbl + " where Exists(select * from " + AppStartup.RActTbl + " a where a.SORDER=" + AppStartup.LnkATbl + ".SORDER and a.SEDA=" + AppStartup.LnkATbl + ".SEDA and a.BUN=" + AppStartup.LnkATbl + ".BUN and Exists(Select * from " + AppStartup.ReceTbl + " r where (r.SORDER=a.SORDER)and(r.SEDA=a.SEDA)and((r.CDATE<=" + listHelper.QuoteValue(date) + ") and (r.HDATE<=" + listHelper.QuoteValue(date) + ")))" + "or Exists(select * from " + AppStartup.RActTbl + " a where (" + AppStartup.LnkATbl + ".SORDER=a.SORDER) and (" + AppStartup.LnkATbl + ".SEDA=a.SEDA) and (" + AppStartup.LnkATbl + ".BUN=a.BUN) and (a.AKUBU in(" + akubuList + ")) and " + listHelper.IsNotNull("a.FDATE") + " and (a.FDATE<=" + listHelper.QuoteValue(date) + ")))");
                    listHelper.ExeSQL("delete from " + AppStartup.RHikTbl + " where Exists(select * from " + AppStartup.ReceTbl + " r " + "where r.SORDER=" + AppStartup.RHikTbl + ".SORDER and r.SEDA=" + AppStartup.RHikTbl + ".SEDA and r.CDATE<=" + listHelper.QuoteValue(date) + " and r.HDATE<=" + listHelper.QuoteValue(date) + ")");
                    listHelper.ExeSQL("delete from " + AppStartup.RActTbl + " where Exists(Select * from " + AppStartup.ReceTbl + " where (SORDER=" + AppStartup.RActTbl + ".SORDER)and(SEDA=" + AppStartup.RActTbl + ".SEDA)and((CDATE<=" + listHelper.QuoteValue(date) + ")and(HDATE<=" + listHelper.QuoteValue(date) + "))) " + "or Exists(Select * from " + AppStartup.RActTbl + " a where (" + AppStartup.RActTbl + ".SORDER=a.SORDER)and(" + AppStartup.RActTbl + ".SEDA=a.SEDA)and(a.AKUBU in (" + akubuList + "))and " + listHelper.IsNotNull("FDATE") + " and(a.FDATE<=" + listHelper.QuoteValue(date) + "))");
                    listHelper.ExeSQL("delete from " + AppStartup.ReceTbl + " where not Exists" + "(Select * from " + AppStartup.ReceTbl + " r where (r.SORDER=" + AppStartup.ReceTbl + ".SORDER)and(r.SEDA=" + AppStartup.ReceTbl + ".SEDA)and((r.CDATE>" + listHelper.QuoteValue(date) + ")or(r.HDATE>" + listHelper.QuoteValue(date) + ")))");
                }
                else
                {
                    // In this branch the order is RHikTbl, LnkATbl, ReceTbl, RActTbl. The first
                    // two look up the receipts and actions that the last two delete.
                    listHelper.ExeSQL("delete from " + AppStartup.RHikTbl + " where Exists(select * from " + AppStartup.ReceTbl + " r " + "where r.SORDER=" + AppStartup.RHikTbl + ".SORDER and r.SEDA=" + AppStartup.RHikTbl + ".SEDA and HDATE<=" + listHelper.QuoteValue(date) + " and CDATE<=" + listHelper.QuoteValue(date) + " and Exists(select * from " + AppStartup.RActTbl + " a where a.SORDER=r.SORDER and a.SEDA=r.SEDA and (" + listHelper.IsNotNull("FDATE") + " and FDATE<=" + listHelper.QuoteValue(date) + " and IDATE<=" + listHelper.QuoteValue(date) + ") " + rKanCond + rSkyCond + "))");
                    listHelper.ExeSQL("delete from " + AppStartup.LnkATbl + " where Exists(select * from " + AppStartup.RActTbl + " a where a.SORDER=" + AppStartup.LnkATbl + ".SORDER and a.SEDA=" + AppStartup.LnkATbl + ".SEDA and a.BUN=" + AppStartup.LnkATbl + ".BUN and Exists(select * from " + AppStartup.ReceTbl + " r where r.SORDER=a.SORDER and r.SEDA=a.SEDA and CDATE<=" + listHelper.QuoteValue(date) + " and HDATE<=" + listHelper.QuoteValue(date) + " and r.KVOL=r.TJITU)) and Exists(select * from " + AppStartup.RActTbl + " dum where dum.SORDER=" + AppStartup.LnkATbl + ".SORDER and dum.SEDA=" + AppStartup.LnkATbl + ".SEDA and dum.BUN=" + AppStartup.LnkATbl + ".BUN and (" + listHelper.IsNotNull("FDATE") + " and FDATE<=" + listHelper.QuoteValue(date) + ") and IDATE<=" + listHelper.QuoteValue(date) + dumSkyCond + ")");
                    listHelper.ExeSQL("delete from " + AppStartup.ReceTbl + " where not Exists(Select * " + "from " + AppStartup.RActTbl + " where (SORDER=" + AppStartup.ReceTbl + ".SORDER)and(SEDA=" + AppStartup.ReceTbl + ".SEDA)and(" + listHelper.IsNull("FDATE") + " or FDATE>" + listHelper.QuoteValue(date) + " or IDATE>" + listHelper.QuoteValue(date) + ")) and(HDATE<=" + listHelper.QuoteValue(date) + ")and(CDATE<=" + listHelper.QuoteValue(date) + ")" + receKanCond + receSkyCond);
                    // RActTbl rows go only when three conditions hold: no receipt with the same
                    // SORDER and SEDA is later or has KVOL above TJITU; no action with the same
                    // SORDER and SEDA has FDATE null or FDATE or IDATE after the date; and the
                    // row's own FDATE and IDATE are up to the date.
                    listHelper.ExeSQL("delete from " + AppStartup.RActTbl + " where not Exists(Select * from " + AppStartup.ReceTbl + " " + "where (SORDER=" + AppStartup.RActTbl + ".SORDER)and(SEDA=" + AppStartup.RActTbl + ".SEDA)and((CDATE>" + listHelper.QuoteValue(date) + ")or(HDATE>" + listHelper.QuoteValue(date) + ")" + "or(KVOL>TJITU))) " + "and not Exists(Select * from " + AppStartup.RActTbl + " dum " + "where (dum.SORDER=" + AppStartup.RActTbl + ".SORDER)and(dum.SEDA=" + AppStartup.RActTbl + ".SEDA)and(" + listHelper.IsNull("FDATE") + " or FDATE>" + listHelper.QuoteValue(date) + " or IDATE>" + listHelper.QuoteValue(date) + ")) " + "and " + listHelper.IsNotNull("FDATE") + " and(FDATE<=" + listHelper.QuoteValue(date) + ")and(IDATE<=" + listHelper.QuoteValue(date) + ")" + ractSkyCond);
                }
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
            }
            finally
            {
                ColorHelper.MouseD();
                // The checkbox is cleared and the form closes even after an error. These deletes
                // run without a transaction.
                cBxDelMikanJ.Checked = false;
                Close();
            }
        }
        /// <summary>
        /// This panel's default cut-off is six months back, not the two months used by the other
        /// panels.
        /// </summary>
        private void BtnDelSkyu_Click(Object sender, EventArgs e)
        {
            string month = ColorHelper.CalcYYMM(AppGlobals.Today19S, -6);
            tBxDelSkyu.Text = month + ColorHelper.MaxDay(month);
            SkyuDeletePanel.Switch(dPnlDel);
        }
        /// <summary>
        /// month comes from CutYM of the converted date, and day from the two characters at index
        /// 6. They are compared with SMONTH and SIMEDATE.
        /// </summary>
        private void BtnDelOKSkyu_Click(Object sender, EventArgs e)
        {
            string date = ColorHelper.SetYMD19S(tBxDelSkyu.Text);
            string month = ColorHelper.CutYM(date);
            string day = TextExtensions.Substr(date, 6, 2);
            if (string.Compare(date, ColorHelper.SetYMD19S(AppGlobals.TodayS)) >= 0)
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(1325));
                return;
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(11593)))
            {
                return;
            }
            try
            {
                ColorHelper.MouseH();
                // SkyuTbl rows from earlier months, or from the cut-off month with SIMEDATE up to
                // day, are deleted unless NyukTbl has a row with the same SMONTH and CUST and a
                // PDATE after the date. NyukTbl is cleaned second: it loses rows up to the date
                // whose SMONTH no longer has any SkyuTbl row, including months emptied by the
                // first delete.
                listHelper.ExeSQL("delete from " + AppStartup.SkyuTbl + " where (SMONTH<" + listHelper.QuoteValue(month) + " or (SMONTH=" + listHelper.QuoteValue(month) + " and SIMEDATE<=" + listHelper.QuoteValue(day) + ")) and not Exists(Select NNUM from " + AppStartup.NyukTbl + " where SMONTH=" + AppStartup.SkyuTbl + ".SMONTH and CUST=" + AppStartup.SkyuTbl + ".CUST and PDATE>" + listHelper.QuoteValue(date) + ")");
                listHelper.ExeSQL("delete from " + AppStartup.NyukTbl + " " + "where PDATE<=" + listHelper.QuoteValue(date) + " and SMONTH<=" + listHelper.QuoteValue(ColorHelper.CutYM(date)) + " and not " + "Exists(Select SMONTH from " + AppStartup.SkyuTbl + " where " + "SMONTH=" + AppStartup.NyukTbl + ".SMONTH)");
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
            }
            finally
            {
                ColorHelper.MouseD();
                Close();
            }
        }
        private void BtnDelDelv_Click(Object sender, EventArgs e)
        {
            string month = ColorHelper.CalcYYMM(AppGlobals.Today19S, -2);
            tBxDelDelv.Text = month + ColorHelper.MaxDay(month);
            dPnlDelDelv.Switch(dPnlDel);
        }
        /// <summary>
        /// Deletes delivery data up to the date in one transaction. The empty-date and future-date
        /// checks show their own messages.
        /// </summary>
        private void BtnDelOKDelv_Click(Object sender, EventArgs e)
        {
            if (TextExtensions.isNull(tBxDelDelv.Text))
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(42624));
                return;
            }
            string date = ColorHelper.SetYMD19S(tBxDelDelv.Text);
            if (string.Compare(date, ColorHelper.SetYMD19S(AppGlobals.TodayS)) >= 0)
            {
                ColorHelper.MsgS(MessageTranslator.TransMsg(42625));
                return;
            }
            if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(43248)))
            {
                return;
            }
            try
            {
                ColorHelper.MouseH();
                listHelper.BeginTrans(MessageTranslator.TransMsg(42627), false);
                // Each DlvMTbl delete runs before its DelvTbl delete because it finds its rows
                // through DelvTbl rows with the same SORDER and IRAIEDA. The first pair uses
                // NDATE; the second pair takes rows with NDATE null and CDATE up to the date.
                listHelper.ExeSQL("delete from " + AppStartup.DlvMTbl + " " + "where exists(select d.SORDER from " + AppStartup.DelvTbl + " d where " + "d.SORDER=" + AppStartup.DlvMTbl + ".SORDER and d.IRAIEDA=" + AppStartup.DlvMTbl + ".IRAIEDA and " + listHelper.IsNotNull("NDATE") + " and NDATE<=" + listHelper.QuoteValue(date) + ")");
                listHelper.ExeSQL("delete from " + AppStartup.DelvTbl + " where " + listHelper.IsNotNull("NDATE") + " and NDATE<=" + listHelper.QuoteValue(date));
                listHelper.ExeSQL("delete from " + AppStartup.DlvMTbl + " " + "where exists(select d.SORDER from " + AppStartup.DelvTbl + " d where " + "d.SORDER=" + AppStartup.DlvMTbl + ".SORDER and d.IRAIEDA=" + AppStartup.DlvMTbl + ".IRAIEDA and " + listHelper.IsNull("NDATE") + " and " + listHelper.IsNotNull("CDATE") + " and CDATE<=" + listHelper.QuoteValue(date) + ")");
                listHelper.ExeSQL("delete from " + AppStartup.DelvTbl + " " + "where " + listHelper.IsNull("NDATE") + " and " + listHelper.IsNotNull("CDATE") + " and CDATE<=" + listHelper.QuoteValue(date));
                listHelper.EndTrans(MessageTranslator.TransMsg(42627));
                return;
            }
            catch (System.Exception ex)
            {
                listHelper.RBTransErr(MessageTranslator.TransMsg(42627), ex);
                return;
            }
            finally
            {
                ColorHelper.MouseD();
                ColorHelper.MsgEnd(AppGlobals.EndMsg);
                Close();
            }
        }
        private void BtnDelLTog_Click(Object sender, EventArgs e)
        {
            dPnlDelLTog.Switch(dPnlDel);
        }
        /// <summary>
        /// Each time the panel shows, the code is cleared and the date defaults to the first eight
        /// characters of Today19S.
        /// </summary>
        private void DPnlDelLTog_VisibleChanged(Object sender, EventArgs e)
        {
            if (dPnlDelLTog.Visible)
            {
                tBxDelTogCode.Text = "";
                tBxDelTogDate.Text = TextExtensions.Substr(AppGlobals.Today19S, 0, 8);
            }
        }
        /// <summary>
        /// Deletes LTogTbl rows by ENDITEM, by ORGDATE, or by both. With both fields empty, it
        /// deletes the whole table after its own warning message.
        /// </summary>
        private void BtnDelOkLTog_Click(Object sender, EventArgs e)
        {
            string code = tBxDelTogCode.Text;
            string date = tBxDelTogDate.Text;
            if (TextExtensions.isNotNull(date))
            {
                // A non-empty date must be eight characters long and pass IsDate with 1 appended;
                // otherwise a message explains the expected format.
                if (((date.Length != 8) || (!ColorHelper.IsDate(date + "1", false, true))))
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(34319) + "\r\n" + MessageTranslator.TransMsg(44011));
                    return;
                }
            }
            string codeCond = "";
            string dateCond = "";
            string msg = MessageTranslator.TransMsg(44012) + "\r\n";
            if (TextExtensions.isNotNull(code))
            {
                msg = msg + "\r\n" + MessageTranslator.TransMsg(44013) + code;
                codeCond = "ENDITEM=" + listHelper.QuoteValue(code);
            }
            if (TextExtensions.isNotNull(date))
            {
                msg = msg + "\r\n" + MessageTranslator.TransMsg(44014) + date + MessageTranslator.TransMsg(44015);
                // The bound is Substr(date, 2) followed by six 9s, so ORGDATE values that begin
                // with that text still compare as less than or equal.
                dateCond = "ORGDATE<=" + listHelper.QuoteValue(TextExtensions.Substr(date, 2) + "999999");
            }
            if (TextExtensions.isNull(code) && TextExtensions.isNull(date))
            {
                msg = MessageTranslator.TransMsg(44016);
            }
            if (!ColorHelper.MsgDlg(msg))
            {
                return;
            }
            string where = "";
            // BetweenAnd joins whichever conditions are set. With none set, where stays empty and
            // the delete has no filter.
            if (TextExtensions.isNotNull(codeCond) || TextExtensions.isNotNull(dateCond))
            {
                where = " where " + listHelper.BetweenAnd(codeCond, dateCond);
            }
            // The returned count is shown with a suffix message, as in BtnDoDelZOld_Click.
            int count = listHelper.ExeSQL("delete " + AppStartup.LTogTbl + where);
            ColorHelper.MsgS(count.ToString() + MessageTranslator.TransMsg(7827));
        }
        /// <summary>
        /// Reads a header line to find the named columns, then adds one grid row per later line:
        /// CODE and NAME for mode CODE, or DEL, SEIBAN, BEDA and CODE for mode SEIB. Missing
        /// columns and short lines give empty cells. Rows are added after the existing ones; the
        /// grid is not cleared.
        /// </summary>
        private void ReadFileIntoGrid(string fileName, string mode, EnhancedGrid grid)
        {
            List<string> headers = new List<string>();
            List<string> fields = new List<string>();
            int codeIdx = -1;
            int nameIdx = -1;
            int delIdx = -1;
            int seibanIdx = -1;
            int bedaIdx = -1;
            string code, name, del, seiban, beda;
            bool firstLine = true;
            bool isCode = (mode == "CODE");
            bool isSeib = (mode == "SEIB");
            // Every path inside the try returns, so the not-found message at the end is reached
            // only when the file does not exist.
            if (File.Exists(fileName))
            {
                StreamReader reader = null;
                try
                {
                    // The encoding comes from DisplaySettings.ReadTextEncoding and is used for
                    // both the header read and the full read.
                    Encoding encoding = AppStartup.Ui.GetEncodingFromName(DisplaySettings.ReadTextEncoding);
                    reader = new StreamReader(fileName, encoding);
                    string header = reader.ReadLine();
                    if (TextExtensions.isNull(header))
                    {
                        ColorHelper.MsgS(MessageTranslator.TransMsg(42601));
                        return;
                    }
                    // MakeListFrom splits the header into names. List IndexOf compares
                    // case-sensitively, so the header must use these exact names; a missing name
                    // leaves its index at -1.
                    TextExtensions.MakeListFrom(headers, header, true);
                    if (isCode)
                    {
                        codeIdx = headers.IndexOf("CODE");
                        nameIdx = headers.IndexOf("NAME");
                    }
                    else if (isSeib)
                    {
                        delIdx = headers.IndexOf("DEL");
                        seibanIdx = headers.IndexOf("SEIBAN");
                        bedaIdx = headers.IndexOf("BEDA");
                        codeIdx = headers.IndexOf("CODE");
                    }
                    else
                    {
                        // Any other mode returns without a message.
                        return;
                    }
                    // Fails only when no known column is found at all. A file with only a NAME
                    // column passes in CODE mode and gives rows with empty codes.
                    if ((codeIdx < 0 && nameIdx < 0) && delIdx < 0 && seibanIdx < 0 && bedaIdx < 0)
                    {
                        ColorHelper.MsgS(MessageTranslator.TransMsg(42601));
                        return;
                    }
                    // The whole file is read again. The first line, already parsed as the header,
                    // is skipped through the firstLine flag.
                    string[] lines = System.IO.File.ReadAllLines(fileName, encoding);
                    int i, lineCount;
                    lineCount = lines.Length;
                    for (i = 0; i < lineCount; i++)
                    {
                        string line = lines[i];
                        if ((firstLine == true))
                        {
                            firstLine = false;
                        }
                        else
                        {
                            fields.Clear();
                            TextExtensions.MakeListFrom(fields, line, true);
                            // A field is taken only when its index exists in this line and the
                            // text is not null. The fields.Count test protects lines that have
                            // fewer fields than the header.
                            if (codeIdx >= 0 && fields.Count > codeIdx && TextExtensions.isNotNull(fields[codeIdx]))
                            {
                                code = fields[codeIdx];
                            }
                            else
                            {
                                code = "";
                            }
                            if (nameIdx >= 0 && fields.Count > nameIdx && TextExtensions.isNotNull(fields[nameIdx]))
                            {
                                name = fields[nameIdx];
                            }
                            else
                            {
                                name = "";
                            }
                            if (delIdx >= 0 && fields.Count > delIdx && TextExtensions.isNotNull(fields[delIdx]))
                            {
                                del = fields[delIdx];
                            }
                            else
                            {
                                del = "";
                            }
                            if (seibanIdx >= 0 && fields.Count > seibanIdx && TextExtensions.isNotNull(fields[seibanIdx]))
                            {
                                seiban = fields[seibanIdx];
                            }
                            else
                            {
                                seiban = "";
                            }
                            if (bedaIdx >= 0 && fields.Count > bedaIdx && TextExtensions.isNotNull(fields[bedaIdx]))
                            {
                                beda = fields[bedaIdx];
                            }
                            else
                            {
                                beda = "";
                            }
                            if (isCode)
                            {
                                // Values go in by position, so these arrays must follow the column
                                // order set in BtnDelRec_Click and BtnDelSeiban_Click.
                                grid.Rows.Add(new object[]
                                {
                              code,
                              name,
                                });
                            }
                            else if (isSeib)
                            {
                                grid.Rows.Add(new object[]
                                {
                              del,
                              seiban,
                              beda,
                              code,
                                });
                            }
                        }
                    }
                    return;
                }
                catch (System.IO.IOException)
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(42628) + "\r\n\r\n" + fileName);
                    return;
                }
                catch (Exception)
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(42602));
                    return;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            ColorHelper.MsgS(MessageTranslator.TransMsg(42603) + "\r\n" + MessageTranslator.TransMsg(42604) + fileName);
            return;
        }
        /// <summary>
        /// One folder-button handler serves both tool strips; the visible panel decides which
        /// file-name box is updated.
        /// </summary>
        private void BtnFolder_Click(Object sender, EventArgs e)
        {
            if (dPnlDelCode.Visible)
            {
                this.SelectFile(editFileNameCode);
                return;
            }
            if (dPnlDelSeiban.Visible)
            {
                this.SelectFile(editFileNameSeib);
            }
        }
        /// <summary>
        /// Seeds the dialog with the folder and file name split from the box's current text, and
        /// writes the chosen path back only on OK.
        /// </summary>
        private void SelectFile(TToolStripTextBox box)
        {
            string dir;
            string file = box.Text;
            // As used here, CutStrEnd returns the part before the last backslash and leaves the
            // file name in file.
            dir = ColorHelper.CutStrEnd(@"\", ref file);
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = MessageTranslator.TransMsg(34078);
            dialog.Filter = MessageTranslator.TransMsg(15244);
            dialog.InitialDirectory = dir;
            dialog.FileName = file;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                box.Text = dialog.FileName;
            }
        }
        /// <summary>
        /// Records which grid was clicked and sets the form's context menu to the paste menu, which
        /// appears on the next right-click. ResetContextMenu_MouseDown switches it back.
        /// </summary>
        private void Grid_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender == GridDelCode)
            {
                activeGrid = GridDelCode;
            }
            else
            {
                activeGrid = GridDelSeiban;
            }
            ContextMenuStrip = menuGridMigi;
        }
        /// <summary>
        /// The flag keeps EditingControl_KeyDown from being added again while it is still attached.
        /// The cast expects the text box editing control used by these grids' text columns.
        /// </summary>
        private void Grid_EditingControlShowing(Object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            if (!editingKeyHooked)
            {
                editingControl = (DataGridViewTextBoxEditingControl)(e.Control);
                editingControl.KeyDown += EditingControl_KeyDown;
                editingKeyHooked = true;
            }
        }
        /// <summary>
        /// Ctrl+Shift+V during an edit pastes into activeGrid and detaches this handler. The next
        /// EditingControlShowing attaches it again.
        /// </summary>
        private void EditingControl_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (((e.Control && e.Shift) && (e.KeyCode == System.Windows.Forms.Keys.V)))
            {
                PasteClipboard(e, activeGrid);
                editingControl.KeyDown -= EditingControl_KeyDown;
                editingKeyHooked = false;
            }
        }
        /// <summary>
        /// Ending an edit always detaches the handler and clears the flag, so the next edit starts
        /// from a known state.
        /// </summary>
        private void Grid_CellEndEdit(Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            editingControl.KeyDown -= EditingControl_KeyDown;
            editingKeyHooked = false;
        }
        private void ResetContextMenu_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ContextMenuStrip = MainForm6.Instance.TxMenuFrm;
        }
        /// <summary>
        /// The menu item builds a KeyEventArgs for Ctrl+Shift+V so that HandlePasteKey's checks
        /// pass. The target grid must still have focus.
        /// </summary>
        private void MenuCtrlShiftV_Click(Object sender, System.EventArgs e)
        {
            HandlePasteKey(sender, (new KeyEventArgs(((Keys.V | Keys.Shift) | Keys.Control))), activeGrid);
        }
        private void GridDelCode_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandlePasteKey(sender, e, GridDelCode);
        }
        private void GridDelSeiban_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandlePasteKey(sender, e, GridDelSeiban);
        }
        /// <summary>
        /// Pastes only when the grid has focus, the keys are Ctrl+Shift+V, and there is a current
        /// cell.
        /// </summary>
        private void HandlePasteKey(Object sender, System.Windows.Forms.KeyEventArgs e, EnhancedGrid grid)
        {
            if (grid.Focused)
            {
                if (((e.Control && e.Shift) && (e.KeyCode == System.Windows.Forms.Keys.V)))
                {
                    if (grid.CurrentCell != null)
                    {
                        PasteClipboard(e, grid);
                    }
                }
            }
        }
        /// <summary>
        /// Pastes tab-separated clipboard text starting at the current cell. Lines become rows and
        /// tabs separate columns. Cells stop before the read-only column, which is 2 in GridDelCode
        /// and 4 in GridDelSeiban.
        /// </summary>
        private void PasteClipboard(System.Windows.Forms.KeyEventArgs e, EnhancedGrid grid)
        {
            // An empty clipboard returns before the try block, so e.Handled stays unchanged in
            // that case.
            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            int row = grid.CurrentCell.RowIndex;
            int col = grid.CurrentCell.ColumnIndex;
            // CRLF and lone CR both become LF, and trailing LFs are trimmed. Text with a final
            // line break, as copied from a spreadsheet, therefore does not add an empty row.
            text = text.Replace("\r\n", "\n");
            text = text.Replace('\r', '\n');
            text = text.TrimEnd(new char[] { '\n' });
            string[] lines = text.Split(new char[] { '\n' });
            object value;
            bool pasted = false;
            bool isCodeGrid = (grid == GridDelCode);
            bool isSeibanGrid = (grid == GridDelSeiban);
            // Starting in the read-only column does nothing.
            if (((isCodeGrid && col >= 2) || isSeibanGrid && col >= 4))
            {
                return;
            }
            try
            {
                // A named transaction wraps the paste. It is committed when any cell was written,
                // and rolled back with a message otherwise.
                listHelper.BeginTrans(MessageTranslator.TransMsg(39853), true);
                isPasting = true;
                // Rows are added so the last pasted line lands above the trailing new row.
                // Example: with 5 rows counting the new row, current row 3 and 3 lines, 3 >= 5 -
                // 3, so 3 - 2 + 1 = 2 rows are added, giving 7 rows; the lines fill rows 3 to 5.
                if (lines.Length >= (grid.Rows.Count - row))
                {
                    grid.Rows.Add((lines.Length - (grid.Rows.Count - row) + 1));
                }
                foreach (string line in lines)
                {
                    // Cells past the read-only column are dropped for each line. Every split value
                    // is non-null, so each written cell is selected and sets pasted.
                    string[] cells = line.Split(new char[] { '\t' });
                    for (int c = 0; c < cells.Length; c++)
                    {
                        if (((isCodeGrid && (col + c >= 2) || isSeibanGrid && (col + c >= 4))))
                        {
                            break;
                        }
                        value = null;
                        value = cells[c];
                        if (value != null)
                        {
                            grid[(col + c), row].Value = value;
                            grid[(col + c), row].Selected = true;
                            pasted = true;
                        }
                    }
                    row = (row + 1);
                }
                if (pasted)
                {
                    listHelper.EndTrans(MessageTranslator.TransMsg(39853));
                }
                else
                {
                    listHelper.RBTrans(MessageTranslator.TransMsg(39853));
                    ColorHelper.MsgS(MessageTranslator.TransMsg(39855));
                }
                return;
            }
            catch (System.Exception ex)
            {
                listHelper.RBTransErr(MessageTranslator.TransMsg(39853), ex);
                return;
            }
            finally
            {
                // Handled keeps the key from reaching the grid's default handling, and isPasting
                // is reset even after an error.
                e.Handled = true;
                isPasting = false;
            }
        }
        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the designer layout: the menu panel dPnlDel with its buttons, one
        /// TransactionPanel per delete task with its date box, checkboxes and OK button, the two
        /// grids with their file tool strips, and the grid context menu. It wires each button's
        /// Click event and the VisibleChanged handlers of the SEIBAN, ZOld and LTog panels. Texts
        /// come from MessageTranslator, and every panel starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OldDataDeleteForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dPnlDel = new LockOverlay();
            this.btnDelLTog = new MacroButton2();
            this.btnDelDelv = new MacroButton2();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDelZOld = new MacroButton2();
            this.btnDelRec = new MacroButton2();
            this.btnDelSeik3 = new MacroButton2();
            this.btnDelAAct = new MacroButton2();
            this.btnDelSeikData = new MacroButton2();
            this.btnDelATrn = new MacroButton2();
            this.btnDelSData = new MacroButton2();
            this.btnDelJData = new MacroButton2();
            this.btnDelTrmlData = new MacroButton2();
            this.btnDelSkyu = new MacroButton2();
            this.btnDelHostData = new MacroButton2();
            this.btnDelSeiban = new MacroButton2();
            this.dPnlDelSData = new TransactionPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.cBxDoDelSeiban = new BindingCheckBox();
            this.tBxDelDate = new TTextBox();
            this.cBxDelMikan = new BindingCheckBox();
            this.label32 = new System.Windows.Forms.Label();
            this.btnDelOK = new MacroButton2();
            this.label36 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.tBxDelDateK2 = new TTextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.btnDelK2 = new MacroButton2();
            this.dPnlDelSeiban = new TransactionPanel();
            this.barReadSeib = new StatefulToolStrip();
            this.BtnReadSeib = new MacroButton(this.components);
            this.editFileNameSeib = new TToolStripTextBox();
            this.btnFolderSeib = new MacroButton(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.cBxDelMikanSeiban = new BindingCheckBox();
            this.GridDelSeiban = new EnhancedGrid();
            this.buttonOr = new System.Windows.Forms.RadioButton();
            this.buttonAnd = new System.Windows.Forms.RadioButton();
            this.label43 = new System.Windows.Forms.Label();
            this.ttsNdate = new ConditionRow();
            this.ttsSeiban = new ConditionRow();
            this.label41 = new System.Windows.Forms.Label();
            this.btnDispSeiban = new MacroButton2();
            this.label40 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.btnDelOKSeiban = new MacroButton2();
            this.dPnlDelAAct = new TransactionPanel();
            this.lblAAct = new System.Windows.Forms.Label();
            this.tBxDelAAct = new TTextBox();
            this.label56 = new System.Windows.Forms.Label();
            this.btnDelOKAAct = new MacroButton2();
            this.dPnlDelHostData = new TransactionPanel();
            this.label51 = new System.Windows.Forms.Label();
            this.tBxDelDateHost = new TTextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.btnDelOKHost = new MacroButton2();
            this.SkyuDeletePanel = new TransactionPanel();
            this.label52 = new System.Windows.Forms.Label();
            this.tBxDelSkyu = new TTextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.btnDelOKSkyu = new MacroButton2();
            this.dPnlDelJData = new TransactionPanel();
            this.cBxDelMinyukinJ = new BindingCheckBox();
            this.label46 = new System.Windows.Forms.Label();
            this.cBxDelMikanJ = new BindingCheckBox();
            this.tBxDelDateJ = new TTextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.btnDelOKJ = new MacroButton2();
            this.dPnlDelZOld = new TransactionPanel();
            this.cbxDelZOldAll = new BindingCheckBox();
            this.btnDoDelZOld = new MacroButton2();
            this.bxY4MMDD = new TComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dPnlDelCode = new TransactionPanel();
            this.barReadCode = new StatefulToolStrip();
            this.BtnReadCode = new MacroButton(this.components);
            this.editFileNameCode = new TToolStripTextBox();
            this.btnFolderCode = new MacroButton(this.components);
            this.GridDelCode = new EnhancedGrid();
            this.dPnlDelDelv = new TransactionPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tBxDelDelv = new TTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.btnDelOKDelv = new MacroButton2();
            this.dPnlDelLTog = new TransactionPanel();
            this.label19 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tBxDelTogDate = new TTextBox();
            this.tBxDelTogCode = new TTextBox();
            this.btnDelOkLTog = new MacroButton2();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.menuGridMigi = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCtrlShiftV = new System.Windows.Forms.ToolStripMenuItem();
            this.ttsFdate = new ConditionRow();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.dPnlDel.SuspendLayout();
            this.dPnlDelSData.SuspendLayout();
            this.dPnlDelSeiban.SuspendLayout();
            this.barReadSeib.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridDelSeiban)).BeginInit();
            this.dPnlDelAAct.SuspendLayout();
            this.dPnlDelHostData.SuspendLayout();
            this.SkyuDeletePanel.SuspendLayout();
            this.dPnlDelJData.SuspendLayout();
            this.dPnlDelZOld.SuspendLayout();
            this.dPnlDelCode.SuspendLayout();
            this.barReadCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridDelCode)).BeginInit();
            this.dPnlDelDelv.SuspendLayout();
            this.dPnlDelLTog.SuspendLayout();
            this.menuGridMigi.SuspendLayout();
            this.SuspendLayout();
            // 
            // dPnlDel
            // 
            this.dPnlDel._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDel._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDel._CanClose = true;
            this.dPnlDel._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDel._HeaderText = MessageTranslator.TransMsg(29181);
            this.dPnlDel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDel.Controls.Add(this.btnDelLTog);
            this.dPnlDel.Controls.Add(this.btnDelDelv);
            this.dPnlDel.Controls.Add(this.label3);
            this.dPnlDel.Controls.Add(this.btnDelZOld);
            this.dPnlDel.Controls.Add(this.btnDelRec);
            this.dPnlDel.Controls.Add(this.btnDelSeik3);
            this.dPnlDel.Controls.Add(this.btnDelAAct);
            this.dPnlDel.Controls.Add(this.btnDelSeikData);
            this.dPnlDel.Controls.Add(this.btnDelATrn);
            this.dPnlDel.Controls.Add(this.btnDelSData);
            this.dPnlDel.Controls.Add(this.btnDelJData);
            this.dPnlDel.Controls.Add(this.btnDelTrmlData);
            this.dPnlDel.Controls.Add(this.btnDelSkyu);
            this.dPnlDel.Controls.Add(this.btnDelHostData);
            this.dPnlDel.Controls.Add(this.btnDelSeiban);
            this.dPnlDel.Location = new System.Drawing.Point(31, 13);
            this.dPnlDel.Name = "dPnlDel";
            this.dPnlDel.OriginalHeight = 0;
            this.dPnlDel.Size = new System.Drawing.Size(674, 246);
            this.dPnlDel.TabIndex = 0;
            this.dPnlDel.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDel.Visible = false;
            // 
            // btnDelLTog
            // 
            this.btnDelLTog.Location = new System.Drawing.Point(41, 183);
            this.btnDelLTog.Name = "BtnDelLTog";
            this.btnDelLTog.Size = new System.Drawing.Size(181, 23);
            this.btnDelLTog.TabIndex = 50;
            this.btnDelLTog.Text = MessageTranslator.TransMsg(44005);
            this.btnDelLTog.UseVisualStyleBackColor = true;
            this.btnDelLTog.Click += new System.EventHandler(this.BtnDelLTog_Click);
            // 
            // btnDelDelv
            // 
            this.btnDelDelv.Location = new System.Drawing.Point(449, 182);
            this.btnDelDelv.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelDelv.Name = "BtnDelDelv";
            this.btnDelDelv.Size = new System.Drawing.Size(181, 23);
            this.btnDelDelv.TabIndex = 49;
            this.btnDelDelv.Text = MessageTranslator.TransMsg(42629);
            this.btnDelDelv.UseVisualStyleBackColor = true;
            this.btnDelDelv.Click += new System.EventHandler(this.BtnDelDelv_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(134, 41);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(373, 12);
            this.label3.TabIndex = 48;
            this.label3.Text = MessageTranslator.TransMsg(29136);
            // 
            // btnDelZOld
            // 
            this.btnDelZOld.Location = new System.Drawing.Point(41, 101);
            this.btnDelZOld.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelZOld.Name = "BtnDelZOld";
            this.btnDelZOld.Size = new System.Drawing.Size(181, 23);
            this.btnDelZOld.TabIndex = 33;
            this.btnDelZOld.Text = MessageTranslator.TransMsg(34323);
            this.btnDelZOld.UseVisualStyleBackColor = true;
            this.btnDelZOld.Click += new System.EventHandler(this.BtnDelZOld_Click);
            // 
            // btnDelRec
            // 
            this.btnDelRec.Location = new System.Drawing.Point(245, 74);
            this.btnDelRec.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelRec.Name = "BtnDelRec";
            this.btnDelRec.Size = new System.Drawing.Size(181, 23);
            this.btnDelRec.TabIndex = 36;
            this.btnDelRec.Text = MessageTranslator.TransMsg(11765);
            this.btnDelRec.UseVisualStyleBackColor = true;
            this.btnDelRec.Click += new System.EventHandler(this.BtnDelRec_Click);
            // 
            // btnDelSeik3
            // 
            this.btnDelSeik3.Location = new System.Drawing.Point(41, 155);
            this.btnDelSeik3.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelSeik3.Name = "BtnDelSeik3";
            this.btnDelSeik3.Size = new System.Drawing.Size(181, 23);
            this.btnDelSeik3.TabIndex = 35;
            this.btnDelSeik3.Text = MessageTranslator.TransMsg(25633);
            this.btnDelSeik3.UseVisualStyleBackColor = true;
            this.btnDelSeik3.Click += new System.EventHandler(this.BtnDelSeik3_Click);
            // 
            // btnDelAAct
            // 
            this.btnDelAAct.Location = new System.Drawing.Point(449, 74);
            this.btnDelAAct.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelAAct.Name = "BtnDelAAct";
            this.btnDelAAct.Size = new System.Drawing.Size(181, 23);
            this.btnDelAAct.TabIndex = 40;
            this.btnDelAAct.Text = MessageTranslator.TransMsg(28369);
            this.btnDelAAct.UseVisualStyleBackColor = true;
            this.btnDelAAct.Click += new System.EventHandler(this.BtnDelAActOrATrn_Click);
            // 
            // btnDelSeikData
            // 
            this.btnDelSeikData.Location = new System.Drawing.Point(41, 128);
            this.btnDelSeikData.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelSeikData.Name = "BtnDelSeikData";
            this.btnDelSeikData.Size = new System.Drawing.Size(181, 23);
            this.btnDelSeikData.TabIndex = 34;
            this.btnDelSeikData.Text = MessageTranslator.TransMsg(20326);
            this.btnDelSeikData.UseVisualStyleBackColor = true;
            this.btnDelSeikData.Click += new System.EventHandler(this.BtnDelSeikData_Click);
            // 
            // btnDelATrn
            // 
            this.btnDelATrn.Location = new System.Drawing.Point(449, 101);
            this.btnDelATrn.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelATrn.Name = "BtnDelATrn";
            this.btnDelATrn.Size = new System.Drawing.Size(181, 23);
            this.btnDelATrn.TabIndex = 41;
            this.btnDelATrn.Text = MessageTranslator.TransMsg(29182);
            this.btnDelATrn.UseVisualStyleBackColor = true;
            this.btnDelATrn.Click += new System.EventHandler(this.BtnDelAActOrATrn_Click);
            // 
            // btnDelSData
            // 
            this.btnDelSData.Location = new System.Drawing.Point(41, 74);
            this.btnDelSData.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelSData.Name = "BtnDelSData";
            this.btnDelSData.Size = new System.Drawing.Size(181, 23);
            this.btnDelSData.TabIndex = 32;
            this.btnDelSData.Text = MessageTranslator.TransMsg(35046);
            this.btnDelSData.UseVisualStyleBackColor = true;
            this.btnDelSData.Click += new System.EventHandler(this.BtnDelSData_Click);
            // 
            // btnDelJData
            // 
            this.btnDelJData.Location = new System.Drawing.Point(245, 128);
            this.btnDelJData.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelJData.Name = "BtnDelJData";
            this.btnDelJData.Size = new System.Drawing.Size(181, 23);
            this.btnDelJData.TabIndex = 38;
            this.btnDelJData.Text = MessageTranslator.TransMsg(6815);
            this.btnDelJData.UseVisualStyleBackColor = true;
            this.btnDelJData.Click += new System.EventHandler(this.BtnDelJData_Click);
            // 
            // btnDelTrmlData
            // 
            this.btnDelTrmlData.Location = new System.Drawing.Point(449, 155);
            this.btnDelTrmlData.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelTrmlData.Name = "BtnDelTrmlData";
            this.btnDelTrmlData.Size = new System.Drawing.Size(181, 23);
            this.btnDelTrmlData.TabIndex = 43;
            this.btnDelTrmlData.Text = MessageTranslator.TransMsg(29183);
            this.btnDelTrmlData.UseVisualStyleBackColor = true;
            this.btnDelTrmlData.Click += new System.EventHandler(this.BtnDelHostOrTrml_Click);
            // 
            // btnDelSkyu
            // 
            this.btnDelSkyu.Location = new System.Drawing.Point(245, 155);
            this.btnDelSkyu.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelSkyu.Name = "BtnDelSkyu";
            this.btnDelSkyu.Size = new System.Drawing.Size(181, 23);
            this.btnDelSkyu.TabIndex = 39;
            this.btnDelSkyu.Text = MessageTranslator.TransMsg(11591);
            this.btnDelSkyu.UseVisualStyleBackColor = true;
            this.btnDelSkyu.Click += new System.EventHandler(this.BtnDelSkyu_Click);
            // 
            // btnDelHostData
            // 
            this.btnDelHostData.Location = new System.Drawing.Point(449, 128);
            this.btnDelHostData.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelHostData.Name = "BtnDelHostData";
            this.btnDelHostData.Size = new System.Drawing.Size(181, 23);
            this.btnDelHostData.TabIndex = 42;
            this.btnDelHostData.Text = MessageTranslator.TransMsg(28368);
            this.btnDelHostData.UseVisualStyleBackColor = true;
            this.btnDelHostData.Click += new System.EventHandler(this.BtnDelHostOrTrml_Click);
            // 
            // btnDelSeiban
            // 
            this.btnDelSeiban.Location = new System.Drawing.Point(245, 101);
            this.btnDelSeiban.Margin = new System.Windows.Forms.Padding(2);
            this.btnDelSeiban.Name = "BtnDelSeiban";
            this.btnDelSeiban.Size = new System.Drawing.Size(181, 23);
            this.btnDelSeiban.TabIndex = 37;
            this.btnDelSeiban.Text = MessageTranslator.TransMsg(14414);
            this.btnDelSeiban.UseVisualStyleBackColor = true;
            this.btnDelSeiban.Click += new System.EventHandler(this.BtnDelSeiban_Click);
            // 
            // dPnlDelSData
            // 
            this.dPnlDelSData._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelSData._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelSData._CanClose = true;
            this.dPnlDelSData._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelSData._HeaderText = MessageTranslator.TransMsg(35046);
            this.dPnlDelSData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelSData.Controls.Add(this.label9);
            this.dPnlDelSData.Controls.Add(this.label8);
            this.dPnlDelSData.Controls.Add(this.label7);
            this.dPnlDelSData.Controls.Add(this.label6);
            this.dPnlDelSData.Controls.Add(this.label5);
            this.dPnlDelSData.Controls.Add(this.label4);
            this.dPnlDelSData.Controls.Add(this.label33);
            this.dPnlDelSData.Controls.Add(this.cBxDoDelSeiban);
            this.dPnlDelSData.Controls.Add(this.tBxDelDate);
            this.dPnlDelSData.Controls.Add(this.cBxDelMikan);
            this.dPnlDelSData.Controls.Add(this.label32);
            this.dPnlDelSData.Controls.Add(this.btnDelOK);
            this.dPnlDelSData.Location = new System.Drawing.Point(311, 423);
            this.dPnlDelSData.Name = "dPnlDelSData";
            this.dPnlDelSData.OriginalHeight = 0;
            this.dPnlDelSData.Size = new System.Drawing.Size(330, 340);
            this.dPnlDelSData.TabIndex = 30;
            this.dPnlDelSData.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelSData.Visible = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(39, 189);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(266, 40);
            this.label9.TabIndex = 13;
            this.label9.Text = MessageTranslator.TransMsg(35911);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(56, 165);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(111, 12);
            this.label8.TabIndex = 12;
            this.label8.Text = MessageTranslator.TransMsg(35047);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(56, 149);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(111, 12);
            this.label7.TabIndex = 11;
            this.label7.Text = MessageTranslator.TransMsg(35048);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(56, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = MessageTranslator.TransMsg(35049);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(56, 117);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = MessageTranslator.TransMsg(34411);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(39, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(244, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = MessageTranslator.TransMsg(35912);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(23, 45);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(267, 12);
            this.label33.TabIndex = 7;
            this.label33.Text = MessageTranslator.TransMsg(35913);
            // 
            // cBxDoDelSeiban
            // 
            this.cBxDoDelSeiban._PropertyName = "";
            this.cBxDoDelSeiban._Text = MessageTranslator.TransMsg(34713);
            this.cBxDoDelSeiban._UseSSBinding = false;
            this.cBxDoDelSeiban.Location = new System.Drawing.Point(23, 258);
            this.cBxDoDelSeiban.Name = "cBxDoDelSeiban";
            this.cBxDoDelSeiban.Size = new System.Drawing.Size(201, 37);
            this.cBxDoDelSeiban.TabIndex = 2;
            this.cBxDoDelSeiban.Text = MessageTranslator.TransMsg(34713);
            this.cBxDoDelSeiban.UseVisualStyleBackColor = true;
            // 
            // tBxDelDate
            // 
            this.tBxDelDate.Location = new System.Drawing.Point(23, 64);
            this.tBxDelDate.Name = "tBxDelDate";
            this.tBxDelDate.Size = new System.Drawing.Size(77, 19);
            this.tBxDelDate.TabIndex = 0;
            // 
            // cBxDelMikan
            // 
            this.cBxDelMikan._PropertyName = "";
            this.cBxDelMikan._Text = MessageTranslator.TransMsg(4461);
            this.cBxDelMikan._UseSSBinding = false;
            this.cBxDelMikan.AutoSize = true;
            this.cBxDelMikan.Location = new System.Drawing.Point(23, 240);
            this.cBxDelMikan.Name = "cBxDelMikan";
            this.cBxDelMikan.Size = new System.Drawing.Size(138, 16);
            this.cBxDelMikan.TabIndex = 1;
            this.cBxDelMikan.Text = MessageTranslator.TransMsg(4461);
            this.cBxDelMikan.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(103, 68);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(128, 12);
            this.label32.TabIndex = 4;
            this.label32.Text = MessageTranslator.TransMsg(12195);
            // 
            // btnDelOK
            // 
            this.btnDelOK.Location = new System.Drawing.Point(210, 299);
            this.btnDelOK.Name = "BtnDelOK";
            this.btnDelOK.Size = new System.Drawing.Size(53, 20);
            this.btnDelOK.TabIndex = 3;
            this.btnDelOK.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOK.UseVisualStyleBackColor = true;
            this.btnDelOK.Click += new System.EventHandler(this.BtnDelOK_Click);
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(18, 58);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(215, 37);
            this.label36.TabIndex = 8;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(16, 35);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(39, 12);
            this.label34.TabIndex = 7;
            // 
            // tBxDelDateK2
            // 
            this.tBxDelDateK2.Location = new System.Drawing.Point(56, 31);
            this.tBxDelDateK2.Name = "tBxDelDateK2";
            this.tBxDelDateK2.Size = new System.Drawing.Size(70, 19);
            this.tBxDelDateK2.TabIndex = 0;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(129, 35);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(128, 12);
            this.label35.TabIndex = 4;
            // 
            // btnDelK2
            // 
            this.btnDelK2.Location = new System.Drawing.Point(243, 75);
            this.btnDelK2.Name = "BtnDelK2";
            this.btnDelK2.Size = new System.Drawing.Size(53, 20);
            this.btnDelK2.TabIndex = 1;
            this.btnDelK2.Text = MessageTranslator.TransMsg(3988);
            this.btnDelK2.UseVisualStyleBackColor = true;
            // 
            // dPnlDelSeiban
            // 
            this.dPnlDelSeiban._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelSeiban._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelSeiban._CanClose = true;
            this.dPnlDelSeiban._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelSeiban._HeaderText = MessageTranslator.TransMsg(14414);
            this.dPnlDelSeiban.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelSeiban.Controls.Add(this.ttsFdate);
            this.dPnlDelSeiban.Controls.Add(this.barReadSeib);
            this.dPnlDelSeiban.Controls.Add(this.label2);
            this.dPnlDelSeiban.Controls.Add(this.cBxDelMikanSeiban);
            this.dPnlDelSeiban.Controls.Add(this.GridDelSeiban);
            this.dPnlDelSeiban.Controls.Add(this.buttonOr);
            this.dPnlDelSeiban.Controls.Add(this.buttonAnd);
            this.dPnlDelSeiban.Controls.Add(this.label43);
            this.dPnlDelSeiban.Controls.Add(this.ttsNdate);
            this.dPnlDelSeiban.Controls.Add(this.ttsSeiban);
            this.dPnlDelSeiban.Controls.Add(this.label41);
            this.dPnlDelSeiban.Controls.Add(this.btnDispSeiban);
            this.dPnlDelSeiban.Controls.Add(this.label40);
            this.dPnlDelSeiban.Controls.Add(this.label38);
            this.dPnlDelSeiban.Controls.Add(this.label37);
            this.dPnlDelSeiban.Controls.Add(this.btnDelOKSeiban);
            this.dPnlDelSeiban.Location = new System.Drawing.Point(141, 523);
            this.dPnlDelSeiban.Name = "dPnlDelSeiban";
            this.dPnlDelSeiban.OriginalHeight = 0;
            this.dPnlDelSeiban.Size = new System.Drawing.Size(559, 449);
            this.dPnlDelSeiban.TabIndex = 33;
            this.dPnlDelSeiban.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelSeiban.Visible = false;
            this.dPnlDelSeiban.VisibleChanged += new System.EventHandler(this.DPnlDelSeiban_VisibleChanged);
            // 
            // barReadSeib
            // 
            this.barReadSeib._AllUpOnClosing = false;
            this.barReadSeib.ClickThrough = false;
            this.barReadSeib.Dock = System.Windows.Forms.DockStyle.None;
            this.barReadSeib.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReadSeib,
            this.editFileNameSeib,
            this.btnFolderSeib});
            this.barReadSeib.Location = new System.Drawing.Point(15, 231);
            this.barReadSeib.Name = "BarReadSeib";
            this.barReadSeib.Size = new System.Drawing.Size(383, 25);
            this.barReadSeib.TabIndex = 19;
            this.barReadSeib.Text = "tBar1";
            // 
            // BtnReadSeib
            // 
            this.BtnReadSeib._WriteSelectedRows = true;
            this.BtnReadSeib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnReadSeib.ForeColor = System.Drawing.Color.Maroon;
            this.BtnReadSeib.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadSeib.Image")));
            this.BtnReadSeib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnReadSeib.Name = "BtnReadSeib";
            this.BtnReadSeib.Size = new System.Drawing.Size(96, 22);
            this.BtnReadSeib.Text = MessageTranslator.TransMsg(42609);
            this.BtnReadSeib.ToolTipText = MessageTranslator.TransMsg(42610);
            this.BtnReadSeib.Click += new System.EventHandler(this.BtnReadSeib_Click);
            // 
            // editFileNameSeib
            // 
            this.editFileNameSeib.AutoToolTip = true;
            this.editFileNameSeib.Name = "EditFileNameSeib";
            this.editFileNameSeib.Size = new System.Drawing.Size(250, 25);
            // 
            // btnFolderSeib
            // 
            this.btnFolderSeib._WriteSelectedRows = true;
            this.btnFolderSeib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFolderSeib.Image = global::BRABERIO.Properties.Resources.Ten3;
            this.btnFolderSeib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFolderSeib.Name = "BtnFolderSeib";
            this.btnFolderSeib.Size = new System.Drawing.Size(23, 22);
            this.btnFolderSeib.Click += new System.EventHandler(this.BtnFolder_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(16, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(405, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = MessageTranslator.TransMsg(35052);
            // 
            // cBxDelMikanSeiban
            // 
            this.cBxDelMikanSeiban._PropertyName = "";
            this.cBxDelMikanSeiban._Text = MessageTranslator.TransMsg(4461);
            this.cBxDelMikanSeiban._UseSSBinding = false;
            this.cBxDelMikanSeiban.AutoSize = true;
            this.cBxDelMikanSeiban.Location = new System.Drawing.Point(32, 274);
            this.cBxDelMikanSeiban.Name = "cBxDelMikanSeiban";
            this.cBxDelMikanSeiban.Size = new System.Drawing.Size(138, 16);
            this.cBxDelMikanSeiban.TabIndex = 6;
            this.cBxDelMikanSeiban.Text = MessageTranslator.TransMsg(4461);
            this.cBxDelMikanSeiban.UseVisualStyleBackColor = true;
            // 
            // GridDelSeiban
            // 
            this.GridDelSeiban.AllowUserToAddRows = false;
            this.GridDelSeiban.AllowUserToOrderColumns = true;
            this.GridDelSeiban.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridDelSeiban.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridDelSeiban.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridDelSeiban.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridDelSeiban.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridDelSeiban.EnableHeadersVisualStyles = false;
            this.GridDelSeiban.Location = new System.Drawing.Point(0, 339);
            this.GridDelSeiban.MultiSelect = false;
            this.GridDelSeiban.Name = "GridDelSeiban";
            this.GridDelSeiban.RowHeadersWidth = 21;
            this.GridDelSeiban.RowTemplate.Height = 21;
            this.GridDelSeiban.Size = new System.Drawing.Size(557, 108);
            this.GridDelSeiban.TabIndex = 17;
            // 
            // buttonOr
            // 
            this.buttonOr.AutoSize = true;
            this.buttonOr.Location = new System.Drawing.Point(320, 152);
            this.buttonOr.Name = "ButtonOr";
            this.buttonOr.Size = new System.Drawing.Size(39, 16);
            this.buttonOr.TabIndex = 2;
            this.buttonOr.Text = "OR";
            this.buttonOr.UseVisualStyleBackColor = true;
            // 
            // buttonAnd
            // 
            this.buttonAnd.AutoSize = true;
            this.buttonAnd.Checked = true;
            this.buttonAnd.Location = new System.Drawing.Point(267, 152);
            this.buttonAnd.Name = "ButtonAnd";
            this.buttonAnd.Size = new System.Drawing.Size(47, 16);
            this.buttonAnd.TabIndex = 1;
            this.buttonAnd.TabStop = true;
            this.buttonAnd.Text = "AND";
            this.buttonAnd.UseVisualStyleBackColor = true;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.ForeColor = System.Drawing.Color.Navy;
            this.label43.Location = new System.Drawing.Point(32, 304);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(245, 12);
            this.label43.TabIndex = 16;
            this.label43.Text = MessageTranslator.TransMsg(18502);
            // 
            // ttsNdate
            // 
            this.ttsNdate._AllUpOnClosing = false;
            this.ttsNdate._FieldText = "";
            this.ttsNdate._ValText = "";
            this.ttsNdate.ClickThrough = false;
            this.ttsNdate.Dock = System.Windows.Forms.DockStyle.None;
            this.ttsNdate.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ttsNdate.Location = new System.Drawing.Point(30, 196);
            this.ttsNdate.Name = "ttsNdate";
            this.ttsNdate.Size = new System.Drawing.Size(545, 25);
            this.ttsNdate.TabIndex = 4;
            this.ttsNdate.Text = "ttsSelect2";
            // 
            // ttsSeiban
            // 
            this.ttsSeiban._AllUpOnClosing = false;
            this.ttsSeiban._FieldText = "";
            this.ttsSeiban._ValText = "";
            this.ttsSeiban.ClickThrough = false;
            this.ttsSeiban.Dock = System.Windows.Forms.DockStyle.None;
            this.ttsSeiban.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ttsSeiban.Location = new System.Drawing.Point(30, 171);
            this.ttsSeiban.Name = "ttsSeiban";
            this.ttsSeiban.Size = new System.Drawing.Size(545, 25);
            this.ttsSeiban.TabIndex = 0;
            this.ttsSeiban.Text = "ttsSelect1";
            // 
            // label41
            // 
            this.label41.ForeColor = System.Drawing.Color.Navy;
            this.label41.Location = new System.Drawing.Point(16, 77);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(400, 38);
            this.label41.TabIndex = 10;
            this.label41.Text = MessageTranslator.TransMsg(18503);
            // 
            // btnDispSeiban
            // 
            this.btnDispSeiban.Location = new System.Drawing.Point(346, 254);
            this.btnDispSeiban.Name = "BtnDispSeiban";
            this.btnDispSeiban.Size = new System.Drawing.Size(53, 20);
            this.btnDispSeiban.TabIndex = 3;
            this.btnDispSeiban.Text = MessageTranslator.TransMsg(3927);
            this.btnDispSeiban.UseVisualStyleBackColor = true;
            this.btnDispSeiban.Click += new System.EventHandler(this.BtnDispSeiban_Click);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.ForeColor = System.Drawing.Color.Navy;
            this.label40.Location = new System.Drawing.Point(16, 64);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(272, 12);
            this.label40.TabIndex = 9;
            this.label40.Text = MessageTranslator.TransMsg(29186);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(32, 153);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(64, 12);
            this.label38.TabIndex = 7;
            this.label38.Text = MessageTranslator.TransMsg(15148);
            // 
            // label37
            // 
            this.label37.ForeColor = System.Drawing.Color.Navy;
            this.label37.Location = new System.Drawing.Point(16, 35);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(398, 25);
            this.label37.TabIndex = 8;
            this.label37.Text = MessageTranslator.TransMsg(18500);
            // 
            // btnDelOKSeiban
            // 
            this.btnDelOKSeiban.Location = new System.Drawing.Point(346, 299);
            this.btnDelOKSeiban.Name = "BtnDelOKSeiban";
            this.btnDelOKSeiban.Size = new System.Drawing.Size(53, 20);
            this.btnDelOKSeiban.TabIndex = 7;
            this.btnDelOKSeiban.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOKSeiban.UseVisualStyleBackColor = true;
            this.btnDelOKSeiban.Click += new System.EventHandler(this.BtnDelOKSeiban_Click);
            // 
            // dPnlDelAAct
            // 
            this.dPnlDelAAct._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelAAct._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelAAct._CanClose = true;
            this.dPnlDelAAct._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelAAct._HeaderText = MessageTranslator.TransMsg(28369);
            this.dPnlDelAAct.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelAAct.Controls.Add(this.lblAAct);
            this.dPnlDelAAct.Controls.Add(this.tBxDelAAct);
            this.dPnlDelAAct.Controls.Add(this.label56);
            this.dPnlDelAAct.Controls.Add(this.btnDelOKAAct);
            this.dPnlDelAAct.Location = new System.Drawing.Point(372, 389);
            this.dPnlDelAAct.Name = "dPnlDelAAct";
            this.dPnlDelAAct.OriginalHeight = 0;
            this.dPnlDelAAct.Size = new System.Drawing.Size(247, 113);
            this.dPnlDelAAct.TabIndex = 34;
            this.dPnlDelAAct.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelAAct.Visible = false;
            // 
            // lblAAct
            // 
            this.lblAAct.AutoSize = true;
            this.lblAAct.Location = new System.Drawing.Point(16, 35);
            this.lblAAct.Name = "LblAAct";
            this.lblAAct.Size = new System.Drawing.Size(215, 12);
            this.lblAAct.TabIndex = 7;
            this.lblAAct.Text = MessageTranslator.TransMsg(23654);
            // 
            // tBxDelAAct
            // 
            this.tBxDelAAct.Location = new System.Drawing.Point(16, 54);
            this.tBxDelAAct.Name = "tBxDelAAct";
            this.tBxDelAAct.Size = new System.Drawing.Size(77, 19);
            this.tBxDelAAct.TabIndex = 0;
            this.Hint.SetToolTip(this.tBxDelAAct, MessageTranslator.TransMsg(23725));
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(97, 57);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(128, 12);
            this.label56.TabIndex = 4;
            this.label56.Text = MessageTranslator.TransMsg(12195);
            // 
            // btnDelOKAAct
            // 
            this.btnDelOKAAct.Location = new System.Drawing.Point(165, 80);
            this.btnDelOKAAct.Name = "BtnDelOKAAct";
            this.btnDelOKAAct.Size = new System.Drawing.Size(53, 20);
            this.btnDelOKAAct.TabIndex = 1;
            this.btnDelOKAAct.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOKAAct.UseVisualStyleBackColor = true;
            this.btnDelOKAAct.Click += new System.EventHandler(this.BtnDelOKAAct_Click);
            // 
            // dPnlDelHostData
            // 
            this.dPnlDelHostData._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelHostData._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelHostData._CanClose = true;
            this.dPnlDelHostData._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelHostData._HeaderText = MessageTranslator.TransMsg(28368);
            this.dPnlDelHostData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelHostData.Controls.Add(this.label51);
            this.dPnlDelHostData.Controls.Add(this.tBxDelDateHost);
            this.dPnlDelHostData.Controls.Add(this.label54);
            this.dPnlDelHostData.Controls.Add(this.btnDelOKHost);
            this.dPnlDelHostData.Location = new System.Drawing.Point(440, 354);
            this.dPnlDelHostData.Name = "dPnlDelHostData";
            this.dPnlDelHostData.OriginalHeight = 0;
            this.dPnlDelHostData.Size = new System.Drawing.Size(265, 113);
            this.dPnlDelHostData.TabIndex = 29;
            this.dPnlDelHostData.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelHostData.Visible = false;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(16, 35);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(117, 12);
            this.label51.TabIndex = 7;
            this.label51.Text = MessageTranslator.TransMsg(17239);
            // 
            // tBxDelDateHost
            // 
            this.tBxDelDateHost.Location = new System.Drawing.Point(16, 54);
            this.tBxDelDateHost.Name = "tBxDelDateHost";
            this.tBxDelDateHost.Size = new System.Drawing.Size(77, 19);
            this.tBxDelDateHost.TabIndex = 0;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(97, 57);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(128, 12);
            this.label54.TabIndex = 4;
            this.label54.Text = MessageTranslator.TransMsg(12195);
            // 
            // btnDelOKHost
            // 
            this.btnDelOKHost.Location = new System.Drawing.Point(165, 80);
            this.btnDelOKHost.Name = "BtnDelOKHost";
            this.btnDelOKHost.Size = new System.Drawing.Size(53, 20);
            this.btnDelOKHost.TabIndex = 1;
            this.btnDelOKHost.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOKHost.UseVisualStyleBackColor = true;
            this.btnDelOKHost.Click += new System.EventHandler(this.BtnDelOKHost_Click);
            // 
            // SkyuDeletePanel
            // 
            this.SkyuDeletePanel._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.SkyuDeletePanel._BtnDoText = MessageTranslator.TransMsg(3852);
            this.SkyuDeletePanel._CanClose = true;
            this.SkyuDeletePanel._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.SkyuDeletePanel._HeaderText = MessageTranslator.TransMsg(11591);
            this.SkyuDeletePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SkyuDeletePanel.Controls.Add(this.label52);
            this.SkyuDeletePanel.Controls.Add(this.tBxDelSkyu);
            this.SkyuDeletePanel.Controls.Add(this.label53);
            this.SkyuDeletePanel.Controls.Add(this.btnDelOKSkyu);
            this.SkyuDeletePanel.Location = new System.Drawing.Point(481, 324);
            this.SkyuDeletePanel.Name = "dPnlDelSkyu";
            this.SkyuDeletePanel.OriginalHeight = 0;
            this.SkyuDeletePanel.Size = new System.Drawing.Size(249, 113);
            this.SkyuDeletePanel.TabIndex = 28;
            this.SkyuDeletePanel.MinimumSize = new System.Drawing.Size(100, 100);
            this.SkyuDeletePanel.Visible = false;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(16, 35);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(105, 12);
            this.label52.TabIndex = 7;
            this.label52.Text = MessageTranslator.TransMsg(11592);
            // 
            // tBxDelSkyu
            // 
            this.tBxDelSkyu.Location = new System.Drawing.Point(16, 54);
            this.tBxDelSkyu.Name = "tBxDelSkyu";
            this.tBxDelSkyu.Size = new System.Drawing.Size(77, 19);
            this.tBxDelSkyu.TabIndex = 0;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(97, 57);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(128, 12);
            this.label53.TabIndex = 4;
            this.label53.Text = MessageTranslator.TransMsg(12195);
            // 
            // btnDelOKSkyu
            // 
            this.btnDelOKSkyu.Location = new System.Drawing.Point(165, 80);
            this.btnDelOKSkyu.Name = "BtnDelOKSkyu";
            this.btnDelOKSkyu.Size = new System.Drawing.Size(53, 20);
            this.btnDelOKSkyu.TabIndex = 1;
            this.btnDelOKSkyu.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOKSkyu.UseVisualStyleBackColor = true;
            this.btnDelOKSkyu.Click += new System.EventHandler(this.BtnDelOKSkyu_Click);
            // 
            // dPnlDelJData
            // 
            this.dPnlDelJData._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelJData._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelJData._CanClose = true;
            this.dPnlDelJData._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelJData._HeaderText = MessageTranslator.TransMsg(4453);
            this.dPnlDelJData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelJData.Controls.Add(this.cBxDelMinyukinJ);
            this.dPnlDelJData.Controls.Add(this.label46);
            this.dPnlDelJData.Controls.Add(this.cBxDelMikanJ);
            this.dPnlDelJData.Controls.Add(this.tBxDelDateJ);
            this.dPnlDelJData.Controls.Add(this.label47);
            this.dPnlDelJData.Controls.Add(this.btnDelOKJ);
            this.dPnlDelJData.Location = new System.Drawing.Point(535, 296);
            this.dPnlDelJData.Name = "dPnlDelJData";
            this.dPnlDelJData.OriginalHeight = 0;
            this.dPnlDelJData.Size = new System.Drawing.Size(265, 170);
            this.dPnlDelJData.TabIndex = 26;
            this.dPnlDelJData.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelJData.Visible = false;
            // 
            // cBxDelMinyukinJ
            // 
            this.cBxDelMinyukinJ._PropertyName = "";
            this.cBxDelMinyukinJ._Text = MessageTranslator.TransMsg(45957);
            this.cBxDelMinyukinJ._UseSSBinding = false;
            this.cBxDelMinyukinJ.AutoSize = true;
            this.cBxDelMinyukinJ.Location = new System.Drawing.Point(16, 105);
            this.cBxDelMinyukinJ.Name = "cBxDelMinyukinJ";
            this.cBxDelMinyukinJ.Size = new System.Drawing.Size(140, 16);
            this.cBxDelMinyukinJ.TabIndex = 2;
            this.cBxDelMinyukinJ.Text = MessageTranslator.TransMsg(45957);
            this.cBxDelMinyukinJ.UseVisualStyleBackColor = true;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(16, 35);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(213, 12);
            this.label46.TabIndex = 7;
            this.label46.Text = MessageTranslator.TransMsg(4462);
            // 
            // cBxDelMikanJ
            // 
            this.cBxDelMikanJ._PropertyName = "";
            this.cBxDelMikanJ._Text = MessageTranslator.TransMsg(4461);
            this.cBxDelMikanJ._UseSSBinding = false;
            this.cBxDelMikanJ.AutoSize = true;
            this.cBxDelMikanJ.Location = new System.Drawing.Point(16, 83);
            this.cBxDelMikanJ.Name = "cBxDelMikanJ";
            this.cBxDelMikanJ.Size = new System.Drawing.Size(138, 16);
            this.cBxDelMikanJ.TabIndex = 1;
            this.cBxDelMikanJ.Text = MessageTranslator.TransMsg(4461);
            this.cBxDelMikanJ.UseVisualStyleBackColor = true;
            // 
            // tBxDelDateJ
            // 
            this.tBxDelDateJ.Location = new System.Drawing.Point(16, 54);
            this.tBxDelDateJ.Name = "tBxDelDateJ";
            this.tBxDelDateJ.Size = new System.Drawing.Size(77, 19);
            this.tBxDelDateJ.TabIndex = 0;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(96, 58);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(128, 12);
            this.label47.TabIndex = 4;
            this.label47.Text = MessageTranslator.TransMsg(12195);
            // 
            // btnDelOKJ
            // 
            this.btnDelOKJ.Location = new System.Drawing.Point(171, 127);
            this.btnDelOKJ.Name = "BtnDelOKJ";
            this.btnDelOKJ.Size = new System.Drawing.Size(53, 20);
            this.btnDelOKJ.TabIndex = 3;
            this.btnDelOKJ.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOKJ.UseVisualStyleBackColor = true;
            this.btnDelOKJ.Click += new System.EventHandler(this.BtnDelOKJ_Click);
            // 
            // dPnlDelZOld
            // 
            this.dPnlDelZOld._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelZOld._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelZOld._CanClose = true;
            this.dPnlDelZOld._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelZOld._HeaderText = MessageTranslator.TransMsg(34323);
            this.dPnlDelZOld.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelZOld.Controls.Add(this.cbxDelZOldAll);
            this.dPnlDelZOld.Controls.Add(this.btnDoDelZOld);
            this.dPnlDelZOld.Controls.Add(this.bxY4MMDD);
            this.dPnlDelZOld.Controls.Add(this.label1);
            this.dPnlDelZOld.Location = new System.Drawing.Point(244, 457);
            this.dPnlDelZOld.Name = "dPnlDelZOld";
            this.dPnlDelZOld.OriginalHeight = 0;
            this.dPnlDelZOld.Size = new System.Drawing.Size(250, 135);
            this.dPnlDelZOld.TabIndex = 36;
            this.dPnlDelZOld.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelZOld.Visible = false;
            this.dPnlDelZOld.VisibleChanged += new System.EventHandler(this.DPnlDelZOld_VisibleChanged);
            // 
            // cbxDelZOldAll
            // 
            this.cbxDelZOldAll._PropertyName = "";
            this.cbxDelZOldAll._Text = MessageTranslator.TransMsg(34324);
            this.cbxDelZOldAll._UseSSBinding = false;
            this.cbxDelZOldAll.AutoSize = true;
            this.cbxDelZOldAll.Checked = true;
            this.cbxDelZOldAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxDelZOldAll.Location = new System.Drawing.Point(16, 75);
            this.cbxDelZOldAll.Name = "cbxDelZOldAll";
            this.cbxDelZOldAll.Size = new System.Drawing.Size(195, 16);
            this.cbxDelZOldAll.TabIndex = 1;
            this.cbxDelZOldAll.Text = MessageTranslator.TransMsg(34324);
            this.cbxDelZOldAll.UseVisualStyleBackColor = true;
            // 
            // btnDoDelZOld
            // 
            this.btnDoDelZOld.Location = new System.Drawing.Point(153, 97);
            this.btnDoDelZOld.Name = "BtnDoDelZOld";
            this.btnDoDelZOld.Size = new System.Drawing.Size(53, 20);
            this.btnDoDelZOld.TabIndex = 3;
            this.btnDoDelZOld.Text = MessageTranslator.TransMsg(3988);
            this.btnDoDelZOld.UseVisualStyleBackColor = true;
            this.btnDoDelZOld.Click += new System.EventHandler(this.BtnDoDelZOld_Click);
            // 
            // bxY4MMDD
            // 
            this.bxY4MMDD.FormattingEnabled = true;
            this.bxY4MMDD.Location = new System.Drawing.Point(100, 39);
            this.bxY4MMDD.Name = "bxY4MMDD";
            this.bxY4MMDD.Size = new System.Drawing.Size(121, 20);
            this.bxY4MMDD.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = MessageTranslator.TransMsg(34325);
            // 
            // dPnlDelCode
            // 
            this.dPnlDelCode._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelCode._BtnDoText = MessageTranslator.TransMsg(3988);
            this.dPnlDelCode._CanClose = true;
            this.dPnlDelCode._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.dPnlDelCode._HeaderText = MessageTranslator.TransMsg(11765);
            this.dPnlDelCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelCode.Controls.Add(this.barReadCode);
            this.dPnlDelCode.Controls.Add(this.GridDelCode);
            this.dPnlDelCode.Location = new System.Drawing.Point(201, 493);
            this.dPnlDelCode.Name = "dPnlDelCode";
            this.dPnlDelCode.OriginalHeight = 0;
            this.dPnlDelCode.Size = new System.Drawing.Size(656, 240);
            this.dPnlDelCode.TabIndex = 37;
            this.dPnlDelCode.TabStop = true;
            this.dPnlDelCode.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelCode.Visible = false;
            // 
            // barReadCode
            // 
            this.barReadCode._AllUpOnClosing = false;
            this.barReadCode.ClickThrough = false;
            this.barReadCode.Dock = System.Windows.Forms.DockStyle.None;
            this.barReadCode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReadCode,
            this.editFileNameCode,
            this.btnFolderCode});
            this.barReadCode.Location = new System.Drawing.Point(35, 40);
            this.barReadCode.Name = "BarReadCode";
            this.barReadCode.Size = new System.Drawing.Size(383, 25);
            this.barReadCode.TabIndex = 19;
            this.barReadCode.Text = "BarReadCode";
            // 
            // BtnReadCode
            // 
            this.BtnReadCode._WriteSelectedRows = true;
            this.BtnReadCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnReadCode.ForeColor = System.Drawing.Color.Maroon;
            this.BtnReadCode.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadCode.Image")));
            this.BtnReadCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnReadCode.Name = "BtnReadCode";
            this.BtnReadCode.Size = new System.Drawing.Size(96, 22);
            this.BtnReadCode.Text = MessageTranslator.TransMsg(42609);
            this.BtnReadCode.ToolTipText = MessageTranslator.TransMsg(42610);
            this.BtnReadCode.Click += new System.EventHandler(this.BtnReadCode_Click);
            // 
            // editFileNameCode
            // 
            this.editFileNameCode.AutoToolTip = true;
            this.editFileNameCode.Name = "EditFileNameCode";
            this.editFileNameCode.Size = new System.Drawing.Size(250, 25);
            // 
            // btnFolderCode
            // 
            this.btnFolderCode._WriteSelectedRows = true;
            this.btnFolderCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFolderCode.Image = global::BRABERIO.Properties.Resources.Ten3;
            this.btnFolderCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFolderCode.Name = "BtnFolderCode";
            this.btnFolderCode.Size = new System.Drawing.Size(23, 22);
            this.btnFolderCode.Click += new System.EventHandler(this.BtnFolder_Click);
            // 
            // GridDelCode
            // 
            this.GridDelCode.AllowUserToAddRows = false;
            this.GridDelCode.AllowUserToOrderColumns = true;
            this.GridDelCode.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridDelCode.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.GridDelCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridDelCode.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridDelCode.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridDelCode.EnableHeadersVisualStyles = false;
            this.GridDelCode.Location = new System.Drawing.Point(0, 68);
            this.GridDelCode.MultiSelect = false;
            this.GridDelCode.Name = "GridDelCode";
            this.GridDelCode.RowHeadersWidth = 21;
            this.GridDelCode.RowTemplate.Height = 21;
            this.GridDelCode.Size = new System.Drawing.Size(654, 170);
            this.GridDelCode.TabIndex = 15;
            this.GridDelCode.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridDelCode_CellLeave);
            // 
            // dPnlDelDelv
            // 
            this.dPnlDelDelv._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelDelv._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelDelv._CanClose = true;
            this.dPnlDelDelv._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelDelv._HeaderText = MessageTranslator.TransMsg(42629);
            this.dPnlDelDelv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelDelv.Controls.Add(this.label10);
            this.dPnlDelDelv.Controls.Add(this.label18);
            this.dPnlDelDelv.Controls.Add(this.label15);
            this.dPnlDelDelv.Controls.Add(this.label16);
            this.dPnlDelDelv.Controls.Add(this.tBxDelDelv);
            this.dPnlDelDelv.Controls.Add(this.label17);
            this.dPnlDelDelv.Controls.Add(this.btnDelOKDelv);
            this.dPnlDelDelv.Location = new System.Drawing.Point(50, 557);
            this.dPnlDelDelv.Name = "dPnlDelDelv";
            this.dPnlDelDelv.OriginalHeight = 0;
            this.dPnlDelDelv.Size = new System.Drawing.Size(493, 224);
            this.dPnlDelDelv.TabIndex = 31;
            this.dPnlDelDelv.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlDelDelv.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(23, 79);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(486, 12);
            this.label10.TabIndex = 16;
            this.label10.Text = MessageTranslator.TransMsg(43249);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(23, 62);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(380, 12);
            this.label18.TabIndex = 14;
            this.label18.Text = MessageTranslator.TransMsg(43250);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(39, 147);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(318, 12);
            this.label15.TabIndex = 8;
            this.label15.Text = MessageTranslator.TransMsg(43251);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(23, 45);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(352, 12);
            this.label16.TabIndex = 7;
            this.label16.Text = MessageTranslator.TransMsg(43252);
            // 
            // tBxDelDelv
            // 
            this.tBxDelDelv.Location = new System.Drawing.Point(98, 106);
            this.tBxDelDelv.Name = "tBxDelDelv";
            this.tBxDelDelv.Size = new System.Drawing.Size(77, 19);
            this.tBxDelDelv.TabIndex = 0;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(51, 110);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(41, 12);
            this.label17.TabIndex = 4;
            this.label17.Text = MessageTranslator.TransMsg(11712);
            // 
            // btnDelOKDelv
            // 
            this.btnDelOKDelv.Location = new System.Drawing.Point(210, 183);
            this.btnDelOKDelv.Name = "BtnDelOKDelv";
            this.btnDelOKDelv.Size = new System.Drawing.Size(53, 20);
            this.btnDelOKDelv.TabIndex = 3;
            this.btnDelOKDelv.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOKDelv.UseVisualStyleBackColor = true;
            this.btnDelOKDelv.Click += new System.EventHandler(this.BtnDelOKDelv_Click);
            // 
            // dPnlDelLTog
            // 
            this.dPnlDelLTog._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlDelLTog._BtnDoText = MessageTranslator.TransMsg(3852);
            this.dPnlDelLTog._CanClose = true;
            this.dPnlDelLTog._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlDelLTog._HeaderText = MessageTranslator.TransMsg(44005);
            this.dPnlDelLTog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlDelLTog.Controls.Add(this.label19);
            this.dPnlDelLTog.Controls.Add(this.label14);
            this.dPnlDelLTog.Controls.Add(this.tBxDelTogDate);
            this.dPnlDelLTog.Controls.Add(this.tBxDelTogCode);
            this.dPnlDelLTog.Controls.Add(this.btnDelOkLTog);
            this.dPnlDelLTog.Controls.Add(this.label13);
            this.dPnlDelLTog.Controls.Add(this.label12);
            this.dPnlDelLTog.Controls.Add(this.label11);
            this.dPnlDelLTog.Location = new System.Drawing.Point(12, 589);
            this.dPnlDelLTog.Name = "dPnlDelLTog";
            this.dPnlDelLTog.OriginalHeight = 0;
            this.dPnlDelLTog.Size = new System.Drawing.Size(408, 206);
            this.dPnlDelLTog.TabIndex = 38;
            this.dPnlDelLTog.MinimumSize = new System.Drawing.Size(100, 28);
            this.dPnlDelLTog.Visible = false;
            this.dPnlDelLTog.VisibleChanged += new System.EventHandler(this.DPnlDelLTog_VisibleChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(32, 97);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 12);
            this.label19.TabIndex = 8;
            this.label19.Text = MessageTranslator.TransMsg(11712);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(32, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(56, 12);
            this.label14.TabIndex = 7;
            this.label14.Text = MessageTranslator.TransMsg(40447);
            // 
            // tBxDelTogDate
            // 
            this.tBxDelTogDate.Location = new System.Drawing.Point(96, 93);
            this.tBxDelTogDate.Name = "tBxDelTogDate";
            this.tBxDelTogDate.Size = new System.Drawing.Size(100, 19);
            this.tBxDelTogDate.TabIndex = 6;
            // 
            // tBxDelTogCode
            // 
            this.tBxDelTogCode.Location = new System.Drawing.Point(96, 42);
            this.tBxDelTogCode.Name = "tBxDelTogCode";
            this.tBxDelTogCode.Size = new System.Drawing.Size(100, 19);
            this.tBxDelTogCode.TabIndex = 5;
            // 
            // btnDelOkLTog
            // 
            this.btnDelOkLTog.Location = new System.Drawing.Point(307, 167);
            this.btnDelOkLTog.Name = "BtnDelOkLTog";
            this.btnDelOkLTog.Size = new System.Drawing.Size(62, 19);
            this.btnDelOkLTog.TabIndex = 4;
            this.btnDelOkLTog.Text = MessageTranslator.TransMsg(3988);
            this.btnDelOkLTog.UseVisualStyleBackColor = true;
            this.btnDelOkLTog.Click += new System.EventHandler(this.BtnDelOkLTog_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(53, 150);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(213, 12);
            this.label13.TabIndex = 3;
            this.label13.Text = MessageTranslator.TransMsg(44006);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(53, 125);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(164, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = MessageTranslator.TransMsg(44007);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(53, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(193, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = MessageTranslator.TransMsg(44008);
            // 
            // menuGridMigi
            // 
            this.menuGridMigi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCtrlShiftV});
            this.menuGridMigi.Name = "MenuGridMigi";
            this.menuGridMigi.Size = new System.Drawing.Size(287, 26);
            // 
            // menuCtrlShiftV
            // 
            this.menuCtrlShiftV.Name = "MenuCtrlShiftV";
            this.menuCtrlShiftV.Size = new System.Drawing.Size(286, 22);
            this.menuCtrlShiftV.Text = MessageTranslator.TransMsg(44663);
            this.menuCtrlShiftV.Click += new System.EventHandler(this.MenuCtrlShiftV_Click);
            // 
            // ttsFdate
            // 
            this.ttsFdate._AllUpOnClosing = false;
            this.ttsFdate._FieldText = "";
            this.ttsFdate._ValText = "";
            this.ttsFdate.ClickThrough = false;
            this.ttsFdate.Dock = System.Windows.Forms.DockStyle.None;
            this.ttsFdate.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ttsFdate.Location = new System.Drawing.Point(30, 221);
            this.ttsFdate.Name = "ttsFdate";
            this.ttsFdate.Size = new System.Drawing.Size(545, 25);
            this.ttsFdate.TabIndex = 20;
            this.ttsFdate.Text = "ttsSelect2";
            // 
            // EnvDelOldData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1368, 724);
            this.Controls.Add(this.dPnlDelLTog);
            this.Controls.Add(this.dPnlDelDelv);
            this.Controls.Add(this.dPnlDelSeiban);
            this.Controls.Add(this.dPnlDelCode);
            this.Controls.Add(this.dPnlDelZOld);
            this.Controls.Add(this.dPnlDelSData);
            this.Controls.Add(this.dPnlDelAAct);
            this.Controls.Add(this.dPnlDel);
            this.Controls.Add(this.dPnlDelHostData);
            this.Controls.Add(this.SkyuDeletePanel);
            this.Controls.Add(this.dPnlDelJData);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "EnvDelOldData";
            this.Text = "EnvDel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OldDataDeleteForm_FormClosing);
            this.Load += new System.EventHandler(this.OldDataDeleteForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.dPnlDel.ResumeLayout(false);
            this.dPnlDel.PerformLayout();
            this.dPnlDelSData.ResumeLayout(false);
            this.dPnlDelSData.PerformLayout();
            this.dPnlDelSeiban.ResumeLayout(false);
            this.dPnlDelSeiban.PerformLayout();
            this.barReadSeib.ResumeLayout(false);
            this.barReadSeib.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridDelSeiban)).EndInit();
            this.dPnlDelAAct.ResumeLayout(false);
            this.dPnlDelAAct.PerformLayout();
            this.dPnlDelHostData.ResumeLayout(false);
            this.dPnlDelHostData.PerformLayout();
            this.SkyuDeletePanel.ResumeLayout(false);
            this.SkyuDeletePanel.PerformLayout();
            this.dPnlDelJData.ResumeLayout(false);
            this.dPnlDelJData.PerformLayout();
            this.dPnlDelZOld.ResumeLayout(false);
            this.dPnlDelZOld.PerformLayout();
            this.dPnlDelCode.ResumeLayout(false);
            this.dPnlDelCode.PerformLayout();
            this.barReadCode.ResumeLayout(false);
            this.barReadCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridDelCode)).EndInit();
            this.dPnlDelDelv.ResumeLayout(false);
            this.dPnlDelDelv.PerformLayout();
            this.dPnlDelLTog.ResumeLayout(false);
            this.dPnlDelLTog.PerformLayout();
            this.menuGridMigi.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

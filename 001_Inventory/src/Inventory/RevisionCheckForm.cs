/*
 * Lists every history row stored for one item code in a read-only grid and lets the user make a
 * chosen row current for that item. The caller must call SetGrid with the item record, and
 * optionally a row editor, before the form is shown. Shown's search for the current row reads
 * zData and the rows SetGrid loaded into zitm. RowEnter keeps zitm's current index on the selected
 * grid row, so OK, history adding and the initial cursor all act on that row. OK may reload zData
 * and update the item table, Cancel cancels edits on both records, and closing disposes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary> 单品マスター更新履歴画面
    /// </summary>
    public partial class RevisionCheckForm : BaseForm
    {
        /// <summary>
        /// Read once when the form is constructed, so a later change to AppStartup.LedgerDb does
        /// not reach an open form.
        /// </summary>
        public InventoryCalculator DefaultDb = AppStartup.LedgerDb;
        /// <summary>
        /// 実体
        /// </summary>
        public static RevisionCheckForm Current;

        // 绑定对象
        private AlneNix.StockEntity zitm = new StockEntity();
        /// <summary>
        /// Sits between the grid and zitm.Table. SetGrid binds the grid to it once and then
        /// replaces its DataSource on every call.
        /// </summary>
        private System.Windows.Forms.BindingSource binding = new BindingSource();

        // 绑定对象
        private AlneNix.StockEntity zData;
        /// <summary>
        /// May be null; each use checks for null first.
        /// </summary>
        private AlneNix.DataRowEditor aData;
        /// <summary>
        /// Only the Cancel button sets this to true; the OK path leaves it unchanged.
        /// </summary>
        public bool Canceled;
        private MacroButton zTblHaneiNyuuryoku = new MacroButton();
        private MacroButton LblpdHaneiRange = new MacroButton();
        private ToolStripTextBox LblHoKan = new ToolStripTextBox();

        // 改訂指定
        public string Revision = "";

        public RevisionCheckForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this row height of 21 replaces the 30 set in the
            // designer code.
            this.Grid.RowTemplate.Height = 21;
        }

        public void EnvRevCheck_Load(object sender, EventArgs e)
        {
            // フォーム読込処理中にエラーが発生していた場合は何もしない
            if (this.CloseFormWithErr) { return; }

            // 初期化
            dPnlRevCheck.BtnCancel.Alignment = ToolStripItemAlignment.Right;
            this.zTblHaneiNyuuryoku.Text = AlneNix.MessageTranslator.TransMsg(32381);
            this.LblpdHaneiRange.Text = AlneNix.MessageTranslator.TransMsg(16088);
            this.zTblHaneiNyuuryoku.ToolTipText = AlneNix.MessageTranslator.TransMsg(32382);
            this.LblpdHaneiRange.ToolTipText = AlneNix.MessageTranslator.TransMsg(32383);
            dPnlRevCheck.BtnDo.ToolTipText = AlneNix.MessageTranslator.TransMsg(32384);
            dPnlRevCheck.BtnCancel.ToolTipText = AlneNix.MessageTranslator.TransMsg(22864);

            // Insert throws if the header holds fewer than seven items. The three inserts run in
            // order, so each new item lands directly after the previous one.
            dPnlRevCheck.Header.Items.Insert(7, zTblHaneiNyuuryoku);
            dPnlRevCheck.Header.Items.Insert(8, LblpdHaneiRange);
            dPnlRevCheck.Header.Items.Insert(9, LblHoKan);

            zTblHaneiNyuuryoku.Click += new System.EventHandler(LblpdHaneiNyuuryoku_Click);
            LblpdHaneiRange.Click += new System.EventHandler(LblpdHaneiRange_Click);

            // グリッドに対しアクションを設定
            this.Grid.RowEnter += new DataGridViewCellEventHandler(Grid_RowEnter);
            this.Grid.RowLeave += new DataGridViewCellEventHandler(Grid_RowLeave);
            // The editing control is locked rather than the grid, so a cell can still enter edit
            // mode but its text cannot change. The cast to TextBoxBase holds because SetGrid
            // creates only text columns.
            this.Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);

            // ＯＫボタンの設定
            dPnlRevCheck.BtnDo.Click += new System.EventHandler(BtnDo_Click);
            dPnlRevCheck.BtnCancel.Click += new EventHandler(BtnCancell_Click);

        }

        /// <summary> 編集不可にするため鍵をかける
        /// </summary>
        private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ((TextBoxBase)e.Control).ReadOnly = true;
        }

        /// <summary> フォームが表示された後に実行される
        /// </summary>
        private void EnvRevCheck_Shown(object sender, EventArgs e)
        {
            // フォーム読込処理中にエラーが発生していた場合は直ちに閉じる
            if (this.CloseFormWithErr) { this.Close(); return; }
            // Walks zitm from its first row until a row's Hokan equals zData's, then places the
            // cursor on that row's column 1, the HOKAN column built in SetGrid. If no row matches,
            // the loop ends and the cursor stays where the grid put it.
            zitm.First();
            do
            {
                // 現版の更新履歴にカーソルを合わせる
                if (zitm.Hokan == zData.Hokan)
                {
                    this.Grid.CurrentCell = this.Grid[1, zitm.CurrentIndex];
                    break;
                }
            } while (zitm.Next());
        }

        private void Grid_RowLeave(object sender, DataGridViewCellEventArgs e)
        {


        }

        /// <summary> 行が移動するごとに現在行を記録
        /// </summary>
        private void Grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Keeps zitm's current record in step with the grid, so later reads such as zitm.Hokan
            // and zitm.Genka refer to the selected row.
            this.zitm.CurrentIndex = e.RowIndex;
        }

        /// <summary> キャンセルボタンを押下した時のイベント
        /// </summary>
        private void BtnCancell_Click(object sender, EventArgs e)
        {
            Canceled = true;
            // Pending edits on zitm, and on aData when one was passed in, are cancelled before the
            // form closes.
            this.zitm.CancelEdit(false);
            if (this.aData != null)
            { this.aData.CancelEdit(false); }
            this.Close();
        }

        /// <summary> ＯＫボタンを押して表示を切り替え
        /// </summary>
        private void BtnDo_Click(object sender, EventArgs e)
        {
            // 反映した後に履歴にレコードないと表示出来ないからレコードないなら先に更新
            if (zData.Hokan != zitm.Hokan)
            {
                // The user is asked to confirm only when the selected row differs from the item's
                // current Hokan, and declining returns without closing. For example, with
                // zData.Hokan "A" and row "B" selected, the dialog shows both values. On yes,
                // zData is reloaded as the record with the same code and Hokan "B".
                if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32385) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32386) + zData.Hokan + AlneNix.MessageTranslator.TransMsg(32387) + zitm.Hokan, (Icon)null))
                { return; }
                zData.GetSQL(
                "select * from " + zData.tName +
                " where CODE=" + DefaultDb.MojiIns(zitm.Code) +
                " and HOKAN=" + DefaultDb.MojiIns(zitm.Hokan),
                false
                );
            }
            // 反映
            if (this.cbxHaneiItemMaster.Checked)
            {
                // A nonzero result only shows a message; the update below still runs.
                if (DefaultDb.GetDoFukusuu(zData.Code) != 0) { AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(32388), (Icon)null, null); }
                // Writes the selected row's Hokan into the item table for zData's code. This
                // happens only when the checkbox is ticked, and the form closes either way.
                AlneNix.AppGlobals.LL.ExeSQL(
                "update " + AlneNix.AppGlobals.ItemTbl +
                " set HOKAN=" + DefaultDb.MojiIns(zitm.Hokan) +
                " where CODE=" + DefaultDb.MojiIns(zData.Code)
                );
            }
            this.Close();
        }

        private void EnvRevCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        // グリッドの初期化
        public void SetGrid(ref StockEntity zData, ref DataRowEditor aData)
        {
            this.zData = zData;
            this.aData = aData;
            this.Revision = zData.Revision;
            // The label becomes the caption text followed by a fixed message when Revision is null
            // or empty, or by the revision itself otherwise.
            this.LblRev.Text = AlneNix.MessageTranslator.TransMsg(16095);
            if (AlneNix.TextExtensions.isNull(this.Revision))
            { this.LblRev.Text += AlneNix.MessageTranslator.TransMsg(16096); }
            else
            { this.LblRev.Text += this.Revision; }

            // Columns are built only on the first call. Later SetGrid calls keep the columns and
            // the binding and only reload the rows.
            if (this.Grid.ColumnCount == 0)
            {
                // 列の生成
                this.Grid.ColumnCount = 5;
                string captions = AlneNix.MessageTranslator.TransMsg(32389);
                string datanames = "CODE,HOKAN,REV,ZAIK,GENKA";
                string widths = "200,100,80,90,100";
                for (int i = 0; i < this.Grid.ColumnCount; i++)
                {
                    // The three lists are passed by ref and read once per column, so their entries
                    // line up by position. For example, the second column pairs the second caption
                    // with HOKAN and width 100.
                    Grid.Columns[i].HeaderText = AlneNix.AppGlobals.UL.CutStr(ref captions);
                    Grid.Columns[i].DataPropertyName = AlneNix.AppGlobals.UL.CutStr(ref datanames);
                    Grid.Columns[i].Width = AlneNix.AppGlobals.UL.CutInt(ref widths);
                    Grid.Columns[i].DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
                }

                // 表示列の内容をバインド
                this.Grid.DataSource = this.binding;
            }

            // 取得
            zitm.GetSQL("select * from " + zData.tName + " where CODE=" + DefaultDb.MojiIns(this.zData.Code), false);
            // Rebinding to zitm.Table shows every row returned for the item's code.
            binding.DataSource = zitm.Table;
        }

        /// <summary> 履歴追加
        /// </summary>
        private void LblpdHaneiRange_Click(object sender, EventArgs e)
        {
            // Rejects an empty Hokan box, and a value that GetBumoName cannot resolve to a name,
            // each with its own message.
            if (TextExtensions.isNull(LblHoKan.Text))
            { AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(32390), (Icon)null, (bool?)null); return; }
            if (TextExtensions.isNull(DefaultDb.GetBumoName(LblHoKan.Text)))
            { AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(32391), (Icon)null, (bool?)null); return; }
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32392), (Icon)null))
            { return; }
            // AddRow moves zitm onto the new row, so the selected row's Genka is read before the
            // call. After AddRow the Genka property would read the new row instead.
            string z = zitm.Genka; // 現単価を先に確保
            zitm.AddRow(true);
            zitm.Code = this.zData.Code;
            zitm.Hokan = this.LblHoKan.Text;
            zitm.Genka = z; // 現単価は確保した値を設定
            // The new row is stamped with the input date and posted before zData is reloaded.
            // zData then becomes the record with the same code and the newly entered Hokan.
            DefaultDb.SetTodayInputDate(zitm, false, false);
            zitm.Post(true, false, true);
            this.zData.GetSQL(
                "select * from " + zData.tName +
                " where CODE=" + DefaultDb.MojiIns(zData.Code) +
                " and HOKAN=" + DefaultDb.MojiIns(LblHoKan.Text),
                false
                );
        }

        /// <summary> 改訂指定
        /// </summary>
        private void LblpdHaneiNyuuryoku_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, then copies this form's Revision into aData. With no aData,
            // only the dialog appears.
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32393) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32394) + this.Revision, (Icon)null))
            { return; }
            if (this.aData != null)
            { this.aData.Revision = this.Revision; }
        }

        /// <summary>
        /// Disposing on FormClosed frees the form as soon as it closes, so this instance cannot be
        /// shown again.
        /// </summary>
        private void EnvRevCheck_FormClosed(object cfcfr, FormClosedEventArgs cfcfp)
        {
            // 显示考慮MDI对话关闭编辑页卸掉了
            this.Dispose();
        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                { this.components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel, revision label, grid and checkbox. The Load, Shown, FormClosing and
        /// FormClosed handlers are wired here, while the grid and button handlers are attached
        /// later in Load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dPnlRevCheck = new DockablePanel();
            this.LblRev = new System.Windows.Forms.Label();
            this.Grid = new ExtendedDataGrid();
            this.cbxHaneiItemMaster = new SettingCheckBox();
            ((ISupportInitialize)(this.BSS)).BeginInit();
            this.dPnlRevCheck.SuspendLayout();
            ((ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // dPnlRevCheck
            // 
            this.dPnlRevCheck._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.dPnlRevCheck._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.dPnlRevCheck._CanClose = true;
            this.dPnlRevCheck._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.dPnlRevCheck._HeaderText = AlneNix.MessageTranslator.TransMsg(32395);
            this.dPnlRevCheck.BorderStyle = BorderStyle.FixedSingle;
            this.dPnlRevCheck.Controls.Add(this.Grid);
            this.dPnlRevCheck.Controls.Add(this.cbxHaneiItemMaster);
            this.dPnlRevCheck.Controls.Add(this.LblRev);
            this.dPnlRevCheck.Location = new Point(1, 2);
            this.dPnlRevCheck.Name = "dPnlRevCheck";
            this.dPnlRevCheck.Size = new Size(560, 309);
            this.dPnlRevCheck.TabIndex = 0;
            this.dPnlRevCheck.Visible = false;
            // 
            // LblRev
            // 
            this.LblRev.AutoSize = true;
            this.LblRev.Location = new Point(364, 37);
            this.LblRev.Name = "LblRev";
            this.LblRev.Size = new Size(35, 12);
            this.LblRev.TabIndex = 3;
            this.LblRev.Text = "label1";
            // 
            // Grid
            // 
            this.Grid.AllowUserToOrderColumns = true;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Location = new Point(3, 55);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersWidth = 21;
            this.Grid.RowTemplate.Height = 30;
            this.Grid.Size = new Size(552, 249);
            this.Grid.TabIndex = 1;
            // 
            // cbxHaneiItemMaster
            // 
            this.cbxHaneiItemMaster.AutoSize = true;
            this.cbxHaneiItemMaster.Location = new Point(25, 33);
            this.cbxHaneiItemMaster.Name = "CBxHaneiItemMaster";
            this.cbxHaneiItemMaster.Size = new Size(231, 16);
            this.cbxHaneiItemMaster.TabIndex = 2;
            this.cbxHaneiItemMaster.Text = AlneNix.MessageTranslator.TransMsg(16092);
            this.Hint.SetToolTip(this.cbxHaneiItemMaster, AlneNix.MessageTranslator.TransMsg(32396));
            this.cbxHaneiItemMaster.UseVisualStyleBackColor = true;
            // 
            // EnvRevCheck
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(561, 314);
            this.Controls.Add(this.dPnlRevCheck);
            this.Name = "EnvRevCheck";
            this.Text = "EnvRevCheck";
            this.FormClosing += new FormClosingEventHandler(this.EnvRevCheck_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.EnvRevCheck_FormClosed);
            this.Load += new System.EventHandler(this.EnvRevCheck_Load);
            this.Shown += new EventHandler(this.EnvRevCheck_Shown);
            ((ISupportInitialize)(this.BSS)).EndInit();
            this.dPnlRevCheck.ResumeLayout(false);
            this.dPnlRevCheck.PerformLayout();
            ((ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        public static System.Type FormType = typeof(RevisionCheckForm);
        private IContainer components;
        public DockablePanel dPnlRevCheck;
        private System.Windows.Forms.Label LblRev;
        private ExtendedDataGrid Grid;
        private SettingCheckBox cbxHaneiItemMaster;
    }
}

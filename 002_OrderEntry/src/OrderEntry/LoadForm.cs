/*
 * Two data-entry screens built on DataEntryForm, each paired with an empty SharedServices subclass
 * that its constructor assigns to Lib. LoadForm keeps the key volume, packed volume and Bara
 * fields in step when they are edited, and computes YOURYOU and JYUURYOU for each main grid row.
 * It lets rows be dragged out of its grid while DeliveryForm is open and the form is editable.
 * After a commit or delete on its main grid, it makes a visible DeliveryForm recalculate. LinkForm
 * shades grid rows by group, based on the SORDER, SEDA and BUN columns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
    public class PlainFormLib : SharedServices
    {
        public PlainFormLib()
        {
        }
    }

    public class LoadForm : DataEntryForm
    {
        public static LoadForm Current;
        public LoadFormLib FrmLib;
        public static System.Type FormType = typeof(LoadForm);
        private System.ComponentModel.IContainer components = null;

        public LoadForm()
        {
            // The FrmCnt flags are all set before InitializeComponent runs, and only the main
            // detail grid is turned on.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            InitializeComponent();
            FrmLib = new LoadFormLib();
            // Lib gets the same object as FrmLib, so the base class and this form share one
            // library instance.
            Lib = FrmLib;
        }

        public override void Each_Load(object sender, System.EventArgs e)
        {
            // At design time the form returns here, so no grid handlers are attached.
            if (DesignMode == true) return;
            MainDh.Grid.MouseDown += new System.Windows.Forms.MouseEventHandler(EachScr_MouseDown);
            MainDh.Grid.MouseMove += new System.Windows.Forms.MouseEventHandler(EachScr_MouseMove);
            MainDh.Grid.DragOver += new System.Windows.Forms.DragEventHandler(EachScr_DragOver);
        }

        private void EachScr_MouseDown(object Sender, System.Windows.Forms.MouseEventArgs e)
        {
            // This handler and the next two do nothing unless ClickInvoker.Appeared reports
            // DeliveryForm.Instance and the form is not read-only.
            if (ClickInvoker.Appeared(DeliveryForm.Instance) == false || ThisReadOnly == true) return;
            int ColIndex, RowIndex;
            OrderGrid g = MainDh.Grid;
            g.Point2Index(e.X, e.Y, out ColIndex, out RowIndex);
            // A negative row index is ignored. CurrentIndex moves to the underlying data row only
            // when the grid's alternating row colour equals AppGlobals.DragGridColor.
            if (RowIndex >= 0)
                if (g.AlternatingRowsDefaultCellStyle.BackColor == AppGlobals.DragGridColor)
                    MainData.CurrentIndex = g.GetDtRowIndex(RowIndex);
        }

        private void EachScr_MouseMove(object Sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (ClickInvoker.Appeared(DeliveryForm.Instance) == false || ThisReadOnly == true) return;
            OrderGrid g = MainDh.Grid;
            if (e.Button == MouseButtons.Left)
            {
                // This fires on every move while the left button is held. It starts a drag that
                // carries MainData.Nouba and offers every drop effect.
                g.DoDragDrop(MainData.Nouba, System.Windows.Forms.DragDropEffects.All);
            }
        }

        private void EachScr_DragOver(object Sender, System.Windows.Forms.DragEventArgs e)
        {
            if (ClickInvoker.Appeared(DeliveryForm.Instance) == false || ThisReadOnly == true) return;
            // Over this grid the drag always shows as a move.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
        }

        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            // RefreshVOrder holds the main query's VOrder only while CallCalcFields runs on
            // DeliveryForm's grid. It is then set back to an empty string.
            if (Dh == MainDh && DeliveryForm.Instance != null && DeliveryForm.Instance.Visible == true)
            {
                DeliveryForm.Instance.RefreshVOrder = MainDh.Database.VOrder;
                DeliveryForm.Instance.MainDh.CallCalcFields();
                DeliveryForm.Instance.RefreshVOrder = "";
            }
        }

        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // This matches the post-commit refresh, but runs after a record is deleted from the
            // main grid.
            if (Dh == MainDh && DeliveryForm.Instance != null && DeliveryForm.Instance.Visible == true)
            {
                DeliveryForm.Instance.RefreshVOrder = MainDh.Database.VOrder;
                DeliveryForm.Instance.MainDh.CallCalcFields();
                DeliveryForm.Instance.RefreshVOrder = "";
            }
        }

        /// <summary>
        /// Each edited field recomputes the others and the method always returns true; ErrStr is
        /// never set. For PVOL, 3 packs with LotS 12 give KeyVolume 36 and Bara 0. For BARA 5,
        /// KeyVolume becomes 3*12+5 = 41. For KVOL, PackedVolume is rebuilt from KeyVolume and LotS
        /// through Waru0 and f45, and Bara is cleared.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool RetVal = true;

            if (FName == "KVOL")
            {
                AllData.PackedVolume = AppStartup.Ui.f45(AppStartup.Ui.Waru0(AllData.KeyVolume, AllData.LotS), 0);
                AllData.Bara = 0;
            }

            if (FName == "PVOL")
            {
                AllData.KeyVolume = AllData.PackedVolume * AllData.LotS;
                AllData.Bara = 0;
            }

            if (FName == "BARA")
            {
                AllData.KeyVolume = AllData.PackedVolume * AllData.LotS + AllData.Bara;
            }

            return (RetVal);
        }

        /// <summary>
        /// Rows StartRow up to but not including LastRow are handled. Only the main grid gets
        /// YOURYOU and JYUURYOU.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            for (int Ctr = StartRow; Ctr < LastRow; Ctr++)
            {
                int DtRowNmb = g.GetDtRowIndex(Ctr);
                // The row state is read before any calculated cell is written, so it can be
                // compared with the state after the writes.
                DataRowState drs = Db.Table.Rows[DtRowNmb].RowState;
                if (g == MainDh.Grid)
                {
                    int Kont;
                    // Any positive Bara counts as one extra pack. For example, PVOL 3, Bara 5 and
                    // VOLUME 0.2 give YOURYOU (3+1)*0.2 = 0.8.
                    if (MainData.GetDcm("Bara", DtRowNmb) > 0) Kont = 1; else Kont = 0;
                    g["YOURYOU", Ctr].Value = (AppStartup.Ui.ConvD(g["PVOL", Ctr].Value) + Kont) * AppStartup.Ui.ConvD(g["VOLUME", Ctr].Value);
                    g["JYUURYOU", Ctr].Value = (AppStartup.Ui.ConvD(g["PVOL", Ctr].Value) + Kont) * AppStartup.Ui.ConvD(g["WEIGHT", Ctr].Value);
                }
                // The saved state is compared with the state after the writes, and then
                // AcceptChanges is called on the row. In ADO.NET that commits the row's current
                // values and returns it to Unchanged.
                if (drs.In(DataRowState.Unchanged) && Db.Table.Rows[DtRowNmb].RowState.In(DataRowState.Modified))
                    Db.Table.Rows[DtRowNmb].AcceptChanges();
            }
        }

        /// <summary>
        /// Disposes the designer container, when one exists, before the base form's own disposal.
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
        /// Designer layout: suspends layout on the inherited panels, restacks them, sets size and
        /// the "HLoad" name, then resumes layout.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "HLoad";
            this.Text = "HLoad";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class LoadFormLib : SharedServices
    {
        public LoadFormLib()
        {
        }
    }

    public class LinkForm : DataEntryForm
    {
        public static LinkForm Current;
        public LinkFormLib FrmLib;
        public static System.Type FormType = typeof(LinkForm);
        private System.ComponentModel.IContainer components = null;
        public LinkForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            InitializeComponent();
            FrmLib = new LinkFormLib();
            Lib = FrmLib;
        }
        public override void Each_Load(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// The first row of each SORDER/SEDA/BUN group is painted gray. Later rows of the same
        /// group get the read-only colours, and their listed columns get gray text. For example,
        /// rows keyed (A,1,1), (A,1,1), (A,1,2) come out as gray, read-only and gray.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            // グループ1行目の色を変更
            var coloring = new Action<int>(i =>
            {
                // A row already painted with RequiredColor keeps that colour.
                if (g.Rows[i].DefaultCellStyle.BackColor != AppGlobals.RequiredColor)
                    g.Rows[i].DefaultCellStyle.BackColor = AppGlobals.BGray1;   // グレー
            });
            // SORDER,SEDA,BUN列が存在しなければ何もしない
            if (g.GridExist("SORDER") == false || g.GridExist("SEDA") == false || g.GridExist("BUN") == false)
                return;
            // index取得
            int i1 = g.Columns["SORDER"].Index;
            int i2 = g.Columns["SEDA"].Index;
            int i3 = g.Columns["BUN"].Index;
            // Each row is compared with grid row i-1 even when that row lies before StartRow. This
            // way a group that starts outside the range is still recognised.
            for (int i = StartRow; i < LastRow; i++)
            {
                // 先頭行＋前行とトコが違うなら色付け
                if (i == 0)
                    coloring(i);
                else if (g[i1, i - 1].Value.ToString() != g[i1, i].Value.ToString() ||
                         g[i2, i - 1].Value.ToString() != g[i2, i].Value.ToString() ||
                         g[i3, i - 1].Value.ToString() != g[i3, i].Value.ToString())
                    coloring(i);
                else // トコ２行目以降
                {
                    // Both the back and fore colours are replaced for the whole row, and any
                    // required-colour highlight on it is overwritten.
                    g.Rows[i].DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
                    g.Rows[i].DefaultCellStyle.ForeColor = AppGlobals.ReadOnlyForeColor;
                    // Each column is checked with GridExist first, because any of them may be
                    // missing from this grid.
                    if (g.GridExist("JITU")) g["JITU", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("JITU0")) g["JITU0", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("IPORDER")) g["IPORDER", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("IEDA")) g["IEDA", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("IBUN")) g["IBUN", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("FROMPS")) g["FROMPS", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("LOTNAME")) g["LOTNAME", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("REID")) g["REID", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("RAID")) g["RAID", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("INPUTDATE")) g["INPUTDATE", i].Style.ForeColor = AppGlobals.Gray9;
                    if (g.GridExist("INPUTUSER")) g["INPUTUSER", i].Style.ForeColor = AppGlobals.Gray9;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, like LoadForm's, but it also restacks Pnl00Sita, DPnlCale and
        /// PnlShadow00, scales by font, sets the form font and uses the "JLnkA" name.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "JLnkA";
            this.Text = "JLnkA";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class LinkFormLib : SharedServices
    {
        public LinkFormLib()
        {
        }
    }
}

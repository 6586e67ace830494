/*
 * Query form whose cell formatting dims values repeated from the row above and grays the first row
 * of each PORDER group, and whose designation filter turns the checked Des buttons into an SQL
 * condition. The constructor sets its FrmCnt options, UseMainMei aside, to false before the
 * designer layout runs, then shares one ListPQueryLib as FrmLib and Lib.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
	/// <summary>
	/// QListP の概要の説明です。
	/// </summary>
	public class ListPQueryForm : DataEntryForm {
		public static ListPQueryForm Instance;
		public ListPQueryLib FrmLib;
		public DataHouseControl NumDh;
		private System.ComponentModel.IContainer components;

		public ListPQueryForm() {
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseSubMei = false;
			FrmCnt.UseTabCnt = false;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = false;
			FrmCnt.UseNaviPanel = false;
			FrmCnt.SetColor2Rows = false;

			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

			FrmLib = new ListPQueryLib();
			Lib = FrmLib;
			}

		public override void On_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			// Other grids and non-grid senders skip both the base formatting and the coloring
			// below.
			if (!(sender is EnhancedGrid) || (EnhancedGrid)sender != ActiveDh.Grid)
				return;
			base.On_CellFormatting(sender, e);
			
			int ClmArg = e.ColumnIndex;
			int RowArg = e.RowIndex;
			EnhancedGrid grid;
			if (sender is EnhancedGrid)
				grid = (EnhancedGrid)sender;
			else {
				UiMessages.MsgS("in CellFormatting sender is not TxGrid");
				return;
				}
			
			// Clr grays a whole row's back color; it is applied to row 0 and to rows where PORDER
			// changes, e.g. PORDER 10, 10, 11 grays rows 0 and 2.
			Action<int> Clr=(row)=>{grid.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;};
			if (RowArg == 0) {
				Clr(RowArg);
				return;
				}

			// 前行同じ値なら前ページ最終行から続いているため擬灰色処理
			if (TextExtensions.In(grid.Columns[ClmArg].DataPropertyName,"PORDER","PEDA","CODE","NAME","MOTONAME","HOKANNAME")) {
				// A repeat of the cell above in one of these columns is drawn in
				// ReadOnlyForeColor; PORDER, CODE and NAME dim on any repeat.
				if (grid[ClmArg, RowArg - 1].Value.ToString() == e.Value.ToString()) {
					// These columns dim only when this row's PORDER cell has its own fore color;
					// an unset style color is Color.Empty, whose Name is "0", so at a new PORDER
					// group their values stay fully visible.
					if(TextExtensions.In(grid.Columns[ClmArg].DataPropertyName,"PEDA","MOTONAME","HOKANNAME")) {
						// 先頭行ならOK	
						if (grid[grid.Columns["PORDER"].Index,RowArg].Style.ForeColor.Name=="0")
							return;
						}
					grid[ClmArg, RowArg].Style.ForeColor = AppGlobals.ReadOnlyForeColor;
					}
				else {
					// A changed PORDER value starts a new group, which gets the gray background.
					if(grid.Columns[ClmArg].DataPropertyName=="PORDER")	
						Clr(RowArg);
					}
				}
			}
	
		/// <summary>
		/// Each checked button adds one parenthesised clause joined by SqlHelper.BetweenOr; the
		/// group is wrapped again so its ORs cannot bind with the AND to whereStr. Example: with
		/// Kansei and Shikyu checked, ss holds the Kansei clause, gains (h.DOFUKUSUU=5), and the
		/// pair is wrapped before joining whereStr.
		/// </summary>
		public override string DesNameFilter(DataHouseControl Dh, string whereStr) {
			string ss = "";
			if(Dh.BtnDesKansei.Checked) {
				string wwh ="";
				wwh = "h.OYAK=0 and "+AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5");
				if(wwh != "")
					ss = "("+wwh+")";
				}
			if(Dh.BtnDesKout.Checked) {
                // The s2.DESNAME test needs the item and section joins; FromWorkStr is rebuilt
                // from FromOrgStr, not appended to, so several checked buttons still add the joins
                // once.
                Dh.FromWorkStr = Dh.FromOrgStr + " left join "+AppStartup.ItemTbl+" i3 on p.CODE= i3.CODE and p.MOTO = i3.HOKAN left join "+AppStartup.SectTbl+" s2 on i3.VENDOR = s2.BUMO  ";
				string wwh = "";
				wwh = "h.OYAK>0 and h.OYAK<255 and ("+AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")+" )";
				wwh = SqlHelper.BetweenAnd(wwh,"(s2.DESNAME like "+SqlHelper.MojiIns("WORK%")+")");

				if(wwh != "") {
					wwh = "("+wwh+")";
					ss = SqlHelper.BetweenOr(ss,wwh);
					}
				}
			if(Dh.BtnDesGai.Checked) {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join "+AppStartup.ItemTbl+" i3 on p.CODE= i3.CODE and p.MOTO = i3.HOKAN left join "+AppStartup.SectTbl+" s2 on i3.VENDOR = s2.BUMO ";
				string wwh = "";
				wwh = AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5");
				wwh = SqlHelper.BetweenAnd(wwh,"(s2.DESNAME like "+SqlHelper.MojiIns("GAIC%")+")");
				if(wwh != "") {
					wwh = "("+wwh+")";
					ss = SqlHelper.BetweenOr(ss,wwh);
					}
				}
			if(Dh.BtnDesHatu.Checked) {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join "+AppStartup.ItemTbl+" i3 on p.CODE= i3.CODE and p.MOTO = i3.HOKAN left join "+AppStartup.SectTbl+" s2 on i3.VENDOR = s2.BUMO ";
				string wwh = "";
				wwh = AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5");
				wwh = SqlHelper.BetweenAnd(wwh,"(s2.DESNAME like "+SqlHelper.MojiIns("SLIP%")+")");
				if(wwh != "") {
					wwh = "("+wwh+")";
					ss = SqlHelper.BetweenOr(ss,wwh);
					}
				}
			if(Dh.BtnDesShikyu.Checked) {
				string wwh = "";
				// Only this branch selects DOFUKUSUU=5; the other branches apply the NotEqOrNull
				// test to that column, and this one needs no extra join.
				wwh = "h.DOFUKUSUU=5";
				if(wwh != "") {
					wwh = "("+wwh+")";
					ss = SqlHelper.BetweenOr(ss,wwh);
					}
				}
			// With no button checked ss stays empty and is not wrapped, so an empty string reaches
			// BetweenAnd.
			if(ss != "")
				ss = "("+ss+")";
			return SqlHelper.BetweenAnd(whereStr,ss);
			}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.BasePnlRight.SuspendLayout();
			this.SplitBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// ListPQueryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1284, 640);
			this.Name = "QListP";
			this.Text = "QListP";
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.BasePnlLeft.ResumeLayout(false);
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.BasePnlRight.ResumeLayout(false);
			this.SplitBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

			}
		#endregion

		static public System.Type FormType = typeof(ListPQueryForm);

	}
}

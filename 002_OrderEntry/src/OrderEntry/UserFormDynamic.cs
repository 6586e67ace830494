/*
 * Entry form whose layout comes from tab table rows for its registered form name. The constructor
 * counts those rows to decide whether sub data hosts and the tab control are used. On load, each
 * row with a tab number above 1 becomes a tab page with its own data host and SQL parts, and the
 * title is read from the form table. SetActiveDh maps the selected tab back to its data host and
 * split panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OrderEntry
{
	public class UserFormDynamic:DataEntryForm
	{
		public static System.Type FormType=typeof(UserFormDynamic);
		public static UserFormDynamic Current;
		public UserFormDynamicLib FrmLib; //メインフォームのロジック処理定義
		public string FormName; //このフォームのフォーム登録名
		public Dictionary<DataHouseControl,KeyValuePair<TabPage,SplitPanelControl>> addDhTabPnlList;
		private System.ComponentModel.IContainer components=null;
		public UserFormDynamic(string fname="")
		{
			FormName=fname;
			IsUserForm=true;
			// More than one row turns the sub parts on, e.g. three rows give true and a single row
			// gives false.
			bool UseSubMei=(1<SqlHelper.GetInt("select count(*) from "+AlneNix.AppStartup.ETabTbl+" where FORMNAME="+SqlHelper.MojiIns(FormName)));
			FrmCnt.UseMainMei=true; FrmCnt.UseSubDh=UseSubMei; FrmCnt.UseTabCnt=UseSubMei;
			FrmCnt.UseLeftPanel=false; FrmCnt.UseSubMei=UseSubMei;
			FrmCnt.UseRightPanel=false; FrmCnt.UseTreeView=false;
			FrmCnt.UseBarMaster=false; FrmCnt.UseBarDesName=false;
			InitializeComponent();
			FrmLib=new UserFormDynamicLib()
			;
			Lib=FrmLib;
			// Replaces "UFORM" set by InitializeComponent; the default empty fname gives an empty
			// Name.
			this.Name=fname;
		}
		public override void Each_Load(object sender,EventArgs e)
		{
			AddNewDh();
			this.Text=SqlHelper.GetStr("select FORMTITLE from "+AlneNix.AppStartup.EFrmTbl+" where FORMNAME="+SqlHelper.MojiIns(FormName));
		}
		private bool AddNewDh()
		{ //複合検索のテーブル追加
			// Rebuilt on each call; SetActiveDh reads this map, so it needs this to have run
			// first.
			addDhTabPnlList=new Dictionary<DataHouseControl,KeyValuePair<TabPage,SplitPanelControl>>();
			AlneNix.TabDataAccess dh=new AlneNix.TabDataAccess();
			if (dh.GetSQL("select * from "+AlneNix.AppStartup.ETabTbl+" where FORMNAME="+SqlHelper.MojiIns(FormName)+" order by TABNUM")) {
				do {
					// Rows come in TABNUM order; those with 1 or less add no page here.
					if (1<dh.TabNum) {
						TabPage tp=new TabPage(); SplitPanelControl mnp=new SplitPanelControl();
						tp.Text=dh.TabTitle;
						TabCntMain.Controls.Add(tp);
						DataHouseControl EachDh=new DataHouseControl(this,true,mnp.Panel1,mnp.Panel2,mnp,true,dh.TabNum);
						SetAllDh(ref EachDh,null,dh.TabNum,tp,FrmCnt.UseMainMei,mnp.Panel1,mnp.Panel2,mnp,FrmCnt.UseBtnAll,true);
						// The row's SELECT, FROM, WHERE, ORDER BY, GROUP BY and UNION parts become
						// this host's query parts.
						EachDh.SelectOrgStr=dh.SelectStr;
						EachDh.FromOrgStr=dh.FromStr;
						EachDh.WhereOrgStr=dh.WhereStr;
						EachDh.OrderByOrgStr=dh.OrderByStr;
						EachDh.GroupByOrgStr=dh.GroupByStr;
						EachDh.UnionOrgStr=dh.UnionStr;
						addDhTabPnlList.Add(EachDh,new KeyValuePair<TabPage,SplitPanelControl>(tp,mnp));
						// Each new host goes both into the tab map and into DhList.
						DhList.Add(EachDh); //メモリ上のリストに追加
					}
				} while (dh.Next());
				return true;
			}
			// When GetSQL returns false, the map stays empty.
			return false;
		}
		public override void SetActiveDh()
		{ //メインフォームがアクティブに設定して返し、
			base.SetActiveDh();
			// When no added tab is selected, the values set by base.SetActiveDh stay; otherwise
			// the matching host and panel replace them.
			foreach (KeyValuePair<DataHouseControl,KeyValuePair<TabPage,SplitPanelControl>> kv in addDhTabPnlList) {
				if (TabCntMain.SelectedTab==kv.Value.Key) {
					ActiveDh=kv.Key; ActivePnl=kv.Value.Value;
				}
			}
		}
		/// <summary>
		/// Empty overrides, so this form adds no check before update or delete.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, 
			ref AlneNix.AppGlobals.TKoushinMode koushinMode)
		{ //アップデート直前にチェック（フォーム固有のもの）
		}
		public override void EachCheckAfterBefCmtDelete(AlneNix.DataRowEditor DelDb,ref bool Cancel)
		{
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components!=null) { components.Dispose(); }
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.DPanelSQL.SuspendLayout();
			this.DockPanelCondition.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel,0);
			this.PnlHeader.Size=new System.Drawing.Size(997,38);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1,0);
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			this.ClientSize=new System.Drawing.Size(997,599);
			this.Name="UFORM";
			this.Text="UFORM";
			this.Controls.SetChildIndex(this.DPnlTxMessage,0);
			this.Controls.SetChildIndex(this.DPnlTrans,0);
			this.Controls.SetChildIndex(this.PnlHeader,0);
			this.Controls.SetChildIndex(this.DPanelSQL,0);
			this.Controls.SetChildIndex(this.DockPanelCondition,0);
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.DockPanelCondition.ResumeLayout(false);
			this.DockPanelCondition.PerformLayout();
			this.BasePnlLeft.ResumeLayout(false);
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

namespace OrderEntry
{
	public class UserFormDynamicLib:SharedServices
	{
	}
}

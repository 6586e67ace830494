/*
 * Order-delay list screen whose toolbar toggles narrow rows to late, ahead, due, internal or
 * customer-waiting ones. PrepareSQL puts today's and seven-days-ahead keys into query
 * placeholders. MakeFilter turns the checked toggles into a WHERE fragment joined with the base
 * filter. A toggle click runs MentBtnsChecked and then reloads the data. SetOrgBtnsChecked and
 * ReSetBtnsChecked save and restore four toggle states in the Org fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
	/// <summary>JOkurクラス</summary>
	public class OkurListFormLib:SharedServices
	{
		public OkurListFormLib()
		{

		}
	}

	/// <summary>JOkurクラス</summary>
	public class OkurForm:DataEntryForm
	{
		public  static OkurForm Current;
		public bool OrgBtnYoteiChecked;
		public bool OrgBtnOkureChecked;
		public bool OrgBtnSusumiChecked;
		public bool OrgBtnKyakuMachiChecked;
		public OkurFormLib FrmLib;

		private System.ComponentModel.IContainer components = null;
		/// <summary>当日以後出力＝予定当日出荷</summary>
		public MacroButton BtnYotei;
		/// <summary>指定納期より遅れの出力</summary>
		public MacroButton BtnOkure;
		/// <summary>遅れ無し出力</summary>
		public MacroButton BtnSusumi;
		/// <summary>客先待ち出力</summary>
		public MacroButton BtnKyakuMachi;
		public StatefulToolStrip BarJOkurHyouji;
        private MacroButton BtnNaiji;

        public OkurForm():base()
		{
			// Only the main detail grid is enabled; tree, tab control, side panels, sub-detail and
			// the description bar are switched off.
			FrmCnt.UseMainMei=true;
			FrmCnt.UseSubDh=false;
			FrmCnt.UseTabCnt=false;
			FrmCnt.UseLeftPanel=false;
			FrmCnt.UseSubMei=false;
			FrmCnt.UseRightPanel=false;
			FrmCnt.UseTreeView=false;
			FrmCnt.UseBarDesName=false;

			InitializeComponent();

			//自家製のLibを追加する。
			FrmLib=new OkurFormLib();
			Lib=FrmLib;
		}

		/// <summary> 呼び出される前に動作 </summary>
		public override void Each_Load(object sender, System.EventArgs e)
		{
			// Filtered data is reloaded at load only when a toggle is already checked; BtnNaiji is
			// not tested here.
			if(BtnYotei.Checked||BtnOkure.Checked||
				BtnSusumi.Checked||BtnKyakuMachi.Checked)
			{
				ActiveDh.GetSiboriData(true);
			}
		}
		protected override void MakeObjFuncList()
		{
			EachFrmGeneralBarList.Clear();
			EachFrmGeneralBarList.Add(BarJOkurHyouji.Name.ToUpper());
			base.MakeObjFuncList();
		}

		/// <summary>
		/// DataSourceが変化した時に呼ばれます。
		/// </summary>
		public override void PrepareSQL(DataHouseControl Dh,
            ref string SelectStr,ref string FromStr,ref string WhereStr,ref string UnionStr,ref string OrderByStr)
		{

            string VBaseDateCc = AlneNix.AppGlobals.Today19S;
			base.PrepareSQL(Dh,ref SelectStr,ref FromStr,ref WhereStr,ref UnionStr,ref OrderByStr);

			// An empty global today key falls back to the system date as eight digits plus a
			// trailing 1, nine characters in all, built like the seven-day key below.
			if(TextExtensions.isNull(VBaseDateCc)){VBaseDateCc=DateTime.Today.ToString("yyyyMMdd")+"1";}
			DateTime DT7=DateTime.Today;
			DT7=DT7.AddDays(7);
			String VBaseDate7Cc =DT7.ToString("yyyyMMdd")+"1";
			WhereStr=WhereStr.Replace("[ccIncToday]",SqlHelper.MojiIns(VBaseDateCc));
			WhereStr=WhereStr.Replace("[ccfuture]",SqlHelper.MojiIns(VBaseDate7Cc));
			SelectStr=SelectStr.Replace("[ccIncToday]",SqlHelper.MojiIns(VBaseDateCc));
			// Unless customer-waiting is on, a row needs HDATE on or after today or KVOL above the
			// larger of TJITU and TJITUM; with KVOL 10, TJITU 4 and TJITUM 6, 10 > 6 keeps the
			// row.
			if(!BtnKyakuMachi.Checked)WhereStr=SqlHelper.BetweenAnd(WhereStr,
				"(r.HDATE>="+SqlHelper.MojiIns(VBaseDateCc)+" or r.KVOL>(case when r.TJITU>r.TJITUM then r.TJITU else r.TJITUM END))");
        }

		/// <summary>
		/// Where句のFilterをSQLに組み込むタイミングでユーザーがFilterを書き換える。
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			string Filter="", tmpFilter="";
			string BaseDateCc, SS;
			BaseDateCc=AppGlobals.Today19S;
			// Each block overwrites tmpFilter, so with several toggles checked the later block
			// wins, in the order late, ahead, due or internal, then customer-waiting; late plus
			// customer-waiting gives only the customer-waiting condition.
			if(BtnOkure.Checked)
			{
				if(SystemSettings.OIncTodayJ)SS="(HDATE<="+SqlHelper.MojiIns(BaseDateCc)+")";
				else SS="(HDATE<"+SqlHelper.MojiIns(BaseDateCc)+")";
				tmpFilter="(RSTATUS=0)and"+SS+"and(KVOL>TJITU)and(KVOL>TJITUM)" ;
			}
			if(BtnSusumi.Checked)
			{
				if(SystemSettings.SIncTodayJ)SS="(HDATE>="+SqlHelper.MojiIns(BaseDateCc)+")";
				else SS="(HDATE>"+SqlHelper.MojiIns(BaseDateCc)+")";
				tmpFilter="("+SS+
					" and ("+(AlneNix.AppStartup.LedgerDb.NotEqOrNull("TJITU","0"))+" or "+(AlneNix.AppStartup.LedgerDb.NotEqOrNull("TJITUM","0"))+"))";
			}
			if(BtnYotei.Checked||BtnNaiji.Checked)
			{
				int SakiDayC=SystemSettings.SakiyukiJ;
				// The base key moves SakiyukiJ days ahead, so due rows include deliveries up to
				// that horizon.
				BaseDateCc=UiMessages.SetYMD19S(UiMessages.CalcYYMMDD(BaseDateCc,SakiDayC,""));
				tmpFilter="(HDATE<="+SqlHelper.MojiIns(BaseDateCc)+")and(KVOL>TJITU)and(KVOL>TJITUM)" ;//及単未処理分なのでRSTATUS!=2は既に成立している。
				// Internal mode drops the RSTATUS=0 requirement; the plain due view keeps it.
				if(!BtnNaiji.Checked)tmpFilter="(RSTATUS=0) and "+tmpFilter;//未処理分には0も含む。
			}
			if(BtnKyakuMachi.Checked)
			{
				tmpFilter=" ("+(AlneNix.AppStartup.LedgerDb.NotEqOrNull("TJITUM","0"))+")"+
					"and(TJITUM>TJITU)"+
					"and(KVOL>TJITU)";
			}
			Filter=base.MakeFilter(Dh);
			// An empty base filter leaves the toggle condition alone; otherwise BetweenAnd joins
			// the two. With no toggle checked, tmpFilter is empty.
			if(TextExtensions.isNull(Filter)){Filter=tmpFilter;}else{Filter=SqlHelper.BetweenAnd(tmpFilter,Filter);}
            return Filter; 
		}

		private void BtnJuchuClick(object erc, EventArgs erd){
			MacroButton tsbc=null;
			bool OnClick=false, erk=false;
			if(erc is MacroButton){
				// A MacroButton sender passes its new checked state and marks the call as a click;
				// other senders pass null and false.
				tsbc=(MacroButton)erc;OnClick=tsbc.Checked;erk=true;}

			MentBtnsChecked(tsbc,OnClick,erk);
			ActiveDh.GetSiboriData(true);
		}

		public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
		{
			base.SetOrgBtnsChecked(dh, btn, OnClick);
			// CheckOnClick has already flipped the clicked button, so it is flipped back for the
			// snapshot and then restored, leaving pre-click states in the Org fields.
			if(OnClick && btn is MacroButton)
			{
				((MacroButton)btn).Checked=!((MacroButton)btn).Checked;//OnClickだとひっくり返る為
			}
			OrgBtnYoteiChecked=BtnYotei.Checked;
			OrgBtnOkureChecked=BtnOkure.Checked;
			OrgBtnSusumiChecked=BtnSusumi.Checked;
			OrgBtnKyakuMachiChecked=BtnKyakuMachi.Checked;
			if(OnClick && btn is MacroButton)
			{
				((MacroButton)btn).Checked=!((MacroButton)btn).Checked;//OnClickだとひっくり返る為
			}
		}

		public override void ReSetBtnsChecked()
		{
			base.ReSetBtnsChecked();
			BtnYotei.Checked=OrgBtnYoteiChecked;
			BtnOkure.Checked=OrgBtnOkureChecked;
			BtnSusumi.Checked=OrgBtnSusumiChecked;
			BtnKyakuMachi.Checked=OrgBtnKyakuMachiChecked;
		}

		public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
		{
			DataHouseControl dh;
			if(TextExtensions.isNull(MyDh)) dh=ActiveDh; else dh=MyDh;
			base.MentBtnsChecked(obj,SelectChecked, OnClick, dh);
			MacroButton bc=null;
			if(obj is MacroButton)bc=(MacroButton)obj;
			bool ForceLink=false;
			if(obj is string)
			{
				// A string sender containing LinkSQL forces the same reset as BtnAll or BtnDo.
				if(UiMessages.ConvS(obj,false).Contains("LinkSQL"))ForceLink=true;
			}
			// With all five toggles cleared, MakeFilter adds no toggle condition on the next load.
			if(  ((bc==dh.BtnAll||bc==dh.BtnDo) || ForceLink  ))
			{
				BtnYotei.Checked=false;
				BtnOkure.Checked=false;
				BtnSusumi.Checked=false;
				BtnKyakuMachi.Checked=false;
				BtnNaiji.Checked=false;
			}

		}


		#region Dispose
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OkurForm));
			this.BarJOkurHyouji = new StatefulToolStrip();
			this.BtnYotei = new MacroButton();
			this.BtnNaiji = new MacroButton();
			this.BtnOkure = new MacroButton();
			this.BtnSusumi = new MacroButton();
			this.BtnKyakuMachi = new MacroButton();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.BarJOkurHyouji.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarJOkurHyouji);
			this.PnlHeader.Size = new System.Drawing.Size(997, 38);
			this.PnlHeader.Controls.SetChildIndex(this.BarJOkurHyouji, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// BarJOkurHyouji
			// 
			this.BarJOkurHyouji._AllUpOnClosing = false;
			this.BarJOkurHyouji.Dock = System.Windows.Forms.DockStyle.None;
			this.BarJOkurHyouji.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.BtnYotei,
				this.BtnNaiji,
				this.BtnOkure,
				this.BtnSusumi,
				this.BtnKyakuMachi});
			this.BarJOkurHyouji.Location = new System.Drawing.Point(747, 2);
			this.BarJOkurHyouji.Name = "BarJOkurHyouji";
			this.BarJOkurHyouji.Size = new System.Drawing.Size(293, 25);
			this.BarJOkurHyouji.TabIndex = 10000;
			this.BarJOkurHyouji.Text = "BarJOkurHyouji";
			// 
			// BtnYotei
			// 
			this.BtnYotei.AccessibleName = "des";
			this.BtnYotei.CheckOnClick = true;
			this.BtnYotei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnYotei.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnYotei.Image = ((System.Drawing.Image)(resources.GetObject("BtnYotei.Image")));
			this.BtnYotei.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnYotei.Name = "BtnYotei";
			this.BtnYotei.Size = new System.Drawing.Size(36, 22);
			this.BtnYotei.Text = AlneNix.MessageTranslator.TransMsg(3839);
			this.BtnYotei.ToolTipText = AlneNix.MessageTranslator.TransMsg(38869);
			this.BtnYotei.Click += new System.EventHandler(this.BtnJuchuClick);
			// 
			// BtnNaiji
			// 
			this.BtnNaiji.CheckOnClick = true;
			this.BtnNaiji.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnNaiji.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnNaiji.Image = ((System.Drawing.Image)(resources.GetObject("BtnNaiji.Image")));
			this.BtnNaiji.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnNaiji.Name = "BtnNaiji";
			this.BtnNaiji.Size = new System.Drawing.Size(94, 22);
			this.BtnNaiji.Text = AlneNix.MessageTranslator.TransMsg(38870);
			this.BtnNaiji.ToolTipText = AlneNix.MessageTranslator.TransMsg(6792);
			this.BtnNaiji.Click += new System.EventHandler(this.BtnJuchuClick);
			// 
			// BtnOkure
			// 
			this.BtnOkure.AccessibleName = "des";
			this.BtnOkure.CheckOnClick = true;
			this.BtnOkure.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnOkure.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnOkure.Image = ((System.Drawing.Image)(resources.GetObject("BtnOkure.Image")));
			this.BtnOkure.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnOkure.Name = "BtnOkure";
			this.BtnOkure.Size = new System.Drawing.Size(36, 22);
			this.BtnOkure.Text = AlneNix.MessageTranslator.TransMsg(3219);
			this.BtnOkure.ToolTipText = AlneNix.MessageTranslator.TransMsg(6791);
			this.BtnOkure.Click += new System.EventHandler(this.BtnJuchuClick);
			// 
			// BtnSusumi
			// 
			this.BtnSusumi.AccessibleName = "des";
			this.BtnSusumi.CheckOnClick = true;
			this.BtnSusumi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnSusumi.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnSusumi.Image = ((System.Drawing.Image)(resources.GetObject("BtnSusumi.Image")));
			this.BtnSusumi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSusumi.Name = "BtnSusumi";
			this.BtnSusumi.Size = new System.Drawing.Size(36, 22);
			this.BtnSusumi.Text = AlneNix.MessageTranslator.TransMsg(3722);
			this.BtnSusumi.ToolTipText = AlneNix.MessageTranslator.TransMsg(6790);
			this.BtnSusumi.Click += new System.EventHandler(this.BtnJuchuClick);
			// 
			// BtnKyakuMachi
			// 
			this.BtnKyakuMachi.AccessibleName = "des";
			this.BtnKyakuMachi.CheckOnClick = true;
			this.BtnKyakuMachi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKyakuMachi.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKyakuMachi.Image = ((System.Drawing.Image)(resources.GetObject("BtnKyakuMachi.Image")));
			this.BtnKyakuMachi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKyakuMachi.Name = "BtnKyakuMachi";
			this.BtnKyakuMachi.Size = new System.Drawing.Size(48, 22);
			this.BtnKyakuMachi.Text = AlneNix.MessageTranslator.TransMsg(38559);
			this.BtnKyakuMachi.ToolTipText = AlneNix.MessageTranslator.TransMsg(6821);
			this.BtnKyakuMachi.Click += new System.EventHandler(this.BtnJuchuClick);
			// 
			// JOkur
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(997, 599);
			this.Name = "JOkur";
			this.Text = "JOkur";
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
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
			this.BarJOkurHyouji.ResumeLayout(false);
			this.BarJOkurHyouji.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public static Type FormType=typeof(OkurForm);
	}

	/// <summary>JOkurクラス</summary>
	public class OkurFormLib:SharedServices
	{
		public OkurFormLib()
		{

		}
	}
}

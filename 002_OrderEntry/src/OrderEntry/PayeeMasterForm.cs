/*
 * Payee master entry form with an extra data menu command. After confirmation, the command creates
 * payee rows for sections that have a closing day, no payee code, and no payee row with their
 * code. Each new payee takes the section's code, name, closing day and currency, and the section
 * gets that code written back. Validation fills bank fields from the bank table when a bank code
 * is entered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OrderEntry
{
	public class PayeeMasterForm:DataEntryForm
	{
		public static System.Type FormType=typeof(PayeeMasterForm);
		public static PayeeMasterForm Current;
		public PayeeMasterFormLib FrmLib; //メインフォームのロジック処理定義
		private System.ComponentModel.IContainer components=null;
		public PayeeMasterForm()
		{
			FrmCnt.UseSubDh=false; FrmCnt.UseTabCnt=false;
			InitializeComponent();
			FrmLib=new PayeeMasterFormLib();
			Lib=FrmLib;
		}
		MacroMenuItem gq;
		public override void Each_Load(object sender,EventArgs e)
		{
			// Inserted at index 0, so the command appears first in the data menu.
			gq=new MacroMenuItem(AlneNix.MessageTranslator.TransMsg(44335));
			gq.Name="MenuMakePayeeCode";
			MenuDataKanri.DropDownItems.Insert(0,gq);
			gq.Click+=new EventHandler(MenuMakePayeeCode_Click);
			PermissionChecker.SetObjFunc("MenuKousinnTrm",new AlneNix.FuncItem[]{Fields.fcPrinMate,Fields.fcPrinSagy});
		}
		public void MenuMakePayeeCode_Click(object sender,EventArgs e)
		{ //支払先マスタを作成
			MakePayeeCode();
		}
		public void MakePayeeCode()
		{ //支払先マスタを作成
			if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(44724))) { return; }
			AlneNix.SectionTable Db=new AlneNix.SectionTable();
			// When GetSQL returns false, a message is shown and nothing is written.
			if (!Db.GetSQL("select * from "+AlneNix.AppStartup.SectTbl+" s "+ //締日付きの取引先が、支払先になければ、
				" where s.SIME<>0 and "+SqlHelper.SQL.IsNull("s.PAYEECODE",false)+
				" and not exists (select * from "+AlneNix.AppStartup.PayMTbl+" m where s.BUMO=m.PAYEECODE)")) {
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34127)); return;
			}
			AlneNix.PayeeMasterTable db=new AlneNix.PayeeMasterTable();
			Db.First();
			do {
				db.AddRow(true);
				db.PayeeCode=Db.Bumo;
				db.PName    =Db.BName;
				db.Sime     =Db.Sime;
				// Fixed defaults: PayH CSH, PaymentTermsM 0, PaymentTermsD copied from the closing
				// day, and zero OverPay, TaxHeader and TaxRate.
				db.PayH     ="CSH";
				db.PaymentTermsM=0;
				db.PaymentTermsD=Db.Sime;
				db.OverPay  =0M;
				db.TaxHeader     =0;
				db.TaxRate  =0M;
				db.Curre    =Db.Curre;
				// Each section's PAYEECODE is updated at once, row by row, while the payee rows
				// are written only by the Post after the loop.
				SqlHelper.ExeSQL("update "+AlneNix.AppStartup.SectTbl+" set PAYEECODE="+SqlHelper.MojiIns(Db.Bumo)+SqlHelper.SetInputDate()+
					" where BUMO="+SqlHelper.MojiIns(Db.Bumo));
			} while (Db.Next());
			db.Post(true,false,true); db.Clear();
			// A WHERE with 1=2 matches no rows, so the show-all button is clicked first to let the
			// new payees appear on Redisplay.
			if (MainDh.WhereActStr.Contains("1=2")) { ClickInvoker.Click(MainDh.BtnAll); }
			Redisplay();
			UiMessages.MsgS(AlneNix.AppGlobals.EndMsg);
		}
		public override Nullable<bool> EachValidatingChk(AlneNix.DataRowEditor AllData,string FName,object FVal,ref string ErrStr)
		{ //Entry()で編集内容を妥当性チェック・・true=チェッククリア。false=チェック失敗（エラー表示はされている）
			// Runs only with TextReadWrite off and a non-null BANK value; an unknown bank code
			// leaves the row's fields as they are.
			if (!AlneNix.AppGlobals.TextReadWrite && FName=="BANK" && AlneNix.TextExtensions.isNotNull(FVal)) {
				AlneNix.DataRowEditor Db=new AlneNix.DataRowEditor();
				if (Db.GetSQL("select ANUM,GNAME,NNAME,GKUBU from "+AlneNix.AppStartup.BankTbl+
				" where BANK="+SqlHelper.MojiIns(FVal.ToString()))) {
						AllData.ANum=Db.ANum; AllData.GName=Db.GName; AllData.NName=Db.NName;
						AllData.GroupDivision=Db.GroupDivision;
				}
			}
			// Always true, so this check never rejects an entry.
			return true;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components!=null) { components.Dispose(); }
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0,0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete,0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue,0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00,0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00,0);
			this.DPnlCale.Controls.SetChildIndex(this.Calendar,0);
			this.DPnlSort.Controls.SetChildIndex(this.plSort,0);
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(1257,640);
			this.Name="MPay";
			this.Text="MPay";
			this.Controls.SetChildIndex(this.DPnlTrans,0);
			this.Controls.SetChildIndex(this.DPnlTxMessage,0);
			this.Controls.SetChildIndex(this.DockPanelCondition,0);
			this.Controls.SetChildIndex(this.SplitBase,0);
			this.Controls.SetChildIndex(this.BatchPanel,0);
			this.Controls.SetChildIndex(this.PnlHeader,0);
			this.Controls.SetChildIndex(this.DPanelSQL,0);
			this.Controls.SetChildIndex(this.DPnl10Key,0);
			this.Controls.SetChildIndex(this.DPnlCale,0);
			this.Controls.SetChildIndex(this.DPnlSort,0);
			this.Controls.SetChildIndex(this.PnlShadow00,0);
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
}

namespace OrderEntry
{
	public class PayeeMasterFormLib:SharedServices
	{
	}
}

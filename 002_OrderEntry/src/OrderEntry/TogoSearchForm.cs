/*
 * Lets the user pick a record in a search form and apply it back to the form that opened the
 * search. When the opener is the BOM detail form and the search was started from its KoNavi
 * button, apply moves the opener's current row and all rows under it beneath the picked record,
 * inside one database transaction. The new SAIKILVL values are built in SQL with separate MSSQL
 * and other-database variants. The old rows are deleted only after the copies exist. When the
 * search was started from a linked edit box instead, only the picked code is written into that
 * box.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.OracleClient;
using AlneNix;

namespace OrderEntry
{
	public class TogoSearchForm : SearchForm
	{
		public TogoSearchForm()
		{
			InitializeComponent();
			// The same instance is stored in FrmLib and in the inherited Lib, so the base form and
			// this class share one library object.
			FrmLib  = new TogoSearchFormLib();
			Lib = FrmLib;
		}

		public TogoSearchFormLib FrmLib;

		/// <summary>
		/// メインフォーム
		/// </summary>
		public static TogoSearchForm Instance;

		public static Type FormType = typeof(TogoSearchForm);

		/// <summary>
		/// 各行のロード時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Each_Load(object sender, EventArgs e)
		{
			base.Each_Load(sender,e);

			// A fresh BomDetailForm is created on each load; it is used only to build field lists
			// (MakeFldStr) and to renumber levels (ReSetLVL) during apply.
			BomDetailClass = new BomDetailForm();
		}
		BomDetailForm BomDetailClass;
		#region ボタンイベント

		#region 適用
		/// <summary>
		/// 適用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void On_BtnTekiyou_Click(object sender, EventArgs e)
		{
			if (OwnerFrm == null) return;
			if (!MainData.ExistRecord) return;
			// Returns early when the helper has already handled the value for another search form.
			if (IsEfldSearchFormThenSetValue()) return;

			ActiveDh.SelectedList(1, true);

			// This is the opener's current row, the source of the move, while MainData.Code is the
			// target record picked here.
			DataHouseControl table = OwnerFrm.ActiveDh;

			//受注型式詳細
			if (BomDetailForm.CurrentForm != null && OwnerFrm == BomDetailForm.CurrentForm && LinkedBtn == BomDetailForm.CurrentForm.BtnKoNavi)
			{
				AppStartup.Counter.Start(MessageTranslator.TransMsg(44337), 2, "", false);
				AppStartup.Counter.Count_as1();
				try
				{
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(44338), true);

					// Rows at or below this CID count as originals in the later statements, and
					// rows above it count as the copies just inserted.
					int CIDMAX = SqlHelper.GetInt("select MAX(CID) from " + AppStartup.TogoTbl);

					string FldStr = "SAIKILVL, OYACODE, ENDITEM, TSTATUS, FLAG," + BomDetailClass.MakeFldStr("", false, false);

					// An empty OyaCode needs an IS NULL test, because comparing to NULL with =
					// never matches and would leave the source row unmatched.
					string OyaCodeIf = " t1.OYACODE=" + SqlHelper.MojiIns(table.Database.OyaCode);
					if (TextExtensions.isNull(table.Database.OyaCode))
					{
						OyaCodeIf = SqlHelper.SQL.IsNull("t1.OYACODE",false);
					}

					if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
					{

						// Copies the source row and every row whose SAIKILVL starts with its
						// level. The new level is the target's level, then ':' and the next
						// three-digit child number, then the rest of the old level. For example,
						// source 001:002, target 003 with children 003:001 and 003:004, and old
						// row 001:002:001 give 003:005:001. Only the source row gets OYACODE set
						// to the target code and TSTATUS 0 changed to 2. FLAG becomes C for every
						// copy when the target's FLAG is C.
						SqlHelper.ExeSQL("insert into " + AppStartup.TogoTbl +
							" (" + FldStr + SqlHelper.DateUserStr(false) + ")" +
	@"
			select
			t3.SAIKILVL +
			(
				select(N':' + RIGHT(N'000' + convert(nvarchar, (case when(MAX(RIGHT((t2.SAIKILVL), 3)) + 1) is null then N'001' else (MAX(RIGHT((t2.SAIKILVL), 3)) + 1) end)), 3))
				from " + AppStartup.TogoTbl +
	@" t2 
				left join " + AppStartup.TogoTbl +
				@" t3 on t3.CODE = " + SqlHelper.MojiIns(MainData.Code) +
	@"
				where  t2.SAIKILVL LIKE(t3.SAIKILVL + N'%') and t3.SAIKILVL = LEFT(t2.SAIKILVL, LEN(t2.SAIKILVL) - 4)
			)

			 + RIGHT(t1.SAIKILVL, LEN(t1.SAIKILVL) - LEN(" + SqlHelper.MojiIns(table.Database.GetStr("SAIKILVL")) + @"))
			,case when " + OyaCodeIf + " and t1.CODE=" + SqlHelper.MojiIns(table.Database.Code) + @" then " + SqlHelper.MojiIns(MainData.Code) +
	@" else t1.OYACODE end
			,t3.ENDITEM
			,case when " + OyaCodeIf + " and t1.CODE=" + SqlHelper.MojiIns(table.Database.Code) + @" and t1.TSTATUS=0 then 2 else t1.TSTATUS end
			,case when t3.FLAG=" + SqlHelper.MojiIns("C") + " then " + SqlHelper.MojiIns("C") + @" else t1.FLAG end
			," + BomDetailClass.MakeFldStr("t1",false,false) + SqlHelper.DateUserVal(false) +
	@"
			from " + AppStartup.TogoTbl +
	@" t1
			left join " + AppStartup.TogoTbl +
			@" t2 on t2.SAIKILVL = LEFT(t1.SAIKILVL, LEN(t2.SAIKILVL))
			left join " + AppStartup.TogoTbl +
			@" t3 on t3.CODE = " + SqlHelper.MojiIns(MainData.Code) +
	@"
			where t2.SAIKILVL = " + SqlHelper.MojiIns(table.Database.GetStr("SAIKILVL")));

						// Adds TOrgTbl rows only for copies whose CODE exists in HeadTbl, that are
						// not already there, and that were input by the current user.
						if (SqlHelper.ExeSQL("insert into " + AppStartup.TOrgTbl + @"
				(CID,TSTATUS," + BomDetailClass.MakeFldStr("", false, true) +
			@"
				" + SqlHelper.DateUserStr(false) + @")
				(select distinct t.CID,TSTATUS,
				" + BomDetailClass.MakeFldStr("t", false, true) +
				@"
				" + SqlHelper.DateUserVal(false) +
		@"
				from " + AppStartup.TogoTbl + @" t 
				where t.CID > " + CIDMAX.ToString() +
		@"
				and EXISTS(select CODE from " + AppStartup.HeadTbl + @" h where t.CODE = h.CODE)
				and NOT EXISTS(select CID from " + AppStartup.TOrgTbl + @" o where t.CID = o.CID)
				and INPUTUSER=" + SqlHelper.MojiIns(AppGlobals.MyUserID) + ")") > 0)
						{
							// Fills the new TOrgTbl rows' fields from older rows that have the
							// same CODE.
							SqlHelper.ExeSQL("update " + AppStartup.TOrgTbl + @" set 
				" + BomDetailClass.MakeFldStr("t", true, true) +
				SqlHelper.SetInputDate(false) +
			@" from " + AppStartup.TOrgTbl + " inner join " +
				AppStartup.TOrgTbl + @" t on t.CID<=" + CIDMAX.ToString() + @" and t.CODE=" + AppStartup.TOrgTbl + @".CODE
			 and exists (select distinct " + BomDetailClass.MakeFldStr("t", false, true) +
				" from " + AppStartup.TOrgTbl + @" where t.CID<=" + CIDMAX.ToString() + ")" +
		@"	where " + AppStartup.TOrgTbl + ".CID>" + CIDMAX.ToString());
						}

					}
					else
					{

						// Same copy as the MSSQL branch. When the old level equals the source
						// level, the remainder is forced to empty, because substr with position -0
						// (that is, 0) would return the whole string.
						SqlHelper.ExeSQL("insert into " + AppStartup.TogoTbl +
							" (" + FldStr + SqlHelper.DateUserStr(false) + ")" +
							@"
			select
			t3.SAIKILVL " + SqlHelper.SQL.Joint() +
				@"
			(
				select(':' " + SqlHelper.SQL.Joint() +
				@" substr('000' " + SqlHelper.SQL.Joint() + @" to_nchar((case when(MAX(substr((t2.SAIKILVL), -3)) + 1) is null then " + SqlHelper.MojiIns_Cast("001") + @" else to_nchar(MAX(substr((t2.SAIKILVL), -3)) + 1) end)), -3))
				from " + AppStartup.TogoTbl +
				@" t2 
				left join " + AppStartup.TogoTbl +
				@" t3 on t3.CODE = " + SqlHelper.MojiIns(MainData.Code) +
				@"
				where  t2.SAIKILVL LIKE(t3.SAIKILVL " + SqlHelper.SQL.Joint() + @" '%') and t3.SAIKILVL = substr(t2.SAIKILVL,1, length(t2.SAIKILVL) - 4)
			)
			" + SqlHelper.SQL.Joint() +
				@" (case when (length(t1.SAIKILVL) - length(" + SqlHelper.MojiIns(table.Database.GetStr("SAIKILVL")) + @"))=0 then " + SqlHelper.MojiIns_Cast("") +
				@" else to_nchar(substr(t1.SAIKILVL, -(length(t1.SAIKILVL) - length(" + SqlHelper.MojiIns(table.Database.GetStr("SAIKILVL")) + @")))) end )
			,case when " + OyaCodeIf + " and t1.CODE=" + SqlHelper.MojiIns(table.Database.Code) + @" then " + SqlHelper.MojiIns_Cast(MainData.Code) +
				@" else to_nchar(t1.OYACODE) end
			,t3.ENDITEM
			,case when " + OyaCodeIf + " and t1.CODE=" + SqlHelper.MojiIns(table.Database.Code) + @" and t1.TSTATUS=0 then 2 else t1.TSTATUS end
			,case when t3.FLAG=" + SqlHelper.MojiIns("C") + " then " + SqlHelper.MojiIns_Cast("C") + @" else to_nchar(t1.FLAG) end
			," + BomDetailClass.MakeFldStr("t1", false, false) + SqlHelper.DateUserVal(false) +
				@"
			from " + AppStartup.TogoTbl +
				@" t1
			left join " + AppStartup.TogoTbl +
				@" t2 on t2.SAIKILVL = substr(t1.SAIKILVL,1, length(t2.SAIKILVL))
			left join " + AppStartup.TogoTbl +
				@" t3 on t3.CODE = " + SqlHelper.MojiIns(MainData.Code) +
				@"
			where t2.SAIKILVL = " + SqlHelper.MojiIns(table.Database.GetStr("SAIKILVL")));

						if (SqlHelper.ExeSQL("insert into " + AppStartup.TOrgTbl + @"
				(CID,TSTATUS," + BomDetailClass.MakeFldStr("", false, true) +
			@"
				" + SqlHelper.DateUserStr(false) + @")
				(select distinct t.CID,TSTATUS,
				" + BomDetailClass.MakeFldStr("t", false, true) +
				@"
				" + SqlHelper.DateUserVal(false) +
		@"
				from " + AppStartup.TogoTbl + @" t 
				where t.CID > " + CIDMAX.ToString() +
		@"
				and EXISTS(select CODE from " + AppStartup.HeadTbl + @" h where t.CODE = h.CODE)
				and NOT EXISTS(select CID from " + AppStartup.TOrgTbl + @" o where t.CID = o.CID)
				and INPUTUSER=" + SqlHelper.MojiIns(AppGlobals.MyUserID) + ")") > 0)
						{
							string FldNBU = BomDetailClass.MakeFldStr("", false, true);
							// Uses a tuple SET from a subquery, which needs a single matching
							// older row per CODE.
							SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TOrgTbl + @" set 
				("+FldNBU+@") 
				=(select distinct "+FldNBU+" from "+AppStartup.TOrgTbl+@" t2 where "+AppStartup.TOrgTbl+@".CODE=t2.CODE and t2.CID<=" + CIDMAX.ToString() + @")
			 where exists (select distinct CODE from " + AppStartup.TOrgTbl + @" t2 where " + AppStartup.TOrgTbl + ".CODE=t2.CODE and t2.CID<=" + CIDMAX.ToString() + @")" +
		@"	and " + AppStartup.TOrgTbl + ".CID>" + CIDMAX.ToString());
						}
					}

					TogoTable sqllib = new TogoTable();
					string OyaCodeWhere = " and OYACODE=" + SqlHelper.MojiIns(table.Database.OyaCode);
					if (TextExtensions.isNull(table.Database.OyaCode))
					{
						OyaCodeWhere = " and " + SqlHelper.SQL.IsNull("OYACODE",false);
					}

					// Finds each original source row, matched by CODE and parent, that existed
					// before the copy.
					if (sqllib.GetSQL(" select SAIKILVL from " + AppStartup.TogoTbl + @" where CODE=" + SqlHelper.MojiIns(table.Database.Code) + OyaCodeWhere + " and CID<=" + CIDMAX.ToString(), false))
					{
						do
						{
							// TOrgTbl is cleared first because its subquery reads CIDs from
							// TogoTbl; deleting TogoTbl rows first would leave nothing for this
							// subquery to match.
							SqlHelper.ExeSQL("delete from " + AppStartup.TOrgTbl + " where CID in (select CID from " + AppStartup.TogoTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(sqllib.GetStr("SAIKILVL") + "%") + ") and CID<=" + CIDMAX.ToString());
							SqlHelper.ExeSQL("delete from " + AppStartup.TogoTbl + " where CID in (select CID from " + AppStartup.TogoTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(sqllib.GetStr("SAIKILVL") + "%") + ") and CID<=" + CIDMAX.ToString());
						}
						while (sqllib.Next());
					}

					// Levels are renumbered after the deletes, inside the same transaction.
					BomDetailClass.ReSetLVL();

					SqlHelper.EndTrans(MessageTranslator.TransMsg(44338));


				}
				catch (Exception ex)
				{
					SqlHelper.RBTransErr(MessageTranslator.TransMsg(44338), ex);
				}
				// Stopping the counter and redisplaying run after both success and failure.
				AppStartup.Counter.Stop();

				OwnerFrm.Redisplay(0);
			}
			//型式検索＋手配での
			else if (BomDetailForm.CurrentForm != null && OwnerFrm == BomDetailForm.CurrentForm && TextExtensions.isNotNull(LinkedEdt))
			{
				// In a search started from a linked edit box, only the picked code is written back
				// and no database rows change.
				LinkedEdt.SetStrVal(ActiveDh.Database.Code);
			}

			// A SearchFrmDousa of 0 closes the form after apply; any other value keeps it open for
			// more picks.
			if (SystemSettings.SearchFrmDousa == 0)
			{
				Close();
			}

			// The owner's calendar and numeric-key panels are switched only when they are visible,
			// so hidden panels stay as they are.
			if (OwnerFrm.DPnlCale.Visible)
			{
				OwnerFrm.DPnlCale.Switch();
			}
			if (OwnerFrm.DPnl10Key.Visible)
			{
				OwnerFrm.DPnl10Key.Switch();
			}
		}
		#endregion

		#endregion

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adds no controls; it only reorders the inherited controls and sets the size and name.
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
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "STogo";
			this.Text = "STogo";
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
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



	/// <summary>
	/// ライブラリ
	/// </summary>
	public class TogoSearchFormLib : SharedServices
	{
		/// <summary>
		/// Has no members of its own; the form reaches it through both FrmLib and the inherited
		/// Lib.
		/// </summary>
		public TogoSearchFormLib()
		{
		}

	}


}

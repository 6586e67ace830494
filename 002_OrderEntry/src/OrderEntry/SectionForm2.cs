/*
 * Two search forms apply the row picked in their own grid to the form that opened them (OwnerFrm),
 * with each owner handled differently. SectionForm2 either inserts one record per selected row
 * through the owner's active data host, or copies a value into the linked edit field.
 * SlipTreeForm, for users with read/write rights to the option, moves its grid onto a tab beside a
 * tree view. That tree is built depth-first from order/branch links and allocation rows, with an
 * icon chosen by ImageIndex. Its apply handler copies the current record into the linked data host
 * and then refreshes or fills the owner. Each form is paired with an empty SharedServices subclass
 * that the constructor assigns to the base Lib.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
	public class SectionForm2 : SearchForm
	{
		public SectionFormLib FrmLib;
		public static SectionForm2 Frm;
		private System.ComponentModel.IContainer components = null;

		public SectionForm2()
		{
			InitializeComponent();
			FrmLib = new SectionFormLib();
			// The base SearchForm works through Lib, so it must point at the same instance as
			// FrmLib.
			Lib = FrmLib;
		}

		// 適用
		public override void On_BtnTekiyou_Click(object sender, EventArgs e)
		{
			// With no current record there is nothing to apply.
			if (!MainData.ExistRecord)
				return;

			if (IsEfldSearchFormThenSetValue())
				return;

			// Holds the indexes of the selected rows; each one is later passed to MainData.GetStr
			// to read that row's BUMO.
			List<int> scL = ActiveDh.SelectedList();

			// Every write below goes through the owner's active data host, so its current record
			// is reused and overwritten on each pass.
			DataHouseControl Lh = (DataHouseControl)OwnerFrm.ActiveDh;

			if (OwnerFrm == BunkLovForm.Instance && LinkedBtn == BunkLovForm.Instance.BtnKoNavi)
			{
				string scOyaCode = "";
				string sBuCode = "";

				// This value is immediately replaced by the edit field's code; an empty edit field
				// shows a message and returns before anything is written.
				scOyaCode = Lh.Database.Code;
				if (TextExtensions.isNull(BunkLovForm.Instance.EditCode._StrVal))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(31019));
					return;
				}
				else
					scOyaCode = BunkLovForm.Instance.EditCode._StrVal;
				// The confirmation shows the target code and the number of selected rows;
				// declining aborts before any insert.
				if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(31020) + "\r\n" + MessageTranslator.TransMsg(1612) + scOyaCode + MessageTranslator.TransMsg(31012) + scL.Count))
					return;

				foreach (int scPtr in scL)
				{
					// Starts a new record unless one is already in the Added state, so each
					// selected row is written as its own record.
					if (Lh.Database.DbState != DataRowState.Added)
						Lh.On_nvAdd_Click(sender, e);

					Lh.Database.Code = scOyaCode;
					sBuCode = MainData.GetStr("BUMO", scPtr);
					Lh.Database.Vendor = sBuCode;

					// Duplicate check on segment code, code, dates and vendor. For example, with
					// three rows selected and the second already present, rows one and three are
					// inserted and the second only produces a message.
					string scWh = " where BKUBU=" + Lh.Database.SegmentCode + " and CODE=" + SqlHelper.MojiIns(Lh.Database.Code) + " and SDATE=" + SqlHelper.MojiIns(Lh.Database.SDate) + " and EDATE=" + SqlHelper.MojiIns(Lh.Database.EDate) + " and VENDOR=" + SqlHelper.MojiIns(Lh.Database.Vendor);
					if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.BunkTbl + scWh) > 0)
					{
						UiMessages.MsgS(sBuCode + MessageTranslator.TransMsg(31014));
					}
					else
					{
						try
						{
							// Each insert has its own transaction. On failure RBTransErr rolls it
							// back and break stops the loop, but rows committed earlier stay.
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784), true);
							Lh.DataKoushin();
							SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
						}
						catch (Exception exSqlEx)
						{
							SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784), exSqlEx);
							break;
						}
					}
				}

				MentBtnsChecked(Lh.BtnAll, false);

				// Reloads the owner's data host filtered to the code just applied.
				string scOrder = "b.CODE=" + SqlHelper.MojiIns(scOyaCode);
				Lh.GetSiboriData(scOrder, "", true);
			}
			else if (OwnerFrm == DiviForm.Instance && LinkedBtn == DiviForm.Instance.BtnKoNavi)
			{
				string scOyaCode = "";
				string sBuCode = "";

				scOyaCode = Lh.Database.Code;
				if (TextExtensions.isNull(DiviForm.Instance.EditCode._StrVal))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(31019));
					return;
				}
				else
					scOyaCode = DiviForm.Instance.EditCode._StrVal;
				if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(31021) + "\r\n" + MessageTranslator.TransMsg(1612) + scOyaCode + MessageTranslator.TransMsg(31012) + scL.Count))
					return;

				foreach (int scPtr in scL)
				{
					if (Lh.Database.DbState != DataRowState.Added)
						Lh.On_nvAdd_Click(sender, e);

					Lh.Database.Code = scOyaCode;
					sBuCode = MainData.GetStr("BUMO", scPtr);
					Lh.Database.Bumo = sBuCode;

					string scWh = " where CODE=" + SqlHelper.MojiIns(Lh.Database.Code) + " and SDATE=" + SqlHelper.MojiIns(Lh.Database.SDate) + " and EDATE=" + SqlHelper.MojiIns(Lh.Database.EDate) + " and BUMO=" + SqlHelper.MojiIns(Lh.Database.Bumo);
					if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.DiviTbl + scWh) > 0)
					{
						UiMessages.MsgS(sBuCode + MessageTranslator.TransMsg(31014));
					}
					else
					{
						try
						{
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784), true);
							Lh.DataKoushin();
							SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
						}
						catch (Exception exSqlEx)
						{
							SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784), exSqlEx);
							break;
						}
					}
				}

				MentBtnsChecked(Lh.BtnAll, false);

				string scOrder = "d.CODE=" + SqlHelper.MojiIns(scOyaCode);
				Lh.GetSiboriData(scOrder, "", true);
			}
			else if (OwnerFrm == QZaikForm.Instance)
			{
				LinkedEdt.SetStrVal(MainData.Bumo);
				// Hokan is set only when a record exists or is being added, so an empty host is
				// not written.
				if (Lh.Database.ExistRecord || Lh.Database.DbState == DataRowState.Added)
					Lh.Database.Hokan = MainData.Bumo;

				Lh.MeisaiHyouji();
			}
			else
			{	// 通常の画面、入力を表示
				SetValue();
			}

			// A setting of zero closes the form after each apply; any other value keeps it open
			// for further picks.
			if (SystemSettings.SearchFrmDousa == 0)
				Close();

			// Switch toggles the owner's calculator and ten-key panels, so it is called only when
			// they are visible, which hides them.
			if (OwnerFrm.DPnlCale.Visible)
				OwnerFrm.DPnlCale.Switch();

			if (OwnerFrm.DPnl10Key.Visible)
				OwnerFrm.DPnl10Key.Switch();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.BasePnlRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// SectionForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1003, 640);
			this.Name = "SSect";
			this.Text = "SSect";
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		public static System.Type SectionFormType = typeof(SectionForm2);
	}

	public class SectionFormLib : SharedServices
	{ public SectionFormLib()
		{}
	}

	public class SlipTreeForm : SearchForm
	{
		public SlipTreeFormLib FrmLib;
		public static SlipTreeForm Frm;
		/// <summary>
		/// These are static, so they survive across instances; only an apply from PurchaseEntryForm
		/// changes them from "" and -999.
		/// </summary>
		public static string FoundPOrder = "";
		public static int FoundPEda = -999;
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TreeView TVSeiban;
		private System.Windows.Forms.TabControl TabCntSeiban;
		private System.Windows.Forms.TabPage TabSlip;
		private System.Windows.Forms.TabPage TabTV;
		/// <summary>
		/// Every SlipTable-based GetNodeText call reuses this one editor, so its loaded row is
		/// replaced on each lookup.
		/// </summary>
		private DataRowEditor mtName = new DataRowEditor();

		public SlipTreeForm()
		{
			FrmCnt.UseSeibanHyouji = true;
			InitializeComponent();
			FrmLib = new SlipTreeFormLib();
			Lib = FrmLib;

			// The values returned by ImageIndex are positions in this shared image list.
			TVSeiban.ImageList = MainForm6.Instance.ImageForTreeView;
		}

		/// <summary>
		/// With the permission, TabCntSeiban (hidden in the designer) takes TabCntMain's place and
		/// the grid moves onto its TabSlip page. The three tree buttons are wired up and
		/// BtnTreeSeib00 is removed. Without the permission the layout stays unchanged.
		/// </summary>
		public override void Each_Load(object sender, EventArgs e)
		{
			// 案件製番管理権限あり
			if (PermissionChecker.MyKengenRW(AppStartup.FileLib.OptSeiban))
			{
				TabCntSeiban.Visible = true;
				TabCntSeiban.Parent = TabCntMain.Parent;
				TabCntSeiban.Dock = DockStyle.Fill;
				MainDh.Grid.Parent = TabSlip;
				TabCntMain.Visible = false;
				TabCntSeiban.BringToFront();

				BtnSeiban00.Click += new EventHandler(this.On_BtnTreeView_Click);
				BtnSOrder00.Click += new EventHandler(this.On_BtnTreeView_Click);
				BtnPOrder00.Click += new EventHandler(this.On_BtnTreeView_Click);
				BarSeibanHyouji.Items.Remove(BtnTreeSeib00);
			}

			base.Each_Load(sender, e);
		}

		/// <summary>
		/// ツリー表示クリックイベント
		/// </summary>
		void On_BtnTreeView_Click(object sender, EventArgs e)
		{
			// With an empty combo the handler returns before the tree is cleared.
			if (TextExtensions.isNull(CmbSeiban00.Text))
				return;
			TVSeiban.Nodes.Clear();
			TreeNode tnNode = null;
			SlipTable mtBu = new SlipTable();
			// The clicked button decides the lookup: serial, sales order, or purchase order
			// together with the branch parsed from EditEda00. A failed lookup leaves the tree
			// empty because it was already cleared.
			if (sender == BtnSeiban00)
				if (!mtBu.GetSeibSeib(CmbSeiban00.Text))
					return;
			if (sender == BtnSOrder00)
				if (!mtBu.GetSeibSOrder(CmbSeiban00.Text))
					return;
			if (sender == BtnPOrder00)
				if (!mtBu.GetSeibPOrder(CmbSeiban00.Text, UiMessages.ConvI(EditEda00.Text)))
					return;

			// Each root row becomes a top-level node. Its "POrder,Branch" tag is what
			// TVSeiban_AfterSelect later splits to find the grid row.
			do
			{
				string v_desname;
				int v_nokanri;
				tnNode = TVSeiban.Nodes.Add(GetNodeText(mtBu, out v_desname, out v_nokanri));
				tnNode.Tag = mtBu.POrder + "," + mtBu.ProcessBranch;
				tnNode.ImageIndex = ImageIndex(v_desname, mtBu.DoSeiban != 0, mtBu.DoMultiplicity, v_nokanri, false);
				DspTreeCode(tnNode, mtBu.POrder, mtBu.ProcessBranch);
			} while (mtBu.Next());

			TVSeiban.ExpandAll();

			if (TVSeiban.Nodes.Count > 0)
				TabCntSeiban.SelectedTab = TabTV;
		}

		/// <summary>
		/// ツリーを表示する
		/// </summary>
		void DspTreeCode(TreeNode tnNode, string sOrder, int iEda)
		{
			// 親、枝番ごとに見にいこう
			TreeNode tnWork;
			{
				// A fresh SlipTable at each level means the recursive call cannot move the
				// caller's row position.
				SlipTable mtBu = new SlipTable();

				if (mtBu.GetSeibPOrder(sOrder, iEda))
				{
					do
					{
						string v_desname;
						int v_nokanri;
						tnWork = tnNode.Nodes.Add(GetNodeText(mtBu, out v_desname, out v_nokanri));
						tnWork.Tag = mtBu.POrder + "," + mtBu.ProcessBranch;
						tnWork.ImageIndex = ImageIndex(v_desname, mtBu.DoSeiban != 0, mtBu.DoMultiplicity, v_nokanri, false);
						// Depth-first: a child's own order and branch become the parent key for
						// the next level. Recursion ends where GetSeibPOrder finds nothing.
						DspTreeCode(tnWork, mtBu.POrder, mtBu.ProcessBranch);
					} while (mtBu.Next());
				}
			}
			// 引当の子供を見にいこう
			DspTreeHokan(tnNode, sOrder, iEda);
		}

		/// <summary>
		/// ツリーを表示する
		/// </summary>
		void DspTreeHokan(TreeNode tnNode, string sOrder, int iEda)
		{
			// 親、枝番ごとに見にいこう
			{
				HikiTable mtBu = new HikiTable();

				// Allocation rows matching this order and branch (also filtered by the two IsNull
				// conditions on IPORDER and IEDA) become leaf nodes. They get no Tag, so selecting
				// them locates nothing.
				if (mtBu.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(sOrder, iEda) + " and " + SqlHelper.IsNull("IPORDER", false) + " and " + SqlHelper.IsNull("IEDA", false)))
				{
					do
					{
						tnNode.Nodes.Add(GetNodeText(mtBu));
					} while (mtBu.Next());
				}
			}
		}
		private string GetNodeText(SlipTable mtBu, out string v_desname, out int v_nokanri)
		{
			// The left joins let a name be found even when no item or section row exists for the
			// vendor; NOKANRI and DESNAME then come from whatever the editor holds for those
			// columns.
			if (mtName.GetSQL("select h.NAME,i.NOKANRI,s.DESNAME from " + AppStartup.HeadTbl + " h left join " + AppStartup.ItemTbl + " i on i.CODE=h.CODE and i.BUMO=" + SqlHelper.MojiIns(mtBu.Vendor) + " left join " + AppStartup.SectTbl + " s on s.BUMO=" + SqlHelper.MojiIns(mtBu.Vendor) + " where h.CODE=" + SqlHelper.MojiIns(mtBu.Code)))
			{
				v_nokanri = mtName.NoKanri;
				v_desname = mtName.DesName;
				return mtBu.Code + " " + mtName.Name + "  " + mtBu.POrder + " " + mtBu.ProcessBranch + MessageTranslator.TransMsg(33551) + UiMessages.ShowDateFormat(mtBu.NDate) + MessageTranslator.TransMsg(33552) + mtBu.KeyVolume + MessageTranslator.TransMsg(33553) + mtBu.ActualQuantity + MessageTranslator.TransMsg(33554) + mtBu.Vendor;
			}
			else
			{
				// When no head row is found, the node shows "Err", and ImageIndex receives "Err"
				// with a management value of 0.
				v_nokanri = 0;
				v_desname = "Err";
				return "Err";
			}
		}

		private string GetNodeText(HikiTable mtBu)
		{
			return mtBu.Code + " " + SqlHelper.GetName(mtBu.Code);
		}

		/// <summary>
		/// ツリー表示するイメージの値
		/// </summary>
		public int ImageIndex(string DesName,
							bool dSeiban,
							int dDoFukusuu,
							int dNoKanri,
							bool dNoKanriByThisOya)
		{
			int a;
			int b = 0;

			// 複数回受払（引当）
			if (dDoFukusuu == 5)
			{
				b = 6;
			}
			else
			{
				if (UiMessages.IsEqDesName(DesName, "SLIP"))
					b = 0;

				if (UiMessages.IsEqDesName(DesName, "WORK"))
					b = 2;

				if (UiMessages.IsEqDesName(DesName, "GAIC"))
					b = 4;

				if (UiMessages.IsEqDesName(DesName, "CONS"))
					b = 6;

				if (UiMessages.IsEqDesName(DesName, "KOUT"))
					b = 8;
			}
			// 案件
			if (dNoKanri == 9)
			{
				if (dNoKanriByThisOya)
					a = 16;
				else
					a = 6;
				return a;
			}
			// 工程・明細
			switch (b)
			{
				case 0:
				case 1:
					a = 0;
					break;

				case 2:
				case 3:
				case 12:
				case 13:
					a = 1;
					break;

				case 4:
				case 5:
					a = 2;
					break;

				case 6:
				case 7:
					a = 3;
					break;

				case 8:
				case 9:
					a = 4;
					break;

				case 10:
					a = 5;
					break;

				default:
					a = 0;
					break;
			}
			// 製番有り
			if (dSeiban)
				a += 7;
			// 購入品＋印
			if (dNoKanri == 1)
			{
				switch (b)
				{
					case 0:
					case 1:
						a = 11;
						break;

					case 2:
					case 3:
						a = 12;
						break;

					case 6:
					case 7:
						a = 13;
						break;
				}
			}

			return a;
		}

		// 発注残引き落とし
		public override void On_BtnTekiyou_Click(object sender, System.EventArgs e)
		{
			if (!MainData.ExistRecord)
				return;

			if (IsEfldSearchFormThenSetValue())
				return;

			// Without a linked edit field, only AllocationTreeForm is served: it receives the
			// current row as a SlipTable and the form closes. Any other owner gets nothing.
			if (LinkedEdt == null)
			{	// 工程、明細以外からのコール
				if (OwnerFrm == AllocationTreeForm.Instance)
				{
					AllocationTreeForm.Instance.ManuHikiateForTreeNode((SlipTable)MainData);
					Close();
				}
				return;
			}

			// 工程、明細でフォーカスを待たせて
			LinkedEdt.SetFocus();

			string pVendor;

			// 受入入力用
			if (LinkedEdt.dataHost != null)
			{
				// オンリーキャンセル明細で、この子番号の受入済み品を取り消さない方法はない
				//		（間接、自家経費、労務費の置き換えで上書きされないのに、この子番号の受入済み品を
				//		取り消すとしたら、おかしいので、オンリーキャンセル明細はここで不許可とする。）
				if (MainData.BatchNumber != 0)
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(31022));
					return;
				}

				// With no current grid row, a new one is added so the copy has a target.
				if (LinkedEdt.dataHost.Grid.CurrentRow == null)
					LinkedEdt.dataHost.On_nvAdd_Click(null, null);

				List<string> lDtCols = new List<string>();
				Dictionary<string, string> dicHenkanCol = null;
				// For ActInputForm every column except the listed keys is copied, with CODE
				// renamed to OYACODE, and OYACODE is made read-only. Other owners pass an empty
				// column list and no mapping.
				if (OwnerFrm == ActInputForm.Instance)
				{	// 通常受入
					OwnerFrm.SubDh.SetReadOnlyAndColor("OYACODE", true);
					foreach (DataColumn dc in MainData.Table.Columns)
					{
						if (TextExtensions.NotIn(dc.ColumnName, "PORDER", "PEDA", "WCODE", "CODE", "SEIBAN", "BEDA"))
							lDtCols.Add(dc.ColumnName);
					}
					// CODE → OYACODE
					dicHenkanCol = new Dictionary<string, string> { { "CODE", "OYACODE" } };
				}
				SqlHelper.CopyDt2Dt(MainData, LinkedEdt.dataHost.Database, lDtCols, false, dicHenkanCol, true, true);
				LinkedEdt.dataHost.MeisaiHyouji();

				if (TextExtensions.isNotNull(MainData.POrder))
				{
					// For PurchaseEntryForm, the owner's main grid is reloaded filtered to the
					// picked order and branch, and that pair is remembered in the statics.
					if (OwnerFrm == PurchaseEntryForm.Current)
					{
						string wh = "k.PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and k.PEDA=" + MainData.ProcessBranch + " ";
						LinkedEdt.dataHost.OwnerFrm.MainDh.GetSiboriData(wh, "", true);
						FoundPOrder = MainData.POrder;
						FoundPEda = MainData.ProcessBranch;
					}
					else if (OwnerFrm == AllocationPanel.Current)
					{
						// For AllocationPanel, the query loads slip rows that the allocation table
						// links to the picked order, limited to KBAN=0. The owner's original
						// filter is appended with "and" when it is not blank.
						string wh = "";
						if (TextExtensions.isNotNull(LinkedEdt.dataHost.OwnerFrm.MainDh.WhereOrgStr.Trim()))
							wh = " and " + LinkedEdt.dataHost.OwnerFrm.MainDh.WhereOrgStr + "";
						string sel = "select s.* from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl + " h\r\n where h.PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and h.PEDA=" + MainData.ProcessBranch + " and s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.KBAN=0" + wh;
						LinkedEdt.dataHost.OwnerFrm.MainDh.GetData(sel);
					}
					else if (OwnerFrm == ReplacementForm.Instance && LinkedEdt.dataHost.GridPanel == null)
					{
						// For ReplacementForm without a grid panel, its header fields are filled
						// from the host record, which already holds the copied values.
						ReplacementForm.Instance.EditPOrder._StrVal = LinkedEdt.dataHost.Database.POrder;
						ReplacementForm.Instance.EditPEda._StrVal = UiMessages.ConvS(LinkedEdt.dataHost.Database.ProcessBranch);
						ReplacementForm.Instance.EditOyaCode._StrVal = LinkedEdt.dataHost.Database.Code;
						ReplacementForm.Instance.SubDh.Dict["OYANAME"]._StrVal = SqlHelper.GetName(LinkedEdt.dataHost.Database.Code);
						ReplacementForm.Instance.EditNDate._StrVal = UiMessages.ShowDateFormat(LinkedEdt.dataHost.Database.NDate);
						ReplacementForm.Instance.EditKEda.SetFocus();
					}
				}
			}
			else
			{
				SetValue();
			}
			// The vendor is captured before the possible Close. The block below runs whether or
			// not the form closed.
			pVendor = MainData.Vendor;

			if (SystemSettings.SearchFrmDousa == 0)
				Close();
			{
				if (TextExtensions.In(OwnerFrm, InputForm.Current, InputMainForm.Instance, InputForm2.Instance, ASingForm.Instance))
				{
					MasterChecker.dVendor = pVendor;
				}
			}
		}

		/// ツリー表示クリック
		void TVSeiban_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (TVSeiban.SelectedNode != null && TVSeiban.SelectedNode.Tag != null)
			{
				string v_porder = (string)TVSeiban.SelectedNode.Tag;
				// CutStr splits the "POrder,Branch" tag; the two parts are then passed to Locate
				// for the PORDER,PEDA columns. When no row is found, a message is shown.
				string v_peda = UiMessages.CutStr(ref v_porder);
				if (!MainDh.Grid.Locate("PORDER,PEDA", v_peda, v_porder))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(33555));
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

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.TVSeiban = new System.Windows.Forms.TreeView();
			this.TabCntSeiban = new System.Windows.Forms.TabControl();
			this.TabSlip = new System.Windows.Forms.TabPage();
			this.TabTV = new System.Windows.Forms.TabPage();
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
			this.TabCntSeiban.SuspendLayout();
			this.TabTV.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// TVSeiban
			// 
			this.TVSeiban.BackColor = System.Drawing.SystemColors.Window;
			this.TVSeiban.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TVSeiban.Location = new System.Drawing.Point(3, 3);
			this.TVSeiban.Name = "TVSeiban";
			this.TVSeiban.Size = new System.Drawing.Size(186, 68);
			this.TVSeiban.TabIndex = 41;
			this.TVSeiban.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TVSeiban_AfterSelect);
			// 
			// TabCntSeiban
			// 
			this.TabCntSeiban.Controls.Add(this.TabSlip);
			this.TabCntSeiban.Controls.Add(this.TabTV);
			this.TabCntSeiban.Location = new System.Drawing.Point(404, 381);
			this.TabCntSeiban.Name = "TabCntSeiban";
			this.TabCntSeiban.SelectedIndex = 0;
			this.TabCntSeiban.Size = new System.Drawing.Size(200, 100);
			this.TabCntSeiban.TabIndex = 42;
			this.TabCntSeiban.Visible = false;
			// 
			// TabSlip
			// 
			this.TabSlip.Location = new System.Drawing.Point(4, 22);
			this.TabSlip.Name = "TabSlip";
			this.TabSlip.Padding = new System.Windows.Forms.Padding(3);
			this.TabSlip.Size = new System.Drawing.Size(192, 74);
			this.TabSlip.TabIndex = 1;
			this.TabSlip.Text = MessageTranslator.TransMsg(19252);
			this.TabSlip.UseVisualStyleBackColor = true;
			// 
			// TabTV
			// 
			this.TabTV.Controls.Add(this.TVSeiban);
			this.TabTV.Location = new System.Drawing.Point(4, 22);
			this.TabTV.Name = "TabTV";
			this.TabTV.Padding = new System.Windows.Forms.Padding(3);
			this.TabTV.Size = new System.Drawing.Size(192, 74);
			this.TabTV.TabIndex = 0;
			this.TabTV.Text = MessageTranslator.TransMsg(33556);
			this.TabTV.UseVisualStyleBackColor = true;
			// 
			// SlipTreeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1003, 640);
			this.Controls.Add(this.TabCntSeiban);
			this.Name = "SSlip";
			this.Text = "SSlip";
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.TabCntSeiban, 0);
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
			this.TabCntSeiban.ResumeLayout(false);
			this.TabTV.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		/// <summary>
		/// Exposes the form's type through a static field.
		/// </summary>
		public static System.Type SlipTreeFormType = typeof(SlipTreeForm);
	}

	/// <summary>
	/// Like SectionFormLib, this adds nothing to SharedServices; its constructor only gives the
	/// form a distinct Lib instance.
	/// </summary>
	public class SlipTreeFormLib : SharedServices
	{ public SlipTreeFormLib()
		{}
	}
}

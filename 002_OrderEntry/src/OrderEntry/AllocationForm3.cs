/*
 * Search form whose apply button turns the selected rows into new records on the form that opened
 * it. When it is opened from the allocation panel's navi button, each selected item becomes a
 * child slip under the panel's parent slip. That slip's quantity, dates, order number and tax are
 * derived from the parent, and SetHiki adds an allocation record when DoSeiban is 0. When it is
 * opened from the project edit form's navi button, each row is copied into a new project row. Each
 * processed row has its own transaction, and the first failure stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	///<summary>
	///STank
	///</summary>
	public	class	AllocationForm3	:	SearchForm
	{
		public	AllocationFormLibrary FrmLib;

		public static AllocationForm3 Current;
		
		public static System.Type FormType = typeof(AllocationForm3);

		/// <summary>
		/// Created on the first allocation run and reused by later clicks on this form; it supplies
		/// the slip dates.
		/// </summary>
		private AlneNix.AllocationManager akih;
		
		/// <summary>
		/// Lays out the designer controls first, then installs this form's library as Lib.
		/// </summary>
		public	AllocationForm3() : base()
		{
			InitializeComponent();
			FrmLib = new AllocationFormLibrary();
			Lib = FrmLib;
		}

		/// <summary>
		/// Does nothing without an owner form or a current record, or when
		/// IsEfldSearchFormThenSetValue has already handled the click; new records are written into
		/// the owner's active data host, not this form's.
		/// </summary>
		public	override	void	On_BtnTekiyou_Click(object sender, System.EventArgs e)
		{
			if (OwnerFrm == null) return;
			if (MainData.ExistRecord == false) return;
				if (IsEfldSearchFormThenSetValue() == true) return;
			
			List<int> sel = ActiveDh.SelectedList(1);
			OrderEntry.DataHouseControl dh = OwnerFrm.ActiveDh;
			new SlipProcessor(SystemSettings);
			TPrtsMemoryRc PrtsData = new TPrtsMemoryRc(); PrtsData.Clear();
			ItemTable ItemData = new ItemTable();
			TItemMemoryRc ItemRc = new TItemMemoryRc();
			string Bumo0, Bumo, PDate;
			string Bumo2 = "";
			
			if (AllocationPanel.Current != null
			 && OwnerFrm== AllocationPanel.Current
			 && LinkedBtn == OrderEntry.AllocationPanel.Current.BtnKoNavi)
				{
					TSlipRc SlipRc = new TSlipRc();
					// The parent slip needs an order number, and a parent whose ActualQuantity is
					// above zero is refused, so children are only added while that quantity is
					// zero.
					if (OwnerFrm.SubData.POrder.isNotNull())
						{
							SlipRc = ((SlipTable)OwnerFrm.SubData).All;
							if (OwnerFrm.SubData.ActualQuantity > 0)
								{
									this.UiMessages.MsgS(MessageTranslator.TransMsg(33550)+ "\r\n" + MessageTranslator.TransMsg(31017), null);
									return;
								}
						}
					else
						{
							UiMessages.MsgS(MessageTranslator.TransMsg(41648), null);
							return;
						}
										
					string POrder = SlipRc.POrder;
					int PEda = SlipRc.PEda;
					string Ban;
					string OpCode = SlipRc.Code;
					// Declining the confirmation, which shows the parent's order, branch, code and
					// the selected row count, ends the click with nothing changed.
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(31011) + "\r\n"
					              + MessageTranslator.TransMsg(352) + POrder + MessageTranslator.TransMsg(2) + PEda 
					              + MessageTranslator.TransMsg(15380) + OpCode  + MessageTranslator.TransMsg(31012)
					              + sel.Count
					              ) == false)
						return;
					// Runs exactly once; the break in the catch leaves only the inner foreach.
					do
						{
							
							int OyaCodeIdx = (int)SqlHelper.GetOyak(OpCode);
							
							if (akih == null)
								akih = new AlneNix.AllocationManager(SystemSettings);
							foreach (int r in sel)
								{
									MainData.CurrentIndex = r;
									Ban = MainData.Code;
									// Rows whose code equals the parent's, or whose GetOyak value
									// is below the parent's, are reported and skipped: with a
									// parent at 3, a child at 2 is rejected while a child at 3 or
									// 5 proceeds.
									if (OpCode == Ban)
								{
									UiMessages.MsgS(MessageTranslator.TransMsg(31013), null);
									continue;
								}
									if (OyaCodeIdx > (int)SqlHelper.GetOyak(Ban))
								{
									UiMessages.MsgS(MessageTranslator.TransMsg(31015), null);
									continue;
								}
									
									try
								{
									
									SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784), true);
									{
										// The section comes from the storage location when one is
										// set, otherwise from the row's Bumo; the item master is
										// then read for that code and section.
										if (MainData.Hokan.isNotNull())
											SqlHelper.GetBumoFromHokan(MainData.Code, MainData.Hokan , out Bumo0);
										else	Bumo0 = MainData.Bumo;
									}
									ItemData.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and BUMO=" + SqlHelper.MojiIns(Bumo0), false, null);
									// DoSeiban values other than 0 or 1 require read-write
									// permission on fcSeibanTenkai.
									if (MainData.DoSeiban.NotIn(new int[]{0,1}) && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSeibanTenkai) == false)
										AppStartup.Err.Exit(MessageTranslator.TransMsg(34352)+ "\r\n"
									            + MessageTranslator.TransMsg(34349));
									
									THikiRc HikiRc = new THikiRc();
									
									// Starts a new owner row unless the current one is already
									// Added, so each child gets its own record before MainData is
									// copied into it.
									if(dh.Database.DbState != System.Data.DataRowState.Added)
										{
											dh.On_nvAdd_Click(sender, e);
										}
									
									SqlHelper.CopyDt2Dt(MainData, dh.Database, null, false, null, true, true);
									SqlHelper.GetItemRc(MainData.Code, Bumo0, ref ItemRc, "", true);
									dh.Database.JCode = ItemRc.JCode;
									// Dates are computed from the parent's volume and PDate and
									// from the item's vendor, lead times and rounding; the outputs
									// named Bumo, Bumo2 and PDate are stored as YDate, PDate and
									// NDate below.
									akih.SetYPNDate(Bumo0, ItemData.Vendor, SlipRc.KVol, 
									                        SlipRc.PDate, ItemData.Lead, ItemData.Lead2, ItemData.PeriodCode, ItemData.TaniKouki, ItemData.DisplayRounding,
									                        out Bumo, out Bumo2, out PDate,
									                        false);
									
									// Order numbers for DoMultiplicity values in SikyuuSet are
									// built from the name of the row's section; all others use its
									// DesName.
									if (MainData.DoMultiplicity.In(AppGlobals.SikyuuSet))
										dh.Database.POrder = SqlHelper.GetNewPOrder(SqlHelper.GetDesName(MainData.Bumo), MainData.DoMultiplicity);
									else
										dh.Database.POrder = SqlHelper.GetNewPOrder(MainData.DesName, MainData.DoMultiplicity);
									// Quantity is taken from the parent slip, the same
									// volume used for the date calculation above.
									dh.Database.KeyVolume = SlipRc.KVol;
									dh.Database.KeyVolumeOriginal = dh.Database.KeyVolume;
									dh.Database.YDate = Bumo;
									dh.Database.PDate = Bumo2;
									dh.Database.NDate = PDate;
									dh.Database.ODate = dh.Database.NDate;
									dh.Database.Bumo = Bumo0;
									dh.Database.NextBumo = ItemData.NextBumo;
									if (dh.Database.Hokan.isNullBumo())
										dh.Database.Hokan = ItemData.Hokan;
									decimal Tax;
									
									// Date for the tax lookup. SearchTankDateHouhou 0 picks YDate
									// and 1 picks NDate. For 2, the vendor's section row is asked,
									// and its TANKSEARCHKU of 0 or 1 chooses the same way. Any
									// other setting, a missing field or another TANKSEARCHKU value
									// falls back to today's date.
									string SearchTankDateStr = "";
									if (SystemSettings.SearchTankDateHouhou == 0 && dh.Database.FieldExist("YDATE"))
										SearchTankDateStr = (string)dh.Database.YDate;
									else if (SystemSettings.SearchTankDateHouhou == 1 && dh.Database.FieldExist("NDATE"))
										SearchTankDateStr = (string)dh.Database.NDate;
									else if (SystemSettings.SearchTankDateHouhou == 2 && dh.Database.FieldExist("VENDOR"))
										{
											int inout = SqlHelper.GetInt("select TANKSEARCHKU from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(dh.Database.Vendor));
											if (inout == 0 && dh.Database.FieldExist("YDATE"))
											SearchTankDateStr = (string)dh.Database.YDate;
											else if (inout == 1 && dh.Database.FieldExist("NDATE"))
											SearchTankDateStr = (string)dh.Database.NDate;
											else SearchTankDateStr = AppGlobals.Today19S;
										}
									else SearchTankDateStr = AppGlobals.Today19S;

									// Tax on the row's price at the new quantity, dated as chosen
									// above.
									SqlHelper.GetTax(MainData.Vendor, MainData.TaxClass, MainData.Price, dh.Database.KeyVolume, 0, MainData.TaxRate, SearchTankDateStr, out Tax, false);
									dh.Database.Tax = Tax;
									dh.Database.ApproveDate = "";
									if (dh.Database.VCode.isNull())
										dh.Database.VCode = MainData.Code;
									// Only DoSeiban 0 writes an allocation record linking the
									// child to the parent slip.
									if (MainData.DoSeiban.In(new int[]{0}))
										SetHiki(ItemData, HikiRc, SlipRc, Bumo0); //引当て情報を更新する
									
									dh.DataKoushin();
									dh.MeisaiHyouji();
									
									SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
									}
								catch (Exception ex)
								{
									// Rolls back through RBTransErr and abandons the remaining
									// selected rows; rows whose transaction already ended are not
									// revisited.
									SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784), ex);
									break;
								}
									}
						}
					while(false);
				}
			else if (ProjectEditForm.Instance != null
			      && OwnerFrm == OrderEntry.ProjectEditForm.Instance
			      && LinkedBtn == OrderEntry.ProjectEditForm.Instance.BtnKoNavi)
				{
					TProjRc ProjData =new TProjRc();
					new SectionTable(); //use
					// Project branch: the project navi data must carry a Seiban, otherwise a
					// message is shown and nothing is added.
					if ( ProjectEditForm.Instance.ProjNaviData.Seiban.isNotNull())
						{
							ProjData = ProjectEditForm.Instance.ProjNaviData.All;
						}
					else
						{
							UiMessages.MsgS(MessageTranslator.TransMsg(33480), null);
							return;
						}
					ProjectEditForm.Instance.GetKahi();
					// PDate falls back to NDate; if both are empty the click ends with a message.
					if (ProjData.PDate.isNull()) ProjData.PDate = ProjData.NDate;
					if (ProjData.PDate.isNull())
						{
							UiMessages.MsgS(MessageTranslator.TransMsg(33840), null);
							return;
						}
				
					// Unlike the slip branch, the copy and SetProjFromMaster run before
					// BeginTrans, so only the save and the display are inside the transaction.
					foreach (int r in sel)
						{
							MainData.CurrentIndex = r;
							if(dh.Database.DbState != System.Data.DataRowState.Added)
								{
									dh.On_nvAdd_Click(sender, e);
								}
							
							SqlHelper.CopyDt2Dt(MainData, dh.Database, null, false, null, true, true);
							((ProjectEditForm)OwnerFrm).SetProjFromMaster(MainData, ProjData, dh.Database as ProjectTable, false);
							
							try
						{
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784), true);
							// fromSItem is true during the save only when more than one row was
							// selected, and it is reset after the display.
							ProjectEditForm.Instance.fromSItem = sel.Count > 1;
							dh.DataKoushin();
							dh.MeisaiHyouji();
							ProjectEditForm.Instance.fromSItem = false;
							SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
						}
							catch (Exception ex)
							{
								SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784), ex);
								break;
							}
						}
				}
			// Closes only when SearchFrmDousa is 0; the early returns above leave the form open.
			if(SystemSettings.SearchFrmDousa == 0)
				Close();
		}
		/// <summary>
		/// Builds and inserts one allocation record linking the current MainData item to the parent
		/// slip OyaSlipRc under section Bumo. Its quantity is read from the owner's active data
		/// host, so it must run after KeyVolume has been set there.
		/// </summary>
		public	void	SetHiki(ItemTable ItemData,THikiRc HikiRc,TSlipRc OyaSlipRc,string Bumo)
		{
			HikiRc.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
			HikiRc.Code = MainData.Code;
			HikiRc.POrder = OyaSlipRc.POrder;
			HikiRc.PEda = OyaSlipRc.PEda;
			HikiRc.KVol = this.OwnerFrm.ActiveDh.Database.KeyVolume;
			HikiRc.OyaCode = OyaSlipRc.Code;
			HikiRc.Bumo = Bumo;
			// The storage location and the next section are looked up from the item, the section,
			// the parent and the multiplicity rather than copied.
			HikiRc.Hokan = SqlHelper.GetHikiHokan(MainData.Code, Bumo, ItemData.Hokan, OyaSlipRc.Code, OyaSlipRc.Bumo,
			                              MainData.DoMultiplicity, OyaSlipRc.Hand);
			HikiRc.NextBumo = SqlHelper.GetNextBumo(MainData.Code, OyaSlipRc.Bumo, MainData.DoMultiplicity);
			HikiRc.Opt = OyaSlipRc.Opt;
			HikiRc.PickVol = 0;
			HikiRc.PDate = OyaSlipRc.PDate;
			HikiRc.NDate = OyaSlipRc.NDate;
			HikiRc.TJitu = 0;
			HikiRc.IDate = "";
			// For a parent with KoutHiki 1 and a JCode, WCode comes from the slip row of the same
			// order and branch with the smallest KBAN among rows passing the NotEqOrNull filter;
			// otherwise the parent's WCode is copied.
			if (OyaSlipRc.KoutHiki == 1 && OyaSlipRc.JCode.isNotNull())
				HikiRc.WCode = SqlHelper.GetStr("Select WCODE from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda) + " and "
                        + "KBAN=(Select Min(KBAN) from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda)
                        + " and " + AppStartup.LedgerDb.NotEqOrNull("KBAN", "0") + " )" );
			else
				HikiRc.WCode = OyaSlipRc.WCode;
			HikiRc.Hand = OyaSlipRc.Hand;
			HikiRc.fromPS = "";
			HikiRc.Note = "";
			HikiRc.PSumi = "";
			HikiRc.DoFukusuu = MainData.DoMultiplicity;
			HikiRc.DoSeiban = MainData.DoSeiban;
			HikiRc.SeibHku = MainData.ProductionClass;
			HikiRc.DoRirekiKo = MainData.DoRirekiKo;
			HikiRc.HikiKu = ItemData.HikiKu;
			HikiRc.PickKu = ItemData.PickKu;
			HikiRc.iBun = 0;
			HikiRc.fromPS = "";
			
		new HikiTable().Insert(HikiRc, TDMode.New, true, false, false);
		}

		#region windows generated code
    private System.ComponentModel.IContainer components = null;
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region generated
    /// <summary>
    /// Suspends layout, reorders the inherited panels' children, sets the size and the name STank,
    /// then resumes layout.
    /// </summary>
    private void InitializeComponent()
    {
        this.DPanelSQL.SuspendLayout();
        this.TabCntMain.SuspendLayout();
        this.TabMain.SuspendLayout();
        this.TabSub.SuspendLayout();
        this.DPnlTrans.SuspendLayout();
        this.BatchPanel.SuspendLayout();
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
        // STank
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.ClientSize = new System.Drawing.Size(1017, 640);
        this.Name = "STank";
        this.Controls.SetChildIndex(this.SplitBase, 0);
        this.Controls.SetChildIndex(this.DPnl10Key, 0);
        this.Controls.SetChildIndex(this.DPnlCale, 0);
        this.Controls.SetChildIndex(this.DockPanelCondition, 0);
        this.Controls.SetChildIndex(this.BatchPanel, 0);
        this.Controls.SetChildIndex(this.PnlHeader, 0);
        this.Controls.SetChildIndex(this.DPanelSQL, 0);
        this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
        this.Controls.SetChildIndex(this.DPnlTrans, 0);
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
        ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #endregion
	}
}

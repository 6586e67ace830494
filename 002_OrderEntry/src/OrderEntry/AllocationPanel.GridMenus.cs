/*
 * Drives the allocation panel's grids and menus. It swaps the pull-down lists of two editors by
 * slip state, opens linked forms, and recomputes amount, time and tax cells for each grid row. It
 * runs three bulk update actions through SlipProcessor.Kousin, cancels selected orders one
 * transaction per row, and builds the list filter from check boxes. ActiveDh and ActivePnl come
 * from SetActiveDh. OrgSlipRc is cleared when rows are added, refilled on row enter and reloaded
 * for each row in CancelOrders. AllocationHandler.MentRcList collects work during CancelOrders,
 * and its finally block uses that list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;

namespace OrderEntry
{
public partial class AllocationPanel:DataEntryForm
{
	void ResetPullDown(Object sender,EventArgs e)
	{	object cc=primaryEditor.EditDbCmb0.SelectedValue;
		// Precedence makes this (!(DoSeiban is 2 and PSumi empty) and PSumi is not "N") or nothing
		// is selected. The list is kept only when a value is selected and either DoSeiban is 2
		// with PSumi empty, or PSumi is "N". DoSeiban 1 with PSumi "P" clears it; DoSeiban 1 with
		// PSumi "N" keeps it.
		if(!(TextExtensions.In(MainData.DoSeiban,2)&&MainData.PSumi=="")&&MainData.PSumi!="N"||cc==null)
		{	primaryEditor._PullDownList="";
			return;
		}
		primaryEditor._PullDownList=AlneNix.MessageTranslator.TransMsg(38932);
		// Sets back the value read before the list was replaced, so the current choice survives
		// the swap.
		primaryEditor.EditDbCmb0.SelectedValue=cc;
	}
	/// <summary>
	/// Uses the same guard as ResetPullDown, but leaves the list as it is when the guard fails
	/// instead of blanking it.
	/// </summary>
	void RefreshPullDown(Object sender,EventArgs e)
	{	object cc=primaryEditor.EditDbCmb0.SelectedValue;
		if(!(TextExtensions.In(MainData.DoSeiban,2)&&MainData.PSumi=="")&&MainData.PSumi!="N"||cc==null)
		{	return;
		}
		string cd=AlneNix.AppGlobals.DDListPsumi;
		// CutStr rewrites only the local copy through ref. The shared AppGlobals.DDListPsumi
		// string is not changed, since strings are immutable.
		UiMessages.CutStr("=",ref cd,false);
		primaryEditor._PullDownList=cd;
		primaryEditor.EditDbCmb0.SelectedValue=cc;
	}
	/// <summary>
	/// Does the same as ResetPullDown for psumiInfoEdit, with a different translated list.
	/// </summary>
	void ResetSubPullDown(Object sender,EventArgs e)
	{	object cc=psumiInfoEdit.EditDbCmb0.SelectedValue;
		if(!(TextExtensions.In(MainData.DoSeiban,2)&&MainData.PSumi=="")&&MainData.PSumi!="N"||cc==null)
		{	psumiInfoEdit._PullDownList="";
			return;
		}
		psumiInfoEdit._PullDownList=AlneNix.MessageTranslator.TransMsg(35794);
		psumiInfoEdit.EditDbCmb0.SelectedValue=cc;
	}
	/// <summary>
	/// Does the same as RefreshPullDown for psumiInfoEdit.
	/// </summary>
	void RefreshSubPullDown(Object sender,EventArgs e)
	{	object cc=psumiInfoEdit.EditDbCmb0.SelectedValue;
		if(!(TextExtensions.In(MainData.DoSeiban,2)&&MainData.PSumi=="")&&MainData.PSumi!="N"||cc==null)
		{	return;
		}
		string cd=AlneNix.AppGlobals.DDListPsumi;
		UiMessages.CutStr("=",ref cd,false);
		psumiInfoEdit._PullDownList=cd;
		psumiInfoEdit.EditDbCmb0.SelectedValue=cc;
	}
	/// <summary>
	/// Clears the list first, so base.MakeObjFuncList sees only the upper-cased ObjectSource name.
	/// </summary>
	protected override void MakeObjFuncList()
	{	EachFrmGeneralBarList.Clear();
		EachFrmGeneralBarList.Add(ObjectSource.Name.ToUpper());
		base.MakeObjFuncList();
	}
	/// <summary>
	/// BtnKoTank opens AllocationForm3, BtnDirect opens ApplyOrderForm, and any other sender opens
	/// SItemForm. The form's Current/Instance is read only after FormShow. Each form then links
	/// BtnKoNavi back to this panel.
	/// </summary>
	void OnLinkButtonClick(Object sender,EventArgs e)
	{	if(sender==BtnKoTank)
		{	ClickInvoker.FormShow(AllocationForm3.FormType,null,"",AlneNix.AppStartup.FileLib.fcSTank,null);
			AllocationForm3.Current.BringToFront();
			AllocationForm3.Current.SetLinkedBtn(BtnKoNavi,this,true);
		}
		else if(sender==BtnDirect)
		{	ClickInvoker.FormShow(ApplyOrderForm.FormType,null,"",AlneNix.AppStartup.FileLib.fcSJika,null);
			ApplyOrderForm.Instance.BringToFront();
			ApplyOrderForm.Instance.SetLinkedBtn(BtnKoNavi,this,true);
		}
		else
		{	ClickInvoker.FormShow(SItemForm.FormType,null,"",AlneNix.AppStartup.FileLib.fcSItem,null);
			SItemForm.Instance.BringToFront();
			SItemForm.Instance.SetLinkedBtn(BtnKoNavi,this,true);
		}
	}
	void OnAddButtonClick(Object sender,EventArgs e)
	{	ClickInvoker.Click((ToolStripItem)BtnAdd00,true);
	}
	/// <summary>
	/// Drops the stored slip snapshot so freshly added rows are not paired with a previous row's
	/// record.
	/// </summary>
	void OnRowsAdded(Object sender,DataGridViewRowsAddedEventArgs e)
	{	OrgSlipRc.Clear();
	}
	/// <summary>
	/// Base picks first. Only the three known tabs override ActiveDh and ActivePnl, so any other
	/// tab keeps the base choice.
	/// </summary>
	public override void SetActiveDh()
	{	base.SetActiveDh();
		if(TabCntMain.SelectedTab==ProductTab)
		{	ActiveDh=ProdDh;
			ActivePnl=ProductPanel;
		}
		else if(TabCntMain.SelectedTab==MaterialTab)
		{	ActiveDh=MateDh;
			ActivePnl=MaterialPanel;
		}
		else if(TabCntMain.SelectedTab==InformationTab)
		{	ActiveDh=InfoDh;
			ActivePnl=InformationPanel;
		}
	}
	/// <summary>
	/// Closes the slip edit panel whenever the navigation panel is shown. The snapshot is skipped
	/// while ActiveDh.StartEvent is false. Load errors are shown, not rethrown.
	/// </summary>
	public override void On_g_RowEnter(DataHouseControl Dh,DataGridViewCellEventArgs e)
	{	if(NaviPanelVisible.Visible)
		{	ShowSlipEditPanel(false);
		}
		if(!ActiveDh.StartEvent)
		{	return;
		}
		try
		{	SetMentRc(ref OrgSlipRc);
		}
		catch(Exception E)
		{	AppStartup.Err.Show("●",E);
		}
	}
	/// <summary>
	/// Reloads the record from MainData's current row, not from ActiveData.
	/// </summary>
	public void SetMentRc(ref AlneNix.TSlipRc SlipRc)
	{	SlipRc=SlipTable.GetAll(MainData, false);
	}
	/// <summary>
	/// Walks grid rows from StartRow up to LastRow, excluding LastRow, and maps each to its data
	/// row i. Each value is written to the grid, or to ActiveDh.Grid when g lacks the column, and
	/// also into the table itself.
	/// </summary>
	public override void On_CalcFields(OrderGrid g,int StartRow,int LastRow,DataRowEditor Db)
	{	base.On_CalcFields(g,StartRow,LastRow,Db);
		for(int r=StartRow;r<LastRow;r++)
		{	ClickInvoker.SetNoSeibanRowColor(g,Db,r);
			int i=g.GetDtRowIndex(r);
			// The state before any writes, checked at the end of the loop.
			System.Data.DataRowState OrgRowState=Db.Table.Rows[i].RowState;
			// A non-zero KBAN gives JCODE read-only colours; otherwise WCODE gets them. The
			// background is set only on rows where Odd is false, and the fore colour on every row.
			if(UiMessages.ConvI(Db.GetInt("KBAN",i))!=0)
			{	if(g.GridExist("JCODE"))
				{	if(!UiMessages.Odd(r))
					{	g["JCODE",r].Style.BackColor=AlneNix.AppGlobals.NoFixReadOnlyColor;
					}
					g["JCODE",r].Style.ForeColor=AlneNix.AppGlobals.ReadOnlyForeColor;
				}
			}
			else
			{	if(g.GridExist("WCODE"))
				{	if(!UiMessages.Odd(r))
					{	g["WCODE",r].Style.BackColor=AlneNix.AppGlobals.NoFixReadOnlyColor;
					}
					g["WCODE",r].Style.ForeColor=AlneNix.AppGlobals.ReadOnlyForeColor;
				}
			}
			// PSUMI is shown read-only once it holds anything other than "" or "N".
			if(g.GridExist("PSUMI")&&TextExtensions.NotIn(UiMessages.ConvS(Db.GetStr("PSUMI",i),false),"","N"))
			{	if(!UiMessages.Odd(r))
				{	g["PSUMI",r].Style.BackColor=AlneNix.AppGlobals.NoFixReadOnlyColor;
				}
				g["PSUMI",r].Style.ForeColor=AlneNix.AppGlobals.ReadOnlyForeColor;
			}
			// The amount is KVOL times PRICE, passed through CF45_Sect with PeriodGaku and VENDOR.
			// For example, KVOL 3 and PRICE 1.5 give 4.5 before CF45_Sect.
			if(g.GridExist("HACHUUGAKU"))
			{	g.SetGrid("HACHUUGAKU",r
					,UiMessages.CF45_Sect
						(UiMessages.ConvD(Db.GetDcm("KVOL",i))*UiMessages.ConvD(Db.GetDcm("PRICE",i))
						,SystemSettings.PeriodGaku,UiMessages.ConvS(Db.GetStr("VENDOR",i),false)));
			}
			else if(ActiveDh.Grid.GridExist("HACHUUGAKU"))
			{	ActiveDh.Grid.SetGrid("HACHUUGAKU",r
					,UiMessages.CF45_Sect
						(UiMessages.ConvD(Db.GetDcm("KVOL",i))*UiMessages.ConvD(Db.GetDcm("PRICE",i))
						,SystemSettings.PeriodGaku,UiMessages.ConvS(Db.GetStr("VENDOR",i),false)));
			}
			// DTIME plus KVOL times STIME. For example, DTIME 10, KVOL 4 and STIME 2.5 give 20.
			if(g.GridExist("STIMEVOL"))
			{	g.SetGrid("STIMEVOL",r
					,UiMessages.ConvD(Db.GetDcm("DTIME",i))
						+UiMessages.ConvD(Db.GetDcm("KVOL",i))*UiMessages.ConvD(Db.GetDcm("STIME",i)));
			}
			else if(ActiveDh.Grid.GridExist("STIMEVOL"))
			{	ActiveDh.Grid.SetGrid("STIMEVOL",r
					,UiMessages.ConvD(Db.GetDcm("DTIME",i))
						+UiMessages.ConvD(Db.GetDcm("KVOL",i))*UiMessages.ConvD(Db.GetDcm("STIME",i)));
			}
			// Recomputed here so the table's TAXGAKU below does not depend on whether a grid has
			// the column.
			decimal HACHUUGAKU=UiMessages.CF45_Sect
						(UiMessages.ConvD(Db.GetDcm("KVOL",i))*UiMessages.ConvD(Db.GetDcm("PRICE",i))
						,SystemSettings.PeriodGaku,UiMessages.ConvS(Db.GetStr("VENDOR",i),false));
			if(Db.FieldExist("HACHUUGAKU"))
			{	Db.SetVal("HACHUUGAKU",HACHUUGAKU,i);
			}
			if(Db.FieldExist("STIMEVOL"))
			{	Db.SetVal
					("STIMEVOL"
					,UiMessages.ConvD(Db.GetDcm("DTIME",i))+UiMessages.ConvD(Db.GetDcm("KVOL",i))*UiMessages.ConvD(Db.GetDcm("STIME",i))
					,i);
			}
			// SearchTankDateHouhou 0 uses YDATE and 1 uses NDATE. Setting 2 reads TANKSEARCHKU for
			// the row's VENDOR, with the same 0/1 meaning. Every other case, including a missing
			// field, falls back to Today19S.
			string TankDate="";
			if(SystemSettings.SearchTankDateHouhou==0&&Db.FieldExist("YDATE"))
			{	TankDate=Db.GetStr("YDATE",i);
			}
			else if(SystemSettings.SearchTankDateHouhou==1&&Db.FieldExist("NDATE"))
			{	TankDate=Db.GetStr("NDATE",i);
			}
			else if(SystemSettings.SearchTankDateHouhou==2&&Db.FieldExist("VENDOR"))
			{	int SearchTankDateHouhou2=SqlHelper.GetInt("select TANKSEARCHKU from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.QuoteValue(Db.GetStr("VENDOR",i)));
				if(SearchTankDateHouhou2==0&&Db.FieldExist("YDATE"))
				{	TankDate=Db.GetStr("YDATE",i);
				}
				else if(SearchTankDateHouhou2==1&&Db.FieldExist("NDATE"))
				{	TankDate=Db.GetStr("NDATE",i);
				}
				else
				{	TankDate=AlneNix.AppGlobals.Today19S;
				}
			}
			else
			{	TankDate=AlneNix.AppGlobals.Today19S;
			}
			// The grid amount written just above is converted by CurrVendorGF45 for the vendor and
			// TankDate, TAX is added, and the sum goes through CF45_Sect.
			if(g.GridExist("HACHUUGAKU")&&g.GridExist("TAXGAKU"))
			{	decimal CurrHachuugaku=UiMessages.CurrVendorGF45(g.GetGridDcm("HACHUUGAKU",r),Db.GetStr("VENDOR",i),TankDate);
				g.SetGrid("TAXGAKU",r
					,UiMessages.CF45_Sect
						(CurrHachuugaku
							+UiMessages.ConvD(Db.GetDcm("TAX",i))
						,SystemSettings.PeriodGaku,UiMessages.ConvS(Db.GetStr("VENDOR",i),false)));
			}
			else if(ActiveDh.Grid.GridExist("HACHUUGAKU")&&ActiveDh.Grid.GridExist("TAXGAKU"))
			{	decimal CurrHachuugaku=UiMessages.CurrVendorGF45(ActiveDh.Grid.GetGridDcm("HACHUUGAKU",r),Db.GetStr("VENDOR",i),TankDate);
				ActiveDh.Grid.SetGrid("TAXGAKU",r
					,UiMessages.CF45_Sect
						(CurrHachuugaku
								+UiMessages.ConvD(Db.GetDcm("TAX",i))
						,SystemSettings.PeriodGaku,UiMessages.ConvS(Db.GetStr("VENDOR",i),false)));
			}
			// Uses the local HACHUUGAKU rather than a grid cell, so the table value is computed
			// even when no grid shows the column.
			if(Db.FieldExist("TAXGAKU"))
			{	decimal CurrHachuugaku=UiMessages.CurrVendorGF45(HACHUUGAKU,Db.GetStr("VENDOR",i),TankDate);
				Db.SetVal("TAXGAKU",UiMessages.CF45_Sect(CurrHachuugaku+UiMessages.ConvD(Db.GetDcm("TAX",i)),SystemSettings.PeriodGaku,UiMessages.ConvS(Db.GetStr("VENDOR",i),false)),i);
			}
			// A row that was Unchanged before these writes is accepted again, so the computed
			// columns alone do not leave it flagged as Modified.
			if(TextExtensions.In(OrgRowState,System.Data.DataRowState.Unchanged)
				&&TextExtensions.In(Db.Table.Rows[i].RowState,System.Data.DataRowState.Modified))
			{	Db.Table.Rows[i].AcceptChanges();
			}
		}
	}

	/// <summary>
	/// Reloads MainDh limited to rows with no DDATE and YDATE on or before today, within
	/// WhereActStr. It checks approval keys, then runs Kousin with "P" on all loaded rows inside
	/// one transaction.
	/// </summary>
	public void MenuKousinnTrm_Click(Object sender,EventArgs e)
	{	if(!MainData.ExistRecord)
		{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30759));
			return;
		}
		if(!UiMessages.MsgDlg
			(AlneNix.MessageTranslator.TransMsg(30760)+"\r\n"
			+AlneNix.MessageTranslator.TransMsg(30761)))
		{	return;
		}
		try
		{	string FilterStr=SqlHelper.IsNull("s.DDATE",false)+" and s.YDATE<="+SqlHelper.QuoteValue(AlneNix.AppGlobals.Today19S);
			FilterStr=SqlHelper.BetweenAnd(MainDh.WhereActStr,FilterStr);
			MainDh.GetData(MainDh.SelectOrgStr,MainDh.FromOrgStr,FilterStr,MainDh.OrderByOrgStr,true);
			// The do/while below reads the first row without checking, so an empty reload must
			// stop here.
			if(!MainData.ExistRecord)
			{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30763));
				return;
			}
			int iSyounin=0;
			MainData.First();
			do
			{	if(MainData.DDate=="")
				{	iSyounin=SqlHelper.GetGku(MainData.Vendor,true);
					// A row is checked when one of three settings applies: DSyounin for GetGku 0
					// without "CONS" in DesName, DSyouninSyanai for GetGku 1, or DSyouninSikyu
					// with "CONS" present. Its stored ApproveKey must then match EncodeStr of
					// Code, Price, KeyVolume, NDate and Vendor, unless PSumi is "B" or "I" or the
					// key is empty.
					if(SystemSettings.DSyounin&&iSyounin==0&&MainData.DesName.IndexOf("CONS")==-1
						||SystemSettings.DSyouninSyanai&&iSyounin==1
						||SystemSettings.DSyouninSikyu&&MainData.DesName.IndexOf("CONS")>=0)
					{	if(TextExtensions.NotIn(MainData.PSumi,"B","I") && TextExtensions.isNotNull(MainData.ApproveKey)
							&& MainData.ApproveKey!=UiMessages.EncodeStr(MainData.Code+UiMessages.ConvS(MainData.Price,false)+UiMessages.ConvS(MainData.KeyVolume,false)+MainData.NDate+MainData.Vendor,5))
						{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46372)+"\r\n"
								+AlneNix.MessageTranslator.TransMsg(46373));
							// The first mismatch ends the action before BeginTrans, so nothing is
							// written.
							return;
						}
					}
				}
			} while(MainData.Next());
			SlipProcessor fq=new SlipProcessor(SystemSettings);
			SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30762),true);
			fq.Kousin(MainData,"P",null,true);
			SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30762));
			// Runs only after EndTrans. Any exception inside the try rolls the transaction back
			// through RBTransErr instead.
			Redisplay(0);
		}
		catch(Exception E)
		{	SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30762),E);
		}
	}
	/// <summary>
	/// Same as MenuKousinnTrm_Click, except that the reload filter only requires DDATE to be empty,
	/// with no YDATE limit.
	/// </summary>
	public void MenuKousinnAll_Click(Object sender,EventArgs e)
	{	if(!MainData.ExistRecord)
		{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30759));
			return;
		}
		if(!UiMessages.MsgDlg
			(AlneNix.MessageTranslator.TransMsg(30760)+"\r\n"
			+AlneNix.MessageTranslator.TransMsg(30761)))
		{	return;
		}
		try
		{	string FilterStr=SqlHelper.IsNull("s.DDATE",false);
			FilterStr=SqlHelper.BetweenAnd(MainDh.WhereActStr,FilterStr);
			MainDh.GetData(MainDh.SelectOrgStr,MainDh.FromOrgStr,FilterStr,MainDh.OrderByOrgStr,true);
			if(!MainData.ExistRecord)
			{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30763));
				return;
			}
			int iSyounin=0;
			MainData.First();
			do
			{	if(MainData.DDate=="")
				{	iSyounin=SqlHelper.GetGku(MainData.Vendor,true);
					if(SystemSettings.DSyounin&&iSyounin==0&&MainData.DesName.IndexOf("CONS")==-1
						||SystemSettings.DSyouninSyanai&&iSyounin==1
						||SystemSettings.DSyouninSikyu&&MainData.DesName.IndexOf("CONS")>=0)
					{	if(TextExtensions.NotIn(MainData.PSumi,"B","I") && TextExtensions.isNotNull(MainData.ApproveKey)
							&& MainData.ApproveKey!=UiMessages.EncodeStr(MainData.Code+UiMessages.ConvS(MainData.Price,false)+UiMessages.ConvS(MainData.KeyVolume,false)+MainData.NDate+MainData.Vendor,5))
						{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46372)+"\r\n"
								+AlneNix.MessageTranslator.TransMsg(46373));
							return;
						}
					}
				}
			} while(MainData.Next());
			SlipProcessor fq=new SlipProcessor(SystemSettings);
			SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30762),true);
			fq.Kousin(MainData,"P",null,true);
			SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30762));
			Redisplay(0);
		}
		catch(Exception E)
		{	SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30762),E);
		}
	}
	/// <summary>
	/// Works on rows the user picks in MsgDlgDh. A null list means the dialog was cancelled.
	/// MainData is not reloaded here.
	/// </summary>
	public void MenuKousinn_Click(Object sender,EventArgs e)
	{	if(!MainData.ExistRecord)
		{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30759));
			return;
		}
		List <int> Crnts=ClickInvoker.MsgDlgDh(MainDh,AlneNix.MessageTranslator.TransMsg(30762),false);
		if(Crnts==null)
		{	return;
		}
		if(!UiMessages.MsgDlg
			(AlneNix.MessageTranslator.TransMsg(30760)+"\r\n"
			+AlneNix.MessageTranslator.TransMsg(30761)))
		{	return;
		}
		try
		{	int iSyounin=0;
			bool NoData=true;
			MainData.First();
			do
			{	if(Crnts.Contains(MainData.CurrentIndex)&&MainData.DDate=="")
				{	NoData=false;
					iSyounin=SqlHelper.GetGku(MainData.Vendor,true);
					if(SystemSettings.DSyounin&&iSyounin==0&&MainData.DesName.IndexOf("CONS")==-1
						||SystemSettings.DSyouninSyanai&&iSyounin==1
						||SystemSettings.DSyouninSikyu&&MainData.DesName.IndexOf("CONS")>=0)
					{	if(TextExtensions.NotIn(MainData.PSumi,"B","I") && TextExtensions.isNotNull(MainData.ApproveKey)
							&& MainData.ApproveKey!=UiMessages.EncodeStr(MainData.Code+UiMessages.ConvS(MainData.Price,false)+UiMessages.ConvS(MainData.KeyVolume,false)+MainData.NDate+MainData.Vendor,5))
						{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46372)+"\r\n"
								+AlneNix.MessageTranslator.TransMsg(46373));
							return;
						}
					}
				}
			} while(MainData.Next());
			if(NoData)
			{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30763));
				return;
			}
			SlipProcessor fq=new SlipProcessor(SystemSettings);
			SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30762),true);
			// Crnts limits Kousin to the picked rows, where the other two actions pass null.
			fq.Kousin(MainData,"P",Crnts,true);
			SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30762));
			Redisplay(0);
		}
		catch(Exception E)
		{	SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30762),E);
		}
	}
	/// <summary>
	/// Looks up ActiveData's current row in SlipTbl with the key built by ActiveDh.MakeWhereStr. If
	/// it is gone, the panel is redisplayed before Err.Exit reports POrder, ProcessBranch,
	/// BatchNumber and Code.
	/// </summary>
	private void CheckSlipExists()
	{	if(!SqlHelper.ExistsSQL("select CODE from "+AppStartup.SlipTbl+" "+ActiveDh.MakeWhereStr(ActiveData.Table.Rows[ActiveData.CurrentIndex],false)))
		{	Redisplay(0);
			AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(39990)
			 +"\r\n"+AlneNix.MessageTranslator.TransMsg(39948)+ActiveData.POrder+AlneNix.MessageTranslator.TransMsg(2)+ActiveData.ProcessBranch.ToString()+AlneNix.MessageTranslator.TransMsg(29915)+ActiveData.BatchNumber.ToString()+AlneNix.MessageTranslator.TransMsg(10)+ActiveData.Code);
		}
	}
	/// <summary>
	/// Validate pushes any pending cell edit first. Each target row then runs in its own
	/// transaction, from BeginTrans to EndTrans, so earlier rows stay committed when a later row is
	/// rolled back or stops the loop.
	/// </summary>
	void CancelOrders(Object sender,EventArgs e)
	{	Validate();
		if(ActiveData.RecordCount_Old<=0)
		{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698));
			return;
		}
		List<int> TgtList=ActiveDh.SelectedList(1,false,"PORDER");
		if(UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(32845)))
		{	bool CloesResult=false;
			try
			{	if(AllocationHandler==null)
				{	AllocationHandler=new AlneNix.AllocationManager(SystemSettings);
				}
				AllocationHandler.MentRcList.Clear();
				AlneNix.TSlipRc KSordRc=new AlneNix.TSlipRc();
				AlneNix.SlipTable OrgItemRec=new AlneNix.SlipTable();
				// KSordRc gets an order only while the navigation detail panel is visible. That
				// choice decides between the Hiki delete and the confirmation prompt below.
				if(PnlNaviMeisaiIsVisible(10))
				{	KSordRc.POrder=SubData.POrder;
					KSordRc.PEda=SubData.ProcessBranch;
				}
				AlneNix.DialogButton QBtn0=AlneNix.DialogButton.Cancel;
				AlneNix.DialogButton QBtn1=AlneNix.DialogButton.Cancel;
				foreach(int Crnt in TgtList)
				{	MainData.CurrentIndex=Crnt;
					// With several targets, a row with zero KeyVolume is skipped. With a single
					// target it ends the action with a message.
					if(MainData.KeyVolume==0)
					{	if(TgtList.Count!=1)
						{	continue;
						}
						UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30766)
							+"\r\n"+MainData.MakeCodePOrderPKMsg());
						return;
					}
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30765),false);
					CheckSlipExists();
					OrgSlipRc=SlipTable.GetAll(MainData, false);
					// Rows in fbs_SeibanSet with a Seiban and KBan 0 go through the allocation
					// path. All other rows only take LockWithHiki.
					if(TextExtensions.In(OrgSlipRc.DoSeiban,AlneNix.AppGlobals.fbs_SeibanSet)
						&&TextExtensions.isNotNull(OrgSlipRc.Seiban)&&OrgSlipRc.KBan==0)
					{	if(TextExtensions.In(OrgSlipRc.DoSeiban,2)
							&&TextExtensions.isNotNull(OrgSlipRc.Seiban) && OrgSlipRc.TJitu==0
							)
						{	if(TextExtensions.isNotNull(KSordRc.POrder))
							{	if(SqlHelper.ExeSQL("delete from "+AppStartup.HikiTbl
									+" where "+SqlHelper.MakePOrderECodeStr(KSordRc.POrder,KSordRc.PEda,OrgSlipRc.Code)
									+" and "+SqlHelper.MakeIPOrderEStr(OrgSlipRc.POrder,OrgSlipRc.PEda))==0)
								{	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(36758)
									+"\r\n"+AlneNix.MessageTranslator.TransMsg(40206)
									+"\r\n"+AlneNix.MessageTranslator.TransMsg(36760)
									+SqlHelper.MakeCodePOrderEKMsg(OrgSlipRc.Code,OrgSlipRc.POrder,OrgSlipRc.PEda,OrgSlipRc.KBan));
									((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(30765));
									continue;
								}
							}
							else
							{	if(QBtn0!=AlneNix.DialogButton.Jikkou)
								{	string Msg=AlneNix.MessageTranslator.TransMsg(36761);
									if(TgtList.Count>1)
									{	Msg=AlneNix.MessageTranslator.TransMsg(36762);
									}
									QBtn0=UiMessages.InputQuery(AlneNix.AppGlobals.MySystemName
										,AlneNix.MessageTranslator.TransMsg(36763)
										+"\r\n"+AlneNix.MessageTranslator.TransMsg(36764)+LblUeTitle.Text+AlneNix.MessageTranslator.TransMsg(36765)
										+"\r\n"+AlneNix.MessageTranslator.TransMsg(36766)
										+"\r\n"+AlneNix.MessageTranslator.TransMsg(36767)
										+"\r\n"+Msg
										+"\r\n"+AlneNix.MessageTranslator.TransMsg(19261)
										+"\r\n"+AlneNix.MessageTranslator.TransMsg(36760)+SqlHelper.MakeCodePOrderEKMsg(OrgSlipRc.Code,OrgSlipRc.POrder,OrgSlipRc.PEda,OrgSlipRc.KBan)
										+"\r\n"+AlneNix.MessageTranslator.TransMsg(36768)
										,new AlneNix.DialogButton[2]{AlneNix.DialogButton.Yes,AlneNix.DialogButton.Jikkou});
									if(QBtn0==AlneNix.DialogButton.Yes)
									{	((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(30765));
										return;
									}
								}
							}
							// Asks only when the Proj option is on, GetSeibHku is 0, nothing is
							// shipped, the Seiban's HLEVEL is 3 and ProjTbl has a row for this
							// order. Jikkou sticks for later rows, and any other answer rolls back
							// and stops.
							if(QBtn1!=AlneNix.DialogButton.Jikkou&&AlneNix.AppStartup.Opt.Proj
								&&SqlHelper.GetSeibHku(OrgSlipRc.Code,OrgSlipRc.Bumo)==0&&OrgSlipRc.TJitu==0
								&&3==SqlHelper.GetInt("select HLEVEL from "+AlneNix.AppStartup.SeibTbl
									+" where "+SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban,OrgSlipRc.BEda))
								&&0<SqlHelper.GetInt("select count(SEIBAN) from "+AlneNix.AppStartup.ProjTbl
									+" where "+SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban,OrgSlipRc.BEda)
									+" and "+SqlHelper.MakePOrderEStr(OrgSlipRc.POrder,OrgSlipRc.PEda)))
							{	QBtn1=UiMessages.InputQuery(AlneNix.AppGlobals.MySystemName
									,AlneNix.MessageTranslator.TransMsg(47080)
									+"\r\n"+AlneNix.MessageTranslator.TransMsg(47081)
									+"\r\n"+AlneNix.MessageTranslator.TransMsg(28257)+AlneNix.MessageTranslator.TransMsg(47082)
									+"\r\n"+AlneNix.MessageTranslator.TransMsg(28257)+AlneNix.MessageTranslator.TransMsg(47083)
									,new AlneNix.DialogButton[2]{AlneNix.DialogButton.Jikkou,AlneNix.DialogButton.Abort});
								if(QBtn1!=AlneNix.DialogButton.Jikkou)
								{	((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(30765));
									return;
								}
							}
						}
						else if(OrgSlipRc.DoSeiban==1
							&& TextExtensions.isNotNull(OrgSlipRc.Seiban) && OrgSlipRc.TJitu==0)
						{	if(!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(47047)
								+"\r\n"+AlneNix.MessageTranslator.TransMsg(36760)+SqlHelper.MakeCodePOrderEKMsg(OrgSlipRc.Code,OrgSlipRc.POrder,OrgSlipRc.PEda,OrgSlipRc.KBan)
								+"\r\n"+SqlHelper.MakeSeibEMsg(OrgSlipRc.Seiban,OrgSlipRc.BEda)))
							{	((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(30765));
								return;
							}
						}
						SqlHelper.LockWithPOrderAll(MainData.POrder,MainData.ProcessBranch,true);
						if(AllocationHandler==null)
						{	AllocationHandler=new AlneNix.AllocationManager(SystemSettings);
						}
						// NewSlipRc.KVol is set to the shipped TJitu. SKsu is the gap between
						// OrgSlipRc.KVol and NewSlipRc.KVol. FuryouNasiVol turns SKsu and the
						// item's Furyou into OldZaik, which is taken off KVol0.
						NewSlipRc=OrgSlipRc;
						NewSlipRc.KVol=OrgSlipRc.TJitu;
						SqlHelper.GetItemRc(OrgSlipRc.Code,OrgSlipRc.Bumo,ref itemMemory);
						decimal OldZaik=0;
						decimal SKsu=OrgSlipRc.KVol-NewSlipRc.KVol;
						decimal FuryouBun=itemMemory.Furyou;
						OldZaik=UiMessages.FuryouNasiVol(SKsu,FuryouBun);
						NewSlipRc.KVol0=OrgSlipRc.KVol0-OldZaik;
						string ErrMsg="";
						AllocationHandler.MentSeibAllPOrder(OrgSlipRc,NewSlipRc,null,ref ErrMsg,false,true,false,false,true,true);
					}
					else
					{	SqlHelper.LockWithHiki(MainData.Code,MainData.POrder,MainData.ProcessBranch);
					}
					// With a BDate present, the item record's KeyVolume is replaced by
					// ActualQuantity before MentChakushuZaik runs.
					if(TextExtensions.isNotNull(MainData.BDate))
					{	SqlHelper.CopyDt2Dt(MainData,OrgItemRec,null);
						OrgItemRec.KeyVolume=OrgItemRec.ActualQuantity;
						SqlHelper.MentChakushuZaik(OrgItemRec,OrgSlipRc,false);
					}
					// Overwritten on every pass, so after the loop it holds the result of the last
					// row that reached this call.
					CloesResult=CloseProcessor.CloseShori(OrgSlipRc,true,true,true,false,new AlneNix.TSlipRc(),false,false,false,true,false);
					// For HLEVEL 3 Seibans, queues the Seiban, BEda and the JEDA of the RBAN 0
					// ProjTbl row for the finally block.
					if(TextExtensions.isNotNull(OrgSlipRc.Seiban) && 3==SqlHelper.GetInt("select HLEVEL from "+AlneNix.AppStartup.SeibTbl
						+" where "+SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban,OrgSlipRc.BEda)))
					{	AlneNix.AllocationManager.TMentRc MentRc=new AlneNix.AllocationManager.TMentRc();
						int JEda=0;

						JEda=SqlHelper.GetInt("select JEDA from "+AlneNix.AppStartup.ProjTbl
							+" where "+SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban,OrgSlipRc.BEda)
							+" and RBAN=0 and PORDER="+SqlHelper.QuoteValue(OrgSlipRc.POrder));
						MentRc.Seiban=OrgSlipRc.Seiban;
						MentRc.BEda=OrgSlipRc.BEda;
						MentRc.JEda=UiMessages.ConvI(JEda);
						AllocationHandler.MentRcList.Add(MentRc);
					}
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30765));
				}
				Redisplay(0);
				if(CloesResult)
				{	UiMessages.MsgEnd(AlneNix.MessageTranslator.TransMsg(30767)+TgtList.Count.ToString());
				}
			}
			catch(Exception E)
			{	SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30765),E);
			}
			finally
			{	if(AllocationHandler.MentRcList.Count>0)
				{	List<string> ChkList=new List<string>();
					for(int r=0;r<AllocationHandler.MentRcList.Count;r++)
					{	if(!ChkList.Contains(AllocationHandler.MentRcList[r].Seiban+AllocationHandler.MentRcList[r].BEda))
						{	ChkList.Add(AllocationHandler.MentRcList[r].Seiban+AllocationHandler.MentRcList[r].BEda);
							AllocationHandler.MentProjBySlip(AllocationHandler.MentRcList[r].Seiban,AllocationHandler.MentRcList[r].BEda,AllocationHandler.MentRcList[r].JEda,30,true,AllocationHandler.MentRcList,OrgSlipRc.KVol,OrgSlipRc.KVol);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// SubDh gets only the base filter. For other grids, the three shipped check boxes are combined
	/// with BetweenOr, wrapped by Kakko and ANDed with the base filter. Checking NotShipped and
	/// FullyShipped, for example, joins s.TJITU=0 and s.TJITU&gt;=s.KVOL.
	/// </summary>
	public override string MakeFilter(DataHouseControl Dh)
	{	if(Dh!=SubDh)
		{	string ResultWhere="";
			string WhereStr="";
			string ChkWhere="";
			if(NotShippedCheck.Checked)
			{	ChkWhere="s.TJITU=0";
			}
			if(PartlyShippedCheck.Checked)
			{	ChkWhere=SqlHelper.BetweenOr(ChkWhere,"(s.TJITU<s.KVOL and TJITU<>0)");
			}
			if(FullyShippedCheck.Checked)
			{	ChkWhere=SqlHelper.BetweenOr(ChkWhere,"s.TJITU>=s.KVOL");
			}
			if(TextExtensions.isNotNull(ChkWhere))
			{	ResultWhere=SqlHelper.BetweenAnd(ResultWhere,UiMessages.Kakko(ChkWhere));
			}
			// PSUMI is filtered only when exactly one of Unprocessed and Processed is checked.
			// With both or neither checked, there is no PSUMI condition.
			if(UnprocessedCheck.Checked && !ProcessedCheck.Checked)
			{	WhereStr=" "+SqlHelper.NotInOrNull("s.PSUMI","'P','T','M','W','H'");
			}
			if(!UnprocessedCheck.Checked && ProcessedCheck.Checked)
			{	WhereStr=" s.PSUMI in ('P','T','M','W','H')";
			}
			if(TextExtensions.isNotNull(WhereStr))
			{	ResultWhere=SqlHelper.BetweenAnd(ResultWhere,WhereStr);
			}
			return SqlHelper.BetweenAnd(ResultWhere,base.MakeFilter(Dh));
		}
		else
		{	return base.MakeFilter(Dh);
		}
	}
}
}

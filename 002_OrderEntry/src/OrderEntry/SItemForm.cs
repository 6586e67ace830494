/*
 * Item search form built on SearchForm that adds three toggle buttons to MainDh.BarDesName for
 * narrowing results by h.PROJONLY, paints rows whose NOKANRI is 9 gray, and, on the apply button,
 * pushes the selected item rows into the owner form that opened it. The apply handler picks one
 * branch by which owner form and linked button are active: parts structure, withdrawal against a
 * slip, allocation slip, project process, teiki table, certain input forms, or a plain SetValue
 * hand-back. Multi-row branches move MainData.CurrentIndex through the selection and save each row
 * in its own transaction, breaking out after RBTransErr on the first exception. SetHiki inserts
 * one withdrawal record built from the current item row and a parent slip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
	/// <summary>品目検索</summary>
	public class SItemForm:SearchForm
	{
		/// <summary>
		/// Static handle to this form's Type.
		/// </summary>
		public static Type FormType=typeof(SItemForm);
		/// <summary>
		/// The constructor also assigns this instance to the base Lib field, so both names refer to
		/// the same ExtraFormLibrary.
		/// </summary>
		public ExtraFormLibrary FrmLib;
		public static SItemForm Instance;
		/// <summary>
		/// Created on the first apply in the allocation branch and reused on later clicks.
		/// </summary>
		private AllocationManager allocManager;
		/// <summary>
		/// Also created lazily inside the allocation loop; the withdrawal branch uses its own
		/// per-click SlipProcessor instead.
		/// </summary>
		private AlneNix.SlipProcessor slipProcessor;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Separates the three filter buttons from the bar's existing items.
		/// </summary>
		private ToolStripSeparator desNameSeparator=new ToolStripSeparator();
		/// <summary>
		/// The Checked state of this and the next two buttons is what MakeFilter reads.
		/// </summary>
		private MacroButton btnProjOnly=new MacroButton();
		private MacroButton btnProjFlag=new MacroButton();
		private MacroButton btnNonProj=new MacroButton();

		public SItemForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// InitializeComponent runs first so the designer-built base panels exist before the
			// library is attached.
			FrmLib=new ExtraFormLibrary();
			Lib=FrmLib;
			// Set here, before Each_Load adds the filter buttons to MainDh.BarDesName.
			FrmCnt.UseBarDesName=true;
		}
		public override void Each_Load(Object sender,EventArgs e)
		{
			//--------------------------------------------------
			//フォームロード時の描画直前に一度だけ処理する内容
			//--------------------------------------------------
			base.Each_Load(sender,e);

			// Captions and hints come from MessageTranslator by message number.
			btnProjOnly.Text=MessageTranslator.TransMsg(18534);
			btnProjFlag.Text=MessageTranslator.TransMsg(34459);
			btnNonProj.Text=MessageTranslator.TransMsg(31838);

			SetHint(btnProjOnly,MessageTranslator.TransMsg(34095));
			SetHint(btnProjFlag,MessageTranslator.TransMsg(34460));
			SetHint(btnNonProj,MessageTranslator.TransMsg(34096));

			btnProjOnly.Visible=false;
			btnProjFlag.Visible=false;
			btnNonProj.Visible=false;
			// CheckOnClick makes each click flip Checked, so the buttons act as independent
			// toggles that MakeFilter combines.
			btnProjOnly.CheckOnClick=true;
			btnProjFlag.CheckOnClick=true;
			btnNonProj.CheckOnClick=true;

			btnProjOnly.ForeColor=Color.MediumBlue;
			btnProjFlag.ForeColor=Color.MediumBlue;
			btnNonProj.ForeColor=Color.MediumBlue;
			// All three buttons share the On_BtnDesName_Click handler.
			btnProjOnly.Click+=new EventHandler(On_BtnDesName_Click);
			btnProjFlag.Click+=new EventHandler(On_BtnDesName_Click);
			btnNonProj.Click+=new EventHandler(On_BtnDesName_Click);
			MainDh.BarDesName.Items.Add(desNameSeparator);
			MainDh.BarDesName.Items.Add(btnProjOnly);
			MainDh.BarDesName.Items.Add(btnProjFlag);
			MainDh.BarDesName.Items.Add(btnNonProj);
		}
		/// <summary>
		/// Runs the base calculation first, then only adjusts the back color of rows in the range.
		/// </summary>
		public override void On_CalcFields(OrderGrid g,int StartRow,int LastRow,DataRowEditor Db)
		{
			base.On_CalcFields(g,StartRow,LastRow,Db);
			// LastRow is exclusive: rows StartRow through LastRow-1 are processed.
			for(int a=StartRow;a<LastRow;a++)
			{
				// Grid row and data row indexes can differ, so NOKANRI is read through the mapped
				// data index; rows other than 9 keep the base styling.
				int dr=g.GetDtRowIndex(a);
				if(Db.GetInt("NOKANRI",dr)==9)
				{
					g.Rows[a].DefaultCellStyle.BackColor=AppGlobals.Gray5;
				}
			}
		}
		/// <summary>
		/// Builds a PROJONLY condition from the toggles, adds an exclusion for the parent code,
		/// then ANDs the result with the base filter.
		/// </summary>
		public override String MakeFilter(DataHouseControl Dh)
		{
			String Filter="";
			String fa="";
			String fb="";
			String fc="";
			// When no toggle is checked, Filter stays empty and only the parent-code exclusion and
			// base filter apply.
			if(btnProjOnly.Checked || btnNonProj.Checked || btnProjFlag.Checked)
			{
				if(btnProjOnly.Checked)
				{
					fa=" h.PROJONLY in (1,3)";
				}
				if(btnNonProj.Checked)
				{
					fb=" h.PROJONLY in (0,2)";
				}
				if(btnProjFlag.Checked)
				{
					fc=" h.PROJONLY in (2,3)";
				}
				// With the flag button combined with another, each side is intersected with (2,3):
				// only-project gives (1,3) and (2,3), matching 3; non-project gives (0,2) and
				// (2,3), matching 2. With all three checked, the OR of both admits 2 or 3.
				if(btnProjFlag.Checked)
				{
					if(btnProjOnly.Checked || btnNonProj.Checked)
					{
						if(btnProjOnly.Checked)
						{
							fa=SqlHelper.BetweenAnd(fa,fc);
							if(TextExtensions.isNotNull(fa))
							{
								fa="("+fa+")";
							}
						}
						if(btnNonProj.Checked)
						{
							fb=SqlHelper.BetweenAnd(fb,fc);
							if(TextExtensions.isNotNull(fb))
							{
								fb="("+fb+")";
							}
						}
						Filter=SqlHelper.BetweenOr(fa,fb);
					}
					else
					{
						Filter=fc;
					}
				}
				else
				{
					// Without the flag button, the only-project and non-project conditions are
					// ORed; both checked gives (1,3) or (0,2), matching all four values.
					Filter=SqlHelper.BetweenOr(fa,fb);
				}
			}
			// Only when this search was opened from ActInputForm with a parent code set is that
			// code excluded from the results.
			if(ActInputForm.Instance!=null && OwnerFrm==ActInputForm.Instance && TextExtensions.isNotNull(ActInputForm.Instance.MeiSubData.OyaCode))
			{
				Filter=SqlHelper.BetweenAnd(Filter,"h.CODE<>"+SqlHelper.MojiIns(ActInputForm.Instance.MeiSubData.OyaCode));
			}
			// Parentheses keep an inner OR from binding across the AND with the base filter.
			if(TextExtensions.isNotNull(Filter))
			{
				Filter="("+Filter+")";
			}
			return SqlHelper.BetweenAnd(Filter,base.MakeFilter(Dh));
		}
		/// <summary>
		/// Returns without action when there is no owner, no record, or
		/// IsEfldSearchFormThenSetValue already handled the value.
		/// </summary>
		public override void On_BtnTekiyou_Click(Object sender,EventArgs e) //適用ボタンを押したとき
		{
			if(OwnerFrm==null)
			{
				return;
			}
			if(!MainData.ExistRecord)
			{
				return;
			}
			if(IsEfldSearchFormThenSetValue())
			{
				return;
			}
			// Indexes of the selected rows; every branch below repositions MainData.CurrentIndex
			// over them, so MainData's current row changes as a side effect.
			List<int> CrntList=ActiveDh.SelectedList(1,true,"");
			DataHouseControl ownerDh=OwnerFrm.ActiveDh;

			#region //受注部品表登録
			// Parts-structure branch: each selected item is added as a child of the code in the
			// owner's EditCode.
			if(PartsStructureForm.Current!=null && OwnerFrm==PartsStructureForm.Current && LinkedBtn==PartsStructureForm.Current.BtnKoNavi)
			{
				String Code="";
				String Hin="";
				Code=PartsStructureForm.Current.EditCode._StrVal;
				if(TextExtensions.isNull(Code))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(31010));
					return;
				}
				if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(31011)+"\r\n"+MessageTranslator.TransMsg(10832)+Code+MessageTranslator.TransMsg(31012)+CrntList.Count))
				{
					return;
				}
				SqlHelper.GetOyak(Code);
				foreach(int i in CrntList)
				{
					MainData.CurrentIndex=i;
					// Starts a new row in the owner unless one is already being added, so each
					// item gets its own record.
					if(ownerDh.Database.DbState!=DataRowState.Added)
					{
						ownerDh.On_nvAdd_Click(sender,e);
					}
					ownerDh.Database.Code=Code;
					Hin=MainData.Code;
					// A parent/child pair already present in PrtsTbl is reported and skipped, and
					// the loop continues.
					if(SqlHelper.GetInt("select count(CODE) from "+AppStartup.PrtsTbl+" where CODE="+SqlHelper.MojiIns(Code)+" and KCODE="+SqlHelper.MojiIns(Hin))>0)
					{
						UiMessages.MsgS(Hin+MessageTranslator.TransMsg(31014));
					}
					else
					{
						ownerDh.Database.KCode=Hin;
						try
						{
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784),true);
							ownerDh.DataKoushin();
							SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
						}
						catch(Exception ex)
						{
							SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784),ex);
							break;
						}
					}
				}
				MentBtnsChecked(ownerDh.BtnAll,false,false,null);
				PartsStructureForm.Current.EditCode._StrVal=Code;
				// Passes a Return key to the code edit's KeyDown handler with the parent code
				// restored, so the owner reloads for that code.
				PartsStructureForm.Current.EditDb_KeyDown(PartsStructureForm.Current.EditCode.EditDbEdt0,new KeyEventArgs(Keys.Return));
			}

			#endregion

			#region //引落登録
			else if(PurchaseEntryForm.Current!=null && OwnerFrm==PurchaseEntryForm.Current && LinkedBtn==PurchaseEntryForm.Current.BtnKoNavi)
			{
				String POrder="";
				int PEda=0;
				TSlipRc Slip=new TSlipRc();
				THikiRc Hiki=new THikiRc();
				HikiTable BHiki=new HikiTable();
				AlneNix.SlipProcessor Efd=new AlneNix.SlipProcessor(SystemSettings);
				PartsSearcher USQ=new PartsSearcher(SystemSettings.Search255NoFMRP);
				TPrtsMemoryRc Ptr=new TPrtsMemoryRc();
				Ptr.Clear();
				TItemMemoryRc Kou=new TItemMemoryRc();

				// The owner's slip must have a POrder and no actual quantity yet; otherwise the
				// branch stops with a message.
				if(TextExtensions.isNotNull(OwnerFrm.SubData.POrder))
				{
					Slip=((SlipTable)OwnerFrm.SubData).All;
					if(OwnerFrm.SubData.ActualQuantity>0)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31016)+"\r\n"+MessageTranslator.TransMsg(31017));
						return;
					}
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(41648));//伝票が設定されていません。
					return;
				}

				POrder=Slip.POrder;
				PEda=Slip.PEda;
				String Code=Slip.Code;
				String Hin="";
				if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(31011)+"\r\n"+MessageTranslator.TransMsg(352)+POrder+MessageTranslator.TransMsg(2)+PEda+MessageTranslator.TransMsg(15380)+Code+MessageTranslator.TransMsg(31012)+CrntList.Count))
				{
					return;
				}
				// GetOyak value of the parent, compared per item below.
				int Oya=SqlHelper.GetOyak(Code);
				Hiki.OyaCode=Code;
				Hiki.KVol=Slip.KVol;
				Hiki.WCode=Slip.WCode;
				Hiki.POrder=Slip.POrder;
				Hiki.PEda=Slip.PEda;
				// Header fields shared by every withdrawal record built in this loop.
				Hiki.Hand=PurchaseEntryForm.Current.HandMode;
				Hiki.NDate=Slip.NDate;
				decimal Ritu=0;
				decimal SpSa=0;
				foreach(int i in CrntList)
				{
					MainData.CurrentIndex=i;
					Hin=MainData.Code;
					// An item equal to the parent code is reported and skipped.
					if(Code==Hin)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31013));
						continue;
					}
					// An item whose GetOyak value is below the parent's is skipped; e.g. parent 3
					// and item 2 is skipped, item 3 or 4 proceeds.
					if(Oya>SqlHelper.GetOyak(Hin))
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31015));
						continue;
					}
					try
					{
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784),true);
						// For NOKANRI 9 items, after confirmation, one withdrawal per child found
						// by SearchPrtsLK and NextPrtsLK is inserted into a separate HikiTable; if
						// the user declines or no child is found, nothing is inserted but the
						// transaction still ends normally.
						if(MainData.NoKanri==9)
						{
							if(UiMessages.MsgDlg(MessageTranslator.TransMsg(36037)) && USQ.SearchPrtsLK(0,MainData.Code,MainData.Bumo,Slip.Opt,out Ptr,out Ritu,out SpSa,out String TKBas,4,0,true))
							{
								do
								{
									Hiki.Clear();
									Hiki=Efd.SetNaiyouHiki(Ptr.KCode,TKBas,false,false,Ptr,Slip,"","",Hiki,ref Kou);
									// A fresh HID is fetched for each inserted record.
									Hiki.HID=CommonLib.GetMaxID(BHiki.tName);
									BHiki.Insert(Hiki,TDMode.New,true,true,false);
								}
								while(USQ.NextPrtsLK(0,out Ptr,out Ritu,out SpSa,out TKBas,4,0));
							}
						}
						else
						{
							// Other items are inserted as a single withdrawal record into the
							// owner's own HikiTable.
							Hiki.Code=Hin;
							Hiki=Efd.SetNaiyouHiki(Hin,MainData.GetStr("BUMO",i),false,false,Ptr,Slip,Slip.Note,"",Hiki,ref Kou);
							// When DoSeiban is 2 and the user answers yes, the item is skipped.
							// The transaction opened above is ended before moving on.
							if(TextExtensions.In(Kou.DoSeiban,2) && UiMessages.MsgDlg(MessageTranslator.TransMsg(40239)+"\r\n"+MessageTranslator.TransMsg(40240)+"\r\n"+MessageTranslator.TransMsg(40241)+"\r\n"+MessageTranslator.TransMsg(40242)+"\r\n"+MessageTranslator.TransMsg(19261)))
							{
								SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
								continue;
							}
							Hiki.HID=CommonLib.GetMaxID(AppStartup.HikiTbl);
							((HikiTable)ownerDh.Database).Insert(Hiki,TDMode.New,true,true,false);
						}
						SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
					}
					catch(Exception ex)
					{
						SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784),ex);
						break;
					}
				}
				MentBtnsChecked(ownerDh.BtnAll,false,false,null);
				// Reloads the owner's list filtered to the slip's POrder and PEda so the new
				// records appear.
				String Filter="k.PORDER="+SqlHelper.MojiIns(POrder)+" and k.PEDA="+PEda+" ";
				ownerDh.OwnerFrm.MainDh.GetSiboriData(Filter);
			}
			#endregion

			#region //外注伝票登録
			else if(AllocationPanel.Current!=null && OwnerFrm==AllocationPanel.Current && LinkedBtn==AllocationPanel.Current.BtnKoNavi)
			{
				TSlipRc Oya0Slip=new TSlipRc();
				TSlipRc OyaSlip=new TSlipRc();
				SlipTable YSlip=new SlipTable();

				// Same guard as the withdrawal branch: a slip with POrder and no actual quantity
				// is required.
				if(TextExtensions.isNotNull(OwnerFrm.SubData.POrder))
				{
					Oya0Slip=((SlipTable)OwnerFrm.SubData).All;
					if(OwnerFrm.SubData.ActualQuantity>0)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(33550)+"\r\n"+MessageTranslator.TransMsg(31017));
						return;
					}
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(41648));//伝票が設定されていません。
					return;
				}	

				String POrder=Oya0Slip.POrder;
				int PEda=Oya0Slip.PEda;
				String Code=Oya0Slip.Code;
				String Hin="";
				if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(31011)+"\r\n"+MessageTranslator.TransMsg(352)+POrder+MessageTranslator.TransMsg(2)+PEda+MessageTranslator.TransMsg(15380)+Code+MessageTranslator.TransMsg(31012)+CrntList.Count))
				{
					return;
				}
				int Oya=SqlHelper.GetOyak(Code);

				if(allocManager==null)
				{
					allocManager=new AllocationManager(SystemSettings);
				}
				foreach(int i in CrntList)
				{
					MainData.CurrentIndex=i;
					Hin=MainData.Code;
					if(Code==Hin)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31013));
						continue;
					}
					if(Oya>SqlHelper.GetOyak(Hin))
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31015));
						continue;
					}
					try
					{
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784),true);
						// Items with DoSeiban other than 0 or 1 need read-write rights on
						// fcSeibanTenkai; otherwise AppStartup.Err.Exit is called inside the
						// transaction.
						if(TextExtensions.NotIn(MainData.DoSeiban,0,1) && !AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSeibanTenkai))
						{
							AppStartup.Err.Exit(MessageTranslator.TransMsg(34352)+"\r\n"+MessageTranslator.TransMsg(34349));
						}
						if(slipProcessor==null)
						{
							slipProcessor=new AlneNix.SlipProcessor(SystemSettings);
						}
						// The current item row is copied into YSlip and then into OyaSlip, which
						// ReadJikaTankForSlip fills according to GakuCode.
						SqlHelper.CopyDt2Dt(MainData,YSlip,new List<String>{"HOKAN"});	//納品用品目カレント行
						OyaSlip=YSlip.All;
						OyaSlip.KVol=Oya0Slip.KVol;
						slipProcessor.ReadJikaTankForSlip(MainData.GakuCode,ref OyaSlip,false,false,false);

						// A fresh record each iteration, used only by SetHiki below.
						THikiRc Hiki=new THikiRc();
						if(ownerDh.Database.DbState!=DataRowState.Added)
						{
							ownerDh.On_nvAdd_Click(sender,e);
						}
						SqlHelper.CopyDt2Dt(MainData,ownerDh.Database);
						if(TextExtensions.isNotNullBumo(OyaSlip.Hokan))
						{
							ownerDh.Database.Hokan=OyaSlip.Hokan;
						}
						string ODate,PDate,NDate;
						// Out values arrive as PDate, ODate, NDate and are assigned below to
						// YDate, PDate, NDate and ODate in that order.
						allocManager.SetYPNDate(MainData.Bumo,MainData.Vendor,Oya0Slip.KVol,Oya0Slip.PDate,MainData.Lead,MainData.Lead2,MainData.PeriodCode,MainData.TaniKouki,MainData.DisplayRounding,out PDate,out ODate,out NDate);
						// The new POrder is numbered from the DesName of the item's BUMO when
						// DoMultiplicity is in SikyuuSet, otherwise from the item's own DesName.
						if(TextExtensions.In(MainData.DoMultiplicity,AppGlobals.SikyuuSet))
						{
							ownerDh.Database.POrder=SqlHelper.GetNewPOrder(SqlHelper.GetDesName(MainData.Bumo),MainData.DoMultiplicity);
						}
						else
						{
							ownerDh.Database.POrder=SqlHelper.GetNewPOrder(MainData.DesName,MainData.DoMultiplicity);
						}
						// NextBumo is set to the parent slip's BUMO only when DoMultiplicity is in
						// NextBumoSet, the table has BUMO, and OyaSlip has no next BUMO.
						if(TextExtensions.In(MainData.DoMultiplicity,AppGlobals.NextBumoSet) && ownerDh.Database.FieldExist("BUMO") && OyaSlip.NextBumo==AppGlobals.NotNextBumo)
						{
							ownerDh.Database.NextBumo=Oya0Slip.Bumo;
						}
						ownerDh.Database.KeyVolume=Oya0Slip.KVol;
						ownerDh.Database.KeyVolumeOriginal=ownerDh.Database.KeyVolume;
						ownerDh.Database.ApproveDate="";
						// GakuCode 1 takes the times from OyaSlip, 0 takes vendor, trade, tax and
						// price; other values take neither.
						if(MainData.GakuCode==1)
						{
							ownerDh.Database.DTime=OyaSlip.DTime;
							ownerDh.Database.STime=OyaSlip.STime;
						}
						else if(MainData.GakuCode==0)
						{
							ownerDh.Database.VCode=OyaSlip.VCode;
							ownerDh.Database.TradeId=OyaSlip.TID;
							ownerDh.Database.Tax=OyaSlip.Tax;
							ownerDh.Database.Price=OyaSlip.Price;
						}
						// Falls back to the item code when no vendor code was set.
						if(TextExtensions.isNull(ownerDh.Database.VCode))
						{
							ownerDh.Database.VCode=MainData.Code;
						}
						ownerDh.Database.YDate=PDate;
						ownerDh.Database.PDate=ODate;
						ownerDh.Database.NDate=NDate;
						ownerDh.Database.ODate=ownerDh.Database.NDate;

						// SetHiki reads KeyVolume from the owner's active data, so it must run
						// after KeyVolume is set above; it runs only for DoSeiban 0.
						if(TextExtensions.In(MainData.DoSeiban,0))
						{
							SetHiki(Hiki,Oya0Slip);
						}
						ownerDh.DataKoushin();
						ownerDh.MeisaiHyouji();
						SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
					}
					catch(Exception ex)
					{
						SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784),ex);
						break;
					}
				}
			}

			#endregion

			#region //工程登録
			else if(ProjectEditForm.Instance!=null && OwnerFrm==ProjectEditForm.Instance && LinkedBtn==ProjectEditForm.Instance.BtnKoNavi)
			{
				TProjRc OyaProjRc=new TProjRc();
				SectionTable OyaDFRc=new SectionTable();

				// A project with a Seiban must be selected in the owner's navigator.
				if(TextExtensions.isNotNull(ProjectEditForm.Instance.ProjNaviData.Seiban))
				{
					OyaProjRc=ProjectEditForm.Instance.ProjNaviData.All;
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(33480));
					return;
				}
				ProjectEditForm.Instance.GetKahi();
				// PDate falls back to NDate; if both are empty the branch stops.
				if(TextExtensions.isNull(OyaProjRc.PDate))
				{
					OyaProjRc.PDate=OyaProjRc.NDate;
				}
				if(TextExtensions.isNull(OyaProjRc.PDate))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(33840));
					return;
				}
				foreach(int i in CrntList)
				{
					MainData.CurrentIndex=i;
					if(ownerDh.Database.DbState!=DataRowState.Added)
					{
						ownerDh.On_nvAdd_Click(sender,e);
					}
					SqlHelper.CopyDt2Dt(MainData,ownerDh.Database);
					(OwnerFrm as ProjectEditForm).SetProjFromMaster(MainData,OyaProjRc,ownerDh.Database as ProjectTable,false);
					try
					{
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784),true);
						// fromSItem is true during the save only when more than one row is
						// selected, and is reset after a successful save.
						ProjectEditForm.Instance.fromSItem=CrntList.Count>1;
						ownerDh.DataKoushin();
						ownerDh.MeisaiHyouji();
						ProjectEditForm.Instance.fromSItem=false;
						SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
					}
					catch(Exception ex)
					{
						SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784),ex);
						break;
					}
				}
			}

			#endregion

			#region //テーブル検索
			else if(TeikiTreeForm.Current!=null && OwnerFrm==TeikiTreeForm.Current)
			{
				// The navigator button adds child rows; any other linked control just copies one
				// value back.
				if(LinkedBtn==TeikiTreeForm.Current.BtnKoNavi)
				{
					//ナビゲーターボタン
					TTeikRc OyaTeikRc=new TTeikRc();
					DataRowEditor HinSbt=new DataRowEditor();

					if(TextExtensions.isNotNull(TeikiTreeForm.Current.TeikNaviData.PCode))
					{
						OyaTeikRc=TeikiTreeForm.Current.TeikNaviData.All;
					}
					else
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(33841));
						return;
					}
					foreach(int i in CrntList)
					{
						MainData.CurrentIndex=i;
						if(ownerDh.Database.DbState!=DataRowState.Added)
						{
							ownerDh.On_nvAdd_Click(sender,e);
						}

						SqlHelper.CopyDt2Dt(MainData,ownerDh.Database);
						// Each new row hangs under the selected parent: PCode from it, NextEda
						// from its JEda, JobBranch from GetMaxTeikJEda1.
						ownerDh.Database.PCode=OyaTeikRc.PCode;
						ownerDh.Database.NextEda=OyaTeikRc.JEda;
						ownerDh.Database.JobBranch=SqlHelper.GetMaxTeikJEda1(OyaTeikRc.PCode);
						ownerDh.Database.ItemKubu=0;

						// Joins item, head, section (by vendor), jika and tank tables for the
						// current item and BUMO; when a row is found its columns overwrite the
						// copied values.
						if(HinSbt.GetSQL("select i.BUMO as BUMO,i.SSUMPRICE as PRICE,i.BUNR as BUNRM,h.TANI1 as TANI,h.DOSEIBAN,j.DTIME,j.STIME,s.BNAME as VENDORNAME,t.VCODE,s.* \r\nfrom "+AppStartup.ItemTbl+" i left join "+AppStartup.HeadTbl+" h on i.CODE=h.CODE left join "+AppStartup.SectTbl+" s on s.BUMO=i.VENDOR left join "+AppStartup.JikaTbl+" j on j.CODE=i.CODE and j.VENDOR=i.VENDOR left join "+AppStartup.TankTbl+" t on t.CODE=i.CODE and t.VENDOR=i.VENDOR\r\nwhere i.CODE="+SqlHelper.MojiIns(MainData.Code)+" and i.BUMO="+SqlHelper.MojiIns(MainData.Bumo)))
						{
							SqlHelper.CopyDt2Dt(HinSbt,ownerDh.Database);
						}
						try
						{
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784),true);
							ownerDh.DataKoushin();
							SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
						}
						catch(Exception ex)
						{
							SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784),ex);
							break;
						}
					}
					MentBtnsChecked(ownerDh.BtnAll,false,false,null);
					// Reloads rows under the parent PCode whose NEXTEDA equals its JEda and whose
					// JEDA differs from NEXTEDA per LedgerDb.NotEqOrNull.
					String PSetKey=" t.PCODE="+SqlHelper.MojiIns(OyaTeikRc.PCode)+" and t.NEXTEDA="+OyaTeikRc.JEda+" and "+AppStartup.LedgerDb.NotEqOrNull("t.JEDA","t.NEXTEDA");
					ownerDh.OwnerFrm.MainDh.GetSiboriData(PSetKey);
				}
				else
				{
					//テーブル編集中
					SqlHelper.CopyDt2Dt(MainData,ownerDh.Database);
					// Table-editing path: copies the row, focuses the linked edit, then hands the
					// value back.
					LinkedEdt.SetFocus();
					SetValue();
				}
			}

			#endregion

			#region //特定の親フォームのとき
			else if(TextExtensions.In(OwnerFrm,InputForm.Current,InputForm2.Instance,InputMainForm.Instance) && TextExtensions.In(((InputForm)OwnerFrm).MeiSubData.AccountClass,AppGlobals.ExceptKubuSet))
			{
				if(TextExtensions.isNotNull(LinkedEdt))
				{
					LinkedEdt.Tag=ActiveData.Code;
				}
				// With no linked edit, or one bound to a data host other than HActDh, BUMO and
				// vendor are written into MeiSubData too.
				if(TextExtensions.isNull(LinkedEdt) || LinkedEdt.dataHost!=((InputForm)OwnerFrm).HActDh)
				{
					//検索条件パネルからの場合
					((InputForm)OwnerFrm).MeiSubData.Bumo=ActiveData.Bumo;
					((InputForm)OwnerFrm).MeiSubData.Vendor=ActiveData.Vendor;
				}
				SetValue();
			}
			#endregion

			else
			{
				// Applies only for allocation owners whose linked edit is the CODE field and whose
				// current index is inside the record count.
				if(TextExtensions.In(OwnerFrm,AllocationPanel.Current,AllocationTreeForm.Instance) && TextExtensions.isNotNull(ownerDh) && ownerDh.Database.RecordCount>ownerDh.Database.CurrentIndex && TextExtensions.isNotNull(LinkedEdt) && LinkedEdt._DataField=="CODE")
				{
					// A newly added row takes the whole item row; an existing row only updates
					// whichever of BUMO, VENDOR, HOKAN and NEXTBUMO its table has.
					if(ownerDh.Database.Table.Rows[ownerDh.Database.CurrentIndex].RowState==DataRowState.Added)
					{
						SqlHelper.CopyDt2Dt(MainData,ownerDh.Database);
					}
					else
					{
						//コードを変えたときでも、工程コードはクリアしない
						if(ownerDh.Database.FieldExist("BUMO"))
						{
							ownerDh.Database.Bumo=MainData.Bumo;
						}
						if(ownerDh.Database.FieldExist("VENDOR"))
						{
							ownerDh.Database.Vendor=MainData.Vendor;
						}
						if(ownerDh.Database.FieldExist("HOKAN"))
						{
							ownerDh.Database.Hokan=MainData.Hokan;
						}
						if(ownerDh.Database.FieldExist("NEXTBUMO"))
						{
							ownerDh.Database.NextBumo=MainData.NextBumo;
						}
					}
				}
				SetValue();
			}

			// SearchFrmDousa 0 closes this form; the steps below still run and use OwnerFrm.
			if(SystemSettings.SearchFrmDousa==0)
			{
				Close();
			}
			// The calculator and ten-key panels are switched only when visible.
			if(OwnerFrm.DPnlCale.Visible)
			{
				OwnerFrm.DPnlCale.Switch();
			}
			if(OwnerFrm.DPnl10Key.Visible)
			{
				OwnerFrm.DPnl10Key.Switch();
			}
			// On ReplacementForm, focus moves to the field that follows the one just filled.
			if(TextExtensions.In(OwnerFrm,ReplacementForm.Instance))
			{
				if(LinkedEdt==ReplacementForm.Instance.EditCode)
				{
					ReplacementForm.Instance.EditPDate.SetFocus();
				}
				if(LinkedEdt==ReplacementForm.Instance.EditOyaCode)
				{
					ReplacementForm.Instance.EditKEda.SetFocus();
				}
				if(LinkedEdt==ReplacementForm.Instance.EditDaitaiCode)
				{
					ReplacementForm.Instance.EditDaitaiName.SetFocus();
				}
			}
		}

		//適用ボタンを押したとき、引落伝票をセットする
		public void SetHiki(THikiRc HikiRc,TSlipRc OyaSlipRc)
		{
			// Builds one withdrawal from MainData's current row and the parent slip, with a fresh
			// HID from HikiTbl, and inserts it through a new HikiTable.
			HikiRc.HID=CommonLib.GetMaxID(AppStartup.HikiTbl);
			HikiRc.Code=MainData.Code;
			HikiRc.POrder=OyaSlipRc.POrder;
			HikiRc.PEda=OyaSlipRc.PEda;
			HikiRc.KVol=OwnerFrm.ActiveDh.Database.KeyVolume;
			HikiRc.OyaCode=OyaSlipRc.Code;
			HikiRc.Bumo=MainData.Bumo;
			HikiRc.Hokan=SqlHelper.GetHikiHokan(MainData.Code,MainData.Bumo,MainData.Hokan,OyaSlipRc.Code,OyaSlipRc.Bumo,MainData.DoMultiplicity,OyaSlipRc.Hand,"",-9);
			HikiRc.NextBumo=SqlHelper.GetNextBumo(MainData.Code,OyaSlipRc.Bumo,MainData.DoMultiplicity);
			HikiRc.Opt=OyaSlipRc.Opt;
			HikiRc.PickVol=0;
			HikiRc.PDate=OyaSlipRc.PDate;
			HikiRc.NDate=OyaSlipRc.NDate;
			HikiRc.TJitu=0;
			HikiRc.IDate="";
			// With KoutHiki 1 and a JCode, WCODE comes from the parent slip's row with the
			// smallest KBAN that is not 0 per NotEqOrNull; otherwise from the parent slip.
			if(OyaSlipRc.KoutHiki==1 && TextExtensions.isNotNull(OyaSlipRc.JCode))
			{
				HikiRc.WCode=SqlHelper.GetStr("Select WCODE from "+AppStartup.SlipTbl+" where "+SqlHelper.MakePOrderEStr(OyaSlipRc.POrder,OyaSlipRc.PEda,"")+" and KBAN=(Select Min(KBAN) from "+AppStartup.SlipTbl+" where "+SqlHelper.MakePOrderEStr(OyaSlipRc.POrder,OyaSlipRc.PEda,"")+" and "+AppStartup.LedgerDb.NotEqOrNull("KBAN","0")+" )");
			}
			else
			{
				HikiRc.WCode=OyaSlipRc.WCode;
			}
			HikiRc.Hand=OyaSlipRc.Hand;
			HikiRc.fromPS="";
			HikiRc.Note="";
			HikiRc.PSumi="";
			HikiRc.DoFukusuu=MainData.DoMultiplicity;
			HikiRc.DoSeiban=MainData.DoSeiban;
			HikiRc.SeibHku=MainData.ProductionClass;
			HikiRc.DoRirekiKo=MainData.DoRirekiKo;
			HikiRc.HikiKu=MainData.HikiKu;
			HikiRc.PickKu=MainData.PickKu;
			HikiRc.iBun=0;
			HikiRc.fromPS="";
			HikiTable BHiki=new HikiTable();
			// Insert flags differ from the withdrawal branch, which passes true for the fourth
			// argument.
			BHiki.Insert(HikiRc,TDMode.New,true,false,false);
		}

		#region [System.Windows.Forms.Form]のメソッドのオーバーライド
		//終了処理
		protected override void Dispose(bool disposing)			//disposing:メゾット内dispose(true)->true
		{															//		　ファイナライザdispose(false)->false
			// Components are released only on an explicit Dispose, not from the finalizer.
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region [System.Windows.Forms.Form]のメソッドのオーバーライド
		//コンポーネント設計時のイベント処理メゾット
		private void InitializeComponent()
		{
			DPanelSQL.SuspendLayout();
			DockPanelCondition.SuspendLayout();
			BasePnlLeft.SuspendLayout();
			TabCntMain.SuspendLayout();
			TabMain.SuspendLayout();
			TabSub.SuspendLayout();
			DPnlTrans.SuspendLayout();
			BatchPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.SourceBinding).BeginInit();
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
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// SItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1003, 640);
			this.Name = "SItem";
			this.Text = "SItem";
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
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
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Maintains rows of the table named by AppStartup.BunkTbl, keyed by CODE and VENDOR, through one
 * DataHouseControl built in Each_Load. The header boxes EditCode and EditMoto are taken from the
 * generated edit controls and drive the bulk actions: adding numbered VENDOR rows under one code,
 * copying every row of one code into another, copying several selected rows, deleting by code, and
 * inserting missing rows into the table named by AppStartup.TankTbl. New VENDOR values are
 * AppStartup.Network.UDCode followed by an increasing integer, and numbers already present are
 * skipped. After a change the grid is reloaded, either through EditDb_KeyDown or through a query
 * built from WhereCodeStr. The add, copy and delete actions return early when InTrans reports 1.
 */
using System;
using System.Windows.Forms;
using System.Data;
using AlneNix;
using System.Collections.Generic;

namespace OrderEntry {
	/// <summary>
	/// タンク車横持マスターメンテ
	/// </summary>
	public partial class BunkLovForm : DataEntryForm {
		static public BunkLovForm Instance;
		/// <summary>マスターCODEのエディットボックス</summary>
		public EditDbControl EditCode=new EditDbControl();
		/// <summary>複写元コードのエディットボックス</summary>
		public EditDbControl EditMoto=new EditDbControl();
		/// <summary>明細のCODEのエディットボックス</summary>
		public EditDbControl MeisCode=new EditDbControl();
		/// <summary>複数コードコピー時のSQLでのWhere指定用コード</summary>
		public List<string> WhereCodeList=new List<string>();
		/// <summary>複数コードコピー時のSQLでのWhere指定用文字列</summary>
		public string WhereCodeStr="";
		/// <summary>画面ライブラリ</summary>
		public BunkLovLibrary FrmLib;
		private System.ComponentModel.IContainer lti;

		/// <summary>タンク車横持マスターメンテ：初期状態</summary>
		public BunkLovForm() : base(){
			// Turns on only the main detail grid, the navigation panel, the record-select button
			// and the master bar; the sub data house, tab control, side panels and sub detail stay
			// off.
			FrmCnt.UseMainMei=true;
			FrmCnt.UseSubDh=false;
			FrmCnt.UseTabCnt=false;
			FrmCnt.UseLeftPanel=false;
			FrmCnt.UseSubMei=false;
			FrmCnt.UseRightPanel=false;
			FrmCnt.UseNaviPanel=true;
			FrmCnt.UseBtnSelectRecord=true;
			FrmCnt.UseBarMaster=true;

			InitializeComponent();
			// FrmLib and the base Lib point to the same library object.
			FrmLib=new BunkLovLibrary();
			Lib=FrmLib;
		}
		/// <summary>タンク車横持マスターメンテ：ロード直後</summary>
		public override void Each_Load(object sender,EventArgs e) { 
			LblUeTitle.Text=MessageTranslator.TransMsg(30547);
			// Builds the single data house on PnlNaviMeisai and adds one row before the edit boxes
			// are generated from its field, caption and attribute strings.
			DataHouseControl mainDh=new DataHouseControl(this,true,PnlNaviMeisai,null,null,false,1);
			mainDh.Database.AddRow(true);
			mainDh.AddSearchFieldList(false);
			mainDh.MakeEditDbAll(PnlNaviMeisai,Hint00,mainDh.GrdFieldStr,"",mainDh.GrdCaptnStr,mainDh.ZokuseiStr);
			// Every generated edit box gets the Enter-key search and the validation check. The
			// boxes bound to CODE and MOTOCODE replace the placeholder instances created by the
			// field initialisers, and those placeholders are disposed first.
			foreach(Control ctl in PnlNaviMeisai.Controls) {
				if(ctl is EditDbControl) {
					EditDbControl Tbx=(EditDbControl)ctl;
					Tbx.EditDbEdt0.KeyDown += new KeyEventHandler(this.EditDb_KeyDown);
					Tbx.Validating += new System.ComponentModel.CancelEventHandler(CheckOtherMaster);
					Tbx._LblPos=AppGlobals.EditLabelPos.Upper;
					if(Tbx._DataField=="CODE") {
						EditCode.Dispose();
						EditCode=Tbx;
					} else if(Tbx._DataField=="MOTOCODE") {
						EditMoto.Dispose();
						EditMoto=Tbx;
					}
				}
			}
			MainDh.On_MeisaiFocus += new DataHouseControl.MeisaiFocusEvent(this.MeisaiFocus);
			// MeisCode is the CODE box found in MainDh; while a row is being added, its key
			// handler copies its value into EditCode.
			MeisCode=MainDh.FindEditDb("CODE",true);
			MeisCode.KeyDown+=new KeyEventHandler(MeisCode_KeyDown);
			BtnKoNavi.Text=MessageTranslator.TransMsg(30548);
			BtnKoNavi.ToolTipText=MessageTranslator.TransMsg(30549);
			BtnKoNavi.Click += new EventHandler(BtnKoNavi_Click);
			BtnFukushaNavi.Click += new EventHandler(BtnFukushaNavi_Click);
			BtnFukushaNavi.Text=MessageTranslator.TransMsg(30550);
			BtnFukushaNavi.ToolTipText=MessageTranslator.TransMsg(30551);

			MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] {MenuMakeTank,MenuHenkan});
			// Registers the data house built above in DhList.
			DhList.Add(mainDh);
		}
		protected override void MakeObjFuncList() {
			base.MakeObjFuncList();
			// Binds the MenuMakeTank menu name to the fcMTank function item.
			AppStartup.Sessions.SetObjFunc(MenuMakeTank.Name,new FuncItem[] {AppStartup.FileLib.fcMTank});
		}

		void BtnKoNavi_Click(object sender,EventArgs e) {
			// Shows SectionForm2, brings it to the front and links it back to BtnKoNavi on this
			// form.
			ClickInvoker.FormShow(SectionForm2.SectionFormType,null,"",AppStartup.FileLib.fcSSect);
			SectionForm2.Frm.BringToFront();
			SectionForm2.Frm.SetLinkedBtn(BtnKoNavi,this);
		}
		/// <summary>マスター項目チェック</summary>
		void CheckOtherMaster(object sender,System.ComponentModel.CancelEventArgs e) {
			if(sender is EditDbControl){
				// Setting Cancel keeps focus in the box until CheckHead accepts its value.
				if(!SqlHelper.CheckHead(((EditDbControl)sender)._StrVal)) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30552));
					e.Cancel=true;
				}
			}
		}
		/// <summary>KeyEnter :処理実行</summary>
		public void EditDb_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e) {
			// Enter in an edit box reloads MainDh with the rows whose b.CODE equals the box text.
			// When WhereOrgStr is not blank it is ANDed on: for the text A1 and WhereOrgStr x=1
			// the query becomes select…from… where b.CODE=(quoted A1) and x=1 order by…. Other
			// handlers call this with EditCode.EditDbEdt0 to refresh the grid.
			if(e.KeyCode==Keys.Return && sender is TextBox) {
				TextBox Tbx=(TextBox)sender;
				string Add="";
				if(TextExtensions.isNotNull(MainDh.WhereOrgStr.Trim())) {
					Add=" and "+MainDh.WhereOrgStr;
				}
				string Sql=MainDh.SelectActStr+MainDh.FromActStr+" where b.CODE="+SqlHelper.MojiIns(Tbx.Text)+Add+" "+
					MainDh.OrderByActStr;
				MainDh.GetData(Sql,true,null);
			}
		}
		/// <summary>画面の内容チェック・更新前</summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh,bool NewRecord,ref AppGlobals.TKoushinMode koushinMode) {
			// Pools an error when LotS is zero or negative.
			if(Dh.Database.LotS<1) {Err.Pool(MessageTranslator.TransMsg(35823));}
		}
		/// <summary>追加モードでのチェック</summary>
		public override bool? EachValidatingChk(DataRowEditor AllData,string FName,object FVal,ref string ErrStr) {
			// Returns null when no rule applies. It returns false and appends a message when the
			// field is VENDOR, the vendor passes isNotNullBumo, and GetGku returns 2.
			bool? result=null;
			if(FName=="VENDOR" && TextExtensions.isNotNullBumo(AllData.Vendor)) {
				if(SqlHelper.GetGku(AllData.Vendor,true)==2){
					ErrStr=TextExtensions.AddLine(ErrStr,MessageTranslator.TransMsg(14588));
					result=false;
				}
			}
			return result;
		}
		/// <summary>複製の時に使う未使用のUDコード番号</summary>
		public override int GetNewUDCode(int ud) {
			// Counts from ud upward until no row in the active table has the current EditCode with
			// VENDOR equal to UDCode plus the number. With UDCode U, ud 1 and existing rows U1 and
			// U2, the result is 3. EditCode must already hold the target code.
			while(0<SqlHelper.GetInt("select count(*) from "+ActiveData.tName+" where CODE="+SqlHelper.MojiIns(EditCode._StrVal)+
				" and VENDOR="+SqlHelper.MojiIns(AppStartup.Network.UDCode+ud.ToString()))) {
				ud++;
			}
			return ud;
		}

		/// <summary>[BtnTuika00]登録ボタンをクリックした時</summary>
		public override void On_BtnTuika00_Click(object sender,EventArgs e) {
			int intransflg=0;
			try {
				if(ActiveData.RecordCount_Old<=0) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32816));
					return;
				}
				intransflg=SqlHelper.InTrans(AppGlobals.cSousa+Name);if(intransflg==1) {return;}
				EditCode._StrVal=ActiveData.Code;
				if(TextExtensions.isNull(EditCode._StrVal)) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(426));return;
				}
				int num;
				int udflg=1;
				int cnt=0;
				// num is how many rows to add; 0 stops before any confirmation.
				num=CheckFukushaKaisuu(MessageTranslator.TransMsg(30553));
				if(num==0) {return;}
				if(!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(1612)+EditCode._StrVal+MessageTranslator.TransMsg(247)+AppStartup.Network.UDCode+
					MessageTranslator.TransMsg(30554)+num.ToString())) {return;}
				// Begins a transaction only when batch commit is on and no transaction is already
				// open.
				if(intransflg==0 && AppStartup.Network.DoCommitIkkatu) {SqlHelper.BeginTrans(AppGlobals.cSousa+Name,true);}
				BunkEntity bunkMst=new BunkEntity();
				// Tries VENDOR UDCode plus 1, 2, 3 and so on, and inserts only where GetSQL finds
				// no row, until num rows have been inserted. With num 2 and U1 already present, U1
				// is skipped and U2 and U3 are added.
				do {
					if(!bunkMst.GetSQL("select * from "+AppStartup.BunkTbl+" where CODE="+SqlHelper.MojiIns(EditCode._StrVal)+
						" and VENDOR="+SqlHelper.MojiIns(AppStartup.Network.UDCode+udflg.ToString()),false)) {
						bunkMst.AddRow(true);cnt++;
						bunkMst.Code=EditCode._StrVal;
						bunkMst.Vendor=AppStartup.Network.UDCode+udflg.ToString();
						bunkMst.Post(true,false,true);
					}
					udflg++;
				} while(cnt<num);
				// Clears the maintenance buttons, then reloads the grid for the code.
				MentBtnsChecked(ActiveDh.BtnAll,false,false);
				EditDb_KeyDown(EditCode.EditDbEdt0,new KeyEventArgs(Keys.Return));
				if(AppStartup.Network.DoCommitIkkatu) {
					DPnlTrans.ShowTrans(AppGlobals.cSousa+Name);
				}
			} catch(Exception ex) {
				if(AppStartup.Network.DoCommitIkkatu) {
					SqlHelper.RBTransErr(AppGlobals.cSousa+Name,ex);
				} else {
					AppStartup.Err.Show(AppGlobals.cSousa+Name,ex);
				}
			}
		}
		/// <summary>[BtnFukushaNavi]複写ボタン（複数コードがある時）</summary>
		void BtnFukushaNavi_Click(object sender,EventArgs e) {
			int intransflg=0;
			try {
				intransflg=SqlHelper.InTrans(AppGlobals.cSousa+Name);if(intransflg==1) {return;}
				if(TextExtensions.isNull(EditCode._StrVal) || TextExtensions.isNull(EditMoto._StrVal)) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30555));
					return;
				}
				BunkEntity stationMotoMst=new BunkEntity();
				TBunkRc mst=new TBunkRc();
				DialogButton result;
				// When the target code already has rows, a three-way dialog decides what happens:
				// Abort stops, No deletes the target's rows before copying, and any other answer
				// keeps them. When there are no rows, a plain confirmation is shown and the result
				// is treated as Yes.
				if(stationMotoMst.GetSQL("select * from "+AppStartup.BunkTbl+" where CODE="+SqlHelper.MojiIns(EditCode._StrVal),false)) {
					result=AppStartup.Ui.MsgDlg3(MessageTranslator.TransMsg(30556)+"\r\n"+MessageTranslator.TransMsg(30557)+"\r\n"+
						MessageTranslator.TransMsg(30558)+"\r\n"+MessageTranslator.TransMsg(30559)+"\r\n"+MessageTranslator.TransMsg(19261));
					if(result==DialogButton.Abort)return;
				} else {
					if(!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30560)+EditMoto._StrVal+" → "+EditCode._StrVal)) {return;}
					result=DialogButton.Yes;
				}
				// Unlike the add action, this begins a transaction whenever none is open, whether
				// or not batch commit is on.
				if(intransflg==0) {SqlHelper.BeginTrans(AppGlobals.cSousa+Name,true);}
				if(result==DialogButton.No) {
					SqlHelper.ExeSQL("delete from "+AppStartup.BunkTbl+" where CODE="+SqlHelper.MojiIns(EditCode._StrVal));
				}
				if(stationMotoMst.GetSQL("select * from "+AppStartup.BunkTbl+" where CODE="+SqlHelper.MojiIns(EditMoto._StrVal),false)) {
					BunkEntity mainMst=new BunkEntity();
					// Copies each source row with its CODE replaced. A row is skipped when the
					// target already has that VENDOR, so kept rows are not duplicated.
					do {
						mst=stationMotoMst.All;
						mst.Code=EditCode._StrVal;
						if(TextExtensions.isNull(SqlHelper.GetStr("select CODE from "+AppStartup.BunkTbl+" where CODE="+SqlHelper.MojiIns(mst.Code)+
							" and VENDOR="+SqlHelper.MojiIns(mst.Vendor)))) {
							mainMst.Insert(mst,TDMode.err,true);
						}
					} while(stationMotoMst.Next());
				}
				MentBtnsChecked(ActiveDh.BtnAll,false,false);
				EditDb_KeyDown(EditCode.EditDbEdt0,new KeyEventArgs(Keys.Return));
				if(TextExtensions.isNull(EditMoto._StrVal)) {
					EditCode._StrVal="";
				}
				DPnlTrans.ShowTrans(AppGlobals.cSousa+Name);
			} catch(Exception ex) {
				SqlHelper.RBTransErr(AppGlobals.cSousa+Name,ex);
			}
		}
		/// <summary>[WhereSqlAdd]複数選択行の複写と抽出用コードの追加</summary>
		void WhereSqlAdd(List<int> ZokuseiKanriFlg) {
			DataRowEditor kind=new DataRowEditor();
			// The condition 1=2 matches no rows, so only the column layout is loaded.
			string sql="select * from "+ActiveData.tName+" where 1=2";
			kind.GetSQL(sql,false);
			int udflg=1;
			// Each selected grid index becomes a new row. Only columns that also exist in the
			// active data are copied.
			foreach(int i in ZokuseiKanriFlg) {
				DataRow row=kind.Table.NewRow();
				for(int j=0;j<kind.Table.Columns.Count;j++){
					if(ActiveData.FieldExist(kind.Table.Columns[j].ColumnName)) {
						row[j]=ActiveData.Table.Rows[i][kind.Table.Columns[j].ColumnName];
					}
				}
				// When the code changes from the previous row, the number restarts at 1 and the
				// new code is added once to WhereCodeList and ORed into WhereCodeStr. For selected
				// codes A, A and B, both A rows get numbers in one sequence and B starts again
				// from 1.
				if(EditCode._StrVal!=AppStartup.Ui.ConvS(row["CODE"])) {
					if(!WhereCodeList.Contains(AppStartup.Ui.ConvS(row["CODE"]))) {
						WhereCodeList.Add(AppStartup.Ui.ConvS(row["CODE"]));
						WhereCodeStr+=" or b.CODE="+SqlHelper.MojiIns(AppStartup.Ui.ConvS(row["CODE"]));
					}
					EditCode._StrVal=AppStartup.Ui.ConvS(row["CODE"]);udflg=1;
				}
				udflg=GetNewUDCode(udflg);
				row["VENDOR"]=AppStartup.Network.UDCode+udflg.ToString();
				SqlHelper.SetTodayInputDate(row,false,false);
				kind.Table.Rows.Add(row);
				// Each row is posted before the next number is looked up.
				kind.Post(true,false,true);
			}
		}
		/// <summary>[On_BtnCopy_Click]複写ボタンをクリックした時</summary> 
		public override void On_BtnCopy_Click(object sender,EventArgs e) {
			int intransflg=0;
			// Restarts the reload filter with only the active code on every click.
			WhereCodeList.Clear();
			WhereCodeList.Add(ActiveData.Code);
			WhereCodeStr=" b.CODE="+SqlHelper.MojiIns(ActiveData.Code);
			try {
				if(ActiveData.RecordCount_Old<=0) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));
					return;
				}
				if(AppStartup.Network.DoCommitIkkatu) {intransflg=SqlHelper.InTrans(AppGlobals.cSousa+Name);}
				if(intransflg==1) {return;}
				EditCode._StrVal=ActiveData.Code;
				if(TextExtensions.isNull(EditCode._StrVal)) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(426));return;
				}
				List<int> ZokuseiKanriFlg=ActiveDh.SelectedList(0,true);
				// With one or no selected row, the base copy runs. With several, the user confirms
				// the count and WhereSqlAdd copies them.
				if(ZokuseiKanriFlg.Count<=1) {
					base.On_BtnCopy_Click(sender,e);
					if(CopyCanceled){
						return;
					}
				} else {
					if(!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(28240)+ZokuseiKanriFlg.Count.ToString())) {return;}
					if(intransflg==0 && AppStartup.Network.DoCommitIkkatu) {SqlHelper.BeginTrans(AppGlobals.cSousa+Name,true);}
					WhereSqlAdd(ZokuseiKanriFlg);
				}
				MentBtnsChecked(ActiveDh.BtnAll,false,false);
				// Reloads every code touched by the copy, joined by OR.
				string Sql=MainDh.SelectActStr+MainDh.FromActStr+" where "+WhereCodeStr+" "+
					MainDh.OrderByActStr;
				MainDh.GetData(Sql,true,null);
				if(AppStartup.Network.DoCommitIkkatu) {
					DPnlTrans.ShowTrans(AppGlobals.cSousa+Name);
				}
			} catch(Exception ex) {
				if(AppStartup.Network.DoCommitIkkatu) {
					SqlHelper.RBTransErr(AppGlobals.cSousa+Name,ex);
				} else {
					AppStartup.Err.Show(AppGlobals.cSousa+Name,ex);
				}
			}
		}
		/// <summary>[BtnDel]削除ボタンをクリックした時（複数選択対応）</summary>
		public override void On_BtnDel_Click(object sender,EventArgs e) {
			int intransflg=0;
			try {
				if(ActiveData.RecordCount_Old<=0) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));
					return;
				}
				intransflg=SqlHelper.InTrans(AppGlobals.cSousa+Name);if(intransflg==1) {return;}
				List<int> ZokuseiKanriFlg=ActiveDh.SelectedList(0,false);
				// When rows are selected, the base delete handles them, and this method stops
				// unless its result is Succeed. Otherwise every grid row with the active code is
				// selected for the confirmation. Cancelling clears all selections, and confirming
				// deletes every row of that code.
				if(ZokuseiKanriFlg.Count>=1) {
					base.On_BtnDel_Click(sender,e);
					if(ActiveDh.result!=AppGlobals.KoushinResult.Succeed){return;}
				} else {
					EditCode._StrVal=ActiveData.Code;
					for(int i=0;i<ActiveDh.Grid.Rows.Count;i++) {
						if(AppStartup.Ui.ConvS(ActiveDh.Grid["CODE",i].Value)==EditCode._StrVal) {
							ActiveDh.Grid.Rows[i].Selected=true;
						}
					}
					if(!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(32817)+"\r\n"+MessageTranslator.TransMsg(1739)+" = "+EditCode._StrVal)) {
						for(int i=0;i<ActiveDh.Grid.Rows.Count;i++) {
							ActiveDh.Grid.Rows[i].Selected=false;
						}
						return;
					}
					if(intransflg==0) {SqlHelper.BeginTrans(AppGlobals.cSousa+Name,true);}
					SqlHelper.ExeSQL("delete from "+AppStartup.BunkTbl+" where CODE="+SqlHelper.MojiIns(EditCode._StrVal));
				}
				// Reloads the data house after either delete path.
				ActiveDh.GetAllData();
				DPnlTrans.ShowTrans(AppGlobals.cSousa+Name);
			} catch(Exception ex) {
				SqlHelper.RBTransErr(AppGlobals.cSousa+Name,ex);
			}
		}
		void MeisCode_KeyDown(object sender,KeyEventArgs e) {
			// Mirrors the detail CODE into EditCode only while the main row is a newly added one.
			if(MainData.DbState==System.Data.DataRowState.Added) {
				EditCode._StrVal=MeisCode._StrVal;
			}
		}
		public override void EachCheckAfterAddRecord(DataHouseControl Dh) {
			// Widens a splitter that is narrower than 50 to 70.
			if(BasePnlCenter.SplitterDistance<50) {
				BasePnlCenter.SplitterDistance=70;
			}
			// The new row takes its code from EditCode.
			MainData.Code=EditCode._StrVal;
			string errStr="";
			EachValidatingChk(MainData,"CODE",MainData.Code,ref errStr);
		}
		void MeisaiFocus(DataHouseControl dataHouse) {
			// Focus goes to SDATE once a code is filled in, otherwise to CODE.
			if(TextExtensions.isNotNull(MeisCode._StrVal)) {
				MainDh.MeisaiFocus("SDATE");
			} else {
				MainDh.MeisaiFocus("CODE");
			}
		}
		/// <summary>戻るボタンをクリックした時</summary>
		public override void On_BtnSelectRecord_Click(object sender,EventArgs e) {
			// Does nothing when no record exists.
			if(!ActiveData.ExistRecord){return;}
			EditCode._StrVal=ActiveData.Code;
		}

		private void MenuMakeTank_Click(object sender,EventArgs e) {
			int num=0;
			if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(13361))) { return; }
			int id; BunkEntity bunkMst=new BunkEntity();
			try {
				AppStartup.Ui.MouseH();
				// Selects every row whose CODE and VENDOR pair has no matching row in the TankTbl
				// table.
				if (bunkMst.GetSQL("select * from "+AppStartup.BunkTbl+" Where not Exists(Select CODE,VENDOR from "+
					AppStartup.TankTbl+" Where CODE="+AppStartup.BunkTbl+".CODE and VENDOR="+AppStartup.BunkTbl+".VENDOR)",false)) {
					// Inserts one TankTbl row per missing pair, with consecutive TID values from
					// the next ID. With a next ID of 10 and three missing pairs, the TIDs are 10,
					// 11 and 12. CanLockContLastID is called before the loop and UnLockContLastID
					// after it.
					id=CommonLib.GetNextID_fromTbl_or_Cont(AppStartup.TankTbl);
					CommonLib.CanLockContLastID(AppStartup.TankTbl);
					do {
						num+=SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into "+ AppStartup.TankTbl+" (CODE,VENDOR" +
							",TID"+SqlHelper.DateUserStr(false)+")values("+SqlHelper.MojiIns(bunkMst.Code)+","+
							SqlHelper.MojiIns(bunkMst.Vendor)+","+id.ToString()+SqlHelper.DateUserVal(false)+")",true);
						id++;
					} while (bunkMst.Next());
					CommonLib.UnLockContLastID(AppStartup.TankTbl);
				}
				// num sums the insert results; zero shows a message and stops before Redisplay.
				if(num==0) {
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(1552));return;
				}
				AppStartup.Ui.MsgS(num+MessageTranslator.TransMsg(1553));
				Redisplay(0);
			} finally{
				// Frees the entity and calls MouseD on both the normal and the exception path.
				bunkMst.Free();
				AppStartup.Ui.MouseD();
			}
		}
	}
}

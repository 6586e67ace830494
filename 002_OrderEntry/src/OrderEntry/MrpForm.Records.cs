/*
 * Builds rows in the table named by AppStartup.SeikTbl from the item and header tables,
 * recalculates stock from those rows, saves quantity and date edits on seiban rows, fills the
 * detail panels for the clicked grid cell, and mails one CSV file per vendor. Most write handlers
 * follow the same order: confirm with a dialog, open a transaction, run SQL, reload MainDh and the
 * today column, then end the transaction, rolling back through RBTransErr on an exception. Inserts
 * avoid duplicates by first checking for an existing row with the same CODE, BUMO (and NEXTBUMO
 * where used) and the SKUBU value being written. Detail queries are built by appending a
 * where-clause to each handler's SelectOrgStr, FromOrgStr and OrderByOrgStr.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using AlneNix;
namespace OrderEntry {
	public partial class MrpForm : DataEntryForm {
		/// <summary>
		/// Inserts a SKUBU=0 row, with NEXTBUMO set to AppGlobals.NotNextBumo, for each item and
		/// header pair whose DOSEIBAN is 2 or 4. Rows failing the DOFUKUSUU condition are taken
		/// only for the header's MAINBUMO.
		/// </summary>
		void InsertProductionRecords(object sender,EventArgs e) {
			if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(19980)+"\r\n"+MessageTranslator.TransMsg(2179)))
				return;
			try{
				// The PROJONLY restriction is added only when WriteSeikProjOnly is off; otherwise
				// projFilter stays empty.
				string projFilter="";
				if(!SystemSettings.WriteSeikProjOnly) {
					projFilter="h.PROJONLY in(0,2)";
				}
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(30910),false);
				UiMessages.MouseHgls(Footer,MessageTranslator.TransMsg(2181));
				// The not-Exists subquery lets the handler be run again without duplicating a
				// SKUBU=0 row that already exists for the same CODE and BUMO.
				SqlHelper.ExeSQL_for_InsertWithUserSql(
					"Insert into "+AppStartup.SeikTbl+"(CODE,BUMO,NEXTBUMO,SKUBU"+SqlHelper.DateUserStr(false)+") Select i.CODE,BUMO,"+SqlHelper.MojiIns(AppGlobals.NotNextBumo)+",0"+SqlHelper.DateUserVal(false)+" from "+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h "
					+" where i.CODE=h.CODE and DOSEIBAN in(2,4) "
					+" and "+AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9")+" and DOFUKUSUU in (0,1,2,3)"+SqlHelper.AndPlus(projFilter)
					+" and ("+AppStartup.LedgerDb.NotEqOrNull("DOFUKUSUU","0")+" or i.BUMO=h.MAINBUMO)"
					+" and not Exists(select CODE from "+AppStartup.SeikTbl+" where (CODE=i.CODE)and(BUMO=i.BUMO)and(SKUBU=0))"
					,true);

				// Reloading happens inside the transaction, before EndTrans, so the grid shows the
				// rows just inserted.
				MainDh.GetAllData();
				RefreshTodayColumn();
				UiMessages.MouseDef(Footer);
				SqlHelper.EndTrans(MessageTranslator.TransMsg(30910));
			}
			catch(Exception ex) {
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(30910),ex);
			}
		}
		/// <summary>
		/// Uses the same selection as InsertProductionRecords, except that rows are picked by
		/// HCTENKANRI=1 instead of DOSEIBAN. With FixNewData set, the work is passed to
		/// UiMessages.MakeSeikRecord with the equivalent where-clause; otherwise a direct insert
		/// runs.
		/// </summary>
		void CreateSeikRecordsFromHead(object sender,EventArgs e) {
			int count=0;
			if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(2182)+"\r\n"+MessageTranslator.TransMsg(2179)))
				return;
			try{
				string projFilter="";
				if(!SystemSettings.WriteSeikProjOnly) {
					projFilter="h.PROJONLY in(0,2)";
				}
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(30911),false);
				UiMessages.MouseHgls(Footer,MessageTranslator.TransMsg(2181));
				if(SystemSettings.FixNewData) {
					UiMessages.MakeSeikRecord("HCTENKANRI=1 and "+AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9")+" and DOFUKUSUU in (0,1,2,3)"+SqlHelper.AndPlus(projFilter)+
					" and ("+AppStartup.LedgerDb.NotEqOrNull("DOFUKUSUU","0")+" or i.BUMO=h.MAINBUMO)",ref count);
				}
				else {
					// This branch needs the not-Exists guard in its SQL because it writes the rows
					// itself rather than going through MakeSeikRecord.
					SqlHelper.ExeSQL(
						"Insert into "+AppStartup.SeikTbl+"(CODE,BUMO,NEXTBUMO,SKUBU"+SqlHelper.DateUserStr(false)+") Select i.CODE,BUMO,"+SqlHelper.MojiIns(AppGlobals.NotNextBumo)+",0"+SqlHelper.DateUserVal(false)+" from "+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h "
						+" where i.CODE=h.CODE and HCTENKANRI=1 and "+AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9")+" and DOFUKUSUU in (0,1,2,3)"+SqlHelper.AndPlus(projFilter)+
						" and ("+AppStartup.LedgerDb.NotEqOrNull("DOFUKUSUU","0")+" or i.BUMO=h.MAINBUMO)"+
						"  and not Exists(select CODE from "+AppStartup.SeikTbl+" where (CODE=i.CODE)and(BUMO=i.BUMO)and(SKUBU=0))"
					);
				}
				MainDh.GetAllData();
				RefreshTodayColumn();
				UiMessages.MouseDef(Footer);
				SqlHelper.EndTrans(MessageTranslator.TransMsg(30911));
			}
			catch(Exception ex) {
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(30911),ex);
			}
		}

		/// <summary>
		/// After a three-line confirmation, rebuilds rows through MakeSeikAll with SetSeisanOnly
		/// false, so the SETGRP filter is not applied. MakeSeikAll opens no transaction of its own,
		/// so it runs inside the one begun here.
		/// </summary>
		void ResetAllSeik(object sender,EventArgs e) {
			if(UiMessages.MsgDlg(MessageTranslator.TransMsg(30912)+"\r\n"+MessageTranslator.TransMsg(30887)+"\r\n"+MessageTranslator.TransMsg(30913))) {
				try{
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(30914),false);

					MakeSeikAll(false,Footer);
					Redisplay(0);
					RefreshTodayColumn();
					UiMessages.MouseDef(Footer);

					MainDh.GetAllData();
					SqlHelper.EndTrans(MessageTranslator.TransMsg(30914));
				}
				catch(Exception ex) {
					SqlHelper.RBTransErr(MessageTranslator.TransMsg(30914),ex);
				}
			}
		}

		/// <summary>
		/// Runs two inserts. The first writes SKUBU=0 rows for items with NOKANRI 0 or 2, through
		/// MakeSeikRecord or direct SQL depending on FixNewData. The second always writes SKUBU=6
		/// rows for items whose DOSEIBAN is not 2 or 4. Footer may be null, in which case the
		/// cursor message is skipped. The caller owns the transaction.
		/// </summary>
		public void MakeSeikAll(bool SetSeisanOnly,ProgressStatusStrip Footer) {
			int count=0;
			string setFilter;
			string projFilter="";
			if(!SystemSettings.WriteSeikProjOnly) {
				projFilter="h.PROJONLY in(0,2)";
			}
			if(Footer!=null) {
				UiMessages.MouseHgls(Footer,MessageTranslator.TransMsg(2181));
			}
			// When SetSeisanOnly is true, both inserts are limited to items with a non-null
			// i.SETGRP.
			if(SetSeisanOnly) {
				setFilter=SqlHelper.IsNotNull("i.SETGRP",false);
			}
			else {
				setFilter="";
			}
			if(SystemSettings.FixNewData) {
				UiMessages.MakeSeikRecord("NOKANRI in(0,2) and DOFUKUSUU in (0,1,2,3)"+SqlHelper.AndPlus(projFilter)+
				" and ("+AppStartup.LedgerDb.NotEqOrNull("DOFUKUSUU","0")+
				" or i.BUMO=h.MAINBUMO)"+SqlHelper.AndPlus(setFilter),ref count);
			}
			else {
				SqlHelper.ExeSQL_for_InsertWithUserSql(
					"Insert into "+AppStartup.SeikTbl+"(CODE,BUMO,NEXTBUMO,SKUBU"+SqlHelper.DateUserStr(false)+") Select i.CODE,i.BUMO,"+SqlHelper.MojiIns(AppGlobals.NotNextBumo)+",0"+SqlHelper.DateUserVal(false)
					+" from "+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h "
					+" where i.CODE=h.CODE and DOFUKUSUU in (0,1,2,3)"+SqlHelper.AndPlus(projFilter)+
					" and ("+AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","0")+" or i.BUMO=h.MAINBUMO)"+
					" and i.NOKANRI in(0,2)"+SqlHelper.AndPlus(setFilter)+
					" and not Exists(select CODE from "+AppStartup.SeikTbl+" where (CODE=i.CODE)and(BUMO=i.BUMO)and(SKUBU=0))"
					,true);
			}
			// Because the outer clause keeps DOFUKUSUU to 0–3, the "in (3,4,5)" test can only pass
			// for 3. For example, a header with DOFUKUSUU=1 gets a SKUBU=6 row only for its
			// MAINBUMO, while DOFUKUSUU=3 gets one for each BUMO.
			SqlHelper.ExeSQL_for_InsertWithUserSql(

				"Insert into "+AppStartup.SeikTbl+"(CODE,BUMO,NEXTBUMO,SKUBU"+SqlHelper.DateUserStr(false)+") Select i.CODE,BUMO,"+SqlHelper.MojiIns(AppGlobals.NotNextBumo)+",6"+SqlHelper.DateUserVal(false)+" from "+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h "
				+" where i.CODE=h.CODE and not DOSEIBAN in(2,4) "
				+" and "+AppStartup.LedgerDb.NotEqOrNull("i.FIXLEVEL","1")+" "
				+" and NOKANRI in(0,2) and DOFUKUSUU in (0,1,2,3)"+SqlHelper.AndPlus(projFilter)+
				" and (DOFUKUSUU in (3,4,5) or i.BUMO=h.MAINBUMO)"+
				" and "+AppStartup.LedgerDb.NotEqOrNull("h.OYAK","0")+SqlHelper.AndPlus(setFilter)
				+" and not Exists(select CODE from "+AppStartup.SeikTbl+" where (CODE=i.CODE)and(BUMO=i.BUMO)and(SKUBU=6))"
				,true);
		}

		void ReloadView(object sender,EventArgs e) {
			ApplyColorScheme();
		}
		void ShowJournal(object sender,EventArgs e) {
			ClickInvoker.FormShow(JournalView.ViewType,null,"",Fields.fcXJrnlVw,MainForm2.Instance);
		}
		/// <summary>
		/// Adds one SKUBU=13 row for the current main-grid record, carrying its HOKAN. The record
		/// is refused when DoSeiban is 2 or 4, with the message naming which of the two it is, and
		/// also when a SKUBU=13 row already exists for the same CODE, BUMO and NEXTBUMO.
		/// </summary>
		void AddShipmentRecord(object sender,EventArgs e) {
			if(ActiveDh!=MainDh||!MainData.ExistRecord)
				return;
			// The key values are captured before any dialog, so the insert uses the record that
			// was current when the handler started.
			string code=MainData.Code; string bumo=MainData.Bumo; string nextBumo=MainData.NextBumo; string hokan=MainData.Hokan;
			if(new List<int> {2,4}.Contains(MainData.DoSeiban)) {
				string kind=MessageTranslator.TransMsg(38744);
				if(MainData.DoSeiban==4) {
					kind=MessageTranslator.TransMsg(38743);
				}
				UiMessages.MsgS(MessageTranslator.TransMsg(46766)+"\r\n"+MessageTranslator.TransMsg(1612)+code+"  "+MessageTranslator.TransMsg(5433)+bumo+"  "+MessageTranslator.TransMsg(14517)+nextBumo+"  "+MessageTranslator.TransMsg(46767)+kind);
				return;
			}
			// The existence check runs before the transaction and lock. The insert itself runs
			// only after LockWithCode on the same code.
			if(0<SqlHelper.GetInt(
				"select count(*) from "+AppStartup.SeikTbl+" where CODE="+SqlHelper.MojiIns(code)+" and BUMO="+SqlHelper.MojiIns(bumo)+" and NEXTBUMO="+SqlHelper.MojiIns(nextBumo)+" and SKUBU=13")) {
				UiMessages.MsgS(MessageTranslator.TransMsg(46759)+"\r\n"+MessageTranslator.TransMsg(1612)+code+"  "+MessageTranslator.TransMsg(5433)+bumo+"  "+MessageTranslator.TransMsg(14517)+nextBumo);
				return;
			}
			if(UiMessages.MsgDlg(MessageTranslator.TransMsg(46760)+"\r\n"+MessageTranslator.TransMsg(1612)+code+"  "+MessageTranslator.TransMsg(5433)+bumo+"  "+MessageTranslator.TransMsg(14517)+nextBumo)) {
				try {
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(46707),true);
					SqlHelper.LockWithCode(code,true);
					SqlHelper.ExeSQL_for_InsertWithUserSql("insert into "+AppStartup.SeikTbl+" (CODE,BUMO,NEXTBUMO,HOKAN,SKUBU) values ("
					+SqlHelper.MojiIns(code)+","+SqlHelper.MojiIns(bumo)+","+SqlHelper.MojiIns(nextBumo)+","+SqlHelper.MojiIns(hokan)+",13)",true);
					SqlHelper.EndTrans(MessageTranslator.TransMsg(46707));
					Redisplay(0);
					UiMessages.MsgEnd();
				}
				catch(DbOperationException ex) {
					SqlHelper.RBTransErr(MessageTranslator.TransMsg(46707),ex);
				}
			}
		}
		/// <summary>
		/// Adds SKUBU=13 rows for every record in the logic-filtered copy of MainDh whose DoSeiban
		/// is 0 or 1 and which has no SKUBU=13 row yet. The running total of inserted rows is shown
		/// at the end.
		/// </summary>
		void AddShipmentsForAll(object sender,EventArgs e) {
			if(ActiveDh!=MainDh||!MainData.ExistRecord)
				return;
			if(UiMessages.MsgDlg(MessageTranslator.TransMsg(46761)+"\r\n"+MessageTranslator.TransMsg(46768))) {
				LogicMainData=ClickInvoker.DbFilterForLogic(MainDh,9);
				try {
					AppStartup.Counter.Start(MessageTranslator.TransMsg(46762),LogicMainData.RecordCount);
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(46762),true);
					// All codes in the filtered set are locked up front, so the whole loop runs
					// under one transaction.
					SqlHelper.LockWithCodesFromDt(LogicMainData);
					string code="";
					string bumo="";
					string nextBumo="";
					int inserted=0;
					// The do-while processes the first record before calling Next. The body
					// therefore runs once even if Next immediately returns false.
					LogicMainData.First();
					do {
						AppStartup.Counter.Count();
						// Only the first record of each run of equal CODE/BUMO/NEXTBUMO is
						// examined, which saves repeated queries when the data is ordered by that
						// key. Equal keys that are not adjacent are still caught by the count(*)
						// check.
						if(code!=LogicMainData.Code||bumo!=LogicMainData.Bumo||nextBumo!=LogicMainData.NextBumo) {
							code=LogicMainData.Code; bumo=LogicMainData.Bumo; nextBumo=LogicMainData.NextBumo;
							if(new List<int> {0,1}.Contains(LogicMainData.DoSeiban)&&0==SqlHelper.GetInt(
							"select count(*) from "+AppStartup.SeikTbl+" where CODE="+SqlHelper.MojiIns(code)+" and BUMO="+SqlHelper.MojiIns(bumo)+" and NEXTBUMO="+SqlHelper.MojiIns(nextBumo)+" and SKUBU=13")) {
								inserted+=SqlHelper.ExeSQL_for_InsertWithUserSql("insert into "+AppStartup.SeikTbl+" (CODE,BUMO,NEXTBUMO,HOKAN,SKUBU) values ("
								+SqlHelper.MojiIns(code)+","+SqlHelper.MojiIns(bumo)+","+SqlHelper.MojiIns(nextBumo)+","+SqlHelper.MojiIns(LogicMainData.Hokan)+",13)",true);
							}
						}
					} while(LogicMainData.Next());
					SqlHelper.EndTrans(MessageTranslator.TransMsg(46762));
					AppStartup.Counter.Stop();
					Redisplay(0);
					UiMessages.MsgEnd(inserted);
				}
				catch(DbOperationException ex) {
					SqlHelper.RBTransErr(MessageTranslator.TransMsg(46762),ex);
				}
			}
		}
		/// <summary>
		/// Saves an edited seiban row only when KVOL or NDATE differs from its original value. A
		/// row where neither changed, or where there is no current row, returns without opening a
		/// transaction.
		/// </summary>
		void SaveSeibanEdit(object sender,EventArgs e) {
			editHeader.EndEditAll();
			if(!editHeader.Database.CurrentExist()||(editHeader.Database.KeyVolume==UiMessages.ConvD(editHeader.Database.GetOrgVal("KVOL"))&&editHeader.Database.NDate==editHeader.Database.GetOrgVal("NDATE").ToString())) {
				return;
			}
			try {
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(45784),true);
				// The seiban and BEda are locked before SeibanKVolNDateChk validates the new
				// quantity and date.
				SqlHelper.LockWithSeibAll(editHeader.Database.Seiban,editHeader.Database.BEda,true);
				SeibanTable seiban=editHeader.Database as SeibanTable;
				SeibanKVolNDateChk(seiban,editHeader.Database.KeyVolume,editHeader.Database.NDate);

				// The AllocationManager is created on first use and then reused in later saves.
				if(eventCache==null) eventCache=new AllocationManager(SystemSettings);

				// oSB is the row as loaded and nSB is the edited row. Both go to the allocation
				// calls so that they can act on the difference.
				TSeibRc oSB=seiban.AllOrg;
				TSeibRc nSB=seiban.All;
				string Msg="";
				// Only HLevel 1 rows pass through MentSeibAllSeib. A non-empty Msg it returns is
				// passed to Err.Exit before anything is written.
				if(editHeader.Database.HLevel==1) {
					eventCache.MentSeibAllSeib(editHeader.Database,oSB,nSB,ref Msg,false);
				}
				if(TextExtensions.isNotNull(Msg)) {
					AppStartup.Err.Exit(Msg);
				}
				seiban.Put(nSB);
				seiban.Update(false);
				// MentSeibSeik runs after Update, so the related rows are adjusted against the
				// saved seiban row.
				eventCache.MentSeibSeik(oSB,nSB);
				editHeader.GetData();
				MainDh.GetData();
				SqlHelper.EndTrans(MessageTranslator.TransMsg(45784));
			}
			catch(DbOperationException ex) {
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(45784),ex);
			}
		}
		/// <summary>
		/// Discards the grid edit and the binding-source edit, then reloads editHeader so the
		/// values come from the database.
		/// </summary>
		void CancelEdits(object sender,EventArgs e) {
			editHeader.Grid.CancelEdit();
			editHeader.bSrc.CancelEdit();
			editHeader.GetData();
		}
		/// <summary>
		/// A non-empty value accepted by SetDateFormatChk is rewritten into display format. An
		/// empty or rejected value cancels validation and restores OrgStrVal. This means an empty
		/// cell keeps the focus and gets its previous value back, so a date cannot be cleared here.
		/// </summary>
		void ValidateDateCell(object sender,CancelEventArgs e) {
			EditDbControl cell=sender as EditDbControl;
			string value=cell._StrVal;
			if(TextExtensions.isNotNull(value)&&UiMessages.SetDateFormatChk(ref value,true)) {
				string shown=UiMessages.ShowDateFormat(value);
				if(cell._StrVal!=shown) {
					cell._StrVal=shown;
				}
			}
			else {
				e.Cancel=true;
				cell._StrVal=cell.OrgStrVal;
			}
		}
		/// <summary>
		/// Toggles a view of rows with SKUBU&lt;0. Turning it on stores the active where-clause in
		/// emptyText; turning it off reloads with that clause. If emptyText is empty, it falls back
		/// to " where " plus WhereOrgStr.
		/// </summary>
		void ToggleErrorFilter(object sender,EventArgs e) {
			ErrorFilterButton.Checked=!ErrorFilterButton.Checked;
			if(ErrorFilterButton.Checked) {
				MentBtnsChecked(ActiveDh.BtnAll,false,false,null);
				emptyText=MainDh.WhereActStr;
				// The filtered view is built from the original select, from and order-by strings,
				// with only the where-clause replaced.
				MainDh.GetData(
				MainDh.SelectOrgStr,MainDh.FromOrgStr," where SKUBU<0",MainDh.OrderByOrgStr);
				return;
			}
			else {
				string where;
				if(TextExtensions.isNull(emptyText))
					where=" where "+MainDh.WhereOrgStr;
				else {
					where=emptyText;
				}
				MainDh.GetData(
				MainDh.SelectActStr,MainDh.FromActStr,where,MainDh.OrderByActStr);
				ReSetBtnsChecked();
			}
		}
    #region AisGrid ソートボタン
		void SortEditList(object sender,EventArgs e) {
			ClickInvoker.SortEditDb(gridPanel,0,true,false);
		}
    #endregion
		/// <summary>
		/// The detail panel's two button captions show the code and name. The item query matches
		/// both CODE and BUMO, so it loads at most the rows for that pair.
		/// </summary>
		void ShowSideEdit(string code,string name,string bumo) {
			codeDetailPanel._BtnDoText=code;
			codeDetailPanel._BtnCancelText=name;

			string query=itemQuery.SelectOrgStr+"\r\n"+itemQuery.FromOrgStr+"\r\n"
			+"where i.CODE="+SqlHelper.MojiIns(code)+" and i.BUMO="+SqlHelper.MojiIns(bumo);
			itemQuery.GetData(query);
		}
		/// <summary>
		/// The panel is toggled, and data is loaded only when the toggle leaves it visible. With no
		/// records, only a message is shown.
		/// </summary>
		void OnSideEditClick(object sender,EventArgs e) {
			if(MainData.RecordCount_Old>0) {
				codeDetailPanel.Switch();
				if(codeDetailPanel.Visible) {
					ShowSideEdit(MainData.Code,MainData.Name,MainData.Bumo);
				}
			}
			else {
				UiMessages.MsgS(MessageTranslator.TransMsg(30915));
			}
		}
		/// <summary>
		/// Columns after the fixed block map to dates. For example, with 5 fixed columns and the
		/// current cell in column 7, column is 2 and the date is GetDate(2). Only a date column or
		/// the RECOVER column opens the details. Otherwise the method does nothing.
		/// </summary>
		void ShowDetailTabs(string code,string name,string bumo,string nextBumo) {
			string query="";
			string date="";
			string filter="";
			int column=MainDh.Grid.CurrentCell.ColumnIndex-GetSeikFixGridCol();
			if(1<=column&&column<=AppGlobals.Maxb) {
				date=UiMessages.GetDate(column);
			}
			if(TextExtensions.isNotNull(date)||ActiveDh.Grid.GetFieldName(MainDh.Grid.CurrentCell.ColumnIndex)=="RECOVER") {
				bumoDetailPanel._BtnDoText=code;
				bumoDetailPanel._BtnCancelText=name;
				// SegmentCode2 picks the tab that opens: 0 or 1 selects pageOneTab, 6 selects
				// pageTwoTab, 3 or 5 selects orderTab, 9 selects stockTab and 15 selects
				// seibanTab. Any other value leaves the selected tab unchanged.
				if(new List<int> { 0,1 }.Contains(MainData.SegmentCode2)) {
					detailTabs.SelectedTab=pageOneTab;
				}
				else if(MainData.SegmentCode2==6) {
					detailTabs.SelectedTab=pageTwoTab;
				}
				else if(new List<int> { 3,5 }.Contains(MainData.SegmentCode2)) {
					detailTabs.SelectedTab=orderTab;
				}
				else if(MainData.SegmentCode2==9) {
					detailTabs.SelectedTab=stockTab;
				}
				else if(MainData.SegmentCode2==15) {
					detailTabs.SelectedTab=seibanTab;
				}
				if(TextExtensions.isNotNull(date)) {
					// SQL AND binds tighter than OR, so this reads as NDATE equal to the date, or
					// NDATE before today with TJITU below KVOL. That shows the day's rows plus
					// overdue unfinished ones. The RECOVER column shows only the overdue part.
					filter=" and (s.NDATE="+SqlHelper.MojiIns(date)+" or s.NDATE<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and s.TJITU<s.KVOL)";
				}
				else {
					filter=" and (s.NDATE<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and s.TJITU<s.KVOL)";
				}

				query=pageOneHandler.SelectOrgStr+"\r\n"+pageOneHandler.FromOrgStr+"\r\n"
				+"where s.CODE="+SqlHelper.MojiIns(code)+" and s.BUMO="+SqlHelper.MojiIns(bumo)+" and s.NEXTBUMO="+SqlHelper.MojiIns(nextBumo)+filter+"\r\n"+pageOneHandler.OrderByOrgStr;
				pageOneHandler.GetData(query);
				if(TextExtensions.isNotNull(date)) {
					filter=" and (PDATE="+SqlHelper.MojiIns(date)+" or PDATE<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and TJITU<KVOL)";
				}
				else {
					filter=" and (PDATE<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and TJITU<KVOL)";
				}

				query=pageTwoHandler.SelectOrgStr+"\r\n"+pageTwoHandler.FromOrgStr+"\r\n"
				+"where k.CODE="+SqlHelper.MojiIns(code)+" and k.BUMO="+SqlHelper.MojiIns(bumo)+filter+"\r\n"+pageTwoHandler.OrderByOrgStr;
				pageTwoHandler.GetData(query);

				// Stock rows are filtered by CODE alone, whatever the BUMO.
				query=stockHandler.SelectOrgStr+"\r\n"+stockHandler.FromOrgStr+"\r\n"
				+"where z.CODE="+SqlHelper.MojiIns(code)+"\r\n"+stockHandler.OrderByOrgStr;
				stockHandler.GetData(query);

				// Seiban rows are loaded only when that option is bought. Without a date, an
				// unfinished row is one with a null FDATE rather than TJITU below KVOL.
				if(AppStartup.Sessions.Bought(Fields.OptSeiban)) {
					if(TextExtensions.isNotNull(date)) {
						filter=" and s.NDATE="+SqlHelper.MojiIns(date);
					}
					else {
						filter=" and s.NDATE<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and "+SqlHelper.IsNull("s.FDATE",false);
					}
					query=editHeader.SelectOrgStr+"\r\n"+editHeader.FromOrgStr+"\r\n"
					+"where s.CODE="+SqlHelper.MojiIns(code)+" and s.BUMO="+SqlHelper.MojiIns(bumo)+filter+"\r\n"+editHeader.OrderByOrgStr;
					editHeader.GetData(query);
				}

				if(AppStartup.Sessions.Bought(Fields.OptJyuchuu)) {
					// Order rows are dated by HDATE when SegmentCode2 is 3 and by CDATE otherwise.
					// They are filtered by CODE only.
					string dateField;
					if(MainData.SegmentCode2==3) {
						dateField="HDATE";
					}
					else {
						dateField="CDATE";
					}
					if(TextExtensions.isNotNull(date)) {
						filter=" and ("+dateField+"="+SqlHelper.MojiIns(date)+" or "+dateField+"<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and TJITU<KVOL)";
					}
					else {
						filter=" and ("+dateField+"<"+SqlHelper.MojiIns(AppGlobals.Today19S)+" and TJITU<KVOL)";
					}
					query=orderHandler.SelectOrgStr+"\r\n"+orderHandler.FromOrgStr+"\r\n"
					+"where r.CODE="+SqlHelper.MojiIns(code)+filter+"\r\n"+orderHandler.OrderByOrgStr;
					orderHandler.GetData(query);
				}
			}
		}
		/// <summary>
		/// Works like OnSideEditClick for the bumo detail panel, passing NEXTBUMO as well.
		/// </summary>
		void OnDetailClick(object sender,EventArgs e) {
			if(MainData.RecordCount_Old>0) {
				bumoDetailPanel.Switch();
				if(bumoDetailPanel.Visible) {
					ShowDetailTabs(MainData.Code,MainData.Name,MainData.Bumo,MainData.NextBumo);
				}
			}
			else {
				UiMessages.MsgS(MessageTranslator.TransMsg(30915));
			}
		}
		/// <summary>
		/// The cell under the pointer is used only to rule out headers and empty area. The
		/// date-or-RECOVER test reads CurrentCell, in the same way as ShowDetailTabs.
		/// </summary>
		void OnGridMouseClick(object sender,MouseEventArgs e) {
			if(MainDh.Grid.GetCellFromMose(e.X,e.Y)!=null&&MainDh.Grid.GetCellFromMose(e.X,e.Y).RowIndex>=0) {
				string date="";
				int column=MainDh.Grid.CurrentCell.ColumnIndex-GetSeikFixGridCol();
				if(1<=column&&column<=AppGlobals.Maxb) {
					date=UiMessages.GetDate(column);
				}
				if(TextExtensions.isNotNull(date)||ActiveDh.Grid.GetFieldName(MainDh.Grid.CurrentCell.ColumnIndex)=="RECOVER") {
					ClickInvoker.Click(BtnData,true);
				}
			}
		}
		/// <summary>
		/// After the base handler runs, the error-filter button is unchecked and the today column
		/// is refreshed.
		/// </summary>
		public override void On_BtnAll_Click(object sender,EventArgs e) {
			base.On_BtnAll_Click(sender,e);
			ErrorFilterButton.Checked=false;
			RefreshTodayColumn();

		}
		/// <summary>
		/// The structure buttons and ReverseButton are enabled only on the main tab. When leaving
		/// the main tab while isSubShown is set, DispToday(true) runs once and the flag is cleared.
		/// </summary>
		public override void On_TabCntMain_SelectedIndexChanged(object sender,EventArgs e) {
			bool isMain=(TabCntMain.SelectedTab==TabMain);
			BtnKousei00.Enabled=isMain;
			BtnKos00.Enabled=isMain;
			BtnOyas00.Enabled=isMain;
			ReverseButton.Enabled=isMain;
			EditTree00.Enabled=isMain;
			base.On_TabCntMain_SelectedIndexChanged(sender,e);
			if(!isMain&&isSubShown) {
				DispToday(true);
				isSubShown=false;
			}
		}
		public override void On_BtnKousei_Click(object sender,EventArgs e) {
			base.On_BtnKousei_Click(sender,e);
			RefreshTodayColumn();
			DispToday(false);
		}
		/// <summary>
		/// An empty vendor sends to every vendor; a non-empty one changes the title and adds a
		/// vendor line to the prompt. If InitMail returns false the method returns early, but the
		/// finally block still restores the cursor, stops the counter and clears TextReadWrite.
		/// </summary>
		public void SendMail(string vendor,bool DoMsg) {
			try {
				MailDispatcher mailer=new MailDispatcher(null);
				ClickInvoker.MouseHG(this);
				string title=MessageTranslator.TransMsg(36568);
				if(TextExtensions.isNotNull(vendor)) {
					title=MessageTranslator.TransMsg(36487);
				}
				string vendorLine="";
				if(TextExtensions.isNotNull(vendor)) {
					vendorLine="\r\n"+MessageTranslator.TransMsg(8745)+vendor;
				}
				if(!mailer.InitMail(title+"\r\n"+"「"+SystemSettings.MailSubjectSeikNaiji+MessageTranslator.TransMsg(36482)+vendorLine,Fields.fcPrinMate,DoMsg)) {
					return;
				}
				Err.Begin(MessageTranslator.TransMsg(36463));
				string csvFile="";
				bool found;
				AppGlobals.TodayPoint=UiMessages.CaleFind(AppGlobals.Today19S,0,out found);
				AppGlobals.TextReadWrite=true;
				mailer.Mailer.Clear();
				// MakeNaijiCSVList groups the source rows by key. For each group, the first value
				// supplies the address and name, one CSV file is written, and that file is sent as
				// the only attachment.
				MultiValueMap csvList=new MultiValueMap();
				ClickInvoker.MakeNaijiCSVList(ref csvList,csvRecordSource,vendor);
				foreach(var KeyVal in csvList.Entries) {
					AppStartup.Counter.Count();
					ClickInvoker.WriteWriteNaijiCSV1(mailer.Mailer,KeyVal.Key,((FormManager.TMailBuffRc)KeyVal.Value[0]).Mail,((FormManager.TMailBuffRc)KeyVal.Value[0]).BName,KeyVal.Value,out csvFile,SystemSettings.CSVFileEncode,csvRecordSource.GrdCaptnStr);
					mailer.SendMail(((FormManager.TMailBuffRc)KeyVal.Value[0]).Mail,
					SystemSettings.MailSubjectSeikNaiji,SystemSettings.MailMessageSeikNaiji,new List<string>() { csvFile },
					true,false);
				}
				AppStartup.Counter.Stop();
				mailer.EndMailMsg();
				Err.End(MessageTranslator.TransMsg(36463));

			}
			catch(Exception ex) {
				Err.Show(MessageTranslator.TransMsg(36463),ex);

			}
			finally {
				ClickInvoker.MouseDef(this);
				AppStartup.Counter.Stop();
				AppGlobals.TextReadWrite=false;
			}
		}
		void OnSendMailAllClick(object sender,EventArgs e) {
			SendMail("",true);
		}
		/// <summary>
		/// Sends only when the vendor in sectorSearchBox exists, has a mail address and has a
		/// non-zero MailTerm. Each failure shows its own message.
		/// </summary>
		void OnSendMailVendorClick(object sender,EventArgs e) {
			if(TextExtensions.isNull(sectorSearchBox.Text)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(36484));
				return;
			}
			string vendor=sectorSearchBox.Text;
			TSectRc sect=new TSectRc();
			if(SqlHelper.GetSectRc(vendor,ref sect,false,true)) {
				if(TextExtensions.isNull(sect.Mail)||sect.MailTerm==0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42318)+"\r\n\r\n"+MessageTranslator.TransMsg(8745)+vendor);
					return;
				}
			}
			else {
				UiMessages.MsgS(MessageTranslator.TransMsg(42319));
				return;
			}
			SendMail(vendor,true);
		}
		/// <summary>
		/// Recalculates stock for every SKUBU=0 row. includeAll is true only when the sender is
		/// calcStockAllButton. Every code that has a SKUBU=0 row is locked before the loop.
		/// </summary>
		void RecalcAllStock(object sender,EventArgs e) {
			bool includeAll=false;
			if(sender==calcStockAllButton) {
				includeAll=true;
			}

			string mode=MessageTranslator.TransMsg(46602);
			if(!includeAll) {
				mode=MessageTranslator.TransMsg(43758);
			}
			if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(43781)+"\r\n"+mode)) {
				return;
			}
			try {
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(43761),true);
				SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From "+AppStartup.SeikTbl+" Where SKUBU=0)",true);
				SeikTable seik=new SeikTable();

				// If GetSQL finds nothing, the loop is skipped and the transaction is still ended
				// and reported.
				if(seik.GetSQL("Select CODE,BUMO,NEXTBUMO From "+AppStartup.SeikTbl+" Where SKUBU=0")) {
					AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(43762),seik.RecordCount);
					seik.First();
					do {
						AppStartup.Counter.Count();
						AppStartup.Counter.CMsg(seik.Code+" "+seik.Bumo+" "+seik.NextBumo);
						CalcZaikFromSeik(seik,includeAll);
					} while(seik.Next());
				}
				SqlHelper.EndTrans(MessageTranslator.TransMsg(43761));
				UiMessages.MsgEnd(seik.RecordCount);
				Redisplay(0);
			}
			catch(Exception ex) {
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(43761),ex);
			}
			finally {
				// StopAbs is in finally so the counter started by StartAbs is closed on both
				// success and rollback.
				AppStartup.Counter.StopAbs();
			}
		}

		/// <summary>
		/// Recalculates stock for the selected rows, or for the current row if none is selected.
		/// Rows with a negative SegmentCode2 are skipped. Here the include-all flag is true when
		/// the sender is calcStockButton.
		/// </summary>
		void RecalcSelectedStock(object sender,EventArgs e) {
			if(MainData.RecordCount==0) {
				UiMessages.MsgS(MessageTranslator.TransMsg(43763));
				return;
			}
			List<int> blocks=ActiveDh.SelectedList(0,false);
			string code="";
			string bumo="";
			string nextBumo="";
			if(blocks.Count>0) {
				if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(40064)))
					return;
				foreach(int block in blocks) {
					// Setting CurrentIndex moves the database cursor. It is left on the last
					// selected block afterwards.
					ActiveDh.Database.CurrentIndex=block;
					if(0<=ActiveDh.Database.SegmentCode2) {
						// As in AddShipmentsForAll, only the first of adjacent rows sharing CODE,
						// BUMO and NEXTBUMO triggers a recalculation.
						if(code!=ActiveDh.Database.Code||bumo!=ActiveDh.Database.Bumo||nextBumo!=ActiveDh.Database.NextBumo) {
							code=ActiveDh.Database.Code;
							bumo=ActiveDh.Database.Bumo;
							nextBumo=ActiveDh.Database.NextBumo;
							CalcZaikFromSeik(ActiveDh.Database,(sender==calcStockButton));
						}
					}
				}
			}
			else if(0<=ActiveDh.Database.SegmentCode2) {
				if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(40065)+"\r\n"+MessageTranslator.TransMsg(40066)+ActiveDh.Database.Code+MessageTranslator.TransMsg(40067)+ActiveDh.Database.Bumo+MessageTranslator.TransMsg(40068)+ActiveDh.Database.NextBumo))
					return;
				CalcZaikFromSeik(ActiveDh.Database,(sender==calcStockButton));
			}
			Redisplay(0);
		}

	}
}

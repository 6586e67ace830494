/*
 * Checks one edited field of the BOM detail record and fills the record with related master data.
 * EachValidatingChk branches on the field name. A CODE change is first checked against existing
 * tables; then header, item, lowest-TVOL tank, section and time rows are loaded, and the numbered
 * process steps are rebuilt from KoutTbl. A JCODE edit rebuilds only the steps, and a KOUTWCODEn
 * edit refreshes one step. While the steps are rebuilt, each step lands in numbered KOUT…n fields
 * on AllData and as one SubData.Table row under unnumbered names. ColumnHelpers builds the aliased
 * select lists that put step columns on their numbered fields.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry {
	public partial class BomDetailForm : DataEntryForm {
		/// <summary>
		/// Select list for the numbered process fields: field F of step n is selected as KOUTFn,
		/// so WNAME for step 2 gives "WNAME as KOUTWNAME2".
		/// </summary>
		private sealed class ColumnHelpers {
			/// <summary>
			/// Single shared instance whose JoinColumnAliases method is bound into
			/// JoinColumnAliasesFunc on first use.
			/// </summary>
			public static readonly ColumnHelpers Instance = new ColumnHelpers();
			/// <summary>
			/// Static and shared by every form; once set it is reused, and a value assigned
			/// elsewhere takes precedence over the default binding.
			/// </summary>
			public static Func<List<string>, string, string> JoinColumnAliasesFunc;
			/// <summary>
			/// Example: fields {"DTIME","STIME"} with step "2" gives "DTIME as KOUTDTIME2,STIME as
			/// KOUTSTIME2"; an empty list gives an empty string.
			/// </summary>
			public string JoinColumnAliases(List<string> fields, string step) {
				List<string> items = new List<string>();
				foreach (string f in fields) items.Add(f + " as KOUT" + f + step);
				return string.Join(",", items);
			}
		}

		/// <summary>
		/// Returns false only when a CODE change breaks one of the two checks below, with a
		/// translated message appended to ErrStr; every other path returns null. Several branches
		/// can run for one call only in the sense that each compares FName independently.
		/// </summary>
		public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			// Never reassigned, so it is the null returned at the end.
			bool? ShowTextEditorWindow = null;
			// Set only when the entered code exists in HeadTbl; it triggers the TogoTable reload
			// at the end of the CODE branch.
			bool TankJroku = false;
			
			// Lazily caches the delegate on the first call so later calls skip the assignment.
			Func<List<string>,string,string> UseOrg = ColumnHelpers.JoinColumnAliasesFunc ?? (ColumnHelpers.JoinColumnAliasesFunc = ColumnHelpers.Instance.JoinColumnAliases);
			
			if(FName=="CODE"){
				// Checks apply only to an existing row whose code differs from its original value;
				// a new row or an unchanged code skips both.
				if (AllData.DbState!=DataRowState.Added && AllData.OrgVal("CODE").ToString()!=FVal.ToString()){
					// If TOrgTbl has rows for this row's ContractId, the code cannot be changed.
					if(SqlHelper.GetInt("select count(*) from "+AlneNix.AppStartup.TOrgTbl+" where CID="+AllData.ContractId)>0){
						ErrStr = ErrStr.AddLine(AlneNix.MessageTranslator.TransMsg(44681));
						return false;
					}
					// The new code must not already exist in HeadTbl or TogoTbl; either hit
					// rejects it.
					if(SqlHelper.GetInt("select count(*) from "+AlneNix.AppStartup.HeadTbl+" where CODE="+SqlHelper.MojiIns_Cast(FVal.ToString()))>0 || SqlHelper.GetInt("select count(*) from "+AlneNix.AppStartup.TogoTbl+" where CODE="+SqlHelper.MojiIns_Cast(FVal.ToString()))>0){
						ErrStr = ErrStr.AddLine(AlneNix.MessageTranslator.TransMsg(44682));
						return false;
					}
				}
				// For a new row with LVL01 filled and no EndItem yet, the entered code becomes the
				// EndItem; an existing EndItem is kept.
				if(AllData.DbState==DataRowState.Added && AllData.EndItem.isNull() && AllData.GetStr("LVL01").isNotNull()){
					AllData.EndItem = FVal.ToString();
				}
				// A TogoTbl hit wins: the row is filled from subTreeData over allFields, and the
				// HeadTbl chain below is skipped.
				if (subTreeData.GetSQL("select * from "+AlneNix.AppStartup.TogoTbl+" where CODE=" + SqlHelper.MojiIns(AppStartup.Ui.ConvS(FVal)))) {
					// Only records that the code is also in HeadTbl, so the TogoTable reload still
					// happens.
					if(headerData.GetSQL("select CODE from "+AlneNix.AppStartup.HeadTbl+" where CODE="+SqlHelper.MojiIns(AppStartup.Ui.ConvS(FVal)))) TankJroku = true;
					SqlHelper.CopyDt2Dt(subTreeData, AllData, allFields);
				} else {
					// Without a TogoTbl row, HeadTbl drives the load; everything from here on runs
					// only when the code is found there.
					if(headerData.GetSQL("select * from "+AlneNix.AppStartup.HeadTbl+" where CODE="+SqlHelper.MojiIns(AppStartup.Ui.ConvS(FVal)))) {
						TankJroku = true;
						SqlHelper.CopyDt2Dt(headerData, AllData, new List<string>{"INPUTUSER","NOTE"});
						// The item row is keyed by code plus MainBumo, and all later lookups in
						// this chain need it to exist.
						if(detailData.GetSQL("select * from "+AlneNix.AppStartup.ItemTbl+" where CODE="+SqlHelper.MojiIns(AppStartup.Ui.ConvS(FVal))+" and BUMO="+SqlHelper.MojiIns(AllData.MainBumo))){
							SqlHelper.CopyDt2Dt(detailData, AllData, new List<string>{"INPUTUSER","NOTE"});
							// Takes one tank row for the code and vendor that matches kuFilterSql
							// and has TEMA = 0, the first by ascending TVOL. The copy passes the
							// EDATE→TANKEDATE and HOKAN→TANKHOKAN pairings.
							if(itemData.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select * from "+AlneNix.AppStartup.TankTbl+" where CODE="+SqlHelper.MojiIns(AppStartup.Ui.ConvS(FVal))+" and VENDOR="+SqlHelper.MojiIns(AllData.Vendor)+" and "+kuFilterSql+" and TEMA = 0 order by TVOL",1))){
								SqlHelper.CopyDt2Dt(itemData, AllData, new List<string>{"INPUTUSER","NOTE"}, false, new Dictionary<string,string>{{"EDATE","TANKEDATE"},{"HOKAN","TANKHOKAN"}});
							}
							// Three section lookups reuse sectionData in turn, each read right
							// after its own query: the department row is copied, then the names
							// for vendor and storage.
							if(sectionData.GetSQL("select * from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(AllData.Bumo))){
								SqlHelper.CopyDt2Dt(sectionData, AllData, new List<string>{"INPUTUSER","NOTE"});
							}
							if(sectionData.GetSQL("select * from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(AllData.Vendor))) {
								AllData.VendorName = sectionData.BName;
								AllData.SetVal("VENDORDESNAME",sectionData.DesName);
							}
							if(sectionData.GetSQL("select * from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(AllData.Hokan))) {
								AllData.HokanName = sectionData.BName;
								AllData.SetVal("HOKANDESNAME",sectionData.DesName);
							}
							// The WCODE "NONE" row holds the item-level DTime and STime, separate
							// from the per-step rows fetched below.
							if(jikaData.GetSQL("select * from "+AlneNix.AppStartup.JikaTbl+" where CODE="+SqlHelper.MojiIns(AppStartup.Ui.ConvS(FVal))+" and VENDOR="+SqlHelper.MojiIns(AllData.Vendor)+" and WCODE="+SqlHelper.MojiIns("NONE"))){
								AllData.DTime = jikaData.DTime;
								AllData.STime = jikaData.STime;
							}
							// Cleared before the rebuild so the grid rows match only the steps
							// loaded now, even when none are found.
							SubData.Table.Rows.Clear();
							// KoutTbl rows for the JCode, ordered by KBAN, define the steps; CT
							// numbers them 1, 2, 3… in that order.
							if(AllData.JCode.isNotNull() && prtsData.GetSQL("select * from "+AlneNix.AppStartup.KoutTbl+" where JCODE="+SqlHelper.MojiIns(AllData.JCode.ToString())+" order by KBAN")){
								int CT = 0;
								// A do-while is used because a successful GetSQL already positions
								// on the first row; Next moves on until it returns false.
								do{
									++CT;
									AllData.SetStr("KOUTWCODE"+CT,prtsData.WCode); AllData.SetInt("KOUTKBAN"+CT,prtsData.BatchNumber);
									// Aliased select lists, for example "WNAME as KOUTWNAME3,…"
									// when CT is 3, so CopyDt2Dt writes the step-3 fields.
									var KoutField = UseOrg(new List<string>{"WNAME","VENDOR","LEAD","KOUKI","TANIKOUKI","FURYOU"},CT.ToString());
									var JikaField = UseOrg(new List<string>{"DTIME","STIME"},CT.ToString());
									var TankField = UseOrg(new List<string>{"TID","VCODE","TDATE","EDATE","TVOL","SPRICE","PRICE","TAXRATE","TAXKUBU"},CT.ToString());
									if(workData.GetSQL("select "+KoutField+" from "+AlneNix.AppStartup.WorkTbl+" where WCODE="+SqlHelper.MojiIns(prtsData.WCode))){
										SqlHelper.CopyDt2Dt(workData,AllData);
									}
									// Reads KOUTVENDORn after the WorkTbl copy above, whose select
									// aliases VENDOR to that name, so the step's vendor must be
									// loaded first. If no row is found, the times are zeroed.
									if(jikaData.GetSQL("select "+JikaField+" from "+AlneNix.AppStartup.JikaTbl+" where WCODE="+SqlHelper.MojiIns(prtsData.WCode)+" and CODE="+SqlHelper.MojiIns(MainData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR"+CT)))){
										SqlHelper.CopyDt2Dt(jikaData,AllData);
									} else {
										AllData.SetInt("KOUTDTIME"+CT,0);
										AllData.SetInt("KOUTSTIME"+CT,0);
									}
									// When no tank row exists for the work code, code and vendor,
									// all nine tank fields of the step are reset to 0 or "".
									if(itemData.GetSQL("select "+TankField+" from "+AlneNix.AppStartup.TankTbl+" where WCODE="+SqlHelper.MojiIns(prtsData.WCode)+" and CODE="+SqlHelper.MojiIns(MainData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR"+CT)))){
										SqlHelper.CopyDt2Dt(itemData,AllData);
									} else {
										AllData.SetInt("KOUTTID"+CT,0);
										AllData.SetStr("KOUTVCODE"+CT,"");
										AllData.SetStr("KOUTTDATE"+CT,"");
										AllData.SetStr("KOUTEDATE"+CT,"");
										AllData.SetInt("KOUTTVOL"+CT,0);
										AllData.SetInt("KOUTSPRICE"+CT,0);
										AllData.SetInt("KOUTPRICE"+CT,0);
										AllData.SetInt("KOUTTAXRATE"+CT,0);
										AllData.SetInt("KOUTTAXKUBU"+CT,0);
									}
									// Mirrors the numbered fields of step CT into one grid row
									// under unnumbered column names.
									var r = SubData.Table.NewRow();
									r["KOUTWCODE"] = AllData.GetStr("KOUTWCODE" + CT);
									r["KOUTKBAN"] = AllData.GetInt("KOUTKBAN" + CT);
									r["KOUTWNAME"] = AllData.GetStr("KOUTWNAME" + CT);
									r["KOUTVENDOR"] = AllData.GetStr("KOUTVENDOR" + CT);
									r["KOUTLEAD"] = AllData.GetInt("KOUTLEAD" + CT);
									r["KOUTKOUKI"] = AllData.GetInt("KOUTKOUKI" + CT);
									r["KOUTTANIKOUKI"] = AllData.GetInt("KOUTTANIKOUKI" + CT);
									r["KOUTFURYOU"] = AllData.GetInt("KOUTFURYOU" + CT);
									r["KOUTDTIME"] = AllData.GetInt("KOUTDTIME" + CT);
									r["KOUTSTIME"] = AllData.GetInt("KOUTSTIME" + CT);
									r["KOUTTID"] = AllData.GetInt("KOUTTID" + CT);
									r["KOUTVCODE"] = AllData.GetStr("KOUTVCODE" + CT);
									r["KOUTTDATE"] = AllData.GetStr("KOUTTDATE" + CT);
									r["KOUTEDATE"] = AllData.GetStr("KOUTEDATE" + CT);
									r["KOUTTVOL"] = AllData.GetInt("KOUTTVOL" + CT);
									r["KOUTSPRICE"] = AllData.GetInt("KOUTSPRICE" + CT);
									r["KOUTPRICE"] = AllData.GetInt("KOUTPRICE" + CT);
									r["KOUTTAXRATE"] = AllData.GetInt("KOUTTAXRATE" + CT);
									r["KOUTTAXKUBU"] = AllData.GetInt("KOUTTAXKUBU" + CT);
									SubData.Table.Rows.Add(r);
								}while(prtsData.Next());
								// Clears steps after the last loaded one up to KouteiSuu. For
								// example, 3 steps with KouteiSuu 10 clear steps 4 to 10, so
								// values from a previous code do not remain.
								if(CT<AppGlobals.KouteiSuu) for(int i=CT+1;i<=AppGlobals.KouteiSuu;i++){
									AllData.SetStr("KOUTWCODE"+i,""); AllData.SetInt("KOUTKBAN"+i,0);
									AllData.SetStr("KOUTWNAME"+i,""); AllData.SetStr("KOUTVENDOR"+i,""); AllData.SetInt("KOUTLEAD"+i,0);
									AllData.SetInt("KOUTKOUKI"+i,0); AllData.SetInt("KOUTTANIKOUKI"+i,0); AllData.SetInt("KOUTFURYOU"+i,0);
									AllData.SetInt("KOUTDTIME"+i,0); AllData.SetInt("KOUTSTIME"+i,0);
									AllData.SetInt("KOUTTID"+i,0); AllData.SetStr("KOUTVCODE"+i,""); AllData.SetStr("KOUTTDATE"+i,""); AllData.SetStr("KOUTEDATE"+i,"");
									AllData.SetInt("KOUTTVOL"+i,0); AllData.SetInt("KOUTSPRICE"+i,0); AllData.SetInt("KOUTPRICE"+i,0); AllData.SetInt("KOUTTAXRATE"+i,0); AllData.SetInt("KOUTTAXKUBU"+i,0);
								}
							} else for(int i=1;i<=AppGlobals.KouteiSuu;i++){
								AllData.SetStr("KOUTWCODE"+i,""); AllData.SetInt("KOUTKBAN"+i,0);
								AllData.SetStr("KOUTWNAME"+i,""); AllData.SetStr("KOUTVENDOR"+i,""); AllData.SetInt("KOUTLEAD"+i,0);
								AllData.SetInt("KOUTKOUKI"+i,0); AllData.SetInt("KOUTTANIKOUKI"+i,0); AllData.SetInt("KOUTFURYOU"+i,0);
								AllData.SetInt("KOUTDTIME"+i,0); AllData.SetInt("KOUTSTIME"+i,0);
								AllData.SetInt("KOUTTID"+i,0); AllData.SetStr("KOUTVCODE"+i,""); AllData.SetStr("KOUTTDATE"+i,""); AllData.SetStr("KOUTEDATE"+i,"");
								AllData.SetInt("KOUTTVOL"+i,0); AllData.SetInt("KOUTSPRICE"+i,0); AllData.SetInt("KOUTPRICE"+i,0); AllData.SetInt("KOUTTAXRATE"+i,0); AllData.SetInt("KOUTTAXKUBU"+i,0);
							}
						}
					}
				}
				// The C flag is recomputed only when TextReadWrite is off.
				if(!AppGlobals.TextReadWrite){
					// Flag becomes "C" if it already is "C", or if there is an OyaCode and the
					// code is either in TogoTbl or used as KCODE by another parent in PrtsTbl with
					// SDATE ≤ today ≤ EDATE; otherwise it is cleared.
					if(AllData.Flag=="C" || (AllData.OyaCode.isNotNull() && (SqlHelper.GetInt("select COUNT(CODE) from "+AlneNix.AppStartup.TogoTbl+" where CODE="+SqlHelper.MojiIns(ActiveData.Code))>0 || SqlHelper.GetInt("select COUNT(CODE) from "+AlneNix.AppStartup.PrtsTbl+" where CODE<>"+SqlHelper.MojiIns(ActiveData.OyaCode)+" and KCODE="+SqlHelper.MojiIns(ActiveData.Code)+" and SDATE<="+AppGlobals.Today19S+" and EDATE>="+AppGlobals.Today19S)>0))){
						ActiveData.Flag = "C";
					} else {
						ActiveData.Flag = "";
					}
				}
				// Reloads OrgTogoRc only for codes found in HeadTbl.
				if(TankJroku)OrgTogoRc=TogoTable.GetAll(ActiveData, false);
			}
			
			// Runs only when TextReadWrite is off.
			if (!AppGlobals.TextReadWrite && FName=="MAINBUMO"){
				// Cascades only when the original MAINBUMO was the default and the new value is
				// not. The checks below compare original values, so a field whose original was the
				// default is overwritten even after an edit in this session.
				if (AllData.OrgVal("MAINBUMO").ToString() == AppGlobals.cDefBumo && FVal.ToString()!=AppGlobals.cDefBumo) {
					// The department follows the new main department, and its section row is
					// copied in.
					if (AllData.OrgVal("BUMO").ToString()==AppGlobals.cDefBumo){
						AllData.Bumo=FVal.ToString();
						if(sectionData.GetSQL("select * from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(FVal.ToString()))) {
							SqlHelper.CopyDt2Dt(sectionData, AllData, new List<string>{"INPUTUSER","NOTE"});
						}
					}
					// The vendor follows too and is handled like a VENDOR edit: name, lowest-TVOL
					// tank row and NONE time row are reloaded.
					if (AllData.OrgVal("VENDOR").ToString()==AppGlobals.cDefBumo){
						AllData.Vendor = FVal.ToString();
						if(sectionData.GetSQL("select BNAME,DESNAME from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(FVal.ToString()))){
							AllData.VendorName = sectionData.BName;
							AllData.SetVal("VENDORDESNAME",sectionData.DesName);
						}
						// The tank lookup needs a code; the time lookup after it runs regardless.
						if(AllData.Code.isNotNull()) {
							if(itemData.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select * from "+AlneNix.AppStartup.TankTbl+" where CODE="+SqlHelper.MojiIns(AllData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.Vendor)+" and "+kuFilterSql+" and TEMA = 0 order by TVOL",1))){
								SqlHelper.CopyDt2Dt(itemData, AllData, new List<string>{"INPUTUSER","NOTE"}, false, new Dictionary<string,string>{{"EDATE","TANKEDATE"},{"HOKAN","TANKHOKAN"}});
							}
						}
						if(jikaData.GetSQL("select * from "+AlneNix.AppStartup.JikaTbl+" where CODE="+SqlHelper.MojiIns(AllData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.Vendor)+" and WCODE="+SqlHelper.MojiIns("NONE"))){
							AllData.DTime = jikaData.DTime;
							AllData.STime = jikaData.STime;
						}
					}
					// The storage location follows the new main department, and only its names are
					// refreshed.
					if (AllData.OrgVal("HOKAN").ToString()==AppGlobals.cDefBumo){
						AllData.Hokan = FVal.ToString();
						if(sectionData.GetSQL("select BNAME,DESNAME from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(FVal.ToString()))){
							AllData.HokanName = sectionData.BName;
							AllData.SetVal("HOKANDESNAME",sectionData.DesName);
						}
					}
				}
			}

			// The BUMO, VENDOR and HOKAN edits below repeat the lookups done for the same fields
			// in the CODE branch, keyed on the entered value.
			if (FName=="BUMO"){
				if(sectionData.GetSQL("select * from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(FVal.ToString()))) {
					SqlHelper.CopyDt2Dt(sectionData, AllData, new List<string>{"INPUTUSER","NOTE"});
				}
			}
			if (FName=="VENDOR"){
				if(sectionData.GetSQL("select BNAME,DESNAME from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(FVal.ToString()))){
					AllData.VendorName = sectionData.BName;
					AllData.SetVal("VENDORDESNAME",sectionData.DesName);
				}
				if(AllData.Code.isNotNull()) {
					// The vendor filter uses AllData.Vendor, not FVal directly.
					if(itemData.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select * from "+AlneNix.AppStartup.TankTbl+" where CODE="+SqlHelper.MojiIns(AllData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.Vendor)+" and "+kuFilterSql+" and TEMA = 0 order by TVOL",1))){
						SqlHelper.CopyDt2Dt(itemData, AllData, new List<string>{"INPUTUSER","NOTE"}, false, new Dictionary<string,string>{{"EDATE","TANKEDATE"},{"HOKAN","TANKHOKAN"}});
					}
				}
				if(jikaData.GetSQL("select * from "+AlneNix.AppStartup.JikaTbl+" where CODE="+SqlHelper.MojiIns(AllData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.Vendor)+" and WCODE="+SqlHelper.MojiIns("NONE"))){
					AllData.DTime = jikaData.DTime;
					AllData.STime = jikaData.STime;
				}
			}
			if (FName=="HOKAN"){
				if(sectionData.GetSQL("select BNAME,DESNAME from "+AlneNix.AppStartup.SectTbl+" where BUMO="+SqlHelper.MojiIns(FVal.ToString()))){
					AllData.HokanName = sectionData.BName;
					AllData.SetVal("HOKANDESNAME",sectionData.DesName);
				}
			}
			// JCODE rebuilds every step; KOUTWCODEn re-reads only step n.
			if (FName == "JCODE" || FName.StartsWith("KOUTWCODE")) {
				if (FName == "JCODE") {
					// The grid is emptied before the rebuild. Rows are removed from the last index
					// down so the indexes still to be visited stay valid; then edits are ended and
					// changes accepted.
					if (SubDh.isNotNull() && SubDh.Grid.RowCount!=0) {
						for (int i=SubDh.Grid.RowCount-1;i>=0;i--) SubDh.Grid.Rows.Remove(SubDh.Grid.Rows[i]);
						SubDh.EndEditAll();
						SubDh.Database.AcceptChanges();
					}
					// Same step loop as in the CODE branch, keyed on the entered JCODE. A null
					// JCODE or one without KoutTbl rows clears all KouteiSuu steps.
					if (FVal.isNotNull() && prtsData.GetSQL("select * from "+AlneNix.AppStartup.KoutTbl+" where JCODE="+SqlHelper.MojiIns(FVal.ToString())+" order by KBAN")) {
						int CT = 0;
						do{
							++CT;
							AllData.SetStr("KOUTWCODE"+CT,prtsData.WCode); AllData.SetInt("KOUTKBAN"+CT,prtsData.BatchNumber);
							var KoutField = UseOrg(new List<string>{"WNAME","VENDOR","LEAD","KOUKI","TANIKOUKI","FURYOU"},CT.ToString());
							var JikaField = UseOrg(new List<string>{"DTIME","STIME"},CT.ToString());
							var TankField = UseOrg(new List<string>{"TID","VCODE","TDATE","EDATE","TVOL","SPRICE","PRICE","TAXRATE","TAXKUBU"},CT.ToString());
							if(workData.GetSQL("select "+KoutField+" from "+AlneNix.AppStartup.WorkTbl+" where WCODE="+SqlHelper.MojiIns(prtsData.WCode))){
								SqlHelper.CopyDt2Dt(workData,AllData);
							}
							// Uses the KOUTVENDORn just filled by the WorkTbl copy above, so the
							// two lookups must stay in this order.
							if(jikaData.GetSQL("select "+JikaField+" from "+AlneNix.AppStartup.JikaTbl+" where WCODE="+SqlHelper.MojiIns(prtsData.WCode)+" and CODE="+SqlHelper.MojiIns(MainData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR"+CT)))){
								SqlHelper.CopyDt2Dt(jikaData,AllData);
							} else {
								AllData.SetInt("KOUTDTIME"+CT,0);
								AllData.SetInt("KOUTSTIME"+CT,0);
							}
							if(itemData.GetSQL("select "+TankField+" from "+AlneNix.AppStartup.TankTbl+" where WCODE="+SqlHelper.MojiIns(prtsData.WCode)+" and CODE="+SqlHelper.MojiIns(MainData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR"+CT)))){
								SqlHelper.CopyDt2Dt(itemData,AllData);
							} else {
								AllData.SetInt("KOUTTID"+CT,0);
								AllData.SetStr("KOUTVCODE"+CT,"");
								AllData.SetStr("KOUTTDATE"+CT,"");
								AllData.SetStr("KOUTEDATE"+CT,"");
								AllData.SetInt("KOUTTVOL"+CT,0);
								AllData.SetInt("KOUTSPRICE"+CT,0);
								AllData.SetInt("KOUTPRICE"+CT,0);
								AllData.SetInt("KOUTTAXRATE"+CT,0);
								AllData.SetInt("KOUTTAXKUBU"+CT,0);
							}
							var r = SubData.Table.NewRow();
							r["KOUTWCODE"] = AllData.GetStr("KOUTWCODE" + CT);
							r["KOUTKBAN"] = AllData.GetInt("KOUTKBAN" + CT);
							r["KOUTWNAME"] = AllData.GetStr("KOUTWNAME" + CT);
							r["KOUTVENDOR"] = AllData.GetStr("KOUTVENDOR" + CT);
							r["KOUTLEAD"] = AllData.GetInt("KOUTLEAD" + CT);
							r["KOUTKOUKI"] = AllData.GetInt("KOUTKOUKI" + CT);
							r["KOUTTANIKOUKI"] = AllData.GetInt("KOUTTANIKOUKI" + CT);
							r["KOUTFURYOU"] = AllData.GetInt("KOUTFURYOU" + CT);
							r["KOUTDTIME"] = AllData.GetInt("KOUTDTIME" + CT);
							r["KOUTSTIME"] = AllData.GetInt("KOUTSTIME" + CT);
							r["KOUTTID"] = AllData.GetInt("KOUTTID" + CT);
							r["KOUTVCODE"] = AllData.GetStr("KOUTVCODE" + CT);
							r["KOUTTDATE"] = AllData.GetStr("KOUTTDATE" + CT);
							r["KOUTEDATE"] = AllData.GetStr("KOUTEDATE" + CT);
							r["KOUTTVOL"] = AllData.GetInt("KOUTTVOL" + CT);
							r["KOUTSPRICE"] = AllData.GetInt("KOUTSPRICE" + CT);
							r["KOUTPRICE"] = AllData.GetInt("KOUTPRICE" + CT);
							r["KOUTTAXRATE"] = AllData.GetInt("KOUTTAXRATE" + CT);
							r["KOUTTAXKUBU"] = AllData.GetInt("KOUTTAXKUBU" + CT);
							SubData.Table.Rows.Add(r);
						}while(prtsData.Next());
						// Clears the unused higher steps, as in the CODE branch.
						if(CT<AppGlobals.KouteiSuu) for(int i=CT+1;i<=AppGlobals.KouteiSuu;i++){
							AllData.SetStr("KOUTWCODE"+i,""); AllData.SetInt("KOUTKBAN"+i,0);
							AllData.SetStr("KOUTWNAME"+i,""); AllData.SetStr("KOUTVENDOR"+i,""); AllData.SetInt("KOUTLEAD"+i,0);
							AllData.SetInt("KOUTKOUKI"+i,0); AllData.SetInt("KOUTTANIKOUKI"+i,0); AllData.SetInt("KOUTFURYOU"+i,0);
							AllData.SetInt("KOUTDTIME"+i,0); AllData.SetInt("KOUTSTIME"+i,0);
							AllData.SetInt("KOUTTID"+i,0); AllData.SetStr("KOUTVCODE"+i,""); AllData.SetStr("KOUTTDATE"+i,""); AllData.SetStr("KOUTEDATE"+i,"");
							AllData.SetInt("KOUTTVOL"+i,0); AllData.SetInt("KOUTSPRICE"+i,0); AllData.SetInt("KOUTPRICE"+i,0); AllData.SetInt("KOUTTAXRATE"+i,0); AllData.SetInt("KOUTTAXKUBU"+i,0);
						}
					} else for(int i=1;i<=AppGlobals.KouteiSuu;i++){
						AllData.SetStr("KOUTWCODE"+i,""); AllData.SetInt("KOUTKBAN"+i,0);
						AllData.SetStr("KOUTWNAME"+i,""); AllData.SetStr("KOUTVENDOR"+i,""); AllData.SetInt("KOUTLEAD"+i,0);
						AllData.SetInt("KOUTKOUKI"+i,0); AllData.SetInt("KOUTTANIKOUKI"+i,0); AllData.SetInt("KOUTFURYOU"+i,0);
						AllData.SetInt("KOUTDTIME"+i,0); AllData.SetInt("KOUTSTIME"+i,0);
						AllData.SetInt("KOUTTID"+i,0); AllData.SetStr("KOUTVCODE"+i,""); AllData.SetStr("KOUTTDATE"+i,""); AllData.SetStr("KOUTEDATE"+i,"");
						AllData.SetInt("KOUTTVOL"+i,0); AllData.SetInt("KOUTSPRICE"+i,0); AllData.SetInt("KOUTPRICE"+i,0); AllData.SetInt("KOUTTAXRATE"+i,0); AllData.SetInt("KOUTTAXKUBU"+i,0);
					}
				}
				// Refreshes one step from the entered work code and adds no grid row.
				if (FName.StartsWith("KOUTWCODE")) {
					var r = FName;
					// After CutStr with the KOUTWCODE prefix, r serves as the step suffix. For
					// KOUTWCODE3 the selects alias to KOUTWNAME3, KOUTDTIME3 and so on.
					AppStartup.Ui.CutStr("KOUTWCODE", ref r, false);
					var KoutField = UseOrg(new List<string>{"WNAME","VENDOR","LEAD","KOUKI","TANIKOUKI","FURYOU"},r);
					var JikaField = UseOrg(new List<string>{"DTIME","STIME"},r);
					var TankField = UseOrg(new List<string>{"TID","VCODE","TDATE","EDATE","TVOL","SPRICE","PRICE","TAXRATE","TAXKUBU"},r);
					if(workData.GetSQL("select "+KoutField+" from "+AlneNix.AppStartup.WorkTbl+" where WCODE="+SqlHelper.MojiIns(FVal.ToString()))){
						SqlHelper.CopyDt2Dt(workData,AllData);
					}
					// Zeroes the step's times when no row matches the work code, item code and the
					// step's vendor.
					if(jikaData.GetSQL("select "+JikaField+" from "+AlneNix.AppStartup.JikaTbl+" where WCODE="+SqlHelper.MojiIns(FVal.ToString())+" and CODE="+SqlHelper.MojiIns(MainData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR"+r)))){
						SqlHelper.CopyDt2Dt(jikaData,AllData);
					} else {
						AllData.SetInt("KOUTDTIME"+r,0);
						AllData.SetInt("KOUTSTIME"+r,0);
					}
					// Unlike the loops, this tank lookup also applies kuFilterSql, passed through
					// AppStartup.Ui.Kakko.
					if(itemData.GetSQL("select "+TankField+" from "+AlneNix.AppStartup.TankTbl+" where WCODE="+SqlHelper.MojiIns(FVal.ToString())+" and CODE="+SqlHelper.MojiIns(MainData.Code)+" and VENDOR="+SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR"+r))+" and "+AppStartup.Ui.Kakko(kuFilterSql))){
						SqlHelper.CopyDt2Dt(itemData,AllData);
					} else {
						AllData.SetInt("KOUTTID"+r,0);
						AllData.SetStr("KOUTVCODE"+r,"");
						AllData.SetStr("KOUTTDATE"+r,"");
						AllData.SetStr("KOUTEDATE"+r,"");
						AllData.SetInt("KOUTTVOL"+r,0);
						AllData.SetInt("KOUTSPRICE"+r,0);
						AllData.SetInt("KOUTPRICE"+r,0);
						AllData.SetInt("KOUTTAXRATE"+r,0);
						AllData.SetInt("KOUTTAXKUBU"+r,0);
					}
				}
			}
			// Rounding only rises. With Rounding 2, a DKAKU of 3 sets KAKU and Rounding to 3,
			// while a DKAKU of 1 changes nothing.
			if (FName=="DKAKU" && AppStartup.Ui.ConvD(FVal) > AllData.Rounding) {
				LegacyMenuManager.InpVal("KAKU",FVal);
				AllData.Rounding = AppStartup.Ui.ConvD(FVal);
			}
			// A positive SPRICE becomes the default PRICE only while Price is 0. With Price 0 and
			// SPRICE 500, Price becomes 500; a Price of 450 is kept.
			if (FName == "SPRICE" && AppStartup.Ui.ConvD(FVal) > 0 && AllData.Price == 0) {
				LegacyMenuManager.SetVal("PRICE",FVal);
				AllData.Price = AppStartup.Ui.ConvD(FVal);
			}
			// Null here means no rejection was raised above.
			return ShowTextEditorWindow;
		}
	}
}

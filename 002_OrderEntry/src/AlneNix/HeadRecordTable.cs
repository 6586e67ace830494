/*
 * Loads, edits and inserts rows of the header table through the DataRowEditor base. Every
 * constructor points the editor at AppStartup.HeadTbl and applies the definition defaults; some
 * also set the connection or the commit mode. Add, AddSumi, Put and the All setter copy a THeadRc
 * into the row through the private Addsub(rc, NewMode). Insert instead builds a literal SQL insert
 * with InsertStr and runs it directly. InsertLogATrn writes the same record to the log table by
 * calling Insert again with DoWriteLog false, so logging never recurses.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlneNix
{
	#region HeadRecordTable
	public class HeadRecordTable:DataRowEditor {

		///<summary>
		///初期状態は テーブル=ヘッダ、データセット=0件、Commit=あり、定義値=定義に
		///</summary>
		public HeadRecordTable() :base() {
			tName = AppStartup.HeadTbl;
			SetDefValInTeigi();
		}

		///<summary>
		///コネクション指定
		///</summary>
		public HeadRecordTable(SqlBuilder _DBL) :base() {
			DbControl = _DBL;
			tName = AppStartup.HeadTbl;
			SetDefValInTeigi();
		}

		///<summary>
		///Commit指定
		///</summary>
		public HeadRecordTable(bool _AutoCommit) :base(_AutoCommit) {
			tName = AppStartup.HeadTbl;
			SetDefValInTeigi();
		}

		///<summary>
		///コネクション&Commit指定
		///</summary>
		public HeadRecordTable(SqlBuilder _DBL,bool _AutoCommit) :base(_AutoCommit) {
			DbControl = _DBL;
			tName = AppStartup.HeadTbl;
			SetDefValInTeigi();
		}

		#region Add / Put
		public bool Add(THeadRc rc) {
			if(Table.Columns.Count==0){
				// The "1=2" condition returns no rows but loads the column schema, so a new row
				// has columns to fill.
				GetSQL("select * from " + AppStartup.HeadTbl + " where 1=2",false,null);
			}
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " THeadData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791),null,null);
			return Addsub(rc,true);
		}
		//内部利用用途でのみ、
		public bool AddSumi(THeadRc rc) {
			if(Table.Columns.Count==0){
				GetSQL("select * from " + AppStartup.HeadTbl + " where 1=2",false,null);
			}
			return Addsub(rc,true);
		}
		/// <summary>
		/// NewMode false means the row is posted only when AutoCommit is on.
		/// </summary>
		public bool Put(THeadRc rc) {
			return Addsub(rc,false);
		}
		#endregion

		/// <summary>
		/// FStr and VStr are shared fields that collect column names and values, each with a
		/// leading comma. String values go through MojiIns and numbers through ToString. A
		/// non-empty Kubu adds MKUBU and ORGDATE and sends the insert to AppStartup.LHedTbl instead
		/// of this.tName.
		/// </summary>
		public string InsertStr(THeadRc rc ,string Kubu, string tName, decimal InputDate) {
			FStr="";
			VStr="";
			if(Kubu.isNotNull()){
				FStr += ",MKUBU";
				VStr += "," + "'" + Kubu + "'";
				FStr += ",ORGDATE";
				VStr += "," + "'" + LL_DBLib.TodayKousinDate() + "'";
			}
			FStr += ",CODE";
			VStr += "," + DbControl.MojiIns(rc.Code);

			FStr += ",NAME";
			VStr += "," + DbControl.MojiIns(rc.Name);

			FStr += ",MAINBUMO";
			VStr += "," + DbControl.MojiIns(rc.MainBumo);

			FStr += ",DOFUKUSUU";
			VStr += "," + rc.DoFukusuu.ToString();

			FStr += ",DOSEIBAN";
			VStr += "," + rc.DoSeiban.ToString();

			FStr += ",SEIBHKU";
			VStr += "," + rc.SeibHku.ToString();

			FStr += ",DORIREKIOYA";
			VStr += "," + rc.DoRirekiOya.ToString();

			FStr += ",DORIREKIKO";
			VStr += "," + rc.DoRirekiKo.ToString();

			FStr += ",DOLOT";
			VStr += "," + rc.DoLot.ToString();

			FStr += ",PLANTID";
			VStr += "," + DbControl.MojiIns(rc.PlantID);

			FStr += ",PROJONLY";
			VStr += "," + rc.ProjOnly.ToString();

			FStr += ",TANI1";
			VStr += "," + DbControl.MojiIns(rc.Tani1);

			FStr += ",OYAK";
			VStr += "," + rc.Oyak.ToString();

			FStr += ",NOTE";
			VStr += "," + DbControl.MojiIns(rc.Note);

			FStr += ",SYSNOTE";
			VStr += "," + DbControl.MojiIns(rc.SysNote);

			FStr += ",INPUTDATE";
			VStr += "," + InputDate.ToString();

			FStr += ",INPUTUSER";
			VStr += "," + DbControl.MojiIns(AppGlobals.MyUserID);

			//UserFld
			Addsub(Kubu.isNotNull(),rc);
			// Strips the first leading comma, so ",CODE,NAME" becomes "CODE,NAME".
			FStr = FStr.Remove(0,1);
			VStr = VStr.Remove(0,1);
			if(Kubu.isNotNull()){
				return "insert into " + AppStartup.LHedTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
			else{
				return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
		}
		private void Addsub(bool LogSW,THeadRc rc){
			// A temporary editor with one new row filled from rc supplies the user-field values.
			// The user-field list is built only on first use.
			HeadRecordTable dt =new HeadRecordTable();
			dt.GetNoData();
			dt.AddRow(true);
			dt.Put(rc);
			if(UserfldList.Count==0){
				MakeUserFldList(dt);
			}
			UserFldInsertStr(LogSW,dt);
		}
		/// <summary>
		/// MKUBU is filled only for the log table, so a normal insert goes to tName. Returns true
		/// when at least one row was affected.
		/// </summary>
		public bool Insert(THeadRc rc,TDMode Kubu=TDMode.err , bool DoWriteLog=true , bool IsLogTbl=false) {
			string MKUBU = "";
			if(IsLogTbl){
				MKUBU = MakeDModeStr(Kubu);
			}
			int i=DbControl.ExeSQLNoCheck(InsertStr(rc,MKUBU,this.tName,LL_DBLib.TodayInputDate()));
			// A log row is written only when a real mode is given and DoWriteLog is true.
			if(Kubu != TDMode.err && DoWriteLog){
				this.InsertLogATrn(rc,rc,Kubu);
			}
			return 1 <= i;
		}
		//ログ書き込み用途でのみ、 別テーブルに対して編集してる場合には、考慮が当然必要 wkTrnFuncModi()
		public bool InsertLogATrn(THeadRc orgrc,THeadRc newrc,TDMode mode=TDMode.err,bool InDelAct = false){
			bool rt = true;
			// Nothing is logged unless DoLogWriteHead is 1. New and Modi log the new record, Del
			// logs the original, and any other mode just returns true.
			if(AppStartup.Network.DoLogWriteHead==1){
				if(mode.In(TDMode.Modi,TDMode.New)){
					rt = Insert(newrc,mode,false,true);
				}else if(mode.In(TDMode.Del)){
					rt = Insert(orgrc,mode,false,true);
				}
			}
			return rt;
		}

		/// <summary>
		/// Org is forwarded to each getter: All passes false and AllOrg passes true.
		/// </summary>
		public static THeadRc GetAll(DataRowEditor ad,bool Org){
			return new THeadRc(){
				Code= ad.GetStr("CODE" , Org),
				Name= ad.GetStr("NAME" , Org),
				MainBumo= ad.GetStr("MAINBUMO" , Org),
				DoFukusuu= ad.GetInt("DOFUKUSUU" , Org),
				DoSeiban= ad.GetInt("DOSEIBAN" , Org),
				SeibHku= ad.GetInt("SEIBHKU" , Org),
				DoRirekiOya= ad.GetInt("DORIREKIOYA" , Org),
				DoRirekiKo= ad.GetInt("DORIREKIKO" , Org),
				DoLot= ad.GetInt("DOLOT" , Org),
				PlantID= ad.GetStr("PLANTID" , Org),
				ProjOnly= ad.GetInt("PROJONLY" , Org),
				Tani1= ad.GetStr("TANI1" , Org),
				Oyak= ad.GetInt("OYAK" , Org),
				Note= ad.GetStr("NOTE" , Org),
				SysNote= ad.GetStr("SYSNOTE" , Org),
				InputDate= ad.GetDcm("INPUTDATE" , Org),
				InputUser= ad.GetStr("INPUTUSER" , Org),
			};
		}
		bool Addsub(THeadRc rc,bool NewMode){
			// AddMode stays true only for the Post below and is reset afterwards.
			AddMode = NewMode;
			Code= rc.Code;
			Name= rc.Name;
			MainBumo= rc.MainBumo;
			// Some property names differ from the record fields: DoFukusuu feeds DoMultiplicity,
			// SeibHku feeds ProductionClass, DoLot feeds LotCount and Oyak feeds ParentFlag.
			DoMultiplicity= rc.DoFukusuu;
			DoSeiban= rc.DoSeiban;
			ProductionClass= rc.SeibHku;
			DoRirekiOya= rc.DoRirekiOya;
			DoRirekiKo= rc.DoRirekiKo;
			LotCount= rc.DoLot;
			PlantID= rc.PlantID;
			ProjOnly= rc.ProjOnly;
			Tani1= rc.Tani1;
			ParentFlag= rc.Oyak;
			Note= rc.Note;
			SysNote= rc.SysNote;
			// The input date and user come from today and the current user, not from rc.
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;

			if(AutoCommit||NewMode){
				Post(true,false,true);
			}
			AddMode = false;

			return true;
		}
		#region 一行情報 【取得・送信】
		public THeadRc All{
			get{
				return GetAll(this,false);
			}
			// The setter posts whether or not AutoCommit is on.
			set{
				Addsub(value,false);
				Post(true,false,true);
			}
		}
		public THeadRc AllOrg{
			get{
				return GetAll(this,true);
			}
		}
		#endregion
	}
	#endregion
}

/*
 * Builds and runs administrative SQL for the partial SqlBuilder. It checks that a new parent/child
 * link in a hierarchy table would not create a loop, creates and drops insert/delete/update log
 * triggers, builds numbered column lists, clears tables, and reads or changes SQL Server snapshot
 * and transaction isolation. Most methods branch on DBType to pick Oracle, SQL Server or
 * PostgreSQL text, then hand the string to ExistsSQL, ExeSQL or ExeSQLNoInputDate. Snapshot work
 * runs in a fixed order: the state is read, changed inside a short lock timeout, then re-read to
 * confirm. MakeTriggerList and TriggerSettei share AppGlobals.TriggerTblList, and the nested
 * DbLibrary hands this builder to its DDL helpers through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data;

namespace AlneNix {
	/// <summary><see cref="DBLib.cs">DBLib</see>クラス</summary>
	public partial class SqlBuilder {
		
		#region "再帰型SQLでループを見つけるためのチェック関数"
	/// <summary>
	/// Ends the application through AppStartup.Err.Exit if putting ko under oya would close a loop,
	/// and otherwise returns normally. It exits at once when both keys are equal by ToString.
	/// Otherwise it runs a recursive query that follows the KZUBAN link from oya and exits if ko is
	/// reached. Which columns are used depends on tbl, and which query is used depends on the
	/// runtime types of oya and ko (string, or int for TeikTbl and ProjTbl).
	/// </summary>
	public void CheckKouseiLoop( string tbl,
	 object oya,
	 object ko,
	 object identify = null,
	 object identify2 = null,
	 object identify3 = null
	) {
	// Message number for the case where a key is its own parent; a path found by the query uses
	// 34454 and 34455 instead.
	const int _IS_LOOP_=38145;
	//親と子が同じかも知れない?
	if( oya.ToString()==ko.ToString()) { AppStartup.Err.Exit( MessageTranslator.TransMsg(_IS_LOOP_) ); }
	//関連カラムの初期化
	string identify1 = "";
	// KZUBAN is the link column the recursion follows. PCODE, BEDA and RBAN are extra key columns
	// that keep the walk inside one group, and they stay empty for tables that do not use them.
	string KZUBAN = "";
	string PCODE = "";
	string BEDA = "";
	string RBAN = "";
	//すでにループはないかも知れない?
	bool checkok=true;
	// identify1 is the row's own key and KZUBAN the column that links it to the next row; for
	// PrtsTbl these are CODE and KCODE. For a table not listed here all names stay empty. checkok
	// stays true when no query runs, so a type mismatch only shows a message and never exits.
	if(tbl==AppStartup.PrtsTbl ) { 	identify1 = "CODE"; 	KZUBAN = "KCODE"; 		
	} else if(tbl==AppStartup.EPBMTbl ) {  	identify1 = "ZUBAN"; 	KZUBAN = "KZUBAN"; 		
	} else if(tbl==AppStartup.TeikTbl ) {  	identify1 = "NEXTEDA"; 	KZUBAN = "JEDA"; 	PCODE = "PCODE"; 
	} else if(tbl==AppStartup.ProjTbl ) {  	identify1 = "NEXTEDA"; 	KZUBAN = "JEDA"; 	PCODE = "SEIBAN";	BEDA = "BEDA";  RBAN = "RBAN"; }
		// String keys take this branch for any tbl. Only the table/column mapping above limits it.
		if( oya is string && ko is string) {
			if( DBType==TDBType.OracleType ) {
 		// CONNECT BY starts at rows whose KZUBAN equals ko and descends through rows whose KZUBAN
 		// equals the previous identify1, keeping rows whose identify1 is oya. Any such row means
 		// following KZUBAN from oya already reaches ko, so checkok becomes false.
 		checkok = ! ExistsSQL("with saiki as"+
"(select "+ identify1+ " from "+tbl+" where "+ identify1+"="+ QuoteValue(Util.ConvS(oya)) + " start with "+ KZUBAN+"="+ QuoteValue(Util.ConvS(ko))+" connect by prior "+ identify1 + "="+ KZUBAN+")\r\n"+
"select * from saiki" 
 	); } else { 
 		// A recursive CTE anchors at the oya row and repeatedly joins the row whose identify1
 		// equals the previous sKZUBAN, then asks whether any step has sKZUBAN = ko. Example: rows
 		// A(KZUBAN=B) and B(KZUBAN=C), with oya=A and ko=C: the anchor gives (A,B), the next step
 		// gives (B,C), the final filter finds C, and the method exits.
 		checkok = ! ExistsSQL("with saiki  as ( select "+ identify1+" as s" + identify1+" , "+KZUBAN +" as s" + KZUBAN +
												" from "+tbl+" where  "+ identify1+" = "+ QuoteValue(Util.ConvS(oya))+
												" union all select  "+ identify1+" , "+KZUBAN+
												"  from saiki,"+tbl+" where "+ identify1+" = s"+ KZUBAN+
												" ) select s" + identify1+",s" + KZUBAN+" from saiki where s" + KZUBAN+" = "+ QuoteValue(Util.ConvS(ko))
 				); }
		} else if( oya is int && ko is int && tbl==AppStartup.TeikTbl ) {
 			// Same walk as the string branch, but every level must also match PCODE = identify, so
 			// links in other PCODE groups are never followed.
 			if( DBType==TDBType.OracleType ) {
 		checkok = ! ExistsSQL(
"with saiki as"+
"(select "+ identify1+ " from "+tbl+" where  "+ identify1+"="+ QuoteValue(Util.ConvS(oya))+" and "+ PCODE+ "= "+ QuoteValue(Util.ConvS(identify))  +"  start with "+ KZUBAN+"="+ QuoteValue(Util.ConvS(ko))+" and "+ PCODE+ "= "+ QuoteValue(Util.ConvS(identify))+" connect by prior "+
   identify1 + "="+ KZUBAN+" and "+ PCODE+ "= "+ QuoteValue(Util.ConvS(identify))+")\r\n"+
"select * from saiki" 
 	); } else {
 		// The CTE carries sPCODE through each step and joins only rows with the same PCODE. The
 		// final filter repeats the PCODE check against identify.
 		checkok = ! ExistsSQL("with saiki  as ( select "+ identify1+" as s" + identify1+" , "+KZUBAN    +" as s" + KZUBAN +" ,"+ PCODE+" as s" + PCODE+ 
										" from "+tbl+" where  "+ identify1+" = "+ Util.ConvI(oya).ToString()+
										" union all "+
										  "select  "+ identify1+" , "+KZUBAN+" , "+ PCODE	+"  from saiki,"+tbl+" where "+ identify1+" = s"+ KZUBAN +" and "+ PCODE+ " = s"+ PCODE	+
									") select s" + identify1+",s" + KZUBAN+" from saiki where s" + KZUBAN+" = "+ Util.ConvI(ko).ToString()+" and s" + PCODE+ " = "+ QuoteValue(Util.ConvS(identify))
 			); }
		} else if( oya is int && ko is int && tbl==AppStartup.ProjTbl ) {
			// identify35 is one filter reused at every level of the ProjTbl walk.
			string identify35="";
			// identify is quoted, while identify2 and identify3 go through ConvI. For identify
			// "P1", identify2 2 and identify3 0 this gives SEIBAN = the quoted P1 and BEDA = 2 and
			// RBAN = 0.
			identify35 += PCODE+"="+ QuoteValue(Util.ConvS(identify))+" and "+BEDA + " = "+ Util.ConvI(identify2).ToString() + " and "+ RBAN + " = "+ Util.ConvI(identify3).ToString();
 			// The Oracle form adds identify35 to the WHERE, START WITH and CONNECT BY parts so the
 			// walk never leaves one SEIBAN/BEDA/RBAN group.
 			if( DBType==TDBType.OracleType ) {
 		checkok = ! ExistsSQL(
"with saiki as"+
"(select "+ identify1+ " , "+PCODE+ " , "+BEDA+ " , "+ RBAN + " from "+tbl+" where  "+ identify1+"="+ QuoteValue(Util.ConvS(oya)) + " and "+ identify35
+ " "
+ " start with "+ KZUBAN+"="+ QuoteValue(Util.ConvS(ko))+" and "+ identify35+" connect by prior "+
identify1 + "="+ KZUBAN+" and "+ identify35  +")\r\n"+
" select * from saiki" 
 		); } else {
 	// SEIBAN, BEDA and RBAN are carried as sPCODE, sBEDA and sRBAN and must match at each join.
 	// The final filter checks them again against identify, identify2 and identify3.
 	checkok = ! ExistsSQL("with saiki  as ( select "+ identify1+" as s" + identify1+" , "+KZUBAN    +" as s" + KZUBAN +" ,"+ PCODE+" as s" + PCODE+ " , "+ BEDA+" as s" + BEDA+" , "+ RBAN +" as s"+ RBAN	
										+" from "+tbl+" where  "+ identify1+" = "+ Util.ConvI(oya).ToString()+" and " + identify35
										+ " union all "
										+ "select  "+ identify1+" , "+KZUBAN+" , "+ PCODE	+" , "+ BEDA+" , "+ RBAN +"  from saiki,"+tbl+" where "
													+ identify1+" = s"+ KZUBAN +" and "+ PCODE+ " = s"+ PCODE	    +" and  "+
													BEDA+"= s"+ BEDA+" and  "+ RBAN+"= s"+ RBAN					
										+" ) select s" + identify1+",s" + KZUBAN+" from saiki"+
										" where s" + KZUBAN+" = "+ Util.ConvI(ko).ToString()+ " and s" + PCODE+ " = "+ QuoteValue(Util.ConvS(identify))  +
										" and s" + BEDA+ " = "+ Util.ConvI(identify2).ToString()+" and s" + RBAN+ " = "+ Util.ConvI(identify3).ToString()
			                           
				); }
		} else { Util.MsgS("nyuuryoku sita hensuuno kataga tigaimasu"); }
		// The two exits differ only in text: the ProjTbl integer case shows message 34454 alone,
		// and every other case adds 34455.
		if( !checkok ) {
			if( oya is int && ko is int && tbl==AppStartup.ProjTbl) {  //これは工程組織
				AppStartup.Err.Exit(MessageTranslator.TransMsg(34454) );	
			} else { 
				AppStartup.Err.Exit(MessageTranslator.TransMsg(34454)+"\r\n"+MessageTranslator.TransMsg(34455));
		    }  
		}
	}
	#endregion
		#region "整数に対する数値項目の項目除算の共通化"
		/// <summary>
		/// Rounds the SQL expression Field to PeriodVol decimals and casts it to a 29-digit type
		/// with that scale. V45 picks the mode: 1 rounds up, -1 cuts, and any other value rounds
		/// normally. Example on Oracle with PeriodVol 2 and V45 0: Cast(RoundCtrl(Field,2,Round), "
		/// number(29,2)"). Other database types get decimal(29,2).
		/// </summary>
		public string Waru(string Field,int PeriodVol ,int V45)
		{
			string Field_Type;
			if(Info.DBType==TDBType.OracleType){
				Field_Type=" number(29,"+PeriodVol.ToString()+")";
			}else{
				Field_Type=" decimal(29,"+PeriodVol.ToString()+")";
			}
			if(V45 ==1)
			{
				Field=this.SQL.Func.RoundCtrl(Field,PeriodVol,TSQLRound.RoundUp);
				
			}
			else if(V45 ==-1)
			{
				Field=this.SQL.Func.RoundCtrl(Field,PeriodVol,TSQLRound.RoundCut);
			}else
			{
				Field=this.SQL.Func.RoundCtrl(Field,PeriodVol,TSQLRound.Round);
			}
			return this.SQL.Cast(Field,Field_Type);
		}
		#endregion
		#region "トリガー作成共通機能"
		/** <summary>
		トリガー作成処理に使用するログテーブルに対応するSeityouテーブルをリストとしてもつ
		</summary>*/
		public void MakeTriggerList() {
			// Each envMentLog config item whose Name contains DoLogWrite and whose IntVal is 2
			// adds its table, normalised by SetteiTname, to TriggerTblList with value 0.
			foreach (ConfigItem di in AppStartup.Pipeline.GetFunc_Sets(AppStartup.FileLib.envMentLog).Items) {
				if (di.Name.Contains("DoLogWrite") && TextExtensions.In(di.IntVal, new[] { 2 })) {  //トリガー作成
					AppGlobals.TriggerTblList.Add(SetteiTname(di.Title), 0);
				}
			}
		}
		/// <summary>
		/// Drops any existing I/D/U log triggers on Tname. When Make is true and a log table
		/// exists, it recreates them so that each insert, delete and qualifying update copies the
		/// row into the log table, with MKUBU set to N, D or M and ORGDATE as a yyyymmdd string.
		/// TriggerTblList is kept in step: the table is removed first and added back only when
		/// triggers are about to be built.
		/// </summary>
		public void TriggerSettei(string Tname, bool Make, string JyogaiFld = "") {

			string I_Trgname;
			string D_Trgname;
			string U_Trgname;
			string SQLStr0 = "";
			string SQLStr1 = "";
			string SQLStr2 = "";
			string SQLStr3 = "";
			string Schemastr =AppStartup.Config.DataConn.Schema;
			List<string> JyogaiFldList = new List<string>();
			// An empty JyogaiFld means the excluded fields come from SetteiJyogaiField. It
			// receives Tname as passed, because normalisation happens only afterwards.
			if (TextExtensions.isNull(JyogaiFld)) {
				JyogaiFldList = Util.GetListSQLCutAtKugiri(SetteiJyogaiField(Tname), ",");
			}else{
				JyogaiFldList = Util.GetListSQLCutAtKugiri(JyogaiFld, ",");
			}


			// SetteiTname may return empty, and then nothing is dropped or created.
			Tname = SetteiTname(Tname);

			if (TextExtensions.isNull(Tname))
				return;

			// The trigger base name joins the text of message 37700 with part of Tname; the I, D
			// and U suffixes give one trigger per event.
			string TnameStr = MessageTranslator.TransMsg(37700) + TextExtensions.Substr(Tname, Tname.Length - 5);

			I_Trgname = TnameStr + "I";
			D_Trgname = TnameStr + "D";
			U_Trgname = TnameStr + "U";
				if(DBType==TDBType.OracleType) {
				// Only the insert trigger is looked up. Its presence is taken to mean all three
				// exist. On Oracle the lookup reads dba_triggers for the configured schema owner.
				SQLStr3 = " select trigger_body from dba_triggers where table_owner ="+AppStartup.LedgerDb.QuoteValue(Schemastr) + " and trigger_name =" + AppStartup.LedgerDb.QuoteValue(I_Trgname) ;
				}else if(DBType == TDBType.MSSQLType ) {
				SQLStr3 = " select sys.triggers.name as trigger_name from sys.triggers where sys.triggers.name  =" + AppStartup.LedgerDb.QuoteValue(I_Trgname);
				}
				// A non-empty JyogaiFld forces Make, so changing the excluded fields always
				// rebuilds triggers that already existed. SQL Server drops all three in one
				// statement, and Oracle needs one DROP each.
				if( AppStartup.LedgerDb.ExistsSQL(SQLStr3) ) {  //すでにトリガーが存在していたら、削除する
					if(TextExtensions.isNotNull(JyogaiFld)) {
						Make=true;
					}
					switch (DBType) {
						case TDBType.MSSQLType:
							AppStartup.LedgerDb.ExeSQL(" drop trigger " + Schemastr + "." +I_Trgname + "," + Schemastr + "." + D_Trgname + "," + Schemastr + "." + U_Trgname);
							break;
						case TDBType.OracleType:
							AppStartup.LedgerDb.ExeSQL(" drop trigger " + Schemastr + "." + I_Trgname);
							AppStartup.LedgerDb.ExeSQL(" drop trigger " + Schemastr + "." + D_Trgname);
							AppStartup.LedgerDb.ExeSQL(" drop trigger " + Schemastr + "." + U_Trgname);
							break;
					}
				}
				// AllDataInitializeLTbl fills RecRefLog with the editor for Tname's log table. It
				// stays null when there is none.
				DataRowEditor RecRefLog = null;
		        AllDataInitializeLTbl(ref RecRefLog, Tname, "");
				// Removing before the Make check means a call with Make false leaves the table out
				// of TriggerTblList, matching the dropped triggers.
				if ( AppGlobals.TriggerTblList.ContainsKey(Tname) ) {
					AppGlobals.TriggerTblList.Remove(Tname);
				}
				if ( TextExtensions.isNull(RecRefLog) || !Make )
					return;

				AppGlobals.TriggerTblList.Add(Tname,0);
				string InsertFldNmB = "";
				string WhenFldNmB = "";


				// InsertFldNmB becomes a comma-led list such as ",A,B" of every log-table column
				// except LID, MKUBU and ORGDATE. The trigger text depends on that leading comma:
				// Replace(",", ",i.") turns it into ",i.A,i.B".
				foreach (FieldDef dj in AppStartup.Teigi.GetTable(RecRefLog.tName).Fields) { //LID、MKUBU、ORGDATE以外、ログテーブルに挿入
					if (!(TextExtensions.In(dj.Name, new[] { "LID", "MKUBU", "ORGDATE" })))  {
						InsertFldNmB += CommaPlus(dj.Name);
						// Columns not in the excluded list decide when updates are logged. SQL
						// Server ORs update(col) tests, and Oracle collects column names for
						// "after update of". Example: columns A and B with B excluded gives " of
						// A" on Oracle.
						if (TextExtensions.isNotNull(JyogaiFldList) && !JyogaiFldList.Contains(dj.Name)) {
							if(DBType==TDBType.MSSQLType ) {
								WhenFldNmB =BetweenOr(WhenFldNmB, "update" + SetKakko(dj.Name));
							}else if(DBType==TDBType.OracleType) {
								WhenFldNmB +=CommaPlus(dj.Name);
							}
						}
					}
				}
				// If every column is excluded WhenFldNmB stays empty, and the update trigger then
				// fires on any column change.
				if (TextExtensions.isNotNull(WhenFldNmB)) {
					if(DBType==TDBType.MSSQLType ) {
						WhenFldNmB =  SetKakko(WhenFldNmB);
					}else{
						WhenFldNmB = " of " + WhenFldNmB.RemoveStart(",");
					}
				}   
				// Table names lose any "Database." prefix. SQL Server triggers run once per
				// statement and read the inserted/deleted tables. Oracle triggers run per row with
				// :NEW/:OLD. Both turn today's date into yyyymmdd: SQL Server strips the dashes
				// from a converted date.
				switch (DBType) {

					case TDBType.MSSQLType:
						SQLStr0 = "create trigger " + I_Trgname + " on " + Tname.ReplaceOnce(Info.Database + ".", "", true) + "  after insert as begin  insert into " + RecRefLog.tName.ReplaceOnce(Info.Database + ".", "", true) + " ( " +
						"MKUBU,"
						+ "ORGDATE" + InsertFldNmB + ")( " +
						"select " + QuoteValue("N") + " as MKUBU, replace(cast(convert(date, getdate())as nvarchar(512)),'-','') as ORGDATE "+InsertFldNmB.Replace(",", ",i.") +
						" from Inserted i) end";

						SQLStr1 = "create trigger " + D_Trgname + " on " + Tname.ReplaceOnce(Info.Database + ".", "", true) + "  after delete as begin  insert into " + RecRefLog.tName.ReplaceOnce(Info.Database + ".", "", true) + " ( " +
						"MKUBU,"
						+ "ORGDATE" + InsertFldNmB + ")( " +
						"select " + QuoteValue("D") + " as MKUBU, replace(cast(convert(date, getdate())as nvarchar(512)),'-','') as ORGDATE " + InsertFldNmB.Replace(",", ",d.") + 
						" from deleted d) end ";

						// The update trigger skips logging when INPUTUSER is 'UPDATING'. On SQL
						// Server only the first row of inserted is tested, and the column
						// condition is ANDed into the same if.
						SQLStr2 = "create trigger " + U_Trgname + " on " + Tname.ReplaceOnce(Info.Database + ".", "", true) + "  after update as begin " +
						"if((select top 1 INPUTUSER from inserted)<>" + QuoteValue("UPDATING") + " " + SQL.AndPlus(WhenFldNmB) + " ) " +
						" insert into " + RecRefLog.tName.ReplaceOnce(Info.Database + ".", "", true) + " ( " +
						"MKUBU,"
						+ "ORGDATE" + InsertFldNmB + ")( " +
						"select " + QuoteValue("M") + " as MKUBU, replace(cast(convert(date, getdate()) as nvarchar(512)),'-','') as ORGDATE " + InsertFldNmB.Replace(",", ",i.") +
						" from Inserted i) end";
						break;

				case TDBType.OracleType:

						SQLStr0 = "create or replace trigger " + Schemastr + "." + I_Trgname + " after insert on " + Tname.ReplaceOnce(Info.Database + ".", "", true) + " for each row " +
							" begin " +
							"insert Into " +  RecRefLog.tName.ReplaceOnce(Info.Database + ".", "", true) + " (" +
							"MKUBU,"
							+ "ORGDATE" + InsertFldNmB+")" +
							" values( " +
							QuoteValue("N")  +", (select to_char(systimestamp,'yyyymmdd') from dual) "+ InsertFldNmB.Replace(",", ",:NEW.") +" ); " +
							"End;";

					SQLStr1 = "create or replace trigger " + Schemastr + "." + D_Trgname + " after delete on " + Tname.ReplaceOnce(Info.Database + ".", "", true) + " for each row " +
							" begin " +
							"insert Into " +  RecRefLog.tName.ReplaceOnce(Info.Database + ".", "", true) + " (" +
							"MKUBU,"
							+ "ORGDATE" + InsertFldNmB + ")" +
							" values( " +
							QuoteValue("D") + ", (select to_char(systimestamp,'yyyymmdd') from dual) " + InsertFldNmB.Replace(",", ",:OLD.") + " ); " +
							"End;";

					// On Oracle the column list follows "after update", and the INPUTUSER test is
					// the row-level WHEN clause.
					SQLStr2 = "create or replace trigger " + Schemastr + "." + U_Trgname + " after update " + WhenFldNmB + " on " + Tname.ReplaceOnce(Info.Database + ".", "", true) + " for each row when (NEW.INPUTUSER<>" + QuoteValue("UPDATING") + ") " +
							" begin " +
							"insert Into " + RecRefLog.tName.ReplaceOnce(Info.Database + ".", "", true) + " (" +
							"MKUBU,"
							+ "ORGDATE" + InsertFldNmB + ")" +
							" values( " +
							QuoteValue("M") + ", (select to_char(systimestamp,'yyyymmdd') from dual) " + InsertFldNmB.Replace(",", ",:NEW.") + " ); " +
							"End;";
						    break;
					// Other database types create no triggers.
					default:
						return;

				}  //switch の終わり

				// The insert, delete and update triggers are created in that order through
				// ExeSQLNoInputDate.
				switch (DBType) {
					case TDBType.MSSQLType:
					case TDBType.OracleType:
						ExeSQLNoInputDate(SQLStr0);
						ExeSQLNoInputDate(SQLStr1);
						ExeSQLNoInputDate(SQLStr2);
						break;
				}


		}  //functionの終わり
		#endregion

		#region "MSSQL CTE Union SQL 機能" 
		//<summary>Union Sql </summary>
		//<param name="UnionStr">Unionをするsql命令の区切り　Ex)"Union" "Union All"</param>
		//<param name="SubQuery">Unionをするsql命令の配列</param>
		/// <returns>Unionさせたsql命令を生成</returns>
		public string MakeUnionSQLStr(string UnionStr,string[] SubQuery,string OrderByStr = ""){
			// Passes straight to the SQL generator, which joins SubQuery with UnionStr and appends
			// OrderByStr.
			return  SQL.MakeUnionSQLStr(UnionStr,SubQuery,OrderByStr);
		}
		#endregion

		#region "MSSQL Join SQL 機能"
		/// <summary>
		/// SQLを作る（Join対応）
		///  inner: A inner Join B on A.KEY1=B.KEY1 and A.KEY2=B.KEY2 --A 内部結合 B
		///  left : A left  Join B on A.KEY1=B.KEY1 and A.KEY2=B.KEY2 --A 左    結合 B
		///  right: A right Join B on A.KEY1=B.KEY1 and A.KEY2=B.KEY2 --A 右    結合 B
		/// </summary>
		/// <param name="SelectStr">Select文句</param>
		/// <param name="FromforBaseStr">Join機能のベースとなるFrom句</param>
		/// <param name="JoinStr">Joinさせるテーブル</param>
		/// <param name="WhereStr">Where条件文句</param>
		/// <returns>Joinを使ったSQLを返します</returns>
		public string MakeJoinSQLStr(string SelectStr,string FromforBaseStr,string[] JoinStr,string WhereStr){
			// Passes straight to the SQL generator's join builder.
			return SQL.MakeJoinSQLStr(SelectStr,FromforBaseStr,JoinStr,WhereStr);
		}
		#endregion

		#region "MSSQL Update With SQL 機能"
		/// <summary>
		/// MakeUpdateBySubQuerySQLStr_で与えた、テーブル名に別名が含まれているかチェックします。
		/// </summary>
		/// <param name="TabelStr"></param>
		/// <param name="ErrStr">エラーがあったテーブル名</param>
		/// <returns>エラーが存在しているかどうか(True=エラー無しです)</returns>
		public bool MakeUpdateBySubQuerySQLStr_CheckTableStrBetuName( string TabelStr,ref string ErrStr) {
			// Consumes TabelStr one comma-separated entry per pass, since SQLCutAtComma shortens
			// it by reference until it is empty. A non-empty entry with no alias adds " Tbl=name"
			// to ErrStr on a new line and makes the result false. Scanning continues so that every
			// missing alias is listed. Example: "T1 a, T2" returns false with ErrStr " Tbl=T2".
			bool returnBool=true;
			ErrStr="";
			while ( !TextExtensions.isNull( TabelStr ) ) {  //まだ、テーブル名残っていたら
				string Tbl="";  string BetuTname="";
				string TabelInfo=	Util.SQLCutAtComma(ref TabelStr);
				TabelInfo=TabelInfo.Trim();
				DivideFromStr( TabelInfo , out Tbl,out BetuTname );  //テーブル名+" "+別名も取得  Ex) "T_TABLE2 K1" ⇒　"TBL"="T_TABLE2",　"BetuTname"="K1"
				if(!TextExtensions.isNull(TabelInfo) && TextExtensions.isNull(BetuTname)) {  //別名が無ければ、エラー
					ErrStr=Util.BetweenAddStr( "\r\n" , ErrStr , " Tbl=" + Tbl );
					returnBool=false;  //テーブルエラー
				}
			}
		return returnBool;
		}

		#endregion


		#region "DBの種類によるOOMojiKomoji(OooooO⇒oooooo)置換機能の動作"
		/// <summary>
		/// dbtypeによるSQLの置換をします。
		/// </summary>
		/// <param name="SQLStr">sql命令</param>
		/// <returns>OracleとSQLServerはそのまま、PostgreSQLは'の外側を小文字にします。</returns>
		public string OomojiKomojiChg(string SQLStr) {
			// Uses this builder's own DBType.
			return OomojiKomojiChg(DBType,SQLStr);
		}
		
		/// <summary>
		/// For PostgreSQL, lowercases every character outside single-quoted literals. Each quote
		/// flips FirstCode before the character is added, so literal contents keep their case, and
		/// a doubled quote flips twice and leaves the state unchanged. Example: "SELECT A FROM T
		/// WHERE B='Xy'" becomes "select a from t where b='Xy'". Other types are returned
		/// unchanged.
		/// </summary>
		public string OomojiKomojiChg(TDBType _dbType,string SQLStr) {
			string Str="";
			if (_dbType == TDBType.PostgreSQLType) {
				int i;
				bool FirstCode=true;  //最初はコードが出てくる側
				
				for (i = 0; i <= SQLStr.Length - 1; i++) {
					if (SQLStr[i] + "" == "'") FirstCode = !FirstCode;  //'の内側であるか判定
					if (FirstCode) {
						Str += (SQLStr[i] + "").ToLower();
					}else{
						Str += SQLStr[i];
					}
				}
			}else{
				Str=SQLStr;
			}
			return  Str;
		}
		#endregion
		#region "PV配列の作成"
		/// <summary>
		/// Adds Delim, BeforePVStr, MarkStr, the number and AfterPVStr for each i from StartP to
		/// EndP, then strips the first Delim. Example: 1 to 3 with "PV", "," and prefix "a." gives
		/// "a.PV1,a.PV2,a.PV3". StartP greater than EndP gives an empty string.
		/// </summary>
		public string  _MakePVStr( int StartP, int EndP,string MarkStr , string Delim , string BeforePVStr ,string AfterPVStr) {
			StringBuilder SBstrings = new StringBuilder();
			for(int i=StartP;i<=EndP;i++){
				SBstrings.Append(Delim);
				SBstrings.Append(BeforePVStr);
				SBstrings.Append(MarkStr);
				SBstrings.Append(i.ToString());
				SBstrings.Append( AfterPVStr);

			}
			string returnstrings=SBstrings.ToString();
			if( returnstrings.StartsWith(Delim)) returnstrings=returnstrings.Remove(0,Delim.Length);
		return returnstrings;
		}
		/// <summary>
		/// The wrappers fix the mark and range: PV columns with an optional alias prefix and
		/// suffix, WDAYNUM1 to WDAYNUM31, TM1 up to AppGlobals.Maxb, and captions "No.1" to
		/// "No.31".
		/// </summary>
		public string MakePVStr(int StartP, int EndP, string TableBetuName,string Delim, string ValStr = "") {
			return _MakePVStr(StartP,EndP,"PV",Delim,TableBetuName,ValStr);
		}
		public string MakePVStr2(int StartP, int EndP,string Delim, string BeforePVStr,string AfterPVStr) {
			return _MakePVStr(StartP,EndP,"PV",Delim,BeforePVStr,AfterPVStr);
		}
		public string MakeSelectPVStr(int StartP, int EndP, string TableBetuName) {
			return _MakePVStr(StartP,EndP,"PV",",",TableBetuName,"");
		}
		public string MakeSelectCaleStr( string TableBetuName) {
			return _MakePVStr(1,31,"WDAYNUM",",",TableBetuName,"");
		}
		public string MakeSelectTimeStr(string TableBetuName) {
			return _MakePVStr(1,AppGlobals.Maxb,"TM",",",TableBetuName,"");
		}
		public string MakeCaptCaleStr( string TableBetuName) {
			return _MakePVStr(1,31,"No.",",",TableBetuName,"");
		}
		
		#endregion
		#region "LVL配列の作成"
		/// <summary>
		/// Works like _MakePVStr. AddZero pads one-digit numbers to two digits, so
		/// MakeLVLStr(1,3,",",true) gives "LVL01,LVL02,LVL03", while 12 stays 12.
		/// </summary>
		public string _MakeLVLStr(int StartP, int EndP,string MarkStr, string Delim, string BeforeLVLStr,string AfterLVLStr, bool AddZero=false) {
			StringBuilder SBstrings = new StringBuilder();
			for(int i=StartP;i<=EndP;i++){
				SBstrings.Append(Delim);
				SBstrings.Append(BeforeLVLStr);
				SBstrings.Append(MarkStr);
				if ( AddZero && i.ToString().Length == 1 ) {
					SBstrings.Append( "0" + i.ToString() );
				}else{
					SBstrings.Append( i.ToString() );
				}
				SBstrings.Append(AfterLVLStr);
			}
			string returnstrings=SBstrings.ToString();
			if( returnstrings.StartsWith(Delim)) returnstrings=returnstrings.Remove(0,Delim.Length);
		return returnstrings;
		}
		/// <param name="AddZero">番号の桁数によって前に0を挿入することを許可</param>
		public string MakeLVLStr(int StartP, int EndP,string Delim, bool AddZero=false) {
			return _MakeLVLStr(StartP,EndP,"LVL",Delim,"","",AddZero);
		}
		public string MakeCaptnStr(int StartP, int EndP,string Caption ,string Delim , bool AddZero=false) {
			return _MakeLVLStr(StartP,EndP,Caption,Delim,"","",AddZero);
		}
		#endregion
		#region "工程リストの作成"
		/// <summary>
		/// The outer loop is the number and the inner loop is StrList, so output is grouped by
		/// number. With ["A","B"], 1 to 2 and "," this gives "A1,B1,A2,B2", or "1_A,1_B,2_A,2_B"
		/// when isCaption puts the number first. An empty StrList gives "".
		/// </summary>
		public string _MakeKouteiStr(int StartP, int EndP, List<string> StrList, string Delim,string AddStr,bool isCaption) {
			StringBuilder SBstrings = new StringBuilder();
			for(int i=StartP;i<=EndP;i++){
				foreach( string _SQLStr in StrList ) {
					SBstrings.Append(Delim);
					SBstrings.Append(AddStr);
					if(isCaption) SBstrings.Append(i.ToString()+"_");
					SBstrings.Append(_SQLStr);
					if(!isCaption) SBstrings.Append(i.ToString());
				}
			}
			string returnstrings=SBstrings.ToString();
			if( returnstrings.StartsWith(Delim)) returnstrings=returnstrings.Remove(0,Delim.Length);
		return returnstrings;
		}
		#endregion

		#region "効率的なデータベースデータの削除と登録"
		/// <summary>テーブルの中身を削除するSQLを実行する
		/// ログテーブルに対してはdeleteのみ、
		/// 他はSQLTypeによって、truncateをするかdeleteをするか決定する</summary>
		/// <param name="Tbl">テーブル名</param>
		public void TruncateTable(string Tbl, bool NokosuCale=true) {
			// Views are left alone. SQLType0 uses delete and SQLType1 uses truncate.
			string SQLStr = "";			
			if(AppStartup.Teigi.GetTable(Tbl).TableType == TTableType.View) return;
			// With NokosuCale, SeikTbl keeps rows with negative SKUBU and deletes only SKUBU >= 0.
			if (Tbl == AppStartup.SeikTbl & NokosuCale) {
				SQLStr = "delete from " + Tbl + " where SKUBU>=0";
			}else {
				switch(SQLType) {
				case TSQLType.SQLType0:
					SQLStr="delete from "+Tbl; break;
				case TSQLType.SQLType1:
					SQLStr="truncate table "+Tbl; break;
				}
			}
			ExeSQLNoCheck(SQLStr);  //テーブルが存在しない場合に警告とログをしない（ユーザのDBスキーマに対象データが無い場合など対策	
		}
		
		/// <summary>自分のデータを削除するSQLを実行する</summary>
		public void DelTableMyRecord(string Tbl) {
			// Only tables in LocalTblSet have per-user rows. Any other table is left as it is.
			if(AppGlobals.LocalTblSet.Contains(Tbl)) {
				DelTableWhereRecord(Tbl,"USERID=" + QuoteValue(AppGlobals.MyUserID) );
			}
		}
		
		/// <summary>
		/// Accepts the condition with or without a leading "where" so that PlusWhere never gets it
		/// twice.
		/// </summary>
		public void DelTableWhereRecord(string Tbl,string whereStr) {
			string WhereStr = "where";
			// Only a leading "where", in any case and after trimming, is cut. For example " WHERE
			// A=1" becomes "A=1", and "where" later in the text is kept.
			if( whereStr.ToLower().Contains(WhereStr)) {
				whereStr = whereStr.Trim();
				//先頭が where なら除く.
				if ( whereStr.ToLower().StartsWith(WhereStr) ) {
					whereStr = whereStr.Substr( WhereStr.Length,whereStr.Length-WhereStr.Length );  //先頭の"where"を除去
					whereStr = whereStr.Trim();
				}
			}
			string SQLStr="delete from "+Tbl+SQL.PlusWhere(whereStr);
			ExeSQL(SQLStr);
		}
		#endregion
		
		#region "トランザクションや、Lockレベルの変更"

		/// <summary>
		/// データベース設定：WITH IMMEDIATE_SNAPSHOT(Snapshot) 対応 SQLServer 2005以降のみ
		/// </summary>
		/// <param name="DatabaseName">データベース名</param>
		/// <param name="AlloeSnapshot">許可するならtrue</param>
		public bool _SetAllowSnapshotIsolationLevel(string DatabaseName,bool AlloeSnapshot) {
			// Turns READ_COMMITTED_SNAPSHOT and ALLOW_SNAPSHOT_ISOLATION on or off together, in
			// reverse order when turning them off. ROLLBACK IMMEDIATE ends other sessions' open
			// transactions. Returns true only if the ALTER statements ran without throwing; an
			// exception still propagates, after the finally block.
			bool returnbool;
			// A 5000 ms lock timeout keeps the ALTER from waiting forever for locks.
			ExeSQL("SET LOCK_TIMEOUT 5000");
			try {
				returnbool = false;
				string V2="" ;
				if(AlloeSnapshot) {
					V2+="ALTER DATABASE "+DatabaseName	+" SET READ_COMMITTED_SNAPSHOT ON WITH ROLLBACK IMMEDIATE;  \r\n"
						+  "ALTER DATABASE "+DatabaseName	+" SET ALLOW_SNAPSHOT_ISOLATION ON WITH ROLLBACK IMMEDIATE  ";
				}else {
					V2+="ALTER DATABASE "+DatabaseName	+" SET ALLOW_SNAPSHOT_ISOLATION OFF WITH ROLLBACK IMMEDIATE;  \r\n"
						+ "ALTER DATABASE "+DatabaseName	+" SET READ_COMMITTED_SNAPSHOT OFF WITH ROLLBACK IMMEDIATE  ";
				}                                                       
				ExeSQL(V2);
				returnbool = true;
			}finally {
				// -1 puts back the wait-forever timeout whether or not the ALTER succeeded.
				ExeSQL("SET LOCK_TIMEOUT -1");
			}
			return returnbool;

		}


		#region "DBの種類によるSQL文章"
		/// <summary>
		/// Both helpers read one column of sys.databases for the named database.
		/// </summary>
		private string BuildCompatLevelSql(string joi) {
			return "Select compatibility_level From  sys.databases Where Name=" + QuoteValue(joi);
		}
		private string BuildSnapshotStateSql(string joj) {
			return "Select snapshot_isolation_state From  sys.databases Where Name=" + QuoteValue(joj);		
		}
		#endregion



		#region "WITH READ_COMMITED_SNAPSHOT Level の ON と OFF をかえる"
		/// <summary>
		/// スナップショット分離が許可されているかを取得します。
		/// </summary>
		public bool IsAllowSnapshotIsolationLevel(string DatabaseName) {
			// Only the value "1" returns true; "0", an empty result or any other state returns
			// false.
			bool returnbool=false;
			string SQLStr=this.BuildSnapshotStateSql(DatabaseName);
			string returnstring = GetStrField(SQLStr);
			if(returnstring.ToUpper() == "1") {
				returnbool=true;
			} else  if(returnstring.ToUpper() == "0"){
				returnbool=false;
			}
		return returnbool;
		}
		/// <param name="DatabaseName">データベース名</param>
		public bool SetAllowSnapshotIsolationLevel(TDBType DBType,string DatabaseName,int AllowSnapshot) {
			bool returnbool=true;
			bool AllowSnapshotBool=false;
			bool SupportSnapshot;
				if(DBType==TDBType.MSSQLType ) {
					if(  Ddl.Database.GetVersion().VersionNumber >= 9 ) { //AllowSnapshotをかえられるかどうか
						SupportSnapshot=true;
					}else { 
						SupportSnapshot=false;returnbool=false;
					}
				}else if(DBType==TDBType.OracleType ) {
					SupportSnapshot=false;
				}else {
					SupportSnapshot=false;
				}
			// GetVersion leaves VersionNumber at 0 when its query fails, so this branch is skipped
			// in that case.
			if( SupportSnapshot) {
				string MsgStr;
				if (       AllowSnapshot==0 ) {  //"0"ならOFFします
					AllowSnapshotBool=false;
				}else if(      1 <= AllowSnapshot) {  //"1"の時に、
					AllowSnapshotBool=true;
				}else{
					// Example: with -1 and snapshot currently allowed, the user is asked to turn
					// it off. If they decline, MsgDlg returns false and the method returns false
					// without touching the database.
					if( this.IsAllowSnapshotIsolationLevel(DatabaseName)) {
						MsgStr = MessageTranslator.TransMsg(25017) + "\r\n" 
							+ MessageTranslator.TransMsg(31784);
						AllowSnapshotBool =false;
					}else {
						MsgStr = MessageTranslator.TransMsg(25018) + "\r\n" +  MessageTranslator.TransMsg(31785);
						AllowSnapshotBool = true;
					}
					if( !Util.MsgDlg(MsgStr)) {
						returnbool=false;
						return returnbool;
					}
				}
				
				// A mismatch after re-reading, or an exception-free call that still did not apply,
				// both lead to the explanatory message below.
				if( _SetAllowSnapshotIsolationLevel(DatabaseName,AllowSnapshotBool)) {
					returnbool=	AllowSnapshotBool == IsAllowSnapshotIsolationLevel( DatabaseName );
				} else {
					returnbool = false;
				}
				if( !returnbool) {
					MsgStr = MessageTranslator.TransMsg(25106) + "\r\n" 
										+ MessageTranslator.TransMsg(25107) + "\r\n" 
										+ MessageTranslator.TransMsg(25108) + "\r\n" 
										+ MessageTranslator.TransMsg(31786) + "\r\n" 
										+ MessageTranslator.TransMsg(25014) + DatabaseName;
					Util.MsgS(MsgStr);
				}
			}
		return returnbool;
		}
		/// <summary>
		/// -1 selects the ask-the-user path.
		/// </summary>
		public bool SetAllowSnapshotIsolationLevel(TDBType DBType,string DatabaseName) {
			return SetAllowSnapshotIsolationLevel( DBType,DatabaseName,-1);  //-1だと、意思確認する
		}
		#endregion
		#region "BeginTransにおけるIslationLevelの設定"
		/// <summary>
		/// トランザクションのIsationLevelを設定します
		/// </summary>
		public bool SetIsolationLevel(TDBType DBType,TIsolationLevel IsolationLevel) {
			string SQLStr;
			SQLStr="";
				if(DBType==TDBType.MSSQLType ) {
					switch (IsolationLevel) {	
				    	case TIsolationLevel.il_Read_Uncommitted:
							SQLStr = "set transaction isolation level read uncommitted"; break; //Lockなし	いらない	
				    	case TIsolationLevel.il_Read_Committed:
							SQLStr = "set transaction isolation level read committed"; break; //Shared Lock（共有ロック）	ほしい	
				    	case TIsolationLevel.il_Repeatable_Read:
				    		SQLStr = "set transaction isolation level repeatable read"; break; //loc” Lock（占有ロック）	だめ	
				    	case TIsolationLevel.il_Serializable:
				    		SQLStr = "set transaction isolation level serializable"; break; //Range Lock（範囲ロック）	だめ	
				    	case TIsolationLevel.il_Snapshot:
				    		SQLStr = "set transaction isolation level snapshot"; break; //Snapshot Lock（スナップショットロック）	ほしい（たまに、設定に失敗していることがあるから。）	
				    }
				}else if(DBType==TDBType.OracleType ) {
				}
				if( TextExtensions.isNull( SQLStr)) return false;
			return 0 <= this.ExeSQL(SQLStr);
		}
		/// <summary>IselationLevelを取得します。
		/// BeginTransでの取得情報、
		/// </summary>
		public TIsolationLevel ChkIsolationLevel(TDBType DBType) {
			TIsolationLevel IslationLevel = TIsolationLevel.il_Read_Committed;
			string SQLStr;
				
				if(DBType==TDBType.MSSQLType ) {
						SQLStr = "SELECT transaction_isolation_level FROM sys.dm_exec_sessions WHERE session_id = @@SPID";
					switch (GetIntField(SQLStr)) {
				    	case 1: IslationLevel = TIsolationLevel.il_Read_Uncommitted; //Lockなし	いらない	
				    	break;
				    	case 2: IslationLevel = TIsolationLevel.il_Read_Committed;  //Shared Lock（共有ロック）	ほしい	
				    	break;
				    	case 3: IslationLevel = TIsolationLevel.il_Repeatable_Read;  //loc” Lock（占有ロック）	だめ	
				    	break;
				    	case 4: IslationLevel = TIsolationLevel.il_Serializable;  //Range Lock（範囲ロック）	だめ	
				    	break;
				    	case 5: IslationLevel = TIsolationLevel.il_Snapshot;  //Snapshot Lock（スナップショットロック）	ほしい（たまに、設定に失敗していることがあるから。）	
				    	break;
				    }
				}else if(DBType==TDBType.OracleType ) {
				}
		return IslationLevel;
		}
		#endregion
		/// <summary>
		/// Snapshotを使うため"BeginTrans"を実行する前に呼ぶメソッド"
		/// </summary>
		/// <param name="DatabaseName"></param>
		public bool SetSnapshotIsolationLevel(string DatabaseName) {

			bool returnbool=false;
				if(DBType==TDBType.MSSQLType ) {
					if(  Ddl.Database.GetVersion().VersionNumber >= 9 ) { //AllowSnapshotをかえられるかどうか
						if( !this.IsAllowSnapshotIsolationLevel(DatabaseName)) {
							if(	!this.SetAllowSnapshotIsolationLevel( DBType, DatabaseName ,1)) {
								return returnbool;
							}
						}
						// IsolationLvl is set first so that the empty BeginTrans/EndTrans pair
						// named Set_IsolationLevel runs at snapshot level.
						IsolationLvl = System.Data.IsolationLevel.Snapshot;
						this.BeginTrans("Set_IsolationLevel", false);
						this.EndTrans("Set_IsolationLevel");
						
					}		
				}else if(DBType==TDBType.OracleType ) {
						IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
			
				}
		// Oracle only records ReadCommitted in IsolationLvl and runs no SQL.
		return returnbool=true;
		}
		/// <summary>
		/// ループがあったので、検索を停止しましたエラーです
		/// </summary>
		/// <param name="DBConnType"></param>
		/// <param name="ex"></param>
		public bool IsSaikiLoopErr(TDBConnType DBConnType,Exception ex) {
			bool actionStopError=false;
			System.Data.Common.DbException dbException = null;
			if( ex is DbOperationException ) {
				dbException = ((DbOperationException)ex).DbErr;
			}else if( ex is System.Data.Common.DbException ) {
				dbException = (System.Data.Common.DbException) ex;
			}
			if( dbException == null ) return false;
			// Connection types not listed return false.
			switch(DBConnType) {
				case TDBConnType.MSSQLType:
					actionStopError = ((SqlException)dbException).Number == 530;
					break;
				case TDBConnType.OracleType:
					actionStopError = ((OracleException)dbException).Code == 32044;
					break;
				case TDBConnType.OracleODPType:
					actionStopError = ((Oracle.ManagedDataAccess.Client.OracleException)dbException).Number == 32044;
					break;
			}
			return actionStopError;
		}
		#endregion
				#region subフィールド
		/// <summary>Err等を使いやすくしたクラス</summary>
		public static AppUtilities Util { get { return AppStartup.Ui; } }
		public static bool nnMadeXCont = false; //XMLからControlをつくったときのトップコントロール
		public static bool nn_LogXCont = false; //XMLのタグが出ているlogか
		public static string ssTableSubName="";  //一時テーブルのsub layer名か、アルファベットの一文字
		
		
		public partial class DbLibrary {
			/// <summary>
			/// The SqlBuilder shared with every DDL helper field. It is null until SetDBLib runs.
			/// </summary>
			private SqlBuilder dbLib; //Obをクラスモジュールで作成した.
			/// <summary>
			/// Helpers are created without a builder. SetDDLObjs attaches one, and a helper used
			/// before that has a null DBL, so reading its SQL property throws.
			/// </summary>
			public DatabaseDdl Database = new DatabaseDdl();
			public TableDdl Table = new TableDdl();
			public TempTableDdl TempTable = new TempTableDdl();
			public ViewDdl View = new ViewDdl();
			public SchemaDdl Schema = new SchemaDdl();
			public TDDLIndex Index = new TDDLIndex();
			public TDDLConstraint Constraint = new TDDLConstraint();
			public FieldDdl Field = new FieldDdl();
			
			
			/// <summary>
			/// Leaves DBL unset; SetDBLib must be called before any helper is used.
			/// </summary>
			public DbLibrary() {}

			
			public DbLibrary(SqlBuilder dblib) {SetDBLib(dblib);}
			
			
			protected SqlBuilder DBL {
				get { return dbLib; }
				set { dbLib = value; }
			}
			
			
			public void SetDBLib(SqlBuilder dblib) {
				DBL = dblib; SetDDLObjs();
			}
			
			
			/// <summary>
			/// Reflection over the public fields of the runtime type finds every value that is a
			/// DdlObjectBase, including null-free fields added by derived parts, and hands it the
			/// builder. Null fields and fields of other types are skipped. SetValue writes back the
			/// same reference.
			/// </summary>
			public void SetDDLObjs() {
				foreach (FieldInfo di in GetType().GetFields()) {
					if (di.GetValue(this) is DdlObjectBase) {
						DdlObjectBase nj = (DdlObjectBase) di.GetValue(this); nj.SetDBLib(DBL);
						di.SetValue(this,nj);
					}
				}
			}
			
			
			/// <summary>
			/// Base for DDL helpers. It holds the owning builder and reaches its DdlBuilder through
			/// SQL on each access.
			/// </summary>
			public class DdlObjectBase {
				private SqlBuilder dbLib;
				
				
				public DdlObjectBase() {}

				
				public DdlObjectBase(SqlBuilder dblib) {}
				
				
				protected SqlBuilder DBL {
					get { return dbLib; }
					set { dbLib = value; }
				}
				
				
				public void SetDBLib(SqlBuilder dblib) {DBL=dblib;}
				
				
				protected DdlBuilder SQL { get { return DBL.SQL; } }
			}

			
			public class DatabaseDdl : DdlObjectBase {
				/// <summary>Databaseクラスのバージョン関連</summary>
				/// <returns>Database用バージョン情報クラス</returns>
				public TDBVersion GetVersion()	{
					TDBVersion returnstrings = new TDBVersion();
					List<string> SubStrings = new List<string>();
					returnstrings.DBType=TDBType.UnKnownDBType;
					returnstrings.ProductInfo="";returnstrings.VerStr="";returnstrings.VersionNumber=0;
					returnstrings.ProductName = "";	returnstrings.SPName = "";	returnstrings.Details = ""; returnstrings.Architect = "";
					try {
						returnstrings.ProductInfo= DBL.GetStrAll( "\r\n" ,SQL.Database.Version() );
						returnstrings.VerStr     = DBL.GetStr( SQL.Database.VersionNo() );
						// The number is taken from the digits-only form of the version string.
						returnstrings.VersionNumber = Util.ConvD(Util.ConvertToNumOnlyStr(returnstrings.VerStr));
						
						TextExtensions.MakeListFrom(SubStrings, returnstrings.ProductInfo, false);
						// Only SQL Server splits the product text. Other types keep empty
						// ProductName and Details.
						switch(SQL.Info.DBType) {
							case TDBType.MSSQLType:
								returnstrings.ProductName = SubStrings[0];
								returnstrings.Details     = SubStrings[3]; break;
							case TDBType.OracleType:
								break;
							case TDBType.PostgreSQLType:
								break;
							case TDBType.MDBType:
								break;
							case TDBType.DB2Type:
								break;
						} 
					} catch {}
					// DBType in the result is never changed from UnKnownDBType here.
					return returnstrings;
				}
				/// <summary>DatabaseのStr用バージョン情報</summary>
				public string VersionStr() {return GetVersion().VerStr;	}
				
				/// <summary>Databaseの数値用バージョン情報</summary>
				public decimal VersionNo() {return GetVersion().VersionNumber; }
			}  //DatabaseのClass



			public partial class TableDdl : DdlObjectBase {
				/// <summary>テーブル、ビューの削除のDDLを実行する (SchmTbl:所属付けのテーブル名)</summary>
				public bool DropTableAndView(string SchmTbl) {
					if ( !IsExist(SchmTbl) ) {return true;}
					return 0 < DBL.ExeSQLNoInputDate(SQL.Table.DropTableAndView(SchmTbl,IsTable(SchmTbl)));
				}
				/// <summary>テーブル、ビューの存在確認([Table.IsExist])</summary>
				public bool IsExist(string SchmTbl) {return DBL.ExistsSQL(SQL.Table.IsExist(SchmTbl));}
				/// <summary>テーブル、ビューの存在確認([Table.IsExist])</summary>
				public bool IsExistTblFromOpen(string SchmTbl) {return DBL.ExistsSQL("Select Count( * ) From "+SchmTbl);}
				/// <summary>テーブルの削除のDDLを実行する (SchmTbl:所属付けのテーブル名)</summary>
				public bool Drop(string SchmTbl) {
					return 0 < DBL.ExeSQLNoInputDate(SQL.Table.Drop(SchmTbl));
				}
				/// <summary>テーブルの中身を削除するSQLを実行する (SchmTbl:所属付けのテーブル名)</summary>
				public bool Truncate(string SchmTbl) {
					// Any result other than -1 counts as success, so a result of 0 still passes.
					return -1 != DBL.ExeSQLNoInputDate(SQL.Table.Truncate(SchmTbl));
				}
				/// <summary>対象テーブル名がビューであるか</summary>
				/// <remarks>対象テーブルの種類取得</remarks>
				public bool IsView(string SchmTbl) {
					bool 
					returnbool;
					string _SQLstring=SQL.Table.IsTable(SchmTbl);
					if( DBL.GetStr(_SQLstring).ToUpper() == "VIEW" ) {
						returnbool = true;
					} else {
						returnbool = false;
					}
					return returnbool;
				}
			}  //テーブルのクラスの終わり

		}
		
		#endregion
		
	}
}

/*
 * Reads and writes the cells of Table at CurrentIndex or at a given row, formats them as SQL
 * literals, and saves edits to the database. Post and DtUpdate save through DataAdapter; Update
 * and Delete run statements they build themselves, keyed on the primary key. In AddMode the
 * setters write into the detached NewAddRow, which Post appends to Table before saving. Before
 * saving, Post stamps INPUTDATE and INPUTUSER, fills generated IDs and user-SQL values, and
 * records each change in a log table and through WriteATrn. After saving, AcceptChanges makes the
 * saved values the new Original version that Changed and OrgVal compare against.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;

namespace AlneNix {
	public partial class DataRowEditor {
		// ************* フィールド、インデックス ***************
		public string GetSC(string fld){//GetStrByColumnName
			// String columns become a single-quoted SQL literal with embedded quotes doubled, and
			// null reads as empty. For example, O'Neil becomes 'O''Neil'. Other types go through
			// Get and are left unquoted.
			if(Table.Columns[fld].DataType.ToString()=="System.String"){//SQLのためテキスト列なら'xxx'にして返す
				return "'" + (GetStr(fld) ?? "").Replace("'", "''") + "'";
			}else{
				return Get(fld);
			}
		}
		public string GetSC(int i){
			// The same quoting as the by-name overload, selected by column ordinal.
			if(Table.Columns[i].DataType.ToString()=="System.String"){//SQLのためテキスト列なら'xxx'にして返す
				return "'" + (GetStr(i) ?? "").Replace("'", "''") + "'";
			}else{
				return Get(i);
			}
		}
		public string GetDC(string fld){//Get Double Char
			// String values are wrapped in double quotes with no escaping of their content.
			if(Table.Columns[fld].DataType.ToString()=="System.String"){//String なら"xxx"にして返す
				return "\"" + GetStr(fld) + "\"";
			}else{
				return Get(fld);
			}
		}
		public string GetDC(int i){//Get Double Char
			if(Table.Columns[i].DataType.ToString()=="System.String"){//String なら"xxx"にして返す
				return "\"" + GetStr(i) + "\"";
			}else{
				return GetStr(i);
			}
		}
		public string Get(string fld){
			// Any type whose name contains "Int" is formatted through GetInt, decimal through
			// GetDcm, and everything else as GetStr text.
			if(Table.Columns[fld].DataType.Name.Contains("Int")){
				return GetInt(fld).ToString();
			}else if(Table.Columns[fld].DataType == typeof(decimal)){
				return GetDcm(fld).ToString();
			}else{
				return GetStr(fld);
			}
		}
		public string Get(int i){
			if(Table.Columns[i].DataType.Name.Contains("Int")){
				return GetInt(i).ToString();
			}else if(Table.Columns[i].DataType == typeof(decimal)){
				return GetDcm(i).ToString();
			}else{
				return GetStr(i);
			}
		}
		public object GetVal(DataColumn clm){
			// A deleted row's current version cannot be read, so null is returned for it.
			// Otherwise the raw value is returned and may be DBNull.
			if(Table.Rows[CurrentIndex].RowState==DataRowState.Deleted){
				return null;
			}else{
				return Table.Rows[CurrentIndex][clm];
			}
		}
		public object GetVal(string fld){
			// This overload and the ones below also return null when the row index is past the end
			// or the cell is DBNull, so callers test a single null.
			if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState==DataRowState.Deleted || Table.Rows[CurrentIndex][fld] is DBNull){
				return null;
			}else{
				return Table.Rows[CurrentIndex][fld];
			}
		}
		public object GetVal(string fld, int y){
			if(y >= Table.Rows.Count || Table.Rows[y].RowState==DataRowState.Deleted || Table.Rows[y][fld] is DBNull){
				return null;
			}else{
				return Table.Rows[y][fld];
			}
		}
		public object GetVal(int x){
			if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState==DataRowState.Deleted || Table.Rows[CurrentIndex][x] is DBNull){
				return null;
			}else{
				return Table.Rows[CurrentIndex][x];
			}
		}
		public object GetVal(int x, int y){
			if(y >= Table.Rows.Count || Table.Rows[y].RowState==DataRowState.Deleted || Table.Rows[y][x] is DBNull){
				return null;
			}else{
				return Table.Rows[y][x];
			}
		}
		public object GetOrgVal(string fld, int y=-1){
			// y of -1 means the current row. Added rows have no Original version, so they yield
			// null along with deleted rows, rows out of range and DBNull.
			if(y==-1){y = CurrentIndex;}
			if(y >= Table.Rows.Count || Table.Rows[y].RowState.In(DataRowState.Deleted, DataRowState.Added) || Table.Rows[y][fld, DataRowVersion.Original] is DBNull){
				return null;
			}else{
				return Table.Rows[y][fld, DataRowVersion.Original];
			}
		}
		public string GetFieldName(int i){
			// An out-of-range index returns "" rather than throwing.
			if(i < Table.Columns.Count){
				return Table.Columns[i].ColumnName;
			}else{
				return "";
			}
		}
		public AppGlobals.TFieldType GetFieldType(DataColumn clm){
			return DbControl.GetFieldType(clm);
		}
		public AppGlobals.TFieldType GetFieldType(string fld){
			return GetFieldType(Table.Columns[fld]);
		}
		public string CurrentWhere(){
			return CurrentWhere(tName);
		}
		/// <summary>
		/// Builds a WHERE body from the primary index fields of the table definition, in order. For
		/// keys CODE and SEQ holding A and 3 the result is "CODE='A' and SEQ=3". Remove(0, 5)
		/// strips the leading " and ", so at least one key field is required.
		/// </summary>
		public string CurrentWhere(string dTblName){
			if(TextExtensions.isNull(dTblName)){
				AppStartup.Err.ExitEmg("CurrentWhere de tName ga kuuhaku desu");
			}
			List<string> p_list = AppStartup.Teigi.GetTable(dTblName).PrimaryIndex.FieldStrs;
			string where_str = "";
			for(int i=0;i<p_list.Count;i++){
				// String keys are quoted with single quotes doubled, and other types are inserted
				// as Get text.
				if(GetFieldType(p_list[i])==AppGlobals.TFieldType.ftString){
					where_str += " and " + p_list[i] + "='" + (Get(p_list[i]) ?? "").Replace("'", "''") + "'";
				}else{
					where_str += " and " + p_list[i] + "=" + Get(p_list[i]);
				}
			}
			where_str = where_str.Remove(0, 5);
			return where_str;
		}
		// ************* フィールドに値入力 ***************
		public void SetStr(string fld, string vl){
			// In AddMode the value goes to NewAddRow. Otherwise it goes to the current row only
			// when CurrentIndex is in range, and with AutoCommit every single write is saved at
			// once through Post.
			if(AddMode){
				NewAddRow[fld] = vl;
			}else{
				if(CurrentIndex < Table.Rows.Count){
					Table.Rows[CurrentIndex][fld] = vl;
					if(AutoCommit) { Post();}
				}
			}
		}

		public void SetInt(string fld, int vl){
			if(AddMode){
				NewAddRow[fld] = vl;
			}else{
				if(CurrentIndex < Table.Rows.Count){
					Table.Rows[CurrentIndex][fld] = vl;
					if(AutoCommit) { Post();} 
				}
			}
		}
		public void SetDcm(string fld, decimal vl){
			if(AddMode){
				NewAddRow[fld] = vl;
			}else{
				if(CurrentIndex < Table.Rows.Count){
					Table.Rows[CurrentIndex][fld] = vl;
					if(AutoCommit) { Post();}
				}
			}
		}
		public void SetPV(int i, decimal vl){
			// The index selects a column by name, so 3 writes column PV3.
			string fld = "PV" + i;
			SetDcm(fld, vl);
		}
		public void SetVal(string fld, object vl, int? y = null){
			// y defaults to the current row, and an unknown column returns silently.
			if(y == null){y = CurrentIndex;}
			if(Table.Columns[fld] == null){
				return;
			}else if(TextExtensions.In(Table.Columns[fld].DataType.Name, "Decimal","Double","Int32")) {
				if(TextExtensions.isNull(vl)) {
					return;
				}
			} else if(vl == null) {
				vl = Table.Columns[fld].DefaultValue;
			}
			if(AddMode){
				NewAddRow[fld] = vl;
			}else{
				if(CurrentIndex < Table.Rows.Count){
					Table.Rows[(int)y][fld] = vl;
				}else{
					AppStartup.Err.Exit("in SetVal Crnt >= dt.Rows.Count");
				}
			}
		}
		public void Clear(int? y = null){
			// An empty table does nothing. Otherwise every cell of row y is set to DBNull.
			if(Table.Rows.Count == 0){return;}
			if(y == null){y = CurrentIndex;}
			for(int j=0;j<Table.Columns.Count;j++){
				Table.Rows[(int)y][j] = DBNull.Value;
			}
		}

		// ************** レコード操作 *****************
		public void AddRow(bool _AddMode=true){
			// Open and SetDefaultValue run first, so the new row receives the defaults from the
			// query's field definitions. The row is appended and becomes current.
			Open();
			SetDefaultValue();
			DataRow MyNewRow = Table.NewRow();
			Table.Rows.Add(MyNewRow);
			CurrentIndex = Table.Rows.Count - 1;
			if(_AddMode){AddMode = false;}
		}
		public void InsertRow(int r){
			// Works the same as AddRow, but the new row is inserted at r, later rows shift down,
			// and r becomes current.
			Open();
			SetDefaultValue();
			DataRow MyNewRow = Table.NewRow();
			Table.Rows.InsertAt(MyNewRow, r);
			CurrentIndex = r;
		}

		public void Post(bool DoPost = true, bool WriteLog = false, bool WriteATrn = true){
			DataRowEditor rBL = null;
			// In lock test mode, with no active transaction and UnderLockWith not "NoCheck", the
			// user must confirm. Declining throws before any row is touched.
			if(LL_DBLib.UnderLockWith!="NoCheck" && TextExtensions.isNull(LL_DBLib._ActTransName) && AppStartup.Network.LockTestMode && !converter.MsgDlg(MessageTranslator.TransMsg(35009) + "\r\n" + tName + "\r\n" + MessageTranslator.TransMsg(35010))){
				throw new Exception(MessageTranslator.TransMsg(35009) + "\r\n「" + tName + MessageTranslator.TransMsg(35011));
			}

			// Rows collected in AddMode reach Table only here.
			if(AddMode){Table.Rows.Add(NewAddRow);}
			if(DoPost && DbControl.DBTran != null){
				DataAdapter.SelectCommand.Transaction = DbControl.DBTran;
			}
			// In DevelopMode the select list must include INPUTDATE and INPUTUSER, or Post throws.
			if(AppGlobals.DevelopMode){//開発者用
				if(!FieldExist("INPUTDATE") || !FieldExist("INPUTUSER")){
					throw new Exception(MessageTranslator.TransMsg(37510) + "\r\n\r\nPost() de  \"INPUTDATE,INPUTUSER\"  ga fusoku shite imasu !!!\r\nSelect ku ni  \"INPUTDATE,INPUTUSER\"  wo tuika shite kudasai !");
				}
			}
			if(Table.Rows.Count > 0){
				bool addATrn;
				for(int rowcnt=0; rowcnt < Table.Rows.Count; rowcnt++){
					// Every added or modified row is stamped with today's input date and the
					// upper-cased user ID. For tables registered in IDTbls, other than AActTbl and
					// ATrnTbl, the ID column is filled from GetNextID_fromTbl_or_Cont when it
					// converts to 0.
					if(Table.Rows[rowcnt].RowState.In(DataRowState.Added, DataRowState.Modified)){
						if(FieldExist("INPUTDATE")){Table.Rows[rowcnt]["INPUTDATE"] = AppStartup.LedgerDb.TodayInputDate(false);}
						if(FieldExist("INPUTUSER")){Table.Rows[rowcnt]["INPUTUSER"]= AppGlobals.MyUserID.ToUpper();}
						if(AppStartup.LedgerDb.IDTbls.ContainsKey(tName) && tName.NotIn(AppStartup.AActTbl, AppStartup.ATrnTbl)){
							string k_fld = AppStartup.LedgerDb.IDTbls[tName];
							if(converter.ConvI(Table.Rows[rowcnt][k_fld]) == 0){
								Table.Rows[rowcnt][k_fld] = AppStartup.ClientDb.GetNextID_fromTbl_or_Cont(tName);
							}
						}
					}
					// In added rows, each user field that has a UserSql2 is filled from
					// GetUserSQLValue when it is empty. Numeric fields are also filled when the
					// value equals the definition default, so a default of 0 with a value of 0
					// still triggers the SQL. CurrentIndex points at the row during the call and
					// is restored afterwards.
					if(Table.Rows[rowcnt].RowState.In(DataRowState.Added)){
						if(UserfldList.Count == 0){
							MakeUserFldList(this);
						}
						foreach(Userfld ufd in UserfldList){
							if(FieldExist(ufd.FieldName2) && TextExtensions.isNotNull(ufd.UserSql2)){
								AppGlobals.TFieldType tp = GetFieldType(Table.Columns[ufd.FieldName2]);
								object vl = Table.Rows[rowcnt][ufd.FieldName2];
								object def = AppStartup.Teigi.GetTable(tName).GetField(ufd.FieldName2).DefaultVal;
								int oldCrnt = CurrentIndex;
								CurrentIndex = rowcnt;
								if(TextExtensions.In(tp, AppGlobals.TFieldType.ftAutoInc, AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat, AppGlobals.TFieldType.ftInteger)){
									if(TextExtensions.isNull(vl) || converter.ConvD(vl)==converter.ConvD(def)){
										Table.Rows[rowcnt][ufd.FieldName2] = GetUserSQLValue(ufd.UserSql2, this);
									}
								}else{
									if(TextExtensions.isNull(vl)){
										Table.Rows[rowcnt][ufd.FieldName2] = GetUserSQLValue(ufd.UserSql2, this);
									}
								}
								CurrentIndex = oldCrnt;
							}
						}
					}
				}
				// AllDataInitializeLTbl sets rBL to the log-table editor, and its result says
				// whether log rows should be added.
				addATrn = AppStartup.LedgerDb.AllDataInitializeLTbl(ref rBL, tName, "");
				if(TextExtensions.isNotNull(rBL)){
					// For log-holding tables or SeibTbl, every added, modified or deleted row gets
					// a mode and optionally one log row. Unchanged rows are skipped.
					if(AppStartup.LedgerDb.HoldLogTbl(tName) || tName.In(AppStartup.SeibTbl)){
						TxTable teigi_table = AppStartup.Teigi.GetTable(tName);
                        TDMode tmode = TDMode.New;
                        int oldCrnt = CurrentIndex;
						for(int rowcnt=0; rowcnt <Table.Rows.Count; rowcnt++){
							DataRowEditor tuimBL = new DataRowEditor();
							CurrentIndex = rowcnt;
							if(Table.Rows[rowcnt].RowState == DataRowState.Added){
								tmode = TDMode.New;
							}else if(Table.Rows[rowcnt].RowState == DataRowState.Modified){
								tmode = TDMode.Modi;
							}else if(Table.Rows[rowcnt].RowState == DataRowState.Deleted){
								tmode = TDMode.Del;
							}else{
								continue;
							}
							if(addATrn){rBL.AddRow();}
							// When Table has every column of the definition, the row is copied
							// straight from this editor. Otherwise the full stored row is reloaded
							// by primary key into tuimBL and the edited values are copied over it,
							// so the log carries all columns.
							if(Table.Columns.Count == teigi_table.Fields.Count){//Table のPOSTだから running のTable です。Teigi.GetTable(tName) じゃない。
								if(addATrn){AppStartup.LedgerDb.CopyDt2Dt(this, rBL, null, false, null, true, true);}
								if(WriteATrn){
									this.WriteATrn(tName, tmode);
								}
							}else{
								tuimBL.GetSQL(" select * from " + tName + MakeWhereByPrimaryKey(false, Table.Rows[rowcnt]));
								if(addATrn){
									AppStartup.LedgerDb.CopyDt2Dt(tuimBL, rBL, null, false, null, true, true);
									AppStartup.LedgerDb.CopyDt2Dt(this, rBL, null, false, null, true, true);
								}
								// For the listed slip and activity tables, the edited values are
								// laid onto the reloaded full row before WriteATrn runs on it.
								if(tName.In(AppStartup.SlipTbl, AppStartup.HikiTbl, AppStartup.HActTbl, AppStartup.SActTbl, AppStartup.ReceTbl, AppStartup.RActTbl, AppStartup.PActTbl, AppStartup.SeibTbl)){
									AppStartup.LedgerDb.CopyDt2Dt(this, tuimBL, null, false, null, true, true);
									if(FieldExist("INPUTDATE")){
										tuimBL.InputDate = InputDate;
									}
									if(WriteATrn){
										tuimBL.WriteATrn(tName, tmode);
									}
								}
							}
							// The log row just added is marked with the mode letter and the update
							// date.
							if(addATrn){
								rBL.Table.Rows[rBL.Table.Rows.Count - 1]["MKUBU"] = MakeDModeStr(tmode);
								rBL.Table.Rows[rBL.Table.Rows.Count - 1]["ORGDATE"] = LL_DBLib.TodayKousinDate();
							}
						}
						CurrentIndex = oldCrnt;
						// The log rows are saved only when WriteLog is set, the table holds logs
						// and there is at least one row.
						if(WriteLog && addATrn && AppStartup.LedgerDb.HoldLogTbl(tName) && rBL.Table.Rows.Count > 0){
							rBL.Post();
						}
					}
				}
				//dtTBL が最後のレコードではRowState=Modified かつ値がnull if no update or added
				//最後のレコードにおいて、RowState=Unchanged となる。
				Table.Rows[CurrentIndex].EndEdit();
			}
			// DataAdapter.Update sends all pending changes. Concurrency failures, and one specific
			// SqlException number, are reported through Err.InCatch together with the table
			// caption and name. Every other database error is rethrown.
			try{
				if(DoPost){
					DataAdapter.Update(Table);
				}
			}catch(DBConcurrencyException e){
				AppStartup.Err.InCatch(MessageTranslator.TransMsg(43570) + " = " + AppStartup.Teigi.GetTable(tName).TableCaption + "(" + tName + ")", e);
			}catch(DbException e){
				if(e is SqlException && ((SqlException)e).Number==3960){
					string errmsg = MessageTranslator.TransMsg(31745) + "\r\n" + MessageTranslator.TransMsg(39327) + "\r\n" + MessageTranslator.TransMsg(43571) + " = " + AppStartup.Teigi.GetTable(tName).TableCaption + "(" + tName + ")\r\n";
					AppStartup.Err.InCatch(errmsg, e, false, true);
				}else{
					throw;
				}
			}
			// The appended NewAddRow is replaced by a fresh detached row and AddMode ends.
			// AcceptChanges then marks everything as saved, even when DoPost is false.
			if(AddMode){
				NewAddRow = Table.NewRow();
				AddMode = false;
			}
			Table.AcceptChanges();//commit!
		}
		public void CheckNullFields(){
			// Null or DBNull string cells in the current row become "".
			for(int i=0; i < Table.Columns.Count; i++){
				if(Table.Columns[i].DataType.ToString() == "System.String"){
					if(Table.Rows[CurrentIndex][i]==null || Table.Rows[CurrentIndex][i] is DBNull){
						Table.Rows[CurrentIndex][i] = "";
					}
				}
			}
		}
		/// <summary>
		/// Builds "update tName set a=..,b=.." from the columns where Changed reports a difference,
		/// then appends SetInputDate and the primary key where clause. It skips names listed in
		/// ExStr, INPUTDATE and INPUTUSER, and with DoMainFldChk any column not in the definition.
		/// For example, if only PRICE changed to 120, the statement begins "update T set
		/// PRICE=120".
		/// </summary>
		public void Update(bool DoMainFldChk = false, string ExStr = "", bool DoWriteLog = false, bool DoWriteAtrn = true){
			string UpdateSQL = "", whereclause, updatestr, ValueStr;
			List<string> ExStrList = null;
			if(TextExtensions.isNotNull(ExStr)){
				ExStrList = new List<string>();
				// CutStr takes one name off ExStr on each pass until ExStr is empty.
				while(TextExtensions.isNotNull(ExStr)){
					ExStrList.Add(converter.CutStr(ref ExStr));
				}
			}
			List<string> fldlist = null;
			if(DoMainFldChk && TextExtensions.isNotNull(tName)){
				fldlist = new List<string>();
				fldlist = AppStartup.Teigi.GetTable(tName).GetFieldNameList;
			}

			for(int i=0; i < Table.Columns.Count; i++){
				if(ExStrList != null && ExStrList.Contains(Table.Columns[i].ColumnName)){
					continue;
				}
				if(fldlist != null && !fldlist.Contains(Table.Columns[i].ColumnName)){
					continue;
				}
				if(Changed(i)){
					if(Table.Columns[i].ColumnName.NotIn("INPUTDATE","INPUTUSER")){
						ValueStr = GetSC(i);
                        if(TextExtensions.isNotNull(ValueStr)){
						    UpdateSQL = UpdateSQL + "," + Table.Columns[i].ColumnName + "=" + ValueStr;
                        }
					}
				}
			}
			int oldcrnt = CurrentIndex; 
			if(TextExtensions.isNotNull(UpdateSQL)){
				UpdateSQL = UpdateSQL.RemoveStart(1);
				whereclause = MakeWhereByPrimaryKey();
				updatestr = "update " + tName + " set " + UpdateSQL + LL_DBLib.SetInputDate(false) + whereclause;
				LL_DBLib.ExeSQL(updatestr);
				// Accepting right after the statement makes the edited values Original before the
				// log is written.
				AcceptChanges();
				if(LL_DBLib.HoldLogTbl(tName) || tName.In(AppStartup.SeibTbl)){
					DataRowEditor rBL = null;
					LL_DBLib.AllDataInitializeLTbl(ref rBL, tName, "");
					if(TextExtensions.isNotNull(rBL)){
						// If the column counts differ, the whole updated row is reloaded by
						// primary key, so the log holds every column.
						if(AppStartup.Teigi.GetTable(tName).Fields.Count != Table.Columns.Count) {//dt and Teigi match to number of field or not?
							rBL.GetSQL(" select * from " + tName + MakeWhereByPrimaryKey());//updateSQL と同じレコードを取得
							if(DoWriteLog){
								LL_DBLib.WriteRirekiTbl(rBL, tName, TDMode.Modi);
							} else if(DoWriteAtrn){
								rBL.WriteATrn(tName, TDMode.Modi);
							}
						}else{
							if(DoWriteLog){
								LL_DBLib.WriteRirekiTbl(this, tName, TDMode.Modi);
							}else if(DoWriteAtrn){
								WriteATrn(tName, TDMode.Modi);
							}
						}
					}
				}
			} else {
				// With no changed columns, no SQL runs and the edits are simply accepted.
				AcceptChanges();
			}
			CurrentIndex = oldcrnt;
		}
		public void Free(){
			Table.Columns.Clear();
			Table.Clear();
		}
		public void Ment_Eof(){
			// atEof is true exactly when Table has no rows.
			atEof = (Table.Rows.Count == 0);
		}
		public void Delete(bool DeleteDB = true, bool WriteLog = false, bool DoWriteATrn = true){
			// The log entry is written before the delete statement, while the row still exists in
			// the database. It comes from a reload by primary key when Table lacks columns.
			if(DeleteDB){
				if(DbControl.DBTran != null){
					DataAdapter.SelectCommand.Transaction = DbControl.DBTran;
				}
				if(LL_DBLib.HoldLogTbl(tName) || tName.In(AppStartup.SeibTbl)) {
					DataRowEditor rBL = null;
					LL_DBLib.AllDataInitializeLTbl(ref rBL, tName, "");
					if(TextExtensions.isNotNull(rBL)){
						DataRowEditor tuimBL = this;
						if(AppStartup.Teigi.GetTable(tName).Fields.Count != Table.Columns.Count) {
							rBL.GetSQL(" select * from " + tName + MakeWhereByPrimaryKey());
							tuimBL = rBL;
						}
						if(WriteLog){
							LL_DBLib.WriteRirekiTbl(tuimBL, tName, TDMode.Del);
						}else if(DoWriteATrn){
							tuimBL.WriteATrn(tName, TDMode.Del);
						}
					}
				}
				string whereclause = MakeWhereByPrimaryKey(true);
				string DeleteSQL = "delete from " + tName + whereclause;
				LL_DBLib.ExeSQL(DeleteSQL);
			}
			// The row is marked deleted and the cursor moves back one row. At the first row Dlted
			// is set instead.
			Table.Rows[CurrentIndex].Delete();
			if(CurrentIndex > 0) {
				CurrentIndex--;
			} else {
				Dlted = true;
			}
			// Without DeleteDB the row stays in the Deleted state until a later save.
			if(DeleteDB){
				Table.AcceptChanges();
			}
			Ment_Eof();
		}
		public void DtUpdate(){
			// Generates the insert, update and delete commands from commandBuilder and attaches
			// DbControl.DBTran to each. It stamps the input columns, then sends the changes in
			// three passes: deletions, then modifications, then additions.
			if(DbControl.DBTran != null){
				DataAdapter.SelectCommand.Transaction = DbControl.DBTran;
			}
			DataAdapter.InsertCommand = commandBuilder.GetInsertCommand();
			DataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
			DataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();
			DataAdapter.InsertCommand.Transaction = DbControl.DBTran;
			DataAdapter.UpdateCommand.Transaction = DbControl.DBTran;
			DataAdapter.DeleteCommand.Transaction = DbControl.DBTran;
			setUpdateColumn(Table);
            DataAdapter.Update(Table.Select(null, null, DataViewRowState.Deleted));
            DataAdapter.Update(Table.Select(null, null, DataViewRowState.ModifiedCurrent));
            DataAdapter.Update(Table.Select(null, null, DataViewRowState.Added));
		}
		public void setUpdateColumn(DataTable dt){
			// The row-state filter limits the loop to added and modified rows. The column names
			// come from Teigi.Cont.
			DataView v = new DataView(dt);
			v.RowStateFilter = DataViewRowState.Added | DataViewRowState.ModifiedCurrent;
			for(int i=0; i<v.Count; i++){
				v[i][AppStartup.Teigi.Cont.InputDate.Name] = AppStartup.LedgerDb.TodayInputDate(false);
				v[i][AppStartup.Teigi.Cont.InputUser.Name] = AppGlobals.MyUserID.ToUpper();
			}
		}
		public void SetDefaultValue(){
			// The SelectCommand text is analysed to map each column to its definition default.
			// NewAddRow is then recreated so that it picks up those defaults.
			_SetDefaultValue(DataAdapter.SelectCommand.CommandText.Trim());
			NewAddRow = Table.NewRow();
		}
		public void _SetDefaultValue(string str){
			DdlBuilder.QueryAnalyzer rSQLquery = AppStartup.LedgerDb.SQL.Query;
			rSQLquery.Analyze(str);
			Dictionary<string, FieldDef> fldlist = rSQLquery.Select.TeigiFieldsDict;
			foreach(DataColumn clm in Table.Columns){
				//まだ参入中のテーブルがあるので、Part Changed でやる。
				string fld_nm = clm.ColumnName.ToUpper();
				// Column names are upper-cased to match the dictionary keys. Columns with no
				// definition or a null default keep their current DefaultValue.
				if(fldlist.ContainsKey(fld_nm) && fldlist[fld_nm].DefaultVal!=null){
					clm.DefaultValue = fldlist[fld_nm].DefaultVal;
				}
			}
		}
		public void SetDefaultCrntValue(string fld, int y=-1){//LayOut時の目的
			// Copies a row's value into the column default, so later new rows start with it.
			if(y < 0){y = CurrentIndex;}
			Table.Columns[fld].DefaultValue = GetVal(fld, y);
		}
		public object GetCurrentRc(object rc){
			// Fills the public fields of rc that share a name with a column, using the current
			// row. Decimal and int fields go through ConvD and ConvI, and DBNull cells are
			// skipped.
			Type t = rc.GetType();
			MemberInfo[] mi = t.GetMembers();//instans field
			for(int i = 0;i<mi.Length;i++){
				if(FieldExist(mi[i].Name) && !(Table.Rows[CurrentIndex][mi[i].Name] is DBNull)){
					if(t.GetField(mi[i].Name).FieldType.ToString() == "System.Decimal"){
						t.GetField(mi[i].Name).SetValue(rc, converter.ConvD(Table.Rows[CurrentIndex][mi[i].Name]));
						continue;
					}else if(t.GetField(mi[i].Name).FieldType.ToString() == "System.Int32"){
						t.GetField(mi[i].Name).SetValue(rc, converter.ConvI(Table.Rows[CurrentIndex][mi[i].Name]));
						continue;
					}else{
						t.GetField(mi[i].Name).SetValue(rc, Table.Rows[CurrentIndex][mi[i].Name]);
					}
				}
			}
			return rc;
		}
		/// <summary>Current 値 と Original 値 が異なるかどうかのチェックです。</summary>
		public bool Changed(string fld){
			// Numeric types are compared through ConvD, so an original of 5 and a current of 5.00
			// are not a change. Date types are compared as MyDate text and all others by ToString.
			// The original side comes from OrgVal.
			Func<object, AppGlobals.TFieldType, string> getCliStr = (vl, type) => {
				if(TextExtensions.In(type, AppGlobals.TFieldType.ftDate,AppGlobals.TFieldType.ftDateTime,AppGlobals.TFieldType.ftTime)){
					return converter.MyDate(vl); //nullの可能性あり
				}else{
					return vl.ToString(); //nullの可能性あり
				}
			};
			Func<object, AppGlobals.TFieldType, decimal> getCliDcm = (vl, type) => { return converter.ConvD(vl); };
			bool returnTF = false;
			AppGlobals.TFieldType tp = DbControl.GetFieldType(Table.Columns[fld]);
			if(TextExtensions.In(tp, AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat)){
				returnTF = getCliDcm(Table.Rows[CurrentIndex][fld], tp) != getCliDcm(OrgVal(fld), tp);
			}else{
				returnTF = getCliStr(Table.Rows[CurrentIndex][fld], tp) != getCliStr(OrgVal(fld), tp);
			}
			return returnTF;
		}
		public bool Changed(int indx){
			// This overload compares every non-numeric type by ToString, with no date formatting.
			Func<object, string> getCliStr = (vl) => { return vl.ToString(); };//nullの可能性あり
			Func<object, decimal> getCliDcm = (vl) => { return converter.ConvD(vl); };
			bool returnTF = false;
			if(TextExtensions.In(DbControl.GetFieldType(Table.Columns[indx]), AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat)){
				returnTF = getCliDcm(Table.Rows[CurrentIndex][indx]) != getCliDcm(OrgVal(indx));
			}else{
				returnTF = getCliStr(Table.Rows[CurrentIndex][indx]) != getCliStr(OrgVal(indx));
			}
			return returnTF;
		}
		public object NewVal(string fld, int? y = null){
			if(y == null){y = CurrentIndex;}
			// Returns the Current version, which may be DBNull.
			object dbNullCheck = Table.Rows[(int)y][fld, DataRowVersion.Current];
			return dbNullCheck;
		}
		public object NewVal(int indx, int? y = null){
			if(y == null){y = CurrentIndex;}
			object dbNullCheck = Table.Rows[(int)y][indx, DataRowVersion.Current];
			return dbNullCheck;
		}
		public object OrgVal(string fld, int? y = null){
			if(y == null){y = CurrentIndex;}
			// When DbState is Added there is no Original version, so the column DefaultValue
			// stands in for it.
			if(DbState == DataRowState.Added) {
				return Table.Columns[fld].DefaultValue;
			} else {
				return Table.Rows[(int)y][fld, DataRowVersion.Original];
			}
		}
		public object OrgVal(int indx, int? y = null){
			if(y == null){y = CurrentIndex;}
			if(DbState == DataRowState.Added) {
				return Table.Columns[indx].DefaultValue;
			} else {
				return Table.Rows[(int)y][indx, DataRowVersion.Original];
			}
		}
		//gridr rec no by data row
		public int GridRowIndex(DataGridView g){
			// Scans the grid for the row bound to the current DataRow, and returns -1 when none
			// matches.
			int i = -1;
			DataRow k= Table.Rows[CurrentIndex];
			foreach (DataGridViewRow r in g.Rows) {
				if(((DataRowView)(r.DataBoundItem)).Row == k){
					i = r.Index;
					return i;
				}
			}
			return i;
		}
		public string MakeDModeStr(TDMode mode){
		    // One-letter mode codes are written to MKUBU by Post. An unlisted mode gives "".
		    string dmode = "";
			if(mode == TDMode.Del) {
				dmode = "D";
			} else if(mode == TDMode.Modi) {
				dmode = "M";
			} else if(mode == TDMode.VerUp) {
				dmode = "V";
			} else if(mode == TDMode.New) {
				dmode = "N";
			}else if(mode == TDMode.MinusJitu) {
				dmode = "A";
			}
			return dmode;
		}

		/// <summary>
		/// 呼出し元でとらない時は、実は記録しなくてはいけない。
		/// </summary>
		public void WriteATrnDb(DataRowEditor source, string Tbl, TDMode mode, Dictionary<string, string> HenkanList=null){
			string k, kk, vl;
			string fldcln = "";
			string valcln = "";
			string dk = "";

			// The DKUBU code is a table prefix plus "-" and the network code for the mode. Modes
			// other than New, Modi and Del, or a table whose Network switch is off, return without
			// writing.
			if(mode == TDMode.New){
				k = "-" + AppStartup.Network.DKubuNew;
			}else if(mode == TDMode.Modi){
				k = "-" + AppStartup.Network.DKubuModi;
			}else if(mode == TDMode.Del){
				k = "-" + AppStartup.Network.DKubuDel;
			}else{
				return;
			}
			if(Tbl == AppStartup.SlipTbl){
				if(!AppStartup.Network.WriteSlip){
					return;
				}
			}else if(Tbl == AppStartup.SActTbl){
				if(!AppStartup.Network.WriteSAct){
					return;
				}
			}else if(Tbl == AppStartup.PActTbl && source.fromHR== "H"){
				if(!AppStartup.Network.WritePAct){
					return;
				}
				// PActTbl rows take a prefix from source.fromHR, so "H" with mode Del gives "PA-"
				// followed by DKubuDel.
				dk = "PA" + k;
			}else if(Tbl == AppStartup.PActTbl && source.fromHR== "R"){
				if(!AppStartup.Network.WriteRPac){
					return;
				}
				dk = "PR" + k;
			}else if(Tbl == AppStartup.HikiTbl){
				if(!AppStartup.Network.WriteHiki){
					return;
				}
			}else if(Tbl == AppStartup.HActTbl){
				if(!AppStartup.Network.WriteHAct){
					return;
				}
			}else if(Tbl == AppStartup.ReceTbl){
				if(!AppStartup.Network.WriteRece){
					return;
				}
				// Rece and RAct rows rename SORDER and SEDA to PORDER and PEDA, unless the caller
				// passes its own mapping.
				if(HenkanList==null){
					HenkanList = new Dictionary<string, string>
								{{"SORDER", "PORDER"}, {"SEDA", "PEDA"}};
				}
			}else if(Tbl==AppStartup.RActTbl){
				if(!AppStartup.Network.WriteRAct){
					return;
				}
				if(HenkanList==null){
					HenkanList = new Dictionary<string, string>
								{{"SORDER", "PORDER"}, {"SEDA", "PEDA"}};
				}
			}
			
			if(TextExtensions.isNull(dk)){
				// Tables with no explicit prefix take it from converter.GetDKubu.
				dk = converter.GetDKubu(Tbl) + k;
			}
			
			// Runs only when FStr is empty. The insert uses the source's current row, keeping only
			// the columns that exist in ATrnData after renaming.
			if(TextExtensions.isNull(FStr)){
				LL_DBLib.CopyDt2Dt(source, LL_DBLib.ATrnData, null, true, HenkanList, true, true);
				for(int i=0; i<source.Table.Columns.Count;i++){
					kk = source.Table.Columns[i].ColumnName;
					if(HenkanList!=null && HenkanList.ContainsKey(kk)){
						kk = HenkanList[kk];
					}
					if(LL_DBLib.ATrnData.FieldExist(kk)){
						fldcln += "," + kk;
						// Strings are quoted through QuoteValue. Other types are inserted as raw
						// text, with empty written as 0.
						if(TextExtensions.In(source.Table.Columns[i].DataType.Name, "String")){
							valcln += "," + LL_DBLib.QuoteValue(source.GetStr(i));
						}else{
							vl= source.GetStr(i);
							if(TextExtensions.isNull(vl)){vl = "0";}
							valcln += ","
								+ vl;
						}
					}
				}
				fldcln = fldcln.RemoveStart(1);
				valcln = valcln.RemoveStart(1);
				LL_DBLib.ExeSQL("insert into " + AppStartup.ATrnTbl + " (DKUBU," + fldcln + ") values (" + LL_DBLib.QuoteValue(dk) + "," + valcln + ")");
			}
		}
	}//class
}//namespace

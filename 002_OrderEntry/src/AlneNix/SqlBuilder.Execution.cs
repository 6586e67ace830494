/*
 * Runs SQL for the rest of SqlBuilder: scalar lookups that turn the first returned value into a
 * string, int, decimal, DateTime or existence flag, plus non-query execution, DataTable filling
 * and named transaction begin and rollback. Before a non-query statement runs it is rewritten:
 * input-date handling and a per-user WHERE condition for local tables are added. It then runs
 * under a busyCount entry guard, with retries for one SqlClient error number. Public methods
 * mostly take SQL text and route it over the instance's OOPdce connection, DBTran transaction and
 * DBConnType, while private ...On and ...ByCommand forms take these explicitly or accept a
 * prepared command. Shared state ties the calls together: _ActTransName decides whether
 * connections are closed after each statement and whether a rollback applies, and UnderLockWith
 * drives the lock check in ExecuteSqlCore.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
	public partial class SqlBuilder
	{
		/// <summary>
		/// スカラー値取得 の文字列変換版。
		/// </summary>
		public string GetStrEx(string SQLStr)
		{
			// Both null (no row at all) and DBNull (a NULL column) map to a null string; any other
			// value goes through Util.ConvS with its second argument false.
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvS(dVal, false);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private int GetIntByCommand(DbCommand  dbCmd)
		{
			// Runs a prepared command rather than SQL text; a missing row or a NULL becomes 0, so
			// callers that must tell that from a real zero use GetNullableIntByCommand instead.
			object dVal = this.ExecuteCommandDirect(dbCmd);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvI(dVal);
			}
			return 0;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private int GetIntOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			// Same conversion as GetIntByCommand, but the SQL text runs on the connection,
			// transaction and connection type passed in rather than on the instance's own.
			object dVal = this.ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvI(dVal);
			}
			return 0;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		public int GetInt(string SQLStr)
		{
			// Public form over GetVal: a count over no matching rows returns 0 from the database
			// and 0 here, and a query that yields no row at all also gives 0.
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvI(dVal);
			}
			return 0;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private int? GetNullableIntByCommand(DbCommand  dbCmd)
		{
			// Nullable counterpart: a missing row or a NULL yields null instead of 0, while other
			// values still pass through Util.ConvI.
			object dVal = this.ExecuteCommandDirect(dbCmd);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvI(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private int? GetNullableIntOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			object dVal = this.ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvI(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		public int? GetIntEx(string SQLStr)
		{
			// Public nullable form; GetInt runs the same query but folds null into 0.
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvI(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal GetDecimalByCommand(DbCommand  dbCmd)
		{
			// Decimal results use Util.ConvD; absent or NULL values become decimal.Zero.
			object dVal = this.ExecuteCommandDirect(dbCmd);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvD(dVal);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal GetDecimalOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			object dVal = this.ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvD(dVal);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		public decimal GetDcm(string SQLStr)
		{
			// Public decimal form over GetVal with the same zero default; GetDcmEx is the variant
			// that keeps null.
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvD(dVal);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal? GetNullableDecimalByCommand(DbCommand dbCmd)
		{
			// Returns null for no row or NULL so callers can distinguish missing data from zero.
			object dVal = this.ExecuteCommandDirect(dbCmd);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvD(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal? GetNullableDecimalOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			object dVal = this.ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvD(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		public decimal? GetDcmEx(string SQLStr)
		{
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Util.ConvD(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal GetConvertedDecimalByCommand(DbCommand dbCmd)
		{
			object dVal = this.ExecuteCommandDirect(dbCmd);
			if (dVal != null && !(dVal is System.DBNull))
			{
				// These variants call Convert.ToDecimal instead of Util.ConvD, so a non-numeric
				// string raises FormatException and a non-convertible type raises
				// InvalidCastException, both passed on to the caller.
				return Convert.ToDecimal(dVal);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal GetConvertedDecimalOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			object dVal = this.ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Convert.ToDecimal(dVal);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		public decimal GetDcml(string SQLStr)
		{
			// Public Convert.ToDecimal form with a zero default; GetDcmlEx keeps null instead.
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Convert.ToDecimal(dVal);
			}
			return decimal.Zero;
		}


		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal? GetNullableConvertedDecimalByCommand(DbCommand  dbCmd)
		{
			object dVal = this.ExecuteCommandDirect(dbCmd);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Convert.ToDecimal(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		private decimal? GetNullableConvertedDecimalOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			object dVal = this.ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Convert.ToDecimal(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の数値変換版。
		/// </summary>
		public decimal? GetDcmlEx(string SQLStr)
		{
			object dVal = GetVal(SQLStr);
			if (dVal != null && !(dVal is System.DBNull))
			{
				return Convert.ToDecimal(dVal);
			}
			return null;
		}

		/// <summary>
		/// スカラー値取得 の日時変換版。
		/// </summary>
		public DateTime GetDateTime(string SQLStr)
		{
			// The current time stands in for every unusable result: no row, a NULL, a value whose
			// text parses as an int (for example 5), or any exception from the query or from
			// Convert.ToDateTime.
			try
			{
				object dVal = GetVal(SQLStr);
				if (dVal != null && !(dVal is System.DBNull)
					&& !int.TryParse(dVal.ToString(), out int iVal))
				{
					return Convert.ToDateTime(dVal);
				}
				else
				{
					return DateTime.Now;
				}
			}
			catch
			{
				return DateTime.Now;
			}
		}


		/// <summary>
		/// 存在フラグ取得。
		/// </summary>
		private bool ExistsByCommand(DbCommand dbCmd)
		{
			// Existence rests only on a null result; a row whose first column is NULL gives DBNull
			// rather than null, so it still counts as existing.
			if (ExecuteCommandDirect(dbCmd) == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// 存在フラグ取得。
		/// </summary>
		private bool ExistsOn(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string _selectStr)
		{
			if (ExecuteSqlDirect(_dbConn, _dbTran, _dbConnType, _selectStr) == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// 存在フラグ取得。
		/// </summary>
		public bool ExistsSQL(string SQLStr)
		{
			// Public form over GetVal with the same rule: only a query returning no row gives
			// false.
			if (GetVal(SQLStr) == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// SQL文の実行
		/// </summary>
		private int ExecuteWithRetry(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string SQLStr)
		{
			// Entry guard: while busyCount is positive, poll every 100 ms and pump the message
			// loop with Application.DoEvents; after 100 polls, roughly 10 seconds, the wait gives
			// up and goes on.
			int maxExecLockLoop = 100;
			int done = 0;
			while (true)
			{
				int execLockLoop = 0;
				while (busyCount > 0)
				{
					execLockLoop++;
					System.Threading.Thread.Sleep(100);
					Application.DoEvents();
					if (execLockLoop == maxExecLockLoop)
					{
						break;
					}
				}

				// The guard is claimed by incrementing; a result above 1 means another caller
				// holds it as well, so the counter is reset to 0 and the wait starts over.
				// Example: 0 becomes 1 and execution proceeds; 1 after a timed-out wait becomes 2,
				// is reset and retried.
				this.busyCount++;
				if (this.busyCount > 1)
				{
					this.busyCount = 0;
					continue;
				}
				else
				{
					break;
				}
			}


			// Builds a provider-specific command and binds it to the given connection, transaction
			// and text with the shared timeout.
			DbCommand dbCmd = _CreateDbCommand(_dbConnType);
			dbCmd.CommandText = "";
			int retCount = 0;
			PrepareCommand(dbCmd, _dbConn, _dbTran, SQLStr);
			// cnt stays -1 when no command was created or when execution failed and the error
			// report returned.
			int cnt = -1;
			if (dbCmd == null)
			{
				this.busyCount = 0;
				return cnt;
			}

			while (true)
			{
				try
				{
					// Outside a named transaction the connection is opened for this single
					// statement and closed right after; inside one it stays open so later
					// statements share the transaction.
					OpenConnection(dbCmd.Connection, true);
					cnt = dbCmd.ExecuteNonQuery();
					if (TextExtensions.isNull(_ActTransName))
					{
						CloseConnection(dbCmd.Connection, "");
					}
					
					break;
				}
				catch (System.Data.Common.DbException dbe1)
				{
					// The driver error is wrapped with the command details and the server
					// information from AddDbErrorInfo before it is reported.
					DbOperationException ex1 = AppStartup.Err.ConvertDbErrToTException(dbe1);
					ex1.AddDBCommandOnKeyValList(dbCmd);
					this.AddDbErrorInfo(dbe1, ex1);
					string addMsg = "";
					if (TextExtensions.isNull(_ActTransName))
					{
						CloseConnection(dbCmd.Connection, "");
					}
					bool 擬似デッドロック = false;
					// SqlClient error 3960 is handled specially: outside a transaction the same
					// command is retried up to 20 times without reporting, while the 21st failure,
					// or any such failure inside a named transaction, is reported with an extra
					// message and 擬似デッドロック set.
					if (dbe1 is System.Data.SqlClient.SqlException 
						&& ((System.Data.SqlClient.SqlException)dbe1).Number == (int)3960)
					{
						if (TextExtensions.isNull(_ActTransName))
						{
							if (retCount < 20)
							{
								retCount++;
								continue;
							}
							else
							{
								addMsg = "\r\n" + MessageTranslator.TransMsg(39622) + "\r\n";
								擬似デッドロック = true;
							}
						}
						else
						{
							addMsg = "\r\n" + MessageTranslator.TransMsg(39327) + "\r\n";
							擬似デッドロック = true;
						}
					}

					// Other database errors are reported through InCatch and the loop ends; if
					// InCatch returns, the method returns -1.
					AppStartup.Err.InCatch(MessageTranslator.TransMsg(31745) + addMsg, ex1, false, 擬似デッドロック);
					break;
				}
				catch (Exception ex2)
				{
					// Non-database exceptions go to Err.Exit with the builder name, the active
					// transaction name and the command text.
					AppStartup.Err.Exit(MessageTranslator.TransMsg(38082) + "\r\n" + ex2.Message
							+ "\r\n" + MessageTranslator.TransMsg(37996) + "=" + this.Name
							+ "\r\n" + MessageTranslator.TransMsg(37997) + "=" + _ActTransName
							+ "\r\n" + MessageTranslator.TransMsg(37998) + "=" + dbCmd.CommandText);
					break;
				}
				finally
				{
					// finally releases the guard on every exit from the try block, including each
					// retry pass.
					this.busyCount = 0;
				}
			}

			return cnt;
		}

		/// <summary>
		/// Adds the WhereUser condition for the tname prefix, only when IsMitouroku is set and the
		/// text contains none of 'Insert', 'truncate' or 'set WATRN=5'; otherwise the SQL is
		/// returned unchanged.
		/// </summary>
		private string AddUserWhere(string sqlStr, string tname, bool IsMitouroku)
		{
			if (IsMitouroku && TextExtensions.Pos(sqlStr, "Insert", true) < 0 && TextExtensions.Pos(sqlStr, "truncate", true) < 0 && TextExtensions.Pos(sqlStr, "set WATRN=5", true) < 0)
			{
				// The statement's WHERE is located with Util.SQLSearchPos using the
				// TSQLSearchPosOptions.OpExceptKakko option.
				int i = Util.SQLSearchPos("WHERE", sqlStr, 0, TSQLSearchPosOptions.OpExceptKakko);
				if (i < 0)
				{
					// where 無ければ付ける
					i = TextExtensions.Pos(sqlStr, "order by ", true);
					// ORDER BY is matched with one, two or three spaces between the words. The
					// condition goes in front of it, or is appended when none is found: 'select *
					// from T order by A' becomes 'select * from T  where <cond> order by A'.
					if (i < 0)
					{
						i = TextExtensions.Pos(sqlStr, "order  by ", true);
					}
					if (i < 0)
					{
						i = TextExtensions.Pos(sqlStr, "order   by ", true);
					}
					if (i < 0)
					{
						sqlStr = sqlStr + " where " + this.WhereUser(tname, IsMitouroku);
					}
					else
					{
						sqlStr = TextExtensions.Substr(sqlStr, 0, i) + " where " + this.WhereUser(tname, IsMitouroku)
								+ " " + TextExtensions.Substr(sqlStr, i, sqlStr.Length);
					}
				}
				else
				{
					// works is the text from two characters after WHERE; a '1=2' anywhere in it
					// returns the statement unchanged.
					string works = TextExtensions.Substr(sqlStr, i + 2);
					int cnt = TextExtensions.Pos(works, "1=2", false);
					if (cnt >= 0)
					{
						return sqlStr;
					}
					if (IsMitouroku)
					{
						// An existing USERID reference after WHERE also leaves the statement as it
						// is.
						cnt = TextExtensions.Pos(works, "USERID", false);
					}
					if (cnt < 0)
					{
						// i + 6 skips 'WHERE' and the character after it, so the user condition
						// leads the existing ones: 'select * from T where A=1' becomes 'select *
						// from T where <cond> and A=1'.
						sqlStr = TextExtensions.Substr(sqlStr, 0, i + 6) + this.WhereUser(tname, IsMitouroku) + " and " + TextExtensions.Substr(sqlStr, i + 6, sqlStr.Length);
					}
				}
			}
			return sqlStr;
		}

		/// <summary>
		/// SQL文の実行
		/// </summary>
		private int ExecuteSqlCore(DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string sqlStr, bool InputDateWriteDo, bool UserIDWhereDo)
		{
			// ExecState holds per-call flags; after these defaults, only the D_is call below
			// touches the state before its flags are read.
			ExecState state = new ExecState();
			state.Owner = this;
			state.HasInsert = false;
			bool AFInpFlg = true;
			state.InsertFound = false;

			string tname = SQL.GetTgtTableName(sqlStr);
			// WithTime is true only for tables listed in AppGlobals.LocalTblSet, and it gates the
			// per-user WHERE rewrite.
			state.WithTime = TextExtensions.isNotNull(tname) && TextExtensions.In(tname, AppGlobals.LocalTblSet);
			state.WherePos = -1;

			Action<string> D_is = state.AddInputDate;


			// AFInpFlg is cleared when any of these keywords appears anywhere in the text, not
			// only as the leading verb, when no target table is found, or for AppStartup.GnkBTbl;
			// it then suppresses both input-date handling and the lock check below.
			if (TextExtensions.Pos(sqlStr, "truncate", true) >= 0 || TextExtensions.Pos(sqlStr, "delete", true) >= 0
					|| TextExtensions.Pos(sqlStr, "drop ", true) >= 0 || TextExtensions.Pos(sqlStr, "create ", true) >= 0 || TextExtensions.Pos(sqlStr, "alter ", true) >= 0
					|| TextExtensions.isNull(tname) || TextExtensions.In(tname, new string[] { AppStartup.GnkBTbl }))
			{
				AFInpFlg = false;
			}


			// 入力日、入力者を追加。（挿入時）
			if (AFInpFlg && InputDateWriteDo)
			{
				D_is(sqlStr);
			}


			// where条件にUSERID条件を追加。
			if (UserIDWhereDo && state.WithTime)
			{
				// Table names beginning with '#' are left without the user condition.
				if (tname.Length > 0 && (tname[0] != '#'))
				{
					sqlStr = this.AddUserWhere(sqlStr, tname + ".", state.WithTime);
				}
			}


			// Recorded before execution, so AppGlobals.ExecutedSQL holds this statement even when
			// it fails.
			AppGlobals.ExecutedSQL = "\r\nExecSQL:" + sqlStr;

			int cnt = this.ExecuteWithRetry(_dbConn, _dbTran, _dbConnType, sqlStr);

			// For tables in AppGlobals.TriggerTblList, a positive even row count from update,
			// insert or delete is halved, so 6 becomes 3; odd counts such as 5 are left as they
			// are.
			if (AppGlobals.TriggerTblList.ContainsKey(tname))
			{
				if (TextExtensions.Pos(sqlStr, "update ", true) >= 0 || TextExtensions.Pos(sqlStr, "insert ", true) >= 0
					|| TextExtensions.Pos(sqlStr, "delete ", true) >= 0)
				{
					if (cnt % 2 == 0 && cnt > 0)
					{
						cnt /= 2;
					}
				}
			}


			// Evaluation order matters here: the UpdateDateUserSQL statement runs whenever an
			// insert was seen, rows were affected and the table is not a '#' table, whatever
			// DevelopMode is. DevelopMode only decides whether a positive result shows the dialog,
			// and an exception follows when the dialog returns false.
			if ((state.HasInsert && cnt > 0 && (tname.Length > 0 && (tname[0] != '#'))
					&& state.InsertFound)
					&& this.ExecuteWithRetry(_dbConn, _dbTran, _dbConnType, UpdateDateUserSQL(tname)) > 0
					&& Options.DevelopMode
					&& !Util.MsgDlg("<for ---- DevelopMode!!!>\r\nUpdateDateUserSQL() de koushin saremashita !!!!\r\nSetInputDate() no kakunin ga hituyou desu!!!!! \r\n" + sqlStr + "\r\n" + MessageTranslator.TransMsg(35010)))
			{
				throw new Exception(MessageTranslator.TransMsg(37510) + "\r\nUpdateDateUserSQL() de koushin saremashita !!!!\r\n「" + TextExtensions.Substr(sqlStr, 0, 100) + MessageTranslator.TransMsg(35014));
			}


			// devモードの時に、画面操作ロックが されていない場合は、チェック。
			if ((UnderLockWith != "NoCheck" && TextExtensions.isNull(UnderLockWith))
					&& AFInpFlg && !state.HasInsert && TextExtensions.NotIn(tname, new string[] { AppStartup.MngeTbl, AppStartup.ContTbl, AppStartup.JrnlTbl }) && TextExtensions.isNull(_ActTransName)
					&& Options.LockTestMode && !Util.MsgDlg(MessageTranslator.TransMsg(35009) + "\r\n" + sqlStr + "\r\n" + MessageTranslator.TransMsg(35010)))
			{
				throw new Exception(MessageTranslator.TransMsg(35009) + "\r\n「" + TextExtensions.Substr(sqlStr, 0, 100) + MessageTranslator.TransMsg(35014));
			}


			return cnt;
		}

		/// <summary>
		/// A null command is ignored. A null connection or transaction leaves the command's
		/// existing one in place, and the timeout is always reset to AppGlobals.CommandTimeout.
		/// </summary>
		private static void PrepareCommand(DbCommand dbCmd, DbConnection _dbConn, DbTransaction _dbTran, string addSelectStr)
		{
			if (dbCmd == null) { return; }

			dbCmd.CommandText = addSelectStr;
			if (_dbConn != null) { if (dbCmd.Connection != _dbConn) { dbCmd.Connection = _dbConn; } }
			if (_dbTran != null) { if (dbCmd.Transaction != _dbTran) { dbCmd.Transaction = _dbTran; } }
			dbCmd.CommandTimeout = AppGlobals.CommandTimeout;
		}

		/// <summary>
		/// Public entry to the same command preparation, for code that builds its own DbCommand.
		/// </summary>
		public void SetDBCmd(DbCommand dbCmd, DbConnection _dbConn, DbTransaction _dbTran, string sqlStr)
		{
			PrepareCommand(dbCmd, _dbConn, _dbTran, sqlStr);
		}

		/// <summary>
		/// [列名] を 対象テーブル.列名 に置き換えて、括弧で囲む。
		/// </summary>
		private string BuildUserSqlExpr(string _src, string _tgt)
		{
			// Empty input yields an empty string rather than '()'.
			if (TextExtensions.isNull(_src)) { return ""; }

			List<string> namArry = new List<string>();

			// X_TblHenkan runs first, so the bracket scan works on its output rather than on the
			// raw text.
			_src = X_TblHenkan(_src, false, true);
			string khStr;
			string workStr = _src;
			int j = 0;
			// Each pass cuts the first '['…']' span out of workStr and records the inner name
			// once; duplicates are dropped, so each name is replaced a single time below.
			int i = TextExtensions.Pos(workStr, "[", false);
			while (i >= 0)
			{
				j = TextExtensions.Pos(workStr, "]", false);
				khStr = TextExtensions.SubstringPos(workStr, i, j);

				workStr = workStr.Remove(i, khStr.Length);

				// ［〇〇］を取得
				khStr = TextExtensions.Substr(khStr, 1, khStr.Length - 2);
				if (!namArry.Contains(khStr))
				{
					namArry.Add(khStr);
				}
				i = TextExtensions.Pos(workStr, "[", false);
			}

			// Example: if X_TblHenkan returns '[QTY]*[PRICE]' unchanged and _tgt is '#W', the
			// result is '(#W.QTY*#W.PRICE)'.
			foreach (string fname in namArry)
			{
				// カラム名の置換
				_src = _src.Replace("[" + fname + "]", _tgt + "." + fname);
			}

			return "(" + _src + ")";
		}


		/// <summary>
		/// ユーザSQLによる変換入力
		/// </summary>
		public int ExeSQL_for_InsertWithUserSql(string SQLStr, bool ChkInputDate = true)
		{
			/*  挿入がある？  */
			bool IsIns = TextExtensions.Pos(SQLStr, "insert", true) >= 0;
			// tbl is the target as written in the SQL; txtbl is the bare name used to look up
			// rules in AppStartup.UfldTbl and the definition in AppStartup.Teigi.
			string tbl = SQL.GetTgtTableName(SQLStr);
			string txtbl = SQL.Lib.GetTableNameOnly(tbl);

			UserFieldDataAccess userSqlDt = new UserFieldDataAccess();

			if (IsIns)
			{
				// Only inserts into a table with at least one UfldTbl row whose USERSQL is set
				// take the staged path; every other statement falls through to a direct
				// ExecuteSqlCore call.
				if (userSqlDt.GetSQL("select * from " + AppStartup.UfldTbl + " where TNAME=" + this.QuoteValue(txtbl)
						+ " and " + this.IsNotNullForTextVal("USERSQL")))
				{
					// tempTable starts equal to tbl and is passed by ref to
					// CreateTempTableFromTeigi, which can replace it; the catch block compares it
					// with tbl so that tbl itself is not dropped.
					string tempTable = tbl;
					try
					{
						BeginTrans("InsertWithUserSQL", true);
						Ddl.TempTable.CreateTempTableFromTeigi(ref tempTable, AppStartup.Teigi.GetTable(txtbl).GetTeigiStrOnly(true), new List<string>(), false);
						// The insert is redirected by keeping the text after the first occurrence
						// of tbl: 'insert into ORD (A,B) values (1,2)' becomes 'insert into <temp>
						// (A,B) values (1,2)'.
						string qwk = "insert into " + tempTable + TextExtensions.Substr(SQLStr, TextExtensions.Pos(SQLStr, tbl, false) + tbl.Length);
						// This first pass keeps the caller's ChkInputDate and the user WHERE flag.
						// A zero-row result drops the temp table, ends the transaction and returns
						// 0.
						if (this.ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, qwk, ChkInputDate, true) == 0)
						{
							Ddl.TempTable.Drop(tempTable);
							EndTrans("InsertWithUserSQL");
							return 0;
						}


						List<string> fldList = AppStartup.Teigi.GetTable(txtbl).GetFieldNameList;


						//  ユーザ変換
						string USQLStr = "";
						// The do/while reads the row GetSQL already loaded before calling Next,
						// and rows whose Field is not in the table definition are skipped. Rows
						// for A and B give 'A=(...),B=(...)'.
						do
						{
							if (fldList.Contains(userSqlDt.Field))
							{
								string WS = userSqlDt.Field + "=" + this.BuildUserSqlExpr(userSqlDt.UserSql, tempTable);
								if (TextExtensions.isNull(USQLStr)) { USQLStr = WS; } else { USQLStr += ("," + WS); }
							}
						}
						while (userSqlDt.Next());

						if (TextExtensions.isNotNull(USQLStr))
						{
							string U2SQLStr = "update " + tempTable + " set " + USQLStr;
							// The update and the final copy both run with input-date and
							// user-WHERE handling off.
							this.ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, U2SQLStr, false, false);
						}

						string UfldTbl = "insert into " + tbl + " select * from " + tempTable;
						int ex = this.ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, UfldTbl, false, false);

						Ddl.TempTable.Drop(tempTable);
						// Cleared so the catch block does not drop the temp table a second time if
						// EndTrans throws a DbOperationException.
						tempTable = "";
						EndTrans("InsertWithUserSQL");
						return ex;


					}
					catch (DbOperationException ex)
					{
						// A DbOperationException drops the temp table if one was created, rolls
						// back InsertWithUserSQL and makes the method return 0.
						if (TextExtensions.isNotNull(tempTable) && tbl != tempTable)
						{
							Ddl.TempTable.Drop(tempTable);
						}
						RBTransErr("InsertWithUserSQL", ex);
						return 0;
					}
				}
			}

			return ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, SQLStr, ChkInputDate, true);
		}


		/// <summary>
		/// ExeSQL applies both input-date handling and the user WHERE; ExeSQLNoInputDate leaves out
		/// the first, and ExeSQLNoCheck leaves out both.
		/// </summary>
		public int ExeSQL(string SQLStr)
		{
			return ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, SQLStr, true, true);
		}

		public int ExeSQLNoInputDate(string SQLStr)
		{
			return ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, SQLStr, false, true);
		}
		
		public int ExeSQLNoCheck(string SQLStr)
		{
			return ExecuteSqlCore(this.OOPdce, this.DBTran, this.DBConnType, SQLStr, false, false);
		}
		

		/// <summary>
		/// 設）すでに同一データがなければ、登録
		/// </summary>
		public void AddContDataForSettei(ConfigItem st, object dVal, bool NoChk = false)
		{
			// The existence count runs on AppStartup.ClientDb for the shared 'ALL' user; with
			// NoChk the query is skipped by short-circuit and the value is written without
			// checking.
			if (NoChk || AppStartup.ClientDb.GetInt("select count(SECTION) from " + AppStartup.ContTbl
					+ " where USERID=" + AppStartup.LedgerDb.QuoteValue("ALL")
					+ " and SECTION=" + AppStartup.LedgerDb.QuoteValue(st.Section)
					+ " and ENTRY=" + AppStartup.LedgerDb.QuoteValue(st.Entry)
					+ " and CKEY=" + AppStartup.LedgerDb.QuoteValue(st.CKey)) == 0)
			{
				st.SetVal("ALL", dVal);
			}
		}
		
		private int FillDataTable(DbDataAdapter _dbAdp, DbCommandBuilder _dbCmdBld, bool _keepDatatbl, ref System.Data.DataTable _dataTbl)
		{
			// -1 is returned when there is no select text or connection, or when the fill fails;
			// the table has already been created or replaced by then.
			int i = -1;

			if (_dataTbl == null)
			{
				_dataTbl = new System.Data.DataTable();
			}
			else if (!_keepDatatbl)
			{
				// A table passed in without _keepDatatbl is cleared and then replaced with a new
				// instance, so the caller's reference points to a fresh table. With _keepDatatbl
				// set, the table and its contents are kept.
				_dataTbl.Clear();
				_dataTbl = new System.Data.DataTable();
			}

			if (TextExtensions.isNull(_dbAdp.SelectCommand.CommandText)) { return i; }
			if (_dbAdp.SelectCommand.Connection == null) { return i; }

			OpenConnection(_dbAdp.SelectCommand.Connection, true);
			try
			{
				// 主キーが無いときのみ、DataAdapter.FillSchema メソッドが使用される場合
				if (_keepDatatbl && _dataTbl.PrimaryKey.Length == 0)
				{
					_dbAdp.FillSchema(_dataTbl, System.Data.SchemaType.Source);
				}

				// Comparisons in the table are case-insensitive for MDBType and case-sensitive for
				// every other database type.
				if (DBType == TDBType.MDBType)
				{
					_dataTbl.CaseSensitive = false;
				}
				else
				{
					_dataTbl.CaseSensitive = true;
				}

				i = _dbAdp.Fill(_dataTbl);

				// Outside a named transaction the connection is closed after the fill; inside one
				// it stays open for the transaction.
				if (TextExtensions.isNull(_ActTransName))
				{
					CloseConnection(_dbAdp.SelectCommand.Connection, "");
				}

				// The command builder is bound to the adapter only after a successful fill.
				_SetDbCommandBuilder(_dbCmdBld, _dbAdp);
			}
			catch (System.Data.Common.DbException dbe1)
			{
				// On a driver error the connection is closed first, then the error is wrapped and
				// reported, and i stays -1.
				if (TextExtensions.isNull(_ActTransName))
				{
					CloseConnection(_dbAdp.SelectCommand.Connection, "");
				}
				DbOperationException ex1 = AppStartup.Err.ConvertDbErrToTException(dbe1);
				ex1.AddDBCommandOnKeyValList(_dbAdp.SelectCommand);
				this.AddDbErrorInfo(dbe1, ex1);
				AppStartup.Err.InCatch(MessageTranslator.TransMsg(31745), ex1, false, false);
			}
			return i;
		}


		private void AddDbErrorInfo(System.Data.Common.DbException dbe1, DbOperationException ex1)
		{
			// Setting EmergencyErr on every wrapped driver error means RBTransInLoop sends such
			// exceptions to InCatch instead of only logging them.
			ex1.EmergencyErr = true;
			ex1.DbErr = dbe1;
			ex1.AddKeyVal(MessageTranslator.TransMsg(6453), this.Info.Server);
			ex1.AddKeyVal(MessageTranslator.TransMsg(6082), this.Info.DBType.ToString());
			ex1.AddKeyVal(MessageTranslator.TransMsg(31748), this.Info.DBVer.ToString());
			ex1.AddKeyVal(MessageTranslator.TransMsg(31749), this.Info.Database);
			ex1.AddKeyVal(MessageTranslator.TransMsg(35356), this.Info.Schema);
			ex1.AddKeyVal(MessageTranslator.TransMsg(3923), this.Info.User);
			ex1.AddKeyVal(MessageTranslator.TransMsg(31750), this.Info.UseUnicode.ToString());
		}

		/// <summary>
		/// SQL文の読み込み
		/// </summary>
		/// <param name="_keepDatatbl">true:DataTableの内容を残す　false:DataTableをクリアして取得。</param>
		public int SetDataTable(DbDataAdapter _dbAdp, DbCommandBuilder _dbCmdBld, bool _keepDatatbl, ref System.Data.DataTable _dataTbl, DbCommand selectCmd)
		{
			// Replaces the adapter's SelectCommand before filling, so any earlier select on that
			// adapter is discarded.
			_dbAdp.SelectCommand = selectCmd;
			return this.FillDataTable(_dbAdp, _dbCmdBld, _keepDatatbl, ref _dataTbl);
		}

		/// <summary>
		/// SQL文の読み込み
		/// </summary>
		private int FillDataTableOn(DbDataAdapter _dbAdp, DbCommandBuilder _dbCmdBld, bool _keepDatatbl, ref System.Data.DataTable _dataTbl,
				DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string addSelectStr)
		{
			// Builds and prepares a command from SQL text, then fills through the caller's
			// existing adapter.
			DbCommand dbCmd = _CreateDbCommand(_dbConnType);
			PrepareCommand(dbCmd, _dbConn, _dbTran, addSelectStr);
			_dbAdp.SelectCommand = dbCmd;
			return this.FillDataTable(_dbAdp, _dbCmdBld, _keepDatatbl, ref _dataTbl);
		}

		/// <summary>
		/// SQL文の読み込み
		/// </summary>
		private int CreateAdapterAndFill(out DbDataAdapter _dbAdp, out DbCommandBuilder _dbCmdBld, bool _keepDatatbl, ref System.Data.DataTable _dataTbl, TDBConnType _dbConnType, DbCommand selectCmd)
		{
			// A new adapter and command builder are created for each call and handed back through
			// the out parameters for later use.
			_dbAdp = _CreateDbDataAdapter(_dbConnType);
			_dbCmdBld = _CreateDbCommandBuilder(_dbConnType,  _dbAdp);

			return this.SetDataTable(_dbAdp, _dbCmdBld, _keepDatatbl, ref _dataTbl, selectCmd);
		}
		
		/// <summary>
		/// SQL文の読み込み
		/// </summary>
		private int CreateAdapterAndFillOn(out DbDataAdapter _dbAdp, out DbCommandBuilder _dbCmdBld, bool _keepDatatbl, ref System.Data.DataTable _dataTbl,
				DbConnection _dbConn, DbTransaction _dbTran, TDBConnType _dbConnType, string addSelectStr)
		{
			DbCommand dbCmd = _CreateDbCommand(_dbConnType);
			PrepareCommand(dbCmd, _dbConn, _dbTran, addSelectStr);

			return this.CreateAdapterAndFill(out _dbAdp, out _dbCmdBld, _keepDatatbl, ref _dataTbl, _dbConnType, dbCmd);
		}

		/// <summary>
		/// SQL文の読み込み
		/// </summary>
		public int GetDataTable(out DbDataAdapter _dbAdp, out DbCommandBuilder _dbCmdBld, bool _keepDataTbl, ref System.Data.DataTable _dataTbl, string selectStr, string betumei, bool? isLocal, bool CheckWhere)
		{
			#region <set Step_3>
			// Step_3
			// 直接データを取得するSelect文を、内部変換用selectStrで置き換える。
			string tgtTableName = "";
			// With CheckWhere false the SQL is used as given. Otherwise a null isLocal is derived
			// from whether the target table is in AppGlobals.LocalTblSet.
			if (CheckWhere)
			{
				if (isLocal == null)
				{
					tgtTableName = SQL.GetTgtTableName(selectStr);
					isLocal = TextExtensions.In(tgtTableName, AppGlobals.LocalTblSet);
				}

				if ((bool)isLocal)
				{
					// A null betumei means the alias is read from the FROM clause. For FROM 'ORD
					// o, ITEM i' with target ORD, the text is cut at the comma to 'ORD o', ORD is
					// removed and the rest trimmed to 'o', giving 'o.'. A table without an alias
					// gives ''.
					if (betumei == null)
					{
						if (TextExtensions.isNull(tgtTableName))
						{
							tgtTableName = SQL.GetTgtTableName(selectStr);
						}

						// 別名取得
						string fromStr = SQL.GetFromStr(selectStr, false);
						int i = TextExtensions.Pos(fromStr, tgtTableName, false);
						fromStr = TextExtensions.Substr(fromStr, i);
						i = TextExtensions.Pos(fromStr, ",", false);
						if (i > 0)
						{
							fromStr = TextExtensions.Substr(fromStr, 0, i);
						}
						// Text from 'left ' onward is also cut, so 'ORD o left join ...' yields
						// 'o' as well.
						i = TextExtensions.Pos(fromStr, "left ", true);
						if (i > 0)
						{
							fromStr = TextExtensions.Substr(fromStr, 0, i);
						}
						fromStr = fromStr.Replace(tgtTableName, "");
						if (TextExtensions.isNotNull(fromStr))
						{
							betumei = fromStr.Trim();
							if (TextExtensions.isNotNull(betumei))
							{
								betumei += ".";
							}
						}
						else
						{
							betumei = "";
						}
					}

					// The user condition is added with betumei as the column prefix, except for
					// AppStartup.LTmpTbl.
					if (isLocal == true && tgtTableName != AppStartup.LTmpTbl)
					{
						selectStr = this.AddUserWhere(selectStr, betumei, (bool)isLocal);
					}



				}
			}
			#endregion </set Step_3>
			DbCommand dbCmd = _CreateDbCommand(this.DBConnType);
			dbCmd.CommandText = "";
			// The possibly rewritten SQL is bound to the instance's own connection and
			// transaction.
			PrepareCommand(dbCmd, this.OOPdce, this.DBTran, selectStr);

			return this.CreateAdapterAndFill(out _dbAdp, out _dbCmdBld, _keepDataTbl, ref _dataTbl, this.DBConnType, dbCmd);
		}



		/// <summary>
		/// データの連結（ query1が空白でない場合はデリミタを頭に付ける。）
		/// </summary>
		private string JoinColumnValues(string _delim, TDBConnType _dbConnType, DbCommand dbCmd)
		{
			string tuike = "";
			DbDataAdapter _dbAdp;
			DbCommandBuilder _dbCmdBld;
			System.Data.DataTable dataTbl = null;
			// FillDataTable creates the table before any early return, so dataTbl is not null
			// here; a failed fill leaves it empty and the result ''.
			this.CreateAdapterAndFill(out _dbAdp, out _dbCmdBld, false, ref dataTbl, _dbConnType, dbCmd);

			for (int i = 0; i < dataTbl.Rows.Count; i++)
			{
				// Only the first column of each row is used, combined through Util.BetweenAddStr
				// with the delimiter.
				tuike = Util.BetweenAddStr(_delim, tuike, dataTbl.Rows[i][0].ToString());
			}
			return tuike;
		}

		/// <summary>
		/// データの連結（ query1が空白でない場合はデリミタを頭に付ける。）
		/// </summary>
		private string JoinColumnValuesOn(string _delim, TDBConnType _dbConnType, DbConnection _dbConn, DbTransaction _dbTran, string addSelectStr)
		{
			DbCommand dbCmd = _CreateDbCommand(_dbConnType);
			PrepareCommand(dbCmd, _dbConn, _dbTran, addSelectStr);
			return this.JoinColumnValues(_delim, _dbConnType, dbCmd);
		}

		/// <summary>
		/// データの連結（ query1が空白でない場合はデリミタを頭に付ける。）
		/// </summary>
		public string GetStrAll(string Delim, string selectStr)
		{
			// Public form on the instance's connection, transaction and connection type.
			return this.JoinColumnValuesOn(Delim, this.DBConnType, this.OOPdce, this.DBTran, selectStr);
		}

		public void SetNoLockCheck()
		{
			// 'NoCheck' turns off the LockTestMode check in ExecuteSqlCore until BeginTrans or
			// RBTrans resets UnderLockWith.
			this.UnderLockWith = "NoCheck";
		}


		/// <summary>
		/// トランザクション開始
		/// </summary>
		public Boolean BeginTrans(DbConnection _dbConn, ref DbTransaction _dbTran, IsolationLevel _isolationLvl, string _transName, bool _DoCheckLockWith = true)
		{
			// Err.LoopCount is bumped on every call unless it is -1, including calls that then
			// return false.
			if (AppStartup.Err.LoopCount != -1)
			{
				AppStartup.Err.LoopCount++;
			}
			bool b = true;
			if (_dbConn == null) return false;

			// A closed connection is opened here; false is returned if it still is not open.
			if (!IsOpenedConnection(_dbConn))
			{
				OpenConnection(_dbConn, true);
				if (!IsOpenedConnection(_dbConn)) return false;
			}
			
			// Only the outermost BeginTrans acts; a call while _ActTransName is set returns true
			// without starting anything and keeps the first name.
			if (TextExtensions.isNull(_ActTransName))
			{
				try
				{
					// With AppGlobals.NoTransForDebug no database transaction starts, but the name
					// is still recorded and logged as usual.
					if (!AppGlobals.NoTransForDebug)
					{
						if (this.Name == "LL" && Options.LockStopMode)
						{
							AppStartup.Log.Write(1, "【LockStopMode】 : " + MessageTranslator.TransMsg(43536) + "; \r\n"
								+ MessageTranslator.TransMsg(37997) + " : " + _transName + "; \r\n"
								+ MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";", true);

							Util.MsgBox("【LockStopMode】 : " + MessageTranslator.TransMsg(43536) + "; \r\n"
								+ MessageTranslator.TransMsg(37997) + " : " + _transName + "; \r\n"
								+ MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";");
						}

						// Unspecified leaves the isolation level to the provider's default.
						if (_isolationLvl == System.Data.IsolationLevel.Unspecified)
						{
							_dbTran = _dbConn.BeginTransaction();
						}
						else
						{
							_dbTran = _dbConn.BeginTransaction(_isolationLvl);
						}
					}
					this._ActTransName = _transName;
					AppStartup.Log.OpenProc(_transName, true);

					// _DoCheckLockWith false disables the lock check for this transaction; true
					// clears UnderLockWith so the check applies.
					if (!_DoCheckLockWith)
					{
						this.UnderLockWith = "NoCheck";
					}
					else
					{
						this.UnderLockWith = "";
					}

					// For InventoryCalculator instances, any transaction name outside this list,
					// without the cHenkan or cSousa prefix and without the TransMsg(26199) suffix
					// triggers AllMemoryRead.
					if (this is InventoryCalculator)
					{
						if (TextExtensions.NotIn(_transName, new string[]{
							AppGlobals.cDhAddTransName, AppGlobals.cDhUpdateTransName, AppGlobals.cDhDelTransName, "GetNextOrder"
							, MessageTranslator.TransMsg(30627), MessageTranslator.TransMsg(33472), MessageTranslator.TransMsg(42316), MessageTranslator.TransMsg(32749), MessageTranslator.TransMsg(30858), MessageTranslator.TransMsg(30860), MessageTranslator.TransMsg(29202), MessageTranslator.TransMsg(29972)
							, MessageTranslator.TransMsg(37730), MessageTranslator.TransMsg(44027), "OutputSeik",
						}) 
						&& !_transName.StartsWith(AppGlobals.cHenkan) && !_transName.StartsWith(AppGlobals.cSousa)
						&& !_transName.EndsWith(MessageTranslator.TransMsg(26199)))
						{
							AppStartup.MonitorLib.AllMemoryRead(false, false);
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure is reported through InCatch and the method returns false.
					b = false;
					AppStartup.Err.InCatch(ex, false, false);
				}
			}
			return b;
		}

		public Boolean BeginTrans(string _transName, bool _DoCheckLockWith = true)
		{
			// Uses the instance connection and IsolationLvl and stores the new transaction in
			// DBTran by ref.
			return BeginTrans(OOPdce, ref DBTran, IsolationLvl, _transName, _DoCheckLockWith);
		}

		/// <summary>
		/// ロールバック
		/// </summary>
		public Boolean RBTrans(ref DbTransaction _dbTran, string _transName, Exception e)
		{
			// With no active transaction there is nothing to roll back, and the call counts as
			// success.
			if (TextExtensions.isNull(_ActTransName)) { return true; }

			bool b = true;
			// Rollback proceeds only for the active name or for 'KyouseiRB'.
			if (TextExtensions.isNotNull(_ActTransName)
				&& (_transName == _ActTransName || _transName == "KyouseiRB"))
			{
				UnderLockWith = "";
				try
				{
					AppStartup.Log.RBProc(_transName);
					if (!AppGlobals.NoTransForDebug)
					{
						if (this.Name == "LL" && Options.LockStopMode)
						{
							AppStartup.Log.Write(1, "【LockStopMode】 : " + MessageTranslator.TransMsg(43537) + "; \r\n"
								+ MessageTranslator.TransMsg(37997) + " : " + AppStartup.LedgerDb._ActTransName + "; \r\n"
								+ MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";", true);

							Util.MsgBox("【LockStopMode】 : " + MessageTranslator.TransMsg(43537) + "; \r\n"
								+ MessageTranslator.TransMsg(37997) + " : " + AppStartup.LedgerDb._ActTransName + "; \r\n"
								+ MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";");
						}


						//(タイムアウトを、「20分」に延長)
						int tout = 0;
						// For 'LL' the lock timeout is raised before Rollback and afterwards set
						// back to the previous value captured in tout.
						if (this.Name == "LL")
						{
							((InventoryCalculator)this)._SetLockTimeOut(this.DBType, 1200000, ref tout, true);
						}

						_dbTran.Rollback();
						AppStartup.MonitorLib.RBMemoryDelete();


						if (this.Name == "LL")
						{
							int tout2 = 0;
							((InventoryCalculator)this)._SetLockTimeOut(this.DBType, tout, ref tout2, true);
						}
					}
					// The name is cleared and the connection closed even when NoTransForDebug
					// skipped the real rollback.
					this._ActTransName = "";

					if (_dbTran != null)
					{
						CloseConnection(_dbTran.Connection, "RBTrans," + this.Name);
					}
					else
					{
						CloseConnection(null, "");
					}
				}
				catch (Exception ex)
				{
					// On failure the connection is still closed before the error is reported, and
					// the method returns false.
					b = false;

					if (_dbTran != null)
					{
						CloseConnection(_dbTran.Connection, "RBTrans," + this.Name);
					}
					else
					{
						CloseConnection(null, "");
					}

					AppStartup.Err.InCatch(ex, false, false);
				}
			}
			else if (TextExtensions.isNotNull(PanelButton) && PanelButton.Visible)    
			{
				// A name that does not match the active transaction clicks a visible PanelButton
				// when one is set; otherwise the given exception, or a new DbOperationException
				// with TransMsg(34303), is thrown.
				PanelButton.PerformClick();
			}
			else
			{
				if (e == null)
				{
					throw new DbOperationException
					{
						TMessage = MessageTranslator.TransMsg(34303)
					};
				}
				else
				{
					throw e;
				}
			}
			// PanelButton is cleared after every call that does not throw, so it serves one
			// rollback at most.
			PanelButton = null;
			return b;
		}

		/// <summary>
		/// ロールバック
		/// </summary> 
		public Boolean RBTrans(string _transName, Exception ex = null)
		{
			return RBTrans(ref DBTran, _transName, ex);
		}

		public Boolean RBTrans(string _transName, string ErrMsg)
		{
			// Wraps a plain message in a DbOperationException, so a name mismatch throws it with
			// that text.
			DbOperationException ex = new DbOperationException();
			ex.TMessage = ErrMsg;
			return RBTrans(ref DBTran, _transName, ex);
		}

		public Boolean RBTransMulti(string[] _transNames)
		{
			Boolean b = true;
			// Only the first name equal to the active transaction is rolled back; if none match,
			// nothing happens and the result is true.
			foreach (string trnm in _transNames)
			{
				if (this._ActTransName == trnm)
				{
					b = RBTrans(trnm);
					break;
				}
			}
			return b;
		}

		public bool RBTransInLoop(string _transName, Exception ex)
		{
			string msg = MessageTranslator.TransMsg(31751);

			// ErrCount rises on every call. After the rollback, a DbOperationException without
			// EmergencyErr is only logged with its transaction name; all other exceptions go to
			// InCatch.
			AppStartup.Err.ErrCount++;
			bool b = RBTrans(ref DBTran, _transName, ex);
			if (ex is DbOperationException && !((DbOperationException)ex).EmergencyErr)
			{
				AppStartup.Err.WriteToLog(" " + msg + " " + _transName + " ", true);
				return b;
			}

			AppStartup.Err.InCatch(ex, false, false);
			return b;
		}

	}
}

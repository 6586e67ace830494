/*
 * Confirms that the ORDERWORK and ORDERSLIP entries exist in AppStartup.ContTbl by counting rows
 * from a select, showing a message for each missing one; Database must be set first because it
 * quotes the entry name.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using AlneNix;


namespace OrderEntry
{
	/// <summary>アプリケーションが使用するテーブルの存在チェック</summary>
	public class OrderFileChecker
	{
		#region 接続時アプリケーションが使用する変数群

	public InventoryCalculator Database;
	public ContStore CL_Set;


		#endregion

		/// <summary>テーブルにエラーがあるか</summary>
		/// <returns>テーブルにエラーあり：True エラーなし：False</returns>
		public bool ExistsSetErr()
		{
			bool isError = false;

			// メソッドの場合 一時変数

			ContData tempCls = new ContData(); ;

			// メソッドの場合 一時処理

			Func<string, int> cntTbl = (sql) =>
			{
				int retInt = 0;
				// A failed query leaves the count at 0, so it reads as a missing entry.
				if (tempCls.GetSQL(sql, false))
				{
					retInt = tempCls.RecordCount;
				}
				return retInt;
			};

			Func<string, bool> isTbl = (tbl) =>
			{
				string sqlText = "select TEXTVAL from " + AppStartup.ContTbl + " where ENTRY=" + Database.MojiIns(tbl);

				return cntTbl(sqlText) > 0;
			};

			// チェック

			if (isTbl("ORDERWORK") == false)
			{
				isError = true;
				AppStartup.Ui.MsgS((MessageTranslator.TransMsg(45195) + "ORDERWORK"));
			}

			// Checked even after a first failure so both missing entries get reported.
			if (isTbl("ORDERSLIP") == false)
			{
				isError = true;
				AppStartup.Ui.MsgS((MessageTranslator.TransMsg(45196) + "ORDERSLIP"));
			}

			// True when at least one entry is missing.
			return isError;
		}
	}
}

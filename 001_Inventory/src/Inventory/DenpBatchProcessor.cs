/*
 * Prepares a temporary delivery-slip table and copies it into AppGlobals.DenpTbl. RenumberTempDenp
 * gives duplicate or new rows fresh DIDs above the table's current maximum. ReplaceDenpFromTemp
 * then overwrites the matching slips. Both methods report progress through AppGlobals.Counter and
 * return -2 on cancel, -1 on a failed statement, or otherwise the temp row count.
 */
using System;
using System.Data.OracleClient;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
	/// <summary> 
	/// 納入伝票データ確定 発注データ作成
	/// </summary>
	public partial class DenpBatchProcessor
	{
		public InventoryCalculator Db = AppStartup.LedgerDb;

		/// <summary>
		/// The first DID pass needs no order among these steps, but the numbering pass must run
		/// after it because it counts only rows already marked -1.
		/// </summary>
		private int RenumberTempDenp(string tw)
		{
			AppGlobals.Counter.CMsg(MessageTranslator.TransMsg(20727));
			AppGlobals.Counter.CMsg2(MessageTranslator.TransMsg(21122), false);
			if (AppGlobals.Counter.Canceled) {
				return -2;
			}
			AppGlobals.Counter.Count();

			// Among rows sharing a DID, only the row with the smallest combined
			// CODE/BUMO/NEXTBUMO/VENDOR/NDATE key keeps it and later rows become -1; two rows with
			// identical keys and DIDs both count 2 and are both marked.
			var sql = Db.SQL.Query.UpdateBySubQuery("update "+tw+" utw", "Set(DID)", "-1", "", "where 1<(Select Count(*) From "+tw+" tw2 Where "
				+"utw.DID=tw2.DID and (utw.CODE"+Db.SQL.Joint()+"utw.BUMO"+Db.SQL.Joint()+"utw.NEXTBUMO"+Db.SQL.Joint()+"utw.VENDOR"+Db.SQL.Joint()
				+"utw.NDATE)>=(tw2.CODE"+Db.SQL.Joint()+"tw2.BUMO"+Db.SQL.Joint()+"tw2.NEXTBUMO"+Db.SQL.Joint()+"tw2.VENDOR"+Db.SQL.Joint()
				+"tw2.NDATE) )");
			if (0>Db.ExeSQLNoInputDate(sql)) {
				return -1;
			}

			var maxId = Db.GetInt("Select Max(DID) From "+AppGlobals.DenpTbl);

			// Each -1 row gets maxId plus its rank by combined key among -1 rows; with maxId 100
			// and keys A<B<C they become 101, 102, 103, and equal keys share one number.
			sql = Db.SQL.Query.UpdateBySubQuery("update "+tw+" utw", "Set(DID)", "Select "+maxId+"+(Select Count(*) From "+tw
				+" twcount where (twcount.CODE"+Db.SQL.Joint()+"twcount.BUMO"+Db.SQL.Joint()+"twcount.NEXTBUMO"+Db.SQL.Joint()+"twcount.VENDOR"+Db.SQL.Joint()
				+"twcount.NDATE)<=(tw.CODE"+Db.SQL.Joint()+"tw.BUMO"+Db.SQL.Joint()+"tw.NEXTBUMO"+Db.SQL.Joint()+"tw.VENDOR"+Db.SQL.Joint()
				+"tw.NDATE) and twcount.DID=-1) as DID From "+tw+" tw Where DID=-1", "utw.CODE=tw.CODE and utw.BUMO=tw.BUMO and utw.NEXTBUMO=tw.NEXTBUMO "
				+"and utw.VENDOR=tw.VENDOR and utw.NDATE=tw.NDATE", "Where DID=-1", false);
			if (0>Db.ExeSQLNoInputDate(sql)) {
				return -1;
			}

			AppGlobals.Counter.CMsg2(MessageTranslator.TransMsg(21123), false);
			if (AppGlobals.Counter.Canceled) {
				return -2;
			}
			AppGlobals.Counter.Count();

			sql = "update "+tw+" Set CVOL=KVOL where EMA in(0,1)";
			if (0>Db.ExeSQLNoInputDate(sql)) {
				return -1;
			}

			return Db.GetInt("Select Count(*) From "+tw);
		}

		private int ReplaceDenpFromTemp(string tw)
		{
			AppGlobals.Counter.CMsg(MessageTranslator.TransMsg(20727));
			AppGlobals.Counter.CMsg2(MessageTranslator.TransMsg(7098), false);
			if (AppGlobals.Counter.Canceled) {
				return -2;
			}
			AppGlobals.Counter.Count();

			// Deleting first means the insert below finds no DID collisions and replaces each
			// matching slip wholesale.
			var sql = Db.SQL.Query.ReMakeDeleteStr("delete From "+AppGlobals.DenpTbl+" d where Exists(Select * From "+tw+" tw Where d.DID=tw.DID)");
			if (0>Db.ExeSQLNoInputDate(sql)) {
				return -1;
			}
			var fldlst = AlneNix.TextExtensions.CommaText(AppGlobals.Teigi.GetTable(AppGlobals.DenpTbl).GetFieldNameList);
			// Only DenpTbl's defined fields are copied, so extra temp-table columns are ignored.
			sql = "Insert Into "+AppGlobals.DenpTbl+" ("+fldlst+") Select "+fldlst+" From "+tw+" tw Where not "
				+"Exists(Select * From "+AppGlobals.DenpTbl+" d Where tw.DID=d.DID)";
			if (0>Db.ExeSQLNoInputDate(sql)) {
				return -1;
			}

			return Db.GetInt("Select Count(*) From "+tw);
		}
	   
	}
}

/*
 * Reads and writes rows of the content table as TContRc records, by two routes. Add, AddSumi, Put
 * and the All setter copy a record into the inherited field properties and post it through the
 * record editor. Insert and Delete build SQL text and run it through ContentLibrary against
 * AppGlobals.ContTbl. Each constructor picks the store that DbControl and tName come from:
 * AppGlobals.CL, a given ContStore, or a SqlBuilder. The SqlBuilder constructor leaves
 * ContentLibrary null, so the methods that call into it need a store bound by TContDataSet first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using NonMailNet;

namespace AlneNix
{
	// 設定テーブル用の RecordEditor
	public class ContentTable : RecordEditor
	{
		/*===============================================================================================================
		  コンストラクタ
		=============================================================================================================== */
        public ContStore ContentLibrary;
		/// <summary>
		/// Binds to the shared store AppGlobals.CL, which becomes both DbControl and
		/// ContentLibrary.
		/// </summary>
		public ContentTable()
		{
            TContDataSet(AppGlobals.CL);

		}

        public ContentTable(ContStore ContLib)
        {
            TContDataSet(ContLib);
        }

        /// <summary>
        /// Sets only DbControl and tName; ContentLibrary stays null here.
        /// </summary>
        public ContentTable(SqlBuilder dbl)
		{
			SetDBCtrl(dbl);
			if (DbControl != null && DbControl.teigi != null)
			{
                tName = DbControl.teigi.Cont.SchmTbl;
			}
		}

        /// <summary>
        /// SetDBCtrl runs before the teigi check so the check sees the new DbControl. When
        /// DbControl or teigi is null, tName keeps its previous value.
        /// </summary>
        public void TContDataSet(ContStore ContLib)
        {
            SetDBCtrl(ContLib);
            ContentLibrary = ContLib;
            if (DbControl != null && DbControl.teigi != null)
            {
                tName = DbControl.teigi.Cont.SchmTbl;
            }
        }

        /// <summary>
        /// Doubles each embedded single quote and wraps the result in quotes, and null becomes ''.
        /// For example, O'Neil becomes 'O''Neil'.
        /// </summary>
        protected static string QuoteSql(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
        /*===============================================================================================================
         全般業務メソッド
        =============================================================================================================== */
		public bool Add(TContRc rc)
		{
			//現在テーブル構造
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppGlobals.ContTbl + " where 1=2");
			// Add always stops at AppGlobals.Err.ExitEmg, which throws, so it stores nothing;
			// AddSumi is the insert path, without those two calls.
			AppGlobals.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TContData");
			AppGlobals.UL.MsgS(MessageTranslator.TransMsg(31791));
			return _AddPut(rc, true);
		}
        /// <summary>
        /// The where 1=2 query returns no rows; it only loads the column layout, and only when
        /// Table has no columns yet. AddMode true makes _AddPut post the row at once.
        /// </summary>
        public bool AddSumi(TContRc rc)
		{
			//現在テーブル構造
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppGlobals.ContTbl + " where 1=2");
			return _AddPut(rc, true);
		}
		/// <summary>
		/// Edits the current row; it posts only when AutoCommit is on, otherwise the caller must
		/// call Post.
		/// </summary>
		public bool Put(TContRc rc)
		{
			return _AddPut(rc, false);
		}
        /// <summary>
        /// Column and value lists grow in step, so each name lines up with its value whatever the
        /// table's column order. INPUTDATE and INPUTUSER come from the store's date and
        /// AppGlobals.MyUserID rather than from rc. Returns true when one or more rows were
        /// affected.
        /// </summary>
        public bool Insert(TContRc rc)
        {
			//項目順序に影響されないように、明示して挿入する
			FStr = "";
			VStr = "";
			//Key項目
			FStr += ",USERID"; VStr += "," + DbControl.MojiIns(rc.UserID);
			FStr += ",GROUPLEVEL"; VStr += "," + rc.GroupLevel.ToString();
			FStr += ",SECTION"; VStr += "," + DbControl.MojiIns(rc.Section);
			FStr += ",ENTRY"; VStr += "," + DbControl.MojiIns(rc.Entry);
			FStr += ",CKEY"; VStr += "," + DbControl.MojiIns(rc.CKey);
			FStr += ",STRVAL"; VStr += "," + DbControl.MojiIns(rc.StrVal);
            FStr += ",FLOATVAL"; VStr += "," + rc.FloatVal.ToString();
            FStr += ",INTVAL"; VStr += "," + rc.IntVal.ToString();
            FStr += ",TEXTVAL"; VStr += "," + DbControl.MojiInsLarge(rc.TextVal);
			FStr += ",INPUTDATE"; VStr += "," + ContentLibrary.TodayInputDate().ToString();
			FStr += ",INPUTUSER"; VStr += "," + DbControl.MojiIns(AppGlobals.MyUserID);

			// Drops the leading comma, so ",USERID,GROUPLEVEL" becomes "USERID,GROUPLEVEL".
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
            return 1 <= ContentLibrary.ExeSQLNoCheck("insert into " + AppGlobals.ContTbl +
                                         " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }

        /// <summary>
        /// The key is USERID, SECTION, ENTRY and CKEY. GROUPLEVEL is not in the where clause, so
        /// matching rows of every group level are deleted. Returns true when one or more rows go.
        /// </summary>
        public bool Delete(TContRc rc)
		{
            FStr = "";
			//Key項目
			FStr += " and ";
			FStr += "USERID = " + QuoteSql(rc.UserID);
			FStr += " and ";
			FStr += "SECTION = " + QuoteSql(rc.Section);
			FStr += " and ";
			FStr += "ENTRY = " + QuoteSql(rc.Entry);
			FStr += " and ";
			FStr += "CKEY = " + QuoteSql(rc.CKey);

			// FStr begins with " and ", which is dropped so the where clause reads
			// "where USERID = ...".
			return (1 <= ContentLibrary.ExeSQLNoCheck("delete from " + AppGlobals.ContTbl + " where " + FStr.Remove(0, 5)));
        }

        /// <summary>
        /// Static, so it can read any RecordEditor with these columns. Org is passed unchanged to
        /// every getter: All passes false and AllOrg passes true.
        /// </summary>
        public static TContRc GetAll(RecordEditor ad, bool Org)
        {
            TContRc rc = new TContRc();

			rc.UserID		= ad.GetStr("USERID", Org);
			rc.GroupLevel	= ad.GetInt("GROUPLEVEL", Org);
			rc.Section		= ad.GetStr("SECTION", Org);
			rc.Entry		= ad.GetStr("ENTRY", Org);
			rc.CKey			= ad.GetStr("CKEY", Org);
			rc.StrVal		= ad.GetStr("STRVAL", Org);
			rc.FloatVal		= ad.GetDcm("FLOATVAL", Org);
			rc.IntVal		= ad.GetInt("INTVAL", Org);
			rc.TextVal		= ad.GetStr("TEXTVAL", Org);
			rc.InputDate	= ad.GetDcm("INPUTDATE", Org);
			rc.InputUser	= ad.GetStr("INPUTUSER", Org);

            return rc;
        }
        /// <summary>
        /// AddMode is set before the fields are filled and cleared afterwards, so only a Post made
        /// inside this call sees the add flag. InputDate and InputUser are always overwritten with
        /// the store's date and the current user. Returns true in every case.
        /// </summary>
        private bool _AddPut(TContRc rc, bool _AddMode)
        {
            AddMode = _AddMode;

            UserID 		= rc.UserID;
			GroupLevel 	= rc.GroupLevel;
			Section 	= rc.Section;
			Entry 		= rc.Entry;
			CKey 		= rc.CKey;
			StrVal 		= rc.StrVal;
			FloatVal 	= rc.FloatVal;
			IntVal 		= rc.IntVal;
			TextVal 	= rc.TextVal;
			InputDate 	= ContentLibrary.TodayInputDate();
			InputUser 	= AppGlobals.MyUserID;

            // Posts when adding or when AutoCommit is on; a Put with AutoCommit off only stages
            // the values.
            if ((AutoCommit || _AddMode) == true) Post(true, false, true);

            AddMode = false;
            return true;
        }

        public TContRc All
        {
            get => GetAll(this, false);
            // Posts in every case, so with AutoCommit on the row is posted twice, once inside
            // _AddPut and once here.
            set
            {
                _AddPut(value, false);
            	Post(true, false, true);
            }
        }
        public TContRc AllOrg => GetAll(this, true);

	} //end class ContentTable
} //end namespace AlneNix

/*
 * Reads and writes rows of the management settings table as TMngeRc records, with the same two
 * routes as ContentTable. Field posting goes through the record editor, and SQL for Insert and
 * Delete runs through ManagementLibraryField against AppGlobals.MngeTbl. Construction first runs
 * the base constructor, which binds AppGlobals.CL, and then TMngeDataSet swaps in the SettingStore
 * for DbControl and tName. The TContRc overloads from ContentTable stay callable and still write
 * through ContentLibrary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NonMailNet;

namespace AlneNix
{
	// 設定テーブル用の RecordEditor
    public class ManagementTable : ContentTable
    {
		/*===============================================================================================================
		  コンストラクタ
		=============================================================================================================== */
        public SettingStore ManagementLibraryField;

        /// <summary>
        /// The implicit ContentTable() call runs first and binds AppGlobals.CL; TMngeDataSet then
        /// replaces DbControl and tName, but ContentLibrary keeps AppGlobals.CL.
        /// </summary>
        public ManagementTable(SettingStore MngeLib)
        {
            TMngeDataSet(MngeLib);
        }

        public void TMngeDataSet(SettingStore MngeLib)
        {
            // Points DbControl at the management library and the table name at its Mnge schema table.
            SetDBCtrl(MngeLib);
            // Insert, Delete and _AddPut all call through this field, so it must be set before
            // they run.
            ManagementLibraryField = MngeLib;
            // When DbControl or teigi is null, tName keeps the Cont schema table set by the base
            // constructor.
            if (DbControl != null && DbControl.teigi != null)
            {
                tName = DbControl.teigi.Mnge.SchmTbl;
            }
        }

		/*===============================================================================================================
         全般業務メソッド
        =============================================================================================================== */
        public bool Add(TMngeRc rc)
        {
            //現在テーブル構造
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppGlobals.MngeTbl + " where 1=2");
            AppGlobals.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TMngeData");
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(31791));
            return _AddPut(rc, true);
        }
        /// <summary>
        /// Loads the column layout from AppGlobals.MngeTbl only when none is loaded yet, then posts
        /// as a new row.
        /// </summary>
        public bool AddSumi(TMngeRc rc)
        {
            //現在テーブル構造
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppGlobals.MngeTbl + " where 1=2");
            return _AddPut(rc, true);
        }
        public bool Put(TMngeRc rc)
        {
            return _AddPut(rc, false);
        }
        /// <summary>
        /// Same explicit column list as ContentTable.Insert, written through ManagementLibraryField
        /// to AppGlobals.MngeTbl.
        /// </summary>
        public bool Insert(TMngeRc rc)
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
			// This uses the TodayInputDate(false, true) overload, while _AddPut uses the
			// parameterless one.
			FStr += ",INPUTDATE"; VStr += "," + ManagementLibraryField.TodayInputDate(false, true).ToString();
			FStr += ",INPUTUSER"; VStr += "," + DbControl.MojiIns(AppGlobals.MyUserID);

			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
            return 1 <= ManagementLibraryField.ExeSQLNoCheck("insert into " + AppGlobals.MngeTbl +
                                         " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }

        /// <summary>
        /// Deletes by USERID, SECTION, ENTRY and CKEY, without GROUPLEVEL, so rows of every group
        /// level match. Returns true when one or more rows go.
        /// </summary>
        public bool Delete(TMngeRc rc)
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

			// The where clause uses FStr with its leading " and " stripped.
			FStr = FStr.Remove(0, 5);
			return (1 <= ManagementLibraryField.ExeSQLNoCheck("delete from " + AppGlobals.MngeTbl + " where " + FStr));
        }

        /// <summary>
        /// It has the same parameters as ContentTable.GetAll, so it hides that method. A call
        /// through ManagementTable returns a TMngeRc, and a call through ContentTable returns a
        /// TContRc.
        /// </summary>
        public static TMngeRc GetAll(RecordEditor ad, bool Org)
        {
            TMngeRc rc = new TMngeRc();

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
        /// Private, so it is separate from ContentTable's _AddPut. It follows the same flow: set
        /// AddMode, copy fields, stamp the date and user, post when adding or when AutoCommit is
        /// on, then clear AddMode.
        /// </summary>
        private bool _AddPut(TMngeRc rc, bool _AddMode)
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
			InputDate	= ManagementLibraryField.TodayInputDate();
			InputUser 	= AppGlobals.MyUserID;

            if ((AutoCommit || _AddMode) == true) Post(true, false, true);

            AddMode = false;
            return true;
        }

        /// <summary>
        /// Hides ContentTable.All. Through a ContentTable reference the TContRc version runs
        /// instead, and like that version the setter posts a second time when AutoCommit is on.
        /// </summary>
        public TMngeRc All
        {
            get => GetAll(this, false);
            set
            {
                _AddPut(value, false);
            	Post(true, false, true);
            }
        }
        public TMngeRc AllOrg => GetAll(this, true);

	} //end class ManagementTable
} //end namespace AlneNix

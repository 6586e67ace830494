/*
 * Maps rows of the table named by AppStartup.LoadTbl to and from TLoadRc records, on top of the
 * DataRowEditor row buffer. Add_or_Put copies a record into the current row and stamps the input
 * date and user. It posts when adding or when AutoCommit is on. Put, Add, AddSumi and the All
 * setter all go through it. Insert skips the row buffer and runs a hand-built insert statement,
 * first writing an input history entry through a second, scratch instance. GetAll reads a record
 * back from any editor, with All and AllOrg differing only in the Org flag they pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    ///----------------------------------
    /// <summary>
    /// TLoad の Dataset i製品待機ファイルを読み込み用）
    /// </summary>
    ///----------------------------------
    public class LoadTable : DataRowEditor
    {
        /// <summary>
        /// Each constructor sets tName before calling SetDefValInTeigi, so that call runs with the
        /// load table name already in place. The overloads differ only in whether DbControl is
        /// supplied and whether the AutoCommit flag goes to the base constructor.
        /// </summary>
        public LoadTable()
        {
            tName = AppStartup.LoadTbl;
            SetDefValInTeigi();
        }
        public LoadTable(SqlBuilder _DBL)
        {
            // DbControl is assigned before SetDefValInTeigi runs, and Insert later builds its SQL
            // through this same SqlBuilder.
            DbControl = _DBL;
            tName = AppStartup.LoadTbl;
            SetDefValInTeigi();
        }
        public LoadTable(Boolean _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.LoadTbl;
            SetDefValInTeigi();
        }
        public LoadTable(SqlBuilder _DBL,Boolean _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.LoadTbl;
            SetDefValInTeigi();
        }

        ///***************************************
        ///<summary>
        /// Add
        /// ・同期ﾀｸﾞは、チェックしない
        ///</summary>
        ///***************************************
        public Boolean Add(TLoadRc rc)
        {
            // When the buffer has no columns yet, a query whose condition 1=2 can never hold loads
            // the column layout with zero rows. The properties set in Add_or_Put then have columns
            // to write into.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.LoadTbl + " where 1=2");

            // This is the only difference from AddSumi. Message 31790 with the tag TLoadData goes
            // to AppStartup.Err.ExitEmg, and message 31791 goes to AppStartup.Ui.MsgS, before the
            // record is written.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TLoadData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Add_or_Put(rc, true);
        }
        public Boolean AddSumi(TLoadRc rc)
        {
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.LoadTbl + " where 1=2");

            // addMode is true, so Add_or_Put posts at once whatever AutoCommit is.
            return Add_or_Put(rc, true);
        }

        ///***************************************
        ///<summary>
        /// Put
        ///</summary>
        ///***************************************
        public Boolean Put(TLoadRc rc)
        {
            // addMode is false, so the values stay in the current row unposted unless AutoCommit
            // is set; otherwise the caller must call Post.
            return Add_or_Put(rc, false);
        }
        ///***************************************
        ///<summary>
        /// Insert
        ///</summary>
        ///***************************************
        public Boolean Insert(TLoadRc rc)
        {
            // FStr and VStr are built in step. Each column name and its value are appended
            // together, each with a leading comma, so the nth name always lines up with the nth
            // value.
            FStr = "";
            VStr = "";

            FStr += ",VORDER";
            VStr += "," + DbControl.QuoteValue(rc.VOrder);
            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",CCODE";
            VStr += "," + DbControl.QuoteValue(rc.CCode);
            FStr += ",CUST";
            VStr += "," + DbControl.QuoteValue(rc.Cust);
            FStr += ",NOUBA";
            VStr += "," + DbControl.QuoteValue(rc.Nouba);
            FStr += ",HOKAN";
            VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",SORDER";
            VStr += "," + DbControl.QuoteValue(rc.SOrder);
            FStr += ",SEDA";
            // Numeric members such as SEda, Bun, KVol and Weight are appended in their default
            // string form without quoting. Text members go through DbControl.QuoteValue.
            VStr += "," + rc.SEda;
            FStr += ",BUN";
            VStr += "," + rc.Bun;
            FStr += ",FDATE";
            VStr += "," + DbControl.QuoteValue(rc.FDate);
            FStr += ",KVOL";
            VStr += "," + rc.KVol;
            FStr += ",LOTS";
            VStr += "," + rc.LotS;
            FStr += ",PVOL";
            VStr += "," + rc.PVol;
            FStr += ",BARA";
            VStr += "," + rc.Bara;
            FStr += ",VOLUME";
            VStr += "," + rc.Volume;
            FStr += ",WEIGHT";
            VStr += "," + rc.Weight;
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",INPUTDATE";
            // The input date comes from LL_DBLib.TodayInputDate, quoted by hand, and the user from
            // AppGlobals.MyUserID. The record's own InputDate and InputUser are ignored.
            VStr += ",'" + LL_DBLib.TodayInputDate(false) + "'";
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // Dropping the first character removes the leading comma, so ",VORDER,CODE" becomes
            // "VORDER,CODE".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // The history entry is written before the insert runs, so it exists even when the
            // insert then affects no rows.
            InputRireki(false, rc);

            // True when ExeSQLNoCheck returns 1 or more, false for 0 or less.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        ///***************************************
        ///<summary>
        ///  InputRireki() 	入力履歴
        ///</summary>
        ///***************************************
        void InputRireki(Boolean flag, TLoadRc record)
        {
            // A separate LoadTable, built with the default constructor, serves as a scratch
            // buffer. GetNoData, AddRow and Put fill one row of it with the record, leaving this
            // instance's current row untouched.
            LoadTable bf = new LoadTable();
            bf.GetNoData();
            bf.AddRow();
            bf.Put(record);
            // The user field list is built from the scratch buffer only while it is empty, then
            // reused by later calls on this instance.
            if (UserfldList.Count == 0) MakeUserFldList(bf);
            UserFldInsertStr(flag, bf);  //rc有
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public static TLoadRc GetAll(DataRowEditor ad, Boolean Org)
        {
            // Org is passed unchanged to every getter. Text columns use GetStr; SEDA, BUN and PVOL
            // use GetInt; the quantity columns and INPUTDATE use GetDcm.
            TLoadRc rc = new TLoadRc();
            rc.VOrder = ad.GetStr("VORDER", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.CCode = ad.GetStr("CCODE", Org);
            rc.Cust = ad.GetStr("CUST", Org);
            rc.Nouba = ad.GetStr("NOUBA", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.SOrder = ad.GetStr("SORDER", Org);
            rc.SEda = ad.GetInt("SEDA", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            rc.FDate = ad.GetStr("FDATE", Org);
            rc.KVol = ad.GetDcm("KVOL", Org);
            rc.LotS = ad.GetDcm("LOTS", Org);
            rc.PVol = ad.GetInt("PVOL", Org);
            rc.Bara = ad.GetDcm("BARA", Org);
            rc.Volume = ad.GetDcm("VOLUME", Org);
            rc.Weight = ad.GetDcm("WEIGHT", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);
            return rc;
        }

        ///***************************************
        ///<summary>
        /// Add_or_Put
        ///</summary>
        ///***************************************
        Boolean Add_or_Put(TLoadRc record, Boolean addMode)
        {
            // AddMode has to be set before the property assignments and before Post. Post runs
            // only when AutoCommit is on or when adding.
            AddMode = addMode;
            VOrder = record.VOrder;
            Code = record.Code;
            CCode = record.CCode;
            Cust = record.Cust;
            Nouba = record.Nouba;
            Hokan = record.Hokan;
            SOrder = record.SOrder;
            // Record members map onto differently named row properties: SEda to SlipNumber, Bun to
            // Portion, KVol to KeyVolume and PVol to PackedVolume.
            SlipNumber = record.SEda;
            Portion = record.Bun;
            FDate = record.FDate;
            KeyVolume = record.KVol;
            LotS = record.LotS;
            PackedVolume = record.PVol;
            Bara = record.Bara;
            Volume = record.Volume;
            Weight = record.Weight;
            Note = record.Note;
            SysNote = record.SysNote;
            // Input date and user are always re-stamped from today and the current user,
            // overwriting whatever the record carried.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            if (AutoCommit || (addMode == true)) Post();
            AddMode = false;      //Post()後   Add_or_Put() modにしないと、Post()でUpdateで落ちる
            // Always returns true, whatever Post did.
            return true;
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public TLoadRc All
        {
            set //Put()
            {
                // The setter writes with addMode false and then posts unconditionally, so
                // assigning All saves the row even without AutoCommit.
                Add_or_Put(value, false);
                Post();            	//Put()の場合は､Post()必要
            }
            get      //All
            {
                // Each read builds a new record from the current row, so editing the returned
                // record does not change the row until it is assigned back.
                return GetAll(this, false);
            }
        }
        ///***************************************
        ///<summary>
        /// All_Org
        ///</summary>
        ///***************************************
        public TLoadRc AllOrg
        {
            get
            {
                // Same as the All getter, but with Org set to true.
                return GetAll(this, true);
            }
        }
    }
}

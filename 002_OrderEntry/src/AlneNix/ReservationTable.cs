/*
 * Maps rows of the table named by AppStartup.RsrvTbl to and from ReservationRecord records through
 * the DataRowEditor row buffer. Buffered writes go through Add_or_Put, which copies every member
 * into a row property, stamps the input date and user, and posts when adding or when AutoCommit is
 * on. Insert is a separate path: it writes an input history entry through a scratch
 * ReservationTable and then executes a raw insert built from parallel column and value strings.
 * GetAll turns the current row back into a record and serves both All and AllOrg.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    ///----------------------------------
    /// <summary>
    /// TRsrv の Dataset
    /// </summary>
    ///----------------------------------
    public class ReservationTable : DataRowEditor
    {
        /// <summary>
        /// Every overload assigns tName before SetDefValInTeigi. Only the SqlBuilder overloads set
        /// DbControl, and only the AutoCommit overloads pass that flag to the base constructor.
        /// </summary>
        public ReservationTable()
        {
            tName = AppStartup.RsrvTbl;
            SetDefValInTeigi();
        }
        public ReservationTable(SqlBuilder _DBL)
        {
            // The supplied SqlBuilder is stored before SetDefValInTeigi; Insert's QuoteValue calls
            // and statement execution all go through it.
            DbControl = _DBL;
            tName = AppStartup.RsrvTbl;
            SetDefValInTeigi();
        }
        public ReservationTable(Boolean _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.RsrvTbl;
            SetDefValInTeigi();
        }
        public ReservationTable(SqlBuilder _DBL,Boolean _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.RsrvTbl;
            SetDefValInTeigi();
        }

        ///***************************************
        ///<summary>
        /// Add
        /// ・同期ﾀｸﾞは、チェックしない
        ///</summary>
        ///***************************************
        public Boolean Add(ReservationRecord rc)
        {
            // The 1=2 condition is never true, so the query returns the table's columns and no
            // rows. It runs only while the buffer has no columns, giving Add_or_Put a schema to
            // write into.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.RsrvTbl + " where 1=2");

            // Add adds two message calls that AddSumi lacks: 31790 tagged TRsrvData to
            // AppStartup.Err.ExitEmg, then 31791 to AppStartup.Ui.MsgS.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TRsrvData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Add_or_Put(rc, true);
        }
        public Boolean AddSumi(ReservationRecord rc)
        {
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.RsrvTbl + " where 1=2");

            // Passing true makes Add_or_Put post right away, independent of AutoCommit.
            return Add_or_Put(rc, true);
        }

        ///***************************************
        ///<summary>
        /// Put
        ///</summary>
        ///***************************************
        public Boolean Put(ReservationRecord rc)
        {
            // With addMode false the row is posted here only under AutoCommit; without it, nothing
            // reaches the database until Post is called.
            return Add_or_Put(rc, false);
        }
        ///***************************************
        ///<summary>
        /// Insert
        ///</summary>
        ///***************************************
        public Boolean Insert(ReservationRecord rc)
        {
            // Both strings are reset because they are members reused across calls. Each column
            // name is appended to FStr together with its value to VStr, keeping the two lists the
            // same length and order.
            FStr = "";
            VStr = "";

            FStr += ",SID";
            // SID and RID are appended unquoted as numbers. The order of columns here differs from
            // GetAll's, which is harmless because names and values stay paired.
            VStr += "," + rc.SID;
            FStr += ",RID";
            VStr += "," + rc.RID;
            FStr += ",SORDER";
            VStr += "," + DbControl.QuoteValue(rc.SOrder);
            FStr += ",SEDA";
            VStr += "," + rc.SEda;
            FStr += ",BUN";
            VStr += "," + rc.Bun;
            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",NEWCODE";
            VStr += "," + DbControl.QuoteValue(rc.NewCode);
            FStr += ",OYA";
            VStr += "," + DbControl.QuoteValue(rc.Oya);
            FStr += ",OYACODE";
            VStr += "," + DbControl.QuoteValue(rc.OyaCode);
            FStr += ",KVOL";
            VStr += "," + rc.KVol;
            FStr += ",PDATE";
            // All eight date columns, PDATE through JDATE, are stored as text and quoted through
            // QuoteValue, not formatted as dates.
            VStr += "," + DbControl.QuoteValue(rc.PDate);
            FStr += ",NDATE";
            VStr += "," + DbControl.QuoteValue(rc.NDate);
            FStr += ",HDATE";
            VStr += "," + DbControl.QuoteValue(rc.HDate);
            FStr += ",TDATE";
            VStr += "," + DbControl.QuoteValue(rc.TDate);
            FStr += ",IDATE";
            VStr += "," + DbControl.QuoteValue(rc.IDate);
            FStr += ",YDATE";
            VStr += "," + DbControl.QuoteValue(rc.YDate);
            FStr += ",DDATE";
            VStr += "," + DbControl.QuoteValue(rc.DDate);
            FStr += ",JDATE";
            VStr += "," + DbControl.QuoteValue(rc.JDate);
            FStr += ",PRICE";
            // PRICE, TAXRATE and VEDA are written in their default string form, without quoting.
            VStr += "," + rc.Price;
            FStr += ",TAXRATE";
            VStr += "," + rc.TaxRate;
            FStr += ",REV";
            VStr += "," + DbControl.QuoteValue(rc.Rev);
            FStr += ",OPT";
            VStr += "," + DbControl.QuoteValue(rc.Opt);
            FStr += ",VORDER";
            VStr += "," + DbControl.QuoteValue(rc.VOrder);
            FStr += ",VEDA";
            VStr += "," + rc.VEda;
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",INPUTDATE";
            // INPUTDATE and INPUTUSER come from today's date and AppGlobals.MyUserID, never from
            // the record.
            VStr += ",'" + LL_DBLib.TodayInputDate(false) + "'";
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // Each list began with a comma, so removing character 0 leaves a clean list, for
            // example ",SID,RID" becomes "SID,RID".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // History is recorded before the insert executes, so a failed insert still leaves the
            // history entry behind.
            InputRireki(false, rc);

            // The statement joins tName, the column list and the value list with line breaks; a
            // result of 1 or more counts as success.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        ///***************************************
        ///<summary>
        ///  InputRireki() 	入力履歴
        ///</summary>
        ///***************************************
        void InputRireki(Boolean flag, ReservationRecord record)
        {
            // The scratch instance uses the default constructor, so it carries neither this
            // instance's DbControl nor its AutoCommit argument. GetNoData and AddRow give it an
            // empty row that Put fills from the record.
            ReservationTable bf = new ReservationTable();
            bf.GetNoData();
            bf.AddRow();
            bf.Put(record);
            // The user field list is cached on this instance after the first build, so later calls
            // skip MakeUserFldList.
            if (UserfldList.Count == 0) MakeUserFldList(bf);
            UserFldInsertStr(flag, bf);  //rc有
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public static ReservationRecord GetAll(DataRowEditor ad, Boolean Org)
        {
            ReservationRecord rc = new ReservationRecord();
            // RID, SID, SEDA, BUN and VEDA are read as integers; KVOL, PRICE, TAXRATE and
            // INPUTDATE as decimals; the rest as strings. Org is forwarded to each getter.
            rc.RID = ad.GetInt("RID", Org);
            rc.SID = ad.GetInt("SID", Org);
            rc.SOrder = ad.GetStr("SORDER", Org);
            rc.SEda = ad.GetInt("SEDA", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.NewCode = ad.GetStr("NEWCODE", Org);
            rc.Oya = ad.GetStr("OYA", Org);
            rc.OyaCode = ad.GetStr("OYACODE", Org);
            rc.KVol = ad.GetDcm("KVOL", Org);
            rc.PDate = ad.GetStr("PDATE", Org);
            rc.NDate = ad.GetStr("NDATE", Org);
            rc.HDate = ad.GetStr("HDATE", Org);
            rc.TDate = ad.GetStr("TDATE", Org);
            rc.IDate = ad.GetStr("IDATE", Org);
            rc.YDate = ad.GetStr("YDATE", Org);
            rc.DDate = ad.GetStr("DDATE", Org);
            rc.JDate = ad.GetStr("JDATE", Org);
            rc.Price = ad.GetDcm("PRICE", Org);
            rc.TaxRate = ad.GetDcm("TAXRATE", Org);
            rc.Rev = ad.GetStr("REV", Org);
            rc.Opt = ad.GetStr("OPT", Org);
            rc.VOrder = ad.GetStr("VORDER", Org);
            rc.VEda = ad.GetInt("VEDA", Org);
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
        Boolean Add_or_Put(ReservationRecord record, Boolean addMode)
        {
            // AddMode is set first so the property writes and any Post in this call are treated as
            // an add when addMode is true.
            AddMode = addMode;
            // Several members map to renamed properties: RID to RecordId, SID to StoreId, SEda to
            // SlipNumber, Bun to Portion, KVol to KeyVolume, Rev to Revision and VEda to
            // VehicleEdaDays.
            RecordId = record.RID;
            StoreId = record.SID;
            SOrder = record.SOrder;
            SlipNumber = record.SEda;
            Portion = record.Bun;
            Code = record.Code;
            NewCode = record.NewCode;
            Oya = record.Oya;
            OyaCode = record.OyaCode;
            KeyVolume = record.KVol;
            PDate = record.PDate;
            NDate = record.NDate;
            HDate = record.HDate;
            TDate = record.TDate;
            IDate = record.IDate;
            YDate = record.YDate;
            DDate = record.DDate;
            JDate = record.JDate;
            Price = record.Price;
            TaxRate = record.TaxRate;
            Revision = record.Rev;
            Opt = record.Opt;
            VOrder = record.VOrder;
            VehicleEdaDays = record.VEda;
            Note = record.Note;
            SysNote = record.SysNote;
            // The stamped date and user replace the record's InputDate and InputUser on every
            // write.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            // Posting happens here only for adds or under AutoCommit; a Put without AutoCommit
            // leaves the change in the buffer.
            if (AutoCommit || (addMode == true)) Post();
            AddMode = false; //Post()後   Add_or_Put() modにしないと、Post()でUpdateで落ちる
            // The result is always true and says nothing about whether Post succeeded.
            return true;
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public ReservationRecord All
        {
            set //Put()
            {
                // Unlike Put, the setter always follows with Post, so assigning All persists the
                // row even when AutoCommit is off.
                Add_or_Put(value, false);
                Post();            	//Put()の場合は､Post()必要
            }
            get      //All
            {
                // Returns a new record read from the current row with Org false; it is a copy, not
                // a live view.
                return GetAll(this, false);
            }
        }
        ///***************************************
        ///<summary>
        /// All_Org
        ///</summary>
        ///***************************************
        public ReservationRecord AllOrg
        {
            get
            {
                // Identical to the All getter except that Org is true.
                return GetAll(this, true);
            }
        }
    }
}

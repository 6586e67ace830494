/*
 * Maps rows of the table named by AppStartup.SrvcTbl to and from ServiceRecord records using the
 * DataRowEditor row buffer. Add, AddSumi, Put and the All setter route through Add_or_Put, which
 * fills the current row, stamps the input date and user, and posts for adds or under AutoCommit.
 * Insert writes an input history entry via a scratch ServiceTable and then runs a raw insert built
 * from paired column and value strings. GetAll reads any editor's row back into a record and backs
 * both All and AllOrg.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    ///----------------------------------
    /// <summary>
    /// TSrv の Dataset
    /// </summary>
    ///----------------------------------
    public class ServiceTable : DataRowEditor
    {
        /// <summary>
        /// tName is set before SetDefValInTeigi in every overload. The SqlBuilder overloads also
        /// set DbControl first, and the Boolean overloads hand AutoCommit to the base constructor.
        /// </summary>
        public ServiceTable()
        {
            tName = AppStartup.SrvcTbl;
            SetDefValInTeigi();
        }
        public ServiceTable(SqlBuilder _DBL)
        {
            // DbControl is what Insert uses for quoting and for executing its statement, so this
            // overload decides which SqlBuilder does that work.
            DbControl = _DBL;
            tName = AppStartup.SrvcTbl;
            SetDefValInTeigi();
        }
        public ServiceTable(Boolean _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.SrvcTbl;
            SetDefValInTeigi();
        }
        public ServiceTable(SqlBuilder _DBL,Boolean _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.SrvcTbl;
            SetDefValInTeigi();
        }

        ///***************************************
        ///<summary>
        /// Add
        /// ・同期ﾀｸﾞは、チェックしない
        ///</summary>
        ///***************************************
        public Boolean Add(ServiceRecord rc)
        {
            // A buffer with no columns is first given the table's layout through a 1=2 query,
            // which matches no rows.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.SrvcTbl + " where 1=2");

            // These two calls, 31790 with the tag TSrvcData to AppStartup.Err.ExitEmg and then
            // 31791 to AppStartup.Ui.MsgS, are what set Add apart from AddSumi.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSrvcData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Add_or_Put(rc, true);
        }
        public Boolean AddSumi(ServiceRecord rc)
        {
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.SrvcTbl + " where 1=2");

            // AddSumi posts immediately because addMode is true.
            return Add_or_Put(rc, true);
        }

        ///***************************************
        ///<summary>
        /// Put
        ///</summary>
        ///***************************************
        public Boolean Put(ServiceRecord rc)
        {
            // Put posts only when AutoCommit is on; otherwise the caller or the All setter must
            // call Post.
            return Add_or_Put(rc, false);
        }
        ///***************************************
        ///<summary>
        /// Insert
        ///</summary>
        ///***************************************
        public Boolean Insert(ServiceRecord rc)
        {
            // The two members are cleared, then filled in matching order so each column lines up
            // with its value.
            FStr = "";
            VStr = "";

            FStr += ",SID";
            // SID, SEDA, BUN, JITU0 and BEDA go in as bare numbers; every text and date member is
            // quoted through QuoteValue.
            VStr += "," + rc.SID;
            FStr += ",SORDER";
            VStr += "," + DbControl.QuoteValue(rc.SOrder);
            FStr += ",SEDA";
            VStr += "," + rc.SEda;
            FStr += ",BUN";
            VStr += "," + rc.Bun;
            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",CDATE";
            // CDATE, FDATE, HDATE and ODATE are passed as strings, like every other text column.
            VStr += "," + DbControl.QuoteValue(rc.CDate);
            FStr += ",CCODE";
            VStr += "," + DbControl.QuoteValue(rc.CCode);
            FStr += ",CUST";
            VStr += "," + DbControl.QuoteValue(rc.Cust);
            FStr += ",CNTCT";
            VStr += "," + DbControl.QuoteValue(rc.Cntct);
            FStr += ",NOUBA";
            VStr += "," + DbControl.QuoteValue(rc.Nouba);
            FStr += ",FDATE";
            VStr += "," + DbControl.QuoteValue(rc.FDate);
            FStr += ",JITU0";
            VStr += "," + rc.Jitu0;
            FStr += ",SEIBAN";
            VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA";
            VStr += "," + rc.BEda;
            FStr += ",LOTNAME";
            VStr += "," + DbControl.QuoteValue(rc.LotName);
            FStr += ",HDATE";
            VStr += "," + DbControl.QuoteValue(rc.HDate);
            FStr += ",ODATE";
            VStr += "," + DbControl.QuoteValue(rc.ODate);
            FStr += ",OPT";
            VStr += "," + DbControl.QuoteValue(rc.Opt);
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",INPUTDATE";
            // The input stamp uses today's date in single quotes and the current user ID; the
            // record's own input fields are not written.
            VStr += ",'" + LL_DBLib.TodayInputDate(false) + "'";
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // Stripping the first character removes the leading comma from both lists, e.g.
            // ",SID,SORDER" becomes "SID,SORDER".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // The history entry comes first, so it is written whether or not the insert that
            // follows succeeds.
            InputRireki(false, rc);

            // Success means ExeSQLNoCheck returned at least 1.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        ///***************************************
        ///<summary>
        ///  InputRireki() 	入力履歴
        ///</summary>
        ///***************************************
        void InputRireki(Boolean flag, ServiceRecord record)
        {
            // The default-constructed scratch table gets an empty row from GetNoData and AddRow,
            // and Put copies the record into it, so this instance's row is left alone.
            ServiceTable bf = new ServiceTable();
            bf.GetNoData();
            bf.AddRow();
            bf.Put(record);
            // MakeUserFldList runs only on the first call while the list is empty;
            // UserFldInsertStr then uses the scratch buffer with flag false from Insert.
            if (UserfldList.Count == 0) MakeUserFldList(bf);
            UserFldInsertStr(flag, bf);  //rc有
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public static ServiceRecord GetAll(DataRowEditor ad, Boolean Org)
        {
            ServiceRecord rc = new ServiceRecord();
            // Org goes to every getter. SID, SEDA, BUN and BEDA are integers; JITU0 and INPUTDATE
            // are decimals; everything else is read as a string.
            rc.SID = ad.GetInt("SID", Org);
            rc.SOrder = ad.GetStr("SORDER", Org);
            rc.SEda = ad.GetInt("SEDA", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.CDate = ad.GetStr("CDATE", Org);
            rc.CCode = ad.GetStr("CCODE", Org);
            rc.Cust = ad.GetStr("CUST", Org);
            rc.Cntct = ad.GetStr("CNTCT", Org);
            rc.Nouba = ad.GetStr("NOUBA", Org);
            rc.FDate = ad.GetStr("FDATE", Org);
            rc.Jitu0 = ad.GetDcm("JITU0", Org);
            rc.Seiban = ad.GetStr("SEIBAN", Org);
            rc.BEda = ad.GetInt("BEDA", Org);
            rc.LotName = ad.GetStr("LOTNAME", Org);
            rc.HDate = ad.GetStr("HDATE", Org);
            rc.ODate = ad.GetStr("ODATE", Org);
            rc.Opt = ad.GetStr("OPT", Org);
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
        Boolean Add_or_Put(ServiceRecord record, Boolean addMode)
        {
            // AddMode is set before the row is touched so that an add-mode Post in this call
            // inserts the row.
            AddMode = addMode;
            // Renamed mappings: SID to StoreId, SEda to SlipNumber, Bun to Portion, Cntct to
            // ContactPerson and Jitu0 to OriginalUnitPrice.
            StoreId = record.SID;
            SOrder = record.SOrder;
            SlipNumber = record.SEda;
            Portion = record.Bun;
            Code = record.Code;
            CDate = record.CDate;
            CCode = record.CCode;
            Cust = record.Cust;
            ContactPerson = record.Cntct;
            Nouba = record.Nouba;
            FDate = record.FDate;
            OriginalUnitPrice = record.Jitu0;
            Seiban = record.Seiban;
            BEda = record.BEda;
            LotName = record.LotName;
            HDate = record.HDate;
            ODate = record.ODate;
            Opt = record.Opt;
            Note = record.Note;
            SysNote = record.SysNote;
            // Input date and user are overwritten from today and AppGlobals.MyUserID on every
            // call.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            if (AutoCommit || (addMode == true)) Post();
            AddMode = false; //Post()後   Add_or_Put() modにしないと、Post()でUpdateで落ちる
            // Always true, whatever Post did.
            return true;
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public ServiceRecord All
        {
            set //Put()
            {
                // After Add_or_Put the setter calls Post regardless of AutoCommit, so assignment
                // always saves.
                Add_or_Put(value, false);
                Post();            	//Put()の場合は､Post()必要
            }
            get      //All
            {
                // Builds a fresh ServiceRecord from the current row each time it is read.
                return GetAll(this, false);
            }
        }
        ///***************************************
        ///<summary>
        /// All_Org
        ///</summary>
        ///***************************************
        public ServiceRecord AllOrg
        {
            get
            {
                // Reads the same columns as All, with Org set to true.
                return GetAll(this, true);
            }
        }
    }
}

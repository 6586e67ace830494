/*
 * Maps rows of the table named by AppStartup.SPrtTbl to and from SupplyPartRecord records through
 * the DataRowEditor row buffer. Buffered writes funnel into Add_or_Put, which fills the current
 * row, stamps the input date and user, and posts for adds or under AutoCommit. Insert writes an
 * input history entry via a scratch SparePartTable before running a raw insert from paired column
 * and value strings. GetAll reads a row back into a record for All and AllOrg.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    ///----------------------------------
    /// <summary>
    /// TSPrt の Dataset
    /// </summary>
    ///----------------------------------
    public class SparePartTable : DataRowEditor
    {
        /// <summary>
        /// tName is always set before SetDefValInTeigi; the other overloads add a DbControl, an
        /// AutoCommit flag for the base, or both.
        /// </summary>
        public SparePartTable()
        {
            tName = AppStartup.SPrtTbl;
            SetDefValInTeigi();
        }
        public SparePartTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.SPrtTbl;
            SetDefValInTeigi();
        }
        public SparePartTable(Boolean _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.SPrtTbl;
            SetDefValInTeigi();
        }
        public SparePartTable(SqlBuilder _DBL,Boolean _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.SPrtTbl;
            SetDefValInTeigi();
        }

        ///***************************************
        ///<summary>
        /// Add
        /// ・同期ﾀｸﾞは、チェックしない
        ///</summary>
        ///***************************************
        public Boolean Add(SupplyPartRecord rc)
        {
            // Loading the schema with a 1=2 query gives an empty buffer its columns without
            // fetching any rows.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.SPrtTbl + " where 1=2");

            // Add makes two calls AddSumi does not: 31790 tagged TSPrtData to
            // AppStartup.Err.ExitEmg, then 31791 to AppStartup.Ui.MsgS.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSPrtData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Add_or_Put(rc, true);
        }
        public Boolean AddSumi(SupplyPartRecord rc)
        {
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.SPrtTbl + " where 1=2");

            // addMode true makes Add_or_Put post straight away.
            return Add_or_Put(rc, true);
        }

        ///***************************************
        ///<summary>
        /// Put
        ///</summary>
        ///***************************************
        public Boolean Put(SupplyPartRecord rc)
        {
            // Without AutoCommit the row is left unposted until Post is called.
            return Add_or_Put(rc, false);
        }

        ///***************************************
        ///<summary>
        /// Insert
        ///</summary>
        ///***************************************
        public Boolean Insert(SupplyPartRecord rc)
        {
            // The column and value lists are rebuilt from empty, one pair per column in the same
            // order.
            FStr = "";
            VStr = "";

            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",NEWCODE";
            VStr += "," + DbControl.QuoteValue(rc.NewCode);
            FStr += ",OYA";
            VStr += "," + DbControl.QuoteValue(rc.Oya);
            FStr += ",TAIYOU";
            // TAIYOU, TEHAILEAD, PRICE, HPRICE and TAXRATE are written unquoted; CODE, NEWCODE,
            // OYA, TDATE and the notes go through QuoteValue.
            VStr += "," + rc.Taiyou;
            FStr += ",TEHAILEAD";
            VStr += "," + rc.TehaiLead;
            FStr += ",PRICE";
            VStr += "," + rc.Price;
            FStr += ",HPRICE";
            VStr += "," + rc.HPrice;
            FStr += ",TAXRATE";
            VStr += "," + rc.TaxRate;
            FStr += ",TDATE";
            VStr += "," + DbControl.QuoteValue(rc.TDate);
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",INPUTDATE";
            // INPUTDATE and INPUTUSER always come from today and AppGlobals.MyUserID, not from the
            // record.
            VStr += ",'" + LL_DBLib.TodayInputDate(false) + "'";
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // Removing the first character of each list drops its leading comma, e.g.
            // ",CODE,NEWCODE" becomes "CODE,NEWCODE".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // The history entry is written before the insert, so it stays even if the insert
            // affects no rows.
            InputRireki(false, rc);

            // Returns true once ExeSQLNoCheck reports 1 or more.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        ///***************************************
        ///<summary>
        ///  InputRireki() 	入力履歴
        ///</summary>
        ///***************************************
        void InputRireki(Boolean flag, SupplyPartRecord record)
        {
            // A default-constructed SparePartTable takes the record through GetNoData, AddRow and
            // Put, keeping this instance's row untouched.
            SparePartTable bf = new SparePartTable();
            bf.GetNoData();
            bf.AddRow();
            bf.Put(record);
            // The user field list is built once, from the first scratch buffer, and then reused.
            if (UserfldList.Count == 0) MakeUserFldList(bf);
            UserFldInsertStr(flag, bf);  //rc有
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public static SupplyPartRecord GetAll(DataRowEditor ad, Boolean Org)
        {
            SupplyPartRecord rc = new SupplyPartRecord();
            // TAIYOU, TEHAILEAD, PRICE, HPRICE and TAXRATE are all read with GetInt, and INPUTDATE
            // with GetDcm; Org goes to every getter.
            rc.Code = ad.GetStr("CODE", Org);
            rc.NewCode = ad.GetStr("NEWCODE", Org);
            rc.Oya = ad.GetStr("OYA", Org);
            rc.Taiyou = ad.GetInt("TAIYOU", Org);
            rc.TehaiLead = ad.GetInt("TEHAILEAD", Org);
            rc.Price = ad.GetInt("PRICE", Org);
            rc.HPrice = ad.GetInt("HPRICE", Org);
            rc.TaxRate = ad.GetInt("TAXRATE", Org);
            rc.TDate = ad.GetStr("TDATE", Org);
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
        Boolean Add_or_Put(SupplyPartRecord record, Boolean addMode)
        {
            // AddMode is set first so that an add-mode Post in this call inserts the row.
            AddMode = addMode;
            Code = record.Code;
            NewCode = record.NewCode;
            Oya = record.Oya;
            // Taiyou lands in the property TaiyouCode; the other members keep their names.
            TaiyouCode = record.Taiyou;
            TehaiLead = record.TehaiLead;
            Price = record.Price;
            HPrice = record.HPrice;
            TaxRate = record.TaxRate;
            TDate = record.TDate;
            Note = record.Note;
            SysNote = record.SysNote;
            // The input date and user are re-stamped on every call, replacing the record's values.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            if (AutoCommit || (addMode == true)) Post();
            AddMode = false; //Post()後   Add_or_Put() modにしないと、Post()でUpdateで落ちる
            // The return value is always true.
            return true;
        }
        ///***************************************
        ///<summary>
        /// All
        ///</summary>
        ///***************************************
        public SupplyPartRecord All
        {
            set //Put()
            {
                // The setter always calls Post after Add_or_Put, so assigning All saves even
                // without AutoCommit.
                Add_or_Put(value, false);
                Post();            	//Put()の場合は､Post()必要
            }
            get      //All
            {
                // Returns a new record copied from the current row with Org false.
                return GetAll(this, false);
            }
        }
        ///***************************************
        ///<summary>
        /// All_Org
        ///</summary>
        ///***************************************
        public SupplyPartRecord AllOrg
        {
            get
            {
                // Same as the All getter but with Org true.
                return GetAll(this, true);
            }
        }
    }
}

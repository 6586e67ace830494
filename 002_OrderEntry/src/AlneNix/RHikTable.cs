/*
 * Four table wrappers, each derived from DataRowEditor and bound to one table name from
 * AppStartup, copy data between a plain record type and the editor's current row. Records come in
 * through Add, AddSumi, Put or the All setter. All of these go through AssignRecord, which copies
 * each field into a row property, stamps today's input date and the current user, and calls Post
 * when auto-commit is on or the row is new. Records go out through the static GetAll, which reads
 * every column as either its current or its original value; All and AllOrg call it on the instance
 * itself. Insert does not touch the row: it builds and runs an insert statement from the record.
 * Three of the classes first run a user-field step on a scratch instance of the same class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OracleClient;

namespace AlneNix
{
    public class RHikTable : DataRowEditor
    {
        /// <summary>
        /// tName is set before SetDefValInTeigi, so the defaults step runs with this table's name;
        /// this constructor leaves DbControl unassigned.
        /// </summary>
        public RHikTable() { tName = AppStartup.RHikTbl; SetDefValInTeigi(); }
        /// <summary>
        /// The given SqlBuilder becomes DbControl, which Insert later uses both to quote values and
        /// to run the statement.
        /// </summary>
        public RHikTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.RHikTbl; SetDefValInTeigi(); }
        /// <summary>
        /// The flag goes to the base constructor; AssignRecord reads AutoCommit to decide whether a
        /// plain Put posts at once.
        /// </summary>
        public RHikTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.RHikTbl; SetDefValInTeigi(); }
        /// <summary>
        /// Combines both options: the caller's SqlBuilder for Insert, and the auto-commit flag for
        /// AssignRecord.
        /// </summary>
        public RHikTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.RHikTbl; SetDefValInTeigi(); }

        #region メソッド

        #region 引数付きのメソッド
        /// <summary>
        /// 新規追加データ
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Add(RHikRecord rc)
        {
            // If no columns are loaded yet, this query fetches the table shape. Its 1=2 condition
            // is false for every row, so it can supply column definitions but no data.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.RHikTbl + " where 1=2"); }
            // ExitEmg receives a translated message with this class's tag appended before any
            // field is assigned. The lines below run only if that call returns.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TRHikData");
            // After the ExitEmg call, a second translated message is shown through Ui.MsgS, still
            // before the record is copied.
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // IsAdd is true, so AssignRecord posts the row whatever AutoCommit holds.
            return AssignRecord(rc, true);
        }
        public bool AddSumi(RHikRecord rc)
        {
            // Same schema-only load as Add, but without the ExitEmg and MsgS calls, so this is the
            // path that assigns without them.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.RHikTbl + " where 1=2"); }
            // The record is assigned as a new row and always posted.
            return AssignRecord(rc, true);
        }

        public bool Put(RHikRecord rc)
        {
            // IsAdd is false, so values land in the current row and are posted only when
            // AutoCommit is true. Example: with AutoCommit false, Put writes the fields and
            // returns true without posting.
            return AssignRecord(rc, false);
        }

        public bool Insert(RHikRecord rc)
        {
            // FStr and VStr are instance members shared by every Insert call, so both are cleared
            // first. Each column then adds ",NAME" to FStr and ",value" to VStr in the same step,
            // so names and values stay matched by position.
            FStr = "";
            VStr = "";
            // String fields go through DbControl.QuoteValue. Numeric fields are written with
            // ToString and no quoting.
            FStr += ",SORDER"; VStr += "," + DbControl.QuoteValue(rc.SOrder);
            FStr += ",SEDA"; VStr += "," + rc.SEda.ToString();
            FStr += ",KVOL"; VStr += "," + rc.KVol.ToString();
            FStr += ",TJITU"; VStr += "," + rc.TJitu.ToString();
            FStr += ",SEIBAN"; VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA"; VStr += "," + rc.BEda.ToString();
            FStr += ",IPORDER"; VStr += "," + DbControl.QuoteValue(rc.IPOrder);
            FStr += ",IEDA"; VStr += "," + rc.IEda.ToString();
            FStr += ",IBUN"; VStr += "," + rc.IBun.ToString();
            FStr += ",FROMPS"; VStr += "," + DbControl.QuoteValue(rc.FromPS);
            FStr += ",PICKVOL"; VStr += "," + rc.PickVol.ToString();
            FStr += ",MOTO"; VStr += "," + DbControl.QuoteValue(rc.Moto);
            FStr += ",REID"; VStr += "," + rc.REID.ToString();
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // The input date is quoted by hand. Both INPUTDATE and INPUTUSER come from today's
            // date and AppGlobals.MyUserID, not from rc.InputDate or rc.InputUser.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Remove(0, 1) drops the leading comma that the first append left behind. Example:
            // ",SORDER,SEDA" becomes "SORDER,SEDA". At least one column is always appended, so the
            // string is never empty here.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // The user-field step runs after both lists are complete and before the statement is
            // executed.
            InputUserfld(false, rc);
            // The result counts as success when ExeSQLNoCheck returns at least 1. Example: 1 gives
            // true, and 0 gives false.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n" + "(" + VStr + ")"));
        }
        private void InputUserfld(bool _OrgToValue, RHikRecord rc)
        {
            // A fresh instance built with the parameterless constructor, so it does not share this
            // instance's DbControl or auto-commit setting. GetNoData and AddRow give it a row, and
            // Put copies rc into it.
            RHikTable ad = new RHikTable();
            ad.GetNoData();
            ad.AddRow();
            ad.Put(rc);
            // UserfldList is built from the scratch instance only while it is empty; later Inserts
            // on this instance reuse the same list.
            if (UserfldList.Count == 0) { MakeUserFldList(ad); }
            // The scratch table holding rc's values and the org flag are passed to
            // UserFldInsertStr.
            UserFldInsertStr(_OrgToValue, ad);
            return;
        }

        static public RHikRecord GetAll(DataRowEditor ad, bool Org)
        {
            // GetAll is static and takes any DataRowEditor, so it can read a row held by another
            // editor. Org true reads original values and false reads current ones. Fields are read
            // by column name, while AssignRecord writes through differently named properties, so
            // the two mappings must be kept in step by hand.
            return new RHikRecord
            {
                SOrder = ad.GetStr("SORDER", Org),
                SEda = ad.GetInt("SEDA", Org),
                KVol = ad.GetDcm("KVOL", Org),
                TJitu = ad.GetDcm("TJITU", Org),
                Seiban = ad.GetStr("SEIBAN", Org),
                BEda = ad.GetInt("BEDA", Org),
                IPOrder = ad.GetStr("IPORDER", Org),
                IEda = ad.GetInt("IEDA", Org),
                IBun = ad.GetInt("IBUN", Org),
                FromPS = ad.GetStr("FROMPS", Org),
                PickVol = ad.GetDcm("PICKVOL", Org),
                Moto = ad.GetStr("MOTO", Org),
                REID = ad.GetInt("REID", Org),
                Note = ad.GetStr("NOTE", Org),
                SysNote = ad.GetStr("SYSNOTE", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }

        private bool AssignRecord(RHikRecord rc, bool IsAdd)
        {
            // AddMode is set before any field is written and cleared after posting, so the flag
            // covers only this one assignment.
            AddMode = IsAdd;
            SOrder = rc.SOrder;
            // Some properties are renamed from their columns: SEda to SlipNumber, KVol to
            // KeyVolume and TJitu to ActualQuantity.
            SlipNumber = rc.SEda;
            KeyVolume = rc.KVol;
            ActualQuantity = rc.TJitu;
            Seiban = rc.Seiban;
            BEda = rc.BEda;
            iPOrder = rc.IPOrder;
            iEda = rc.IEda;
            iBun = rc.IBun;
            fromPS = rc.FromPS;
            PickVol = rc.PickVol;
            Moto = rc.Moto;
            REID = rc.REID;
            Note = rc.Note;
            SysNote = rc.SysNote;
            // Whatever InputDate and InputUser the record carries, the row gets today's input date
            // and the current user ID.
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // The non-short-circuit | on two bools gives the same result as ||. The row posts if
            // either flag is true. Example: Put with AutoCommit false gives false | false, so no
            // post; Add gives true, so it posts.
            if (AutoCommit | IsAdd) { Post(true, false, true); }
            AddMode = false;
            // The method always returns true; any outcome of Post is not passed back.
            return true;
        }
        public RHikRecord All
        {
            // Reads this instance's current values into a new record.
            get { return GetAll(this, false); }
            // The setter assigns and then posts unconditionally. With AutoCommit true, Post
            // therefore runs twice in a row, once inside AssignRecord and once here.
            set { AssignRecord(value, false); Post(true, false, true); }
        }
        public RHikRecord AllOrg
        {
            // Reads the row's original values, the Org=true side of GetAll, with no setter.
            get { return GetAll(this, true); }
        }


        #endregion

        #endregion
    }


    // *************************************************************************************************************************


    public class LnkATable : DataRowEditor
    {
        /// <summary>
        /// Same construction pattern as RHikTable, bound to AppStartup.LnkATbl.
        /// </summary>
        public LnkATable() { tName = AppStartup.LnkATbl; SetDefValInTeigi(); }
        public LnkATable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.LnkATbl; SetDefValInTeigi(); }
        public LnkATable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.LnkATbl; SetDefValInTeigi(); }
        public LnkATable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.LnkATbl; SetDefValInTeigi(); }

        #region メソッド

        #region 引数付きのメソッド


        /// <summary>
        /// 新規追加データ
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Add(ActLinkRecord rc)
        {
            // Loads the column layout only when it is missing, using the same always-false 1=2
            // query.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.LnkATbl + " where 1=2"); }
            // The class tag passed with the translated message here is TLnkAData.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TLnkAData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // IsAdd true: the record is always posted as a new row.
            return AssignRecord(rc, true);
        }
        public bool AddSumi(ActLinkRecord rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.LnkATbl + " where 1=2"); }
            // Schema load then assignment as a new row, without the ExitEmg and MsgS calls.
            return AssignRecord(rc, true);
        }

        public bool Put(ActLinkRecord rc)
        {
            // The row is posted only when AutoCommit is on.
            return AssignRecord(rc, false);
        }

        public bool Insert(ActLinkRecord rc)
        {
            // Both lists are cleared because they are instance members kept from any earlier
            // Insert.
            FStr = "";
            VStr = "";
            FStr += ",SORDER"; VStr += "," + DbControl.QuoteValue(rc.SOrder);
            FStr += ",SEDA"; VStr += "," + rc.SEda.ToString();
            // BUN and the two price columns are numeric and written unquoted; text columns go
            // through QuoteValue.
            FStr += ",BUN"; VStr += "," + rc.Bun.ToString();
            FStr += ",JITU"; VStr += "," + rc.Jitu.ToString();
            FStr += ",JITU0"; VStr += "," + rc.Jitu0.ToString();
            FStr += ",IPORDER"; VStr += "," + DbControl.QuoteValue(rc.IPOrder);
            FStr += ",IEDA"; VStr += "," + rc.IEda.ToString();
            FStr += ",IBUN"; VStr += "," + rc.IBun.ToString();
            FStr += ",FROMPS"; VStr += "," + DbControl.QuoteValue(rc.FromPS);
            FStr += ",LOTNAME"; VStr += "," + DbControl.QuoteValue(rc.LotName);
            FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",REID"; VStr += "," + rc.REID.ToString();
            FStr += ",RAID"; VStr += "," + rc.RAID.ToString();
            // Date and user are stamped here, not taken from rc.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Strips the leading comma from both lists, which stay the same length in entries.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // The user-field step on a scratch LnkATable runs before execution.
            InputUserfld(false, rc);
            // True when at least one row is reported.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n" + "(" + VStr + ")"));
        }
        private void InputUserfld(bool _OrgToValue, ActLinkRecord rc)
        {
            // The scratch instance uses the parameterless constructor. Put copies rc into its new
            // row before the user-field list is built from it.
            LnkATable ad = new LnkATable();
            ad.GetNoData();
            ad.AddRow();
            ad.Put(rc);
            // The list is built once per instance, the first time it is empty.
            if (UserfldList.Count == 0) { MakeUserFldList(ad); }
            UserFldInsertStr(_OrgToValue, ad);
            return;
        }

        /// <summary>
        /// Static reader; Org selects original or current values for every column.
        /// </summary>
        static public ActLinkRecord GetAll(DataRowEditor ad, bool Org)
        {
            return new ActLinkRecord
            {
                SOrder = ad.GetStr("SORDER", Org),
                SEda = ad.GetInt("SEDA", Org),
                Bun = ad.GetInt("BUN", Org),
                Jitu = ad.GetDcm("JITU", Org),
                Jitu0 = ad.GetDcm("JITU0", Org),
                IPOrder = ad.GetStr("IPORDER", Org),
                IEda = ad.GetInt("IEDA", Org),
                IBun = ad.GetInt("IBUN", Org),
                FromPS = ad.GetStr("FROMPS", Org),
                LotName = ad.GetStr("LOTNAME", Org),
                Hokan = ad.GetStr("HOKAN", Org),
                REID = ad.GetInt("REID", Org),
                RAID = ad.GetInt("RAID", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }

        /// <summary>
        /// AddMode marks the row as new only while the fields are written and posted.
        /// </summary>
        private bool AssignRecord(ActLinkRecord rc, bool IsAdd)
        {
            AddMode = IsAdd;
            SOrder = rc.SOrder;
            SlipNumber = rc.SEda;
            // Renamed properties: Bun to Portion, Jitu to UnitPrice and Jitu0 to
            // OriginalUnitPrice.
            Portion = rc.Bun;
            UnitPrice = rc.Jitu;
            OriginalUnitPrice = rc.Jitu0;
            iPOrder = rc.IPOrder;
            iEda = rc.IEda;
            iBun = rc.IBun;
            fromPS = rc.FromPS;
            LotName = rc.LotName;
            Hokan = rc.Hokan;
            REID = rc.REID;
            RAID = rc.RAID;
            // Today's date and the current user replace the record's own values.
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // Posts when AutoCommit or IsAdd is true, the same rule as the other wrappers.
            if (AutoCommit | IsAdd) { Post(true, false, true); }
            AddMode = false;
            return true;
        }
        public ActLinkRecord All
        {
            // Current values of this row.
            get { return GetAll(this, false); }
            // Setter posts a second time after AssignRecord, so Post runs twice when AutoCommit is
            // true.
            set { AssignRecord(value, false); Post(true, false, true); }
        }
        public ActLinkRecord AllOrg
        {
            // Original values of this row, read-only.
            get { return GetAll(this, true); }
        }


        #endregion

        #endregion
    }


    // *************************************************************************************************************************


    public class KensTable : DataRowEditor
    {
        /// <summary>
        /// Same construction pattern, bound to AppStartup.KensTbl.
        /// </summary>
        public KensTable() { tName = AppStartup.KensTbl; SetDefValInTeigi(); }
        public KensTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.KensTbl; SetDefValInTeigi(); }
        public KensTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.KensTbl; SetDefValInTeigi(); }
        public KensTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.KensTbl; SetDefValInTeigi(); }

        #region メソッド

        #region 引数付きのメソッド


        /// <summary>
        /// 新規追加データ
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Add(TKensRc rc)
        {
            // The always-false query again supplies columns with no rows.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.KensTbl + " where 1=2"); }
            // The class tag passed here is TKensData.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TKensData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return AssignRecord(rc, true);
        }
        public bool AddSumi(TKensRc rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.KensTbl + " where 1=2"); }
            // Posted as a new row without the message calls.
            return AssignRecord(rc, true);
        }

        public bool Put(TKensRc rc)
        {
            // Posts only under AutoCommit.
            return AssignRecord(rc, false);
        }

        public bool Insert(TKensRc rc)
        {
            // Lists reset before the columns are appended.
            FStr = "";
            VStr = "";
            // Most columns here are quoted text, including KDATE and KTIME. Only JITU0, PEDA, KBAN
            // and BUN are written unquoted.
            FStr += ",SLNO"; VStr += "," + DbControl.QuoteValue(rc.SlNo);
            FStr += ",YURAI"; VStr += "," + DbControl.QuoteValue(rc.Yurai);
            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);
            FStr += ",JITU0"; VStr += "," + rc.Jitu0.ToString();
            FStr += ",LOTNAME"; VStr += "," + DbControl.QuoteValue(rc.LotName);
            FStr += ",KSUMI"; VStr += "," + DbControl.QuoteValue(rc.KSumi);
            FStr += ",HITO"; VStr += "," + DbControl.QuoteValue(rc.Hito);
            FStr += ",KDATE"; VStr += "," + DbControl.QuoteValue(rc.KDate);
            FStr += ",KTIME"; VStr += "," + DbControl.QuoteValue(rc.KTime);
            FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
            FStr += ",PEDA"; VStr += "," + rc.PEda.ToString();
            FStr += ",KBAN"; VStr += "," + rc.KBan.ToString();
            FStr += ",BUN"; VStr += "," + rc.Bun.ToString();
            FStr += ",VCODE"; VStr += "," + DbControl.QuoteValue(rc.VCode);
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",BUMONAME"; VStr += "," + DbControl.QuoteValue(rc.BumoName);
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",VENDORNAME"; VStr += "," + DbControl.QuoteValue(rc.VendorName);
            FStr += ",AKUBU"; VStr += "," + DbControl.QuoteValue(rc.AKubu);
            FStr += ",AKUBU2"; VStr += "," + DbControl.QuoteValue(rc.AKubu2);
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // Input date and user are stamped from today and AppGlobals.MyUserID.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // This Insert runs the statement straight after trimming the commas, with no
            // user-field step. It returns true on one or more affected rows.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n" + "(" + VStr + ")"));
        }

        static public TKensRc GetAll(DataRowEditor ad, bool Org)
        {
            // Unlike the other GetAll methods, this one fills the record with separate assignments
            // instead of an object initializer.
            TKensRc rc = new TKensRc();
            rc.SlNo = ad.GetStr("SLNO", Org);
            rc.Yurai = ad.GetStr("YURAI", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.Name = ad.GetStr("NAME", Org);
            rc.Jitu0 = ad.GetDcm("JITU0", Org);
            rc.LotName = ad.GetStr("LOTNAME", Org);
            rc.KSumi = ad.GetStr("KSUMI", Org);
            rc.Hito = ad.GetStr("HITO", Org);
            rc.KDate = ad.GetStr("KDATE", Org);
            rc.KTime = ad.GetStr("KTIME", Org);
            rc.POrder = ad.GetStr("PORDER", Org);
            rc.PEda = ad.GetInt("PEDA", Org);
            rc.KBan = ad.GetInt("KBAN", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            // KBAN is read a second time here, into the same field.
            rc.KBan = ad.GetInt("KBAN", Org);
            rc.VCode = ad.GetStr("VCODE", Org);
            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.BumoName = ad.GetStr("BUMONAME", Org);
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.VendorName = ad.GetStr("VENDORNAME", Org);
            rc.AKubu = ad.GetStr("AKUBU", Org);
            rc.AKubu2 = ad.GetStr("AKUBU2", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);
            return rc;
        }

        private bool AssignRecord(TKensRc rc, bool IsAdd)
        {
            // AddMode is cleared again once posting is done.
            AddMode = IsAdd;
            // Renamed properties: SlNo to SerialNumber, Yurai to Origin, Jitu0 to
            // OriginalUnitPrice, PEda to ProcessBranch, KBan to BatchNumber, Bun to Portion, and
            // AKubu and AKubu2 to AccountClass and AccountClass2.
            SerialNumber = rc.SlNo;
            Origin = rc.Yurai;
            Code = rc.Code;
            Name = rc.Name;
            OriginalUnitPrice = rc.Jitu0;
            LotName = rc.LotName;
            KSumi = rc.KSumi;
            Hito = rc.Hito;
            KDate = rc.KDate;
            KTime = rc.KTime;
            POrder = rc.POrder;
            ProcessBranch = rc.PEda;
            BatchNumber = rc.KBan;
            Portion = rc.Bun;
            BatchNumber = rc.KBan;
            VCode = rc.VCode;
            Bumo = rc.Bumo;
            BumoName = rc.BumoName;
            Vendor = rc.Vendor;
            VendorName = rc.VendorName;
            AccountClass = rc.AKubu;
            AccountClass2 = rc.AKubu2;
            Note = rc.Note;
            SysNote = rc.SysNote;
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // Posts when either flag is true.
            if (AutoCommit | IsAdd) { Post(true, false, true); }
            AddMode = false;
            // Always true, whatever Post does.
            return true;
        }
        public TKensRc All
        {
            get { return GetAll(this, false); }
            // Assign, then post again unconditionally.
            set { AssignRecord(value, false); Post(true, false, true); }
        }
        public TKensRc AllOrg
        {
            // Original values, read-only.
            get { return GetAll(this, true); }
        }

        #endregion

        #endregion
    }


    // *************************************************************************************************************************

    public class TrceTable : DataRowEditor
    {
        /// <summary>
        /// Same construction pattern, bound to AppStartup.TrceTbl.
        /// </summary>
        public TrceTable() { tName = AppStartup.TrceTbl; SetDefValInTeigi(); }
        public TrceTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.TrceTbl; SetDefValInTeigi(); }
        public TrceTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.TrceTbl; SetDefValInTeigi(); }
        public TrceTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.TrceTbl; SetDefValInTeigi(); }

        #region メソッド

        #region 引数付きのメソッド


        /// <summary>
        /// 新規追加データ
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Add(TTrceRc rc)
        {
            // Loads columns only when none are present yet.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.TrceTbl + " where 1=2"); }
            // The class tag passed here is TTrceData.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TTrceData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return AssignRecord(rc, true);
        }
        public bool AddSumi(TTrceRc rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.TrceTbl + " where 1=2"); }
            // Assigns as a new row and posts, without the message calls.
            return AssignRecord(rc, true);
        }

        public bool Put(TTrceRc rc)
        {
            // Posts only when AutoCommit is true.
            return AssignRecord(rc, false);
        }

        public bool Insert(TTrceRc rc)
        {
            // Both shared lists cleared before appending.
            FStr = "";
            VStr = "";
            // RID and the other numeric columns (PEDA, BUN, IEDA, IBUN, JITU, JITU0, HPRICE,
            // APRICE, ADTIME, ATIME) are written with ToString and left unquoted.
            FStr += ",RID"; VStr += "," + rc.RID.ToString();
            FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
            FStr += ",PEDA"; VStr += "," + rc.PEda.ToString();
            FStr += ",BUN"; VStr += "," + rc.Bun.ToString();
            FStr += ",OYACODE"; VStr += "," + DbControl.QuoteValue(rc.OyaCode);
            FStr += ",OYANAME"; VStr += "," + DbControl.QuoteValue(rc.OyaName);
            FStr += ",IPORDER"; VStr += "," + DbControl.QuoteValue(rc.iPOrder);
            FStr += ",IEDA"; VStr += "," + rc.iEda.ToString();
            FStr += ",IBUN"; VStr += "," + rc.iBun.ToString();
            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);
            FStr += ",VCODE"; VStr += "," + DbControl.QuoteValue(rc.VCode);
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",BUMONAME"; VStr += "," + DbControl.QuoteValue(rc.BumoName);
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",VENDORNAME"; VStr += "," + DbControl.QuoteValue(rc.VendorName);
            FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",HOKANNAME"; VStr += "," + DbControl.QuoteValue(rc.HokanName);
            FStr += ",NOUBA"; VStr += "," + DbControl.QuoteValue(rc.Nouba);
            FStr += ",NOUBANAME"; VStr += "," + DbControl.QuoteValue(rc.NoubaName);
            FStr += ",AKUBU"; VStr += "," + DbControl.QuoteValue(rc.AKubu);
            FStr += ",AKUBU2"; VStr += "," + DbControl.QuoteValue(rc.AKubu2);
            FStr += ",JITU"; VStr += "," + rc.Jitu.ToString();
            FStr += ",JITU0"; VStr += "," + rc.Jitu0.ToString();
            FStr += ",IDATE"; VStr += "," + DbControl.QuoteValue(rc.IDate);
            FStr += ",FDATE"; VStr += "," + DbControl.QuoteValue(rc.FDate);
            FStr += ",HPRICE"; VStr += "," + rc.HPrice.ToString();
            FStr += ",APRICE"; VStr += "," + rc.APrice.ToString();
            FStr += ",ADTIME"; VStr += "," + rc.ADTime.ToString();
            FStr += ",ATIME"; VStr += "," + rc.ATime.ToString();
            FStr += ",LOTNAME"; VStr += "," + DbControl.QuoteValue(rc.LotName);
            FStr += ",SFDATE"; VStr += "," + DbControl.QuoteValue(rc.SFDate);
            FStr += ",GDATE"; VStr += "," + DbControl.QuoteValue(rc.GDate);
            FStr += ",OYALOTNAME"; VStr += "," + DbControl.QuoteValue(rc.OyaLotName);
            // AID is numeric in the record, but its text is wrapped in single quotes by hand here.
            FStr += ",AID"; VStr += ",'" + rc.AID.ToString() + "'";
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // Date and user are stamped here, not read from rc.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Drops the leading comma from each list.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // The scratch-instance user-field step runs before execution.
            InputUserfld(false, rc);
            // True when ExeSQLNoCheck reports at least one row.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n" + "(" + VStr + ")"));
        }
        private void InputUserfld(bool _OrgToValue, TTrceRc rc)
        {
            // The scratch TrceTable is built with default construction, and rc is copied into its
            // new row through Put.
            TrceTable ad = new TrceTable();
            ad.GetNoData();
            ad.AddRow();
            ad.Put(rc);
            // The user-field list is made once per instance, while it is still empty.
            if (UserfldList.Count == 0) { MakeUserFldList(ad); }
            UserFldInsertStr(_OrgToValue, ad);
            return;
        }

        /// <summary>
        /// Static reader; AID and RID are read as int and the time and price columns as decimal.
        /// </summary>
        static public TTrceRc GetAll(DataRowEditor ad, bool Org)
        {
            return new TTrceRc
            {
                RID = ad.GetInt("RID", Org),
                POrder = ad.GetStr("PORDER", Org),
                PEda = ad.GetInt("PEDA", Org),
                Bun = ad.GetInt("BUN", Org),
                OyaCode = ad.GetStr("OYACODE", Org),
                OyaName = ad.GetStr("OYANAME", Org),
                iPOrder = ad.GetStr("IPORDER", Org),
                iEda = ad.GetInt("IEDA", Org),
                iBun = ad.GetInt("IBUN", Org),
                Code = ad.GetStr("CODE", Org),
                Name = ad.GetStr("NAME", Org),
                VCode = ad.GetStr("VCODE", Org),
                Bumo = ad.GetStr("BUMO", Org),
                BumoName = ad.GetStr("BUMONAME", Org),
                Vendor = ad.GetStr("VENDOR", Org),
                VendorName = ad.GetStr("VENDORNAME", Org),
                Hokan = ad.GetStr("HOKAN", Org),
                HokanName = ad.GetStr("HOKANNAME", Org),
                Nouba = ad.GetStr("NOUBA", Org),
                NoubaName = ad.GetStr("NOUBANAME", Org),
                AKubu = ad.GetStr("AKUBU", Org),
                AKubu2 = ad.GetStr("AKUBU2", Org),
                Jitu = ad.GetDcm("JITU", Org),
                Jitu0 = ad.GetDcm("JITU0", Org),
                IDate = ad.GetStr("IDATE", Org),
                FDate = ad.GetStr("FDATE", Org),
                HPrice = ad.GetDcm("HPRICE", Org),
                APrice = ad.GetDcm("APRICE", Org),
                ADTime = ad.GetDcm("ADTIME", Org),
                ATime = ad.GetDcm("ATIME", Org),
                LotName = ad.GetStr("LOTNAME", Org),
                SFDate = ad.GetStr("SFDATE", Org),
                GDate = ad.GetStr("GDATE", Org),
                OyaLotName = ad.GetStr("OYALOTNAME", Org),
                AID = ad.GetInt("AID", Org),
                Note = ad.GetStr("NOTE", Org),
                SysNote = ad.GetStr("SYSNOTE", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }

        private bool AssignRecord(TTrceRc rc, bool IsAdd)
        {
            // AddMode is set for the duration of this assignment only.
            AddMode = IsAdd;
            // Renamed properties: RID to RecordId, PEda to ProcessBranch, Bun to Portion, AKubu
            // and AKubu2 to AccountClass and AccountClass2, Jitu and Jitu0 to UnitPrice and
            // OriginalUnitPrice, and AID to AccountId.
            RecordId = rc.RID;
            POrder = rc.POrder;
            ProcessBranch = rc.PEda;
            Portion = rc.Bun;
            OyaCode = rc.OyaCode;
            OyaName = rc.OyaName;
            iPOrder = rc.iPOrder;
            iEda = rc.iEda;
            iBun = rc.iBun;
            Code = rc.Code;
            Name = rc.Name;
            VCode = rc.VCode;
            Bumo = rc.Bumo;
            BumoName = rc.BumoName;
            Vendor = rc.Vendor;
            VendorName = rc.VendorName;
            Hokan = rc.Hokan;
            HokanName = rc.HokanName;
            Nouba = rc.Nouba;
            NoubaName = rc.NoubaName;
            AccountClass = rc.AKubu;
            AccountClass2 = rc.AKubu2;
            UnitPrice = rc.Jitu;
            OriginalUnitPrice = rc.Jitu0;
            IDate = rc.IDate;
            FDate = rc.FDate;
            HPrice = rc.HPrice;
            APrice = rc.APrice;
            ADTime = rc.ADTime;
            ATime = rc.ATime;
            LotName = rc.LotName;
            SFDate = rc.SFDate;
            GDate = rc.GDate;
            OyaLotName = rc.OyaLotName;
            AccountId = rc.AID;
            Note = rc.Note;
            SysNote = rc.SysNote;
            // The row's date and user are replaced by today's date and the current user.
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // Posts when AutoCommit or IsAdd is true; Put alone relies on AutoCommit.
            if (AutoCommit | IsAdd) { Post(true, false, true); }
            AddMode = false;
            return true;
        }
        public TTrceRc All
        {
            // Current values read through GetAll.
            get { return GetAll(this, false); }
            // Assigns and then posts again, so Post runs twice when AutoCommit is true.
            set { AssignRecord(value, false); Post(true, false, true); }
        }
        public TTrceRc AllOrg
        {
            // Original values read through GetAll, with no setter.
            get { return GetAll(this, true); }
        }

        #endregion

        #endregion
    }

}

/*
 * Holds the data-access classes for two key/value setting tables (ContData and its subclass
 * MngeData2), two thin table bindings for the HTmp and Zais tables, a small line-by-line XML
 * writer, and a holder for database connection settings. ContData and MngeData2 move one record
 * type at a time between a record object and the inherited row fields. They either stage values
 * and call Post, or build insert and delete SQL text by hand and run it directly. Both setting
 * classes bind to a store through SetDBCtrl, and after binding they take their table name from
 * DbControl.teigi.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
namespace AlneNix {
    /// <summary>
    /// Edits rows of the Cont table through the inherited DataRowEditor fields. ContLibrary keeps
    /// the store passed to TContDataSet. The parameterless constructor binds to
    /// AppStartup.ClientDb.
    /// </summary>
    public class ContData : DataRowEditor
    {
        public ContStore ContLibrary;

        public ContData() {
            TContDataSet(AppStartup.ClientDb);
        }
        public ContData( ContStore ContLib) {
            TContDataSet(ContLib);
        }
        /// <summary>
        /// Binds through the given SqlBuilder but leaves ContLibrary unset. tName changes only when
        /// DbControl and its teigi are both non-null.
        /// </summary>
        public ContData(SqlBuilder dbl) {
            SetDBCtrl(dbl);
            if (DbControl != null && DbControl.teigi != null) {
                tName = DbControl.teigi.Cont.SchemaTable;
            }
        }

        /// <summary>
        /// Can be called again to rebind to another store. SetDBCtrl runs first so that the
        /// DbControl check below sees the new binding.
        /// </summary>
        public void TContDataSet(ContStore ContLib)
        {
            SetDBCtrl(ContLib);
            ContLibrary = ContLib;
            if (DbControl != null && DbControl.teigi != null) {
                tName = DbControl.teigi.Cont.SchemaTable;
            }
        }

        public bool Add(TContRc rc) {
            // The query matches no row, so it runs only to load the column layout when Table has
            // none yet. The row values are assigned afterwards.
            if (Table.Columns.Count == 0) {
                GetSQL("select * from " + AppStartup.ContTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TContData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return ApplyRecord(rc, true);
        }
        /// <summary>
        /// Ensures the columns exist, then stages the record in add mode and posts it at once,
        /// since ApplyRecord posts whenever add is true.
        /// </summary>
        public bool AddSumi(TContRc rc) {
            if (Table.Columns.Count == 0) {
                GetSQL("select * from " + AppStartup.ContTbl + " where 1=2");
            }
            return ApplyRecord(rc, true);
        }
        /// <summary>
        /// Posts the record only when AutoCommit is set; otherwise the values stay staged on the
        /// current row until something posts them.
        /// </summary>
        public bool Put(TContRc rc) {
            return ApplyRecord(rc, false);
        }
        /// <summary>
        /// Builds the column list and the value list in step, with every item prefixed by a comma.
        /// Text goes through QuoteValue, the numbers go in bare, and TEXTVAL goes through
        /// MojiInsLarge. InputDate and InputUser come from today's date and the current user, not
        /// from rc. Returns true only when ExeSQLNoCheck reports 1 or more.
        /// </summary>
        public bool Insert(TContRc rc) {
            FStr = "";
            VStr = "";
            FStr += ",USERID";
            VStr += "," + DbControl.QuoteValue(rc.UserID);
            FStr += ",GROUPLEVEL";
            VStr += "," + rc.GroupLevel.ToString();
            FStr += ",SECTION";
            VStr += "," + DbControl.QuoteValue(rc.Section);
            FStr += ",ENTRY";
            VStr += "," + DbControl.QuoteValue(rc.Entry);
            FStr += ",CKEY";
            VStr += "," + DbControl.QuoteValue(rc.CKey);
            FStr += ",STRVAL";
            VStr += "," + DbControl.QuoteValue(rc.StrVal);
            FStr += ",FLOATVAL";
            // FloatVal and IntVal are written unquoted through ToString(). FloatVal takes the
            // invariant culture, so under a culture that uses a comma as the decimal separator 1.5
            // still goes in as "1.5" and not as "1,5", which would add an item to the value list.
            VStr += "," + rc.FloatVal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            FStr += ",INTVAL";
            VStr += "," + rc.IntVal.ToString();
            FStr += ",TEXTVAL";
            VStr += "," + DbControl.MojiInsLarge(rc.TextVal);
            FStr += ",INPUTDATE";
            VStr += "," + DbControl.TodayInputDate(false, false).ToString();
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Both lists start with a comma, so removing the first character gives, for example,
            // "USERID,GROUPLEVEL,..." instead of ",USERID,...".
            FStr = FStr.Remove( 0, 1 );
            VStr = VStr.Remove( 0, 1 );
            return 1 <= DbControl.ExeSQLNoCheck("insert into " + AppStartup.ContTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }

        /// <summary>
        /// Matches on USERID, SECTION, ENTRY and CKEY only, so GROUPLEVEL and the value columns
        /// play no part in which rows are deleted.
        /// </summary>
        public bool Delete(TContRc rc) {
            FStr = "";
            FStr += " and ";
            FStr += "USERID = " + DbControl.QuoteValue(rc.UserID);
            FStr += " and ";
            FStr += "SECTION = " + DbControl.QuoteValue(rc.Section);
            FStr += " and ";
            FStr += "ENTRY = " + DbControl.QuoteValue(rc.Entry);
            FStr += " and ";
            FStr += "CKEY = " + DbControl.QuoteValue(rc.CKey);
            // Every condition is prefixed with " and ", which is five characters. Removing those
            // five leaves "USERID = ... and SECTION = ...".
            FStr = FStr.Remove(0, 5);
            return 1 <= DbControl.ExeSQLNoCheck("delete from " + AppStartup.ContTbl + " where " + FStr);
        }
        /// <summary>
        /// Copies every column of the current row of ad into a new record. Org is passed unchanged
        /// to each getter: All reads with false and AllOrg with true.
        /// </summary>
        public static TContRc GetAll(DataRowEditor ad, bool Org) {
            TContRc Conf = new TContRc ();            
            Conf.UserID = ad.GetStr("USERID",Org);
            Conf.GroupLevel = ad.GetInt("GROUPLEVEL", Org);
            Conf.Section = ad.GetStr("SECTION",Org);
            Conf.Entry = ad.GetStr("ENTRY",Org);
            Conf.CKey = ad.GetStr("CKEY",Org);
            Conf.StrVal = ad.GetStr("STRVAL",Org);
            Conf.FloatVal = ad.GetDcm("FLOATVAL",Org);
            Conf.IntVal = ad.GetInt("INTVAL",Org);
            Conf.TextVal = ad.GetStr("TEXTVAL",Org);
            Conf.InputDate = ad.GetDcm("INPUTDATE",Org);
            Conf.InputUser = ad.GetStr("INPUTUSER",Org);
            return Conf;
        }
        /// <summary>
        /// Always returns true. Only InputDate and InputUser ignore rec and are stamped with
        /// today's date and the current user. AddMode is cleared afterwards, so the next call
        /// starts outside add mode whatever happened here.
        /// </summary>
        private bool ApplyRecord(TContRc rec, bool add) {
            AddMode = add;
            UserID = rec.UserID;
            GroupLevel = rec.GroupLevel;
            Section = rec.Section;
            Entry = rec.Entry;
            CKey = rec.CKey;
            StrVal = rec.StrVal;
            FloatVal = rec.FloatVal;
            IntVal = rec.IntVal;
            TextVal = rec.TextVal;
            InputDate = DbControl.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // With AutoCommit false and add false, as from Put, nothing is posted.
            if (AutoCommit | add) {
                Post(true,false,true);                
            }
            AddMode = false;
            return true;
        }

        public TContRc All {
            get {
                return GetAll(this, false);
            }
            // Unlike Put, the setter posts after ApplyRecord whether or not AutoCommit is set.
            set {
                ApplyRecord(value,false);
                Post(true, false, true);
            }
        }
        public TContRc AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }
    }

    /// <summary>
    /// Runs the same operations against the Mnge table. Construction first runs ContData's
    /// parameterless constructor, which binds to AppStartup.ClientDb and sets ContLibrary.
    /// TMngeDataSet then rebinds DbControl and tName, while ContLibrary keeps the client store.
    /// </summary>
    public class MngeData2 : ContData
    {
        public SettingStore MngeLibrary;
        public MngeData2(SettingStore MngeLib)
        {
            TMngeDataSet(MngeLib);            
        }
        /// <summary>
        /// After this call DbControl and MngeLibrary refer to the same store, so quoting through
        /// DbControl and executing through MngeLibrary hit one connection.
        /// </summary>
        public void TMngeDataSet(SettingStore MngeLib)
        {
            SetDBCtrl(MngeLib);
            MngeLibrary = MngeLib;
            if (DbControl != null && DbControl.teigi != null)
            {
                tName = DbControl.teigi.Mnge.SchemaTable;
            }
        }
        /// <summary>
        /// These methods take TMngeRc, so they overload ContData's TContRc versions. The argument
        /// type picks which table is written.
        /// </summary>
        public bool Add(TMngeRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.MngeTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TMngeData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return ApplyRecord(rc, true);
        }
        public bool AddSumi(TMngeRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.MngeTbl + " where 1=2");
            }
            return ApplyRecord(rc, true);
        }
        public bool Put(TMngeRc rc)
        {
            return ApplyRecord(rc, false);
        }
        public bool Insert(TMngeRc rc)
        {
            FStr = "";
            VStr = "";
            FStr += ",USERID";
            VStr += "," + DbControl.QuoteValue(rc.UserID);
            FStr += ",GROUPLEVEL";
            VStr += "," + rc.GroupLevel.ToString();
            FStr += ",SECTION";
            VStr += "," + DbControl.QuoteValue(rc.Section);
            FStr += ",ENTRY";
            VStr += "," + DbControl.QuoteValue(rc.Entry);
            FStr += ",CKEY";
            VStr += "," + DbControl.QuoteValue(rc.CKey);
            FStr += ",STRVAL";
            VStr += "," + DbControl.QuoteValue(rc.StrVal);
            FStr += ",FLOATVAL";
            VStr += "," + rc.FloatVal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            FStr += ",INTVAL";
            VStr += "," + rc.IntVal.ToString();
            FStr += ",TEXTVAL";
            VStr += "," + DbControl.MojiInsLarge(rc.TextVal);
            FStr += ",INPUTDATE";
            // Passes true as the second argument here, while ApplyRecord below passes false.
            VStr += "," + MngeLibrary.TodayInputDate(false, true).ToString();
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            return 1 <= MngeLibrary.ExeSQLNoCheck("insert into " + AppStartup.MngeTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }

        public bool Delete(TMngeRc rc)
        {
            FStr = "";
            FStr += " and ";
            FStr += "USERID = " + DbControl.QuoteValue(rc.UserID);
            FStr += " and ";
            FStr += "SECTION = " + DbControl.QuoteValue(rc.Section);
            FStr += " and ";
            FStr += "ENTRY = " + DbControl.QuoteValue(rc.Entry);
            FStr += " and ";
            FStr += "CKEY = " + DbControl.QuoteValue(rc.CKey);
            FStr = FStr.Remove(0, 5);
            // The four key columns are joined exactly as in ContData.Delete, but the statement
            // runs through MngeLibrary against MngeTbl.
            return 1 <= MngeLibrary.ExeSQLNoCheck("delete from " + AppStartup.MngeTbl + " where " + FStr);
        }
        /// <summary>
        /// Has the same parameters as ContData.GetAll and so hides it. Calls to GetAll inside this
        /// class, as from All and AllOrg, resolve here and return TMngeRc.
        /// </summary>
        public static TMngeRc GetAll(DataRowEditor ad,bool Org)
        {
            TMngeRc Mnge = new TMngeRc();
            Mnge.UserID = ad.GetStr("USERID",Org);
            Mnge.GroupLevel = ad.GetInt("GROUPLEVEL",Org);
            Mnge.Section = ad.GetStr("SECTION",Org);
            Mnge.Entry = ad.GetStr("ENTRY",Org);
            Mnge.CKey = ad.GetStr("CKEY",Org);
            Mnge.StrVal = ad.GetStr("STRVAL",Org);
            Mnge.FloatVal = ad.GetDcm("FLOATVAL",Org);
            Mnge.IntVal = ad.GetInt("INTVAL",Org);
            Mnge.TextVal = ad.GetStr("TEXTVAL",Org);
            Mnge.InputDate = ad.GetDcm("INPUTDATE",Org);
            Mnge.InputUser = ad.GetStr("INPUTUSER",Org);
            return Mnge;
        }
        /// <summary>
        /// Mirrors ContData's ApplyRecord, except that the date is taken from MngeLibrary rather
        /// than DbControl.
        /// </summary>
        private bool ApplyRecord(TMngeRc rec, bool add)
        {
            AddMode = add;
            UserID = rec.UserID;
            GroupLevel = rec.GroupLevel;
            Section = rec.Section;
            Entry = rec.Entry;
            CKey = rec.CKey;
            StrVal = rec.StrVal;
            FloatVal = rec.FloatVal;
            IntVal = rec.IntVal;
            TextVal = rec.TextVal;
            InputDate = MngeLibrary.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            if (AutoCommit | add)
            {
                Post(true, false, true);
            }
            AddMode = false;
            return true;
        }
        /// <summary>
        /// Hides ContData.All with a TMngeRc-typed property. Code that holds the object as ContData
        /// still reaches the TContRc version.
        /// </summary>
        public TMngeRc All
        {
            get
            {
                return GetAll(this,false);
            }
            set
            {
                ApplyRecord(value, false);
                Post(true, false, true);
            }
        }
        public TMngeRc AllOrg
        {
            get
            {
                return GetAll(this,true);
            }
        }
    }
    /// <summary>
    /// Binds HikiTable to the HTmp table. The overloads only differ in whether they replace
    /// DbControl with the given calculator and whether they pass AutoCommit to the base. The
    /// parameterless forms keep whatever DbControl the base constructor leaves.
    /// </summary>
    public class TempData : HikiTable
    {
        public TempData()
        {
            tName = AppStartup.HTmpTbl;
        }
        public TempData(InventoryCalculator _LL)
        {
            DbControl = _LL;
            tName = AppStartup.HTmpTbl;
        }

        public TempData(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.HTmpTbl;
        }
        public TempData(InventoryCalculator _LL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _LL;
            tName = AppStartup.HTmpTbl;
        }
    }
    /// <summary>
    /// Binds StockEntity to the Zais table using the same four constructor patterns as TempData.
    /// </summary>
    public class ZaisData : StockEntity
    {
        public ZaisData()
        {
            tName = AppStartup.ZaisTbl;
        }
        public ZaisData(InventoryCalculator _LL)
        {
            DbControl = _LL;
            tName = AppStartup.ZaisTbl;
        }
        public ZaisData(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.ZaisTbl;
        }
        public ZaisData(InventoryCalculator _LL,bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _LL;
            tName = AppStartup.ZaisTbl;
        }
    }
    /// <summary>
    /// Writes XML text line by line. Nothing is escaped, and element names are kept on a fixed
    /// stack so that WriteEndElement can close the latest open element. Close must be called to
    /// flush and release the file.
    /// </summary>
    public class XmlDocWriter
    {
        int depth;
        /// <summary>
        /// Holds at most three open element names. A fourth nested WriteStartElement indexes past
        /// the end and throws IndexOutOfRangeException, and so does an unmatched WriteEndElement at
        /// depth 0.
        /// </summary>
        string[] tagStack = new string[3];
        System.Text.Encoding _EncodeType;
        StreamWriter SW;
        public XmlDocWriter(string FileName, System.Text.Encoding _EncodeType)
        {
            this._EncodeType = _EncodeType;
            // The false argument overwrites any existing file instead of appending.
            SW = new StreamWriter(FileName, false,_EncodeType);
        }
        public void WriteStartDocument()
        {
            // WebName gives the encoding's web name, for example "utf-8" for UTF-8, so the
            // declaration matches the bytes the StreamWriter writes.
            SW.WriteLine("<?xml version=\"1.0\" encoding=\"" + this._EncodeType.WebName + "\"?>");
        }
        /// <summary>
        /// Writes nothing. Open elements are closed only by WriteEndElement, and output is flushed
        /// only by Close.
        /// </summary>
        public void WriteEndDocument() { }

        public void WriteComment(string str)
        {
            SW.WriteLine("<!--" + str + "-->");
        }
        public void WriteStartElement(string str)
        {
            SW.WriteLine("<" + str + ">");
            tagStack[depth] = str;
            depth++;
        }
        public void WriteEndElement()
        {
            depth--;
            SW.WriteLine("</" + tagStack[depth] + ">");
        }

        public void WriteElementString(string TagStr, string str)
        {
            // Always indents by two spaces, whatever the current nesting depth.
            SW.WriteLine("  <" + TagStr + ">" + str + "</" + TagStr + ">");
        }
        public void Close()
        {
            SW.Close();
        }
    }
    /// <summary>
    /// Holds one connection's settings as plain properties. The only derived values are DBType,
    /// which is set from DBConnType, and SQLType and SchemaName, which are computed on read.
    /// </summary>
    public class DbConnectionSettings
    {
        public SqlBuilder _dbLib;
        private TDBType dbType;
        private TDBConnType dbConnType;
        private int dbVer;
        private TDBAuth dbAuth;
        private string server;
        private string database;
        private string schema;
        private string user;
        private string password;
        private int connectionTimeout;
        private bool useUnicode;

        public DbConnectionSettings()
        {
        }
        public DbConnectionSettings(SqlBuilder dbLib)
        {
            _dbLib = dbLib;
        }
        public TDBType DBType
        {
            get
            {
                return dbType;
            }
            set
            {
                dbType = value;
            }
        }
        public TDBConnType DBConnType
        {
            get
            {
                return dbConnType;
            }
            // Setting the connection type also sets DBType. Both Oracle connection types map to
            // OracleType, and a value not listed in the switch leaves DBType unchanged.
            set
            {
                dbConnType = value;
                switch (value)
                {
                    case TDBConnType.MSSQLType:
                        DBType = TDBType.MSSQLType;
                        break;
                    case TDBConnType.OracleType:
                    case TDBConnType.OracleODPType:
                        DBType = TDBType.OracleType;
                        break;
                    case TDBConnType.PostgreSQLType:
                        DBType = TDBType.PostgreSQLType;
                        break;
                    case TDBConnType.MDBType:
                        DBType = TDBType.MDBType;
                        break;
                    case TDBConnType.DB2Type:
                        DBType = TDBType.DB2Type;
                        break;
                    case TDBConnType.UnKnownDBType:
                        DBType = TDBType.UnKnownDBType;
                        break;
                }
            }
        }
        public int DBVer
        {
            get
            {
                return dbVer;
            }
            set
            {
                dbVer = value;
            }
        }
        public TSQLType SQLType
        {
            get
            {
                // Oracle gives SQLType0 and every other DBType, including UnKnownDBType, gives
                // SQLType1.
                TSQLType sqlType = TSQLType.SQLType0;
                switch (DBType)
                {
                    case TDBType.OracleType:
                        sqlType = TSQLType.SQLType0;
                        break;
                    default:
                        sqlType = TSQLType.SQLType1;
                        break;
                }
                return sqlType;
            }
        }
        public TDBAuth DBAuth
        {
            get
            {
                return dbAuth;
            }
            set
            {
                dbAuth = value;
            }
        }
        public string Server
        {
            get
            {
                return server;
            }
            set
            {
                server = value;
            }
        }

        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
            }
        }

        public string Schema
        {
            get
            {
                return schema;
            }
            set
            {
                schema = value;
            }
        }

        public string SchemaName
        {
            // Oracle returns the schema alone. Elsewhere, when TextExtensions.isNotNull accepts
            // Database, the two names are joined, so Database "sales" with Schema "dbo" gives
            // "sales.dbo".
            get
            {
                if (DBType == TDBType.OracleType)
                {
                    return Schema;
                }
                if (TextExtensions.isNotNull(Database))
                {
                    return Database + "." + Schema;
                }
                return Schema;
            }
        }

        public string User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public int ConnectionTimeout
        {
            get
            {
                return connectionTimeout;
            }
            set
            {
                connectionTimeout = value;
            }
        }

        public bool UseUnicode
        {
            get
            {
                return useUnicode;
            }
            set
            {
                useUnicode = value;
            }
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the same _dbLib object while
        /// its value and string fields can be reassigned independently.
        /// </summary>
        public DbConnectionSettings Clone()
        {
            return (DbConnectionSettings)this.MemberwiseClone();
        }
    }
}

/*
 * Holds a service program's settings and keeps them in a GZip-compressed file of DataTable XML.
 * The settings are two database connections plus language, error-message position, Unicode, work
 * folder, Oracle fetch size and a hard-key value. Load picks the file path and a setting name from
 * command-line arguments or the executable's name, then decompresses the file into a three-column
 * table keyed by setting name and parameter name. It copies each row into fields and adds rows for
 * keys that are missing; Save copies the fields back and rewrites the whole file. Static and
 * instance helpers read and write the Windows registry entries of the service: its folder path,
 * start type, log-on account and the cfg= argument on its command line. The nested DBConnSetting
 * lets the management connection take each value from the data connection until it is switched to
 * its own values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using Microsoft.Win32;
using System.IO.Compression;
using System.Xml.Linq;

namespace AlneNix
{
    /// <summary>
    /// _cfgTbl is the one store between the file and the fields: LoadConfigFile fills it and
    /// LoadFromConfigTable reads it, while StoreToConfigTable fills it and SaveConfigFile writes
    /// it. As a result, rows belonging to other setting names survive a load-and-save round trip.
    /// </summary>
    [Serializable()]
    public class ServiceConfig
    {
        //20180530 #99 作成し直し
        private const string cDefault = "Setting0";

        public const string cExt = "cfg";
        /// <summary>
        /// GetArgs matches this prefix at the start of an argument, ignoring case. It is also the
        /// marker looked for in the service ImagePath by SetServiceCfgFilePathToReg and
        /// GetWinServiceCfgFilePath.
        /// </summary>
        public const string cArgHeadConfig = "cfg=";


        /// <summary>
        /// A setting=NAME argument picks which group of rows in the file is read and written;
        /// without it, cDefault is used as the group name.
        /// </summary>
        private const string cArgHeadSettingName = "setting=";
        //20190417 #149 バッチモードのため追加
        private const string cArgHeadDousaMode = "mode=";

        /// <summary>
        /// Base name of the service executable. GetConfigPath compares names against it ignoring
        /// case, and GetSvDBFile builds the file name TxService41.cfg from it.
        /// </summary>
        private const string exeSvName = "TxService41";
        public const string cLang = "Language";//設定値格納テーブル内列名

        /// <summary>
        /// The filter text in FindConfigRow spells CofigName and ParamName literally, so renaming
        /// these constants needs the same change there, or the lookup no longer matches the table's
        /// columns.
        /// </summary>
        public const string cConfigName = "CofigName";
        private const string cParamName = "ParamName";
        private const string cVal = "Val";

        /// <summary>
        /// Registry path of the service's own key under HKEY_LOCAL_MACHINE, which the start-type,
        /// log-on and ImagePath methods read or change.
        /// </summary>
        private const string cSV40RegPath = "SYSTEM\\\\CurrentControlSet\\\\services\\\\TxService41";

        /// <summary>
        /// Key for rows stored encrypted. Load and Save pass false for the general flag, so on
        /// those paths only the HardKey row is encrypted. EncryptXmlElements and DecryptXmlElements
        /// take their key as an argument instead.
        /// </summary>
        private const string cConfigCryptKey = "<config-encryption-key>";

        /// <summary>
        /// Data connection: created with the built-in defaults, and it is the base the management
        /// connection can inherit from.
        /// </summary>
        public DBConnSetting DataConn;
        /// <summary>
        /// Management connection: it starts with no own values and, while UseManageConn is false,
        /// reads them from DataConn. Its table rows are prefixed with its Name and an underscore,
        /// e.g. ManageConnection_Server.
        /// </summary>
        public DBConnSetting MngeConn;
        /// <summary>
        /// Static, so one value is shared by every instance. Load may set it from its argument, and
        /// a successful file read then replaces it with the file's Language row, whose default is
        /// the text Japanense.
        /// </summary>
        public static string MyLanguage;//データベースに格納されているエラーメッセッージ用の言語(データベースレベルの翻訳機能)

        private string _ErrMsgPos;
        public string ErrMsgPos { get { return _ErrMsgPos; } set { _ErrMsgPos = value; } }

        private string _ConfigFilePath;

        /// <summary>
        /// Filled lazily: the first read while the field isNull calls GetConfigPath, so argument
        /// parsing happens then rather than at construction. Setting a path beforehand, as Load
        /// does with its argument, skips that step.
        /// </summary>
        [XmlIgnore]
        public string ConfigFilePath
        {
            //デフォルトの値はGetConfigPath()
            get
            {
                if (_ConfigFilePath.isNull())
                {
                    _ConfigFilePath = GetConfigPath();
                }
                return _ConfigFilePath;
            }
            set { _ConfigFilePath = value; }
        }
        /// <summary>
        /// Err and Utility are taken from AppStartup when the instance is created, so AppStartup
        /// must have set them before a ServiceConfig is constructed.
        /// </summary>
        public ErrorHandler Err = AppStartup.Err;
        public AppUtilities Utility = AppStartup.Ui;
        /// <summary>
        /// Setting this also sets it on both connections, so DataConn and MngeConn must already
        /// exist before the first set; the constructor creates them before InitDefault for that
        /// reason.
        /// </summary>
        public bool UseUnicode
        {
            get { return _UseUnicode; }
            set
            {
                _UseUnicode = value;
                DataConn.UseUnicode = value;
                MngeConn.UseUnicode = value;
            }
        }
        private bool _UseUnicode;

        /// <summary>
        /// The link is inverted. True gives MngeConn its own values: UseBaseDBConn becomes false,
        /// which copies DataConn's fields into it if it has no user yet. False makes MngeConn read
        /// everything from DataConn.
        /// </summary>
        public bool UseManageConn
        {
            get { return _UseManageConn; }
            set
            {
                _UseManageConn = value;
                MngeConn.UseBaseDBConn = !value;

            }
        }
        private bool _UseManageConn;

        public string _ServiceWorkFolder; //20181109 Serviceが作業する枠、顧客データ格納先とか＋F426対応
        // Where there is no Windows folder (Mono on Linux), the root of the current folder stands in, as GetHardDiskSerial does.
        private string def_ServiceWorkFolder = Path.GetPathRoot(TextExtensions.isNull(Environment.GetFolderPath(Environment.SpecialFolder.Windows)) ? Environment.CurrentDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Windows)) + MessageTranslator.TransMsg(44391);

        /// <summary>
        /// Starts at def_ServiceWorkFolder through InitDefault and is replaced by the
        /// ServiceWorkFolder row when a file is loaded.
        /// </summary>
        public string ServiceWorkFolder 
        {
            get { return _ServiceWorkFolder; }
            set { _ServiceWorkFolder = value; }
        }

        /// <summary>
        /// Registry subkey read by GetSvDBFile and created by SetConfigFolderPath. It is taken from
        /// the message table and is separate from cSV40RegPath.
        /// </summary>
        private static string cTx41SvPath = MessageTranslator.TransMsg(44390);

        /// <summary>
        /// Three-column table that mirrors the file. InitConfigTable gives it its columns and key
        /// in the constructor, and every load and store goes through it.
        /// </summary>
        DataTable _cfgTbl = new DataTable();
        public int _OracleFecthSize = AppGlobals.OracleFecthSize;
        /// <summary>
        /// Starts at AppGlobals.OracleFecthSize when the instance is created and is kept in the
        /// table as text, converted with ConvS and ConvI.
        /// </summary>
        public int OracleFecthSize
        {
            get { return _OracleFecthSize; }
            set { _OracleFecthSize = value; }
        }
        /// <summary>
        /// Stored under the parameter name HardKey, whose row is written and read with encryption
        /// on in both StoreToConfigTable and LoadFromConfigTable.
        /// </summary>
        public string _HKeyInfo = "";
        public string HKeyInfo
        {
            get { return _HKeyInfo; }
            set { _HKeyInfo = value; }
        }

        /// <summary>
        /// The order of steps matters. Both connections are made first and the management one is
        /// tied to DataConn. InitDefault then uses setters that touch both connections, and only
        /// after that is the table's schema built. With UseManageConn still false at this point,
        /// SetBaseDBConn gets true, so MngeConn starts out reading DataConn's values.
        /// </summary>
        public ServiceConfig()
        {
            DataConn = new DBConnSetting("DataConnection", true);
            MngeConn = new DBConnSetting("ManageConnection", false);
            DataConn.Utility = Utility;
            DataConn._UseBaseDBConn = false;

            MngeConn.Utility = Utility;

            MngeConn.SetBaseDBConn(DataConn, !UseManageConn);
            
            this.InitDefault();

            this.InitConfigTable(_cfgTbl);
        }

        /// <summary>
        /// コンストラクタで呼び出される基本の初期化
        /// 後からLoadされて上書きすることもあるはず
        /// #34
        /// </summary>
        private void InitDefault()
        {
            UseUnicode = true;
            UseManageConn = false;
            ServiceWorkFolder = def_ServiceWorkFolder;
        }

        /// <summary>
        /// Returns true only when the file existed and was read and applied. A missing file is
        /// created from the current values and gives false; read errors are reported through Err
        /// and also give false. The b passed on is false, so only HardKey's row is looked up
        /// encrypted.
        /// </summary>
        public bool Load(string path = null, string dSelectLang = null)
        {
            bool b = false;
            if (path != null)
            {
                ConfigFilePath = path;
            }
            //デフォルトinfoの言語があればデータベースレベルの翻訳を有効にする
            if (dSelectLang != null)
            {
                // Set before the file is read, so a missing file is created with this language;
                // when the file is read, its Language row overrides the value.
                MyLanguage = dSelectLang;
            }

            return this.LoadConfigFile(b);
        }
        /// <summary>
        /// SaveConfigFile reports its own errors through Err, so this catch only sees failures that
        /// escape it.
        /// </summary>
        public void Save() { bool UseBackup = false;
            try
            {
                this.SaveConfigFile(UseBackup);
            }
            catch (Exception ex)
            {
                this.Err.InCatch(MessageTranslator.TransMsg(31388), MessageTranslator.TransMsg(26186), this.ConfigFilePath, ex);
            }
        }

        #region XMLの元のコードと置き換えたもの

        /// <summary>
        /// The table name sets the element name of each row in the written XML, and
        /// EncryptXmlElements and DecryptXmlElements look for that name, ConfigTable. The
        /// two-column key allows one value per setting name and parameter name; adding a duplicate
        /// pair throws, which AddConfigRow turns into false.
        /// </summary>
        private void InitConfigTable(DataTable dt)
        {
            dt.TableName = "ConfigTable";

            // Declare DataColumn and DataRow variables.
            DataColumn column;
            DataColumn[] keys = new DataColumn[2];
            // Create new DataColumn, set DataType, ColumnName and add to DataTable.    
            column = new DataColumn();
            column.DataType = typeof(System.String);
            column.ColumnName = cConfigName;
            column.ReadOnly = false;
            column.Unique = false;
            // Add the Column to the DataColumnCollection.
            dt.Columns.Add(column);
            keys[0] = column;

            column = new DataColumn();
            column.DataType = typeof(System.String);
            column.ColumnName = cParamName;
            column.AutoIncrement = false;
            column.ReadOnly = false;
            column.Unique = false;
            // Add the Column to the DataColumnCollection.
            dt.Columns.Add(column);
            keys[1] = column;

            column = new DataColumn();
            column.DataType = typeof(System.String);
            column.ColumnName = cVal;
            column.AutoIncrement = false;
            column.ReadOnly = false;
            column.Unique = false;
            // Add the Column to the DataColumnCollection.
            dt.Columns.Add(column);

            dt.PrimaryKey = keys;
        }
        /// <summary>
        /// Returns false instead of throwing when the row cannot be added, for example when its key
        /// pair already exists. GetConfigValue and SetConfigValue ignore the result and check with
        /// FindConfigRow first.
        /// </summary>
        private bool AddConfigRow(DataTable dt, string cfgName, string paramName, string val, bool encrypt = false)
        {
            bool ret = true;
            try
            {
                // Declare DataRow variables.
                DataRow row;
                row = dt.NewRow();
                row[cConfigName] = cfgName;
                row[cParamName] = paramName;
                row[cVal] = val;

                // Add the new row to the collection.
                dt.Rows.Add(row);
            }
            catch
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// 20190822 v7.5.3 設定ファイルの形式をXML+Gzipで行くため、従来のDataTable方式から変更。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="exceptDefault"></param>
        private void LoadFromConfigTable(string key, bool exceptDefault = false)
        {
            // Each value is looked up with the current field as its default, so a missing row is
            // added holding the current value and the field keeps that value; the next Save writes
            // those rows. Language is the exception: its default is fixed text, not MyLanguage.
            MyLanguage = GetConfigValue(_cfgTbl, key, cLang, "Japanense");//設定値格納テーブル内列名

            //Data
            this.LoadConnFromConfigTable(key, "", ref DataConn, exceptDefault);

            //Manage
            this.LoadConnFromConfigTable(key, MngeConn.Name + "_", ref MngeConn, exceptDefault);

            // ErrMsgPos and ServiceWorkFolder stay text. UseUnicode, UseManageConn and
            // OracleFecthSize go out through ConvS as defaults and come back through ConvB or
            // ConvI, and their setters run. For example, a stored UseManageConn of true switches
            // MngeConn to its own values here.
            ErrMsgPos = GetConfigValue(_cfgTbl, key, "ErrMsgPos", _ErrMsgPos, exceptDefault);
            UseUnicode = Utility.ConvB(GetConfigValue(_cfgTbl, key, "UseUnicode", Utility.ConvS(_UseUnicode), exceptDefault));
            UseManageConn = Utility.ConvB(GetConfigValue(_cfgTbl, key, "UseManageConn", Utility.ConvS(_UseManageConn), exceptDefault));

            ServiceWorkFolder = GetConfigValue(_cfgTbl, key, "ServiceWorkFolder", _ServiceWorkFolder, exceptDefault);

            OracleFecthSize = Utility.ConvI(GetConfigValue(_cfgTbl, key, "OracleFecthSize", Utility.ConvS(_OracleFecthSize), exceptDefault));

            // HardKey is read with decryption forced on and an empty default, so a missing row
            // adds encrypted names with an empty value.
            HKeyInfo = GetConfigValue(_cfgTbl, key, "HardKey", "", true);
        }

        /// <summary>
        /// Reads one connection's values under names built from soVarHead plus the parameter, e.g.
        /// ManageConnection_Database for the management connection and plain Database for the data
        /// one. Values go straight into the underscore fields. So the Password row holds text
        /// already encrypted with the password key, and no setter rule such as Schema's dbo rule
        /// runs.
        /// </summary>
        private void LoadConnFromConfigTable(
            string soKey, 
            string soVarHead, 
            ref DBConnSetting doconn, 
            bool dupWhenFindNoValue = false       
            )
        {
            //Data
            doconn.DBConnTypeCfgTbl = GetConfigValue(_cfgTbl, soKey, soVarHead + "DBType", "", dupWhenFindNoValue);
            // DBType and DBAuth default to empty text, which the CfgTbl setters ignore, so a
            // missing row leaves the enum value as it was.
            doconn.DBAuthCfgTbl = GetConfigValue(_cfgTbl, soKey, soVarHead + "DBAuth", "", dupWhenFindNoValue);

            doconn._Server = GetConfigValue(_cfgTbl, soKey, soVarHead + "Server", doconn._Server, dupWhenFindNoValue);
            doconn._Database = GetConfigValue(_cfgTbl, soKey, soVarHead + "Database", doconn._Database, dupWhenFindNoValue);
            doconn._Schema = GetConfigValue(_cfgTbl, soKey, soVarHead + "Schema", doconn._Schema, dupWhenFindNoValue);
            doconn._User = GetConfigValue(_cfgTbl, soKey, soVarHead + "User", doconn._User, dupWhenFindNoValue);
            doconn._Password = GetConfigValue(_cfgTbl, soKey, soVarHead + "Password", doconn._Password, dupWhenFindNoValue);
            // The timeout default is AppGlobals.ConnectionTimeout rather than the current field,
            // and ConvI turns the stored text back into an int.
            doconn._ConnectionTimeout = Utility.ConvI(GetConfigValue(_cfgTbl, soKey, soVarHead + "ConnectionTimeout", AppGlobals.ConnectionTimeout.ToString(), dupWhenFindNoValue));

        }

        /// <summary>
        /// 設定値格納テーブルから値を取得する。無い場合は既定値で行を追加し、既定値を返す。
        /// </summary>
        /// <param name="dt">対象のテーブル</param>
        /// <param name="cfgName">設定名</param>
        /// <param name="paramName">パラメータ名</param>
        /// <param name="defaultVal">既定値</param>
        /// <param name="decrypt">キーと値を暗号化して扱う</param>
        private string GetConfigValue(DataTable dt, string cfgName, string paramName, string defaultVal, bool decrypt = false)
        {
            // With decrypt on, the names are encrypted before the lookup, so a match relies on
            // EncryptString producing the same text for the same input; the value is decrypted
            // only when a row is found. A missing row is added with defaultVal as given, and
            // defaultVal is returned; e.g. a missing ErrMsgPos row is added holding the current
            // _ErrMsgPos, and that value comes back.
            string ret = defaultVal;
            if (decrypt)
            {
                cfgName = StringUtility.EncryptString(cfgName, cConfigCryptKey);
                paramName = StringUtility.EncryptString(paramName, cConfigCryptKey);
            }

            DataRow dr = this.FindConfigRow(dt, cfgName, paramName, false);

            if (dr == null)
            {
                this.AddConfigRow(dt, cfgName, paramName, defaultVal, decrypt);
            }
            else
            {
                ret = Utility.ConvS(dr[cVal]);
                if (decrypt) { ret = StringUtility.DecryptString(ret, cConfigCryptKey); }
            }
            return ret;
        }

        /// <summary>
        /// Mirror of LoadFromConfigTable: each parameter it reads is written back under the same
        /// name. A name changed on one side must change on the other, or the value is lost on the
        /// next load.
        /// </summary>
        private void StoreToConfigTable(string key, bool exceptDefault = false)
        {
            // Language is written unencrypted whatever exceptDefault says.
            SetConfigValue(_cfgTbl, key, cLang, MyLanguage, false);//設定値格納テーブル内列名

            //Data
            this.StoreConnToConfigTable(key, "", DataConn, exceptDefault);

            //Manage
            this.StoreConnToConfigTable(key, MngeConn.Name + "_", MngeConn, exceptDefault);

            SetConfigValue(_cfgTbl, key, "ErrMsgPos", _ErrMsgPos, exceptDefault);
            SetConfigValue(_cfgTbl, key, "UseUnicode", Utility.ConvS(_UseUnicode), exceptDefault);
            SetConfigValue(_cfgTbl, key, "UseManageConn", Utility.ConvS(_UseManageConn), exceptDefault);

            SetConfigValue(_cfgTbl, key, "ServiceWorkFolder", Utility.ConvS(_ServiceWorkFolder), exceptDefault);

            SetConfigValue(_cfgTbl, key, "OracleFecthSize", Utility.ConvS(_OracleFecthSize), exceptDefault);

            // HardKey is written with encrypted names and value, matching the forced decryption
            // when it is read.
            SetConfigValue(_cfgTbl, key, "HardKey", HKeyInfo, true);

        }


        /// <summary>
        /// 同列の設定を反復させるメソッド#143
        /// </summary>
        private void StoreConnToConfigTable(
            string soKey,
            string soVarHead,
            DBConnSetting doconn,
            bool dupWhenFindNoValue = false  
            )
        {
            //Data
            SetConfigValue(_cfgTbl, soKey, soVarHead + "DBType", doconn.DBConnTypeCfgTbl, dupWhenFindNoValue);
            // Writes the raw fields, not the resolved properties, so a management connection that
            // reads DataConn's values stores its own, possibly empty, fields. _Password is stored
            // in its already-encrypted form.
            SetConfigValue(_cfgTbl, soKey, soVarHead + "DBAuth", doconn.DBAuthCfgTbl, dupWhenFindNoValue);

            SetConfigValue(_cfgTbl, soKey, soVarHead + "Server", doconn._Server, dupWhenFindNoValue);
            SetConfigValue(_cfgTbl, soKey, soVarHead + "Database", doconn._Database, dupWhenFindNoValue);
            SetConfigValue(_cfgTbl, soKey, soVarHead + "Schema", doconn._Schema, dupWhenFindNoValue);
            SetConfigValue(_cfgTbl, soKey, soVarHead + "User", doconn._User, dupWhenFindNoValue);
            SetConfigValue(_cfgTbl, soKey, soVarHead + "Password", doconn._Password, dupWhenFindNoValue);
            SetConfigValue(_cfgTbl, soKey, soVarHead + "ConnectionTimeout", doconn._ConnectionTimeout.ToString(), dupWhenFindNoValue);
        }
        //#94

        /// <summary>
        /// 設定値格納テーブルへ値を格納する。
        /// </summary>
        /// <param name="dt">対象のテーブル</param>
        /// <param name="cfgName">設定名</param>
        /// <param name="paramName">パラメータ名</param>
        /// <param name="val">値</param>
        /// <param name="encrypt">キーと値を暗号化して格納する</param>
        /// <remarks>20190116V7 暗号化して、保存し、読み込みも暗号化する</remarks>
        private void SetConfigValue(DataTable dt, string cfgName, string paramName, string val, bool encrypt = false)
        {
            // Names are encrypted the same way as in GetConfigValue, so both find the same row.
            // The value is encrypted only when isNotNull holds for it; otherwise it is stored as
            // given.
            if (encrypt)
            {
                cfgName = StringUtility.EncryptString(cfgName, cConfigCryptKey);
                paramName = StringUtility.EncryptString(paramName, cConfigCryptKey);

                if (val.isNotNull()) { val = StringUtility.EncryptString(val, cConfigCryptKey); }
            }

            DataRow dr = this.FindConfigRow(dt, cfgName, paramName, false);

            if (dr == null)
            {
                this.AddConfigRow(dt, cfgName, paramName, val, false);
            }
            else
            {
                // An existing row is updated in place, so a key pair that is found never gains a
                // second row.
                dr[cVal] = val;
                dr.EndEdit();
            }
        }

        /// <summary>
        /// ｺﾝﾌｨｸﾞﾃｰﾌﾞﾙ=設定値格納テーブル#94
        /// </summary>
        /// <param name="dt">ｺﾝﾌｨｸﾞﾃｰﾌﾞﾙ=設定値格納テーブル#94</param>
        /// <param name="cfgName">設定名</param>
        /// <param name="paramName">パラメータ名</param>
        /// <returns></returns>
        /// <example>単一行を返す</example>
        private DataRow FindConfigRow(DataTable dt, string cfgName, string paramName ,bool TryDecrypt = false)
        {
            // Builds a DataTable filter expression. Single quotes in either name are doubled so
            // they stay inside the literal; e.g. O'Hara becomes O''Hara. Returns the first match,
            // or null when there is none; the primary key limits matches to one.
            string uniKey = (
                "[CofigName]='" + EscapeFilterValue(cfgName) + "' and [ParamName]='" + EscapeFilterValue(paramName) + "'");
            DataRow[] dtRow = dt.Select(uniKey);

            if (dtRow.Count() == 0)
            {
                return null;
            }
            return dtRow[0];
        }

        /// <summary>
        /// Null passes through unchanged, and the string concatenation in FindConfigRow then
        /// inserts empty text in its place.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 設定ファイルから読み込んで＝XMLで読み込み
        /// 2017/2/10 #89 Configファイルがなかった場合の処理を改修
        /// </summary>
        /// <param name="decrypt"></param>
        /// <doc>20190822 NoZip固定を廃止</doc>
        private bool LoadConfigFile(bool decrypt = false)
        {
            // The file is a GZip stream of DataTable XML with its schema, in the same form
            // SaveConfigFile writes.
            bool ret = false;
            string path = ConfigFilePath;

            if (File.Exists(path))
            {
                try
                {
                    using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        using (GZipStream gzipStream = new GZipStream(fileStream, System.IO.Compression.CompressionMode.Decompress))
                        {
                            using (var ms = new MemoryStream())
                            {
                                // Decompresses in 1024-byte chunks into memory until Read returns
                                // 0, then rewinds so ReadXml starts at the first byte.
                                byte[] buffer = new byte[1024];
                                while (true)
                                {
                                    var read = gzipStream.Read(buffer, 0, buffer.Length);
                                    if (read == 0)
                                    {
                                        break;
                                    }

                                    ms.Write(buffer, 0, read);
                                }
                                ms.Seek(0, System.IO.SeekOrigin.Begin);

                                // Clear drops the rows but keeps the columns and key, so rows from
                                // an earlier load do not mix with the file's rows.
                                _cfgTbl.Clear();
                                _cfgTbl.ReadXml(ms);
                                this.LoadFromConfigTable(SettingName, decrypt); // cfgTblのキー値からメインキーの設定値になる
                                ret = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Err.InCatch(ex);
                    ret = false;
                }
            }
            else
            {
                // With no file, the current values are written out as a new file and false is
                // returned, so the caller keeps its defaults.
                this.SaveConfigFile(decrypt, true);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 設定ファイルへ書き込んで＝XMLで書き込み
        /// 2017/2/10 #89 Configファイルがなかった場合の処理を改修
        /// </summary>
        /// <param name="encrypt"></param>
        /// <param name="retry"></param>
        /// <doc>20190822 NoZip固定を廃止</doc>
        private void SaveConfigFile(bool encrypt = false, bool retry = true)
        {

            try
            {
                // Fields go into the table before the file is opened, so the file gets the current
                // values plus any rows for other setting names.
                this.StoreToConfigTable(SettingName, encrypt);
                string path = ConfigFilePath;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        using (GZipStream gzipStream = new GZipStream(fileStream, System.IO.Compression.CompressionMode.Compress))
                        {
                            // The XML with schema is written to memory first and then copied into
                            // the GZip stream in one write. Leaving the inner using disposes the
                            // GZip stream before the file stream closes, which writes the
                            // compressed tail into the file.
                            _cfgTbl.WriteXml(ms, System.Data.XmlWriteMode.WriteSchema);
                            ms.WriteTo(gzipStream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Err.InCatch(ex);
            }
        }

        /// <summary>
        /// Replaces the text of the CofigName, ParamName and Val children of each ConfigTable
        /// element with its encrypted form under the given key. An element that throws, for
        /// instance one missing a child, keeps whatever was already changed, and the loop moves on.
        /// When isNull holds for the root's ConfigFile children, the document comes back untouched.
        /// </summary>
        public XDocument EncryptXmlElements(XDocument doc, string key)
        {
            if (doc.Root.Elements("ConfigFile").isNull())
            {
                return doc;
            }

            foreach (XElement element in doc.Root.Elements("ConfigTable"))
            {
                try
                {
                    element.Element(cConfigName).Value = StringUtility.EncryptString(element.Element(cConfigName).Value, key);
                    element.Element(cParamName).Value = StringUtility.EncryptString(element.Element(cParamName).Value, key);
                    element.Element(cVal).Value = StringUtility.EncryptString(element.Element(cVal).Value, key);
                }
                catch (Exception)
                {
                }
            }
            return doc;
        }

        /// <summary>
        /// Reverse of EncryptXmlElements over the same three children, without the ConfigFile
        /// check. Elements that fail are skipped silently, and the same document object is
        /// returned.
        /// </summary>
        public static XDocument DecryptXmlElements(XDocument doc, string key)
        {
            foreach (XElement element in doc.Root.Elements("ConfigTable"))
            {
                try
                {
                    element.Element(cConfigName).Value = StringUtility.DecryptString(element.Element(cConfigName).Value, key);
                    element.Element(cParamName).Value = StringUtility.DecryptString(element.Element(cParamName).Value, key);
                    element.Element(cVal).Value = StringUtility.DecryptString(element.Element(cVal).Value, key);
                }
                catch (Exception)
                {
                }
            }
            return doc;
        }

        /// <summary>
        /// GZip圧縮された設定ファイルをXDocumentとして読み込む
        /// </summary>
        public static XDocument ReadXmlDataFromCfg(string path)
        {
            // Reads the same GZip format as LoadConfigFile into an XDocument. Errors are not
            // caught and reach the caller.
            XDocument doc;
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
            {
                using (GZipStream gzipStream = new GZipStream(fileStream, CompressionMode.Decompress))
                {
                    using (var ms = new MemoryStream())
                    {
                        gzipStream.CopyTo(ms, 1024);
                        ms.Seek(0, SeekOrigin.Begin);
                        doc = XDocument.Load(ms);
                    }
                }
            }
            return doc;
        }

        /// <summary>
        /// XDocumentをGZip圧縮して設定ファイルへ書き込む
        /// </summary>
        public static void WriteXmlDataToCfg(XDocument doc, string path)
        {
            // Writes the same GZip format SaveConfigFile produces, so LoadConfigFile can read the
            // result. Errors are reported through AppStartup.Err rather than thrown.
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        using (GZipStream gzipStream = new GZipStream(fileStream, CompressionMode.Compress))
                        {
                            doc.Save(ms);
                            ms.WriteTo(gzipStream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppStartup.Err.InCatch(ex);
            }
        }

        // 2014/08/21 #64 コマンドライン引数からconfigファイルのパスを取得するメソッドを追加
        /// <summary>
        /// コマンドライン引数からconfigファイルのパスを取得する。"cfg="で指定したものが優先される。
        /// パスでなく名前だけ指定された場合は無視される。
        /// </summary>
        public static string GetArgs(string[] args = null)
        {
            // When args is null, the process's own arguments are scanned and isApp is set; that is
            // the only case that shows a message box.
            string ret = "";
            string cfgArgHead = cArgHeadConfig;
            string eol = "\r\n";
            string cap = MessageTranslator.TransMsg(35368);
            bool isApp = false;

            if (args == null)
            {
                args = System.Environment.GetCommandLineArgs();
                isApp = true;
            }

            // Every argument is checked, so the last cfg= wins. The prefix match ignores case;
            // e.g. CFG=D:\a\x.cfg gives D:\a\x.cfg.
            foreach (string arg in args)
            {
                if (arg.ToUpper().StartsWith(cfgArgHead.ToUpper()))
                {
                    ret = arg.Substring(cfgArgHead.Length, arg.Length - cfgArgHead.Length);
                }
            }
            // A value with neither a colon nor a backslash, such as x.cfg, counts as a bare name
            // and is cleared to empty text, while sub\x.cfg is kept.
            if (!String.IsNullOrEmpty(ret) && ret.IndexOf(":") < 0 && ret.IndexOf(@"\") < 0)
            {
                if (isApp)
                {
                    MessageBox.Show(MessageTranslator.TransMsg(31389) + eol +
                        MessageTranslator.TransMsg(31390), cap,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                ret = "";
            }

            return ret;
        }

        /// <summary>
        /// 2014/08/21 #64 デフォルトコンフィグパスを取得するメソッドにコマンドライン引数（起動時に「cfg=」で始まるもの）を介入。
        /// 2014/03/30 #25 exeファイルが実行されているフォルダ内を標準のコンフィグフォルダに変更。
        /// サービスのexeで呼び出された場合は、exeと同じ場所のcfgをデフォルトにする。
        /// </summary>
        public static string GetConfigPath()
        {
            // On a web server the path comes from the message table and no arguments are read.
            if (MessageTranslator.IsWebServer) { return MessageTranslator.TransMsg(44392); }

            string s = "";
            string ext = cExt;
            string svName = exeSvName;


            string fileNameNPath = Application.ExecutablePath;
            string fileNameN = Path.GetFileNameWithoutExtension(fileNameNPath);

            // These two executables share one file name. RaldaVel1.exe started in C:\w gives
            // C:\w\Tx41.cfg.
            if (fileNameN.ToLower() == "raldavel1" || fileNameN.ToLower() == "studyprg")
            {
                fileNameN = "Tx41";
            }

            // A cfg= argument takes priority over both name-based rules below.
            s = GetArgs(null);
   
            if (String.IsNullOrEmpty(s))
            {
                // The check uses Contains, not equality, ignoring case. Any executable whose name
                // includes TxService41, for example C:\svc\TxService41.exe, gets
                // C:\svc\TxService41.cfg beside it, whatever the current folder is.
                bool isSvARGdup = fileNameN.ToUpper().Contains(svName.ToUpper()); 
                if (isSvARGdup)
                {
                    s = Path.ChangeExtension(Application.ExecutablePath, ext);
                }
                else
                {
                    string folderPath = Environment.CurrentDirectory;

                    // The service tool started in C:\t looks for C:\t\TxService41.cfg, the
                    // service's file name in the current folder.
                    if (fileNameN.ToLower() == "txservicetool41")
                    {
                        fileNameN = svName;
                    }

                    // Other programs use the current folder, not the executable's; e.g. Order.exe
                    // run from D:\work gives D:\work\Order.cfg.
                    s = Path.ChangeExtension((Path.Combine(folderPath, fileNameN)), ext);
                }
            }

            return s;
        }
        //#99 複数の外部定義を管理する

        public string SettingName
        {
            // Resolved lazily, like ConfigFilePath. It is the CofigName part of every row key, so
            // one file can hold several settings groups side by side.
            get
            {
                if (_SettingName.isNull())
                {
                    _SettingName = GetSettingNameFromArgs();
                }
                return _SettingName;
            }
            set { _SettingName = value; }
        }
        private string _SettingName;

        /// <summary>
        /// The last setting= argument wins, matched without regard to case; with none, cDefault is
        /// returned.
        /// </summary>
        private string GetSettingNameFromArgs()
        {
            string s = cDefault;
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg.ToUpper().StartsWith(cArgHeadSettingName.ToUpper()))
                {
                    s = TextExtensions.Substr(arg, cArgHeadSettingName.Length);
                }
            }
            return s;
        }

        public static string GetSvDBFile()
        {
            //今動いているサーバーサイドのパスを取得
            string path = null;
            // Returns null when the subkey is missing and empty text when it has no Path value.
            // Otherwise it returns the service's file name in that folder; e.g. a Path of D:\Tx\
            // gives D:\Tx\TxService41.cfg.
            RegistryKey regRoot = Registry.LocalMachine.OpenSubKey(cTx41SvPath);
            if (regRoot != null)
            {
                string svPath = (string)regRoot.GetValue("Path");
                string cfgFilePath = "";
                if (svPath.isNotNull())
                {
                    cfgFilePath = Path.Combine(svPath, exeSvName);
                    cfgFilePath = Path.ChangeExtension(cfgFilePath, cExt);
                }
                path = cfgFilePath;
                regRoot.Close();
            }
            return path;
        }
        /// <summary>
        /// 20180724 外部サーバーが忘れてしまう場合は、configファイル名まで指定する必要有 #99MT
        /// 20181109
        /// </summary>
        public string SetConfigFolderPath(string path)
        {

            // CreateSubKey opens the subkey or creates it, which needs write access to
            // HKEY_LOCAL_MACHINE. A backslash is appended to the stored Path, which GetSvDBFile's
            // Path.Combine accepts. The argument is returned unchanged.
            RegistryKey regRoot = Registry.LocalMachine.CreateSubKey(cTx41SvPath);
            if (regRoot != null)
            {
                regRoot.SetValue("Path", path + @"\");
                regRoot.Close();
            }
            return path;
        }

        /// <summary>
        /// サービス設定を自動起動・遅延起動へ#127
        /// </summary>
        /// <returns></returns>
        public bool SetServiceStartTypeToReg(int xi, bool DelayedAutoStart = false)  //20190402 netstatで見てみると遅延起動ではない+#127
        {
            // xi is written as the service's Start value, which Windows reads as the start type (2
            // automatic, 3 manual, 4 disabled), and DelayedAutoStart becomes 1 or 0. A missing key
            // or any exception gives false.
            try
            {
                RegistryKey regRoot = Registry.LocalMachine.OpenSubKey(cSV40RegPath, true);
                if (regRoot == null) { return false; }

                regRoot.SetValue("Start", xi);
                regRoot.SetValue("DelayedAutoStart", Convert.ToInt32(DelayedAutoStart));

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// 20180530 #99対応 常駐サービスのプロパティにconfigのフォルダパスを記録。（このプロパティをキーに常駐アプリはconfigの読み込みを行う）
        /// </summary>
        public bool SetServiceCfgFilePathToReg(string cfgPath)
        {
            // Rewrites the service command line so it ends with one quoted cfg= argument. Any
            // existing cfg= part and what follows it is cut off before the new path is appended;
            // e.g. "C:\svc\TxService41.exe" cfg="C:\old.cfg" becomes "C:\svc\TxService41.exe"
            // cfg="D:\new.cfg". Returns false when the key or ImagePath is missing or on an
            // exception; the finally block closes the key.
            RegistryKey regRoot = null;

            try
            {
                regRoot = Registry.LocalMachine.OpenSubKey(cSV40RegPath, true);
                if (regRoot == null) { return false; }

                string imagePath = Utility.ConvS(regRoot.GetValue("ImagePath", ""));
                if (imagePath.isNull())
                {
                    return false;
                }

                int pos = TextExtensions.Pos(imagePath, cArgHeadConfig, false);
                if (pos > 0)
                {
                    imagePath = TextExtensions.Substr(imagePath, 0, pos);
                }
                imagePath = imagePath.Trim();
                imagePath = imagePath + " cfg=\"" + cfgPath + "\"";

                regRoot.SetValue("ImagePath", imagePath);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                if (regRoot != null) { regRoot.Close(); }
            }
        }

        /// <summary>
        /// Sets the account the service runs under to the built-in LocalService account by writing
        /// ObjectName. Returns false when the key is missing or the write fails.
        /// </summary>
        public bool SetServiceLogOnUserToReg()
        {
            RegistryKey regRoot = null;
            try
            {
                regRoot = Registry.LocalMachine.OpenSubKey(cSV40RegPath, true);
                if (regRoot == null) { return false; }

                regRoot.SetValue("ObjectName", @"NT AUTHORITY\LocalService");

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                if (regRoot != null) { regRoot.Close(); }
            }
        }

        /// <summary>
        /// 20180530 #99対応 常駐サービスのプロパティからconfigのファイルパスを取得。
        /// </summary>
        public string GetWinServiceCfgFilePath()
        {
            // Reads back what SetServiceCfgFilePathToReg writes: the text after cfg= in ImagePath,
            // with surrounding double quotes removed; e.g. cfg="D:\new.cfg" gives D:\new.cfg. A
            // missing key, empty ImagePath, no cfg= or an exception each give empty text.
            RegistryKey regRoot = null;
            string pArgHeadConfig = cArgHeadConfig;

            try
            {
                regRoot = Registry.LocalMachine.OpenSubKey(cSV40RegPath, true);
                if (regRoot == null) { return ""; }

                string imagePath = Utility.ConvS( regRoot.GetValue("ImagePath", ""));
                if (imagePath.isNull())
                {
                    return "";
                }

                int pos = TextExtensions.Pos(imagePath, pArgHeadConfig, false);
                if (pos > 0)
                {
                    imagePath = TextExtensions.Substr(imagePath, pos + pArgHeadConfig.Length, imagePath.Length);
                }
                else
                {
                    return "";
                }
                imagePath.Trim();

                // Quotes are removed only when the text both starts and ends with one.
                if (imagePath.StartsWith("\"") && imagePath.EndsWith("\""))
                {
                    imagePath = Utility.RemoveDoubleQuotation(imagePath);
                }

                return imagePath;
            }
            catch (Exception ex)
            {
                return "";
            }
            finally
            {
                if (regRoot != null) { regRoot.Close(); }
            }
        }

        /// <summary>
        /// -1 signals that the service key is missing; otherwise the Start value is returned as an
        /// int.
        /// </summary>
        public int GetServiceStartTypeFromReg()
        {
            RegistryKey regRoot = Registry.LocalMachine.OpenSubKey(cSV40RegPath, false);
            if (regRoot != null) { return Utility.ConvI(regRoot.GetValue("Start")); }
            return -1;
        }
        /// <summary>
        /// Same as above for DelayedAutoStart, where 1 means delayed start.
        /// </summary>
        public int GetServiceDelayedAutoStartFromReg()
        {
            RegistryKey regRoot = Registry.LocalMachine.OpenSubKey(cSV40RegPath, false);
            if (regRoot != null) { return Utility.ConvI(regRoot.GetValue("DelayedAutoStart")); }
            return -1;
        }

        #endregion


        /// <summary>
        /// 接続設定の小オブジェクト
        /// </summary>
        public class DBConnSetting
        {
            /// <summary>
            /// Key for the stored password: Password's setter encrypts with it and its getter
            /// decrypts, so _Password and the file's Password row hold encrypted text.
            /// </summary>
            private const string cPasswordCryptKey = "<password-encryption-key>";

            /// <summary>
            /// Connection to inherit from while _UseBaseDBConn is true; SetBaseDBConn sets it.
            /// </summary>
            public DBConnSetting _BaseDBConn = null;


            private TDBConnType defaultDBConnType = TDBConnType.MSSQLType;
            private TDBAuth defaultDBAuth = TDBAuth.DBServerAuth;

            /// <summary>
            /// Null means not set. The DBConnType and DBAuth getters then fall back to MSSQLType
            /// and DBServerAuth, and the CfgTbl getters give empty text.
            /// </summary>
            public TDBConnType? _DBConnType = null;
            public TDBAuth? _DBAuth = null;

            /// <summary>
            /// Switching inheritance off copies the base's type, auth, server, database, schema,
            /// user and password into this object when it has no user yet, so it starts as a copy
            /// of the base instead of the built-in defaults. The timeout is not copied, and a
            /// connection that already has a user keeps its own values.
            /// </summary>
            public bool UseBaseDBConn
            {
                get
                {
                    return  _UseBaseDBConn.Value;
                }
                set
                {
                    bool b = value;
                    if (!b)
                    {
                        if (_BaseDBConn != null)
                        {
                            if (_User.isNull())
                            {
                                CopyBaseDBCfgProperty(_BaseDBConn);
                            }
                        }
                    }
                    _UseBaseDBConn = b;
                }
            }
            private void CopyBaseDBCfgProperty(DBConnSetting baseDBConn)
            {
                if (baseDBConn != null)
                {
                    _DBAuth = baseDBConn._DBAuth;
                    _DBConnType = baseDBConn._DBConnType;
                    _Server = baseDBConn._Server;
                    _Database = baseDBConn._Database;
                    _Schema = baseDBConn._Schema;
                    _User = baseDBConn._User;
                    _Password = baseDBConn._Password;
                }
            }

            public AppUtilities Utility = AppStartup.Ui;
            /// <summary>
            /// Nullable, but the value getters below treat null the same as false.
            /// </summary>
            public bool? _UseBaseDBConn = false;
            /// <summary>このコネクションのタイトル</summary>
            public string Name = "";

            /// <summary>サーバー名称</summary>
            private string defaultServer = "localhost";

            /// <summary>データベース名称</summary>
            private string defaultDatabase = "TxDemoData41";

            /// <summary>スキーマ</summary>
            private string defaultSchema = "dbo";

            /// <summary>ユーザー名称</summary>
            private string defaultUser = "sa";

            /// <summary>パスワード</summary>
            private string defaultPassword = MessageTranslator.TransMsg(35357);

            /// <summary>デフォルトのコネクションタイムアウトは100秒にする</summary>
            private int defaultConnectionTimeout = 100;

            /// <summary>サーバー名称</summary>
            public string _Server = "";

            /// <summary>コネクションタイムアウト秒(0の場合は無制限)</summary>
            public int _ConnectionTimeout = AppGlobals.ConnectionTimeout;

            /// <summary>データベース名称For MSSQL</summary>
            public string _Database = "";

            /// <summary>スキーマ名称For Oracle</summary>
            public string _Schema = "";

            /// <summary>ユーザー名称</summary>
            public string _User = "";

            /// <summary>パスワード（暗号化して保持）</summary>
            public string _Password = "";

            private bool _UseUnicode = true;

            /// <summary>
            /// setDefault true fills the fields through the setters from the built-in defaults.
            /// False leaves them empty, so the getters fall back field by field to the base
            /// connection or the defaults.
            /// </summary>
            public DBConnSetting(string connactionName, bool setDefault)
            {
                Name = connactionName;
                if (setDefault) { SetDefault(); }
            }

            /// <summary>
            /// 既定のDBにセット
            /// </summary>
            public void SetDefault()
            {
                // Runs through the setters, so the password is stored encrypted. Schema is set
                // while _User is still empty, so its sa rule does not apply here.
                DBConnType = defaultDBConnType;
                DBAuth = defaultDBAuth;
                Server = defaultServer;
                Database = defaultDatabase;
                Schema = defaultSchema;
                User = defaultUser;
                Password = defaultPassword;
            }

            /// <summary>
            /// ベースとなる接続設定をセット
            /// </summary>
            public void SetBaseDBConn(DBConnSetting baseDBConn, bool UseBaseDBConn)
            {
                // Sets the flag field directly, bypassing the UseBaseDBConn setter, so no values
                // are copied.
                _BaseDBConn = baseDBConn;
                _UseBaseDBConn = UseBaseDBConn;
            }

            /// <summary>
            /// 別の設定と同じかを判定
            /// </summary>
            public bool IsSameSetting(DBConnSetting anotherDBConn)
            {
                    // Compares the stored fields, not the resolved properties, and leaves out
                    // password and timeout. Two connections that both inherit everything and have
                    // empty fields compare equal.
                    if (_DBAuth == anotherDBConn._DBAuth
                        &&
                        _DBConnType == anotherDBConn._DBConnType
                        &&
                        _Server == anotherDBConn._Server
                        &&
                        _Database == anotherDBConn._Database
                        &&
                        _Schema == anotherDBConn._Schema
                        &&
                        _User == anotherDBConn._User
                        )
                    {
                        return true;
                    }

                return false;
            }

            public TDBConnType DBConnType
            {
                get
                {
                    // When inheriting, the base's resolved type is returned, so a chain of bases
                    // is followed to its end.
                    return !_UseBaseDBConn.HasValue || _UseBaseDBConn == false ? 
                        _DBConnType ?? TDBConnType.MSSQLType :
                        _BaseDBConn.DBConnType;
                }
                set { _DBConnType = value; }
            }

            /// <summary>
            /// Text form used in the file: the enum member name, or empty text when unset. The
            /// setter ignores empty text, and because Enum.Parse throws on an unknown name,
            /// unparseable text leaves the value unchanged.
            /// </summary>
            public string DBConnTypeCfgTbl
            {
                get
                {
                    string ret = "";
                    if (_DBConnType != null)
                        ret = Enum.GetName(typeof(TDBConnType), _DBConnType);

                    return ret;
                }
                set
                {
                    if (value != "")
                    {
                        try
                        {
                            _DBConnType = (TDBConnType)Enum.Parse(typeof(TDBConnType), value);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            public TDBAuth DBAuth
            {
                get
                {
                    return !_UseBaseDBConn.HasValue || _UseBaseDBConn == false ?
                        _DBAuth ?? TDBAuth.DBServerAuth : 
                        _BaseDBConn.DBAuth;
                }
                set { _DBAuth = value; }
            }

            /// <summary>
            /// Same text mapping as DBConnTypeCfgTbl, for the authentication kind.
            /// </summary>
            public string DBAuthCfgTbl
            {
                get
                {
                    string ret = "";
                    if (_DBAuth != null)
                        ret = Enum.GetName(typeof(TDBAuth), _DBAuth);

                    return ret;
                }
                set
                {
                    if (value != "")
                    {
                        try
                        {
                            _DBAuth = (TDBAuth)Enum.Parse(typeof(TDBAuth), value);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            public string Server
            {
                get
                {
                    // Fallback order: the base's value when inheriting and a base exists,
                    // otherwise the own value, otherwise localhost. E.g. not inheriting with
                    // _Server empty gives localhost.
                    return _UseBaseDBConn != true || _BaseDBConn == null ?
                        _Server.isNotNull() ? _Server : defaultServer :
                        _BaseDBConn.Server;
                }
                set { _Server = value; }
            }

            /// <summary>
            /// ConnectionTimeout
            /// </summary>
            public int ConnectionTimeout
            {
                // Same fallback order: the own value while isNotNull holds for it, otherwise the
                // 100-second default.
                get
                {
                    return _UseBaseDBConn != true || _BaseDBConn == null ?
                        _ConnectionTimeout.isNotNull() ? _ConnectionTimeout : defaultConnectionTimeout :
                        _BaseDBConn.ConnectionTimeout;
                }
                set
                {
                    _ConnectionTimeout = value;
                }
            }

            /// <summary>
            /// Same fallback as Server, ending at the built-in database name.
            /// </summary>
            public string Database
            {
                get
                {
                    return _UseBaseDBConn != true || _BaseDBConn == null ? 
                        _Database.isNotNull() ? _Database : defaultDatabase : 
                        _BaseDBConn.Database;
                }
                set { _Database = value; }
            }

            /// <summary>
            /// スキーマ
            /// </summary>
            public string Schema
            {
                get
                {
                    return _UseBaseDBConn != true || _BaseDBConn == null ?
                        _Schema.isNotNull() ? _Schema : defaultSchema :
                        _BaseDBConn.Schema;
                }
                set
                {
                    // An empty schema for an MSSQL connection whose user is sa, in any case,
                    // becomes dbo. The check reads _User, so User must be set before Schema for
                    // the rule to apply.
                    string s = value;
                    // 20180130 #51 ＭＳＳＱＬの場合、ユーザー名称（SA）の場合でスキーマがなかったらDBOを格納
                    if (_DBConnType == TDBConnType.MSSQLType && this._User.ToUpper() == "SA" && s == "")
                    {
                        s = "dbo";
                    }
                    _Schema = s; 
                }
            }

            /// <summary>
            /// Same fallback as Server, ending at the built-in user name.
            /// </summary>
            public string User
            {
                get
                {
                    return _UseBaseDBConn != true || _BaseDBConn == null ?
                        _User.isNotNull() ? _User : defaultUser :
                        _BaseDBConn.User;
                }
                set { _User = value; }
            }

            public string Password
            {
                get
                {
                    string ret = "";
                    // When inheriting, returns the base's decrypted password. An empty own value
                    // gives the built-in default without decryption, and text that fails to
                    // decrypt gives empty text instead of throwing.
                    if (_UseBaseDBConn == true && _BaseDBConn != null)
                    {
                        return _BaseDBConn.Password;
                    }
                    if (_Password.isNull())
                    {
                        return defaultPassword;
                    }
                    try
                    {
                        ret = StringUtility.DecryptString(_Password, cPasswordCryptKey);
                    }
                    catch (Exception)
                    {
                        ret = "";
                    }
                    return ret;
                }
                set
                {
                    // The value is encrypted before being kept, so _Password and the file only
                    // ever receive encrypted text through this setter.
                    _Password = StringUtility.EncryptString(value, cPasswordCryptKey);
                }
            }

            // 20180207 UTF-8で扱う場合にtrue
            public bool UseUnicode { get { return _UseUnicode; } set { _UseUnicode = value; } }
        }
    }
}

/*
 * Holds the settings for one database connection: server, database, schema, credentials, timeout,
 * version, the Unicode flag and the database kind. Setting DBConnType also sets DBType, and
 * SQLType and SchemaName are worked out from DBType each time they are read. Clone gives a shallow
 * copy whose settings can be changed without touching the original's fields.
 */
using System.Globalization;
namespace AlneNix
{
    /// <summary>
    /// DB単独専用のため、AppSettings、他のLibに依存しないのが望ましい。
    /// </summary>
    public class DbConnectionSettings
    {
        /// <summary>
        /// Given by the second constructor; the parameterless one leaves it null.
        /// </summary>
        public DbLibrary _dbLib;


        TDBType dbType;
        TDBConnType dbConnType;
        int dbVer = 0;

        TDBAuth dbAuth;
        string server, database, schema, user, password;
        int connectionTimeout;

        bool useUnicode = false;
        public DbConnectionSettings()
        {
        }
        public DbConnectionSettings(DbLibrary dbLib)
        {
            _dbLib = dbLib;
        }
        public TDBType DBType
        {
            get { return this.dbType; }
            set { 
                // Setting DBType does not touch dbConnType, so the two can disagree if DBType is
                // set after DBConnType.
                this.dbType = value;
            } 
        }
        public TDBConnType DBConnType
        {
            get { return this.dbConnType; }
            set
            {
                this.dbConnType = value;
                // Maps the connection kind to its database kind. Both Oracle connection kinds, for
                // example OracleODPType, give OracleType, and a value not listed leaves DBType
                // unchanged.
                switch (value)
                {
                    case TDBConnType.MSSQLType: DBType = TDBType.MSSQLType;break;
                    case TDBConnType.OracleType: DBType = TDBType.OracleType; break;
                    case TDBConnType.OracleODPType: DBType = TDBType.OracleType; break;

                    case TDBConnType.PostgreSQLType: DBType = TDBType.PostgreSQLType; break;
                    case TDBConnType.MDBType: DBType = TDBType.MDBType; break;
                    case TDBConnType.DB2Type: DBType = TDBType.DB2Type; break;
                    case TDBConnType.UnKnownDBType: DBType = TDBType.UnKnownDBType; break;
                }
            }
        }
        public int DBVer
        {
            get { return this.dbVer; }
            set { this.dbVer = value; }
        }
        public TSQLType SQLType
        {
            get
            {
                var sql = TSQLType.SQLType0;
                // Oracle gives SQLType0; every other DBType, UnKnownDBType included, gives
                // SQLType1.
                switch (DBType)
                {
                    case TDBType.OracleType: sql = TSQLType.SQLType0; break;
                    default: sql = TSQLType.SQLType1; break;
                }
                return sql;
            }
        }
        /// <summary>DB認証情報</summary>
        public TDBAuth DBAuth
        {
            get { return this.dbAuth; }
            set { this.dbAuth = value; }
        }
        /// <summary>サーバ名</summary>
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }
        /// <summary>データベース名</summary>
        public string Database
        {
            get { return this.database; }
            set { this.database = value; }
        }
        /// <summary>スキーマ</summary>
        public string Schema
        {
            get { return schema; }
            set { schema = value; }
        }
        /// <summary>スキーマ名</summary>
        public string SchemaName
        {
            get
            {
                // Oracle uses the schema alone. Other kinds prefix the database name when
                // TextExtensions.isNotNull accepts it, so Database "inv" and Schema "dbo" give
                // "inv.dbo".
                if (this.DBType == TDBType.OracleType)
                {
                    return this.Schema;
                }
                else
                {
                    if (TextExtensions.isNotNull(this.Database))
                    {
                        return this.Database + ".".ToString(CultureInfo.InvariantCulture) + this.Schema;
                    }
                    return this.Schema;
                }
            }
        }
        /// <summary>ユーザーID</summary>
        public string User
        {
            get { return user; }
            set { user = value; }
        }
        /// <summary>パスワード</summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>接続タイムアウト</summary>
        public int ConnectionTimeout
        {
            get { return this.connectionTimeout; }
            set { this.connectionTimeout = value; }
        }
        public bool UseUnicode
        {
            get { return this.useUnicode; }
            set { this.useUnicode = value; }
        }
        public DbConnectionSettings Clone()
        {
            // MemberwiseClone copies each field, so the copy's strings and enums can be changed on
            // their own, but _dbLib still refers to the same DbLibrary object.
            return (DbConnectionSettings)this.MemberwiseClone();
        }
    }
}

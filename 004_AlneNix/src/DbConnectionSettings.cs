/*
 * Holds the parameters for one database connection: type, server, database, schema, credentials,
 * timeout and Unicode flag. Setting DBConnType also sets DBType, and SQLType and SchemaName are
 * derived from DBType and the stored names. Clone makes a shallow copy, so a template can be
 * varied without changing the original.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using System.ServiceProcess;
using NonMailNet;

namespace AlneNix
{
    //DB接続設定のクラス
    public class DbConnectionSettings
    {
        /// <summary>
        /// Set only by the second constructor; it stays null after the parameterless one.
        /// </summary>
        public DbControl _dbLib;

        public DbConnectionSettings()
        {
        }

        public DbConnectionSettings(DbControl dbLib)
        {
            _dbLib = dbLib;
        }
        private TDBType _DBType;
        private TDBConnType _DBConnType;
        private int _DBVer;
        private TDBAuth _DBAuth;
        private string _Server;
        private string _Database;
        private string _Schema;
        private string _User;
        private string _Password;
        private int _ConnectionTimeout;
        private bool _UseUnicode;

        public TDBType DBType
        {
            get => _DBType;
            set => _DBType = value;
        }

        /// <summary>
        /// Setting this overwrites DBType, so a caller that wants a different DBType must set it
        /// after this property. Both Oracle connection types map to OracleType. A value with no
        /// case leaves DBType unchanged.
        /// </summary>
        public TDBConnType DBConnType
        {
            get => _DBConnType;
            set
            {
		        _DBConnType = value;
		        switch (value)
		        {
                    case TDBConnType.MSSQLType:
                    {
                        DBType = TDBType.MSSQLType;
                        break;
                    }
		            case TDBConnType.OracleType:
                    case TDBConnType.OracleODPType:
                    {
                        DBType = TDBType.OracleType;
                        break;
                    }
		            case TDBConnType.PostgreSQLType:
                    {
                        DBType = TDBType.PostgreSQLType;
                        break;
                    }
		            case TDBConnType.MDBType:
                    {
                        DBType = TDBType.MDBType;
                        break;
                    }
		            case TDBConnType.DB2Type:
                    {
                        DBType = TDBType.DB2Type;
                        break;
                    }
					case TDBConnType.UnKnownDBType:
					{
						DBType = TDBType.UnKnownDBType;
						break;
					}
		        }
            }
        }

        public int DatabaseVersion
        {
            get => _DBVer;
            set => _DBVer = value;
        }

        /// <summary>
        /// Only OracleType yields SQLType0. Every other DBType, including UnKnownDBType, yields
        /// SQLType1, so the initial value of rtn is always replaced.
        /// </summary>
        public TSQLType SQLType
        {
            get
            {
                TSQLType rtn = TSQLType.SQLType0;
                switch (DBType)
                {
                    case TDBType.OracleType:
                        rtn = TSQLType.SQLType0;
                        break;
                    default:
                        rtn = TSQLType.SQLType1;
                        break;
                }
                return rtn;
            }
        }
        
        public TDBAuth DBAuth
        {
            get => _DBAuth;
            set => _DBAuth = value;
        }

        public string Server
        {
            get => _Server;
            set => _Server = value;
        }
        public string Database
        {
            get => _Database;
            set => _Database = value;
        }

        public string Schema
        {
            get => _Schema;
            set => _Schema = value;
        }

        /// <summary>
        /// For a non-Oracle type with Database "Sales" and Schema "dbo", the result is "Sales.dbo";
        /// with Oracle the result is "dbo".
        /// </summary>
        public string SchemaName
        {
            get
            {
                if (DBType == TDBType.OracleType)
                {
		            //Oracleの時；通常Schema名はDBユーザ名と一致する。
		            //シノニム設定して、スキーマ間接続している場合を考慮し、Schema名を返す。
                    return Schema;
                }
		        else if (TextExtensions.isNotNull(Database))
		        {
		            //SQLserver,PostgreSQL,DB2などのスキーマ名はDatabase名.Schema名
                    return Database + "." + Schema;
		        }
                else
                {
                    // Reached when Database fails isNotNull, so only the schema is returned.
                    return Schema;
                }
            }
        }

        public string User
        {
            get => _User;
            set => _User = value;
        }

        public string Password
        {
            get => _Password;
            set => _Password = value;
        }

        public int ConnectionTimeout
        {
            get => _ConnectionTimeout;
            set => _ConnectionTimeout = value;
        }

        public bool UseUnicode
        {
            get => _UseUnicode;
            set => _UseUnicode = value;
        }

        /// <summary>
        /// MemberwiseClone copies field by field: the copy gets its own enum, number and string
        /// fields, but _dbLib points to the same object as the original.
        /// </summary>
        public DbConnectionSettings Clone()
        {
            return (DbConnectionSettings)MemberwiseClone();
        }
    }
} //end namespace AlneNix

/*
 * Builds a provider-specific connection and command pair from a database type name, reading
 * server, database, user and encrypted password from static MessageTranslator members. The caller
 * passes its own DbConnection and DbCommand by reference and gets them replaced with SQL Server,
 * System.Data.OracleClient or managed ODP.NET objects. Only the connection receives a connection
 * string; the command is created empty and is not tied to the connection here. The password is run
 * through StringUtility.DecryptString with PasswordKey on every call.
 */
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
namespace AlneNix
{
    public class ConnectionFactory
    {
        /// <summary>
        /// Key text handed to StringUtility.DecryptString for every provider; it has to match the
        /// key the stored password was encrypted with, because DecryptString hands back its input
        /// unchanged when decryption fails.
        /// </summary>
        private const string PasswordKey = "YOUR_PASSWORD_KEY";

        /// <summary>
        /// データベース種別を受けてDbConnectionとDbCommandをセットします。
        /// </summary>
        /// <param name="dDBType">MSSQLType,OracleType,OracleODPTypeなどの文字列</param>
        /// <param name="_dbConn">セット対象のConnection</param>
        /// <param name="_dbcmd">セット対象のCommand</param>
        /// <remarks></remarks>
        public static void SetConnection(string dDBType, ref DbConnection _dbConn, ref DbCommand _dbcmd)
        {
            // A type name that matches no case leaves both ref arguments holding whatever the
            // caller passed in.
            switch (dDBType)
            {
                case "MSSQLType":
                    _dbConn = new SqlConnection();
                    _dbcmd = new SqlCommand();

                    SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder();
                    scsb.DataSource = MessageTranslator.SvName;
                    scsb.InitialCatalog = MessageTranslator.DbName;     // DB名
                    // Product name and version become the application name the server records for
                    // this session.
                    scsb.ApplicationName = Application.ProductName + " " + Application.ProductVersion;
                    scsb.IntegratedSecurity = false;      // Windows認証ではない
                    scsb.UserID = MessageTranslator.UsName;  // ユーザー名
                    scsb.Password = (StringUtility.DecryptString(MessageTranslator.PWord, PasswordKey));    // パスワード
                    _dbConn.ConnectionString = scsb.ConnectionString;
                    break;
                case "OracleType":

                    _dbConn = new OracleConnection();
                    _dbcmd = new OracleCommand();
                    OracleConnectionStringBuilder ocsb = new OracleConnectionStringBuilder();

                    ocsb.DataSource = MessageTranslator.SvName;
                    // Keeps the password readable from ConnectionString after the connection is
                    // opened.
                    ocsb.PersistSecurityInfo = true;
                    ocsb.IntegratedSecurity = false;  // Windows認証ではない
                    ocsb.UserID = MessageTranslator.UsName;  // ユーザー名
                    ocsb.Password = (StringUtility.DecryptString(MessageTranslator.PWord, PasswordKey));    // パスワード
                    _dbConn.ConnectionString = ocsb.ConnectionString;

                    break;
                case "OracleODPType":
                    // The managed ODP.NET types are written with full names because the
                    // System.Data.OracleClient using brings in classes with the same names.
                    _dbConn = new Oracle.ManagedDataAccess.Client.OracleConnection();
                    _dbcmd = new Oracle.ManagedDataAccess.Client.OracleCommand();
                    Oracle.ManagedDataAccess.Client.OracleConnectionStringBuilder gcsb = new Oracle.ManagedDataAccess.Client.OracleConnectionStringBuilder();

                    // ConnectionStringで利用できるキーワードは以下等から確認してください。
                    // https://docs.oracle.com/cd/E51711_01/DR/ODPNET_402/html/odpdg_in20.htm
                    // https://docs.oracle.com/cd/E51711_01/DR/ODPNET_402/html/odpdg_prog5.htm
                    gcsb.PersistSecurityInfo = true;      // PasswordをConnectionStringから取得できる状態にする

                    // Builds a full connect descriptor rather than a TNS alias, so SvName must be
                    // a host and DbName a service name: with SvName "dbhost" and DbName "ORCL" the
                    // text reads Data Source=(DESCRIPTION = (ADDRESS_LIST = (ADDRESS = (PROTOCOL =
                    // TCP)(HOST = dbhost)(PORT = 1521)))(CONNECT_DATA = (SERVICE_NAME = ORCL)));
                    System.Text.StringBuilder connSb = new System.Text.StringBuilder();

                    connSb.Append("User Id=");
                    connSb.Append(MessageTranslator.UsName);
                    connSb.Append("; ");

                    connSb.Append("Password=");
                    connSb.Append(StringUtility.DecryptString(MessageTranslator.PWord, PasswordKey));    // パスワード
                    connSb.Append(";");

                    connSb.Append("Data Source=(DESCRIPTION = (ADDRESS_LIST = ");
                    connSb.Append("(ADDRESS = (PROTOCOL = TCP)(HOST = ");
                    connSb.Append(MessageTranslator.SvName);
                    connSb.Append(")");
                    connSb.Append("(PORT = 1521)))(CONNECT_DATA = ");      // ポート番号は1521を指定(Oracle規定値かつパラメータ未指定時の規定値)
                    connSb.Append("(SERVICE_NAME = ");

                    connSb.Append(MessageTranslator.DbName);
                    connSb.Append(")));");

                    // Passing the text through the builder parses it into keywords, so badly
                    // formed text throws here rather than when the connection is opened.
                    gcsb.ConnectionString = connSb.ToString();

                    _dbConn.ConnectionString = gcsb.ConnectionString;
                    break;

            }
        }
    }
}

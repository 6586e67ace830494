/*
 * Exception that carries database error details, such as the failing SQL, as key/value pairs on a
 * lazily created list, along with flags and message fields.
 */
using System.Collections.Generic;

namespace AlneNix
{
    public class DbOperationException : System.Exception
    {
        public List<TKeyVal> KeyValList;
        public bool EmergencyErr;
        public System.Data.Common.DbException DbErr;
        public int MsgType;
        public bool isDoujiJikkouErr;
        public bool isKoushinKyougouErr;
        public void AddKeyVal(string Key, string Value)
        {
            // The list is created on first use, so KeyValList stays null until a pair is added;
            // duplicate keys are kept.
            if (KeyValList == null)
            {
                KeyValList = new List<TKeyVal>();
            }
            KeyValList.Add(new TKeyVal(Key, Value));
        }
        public void AddDBCommandOnKeyValList(
            System.Data.Common.DbCommand _dbCmd)
        {
            // Throws if _dbCmd is null; the text is stored after a line break and an indent.
            string commandText = _dbCmd.CommandText;
            AddKeyVal("Err SQL Statement", "\r\n    " + commandText);
        }
        public string TMessage = "", Trace = "";
        public DbOperationException()
        {
        }
    }
    public struct TKeyVal
    {
        public string Key, Val;

        public TKeyVal(string key, string val)
        {
            Key = key;
            Val = val;
        }
    }
}

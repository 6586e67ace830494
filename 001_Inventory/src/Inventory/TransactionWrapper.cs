/*
 * Thin pass-through to a SqlBuilder kept in a static field, for starting, committing and rolling
 * back transactions. The constructor writes that static, so all instances share the builder passed
 * to the latest constructor. Each commit and rollback method first calls
 * StaticLoader.MainLibrary.ShowLogVw_ShiboriErr and then returns the builder's result; the two
 * BeginTrans overloads delegate without that call.
 */
using System;
using System.Data;
using System.Data.Common;
using AlneNix;

namespace Inventory
{
    public class TransactionWrapper
    {
        //初期化メソッドのないアプリ用に作成　アプリ側で宣言する
        public static SqlBuilder Database;
        public TransactionWrapper(SqlBuilder dDBL)
        {
            // Each new instance replaces the builder that every earlier instance uses as well.
            Database = dDBL;
        }

        public bool BeginTrans(DbConnection _dbConn, ref DbTransaction _dbTran, IsolationLevel _isolationLvl, string _transName,bool _DoCheckLockWith=true)
        {
            // Overload for a connection the caller supplies; the transaction comes back through
            // the ref parameter.
            return Database.BeginTrans(_dbConn, ref _dbTran, _isolationLvl, _transName, _DoCheckLockWith);
        }

        public bool BeginTrans(string _transName, bool _DoCheckLockWith=true)
        {
            return Database.BeginTrans(_transName, _DoCheckLockWith);
        }

        public bool EndTrans(ref DbTransaction _dbTran, string _transName,bool _ShowEndMsg)
        {
            // The log view call comes before the commit, so it runs whether or not EndTrans then
            // succeeds.
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.EndTrans(ref _dbTran,  _transName, _ShowEndMsg);
        }

        public bool EndTrans(string _transName)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.EndTrans(_transName);
        }

        public bool EndTransWithMsg(string _transName)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.EndTransWithMsg(_transName);
        }

        public bool EndTrans(string _transName,bool _ShowEndMsg)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.EndTrans( _transName, _ShowEndMsg);
        }

        public bool RBTrans(ref DbTransaction _dbTran, string _transName,Exception e)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            // Same order on rollback: the log view is updated first, and the exception is passed
            // on to the builder with the transaction.
            return Database.RBTrans(ref _dbTran, _transName,e);
        }

        public bool RBTrans(string _transName,Exception ex=null)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.RBTrans(_transName, ex);
        }

        public bool RBTrans(string _transName, string ErrMsg)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.RBTrans(_transName, ErrMsg);
        }

        public bool RBTransInLoop(string _transName,Exception ex)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.RBTransInLoop(_transName, ex);
        }

        public bool RBTransShowErrOldStyle(string ErrTitle, Exception e,string _transName)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.RBTransShowErrOldStyle(ErrTitle,e, _transName);
        }

        public bool RBTransErr(string _transName,Exception e)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            return Database.RBTransErr(_transName, e);
        }
    }
}

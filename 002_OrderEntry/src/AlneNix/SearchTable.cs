/*
 * Defines the XSRCH table on the LocalTable base. The constructor sets its name, caption and
 * kinds, and setFieldAll adds a code column and an optional flag of length 8. Init keys each row
 * uniquely by code and UserID.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Data.SqlClient;

namespace AlneNix
{
    /// <summary>
    /// XSRCHテーブルアクセスクラス
    /// </summary>
    public class SearchTable:LocalTable
    {
        /// <summary>
        /// Length comes from IdSource.CodeLen, and the field is checked as a code key
        /// (tpChkCodeKeyField).
        /// </summary>
        public FieldDef Code = new FieldDef();
        /// <summary>
        /// Optional string of length 8 with no key role.
        /// </summary>
        public FieldDef Flag = new FieldDef();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SearchTable(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XSRCH";
            TableCaption = MessageTranslator.TransMsg(32176);
            TableType = TTableType.Table;
            TableKind = TTableKind.Shuukei;
        }

        public override void setFieldAll()
        {
            base.setFieldAll();
            Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "", "", "");
            Flag.SetField(MessageTranslator.TransMsg(43347), TFieldKind.UnKind, TFieldType.String, 8, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
        }      

        public override void Init()
        {
            base.Init();
            // UserID is not declared in this class, so it comes from the LocalTable base; the key
            // allows one row per code for each UserID.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code, UserID }, true);
            setIndexList();
        }
    }
}

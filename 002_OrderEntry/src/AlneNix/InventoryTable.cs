/*
 * Defines the XSAIB table on the TransactionTable base. The constructor sets its name, caption and
 * kinds. setFieldAll adds four columns after the base class's own columns. Init builds a unique
 * primary index and one non-unique index from those columns, then calls setIndexList.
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
    /// XSAIBテーブルアクセスクラス
    /// </summary>
    public class InventoryTable:TransactionTable
    {
        /// <summary>
        /// Part of the primary key, and the only column here marked tpKeyField; it is a required,
        /// not-null string of length 12.
        /// </summary>
        public FieldDef Compo = new FieldDef();
        public FieldDef Y4MMDD = new FieldDef();
        public FieldDef Vol = new FieldDef();
        public FieldDef SDate = new FieldDef();
 
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InventoryTable(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XSAIB";
            TableCaption = MessageTranslator.TransMsg(13053);
            TableType = TTableType.Table;
            TableKind = TTableKind.MikanTran;
        }

        public override void setFieldAll()
        {
            base.setFieldAll();
            // The base call runs first, so the inherited columns are set before these four; each
            // caption comes from a message number.
            Compo.SetField(MessageTranslator.TransMsg(13371), TFieldKind.UnKind, TFieldType.String, 12, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "");
            Y4MMDD.SetField(MessageTranslator.TransMsg(13546), TFieldKind.UnKind, TFieldType.String, 8, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
            // Width comes from IdSource.NumKeta. It defaults to 0 and may be null.
            Vol.SetField(MessageTranslator.TransMsg(6163), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
            SDate.SetField(MessageTranslator.TransMsg(9719), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
        }

        public override void Init()
        {
            base.Init();
            // Unique over Compo, Y4MMDD and SDate, so each combination of the three values is one
            // row. Index1 drops SDate and is not unique.
            PrimaryIndex = new IndexDef(new FieldDef[]{ Compo , Y4MMDD , SDate  }, true);
            Index1 = new IndexDef(new FieldDef[] { Compo, Y4MMDD }, false);
            // Runs last, after both index properties are assigned.
            setIndexList();
        }
    }
}

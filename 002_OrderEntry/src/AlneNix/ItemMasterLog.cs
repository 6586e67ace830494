/*
 * Describes a log table built on the item master schema by adding an auto-increment log id, a
 * two-character string field and a setting date, then keying rows by date plus log id instead of
 * the parent's indexes. A view subclass keeps that field layout but registers as a view whose
 * SELECT text joins the log table with the item table.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace AlneNix
{
    public class ItemMasterLog : ItemMaster
    {
        public override void setFieldAll()
        {
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong,
                         0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "",
                         TFieldTp.tpId, 0, null, ImeMode.Off,
                         "", "", "", MessageTranslator.TransMsg(21867), null, null);

            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String,
                         2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "",
                         TFieldTp.tpNon, 0, null, ImeMode.Off,
                         "", "", "", MessageTranslator.TransMsg(33184), null, null);

            // The date takes its definition from the shared master date field, with its own
            // caption and required status.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // The three log fields are set before the inherited item fields.
            base.setFieldAll();
        }

        public FieldDef LID = new FieldDef();   //LID
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();  // 設定日

        public ItemMasterLog( SqlBuilder dbLib ) : base( dbLib )
        {
            TableName = "XLITM";                    //テーブル名
            TableCaption = MessageTranslator.TransMsg(37657);         //テーブル名称
            TableType = TTableType.Table;               //テーブル種別
            TableKind = TTableKind.MasterLog;           //テーブル区分
        }

        public override void Init()
        {
            base.Init();

            // Drops the indexes inherited from the item master so that only the date-plus-id key
            // below remains.
            Indexs.Clear();
            Index1 = null;
            Index2 = null;
            // Rows for the same date stay distinct through LID.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            this.setIndexList();
        }

    }

    public class ItemView : ItemMasterLog
    {
        public ItemView(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "VITEM";           //テーブル名
            this.TableCaption = MessageTranslator.TransMsg(37658);    //テーブル名称
            this.TableType = TTableType.View;   //テーブル種別
            this.TableKind = TTableKind.MasterView;   //テーブル区分

        }

        public override string ViewSelect
        {
            get
            {
                // The view's query is built from the log and item table names held at application
                // startup.
                return this.MakeLogViewSQL(AppStartup.LItmTbl, AppStartup.ItemTbl);
            }
        }
    }
}

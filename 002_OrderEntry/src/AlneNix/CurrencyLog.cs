/*
 * Defines a logged form of the currency master and a view over that log. CurrencyLog adds an
 * auto-increment LID, a two-character MKubu string and an OrgDate field to the inherited currency
 * fields. It then swaps the inherited indexes for a unique primary key on OrgDate plus LID.
 * CurrencyView keeps the same field layout but is registered as a view, whose select SQL is built
 * from two table references held by AppStartup.
 */
namespace AlneNix
{
    using System.Windows.Forms;
    
    public class CurrencyLog : CurrencyMaster
    {
        public FieldDef LID = new FieldDef();

        public FieldDef MKubu = new FieldDef();

        public FieldDef OrgDate = new FieldDef();

        public CurrencyLog( SqlBuilder dbLib) : base( dbLib)
        {
            this.TableName = "XLCUR";
            this.TableCaption = MessageTranslator.TransMsg( 37665);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.MasterLog;
        }

        public override void setFieldAll()
        {
            // LID is the second part of the primary key, so log rows that share the same OrgDate
            // still get distinct keys.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong,
                0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0,
                null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 21867));

            MKubu.SetField(MessageTranslator.TransMsg( 33183), TFieldKind.UnKind, TFieldType.String, 2, 0,
                false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 33184));

            OrgDate.SetFieldFromField(
                Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg( 36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 33186), null, "");

            base.setFieldAll();
        }

        public override void Init()
        {
            base.Init();
            // Clearing Indexs drops whatever base.Init registered, so only the log's own primary
            // index is in place before setIndexList runs.
            this.Indexs.Clear();
            this.PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID}, true);
            setIndexList();
        }
    }

    public class CurrencyView : CurrencyLog
    {
        public CurrencyView( SqlBuilder dbLib) : base( dbLib)
        {
            this.TableName = "VCURR";
            this.TableCaption = MessageTranslator.TransMsg( 37666);
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.MasterView;
        }

        public override string ViewSelect
        {
            get
            {
                // The SQL is rebuilt on every read, from the log table and currency table
                // references.
                return MakeLogViewSQL( AppStartup.LCurTbl,AppStartup.CurrTbl);
            }
        }
    }
}

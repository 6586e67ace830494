/*
 * Defines the XHIKI transaction table, its change log XLHIK and the view VHIKI as a chain of
 * subclasses, each building on what its parent sets up. setFieldAll fills the FieldDef instances
 * declared as public fields, and Init builds index definitions from those same instances before
 * calling setIndexList. The log class defines its own columns ahead of the inherited ones and
 * replaces the inherited indexes with its own primary key. The view inherits the log's fields and
 * indexes unchanged. Each constructor runs its parent's first and then overwrites the table name,
 * caption, type and kind, so the most derived class's values are the ones left.
 */
using System;

namespace AlneNix
{
    /// <summary>
    /// Stock allocation transaction table XHIKI: field definitions with captions, defaults and
    /// checks, and its indexes.
    /// </summary>
    public class HikiTable2 : TransactionTable
    {
        /// <summary>
        /// Starts with base.setFieldAll(), so TransactionTable's fields are defined before the
        /// XHIKI columns. HikiLogTable runs this whole method only after setting its own log
        /// columns. Each SetFieldFromField call takes a Teigi definition as its base and then sets
        /// the caption, default, required and not-null flags, check expression, field type and
        /// other attributes for that column.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // The ID column is not-null with a default of 0 and is the sole primary key set up in
            // Init().
            HID.SetFieldFromField(Teigi.FieldMaster.ID, "HID", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20551), null, "");
            // POrder and PEda are marked tpKeyField and are both required and not-null. Together
            // with Code and Bumo they make up Index2 in Init().
            POrder.SetFieldFromField(Teigi.TempFieldDefs.POrder, MessageTranslator.TransMsg(3297), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32003), null, "");
            PEda.SetFieldFromField(Teigi.TempFieldDefs.PEda, MessageTranslator.TransMsg(3311), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32004), null, "");
            // Code is required and not-null but has no default, and Index1 in Init() is built on
            // this column alone.
            Code.SetFieldFromField(Teigi.TempFieldDefs.Code, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // OyaCode, Hokan and NextBumo are the tpChkCode columns. OyaCode defaults to an empty
            // string rather than null.
            OyaCode.SetFieldFromField(Teigi.TempFieldDefs.OyaCode, MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // Bumo and Hokan both default to IdSource.DefaultBumo, so a new row starts with the
            // same value in both unless one is set.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3298), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            Hokan.SetFieldFromField(Teigi.TempFieldDefs.Hokan, MessageTranslator.TransMsg(3009), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // Defaults to AppGlobals.NotNextBumo, so an empty next department is stored as that
            // marker and not as null.
            NextBumo.SetFieldFromField(Teigi.TempFieldDefs.NextBumo, MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13898), null, "");
            Opt.SetFieldFromField(Teigi.TempFieldDefs.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // KVol and KVol0 are required, default to 0 and use the tpZaik field type. PickVol
            // below shares that type and default but is optional.
            KVol.SetFieldFromField(Teigi.TempFieldDefs.KVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            KVol0.SetFieldFromField(Teigi.TempFieldDefs.KVol0, MessageTranslator.TransMsg(44421), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            PickVol.SetFieldFromField(Teigi.TempFieldDefs.PickVol, MessageTranslator.TransMsg(24519), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            PDate.SetFieldFromField(Teigi.TempFieldDefs.PDate, MessageTranslator.TransMsg(16861), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16902), null, "");
            NDate.SetFieldFromField(Teigi.TempFieldDefs.NDate, MessageTranslator.TransMsg(3392), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            Seiban.SetFieldFromField(Teigi.TempFieldDefs.Seiban, MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // BEda is optional with a default of 0, the same pattern used for iEda further down.
            BEda.SetFieldFromField(Teigi.TempFieldDefs.BEda, MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // The check keeps the actual quantity within the planned quantity by absolute value,
            // so negative (return) rows pass as well. For example, KVOL -5 allows TJITU from -5 to
            // 5.
            TJitu.SetFieldFromField(Teigi.TempFieldDefs.TJitu, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullOK, TNotNull.NullOK, "(abs(TJITU)<=abs(KVOL))", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // Length comes from IdSource.WCodeLen, even though this is the IDate column.
            IDate.SetFieldFromField(Teigi.TempFieldDefs.IDate, MessageTranslator.TransMsg(3250), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // Not-null with default "NONE", so rows inserted without a code still satisfy the
            // constraint.
            WCode.SetFieldFromField(Teigi.Denp.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            // Hand, iPOrder and iEda are optional and nullable. Only iEda has a default (0); Hand
            // and iPOrder have none.
            Hand.SetFieldFromField(Teigi.TempFieldDefs.Hand, MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            iPOrder.SetFieldFromField(Teigi.TempFieldDefs.iPOrder, MessageTranslator.TransMsg(3299), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(14051), null, "");
            iEda.SetFieldFromField(Teigi.TempFieldDefs.iEda, MessageTranslator.TransMsg(8516), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // InnerPart takes its definition from Teigi.Hiki.iEda, while InnerEda uses
            // TempFieldDefs.iEda. Unlike InnerEda, it is required and not-null, with a default of
            // 0.
            iBun.SetFieldFromField(Teigi.Hiki.iEda, MessageTranslator.TransMsg(8515), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (Object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1079), null, "");
            fromPS.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(15187), null, "");
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // SysNote reuses the Note master definition and changes only the caption, so both
            // columns share the same type and size.
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // PSumi through PickKu all follow one pattern: optional, nullable, no default and no
            // check. They differ only in their Teigi source and caption.
            PSumi.SetFieldFromField(Teigi.TempFieldDefs.PSumi, MessageTranslator.TransMsg(3242), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            DoFukusuu.SetFieldFromField(Teigi.TempFieldDefs.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            DoSeiban.SetFieldFromField(Teigi.TempFieldDefs.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            SeibHku.SetFieldFromField(Teigi.TempFieldDefs.SeibHku, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            DoRirekiKo.SetFieldFromField(Teigi.TempFieldDefs.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            HikiKu.SetFieldFromField(Teigi.TempFieldDefs.HikiKu, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            PickKu.SetFieldFromField(Teigi.TempFieldDefs.PickKu, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            // WAtrn takes its base definition from FieldMaster.IntKubun rather than a
            // TempFieldDefs entry, and it is not-null with no default.
            WAtrn.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(35025), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(45419), null, "");
            // The check allows only 0 to 9999. The lower bound uses the literal KEDA and the upper
            // bound uses KeyEda.n, so both must refer to the same column name.
            KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");
            // Only a lower bound of 0 is checked; no upper limit is applied.
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, KBan.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");
        }
        #region 索引
        /// <summary>
        /// Runs base.Init() before assigning the XHIKI indexes, and calls setIndexList() only after
        /// PrimaryIndex, Index1 and Index2 are all set. HikiLogTable depends on this order: it runs
        /// this method through base.Init() and undoes the index setup afterwards.
        /// </summary>
        public override void Init()
        {
            base.Init();
            /* 索引 */
            PrimaryIndex = new IndexDef(new FieldDef[] { HID }, true);
            // Only the HID primary key is built with true as the second IndexDef argument. The
            // Code index and the POrder, PEda, Code, Bumo index both pass false.
            Index1 = new IndexDef(new FieldDef[] { Code }, false);
            Index2 = new IndexDef(new FieldDef[] { POrder, PEda, Code, Bumo }, false);
            setIndexList();
        }
        #endregion
        /// <summary>
        /// Each FieldDef starts empty here. setFieldAll() fills it in place, and Init() hands these
        /// same instances to IndexDef.
        /// </summary>
        public FieldDef HID = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef OyaCode = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef NextBumo = new FieldDef();
        public FieldDef Opt = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef KVol0 = new FieldDef();
        public FieldDef PickVol = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef NDate = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef TJitu = new FieldDef();
        public FieldDef IDate = new FieldDef();
        public FieldDef WCode = new FieldDef();
        public FieldDef Hand = new FieldDef();
        public FieldDef iPOrder = new FieldDef();
        public FieldDef iEda = new FieldDef();
        public FieldDef iBun = new FieldDef();
        public FieldDef fromPS = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        public FieldDef PSumi = new FieldDef();
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef SeibHku = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef HikiKu = new FieldDef();
        public FieldDef PickKu = new FieldDef();
        public FieldDef WAtrn = new FieldDef();
        public FieldDef KEda = new FieldDef();
        public FieldDef KBan = new FieldDef();

        /// <summary>
        /// Passes the SqlBuilder to the base constructor, then names the table XHIKI and marks it
        /// as a Table of the Transaction kind. HikiLogTable and HikiView run this constructor first
        /// and then overwrite all four values.
        /// </summary>
        public HikiTable2(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XHIKI";
            TableCaption = MessageTranslator.TransMsg(8831);
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }
    }

    /// <summary>
    /// Change-log table for XHIKI: every live column plus a log id, a change kind and the change
    /// time.
    /// </summary>
    public class HikiLogTable : HikiTable2
    {
        /// <summary>
        /// LID and MKubu get their type and length directly through SetField: an auto-increment
        /// long and a two-character string. OrgDate takes its definition from
        /// Teigi.FieldMaster.OrgDate. After these, base.setFieldAll() adds every XHIKI column.
        /// </summary>
        public override void setFieldAll()
        {
            // AutoIncLong, so log numbers are assigned by the database on insert.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            // Two-character string that holds the kind of change recorded in the log row.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
            // Required and not-null; together with LID it forms the log's primary key.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // Log-only columns are defined before base.setFieldAll() runs, so LID, the change-kind
            // column and OrgDate come ahead of every inherited XHIKI column in this table's field
            // list.
            base.setFieldAll();
        }
        #region 索引
        /// <summary>
        /// base.Init() runs the XHIKI Init() in full, which assigns an HID primary key, Index1 and
        /// Index2 and calls setIndexList(). Indexs.Clear() and the two null assignments undo that,
        /// so when setIndexList() runs again only the OrgDate-and-LID key is left.
        /// </summary>
        public override void Init()
        {
            base.Init();
            /* 索引クリア */
            Indexs.Clear();
            Index1 = null;
            Index2 = null;
            // The log is keyed by change time and log number rather than HID, because one HID can
            // appear in many log rows, one per change.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

            /* 索引をリストにまとめる */
            setIndexList();
        }
        #endregion
        public FieldDef LID = new FieldDef();      //ログID(Int64, Primary, AutoIncriment)
        public FieldDef MKubu = new FieldDef();   //処理区分(String 2)
        public FieldDef OrgDate = new FieldDef();   //処理日時(Required)

        /// <summary>
        /// When this body runs, the HikiTable2 constructor has already set the XHIKI values. They
        /// are replaced here with XLHIK and the TransactionLog kind, and TableType stays Table.
        /// </summary>
        public HikiLogTable(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XLHIK";
            TableCaption = MessageTranslator.TransMsg(36911);
            TableType = TTableType.Table;
            TableKind = TTableKind.TransactionLog;
        }
    }

    /// <summary>
    /// View over the change log and the live allocation table; it inherits the log's field list and
    /// index layout, so the two stay in step.
    /// </summary>
    public class HikiView : HikiLogTable
    {
        /// <summary>
        /// After the XHIKI and XLHIK constructors run, the name becomes VHIKI and TableType becomes
        /// View; no other class in this chain sets TableType to anything but Table. ViewSelect
        /// hands MakeLogViewSQL the log table first and the live table second, and builds the SQL
        /// each time it is read.
        /// </summary>
        public HikiView(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "VHIKI";
            TableCaption = MessageTranslator.TransMsg(36935);
            TableType = TTableType.View;
            TableKind = TTableKind.TransactionView;
        }

        /* SQL */
        public override string ViewSelect { get { return MakeLogViewSQL(AppStartup.LHikTbl, AppStartup.HikiTbl); } }
    }

}

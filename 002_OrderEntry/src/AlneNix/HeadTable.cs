/*
 * Defines the column layout and indexes for a header master table (XHEAD), a history table (XLHED)
 * derived from it, and a view (VHEAD) over both. Each class chains to its parent. setFieldAll
 * configures every FieldDef through SetField or SetFieldFromField, and Init builds index
 * definitions from those same fields and then calls setIndexList. HeadLogTable adds log columns
 * before the inherited ones and swaps the Code key for OrgDate plus LID. HeadView keeps the
 * history layout but marks itself as a view and builds its SELECT from the two table instances
 * held by AppStartup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    //*********************************************************
    /// <summary>
    /// <para>ヘッダー情報マスターテーブルクラス</para>
    /// </summary>
    //*********************************************************
    public class HeadTable : TransactionTable
    {
        //**************************************************************
        /// <summary>
        /// 項目の設定
        /// </summary>
        //--------------------------------------------------------------
        public override void setFieldAll()
        {
            //親クラス
            base.setFieldAll();

            // Primary key field, required and non-null, with length fixed by IdSource.CodeLen.
            Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.StrItem, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField);
            // Unlike Code, Name pairs TRequired.NullNG with TNotNull.NullOK. It also uses the
            // longer overload, which turns the IME on for entry.
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // Required and non-null, with IdSource.DefaultBumo as the default, so a new row
            // always carries a main department.
            MainBumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(44142), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(904), null, "");

            // The check string is the field's current Name followed by an in-list. That list must
            // stay in step with the ChoiceItem values, here 0 through 5 in both.
            DoFukusuu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoFukusuu.Name + " in (0,1,2,3,4,5)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31808), ""), new ChoiceItem(1, MessageTranslator.TransMsg(31809), ""), new ChoiceItem(2, MessageTranslator.TransMsg(31810), ""), new ChoiceItem(3, MessageTranslator.TransMsg(31811), ""), new ChoiceItem(4, MessageTranslator.TransMsg(31812), ""), new ChoiceItem(5, MessageTranslator.TransMsg(3073), "") }, ImeMode.NoControl, "", null, null, "", null, "");
            // The allowed set skips 3, so both the check and the four choice items are 0, 1, 2 and
            // 4. Adding a value means editing both places.
            DoSeiban.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoSeiban.Name + " in (0,1,2,4)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31813)), new ChoiceItem(1, MessageTranslator.TransMsg(31814), MessageTranslator.TransMsg(31815)), new ChoiceItem(2, MessageTranslator.TransMsg(31816), MessageTranslator.TransMsg(31817)), new ChoiceItem(4, MessageTranslator.TransMsg(31820), MessageTranslator.TransMsg(31821)) }, ImeMode.NoControl, "", null, null, "", null, "");
            // SeibHku is limited to 0 and 1, with one choice item for each value and a default of
            // 0.
            SeibHku.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, SeibHku.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, " ", MessageTranslator.TransMsg(31822)), new ChoiceItem(1, "", MessageTranslator.TransMsg(31823)) }, ImeMode.NoControl, "", null, null, "", null, "");

            // DoRirekiOya and DoRirekiKo are configured as a pair of IntKubun fields with default
            // 0 and an in-list check on their own Name.
            DoRirekiOya.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34623), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoRirekiOya.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31828), MessageTranslator.TransMsg(31829)), new ChoiceItem(1, MessageTranslator.TransMsg(31830), MessageTranslator.TransMsg(31831)), new ChoiceItem(2, MessageTranslator.TransMsg(31832), MessageTranslator.TransMsg(31833)) }, ImeMode.NoControl, "", null, null, "", null, "");
            DoRirekiKo.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34624), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoRirekiKo.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31834)), new ChoiceItem(1, MessageTranslator.TransMsg(4937), MessageTranslator.TransMsg(31835)) }, ImeMode.NoControl, "", null, null, "", null, "");

            // DoLot takes 0 or 1, with one choice item each and 0 as the default.
            DoLot.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3116), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoLot.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(18949), MessageTranslator.TransMsg(31836)), new ChoiceItem(1, MessageTranslator.TransMsg(6278), MessageTranslator.TransMsg(31837)) }, ImeMode.NoControl, "", null, null, "", null, "");
            // ProjOnly passes an empty check string, so unlike the other choice fields its allowed
            // values 0 to 3 come only from the ChoiceItem list. Item 1 reuses the field's own
            // caption message as its second text.
            ProjOnly.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(18534), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31838), MessageTranslator.TransMsg(31838)), new ChoiceItem(1, MessageTranslator.TransMsg(31839), MessageTranslator.TransMsg(18534)), new ChoiceItem(2, MessageTranslator.TransMsg(31840), MessageTranslator.TransMsg(31840)), new ChoiceItem(3, MessageTranslator.TransMsg(31841), MessageTranslator.TransMsg(31842)) }, ImeMode.NoControl, "", null, null, "", null, "");
            // Tani1 is a plain four-character string with the IME off, not derived from a master
            // field.
            Tani1.SetField(MessageTranslator.TransMsg(3128), TFieldKind.StrTani, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(926), null, null);
            // The default is passed as the string "2", whereas the IntKubun fields above pass
            // integer 0.
            Oyak.SetField(MessageTranslator.TransMsg(3121), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, "2", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(936), null, null);
            // PlantID is derived from StrBunr with an empty-string default, and Init indexes it as
            // Index1.
            PlantID.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(38879), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // Note and SysNote both copy the Note master definition but pass Misettei for both the
            // required and not-null flags, rather than NullOK or NullNG.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
        }
        //**************************************************************
        /// <summary>
        ///  インデックスの設定
        /// </summary>
        //--------------------------------------------------------------
        public override void Init()
        {
            // The parent Init runs first, so the PrimaryIndex and Index1 assignments below replace
            // anything it may have set.
            base.Init();

            // The primary index covers Code alone and is built with true, whereas Index1 below is
            // built with false.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code }, true);

            Index1 = new IndexDef(new FieldDef[] { PlantID }, false);
            // Registers the indexes only after both are assigned. HeadLogTable.Init relies on
            // calling this again after it changes them.
            setIndexList();
        }

        /// <summary>
        /// C# runs field initializers before the base constructor, so these objects exist even if
        /// TransactionTable's constructor calls the overridden setFieldAll or Init.
        /// </summary>
        public FieldDef Code = new FieldDef();
        public FieldDef Name = new FieldDef();
		public FieldDef MainBumo = new FieldDef();
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef SeibHku = new FieldDef();
        public FieldDef DoRirekiOya = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef DoLot = new FieldDef();
        public FieldDef ProjOnly = new FieldDef();
        public FieldDef Tani1 = new FieldDef();
        public FieldDef Oyak = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        public FieldDef PlantID = new FieldDef();
        
        //***********************************************************************************
        /// <summary>
        /// コンストラクタ
        /// </summary>
        //-----------------------------------------------------------------------------------
        public HeadTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // The constructor body runs after the base constructor, so these four settings
            // override any values the base assigned.
            TableName = "XHEAD";
            TableCaption = MessageTranslator.TransMsg(26776);//ヘッダー情報マスタ
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
    }

    //**********************************************************
    /// <summary>
    /// ヘッダー情報マスター履歴テーブルクラス
    /// </summary>
    //----------------------------------------------------------
    public class HeadLogTable : HeadTable
    {
        /// <summary>
        /// 項目をセットする
        /// </summary>
        public override void setFieldAll()
        {
            // The log columns are configured before base.setFieldAll, the reverse of HeadTable,
            // which calls its base first. LID is an auto-increment long with the tpId role.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            // MKubu is a two-character string that is not null but not required.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
            // OrgDate is both required and not null, because it is the leading column of this
            // table's primary key.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");
            base.setFieldAll();
        }

        public override void Init()
        {
            // The base Init first builds HeadTable's Code key and PlantID index and registers
            // them. The lines below then discard those.
            base.Init();
            // Clearing Indexs and nulling Index1 leaves the history table without the PlantID
            // index.
            Indexs.Clear();
            Index1 = null;
            // Code is not part of this key, so several rows with the same Code can coexist as long
            // as OrgDate and LID differ.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            // Rebuilds the index list, so it now holds only the OrgDate plus LID primary key.
            setIndexList();
        }

        /// <summary>
        /// These initializers run before the base constructor and before HeadTable's own fields, so
        /// the log columns exist before setFieldAll runs.
        /// </summary>
        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public HeadLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // These assignments replace the XHEAD settings that HeadTable's constructor just made,
            // since this body runs after it.
            TableName = "XLHED";
            TableCaption = MessageTranslator.TransMsg(37651);//ヘッダー情報マスター履歴
            TableType = TTableType.Table;
            TableKind = TTableKind.MasterLog;
        }
    }

    //**********************************************************
    /// <summary>
    /// ヘッダー情報マスター/履歴テーブルビュ-クラス
    /// </summary>
    //----------------------------------------------------------
    public class HeadView : HeadLogTable
    {
        /// <summary>
        /// HeadView inherits every column and the OrgDate plus LID key from HeadLogTable, and
        /// changes only its name, caption, type and kind.
        /// </summary>
        public HeadView(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "VHEAD";
            TableCaption = MessageTranslator.TransMsg(37652);// ヘッダー情報マスター＋履歴
            // Marking the type as View lets ViewSelect below supply its definition.
            TableType = TTableType.View;
            TableKind = TTableKind.MasterView;
        }

        public override string ViewSelect
        {
            get
            {
                // Passes the log table first and the master table second. The SQL text comes
                // entirely from MakeLogViewSQL and is rebuilt on every read of this property.
                return MakeLogViewSQL(AppStartup.LHedTbl, AppStartup.HeadTbl);
            }
        }
    }
}

/*
 * Describes the stored transaction table XLNKP, with five fields that link a POrder and PEda pair
 * to a Seiban and BEda pair. The constructor sets its identity, Init builds its indexes, and
 * setFieldAll defines its columns.
 */
using System;
using System.Windows.Forms;

namespace AlneNix {
    //■■■ U:売上 qLOm ―――――――――――――――――――――――
    public class OrderLink : TransactionTable {   // DBテーブルの定義
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef HVol = new FieldDef();

        public OrderLink(SqlBuilder dbLib)
            : base(dbLib) {
            TableName = "XLNKP";
            TableCaption = MessageTranslator.TransMsg(782);   //   注番リンク
            //無し:データを蓄積するテーブル
            //:登録対象
            TableType = TTableType.Table;
            //通常:リスト処理の対象とするテーブル
            //:取引テーブル
            TableKind = TTableKind.Transaction;
        }//Fn
        public override void Init() {
            base.Init();
            // The primary index spans all four linking fields with the flag true. Index1 covers
            // only Seiban and BEda with the flag false. setIndexList is called only after both
            // have been assigned.
            PrimaryIndex = new IndexDef(new FieldDef[] { POrder, PEda, Seiban, BEda }, true);
            Index1 = new IndexDef(new FieldDef[] { Seiban, BEda }, false);
            setIndexList();
        }//Sb
        /// <summary>
        /// All five fields are NullNG. PEda, Seiban and BEda use the same caption message numbers
        /// as JobBranch, Seiban and ItemBranch in ItemStockView.
        /// </summary>
        public override void setFieldAll() {
            //テーブル定義　最初に必ず行う
            base.setFieldAll();
            //フィールド定義

            //[見積注番～@POrder]
            POrder.SetField(MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen,
                0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[見積枝番～@ProjectBranch]
            PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0,
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // Unlike its namesake in ItemStockView, Seiban here is tpNon rather than tpKeyField.
            // None of the fields in this table is a tpKeyField.
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen,0,
                false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[ItemBranch]
            BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.ID, TFieldType.Int, 0, 
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);
            // HVol is built by SetFieldFromField from Teigi.FieldMaster.FloatVol, typed tpVol and
            // given a translated text in the last string slot.
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol,MessageTranslator.TransMsg(3308),TFieldKind.UnKind, TFieldType.Decimal,0,
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpVol, 
                0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(15212), null, "");
        }//Sb
    }//CL
}//NameSpc

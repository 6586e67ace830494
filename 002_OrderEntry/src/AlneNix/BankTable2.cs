/*
 * Defines the master table XBANK. setFieldAll configures seven columns after the inherited ones,
 * Init builds a single-column primary index, and the constructor sets name, caption, type Table
 * and kind Master.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class BankTable2 : TransactionTable
    {
        /// <summary>
        /// テーブルの定義
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
            // Bank and ANum are both required, BumoLen-length strings of field type
            // tpChkCodeKeyField.
            Bank.SetField(MessageTranslator.TransMsg(9367), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
            ANum.SetField(MessageTranslator.TransMsg(33172), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // GName and NName take their length from IdSource.CompLen, are optional, and turn the
            // IME on for text entry.
            GName.SetField(MessageTranslator.TransMsg(9371), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            NName.SetField(MessageTranslator.TransMsg(33173), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // GKubu is a required string of up to 4 characters. Its check condition names the
            // column GKUBU literally, so a rename must also edit this text. The condition matches
            // the two choice items, ODN and CRT.
            GKubu.SetField(MessageTranslator.TransMsg(9992), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullNG, TNotNull.NullNG, " GKUBU in ('ODN','CRT')", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("ODN", MessageTranslator.TransMsg(32410), ""), new ChoiceItem("CRT", MessageTranslator.TransMsg(32411),"") }, ImeMode.NoControl, "", null, null, "", null, null);
            // Both notes allow up to 1000 characters and are optional.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The primary index holds Bank alone. ANum, though configured with the same key field
            // type, is not part of it.
            PrimaryIndex = new IndexDef(new FieldDef[] { Bank }, true);

            // Called after PrimaryIndex is set so that the list includes it.
            setIndexList();
        }


        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Bank = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef ANum = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef GName = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef NName = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef GKubu = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Note = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib"></param>
        public BankTable2(SqlBuilder dbLib)
            : base(dbLib)
        {
            // TableKind is Master, although the class derives from TransactionTable.
            this.TableName = "XBANK";
            this.TableCaption = MessageTranslator.TransMsg(9323);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.Master;
        }
    }
}

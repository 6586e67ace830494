/*
 * Defines three linked schemas: the transaction table XRACT, the log table XLRAC built on it, and
 * the view VRACT built on the log table. In each class, setFieldAll configures the FieldDef
 * members, Init builds indexes from those same FieldDef objects, and the constructor sets name,
 * caption, type and kind. Each class inherits from the one before it, so the log table and the
 * view carry every XRACT column plus LID, MKubu and OrgDate. The view defines no fields of its own
 * and gets its SELECT from MakeLogViewSQL, using two table objects held on AppStartup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class ActionTable : TransactionTable
    {
        /// <summary>
        /// テーブルの定義
        /// </summary>
        public override void setFieldAll()
        {
            // The inherited columns are configured first, then each column below. Captions and
            // hint texts come from MessageTranslator.TransMsg by message number. SetField calls
            // give an explicit type and length. SetFieldFromField calls start from a shared
            // definition under Teigi and mostly pass TFieldType.Unknown with length 0.
            base.setFieldAll();
            // SOrder, SEda and Bun are the only tpKeyField columns here, and all have NullNG
            // flags. Init joins them in this order into the primary index, so any change to their
            // key or null settings must stay in step with Init.
            SOrder.SetField(MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1095), null, null);
            // The branch column copies its definition from Teigi.Rece.SEda instead of giving its
            // own type and length.
            SEda.SetFieldFromField(Teigi.Rece.SEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1090), null, "");
            Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9958), null, null);
            // Code copies Teigi.FieldMaster.HeadCode and is the only column in Index1.
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // Hokan takes its length from IdSource.BumoLen and is a tpChkCode field, like Nouba
            // further down.
            Hokan.SetField(MessageTranslator.TransMsg(3361), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9965), null, null);
            CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344), null, null);
            // Cust is required (NullNG for both flags) and checked as a code through tpChkCode.
            Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            AKubu.SetFieldFromField(Teigi.Item.dfJKu, MessageTranslator.TransMsg(3107), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            AKubu2.SetFieldFromField(Teigi.Item.dfJKu2, MessageTranslator.TransMsg(3109), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // Jitu and Jitu0 are both tpJVol copies of float volume definitions. Jitu is NullNG
            // for TRequired but NullOK for TNotNull. Jitu0 is NullOK for both.
            Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32154), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpJVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32155), null, "");
            Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(32156), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1096), null, "");
            // The money columns APrice, Discount, UriageGaku and Tax, and HPrice below, force
            // TFieldType.Decimal with a default of 0. APrice and HPrice copy FloatTank, Tax copies
            // FloatTax, and the others copy FloatGaku.
            APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3366), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
            Discount.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3367), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            UriageGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3368), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // CRate leaves TNotNull at Misettei instead of choosing NullOK or NullNG.
            CRate.SetFieldFromField(Teigi.Rece.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // The check text is built from NyukinJyogai.Name instead of a literal, giving "<name>
            // in (0,9)". It matches the two choice items 0 and 9, which have empty captions.
            NyukinJyogai.SetField(MessageTranslator.TransMsg(45172), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, NyukinJyogai.Name + " in (0,9)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(9, "", "") }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32158), null, null);
            HPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(12992), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13794), null, "");
            // IDate and DDate are 9-character strings of field type tpDate, and both are optional.
            IDate.SetField(MessageTranslator.TransMsg(3258), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // FDate and GDDate are the only columns in this table with TFieldKind.StrDateShift.
            // FDate is also the only date column marked NullNG.
            FDate.SetField(MessageTranslator.TransMsg(3369), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1097), null, null);
            FTime.SetFieldFromField(Teigi.FieldMaster.StrTime, MessageTranslator.TransMsg(8759), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32090), null, "");
            Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // The check condition is again built from Keiri.Name. The choice list gives captioned
            // entries for 0, 1 and 2.
            Keiri.SetField(MessageTranslator.TransMsg(15922), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Keiri.Name + " in(0,1,2,9)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(17880), ""), new ChoiceItem(1, MessageTranslator.TransMsg(32091), ""), new ChoiceItem(2, MessageTranslator.TransMsg(32092), "") }, ImeMode.Off, "", "", "", "", null, null);
            // DoRirekiKo copies Teigi.Head.DoRirekiKo and leaves both null flags at Misettei.
            DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(44795), null, "");
            DDate.SetField(MessageTranslator.TransMsg(4567), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            GDDate.SetField(MessageTranslator.TransMsg(45420), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(45421), null, null);
            // WAtrn is the only call in this table that passes true as the seventh argument. It is
            // NullOK for TRequired but NullNG for TNotNull.
            WAtrn.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(35025), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(45419), null, "");
            // Note and SysNote are free-text strings of up to 1000 characters with ImeMode.On,
            // unlike the Off setting used for codes and numbers.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // SkyOrder uses the same IdSource.OrderLen as SOrder but is optional and not a key
            // field.
            SkyOrder.SetField(MessageTranslator.TransMsg(44428), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        public override void Init()
        {
            // base.Init runs first, then this class sets its own indexes. setIndexList is called
            // after both assignments so that it sees PrimaryIndex and Index1 as set here.
            base.Init();

            // Composite primary index built in the order SOrder, SEda, Bun, with the flag set to
            // true. For example, two rows sharing SOrder and SEda are told apart only by Bun.
            PrimaryIndex = new IndexDef(new FieldDef[] { SOrder, SEda, Bun }, true);
            // Secondary index on Code alone, with the flag set to false, unlike the primary index.
            Index1 = new IndexDef(new FieldDef[] { Code }, false);

            setIndexList();
        }

        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SOrder = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SEda = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Bun = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Code = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Hokan = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef CCode = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Cust = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef AKubu = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef AKubu2 = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Jitu = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Jitu0 = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef APrice = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Discount = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef UriageGaku = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef CRate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Tax = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef NyukinJyogai = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef HPrice = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef IDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef FDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef FTime = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Nouba = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Keiri = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef DoRirekiKo = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef HVol = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef DDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef GDDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef WAtrn = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Note = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SysNote = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SkyOrder = new FieldDef();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib"></param>
        public ActionTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // This body runs after the base constructor. A subclass constructor runs after this
            // one and overwrites these four values, so an ActionViewTable ends up named VRACT, not
            // XRACT.
            this.TableName = "XRACT";
            this.TableCaption = MessageTranslator.TransMsg(785);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.Transaction;
        }
    }

    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class ActionLogTable : ActionTable
    {
        /// <summary>
        /// テーブルの定義
        /// </summary>
        public override void setFieldAll()
        {
            // The three log columns are configured before base.setFieldAll, the reverse of the
            // parent class, which calls its base first. LID is an AutoIncLong tpId column marked
            // NullNG for TNotNull.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            // MKubu is a 2-character string marked NullNG for TNotNull.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
            // OrgDate copies Teigi.FieldMaster.OrgDate and is required. Init places it first in
            // the log primary index.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // This runs ActionTable.setFieldAll, which configures the TransactionTable columns and
            // then every XRACT column, so the log row holds the full transaction layout.
            base.setFieldAll();
        }

        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef LID = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef MKubu = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef OrgDate = new FieldDef();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib"></param>
        public ActionLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // Runs after the ActionTable constructor and replaces its name, caption and kind with
            // the log values. The type stays Table.
            this.TableName = "XLRAC";
            this.TableCaption = MessageTranslator.TransMsg(32622);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.TransactionLog;
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        public override void Init()
        {
            // base.Init runs ActionTable.Init, which builds the SOrder/SEda/Bun primary index and
            // the Code index.
            base.Init();
            // Clearing Indexs and nulling Index1 throws away the parent's index definitions.
            // Without this, the log table would keep the parent's key and Code index next to its
            // own.
            Indexs.Clear();
            Index1 = null;

            // The log key is OrgDate followed by LID. Because LID is AutoIncLong, several log rows
            // can share the same SOrder/SEda/Bun values.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

            // Called again after the clear, with only the new PrimaryIndex set.
            setIndexList();
        }
    }
    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class ActionViewTable : ActionLogTable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib"></param>
        public ActionViewTable(SqlBuilder dbLib)
                : base(dbLib)
        {
            // The ActionTable and ActionLogTable constructors run first. These last assignments
            // win, so the name goes XRACT, then XLRAC, then VRACT, and the type becomes View.
            this.TableName = "VRACT";
            this.TableCaption = MessageTranslator.TransMsg(36447);
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.TransactionView;
        }

        /// <summary>
        /// Viewの定義文
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                // The SQL is built each time the getter runs, from the table objects
                // AppStartup.LRAcTbl and AppStartup.RActTbl. Both must be set by then.
                return (MakeLogViewSQL(AppStartup.LRAcTbl, AppStartup.RActTbl));
            }
        }
    }
}

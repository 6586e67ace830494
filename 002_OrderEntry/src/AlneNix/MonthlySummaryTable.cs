/*
 * Defines three linked schemas: the summary table XSKYU, the log table XLSKY built on it, and the
 * view VSKYU built on the log table. Their structure matches the action tables: setFieldAll
 * configures columns, Init builds indexes from those FieldDef objects, and the constructors set
 * name, caption, type and kind, with each subclass overwriting its parent's values. The log class
 * adds LID, MKubu and OrgDate and swaps the index for an OrgDate/LID key. The view supplies SQL
 * from MakeLogViewSQL.
 */
using System;
using System.Data;

namespace AlneNix
{
    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class MonthlySummaryTable : TransactionTable
    {
        /// <summary>
        /// テーブルの定義
        /// </summary>
        public override void setFieldAll()
        {
            // The inherited columns are configured first. ImeMode is written with its full
            // System.Windows.Forms name because this file imports only System and System.Data.
            base.setFieldAll();
            // SkyOrder is required here and sits in the primary index, unlike the optional
            // SkyOrder column in the action table.
            SkyOrder.SetField(MessageTranslator.TransMsg(44428), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // SkyEda is an Int with default 0. It is NullOK for TRequired but NullNG for TNotNull.
            SkyEda.SetField(MessageTranslator.TransMsg(44429), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // SMonth is a required 6-character string and the only column here of field type
            // tpKeyField. Init places it last in the primary index.
            SMonth.SetField(MessageTranslator.TransMsg(3378), TFieldKind.UnKind, TFieldType.String, 6, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);

            // YoteiDate, SimeDate and DDate are optional 9-character tpDate strings. SimeDate also
            // has a hint message.
            YoteiDate.SetField(MessageTranslator.TransMsg(44430), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Cust is required and part of the key. Unlike the action table, it uses tpNon here
            // rather than tpChkCode.
            Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // The amount columns force Decimal with a default of 0. Tax uses tpJFTax here, where
            // the action table uses tpJFGaku. ChouseiGaku is the only amount here marked tpNon.
            UriageGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(1098), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1101), null, "");
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFTax, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            NyuKin.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3374), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            ChouseiGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44431), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            HikiateGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44432), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            // Kensuu is an optional Int with a default of 0.
            Kensuu.SetField(MessageTranslator.TransMsg(3377), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            SimeDate.SetField(MessageTranslator.TransMsg(45173), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(8728), null, null);
            DDate.SetField(MessageTranslator.TransMsg(12926), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // DesNameSkyu copies its definition from Teigi.Cust.DesNameSkyu and leaves both null
            // flags at Misettei.
            DesNameSkyu.SetFieldFromField(Teigi.Cust.DesNameSkyu, MessageTranslator.TransMsg(17035), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
            // Note and SysNote copy Teigi.FieldMaster.Note with Misettei flags, instead of the
            // explicit 1000-character strings used in the action and bank tables.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null, "");
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null, "");
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        public override void Init()
        {
            // base.Init runs first. setIndexList is then called after the primary index is set.
            base.Init();

            // A four-part key: SkyOrder, SkyEda, Cust, SMonth. For example, the same SkyOrder and
            // SkyEda for one Cust gives a separate row for each SMonth value.
            PrimaryIndex = new IndexDef(new FieldDef[] { SkyOrder, SkyEda, Cust, SMonth }, true);

            setIndexList();
        }
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SkyOrder = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SkyEda = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SMonth = new FieldDef();

        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Cust = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef YoteiDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef UriageGaku = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Tax = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef NyuKin = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef ChouseiGaku = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef HikiateGaku = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef Kensuu = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef SimeDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef DDate = new FieldDef();
        /// <summary>
        /// フィールド
        /// </summary>
        public FieldDef DesNameSkyu = new FieldDef();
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
        public MonthlySummaryTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // TableKind is Shuukei. Subclass constructors overwrite these values afterwards.
            this.TableName = "XSKYU";
            this.TableCaption = MessageTranslator.TransMsg(3984);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.Shuukei;
        }
    }

    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class MonthlySummaryLogTable : MonthlySummaryTable
    {
        /// <summary>
        /// テーブルの定義
        /// </summary>
        public override void setFieldAll()
        {
            // The log-only columns are configured before base.setFieldAll, as in ActionLogTable.
            // LID is the AutoIncLong tpId column, and MKubu is a 2-character string marked NullNG
            // for TNotNull.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
            // OrgDate is required and comes first in the log primary index.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // This configures every XSKYU column after the log columns, so the log row carries the
            // full summary layout.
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
        public MonthlySummaryLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            this.TableName = "XLSKY";
            this.TableCaption = MessageTranslator.TransMsg(46137);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.ShuukeiLog;
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        public override void Init()
        {
            // base.Init builds the four-part XSKYU key, which is then discarded.
            base.Init();
            // Clearing Indexs and nulling Index1 removes whatever indexes the base Init
            // registered, leaving only the key set below.
            Indexs.Clear();
            Index1 = null;

            // The log key is OrgDate then LID. Many log rows can therefore repeat one
            // SkyOrder/SkyEda/Cust/SMonth combination.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

            setIndexList();
        }
    }
    /// <summary>
    /// データベーススキーマクラス
    /// </summary>
    public class MonthlySummaryView : MonthlySummaryLogTable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib"></param>
        public MonthlySummaryView(SqlBuilder dbLib)
            : base(dbLib)
        {
            // These run after both parent constructors, so the final name is VSKYU, the type is
            // View and the kind is ShuukeiView.
            this.TableName = "VSKYU";
            this.TableCaption = MessageTranslator.TransMsg(46138);
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.ShuukeiView;
        }

        /// <summary>
        /// Viewの定義文
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                // The view SQL is built from AppStartup.LSkyTbl and AppStartup.SkyuTbl each time
                // the getter is read.
                return (MakeLogViewSQL(AppStartup.LSkyTbl, AppStartup.SkyuTbl));
            }
        }
    }
}

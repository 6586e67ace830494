/*
 * Declares three parallel families of master, log and log-view classes, plus a local summary table
 * of per-department time values and a master of time and count values. The master families cover
 * code changes, outbound rows and work codes. Each master sets its columns in setFieldAll after
 * base.setFieldAll and its key in Init, ending with setIndexList. Each log subclass defines LID,
 * MKubu and OrgDate before calling the master's setFieldAll, then in Init discards the master's
 * indexes and keys on OrgDate plus LID. Each view subclass keeps the log's columns and draws its
 * rows from MakeLogViewSQL over the log and master tables.
 */
using System;
using System.Collections.Generic;
using System.Data;

using AlneNix;

namespace AlneNix
{
    /// <summary>
    /// 変更履歴
    /// </summary>
    public class XchngMaster : TransactionTable
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // The key columns set here, Code, Bumo and NextBumo, are NullNG for both required and
            // not-null. Bumo defaults to IdSource.DefaultAllBumo and NextBumo to
            // AppGlobals.NotNextBumo, so a change that names no department or destination still
            // fills the whole key. SDate and CDate copy the Date template and pass true where the
            // other columns pass false. Fixed offers only 0, 1, 2, 3 or 9 and defaults to 0.
            base.setFieldAll();

            // 品番など管理コード
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null);

            // 部署
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, IdSource.DefaultAllBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null);

            // 移動先部署
            NextBumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, AppGlobals.NotNextBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(31960) + AppGlobals.NextBumoMsg + MessageTranslator.TransMsg(13897));

            // 適用日付
            SDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(37815), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(37816), null);

            // 新しい管理コード
            NewCode.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(3336), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null);

            // 旧コード分類
            OldGrp.SetFieldFromField(Teigi.FieldMaster.HeadCode, 
                MessageTranslator.TransMsg(37817), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");

            // 新コード分類
            NewGrp.SetFieldFromField(Teigi.FieldMaster.HeadCode, 
                MessageTranslator.TransMsg(37818), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");

            // 変更日付
            CDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3338), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31961), null);

            // 確定区分
            Fixed.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(37819), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>
                {
                    new ChoiceItem(0,"",MessageTranslator.TransMsg(31963)),
                    new ChoiceItem(1,"",MessageTranslator.TransMsg(31964)),
                    new ChoiceItem(2,"",MessageTranslator.TransMsg(31965)),
                    new ChoiceItem(3,"",MessageTranslator.TransMsg(37820)),
                    new ChoiceItem(9,"",MessageTranslator.TransMsg(31966)),
                }, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");

            // 備考
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209));

            // システムの備考
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037));
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // The unique key is Code, Bumo and NextBumo, so one code may hold one row per
            // department and destination pair. Code A in department 10 moving to 20 and to 30
            // gives two rows, while a second row for A, 10, 20 is refused.
            base.Init();            // 基底クラス Tableの初期化

            // ここにはPrimaryとセカンダリーしかつくらない

            // *** Primary Index no Tekiyou
            PrimaryIndex = new IndexDef(
                new FieldDef[] { Code, Bumo, NextBumo }, true);
            // Index1 is non-unique because several codes may point to the same NewCode within one
            // department.
            Index1 = new IndexDef(
                new FieldDef[] { NewCode, Bumo }, false);
            // InputDate is not declared in this class, so Index2 is built on a field inherited
            // from the base class.
            Index2 = new IndexDef(
                new FieldDef[] { InputDate }, false);

            // setIndexList comes after all three assignments.
            setIndexList();
        }

        // Fields

        public FieldDef Code = new FieldDef();           // 元の管理コード
        /// <summary>
        /// Bumo defaults to IdSource.DefaultAllBumo rather than null because it is part of the key.
        /// </summary>
        public FieldDef Bumo = new FieldDef();           // 部署
        /// <summary>
        /// NextBumo's help text is built from two translated messages around
        /// AppGlobals.NextBumoMsg.
        /// </summary>
        public FieldDef NextBumo = new FieldDef();       // 移動先部署
        public FieldDef SDate = new FieldDef();          // 適用日付
        public FieldDef NewCode = new FieldDef();        // 新しい管理コード
        /// <summary>
        /// OldGrp and NewGrp both copy the HeadCode template with a null default, so they stay null
        /// unless filled.
        /// </summary>
        public FieldDef OldGrp = new FieldDef();         // 旧コード分類
        public FieldDef NewGrp = new FieldDef();         // 新コード分類
        public FieldDef CDate = new FieldDef();          // 変更日付
        /// <summary>
        /// Fixed carries a choice list of 0, 1, 2, 3 and 9 with translated captions and defaults to
        /// 0.
        /// </summary>
        public FieldDef Fixed = new FieldDef();          // 確定
        /// <summary>
        /// Note and SysNote use the two-argument overload that passes only the template and
        /// caption.
        /// </summary>
        public FieldDef Note = new FieldDef();           // 備考
        public FieldDef SysNote = new FieldDef();        // システムの備考

        /// <summary>
        /// The field members sit after the methods in the class text, but C# runs instance field
        /// initializers before any constructor body, the base one included. They therefore exist
        /// before any base code can reach them.
        /// </summary>
        public XchngMaster(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XCHNG";
            TableCaption = MessageTranslator.TransMsg(766);
            TableType = TTableType.Table;
            // Master is the kind for this table; XchngLog and XchngLogView overwrite it with
            // MasterLog and MasterView.
            TableKind = TTableKind.Master;
        }
    }

    // =============================================================
    // XchngLog          変更履歴の管理コード変更ログテーブル
    // =============================================================
    public class XchngLog : XchngMaster
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // The three log columns are defined before base.setFieldAll, which runs XchngMaster's
            // setup and then its own base, so LID, MKubu and OrgDate precede the change columns.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);

            // MKubu is a 2-character string that may be left empty on input but is NullNG for
            // not-null.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);

            // OrgDate is NullNG for both required and not-null because it is the first key column.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186));

            base.setFieldAll();
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // base.Init runs XchngMaster.Init, which sets the primary key, Index1 and Index2 and
            // calls setIndexList; the next steps undo all of it.
            base.Init();

            // Clearing Indexs drops the entries the master's setIndexList added, including the
            // unique Code, Bumo and NextBumo key that repeated log rows of one change would break.
            Indexs.Clear();
            // Index1 and Index2 are nulled too, so no index from the master stays set on the log.
            // KoutLog and WorkLog skip this because their masters set no secondary index.
            Index1 = null; Index2 = null;

            // OrgDate plus the auto-increment LID is unique per row. Two edits of the same code on
            // the same OrgDate still differ in LID, for example 41 and 42.
            PrimaryIndex = new IndexDef(
                new FieldDef[] { OrgDate, LID }, true);

            // setIndexList runs a second time, now with only the log key assigned.
            setIndexList();
        }

        // Fields
        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public XchngLog(SqlBuilder dbLib) : base(dbLib)
        {
            // XLCHG replaces the XCHNG name set by the base constructor.
            TableName = "XLCHG";
            TableCaption = MessageTranslator.TransMsg(37673);
            TableType = TTableType.Table;
            TableKind = TTableKind.MasterLog;
        }
    }


    // =============================================================
    // XchngLogView          変更履歴の管理コード変更ログビュー
    // =============================================================
    public class XchngLogView : XchngLog
    {
        /// <summary>
        /// The columns and the OrgDate plus LID key come from XchngLog; this constructor only
        /// renames the object and marks it as a view.
        /// </summary>
        public XchngLogView(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "VCHNG";
            TableCaption = MessageTranslator.TransMsg(37674);
            TableType = TTableType.View;
            TableKind = TTableKind.MasterView;
        }

        public override string ViewSelect
        {
            get
            {
                // The log table AppStartup.LChgTbl is passed first and the master
                // AppStartup.ChngTbl second.
                return MakeLogViewSQL(AppStartup.LChgTbl, AppStartup.ChngTbl);
            }
        }
    }

    // *****************************************************
    // 【製品】出庫
    // テーブルの定義
    // *****************************************************
    public class KoutMaster : TransactionTable
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // JCode copies the StrCode template at IdSource.CodeLen and is flagged
            // tpChkCodeKeyField. KBan defaults to IdSource.KBanSkipNum and carries the check
            // KBan>0, so 0 and negative numbers are refused, while JikaMaster allows 0 for the
            // same template. WCode copies Teigi.Work.WCode, is NullNG for both required and
            // not-null, and is flagged tpChkCode.
            base.setFieldAll();

            // 品番など管理コード
            JCode.SetFieldFromField(Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown,
                IdSource.CodeLen, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null);

            // 管理番号～
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, IdSource.KBanSkipNum, TRequired.NullNG, TNotNull.NullNG,
                KBan.Name + ">0", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null);

            // 出庫先
            WCode.SetFieldFromField(Teigi.Work.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown,
                IdSource.WCodeLen, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(997));

            // 備考
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209));

            // システムの備考
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037));
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // The key JCode plus KBan lets one code have many numbered rows. Code X with KBan 1
            // and 2 gives two rows, and a second X with KBan 1 is refused.
            base.Init();            // 基底クラス Tableの初期化

            // ここにはPrimaryとセカンダリーしかつくらない

            // *** Primary Index no Tekiyou
            PrimaryIndex = new IndexDef(
                new FieldDef[] { JCode, KBan }, true);

            setIndexList();
        }

        // Fields

        public FieldDef JCode = new FieldDef();		// 品番
        public FieldDef KBan = new FieldDef();		// 管理番号
        /// <summary>
        /// WCode is required but outside the key, so each JCode and KBan pair holds exactly one
        /// WCode.
        /// </summary>
        public FieldDef WCode = new FieldDef();		// 出庫先
        public FieldDef Note = new FieldDef();		// 備考
        public FieldDef SysNote = new FieldDef();		// システムの備考

        /// <summary>
        /// TableKind Master is the same kind XchngMaster and WorkMaster use.
        /// </summary>
        public KoutMaster(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XKOUT";
            TableCaption = MessageTranslator.TransMsg(13055);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
    }
    // =============================================================
    // KoutLog          出庫ログテーブル
    // =============================================================
    public class KoutLog : KoutMaster
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // As in XchngLog, the log columns are set before base.setFieldAll so they lead the
            // column order.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);

            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186));

            base.setFieldAll();
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // base.Init builds KoutMaster's JCode plus KBan key, which is dropped next.
            base.Init();

            // Clearing the list is enough here, since KoutMaster assigns no Index1 or Index2.
            Indexs.Clear();

            // With OrgDate plus LID as the key, the same JCode and KBan may be logged any number
            // of times.
            PrimaryIndex = new IndexDef(
                new FieldDef[] { OrgDate, LID }, true);

            setIndexList();
        }

        // Fields
        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public KoutLog(SqlBuilder dbLib) : base(dbLib)
        {
            // XLKOU and MasterLog replace the values KoutMaster's constructor set.
            TableName = "XLKOU";
            TableCaption = MessageTranslator.TransMsg(37675);
            TableType = TTableType.Table;
            TableKind = TTableKind.MasterLog;
        }
    }


    // =============================================================
    // KoutLogView          出庫ビュー
    // =============================================================
    public class KoutLogView : KoutLog
    {
        /// <summary>
        /// Inherits the KoutLog columns and key; only the name, caption, type and kind change.
        /// </summary>
        public KoutLogView(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "VKOUT";
            TableCaption = MessageTranslator.TransMsg(37676);
            TableType = TTableType.View;
            TableKind = TTableKind.MasterView;
        }

        public override string ViewSelect
        {
            get
            {
                // The log table AppStartup.LKouTbl is passed first and the master
                // AppStartup.KoutTbl second.
                return MakeLogViewSQL(AppStartup.LKouTbl, AppStartup.KoutTbl);
            }
        }
    }


    // *****************************************************
    // 【製品】作業
    // テーブルの定義
    // *****************************************************
    public class WorkMaster : TransactionTable
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // WCode copies StrCode at IdSource.WCodeLen, is flagged tpChkCodeKeyField, and is
            // NullNG for both required and not-null. WName is required with an empty-string
            // default, and Vendor defaults to IdSource.DefaultBumo. Of the Teigi.Item copies, only
            // Kouki carries a check, Kouki>=0. Lead, TaniKouki, Kensa, Furyou and Himoku are
            // nullable with no check.
            base.setFieldAll();

            // WCode
            WCode.SetFieldFromField(Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown,
                IdSource.WCodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null);

            // 作業名
            WName.SetFieldFromField(Teigi.FieldMaster.Name, MessageTranslator.TransMsg(31970), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null);

            // 取引先
            Vendor.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null);

            // リードタイム
            Lead.SetFieldFromField(Teigi.Item.Lead, MessageTranslator.TransMsg(11116), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13765));

            // 工程期間
            Kouki.SetFieldFromField(Teigi.Item.Kouki, MessageTranslator.TransMsg(11117), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, Kouki.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11216));

            // 単位工程
            TaniKouki.SetFieldFromField(Teigi.Item.TaniKouki, MessageTranslator.TransMsg(11129), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(992));

            // 検査区分
            Kensa.SetFieldFromField(Teigi.Item.Kensa, MessageTranslator.TransMsg(3115), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null);

            // 作業略称
            KDesName.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(21525), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(17056));

            // 不良適用
            Furyou.SetFieldFromField(Teigi.Item.Furyou, MessageTranslator.TransMsg(3102), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null);

            // 費目
            Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450));

            // 備考
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3187));

            // システムの備考
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037));
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // WCode alone is the unique key, so every work code has one row and one Vendor.
            base.Init();            // 基底クラス Tableの初期化

            // ここにはPrimaryとセカンダリーしかつくらない

            // *** Primary Index no Tekiyou
            PrimaryIndex = new IndexDef(
                new FieldDef[] { WCode }, true);

            setIndexList();
        }

        // Fields

        public FieldDef WCode = new FieldDef();       // WCode
        public FieldDef WName = new FieldDef();       // 作業名称　100

        /// <summary>
        /// Vendor is required and takes IdSource.DefaultBumo as its default.
        /// </summary>
        public FieldDef Vendor = new FieldDef();      // 外注先
        public FieldDef Lead = new FieldDef();        // 作業所要時間
        /// <summary>
        /// Kouki must be zero or more; a negative value fails the Kouki&gt;=0 check.
        /// </summary>
        public FieldDef Kouki = new FieldDef();       // 工程期間
        public FieldDef TaniKouki = new FieldDef();   // 標準作業時間（単位工程）
        public FieldDef Kensa = new FieldDef();       // 検査区分
        public FieldDef KDesName = new FieldDef();    // 作業名称 略称
        public FieldDef Furyou = new FieldDef();      // 不良計上の適用 Bumon FD_FURYO   	
        public FieldDef Himoku = new FieldDef();      // 費目
        public FieldDef Note = new FieldDef();        // 備考		
        public FieldDef SysNote = new FieldDef();     // システムの備考

        public WorkMaster(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XWORK";
            TableCaption = MessageTranslator.TransMsg(765);
            // Among these classes, only WorkMaster sets a TableDescription in addition to its
            // caption.
            TableDescription = MessageTranslator.TransMsg(31971);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
    }

    // =============================================================
    // WorkLog          作業ログテーブル
    // =============================================================
    public class WorkLog : WorkMaster
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // LID, MKubu and OrgDate are declared the same way as in the other two logs, ahead of
            // the work columns.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);

            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186));

            base.setFieldAll();
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            base.Init();

            // The WCode key from WorkMaster is cleared, since one work code may appear in many log
            // rows.
            Indexs.Clear();

            // Each logged edit of a work code gets its own LID, which keeps rows distinct under
            // the same OrgDate.
            PrimaryIndex = new IndexDef(
                new FieldDef[] { OrgDate, LID }, true);

            setIndexList();
        }

        // Fields
        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public WorkLog(SqlBuilder dbLib) : base(dbLib)
        {
            // XLWRK replaces XWORK. WorkMaster's TableDescription is not reassigned, so the log
            // keeps it.
            TableName = "XLWRK";
            TableCaption = MessageTranslator.TransMsg(37677);
            TableType = TTableType.Table;
            TableKind = TTableKind.MasterLog;
        }
    }


    // =============================================================
    // WorkLogView          作業ビュー
    // =============================================================
    public class WorkLogView : WorkLog
    {
        /// <summary>
        /// Uses WorkLog's columns and key unchanged.
        /// </summary>
        public WorkLogView(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "VWORK";
            TableCaption = MessageTranslator.TransMsg(37678);
            TableType = TTableType.View;
            TableKind = TTableKind.MasterView;
        }

        public override string ViewSelect
        {
            get
            {
                // The log table AppStartup.LWrkTbl is passed first and the master
                // AppStartup.WorkTbl second.
                return MakeLogViewSQL(AppStartup.LWrkTbl, AppStartup.WorkTbl);
            }
        }
    }

    // *****************************************************
    // 部署・時間区分ごとの集計
    // テーブルの定義
    // *****************************************************
    public class TimeSummary : LocalTable
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // Bumo copies Teigi.Sect.Bumo rather than the FieldMaster template the other classes
            // use, and is flagged tpChkCodeKeyField.
            base.setFieldAll();

            // 部署
            Bumo.SetFieldFromField(Teigi.Sect.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null);

            // 時間計算種類番
            TKubu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, TKubu.Name + " BETWEEN 0 AND 4", "", TFieldTp.tpTimeKubu, 0,
                new List<ChoiceItem>
                {
                    new ChoiceItem(0,MessageTranslator.TransMsg(5581),""),
                    new ChoiceItem(1,MessageTranslator.TransMsg(2918),""),
                    new ChoiceItem(2,MessageTranslator.TransMsg(3223),""),
                    new ChoiceItem(3,MessageTranslator.TransMsg(2920),""),
                    new ChoiceItem(4,"",""),
                }, System.Windows.Forms.ImeMode.NoControl, "", null, null);

            // ダミー数値を追加する。
            for (int i = 1; i < IdSource.Maxb + 1; i++)
            {
                // A new FieldDef is created on each pass, so each TM column is a separate object.
                FieldDef x = new FieldDef();
                // Each field copies FloatLoad with default 0; its caption is the translated text
                // followed by the loop number.
                x.SetFieldFromField(Teigi.FieldMaster.FloatLoad, MessageTranslator.TransMsg(3019) + i.ToString(), TFieldKind.UnKind, TFieldType.Unknown,
                    0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(7663)); // 回数
                // The name is set after the template call and is TM plus the number. With
                // IdSource.Maxb of 3 the loop adds TM1, TM2 and TM3; with Maxb of 0 or less it
                // adds none.
                x.Name = "TM" + i.ToString();
                // The added fields are held only in TimeMarks, in ascending order, not in named
                // members.
                TimeMarks.Add(x);
            }
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // The key Bumo plus TKubu gives one row per department and time kind, so the check on
            // TKubu allows at most five rows per department.
            base.Init();            // 基底クラス Tableの初期化

            // ここにはPrimaryとセカンダリーしかつくらない

            // *** Primary Index no Tekiyou
            PrimaryIndex = new IndexDef(
                new FieldDef[] { Bumo, TKubu }, true);

            setIndexList();
        }

        // Fields

        public FieldDef Bumo = new FieldDef();  // 部署の構成員
        /// <summary>
        /// TKubu is checked with BETWEEN 0 AND 4 and offers five choices, of which choice 4 has
        /// empty captions. It is NullNG for required but NullOK for not-null.
        /// </summary>
        public FieldDef TKubu = new FieldDef(); // 時間区分

        /// <summary>
        /// TimeMarks is created empty with the object and filled by setFieldAll.
        /// </summary>
        public List<FieldDef> TimeMarks = new List<FieldDef>();

        /// <summary>
        /// TableKind Shuukei on a LocalTable base, unlike the TransactionTable masters.
        /// </summary>
        public TimeSummary(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XTIME";
            TableCaption = MessageTranslator.TransMsg(4092);
            TableType = TTableType.Table;
            TableKind = TTableKind.Shuukei;
        }
    }


    // *****************************************************
    // 【製品】出庫　日毎の数量計算値 作業区ごと
    // テーブルの定義
    // *****************************************************
    public class JikaMaster : TransactionTable
    {
        // *******************     Fieldの設定     *********************

        public override void setFieldAll()
        {
            // Code passes only the template, caption, kind, type, lengths, flag and an empty
            // default. WCode defaults to "NONE" and is NullNG for not-null, so rows with no work
            // code still fill the key. KBan defaults to 0 and allows 0 through the KBan>=0 check,
            // unlike KoutMaster's KBan>0. DTSum, DanSuu, ADTime, SouTime and ATime pass true in
            // the same position where XchngMaster's SDate and CDate pass true.
            base.setFieldAll();

            // 品番など管理コード
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, "");

            // WCode
            WCode.SetFieldFromField(Teigi.Work.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown,
                IdSource.WCodeLen, 0, false, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(997));

            // 取引先
            Vendor.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null);

            // 管理番号～
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, KBan.Name + ">=0", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44760));

            // 開始合計時間
            DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(998));

            // 中断開始時間
            STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3236));

            // DTSum
            DTSum.SetFieldFromField(Teigi.Schedule.DTime, MessageTranslator.TransMsg(4743), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(12031));

            // 段数
            DanSuu.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(4742), TFieldKind.UnKind, TFieldType.Decimal,
                IdSource.NumKeta, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(12032));

            // ADTime 合計開始時間
            ADTime.SetFieldFromField(Teigi.Schedule.DTime, MessageTranslator.TransMsg(3166), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31953));

            // 中断開始時刻
            SouTime.SetFieldFromField(Teigi.Schedule.STime, MessageTranslator.TransMsg(3169), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(994));

            // 総数
            SousuuIn.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3186), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1000));

            // 中断終了時刻
            ATime.SetFieldFromField(Teigi.Schedule.STime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31953));

            // 備考
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209));

            // システムの備考
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037));
        }

        // *******************     Tableの設定     *********************

        public override void Init()
        {
            // The unique key is Code, Vendor, WCode and KBan, so the same code may hold separate
            // rows per vendor, work code and number. For example, code X with vendor V, WCode NONE
            // and KBan 0 is one row.
            base.Init();            // 基底クラス Tableの初期化

            // ここにはPrimaryとセカンダリーしかつくらない

            // *** Primary Index no Tekiyou
            PrimaryIndex = new IndexDef(
                new FieldDef[] { Code, Vendor, WCode, KBan }, true);

            setIndexList();
        }

        // Fields

        public FieldDef Code = new FieldDef();          // 品番
        /// <summary>
        /// WCode takes its settings from Teigi.Work.WCode, like KoutMaster's WCode.
        /// </summary>
        public FieldDef WCode = new FieldDef();         // 作業工程
        public FieldDef Vendor = new FieldDef();        // 外注先
        /// <summary>
        /// KBan is part of the key and must be zero or more.
        /// </summary>
        public FieldDef KBan = new FieldDef();      // 管理番号
        public FieldDef DTime = new FieldDef();         // 累積時間
        public FieldDef STime = new FieldDef();         // 中断開始
        public FieldDef DTSum = new FieldDef();         // 累積時間
        /// <summary>
        /// DanSuu copies IntCount but is forced to Decimal with IdSource.NumKeta digits.
        /// </summary>
        public FieldDef DanSuu = new FieldDef();        // 段数
        public FieldDef ADTime = new FieldDef();        // 合計開始時間
        public FieldDef SouTime = new FieldDef();       // 中断開始時刻
        /// <summary>
        /// SousuuIn copies FloatVol with default 0. Unlike the time fields around it, it passes
        /// false in the seventh argument.
        /// </summary>
        public FieldDef SousuuIn = new FieldDef();      // 総数
        public FieldDef ATime = new FieldDef();         // 中断終了時刻
        public FieldDef Note = new FieldDef();          // 備考
        public FieldDef SysNote = new FieldDef();       // システムの備考

        public JikaMaster(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XJIKA";
            TableCaption = MessageTranslator.TransMsg(13056);
            TableType = TTableType.Table;
            // TableKind Master, like the other non-log tables of this file.
            TableKind = TTableKind.Master;
        }
    }
}

/*
 * Describes the database table XTEIK as a set of FieldDef columns, each with its type, length,
 * required and not-null settings, check text and choice list, and keys it on JEda and PCode. The
 * constructor fixes the table name, caption, type and kind. setFieldAll then configures the
 * inherited columns followed by this class's own. Init builds the primary index and calls
 * setIndexList. Captions and help texts come from MessageTranslator.TransMsg when setFieldAll
 * runs. ItemMasterLogTable derives from this class, and ItemMasterView derives from it in turn;
 * both overwrite the name and kind, and the log class also replaces the key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlneNix;

namespace AlneNix {
	/// <summary>
	/// 製番手配用データテーブル
	/// </summary>
	public class ItemMasterTable:TransactionTable {
		//--------------------------------
		//フィールド定義
		//--------------------------------
		public FieldDef Tekiyou = new FieldDef();
		#region シリアライズ可能なフィールドの宣言
		/// <summary>
		/// The fields in this region are configured together in the matching region of setFieldAll.
		/// Tekiyou and SysNote sit outside it.
		/// </summary>
		public FieldDef PCode = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef JEda = new FieldDef();
		public FieldDef NextEda = new FieldDef();
		public FieldDef ItemKubu = new FieldDef();
		public FieldDef Bumo = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef Hokan = new FieldDef();
		public FieldDef Siyou = new FieldDef();
		public FieldDef Tani = new FieldDef();
		public FieldDef JCode = new FieldDef();
		public FieldDef BunrB = new FieldDef();
		public FieldDef BunrM = new FieldDef();
		public FieldDef DKaku = new FieldDef();
		public FieldDef Kouki = new FieldDef();
		public FieldDef Lead = new FieldDef();
		public FieldDef Himoku = new FieldDef();
		public FieldDef DoSeiban = new FieldDef();
		public FieldDef DTime = new FieldDef();
		public FieldDef STime = new FieldDef();
		public FieldDef Price = new FieldDef();
		public FieldDef Note = new FieldDef();
		#endregion  シリアライズ可能なフィールドの宣言

		/// <summary>
		/// SysNote is configured last in setFieldAll, with the same 1000-character string settings
		/// as Note.
		/// </summary>
		public FieldDef SysNote = new FieldDef();

		//--------------------------------
		//コンストラクタ
		//--------------------------------
		/// <summary>コンストラクタです</summary>
		/// <param name="dbLib">データベースの接続オブジェクト</param>
        public ItemMasterTable(SqlBuilder dbLib)
			: base(dbLib) {
                // Derived constructors run after this one and overwrite TableName, TableCaption,
                // TableType and TableKind, so these values hold only for a plain ItemMasterTable
                // instance.
                TableName = "XTEIK"; TableCaption = MessageTranslator.TransMsg(33756);
                TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}


		public override void setFieldAll() {
			// The inherited columns are configured before any column declared here.
			base.setFieldAll();
			//--------------------------------
			//フィールド生成
			//--------------------------------
            Tekiyou.SetField(MessageTranslator.TransMsg(3852), TFieldKind.UnKind, TFieldType.String, 12, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32167),null,null);
			#region シリアライズ可能なフィールドのアサイン
            // PCode is the second primary key column. Its length follows IdSource.CodeLen, the
            // same constant JCode uses, and it is set with TRequired.NullNG and TNotNull.NullNG.
            PCode.SetField(MessageTranslator.TransMsg(33823), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false,
                "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Code is copied from Teigi.FieldMaster.ItemCode through SetFieldFromField, with
            // TFieldType.Unknown and length 0 passed instead of explicit values. Unlike PCode, it
            // is set with NullOK for both null settings.
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false,
                null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
            // JEda is the first primary key column and gets 1 as its seventh argument, while
            // NextEda, the other tpKeyField column here, gets 0.
            JEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                1, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            NextEda.SetField(MessageTranslator.TransMsg(18208), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // ItemKubu's choice list offers only 0, 1, 2 and 5, all with empty texts, and 1 is
            // passed as the seventh argument.
            ItemKubu.SetField(MessageTranslator.TransMsg(18537), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                1, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>() {new ChoiceItem(0,"",""), 
					new ChoiceItem(1,"",""), 
					new ChoiceItem(2,"",""), 
					new ChoiceItem(5,"",""), 
				}, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32166),null,null);
            // Bumo is copied from Teigi.FieldMaster.Bumo with an empty string as its seventh
            // argument, where ProjectTable2 passes IdSource.DefaultBumo.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // Vendor and Hokan both take their length from IdSource.BumoLen, are tpChkCode
            // columns, and are NullNG for both required and not-null.
            Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false,
                null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            Hokan.SetField(MessageTranslator.TransMsg(3068), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false,
                null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3216),null,null);
            // The check text is Siyou.Name followed by "<>0". Because C# evaluates arguments
            // first, Name is read before this SetFieldFromField call runs. The column is a Decimal
            // built from the FloatSiyou template.
            Siyou.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(1809), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                1, TRequired.NullOK, TNotNull.NullOK, Siyou.Name + "<>0", "", TFieldTp.tpSiyou, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13759), null, "");
            Tani.SetField(MessageTranslator.TransMsg(3128), TFieldKind.UnKind, TFieldType.String, 4, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
            JCode.SetField(MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            BunrB.SetField(MessageTranslator.TransMsg(18538), TFieldKind.UnKind, TFieldType.String, 12, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            BunrM.SetField(MessageTranslator.TransMsg(18539), TFieldKind.UnKind, TFieldType.String, 12, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            DKaku.SetFieldFromField(Teigi.Item.DKaku, MessageTranslator.TransMsg(18788), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32164), null, "");
            // Kouki and Lead each get a check text of their own Name followed by ">=0", read
            // before the call runs. They get 0 and 1 respectively as the seventh argument.
            Kouki.SetFieldFromField(Teigi.Item.Kouki, MessageTranslator.TransMsg(11117), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, Kouki.Name + ">=0", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11216), null, "");
            Lead.SetFieldFromField(Teigi.Item.Lead, MessageTranslator.TransMsg(11116), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                1, TRequired.NullOK, TNotNull.NullOK, Lead.Name + ">=0", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(33910), null, "");
            Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
            // DoSeiban is a non-null Int whose check text ends in " in (0,1,2,4)". Its seventh
            // argument, 2, lies inside that set. ProjectTable2 offers the same four values as a
            // choice list.
            DoSeiban.SetField(MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                2, TRequired.NullNG, TNotNull.NullNG, DoSeiban.Name + " in (0,1,2,4)", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // DTime and STime share the FloatTime template, the tpTime kind and the same help
            // message, and differ only in caption.
            DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, "");
            STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, "");
            // Price is built on the FloatTank template with kind tpNTank, and its help message
            // comes from TransMsg(1019).
            Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, "");
            // Note, Name, Tani and SysNote are the only columns in this class set with ImeMode.On.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
			#endregion シリアライズ可能なフィールドのアサイン

			// 工程メモ項目
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);

		}

		public override void Init() {
			base.Init();
			//インデックスの初期化
			PrimaryIndex = new IndexDef(new FieldDef[] { JEda, PCode }, true);
			// setIndexList is called after PrimaryIndex is assigned. ItemMasterLogTable calls it
			// again once it has changed the index.
			setIndexList();
		}

	}
}

/*
 * Describes the XPROJ transaction table as FieldDef columns: integer key columns, choice columns,
 * code columns, three tpDate string columns, Decimal columns built from quantity, time and amount
 * templates, order reference columns and two note columns. The constructor fixes the name,
 * caption, type and kind. setFieldAll configures the inherited columns and then each column here
 * in declaration order. Init sets a four-part primary key and two secondary indexes before calling
 * setIndexList. Many columns repeat ItemMasterTable's settings, but several that are NullNG for
 * not-null there use TNotNull.NullOK here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlneNix;

namespace AlneNix {
	/// <summary>
	/// 工程表のクラスです。
	/// </summary>
	public class ProjectTable2:TransactionTable {
		//--------------------------------
		//フィールド定義
		//--------------------------------
		/// <summary>
		/// 進行状況
		/// </summary>
		public FieldDef PStatus = new FieldDef();
		/// <summary>
		/// 製番
		/// </summary>
		public FieldDef Seiban = new FieldDef();
		/// <summary>
		/// ブランチ枝番
		/// </summary>
		public FieldDef BEda = new FieldDef();
		/// <summary>
		/// 実数枝番
		/// </summary>
		public FieldDef JEda = new FieldDef();
		/// <summary>
		/// 次工程枝番
		/// </summary>
		public FieldDef NextEda = new FieldDef();
		public FieldDef RBan = new FieldDef();
		/// <summary>
        /// 品目コード
		/// </summary>
		public FieldDef Code = new FieldDef();
		/// <summary>
        /// 仮品目区分
		/// </summary>
		public FieldDef Kahi = new FieldDef();
		/// <summary>
        /// 次工程品目
		/// </summary>
		public FieldDef JCode = new FieldDef();
		/// <summary>
        /// 子分類部品表番号
		/// </summary>
		public FieldDef BunrB = new FieldDef();
		/// <summary>
        /// 親分類部品表番号
		/// </summary>
		public FieldDef BunrM = new FieldDef();
		/// <summary>
        /// 分類派生分
		/// </summary>
		public FieldDef Bumo = new FieldDef();
		/// <summary>
		/// 協力会社コード
		/// </summary>
		public FieldDef Vendor = new FieldDef();
		/// <summary>
		/// 代替コード
		/// </summary>
		public FieldDef VCode = new FieldDef();
		/// <summary>
        /// 保管場所
		/// </summary>
		public FieldDef Hokan = new FieldDef();
		/// <summary>
		/// 予定日
		/// </summary>
		public FieldDef YDate = new FieldDef();
		/// <summary>
		/// 着手日
		/// </summary>
		public FieldDef PDate = new FieldDef();
		/// <summary>
		/// 納期
		/// </summary>
		public FieldDef NDate = new FieldDef();
        public FieldDef KVol = new FieldDef();
		public FieldDef Himoku = new FieldDef();
		public FieldDef DTime = new FieldDef();
		public FieldDef STime = new FieldDef();
		public FieldDef MTime = new FieldDef();
		public FieldDef Price = new FieldDef();
		public FieldDef Tax = new FieldDef();
		public FieldDef MPrice = new FieldDef();
		public FieldDef MGaku = new FieldDef();
		public FieldDef POrder = new FieldDef();
		public FieldDef PEda = new FieldDef();
		public FieldDef DoSeiban = new FieldDef();
		public FieldDef ItemKubu = new FieldDef();
		public FieldDef TID = new FieldDef();
		public FieldDef Note = new FieldDef();

		// 工程メモ項目
		public FieldDef SysNote = new FieldDef();
		//--------------------------------
		//コンストラクタ
		//--------------------------------
		/// <summary>コンストラクタです</summary>
		/// <param name="dbLib">データベースの接続オブジェクト</param>
        public ProjectTable2(SqlBuilder dbLib)
			: base(dbLib) {
                // TableKind is Transaction, where the item tables use the Master, MasterLog and
                // MasterView kinds.
                TableName = "XPROJ"; TableCaption = MessageTranslator.TransMsg(19004);
                TableType = TTableType.Table;
			TableKind = TTableKind.Transaction;
		}

		public override void setFieldAll() {
			// Inherited columns are configured first. PStatus, the first column here, offers only
			// 0, 5, 6, 7, 8, 16, 17 and 18 with empty texts, and gets 0 as its seventh argument.
			base.setFieldAll();
			//--------------------------------
			//フィールド生成
			//--------------------------------
            PStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>() {
					new ChoiceItem(0,"",""),
					new ChoiceItem(5,"",""),
					new ChoiceItem(6,"",""),
					new ChoiceItem(7,"",""), 
					new ChoiceItem(8,"",""),
					new ChoiceItem(16,"",""),
					new ChoiceItem(17,"",""),
					new ChoiceItem(18,"",""),
				}, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32161),null,null);
            // Seiban is the first primary key column and takes its length from
            // IdSource.SeibanLen, so changing that constant changes the key width.
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false,
                null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // BEda, JEda and RBan join Seiban in the primary key. All four are tpKeyField with
            // TRequired.NullNG and TNotNull.NullNG, and the three integer columns get 0 as their
            // seventh argument.
            BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // JEda's check text is JEda.Name followed by "<>0". In ItemMasterTable the same column
            // has no check text and gets 1 as its seventh argument.
            JEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, JEda.Name + "<>0", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // NextEda is tpKeyField like the key columns but belongs to none of the indexes set in
            // Init.
            NextEda.SetField(MessageTranslator.TransMsg(18208), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // RBan is the last column of both the primary key and Index2.
            RBan.SetField(MessageTranslator.TransMsg(19111), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Code is NullNG for both settings here, whereas ItemMasterTable's Code, built from
            // the same ItemCode template, is NullOK.
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // Kahi offers only 0 and 1, each with a translated first text and an empty second
            // text.
            Kahi.SetField(MessageTranslator.TransMsg(18697), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>() {new ChoiceItem(0,MessageTranslator.TransMsg(32162),""), 
					new ChoiceItem(1,MessageTranslator.TransMsg(18696),""), 
				}, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // JCode, BunrB and BunrM match ItemMasterTable exactly: a tpChkCode string of
            // IdSource.CodeLen and two 12-character strings, all NullOK.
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
            // Bumo defaults to IdSource.DefaultBumo and may not be null, so rows saved without a
            // value take that default.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // Vendor, Hokan, PDate, NDate and KVol pair TRequired.NullNG with TNotNull.NullOK. The
            // ItemMasterTable versions of Vendor and Hokan use NullNG for both. Vendor alone makes
            // up Index1.
            Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false,
                null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // VCode has the same IdSource.CodeLen length as JCode but uses tpNon instead of
            // tpChkCode.
            VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3172),null,null);
            Hokan.SetField(MessageTranslator.TransMsg(3068), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false,
                null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3216),null,null);
            // YDate, PDate and NDate are stored as 9-character strings of kind tpDate rather than
            // as date types. Only YDate is TRequired.NullOK.
            YDate.SetField(MessageTranslator.TransMsg(32026), TFieldKind.UnKind, TFieldType.String, 9, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            PDate.SetField(MessageTranslator.TransMsg(3231), TFieldKind.UnKind, TFieldType.String, 9, 0, false,
                null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            NDate.SetField(MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.String, 9, 0, false,
                null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // KVol is a Decimal from the FloatVol template with kind tpVol and 0 as its seventh
            // argument.
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            // Himoku, DTime, STime and Price repeat their ItemMasterTable definitions argument for
            // argument.
            Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
            DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, "");
            STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, "");
            // MTime is a third column on the FloatTime template, with the same tpTime kind and
            // help message as DTime and STime.
            MTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(18666), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, "");
            Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, "");
            // Tax uses the FloatTax template with kind tpNGaku. MPrice and MGaku reuse FloatTank
            // with tpNTank and the same help message as Price.
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            MPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18667), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, "");
            MGaku.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18668), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, "");
            // POrder is copied from Teigi.Denp.POrder, is NullOK, and is the first column of
            // Index2.
            POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // PEda is a required, non-null Int with 0 as its seventh argument, and it is the
            // second column of Index2.
            PEda.SetField(MessageTranslator.TransMsg(12881), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // DoSeiban here is copied from Teigi.Head.DoSeiban and lists 0, 1, 2 and 4, each with
            // two translated texts. It is NullOK, while ItemMasterTable's DoSeiban is a non-null
            // Int limited by an in-list check text.
            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                2, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>() {new ChoiceItem(0,MessageTranslator.TransMsg(4938),MessageTranslator.TransMsg(31813)), 
					new ChoiceItem(1,MessageTranslator.TransMsg(31814),MessageTranslator.TransMsg(31815)), 
					new ChoiceItem(2,MessageTranslator.TransMsg(31816),MessageTranslator.TransMsg(31817)), 
					new ChoiceItem(4,MessageTranslator.TransMsg(31820),MessageTranslator.TransMsg(31821)), 
				}, 
  System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // ItemKubu offers the same 0, 1, 2 and 5 as in ItemMasterTable but here uses
            // TRequired.NullOK and TNotNull.NullOK.
            ItemKubu.SetField(MessageTranslator.TransMsg(18537), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
                1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>() {new ChoiceItem(0,"",""), 
					new ChoiceItem(1,"",""), 
					new ChoiceItem(2,"",""), 
					new ChoiceItem(5,"",""), 
				}, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32166),null,null);
            // TID uses the literal name "TID" and is the only column in this class with
            // TFieldKind.ID. It is a required, non-null Int with 0 as its seventh argument.
            TID.SetField("TID", TFieldKind.ID, TFieldType.Int, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551),null,null);
            // Note and SysNote are 1000-character strings with ImeMode.On, identical to their
            // ItemMasterTable definitions.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);

			// 工程メモ項目
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);

		}

		public override void Init() {
			// base.Init runs first, then the three index definitions below are assigned.
			base.Init();
			//Indexの初期化
			PrimaryIndex = new IndexDef(new FieldDef[] { Seiban, BEda, JEda, RBan }, true);
			// PrimaryIndex on Seiban, BEda, JEda and RBan is created with its flag set to true.
			// Index1, on Vendor alone, is created with false.
			Index1 = new IndexDef(new FieldDef[] { Vendor }, false);
			// Index2 covers POrder, PEda and RBan in that order, with its flag set to false.
			Index2 = new IndexDef(new FieldDef[] { POrder, PEda, RBan }, false);
			// Called only after PrimaryIndex, Index1 and Index2 have all been assigned.
			setIndexList();
		}
	}
}

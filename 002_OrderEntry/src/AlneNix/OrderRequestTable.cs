/*
 * Describes the layout of the XIRAI transaction table for the framework's table classes. The
 * constructor sets only table-level metadata. setFieldAll then configures every declared FieldDef:
 * caption through MessageTranslator, data type, length, default, required and not-null flags,
 * field role, optional choice list, IME mode and an optional note. Init defines the primary index
 * over three of those fields. setFieldAll and Init each call their base version first, so
 * base-class setup runs before anything set here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// 外作品情報
	/// </summary>

	public class OrderRequestTable : TransactionTable
	{
		/// <summary>
		/// POrder, PEda and IBan are the key columns: each is marked TFieldTp.tpKeyField in
		/// setFieldAll, and together they make up PrimaryIndex in Init.
		/// </summary>
		public FieldDef POrder = new FieldDef();
		public FieldDef PEda = new FieldDef();
		public FieldDef IBan = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Tantou = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef IStatus = new FieldDef();
		public FieldDef Zentei = new FieldDef();
		public FieldDef Seiban = new FieldDef();
		public FieldDef BEda = new FieldDef();
		public FieldDef JEda = new FieldDef();
		public FieldDef APrice = new FieldDef();
		public FieldDef KVol = new FieldDef();
		public FieldDef AKVol = new FieldDef();
		public FieldDef Tani = new FieldDef();
		public FieldDef NDate = new FieldDef();
		public FieldDef ANDate = new FieldDef();
		public FieldDef IDate = new FieldDef();
		public FieldDef ADate = new FieldDef();
		public FieldDef Tax = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();
		public FieldDef fromPS = new FieldDef();

		/// <summary>
		/// Only name, caption, type and kind are set here; no FieldDef is configured until
		/// setFieldAll runs.
		/// </summary>
		public OrderRequestTable(SqlBuilder dbLib)
			: base(dbLib)
		{
			this.TableName = "XIRAI";	//外作品情報
			this.TableCaption = MessageTranslator.TransMsg("外作品情報");
			this.TableType = TTableType.Table;
			this.TableKind = TTableKind.Transaction;
		}

		public override void setFieldAll()
		{
			base.setFieldAll();
			// SetFieldFromField takes a master definition as its first argument and is passed
			// TFieldType.Unknown with length 0, whereas the SetField calls below state the type
			// and length themselves.
			this.POrder.SetFieldFromField(Teigi.FieldMaster.POrder, MessageTranslator.TransMsg("工番"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg("印刷画面フィールド名は「製番(PORDER)」"));
			this.PEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg("工程"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, "");
			// IBan is the only key field typed directly here: Int with default 0 and IME off.
			this.IBan.SetField(MessageTranslator.TransMsg("依頼番号"), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off);
			// Code takes its length from IdSource.CodeLen and is the only field in this table with
			// the tpChkCodeKeyField role.
			this.Code.SetField(MessageTranslator.TransMsg("図番"), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off);
			this.Tantou.SetField(MessageTranslator.TransMsg("担当"), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			// Vendor is required and starts as IdSource.DefaultBumo, so a new row has a vendor
			// code before anything is typed.
			this.Vendor.SetField(MessageTranslator.TransMsg("外注先"), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg("【No Entry/】として入力"));
			// IStatus accepts only the listed integers 0, 1, 2, 3, 5, 6, 8 and 9; 4 and 7 are not
			// among the choices, and every choice is built with empty texts.
			this.IStatus.SetField(MessageTranslator.TransMsg("外注状態"), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(1, "", ""), new ChoiceItem(2, "", ""), new ChoiceItem(3, "", ""), new ChoiceItem(5, "", ""), new ChoiceItem(6, "", ""), new ChoiceItem(8, "", ""), new ChoiceItem(9, "", "") }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg("リスト値を詳細で詳しく説明する　リスト値を詳細で詳しく説明する　リスト値を詳細で詳しく説明する　"));
			// Zentei is limited to 0, 1 and 2 and is required, with no default given.
			this.Zentei.SetField(MessageTranslator.TransMsg("全体／繰越区分"), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(1, "", ""), new ChoiceItem(2, "", "") }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg("0＊＊全体指示　1＊＊＊繰越指示　2＊＊その他"));
			this.Seiban.SetField(MessageTranslator.TransMsg("製番"), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			this.BEda.SetField(MessageTranslator.TransMsg("親工程"), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			this.JEda.SetField(MessageTranslator.TransMsg("外注工程"), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			// APrice, KVol, AKVol and Tax are Decimal fields with default 0, each seeded from a
			// FieldMaster numeric definition and given its own role (tpNTank, tpVol or tpNGaku).
			this.APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg("改定外注単価"), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg("改定日管理を行うので注意が必要"));
			// KVol is the only field here whose required flag (NullNG) differs from its not-null
			// flag (NullOK).
			this.KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg("金額表示使用数量"), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg("使用していない"));
			this.AKVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg("改定使用数量"), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "");
			this.Tani.SetField(MessageTranslator.TransMsg("単位"), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg("1KG,1M,1M/1BOX,1kg/1巻　など、最大7桁を指定"));
			// The four date fields are strings of length 9 with the tpDate role; NDate is the only
			// one of them that is required.
			this.NDate.SetField(MessageTranslator.TransMsg("納入日"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			this.ANDate.SetField(MessageTranslator.TransMsg("改定納入日"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			this.IDate.SetField(MessageTranslator.TransMsg("依頼日"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			this.ADate.SetField(MessageTranslator.TransMsg("承諾回答日"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			this.Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg("消費税"), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.Off, "", "", "", "");
			// Note and SysNote hold up to 1000 characters and are the only fields here with
			// ImeMode.On.
			this.Note.SetField(MessageTranslator.TransMsg("備考"), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
			this.SysNote.SetField(MessageTranslator.TransMsg("システム備考"), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
			// fromPS is limited to the keys S and P, the same literals StockSummaryView writes
			// into its FROMPS column for rows from SActTbl and PActTbl respectively.
			this.fromPS.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg("実績／予定"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("S", MessageTranslator.TransMsg("SACT/S"), MessageTranslator.TransMsg("実績を使用する　　実績を使用する　　実績を使用する　")), new ChoiceItem("P", MessageTranslator.TransMsg("PACT/P"), MessageTranslator.TransMsg("実績を使用する　　実績を使用する　　実績を使用する　")) }, ImeMode.NoControl, "", null, null, "");
		}

		public override void Init()
		{
			base.Init();
			// A row is identified by POrder, PEda and IBan in that order; the index is built from
			// the FieldDef objects created by the field initializers.
			this.PrimaryIndex = new IndexDef(new FieldDef[] { this.POrder,this.PEda,this.IBan}, true);
			// setIndexList is called only after PrimaryIndex has been assigned, so it runs with
			// the new index in place.
			setIndexList();
		}
	}
}

/*
 * Two master-table definitions built on TransactionTable. Each constructor sets the table name,
 * caption, type and kind, setFieldAll defines every column, and Init builds the indexes from those
 * column objects. ZubanMaster covers table XEPBM: each row ties a top-level drawing and revision
 * to a component, with usage quantities, a usage date range, an item category, a process code, and
 * a set of Old-prefixed columns captioned as before-change copies. ZubanNameMaster covers table
 * XZUCD: one row per top-level drawing, holding names, an item code and a main process. Every
 * override calls its base version before doing its own work.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix {
	/// <summary>
	/// The FieldDef members are created empty here. They get their captions, types, lengths,
	/// defaults and checks only when setFieldAll runs.
	/// </summary>
	public class ZubanMaster : TransactionTable {
		public FieldDef EStatus = new FieldDef();
		public FieldDef Zuban = new FieldDef();
		public FieldDef ZRev = new FieldDef();
		public FieldDef KZuban = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Rev = new FieldDef();
		public FieldDef KCode = new FieldDef();
		/// <summary>
		/// KEda is an int that defaults to 0. Its check expression limits it to 0 through 9999. It
		/// is set as NullNG, unlike the component code columns around it.
		/// </summary>
		public FieldDef KEda = new FieldDef();
		public FieldDef SDate = new FieldDef();
		public FieldDef EDate = new FieldDef();
		/// <summary>
		/// Siyou and SiyouW both take their base definition from Teigi.FieldMaster.FloatSiyou and
		/// default to 1. Each gets a check expression built from its own Name plus "&lt;&gt;0", so
		/// a zero value fails the check.
		/// </summary>
		public FieldDef Siyou = new FieldDef();
		public FieldDef SiyouW = new FieldDef();
		public FieldDef SiyouF = new FieldDef();
		/// <summary>
		/// ItemKubu only offers the six ChoiceItem values passed to it. Its default of 1 is one of
		/// them.
		/// </summary>
		public FieldDef ItemKubu = new FieldDef();
		public FieldDef Bumo = new FieldDef();
		public FieldDef Opt = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();
		/// <summary>
		/// The Old-prefixed columns repeat the types and lengths of their current counterparts.
		/// None of them has a check expression, and none is given a trailing message argument.
		/// OldSiyouF defaults to 0, while OldSiyou and OldSiyouW default to 1, matching SiyouF,
		/// Siyou and SiyouW.
		/// </summary>
		public FieldDef OldKZuban = new FieldDef();
		public FieldDef OldCode = new FieldDef();
		public FieldDef OldKCode = new FieldDef();
		public FieldDef OldSiyou = new FieldDef();
		public FieldDef OldSiyouW = new FieldDef();
		public FieldDef OldSiyouF = new FieldDef();
		public FieldDef OldSDate = new FieldDef();
		public FieldDef OldEDate = new FieldDef();

		/// <summary>
		/// Only fixes the table's identity here. Columns and indexes are set later by setFieldAll
		/// and Init.
		/// </summary>
		public ZubanMaster(SqlBuilder dbLib)
			: base(dbLib) {
			TableName = "XEPBM";
			TableCaption = MessageTranslator.TransMsg(28011);  //輸入必要品構成
			TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}

		/// <summary>
		/// Calls the base version first. The SetField calls on InputDate and InputUser at the end
		/// act on members not declared in this class, so they run after whatever the base version
		/// does to them.
		/// </summary>
		public override void setFieldAll() {
			base.setFieldAll();

			//エラーステータス
			EStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(44645));

			//最上位品目コード
			Zuban.SetField(MessageTranslator.TransMsg(18050), TFieldKind.UnKind, TFieldType.String, 100, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off);

			//最上位改定符号
			ZRev.SetField(MessageTranslator.TransMsg(18257), TFieldKind.UnKind, TFieldType.String, 4, 0, false, IdSource.DefaultZRev, TRequired.NullNG, TNotNull.NullNG, "");

			//構成品目最上位コード
			KZuban.SetField(MessageTranslator.TransMsg(18051), TFieldKind.UnKind, TFieldType.String, 100, 0, false, IdSource.ZubanHead, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off);

			//構成品目品目コード
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);

			//構成品目改定符号
			Rev.SetField(MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "");

			//構成品目親品目コード
			KCode.SetField(MessageTranslator.TransMsg(1808), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);

			//構成品目親枝番
			KEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(932));

			//使用開始日
			SDate.SetField(MessageTranslator.TransMsg(34667), TFieldKind.UnKind, TFieldType.String, 9, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(939));

			//使用終了日
			EDate.SetField(MessageTranslator.TransMsg(34668), TFieldKind.UnKind, TFieldType.String, 9, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpEDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(942));

			//使用数
			Siyou.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(1809), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Siyou.Name + "<>0", "", TFieldTp.tpSiyouKo, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13759));

			//不良発生率(\%)
			SiyouW.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(3177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, SiyouW.Name + "<>0", "", TFieldTp.tpSiyouKo, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13760));

			// SiyouF has the same FloatSiyou base as Siyou and SiyouW, but it defaults to 0 and
			// has no check expression. A zero here is accepted, unlike in the two columns above.
			SiyouF.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(21737), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyouKo, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21746));

			//項目区分
			ItemKubu.SetField(MessageTranslator.TransMsg(18537), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0), new ChoiceItem(1), new ChoiceItem(2), new ChoiceItem(5), new ChoiceItem(10), new ChoiceItem(19) }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32182));
			//(0=材料、1=取置、2=消耗、5=治工具、10=配給品、19=社給品)

			//工程コード
			Bumo.SetField(MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultAllBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13758));

			//オプション
			Opt.SetFieldFromField(Teigi.Parts.Opt, MessageTranslator.TransMsg(3384), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei);

			//備考
			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(3209));

			//システム備考
			SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(45037));

			//変更前構成品目最上位コード
			OldKZuban.SetField(MessageTranslator.TransMsg(18052), TFieldKind.UnKind, TFieldType.String, 100, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);

			//変更前構成品目コード
			OldCode.SetField(MessageTranslator.TransMsg(18364), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);

			//変更前構成品目親品目コード
			OldKCode.SetField(MessageTranslator.TransMsg(18261), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);

			//変更前使用数
			OldSiyou.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(18263), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyouKo, 0, null, ImeMode.Off);

			//変更前項目不良率
			OldSiyouW.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(18264), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyouKo, 0, null, ImeMode.Off);

			//変更前項目不良数
			OldSiyouF.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(21747), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyouKo, 0, null, ImeMode.Off);

			//変更前使用開始日
			OldSDate.SetField(MessageTranslator.TransMsg(18265), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSDate, 0, null, ImeMode.Off);

			//変更前使用終了日
			OldEDate.SetField(MessageTranslator.TransMsg(18266), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpEDate, 0, null, ImeMode.Off);

			//入力日
			InputDate.SetField(MessageTranslator.TransMsg(3026), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTeis, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13748));

			//入力者コード
			InputUser.SetField(MessageTranslator.TransMsg(13749), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, false);
		}
		/// <summary>
		/// Runs base.Init before assigning the indexes, then calls setIndexList once PrimaryIndex
		/// and Index1 both hold their final IndexDef objects.
		/// </summary>
		public override void Init() {
			base.Init();
			// The unique key is Zuban, KZuban and ZRev. All three are defined as NullNG, and Rev,
			// Code and KCode are not part of it. A second row with the same top drawing, component
			// top drawing and top revision collides, even if its component code differs.
			PrimaryIndex = new IndexDef(new FieldDef[] { this.Zuban, this.KZuban, this.ZRev }, true); //最上位品目コード, 構成品目最上位コード, 最上位改訂符号
			// A non-unique lookup on the component item code and its parent code. Both columns are
			// NullOK, so rows may carry nulls in this index.
			Index1 = new IndexDef(new FieldDef[] { this.Code, this.KCode }, false); //構成品目品目コード, 構成品目親品目コード
			setIndexList();
		}
	}


	/// <summary>
	/// The unique index in Init on Zuban alone gives one name row per top-level drawing code.
	/// </summary>
	public class ZubanNameMaster : TransactionTable {
		public FieldDef Zuban = new FieldDef();
		public FieldDef ZName = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef MainBumo = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();

		/// <summary>
		/// As with ZubanMaster, only the table name, caption, type and kind are fixed here.
		/// </summary>
		public ZubanNameMaster(SqlBuilder dbLib) : base(dbLib) {
			TableName = "XZUCD";
			TableCaption = MessageTranslator.TransMsg(18053);
			TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}

		/// <summary>
		/// Calls the base version first, then defines the seven columns declared above.
		/// </summary>
		public override void setFieldAll() {
			base.setFieldAll();
			// Zuban is required and has no default value. Its length of 100 and its
			// tpChkCodeKeyField kind match ZubanMaster.Zuban.
			Zuban.SetField(MessageTranslator.TransMsg(18050), TFieldKind.UnKind, TFieldType.String, 100, 0, false,  null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off);
			// ZName is sized by IdSource.NameLen, is optional, and turns the IME on for free-text
			// entry.
			ZName.SetField(MessageTranslator.TransMsg(18361), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
			// The item code defaults to IdSource.ZubanHead, the same default used for KZuban in
			// ZubanMaster, so a new name row starts with the value a new structure row carries for
			// its component top drawing.
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, IdSource.ZubanHead, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off);
			// Name has the same length, optionality and IME setting as ZName, but a different
			// caption message.
			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);

			// MainBumo takes its definition from FieldMaster.Bumo, passes Unknown as its type, and
			// is required, with IdSource.DefaultBumo filling it when nothing is entered.
			MainBumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(44142), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(904));

			// Note and SysNote repeat the ZubanMaster definitions: length 1000, optional, IME on,
			// and the same message id for the caption and the final argument.
			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(3209));
			SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(45037));
		}

		/// <summary>
		/// Runs base.Init before assigning the indexes, and calls setIndexList only after both are
		/// set.
		/// </summary>
		public override void Init() {
			base.Init();
			PrimaryIndex = new IndexDef(new FieldDef[] { this.Zuban }, true); 
			// Index1 on Code is non-unique, so several drawing codes can share one item code.
			Index1 = new IndexDef(new FieldDef[] { this.Code }, false); 
			setIndexList();
		}
	}

}

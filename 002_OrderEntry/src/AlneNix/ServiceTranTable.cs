/*
 * Defines table metadata for two families of slips, each a chain of three classes: a transaction
 * table derived from TransactionTable, a log table derived from that transaction table, and a view
 * derived from the log table. Each constructor sets the table name, caption, type and kind, and
 * since a subclass constructor body runs after its base, the most derived class's values are the
 * ones kept. setFieldAll configures every FieldDef through SetField or SetFieldFromField, and Init
 * assigns the primary and secondary indexes before calling setIndexList. The log tables add LID,
 * MKubu and OrgDate and replace the inherited indexes with a unique key on OrgDate then LID. The
 * views keep that layout and supply a SELECT built from a log table and its transaction table.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{

	#region 納入伝票

	/// <summary>
	/// Fields and keys for the table XSRVC; ServiceTranLogTable and ServiceView inherit every field
	/// declared here, so adding or changing one also changes those two classes.
	/// </summary>
	public class ServiceTranTable : TransactionTable
	{
		/// <summary>
		/// Configured in setFieldAll as an Int of kind ID with default 0 and NullNG, and used alone
		/// as the unique primary key in Init.
		/// </summary>
		public FieldDef SID = new FieldDef();    //伝票ＩＤ
		public FieldDef SOrder = new FieldDef();    //発注№
		public FieldDef SEda = new FieldDef();    //枝№
		public FieldDef Bun = new FieldDef();    //分
		public FieldDef Code = new FieldDef();    //部位コード
		public FieldDef CDate = new FieldDef();    //計上日
		public FieldDef CCode = new FieldDef();    //倉庫コード
		public FieldDef Cust = new FieldDef();    //納入先
		public FieldDef Cntct = new FieldDef();    //窓口
		public FieldDef Nouba = new FieldDef();    //納品書番号
		public FieldDef FDate = new FieldDef();    //処理日
		public FieldDef Jitu0 = new FieldDef();    //使用量
		public FieldDef Seiban = new FieldDef();    //製番
		public FieldDef BEda = new FieldDef();    //枝番
		public FieldDef LotName = new FieldDef();    //ロット名
		public FieldDef HDate = new FieldDef();    //変更日
		public FieldDef ODate = new FieldDef();    //受領日
		public FieldDef Opt = new FieldDef();    //文字オプション設定変更
		public FieldDef Note = new FieldDef();    //備考
		/// <summary>
		/// Configured from the same FieldMaster.Note source as Note, differing only in caption.
		/// </summary>
		public FieldDef SysNote = new FieldDef();
		/// <summary>
		/// Protected flag that ServiceTranLogTable sets to false only while this class's
		/// setFieldAll runs; nothing in this class reads it.
		/// </summary>
		protected bool isHontai = true;

		/// <summary>
		/// Runs before any subclass constructor body, so ServiceTranLogTable and ServiceView
		/// overwrite these four properties with their own values.
		/// </summary>
		public ServiceTranTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XSRVC";
			TableCaption = MessageTranslator.TransMsg(43348);
			TableType = TTableType.Table;
			TableKind = TTableKind.SrvcTran;
		}

		/// <summary>
		/// Runs the base setup first, then each field. SetField calls give an explicit type and
		/// length. SetFieldFromField calls take an existing definition as the first argument and
		/// pass TFieldType.Unknown with zero length, except Opt.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();

			SID.SetField("SID", TFieldKind.ID, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), (string)null, (string)null);
			// Length comes from IdSource.OrderLen rather than a literal. Like SEda and Bun it is
			// marked tpKeyField, and the three form Index1 together with Code.
			SOrder.SetField(MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, (object)null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1095), (string)null, (string)null);
			SEda.SetFieldFromField(Teigi.Rece.SEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1090), null, "");
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			// Uses Misettei for both settings and an empty-string default, unlike the other Index1
			// members, which are NullNG.
			Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(40447), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
			// CDate, FDate, HDate and ODate share kind StrDateShift, type String, length 9 and
			// tpDate; only FDate is NullNG.
			CDate.SetField(MessageTranslator.TransMsg(43238), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344), (string)null, (string)null);
			// Cust and Cntct both derive from FieldMaster.Cust and differ only in caption, so a
			// change to that source definition affects both columns.
			Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			Cntct.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(40632), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			Nouba.SetField(MessageTranslator.TransMsg(40631), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			FDate.SetField(MessageTranslator.TransMsg(3369), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, (object)null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			// Default is a boxed 0 rather than null, and it is the only field in this class using
			// tpJVol.
			Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(32156), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJVol, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			// Seiban and BEda pass true as the seventh argument, where every other field of this
			// class passes false.
			Seiban.SetFieldFromField(Teigi.Denp.Seiban, MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			BEda.SetFieldFromField(Teigi.Denp.BEda, MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			LotName.SetField(MessageTranslator.TransMsg(3261), TFieldKind.UnKind, TFieldType.String, 25, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			HDate.SetField(MessageTranslator.TransMsg(43239), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			ODate.SetField(MessageTranslator.TransMsg(43240), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			// The only SetFieldFromField call here that overrides kind, type and length: StrCode,
			// String, 12.
			Opt.SetFieldFromField(Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(3384), TFieldKind.StrCode, TFieldType.String, 12, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
		}

		/// <summary>
		/// Base initialisation comes first. setIndexList is called only after both PrimaryIndex and
		/// Index1 are assigned.
		/// </summary>
		public override void Init()
		{
			base.Init();
			////////ＳＱＬのユニークキー文の記述に従います。
			PrimaryIndex = new IndexDef(new FieldDef[] { SID }, true);
			// Non-unique, so several rows may share one SOrder, SEda, Bun and Code combination;
			// uniqueness rests on SID alone.
			Index1 = new IndexDef(new FieldDef[] { SOrder, SEda, Bun, Code }, false);

			setIndexList();
		}
	}

	/// <summary>
	/// Log table XLSRV: all fields of ServiceTranTable plus three of its own, with a different key.
	/// </summary>
	public class ServiceTranLogTable : ServiceTranTable
	{
		/// <summary>
		/// AutoIncLong marked tpId; together with OrgDate it forms this table's unique key.
		/// </summary>
		public FieldDef LID = new FieldDef();    //ＩＤ
		/// <summary>
		/// String of length 2, NullNG.
		/// </summary>
		public FieldDef MKubu = new FieldDef();    //更新区分
		/// <summary>
		/// Derived from FieldMaster.OrgDate, NullNG, and the first column of this table's primary
		/// key.
		/// </summary>
		public FieldDef OrgDate = new FieldDef();    //追加変更日時

		/// <summary>
		/// The base constructor first sets XSRVC and SrvcTran; the assignments below replace them,
		/// so an instance reports XLSRV and SrvcLog.
		/// </summary>
		public ServiceTranLogTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XLSRV";
			TableCaption = MessageTranslator.TransMsg(40444);
			TableType = TTableType.Table;
			TableKind = TTableKind.SrvcLog;

		}

		/// <summary>
		/// Configures the three log fields before the inherited ones, the reverse of
		/// ServiceTranTable, which calls its own base first.
		/// </summary>
		public override void setFieldAll()
		{
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, (object)null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), (string)null, (string)null);
			MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, (object)null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), (string)null, (string)null);
			OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			// isHontai is false only while ServiceTranTable.setFieldAll runs and is set back to
			// true right after. There is no try/finally, so an exception from the base call leaves
			// it false.
			isHontai = false;
			base.setFieldAll();
			isHontai = true;
		}

		public override void Init()
		{
			// The base call sets SID as primary key and Index1 and runs setIndexList; the
			// following lines discard those before rebuilding.
			base.Init();
			////////ＳＱＬのユニークキー文の記述に従います。
			Indexs.Clear();
			// After Indexs is cleared and Index1 nulled, the second setIndexList call starts from
			// the new primary key alone. SID is therefore no longer a unique key here. Example:
			// two rows with the same SID and OrgDate stay distinct when LID is 41 and 42.
			Index1 = null;
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

			setIndexList();
		}
	}

	/// <summary>
	/// View VSRVC with the fields and indexes of ServiceTranLogTable; it changes only name,
	/// caption, type and kind.
	/// </summary>
	public class ServiceView : ServiceTranLogTable
	{
		public ServiceView(SqlBuilder dbLib) : base(dbLib)
		{
			// These run after both base constructors, so TableType ends as View and TableKind as
			// SrvcView.
			TableName = "VSRVC";
			TableCaption = MessageTranslator.TransMsg(40445);
			TableType = TTableType.View;
			TableKind = TTableKind.SrvcView;
		}

		/// <summary>
		/// The text is rebuilt on every read by passing AppStartup.LSrvTbl, then
		/// AppStartup.SrvcTbl, to MakeLogViewSQL.
		/// </summary>
		public override string ViewSelect { get { return MakeLogViewSQL(AppStartup.LSrvTbl, AppStartup.SrvcTbl); } }

	}

	#endregion


	#region 戻入伝票

	/// <summary>
	/// Fields and keys for the table XRSRV. It follows the same three-class pattern as the first
	/// family, but derives most fields from Teigi.Denp and Teigi.SAct definitions.
	/// </summary>
	public class ReserveTranTable : TransactionTable
	{
		/// <summary>
		/// Int of kind ID, default 0, NullNG, and the only member of the unique primary key.
		/// </summary>
		public FieldDef RID = new FieldDef();         // 伝票ＩＤ
		/// <summary>
		/// Unlike SID in ServiceTranTable this one is NullOK, so a row can be stored without it.
		/// </summary>
		public FieldDef SID = new FieldDef();         // 元伝ＩＤ
		public FieldDef SOrder = new FieldDef();     // 発注番号
		public FieldDef SEda = new FieldDef();     // 枝番
		public FieldDef Bun = new FieldDef();     // 分
		public FieldDef Code = new FieldDef();     // 部位
		public FieldDef NewCode = new FieldDef();     // 新部位
		public FieldDef Oya = new FieldDef();     // 親番号
		public FieldDef OyaCode = new FieldDef();     // 親部位
		public FieldDef KVol = new FieldDef();     // 使用量
		public FieldDef PDate = new FieldDef();     // 有効期限日
		public FieldDef NDate = new FieldDef();     // 戻入日
		public FieldDef HDate = new FieldDef();     // 廃棄計上日
		public FieldDef TDate = new FieldDef();     // 棚卸日
		public FieldDef IDate = new FieldDef();     // 移動計上日
		public FieldDef YDate = new FieldDef();     // 預入日
		public FieldDef DDate = new FieldDef();     // 引出日
		public FieldDef JDate = new FieldDef();     // 仕上日
		public FieldDef Price = new FieldDef();     // 単価
		public FieldDef TaxRate = new FieldDef();     // 税率
		public FieldDef Rev = new FieldDef();     // リビジョン
		public FieldDef Opt = new FieldDef();     // 文字オプション設定変更
		public FieldDef VOrder = new FieldDef();     // 仕掛伝票ＩＤ
		public FieldDef VEda = new FieldDef();     // 枝№
		public FieldDef Hand = new FieldDef();     // 作業者
		public FieldDef Note = new FieldDef();     // 備考
		public FieldDef SysNote = new FieldDef();

		/// <summary>
		/// Declared separately from the flag of the same name in ServiceTranTable, since this class
		/// does not derive from it; only ReserveLogTable changes it.
		/// </summary>
		protected bool isHontai = true;

		public ReserveTranTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XRSRV";
			TableCaption = MessageTranslator.TransMsg(40711);
			TableType = TTableType.Table;
			// Same TableKind as ServiceTranTable, so code that checks only TableKind cannot tell
			// the two transaction tables apart. The log tables and views also share kinds.
			TableKind = TTableKind.SrvcTran;

		}

		public override void setFieldAll()
		{
			// Base setup first, then each field. Most are derived with TFieldType.Unknown and zero
			// length. RID, SID, Bun and NewCode use plain SetField with explicit types.
			base.setFieldAll();

			RID.SetField(MessageTranslator.TransMsg(43241), TFieldKind.ID, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), (string)null, (string)null);
			SID.SetField(MessageTranslator.TransMsg(43349), TFieldKind.ID, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), (string)null, (string)null);
			// SOrder and VOrder both derive from Denp.POrder, and SEda and VEda from Denp.PEda, so
			// each pair shares its source definition.
			SOrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1033), null, "");
			// The condition text joins the field's Name with ">=0". Here and for VEda it is the
			// twelfth argument; for TaxRate it is the eleventh.
			SEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "" + SEda.Name + ">=0", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1033), null, "");
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			// Code, Oya and OyaCode all derive from Denp.Code and differ only in caption, so a
			// change to that source changes all three.
			Code.SetFieldFromField(Teigi.Denp.Code, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			// Length comes from IdSource.CodeLen; NullOK, whereas Code is NullNG.
			NewCode.SetField(MessageTranslator.TransMsg(43242), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, (object)null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", "", (string)null, (string)null);
			Oya.SetFieldFromField(Teigi.Denp.Code, MessageTranslator.TransMsg(43243), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			OyaCode.SetFieldFromField(Teigi.Denp.Code, MessageTranslator.TransMsg(43244), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			// Required is NullNG while NotNull is NullOK, the only field in this class where the
			// two settings differ. Default is a boxed 0.
			KVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(1176), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, (object)0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			PDate.SetFieldFromField(Teigi.Denp.PDate, MessageTranslator.TransMsg(3397), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			// NDate and HDate share the Denp.NDate source; only NDate uses tpY4MM, and only NDate
			// is part of Index1.
			NDate.SetFieldFromField(Teigi.Denp.NDate, MessageTranslator.TransMsg(43245), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpY4MM, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			HDate.SetFieldFromField(Teigi.Denp.NDate, MessageTranslator.TransMsg(43350), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			// TDate, IDate and JDate derive from SAct.IDate and are all NullOK; only TDate uses
			// tpY4MM.
			TDate.SetFieldFromField(Teigi.SAct.IDate, MessageTranslator.TransMsg(43351), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpY4MM, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			IDate.SetFieldFromField(Teigi.SAct.IDate, MessageTranslator.TransMsg(43352), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			// YDate and DDate both come from Denp.YDate; only YDate uses tpY4MM.
			YDate.SetFieldFromField(Teigi.Denp.YDate, MessageTranslator.TransMsg(40451), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpY4MM, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			DDate.SetFieldFromField(Teigi.Denp.YDate, MessageTranslator.TransMsg(40452), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			JDate.SetFieldFromField(Teigi.SAct.IDate, MessageTranslator.TransMsg(3357), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			// Price and TaxRate override the type to Decimal and use ImeMode.Off, where the other
			// derived fields pass Unknown and NoControl.
			Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(1177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJCTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			// Also overrides the kind to FloatRitu.
			TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg(24113), TFieldKind.FloatRitu, TFieldType.Decimal, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullOK, "" + TaxRate.Name + ">=0", "", TFieldTp.tpTaxRate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			Rev.SetFieldFromField(Teigi.Denp.Rev, MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			Opt.SetFieldFromField(Teigi.Denp.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			// VOrder is NullOK while its partner VEda is NullNG; VOrder alone forms Index2.
			VOrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(43353), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			VEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(43354), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "" + VEda.Name + ">=0", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			// The only field in this class that uses Misettei for both settings.
			Hand.SetFieldFromField(Teigi.Denp.Hand, MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
		}

		/// <summary>
		/// Base initialisation first. setIndexList runs only after the primary key and both
		/// secondary indexes are assigned.
		/// </summary>
		public override void Init()
		{
			base.Init();
			////////ＳＱＬのユニークキー文の記述に従います。
			PrimaryIndex = new IndexDef(new FieldDef[] { RID }, true);
			// Non-unique. It extends the four-field key of the first family with NDate and
			// OyaCode, so rows matching on SOrder, SEda, Bun and Code can still differ in those
			// two.
			Index1 = new IndexDef(new FieldDef[] { SOrder, SEda, Bun, Code, NDate, OyaCode }, false);
			// Non-unique single-field index on VOrder.
			Index2 = new IndexDef(new FieldDef[] { VOrder }, false);

			setIndexList();
		}
	}

	/// <summary>
	/// Log table XLRSV: all fields of ReserveTranTable plus LID, MKubu and OrgDate, with the key
	/// replaced in Init.
	/// </summary>
	public class ReserveLogTable : ReserveTranTable
	{
		/// <summary>
		/// AutoIncLong marked tpId; second column of this table's primary key.
		/// </summary>
		public FieldDef LID = new FieldDef();    //ＩＤ
		public FieldDef MKubu = new FieldDef();    //更新区分
		/// <summary>
		/// Derived from FieldMaster.OrgDate, NullNG, and first column of the primary key.
		/// </summary>
		public FieldDef OrgDate = new FieldDef();    //追加変更日時

		public ReserveLogTable(SqlBuilder dbLib) : base(dbLib)
		{
			// These replace XRSRV and SrvcTran, which the base constructor set a moment earlier.
			TableName = "XLRSV";
			TableCaption = MessageTranslator.TransMsg(40712);
			TableType = TTableType.Table;
			TableKind = TTableKind.SrvcLog;

		}

		/// <summary>
		/// Configures the log fields first and the inherited ones second, as ServiceTranLogTable
		/// does.
		/// </summary>
		public override void setFieldAll()
		{
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, (object)null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), (string)null, (string)null);
			MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, (object)null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, (List<ChoiceItem>)null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), (string)null, (string)null);
			OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			// isHontai is false only during ReserveTranTable.setFieldAll and is set back to true
			// afterwards; an exception from the base call would leave it false.
			isHontai = false;
			base.setFieldAll();
			isHontai = true;
		}

		public override void Init()
		{
			// The base call sets RID as primary key plus Index1 and Index2; all are discarded
			// below.
			base.Init();
			////////ＳＱＬのユニークキー文の記述に従います。
			Indexs.Clear();
			// Index2 must also be nulled here, unlike the first family, because ReserveTranTable
			// defines a second secondary index. RID stops being a unique key in this table.
			Index1 = null;
			Index2 = null;
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

			setIndexList();
		}
	}

	/// <summary>
	/// View VRSRV with the fields and indexes of ReserveLogTable; it changes only name, caption,
	/// type and kind.
	/// </summary>
	public class ReserveView : ReserveLogTable
	{
		public ReserveView(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "VRSRV";
			TableCaption = MessageTranslator.TransMsg(40713);
			TableType = TTableType.View;
			TableKind = TTableKind.SrvcView;
		}

		/// <summary>
		/// Rebuilt on every read from AppStartup.LRsvTbl, then AppStartup.RsrvTbl, in the same
		/// argument order as ServiceView.
		/// </summary>
		public override string ViewSelect { get { return MakeLogViewSQL(AppStartup.LRsvTbl, AppStartup.RsrvTbl); } }
	}

	#endregion
}

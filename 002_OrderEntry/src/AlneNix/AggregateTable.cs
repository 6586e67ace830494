/*
 * Defines the column layout and indexes of the database table XGNKL as a subclass of
 * TransactionTable. Every column is a public FieldDef created empty by a field initializer, so
 * each exists before any method here runs. setFieldAll gives each column its caption, type,
 * length, null rules and check expression. Init declares a unique primary index on LID and a
 * non-unique compound index over the order and hierarchy columns, then calls setIndexList. The
 * constructor passes dbLib to the base class and sets the table name, caption, type and kind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;

using ClosedXML.Excel;
using Excel = ClosedXML.Excel;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Oracle.ManagedDataAccess.Client;

namespace AlneNix {
	/// <summary>
	/// The FieldDef fields below are shared by setFieldAll and Init, so adding, renaming or
	/// removing a column means keeping both methods in step with the declarations.
	/// </summary>
	public class AggregateTable : TransactionTable {   //受払実績
		/// <summary>
		/// base.setFieldAll runs before any column of this table is defined. Captions come from
		/// MessageTranslator.TransMsg except for LID and MK, which are the only two columns given a
		/// literal caption.
		/// </summary>
		public override void setFieldAll() { //フィールド名・タイプ・文字数・リクワード
			base.setFieldAll();
			// LID is the only AutoIncLong column and the only key in PrimaryIndex;
			// TRequired.NullOK with TNotNull.NullNG is a combination no other column here uses.
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG,
			"", "", TFieldTp.tpId, 0, null,
			ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867)); //テーブルIDが入る
			// Tree is a 255-character string marked TRequired.NullNG but TNotNull.NullOK.
			Tree.SetField(MessageTranslator.TransMsg(33279), TFieldKind.UnKind, TFieldType.String, 255, 0, false, null, TRequired.NullNG, TNotNull.NullOK,
			"", "", TFieldTp.tpNon, 0, null,
			ImeMode.Off, "", "", "");
			// OyaOrder takes its length from IdSource.OrderLen. It is NullNG on both flags, as are
			// OyaEda, POrder, PEda, KBan and Bun, the six columns of Index1.
			OyaOrder.SetField(MessageTranslator.TransMsg(3297), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false,
						null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
			OyaEda.SetField(MessageTranslator.TransMsg(3311), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
						0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
			OyaCode.SetField(MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false,
						null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "");
			//・左項目に「工事注文書番号」枝番・孫の工事注文書番号が入る
			POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false,
						0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
			// KBan and Bun are int columns with default 0 that close the Index1 key after POrder
			// and PEda.
			KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, //自分自身の階層
						0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, //その配下の分細の枝番
						0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
			//商品コード（更新の場合Ｙｅｓ） ※２
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null,
			TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null,
			ImeMode.Off, "", "", "");
			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
			ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899));
			Bumo.SetField(MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null,
			ImeMode.Off, "", "", "");
			// The caption joins two messages with "\r\n", giving a two-line header. The length
			// argument is IdSource.BumoLen, as for Bumo.
			Vendor.SetField(MessageTranslator.TransMsg(1741)+"\r\n"+MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null,
			ImeMode.Off, "", "", "");
			// VendorName is sized by IdSource.CompLen and, like Name, carries the extra message
			// 899 as its last argument.
			VendorName.SetField(MessageTranslator.TransMsg(3067)+"\r\n"+MessageTranslator.TransMsg(13969), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
			ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899));
			Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
			//区分２
			AKubu.SetField(MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.String, 1, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null,
			ImeMode.Off, "", "", "");
			// AKubu holds 1 character and AKubu2 holds 4. Both use the tpChkCode check type.
			AKubu2.SetField(MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null,
			ImeMode.Off, "", "", "");
			// Vol and Jitu0 are both derived from Teigi.FieldMaster.FloatVol as Decimal with
			// default 0 and the tpZaiTai type.
			Vol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3308), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.Off, "", "", "", "", null, "");
			Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(11534), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.Off, "", "", "", "", null, "");
			// ATank and STank both derive from FloatTank with tpVTank. AGaku and SGaku both derive
			// from FloatGaku with tpFGaku.
			ATank.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3157), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
			AGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3325), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
			ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
			ADTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(3270), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
			VMTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(34651), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(14115), null, "");
			// The check string ARate.Name + ">=0" is evaluated before SetFieldFromField runs, so
			// it uses whatever Name ARate already holds at that moment. If the name were "R", the
			// expression would read "R>=0".
			ARate.SetFieldFromField(Teigi.Slip.Rate, MessageTranslator.TransMsg(33717), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, ARate.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(950), null, "");
			STank.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
			SGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3324), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
			STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3236), null, "");
			DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(998), null, "");
			// Rate is the only column with TFieldKind.FloatKeisu. Its ">=0" check is built from
			// Rate.Name before the call, in the same way as ARate.
			Rate.SetFieldFromField(Teigi.FieldMaster.FloatRate, MessageTranslator.TransMsg(1182), TFieldKind.FloatKeisu, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Rate.Name + ">=0", "", TFieldTp.tpRate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950), null, "");
			LotName.SetField(MessageTranslator.TransMsg(3261), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
			ImeMode.Off, "", "", "");
			// FDate is a 9-character string checked as tpDate.
			FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null,
			ImeMode.Off, "", "", "");
			// Note allows 1000 characters and is the only column with ImeMode.On.
			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
			ImeMode.On, "", "", "");
			MK.SetField("MK", TFieldKind.UnKind, TFieldType.String, 1, 0, false, null,
			TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
			ImeMode.Off, "", "", "");
		}
		/// <summary>
		/// base.Init runs first. Both indexes are then assigned before setIndexList is called.
		/// </summary>
		public override void Init() {
			base.Init();
			// The true argument marks this index as unique, and its only key is the auto-increment
			// LID.
			PrimaryIndex = new IndexDef(new FieldDef[] { LID }, true);  //インデックスの付与  <=== PRIMARY
			// The non-unique index keys rows by parent order and branch, then order and branch,
			// then the KBan hierarchy and the Bun sub-branch, in that order.
			Index1 = new IndexDef(new FieldDef[] { OyaOrder, OyaEda, POrder, PEda, KBan, Bun }, false);
			setIndexList();//連結インデックスリストセット
		}

		/// <summary>
		/// Each column starts as a new, unconfigured FieldDef and only gets its settings in
		/// setFieldAll.
		/// </summary>
		public FieldDef LID = new FieldDef();
		public FieldDef Tree = new FieldDef();
		public FieldDef OyaOrder = new FieldDef();
		public FieldDef OyaEda = new FieldDef();
		public FieldDef OyaCode = new FieldDef();
		public FieldDef POrder = new FieldDef();
		public FieldDef PEda = new FieldDef();
		public FieldDef KBan = new FieldDef();
		public FieldDef Bun = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef Bumo = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef VendorName = new FieldDef();
		public FieldDef Himoku = new FieldDef();
		public FieldDef AKubu = new FieldDef();
		public FieldDef AKubu2 = new FieldDef();
		public FieldDef Vol = new FieldDef();
		public FieldDef Jitu0 = new FieldDef();
		public FieldDef ATank = new FieldDef();
		public FieldDef AGaku = new FieldDef();
		public FieldDef ATime = new FieldDef();
		public FieldDef ADTime = new FieldDef();
		public FieldDef VMTime = new FieldDef();
		public FieldDef ARate = new FieldDef();
		public FieldDef STank = new FieldDef();
		public FieldDef SGaku = new FieldDef();
		public FieldDef STime = new FieldDef();
		public FieldDef DTime = new FieldDef();
		public FieldDef Rate = new FieldDef();
		public FieldDef LotName = new FieldDef();
		public FieldDef FDate = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef MK = new FieldDef();


		/// <summary>
		/// dbLib is handed to TransactionTable unchanged. The table name, caption, TTableType.Table
		/// and TTableKind.Shuukei are set after the base constructor returns.
		/// </summary>
		public AggregateTable(SqlBuilder dbLib)
			: base(dbLib) {
			TableName = "XGNKL";
			TableCaption = MessageTranslator.TransMsg(23496) ;
			TableType = TTableType.Table;
			TableKind = TTableKind.Shuukei;
		}
	}






}

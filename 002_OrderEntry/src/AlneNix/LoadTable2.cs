/*
 * Defines eight model classes for database objects: the XLOAD table, its XLLOA log and VLOA view,
 * the XGAME layout table, and the XLHAC and XLPAC log tables with their VHACT and VPACT views.
 * Each table class declares its columns in setFieldAll through SetField or SetFieldFromField,
 * builds its indexes in Init, and sets its name, caption, type and kind in the constructor. The
 * log tables add LID, MKubu and OrgDate to an inherited column set. In Init they then drop the
 * inherited indexes and key on OrgDate plus LID. Each view keeps its log table's columns, changes
 * only name, type and kind, and supplies ViewSelect by passing the log table and the source table
 * held by AppStartup to MakeLogViewSQL.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	#region BPMモデルクラス
	/// <summary>
	/// BPM / XLOAD のフィールド
	/// </summary>
	public class LoadTable2 : TransactionTable
	{
		/// <summary>
		/// フィールド定義
		/// </summary>
		public override void setFieldAll()
		{
			// The inherited definitions run first, so the fields below are set after whatever
			// TransactionTable declares.
			base.setFieldAll();

			// VOrder, SOrder and SEda become the primary key in Init; all three are tpKeyField
			// with NullNG for both TRequired and TNotNull.
			VOrder.SetField(MessageTranslator.TransMsg(38309), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082), null, null);
			// Code is the only field here of kind StrItem and the only one using
			// tpChkCodeKeyField, which joins the check-code and key flags that other fields carry
			// separately.
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.StrItem, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
			CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Takes its base definition from Teigi.FieldMaster.Cust; as in every SetFieldFromField
			// call in this file, the type is passed as Unknown and both lengths as 0.
			Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			// Nouba and Hokan share BumoLen and tpChkCode but are both optional (NullOK).
			Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Hokan.SetField(MessageTranslator.TransMsg(3361), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9965), null, null);
			SOrder.SetField(MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082), null, null);
			SEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1082), null, "");
			// Bun is an Int with default 0 and tpKeyField, yet Init puts it in neither
			// PrimaryIndex nor Index1.
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9958), null, null);
			FDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(38481), null, "");
			// KVol, PVol and Bara all start from FloatIVol with default 0, TRequired NullNG and
			// TNotNull NullOK; KVol and Bara use tpIVol, while PVol uses tpNon.
			KVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			// LotS starts from the item master's LotS with default 1, and its condition text
			// requires a value above 0, which is stricter than the >=0 on Volume and Weight.
			LotS.SetFieldFromField(Teigi.Item.LotS, MessageTranslator.TransMsg(39585), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, LotS.Name + " >0 ", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(960), null, "");
			PVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38318), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			Bara.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38482), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			// Volume and Weight both default to 1 and their condition text admits zero; unlike
			// most fields, they pass null instead of "" in the slot after the condition.
			Volume.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38304), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Volume.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38305), null, "");
			Weight.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38306), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Weight.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38306), null, "");
			// Note and SysNote reuse the same master Note definition and are the only fields here
			// that leave TRequired and TNotNull at Misettei.
			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null, "");
			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null, "");
		}

		/// <summary>
		/// BPM / XLOAD　初期化
		/// </summary>
		public override void Init()
		{
			// base.Init runs before the indexes below are assigned, and LoadLogTable.Init calls
			// back into this method before discarding them.
			base.Init();

			// The key columns are ordered VOrder, SOrder, SEda; IndexDef gets true here and false
			// for Index1.
			PrimaryIndex = new IndexDef(new FieldDef[] { VOrder, SOrder, SEda }, true);
			// Index1 covers the trailing two primary key columns, SOrder and SEda, without VOrder.
			Index1 = new IndexDef(new FieldDef[] { SOrder, SEda }, false);

			// setIndexList is called only after every index is assigned; LoadLogTable calls it
			// again after replacing them.
			setIndexList();
		}

		/// <summary>オーダー番号</summary>
		public FieldDef VOrder = new FieldDef();
		/// <summary>コード</summary>
		public FieldDef Code = new FieldDef();
		/// <summary>客先コード</summary>
		public FieldDef CCode = new FieldDef();
		/// <summary>客先</summary>
		public FieldDef Cust = new FieldDef();
		/// <summary>納場コード</summary>
		public FieldDef Nouba = new FieldDef();
		/// <summary>保管場所</summary>
		public FieldDef Hokan = new FieldDef();
		/// <summary>製造番号</summary>
		public FieldDef SOrder = new FieldDef();
		/// <summary>枝番</summary>
		public FieldDef SEda = new FieldDef();
		/// <summary>分割番号</summary>
		public FieldDef Bun = new FieldDef();
		/// <summary>日付</summary>
		public FieldDef FDate = new FieldDef();
		/// <summary>在庫数量</summary>
		public FieldDef KVol = new FieldDef();
		/// <summary>ロットサイズ</summary>
		public FieldDef LotS = new FieldDef();
		/// <summary>予定数量</summary>
		public FieldDef PVol = new FieldDef();
		/// <summary>バラ数</summary>
		public FieldDef Bara = new FieldDef();
		/// <summary>入力値(数量)</summary>
		public FieldDef Volume = new FieldDef();
		/// <summary>入力値(重量)</summary>
		public FieldDef Weight = new FieldDef();
		/// <summary>備考</summary>
		public FieldDef Note = new FieldDef();
		/// <summary>システム備考</summary>
		public FieldDef SysNote = new FieldDef();

		/// <summary>コンストラクタ</summary>
		/// <param name="dbLib">対象DBのLib</param>
		public LoadTable2(SqlBuilder dbLib) : base(dbLib)
		{
			// These assignments run after the base constructor. LoadLogTable and LoadLogView
			// constructors run after this body and overwrite the same four properties in turn.
			TableName = "XLOAD";
			TableCaption = MessageTranslator.TransMsg(38483);
			TableType = TTableType.Table;
			// HaisTran marks the transaction table of the set whose log is HaisLog (XLLOA) and
			// whose view is HaisView (VLOA).
			TableKind = TTableKind.HaisTran;
		}
	}


	#region BPMログテーブル
	/// <summary>
	/// BPM / XLLOA　モデルクラス
	/// </summary>
	public class LoadLogTable : LoadTable2
	{
		/// <summary>
		/// フィールド定義
		/// </summary>
		public override void setFieldAll()
		{
			// The log fields are set before base.setFieldAll, the reverse of LoadTable2, which
			// calls its base first. LID is AutoIncLong with TRequired NullOK but TNotNull NullNG.
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
			// MKubu is a string of length 2.
			MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
			// OrgDate is mandatory and leads this table's primary key.
			OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			// Then every XLOAD field is defined through LoadTable2.setFieldAll, so XLLOA carries
			// the XLOAD columns plus the three log fields.
			base.setFieldAll();
		}

		/// <summary>
		/// BPM / XLLOA　初期化
		/// </summary>
		public override void Init()
		{
			// This builds the XLOAD indexes first, which is why they are discarded right after.
			base.Init();

			// Clearing Indexs and nulling Index1 removes the VOrder/SOrder/SEda indexes set by
			// LoadTable2.Init, so they are not carried onto the log table.
			Indexs.Clear();
			Index1 = null;
			// OrgDate plus LID tells log rows apart; for example, two rows logged for one order on
			// the same day differ only by LID.
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

			// Called after the clearing, so the index list is rebuilt from the new PrimaryIndex
			// alone.
			setIndexList();
		}

		/// <summary>ログID</summary>
		public FieldDef LID = new FieldDef();
		/// <summary>区分</summary>
		public FieldDef MKubu = new FieldDef();
		/// <summary>処理日</summary>
		public FieldDef OrgDate = new FieldDef();

		/// <summary>コンストラクタ</summary>
		/// <param name="dbLib">対象DBのLib</param>
		public LoadLogTable(SqlBuilder dbLib) : base(dbLib)
		{
			// Runs after the LoadTable2 constructor and replaces its XLOAD name and HaisTran kind.
			TableName = "XLLOA";
			TableCaption = MessageTranslator.TransMsg(38484);
			TableType = TTableType.Table;
			TableKind = TTableKind.HaisLog;
		}
	}

	/// <summary>
	/// BPM / VLOA　モデルクラス
	/// </summary>
	public class LoadLogView : LoadLogTable
	{
		/// <summary>
		/// BPM / VLOA　コンストラクタ
		/// </summary>
		/// <param name="dbLib">対象DBのLib</param>
		public LoadLogView(SqlBuilder dbLib) : base(dbLib)
		{
			// Runs after LoadLogTable's constructor, so VLOA replaces XLLOA and TableType becomes
			// View; fields and indexes come unchanged from LoadLogTable.
			TableName = "VLOA";
			TableCaption = MessageTranslator.TransMsg(38485);
			TableType = TTableType.View;
			TableKind = TTableKind.HaisView;
		}

		/// <summary>
		/// 読み込むSQLを返します。
		/// </summary>
		public override string ViewSelect
		{
			get
			{
				// Passes the XLLOA log table and the XLOAD table held in AppStartup, log first and
				// source second, the same order the other two views use.
				return MakeLogViewSQL(AppStartup.LLoaTbl,AppStartup.LoadTbl);
			}
		}
	}


	#endregion
	#region 画面オブジェクト表示順テーブル

	/// <summary>
	/// FN / XGAME　モデルクラス
	/// </summary>
	public class FormLayoutTable : TransactionTable
	{
		/// <summary>
		/// フィールド定義
		/// </summary>
		public override void setFieldAll()
		{
			// Unlike the log tables, this class calls its base first and defines only its own
			// fields after.
			base.setFieldAll();

			// FormName is a 12-character string and UserName is sized by InputUserLen; both are
			// required, but neither is part of the primary key.
			FormName.SetField(MessageTranslator.TransMsg(9202), TFieldKind.UnKind, TFieldType.String, 12, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			UserName.SetField(MessageTranslator.TransMsg(4150), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			DesName.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(13059), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			// Obj and PField share the CodeLen length.
			Obj.SetField(MessageTranslator.TransMsg(13263), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Capt and Note each allow up to 1000 characters.
			Capt.SetField(MessageTranslator.TransMsg(1422), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			PField.SetField(MessageTranslator.TransMsg(7847), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// XPos, YPos, Wid, Hei, FSize, Color and TabO are all optional Int fields with default
			// 0.
			XPos.SetField(MessageTranslator.TransMsg(13782), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			YPos.SetField(MessageTranslator.TransMsg(13783), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Wid.SetField(MessageTranslator.TransMsg(4827), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Hei.SetField(MessageTranslator.TransMsg(13784), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			FSize.SetField(MessageTranslator.TransMsg(1412), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Inside this class the name Color resolves to this field, so System.Drawing.Color
			// must be written in full wherever the drawing type is meant.
			Color.SetField(MessageTranslator.TransMsg(12884), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Note is the only field in this file with ImeMode.On; every other field uses Off or
			// NoControl.
			Note.SetField(MessageTranslator.TransMsg(2332), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
			TabO.SetField(MessageTranslator.TransMsg(14324), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
		}

		/// <summary>
		/// FN / XGAME　初期化
		/// </summary>
		public override void Init()
		{
			base.Init();

			// Rows are keyed by DesName then Obj, one row per object within a layout name;
			// FormName and UserName play no part in the key.
			PrimaryIndex = new IndexDef(new FieldDef[] { DesName, Obj }, true);

			// setIndexList is called only after PrimaryIndex is assigned, as in the other classes.
			setIndexList();
		}

		/// <summary>フォーム名</summary>
		public FieldDef FormName = new FieldDef();
		/// <summary>ユーザー名</summary>
		public FieldDef UserName = new FieldDef();
		/// <summary>フォーマットマスタ名</summary>
		public FieldDef DesName = new FieldDef();
		/// <summary>オブジェクト</summary>
		public FieldDef Obj = new FieldDef();
		/// <summary>オブジェクトキャプション</summary>
		public FieldDef Capt = new FieldDef();
		/// <summary>対象テーブルの主フィールド</summary>
		public FieldDef PField = new FieldDef();
		/// <summary>オブジェクトX座標</summary>
		public FieldDef XPos = new FieldDef();
		/// <summary>オブジェクトY座標</summary>
		public FieldDef YPos = new FieldDef();
		/// <summary>オブジェクト幅</summary>
		public FieldDef Wid = new FieldDef();
		/// <summary>オブジェクト高さ</summary>
		public FieldDef Hei = new FieldDef();
		/// <summary>文字サイズ</summary>
		public FieldDef FSize = new FieldDef();
		/// <summary>色</summary>
		public FieldDef Color = new FieldDef();
		/// <summary>備考</summary>
		public FieldDef Note = new FieldDef();
		/// <summary>タブページ序列</summary>
		public FieldDef TabO = new FieldDef();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dbLib">DB ライブラリへの参照</param>
		public FormLayoutTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XGAME";
			TableCaption = MessageTranslator.TransMsg(32189);
			TableType = TTableType.Table;
			// XGAME is the only Master kind in this file; all the other classes use transaction,
			// log or view kinds.
			TableKind = TTableKind.Master;
		}
	}
	#endregion
	#region 受払処理明細ログテーブル
	/// <summary>
	/// DBI / XLHAC　モデルクラス
	/// </summary>
	public class HActLogTable : ActTable4
	{
		/// <summary>
		/// フィールド定義
		/// </summary>
		public override void setFieldAll()
		{
			// These are the same three log fields as in LoadLogTable, set before ActTable4's
			// fields are defined.
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
			MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
			OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			// The ActTable4 fields follow, so XLHAC holds them plus LID, MKubu and OrgDate.
			base.setFieldAll();
		}

		/// <summary>
		/// DBI / XLHAC　初期化
		/// </summary>
		public override void Init()
		{
			// base.Init builds ActTable4's indexes, which the lines below discard.
			base.Init();

			// Indexs is emptied and Index1 through Index3 are nulled, so none of ActTable4's
			// indexes remain before the new key is set.
			Indexs.Clear();
			Index1 = null;
			Index2 = null;
			Index3 = null;
			// The inherited key is replaced by OrgDate plus LID, matching the other log tables.
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

			// Rebuilds the list from the new PrimaryIndex alone.
			setIndexList();
		}

		/// <summary>ログID</summary>
		public FieldDef LID = new FieldDef();
		/// <summary>区分</summary>
		public FieldDef MKubu = new FieldDef();
		/// <summary>処理日</summary>
		public FieldDef OrgDate = new FieldDef();

		/// <summary>コンストラクタ</summary>
		/// <param name="dbLib">対象DBのLib</param>
		public HActLogTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XLHAC";
			TableCaption = MessageTranslator.TransMsg(32627);
			TableType = TTableType.Table;
			// TransactionLog is the kind shared with XLPAC; its view counterpart is
			// TransactionView.
			TableKind = TTableKind.TransactionLog;
		}
	}

	/// <summary>
	/// DBI / VHACT　モデルクラス
	/// </summary>
	public class TransactionLogView : HActLogTable
	{
		/// <summary>
		/// DBI / VHACT　コンストラクタ
		/// </summary>
		/// <param name="dbLib">対象DBのLib</param>
		public TransactionLogView(SqlBuilder dbLib) : base(dbLib)
		{
			// Runs after HActLogTable's constructor, so VHACT replaces XLHAC and TableType becomes
			// View.
			TableName = "VHACT";
			TableCaption = MessageTranslator.TransMsg(36448);
			TableType = TTableType.View;
			TableKind = TTableKind.TransactionView;
		}

		/// <summary>
		/// 読み込むSQLを返します。
		/// </summary>
		public override string ViewSelect
		{
			get
			{
				// Passes the XLHAC log table first and the HActTbl source table second to
				// MakeLogViewSQL.
				return MakeLogViewSQL(AppStartup.LHAcTbl,AppStartup.HActTbl);
			}
		}
	}
	#endregion
	#region 受払集計ログテーブル
	/// <summary>
	/// DBQ / XLPAC　モデルクラス
	/// </summary>
	public class PayActLogTable : OrderTransactionTable
	{
		/// <summary>
		/// フィールド定義
		/// </summary>
		public override void setFieldAll()
		{
			// The same log fields are set once more, here before OrderTransactionTable's fields.
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
			MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
			OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			// OrderTransactionTable's fields follow, so XLPAC holds them plus the three log
			// fields.
			base.setFieldAll();
		}

		/// <summary>
		/// DBQ / XLPAC　初期化
		/// </summary>
		public override void Init()
		{
			// base.Init builds OrderTransactionTable's indexes before they are removed below.
			base.Init();

			// Here Index1 through Index4 are nulled, one more secondary index than in
			// HActLogTable, before the OrgDate plus LID key is set.
			Indexs.Clear();
			Index1 = null;
			Index2 = null;
			Index3 = null;
			Index4 = null;
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

			// Rebuilds the list from the new PrimaryIndex alone.
			setIndexList();
		}

		/// <summary>ログID</summary>
		public FieldDef LID = new FieldDef();
		/// <summary>区分</summary>
		public FieldDef MKubu = new FieldDef();
		/// <summary>処理日</summary>
		public FieldDef OrgDate = new FieldDef();

		/// <summary>コンストラクタ</summary>
		/// <param name="dbLib">対象DBのLib</param>
		public PayActLogTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XLPAC";
			TableCaption = MessageTranslator.TransMsg(36625);
			TableType = TTableType.Table;
			// Same TransactionLog kind as XLHAC.
			TableKind = TTableKind.TransactionLog;
		}
	}

	/// <summary>
	/// DBQ / VPACT　モデルクラス
	/// </summary>
	public class PayActLogView : PayActLogTable
	{
		/// <summary>
		/// DBQ / VPACT　コンストラクタ
		/// </summary>
		/// <param name="dbLib">対象DBのLib</param>
		public PayActLogView(SqlBuilder dbLib) : base(dbLib)
		{
			// Runs after PayActLogTable's constructor, so VPACT replaces XLPAC and TableType
			// becomes View.
			TableName = "VPACT";
			TableCaption = MessageTranslator.TransMsg(36626);
			TableType = TTableType.View;
			TableKind = TTableKind.TransactionView;
		}
	
		/// <summary>
		/// 読み込むSQLを返します。
		/// </summary>
		public override string ViewSelect
		{
			get
			{
				// Passes the XLPAC log table first and the PActTbl source table second, matching
				// the other two views.
				return MakeLogViewSQL(AppStartup.LPAcTbl,AppStartup.PActTbl);
			}
		}
	}
	#endregion
	#endregion
}

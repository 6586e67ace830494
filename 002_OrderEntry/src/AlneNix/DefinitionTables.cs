/*
 * Describes five system tables, XEFLD, XUFLD, XEFRM, XETAB and XDICT, as TransactionTable
 * subclasses that hold one public FieldDef object per column. Each constructor passes its
 * SqlBuilder to the base class and then sets the table name, a translated caption,
 * TTableType.Table and TTableKind.System. Each setFieldAll override first lets the base class set
 * up its columns, then fills in the table's own columns with SetField or SetFieldFromField, taking
 * captions and descriptions from MessageTranslator.TransMsg at the moment it runs. Each Init
 * override runs base.Init, replaces PrimaryIndex with the table's key columns and then calls
 * setIndexList. The classes share no state with one another.
 */
using System;
using System.Data;

namespace AlneNix
{
	// =================================================================================
	#region XEFLD:フィールド
	/// <summary>
	/// リストのフィールドコード。
	/// </summary>
	public class FieldDefTable : TransactionTable
	{
		/// <summary>
		/// Configures every XEFLD column by filling FieldDef objects that already exist; each call
		/// would throw on a null field, so the field initializers below must stay in place.
		/// </summary>
		public override void setFieldAll()
		{
			// The inherited setup runs first, so the base class's columns are configured before
			// any of this table's own.
			base.setFieldAll();
			// UserID is the only column in this table built with SetFieldFromField, from
			// Teigi.FieldMaster.UserID; it takes the literal name "UserID" instead of a translated
			// caption and passes TRequired.Misettei and TNotNull.Misettei rather than NullOK or
			// NullNG.
			UserID.SetFieldFromField(Teigi.FieldMaster.UserID,"UserID",TFieldKind.UnKind,TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
			// After the two numbers that follow the type, most Int columns pass true and a number:
			// 0 for most, 1 for DoDisp, FontSize and LineCount, and 10 for Width; String and Memo
			// columns, and DataNum, pass false and null in that place.
			GroupLevel.SetField(MessageTranslator.TransMsg(31804),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31805), null, null);
			// Lang, Form, DataNum, Field, Caption, FieldType and BtnType are the columns marked
			// TRequired.NullNG; every other column except UserID is TRequired.NullOK.
			Lang.SetField(MessageTranslator.TransMsg(35286),TFieldKind.UnKind,TFieldType.String, 40, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44727), null, null);
			Form.SetField(MessageTranslator.TransMsg(9202),TFieldKind.UnKind,TFieldType.String, 40, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44728), null, null);
			// DataNum is the one Int column here that passes false and null instead of true and a
			// number, and it is part of the primary key built in Init.
			DataNum.SetField(MessageTranslator.TransMsg(44729),TFieldKind.UnKind,TFieldType.Int, 2, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44730), null, null);
			Seq.SetField(MessageTranslator.TransMsg(44731),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44732), null, null);
			// Field is one of the five primary key columns and, like Caption, is a String marked
			// TRequired.NullNG and TNotNull.NullNG.
			Field.SetField(MessageTranslator.TransMsg(7847),TFieldKind.UnKind,TFieldType.String, 1000, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44733), null, null);
			Caption.SetField(MessageTranslator.TransMsg(6468),TFieldKind.UnKind,TFieldType.String, 1000, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44734), null, null);
			// DefVal is the first column here marked TNotNull.NullOK; BColor, FColor, DropDown,
			// Hint and UserSql are the only others, and the rest are TNotNull.NullNG apart from
			// UserID.
			DefVal.SetField(MessageTranslator.TransMsg(5358),TFieldKind.UnKind,TFieldType.String, 1000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44735), null, null);
			TabOrder.SetField(MessageTranslator.TransMsg(14324),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44736), null, null);
			DoDisp.SetField(MessageTranslator.TransMsg(3927),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 1 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44737), null, null);
			ROnly.SetField(MessageTranslator.TransMsg(32375),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44738), null, null);
			FontSize.SetField(MessageTranslator.TransMsg(1412),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 1 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44739), null, null);
			ImeMode.SetField(MessageTranslator.TransMsg(36030),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44740), null, null);
			LineCount.SetField(MessageTranslator.TransMsg(29194),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 1 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44741), null, null);
			GrdPullDown.SetField(MessageTranslator.TransMsg(29195),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44742), null, null);
			LabelUpper.SetField(MessageTranslator.TransMsg(29196),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44743), null, null);
			HalfSize.SetField(MessageTranslator.TransMsg(29197),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44744), null, null);
			BColor.SetField(MessageTranslator.TransMsg(44745),TFieldKind.UnKind,TFieldType.String, 20, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44746), null, null);
			FColor.SetField(MessageTranslator.TransMsg(44747),TFieldKind.UnKind,TFieldType.String, 20, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44748), null, null);
			// DropDown and UserSql are the two TFieldType.Memo columns in this table and pass
			// 3000, where the String columns pass values from 20 to 2000.
			DropDown.SetField(MessageTranslator.TransMsg(29198),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44749), null, null);
			FieldType.SetField(MessageTranslator.TransMsg(41395),TFieldKind.UnKind,TFieldType.Int, 2, 0, true , 0 , TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44750), null, null);
			BtnType.SetField(MessageTranslator.TransMsg(44751),TFieldKind.UnKind,TFieldType.Int, 2, 0, true , 0 , TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44752), null, null);
			Required.SetField(MessageTranslator.TransMsg(44753),TFieldKind.UnKind,TFieldType.Int, 1, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44754), null, null);
			Hint.SetField(MessageTranslator.TransMsg(44755),TFieldKind.UnKind,TFieldType.String, 2000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44756), null, null);
			Width.SetField(MessageTranslator.TransMsg(44757),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 10 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44758), null, null);
			// UserSql passes TransMsg(29199) for both its caption and its description, the same as
			// the UserSql column of TableFieldMapTable.
			UserSql.SetField(MessageTranslator.TransMsg(29199),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(29199), null, null);
		}
		public override void Init()
		{
			base.Init();
			// PrimaryIndex is assigned after base.Init returns, so it replaces any key the base
			// class set, and setIndexList runs only once this key is in place. Rows are told apart
			// by UserID, Lang, Form, DataNum and Field; two rows that differ only in GroupLevel,
			// Seq or TabOrder have the same key.
			PrimaryIndex = new IndexDef(new FieldDef[]{UserID,Lang,Form,DataNum,Field},true);
			setIndexList();
		}
		/// <summary>
		/// Each column object comes from its field initializer, which C# runs before the
		/// base(dbLib) constructor call, so all of them exist even if the base constructor calls an
		/// override such as setFieldAll or Init.
		/// </summary>
		public FieldDef UserID = new FieldDef();
		public FieldDef GroupLevel = new FieldDef();
		public FieldDef Lang = new FieldDef();
		public FieldDef Form = new FieldDef();
		public FieldDef DataNum = new FieldDef();
		public FieldDef Seq = new FieldDef();
		public FieldDef Field = new FieldDef();
		public FieldDef Caption = new FieldDef();
		public FieldDef DefVal = new FieldDef();
		public FieldDef TabOrder = new FieldDef();
		public FieldDef DoDisp = new FieldDef();
		public FieldDef ROnly = new FieldDef();
		public FieldDef FontSize = new FieldDef();
		public FieldDef ImeMode = new FieldDef();
		public FieldDef LineCount = new FieldDef();
		public FieldDef GrdPullDown = new FieldDef();
		public FieldDef LabelUpper = new FieldDef();
		public FieldDef HalfSize = new FieldDef();
		public FieldDef BColor = new FieldDef();
		public FieldDef FColor = new FieldDef();
		public FieldDef DropDown = new FieldDef();
		public FieldDef FieldType = new FieldDef();
		public FieldDef BtnType = new FieldDef();
		public FieldDef Required = new FieldDef();
		public FieldDef Hint = new FieldDef();
		public FieldDef Width = new FieldDef();
		public FieldDef UserSql = new FieldDef();
		/// <summary>
		/// The constructor body runs after the base constructor has received dbLib, so the table
		/// name, caption, type and kind are set only after base construction finishes; XEFLD and
		/// TTableKind.System are fixed for every instance.
		/// </summary>
		public FieldDefTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XEFLD";
			TableCaption = MessageTranslator.TransMsg(44759);
			TableType = TTableType.Table;
			TableKind = TTableKind.System;
		}
	}
	#endregion
	// =================================================================================
	#region XUFLD:フィールド
	/// <summary>
	/// ユーザフィールド
	/// </summary>
	public class TableFieldMapTable : TransactionTable
	{
		/// <summary>
		/// Configures the three XUFLD columns, all String or Memo, with no Int columns.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();
			// TName and Field are both Strings of 40 marked TRequired.NullNG and TNotNull.NullNG
			// and together form the key; UserSql is the only column marked NullOK.
			TName.SetField(MessageTranslator.TransMsg(4456),TFieldKind.UnKind,TFieldType.String, 40, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44791), null, null);
			Field.SetField(MessageTranslator.TransMsg(7847),TFieldKind.UnKind,TFieldType.String, 40, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44792), null, null);
			UserSql.SetField(MessageTranslator.TransMsg(29199),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(29199), null, null);
		}
		public override void Init()
		{
			base.Init();
			// Keyed by TName plus Field, after base.Init so this key replaces any the base class
			// set; UserSql plays no part in telling rows apart.
			PrimaryIndex = new IndexDef(new FieldDef[]{TName,Field},true);
			setIndexList();
		}
		public FieldDef TName = new FieldDef();
		public FieldDef Field = new FieldDef();
		public FieldDef UserSql = new FieldDef();
		/// <summary>
		/// Same construction order as the other tables, with the name XUFLD and a caption
		/// translated when the object is created.
		/// </summary>
		public TableFieldMapTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XUFLD";
			TableCaption = MessageTranslator.TransMsg(44793);
			TableType = TTableType.Table;
			TableKind = TTableKind.System;
		}
	}
	#endregion
	// =================================================================================
	#region XEFRM:フォーム
	/// <summary>
	/// コンテナとフォーム
	/// </summary>
	public class FormTable : TransactionTable
	{
		/// <summary>
		/// Configures XEFRM: FormName, FormTitle and Container are Strings marked TRequired.NullNG,
		/// while FormType, Seq and FormID are Int columns that pass true and 0 and are
		/// TRequired.NullOK.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();
			FormName.SetField(MessageTranslator.TransMsg(9202),TFieldKind.UnKind,TFieldType.String, 1000, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(9202), null, null);
			FormTitle.SetField(MessageTranslator.TransMsg(28322),TFieldKind.UnKind,TFieldType.String, 2000, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(28322), null, null);
			FormType.SetField(MessageTranslator.TransMsg(46123),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46124), null, null);
			Container.SetField(MessageTranslator.TransMsg(46125),TFieldKind.UnKind,TFieldType.String, 2000, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46126), null, null);
			Seq.SetField(MessageTranslator.TransMsg(46127),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46128), null, null);
			FormID.SetField(MessageTranslator.TransMsg(46129),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46130), null, null);
		}
		public override void Init()
		{
			base.Init();
			// Only FormName forms the key, so FormID, Seq and Container do not take part in
			// telling rows apart; two rows with the same FormName and different FormID share one
			// key.
			PrimaryIndex = new IndexDef(new FieldDef[]{FormName},true);
			setIndexList();
		}
		/// <summary>
		/// Column objects are created by field initializers before the base constructor runs, as in
		/// the other tables.
		/// </summary>
		public FieldDef FormName = new FieldDef();
		public FieldDef FormTitle = new FieldDef();
		public FieldDef FormType = new FieldDef();
		public FieldDef Container = new FieldDef();
		public FieldDef Seq = new FieldDef();
		public FieldDef FormID = new FieldDef();
		/// <summary>
		/// Sets the name XEFRM and its translated caption after the base constructor has run with
		/// dbLib.
		/// </summary>
		public FormTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XEFRM";
			TableCaption = MessageTranslator.TransMsg(46131);
			TableType = TTableType.Table;
			TableKind = TTableKind.System;
		}
	}
	#endregion
	// =================================================================================
	#region XETAB:リストタブ
	/// <summary>
	/// 個々のリストのタブで表示するリストを定義。
	/// </summary>
	public class ListTabTable : TransactionTable
	{
		/// <summary>
		/// Configures XETAB: FormName and MainTable are required Strings of 40, TabNum is an Int,
		/// and the remaining columns are optional.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();
			FormName.SetField(MessageTranslator.TransMsg(9202),TFieldKind.UnKind,TFieldType.String, 40, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(9202), null, null);
			// TabNum passes true and 0 like the other Int columns and, together with FormName,
			// makes up the primary key.
			TabNum.SetField(MessageTranslator.TransMsg(46132),TFieldKind.UnKind,TFieldType.Int, 4, 0, true , 0 , TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46133), null, null);
			// TabTitle is the only String column here marked TRequired.NullOK and TNotNull.NullOK;
			// FormName and MainTable are both NullNG.
			TabTitle.SetField(MessageTranslator.TransMsg(46093),TFieldKind.UnKind,TFieldType.String, 2000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46093), null, null);
			MainTable.SetField(MessageTranslator.TransMsg(46134),TFieldKind.UnKind,TFieldType.String, 40, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(46135), null, null);
			// SelectStr, FromStr, WhereSTr, GroupByStr, OrderByStr and UnionStr are all Memo
			// columns that pass 3000 and are marked NullOK, and none of them is part of the key.
			SelectStr.SetField(MessageTranslator.TransMsg(29217),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(29217), null, null);
			FromStr.SetField(MessageTranslator.TransMsg(29216),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(29216), null, null);
			WhereSTr.SetField(MessageTranslator.TransMsg(29215),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(29215), null, null);
			GroupByStr.SetField(MessageTranslator.TransMsg(38088),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(38088), null, null);
			OrderByStr.SetField(MessageTranslator.TransMsg(29214),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(29214), null, null);
			UnionStr.SetField(MessageTranslator.TransMsg(39495),TFieldKind.UnKind,TFieldType.Memo, 3000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(39495), null, null);
		}
		public override void Init()
		{
			base.Init();
			// Keyed by FormName plus TabNum, so one FormName with TabNum 0 and TabNum 1 gives two
			// distinct keys.
			PrimaryIndex = new IndexDef(new FieldDef[]{FormName,TabNum},true);
			setIndexList();
		}
		public FieldDef FormName = new FieldDef();
		public FieldDef TabNum = new FieldDef();
		public FieldDef TabTitle = new FieldDef();
		public FieldDef MainTable = new FieldDef();
		public FieldDef SelectStr = new FieldDef();
		public FieldDef FromStr = new FieldDef();
		/// <summary>
		/// WhereSTr keeps this spelling, and any code that reads the column through this member
		/// must use the same name.
		/// </summary>
		public FieldDef WhereSTr = new FieldDef();
		public FieldDef GroupByStr = new FieldDef();
		public FieldDef OrderByStr = new FieldDef();
		public FieldDef UnionStr = new FieldDef();
		/// <summary>
		/// Sets the name XETAB and its translated caption after the base constructor has run with
		/// dbLib.
		/// </summary>
		public ListTabTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XETAB";
			TableCaption = MessageTranslator.TransMsg(46136);
			TableType = TTableType.Table;
			TableKind = TTableKind.System;
		}
	}
	#endregion
	// =================================================================================
	#region XDICT:辞書ファイル
	/// <summary>
	/// 辞書定義
	/// </summary>
	public class DictionaryTable : TransactionTable
	{
		/// <summary>
		/// Configures the four XDICT columns; DID and Chng are built with SetFieldFromField from
		/// other field definitions, while Lng and TxtVal use SetField.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();
			// Lng is a String of 4 marked TRequired.NullNG and TNotNull.NullNG and is one of the
			// two key columns.
			Lng.SetField(MessageTranslator.TransMsg(35286),TFieldKind.UnKind,TFieldType.String, 4, 0, false , null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, null);
			// DID is built from Teigi.FieldMaster.ID under the literal name "DID" and, unlike
			// UserID in XEFLD, is marked TRequired.NullNG and TNotNull.NullNG, as a key column.
			DID.SetFieldFromField(Teigi.FieldMaster.ID,"DID",TFieldKind.UnKind,TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20551), null, "");
			// TxtVal is the only column in this file that uses TFieldKind.StrName and
			// System.Windows.Forms.ImeMode.On; every other column uses TFieldKind.UnKind and
			// ImeMode.NoControl.
			TxtVal.SetField(MessageTranslator.TransMsg(35287),TFieldKind.StrName,TFieldType.String, 2000, 0, false , null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
			// Chng is built from Teigi.Item.dfAKu with a translated caption and is marked
			// TRequired.NullOK and TNotNull.NullOK.
			Chng.SetFieldFromField(Teigi.Item.dfAKu,MessageTranslator.TransMsg(12506),TFieldKind.UnKind,TFieldType.Unknown, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
		}
		public override void Init()
		{
			base.Init();
			// Keyed by Lng plus DID, so the same DID under two different Lng values gives two
			// distinct keys.
			PrimaryIndex = new IndexDef(new FieldDef[]{Lng,DID},true);
			setIndexList();
		}
		public FieldDef Lng = new FieldDef();
		public FieldDef DID = new FieldDef();
		public FieldDef TxtVal = new FieldDef();
		public FieldDef Chng = new FieldDef();
		/// <summary>
		/// Sets the name XDICT and its translated caption after the base constructor has run with
		/// dbLib.
		/// </summary>
		public DictionaryTable(SqlBuilder dbLib) : base(dbLib)
		{
			TableName = "XDICT";
			TableCaption = MessageTranslator.TransMsg(35113);
			TableType = TTableType.Table;
			TableKind = TTableKind.System;
		}
	}
	#endregion
}

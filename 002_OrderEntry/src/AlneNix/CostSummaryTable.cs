/*
 * Defines the columns, indexes and identity of table XCOST, derived from LocalTable. setFieldAll
 * runs the base version and then configures a record number, code and name, a single Himoku column
 * and a set of quantity, amount, price and time columns. Init builds a unique primary index on
 * UserID, RcNo and Himoku and a non-unique index on Code. The constructor sets the table name,
 * caption, type and kind, which is the same kind as CostSettingTable.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	public class CostSummaryTable : LocalTable
	{
		//	主キー項目
		public override void setFieldAll()
		{
			base.setFieldAll();
			// RcNo uses the literal caption "No." rather than a translated message, and it is the
			// middle part of the primary key.
			this.RcNo.SetField(   "No.", TFieldKind.UnKind, TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			this.Code.SetField(   MessageTranslator.TransMsg( 1739 ), TFieldKind.UnKind, TFieldType.String,  IdSource.CodeLen,    0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null );
			this.Name.SetField(   MessageTranslator.TransMsg( 1740 ) ,TFieldKind.UnKind,  TFieldType.String,  IdSource.NameLen,   0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 899 ), null, null );

			// Unlike the HIMOKU list in CostSettingTable, Himoku here is one field copied from
			// Teigi.Item.Himoku; it is NullNG and is the last part of the primary key.
			this.Himoku.SetFieldFromField( Teigi.Item.Himoku ,MessageTranslator.TransMsg( 2248 ) , TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1081 ), null, "" );
			this.Bumo.SetField(   MessageTranslator.TransMsg( 1916 ) ,TFieldKind.UnKind,  TFieldType.String,  IdSource.BumoLen,    0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null );
			// The check text takes KBan.Name as it stands before this call, since arguments are
			// evaluated first, and it rejects negative values.
			this.KBan.SetField(   MessageTranslator.TransMsg( 31799 ) ,TFieldKind.UnKind,  TFieldType.Int,       0,   0, false, 0, TRequired.NullNG, TNotNull.NullNG, this.KBan.Name+">=0", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null );
			// WCode is the only field here passed true in the seventh argument and given a default
			// of "NONE", and it takes its length from IdSource.WCodeLen.
			this.WCode.SetFieldFromField( Teigi.Work.WCode,MessageTranslator.TransMsg( 3065 ), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "" );
			// Vol and the columns below are decimal and NullOK: Vol copies FloatSiyou, the amounts
			// and prices copy FloatTank, and the times copy FloatTime.
			this.Vol.SetFieldFromField(   Teigi.FieldMaster.FloatSiyou,MessageTranslator.TransMsg( 1809 ),     TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyou, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 32174 ), null, "" );
			this.SGaku.SetFieldFromField( Teigi.FieldMaster.FloatTank,MessageTranslator.TransMsg( 3324 ),     TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTank, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.AGaku.SetFieldFromField( Teigi.FieldMaster.FloatTank,MessageTranslator.TransMsg( 3325 ),   TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTank, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.SPrice.SetFieldFromField( Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg( 3091 ),TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.APrice.SetFieldFromField( Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg( 3157 ),TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.DTime.SetFieldFromField( Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg( 11964 ),TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.STime.SetFieldFromField( Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg( 3185 ),TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.ADTime.SetFieldFromField( Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg( 3166 ),TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.ATime.SetFieldFromField( Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg( 3168 ),TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "" );
		}

		public override void Init()
		{
			base.Init();
			// UserID is not declared in this class, so it comes from LocalTable or above; the same
			// RcNo may appear once for each Himoku value, for example RcNo 1 with two Himoku
			// values gives two rows.
			PrimaryIndex = new IndexDef( new FieldDef[] {UserID ,RcNo , Himoku }, true);
			// Code is indexed without uniqueness, so several summary rows may share a code.
			Index1 = new IndexDef( new FieldDef[] { Code }, false);
			setIndexList();
		}

		/// <summary>
		/// These initializers run before the base constructor, so the objects exist before
		/// setFieldAll configures them.
		/// </summary>
		public FieldDef RcNo		= new FieldDef();
		public FieldDef Code		= new FieldDef();
		public FieldDef Name		= new FieldDef();
		public FieldDef Himoku	= new FieldDef();
		public FieldDef Bumo		= new FieldDef();
		public FieldDef KBan		= new FieldDef();
		public FieldDef WCode		= new FieldDef();
		public FieldDef Vol		= new FieldDef();
		public FieldDef SGaku		= new FieldDef();
		public FieldDef AGaku		= new FieldDef();
		public FieldDef SPrice	= new FieldDef();
		public FieldDef APrice	= new FieldDef();
		public FieldDef DTime		= new FieldDef();
		public FieldDef STime		= new FieldDef();
		public FieldDef ADTime	= new FieldDef();
		public FieldDef ATime		= new FieldDef();

		/// <summary>
		/// The base is LocalTable rather than TransactionTable, while TableKind is Shuukei as in
		/// CostSettingTable.
		/// </summary>
		public CostSummaryTable( SqlBuilder dbLib) : base( dbLib )
		{
			TableName = "XCOST";
			TableCaption = MessageTranslator.TransMsg( 17554 );
			TableType = TTableType.Table;
			TableKind = TTableKind.Shuukei;
		}
	}


}

/*
 * Defines the columns, indexes and identity of table XLNKA, a Transaction kind table. setFieldAll
 * runs the base version and then configures the order, branch and Bun columns, two quantity
 * columns and four reference columns copied from shared definitions, and then lot, Hokan and two
 * ID columns. Init makes RAID the unique primary key and indexes SOrder, SEda and Bun without
 * uniqueness. The constructor sets the table name, caption, type and kind.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	public class LinkAdjustTable	: TransactionTable
	{
//	主キー項目
		public override void setFieldAll()
		{
			base.setFieldAll();

			this.SOrder.SetField(    MessageTranslator.TransMsg( 3315 ) , TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			this.SEda.SetField(    MessageTranslator.TransMsg( 11233 ) , TFieldKind.UnKind, TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			// Bun is the only column here marked tpKeyField and is the third part of Index1.
			this.Bun.SetField(     MessageTranslator.TransMsg( 3255 ) , TFieldKind.UnKind, TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null );

			// Jitu is NullNG for TRequired but NullOK for TNotNull; Jitu0 is NullOK on both flags.
			this.Jitu.SetFieldFromField(   Teigi.HAct.Jitu,     MessageTranslator.TransMsg( 39330 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,    TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "" );
			this.Jitu0.SetFieldFromField(  Teigi.HAct.Jitu0, MessageTranslator.TransMsg( 32088 ),TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,    TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1048 ), null, "" );

			this.IPOrder.SetFieldFromField( Teigi.Hiki.iPOrder, MessageTranslator.TransMsg( 3299 ),               TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,	TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIPOrder, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1079 ), null, "" );
			this.iEda.SetFieldFromField(    Teigi.HAct.iEda,  MessageTranslator.TransMsg( 8516 ),               TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1079 ), null, "" );
			this.iBun.SetFieldFromField(    Teigi.HAct.iBun,  MessageTranslator.TransMsg( 8515 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1079 ), null, "" );
			this.FromPS.SetFieldFromField(  Teigi.HAct.fromPS, MessageTranslator.TransMsg( 3024 ),              TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 15189 ), null, "" );

			// LotName has a fixed length of 25 instead of a length from IdSource, so changing a
			// shared length setting does not affect it.
			this.LotName.SetField(  MessageTranslator.TransMsg( 3261 ),   TFieldKind.UnKind,  TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 1052 ), null, null );
			// Hokan takes its length from IdSource.BumoLen and is checked as a code through
			// tpChkCode.
			this.Hokan.SetField(    MessageTranslator.TransMsg( 3361 ) ,   TFieldKind.UnKind,  TFieldType.String,  IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 9965 ), null, null );
			// REID is an ID kind column but is in neither index here; RAID, not REID, is the key
			// of this table.
			this.REID.SetFieldFromField(    Teigi.Hiki.HID,"REID",     TFieldKind.ID,     TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon,      0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 44561 ), null, "" );
			// RAID is NullOK for TRequired but NullNG for TNotNull, and it alone makes up the
			// primary key.
			this.RAID.SetFieldFromField(    Teigi.FieldMaster.ID,"RAID",     TFieldKind.ID,     TFieldType.Int,     0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon,      0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 20551 ), null, "" );
		}

		public override void Init()
		{
			base.Init();
			this.PrimaryIndex = new IndexDef(  new FieldDef[] {RAID } ,true);
			// The index over SOrder, SEda and Bun is not unique, so repeated combinations are
			// allowed and rows stay distinct through RAID.
			this.Index1 = new IndexDef( new FieldDef[] { this.SOrder, this.SEda,this.Bun }, false );
			this.setIndexList();
		}

		/// <summary>
		/// These initializers run before the base constructor, so each FieldDef exists before
		/// setFieldAll configures it.
		/// </summary>
		public FieldDef SOrder	= new FieldDef();
		public FieldDef SEda		= new FieldDef();
		public FieldDef Bun		= new FieldDef();
		public FieldDef Jitu		= new FieldDef();
		public FieldDef Jitu0		= new FieldDef();
		public FieldDef IPOrder	= new FieldDef();
		public FieldDef iEda		= new FieldDef();
		public FieldDef iBun		= new FieldDef();
		public FieldDef FromPS	= new FieldDef();
		public FieldDef LotName	= new FieldDef();
		public FieldDef Hokan		= new FieldDef();
		public FieldDef REID		= new FieldDef();
		public FieldDef RAID		= new FieldDef();

		public LinkAdjustTable( SqlBuilder dbLib ) : base( dbLib )
		{
			TableName = "XLNKA";
			TableCaption = MessageTranslator.TransMsg( 44562 );
			TableType = TTableType.Table;
			TableKind = TTableKind.Transaction;
		}

	}

}

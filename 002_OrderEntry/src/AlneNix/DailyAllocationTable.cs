/*
 * Defines the columns, indexes and identity of table XRHIK, a Transaction kind table. setFieldAll
 * runs the base version and then configures the order and branch columns, quantity columns copied
 * from Teigi.TempFieldDefs, reference columns copied from Teigi.Hiki and Teigi.HAct, a Moto
 * column, the REID identity column and two note columns. Init makes REID the sole unique primary
 * key and adds a non-unique index on SOrder and SEda. The constructor sets the table name,
 * caption, type and kind.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	public class DailyAllocationTable	: TransactionTable
	{
		//	主キー項目
		public override void setFieldAll()
		{
			base.setFieldAll();

			// SOrder and SEda are both NullNG; together they form Index1, which is not unique, so
			// one order and branch pair may have many rows.
			this.SOrder.SetField(    MessageTranslator.TransMsg( 3315 ) , TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			this.SEda.SetField(    MessageTranslator.TransMsg( 11233 ) , TFieldKind.UnKind, TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );

			// KVol is NullNG for TRequired but NullOK for TNotNull, so the two flags differ on
			// this column.
			this.KVol.SetFieldFromField(   Teigi.TempFieldDefs.KVol,     MessageTranslator.TransMsg( 3227 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "" );
			// The check uses the literal column names TJITU and KVOL, not the Name properties, so
			// renaming either column leaves this text unchanged; with KVOL -5, a TJITU of 3 passes
			// (3 <= 5) and -6 fails (6 > 5).
			this.TJitu.SetFieldFromField(  Teigi.TempFieldDefs.TJitu,    MessageTranslator.TransMsg( 3248 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullOK, TNotNull.NullOK, "(abs(TJITU)<=abs(KVOL))", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "" );
			this.PickVol.SetFieldFromField( Teigi.TempFieldDefs.PickVol, MessageTranslator.TransMsg( 24519 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "" );
			this.Seiban.SetField(  MessageTranslator.TransMsg( 2277 ) , TFieldKind.UnKind, TFieldType.String , IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			this.BEda.SetField(    MessageTranslator.TransMsg( 12880 ) , TFieldKind.UnKind,     TFieldType.Int,     0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );

			this.IPOrder.SetFieldFromField( Teigi.Hiki.iPOrder, MessageTranslator.TransMsg( 3299 ),               TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,	TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIPOrder, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1079 ), null, "" );
			// iEda and iBun are NullNG, while IPOrder and FromPS beside them are NullOK.
			this.iEda.SetFieldFromField(    Teigi.HAct.iEda,  MessageTranslator.TransMsg( 8516 ),               TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1079 ), null, "" );
			this.iBun.SetFieldFromField(    Teigi.HAct.iBun,  MessageTranslator.TransMsg( 8515 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,     TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 1079 ), null, "" );
			this.FromPS.SetFieldFromField(  Teigi.HAct.fromPS, MessageTranslator.TransMsg( 3024 ),              TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 15189 ), null, "" );

			// Moto takes IdSource.DefaultBumo as its default and is checked as a code through
			// tpChkCode.
			this.Moto.SetFieldFromField( Teigi.TempFieldDefs.Hokan, MessageTranslator.TransMsg( 44559 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null,              null, null, "", null, "" );
			// REID is the only ID kind column and carries the literal caption "REID"; it alone
			// makes up the primary key.
			this.REID.SetFieldFromField(    Teigi.Hiki.HID,"REID",     TFieldKind.ID,     TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon,      0, null, ImeMode.NoControl, "", null, null,  MessageTranslator.TransMsg( 20551 ), null, "" );

			// Note and SysNote copy the same FieldMaster.Note definition and differ only in their
			// translated captions; both use Misettei for the two null flags.
			this.Note.SetFieldFromField( Teigi.FieldMaster.Note,  MessageTranslator.TransMsg( 3209 ),    TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "",  MessageTranslator.TransMsg( 3209 ), null, "" );
			this.SysNote.SetFieldFromField( Teigi.FieldMaster.Note,  MessageTranslator.TransMsg( 45037 ),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "",  MessageTranslator.TransMsg( 45037 ), null, "" );
		}

		public override void Init()
		{
			base.Init();
			// The primary index is set before setIndexList is called, so moving that call earlier
			// would run it before these indexes exist.
			this.PrimaryIndex = new IndexDef(  new FieldDef[] {this.REID } ,true);
			this.Index1 = new IndexDef( new FieldDef[] { this.SOrder, this.SEda }, false );
			this.setIndexList();
		}

		/// <summary>
		/// These initializers run before the base constructor, so every FieldDef exists before
		/// setFieldAll configures it.
		/// </summary>
		public FieldDef SOrder	= new FieldDef();
		public FieldDef SEda		= new FieldDef();
		public FieldDef KVol		= new FieldDef();
		public FieldDef TJitu		= new FieldDef();
		public FieldDef PickVol	= new FieldDef();
		public FieldDef Seiban	= new FieldDef();
		public FieldDef BEda		= new FieldDef();
		public FieldDef IPOrder	= new FieldDef();
		public FieldDef iEda		= new FieldDef();
		public FieldDef iBun		= new FieldDef();
		public FieldDef FromPS	= new FieldDef();
		public FieldDef Moto		= new FieldDef();
		public FieldDef REID		= new FieldDef();
		//	非主キー項目
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();

		/// <summary>
		/// TableKind is Transaction here, unlike the two cost tables, which use Shuukei.
		/// </summary>
		public DailyAllocationTable( SqlBuilder dbLib ) : base( dbLib )
		{
			TableName = "XRHIK";
			TableCaption = MessageTranslator.TransMsg( 45429 );
			TableType = TTableType.Table;
			TableKind = TTableKind.Transaction;
		}
	}
}

/*
 * Defines the columns, indexes and identity of table XLNKS, a Transaction kind table. setFieldAll
 * configures four key columns and one decimal quantity column after the base version runs. Init
 * makes the four key columns the unique primary index and adds a non-unique index on Seiban and
 * BEda. The constructor sets the table name, caption, type and kind.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	public class LinkSlipTable	: TransactionTable
	{
		//	主キー項目
		public override void setFieldAll()
		{
			base.setFieldAll();

			this.SOrder.SetField( MessageTranslator.TransMsg( 3315 ) , TFieldKind.UnKind, TFieldType.String , IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			this.SEda.SetField(    MessageTranslator.TransMsg( 11233 ) , TFieldKind.UnKind, TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			this.Seiban.SetField(  MessageTranslator.TransMsg( 2277 ) , TFieldKind.UnKind, TFieldType.String , IdSource.SeibanLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
			// BEda is the only ID kind column here, yet it is only the last of four parts of the
			// primary key, not a key by itself.
			this.BEda.SetField(    MessageTranslator.TransMsg( 12880 ) , TFieldKind.ID,     TFieldType.Int,     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 20551 ), null, null );

			//	非主キー項目
			this.HVol.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3308 ) , TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 15212 ), null, "" );
		}

		public override void Init()
		{
			base.Init();
			// The key is the four columns together, so the same Seiban and BEda may appear under
			// different SOrder and SEda values, and Index1 finds all of them.
			this.PrimaryIndex = new IndexDef(  new FieldDef[] {this.SOrder, this.SEda, this.Seiban ,this.BEda} ,true);
			this.Index1 = new IndexDef( new FieldDef[] { this.Seiban, this.BEda }, false );
			this.setIndexList();
		}
		public FieldDef SOrder	= new FieldDef();
		public FieldDef SEda		= new FieldDef();
		public FieldDef Seiban	= new FieldDef();
		public FieldDef BEda		= new FieldDef();
		/// <summary>
		/// HVol is NullNG on both flags, so unlike most quantity columns in these tables, it cannot
		/// be left empty.
		/// </summary>
		public FieldDef HVol		= new FieldDef();

		public LinkSlipTable( SqlBuilder dbLib ) : base( dbLib )
		{
			TableName = "XLNKS";
			TableCaption = MessageTranslator.TransMsg( 33179 );
			TableType = TTableType.Table;
			TableKind = TTableKind.Transaction;
		}
	}

}

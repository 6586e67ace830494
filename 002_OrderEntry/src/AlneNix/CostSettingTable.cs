/*
 * Defines the columns, indexes and identity of table XCST2. setFieldAll first runs the base
 * version and then configures the Code and CKubu key columns, a variable number of decimal HIMOKU
 * columns and four more decimal columns, each with a translated caption. Init makes Code plus
 * CKubu the unique primary index, and the constructor sets the table name, caption, type and kind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	public class CostSettingTable : TransactionTable
	{
		//	主キー項目
		public override void setFieldAll()
		{
			base.setFieldAll();
			// Code takes its length from IdSource.CodeLen and, like CKubu, is marked NullNG on
			// both null flags; the two together form the primary key set in Init.
			this.Code.SetField(   MessageTranslator.TransMsg( 1739 ) ,TFieldKind.UnKind,  TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null );
			// The check text reads CKubu.Name before this SetField call runs, because C# evaluates
			// arguments first; its range of 0 to 2 matches the three ChoiceItem values.
			this.CKubu.SetField(  MessageTranslator.TransMsg( 3024 ) ,TFieldKind.UnKind,  TFieldType.Int,    0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, this.CKubu.Name+" BETWEEN 0 AND 2", "", TFieldTp.tpCKubu, 36, new List<ChoiceItem>(){ new ChoiceItem( 0, "", "" ),new ChoiceItem( 1, "", "" ),new ChoiceItem( 2, "", "" )}, ImeMode.Off,"","","",MessageTranslator.TransMsg( 11235 ),null,null);
			// This builds one decimal column per index from 1 to IdSource.HimokuMax, named
			// HIMOKU1, HIMOKU2 and so on. If HimokuMax is 0 or less, no columns are built.
			for(int i = 1;i<=IdSource.HimokuMax;i++)
			{
				FieldDef t = new FieldDef();
				t.SetFieldFromField( Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg( 2248 ) + i.ToString(), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "",  MessageTranslator.TransMsg( 11236 ), null, "" );
				// Name is assigned after SetFieldFromField, so "HIMOKU" plus the index replaces
				// any name that call gave the field, while the caption keeps the translated text
				// with the index appended.
				t.Name = "HIMOKU" + i.ToString();
				// Himoku is never cleared here, so each further call of setFieldAll on the same
				// instance appends another HimokuMax entries.
				Himoku.Add( t );
			}
			this.Price.SetFieldFromField( Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg( 11164 ),  TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.DTime.SetFieldFromField( Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg( 3184 ),  TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.WTime.SetFieldFromField( Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg( 11165 ),  TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "" );
			this.BPrice.SetFieldFromField( Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg( 4600 ),  TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 11237 ), null, "" );
		}

		public override void Init()
		{
			base.Init();
			// The unique key is the pair Code and CKubu, so where the 0 to 2 check holds, one Code
			// has at most three rows.
			PrimaryIndex = new IndexDef( new FieldDef[] {this.Code, this.CKubu}, true);
			setIndexList();
		}

		/// <summary>
		/// C# runs field initializers before the base constructor, so these FieldDef objects
		/// already exist if any override runs during base(dbLib).
		/// </summary>
		public FieldDef Code			= new FieldDef();
		public FieldDef CKubu			= new FieldDef();
		public List<FieldDef>	Himoku	= new List<FieldDef>();
		public FieldDef Price			= new FieldDef();
		public FieldDef DTime			= new FieldDef();
		public FieldDef WTime			= new FieldDef();
		public FieldDef BPrice		= new FieldDef();

		public CostSettingTable( SqlBuilder dbLib) : base( dbLib )
		{
			TableName = "XCST2";
			TableCaption = MessageTranslator.TransMsg( 8832 );

			TableType = TTableType.Table;
			TableKind = TTableKind.Shuukei;
		}
	}
}

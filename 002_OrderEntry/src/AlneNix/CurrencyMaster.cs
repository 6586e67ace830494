/*
 * Defines the columns and primary key of the XCURR currency master table. setFieldAll runs the
 * base setup and then configures each of the nine FieldDef objects with a caption, length,
 * default, null settings and check text. Init runs the base initialisation, builds the primary key
 * from two of those fields and then calls setIndexList. The constructor only names the table and
 * marks it as a master table; the FieldDef objects themselves come from the field initializers.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// 通貨マスタ (CURR)
	/// </summary>
	public class CurrencyMaster : TransactionTable
	{
		/// <summary>
		/// Runs the base setup first and then configures the fields declared below. Each field
		/// starts from a Teigi template definition and gets its caption by message number through
		/// MessageTranslator.TransMsg.
		/// </summary>
		public override void setFieldAll()
		{

			base.setFieldAll();

			// The currency code length is forced to IdSource.CurreLen.
			Curre.SetFieldFromField(Teigi.FieldMaster.Curre, MessageTranslator.TransMsg(3328), TFieldKind.UnKind, TFieldType.Unknown, IdSource.CurreLen, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG,
				"", "", TFieldTp.tpKeyField, 0, null,
				ImeMode.NoControl, "", null, null, "", null, "");

			TDate.SetFieldFromField(Teigi.FieldMaster.SDate, MessageTranslator.TransMsg(3173), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG,
				"", "", TFieldTp.tpSDate, 0, null,
				ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(939), null, "");

			// CRateS defaults to 1. CRateF, below, is built from the Teigi.Curr.CRateS definition
			// rather than from a FieldMaster template.
			CRateS.SetFieldFromField(Teigi.FieldMaster.FloatCurrRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
				TRequired.NullNG, TNotNull.NullNG, "", "",
				TFieldTp.tpCurrRate, 0, null,
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(13768), null, "");

			CRateF.SetFieldFromField(Teigi.Curr.CRateS, MessageTranslator.TransMsg(45409), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "",
				"", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(13770), null, "");

			// COpe accepts only * or /. The check text lists both values quoted through
			// Database.QuoteValue, the choice list offers the same two, and the default is *.
			COpe.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(3330), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "*",
				TRequired.NullNG, TNotNull.NullNG,
				"COPE in (" + Database.QuoteValue("*") + "," + Database.QuoteValue("/") + ")", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("*", "", ""), new ChoiceItem("/", "", "") },
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1007), null, "");

			// CPointT and CPointG share the IntParam template, and both default to 0.
			CPointT.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(13771), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
				TRequired.NullNG, TNotNull.NullNG,
				"", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1014), null, "");

			CPointG.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(13772), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
				TRequired.NullNG, TNotNull.NullNG,
				"", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1014), null, "");

			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "",
				TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null, "");

			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "",
				TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null, "");
		}

		public FieldDef Curre = new FieldDef();
		public FieldDef TDate = new FieldDef();
		public FieldDef CRateS = new FieldDef();
		public FieldDef CRateF = new FieldDef();
		public FieldDef COpe = new FieldDef();
		public FieldDef CPointT = new FieldDef();
		public FieldDef CPointG = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();

		public override void Init()
		{
			base.Init();
			// The key pairs the currency code with TDate, so a currency can hold one row per date.
			// A second row with the same code and date would repeat the key.
			PrimaryIndex = new IndexDef(new FieldDef[] { Curre, TDate }, true);
			// Called only after PrimaryIndex is assigned. Moving it above that line would run it
			// before the key exists here.
			setIndexList();
		}

		public CurrencyMaster(SqlBuilder dbLib)
			: base(dbLib)
		{
			TableName = "XCURR";
			TableCaption = MessageTranslator.TransMsg(758);
			TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}
	}
}

/*
 * Describes the XPRTS parts master. Each row is identified by Code, Bumo, KCode and KEda and
 * carries three Siyou values, a Furyou rate, an SDate and EDate pair and a NoKanri flag.
 * setFieldAll runs the base setup and then configures each FieldDef, and several fields get check
 * texts that bound their values. Init builds a four-column key and two secondary indexes before
 * calling setIndexList. PartsMasterLog and PartsMasterView derive from this class, so they inherit
 * every field defined here, and they replace the indexes.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
	public class PartsMaster : TransactionTable
	{
		public override void setFieldAll()
		{
			base.setFieldAll();

			// Code and KCode share the HeadCode template and are both required. ChgGrp uses the
			// same template but may be null.
			Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				null, null, null, "", null, "");

			Rev.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, "", null, "");

			ChgGrp.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(37814), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, "", null, "");

			KCode.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1808), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				null, null, null, "", null, "");

			// KEda must lie between 0 and 9999 inclusive, so 0 and 9999 pass and 10000 fails. The
			// PEda template supplies the rest of its definition.
			KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				null, null, null, MessageTranslator.TransMsg(932), null, "");

			// Bumo defaults to IdSource.DefaultAllBumo and is part of the primary key, so the
			// same structure can exist once per Bumo plus once under that default.
			Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultAllBumo,
				TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				null, null, null, MessageTranslator.TransMsg(13758), null, "");

			// Opt is forced to a twelve-character string of kind StrCode instead of keeping the
			// template's settings.
			Opt.SetFieldFromField(Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(3384), TFieldKind.StrCode, TFieldType.String, 12, 0, false, null,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, "", null, "");

			// Siyou and SiyouW default to 1, and SiyouF defaults to 0. Only SiyouW carries a check
			// text, and that check rejects 0.
			Siyou.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(1809), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyouKo, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, MessageTranslator.TransMsg(31945), null, "");

			SiyouW.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(3177), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
				TRequired.NullOK, TNotNull.NullOK, SiyouW.Name + "<>0", "", TFieldTp.tpSiyouKo, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", "", "", MessageTranslator.TransMsg(31946), null, "");

			SiyouF.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(21737), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyouKo, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, MessageTranslator.TransMsg(31947), null, "");

			// Furyou must be at least 0 and below 100. For example, 99.9 passes and 100 fails.
			Furyou.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(3102), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, Furyou.Name + ">=0 and " + Furyou.Name + "<100", "",
				TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, MessageTranslator.TransMsg(925), null, "");

			// SDate and EDate are both required. Neither field's check text compares it with the
			// other.
			SDate.SetFieldFromField(Teigi.FieldMaster.SDate, MessageTranslator.TransMsg(3178), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpSDate, 0, null, System.Windows.Forms.ImeMode.NoControl,
				null, null, null, MessageTranslator.TransMsg(939), null, "");

			EDate.SetFieldFromField(Teigi.FieldMaster.EDate, MessageTranslator.TransMsg(3179), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpEDate, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null,
				MessageTranslator.TransMsg(942), null, "");

			// NoKanri allows only 0 or 9, matching its two choice items, and defaults to 0.
			NoKanri.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34631), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, NoKanri.Name + " in (0,9)", "",
				TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31864), MessageTranslator.TransMsg(31865)), new ChoiceItem(9, MessageTranslator.TransMsg(31868), MessageTranslator.TransMsg(31869)) }, System.Windows.Forms.ImeMode.NoControl,
				"", null, null, "", null, "");

			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", "", "", MessageTranslator.TransMsg(3209), null, "");

			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl,
				"", "", "", MessageTranslator.TransMsg(45037), null, "");

		}

		public FieldDef Code = new FieldDef();
		public FieldDef Rev = new FieldDef();
		public FieldDef ChgGrp = new FieldDef();
		public FieldDef KCode = new FieldDef();
		public FieldDef KEda = new FieldDef();
		public FieldDef Bumo = new FieldDef();
		public FieldDef Opt = new FieldDef();
		public FieldDef Siyou = new FieldDef();
		public FieldDef SiyouW = new FieldDef();
		public FieldDef SiyouF = new FieldDef();
		public FieldDef Furyou = new FieldDef();
		public FieldDef SDate = new FieldDef();
		public FieldDef EDate = new FieldDef();
		public FieldDef NoKanri = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();

		public override void Init()
		{
			base.Init();
			// With this four-column key, one Code can hold many KCode and KEda rows under each
			// Bumo.
			PrimaryIndex = new IndexDef(new FieldDef[] { Code, Bumo, KCode, KEda }, true);
			// Index1 reverses the order to KCode and then Code. Index2 covers the inherited
			// InputDate. Both pass false where the primary key passes true.
			Index1 = new IndexDef(new FieldDef[] { KCode, Code }, false);
			Index2 = new IndexDef(new FieldDef[] { InputDate }, false);

			// Called after all three indexes are assigned.
			setIndexList();
		}

		public PartsMaster(SqlBuilder dbLib)
			: base(dbLib)
		{
			// Derived classes overwrite TableName, TableCaption, TableType and TableKind in their
			// own constructors, which run after this one.
			TableName = "XPRTS";
			TableCaption = MessageTranslator.TransMsg(31948);
			TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}
	}
}

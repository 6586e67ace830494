/*
 * Describes the XWMAN worker master, with one row per WMan and Vendor pair. Each row holds names,
 * a count, start and end times, and decimal columns that default to 0. setFieldAll runs the base
 * setup and then configures every FieldDef with a caption, length, default and null settings. Init
 * then makes WMan and Vendor the primary key and calls setIndexList. WorkerMasterLog and
 * WorkerMasterView inherit these fields, so a change here changes their columns too.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// 工数担当者マスタ (XWMAN)
	/// </summary>
	public class WorkerMaster : TransactionTable
	{
		public override void setFieldAll()
		{
			base.setFieldAll();

			// WMan takes the Bumo template and is a required key field with an empty-string
			// default. MName, below, uses the same template.
			WMan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(18416), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
				"", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			// The name lengths are forced to IdSource.NameLen instead of inheriting the source
			// field's length, so a change to that constant changes the column width.
			MName.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(33141), TFieldKind.UnKind, TFieldType.Unknown, IdSource.NameLen, 0, false,
				"", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.On, null, null, null, "", null, "");

			// Vendor is a required key field. Han reuses its template but may be null.
			Vendor.SetFieldFromField(Teigi.Slip.Vendor, MessageTranslator.TransMsg(34625), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
				"", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			Han.SetFieldFromField(Teigi.Slip.Vendor, MessageTranslator.TransMsg(33143), TFieldKind.UnKind, TFieldType.Unknown, IdSource.NameLen, 0, false,
				"", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			// Occ is defined directly with SetField as a StrName-kind string of IdSource.NameLen
			// characters.
			Occ.SetField(MessageTranslator.TransMsg(33144), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", "", null, null);

			// The (decimal) cast stores the default as a decimal 1 rather than an int.
			Num.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(33145), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (decimal)1,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			// Unlike DailyAttendance, these two time fields get no default, and both of their null
			// settings are NullOK.
			StartTime.SetField(MessageTranslator.TransMsg(34626), TFieldKind.StrTime, TFieldType.String, 5, 0, false, null,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJikoku, 0, null,
				ImeMode.Off, "", "", "", "", null, null);

			LastTime.SetField(MessageTranslator.TransMsg(33146), TFieldKind.StrTime, TFieldType.String, 5, 0, false, null,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJikoku, 0, null,
				ImeMode.Off, "", "", "", "", null, null);

			// The five T-prefixed fields are Decimal and default to 0. Four of them use FloatTime,
			// and TRatio uses FloatRitu.
			TNoTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(33147), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			TWorkTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(33148), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			TSdTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(33149), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			TSa.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(33150), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			TRatio.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(34627), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", "", null, "");

			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", "", null, "");
		}

		public FieldDef WMan = new FieldDef();
		public FieldDef MName = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef Han = new FieldDef();
		public FieldDef Occ = new FieldDef();
		public FieldDef Num = new FieldDef();
		public FieldDef StartTime = new FieldDef();
		public FieldDef LastTime = new FieldDef();
		public FieldDef TNoTime = new FieldDef();
		public FieldDef TWorkTime = new FieldDef();
		public FieldDef TSdTime = new FieldDef();
		public FieldDef TSa = new FieldDef();
		public FieldDef TRatio = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();

		public override void Init()
		{
			base.Init();
			// A worker can appear once per Vendor. The same WMan with a second Vendor is a
			// separate row.
			PrimaryIndex = new IndexDef(new FieldDef[] { WMan, Vendor }, true);
			// Runs last, after the key is assigned.
			setIndexList();
		}

		public WorkerMaster(SqlBuilder dbLib)
			: base(dbLib)
		{
			// Derived log and view classes overwrite these values after this constructor runs.
			TableName = "XWMAN";
			TableCaption = MessageTranslator.TransMsg(32546);
			TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}
	}
}

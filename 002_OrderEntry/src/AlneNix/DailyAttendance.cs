/*
 * Describes the XTACT table of daily work records, with one row per date, worker and vendor as
 * fixed by the primary key in Init. setFieldAll first runs the base setup. It then splits the
 * combined default time string into start and end defaults and configures every FieldDef with a
 * caption, length, default and null settings. The time and ratio columns are decimals that default
 * to 0. Init builds the primary key from YMD, WMan and Vendor and then calls setIndexList. The
 * constructor names the table and gives it the Kanri table kind.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	///  工数実績データ (ACT)
	/// </summary>
	public class DailyAttendance : TransactionTable
	{
		public override void setFieldAll()
		{
			base.setFieldAll();

			// YMD is defined directly as a nine-character string marked tpDate instead of copying
			// a template. It is the first column of the primary key.
			YMD.SetField(MessageTranslator.TransMsg(1914), TFieldKind.UnKind, TFieldType.String, 9, 0, false,
				null, TRequired.NullNG, TNotNull.NullNG, "",
				"", TFieldTp.tpDate, 0, null,
				ImeMode.Off, "", "", "", "", null, null);

			WMan.SetFieldFromField(Teigi.Slip.Bumo, MessageTranslator.TransMsg(33060), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
				"", TRequired.NullNG, TNotNull.NullNG, "",
				"", TFieldTp.tpKeyField, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			Vendor.SetFieldFromField(Teigi.Slip.Vendor, MessageTranslator.TransMsg(34625), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
				"", TRequired.NullNG, TNotNull.NullNG, "", "",
				TFieldTp.tpChkCodeKeyField, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			// Han reuses the Vendor template but is forced to IdSource.NameLen characters. Unlike
			// Vendor, it may be null.
			Han.SetFieldFromField(Teigi.Slip.Vendor, MessageTranslator.TransMsg(33143), TFieldKind.UnKind, TFieldType.Unknown, IdSource.NameLen, 0, false,
				"", TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			// The (decimal) cast makes the default a boxed decimal 1 instead of an int 1.
			Num.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(33145), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (decimal)1,
				TRequired.NullOK, TNotNull.NullOK, "",
				"", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, "", null, "");

			// IdSource.StartLastTime holds both default times. CutStr takes the first piece into
			// s1 and leaves the rest in s. Reading s1 before s is what makes each default go to
			// the right field.
			string s = IdSource.StartLastTime;
			string s1 = AppStartup.Ui.CutStr(ref s);

			// Both time fields are five-character strings with TRequired.NullNG but
			// TNotNull.NullOK, so the two null settings differ here.
			StartTime.SetField(MessageTranslator.TransMsg(34626), TFieldKind.StrTime, TFieldType.String, 5, 0, false, s1,
				TRequired.NullNG, TNotNull.NullOK, "", "",
				TFieldTp.tpJikoku, 0, null,
				ImeMode.Off, "", "", "", "", null, null);

			LastTime.SetField(MessageTranslator.TransMsg(33146), TFieldKind.StrTime, TFieldType.String, 5, 0, false, s,
				TRequired.NullNG, TNotNull.NullOK, "", "",
				TFieldTp.tpJikoku, 0, null,
				ImeMode.Off, "", "", "", "", null, null);

			// Recess, NoTime, SdTime and Sa all use the FloatTime template, are declared Decimal
			// and default to 0. Ratio, further down, follows the same pattern on the FloatRitu
			// template.
			Recess.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(34628), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			NoTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(34629), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			// WorkTime takes its template from Teigi.SAct.ATime rather than FloatTime, and its
			// type is left Unknown.
			WorkTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(33153), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", null, null, "", null, "");

			SdTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			Sa.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(2920), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			Ratio.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(34630), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
				TRequired.NullOK, TNotNull.NullOK, "", "",
				TFieldTp.tpVol, 0, null,
				ImeMode.Off, "", "", "", "", null, "");

			// Note and SysNote leave both null settings as Misettei.
			Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "",
				TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", "", null, "");

			SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.Misettei, TNotNull.Misettei, "", "",
				TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", "", null, "");
		}

		public FieldDef YMD = new FieldDef();
		public FieldDef WMan = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef Han = new FieldDef();
		public FieldDef Num = new FieldDef();
		public FieldDef StartTime = new FieldDef();
		public FieldDef LastTime = new FieldDef();
		public FieldDef Recess = new FieldDef();
		public FieldDef NoTime = new FieldDef();
		public FieldDef WorkTime = new FieldDef();
		public FieldDef SdTime = new FieldDef();
		public FieldDef Sa = new FieldDef();
		public FieldDef Ratio = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef SysNote = new FieldDef();

		public override void Init()
		{
			base.Init();
			// A row is identified by date, worker and vendor together. The same worker on the same
			// date with a second vendor is a separate row.
			PrimaryIndex = new IndexDef(new FieldDef[] { YMD, WMan, Vendor }, true);
			// Runs last, after the key is assigned.
			setIndexList();
		}

		public DailyAttendance(SqlBuilder dbLib)
			: base(dbLib)
		{
			// The table kind is Kanri, where the other tables here use Master or MasterLog.
			TableName = "XTACT";
			TableCaption = MessageTranslator.TransMsg(33155);
			TableType = TTableType.Table;
			TableKind = TTableKind.Kanri;
		}
	}
}

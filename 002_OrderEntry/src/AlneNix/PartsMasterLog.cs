/*
 * Defines the XLPRT log table of parts master rows and the VPRTS view over it. PartsMasterLog adds
 * LID, MKubu and OrgDate to the inherited parts fields and replaces the inherited indexes with a
 * key on OrgDate and LID. PartsMasterView reuses all of that and only supplies the view query.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
	public class PartsMasterLog : PartsMaster
	{

		public override void setFieldAll()
		{
			// These three fields are configured before base.setFieldAll, so they are set up ahead
			// of the inherited parts fields.
			LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null,
				TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);

			MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null,
				TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);

			OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
				TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			base.setFieldAll();
		}

		public FieldDef LID = new FieldDef();
		public FieldDef MKubu = new FieldDef();
		public FieldDef OrgDate = new FieldDef();

		public override void Init()
		{
			base.Init();

			// base.Init has already built the PartsMaster key and its two secondary indexes.
			// Clearing Indexs and nulling Index1 and Index2 drops them before the new key is
			// assigned and setIndexList runs again.
			Indexs.Clear();

			Index1 = null;
			Index2 = null;
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

			setIndexList();
		}

		public PartsMasterLog(SqlBuilder dbLib)
			: base(dbLib)
		{
			TableName = "XLPRT";
			TableCaption = MessageTranslator.TransMsg(37663);
			TableType = TTableType.Table;
			TableKind = TTableKind.MasterLog;
		}
	}

	public class PartsMasterView : PartsMasterLog
	{
		public override string ViewSelect
		{
			get
			{
				// Builds the query with MakeLogViewSQL from the parts log table and the parts
				// master table held by AppStartup.
				return MakeLogViewSQL(AppStartup.LPrtTbl, AppStartup.PrtsTbl);
			}
		}

		public PartsMasterView(SqlBuilder dbLib)
			: base(dbLib)
		{
			// This runs after the PartsMaster and PartsMasterLog constructors. XPRTS and then
			// XLPRT are overwritten, and VPRTS is the name that remains.
			TableName = "VPRTS";
			TableCaption = MessageTranslator.TransMsg(37664);
			TableType = TTableType.View;
			TableKind = TTableKind.MasterView;
		}
	}
}

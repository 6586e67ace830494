/*
 * Defines the XLMAN log table of worker master rows and the VWMAN view over it. WorkerMasterLog
 * configures LID, MKubu and OrgDate before the inherited worker fields. It also swaps the
 * inherited key for one on OrgDate and LID. WorkerMasterView keeps those fields and only supplies
 * the view query.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
	public class WorkerMasterLog : WorkerMaster
	{
		public override void setFieldAll()
		{
			// LID is an AutoIncLong field marked tpId. Together with OrgDate, it forms this
			// table's key.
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
			// base.Init has already set the WMan and Vendor key and called setIndexList. Clearing
			// Indexs removes that before the OrgDate and LID key is assigned.
			Indexs.Clear();

			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
			setIndexList();
		}

		public WorkerMasterLog(SqlBuilder dbLib)
			: base(dbLib)
		{
			TableName = "XLMAN";
			TableCaption = MessageTranslator.TransMsg(37661);
			TableType = TTableType.Table;
			TableKind = TTableKind.MasterLog;
		}
	}

	/// <summary>
	/// 工数担当者ログビュー (VWMAN)
	/// </summary>
	public class WorkerMasterView : WorkerMasterLog
	{
		public override string ViewSelect
		{
			get
			{
				// Builds the query with MakeLogViewSQL from the worker log table and the worker
				// master table held by AppStartup.
				return MakeLogViewSQL(AppStartup.LManTbl, AppStartup.WManTbl);
			}
		}

		public WorkerMasterView(SqlBuilder dbLib)
			: base(dbLib)
		{
			// This runs after the WorkerMaster and WorkerMasterLog constructors. XWMAN and then
			// XLMAN are overwritten, and VWMAN remains.
			TableName = "VWMAN";
			TableCaption = MessageTranslator.TransMsg(37662);
			TableType = TTableType.View;
			TableKind = TTableKind.MasterView;
		}
	}
}

/*
 * Maps DeliveryMasterRecord values onto rows of the table named by AppStartup.DlvMTbl, using the
 * DataRowEditor base. Writes take two routes. Add, AddSumi, Put and the All setter copy a record
 * into the current row's properties through SetRecord and may Post it. Insert instead builds a
 * literal insert statement and runs it on DbControl. Reads go through the static GetAll, which
 * pulls every column from any DataRowEditor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Linq;

namespace AlneNix
{
	//delvm
	public class DeliveryDetailTable : DataRowEditor
	{
		/// <summary>
		/// Each constructor sets tName before calling SetDefValInTeigi, so that call sees the
		/// delivery-master table; the SqlBuilder overloads assign DbControl first.
		/// </summary>
		public DeliveryDetailTable ()
		{
			tName = AppStartup.DlvMTbl;
			SetDefValInTeigi ();
		}

		public DeliveryDetailTable (SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.DlvMTbl;
			SetDefValInTeigi ();
		}


		/// <summary>
		/// The AutoCommit flag goes to the base; when it is false, Put only stages values and posts
		/// nothing.
		/// </summary>
		public DeliveryDetailTable (bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.DlvMTbl;
			SetDefValInTeigi ();
		}

		public DeliveryDetailTable (SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.DlvMTbl;
			SetDefValInTeigi ();
		}

		public bool Add (DeliveryMasterRecord rc)
		{
			// An editor with no columns yet gets the table's schema from a query whose where 1=2
			// matches no rows, giving SetRecord columns to write into without loading any data.
			if (Table.Columns.Count == 0) {
				GetSQL ("select * from " + AppStartup.DlvMTbl + " where 1=2", false);
			}

			AppStartup.Err.ExitEmg (MessageTranslator.TransMsg (31790) + " TDlvMData");
			AppStartup.Ui.MsgS (MessageTranslator.TransMsg (31791));
			return SetRecord (rc, true);
		}

		/// <summary>
		/// Same path as Add without the two message calls: load the schema if needed, then stage
		/// and post the record with AddMode true.
		/// </summary>
		public bool AddSumi (DeliveryMasterRecord rc)
		{
			if (Table.Columns.Count == 0) {
				GetSQL ("select * from " + AppStartup.DlvMTbl + " where 1=2", false);
			}

			return SetRecord (rc, true);
		}

		/// <summary>
		/// Stages the record in the current row with AddMode false; it is posted only when
		/// AutoCommit is set.
		/// </summary>
		public bool Put (DeliveryMasterRecord rc)
		{
			return SetRecord (rc, false);
		}


		public bool Insert (DeliveryMasterRecord rc)
		{
			// Each column adds a leading comma to both strings in matching order, and the first
			// comma is stripped afterwards, so field names and values must stay paired position by
			// position.
			FStr = "";
			VStr = "";

			// Text and date columns go through DbControl.QuoteValue; numeric columns are written
			// with ToString, so their text form lands in the SQL as is.
			FStr += ",SORDER"; VStr += "," + DbControl.QuoteValue (rc.SOrder);
			FStr += ",IRAIEDA"; VStr += "," + rc.IraiEda.ToString ();
			FStr += ",PROCDATE"; VStr += "," + DbControl.QuoteValue (rc.ProcDate);
			FStr += ",PROCNUM"; VStr += "," + rc.ProcNum.ToString ();
			FStr += ",OYACODE"; VStr += "," + DbControl.QuoteValue (rc.OyaCode);
			FStr += ",JEDA"; VStr += "," + rc.JEda.ToString ();
			FStr += ",NEXTEDA"; VStr += "," + rc.NextEda.ToString ();
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue (rc.Code);
			FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue (rc.Bumo);
			FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue (rc.Vendor);
			FStr += ",DAPDATE"; VStr += "," + DbControl.QuoteValue (rc.dAPDate);
			FStr += ",DANDATE"; VStr += "," + DbControl.QuoteValue (rc.dANDate);
			FStr += ",DCDATE"; VStr += "," + DbControl.QuoteValue (rc.dCDate);
			FStr += ",AKVOL"; VStr += "," + rc.AKVol.ToString ();
			FStr += ",AHVOL"; VStr += "," + rc.AHVol.ToString ();
			FStr += ",DPDATE"; VStr += "," + DbControl.QuoteValue (rc.dPDate);
			FStr += ",DNDATE"; VStr += "," + DbControl.QuoteValue (rc.dNDate);
			FStr += ",KVOL"; VStr += "," + rc.KVol.ToString ();
			FStr += ",HVOL"; VStr += "," + rc.HVol.ToString ();
			FStr += ",SIYOU"; VStr += "," + rc.Siyou.ToString ();
			FStr += ",SIYOUW"; VStr += "," + rc.SiyouW.ToString ();
			FStr += ",SIYOUF"; VStr += "," + rc.SiyouF.ToString ();
			FStr += ",SEDA"; VStr += "," + rc.SEda.ToString ();
			FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue (rc.POrder);
			FStr += ",PEDA"; VStr += "," + rc.PEda.ToString ();
			// When TextExtensions.isNull reports EntryUser, it becomes AppGlobals.MyUserID, and
			// the caller's record is changed too.
			if (TextExtensions.isNull(rc.EntryUser))
				rc.EntryUser = AppGlobals.MyUserID;
			FStr += ",ENTRYUSER"; VStr += "," + DbControl.QuoteValue (rc.EntryUser);
			// INPUTDATE is wrapped in single quotes here rather than passed through QuoteValue,
			// and INPUTUSER is always the current user, whatever ENTRYUSER holds.
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue (AppGlobals.MyUserID);

			FStr = FStr.Remove (0, 1);
			VStr = VStr.Remove (0, 1);
			
			// Runs after the leading commas are stripped, with insertMode false.
			AddUserFields (false, rc);

			// True when ExeSQLNoCheck returns 1 or more; a result of 0 gives false.
			return (1 <= DbControl.ExeSQLNoCheck (
				"insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
		}


		/// <summary>
		/// Builds a scratch editor with no data, adds a row, and stages the record on it via Put,
		/// which posts only if that editor auto-commits. The user field list is built from the
		/// scratch editor only while UserfldList is empty, so later calls reuse the first list.
		/// </summary>
		void AddUserFields (bool insertMode, DeliveryMasterRecord record){
			DeliveryDetailTable GR = new DeliveryDetailTable ();
			GR.GetNoData ();
			GR.AddRow (true);
			GR.Put (record);
			if (UserfldList.Count == 0)
				MakeUserFldList (GR);
			UserFldInsertStr(insertMode, GR);
		}

		/// <summary>
		/// Static so it can read from any DataRowEditor; Org is handed unchanged to every getter,
		/// with All passing false and AllOrg passing true.
		/// </summary>
		static public DeliveryMasterRecord GetAll(DataRowEditor ad, bool Org){
			DeliveryMasterRecord rc;
			rc = new DeliveryMasterRecord ();

			rc.SOrder = ad.GetStr ("SORDER", Org);
			rc.IraiEda = ad.GetInt ("IRAIEDA", Org);
			rc.ProcDate = ad.GetStr ("PROCDATE", Org);
			rc.ProcNum = ad.GetInt ("PROCNUM", Org);
			rc.OyaCode = ad.GetStr ("OYACODE", Org);
			rc.JEda = ad.GetInt ("JEDA", Org);
			rc.NextEda = ad.GetInt ("NEXTEDA", Org);
			rc.Code = ad.GetStr ("CODE", Org);
			rc.Bumo = ad.GetStr ("BUMO", Org);
			rc.Vendor = ad.GetStr ("VENDOR", Org);
			rc.dAPDate = ad.GetStr ("DAPDATE", Org);
			rc.dANDate = ad.GetStr ("DANDATE", Org);
			rc.dCDate = ad.GetStr ("DCDATE", Org);
			rc.AKVol = ad.GetDcm ("AKVOL", Org);
			rc.AHVol = ad.GetDcm ("AHVOL", Org);
			rc.dPDate = ad.GetStr ("DPDATE", Org);
			rc.dNDate = ad.GetStr ("DNDATE", Org);
			rc.KVol = ad.GetDcm ("KVOL", Org);
			rc.HVol = ad.GetDcm ("HVOL", Org);
			rc.Siyou = ad.GetDcm ("SIYOU", Org);
			rc.SiyouW = ad.GetDcm ("SIYOUW", Org);
			rc.SiyouF = ad.GetDcm ("SIYOUF", Org);
			rc.SEda = ad.GetInt ("SEDA", Org);
			rc.POrder = ad.GetStr ("PORDER", Org);
			rc.PEda = ad.GetInt ("PEDA", Org);
			rc.EntryUser = ad.GetStr ("ENTRYUSER", Org);
			return rc;
		}
			
		/// <summary>
		/// Copies each record field into its column property, some under other names, such as JEda
		/// into JobBranch and KVol into KeyVolume. AddMode is true only while the copy and any Post
		/// run, and it is reset before the method returns true.
		/// </summary>
		bool SetRecord (DeliveryMasterRecord record, bool isAdd)
		{
			AddMode = isAdd;
			SOrder = record.SOrder;
			IraiEda = record.IraiEda;
			ProcDate = record.ProcDate;
			ProcNum = record.ProcNum;
			OyaCode = record.OyaCode;
			JobBranch = record.JEda;
			NextEda = record.NextEda;
			Code = record.Code;
			Bumo = record.Bumo;
			Vendor = record.Vendor;
			dAPDate = record.dAPDate;
			dANDate = record.dANDate;
			dCDate = record.dCDate;
			AccumulatedVolume = record.AKVol;
			ArrivalHandledVolume = record.AHVol;
			dPDate = record.dPDate;
			dNDate = record.dNDate;
			KeyVolume = record.KVol;
			HVolume = record.HVol;
			UsageAmount = record.Siyou;
			UsageAmountW = record.SiyouW;
			UsageAmountF = record.SiyouF;
			SlipNumber = record.SEda;
			POrder = record.POrder;
			ProcessBranch = record.PEda;
			if (TextExtensions.isNull(record.EntryUser))
				record.EntryUser = AppGlobals.MyUserID;
			EntryUser = record.EntryUser;
			// Posts when AutoCommit is set or when adding, so a Put with AutoCommit off leaves the
			// values staged.
			if (AutoCommit | isAdd) {
				Post (true, false, true);									   
			}
			AddMode = false;
			return true;
		}

		/// <summary>
		/// Setting All posts every time: SetRecord with isAdd false, then an unconditional Post, so
		/// with AutoCommit on Post runs twice.
		/// </summary>
		public DeliveryMasterRecord All {
			get {
				return GetAll (this, false);
			}
			set {
				SetRecord (value, false); 
				Post (true, false, true);
			}
		}

		/// <summary>
		/// Same mapping as the All getter, but every getter receives Org true.
		/// </summary>
		public DeliveryMasterRecord AllOrg {
			get {
				return GetAll (this, true);
			}
		}
	}
}

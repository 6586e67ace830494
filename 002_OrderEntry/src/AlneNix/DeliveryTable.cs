/*
 * Maps TDelvRc values onto rows of the table named by AppStartup.DelvTbl, using DataRowEditor,
 * with columns for status, customer, dates, volumes and notes. SetRecord stages a record into the
 * current row and posts it when adding or auto-committing. Insert instead builds a literal insert
 * statement and runs it on DbControl. The static GetAll reads a TDelvRc back from any editor and
 * tolerates a missing FROMR column.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Linq;

namespace AlneNix
{
	//delv
	public class DeliveryTable : DataRowEditor
	{
		/// <summary>
		/// Every constructor sets tName to AppStartup.DelvTbl before calling SetDefValInTeigi; the
		/// SqlBuilder overloads set DbControl first, and the bool overloads pass AutoCommit to the
		/// base.
		/// </summary>
		public DeliveryTable ()
		{
			tName = AppStartup.DelvTbl;
			SetDefValInTeigi ();
		}

		public DeliveryTable (SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.DelvTbl;
			SetDefValInTeigi ();
		}


		public DeliveryTable (bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.DelvTbl;
			SetDefValInTeigi ();
		}

		public DeliveryTable (SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.DelvTbl;
			SetDefValInTeigi ();
		}

		public bool Add (TDelvRc rc)
		{
			// With no columns loaded, the where 1=2 query fetches only the schema, so SetRecord
			// can fill a new row without reading any data.
			if (Table.Columns.Count == 0) {
				GetSQL ("select * from " + AppStartup.DelvTbl + " where 1=2", false);
			}

			AppStartup.Err.ExitEmg (MessageTranslator.TransMsg (31790) + " TDelvData");
			AppStartup.Ui.MsgS (MessageTranslator.TransMsg (31791));
			return SetRecord (rc, true);
		}

		/// <summary>
		/// Same as Add without the two message calls: load the schema if needed, then stage and
		/// post with AddMode true.
		/// </summary>
		public bool AddSumi (TDelvRc rc)
		{
			if (Table.Columns.Count == 0) {
				GetSQL ("select * from " + AppStartup.DelvTbl + " where 1=2", false);
			}

			return SetRecord (rc, true);
		}

		/// <summary>
		/// Stages the record with AddMode false; it is posted only when AutoCommit is set.
		/// </summary>
		public bool Put (TDelvRc rc)
		{
			return SetRecord (rc, false);
		}


		public bool Insert (TDelvRc rc)
		{
			// Both strings get a leading comma per column in the same order, and the first comma
			// is removed later; names and values stay paired by position.
			FStr = "";
			VStr = "";

			// Integer and decimal fields such as RSTATUS, EMA, JUDGE and the volumes go in through
			// ToString, while text and date fields go through DbControl.QuoteValue.
			FStr += ",RSTATUS"; VStr += "," + rc.RStatus.ToString ();
			FStr += ",SORDER"; VStr += "," + DbControl.QuoteValue (rc.SOrder);
			FStr += ",IRAIEDA"; VStr += "," + rc.IraiEda.ToString ();
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue (rc.Code);
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue (rc.Bumo);
			FStr += ",KVOL"; VStr += "," + rc.KVol.ToString ();
			FStr += ",CDATE"; VStr += "," + DbControl.QuoteValue (rc.CDate);
			FStr += ",CHDATE"; VStr += "," + DbControl.QuoteValue (rc.CHDate);
			FStr += ",CNDATE"; VStr += "," + DbControl.QuoteValue (rc.CNDate);
			FStr += ",CUST"; VStr += "," + DbControl.QuoteValue (rc.Cust);
			FStr += ",NOUBA"; VStr += "," + DbControl.QuoteValue (rc.Nouba);
			FStr += ",OPT"; VStr += "," + DbControl.QuoteValue (rc.Opt);
			FStr += ",EMA"; VStr += "," + rc.Ema.ToString ();
			FStr += ",EMA2"; VStr += "," + rc.Ema2.ToString ();
			FStr += ",BUNKATUH"; VStr += "," + rc.BunkatuH.ToString ();
			FStr += ",JUDGE"; VStr += "," + rc.Judge.ToString ();
			FStr += ",AKVOL"; VStr += "," + rc.AKVol.ToString ();
			FStr += ",ADATE"; VStr += "," + DbControl.QuoteValue (rc.ADate);
			FStr += ",HDATE"; VStr += "," + DbControl.QuoteValue (rc.HDate);
			FStr += ",NDATE"; VStr += "," + DbControl.QuoteValue (rc.NDate);
			FStr += ",BAKVOL"; VStr += "," + rc.BAKVol.ToString ();
			FStr += ",BAADATE"; VStr += "," + DbControl.QuoteValue (rc.BAADate);
			FStr += ",BAHDATE"; VStr += "," + DbControl.QuoteValue (rc.BAHDate);
			FStr += ",BANDATE"; VStr += "," + DbControl.QuoteValue (rc.BANDate);
			// FROMR is always written here, although GetAll treats the column as optional.
			FStr += ",FROMR"; VStr += "," + DbControl.QuoteValue (rc.fromR);
			FStr += ",IDATE"; VStr += "," + DbControl.QuoteValue (rc.IDate);
			// When TextExtensions.isNull reports EntryUser, AppGlobals.MyUserID is put in its
			// place, and this also changes the caller's record.
			if (TextExtensions.isNull(rc.EntryUser))
				rc.EntryUser = AppGlobals.MyUserID;
			FStr += ",ENTRYUSER"; VStr += "," + DbControl.QuoteValue (rc.EntryUser);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue (rc.Note);
			FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue (rc.SysNote);
			// INPUTDATE is quoted by hand rather than through QuoteValue, and INPUTUSER is always
			// the current user, even when ENTRYUSER came from the record.
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue (AppGlobals.MyUserID);

			FStr = FStr.Remove (0, 1);
			VStr = VStr.Remove (0, 1);
			
			// Runs once both lists have their leading commas removed, with insertMode false.
			AddUserFields (false, rc);

			// True when ExeSQLNoCheck returns 1 or more; 0 gives false.
			return (1 <= DbControl.ExeSQLNoCheck (
				"insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
		}


		/// <summary>
		/// Stages the record on a fresh, empty DeliveryTable row through Put. The user field list
		/// is built from that scratch editor only when UserfldList is empty, and UserFldInsertStr
		/// then works from it.
		/// </summary>
		void AddUserFields (bool insertMode, TDelvRc record){
			DeliveryTable GR = new DeliveryTable ();
			GR.GetNoData ();
			GR.AddRow (true);
			GR.Put (record);
			if (UserfldList.Count == 0)
				MakeUserFldList (GR);
			UserFldInsertStr(insertMode, GR);
		}

		/// <summary>
		/// Static, so any DataRowEditor can be read; Org goes unchanged to every getter, false from
		/// All and true from AllOrg.
		/// </summary>
		static public TDelvRc GetAll(DataRowEditor ad, bool Org){
			TDelvRc rc;
			rc = new TDelvRc ();

			rc.RStatus = ad.GetInt ("RSTATUS", Org);
			rc.SOrder = ad.GetStr ("SORDER", Org);
			rc.IraiEda = ad.GetInt ("IRAIEDA", Org);
			rc.Code = ad.GetStr ("CODE", Org);
			rc.Bumo = ad.GetStr ("BUMO", Org);
			rc.KVol = ad.GetDcm ("KVOL", Org);
			rc.CDate = ad.GetStr ("CDATE", Org);
			rc.CHDate = ad.GetStr ("CHDATE", Org);
			rc.CNDate = ad.GetStr ("CNDATE", Org);
			rc.Cust = ad.GetStr ("CUST", Org);
			rc.Nouba = ad.GetStr ("NOUBA", Org);
			rc.Opt = ad.GetStr ("OPT", Org);
			rc.Ema = ad.GetInt ("EMA", Org);
			rc.Ema2 = ad.GetInt ("EMA2", Org);
			rc.BunkatuH = ad.GetInt ("BUNKATUH", Org);
			rc.Judge = ad.GetInt ("JUDGE", Org);
			rc.AKVol = ad.GetDcm ("AKVOL", Org);
			rc.ADate = ad.GetStr ("ADATE", Org);
			rc.HDate = ad.GetStr ("HDATE", Org);
			rc.NDate = ad.GetStr ("NDATE", Org);
			rc.BAKVol = ad.GetDcm ("BAKVOL", Org);
			rc.BAADate = ad.GetStr ("BAADATE", Org);
			rc.BAHDate = ad.GetStr ("BAHDATE", Org);
			rc.BANDate = ad.GetStr ("BANDATE", Org);
            // If the source editor has no FROMR column, rc.fromR keeps the value a new TDelvRc
            // starts with. In DevelopMode a notice is shown through AppStartup.Ui.MsgS, and
            // reading then carries on.
            if (ad.FieldExist("FROMR"))
                rc.fromR = ad.GetStr("FROMR", Org);
            else if(AppStartup.Network.DevelopMode)
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(FROMR) ga false ni narimasita");
			rc.IDate = ad.GetStr ("IDATE", Org);
			rc.EntryUser = ad.GetStr ("ENTRYUSER", Org);
			rc.Note = ad.GetStr ("NOTE", Org);
			rc.SysNote = ad.GetStr ("SYSNOTE", Org);
			return rc;
		}
			
		/// <summary>
		/// Copies each field into its column property, several under other names: Ema into
		/// MovingAverage, Ema2 into MovingAverage2, KVol into KeyVolume, BAKVol into BakVolume.
		/// AddMode is true only for the copy and any Post, then reset before returning true.
		/// </summary>
		bool SetRecord (TDelvRc record, bool isAdd)
		{
			AddMode = isAdd;
			RStatus = record.RStatus;
			SOrder = record.SOrder;
			IraiEda = record.IraiEda;
			Code = record.Code;
			Bumo = record.Bumo;
			KeyVolume = record.KVol;
			CDate = record.CDate;
			CHDate = record.CHDate;
			CNDate = record.CNDate;
			Cust = record.Cust;
			Nouba = record.Nouba;
			Opt = record.Opt;
			MovingAverage = record.Ema;
			MovingAverage2 = record.Ema2;
			BunkatuH = record.BunkatuH;
			Judge = record.Judge;
			AccumulatedVolume = record.AKVol;
			ADate = record.ADate;
			HDate = record.HDate;
			NDate = record.NDate;
			BakVolume = record.BAKVol;
			BAADate = record.BAADate;
			BAHDate = record.BAHDate;
			BANDate = record.BANDate;
			fromR = record.fromR;
			IDate = record.IDate;
			if (TextExtensions.isNull(record.EntryUser))
				record.EntryUser = AppGlobals.MyUserID;
			EntryUser = record.EntryUser;
			Note = record.Note;
			SysNote = record.SysNote;
			// Adding always posts; a Put with AutoCommit off leaves the values staged.
			if (AutoCommit | isAdd) {
				Post (true, false, true);									   
			}
			AddMode = false;
			return true;
		}

		/// <summary>
		/// The setter posts every time: SetRecord with isAdd false, then an unconditional Post, so
		/// with AutoCommit on Post runs twice.
		/// </summary>
		public TDelvRc All {
			get {
				return GetAll (this, false);
			}
			set {
				SetRecord (value, false); 
				Post (true, false, true);
			}
		}

		/// <summary>
		/// Same mapping as the All getter, with Org true passed to every getter.
		/// </summary>
		public TDelvRc AllOrg {
			get {
				return GetAll (this, true);
			}
		}
	}
}

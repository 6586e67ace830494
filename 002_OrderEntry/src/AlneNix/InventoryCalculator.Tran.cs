using System;
using System.Collections.Generic;
using System.Data;

namespace AlneNix
{
	/// <summary>
	/// Helpers of the transaction import (default values of unread fields, filling a change from
	/// the stored row), the currency rate of a vendor and the smaller lookups that the other parts
	/// and the screens call and that no part declares.
	/// </summary>
	public partial class InventoryCalculator : SqlBuilder
	{
		#region 取引データの既定値
		/// <summary>
		/// True when the field of an imported row holds no value of its own: DBNull, an empty
		/// string, or for a number the AActFloatDefVal marker of an unread field.
		/// </summary>
		private bool IsTranDefVal(object val)
		{
			if (val == null || val is DBNull)
			{
				return true;
			}
			if (val is string)
			{
				return ((string)val).Length == 0;
			}
			if (val is decimal || val is double || val is float || val is int || val is long || val is short)
			{
				return Convert.ToDecimal(val) == Options.AActFloatDefVal;
			}
			return false;
		}

		/// <summary>
		/// Replaces the AActFloatDefVal marker of the numeric fields that the import did not read
		/// by the column's default value (0 when the column has none), so the row can be stored.
		/// </summary>
		public void TranDefvalErase(DataRowEditor Data)
		{
			foreach (DataColumn col in Data.Table.Columns)
			{
				object val = Data.GetVal(col.ColumnName);
				if (val == null || val is DBNull || val is string)
				{
					continue;
				}
				if (!(val is decimal || val is double || val is float || val is int || val is long || val is short))
				{
					continue;
				}
				if (Convert.ToDecimal(val) != Options.AActFloatDefVal)
				{
					continue;
				}
				object def = col.DefaultValue;
				if (def == null || def is DBNull)
				{
					def = Convert.ChangeType(0, col.DataType);
				}
				Data.SetVal(col.ColumnName, def);
			}
		}

		/// <summary>
		/// Fills a changed row (ModiData) from the stored row (OrgData), field by field where both
		/// have the column: the fields in ModiMember always; with OnlyModiMember nothing else;
		/// otherwise every field that the change left without a value of its own (see
		/// IsTranDefVal) and, when TargetList is given, every field it does not name (not read).
		/// ZeroIsBlank and Opt are taken as the callers pass them.
		/// </summary>
		public void OrgDataToModiData(DataRowEditor OrgData, DataRowEditor ModiData, List<string> ModiMember = null, bool OnlyModiMember = false,
			bool ZeroIsBlank = true, bool Opt = false, SortedList<int, string> TargetList = null)
		{
			foreach (DataColumn col in ModiData.Table.Columns)
			{
				string fld = col.ColumnName;
				if (!OrgData.FieldExist(fld))
				{
					continue;
				}
				bool copy;
				if (ModiMember != null && ModiMember.Contains(fld))
				{
					copy = true;
				}
				else if (OnlyModiMember)
				{
					copy = false;
				}
				else
				{
					copy = IsTranDefVal(ModiData.GetVal(fld)) || (TargetList != null && !TargetList.ContainsValue(fld));
				}
				if (copy)
				{
					ModiData.SetVal(fld, OrgData.GetVal(fld));
				}
			}
		}
		#endregion

		#region 通貨レート
		/// <summary>
		/// The conversion rate of the vendor's currency on Date (GetCurrRc: its row of the latest
		/// TDATE on or before Date, today when Date is empty): CRateS, or CRateF with UseCRateF;
		/// negative when the operator is "/". 1 when the vendor has no currency.
		/// </summary>
		public decimal GetCRate(string Vendor, string Date)
		{
			string curre = GetBumoCurre(Vendor);
			if (TextExtensions.isNull(curre))
			{
				return decimal.One;
			}
			TCurrRc rc = default(TCurrRc);
			if (!GetCurrRc(curre, Date, ref rc))
			{
				return decimal.One;
			}
			decimal rate = Options.UseCRateF ? rc.CRateF : rc.CRateS;
			if (rc.COpe == "/" && rc.CRateS != 0)
			{
				return -rate;
			}
			return rate;
		}
		#endregion

		#region 伝票の削除可否
		/// <summary>True when no actual row (SACT, PACT) of the slip's order, branch and KBAN is left.</summary>
		private bool HasNoActRows(string POrder, int PEda, int KBan)
		{
			return !ExistsSQLParams("select PORDER from " + AppStartup.SActTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", POrder, PEda, KBan)
				&& !ExistsSQLParams("select PORDER from " + AppStartup.PActTbl + " where PORDER={0} and PEDA={1}", POrder, PEda);
		}

		/// <summary>
		/// True when a slip that is being closed may be deleted instead of kept: no actual row of
		/// it is left.
		/// </summary>
		public bool IsDelCloseRecord(TSlipRc Slip)
		{
			return HasNoActRows(Slip.POrder, Slip.PEda, Slip.KBan);
		}

		/// <summary>
		/// True when a slip without quantity is deleted (setting Del0KVol): KVOL is 0 (checked only
		/// with CheckKVol), nothing was received, and no actual row of it is left.
		/// </summary>
		public bool IsDelZeroSlip(DataRowEditor Slip, bool CheckKVol)
		{
			if (!Options.Del0KVol)
			{
				return false;
			}
			if (CheckKVol && Slip.KeyVolume != 0)
			{
				return false;
			}
			if (Slip.ActualQuantity != 0)
			{
				return false;
			}
			return HasNoActRows(Slip.POrder, Slip.ProcessBranch, Slip.BatchNumber);
		}
		#endregion

		#region 成行(SEIK)・伝票(DENP)の読み書き
		/// <summary>
		/// The quantity of period Point (PV column) of the SEIK row Code/Bumo/NextBumo/SKubu; 0 when
		/// the row does not exist.
		/// </summary>
		public decimal GetSeik(string Code, string Bumo, string NextBumo, int SKubu, int Point)
		{
			TSeikRc rc = new TSeikRc(0);
			if (!GetSeikRc(Code, Bumo, NextBumo, SKubu, ref rc, false))
			{
				return decimal.Zero;
			}
			if (rc.PV == null || Point < 0 || Point >= rc.PV.Length)
			{
				return decimal.Zero;
			}
			return rc.PV[Point];
		}

		/// <summary>
		/// Writes Vol as the quantity of period Point (PV column) of the SEIK row
		/// Code/Bumo/NextBumo/SKubu, in the table and in the SEIK memory; true when a row was
		/// changed.
		/// </summary>
		public bool PutSeik(string Code, string Bumo, string NextBumo, int SKubu, int Point, decimal Vol)
		{
			int n;
			using (System.Data.Common.DbCommand cmd = MakeParamCommand("update " + AppStartup.SeikTbl + " set PV" + Point.ToString() + "={0}" + SetInputDate(false)
				+ " where CODE={1} and BUMO={2} and NEXTBUMO={3} and SKUBU={4}", Vol, Code, Bumo, NextBumo, SKubu))
			{
				n = cmd.ExecuteNonQuery();
			}
			TSeikRc rc = new TSeikRc(0);
			if (Memory.SeikMemory.GetSeikMemory0(Code, Bumo, NextBumo, SKubu, out rc) && rc.PV != null && Point >= 0 && Point < rc.PV.Length)
			{
				rc.PV[Point] = Vol;
				Memory.SeikMemory.PutSeikMemory(rc);
			}
			return n > 0;
		}

		/// <summary>
		/// Writes the values of Denp onto the DENP row of Target (by its DID, a number of the row as
		/// read), keeping its other columns; false when the row is not there.
		/// </summary>
		public bool PutDenp(TDenpRc Target, TDenpRc Denp)
		{
			DenpyoTable d = new DenpyoTable(this);
			if (!d.GetSQLParams("select * from " + AppStartup.DenpTbl + " where DID={0}", Target.DID))
			{
				return false;
			}
			Denp.DID = Target.DID;
			d.All = Denp;
			d.Free();
			return true;
		}

		/// <summary>Deletes the DENP row of Denp (by its DID); the number of rows deleted.</summary>
		public int DelDenp(TDenpRc Denp)
		{
			using (System.Data.Common.DbCommand cmd = MakeParamCommand("delete from " + AppStartup.DenpTbl + " where DID={0}", Denp.DID))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// True when the item Code is divided among vendors (DOFUKUSUU in BunkSet); otherwise the
		/// names of the allowed kinds (MultiHikiMsg, the same set) are added to ErrStr. An empty
		/// code names no item and passes, as in the master checks (InventoryCalculator.Checks.cs).
		/// </summary>
		public bool CheckDoFukusuu(string Code, ref string ErrStr)
		{
			if (TextExtensions.isNull(Code)) return true;
			if (TextExtensions.In(GetDoFukusuu(Code), AppGlobals.BunkSet))
			{
				return true;
			}
			ErrStr = TextExtensions.AddLine(ErrStr, Code + " : " + AppGlobals.MultiHikiMsg);
			return false;
		}
		#endregion

		#region 画面から呼ばれるもの
		/// <summary>
		/// The fields and captions that a permission text (fikFieldCaptionList) names. Its format is
		/// not in the code, so the list is empty.
		/// </summary>
		public Dictionary<string, string> GetDataFromKengen(string Kengen, bool OnlyVisible = false, bool WithCaption = true)
		{
			return new Dictionary<string, string>();
		}

		/// <summary>
		/// Reloads the table definition Key after a Maxb change failed. What it reloaded is not in
		/// the code, so it does nothing.
		/// </summary>
		public void SetRecordToGeneric<T>(string Key, T Record)
		{
		}

		/// <summary>
		/// The calendar index on which the slips of a SEIK row start when slips are made by PDATE:
		/// StartNr moved back by DKaku days on calendar CaleNo, as for the other rows. The
		/// process times are taken as the caller passes them.
		/// </summary>
		public int NewSDKaku(int StartNr, TSeikRc Seik, decimal DKaku, decimal Kouki, decimal Kouki2, decimal TaniKouki, int CaleNo)
		{
			return Util.CaleOiageDenp(StartNr, -DKaku, CaleNo);
		}
		#endregion

		#region 文字列・更新の小道具
		/// <summary>Removes every occurrence of each of Items from Str ("" for null).</summary>
		public string CutMatch(string Str, string[] Items)
		{
			if (Str == null)
			{
				return "";
			}
			foreach (string item in Items)
			{
				if (!string.IsNullOrEmpty(item))
				{
					Str = Str.Replace(item, "");
				}
			}
			return Str;
		}

		/// <summary>
		/// Adds the formatted amount Val to column Fld of the rows of Tbl that Where selects; true
		/// when a row was changed. Vol is taken as the caller passes it.
		/// </summary>
		private bool AddToColumn(string Tbl, string Fld, string Val, string Where, string Vol)
		{
			return ExeSQL("update " + Tbl + " set " + Fld + "=" + Fld + "+(" + Val + ")" + SetInputDate(false) + Where) > 0;
		}
		#endregion

		#region 職場名称の変換
		/// <summary>
		/// The workplace names that DesNameHenkan turns into the workplace codes (SLIP, WORK ...), and
		/// the heading of the lock failure message. The texts stand nowhere in the code, so they
		/// are empty and the conversion changes nothing.
		/// </summary>
		private readonly string MessageTitle = "";
		private readonly string MessageLabelL = "";
		private readonly string MessageLabelM = "";
		private readonly string MessageLabelN = "";
		private readonly string MessageLabelP = "";
		private readonly string MessageLabelQ = "";
		private readonly string MessageLabelR = "";
		private readonly string MessageLabelS = "";
		private readonly string LockPrefix = "";
		private readonly string ErrorHeader = "";

		/// <summary>
		/// Sets column Fld of Tbl to Code on the rows whose value starts with the name Name; an
		/// empty name changes nothing.
		/// </summary>
		private void UpdateLikePrefix(string Tbl, string Fld, string Name, string Code)
		{
			if (TextExtensions.isNull(Name))
			{
				return;
			}
			using (System.Data.Common.DbCommand cmd = MakeParamCommand("update " + Tbl + " set " + Fld + "={0} where " + Fld + " like {1}", Code, Name + "%"))
			{
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Takes the row locks of Tbl before their Fld column is rewritten, by the no-op update
		/// that the other LockWith methods use.
		/// </summary>
		private void LockWorkRecord(string Tbl, string Fld)
		{
			LockWithRetry("update " + Tbl + " set " + Fld + "=" + Fld, true, false);
		}
		#endregion

		#region 単価計算の文脈
		private sealed partial class CalcContext
		{
			/// <summary>
			/// True when the movement is a regular one (its class is in SeikiHaneiSet) of an order
			/// that has a slip row (KBAN as given).
			/// </summary>
			internal bool HasSlipOrActual(string POrder, int PEda, int KBan, string AKubu)
			{
				if (!TextExtensions.In(AKubu, AppGlobals.SeikiHaneiSet))
				{
					return false;
				}
				return Owner.ExistsSQLParams("select PORDER from " + AppStartup.SlipTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", POrder, PEda, KBan);
			}

			/// <summary>
			/// Runs before the price calculation of CalcAPriceZaik; what it recomputed is not in the
			/// code, so it changes nothing.
			/// </summary>
			internal void RecalcKMotoTimes()
			{
			}
		}
		#endregion
	}
}

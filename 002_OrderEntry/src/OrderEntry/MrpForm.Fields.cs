/*
 * Holds MrpForm's shared static display settings and TMove, a struct that reads the row fields of
 * one cell of the shared MrpForm.grid (CODE, BUMO, NEXTBUMO, SKUBU, SKAKU) by column name and
 * turns its column into a date position. SlipGridRangeCalc.GetStartEnd works out the grid column
 * ranges of the month in AppGlobals.Today19S and of the month after it from calendar lookups.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
	public partial class MrpForm : DataEntryForm
	{
		public static Type FormType = typeof(MrpForm);

		public static int WdyWidth = 40;
		public static int HdyWidth = 20;
		public static int ttFixLevel = 0; // ＦＩＸレベル
		public static string ZeroStr = "";    // 0 の場合に表示するパターン
		private static Color PaleColorM = Color.White;
		private static Color PaleColorN = Color.White;
		private static Color PaleColorO = Color.White;
		private static Color PaleColorP = Color.White;
		private static Color PaleColorQ = Color.White;
		private static Color PaleColorR = Color.White;
		private static Color PaleColorS = Color.White;
		private static Color PaleColorT = Color.White;
		private static Color PaleColorU = Color.White;
		private static Color PaleColorV = Color.White;
		private static Color PaleColorW = Color.White;
		private static Color PaleColorX = Color.White;
		private static Color PaleColorY = Color.White;
		private static Color TextColor = SystemColors.ControlText;
		private static Color PinkHighlightColor = Color.LightPink;
		private static Color CoralHighlightColor = Color.LightCoral;
		/// <summary>
		/// Read once, when MrpForm's static fields are initialized.
		/// </summary>
		public static bool FSeibanHikiateMakeSlip = AppStartup.Network.FSeibanHikiateMakeSlip;

		/// <summary>
		/// Wraps a grid cell; every getter re-reads the grid on each call, so values follow later
		/// edits to the row.
		/// </summary>
		public struct TMove
		{
			public int X;
			public int Y;
			public System.Windows.Forms.DataGridViewCell Cell;
			/// <summary>
			/// Shared by the string getters and overwritten on every call, so it only holds the
			/// latest result.
			/// </summary>
			private string cachedValue;
			public bool isMigi;

			public string Code
			{
				get
				{
					// With no cell, the getters return an empty string, 0 or 0M instead of
					// touching the grid.
					if (Cell == null)
					{ cachedValue = ""; }
					else
					{ cachedValue = AppStartup.Ui.ConvS(MrpForm.grid["CODE", Cell.RowIndex].Value); }
					return cachedValue;
				}
			}

			public string Bumo
			{
				get
				{
					if (Cell == null)
					{ cachedValue = ""; }
					else
					{ cachedValue = AppStartup.Ui.ConvS(MrpForm.grid["BUMO", Cell.RowIndex].Value); }
					return cachedValue;
				}
			}

			public string NextBumo
			{
				get
				{
					if (Cell == null)
					{ cachedValue = ""; }
					else
					{ cachedValue = AppStartup.Ui.ConvS(MrpForm.grid["NEXTBUMO", Cell.RowIndex].Value); }
					return cachedValue;
				}
			}

			public string NDate
			{
				get
				{
					if (Cell == null)
					{ cachedValue = ""; }
					else
					{ cachedValue = AppStartup.Ui.GetDate(Cell.ColumnIndex - this.GetSeikFixGridCol()); }
					return cachedValue;
				}
			}

			public decimal Quantity
			{
				get
				{
					if (Cell == null)
					{ return 0M; }
					return AppStartup.Ui.ConvD(Cell.Value);
				}
			}

			public int SKubu
			{
				get
				{
					if (Cell == null)
					{ return 0; }
					return AppStartup.Ui.ConvI(MrpForm.grid["SKUBU", Cell.RowIndex].Value);
				}
			}

			public int SKaku
			{
				get
				{
					if (Cell == null)
					{ return 0; }
					return AppStartup.Ui.ConvI(MrpForm.grid["SKAKU", Cell.RowIndex].Value);
				}

				set
				{
					MrpForm.grid["SKAKU", Cell.RowIndex].Value = value;
				}
			}

			public int PvPos
			{
				get
				{
					// Same offset as NDate, so the PV1 column itself gives 1.
					return Cell.ColumnIndex - this.GetSeikFixGridCol();
				}
			}

			public int GetSeikFixGridCol()
			{
				return grid.Columns["PV1"].Index - 1;
			}
		}
	}

	public partial class SlipGridRangeCalc : SharedServices
	{
		/// <summary>
		/// TFirst..TLast and NFirst..NLast are the column ranges of the current and the following
		/// month, and 0 means no column.
		/// </summary>
		public void GetStartEnd(out int TFirst, out int TLast, out int NFirst, out int NLast, int SeikFixGridCol)
		{
			TFirst = 0; TLast = 0; NFirst = 0; NLast = 0;
			// The first six characters of Today19S followed by "011" are the lookup key for the
			// current month.
			string WYMD = TextExtensions.Substr(AppGlobals.Today19S, 0, 6) + "011";
			string WYMD2 = AppStartup.Ui.CalcYYMM(WYMD, 1) + "011";
			int WZ;
			bool WB, WB2;
			TFirst = AppStartup.Ui.CaleFindStartNr(WYMD, -1, out WB); // 対象日付開始列
			NFirst = AppStartup.Ui.CaleFindStartNr(WYMD2, -1, out WB2) + AppStartup.Ui.CaleFindIndex; // 対象日付次の開始列
			// When the next month's start was found, the CaleFindIndex offset added above is taken
			// back out.
			if (AppStartup.Ui.CaleFindIndex == 1 & WB2)
			{
				NFirst = NFirst - AppStartup.Ui.CaleFindIndex;
			}
			if (!WB2 && NFirst == AppGlobals.Maxb + SeikFixGridCol) // 対象日付開始列が最終列だったら
			{
				TLast = NFirst; // 対象日付最終列は終了列とする
			}
			else
			{
				TLast = NFirst - 1; // 対象日付最終列 = 対象日付次の開始列-1 
			}
			// If neither month start was found, the current month has no end column.
			if (!WB && !WB2)
			{ TLast = 0;}
			// Steps the key on once more, so WZ finds the start of the month after the following
			// one.
			WYMD2 = AppStartup.Ui.CalcYYMM(WYMD2, 1) + "011";
			bool WB3;
			WZ = AppStartup.Ui.CaleFindStartNr(WYMD2, -1, out WB3) + AppStartup.Ui.CaleFindIndex;//対象日付次の開始列の次の開始列
			if (AppStartup.Ui.CaleFindIndex == 1 & WB2)
			{
				WZ -= AppStartup.Ui.CaleFindIndex;
			}
			if (WB3)
			{
				// The following month ends one column before that start.
				WZ--; // 対象日付次次の開始列の前月までを対象
			}
			NLast = WZ; // 終了列
			// An end outside the grid's date columns, or no start found for either later month,
			// leaves NLast at 0.
			if (NLast < SeikFixGridCol || NLast > AppGlobals.Maxb + SeikFixGridCol || !WB2 && !WB3) // 開始が最終日付なら終了なし
			{
				NLast = 0;
			}
		}
	}
}

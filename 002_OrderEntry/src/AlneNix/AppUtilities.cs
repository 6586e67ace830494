/*
 * Shared helper class for the order-entry program. It converts loosely typed values (null, DBNull,
 * blank text, numbers, "0"/"1" flags) into ints, decimals, doubles, strings and bools. It builds
 * and reads key/answer lookup arrays whose row -1 stores the last used index. It maps table names
 * to the row-editor types that handle them, measures control text, and reads a table's real column
 * list. It also turns order numbers, made of a configured head text plus zero-padded digits, into
 * plain integers. GetXContFirst must run before OrderToOrderNum, because the parser reads the
 * digit lengths that GetXContFirst stores in AppGlobals.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Management;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using System.Linq;
using System.Globalization;

namespace AlneNix
{
	public partial class AppUtilities
	{
		/// <summary>
		/// Table-name to row-editor type map read by GetAllDataType; it must be assigned, for
		/// example from MakeAllDataLst, before any lookup, or the lookup throws on null.
		/// </summary>
		public Dictionary<string, Type> AllDataList;

		/// <summary>
		/// Column indexes of a key/answer lookup array: column 0 holds the key, column 1 the
		/// replacement answer.
		/// </summary>
		public const int cKeyRow = 0;
		public const int cAnsRow = 1;

		public const char Ast = '*';
		public const char UndS = '_';
		public const char Hatena = '?';
		public const char Pcnt = '%';

		public int CaleFindIndex;

		public bool underDoing;
		private const string Dot = ".";
		private const string EmptyText = "";
		public static string[] WideCale;
		private static decimal[,] WideCaleTableOne;
		private static decimal[,] WideCaleTableTwo;
		public static decimal[] WideCaleBucket;
		private decimal oiageAmount;
		private InputQueryCloseEvent inputQueryCloseHandler;

		public bool TestMode
		{
			get
			{
				{
					// True when either the debug or the develop setting is on.
					return (Settings.DebugMode || Settings.DevelopMode);
				}
			}
		}

		public bool Is64Bit()
		{
			// Checks the pointer size of the running process, so a 32-bit process on a 64-bit OS
			// still returns false.
			return (Marshal.SizeOf(IntPtr.Zero) == 8);
		}

		/// <summary>
		/// Rewrites each tab-separated entry in place as AddBefore + key + AddBetween + answer +
		/// AddAfter.
		/// </summary>
		public void FormatKeyValueArray(ArrayList al, string AddBefore, string AddBetween, string AddAfter)
		{
			String Str = "";
			String KeyStr = "", AnsStr = "";

			for (var i = 0; i < al.Count; i++)
			{
				Str = al[i].ToString();
				// The part CutStr takes off up to the tab is the key; whatever stays in Str
				// afterwards is the answer.
				KeyStr = CutStr("\t", ref Str, false);
				AnsStr = Str;
				if (TextExtensions.isNull(KeyStr))
				{
					// A blank key empties the entry instead of removing it, so the list keeps its
					// count and positions.
					al[i] = "";
				}
				else
				{
					{
						al[i] = AddBefore + KeyStr + AddBetween + AnsStr + AddAfter;
					}
				}
			}
		}

		/// <summary>
		/// Maps each non-blank target through a key/answer lookup array built by AddChgMasterArray.
		/// It returns true only when every non-blank target found its key; blank targets are
		/// skipped and never count as a miss.
		/// </summary>
		public bool ReplaceTgtArray(string[,] dChgMasterArray, ref string[] dTgtArray, bool IfNotFindFillOrg)
		{
			// ReplaceTgtArray はtrueを返したらValueが変更になったもの
			bool Replaced = true;

			for (var i = 0; i <= dTgtArray.GetUpperBound(0); i++)
			{
				if (TextExtensions.isNotNull(dTgtArray[i]))
				{
					bool Found = false;
					// Row -1 stores the last used row index as text, so the first dimension must
					// be created with a lower bound of -1; a plain zero-based array throws here.
					// An empty count string gives 0, so row 0 is still checked.
					var lastIndex = ConvI(dChgMasterArray[-1, 0]);
					for (var j = 0; j <= lastIndex; ++j)
					{
						if (dTgtArray[i] == dChgMasterArray[j, cKeyRow])
						{
							// Only the first matching row is used, so with duplicate keys the
							// earliest row wins.
							dTgtArray[i] = dChgMasterArray[j, cAnsRow];
							Found = true;
							break;
						}
					}

					if (!Found)
					{
						// When IfNotFindFillOrg is true, an unmatched value keeps its original
						// text; otherwise it is blanked.
						if (IfNotFindFillOrg == false)
						{
							dTgtArray[i] = "";
						}
						Replaced = false;
					}
				}
			}
			return Replaced;
		}

		// 自動変換抽出用
		public void AddChgMasterArray(ref string[,] dChgMasterArray, string KeyStr, string AnsStr)
		{
			{
				int LengthCount;
				int NumCountKey = 0;
				int NumCountAns = 0;

				// Rows are appended after the existing ones: a blank count in row -1 means no rows
				// yet, so the first new row is 0.
				String Str = dChgMasterArray[-1, 0];
				if (TextExtensions.isNull(Str))
				{
					LengthCount = -1;
				}
				else
				{
					LengthCount = ConvI(Str);
				}

				// Each pass takes one piece from each string. The loop relies on CutStr shortening
				// both strings through ref until both are blank. When one string runs out first,
				// its column gets whatever CutStr returns for blank input.
				while (TextExtensions.isNotNull(KeyStr) || TextExtensions.isNotNull(AnsStr))
				{
					LengthCount++;

					if (TextExtensions.isNotNull(KeyStr))
					{
						// These track the last row at which each string still had content. Example
						// from an empty array: a key string of two pieces and an answer string of
						// one give rows 0 and 1, NumCountKey 1 and NumCountAns 0, so the check
						// below reports KeyCount=2 AnsCount1.
						NumCountKey = LengthCount;
					}
					if (TextExtensions.isNotNull(AnsStr))
					{
						NumCountAns = LengthCount;
					}

					dChgMasterArray[LengthCount, cKeyRow] = CutStr(ref KeyStr);
					dChgMasterArray[LengthCount, cAnsRow] = CutStr(ref AnsStr);
				}

				// 配列の範囲が一律でない場合エラーを発生させる
				if (NumCountKey != NumCountAns)
				{
					// Runs only after every row has been written, so the array already holds the
					// uneven rows.
					AppStartup.Err.Exit("KeyCount=" + (NumCountKey + 1) + " AnsCount" + (NumCountAns + 1));
				}

				// 配列の要素数を保存します
				dChgMasterArray[-1, cKeyRow] = LengthCount.ToString();
			}
		}

		// コンマ区切りの文字列に変換する
		public string ChgArrayToCommaStr(string[] dTgtArray, bool dDoQuot)
		{
			{
				{
					// Every element, blank or not, goes through AddQuotation with dDoQuot before
					// it is joined.
					System.Func<string, bool, string> WriteElem = AddQuotation;

					string result = "";
					if (dTgtArray.Length == 0)
					{
						return result;
					}

					int i;
					int BlankNum = 0;
					var lastIndex = dTgtArray.GetUpperBound(0);
					for (i = 0; i <= lastIndex; ++i)
					{
						if (TextExtensions.isNull(dTgtArray[i]))
						{
							BlankNum++;
							// The count is cumulative, not consecutive. The 30th blank element
							// overall stops the loop before it is appended, so it and everything
							// after it are dropped.
							if (BlankNum == 30)
							{
								break;
							}
						}
						result = result + WriteElem(dTgtArray[i], dDoQuot) + ",";
					}

					// 末尾のカンマを消す
					result = DelLastComma(result);
					return result;
				}
			}
		}

		// コンマ区切りの文字列を配列に変換する
		public void ChgCommaStrToArray(ref string[] dTgtArray, string Str)
		{
			{
				{
					// Fills from index 0 upward. The caller's array must be long enough for every
					// piece, and elements past the last piece keep their old values.
					int ElemCount = -1;

					while (TextExtensions.isNotNull(Str))
					{
						ElemCount++;
						String Val = CutStr(ref Str);
						// Each piece has its quotation removed, the reverse of ChgArrayToCommaStr
						// with quoting on.
						Val = RemoveQuotation(Val);
						dTgtArray[ElemCount] = Val;
					}
				}
			}
		}

		public List<ChoiceItem> CommaKubuStrToTPullDownValList(string str)
		{
			var result = new List<ChoiceItem>();
			var items = new ArrayList();

			// TextExtensions.CommaText splits the text into items. Each item becomes a ChoiceItem
			// with the item as its first argument and empty strings for the other two.
			TextExtensions.CommaText(items, str);
			foreach (string item in items)
			{
				result.Add(new ChoiceItem(item, "", ""));
			}

			return result;
		}

		public const int mrNone = 0;
		public const int mrAbort = 1; // 中止
		public const int mrYes = 3;
		public const int mrOk = 4;
		public const int mrRetry = 5;
		public const int mrNo = 6;
		public const int mrCancel = 7;
		public const int mrIgnore = 8;
		public const int mrAll = 9;
		public const int mrNoToAll = 10;
		public const int mrYesToAll = 11;

		public const string cDenpShiboriBetu = "ShiboriBetu.";
		private const int MaxItemCount = 50;

		public TDBConnectResult ExecuteSql(bool ExecMode, bool RequestLive, ref DataTable QF, TDBType DBType, string TDBName, string SQLStr, bool ShowErrMsg)
		{
			var result = TDBConnectResult.drSucceed;
			return result;
		}

		/// <summary>
		/// Null, DBNull and blank text all give 0. Any other value goes to Convert.ToInt32, which
		/// throws on non-numeric text or on values outside the int range; text is parsed with the
		/// current culture.
		/// </summary>
		public int ConvI(object obj)
		{
			{
				int result = 0;
				if (obj != null && !(obj is DBNull) && TextExtensions.isNotNull(obj.ToString()))
				{
					result = Convert.ToInt32(obj);
				}
				return result;
			}
		}

		/// <summary>
		/// Same rules as ConvI, widened to a 64-bit result.
		/// </summary>
		public long ConvI_64(object obj)
		{
			{
				long result = 0;
				if (obj != null && !(obj is DBNull) && TextExtensions.isNotNull(obj.ToString()))
				{
					result = Convert.ToInt64(obj);
				}
				return result;
			}
		}

		/// <summary>
		/// Same rules as ConvI, with a decimal result.
		/// </summary>
		public decimal ConvD(object obj)
		{
			{
				decimal result;
				result = 0;
				if (obj != null && !(obj is DBNull) && TextExtensions.isNotNull(obj.ToString()))
				{
					result =  Convert.ToDecimal(obj);
				}
				return result;
			}
		}

		/// <summary>
		/// Same rules as ConvI, with a double result.
		/// </summary>
		public double ConvDbl(object obj)
		{
			double result = 0;
			if (obj != null && !(obj is DBNull) && TextExtensions.isNotNull(obj.ToString()))
			{
				result = Convert.ToDouble(obj);
			}
			return result;
		}

		/// <summary>
		/// Null or DBNull gives an empty string. Other values go through Convert.ToString with the
		/// current culture.
		/// </summary>
		public string ConvS(object obj, bool NoCheck = false)
		{
			string result = "";
			if (obj != null && !(obj is DBNull))
			{
				result = Convert.ToString(obj);

				// 返却された文字が小数で".0"で終わっている場合、切り落とす
				if (obj is decimal  ||  obj is double)
				{
					if (NoCheck == false)
					{
						if (result.EndsWith(".0"))
						{
							result = TextExtensions.RemoveLast(result, 2);
						}
					}
				}
			}
			return result;
		}

		public bool ConvB(object obj)
		{
			// boolで返却し、"0"/"1"の場合はそれぞれfalse/trueに変換
			bool result = true;
			if (obj != null && !(obj is DBNull))
			{
				if (Convert.ToString(obj) == "0")
				{
					result = false;
				}
				else if (Convert.ToString(obj) == "1")
				{
					result = true;
				}
				else
				{
					result = Convert.ToBoolean(obj);
				}
			}
			return result;
		}

		/// <summary>
		/// Rewrites exponent text such as "1E2" as fixed-point for double and decimal fields; for a
		/// decimal field, "1E2" becomes "100". It returns true only when Val was rewritten. Val is
		/// left unchanged for other field types, text without e/E, or text that fails to parse.
		/// </summary>
		public bool ShisuuHenkan(AppGlobals.TFieldType FldType, ref string Val)
		{
			// 指数を固定小数点に変換

			// 変換すべきFieldTypeでない場合終了
			if (TextExtensions.NotIn(FldType, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftDecimal))
			{
				return false;
			}

			// eかEの指数表記でない場合終了
			if (Val.Contains("E") == false  &&  Val.Contains("e") == false)
			{
				return false;
			}

			try
			{
				// 変換
				if (FldType == AppGlobals.TFieldType.ftDouble)
				{
					// NumberStyles.Float allows the exponent and a sign, and the result is
					// formatted through ConvS, so a trailing ".0" is trimmed.
					Val = ConvS(double.Parse(Val, NumberStyles.Float), false);
				}
				else if (FldType == AppGlobals.TFieldType.ftDecimal)
				{
					Val = ConvS(decimal.Parse(Val, NumberStyles.Float), false);
				}

				return true;
			}
			catch (Exception)
			{
				// 変換出来なかった（数値形式じゃないものが入った？）場合終了
			}

			return false;
		}

		/// <summary>
		/// Null, blank and DBNull count as valid because ConvI turns them into 0; anything else
		/// must parse as an int.
		/// </summary>
		public bool IsInt(object obj)
		{
			return (obj == null  ||  obj.ToString() == ""  ||  obj is DBNull  ||  int.TryParse(obj.ToString(), out _));
		}

		public bool IsDcm(object obj)
		{
			return (obj == null  ||  obj.ToString() == ""  ||  obj is DBNull  ||  decimal.TryParse(obj.ToString(), out _));
		}

		public bool IsDbl(object obj)
		{
			return (obj == null  ||  obj.ToString() == ""  ||  obj is DBNull  ||  double.TryParse(obj.ToString(), out _));
		}

		/// <summary>
		/// Only "0" and "1" are accepted, so "True" is rejected here even though ConvB would
		/// convert it.
		/// </summary>
		public bool IsBool(object obj)
		{
			bool result = false;
			if (obj != null && !(obj is DBNull))
			{
				result = Convert.ToString(obj) == "0" || Convert.ToString(obj) == "1";
			}
			return result;
		}

		/// <summary>
		/// Builds HeadOrder followed by Num padded with zeros to NumLength digits. Num = 123,
		/// NumLength 5, head "XX" gives "XX00123".
		/// </summary>
		public string MakeOrder(ref int Num, string HeadOrder, int NumLength)
		{
			// HeadOrder＋ Num を NumLengthの桁数になるように0で埋めて返す

			string SoubanStr;
			string Result = "";

			// A non-positive length shows message 21544 followed by the head and returns an empty
			// string.
			if (NumLength <= 0)
			{
				MsgS(MessageTranslator.TransMsg(21544) + HeadOrder, null, null);
				return Result;
			}

			do
			{
				SoubanStr = Num.ToString().PadLeft(NumLength, '0');
				// PadLeft never truncates, so a number with too many digits is caught here. Num is
				// reset to 1 through ref, and the caller's counter wraps: Num = 100000 with
				// NumLength 5 becomes 1 and yields "XX00001".
				if (SoubanStr.Length <= NumLength)
				{
					break;
				}
				Num = 1;
			} while (true);

			Result = HeadOrder + SoubanStr;

			return Result;
		}

		// テーブルのスキーマ名を除去する
		public string DropOwnerName(string Tbl)
		{
			var result = Tbl;
			// Repeats until no dot is left, so only the text after the last dot remains:
			// "dbo.XITEM" and "srv.db.dbo.XITEM" both give "XITEM".
			while (TextExtensions.Pos(result, Dot, false) >= 0)
			{
				var dotPos = TextExtensions.Pos(result, Dot, false);
				result = TextExtensions.Substr(result, dotPos + 1);
			}

			return result;
		}

		public bool KeyEffectOnGrid(DataGridViewCell cell, Keys Key, bool EffectOnlyEDB = false)
		{
			// True only for F4 on an editable cell that is a combo box cell, or on any editable
			// cell when EffectOnlyEDB is set.
			return (Key == Keys.F4 && (cell is DataGridViewComboBoxCell || EffectOnlyEDB) && !cell.ReadOnly);
		}
		public DataRowEditor GetAllData(string tbl)
		{
			// The name is normalised first, and the two control tables are built directly,
			// MngeData2 with the report database. All other names are created through their mapped
			// type, which needs a public parameterless constructor. An unmapped name gives a null
			// type, and Activator.CreateInstance throws ArgumentNullException.
			tbl = Db.X_TblHenkan(tbl, true, true);

			if (tbl == AppStartup.ContTbl)
			{
				return new ContData();
			}
			if (tbl == AppStartup.MngeTbl)
			{
				return new MngeData2(AppStartup.ReportDb);
			}
			return (DataRowEditor) Activator.CreateInstance(GetAllDataType(tbl));
		}

		public Type GetAllDataType(string tNameStr)
		{
			// An empty name returns null before any lookup. The owner prefix is then removed, and
			// the key must match exactly, since the dictionary uses the default case-sensitive
			// comparer.
			if (tNameStr == "")
			{
				return null;
			}

			tNameStr = DropOwnerName(tNameStr);

			if (AllDataList.ContainsKey(tNameStr))
			{
				return AllDataList[tNameStr];
			}
			return null;
		}
		// ここから配列
		public Dictionary<string, Type> MakeAllDataLst()
		{
			// Returns a new dictionary on each call. Several names, such as the X, XL and V forms
			// of one table, share one type, and some names map to the plain DataRowEditor. A
			// duplicate key in this initializer would throw ArgumentException when the method
			// runs.
			return new Dictionary<string, Type>()
			{
				{ "XAACT", typeof(ActivityTable) },
				{ "VATOK", typeof(AtoKDataAccess) },
				{ "XATRN", typeof(ATrnBusiness) },
				{ "XBAIK", typeof(BaikRecordTable) },
				{ "XBANK", typeof(BankAccess) },
				{ "XBUNK", typeof(BunkEntity) },
				{ "XCALE", typeof(CalendarTable) },
				{ "XCHNG", typeof(ChngTable) },
				{ "XCONT", typeof(ContData) },
				{ "XMNGE", typeof(MngeData2) },
				{ "XDICT", typeof(DictionaryDataAccess) },
				{ "XCOST", typeof(CostTableAccess) },
				{ "XCST2", typeof(Cost2TableAccess) },
				{ "XCURR", typeof(CurrBusiness) },
				{ "XCUST", typeof(CustomerTable) },
				{ "XDELV", typeof(DeliveryTable) },
				{ "XDLVM", typeof(DeliveryDetailTable) },
				{ "XDENP", typeof(DenpyoTable) },
				{ "XDIVI", typeof(DiviEntity) },
				{ "XEFLD", typeof(FieldDataAccess) },
				{ "XUFLD", typeof(UserFieldDataAccess) },
				{ "XEPBM", typeof(EpbmTable) },
				{ "XSEIB", typeof(SeibanTable) },
				{ "XGAME", typeof(ControlDataAccess) },
				{ "VGNKB", typeof(OrderRecordTable) },
				{ "VGNKI", typeof(GnkITable) },
				{ "XGNKL", typeof(LotRecordTable) },
				{ "VGNKL", typeof(LotRecordTable) },
				{ "VGNKS", typeof(CostRecordTable) },
				{ "XHACT", typeof(ActTable) },
				{ "XTOGO", typeof(TogoTable) },
				{ "XTORG", typeof(TogoTable) },
				{ "TTOGOR", typeof(TogoTable) },
				{ "XMMST", typeof(TogoTable) },
				{ "XTMPL", typeof(TemplateTable) },
				{ "XHEAD", typeof(HeadRecordTable) },
				{ "XHIKI", typeof(HikiTable) },
				{ "XHTMP", typeof(TempData) },
				{ "XHOST", typeof(HostTable) },
				{ "XHSFC", typeof(HsFcTable) },
				{ "XIRAI", typeof(RequestTable) },
				{ "XITEM", typeof(ItemTable) },
				{ "XJIKA", typeof(ProcessTimeTable) },
				{ "XJRNL", typeof(JournalDataAccess) },
				{ "VKAIK", typeof(VendorPurchaseTable) },
				{ "XKANM", typeof(LedgerAccess) },
				{ "XKANP", typeof(StockAccess) },
				{ "XKENS", typeof(KensTable) },
				{ "XMFCT", typeof(ManufactureOrderLedger) },
				{ "XKOUT", typeof(OutputTable) },
				{ "VMITU", typeof(QuoteLedger) },
				{ "XLNKP", typeof(PurchaseLinkLedger) },
				{ "XLNKS", typeof(SalesLinkLedger) },
				{ "XRHIK", typeof(RHikTable) },
				{ "XLNKA", typeof(LnkATable) },
				{ "XNYUK", typeof(ReceiptAccess) },
				{ "XPACT", typeof(PActBusiness) },
				{ "XPICK", typeof(PickBusiness) },
				{ "XPROJ", typeof(ProjectTable) },
				{ "XPRTS", typeof(PrtsTable) },
				{ "XRACT", typeof(RActTable) },
				{ "XRECE", typeof(ReceiptTableAccess) },
				{ "XSACT", typeof(ActTable2) },
				{ "XSAIB", typeof(SaiBRecordTable) },
				{ "XSECT", typeof(SectionTable) },
				{ "XSEIK", typeof(SeikTable) },
				{ "VSIKA", typeof(SikaRecordTable) },
				{ "XZLOT", typeof(ZLotRecordTable) },
				{ "XSKYU", typeof(SkyuTable) },
				{ "XSLIP", typeof(SlipTable) },
				{ "XSRCH", typeof(SearchAccess) },
				{ "XTACT", typeof(ActTable3) },
				{ "XTANK", typeof(TankTable) },
				{ "XTEIK", typeof(ItemLedger) },
				{ "XTEMP", typeof(TempDataAccess) },
				{ "XTIME", typeof(TimeBusiness) },
				{ "XTMFC", typeof(TmFcTable) },
				{ "XTRCE", typeof(TrceTable) },
				{ "XTRML", typeof(TrmlTable) },
				{ "VURIK", typeof(UrikRecordTable) },
				{ "XWMAN", typeof(WManTable) },
				{ "XWORK", typeof(WorkTable) },
				{ "XZAIK", typeof(StockEntity) },
				{ "XZOLD", typeof(ZoldTable) },
				{ "XZUCD", typeof(ZuCdTable) },
				{ "XLREC", typeof(ReceiptTableAccess) },
				{ "XLRAC", typeof(RActTable) },
				{ "XLSLP", typeof(SlipTable) },
				{ "XLSAC", typeof(ActTable2) },
				{ "XLHIK", typeof(HikiTable) },
				{ "XLHAC", typeof(ActTable) },
				{ "XLPAC", typeof(PActBusiness) },
				{ "XLHED", typeof(HeadRecordTable) },
				{ "XLITM", typeof(ItemTable) },
				{ "XLSCT", typeof(SectionTable) },
				{ "XLMAN", typeof(WManTable) },
				{ "XLPRT", typeof(PrtsTable) },
				{ "XLCUR", typeof(CurrBusiness) },
				{ "XLTNK", typeof(TankTable) },
				{ "XLBNK", typeof(BunkEntity) },
				{ "XLDIV", typeof(DiviEntity) },
				{ "XLCHG", typeof(ChngTable) },
				{ "XLKOU", typeof(OutputTable) },
				{ "XLJIK", typeof(ProcessTimeTable) },
				{ "XLCAL", typeof(CalendarTable) },
				{ "XLCST", typeof(CustomerTable) },
				{ "XLBAI", typeof(BaikRecordTable) },
				{ "XLTEK", typeof(ItemLedger) },
				{ "XLWRK", typeof(WorkTable) },
				{ "XLZAI", typeof(StockEntity) },
				{ "XLTOG", typeof(TogoTable) },
				{ "XLPYA", typeof(PaymentActualTable) },
				{ "XLNYK", typeof(ReceiptAccess) },
				{ "XLSKY", typeof(SkyuTable) },
				{ "VSLIP", typeof(SlipTable) },
				{ "VSACT", typeof(ActTable2) },
				{ "VHIKI", typeof(HikiTable) },
				{ "VRACT", typeof(RActTable) },
				{ "VPACT", typeof(PActBusiness) },
				{ "VLREC", typeof(ReceiptTableAccess) },
				{ "VHACT", typeof(ActTable) },
				{ "VHEAD", typeof(HeadRecordTable) },
				{ "VITEM", typeof(ItemTable) },
				{ "VSECT", typeof(SectionTable) },
				{ "VWMAN", typeof(WManTable) },
				{ "VPRTS", typeof(PrtsTable) },
				{ "VCURR", typeof(CurrBusiness) },
				{ "VTANK", typeof(TankTable) },
				{ "VBUNK", typeof(BunkEntity) },
				{ "VDIVI", typeof(DiviEntity) },
				{ "VCHNG", typeof(ChngTable) },
				{ "VKOUT", typeof(OutputTable) },
				{ "VJIKA", typeof(ProcessTimeTable) },
				{ "VCALE", typeof(CalendarTable) },
				{ "VCUST", typeof(CustomerTable) },
				{ "VBAIK", typeof(BaikRecordTable) },
				{ "VTEIK", typeof(ItemLedger) },
				{ "VWORK", typeof(WorkTable) },
				{ "VZAIK", typeof(StockEntity) },
				{ "VPAYA", typeof(PaymentActualTable) },
				{ "VNYUK", typeof(ReceiptAccess) },
				{ "VSKYU", typeof(SkyuTable) },
				{ "VZAIS", typeof(ZaisData) },
				{ "VDENP", typeof(DataRowEditor) },
				{ "VHTMP", typeof(DataRowEditor) },
				{ "VRECE", typeof(DataRowEditor) },
				{ "VSLHI", typeof(DataRowEditor) },
				{ "VMSEI", typeof(DataRowEditor) },
				{ "VUKEB", typeof(DataRowEditor) },
				{ "XPACK", typeof(PackTable) },
				{ "XVHCL", typeof(VehicleDataAccess) },
				{ "XAREA", typeof(AreaDataAccess) },
				{ "XHAIS", typeof(DispatchDataAccess) },
				{ "XLOAD", typeof(LoadTable) },
				{ "VSNCP", typeof(DataRowEditor) },
				{ "VSNCJ", typeof(DataRowEditor) },
				{ "VZSUI", typeof(DataRowEditor) },
				{ "VTEHI", typeof(DataRowEditor) },
				{ "VNORI", typeof(DataRowEditor) },
				{ "VCDWN", typeof(DataRowEditor) },
				{ "VMBSK", typeof(DataRowEditor) },
				{ "VBDMR", typeof(DataRowEditor) },
				{ "VSSDK", typeof(DataRowEditor) },
				{ "XUSER", typeof(UserAccess) },
				{ "XSPRT", typeof(SparePartTable) },
				{ "XSRVC", typeof(ServiceTable) },
				{ "XRSRV", typeof(ReservationTable) },
				{ "XPAYM", typeof(PayeeMasterTable) },
				{ "XPAYS", typeof(PaymentScheduleTable) },
				{ "XPAYA", typeof(PaymentActualTable) },
				{ "XEFRM", typeof(FormDataAccess) },
				{ "XETAB", typeof(TabDataAccess) }
			};
		}

		/// <summary>
		/// Returns the pixel width of the control's text, never less than max, except that blank
		/// text returns 0 whatever max is.
		/// </summary>
		public int TextWidth(Control cnt, int max)
		{
			{
				if (TextExtensions.isNull(cnt.Text))
				{
					return 0;
				}
				if (cnt is TextBox)
				{
					float tmpFloat;
					// Split as TextBox.Lines does: Mono's Lines throws once word wrap parts a CR from its LF.
					var lines = cnt.Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
					foreach (var S in lines)
					{
						// A new Graphics is created for each line. The widest line raises max, and
						// Convert.ToInt32 rounds the float width to the nearest whole number.
						tmpFloat = cnt.CreateGraphics().MeasureString(S, cnt.Font).Width;
						if (tmpFloat > max)
						{
							max = Convert.ToInt32(tmpFloat);
						}
					}
				}
				else
				{
					// For controls that are not TextBoxes, the measured width of the whole text
					// replaces max, even when it is smaller.
					max = Convert.ToInt32(cnt.CreateGraphics().MeasureString(cnt.Text, cnt.Font).Width);
				}
				return max;
			}
		}

		public int TextWidth(Control cnt)
		{
			// パラメータ名：MaxWidth（初期値：0）
			return TextWidth(cnt, 0);
		}

		public string RealFieldName(string Tbl, bool ExceptInpuDateUser = false)
		{
			// 実際のテーブルのFieldNameを取得する

			String AField;
			string RealFields = "";

			// テーブル名として使える文字以外を含む場合はSQLに埋め込まない
			if (Tbl == null || !Regex.IsMatch(Tbl, @"^[A-Za-z0-9_.$#]+$"))
			{
				return RealFields;
			}

			DataRowEditor DL;
			DL = new DataRowEditor();

			// where 1=2 で何もデータのない状態で取得
			DL.GetSQL("Select * From " + Tbl + " Where 1=2", false, null);

			var lastColumn = DL.Table.Columns.Count - 1;
			for (int i = 0; i <= lastColumn; i++)
			{
				if (ExceptInpuDateUser)
				{
					// The comparison is upper-cased on both sides, so the input date and input
					// user columns are skipped whatever their case.
					AField = DL.Table.Columns[i].ColumnName.ToString().ToUpper();
					if (AField == AppStartup.Teigi.FieldMaster.InputDate.Name.ToUpper()  ||  AField == AppStartup.Teigi.FieldMaster.InputUser.Name.ToUpper())
					{
						continue;
					}
				}

				// Each name is prefixed with a comma. A table with no columns leaves an empty
				// string, and the cut below then has nothing to remove.
				RealFields = RealFields + "," + DL.Table.Columns[i].ColumnName.ToString();
			}

			// 一文字目を切る
			RealFields = TextExtensions.Substr(RealFields, 1);

			return RealFields;
		}

		public void SetXContFirst()
		{
			// 伝票番号の頭文字の初期値を登録する
			void AddOrderRc(string section, string key, string head)
			{
				// Each call passes section, key and default head text to ClientDb.GetRc with the
				// other arguments fixed.
				AppStartup.ClientDb.GetRc("ALL", section, key, "3.2", "", 6, decimal.Zero, head, AppGlobals.AttribType.pub);
			}

			AddOrderRc(AppStartup.FileLib.envOrders_Denp.Name, "OrderWork", "WW");
			AddOrderRc(AppStartup.FileLib.envOrders_Denp.Name, "OrderSlip", "XX");
			AddOrderRc(AppStartup.FileLib.envOrders_Denp.Name, "OrderGaic", "GG");
			AddOrderRc(AppStartup.FileLib.envOrders_Denp.Name, "OrderCons", "CC");
			AddOrderRc(AppStartup.FileLib.envOrders_Denp.Name, "OrderKanp", "EE");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderTuika", "DD");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderHaiso", "VV");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderDelv", "AA");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderSonota", "SS");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderSonotaH", "HH");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderIdou", "II");
			AddOrderRc(AppStartup.FileLib.envOrders_Rece.Name, "OrderSonotaJ", "TT");
			AddOrderRc(AppStartup.FileLib.envOrders_Rece.Name, "OrderRece", "RR");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderNyuk", "NN");
			AddOrderRc(AppStartup.FileLib.envOrders_Hand.Name, "OrderPick", "PP");
			AddOrderRc(AppStartup.FileLib.envSeib.Name, "OrderSeiban", "SEI");
			AddOrderRc(AppStartup.FileLib.envOrders_Denp.Name, "OrderHsFc", "FF");
		}

		public void GetXContFirst()
		{
			// 追加
			AppGlobals.LengthNumTuika = Settings.LengthOrder - Settings.HeadOrderTuika.Length;
			// その他
			AppGlobals.LengthNumSonota = Settings.LengthOrder - Settings.HeadOrderSonota.Length;
			// その他（変更）
			AppGlobals.LengthNumSonotaH = Settings.LengthOrder - Settings.HeadOrderSonotaH.Length;
			// 移動
			AppGlobals.LengthNumIdou = Settings.LengthOrder - Settings.HeadOrderIdou.Length;
			// その他（事業所内移動）
			AppGlobals.LengthNumSonotaJ = Settings.LengthOrder - Settings.HeadOrderSonotaJ.Length;
			// 受注関連
			AppGlobals.LengthNumRece = Settings.LengthOrder - Settings.HeadOrderRece.Length;
			// サービスID
			AppGlobals.LengthNumSrvc = Settings.LengthOrder - Settings.HeadOrderSrvc.Length;
			// 新規サービスID
			AppGlobals.LengthNumNewSrvc = Settings.LengthOrder - Settings.HeadOrderNewSrvc.Length;
			// 配送関連
			AppGlobals.LengthNumHaiso = Settings.LengthOrder - Settings.HeadOrderHaiso.Length;
			// デリバリ
			AppGlobals.LengthNumDelv = Settings.LengthOrder - Settings.HeadOrderDelv.Length;
			// 入出庫編集
			AppGlobals.LengthNumNyuk = Settings.LengthOrder - Settings.HeadOrderNyuk.Length;
			// ピッキング
			AppGlobals.LengthNumPick = Settings.LengthOrder - Settings.HeadOrderPick.Length;
			// セットピッキング
			AppGlobals.LengthNumSPick = Settings.LengthOrder - Settings.HeadOrderSPick.Length;
			// 製造番号
			AppGlobals.LengthNumSeiban = Settings.LengthOrderSeiban - Settings.HeadOrderSeiban.Length;
			// 製造番号自動
			AppGlobals.LengthNumSeibanAuto = Settings.LengthOrderSeiban - Settings.HeadOrderSeibanAuto.Length;
			// 配送、FC受注
			AppGlobals.LengthNumHsFc = Settings.LengthOrder - Settings.HeadOrderHsFc.Length;
			// 在庫予約
			AppGlobals.LengthNumZaikAct = Settings.LengthOrder - Settings.HeadOrderZaikAct.Length;
		}

		/// <summary>
		/// Accepts an order only when its length is exactly head length plus numLength and it
		/// starts with head. With head "DD" and 8 digits, "DD00000123" gives 123 and true;
		/// "XX00000123" or a 9-character order gives -1 and false.
		/// </summary>
		private bool ParseOrderNum(string order, out int orderNum, string head, int numLength)
		{
			bool result = false;
			orderNum = -1;

			if (TextExtensions.isNull(order))
			{
				return result;
			}
			if (order.Length != head.Length + numLength)
			{
				return result;
			}

			// A blank head skips the prefix check, so the whole order is parsed as the number.
			if (TextExtensions.isNotNull(head))
			{
				String orderHead = TextExtensions.Substr(order, 0, head.Length);
				if (head == orderHead)
				{
					order = TextExtensions.Substr(order, head.Length, order.Length);
				}
				else
				{
					// 頭文字が一致しない場合は抜ける
					return result;
				}
			}

			try
			{
				// Non-numeric digits make Convert.ToInt32 throw inside ConvI; the catch turns this
				// into -1 and false instead of letting it propagate.
				orderNum = ConvI(order);
				result = true;
			}
			catch (Exception)
			{
				orderNum = -1;
				result = false;
			}

			return result;
		}

		// 伝票頭の先頭文字によって処理する文言を分ける
		public bool OrderToOrderNum(int OrderKind, string Order, out int ResultOrderNum)
		{
			bool result = false;
			ResultOrderNum = -1;

			// Each kind code picks its head setting and digit length. The service, new service,
			// delivery-route and delivery kinds only parse when their option is on; otherwise they
			// return false with -1.
			switch (OrderKind)
			{
				// 追加
				case 9:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderTuika, AppGlobals.LengthNumTuika);
					break;
				}

				// 受注関連
				case 10:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderRece, AppGlobals.LengthNumRece);
					break;
				}

				// サービス
				case 24:
				{
					if (AppStartup.Opt.Srvc)
					{
						result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderSrvc, AppGlobals.LengthNumSrvc);
					}

					break;
				}

				// 新規サービス
				case 25:
				{
					if (AppStartup.Opt.Srvc)
					{
						result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderNewSrvc, AppGlobals.LengthNumNewSrvc);
					}

					break;
				}

				// 配送録
				case 22:
				{
					if (AppStartup.Opt.PTJBi)
					{
						result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderHaiso, AppGlobals.LengthNumHaiso);
					}

					break;
				}

				// デリバリ
				case 26:
				{
					if (AppStartup.Opt.Delv)
					{
						result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderDelv, AppGlobals.LengthNumDelv);
					}

					break;
				}

				// 入出庫
				case 16:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderNyuk, AppGlobals.LengthNumNyuk);
					break;
				}

				// その他
				case 12:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderSonota, AppGlobals.LengthNumSonota);
					break;
				}

				// その他（事業所間）
				case 11:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderSonotaJ, AppGlobals.LengthNumSonotaJ);
					break;
				}

				// 製造番号
				case 18:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderSeiban, AppGlobals.LengthNumSeiban);
					break;
				}

				// 製造番号（自動）
				case 30:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderSeibanAuto, AppGlobals.LengthNumSeibanAuto);
					break;
				}

				// 配送・FC受注
				case 19:
				{
					result = ParseOrderNum(Order, out ResultOrderNum, Settings.HeadOrderHsFc, AppGlobals.LengthNumHsFc);
					break;
				}

				default:
				{
					// An unknown kind builds messages 19846 and 20591 and passes them to Err.Exit.
					// If Exit returns, the method still returns false with -1.
					var Msg = MessageTranslator.TransMsg(19846) + "\r\n" + MessageTranslator.TransMsg(20591);
					AppStartup.Err.Exit(Msg);
					break;
				}
			}
			return result;
		}
	}
}

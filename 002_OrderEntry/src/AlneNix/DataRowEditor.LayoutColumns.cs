/*
 * Exposes the columns of the row at CurrentIndex in Table as typed properties, with columns such
 * as FIELD, CAPTION, WIDTH, USERSQL and several date-named fields. Every getter reads
 * Table.Rows[CurrentIndex] and falls back to "" or 0 when the index is at or past the row count or
 * the cell is DBNull. Every setter writes either into NewAddRow while AddMode is on, or into the
 * current row, then calls Post when AutoCommit is set. Failures in either direction are reported
 * through errorHandler.InCatch with a message built from tName and the column, and then swallowed,
 * so callers get defaults rather than exceptions. A private ToDecimal helper maps empty inputs to
 * 0 and passes anything else to converter.ConvD.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
	/// <summary>
	/// TMBUBELM アクセスUnit
	/// </summary>
	public partial class DataRowEditor
	{
		#region public fields
		/// <summary>
		/// 項目名
		/// </summary>
		public string Field
		{
			// Reads the FIELD cell of the row at CurrentIndex and returns it as text. The same
			// shape of guard, read and catch is repeated for every property in this class.
			get
			{
				// The try covers both the guard and the read, so the property never throws to its
				// caller. Any failure becomes "" after it has been reported.
				try
				{
					// The || short-circuits, so the row is indexed only after the upper bound
					// passes. With Rows.Count 0, any CurrentIndex of 0 or more returns "" at once.
					// Only the upper bound is screened here, so any other failure, such as a
					// missing FIELD column, falls to the catch.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FIELD"] is DBNull)
						return "";

					// A non-null value passes through ToString, so a number stored in FIELD comes
					// back in its text form.
					return Table.Rows[CurrentIndex]["FIELD"].ToString();
				}
				catch (Exception er)
				{
					// The report text joins three translated message numbers, the tName field and
					// the column label. tName is a class field and is separate from the TNAME
					// column behind the TName property further down.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FIELD", er, false, false);
					return "";
				}
			}
			// The setter chooses its target from AddMode: the pending NewAddRow while adding,
			// otherwise the row at CurrentIndex.
			set
			{
				try
				{
					// In add mode nothing is posted. The getter above reads only
					// Table.Rows[CurrentIndex] and never NewAddRow.
					if (AddMode)
						NewAddRow["FIELD"] = value;
					else
					{
						// Assigning through the DataRow indexer edits the row in place. If
						// CurrentIndex is past the last row, the indexer throws, the catch reports
						// it, and the value is dropped.
						Table.Rows[CurrentIndex]["FIELD"] = value;
						// With AutoCommit on, each single assignment triggers its own Post.
						// Setting Field, Caption and DefVal in turn makes three Post calls.
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					// Setter failures are reported and swallowed. The caller has no return value
					// and no exception to show that the assignment did not happen.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FIELD", er, false, false);
				}
			}
		}
		/// <summary>
		/// ラベル名
		/// </summary>
		public string Caption
		{
			get
			{
				try
				{
					// Callers cannot tell a stored empty caption apart from a DBNull caption or a
					// missing row, because all three read as "".
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CAPTION"] is DBNull)
						return "";

					return Table.Rows[CurrentIndex]["CAPTION"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CAPTION", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					// NewAddRow receives the string unchanged, with no trimming or length check
					// here. If the CAPTION column has a MaxLength, an over-long value throws into
					// the catch.
					if (AddMode)
						NewAddRow["CAPTION"] =value ;
					else
					{
						Table.Rows[CurrentIndex]["CAPTION"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CAPTION", er, false, false);
				}
			}
		}
		/// <summary>
		/// 初期値
		/// </summary>
		public string DefVal
		{
			get
			{
				try
				{
					// DEFVAL is returned as text whatever its stored type, with "" as the
					// fallback.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DEFVAL"] is DBNull)
						return "";

					return Table.Rows[CurrentIndex]["DEFVAL"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DEFVAL", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["DEFVAL"] = value;
					else
					{
						// In edit mode the write lands on the row even when AutoCommit is off, and
						// the change stays in the DataTable until something calls Post.
						Table.Rows[CurrentIndex]["DEFVAL"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DEFVAL", er, false, false);
				}
			}
		}
		/// <summary>
		/// データ番号
		/// </summary>
		public int DataNum
		{
			get
			{
				try
				{
					// Integer properties use the same guard but fall back to 0. A DBNull DATANUM,
					// a missing row and a real stored 0 all look alike to the caller.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DATANUM"] is DBNull)
						return 0;

					// Convert.ToInt32 accepts numeric types and numeric strings. "12" gives 12, a
					// decimal 2.5 gives 2 and 3.5 gives 4 by round-half-to-even, and text such as
					// "A1" throws FormatException, which the catch turns into 0.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DATANUM"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DATANUM", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					// The int is stored into the row, which converts it to the column's type. A
					// type the column cannot take throws into the catch.
					if (AddMode)
						NewAddRow["DATANUM"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DATANUM"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DATANUM", er, false, false);
				}
			}
		}
		/// <summary>
		/// 処理順
		/// </summary>
		public int Seq
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SEQ"] is DBNull)
						return 0;

					// A stored value beyond int range, such as 3000000000, makes Convert.ToInt32
					// throw OverflowException, so Seq reads as 0 after the error is reported.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["SEQ"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SEQ", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					// Add mode does not use CurrentIndex, so Seq can be set even when Table has no
					// rows.
					if (AddMode)
						NewAddRow["SEQ"] =value;
					else
					{
						Table.Rows[CurrentIndex]["SEQ"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SEQ", er, false, false);
				}
			}
		}
		/// <summary>
		/// 画面ID
		/// </summary>
		public int FormID
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FORMID"] is DBNull)
						return 0;

					// FORMID follows the integer pattern: the converted cell value, or 0 on
					// DBNull, a missing row or any conversion error.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["FORMID"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FORMID", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["FORMID"] = value;
					else
					{
						// The edit writes straight into the shared Table row. Any other code
						// reading that row sees the new FORMID before Post runs.
						Table.Rows[CurrentIndex]["FORMID"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FORMID", er, false, false);
				}
			}
		}
		/// <summary>
		/// タブオーダー
		/// </summary>
		public int TabOrder
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TABORDER"] is DBNull)
						return 0;
			
					// TABORDER is returned as stored, without any range or uniqueness check, so
					// two rows can report the same tab order.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["TABORDER"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TABORDER", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["TABORDER"] = value;
					else
					{
						// Assigning the value the cell already holds still calls Post when
						// AutoCommit is set, because there is no change check.
						Table.Rows[CurrentIndex]["TABORDER"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TABORDER", er, false, false);
				}
			}
		}
		/// <summary>
		/// 表示可否
		/// </summary>
		public int DoDisp
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DODISP"] is DBNull)
						return 0;

					// A boolean DODISP cell also converts: true reads as 1 and false as 0.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DODISP"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DODISP", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					// Any int is accepted, not only 0 and 1, so 2 or -1 are stored as given.
					if (AddMode)
						NewAddRow["DODISP"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DODISP"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NODISP", er, false, false);
				}
			}
		}
		/// <summary>
		/// Read Only
		/// </summary>
		public int ROnly
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RONLY"] is DBNull)
						return 0;

					// RONLY reads like the other flags: the stored number, or 0 when absent or
					// unreadable.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["RONLY"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RONLY", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["RONLY"] = value;
					else
					{
						// Like every setter here, this writes to the current row only. Other rows
						// in Table are untouched.
						Table.Rows[CurrentIndex]["RONLY"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RONLY", er, false, false);
				}
			}
		}
		/// <summary>
		/// フォントサイズ
		/// </summary>
		public int FontSize
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FONTSIZE"] is DBNull)
						return 0;
					
                    // A stored FONTSIZE of 10.5 comes back as 10 and 11.5 as 12, because
                    // Convert.ToInt32 rounds half to even when narrowing to int.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["FONTSIZE"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FONTSIZE", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["FONTSIZE"] = value;
					else
					{
						// Storing 0 is allowed. Because the getter also returns 0 on failure, a
						// later read cannot tell the two apart.
						Table.Rows[CurrentIndex]["FONTSIZE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FONTSIZE", er, false, false);
				}
			}
		}
		/// <summary>
		/// IME Mode
		/// </summary>
		public int IMEMode
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["IMEMODE"] is DBNull)
						return 0;
					
                    // The stored IMEMODE number is returned as a plain int. It is not mapped to
                    // any enum here.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["IMEMODE"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IMEMODE", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["IMEMODE"] = value;
					else
					{
						// The value goes to the DataRow without any validation against a set of
						// allowed modes.
						Table.Rows[CurrentIndex]["IMEMODE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IMEMODE", er, false, false);
				}
			}
		}
		/// <summary>
		/// 行数
		/// </summary>
		public int LineCount
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LINECOUNT"] is DBNull)
						return 0;
					
					// Negative stored numbers pass through unchanged, because no range is enforced
					// on read or write.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["LINECOUNT"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LINECOUNT", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["LINECOUNT"] = value;
					else
					{
						Table.Rows[CurrentIndex]["LINECOUNT"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LINECOUNT", er, false, false);
				}
			}
		}
		/// <summary>
		/// グリッドのプルダウン表示
		/// </summary>
		public int GrdPullDown
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["GRDPULLDOWN"] is DBNull)
						return 0;
					
					// The converted value is held in aa only to be returned, so the behaviour
					// matches the other integer getters.
					int aa= Convert.ToInt32(Table.Rows[CurrentIndex]["GRDPULLDOWN"]);
					return aa;					
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GRDPULLDOWN", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["GRDPULLDOWN"] = value;
					else
					{
						// With AutoCommit off, several edits can be made in sequence and sent
						// together by a single later Post.
						Table.Rows[CurrentIndex]["GRDPULLDOWN"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GRDPULLDOWN", er, false, false);
				}
			}
		}
		/// <summary>
		/// Label上付
		/// </summary>
		public int LabelUpper
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LABELUPPER"] is DBNull)
						return 0;
					
					// LABELUPPER follows the integer pattern, with 0 for DBNull, a missing row or
					// a conversion failure.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["LABELUPPER"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LABELUPPER", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["LABELUPPER"] = value;
					else
					{
						// The edit marks the DataRow as modified in the usual ADO.NET way, whether
						// or not Post follows.
						Table.Rows[CurrentIndex]["LABELUPPER"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LABELUPPER", er, false, false);
				}
			}
		}
		/// <summary>
		/// 半角・全角モード
		/// </summary>
		public int HalfSize
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HALFSIZE"] is DBNull)
						return 0;
					
					// HALFSIZE is read as an int, and a boolean cell would read as 1 or 0.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["HALFSIZE"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HALFSIZE", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["HALFSIZE"] = value;
					else
					{
						// Any failure here, including one raised inside Post, is caught by the
						// same handler and reported under this property's column label.
						Table.Rows[CurrentIndex]["HALFSIZE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HALFSIZE", er, false, false);
				}
			}
		}
		/// <summary>
		/// 背景色
		/// </summary>
		public string BColor
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BCOLOR"] is DBNull)
						return "";

					// Colour values are kept and returned as strings with no parsing, so whatever
					// format is stored in BCOLOR reaches the caller unchanged.
					return Table.Rows[CurrentIndex]["BCOLOR"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BCOLOR", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["BCOLOR"] = value;
					else
					{
						// Setting an empty string stores "", not DBNull, although both read back
						// as "" through the getter.
						Table.Rows[CurrentIndex]["BCOLOR"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BCOLOR", er, false, false);
				}
			}
		}
		/// <summary>
		/// 前景色
		/// </summary>
		public string FColor
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FCOLOR"] is DBNull)
						return "";

					// FCOLOR is returned as stored text, with "" for DBNull, a missing row or an
					// error.
					return Table.Rows[CurrentIndex]["FCOLOR"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FCOLOR", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["FCOLOR"] = value;
					else
					{
						// The colour text is written as given, with no format check.
						Table.Rows[CurrentIndex]["FCOLOR"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FCOLOR", er, false, false);
				}
			}
		}
		/// <summary>
		/// ドロップダウンキー
		/// </summary>
		public string DropDown
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DROPDOWN"] is DBNull)
						return "";

					// DROPDOWN is returned as text. An empty result can mean an empty key, DBNull
					// or a failed read.
					return Table.Rows[CurrentIndex]["DROPDOWN"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DROPDOWN", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["DROPDOWN"] = value;
					else
					{
						// The key is stored as given, and nothing here checks that it matches
						// anything.
						Table.Rows[CurrentIndex]["DROPDOWN"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DROPDOWN", er, false, false);
				}
			}
		}
		/// <summary>
		/// クラス情報
		/// </summary>
		public int FieldType
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FIELDTYPE"] is DBNull)
						return 0;
					
					// FIELDTYPE is returned as a raw int. The getter does not interpret it.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["FIELDTYPE"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FIELDTYPE", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["FIELDTYPE"] = value;
					else
					{
						// Writing FIELDTYPE does not change any other column of the row. Each
						// property touches only its own cell.
						Table.Rows[CurrentIndex]["FIELDTYPE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FIELDTYPE", er, false, false);
				}
			}
		}
		/// <summary>
		/// ボタンのタイプ
		/// </summary>
		public int BtnType
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BTNTYPE"] is DBNull)
						return 0;
					
					// BTNTYPE follows the integer pattern, falling back to 0.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["BTNTYPE"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BTNTYPE", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["BTNTYPE"] = value;
					else
					{
						// The setter does not check that the value is in a known range.
						Table.Rows[CurrentIndex]["BTNTYPE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BTNTYPE", er, false, false);
				}
			}
		}
		/// <summary>
		/// 必須属性
		/// </summary>
		public int Required
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["REQUIRED"] is DBNull)
						return 0;
					
					// A boolean REQUIRED cell converts to 1 or 0, and a numeric cell is returned
					// as its int value.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["REQUIRED"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "REQUIRED", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["REQUIRED"] = value;
					else
					{
						// Edits apply only to the row at CurrentIndex. Moving CurrentIndex before
						// the setter runs changes which row is written.
						Table.Rows[CurrentIndex]["REQUIRED"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "REQUIRED", er, false, false);
				}
			}
		}
		/// <summary>
		/// ヒント
		/// </summary>
		public string Hint
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HINT"] is DBNull)
						return "";

					// HINT text is returned verbatim, including any line breaks it holds.
					return Table.Rows[CurrentIndex]["HINT"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HINT", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["HINT"] = value;
					else
					{
						// The string is stored unchanged, and a column MaxLength, if set, makes
						// long text throw into the catch.
						Table.Rows[CurrentIndex]["HINT"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HINT", er, false, false);
				}
			}
		}
		/// <summary>
		/// 使用幅
		/// </summary>
		public int Width
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WIDTH"] is DBNull)
						return 0;
					
					// WIDTH is returned as an int. A fractional stored width such as 80.6 rounds
					// to 81.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["WIDTH"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WIDTH", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["WIDTH"] = value;
					else
					{
						// Any int is stored, including 0 or negatives, because nothing here checks
						// that a width is positive.
						Table.Rows[CurrentIndex]["WIDTH"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WIDTH", er, false, false);
				}
			}
		}
		/// <summary>
		/// ユーザSQL
		/// </summary>
		public string UserSql
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["USERSQL"] is DBNull)
						return "";

					// USERSQL text is returned verbatim as a string. This accessor neither runs
					// nor checks it.
					return Table.Rows[CurrentIndex]["USERSQL"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "USERSQL", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["USERSQL"] = value;
					else
					{
						// The text is stored as given, with no parsing or escaping in this setter.
						Table.Rows[CurrentIndex]["USERSQL"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "USERSQL", er, false, false);
				}
			}
		}
		/// <summary>
		/// テーブル名
		/// </summary>
		public string TName
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TNAME"] is DBNull)
						return "";

					// Reads the TNAME column of the current row. This is table data and is
					// distinct from the tName field used in every error message in this class.
					return Table.Rows[CurrentIndex]["TNAME"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TNAME", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["TNAME"] = value;
					else
					{
						// Writing TNAME leaves the tName field as it was, so the error messages
						// built here are unaffected.
						Table.Rows[CurrentIndex]["TNAME"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TNAME", er, false, false);
				}
			}
		}
		/// <summary>
		/// 工区
		/// </summary>
		public int SectKu
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SECTKU"] is DBNull)
						return 0;
					
					// SECTKU follows the integer pattern, with 0 for DBNull, a missing row or a
					// conversion error.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["SECTKU"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SectKu", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["SECTKU"] = value;
					else
					{
						// The new value replaces the cell outright; no merging with the old value
						// takes place.
						Table.Rows[CurrentIndex]["SECTKU"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SectKu", er, false, false);
				}
			}
		}
		/// <summary>
		/// 客先区分
		/// </summary>
		public int CustKu
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CUSTKU"] is DBNull)
						return 0;
					
					// CUSTKU is read as an int, and a numeric string cell such as "3" reads as 3.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["CUSTKU"]);
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CustKu", er, false, false);
					return 0;
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["CUSTKU"] = value;
					else
					{
						// Like the other setters, a failure here leaves the cell unchanged and is
						// only reported.
						Table.Rows[CurrentIndex]["CUSTKU"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CustKu", er, false, false);
				}
			}
		}
		/// <summary>
		/// 紐付コード
		/// </summary>
		public string LinkCust
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LINKCUST"] is DBNull)
						return "";

					// LINKCUST is returned as text, so a code with leading zeros stored in a
					// string column keeps them.
					return Table.Rows[CurrentIndex]["LINKCUST"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LinkCust", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["LINKCUST"] = value;
					else
					{
						// The code string is stored unchanged, with no lookup or validation.
						Table.Rows[CurrentIndex]["LINKCUST"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LinkCust", er, false, false);
				}
			}
		}
		/// <summary>
		/// 状態_直近入庫日
		/// </summary>
		public string FinalInDate
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FINALINDATE"] is DBNull)
						return "";

					// Date-named columns are exposed as strings: the getter returns the stored
					// value's ToString, so a DateTime cell comes back in the current culture's
					// format.
					return Table.Rows[CurrentIndex]["FINALINDATE"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FinalInDate", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["FINALINDATE"] = value;
					else
					{
						// The setter stores the given string and leaves any conversion to the
						// column's own type. Text that type cannot parse throws into the catch.
						Table.Rows[CurrentIndex]["FINALINDATE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FinalInDate", er, false, false);
				}
			}
		}
		/// <summary>
		/// 状態_直近出庫日
		/// </summary>
		public string FinalOutDate
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FINALOUTDATE"] is DBNull)
						return "";

					// FINALOUTDATE reads the same way as FINALINDATE: stored text, or "" when
					// absent or unreadable.
					return Table.Rows[CurrentIndex]["FINALOUTDATE"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FinalOutDate", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["FINALOUTDATE"] = value;
					else
					{
						// The date string is written as given, and no ordering against FINALINDATE
						// is checked.
						Table.Rows[CurrentIndex]["FINALOUTDATE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FinalOutDate", er, false, false);
				}
			}
		}
		/// <summary>
		/// 棚卸_棚卸開始日
		/// </summary>
		public string TanaSDate
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANASDATE"] is DBNull)
						return "";

					// TANASDATE is returned as text, with "" as the fallback.
					return Table.Rows[CurrentIndex]["TANASDATE"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TanaSDate", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["TANASDATE"] = value;
					else
					{
						// The value is written unchanged to the current row.
						Table.Rows[CurrentIndex]["TANASDATE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TanaSDate", er, false, false);
				}
			}
		}
		/// <summary>
		/// 棚卸_前回棚卸確定日
		/// </summary>
		public string ZenTanaDate
		{
			get
			{
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZENTANADATE"] is DBNull)
						return "";

					// ZENTANADATE is returned as text, with "" standing for DBNull, a missing row
					// or an error.
					return Table.Rows[CurrentIndex]["ZENTANADATE"].ToString();
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZenTanaDate", er, false, false);
					return "";
				}
			}
			set
			{
				try
				{
					if (AddMode)
						NewAddRow["ZENTANADATE"] = value;
					else
					{
						// As with the other date fields, the string goes straight into the row,
						// and a column of date type converts or rejects it.
						Table.Rows[CurrentIndex]["ZENTANADATE"] = value;
						if (AutoCommit)
							Post(true, false, true);
					}
				}
				catch (Exception er)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZenTanaDate", er, false, false);
				}
			}

		}

		#endregion
		#region private methods
		/// <summary>
		/// Turns a cell value into a decimal: DBNull, null and the empty-string literal give 0, and
		/// anything else is converted by converter.ConvD.
		/// </summary>
		private decimal ToDecimal(object val)
		{
			if (val == DBNull.Value || val == null || (object)"" == val)
				return 0;

			// This method has no try around ConvD, so any exception it raises reaches the caller,
			// unlike in the property accessors above.
			return converter.ConvD(val);
		}

		#endregion private methods
	}
}

/*
 * Maps columns of one table row to typed properties of DataRowEditor, so callers read and write
 * cells without handling the DataRow themselves. Every getter reads the row at CurrentIndex in
 * Table. A missing row or a DBNull cell becomes an empty string, 0 or decimal.Zero, and any thrown
 * exception is reported through errorHandler and turned into that same default. Every setter
 * writes to NewAddRow while AddMode is on, and otherwise to the row at CurrentIndex, then calls
 * Post when AutoCommit is set. The properties share CurrentIndex, Table, AddMode, NewAddRow,
 * AutoCommit and tName with the rest of the class, so CurrentIndex must point at the intended row
 * before any read or write.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace AlneNix
{
	public partial class DataRowEditor
	{
		/// <summary>
		/// String view of the KDATE column. A blank cell and an index past the last row both read
		/// as an empty string, so the value alone cannot tell a caller which case occurred.
		/// </summary>
		public string KDate
		{
			// Reads only from Table, never from NewAddRow. While AddMode is on, a value just
			// assigned through the setter is not what this getter returns.
			get
			{
				// Held as object and cast on return. The cast sits outside the try, so every path
				// must leave a string here, and the empty-string defaults make sure it does.
				object result;
				try
				{
					// The short-circuit OR checks the row count before indexing, so CurrentIndex
					// equal to Rows.Count (for example 0 on an empty table) yields an empty string
					// instead of throwing. A negative CurrentIndex passes this test, throws inside
					// Rows[...], and lands in the catch below.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KDATE"] is DBNull)
					{
						result = "";
					}
					else
					{
						// ToString renders whatever type the column holds; if the cell holds a
						// DateTime, the text follows the current culture's date format.
						result = Table.Rows[CurrentIndex]["KDATE"].ToString();
					}
				}
				catch (Exception e)
				{
					// The report joins three translated messages, tName and the label "KDate". The
					// two false arguments are the same in every property of this file.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KDate", e, false, false);
					// Falling back to an empty string lets callers keep running after a failed
					// read, such as a column name the table does not have.
					result = "";
				}
				return (string)result;
			}
			// The setter gives no sign of success. A failed assignment is logged in the catch and
			// the value is dropped, so the row keeps its previous content.
			set
			{
				try
				{
					// In add mode the value goes only into NewAddRow and Post is not called, so
					// nothing reaches Table through this property until the add is completed by
					// other code in the class.
					if (AddMode)
					{
						NewAddRow["KDATE"] = value;
					}
					else
					{
						// Unlike the getter, there is no row-count check here. An index outside
						// the rows throws and ends in the catch with nothing written.
						Table.Rows[CurrentIndex]["KDATE"] = value;
						if (AutoCommit)
						{
							// With AutoCommit on, each single-column assignment runs its own Post.
							// Setting five columns one after another therefore calls Post five
							// times.
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KDate", e, false, false);
				}
			}
		}

		/// <summary>
		/// String view of the KTIME column, built like KDate: same empty-string defaults, same
		/// add-mode and auto-commit path, reported under the label "KTime".
		/// </summary>
		public string KTime
		{
			get
			{
				object result;
				try
				{
					// Two cases share this branch: asking for index 3 on a table with 3 rows, and
					// a DBNull cell in an existing row; both give an empty string.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KTIME"] is DBNull)
					{
						result = "";
					}
					else
					{
						result = Table.Rows[CurrentIndex]["KTIME"].ToString();
					}
				}
				catch (Exception e)
				{
					// Any exception from the lookup or from ToString reaches here, and the getter
					// still returns normally.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KTime", e, false, false);
					result = "";
				}
				return (string)result;
			}
			set
			{
				try
				{
					// AddMode decides the target row on every assignment, so switching modes
					// between two assignments sends them to different rows.
					if (AddMode)
					{
						NewAddRow["KTIME"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["KTIME"] = value;
						if (AutoCommit)
						{
							// Post receives the same three arguments from every setter in this
							// file.
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KTime", e, false, false);
				}
			}
		}

		/// <summary>
		/// Integer view of the RID column. Reads return 0 for no row, for DBNull and for any
		/// exception, so a caller also sees 0 when the read failed.
		/// </summary>
		public int RecordId
		{
			get
			{
				object result;
				try
				{
					// For RecordId, an empty table and a DBNull RID both fall into this branch and
					// produce 0.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RID"] is DBNull)
					{
						result = 0;
					}
					else
					{
						// Convert.ToInt32 accepts any IConvertible cell. A string "42" becomes 42,
						// and a decimal is rounded to the nearest even integer (2.5 becomes 2, 3.5
						// becomes 4). A value beyond Int32 range throws OverflowException, which
						// the catch turns into 0.
						result = Convert.ToInt32(Table.Rows[CurrentIndex]["RID"]);
					}
				}
				catch (Exception e)
				{
					// Here the label equals the column name RID rather than the property name.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RID", e, false, false);
					result = 0;
				}
				// Both branches store a boxed int, so this unboxing cast matches. Storing a long
				// or a decimal in result would throw InvalidCastException here, outside the try.
				return (int)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// The int is boxed into the DataRow, and ADO.NET converts it to the
						// column's DataType. A conversion that fails throws into the catch,
						// leaving NewAddRow unchanged for this column.
						NewAddRow["RID"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["RID"] = value;
						if (AutoCommit)
						{
							// Post runs only after the cell has been written, so it sees the new
							// value of RID.
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RID", e, false, false);
				}
			}
		}

		/// <summary>
		/// Integer view of the PLEVEL column, with 0 as the result for a missing row, DBNull or an
		/// error.
		/// </summary>
		public int PLevel
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PLEVEL"] is DBNull)
					{
						result = 0;
					}
					else
					{
						// A cell holding 7.0 as a double converts to 7. A string such as "abc"
						// throws FormatException, and the getter then returns 0.
						result = Convert.ToInt32(Table.Rows[CurrentIndex]["PLEVEL"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PLevel", e, false, false);
					result = 0;
				}
				return (int)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// Writes into NewAddRow without touching the row at CurrentIndex, so
						// CurrentIndex may even be out of range while in add mode.
						NewAddRow["PLEVEL"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["PLEVEL"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PLevel", e, false, false);
				}
			}
		}

		/// <summary>
		/// Integer view of the OYABUN column. The property name and the reported label "OyaBun"
		/// both differ from the column name, so search for OYABUN when tracing the stored data.
		/// </summary>
		public int ParentCode
		{
			get
			{
				object result;
				try
				{
					// A parent value of 0 from this getter can mean a stored 0, a DBNull cell, or
					// no row at the current index.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OYABUN"] is DBNull)
					{
						result = 0;
					}
					else
					{
						result = Convert.ToInt32(Table.Rows[CurrentIndex]["OYABUN"]);
					}
				}
				catch (Exception e)
				{
					// The label "OyaBun" identifies this property in the error report.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaBun", e, false, false);
					result = 0;
				}
				return (int)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OYABUN"] = value;
					}
					else
					{
						// Assigning 0 stores a real 0 rather than DBNull, so after the write the
						// cell is no longer null.
						Table.Rows[CurrentIndex]["OYABUN"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaBun", e, false, false);
				}
			}
		}

		/// <summary>
		/// String view of the OYANAME column; reads return an empty string for a missing row,
		/// DBNull or an error.
		/// </summary>
		public string OyaName
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OYANAME"] is DBNull)
					{
						result = "";
					}
					else
					{
						// A cell holding an empty string and a DBNull cell give the same result
						// here.
						result = Table.Rows[CurrentIndex]["OYANAME"].ToString();
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaName", e, false, false);
					result = "";
				}
				return (string)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// No trimming or length check is made here. A string longer than a
						// MaxLength set on the column is rejected by the DataRow and ends in the
						// catch.
						NewAddRow["OYANAME"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OYANAME"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaName", e, false, false);
				}
			}
		}

		/// <summary>
		/// String view of the HOKANNAME column, reported under the label "HokanName".
		/// </summary>
		public string HokanName
		{
			get
			{
				object result;
				try
				{
					// The Rows.Count test is evaluated first, so the column name is only looked up
					// when a row exists.
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HOKANNAME"] is DBNull)
					{
						result = "";
					}
					else
					{
						result = Table.Rows[CurrentIndex]["HOKANNAME"].ToString();
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HokanName", e, false, false);
					result = "";
				}
				return (string)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HOKANNAME"] = value;
					}
					else
					{
						// Writing the same text the cell already holds still calls Post when
						// AutoCommit is set, because no comparison is made.
						Table.Rows[CurrentIndex]["HOKANNAME"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HokanName", e, false, false);
				}
			}
		}

		/// <summary>
		/// String view of the NOUBANAME column, reported under the label "NoubaName".
		/// </summary>
		public string NoubaName
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NOUBANAME"] is DBNull)
					{
						result = "";
					}
					else
					{
						// Numbers stored in this column would come back as their ToString text,
						// for example 15 as "15".
						result = Table.Rows[CurrentIndex]["NOUBANAME"].ToString();
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NoubaName", e, false, false);
					result = "";
				}
				return (string)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// NewAddRow must exist while AddMode is on. If it is null, the indexer
						// throws and the catch reports the failure.
						NewAddRow["NOUBANAME"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["NOUBANAME"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NoubaName", e, false, false);
				}
			}
		}

		/// <summary>
		/// String view of the OYALOTNAME column, reported under the label "OyaLotName".
		/// </summary>
		public string OyaLotName
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OYALOTNAME"] is DBNull)
					{
						result = "";
					}
					else
					{
						result = Table.Rows[CurrentIndex]["OYALOTNAME"].ToString();
					}
				}
				catch (Exception e)
				{
					// The getter resets result to an empty string even if the exception came after
					// an earlier assignment.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaLotName", e, false, false);
					result = "";
				}
				return (string)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OYALOTNAME"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OYALOTNAME"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaLotName", e, false, false);
				}
			}
		}

		/// <summary>
		/// Integer view of the RCNO column, reported under the label "RcNo".
		/// </summary>
		public int RecordNumber
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RCNO"] is DBNull)
					{
						result = 0;
					}
					else
					{
						// A stored value of 2147483648 or more overflows Int32. The catch then
						// returns 0, which cannot be told apart from a DBNull cell.
						result = Convert.ToInt32(Table.Rows[CurrentIndex]["RCNO"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RcNo", e, false, false);
					result = 0;
				}
				return (int)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// The int is stored as given. No range or uniqueness check on RCNO is made
						// here.
						NewAddRow["RCNO"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["RCNO"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RcNo", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the SGAKU column. Every default in this property is decimal.Zero.
		/// </summary>
		public decimal SubtotalAmount
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SGAKU"] is DBNull)
					{
						// Uses decimal.Zero rather than the literal 0, because a boxed int could
						// not be unboxed as decimal by the return cast, which would throw
						// InvalidCastException outside the try.
						result = decimal.Zero;
					}
					else
					{
						// Convert.ToDecimal handles integer, double and numeric string cells. A
						// double 12.5 gives 12.5m, while a string parsed in the current culture
						// that does not match throws FormatException, and the catch returns
						// decimal.Zero.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["SGAKU"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SGaku", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// The decimal is boxed and converted to the column's DataType. If SGAKU is
						// an integer column, ADO.NET's conversion decides how a fraction such as
						// 10.5m is stored.
						NewAddRow["SGAKU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["SGAKU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SGaku", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the mixed-case column MySGaku. DataRow lookup by name falls back to a
		/// case-insensitive match when no exact match exists, so the casing here need not equal the
		/// table's.
		/// </summary>
		public decimal MySubtotalAmount
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MySGaku"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["MySGaku"]);
					}
				}
				catch (Exception e)
				{
					// The label "MySGaku" matches the column name as written in this property.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MySGaku", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// Like every setter here, this writes one column only; related amounts
						// such as SGAKU are not recalculated by this property.
						NewAddRow["MySGaku"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["MySGaku"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MySGaku", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the MGaku column, reported under the label "MGaku".
		/// </summary>
		public decimal MiscAmount
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MGaku"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// A negative stored amount such as -300 comes back unchanged as -300m; no
						// sign or range rule is applied.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["MGaku"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MGaku", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["MGaku"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["MGaku"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MGaku", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the MyMGaku column, reported under the label "MyMGaku".
		/// </summary>
		public decimal MyMiscAmount
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MyMGaku"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// Only the current row is read, so there is no total across rows here.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["MyMGaku"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MyMGaku", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["MyMGaku"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["MyMGaku"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MyMGaku", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the AGAKU column, reported under the label "AGaku".
		/// </summary>
		public decimal AdjustedAmount
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["AGAKU"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// An integer cell such as 1500 converts exactly to 1500m.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["AGAKU"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AGaku", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["AGAKU"] = value;
					}
					else
					{
						// With AddMode off and AutoCommit off, the new value stays only in the
						// DataRow until Post is called by other code.
						Table.Rows[CurrentIndex]["AGAKU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AGaku", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the MyAGaku column, reported under the label "MyAGaku".
		/// </summary>
		public decimal MyAdjustedAmount
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MyAGaku"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// Convert.ToDecimal keeps decimal precision, so a stored 0.1m reads back
						// as exactly 0.1m.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["MyAGaku"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MyAGaku", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["MyAGaku"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["MyAGaku"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MyAGaku", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the ATank column; the property name and the label both match the column
		/// name.
		/// </summary>
		public decimal ATank
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ATank"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// A double cell such as 0.1 converts to decimal at about fifteen
						// significant digits, giving 0.1m.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["ATank"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ATank", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["ATank"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["ATank"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ATank", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the STank column, reported under the label "STank".
		/// </summary>
		public decimal SurplusTank
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["STank"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// A DBNull cell never reaches this conversion, because the branch above
						// returns decimal.Zero first.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["STank"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STank", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["STank"] = value;
					}
					else
					{
						// For a row fetched from a table, this assignment marks it Modified in
						// ADO.NET row state, whether or not Post follows.
						Table.Rows[CurrentIndex]["STank"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STank", e, false, false);
				}
			}
		}

		/// <summary>
		/// Integer view of the CKUBU column, reported under the label "CKubu".
		/// </summary>
		public int ClassGrade
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CKUBU"] is DBNull)
					{
						result = 0;
					}
					else
					{
						// A cell holding the string "3" converts to 3, and " 3 " with surrounding
						// spaces also parses, since Int32 parsing allows leading and trailing
						// white space.
						result = Convert.ToInt32(Table.Rows[CurrentIndex]["CKUBU"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CKubu", e, false, false);
					result = 0;
				}
				return (int)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// In add mode, a later read of ClassGrade still shows the row at
						// CurrentIndex, not this new value.
						NewAddRow["CKUBU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["CKUBU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CKubu", e, false, false);
				}
			}
		}

		/// <summary>
		/// First of twelve decimal properties, Himoku1 to Himoku12, that map the columns HIMOKU1 to
		/// HIMOKU12 and differ only in column name and label.
		/// </summary>
		public decimal Himoku1
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU1"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						// The getter for each Himoku column converts its own cell; none of them
						// depends on another.
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU1"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku1", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU1"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU1"] = value;
						if (AutoCommit)
						{
							// Setting Himoku1 to 1200.50m with AddMode off and AutoCommit on
							// writes HIMOKU1 of the row at CurrentIndex, then calls Post.
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku1", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU2 column, reported under the label "Himoku2".
		/// </summary>
		public decimal Himoku2
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU2"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU2"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku2", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU2"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU2"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku2", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU3 column, reported under the label "Himoku3".
		/// </summary>
		public decimal Himoku3
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU3"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU3"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku3", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU3"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU3"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku3", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU4 column, reported under the label "Himoku4".
		/// </summary>
		public decimal Himoku4
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU4"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU4"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku4", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU4"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU4"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku4", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU5 column, reported under the label "Himoku5".
		/// </summary>
		public decimal Himoku5
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU5"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU5"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku5", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// In add mode, assigning 0m here stores a real zero in NewAddRow, while
						// leaving the property unset keeps whatever NewAddRow already holds.
						NewAddRow["HIMOKU5"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU5"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku5", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU6 column, reported under the label "Himoku6".
		/// </summary>
		public decimal Himoku6
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU6"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU6"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku6", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU6"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU6"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku6", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU7 column, reported under the label "Himoku7".
		/// </summary>
		public decimal Himoku7
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU7"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU7"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku7", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU7"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU7"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku7", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU8 column, reported under the label "Himoku8".
		/// </summary>
		public decimal Himoku8
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU8"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU8"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku8", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU8"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU8"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku8", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU9 column, reported under the label "Himoku9".
		/// </summary>
		public decimal Himoku9
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU9"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU9"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku9", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU9"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU9"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku9", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU10 column, reported under the label "Himoku10".
		/// </summary>
		public decimal Himoku10
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU10"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU10"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku10", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU10"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU10"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku10", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU11 column, reported under the label "Himoku11".
		/// </summary>
		public decimal Himoku11
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU11"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU11"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku11", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU11"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU11"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku11", e, false, false);
				}
			}
		}

		/// <summary>
		/// Decimal view of the HIMOKU12 column, the last of the Himoku series, reported under the
		/// label "Himoku12".
		/// </summary>
		public decimal Himoku12
		{
			get
			{
				object result;
				try
				{
					if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU12"] is DBNull)
					{
						result = decimal.Zero;
					}
					else
					{
						result = Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU12"]);
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku12", e, false, false);
					result = decimal.Zero;
				}
				return (decimal)result;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["HIMOKU12"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["HIMOKU12"] = value;
						if (AutoCommit)
						{
							// As in every setter of this file, Post is reached only outside add
							// mode and only when AutoCommit is true. An exception from Post itself
							// is caught just below and reported under this property's label.
							Post(true, false, true);
						}
					}
				}
				catch (Exception e)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku12", e, false, false);
				}
			}
		}
	}
}

/*
 * Exposes each column of the editor's current row as a typed property, so callers read and write
 * fields by name instead of indexing the DataTable themselves. Every getter reads
 * Table.Rows[CurrentIndex] and returns 0 or an empty string when the index is past the last row,
 * when the cell is DBNull, or when reading or converting throws. Every setter branches on AddMode.
 * In add mode it writes only to NewAddRow and never posts. Otherwise it writes the current row
 * and, when AutoCommit is set, calls Post straight away. No failure reaches the caller; each is
 * passed to errorHandler.InCatch with a message built from translated fragments, tName and the
 * property name.
 */
using System;
namespace AlneNix
{
	public partial class DataRowEditor
	{
		/// <summary>
		/// NewBun is the only int property in this file; the rest are decimal or string, but all
		/// follow the same read, write and error pattern.
		/// </summary>
		public int NewBun
		{
			get
			{
				try
				{
					// The length test comes first so that || short-circuits and the row is never
					// indexed when CurrentIndex is at or past Rows.Count. For example,
					// CurrentIndex 0 on an empty table returns 0 instead of throwing. A DBNull
					// cell also gives 0, so callers cannot tell an empty cell from a stored zero.
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWBUN"] is DBNull))
					{
						return 0;
					}
					// Convert.ToInt32 accepts any convertible cell type. A stored decimal 7.5
					// rounds to the even value 8 and 6.5 rounds to 6. A string "12" parses to 12,
					// and a non-numeric string throws into the catch below.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["NEWBUN"]);
				}
				catch (Exception ex)
				{
					// Errors are reported and not rethrown. The message joins three translated
					// fragments with tName and the literal property name, so the log shows which
					// table and which field failed.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewBun", ex, false, false);
				}
				// Reached only after the catch, so any failure in the getter, including a negative
				// CurrentIndex, reads as 0 to the caller.
				return 0;
			}
			set
			{
				try
				{
					// AddMode picks the target row. The getter always reads
					// Table.Rows[CurrentIndex] and never NewAddRow, so in add mode a write and a
					// following read of NewBun can touch different rows.
					if (AddMode)
					{
						// Nothing is posted in add mode; this branch only fills the pending row.
						NewAddRow["NEWBUN"] = value;
					}
					else
					{
						// The setter does not repeat the getter's bounds check. An out-of-range
						// CurrentIndex throws here, so nothing is written and the catch reports
						// the failure.
						Table.Rows[CurrentIndex]["NEWBUN"] = value;
						if (AutoCommit)
						{
							// Post runs only after the cell has been assigned. If Post throws, the
							// new value stays in the row and the failure reaches only
							// errorHandler. Each property assignment posts on its own, so setting
							// five fields with AutoCommit on calls Post five times.
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewBun", ex, false, false);
				}
			}
		}
		public string OldAKubu
		{
			get
			{
				try
				{
					// Out-of-range and DBNull both give an empty string and never null, so callers
					// can use string members on the result without a null check.
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDAKUBU"] is DBNull))
					{
						return "";
					}
					// String getters have no conversion step that can fail, unlike the numeric
					// ones; only a failure while indexing the row reaches the catch.
					return Table.Rows[CurrentIndex]["OLDAKUBU"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldAKubu", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// If the column's type is not string, DataRow converts the assigned text
						// to that type, and a failed conversion lands in the catch with nothing
						// stored.
						NewAddRow["OLDAKUBU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDAKUBU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldAKubu", ex, false, false);
				}
			}
		}
		public string NewAKubu
		{
			get
			{
				try
				{
					// Reading past the end, for example CurrentIndex 3 on a table of 3 rows,
					// returns an empty string instead of throwing.
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWAKUBU"] is DBNull))
					{
						return "";
					}
					return Table.Rows[CurrentIndex]["NEWAKUBU"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewAKubu", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWAKUBU"] = value;
					}
					else
					{
						// Each Old and New pair uses two separate cells. Setting NewAKubu never
						// changes OldAKubu, and each assignment posts by itself.
						Table.Rows[CurrentIndex]["NEWAKUBU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewAKubu", ex, false, false);
				}
			}
		}
		public string OldHokan
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDHOKAN"] is DBNull))
					{
						return "";
					}
					// An empty string stored in the cell and a DBNull cell come back the same, so
					// the getter cannot show which one is present.
					return Table.Rows[CurrentIndex]["OLDHOKAN"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldHokan", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDHOKAN"] = value;
					}
					else
					{
						// With AutoCommit off, the change stays only in the DataRow until a later
						// Post. It is readable at once through the getter, because the getter
						// reads the same row.
						Table.Rows[CurrentIndex]["OLDHOKAN"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldHokan", ex, false, false);
				}
			}
		}
		public string NewHokan
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWHOKAN"] is DBNull))
					{
						return "";
					}
					// The cell's own ToString is returned as is, with no trimming, so any padding
					// stored in the column stays in the result.
					return Table.Rows[CurrentIndex]["NEWHOKAN"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewHokan", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWHOKAN"] = value;
					}
					else
					{
						// Assigning null or an empty string is passed straight to the DataRow;
						// this setter does no validation or trimming of its own.
						Table.Rows[CurrentIndex]["NEWHOKAN"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewHokan", ex, false, false);
				}
			}
		}
		public string OldMoto
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDMOTO"] is DBNull))
					{
						return "";
					}
					// Same guard order as every getter here. Swapping the two tests would index
					// the row before the count check and throw on an empty table.
					return Table.Rows[CurrentIndex]["OLDMOTO"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldMoto", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDMOTO"] = value;
					}
					else
					{
						// In edit mode the row at CurrentIndex is changed in place. Moving
						// CurrentIndex between setting fields sends later writes to a different
						// row.
						Table.Rows[CurrentIndex]["OLDMOTO"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldMoto", ex, false, false);
				}
			}
		}
		public string NewMoto
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWMOTO"] is DBNull))
					{
						return "";
					}
					// Nothing is cached: each read goes to the DataTable again, so changes made to
					// the row by other means show up at once.
					return Table.Rows[CurrentIndex]["NEWMOTO"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewMoto", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWMOTO"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["NEWMOTO"] = value;
						if (AutoCommit)
						{
							// Post is called with the same three arguments in every setter in this
							// file, so a change to that call has to be repeated in each property.
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewMoto", ex, false, false);
				}
			}
		}
		/// <summary>
		/// First of the decimal properties; every decimal getter below returns 0m for out-of-range,
		/// DBNull and failed conversion alike.
		/// </summary>
		public decimal OldKVol
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDKVOL"] is DBNull))
					{
						return 0m;
					}
					// Convert.ToDecimal accepts int, double and string cells. An int 5 gives 5m, a
					// double keeps at most 15 significant digits, and a string is parsed with the
					// current culture, so "1,5" and "1.5" can read differently on different
					// machines.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDKVOL"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldKVol", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// The decimal is boxed into the cell, and the column's type decides how it
						// is stored. A value that the column cannot hold throws into the catch.
						NewAddRow["OLDKVOL"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDKVOL"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldKVol", ex, false, false);
				}
			}
		}
		public decimal NewKVol
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWKVOL"] is DBNull))
					{
						return 0m;
					}
					// A stored zero and a DBNull cell both read as 0m.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWKVOL"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewKVol", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWKVOL"] = value;
					}
					else
					{
						// Setting 0m stores the number zero and not DBNull, so after a round trip
						// through this property a cell that was DBNull no longer is.
						Table.Rows[CurrentIndex]["NEWKVOL"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewKVol", ex, false, false);
				}
			}
		}
		public decimal OldJitu
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDJITU"] is DBNull))
					{
						return 0m;
					}
					// A string cell that is blank or not numeric makes Convert.ToDecimal throw.
					// The error is logged and the caller still gets 0m.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDJITU"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldJitu", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDJITU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDJITU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldJitu", ex, false, false);
				}
			}
		}
		public decimal NewJitu
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWJITU"] is DBNull))
					{
						return 0m;
					}
					// No rounding is applied; the decimal comes back with whatever scale the cell
					// holds, for example 2.50 stays 2.50m.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWJITU"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewJitu", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWJITU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["NEWJITU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewJitu", ex, false, false);
				}
			}
		}
		/// <summary>
		/// OldJitu0 reads and writes its own column, OLDJITU0, and never the OLDJITU column behind
		/// OldJitu; setting one never updates the other.
		/// </summary>
		public decimal OldJitu0
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDJITU0"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDJITU0"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldJitu0", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDJITU0"] = value;
					}
					else
					{
						// In edit mode this writes the OLDJITU0 cell of the current row, then
						// posts if AutoCommit is on.
						Table.Rows[CurrentIndex]["OLDJITU0"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldJitu0", ex, false, false);
				}
			}
		}
		public decimal NewJitu0
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWJITU0"] is DBNull))
					{
						return 0m;
					}
					// Same conversion rules as NewJitu, applied to the separate NEWJITU0 cell.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWJITU0"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewJitu0", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWJITU0"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["NEWJITU0"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewJitu0", ex, false, false);
				}
			}
		}
		public decimal OldPrice
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDPRICE"] is DBNull))
					{
						return 0m;
					}
					// Prices are read one cell at a time; nothing in this file derives a price
					// from quantity or amount.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDPRICE"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldPrice", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDPRICE"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDPRICE"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldPrice", ex, false, false);
				}
			}
		}
		public decimal NewPrice
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWPRICE"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWPRICE"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewPrice", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWPRICE"] = value;
					}
					else
					{
						// No value here is derived from another: setting NewPrice does not
						// recompute NewGaku or NewDiscount, so callers must set each field they
						// need.
						Table.Rows[CurrentIndex]["NEWPRICE"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewPrice", ex, false, false);
				}
			}
		}
		public decimal OldGaku
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDGAKU"] is DBNull))
					{
						return 0m;
					}
					// Returns the stored amount cell as it is, with no recalculation from price or
					// quantity.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDGAKU"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldGaku", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDGAKU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDGAKU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldGaku", ex, false, false);
				}
			}
		}
		public decimal NewGaku
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWGAKU"] is DBNull))
					{
						return 0m;
					}
					// A failed conversion is logged under the name "NewGaku" and read as 0m, which
					// looks the same as a real zero amount.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWGAKU"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewGaku", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWGAKU"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["NEWGAKU"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewGaku", ex, false, false);
				}
			}
		}
		public decimal OldDiscount
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDDISCOUNT"] is DBNull))
					{
						return 0m;
					}
					// A discount of 0m may mean a stored zero, a DBNull cell, an index past the
					// end or a failed conversion; the getter does not tell these apart.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDDISCOUNT"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldDiscount", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDDISCOUNT"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDDISCOUNT"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldDiscount", ex, false, false);
				}
			}
		}
		public decimal NewDiscount
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWDISCOUNT"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWDISCOUNT"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewDiscount", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWDISCOUNT"] = value;
					}
					else
					{
						// Negative values are passed to the row unchanged; this setter places no
						// range limit on the discount.
						Table.Rows[CurrentIndex]["NEWDISCOUNT"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewDiscount", ex, false, false);
				}
			}
		}
		public string OldFDate
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDFDATE"] is DBNull))
					{
						return "";
					}
					// Returned as text. If the column holds a DateTime value, ToString formats it
					// with the current culture, so string comparisons on this result depend on
					// that culture.
					return Table.Rows[CurrentIndex]["OLDFDATE"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldFDate", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDFDATE"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDFDATE"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldFDate", ex, false, false);
				}
			}
		}
		public string NewFDate
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWFDATE"] is DBNull))
					{
						return "";
					}
					return Table.Rows[CurrentIndex]["NEWFDATE"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewFDate", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// In add mode the string goes to NewAddRow. A DateTime column would parse
						// it on assignment, and a string it cannot parse throws into the catch.
						NewAddRow["NEWFDATE"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["NEWFDATE"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewFDate", ex, false, false);
				}
			}
		}
		public decimal OldZaik
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDZAIK"] is DBNull))
					{
						return 0m;
					}
					// Same decimal rules as the properties above: 0m for a missing row, DBNull or
					// a bad cell.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDZAIK"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldZaik", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDZAIK"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDZAIK"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldZaik", ex, false, false);
				}
			}
		}
		public decimal NewZaik
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWZAIK"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWZAIK"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewZaik", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWZAIK"] = value;
					}
					else
					{
						// Edit-mode write followed by an optional Post. A throw from Post leaves
						// the new value in the row.
						Table.Rows[CurrentIndex]["NEWZAIK"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewZaik", ex, false, false);
				}
			}
		}
		public decimal OldZaikK
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDZAIKK"] is DBNull))
					{
						return 0m;
					}
					// The OLDZAIKK cell is separate from OLDZAIK, so the two properties change
					// independently.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDZAIKK"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldZaikK", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDZAIKK"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDZAIKK"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldZaikK", ex, false, false);
				}
			}
		}
		public decimal NewZaikK
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWZAIKK"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWZAIKK"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewZaikK", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWZAIKK"] = value;
					}
					else
					{
						// Assigning the same value twice still runs Post each time when AutoCommit
						// is on; this setter does not compare the new value with the old one.
						Table.Rows[CurrentIndex]["NEWZAIKK"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewZaikK", ex, false, false);
				}
			}
		}
		/// <summary>
		/// The property is named OldStockM, but it reads and writes the OLDZAIKM column and reports
		/// "OldZaikM" in its error text, so search the logs for that name.
		/// </summary>
		public decimal OldStockM
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDZAIKM"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDZAIKM"]);
				}
				catch (Exception ex)
				{
					// The name in the message comes from this literal and not from the property,
					// so it reads "OldZaikM" here.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldZaikM", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDZAIKM"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDZAIKM"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldZaikM", ex, false, false);
				}
			}
		}
		/// <summary>
		/// NewStockM is mapped to the NEWZAIKM column, and its errors are logged under "NewZaikM".
		/// </summary>
		public decimal NewStockM
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWZAIKM"] is DBNull))
					{
						return 0m;
					}
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWZAIKM"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewZaikM", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWZAIKM"] = value;
					}
					else
					{
						// Writes NEWZAIKM in the current row. Code that looks up the column by the
						// property's name will not find a NEWSTOCKM column.
						Table.Rows[CurrentIndex]["NEWZAIKM"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewZaikM", ex, false, false);
				}
			}
		}
		public string OldNouba
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDNOUBA"] is DBNull))
					{
						return "";
					}
					// Unlike the numeric getters, this one cannot fail on the cell's contents,
					// only on indexing the row.
					return Table.Rows[CurrentIndex]["OLDNOUBA"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldNouba", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["OLDNOUBA"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDNOUBA"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldNouba", ex, false, false);
				}
			}
		}
		public string NewNouba
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["NEWNOUBA"] is DBNull))
					{
						return "";
					}
					return Table.Rows[CurrentIndex]["NEWNOUBA"].ToString();
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewNouba", ex, false, false);
				}
				return "";
			}
			set
			{
				try
				{
					if (AddMode)
					{
						NewAddRow["NEWNOUBA"] = value;
					}
					else
					{
						// Writes NEWNOUBA in the current row. OldNouba, which reads OLDNOUBA, is
						// left as it was.
						Table.Rows[CurrentIndex]["NEWNOUBA"] = value;
						if (AutoCommit)
						{
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewNouba", ex, false, false);
				}
			}
		}
		/// <summary>
		/// OldSousuuIn follows the decimal pattern: 0m on a missing row, a DBNull cell or a failed
		/// conversion, with the error logged under "OldSousuuIn".
		/// </summary>
		public decimal OldSousuuIn
		{
			get
			{
				try
				{
					if ((CurrentIndex >= Table.Rows.Count) || (Table.Rows[CurrentIndex]["OLDSOUSUUIN"] is DBNull))
					{
						return 0m;
					}
					// Any numeric or numeric-string cell is converted. A value outside the decimal
					// range, such as a very large double, throws an OverflowException, which the
					// catch turns into 0m.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDSOUSUUIN"]);
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSousuuIn", ex, false, false);
				}
				return 0m;
			}
			set
			{
				try
				{
					if (AddMode)
					{
						// Add-mode writes are never posted here, so nothing in this setter commits
						// the new row.
						NewAddRow["OLDSOUSUUIN"] = value;
					}
					else
					{
						Table.Rows[CurrentIndex]["OLDSOUSUUIN"] = value;
						if (AutoCommit)
						{
							// This is the same immediate Post as in every setter above, run only
							// when the assignment to the current row has succeeded and AutoCommit
							// is set.
							Post(true, false, true);
						}
					}
				}
				catch (Exception ex)
				{
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSousuuIn", ex, false, false);
				}
			}
		}
	}
}

/*
 * Typed accessors read and write single columns of the DataRowEditor's current row, one property
 * per column. Each getter reads Table.Rows[CurrentIndex]. It turns DBNull, or an index at or past
 * Rows.Count, into 0 or an empty string, and converts other values with Convert.ToInt32,
 * Convert.ToDecimal or ToString. Each setter writes into NewAddRow while AddMode is true.
 * Otherwise it writes into the current table row and then calls Post when AutoCommit is true. Any
 * exception goes to errorHandler.InCatch with a translated message naming tName and a label.
 * CurrentIndex, AddMode, NewAddRow and AutoCommit are shared state that these accessors read but
 * never change.
 */
using System;

namespace AlneNix{
	public partial class DataRowEditor{

		public int HikiKu{
			get{
				try{
					// The count test runs first and short-circuits the DBNull test, so an index
					// past the end returns 0 without touching the indexer: 5 on a five-row table
					// is one example. A negative index is not covered by this test, so the indexer
					// throws and the catch returns 0.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIKIKU"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["HIKIKU"]);
				}
				catch(Exception ex){
					// The message joins three translated fragments, the table name tName and a
					// literal label, so renaming the property leaves the logged label unchanged.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiKu",ex, false, false);
					// A failed conversion also reads as 0, so callers see the same value for an
					// unreadable column as for a null one; only the error handler records the
					// difference.
					return 0;
				}
			}
			set{
				try{
					// In add mode the value goes only to NewAddRow and Post is not called, so
					// AutoCommit affects edits of existing rows alone. NewAddRow must be non-null
					// while AddMode is true, or the assignment throws and the catch reports it.
					if(AddMode)
						NewAddRow["HIKIKU"] = value;
					else
					{
						// With CurrentIndex at or past Rows.Count this indexer throws before
						// anything is written, and control jumps to the catch without reaching
						// Post.
						Table.Rows[CurrentIndex]["HIKIKU"] = value;
						// Post runs once per assignment, so setting three columns one after
						// another with AutoCommit on posts three times.
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiKu",ex, false, false);
				}
			}
		}

		public decimal HikiLotS{
			get{
				try{
					// Convert.ToDecimal accepts any numeric column and numeric text; text such as
					// "abc" raises FormatException, which the catch turns into 0.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIKILOTS"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIKILOTS"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiLotS",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					// The getter never looks at AddMode, so after this setter writes to NewAddRow,
					// reading HikiLotS still returns the value from the row at CurrentIndex.
					if(AddMode)
						NewAddRow["HIKILOTS"] = value;
					else
					{
						// The DataRow converts the decimal to the column's DataType; a value the
						// column cannot hold makes the assignment throw, and the row keeps its
						// previous value.
						Table.Rows[CurrentIndex]["HIKILOTS"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiLotS",ex, false, false);
				}
			}
		}

		public int MinasiKubu{
			get{
				try{
					// Convert.ToInt32 rounds a fractional stored value to the nearest integer with
					// ties to even, so 2.5 reads as 2, 3.5 as 4 and 2.4 as 2.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MINASIKUBU"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["MINASIKUBU"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MinasiKubu",ex, false, false);
					return 0;
				}
			}
			set{
				try{
					if(AddMode)
						NewAddRow["MINASIKUBU"] = value;
					else
					{
						Table.Rows[CurrentIndex]["MINASIKUBU"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MinasiKubu",ex, false, false);
				}
			}
		}

		public decimal MinasiGendo{
			get{
				try{
					// Read as decimal, so fractional digits survive: a stored 0.75 reads back as
					// 0.75, where an int property such as MinasiKubu would give 1.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MINASIGENDO"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["MINASIGENDO"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MinasiGendo",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["MINASIGENDO"] = value;
					else
					{
						Table.Rows[CurrentIndex]["MINASIGENDO"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MinasiGendo",ex, false, false);
				}
			}
		}

		public string Compo{
			get{
				try{
					// An out-of-range index, DBNull and a stored empty string all read as "", so
					// this property cannot tell a missing value from blank text.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["COMPO"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["COMPO"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Compo",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["COMPO"] = value;
					else
					{
						// Assigning "" stores an empty string rather than DBNull, yet the getter
						// returns "" in both cases.
						Table.Rows[CurrentIndex]["COMPO"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Compo",ex, false, false);
				}
			}
		}

		public int DoLotBunkatu{
			get{
				try{
					// A stored value above int.MaxValue makes Convert.ToInt32 throw
					// OverflowException; 3000000000 is one example. The catch logs it and the
					// property reads as 0.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DOLOTBUNKATU"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["DOLOTBUNKATU"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DoLotBunkatu",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["DOLOTBUNKATU"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DOLOTBUNKATU"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DoLotBunkatu",ex, false, false);
				}
			}
		}

		public decimal PCapa{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PCAPA"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["PCAPA"]);
				}
				catch(Exception ex){
					// Each failing read is logged again, so code that reads PCapa repeatedly from
					// an unreadable column produces one logged error per read.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PCapa",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["PCAPA"] = value;
					else
					{
						Table.Rows[CurrentIndex]["PCAPA"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PCapa",ex, false, false);
				}
			}
		}

		public int TankaH{
			get{
				try{
					// Read as int, so a stored 99.5 becomes 100 and 98.5 becomes 98 under
					// ties-to-even rounding.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANKAH"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["TANKAH"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TankaH",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["TANKAH"] = value;
					else
					{
						Table.Rows[CurrentIndex]["TANKAH"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TankaH",ex, false, false);
				}
			}
		}

		public decimal SSumPrice{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SSUMPRICE"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["SSUMPRICE"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SSumPrice",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["SSUMPRICE"] = value;
					else
					{
						// Without AutoCommit the setter only changes the DataRow in place and
						// calls nothing else.
						Table.Rows[CurrentIndex]["SSUMPRICE"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SSumPrice",ex, false, false);
				}
			}
		}

		public decimal STumiPrice{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["STUMIPRICE"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["STUMIPRICE"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STumiPrice",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["STUMIPRICE"] = value;
					else
					{
						// A failed write also skips Post, because the exception leaves the try
						// block before AutoCommit is checked.
						Table.Rows[CurrentIndex]["STUMIPRICE"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STumiPrice",ex, false, false);
				}
			}
		}

		public int PieceDigits{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PKET"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["PKET"]);
				}
				catch(Exception ex){
					// The logged label is PKet, the column's spelling, not the property name
					// PieceDigits, so search for PKet when tracing errors from this property.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PKet",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["PKET"] = value;
					else
					{
						Table.Rows[CurrentIndex]["PKET"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PKet",ex, false, false);
				}
			}
		}

		public int AmountJ{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["GAKUJ"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["GAKUJ"]);
				}
				catch(Exception ex){
					// Errors here are logged under GakuJ, the column's spelling, not AmountJ.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GakuJ",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["GAKUJ"] = value;
					else
					{
						Table.Rows[CurrentIndex]["GAKUJ"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GakuJ",ex, false, false);
				}
			}
		}

		public int KanzanZ{
			get{
				try{
					// The lookup uses the whole column name, so KANZANZ and KANZANZA below are
					// separate columns and neither property reads the other.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KANZANZ"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KANZANZ"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanZ",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KANZANZ"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KANZANZ"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanZ",ex, false, false);
				}
			}
		}

		public int KanzanP{
			get{
				try{
					// Text columns are parsed as well: "42" reads as 42, while "4.2" fails integer
					// parsing with FormatException and reads as 0.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KANZANP"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KANZANP"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanP",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KANZANP"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KANZANP"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanP",ex, false, false);
				}
			}
		}

		public int KanzanZA{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KANZANZA"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KANZANZA"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanZA",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KANZANZA"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KANZANZA"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanZA",ex, false, false);
				}
			}
		}

		public int KanzanJ{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KANZANJ"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KANZANJ"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanJ",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KANZANJ"] = value;
					else
					{
						// Writing to a column name that Table does not contain throws
						// ArgumentException here, and the catch reports it.
						Table.Rows[CurrentIndex]["KANZANJ"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanJ",ex, false, false);
				}
			}
		}

		public int KanzanV{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KANZANV"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KANZANV"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanV",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KANZANV"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KANZANV"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KanzanV",ex, false, false);
				}
			}
		}

		public decimal KanzanK{
			get{
				try{
					// Unlike the int Kanzan properties above, this one reads as decimal, so
					// fractions stored in KANZANK are kept.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KANZANK"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["KANZANK"]);
				}
				catch(Exception ex){
					// Logged as Kanzank with a lowercase k; the label is only text inside the
					// message.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kanzank",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KANZANK"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KANZANK"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kanzank",ex, false, false);
				}
			}
		}

		public string Tani2{
			get{
				try{
					// ToString formats non-string columns with the current culture, so a decimal
					// 1.5 reads as "1,5" under a culture that uses a comma as its decimal
					// separator.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANI2"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["TANI2"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tani2",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["TANI2"] = value;
					else
					{
						Table.Rows[CurrentIndex]["TANI2"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tani2",ex, false, false);
				}
			}
		}

		public string DefaultAKu{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DFAKU"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["DFAKU"].ToString();
				}
				catch(Exception ex){
					// Logged under dfAKu, the column's spelling, rather than DefaultAKu.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfAKu",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["DFAKU"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DFAKU"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfAKu",ex, false, false);
				}
			}
		}

		public string DefaultAKu2{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DFAKU2"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["DFAKU2"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfAKu2",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["DFAKU2"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DFAKU2"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfAKu2",ex, false, false);
				}
			}
		}

		public string DefaultJKu{
			get{
				try{
					// The stored text is returned as is, with no trimming, so a value stored as "A
					// " reads back with its trailing space.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DFJKU"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["DFJKU"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfJKu",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["DFJKU"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DFJKU"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfJKu",ex, false, false);
				}
			}
		}

		public string DefaultJKu2{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DFJKU2"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["DFJKU2"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfJKu2",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["DFJKU2"] = value;
					else
					{
						Table.Rows[CurrentIndex]["DFJKU2"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dfJKu2",ex, false, false);
				}
			}
		}

		public int Kensa{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KENSA"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KENSA"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kensa",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KENSA"] = value;
					else
					{
						// No comparison with the stored value is made, so assigning the same value
						// again still writes the row and, with AutoCommit on, calls Post.
						Table.Rows[CurrentIndex]["KENSA"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kensa",ex, false, false);
				}
			}
		}

		public string kDesName{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KDESNAME"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["KDESNAME"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "kDesName",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KDESNAME"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KDESNAME"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "kDesName",ex, false, false);
				}
			}
		}

		public string SerialNoHeader{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SLNOHD"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["SLNOHD"].ToString();
				}
				catch(Exception ex){
					// Logged as SlNoHd, the column's spelling, rather than SerialNoHeader.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SlNoHd",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["SLNOHD"] = value;
					else
					{
						Table.Rows[CurrentIndex]["SLNOHD"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SlNoHd",ex, false, false);
				}
			}
		}

		public string SetGrp{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SETGRP"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["SETGRP"].ToString();
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SetGrp",ex, false, false);
					return "";
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["SETGRP"] = value;
					else
					{
						Table.Rows[CurrentIndex]["SETGRP"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SetGrp",ex, false, false);
				}
			}
		}

		public decimal SetGrpRatio{
			get{
				try{
					// A null SETGRPRATIO reads as 0, the same as a stored zero ratio.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SETGRPRATIO"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["SETGRPRATIO"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SetGrpRatio",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["SETGRPRATIO"] = value;
					else
					{
						Table.Rows[CurrentIndex]["SETGRPRATIO"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SetGrpRatio",ex, false, false);
				}
			}
		}

		public int KigenKubu{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KIGENKUBU"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KIGENKUBU"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KigenKubu",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					// AddMode is checked on every call, so toggling it between assignments splits
					// the values between NewAddRow and the current row.
					if(AddMode)
						NewAddRow["KIGENKUBU"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KIGENKUBU"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KigenKubu",ex, false, false);
				}
			}
		}

        public int Kigen{
			get{
				try{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KIGEN"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KIGEN"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kigen",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["KIGEN"] = value;
					else
					{
						Table.Rows[CurrentIndex]["KIGEN"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kigen",ex, false, false);
				}
			}
		}

        public decimal ActLimit{
			get{
				try{
					// Convert.ToDecimal on a double column keeps at most 15 significant digits, so
					// a double 0.1 reads back as exactly 0.1.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ACTLIMIT"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["ACTLIMIT"]);
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ActLimit",ex, false, false);
					return 0;
				}
			}
			set {
				try{
					if(AddMode)
						NewAddRow["ACTLIMIT"] = value;
					else
					{
						// The setter reports errors only through errorHandler, so callers get no
						// exception back and must read ActLimit again to confirm that the write
						// took effect.
						Table.Rows[CurrentIndex]["ACTLIMIT"] = value;
						if(AutoCommit) 
							Post(true, false, true);
					}
				}
				catch(Exception ex){
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ActLimit",ex, false, false);
				}
			}
		}
	}
}

/*
 * Exposes each column of the editor's current data row as a typed property, one property per
 * column name. Each getter reads Table.Rows[CurrentIndex] and turns DBNull, or an index at or past
 * the row count, into "" or 0. Each setter writes to NewAddRow while AddMode is on. Otherwise it
 * writes into the current table row and, when AutoCommit is set, calls Post(true, false, true)
 * right after. Any exception is passed to errorHandler.InCatch with tName and a property label,
 * and a getter then returns the same default it uses for a missing value.
 */
using System;

namespace AlneNix {
	public partial class DataRowEditor {
		/// <summary>WHERE句を取得設定します</summary>
		public string WhereStr {
			// Only the upper bound is checked. With 3 rows and CurrentIndex 3 the result is "" and
			// nothing is reported. An index the table cannot supply in any other way throws on the
			// lookup, and the catch reports it before returning "".
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					// A DBNull cell and an empty string both come back as "", so callers cannot
					// tell an unset WHERESTR from a blank one.
					if(Table.Rows[CurrentIndex]["WHERESTR"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["WHERESTR"].ToString();
				} catch(Exception e) {
					// The message joins three translated fragments around tName and ends with the
					// property label, so each report names both the table and the property that
					// failed.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WhereStr", e, false, false);
					return "";
				}
			}
			// Writes do not compare CurrentIndex with the row count. An index the table cannot
			// supply throws on the Table.Rows lookup, lands in the catch below, and no cell is
			// changed.
			set {
				try {
					// In add mode the value goes only into NewAddRow and nothing is posted,
					// whatever AutoCommit holds. The getter always reads Table.Rows[CurrentIndex],
					// so a value set here is not read back through WhereStr while AddMode is on.
					if(AddMode)
						NewAddRow["WHERESTR"] = value;
					else {
						// The cell is changed before Post runs, so Post sees the new value. If
						// Post throws, the catch reports it, but the cell keeps the assigned
						// value.
						Table.Rows[CurrentIndex]["WHERESTR"] = value;
						// With AutoCommit on, each property write posts on its own. Setting
						// WhereStr, GroupByStr and OrderByStr one after another calls Post three
						// times.
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WhereStr", e, false, false);
				}
			}
		}
		/// <summary>GROUP BY句を取得設定します</summary>
		public string GroupByStr {
			// Same read path as WhereStr, over the GROUPBYSTR column. An index past the end or a
			// DBNull cell gives "", and any other cell value becomes text through ToString.
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["GROUPBYSTR"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["GROUPBYSTR"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GroupByStr", e, false, false);
					return "";
				}
			}
			set {
				try {
					// While AddMode is true, the table row at CurrentIndex is left untouched and
					// Post is skipped.
					if(AddMode)
						NewAddRow["GROUPBYSTR"] = value;
					else {
						// Assigning to an existing row changes its DataRowState. An Unchanged row
						// becomes Modified, and in this file only Post acts after that.
						Table.Rows[CurrentIndex]["GROUPBYSTR"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GroupByStr", e, false, false);
				}
			}
		}
		/// <summary>ORDER BY句を取得設定します</summary>
		public string OrderByStr {
			// Because the cell goes through ToString, a column of any type still comes back as
			// text in its default format.
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["ORDERBYSTR"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["ORDERBYSTR"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OrderByStr", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ORDERBYSTR"] = value;
					else {
						// Writing into the current row and posting right away means a failed Post
						// leaves the new ORDERBYSTR in the row. The catch below only reports the
						// failure.
						Table.Rows[CurrentIndex]["ORDERBYSTR"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OrderByStr", e, false, false);
				}
			}
		}
		/// <summary>Unionクエリ用Select文を取得設定します</summary>
		public string UnionStr {
			// Reads UNIONSTR with the same fallbacks. A row index equal to Table.Rows.Count, as
			// after the last row, yields "" without an error report.
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["UNIONSTR"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["UNIONSTR"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "UnionStr", e, false, false);
					return "";
				}
			}
			set {
				try {
					// In add mode only NewAddRow changes, so reading UnionStr afterwards still
					// shows the value from the table row at CurrentIndex.
					if(AddMode)
						NewAddRow["UNIONSTR"] = value;
					else {
						Table.Rows[CurrentIndex]["UNIONSTR"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "UnionStr", e, false, false);
				}
			}
		}
		/// <summary>ユーザーネームを取得設定します</summary>
		public string UserName {
			// USERNAME is returned as stored text. DBNull and an empty value are not told apart.
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["USERNAME"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["USERNAME"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "UserName", e, false, false);
					return "";
				}
			}
			set {
				try {
					// Assigning in add mode never calls Post, so a UserName set on a new row stays
					// in NewAddRow.
					if(AddMode)
						NewAddRow["USERNAME"] = value;
					else {
						Table.Rows[CurrentIndex]["USERNAME"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "UserName", e, false, false);
				}
			}
		}
		/// <summary>
		/// Convert.ToInt32 rounds a non-integral cell to the nearest even integer on ties, so 2.5
		/// gives 2 and 3.5 gives 4. A value outside the int range throws, and the getter reports it
		/// and returns 0. A stored 0 and DBNull read the same.
		/// </summary>
		public int Color {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["COLOR"] is DBNull)
						return 0;
					else
						return Convert.ToInt32(Table.Rows[CurrentIndex]["COLOR"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Color", e, false, false);
					return 0;
				}
			}
			set {
				try {
					// The int goes into the row as a boxed value. The DataColumn type of COLOR
					// decides how it is held.
					if(AddMode)
						NewAddRow["COLOR"] = value;
					else {
						Table.Rows[CurrentIndex]["COLOR"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Color", e, false, false);
				}
			}
		}
		/// <summary>
		/// Text columns are not converted on read, so whatever DSTATE holds comes back through
		/// ToString, and DBNull reads as "".
		/// </summary>
		public string DState {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["DSTATE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["DSTATE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DState", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["DSTATE"] = value;
					else {
						// The current row is written even if it is the same value already there,
						// and AutoCommit still posts it.
						Table.Rows[CurrentIndex]["DSTATE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DState", e, false, false);
				}
			}
		}
		/// <summary>
		/// COMSTATE follows the same shape. Past-the-end index or DBNull gives "", and a failed
		/// read is reported and also gives "".
		/// </summary>
		public string ComState {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["COMSTATE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["COMSTATE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ComState", e, false, false);
					return "";
				}
			}
			set {
				try {
					// Setting ComState during add mode touches only NewAddRow and ignores
					// AutoCommit.
					if(AddMode)
						NewAddRow["COMSTATE"] = value;
					else {
						Table.Rows[CurrentIndex]["COMSTATE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ComState", e, false, false);
				}
			}
		}
		/// <summary>
		/// REFSTATE is read twice from the row, once for the DBNull test and once for ToString, so
		/// the value returned is the one at CurrentIndex when the second read runs.
		/// </summary>
		public string RefState {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["REFSTATE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["REFSTATE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RefState", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["REFSTATE"] = value;
					else {
						// Post runs after each single-column change, so several state columns set
						// in sequence lead to one Post per column while AutoCommit is on.
						Table.Rows[CurrentIndex]["REFSTATE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RefState", e, false, false);
				}
			}
		}
		/// <summary>
		/// Reads the CMMD column. The property name and the column name differ, so searches for the
		/// column should use CMMD.
		/// </summary>
		public string Command {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["CMMD"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["CMMD"].ToString();
				} catch(Exception e) {
					// The report label here is "Cmmd", not the property name Command, so error
					// messages for this property carry that label.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Cmmd", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["CMMD"] = value;
					else {
						Table.Rows[CurrentIndex]["CMMD"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Cmmd", e, false, false);
				}
			}
		}
		/// <summary>
		/// Convert.ToDecimal accepts any convertible cell. A stored integer 12 becomes 12m, and a
		/// string such as "12.5" is parsed with the current culture. Text that does not parse
		/// throws, and the getter reports it and returns 0.
		/// </summary>
		public decimal ReceivedVolume {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["RCVOL"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["RCVOL"]);
				} catch(Exception e) {
					// The label "RCVol" in the error message follows the column name, not the
					// property name.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RCVol", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["RCVOL"] = value;
					else {
						Table.Rows[CurrentIndex]["RCVOL"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RCVol", e, false, false);
				}
			}
		}
		/// <summary>
		/// ACVOL reads like RCVOL. DBNull, an index past the end and a failed conversion all give
		/// 0, so a 0 result does not prove the cell holds 0.
		/// </summary>
		public decimal AcceptedVolume {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["ACVOL"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["ACVOL"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ACVol", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ACVOL"] = value;
					else {
						Table.Rows[CurrentIndex]["ACVOL"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ACVol", e, false, false);
				}
			}
		}
		/// <summary>
		/// RNDATE is returned as stored text. No date parsing or formatting happens here, so
		/// callers get the column's raw string form.
		/// </summary>
		public string RNDate {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["RNDATE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["RNDATE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RNDate", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["RNDATE"] = value;
					else {
						Table.Rows[CurrentIndex]["RNDATE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RNDate", e, false, false);
				}
			}
		}
		/// <summary>
		/// RDATETIME is held as a decimal, not a DateTime, and read through Convert.ToDecimal.
		/// DBNull reads as 0, the same as a stored 0.
		/// </summary>
		public decimal RDateTime {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["RDATETIME"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["RDATETIME"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RDateTime", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["RDATETIME"] = value;
					else {
						// A decimal is written straight into the current row. Any conversion to
						// the column's type happens inside the DataRow assignment, and a failure
						// there is caught below before Post is reached.
						Table.Rows[CurrentIndex]["RDATETIME"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RDateTime", e, false, false);
				}
			}
		}
		/// <summary>
		/// ADATETIME uses the same numeric path as RDateTime, with 0 for a missing row or value and
		/// 0 after a reported failure.
		/// </summary>
		public decimal ADateTime {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["ADATETIME"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["ADATETIME"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ADateTime", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ADATETIME"] = value;
					else {
						Table.Rows[CurrentIndex]["ADATETIME"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ADateTime", e, false, false);
				}
			}
		}
		/// <summary>
		/// Reads AHITO as text. The property and column share the name, and the error label is
		/// "AHito".
		/// </summary>
		public string AHito {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["AHITO"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["AHITO"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AHito", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["AHITO"] = value;
					else {
						Table.Rows[CurrentIndex]["AHITO"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AHito", e, false, false);
				}
			}
		}
		/// <summary>
		/// ORGNUM is read as text, so leading zeros or other formatting in the stored value are
		/// kept as they are.
		/// </summary>
		public string OrgNum {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["ORGNUM"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["ORGNUM"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OrgNum", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ORGNUM"] = value;
					else {
						// An existing row takes the new ORGNUM at once. With AutoCommit off,
						// nothing is posted until some other code calls Post.
						Table.Rows[CurrentIndex]["ORGNUM"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OrgNum", e, false, false);
				}
			}
		}
		/// <summary>
		/// RHITO follows the same text path as AHito, returning "" for DBNull, a past-the-end index
		/// or a failed read.
		/// </summary>
		public string RHito {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["RHITO"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["RHITO"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RHito", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["RHITO"] = value;
					else {
						Table.Rows[CurrentIndex]["RHITO"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RHito", e, false, false);
				}
			}
		}
		/// <summary>
		/// HACHUUGAKU is converted with Convert.ToDecimal. An integer cell of 1000 comes back as
		/// 1000m, and DBNull comes back as 0.
		/// </summary>
		public decimal HachuuGaku {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["HACHUUGAKU"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["HACHUUGAKU"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HachuuGaku", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["HACHUUGAKU"] = value;
					else {
						Table.Rows[CurrentIndex]["HACHUUGAKU"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HachuuGaku", e, false, false);
				}
			}
		}
		/// <summary>
		/// The column is TAXGAKU and the error label is "TAXGaku". Neither matches the property
		/// name, so reports for TaxAmount carry "TAXGaku".
		/// </summary>
		public decimal TaxAmount {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["TAXGAKU"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["TAXGAKU"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TAXGaku", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["TAXGAKU"] = value;
					else {
						// Writing a tax value into an existing row posts straight away under
						// AutoCommit, before any related amount column can be set. Each later
						// write posts again.
						Table.Rows[CurrentIndex]["TAXGAKU"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TAXGaku", e, false, false);
				}
			}
		}
		/// <summary>
		/// ANSERR text comes back as stored, with "" standing for DBNull as well as an empty value.
		/// </summary>
		public string AnsErr {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["ANSERR"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["ANSERR"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AnsErr", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ANSERR"] = value;
					else {
						Table.Rows[CurrentIndex]["ANSERR"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AnsErr", e, false, false);
				}
			}
		}
		/// <summary>
		/// ERRSTATE follows the same text path. A read failure is reported through errorHandler and
		/// still yields "", so callers see no exception.
		/// </summary>
		public string ErrState {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["ERRSTATE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["ERRSTATE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ErrState", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ERRSTATE"] = value;
					else {
						Table.Rows[CurrentIndex]["ERRSTATE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ErrState", e, false, false);
				}
			}
		}
		/// <summary>
		/// Only the stored text of ATTACHFILE is returned. Nothing here touches the file system.
		/// </summary>
		public string AttachFile {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["ATTACHFILE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["ATTACHFILE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AttachFile", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["ATTACHFILE"] = value;
					else {
						Table.Rows[CurrentIndex]["ATTACHFILE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AttachFile", e, false, false);
				}
			}
		}
		/// <summary>
		/// TRANFILE is read and written as plain text with the same add-mode and AutoCommit
		/// handling as the other columns.
		/// </summary>
		public string TranFile {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["TRANFILE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["TRANFILE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TranFile", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["TRANFILE"] = value;
					else {
						Table.Rows[CurrentIndex]["TRANFILE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TranFile", e, false, false);
				}
			}
		}
		/// <summary>
		/// REQUESTAGAIN is returned through ToString. A stored non-string value comes back in its
		/// default text form.
		/// </summary>
		public string RequestAgain {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["REQUESTAGAIN"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["REQUESTAGAIN"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RequestAgain", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["REQUESTAGAIN"] = value;
					else {
						Table.Rows[CurrentIndex]["REQUESTAGAIN"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RequestAgain", e, false, false);
				}
			}
		}
		/// <summary>
		/// Reads the MVOL column. The error label is "MVol", matching the column, not the property
		/// name MoveVolume.
		/// </summary>
		public decimal MoveVolume {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["MVOL"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["MVOL"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MVol", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["MVOL"] = value;
					else {
						Table.Rows[CurrentIndex]["MVOL"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MVol", e, false, false);
				}
			}
		}
		/// <summary>
		/// RMVOL is read as a decimal with "RMVol" as the error label. DBNull and an index past the
		/// end give 0.
		/// </summary>
		public decimal ReturnMoveVolume {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["RMVOL"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["RMVOL"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RMVol", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["RMVOL"] = value;
					else {
						Table.Rows[CurrentIndex]["RMVOL"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RMVol", e, false, false);
				}
			}
		}
		/// <summary>
		/// LASTRCVOL is read with the same decimal conversion as ReceivedVolume. A parse or
		/// overflow failure is reported and turned into 0.
		/// </summary>
		public decimal LastRCVol {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["LASTRCVOL"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["LASTRCVOL"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastRCVol", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["LASTRCVOL"] = value;
					else {
						Table.Rows[CurrentIndex]["LASTRCVOL"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastRCVol", e, false, false);
				}
			}
		}
		/// <summary>
		/// LASTRNDATE is returned as raw text, just like RNDate, with "" for a missing value.
		/// </summary>
		public string LastRNDate {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["LASTRNDATE"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["LASTRNDATE"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastRNDate", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["LASTRNDATE"] = value;
					else {
						Table.Rows[CurrentIndex]["LASTRNDATE"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastRNDate", e, false, false);
				}
			}
		}
		/// <summary>
		/// NEXTBUMONAME is read as text. The property and column names match, so the error label is
		/// "NextBumoName".
		/// </summary>
		public string NextBumoName {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return "";
					if(Table.Rows[CurrentIndex]["NEXTBUMONAME"] is DBNull)
						return "";
					else
						return Table.Rows[CurrentIndex]["NEXTBUMONAME"].ToString();
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NextBumoName", e, false, false);
					return "";
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["NEXTBUMONAME"] = value;
					else {
						Table.Rows[CurrentIndex]["NEXTBUMONAME"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NextBumoName", e, false, false);
				}
			}
		}
		/// <summary>
		/// KANSEI is read through Convert.ToDecimal. A stored 1 comes back as 1m, and DBNull as 0.
		/// </summary>
		public decimal Kansei {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["KANSEI"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["KANSEI"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kansei", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["KANSEI"] = value;
					else {
						Table.Rows[CurrentIndex]["KANSEI"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kansei", e, false, false);
				}
			}
		}
		/// <summary>
		/// HIKIGAKU uses the same decimal path. Missing rows, DBNull and failed conversions all
		/// collapse to 0.
		/// </summary>
		public decimal HikiGaku {
			get {
				try {
					if(CurrentIndex >= Table.Rows.Count)
						return 0;
					if(Table.Rows[CurrentIndex]["HIKIGAKU"] is DBNull)
						return 0;
					else
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIKIGAKU"]);
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiGaku", e, false, false);
					return 0;
				}
			}
			set {
				try {
					if(AddMode)
						NewAddRow["HIKIGAKU"] = value;
					else {
						// The last column follows the same write order: the cell is assigned
						// first, then Post runs if AutoCommit is true. A Post failure leaves the
						// new HIKIGAKU in the row after the catch reports it.
						Table.Rows[CurrentIndex]["HIKIGAKU"] = value;
						if(AutoCommit)
							Post(true, false, true);
					}
				} catch(Exception e) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiGaku", e, false, false);
				}
			}
		}
	}
}

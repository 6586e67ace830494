/*
 * Exposes each column of the row selected by CurrentIndex in Table as a typed read/write property,
 * so callers never index the DataRow by column name. Every getter bounds-checks CurrentIndex
 * against the row count and maps DBNull to 0 or "". Every setter writes to NewAddRow while AddMode
 * is set, and otherwise writes to the current row and calls Post when AutoCommit is on. All
 * members share CurrentIndex, Table, AddMode, NewAddRow, AutoCommit, tName and errorHandler with
 * the rest of the partial class. No property throws: any exception goes to errorHandler.InCatch,
 * and getters then return their default.
 */
using System;

namespace AlneNix
{
    public partial class DataRowEditor {
		/// <summary>
		/// Decimal view of HIKILIMIT. A missing row, a DBNull cell and a failed read all return 0,
		/// so a caller cannot tell a stored zero from an absent value.
		/// </summary>
		public decimal HikiLimit {
			get {
				try {
					// The && short-circuits, so the DBNull test runs only when the index is below
					// the row count. With 3 rows, CurrentIndex 3 gives 3 < 3 false and returns 0
					// without touching the rows; with 0 rows, index 0 behaves the same way.
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["HIKILIMIT"] is DBNull))) {
						// Convert.ToDecimal accepts any IConvertible cell, so a stored string
						// "12.5" becomes 12.5m under the current culture. Text that does not parse
						// throws, and the catch below turns that into 0.
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIKILIMIT"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// The message joins three translated fragments fetched by number, the table
					// name tName, and a label. The two false arguments are passed unchanged to
					// InCatch in every property of this file.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiLimit", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					// Add mode is tested first, so a new row can be filled even when Table has no
					// rows or CurrentIndex is out of range, because CurrentIndex is never used on
					// this branch.
					if (AddMode) {
						NewAddRow["HIKILIMIT"] = value;
					} else {
						// Unlike the getter, this branch has no bound check. An index at or past
						// the row count makes the row indexer throw, the catch reports it, and
						// Post is skipped.
						Table.Rows[CurrentIndex]["HIKILIMIT"] = value;
						if (AutoCommit) {
							// Post runs only after the cell has been assigned, so if Post throws,
							// the new value stays in the DataRow even though the catch swallows
							// the error. In add mode AutoCommit is not consulted, and no setter
							// calls Post there.
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiLimit", ex, false, false);
				}
			}
		}

		/// <summary>備考</summary>
		public string Remarks {
			get {
				try {
					// ToString is applied to whatever the column holds. A non-string column
					// therefore comes back in its default text form, not as the raw object.
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["BIKOU"] is DBNull))) {
						return Table.Rows[CurrentIndex]["BIKOU"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					// The label passed to InCatch is "Bikou", not the property name Remarks. Log
					// searches for this property must use the label.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Bikou", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						// The getter always reads Table.Rows[CurrentIndex] and never NewAddRow. In
						// add mode, reading Remarks right after setting it returns the current
						// row's value, not the one just written.
						NewAddRow["BIKOU"] = value;
					} else {
						Table.Rows[CurrentIndex]["BIKOU"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Bikou", ex, false, false);
				}
			}
		}

		/// <summary>
		/// A DBNull REV and an empty REV string both come back as "", so callers cannot use the
		/// result to tell whether a revision was ever stored.
		/// </summary>
		public string Revision {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["REV"] is DBNull))) {
						return Table.Rows[CurrentIndex]["REV"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					// The label "Rev" follows the column name rather than the property name
					// Revision.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Rev", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["REV"] = value;
					} else {
						Table.Rows[CurrentIndex]["REV"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Rev", ex, false, false);
				}
			}
		}

		/// <summary>旧グループ</summary>
		public string OldGrp {
			get {
				try {
					// Only the upper bound is checked. A negative CurrentIndex passes this test,
					// reaches the row indexer, and its exception ends in the catch, which returns
					// "".
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDGRP"] is DBNull))) {
						return Table.Rows[CurrentIndex]["OLDGRP"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldGrp", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDGRP"] = value;
					} else {
						// The column name is a literal. If Table has no OLDGRP column, the indexer
						// throws, and the catch reports it instead of the caller seeing an
						// exception.
						Table.Rows[CurrentIndex]["OLDGRP"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldGrp", ex, false, false);
				}
			}
		}

		/// <summary>新グループ</summary>
		public string NewGrp {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["NEWGRP"] is DBNull))) {
						return Table.Rows[CurrentIndex]["NEWGRP"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewGrp", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["NEWGRP"] = value;
					} else {
						Table.Rows[CurrentIndex]["NEWGRP"] = value;
						if (AutoCommit) {
							// Each property write posts separately. Setting NewGrp and then
							// ChangeGroup with AutoCommit on calls Post twice, once per
							// assignment.
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewGrp", ex, false, false);
				}
			}
		}

		/// <summary>変更グループ</summary>
		public string ChangeGroup {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["CHGGRP"] is DBNull))) {
						return Table.Rows[CurrentIndex]["CHGGRP"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					// The label "ChgGrp" differs from both the property name ChangeGroup and the
					// column CHGGRP.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ChgGrp", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["CHGGRP"] = value;
					} else {
						Table.Rows[CurrentIndex]["CHGGRP"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ChgGrp", ex, false, false);
				}
			}
		}

		public string KCode {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["KCODE"] is DBNull))) {
						return Table.Rows[CurrentIndex]["KCODE"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KCode", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["KCODE"] = value;
					} else {
						// The value is handed to the DataRow as a string. If KCODE is typed so
						// that the text cannot be stored, the assignment throws before Post is
						// reached.
						Table.Rows[CurrentIndex]["KCODE"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					// The setter's catch has no return value and no rethrow, so the caller of
					// KCode gets no signal that the write failed. Only the InCatch report records
					// it.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KCode", ex, false, false);
				}
			}
		}

		public int TBranchNumber {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["TEDA"] is DBNull))) {
						// Convert.ToInt32 rounds fractional values half to even. A stored 2.5
						// reads as 2 and 3.5 reads as 4, so a non-integer cell is silently rounded
						// rather than rejected.
						return Convert.ToInt32(Table.Rows[CurrentIndex]["TEDA"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// The label "TEda" matches neither the property TBranchNumber nor the column
					// name exactly.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TEda", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["TEDA"] = value;
					} else {
						Table.Rows[CurrentIndex]["TEDA"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TEda", ex, false, false);
				}
			}
		}

		public int KBranchNumber {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["KEDA"] is DBNull))) {
						// A value outside the int range, such as a decimal above 2147483647, makes
						// Convert.ToInt32 throw an overflow. The catch then returns 0 after
						// reporting it.
						return Convert.ToInt32(Table.Rows[CurrentIndex]["KEDA"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KEda", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["KEDA"] = value;
					} else {
						Table.Rows[CurrentIndex]["KEDA"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KEda", ex, false, false);
				}
			}
		}

		public int NBranchNumber {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["NEDA"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["NEDA"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NEda", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["NEDA"] = value;
					} else {
						// Writing 0 stores the number 0, not DBNull. None of these setters can put
						// DBNull back into a cell.
						Table.Rows[CurrentIndex]["NEDA"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NEda", ex, false, false);
				}
			}
		}

		/// <summary>オプション</summary>
		public string Opt {
			get {
				try {
					// If Table itself is null, the Rows access throws, and this catch returns ""
					// like any other read failure.
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OPT"] is DBNull))) {
						return Table.Rows[CurrentIndex]["OPT"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Opt", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OPT"] = value;
					} else {
						Table.Rows[CurrentIndex]["OPT"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Opt", ex, false, false);
				}
			}
		}

		/// <summary>数量</summary>
		public decimal UsageAmount {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["SIYOU"] is DBNull))) {
						// SIYOU is read independently of SIYOUW and SIYOUF. This file keeps no
						// relation between the three amounts.
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["SIYOU"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// The label "Siyou" follows the column, not the property name UsageAmount.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Siyou", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SIYOU"] = value;
					} else {
						Table.Rows[CurrentIndex]["SIYOU"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Siyou", ex, false, false);
				}
			}
		}

		/// <summary>数量Ｗ</summary>
		public decimal UsageAmountW {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["SIYOUW"] is DBNull))) {
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["SIYOUW"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// The label "SiyouW" is used for both the getter and setter reports, so the
					// log does not show which direction failed.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SiyouW", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SIYOUW"] = value;
					} else {
						Table.Rows[CurrentIndex]["SIYOUW"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SiyouW", ex, false, false);
				}
			}
		}

		/// <summary>数量Ｆ</summary>
		public decimal UsageAmountF {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["SIYOUF"] is DBNull))) {
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["SIYOUF"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// This getter shares the catch pattern of the other decimal getters, returning
					// 0 so that numeric callers always get a usable value.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SiyouF", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SIYOUF"] = value;
					} else {
						Table.Rows[CurrentIndex]["SIYOUF"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SiyouF", ex, false, false);
				}
			}
		}

		/// <summary>開始日</summary>
		public string SDate {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["SDATE"] is DBNull))) {
						// SDATE is returned through ToString. If the column holds a date type, the
						// text follows the current culture's default format, not a fixed pattern.
						return Table.Rows[CurrentIndex]["SDATE"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SDate", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SDATE"] = value;
					} else {
						// The text is stored as given. Nothing in this file compares SDATE with
						// EDATE or checks the date format.
						Table.Rows[CurrentIndex]["SDATE"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SDate", ex, false, false);
				}
			}
		}

		/// <summary>終了日</summary>
		public string EDate {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["EDATE"] is DBNull))) {
						return Table.Rows[CurrentIndex]["EDATE"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EDate", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["EDATE"] = value;
					} else {
						// The assignment and the optional Post are the whole update. No other
						// column of the row is touched when EDATE changes.
						Table.Rows[CurrentIndex]["EDATE"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EDate", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Integer view of STATUS. DBNull, a missing row and a failed conversion all give 0.
		/// </summary>
		public int Status {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["STATUS"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["STATUS"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Status", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["STATUS"] = value;
					} else {
						// The new status is written without range validation. Any int value
						// reaches the row and, with AutoCommit on, is posted.
						Table.Rows[CurrentIndex]["STATUS"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Status", ex, false, false);
				}
			}
		}

		public int PStatus {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["PSTATUS"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["PSTATUS"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PStatus", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["PSTATUS"] = value;
					} else {
						Table.Rows[CurrentIndex]["PSTATUS"] = value;
						if (AutoCommit) {
							// Post gets the same three arguments from every setter, so the commit
							// behaves the same no matter which column changed.
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PStatus", ex, false, false);
				}
			}
		}

		public int EStatus {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["ESTATUS"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["ESTATUS"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EStatus", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ESTATUS"] = value;
					} else {
						Table.Rows[CurrentIndex]["ESTATUS"] = value;
						if (AutoCommit) {
							// In non-add mode with AutoCommit off, the change stays only in the
							// DataRow until something else posts it.
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EStatus", ex, false, false);
				}
			}
		}

		public int AStatus {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["ASTATUS"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["ASTATUS"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AStatus", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ASTATUS"] = value;
					} else {
						// Because AddMode is checked on every call, switching it between two
						// assignments sends the first to NewAddRow and the second to the current
						// row.
						Table.Rows[CurrentIndex]["ASTATUS"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AStatus", ex, false, false);
				}
			}
		}

		public int IStatus {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["ISTATUS"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["ISTATUS"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IStatus", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ISTATUS"] = value;
					} else {
						// Table.Rows[CurrentIndex] is looked up again on every call. Changing
						// CurrentIndex between writes moves later writes to a different row.
						Table.Rows[CurrentIndex]["ISTATUS"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IStatus", ex, false, false);
				}
			}
		}

		public int TransferStatus {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["TSTATUS"] is DBNull))) {
						return Convert.ToInt32(Table.Rows[CurrentIndex]["TSTATUS"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// The label "TStatus" follows the column TSTATUS, not the property name
					// TransferStatus.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TStatus", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["TSTATUS"] = value;
					} else {
						Table.Rows[CurrentIndex]["TSTATUS"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TStatus", ex, false, false);
				}
			}
		}

		/// <summary>図番</summary>
		public string Zuban {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["ZUBAN"] is DBNull))) {
						// ZUBAN is read as text with the same "" fallback as the other string
						// columns.
						return Table.Rows[CurrentIndex]["ZUBAN"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zuban", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ZUBAN"] = value;
					} else {
						Table.Rows[CurrentIndex]["ZUBAN"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zuban", ex, false, false);
				}
			}
		}

		/// <summary>ＺＲＥＶ</summary>
		public string DrawingRevision {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["ZREV"] is DBNull))) {
						return Table.Rows[CurrentIndex]["ZREV"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					// The label "ZRev" follows the column ZREV, not the property name
					// DrawingRevision.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZRev", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ZREV"] = value;
					} else {
						Table.Rows[CurrentIndex]["ZREV"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZRev", ex, false, false);
				}
			}
		}

		public string KZuban {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["KZUBAN"] is DBNull))) {
						return Table.Rows[CurrentIndex]["KZUBAN"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KZuban", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["KZUBAN"] = value;
					} else {
						// As in every setter, a failure here happens before Post, so a rejected
						// KZUBAN value is never posted.
						Table.Rows[CurrentIndex]["KZUBAN"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KZuban", ex, false, false);
				}
			}
		}

		/// <summary>品区分</summary>
		public int ItemKubu {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["ITEMKUBU"] is DBNull))) {
						// ITEMKUBU goes through the same half-to-even Convert.ToInt32 path as the
						// other int properties.
						return Convert.ToInt32(Table.Rows[CurrentIndex]["ITEMKUBU"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ItemKubu", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ITEMKUBU"] = value;
					} else {
						Table.Rows[CurrentIndex]["ITEMKUBU"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ItemKubu", ex, false, false);
				}
			}
		}

		public string OldKZuban {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDKZUBAN"] is DBNull))) {
						// OLDKZUBAN is a separate column from KZUBAN. Neither property reads or
						// writes the other.
						return Table.Rows[CurrentIndex]["OLDKZUBAN"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldKZuban", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDKZUBAN"] = value;
					} else {
						Table.Rows[CurrentIndex]["OLDKZUBAN"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldKZuban", ex, false, false);
				}
			}
		}

		public string OldCode {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDCODE"] is DBNull))) {
						// An empty string stored in OLDCODE and a DBNull OLDCODE are both returned
						// as "".
						return Table.Rows[CurrentIndex]["OLDCODE"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldCode", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDCODE"] = value;
					} else {
						Table.Rows[CurrentIndex]["OLDCODE"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldCode", ex, false, false);
				}
			}
		}

		public string OldKCode {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDKCODE"] is DBNull))) {
						// OLDKCODE uses the same guarded read as the other string properties, so
						// an empty table returns "".
						return Table.Rows[CurrentIndex]["OLDKCODE"].ToString();
					} else {
						return "";
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldKCode", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDKCODE"] = value;
					} else {
						Table.Rows[CurrentIndex]["OLDKCODE"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldKCode", ex, false, false);
				}
			}
		}

		public decimal OldSiyou {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDSIYOU"] is DBNull))) {
						// OLDSIYOU goes through the same Convert.ToDecimal path as SIYOU.
						// Non-numeric text yields 0 after a report.
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDSIYOU"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSiyou", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDSIYOU"] = value;
					} else {
						Table.Rows[CurrentIndex]["OLDSIYOU"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSiyou", ex, false, false);
				}
			}
		}

		public decimal OldUsageAmountW {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDSIYOUW"] is DBNull))) {
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDSIYOUW"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// The label "OldSiyouW" follows the column, not the property name
					// OldUsageAmountW.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSiyouW", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDSIYOUW"] = value;
					} else {
						Table.Rows[CurrentIndex]["OLDSIYOUW"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSiyouW", ex, false, false);
				}
			}
		}

		public decimal OldSiyouF {
			get {
				try {
					if (CurrentIndex < Table.Rows.Count && (!(Table.Rows[CurrentIndex]["OLDSIYOUF"] is DBNull))) {
						return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDSIYOUF"]);
					} else {
						return 0;
					}
				} catch (Exception ex) {
					// On failure, the getter reports through InCatch and returns 0, so a decimal
					// is always returned to the caller.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSiyouF", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OLDSIYOUF"] = value;
					} else {
						Table.Rows[CurrentIndex]["OLDSIYOUF"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (Exception ex) {
					// The last setter follows the same rule as all the others: exceptions from the
					// assignment or from Post are reported and not rethrown.
					errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSiyouF", ex, false, false);
				}
			}
		}
    }
}

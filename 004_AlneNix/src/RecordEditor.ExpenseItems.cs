/*
 * Provides thirty decimal properties, Himoku9 through Himoku38, each tied to the upper-case column
 * of the same number, HIMOKU9 through HIMOKU38, in the editor's Table. A read takes the row at
 * CurrentRow and returns zero for an out-of-range row, for DBNull, or for any exception. In
 * AddMode a write goes to NewAddRow. Otherwise it goes to the current table row and, when
 * AutoCommit is on, Post(true, false, true) follows at once. Exceptions raised inside an accessor
 * are caught there and passed to j.InCatch with a message built from tName and the property name,
 * so the getter or setter returns normally.
 */
namespace AlneNix {
	/// <summary>
	/// BeMMのバッファクラス
	/// </summary>
	public partial class RecordEditor {
		/// <summary>
		/// Reads and writes the HIMOKU9 column of the row at CurrentRow. Each property after it has
		/// the same shape, with only the column string and the property-name literal changed, so a
		/// change to the pattern has to be copied into all thirty to keep them alike.
		/// </summary>
		public decimal Himoku9 {
			get {
				try {
					// The || short-circuits, so Rows[CurrentRow] is indexed only once CurrentRow
					// is known to be below Rows.Count. With three rows and CurrentRow = 3, the
					// getter returns zero without touching any row. A negative CurrentRow passes
					// this test and makes the indexer throw, which the catch turns into zero.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU9"] is System.DBNull) return decimal.Zero;
					// Convert.ToDecimal accepts any IConvertible cell: an int 500 gives 500m, a
					// double 1200.5 gives 1200.5m, and a string is parsed with the current
					// culture. A double such as 1e30 is beyond decimal's range of about 7.9e28, so
					// it throws OverflowException and the caller gets zero.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU9"]);
				} catch (System.Exception ex) {
					// The message joins three translated texts, tName and the literal "Himoku9",
					// in that order. The literal is the only part that identifies the failing
					// property, so it must match the property name.
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku9", ex, false, false);
					// A failed read returns the same zero as a stored 0 or a DBNull cell. A caller
					// that must tell these cases apart has to look at Table directly.
					return decimal.Zero;
				}
			}
			set {
				try {
					// In AddMode the value goes only to NewAddRow, and no Post follows whatever
					// AutoCommit says. The getter reads Table.Rows[CurrentRow], not NewAddRow.
					if (AddMode) {
						NewAddRow["HIMOKU9"] = value;
					} else {
						// Unlike the getter, this has no row-count check. An out-of-range
						// CurrentRow throws, the catch absorbs it, and the value is dropped
						// without a Post. A missing HIMOKU9 column, or a value the column's type
						// cannot hold, also throws here.
						Table.Rows[CurrentRow]["HIMOKU9"] = value;
						// Post comes after the assignment so that it sees the new value. With
						// AutoCommit on, setting two properties one after the other calls Post
						// twice, once per assignment, even if the value written equals the old
						// one.
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					// An exception thrown by Post also lands here, after the assignment has
					// already changed the row. The catch does not undo that change.
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku9", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern as Himoku9, over column HIMOKU10. If it is renamed, the column string in
		/// both accessors and the "Himoku10" literal in both catch blocks must change together.
		/// </summary>
		public decimal Himoku10 {
			get {
				try {
					// An empty Table has Rows.Count 0, so any CurrentRow of zero or more returns
					// zero here before any cell is read.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU10"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU10"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku10", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						// NewAddRow has to be non-null before AddMode is on. If it is null, this
						// indexer throws NullReferenceException, the catch absorbs it, and the
						// value is lost.
						NewAddRow["HIMOKU10"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU10"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku10", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU11.
		/// </summary>
		public decimal Himoku11 {
			get {
				try {
					// DBNull is tested on the cell itself, so a row whose HIMOKU11 was never
					// filled reads as zero, the same as a row that stores 0.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU11"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU11"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku11", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU11"] = value;
					} else {
						// The property type is non-nullable decimal, so a write can store 0 but
						// never DBNull. This setter has no way to set HIMOKU11 back to null.
						Table.Rows[CurrentRow]["HIMOKU11"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku11", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU12.
		/// </summary>
		public decimal Himoku12 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU12"] is System.DBNull) return decimal.Zero;
					// A bool cell converts too: true gives 1m and false gives 0m. A DateTime cell
					// throws InvalidCastException and reads as zero.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU12"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku12", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU12"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU12"] = value;
						// With AutoCommit off, the change stays in the DataRow and nothing in this
						// setter posts it.
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku12", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU13.
		/// </summary>
		public decimal Himoku13 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU13"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU13"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku13", ex, false, false);
					// Every exception in the getter ends here with zero. That includes an
					// ArgumentException from the indexer when Table has no HIMOKU13 column.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU13"] = value;
					} else {
						// The value is written as given. Negative amounts such as -300m and values
						// with many decimal places are neither clamped nor rounded by this setter.
						Table.Rows[CurrentRow]["HIMOKU13"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku13", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU14.
		/// </summary>
		public decimal Himoku14 {
			get {
				try {
					// If Table itself is null, reading Rows throws NullReferenceException, which
					// the catch below turns into zero.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU14"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU14"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku14", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU14"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU14"] = value;
						// AutoCommit is read at the moment of each write, so switching it off
						// before a batch of assignments keeps every Post out of that batch.
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku14", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU15.
		/// </summary>
		public decimal Himoku15 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU15"] is System.DBNull) return decimal.Zero;
					// A string cell that is not a number, such as "abc", throws FormatException
					// and reads as zero.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU15"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku15", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						// Writing to NewAddRow leaves CurrentRow and Table untouched. A read of
						// Himoku15 right after this write still reports the table row at
						// CurrentRow.
						NewAddRow["HIMOKU15"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU15"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku15", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU16.
		/// </summary>
		public decimal Himoku16 {
			get {
				try {
					// The cell is looked up twice, once for the DBNull test and once for the
					// conversion, and both lookups use CurrentRow as it stands at that moment.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU16"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU16"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku16", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU16"] = value;
					} else {
						// Without AddMode, the write needs CurrentRow inside 0 to Rows.Count - 1.
						// With five rows, only CurrentRow values 0 to 4 reach the row.
						Table.Rows[CurrentRow]["HIMOKU16"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku16", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU17.
		/// </summary>
		public decimal Himoku17 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU17"] is System.DBNull) return decimal.Zero;
					// A decimal cell comes back unchanged; for example 1234.50m returns 1234.50m
					// with its scale kept.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU17"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku17", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU17"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU17"] = value;
						if (AutoCommit) {
							// The three arguments passed to Post are the same in every setter
							// here. Any change to them has to be repeated across all thirty
							// properties.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku17", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU18.
		/// </summary>
		public decimal Himoku18 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU18"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU18"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku18", ex, false, false);
					// Zero is returned after j.InCatch, so the read still gives a value once the
					// failure has been handed over.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU18"] = value;
					} else {
						// If the column's type cannot take a decimal, the DataRow indexer throws
						// here, before Post can run.
						Table.Rows[CurrentRow]["HIMOKU18"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku18", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU19.
		/// </summary>
		public decimal Himoku19 {
			get {
				try {
					// The row-count check runs on every read, so the getter keeps working after
					// rows are removed and CurrentRow is left pointing past the end.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU19"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU19"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku19", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU19"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU19"] = value;
						if (AutoCommit) {
							// Post receives the whole editor state rather than this one column, so
							// every pending change is in place by the time it runs.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku19", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU20.
		/// </summary>
		public decimal Himoku20 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU20"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU20"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku20", ex, false, false);
					// Returning zero here means a sum over several Himoku properties counts a
					// failed read as 0 rather than stopping.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						// In AddMode this write happens even when CurrentRow is out of range,
						// because NewAddRow does not depend on CurrentRow.
						NewAddRow["HIMOKU20"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU20"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku20", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU21.
		/// </summary>
		public decimal Himoku21 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU21"] is System.DBNull) return decimal.Zero;
					// An Int64 cell converts exactly. For example, 9000000000 becomes 9000000000m,
					// because every Int64 fits within decimal's range.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU21"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku21", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU21"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU21"] = value;
						// The AutoCommit test sits inside the non-AddMode branch, so it is never
						// consulted while AddMode is on.
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku21", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU22.
		/// </summary>
		public decimal Himoku22 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU22"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU22"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku22", ex, false, false);
					// Exceptions thrown while building the message or inside j.InCatch are not
					// caught here and would leave the getter.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU22"] = value;
					} else {
						// The assignment uses the same CurrentRow as the getter, so reading and
						// writing Himoku22 in one step both refer to the same table row.
						Table.Rows[CurrentRow]["HIMOKU22"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku22", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU23.
		/// </summary>
		public decimal Himoku23 {
			get {
				try {
					// An index equal to Rows.Count is treated as out of range, because valid
					// DataRow indexes run from 0 to Count - 1.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU23"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU23"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku23", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU23"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU23"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					// This catch gets both write failures and Post failures, and the message does
					// not say which one happened.
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku23", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU24.
		/// </summary>
		public decimal Himoku24 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU24"] is System.DBNull) return decimal.Zero;
					// A float cell of 0.1f converts through decimal's float conversion and may not
					// equal 0.1m digit for digit, so equality tests against exact decimals need
					// care.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU24"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku24", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU24"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU24"] = value;
						if (AutoCommit) {
							// With AutoCommit on, each property write is committed on its own, so
							// one row's changes may be posted over several calls.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku24", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU25.
		/// </summary>
		public decimal Himoku25 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU25"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU25"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku25", ex, false, false);
					// After a caught exception the getter returns zero instead of rethrowing, so
					// callers cannot use try/catch to detect a bad cell.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						// Only the HIMOKU25 column of NewAddRow changes. Other columns keep
						// whatever NewAddRow held before.
						NewAddRow["HIMOKU25"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU25"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku25", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU26.
		/// </summary>
		public decimal Himoku26 {
			get {
				try {
					// A short or byte cell converts exactly, so 255 reads as 255m.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU26"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU26"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku26", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU26"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU26"] = value;
						if (AutoCommit) {
							// Post is called with no check on whether the value actually changed,
							// so writing the current value still triggers it when AutoCommit is
							// on.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku26", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU27.
		/// </summary>
		public decimal Himoku27 {
			get {
				try {
					// The DBNull test uses is, so only a DBNull cell matches; a cell holding a
					// null reference goes on to Convert.ToDecimal.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU27"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU27"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku27", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU27"] = value;
					} else {
						// The value is boxed as a decimal when stored. A column of a wider or
						// narrower numeric type relies on the DataRow to convert it.
						Table.Rows[CurrentRow]["HIMOKU27"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku27", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU28.
		/// </summary>
		public decimal Himoku28 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU28"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU28"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku28", ex, false, false);
					// The getter's catch and the setter's catch build the same message. A log
					// entry alone does not show whether a read or a write failed.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU28"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU28"] = value;
						if (AutoCommit) {
							// Both AutoCommit and AddMode are read at the moment of each write, so
							// the setter's path depends on the editor state at that time.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku28", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU29.
		/// </summary>
		public decimal Himoku29 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU29"] is System.DBNull) return decimal.Zero;
					// A negative cell value such as -45.5 comes back as -45.5m; the getter applies
					// no sign check.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU29"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku29", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU29"] = value;
					} else {
						// A write with a valid CurrentRow but a missing HIMOKU29 column throws
						// ArgumentException from the indexer, and the catch below absorbs it.
						Table.Rows[CurrentRow]["HIMOKU29"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku29", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU30.
		/// </summary>
		public decimal Himoku30 {
			get {
				try {
					// When CurrentRow equals Rows.Count, for example after moving past the last
					// row, reads return zero while writes through the setter throw and are
					// absorbed.
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU30"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU30"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku30", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU30"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU30"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku30", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU31.
		/// </summary>
		public decimal Himoku31 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU31"] is System.DBNull) return decimal.Zero;
					// A double cell of 1e28 is within decimal's range and converts, while 1e29 is
					// beyond it and reads as zero.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU31"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku31", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU31"] = value;
					} else {
						// An exception at this assignment skips the AutoCommit block entirely, so
						// Post runs only after a successful write.
						Table.Rows[CurrentRow]["HIMOKU31"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku31", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU32.
		/// </summary>
		public decimal Himoku32 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU32"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU32"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku32", ex, false, false);
					// The result of a failed read is indistinguishable from 0m, whichever
					// exception caused it.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						// Setting several Himoku properties in AddMode fills NewAddRow column by
						// column with no posting in between.
						NewAddRow["HIMOKU32"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU32"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku32", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU33.
		/// </summary>
		public decimal Himoku33 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU33"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU33"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku33", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU33"] = value;
					} else {
						// Any decimal, including decimal.MaxValue, is handed to the DataRow
						// unchanged; whether it fits depends only on the column's type.
						Table.Rows[CurrentRow]["HIMOKU33"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku33", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU34.
		/// </summary>
		public decimal Himoku34 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU34"] is System.DBNull) return decimal.Zero;
					// A uint or ulong cell also converts exactly, since every value of those types
					// fits within decimal's range.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU34"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku34", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU34"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU34"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku34", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU35.
		/// </summary>
		public decimal Himoku35 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU35"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU35"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku35", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU35"] = value;
					} else {
						// A write here changes only the HIMOKU35 column of the row at CurrentRow.
						// The other Himoku columns of that row are left as they are until their
						// own setters run.
						Table.Rows[CurrentRow]["HIMOKU35"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku35", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU36.
		/// </summary>
		public decimal Himoku36 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU36"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU36"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku36", ex, false, false);
					// The getter returns zero after any failure, so a cell unreadable for any
					// reason contributes zero to later totals.
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU36"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU36"] = value;
						if (AutoCommit) {
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku36", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern over column HIMOKU37.
		/// </summary>
		public decimal Himoku37 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU37"] is System.DBNull) return decimal.Zero;
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU37"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku37", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU37"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU37"] = value;
						if (AutoCommit) {
							// One Post is made per property write, so setting all thirty Himoku
							// properties with AutoCommit on calls Post thirty times.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku37", ex, false, false);
				}
			}
		}

		/// <summary>
		/// Same pattern as every property above, over column HIMOKU38, which is the last column
		/// this class maps.
		/// </summary>
		public decimal Himoku38 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count || Table.Rows[CurrentRow]["HIMOKU38"] is System.DBNull) return decimal.Zero;
					// The conversion and fallback rules are identical to Himoku9's getter, so a
					// HIMOKU38 cell holding 0.0 or DBNull both read as 0m.
					return System.Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU38"]);
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku38", ex, false, false);
					return decimal.Zero;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["HIMOKU38"] = value;
					} else {
						Table.Rows[CurrentRow]["HIMOKU38"] = value;
						if (AutoCommit) {
							// As in every setter here, Post runs only outside AddMode and only
							// with AutoCommit on, after the column has been written.
							Post(true, false, true);
						}
					}
				} catch (System.Exception ex) {
					j.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku38", ex, false, false);
				}
			}
		}
	}
}

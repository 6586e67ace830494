/*
 * Exposes each column of the table's current row as a typed property, so callers read and write
 * fields by name instead of indexing the DataRow themselves. Every getter reads
 * Table.Rows[CurrentRow] and turns DBNull, or a CurrentRow past the last row, into "" for string
 * properties and 0 for numeric ones. Every setter writes into NewAddRow when AddMode is set.
 * Otherwise it writes into the current row and then calls Post(true, false, true) when AutoCommit
 * is set. All of them share CurrentRow, Table, AddMode, NewAddRow, AutoCommit and tName with the
 * rest of the partial class, and each body sits in a catch that logs through errorLogger.InCatch
 * and falls back to the default instead of rethrowing.
 */
using System;

namespace AlneNix
{
	/*----------------------------------
	 * テーブル　BU_BE_M_Bu
	 * 部門マスター
	 * RecordEditor
	 * ver 1.00 2009/8/17
	 * 
	 * メソッド予約語チェック
	 * ToString、Add、Post、DataRow、New
	 * --------------------------------*/
	public partial class RecordEditor
	{
		/// <summary>
		/// Reads and writes the WNAME column. The read and write pattern explained on this property
		/// is repeated by every property below, with only the column, the value type and the log
		/// label changed.
		/// </summary>
		public string WName {
			get {
				try {
					// With 3 rows and CurrentRow = 3, this returns "" instead of letting the
					// indexer throw. A negative CurrentRow passes this check, makes the indexer
					// throw, and ends in the catch with the same "".
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					// A null column reads as "". The numeric getters below use the same test to
					// return 0, because Convert.ToInt32 or Convert.ToDecimal on DBNull would
					// throw.
					if (Table.Rows[CurrentRow]["WNAME"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["WNAME"].ToString();
				} catch(Exception ex) {
					// The log text is three translated message fragments joined with tName and the
					// literal label "WName". Every property passes the same two false flags. The
					// getter then yields "", so a caller cannot tell a logged failure from an
					// empty column.
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"WName", ex, false, false);
					return "";
				}
			}
			// The getter never reads NewAddRow. In AddMode, a value set here does not come back
			// through WName, which still returns whatever Table.Rows[CurrentRow] holds, or "" past
			// the end.
			set {
				try {
					if (AddMode) {
						// AutoCommit is not consulted in this branch, so no Post happens when
						// writing into NewAddRow.
						NewAddRow["WNAME"] = value;
					} else {
						// Outside AddMode, CurrentRow must index an existing row. If it is past
						// the end or negative, the indexer throws, the catch logs it, and neither
						// the write nor the Post takes place.
						Table.Rows[CurrentRow]["WNAME"] = value;
						// The value is stored before Post is called, so the post sees it. With
						// AutoCommit on, assigning five properties one after another calls Post
						// five times, once per assignment.
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					// A failed write is logged and swallowed, and so is an exception thrown from
					// Post. The caller gets no signal, and in the Post case the row already holds
					// the new value.
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"WName", ex, false, false);
				}
			}
		}
		/// <summary>
		/// Same string pattern as WName over the MNAME column, logged with the label "MName".
		/// </summary>
		public string MName {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["MNAME"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["MNAME"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"MName", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["MNAME"] = value;
					} else {
						Table.Rows[CurrentRow]["MNAME"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"MName", ex, false, false);
				}
			}
		}
		/// <summary>
		/// GNAME column. An empty column and a missing row both read as "", so the result cannot be
		/// used to tell them apart.
		/// </summary>
		public string GName {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["GNAME"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["GNAME"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"GName", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["GNAME"] = value;
					} else {
						Table.Rows[CurrentRow]["GNAME"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"GName", ex, false, false);
				}
			}
		}
		/// <summary>
		/// NNAME column, on the same string read and write path as WName.
		/// </summary>
		public string NName {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["NNAME"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["NNAME"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"NName", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["NNAME"] = value;
					} else {
						Table.Rows[CurrentRow]["NNAME"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"NName", ex, false, false);
				}
			}
		}
		/// <summary>
		/// ANUM column, handled as a string. The getter returns the stored value's ToString() text,
		/// and the setter passes the string to the DataRow, which must accept it for the column's
		/// type or the catch logs the rejection.
		/// </summary>
		public string ANum {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["ANUM"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["ANUM"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"ANum", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["ANUM"] = value;
					} else {
						Table.Rows[CurrentRow]["ANUM"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"ANum", ex, false, false);
				}
			}
		}
		/// <summary>
		/// MAINBUMO column, string-typed, on the same AddMode and AutoCommit rules.
		/// </summary>
		public string MainBumo {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["MAINBUMO"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["MAINBUMO"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"MainBumo", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["MAINBUMO"] = value;
					} else {
						Table.Rows[CurrentRow]["MAINBUMO"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"MainBumo", ex, false, false);
				}
			}
		}
		/// <summary>
		/// First of the int properties. The flow is unchanged, but the getter converts with
		/// Convert.ToInt32 and returns 0 for DBNull, a missing row or any failure. The log label is
		/// "DoFukusuu", after the DOFUKUSUU column rather than the property name, so log searches
		/// need that spelling.
		/// </summary>
		public int DoMultiple {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["DOFUKUSUU"] is System.DBNull) return 0;
					// If the stored value has a fractional part, Convert.ToInt32 rounds ties to
					// even, so 2.5 gives 2 and 3.5 gives 4. A non-numeric stored string throws
					// FormatException and lands in the catch, giving 0.
					return Convert.ToInt32(Table.Rows[CurrentRow]["DOFUKUSUU"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoFukusuu", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						// The int goes into NewAddRow boxed as is. Any conversion to the column's
						// own type is done by the DataRow, and a refusal is caught and logged.
						NewAddRow["DOFUKUSUU"] = value;
					} else {
						Table.Rows[CurrentRow]["DOFUKUSUU"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoFukusuu", ex, false, false);
				}
			}
		}
		/// <summary>
		/// DOSEIBAN column, int. A 0 from the getter can mean a stored 0, a null column, a missing
		/// row or a logged failure.
		/// </summary>
		public int DoSeiban {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["DOSEIBAN"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["DOSEIBAN"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoSeiban", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["DOSEIBAN"] = value;
					} else {
						// As with every non-add write, the new value is in the row before the
						// optional Post.
						Table.Rows[CurrentRow]["DOSEIBAN"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoSeiban", ex, false, false);
				}
			}
		}
		/// <summary>
		/// LINKSLIP column, int, following the same pattern as DoMultiple.
		/// </summary>
		public int LinkSlip {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["LINKSLIP"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["LINKSLIP"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"LinkSlip", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["LINKSLIP"] = value;
					} else {
						Table.Rows[CurrentRow]["LINKSLIP"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"LinkSlip", ex, false, false);
				}
			}
		}
		/// <summary>
		/// SPICKKU column, int, logged as "SPickKu".
		/// </summary>
		public int SPickKu {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["SPICKKU"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["SPICKKU"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"SPickKu", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SPICKKU"] = value;
					} else {
						Table.Rows[CurrentRow]["SPICKKU"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"SPickKu", ex, false, false);
				}
			}
		}
		/// <summary>
		/// Backed by the SEIBHKU column and logged as "SeibHku". Neither matches the property name,
		/// so searches by column or log text need that spelling.
		/// </summary>
		public int SerialIssueCount {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["SEIBHKU"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["SEIBHKU"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"SeibHku", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SEIBHKU"] = value;
					} else {
						Table.Rows[CurrentRow]["SEIBHKU"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"SeibHku", ex, false, false);
				}
			}
		}
		/// <summary>
		/// DORIREKIOYA column, int. It returns 0 on null, a missing row or failure.
		/// </summary>
		public int DoRirekiOya {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["DORIREKIOYA"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["DORIREKIOYA"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoRirekiOya", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["DORIREKIOYA"] = value;
					} else {
						Table.Rows[CurrentRow]["DORIREKIOYA"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoRirekiOya", ex, false, false);
				}
			}
		}
		/// <summary>
		/// DORIREKIKO column, int, with the same read and write rules as DoRirekiOya.
		/// </summary>
		public int DoRirekiKo {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["DORIREKIKO"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["DORIREKIKO"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoRirekiKo", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["DORIREKIKO"] = value;
					} else {
						Table.Rows[CurrentRow]["DORIREKIKO"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoRirekiKo", ex, false, false);
				}
			}
		}
		/// <summary>
		/// Backed by the DOLOT column and logged as "DoLot".
		/// </summary>
		public int DoLotNumber {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["DOLOT"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["DOLOT"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoLot", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["DOLOT"] = value;
					} else {
						Table.Rows[CurrentRow]["DOLOT"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"DoLot", ex, false, false);
				}
			}
		}
		/// <summary>
		/// PROJONLY column, int. Reads fall back to 0 and writes follow the AddMode and AutoCommit
		/// split.
		/// </summary>
		public int ProjOnly {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["PROJONLY"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["PROJONLY"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"ProjOnly", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["PROJONLY"] = value;
					} else {
						Table.Rows[CurrentRow]["PROJONLY"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"ProjOnly", ex, false, false);
				}
			}
		}
		/// <summary>
		/// TANI1 column, back to the string form of the pattern, so null and a missing row read as
		/// "".
		/// </summary>
		public string Tani1 {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["TANI1"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["TANI1"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Tani1", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["TANI1"] = value;
					} else {
						Table.Rows[CurrentRow]["TANI1"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Tani1", ex, false, false);
				}
			}
		}
		/// <summary>
		/// Backed by the OYAK column and logged as "Oyak". Because it is an int, a null column and
		/// a stored 0 both read as 0.
		/// </summary>
		public int ParentCode {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["OYAK"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["OYAK"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Oyak", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["OYAK"] = value;
					} else {
						Table.Rows[CurrentRow]["OYAK"] = value;
						// Each successful non-add assignment with AutoCommit on triggers its own
						// Post, so setting the same value twice posts twice.
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Oyak", ex, false, false);
				}
			}
		}
		/// <summary>
		/// NOTE column, string. A null column reads back as "", not null.
		/// </summary>
		public string Note {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["NOTE"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["NOTE"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Note", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["NOTE"] = value;
					} else {
						Table.Rows[CurrentRow]["NOTE"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Note", ex, false, false);
				}
			}
		}
		/// <summary>
		/// SYSNOTE column, logged with the upper-case label "SYSNOTE", unlike the mixed-case labels
		/// used elsewhere.
		/// </summary>
		public string SysNote {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["SYSNOTE"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["SYSNOTE"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"SYSNOTE", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["SYSNOTE"] = value;
					} else {
						Table.Rows[CurrentRow]["SYSNOTE"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"SYSNOTE", ex, false, false);
				}
			}
		}
		/// <summary>
		/// Held as decimal rather than DateTime. The getter uses Convert.ToDecimal and returns 0
		/// for null, a missing row or failure, so the number's layout is whatever callers store in
		/// INPUTDATE.
		/// </summary>
		public decimal InputDate {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["INPUTDATE"] is System.DBNull) return 0;
					// Convert.ToDecimal keeps fractional digits, unlike the Convert.ToInt32
					// getters. A non-numeric stored string still throws FormatException into the
					// catch.
					return Convert.ToDecimal(Table.Rows[CurrentRow]["INPUTDATE"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"InputDate", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["INPUTDATE"] = value;
					} else {
						// The decimal is stored as is. The DataRow converts it to the column type
						// or throws into the catch.
						Table.Rows[CurrentRow]["INPUTDATE"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"InputDate", ex, false, false);
				}
			}
		}
		/// <summary>
		/// INPUTUSER column, string, on the same path as Note.
		/// </summary>
		public string InputUser {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["INPUTUSER"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["INPUTUSER"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"InputUser", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["INPUTUSER"] = value;
					} else {
						Table.Rows[CurrentRow]["INPUTUSER"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"InputUser", ex, false, false);
				}
			}
		}
		//以下工番管理で追加
		public string Bunr {
			// BUNR column getter. Bunr and the properties after it keep the same row, DBNull and
			// AddMode rules as those above.
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["BUNR"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["BUNR"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Bunr", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["BUNR"] = value;
					} else {
						Table.Rows[CurrentRow]["BUNR"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Bunr", ex, false, false);
				}
			}
		}
		/// <summary>
		/// BUMO column, string-typed and logged as "Bumo".
		/// </summary>
		public string Bumo {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["BUMO"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["BUMO"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Bumo", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["BUMO"] = value;
					} else {
						Table.Rows[CurrentRow]["BUMO"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Bumo", ex, false, false);
				}
			}
		}
		/// <summary>
		/// VENDOR column, string. A missing row or failure gives "".
		/// </summary>
		public string Vendor {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return "";	//追加データ対応
					if (Table.Rows[CurrentRow]["VENDOR"] is System.DBNull) return "";
					return Table.Rows[CurrentRow]["VENDOR"].ToString();
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Vendor", ex, false, false);
					return "";
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["VENDOR"] = value;
					} else {
						Table.Rows[CurrentRow]["VENDOR"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Vendor", ex, false, false);
				}
			}
		}
		/// <summary>
		/// FIXLEVEL column, int through Convert.ToInt32, so a fractional stored value is rounded
		/// the way DoMultiple's example shows.
		/// </summary>
		public int FixLevel {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["FIXLEVEL"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["FIXLEVEL"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"FixLevel", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["FIXLEVEL"] = value;
					} else {
						Table.Rows[CurrentRow]["FIXLEVEL"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"FixLevel", ex, false, false);
				}
			}
		}
		/// <summary>
		/// DKAKU column as decimal, logged as "dKaku". It returns 0 on null, a missing row or
		/// failure.
		/// </summary>
		public decimal DecimalConfirmed {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["DKAKU"] is System.DBNull) return 0;
					return Convert.ToDecimal(Table.Rows[CurrentRow]["DKAKU"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"dKaku", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["DKAKU"] = value;
					} else {
						Table.Rows[CurrentRow]["DKAKU"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"dKaku", ex, false, false);
				}
			}
		}
		/// <summary>
		/// KAKU column as decimal, logged as "Kaku". Its default of 0 is indistinguishable from a
		/// stored zero.
		/// </summary>
		public decimal ConfirmedAmount {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["KAKU"] is System.DBNull) return 0;
					return Convert.ToDecimal(Table.Rows[CurrentRow]["KAKU"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Kaku", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["KAKU"] = value;
					} else {
						Table.Rows[CurrentRow]["KAKU"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Kaku", ex, false, false);
				}
			}
		}
		/// <summary>
		/// KOTEIM column read as int and logged as "KoteiM". Any fractional part in the stored
		/// value is rounded off by Convert.ToInt32 on the way out.
		/// </summary>
		public int FixedCostM {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["KOTEIM"] is System.DBNull) return 0;
					return Convert.ToInt32(Table.Rows[CurrentRow]["KOTEIM"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"KoteiM", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["KOTEIM"] = value;
					} else {
						Table.Rows[CurrentRow]["KOTEIM"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"KoteiM", ex, false, false);
				}
			}
		}

		/// <summary>
		/// STZAIK column as decimal, logged as "StZaik". Nothing here checks the sign or range of
		/// what is stored.
		/// </summary>
		public decimal StockQuantity {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["STZAIK"] is System.DBNull) return 0;
					return Convert.ToDecimal(Table.Rows[CurrentRow]["STZAIK"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"StZaik", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["STZAIK"] = value;
					} else {
						Table.Rows[CurrentRow]["STZAIK"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"StZaik", ex, false, false);
				}
			}
		}
		/// <summary>
		/// LEAD column as decimal. Reads fall back to 0, and writes go to NewAddRow or to the
		/// current row plus an optional Post.
		/// </summary>
		public decimal Lead {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["LEAD"] is System.DBNull) return 0;
					return Convert.ToDecimal(Table.Rows[CurrentRow]["LEAD"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Lead", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["LEAD"] = value;
					} else {
						Table.Rows[CurrentRow]["LEAD"] = value;
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Lead", ex, false, false);
				}
			}
		}
		/// <summary>
		/// KOUKI column as decimal, logged as "Kouki".
		/// </summary>
		public decimal LatterPeriod {
			get {
				try {
					if (CurrentRow >= Table.Rows.Count) return 0;	//追加データ対応
					if (Table.Rows[CurrentRow]["KOUKI"] is System.DBNull) return 0;
					return Convert.ToDecimal(Table.Rows[CurrentRow]["KOUKI"]);
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Kouki", ex, false, false);
					return 0;
				}
			}
			set {
				try {
					if (AddMode) {
						NewAddRow["KOUKI"] = value;
					} else {
						Table.Rows[CurrentRow]["KOUKI"] = value;
						// The write comes before Post here as in every other setter, so the post
						// includes the new KOUKI value.
						if (AutoCommit) Post(true, false, true);
					}
				} catch(Exception ex) {
					errorLogger.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620)+tName+MessageTranslator.TransMsg(34621)+"Kouki", ex, false, false);
				}
			}
		}
	}
}

/*
 * Exposes typed get/set properties for individual columns of the row at CurrentIndex in Table,
 * converting stored values to int, decimal or string. Each getter returns 0 or an empty string
 * when CurrentIndex is at or past the row count or the cell holds DBNull. Any exception during
 * lookup or conversion is passed to errorHandler.InCatch with a message naming tName and the
 * property, and the same default is returned. Each setter writes to NewAddRow while AddMode is
 * true, and otherwise writes to the current row of Table and calls Post(true, false, true) when
 * AutoCommit is set. Exceptions raised inside a setter are reported the same way and not rethrown
 * to the caller.
 */
using System;
using static AlneNix.MessageTranslator;
using System.Data.Common;

namespace AlneNix {
  /// <summary>
  /// BeMMbu オブジェクト
  /// </summary>
  public partial class DataRowEditor {
    /// <summary>
    /// BeMMbu.KOUTHIKI 項目
    /// </summary>
    public int KoutHiki {
      // Reads come from Table, not from NewAddRow, so in add mode this returns the stored row at
      // CurrentIndex rather than a value just assigned. The bounds check guards only the upper
      // end; a negative CurrentIndex makes the Rows indexer throw into the catch below.
      get {
        try {
          // The || short-circuits, so the cell is not touched when CurrentIndex is past the end.
          // Convert.ToInt32 rounds fractional stored values to even, e.g. 2.5 becomes 2 and 3.5
          // becomes 4, and a value above int.MaxValue throws OverflowException.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KOUTHIKI"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["KOUTHIKI"]);
        } catch (Exception e) {
          // The message is concatenated from three translated fragments, tName and the property
          // name, so a logged failure identifies the table and the accessor.
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "KoutHiki", e, false, false);
          // Falls back to the same 0 as the DBNull case, so a caller cannot tell a failed read
          // from an empty cell.
          return 0;
        }
      }
      // There is no bounds check here: with CurrentIndex at or beyond the row count the Rows
      // indexer throws, and the catch logs it instead of adding a row.
      set {
        try {
          // In add mode the value is only staged on NewAddRow, and this branch makes no Post call.
          if (AddMode) {
            NewAddRow["KOUTHIKI"] = value;
          } else {
            // DataRow converts the assigned int to the column's DataType when it can; otherwise it
            // throws and the catch reports it.
            Table.Rows[CurrentIndex]["KOUTHIKI"] = value;
            // With AutoCommit on, Post runs once per property assignment, so setting five columns
            // in a row causes five Post calls, each after its own single change.
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          // The exception is logged and not rethrown; if the failure came from Post, the cell
          // assignment above has already taken effect.
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "KoutHiki", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.JCODE 項目
    /// </summary>
    public string JCode {
      // String accessors use ToString on the stored object, so a non-string cell such as a number
      // comes back in its ToString form.
      get {
        try {
          // An empty string results for a missing row, for a DBNull cell and for a cell that
          // really holds an empty string, so these three cases look the same to the caller.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["JCODE"] is DBNull ? "" : Table.Rows[CurrentIndex]["JCODE"].ToString();
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "JCode", e, false, false);
          // The catch returns the same empty string as the DBNull branch.
          return "";
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["JCODE"] = value;
          } else {
            // Writing in place on an Unchanged DataRow moves its RowState to Modified; an Added
            // row stays Added.
            Table.Rows[CurrentIndex]["JCODE"] = value;
            // Post is reached only when the assignment above succeeded, since a throw skips
            // straight to the catch.
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "JCode", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.WCODE 項目
    /// </summary>
    public string WCode {
      get {
        try {
          // Same row selection and DBNull handling as JCode; the result is the WCODE cell passed
          // through ToString.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WCODE"] is DBNull ? "" : Table.Rows[CurrentIndex]["WCODE"].ToString();
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "WCode", e, false, false);
          return "";
        }
      }
      set {
        try {
          if (AddMode) {
            // Staging on NewAddRow leaves the Table row at CurrentIndex untouched, so reading
            // WCode right after this still shows the stored row's value.
            NewAddRow["WCODE"] = value;
          } else {
            Table.Rows[CurrentIndex]["WCODE"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "WCode", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.HOKAN 項目
    /// </summary>
    public string Hokan {
      get {
        try {
          // Moving CurrentIndex changes which row this and every sibling accessor reads; no value
          // is cached between calls.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HOKAN"] is DBNull ? "" : Table.Rows[CurrentIndex]["HOKAN"].ToString();
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Hokan", e, false, false);
          return "";
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["HOKAN"] = value;
          } else {
            // A string written to a typed column is converted by DataRow, e.g. "12" into an Int32
            // column stores 12, while "ab" throws and is only logged.
            Table.Rows[CurrentIndex]["HOKAN"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Hokan", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.NEXTBUMO 項目
    /// </summary>
    public string NextBumo {
      get {
        try {
          // Returns the NEXTBUMO cell as text, or "" when the row index is out of range or the
          // cell is DBNull.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEXTBUMO"] is DBNull ? "" : Table.Rows[CurrentIndex]["NEXTBUMO"].ToString();
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "NextBumo", e, false, false);
          return "";
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["NEXTBUMO"] = value;
          } else {
            Table.Rows[CurrentIndex]["NEXTBUMO"] = value;
            // Each AutoCommit Post here is independent of the others, so a later failed assignment
            // does not undo an earlier posted one.
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "NextBumo", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.LOTH 項目
    /// </summary>
    public int LotH {
      get {
        try {
          // A stored decimal 7.6 reads as 8 because Convert.ToInt32 rounds; a string cell "7"
          // parses to 7, while "x" throws FormatException and the catch returns 0.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LOTH"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["LOTH"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotH", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["LOTH"] = value;
          } else {
            // The int is assigned unchanged; any range limit comes only from the column type, e.g.
            // a Byte column rejects 300 with an exception that the catch logs.
            Table.Rows[CurrentIndex]["LOTH"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotH", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.LOTS 項目
    /// </summary>
    public decimal LotS {
      get {
        try {
          // The literal 0 in the conditional is widened to decimal, giving 0m for out-of-range
          // rows and DBNull. Convert.ToDecimal keeps fractions, e.g. a stored double 1.25 reads as
          // 1.25m.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LOTS"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["LOTS"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotS", e, false, false);
          // A double cell too large for decimal throws OverflowException in Convert.ToDecimal and
          // ends here with 0.
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["LOTS"] = value;
          } else {
            // A decimal assigned to an integer column is converted by DataRow, so a fraction such
            // as 2.5 does not survive there.
            Table.Rows[CurrentIndex]["LOTS"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotS", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.LOTS2 項目
    /// </summary>
    public decimal LotS2 {
      get {
        try {
          // Same conversion path as LotS but for the LOTS2 cell; a string cell "3.75" parses to
          // 3.75m under the current culture's number format.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LOTS2"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["LOTS2"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotS2", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["LOTS2"] = value;
          } else {
            // Writes go to the row at CurrentIndex, the same row the getter reads, so a successful
            // set is visible on the next get.
            Table.Rows[CurrentIndex]["LOTS2"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotS2", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.HIMOKU 項目
    /// </summary>
    public int Himoku {
      get {
        try {
          // Boolean cells also convert: true reads as 1 and false as 0 through Convert.ToInt32.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["HIMOKU"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Himoku", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["HIMOKU"] = value;
          } else {
            // When the column disallows nulls or is read-only, DataRow throws on this assignment
            // and the catch reports it without changing the row.
            Table.Rows[CurrentIndex]["HIMOKU"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Himoku", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.FURYOU 項目
    /// </summary>
    public decimal Furyou {
      get {
        try {
          // Returns FURYOU as decimal; negative stored values pass through unchanged, and no range
          // check is applied here.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FURYOU"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["FURYOU"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Furyou", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["FURYOU"] = value;
          } else {
            // Assigning a decimal to a decimal column stores it as given, scale included, so 1.50m
            // stays 1.50m.
            Table.Rows[CurrentIndex]["FURYOU"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Furyou", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.LEAD2 項目
    /// </summary>
    public decimal Lead2 {
      get {
        try {
          // Reads LEAD2 with the same out-of-range and DBNull default of 0m as the other decimal
          // accessors.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LEAD2"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["LEAD2"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Lead2", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["LEAD2"] = value;
          } else {
            // With AutoCommit off, the change stays only in the DataTable until something else
            // posts it.
            Table.Rows[CurrentIndex]["LEAD2"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Lead2", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.TANIKOUKI 項目
    /// </summary>
    public decimal TaniKouki {
      get {
        try {
          // Returns TANIKOUKI as decimal; the conversion accepts any IConvertible cell value, e.g.
          // an Int32 40 becomes 40m.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANIKOUKI"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["TANIKOUKI"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "TaniKouki", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["TANIKOUKI"] = value;
          } else {
            // Assignment happens before Post, so Post sees the new TANIKOUKI value already in the
            // row.
            Table.Rows[CurrentIndex]["TANIKOUKI"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "TaniKouki", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.KOUKI2 項目
    /// </summary>
    public decimal Kouki2 {
      get {
        try {
          // Reads KOUKI2 from the current row; a cell of a type without IConvertible makes
          // Convert.ToDecimal throw InvalidCastException, which is logged and mapped to 0.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KOUKI2"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["KOUKI2"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Kouki2", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["KOUKI2"] = value;
          } else {
            // Writes KOUKI2 on the current row; the catch also covers an exception thrown by a
            // column-change event handler on the table.
            Table.Rows[CurrentIndex]["KOUKI2"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Kouki2", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.NOKANRI 項目
    /// </summary>
    public int NoKanri {
      get {
        try {
          // Reads NOKANRI as int; a stored long such as 3000000000 exceeds int.MaxValue, throws
          // OverflowException and returns 0.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NOKANRI"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["NOKANRI"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "NoKanri", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["NOKANRI"] = value;
          } else {
            // Writes NOKANRI in place; the assigned int is boxed and converted to the column's
            // type by DataRow.
            Table.Rows[CurrentIndex]["NOKANRI"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "NoKanri", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.PICKKU 項目
    /// </summary>
    public int PickKu {
      get {
        try {
          // Reads PICKKU as int with the shared rules: 0 for a missing row or DBNull, rounding to
          // even for fractional stored values.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PICKKU"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["PICKKU"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "PickKu", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            // Staged on NewAddRow only, so no Post occurs for this column until the add row is
            // handled elsewhere.
            NewAddRow["PICKKU"] = value;
          } else {
            Table.Rows[CurrentIndex]["PICKKU"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "PickKu", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.PICKLOTS 項目
    /// </summary>
    public decimal PickLotS {
      get {
        try {
          // Reads PICKLOTS as decimal; a string cell that is empty throws FormatException in
          // Convert.ToDecimal, so it yields 0 only through the catch.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PICKLOTS"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["PICKLOTS"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "PickLotS", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["PICKLOTS"] = value;
          } else {
            // Writes PICKLOTS on the row at CurrentIndex before any optional Post.
            Table.Rows[CurrentIndex]["PICKLOTS"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "PickLotS", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.HCTENKANRI 項目
    /// </summary>
    public int HcTenKanri {
      get {
        try {
          // Reads HCTENKANRI as int; a stored 1.5 reads as 2 and 0.5 reads as 0 because of
          // rounding to even.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HCTENKANRI"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["HCTENKANRI"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "HcTenKanri", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["HCTENKANRI"] = value;
          } else {
            // An int assigned to a string column is stored as its text, e.g. 7 becomes "7".
            Table.Rows[CurrentIndex]["HCTENKANRI"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "HcTenKanri", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.CHANGEKAKU 項目
    /// </summary>
    public int ChangeKaku {
      get {
        try {
          // Reads CHANGEKAKU as int with the same defaults as the other integer accessors here.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CHANGEKAKU"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["CHANGEKAKU"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "ChangeKaku", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["CHANGEKAKU"] = value;
          } else {
            Table.Rows[CurrentIndex]["CHANGEKAKU"] = value;
            // The three Post arguments are the same fixed values used by every setter in this
            // class part.
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "ChangeKaku", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.MAXZAIK 項目
    /// </summary>
    public decimal MaxZaik {
      get {
        try {
          // Reads MAXZAIK as decimal; no ordering against MINZAIK is checked here, so the two may
          // hold any pair of values.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MAXZAIK"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["MAXZAIK"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MaxZaik", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["MAXZAIK"] = value;
          } else {
            // Writes MAXZAIK alone; no related column such as MINZAIK is adjusted by this setter.
            Table.Rows[CurrentIndex]["MAXZAIK"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MaxZaik", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.MINZAIK 項目
    /// </summary>
    public decimal MinZaik {
      get {
        try {
          // Reads MINZAIK as decimal, 0m when the row is missing or the cell is DBNull.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MINZAIK"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["MINZAIK"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MinZaik", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["MINZAIK"] = value;
          } else {
            // Writes MINZAIK on the current row; the value is not compared with MAXZAIK before
            // storing.
            Table.Rows[CurrentIndex]["MINZAIK"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MinZaik", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.STDCOUNT 項目
    /// </summary>
    public int StdCount {
      get {
        try {
          // Reads STDCOUNT as int; a stored double 9.5 reads as 10 and 8.5 reads as 8.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["STDCOUNT"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["STDCOUNT"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "StdCount", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["STDCOUNT"] = value;
          } else {
            // Writes STDCOUNT in place; negative values are stored as given unless the column
            // rejects them.
            Table.Rows[CurrentIndex]["STDCOUNT"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "StdCount", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.EMACOUNT 項目
    /// </summary>
    public int EmaCount {
      get {
        try {
          // Reads EMACOUNT as int with the shared DBNull and bounds defaults.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["EMACOUNT"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["EMACOUNT"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "EmaCount", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["EMACOUNT"] = value;
          } else {
            // Writes EMACOUNT in place, followed by its own Post when AutoCommit is on.
            Table.Rows[CurrentIndex]["EMACOUNT"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "EmaCount", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.ZAIKMIN 項目
    /// </summary>
    public decimal ZaikMin {
      get {
        try {
          // Reads ZAIKMIN as decimal from the row at CurrentIndex.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZAIKMIN"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["ZAIKMIN"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "ZaikMin", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["ZAIKMIN"] = value;
          } else {
            // Writes ZAIKMIN; the catch covers both the cell assignment and the optional Post.
            Table.Rows[CurrentIndex]["ZAIKMIN"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "ZaikMin", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.TEMPZAIKMIN 項目
    /// </summary>
    public decimal TempZaikMin {
      get {
        try {
          // Reads TEMPZAIKMIN as decimal; the value is independent of ZAIKMIN and is read from its
          // own cell.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEMPZAIKMIN"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["TEMPZAIKMIN"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "TempZaikMin", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["TEMPZAIKMIN"] = value;
          } else {
            // Writes TEMPZAIKMIN without touching ZAIKMIN.
            Table.Rows[CurrentIndex]["TEMPZAIKMIN"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "TempZaikMin", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.MAXLOTH 項目
    /// </summary>
    public int MaxLotH {
      get {
        try {
          // Reads MAXLOTH as int; no comparison with LOTH is made here.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MAXLOTH"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["MAXLOTH"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MaxLotH", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["MAXLOTH"] = value;
          } else {
            // Writes MAXLOTH on the current row, storing the given int unchanged.
            Table.Rows[CurrentIndex]["MAXLOTH"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MaxLotH", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.MAXLOTS 項目
    /// </summary>
    public decimal MaxLotS {
      get {
        try {
          // Reads MAXLOTS as decimal, defaulting to 0m for a missing row or DBNull.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MAXLOTS"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["MAXLOTS"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MaxLotS", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["MAXLOTS"] = value;
          } else {
            // Writes MAXLOTS in place; no check against LOTS or LOTS2 is applied.
            Table.Rows[CurrentIndex]["MAXLOTS"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "MaxLotS", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.LOTHT 項目
    /// </summary>
    public int LotHT {
      get {
        try {
          // Reads LOTHT as int, separate from LOTH, with rounding to even for fractional stored
          // values.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LOTHT"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["LOTHT"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotHT", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["LOTHT"] = value;
          } else {
            // Writes LOTHT on the current row, then posts when AutoCommit is on.
            Table.Rows[CurrentIndex]["LOTHT"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotHT", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.LOTKIKAN 項目
    /// </summary>
    public decimal LotKikan {
      get {
        try {
          // Reads LOTKIKAN as decimal through Convert.ToDecimal.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LOTKIKAN"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["LOTKIKAN"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotKikan", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["LOTKIKAN"] = value;
          } else {
            // Writes LOTKIKAN in place; a failed conversion to the column type is logged and the
            // row keeps its old value.
            Table.Rows[CurrentIndex]["LOTKIKAN"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "LotKikan", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.FLATJYUN 項目
    /// </summary>
    public int FlatJyun {
      get {
        try {
          // Reads FLATJYUN as int, 0 when the row is missing or the cell is DBNull.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FLATJYUN"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["FLATJYUN"]);
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "FlatJyun", e, false, false);
          return 0;
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["FLATJYUN"] = value;
          } else {
            // Writes FLATJYUN on the row at CurrentIndex.
            Table.Rows[CurrentIndex]["FLATJYUN"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "FlatJyun", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.STZAIKEND 項目
    /// </summary>
    public string STZaikEnd {
      get {
        try {
          // Returns STZAIKEND as text; a date-typed cell comes back as DateTime.ToString in the
          // current culture rather than in a fixed format.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["STZAIKEND"] is DBNull ? "" : Table.Rows[CurrentIndex]["STZAIKEND"].ToString();
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "STZaikEnd", e, false, false);
          return "";
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["STZAIKEND"] = value;
          } else {
            // A string assigned to a date-typed column must parse as a date, otherwise DataRow
            // throws and the catch logs it.
            Table.Rows[CurrentIndex]["STZAIKEND"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "STZaikEnd", e, false, false);
        }
      }
    }
    /// <summary>
    /// BeMMbu.UCHIKIRI 項目
    /// </summary>
    public string Uchikiri {
      get {
        try {
          // Returns UCHIKIRI as text, "" for a missing row or DBNull.
          return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["UCHIKIRI"] is DBNull ? "" : Table.Rows[CurrentIndex]["UCHIKIRI"].ToString();
        } catch (Exception e) {
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Uchikiri", e, false, false);
          return "";
        }
      }
      set {
        try {
          if (AddMode) {
            NewAddRow["UCHIKIRI"] = value;
          } else {
            // Writes UCHIKIRI in place; like every setter here, it posts only outside add mode and
            // only with AutoCommit on.
            Table.Rows[CurrentIndex]["UCHIKIRI"] = value;
            if (AutoCommit) { Post(true, false, true); }
          }
        } catch (Exception e) {
          // Logged without rethrow, matching the other setters, so the caller continues as if the
          // assignment succeeded.
          errorHandler.InCatch(TransMsg(34619) + TransMsg(34620) + tName + TransMsg(34621) + "Uchikiri", e, false, false);
        }
      }
    }
  }
}

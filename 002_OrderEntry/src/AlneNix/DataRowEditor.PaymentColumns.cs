/*
 * Exposes the columns of the row at CurrentIndex in Table as typed properties, one per column, all
 * built on the same read and write pattern. Each getter reads Table.Rows[CurrentIndex], maps
 * DBNull and an index past the last row to "" or 0, and converts the value with ToString,
 * Convert.ToInt32 or Convert.ToDecimal. Each setter writes into NewAddRow while AddMode is set.
 * Otherwise it writes into the current table row and then calls Post when AutoCommit is on. Every
 * accessor catches its own exceptions and reports them through errorHandler.InCatch, with a
 * message built from translated fragments, tName and a column label; the catch blocks do not
 * rethrow.
 */
using System;


namespace AlneNix
{
  public partial class DataRowEditor
  {
    /// <summary>
    /// Reads and writes the ENTRYUSER column. Every other property in this part repeats these
    /// accessors, changing only the column name, the result type and the error label.
    /// </summary>
    public string EntryUser
    {
      // Reads Table.Rows[CurrentIndex] even while AddMode is on, so it shows a value written into
      // NewAddRow only if that row is the one at CurrentIndex.
      get
      {
        // Every failure is caught below and yields "", including a missing ENTRYUSER column, which
        // makes the DataRow indexer throw. A caller therefore cannot tell a failure from a null or
        // empty value.
        try
        {
          // Only the upper bound is checked. With 3 rows, CurrentIndex 3 returns "" directly, and
          // an empty table gives "" for any non-negative index. A negative index makes the Rows
          // indexer throw, and the catch turns that into a logged error and the same "".
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["ENTRYUSER"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["ENTRYUSER"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EntryUser", er, false, false); return ""; }
      }

      // No validation or trimming happens here; the column's type and constraints alone decide
      // whether the assignment succeeds.
      set
      {
        try
        {
          // In AddMode the value goes only into NewAddRow and nothing is posted. The table row
          // write and the optional Post happen only outside AddMode.
          if (AddMode)
          { NewAddRow["ENTRYUSER"] = value; }
          else
          {
            // Unlike the getter, this write has no bounds check. An index at or past Rows.Count
            // throws, and the catch reports it.
            Table.Rows[CurrentIndex]["ENTRYUSER"] = value;
            // Post runs after the assignment. If Post fails, the new value stays in the in-memory
            // row and the error is only logged. With AutoCommit on, setting several properties one
            // after another posts once per property.
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EntryUser", er, false, false); }
      }
    }
    /// <summary>
    /// Maps IRAIEDA to int through Convert.ToInt32. A stored 7L or "7" gives 7, and a decimal 2.5
    /// rounds to even and gives 2. A value above int.MaxValue throws OverflowException, which the
    /// catch turns into 0.
    /// </summary>
    public int IraiEda
{
      get
      {
        try
        {
          // A DBNull, an out-of-range index and a failed conversion all come back as 0, so a 0
          // here does not prove that the column holds zero.
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["IRAIEDA"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["IRAIEDA"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IraiEda", er, false, false); return 0; }
      }

      set
      {
        try
        {
          // Stores the int as given and leaves any conversion to the column's DataType to the
          // DataRow assignment.
          if (AddMode)
          { NewAddRow["IRAIEDA"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["IRAIEDA"] = value;
            // Every setter in this part passes Post the same three arguments, so any change to how
            // autocommit posts has to be repeated in each setter.
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IraiEda", er, false, false); }
      }
    }
    /// <summary>
    /// Reads FROMR through ToString, so a non-string column value comes back in its default text
    /// form; an int 12, for example, becomes "12".
    /// </summary>
    public string fromR
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["FROMR"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["FROMR"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "fromR", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["FROMR"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["FROMR"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "fromR", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYEECODE as text. DBNull and an index past the last row both give "", so an empty
    /// result cannot separate a missing code from a row that isn't there.
    /// </summary>
    public string PayeeCode
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYEECODE"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["PAYEECODE"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayeeCode", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYEECODE"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYEECODE"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayeeCode", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PNAME as text. In edit mode with AutoCommit off, the change is written only to the
    /// in-memory row.
    /// </summary>
    public string PName
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PNAME"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["PNAME"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PName", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PNAME"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PNAME"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PName", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYMENTTERMSM as int. A stored "3" converts to 3, while text such as "3a" throws
    /// FormatException inside the try and yields 0 after logging.
    /// </summary>
    public int PaymentTermsM
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYMENTTERMSM"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["PAYMENTTERMSM"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PaymentTermsM", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYMENTTERMSM"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYMENTTERMSM"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PaymentTermsM", er, false, false); }
      }
    }
    /// <summary>
    /// Reads and writes only PAYMENTTERMSD. Setting it and PaymentTermsM back to back with
    /// AutoCommit on runs Post twice, once per setter.
    /// </summary>
    public int PaymentTermsD
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYMENTTERMSD"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["PAYMENTTERMSD"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PaymentTermsD", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYMENTTERMSD"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYMENTTERMSD"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PaymentTermsD", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYH as string. In AddMode the setter writes to NewAddRow and leaves Table alone, so
    /// reading PayH back can return the stored row's value instead.
    /// </summary>
    public string PayH
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYH"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["PAYH"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayH", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYH"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYH"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayH", er, false, false); }
      }
    }
    /// <summary>
    /// Handles SKYTERMSM as int. The try covers everything from the column lookup through the
    /// conversion, so a renamed or dropped column shows up only as a logged error and a 0.
    /// </summary>
    public int SkyTermsM
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["SKYTERMSM"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["SKYTERMSM"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SkyTermsM", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["SKYTERMSM"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["SKYTERMSM"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SkyTermsM", er, false, false); }
      }
    }
    /// <summary>
    /// Handles SKYTERMSD as int. A stored double 4.5 rounds to 4 and 5.5 rounds to 6, following
    /// Convert.ToInt32's round-half-to-even rule.
    /// </summary>
    public int SkyTermsD
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["SKYTERMSD"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["SKYTERMSD"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SkyTermsD", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["SKYTERMSD"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["SKYTERMSD"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SkyTermsD", er, false, false); }
      }
    }
    /// <summary>
    /// The property name differs from its column. It reads and writes SKYH, and its error messages
    /// carry the label "SkyH", not the property name.
    /// </summary>
    public string ClearingHeader
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["SKYH"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["SKYH"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SkyH", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["SKYH"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["SKYH"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SkyH", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PMONTH as a string on both sides. If the column is typed otherwise, the row
    /// assignment must convert the string. When that conversion fails, the catch logs it and the
    /// row keeps its old value.
    /// </summary>
    public string PMonth
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PMONTH"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["PMONTH"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PMonth", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PMONTH"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PMONTH"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PMonth", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYORDER as text. The getter checks CurrentIndex against Rows.Count on every call,
    /// so after rows are removed and the index falls off the end, it yields "" rather than a stale
    /// value.
    /// </summary>
    public string PayOrder
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYORDER"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["PAYORDER"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayOrder", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYORDER"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYORDER"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayOrder", er, false, false); }
      }
    }
    /// <summary>
    /// Exposes YOTEIDATE as a string, not a date. If the column stores a DateTime, ToString formats
    /// it with the current culture, so the text differs between machines with different regional
    /// settings.
    /// </summary>
    public string YoteiDate
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["YOTEIDATE"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["YOTEIDATE"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YoteiDate", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["YOTEIDATE"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["YOTEIDATE"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YoteiDate", er, false, false); }
      }
    }
    /// <summary>
    /// Handles YOTEIGAKU as decimal through Convert.ToDecimal. A stored double 1234.5 becomes
    /// 1234.5m, and a string value is parsed with the current culture. DBNull gives 0.
    /// </summary>
    public decimal YoteiGaku
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["YOTEIGAKU"] is DBNull)
            { return 0; }
            else
            { return Convert.ToDecimal(Table.Rows[CurrentIndex]["YOTEIGAKU"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YoteiGaku", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["YOTEIGAKU"] = value; }
          else
          {
            // The decimal is boxed and handed to the row unchanged; any narrowing is done by the
            // column's type.
            Table.Rows[CurrentIndex]["YOTEIGAKU"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YoteiGaku", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYSUMIGAKU as decimal. 0 is returned alike for DBNull, for an index past the end
    /// and for any exception, so sums built from it count all three as zero.
    /// </summary>
    public decimal PaySumiGaku
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYSUMIGAKU"] is DBNull)
            { return 0; }
            else
            { return Convert.ToDecimal(Table.Rows[CurrentIndex]["PAYSUMIGAKU"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PaySumiGaku", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYSUMIGAKU"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYSUMIGAKU"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PaySumiGaku", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYGAKU as decimal. The setter passes the decimal unchanged, so a value such as
    /// 100.125 keeps its full precision unless the column type narrows it.
    /// </summary>
    public decimal PayGaku
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYGAKU"] is DBNull)
            { return 0; }
            else
            { return Convert.ToDecimal(Table.Rows[CurrentIndex]["PAYGAKU"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayGaku", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYGAKU"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYGAKU"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayGaku", er, false, false); }
      }
    }
    /// <summary>
    /// Handles SNUM as text. The setter writes it without any duplicate or length check, leaving
    /// such rules to the table's constraints; a constraint violation is caught and logged.
    /// </summary>
    public string SNum
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["SNUM"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["SNUM"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SNum", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["SNUM"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["SNUM"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SNum", er, false, false); }
      }
    }
    /// <summary>
    /// Handles PAYEDA as int, with the same upper-bound-only index check. CurrentIndex equal to
    /// Rows.Count, for example 5 with 5 rows, returns 0 without touching the table.
    /// </summary>
    public int PayEda
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["PAYEDA"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["PAYEDA"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayEda", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["PAYEDA"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["PAYEDA"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PayEda", er, false, false); }
      }
    }
    /// <summary>
    /// Handles SIMEDATE as string. DBNull becomes "", so an unset date and an empty-string date
    /// read the same.
    /// </summary>
    public string SimeDate
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["SIMEDATE"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["SIMEDATE"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SimeDate", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["SIMEDATE"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["SIMEDATE"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SimeDate", er, false, false); }
      }
    }
    /// <summary>
    /// Backed by the TAXH column and logged under the label "TaxH". Unlike the text-valued SKYH and
    /// PAYH properties, TAXH is read and written as int.
    /// </summary>
    public int TaxHeader
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["TAXH"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["TAXH"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TaxH", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["TAXH"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["TAXH"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TaxH", er, false, false); }
      }
    }
    /// <summary>
    /// Handles OVERPAY as decimal. A negative value passes through both getter and setter
    /// unchanged; nothing here limits its sign or range.
    /// </summary>
    public decimal OverPay
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["OVERPAY"] is DBNull)
            { return 0; }
            else
            { return Convert.ToDecimal(Table.Rows[CurrentIndex]["OVERPAY"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OverPay", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["OVERPAY"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["OverPay"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OverPay", er, false, false); }
      }
    }
    /// <summary>
    /// Handles HIKIATEGAKU as decimal. A stored string "abc" makes Convert.ToDecimal throw
    /// FormatException, which is reported with the label "HikiateGaku" before 0 is returned.
    /// </summary>
    public decimal HikiateGaku
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["HIKIATEGAKU"] is DBNull)
            { return 0; }
            else
            { return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIKIATEGAKU"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiateGaku", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["HIKIATEGAKU"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["HikiateGaku"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HikiateGaku", er, false, false); }
      }
    }
    /// <summary>
    /// Handles LASTSIMEDATE as string, independently of SimeDate. Each property touches only its
    /// own column, and nothing here keeps the two in step.
    /// </summary>
    public string LastSimeDate
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["LASTSIMEDATE"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["LASTSIMEDATE"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastSimeDate", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["LASTSIMEDATE"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["LASTSIMEDATE"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastSimeDate", er, false, false); }
      }
    }
    /// <summary>
    /// Handles CHOUSEIGAKU as decimal. In AddMode the setter fills NewAddRow and skips Post, even
    /// when AutoCommit is on.
    /// </summary>
    public decimal ChouseiGaku
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["CHOUSEIGAKU"] is DBNull)
            { return 0; }
            else
            { return Convert.ToDecimal(Table.Rows[CurrentIndex]["CHOUSEIGAKU"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ChouseiGaku", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["CHOUSEIGAKU"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["ChouseiGaku"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ChouseiGaku", er, false, false); }
      }
    }
    /// <summary>
    /// Reads and writes the CID column and reports failures under the label "CID" rather than the
    /// property name. A DBNull id reads as 0, so a 0 cannot be told apart from a missing id.
    /// </summary>
    public int ContractId
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["CID"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["CID"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CID", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["CID"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["CID"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CID", er, false, false); }
      }
    }
    /// <summary>
    /// Handles ENDITEM as string. In edit mode the value lands in Table.Rows[CurrentIndex], so the
    /// changed row is whichever one CurrentIndex points at when the setter runs.
    /// </summary>
    public string EndItem
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["ENDITEM"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["ENDITEM"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EndItem", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["ENDITEM"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["ENDITEM"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "EndItem", er, false, false); }
      }
    }
    /// <summary>
    /// Handles CALETYPE as int. A stored byte or short widens to int without loss, and a bool
    /// converts to 1 or 0 under Convert.ToInt32.
    /// </summary>
    public int CaleType
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["CALETYPE"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["CALETYPE"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CaleType", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["CALETYPE"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["CALETYPE"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CaleType", er, false, false); }
      }
    }
    /// <summary>
    /// Handles CALEPOWERN as int. A value above int.MaxValue, such as 3000000000 in a long column,
    /// overflows the conversion and is logged and returned as 0.
    /// </summary>
    public int CalePowerN
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["CALEPOWERN"] is DBNull)
            { return 0; }
            else
            { return Convert.ToInt32(Table.Rows[CurrentIndex]["CALEPOWERN"]); }
          }
          else
          { return 0; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CalePowerN", er, false, false); return 0; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["CALEPOWERN"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["CALEPOWERN"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CalePowerN", er, false, false); }
      }
    }
    /// <summary>
    /// Handles LANG as string, with error messages labelled "LANG" in upper case, unlike the
    /// mixed-case labels of most other properties.
    /// </summary>
    public string Lang
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["LANG"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["LANG"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LANG", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["LANG"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["LANG"] = value;
            if (AutoCommit) { Post(true, false, true); }
          } 
          
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LANG", er, false, false); }
      }
    }
    /// <summary>
    /// Handles FORM as string, and is the last of these accessors. Its setter follows the same
    /// AddMode, write and AutoCommit order as EntryUser's, and its failures are labelled "FORM".
    /// </summary>
    public string Form
{
      get
      {
        try
        {
          if (CurrentIndex < Table.Rows.Count)
          { if (Table.Rows[CurrentIndex]["FORM"] is DBNull)
            { return ""; }
            else
            { return Table.Rows[CurrentIndex]["FORM"].ToString(); }
          }
          else
          { return ""; }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FORM", er, false, false); return ""; }
      }

      set
      {
        try
        {
          if (AddMode)
          { NewAddRow["FORM"] = value; }
          else
          {
            Table.Rows[CurrentIndex]["FORM"] = value;
            // As in every setter here, Post is reached only after the table row write succeeds, so
            // a failed write is never posted.
            if (AutoCommit) { Post(true, false, true); }
          }
        }
        catch (Exception er)
        { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FORM", er, false, false); }
      }
    }

  }
}

/*
 * Exposes the columns of one table as typed read/write properties, each bound to the row at
 * CurrentIndex of Table. Every getter checks that CurrentIndex is below the row count and that the
 * cell is not DBNull, then converts the cell to decimal, int or string, and otherwise yields 0 or
 * an empty string. Every setter writes into NewAddRow while AddMode is set, or else into the
 * current row of Table, and in that second case calls Post(true, false, true) at once when
 * AutoCommit is set. Every failure goes to errorHandler.InCatch with a message built from
 * translated text, tName and a field label, and is not rethrown.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OracleClient;
using Oracle.ManagedDataAccess.Client;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// TABLE BUBE  MBu 工程情報管理　アクセスメソッド
    /// </summary>
    public partial class DataRowEditor
    {

        /// <summary>
        /// Reads and writes the STPRICE column as a decimal. Every other property below repeats
        /// this getter and setter shape with its own column and label, so the notes inside this
        /// property hold for all of them unless a property's own comment says otherwise.
        /// </summary>
        public decimal STPrice
        {
            // The getter does not look at AddMode: while a new row is being built in NewAddRow it
            // still reads the row at CurrentIndex of Table, so a value just assigned in AddMode is
            // not what this getter returns.
            get
            {
                try
                {
                    // The || short-circuits, so the row is indexed only when CurrentIndex is below
                    // Rows.Count; with 3 rows and CurrentIndex 3, 3 <= 3 is true and 0 comes back
                    // without any lookup. Only the upper bound is tested: a negative CurrentIndex
                    // reaches Rows[-1], throws, and ends in the catch. A DBNull cell and a stored
                    // zero both come out as 0, so callers cannot tell them apart.
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["STPRICE"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["STPRICE"]);
                }
                catch (Exception ex)
                {
                    // The failure is reported and swallowed; the message joins two translated
                    // texts, tName, a third translated text and the label "STPrice", so a logged
                    // entry names both the table and the field. The same two false flags are
                    // passed by every handler call in this file.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STPrice", ex, false, false);
                    // Falls back to the same 0 used for a missing row or DBNull, so after an error
                    // the caller sees an ordinary value and only the handler shows that something
                    // failed.
                    return 0;
                }
            }
            // The setter has no row-count check of its own; outside AddMode an out-of-range
            // CurrentIndex makes Rows[CurrentIndex] throw, the catch reports it, and nothing is
            // written.
            set
            {
                try
                {
                    // In AddMode the value only goes into NewAddRow and no Post follows, so
                    // AutoCommit has no effect on this branch and the new row stays staged until a
                    // later commit.
                    if (AddMode) NewAddRow["STPRICE"] = value;
                    else
                    {
                        // Assigning through the DataRow indexer changes the row held in Table; if
                        // the column cannot accept the value the indexer throws and the catch
                        // below reports it.
                        Table.Rows[CurrentIndex]["STPRICE"] = value;
                        // Post runs only after the assignment succeeded, so with AutoCommit on
                        // every single property write triggers its own Post: setting five columns
                        // one after another means five Post calls. If Post throws, the new value
                        // is already stored in the row and stays there.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed here as in the getter, so a caller that assigns a
                    // value gets no signal that either the write or the Post failed.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STPrice", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over SAPRICE with error label "SAPrice". With SAPRICE holding 1250.50 in the
        /// current row the getter returns 1250.50m; with CurrentIndex at or past Rows.Count it
        /// returns 0.
        /// </summary>
        public decimal SAPrice
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["SAPRICE"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["SAPRICE"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SAPrice", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["SAPRICE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["SAPRICE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SAPrice", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over ACTVENDOR. The getter calls ToString on the cell, so a non-string column
        /// comes back as its text form; DBNull and a missing row both give "", the same as a stored
        /// empty string.
        /// </summary>
        public string ActVendor
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["ACTVENDOR"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["ACTVENDOR"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ActVendor", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["ACTVENDOR"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["ACTVENDOR"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ActVendor", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over PLNVENDOR with the same fallback to "". In AddMode an assignment such as
        /// PlnVendor = "V01" lands only in NewAddRow, and reading PlnVendor straight after returns
        /// the PLNVENDOR of the row at CurrentIndex instead.
        /// </summary>
        public string PlnVendor
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["PLNVENDOR"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["PLNVENDOR"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PlnVendor", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["PLNVENDOR"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["PLNVENDOR"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PlnVendor", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over ZENZANGAKU. Convert.ToDecimal accepts numeric cells and numeric text; a
        /// cell holding text such as "12a" throws FormatException, InCatch is called with label
        /// "ZenzanGaku", and the getter returns 0.
        /// </summary>
        public decimal ZenzanGaku
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["ZENZANGAKU"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["ZENZANGAKU"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZenzanGaku", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["ZENZANGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["ZENZANGAKU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZenzanGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over HARAI, stored in its own column apart from HARAIGAKU; the two are read and
        /// written independently and nothing in this file keeps them in step.
        /// </summary>
        public decimal Harai
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["HARAI"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["HARAI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Harai", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HARAI"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HARAI"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Harai", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over HARAIGAKU. Updating Harai and then HaraiGaku outside AddMode with
        /// AutoCommit set posts twice, once after each column is written, and the first Post sees
        /// the row before HARAIGAKU changes.
        /// </summary>
        public decimal HaraiGaku
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["HARAIGAKU"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["HARAIGAKU"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HaraiGaku", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HARAIGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HARAIGAKU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HaraiGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// The property name differs from its column: it maps to STKAKOUHI and reports errors under
        /// the label "StKakouhi", so logs and queries show the column or label rather than this
        /// property name.
        /// </summary>
        public decimal StockProcessingCost
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["STKAKOUHI"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["STKAKOUHI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "StKakouhi", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["STKAKOUHI"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["STKAKOUHI"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "StKakouhi", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Maps to SAKAKOUHI and reports errors under the label "SaKakouhi"; apart from the column
        /// it behaves exactly as StockProcessingCost.
        /// </summary>
        public decimal SalesProcessingCost
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["SAKAKOUHI"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["SAKAKOUHI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SaKakouhi", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["SAKAKOUHI"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["SAKAKOUHI"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SaKakouhi", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over URI, a column of its own beside URIGAKU and STURIGAKU; each of the three is
        /// written on its own and, under AutoCommit, posted on its own.
        /// </summary>
        public decimal Uri
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["URI"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["URI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Uri", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["URI"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["URI"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Uri", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over URIGAKU. An integer cell holding 5000 converts to 5000m, a DBNull cell
        /// gives 0, and a failed conversion is reported under "UriGaku" and also gives 0.
        /// </summary>
        public decimal UriGaku
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["URIGAKU"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["URIGAKU"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "UriGaku", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["URIGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["URIGAKU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "UriGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over STURIGAKU. If the Post after a write throws, the handler reports it under
        /// "StUriGaku" while the new value stays in the in-memory row, so the row keeps a value the
        /// Post did not complete.
        /// </summary>
        public decimal StUriGaku
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["STURIGAKU"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["STURIGAKU"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "StUriGaku", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["STURIGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["STURIGAKU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "StUriGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over RIEKI. The value is stored exactly as assigned; nothing in this file
        /// derives it from URI, HARAI or the other amount columns.
        /// </summary>
        public decimal Rieki
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["RIEKI"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["RIEKI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Rieki", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["RIEKI"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["RIEKI"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Rieki", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over OTHER with error label "Other"; like the other decimal getters it turns
        /// DBNull, a missing row and any conversion failure into 0.
        /// </summary>
        public decimal Other
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OTHER"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["OTHER"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Other", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OTHER"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OTHER"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Other", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal over OTHERGAKU, a separate column from OTHER; assigning one does not touch the
        /// other, and each write outside AddMode posts separately when AutoCommit is set.
        /// </summary>
        public decimal OtherGaku
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OTHERGAKU"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["OTHERGAKU"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OtherGaku", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OTHERGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OTHERGAKU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OtherGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// The property name differs from its column: it maps to ZAIKGAKU and reports errors under
        /// the label "ZaikGaku".
        /// </summary>
        public decimal InventoryAmount
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["ZAIKGAKU"] is System.DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["ZAIKGAKU"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikGaku", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["ZAIKGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["ZAIKGAKU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over GKUBU, reported under the label "GKubu". The value is stored as given, with
        /// no trimming or check against a list of allowed codes.
        /// </summary>
        public string GroupDivision
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["GKUBU"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["GKUBU"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GKubu", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["GKUBU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["GKUBU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GKubu", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over MDATE. The getter returns the cell's ToString text, so if the column holds
        /// DateTime values the text follows the current culture's format; the setter stores the
        /// string as given without parsing it.
        /// </summary>
        public string MDate
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["MDATE"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["MDATE"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MDate", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["MDATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["MDATE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over OYABUMO with error label "OyaBumo"; DBNull, a missing row and a read failure
        /// all give "".
        /// </summary>
        public string OyaBumo
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OYABUMO"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["OYABUMO"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaBumo", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OYABUMO"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OYABUMO"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaBumo", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over OYAVENDOR, written independently of ACTVENDOR and PLNVENDOR; each assignment
        /// outside AddMode posts on its own under AutoCommit.
        /// </summary>
        public string OyaVendor
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OYAVENDOR"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["OYAVENDOR"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaVendor", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OYAVENDOR"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OYAVENDOR"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaVendor", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int over JID, reported under the label "JID". Convert.ToInt32 rounds a decimal cell to
        /// the nearest integer with ties to even, so 2.5 gives 2 and 3.5 gives 4; a value above
        /// Int32.MaxValue throws OverflowException, which is caught and turned into 0.
        /// </summary>
        public int JournalId
        {
            get
            {
                try
                {
                    // A 0 from here means a stored 0, a DBNull, a missing row or a failed
                    // conversion; these cases cannot be told apart by the caller.
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["JID"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["JID"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "JID", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["JID"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["JID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "JID", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int over PROCNUM. Like JournalId it goes through Convert.ToInt32, so a numeric string
        /// cell such as "42" reads as 42 and a non-numeric one is reported and read as 0.
        /// </summary>
        public int ProcNum
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["PROCNUM"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["PROCNUM"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ProcNum", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["PROCNUM"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["PROCNUM"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ProcNum", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int over MSGNUM with error label "MsgNum"; DBNull and a row pointer past the last row
        /// both give 0.
        /// </summary>
        public int MsgNum
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["MSGNUM"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["MSGNUM"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MsgNum", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["MSGNUM"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["MSGNUM"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MsgNum", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int over LID, reported under the label "LID". The setter boxes the int into the row or
        /// NewAddRow; if the LID column has another numeric type, the DataRow indexer performs or
        /// rejects that conversion, and a rejection is caught and reported.
        /// </summary>
        public int LedgerId
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["LID"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["LID"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LID", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["LID"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["LID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LID", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over PROCTYPE with error label "ProcType"; assigned text is stored as is, and
        /// reading it back outside AddMode returns the same text.
        /// </summary>
        public string ProcType
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["PROCTYPE"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["PROCTYPE"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ProcType", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["PROCTYPE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["PROCTYPE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ProcType", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over SRCTBL with error label "SrcTbl"; a DBNull cell reads as "".
        /// </summary>
        public string SrcTbl
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["SRCTBL"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["SRCTBL"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SrcTbl", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["SRCTBL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["SRCTBL"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SrcTbl", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over OLDORDER, paired with NEWORDER below; the two columns are separate and
        /// assigning one leaves the other unchanged.
        /// </summary>
        public string OldOrder
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OLDORDER"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["OLDORDER"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldOrder", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OLDORDER"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OLDORDER"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldOrder", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String over NEWORDER with error label "NewOrder". With AutoCommit set, writing OldOrder
        /// and then NewOrder posts once after each, so the row is posted in between with only
        /// OLDORDER changed.
        /// </summary>
        public string NewOrder
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["NEWORDER"] is System.DBNull ? "" : Table.Rows[CurrentIndex]["NEWORDER"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewOrder", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["NEWORDER"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["NEWORDER"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewOrder", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int over OLDEDA with error label "OldEda"; read through Convert.ToInt32 with the same
        /// rounding and overflow handling as JournalId.
        /// </summary>
        public int OldEda
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OLDEDA"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["OLDEDA"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldEda", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OLDEDA"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OLDEDA"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldEda", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int over NEWEDA, the counterpart of OLDEDA; each has its own column and its own Post
        /// under AutoCommit.
        /// </summary>
        public int NewEda
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["NEWEDA"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["NEWEDA"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewEda", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["NEWEDA"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["NEWEDA"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewEda", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Int over OLDBUN with error label "OldBun"; a read that fails in any way is reported and
        /// gives 0, and a write that fails is reported and leaves the row unchanged.
        /// </summary>
        public int OldBun
        {
            get
            {
                try
                {
                    return Table.Rows.Count <= CurrentIndex || Table.Rows[CurrentIndex]["OLDBUN"] is System.DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["OLDBUN"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldBun", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["OLDBUN"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OLDBUN"] = value;
                        // Outside AddMode the post follows at once when AutoCommit is set; in
                        // AddMode the value waits in NewAddRow with no Post from this setter.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldBun", ex, false, false);
                }
            }
        }
    }
}

using System;

namespace AlneNix
{
    public partial class InventoryCalculator : SqlBuilder
    {
        /// <summary>
        /// Overwrites the unit price column Fld of the rows of Tbl that WhereStr selects with v,
        /// written to the PeriodTanka precision (PutZaikTanka).
        /// </summary>
        private bool UpdatePeriodTanka(string Tbl, string Fld, decimal v, string WhereStr)
        {
            return ExeSQL("update " + Tbl + " Set " + Fld + "=" + Util.FormatDcm(Util.MakeFormat(Options.PeriodTanka), v) + SetInputDate(false) + WhereStr) != 0;
        }

        /// <summary>
        /// Adds the amount v, written to the PeriodGaku precision, to column Fld of the rows of
        /// Tbl that WhereStr selects (PutZaikKingaku).
        /// </summary>
        private bool UpdatePeriodGaku(string Tbl, string Fld, decimal v, string WhereStr)
        {
            return ExeSQL("update " + Tbl + " Set " + Fld + "=" + Fld + "+" + Util.FormatDcm(Util.MakeFormat(Options.PeriodGaku), v) + SetInputDate(false) + WhereStr) != 0;
        }

        /// <summary>
        /// The text GetItemRc appends to its missing-item message: the table it was asked for,
        /// on a line of its own, or nothing.
        /// </summary>
        private sealed class LookupContext
        {
            public string MessageText;

            public string BuildSuffix()
            {
                return TextExtensions.isNull(MessageText) ? "" : "\r\n" + MessageText;
            }
        }
    }
}

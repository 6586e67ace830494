using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using AlneNix;

namespace OrderEntry
{
    public partial class PlanEditorForm
    {
        /// <summary>
        /// State of RunFilter: reads the saved MySelect lines of the checked user buttons into
        /// conditions, one list for plans and one for the vendor or department rows.
        /// </summary>
        private sealed class FilterBuilder
        {
            public PlanEditorForm owner;

            public SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>> whereClauses;

            public SortedList<int, Expression<Func<string, bool>>> vendorWhereClauses;

            public bool useVendorFilter;

            public string resolvedValue, fieldName, inputValue, operatorName;

            public int index;

            /// <summary>
            /// Cuts one MySelect line in the order line id, field, value, operator code. A line
            /// counts only with a field and an operator other than cNasi; every field except the
            /// one of message 13375 needs a value.
            /// </summary>
            internal void ReadFilterLine(string line)
            {
                resolvedValue = "";
                fieldName = "";
                inputValue = "";
                operatorName = "";

                resolvedValue = owner.Dialogs.CutStr(ref line);
                fieldName = owner.Dialogs.CutStr(ref line);
                inputValue = owner.Dialogs.CutStr(ref line);
                operatorName = owner.MapOperator(owner.Dialogs.CutStr(ref line));

                if (fieldName != MessageTranslator.TransMsg(13375) && TextExtensions.isNull(inputValue))
                {
                    owner.Err.Exit("\r\n" + MessageTranslator.TransMsg(44651) + "\r\n\r\n    " + MessageTranslator.TransMsg(4822) + " = " + fieldName + ", " + MessageTranslator.TransMsg(5064) + " = " + MessageTranslator.TransMsg(16096));
                }

                if (TextExtensions.isNotNull(fieldName) && operatorName != AppGlobals.cNasiStr)
                {
                    // index rises before each Add, so the keys start at 1 and never repeat.
                    index++;
                    if (useVendorFilter)
                    {
                        vendorWhereClauses.Add(index, owner.MakeWhereForLinQ_VendorBumo(fieldName, inputValue, operatorName, false));
                        return;
                    }
                    whereClauses.Add(index, owner.MakeWhereForLinQ(fieldName, inputValue, operatorName, false));
                }
            }
        }

        /// <summary>
        /// Condition on one plan for a search line: the field is given by its caption (the
        /// captions of allowedValues), the operator by its display string; notWord turns the
        /// result round.
        /// </summary>
        internal Expression<Func<KeyValuePair<string, PlanItem>, bool>> MakeWhereForLinQ(string field, string value, string ope, bool notWord)
        {
            Func<PlanItem, object> getter = PlanFieldGetter(field);
            return kv => MatchFilterValue(getter(kv.Value), value, ope) != notWord;
        }

        /// <summary>
        /// Condition on the code of a vendor or department row of the summary grids. The name
        /// captions (13969, 3225) compare the name of the code, every other caption the code.
        /// </summary>
        internal Expression<Func<string, bool>> MakeWhereForLinQ_VendorBumo(string field, string value, string ope, bool notWord)
        {
            bool byName = TextExtensions.In(field, new string[] { MessageTranslator.TransMsg(13969), MessageTranslator.TransMsg(3225) });
            InventoryCalculator db = this.Database;
            return code => MatchFilterValue(byName ? db.GetBumoName(code) : code, value, ope) != notWord;
        }

        /// <summary>
        /// The plan value behind a field caption; an unknown caption gives an empty value.
        /// </summary>
        private static Func<PlanItem, object> PlanFieldGetter(string field)
        {
            if (field == MessageTranslator.TransMsg(1739)) return p => p.Code;
            if (field == MessageTranslator.TransMsg(1740)) return p => p.Name;
            if (field == MessageTranslator.TransMsg(13968)) return p => p.Vendor;
            if (field == MessageTranslator.TransMsg(13969)) return p => p.VendorName;
            if (field == MessageTranslator.TransMsg(1916)) return p => p.Bumo;
            if (field == MessageTranslator.TransMsg(3225)) return p => p.BumoName;
            if (field == MessageTranslator.TransMsg(3226)) return p => p.POrder;
            if (field == MessageTranslator.TransMsg(12881)) return p => p.PBranch;
            if (field == MessageTranslator.TransMsg(31799)) return p => p.KbanNo;
            if (field == MessageTranslator.TransMsg(2277)) return p => p.Seiban;
            if (field == MessageTranslator.TransMsg(12880)) return p => p.BranchStart;
            if (field == MessageTranslator.TransMsg(3227)) return p => p.KVol;
            if (field == MessageTranslator.TransMsg(3184)) return p => p.DTime;
            if (field == MessageTranslator.TransMsg(3185)) return p => p.STime;
            if (field == MessageTranslator.TransMsg(3249)) return p => p.NDate;
            if (field == MessageTranslator.TransMsg(3231)) return p => p.PDate;
            if (field == MessageTranslator.TransMsg(3241)) return p => p.DDate;
            if (field == MessageTranslator.TransMsg(3065)) return p => p.WCode;
            if (field == MessageTranslator.TransMsg(31970)) return p => p.WName;
            if (field == MessageTranslator.TransMsg(13374)) return p => p.NextBumo;
            if (field == MessageTranslator.TransMsg(13375)) return p => p.NextBumoName;
            return p => "";
        }

        /// <summary>
        /// cEQStr: equal; cPEQStr: starts with; cIncStr: contains; cLGStr / cSMLStr: at least /
        /// at most. Numbers compare as numbers when the value is a number, everything else as
        /// text.
        /// </summary>
        private static bool MatchFilterValue(object actual, string value, string ope)
        {
            string text = AppStartup.Ui.ConvS(actual);
            value = value ?? "";
            int order;
            decimal number;
            if ((actual is decimal || actual is int) && decimal.TryParse(value, out number))
            {
                order = Convert.ToDecimal(actual).CompareTo(number);
            }
            else
            {
                order = string.CompareOrdinal(text, value);
            }
            switch (ope)
            {
                case AppGlobals.cEQStr: return order == 0;
                case AppGlobals.cPEQStr: return text.StartsWith(value, StringComparison.Ordinal);
                case AppGlobals.cIncStr: return text.Contains(value);
                case AppGlobals.cLGStr: return order >= 0;
                case AppGlobals.cSMLStr: return order <= 0;
                default: return false;
            }
        }
    }
}

/*
 * Splits a string into pieces, divides each piece at a colon, and adds the results to a
 * caller-supplied sorted list, keeping the first value seen for each key.
 */
namespace Inventory
{
    using System.Collections.Generic;
    using System.Collections;

    public partial class InventoryUpdater : BindingFormC
    {
        private void ParsePairs(ref SortedList<string, string> coe, string cof)
        {
            var val = cof;
            // The loop ends only when CutStr, which takes val by ref, leaves val failing
            // isNotNull.
            while (AlneNix.TextExtensions.isNotNull(val))
            {
                var rs = "";
                var cut = AlneNix.AppStartup.Ui.CutStr(ref val);
                // rs receives what CutStr splits off at the colon, while cut, also passed by ref,
                // is then used as the key.
                rs = AlneNix.AppStartup.Ui.CutStr(":", ref cut, false);
                // Duplicate keys keep their first value, because SortedList.Add throws on a
                // repeated key.
                if (!coe.ContainsKey(cut))
                {
                    coe.Add(cut, rs);
                }
            }

        }

    }
}

using System;
using AlneNix;

namespace OrderEntry
{
    public partial class PlanEditorForm
    {
        /// <summary>
        /// State of HasMatchingSelection: counts the checked user filters and how many of them
        /// suit the active grid.
        /// </summary>
        private sealed class FilterState
        {
            public PlanEditorForm owner;

            public string rowId, itemName, itemType, itemStatus;

            public int total, dgvCount, dgbCount;

            /// <summary>
            /// Reads four fields from one MySelect line. A line counts toward total only when its
            /// field is set and its operator is not cNasi; dgvCount rises only while the vendor
            /// grid is active and the field is a vendor field, dgbCount only while the department
            /// grid is active and the field is a department field.
            /// </summary>
            internal void ParseRow(string line)
            {
                // The fields are cleared first so values from the previous line cannot carry over.
                rowId = "";
                itemName = "";
                itemType = "";
                itemStatus = "";

                rowId = owner.Dialogs.CutStr(ref line);
                itemName = owner.Dialogs.CutStr(ref line);
                itemType = owner.Dialogs.CutStr(ref line);
                itemStatus = owner.Dialogs.CutStr(ref line);

                if (TextExtensions.isNotNull(itemName) && itemStatus != AppGlobals.cNasi)
                {
                    total++;

                    if (owner.activeGrid == owner.VendorGrid && TextExtensions.In(itemName, new string[] { MessageTranslator.TransMsg(13968), MessageTranslator.TransMsg(13969) }))
                        dgvCount++;
                    else if (owner.activeGrid == owner.BumoGrid && TextExtensions.In(itemName, new string[] { MessageTranslator.TransMsg(1916), MessageTranslator.TransMsg(3225) }))
                        dgbCount++;
                }
            }
        }
    }
}

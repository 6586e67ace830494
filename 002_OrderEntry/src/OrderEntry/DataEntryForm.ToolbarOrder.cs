/*
 * Reorders the visible tool strips in a panel by swapping tab indexes with the anchor control, and
 * fills {%field%} placeholders in a template from the active data row. Also declares a record of a
 * floating grid's owner and origin, and a name/value pair.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
    public partial class DataEntryForm : DockContent
    {
        /// <summary>
        /// Swaps the anchor's TabIndex with its neighbour in tab order: the next strip for a
        /// positive direction, the previous one otherwise, so zero moves backward. Nothing changes
        /// if the anchor is not among the visible strips or is already at that end.
        /// </summary>
        private void MoveToolStripFocus(Panel panel, int direction)
        {
            SortedList<int, Control> toolStrips = new SortedList<int, Control>();
            Control previous;
            bool swapNext;
            Action<Control> swap;
            foreach (Control control in panel.Controls)
            {
                if (control.Visible && control is ToolStrip)
                {
                    // Keyed by TabIndex so the loop below walks strips in tab order; two visible
                    // strips sharing a TabIndex make Add throw.
                    toolStrips.Add(control.TabIndex, control);
                }
            }
            previous = null;
            swapNext = false;
            swap = el => {
                int previousTabIndex =  el.TabIndex;
                el.TabIndex = this.anchorControl.TabIndex;
                this.anchorControl.TabIndex = previousTabIndex;
            };
            foreach (Control strip in toolStrips.Values)
            {
                if (swapNext)
                {
                    swap(strip);
                    return ;
                }
                if (strip == this.anchorControl)
                {
                    if (direction > 0)
                    {
                        // The swap happens on the next pass, so if the anchor is the last strip
                        // the loop ends with no swap.
                        swapNext = true;
                    }
                    else
                    {
                        if (previous == null)
                        {
                            return ;
                        }
                        swap(previous);
                        return ;
                    }
                }
                previous = strip;
            }
        }

        /// <summary> {%***%} →ActiveDataの値に置き換え</summary>
        private string ExpandTemplate(string template)
        {
            string  result="";
            string rest = template;
            int openPos = TextExtensions.Pos(template, "{%");
            int closePos = TextExtensions.Pos(template, "%}");
            string segment = "";
            // Stops when either marker is missing or "%}" comes before "{%", and the rest is
            // appended unchanged. For example, "A{%Qty%}B" with Qty = 5 gives "A5B".
            while (openPos >= 0 && closePos >= 0 && openPos < closePos)
            {
                segment = TextExtensions.Substr(rest, 0, closePos + 2);
                string fieldName = TextExtensions.SubstringPos(rest, openPos + 2, closePos - 1);
                UiMessages.CutStr("%}", ref rest,false);
                if (this.ActiveData.Table.Columns.Contains(fieldName))
                {
                    result += segment.Replace("{%" + fieldName + "%}", this.ActiveData.GetStr(fieldName));
                }
                else
                {
                    // A name that is not a column leaves its placeholder text as written.
                    result += segment;
                }
                openPos = TextExtensions.Pos(rest, "{%");
                closePos = TextExtensions.Pos(rest, "%}");
            }
            return result + rest;
        }

        public class FloatFormRecord
        {
        public FloatingGridForm OwnerForm;
        public DataHouseControl Database;
        public EnhancedGrid Grid;
        public TabPage OrgTab;
        public Panel OrgPnl;
        public TabPage NextTab;
        }

        private struct ColumnPair
        {
        public string Name;
        public string Value;
        }
    }
}

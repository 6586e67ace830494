/*
 * Helpers for TemplatePage that move the btw tool strip in tab order, fill {%column%} placeholders
 * from ActiveData, and hold state for small delegate-backed tasks. TabSwapper stores the owning
 * page so its SwapTabIndex method can be passed as an Action. ToolButtonFilter and SqlAuthorizer
 * split a definition string into caption, field, a third part and an operation. Both then resolve
 * the field with the page's af method. The filter keeps or removes a macro button, and the
 * authorizer builds SQL through MakeSQLAut.
 */
namespace Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using AlneNix;
    using WeifenLuo.WinFormsUI.Docking;

    public partial class TemplatePage : DockContent
    {
        public InventoryCalculator LL = AppStartup.LedgerDb;
        public AppUtilities Utility = AppGlobals.UL;
        public AppSettings NN = AppStartup.Network;
        /// <summary>
        /// Swaps btw's TabIndex with the next visible tool strip when direction is positive, or
        /// with the previous one otherwise. Nothing changes if btw is first and moving back, last
        /// and moving forward, or not among the visible strips.
        /// </summary>
        private void ca(Panel panel, int direction)
        {
            TabSwapper swapper = new TabSwapper();
            swapper.owner = this;
            // Keyed by TabIndex so strips are visited in tab order; two visible strips with the
            // same TabIndex make Add throw.
            SortedList<int, Control> toolStrips = new SortedList<int, Control>();
            foreach (Control control in panel.Controls)
            {
                if (control.Visible && (control is ToolStrip))
                {
                    toolStrips.Add(control.TabIndex, control);
                }
            }
            Control previous = null;
            bool swapNext = false;
            Action<Control> swap = swapper.SwapTabIndex;
            foreach (Control strip in toolStrips.Values)
            {
                if (swapNext)
                {
                    swap(strip);
                    break;
                }
                // Example: strips at 0, 1 and 2 with btw at 1; direction 1 swaps with the strip at
                // 2, so btw becomes 2 and that strip becomes 1.
                if (strip == this.btw)
                {
                    if (direction > 0)
                    {
                        swapNext = true;
                        continue;
                    }
                    if (previous == null)
                    {
                        break;
                    }
                    swap(previous);
                    break;
                }
                previous = strip;
            }
        }

        /// <summary>
        /// Replaces each {%name%} whose name is a column of ActiveData.Table with that column's
        /// value, e.g. "A{%Qty%}B" with Qty 5 gives "A5B". Unknown names stay as written.
        /// </summary>
        private string cb(string text)
        {
            string segment;
            string result = "";
            string rest = text;
            int start = TextExtensions.Pos(text, "{%", false);
            // Stops when either marker is missing or the next "{%" lies after the next "%}";
            // whatever is left in rest is appended unchanged.
            for (int end = TextExtensions.Pos(text, "%}", false); (start >= 0) && ((end >= 0) && (start < end)); end = TextExtensions.Pos(rest, "%}", false))
            {
                segment = TextExtensions.Substr(rest, 0, end + 2);
                string column = TextExtensions.SubstringPos(rest, start + 2, end - 1);
                // Drops the processed segment from rest, so the next Pos calls search only the
                // text that is not yet handled.
                this.Utility.CutStr("%}", ref rest, false);
                if (this.ActiveData.Table.Columns.Contains(column))
                {
                    result = result + segment.Replace("{%" + column + "%}", this.ActiveData.GetStr(column));
                }
                else
                {
                    result = result + segment;
                }
                start = TextExtensions.Pos(rest, "{%", false);
            }
            return (result + rest);
        }

        public class TabMoveState
        {
            public FloatingGridForm Form;
            public GridEditor DataHandler;
            public ExtendedDataGrid Grid;
            public TabPage OrgTab;
            public Panel OriginalPanel;
            public TabPage NextTab;
        }

        private struct KeyValue
        {
            public string Key;
            public string Value;
        }

        private sealed class ProcessLauncher
        {
            public static Func<Control, int> TabIndexOfControl;
            public static Func<int, int> IdentityInt;
            public static Action<string, string> LaunchProcess;
            public static readonly ProcessLauncher Instance = new ProcessLauncher();

            internal int GetTabIndex(Control control)
            {
                return control.TabIndex;
            }

            internal int Identity(int value)
            {
                return value;
            }

            /// <summary>
            /// With no file name, the arguments string itself is what gets started.
            /// </summary>
            internal void Open(string fileName, string arguments)
            {
                if (TextExtensions.isNotNull(fileName))
                {
                    Process.Start(fileName, arguments);
                    return;
                }
                Process.Start(arguments);
            }
        }

        private sealed class TabSwapper
        {
            public int savedTabIndex;
            public TemplatePage owner;
            public TabSwapper()
            {
            }

            /// <summary>
            /// owner must be set first; btw and the given control exchange their TabIndex values
            /// through savedTabIndex.
            /// </summary>
            internal void SwapTabIndex(Control control)
            {
                this.savedTabIndex = control.TabIndex;
                control.TabIndex = this.owner.btw.TabIndex;
                this.owner.btw.TabIndex = this.savedTabIndex;
            }
        }

        private sealed class ToolButtonFilter
        {
            public TemplatePage page;
            public GridEditor source;
            public bool isValid;
            public ToolButtonFilter()
            {
            }

            /// <summary>
            /// Reads caption, field, an ignored third part and an operation from definition. The
            /// field counts as present if either it or its resolved form exists in the grid's
            /// database.
            /// </summary>
            internal void AddButtonIfValid(string definition, MacroButton button)
            {
                string caption = this.page.Utility.CutStr(ref definition);
                string field = this.page.Utility.CutStr(ref definition);
                this.page.Utility.CutStr(ref definition);
                string operation = this.page.Utility.CutStr(ref definition);
                string resolved = this.page.af(this.source, ref field);
                this.isValid = true;
                if (!this.source.Db.FieldExist(field))
                {
                    this.isValid = false;
                    if (this.source.Db.FieldExist(resolved))
                    {
                        this.isValid = true;
                    }
                }
                // A rejected button is taken off the bar; an accepted one gets its caption and
                // joins BtnVisibleList.
                if (caption == "" || field == "" || operation == AlneNix.AppGlobals.cNasi || resolved == "" || resolved == "<ERR>" || !this.isValid)
                {
                    this.source.BarUser.Items.Remove(button);
                    return;
                }
                button.Text = caption;
                this.source.BarUser.BtnVisibleList.Add(button);
            }
        }

        private sealed class BetumeiReader
        {
            public GridEditor database;
            public BetumeiReader()
            {
            }

            internal string ReadBetumei(string field, string name)
            {
                if (!this.database.Db.FieldExist(field))
                {
                    return "";
                }
                // Takes the first string SetBetumei returns and strips every occurrence of name
                // from it.
                return this.database.SetBetumei(name, false, false)[0].Replace(name, "");
            }
        }

        private sealed class SqlAuthorizer
        {
            public TemplatePage page;
            public GridEditor source;
            public string lastSql;
            public SqlAuthorizer()
            {
            }

            internal void Apply(string definition)
            {
                string caption = this.page.Utility.CutStr(ref definition);
                string field = this.page.Utility.CutStr(ref definition);
                string condition = this.page.Utility.CutStr(ref definition);
                string operation = this.page.Utility.CutStr(ref definition);
                string resolved = this.page.af(this.source, ref field);
                // Unlike the button filter, this also requires af to have changed the field.
                // lastSql is passed by ref, so each call continues from the previous SQL.
                if (caption != "" && field != "" && operation != AlneNix.AppGlobals.cNasi && resolved != field && resolved != "" && resolved != "<ERR>")
                {
                    bool flag = true;
                    string operationText = this.source.MakeOpeStr(operation);
                    this.source.MakeSQLAut(null, ref this.lastSql, this.page.NN.CBMySelectAndChecked, "", field, condition, operationText, "", ref flag, true);
                }
            }
        }
    }
}

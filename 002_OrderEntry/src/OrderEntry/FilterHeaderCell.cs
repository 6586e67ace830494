using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
    /// <summary>
    /// Column header with a pull-down search list (プルダウン検索). DataHouseControl puts one on each
    /// column named in GrdPullDownStr. The header shows a drop-down button at its right edge; the
    /// list offers the column's values (FiltersList: the saved values, or the items of a combo
    /// column) and a box to type another value. Picking a value narrows the data to the rows whose
    /// column equals it; picking it again lifts the narrowing. The conditions of all such headers of
    /// the grid go into the owner's HeaderWhereStr, and the owner reads its data again.
    /// WritePullDouwn saves FiltersList per field.
    /// </summary>
    public class FilterHeaderCell : DataGridViewColumnHeaderCell
    {
        private const int ButtonWidth = 16;

        private readonly DataHouseControl owner;

        /// <summary>The values the pull-down offers; a typed value is added to it.</summary>
        public List<string> FiltersList;

        /// <summary>The value the column is narrowed to; empty when it is not narrowed.</summary>
        private string selectedValue = "";

        public FilterHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell, DataHouseControl owner, List<string> items)
        {
            this.owner = owner;
            FiltersList = new List<string>(items);
            Value = oldHeaderCell.Value;
            Style = oldHeaderCell.Style;
            ToolTipText = oldHeaderCell.ToolTipText;
            ContextMenuStrip = oldHeaderCell.ContextMenuStrip;
            Tag = oldHeaderCell.Tag;
        }

        public override object Clone()
        {
            FilterHeaderCell cell = new FilterHeaderCell(this, owner, FiltersList);
            cell.selectedValue = selectedValue;
            return cell;
        }

        private Rectangle ButtonBounds(Rectangle cellBounds)
        {
            return new Rectangle(cellBounds.Right - ButtonWidth - 2, cellBounds.Top + (cellBounds.Height - ButtonWidth) / 2, ButtonWidth, ButtonWidth);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);
            Rectangle button = ButtonBounds(cellBounds);
            ControlPaint.DrawComboButton(graphics, button, ButtonState.Flat);
            // A narrowed column shows its button framed, so the user sees which columns filter.
            if (selectedValue != "")
                ControlPaint.DrawBorder(graphics, button, SystemColors.Highlight, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (DataGridView != null && e.Button == MouseButtons.Left)
            {
                Rectangle cellBounds = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                Rectangle button = ButtonBounds(new Rectangle(0, 0, cellBounds.Width, cellBounds.Height));
                if (button.Contains(e.Location))
                {
                    ShowDropDownList();
                    return;
                }
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Shows the pull-down list under the header (also on Alt+Down in the column).
        /// </summary>
        public void ShowDropDownList()
        {
            DataGridView grid = DataGridView;
            if (grid == null || OwningColumn == null) return;

            ContextMenuStrip list = new ContextMenuStrip();
            ToolStripTextBox input = new ToolStripTextBox();
            input.Text = selectedValue;
            input.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.Enter) return;
                e.SuppressKeyPress = true;
                string typed = input.Text.Trim();
                list.Close();
                Choose(typed == "" ? selectedValue : typed);
            };
            list.Items.Add(input);
            foreach (string filter in FiltersList)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(filter);
                item.Checked = filter == selectedValue;
                item.Click += delegate(object sender, EventArgs e) { Choose(((ToolStripMenuItem)sender).Text); };
                list.Items.Add(item);
            }
            list.Closed += delegate(object sender, ToolStripDropDownClosedEventArgs e) { grid.BeginInvoke(new MethodInvoker(list.Dispose)); };

            Rectangle header = grid.GetCellDisplayRectangle(OwningColumn.Index, -1, false);
            list.Show(grid, new Point(header.Left, header.Bottom));
            input.Focus();
        }

        /// <summary>
        /// Narrows the column to the value, or lifts the narrowing when the value is the one in force.
        /// </summary>
        private void Choose(string value)
        {
            if (value == null) value = "";
            selectedValue = value == selectedValue ? "" : value;
            if (selectedValue != "" && !FiltersList.Contains(selectedValue))
                FiltersList.Add(selectedValue);
            if (DataGridView != null)
                DataGridView.InvalidateCell(this);

            owner.HeaderWhereStr = HeaderWhere(owner);
            owner.GetSiboriData();
        }

        /// <summary>
        /// The conditions of all narrowed pull-down headers of the owner's grid, joined by "and",
        /// made by the owner's own condition builder (the field found by its header text).
        /// </summary>
        private static string HeaderWhere(DataHouseControl owner)
        {
            string where = "";
            bool ok = true;
            foreach (DataGridViewColumn column in owner.Grid.Columns)
            {
                FilterHeaderCell cell = column.HeaderCell as FilterHeaderCell;
                if (cell == null || cell.selectedValue == "") continue;
                owner.MakeSQLAut(null, ref where, true, "", column.HeaderText, cell.selectedValue, owner.MakeOpeStr("="), "", ref ok, false);
            }
            return where;
        }
    }
}

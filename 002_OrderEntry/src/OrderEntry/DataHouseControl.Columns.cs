/*
 * Builds the grid's columns from the control's string settings and binds the grid to bSrc, then
 * colours BUNR cells. ReadPos has two paths: with no field or caption list it lets the grid
 * generate columns from the data and only applies widths. Otherwise it creates one text column per
 * listed field, with caption, attributes, tooltip, alignment and width. It then adds filter header
 * cells for pull-down columns and binds the data last. SetBunrColor depends on ReadPos having set
 * BunrPos to the BUNR column's index.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using AlneNix;
using System.Data;
using System.Drawing;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        public void ReadPos()
        {
            string widthList = GrdWidthStr;
            int width;

            // Without both a field list and a caption list, columns come from the bound data.
            // Widths in GrdWidthStr are then applied to those columns in order.
            if (TextExtensions.isNull(GrdFieldStr) || TextExtensions.isNull(GrdCaptnStr))
            {
                Grid.AutoGenerateColumns = true;
                Grid.DataSource = bSrc;
                GetNoRecord();
                if (Grid.Columns.Count > 0)
                {
                    // With no stored widths, automatic width adjustment is used and the method
                    // ends before any of the explicit-column work.
                    if (TextExtensions.isNull(GrdWidthStr))
                    {
                        AdjustColumnWidths(Grid);
                        return;
                    }
                    for (int i = 0; i < Grid.Columns.Count; i++)
                    {
                        // Each pass takes the next width from the list. A zero keeps the generated
                        // width, so "0,120" leaves column 0 unchanged and sets column 1 to 120.
                        width = Messenger.CutInt(ref widthList);
                        if (width != 0)
                            Grid.Columns[i].Width = width;
                    }
                }
                return;
            }

            string fieldList = GrdFieldStr;
            // "[CrLf]" in a caption is turned into a real line break, so one header can span two
            // lines.
            string captionList = GrdCaptnStr.Replace("[CrLf]", "\r\n");
            string attributeList = ZokuseiStr;
            SortedList<string, string> attributes = new SortedList<string, string>();
            // Each ZokuseiStr entry has the form KEY=value. The key is upper-cased and a trailing
            // ";" is stripped from the value. Entries with an empty key or value are dropped, and
            // only the first entry for a key is kept.
            while (TextExtensions.isNotNull(attributeList))
            {
                string attributeValue = Messenger.CutStr(ref attributeList);
                string attributeKey = Messenger.CutStr("=", ref attributeValue, false).ToUpper();
                if (attributeValue.EndsWith(";"))
                    attributeValue = TextExtensions.Substr(attributeValue, 0, attributeValue.Length - 1);
                if (TextExtensions.isNotNull(attributeKey) && TextExtensions.isNotNull(attributeValue) && !attributes.ContainsKey(attributeKey))
                    attributes.Add(attributeKey, attributeValue);
            }

            GetNoRecord();
            int fieldCount = Messenger.CountField(fieldList);
            // A missing table name only raises a message. The loop still runs and reads the table
            // definition through Database.tName.
            if (TextExtensions.isNull(Database.tName))
                Messenger.MsgS("Db.tName is null");

            Form ownerForm = OwnerFrm;

            for (int i = 0; i < fieldCount; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                // Columns are frozen by position. With FixCol 2 and ExtraFrozenCount 1, columns 0,
                // 1 and 2 stay fixed when scrolling.
                if (i < FixCol + ExtraFrozenCount)
                    column.Frozen = true;

                string fieldName = Messenger.CutStr(ref fieldList).ToUpper();
                // For the order-receipt form, two field names are remapped before the attribute
                // lookup. Attributes, binding and visibility therefore use the new names IPORDER
                // and IEDA.
                if (ownerForm == ReceOrderForm.Frm)
                {
                    if (fieldName == "HIKIORDER")
                        fieldName = "IPORDER";
                    if (fieldName == "HIKIEDA")
                        fieldName = "IEDA";
                }

                string backColor, foreColor, fontSize, extraStr1, extraStr2, extraStr3;
                int extraInt1, extraInt2;
                ColumnHelper.GetZokusei(attributes, fieldName, out backColor, out foreColor, out extraInt1, out extraStr1, out extraStr2, out fontSize, out extraStr3, out extraInt2);

                column.DataPropertyName = fieldName;
                // The index of the BUNR column is recorded here for SetBunrColor.
                if (fieldName == "BUNR")
                    BunrPos = i;
                column.Name = fieldName;
                column.HeaderText = Messenger.CutStr(ref captionList);
                // The input length comes from the table definition for this field.
                column.MaxInputLength = AppStartup.Teigi.GetTable(Database.tName).GetField(fieldName).Length;
                // Programmatic sort mode means a header click does not sort the grid by itself.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;

                string propertyName = column.DataPropertyName;
                // In header-wrap mode the tooltip starts with the field name only. Otherwise it
                // starts with the caption, a line break and the field name. Some fields then get
                // extra translated lines for specific owner forms or field names.
                string tipHead = ConfigSettings.HeaderWrapMode
                    ? propertyName
                    : column.HeaderText + "\r\n" + propertyName;

                if (ownerForm == SectionForm.Instance && propertyName == "MAIL")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(43023) + "\r\n" + MessageTranslator.TransMsg(42961);
                else if (ownerForm == OutstandingChartForm.Current && propertyName == "DEFN_MF")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(ConfigSettings.HeaderWrapMode ? 42962 : 42966) + "\r\n" + MessageTranslator.TransMsg(42963);
                else if (ownerForm == OutstandingChartForm.Current && propertyName == "DEF_MAESA")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(42964) + "\r\n" + MessageTranslator.TransMsg(42965);
                else if (ownerForm == JikaForm.Instance && (propertyName == "CODE" || propertyName == "VENDOR"))
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(42997) + "\r\n" + MessageTranslator.TransMsg(42998);
                else if (ownerForm == DeliveryForm2.Frm && propertyName == "CDATE")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(43185);
                else if (TextExtensions.In(ownerForm, new Form[] { InputForm.Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance })
                         && ReferenceEquals(this, ((InputForm)ownerForm).HActDh) && propertyName == "TOTALVOL")
                {
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(46481);
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                }
                else if (TextExtensions.In(ownerForm, new Form[] { InputForm.Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance })
                         && ReferenceEquals(this, ((InputForm)ownerForm).HActDh) && propertyName == "CODE")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(46482);
                else if (propertyName == "SP_SUM_CALC")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45992);
                else if (propertyName == "ZAIK_SPSUMCALCDIFF")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45993);
                else if (propertyName == "S_SUM_JITU0")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45994);
                else if (propertyName == "S_SUM_TUVOL")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45995);
                else if (propertyName == "S_SUM_CALC")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45996);
                else if (propertyName == "P_SAKI_SUM_JITU")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45997);
                else if (propertyName == "P_SUM_TUVOL")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45998);
                else if (propertyName == "P_SUM_CALC")
                    column.ToolTipText = tipHead + "\r\n" + MessageTranslator.TransMsg(45999);
                else
                    column.ToolTipText = tipHead;

                // Fields listed in NoDispList are created but hidden, so they stay bound to the
                // data.
                column.Visible = !NoDispList.Contains(fieldName);

                if (TextExtensions.isNotNull(fontSize))
                {
                    float size = AppGlobals.FontSizeData;
                    // A font size of zero or less falls back to the global data font size.
                    if (Messenger.ConvD(fontSize) > decimal.Zero)
                        size = (float)Messenger.ConvDbl(fontSize);
                    ColumnHelper.SetFontSize(column, size, Grid);
                }

                if (TextExtensions.isNotNull(backColor))
                {
                    // ColoringGrid picks where the attribute's back colour goes. Mode 0 uses it as
                    // the cell background, mode 1 as the header text colour, and mode 2 as the
                    // cell text colour. Other modes ignore it.
                    if (ConfigSettings.ColoringGrid == 0)
                        column.DefaultCellStyle.BackColor = ColorTranslator.FromWin32(Convert.ToInt32(backColor));
                    else if (ConfigSettings.ColoringGrid == 1)
                        column.HeaderCell.Style.ForeColor = ColorTranslator.FromWin32(Convert.ToInt32(backColor));
                    else if (ConfigSettings.ColoringGrid == 2)
                        column.DefaultCellStyle.ForeColor = ColorTranslator.FromWin32(Convert.ToInt32(backColor));
                }
                // The fore colour is skipped in mode 3. In mode 0 it applies only when a back
                // colour is also set. In mode 2 it overwrites the text colour just taken from the
                // back colour, because it is assigned later.
                if (ConfigSettings.ColoringGrid != 3 && TextExtensions.isNotNull(foreColor))
                {
                    if (!TextExtensions.isNull(backColor) || ConfigSettings.ColoringGrid != 0)
                        column.DefaultCellStyle.ForeColor = ColorTranslator.FromWin32(Convert.ToInt32(foreColor));
                }

                int tpKind;
                SetTpFromList(fieldName, out tpKind, TFieldTp.tpNon);
                // For a column of the bound table, strings align left unless tpKind is 2, and
                // every other data type aligns right.
                if (Database.Table.Columns.Contains(fieldName))
                {
                    if (Database.Table.Columns[fieldName].DataType == typeof(string) && tpKind != 2)
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
                    else
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                }
                else
                {
                    // A field outside the table is typed from the list and may be re-typed as a
                    // calculated field. It aligns right only for integer or decimal types or
                    // tpKind 2; otherwise it keeps the default alignment.
                    TFieldTp fieldTp = SetTpFromList(fieldName, out tpKind, TFieldTp.tpNon);
                    AppStartup.Transactions.ReSetTpWhenCalcField(Database, ref fieldTp, fieldName);
                    if (TextExtensions.In(fieldTp, AppGlobals.IntDcmTpSet) || tpKind == 2)
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                }

                if (TextExtensions.isNotNull(widthList))
                {
                    // Widths are consumed one per created column in field order. A zero or a list
                    // that runs out leaves the default width.
                    width = Messenger.CutInt(ref widthList);
                    if (width != 0)
                        column.Width = width;
                }

                // USERNOTE is always hidden, whatever NoDispList says, because this runs after the
                // earlier visibility setting.
                if (fieldName == "USERNOTE")
                    column.Visible = false;

                Grid.Columns.Add(column);
            }

            // After this call some columns may be combo-box columns. The pull-down loop below
            // checks for that case.
            if (ConfigSettings.UseDropDownList)
                ColumnHelper.SetGridCombBox(Grid, Database, FrmName, DropDownStr, null);

            if (TextExtensions.isNull(GrdPullDownStr))
                GrdPullDownStr = MakeDefPullDownList(GrdFieldStr);

            string pullDownList = GrdPullDownStr;
            // Wrapping the list in commas lets Contains match only whole entries: key CODE matches
            // ",CODE," but not a longer name that merely contains it.
            string pullDownSet = "," + GrdPullDownStr + ",";
            // Saved search values come as "column:values" entries. Only columns in the pull-down
            // list are kept, and only the first entry for each column.
            string savedList = IdGenerator.GetTxt(FrmName, this.Name, "PullDownSearchList", "", AppGlobals.AttribType.prv);
            SortedList<string, string> savedValues = new SortedList<string, string>();
            while (TextExtensions.isNotNull(savedList))
            {
                string savedEntry = Messenger.CutStr(ref savedList);
                string savedKey = Messenger.CutStr(":", ref savedEntry, false);
                if (pullDownSet.Contains("," + savedKey + ",") && !savedValues.ContainsKey(savedKey))
                    savedValues.Add(savedKey, savedEntry);
            }

            List<string> items = new List<string>();
            while (pullDownList != "")
            {
                string pullDownEntry = Messenger.CutStr(ref pullDownList);
                string columnName = Messenger.CutStr(":", ref pullDownEntry, false);
                // A filter header is added only for existing columns the user can read and write.
                if (Grid.Columns[columnName] != null && Permissions.MyKengenRW(columnName))
                {
                    items.Clear();
                    DataGridViewComboBoxColumn comboColumn = Grid.Columns[columnName] as DataGridViewComboBoxColumn;
                    if (comboColumn != null)
                    {
                        if (comboColumn.DataSource != null)
                        {
                            // For combo columns, the filter items are the non-empty DD values of
                            // the column's lookup table.
                            foreach (DataRow row in ((DataTable)comboColumn.DataSource).Rows)
                            {
                                if (TextExtensions.isNotNull(row["DD"].ToString()))
                                    items.Add(row["DD"].ToString());
                            }
                        }
                    }
                    else
                    {
                        // Other columns take their items from the saved values, split on ";" with
                        // empty parts dropped.
                        string values = savedValues.ContainsKey(columnName) ? savedValues[columnName] : "";
                        while (values != "")
                        {
                            string value = Messenger.CutStr(";", ref values, false);
                            if (TextExtensions.isNotNull(value))
                                items.Add(value);
                        }
                    }
                    // The new filter header cell wraps the column's current header cell and holds
                    // this control and the item list.
                    Grid.Columns[columnName].HeaderCell = new FilterHeaderCell(Grid.Columns[columnName].HeaderCell, this, items);
                }
            }

            // Only an exactly empty width string triggers automatic resizing to the cell contents.
            if (GrdWidthStr == "")
                Grid.AutoResizeColumns();

            // After automatic adjustment, GrdWidthStr is set to "SetSumi" so it is no longer empty
            // after this call.
            if (TextExtensions.isNull(GrdWidthStr) && Grid.Columns.Count > 0)
            {
                AdjustColumnWidths(Grid);
                GrdWidthStr = "SetSumi";
            }

            // Binding comes last, after every column with its DataPropertyName has been added.
            Grid.DataSource = bSrc;
            // Mono leaves a bound column's ValueType empty where .NET takes it from the bound field.
            foreach (DataGridViewColumn c in Grid.Columns) if (c.ValueType == null && Database.Table.Columns.Contains(c.DataPropertyName)) c.ValueType = Database.Table.Columns[c.DataPropertyName].DataType;
        }

        /// <summary>
        /// Colours the BUNR cell of each row with the colour stored for its classification
        /// (GENERAL/BUNRCOLOR in AppGlobals.BunrColorDict, keyed by the ColorStart/ColorChar part
        /// of the value). Without a BUNR column nothing changes.
        /// </summary>
        public void SetBunrColor()
        {
            // BunrPos comes from ReadPos. The range check stops a missing or stale index from
            // reaching row.Cells.
            if (BunrPos < 0 || BunrPos >= Grid.ColumnCount) return;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                // Color.Empty is passed as the fallback colour for a value that has no
                // classification colour.
                row.Cells[BunrPos].Style.BackColor = Messenger.BunrColor(ConfigSettings.ColorStart, ConfigSettings.ColorChar,
                    Messenger.ConvS(row.Cells[BunrPos].Value), Color.Empty, AppGlobals.BunrColorDict);
            }
        }
    }
}

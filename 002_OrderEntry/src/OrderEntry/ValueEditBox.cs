/*
 * A tool-strip text box that can swap itself for a drop-down-list combo in the same slot of its
 * parent strip, so one value can be typed or picked. Initialize finds that strip and slot the
 * first time a parent exists, and each swap method calls it first and does nothing until it
 * succeeds. SetEdt finds the grid column behind a field title and chooses combo mode for combo-box
 * columns, which loads display text from DD and values from VV. _Text then returns either the
 * typed text or the VV value of the picked entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>可変式TextBox+ComboBox</summary>
    public class ValueEditBox : TToolStripTextBox
    {
        /// <summary>
        /// Set once by Initialize from Parent and kept afterwards, even while this box is removed
        /// from the strip in combo mode.
        /// </summary>
        public ToolStrip ParentStrip;
        private object SelObj;
        private IContainer components = null;
        public TToolStripComboBox valueCombo = new TToolStripComboBox();
        /// <summary>
        /// Runs parallel to valueCombo.Items: the same index holds the VV value behind the DD text
        /// shown.
        /// </summary>
        private List<object> _GetDataList = new List<object>();
        /// <summary>
        /// Slot the two controls share in the strip; 2 matches EditVal's position in ConditionRow's
        /// items, and Initialize replaces it with the position it actually finds.
        /// </summary>
        private int _Index = 2;

        public ValueEditBox()
        {
            InitializeComponent();
            // DropDownList allows only listed entries to be chosen, so each selection has a
            // matching _GetDataList value.
            valueCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public bool Initialize()
        {
            // True once a strip is known, either found now or remembered from an earlier call.
            bool ret = ParentStrip != null || this.Parent != null;
            // Runs only on the first call that finds a parent, so the handler is attached once.
            // The ShowTextBox call inside re-enters Initialize, but by then ParentStrip is set, so
            // it returns true without recursing.
            if (ParentStrip == null && this.Parent != null)
            {
                ParentStrip = this.Parent;
                for (int i = 0; i < this.Parent.Items.Count; i++)
                {
                    if (this.Parent.Items[i] == this)
                    {
                        _Index = i;
                        break;
                    }
                }
                ShowTextBox();
                valueCombo.Width = this.Width;
                valueCombo.SelectedIndexChanged += new EventHandler(On_cmbBx0_SelectedIndexChanged);
            }
            return ret;
        }

        /// <summary>
        /// Example: rows (DD "A", VV 1) and (DD "B", VV 2) show A and B; picking B sets SelObj to
        /// 2. An index outside the list, such as -1 with no selection, leaves SelObj unchanged.
        /// </summary>
        public void On_cmbBx0_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = valueCombo.SelectedIndex;
            if (idx >= 0 && idx < _GetDataList.Count)
                SelObj = _GetDataList[idx];
        }

        #region ------------ Properties -------------

        [DefaultValue(false)]
        public bool _isCombo
        {
            get 
            {
                // False until Initialize has found a strip.
                return (ParentStrip != null && ParentStrip.Items.Contains(valueCombo));
            }
            set 
            {
                // Ignored until a strip is known. True calls SetCmb with no column, which swaps in
                // the combo and keeps its current items. False swaps back to an empty text box.
                if (ParentStrip != null)
                {
                    if (value)
                        SetCmb();
                    else
                        ShowTextBox();
                }
            }
        }

        public string _Text
        {
            get
            {
                // Combo mode returns the stored VV value of the last picked entry, not the
                // displayed text.
                if (_isCombo)
                    return SelObj.ToString();
                else
                    return this.Text;
            }
            set 
            {
                // Before a strip is known, the assigned value is dropped.
                if (ParentStrip != null)
                {
                    // In combo mode the value is applied as the combo's display text, so it is
                    // matched against DD text, not VV values.
                    if (_isCombo)
                        valueCombo.Text = value;
                    else
                        this.Text = value;
                }
            }
        }

        #endregion ------------ Properties -------------

        #region ------------ Methods -------------

        public void SetCmb(DataTable dt)
        {
            if (!Initialize()) return;

            // Inserting at _Index before removing this box leaves the combo exactly in the box's
            // old slot.
            if (!ParentStrip.Items.Contains(valueCombo))
                ParentStrip.Items.Insert(_Index, valueCombo);

            if (ParentStrip.Items.Contains(this))
            { ParentStrip.Items.Remove(this); }

            valueCombo.Text = "";
            // A null table keeps the previous items and values.
            if (dt != null)
            {
                valueCombo.Items.Clear();
                _GetDataList.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    valueCombo.Items.Add(dr["DD"]);
                    _GetDataList.Add(dr["VV"]);
                }
            }
        }

        /// <summary>
        /// The no-argument form is what the _isCombo setter uses to swap modes without reloading.
        /// </summary>
        public void SetCmb(DataGridViewComboBoxColumn dc=null)
        {
            if (!Initialize()) return;

            if (!ParentStrip.Items.Contains(valueCombo))
            {
                ParentStrip.Items.Insert(_Index, valueCombo);
                // The combo takes this box's Name while it is shown; ShowTextBox copies the name
                // back.
                valueCombo.Name = this.Name;
            }

            if (ParentStrip.Items.Contains(this))
            {
                ParentStrip.Items.Remove(this);
            }

            valueCombo.Text = "";
            if (dc != null)
            {
                DataTable dt = (DataTable)dc.DataSource;
                // A column with no DataTable source leaves the combo shown with its previous
                // items.
                if (dt == null) { return; }
                valueCombo.Items.Clear();
                _GetDataList.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    valueCombo.Items.Add(dr["DD"]);
                    _GetDataList.Add(dr["VV"]);
                }
                // Shows the first entry's text after the reload.
                valueCombo.Text = AppStartup.Ui.ConvS(valueCombo.Items[0]);
            }
        }

        public void ShowTextBox()
        {
            if (!Initialize()) return;

            // Mirror of the combo swap: the box returns to _Index and the combo is removed.
            if (!ParentStrip.Items.Contains(this))
            {
                ParentStrip.Items.Insert(_Index, this);
                this.Name = valueCombo.Name;
            }

            if (ParentStrip.Items.Contains(valueCombo))
            {
                ParentStrip.Items.Remove(valueCombo);
            }

            // Text is cleared on every call, including the one made from Initialize.
            this.Text = "";
        }

        public void SetEdt(DataHouseControl aDh, string FldTitle)
        {
            // No strip or an empty field title falls back to a plain text box.
            if (!Initialize() || TextExtensions.isNull(FldTitle))
            {
                ShowTextBox();
                return;
            }

            DataGridViewColumn dc;
            // The title is mapped to a field name, and the column is then looked up by that name
            // in this control's grid.
            string str = aDh.GetFieldFromGrid(FldTitle);
            dc = (aDh.Grid.Columns[str]);


            // A column found in this control's own grid decides the mode directly.
            if (TextExtensions.isNotNull(dc) )
            {
                if (dc is DataGridViewComboBoxColumn)
                    SetCmb((DataGridViewComboBoxColumn)dc);
                else
                    ShowTextBox();
                return;
            }

            // Otherwise it searches the owner form's controls related to aDh: the same control,
            // one being the other's AlterDh, or both sharing a non-null AlterDh. The first column
            // whose DataPropertyName equals the field decides the mode; with no match the editor
            // keeps its current mode.
            foreach (DataHouseControl Dh in aDh.OwnerFrm.DhList)
            {
                if (aDh == Dh
                 || aDh == Dh.AlterDh
                 || aDh.AlterDh == Dh
                 || (TextExtensions.isNotNull(aDh.AlterDh) && aDh.AlterDh == Dh.AlterDh)
                 )
                    for (int i = 0; i < Dh.Grid.ColumnCount; i++)
                    {
                        if (Dh.Grid.Columns[i].DataPropertyName == str)
                        {
                            // The column is fetched again by name, not by the index where the
                            // match was found.
                            dc = (Dh.Grid.Columns[str]);
                            if (dc is DataGridViewComboBoxColumn)
                                SetCmb((DataGridViewComboBoxColumn)dc);
                            else
                                ShowTextBox();
                            return;
                        }
                    }
            }
        }

        #endregion ------------ Methods -------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}

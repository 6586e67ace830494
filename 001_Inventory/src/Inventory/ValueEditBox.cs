/*
 * Value editor for a tool strip that can swap itself for a drop-down list at the same item
 * position. SetEdt looks up the grid column behind a field title. A combo-box column gets the
 * combo, filled with display texts and matching stored values; any other column gets the plain
 * text box. Initialize captures the parent strip and slot once; every switch calls it again and
 * does nothing until a parent exists. _Text reads the stored value of the chosen entry in combo
 * mode, or the typed text otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using AlneNix;
using static AlneNix.AppGlobals;
using System.ComponentModel;


namespace Inventory
{
    public class ValueEditBox : TToolStripTextBoxLib
    {
        /// <summary>
        /// Drop-down list shown in place of this text box; it is never in the strip at the same
        /// time as the text box.
        /// </summary>
        public TToolStripComboBoxLib comboBox = new TToolStripComboBoxLib();
        public ToolStrip ParentStrip;
        /// <summary>
        /// Stored value of the last chosen combo entry, taken from lsVal rather than from the
        /// displayed text.
        /// </summary>
        private object vl;
        /// <summary>
        /// Kept in step with comboBox.Items: the entry at position i displays DD and stands for the
        /// VV value lsVal[i].
        /// </summary>
        private List<object> lsVal = new List<object>();
        /// <summary>
        /// Strip slot the two editors swap into. It starts at 2, which is the position this editor
        /// takes in FilterRowControl, and Initialize overwrites it once the real position is found.
        /// </summary>
        private int index = 2;
        private System.ComponentModel.IContainer components;

        public ValueEditBox()
        {
            InitializeComponent();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public Boolean Initialize()
        {
            Boolean isDefVal;

            // True once a parent is known, whether captured earlier or available now; callers stop
            // when it is false.
            isDefVal = ParentStrip != null || Parent != null;

            // Runs only on the first call that finds a parent. The event is therefore subscribed
            // once, and the nested SetTxBx call sees ParentStrip already set, so it does not
            // recurse.
            if (ParentStrip == null && Parent != null)
            {
                ParentStrip = (ToolStrip)Parent;
                for (int i = 0; i < Parent.Items.Count; i++)
                {
                    if (Parent.Items[i] == this)
                    {
                        index = i; break;
                    }
                }

                SetTxBx();
                comboBox.Width = Width;
                comboBox.SelectedIndexChanged += On_cmbBx0_SelectedIndexChanged;
            }

            return isDefVal;
        }

        public void On_cmbBx0_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection is by index, relying on lsVal being filled in the same order as the combo
            // items.
            vl = lsVal[comboBox.SelectedIndex];
        }

        [DefaultValue(false)]
        public Boolean _isCombo
        {
            get
            {
                // Mode is derived from which editor currently sits in the strip rather than from a
                // stored flag.
                return ParentStrip != null && ParentStrip.Items.Contains(comboBox);
            }
            set
            {
                if (ParentStrip != null)
                {
                    if (value == true) SetCmb();
                    else SetTxBx();
                }
            }
        }

        public string _Text
        {
            get
            {
                if (_isCombo) return vl.ToString();
                else return Text;
            }
            set
            {
                // Without a parent strip the value is not stored in either editor.
                if (ParentStrip != null)
                {
                    if (_isCombo) comboBox.Text = value;
                    else Text = value;
                }
            }
        }

        #region メソッド
        public void SetCmb(DataTable dt)
        {
            if (!Initialize()) return;
            // Inserts the combo before removing this box, so it takes this box's slot.
            if (!ParentStrip.Items.Contains(comboBox)) ParentStrip.Items.Insert(index, comboBox);
            if (ParentStrip.Items.Contains(this)) ParentStrip.Items.Remove(this);
            comboBox.Text = "";

            if (dt != null)
            {
                comboBox.Items.Clear();
                lsVal.Clear();

                foreach (DataRow st in dt.Rows)
                {
                    // The table must have DD and VV columns; each row adds one display text and
                    // one stored value.
                    comboBox.Items.Add(st["DD"]);
                    lsVal.Add(st["VV"]);
                }
            }
        }

        public void SetCmb(DataGridViewComboBoxColumn dc = null)
        {
            if (!Initialize()) return;
            if (!ParentStrip.Items.Contains(comboBox))
            {
                ParentStrip.Items.Insert(index, comboBox);
                // Carries the editor's name over to the combo so that the strip item keeps the
                // same name in either mode.
                comboBox.Name = this.Name;
            }

            if (ParentStrip.Items.Contains(this)) ParentStrip.Items.Remove(this);

            comboBox.Text = "";
            if (dc != null)
            {
                DataTable dt = (DataTable)dc.DataSource;
                if (dt == null) return;

                comboBox.Items.Clear();
                lsVal.Clear();
                foreach (DataRow st in dt.Rows)
                {
                    comboBox.Items.Add(st["DD"]);
                    lsVal.Add(st["VV"]);
                }
                // Pre-selects the first entry so that the combo starts with a value.
                if (comboBox.Items.Count > 0) comboBox.Text = UL.ConvS(comboBox.Items[0]);
            }
        }


        public void SetTxBx()
        {
            if (!Initialize()) return;
            if (!ParentStrip.Items.Contains(this))
            {
                ParentStrip.Items.Insert(index, this);
                // Takes the name back from the combo, completing the round trip begun in SetCmb.
                this.Name = comboBox.Name;
            }

            if (ParentStrip.Items.Contains(comboBox)) ParentStrip.Items.Remove(comboBox);

            // Each switch to the text box clears the typed value.
            Text = "";
        }

        public void SetEdt(GridEditor aDh, string FldTitle)
        {
            // An empty field title, or no known parent, falls back to the plain text box.
            if (!Initialize() || TextExtensions.isNull(FldTitle))
            {
                SetTxBx();
                return;
            }

            DataGridViewColumn cl;
            // The title is first resolved to a field name and looked up by column name in the
            // editor's own grid.
            String Fld = aDh.GetFieldFromGrid(FldTitle);
            cl = aDh.grid.Columns[Fld];

            if (TextExtensions.isNotNull(cl))
            {
                if (cl is DataGridViewComboBoxColumn) SetCmb((DataGridViewComboBoxColumn)cl);
                else SetTxBx();
                return;
            }


            // If the own grid has no such column, sibling editors of the owning form are searched.
            // A sibling qualifies when it is the same editor or shares an AlterDh link, and a
            // column matches on its DataPropertyName. The first match decides the mode.
            foreach (GridEditor w in aDh.OwnerFrm.DhList)
            {
                if (aDh == w || aDh == w.AlterDh || aDh.AlterDh == w || (TextExtensions.isNotNull(aDh.AlterDh) && aDh.AlterDh == w.AlterDh))
                {
                    for (int j = 0; j < w.grid.ColumnCount; j++)
                    {
                        // If no sibling has the field either, the editor keeps its current form.
                        if (w.grid.Columns[j].DataPropertyName == Fld)
                        {
                            cl = w.grid.Columns[j];
                            if (cl is DataGridViewComboBoxColumn) SetCmb((DataGridViewComboBoxColumn)cl);
                            else SetTxBx();
                            return;
                        }
                    }
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}

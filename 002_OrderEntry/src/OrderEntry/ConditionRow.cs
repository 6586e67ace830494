/*
 * One row of a search-condition bar: an image button, a field-name box, a value editor, an
 * operator combo and a Not toggle, in that order. Initialize must be called with the
 * DataHouseControl the row filters. Setting _FieldText and pressing Enter in the field box both
 * pass it to EditVal.SetEdt, which decides whether the value is typed or picked from a list.
 * _OpeStr and _NotStr turn the operator choice and the toggle into SQL fragments, padded with
 * spaces so they can be joined between a field and a value.
 */
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class ConditionRow : StatefulToolStrip
    {
        /// <summary>
        /// Each fragment carries its own spaces; OpInclude ends in %, so a value appended right
        /// after it starts the Like pattern.
        /// </summary>
        public const string OpEqual = " = ";
        public const string OpLike = " Like ";
        public const string OpInclude = " Like %";
        public const string OpGreaterEqual = " >= ";
        public const string OpLessEqual = " <= ";

        /// <summary>
        /// Stays null until Initialize; while it is null, _FieldText changes only the field text.
        /// </summary>
        private DataHouseControl _Dh;

        /// <summary>
        /// Flags of the row that FormManager.ClearSiboriPnl resets when it clears the conditions
        /// (the row changed; its value list is to be looked up again). Nothing in the code reads them.
        /// </summary>
        public bool isChangeFlg;
        public bool refindDrop;

        public ConditionRow()
        {
            InitializeComponent();

            BtnSelectTorikomi.Image = BRABERIO.Properties.Resources.Torikomi;

            ComboOpe.Items.AddRange(new object[] { AppGlobals.cEQStr, AppGlobals.cPEQStr, AppGlobals.cIncStr, AppGlobals.cLGStr, AppGlobals.cSMLStr, AppGlobals.cNasiStr });
            // The row starts at cNasiStr, which _OpeStr maps to an empty operator.
            ComboOpe.Text = AppGlobals.cNasiStr;
            BtnNot.Text = AppGlobals.cNotStr;

            BtnSelectTorikomi.Tag = 0;
            BtnNot.Tag = 1;
            EditField.Tag = 0;
            EditVal.Tag = 1;
            ComboOpe.Tag = 2;
        }

        public void Initialize(DataHouseControl aDh)
        {
            _Dh = aDh;
            // Lets EditVal find its own slot in this strip before any swap between text box and
            // combo.
            EditVal.Initialize();
        }

        #region --------------- Properties ------------------

        public string _FieldText
        {
            get { return EditField.Text; }
            set
            {
                EditField.Text = value;
                if (_Dh != null)
                    EditVal.SetEdt(_Dh, value);
            }
        }

        public string _ValText
        {
            get { return EditVal._Text; }
            set { EditVal._Text = value; }
        }

        public string _OpeStr
        {
            get
            {
                string ope;
                string ret = "";
                ope = ComboOpe.Text;
                if (ope == AppGlobals.cEQStr)
                    ret = OpEqual;
                else if (ope == AppGlobals.cIncStr)
                    ret = OpInclude;
                else if (ope == AppGlobals.cSMLStr)
                    ret = OpLessEqual;
                else if (ope == AppGlobals.cPEQStr)
                    ret = OpLike;
                else if (ope == AppGlobals.cLGStr)
                    ret = OpGreaterEqual;
                // Any text other than the five listed operators, cNasiStr included, gives an empty
                // string.
                return ret;
            }
        }

        public string _NotStr
        {
            get
            {
                string ret = "";
                if (BtnNot.Checked)
                    ret = " not ";
                return ret;
            }
        }

        #endregion

        private void EditField_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Resetting to an empty text box first means the editor stays a text box when
                // SetEdt finds no matching column.
                EditVal.ShowTextBox();
                EditVal.SetEdt(_Dh, EditField.Text);
                if (EditVal._isCombo)
                {
                    // In combo mode EditVal has been taken out of the strip, so focus has to go to
                    // the combo that replaced it.
                    EditVal.valueCombo.Focus();
                    return;
                }
                EditVal.Focus();
            }
        }
    }
}

/*
 * One filter condition on a tool strip: a field-name box, a value editor, an operator combo and a
 * NOT toggle. Initialize must be called with the grid editor before the value editor can adapt.
 * After that, setting the field name or pressing Enter in it lets the value editor switch between
 * a text box and a combo for that column. The _OpeStr and _NotStr getters turn the operator combo
 * and the toggle into SQL fragments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.Odbc;
using System.Drawing;
using Oracle.ManagedDataAccess.Client;
using Inventory.Properties;
using AlneNix;
using static AlneNix.AppSettings;
using static AlneNix.AppGlobals;

/// CUSTOMIZE CODE
namespace Inventory
{
    public partial class FilterRowControl : FilterToolStrip
    {
        public const String EqualOp = " = ";
        public const String LikeOp = " Like ";
        /// <summary>
        /// Unlike LikeOp, this fragment already carries a % wildcard in front of whatever value is
        /// appended to it.
        /// </summary>
        public const String cInc = " Like %";
        public const String GreaterEqualOp = " >= ";
        public const String LessEqualOp = " <= ";

        GridEditor Gedt;

        #region 初期化
        public FilterRowControl()
        {
            InitializeComponent();
            BtnSelectTorikomi.Image = global::Inventory.Properties.Resources.ar;

            ComboOpe.Items.AddRange(new object[] { AppGlobals.cEQStr, AppGlobals.cPEQStr, AppGlobals.cIncStr, AppGlobals.cLGStr, AppGlobals.cSMLStr, AppGlobals.cNasiStr });
            // The row starts on the 'none' choice, which _OpeStr turns into an empty operator.
            ComboOpe.Text = AppGlobals.cNasiStr;

            BtnNot.Text = AppGlobals.cNotStr;

            BtnSelectTorikomi.Tag = 0;
            BtnNot.Tag = 1;
            EditField.Tag = 0;
            EditVal.Tag = 1;
            ComboOpe.Tag = 2;
        }

        /// <summary>
        /// Call this before using _FieldText or the Enter key, because both need Gedt to decide the
        /// value editor's form; EditVal.Initialize lets the value editor locate its parent strip.
        /// </summary>
        public void Initialize(GridEditor _Dh)
        {
            Gedt = _Dh;
            EditVal.Initialize();
        }
        #endregion

        public string _FieldText
        {
            get
            {
                return EditField.Text;
            }
            set
            {
                EditField.Text = value;
                // With no grid editor yet, the name is stored but the value editor keeps its
                // current text-box or combo form.
                if (Gedt != null) EditVal.SetEdt(Gedt, value);
            }
        }

        public String _ValText
        {
            get
            {
                return EditVal._Text;
            }
            set
            {
                EditVal._Text = value;
            }
        }

        public String _OpeStr
        {
            get
            {
                String sRT;
                String UseOpe = "";

                sRT = ComboOpe.Text;

                // Maps the displayed choice to an SQL fragment. The 'none' choice and any
                // unmatched text give an empty string; for example, cLGStr gives " >= ".
                if (sRT == cEQStr) UseOpe = EqualOp;
                else if (sRT == cIncStr) UseOpe = cInc;
                else if (sRT == cSMLStr) UseOpe = LessEqualOp;
                else if (sRT == cPEQStr) UseOpe = LikeOp;
                else if (sRT == cLGStr) UseOpe = GreaterEqualOp;

                return UseOpe;
            }
        }

        public String _NotStr
        {
            get
            {
                String UseOpe = "";

                // Only a checked toggle yields text, and the surrounding spaces let it be joined
                // directly between other fragments.
                if (BtnNot.Checked) UseOpe = " not ";

                return UseOpe;
            }

        }


        #region イベント
        void EditField_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Switching back to the text box first clears the old value. SetEdt then decides
                // whether the newly entered field calls for a combo instead.
                EditVal.SetTxBx();
                EditVal.SetEdt(Gedt, EditField.Text);

                // Only one of the two editors is in the strip at a time, so focus goes to
                // whichever one is now shown.
                if (EditVal._isCombo) EditVal.comboBox.Focus();
                else EditVal.Focus();
           }
        }
        #endregion
 
    }
}

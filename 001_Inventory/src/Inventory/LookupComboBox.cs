/*
 * Combo box listing the display names from one master table, chosen by _BaseTbl. SetList fills the
 * list with one query and can widen the drop-down to fit long names. _Value runs the reverse query
 * each time it is read, turning the currently shown name into that table's code column. Both
 * members build their SQL by string concatenation through the shared LL and UL helpers.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.AppGlobals;

namespace Inventory
{
    public class LookupComboBox : ToolStripComboBox
    {
        /// <summary>
        /// Database helper taken from AppStartup.LedgerDb when the control is constructed; _Value
        /// runs all of its lookups through it.
        /// </summary>
        public InventoryCalculator LL = AppStartup.LedgerDb;
        private System.ComponentModel.IContainer components;

        public LookupComboBox()
        {
            InitializeComponent();
        }

        public LookupComboBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Selects which master table both SetList and _Value use; an unmatched value makes SetList
        /// add no names and makes _Value return "".
        /// </summary>
        AppGlobals.TBaseTbl _BsTbl;
        public AppGlobals.TBaseTbl _BaseTbl
        {
            get { return _BsTbl; }
            set { _BsTbl = value; }
        }

        public String _StrVal
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public String _Value
        {
            get
            {
                // Each read queries the database for the code whose name equals the current Text,
                // so a text that no row matches gets whatever GetStr returns for an empty result.
                if (_BaseTbl == AppGlobals.TBaseTbl.Head) return LL.GetStr("select CODE from " + HeadTbl + " where NAME=" + LL.MojiIns(Text) + " ");
                if (_BaseTbl == AppGlobals.TBaseTbl.Sect) return LL.GetStr("select BUMO from " + SectTbl + " where BNAME=" + LL.MojiIns(Text) + " ");
                if (_BaseTbl == AppGlobals.TBaseTbl.Cust) return LL.GetStr("select CUST from " + CustTbl + " where CNAME=" + LL.MojiIns(Text) + " ");
                if (_BaseTbl == AppGlobals.TBaseTbl.Work) return LL.GetStr("select WCODE from " + WorkTbl + " where WNAME=" + LL.MojiIns(Text) + " ");
                if (_BaseTbl == AppGlobals.TBaseTbl.WMan) return LL.GetStr("select WMAN from " + WManTbl + " where MNAME=" + LL.MojiIns(Text) + " ");
                // Payee and billing lookups also require the name column to be non-null.
                if (_BaseTbl == AppGlobals.TBaseTbl.PayM) return LL.GetStr("select PAYEECODE from " + PayMTbl + " where PNAME=" + LL.MojiIns(Text) + " and " + LL.IsNotNull("PNAME", false));
                // Billing lookups use the same customer table and columns as Cust; only the extra
                // non-null condition differs.
                if (_BaseTbl == AppGlobals.TBaseTbl.Skyu) return LL.GetStr("select CUST from " + CustTbl + " where CNAME=" + LL.MojiIns(Text) + " and " + LL.IsNotNull("CNAME", false));

                return "";
            }
        }


        /// <summary>
        /// Re-entry guard: a SetList call that arrives while a fill is still running returns at
        /// once, so the list is not cleared halfway through.
        /// </summary>
        private bool CBXISBUSY;
        public void SetList(String wstr = "", string ostr = "", bool AddNul = true)
        {
            // The scratch graphics surface and the font are used only to measure names for the
            // drop-down width.
            Graphics g = Graphics.FromImage(new Bitmap(Width, Height));
            Font ft = new Font("Arial", AppGlobals.FontSizeSys);
            Size sz = new Size();
            Size mdsz = new Size();


            DataRowEditor rd;

            if (CBXISBUSY) return;
            CBXISBUSY = true;

            rd = new DataRowEditor();
            // The caller's filter and sort text is passed through the UL helpers to form the where
            // and order-by clauses appended to each query.
            wstr = UL.AddWhere(wstr);
            ostr = UL.AddStrBefore(" order by ", ostr);

            // Clearing both the items and the text means the box shows no selection after a
            // refill.
            Items.Clear();
            this.Text = "";

            // The optional blank first entry lets the user choose "no value".
            if (AddNul) Items.Add("");

            if (_BaseTbl == AppGlobals.TBaseTbl.Head)
            {
                // GetSQL returning true means a row is already current, so the do-while reads that
                // row before calling Next.
                if (rd.GetSQL("select NAME from " + HeadTbl + wstr + ostr, false))
                {
                    do
                    {
                        Items.Add(rd.Name);
                    } while (rd.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Sect)
            {
                if (rd.GetSQL("select BNAME from " + SectTbl + wstr + ostr, false))
                {
                    do
                    {
                        TextRenderer.DrawText(g, rd.BName, ft, new Point(0, 0), Color.Black);
                        // Only the section and customer lists track the widest name; the other
                        // tables never widen the drop-down.
                        sz = TextRenderer.MeasureText(g, rd.BName, ft);
                        if (sz.Width > mdsz.Width) mdsz = sz;

                        Items.Add(rd.BName);
                    } while (rd.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Cust)
            {
                if (rd.GetSQL("select CNAME from " + CustTbl + wstr + ostr, false))
                {
                    do
                    {
                        TextRenderer.DrawText(g, rd.CName, ft, new Point(0, 0), Color.Black);
                        sz = TextRenderer.MeasureText(g, rd.CName, ft);
                        if (sz.Width > mdsz.Width) mdsz = sz;

                        Items.Add(rd.CName);
                    } while (rd.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Work)
            {
                if (rd.GetSQL("select WNAME from " + WorkTbl + wstr + ostr, false))
                {
                    do
                    {
                        Items.Add(rd.WName);
                    } while (rd.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.WMan)
            {
                if (rd.GetSQL("select MNAME from " + WManTbl + wstr + ostr, false))
                {
                    do
                    {
                        Items.Add(rd.MName);
                    } while (rd.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.PayM)
            {
                if (rd.GetSQL("select PNAME from " + PayMTbl + wstr + ostr, false))
                {
                    do
                    {
                        Items.Add(rd.PName);
                    } while (rd.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Skyu)
            {
                if (rd.GetSQL("select CNAME from " + CustTbl + wstr + ostr, false))
                {
                    do
                    {
                        Items.Add(rd.CName);
                    } while (rd.Next());
                }
            }

            CBXISBUSY = false;

            // Adds 30 pixels of padding to the widest name and widens the list only when that
            // exceeds the box. For example, a widest name of 250 in a 200-wide box gives a
            // DropDownWidth of 280.
            if (mdsz.Width + 30 > this.Width) DropDownWidth = mdsz.Width + 30;
        }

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

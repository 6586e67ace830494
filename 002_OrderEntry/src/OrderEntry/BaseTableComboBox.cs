/*
 * Fills a tool-strip combo box with names read from one master table picked by _BaseTbl, and turns
 * the chosen name back into that table's code. SetList runs a select on that table's name column
 * and can put a blank entry first. For the Sect and Cust tables it also widens the drop-down to
 * fit the longest name. _Value runs a second query that matches Text against the same name column
 * and returns the code column through AppStartup.LedgerDb, so _BaseTbl must be set before either
 * is used.
 */
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class BaseTableComboBox : ToolStripComboBox
    {
        /// <summary>
        /// Backs _BaseTbl; no value is assigned here, so it starts at the enum's default until a
        /// caller sets it.
        /// </summary>
        AppGlobals.TBaseTbl _BaseTbl_;
        /// <summary>
        /// True while SetList is filling the list, so a nested call made meanwhile returns without
        /// touching the items, for example one from a handler of a change event that the fill
        /// raises.
        /// </summary>
        bool IsItemLoad;
        private System.ComponentModel.IContainer components = null;

        public BaseTableComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the control to the container lets it be disposed together with the container's
        /// other components.
        /// </summary>
        public BaseTableComboBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #region --------------- Properties ------------------

        public AppGlobals.TBaseTbl _BaseTbl
        {
            get { return _BaseTbl_; }
            set { _BaseTbl_ = value; }
        }

        public string _StrVal
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Looks up the code on every read, with no caching, so it always reflects the current
        /// Text; the name column in each where clause is the one SetList lists for the same table.
        /// </summary>
        public string _Value
        {
            get
            {
                if (_BaseTbl == AppGlobals.TBaseTbl.Head)
                {
                    return AppStartup.LedgerDb.GetStr("select CODE from " + AppStartup.HeadTbl + " where NAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " ");
                }
                else if (_BaseTbl == AppGlobals.TBaseTbl.Sect)
                {
                    return AppStartup.LedgerDb.GetStr("select BUMO from " + AppStartup.SectTbl + " where BNAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " ");
                }
                else if (_BaseTbl == AppGlobals.TBaseTbl.Cust)
                {
                    return AppStartup.LedgerDb.GetStr("select CUST from " + AppStartup.CustTbl + " where CNAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " ");
                }
                else if (_BaseTbl == AppGlobals.TBaseTbl.Work)
                {
                    return AppStartup.LedgerDb.GetStr("select WCODE from " + AppStartup.WorkTbl + " where WNAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " ");
                }
                else if (_BaseTbl == AppGlobals.TBaseTbl.WMan)
                {
                    return AppStartup.LedgerDb.GetStr("select WMAN from " + AppStartup.WManTbl + " where MNAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " ");
                }
                else if (_BaseTbl == AppGlobals.TBaseTbl.PayM)
                {
                    // PayM adds an IsNotNull condition on PNAME besides the name match.
                    return AppStartup.LedgerDb.GetStr("select PAYEECODE from " + AppStartup.PayMTbl + " where PNAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " and " + AppStartup.LedgerDb.IsNotNull("PNAME", false) + "");
                }
                else if (_BaseTbl == AppGlobals.TBaseTbl.Skyu)
                {
                    // Skyu reads the same table and columns as Cust, with an added IsNotNull
                    // condition on CNAME.
                    return AppStartup.LedgerDb.GetStr("select CUST from " + AppStartup.CustTbl + " where CNAME=" + AppStartup.LedgerDb.MojiIns(this.Text) + " and " + AppStartup.LedgerDb.IsNotNull("CNAME", false) + "");
                }
                // Reached when _BaseTbl is none of the seven handled tables; the caller then gets
                // an empty code rather than null.
                return "";
            }
        }

        #endregion

        #region --------------- Method ------------------

        // Set ItemList
        public void SetList(string wstr = "", string ostr = "", bool AddNul = true)
        {
            // The bitmap sized to the control only provides a drawing surface, so text can be
            // measured with the same Arial font size the system uses.
            System.Drawing.Graphics g = Graphics.FromImage(new Bitmap(this.Width, this.Height));  
            Font font = new Font("Arial", AppGlobals.FontSizeSys);
            Size tsize = new Size();
            Size tmax = new Size();

            // Returns before any item is cleared when a fill is already running.
            if (IsItemLoad) return;

            IsItemLoad = true;

            DataRowEditor mm = new DataRowEditor();

            // An empty ostr gives no order clause, as an empty wstr gives no where clause.
            wstr = AppStartup.Ui.AddWhere(wstr);
            ostr = AppStartup.Ui.AddStrBefore(" order by ", ostr);
            this.Items.Clear();
            // Text is cleared with the items, so _Value looks up an empty name until the user
            // picks an entry again.
            this.Text = "";

            // The blank first entry lets the user choose no value; it is not measured, so it never
            // affects the drop-down width.
            if (AddNul)
                this.Items.Add("");

            if (_BaseTbl == AppGlobals.TBaseTbl.Head)
            {
                // GetSQL returning true is taken to mean a first row is current; the do-while
                // reads that row before Next advances, and a false result adds nothing.
                if (mm.GetSQL("select NAME from " + AppStartup.HeadTbl + wstr + ostr, false))
                {
                    do
                    {
                        this.Items.Add(mm.Name);
                    } while (mm.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Sect)
            {
                if (mm.GetSQL("select BNAME from " + AppStartup.SectTbl + wstr + ostr, false))
                {
                    do
                    {
                        TextRenderer.DrawText(g, mm.BName, font, new Point(0, 0), Color.Black);
                        tsize = TextRenderer.MeasureText(g, mm.BName, font);
                        // tmax keeps the size of the widest name measured so far.
                        if (tsize.Width > tmax.Width) tmax = tsize;
                        this.Items.Add(mm.BName);
                    } while (mm.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Cust)
            {
                if (mm.GetSQL("select CNAME from " + AppStartup.CustTbl + wstr + ostr, false))
                {
                    
                    do
                    {
                        TextRenderer.DrawText(g, mm.CName, font, new Point(0, 0), Color.Black);
                        tsize = TextRenderer.MeasureText(g, mm.CName, font);
                        if (tsize.Width > tmax.Width) tmax = tsize;
                        this.Items.Add(mm.CName);
                    } while (mm.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Work)
            {
                if (mm.GetSQL("select WNAME from " + AppStartup.WorkTbl + wstr + ostr, false))
                {
                    do
                    {
                        this.Items.Add(mm.WName);
                    } while (mm.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.WMan)
            {
                if (mm.GetSQL("select MNAME from " + AppStartup.WManTbl + wstr + ostr, false))
                {
                    do
                    {
                        this.Items.Add(mm.MName);
                    } while (mm.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.PayM)
            {
                if (mm.GetSQL("select PNAME from " + AppStartup.PayMTbl + wstr + ostr, false))
                {
                    do
                    {
                        this.Items.Add(mm.PName);
                    } while (mm.Next());
                }
            }
            else if (_BaseTbl == AppGlobals.TBaseTbl.Skyu)
            {
                if (mm.GetSQL("select CNAME from " + AppStartup.CustTbl + wstr + ostr, false))
                {
                    do
                    {
                        this.Items.Add(mm.CName);
                    } while (mm.Next());
                }
            }

            IsItemLoad = false;

            // The 30 pixels are added to the widest measured name before comparing. For example, a
            // widest name of 250 px in a 200 px box gives a DropDownWidth of 280. For tables that
            // are not measured, tmax stays 0, so the width changes only if 30 exceeds Width.
            if (tmax.Width + 30 > this.Width)
                this.DropDownWidth = tmax.Width + 30;
        }
        #endregion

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
            components = new System.ComponentModel.Container();
        }
    }
}

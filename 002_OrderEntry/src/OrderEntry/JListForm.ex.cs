/*
 * Adds three extra tab pages and a totals footer to the list form. Each_Load binds a
 * DataHouseControl to each of the number, money and option tabs and docks the footer grid under
 * the main area, and SetActiveDh then picks the control that matches the selected tab.
 * Kingaku_Click builds SQL from the main control's FROM and WHERE fragments and fills the footer
 * with one row: customer, price total, remaining amount and sales total. AfterGetData removes that
 * row after each data load, so a total is never shown beside newer results. On_CellFormatting
 * greys new-order rows and dims values that repeat in key columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class JListForm : DataEntryForm
    {

        private void Kingaku_Click(object sender, EventArgs e)
        {
            // Clearing first means an empty result or an early return leaves the footer blank
            // instead of still showing the previous total.
            if (GoukeiGrid.RowCount > 0)
            {
                GoukeiGrid.Rows.Clear();
            }

            // With no main data or zero records there is nothing to total, so the message is shown
            // and the footer stays empty.
            if (TextExtensions.isNull(MainData) || MainData.RecordCount < 1)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(43818));
                return;
            }

            decimal Price = 0;
            decimal TJitu = 0;
            decimal UriageGaku = 0;

            string whereCust = "";
            string whereACust = "";
            List<string> CustList = new List<string>();
            DataRowEditor p = new DataRowEditor();
            // Chooses the connector for the not-null test. An empty main WHERE fragment needs the
            // test to open its own where clause; otherwise it is joined to the existing conditions
            // with and.
            if (TextExtensions.isNull(MainDh.WhereActStr))
            {
                whereCust = " where " + SqlHelper.IsNotNull("r.CUST", false);
                whereACust = " where " + SqlHelper.IsNotNull("r.ACUST", false);
            }
            else
            {
                whereCust = " and " + SqlHelper.IsNotNull("r.CUST", false);
                whereACust = " and " + SqlHelper.IsNotNull("r.ACUST", false);
            }

            // Codes from both the CUST and ACUST columns of the filtered rows go into CustList.
            // The Contains check keeps a code that appears in both columns only once. The do-while
            // handles the row p is on before it advances with Next.
            if (p.GetSQL("select distinct r.CUST " + MainDh.FromActStr + MainDh.WhereActStr + whereCust + " order by r.CUST"))
            {
                do
                {
                    if (!CustList.Contains(p.Cust))
                    {
                        CustList.Add(p.Cust);
                    }
                } while (p.Next());
            }

            // ACUST is aliased as CUST so that the same p.Cust property reads it.
            if (p.GetSQL("select distinct r.ACUST as CUST " + MainDh.FromActStr + MainDh.WhereActStr + whereACust + " order by r.ACUST"))
            {
                do
                {
                    if (!CustList.Contains(p.Cust))
                    {
                        CustList.Add(p.Cust);
                    }
                } while (p.Next());
            }

            string cCode = "";
            string cName = "";
            // Code and name are filled only when exactly one distinct customer was found; with
            // zero or several they stay empty. For example, CUST A on one row and ACUST B on
            // another gives two entries and blank columns.
            if (CustList.Count == 1)
            {
                cCode = CustList[0];
                cName = SqlHelper.GetCustName(CustList[0]);
            }
            // The derived table of distinct SORDER/SEDA pairs limits the sum to the filtered order
            // lines, and each line is counted once even if the filtered query repeats it. With
            // KVOL 10, TJITU 4 and PRICE 100, the line adds 1000 to PRICE and (10-4)*100 = 600 to
            // TJITU.
            p.GetSQL("select sum(r.KVOL * r.PRICE) as PRICE, sum((r.KVOL - r.TJITU) * r.PRICE) as TJITU " +
                " from " + AppStartup.ReceTbl + " r," +
                "(select r.SORDER,r.SEDA " + MainDh.FromActStr + MainDh.WhereActStr + " group by r.SORDER,r.SEDA) j " +
                " where r.SORDER=j.SORDER and r.SEDA=j.SEDA"
                );
            Price = p.Price;
            TJitu = p.ActualQuantity;

            // The sales amount is summed from RActTbl rows that match the distinct SORDER/SEDA/BUN
            // triples of the filtered set.
            UriageGaku = SqlHelper.GetDcm(
                "select sum(dd.URIAGEGAKU) " +
                " from " + AppStartup.RActTbl + " dd," +
                "(select distinct r.SORDER,r.SEDA,r.BUN" + MainDh.FromActStr + MainDh.WhereActStr + ") d" +
                " where d.SORDER=dd.SORDER and d.SEDA=dd.SEDA and d.BUN=dd.BUN"
                );

            // The value order matches the five columns set up in Each_Load: code, name, then the
            // three totals tagged Money.
            GoukeiGrid.Rows.Add(new object[] { cCode, cName, Price, TJitu, UriageGaku });
        }

        public override void AfterGetData(DataHouseControl Dh)
        {
            base.AfterGetData(Dh);
            // Kingaku_Click adds only one row, so removing row 0 drops the stale total from the
            // previous search.
            if (GoukeiGrid.RowCount > 0)
            {
                GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]);
            }
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            // Skips the data-control and layout setup when the form is opened in the designer.
            if (DesignMode) { return; }

            // Binds NumDh to the main control with index 1 and places it in the two halves of
            // PnlBaseNum. The money and option tabs follow with 2 and 3. The ref fields receive
            // the controls that SetActiveDh later switches between.
            SetAllDh(ref NumDh, this.MainDh, 1
                , this.TabNum, true, this.PnlBaseNum.Panel1, this.PnlBaseNum.Panel2, this.PnlBaseNum
                , true, true, null);

            SetAllDh(ref MoneyDh, this.MainDh, 2
                , this.TabMoney, true, this.PnlBaseMoney.Panel1, this.PnlBaseMoney.Panel2, this.PnlBaseMoney
                , true, true, null);

            SetAllDh(ref OptDh, this.MainDh, 3
                , this.TabOpt, true, this.PnlBaseOpt.Panel1, this.PnlBaseOpt.Panel2, this.PnlBaseOpt
                , true, true, null);

            // Shrinks the centre panel by the footer height plus one to make room for the footer.
            // With the designer footer height of 100, a centre of 500 becomes 401.
            this.BasePnlCenter.Height = this.BasePnlCenter.Height - this.PnlFooter.Height +1;

            // Both the splitter and the footer dock to Bottom. Because the footer is added after
            // the splitter, it sits at the bottom edge with the splitter above it, and the user
            // can drag the splitter to resize the footer.
            Splitter sp = new Splitter();
            Pnl00Sita.Controls.Add(sp);
            sp.Dock = DockStyle.Bottom;

            this.Pnl00Sita.Controls.Add(this.PnlFooter);
            this.PnlFooter.Dock = DockStyle.Bottom;

            GoukeiGrid.Dock = DockStyle.Fill;
            // The grid has five unbound columns. DataPropertyName "Money" on columns 2 to 4 only
            // tags them for GoukeiGrid_CellFormatting.
            GoukeiGrid.ColumnCount = 5;
            GoukeiGrid.Columns[0].HeaderText = MessageTranslator.TransMsg(3316);
            GoukeiGrid.Columns[0].Width = 150;
            GoukeiGrid.Columns[1].HeaderText = MessageTranslator.TransMsg(3345);
            GoukeiGrid.Columns[1].Width = 200;
            GoukeiGrid.Columns[2].HeaderText = MessageTranslator.TransMsg(43821);
            GoukeiGrid.Columns[2].Width = 200;
            GoukeiGrid.Columns[2].DataPropertyName = "Money";
            GoukeiGrid.Columns[3].HeaderText = MessageTranslator.TransMsg(43822);
            GoukeiGrid.Columns[3].Width = 200;
            GoukeiGrid.Columns[3].DataPropertyName = "Money";
            GoukeiGrid.Columns[4].HeaderText = MessageTranslator.TransMsg(43823);
            GoukeiGrid.Columns[4].Width = 200;
            GoukeiGrid.Columns[4].DataPropertyName = "Money";
            GoukeiGrid.CellFormatting += GoukeiGrid_CellFormatting;

        }

        public void GoukeiGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only columns tagged Money are formatted, using the PeriodHyoujiGaku amount setting.
            // Convert.ToDecimal turns a null value into 0.
            if (((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName == "Money")
            {
                e.Value = UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(Convert.ToDecimal(e.Value)));
            }
        }

        public override void Each_Shown(object sender, EventArgs e)
        {
            // The totals bar and button are enabled only once CaleOpened is set; otherwise they
            // keep their current state.
            if (!CaleOpened) return;

            this.BarKingaku.Enabled = true;
            this.BtnKingaku.Enabled = true;
        }

        #region 各タブ選択

        public static Type FormType = typeof(OrderEntry.JListForm);

        public JListForm()
        {
            //{{汎用化 2011/01/06追記 =====================================================================
            FrmCnt.UseMainMei = true;//明細部を使用するかを宣言します。
            FrmCnt.UseSubDh = false;//下部を使用するかを宣言します。
            FrmCnt.UseTabCnt = true;//表行用を使用するかを宣言します。
            FrmCnt.UseLeftPanel = false;//左表部を使用するかを宣言します。（※ 使用する場合、明細行用を使用できないのでご注意。）
            FrmCnt.UseSubMei = false;//左表明細部を使用するかを宣言します。
            FrmCnt.UseRightPanel = false;//右明細部を使用するかを宣言します。
            FrmCnt.UseBarDesName = false;//バーに「。」書式を使用するかを宣言します。
            FrmCnt.SetColor2Rows = false;//明細行を色付にするか宣言します。
            //}}汎用化 2011/01/06追記 =====================================================================
            InitializeComponent();
            // FrmLib and Lib hold the same JListLib instance, so code that uses the base Lib works
            // with this form's library.
            this.FrmLib = new JListLib();
            this.Lib = this.FrmLib;
        }
        public JListLib FrmLib;

        public static JListForm Instance;

        public DataHouseControl NumDh;
        public DataHouseControl MoneyDh;
        public DataHouseControl OptDh;

        public override void SetActiveDh()
        {
            base.SetActiveDh();

            // The base choice is made first. A selected extra tab then overrides ActiveDh and
            // ActivePnl, and any other tab keeps what the base set.
            if (this.TabCntMain.SelectedTab == this.TabNum)
            {
                this.ActiveDh = NumDh;
                this.ActivePnl = this.PnlBaseNum;
            }
            else if (this.TabCntMain.SelectedTab == this.TabMoney)
            {
                this.ActiveDh = MoneyDh;
                this.ActivePnl = this.PnlBaseMoney;
            }
            else if (this.TabCntMain.SelectedTab == this.TabOpt)
            {
                this.ActiveDh = OptDh;
                this.ActivePnl = this.PnlBaseOpt;
            }
        }

        #endregion

        #region グリッド内共通処理

        public override void On_CellFormatting(System.Object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (!(sender is EnhancedGrid)) return;
            // Only the active data control's grid gets this formatting; sender grids other than it
            // return early.
            if ((EnhancedGrid)sender != this.ActiveDh.Grid) return;

            base.On_CellFormatting(sender, e);

            int i = e.ColumnIndex;
            int j = e.RowIndex;
            EnhancedGrid grid = (EnhancedGrid)sender;

            // The parameter x is ignored. The local function always colours the whole of row j.
            void HyoujiSyori(int x)
            {
                grid.Rows[j].DefaultCellStyle.BackColor = AppGlobals.BGray1;
            }

            //最初の行
            if (j == 0)
            {
                // Row 0 has no previous row to compare with, so it always gets the grey background
                // and no duplicate check.
                HyoujiSyori(j);
                return;
            }

            switch (grid.Columns[i].DataPropertyName)
            {
                case "SORDER":
                case "SEDA":
                case "KBAN":
                case "CODE":
                case "NAME":
                case "BUMONAME":
                case "VENDORNAME":
                case "CUST":
                case "CUSTNAME":
                    // A key-column value that repeats the row above is dimmed with
                    // ReadOnlyForeColor. This expects a SORDER column and non-null values in both
                    // cells.
                    if (grid[i, j - 1].Value.ToString() == e.Value.ToString())
                    {
                        if (grid.Columns[i].DataPropertyName == "SEDA"
                            || grid.Columns[i].DataPropertyName == "KBAN")
                        {
                            // A ForeColor name of "0" is the unset Color.Empty, which means this
                            // row's SORDER was not dimmed and therefore starts a new order. In
                            // that case SEDA and KBAN keep their normal colour even when they
                            // equal the row above.
                            if (grid[grid.Columns["SORDER"].Index, j].Style.ForeColor.Name == "0")
                            {
                                return;
                            }
                        }
                        else if (grid.Columns[i].DataPropertyName == "BUMONAME"
                            || grid.Columns[i].DataPropertyName == "VENDORNAME"
                            )
                        {
                            if (grid[grid.Columns["SORDER"].Index, j].Style.ForeColor.Name == "0")
                            {
                                return;
                            }
                        }

                        grid[i, j].Style.ForeColor = AppGlobals.ReadOnlyForeColor;
                    }
                    else
                    {
                        // A changed SORDER value marks a new order, so the whole row gets the grey
                        // background.
                        if (grid.Columns[i].DataPropertyName == "SORDER")
                        {
                            HyoujiSyori(j);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion グリッド内共通処理
    }


    /// <summary>
    /// Empty subclass; the form's library uses only what SharedServices provides.
    /// </summary>
    public class JListLib : SharedServices
    {
    }
}

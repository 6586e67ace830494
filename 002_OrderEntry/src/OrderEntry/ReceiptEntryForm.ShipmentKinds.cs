/*
 * Finds which toolbar button is checked for the bar search state, and declares the shipment kinds
 * used in shipment progress analysis. FindCheckedItem scans the bar's items in order and stores
 * the owner's key for the first checked MacroButton not named BtnV in ContextTag.
 */
using System.Windows.Forms;
using AlneNix;
using ClosedXML.Excel;

namespace OrderEntry
{
    public partial class ReceiptEntryForm : DataEntryForm
    {
        private sealed partial class BarSearchState
        {
            /// <summary>
            /// When no qualifying button is checked, ContextTag keeps whatever value it already
            /// had.
            /// </summary>
            internal void FindCheckedItem(SingleButtonToolBar bar)
            {
                foreach (ToolStripItem item1 in bar.Items)
                {
                    if (item1 is MacroButton && ((MacroButton)item1).Checked)
                    {
                        // A checked BtnV is passed over, and the scan goes on to later items.
                        if (item1.Name != "BtnV")
                        {
                            ContextTag = Owner.GetAKubuKey((MacroButton)item1);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 出荷進捗分析用
        /// </summary>
        public enum TAkubu
        {
            /// <summary>
            /// 出荷
            /// </summary>
            出荷,
            /// <summary>
            /// 仮出荷
            /// </summary>
            仮出荷,
            /// <summary>
            /// 検収
            /// </summary>
            検収,
            /// <summary>
            /// 計画外
            /// </summary>
            計画外,
            /// <summary>
            /// 売掛計上
            /// </summary>
            売掛,            
            /// <summary>
            /// 未検収在庫
            /// </summary>
            未検収在庫,
            /// <summary>
            /// err
            /// </summary>
            err
        }
    }
}

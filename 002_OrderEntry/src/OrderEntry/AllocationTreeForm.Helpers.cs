using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class AllocationTreeForm
    {
        /// <summary>
        /// True when an ancestor of the node (its parent or higher, below the root) has DoSeiban
        /// 4; the node itself is not tested. As in the Inventory copy of this screen.
        /// </summary>
        bool bx(TreeNode node)
        {
            bool found = false;
            while (found == false && node.Parent != null)
            {
                node = node.Parent;
                found = MainTableView.GetDoSeibanFromNode(node) == 4 && node.Parent != null;
            }
            return found;
        }

        /// <summary>
        /// State of RunHikiate: walks the allocation tree and collects one condition per seiban
        /// item into g, up to MaxHikiateKouhoItem items.
        /// </summary>
        private sealed class HikiateRunState
        {
            public AllocationTreeForm lus;
            /// <summary>items counted</summary>
            public int b;
            /// <summary>calendar number of the item's main department</summary>
            public int c;
            /// <summary>allocation cutoff date</summary>
            public string d;
            /// <summary>base date (the seiban's NDate)</summary>
            public string e;
            /// <summary>NDATE condition</summary>
            public string f;
            /// <summary>the collected " or" conditions</summary>
            public string g;
            /// <summary>the walk, called for each child node</summary>
            public Action<TreeNode, decimal> h;

            /// <summary>
            /// Counts matching nodes and appends one OR condition per node to g, descending until
            /// b reaches MaxHikiateKouhoItem.
            /// </summary>
            internal void a(TreeNode node, decimal kouki)
            {
                if (TextExtensions.In(lus.MainTableView.GetDoSeibanFromNode(node), AppGlobals.fbs_SeibanSet))
                {
                    b++;
                    c = lus.SqlHelper.GetCaleNo(lus.SqlHelper.GetMainBumo(lus.MainTableView.GetCodeFromNode(node)));
                    // The cutoff date is moved from the base date by kouki on the calendar of the
                    // node's main department.
                    d = lus.UiMessages.OiageDate(e, kouki, c);
                    if (lus.SystemSettings.HikiateAfterNDate)
                    {
                        f = "";
                    }
                    else
                    {
                        f = " and s.NDATE<=" + lus.SqlHelper.MojiIns(d);
                    }
                    string code = lus.MainTableView.GetCodeFromNode(node);
                    // Non-root DoSeiban 4 nodes match lines that carry a SEIBAN and still have
                    // unallocated volume.
                    if (TextExtensions.In(lus.MainTableView.GetDoSeibanFromNode(node), new int[] { 4 }) && node.Parent != null)
                    {
                        g = g + " or " + lus.SqlHelper.SetKakko("s.CODE=" + lus.SqlHelper.MojiIns(code) + f + " and " + lus.SqlHelper.IsNotNull("lp.SEIBAN", false) + " and se.KVOL>se.HVOL ");
                    }
                    else
                    {
                        g += lus.SqlHelper.OrPlus(lus.SqlHelper.SetKakko(" s.CODE=" + lus.SqlHelper.MojiIns(code) + f + " and s.KVOL0>s.HVOL"));
                    }
                }
                // Checked after the condition is added, so the node that reaches the limit is
                // still included before the message appears.
                if (b >= lus.SystemSettings.MaxHikiateKouhoItem)
                {
                    string msg = lus.UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(37971), AppGlobals.PP.MaxHikiateKouhoItem, true, true) + "\r\n" + MessageTranslator.TransMsg(37972);
                    lus.UiMessages.MsgS(msg, null, null);
                    return;
                }
                // Children below a non-root DoSeiban 4 node are not visited; that node's condition
                // stands for its subtree.
                if (TextExtensions.NotIn(lus.MainTableView.GetDoSeibanFromNode(node), new int[] { 4 }) || node.Parent == null)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (b >= lus.SystemSettings.MaxHikiateKouhoItem)
                        {
                            return;
                        }
                        // Each child is passed its parent's kouki, not its own.
                        h(child, lus.MainTableView.GetKoukiFromNode(node));
                    }
                }
            }
        }

        /// <summary>
        /// State of On_CalcFields: greys out a row of the grid being calculated.
        /// </summary>
        private sealed class CalcFieldsState
        {
            public OrderGrid lut;

            internal void a(int rowIndex)
            {
                lut.Rows[rowIndex].DefaultCellStyle.BackColor = AppGlobals.BGray1;
            }
        }
    }
}

/*
 * Declares two tree-node record structs, and TNodeInfoRc embeds a TInfoRc by value.
 */
using System.Windows.Forms;

namespace OrderEntry
{
    public struct TInfoRc
    {
        public string POrder;
        public int PEda;
        public int JEda;
        public string KoPOrder;
        /// <summary>
        /// OyaNode is a reference, so copying the struct shares the same TreeNode rather than
        /// cloning it.
        /// </summary>
        public TreeNode OyaNode;
        public decimal HikiVol;
        public decimal KVol;
        public int HID;
        public int OrgImageIndex;
    }

    public struct TNodeInfoRc
    {
        public string Code;
        public string Name;
        public string Bumo;
        public int KEda;
        public decimal Siyou;
        public decimal SiyouW;
        public decimal SiyouF;
        public decimal Kouki;
        public int DoSeiban;
        public TInfoRc Inf;
        public string lvl;
        public string oyalvl;
        public decimal TotalKouki;
    }
}

/*
 * Builds WinForms tree views of a parts structure from database queries, with a TNodeInfoRc in
 * each node's Tag that the Get...FromNode accessors read back. MakeTreeVw builds either a downward
 * tree (SeiTenkai true), recursing through Sons into each component, or an upward tree, recursing
 * through Parents into each parent. MakeTreeVw_New builds a tree from a single query whose rows
 * are attached to parents found by node Name. KouteiTree hangs a chain of process nodes under a
 * part node, and the builders add CODE= conditions for every part to a filter string passed by
 * ref. Display flags, sort order and top-row data live in static fields, so MakeTreeVw must set
 * them before Sons or Parents run, and every instance shares them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class TreeViewBuilder
    {

        /// <summary>
        /// Set by Parents and the upward branch of MakeTreeVw: true when the item itself has no
        /// NoKanri value and the nonzero value comes from the structure row. DesNameMark then
        /// returns image 16 instead of 6 for NoKanri 9.
        /// </summary>
        private static bool noKanriByThisOya;
        /// <summary>
        /// Opening bracket of the department label, which is built as BumoOpen + code + " " + name
        /// + BumoClose; GetOyaCodeKoCodeEdaFromNode relies on this layout to recover the code.
        /// </summary>
        private const string BumoOpen = " [";
        private const string BumoClose = "]";
        /// <summary>
        /// Root node of the most recent build; static, so every TreeViewBuilder instance sees the
        /// last root any of them built.
        /// </summary>
        private static TreeNode topNode;
        private static TreeNode childNode;
        private static string siyouText;
        private static int topNoKanri;
        /// <summary>
        /// Number of parent rows handled in the upward top loop; reset to 0 in MakeTreeVw so that
        /// only the first row also adds the top part's own code to the filter.
        /// </summary>
        private static int parentCount;
        /// <summary>
        /// Cursor over the top-level query in MakeTreeVw; its first row supplies the root node's
        /// data in the downward case.
        /// </summary>
        private static DataRowEditor topRow;
        private static int rowNoKanri;
        private static string desName;
        private static string noteText;
        private static string dateText;
        private static string bumoCode;
        private static string bumoName;
        private static string bumoLabel;
        /// <summary>
        /// When true, Sons and Parents add one level of nodes and do not recurse further.
        /// </summary>
        private static bool levelOneOnly;
        /// <summary>
        /// Vendor passed into MakeTreeVw and handed on to KouteiTree as OyaVendor.
        /// </summary>
        private static string tenkaiVendor;

        /// <summary>
        /// Static switch that, together with the instance field SeiTenkai, decides whether
        /// KouteiTree adds process nodes at all.
        /// </summary>
        public static bool DoKouteiTenkai = true;
        /// <summary>
        /// True for a downward build from Oya to its components, false for an upward build to the
        /// parts that use Oya; it also picks the default sort column in MakeTreeVw.
        /// </summary>
        public bool SeiTenkai = true;
        private AppUtilities util = AppStartup.Ui;
        /// <summary>
        /// Display switches are static and only change when MakeTreeVw gets a non-null argument, so
        /// a value set by one call stays in force for later calls and other instances.
        /// </summary>
        private static bool showKouki = true;
        private static bool showLead = true;
        private static bool showNote = true;
        private static bool showDate = true;
        private static bool expandNodes = true;
        /// <summary>
        /// ORDER BY clause appended to the top, Sons and Parents queries; MakeTreeVw sets it, and
        /// Sons clears it when no sort field is configured, so in that case the child queries run
        /// without ORDER BY.
        /// </summary>
        private static string orderByStr = "";
        /// <summary>
        /// Kouki and lead of the root; -1 means the value is hidden in the label.
        /// </summary>
        private static decimal topKouki = 0;
        private static decimal topLead = 0;
        /// <summary>
        /// Number formats used only by MakeLevelNodeStr; they stay empty until MakeTreeVw_New
        /// copies them from the network settings.
        /// </summary>
        private string siyouFormat = "";
        private string leadFormat = "";
        /// <summary>
        /// Outputs of db.GetSeibanFukusuu for the row being handled: the first feeds DoSeiban and
        /// the seiban offset in DesNameMark, the second is passed as dDoFukusuu.
        /// </summary>
        private static int seibanFlag = 0;
        private static int doFukusuu = 0;
        private static string topSql = "";
        private static string nodeName = "";
        private static string mainVendor = "";
        /// <summary>
        /// Form that started the build; MakeTreeVw compares it by reference with KoutForm.Instance
        /// to allow a process-only root when Oya has no components.
        /// </summary>
        private static DataEntryForm Frm = null;
        /// <summary>
        /// Static, so SetTDBLib on any instance changes the database used by all of them.
        /// </summary>
        private static InventoryCalculator db = AppStartup.LedgerDb;

        /// <summary>
        /// Replaces the shared static db for every TreeViewBuilder, not only this instance.
        /// </summary>
        public void SetTDBLib(InventoryCalculator _dbLib)
        {
            db = _dbLib;
        }

        /// <summary>
        /// Computes a node image index from the vendor's DesName, the seiban flag, dDoFukusuu and
        /// NoKanri. A class value temp is chosen first, then mapped to a base index, raised by 7
        /// for seiban and overridden for NoKanri 1. Example: DesName matching "WORK" with dSeiban
        /// true and dNoKanri 0 gives temp 2, base 1, result 8; with dNoKanri 1 it gives 12 whatever
        /// dSeiban is. A DesName matching none of the names keeps temp 0 and yields 0, or 7 with
        /// seiban.
        /// </summary>
        public int DesNameMark(string DesName, bool dSeiban, int dDoFukusuu = 0, int dNoKanri = 0, bool dNoKanriByThisOya = false)
        {
            int tMFF = 0;
            int temp;
            // dDoFukusuu 5 forces class 6 without looking at DesName, so such a part gets base
            // index 3, or 10 with seiban.
            if (dDoFukusuu == 5)
                temp = 6;
            else
            {
                temp = 0;

                // The checks are not chained with else, so if DesName matches more than one name
                // the last matching check decides temp.
                if (this.util.IsEqDesName(DesName, "SLIP")) temp = 0;
                if (this.util.IsEqDesName(DesName, "WORK")) temp = 2;
                if (this.util.IsEqDesName(DesName, "GAIC")) temp = 4;
                if (this.util.IsEqDesName(DesName, "CONS")) temp = 6;
                if (this.util.IsEqDesName(DesName, "KOUT")) temp = 8;
            }
            // NoKanri 9 returns at once and ignores both DesName and the seiban flag: 16 when the
            // value came from the structure row, 6 otherwise.
            if (dNoKanri == 9)
            {
                if (dNoKanriByThisOya)
                {
                    tMFF = 16;
                }
                else
                {
                    tMFF = 6;
                }
                return tMFF;
            }
            // Maps each pair of temp values to one base index 0 to 5.
            switch (temp)
            {
                case 0:
                case 1:
                    tMFF = 0;
                    break;
                case 2:
                case 3:
                case 12:
                case 13:
                    tMFF = 1;
                    break;
                case 4:
                case 5:
                    tMFF = 2;
                    break;
                case 6:
                case 7:
                    tMFF = 3;
                    break;
                case 8:
                case 9:
                    tMFF = 4;
                    break;
                case 10:
                    tMFF = 5;
                    break;
            }
            // Seiban parts use the second group of images, 7 positions above the base; for example
            // base 3 becomes 10.
            if (dSeiban) tMFF = tMFF + 7;
            // NoKanri 1 replaces the result for classes 0, 2 and 6 with 11, 12 and 13, which
            // discards the seiban offset; the other classes keep the value computed above.
            if (dNoKanri == 1)
            {
                switch (temp)
                {
                    case 0:
                    case 1:
                        tMFF = 11;
                        break;
                    case 2:
                    case 3:
                        tMFF = 12;
                        break;
                    case 6:
                    case 7:
                        tMFF = 13;
                        break;
                }
            }
            return tMFF;
        }

        /// <summary>
        /// Each accessor casts nd.Tag to TNodeInfoRc, so it throws InvalidCastException for a node
        /// whose Tag holds another type and NullReferenceException for a node with no Tag.
        /// </summary>
        public string GetPOrderFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.POrder;
        }
        public int GetPEdaFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.PEda;
        }
        public int GetJEdaFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.JEda;
        }
        public string GetKoPOrderFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.KoPOrder;
        }
        public TreeNode GetOyaNodeFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.OyaNode;
        }
        public int GetHIDFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.HID;
        }
        public decimal GetKVolFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.KVol;
        }
        public decimal GetHikiVolFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.HikiVol;
        }
        public int GetImageIndexFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Inf.OrgImageIndex;
        }

        /// <summary>
        /// Walks up recursively and expands every ancestor up to the root so that nd becomes
        /// visible; nd itself is not expanded.
        /// </summary>
        public void ExpandParents(TreeNode nd)
        {
            if (nd.Parent!=null)
            {
                nd.Parent.Expand();
                ExpandParents(nd.Parent);
            }
        }

        /// <summary>
        /// Sets the image of every descendant depth-first. Only direct children whose image equals
        /// Except are skipped, and their subtrees are skipped too, because the recursive call
        /// passes no Except, so deeper nodes are always changed.
        /// </summary>
        public void SetMagoNode(TreeNode nd, int ii, int? Except = null)
        {
            if (nd.Nodes.Count > 0)
            {
                foreach (TreeNode x in nd.Nodes)
                {
                    if (Except != null)
                    {
                        if (x.ImageIndex == Except) continue;
                    }
                    x.ImageIndex = ii;
                    x.SelectedImageIndex = ii;
                    SetMagoNode(x, ii);
                }
            }
        }

        public string GetCodeFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Code;
        }
        public string GetNameFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Name;
        }
        public decimal GetKoukiFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).Kouki;
        }
        public int GetDoSeibanFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).DoSeiban;
        }
        public int GetKEdaFromNode(TreeNode nd)
        {
            return ((TNodeInfoRc)nd.Tag).KEda;
        }
        /// <summary>
        /// Returns the three quantity values stored when the node was built; in Sons these are
        /// already multiplied or summed with the parent's values when the parent had a NoKanri.
        /// </summary>
        public void GetSiyouFromNode(TreeNode nd, out decimal Siyou, out decimal SiyouW, out decimal SiyouF)
        {
            TNodeInfoRc info = (TNodeInfoRc)nd.Tag;
            Siyou = info.Siyou;
            SiyouW = info.SiyouW;
            SiyouF = info.SiyouF;
        }
        /// <summary>
        /// Returns the parent's code, the department code, the node's own code and its KEda as
        /// text. For a root node the own code goes into Code and KCode is empty.
        /// </summary>
        public void GetOyaCodeKoCodeEdaFromNode(TreeNode nd, out string Code, out string Bumo, out string KCode, out string KEda)
        {
            KCode = ((TNodeInfoRc)nd.Tag).Code;
            Bumo = ((TNodeInfoRc)nd.Tag).Bumo;
            // An empty label means no department was stored, so the shared default department is
            // returned instead.
            if (TextExtensions.isNull(Bumo))
            {
                Bumo = AppStartup.Network.DefaultAllBumo;
            }
            else
            {
                // The stored Bumo is the label " [code name]", so after trimming it is cut at a
                // space and one leading character is dropped from the head to recover the code.
                Bumo = Bumo.TrimStart();
                string BumoHead = this.util.CutStr(" ", ref Bumo, false);
                Bumo = TextExtensions.RemoveStart(BumoHead, 1);
            }
            if (nd.Parent != null)
            {
                Code = ((TNodeInfoRc)nd.Parent.Tag).Code;
            }
            else
            {
                Code = KCode;
                KCode = "";
            }
            KEda = this.util.ConvS(((TNodeInfoRc)nd.Tag).KEda, false);
        }

        /// <summary>
        /// Label for a process node: "Code: WCode(WName): Vendor(VendorName): " followed by KBan, a
        /// translated text, Furyou in "00.0" format and, when showKouki is on and Kouki is not
        /// negative, the kouki text. NodeInfo gets empty Code, Name and Bumo, so accessors on a
        /// process node return empty text.
        /// </summary>
        private string MakeNodeKoutStr(string Code, string Vendor, string VendorName, string WCode, string WName, int KBan, decimal Furyou, decimal Kouki, out TNodeInfoRc NodeInfo)
        {
            string KoukiStr;
            if (showKouki && Kouki >= 0)
                KoukiStr = MessageTranslator.TransMsg(146) + this.util.FormatDcm(AppStartup.Network.FormatLead, Kouki);
            else
                KoukiStr = "";

            NodeInfo = new TNodeInfoRc();
            NodeInfo.Code = "";
            NodeInfo.Name = "";
            NodeInfo.Bumo = "";
            NodeInfo.lvl = "";
            NodeInfo.oyalvl = "";

            return Code + ": " + WCode + "(" + WName + "): " + Vendor + "(" + VendorName + "): " + KBan.ToString() + MessageTranslator.TransMsg(330) + this.util.FormatDcm("00.0", Furyou) + KoukiStr;
        }

        /// <summary>
        /// Fills NodeInfo from the arguments and builds a tab-separated label: code, name in
        /// parentheses, KEda, "× quantity", the W and F quantity texts, department label, kouki and
        /// lead, then the date range. A negative Kouki or Lead leaves that part out, which is why
        /// callers pass -1 to hide them.
        /// </summary>
        private string MakeNodeStr(string Code, string Name, int KEda, decimal Siyou, decimal SiyouW, string SiyouWStr, string SiyouFStr, string BumoStr, decimal Kouki, decimal Lead, string NoteStr, string DateStr, int DoSeiban, int NoKanri, out TNodeInfoRc NodeInfo, string Bumo, string lvl = "", string oyalvl = "")
        {
            NodeInfo = new TNodeInfoRc();
            NodeInfo.Code = Code;
            NodeInfo.Name = Name;
            NodeInfo.Bumo = BumoStr;
            NodeInfo.KEda = KEda;
            NodeInfo.Siyou = Siyou;
            NodeInfo.SiyouW = SiyouW;
            NodeInfo.SiyouF = this.util.ConvD(this.util.GetVal(SiyouFStr));
            NodeInfo.Kouki = Kouki;
            NodeInfo.DoSeiban = DoSeiban;
            NodeInfo.lvl = lvl;
            NodeInfo.oyalvl = oyalvl;
            // TotalKouki stays 0 for nodes built here; only MakeLevelNodeStr stores a running
            // total for children to add to.
            NodeInfo.TotalKouki = 0;

            string KoukiStr;
            string LeadStr;
            string NoKanriOpen = "  ";
            string NoKanriClose = "";
            if (showKouki && Kouki >= 0)
                KoukiStr = MessageTranslator.TransMsg(146) + this.util.FormatDcm(AppStartup.Network.FormatLead, Kouki);
            else
                KoukiStr = "";
            if (showLead && Lead >= 0)
                LeadStr = MessageTranslator.TransMsg(11212) + this.util.FormatDcm(AppStartup.Network.FormatLead, Lead);
            else
                LeadStr = "";
            // NoKanri 9 wraps the quantity in square brackets, for example "[\t× 2]", to mark it.
            if (NoKanri == 9)
            {
                NoKanriOpen = "  [";
                NoKanriClose = "]";
            }
            string EdaStr;
            // KEda 0 shows as a single space so the columns stay aligned.
            if (KEda == 0)
                EdaStr = " ";
            else
                EdaStr = KEda.ToString();
            string SiyouStr = this.util.FormatDcm(AppStartup.Network.FormatSiyou, Siyou);
            // Leading tabs are added only to non-empty texts, so missing W or F quantities add no
            // empty column.
            if (SiyouFStr != "")
                SiyouFStr = "\t" + SiyouFStr;
            if (SiyouWStr != "")
                SiyouWStr = " \t" + SiyouWStr;
            return this.util.MakeString(new string[] { Code, "\t", " (", Name, ") ", EdaStr, NoKanriOpen, "\t× ", SiyouStr, NoKanriClose, SiyouWStr, SiyouFStr, BumoStr, KoukiStr, LeadStr, "  ", DateStr });
        }

        /// <summary>
        /// Same label layout as MakeNodeStr, used by MakeTreeVw_New. It differs in three ways:
        /// kouki and lead are shown only when NoKanri is 0, the number formats come from
        /// siyouFormat and leadFormat (which must be set first), and TotalKouki is set to Kouki.
        /// </summary>
        private string MakeLevelNodeStr(string Code, string Name, int KEda, decimal Siyou, decimal SiyouW, string SiyouWStr, string SiyouFStr, string BumoStr, decimal Kouki, decimal Lead, string NoteStr, string DateStr, int DoSeiban, int NoKanri, out TNodeInfoRc NodeInfo, string Bumo, string lvl = "", string oyalvl = "")
        {
            NodeInfo = new TNodeInfoRc();
            NodeInfo.Code = Code;
            NodeInfo.Name = Name;
            NodeInfo.Bumo = BumoStr;
            NodeInfo.KEda = KEda;
            NodeInfo.Siyou = Siyou;
            NodeInfo.SiyouW = SiyouW;
            NodeInfo.SiyouF = this.util.ConvD(this.util.GetVal(SiyouFStr));
            NodeInfo.Kouki = Kouki;
            NodeInfo.DoSeiban = DoSeiban;
            NodeInfo.lvl = lvl;
            NodeInfo.oyalvl = oyalvl;
            // Stored so a child row can add its own time to it. Example: a parent with TotalKouki
            // 5 and a child with LD 2 and KK 3 gives the child 10, which its own children then
            // build on.
            NodeInfo.TotalKouki = Kouki;

            string KoukiStr;
            string LeadStr;
            string NoKanriOpen = "  ";
            string NoKanriClose = "";
            if (showKouki && Kouki >= 0 && NoKanri == 0)
                KoukiStr = MessageTranslator.TransMsg(146) + this.util.FormatDcm(leadFormat, Kouki);
            else
                KoukiStr = "";
            if (showLead && Lead >= 0 && NoKanri == 0)
                LeadStr = MessageTranslator.TransMsg(11212) + this.util.FormatDcm(leadFormat, Lead);
            else
                LeadStr = "";
            if (NoKanri == 9)
            {
                NoKanriOpen = "  [";
                NoKanriClose = "]";
            }
            string EdaStr;
            if (KEda == 0)
                EdaStr = " ";
            else
                EdaStr = KEda.ToString();
            string SiyouStr = this.util.FormatDcm(siyouFormat, Siyou);
            if (SiyouFStr != "")
                SiyouFStr = "\t" + SiyouFStr;
            if (SiyouWStr != "")
                SiyouWStr = " \t" + SiyouWStr;
            return this.util.MakeString(new string[] { Code, "\t", " (", Name, ") ", EdaStr, NoKanriOpen, "\t× ", SiyouStr, NoKanriClose, SiyouWStr, SiyouFStr, BumoStr, KoukiStr, LeadStr, "  ", DateStr });
        }

        /// <summary>
        /// Adds process nodes under TargetNode for part PrtsDataCode. It does this only when
        /// MakeKout, DoKouteiTenkai and SeiTenkai are all true and the part has a non-null JCODE in
        /// the item table. Each process row with a nonzero BatchNumber becomes a child of the
        /// previous process node, so the processes form a single chain under the part rather than a
        /// row of siblings.
        /// </summary>
        public void KouteiTree(TreeNode TargetNode, string PrtsDataCode, string OyaVendor, decimal tKouki, bool MakeKout)
        {
            if (!MakeKout)
                return;
            TreeNode nd1 = TargetNode;
            if (DoKouteiTenkai && SeiTenkai)
            {
                OutputTable armUV = new OutputTable();

                // JCODE values are read in ascending order, and the text GetStr returns is used as
                // the key for the process rows; an empty result adds nothing.
                string strSlip = db.GetStr("select JCODE from " + AppStartup.ItemTbl + " where CODE=" + db.MojiIns(PrtsDataCode) + " and " + db.IsNotNull("JCODE", false) + " order by JCODE ");

                    if (strSlip != "")
                    {

                        // Process rows come in descending KBAN order joined with work and vendor
                        // data, so the first node added sits directly under the part and later
                        // rows nest deeper.
                        if (armUV.GetSQL("select k.*,w.LEAD,w.KOUKI,w.TANIKOUKI,w.VENDOR,v.BNAME as VENDORNAME,w.WCODE,w.WNAME,w.FURYOU" +
                            " from " + AppStartup.KoutTbl + " k left join " + AppStartup.WorkTbl + " w on k.WCODE=w.WCODE left join " + AppStartup.SectTbl + " v on w.VENDOR=v.BUMO " +
                             "where JCODE=" + db.MojiIns(strSlip) + " order by k.KBAN desc", false))
                        {
                            do
                            {
                                // Rows with BatchNumber 0 are skipped and do not break the chain;
                                // the next row attaches to the last node added.
                                if (armUV.BatchNumber != 0)
                                {
                                    // Every row starts again from the incoming tKouki and does not
                                    // add up earlier rows. Example: tKouki 4, Lead 1, PeriodCode 2
                                    // and TaniKouki 0.5 gives 7.5.
                                    decimal am = tKouki + (armUV.Lead + armUV.PeriodCode + armUV.TaniKouki);

                                    TNodeInfoRc NIwk;
                                    NIwk = new TNodeInfoRc();

                                    TreeNode nd = new TreeNode(MakeNodeKoutStr(PrtsDataCode, armUV.Vendor, armUV.VendorName, armUV.WCode, armUV.WName, armUV.BatchNumber, armUV.Furyou, am, out NIwk));

                                    nd.Tag = NIwk;

                                    nd1.Nodes.Add(nd);
                                    nd.ImageIndex = 4;
                                    nd.SelectedImageIndex = AppGlobals.OpenNode;
                                    nd.ToolTipText = null;

                                    // Moves the attach point down so the next process row becomes
                                    // a child of this one.
                                    nd1 = nd;
                                }
                            } while (armUV.Next());
                        }
                    }

            }

        }

        /// <summary>
        /// ツリー表示中の子をすべて表示.
        /// </summary>
        public void Sons(string Code, decimal TotalKouki, TreeNode Node, int level, ref string _SiboriStr, bool MakeKout, decimal nsiyou = 1, decimal nsiyouw = 1, decimal nsiyouf = 0)
        {

            // Fresh cursor per call, because the method recurses and each level must keep its own
            // position in its own result set.
            DataRowEditor arm;

            arm = new DataRowEditor();

            TreeNode ndwk;

            int tNoKanAFucosuu = 0;
            int tNoKanADoFucosuu = 0;
            int NoKanri = 0;

            // Without a configured sort field the shared ORDER BY is cleared, which also affects
            // later queries that append orderByStr.
            if (!TextExtensions.isNotNull(AppStartup.Network.SortFieldOfTreeView))
                orderByStr = "";

            // Selects the structure rows whose parent is Code, joined with the component's header,
            // item and vendor so each row carries the component's lead and kouki sums, quantities,
            // NoKanri, validity dates, note, department and DesName.
            String strSql = "Select p.KCODE,(ik.LEAD+ik.LEAD2) as LD,(ik.KOUKI+ik.KOUKI2) as KK,ik.DKAKU,p.SIYOU,p.SIYOUW,p.SIYOUF,p.NOKANRI,p.SDATE,p.EDATE,p.NOTE,p.BUMO as PBUMO,s.DESNAME,hk.NAME,p.KEDA " +
                "From  " + AppStartup.PrtsTbl + " p left join " + AppStartup.HeadTbl + " ho left join " + AppStartup.ItemTbl + " io on ho.CODE=io.CODE and ho.MAINBUMO=io.BUMO on p.CODE=ho.CODE, " + AppStartup.HeadTbl + " hk left join " + AppStartup.ItemTbl + " ik left join " + AppStartup.SectTbl + " s on s.BUMO=ik.VENDOR on hk.CODE=ik.CODE and hk.MAINBUMO=ik.BUMO Where p.CODE=" + db.MojiIns(Code) + " and p.KCODE=hk.CODE";

            if (arm.GetSQL(strSql + orderByStr, false))
            {
                // Counts depth only when rows exist. A structure that refers back to itself would
                // recurse forever, so passing AppGlobals.MaxLevel ends the program through
                // Err.Exit with a message naming the code; with MaxLevel 3, the fourth nested
                // level exits.
                level++;

                if (level > AppGlobals.MaxLevel)
                {
                    AppStartup.Err.Exit(MakeLoopMsg(Code));
                }

                do
                {
                    // The multipliers default to 1, 1 and 0 and change only when the parent had a
                    // nonzero NoKanri. Example: a parent with SIYOU 2 and a child with SIYOU 3
                    // shows 6, and F values of 1 and 0.5 show 1.5, since F is added rather than
                    // multiplied.
                    decimal wk_siyouL = arm.UsageAmount * nsiyou;
                    decimal wk_siyouW = arm.UsageAmountW * nsiyouw;
                    decimal wk_siyouWF = arm.UsageAmountF + nsiyouf;

                    // Running time down the tree: the parent's total plus this component's lead
                    // and kouki sums. Example: TotalKouki 3, LD 2 and KK 4 give 9.
                    decimal nKouki = TotalKouki + arm.GetDcm("LD") + arm.GetDcm("KK");
                    decimal nLead;

                    string moji;
                    string moji2;
                    string BumoStr0;
                    string BumoStr1;
                    string Siyou2;
                    string Siyou3;
                    string NoteStr;
                    string DateStr;

                    moji = arm.Name;
                    moji2 = arm.DesName;

                    BumoStr0 = arm.GetStr("PBUMO");
                    // A department other than the default-for-all is shown as " [code name]";
                    // otherwise the label part is empty.
                    if (TextExtensions.isNotDefaultAllBumo(BumoStr0))
                    {
                        string BumoStr2;
                        BumoStr2 = db.GetBumoName(BumoStr0);
                        BumoStr1 = BumoOpen + BumoStr0 + " " + BumoStr2 + BumoClose;
                    }
                    else
                        BumoStr1 = "";

                    // The item's own NoKanri takes precedence, and the structure row's value is
                    // used only when that is 0.
                    NoKanri = db.GetNoKanri(arm.KCode);
                    if (NoKanri == 0) NoKanri = arm.NoKanri;
                    if (NoKanri == 0)
                    {
                        // Lead is the running total minus this component's own kouki, plus
                        // DisplayRounding. With the example above and DisplayRounding 0, that is 9
                        // - 4 = 5.
                        if (showLead)
                            nLead = nKouki + arm.DisplayRounding - arm.GetDcm("KK");
                        else
                            nLead = -1;
                    }
                    else
                    {
                        // -1 hides kouki and lead in MakeNodeStr for parts with a NoKanri, and is
                        // also what the recursive call below receives as TotalKouki.
                        nKouki = -1;
                        nLead = -1;
                    }

                    // The W text appears only when the row's own W is not 1, but it shows the
                    // multiplied value wk_siyouW.
                    if (arm.UsageAmountW == 1)
                    {
                        Siyou2 = "";
                    }
                    else
                    {
                        Siyou2 = " /" + this.util.FormatDcm(AppStartup.Network.FormatSiyou, wk_siyouW);
                    }

                    if (wk_siyouWF == 0)
                    {
                        Siyou3 = "";
                    }
                    else
                    {
                        Siyou3 = MessageTranslator.TransMsg(21738) + this.util.FormatDcm(AppStartup.Network.FormatSiyou, wk_siyouWF);
                    }
                    //ツールチップ用の備考
                    if (showNote)
                    {
                        NoteStr = arm.Note;
                    }
                    else
                    {
                        NoteStr = "";
                    }

                    //ツールチップ用の使用期間
                    if (showDate)
                    {
                        string TempStr1;
                        string TempStr2;

                        // These two stored values mark an open start and an open end and are shown
                        // as blank; a range open at both ends becomes "～", which is cleared below.
                        if (arm.SDate == "000000011")
                            TempStr1 = "";
                        else
                            TempStr1 = this.util.ShowDateFormatSuraY2MDS(arm.SDate);

                        if (arm.EDate == "999999991")
                            TempStr2 = "";
                        else
                            TempStr2 = this.util.ShowDateFormatSuraY2MDS(arm.EDate);
                        DateStr = TempStr1 + "～" + TempStr2;
                    }
                    else
                    {
                        DateStr = "";
                    }
                    if (DateStr == "～") DateStr = "";
                    // Seiban and multiplicity flags of the component, used for the icon and stored
                    // as DoSeiban in the node.
                    db.GetSeibanFukusuu(arm.KCode, out tNoKanAFucosuu, out tNoKanADoFucosuu);

                    TNodeInfoRc NIwk;
                    NIwk = new TNodeInfoRc();

                    ndwk = new TreeNode(MakeNodeStr(
                                    arm.KCode, moji, arm.KBranchNumber, wk_siyouL, wk_siyouW, Siyou2, Siyou3, BumoStr1,
                                    nKouki,
                                    nLead,
                                    NoteStr, DateStr, tNoKanAFucosuu, NoKanri, out NIwk,
                                    BumoStr0, "", ""));
                    ndwk.Tag = NIwk;

                    Node.Nodes.Add(ndwk);
                    // Every component added, at any depth, appends one CODE condition to the
                    // caller's filter.
                    _SiboriStr = _SiboriStr + db.OrPlus("CODE=" + db.MojiIns(arm.KCode));
                    // dNoKanriByThisOya is false here, so a NoKanri 9 component always gets image
                    // 6 in a downward tree.
                    ndwk.ImageIndex = DesNameMark(moji2, tNoKanAFucosuu != 0, tNoKanADoFucosuu, NoKanri, false);
                    ndwk.SelectedImageIndex = AppGlobals.OpenNode;
                    ndwk.ToolTipText = null;

                    // The process chain is added before the component's own children, so its nodes
                    // come first under the component. It starts from the parent's TotalKouki, not
                    // this row's nKouki.
                    KouteiTree(ndwk, arm.KCode, "", TotalKouki, MakeKout);
                    if (!levelOneOnly)
                    {
                        // With NoKanri 0 the children start with fresh multipliers; otherwise this
                        // row's own quantities (not the accumulated wk_ values) are passed down.
                        if (NoKanri == 0)
                            Sons(arm.KCode, nKouki, ndwk, level, ref _SiboriStr, MakeKout);
                        else
                            Sons(arm.KCode, nKouki, ndwk, level, ref _SiboriStr, MakeKout, arm.UsageAmount, arm.UsageAmountW, arm.UsageAmountF);
                    }
                } while (arm.Next());

            }
        }


        /// <summary>
        /// Builds the error text shown when nesting exceeds AppGlobals.MaxLevel, ending with the
        /// code where the limit was reached.
        /// </summary>
        public string MakeLoopMsg(string dKCode)
        {
            string s = "";
            // The setting hint and the current limit are added only when the limit is below 128.
            if (AppGlobals.MaxLevel < 128)
            {
                s = this.util.MakeSetteiMsg_withRoot(MessageTranslator.TransMsg(9784), AppStartup.Pipeline.MaxLevel, "", false)
                    + MessageTranslator.TransMsg(38129) + "\r\n" + MessageTranslator.TransMsg(38130) + AppGlobals.MaxLevel.ToString() + MessageTranslator.TransMsg(38131) + "\r\n";
            }
            return MessageTranslator.TransMsg(38132) + "\r\n" + s + MessageTranslator.TransMsg(2971) + "\r\n" + dKCode;
        }


        //Forwarding Tree（上位部品構成表）　using recursion
        public void Parents(string dKCode, decimal TotalKouki, TreeNode Node, int Level, ref string _SiboriStr, bool MakeKout)
        {
            DataRowEditor arm;


            int tNoKanAFucosuu = 0;
            int tNoKanADoFucosuu = 0;
            arm = new DataRowEditor();
            TreeNode ndwk;

            // Selects structure rows where dKCode is the component (KCODE), so each row's CODE is
            // a parent part, with its header name and vendor DesName.
            string strSql = db.MakeJoinSQLStr("Select p.CODE,p.KCODE,p.SIYOU,p.SIYOUW,p.SIYOUF,p.NOKANRI,p.SDATE,p.EDATE,p.NOTE,s.DESNAME,ho.NAME,p.BUMO as PBUMO,p.KEDA ",
                "From  " + AppStartup.PrtsTbl + " p ",
                new string[] { "left join " + AppStartup.HeadTbl + " ho on p.CODE=ho.CODE", "left join " + AppStartup.ItemTbl + " io on ho.CODE=io.CODE and ho.MAINBUMO=io.BUMO", "left join " + AppStartup.SectTbl + " s on s.BUMO=io.VENDOR ", "left join " + AppStartup.HeadTbl + " hk on p.CODE=hk.CODE ", "left join " + AppStartup.ItemTbl + " ik on hk.CODE=ik.CODE and hk.MAINBUMO=ik.BUMO" },
                "Where p.KCODE=" + db.MojiIns(dKCode));

            if (arm.GetSQL(strSql + orderByStr, false))
            {
                // Same depth guard as in Sons, so a cyclic structure ends in Err.Exit instead of
                // endless recursion.
                Level++;
                if (Level > AppGlobals.MaxLevel)
                {
                    AppStartup.Err.Exit(MakeLoopMsg(dKCode));
                }


                do
                {
                    // TotalKouki is passed up unchanged, since upward nodes display no running
                    // time.
                    decimal nKouki = TotalKouki;

                    string moji = arm.Name,
                        moji2 = arm.DesName,
                        BumoStr0,
                        BumoStr1;
                    int NoKanri;

                    BumoStr0 = arm.GetStr("PBUMO");
                    if (TextExtensions.isNotDefaultAllBumo(BumoStr0))
                    {
                        string BumoStr2;
                        BumoStr2 = db.GetBumoName(BumoStr0);
                        BumoStr1 = BumoOpen + BumoStr0 + " " + BumoStr2 + BumoClose;
                    }
                    else
                        BumoStr1 = "";

                    // NoKanri of the parent part itself first; only when that is 0 is the
                    // structure row's value used, and noKanriByThisOya records that case for the
                    // icon.
                    NoKanri = db.GetNoKanri(arm.Code);
                    noKanriByThisOya = false;
                    if (NoKanri == 0)
                    {
                        NoKanri = arm.NoKanri;
                        if (NoKanri != 0) noKanriByThisOya = true;
                    }

                    string Siyou2;
                    if (arm.UsageAmountW == 1)
                    {
                        Siyou2 = "";
                    }
                    else
                    {
                        // Unlike Sons, quantities are shown as stored, with no multiplication by
                        // higher levels.
                        Siyou2 = " /" + this.util.FormatDcm(AppStartup.Network.FormatSiyou, arm.UsageAmountW);
                    }

                    string Siyou3;
                    if (arm.UsageAmountF == 0)
                    {
                        Siyou3 = "";
                    }
                    else
                    {
                        Siyou3 = MessageTranslator.TransMsg(21738) + this.util.FormatDcm(AppStartup.Network.FormatSiyou, arm.UsageAmountF);
                    }

                    string NoteStr;
                    if (showNote)
                    {
                        NoteStr = arm.Note;
                    }
                    else
                    {
                        NoteStr = "";
                    }

                    string DateStr;
                    if (showDate)
                    {
                        string TempStr1;
                        string TempStr2;

                        if (arm.SDate == "000000011")
                            TempStr1 = "";
                        else
                            TempStr1 = this.util.ShowDateFormatSuraY2MDS(arm.SDate);

                        if (arm.EDate == "999999991")
                            TempStr2 = "";
                        else
                            TempStr2 = this.util.ShowDateFormatSuraY2MDS(arm.EDate);
                        DateStr = TempStr1 + "～" + TempStr2;
                    }
                    else
                    {
                        DateStr = "";
                    }
                    if (DateStr == "～") DateStr = "";
                    db.GetSeibanFukusuu(arm.Code, out tNoKanAFucosuu, out tNoKanADoFucosuu);
                    TNodeInfoRc NIwk;
                    NIwk = new TNodeInfoRc();

                    // -1 for both kouki and lead keeps them out of the label.
                    ndwk = new TreeNode(MakeNodeStr(arm.Code, moji, arm.KBranchNumber, arm.UsageAmount, arm.UsageAmountW, Siyou2, Siyou3, BumoStr1, -1, -1, NoteStr, DateStr, tNoKanAFucosuu, NoKanri, out NIwk, BumoStr0, "", ""));
                    ndwk.Tag = NIwk;

                    Node.Nodes.Add(ndwk);
                    ndwk.ImageIndex = DesNameMark(moji2, tNoKanAFucosuu != 0, tNoKanADoFucosuu, NoKanri, noKanriByThisOya);
                    ndwk.SelectedImageIndex = AppGlobals.OpenNode;
                    // Appends this parent's code to the filter after db.PlusOr has prepared the
                    // existing text.
                    _SiboriStr = db.PlusOr(_SiboriStr) + "CODE=" + db.MojiIns(arm.Code);
                    ndwk.ToolTipText = null;

                    // The process chain is looked up by the component code arm.KCode, not by the
                    // parent added as ndwk. When reached from MakeTreeVw's upward branch SeiTenkai
                    // is false, so KouteiTree returns without adding nodes unless SeiTenkai
                    // changes in between.
                    KouteiTree(ndwk, arm.KCode, tenkaiVendor, nKouki, MakeKout);

                    if (!levelOneOnly)
                        Parents(arm.Code, nKouki, ndwk, Level, ref _SiboriStr, MakeKout);

                }
                while (arm.Next());


            }
        }

        /// <summary>
        /// Entry point for the recursive builders. It stores the shared settings, picks the sort
        /// order, clears the target tree and adds a root for Oya. The root goes into TrVw, or under
        /// TN when TrVw is null, and then Sons or Parents fill it. SiboriStr returns the CODE
        /// filter for every part placed in the tree.
        /// </summary>
        public  void MakeTreeVw(string Oya, string _TenkaiVendor, TreeView TrVw, TreeNode TN, ref string SiboriStr, bool _Level1, DataEntryForm _Frm, bool MakeKout, bool? dispLead = null, bool? dispKouki = null, bool? dispCont = null)
        {

            Frm = _Frm;

            levelOneOnly = _Level1;
            tenkaiVendor = _TenkaiVendor;

            // Tooltips are switched off, and each node's ToolTipText is cleared later as it is
            // added.
            if (TrVw != null)
                TrVw.ShowNodeToolTips = false;

            // A null argument keeps the current static setting rather than resetting it.
            if (dispKouki != null)
                showKouki = (bool)dispKouki;
            if (dispLead != null)
                showLead = (bool)dispLead;
            if (dispCont != null)
                showNote = (bool)dispCont;


            // A configured sort field wins; otherwise rows sort by KEDA and then by the code on
            // the far side of the expansion: the component KCODE going down, the parent p.CODE
            // going up.
            if (TextExtensions.isNotNull(AppStartup.Network.SortFieldOfTreeView))
                orderByStr = " Order By " + AppStartup.Network.SortFieldOfTreeView;
            else
                if (SeiTenkai)
                orderByStr = " Order By KEDA,KCODE";
            else
                orderByStr = " Order By KEDA,p.CODE";

            topRow = new DataRowEditor();

            if (TrVw != null)
                TrVw.Nodes.Clear();

            // Restarts the count so the first parent row in the upward loop is recognised.
            parentCount = 0;

            if (SeiTenkai)
            {
                // Structure rows in which Oya is the parent, joined with items and vendor. The
                // root is built from the first row, so this path needs Oya to have at least one
                // component.
                topSql = "Select p.CODE,(ik.LEAD+ik.LEAD2) as LD,(ik.KOUKI+ik.KOUKI2) as KK,p.KCODE,p.NOKANRI,p.BUMO,io.DKAKU,io.BUMO,ho.NAME,s.DESNAME,p.KEDA From "+AppStartup.PrtsTbl+" p," +AppStartup.ItemTbl+" ik,"+AppStartup.HeadTbl+" ho left join "+AppStartup.ItemTbl+" io on io.CODE=ho.CODE and io.BUMO=ho.MAINBUMO left join "+AppStartup.SectTbl+" s on  s.BUMO=io.VENDOR left join "+ AppStartup.HeadTbl+" hk on ho.CODE = hk.CODE Where ho.CODE=" 
                    + db.MojiIns(Oya) + " and ik.CODE=p.CODE and ho.CODE=p.CODE";
                if (topRow.GetSQL(topSql + orderByStr ,false))
                {
                    nodeName = topRow.Name;
                    desName = topRow.DesName;
                    topKouki = topRow.GetDcm("LD") + topRow.GetDcm("KK");
                    // Same rule as in Sons: a part with a NoKanri shows neither kouki nor lead,
                    // and lead is kouki minus KK plus DisplayRounding.
                    topNoKanri = db.GetNoKanri(topRow.Code);
                    if (topNoKanri == 0)
                    {
                        if (showLead)
                        {
                            topLead = topKouki + topRow.DisplayRounding - topRow.GetDcm("KK");
                        }
                        else
                        {
                            topLead = -1;
                        }
                    }
                    else
                    {
                        topKouki = -1;
                        topLead = -1;
                    }
                    bumoCode = topRow.Bumo;
                    if (TextExtensions.isNotDefaultAllBumo(bumoCode))
                    {
                        bumoName = db.GetBumoName(bumoCode);
                    }
                    else
                    {
                        bumoName = "";
                    }
                    // The root label gets no department text; bumoCode is only passed to
                    // MakeNodeStr.
                    bumoLabel = "";
                    db.GetSeibanFukusuu(topRow.Code, out seibanFlag, out doFukusuu);

                    TNodeInfoRc NIwk;
                    NIwk = new TNodeInfoRc();

                    if (TrVw != null)
                        topNode = TrVw.Nodes.Add(null, MakeNodeStr(topRow.Code, nodeName, topRow.KBranchNumber, 0, 1, "", "", bumoLabel, topKouki, topLead, "", "", seibanFlag, topNoKanri, out NIwk, bumoCode, "", ""));
                    else
                        topNode = TN.Nodes.Add(null, MakeNodeStr(topRow.Code, nodeName, topRow.KBranchNumber, 0, 1, "", "", bumoLabel, topKouki, topLead, "", "", seibanFlag, topNoKanri, out NIwk, bumoCode, "", ""));
                    topNode.Tag = NIwk;

                    topNode.ImageIndex = DesNameMark(desName, seibanFlag != 0, doFukusuu, topNoKanri, false);
                    topNode.SelectedImageIndex = AppGlobals.OpenNode;

                    KouteiTree(topNode, topRow.Code, tenkaiVendor, topKouki, MakeKout);

                    // Overwrites whatever filter the caller passed in, starting it with the root's
                    // own code before Sons appends the components.
                    SiboriStr = "CODE=" + db.MojiIns(topRow.Code);

                    // Level starts at 0 so the first call counts as depth 1 against
                    // AppGlobals.MaxLevel.
                    Sons(topRow.Code, topKouki, topNode, 0, ref SiboriStr, MakeKout);

                    if (expandNodes && TrVw != null)
                        TrVw.Nodes[0].Expand();
                }
                else if (Frm != null && object.ReferenceEquals(Frm, KoutForm.Instance) && MakeKout && 0 < db.GetInt("Select count(CODE) from "+AppStartup.KoutTbl+" where CODE="+db.MojiIns(Oya)))
                {
                    if (topRow.GetSQL("Select h.CODE,h.NAME,(i.LEAD+i.LEAD2) as LD,(i.KOUKI+i.KOUKI2) as KK,i.DKAKU,s.DESNAME from "+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h,"+AppStartup.SectTbl+" s  where h.CODE="+db.MojiIns(Oya)+" and i.CODE=h.CODE and i.BUMO=h.MAINBUMO and i.VENDOR=s.BUMO", false))
                    {
                        nodeName = topRow.Name;
                        desName = topRow.DesName;
                        topKouki = topRow.GetDcm("LD") + topRow.GetDcm("KK");
                        if (showLead)
                        {
                            topLead = topKouki + topRow.DisplayRounding - topRow.GetDcm("KK");
                        }
                        else
                        {
                            topLead = -1;
                        }
                        db.GetSeibanFukusuu(topRow.Code, out seibanFlag, out doFukusuu);

                        TNodeInfoRc NIwk;
                        NIwk = new TNodeInfoRc();

                        // NoKanri is passed as 0, so the root always shows its kouki (and lead
                        // when enabled) in this fallback.
                        if (TrVw != null)
                            topNode = TrVw.Nodes.Add(null, MakeNodeStr(topRow.Code, nodeName, topRow.KBranchNumber, 0, 1, "", "", "", topKouki, topLead, "", "", seibanFlag, 0, out NIwk, bumoCode, "", ""));
                        else
                            topNode = TN.Nodes.Add(null, MakeNodeStr(topRow.Code, nodeName, topRow.KBranchNumber, 0, 1, "", "", "", topKouki, topLead, "", "", seibanFlag, 0, out NIwk, bumoCode, "", ""));
                        topNode.Tag = NIwk;

                        topNode.ImageIndex = DesNameMark(desName, seibanFlag != 0, doFukusuu, 0, false);
                        topNode.SelectedImageIndex = AppGlobals.OpenNode;

                        KouteiTree(topNode, topRow.Code, tenkaiVendor, topKouki, MakeKout);

                        SiboriStr = "CODE=" + db.MojiIns(topRow.Code);

                        if (expandNodes && TrVw != null)
                            TrVw.Nodes[0].Expand();
                    }
                }
            }
            else
            {
                // Upward start: structure rows in which Oya is the component, each joined with the
                // header of the part that uses it.
                topSql = db.MakeJoinSQLStr("Select p.KCODE,p.CODE,p.SIYOU,p.SIYOUW,p.SIYOUF,p.SDATE,p.EDATE,p.NOKANRI,p.NOTE,s.DESNAME,ho.NAME,p.BUMO as PBUMO,p.KEDA ",
                    "From " + AppStartup.PrtsTbl + " p," + AppStartup.HeadTbl + " ho ",
                    new string[] { "left join " + AppStartup.ItemTbl + " io on ho.CODE=io.CODE and ho.MAINBUMO=io.BUMO", "left join " + AppStartup.SectTbl + " s on s.BUMO=io.VENDOR ", "left join " + AppStartup.HeadTbl + " hk on ho.CODE=hk.CODE ", "left join " + AppStartup.ItemTbl + " ik on hk.CODE=ik.CODE and hk.MAINBUMO=ik.BUMO" },
                    "Where p.KCODE=" + db.MojiIns(Oya) + " and ho.CODE=p.CODE");
                if (topRow.GetSQL(topSql + orderByStr, false))
                {
                    // nodeName and mainVendor from GetNameSectForDku are replaced on the next two
                    // lines, so the values used for the root come from GetName and
                    // GetMainBumoVendor.
                    db.GetNameSectForDku(Oya, out nodeName, out mainVendor);
                    nodeName = db.GetName(Oya);
                    mainVendor = db.GetMainBumoVendor(Oya);
                    desName = db.GetDesName(mainVendor);
                    bumoLabel = "";
                    rowNoKanri = db.GetNoKanri(Oya);
                    // The root label is plain "Oya (name)", built without MakeNodeStr, and its Tag
                    // carries only Code, Name and KEda 0.
                    if (TrVw != null)
                        topNode = TrVw.Nodes.Add(null, Oya + " (" + nodeName + ")" + bumoLabel);
                    else
                        topNode = TN.Nodes.Add(null, Oya + " (" + nodeName + ")" + bumoLabel);

                    TNodeInfoRc NIwk;
                    NIwk = new TNodeInfoRc();
                    NIwk.Code = Oya;
                    NIwk.Name = nodeName;
                    NIwk.KEda = 0;
                    topNode.Tag = NIwk;

                    db.GetSeibanFukusuu(Oya, out seibanFlag, out doFukusuu);
                    topNode.ImageIndex = DesNameMark(desName, seibanFlag != 0, doFukusuu, rowNoKanri, false);
                    topNode.SelectedImageIndex = AppGlobals.OpenNode;

                    // Each parent row becomes a direct child of the root, and Parents then climbs
                    // further from it.
                    do
                    {
                        parentCount++;
                        nodeName = topRow.Name;
                        desName = topRow.DesName;
                        rowNoKanri = db.GetNoKanri(topRow.Code);
                        noKanriByThisOya = false;
                        if (rowNoKanri == 0)
                        {
                            rowNoKanri = topRow.NoKanri;
                            if (rowNoKanri != 0) noKanriByThisOya = true;
                        }

                        if (topRow.UsageAmountW == 1)
                            siyouText = "";
                        else
                            siyouText = " /" + this.util.FormatDcm(AppStartup.Network.FormatSiyou, topRow.UsageAmountW);

                        // A nonzero F value replaces the W text instead of being appended to it,
                        // so only one of the two is shown.
                        if (topRow.UsageAmountF != 0)
                            siyouText = MessageTranslator.TransMsg(21738) + this.util.FormatDcm(AppStartup.Network.FormatSiyou, topRow.UsageAmountF);

                        if (showNote)
                            noteText = topRow.Note;
                        else
                            noteText = "";

                        if (showDate)
                        {
                            string TempStr1;
                            string TempStr2;

                            if (topRow.SDate == "000000011")
                                TempStr1 = "";
                            else
                                TempStr1 = this.util.ShowDateFormatSuraY2MDS(topRow.SDate);

                            if (topRow.EDate == "999999991")
                                TempStr2 = "";
                            else
                                TempStr2 = this.util.ShowDateFormatSuraY2MDS(topRow.EDate);
                            dateText = TempStr1 + "～" + TempStr2;
                        }
                        else
                        {
                            dateText = "";
                        }
                        if (dateText == "～") dateText = "";

                        db.GetSeibanFukusuu(topRow.Code, out seibanFlag, out doFukusuu);

                        TNodeInfoRc ChildInfo;
                        childNode = new TreeNode(MakeNodeStr(topRow.Code, nodeName, topRow.KBranchNumber, topRow.UsageAmount, topRow.UsageAmountW, siyouText, "", "", -1, -1, noteText, dateText, seibanFlag, rowNoKanri, out ChildInfo, bumoCode, "", ""));
                        childNode.Tag = ChildInfo;
                        topNode.Nodes.Add(childNode);
                        childNode.ImageIndex = DesNameMark(desName, seibanFlag != 0, doFukusuu, rowNoKanri, noKanriByThisOya);
                        childNode.SelectedImageIndex = AppGlobals.OpenNode;
                        childNode.ToolTipText = null;

                        // The first row also adds the component code (topRow.KCode, which is Oya)
                        // so the filter includes the root as well as its parents.
                        if (parentCount == 1)
                            SiboriStr = db.PlusOr(SiboriStr) + "CODE=" + db.MojiIns(topRow.Code) + " or CODE=" + db.MojiIns(topRow.KCode);
                        else
                            SiboriStr = db.PlusOr(SiboriStr) + "CODE=" + db.MojiIns(topRow.Code);

                        // Starts the climb from this parent at level 0 with the shared topKouki;
                        // Parents does not display that value.
                        Parents(topRow.Code, topKouki, childNode, 0, ref SiboriStr, MakeKout);

                        if (expandNodes)
                            childNode.Expand();
                    } while (topRow.Next());

                    if (expandNodes)
                        topNode.Expand();
                }
            }

        }

        /// <summary>
        /// Builds the whole tree from one query. MakeWithKuTreeCode supplies the leading text that
        /// defines saiki, and every later row is attached under the node whose Name equals its
        /// oyalvl. Rows are ordered by saiki.lvl, and the code needs each row's parent to have been
        /// added by an earlier row. The first row becomes the root. The progress counter runs once
        /// per row.
        /// </summary>
        public void MakeTreeVw_New(string Oya, string Opt, TreeView TrVw, bool MakeKout, bool SeibanOnly = false, bool? dispLead = null, bool? dispKouki = null, bool? dispCont = null, string OyaBumo="", string YuukDateS="", string YuukDateE="", bool ShowPrtsTreeAliveOnly = false)
        {
            NodeLookup kk = new NodeLookup();
            kk.Tree = TrVw;

            DataRowEditor arm = new DataRowEditor();
            string strSql = db.MakeWithKuTreeCode(Oya, SeibanOnly, Opt, OyaBumo, YuukDateS, YuukDateE, ShowPrtsTreeAliveOnly);
            int NoKanri = 0;
            string @as = "";
            kk.Finder = null;
            // FindNode calls itself through Finder, so Finder must be set before the first lookup.
            kk.Finder = new Func<TreeNode, string, TreeNode>(kk.FindNode);

            decimal nKouki, nLead;

            // Reads every row of the saiki result joined with header, main department, item and
            // vendor; lvl and oyalvl carry each node's own key and its parent's key.
            if (arm.GetSQL(strSql + "select h.CODE,NAME,MAINBUMO,DOSEIBAN,DOFUKUSUU,OYAK,i.DKAKU,(i.LEAD+i.LEAD2) as LD,(i.KOUKI+i.KOUKI2) as KK,i.NOKANRI,saiki.nokanri_prts,saiki.SIYOU,saiki.SIYOUW,saiki.SIYOUF,saiki.SDATE,saiki.EDATE,b.BNAME as MAINBUMONAME,v.DESNAME,tree,saiki.lvl,saiki.kocode,oyalvl,kai,saiki.BUMO,saiki.KEDA\r\n from " + AppStartup.HeadTbl + " h \r\nleft join " + AppStartup.SectTbl + " b on h.MAINBUMO = b.BUMO \r\nleft join " + AppStartup.ItemTbl + " i on i.CODE = h.CODE and i.BUMO = h.MAINBUMO\r\nleft join " + AppStartup.SectTbl + " v on i.VENDOR=v.BUMO  \r\n, saiki\r\n where h.CODE = saiki.kocode \r\norder by saiki.lvl, h.CODE",false))            
            {

                if (kk.Tree != null)
                    kk.Tree.ShowNodeToolTips = false;
                if (kk.Tree != null)
                    kk.Tree.Nodes.Clear();
                // Formats must be set before the first MakeLevelNodeStr call, which reads these
                // instance fields.
                siyouFormat = AppStartup.Network.FormatSiyou;
                leadFormat = AppStartup.Network.FormatLead;
                int pCountVal = 0;
                AppStartup.Counter.Start(MessageTranslator.TransMsg(43719), arm.RecordCount, "", true);
                do
                {
                    pCountVal++;
                    AppStartup.Counter.Count();
                    TNodeInfoRc clNWS;
                    clNWS = new TNodeInfoRc();

                    if (showDate)
                    {
                        string TempStr1;
                        string TempStr2;

                        if (arm.SDate == "000000011")
                            TempStr1 = "";
                        else
                            TempStr1 = this.util.ShowDateFormatSuraY2MDS(arm.SDate);

                        if (arm.EDate == "999999991")
                            TempStr2 = "";
                        else
                            TempStr2 = this.util.ShowDateFormatSuraY2MDS(arm.EDate);
                        @as = TempStr1 + "～" + TempStr2;
                    }
                    else
                    {
                        @as = "";
                    }
                    if (@as == "～") @as = "";

                    bumoCode = arm.Bumo;
                    // The department label is shown only for a non-empty code that is not the
                    // default-for-all department.
                    if (TextExtensions.isNotDefaultAllBumo(bumoCode) && TextExtensions.isNotNull(bumoCode))
                    {
                        bumoName = db.GetBumoName(bumoCode);
                        bumoLabel = BumoOpen + bumoCode + " " + bumoName + BumoClose;
                    }
                    else
                        bumoLabel = "";

                    // The first row is the root. Its running time starts from its own LD + KK, and
                    // NoKanri is passed as 0 so its kouki is always shown.
                    if (pCountVal == 1)
                    {
                        nKouki = arm.GetDcm("LD") + arm.GetDcm("KK");
                        nLead = nKouki + arm.DisplayRounding - arm.GetDcm("KK");

                        if (kk.Tree != null)
                            topNode = kk.Tree.Nodes.Add(null, MakeLevelNodeStr(arm.Code, arm.Name, 0
                          , 1
                           , 1
                           , "", "", bumoLabel, nKouki, nLead, "", @as, arm.DoSeiban
                          , 0
                          , out clNWS, bumoCode, arm.GetVal("lvl").ToString(), arm.GetVal("oyalvl").ToString()));
                        topNode.Tag = clNWS;
                        // Name holds the lvl key so that child rows can find this node through
                        // FindNode.
                        topNode.Name = arm.GetStr("lvl");
                        topNode.ImageIndex = DesNameMark(arm.DesName, arm.DoSeiban != 0, arm.DoMultiplicity, arm.NoKanri, false);
                        topNode.SelectedImageIndex = AppGlobals.OpenNode;
                        if (!SeibanOnly)
                            KouteiTree(topNode, arm.Code, "", nKouki, MakeKout);
                    }
                    else
                    {


                        // The item's NoKanri comes first; the structure row's nokanri_prts is used
                        // only when the item has none.
                        NoKanri = arm.NoKanri;

                        if (NoKanri == 0)
                        {
                            NoKanri = arm.GetInt("nokanri_prts");
                        }

                        if (NoKanri == 0)
                        {
                            if (!showLead)
                            {
                                nLead = -1;
                            }
                        }
                        else
                        {
                            nKouki = -1;
                            nLead = -1;
                        }
                        // Searches the whole tree for the node named by this row's oyalvl. The
                        // parent row must already be in the tree: otherwise FindNode returns a
                        // detached node with no Tag and the next line throws.
                        TreeNode nd = kk.Finder(null, arm.GetStr("oyalvl"));

                        // Running time: the parent's stored TotalKouki plus this part's KK and LD.
                        // Example: parent 6, KK 2, LD 1 gives 9 and a lead of 9 - 2 +
                        // DisplayRounding. MakeLevelNodeStr hides both when NoKanri is not 0.
                        nKouki = ((TNodeInfoRc)nd.Tag).TotalKouki + arm.GetDcm("KK") + arm.GetDcm("LD");
                        nLead = nKouki + arm.DisplayRounding - arm.GetDcm("KK");
                        string Siyou2;
                        if (arm.UsageAmountW == 1)
                        {
                            Siyou2 = "";
                        }
                        else
                        {
                            Siyou2 = " /" + this.util.FormatDcm(siyouFormat, arm.UsageAmountW);
                        }

                        string Siyou3;
                        if (arm.UsageAmountF == 0)
                        {
                            Siyou3 = "";
                        }
                        else
                        {
                            Siyou3 = MessageTranslator.TransMsg(21738) + this.util.FormatDcm(siyouFormat, arm.UsageAmountF);
                        }

                        TreeNode w2;
                        w2 = new TreeNode(MakeLevelNodeStr(arm.Code, arm.Name, arm.KBranchNumber,
                          arm.UsageAmount
                          , arm.UsageAmountW
                          , Siyou2, Siyou3, bumoLabel,
                           nKouki, nLead,
                          "", @as, arm.DoSeiban,
                            NoKanri,
                          out clNWS, bumoCode, arm.GetVal("lvl").ToString(), arm.GetVal("oyalvl").ToString()));
                        w2.Tag = clNWS;
                        w2.Name = arm.GetStr("lvl");
                        w2.ImageIndex = DesNameMark(arm.DesName, arm.DoSeiban != 0, arm.DoMultiplicity, NoKanri, false);
                        // Here the selected image matches the normal image, unlike the other
                        // builders, which use AppGlobals.OpenNode.
                        w2.SelectedImageIndex = w2.ImageIndex;
                        nd.Nodes.Add(w2);

                        // With SeibanOnly set no process chains are added, neither for the root
                        // nor for the children.
                        if (!SeibanOnly)
                        {
                            KouteiTree(w2, arm.Code, "", nKouki, MakeKout);
                        }

                    }
                } while (arm.Next());
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>
        /// Climbs Parent links recursively and returns the node with no parent, which is nd itself
        /// when nd is a root.
        /// </summary>
        public TreeNode GetTopNode(TreeNode nd)
        {
            TreeNode tn;
            if (nd.Parent != null)
                tn = GetTopNode(nd.Parent);
            else tn = nd;
            return tn;
        }


        /// <summary>
        /// Depth-first lookup of a node by its Name, used by MakeTreeVw_New to find the parent of
        /// each row; Finder must point at FindNode for the recursion to work.
        /// </summary>
        private sealed class NodeLookup
        {
            public TreeView Tree;
            public Func<TreeNode, string, TreeNode> Finder;

            internal TreeNode FindNode(TreeNode cdp, string cdq)
            {
                // A new node has no Parent, so it serves as the "not found" result; any match
                // found inside a subtree always has a Parent, which is how the recursive branches
                // tell a hit from a miss.
                TreeNode NasWSG = new TreeNode();
                // A null start searches from the tree's roots, so Tree must be set; otherwise only
                // the children of cdp and their descendants are searched.
                if (cdp == null)
                {
                    foreach (TreeNode hk in Tree.Nodes)
                    {
                        if (hk.Name == cdq)
                        {
                            NasWSG = hk;
                            return NasWSG;
                        }
                        if (hk.Nodes.Count > 0)
                        {
                            // Searches the subtree through the Finder delegate and stops at the
                            // first hit, so duplicate names resolve to the first node met in
                            // depth-first order.
                            NasWSG = Finder(hk, cdq);
                            if (NasWSG.Parent != null)
                                return NasWSG;
                        }
                    }
                }
                else
                {
                    foreach (TreeNode hk in cdp.Nodes)
                    {
                        if (hk.Name == cdq)
                        {
                            NasWSG = hk;
                            return NasWSG;
                        }
                        if (hk.Nodes.Count > 0)
                        {
                            NasWSG = Finder(hk, cdq);
                            if (NasWSG.Parent != null)
                                return NasWSG;
                        }
                    }
                }
                // Nothing matched: the detached placeholder is returned, with no Tag and no
                // Parent.
                return NasWSG;
            }
        }
    }
}

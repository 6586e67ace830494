using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 系統（ツリー）表示：製番・受注・発注・品目構成などの系統を、SqlBuilder.MakeWithKu… が作る
    /// with 句の疑似テーブル saiki として主表に結び付ける。
    /// FamilyStr1 は with 句、FamilyStr2 は From に足す表、FamilyStr3 は Where に足す結合条件。
    /// GetData がこの三つを SQL に組み込み、最後に空へ戻す。
    /// </summary>
    public partial class DataHouseControl
    {
        /// <summary>
        /// Columns of saiki that InsTree adds to the select (and InslvlGb to the group by) for the
        /// family set last; "" when the family has no tree columns.
        /// </summary>
        private string FamilyTreeCols = "";

        private const string TreeCols = " ,tree,saiki.lvl";

        /// <summary>
        /// Sets the family from a with clause, the tables it adds to the from part and the join
        /// condition on the main table.
        /// </summary>
        private void SetFamilyStrs(string With, string From, string Join, string Cols)
        {
            FamilyStr1 = With;
            // An empty with clause means there is no family (for example no order number given).
            if (TextExtensions.isNull(With))
            {
                FamilyStr2 = "";
                FamilyStr3 = "";
                FamilyTreeCols = "";
                return;
            }
            FamilyStr2 = From;
            FamilyStr3 = Join;
            FamilyTreeCols = Cols;
        }

        /// <summary>Join on the order keys that the order trees (koip, koed) carry.</summary>
        private string POrderJoin()
        {
            return Betumei + "PORDER=saiki.koip and " + Betumei + "PEDA=saiki.koed";
        }

        /// <summary>
        /// 品目構成の系統（EditTree00 の品目から）：構成・子は下位へ、逆展開・親は上位へ辿る
        /// </summary>
        public void SetFamily(string Code, string Bumo)
        {
            if (OwnerFrm.ReverseButton.Checked || OwnerFrm.BtnOyas00.Checked)
            {
                // The upward walk has no tree column, and the reverse list is made distinct by
                // GetData, so nothing is added to the select.
                SetFamilyStrs(Sql.MakeWithKuKCode(Code), ",saiki", Betumei + "CODE=saiki.oyacode", "");
                return;
            }
            string with = Sql.MakeWithKuTreeCode(Code, false, OwnerFrm.EditTreeOpt00.Text, Bumo,
                OwnerFrm.EditPrtsYuukDateS00.Text, OwnerFrm.EditPrtsYuukDateE00.Text, OwnerFrm.BtnAlivePrtsOnly00.Checked);
            if (OwnerFrm.BtnKos00.Checked)
            {
                // Each child under each parent once, however often it occurs in the tree.
                SetFamilyStrs(with, ",(Select distinct saiki.kocode,saiki.oya,Min(kai) as kai,Min(saiki.tree) as tree,Max(saiki.lvl) as lvl from saiki group by kocode,oya) saiki ",
                    Betumei + "CODE=saiki.kocode", TreeCols);
                return;
            }
            SetFamilyStrs(with, ",saiki", Betumei + "CODE=saiki.kocode", TreeCols);
        }

        /// <summary>
        /// 製番の系統（Eda が空ならば全枝番）。WStr を渡すと製番・枝番の代わりに連携表 p の条件で根を選ぶ
        /// </summary>
        public void SetFamilySeib(string Seiban, string Eda, string WStr)
        {
            SetFamilyStrs(Sql.MakeWithKuTreeSeib(Seiban, Eda, WStr), ",saiki", POrderJoin(), TreeCols);
        }

        /// <summary>
        /// 未完了の全製番の系統
        /// </summary>
        public void SetFamilySeibAll()
        {
            SetFamilyStrs(Sql.MakeWithKuTreeSeibAll(), ",saiki", POrderJoin(), TreeCols);
        }

        /// <summary>
        /// 製番の使用系統（製番集計）。製番品は子の注番で、製番品でないものは親の注番と品目で結ぶ
        /// </summary>
        public void SetFamilySiyou(string Seiban, string Eda)
        {
            string join = "( " + Betumei + "PORDER=saiki.koip and " + Betumei + "PEDA=saiki.koed and " + Betumei + "DOSEIBAN<>0)"
                + "or(" + Betumei + "DOSEIBAN=0 and " + Betumei + "PORDER=saiki.oyapo and " + Betumei + "PEDA=saiki.oyaed and " + Betumei + "CODE=saiki.CODE"
                + " and ( " + Betumei + " HID = saiki.HID or g.MK = " + Sql.MojiIns("S") + " ))";
            SetFamilyStrs(Sql.MakeWithKuTreeSiyou(Seiban, Eda), ",saiki ", Messenger.Kakko(join), TreeCols);
        }

        /// <summary>
        /// 受注の系統
        /// </summary>
        public void SetFamilySOrder(string SOrder, string Eda)
        {
            SetFamilyStrs(Sql.MakeWithKuTreeSOrder(SOrder, Eda), ",saiki", POrderJoin(), TreeCols);
        }

        /// <summary>
        /// 発注（注番）の系統。トレース画面では Gyaku で逆方向のトレース系統を選ぶ。ほかの画面は
        /// 分番があれば実績の系統、なければ伝票の系統
        /// </summary>
        public void SetFamilyPOrder(bool Gyaku, string POrder, string Eda, int? Bun, string Code, int RID)
        {
            if (OwnerFrm == TraceTreeForm.Instance)
            {
                string with = Gyaku ? Sql.MakeWithKuTreeTrceGyaku(POrder, Eda, Bun, Code, RID) : Sql.MakeWithKuTreeTrce(POrder, Eda, Bun, Code, RID);
                SetFamilyStrs(with, ",saiki", Betumei + "RID=saiki.RID", TreeCols);
                return;
            }
            if (Bun != null)
            {
                SetFamilyStrs(Sql.MakeWithKuTreeRire(POrder, Messenger.ConvI(Eda), Bun), ",saiki", POrderJoin() + " and " + Betumei + "BUN=saiki.kobn", TreeCols);
                return;
            }
            SetFamilyStrs(Sql.MakeWithKuTreePOrder(POrder, Messenger.ConvI(Eda)), ",saiki", POrderJoin(), TreeCols);
        }

        /// <summary>
        /// 工程表（製番・枝番・順枝番）の系統。主表が定型工程表ならば Seiban を定型コードとして辿る
        /// </summary>
        public void SetFamilyProje(string Seiban, string BEda, string JEda)
        {
            // Without a step number the tree starts at the first step.
            int jEda = TextExtensions.isNull(JEda) ? 1 : Messenger.ConvI(JEda);
            if (Database.tName == AppStartup.TeikTbl)
            {
                SetFamilyStrs(Sql.MakeWithKuTreeTeik(Seiban, jEda), ",saiki", Betumei + "PCODE=saiki.pc and " + Betumei + "JEDA=saiki.koj", TreeCols);
                return;
            }
            SetFamilyStrs(Sql.MakeWithKuTreeProje(Seiban, BEda, jEda), ",saiki",
                Betumei + "SEIBAN=saiki.sb and " + Betumei + "BEDA=saiki.be and " + Betumei + "JEDA=saiki.koj", TreeCols);
        }

        /// <summary>
        /// Called by GetData once a family is set for the tree buttons of the seiban, order and
        /// structure bars. GetData joins FamilyStr1 to FamilyStr3 into the query itself, and
        /// nothing in the code tells what else is merged here, so it does nothing.
        /// </summary>
        public void MargeWhere()
        {
        }

        /// <summary>
        /// Called by GetData when no tree button applies or the tree item is empty. Nothing in the
        /// code tells what it resets: the family strings must survive it (the chart screen sets a
        /// family and then reaches this call) and GetData clears them itself, so it does nothing.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Where 文 Where に条件 Add を and で足す文字列（Where が空ならば " Where "+Add）
        /// </summary>
        public string AddWhereAnd(string Where, string Add)
        {
            if (TextExtensions.isNull(Add))
            {
                return "";
            }
            if (TextExtensions.isNull(Where))
            {
                return Sql.PlusWhere(Add);
            }
            // A where keyword with no condition yet takes the condition without "and".
            if (Where.Trim().ToLower().EndsWith("where"))
            {
                return " " + Add;
            }
            return Sql.AndPlus(Add);
        }

        /// <summary>
        /// 系統があれば Select 文に系統の列（tree,lvl）を足す
        /// </summary>
        public string InsTree(string SelectStr)
        {
            if (TextExtensions.isNull(FamilyStr1) || TextExtensions.isNull(FamilyTreeCols))
            {
                return SelectStr;
            }
            return SelectStr + FamilyTreeCols;
        }

        /// <summary>
        /// 系統があれば Group by 文に系統の列を足す（InsTree で足した列）
        /// </summary>
        public string InslvlGb(string GroupByStr)
        {
            if (TextExtensions.isNull(FamilyStr1) || TextExtensions.isNull(FamilyTreeCols) || TextExtensions.isNull(GroupByStr))
            {
                return GroupByStr;
            }
            return GroupByStr + FamilyTreeCols;
        }

        /// <summary>
        /// 系統があれば Order by 文の先頭に saiki.lvl を入れる（系統順に並べる）
        /// </summary>
        public string Inslvl(string OrderByStr)
        {
            if (TextExtensions.isNull(FamilyStr1) || TextExtensions.isNull(FamilyTreeCols))
            {
                return OrderByStr;
            }
            if (TextExtensions.isNull(OrderByStr))
            {
                return " order by saiki.lvl";
            }
            int pos = OrderByStr.ToLower().IndexOf("order by ");
            if (pos < 0)
            {
                return " order by saiki.lvl," + OrderByStr;
            }
            return OrderByStr.Insert(pos + "order by ".Length, "saiki.lvl,");
        }
    }
}

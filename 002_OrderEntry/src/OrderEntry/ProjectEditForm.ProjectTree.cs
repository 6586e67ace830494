/*
 * Builds the project tree on this edit form and recomputes child project dates from a parent date.
 * Sons_DateSettei1 reads rows of one SEIBAN and BEDA whose NEXTEDA points at a parent branch. It
 * recalculates their YDATE, PDATE and NDATE from item master values and recurses into each row's
 * JEDA, passing the new PDATE down as the next parent date. StartMakeTrVw and SonsMakeTrVw rebuild
 * projectTree recursively and store a ProjectKey in each node's Tag; FindProjeNode and the
 * selection handlers read that Tag back to locate rows in MainDh and fill the edit boxes.
 * SetProjFromMaster and SetProjData fill a new child row from a parent record plus master data or
 * system defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.TextExtensions;
using static AlneNix.AppGlobals;

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary>
        /// 子工番の日付セット
        /// </summary>
        /// <param name="dSeiban">親工番</param>
        /// <param name="dBEda">親部課</param>
        /// <param name="OyaPDate">親納期</param>
        /// <param name="dNextEda">次部課</param>
        /// <param name="dRate">歩掛</param>
        /// <param name="dKahi">課費（２００１．０１．１１追加）</param>
        public void Sons_DateSettei1(string dSeiban, int dBEda, string OyaPDate, int dNextEda, decimal dRate, int dKahi)
        {
            // Pd is the cursor over the matching child rows. It is posted once after the loop, and
            // it is freed after the if block even when the query returns no rows.
            AlneNix.ProjectTable Pd = new AlneNix.ProjectTable();
            // dw carries the date handed to this row's own children as their parent date in the
            // recursive call.
            string dw = "";
            string sYDate;
            string sPDate;
            string sNDate;
            string SQL;
            string tItem;
            string tVal;

            // This selects the direct children of branch dNextEda: same SEIBAN and BEDA, NEXTEDA
            // equal to dNextEda, and RBAN 0. When dNextEda is 0, the rows are handled as finished
            // products further down.
            if (Pd.GetSQLw("select SEIBAN,BEDA,JEDA,RBAN,NEXTEDA,PSTATUS,YDATE,PDATE,NDATE,BUMO,PORDER,PEDA,CODE,VENDOR,KVOL,KAHI,NOTE,INPUTDATE,INPUTUSER from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(dSeiban) + " and BEDA=" + dBEda + " and NEXTEDA=" + dNextEda + " and RBAN=0"))
            {
               // The body handles the current row first; Pd.Next() then advances and ends the loop
               // when it returns false.
               do
                {
                    // Only rows whose JobBranch is at least FukushaMaxJEda get new dates. Lower
                    // rows keep their stored dates, and their PDATE is passed to their children
                    // unchanged.
                    if (FukushaMaxJEda <= Pd.JobBranch)
                    {
                        // The row is reset by reference with dRate and dKahi before its dates are
                        // recomputed.
                        ResetProjectForCopy(ref Pd, dRate, dKahi);

                        decimal outLead, outKouki, outDKaku;
                        // Lead, kouki and DKaku come from the item master for the row's CODE and
                        // BUMO, scaled by KVOL, or from system defaults when the item is missing.
                        GetLeadKoukiDKakuFromXItem(Pd.Code, Pd.Bumo, Pd.KeyVolume, out outLead, out outKouki, out outDKaku);
                        // The first calculation is anchored on the parent date OyaPDate with the
                        // item lead. The last argument flags finished products when dNextEda is 0.
                        projCalculator.SetYPNDate(Pd.Bumo, Pd.Vendor, Pd.KeyVolume, OyaPDate, outLead, decimal.Zero, outKouki, decimal.Zero, outDKaku, out sYDate, out sPDate, out sNDate, dNextEda == 0);
                        // Only rows with one of these PSTATUS values get their stored dates
                        // overwritten. Rows with other statuses keep NDATE, PDATE and YDATE, yet
                        // dw still takes the calculated PDATE.
                        if (TextExtensions.In(Pd.PStatus, 0, 2, 4, 42, 5, 52, 50, 502, 59, 592))
                        {
                            // For NDATE, finished products take the parent date directly.
                            // Otherwise a pending FukusyaAddUnitNDate takes priority over the
                            // calculated sNDate.
                            if (dNextEda == 0)
                            {   //完成品
                                Pd.NDate = OyaPDate;
                            }
                            else if (TextExtensions.isNotNull(FukusyaAddUnitNDate))
                            {
                                Pd.NDate = FukusyaAddUnitNDate;
                            }
                            else
                            {
                                Pd.NDate = sNDate;
                            }
                        }
                        // dw takes the first calculation's sPDate. The override branch below may
                        // replace it with a recalculated value.
                        if (dNextEda == 0)
                        {
                            dw = sPDate;
                        }
                        else
                        {
                            dw = sPDate;
                        }
                        if (TextExtensions.In(Pd.PStatus, 0, 2, 4, 42, 5, 52, 50, 502, 59, 592))
                        {
                            // With a pending FukusyaAddUnitNDate, the dates are recalculated from
                            // the row's new NDATE with zero lead. The value is then cleared, so
                            // the first row reaching this branch consumes it, and later rows and
                            // recursive calls use the normal calculation.
                            if (TextExtensions.isNotNull(FukusyaAddUnitNDate))
                            {
                                projCalculator.SetYPNDate(Pd.Bumo, Pd.Vendor, Pd.KeyVolume, Pd.NDate, decimal.Zero, decimal.Zero, outKouki, decimal.Zero, outDKaku, out sYDate, out sPDate, out sNDate, dNextEda == 0);
                                dw = sPDate;
                                Pd.PDate = sPDate;
                                Pd.YDate = sYDate;
                                FukusyaAddUnitNDate = "";
                            }
                            else
                            {
                                // Without an override, PDATE and YDATE come from the first
                                // calculation based on the parent date.
                                Pd.PDate = dw;
                                Pd.YDate = sYDate;
                            }
                        }
                        // For statuses 5 and 52, when NDATE no longer equals the parent date,
                        // existing requests for the row's PORDER and PEDA get ISTATUS 9. A fresh
                        // request is then inserted carrying the new NDATE.
                        if (TextExtensions.In(Pd.PStatus, 5, 52) && Pd.NDate != OyaPDate)
                        {    //付属・付属消耗のとき、NDDATEをOyaPDateに変更したら 部材依頼を削除
                            SQL = "update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) +
                                " where PORDER=" + SqlHelper.QuoteValue(Pd.POrder) +
                                " and PEDA=" + Pd.ProcessBranch;
                            SqlHelper.ExeSQL(SQL);
                            // The new request number is one past the highest IBAN already used for
                            // this PORDER and PEDA, including the requests just marked 9.
                            SQL = "select Max(IBAN) from " + AppStartup.IraiTbl + " where PORDER=" + SqlHelper.QuoteValue(Pd.POrder) + " and PEDA=" + Pd.ProcessBranch; ;
                            int? dIBan = SqlHelper.GetIntEx(SQL);
                            if (dIBan == -91919)
                            {   //データなし
                                dIBan = 0;
                            }
                            else
                            {
                                // For example, if the highest IBAN for this order is 3, the new
                                // request gets 4; with no earlier request it gets 0.
                                dIBan = dIBan + 1;
                            }
                            tItem = "PORDER,PEDA,IBAN,CODE,NAME,VENDOR,ISTATUS,ZENTEI,KVOL,TANI,NDATE,SEIBAN,BEDA,NOTE";
                            // The inserted request has ISTATUS 8 and ZENTEI 0, KVOL formatted by
                            // ConvS, the recalculated NDATE, and the parent's SEIBAN and BEDA.
                            tVal = SqlHelper.QuoteValue(Pd.POrder) + "," + Pd.ProcessBranch + "," + dIBan + "," + SqlHelper.QuoteValue(Pd.Code) + "," + SqlHelper.QuoteValue(Pd.Name) + "," + SqlHelper.QuoteValue(Pd.Vendor) + ",8,0," + UiMessages.ConvS(Pd.KeyVolume, false) + "," + SqlHelper.QuoteValue(Pd.Tani) + "," + SqlHelper.QuoteValue(Pd.NDate) + "," + SqlHelper.QuoteValue(dSeiban) + "," + dBEda + "," + SqlHelper.QuoteValue(Pd.Note);

                            SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.IraiTbl + " (" + tItem + ") values(" + tVal + ")", true);
                            // The log entry records the seiban, PEDA and code of the re-registered
                            // request.
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(23714) + MessageTranslator.TransMsg(2277) + "=" + dSeiban + " " + MessageTranslator.TransMsg(12880) + "=" + Pd.ProcessBranch + " " + MessageTranslator.TransMsg(1739) + "=" + Pd.Code, true);
                            // 部材依頼を登録する。
                        }
                    }
                    else
                    {
                        // A row that is not recalculated hands its stored PDATE to its children
                        // unchanged.
                        dw = Pd.PDate;
                    }
                    // Recursion enters rows that have children of their own. A row whose JEDA
                    // equals its NEXTEDA is not recursed into, which keeps it from being read as
                    // its own parent. Each recursive call opens and frees its own ProjectTable.
                    if (Pd.JobBranch != Pd.NextEda)
                    {
                        Sons_DateSettei1(dSeiban, dBEda, dw, Pd.JobBranch, dRate, dKahi);
                    }
                }
                while (Pd.Next());
                // The post happens after all rows and their subtrees are processed, so children
                // are posted within their own calls before this level is.
                Pd.Post(true, false, true);
             }
            Pd.Free();
            
        }

        /// <summary>
        /// 単位量で補正したリード日数、工Ｈ数、電算改訂文字を品目マスタから取得する
        /// </summary>
        public void GetLeadKoukiDKakuFromXItem(string dCode, string dBumo, decimal dKVol, out decimal dLead, out decimal dKouki, out decimal dDKaku)
        {
            // itemData is a form field reused on every call; after the call it holds the last item
            // looked up. Lead is taken as stored, while kouki is scaled by CalcKouki from the
            // period code, the per-unit kouki and dKVol.
            if (itemData.GetSQL("select KOUKI,LEAD,TANIKOUKI,DKAKU from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(dCode) + " and BUMO=" + SqlHelper.QuoteValue(dBumo)))
            {
                dLead = itemData.Lead;
                dKouki = UiMessages.CalcKouki(itemData.PeriodCode, decimal.Zero, itemData.TaniKouki, dKVol);
                dDKaku = itemData.DisplayRounding;
                return;
            }
            // When no item matches, the system default lead and kouki are used and DKaku is 0.
            dLead = SystemSettings.DefProjLead;
            dKouki = SystemSettings.DefProjKouki;
            dDKaku = 0;

        }
        /// <summary>
        /// ProjectKey field names do not match what they hold: Code holds SEIBAN, Eda2 holds BEDA,
        /// BEda holds JEDA, Status holds NEXTEDA, Memo holds PDATE, Condition holds NDATE and Price
        /// holds KVOL. FindProjeNode, OnTreeNodeSelected and OnTreeTopNodeExpand depend on this
        /// mapping.
        /// </summary>
        private void FillNodeData(AlneNix.DataRowEditor source, ref ProjectKey key)
        {
            key.Code = source.Seiban;
            key.Eda2 = source.BEda;
            key.POrder = source.Code;
            key.SeibanText = source.Name;
            key.ItemName = source.DesName;
            key.Eda2 = source.BEda; ;
            key.BEda = source.JobBranch;
            key.Status = source.NextEda;
            key.Memo = source.PDate;
            key.Condition = source.NDate;
            key.Price = source.KeyVolume;
        }

        /// <summary>
        /// The node's Tag must be a ProjectKey, or the cast fails.
        /// </summary>
        private string GetNodeSeiban(TreeNode dr)
        {
            return ((ProjectKey)dr.Tag).Code;
        }
        private string GetNodeName(TreeNode dr)
        {
            return ((ProjectKey)dr.Tag).SeibanText;
        }

        /// <summary>
        /// The label is the name, the code and "× KVOL", then PDATE and NDATE joined by ～, each in
        /// its own short date format.
        /// </summary>
        private string FormatNodeText(ProjectKey ktd)
        {
            return ktd.SeibanText + " " + ktd.POrder + "  × " + ktd.Price + " " + UiMessages.ShowDateFormatSuraMDS(ktd.Memo) + "～" + UiMessages.ShowDateFormatSuraY2MDS(ktd.Condition);
        }

        /// <summary>
        /// This adds one node per child row under TN, ordered by JEDA, and recurses with that
        /// child's JEDA as the next NEXTEDA. The query also filters JEDA against NEXTEDA, the same
        /// pairing Sons_DateSettei1 checks before it recurses.
        /// </summary>
        public void SonsMakeTrVw(TreeNode TN, string Seib, int BEda, int NextEda)
        {
            AlneNix.ProjectTable Pd = new AlneNix.ProjectTable();
            TreeNode CurNode = null;

            if (Pd.GetSQL("select p.SEIBAN,p.CODE,h.NAME,v.DESNAME,p.BEDA,p.JEDA,p.NEXTEDA,p.DOSEIBAN,p.PSTATUS,p.KVOL,p.PDATE,p.NDATE from " + AppStartup.ProjTbl + " p left join " + AppStartup.HeadTbl + " h" + " on p.CODE=h.CODE left join " + AppStartup.SectTbl + " v" + " on p.VENDOR=v.BUMO where " + SqlHelper.MakeProjNextStr(Seib, BEda, NextEda, 0, "") + " and " + SqlHelper.NotEqOrNull("JEDA", "NEXTEDA") + "  order by p.JEDA"))
            {
                do
                {
                    // 子工番のTree表示
                    ProjectKey dkr;
                    dkr = new ProjectKey();
                    FillNodeData(Pd, ref dkr);
                    CurNode = TN.Nodes.Add(FormatNodeText(dkr));
                    CurNode.ToolTipText = Pd.Name;
                    // Rows with these statuses get the default image. Others get an icon chosen
                    // from DESNAME and whether DOSEIBAN is nonzero.
                    if (TextExtensions.In(Pd.PStatus, 9, 92, 7, 72, 77, 772, 8, 82, 88, 882))
                    {
                        CurNode.ImageIndex = defaultImageIndex;
                    }
                    else
                    {
                        CurNode.ImageIndex = MainTableView.DesNameMark(Pd.DesName, Pd.DoSeiban != 0);
                    }
                    // Child nodes keep the same image when selected, unlike the root, which
                    // switches to OpenNode.
                    CurNode.SelectedImageIndex = CurNode.ImageIndex;
                    CurNode.Tag = dkr;

                    //ﾉｰﾄﾞ表示
                    SonsMakeTrVw(CurNode, Seib, BEda, Pd.JobBranch);
                }
                while (Pd.Next());
            }
            
        }


        /// <summary>
        /// TrVw作成
        /// </summary>
        public void StartMakeTrVw(string Seib, int BEda, int JEda)
        {
            // The whole rebuild is wrapped so that any failure is shown through AppStartup.Err and
            // does not reach the caller.
            try{
                AlneNix.ProjectTable Pd = new AlneNix.ProjectTable();
                TreeNode CurNode = null;

                // The tree is cleared first, so a query with no rows leaves it empty. The search
                // values and button text below are still updated in that case.
                projectTree.Nodes.Clear();
                // Only the first returned row, the lowest JEDA matched by MakeProjStr, becomes the
                // root; there is no loop at this level.
                if (Pd.GetSQL("select p.SEIBAN,p.CODE,h.NAME,v.DESNAME,p.BEDA,p.JEDA,p.NEXTEDA,p.DOSEIBAN,p.PSTATUS,p.KVOL,p.PDATE,p.NDATE from " + AppStartup.ProjTbl + " p left join " + AppStartup.HeadTbl + " h" + " on p.CODE=h.CODE left join " + AppStartup.SectTbl + " v" + " on p.VENDOR=v.BUMO where " + SqlHelper.MakeProjStr(Seib, BEda, JEda, 0, "") + " order by p.JEDA"))
                {
                    // 親工番のTree表示
                    ProjectKey dkr;
                    dkr = new ProjectKey();
                    FillNodeData(Pd, ref dkr);
                    CurNode = projectTree.Nodes.Add(FormatNodeText(dkr));
                    if (TextExtensions.In(Pd.PStatus, 9, 92, 7, 72, 77, 772, 8, 82, 88, 882))
                    {
                        CurNode.ImageIndex = defaultImageIndex;
                    }
                    else
                    {
                        CurNode.ImageIndex = MainTableView.DesNameMark(Pd.DesName, Pd.DoSeiban != 0);
                    }
                    // The root uses OpenNode as its selected image, while its normal image follows
                    // the same status rule as the children.
                    CurNode.SelectedImageIndex = OpenNode;
                    CurNode.Tag = dkr;

                    //ﾉｰﾄﾞ表示
                    SonsMakeTrVw(CurNode, Seib, BEda, JEda);
                    projectTree.ExpandAll();
                }
                // The button is set to the close caption, and the search arguments are remembered
                // in lastSearchSeiban, savedSeiban and savedJEda; savedSeiban receives BEda.
                BtnTreeOpen.Text = cClose;
                lastSearchSeiban = Seib;
                savedSeiban = BEda;
                savedJEda = JEda;
            }
            catch (Exception f)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29304), f);
            }
        }

        private void OnTreeSearchClick(object sender, EventArgs e)
        {
            // An empty BEDA box is read as 0, while the JEDA box text is converted directly.
            StartMakeTrVw(EditTreeSeib.Text, TextExtensions.isNotNull(EditTreeBEda.Text) ? UiMessages.ConvI(EditTreeBEda.Text) : 0, UiMessages.ConvI(EditTreeJEda.Text));
        }

        /// <summary>
        /// This is a depth-first search for the node whose Tag matches MainData's SEIBAN, BEDA and
        /// JobBranch. It checks a node before its children, stops at the first hit and returns null
        /// when nothing matches.
        /// </summary>
        public TreeNode FindProjeNodeSons(TreeNode nd)
        {
            TreeNode result = null;
            if (((ProjectKey)nd.Tag).Code == MainData.Seiban && ((ProjectKey)nd.Tag).Eda2 == MainData.BEda && ((ProjectKey)nd.Tag).BEda == MainData.JobBranch)
            {
                result = nd;
            }
            else
            {
                foreach (TreeNode dw in nd.Nodes)
                {
                    result = FindProjeNodeSons(dw);
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            return result;
        }
        public TreeNode FindProjeNode(TreeView TrVw)
        {
            TreeNode ret = null;
            // It returns null when the view or its TopNode is missing or the view has no nodes.
            // Otherwise the search covers TopNode and its subtree.
            if (TextExtensions.isNull(TrVw) || TextExtensions.isNull(TrVw.TopNode) || TrVw.Nodes.Count <= 0)
            {
                return ret;
            }

            if (((ProjectKey)TrVw.TopNode.Tag).Code == MainData.Seiban && ((ProjectKey)TrVw.TopNode.Tag).Eda2 == MainData.BEda && ((ProjectKey)TrVw.TopNode.Tag).BEda == MainData.JobBranch)
            {
                ret = TrVw.TopNode;
            }
            else
            {
                foreach (TreeNode dw in TrVw.TopNode.Nodes)
                {
                    ret = FindProjeNodeSons(dw);
                    if (ret != null)
                    {
                        break;
                    }
                }
            }

            return ret;
        }

        private void OnProjectNodeSync(object sender, System.EventArgs e)
        {
            // The tree search boxes take MainData's SEIBAN and BEDA, and the JEDA box takes
            // GetMinJeda for them. The seiban boxes are filled only while BtnSeiban00 is
            // unchecked.
            EditTreeSeib.Text = MainData.Seiban;
            EditTreeBEda.Text = MainData.BEda+"";
            EditTreeJEda.Text = GetMinJeda(MainData.Seiban, MainData.BEda) + "";

            if (!BtnSeiban00.Checked)
            {
                CmbSeiban00.Text = MainData.Seiban;
                EditEda00.Text = MainData.BEda+"";
                EditJEda.Text = MainData.JobBranch+"";
            }
            if (BasePnlLeft.Width >= 0)
            {
                TreeNode dw = FindProjeNode(projectTree);
                if (TextExtensions.isNotNull(dw))
                {
                    // The matching node is selected, expanded, scrolled into view and focused, in
                    // that order.
                    projectTree.SelectedNode = dw;
                    projectTree.SelectedNode.Expand();
                    projectTree.SelectedNode.EnsureVisible();
                    projectTree.Select();
                }
            }
        }


        public void EdtSeibBtnSelectRecord_Click(object sender, System.EventArgs e)
        {
            // When the sub grid is active, the main tab is brought forward before the active
            // record's SEIBAN and BEDA are copied into the edit boxes.
            if (ActiveDh == SubDh) TabCntMain.SelectedTab = TabMain;
            EditSeiban._StrVal = ActiveDh.Database.Seiban;
            EditBEda._StrVal = UiMessages.ConvS(ActiveDh.Database.BEda, false);

        }
        /// <summary>
        /// TrVw検索（工番、部課、次部課）
        /// </summary>
        private void ReloadSelectedProject()
        {
            // An empty SEIBAN stops the reload. Empty BEDA or JEDA boxes are written back as "0"
            // before they are used.
            if (TextExtensions.isNull(EditTreeSeib.Text))
            {
                return;
            }
            if (TextExtensions.isNull(EditTreeBEda.Text))
            {
                EditTreeBEda.Text = "0";
            }
            if (TextExtensions.isNull(EditTreeJEda.Text))
            {
                EditTreeJEda.Text = "0";
            }
            // BtnV is clicked only when it is not already checked, so the reload always runs with
            // it checked.
            if (!this.BarNaviPnl.BtnV.Checked)
            {
                ClickInvoker.Click(this.BarNaviPnl.BtnV, true);
            }
            // ProjNaviDh is narrowed to the project itself through MakeProjStr. MainDh is narrowed
            // to its children: the same SEIBAN and BEDA, with NEXTEDA equal to the JEDA box.
            ProjNaviDh.GetSiboriData(SqlHelper.MakeProjStr(EditTreeSeib.Text, UiMessages.ConvI(EditTreeBEda.Text), UiMessages.ConvI(EditTreeJEda.Text), 0, ""));
            MainDh.GetSiboriData(" SEIBAN=" + SqlHelper.QuoteValue(EditTreeSeib.Text)
                      + " and BEDA=" + UiMessages.ConvI(EditTreeBEda.Text)
                      + " and NEXTEDA=" + UiMessages.ConvI(EditTreeJEda.Text)
                      + " and " + SqlHelper.NotEqOrNull("JEDA", "NEXTEDA"));
            if (projectTree.SelectedNode != null)
            {
                projectTree.SelectedNode.Expand();
            }

        }
        /// <summary>
        /// TrVwで選択したときのイベント
        /// </summary>
        private void OnTreeNodeSelected(object sender, TreeViewEventArgs e)
        {
            // Selecting the same node again is ignored, so the reload and grid positioning run
            // once per change.
            if (lastSelectedNode == e.Node)
                return;
            lastSelectedNode = e.Node;
            if (e.Node.Tag is ProjectKey)
            {
                 selectedData = (ProjectKey)e.Node.Tag;
                 // A keyboard or mouse selection copies the node's keys to the edit boxes, runs
                 // On_BtnKousei_Click, reloads unless SetProjNavi2 is on, and locates the row in
                 // MainDh's grid. Other selections only locate the row, and only when masterData
                 // has rows.
                 if (TextExtensions.In(e.Action, TreeViewAction.ByKeyboard, TreeViewAction.ByMouse))
                {
                    EditTreeSeib.Text = selectedData.Code;
                    EditTreeBEda.Text = selectedData.Eda2+"";
                    EditTreeJEda.Text = selectedData.BEda+"";
                    CmbSeiban00.Text = selectedData.Code;
                    EditTree00.Text = selectedData.Code;
                    EditEda00.Text = selectedData.Eda2+"";
                    EditJEda.Text = selectedData.BEda+"";
                    BtnSeiban00.Checked = true;
                    On_BtnKousei_Click(BtnSeiban00, null);

                    // With SetProjNavi2 on, the reload is left to OnNaviSettingChanged.
                    if (!SystemSettings.SetProjNavi2)
                    {
                        ReloadSelectedProject();    //●ProjNaviDh作成の時間がかかる.
                    }

                    MainDh.Grid.LocateSBJ(selectedData.Code, selectedData.Eda2, selectedData.BEda);
                }
                else if (masterData != null && masterData.Table.Rows.Count > 0)
                {
                    MainDh.Grid.LocateSBJ(selectedData.Code, selectedData.Eda2, selectedData.BEda);
                }
                
                // The remove item is taken out of the context menu when MainDh's current row has
                // one of these statuses, DOSEIBAN 2 and an empty PORDER. Otherwise it is inserted
                // at the top of the menu if it is absent.
                if (TextExtensions.isNotNull(MainDh.Database) && TextExtensions.In(MainDh.Database.PStatus, 1, 12, 10, 102, 11, 112, 13, 132, 55, 552, 6, 62, 7, 72, 77, 772, -7, -72, 8, 82, 88, 882, -8, -82, 9, 92)
                    && MainDh.Database.DoSeiban == 2 && TextExtensions.isNull(MainDh.Database.POrder)) {
                    if (projectTree.ContextMenuStrip.Items.Contains(removeItemMenu))
                    {
                        projectTree.ContextMenuStrip.Items.Remove(removeItemMenu);
                        return;
                    }
                }
                else if (!projectTree.ContextMenuStrip.Items.Contains(removeItemMenu))
                {
                    projectTree.ContextMenuStrip.Items.Insert(0, removeItemMenu);
                    return;
                }
            }
        }
        private void OnNaviSettingChanged(object sender, System.EventArgs e)
        {
            // The reload runs here only when SetProjNavi2 is set, matching the skip in
            // OnTreeNodeSelected.
            if (SystemSettings.SetProjNavi2)
            {
                ReloadSelectedProject();
            }
        

        }
        private void OnTreeTopNodeExpand(object sender, System.EventArgs e)
        {
            // If the top node has a nonzero NEXTEDA, its SEIBAN, BEDA and NEXTEDA go into the
            // search boxes and BtnTreeTenkai is clicked. The search then targets the branch the
            // top node points to; a zero NEXTEDA stops here.
            if (projectTree.TopNode != null && projectTree.TopNode.Tag is ProjectKey) {
                ProjectKey dr = (ProjectKey)projectTree.TopNode.Tag;
                if (dr.Status == 0) {
                    return;
                }
                EditTreeSeib.Text = dr.Code;
                EditTreeBEda.Text = dr.Eda2+"";
                EditTreeJEda.Text = dr.Status+"";
                ClickInvoker.Click(BtnTreeTenkai, true);
            }
        }
        private void ToggleTreeView(object sender, System.EventArgs e)
        {
            // The toggle compares the button caption with cOpen; StartMakeTrVw sets the caption to
            // cClose after each rebuild.
            if (BtnTreeOpen.Text == cOpen)
            {
                ClickInvoker.OpenTreeView(projectTree);
                BtnTreeOpen.Text = cClose;
        
            }
            else
            {
                ClickInvoker.CloseTreeView(projectTree);
                BtnTreeOpen.Text = cOpen;
        
            }
        }
        private void OnKoNaviButtonClick(object sender, System.EventArgs e)
        {

            // The sender picks one of three forms. The chosen form is opened, brought forward,
            // given an andWhere filter on DOSEIBAN, and linked back to BtnKoNavi on this form. The
            // last branch handles any other sender.
            if (sender == BtnKoTank)
            {
                ClickInvoker.FormShow(AllocationForm3.FormType, null, "", AppStartup.FileLib.fcSTank);
                AllocationForm3.Current.BringToFront();
                AllocationForm3.Current.andWhere = " h.DOSEIBAN=2 ";
                AllocationForm3.Current.SetLinkedBtn(BtnKoNavi, this, true);
            }
            else if (sender == BtnDirect)
            {
                ClickInvoker.FormShow(ApplyOrderForm.FormType, null, "", AppStartup.FileLib.fcSJika);
                ApplyOrderForm.Instance.BringToFront();
                ApplyOrderForm.Instance.andWhere = " h.DOSEIBAN=2 ";
                ApplyOrderForm.Instance.SetLinkedBtn(BtnKoNavi, this, true);
            }
            else
            {
                ClickInvoker.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                SItemForm.Instance.BringToFront();
                SItemForm.Instance.andWhere = " not h.DOSEIBAN=4 ";
                SItemForm.Instance.SetLinkedBtn(BtnKoNavi, this, true);
            }
        }

        public override void On_BtnSelectRecord_Click(object sender, System.EventArgs e)
        {
            // Without a record nothing happens, and the sub grid is skipped entirely.
            if (!ActiveData.ExistRecord)
            {
                return;
            }
            if (ActiveDh != SubDh)
            {
                // Selection is refused with a message when the seiban table has a non-null FDATE
                // for this SEIBAN and BEDA, or when KVOL is zero.
                if (TextExtensions.isNotNull(SqlHelper.GetStr("select FDATE from " + AppStartup.SeibTbl + " where  SEIBAN =" + SqlHelper.QuoteValue(ActiveData.Seiban) + " and BEDA =" + ActiveData.BEda + "" + " and " + SqlHelper.IsNotNull("FDATE", false))))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(35166));
                    return;
                }
                if (ActiveData.KeyVolume == decimal.Zero)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34114));
                    return;
                }
                base.On_BtnSelectRecord_Click(sender, e);
                // After the base handler, ActiveDh reloads the children of the selected row:
                // NEXTEDA equal to its JobBranch, RBAN 0, same SEIBAN and BEDA. Betumei prefixes
                // the NEXTEDA column.
                string SQL = " where " + ActiveDh.Betumei + "NEXTEDA = " + ActiveDh.Database.JobBranch + "" + " and RBAN=" + 0 + " and SEIBAN=" + SqlHelper.QuoteValue(ActiveData.Seiban) + " and BEDA=" + ActiveData.BEda;
                ActiveDh.GetData(ActiveDh.SelectOrgStr + ActiveDh.FromOrgStr + SQL);
            }

        }
        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            // A key used by the grid's current cell is left to the grid. The main button, sub
            // button, post key and Ctrl+Alt+P are checked next, and anything else goes to the base
            // handler.
            if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode)) return;
            if (e.KeyCode.In(SystemSettings.KeyMainBtn))
            {
                ClickInvoker.ClickV(mainButton, ref e);
                e.Handled = true;
            }
            else if (e.KeyCode.In(SystemSettings.KeySubBtn))
            {
                ClickInvoker.ClickV(subButton, ref e);
                e.Handled = true;
            }
                    else if (e.KeyCode.In(SystemSettings.KeyPost))
            {
                ClickInvoker.Click(this.BtnTouroku00, true);
            }
            else if (e.KeyCode == Keys.P && e.Alt && e.Control)
            {
                //オレオレ設定を初期化する
                MrpPlanner f = new MrpPlanner();
                // When Seik0Clear returns true, the grid state is reset, MainDh is reloaded and
                // all panels are closed. The key is marked handled either way.
                if (f.Seik0Clear(this))
                {
                    ClickInvoker.GridState(this.ActiveDh);
                    this.MainDh.GetSiboriData(true);
                    ClickInvoker.CloseAllPnl(this);
                }
                e.Handled = true;
                return;
            }
            else
            {                       //●常時処理をオーバーライド
                base.TX00_KeyDown(sender, e);
            }
        }
        /// <summary>
        /// This fills projdata as a new child of OyaProjRc from the master row ad: branch numbers,
        /// KVOL, dates, item flags, storage and DOSEIBAN. For item or head sources it also sets
        /// price, times and tax, and the result is stored in OrgRc.
        /// </summary>
        public void SetProjFromMaster(AlneNix.DataRowEditor ad, AlneNix.TProjRc OyaProjRc, AlneNix.ProjectTable projdata, bool NextEdaZeroItem = false)
        {
            AlneNix.TSectRc sectrc = new AlneNix.TSectRc();

            SqlHelper.GetSectRc(ad.Vendor, ref sectrc);
            string dBumo = ad.Bumo;
            // dBumo, possibly replaced for tank rows, is the department used below for the item
            // lookup, the date calculation and pricing.
            if (ad is AlneNix.TankTable || ad.tName == AppStartup.TankTbl)
            {
                if (TextExtensions.isNotNull(ad.Hokan))
                {
                    SqlHelper.GetBumoFromHokan(ad.Code, ad.Hokan, out dBumo);   //依頼部課は保管部課に置き換え
                }
            }
            //単位量で補正したリード日数・工Ｈ数・電算改訂文字ここで変更も
            AlneNix.TItemMemoryRc itemrc = new AlneNix.TItemMemoryRc();
            // Item rows supply their own memory record; any other source is read by CODE and
            // dBumo.
            if (ad is AlneNix.ItemTable bNF)
            {
                itemrc = bNF.AllMemory();
            }
            else
            {
                SqlHelper.GetItemRc(ad.Code, dBumo, ref itemrc);
            }

            projdata.Bumo = dBumo;
            projdata.Seiban = OyaProjRc.Seiban;
            projdata.BEda = OyaProjRc.BEda;
            // The new row's NEXTEDA points at the parent's JEDA, and its own JEDA comes from
            // GetMaxJEda1 for that SEIBAN and BEDA.
            projdata.NextEda = OyaProjRc.JEda;
            projdata.JobBranch = SqlHelper.GetMaxJEda1(OyaProjRc.Seiban, OyaProjRc.BEda);

            // A KVOL already set on projdata is kept; only zero is replaced by the parent's KVOL.
            if (projdata.KeyVolume == 0)
            {
                projdata.KeyVolume = OyaProjRc.KVol;
            }
            projdata.ProvisionalFlag = GetKahi();
            // projCalculator is created on first use if it does not exist yet.
            if (projCalculator == null)
            {
                projCalculator = new AlneNix.AllocationManager(SystemSettings);
            }
            // The dates are anchored on the parent's PDATE using the item's lead values.
            // NextEdaZeroItem is passed as the finished-product flag.
            projCalculator.SetYPNDate(dBumo, itemrc.Vendor, projdata.KeyVolume, OyaProjRc.PDate, itemrc.Lead, itemrc.Lead2, itemrc.ExpiryPeriod, itemrc.TaniKouki, itemrc.DRate, out string sYDate, out string sPDate, out string sNDate, NextEdaZeroItem);
            projdata.YDate = sYDate;
            projdata.PDate = sPDate;
            projdata.NDate = sNDate;
            // ※製番品？
            if (TextExtensions.In(itemrc.ProjOnly, 1, 3))
            {
                projdata.ItemKubu = 1;
            }
            else
            {
                projdata.ItemKubu = 0;
            }
            projdata.DesName = sectrc.DesName;
            if (TextExtensions.isNull(projdata.Hokan))
            {
                projdata.Hokan = itemrc.Hokan;     //部品リストから登録したときは｜ ※項番６用
            }
            // For item or head sources, DOSEIBAN is read by GetDoSeiban; otherwise it comes from
            // the item record.
            if (ad is AlneNix.ItemTable || TextExtensions.In(ad.tName, AppStartup.HeadTbl, AppStartup.ItemTbl))
            {
                projdata.DoSeiban = SqlHelper.GetDoSeiban(ad.Code);
            }
            else
            {
                projdata.DoSeiban = itemrc.DoSeiban;
            }

            if (ad is AlneNix.ItemTable || TextExtensions.In(ad.tName, AppStartup.HeadTbl, AppStartup.ItemTbl))
            {
                if (closer == null)
                {
                    closer = new AlneNix.SlipProcessor(SystemSettings);
                }
                TSlipRc sfrc = new TSlipRc();
                sfrc.Code = ad.Code;
                sfrc.KBan = 0;
                sfrc.Bumo = dBumo;
                sfrc.Hokan = itemrc.Hokan;
                sfrc.NDate = sNDate;
                sfrc.YDate = Today19S;
                sfrc.KVol = OyaProjRc.KVol;
                // TankaH chooses the vendor used for the price lookup: 0 gives empty, 2 gives the
                // item vendor and 3 gives the next department. Any other value leaves Vendor
                // unassigned.
                if (itemrc.TankaH == 0)
                {
                    sfrc.Vendor = "";
                }            //標準単価使う
                else if (itemrc.TankaH == 2)
                {
                    sfrc.Vendor = itemrc.Vendor;
                }           //外注単価使う
                else if (itemrc.TankaH == 3)
                {
                    sfrc.Vendor = itemrc.NextBumo;
                }         //次部課単価使う
                // ReadJikaTank fills price, times and vendor by reference, and tax is computed
                // afterwards from the complete record.
                closer.ReadJikaTank(sectrc.Gku, ref sfrc, true);
                projdata.Price = sfrc.Price;
                projdata.DTime = sfrc.DTime;
                projdata.STime = sfrc.STime;
                projdata.Vendor = sfrc.Vendor;
                projdata.Tax = projCalculator.GetTaxForProj(projdata.All);
            }
            //取り消しデータ
            OrgRc = projdata.All;       //新規 
        }

        /// <summary>
        /// Key fields, KVOL and kahi come from the parent. BUMO, vendor, storage and dates are
        /// filled only where empty: from the parent when the matching SetSame setting is on and the
        /// parent has a value, otherwise from system defaults.
        /// </summary>
        public void SetProjData(ref AlneNix.DataRowEditor pd, AlneNix.TProjRc OyaProjRc)
        {
            pd.Seiban = OyaProjRc.Seiban;
            pd.BEda = OyaProjRc.BEda;
            pd.NextEda = OyaProjRc.NextEda;
            pd.ItemKubu = OyaProjRc.ItemKubu;

            if (SystemSettings.SetSameKVol && OyaProjRc.KVol != decimal.Zero)
            {
                pd.KeyVolume = OyaProjRc.KVol;
            }
            else
            {
                pd.KeyVolume = OyaProjRc.KVol;
            }
            pd.ProvisionalFlag = GetKahi();
            if (TextExtensions.isNullBumo(pd.Bumo))
            {
                if (SystemSettings.SetSameBumo && TextExtensions.isNotNullBumo(OyaProjRc.Bumo))
                {
                    pd.Bumo = OyaProjRc.Bumo;
                    pd.BumoName = SqlHelper.GetBumoName(OyaProjRc.Bumo);
                }
                else
                {
                    pd.Bumo = SystemSettings.DefProjBumo;
                }
            }
            if (TextExtensions.isNullBumo(pd.Vendor))
            {
                if (SystemSettings.SetSameVendor && TextExtensions.isNotNullBumo(OyaProjRc.Vendor))
                {
                    pd.Vendor = OyaProjRc.Vendor;
                }
                else
                {
                    pd.Vendor = SystemSettings.DefProjVendor;
                }

            }
            if (TextExtensions.isNullBumo(pd.Hokan))
            {
                if (SystemSettings.SetSameHokan && TextExtensions.isNotNullBumo(OyaProjRc.Hokan))
                {
                    pd.Hokan = OyaProjRc.Hokan;
                    AlneNix.TSectRc sectrc = new AlneNix.TSectRc();
                    if (SqlHelper.GetSectRc(pd.Hokan, ref sectrc, SystemSettings.HokanCheck))
                    {
                        pd.HokanName = sectrc.BName;
                    }
                }
                else
                {
                    pd.Hokan = SystemSettings.DefProjHokan;
                }
            }

            // The dates are filled only while NDATE is empty. With SetSameDate and a parent NDATE,
            // all the parent dates are copied; otherwise, if the parent has a PDATE, they are
            // calculated from default lead and kouki, and YDATE is set to today.
            if (TextExtensions.isNull(pd.NDate))
            {   //NDATEが入力されているときは、バルクの同日を使う 
                if (SystemSettings.SetSameDate && TextExtensions.isNotNull(OyaProjRc.NDate))
                {
                    pd.YDate = OyaProjRc.YDate;
                    pd.DisplayRounding = defaultDKaku;
                    pd.PDate = OyaProjRc.PDate;
                    pd.NDate = OyaProjRc.NDate;
                }
                else if (TextExtensions.isNotNull(OyaProjRc.PDate))
                {
                    string dpdate;
                    string dndate;
                    string dydate;
                    projCalculator.SetYPNDate(pd.Bumo, pd.Vendor, pd.KeyVolume, OyaProjRc.PDate, SystemSettings.DefProjLead, decimal.Zero, SystemSettings.DefProjKouki, decimal.Zero, decimal.Zero, out dydate, out dpdate, out dndate, false);
                    pd.YDate = AlneNix.AppGlobals.Today19S;
                    pd.PDate = dpdate;
                    pd.NDate = dndate;
                }
                // When both NDATE and YDATE exist, DisplayRounding is recomputed by IdouNissuu
                // from NDATE and today on BUMO's calendar number, then passed through Large
                // together with 1.
                if (TextExtensions.isNotNull(pd.NDate) && TextExtensions.isNotNull(pd.YDate))
                    {
                        int nNoOffsetNankachi = SqlHelper.GetCaleNo(pd.Bumo);
                        pd.DisplayRounding = UiMessages.Large(1, UiMessages.IdouNissuu(pd.NDate, AlneNix.AppGlobals.Today19S, nNoOffsetNankachi));
                    }
            }
            pd.ItemKubu = OyaProjRc.ItemKubu;
            // The input date is stamped with today on the filled row.
            SqlHelper.SetTodayInputDate(pd, false);
        }

        public override void Dh_Add_Click(object sender, EventArgs e)
        {
            // Adds for any grid other than MainDh go to the base handler. A null sender, or MainDh
            // itself, goes to On_BtnAdd_Click.
            if (TextExtensions.isNotNull(sender) && GetDh(sender) != MainDh)
            {
                base.Dh_Add_Click(sender, e);
            }
            else
            {
                On_BtnAdd_Click(sender, e);
            }
        }
    }
}

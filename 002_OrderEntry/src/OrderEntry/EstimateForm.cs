/*
 * A cost-entry form built on DataEntryForm for the RBAN=0 rows of the project table. It lets MTIME
 * and MPRICE be edited in the main grid and writes each edited row back with its own UPDATE, which
 * also recomputes MGAKU. The DPnlMitu panel holds two batch tools that recompute or scale costs,
 * either for the selected rows or for a typed SEIBAN/BEDA, inside one transaction. Printing
 * filters the grid by the toolbar SEIBAN, copies the rows and walks the NEXTEDA/JEDA tree
 * recursively through WriteBranch and WriteSubTotalLine into a CSV, then adds grand-total lines.
 * Each_Load must run first because it creates the toolbar controls that every later handler uses.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using AlneNix;

    /// <summary>
    /// 見積書作成《明細》フォーム。
    /// </summary>
    public class EstimateForm : DataEntryForm
    {
        public static EstimateForm Instance;
        #region 実行ﾓｼﾞｭｰﾙ処理
        /// <summary>
        /// EstimateForm クラスのインスタンスを初期化します。
        /// </summary>
        public EstimateForm() : base()
        {
            //■Ｆビルにて定義／フォーム画面作成で初期化していた項目
            FrmCnt.UseMainMei = true;
            // The FrmCnt switches are all set before InitializeComponent runs. They turn on the
            // sub data area, tab control, tree view and action bar, and turn off the left and
            // right panels, UseBtnKousei and the design-name bar.
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBtnKousei = false;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseBarDesName = false;
            //【Ｆビルにて自動作成箇所】　以下、プログラマ修正箇所
            this.InitializeComponent();
            //ビジネスロジックはこの宣言部分が必須！
            this.FrmLib = new DefaultHandler();
            this.Lib = this.FrmLib;

        }

        /// <summary>
        /// 見積書作成《明細》の実行処理
        /// </summary>
        public DefaultHandler FrmLib;
        /// <summary>
        /// MTIMEの選択肢
        /// </summary>
        public EditDbControl EditMTime = new EditDbControl();
        /// <summary>
        /// MPRICEの選択肢
        /// </summary>
        public EditDbControl EditMPrice = new EditDbControl();

        /// <summary>
        /// 最初に一度だけ動く処理
        /// </summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

            // The EditDbControl objects made by the field initializers are disposed here because
            // the next lines replace them with the editors that MainDh already owns.
            this.EditMTime.Dispose();
            this.EditMPrice.Dispose();

            // FindEditDb can return null, so every later use of EditMTime or EditMPrice, here and
            // in Grid_RowEnter, checks for null first.
            this.EditMTime = this.MainDh.FindEditDb("MTIME", true);
            this.EditMPrice = this.MainDh.FindEditDb("MPRICE", true);

            // Both editors start out editable. Grid_RowEnter locks them again whenever the current
            // row has JEDA 9999.
            if (this.EditMTime != null)
                this.EditMTime._ReadOnly = false;
            if (this.EditMPrice != null)
                this.EditMPrice._ReadOnly = false;
            // The RowEnter handler keeps the editors, the grid row's ReadOnly flag and the
            // DPnlMitu target boxes in step with the current row.
            this.MainDh.Grid.RowEnter += Grid_RowEnter;

            // The Cancel button is removed. The Add and Touroku buttons keep their places but get
            // new captions and hints: Add toggles DPnlMitu (On_BtnAdd_Click) and Touroku prints
            // (On_BtnTouroku_Click).
            this.BarDousa.Items.Remove(this.BtnCancel00);
            this.BtnAdd00.Text = MessageTranslator.TransMsg(36068);
            this.SetHint(this.BtnAdd00, MessageTranslator.TransMsg(36069));
            this.BtnTouroku00.Text = MessageTranslator.TransMsg(1936);
            this.SetHint(this.BtnTouroku00, MessageTranslator.TransMsg(36070));

            // The toolbar SEIBAN combo and branch box exist only from this point on. Each_Shown,
            // FilterBySeiban's callers, printing and TX00_FormClosing all rely on Each_Load having
            // created them. They are sized to match the inherited CmbSeiban00 and EditEda00.
            this.CmbSeibanMitu = new TToolStripComboBox();
            this.EdtEdaMitu = new TToolStripTextBox();
            this.CmbSeibanMitu.Size = this.CmbSeiban00.Size;
            this.EdtEdaMitu.Size = this.EditEda00.Size;
            this.SetHint(this.CmbSeibanMitu, MessageTranslator.TransMsg(36071));
            this.SetHint(this.EdtEdaMitu, MessageTranslator.TransMsg(36072));
            this.SetHint(this.EdtTaisyouBEda, MessageTranslator.TransMsg(36073));

            ToolStripLabel Lbl = new ToolStripLabel();
            Lbl.Text = MessageTranslator.TransMsg(36074);
            Lbl.ForeColor = AppGlobals.BGray7;

            this.BarDousa.Items.Add(Lbl);
            this.BarDousa.Items.Add(this.CmbSeibanMitu);
            this.BarDousa.Items.Add(this.EdtEdaMitu);

            // Pressing Enter in either toolbar box filters the grid, and so does choosing an item
            // in the combo. The two batch buttons work on the selection, from which
            // Grid_SelectionChanged removes the 9999 rows.
            this.BtnDefaultMituSet.Click += new EventHandler(BtnDefaultMituSet_Click);
            this.BtnAdjustTank.Click += new EventHandler(BtnAdjustTank_Click);
            this.MainDh.Grid.SelectionChanged += new EventHandler(Grid_SelectionChanged);
            this.CmbSeibanMitu.SelectedIndexChanged += new EventHandler(CmbSeibanMitu_SelectedIndexChanged);
            this.CmbSeibanMitu.KeyPress += new KeyPressEventHandler(SeibanMitu_KeyPress);
            this.EdtEdaMitu.KeyPress += new KeyPressEventHandler(SeibanMitu_KeyPress);
            this.DPnlMitu.VisibleChanged += DPnlMitu_VisibleChanged;

            // MTIME and MPRICE get their own read-only and colour settings. Clearing ReadOnlyGrid
            // and ReadOnlyMei then leaves both the grid and the detail area open for input.
            this.MainDh.SetReadOnly(true, false, true, false, "MTIME");
            this.MainDh.SetColor(true, true, "MTIME");

            this.MainDh.SetReadOnly(true, false, true, false, "MPRICE");
            this.MainDh.SetColor(true, true, "MPRICE");

            this.MainDh.ReadOnlyGrid = false;
            this.MainDh.ReadOnlyMei = false;
        }

        /// <summary>
        /// 開いて来たら直ぐに動く処理
        /// </summary>
        public override void Each_Shown(System.Object sender, System.EventArgs e)
        {
            // The SEIBAN list is rebuilt each time the form is shown. Both texts are cleared so
            // that no toolbar filter is in force until the user picks one.
            this.CmbSeibanMitu.Items.Clear();
            this.SetCmbSeiban(this.CmbSeibanMitu, 20, 1, false);
            this.CmbSeibanMitu.Text = "";
            this.EdtEdaMitu.Text = "";
        }

        private void DPnlMitu_VisibleChanged(System.Object sender, EventArgs e)
        {
            // The header text is set again every time the panel becomes visible, replacing the
            // text the designer code gave it.
            if (this.DPnlMitu.Visible) this.DPnlMitu._HeaderText = MessageTranslator.TransMsg(36075);
        }

        private void SeibanMitu_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only the Enter key ('\r') applies the filter. Other keys just edit the text.
            if (e.KeyChar == '\r')
            {
                this.FilterBySeiban(this.CmbSeibanMitu.Text, this.EdtEdaMitu.Text);
            }
        }

        private void CmbSeibanMitu_SelectedIndexChanged(System.Object sender, EventArgs e)
        {
            // Picking a combo item filters right away, using whatever is currently typed in the
            // branch box.
            this.FilterBySeiban(this.CmbSeibanMitu.Text, this.EdtEdaMitu.Text);
        }

        private void FilterBySeiban(string seiban, string eda)
        {
            // With an empty SEIBAN, WhereActStr goes back to WhereOrgStr even if a branch is
            // typed. With both values, the SEIBAN test and the AndPlus-joined BEDA test are
            // wrapped in one pair of parentheses so that BetweenAnd adds them to the original
            // condition as a single term.
            if (seiban.isNotNull())
            {
                string ActiveWhere = "";
                if (eda.isNotNull()) ActiveWhere = "(SEIBAN=" + this.SqlHelper.QuoteValue(seiban) + this.SqlHelper.AndPlus("BEDA=" + this.SqlHelper.QuoteValue(eda)) + ")";
                else ActiveWhere = "SEIBAN=" + this.SqlHelper.QuoteValue(seiban);
                this.ActiveDh.WhereActStr = this.SqlHelper.BetweenAnd(this.ActiveDh.WhereOrgStr, ActiveWhere);
            }
            else
            {
                this.ActiveDh.WhereActStr = this.ActiveDh.WhereOrgStr;
            }
            // ActiveDh is reloaded with its current select, from and order-by parts and only the
            // new WHERE text. Printing depends on this reload to narrow MainData before it checks
            // ExistRecord.
            this.ActiveDh.GetData(this.ActiveDh.SelectActStr, this.ActiveDh.FromActStr, this.ActiveDh.WhereActStr, this.ActiveDh.OrderByActStr, true);
        }

        private void Grid_SelectionChanged(System.Object sender, System.EventArgs e)
        {
            // Rows whose JEDA is 9999 are deselected as soon as they are picked, so the selection
            // that the batch tools read never includes them.
            foreach (DataGridViewRow item in this.MainDh.Grid.SelectedRows)
            {
                if (item.Cells["JEDA"].Value.ConvI() == 9999)
                    item.Selected = false;
            }
        }

        /// <summary>
        /// Selected rows take priority. The typed SEIBAN, with an optional BEDA, is used only when
        /// nothing is selected, and the click stops with a message when both are empty. Each
        /// checkbox forces its value to be recomputed; when a box is unchecked, ApplyDefaultCost
        /// only fills that value where it is zero.
        /// </summary>
        private void BtnDefaultMituSet_Click(System.Object sender, EventArgs e)
        {
            string TargetSeiban = this.EdtTaishouSeiban.Text;
            string TargetBEda = this.EdtTaisyouBEda.Text;
            bool f_ApplyMPrice = this.cbxMPriceZeroHanei.Checked;
            bool f_ApplyMTime = this.cbxMTimeZeroHanei.Checked;
            bool f_ApplyAccept = false;

            try
            {
                List<int> rowNum = this.MainDh.SelectedList(0, false, "");
                if (rowNum.Count == 0 && TargetSeiban.isNull())
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36076));
                    return;
                }
                // The transaction is opened before the confirmation dialog. If the user declines,
                // EndTrans still closes it with nothing written, the grid is still reloaded, and
                // the completion message is shown only when f_ApplyAccept was set.
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(36075), true);
                if (rowNum.Count > 0)
                {

                    if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(36077)))
                    {
                        f_ApplyAccept = true;
                        for (int c = 0; c < rowNum.Count; c++)
                        {
                            // Moving CurrentIndex makes MainData return that row's Seiban, BEda
                            // and JobBranch. Each selected row then gets its own ApplyDefaultCost
                            // run, narrowed down to its JEDA.
                            this.MainData.CurrentIndex = rowNum[c];
                            ApplyDefaultCost(this.MainData.Seiban, this.MainData.BEda.ToString(), this.MainData.JobBranch.ToString(), f_ApplyMTime, f_ApplyMPrice);
                        }
                    }
                }
                else
                {
                    if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(36078) + "\r\n"
                        + MessageTranslator.TransMsg(2312) + TargetSeiban + MessageTranslator.TransMsg(36079) + TargetBEda))
                    {
                        f_ApplyAccept = true;
                        // An empty JEDA argument adds no JEDA condition, so every RBAN=0 row under
                        // the SEIBAN, and under the BEDA if one was typed, is recomputed.
                        ApplyDefaultCost(TargetSeiban, TargetBEda, "", f_ApplyMTime, f_ApplyMPrice);
                    }
                }

                // The commit comes before GetData so that the reloaded grid shows the recalculated
                // MTIME, MPRICE and MGAKU.
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(36075));
                this.MainDh.GetData();

                if (f_ApplyAccept)
                {
                    AppStartup.Ui.MsgEnd(null);
                }
            }
            catch
            {
                // Any exception thrown after BeginTrans, including one from a dialog or from
                // GetData, rolls back everything written in this batch.
                this.SqlHelper.RBTrans(MessageTranslator.TransMsg(36075));
            }
        }

        /// <summary>
        /// BEDA is compared as a quoted value and JEDA is put in unquoted. Both conditions are
        /// appended with AndPlus after the fixed "SEIBAN=... and RBAN=0" test.
        /// </summary>
        private void ApplyDefaultCost(string TargetSeiban, string TargetBEda, string TargetJEda, bool f_ApplyMTime, bool f_ApplyMPrice)
        {
            string WhereClous = "";
            if (TargetBEda.isNotNull()) WhereClous = this.SqlHelper.AndPlus("BEDA=" + this.SqlHelper.QuoteValue(TargetBEda));
            if (TargetJEda.isNotNull()) WhereClous += this.SqlHelper.AndPlus("JEDA=" + TargetJEda);

            ProjectTable Dh = new ProjectTable();
            if (Dh.GetSQL("select SEIBAN,BEDA,JEDA,RBAN,MTIME,MPRICE,MGAKU,"
                + "DTIME,STIME,KVOL,PRICE,VENDOR "
                + "from " + (AppStartup.ProjTbl) + " where"
                + " SEIBAN=" + (this.SqlHelper.QuoteValue(TargetSeiban))
                + " and RBAN=0 " + WhereClous))
            {
                // The do-while runs only after GetSQL has returned true, and it handles the
                // current row before calling Next. Every change is held in Dh until the single
                // Post(true) after the loop.
                do
                {
                    //作業時間を原価に反映
                    if (f_ApplyMTime || Dh.MTime == 0)
                        Dh.MTime = (Dh.DTime + Dh.STime * Dh.KeyVolume).Waru0(Dh.KeyVolume);

                    //材料費を原価に反映
                    if (f_ApplyMPrice || Dh.MPrice == 0)
                        Dh.MPrice = Dh.Price;

                    // DMTime stays 0 when MTIME is 0 or when no SectionTable row has BUMO equal to
                    // the row's VENDOR. MGAKU is then just MPRICE times KVOL. Example: MTIME 1,
                    // RATE 3000, MPRICE 500, KVOL 4 gives (3000 + 500) × 4 = 14000.
                    decimal DMTime = 0;
                    if (Dh.MTime != 0)
                    {
                        //レート
                        SectionTable Dh_R = new SectionTable();
                        if (Dh_R.GetSQL("select RATE from " + (AppStartup.SectTbl)
                            + " where BUMO=" + (this.SqlHelper.QuoteValue(Dh.Vendor))
                            , false))
                        {
                            // MTIME itself is worked out above as (DTIME + STIME ×
                            // KVOL).Waru0(KVOL). Example: DTIME 2, STIME 0.5 and KVOL 4 give 4,
                            // which is then passed to Waru0 with 4.
                            DMTime = Dh.MTime * Dh_R.Rate;
                        }
                    }

                    //原価の設定値を集計
                    Dh.MiscAmount = (DMTime + Dh.MPrice) * Dh.KeyVolume;
                } while (Dh.Next());
                // Post(true) writes back every row changed in the loop. When the query finds no
                // rows, nothing is posted.
                Dh.Post(true);
            }
        }

        /// <summary>
        /// cbxNotSetZero is checked by default, and its value is inverted. When it is checked,
        /// f_NotSetZero is false and AdjustUnitCost refuses to write a product of zero.
        /// </summary>
        private void BtnAdjustTank_Click(System.Object sender, EventArgs e)
        {
            string TargetSeiban = this.EdtTaishouSeiban.Text;
            string TargetBEda = this.EdtTaisyouBEda.Text;
            bool f_NotSetZero = !this.cbxNotSetZero.Checked;
            bool f_ApplyAccept = false;

            System.Collections.Generic.List<int> rowNum = this.MainDh.SelectedList(0, false, "");
            if (rowNum.Count == 0 && TargetSeiban.isNull())
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36076));
                return;
            }

            //数量チェック
            decimal dTank;
            decimal dTankRitu;
            // The input is read as a percentage: "110" gives a ratio of 1.10. Text that cannot be
            // parsed ends the click before any transaction is opened.
            if (decimal.TryParse(this.EdtTankTyousei.Text, out dTank))
                dTankRitu = (dTank / 100M);
            else
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36080));
                return;
            }

            try
            {
                // This follows the same transaction, confirmation and reload pattern as
                // BtnDefaultMituSet_Click, including committing an empty transaction when the user
                // declines.
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(36075), true);
                if (rowNum.Count > 0)
                {
                    if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(36081)))
                    {
                        f_ApplyAccept = true;
                        for (int c = 0; c < rowNum.Count; c++)
                        {
                            this.MainData.CurrentIndex = rowNum[c];
                            // Each selected row is scaled on its own, narrowed down to its JEDA,
                            // with the same ratio and zero rule.
                            AdjustUnitCost(this.MainData.Seiban, this.MainData.BEda.ToString(), this.MainData.JobBranch.ToString(), dTankRitu, f_NotSetZero);
                        }
                    }
                }
                else
                {
                    if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(36082)))
                    {
                        f_ApplyAccept = true;
                        AdjustUnitCost(TargetSeiban, TargetBEda, "", dTankRitu, f_NotSetZero);
                    }
                }

                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(36075));
                this.MainDh.GetData();

                if (f_ApplyAccept)
                {
                    AppStartup.Ui.MsgEnd(null);
                }
            }
            catch
            {
                this.SqlHelper.RBTrans(MessageTranslator.TransMsg(36075));
            }

        }

        /// <summary>
        /// MTIME and MPRICE are each multiplied by dRitu. A product of zero is written only when
        /// f_NotSetZero is true. Example: at 0% with the box checked, both values stay as they
        /// were; with the box unchecked, both become 0. At 110%, an MTIME of 2 becomes 2.2.
        /// </summary>
        private void AdjustUnitCost(string TargetSeiban, string TargetBEda, string TargetJEda, decimal dRitu, bool f_NotSetZero)
        {
            string WhereClous = "";
            if (TargetBEda.isNotNull()) WhereClous = this.SqlHelper.AndPlus("BEDA=" + this.SqlHelper.QuoteValue(TargetBEda));
            if (TargetJEda.isNotNull()) WhereClous += this.SqlHelper.AndPlus("JEDA=" + TargetJEda);

            ProjectTable Dh = new ProjectTable();
            if (Dh.GetSQL("select SEIBAN,BEDA,JEDA,RBAN,MTIME,MPRICE,MGAKU,"
                + "DTIME,STIME,KVOL,PRICE,VENDOR,INPUTDATE,INPUTUSER "
                + "from " + (AppStartup.ProjTbl) + " where"
                + " SEIBAN=" + (this.SqlHelper.QuoteValue(TargetSeiban))
                + " and RBAN=0 " + WhereClous))
            {
                do
                {
                    //レートの置き換え
                    decimal NowMTime = Dh.MTime * dRitu;
                    decimal NowMPrice = Dh.MPrice * dRitu;
                    if (f_NotSetZero || NowMTime != 0)
                        Dh.MTime = NowMTime;
                    if (f_NotSetZero || NowMPrice != 0)
                        Dh.MPrice = NowMPrice;

                    // After scaling, MGAKU is recomputed with the same rate lookup and (MTIME ×
                    // RATE + MPRICE) × KVOL formula that ApplyDefaultCost uses, so the two tools
                    // leave MGAKU consistent with each other.
                    decimal DMTime = 0;
                    if (Dh.MTime != 0)
                    {
                        //レート
                        SectionTable Dh_R = new SectionTable();
                        if (Dh_R.GetSQL("select RATE from " + (AppStartup.SectTbl)
                            + " where BUMO=" + (this.SqlHelper.QuoteValue(Dh.Vendor))
                            , false))
                        {
                            DMTime = Dh.MTime * Dh_R.Rate;
                        }
                    }

                    //原価の設定値を集計
                    Dh.MiscAmount = (DMTime + Dh.MPrice) * Dh.KeyVolume;
                } while (Dh.Next());
                // All scaled rows are written at once after the loop, inside the caller's
                // transaction.
                Dh.Post(true);
            }
        }

        /// <summary>
        /// ポインタが移動したら動く処理
        /// </summary>
        private void Grid_RowEnter(System.Object sender, DataGridViewCellEventArgs e)
        {
            // The lock state is read from MainDh.Database's current row. A JEDA of 9999 locks both
            // editors and that grid row, and any other JEDA unlocks them.
            bool ReadOnly = false;
            if (this.MainDh.Database.JobBranch == 9999) ReadOnly = true;
            if (this.EditMTime != null)
                this.EditMTime._ReadOnly = ReadOnly;
            if (this.EditMPrice != null)
                this.EditMPrice._ReadOnly = ReadOnly;
            this.MainDh.Grid.Rows[this.MainDh.Database.CurrentIndex].ReadOnly = ReadOnly;

            // SEIBAN is always copied into the panel's target box. BEDA is copied only for rows
            // other than 9999, so entering a 9999 row leaves the previous BEDA text in place.
            this.EdtTaishouSeiban.Text = this.MainDh.Database.Seiban;
            if (this.MainDh.Database.JobBranch != 9999)
                this.EdtTaisyouBEda.Text = this.MainDh.Database.BEda.ToString();
        }

        /// <summary>
        /// 更新確認メッセージを表示して、一行更新を行う前の処理。
        /// </summary>
        /// <param name="Dh">処理対象データベース</param>
        /// <param name="NewRecord">行が新規に挿入されたらTrue</param>
        /// <param name="koushinMode">各行の更新時に使用するメソッド種類（ExeQueryまたはExeDelete）を指定する</param>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // The base check runs first. The row is then written with a direct UPDATE, and MGAKU
            // is computed in SQL by a subquery: ((MTIME × RATE) + MPRICE) × KVOL, taking RATE from
            // the section row whose BUMO matches the row's VENDOR.
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);

            string Seiban = Dh.Database.Seiban;
            string JEda = Dh.Database.JobBranch.ToString();
            string BEda = Dh.Database.BEda.ToString();
            string MTime = Dh.Database.MTime.ToString();
            string MPrice = Dh.Database.MPrice.ToString();
            string KVol = Dh.Database.KeyVolume.ToString();
            string MGaku = "(select ((" + MTime + " * RATE) + " + MPrice + ") * " + KVol + " as MGAKU"
                + " from " + AppStartup.SectTbl + " where BUMO=" + this.SqlHelper.QuoteValue(Dh.Database.Vendor) + ")";
            // An empty SEIBAN, or a JEDA or BEDA of 9999, skips the UPDATE. When no BUMO matches,
            // the scalar subquery returns no row, and SQL then stores NULL in MGAKU.
            if (Seiban.isNotNull() && JEda != "9999" && BEda != "9999")
            {
                this.SqlHelper.ExeSQL("update " + AppStartup.ProjTbl
                    + " set MTIME=" + Dh.Database.MTime.ToString()
                    + ",MPRICE=" + Dh.Database.MPrice.ToString()
                    + ",MGAKU=" + MGaku
                    + this.SqlHelper.SetInputDate(false)
                    + " where SEIBAN=" + this.SqlHelper.QuoteValue(Seiban)
                    + " and BEDA=" + BEda
                    + " and JEDA=" + JEda
                    + " and RBAN=0");
            }

            // Skip is set for every row, written or not, so the base class never runs its own
            // update for this form's rows.
            koushinMode = AppGlobals.TKoushinMode.Skip;
        }

        /// <summary>
        /// 追加ボタンの動き
        /// </summary>
        public override void On_BtnAdd_Click(System.Object sender, System.EventArgs e)
        {
            // Each press toggles the panel. SEIBAN is pre-filled only when the panel is being
            // opened and a current row exists.
            this.DPnlMitu.Visible = !this.DPnlMitu.Visible;
            if (this.DPnlMitu.Visible && this.MainDh.Database.CurrentExist())
            {
                this.EdtTaishouSeiban.Text = this.MainDh.Database.Seiban;
            }
        }

        /// <summary>印刷前の加工</summary>
        private void PreparePrintData(DataRowEditor printDh, int mituNo)
        {
            try
            {
                // DESNAME is dropped and added again, so every row of the copy gets the same
                // value: MITU1 or MITU2, depending on the choice made in the print dialog.
                if (printDh.FieldExist("DESNAME")) printDh.Table.Columns.Remove("DESNAME");
                printDh.Table.Columns.Add("DESNAME");
                printDh.Table.Columns["DESNAME"].ColumnName = "DESNAME";
                foreach (DataRow row in printDh.Table.Rows)
                {
                    row["DESNAME"] = "MITU" + mituNo.ToString();
                }

                // Folding runs after DESNAME is set, so the MTIME column may be removed before
                // WritePrintCsv writes its header.
                FoldWorkCostIntoPrice(printDh);
            }
            catch
            {
                printDh = null;
            }
        }

        /// <summary>
        /// 印刷前の加工②
        /// </summary>
        private void FoldWorkCostIntoPrice(DataRowEditor printDh)
        {
            // When PrintMTime is on, rows keep MTIME unchanged. Otherwise each row's MTIME is
            // converted into MPRICE, and the MTIME column is then removed from the table.
            if (this.SystemSettings.PrintMTime)
                return;

            decimal PrintMTime;
            SectionTable TargetSectDh = new SectionTable();
            printDh.First();
            // Example: MTIME 2, RATE 3000 and KVOL 4 give 6000, which Waru0 combines with 4 before
            // the result is added to MPRICE. A row with no VENDOR, or with no matching section
            // row, has its MTIME set to 0 and nothing added.
            do
            {
                PrintMTime = printDh.MTime;
                printDh.MTime = 0;

                if (!printDh.Vendor.isNull())
                {
                    if (TargetSectDh.GetSQL("select RATE from " + AppStartup.SectTbl
                        + " s where s.BUMO=" + this.SqlHelper.QuoteValue(printDh.Vendor), false))
                    {
                        printDh.MPrice = printDh.MPrice + (PrintMTime * TargetSectDh.Rate).Waru0(printDh.KeyVolume);
                    }
                }

            } while (printDh.Next());

            // The column is removed after the loop. This is why WriteBranch checks
            // FieldExist("MTIME") before reading MTIME from rows folded here.
            if (printDh.FieldExist("MTIME")) printDh.Table.Columns.Remove("MTIME");

        }
        /// <summary>
        /// 閉じる前の処理 これは各社の業務に合わせてこのメソッドを再実装してください。
        /// </summary>
        public override void TX00_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only the KeyPress hook on the branch box is removed here before the base closing
            // logic runs.
            this.EdtEdaMitu.KeyPress -= SeibanMitu_KeyPress;
            base.TX00_FormClosing(sender, e);
        }

        /// <summary>
        /// 印刷ボタンを処理。
        /// </summary>
        public override void On_BtnTouroku_Click(System.Object sender, System.EventArgs e)
        {
            //固有エラー対応
            if (this.ActiveDh.Database.Err_Have)
            {
                // When the active data has an error, printing stops either way. Confirming the
                // dialog also cancels the pending edit.
                if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(40057) + "\r\n" + MessageTranslator.TransMsg(30018) + this.ActiveDh.Database.Err_Naiyou))
                {
                    this.ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }
            if (!this.Validate()) return;
            // A SEIBAN must be chosen in the toolbar combo, because the print data is always the
            // grid filtered by it.
            if (this.CmbSeibanMitu.Text.Trim().isNull())
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36076));
                return;
            }
            // The filter is reapplied here so the print matches the toolbar values even if the
            // user never pressed Enter.
            this.FilterBySeiban(this.CmbSeibanMitu.Text, this.EdtEdaMitu.Text);
            if (!this.MainData.ExistRecord)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30850));
                return;
            }

            //選択解除/印刷前の加工①
            this.MainDh.Grid.ClearSelection();
            DataRowEditor pDh = new DataRowEditor();
            // DbFilter returning null ends printing. The table is copied so that removing columns
            // later changes the copy and not the grid's table.
            DataRowEditor pDbDh = ClickInvoker.DbFilter(this.MainDh, MessageTranslator.TransMsg(1936), true);
            if (pDbDh == null)
                return;
            pDh.Table = pDbDh.Table.Copy();
            pDh.tName = AppStartup.MituTbl;
            AppStartup.Transactions.InitializeKanzan(pDh, false);

            TResultRc[] rca;

            // Any button other than Jikkou ends printing. rca[0] holds the radio choice and rca[1]
            // the checkbox.
            if (AppStartup.Ui.InputQuery(
                MessageTranslator.TransMsg(36083), "", new DialogButton[]{DialogButton.Jikkou,
                DialogButton.Cancel}, MessageTranslator.TransMsg(35195),
                MessageTranslator.TransMsg(36084), "0", TIQType.RBtn, "",
                MessageTranslator.TransMsg(36085), "FALSE", TIQType.Cbx, out rca).NotIn(new DialogButton[] { DialogButton.Jikkou })) return;

            int DefaultMitu;
            // The first radio button (index 0) selects 1 and any other choice selects 2. The
            // number becomes the suffix of the DESNAME value.
            if (rca[0].SelectedIndex == 1 - 1)
                DefaultMitu = 1;
            else
                DefaultMitu = 2;

            // The checkbox value goes only to WritePrintCtrlCSV, as its last argument.
            bool PrintMitsumoriGogaiWithoutGenka = rca[1].Checked;
            PreparePrintData(pDh, DefaultMitu);
            if (pDh == null) return;
            //印刷データの作成
            string TargetFile = AppStartup.Network.ExcelPrintFileNameMitu;
            string PrintCSVDir = AppStartup.Network.ExcelPrintDirectory;
            string DesignDir = AppStartup.Network.ExcelPrintDesignDirectory;
            // The file name is made to end in .csv, and both directories are made to end in a
            // backslash, before the paths are joined.
            if (!TargetFile.ToLower().EndsWith(".csv")) TargetFile += ".csv";
            if (!PrintCSVDir.EndsWith(@"\")) PrintCSVDir += @"\";
            if (!DesignDir.EndsWith(@"\")) DesignDir += @"\";

            Encoding Enc = AppStartup.Ui.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);

            // The control file always has the same name in the print directory.
            string strPrintCSVPath = PrintCSVDir + "TxPrintControl.csv";
            FileStream PrintCtrlStrm = null;
            try
            {
                this.SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);

                AppStartup.Ui.WritePrintCtrlCSV(strPrintCSVPath, 0, Enc, 0, PrintMitsumoriGogaiWithoutGenka);
                // The control file stays open for reading until the finally block. If it is
                // locked, the resulting IOException reaches the handler that shows the locked-file
                // message.
                PrintCtrlStrm = new FileStream(strPrintCSVPath, FileMode.Open, FileAccess.Read, FileShare.Read);

                MakeUserSqlList(this.MainDh);

                // A false result from WritePrintCsv means the CSV writing failed. Only a
                // successful write can lead to Excel being opened.
                if (!WritePrintCsv(pDh, PrintCSVDir + TargetFile, Enc))
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36086));
                }
                else
                    if (AppStartup.Network.ExcelPrintAuto.In(new int[] { 1, 2, 3 }))
                {
                    // An ExcelPrintAuto value of 1, 2 or 3 opens the design workbook. For 2 or 3,
                    // the third argument is passed as true.
                    ClickInvoker.OpenExcel(DesignDir + this.SystemSettings.ExcelDesignNameMitu, "",
                        AppStartup.Network.ExcelPrintAuto.In(new int[] { 2, 3 }));
                }
                else
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30856));
                }

                // The transaction is committed only after the CSV has been written and the Excel
                // step has been handled.
                this.SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
                return;
            }
            catch (IOException)
            {
                // An IO failure rolls back and reports the print directory together with the
                // locked-control-file message.
                this.SqlHelper.RBTrans(MessageTranslator.TransMsg(32749));
                AppStartup.Ui.MsgS(PrintCSVDir + AppGlobals.PrintControlLockedMsg
                    + "\r\n" + MessageTranslator.TransMsg(35780));
                return;
            }
            catch (Exception err)
            {
                // Any other failure is rolled back through RBTransErr, which is given the
                // exception.
                this.SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), err);
                return;
            }
            finally
            {
                // The control file stream is closed on every path, including the early returns
                // from the try block.
                if (PrintCtrlStrm != null)
                    PrintCtrlStrm.Close();
            }
        }

        /// <summary>
        /// Builds one CSV line from the current row of Dh, in column order. A table with no name,
        /// or with XCurre at -1, is first bound to MituTbl and initialised, so that the field types
        /// can be looked up.
        /// </summary>
        private string MakeCsvLine(DataRowEditor Dh, int indentLevel, bool MituFukiSetZero = false
            , bool MousiyouNonPriceMode = false)
        {
            string InsStr = "";

            if (Dh.tName.isNull() || Dh.XCurre == -1)
            {
                Dh.tName = AppStartup.MituTbl;
                AppStartup.Transactions.InitializeKanzan(Dh, false);
            }

            // When PrintMTime is off, this removes MTIME from Dh's own table, so data lines keep
            // the same column count as the header written from the folded print table.
            if (!this.SystemSettings.PrintMTime && Dh.FieldExist("MTIME"))
            {
                Dh.Table.Columns.Remove("MTIME");
            }

            foreach (DataColumn dc in Dh.Table.Columns)
            {
                // Each value is formatted through EachGetText according to the field type that
                // Teigi defines for MituTbl, or for the table already set.
                string TextVal = Dh.GetVal(dc).ToString();
                string ColName = dc.ColumnName;
                TFieldTp fldTp = AppStartup.Teigi.GetTable(Dh.tName).GetField(ColName).Tp;
                AppStartup.Transactions.EachGetText(Dh, fldTp, ColName, ref TextVal);
                //明細部分インデント
                if (dc.Caption.In(new string[] { "NAME" }))
                {
                    // NAME is indented by indentLevel × PrintMituIndent spaces. Example: at level
                    // 2 with an indent of 3, six spaces are added in front.
                    TextVal = TextVal.PadLeft(TextVal.Length +
                        indentLevel * this.SystemSettings.PrintMituIndent);
                }
                //見積附属書印刷の時の抹消処理
                if (MituFukiSetZero && dc.Caption.In(new string[] { "KVOL" }) ||
                    MousiyouNonPriceMode && dc.Caption.In(new string[] { "KVOL", "MTIME", "MPRICE" }))
                {
                    // The && operators bind before ||. MituFukiSetZero blanks KVOL, and
                    // MousiyouNonPriceMode blanks KVOL, MTIME and MPRICE.
                    TextVal = "";
                }
                InsStr += "," + TextVal.AddQuotation(true);
            }

            // The loop puts a comma in front of every value. Substr from position 1 leaves the
            // line without that first comma.
            InsStr = InsStr.Substr(1, InsStr.Length);

            return InsStr;
        }

        /// <summary>
        /// Filled by LoadSumNames, with entries in "name:rows" form. Entry 0 names the overall work
        /// total, and entry level+1 names the subtotal for that level.
        /// </summary>
        private List<string> sumNames;


        private void LoadSumNames()
        {
            // CutStr takes one piece at a time off the setting. The do-while always adds at least
            // one entry, so index 0 and Count-1 exist even when the setting is empty.
            string SumName = this.SystemSettings.PrintMituSumNameCrlf;
            this.sumNames = new List<string>();
            do
            {
                string str = AppStartup.Ui.CutStr(ref SumName);
                this.sumNames.Add(str);
            } while (SumName.isNotNull());
        }

        /// <summary>
        /// 印刷実行
        /// </summary>
        private bool WritePrintCsv(DataRowEditor printDh, string path, System.Text.Encoding enc)
        {
            // The header comes from the column captions and is followed by one blank line. Two
            // passes over the rows follow: the first counts top-level rows, and the second writes
            // each of them with its subtree and subtotal.
            string St = "";
            System.IO.StreamWriter sw = null;
            try
            {
                this.LoadSumNames();
                sw = new System.IO.StreamWriter(path, false, enc);

                foreach (DataColumn dc in printDh.Table.Columns)
                {
                    St += "," + dc.Caption.AddQuotation(true);
                }
                St = St.Substr(1, St.Length);
                sw.WriteLine(St);
                WriteBlankLines(printDh, 1, sw);


                //サブトータル行数を得たい
                printDh.First();
                // Top-level rows are those with NEXTEDA 0 and a JEDA other than 9999. Only these
                // start a WriteBranch walk.
                int ContinueBEdaWR = 0; ;//中間テーブルレコードの行数（印刷される行のみ）2行以上あるなら求める
                do
                {
                    if (printDh.NextEda == 0 &&
                        printDh.JobBranch != 9999)
                        ContinueBEdaWR++;
                }
                while (printDh.Next());
                int ContinueBEdaWR_Count = 0;

                decimal EdaGoukeiMTime = 0;
                decimal EdaGoukeiMPrice = 0;
                decimal EdaGoukeiMGaku = 0;
                // The work-total line is written only when there is more than one top-level row.
                // With a single row, only the two lines after it are written.
                bool MoreThan2 = ContinueBEdaWR > 1;
                printDh.First();
                do
                {
                    if (printDh.NextEda == 0 && printDh.JobBranch != 9999)
                    {
                        // This is false for the last top-level row, so no blank lines follow the
                        // final level-0 subtotal.
                        bool HaveNextPrintLineToWR = ContinueBEdaWR_Count + 1 < ContinueBEdaWR;
                        decimal GroupGoukeiMTime = 0;
                        decimal GroupGoukeiMPrice = 0;
                        decimal GroupGoukeiMGaku = 0;
                        decimal LargeGroupGoukeiMTime = 0;
                        decimal LargeGroupGoukeiMPrice = 0;
                        decimal LargeGroupGoukeiMGaku = 0;
                        // The level-0 call writes the row itself and its subtree. The Large totals
                        // passed as the child references come back as the sum of the row and all
                        // its descendants.
                        WriteBranch(0, printDh, sw, ref GroupGoukeiMTime, ref GroupGoukeiMPrice, ref GroupGoukeiMGaku
                            , ref LargeGroupGoukeiMTime, ref LargeGroupGoukeiMPrice, ref LargeGroupGoukeiMGaku);

                        WriteSubTotalLine(0, printDh, sw, GroupGoukeiMTime, GroupGoukeiMPrice, GroupGoukeiMGaku
                            , LargeGroupGoukeiMTime, LargeGroupGoukeiMPrice, LargeGroupGoukeiMGaku
                            , HaveNextPrintLineToWR);

                        // These sums feed the grand-total lines. Example: top-level totals of 150
                        // and 250 give an EdaGoukeiMGaku of 400.
                        EdaGoukeiMTime += LargeGroupGoukeiMTime;
                        EdaGoukeiMPrice += LargeGroupGoukeiMPrice;
                        EdaGoukeiMGaku += LargeGroupGoukeiMGaku;
                        ContinueBEdaWR_Count++;
                    }
                }
                while (printDh.Next());

                WriteGrandTotalLines(printDh, EdaGoukeiMTime, EdaGoukeiMPrice, EdaGoukeiMGaku, MoreThan2, sw);

                return true;
            }
            catch
            {
                // Any failure while writing returns false, and the caller reports it with a
                // message.
                return false;
            }
            finally
            {
                // The writer is closed on every path, so the CSV file is released before Excel
                // opens it.
                if (sw != null)
                    sw.Close();
            }

        }

        /// <summary>
        /// 見積の合計行・値引行・総合計行を出力
        /// </summary>
        private void WriteGrandTotalLines(DataRowEditor printDh, decimal totalMTime, decimal totalMPrice, decimal totalMGaku, bool writeWorkTotal
            , System.IO.StreamWriter sw)
        {
            // The three synthetic rows get 9999, 99999 and 999999 in BEDA, JEDA and NEXTEDA.
            int KeikakuSumEda = 9999;
            int ToriHikiSumEda = 99999;
            int GenkaShoukyakuhiSumEda = 999999;
            // new Decimal(1, 0, 0, false, 2) is 0.01, so this is the Tax setting divided by 100.
            // Example: a Tax of 10 gives 0.10.
            decimal IC_Tax45per = new Decimal(1, 0, 0, false, 2) * this.SystemSettings.Tax;
            string PrintStr = "";

            DataRowEditor WorkDh = new DataRowEditor();
            DataRowEditor ToriHikiDh = new DataRowEditor();
            DataRowEditor TaxDh = new DataRowEditor();
            // "where 1=2" returns no rows but keeps the main query's columns plus DESNAME, so that
            // AddRow creates one empty row with the print layout.
            string SelectParam = this.MainDh.SelectOrgStr + "," + this.SqlHelper.QuoteValue("") + " as DESNAME " + this.MainDh.FromOrgStr + " where 1=2";
            if (writeWorkTotal)
            {
                //見積作業合計
                int SettingTeigiValuePosition = 0;
                // Only the name part of sumNames[0] is used for this line.
                string WorkName = this.ParseSumName(this.sumNames[0], out SettingTeigiValuePosition);
                WorkDh.GetSQL(SelectParam); WorkDh.AddRow();
                WorkDh.Seiban = printDh.Seiban;
                WorkDh.DesName = printDh.DesName;
                WorkDh.Name = WorkName;
                WorkDh.MTime = totalMTime;
                WorkDh.MPrice = totalMPrice;
                WorkDh.MiscAmount = totalMGaku;
                WorkDh.BEda = KeikakuSumEda;
                WorkDh.JobBranch = KeikakuSumEda;
                WorkDh.NextEda = KeikakuSumEda;
                // The work-total line is written with MituFukiSetZero set, so KVOL is left blank.
                PrintStr = MakeCsvLine(WorkDh, 0, true);
                sw.WriteLine(PrintStr);
            }
            //見積値引合計
            ToriHikiDh.GetSQL(SelectParam); ToriHikiDh.AddRow();
            ToriHikiDh.Seiban = printDh.Seiban;
            ToriHikiDh.DesName = printDh.DesName;
            ToriHikiDh.Name = MessageTranslator.TransMsg(17264);
            // Example: a total MGAKU of 14000 with a Tax of 10 gives 1400, which f45 then adjusts
            // using PeriodGaku and Tax45.
            ToriHikiDh.MiscAmount = totalMGaku * IC_Tax45per;
            ToriHikiDh.MiscAmount = AppStartup.Ui.f45(ToriHikiDh.MiscAmount, this.SystemSettings.PeriodGaku, this.SystemSettings.Tax45);
            ToriHikiDh.BEda = ToriHikiSumEda;
            ToriHikiDh.JobBranch = ToriHikiSumEda;
            ToriHikiDh.NextEda = ToriHikiSumEda;
            // This line and the next are written in MousiyouNonPriceMode, which blanks KVOL, MTIME
            // and MPRICE.
            PrintStr = MakeCsvLine(ToriHikiDh, 0, false, true);
            sw.WriteLine(PrintStr);
            //見積原価消却額合計
            TaxDh.GetSQL(SelectParam); TaxDh.AddRow();
            TaxDh.Seiban = printDh.Seiban;
            TaxDh.DesName = printDh.DesName;
            TaxDh.Name = MessageTranslator.TransMsg(3372);
            // The last line adds the adjusted amount to the total. Example: 14000 + 1400 = 15400,
            // if f45 leaves 1400 unchanged.
            TaxDh.MiscAmount = totalMGaku + ToriHikiDh.MiscAmount;
            TaxDh.BEda = GenkaShoukyakuhiSumEda;
            TaxDh.JobBranch = GenkaShoukyakuhiSumEda;
            TaxDh.NextEda = GenkaShoukyakuhiSumEda;
            PrintStr = MakeCsvLine(TaxDh, 0, false, true);
            sw.WriteLine(PrintStr);
        }

        /// <summary>
        /// 合計名と空行数の設定を分解
        /// </summary>
        /// <returns></returns>
        private string ParseSumName(string setting, out int spaceRows)
        {
            // Example: "Sub:2" gives the name "Sub" and 2 rows. "Sub" or "Sub:x" gives 0 rows.
            // ":3" gives an empty name and 3 rows.
            string WorkName = "";
            spaceRows = 0;
            string[] ArrStr0 = setting.Split(':');
            if (ArrStr0[0].isNotNull())
            {
                WorkName = ArrStr0[0];
            }
            int i = 0;
            if (ArrStr0.Length > 1 && ArrStr0[1].isNotNull() && Int32.TryParse(ArrStr0[1],out i))
            {
                spaceRows = i;
            }
            return WorkName;
        }

        /// <summary>
        /// 枝行の空行指定
        /// </summary>
        private void WriteBlankLines(DataRowEditor Dh, int rows, System.IO.StreamWriter sw)
        {
            // A zero or negative count writes nothing. Each blank line has one empty field per
            // column, except DESNAME, which takes the value from Dh's current row.
            if (rows == 0) return;
            for (int i = 0; i < rows; i++)
            {
                string PrintStr0 = "";
                for (int j = 0; j < Dh.Table.Columns.Count; j++)
                {
                    string TextVal = "";
                    if (Dh.Table.Columns[j].Caption.In(new string[] { "DESNAME" }))
                    {
                        TextVal = Dh.DesName;
                    }
                    PrintStr0 += "," + TextVal.AddQuotation(true);
                }
                PrintStr0 = PrintStr0.Substr(1, PrintStr0.Length);
                sw.WriteLine(PrintStr0);
            }
        }

        /// <summary>
        /// 小計行を出力
        /// </summary>
        private void WriteSubTotalLine(int level, DataRowEditor Dh, System.IO.StreamWriter sw,
            decimal groupMTime, decimal groupMPrice, decimal groupMGaku
            , decimal childMTime, decimal childMPrice, decimal childMGaku
            , bool writeSpace)
        {
            // The level-0 subtotal is always written. Deeper levels are written only when
            // PrintMituWriteSubTotal is on.
            if (level != 0 && !this.SystemSettings.PrintMituWriteSubTotal) return;

            DataRowEditor WorkDh = new DataRowEditor();
            string PrintStr0 = "";
            string DesignName = Dh.DesName;
            int SettingTeigiValue = 0;
            string DesignNameChangeToTeigiChar = "";
            // Levels beyond the configured list reuse the last entry. Example: with two entries,
            // level 3 uses sumNames[1].
            if (this.sumNames.Count > level + 1)
            {
                DesignNameChangeToTeigiChar = this.sumNames[level + 1];
            }
            else
            {
                DesignNameChangeToTeigiChar = this.sumNames[this.sumNames.Count - 1];
            }
            DesignNameChangeToTeigiChar = this.ParseSumName(DesignNameChangeToTeigiChar, out SettingTeigiValue);
            // DESNAME is selected as a constant, so the empty subtotal row carries the parent's
            // DESNAME value.
            string SelectParam = this.MainDh.SelectOrgStr + "," + this.SqlHelper.QuoteValue(DesignName) + " as DESNAME " + this.MainDh.FromOrgStr + " where 1=2";
            WorkDh.GetSQL(SelectParam); WorkDh.AddRow();
            WorkDh.Name = DesignNameChangeToTeigiChar;
            WorkDh.DesName = DesignName;
            WorkDh.Seiban = Dh.Seiban;
            // JEDA 9999 marks the line as a subtotal row. At level 0, NEXTEDA is also set to 9999.
            WorkDh.JobBranch = 9999;
            // Levels 0 and 1 print the child totals, and level 1 never adds blank lines. Deeper
            // levels print the group totals.
            if (level == 0)
            {
                WorkDh.BEda = Dh.BEda;
                WorkDh.NextEda = 9999;
                WorkDh.MTime = childMTime;
                WorkDh.MPrice = childMPrice;
                WorkDh.MiscAmount = childMGaku;
            }
            else
                if (level == 1)
            {
                WorkDh.BEda = Dh.BEda;
                WorkDh.NextEda = Dh.NextEda;
                WorkDh.MTime = childMTime;
                WorkDh.MPrice = childMPrice;
                WorkDh.MiscAmount = childMGaku;
                writeSpace = false;
            }
            else
            {
                WorkDh.BEda = Dh.BEda;
                WorkDh.NextEda = Dh.NextEda;
                WorkDh.MTime = groupMTime;
                WorkDh.MPrice = groupMPrice;
                WorkDh.MiscAmount = groupMGaku;
            }
            // When PrintMTime is off, folding moves the subtotal's MTIME into its MPRICE, in the
            // same way as for the detail rows.
            FoldWorkCostIntoPrice(WorkDh);

            // KVOL is blanked, and NAME is indented by the level, the same as the rows it totals.
            WorkDh.First(); PrintStr0 = MakeCsvLine(WorkDh, level, true);
            sw.WriteLine(PrintStr0);

            // The number of blank lines comes from the ":rows" part of the chosen sumNames entry.
            if (writeSpace)
            {
                WriteBlankLines(WorkDh, SettingTeigiValue, sw);
            }
        }

        /// <summary>
        /// Recursive walk. The child references are passed unchanged at every depth, so they
        /// collect the direct-child amounts of each level walked. The group references return one
        /// subtree's total to the caller's loop.
        /// </summary>
        private bool WriteBranch(int level, DataRowEditor Dh, System.IO.StreamWriter sw
            , ref decimal groupMTime, ref decimal groupMPrice, ref decimal groupMGaku
            , ref decimal childMTime, ref decimal childMPrice, ref decimal childMGaku)
        {
            bool IsLeaf = true;
            DataRowEditor Wk = new DataRowEditor();
            Wk.tName = Dh.tName;
            int BEda = level;
            decimal MTime = 0;
            decimal MPrice = 0;
            decimal MGaku = 0;
            decimal CMTime = 0;
            decimal CMPrice = 0;
            decimal CMGaku = 0;
            decimal LargeGMTime = 0;
            decimal LargeGMPrice = 0;
            decimal LargeGMGaku = 0;

            string PrintStr = "";
            // This is false when Dh's current row is its last record. The subtotal after the last
            // sibling then gets no blank lines.
            bool HaveNextPrintLine = Dh.CurrentIndex + 1 < Dh.RecordCount_Old;

            // At level 0 the row itself is written first and its own amounts are saved. They are
            // added to the child totals only after the walk, and children are indented from level
            // 1.
            if (level == 0)
            {
                childMTime = 0;
                childMPrice = 0;
                childMGaku = 0;
                if (Dh.FieldExist("MTIME"))
                {
                    MTime = Dh.MTime;
                }
                MPrice = Dh.MPrice;
                MGaku = Dh.MiscAmount;
                sw.WriteLine(MakeCsvLine(Dh, 0, false));
                BEda = BEda + 1;
            }

            // Children are the rows with the same SEIBAN and BEDA whose NEXTEDA equals this row's
            // JEDA. Rows with a JEDA of 9999 are left out.
            string SelectParam = this.MainDh.SelectOrgStr + "," + this.SqlHelper.QuoteValue(Dh.DesName) + " as DESNAME "
                + this.MainDh.FromOrgStr
                + " where SEIBAN=" + this.SqlHelper.QuoteValue(Dh.Seiban)
                + " and BEDA=" + Dh.BEda.ToString()
                + " and NEXTEDA=" + Dh.JobBranch.ToString()
                + " and " + AppStartup.LedgerDb.NotEqOrNull("JEDA", "9999");

            if (Wk.GetSQL(SelectParam))
            {
                // Children are folded before they are summed. CMTime therefore grows only while
                // the MTIME column still exists, which means PrintMTime is on.
                this.FoldWorkCostIntoPrice(Wk);
                Wk.First();
                do
                {                    
                    if (Wk.FieldExist("MTIME"))
                    {
                        CMTime += Wk.MTime;
                    }
                    CMPrice += Wk.MPrice;
                    CMGaku += Wk.MiscAmount;
                    //大枝ごとの印刷
                    PrintStr = MakeCsvLine(Wk, BEda);
                    sw.WriteLine(PrintStr);
                    // The child becomes the parent of the next level. The group totals it returns
                    // are added to LargeGM after each child.
                    WriteBranch(BEda + 1, Wk, sw, ref groupMTime, ref groupMPrice, ref groupMGaku
                        , ref childMTime, ref childMPrice, ref childMGaku);
                    LargeGMTime += groupMTime;
                    LargeGMPrice += groupMPrice;
                    LargeGMGaku += groupMGaku;
                } while (Wk.Next());
                //親枝の小計行を出力
                groupMTime = LargeGMTime + CMTime;
                groupMPrice = LargeGMPrice + CMPrice;
                groupMGaku = LargeGMGaku + CMGaku;

                childMTime = childMTime + CMTime;
                childMPrice = childMPrice + CMPrice;
                childMGaku = childMGaku + CMGaku;

                // Example: a top row with MGAKU 100 and two leaf children of 30 and 20 prints this
                // subtotal with 50. The level-0 subtotal later shows 150.
                this.WriteSubTotalLine(BEda, Wk, sw, groupMTime, groupMPrice, groupMGaku
                    , childMTime, childMPrice, childMGaku, HaveNextPrintLine);
            }
            else
            {
                // A row without children returns zero group totals, so the caller's loop adds
                // nothing for it.
                groupMTime = 0;
                groupMPrice = 0;
                groupMGaku = 0;
                IsLeaf = false;
            }
            // The row's own amounts are added only at level 0, after the subtotal above has
            // already been written.
            if (level == 0)
            {
                childMTime = childMTime + MTime;
                childMPrice = childMPrice + MPrice;
                childMGaku = childMGaku + MGaku;
            }
            return IsLeaf;
        }

        /// <summary>
        /// オーバーライドメソッド：データ取り込み後の処理
        /// </summary>
        public override void AfterGetData(DataHouseControl Dh)
        {
            // Runs only for the main data after a load that returned rows.
            if (Dh == this.MainDh && this.MainData != null
                && this.MainData.ExistRecord)
            {

                string fldName = "MGAKU";
                // Rows whose NAME equals the same message text that WriteGrandTotalLines uses get
                // " (Tax%)" added to the name. Their MGAKU is replaced by Taxf45 of MGAKU × Tax /
                // 100.
                DataRow[] Rows = this.MainData.Table.Select("NAME=" +
                    SqlHelper.QuoteStringValueStatic(MessageTranslator.TransMsg(17264)));
                foreach (DataRow Row in Rows)
                {
                    Row["NAME"] = (Row["NAME"].ToString()
                        + " (" + this.SystemSettings.Tax.ToString() + "%)");
                    Row[fldName] = UiMessages.Taxf45(Row[fldName].ConvD()
                         * new Decimal(1, 0, 0, false, 2) * this.SystemSettings.Tax);
                }
                // AcceptChanges makes these display changes part of the loaded state, so they are
                // not treated as pending edits.
                this.MainData.AcceptChanges();
            }
        }

        /// <summary>
        /// The body is empty and the base method is not called, so this button does nothing on this
        /// form.
        /// </summary>
        public override void On_DebBtn_Click(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>後始末を実行はエディター任せ</summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed before the base form's own cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.DPnlMitu = new TransactionPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BtnDefaultMituSet = new MacroButton2();
            this.cbxMTimeZeroHanei = new BindingCheckBox();
            this.cbxMPriceZeroHanei = new BindingCheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.EdtTaisyouBEda = new TTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxNotSetZero = new BindingCheckBox();
            this.BtnAdjustTank = new MacroButton2();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.EdtTankTyousei = new TTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.EdtTaishouSeiban = new TTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.DPnlMitu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // DPnlMitu
            // 
            this.DPnlMitu._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DPnlMitu._BtnDoText = MessageTranslator.TransMsg(3852);
            this.DPnlMitu._CanClose = true;
            this.DPnlMitu._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.DPnlMitu._HeaderText = MessageTranslator.TransMsg(36090);
            this.DPnlMitu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DPnlMitu.Controls.Add(this.panel1);
            this.DPnlMitu.Controls.Add(this.EdtTaisyouBEda);
            this.DPnlMitu.Controls.Add(this.panel2);
            this.DPnlMitu.Controls.Add(this.EdtTaishouSeiban);
            this.DPnlMitu.Controls.Add(this.label8);
            this.DPnlMitu.Controls.Add(this.label1);
            this.DPnlMitu.Controls.Add(this.label2);
            this.DPnlMitu.Location = new System.Drawing.Point(388, 87);
            this.DPnlMitu.MinimumSize = new System.Drawing.Size(100, 28);
            this.DPnlMitu.Name = "DPnlMitu";
            this.DPnlMitu.Size = new System.Drawing.Size(322, 366);
            this.DPnlMitu.TabIndex = 41;
            this.DPnlMitu.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.BtnDefaultMituSet);
            this.panel1.Controls.Add(this.cbxMTimeZeroHanei);
            this.panel1.Controls.Add(this.cbxMPriceZeroHanei);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(21, 98);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(277, 98);
            this.panel1.TabIndex = 4;
            // 
            // BtnDefaultMituSet
            // 
            this.BtnDefaultMituSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDefaultMituSet.Location = new System.Drawing.Point(195, 68);
            this.BtnDefaultMituSet.Name = "BtnDefaultMituSet";
            this.BtnDefaultMituSet.Size = new System.Drawing.Size(60, 23);
            this.BtnDefaultMituSet.TabIndex = 3;
            this.BtnDefaultMituSet.Text = MessageTranslator.TransMsg(3988);
            this.BtnDefaultMituSet.UseVisualStyleBackColor = true;
            // 
            // cbxMTimeZeroHanei
            // 
            this.cbxMTimeZeroHanei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMTimeZeroHanei.Location = new System.Drawing.Point(17, 50);
            this.cbxMTimeZeroHanei.Name = "cbxMTimeZeroHanei";
            this.cbxMTimeZeroHanei.Size = new System.Drawing.Size(240, 16);
            this.cbxMTimeZeroHanei.TabIndex = 2;
            this.cbxMTimeZeroHanei.Text = MessageTranslator.TransMsg(36091);
            this.cbxMTimeZeroHanei.UseVisualStyleBackColor = true;
            // 
            // cbxMPriceZeroHanei
            // 
            this.cbxMPriceZeroHanei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMPriceZeroHanei.Location = new System.Drawing.Point(17, 28);
            this.cbxMPriceZeroHanei.Name = "cbxMPriceZeroHanei";
            this.cbxMPriceZeroHanei.Size = new System.Drawing.Size(240, 16);
            this.cbxMPriceZeroHanei.TabIndex = 1;
            this.cbxMPriceZeroHanei.Text = MessageTranslator.TransMsg(36092);
            this.cbxMPriceZeroHanei.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = MessageTranslator.TransMsg(36093);
            // 
            // EdtTaisyouBEda
            // 
            this.EdtTaisyouBEda.Location = new System.Drawing.Point(189, 70);
            this.EdtTaisyouBEda.Name = "EdtTaisyouBEda";
            this.EdtTaisyouBEda.Size = new System.Drawing.Size(59, 19);
            this.EdtTaisyouBEda.TabIndex = 6;
            this.Hint00.SetToolTip(this.EdtTaisyouBEda, MessageTranslator.TransMsg(36073));
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.cbxNotSetZero);
            this.panel2.Controls.Add(this.BtnAdjustTank);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.EdtTankTyousei);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(21, 206);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(277, 138);
            this.panel2.TabIndex = 5;
            // 
            // cbxNotSetZero
            // 
            this.cbxNotSetZero.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNotSetZero.Checked = true;
            this.cbxNotSetZero.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxNotSetZero.Location = new System.Drawing.Point(22, 31);
            this.cbxNotSetZero.Name = "cbxNotSetZero";
            this.cbxNotSetZero.Size = new System.Drawing.Size(235, 16);
            this.cbxNotSetZero.TabIndex = 6;
            this.cbxNotSetZero.Text = MessageTranslator.TransMsg(36094);
            this.cbxNotSetZero.UseVisualStyleBackColor = true;
            // 
            // BtnAdjustTank
            // 
            this.BtnAdjustTank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAdjustTank.Location = new System.Drawing.Point(197, 103);
            this.BtnAdjustTank.Name = "BtnAdjustTank";
            this.BtnAdjustTank.Size = new System.Drawing.Size(60, 23);
            this.BtnAdjustTank.TabIndex = 5;
            this.BtnAdjustTank.Text = MessageTranslator.TransMsg(3988);
            this.BtnAdjustTank.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 99);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 12);
            this.label7.TabIndex = 4;
            this.label7.Text = MessageTranslator.TransMsg(36095);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(86, 78);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "%";
            // 
            // EdtTankTyousei
            // 
            this.EdtTankTyousei.Location = new System.Drawing.Point(24, 75);
            this.EdtTankTyousei.Name = "EdtTankTyousei";
            this.EdtTankTyousei.Size = new System.Drawing.Size(55, 19);
            this.EdtTankTyousei.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = MessageTranslator.TransMsg(36096);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = MessageTranslator.TransMsg(36090);
            // 
            // EdtTaishouSeiban
            // 
            this.EdtTaishouSeiban.Location = new System.Drawing.Point(28, 70);
            this.EdtTaishouSeiban.Name = "EdtTaishouSeiban";
            this.EdtTaishouSeiban.Size = new System.Drawing.Size(98, 19);
            this.EdtTaishouSeiban.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(187, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = MessageTranslator.TransMsg(12880);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = MessageTranslator.TransMsg(36097);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = MessageTranslator.TransMsg(6223);
            // 
            // JMitu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Controls.Add(this.DPnlMitu);
            this.Name = "JMitu";
            this.Text = "JMitu";
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlMitu, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.DPnlMitu.ResumeLayout(false);
            this.DPnlMitu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// メニュー・ツールバー・ステータスバー取得用オブジェクト
        /// </summary>
        public static System.Type FormType = typeof(EstimateForm);
        /// <summary>
        /// 製番を選定するコンボボックス
        /// </summary>
        public TToolStripComboBox CmbSeibanMitu;
        /// <summary>
        /// コンポーネント デザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in Each_Load, not by the designer. It holds the BEDA value for the toolbar
        /// filter.
        /// </summary>
        public TToolStripTextBox EdtEdaMitu;


        /// <summary>
        /// Shown and hidden by the Add button. It holds both batch tools and the SEIBAN/BEDA target
        /// boxes.
        /// </summary>
        private TransactionPanel DPnlMitu;
        private Panel panel1;
        private MacroButton2 BtnDefaultMituSet;
        /// <summary>
        /// When checked, every MTIME is recomputed, not just those that are zero.
        /// </summary>
        private BindingCheckBox cbxMTimeZeroHanei;
        /// <summary>
        /// When checked, every MPRICE is replaced by PRICE, not just those that are zero.
        /// </summary>
        private BindingCheckBox cbxMPriceZeroHanei;
        private Label label3;
        private Panel panel2;
        /// <summary>
        /// Checked by default. Its inverse becomes f_NotSetZero for AdjustUnitCost.
        /// </summary>
        private BindingCheckBox cbxNotSetZero;
        private MacroButton2 BtnAdjustTank;
        private Label label7;
        private Label label6;
        /// <summary>
        /// Percentage input read by BtnAdjustTank_Click, where "100" means no change.
        /// </summary>
        private TTextBox EdtTankTyousei;
        private Label label5;
        private Label label4;
        /// <summary>
        /// Filled by Grid_RowEnter and by opening the panel, and read by both batch buttons when no
        /// rows are selected.
        /// </summary>
        private TTextBox EdtTaishouSeiban;
        private Label label8;
        private Label label1;
        private Label label2;
        /// <summary>
        /// An optional BEDA for the batch tools. When empty, every BEDA under the SEIBAN is
        /// processed.
        /// </summary>
        private TTextBox EdtTaisyouBEda;
    }

    #endregion
}

/*
 * Defines four DataEntryForm screens, each paired with an empty SharedServices subclass that its
 * constructor stores in both FrmLib and the inherited Lib. ItemDetailForm is the only screen with
 * behaviour. It splits its main area into a detail panel and a secondary grid, and fills two
 * toolbar combo boxes from the table named by AppStartup.LTogTbl. Those combo boxes drive
 * MakeFilter. Selecting or scrolling a main row reloads the secondary grid for that row's
 * LedgerId. Splitter positions are saved on closing and restored after showing. The other three
 * forms only set layout flags, names and z-order, and keep empty Each_Load overrides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Adds no members to SharedServices beyond an explicit public parameterless constructor.
    /// </summary>
    public class DefaultFormLib2 : SharedServices
    {
        #region Constructors

        public DefaultFormLib2() { }
        #endregion
    }

    #region QLTog
    /// <summary>
    /// Hosts a main record grid and, beside its detail fields, a secondary grid filtered to the
    /// current main record, with a filter toolbar in the header.
    /// </summary>
    public class ItemDetailForm : DataEntryForm
	{
		#region staticメンバ
		static public ItemDetailForm Instance;
		/// <summary>
		/// Refers to the same object as the inherited Lib once the constructor finishes, typed as
		/// the concrete library class.
		/// </summary>
		public ItemDetailFormLib FrmLib;
		/// <summary>
		/// Exposes this form's runtime type without needing an instance.
		/// </summary>
		public static Type FormType = typeof(ItemDetailForm);
		#endregion

		#region ItemDetailFormコンストラクタ
		/// <summary>ItemDetailFormコンストラクタ</summary>
		public ItemDetailForm()
		{
			// Iayu must run before anything else: it creates SPnlSyousai, BarSibori and both combo
			// boxes, which Each_Load and Each_Shown dereference later.
			Iayu();

            // Only UseMainMei is switched on. UseSubDh is false even though Each_Load builds a
            // secondary grid itself through SetAllDh.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            // Lib and FrmLib share one instance, so state set through either is seen by both.
            FrmLib = new ItemDetailFormLib();
            this.Lib = FrmLib;
        }
		#endregion

		#region overrideメソッド
		// ユーザーコードは、以下にInsertしてください。
		// Do not modify or remove this comment block.
		#region Each_Load
		/// <summary>Each_Load</summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">e</param>
		public override void Each_Load(object sender, EventArgs e)
        {
			// Moves the split container into the left pane of PnlBaseMain and fills it. Panel1
			// then holds the detail fields and Panel2 the secondary grid.
			SPnlSyousai.Parent = PnlBaseMain.Panel1;
            SPnlSyousai.Dock = DockStyle.Fill;

            //-----------------------
            //明細設定
            MainDh.Dict.Clear();

            // MeisaiPanel and SetMeiPnl both receive SPnlSyousai.Panel1, so the main detail fields
            // are laid out in that pane under the translated caption.
            MainDh.MeisaiPanel = SPnlSyousai.Panel1;
            // The caption comes from MessageTranslator by message number, so it follows the user's
            // language rather than being fixed text.
            MainDh.SetMeiPnl(MessageTranslator.TransMsg(44044)/*トグル帳*/, SPnlSyousai.Panel1);
            // Each resize of Panel1, from window resizing or moving either splitter, calls
            // SortEditDb on that panel. The handler is attached every time Each_Load runs.
            SPnlSyousai.Panel1.SizeChanged += (S, E) => {
                // Passes the panel itself, so only the detail controls inside Panel1 are
                // rearranged.
                SharedState.Vocabulary.SortEditDb(SPnlSyousai.Panel1);
            };

            //20110315_1 Changed Start
            foreach (string s in MainDh.BaseReadOnlyList) MainDh.SetReadOnlyAndColor(false, s, true);
            //20110315_1 Changed End

            //-----------------------
            //２次Dh設定
            SetAllDh(ref SubDh
                        , null, 1, null, false, null
                        , SPnlSyousai.Panel2, null, false, true, null);
            // SubData aliases the Database that SetAllDh created for SubDh. Later code reads main
            // rows through MainData and loads the secondary rows through SubDh.
            SubData = SubDh.Database;

            //２次Gridのリスターの設定
            SubDh.Grid.RowValidating -= SubDh.On_g_RowValidating;
            // With the row-validating handler detached above, rows are sized to their wrapped
            // text. Each row grows to fit multi-line cell content instead of clipping it.
            SubDh.Grid.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            SubDh.Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // The navigator is placed in Panel2 with the grid, docked to the top, so it sits above
            // the secondary rows.
            SubDh.Navigator.Parent = SPnlSyousai.Panel2;
            // Copies the split container's name onto Panel2. Here Panel2's parent is SPnlSyousai,
            // so Panel2.Name becomes "SPnlSyousai".
            SubDh.Navigator.Parent.Name = SubDh.Navigator.Parent.Parent.Name;
            SubDh.Navigator.Visible = true;
            SubDh.Navigator.Dock = DockStyle.Top;
            // The visibility toggle is checked first, then hidden by SetBtnsVisible and removed
            // from the strip. The navigator is left shown and the user has no button to collapse
            // it.
            SubDh.BtnNavVisible.Checked = true;
            StatefulToolStrip.SetBtnsVisible(SubDh.BtnNavVisible, false); //ナビを常に表示したいがために。
            SubDh.Navigator.Items.Remove(SubDh.BtnNavVisible);
            // This label is inserted at index 0 so the translated caption appears before every
            // remaining navigator item.
            ToolStripLabel tsl = new ToolStripLabel();
            tsl.Text = MessageTranslator.TransMsg(44126); /*明細*/
            SubDh.Navigator.Items.Insert(0, tsl);

            // Hiding the grip removes the strip's drag handle, keeping the navigator fixed in
            // place.
            SubDh.Navigator.GripStyle = ToolStripGripStyle.Hidden;

            //-----------------------
            //Window設定
            base.Each_Load(sender, e);
            //-----------------------

            SPnlSyousai.BringToFront();

            // Runs after base.Each_Load, so it acts on the navigator as the base left it. Add,
            // delete, put, cancel and copy are all removed, leaving the secondary grid without
            // editing commands on its toolbar.
            SubDh.Navigator.Items.Remove(SubDh.nvAdd);
            SubDh.Navigator.Items.Remove(SubDh.nvDel);
            SubDh.Navigator.Items.Remove(SubDh.nvPut);
            SubDh.Navigator.Items.Remove(SubDh.nvCancel);
            SubDh.Navigator.Items.Remove(SubDh.nvCopy);

            // Clicking the main grid reloads the secondary grid for the current main row. The same
            // guard and condition as On_AfterScroll apply.
            MainDh.Grid.Click += (S, E) => {
                // Returns early when no row is current, for example when the click lands on an
                // empty grid area.
                if (MainDh.Grid.CurrentRow == null) return;
                // Skips loading when the main data is empty or its current state is Deleted, since
                // no LedgerId should be read from such a row.
                if (MainData.RecordCount == 0 || AlneNix.TextExtensions.In(MainData.DbState, DataRowState.Deleted)) return;
                // Builds the condition by string concatenation. A LedgerId of 57 gives "
                // t2.LID=57", so only secondary rows whose t2 alias has that LID are loaded.
                SubDh.GetSiboriData(" t2.LID=" + MainData.LedgerId);
            };

            // The main navigator loses add, delete, cancel and copy but keeps nvPut, unlike the
            // secondary navigator where put is removed too.
            MainDh.Navigator.Items.Remove(MainDh.nvAdd);
            MainDh.Navigator.Items.Remove(MainDh.nvDel);
            MainDh.Navigator.Items.Remove(MainDh.nvCancel);
            MainDh.Navigator.Items.Remove(MainDh.nvCopy);
        }
        #endregion
        #region On_AfterScroll
        /// <summary>On_AfterScroll</summary>
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e) {
            // The base handler runs first for every grid. The reload below only happens when the
            // scrolled grid is MainDh and a row is current.
            base.On_AfterScroll(Dh, e);
            
            // Scrolling inside SubDh fails the Dh == MainDh test, so it never triggers a reload of
            // its own rows.
            if (Dh == MainDh && MainDh.Grid.CurrentRow != null) {
                // The guard matches the click handler. An empty result set or a row marked Deleted
                // leaves the secondary grid as it was.
                if (MainData.RecordCount == 0 || AlneNix.TextExtensions.In(MainData.DbState, DataRowState.Deleted)) return;
                // Reloads the secondary grid with the same " t2.LID=" condition the click handler
                // uses.
                SubDh.GetSiboriData(" t2.LID=" + MainData.LedgerId);
            }
        }
        #endregion
        #region Each_AfterShow
        /// <summary>Each_Shown</summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            // Refills the item filter on every show. The list starts with a blank entry, then
            // distinct ENDITEM values in ascending order.
            CBxItem.ToolTipText = MessageTranslator.TransMsg(44127); /*絞り込みを行う対象品目を入力、またはプルダウンより選択してください。*/
            // Clearing first keeps a repeated show from duplicating entries.
            CBxItem.Items.Clear();
            // The blank entry at index 0 lets the user pick "no item filter", which MakeFilter
            // treats as no clause.
            CBxItem.Items.Add("");
            // Text is cleared before the TextChanged handler is attached, so this assignment does
            // not call Redisplay.
            CBxItem.Text = "";
            // Each query gets its own TogoTable, whose current row is read through typed
            // properties such as EndItem.
            TogoTable Db = new TogoTable();
            // The do/while reads the current row before calling Next. It relies on a true result
            // from GetSQL leaving the first row current, and it adds nothing when GetSQL returns
            // false.
            if (Db.GetSQL("Select distinct ENDITEM from " + AppStartup.LTogTbl + " order by ENDITEM"))
            {
                do
                {
                    CBxItem.Items.Add(Db.EndItem);
                } while (Db.Next());
            }
            // Redisplay(0) runs on every text change, including each typed character and each pick
            // from the list. The handler is attached again on each Each_Shown call.
            CBxItem.TextChanged += (S2, E2) => { Redisplay(0); };

            // The date filter is filled the same way, but from ORGDATE values reduced to their
            // first six characters.
            CBxOrgDate.ToolTipText = MessageTranslator.TransMsg(44128); /*絞り込みを行う対象品目を入力、またはプルダウンより選択してください。[例]20110428 -> 201104*/
            CBxOrgDate.Items.Clear();
            CBxOrgDate.Items.Add("");
            CBxOrgDate.Text = "";
            // A separate TogoTable is used so the item query's result is not disturbed.
            TogoTable Db2 = new TogoTable();
            // ORGDATE is aliased as NOTE so each value can be read through Db2.Note. The
            // descending order puts the newest prefixes first.
            if (Db2.GetSQL("Select distinct ORGDATE as NOTE" +
                          " from " + AppStartup.LTogTbl + " order by ORGDATE desc"))
            {
                // Holds the six-character prefix of the current row between loop passes.
                string s = "";
                do
                {
                    // Keeps only the first six characters. Values such as "ABCDEFGH" and
                    // "ABCDEFXY" both yield "ABCDEF".
                    s = AlneNix.TextExtensions.Substr(Db2.Note, 0, 6);
                    // The Contains check stops several rows sharing one prefix from adding
                    // duplicate entries.
                    if (CBxOrgDate.Items.Contains(s) == false) CBxOrgDate.Items.Add(s);
                } while (Db2.Next());
            }
            // Like the item box, every text change in the date box calls Redisplay(0).
            CBxOrgDate.TextChanged += (S2, E2) => { Redisplay(0); };
        }

        /// <summary>Each_AfterShow</summary>
        public override void Each_AfterShown()
        {
            // Restores splitter positions only after the base has shown the form, when the
            // containers have their real sizes.
            base.Each_AfterShown();
            // PnlBaseMain uses the key "SplitterDistance2", the same key TX00_FormClosing writes
            // it under. GetInt returns 0 when nothing is stored.
            int SP = AppStartup.ClientDb.GetInt(Name, "SplitterDistance2", 0, AlneNix.AppGlobals.AttribType.prv);
            // A stored value of 0 cannot be told apart from a missing one, so both fall back to
            // 250.
            if (SP != 0) {
                PnlBaseMain.SplitterDistance = SP;
            }
            else {
                PnlBaseMain.SplitterDistance = 250;
            }
            //たまに明細が合わないので以下行を入れて対応
            PnlBaseMain.SplitterDistance++;
            // The decrement returns to the value just set. Changing the distance twice makes the
            // panels lay out again even when the restored value equals the current one.
            PnlBaseMain.SplitterDistance--;

            // SPnlSyousai is paired with "SplitterDistance1", matching the key used when closing.
            int SP2 = AppStartup.ClientDb.GetInt(Name, "SplitterDistance1", 0, AlneNix.AppGlobals.AttribType.prv);
            if (SP2 != 0) {
                SPnlSyousai.SplitterDistance = SP2;
            }
            else {
                // The default leaves about 500 pixels for the secondary grid. A split container
                // 1200 wide gets a distance of 700.
                SPnlSyousai.SplitterDistance = SPnlSyousai.Width - 500;
            }
        }
        #endregion
        #region MakeFilter
        /// <summary>MakeFilter</summary>
        /// <param name="Dh">表示用Dataの入っているDh</param>
        /// <returns>読込に使うFilter</returns>
        public override string MakeFilter(DataHouseControl Dh)
        {
            // S0 collects the form's own clauses. ao holds the item clause and S the date clause,
            // and each stays empty when its combo box is blank.
            string S0 = "";
            string S = "";
            string ao = "";

            // A blank or empty combo text adds no item condition.
            if (AlneNix.TextExtensions.isNotNull(CBxItem.Text))
            {
                // Exact match on ENDITEM, with the combo text passed through SqlHelper.MojiIns to
                // form the literal.
                ao = " ENDITEM=" + SqlHelper.MojiIns(CBxItem.Text);
            }
            if (AlneNix.TextExtensions.isNotNull(CBxOrgDate.Text))
            {
                // The "%" is appended before MojiIns, so it sits inside the literal and gives a
                // prefix match. Entering "abc" matches every ORGDATE beginning with "abc".
                S = " (ORGDATE LIKE " + SqlHelper.MojiIns(CBxOrgDate.Text+"%") + ")";
            }

            // The item clause is joined first, then the date clause, each through BetweenAnd
            // starting from an empty S0.
            S0 = SqlHelper.BetweenAnd(S0, ao);
            S0 = SqlHelper.BetweenAnd(S0, S);

            // The base form's filter is joined last, so both toolbar conditions are added to
            // whatever the base already requires.
            return SqlHelper.BetweenAnd(S0, base.MakeFilter(Dh));
        }
        #endregion
        #region EachCheckAfterCommit
        /// <summary>EachCheckAfterCommit</summary>
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            // After every commit, of a new or an existing record, the base check runs and then
            // Redisplay(0) is called.
            base.EachCheckAfterCommit(Dh, NewRecord);

            Redisplay(0);
        }
        #endregion

        #region TX00_FormClosing
        /// <summary>Form_Close</summary>
        public override void TX00_FormClosing(object sender, FormClosingEventArgs e) {
            // Saves the inner splitter under "SplitterDistance1" and the outer under
            // "SplitterDistance2", keyed by MyUserID and the form Name. Each_AfterShown reads
            // these back.
            int SP = SPnlSyousai.SplitterDistance;
            AlneNix.AppStartup.ClientDb.WriteCnt(AlneNix.AppGlobals.MyUserID, Name, "SplitterDistance1", "NONE", "", SP, 0, "", AlneNix.AppGlobals.AttribType.prv);
            //
            int SP2 = PnlBaseMain.SplitterDistance;
            // Both writes happen before the base closing logic, while the split containers still
            // report their current distances.
            AlneNix.AppStartup.ClientDb.WriteCnt(AlneNix.AppGlobals.MyUserID, Name, "SplitterDistance2", "NONE", "", SP2, 0, "", AlneNix.AppGlobals.AttribType.prv);


            // The base closing handler runs last, after both positions are written.
            base.TX00_FormClosing(sender, e);
        }
        #endregion

        #region EACheckAfUpdTdb
        /// <summary>EachCheckAfterUpdate</summary>
        public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel) {
            // After the base update check, compares the REVNUM value returned by OrgVal with the
            // current value as strings. The comparison runs whatever the base left in Cancel.
            base.EachCheckAfterUpdate(Dh, NewRecord, ref Cancel);

            //異動日変更時の処理
            if (AppStartup.Ui.ConvS(Dh.Database.OrgVal("REVNUM"), false) != Dh.Database.GetStr("REVNUM")) {
                //サブデータベースにも反映する（FONT/欄外とは一致が取れないので）
                SqlHelper.ExeSQL("update " + AppStartup.LTogTbl +
                    " set REVNUM=" + SqlHelper.MojiIns_Cast(Dh.Database.GetStr("REVNUM")) + SqlHelper.SetInputDate(false) +
                    " where ENDITEM=" + SqlHelper.MojiIns_Cast(Dh.Database.EndItem) + " and ORGDATE=" + SqlHelper.MojiIns_Cast(Dh.Database.GetStr("ORGDATE")));
            }
        }
        #endregion

        #region Disposeメソッド
		/// <summary>使用中のリソースをすべてクリーンアップします。</summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when present. base.Dispose runs in every case.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#endregion

		#region System.Windows.Forms.UserControl designer generated code
        /// <summary>
        /// Container for components that need disposal with the form, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public split container whose Panel1 holds the main detail fields and Panel2 the
        /// secondary grid.
        /// </summary>
        public System.Windows.Forms.SplitContainer SPnlSyousai;
        /// <summary>
        /// Header toolbar holding the two filter combo boxes.
        /// </summary>
        private StatefulToolStrip BarSibori;
        /// <summary>
        /// Item filter whose text becomes the ENDITEM condition in MakeFilter.
        /// </summary>
        private TToolStripComboBox CBxItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Date filter whose text becomes the ORGDATE prefix condition in MakeFilter.
        /// </summary>
        private TToolStripComboBox CBxOrgDate;

        #region 設計者の生成したコード
		/// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。</summary>
		private void Iayu()
		{
            // Creates the five controls this form adds, then configures them between matching
            // suspend and resume calls on the inherited containers.
            this.SPnlSyousai = new System.Windows.Forms.SplitContainer();
            this.BarSibori = new StatefulToolStrip();
            this.CBxItem = new TToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CBxOrgDate = new TToolStripComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            // Suspending layout on each inherited container defers relayout until the ResumeLayout
            // calls at the end, so the many property changes cause one layout pass.
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnlSyousai)).BeginInit();
            this.SPnlSyousai.SuspendLayout();
            this.BarSibori.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarSibori);
            // Index 0 puts BarSibori at the top of PnlHeader's z-order, above the header's other
            // children.
            this.PnlHeader.Controls.SetChildIndex(this.BarSibori, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // SPnlSyousai
            // 
            this.SPnlSyousai.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // Each_Load re-parents the container and sets Dock to Fill, after which its size
            // follows Panel1 rather than these values.
            this.SPnlSyousai.Location = new System.Drawing.Point(394, 180);
            this.SPnlSyousai.Name = "SPnlSyousai";
            this.SPnlSyousai.Size = new System.Drawing.Size(150, 100);
            this.SPnlSyousai.TabIndex = 50;
            // 
            // BarSibori
            // 
            this.BarSibori._AllUpOnClosing = false;
            this.BarSibori.ClickThrough = false;
            // With Dock set to None, the toolbar keeps the fixed Location below instead of
            // stretching across the header.
            this.BarSibori.Dock = System.Windows.Forms.DockStyle.None;
            // Item order is item combo, separator, then date combo, so the item filter appears
            // leftmost.
            this.BarSibori.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CBxItem,
            this.toolStripSeparator1,
            this.CBxOrgDate});
            this.BarSibori.Location = new System.Drawing.Point(863, 9);
            this.BarSibori.Name = "BarSibori";
            this.BarSibori.Size = new System.Drawing.Size(297, 27);
            this.BarSibori.TabIndex = 30;
            this.BarSibori.Text = "BarSibori";
            // 
            // CBxItem
            // 
            this.CBxItem.Name = "CBoxItem";
            this.CBxItem.Size = new System.Drawing.Size(121, 27);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // CBxOrgDate
            // 
            this.CBxOrgDate.Name = "CBoxOrgDate";
            this.CBxOrgDate.Size = new System.Drawing.Size(121, 27);
            // 
            // ItemDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // Initial client area. Each_AfterShown later resizes the panels inside it from saved
            // values.
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Controls.Add(this.SPnlSyousai);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            // Name is the key under which splitter positions are stored. Renaming the form loses
            // the saved positions.
            this.Name = "QLTog";
            this.Text = "QLTog";
            // Setting each control to index 0 in turn pushes the previous ones back. After the
            // sequence DPanelSQL is at index 0, DPnlSort at 1 and DPnlCale at 2, and SPnlSyousai
            // ends behind all the controls listed after it.
            this.Controls.SetChildIndex(this.SPnlSyousai, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            // ResumeLayout(false) re-enables layout without running it. The PerformLayout that
            // follows then lays out the container once.
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnlSyousai)).EndInit();
            this.SPnlSyousai.ResumeLayout(false);
            this.BarSibori.ResumeLayout(false);
            this.BarSibori.PerformLayout();
            // The form's own layout resumes last, after every child container has been laid out.
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		#endregion
	}

    /// <summary>
    /// Empty library class assigned as Lib by ItemDetailForm; all shared behaviour comes from
    /// SharedServices.
    /// </summary>
    public class ItemDetailFormLib : SharedServices
    {
    }
    #endregion

    #region QLNyk
    /// <summary>
    /// Sets the same layout flags as ItemDetailForm but adds no controls or data handling of its
    /// own.
    /// </summary>
    public class NykQueryForm : DataEntryForm
    {
        #region staticメンバ
        static public NykQueryForm Instance;
        public NykQueryFormLib FrmLib;
        public static Type FormType = typeof(NykQueryForm);
        #endregion

        #region NykQueryFormコンストラクタ
        /// <summary>NykQueryFormコンストラクタ</summary>
        public NykQueryForm()
        {
            // Iayu runs before the flags are set, as in the other forms.
            Iayu();

            // Only UseMainMei is switched on. The sub grid, tabs, side panels, sub detail and tree
            // view stay off.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            // FrmLib and Lib share this instance.
            FrmLib = new NykQueryFormLib();
            this.Lib = FrmLib;
        }
        #endregion

        #region overrideメソッド
        // ユーザーコードは、以下にInsertしてください。
        // Do not modify or remove this comment block.
        #region Each_Load
        /// <summary>Each_Load</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        public override void Each_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region Disposeメソッド
        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when present, and base.Dispose always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region System.Windows.Forms.UserControl designer generated code
        /// <summary>
        /// Disposal container checked in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 設計者の生成したコード
        /// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。</summary>
        private void Iayu()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            // Unlike ItemDetailForm, PnlHeader is not suspended here, since this form adds nothing
            // to the header.
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // LabelTrans0 ends in front of LabelTrans1 because it is moved to index 0 last.
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);

            // 
            // NykQueryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            // Name and Text are both "QLNyk".
            this.Name = "QLNyk";
            this.Text = "QLNyk";
            // This ordering differs from ItemDetailForm. PnlShadow00 is moved after DPnlSort, and
            // DPnlCale after PnlShadow00, so DPanelSQL, then DPnlCale, end frontmost.
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            // Each suspended container is resumed without immediate layout and then laid out once
            // where needed.
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            // The form resumes last, after its children.
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
    	    
    /// <summary>
    /// Empty library class that NykQueryForm stores in both FrmLib and Lib.
    /// </summary>
    public class NykQueryFormLib : SharedServices
    {
    }
    #endregion

    #region QLPyA
    /// <summary>
    /// Same flag setup, empty Each_Load and layout sequence as NykQueryForm, differing only in its
    /// class names and the "QLPyA" name and caption.
    /// </summary>
    public class PyaQueryForm : DataEntryForm
    {
        #region staticメンバ
        static public PyaQueryForm Instance;
        public PyaQueryFormLib FrmLib;
        public static Type FormType = typeof(PyaQueryForm);
        #endregion

        #region PyaQueryFormコンストラクタ
        /// <summary>PyaQueryFormコンストラクタ</summary>
        public PyaQueryForm()
        {
            // Iayu must run before the flags and the library object are assigned.
            Iayu();

            // Only the main detail panel flag is enabled.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            // The new library object is shared by FrmLib and Lib.
            FrmLib = new PyaQueryFormLib();
            this.Lib = FrmLib;
        }
        #endregion

        #region overrideメソッド
        // ユーザーコードは、以下にInsertしてください。
        // Do not modify or remove this comment block.
        #region Each_Load
        /// <summary>Each_Load</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        public override void Each_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region Disposeメソッド
        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it exists, and base.Dispose follows in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region System.Windows.Forms.UserControl designer generated code
        /// <summary>
        /// Container checked in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 設計者の生成したコード
        /// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。</summary>
        private void Iayu()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            // Layout is suspended on each inherited container so the child-index changes below
            // cause one layout pass at the end.
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // LabelTrans0 is moved to index 0 after LabelTrans1, placing it in front.
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            // The batch controls are brought forward in this order, leaving EditKoumoku00
            // frontmost.
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);

            // 
            // QLPyA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            // "QLPyA" is the Name used wherever the form is identified by name.
            this.Name = "QLPyA";
            this.Text = "QLPyA";
            // Same z-order sequence as NykQueryForm, leaving DPanelSQL frontmost and DPnlCale
            // second.
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            // Containers resume without immediate layout, then each lays itself out once.
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            // The form's own layout resumes after all children.
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Empty library class held by PyaQueryForm through both FrmLib and Lib.
    /// </summary>
    public class PyaQueryFormLib : SharedServices
    {
    }
    #endregion

    #region QLSky
    /// <summary>
    /// Same shape as the other query forms: flags only, an empty Each_Load and inherited controls,
    /// with the name and caption "QLSky".
    /// </summary>
    public class SkyQueryForm : DataEntryForm
    {
        #region staticメンバ
        static public SkyQueryForm Instance;
        public SkyQueryFormLib FrmLib;
        public static Type FormType = typeof(SkyQueryForm);
        #endregion

        #region SkyQueryFormコンストラクタ
        /// <summary>SkyQueryFormコンストラクタ</summary>
        public SkyQueryForm()
        {
            // Iayu runs first so inherited controls are configured before the flags are set.
            Iayu();

            // UseMainMei is the only flag set to true.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            // FrmLib and Lib refer to this one object.
            FrmLib = new SkyQueryFormLib();
            this.Lib = FrmLib;
        }
        #endregion

        #region overrideメソッド
        // ユーザーコードは、以下にInsertしてください。
        // Do not modify or remove this comment block.
        #region Each_Load
        /// <summary>Each_Load</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        public override void Each_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region Disposeメソッド
        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes components only when it is not null, then always calls base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region System.Windows.Forms.UserControl designer generated code
        /// <summary>
        /// Container checked in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 設計者の生成したコード
        /// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。</summary>
        private void Iayu()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            // Same suspend list as the other query forms, without PnlHeader.
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // LabelTrans0 ends in front of LabelTrans1.
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            // EditKoumoku00 ends frontmost among the batch controls.
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);

            // 
            // QLSky
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            // "QLSky" becomes both the Name and the window caption.
            this.Name = "QLSky";
            this.Text = "QLSky";
            // The z-order sequence leaves DPanelSQL at index 0, DPnlCale at 1 and PnlShadow00 at
            // 2.
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            // Each container resumes without immediate layout and is then laid out once.
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            // The form resumes last.
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Empty library class held by SkyQueryForm through both FrmLib and Lib.
    /// </summary>
    public class SkyQueryFormLib : SharedServices
    {
    }
    #endregion
}

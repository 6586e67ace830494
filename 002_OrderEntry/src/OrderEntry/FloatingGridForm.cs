/*
 * Shows an entry form's detail grid in a separate window and puts it back on close. `BaseForm` and
 * `FormRc` must be set before the form loads, since `Load` and `Shown` use them. `Shown` makes the
 * grid read-only and moves the `Database` toolbar, navigator and search controls into this header.
 * `FormClosing` undoes this and, unless the form was closed by dragging it back, saves the window
 * position. `Move` closes the form once it is dragged back near the entry form. The entry form's
 * `nowFloatFrmOperating` flag makes `Move` ignore events while the form is being shown or closed.
 */
using System;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry {
    /// <summary>
    /// TX03は明細入力画面のグリッドを、入力画面から浮かせて表示するフォームです。
    /// </summary>
    public class FloatingGridForm : Form {
        // =======================================
        //   変数
        // =======================================

        /// <value>入力画面へのリンク</value>
        public DataEntryForm BaseForm;
        /// <value>浮かす対象のForm</value>
        public DataEntryForm.FloatFormRecord FormRc;
        /// <value>シャドウ枠</value>
        public System.Windows.Forms.Panel PnlShadow;

        /// <summary>
        /// Set when a drag back onto the entry form closes this form, so `FormClosing` skips saving
        /// the position.
        /// </summary>
        private bool closedByMove = false;

        /// <value>浮かす対象のFormのReadOnly値(フォームが閉じるときに元に戻すために必要)</value>
        public bool OrgReadOnly;

        /*Windows*/
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel PnlHeader;
        public MacroButton BtnTitle; // タイトル ボタン」
        public System.Windows.Forms.Panel PnlBase;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1; // ｾﾊﾟﾚｰﾀﾏｰｸ」
        private MacroButton BtnSaihyuji;
        private MacroButton DebBtn; /*「デバッグボタン」*/
        public System.Windows.Forms.ToolStrip BarTitle;
        private int dragDistance = 22;

        /// <value>シャドウ枠がなくなるまで、枠から出入りができなくする</value>
        private bool blockReturn = true; // 浮かし枠生成直後に枠に入ってしまうのを防ぐ」

        // =======================================
        //   コンストラクタ
        // =======================================

        public FloatingGridForm() {
            // `BaseForm` and `FormRc` stay null here and must be set by the caller before `Show`.
            this.InitializeComponent();
        }

        /// <summary>
        ///「デバッグボタンを押下」
        /// </summary>
        private void DebBtn_Click(object sender, System.EventArgs e) {
            // デバッグボタンをクリック時 */
            AppStartup.Ui.MsgS(" BtnAll.c=" + FormRc.Database.BtnAll.Checked.ToString(), (System.Drawing.Icon)null, default(System.Nullable<System.Boolean>));
            return;
        }

        private void Form_Load(object sender, System.EventArgs e) {
            // フォームロード時 Load」
            this.blockReturn = true;
            // Removed again in `Form_FormClosed`, so this form stops listening once it is gone.
            if ((this.FormRc.Grid != null)) {
                // グリッドの親が変わったとき」
                FormRc.Grid.ParentChanged += new System.EventHandler(this.Grid_ParentChanged);
            }
            // Fits the header to the toolbar and puts the grid panel right under it. For example,
            // a 25-pixel bar gives a header of 26 and a `PnlBase.Top` of 25, which overrides the
            // designer's 37.
            PnlHeader.Height = BarTitle.Height + 1;
            PnlBase.Top = BarTitle.Height;
            // The debug button is visible only in develop mode.
            DebBtn.Visible = AppStartup.Network.DevelopMode;
            return;
        }

        /// <summary>
        /// Closes this form when the grid gets a parent other than this form itself and the `Text`
        /// check passes.
        /// </summary>
        private void Grid_ParentChanged(object sender, System.EventArgs e) {
            // グリッドの親が変わったとき」
            if ((((FormRc.Grid.Parent != null)
                        && (TextExtensions.isNotNull(Text) != false))
                        && (FormRc.Grid.Parent != this))) {
                base.Close();
            }
            return;
        }

        /// <summary>
        /// Lays out the `ToolStrip` children of the header left to right with a 1-pixel gap. For
        /// example, widths 152 and 200 give `Left` 1 and 154. Other controls are left alone.
        /// </summary>
        public void SortHeader() {
            int i = 1;

            foreach (Control k in PnlHeader.Controls) {
                if (((k as ToolStrip) != null)) {
                    k.Visible = true;
                    k.Top = 0;
                    k.Left = i;
                    i = (i + k.Width + 1);
                }

                // 見える幅左サイドに寄せる
            }
            return;
        }

        private void Form_Shown(object sender, System.EventArgs e) {
            // フォーム表示後」
            this.OrgReadOnly = FormRc.Grid.ReadOnly;

            // 浮かしている間は読み取り専用にする」
            FormRc.Grid.ReadOnly = true;
            // The navigator's edit buttons are disabled because the grid stays read-only while it
            // floats.
            if (((FormRc.Database != null))) {
                FormRc.Database.NowFloating = true;
                // Index 2 places `BtnAll` after the title button and the separator. Adding the
                // item here moves it off the entry form's bar.
                BarTitle.Items.Insert(2, FormRc.Database.BtnAll);
                FormRc.Database.BtnAll.Visible = true;
                FormRc.Database.Navigator.Parent = PnlHeader;
                FormRc.Database.nvAdd.Enabled = false;
                FormRc.Database.nvCancel.Enabled = false;
                FormRc.Database.nvCopy.Enabled = false;
                FormRc.Database.nvDel.Enabled = false;
                FormRc.Database.nvPut.Enabled = false;
                FormRc.Database.SearchStrip.Parent = PnlHeader;

                // The search panel sits on the form itself and is brought to the front only if it
                // is visible, so it shows above the grid panel.
                FormRc.Database.SearchPanel.Parent = this;
                if (FormRc.Database.SearchPanel.Visible) {
                    FormRc.Database.SearchPanel.BringToFront();
                }

                // Each handler added here is removed in `Form_FormClosing`. The two must stay
                // paired, or handlers pile up on the shared `Database` controls.
                FormRc.Database.BtnAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnAll_MouseDown);
                FormRc.Database.BtnNavVisible.Click += new System.EventHandler(this.HeaderButton_Click);
                FormRc.Database.SearchStrip.BtnV.Click += new System.EventHandler(this.HeaderButton_Click);
                FormRc.Database.BtnDo.Click += new System.EventHandler(this.BtnDo_Click);
            }
            // Runs after the reparenting, so the strips that were moved in are laid out too.
            SortHeader();

            // Lets `Form_Move` react to drags again now that setup is done.
            BaseForm.nowFloatFrmOperating = false;
            return;
        }

        /// <summary>
        /// 全部だしボタンに、押された感をだすため
        /// </summary>
        private void BtnAll_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Runs on mouse down, before the click toggles `BtnAll`, so `BtnDo` takes the state
            // `BtnAll` has before that toggle.
            FormRc.Database.BtnDo.Checked = FormRc.Database.BtnAll.Checked;
            return;
        }

        /// <summary>
        /// チェック状態を合わせる
        /// </summary>
        private void BtnDo_Click(object sender, System.EventArgs e) {
            // Keeps `BtnAll` the inverse of `BtnDo`.
            FormRc.Database.BtnAll.Checked = !(FormRc.Database.BtnDo.Checked);
            return;
        }

        private void HeaderButton_Click(object sender, System.EventArgs e) {
            // ヘッダーを並べ直す」
            SortHeader();
            return;
        }

        private void Form_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // Makes `Form_Move` ignore moves during teardown. `Form_FormClosed` clears the flag.
            BaseForm.nowFloatFrmOperating = true;
            PnlShadow.Visible = false;
            // Controls are restored only while the grid is still in `PnlBase`. Otherwise only the
            // shadow is hidden.
            if ((FormRc.Grid.Parent == PnlBase)) {
                FormRc.Grid.Parent = FormRc.OrgPnl;

                if ((FormRc.Database != null)) {
                    // Returns `BtnAll` to the same slot, index 2, on the entry form's bar.
                    BaseForm.BarTitle.Items.Insert(2, FormRc.Database.BtnAll);
                    FormRc.Database.Navigator.Parent = BaseForm.PnlHeader;
                    // Edit buttons come back only if the grid was editable before it floated.
                    FormRc.Database.nvAdd.Enabled = (!OrgReadOnly);
                    FormRc.Database.nvCancel.Enabled = (!OrgReadOnly);
                    FormRc.Database.nvCopy.Enabled = (!OrgReadOnly);
                    FormRc.Database.nvDel.Enabled = (!OrgReadOnly);
                    FormRc.Database.nvPut.Enabled = (!OrgReadOnly);
                    FormRc.Database.SearchStrip.Parent = BaseForm.PnlHeader;
                    FormRc.Database.SearchPanel.Parent = BaseForm;
                    FormRc.Database.BtnAll.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.BtnAll_MouseDown);
                    FormRc.Database.BtnNavVisible.Click -= new System.EventHandler(this.HeaderButton_Click);
                    FormRc.Database.SearchStrip.BtnV.Click -= new System.EventHandler(this.HeaderButton_Click);
                    FormRc.Database.BtnDo.Click -= new System.EventHandler(this.BtnDo_Click);
                    FormRc.Database.NowFloating = false;
                }

                // ReadOnlyを元に戻す」
                FormRc.Grid.ReadOnly = OrgReadOnly;
                FormRc.Grid.DoDataErrMsg = true;
                // Reselects the tab the grid came from.
                BaseForm.TabCntMain.SelectedTab = FormRc.OrgTab;
                if ((closedByMove == false)) {
                    // フォームが閉じられた際 フォームの位置を保存」
                    string i = SharedState.Vocabulary.GetPositionString(this);
                    // The position is stored per user and per entry form under `"FloatForm"` plus
                    // the tab name.
                    AppStartup.ClientDb.SetTxt(AppGlobals.MyUserID, BaseForm.Name, "FloatForm" + FormRc.OrgTab.Name, i, AppGlobals.AttribType.prv);
                }
            }
            return;
        }

        private void Form_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            // フォーム閉じた後」
            BaseForm.nowFloatFrmOperating = false;
            if ((this.FormRc.Grid != null)) {
                // Matches the subscription made in `Form_Load`.
                FormRc.Grid.ParentChanged -= new System.EventHandler(this.Grid_ParentChanged);
            }
            return;
        }

        /// <summary>
        ///浮かし枠を移動するごとに、入力画面の枠内に戻ったかチェックする
        ///枠内に戻った時は浮かし枠を閉じる
        /// </summary>
        private void Form_Move(object sender, System.EventArgs e) {
            // Skips moves while this form is being shown or closed.
            if ((BaseForm.nowFloatFrmOperating)) {
                return;
            }

            System.Drawing.Point p1 = BaseForm.Location;
            System.Drawing.Point p2 = Location;

            // `mm` is the radius that closes the form and `mx` is the wider zone that keeps it in
            // place. Both are offsets from the entry form's location.
            int mm = 100;
            int mx = 150;
            int dty = (p1.Y - p2.Y);
            int dtx = (p1.X - p2.X);

            // For example, with the entry form at (100,100) and this form at (180,160): `dty` is
            // -60 and `dtx` is -80. Both are inside 150 and 100, so the form closes if
            // `blockReturn` is false. At (300,100), `dty` is 0, so the else branch runs. Between
            // 100 and 150 nothing changes.
            if ((((dty < 0)
                        && ((System.Math.Abs(dty) < mx)
                        && ((dtx < 0) && (System.Math.Abs(dtx) < mx)))))) {
                // 入力画面の近くに戻ったら閉じる」
                if (((blockReturn == false)
                            && ((dty < 0) && (System.Math.Abs(dty) < mm)))
                            && ((dtx < 0) && (System.Math.Abs(dtx) < mm))) {
                    closedByMove = true;
                    this.Close();
                    return;
                }
            } else {
                // 枠外に移動した場合」
                PnlShadow.Visible = false;
                // Only after the form has left the zone can a drag back close it. This stops it
                // closing on the first moves right after it is created.
                blockReturn = false;
            }
            return;
        }

        private void BtnTitle_Click(object sender, System.EventArgs e) {
            // This goes through `Form_FormClosing`, so the position is saved.
            this.Close();
            return;
        }

        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header with the title bar and the grid panel `PnlBase`, and wires the form's
        /// `Load`, `Shown`, `Move` and closing events.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager i = new System.ComponentModel.ComponentResourceManager(typeof(FloatingGridForm));
            this.PnlHeader = new System.Windows.Forms.Panel();
            this.BarTitle = new System.Windows.Forms.ToolStrip();
            this.BtnTitle = new MacroButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnSaihyuji = new MacroButton();
            this.DebBtn = new MacroButton();
            this.PnlBase = new System.Windows.Forms.Panel();
            this.PnlHeader.SuspendLayout();
            this.BarTitle.SuspendLayout();
            this.SuspendLayout();
            //'PnlHeader」
            //' 
            this.PnlHeader.Controls.Add(this.BarTitle);
            this.PnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlHeader.Location = new System.Drawing.Point(0, 0);
            this.PnlHeader.Name = "PnlHeader";
            this.PnlHeader.Size = new System.Drawing.Size(733, 31);
            this.PnlHeader.TabIndex = 0;
            //'BarTitle」
            //' 
            this.BarTitle.Dock = System.Windows.Forms.DockStyle.None;
            this.BarTitle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.BtnTitle,
                        this.toolStripSeparator1,
                        this.BtnSaihyuji,
                        this.DebBtn });
            this.BarTitle.Location = new System.Drawing.Point(8, 1);
            this.BarTitle.Name = "BarTitle";
            this.BarTitle.Size = new System.Drawing.Size(152, 25);
            this.BarTitle.TabIndex = 0;
            this.BarTitle.Text = "toolStrip1";
            //'BtnTitle」
            //' 
            this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Image = ((System.Drawing.Image)(i.GetObject("BtnTitle.Image")));
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(44, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(4083);
            this.BtnTitle.Click += new System.EventHandler(this.BtnTitle_Click);
            //'toolStripSeparator1」
            //' 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //'BtnSaihyuji」
            //' 
            this.BtnSaihyuji.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSaihyuji.Image = ((System.Drawing.Image)(i.GetObject("BtnSaihyuji.Image")));
            this.BtnSaihyuji.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSaihyuji.Name = "BtnSaihyuji";
            this.BtnSaihyuji.Size = new System.Drawing.Size(45, 22);
            this.BtnSaihyuji.Text = MessageTranslator.TransMsg(3802);
            //'DebBtn」
            //' 
            this.DebBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DebBtn.ForeColor = System.Drawing.Color.Red;
            this.DebBtn.Image = ((System.Drawing.Image)(i.GetObject("DebBtn.Image")));
            this.DebBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DebBtn.Name = "DebBtn";
            this.DebBtn.Size = new System.Drawing.Size(47, 22);
            this.DebBtn.Text = "DebBtb";
            this.DebBtn.Click += new System.EventHandler(this.DebBtn_Click);
            //'PnlBase」
            //' 
            this.PnlBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlBase.Location = new System.Drawing.Point(0, 37);
            this.PnlBase.Name = "PnlBase";
            this.PnlBase.Size = new System.Drawing.Size(733, 237);
            this.PnlBase.TabIndex = 1;
            //'TX03」
            //' 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 275);
            this.Controls.Add(this.PnlBase);
            this.Controls.Add(this.PnlHeader);
            this.Name = "TX03";
            this.Text = "TX03";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.Move += new System.EventHandler(Form_Move);
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.BarTitle.ResumeLayout(false);
            this.BarTitle.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Hosts the settings editor: a function tree on the left, and on the right a header or a borrowed
 * setting panel above a SettingsGridView, plus Excel export menus. Load fills CBxGroup with the
 * user, group or ALL keys allowed for TaishouAtr, and then StartMakeTrVw builds the tree.
 * Selecting a node or changing CBxGroup runs HyoujiGrid, which writes rows for the selected key,
 * while the search box rebuilds the tree from matching settings through MakeTrVw. Entering a grid
 * row can move that setting's panel from ButtonBarPanel.Instance into SplitPnlSet.Panel1, and
 * PnlView_Visible hands it back. Touroku and FormClosing write changed rows inside a UOP
 * transaction under the trimmed CBxGroup key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using AlneNix;
using static AlneNix.AppGlobals;

namespace OrderEntry
{
    public partial class SettingsEditForm : BaseDockForm2
    {
        /// <summary>
        /// Size of both static slot arrays; FrmNum indexes them, so a usable slot lies in the range
        /// 0 to 19.
        /// </summary>
        public const int MaxFrm = 20;
        /// <summary>
        /// Static table of editor instances, one entry per slot, sized by MaxFrm.
        /// </summary>
        public static SettingsEditForm[] EditorInstances = new SettingsEditForm[MaxFrm];
        /// <summary>
        /// Per-slot function: Load reads FrmFuncs[FrmNum].Text for the title, and FormClosing
        /// overwrites the slot with FuncList.fcClose.
        /// </summary>
        public static FuncItem[] FrmFuncs = new FuncItem[MaxFrm];
        /// <summary>
        /// Function the tree is rooted at when Load calls StartMakeTrVw.
        /// </summary>
        public FuncItem funcStPoint;
        /// <summary>
        /// Editing level: prv and pub are handled explicitly, and any other value is treated by
        /// Load as the single ALL key. It selects the combo contents, the permission checked for
        /// writing, and the attribute filters used in MakeTrVw.
        /// </summary>
        public AttribType TaishouAtr;
        /// <summary>
        /// Stays -1 until a caller assigns a slot. Load and FormClosing index FrmFuncs with it, so
        /// it must be set before the form loads, or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int FrmNum = -1;
        /// <summary>
        /// Checked after Touroku saves, and in FormClosed after a save on close, to decide whether
        /// to offer Saikidou. Load, MakeTrVw and Touroku clear it.
        /// </summary>
        public bool ViewStyleHenkouAri;
        /// <summary>
        /// Set only when FormClosing goes on to write rows, so FormClosed asks about
        /// ViewStyleHenkouAri only in that case. It stays true even if that write fails and is
        /// rolled back.
        /// </summary>
        public bool ClosingHenkouHaneiFlg;
        /// <summary>
        /// When true at Touroku, AppConfig.NaijiKesikomi becomes AppConfig.NaijiStatus + 1; the
        /// flag is then cleared.
        /// </summary>
        public bool NaijiStatusHenkouAri; 
        /// <summary>
        /// Raised around programmatic selection in SetTrVwSelectedNodeWhenNull so that
        /// TrVw_AfterSelect returns at once instead of redrawing the grid.
        /// </summary>
        public bool SkipTrVw_AfterSelectFlg;
        /// <summary>
        /// Consumed by BunrColorDict, which rebuilds the dictionary once and then clears this flag.
        /// </summary>
        public bool NeedMentBunrColorDict;
        public static Type editorType = typeof(SettingsEditForm);
        /// <summary>
        /// Transaction holder for Touroku and FormClosing; Load also hands it to JM as CL_Set.
        /// </summary>
        ContStore UOP = new ContStore("CL_Set");
        /// <summary>
        /// Panel of the ConfigItem on the row last entered, or null when that row has no panel.
        /// </summary>
        Control Set;
        /// <summary>
        /// Panel currently borrowed from ButtonBarPanel.Instance into SplitPnlSet.Panel1.
        /// PnlView_Visible returns it, and PnlView_All drops the reference.
        /// </summary>
        Control SetHenkouMae;
        OrderFileChecker JM;
        FunctionCatalog FuncList = AppStartup.FileLib;
        /// <summary>
        /// Key under which the grid was last filled by CBxGroup_SelectedIndexChanged. It is empty
        /// before the first change, so the first change does not save rows under a previous key.
        /// </summary>
        string pUserName = "";
        string cKensakuStr = MessageTranslator.TransMsg(29289);
        /// <summary>
        /// Search terms built by SetKensakuList; an empty list makes Found(string) return true for
        /// any text.
        /// </summary>
        List<string> KensakuList = new List<string>();
        /// <summary>
        /// Column headers for MenuXlsForManual. MenuXls and MenuXlsTab declare local copies with
        /// the same messages, but without the root form column.
        /// </summary>
        string strColFormName = MessageTranslator.TransMsg(41191);
        string strColLabel = MessageTranslator.TransMsg(4083);
        string strColCrg = MessageTranslator.TransMsg(29087);
        string strColNowVal = MessageTranslator.TransMsg(41192);
        string strColNewVal = MessageTranslator.TransMsg(21701);
        string strColDetail = MessageTranslator.TransMsg(5500);
        string strColValList = MessageTranslator.TransMsg(45696);
        string strColType = MessageTranslator.TransMsg(29089);
        string strColInf = MessageTranslator.TransMsg(29090);
        string strColSection = "SECTION";
        string strColEntry = "ENTRY";
        string strColRootFormName = MessageTranslator.TransMsg(45887);

        /// <summary>
        /// InitializeComponent runs first so that the designer controls exist. The function and
        /// attribute are only stored here; Load is where they are used.
        /// </summary>
        public SettingsEditForm(FuncItem func, AttribType _atr)
        {
            InitializeComponent();
            funcStPoint = func;
            TaishouAtr = _atr;
        }

        /// <summary>
        /// Prepares the shared panel and global setup, fills and binds CBxGroup, initializes the
        /// grid, and builds the tree. It also wires the search box and adds the export menu
        /// entries. The steps that read FrmFuncs, the permissions and the database come after the
        /// DesignMode check.
        /// </summary>
        private void EnvSet_Load(object sender, EventArgs e)
        {
            // ButtonBarPanel is set up before anything else, because Grid_RowEnter,
            // PnlView_Visible and FormClosing use ButtonBarPanel.Instance later.
            FormEnvironment.FormCreate(ButtonBarPanel.PanelType, null, null, false);
            ButtonBarPanel.Instance.SetPnlAll();

            Permissions = AppStartup.Sessions; PanelHost = AppStartup.Pipeline;
            // Designer rendering stops here, before any database or global setting access.
            if (DesignMode) return;

            Grid.Enter2Yoko = false;
            // Only when AppStartup.Opt.NaibuTou is false, these entry names go into
            // Grid.ROSetteiList; GridInitialize runs later in Load, after the list is filled.
            if (!AppStartup.Opt.NaibuTou)
            {
                Grid.ROSetteiList.Add("LRecTblHokanNissuu");
                Grid.ROSetteiList.Add("LRAcTblHokanNissuu");
                Grid.ROSetteiList.Add("LPAcTblHokanNissuu");
                Grid.ROSetteiList.Add("LHAcTblHokanNissuu");
                Grid.ROSetteiList.Add("LSAcTblHokanNissuu");
                Grid.ROSetteiList.Add("LSlpTblHokanNissuu");
                Grid.ROSetteiList.Add("LHikTblHokanNissuu");
                Grid.ROSetteiList.Add("LHedTblHokanNissuu");
                Grid.ROSetteiList.Add("LItmTblHokanNissuu");
                Grid.ROSetteiList.Add("LCalTblHokanNissuu");
                Grid.ROSetteiList.Add("LSecTblHokanNissuu");
                Grid.ROSetteiList.Add("LManTblHokanNissuu");
                Grid.ROSetteiList.Add("LPrtTblHokanNissuu");
                Grid.ROSetteiList.Add("LCurTblHokanNissuu");
                Grid.ROSetteiList.Add("LTnkTblHokanNissuu");
                Grid.ROSetteiList.Add("LBnkTblHokanNissuu");
                Grid.ROSetteiList.Add("LDivTblHokanNissuu");
                Grid.ROSetteiList.Add("LCngTblHokanNissuu");
                Grid.ROSetteiList.Add("LKouTblHokanNissuu");
                Grid.ROSetteiList.Add("LWrkTblHokanNissuu");
                Grid.ROSetteiList.Add("LJikTblHokanNissuu");
                Grid.ROSetteiList.Add("LCstTblHokanNissuu");
                Grid.ROSetteiList.Add("LBaiTblHokanNissuu");
                Grid.ROSetteiList.Add("LTekTblHokanNissuu");
                Grid.ROSetteiList.Add("LZaiTblHokanNissuu");
                Grid.ROSetteiList.Add("AutoLogDeleteMode");
            }
            
            // JM shares this form's Database and UOP; FormClosing calls its ExistsSetErr when the
            // grid reports changes.
            JM = new OrderFileChecker();
            JM.Database = Database;
            JM.CL_Set = UOP;

            // Restores the tree pane width from the private FORMPOS value that FormClosing saves.
            // A stored 0 or a negative value falls back to 200, so a saved -5 gives a 200-pixel
            // left pane.
            int fp = SettingStore.GetInt(this.Name, "FORMPOS", "Local", SplitPnl.SplitterDistance, AttribType.prv);
            if (fp <= 0) { fp = 200; }
            SplitPnl.SplitterDistance = fp;
            FormEnvironment.SetFill(SplitPnl, this, BarHeader.Bottom, Footer.Height);

            // The suffix is one of three messages, chosen by TaishouAtr. The title becomes the
            // slot function's text plus the suffix, and the caption wraps the designer text in
            // parentheses, so a title "T" gives the caption "T(EnvSet)".
            string strTaisho = MessageTranslator.TransMsg(45042);
            if (TaishouAtr == AttribType.prv) strTaisho = MessageTranslator.TransMsg(45043);
            else if (TaishouAtr == AttribType.pub) strTaisho = MessageTranslator.TransMsg(45044);
            BtnTitle.Text = FrmFuncs[FrmNum].Text + strTaisho;
            Text = BtnTitle.Text + "(" + Text + ")";

            // In this table, VV holds the key passed to the grid (a user ID, a group ID or ALL)
            // and DD the text shown. The table is bound to CBxGroup only after all rows are added.
            DataTable dt = new DataTable();
            dt.Columns.Add("VV", typeof(string));
            dt.Columns.Add("DD", typeof(string));
            DataRow row;
            CBxGroup.Items.Clear();
            // At the private level the current user is added first. Other users come from the
            // USERS section only with fcCanSetOther rights; without those rights the combo is
            // disabled and stays on the current user.
            if (TaishouAtr == AttribType.prv)
            {
                //自分
                row = dt.NewRow();
                row["VV"] = AppGlobals.MyUserID;
                row["DD"] = AppGlobals.MyUserName;
                dt.Rows.Add(row);
                if (Permissions.MyKengenRW(FuncList.fcCanSetOther))
                {
                    //全員
                    MngeData2 F = new MngeData2(AppStartup.ReportDb);
                    // Each USERS entry except the current user becomes a row. The do/while handles
                    // the first record returned by GetSQL, then moves on with Next until it
                    // returns false.
                    if (F.GetSQL("select ENTRY,STRVAL from " + AppStartup.MngeTbl + " where USERID=" + Database.QuoteValue("ALL") + " and SECTION='USERS'"))
                    {
                        do
                        {
                            if (F.Entry != AppGlobals.MyUserID)
                            {
                                row = dt.NewRow();
                                row = dt.NewRow();
                                row["VV"] = F.Entry;
                                row["DD"] = F.StrVal;
                                dt.Rows.Add(row);
                            }
                        } while (F.Next());
                    }
                }
                else
                {
                    CBxGroup.Enabled = false;
                }
                // Without fcPrvLevelSettei rights the user list can still be browsed, but the grid
                // is read-only.
                LblGroup.Text = MessageTranslator.TransMsg(29292);
                if (!Permissions.MyKengenRW(FuncList.fcPrvLevelSettei))
                {
                    Grid.ReadOnly = true;
                }
            }
            else if (TaishouAtr == AttribType.pub)
            {
                //共通
                MngeData2 F = new MngeData2(AppStartup.ReportDb);
                row = dt.NewRow();
                // Group level: one row per GROUPS entry, with TEXTVAL as the display text. If
                // GetSQL returns false, the grid becomes read-only and the combo stays empty,
                // which Shown then reports.
                if (F.GetSQL("select ENTRY,TEXTVAL from " + AppStartup.MngeTbl + " where USERID=" + Database.QuoteValue("ALL") + " and SECTION='GROUPS'"))
                {
                    do
                    {
                        row = dt.NewRow();
                        row["VV"] = F.Entry;
                        row["DD"] = F.TextVal;
                        dt.Rows.Add(row);
                    } while (F.Next());
                }
                else
                {
                    Grid.ReadOnly = true;
                }
                LblGroup.Text = MessageTranslator.TransMsg(29293);
                // Writing at group level also needs fcGrpLevelSettei rights.
                if (!Permissions.MyKengenRW(FuncList.fcGrpLevelSettei))
                {
                    Grid.ReadOnly = true;
                }
            }
            else
            {
                MngeData2 F = new MngeData2(AppStartup.ReportDb);
                //共通1
                row = dt.NewRow();
                // Any other attribute edits the single ALL key, so the combo holds one row and is
                // disabled; writing needs fcAllLevelSettei rights.
                row["VV"] = "ALL";
                row["DD"] = "ALL";
                dt.Rows.Add(row);
                LblGroup.Text = MessageTranslator.TransMsg(29293);
                CBxGroup.Enabled = false;
                if (!Permissions.MyKengenRW(FuncList.fcAllLevelSettei))
                {
                    Grid.ReadOnly = true;
                }
            }
            // MainMenuColor is applied to the title button only when it parses and is fully opaque
            // (alpha 255). A translucent or unparsable value leaves the designer color in place.
            if (TextExtensions.isNotNull(AppConfig.MainMenuColor))
            {
                Color? c = Dialogs.GetColorFromStr(AppConfig.MainMenuColor);

                if (c != null)
                {
                    if (c.Value.A == 255)
                    {
                        BtnTitle.BackColor = c.Value;
                    }
                }
            }
            // AcceptChanges runs before binding. Binding can raise SelectedIndexChanged, but that
            // handler does nothing yet, because TrVw has no nodes until StartMakeTrVw runs below.
            dt.AcceptChanges();
            CBxGroup.DataSource = dt;
            CBxGroup.ValueMember = "VV";
            CBxGroup.DisplayMember = "DD";
            // At group level the user's own group is preselected unless it is ALL; otherwise the
            // first bound row stays selected.
            if (TaishouAtr == AttribType.pub && AppGlobals.MyGroupID != "ALL")
            {
                CBxGroup.SelectedValue = AppGlobals.MyGroupID;
            }
            // The grid is initialized for the attribute before StartMakeTrVw clears it under the
            // selected key.
            Grid.GridInitialize(this.TaishouAtr);

            TrVw.ImageList = MainForm6.Instance.ImageForMenu;
            StartMakeTrVw(funcStPoint, this.TaishouAtr);
            // The search box gets its handlers in code: a click runs the search, and KeyDown maps
            // Enter and the main and sub keys.
            EdtSearch.Click += new EventHandler(BtnSearch_Click);
            EdtSearch.KeyDown += new KeyEventHandler(EdtSearch_KeyDown);

            // The first line of the guidance text depends on the level; four fixed messages
            // follow, one per line.
            string informationStr = MessageTranslator.TransMsg(29294);
            if (TaishouAtr == AttribType.prv)
                informationStr = MessageTranslator.TransMsg(29295);

            label1.Text = informationStr + "\r\n" +
                          MessageTranslator.TransMsg(29296) + "\r\n" +
                          MessageTranslator.TransMsg(29297) + "\r\n" +
                          MessageTranslator.TransMsg(29298) + "\r\n" +
                          MessageTranslator.TransMsg(29299);
            // All change flags start clear, so closing without edits skips both the save prompt
            // and the SetGroupName/ExistsSetErr step.
            Grid.HenkouAri = false; Grid.HenkouNasi = true;
            Grid.HenkouMada = false; ViewStyleHenkouAri = false;
            NaijiStatusHenkouAri = false;
            EdtSearch.ImeMode = AppConfig.IMEOn;

            EdtSearch._ImeMode = AppConfig.IMEOn;
            // The same hint goes on the box, its inner editor, the caption label and the button,
            // so it shows wherever the pointer rests.
            SetHint(EdtSearch, cKensakuStr);
            SetHint(EdtSearch.EdtiEdCb0, cKensakuStr);
            SetHint(EdtSearch.EdtiEdCb0.EdCbEdt0, cKensakuStr);
            SetHint(EdtSearch.CaptionLabel, cKensakuStr);
            SetHint(EdtSearch.TEditBtnBtn0, MessageTranslator.TransMsg(29300));

            AppConfig.SetHint(BtnTouroku, AppConfig.KeyMainBtn);
            // The button hint lists Enter plus the sub key, for example "Enter,F5" when KeySubBtn
            // is F5. The comma is added only when the key text is not empty.
            string strKeiSubeitai = AppConfig.KeySubBtn.ToString();
            if (TextExtensions.isNotNull(strKeiSubeitai)) strKeiSubeitai = "," + strKeiSubeitai;
            AppConfig.SetHint(Hint, EdtSearch.TEditBtnBtn0, "Enter" + strKeiSubeitai);

            // Copies the calendar range and default date from AppConfig into AppGlobals before any
            // editing starts.
            AppGlobals.CalendarRange = AppConfig.CalendarRange;
            AppGlobals.PGntCrtRange = AppConfig.PGntCrtRange;
            AppGlobals.DefDate_Org = AppConfig.DefDate;
            Grid.CellDoubleClick += new DataGridViewCellEventHandler(Grid_CellDoubleClick);
            // A stored G45 of 2 is reset to 0 and logged with the old and new choice text, where
            // the new text is ddDict[0]. Tax45 gets the same treatment below.
            if (AppConfig.G45 == 2) //詳細在庫
            {
                AppConfig.G45 = 0;
                AppStartup.Log.Write(1, AppStartup.Ui.MakeSetteiMsg_withRoot(MessageTranslator.TransMsg(38449), AppStartup.Pipeline.G45), dBikou: "｢" + MessageTranslator.TransMsg(11456) + "｣ → ｢" + AppStartup.Pipeline.G45.ddDict[0] + "｣");
            }
            if (AppConfig.Tax45 == 2) //税率ごと消費税集計
            {
                AppConfig.Tax45 = 0;
                AppStartup.Log.Write(1, AppStartup.Ui.MakeSetteiMsg_withRoot(MessageTranslator.TransMsg(38449), AppStartup.Pipeline.Tax45), dBikou: "｢" + MessageTranslator.TransMsg(11456) + "｣ → ｢" + AppStartup.Pipeline.Tax45.ddDict[0] + "｣");
            }
            // Export entries are appended to the inherited MenuMain; the manual export entry is
            // added only in ManualMode.
            MacroMenuItem menuitem = null;

            //Xlsファイル作成
            menuitem = new MacroMenuItem();
            menuitem.Name = "MenuXls";
            menuitem.Size = new System.Drawing.Size(152, 22);
            menuitem.Text = MessageTranslator.TransMsg(46521);
            menuitem.Click += new System.EventHandler(MenuXls_Click);
            MenuMain.Items.Add(menuitem);

            menuitem = new MacroMenuItem();
            menuitem.Name = "MenuXlsTab";
            menuitem.Size = new System.Drawing.Size(152, 22);
            menuitem.Text = MessageTranslator.TransMsg(46522);
            menuitem.Click += new System.EventHandler(MenuXlsTab_Click);
            MenuMain.Items.Add(menuitem);

            if (AppConfig.ManualMode)
            {
                menuitem = new MacroMenuItem();
                menuitem.Name = "MenuXlsForManual";
                menuitem.Size = new System.Drawing.Size(152, 22);
                menuitem.Text = MessageTranslator.TransMsg(46534);
                menuitem.Click += new System.EventHandler(MenuXlsForManual_Click);
                MenuMain.Items.Add(menuitem);
            }
        }

        /// <summary>
        /// Ignores header double-clicks (row -1). For the five color settings, and only with
        /// read/write rights to the setting's function, it writes the ColorDialog result into the
        /// value cell as an HTML color string. An unnamed color with red 255, green 0 and blue 0
        /// becomes "#FF0000".
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int r = e.RowIndex;
            if (r < 0) { return; }
            ConfigItem s = (ConfigItem)Grid.Rows[r].Tag;
            if (s != null && Permissions.MyKengenRW(s.ParentFnc) && 
                TextExtensions.In(s.Name, "MainMenuColor", "RequiredColorChange", "NeedColorChange", "SKubu15Color", "SKubu13Color"))
            {
                ColorDialog MyDialog = new ColorDialog();
                if(MyDialog.ShowDialog() == DialogResult.OK)
                {
                    Color c = MyDialog.Color;
                    // Focus, the current cell and BeginEdit make EditingControl exist so it can
                    // take the text. Validate then commits the text, and the grid's combo handler
                    // is called by hand to run its change processing.
                    Grid.Focus();
                    Grid.CurrentCell = Grid[Grid.ValCol, r];
                    Grid.BeginEdit(false);
                    Grid.EditingControl.Text = ColorTranslator.ToHtml(MyDialog.Color);
                    Validate();
                    Grid.On_dataGridViewComboBox_SelectedIndexChanged(null, null);
                }
                MyDialog.Dispose();
            }
        }

        private void EnvSet_Shown(object sender, EventArgs e)
        {
            // The panel check runs only when ButtonBarPanel.Instance exists.
            if (ButtonBarPanel.Instance != null) 
                FormEnvironment.CheckPnlInPnl(ButtonBarPanel.Instance);
            // A group level with no groups in the combo gets a message and a read-only grid.
            if (TaishouAtr == AttribType.pub && CBxGroup.Items.Count == 0)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(45045), null);
                Grid.ReadOnly = true;
            }

            // Counts every setting under a function that has child functions, leaving out fcNoSet
            // and titles that start with "●●", and logs each one as Name/Title. If any are found,
            // the message box shows and the method returns; if none are found, the clean result is
            // logged.
            if (AppConfig.DevelopMode)
            {
                //開発用の管理機能を追加
                int KanryouCount = 0;
                AppStartup.Log.Write(0, "<for ---- DevelopMode!!!>\r\nMattan no TreeNode ni tsuiteinai Settei wo sagashimasu.");
                foreach(FuncItem fn in FuncList.AllFuncList)
                {
                    // Leaf functions are skipped, so only settings attached to non-leaf functions
                    // are reported.
                    if (fn.ChildFuncs.Count == 0) continue;
                    if (fn == FuncList.fcNoSet) continue;
                    FuncGroup funcs = PanelHost.GetFunc_Sets(fn);
                    if (funcs != null)
                    {
                        foreach(ConfigItem v in funcs.Items)
                        {
                            if (v.Title.StartsWith("●●")) continue;
                            KanryouCount ++;
                            AppStartup.Log.Write(1, v.Name + "/" + v.Title);
                        }
                    }
                }
                if (KanryouCount > 0)
                {
                    Dialogs.MsgS("<for ---- DevelopMode!!!>\r\nMattan no TreeNode ni tsuiteinai Settei ga arimashita.\r\ngaitou suru Settei wo XJRNL ni kakidasimasita.\r\nSettei ga tadashii Node no ichi ni aruka kakunin shitekudasai.\r\ntadashikereba jikai no Check de taisyougai ni naruyouni ProgramSource wo syuuseishitekudasai.");
                    return;
                }
                AppStartup.Log.Write(1, "<for ---- DevelopMode!!!>\r\nMattan no TreeNode ni tsuiteinai Settei wa arimasendeshita.");
            }
        }

        /// <summary>
        /// Enter runs the search, the main key clicks BtnTouroku, and the sub key clicks the search
        /// box's button; other keys pass through untouched.
        /// </summary>
        private void EdtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                //Enter
                BtnSearch_Click(sender, e);
            }
            else if (e.KeyCode == AppConfig.KeyMainBtn)
            {
                FormEnvironment.ClickV(this.BtnTouroku, ref e);
            }
            else if (e.KeyCode == AppConfig.KeySubBtn)
            {
                FormEnvironment.ClickV(this.EdtSearch.TEditBtnBtn0, ref e);
            }
        }

        /// <summary>
        /// The main key clicks BtnTouroku anywhere on the form. The base handler still runs
        /// afterwards, for that key and every other key.
        /// </summary>
        public override void TM00_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == AppConfig.KeyMainBtn)
            {
                FormEnvironment.ClickV(this.BtnTouroku, ref e);
            }
            base.TM00_KeyDown(sender, e);
        }

        /// <summary>
        /// First, any borrowed panel that still has a parent is handed back to
        /// ButtonBarPanel.Instance, with its Tag cleared and Dock set to None. A true argument
        /// shows PnlHeader and sizes the upper pane to it; false hides the header so a setting
        /// panel can fill that pane. Both paths reset GridY to -1.
        /// </summary>
        private void PnlView_Visible(bool viewOn)
        {
            if (SetHenkouMae != null && SetHenkouMae.Parent != null)
            {
                ButtonBarPanel.Instance.Controls.Add(SetHenkouMae);
                SetHenkouMae.Tag = null;
                SetHenkouMae.Dock = DockStyle.None;
            }

            if (viewOn)
            {
                PnlHeader.Visible = true;
                // The pane is sized from PnlHeader's current height first, and only then is the
                // header docked to fill it.
                SplitPnlSet.SplitterDistance = PnlHeader.Height;
                PnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else
            {
                PnlHeader.Visible = false;
                PnlHeader.Dock = DockStyle.None;
            }
            ButtonBarPanel.Instance.GridY = -1;
        }

        /// <summary>
        /// Returns to header view before a redraw. HenkouMada is raised here and lowered by
        /// HyoujiGrid's finally block. Set and SetHenkouMae are dropped, and every row Tag is
        /// nulled.
        /// </summary>
        private void PnlView_All()
        {
            PnlView_Visible(true);
            Grid.HenkouMada = true;
            Set = null;
            SetHenkouMae = null;
            //再表示で必要
            for (int r = 0; r < Grid.Rows.Count; r++)
            {
                Grid.Rows[r].Tag = null;
            }
        }

        /// <summary>
        /// Rebuilds the color dictionary only when NeedMentBunrColorDict is set, then clears the
        /// flag so repeated saves do not rebuild it again.
        /// </summary>
        private void BunrColorDict()
        {
            if (NeedMentBunrColorDict)
            {
                Dialogs.MakeBunrColorDict();
                NeedMentBunrColorDict = false;
            }
        }

        /// <summary>
        /// Works in this order: clear the flag, mark the slot fcClose, save the splitter, commit
        /// changed ButtonBarPanel sub-grids, then save the main grid if the user agrees. e.Cancel
        /// is never set here, so the close goes ahead whatever the user answers.
        /// </summary>
        private void EnvSet_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClosingHenkouHaneiFlg = false;
            FrmFuncs[FrmNum] = FuncList.fcClose;
            SettingStore.SetInt("", this.Name, "FORMPOS", "Local", this.SplitPnl.SplitterDistance, AttribType.prv);
            // Each changed sub-grid on ButtonBarPanel.Instance is committed by clicking its own
            // register button.
            if (ButtonBarPanel.Instance != null)
            {
                //備考１～５
                if (ButtonBarPanel.Instance.GridTxtBetumei.Changed) FormEnvironment.Click(ButtonBarPanel.Instance.BtnBetumeiTouroku, true);
                //マイセレクト
                if (ButtonBarPanel.Instance.GrdMySelect.Changed) FormEnvironment.Click(ButtonBarPanel.Instance.BtnMySelectTouroku, true);
                //請外仕掛
                if (ButtonBarPanel.Instance.GridHimoku.Changed) FormEnvironment.Click(ButtonBarPanel.Instance.BtnHimokuTouroku, true);
                //利用者ボタン
                if (ButtonBarPanel.Instance.GridUserBtn.Changed) FormEnvironment.Click(ButtonBarPanel.Instance.BtnUserBtnTouroku, true);
            }
            // Saves only when HenkouAri is set and the user confirms, writing under the trimmed
            // CBxGroup key. An exception is rolled back through RBTransErr and does not stop the
            // close.
            if (Grid.HenkouAri && Dialogs.MsgDlg(MessageTranslator.TransMsg(29301)))
            {
                try
                {
                    ClosingHenkouHaneiFlg = true;
                    UOP.BeginTrans(MessageTranslator.TransMsg(29302), true);
                    Grid.UpdateRows(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)));
                    UOP.EndTrans(MessageTranslator.TransMsg(29302));
                }
                catch (Exception ex)
                {
                    UOP.RBTransErr(MessageTranslator.TransMsg(29302), ex);
                }
            }
            // When Grid.HenkouNasi is false, SetGroupName and JM.ExistsSetErr run; Load sets it to
            // true.
            if (!Grid.HenkouNasi)
            {
                PanelHost.SetGroupName();
                JM.ExistsSetErr();
            }
            BunrColorDict();
            // Hands any borrowed panel back to ButtonBarPanel.Instance before the form goes away.
            PnlView_Visible(true);
        }

        /// <summary>
        /// Offers the restart only when FormClosing started a save and a view style change was
        /// recorded; a declined prompt leaves the flag as it was.
        /// </summary>
        private void EnvSet_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ClosingHenkouHaneiFlg)
            {
                if (ViewStyleHenkouAri
                    && Dialogs.MsgDlg(MessageTranslator.TransMsg(29303) + "\r\n\r\n" + MessageTranslator.TransMsg(29142), SystemIcons.Information))
                {
                    ViewStyleHenkouAri = false;
                    SharedState.Vocabulary.Saikidou("");                                                                                 //再起動
                }
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Works depth-first. Each child of pf that the user has rights to and that is shown at
        /// level atr becomes a node under TN, with its tooltip, icon and FuncItem Tag, and its own
        /// children follow. A child without rights, or hidden at atr, hides its whole subtree.
        /// </summary>
        public void AddChildFuncNodes(TreeNode TN, FuncItem pf, AttribType atr)
        {
            TreeNode NodeBuf = null;
            if (pf.ChildFuncs.Count > 0)
            {
                foreach (FuncItem child in pf.ChildFuncs)
                {
                    if (Permissions.MyKengen(child) == TKengen.None) continue;
                    if (!FuncList.HyoujiFuncByAtr(child, atr)) continue;
                    NodeBuf = TN.Nodes.Add(child.Text);
                    NodeBuf.ToolTipText = child.Name;
                    NodeBuf.ImageIndex = FormEnvironment.GetImegeIndex(child);
                    NodeBuf.Tag = child;
                    this.AddChildFuncNodes(NodeBuf, child, atr);
                }
            }
        }

        /// <summary>
        /// Rebuilds the normal tree rooted at fc: it clears the grid under the current key and
        /// removes the nodes, then adds fc and its visible descendants and expands everything. Tag
        /// "N" makes TrVw_AfterSelect redraw the grid on selection. If fc itself is hidden at atr,
        /// the tree stays empty and Tag is left unchanged. Errors are shown, not thrown.
        /// </summary>
        public void StartMakeTrVw(FuncItem fc, AttribType atr)
        {
            try
            {
                TreeNode NodeBuf = null;
                Grid.Update_Clear(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), true);
                TrVw.Nodes.Clear();
                if (!FuncList.HyoujiFuncByAtr(fc, atr)) return;
                NodeBuf = TrVw.Nodes.Add(fc.Text);
                NodeBuf.ImageIndex = FormEnvironment.GetImegeIndex(fc);
                NodeBuf.Tag = fc;
                this.AddChildFuncNodes(NodeBuf, fc, atr);
                TrVw.ExpandAll();
                TrVw.Tag = "N";
            }
            catch (Exception e)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29304), e);
            }
        }

        /// <summary>
        /// Clears the grid under the current key, then writes every row of pf for atr.
        /// </summary>
        private void EnvSet_Forms(FuncItem pf, AttribType atr)
        {
            Grid.Update_Clear(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), true);
            Grid.WriteGridAll(pf, TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), atr);
        }

        /// <summary>
        /// Below the private level, TranIntfSenyou is never listed. Otherwise the grid is cleared
        /// under the key and only st's line is written.
        /// </summary>
        private void EnvSet_Forms(ConfigItem st)
        {
            if (TaishouAtr != AttribType.prv)
            {
                if (st == PanelHost.TranIntfSenyou) return;
            }
            Grid.Update_Clear(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), true);
            Grid.WriteLine(st);
        }

        /// <summary>
        /// Single entry point that HyoujiGrid uses to write a whole function.
        /// </summary>
        private void EnvSet_FormsAll(FuncItem pf, AttribType atr)
        {
            EnvSet_Forms(pf, atr);
        }

        /// <summary>
        /// Every CBxGroup key passes through here before it reaches the grid or PubUserName, so "
        /// G01 " becomes "G01".
        /// </summary>
        private string TrimKey(string key)
        {
            return key.Trim();
        }

        /// <summary>
        /// When the grid has a current row, selects the top-level node whose FuncItem owns that
        /// row's setting. SkipTrVw_AfterSelectFlg is held around the assignment so the selection
        /// does not redraw the grid.
        /// </summary>
        public void SetTrVwSelectedNodeWhenNull()
        {
            if (Grid.CurrentRow != null)
            {
                foreach (TreeNode nd in TrVw.Nodes)
                {
                    // Only top-level nodes are compared. If the matching node is already selected,
                    // the loop ends with no change.
                    if (nd.Tag == ((ConfigItem)Grid.CurrentRow.Tag).ParentFnc)
                    {
                        if (TrVw.SelectedNode == TrVw.Nodes[nd.Index]) break;
                        SkipTrVw_AfterSelectFlg = true;
                        TrVw.SelectedNode = TrVw.Nodes[nd.Index];
                        SkipTrVw_AfterSelectFlg = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the grid for nd under the selected key. A node without a Tag leaves the grid as
        /// it is. Errors are shown, and the finally block clears PubUserName and HenkouMada in
        /// every case.
        /// </summary>
        public void HyoujiGrid(TreeNode nd, AttribType atr)
        {
            try
            {
                if (TrVw.SelectedNode == null)
                {
                    SetTrVwSelectedNodeWhenNull();
                }
                if (nd.Tag != null)
                {
                    PnlView_All();
                    // PubUserName holds the key only while ResetSetAll and the row writes run; the
                    // finally block empties it again.
                    ConfigManager.PubUserName = TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false));
                    PanelHost.ResetSetAll();
                    // A FuncItem node shows all of its function's rows. A ConfigItem node writes
                    // its parent function's rows and then goes through the ConfigItem overload,
                    // which clears first and writes its own line.
                    if (TrVw.SelectedNode.Tag is FuncItem)
                    {
                        FuncItem fc = (FuncItem)TrVw.SelectedNode.Tag;
                        EnvSet_FormsAll(fc, atr);
                    }
                    else
                    {
                        ConfigItem st = (ConfigItem)TrVw.SelectedNode.Tag;
                        EnvSet_FormsAll(st.ParentFnc, atr);
                        EnvSet_Forms(st);
                    }
                }
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29306), ex);
            }
            finally
            {
                ConfigManager.PubUserName = "";
                Grid.HenkouMada = false;
            }
        }

        /// <summary>
        /// Returns at once while SkipTrVw_AfterSelectFlg is set. Its behaviour depends on TrVw.Tag:
        /// "N" redraws, and any other value only moves the grid's current cell.
        /// </summary>
        private void TrVw_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SkipTrVw_AfterSelectFlg) return;
            // When nothing is selected, the first root is selected. In WinForms that assignment
            // raises AfterSelect again before this call continues.
            if (TrVw.SelectedNode == null) { TrVw.SelectedNode = TrVw.Nodes[0]; }
            // Under "N" the grid is redrawn and EdtFuncSetumei shows the function text, plus its
            // Setumei when that is not empty: Text "Orders" with Setumei "daily" gives " Orders :
            // daily".
            if (TrVw.Tag.ToString() == "N")
            {
                HyoujiGrid(TrVw.SelectedNode, TaishouAtr);
                if (TrVw.SelectedNode.Tag != null)
                {
                    FuncItem fc = (FuncItem)TrVw.SelectedNode.Tag;
                    EdtFuncSetumei.Text = " " + fc.Text;
                    if (fc.Setumei != "") { EdtFuncSetumei.Text += " : " + fc.Setumei; }
                }
            }
            else
            {
                FuncItem dov = (FuncItem)TrVw.SelectedNode.Tag;
                // Every row is checked, so the current cell ends on the last row whose setting
                // belongs to the selected function.
                foreach (DataGridViewRow row in Grid.Rows)
                {
                    if (((ConfigItem)row.Tag).ParentFnc == dov)
                    {
                        Grid.CurrentCell = Grid[0, row.Index];
                    }
                }
            }
        }

        /// <summary>
        /// Nothing happens until the tree has nodes. Otherwise, rows edited under the previous key
        /// (pUserName) are saved first. The grid is then redrawn for the new key, and that key is
        /// remembered for the next change.
        /// </summary>
        private void CBxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TrVw.Nodes.Count > 0)
            {
                if (pUserName != "") Grid.UpdateRows(TrimKey(pUserName));
                if (TrVw.SelectedNode == null) { TrVw.SelectedNode = TrVw.Nodes[0]; }
                HyoujiGrid(TrVw.SelectedNode, TaishouAtr);
                pUserName = Dialogs.ConvS(CBxGroup.SelectedValue, false);
            }
        }

        /// <summary>
        /// Re-runs the selection handler so that double-clicking the node that is already selected,
        /// which raises no AfterSelect, still redraws. The null event argument is not read there.
        /// </summary>
        private void TrVw_DoubleClick(object sender, EventArgs e)
        {
            TrVw_AfterSelect(sender, null);
        }

        /// <summary>
        /// Keeps equal margins on both sides of the search box. With SplitterDistance 219 and Left
        /// 6, the width becomes 219 - 12 = 207.
        /// </summary>
        private void SplitPnl_Panel1_SizeChanged(object sender, EventArgs e)
        {
            if (EdtSearch.Visible)
            {
                EdtSearch.Width = SplitPnl.SplitterDistance - (EdtSearch.Left * 2);
            }
        }

        /// <summary>
        /// Half-width and full-width spaces both become commas, then Dialogs.CutStr is called until
        /// Str is empty, and each call adds one term. The loop depends on CutStr shortening Str.
        /// </summary>
        public void SetKensakuList(string Str)
        {
            KensakuList.Clear();
            Str = Str.Replace(" ", ",");
            Str = Str.Replace("　", ",");
            while (TextExtensions.isNotNull(Str))
            {
                KensakuList.Add(Dialogs.CutStr(ref Str));
            }
        }

        /// <summary>
        /// Every term must appear, and case is ignored: with terms "AB" and "cd", the text "abCDe"
        /// matches, but "abe" does not.
        /// </summary>
        public bool Found(string funcstr)
        {
            if (KensakuList.Count == 0) return true;
            bool bl = true;
            foreach (string str in KensakuList)
            {
                bl = bl && funcstr.ToUpper().Contains(str.ToUpper());
            }
            return bl;
        }

        /// <summary>
        /// Matches when the title, the comment or the name alone contains every term. List and
        /// dictionary choices (except for bool settings and cMiteigi entries) are joined without
        /// separators and searched as one string. A term can therefore span two choices: "AB"
        /// matches the choices "xA" and "By" through "xABy".
        /// </summary>
        public bool Found(ConfigItem st)
        {
            bool rtn = false;
            rtn = Found(st.Title) || Found(st.Comment) || Found(st.Name);
            if (st.ddList != null)
            {
                string s = "";
                foreach (string item in st.ddList)
                {
                    if (st.DefVal is bool) continue;
                    if (item == AppGlobals.cMiteigi) continue;
                    s += item;
                }
                if (TextExtensions.isNotNull(s))
                {
                    rtn = rtn || Found(s);
                }
            }
            if (st.ddDict != null)
            {
                string s = "";
                foreach (var item in st.ddDict)
                {
                    if (st.DefVal is bool) continue;
                    if (item.Value == AppGlobals.cMiteigi) continue;
                    s += item.Value;
                }
                if (TextExtensions.isNotNull(s))
                {
                    rtn = rtn || Found(s);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Nests pf's ancestors under N1, one level per ancestor, so the parent comes first and its
        /// own parent sits below it. It returns true on reaching fcRoot (which is not added), or
        /// after adding fcS_User, fcSettei, fcS_Sys or fcDatabase. An ancestor without rights, or
        /// hidden at atr, returns false. A null or fcNoSet parent returns true at once.
        /// </summary>
        private bool AddTrVw(TreeNode N1, FuncItem pf, AttribType atr)
        {
            bool rlt = true;
            TreeNode NodeBuf = null;
            if (pf.ParentFunc != null && pf.ParentFunc != AppStartup.FileLib.fcNoSet)
            {
                if (Permissions.MyKengen(pf.ParentFunc) == TKengen.None) return false;
                if (!FuncList.HyoujiFuncByAtr(pf.ParentFunc, atr)) return false;
                if (TextExtensions.In(pf.ParentFunc, FuncList.fcRoot)) { return true; }
                NodeBuf = N1.Nodes.Add(pf.ParentFunc.Text);
                NodeBuf.ToolTipText = pf.ParentFunc.Name;
                NodeBuf.ImageIndex = FormEnvironment.GetImegeIndex(pf.ParentFunc);
                NodeBuf.Tag = pf.ParentFunc;
                if (TextExtensions.In(pf.ParentFunc, FuncList.fcS_User, FuncList.fcSettei, FuncList.fcS_Sys, FuncList.fcDatabase)) { return true; }
                rlt = this.AddTrVw(NodeBuf, pf.ParentFunc, atr);
            }
            return rlt;
        }

        /// <summary>
        /// Search rebuild: the tree is cleared and refilled only with the functions that own
        /// matching settings, and the grid gets one line per match. An empty search text shows a
        /// message and changes nothing.
        /// </summary>
        private void MakeTrVw(string aim)
        {
            if (TextExtensions.isNull(aim))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(29307));
                return;
            }
            TrVw.Nodes.Clear();
            this.Grid.AllowUserToAddRows = true;
            Grid.Update_Clear(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), true);
            SetKensakuList(aim);
            // The previous PubUserName is saved and restored in finally, unlike HyoujiGrid, which
            // empties it.
            string s = ConfigManager.PubUserName;
            try
            {
                Grid.ClearRows();
                ConfigManager.PubUserName = TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false));
                PanelHost.ResetSetAll();
                foreach (FuncGroup st in PanelHost.SetList)
                {
                    if (st.Func == AppStartup.FileLib.fcNoSet) continue;
                    foreach (ConfigItem Nodetag in st.Items)
                    {
                        // Filters applied in order: TranIntfSenyou outside the private level,
                        // search match, then attribute. The pub level drops sys settings, and the
                        // prv level drops both sys and pub settings.
                        if (TaishouAtr != AttribType.prv && Nodetag == PanelHost.TranIntfSenyou) continue;
                        if (!Found(Nodetag)) continue;
                        if (TaishouAtr == AttribType.pub && Nodetag.Attribute == AttribType.sys) continue;
                        if (TaishouAtr == AttribType.prv && TextExtensions.In(Nodetag.Attribute, AttribType.sys, AttribType.pub)) continue;
                        bool bl = false;
                        // Only top-level nodes are checked. A function already listed gets the row
                        // directly, without another ancestor chain.
                        foreach (TreeNode nd in TrVw.Nodes)
                        {
                            if (nd.Tag == Nodetag.ParentFnc)
                            {
                                bl = true;
                                break;
                            }
                        }
                        if (bl)
                        {
                            Grid.WriteLine(Nodetag);
                        }
                        else
                        {
                            // A new top-level node is added for the owning function. If AddTrVw
                            // rejects its ancestor chain, the whole node, including any ancestors
                            // already added, is removed and the setting is not listed.
                            TreeNode N1 = TrVw.Nodes.Add(Nodetag.ParentFnc.Text);
                            N1.ImageIndex = FormEnvironment.GetImegeIndex(Nodetag.ParentFnc);
                            N1.Tag = Nodetag.ParentFnc;
                            if (this.AddTrVw(N1, Nodetag.ParentFnc, TaishouAtr))
                            {
                                Grid.WriteLine(Nodetag);
                            }
                            else 
                            { 
                                TrVw.Nodes.Remove(N1); 
                            }
                        }
                    }
                }
                TrVw.ExpandAll();
                // Tag "K" makes later selections move the current cell instead of redrawing, so
                // the search rows stay.
                TrVw.Tag = "K";
                Grid.AllowUserToAddRows = false;
                Grid.HenkouAri = false; ViewStyleHenkouAri = false;
                if (TrVw.Nodes.Count == 0)
                {
                    //見つかりませんでした。
                    Dialogs.MsgS(MessageTranslator.TransMsg(29308));
                }
            }
            finally
            {
                ConfigManager.PubUserName = s;
            }
        }

        /// <summary>
        /// Searches with the trimmed box text and reports any exception instead of throwing it.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                MakeTrVw(EdtSearch._StrVal.Trim());
            }
            catch (Exception ex)
            {
                //検索中にエラーが発生しました
                AppStartup.Err.Show(MessageTranslator.TransMsg(29309), ex);
            }
        }

        /// <summary>
        /// Saves the grid under the trimmed CBxGroup key inside one UOP transaction. An exception
        /// anywhere in the try block is rolled back through RBTransErr, which skips the restart
        /// prompt.
        /// </summary>
        public void Touroku()
        {
            try
            {
                UOP.BeginTrans(MessageTranslator.TransMsg(29302), true);
                // Validate and EndEdit push the value still being typed into the grid before
                // UpdateRows reads it.
                Validate();
                Grid.EndEdit();
                Grid.UpdateRows(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)));
                Grid.HenkouAri = false;
                if (NaijiStatusHenkouAri)
                {
                    AppConfig.NaijiKesikomi = AppConfig.NaijiStatus + 1;                                                  //内示状況
                }
                NaijiStatusHenkouAri = false;
                UOP.EndTrans(MessageTranslator.TransMsg(29302));
                // After a successful commit, a recorded view style change offers Saikidou. The
                // flag is then cleared whatever the answer.
                if (ViewStyleHenkouAri
                    && Dialogs.MsgDlg(MessageTranslator.TransMsg(29303) + "\r\n\r\n" + MessageTranslator.TransMsg(29142), SystemIcons.Information))
                {
                    ViewStyleHenkouAri = false;
                    SharedState.Vocabulary.Saikidou("");                                                                                 //再起動
                }
                ViewStyleHenkouAri = false;
            }
            catch (Exception ex)
            {
                UOP.RBTransErr(MessageTranslator.TransMsg(29302), ex);
            }
            // Runs whether the save committed or was rolled back.
            BunrColorDict();
        }

        /// <summary>
        /// After saving, the selection handler is re-run for the current node so the grid is
        /// redrawn (in "N" mode); then MainForm6 reapplies its row colors.
        /// </summary>
        public void BtnTouroku_Click(object sender, EventArgs e)
        {
            Touroku();
            if (TrVw.Nodes.Count > 0) TrVw_AfterSelect(sender, new TreeViewEventArgs(TrVw.SelectedNode));
            MainForm6.Instance.MeisaiColor();                              //明細の色分け
        }

        /// <summary>
        /// Keeps ButtonBarPanel in step with the row entered. Pending user or call-button edits are
        /// committed first. When the row's setting owns a live panel that ButtonBarPanel.Instance
        /// holds, that panel replaces the header in SplitPnlSet.Panel1; otherwise the header is
        /// shown. The finally block then clicks one ButtonBarPanel button chosen by the setting.
        /// </summary>
        private void Grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                BtnTouroku.Enabled = true;
                // Pending changes on the user button or call button panels are committed when the
                // user moves to any row.
                if (ButtonBarPanel.Instance.Set == PanelHost.UserButton && ButtonBarPanel.Instance.UserBtnChanged)
                {
                    //rowenter on PnlTb の代わり
                    ButtonBarPanel.Instance.BtnUserBtnTouroku_Click(sender, e);
                }
                if (ButtonBarPanel.Instance.Set == PanelHost.YobidasiButton && ButtonBarPanel.Instance.UserBtnChanged)
                {
                    //rowenter on PnlTb の代わり
                    ButtonBarPanel.Instance.BtnYobidasiBtnTouroku_Click(sender, e);
                }
                if (Grid.Rows[e.RowIndex].Tag != null && Grid.Rows[e.RowIndex].Tag is ConfigItem)
                {
                    Set = ((ConfigItem)Grid.Rows[e.RowIndex].Tag).Panel;
                }
                else
                {
                    Set = null;
                }
                if (Set != null && !Set.IsDisposed)
                {
                    // For these five panels BtnTouroku is disabled, since those panels are
                    // committed through their own buttons.
                    if (TextExtensions.In(Set.Name, "PnlDate", "PnlMySelect", "PnlHimoku", "PnlUserBtn", "PnlTxtBetumei"))
                    {
                        BtnTouroku.Enabled = false;
                    }
                    ButtonBarPanel.Instance.Set = (ConfigItem)Grid.Rows[e.RowIndex].Tag;
                    // The DDList settings named here also need the name controls on ButtonBarPanel
                    // set up.
                    if (TextExtensions.In(ButtonBarPanel.Instance.Set, PanelHost.DDListDesName, PanelHost.DDListGenpName, PanelHost.DDListKensName, PanelHost.DDListNouhName, PanelHost.DDListSkyuName, PanelHost.DDListSActPrintName, PanelHost.DDListRActPrintName))
                    {
                        ButtonBarPanel.Instance.SetDesNameControls();
                    }
                    // A panel not held by ButtonBarPanel.Instance stays where it is; the return
                    // still runs the finally block below.
                    if (!ButtonBarPanel.Instance.Contains(Set)) { return; }
                    PnlView_Visible(false);
                    // The upper pane is sized to the panel's height before the panel is filled
                    // into it. SetHenkouMae and its Tag then record the borrow, so PnlView_Visible
                    // can hand the panel back.
                    SplitPnlSet.SplitterDistance = Set.Height;
                    FormEnvironment.SetFill(Set, SplitPnlSet.Panel1);
                    SetHenkouMae = Set;
                    ButtonBarPanel.Instance.GridY = e.RowIndex;
                    ButtonBarPanel.Instance.EnvSetFrm = this;
                    Set.Visible = true;
                    SetHenkouMae.Tag = this;
                }
                else
                {
                    PnlView_Visible(true);
                }
            }
            finally
            {
                // Runs for every row entered, including the early return above. The first matching
                // branch clicks one ButtonBarPanel button, and settings not listed trigger no
                // click.
                if (Grid.Rows[e.RowIndex].Tag != null && Grid.Rows[e.RowIndex].Tag is ConfigItem)
                {
                    ConfigItem item = (ConfigItem)Grid.Rows[e.RowIndex].Tag;
                    if (TextExtensions.In(item, PanelHost.ReadHeaderBetumei))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnBetumeiRead, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.WriteHeaderBetumei))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnBetumeiWrite, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.ColorStart, PanelHost.ColorChar))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnColorHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.HimokuStr))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnHimokuHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.UserButton))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnUserBtnHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.TeikUserSql))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnTeikUserSqlHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.YobidasiButton))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnYobidasiBtnHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.MySelect1, PanelHost.MySelect2, PanelHost.MySelect3, PanelHost.MySelect4, PanelHost.MySelect5, PanelHost.MySelect6, PanelHost.MySelect7, PanelHost.MySelect8, PanelHost.MySelect9, PanelHost.MySelect10, PanelHost.MySelect11, PanelHost.MySelect12, PanelHost.MySelect13, PanelHost.MySelect14, PanelHost.MySelect15, PanelHost.MySelect16, PanelHost.MySelect17, PanelHost.MySelect18, PanelHost.MySelect19, PanelHost.MySelect20))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnMySelectHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.MailMessageOrder, PanelHost.MailMessageWork, PanelHost.MailMessageGaic, PanelHost.MailMessageCons, PanelHost.MailMessagePlanList, PanelHost.MailMessageSeikNaiji, PanelHost.MailMessageIrai))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnMessageHyouji, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.MsgSendFromAdr, PanelHost.MsgSendFromAdr_Host, PanelHost.MsgSendFromAdr_Trml))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnKakusi, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.PBumoMeisaiChange))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnPBumoMeisaiCancel, true);
                    }
                    else if (TextExtensions.In(item, PanelHost.PBumoHintChange))
                    {
                        FormEnvironment.Click(ButtonBarPanel.Instance.BtnPBumoMeisaiCancel, true);
                    }
                }
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        #region Grid

        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion Grid

        /// <summary>
        /// Climbs ParentFunc until the parent is null or fcRoot. For A under fcRoot with child B
        /// and grandchild C, topFunc(C) returns A.
        /// </summary>
        private FuncItem topFunc(FuncItem func)
        {
            if(func.ParentFunc == null || func.ParentFunc == FuncList.fcRoot)
            {
                return func;
            }

            return topFunc(func.ParentFunc);
        }

        /// <summary>
        /// Exports every setting in PanelHost.SetList, not only the rows in the grid, to an xlsx
        /// file, with an extra root-menu column and rows sorted by it. It asks three times: to
        /// start, to choose a folder, and to confirm the path. A "no" or a cancel ends the export
        /// without writing anything.
        /// </summary>
        private void MenuXlsForManual_Click(object sender, EventArgs e)
        {
            // The selected key is used only to read each setting's stored value, through GetVal.
            string s1 = TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false));

            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(41189)))
            {
                return;
            }

            // A missing output directory only produces a message; the folder dialog still opens
            // with it as the starting path.
            string outputDirectory = AppConfig.OutputFileDirectory;
            if (!System.IO.Directory.Exists(outputDirectory))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(33560) + "\r\n" 
                    + "\"" + outputDirectory + "\"");
            }

            FolderBrowserDialog dr = new FolderBrowserDialog();
            dr.Description = MessageTranslator.TransMsg(29699) + "\r\n" + MessageTranslator.TransMsg(29688) + outputDirectory;
            dr.RootFolder = Environment.SpecialFolder.MyComputer;
            dr.SelectedPath = outputDirectory;
            if (dr.ShowDialog() == DialogResult.OK) //フォルダ選択ダイアログ
            {
                // OKボタンが押されたときの処理
                outputDirectory = dr.SelectedPath;
            }
            else
            {
                return;
            }

            // The file name is built from the release date with its slashes removed, inside the
            // chosen folder.
            string outboxPath = outputDirectory
                + @"\"
                + @"SettingListForManual_R" + AppGlobals.cReleaseDate.Replace("/", "")
                + ".xlsx";

            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(41190) + "\r\n"
               + outboxPath))
            {
                return;
            }

            //DataTableを作成
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(strColFormName);
            dataTable.Columns.Add(strColLabel);
            dataTable.Columns.Add(strColCrg);
            dataTable.Columns.Add(strColNowVal);
            dataTable.Columns.Add(strColNewVal);
            dataTable.Columns.Add(strColDetail);
            dataTable.Columns.Add(strColValList);
            dataTable.Columns.Add(strColType);
            dataTable.Columns.Add(strColInf);
            dataTable.Columns.Add(strColSection);
            dataTable.Columns.Add(strColEntry);
            dataTable.Columns.Add(strColRootFormName);

            //問合せダイアログ
            AppStartup.Counter.Start(MessageTranslator.TransMsg(41193), PanelHost.SetList.Count);
            foreach (FuncGroup st in PanelHost.SetList)
            {
                AppStartup.Counter.Count();
                if (st.Func == AppStartup.FileLib.fcNoSet) continue;
                foreach (ConfigItem Nodetag in st.Items)
                {
                    // Titles starting with "●●" are left out of the export.
                    if (Nodetag.Title.StartsWith("●●")) continue;

                    //　メニュー
                    string formName = this.getFormName(Nodetag.ParentFnc);
                    //　項目名
                    string label = Nodetag.Title;
                    //　設定担当
                    object setCrg = AppGlobals.cMiteigi;
                    if (TextExtensions.isNotNull(Nodetag.GetVal(s1)))
                    {
                        setCrg = Nodetag.GetVal(s1);
                    }
                    //　変更後
                    object newVal = Nodetag.NowVal;
                    //　基本値
                    object defVal = Nodetag.DefVal;
                    //　詳細・備考
                    string detail = Nodetag.Comment;
                    //　区分
                    string type = Nodetag.Attribute.ToString();
                    //　型
                    string inf = "";
                    // The type label follows DefVal's runtime type. Decimal and double share one
                    // message, and a DefVal of any other type leaves the label empty.
                    if (Nodetag.DefVal is int)
                    {
                        inf = MessageTranslator.TransMsg(29095);
                    }
                    else if (Nodetag.DefVal is bool)
                    {
                        inf = MessageTranslator.TransMsg(29094);
                    }
                    else if (Nodetag.DefVal is Decimal)
                    {
                        inf = MessageTranslator.TransMsg(29096);
                    }
                    else if (Nodetag.DefVal is String)
                    {
                        inf = MessageTranslator.TransMsg(29097);
                    }
                    else if (Nodetag.DefVal is double)
                    {
                        inf = MessageTranslator.TransMsg(29096);
                    }
                    // Entry "Gosa" gets the same label as Decimal and double, whatever its DefVal
                    // type.
                    if (Nodetag.Entry == "Gosa")
                    {
                        inf = MessageTranslator.TransMsg(29096);
                    }
                    //　選択肢
                    string section = Nodetag.Section;
                    string entry = Nodetag.Entry;
                    //　Excelに出力
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[strColFormName] = formName;
                    dataRow[strColLabel] = label;
                    dataRow[strColCrg] = setCrg;
                    dataRow[strColNowVal] = Nodetag.NowVal;
                    dataRow[strColNewVal] = Nodetag.DefVal;
                    dataRow[strColDetail] = Nodetag.Comment;
                    // The root column names the top menu above the group's function, for example
                    // "[A]" for anything under A, and it is the sort key used below.
                    dataRow[strColRootFormName] = this.getFormName(topFunc(st.Func));


                    // A list value takes precedence over a dictionary; a setting with neither
                    // leaves the choices cell empty.
                    if (Nodetag.ddList != null)
                    {
                        string ddListText = "";
                        int intI = 0;
                        string indent;

                        // The two key lists are joined with "/  " on one line; every other list
                        // puts one choice per line.
                        if (Nodetag.ddList == AppStartup.Network.KeyList12 ||
                            Nodetag.ddList == AppStartup.Network.KeyListAll)
                        {
                            indent = "/  ";
                        }
                        else
                        {
                            indent = "\r\n";
                        }

                        foreach (string ddItem in Nodetag.ddList)
                        {
                            string dditemedit = ddItem;
                            if(dditemedit.Contains(":")){
                                Dialogs.CutStr(":", ref dditemedit, false);                                                              //２つ以上の　"：" は全角になっているため切り分け不能
                            }
                            // Choices are skipped for bool settings and for cMiteigi entries, and
                            // a skipped choice does not advance the number. Non-string settings
                            // are numbered: choices cMiteigi, "A", "B" give "\r\n0: A\r\n1: B",
                            // which TrimStart turns into "0: A\r\n1: B". String settings list
                            // choices without numbers, and both font settings list none.
                            if (Nodetag.DefVal is bool) continue;
                            if (ddItem == AppGlobals.cMiteigi) continue;
                            if(Nodetag.DefVal is string)
                            {
                                if (Nodetag != PanelHost.FontNameSys && Nodetag != PanelHost.FontNameData)
                                {
                                    ddListText += (indent + ddItem);
                                }
                            }
                            else
                            {
                                ddListText += (indent + intI.ToString() + ": " + ddItem);
                            }
                            intI++;
                        }
                        dataRow[strColValList] = ddListText.TrimStart();
                    }
                    else if (Nodetag.ddDict != null)
                    {
                        string detailDBText = "";
                        foreach (KeyValuePair<object, string> item in Nodetag.ddDict)
                        {
                            if (Nodetag.DefVal is bool) continue;
                            if (item.Value == AppGlobals.cMiteigi) continue;
                            detailDBText += item.Key.ToString() + " : " + item.Value + "\r\n";
                        }
                        dataRow[strColValList] = detailDBText.TrimEnd();
                    }
                        
                    dataRow[strColType] = type;
                    dataRow[strColInf] = inf;
                    dataRow[strColSection] = section;
                    dataRow[strColEntry] = entry;

                    dataTable.Rows.Add(dataRow);
                }
            }
            AppStartup.Counter.Stop();

            //Index 順に設定一覧が出なくなったのでソート。
            DataTable sortedTable = new DataView(dataTable) { Sort = strColRootFormName }.ToTable();
            dataTable = sortedTable;

            //DataTableを指定して"Excel"に出力する
            Dialogs.SaveByCXML(dataTable, outboxPath, "SetteiList", true);
        }

        /// <summary>
        /// Same export as MenuXlsForManual, but without the root column or the sort, and the file
        /// is named after the selected key.
        /// </summary>
        private void MenuXls_Click(object sender, EventArgs e)
        {
            string s1 = TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false));
            string strAttr = MessageTranslator.TransMsg(41187);
            if (TaishouAtr == AttribType.prv) strAttr = MessageTranslator.TransMsg(41188);
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(41189)+"\r\n\r\n"
                + strAttr + MessageTranslator.TransMsg(2174) + s1))
            {
                return;
            }

            string outputDirectory = AppConfig.OutputFileDirectory;
            if (!System.IO.Directory.Exists(outputDirectory))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(33560) + "\r\n" 
                    + "\"" + outputDirectory + "\"");
            }

            FolderBrowserDialog dr = new FolderBrowserDialog();
            dr.Description = MessageTranslator.TransMsg(29699) + "\r\n" + MessageTranslator.TransMsg(29688) + outputDirectory;
            dr.RootFolder = Environment.SpecialFolder.MyComputer;
            dr.SelectedPath = outputDirectory;
            if (dr.ShowDialog() == DialogResult.OK) //フォルダ選択ダイアログ
            {
                // OKボタンが押されたときの処理
                outputDirectory = dr.SelectedPath;
            }
            else
            {
                return;
            }

            // The file is named after the selected key, so the key ALL writes
            // "SettingList_ALL.xlsx" in the chosen folder.
            string outboxPath = outputDirectory
                + @"\"
                + @"SettingList_" + s1
                + ".xlsx";

            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(41190) + "\r\n" 
                + outboxPath))
            {
                return;
            }

            //DataTableを作成
            DataTable dataTable = new DataTable();
            // Local headers with the same messages as the fields; this export has no root column.
            string strColFormName = MessageTranslator.TransMsg(41191);
            string strColLabel = MessageTranslator.TransMsg(4083);
            string strColCrg = MessageTranslator.TransMsg(29087);
            string strColNowVal = MessageTranslator.TransMsg(41192);
            string strColNewVal = MessageTranslator.TransMsg(21701);
            string strColDetail = MessageTranslator.TransMsg(5500);
            string strColValList = MessageTranslator.TransMsg(45696);
            string strColType = MessageTranslator.TransMsg(29089);
            string strColInf = MessageTranslator.TransMsg(29090);
            string strColSection = "SECTION";
            string strColEntry = "ENTRY";

            dataTable.Columns.Add(strColFormName);
            dataTable.Columns.Add(strColLabel);
            dataTable.Columns.Add(strColCrg);
            dataTable.Columns.Add(strColNowVal);
            dataTable.Columns.Add(strColNewVal);
            dataTable.Columns.Add(strColDetail);
            dataTable.Columns.Add(strColValList);
            dataTable.Columns.Add(strColType);
            dataTable.Columns.Add(strColInf);
            dataTable.Columns.Add(strColSection);
            dataTable.Columns.Add(strColEntry);



            //問合せダイアログ
            AppStartup.Counter.Start(MessageTranslator.TransMsg(41193), PanelHost.SetList.Count);
            // Walks every group in PanelHost.SetList, leaving out fcNoSet and "●●" titles, exactly
            // as the manual export does.
            foreach (FuncGroup st in PanelHost.SetList)
            {
                AppStartup.Counter.Count();
                if (st.Func == AppStartup.FileLib.fcNoSet) continue;
                foreach (ConfigItem Nodetag in st.Items)
                {
                    if (Nodetag.Title.StartsWith("●●")) continue;
                    //　メニュー
                    string formName = this.getFormName(Nodetag.ParentFnc);
                    //　項目名
                    string label = Nodetag.Title;
                    //　設定担当
                    object setCrg = AppGlobals.cMiteigi;
                    if (TextExtensions.isNotNull(Nodetag.GetVal(s1)))
                    {
                        setCrg = Nodetag.GetVal(s1);
                    }
                    //　変更後
                    object newVal = Nodetag.NowVal;
                    //　基本値
                    object defVal = Nodetag.DefVal;
                    //　詳細・備考
                    string detail = Nodetag.Comment;
                    //　区分
                    string type = Nodetag.Attribute.ToString();
                    //　型
                    string inf = "";
                    if (Nodetag.DefVal is int)
                    {
                        inf = MessageTranslator.TransMsg(29095);
                    }
                    else if (Nodetag.DefVal is bool)
                    {
                        inf = MessageTranslator.TransMsg(29094);
                    }
                    else if (Nodetag.DefVal is Decimal)
                    {
                        inf = MessageTranslator.TransMsg(29096);
                    }
                    else if (Nodetag.DefVal is String)
                    {
                        inf = MessageTranslator.TransMsg(29097);
                    }
                    else if (Nodetag.DefVal is double)
                    {
                        inf = MessageTranslator.TransMsg(29096);
                    }
                    if (Nodetag.Entry == "Gosa")
                    {
                        inf = MessageTranslator.TransMsg(29096);
                    }
                    //　選択肢
                    string section = Nodetag.Section;
                    string entry = Nodetag.Entry;
                    //　Excelに出力
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[strColFormName] = formName;
                    dataRow[strColLabel] = label;
                    dataRow[strColCrg] = setCrg;
                    dataRow[strColNowVal] = Nodetag.NowVal;
                    dataRow[strColNewVal] = Nodetag.DefVal;
                    dataRow[strColDetail] = Nodetag.Comment;


                    if (Nodetag.ddList != null)
                    {
                        string ddListText = "";
                        int intI = 0;
                        string indent;

                        if (Nodetag.ddList == AppStartup.Network.KeyList12 ||
                            Nodetag.ddList == AppStartup.Network.KeyListAll)
                        {
                            indent = "/  ";
                        }
                        else
                        {
                            indent = "\r\n";
                        }

                        foreach (string ddItem in Nodetag.ddList)
                        {
                            string dditemedit = ddItem;
                            if(dditemedit.Contains(":")){
                                Dialogs.CutStr(":", ref dditemedit, false);                                                              //２つ以上の　"：" は全角になっているため切り分け不能
                            }
                            if (Nodetag.DefVal is bool) continue;
                            if (ddItem == AppGlobals.cMiteigi) continue;
                            if(Nodetag.DefVal is string)
                            {
                                if (Nodetag != PanelHost.FontNameSys && Nodetag != PanelHost.FontNameData)
                                {
                                    ddListText += (indent + ddItem);
                                }
                            }
                            else
                            {
                                ddListText += (indent + intI.ToString() + ": " + ddItem);
                            }
                            intI++;
                        }
                        dataRow[strColValList] = ddListText.TrimStart();
                    }
                    else if (Nodetag.ddDict != null)
                    {
                        string detailDBText = "";
                        foreach (KeyValuePair<object, string> item in Nodetag.ddDict)
                        {
                            if (Nodetag.DefVal is bool) continue;
                            if (item.Value == AppGlobals.cMiteigi) continue;
                            detailDBText += item.Key.ToString() + " : " + item.Value + "\r\n";
                        }
                        dataRow[strColValList] = detailDBText.TrimEnd();
                    }
                        
                    dataRow[strColType] = type;
                    dataRow[strColInf] = inf;
                    dataRow[strColSection] = section;
                    dataRow[strColEntry] = entry;

                    dataTable.Rows.Add(dataRow);
                }
            }
            AppStartup.Counter.Stop();

            //DataTableを指定して"Excel"に出力する
            Dialogs.SaveByCXML(dataTable, outboxPath, "SetteiList", true);
        }

        /// <summary>
        /// Exports only the rows currently in the grid, in grid order, so the result follows the
        /// last tree selection or search. An empty grid shows a message and stops before any
        /// dialog.
        /// </summary>
        private void MenuXlsTab_Click(object sender, EventArgs e)
        {
            if(Grid.Rows.Count == 0)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(42240));
                return;
            }

            string s1 = TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false));
            string strAttr = MessageTranslator.TransMsg(41187);
            if (TaishouAtr == AttribType.prv) strAttr = MessageTranslator.TransMsg(41188);
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(42241) + "\r\n\r\n"
                + strAttr + MessageTranslator.TransMsg(2174) + s1))
            {
                return;
            }

            string outputDirectory = AppConfig.OutputFileDirectory;
            if (!Directory.Exists(outputDirectory))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(33560) + "\r\n"
                    + "\"" + outputDirectory + "\"");
            }

            FolderBrowserDialog dr = new FolderBrowserDialog();
            dr.Description = MessageTranslator.TransMsg(29699) + "\r\n" + MessageTranslator.TransMsg(29688) + outputDirectory;
            dr.RootFolder = Environment.SpecialFolder.MyComputer;
            dr.SelectedPath = outputDirectory;
            if (dr.ShowDialog() == DialogResult.OK) //フォルダ選択ダイアログ
            {
                // OKボタンが押されたときの処理
                outputDirectory = dr.SelectedPath;
            }
            else
            {
                return;
            }

            string outboxPath = outputDirectory
                + @"\"
                + @"SettingList_" + s1
                + ".xlsx";

            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(41190) + "\r\n"
                + outboxPath))
            {
                return;
            }

            //DataTableを作成
            DataTable dataTable = new DataTable();
            string strColFormName = MessageTranslator.TransMsg(41191);
            string strColLabel = MessageTranslator.TransMsg(4083);
            string strColCrg = MessageTranslator.TransMsg(29087);
            string strColNowVal = MessageTranslator.TransMsg(41192);
            string strColNewVal = MessageTranslator.TransMsg(21701);
            string strColDetail = MessageTranslator.TransMsg(5500);
            string strColValList = MessageTranslator.TransMsg(45696);
            string strColType = MessageTranslator.TransMsg(29089);
            string strColInf = MessageTranslator.TransMsg(29090);
            string strColSection = "SECTION";
            string strColEntry = "ENTRY";

            dataTable.Columns.Add(strColFormName);
            dataTable.Columns.Add(strColLabel);
            dataTable.Columns.Add(strColCrg);
            dataTable.Columns.Add(strColNowVal);
            dataTable.Columns.Add(strColNewVal);
            dataTable.Columns.Add(strColDetail);
            dataTable.Columns.Add(strColValList);
            dataTable.Columns.Add(strColType);
            dataTable.Columns.Add(strColInf);
            dataTable.Columns.Add(strColSection);
            dataTable.Columns.Add(strColEntry);



            //問合せダイアログ
            AppStartup.Counter.Start(MessageTranslator.TransMsg(41193), PanelHost.SetList.Count);

            // Each row Tag is read as a ConfigItem and fills the same columns as MenuXls.
            for (int gy = 0; gy < Grid.Rows.Count; gy++)
            {
                ConfigItem Nodetag = (ConfigItem)Grid.Rows[gy].Tag;
                AppStartup.Counter.Count();

                if (Nodetag.Title.StartsWith("●●")) continue;
                //　メニュー
                string formName = this.getFormName(Nodetag.ParentFnc);
                //　項目名
                string label = Nodetag.Title;
                //　設定担当
                object setCrg = AppGlobals.cMiteigi;
                if (TextExtensions.isNotNull(Nodetag.GetVal(s1)))
                {
                    setCrg = Nodetag.GetVal(s1);
                }
                //　変更後
                object newVal = Nodetag.NowVal;
                //　基本値
                object defVal = Nodetag.DefVal;
                //　詳細・備考
                string detail = Nodetag.Comment;
                //　区分
                string type = Nodetag.Attribute.ToString();
                //　型
                string inf = "";
                if (Nodetag.DefVal is int)
                {
                    inf = MessageTranslator.TransMsg(29095);
                }
                else if (Nodetag.DefVal is bool)
                {
                    inf = MessageTranslator.TransMsg(29094);
                }
                else if (Nodetag.DefVal is Decimal)
                {
                    inf = MessageTranslator.TransMsg(29096);
                }
                else if (Nodetag.DefVal is String)
                {
                    inf = MessageTranslator.TransMsg(29097);
                }
                else if (Nodetag.DefVal is double)
                {
                    inf = MessageTranslator.TransMsg(29096);
                }
                if (Nodetag.Entry == "Gosa")
                {
                    inf = MessageTranslator.TransMsg(29096);
                }
                //　選択肢
                string section = Nodetag.Section;
                string entry = Nodetag.Entry;
                //　Excelに出力
                DataRow dataRow = dataTable.NewRow();
                dataRow[strColFormName] = formName;
                dataRow[strColLabel] = label;
                dataRow[strColCrg] = setCrg;
                dataRow[strColNowVal] = Nodetag.NowVal;
                dataRow[strColNewVal] = Nodetag.DefVal;
                dataRow[strColDetail] = Nodetag.Comment;


                if (Nodetag.ddList != null)
                {
                    string ddListText = "";
                    int intI = 0;
                    string indent;

                    if (Nodetag.ddList == AppStartup.Network.KeyList12 ||
                        Nodetag.ddList == AppStartup.Network.KeyListAll)
                    {
                        indent = "/  ";
                    }
                    else
                    {
                        indent = "\r\n";
                    }

                    foreach (string ddItem in Nodetag.ddList)
                    {
                        string dditemedit = ddItem;
                        if (dditemedit.Contains(":"))
                        {
                            Dialogs.CutStr(":", ref dditemedit, false);                                                              //２つ以上の　"：" は全角になっているため切り分け不能
                        }
                        if (Nodetag.DefVal is bool) continue;
                        if (ddItem == AppGlobals.cMiteigi) continue;
                        if (Nodetag.DefVal is string)
                        {
                            if (Nodetag != PanelHost.FontNameSys && Nodetag != PanelHost.FontNameData)
                            {
                                ddListText += (indent + ddItem);
                            }
                        }
                        else
                        {
                            ddListText += (indent + intI.ToString() + ": " + ddItem);
                        }
                        intI++;
                    }
                    dataRow[strColValList] = ddListText.TrimStart();
                }
                else if (Nodetag.ddDict != null)
                {
                    string detailDBText = "";
                    foreach (KeyValuePair<object, string> item in Nodetag.ddDict)
                    {
                        if (Nodetag.DefVal is bool) continue;
                        if (item.Value == AppGlobals.cMiteigi) continue;
                        detailDBText += item.Key.ToString() + " : " + item.Value + "\r\n";
                    }
                    dataRow[strColValList] = detailDBText.TrimEnd();
                }

                dataRow[strColType] = type;
                dataRow[strColInf] = inf;
                dataRow[strColSection] = section;
                dataRow[strColEntry] = entry;

                dataTable.Rows.Add(dataRow);
            }
            AppStartup.Counter.Stop();

            //DataTableを指定して"Excel"に出力する
            Dialogs.SaveByCXML(dataTable, outboxPath, "SetteiList", true);
        }

        /// <summary>
        /// Builds a path of bracketed function texts from the top down, leaving out fcRoot. For C
        /// under B under A under fcRoot: A gives "" + "-[A]", trimmed to "[A]"; B gives "[A]-[B]";
        /// C gives "[A]-[B]-[C]".
        /// </summary>
        string getFormName(FuncItem target)
        {
            string rtn = "";
            // Rootは取得しない
            if(target != null && target != FuncList.fcRoot)
            {
                rtn = getFormName(target.ParentFunc) + @"-[" + target.Text + "]";
                rtn = rtn.TrimStart('-');
            }

            return rtn;
        }

        /// <summary>
        /// Rebuilds the tree with the selected function as its only root, followed by its visible
        /// descendants, after clearing the grid under the key. A missing selection, or a selection
        /// that is not a FuncItem, only shows a message. TrVw.Tag is left unchanged.
        /// </summary>
        private void BtnOpenTreeTop_Click(object sender, EventArgs e)
        {
            if (TrVw.SelectedNode == null || 
                !(TrVw.SelectedNode.Tag is FuncItem))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(29312));
                return;
            }
            FuncItem fc = (FuncItem)TrVw.SelectedNode.Tag;
            TrVw.Nodes.Clear();
            Grid.Update_Clear(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), true);
            TreeNode NodeBuf = TrVw.Nodes.Add(fc.Text);
            NodeBuf.ImageIndex = FormEnvironment.GetImegeIndex(fc);
            NodeBuf.Tag = fc;
            this.AddChildFuncNodes(NodeBuf, fc, TaishouAtr);
            TrVw.ExpandAll();
        }

        /// <summary>
        /// Like BtnOpenTreeTop_Click, but nests the selected function's ancestors under it through
        /// AddTrVw instead of its descendants. The result of AddTrVw is not checked, so a rejected
        /// chain keeps the nodes already added.
        /// </summary>
        private void BtnOpenTreeAll_Click(object sender, EventArgs e)
        {
            if (TrVw.SelectedNode == null ||
                !(TrVw.SelectedNode.Tag is FuncItem))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(29312));
                return;
            }
            FuncItem fc = (FuncItem)TrVw.SelectedNode.Tag;
            TrVw.Nodes.Clear();
            Grid.Update_Clear(TrimKey(Dialogs.ConvS(CBxGroup.SelectedValue, false)), true);
            TreeNode NodeBuf = TrVw.Nodes.Add(fc.Text);
            NodeBuf.ImageIndex = FormEnvironment.GetImegeIndex(fc);
            NodeBuf.Tag = fc;
            this.AddTrVw(NodeBuf, fc, TaishouAtr);
            TrVw.ExpandAll();
        }

        /// <summary>
        /// Flips the expanded state of the selected node only.
        /// </summary>
        private void BtnTreeToggle_Click(object sender, EventArgs e)
        {
            if(TrVw.SelectedNode != null)
            {
                TrVw.SelectedNode.Toggle();
            }
        }

        /// <summary>
        /// Expand opens just the selected node's own level, not its descendants.
        /// </summary>
        private void TrVwExpandAll_Click(object sender, EventArgs e)
        {
            if (TrVw.SelectedNode != null)
            {
                TrVw.SelectedNode.Expand();
            }
        }

        private void MenuOpenTreeAll_Click(object sender, EventArgs e)
        {
            FormEnvironment.OpenTreeView(TrVw);
        }

        /// <summary>
        /// The selected node and its descendants are collapsed unless it is TrVw.TopNode, the first
        /// fully visible node. FormEnvironment.CloseTreeView then runs either way.
        /// </summary>
        private void MenuCloseTree1_Click(object sender, EventArgs e)
        {
            if(TrVw.SelectedNode != null)
            {
                if (TrVw.SelectedNode != TrVw.TopNode)
                {
                    //上位ノード以外を閉じる。
                    TrVw.SelectedNode.Collapse(true);
                }
                FormEnvironment.CloseTreeView(TrVw);
            }
        }

        /// <summary>
        /// Closes the tree through FormEnvironment.CloseTreeView, whatever is selected.
        /// </summary>
        private void MenuCloseTreeAll_Click(object sender, EventArgs e)
        {
            FormEnvironment.CloseTreeView(TrVw);
        }
    }
}

/*
 * Drives a screen that picks tables to import from delimited text files: transfer mode when the
 * instance is a TxtReadForm, normal mode otherwise. ETxtRead_Load sets isTranMode and readPrefix,
 * then fills tableTxtList through CreateTableList, and ApplyRowPermissions locks rows by options
 * and rights. GetTextFilePath and BuildFullPath turn a table name into the path that
 * SetTxtTabelList tests, reading the settings OnFormClosing writes back. MakeTargetList maps
 * header columns to table fields through translation lists from MakeCaleHenkanList,
 * ReadHeaderNotes or ParseHeaderPairs, and LoadResultGrid merges per-line results into the shown
 * grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// テキスト取込画面クラス
    /// </summary>
    public partial class TextReadForm : BaseDockForm2
    {
        #region フィールド

        public static TextReadForm Instance;

        /// <summary>
        /// Item table holder, created in ETxtRead_Load together with itemSql, which selects CODE
        /// and BUMO from the item table named by AppStartup.
        /// </summary>
        private ItemTable itemData;
        string itemSql;

        /// <summary>
        /// Head-record table holder and its query text; ETxtRead_Load sets the query to select only
        /// CODE from the head table.
        /// </summary>
        private HeadRecordTable headData;
        string headSql;

        /// <summary>
        /// Section table holder and its query text; ETxtRead_Load sets the query to select only
        /// BUMO from the section table.
        /// </summary>
        private SectionTable sectData;
        string sectSql;

        /// <summary>
        /// Customer table holder and its query text; ETxtRead_Load sets the query to select only
        /// CUST from the customer table.
        /// </summary>
        private CustomerTable custData;
        string custSql;

        /// <summary>
        /// Starts true. In transfer mode ETxtRead_Load replaces it with the result of
        /// FormEnvironment.CaleCheck(true). When it is false, ApplyRowPermissions clicks BtnTitle
        /// and does nothing else.
        /// </summary>
        bool isCheckPassed = true;

        SortedList<string, string> henkanTable = new SortedList<string, string>();

        /// <summary>
        /// Holds the imported records. MakeTargetList reads its table name and columns in transfer
        /// mode, and LoadResultGrid copies its EResult values into gridData by line.
        /// </summary>
        DataRowEditor insertData = new DataRowEditor();

        /// <summary>
        /// Table bound to resultGrid and, when it has rows, to ErrorEdit. Row index is the 1-based
        /// file line minus one.
        /// </summary>
        DataRowEditor gridData = new DataRowEditor();

        PickActForm dataFilter;

        ReceiptEntryForm filterBox;
        /// <summary>
        /// Name of the table whose results LoadResultGrid last placed in resultGrid.
        /// </summary>
        string currentTable = "";
        string fileName;

        DataHouseControl currentDataHolder;


        /// <summary>
        /// When this is zero, ApplyRowPermissions and OnOptionChanged show infoMessage.
        /// </summary>
        int warningCount;

        string infoMessage = MessageTranslator.TransMsg(26187);

        /// <summary>
        /// True only when the instance is a TxtReadForm. It switches the table list, the settings
        /// prefix, the enabled options and the extra column checks in MakeTargetList.
        /// </summary>
        bool isTranMode;

        bool isLocked;

        bool hasErrors;

        bool UseAlternateStockForm;

        bool UsePreferredPayableForm;

        bool deleteMarked;

        public bool SkipErrMsg = false;

        bool isPgForm;
        bool isChecking;
        bool isFiltering;

        /// <summary>
        /// Per-line results with an EResult text and a 1-based Line number. LoadResultGrid copies
        /// them into gridData, and a null value makes LoadResultGrid return without touching the
        /// grid.
        /// </summary>
        DataRowEditor errorData = new DataRowEditor();

        /// <summary>
        /// 取込するテーブル一覧をストアする配列
        /// </summary>
        public List<FileItem> tableTxtList = new List<FileItem>();

        /// <summary>
        /// Empty in normal mode and "Trn" in transfer mode. It prefixes the "TextFile" settings
        /// section, so the two modes store file names and selections separately.
        /// </summary>
        string readPrefix = "";

        bool UseEditPayableForm;

        string separator = ",";

        bool forceWrite;

        const string ExcludedTableOne = "XTANA";

        const string AlternatePayableKey = "XIDOU";

        const string PactTableName = "XRPAC";

        List<string> excludedFields = new List<string>();

        string pendingKey = "";

        WithdrawalForm columnMap;

        AlneNix.ReceManager columnFilter;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.DataGridView GridTxt;

        private BindingCheckBox TransCheckBox;
        private BindingCheckBox MasterCheckBox;
        public StatefulToolStrip BarHeader;
        private System.Windows.Forms.ToolStripLabel SpacerLabel1;
        private MacroButton DoButton;
        private System.Windows.Forms.ToolStripLabel SpacerLabel4;

        private MacroMenuItem encodingMenu = new MacroMenuItem();
        private MacroMenuItem itemShiftJis = new MacroMenuItem();
        private MacroMenuItem itemUtf8 = new MacroMenuItem();
        private MacroMenuItem itemUnicode = new MacroMenuItem();
        private MacroMenuItem gb2312Item = new MacroMenuItem();
        private MacroMenuItem big5Item = new MacroMenuItem();

        private DataRowEditor tempData = new DataRowEditor();
        /// <summary>
        /// Maps a translated header name to the file column where it first appears. MakeTargetList
        /// only adds missing keys, so a repeated header keeps the index of its first occurrence.
        /// </summary>
        private SortedList<string, int> keyIndexMap = new SortedList<string, int>();
        private SortedList<int, string> indexKeyMap = new SortedList<int, string>();


        private System.Windows.Forms.SplitContainer MainSplit;
        private System.Windows.Forms.SplitContainer GridSplit;
        private EnhancedGrid resultGrid;
        private MacroButton KaijyoButton;
        private BindingCheckBox ShuukeiCheckBox;
        private System.Windows.Forms.ToolStripLabel SpacerLabel2;
        private MacroButton WriteCsvButton;
        private TTextBox ReadFileEdit;
        private BindingCheckBox truncateCheck;
        private BindingCheckBox DesNameConvertCheckBox;
        private BindingCheckBox uwagakiCheck;
        private BindingCheckBox SeikUwagakiCheckBox;
        private BindingCheckBox DoUpdateCheckBox;
        private System.Windows.Forms.ToolStripLabel SpacerLabel5;
        private MacroButton FromGridButton;
        private System.Windows.Forms.Splitter ErrorSplitter;
        private TTextBox ErrorEdit;
        private System.Windows.Forms.Panel GridPanel;
        private MacroButton DelGridButton;
        private System.Windows.Forms.ToolStripLabel SpacerLabel3;
        private BindingCheckBox KanriCheckBox;
        private MacroMenuItem DelGridMenuItem;
        public MacroButton BtnTitle;
        public TextBoxWithButton EdtFolder;
        private System.Windows.Forms.ToolStripLabel SpacerLabel6;
        private MacroButton ShowGridButton;
        private BindingCheckBox SkipCaptionCheckBox;
        private System.Windows.Forms.Label TypeLabel;
        private System.Windows.Forms.RadioButton ModeRadio2;
        private System.Windows.Forms.RadioButton ModeRadio1;
        private System.Windows.Forms.Panel OptionPanel;

        #endregion

        /// <summary>
        /// コントロール更新
        /// </summary>
        public TextReadForm()
        {
            // Builds the designer controls; the data setup runs later in ETxtRead_Load.
            InitializeComponent();
        }

        /// <summary>
        /// テーブル一覧の列設定
        /// </summary>
        private void ApplyGridColumns()
        {
            // With no columns yet, only the row-header and selection settings below apply.
            if (GridTxt.ColumnCount > 0)
            {
                // A bound list can produce a sixth column, which is dropped. Because of this
                // check, a second call, as made from ApplyRowPermissions, sees five columns and
                // only re-applies captions and widths.
                if (GridTxt.ColumnCount == 6)
                {
                    GridTxt.Columns.RemoveAt(5);
                }
                GridTxt.Columns[0].HeaderText = MessageTranslator.TransMsg(4500);
                GridTxt.Columns[1].HeaderText = MessageTranslator.TransMsg(26184);
                GridTxt.Columns[2].HeaderText = MessageTranslator.TransMsg(4456);
                GridTxt.Columns[3].HeaderText = MessageTranslator.TransMsg(26185);
                GridTxt.Columns[4].HeaderText = MessageTranslator.TransMsg(26186);
                GridTxt.Columns[0].Width = 30;
                GridTxt.Columns[1].Width = 30;
                GridTxt.Columns[3].Width = 30;
                GridTxt.Columns[4].Width = 110;
                // Column 2 gets no fixed width above; it is passed to FormEnvironment.SetGridWidth
                // instead.
                FormEnvironment.SetGridWidth(GridTxt, 2, 0);
            }
            GridTxt.RowHeadersVisible = false;
            GridTxt.MultiSelect = false;
        }

        /// <summary>
        /// 画面最初の表示時に行う処理
        /// </summary>
        public void ETxtRead_Load(object sender, EventArgs e)
        {
            if (DesignMode) { return; }

            bool canWrite;
            // Transfer mode is chosen by the runtime type, not by a flag. Every later isTranMode
            // test depends on this branch.
            if (this is TxtReadForm)
            {
                #region 転送取込
                BtnTitle.Text = ThisFunc.Text;

                // A single read/write right decides whether the options that change data can be
                // used.
                canWrite = AlneNix.AppStartup.Sessions.MyKengenRW(FieldList.envTextFile_Dousa);

                isTranMode = true;
                readPrefix = "Trn";

                DoUpdateCheckBox.Enabled = canWrite;
                // isTranMode was set true just above, so truncation, name conversion and both
                // overwrite options always end up disabled in transfer mode.
                truncateCheck.Enabled = (!isTranMode);
                DesNameConvertCheckBox.Enabled = (!isTranMode);
                SeikUwagakiCheckBox.Enabled = (!isTranMode);
                uwagakiCheck.Enabled = (!isTranMode);
                SkipCaptionCheckBox.Enabled = canWrite;

                // Old bindings are cleared before the bound property name changes, so
                // Do_UseBinding binds the folder box to a single setting.
                EdtFolder.DataBindings.Clear();
                TypeLabel.Visible = false;
                // Picks the folder setting shown in EdtFolder; BuildFullPath makes the same
                // UseSameFolderTran choice when it builds file paths.
                if (AppConfig.UseSameFolderTran)
                {
                    ModeRadio1.Checked = true;
                    EdtFolder._PropertyName = "ReadFolder";
                }
                else
                {
                    ModeRadio2.Checked = true;
                    EdtFolder._PropertyName = "TranTextReadFolder";
                }
                EdtFolder.Do_UseBinding();

                MainSplit.SplitterDistance = Dialogs.Large(ReadFileEdit.Bottom + 15, TypeLabel.Bottom);
                #endregion
            }
            else
            {
                #region 通常取込
                // The mode radio buttons only apply to transfer mode, so they are hidden and the
                // option panel is moved up into their place.
                ModeRadio1.Visible = false;
                ModeRadio2.Visible = false;
                OptionPanel.Top = 0;

                isTranMode = false;
                canWrite = AlneNix.AppStartup.Sessions.MyKengenRW(FieldList.envTextFile_Dousa);

                uwagakiCheck.Enabled = canWrite;
                SeikUwagakiCheckBox.Enabled = canWrite;
                DoUpdateCheckBox.Enabled = canWrite;
                truncateCheck.Enabled = canWrite;
                DesNameConvertCheckBox.Enabled = canWrite;
                SkipCaptionCheckBox.Enabled = canWrite;

                MainSplit.SplitterDistance = Dialogs.Large(ReadFileEdit.Bottom, TypeLabel.Bottom);
                #endregion
            }

            // Same right as canWrite; it gates the four category check boxes below.
            bool canSelect = AlneNix.AppStartup.Sessions.MyKengenRW(FieldList.envTextFile_Dousa);


            #region 通常取込
            // Category selection only exists in normal mode; in transfer mode these boxes stay
            // disabled even with the right.
            MasterCheckBox.Enabled = canSelect && (!isTranMode);
            KanriCheckBox.Enabled = canSelect && (!isTranMode);
            TransCheckBox.Enabled = canSelect && (!isTranMode);
            ShuukeiCheckBox.Enabled = canSelect && (!isTranMode);
            #endregion
            // The saved skip-caption preference is restored only when the user may change it.
            if (SkipCaptionCheckBox.Enabled)
            {
                SkipCaptionCheckBox.Checked = AppConfig.SkipFieldCaption;
            }

            itemData = new ItemTable();
            headData = new HeadRecordTable();
            sectData = new SectionTable();
            custData = new CustomerTable();
            itemSql = "select CODE,BUMO from " + AlneNix.AppStartup.ItemTbl;
            headSql = "select CODE from " + AlneNix.AppStartup.HeadTbl;
            sectSql = "select BUMO from " + AlneNix.AppStartup.SectTbl;
            custSql = "select CUST from " + AlneNix.AppStartup.CustTbl;


            FormEnvironment.SetFill(MainSplit, this, BarHeader.Height, Footer.Height);

            // Restores the splitter position saved by OnFormClosing under "FormPos", or 320 if
            // nothing was saved.
            GridSplit.SplitterDistance = SettingStore.GetInt(this.Name, "FormPos", "", 320, AlneNix.AppGlobals.AttribType.prv);

            // Each mode keeps its own comma-joined list of checked table names. OnFormClosing
            // writes it, and CreateTableList receives it as the content text.
            string ReadTextFiles;
            if (isTranMode)
            {
                ReadTextFiles = AppConfig.ReadTransTextFiles;
            }
            else
            {
                ReadTextFiles = AppConfig.ReadTextFiles;
            }
            // Clearing first means a repeated load rebuilds the list instead of appending
            // duplicates.
            this.tableTxtList.Clear();
            this.CreateTableList(this.tableTxtList, ReadTextFiles);           
            GridTxt.DataSource = new BindingList<FileItem>(this.tableTxtList); // over the same list; Mono's grid edits only an IBindingList's columns
            this.ApplyGridColumns();

            // Copies the configuration flag into the global that other code reads during the
            // import.
            AlneNix.AppGlobals.TextNoKanzan = AppConfig.TextNoKanzan;

            #region 通常取込
            // The table panel and the table grid also need the envTeikText right, separate from
            // the option rights above.
            MainSplit.Panel1.Enabled = Permissions.MyKengenRW(FieldList.envTeikText);
            GridTxt.Enabled = Permissions.MyKengenRW(FieldList.envTeikText);
            #endregion
            this.SetButtonsVisible(false);
            // The button inside EdtFolder opens folder selection through OnSelectFolder.
            this.EdtFolder.TEditBtnBtn0.Click += new EventHandler(this.OnSelectFolder);
            this.EdtFolder._UseSSBinding = true;


            #region NNセッティング
            AppConfig.SetHint(DoButton, AppConfig.KeyMainBtn);
            #endregion
            #region Hintセット
            Hint.SetToolTip(uwagakiCheck, MessageTranslator.TransMsg(32425) + "\r\n" + MessageTranslator.TransMsg(32426) + "\r\n" + MessageTranslator.TransMsg(32427));
            Hint.SetToolTip(SeikUwagakiCheckBox, MessageTranslator.TransMsg(32428) + "\r\n" + MessageTranslator.TransMsg(32426));
            Hint.SetToolTip(DoUpdateCheckBox, MessageTranslator.TransMsg(35085));
            Hint.SetToolTip(DesNameConvertCheckBox, MessageTranslator.TransMsg(35086) + "\r\n" + MessageTranslator.TransMsg(35087));
            Hint.SetToolTip(truncateCheck, MessageTranslator.TransMsg(35088));
            Hint.SetToolTip(SkipCaptionCheckBox, MessageTranslator.TransMsg(39419));
            #endregion

            // The encoding menu is added last, after the standard menu entries.
            MenuMain.Items.AddRange(new ToolStripItem[] { MenuToMenu, MenuClose, MenuLog, MenuHelp, encodingMenu });

            //// 文字コード
            encodingMenu.DropDownItems.AddRange(new ToolStripItem[] { itemShiftJis, itemUtf8, itemUnicode, gb2312Item, big5Item });
            encodingMenu.Text = MessageTranslator.TransMsg(42472);
            encodingMenu.Name = "MojiCode";
            itemShiftJis.Text = "Shift_JIS";
            itemShiftJis.Name = "Shift_JIS";
            itemUtf8.Text = "UTF-8";
            itemUtf8.Name = "UTF8";
            itemUnicode.Text = "Unicode";
            itemUnicode.Name = "Unicode";
            gb2312Item.Text = "GB2312";
            gb2312Item.Name = "GB2312";
            big5Item.Text = "Big5";
            big5Item.Name = "Big5";
            itemShiftJis.Click += new EventHandler(Shift_JIS_Click);
            itemUtf8.Click += new EventHandler(UTF8_Click);
            itemUnicode.Click += new EventHandler(Unicode_Click);
            gb2312Item.Click += new EventHandler(GB2312_Click);
            big5Item.Click += new EventHandler(Big5_Click);

            // The check mark is set by exact comparison with the stored encoding text. An unknown
            // or empty value leaves every encoding item unchecked. The Text values, not the Name
            // values ("UTF8"), are what get compared.
            if (AppConfig.ReadTextEncoding == "Shift_JIS")
            {
                itemShiftJis.Checked = true;
            }
            if (AppConfig.ReadTextEncoding == "UTF-8")
            {
                itemUtf8.Checked = true;
            }
            if (AppConfig.ReadTextEncoding == "Unicode")
            {
                itemUnicode.Checked = true;
            }
            if (AppConfig.ReadTextEncoding == "GB2312")
            {
                gb2312Item.Checked = true;
            }
            if (AppConfig.ReadTextEncoding == "Big5")
            {
                big5Item.Checked = true;
            }


            // Creates an empty data holder with default arguments, so later code has an instance
            // to use before any table is loaded.
            currentDataHolder = new DataHouseControl(null, false, null, null, null, false, -1, null, null);

            // Transfer mode runs a calculation check first. On failure Load returns at once, so
            // the cell-validation handler and the padding below are never set, and
            // ApplyRowPermissions then clicks BtnTitle.
            if (isTranMode)
            {
                this.isCheckPassed = FormEnvironment.CaleCheck(true);
                if (!this.isCheckPassed)
                {
                    return;
                }
                this.resultGrid.CellValidating += new DataGridViewCellValidatingEventHandler(this.OnGridCellValidating);
            }
            int i;
            // Measures, in Shift_JIS bytes, the message prefix plus the configured row number and
            // ": ". In Shift_JIS, ASCII characters count as one byte and full-width characters
            // usually as two; for example, four full-width characters plus " 12", one more
            // full-width character and ": " give 8+3+2+2 = 15.
            i = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(MessageTranslator.TransMsg(38883) + @" " + AlneNix.AppGlobals.TextReadRowNum.ToString() + MessageTranslator.TransMsg(29672) + ": ");
            // A run of spaces as wide as that prefix, for example 15 spaces, so that message lines
            // after the first can line up under it.
            AlneNix.AppGlobals.KuuhakuStrForMsg = "".ToString().PadLeft(i);
        }

        /// <summary>
        /// フォームメイン初期時
        /// </summary>
        private void ApplyRowPermissions(object sender, EventArgs e)
        {
            // Stops here when Load's transfer-mode check failed; clicking BtnTitle is the only
            // action taken.
            if (DesignMode) { return; }
            if (!isCheckPassed)
            {
                FormEnvironment.Click(BtnTitle, true);
                return;
            }
            // Runs again because the grid columns may only exist once the data source is bound.
            this.ApplyGridColumns();



            DataGridViewRow po;
            // Only rows whose caption in column 2 is one of the listed messages or table captions
            // can be locked; other rows keep their current state.
            foreach (DataGridViewRow row in GridTxt.Rows)
            {
                po = row;
                if (TextExtensions.In(po.Cells[2].Value, MessageTranslator.TransMsg(11848), MessageTranslator.TransMsg(9110), MessageTranslator.TransMsg(14182), MessageTranslator.TransMsg(9747), AlneNix.AppStartup.Teigi.Cont.TableCaption, AlneNix.AppStartup.Teigi.Mnge.TableCaption, AlneNix.AppStartup.Teigi.Journal.TableCaption, AlneNix.AppStartup.Teigi.LRec.TableCaption, AlneNix.AppStartup.Teigi.RActivityList.TableCaption, AlneNix.AppStartup.Teigi.SActivityList.TableCaption, AlneNix.AppStartup.Teigi.HActivityList.TableCaption, AlneNix.AppStartup.Teigi.Dict.TableCaption, AlneNix.AppStartup.Teigi.PActivityList.TableCaption, AlneNix.AppStartup.Teigi.SlipList.TableCaption, AlneNix.AppStartup.Teigi.WithdrawalList.TableCaption, AlneNix.AppStartup.Teigi.HeaderList.TableCaption, AlneNix.AppStartup.Teigi.ItemList.TableCaption, AlneNix.AppStartup.Teigi.ScheduleList.TableCaption, AlneNix.AppStartup.Teigi.CourseList.TableCaption, AlneNix.AppStartup.Teigi.ManagerList.TableCaption, AlneNix.AppStartup.Teigi.PartsList.TableCaption, AlneNix.AppStartup.Teigi.SectionList.TableCaption, AlneNix.AppStartup.Teigi.RegularList.TableCaption, AlneNix.AppStartup.Teigi.TankList.TableCaption, AlneNix.AppStartup.Teigi.WorkList.TableCaption, AlneNix.AppStartup.Teigi.LDiv.TableCaption, AlneNix.AppStartup.Teigi.LCur.TableCaption, AlneNix.AppStartup.Teigi.CustomerList.TableCaption, AlneNix.AppStartup.Teigi.ChangeList.TableCaption, AlneNix.AppStartup.Teigi.CalendarList.TableCaption, AlneNix.AppStartup.Teigi.BunkerList.TableCaption, AlneNix.AppStartup.Teigi.SaleList.TableCaption, AlneNix.AppStartup.Teigi.StockList.TableCaption))
                {
                    // In transfer mode a row is locked when the option module it belongs to
                    // (Jyuchuu, Haraidasi or Seiban) is switched off.
                    if (isTranMode)
                    {
                        //＜転送取込＞
                        if (!AlneNix.AppStartup.Opt.Jyuchuu && TextExtensions.In(po.Cells[2].Value, MessageTranslator.TransMsg(11848), MessageTranslator.TransMsg(9110)))
                        {
                            po.ReadOnly = true;
                        }
                        if (!AlneNix.AppStartup.Opt.Haraidasi && TextExtensions.In(po.Cells[2].Value, MessageTranslator.TransMsg(14182)))
                        {
                            po.ReadOnly = true;
                        }
                        if (!AlneNix.AppStartup.Opt.Seiban && TextExtensions.In(po.Cells[2].Value, MessageTranslator.TransMsg(9747)))
                        {
                            po.ReadOnly = true;
                        }
                    }
                    else
                    {
                        #region 通常取込
                        // Control, management, journal and dictionary tables need the system-table
                        // right; every other listed table follows the CanReadWriteRirekiTables
                        // setting.
                        if (TextExtensions.In(po.Cells[2].Value, AlneNix.AppStartup.Teigi.Cont.TableCaption, AlneNix.AppStartup.Teigi.Mnge.TableCaption, AlneNix.AppStartup.Teigi.Journal.TableCaption, AlneNix.AppStartup.Teigi.Dict.TableCaption))
                        {
                            po.ReadOnly = (!Permissions.MyKengenRW(FieldList.fcTxtReadWriteSystemTables));
                        }
                        else
                        {
                            po.ReadOnly = (!AppConfig.CanReadWriteRirekiTables);
                        }

                        #endregion
                    }
                    // A locked row is unchecked, so it cannot stay selected, and is drawn in the
                    // read-only color.
                    if (po.ReadOnly)
                    {
                        po.Cells[0].Value = false;
                        po.DefaultCellStyle.ForeColor = AlneNix.AppGlobals.ReadOnlyForeColor;
                    }
                }
            }

            // Without the right for this function, every toolbar item except BtnTitle is disabled
            // and the whole table grid becomes read-only.
            if (!Permissions.MyKengenRW(ThisFunc))
            {
                foreach (ToolStripItem item in BarHeader.Items)
                {
                    if (item.Name != "BtnTitle")
                    {
                        item.Enabled = false;
                    }
                }

                MainSplit.Panel1.Enabled = false;

                for (int c = 0; c < GridTxt.Columns.Count; c++)
                {
                    for (int f = 0; f < GridTxt.Rows.Count; f++)
                    {
                        // Check-box cells are switched to a flat style so they look inactive,
                        // along with the read-only column colors.
                        if (GridTxt[c, f] is DataGridViewCheckBoxCell)
                        {
                            ((DataGridViewCheckBoxCell)GridTxt[c, f]).FlatStyle = FlatStyle.Flat;
                        }
                    }
                    GridTxt.Columns[c].ReadOnly = true;
                    GridTxt.Columns[c].DefaultCellStyle.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                }
            }

            if (DesignMode)
            {
                return;
            }
            // With enlarged fonts or a custom system font, the folder box is widened to the space
            // left in the panel after the option panel offset and the box's own button.
            if (AppConfig.FontSizeSys > 1 || AppConfig.FontSizeData > 1 || AlneNix.TextExtensions.isNotNull(AlneNix.AppGlobals.FontNameSys))
            {
                EdtFolder.Width = (MainSplit.Panel1.Width - OptionPanel.Location.X - EdtFolder.TEditBtnBtn0.Width);
            }

            // Shows the information message only when no warnings were counted.
            if (warningCount == 0)
            {
                Dialogs.MsgS(infoMessage, null);
            }
        }

        /// <summary>
        /// コントロール配置の再計算
        /// </summary>
        private void AlignCheckBoxes(Object sender, EventArgs e)
        {
            // Puts the three check boxes at EdtFolder's horizontal midpoint; for example, Left 100
            // and Width 300 give 250.
            truncateCheck.Left = (EdtFolder.Left + EdtFolder.Width / 2);
            DesNameConvertCheckBox.Left = (EdtFolder.Left + EdtFolder.Width / 2);
            SkipCaptionCheckBox.Left = (EdtFolder.Left + EdtFolder.Width / 2);
        }


        /// <summary>
        /// フォーム終了処理
        /// </summary>
        private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            #region 取込管理により取込中は終了させない

            // The form will not close while an import is running; CheckShuuchuuReading is asked
            // with the title plus a message text, and the close is cancelled when it returns true.
            if (SharedState.Vocabulary.CheckShuuchuuReading(BtnTitle.Text + MessageTranslator.TransMsg(39215)))
            {
                e.Cancel = true;
                return;
            }
            #endregion
            // Sets the global lock flag before the settings are saved.
            AlneNix.AppGlobals.DoLock = true;

            // Collects checked table names as ",A,B" and stores each item's file base name,
            // whether checked or not.
            string s0 = "";
            string s1;
            foreach (FileItem t9 in tableTxtList)
            {
                if (t9.Checked)
                {
                    s0 += "," + t9.Name;
                }

                // With no file chosen, the default base name "T" plus the table name is stored;
                // otherwise the chosen file's name is stored without folder or extension.
                // GetTextFilePath later reads these values.
                if (AlneNix.TextExtensions.isNull(t9.FileName))
                {
                    s1 = "T" + t9.Name;
                }
                else
                {
                    s1 = System.IO.Path.GetFileNameWithoutExtension(t9.FileName);
                }
                // Written under readPrefix + "TextFile" with key "T" + name, the same section and
                // key GetTextFilePath reads, so the two must change together.
                SettingStore.SetStr(AlneNix.AppGlobals.MyUserID, readPrefix + "TextFile", "T" + t9.Name, "NONE", s1, AlneNix.AppGlobals.AttribType.prv);
            }
            // Drops the leading comma. For example, items XSLIP (checked) and XSACT (unchecked)
            // give ",XSLIP", which becomes "XSLIP".
            if (AlneNix.TextExtensions.isNotNull(s0))
            {
                s0 = s0.Remove(0, 1);   ////カンマを削除
            }
            // The selection goes back to the setting of the current mode, which Load reads on the
            // next opening.
            if (isTranMode)
            {
                AppConfig.ReadTransTextFiles = s0;
            }
            else
            {
                AppConfig.ReadTextFiles = s0;
            }

            // Saves the splitter position that Load restores.
            SettingStore.SetInt(AlneNix.AppGlobals.MyUserID, this.Name, "FormPos", "", GridSplit.SplitterDistance, AlneNix.AppGlobals.AttribType.prv);



            FormEnvironment.ChangeMenuBtnColor(false);
        }

        /// <summary>
        /// テキスト取込するテーブル一覧の作成
        /// </summary>
        /// <param name="tableList">テキスト取込するテーブル名一覧</param>
        /// <param name="CheckedFields"></param>
        public void CreateTableList(List<FileItem> tableList, string CheckedFields)
        {
            // The scan context collects entries into tableList. reportAction adds an entry
            // directly with an explicit flag and file name, and addTable goes through InvokeReport
            // with caption, table name, file name and a flag.
            FileScanContext context = new FileScanContext();
            context.owner = this;
            context.contentText = CheckedFields;
            context.items = tableList;
            context.skipExisting = false;
            context.reportAction = new Action<string, string, bool, string>(context.AddItem);
            Action<string, string, string, bool> addTable = new Action<string, string, string, bool>(context.InvokeReport);

            // In normal mode the list is built in group order: unfinished tables (in development
            // or check mode only), masters, management tables, transactions, totals, and finally
            // system tables. Only created tables of type Table are included.
            if (!isTranMode)
            {
                context.skipExisting = false;
                if (AppConfig.DevelopMode || AppConfig.CheckMode)
                {
                    foreach (TxTable t1 in AlneNix.AppStartup.Teigi.Tables)
                    {
                        if ((t1.TableType == TTableType.Table) && TextExtensions.In(t1.TableKind, TTableKind.MikanMst, TTableKind.MikanTran) && t1.IsCreated)
                        {
                            addTable(t1.TableCaption, t1.TableName, t1.TableName, true);
                        }
                    }
                }
                foreach (TxTable t3 in AlneNix.AppStartup.Teigi.Tables)
                {
                    // Masters exclude four table names listed by hand.
                    if ((t3.TableType == TTableType.Table) && TextExtensions.In(t3.TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst) && t3.IsCreated && TextExtensions.NotIn(t3.TableName, "XTOGO", "XTORG", "XLTOG", "XMMST"))
                    {
                        addTable(t3.TableCaption, t3.TableName, t3.TableName, true);
                    }

                }
                foreach (TxTable t4 in AlneNix.AppStartup.Teigi.Tables)
                {
                    if ((t4.TableType == TTableType.Table) && (t4.TableKind == TTableKind.Kanri) && t4.IsCreated)
                    {
                        addTable(t4.TableCaption, t4.TableName, t4.TableName, true);
                    }

                }
                foreach (TxTable t2 in AlneNix.AppStartup.Teigi.Tables)
                {
                    // Transactions exclude tables whose schema is the slip or temporary table.
                    if ((t2.TableType == TTableType.Table) && TextExtensions.In(t2.TableKind, TTableKind.Transaction, TTableKind.HaisTran, TTableKind.SrvcTran) && t2.IsCreated && (!TextExtensions.In(t2.SchemaTable, new string[] { AlneNix.AppStartup.DenpTbl, AlneNix.AppStartup.HTmpTbl })))
                    {
                        // The table whose schema is PActTbl is followed at once by a second entry
                        // keyed by AlternatePayableKey.
                        if (t2.SchemaTable == AlneNix.AppStartup.PActTbl)
                        {
                            addTable(t2.TableCaption, t2.TableName, t2.TableName, true);
                            addTable(MessageTranslator.TransMsg(29668), AlternatePayableKey, AlternatePayableKey, true);
                        }
                        else
                        {
                            addTable(t2.TableCaption, t2.TableName, t2.TableName, true);
                        }
                    }
                }
                foreach (TxTable t6 in AlneNix.AppStartup.Teigi.Tables)
                {
                    if ((t6.TableType == TTableType.Table) && (t6.TableKind == TTableKind.Shuukei) && t6.IsCreated)
                    {
                        addTable(t6.TableCaption, t6.TableName, t6.TableName, true);
                    }

                }


                //
                //-- システムテーブル
                //
                context.skipExisting = true;
                // skipExisting is set to true only for the system-table pass; every earlier pass
                // runs with it false.
                foreach (TxTable t5 in AlneNix.AppStartup.Teigi.Tables)
                {
                    if ((t5.TableType == TTableType.Table) && TextExtensions.In(t5.TableKind, TTableKind.System, TTableKind.LicenseKanri) && t5.IsCreated)
                    {
                        // The user table is added through reportAction with the flag false and a
                        // fixed file name instead of its table name.
                        if (t5.SchemaTable == AlneNix.AppStartup.UserTbl)
                        {
                            //--ユーザーテーブル
                            context.reportAction(t5.TableCaption, t5.TableName, false, "userqa41");
                        }
                        else
                        {
                            addTable(t5.TableCaption, t5.TableName, t5.TableName, true);
                        }
                    }
                }
            }
            else
            {

                //＜転送取込＞
                context.skipExisting = false;
                // Transfer mode ignores the table definitions and adds a fixed list of eleven
                // entries, each with its own file base name and the flag false.
                context.reportAction(MessageTranslator.TransMsg(28660), "XSLIP", false, "TxSlipPlan");
                context.reportAction(MessageTranslator.TransMsg(29669), "XSACT", false, "TxSlipJitu");
                context.reportAction(MessageTranslator.TransMsg(19923), "XHACT", false, "TxHikiJitu");
                context.reportAction(MessageTranslator.TransMsg(14182), "XPACT", false, "TxPickJitu");
                context.reportAction(MessageTranslator.TransMsg(29668), AlternatePayableKey, false, "TxIdouJitu");
                context.reportAction(MessageTranslator.TransMsg(45564), PactTableName, false, "TxRecePact");
                context.reportAction(MessageTranslator.TransMsg(9110), "XRECE", false, "TxRecePlan");
                context.reportAction(MessageTranslator.TransMsg(11848), "XRACT", false, "TxReceJitu");
                context.reportAction(MessageTranslator.TransMsg(9747), "XSEIB", false, "TxSeibPlan");
                context.reportAction(MessageTranslator.TransMsg(38859), "XSEIK", false, "TxSeikPlan");
                context.reportAction(MessageTranslator.TransMsg(30215), "XPROJ", false, "TxProjPlan");
            }



        }

        /// <summary>
        /// Walks the form's tableTxtList and sets Checked for items whose text file exists. Items
        /// whose file is missing, or whose table cannot be found, keep their current check state.
        /// </summary>
        public void SetTxtTabelList(List<FileItem> tableList, string CheckedFields, bool checkMaster, bool checkKanri, bool checkTransaction, bool checkShuukei)
        {
            foreach (FileItem t1 in tableTxtList)
            {
                // The AlternatePayableKey and PactTableName entries have no table of their own and
                // use the PAct table's kind instead.
                TxTable t0 = AppStartup.Teigi.GetTable(t1.Name);
                if (TextExtensions.In(t1.Name, AlternatePayableKey, PactTableName))
                {
                    t0 = AppStartup.Teigi.PAct;
                }
                if (t0 != null)
                {
                    // Starts from whether the name appears in the passed text. RefreshChecks
                    // passes an empty string, so there only the category boxes count.
                    bool b0 = CheckedFields.Contains(t1.Name);
                    // The path is built the same way as at import time: the stored file name or
                    // "T" plus the name, with the extension, under the current folder.
                    if (File.Exists(BuildFullPath(GetTextFilePath(t1.Name, t1.Name, true))))
                    {
                        if (checkMaster)
                        {
                            // checkMaster replaces the starting value instead of combining with
                            // it, so with the master box on, a name found in the text is kept only
                            // if it is a master or stock table. For example, a management table
                            // with Master and Kanri both on becomes false here and true at the
                            // Kanri test.
                            b0 = (TextExtensions.In(t0.TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst)) || t0.SchemaTable == AlneNix.AppStartup.ZaikTbl;
                        }
                        if (!b0 && checkKanri)
                        {
                            b0 = t0.TableKind == TTableKind.Kanri;
                        }
                        if (!b0 && checkTransaction)
                        {
                            b0 = TextExtensions.In(t0.TableKind, TTableKind.Transaction, TTableKind.HaisTran, TTableKind.SrvcTran);
                        }
                        if (!b0 && checkShuukei)
                        {
                            b0 = t0.TableKind == TTableKind.Shuukei;
                        }
                        t1.Checked = b0;
                    }
                }
            }
        }

        /// <summary>
        /// Wrapper kept so the UI code calls one place.
        /// </summary>
        private void SetTableChecks(List<FileItem> list, string checkedFields, bool checkMaster, bool checkKanri, bool checkTransaction, bool checkShuukei)
        {
            SetTxtTabelList(list, checkedFields, checkMaster, checkKanri, checkTransaction, checkShuukei);
        }

        #region UI操作
        /// <summary>
        /// チェックボックスチェック変更
        /// </summary>
        private void RefreshChecks(string piChecked)
        {
            // Applies the four category boxes. Refresh repaints the grid, because the items'
            // Checked values change underneath its binding.
            this.SetTableChecks(tableTxtList, piChecked, MasterCheckBox.Checked, KanriCheckBox.Checked, TransCheckBox.Checked, ShuukeiCheckBox.Checked);
            GridTxt.Refresh();
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            // Passes a Return key to the folder box handler before recomputing, so the current
            // folder entry is used for the file-existence tests.
            this.EdtFolder_KeyDown(sender, new KeyEventArgs(Keys.Return));
            // Checking the transaction box in normal mode shows a two-line notice before the
            // checks are applied.
            if (sender == TransCheckBox && !isTranMode && ((CheckBox)sender).Checked)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(29670) + "\r\n" + MessageTranslator.TransMsg(29671), null);
            }
            this.RefreshChecks("");
            if (warningCount == 0)
            {
                Dialogs.MsgS(infoMessage, null);
            }
        }
        #endregion UI操作

        #region 統合済みUA3CUU
        /// <summary>
        /// ファイル名になっているファイル名拡張子をつける
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <param name="PoFileName"> CSVファイル名 </param>
        /// <param name="addPrefix">    Tを付けたいときはTrue、付けないときはFalse </param>
        string GetTextFilePath(string tableName, string PoFileName, bool addPrefix)
        {
            // Builds the default base name, with or without the "T" prefix, used when nothing is
            // stored for the table.
            string s0;
            if (addPrefix)
            {
                s0 = "T" + PoFileName;
            }
            else
            {
                s0 = PoFileName;
            }
            string s1 = ".csv";
            // The extension is ".csv" unless a default extension is configured; a missing leading
            // dot is added, so "txt" becomes ".txt".
            if (AppConfig.UseDefaultExt)
            {
                s1 = AppConfig.TextFileExt;
                if (!s1.StartsWith("."))
                {
                    s1 = "." + s1;
                }
            }

            // The stored base name wins over the default. For example, for XSLIP with a prefix,
            // nothing stored and extension "txt", the result is "TXSLIP.txt".
            string s2 = SettingStore.GetStr(readPrefix + "TextFile", "T" + tableName, s0, AlneNix.AppGlobals.AttribType.prv) + s1;
            return s2;
        }

        /// <summary>
        /// フォルダ名に追加
        /// </summary>
        /// <param name="PoFileName">フォルダ以下のファイル名を付けて返す</param>
        /// <returns>フォルダ付きのファイル名</returns>
        string BuildFullPath(string PoFileName)
        {
            string s0;
            string s1 = "\\";

            // Transfer mode with separate folders uses the transfer folder setting; otherwise the
            // folder typed in EdtFolder is used.
            if (this is TxtReadForm && !AppConfig.UseSameFolderTran)
            {
                s0 = AppConfig.TranTextReadFolder;
            }
            else
            {
                s0 = EdtFolder._StrVal;
            }
            // An empty folder falls back to the general read folder.
            if (AlneNix.TextExtensions.isNull(s0))
            {
                s0 = AppConfig.ReadFolder;
            }
            // No separator is added when the folder is empty or already ends in a backslash. For
            // example, "C:\data" and "C:\data\" both give "C:\data\TXSLIP.csv", and an empty
            // folder gives just "TXSLIP.csv".
            if ((AlneNix.TextExtensions.isNull(s0)) || s0.EndsWith("\\"))
            {
                s1 = "";
            }

            return s0 + s1 + PoFileName;
        }

        /// <summary>
        /// DBスプレッド内容更新
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <param name="fileText">ファイル名</param>
        private void LoadResultGrid(string tableName, string fileText, bool errorOnly)
        {

            if (errorData == null)
            {
                return;
            }


            // Copies only non-empty error texts with a positive line number, from 1-based file
            // lines to 0-based grid rows.
            errorData.First();
            if (errorData.RecordCount > 0)
            {
                do
                {
                    if (AlneNix.TextExtensions.isNotNull(Dialogs.ConvS(errorData.GetVal("EResult"), false)) && errorData.GetInt("Line") > 0)
                    {
                        gridData.SetVal("EResult", errorData.GetVal("EResult"), errorData.GetInt("Line") - 1); //0始まり調整
                    }

                }
                while (errorData.Next());

            }


            // Runs after the error pass and copies every record's EResult, even an empty one. For
            // a line present in both, this value is the one left in the grid.
            insertData.First();
            if (insertData.RecordCount > 0)
            {
                do
                {
                    gridData.SetVal("EResult", insertData.GetVal("EResult"), insertData.GetInt("Line") - 1); //0始まり調整

                } while (insertData.Next());
            }



            resultGrid.MultiSelect = true;
            resultGrid.AutoGenerateColumns = true;

            // With no rows of its own, the grid shows a copy of the imported table, so later edits
            // to the grid do not change insertData.
            if (gridData.RecordCount == 0)
            {
                gridData.Table = insertData.Table.Copy();
            }

            resultGrid.DataSource = gridData.Table;
            currentTable = tableName;
            ReadFileEdit.Text = fileText;
            FormEnvironment.SetGridAlignment(resultGrid, true);

            ErrorEdit.DataBindings.Clear();
            // ErrorEdit is bound only when there are rows; with no rows the old bindings stay
            // cleared and the box shows nothing.
            if (gridData.RecordCount > 0)
            {
                ErrorEdit.DataBindings.Add("Text", gridData.Table, "EResult", true, DataSourceUpdateMode.OnPropertyChanged);
            }

            // Clears the shared error list once its results have been moved into the grid.
            AlneNix.AppStartup.Err.Clear();

            this.RefreshAllRows();
        }
        #endregion 統合済みUA3CUU

        /// <summary>
        /// テキスト項目から、ターゲットをつくる
        /// </summary>
        /// <param name="Data">リードするデーブル</param>
        /// <param name="TargetList">数字 : フィールド名(key : col value : tag)</param>
        /// <param name="HenkanList">項目名の変換リスト</param>
        /// <param name="Header">テキストファイルの１行目 ( , 区切り)</param>
        /// <param name="ShouryakuList">取込を省略するフィールドのリスト</param>
        public void MakeTargetList(DataRowEditor Data, ref SortedList<int, string> TargetList, 
            SortedList<string, string> HenkanList, string Header, List<string> ShouryakuList)
        {
            // In transfer mode, listed price and quantity columns of the receipt, receipt-activity
            // and slip tables, and MINASIZAIK of the stock-activity table, are added to the skip
            // list. The one-row ActivityTable is used only to test which column names exist.
            if (isTranMode)
            {
                //--ファイル内のフィールド名で回す
                ActivityTable t7 = new ActivityTable();
                t7.AddRow(true);

                for (int t8 = 0; t8 < insertData.Table.Columns.Count; t8++)
                {
                    if (t7.FieldExist(insertData.Table.Columns[t8].ColumnName))
                    {
                        // The && tests bind tighter than ||, so this reads as (receipt,
                        // receipt-activity or slip table with a price column) or (stock-activity
                        // table with MINASIZAIK).
                        if (TextExtensions.In(insertData.tName, AlneNix.AppStartup.ReceTbl, AlneNix.AppStartup.RActTbl, AlneNix.AppStartup.SlipTbl) &&
                            TextExtensions.In(insertData.Table.Columns[t8].ColumnName, "URIAGEGAKU", "JITU", "JITU0", "KVOL", "RATE", "PRICE", "APRICE", "DISCOUNT", "CRATE") ||
                            TextExtensions.In(insertData.tName, AlneNix.AppStartup.SActTbl) && TextExtensions.In(insertData.Table.Columns[t8].ColumnName, "MINASIZAIK"))
                        {
                            ShouryakuList.Add(insertData.Table.Columns[t8].ColumnName);
                        }
                    }
                }
            }

            // i counts every header field, known or not, so TargetList keys are file column
            // positions. For example, "CODE,foo,NAME" against a table with CODE and NAME gives {0:
            // CODE, 2: NAME}.
            string s0;
            int i = 0;

            //--ファイルのフィールド名リストで回す
            while (AlneNix.TextExtensions.isNotNull(Header))
            {
                // Fields are cut at tabs when the network setting asks for TSV, and otherwise with
                // CutStr's default delimiter; each cut consumes the local copy of Header until it
                // is empty.
                if (AlneNix.AppStartup.Network.ReadTSV)
                {
                    s0 = Dialogs.CutStr("\t", ref Header, false);
                }
                else
                {
                    s0 = Dialogs.CutStr(ref Header);
                }
                s0 = Dialogs.RemoveQuotation(s0);

                //文字の変換が必要な場合
                if (HenkanList.ContainsKey(s0))
                {
                    s0 = HenkanList[s0];
                }
                if (Data.Table.Columns.Contains(s0))
                {
                    // A skipped column that actually appears in the file is taken out of the skip
                    // list and imported.
                    if (this.isTranMode)
                    {
                        ShouryakuList.Remove(s0);   //--取込対象なので除外する
                    }
                    TargetList.Add(i, s0);
                }

                if (!this.keyIndexMap.ContainsKey(s0))
                {
                    this.keyIndexMap.Add(s0, i);
                }
                i++;
            }
        }



        /// <summary>
        /// 取込みファイルの日付項目を含めた計算フィールドを変換リストに追加する
        /// </summary>
        /// <param name="HenkanList">変換リスト</param>
        public bool MakeCaleHenkanList(ref SortedList<string, string> HenkanList)
        {
            // For each index 1 to Maxb, maps GetDate(i) to "PV" + i. Keys already present are left
            // alone, and the 8-character second key is only tried when the full key was new.
            string key, key2;
            for (int i = 1; i <= AlneNix.AppGlobals.Maxb; i++)
            {
                key = "PV" + i.ToString();
                if (!HenkanList.ContainsKey(Dialogs.GetDate(i)))
                {
                    HenkanList.Add(Dialogs.GetDate(i), key);
                    // A 9-character date text also gets its first 8 characters as a key; for
                    // example, at i = 3 both keys map to "PV3".
                    if (Dialogs.GetDate(i).Length == 9)
                    {
                        key2 = AlneNix.TextExtensions.Substr(Dialogs.GetDate(i), 0, 8);
                        if (!HenkanList.ContainsKey(key2))
                        {
                            HenkanList.Add(key2, key);
                        }
                    }
                }
            }
            // Always returns true.
            return true;
        }


        /// <summary>
        /// テキストファイルの項目別名を設定の内容で読み替えをする
        /// </summary>
        /// <param name="list">変換リスト</param>
        private void ReadHeaderNotes(ref SortedList<string, string> list)
        {
            // Only acts when header aliases are enabled. HeaderBetumeiRead is split into entries,
            // and each entry is cut at its colon.
            if (AppConfig.ReadHeaderBetumei)
            {
                string s1 = AppConfig.HeaderBetumeiRead;

                while (AlneNix.TextExtensions.isNotNull(s1))
                {
                    string s0;
                    string s2 = Dialogs.CutStr(ref s1);
                    s0 = Dialogs.CutStr(":", ref s2, false);

                    // The piece cut off before the colon becomes the value and the remainder
                    // becomes the key, so an alias read from the file resolves to the field name.
                    // The first definition of a key wins.
                    if (!list.ContainsKey(s2))
                    {
                        list.Add(s2, s0);
                    }
                }
            }
        }
        /// <summary>
        /// Same parsing as ReadHeaderNotes, but from the given text and with no setting check;
        /// duplicate keys keep their first value.
        /// </summary>
        private void ParseHeaderPairs(ref SortedList<string, string> list, string text)
        {
            string s1 = text;
            //--項目別名設定を回して
            while (AlneNix.TextExtensions.isNotNull(s1))
            {
                string s0;
                string s2 = Dialogs.CutStr(ref s1);
                s0 = Dialogs.CutStr(":", ref s2, false);

                if (!list.ContainsKey(s2))
                {
                    list.Add(s2, s0);
                }
            }
        }

    }
}

/*
 * Edits the field definitions of a form, one grid row per field, for a function tab picked from a
 * tree and for a group or user picked from a combo box. OnFormLoad saves the global group ID and
 * switches it to "ALL". It then fills the group combo, binds the grid through ReloadGrid and
 * ApplyGridHeaders, and builds the function tree. A drop-down list is kept as one string of
 * "value:text;" items with an optional part marked "SQL::"; OnDropDownEdit splits it into the
 * dialog grid and OnDropDownSave rebuilds it. On closing, fieldDefs is compared with backupFields
 * to decide whether to offer a save, and the saved group ID is put back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace OrderEntry{
    /// <summary>"フォーム定義"
    /// <para>フォームの表示項目定義を設定</para>
    /// </summary>
    public partial class FieldDefinitionForm : BaseDockForm2{
        /// <summary>
        /// Definitions being edited. OnFormClosing compares them index by index with backupFields.
        /// </summary>
        List<FieldDefinition2> fieldDefs = new List<FieldDefinition2>();
        List<FieldDefinition2> pendingFieldDefs = new List<FieldDefinition2>();
        /// <summary>
        /// Snapshot that fieldDefs is checked against on close. If the counts differ the form
        /// counts as changed, so the per-index loop never reads past the end of this list.
        /// </summary>
        List<FieldDefinition2> backupFields = new List<FieldDefinition2>();
        /// <summary>
        /// Each tab node that AddChildFunctionNodes adds to the tree, in the order it was created.
        /// </summary>
        List<TreeNode> functionNodes = new List<TreeNode>();

        List<FieldDefinition2> removedFieldDefs = new List<FieldDefinition2>();
        public static FieldDefinitionForm Instance;
        /// <summary>
        /// One DataHouseControl shared by every LoadTableInfo and EachDataHouse call while the tree
        /// is built. It holds only the result of the latest fill, so TabTitleStr must be read right
        /// after each call. It is created in OnFormLoad before BuildFunctionTree runs.
        /// </summary>
        private DataHouseControl tableInfo;
        private DataHouseControl PreviewContext;
        private TTblGNum SelectedTag;
        /// <summary>
        /// Forces the save prompt on close even when the property-by-property comparison finds no
        /// difference.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// When true at close, Database.InitializeFldDefVal runs. ApplyGridHeaders clears it, so
        /// rebinding the grid alone does not trigger that call.
        /// </summary>
        private bool columnEdited;
        /// <summary>
        /// Column positions that ApplyGridHeaders fills in. They hold real values only after it has
        /// run on the current binding. WidthColumnIndex and LastVisibleColumnIndex both end up as
        /// 19.
        /// </summary>
        private int WidthColumnIndex;
        private int NameColumnIndex;
        private int FlagColumnIndex;
        private int ContextColumnIndexA;
        private int ContextColumnIndexB;
        private int TypeColumnIndex;
        private int DropDownColumnIndex;
        private int LastVisibleColumnIndex;
        private int RequiredColumnIndex;
        private int ImeColumnIndex;
        private int HiddenColumnIndex;
        /// <summary>
        /// Floor applied to column 19 after FormEnvironment.SetGridWidth, and also its starting
        /// width.
        /// </summary>
        private int MinDropDownWidth = 200;
        private string LastSearchText = "";
        /// <summary>
        /// Group ID that was active before OnFormLoad set the global one to "ALL". OnFormClosing
        /// restores it.
        /// </summary>
        private string savedGroupId;
        /// <summary>
        /// "ALL" at load. Afterwards it is the entry of the last combo selection, for a user or a
        /// group alike.
        /// </summary>
        private string userId;
        private TreeNode FunctionRootNode;
        private TreeNode CurrentFunctionNode;

        private System.Windows.Forms.ColorDialog ColorPicker;
        private Color HeaderForeColor = Color.Empty;
        private bool isBuildingGrid;
        private List<string> ColumnNames;
        private Color PrimaryColor;
        private Color SecondaryColor;
        private bool editorDirty;

        /// <summary>Values (ID and kind) matching the items of the group combo box</summary>
        public List<Object> VVList = new List<Object>();
        private DataHouseControl SelectionContext;
        /// <summary>
        /// Created here and not by the designer. OnFormLoad adds it to DropDownMenu and wires its
        /// Click handler.
        /// </summary>
        private MacroButton AddRowButton = new MacroButton();
        private MacroButton RemoveRowButton = new MacroButton();

        private IContainer Components;
        public StatefulToolStrip BarHeader;
        private ToolStripLabel TitleLabel;
        private ToolStripLabel SubtitleLabel;
        private MacroButton MainButton;
        private EnhancedGrid fieldGrid;
        private SplitContainer MainSplitter;
        private TreeView formTree;
        private MacroButton NewButton;
        private MacroButton EditButton;
        private ToolStripLabel GridCountLabel;
        private MacroButton DeleteButton;
        private MacroButton MoveUpButton;
        private ToolStripSeparator MenuSeparatorA;
        private ToolStripSeparator MenuSeparatorB;
        private MacroButton CopyButton;
        private MacroButton ImportButton;
        private SplitContainer DetailSplitter;
        private TTextBox orderByBox;
        private TTextBox whereBox;
        private TTextBox fromBox;
        private TTextBox selectBox;
        private TTextBox editSizeBox;
        private TTextBox fixColBox;
        private Label NameLabel;
        private Label CaptionLabel;
        private Label DefValLabel;
        private Label FontSizeLabel;
        private Label HintLabel;
        private Label RowCountLabel;
        private MacroButton2 ColorIconA;
        private MacroButton2 ColorIconB;
        private MacroButton2 FontIcon;
        private MacroButton2 ImageIcon;
        private ContextMenuStrip GridContextMenu;
        private MacroMenuItem PrimaryMenuItem;
        private MacroMenuItem SecondaryMenuItem;
        private MacroButton2 ToggleIcon;
        private Label ValueLabel;
        private TTextBox userNoteBox;
        private MacroButton BrowseButton;
        private MacroButton2 ListIcon;
        private Label ColorLabel;
        private TTextBox LeftAnchorBox;
        private ToolStripLabel StatusLabel;
        private ToolStripLabel HeaderLabel;
        public TToolStripComboBox GroupComboBox;
        private MacroButton2 SearchIcon;
        private Label GroupLabel;
        private TTextBox orderByPrintBox;
        private ToolStripLabel HeaderTextLabel;
        private MacroButton PrintButton;
        private TransactionPanel DialogHeaderPanel;
        private Panel ButtonPanel;
        private TTextBox HelpTextBox;
        private MacroButton2 TreeIcon;
        private TTextBox groupByBox;
        private Label DescriptionLabel;
        private MacroButton2 HelpIcon;
        private Label TypeLabel;
        private TTextBox unionBox;
        public MacroButton BtnTitle;
        private MacroMenuItem SettingsMenuItem;
        private MacroMenuItem ColumnMenuItem;
        private TTextBox editFocusBox;
        private Label WidthLabel;
        private TransactionPanel DropDownDialog;
        private EnhancedGrid DropDownGrid;
        public MacroButton BtnDDListPnl;
        private TabControl DetailTabs;
        private TabPage DropDownPage;
        private TabPage SqlPage;
        private ClickThroughToolStrip DropDownMenu;
        private TTextBox SqlTextBox;
        public MacroButton BtnUserForm;
        private ContextMenuStrip GroupContextMenu;
        private ToolStripMenuItem NewMenuItem;
        private ToolStripMenuItem RenameMenuItem;
        private ToolStripMenuItem DeleteMenuItem;
        private ContextMenuStrip TreeContextMenu;
        private ToolStripMenuItem ExpandMenuItem;
        private ToolStripMenuItem CollapseMenuItem;
        private ToolStripMenuItem RefreshMenuItem;
        private TransactionPanel FormDialog;
        private MacroButton2 NodeIcon;
        private MacroButton2 LeafIcon;
        private TextBoxWithLabel LeftSideItem;
        private TextBoxWithLabel RightSideItem;
        private TextBoxWithLabel TopSideItem;
        private TextBoxWithLabel BottomSideItem;
        private RadioButtonGroup StatusPanel;
        private ContextMenuStrip ColumnContextMenu;
        private ToolStripMenuItem ColumnMenuEntry;
        private MacroMenuItem FileMenuItem;
        private MacroMenuItem EditMenuItem;
        private MacroMenuItem ViewMenuItem;
        private MacroMenuItem ToolsMenuItem;
        private MacroMenuItem HelpMenuItem;
        private MacroMenuItem ExitMenuItem;
        private MacroMenuItem WindowMenuItem;
        private MacroMenuItem OptionsMenuItem;
        private ToolStripMenuItem FieldMenuItem;
        private TTextBox userWhereBox;
        private Label FormIdLabel;
        private MacroButton2 ExportIcon;

        /// <summary>
        /// EnhancedGrid.OnlyWrapMode is set through the type name, so the setting applies to every
        /// EnhancedGrid and not just this form's grids.
        /// </summary>
        public FieldDefinitionForm(){
            EnhancedGrid.OnlyWrapMode = true;
            InitializeComponent();
            // ApplyGridHeaders addresses columns 0 to 21 by position, so it relies on the grid
            // generating at least 22 columns from the bound FieldDefinition2 rows.
            fieldGrid.AutoGenerateColumns = true;
        }

        /// <summary>
        /// Columns are found by position in the order generated from FieldDefinition2, so
        /// reordering that type's properties shifts every header, width and index set here. Header
        /// texts come from numbered translated messages. Four columns are turned into combo boxes,
        /// and the button-type combo also lists the forms found in the database.
        /// </summary>
        private void ApplyGridHeaders(){
            HeaderLabel.ForeColor = HeaderForeColor;
            fieldGrid.Columns[0].HeaderText = AlneNix.MessageTranslator.TransMsg(5356);
            fieldGrid.Columns[0].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[1].HeaderText = AlneNix.MessageTranslator.TransMsg(7847);
            fieldGrid.Columns[1].HeaderCell.Style.ForeColor = HeaderForeColor;
            NameColumnIndex = 1;
            fieldGrid.Columns[2].HeaderText = AlneNix.MessageTranslator.TransMsg(5358);
            fieldGrid.Columns[2].HeaderCell.Style.ForeColor = HeaderForeColor;
            TypeColumnIndex = 2;
            fieldGrid.Columns[3].HeaderText = AlneNix.MessageTranslator.TransMsg(29193);
            fieldGrid.Columns[3].HeaderCell.Style.ForeColor = HeaderForeColor;
            FlagColumnIndex = 3;
            fieldGrid.Columns[4].HeaderText = AlneNix.MessageTranslator.TransMsg(3927);
            fieldGrid.Columns[4].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[5].HeaderText = AlneNix.MessageTranslator.TransMsg(32375);
            fieldGrid.Columns[5].HeaderCell.Style.ForeColor = HeaderForeColor;
            ImeColumnIndex = 5;
            fieldGrid.Columns[6].HeaderText = AlneNix.MessageTranslator.TransMsg(1412);
            fieldGrid.Columns[6].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[7].HeaderText = AlneNix.MessageTranslator.TransMsg(36030);
            // The IMEMode column is the only one here without a positional colour; it is coloured
            // by name after the combo conversion below.
            fieldGrid.Columns[7].DataPropertyName = "IMEMode";
            fieldGrid.Columns[8].HeaderText = AlneNix.MessageTranslator.TransMsg(29194);
            fieldGrid.Columns[8].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[9].HeaderText = AlneNix.MessageTranslator.TransMsg(29195);
            fieldGrid.Columns[9].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[10].HeaderText = AlneNix.MessageTranslator.TransMsg(29196);
            fieldGrid.Columns[10].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[11].HeaderText = AlneNix.MessageTranslator.TransMsg(29197);
            fieldGrid.Columns[11].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[12].HeaderText = AlneNix.MessageTranslator.TransMsg(44745);
            ContextColumnIndexA = 12;
            fieldGrid.Columns[ContextColumnIndexA].HeaderCell.Style.ForeColor = HeaderForeColor;
            fieldGrid.Columns[13].HeaderText = AlneNix.MessageTranslator.TransMsg(44747);
            ContextColumnIndexB = 13;
            fieldGrid.Columns[ContextColumnIndexB].HeaderCell.Style.ForeColor = HeaderForeColor;
            // Columns 12 and 13 are read-only and share GridContextMenu, so their values change
            // through that menu, not by typing.
            fieldGrid.Columns[ContextColumnIndexA].ContextMenuStrip = GridContextMenu;
            fieldGrid.Columns[ContextColumnIndexA].ReadOnly = true;
            fieldGrid.Columns[ContextColumnIndexB].ContextMenuStrip = GridContextMenu;
            fieldGrid.Columns[ContextColumnIndexB].ReadOnly = true;
            fieldGrid.Columns[14].HeaderText = AlneNix.MessageTranslator.TransMsg(29198);
            DropDownColumnIndex = 14;
            // Without drop-down permission the list column is read-only and drawn in the read-only
            // colour. OnDropDownSave tests this cell's ReadOnly flag and refuses to write.
            if(!AppConfig.CanSetDropDownList){
                fieldGrid.Columns[DropDownColumnIndex].ReadOnly = true;
                fieldGrid.Columns[DropDownColumnIndex].DefaultCellStyle.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            }
            // The tooltip is set whether or not the permission is granted.
            fieldGrid.Columns[DropDownColumnIndex].ToolTipText = Dialogs.MakeSetteiMsg_withParent(AlneNix.MessageTranslator.TransMsg(32376), AlneNix.AppStartup.Pipeline.CanSetDropDownList, true);
            fieldGrid.Columns[15].HeaderText = AlneNix.MessageTranslator.TransMsg(41395);
            RequiredColumnIndex = 15;
            fieldGrid.Columns[16].HeaderText = AlneNix.MessageTranslator.TransMsg(44751);
            fieldGrid.Columns[17].HeaderText = AlneNix.MessageTranslator.TransMsg(44753);
            fieldGrid.Columns[18].HeaderText = AlneNix.MessageTranslator.TransMsg(45049);
            fieldGrid.Columns[19].HeaderText = AlneNix.MessageTranslator.TransMsg(29199);
            LastVisibleColumnIndex = 19;
            fieldGrid.Columns[20].HeaderText = "RO";
            HiddenColumnIndex = 20;
            fieldGrid.Columns[0].Width = 120;
            fieldGrid.Columns[1].Width = 80;
            fieldGrid.Columns[2].Width = 70;
            fieldGrid.Columns[3].Width = 25;
            fieldGrid.Columns[4].Width = 30;
            fieldGrid.Columns[5].Width = 30;
            fieldGrid.Columns[6].Width = 30;
            fieldGrid.Columns[7].Width = 70;
            fieldGrid.Columns[8].Width = 30;
            fieldGrid.Columns[9].Width = 30;
            fieldGrid.Columns[10].Width = 30;
            fieldGrid.Columns[11].Width = 30;
            fieldGrid.Columns[12].Width = 40;
            fieldGrid.Columns[13].Width = 40;
            fieldGrid.Columns[14].Width = 90;
            fieldGrid.Columns[15].Width = 70;
            fieldGrid.Columns[16].Width = 70;
            fieldGrid.Columns[17].Width = 70;
            fieldGrid.Columns[18].Width = 50;
            // Column 19 starts at MinDropDownWidth, 200. SetGridWidth may change it below, and the
            // floor check then brings it back up to 200.
            fieldGrid.Columns[19].Width = MinDropDownWidth;
            WidthColumnIndex = 19;
            // Columns 20 and 21 stay bound but are hidden at their narrowest, so their values
            // travel with each row without being shown. Width 0 is what .NET turns into the
            // minimum width; Mono refuses it.
            fieldGrid.Columns[20].Width = fieldGrid.Columns[20].MinimumWidth;
            fieldGrid.Columns[20].Visible = false;
            fieldGrid.Columns[21].Width = fieldGrid.Columns[21].MinimumWidth;
            fieldGrid.Columns[21].Visible = false;

            // Each combo column takes its item list from a translated message string and is looked
            // up by its column name.
            string imeItems = AlneNix.MessageTranslator.TransMsg(36031);
            string imeColumn = "IMEMode";
            FormEnvironment.ChngGridColumnToCombo(fieldGrid, imeColumn, imeItems);
            string typeItems = AlneNix.MessageTranslator.TransMsg(41396);
            string typeColumn = "FieldType";
            FormEnvironment.ChngGridColumnToCombo(fieldGrid, typeColumn, typeItems);
            string btnItems = AlneNix.MessageTranslator.TransMsg(46517);
            AlneNix.FormDataAccess formData = new AlneNix.FormDataAccess();
            string btnColumn, requiredItems, requiredColumn;
            // The button-type items are extended with one "FormID:FormTitle;" entry per form whose
            // FORMTYPE is 1, ordered by FORMNAME. For example, forms 5 "A" and 8 "B" append
            // "5:A;8:B;". When GetSQL returns false, only the translated items are used. The
            // do-while reads the first row before calling Next, so it relies on GetSQL returning
            // true only when a row is available.
            if(formData.GetSQL("select FORMID,FORMTITLE from " + AlneNix.AppStartup.EFrmTbl + " where FORMTYPE=1 order by FORMNAME", false, null)){
                string formList = "";
                do{
                    formList = formList + formData.FormID.ToString() + ":" + formData.FormTitle + ";";
                }while(formData.Next());
                btnItems += formList;
            }
            btnColumn = "BtnType";
            FormEnvironment.ChngGridColumnToCombo(fieldGrid, btnColumn, btnItems);
            requiredItems = AlneNix.MessageTranslator.TransMsg(45051);
            requiredColumn = "Required";
            FormEnvironment.ChngGridColumnToCombo(fieldGrid, requiredColumn, requiredItems);
            fieldGrid.Columns[imeColumn].HeaderCell.Style.ForeColor = HeaderForeColor;
            // The floor check after this call means that if SetGridWidth leaves column 19 at 150,
            // it is raised to 200. A wider result is kept.
            FormEnvironment.SetGridWidth(fieldGrid, WidthColumnIndex, 0);
            if(fieldGrid.Columns[WidthColumnIndex].Width < MinDropDownWidth){
                fieldGrid.Columns[WidthColumnIndex].Width = MinDropDownWidth;
            }
            columnEdited = false;
        }

        private void ReloadGrid(){
            List<FieldDefinition2> rows = new List<FieldDefinition2>();
            // Binds a single blank definition so the grid has rows of the FieldDefinition2 shape.
            // ApplyGridHeaders, called right after, needs those columns to exist.
            FieldDefinition2 emptyRow = new FieldDefinition2("", "", null, true, false, 1, 0f, 1, false, false, false, default(Color), default(Color), "", 0, 0, 0, "", "", false, 0, 0);
            rows.Add(emptyRow);
            fieldGrid.DataSource = rows;
            ApplyGridHeaders();
        }

        /// <summary>
        /// Items come from "DD" and VVList from "VV", added in the same order, so
        /// GroupComboBox.SelectedIndex is also an index into VVList. A null table clears only the
        /// text and leaves the old items and VVList in place.
        /// </summary>
        public void SetCBxGroup(DataTable dt){
            GroupComboBox.Text = "";
            if(dt != null){
                GroupComboBox.Items.Clear();
                VVList.Clear();
                foreach(DataRow row in dt.Rows){
                    GroupComboBox.Items.Add(row["DD"]);
                    VVList.Add(row["VV"]);
                }
            }
        }

        private void OnFormLoad(object sender, EventArgs e){
            // The current group ID must be saved before it is overwritten with "ALL", because
            // OnFormClosing restores it from savedGroupId.
            savedGroupId = AlneNix.AppGlobals.MyGroupID;
            userId = "ALL";
            AlneNix.AppGlobals.MyGroupID = "ALL";
            // tableInfo has to exist before BuildFunctionTree runs at the end of this method,
            // since every node added there is checked through it.
            tableInfo = new DataHouseControl(null, false, null, null, null, false, -1, null, null);
            ColorPicker = new ColorDialog();
            NewButton.Image = BRABERIO.Properties.Resources.Up;
            EditButton.Image = BRABERIO.Properties.Resources.Down;
            ImportButton.Image = BRABERIO.Properties.Resources.ChooseColor;
            ListIcon.Image = BRABERIO.Properties.Resources.Expand;
            ColorIconA.Image = BRABERIO.Properties.Resources.Expand;
            FontIcon.Image = BRABERIO.Properties.Resources.Expand;
            ColorIconB.Image = BRABERIO.Properties.Resources.Expand;
            ExportIcon.Image = BRABERIO.Properties.Resources.Expand;
            TreeIcon.Image = BRABERIO.Properties.Resources.Expand;
            ImageIcon.Image = BRABERIO.Properties.Resources.Expand;
            HelpIcon.Image = BRABERIO.Properties.Resources.Expand;
            SearchIcon.Image = BRABERIO.Properties.Resources.Expand;
            ToggleIcon.Image = BRABERIO.Properties.Resources.Expand;

            GroupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Builds the combo source. "ALL,G" comes first, then each GROUPS entry as "ENTRY,G"
            // shown by its TEXTVAL, then each USERS entry as "ENTRY,U" shown by its STRVAL. A
            // group entry "SALES" with text "Sales" becomes VV "SALES,G", DD "Sales". The trailing
            // letter is what OnGroupChanged tests.
            DataTable groupTable = new DataTable();
            string helpText;
            AlneNix.MngeData2 mngeData = new AlneNix.MngeData2(AlneNix.AppStartup.ReportDb);
            groupTable.Columns.Add("VV", typeof(string));
            groupTable.Columns.Add("DD", typeof(string));
            DataRow row = groupTable.NewRow();
            row["VV"] = "ALL,G";
            row["DD"] = "ALL";
            groupTable.Rows.Add(row);
            if(mngeData.GetSQL("select ENTRY,TEXTVAL from " + AlneNix.AppStartup.MngeTbl + " where USERID=" + Database.MojiIns("ALL") + " and SECTION='GROUPS' order by ENTRY", false, null)){
                do{
                    row = groupTable.NewRow();
                    row["VV"] = mngeData.Entry + ",G";
                    row["DD"] = mngeData.TextVal;
                    groupTable.Rows.Add(row);
                }while(mngeData.Next());
            }
            if(mngeData.GetSQL("select ENTRY,STRVAL from " + AlneNix.AppStartup.MngeTbl + " where USERID=" + Database.MojiIns("ALL") + " and SECTION='USERS' order by ENTRY", false, null)){
                do{
                    row = groupTable.NewRow();
                    row["VV"] = mngeData.Entry + ",U";
                    row["DD"] = mngeData.StrVal;
                    groupTable.Rows.Add(row);
                }while(mngeData.Next());
            }
            groupTable.AcceptChanges();
            SetCBxGroup(groupTable);
            // "ALL" is selected before OnGroupChanged is subscribed on the next line, so the
            // initial selection does not trigger a reload.
            GroupComboBox.Text = "ALL";
            GroupComboBox.SelectedIndexChanged += new EventHandler(OnGroupChanged);

            FormEnvironment.SetFill(MainSplitter, this);
            ReloadGrid();
            // The trailing new row this enables is the one OnDropDownSave skips through IsNewRow.
            // It is also why a list with no entries has a RowCount of 1 in OnAddDropDownRow and
            // OnRemoveDropDownRow.
            DropDownGrid.AllowUserToAddRows = true;
            SqlPage.ToolTipText = AlneNix.MessageTranslator.TransMsg(45954) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46011);
            DetailTabs.ShowToolTips = true;
            FormEnvironment.SetFill(DetailTabs, DropDownDialog, DropDownDialog.Header.Height, 2, 2, 2, 2);
            FormEnvironment.SetFill(DropDownGrid, DropDownPage, DropDownMenu.Height, 2, 2, 2, 2);
            DropDownDialog.BtnDo.ToolTipText = AlneNix.MessageTranslator.TransMsg(45956);
            // The tree image indexes used later (1 for functions, 19 for tabs) refer to the main
            // form's menu image list, so MainForm6.Instance must already be set when this form
            // loads.
            formTree.ImageList = MainForm6.Instance.ImageForMenu;
            BuildFunctionTree();
            AppConfig.SetHint(MainButton, AppConfig.KeyMainBtn);
            PrintButton.Image = BRABERIO.Properties.Resources.Help;
            DialogHeaderPanel._HeaderText = DialogHeaderPanel._HeaderText + " (" + BtnTitle.Text + ")";

            // Help text assembled from numbered messages. The leading spaces indent sub-items, and
            // messages 36143 and 36137 appear twice on purpose in the layout.
            helpText = "\r\n" + AlneNix.MessageTranslator.TransMsg(36127)
                + "\r\n" + AlneNix.MessageTranslator.TransMsg(36128)
                + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(36129)
                + "\r\n" + AlneNix.MessageTranslator.TransMsg(36130)
                + "\r\n" + AlneNix.MessageTranslator.TransMsg(36131)
                + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(36132)
                + "\r\n" + AlneNix.MessageTranslator.TransMsg(36133)
                + "\r\n" + AlneNix.MessageTranslator.TransMsg(36134)
                + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(36135)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36136)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36137)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36138)
                + "\r\n    " + AlneNix.MessageTranslator.TransMsg(36139)
                + "\r\n      " + AlneNix.MessageTranslator.TransMsg(36140)
                + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(36141)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36142)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36143)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36144)
                + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(36145)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36146)
                + "\r\n    " + AlneNix.MessageTranslator.TransMsg(36147)
                + "\r\n    " + AlneNix.MessageTranslator.TransMsg(36148)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36143)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36137)
                + "\r\n  " + AlneNix.MessageTranslator.TransMsg(36149);
            HelpTextBox.Text = helpText;
            AddRowButton.Text = AlneNix.MessageTranslator.TransMsg(4784);
            RemoveRowButton.Text = AlneNix.MessageTranslator.TransMsg(3772);

            DropDownMenu.Items.Add(AddRowButton);
            DropDownMenu.Items.Add(RemoveRowButton);

            AddRowButton.Click += OnAddDropDownRow;
            RemoveRowButton.Click += OnRemoveDropDownRow;

            // The default close handlers are removed before DDOn_BtnClose_Click is added. Without
            // the removal, Close and the title button would shut the dialog before the
            // confirmation runs.
            DropDownDialog.BtnDo.Click += OnDropDownSave;
            DropDownDialog.BtnClose.Click -= DropDownDialog.On_BtnClose_Click;
            DropDownDialog.BtnClose.Click += DDOn_BtnClose_Click;
            DropDownDialog.BtnCancel.Click += DDOn_BtnClose_Click;
            DropDownDialog.Header.BtnTitle.Click -= DropDownDialog.BtnTitle_Click;
            DropDownDialog.Header.BtnTitle.Click += DDOn_BtnClose_Click;
            AddRowButton.Margin = new Padding(8, 1, 2, 2);
            RemoveRowButton.Margin = new Padding(2, 1, 0, 2);

            MenuMain.Items.Add(FileMenuItem);
            MenuMain.Items.Add(ToolsMenuItem);
            MenuMain.Items.Add(HelpMenuItem);
            // Each of the three boxes is positioned against its own label (RowCountLabel,
            // HintLabel, WidthLabel) together with LeftAnchorBox.Left, so translated labels of
            // different lengths set where each box starts.
            fixColBox.Left = Dialogs.Large(LeftAnchorBox.Left, RowCountLabel.Right);
            editSizeBox.Left = Dialogs.Large(LeftAnchorBox.Left, HintLabel.Right);
            editFocusBox.Left = Dialogs.Large(LeftAnchorBox.Left, WidthLabel.Right);
        }

        /// <summary>
        /// Shared by Close, Cancel and the title button of the drop-down dialog. The dialog closes
        /// only when MsgDlg returns true; otherwise it stays open with its unsaved rows.
        /// </summary>
        public void DDOn_BtnClose_Click(object sender, System.EventArgs e){
            if(Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(45052), null)){
                DropDownDialog.On_BtnClose_Click(sender, e);
            }
        }

        public override void TM00_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e){
            if(e.KeyCode == AppConfig.KeyMainBtn){
                // e is passed by ref, so ClickV may replace it before the base handler below
                // receives it. The base handler runs for every key, including the main-button key.
                FormEnvironment.ClickV(MainButton, ref e);
            }

            base.TM00_KeyDown(sender, e);
        }

        private void OnGroupChanged(object sender, EventArgs e){
            string entry;
            // The selected item's VV value is split by Dialogs.CutStr. entry gets the returned
            // part and kind keeps what is left, which is then tested against "U", the marker
            // OnFormLoad gives user rows.
            string kind = Dialogs.ConvS(VVList[GroupComboBox.SelectedIndex], false);
            entry = Dialogs.CutStr(ref kind);
            // Settings are reset and a fresh AppSettings is made the shared Network instance, and
            // AppConfig follows it, before the global IDs are changed.
            AlneNix.AppStartup.Pipeline.ResetSetAll();
            AlneNix.AppStartup.Network = new AlneNix.AppSettings();
            AppConfig = AlneNix.AppStartup.Network;
            AppConfig.IsReady = true;
            // For a user, MyUserID is switched to that user only while AppConfig.MyGroupID is
            // read, then put back. As a result, only the global group ID changes.
            if(kind == "U"){
                userId = entry;
                string currentUserId = AlneNix.AppGlobals.MyUserID;
                AlneNix.AppGlobals.MyUserID = entry;
                AlneNix.AppGlobals.MyGroupID = AppConfig.MyGroupID;
                AlneNix.AppGlobals.MyUserID = currentUserId;
            }else{
                userId = entry;
                AlneNix.AppGlobals.MyGroupID = entry;
            }
            // Reloads the definitions for the current tree selection under the newly chosen group
            // or user. The event arguments are passed as null.
            OnTreeNodeSelected(sender, null);
        }

        private void OnCloseClick(object sender, EventArgs e){
            Close();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e){
            // A different count or the isDirty flag counts as a change without any comparison.
            // With equal counts, both lists can be indexed by the same i.
            bool changed = fieldDefs.Count != backupFields.Count || isDirty;
            if(!changed){
                for(int i = 0; i < fieldDefs.Count; i++){
                    FieldDefinition2 current = fieldDefs[i];
                    FieldDefinition2 saved = backupFields[i];
                    // Only these fifteen properties are compared, pair by pair at the same index.
                    // The same definitions in a different order count as changed, while a
                    // difference in any other property does not trigger the prompt.
                    if(current.Field != saved.Field || current.Caption != saved.Caption || current.DoDisp != saved.DoDisp || current.DefVal != saved.DefVal
                        || current.FontSize != saved.FontSize || current.RowCount != saved.RowCount || current.LabelUpper != saved.LabelUpper
                        || current.HalfSize != saved.HalfSize || current.BColor != saved.BColor || current.FColor != saved.FColor
                        || current.DropDown != saved.DropDown || current.BtnType != saved.BtnType || current.Required != saved.Required
                        || current.Hint != saved.Hint || current.UserSQL != saved.UserSQL){
                        changed = true;
                        break;
                    }
                }
            }
            // Saving happens only if the user confirms. Declining still lets the form close and
            // drops the edits.
            if(changed && Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(29200), null)){
                SaveFieldDefinitions(sender, e);
            }
            if(columnEdited){
                Database.InitializeFldDefVal();
                columnEdited = false;
            }
            // The saved group ID is restored only when real closing arguments are present. A call
            // with null e leaves the global group as the combo last set it.
            if(e != null){
                AlneNix.AppGlobals.MyGroupID = savedGroupId;
            }
        }

        private void OnDropDownEdit(object sender, EventArgs e){
            // The permission is checked here as well as through the column's read-only flag, so
            // without it the dialog never opens.
            if(AppConfig.CanSetDropDownList){
                DropDownGrid.DataSource = null;
                DropDownGrid.Rows.Clear();
                // The dialog grid is rebuilt as two unbound columns, value then text, each 120
                // wide, so no rows from an earlier edit remain.
                DropDownGrid.ColumnCount = 2;
                DropDownGrid.Columns[0].HeaderText = AlneNix.MessageTranslator.TransMsg(45053);
                DropDownGrid.Columns[1].HeaderText = AlneNix.MessageTranslator.TransMsg(37085);
                DropDownGrid.Columns[0].Width = 120;
                DropDownGrid.Columns[1].Width = 120;
                DetailTabs.SelectedTab = DropDownPage;
                SqlTextBox.Clear();
                DropDownDialog.Visible = true;
                string listPart = fieldGrid.CurrentRow.Cells["DropDown"].Value.ToString();
                string sqlPart = listPart;
                // The stored string is split at the "SQL::" marker. The returned part is the item
                // list, and what stays in sqlPart is the query text.
                listPart = Dialogs.CutStr("SQL::", ref sqlPart, false);
                if(AlneNix.TextExtensions.isNotNull(sqlPart)){
                    SqlTextBox.Text = sqlPart;
                    // When there is query text, the SQL tab is shown instead of the list tab, with
                    // the caret at the start.
                    DetailTabs.SelectedTab = SqlPage;
                    SqlTextBox.Select(0, 0);
                }
                if(AlneNix.TextExtensions.isNotNull(listPart)){
                    string item, value, text;
                    int rowIndex = 0;
                    // Each ";"-terminated item is split at ":" into value and text, the reverse of
                    // what OnDropDownSave writes. "1:Yes;2:No;" gives rows (1, Yes) and (2, No),
                    // and the loop ends once listPart is empty.
                    do{
                        item = Dialogs.CutStr(";", ref listPart, false);
                        value = Dialogs.CutStr(":", ref item, false);
                        text = item;
                        // With AllowUserToAddRows on, each added row goes in above the trailing
                        // new row, so rowIndex matches the row just added.
                        DropDownGrid.Rows.Add();
                        DropDownGrid[0, rowIndex].Value = value;
                        DropDownGrid[1, rowIndex].Value = text;
                        rowIndex++;
                    }while(AlneNix.TextExtensions.isNotNull(listPart));
                }
            }else{
                Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45054) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45055), null, null);
            }
        }

        private void OnDropDownSave(object sender, EventArgs e){
            // Mirrors the read-only flag set in ApplyGridHeaders. A locked cell is never
            // overwritten.
            if(fieldGrid.CurrentRow.Cells["DropDown"].ReadOnly){
                Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(46415), null, null);
                return;
            }
            List<string> values = new List<string>();
            // When both query text and at least one list row exist, the user must confirm, and
            // declining aborts. When Rows[0] is the new row, the list is empty and no question is
            // asked.
            if(AlneNix.TextExtensions.isNotNull(SqlTextBox.Text) && !DropDownGrid.Rows[0].IsNewRow && !Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(46012), null)){
                return;
            }
            string dropDown = "";
            foreach(DataGridViewRow row in DropDownGrid.Rows){
                if(!row.IsNewRow){
                    // A value repeated in the first column aborts the whole save after a message.
                    // Nothing is written and the dialog stays open for correction.
                    if(values.Contains(Dialogs.ConvS(row.Cells[0].Value, false))){
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45056), null, null);
                        return;
                    }
                    values.Add(Dialogs.ConvS(row.Cells[0].Value, false));
                    // Null cells become empty text through ?. inside the concatenation. Rows (1,
                    // Yes) and (2, No) build "1:Yes;2:No;", and the SQL part is appended after the
                    // last item.
                    dropDown = dropDown + row.Cells[0].Value?.ToString() + ":" + row.Cells[1].Value?.ToString() + ";";
                }
            }
            dropDown += Dialogs.AddStrBefore("SQL::", SqlTextBox.Text);
            // Only the grid cell changes here; the definitions are stored when the form's save
            // runs.
            fieldGrid.CurrentRow.Cells["DropDown"].Value = dropDown;
            values.Clear();
            DropDownDialog.Visible = false;
        }

        private void OnAddDropDownRow(object sender, EventArgs e){
            // A RowCount of 1 means only the trailing new row exists, so there is nothing to
            // insert next to. Otherwise a blank row goes in above the current row.
            if(DropDownGrid.RowCount == 1){
                return;
            }
            DropDownGrid.Rows.Insert(DropDownGrid.CurrentRow.Index, Array.Empty<object>());
        }

        private void OnRemoveDropDownRow(object sender, EventArgs e){
            // As in OnAddDropDownRow, a grid holding only the new row is left alone. Otherwise the
            // current row is removed.
            if(DropDownGrid.RowCount == 1){
                return;
            }
            DropDownGrid.Rows.RemoveAt(DropDownGrid.CurrentRow.Index);
        }

        /// <summary>
        /// Adds tree nodes for the child functions that have a table definition, with up to 20 tab
        /// nodes under each. Returns true once a child that is not a template or toggle has been
        /// added. A nested call that returns true also makes this call return true.
        /// </summary>
        private bool AddChildFunctionNodes(TreeNode parentNode, AlneNix.FuncItem func){
            bool added = false;
            TreeNode funcNode, tabNode;
            TTblGNum tag = default(TTblGNum);
            foreach(AlneNix.FuncItem child in func.ChildFuncs){
                // Functions in NoDispFuncList are skipped together with their whole subtree.
                if(FieldList.NoDispFuncList.Contains(child)){
                    continue;
                }
                // Only menu items, search forms and the five listed functions qualify. A node is
                // added only when LoadTableInfo succeeds for that child.
                if(child.IsMenuItem || child.IsSearchFrm || AlneNix.TextExtensions.In(child, new AlneNix.FuncItem[]{FieldList.fcQLHAc, FieldList.fcQLRAc, FieldList.fcQLRec, FieldList.fcQLSAC, FieldList.fcQLPAc})){
                    if(LoadTableInfo(child, tableInfo)){
                        funcNode = parentNode.Nodes.Add(child.Text);
                        funcNode.ImageIndex = 1;
                        // Recursion runs before the tab loop, so grandchildren end up above this
                        // child's tab nodes. It also refills the shared tableInfo, which
                        // EachDataHouse loads again for every tab below.
                        if(AddChildFunctionNodes(funcNode, child)){
                            added = true;
                        }
                        // The first two characters of the function name are dropped to get the
                        // form name; "fcOrder" gives "Order".
                        string formName = child.Name.Remove(0, 2);
                        // Tabs 0 to 19 are each tried, and a node appears only for a non-empty
                        // title. Titles on tabs 0 and 3 give two nodes tagged with gnum 0 and 3.
                        for(int tabIndex = 0; tabIndex < 20; tabIndex++){
                            FormFieldConfig.EachDataHouse(formName, tableInfo, tabIndex, false, 1, Database, true);
                            if(AlneNix.TextExtensions.isNotNull(tableInfo.TabTitleStr)){
                                tabNode = funcNode.Nodes.Add(tableInfo.TabTitleStr);
                                tag.FieldConfig = child;
                                tag.gnum = tabIndex;
                                tag.IsUserForm = false;
                                tabNode.ImageIndex = 19;
                                tabNode.Tag = tag;
                                functionNodes.Add(tabNode);
                            }
                        }
                        // Template and toggle functions still get their nodes but do not make this
                        // call return true.
                        if(AlneNix.TextExtensions.NotIn(child, new AlneNix.FuncItem[]{FieldList.fcMTmpl, FieldList.fcQLTog})){
                            added = true;
                        }
                    }
                }
            }
            return added;
        }

        private void BuildFunctionTree(){
            TreeNode node = null;
            // Only business functions and the two listed functions get top-level nodes. Such a
            // node is kept even when AddChildFunctionNodes returns false and adds nothing under
            // it.
            foreach(AlneNix.FuncItem func in FieldList.fcRoot.ChildFuncs){
                if(FieldList.GyoumuFuncList.Contains(func) || AlneNix.TextExtensions.In(func, new AlneNix.FuncItem[]{FieldList.fcN_Search, FieldList.fcMentLog})){
                    node = formTree.Nodes.Add(func.Text);
                    node.ImageIndex = FormEnvironment.GetImegeIndex(func);
                    AddChildFunctionNodes(node, func);
                }
            }
            BuildTree();
        }
    }
}

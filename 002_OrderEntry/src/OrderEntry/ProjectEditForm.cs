/*
 * Declares the state and controls of a project editing form built on DataEntryForm, plus one
 * diagnostic handler and the constructor. The constructor sets the FrmCnt layout flags, then calls
 * InitializeComponent, then installs a FormLibrary as Lib, adjusts a tab order, checks BtnRenkei,
 * hides EditJEda and gives projectTree the image list of the running MainForm6. Most fields hold
 * shared working state: integer status code sets, counters, tree image indexes, SQL column
 * fragments and two sorted string maps. The debug handler walks one panel's direct children and
 * reports the size and position of each EditDbControl found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using ClosedXML.Excel;
using System.Data.Common;
using TTT = AlneNix.AppStartup;

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary>
        /// Static, so one value is shared by every ProjectEditForm; the constructor shown does not
        /// assign it.
        /// </summary>
        public static ProjectEditForm Instance;
        public FormLibrary FrmLib;
        private AlneNix.ReceManager seibanChecker;
        private AlneNix.AllocationManager projCalculator;
        private AlneNix.SlipProcessor closer;
        private AlneNix.PartsSearcher partsSearcher;
        public DataHouseControl Proj2Dh;
        public DataHouseControl Proj3Dh;
        public DataHouseControl Proj4Dh;
        public DataHouseControl ProjNaviDh;
        public ProjectTable ProjNaviData;
        DataHouseControl mainProjectHandler;
        private SeibanTable seibanRecord;
        public AlneNix.TProjRc OldProjRc;
        public AlneNix.TProjRc OrgRc;
        private AlneNix.TReceRc receRecord;
        private AlneNix.TItemMemoryRc itemMemoryRecord;
        /// <summary>
        /// Fixed text "Modify", kept in one constant so every comparison against it uses the same
        /// spelling.
        /// </summary>
        private const string ModifyTag = "Modify";
        private bool isEditing;
        public bool fromSItem = false;
        ProjectEditForm.PendingItem pendingKey;
        int affectedCount;
        private bool rollbackOccurred = false;
        private bool treeChanged;
        public TDMode DModeOfTextRead;
        private bool copyAddedRow;
        private bool copyCurrentRow;
        DataRowEditor masterData;
        /// <summary>
        /// Starts at zero; as an int counter rather than a bool it can track nested begin/end
        /// pairs, which stay balanced only if each increment has a matching decrement.
        /// </summary>
        int suppressDepth = 0;
        public AlneNix.TProjRc MasterMentRcForProj;
        public int DelStatusValue;
        int savedSeiban;
        int savedJEda;
        ProjectEditForm.ProjectKey selectedData;
        System.Windows.Forms.TreeNode lastSelectedNode;
        public int FukushaMaxJEda;
        private AlneNix.TSlipRc slipRecord;
        int maxJEda;
        private int slipAddCount;
        int slipModCount;
        int slipDelCount;
        int hikiAddCount;
        int hikiModCount;
        int hikiDelCount;
        int insertedCount;
        private System.Windows.Forms.TreeNode draggedNode;
        bool keepKouteiFlag;
        bool copyOnUpdate;
        private bool confirmShown;

        private System.ComponentModel.IContainer components = null;
        private StatefulToolStrip toolStrip1;
        public MacroButton BtnKahi;
        private MacroButton RbanFilterCheck;
        private System.Windows.Forms.TabPage proj2Tab;
        private SplitPanelControl proj2Panel;
        private System.Windows.Forms.TabPage proj3Tab;
        private SplitPanelControl proj3Panel;
        private System.Windows.Forms.TabPage proj4Tab;
        private SplitPanelControl proj4Panel;
        private System.Windows.Forms.Panel listPanel;
        private SingleButtonToolBar subPanelBar;
        private MacroButton toolButton1;
        private MacroButton toolButton2;
        public StatefulToolStrip BarTreeHeader;
        public TToolStripTextBox EditTreeSeib;
        public TToolStripTextBox EditTreeBEda;
        public MacroButton BtnTreeTenkai;
        public TToolStripTextBox EditTreeJEda;
        public MacroButton BtnTreeUe;
        public MacroButton BtnTreeOpen;
        private MacroButton StatusFilterCheck;
        private TransactionPanel EditPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private TextBoxWithLabel EditOrgKVol;
        private TextBoxWithLabel EditOrgNDate;
        public TextBoxWithLabel EditOrgSeiban;
        public TextBoxWithLabel EditOrgBEda;
        private TransactionPanel teikPanelSwitcher;
        private SingleButtonToolBar singleBar1;
        private MacroButton toolButton3;
        private MacroButton toolButton4;
        private TransactionPanel seibanPanelSwitcher;
        public EditDbControl EditBEda;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label recalcLabel;
        private MacroButton2 button1;
        private MacroButton2 button2;
        private System.Windows.Forms.Label label5;
        private MacroButton2 button3;
        public EditDbControl EditSeiban;
        public TToolStripTextBox EditJEda;
        private MacroMenuItem menuItem1;
        private MacroMenuItem menuItem2;
        private System.Windows.Forms.Label label6;
        private MacroButton2 button4;
        private TransactionPanel viewSwitcher;
        private System.Windows.Forms.Label label7;
        private MacroButton2 button5;
        private EditDbControl edaInput;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private EditDbControl seibanInput;
        private MacroButton2 button6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private MacroButton2 button7;
        private System.Windows.Forms.Label label12;
        private MacroButton2 button8;
        private MacroButton2 button9;
        private StatefulToolStrip barSource;
        private MacroButton funcSelector;
        private TransactionPanel editPanelSwitch;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private MacroButton2 button10;
        private System.Windows.Forms.TabPage tabPage2;
        private MacroButton2 button11;
        private System.Windows.Forms.TabPage tabPage3;
        private MacroButton2 button12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private TextBoxWithLabel textBoxWithLabel1;
        private TextBoxWithLabel textBoxWithLabel2;
        public EditDbControl EdNewName;
        private BindingCheckBox autoSpreadCheck;
        public EditDbControl EdName;
        public EditDbControl EdCode;
        public EditDbControl EdSeiban;
        private SingleButtonToolBar singleBar2;
        private MacroButton toolButton5;
        private MacroMenuItem menuItem3;
        private MacroMenuItem sameKVolCheck;
        private MacroMenuItem sameBumoCheck;
        private MacroMenuItem sameVendorCheck;
        private MacroMenuItem sameHokanCheck;
        public EditDbControl EdBEda;
        public EditDbControl EdNewBEda;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private TTextBox currentVolBox;
        private TTextBox leftSeibanBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panel2;
        private MacroButton2 button13;
        private TTextBox nDateText1;
        private TTextBox rightSeibanBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TreeView rightTree;
        private MacroButton NextEdaFilterCheck;
        private MacroButton toolButton6;
        private TTextBox bedaText2;
        private TTextBox bedaText1;
        private MacroMenuItem menuItem4;
        private MacroDropDownButton dropDownButton1;
        private MacroMenuItem menuItem5;
        private MacroMenuItem menuItem6;
        private MacroMenuItem menuItem7;
        public EditDbControl EdNewNextEda;
        public EditDbControl EdJEda;
        public TextBoxWithLabel EditOrgJEda;
        public EditDbControl EditNewNDate;
        public EditDbControl EditNewKVol;
        public EditDbControl EditNewSeiban;
        public EditDbControl EditNewBEda;
        public EditDbControl EditNewJEda;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label17;
        public EditDbControl EditTeikPCodeNew;
        private System.Windows.Forms.Label label18;
        private MacroButton2 button14;
        public EditDbControl EdNewSeiban;
        public EditDbControl EditTeikSeibanNew;
        public EditDbControl EdNewKVol;
        public EditDbControl EdNewNDate;
        public EditDbControl EdNewCode;
        public EditDbControl EditTeikProjJEdaNew;
        public EditDbControl EditTeikNDateNew;
        public EditDbControl EditTeikBEdaNew;
        public EditDbControl EditTeikKVolNew;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label label20;
        private MacroButton2 button15;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        public EditDbControl EditTeikProjJEda;
        public EditDbControl EditTeikPCode;
        public EditDbControl EditTeikSeiban;
        public EditDbControl EditTeikNDate;
        public EditDbControl EditTeikBEda;
        public EditDbControl EditTeikKVol;
        private MacroButton SubNextEdaFilterCheck;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private MacroButton2 button16;
        private System.Windows.Forms.Label resetLabel;
        public EditDbControl EditTeikJEdaNew;
        public EditDbControl EditTeikJEda;
        private BindingCheckBox autoDeleteCheck;
        private BindingCheckBox bindingCheckBox1;
        private StatefulToolStrip toolStrip2;
        private MacroButton mainButton;
        private MacroButton toolButton7;
        private MacroButton toolButton8;
        private MacroButton toolButton9;
        private StatefulToolStrip toolStrip3;
        private MacroButton subButton;
        private TransactionPanel dialogPanel;
        private TToolStripComboBox modeComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private BindingCheckBox keepRowCheck;
        private TransactionPanel viewSwitcher2;
        private System.Windows.Forms.Label label28;
        private MacroButton2 button17;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private MacroButton2 button18;
        private System.Windows.Forms.Label label32;
        private MacroButton2 button19;
        private MacroButton2 button20;
        private MacroMenuItem menuItem8;
        public EditDbControl EditChkBEda;
        public EditDbControl EditChkSeiban;
        public System.Windows.Forms.ContextMenuStrip MenuTree;
        private MacroMenuItem menuItem9;
        private MacroMenuItem menuItem10;
        private MacroMenuItem menuItem11;
        /// <summary>
        /// Looks only at the direct children of parent, so edit boxes inside nested panels or tab
        /// pages are not reported.
        /// </summary>
        void ShowEditBoxSizes(System.Windows.Forms.Control parent)
        {
            // A control that is not an EditDbControl is skipped without any message.
            foreach (System.Windows.Forms.Control control in parent.Controls)
            {
                if (control is EditDbControl)
                {
                    EditDbControl editBox = control as EditDbControl;
                    // Produces one message per edit box, for example "Code width=120 left=8
                    // _BxLeft=60 tBx0.Width=56"; a null _Caption concatenates as an empty string
                    // rather than throwing.
                    UiMessages.MsgS(editBox._Caption + " width=" + editBox.Width + " left=" + editBox.Left + " _BxLeft=" + editBox._BxLeft + " tBx0.Width=" + editBox.EditDbEdt0.Width);
                }
            }
        }

        /// <summary>
        /// Diagnostic handler that reports edit box geometry for teikPanelSwitcher only; checking
        /// another panel means changing the argument passed below.
        /// </summary>
        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
            // The catch keeps an exception from escaping the click event and reports it under the
            // label "DebBtn_Click".
            try
            {
                ShowEditBoxSizes(teikPanelSwitcher);
            }
            catch (Exception Ex)
            {
                AlneNix.AppStartup.Err.Show("DebBtn_Click", Ex);
            }
        }



        /// <summary>
        /// Initialised to decimal.MinusOne, -1, which stays outside the range of zero or positive
        /// amounts.
        /// </summary>
        decimal defaultDKaku = decimal.MinusOne;
        /// <summary>
        /// Read once when the form is created; Color is a struct, so a later change to
        /// AppGlobals.Gray1 does not reach this field.
        /// </summary>
        Color grayColor = AppGlobals.Gray1;

        /// <summary>
        /// These field initializers run before any constructor body, so each control object exists
        /// before InitializeComponent and can be referenced without a null check.
        /// </summary>
        public EditDbControl EditSeibSeiban = new EditDbControl();
        public EditDbControl EditSeibCode = new EditDbControl();
        public EditDbControl EditSeibName = new EditDbControl();
        public EditDbControl EditSeibKVol = new EditDbControl();
        public EditDbControl EditNaviSeib = new EditDbControl();
        public EditDbControl EditMainCode = new EditDbControl();
        public EditDbControl EditPStatus = new EditDbControl();

        /// <summary>
        /// Each button is created here as a new separate instance; SeibanPopup and seibanPopup
        /// differ only in case and are two separate fields, because C# names are case sensitive.
        /// </summary>
        private MacroButton2 codeEditButton = new MacroButton2();
        private MacroButton2 popupButton = new MacroButton2();
        private MacroButton2 seibanPopup = new MacroButton2();
        private MacroButton2 ProjAddButton = new MacroButton2();
        private MacroButton2 EdaAddButton = new MacroButton2();
        private MacroButton2 TeikAddButton = new MacroButton2();
        private MacroButton2 SeibanPopup = new MacroButton2();
        private MacroButton2 TeikNewButton = new MacroButton2();
        private MacroButton2 TeikButton = new MacroButton2();
        /// <summary>
        /// Created with the form, so every instance gets its own separator and modeBox rather than
        /// sharing one.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator separator = new System.Windows.Forms.ToolStripSeparator();
        private MacroButton modeBox = new MacroButton();

        /// <summary>
        /// Public array of ten status codes; chainStatuses below repeats its first four values (0,
        /// 2, 4, 42), so editing one set does not update the other.
        /// </summary>
        public int[] CanDelSet = new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 };
        int[] statusSet1 = new int[] { 0, 2 };
        int[] chainStatuses = new int[] { 0, 2, 4, 42 };
        /// <summary>
        /// Four codes (1, 12, 11, 112); 1, 12, 11 and 112 also appear in fixedStatuses, which lists
        /// fifteen positive and four negative codes.
        /// </summary>
        int[] statusSet2 = new int[] { 1, 12, 11, 112 };
        private int[] fixedStatuses = new int[] { 1, 12, 6, 62, 7, 72, 8, 82, 9, 90, 92, 10, 102, 11, 112,
                                    -7, -72, -8, -82 };
        /// <summary>
        /// Four codes, each a two-digit value and the same digits followed by 2 (77, 772, 88, 882),
        /// like most pairs in the sets around it.
        /// </summary>
        private int[] kvolLockPStatuses = new int[] { 77, 772, 88, 882 };
        int[] pStatusFilter = new int[] { 132, 13 };
        /// <summary>
        /// Starts empty for each form instance; List allows the same PendingItem to be added more
        /// than once.
        /// </summary>
        private List<PendingItem> pendingItems = new List<PendingItem>();
        /// <summary>
        /// Image indexes are plain integers; each must be below the count of the image list it is
        /// used with, or the node shows no valid image.
        /// </summary>
        int defaultImageIndex = 16;
        private List<string> priorRowColumns = new List<string>();
        private List<string> currentRowColumns = new List<string>();
        private int normalImage = 8;
        private int lockedImage = 9;
        private int childImage = 6;
        private int childLockedImage = 7;
        private int changedImage = 4;
        private int alteredImage = 5;
        /// <summary>
        /// Select list using the table aliases p and n; any query built from it must define both
        /// aliases.
        /// </summary>
        private string projectColumns = "p.SEIBAN,p.BEDA,p.PORDER,p.PEDA,p.JEDA,p.CODE,p.BUMO,p.VENDOR,p.NDATE,p.KVOL,n.NAME,p.DOSEIBAN";
        /// <summary>
        /// Starts with a comma so it can be appended straight after projectColumns; it adds four
        /// values from aliases s and os into one column named TJITU.
        /// </summary>
        private string compareColumns = ",(s.TJITU+s.TJITUM+os.TJITU+os.TJITUM) as TJITU";
        /// <summary>
        /// Also yields a column named TJITU, but sums only the two s values, so code reading TJITU
        /// works with either fragment while getting different totals.
        /// </summary>
        private string treeColumns = ",(s.TJITU+s.TJITUM) as TJITU";
        public string DelStatusDisp = "";
        private AlneNix.ItemTable itemData = new ItemTable();
        private string lastSearchSeiban = "";
        public string FukusyaAddUnitNDate = "";
        /// <summary>
        /// Holds the same six codes as statusFilterValues in the same order, once as
        /// comma-separated text and once as integers; the two must be changed together to stay in
        /// step.
        /// </summary>
        private string statusFilter = "8,82,7,72,10,102";
        int[] statusFilterValues = new int[] { 8, 82, 7, 72, 10, 102 };
        /// <summary>
        /// Both positions start at -1, which is outside any zero-based index, so a real position
        /// can be told apart from none recorded.
        /// </summary>
        private int dragParentPosition = -1;
        private int dragNodePosition = -1;
        /// <summary>
        /// SortedList keeps keys ordered by the default string comparer, and Add throws
        /// ArgumentException on a duplicate key, while indexer assignment overwrites it.
        /// </summary>
        private System.Collections.Generic.SortedList<string, string> hikiatePOrderMap = new System.Collections.Generic.SortedList<string, string>();
        private System.Collections.Generic.SortedList<string, string> hikiateKeys = new System.Collections.Generic.SortedList<string, string>();


        /// <summary>
        /// The order here matters: flags first, then InitializeComponent, then adjustments that
        /// need the designer-created controls to exist.
        /// </summary>
        public ProjectEditForm()
        {
            #region Contructor
            {
                // Layout flags are assigned before InitializeComponent runs; keep them ahead of it
                // in case any of them are read while components are built. The right panel, tree
                // panel and bar name display are switched off, the rest on.
                FrmCnt.UseMainMei = true;                     //main.Panel->Meisai 表示設定、サイズ可変設定(可変→pgCnt)
                FrmCnt.UseSubDh = true;                       //sub.Panel->Dh 表示設定
                FrmCnt.UseTabCnt = true;                      //Tab Panel
                FrmCnt.UseLeftPanel = true;                   //left.Panel 表示設定
                FrmCnt.UseSubMei = true;                      //sub.Panel->Meisai 表示設定、サイズ可変設定(可変→cntLeft)
                FrmCnt.UseRightPanel = false;                 //right.Panel 表示設定
                FrmCnt.UseTreeView = false;                    //tree.Panel 表示設定
                FrmCnt.UseNaviPanel = true;                   //左TreeView? Navi2="Proj2" Navi3="Proj3" Navi4="Proj4" NaviSitu
                FrmCnt.UseBtnSelectRecord = true;             //BarDoを使用する
                FrmCnt.UseDousaBtn = true;                    //追加、変更等 Do btn使用 (true->details,selectなし
                FrmCnt.UseSeibanHyouji = true;                //H24.8.19 Navi2,3,4,naviSitu等で、始めて表示されたとき、対象に選択されているものの製番表示等に使用する
                FrmCnt.UseBarDesName = false;                 //20120313
            }
            #endregion

            // Creates the designer controls; every control used below (BarDousa, BtnRenkei,
            // EditJEda, projectTree) is referenced only after this call.
            InitializeComponent();
            // FrmLib and the inherited Lib refer to the same FormLibrary object, so state changed
            // through one name is seen through the other.
            FrmLib = new FormLibrary();
            Lib = FrmLib;

            {
                // Set after InitializeComponent, so this value replaces any tab index the designer
                // assigned to BarDousa.
                BarDousa.TabIndex = 18;
            }

            // Starts checked whenever the form is created, overriding the designer's initial
            // state.
            BtnRenkei.Checked = true;

            // Hidden from the start; the control still exists and keeps its value, it just does
            // not appear.
            EditJEda.Visible = false;

            // Requires MainForm6.Instance to be non-null when this form is constructed, or a
            // NullReferenceException is thrown; the tree then uses the same ImageList object as
            // the main form rather than a copy.
            projectTree.ImageList = MainForm6.Instance.ImageForTreeView;
        }



    }
}

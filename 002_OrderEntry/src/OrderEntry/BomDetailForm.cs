/*
 * Windows Forms data-entry screen on DataEntryForm that pairs a main record grid (MainDh) with a
 * secondary grid (SubDh) in the SPnlSyousai split container. The constructor sets the FrmCnt
 * layout flags and the library wrapper. Each_Load then moves panels, points the sub grid's row
 * validation and navigator buttons at this form's own handlers, renames several part and tank
 * field names, and builds the numbered KOUT column lists and SQL case and date-window fragments
 * kept in fields. Clicking the main grid or scrolling MainDh calls RefreshSubData, so the sub grid
 * follows the current main row. EachCheckUpdateRecord pools rule errors for main records and ends
 * with SharedState.ErrF.Return().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using AlneNix;
namespace OrderEntry
{
    /// <summary>
    /// BomDetailForm.cs
    /// </summary>
    public partial class BomDetailForm : DataEntryForm
    {
        public static BomDetailForm CurrentForm; //CurrentFormは一意な名称でインスタンス化する。必ず宣言する。
        /// <summary>
        /// Created in the constructor and also assigned to the inherited Lib, so this form and its
        /// base class share one wrapper instance.
        /// </summary>
        public PivotQueryBuilderWrapper FrmLib;

        //元になったTogoRc
        public TTogoRc OrgTogoRc;

        private System.ComponentModel.IContainer components;
        private StatefulToolStrip mainToolStrip;
        private TransactionPanel headerGrid;
        private EditDbControl codeInput;
        private System.Windows.Forms.Label statusLabel;
        private MacroButton2 headerComboBox;
        private MacroButton firstButton;
        private MacroButton secondButton;
        private MacroButton thirdButton;
        private MacroButton fourthButton;
        private MacroButton fifthButton;
        private TransactionPanel detailGrid;
        private System.Windows.Forms.Label countLabel;
        private MacroButton2 detailComboBox;
        private EditDbControl detailSearchBox;
        private BindingCheckBox filterCheckBox;
        private BindingCheckBox endItemCheck;
        private System.Windows.Forms.ToolStripSeparator toolbarSeparator;
        private StatefulToolStrip detailToolStrip;
        public MacroButton BtnKaisou;
        public System.Windows.Forms.SplitContainer SPnlSyousai;
        public StatefulToolStrip BarMaster;
        private MacroButton saveButton;
        private MacroButton addButton;
        private MacroButton editButton;
        private MacroButton deleteButton;
        private MacroButton copyButton;
        private MacroButton printButton;
        private MacroButton exportButton;
        private SingleButtonToolBar detailToolBar;
        private MacroButton clearButton;
        private TToolStripTextBox outputPathBox;
        private MacroButton searchButton;
        private SingleButtonToolBar validateToolBar;
        private MacroButton validateButton;
        private TToolStripTextBox filePathBox;
        private MacroButton filterButton;
        private StatefulToolStrip navigationToolStrip;
        private System.Windows.Forms.ToolStripButton helpButton;
        private TransactionPanel itemGrid;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label descriptionLabel;
        private MacroButton2 typeComboBox;
        private EditDbControl codeBox;
        private EditDbControl endItemBox;
        private MacroButton refreshButton;
        private MacroButton reloadButton;
        private MacroButton closeButton;
        private TransactionPanel filterPanel;
        private BindingCheckBox allItemsCheck;
        private System.Windows.Forms.Label noteLabel;
        private MacroButton2 statusComboBox;
        private EditDbControl statusSearchBox;
        private MacroButton tagButton;

        /// <summary>
        /// Working tables are created with the form and are not filled anywhere in this class body.
        /// </summary>
        private HeadRecordTable headerData = new HeadRecordTable();
        private ItemTable detailData = new ItemTable();
        private TankTable itemData = new TankTable();
        private SectionTable sectionData = new SectionTable();
        private PrtsTable tankData = new PrtsTable();
        private ProcessTimeTable jikaData = new ProcessTimeTable();
        private OutputTable prtsData = new OutputTable();
        private WorkTable workData = new WorkTable();
        private TankTable outputData = new TankTable();
        private ProcessTimeTable stockData = new ProcessTimeTable();
        private List<string> hierarchyKeys = new List<string>();
        private string changeLog = "";
        private string currentCode = "";
        private string currentName = "";
        private string currentDate = "";
        private TogoTable childRecords = new TogoTable();
        private List<string> baseFields = new List<string>();
        private List<string> allFields = new List<string>();
        private string kuFilterSql = "";
        private string kuJoinSql = "";
        private string koteiWcodeSelect = "";
        private string koteiNameSelect = "";
        private string koteiTimeSelect = "";
        private string togoFieldList = "";
        /// <summary>
        /// These field initializers run before the constructor body, so AppStartup.Teigi must
        /// already hold the XHEAD, XITEM, XSECT, XPRTS, XTANK and XJIKA definitions when the form
        /// is constructed. Each_Load later edits partsFields and tankColumns.
        /// </summary>
        private List<string> headFields = AppStartup.Teigi.GetTable("XHEAD").GetFieldNameList;
        private List<string> itemColumns = AppStartup.Teigi.GetTable("XITEM").GetFieldNameList;
        private List<string> sectionColumns = AppStartup.Teigi.GetTable("XSECT").GetFieldNameList;
        private List<string> partsFields = AppStartup.Teigi.GetTable("XPRTS").GetFieldNameList;
        private List<string> tankColumns = AppStartup.Teigi.GetTable("XTANK").GetFieldNameList;
        private List<string> jikaColumns = AppStartup.Teigi.GetTable("XJIKA").GetFieldNameList;
        private string extraTableName1 = "SWORK";
        private string extraTableName2 = "SKOUT";
        private string extraTableName3 = "STANK";
        private string extraTableName4 = "SJIKA";
        private string extraTableName5 = "SSECT";
        private List<string> extraFields1 = new List<string>();
        private List<string> extraFields2 = new List<string>();
        private List<string> extraFields3 = new List<string>();
        private List<string> extraFields4 = new List<string>();
        private List<string> extraFields5 = new List<string>();
        private List<string> changedTables = new List<string>();
        private List<string> changedFields = new List<string>();
        private TogoTable subTreeData = new TogoTable();
        private TogoTable subItemData = new TogoTable();
        private TogoTable subSectionData = new TogoTable();
        private TogoTable subOutputData = new TogoTable();
        private PrtsTable tankStockData = new PrtsTable();

        /// <summary>
        /// The FrmCnt flags are set before InitializeComponent and before the base Each_Load runs,
        /// so that code sees them.
        /// </summary>
        public BomDetailForm()
        {
            //****************
            //ここでデフォルト設定を行なってください。
            #region デフォルト設定

            //メインメニューのタイトルを使用するか
            FrmCnt.UseMainMei = true;
            //サブメニューのタイトルを使用するか
            FrmCnt.UseSubDh = false;
            //画面下部のタブメニューを使用するか
            FrmCnt.UseTabCnt = false;
            //サブメニューバーのタイトルを使用するか
            FrmCnt.UseSubMei = false;
            //TreeView を使用するか
            FrmCnt.UseTreeView = false;
            //構成ボタンの表示
            FrmCnt.UseBtnKousei = false;
            //configの表示
            FrmCnt.UseBarMaster = false;
            //複数選択の表示
            FrmCnt.UseBtnMultiSelect = false;
            // Unlike most of the other flags above, this one is switched on.
            FrmCnt.UseDousaBtn = true;
            #endregion
            //***********

            InitializeComponent();

            // Lib is the base-class reference, and this assignment makes it the same object as
            // FrmLib.
            FrmLib = new PivotQueryBuilderWrapper();
            Lib = FrmLib;
        }

        //******************************************************
        //              DataEntryFormのイベントから呼ばれるメソッドのオーバーライド
        //******************************************************
        //徒における初期化
        bool isInitialized = false;
        #region Each_Load
        //このメソッドで初期化する場合は、このフォーム内ですべての条件がそろう場合のみ可能。
        //DB接続情報やメニュー項目クリックを使用する場合は、OnLoadEventHandlerの条件を満たしているかどうかを確認するEach_Loadでは利用できない。
        //各々のイベントで独自に初期化メソッドを呼ぶ方法もあります。
        public override void Each_Load(object sender, EventArgs e)
        {
            // Stops here in the designer, so no panel moves or database-dependent setup happen at
            // design time.
            if (DesignMode)
                return;
            //***メインメニュー領域の初期化***
            #region メインメニュー領域の初期化

            //------------
            //パネルを入れ替える
            //------------
            SPnlSyousai.Parent = PnlBaseMain.Panel1;
            // After being reparented into PnlBaseMain.Panel1, the detail split container fills it.
            // Panel1 of the split then holds the main edit area and Panel2 holds the sub grid.
            SPnlSyousai.Dock = DockStyle.Fill;

            //メインメニューの初期化
            MainDh.Dict.Clear();
            MainDh.MeisaiPanel = SPnlSyousai.Panel1;
            MainDh.SetMeiPnl(MessageTranslator.TransMsg(44044), SPnlSyousai.Panel1);
            // Whenever the main edit panel is resized, its edit controls are re-sorted.
            SPnlSyousai.Panel1.SizeChanged += (brk, brl) => ClickInvoker.SortEditDb(SPnlSyousai.Panel1);

            //メインのReadOnlyを再設定
            foreach (var s in MainDh.BaseReadOnlyList)
                MainDh.SetReadOnlyAndColor(false, s, true);
            #endregion

            //***サブメニュー領域の初期化***
            #region サブメニュー領域の初期化
            SetAllDh(ref SubDh, null, gNum: 1, PnlG: SPnlSyousai.Panel2, UseBtnAll: false, DoLoad: true);
            // SetAllDh fills SubDh through ref, so SubData can only be read from it after this
            // call.
            SubData = SubDh.Database;
            // The default row-validation handler is removed before SaveKouteiRows is attached, so
            // only SaveKouteiRows runs when a sub grid row is validated.
            SubDh.Grid.RowValidating -= new DataGridViewCellCancelEventHandler(SubDh.On_g_RowValidating);
            SubDh.Grid.RowValidating += new DataGridViewCellCancelEventHandler(SaveKouteiRows);

            //----- 行の高さを自動調整にする -----
            SubDh.Grid.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // Together with wrap mode on the row template, every row grows to fit multi-line cell
            // text.
            SubDh.Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            #endregion

            //***メインメニューバーを表示する***
            #region メインメニューバーを表示する

            //------------------------------
            //メインメニューバーを表示する
            //------------------------------

            SubDh.Navigator.Parent = SPnlSyousai.Panel2;
            // The panel now holding the navigator takes the name of its parent, the split
            // container.
            SubDh.Navigator.Parent.Name = SubDh.Navigator.Parent.Parent.Name;

            SubDh.Navigator.Visible = true;
            //パネルにドッキングさせます
            SubDh.Navigator.Dock = DockStyle.Top;
            // The visibility button is checked, hidden through SetBtnsVisible and then removed
            // from the navigator. This order leaves it checked even though the user cannot reach
            // it.
            SubDh.BtnNavVisible.Checked = true;
            StatefulToolStrip.SetBtnsVisible(SubDh.BtnNavVisible, false);
            SubDh.Navigator.Items.Remove(SubDh.BtnNavVisible);

            //ラベルを追加
            var tsl101 = new ToolStripLabel();
            tsl101.Text = MessageTranslator.TransMsg(44126);
            // Index 0 puts the caption ahead of every navigator button.
            SubDh.Navigator.Items.Insert(0, tsl101);
            #endregion

            SubDh.Navigator.GripStyle = ToolStripGripStyle.Hidden;

            #region ボタンのイベントを変更
            //***以下のボタンのイベント再セット***↓

            SubDh.nvAdd.Click -= new EventHandler(Dh_Add_Click);
            // Each pair removes the generic Dh_* handler and then attaches the SubDh_* handler, so
            // a sub-navigator click runs only this form's version. The -= calls must come after
            // SetAllDh, which created these buttons.
            SubDh.nvAdd.Click += new EventHandler(SubDh_Add_Click);

            SubDh.nvDel.Click -= new EventHandler(Dh_Del_Click);
            SubDh.nvDel.Click += new EventHandler(SubDh_Del_Click);

            SubDh.nvPut.Click -= new EventHandler(Dh_Put_Click);
            SubDh.nvPut.Click += new EventHandler(SubDh_Put_Click);

            SubDh.nvCancel.Click -= new EventHandler(Dh_Cancel_Click);
            SubDh.nvCancel.Click += new EventHandler(SubDh_Cancel_Click);
            #endregion

            #region 固有部分
            // The base load runs only after the sub grid has been created and rewired, so it works
            // with the replaced handlers.
            base.Each_Load(sender, e);

            //メインパネルサイズ調整用
            SPnlSyousai.BringToFront();

            // This local hides the form's Name property for the rest of Each_Load. It is only used
            // as scratch space for the hierarchy key list.
            string Name = "";

            // The main navigator loses its copy and delete buttons and the sub navigator loses
            // copy, so neither grid offers those actions from its navigator.
            MainDh.Navigator.Items.Remove(MainDh.nvCopy);
            MainDh.Navigator.Items.Remove(MainDh.nvDel);
            SubDh.Navigator.Items.Remove(SubDh.nvCopy);

            MenuDataKanri.Visible = false;

            this.BtnAdd00.ToolTipText = MessageTranslator.TransMsg(32367);

            // Each remove-then-add pair is guarded by Contains, so running it again does not add a
            // second copy. For example, "KCODE" is dropped and "OYACODE" is appended at the end of
            // the list.
            if (partsFields.Contains("KCODE"))
            {
                partsFields.Remove("KCODE");
            }
            if (!partsFields.Contains("OYACODE")) { partsFields.Add("OYACODE"); }

            if (partsFields.Contains("FURYOU"))
            {
                partsFields.Remove("FURYOU");
            }
            if (!partsFields.Contains("PRTSFURYOU")) { partsFields.Add("PRTSFURYOU"); }

            if (partsFields.Contains("NOKANRI"))
            {
                partsFields.Remove("NOKANRI");
            }
            if (!partsFields.Contains("PRTSNOKANRI")) { partsFields.Add("PRTSNOKANRI"); }

            // Tank columns get the same treatment: EDATE and HOKAN are replaced by TANKEDATE and
            // TANKHOKAN at the end of the list.
            if (tankColumns.Contains("EDATE"))
            {
                tankColumns.Remove("EDATE");
            }
            if (!tankColumns.Contains("TANKEDATE")) { tankColumns.Add("TANKEDATE"); }

            if (tankColumns.Contains("HOKAN"))
            {
                tankColumns.Remove("HOKAN");
            }
            if (!tankColumns.Contains("TANKHOKAN")) { tankColumns.Add("TANKHOKAN"); }


            // Builds a comma-separated level string from 1 to AppGlobals.KaisouSuu, which the loop
            // below splits into hierarchyKeys.
            Name = SqlHelper.MakeLVLStr(1, AppGlobals.KaisouSuu, ",");

            // Because this is a do-while, at least one entry is added even when the level string
            // is empty. The loop ends only when CutStr, through its ref argument, has left Name
            // empty.
            do
            {
                hierarchyKeys.Add(UiMessages.CutStr(ref Name));
            } while (TextExtensions.isNotNull(Name));

            // baseFields is the hierarchy keys followed by TREE, SAIKILVL, TSTATUS, CID and
            // ENDITEM.
            baseFields.AddRange(hierarchyKeys); baseFields.Add("TREE"); baseFields.Add("SAIKILVL"); baseFields.Add("TSTATUS"); baseFields.Add("CID"); baseFields.Add("ENDITEM");
            // allFields is baseFields followed by the edited partsFields. List.Remove drops only
            // the first "BUMO", so a second occurrence would remain.
            allFields.AddRange(baseFields); allFields.AddRange(partsFields); allFields.Remove("BUMO");

            string S, ST, SV, DT, ST2;
            S = "";
            ST = "";
            SV = "";
            DT = "";
            ST2 = "";
          
            // Each index from 1 to KouteiSuu adds suffixed names to the five lists. With KouteiSuu
            // = 2, extraFields2 becomes JCODE1, KOUTKBAN1, KOUTWCODE1, JCODE2, KOUTKBAN2,
            // KOUTWCODE2, which is three names per index. extraFields1 gets seven per index and
            // extraFields3 gets twelve.
            for (int i=1;i <= AppGlobals.KouteiSuu; i++)
            {
                extraFields2.Add(string.Concat("JCODE", i)); extraFields2.Add(string.Concat("KOUTKBAN", i)); extraFields2.Add(string.Concat("KOUTWCODE", i));
                extraFields1.Add(string.Concat("KOUTWCODE", i)); extraFields1.Add(string.Concat("KOUTWNAME", i)); extraFields1.Add(string.Concat("KOUTVENDOR", i)); extraFields1.Add(string.Concat("KOUTLEAD", i)); extraFields1.Add(string.Concat("KOUTKOUKI", i));
                extraFields1.Add(string.Concat("KOUTTANIKOUKI", i)); extraFields1.Add(string.Concat("KOUTFURYOU", i));
                extraFields4.Add(string.Concat("CODE", i)); extraFields4.Add(string.Concat("KOUTWCODE", i)); extraFields4.Add(string.Concat("KOUTVENDOR", i)); extraFields4.Add(string.Concat("KOUTDTIME", i)); extraFields4.Add(string.Concat("KOUTSTIME", i));
                extraFields3.Add(string.Concat("KOUTTID", i)); extraFields3.Add(string.Concat("CODE", i)); extraFields3.Add(string.Concat("KOUTVCODE", i)); extraFields3.Add(string.Concat("KOUTVENDOR", i)); extraFields3.Add(string.Concat("KOUTWCODE", i));
                extraFields3.Add(string.Concat("KOUTTDATE", i)); extraFields3.Add(string.Concat("KOUTEDATE", i)); extraFields3.Add(string.Concat("KOUTTVOL", i)); extraFields3.Add(string.Concat("KOUTSPRICE", i)); extraFields3.Add(string.Concat("KOUTPRICE", i));
                extraFields3.Add(string.Concat("KOUTTAXRATE", i)); extraFields3.Add(string.Concat("KOUTTAXKUBU", i));

                extraFields5.Add(string.Concat("KOUTVENDOR", i));
                // Fragments accumulate across indexes. For KouteiSuu = 2, ST becomes " when
                // KOUTTID1=KEY1 then KOUTWCODE1 when KOUTTID2=KEY1 then KOUTWCODE2".
                ST = string.Concat(ST, " when KOUTTID", i, "=KEY1 then KOUTWCODE", i);                
                ST2 = string.Concat(ST2, " when KOUTWCODE", i, "=KEY1 then KOUTWNAME", i);
                
                // DT needs two keys: the value is picked only when both KOUTWCODEi matches KEY1
                // and KOUTVENDORi matches KEY2.
                DT = string.Concat(DT, " when KOUTWCODE", i, "=KEY1 and KOUTVENDOR", i, "=KEY2 then KOUTDTIME", i);
            }

            // S must be built from ST before ST is overwritten later on the same line. Both wrap
            // the same when-list. S falls back to 0 and is used for numeric columns, while ST
            // falls back to SqlHelper.MojiIns("") and is used for text columns.
            S = string.Concat(",(case ", ST, " else 0 end) as KOUTWCODE"); ST = string.Concat(",(case ", ST, " else ", SqlHelper.MojiIns(""), " end) as KOUTWCODE");
            DT = string.Concat(",(case ", DT, " else 0 end) as KOUTDTIME");
            // For the same reason, SV is taken from ST2 before ST2 is rewrapped. SV is the
            // 0-fallback variant and ST2 is the MojiIns("") variant.
            SV = string.Concat(",(case ", ST2, " else 0 end) as KOUTWNAME");
            ST2 = string.Concat(",(case ", ST2, " else ", SqlHelper.MojiIns(""), " end) as KOUTWNAME");
            // Each Replace renames both the then-column and the alias. For example,
            // ST.Replace("KOUTWCODE","KOUTVCODE") yields ",(case when KOUTTID1=KEY1 then
            // KOUTVCODE1 ... end) as KOUTVCODE". The result is ten select columns that pick index
            // i's value wherever KOUTTIDi equals KEY1.
            koteiWcodeSelect = string.Concat(ST, ST.Replace("KOUTWCODE", "KOUTVCODE"), ST.Replace("KOUTWCODE", "KOUTVENDOR"), ST.Replace("KOUTWCODE", "KOUTTDATE"), ST.Replace("KOUTWCODE", "KOUTEDATE"),
                    S.Replace("KOUTWCODE", "KOUTTVOL"), S.Replace("KOUTWCODE", "KOUTSPRICE"), S.Replace("KOUTWCODE", "KOUTPRICE"), S.Replace("KOUTWCODE", "KOUTTAXRATE"), S.Replace("KOUTWCODE", "KOUTTAXKUBU"));
            // Six columns selected by matching KOUTWCODEi to KEY1. The text columns use the ST2
            // form and the numeric ones use the SV form.
            koteiNameSelect = string.Concat(ST2, ST2.Replace("KOUTWNAME", "KOUTVENDOR"), SV.Replace("KOUTWNAME", "KOUTLEAD"), SV.Replace("KOUTWNAME", "KOUTKOUKI"),
                SV.Replace("KOUTWNAME", "KOUTTANIKOUKI"), SV.Replace("KOUTWNAME", "KOUTFURYOU"));
            // Two columns, KOUTDTIME and KOUTSTIME, both keyed on the KEY1/KEY2 pair.
            koteiTimeSelect = string.Concat(DT, DT.Replace("KOUTDTIME", "KOUTSTIME"));

            // Only the expression for today's date differs between the branches: CONVERT style 112
            // on SQL Server, and to_char with 'yyyymmdd' otherwise. Each branch appends "1"
            // through SQL.Joint and requires that string to lie between the start date and EDATE,
            // with a null date replaced by a fixed literal.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                kuFilterSql = " ((case when(" + SqlHelper.IsNull("TDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else TDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") \r\n"
                     + " and (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end)) \r\n";

                // Same window as kuFilterSql, but it tests SDATE instead of TDATE as the start
                // column.
                kuJoinSql = " ((case when(" + SqlHelper.IsNull("SDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else SDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") \r\n"
                    + " and (CONVERT(nvarchar, current_timestamp, 112) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end)) \r\n";
            }
            else
            {
                kuFilterSql = " ((case when(" + SqlHelper.IsNull("TDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else TDATE end)<= (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ")\r\n"
                    + "and (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end))\r\n";

                kuJoinSql = " ((case when(" + SqlHelper.IsNull("SDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else SDATE end)<= (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ")\r\n"
                    + "and (to_char(current_timestamp, " + SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") + ") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end))\r\n";
            }

            // Together with On_AfterScroll, a click on the main grid also refreshes the sub grid.
            // A click on the current row therefore still reloads its detail.
            MainDh.Grid.Click += (bro, brp) => RefreshSubData();
            MainDh.Grid.MouseDoubleClick += new MouseEventHandler(OnCellMouseClick);

            // The sub grid's field list holds unsuffixed names. Most of them match the aliases
            // produced by the case fragments built above.
            SubDh.LstMainTblField.Clear(); SubDh.LstMainTblField.Add("KOUTKBAN"); SubDh.LstMainTblField.Add("KOUTWCODE"); SubDh.LstMainTblField.Add("KOUTWNAME"); SubDh.LstMainTblField.Add("KOUTVENDOR"); SubDh.LstMainTblField.Add("KOUTLEAD");
            SubDh.LstMainTblField.Add("KOUTKOUKI"); SubDh.LstMainTblField.Add("KOUTTANIKOUKI"); SubDh.LstMainTblField.Add("KOUTFURYOU"); SubDh.LstMainTblField.Add("KOUTDTIME"); SubDh.LstMainTblField.Add("KOUTSTIME");
            SubDh.LstMainTblField.Add("KOUTTID"); SubDh.LstMainTblField.Add("KOUTVCODE"); SubDh.LstMainTblField.Add("KOUTTDATE"); SubDh.LstMainTblField.Add("KOUTEDATE"); SubDh.LstMainTblField.Add("KOUTTVOL");
            SubDh.LstMainTblField.Add("KOUTSPRICE"); SubDh.LstMainTblField.Add("KOUTPRICE"); SubDh.LstMainTblField.Add("KOUTTAXRATE"); SubDh.LstMainTblField.Add("KOUTTAXKUBU");

            // Field string for the AppStartup.TogoTbl table, with "INPUTDATE,INPUTUSER" passed as
            // the exclusion argument.
            togoFieldList = AppStartup.Teigi.GetTable(AppStartup.TogoTbl).GetFieldStrWithOut("", "INPUTDATE,INPUTUSER", false);

            // Both single-button toolbars show their button as translated text in MediumBlue
            // rather than as an image.
            validateToolBar.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            validateToolBar.BtnV.Text = MessageTranslator.TransMsg(44713);
            validateToolBar.BtnV.ForeColor = System.Drawing.Color.MediumBlue;
            detailToolBar.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            detailToolBar.BtnV.Text = MessageTranslator.TransMsg(44714);
            detailToolBar.BtnV.ForeColor = System.Drawing.Color.MediumBlue;
            #endregion

            endItemBox.SetBx();
            statusSearchBox.SetBx();
            codeInput.SetBx();
            detailSearchBox.SetBx();
            codeBox.SetBx();

            // Keeps a reference to the main data handler on the button's Tag.
            tagButton.Tag = MainDh;
        }
        #endregion

        //徒の表示
        #region Each_Shown
        public override void Each_Shown(object sender, EventArgs e)
        {
            // Skipped in the designer, and also while CaleOpened is false.
            if (DesignMode || !CaleOpened)
                return;
            BtnKaisou.Checked = false;
            BtnTouroku00.ForeColor = System.Drawing.SystemColors.ControlText;
        }
        #endregion

        //Each_Shownの後で呼ばれる
        #region Each_AfterShown
        public override void Each_AfterShown()
        {
            if (DesignMode)
                return;
            base.Each_AfterShown();
            // Here Name is the form's own Name, used as the settings key for the saved splitter
            // position. A stored 0 means nothing was saved, and 250 is used instead.
            int spd = AppStartup.ClientDb.GetInt(Name, "SplitterDistance2", 0, AppGlobals.AttribType.prv);
            if (spd != 0)
                PnlBaseMain.SplitterDistance = spd;
            else
                PnlBaseMain.SplitterDistance = 250;

            // The distance is set one higher and then back, so its final value is the one chosen
            // just above.
            PnlBaseMain.SplitterDistance = PnlBaseMain.SplitterDistance + 1;
            PnlBaseMain.SplitterDistance = PnlBaseMain.SplitterDistance - 1;
            int esd = AppStartup.ClientDb.GetInt(Name, "SplitterDistance1", 0, AppGlobals.AttribType.prv);
            // Only a saved value above 200 is used. Otherwise the detail splitter is placed 500
            // pixels left of the container's right edge; for a width of 1200 it lands at 700.
            if (esd > 200)
                SPnlSyousai.SplitterDistance = esd;
            else
                SPnlSyousai.SplitterDistance = SPnlSyousai.Width - 500;
        }
        #endregion

        //サーバからデータを読み出した後
        #region On_AfterScroll
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            // The base handling runs first, and only movement on MainDh reloads the sub grid.
            base.On_AfterScroll(Dh, e);
            // '本体移動時
            if (Dh == MainDh)
                RefreshSubData();
        }
        #endregion

        //************************
        //    以下固有
        //************************

        #region EachCheckNewRecord
        int lastCid = -1;

        public override void EachCheckNewRecord(DataHouseControl Dh)
        {
            // Reads the highest CID currently stored in the AppStartup.TogoTbl table.
            lastCid = SqlHelper.GetInt("select MAX(CID) from " + AppStartup.TogoTbl);
        }
        #endregion

        #region EachCheckUpdateRecord
        /// <summary>
        /// Validates main records only. Most failures go to AppStartup.Err.Pool, while MsgSW and
        /// MsgCheckLog calls issue warnings instead. The method may also change TransferStatus,
        /// Lead and Lead2 before ErrF.Return() closes the check.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // '明細（データ２）はチェックしない
            if (Dh == SubDh)
                return;

            // Outside text read/write mode, a changed record whose TransferStatus is 0 is marked
            // 2. A status other than 0 is left unchanged.
            if(!AppGlobals.TextReadWrite )
            {
                if (Dh.Database.TransferStatus == 0 && IsRecordChanged(Dh.Database) == true)
                    Dh.Database.TransferStatus = 2;
            }

            string S;

            // In text read/write mode, each message gets the record's code and name appended so it
            // can be traced to a record. Otherwise S is empty and messages carry no suffix.
            if (AppGlobals.TextReadWrite == true)
                S = MessageTranslator.TransMsg(1739) + "=" + Dh.Database.Code + " " + MessageTranslator.TransMsg(1740) + "=" + Dh.Database.Name;
            else
                S = "";

            //空のチェック
            if (TextExtensions.isNull(Dh.Database.Name))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13398) + S);

            //便分けチェック
            if (TextExtensions.isDefaultAllBumo(Dh.Database.MainBumo))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(44029) + AppStartup.Network.DefaultAllBumo + MessageTranslator.TransMsg(17332) + S);

            #region 履歴管理関連
            //履歴管理をしようしているときの制限項目
            if (Dh.Database.DoRirekiKo == 1 && Dh.Database.HikiKu == 9)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33231) + S);

            // NoKanri 2 is rejected whenever DoRirekiOya or DoRirekiKo is non-zero, or DoSeiban is
            // in fbjs_SeibanSet. For that set, the only allowed NoKanri values are 0 and 9,
            // because 2 passes the first test but fails the second.
            if (Dh.Database.DoRirekiOya == 2 && Dh.Database.NoKanri != 0)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33232) + S);

            if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbjs_SeibanSet) && TextExtensions.NotIn(Dh.Database.NoKanri, new[] { 0, 2, 9 }))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33233) + S);

            if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbjs_SeibanSet) && Dh.Database.NoKanri == 2)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(37413) + S);

            if (Dh.Database.DoRirekiOya != 0 && Dh.Database.NoKanri == 2)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(37414) + S);

            if (Dh.Database.DoRirekiKo != 0 && Dh.Database.NoKanri == 2)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(37415) + S);

            // When the Rireki option is off, DoRirekiOya 1 or 2, or DoRirekiKo 1, is an error.
            if (!AppStartup.Opt.Rireki)
            {
                if (TextExtensions.In(Dh.Database.DoRirekiOya, new[] { 1, 2 })
                    || Dh.Database.DoRirekiKo == 1)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(1769) + "\r\n" + MessageTranslator.TransMsg(33242) + S);
            }

            // For PickKu 2 or 3, DoSeiban must be 0, DoRirekiOya must be 0, and DoRirekiKo must be
            // 0 or 2.
            if (TextExtensions.In(Dh.Database.PickKu, new[] { 2, 3 }))
            { //引き取り情報
                if (Dh.Database.DoSeiban != 0)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33993) + S); 
                if (Dh.Database.DoRirekiOya != 0 || TextExtensions.NotIn(Dh.Database.DoRirekiKo, new[] { 0, 2 }))
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(34801) + S);
            }
            #endregion

            // ProductionClass 1 requires DoSeiban to be in bs_SeibanSet. That message has no S
            // suffix.
            if (TextExtensions.In(Dh.Database.ProductionClass, new[] { 1 })
                && !TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.bs_SeibanSet))

                AppStartup.Err.Pool(MessageTranslator.TransMsg(35531));

            if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.bs_SeibanSet) && Dh.Database.LinkSlip > 0)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33250));

            if (TextExtensions.isDefaultAllBumo(Dh.Database.Bumo))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(21655) + AppStartup.Network.DefaultAllBumo + MessageTranslator.TransMsg(32469) + S);

            if (Dh.Database.Vendor == AppGlobals.NotNextBumo)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(17331) + AppGlobals.NotNextBumo + MessageTranslator.TransMsg(32469) + S);

            // The rounding checks apply only when NoKanri is not 9.
            if (Dh.Database.NoKanri != 9)
            {
                if (Dh.Database.DisplayRounding > Dh.Database.Rounding)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(32470));

                // Without MakeDenpByPDate, PeriodCode + Kouki2 must not exceed DisplayRounding;
                // for example 3 + 3 > 5 is an error. With it, DisplayRounding is added as well and
                // compared with Rounding, so 5 + 3 + 3 = 11 against Rounding 10 fails. A negative
                // DisplayRounding skips both checks.
                if (!AppStartup.Network.MakeDenpByPDate)
                {
                    if (Dh.Database.DisplayRounding >= 0 && Dh.Database.PeriodCode + Dh.Database.Kouki2 > Dh.Database.DisplayRounding)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(20401));
                }
                else
                {
                    if (Dh.Database.DisplayRounding >= 0 && Dh.Database.DisplayRounding + Dh.Database.PeriodCode + Dh.Database.Kouki2 > Dh.Database.Rounding)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(32471));
                }
            }

            // These two rules only log or warn through MsgCheckLog and do not pool an error.
            // PieceDigits greater than PeriodVol, checked next, does pool an error.
            if (Dh.Database.KanzanK != 1 && !AppStartup.Network.DoKanzan)
                UiMessages.MsgCheckLog(!AppGlobals.TextReadWrite, "MItem", "Kanzank", MessageTranslator.TransMsg(32472) + "\r\n" + MessageTranslator.TransMsg(32473) + S);

            if (Dh.Database.PieceDigits != AppStartup.Network.PeriodVol && !AppStartup.Network.UseItemPeriodVol)
                UiMessages.MsgCheckLog(!AppGlobals.TextReadWrite, "MItem", "PKet", MessageTranslator.TransMsg(32474) + "\r\n" + MessageTranslator.TransMsg(32475) + S);

            if (Dh.Database.PieceDigits > AppStartup.Network.PeriodVol)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(32476) + "\r\n" + MessageTranslator.TransMsg(32477) + "  = " + AppStartup.Network.PeriodVol);

            if (Dh.Database.NoKanri == 1 && !AppStartup.Opt.Pull)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(34355) + S);

            if (TextExtensions.isNotNull(Dh.Database.DefaultAKu) && !TextExtensions.In(UiMessages.Character(Dh.Database.DefaultAKu), AppGlobals.SeikiKubuSet))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33263) + S);

            if (TextExtensions.isNotNull(Dh.Database.DefaultJKu) && !TextExtensions.In(UiMessages.Character(Dh.Database.DefaultJKu), AppGlobals.jSeikiKubuSet))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33264) + S);

            // A MaxZaik of 0 means no upper limit, so the Min/Max comparison runs only when
            // MaxZaik is set.
            if (Dh.Database.MaxZaik != 0 && Dh.Database.MaxZaik < Dh.Database.MinZaik)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33265));

            // For NoKanri 1 or 9, any non-zero Lead or Lead2 triggers a warning and is reset to 0
            // on the record itself, not reported as an error.
            if (TextExtensions.In(Dh.Database.NoKanri, new[] { 1, 9 }))
            {
                if (Dh.Database.Lead != 0 || Dh.Database.Lead2 != 0)
                {
                    UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(37416) + S);
                    Dh.Database.Lead = 0;
                    Dh.Database.Lead2 = 0;
                }
            }

            // '[ロット納入単位単価区分]-[ロット期間時]のチェック
            if (Dh.Database.LotHT != 0 && Dh.Database.LotKikan == 0)
                UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(1767) + "\r\n" + MessageTranslator.TransMsg(1768) + S);

            // LotHT 1 or 11 requires a non-zero LotH, and LotHT 2 or 12 requires a non-zero LotS2.
            if (TextExtensions.In(Dh.Database.LotHT, new[] { 1, 11 }) && Dh.Database.LotH == 0)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33267) + "\r\n" + MessageTranslator.TransMsg(33268) + S);

            if (TextExtensions.In(Dh.Database.LotHT, new[] { 2, 12 }) && Dh.Database.LotS2 == 0)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33269));

            // Stock below MinZaik is a warning, not a pooled error.
            if (Dh.Database.MinZaik > Dh.Database.StockQuantity)
                UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(32481) + "\r\n" + MessageTranslator.TransMsg(1783));

            if (Dh.Database.CaleM > AppStartup.Network.CaleCnt)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(40091));

            if (TextExtensions.In(Dh.Database.NoKanri, new[] { 9 }) && TextExtensions.In(Dh.Database.MatomeH, new[] { 1, 2 }))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(45842));

            // Called once after every rule has had a chance to pool its message, so all failures
            // for the record are reported together.
            SharedState.ErrF.Return();
        }
        #endregion
    }
}

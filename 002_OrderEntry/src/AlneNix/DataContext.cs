/*
 * Holds one instance of every table and view class the order-entry program uses, and wires each
 * one to its database connection. newInstance is the entry point. It creates the license, content,
 * journal and logic tables on separate SqlBuilder connections, gives unnamed tables their field
 * name, and then registers every public TxTable field in _tables by TableName. After that,
 * InitTables, SetTableOfFields and the lookup accessors all work through that registry. GetTable
 * can also load, describe and cache a table that is listed only in the ETab metadata table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNix {
    public class DataContext {
        /// <summary>
        /// Connection shared by every logic table built in newInstanceLogic. It is also used for
        /// name parsing and catalog queries in GetTable, GetUserTable and GetPrimaryIndex. It stays
        /// null until newInstanceLogic receives a non-null builder, so those lookups need
        /// newInstance to have run first.
        /// </summary>
        private SqlBuilder mhs;

        //subTable
        public KindTable FieldMaster;
        /// <summary>
        /// The content, license and journal tables each use their own connection (contDb, manageDb
        /// and jrnlDb) instead of the logic connection mhs.
        /// </summary>
        public ContentTable Cont;
        public LicenseTable Mnge;
        /// <summary>
        /// Dict, Efld and Ufld sit in the subTable group but are built by newInstanceLogic on the
        /// logic connection, like the fields below.
        /// </summary>
        public DictionaryTable Dict;
        public JournalTable Journal;
        public FieldDefTable Efld;
        public TableFieldMapTable Ufld;
        //End_subTable

        //LogicTable
        public FormTable EditForm;
        /// <summary>
        /// Every table field from here through PayAdvanceView is created on mhs by
        /// newInstanceLogic. Many come in threes: a master, its Log table and its View, such as
        /// Sect, SectionList and SectionView. The member names matter: SetFieldNames copies a
        /// field's name into fName when the table has none, so renaming a field can change that
        /// table's fName.
        /// </summary>
        public ListTabTable ETab;
        public CalendarTable2 Cale;
        public CalendarLog CalendarList;
        public CalendarView CalendarView;
        public SectionMaster Sect;
        public SectionLog SectionList;
        public SectionView SectionView;

        public WorkerMaster WorkManager;
        public WorkerMasterLog ManagerList;
        public WorkerMasterView ManagerView;

        public WorkMaster Work;
        public WorkLog WorkList;
        public WorkLogView WorkView;

        public KoutMaster Kout;
        public KoutLog CourseList;
        public KoutLogView CourseView;

        public HeadTable Head;
        public HeadLogTable HeaderList;
        public HeadView HeaderView;

        public ItemMaster Item;
        public ItemMasterLog ItemList;
        public ItemView ItemView;
        public PartsMaster Parts;
        public PartsMasterLog PartsList;
        public PartsMasterView PartsView;

        public TankMaster Tank;
        public TankLog TankList;
        public TankView TankView;
        public JikaMaster Schedule;
        public MasterLogTable ScheduleList;
        public MasterLogView ScheduleView;
        public BunkMaster Bunk;
        public BunkLog BunkerList;
        public BunkView BunkerView;

        public DiviMaster Divi;
        public DiviLog LDiv;
        public DiviView VDiv;

        public CurrencyMaster Curr;
        public CurrencyLog LCur;
        public CurrencyView VCur;

        public XchngMaster Change;
        public XchngLog ChangeList;
        public XchngLogView ChangeView;

        public CustomerMaster Cust;
        public CustomerMasterLog CustomerList;
        public CustomerMasterView CustomerView;

        public SalesPriceMaster Baik;
        public SalesPriceMasterLog SaleList;
        public SalesPriceMasterView SaleView;

        public BankTable2 Bank;
        public ItemMasterTable Teik;
        public ItemMasterLogTable RegularList;
        public ItemMasterView RegularView;

        public PackMaster Pack;
        public PackMasterLog PackageList;
        public PackView PackageView;
        public VehicleMaster Vehicle;
        public VehicleMasterLog VehicleList;
        public VehicleView VehicleView;
        public AreaMaster Area;
        public AreaMasterLog AreaList;
        public AreaView AreaView;

        public ProductStructureTable Togo;
        public OrganizationMaster TOrg;
        public OrganizationLog DestinationList;

        public ItemMaster2 MainMaster;

        public TemplateTable2 Template;

        public DailyAttendance TAct;

        public StockTable StockFieldDefinitions;
        public StockLogTable StockList;
        public StockLogView StockView;
        public StockSummaryView2 StockSub;

        public OldStockTable ZOld;
        public SeibanControl Seik;

        public TimeSummary Time;

        public VoucherTable Denp;
        public SlipDetailView VoucherView;
        public PickingOrderTable TempFieldDefs;
        public PurchaseOrderView JudgmentView;
        public SlipTable3 Slip;
        public SlipLogTable SlipList;
        public SlipView SlipView;

        public TransactionTable4 SAct;
        public TransactionLogTable SActivityList;
        public TransactionViewTable SActivityView;

        public HikiTable2 Hiki;
        public HikiLogTable WithdrawalList;
        public HikiView WithdrawalView;

        public ActTable4 HAct;
        public HActLogTable HActivityList;
        public TransactionLogView HActivityView;

        public PickTable Pick;

        public OrderTransactionTable PAct;
        public PayActLogTable PActivityList;
        public PayActLogView PActivityView;

        public OrderReceiptTable Rece;
        public OrderReceiptLogTable LRec;
        public OrderReceiptLogView ReceiptListView;
        public ReceiptView ReceiptView;

        public DailyAllocationTable ReceiptDetail;

        public ActionTable RAct;
        public ActionLogTable RActivityList;
        public ActionViewTable RActivityView;

        public LinkAdjustTable LinkedAccount;

        public MonthlySummaryTable Supply;
        public MonthlySummaryLogTable SupplyList;
        public MonthlySummaryView SupplyView;

        public SalesSummaryView Urik;

        public ReceiptTable3 Intake;
        public ReceiptLogTable IntakeList;
        public ReceiptLogView IntakeView;

        public SalesOrder Manufacture;

        public JobTable Seib;

        public OrderLink LinkedPrimary;

        public LinkSlipTable LinkedSecondary;

        public OrderLinkView Adjust;
        public ProjectTable2 Proj;
        public OrderRequestTable Irai;
        public ItemStockView Mitu;

        public OrderLineTable Trce;

        public StockSummaryView Sika;

        public StockLotTable Lot;

        public AggregateTable CostLedger;
        public PurchaseSummaryView3 CostLedgerView;

        public ZubanMaster PlanBook;
        public ZubanNameMaster DrawingCode;

        public TransactionTable3 AAct;

        public OSubu Transfer;

        public CostSummaryTable Cost;
        public CostSettingTable SecondaryCost;

        public PurchaseCostView CostIndex;

        public StockCostView CostSecondary;

        public PurchaseSummaryView2 CostBudget;

        public SearchTable Search;

        public Dispatch Hais;
        public DispatchLog DistributionList;
        public DispatchView DistributionView;

        public LoadTable2 Load;
        public LoadLogTable LoadList;
        public LoadLogView LoadView;

        public SlipHistoryView SlipHistory;
        public SlipHikiView MaterialSet;
        public SeibanTreeView ProductionSheet;

        public PurchaseSummaryView Accounting;
        public InventoryView Payable;

        public HostTransactionTable Host;

        public TransactionTable2 Terminal;

        public ReceiptTable2 HsForecast;
        public ShipmentTable2 TmForecast;

        public PendingStockTable Kanp;
        public StockBalanceTable Kanm;

        public PendingOrderTable Kens;

        public FormLayoutTable Game;
        public InventoryTable Billing;
        public DeliveryRequestTable Delv;
        public OrderTable DeliveryMaster;
        public OrderSlipView SyncProductView;
        public OrderReceiptView SyncJournalView;
        public MonthlyCostView EstimateView;
        public MonthlyWorkSummaryView VTehi;
        public OperationRateView VNori;
        public VendorSalesSummary CardDownloadView;
        public StockSummaryTable MemberBaseView;
        public VendorBudgetBoard BudgetRecordView;
        public ShipmentPlanBoard SubsidyView;

        public UserMaster User;

        public ServiceProductTable SubParts;
        public ServiceLogTable SubPartsList;
        public ServiceLogView SubPartsView;

        public ServiceTranTable Service;
        public ServiceTranLogTable ServiceList;
        public ServiceView WorkStation;

        public ReserveTranTable Reserve;
        public ReserveLogTable ReserveList;
        public ReserveView ReserveView;

        public PaymentMasterTable PayM;
        public PaymentSummaryTable PayS;
        public PaymentTransactionTable PayA;
        public PaymentLogTable PayAdvanceList;
        public PayLogView PayAdvanceView;

        /// <summary>
        /// Not created here. It stays null until SetUL or SetLibrary supplies it, and GetUserTable
        /// reads string column lengths from it.
        /// </summary>
        public AppUtilities UserLib;
        public AppSettings NumberLib;
        /// <summary>
        /// Each of these keeps the last non-null builder passed to its matching newInstance method.
        /// A later call with null rebuilds that table on the previous connection.
        /// </summary>
        private SqlBuilder manageDb;
        private SqlBuilder contDb;
        private SqlBuilder jrnlDb;
        /// <summary>
        /// Registry keyed by TableName. SetTables fills it, and GetTable adds user tables under the
        /// exact text asked for. It holds the instances that existed when SetTables last ran, not
        /// whatever the fields hold now.
        /// </summary>
        protected Dictionary<string, TxTable> _tables = new Dictionary<string, TxTable>();

        //************************************************************************
        //* Name       :DataContext
        //* Content    :Constractor
        //************************************************************************
        public DataContext() {
        }

        public void SetUL(AppUtilities ul) {
            UserLib = ul;
        }
        public void SetNN(AppSettings nn) {
            NumberLib = nn;
        }
        /// <summary>
        /// Sets both helper references in one call; calling it again replaces them.
        /// </summary>
        public void SetLibrary(AppUtilities ul, AppSettings nn) {
            SetUL(ul);
            SetNN(nn);
        }



        //************************************************************************
        //* Name       :newInstance
        //* Content    :新規セット(subTable)
        //************************************************************************
        public void newInstanceMage(SqlBuilder manageLib) {
            // A null builder keeps the connection from an earlier call. On a first call with null,
            // manageDb is still null and the license table is constructed with a null builder.
            if ((manageLib != null))
                manageDb = manageLib;
            Mnge = new LicenseTable(manageDb);
        }

        //************************************************************************
        //* Name       :newInstance
        //* Content    :新規セット(subTable)
        //************************************************************************
        public void newInstanceCont(SqlBuilder contLib) {
            // Same rule as the license table: null reuses the content connection from an earlier
            // call.
            if ((contLib != null))
                contDb = contLib;
            Cont = new ContentTable(contDb);
        }

        //************************************************************************
        //* Name       :newInstance
        //* Content    :新規セット(subTable)
        //************************************************************************
        public void newInstanceJrnl(SqlBuilder jrnlLib) {
            // Same rule for the journal connection: null reuses the builder from an earlier call.
            if ((jrnlLib != null))
                jrnlDb = jrnlLib;
            Journal = new JournalTable(jrnlDb);
        }
        public void newInstanceLogic(SqlBuilder dbLib) {
            // Null reuses the previous mhs. Every call replaces all of the logic table instances,
            // so the old instances stay in _tables until SetTables runs again.
            if ((dbLib != null))
                mhs = dbLib;

            Dict = new DictionaryTable(mhs);
            Efld = new FieldDefTable(mhs);
            Ufld = new TableFieldMapTable(mhs);
            EditForm = new FormTable(mhs);
            ETab = new ListTabTable(mhs);
            Cale = new CalendarTable2(mhs);
            Sect = new SectionMaster(mhs);
            WorkManager = new WorkerMaster(mhs);
            Head = new HeadTable(mhs);
            Item = new ItemMaster(mhs);
            Parts = new PartsMaster(mhs);
            Tank = new TankMaster(mhs);
            Schedule = new JikaMaster(mhs);
            Work = new WorkMaster(mhs);
            Kout = new KoutMaster(mhs);
            Change = new XchngMaster(mhs);
            Bunk = new BunkMaster(mhs);
            Divi = new DiviMaster(mhs);
            Curr = new CurrencyMaster(mhs);
            Togo = new ProductStructureTable(mhs);
            TOrg = new OrganizationMaster(mhs);
            MainMaster = new ItemMaster2(mhs);
            Template = new TemplateTable2(mhs);
            Seik = new SeibanControl(mhs);

            Kanp = new PendingStockTable(mhs);
            Kanm = new StockBalanceTable(mhs);

            Time = new TimeSummary(mhs);
            Denp = new VoucherTable(mhs);
            TempFieldDefs = new PickingOrderTable(mhs);
            Slip = new SlipTable3(mhs);
            SAct = new TransactionTable4(mhs);
            Hiki = new HikiTable2(mhs);
            HAct = new ActTable4(mhs);

            Pick = new PickTable(mhs);
            PAct = new OrderTransactionTable(mhs);
            TAct = new DailyAttendance(mhs);
            StockFieldDefinitions = new StockTable(mhs);
            StockSub = new StockSummaryView2(mhs);

            SlipHistory = new SlipHistoryView(mhs);
            MaterialSet = new SlipHikiView(mhs);
            ProductionSheet = new SeibanTreeView(mhs);

            ZOld = new OldStockTable(mhs);
            Accounting = new PurchaseSummaryView(mhs);
            Payable = new InventoryView(mhs);

            Cust = new CustomerMaster(mhs);
            Baik = new SalesPriceMaster(mhs);
            Bank = new BankTable2(mhs);
            Rece = new OrderReceiptTable(mhs);
            ReceiptDetail = new DailyAllocationTable(mhs);
            RAct = new ActionTable(mhs);
            LinkedAccount = new LinkAdjustTable(mhs);
            HeaderList = new HeadLogTable(mhs);
            ItemList = new ItemMasterLog(mhs);
            SectionList = new SectionLog(mhs);
            ManagerList = new WorkerMasterLog(mhs);
            PartsList = new PartsMasterLog(mhs);
            LCur = new CurrencyLog(mhs);
            TankList = new TankLog(mhs);
            RegularList = new ItemMasterLogTable(mhs);
            BunkerList = new BunkLog(mhs);
            LDiv = new DiviLog(mhs);
            ChangeList = new XchngLog(mhs);
            CourseList = new KoutLog(mhs);
            ScheduleList = new MasterLogTable(mhs);
            StockList = new StockLogTable(mhs);
            CalendarList = new CalendarLog(mhs);
            CustomerList = new CustomerMasterLog(mhs);
            SaleList = new SalesPriceMasterLog(mhs);
            WorkList = new WorkLog(mhs);
            LRec = new OrderReceiptLogTable(mhs);
            RActivityList = new ActionLogTable(mhs);
            SlipList = new SlipLogTable(mhs);
            SActivityList = new TransactionLogTable(mhs);
            WithdrawalList = new HikiLogTable(mhs);
            HActivityList = new HActLogTable(mhs);
            PActivityList = new PayActLogTable(mhs);
            DestinationList = new OrganizationLog(mhs);
            PayAdvanceList = new PaymentLogTable(mhs);
            IntakeList = new ReceiptLogTable(mhs);
            SupplyList = new MonthlySummaryLogTable(mhs);
            Supply = new MonthlySummaryTable(mhs);

            Urik = new SalesSummaryView(mhs);
            Intake = new ReceiptTable3(mhs);
            Manufacture = new SalesOrder(mhs);
            Seib = new JobTable(mhs);

            LinkedPrimary = new OrderLink(mhs);
            LinkedSecondary = new LinkSlipTable(mhs);
            Adjust = new OrderLinkView(mhs);

            //Log
            HeaderView = new HeadView(mhs);
            ItemView = new ItemView(mhs);
            SectionView = new SectionView(mhs);
            ManagerView = new WorkerMasterView(mhs);

            PartsView = new PartsMasterView(mhs);
            VCur = new CurrencyView(mhs);
            TankView = new TankView(mhs);
            RegularView = new ItemMasterView(mhs);
            BunkerView = new BunkView(mhs);
            VDiv = new DiviView(mhs);
            ChangeView = new XchngLogView(mhs);
            CourseView = new KoutLogView(mhs);
            ScheduleView = new MasterLogView(mhs);
            CalendarView = new CalendarView(mhs);

            CustomerView = new CustomerMasterView(mhs);
            SaleView = new SalesPriceMasterView(mhs);
            WorkView = new WorkLogView(mhs);
            SlipView = new SlipView(mhs);
            SActivityView = new TransactionViewTable(mhs);
            WithdrawalView = new HikiView(mhs);
            HActivityView = new TransactionLogView(mhs);
            RActivityView = new ActionViewTable(mhs);
            ReceiptListView = new OrderReceiptLogView(mhs);

            PActivityView = new PayActLogView(mhs);
            StockView = new StockLogView(mhs);
            CostBudget = new PurchaseSummaryView2(mhs);
            PayAdvanceView = new PayLogView(mhs);
            IntakeView = new ReceiptLogView(mhs);
            SupplyView = new MonthlySummaryView(mhs);

            Proj = new ProjectTable2(mhs);
            Teik = new ItemMasterTable(mhs);
            Irai = new OrderRequestTable(mhs);
            Mitu = new ItemStockView(mhs);
            Trce = new OrderLineTable(mhs);
            Sika = new StockSummaryView(mhs);
            Lot = new StockLotTable(mhs);

            CostLedger = new AggregateTable(mhs);
            CostLedgerView = new PurchaseSummaryView3(mhs);
            Kens = new PendingOrderTable(mhs);
            Game = new FormLayoutTable(mhs);

            Host = new HostTransactionTable(mhs);
            Terminal = new TransactionTable2(mhs);
            HsForecast = new ReceiptTable2(mhs);
            TmForecast = new ShipmentTable2(mhs);
            Delv = new DeliveryRequestTable(mhs);
            DeliveryMaster = new OrderTable(mhs);

            PlanBook = new ZubanMaster(mhs);
            DrawingCode = new ZubanNameMaster(mhs);
            AAct = new TransactionTable3(mhs);
            Transfer = new OSubu(mhs);
            Billing = new InventoryTable(mhs);

            Cost = new CostSummaryTable(mhs);
            SecondaryCost = new CostSettingTable(mhs);


            CostIndex = new PurchaseCostView(mhs);
            CostSecondary = new StockCostView(mhs);

            Search = new SearchTable(mhs);
            VoucherView = new SlipDetailView(mhs);
            JudgmentView = new PurchaseOrderView(mhs);
            ReceiptView = new ReceiptView(mhs);


            Pack = new PackMaster(mhs);
            PackageList = new PackMasterLog(mhs);
            PackageView = new PackView(mhs);

            Vehicle = new VehicleMaster(mhs);
            VehicleList = new VehicleMasterLog(mhs);
            VehicleView = new VehicleView(mhs);

            Area = new AreaMaster(mhs);
            AreaList = new AreaMasterLog(mhs);
            AreaView = new AreaView(mhs);

            Hais = new Dispatch(mhs);
            DistributionList = new DispatchLog(mhs);
            DistributionView = new DispatchView(mhs);

            Load = new LoadTable2(mhs);
            LoadList = new LoadLogTable(mhs);
            LoadView = new LoadLogView(mhs);

            SyncProductView = new OrderSlipView(mhs);
            SyncJournalView = new OrderReceiptView(mhs);
            EstimateView = new MonthlyCostView(mhs);
            VTehi = new MonthlyWorkSummaryView(mhs);
            VNori = new OperationRateView(mhs);
            CardDownloadView = new VendorSalesSummary(mhs);
            MemberBaseView = new StockSummaryTable(mhs);
            BudgetRecordView = new VendorBudgetBoard(mhs);
            SubsidyView = new ShipmentPlanBoard(mhs);

            User = new UserMaster(mhs);

            SubParts = new ServiceProductTable(mhs);
            SubPartsList = new ServiceLogTable(mhs);
            SubPartsView = new ServiceLogView(mhs);

            Service = new ServiceTranTable(mhs);
            ServiceList = new ServiceTranLogTable(mhs);
            WorkStation = new ServiceView(mhs);

            Reserve = new ReserveTranTable(mhs);
            ReserveList = new ReserveLogTable(mhs);
            ReserveView = new ReserveView(mhs);

            PayM = new PaymentMasterTable(mhs);
            PayS = new PaymentSummaryTable(mhs);
            PayA = new PaymentTransactionTable(mhs);

        }




        //************************************************************************
        //* Name       :newInstance
        //* Content    :新規セット(subTable)
        //************************************************************************
        public void newInstance(SqlBuilder logiclib, SqlBuilder contLib, SqlBuilder manageLib, SqlBuilder jrnlLib) {
            // SetFieldNames and SetTables run last because both find the tables by reflecting over
            // the fields, and they see only instances already assigned. A field left null is
            // skipped by both. SetFieldNames runs before SetTables, so each table has its fName by
            // the time it is handed this context.
            FieldMaster = new KindTable(logiclib);
            newInstanceMage(manageLib);
            newInstanceCont(contLib);
            newInstanceJrnl(jrnlLib);
            newInstanceLogic(logiclib);
            SetFieldNames();
            SetTables();
        }


        //************************************************************************
        //* Name       :InitTables
        //* Content    :全テーブルの新規ロード
        //************************************************************************
        public void InitTables(bool DoInit = false) {
            // With DoInit true, every registered table is marked uninitialised and then
            // re-initialised. With false, only tables whose Inited flag is false get Init. User
            // tables, which GetUserTable creates with Inited true, are therefore initialised here
            // only when DoInit is true. An empty registry does nothing.
            foreach (TxTable f in _tables.Values) {
                if ((DoInit))
                    f.Inited = false;
                if ((!f.Inited))
                    f.Init();
            }
        }


        //************************************************************************
        //* Name       :SetTableOfFields
        //* Content    :全テーブルの親（tTableのThisメソッドをする)
        //************************************************************************
        public void SetTableOfFields() {
            // Calls SetTTable on each table currently in the registry. User tables already cached
            // by GetTable are included; tables not yet registered are not.
            foreach (TxTable f in _tables.Values) {
                f.SetTTable();
            }
        }


        //************************************************************************
        //* Name       :SetTables
        //* Content    :全テーブルに自分自体を渡し、テーブル名で登録する
        //************************************************************************
        public void SetTables() {
            // Clearing first means a rerun after newInstance drops stale instances along with any
            // user tables cached by GetTable.
            _tables.Clear();
            // GetFields with no arguments returns only public fields, so the private connection
            // fields and the protected _tables are never visited. A field that holds null fails
            // the is-check and is skipped.
            foreach (System.Reflection.FieldInfo m in this.GetType().GetFields()) {
                if (m.GetValue(this) is TxTable) {
                    TxTable Tbl = ((TxTable)m.GetValue(this));
                    // Each table gets a back-reference to this context before it is registered.
                    Tbl.SetTeigi(this);
                    m.SetValue(this, Tbl);
                    // When two fields hold tables with the same TableName, only the first one
                    // reached is registered and the other gets SetTeigi but no registry entry.
                    // Reflection does not promise field order, so which one wins should not be
                    // relied on.
                    if (!_tables.ContainsKey(Tbl.TableName))
                        _tables.Add(Tbl.TableName, Tbl);
                }
            }
        }

        //************************************************************************
        //* Name       :SetFieldNames
        //* Content    :fNameが未設定のテーブルにフィールド名をセットする
        //************************************************************************
        private void SetFieldNames() {
            foreach (System.Reflection.FieldInfo m in this.GetType().GetFields()) {
                if (m.GetValue(this) is TxTable) {
                    TxTable Tbl = ((TxTable)m.GetValue(this));
                    // A table whose fName isNull reports as empty gets the member name; for
                    // example, the table in field Cont gets fName "Cont". A table that already has
                    // an fName keeps it.
                    if ((TextExtensions.isNull(Tbl.fName)))
                        Tbl.fName = m.Name;
                    m.SetValue(this, Tbl);
                }
            }
        }


        #region Accessor


        //************************************************************************
        //* Name       :Tables
        //* Content    :ClassOnly以外のテーブル
        //************************************************************************
        public List<TxTable> Tables {
            get {
                // A new list is built on each read, so changes to it do not affect _tables.
                // ClassOnly tables are left out here but are returned by TegiTables.
                List<TxTable> tbls = new List<TxTable>();
                foreach (TxTable Tbl in _tables.Values) {
                    if (Tbl.TableType != TTableType.ClassOnly)
                        tbls.Add(Tbl);
                }
                return tbls;
            }
        }


        //************************************************************************
        //* Name       :TegiTables
        //* Content    :登録済みの全テーブル
        //************************************************************************
        public List<TxTable> TegiTables {
            // Returns a new list of every registered value, including ClassOnly tables and any
            // user tables cached by GetTable.
            get { return _tables.Values.ToList(); }
        }


        //************************************************************************
        //* Name       :GetTablesbyKind
        //* Content    :指定種別のテーブル
        //************************************************************************
        public List<TxTable> GetTablesbyKind(List<TTableKind> SiteiKind, bool noview = true, bool nolog = true) {
            List<TxTable> tbls = new List<TxTable>();
            // When isNull treats the kind list as missing, eight default kinds are used: Master,
            // Kanri, Transaction, Shuukei, HaisMst, HaisTran, SrvcMst and SrvcTran. None of these
            // is a log kind.
            if ((TextExtensions.isNull(SiteiKind)))
                SiteiKind = new List<TTableKind>(new[] { TTableKind.Master, TTableKind.Kanri, TTableKind.Transaction, TTableKind.Shuukei, TTableKind.HaisMst, TTableKind.HaisTran, TTableKind.SrvcMst, TTableKind.SrvcTran });
            foreach (TxTable Tbl in _tables.Values) {
                // Log kinds are dropped only when nolog is true, and View or TempView tables only
                // when noview is true. A table must also match a requested kind and not be
                // ClassOnly. For example, a MasterLog table with nolog false is still excluded
                // under the default kinds, because MasterLog is not among them. Log tables come
                // back only when the caller both passes nolog false and lists the log kind.
                bool skipLog = nolog && TextExtensions.In(Tbl.TableKind, TTableKind.MasterLog, TTableKind.KanriLog, TTableKind.TransactionLog, TTableKind.HaisLog, TTableKind.SrvcLog, TTableKind.MikanLog, TTableKind.ShuukeiLog);
                bool skipView = noview && TextExtensions.In(Tbl.TableType, TTableType.View, TTableType.TempView);
                if ((SiteiKind.Contains(Tbl.TableKind) && Tbl.TableType != TTableType.ClassOnly && !skipLog && !skipView))
                    tbls.Add(Tbl);
            }
            return tbls;
        }

        /// <summary>
        /// Gets a table by its name, with or without database and schema prefix, or loads it as a user table.
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public TxTable GetTable(string TableName) {
            TxTable tt = null;
            string WTableName = TableName;
            // WTableName keeps the caller's text while TableName becomes the GetTableNameOnly
            // result. The exact text is tried first and then the reduced name, so a prefixed name
            // falls back to a table registered under its bare name. That fallback is not cached
            // under the prefixed text.
            TableName = mhs.SQL.Lib.GetTableNameOnly(TableName);
            if (_tables.ContainsKey(WTableName)) {
                tt = _tables[WTableName];
            } else if (tt == null && _tables.ContainsKey(TableName)) {
                tt = _tables[TableName];
            }
            // Only when neither key matched is the caller's exact text passed to GetUserTable. A
            // hit is cached under that exact text, so a later call with the same text returns the
            // cached instance without querying again. An empty name returns null.
            if (tt == null && TextExtensions.isNotNull(WTableName)) {
                if (_tables.ContainsKey(WTableName)) {
                    tt = _tables[WTableName];
                } else {
                    tt = GetUserTable(WTableName);
                    if (tt != null) _tables.Add(WTableName, tt);
                }
            }
            return tt;
        }

        public TxTable GetUserTable(string TableName) {
            // Returns null for an empty name or when the shared connection has no Info. It returns
            // the registered instance when the name is already known. It never adds to _tables
            // itself; GetTable does that.
            if (TextExtensions.isNull(TableName) || mhs.SQL.Info == null) return null;
            if (_tables.ContainsKey(TableName)) return _tables[TableName];
            // Only names listed as MAINTABLE in the ETab metadata table are loaded. Any other name
            // yields null without querying the named table.
            if (!mhs.ExistsSQL("select * from " + AppStartup.ETabTbl + " where MAINTABLE=" + mhs.QuoteValue(TableName))) return null;
            TxTable ret = new TxTable();
            // Marked initialised from the start, so InitTables without DoInit skips it.
            ret.Inited = true;
            ret.TableName = TableName;
            ret.IsUserTable = true;
            ret.SetTeigi(this);
            // Unlike the registered tables, a user table reads through AppStartup.LedgerDb. That
            // connection also decides whether the table is typed as a View instead of a Table.
            ret.SetDBLib(AppStartup.LedgerDb);
            ret.TableType = TTableType.Table;
            if (AppStartup.LedgerDb.Ddl.Table.IsView(TableName)) {
                ret.TableType = TTableType.View;
            }
            DataRowEditor MySql = new DataRowEditor();
            // The 1=2 condition matches no rows, so only the column names and types come back.
            MySql.GetSQL("select * from " + TableName + " where 1=2");

            foreach (System.Data.DataColumn dc in MySql.Table.Columns) {
                FieldDef feld = new FieldDef();
                feld.Name = dc.ColumnName;
                feld.isUserField = true;
                feld.Ime = System.Windows.Forms.ImeMode.NoControl;
                // Any type other than String and DateTime, such as an integer or decimal column,
                // is treated as numeric: default 0, IME off and length NumKeta. DateTime columns
                // default to DBNull and get no length. All columns start with IME NoControl, which
                // only numeric ones override.
                if (dc.DataType != typeof(System.String) && dc.DataType != typeof(System.DateTime)) {
                    feld.DefaultVal = 0;
                    feld.Ime = System.Windows.Forms.ImeMode.Off;
                    feld.Length = AppStartup.Network.NumKeta;
                } else if (dc.DataType == typeof(System.DateTime)) {
                    feld.DefaultVal = System.DBNull.Value;
                } else if (dc.DataType == typeof(System.String)) {
                    // Strings take their length from UserLib and default to an empty string.
                    // UserLib must already be set through SetUL or SetLibrary.
                    feld.Length = UserLib.GetColumnLength(TableName, dc.ColumnName, false);
                    feld.DefaultVal = "";
                }
                // A repeated column name keeps its first definition.
                if (ret._fields.ContainsKey(dc.ColumnName) == false)
                    ret._fields.Add(dc.ColumnName, feld);
            }
            // Key columns are matched against the fields just added, so this call must follow the
            // column loop.
            ret.PrimaryIndex = GetPrimaryIndex(ret);
            return ret;
        }

        public IndexDef GetPrimaryIndex(TxTable Tbl) {
            // The index is always marked primary. If no key rows are found, or the query fails,
            // Fields is an empty list rather than null.
            IndexDef idx = new IndexDef();
            idx.IsPrimaryIndex = true;
            DataRowEditor MySql = new DataRowEditor();
            List<FieldDef> PrimaryKeys = new List<FieldDef>();
            string TableName = mhs.SQL.Lib.GetTableNameOnly(Tbl.TableName);
            // On SQL Server the lookup runs on a clone of the shared connection info. The database
            // and schema are replaced when the table name carries them, so a table in another
            // database or schema is looked up there without changing mhs.Info.
            if (mhs.DBType == TDBType.MSSQLType) {
                InventoryCalculator SQL = new InventoryCalculator("pkey");
                //複数DBやスキーマ対応
                SQL.Info = mhs.Info.Clone();
                string Database = mhs.SQL.Lib.GetDatabaseNameOnly(Tbl.TableName);
                if (TextExtensions.isNotNull(Database)) SQL.Info.Database = Database;
                string Schema = mhs.SQL.Lib.GetSchemaNameOnly(Tbl.TableName);
                if (TextExtensions.isNotNull(Schema)) SQL.Info.Schema = Schema;
                SQL.SetOpenConnection(SQL.Info);

                MySql.SetDBCtrl(SQL);
                // sp_pkeys returns one row per key column, with the name in COLUMN_NAME. The
                // do/while reads the current row before calling Next, so it relies on GetSQL
                // returning true only with a row positioned.
                if (MySql.GetSQL("EXEC sp_pkeys @table_name = " + mhs.QuoteValue(TableName) + ",@table_owner = " + mhs.QuoteValue(SQL.Info.Schema))) {
                    do {
                        FieldDef feld = Tbl.GetField(MySql.GetStr("COLUMN_NAME"));
                        // Key columns missing from Tbl's field list are skipped, so the index can
                        // hold fewer fields than the real key.
                        if (feld != null) PrimaryKeys.Add(feld);
                    }
                    while (MySql.Next());
                }
            } else {
                // Other database types query the Oracle data dictionary views ALL_CONS_COLUMNS and
                // ALL_CONSTRAINTS for constraint type 'P', ordered by column position. The schema
                // comes from the name, or else from the shared connection.
                string Schema = mhs.SQL.Lib.GetSchemaNameOnly(Tbl.TableName);
                if (TextExtensions.isNull(Schema)) Schema = mhs.Info.Schema;
                if (MySql.GetSQL("Select col.column_name as NAME From ALL_CONS_COLUMNS col INNER JOIN ALL_CONSTRAINTS con ON col.constraint_name = con.constraint_name Where con.table_name=" + mhs.QuoteValue(TableName) + " AND col.OWNER=" + mhs.QuoteValue(Schema) + " AND con.constraint_type = 'P' Order by col.position")) {
                    do {
                        FieldDef feld = Tbl.GetField(MySql.Name);
                        if (feld != null) PrimaryKeys.Add(feld);
                    } while (MySql.Next());
                }
            }
            idx.Fields = PrimaryKeys;
            return idx;
        }

        public TxTable GetTable(int Index) {
            TxTable ret = null;
            // The position follows the enumeration order of _tables. A negative or too-large index
            // returns null instead of throwing.
            if (Index >= 0 && Index < _tables.Count) {
                ret = _tables.ElementAt(Index).Value;
            }
            return ret;
        }

        public FieldDef GetField(string TableName, string FieldName) {
            // Resolves the table through GetTable, including the bare-name fallback and user-table
            // loading. The result is used without a null check, so the name must resolve to a
            // table.
            return GetTable(TableName).GetField(FieldName);
        }

        #endregion
    }
}

/*
 * Holds the program's shared state as static members: four database libraries, helpers for the UI,
 * logging, settings and caches, a schema definition object (Teigi), and a long list of table
 * names. Most table-name properties read the current SchemaTable of a Teigi member on every call.
 * ContTbl and MngeTbl can be overridden, TranTbl and TempTbl are built from fixed constants, and
 * MeisTbl is null. The constructor wires these objects together in a fixed order: options and
 * config, then the schema object, then the connections, then a readiness check that sets
 * Network.IsReady and IsLoaded. Early returns leave later state unset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;



using System.Runtime.InteropServices;
using System.Xml.Serialization;



namespace AlneNix
{
    /// <summary>
    /// Every member except the constructor is static, so building an instance only changes shared
    /// state. A second construction runs the wiring again and calls SetOpenConnection again on the
    /// same library objects.
    /// </summary>
    public class AppStartup
    {
        /// <summary>
        /// GeneralDb is one of four database libraries, each built with its own short code. The
        /// constructor gives all four the same Network options and copies one connection type into
        /// all of them. It opens GeneralDb, ClientDb and LedgerDb on Config.DataConn and ReportDb
        /// on Config.MngeConn.
        /// </summary>
        public static SqlBuilder GeneralDb = new SqlBuilder("GL");
        /// <summary>
        /// ReportDb is opened in its own try block. If that fails, Network.IsReadyMnge is set to
        /// false and startup carries on, so code using ReportDb should check that flag first.
        /// </summary>
        public static SettingStore ReportDb = new SettingStore("RLX");
        /// <summary>
        /// ClientDb is also handed to Ui as Ui.Calc, so calculations made through Ui run against
        /// this library's connection.
        /// </summary>
        public static ContStore ClientDb = new ContStore("CL");
        /// <summary>
        /// LedgerDb is the only library that also gets the MonitorLib cache as its Memory. It is
        /// also handed to Ui as Ui.Db, supplies the schema part of TempTbl, and gets LateInit once
        /// startup succeeds.
        /// </summary>
        public static InventoryCalculator LedgerDb = new InventoryCalculator("LL");
        // Before the timer and the caches, which keep it as their formatter when they are made.
        public static AppUtilities Ui = new AppUtilities();
        public static StepTimer RapTimeLib = new StepTimer();
        /// <summary>
        /// MonitorLib is given to LedgerDb as its Memory during the constructor's first step, so
        /// LedgerDb and any direct user of MonitorLib share one cache.
        /// </summary>
        public static MemoryCache MonitorLib = new MemoryCache();
        public static FieldValueStore MasterLib = new FieldValueStore();
        public static JournalLogger Log = new JournalLogger();
        /// <summary>
        /// Static initializers run in the order they are written, so Log already exists when Err is
        /// built from it. Moving Err above Log would hand the ErrorHandler a null logger.
        /// </summary>
        public static ErrorHandler Err = new ErrorHandler(Log);
        /// <summary>
        /// The constructor loads Config from the path it is given. Config.DataConn supplies both
        /// the connection type and the main connection. If the first setup block fails,
        /// Config.ConfigFilePath is shown in the error message.
        /// </summary>
        public static ServiceConfig Config = new ServiceConfig();
        public static FunctionCatalog FileLib = new FunctionCatalog();
        /// <summary>
        /// Network is the one options object shared by all four libraries, by Ui as Ui.Settings and
        /// by the binding below. Startup writes its PP, IsReady and IsReadyMnge members.
        /// </summary>
        public static AppSettings Network = new AppSettings();
        /// <summary>
        /// Sessions starts as null, so any reader must check it before use.
        /// </summary>
        public static FuncPermissionManager Sessions = null;
        /// <summary>
        /// The constructor sets Network as the DataSource, so controls bound to NetworkBinding show
        /// and edit Network's properties.
        /// </summary>
        public static System.Windows.Forms.BindingSource NetworkBinding = new System.Windows.Forms.BindingSource();
        /// <summary>
        /// Pipeline stays null until the constructor's first step creates it and hands it to
        /// Network.PP. If that step fails before the assignment, Pipeline stays null.
        /// </summary>
        public static ConfigManager Pipeline = null;
        /// <summary>
        /// SetList starts empty and is shared by the whole program.
        /// </summary>
        public static List<FuncGroup> SetList = new List<FuncGroup>();
        /// <summary>
        /// SetDict uses the default string comparer, so keys are case-sensitive, and adding a key
        /// twice throws.
        /// </summary>
        public static Dictionary<string, ConfigItem> SetDict = new Dictionary<string, ConfigItem>();
        /// <summary>
        /// Opt starts as null and must be checked before use.
        /// </summary>
        public static OptionFlags Opt = null;
        /// <summary>
        /// Transactions, Counter, CounterForMemoryLib and CounterForETranRead stay null until the
        /// constructor reaches its closing step. That step runs on both the ready and the not-ready
        /// paths. It does not run after an early return or a caught exception.
        /// </summary>
        public static TransactionBag Transactions;
        public static ProgressCounterForm Counter;
        public static ProgressCounterForm CounterForMemoryLib;
        public static ProgressCounterForm CounterForETranRead;
        /// <summary>
        /// LTmpTbl can be changed at run time, unlike the _LTmpTbl constant. It starts as null
        /// because nothing here assigns it.
        /// </summary>
        public static string LTmpTbl;
        /// <summary>
        /// Teigi is created when the type is initialized. The constructor later gives it Ui and
        /// Network through SetLibrary and the four libraries through newInstance. The table-name
        /// getters below read its members.
        /// </summary>
        public static DataContext Teigi = new DataContext();
        /// <summary>
        /// OrgDBConnType starts as UnKnownDBType and takes LedgerDb's connection type only after
        /// LedgerDb's connection is opened. It keeps UnKnownDBType whenever the constructor returns
        /// or fails before that point.
        /// </summary>
        public static TDBConnType OrgDBConnType = TDBConnType.UnKnownDBType;
        /// <summary>
        /// A null value means ContTbl reads the name from the schema definition.
        /// </summary>
        private static string contTblOverride = null;

        /// <summary>
        /// A non-null override wins over the schema name. An empty string also counts as an
        /// override. For example, after ContTbl = "ABC" the getter returns "ABC", and after ContTbl
        /// = null it returns Teigi.Cont.SchemaTable again.
        /// </summary>
        public static string ContTbl
        {
            get
            {
                if (contTblOverride != null)
                {
                    return contTblOverride;
                }
                else
                {
                    return Teigi.Cont.SchemaTable;
                }

            }
            set
            {
                contTblOverride = value;
            }
        }
        /// <summary>
        /// Works like contTblOverride: null falls back to the schema name from Teigi.Mnge.
        /// </summary>
        private static string mngeTblOverride = null;

        /// <summary>
        /// Setting MngeTbl does not change Teigi.Mnge itself, so the constructor's service-tool
        /// check still reads Teigi.Mnge.IsCreated whatever override is set.
        /// </summary>
        public static string MngeTbl
        {
            get
            {
                if (mngeTblOverride != null)
                {
                    return mngeTblOverride;
                }
                else
                {
                    return Teigi.Mnge.SchemaTable;
                }

            }
            set
            {
                mngeTblOverride = value;
            }
        }


        /// <summary>
        /// cNullOK is false and cNullNG is true. A call site that passes cNullNG therefore passes
        /// true.
        /// </summary>
        public const bool cNullOK = false;
        public const bool cNullNG = true;



        /// <summary>
        /// __LogTbl is a fixed name that does not go through Teigi.
        /// </summary>
        public const string __LogTbl = "X_LOG";
        //******* JIHAN ****

        public const string _LRecTbl = "XLREC";
        /// <summary>
        /// These constants are fixed strings. The matching properties further down return whatever
        /// name the schema definition holds, so a constant and its property need not agree. Only
        /// TranTbl and TempTbl build on a constant.
        /// </summary>
        public const string _LRAcTbl = "XLRAC";
        public const string _LSlpTbl = "XLSLP";
        public const string _LSAcTbl = "XLSAC";
        public const string _LHikTbl = "XLHIK";
        public const string _LHAcTbl = "XLHAC";
        public const string _LPAcTbl = "XLPAC";

        /// <summary>
        /// This block holds the V-prefixed counterparts of the XL names above. Its properties
        /// (VSlpTbl and the rest) also read Teigi rather than these strings.
        /// </summary>
        public const string _VSlpTbl = "VSLIP";
        public const string _VSAcTbl = "VSACT";
        public const string _VHikTbl = "VHIKI";
        public const string _VHAcTbl = "VHACT";
        public const string _VRAcTbl = "VRACT";
        public const string _VLReTbl = "VLREC";
        public const string _VPAcTbl = "VPACT";

        /// <summary>
        /// The L...Tbl properties below pair with these constants by identifier, but they return
        /// names from Teigi members such as HeaderList.
        /// </summary>
        public const string _LHedTbl = "XLHED";
        public const string _LItmTbl = "XLITM";
        public const string _LSctTbl = "XLSCT";
        public const string _LManTbl = "XLMAN";
        public const string _LPrtTbl = "XLPRT";
        public const string _LCurTbl = "XLCUR";
        public const string _LTnkTbl = "XLTNK";
        public const string _LBnkTbl = "XLBNK";
        public const string _LDivTbl = "XLDIV";
        public const string _LChgTbl = "XLCHG";
        public const string _LKouTbl = "XLKOU";
        public const string _LJikTbl = "XLJIK";
        public const string _LZaiTbl = "XLZAI";
        public const string _LCalTbl = "XLCAL";
        public const string _LCstTbl = "XLCST";
        public const string _LBaiTbl = "XLBAI";
        public const string _LTekTbl = "XLTEK";
        public const string _LWrkTbl = "XLWRK";
        public const string _LTogTbl = "XLTOG";
        public const string _LPyATbl = "XLPYA";
        public const string _LNykTbl = "XLNYK";
        public const string _LSkyTbl = "XLSKY";


        /// <summary>
        /// These V names pair with the V...Tbl properties further down. Those properties read Teigi
        /// members such as HeaderView, not these strings.
        /// </summary>
        public const string _VHedTbl = "VHEAD";
        public const string _VItmTbl = "VITEM";
        public const string _VSctTbl = "VSECT";
        public const string _VManTbl = "VWMAN";
        public const string _VTAcTbl = "VTACT";
        public const string _VPrtTbl = "VPRTS";
        public const string _VCurTbl = "VCURR";
        public const string _VTnkTbl = "VTANK";
        public const string _VBnkTbl = "VBUNK";
        public const string _VDivTbl = "VDIVI";
        public const string _VChgTbl = "VCHNG";
        public const string _VKouTbl = "VKOUT";
        public const string _VJikTbl = "VJIKA";
        public const string _VCalTbl = "VCALE";
        public const string _VCstTbl = "VCUST";
        public const string _VBaiTbl = "VBAIK";
        public const string _VTekTbl = "VTEIK";
        public const string _VWrkTbl = "VWORK";
        public const string _VZaiTbl = "VZAIK";
        public const string _VPyATbl = "VPAYA";
        public const string _VNykTbl = "VNYUK";
        public const string _VSkyTbl = "VSKYU";





        /// <summary>
        /// In this block a constant's value does not always follow its identifier's prefix.
        /// _AtoKTbl, _GnkBTbl, _GnkITbl, _GnkSTbl, _KaikTbl, _MituTbl, _SikaTbl, _UkebTbl, _UrikTbl
        /// and _ZaisTbl hold V names. When matching a database object, go by the value.
        /// </summary>
        public const string _AActTbl = "XAACT";
        public const string _AtoKTbl = "VATOK";
        public const string _ATrnTbl = "XATRN";
        public const string _BaikTbl = "XBAIK";
        public const string _BankTbl = "XBANK";
        public const string _BunkTbl = "XBUNK";
        public const string _CaleTbl = "XCALE";
        public const string _ChngTbl = "XCHNG";
        public const string _ContTbl = "XCONT";
        public const string _MngeTbl = "XMNGE";
        public const string _EfldTbl = "XEFLD";
        public const string _UfldTbl = "XUFLD";
        public const string _EFrmTbl = "XEFRM";
        public const string _ETabTbl = "XETAB";
        public const string _DictTbl = "XDICT";
        public const string _CostTbl = "XCOST";
        public const string _Cst2Tbl = "XCST2";
        public const string _CurrTbl = "XCURR";
        public const string _CustTbl = "XCUST";
        public const string _DelvTbl = "XDELV";
        public const string _DlvMTbl = "XDLVM";
        public const string _DenpTbl = "XDENP";
        public const string _DiviTbl = "XDIVI";
        public const string _EPBMTbl = "XEPBM";
        public const string _SeibTbl = "XSEIB";
        public const string _GameTbl = "XGAME";
        public const string _GnkBTbl = "VGNKB";
        public const string _GnkITbl = "VGNKI";
        public const string _GnkLTbl = "XGNKL";
        /// <summary>
        /// The same stem appears twice: _GnkLTbl holds an X name and _VGnkLTbl a V name, read
        /// through GnkLTbl and VGnkLTbl.
        /// </summary>
        public const string _VGnkLTbl = "VGNKL";
        public const string _GnkSTbl = "VGNKS";
        public const string _HActTbl = "XHACT";
        public const string _TogoTbl = "XTOGO";
        public const string _TOrgTbl = "XTORG";
        public const string _MMstTbl = "XMMST";
        public const string _TmplTbl = "XTMPL";
        public const string _HeadTbl = "XHEAD";
        public const string _HikiTbl = "XHIKI";
        public const string _HostTbl = "XHOST";
        public const string _HsFcTbl = "XHSFC";
        public const string _HTmpTbl = "XHTMP";
        public const string _IraiTbl = "XIRAI";
        public const string _ItemTbl = "XITEM";
        public const string _JikaTbl = "XJIKA";
        public const string _JrnlTbl = "XJRNL";
        public const string _KaikTbl = "VKAIK";
        public const string _KanmTbl = "XKANM";
        public const string _KanpTbl = "XKANP";
        public const string _KensTbl = "XKENS";
        public const string _MfctTbl = "XMFCT";
        public const string _KoutTbl = "XKOUT";
        /// <summary>
        /// _LTmpTbl has no X or V prefix and is four characters long, unlike most of its
        /// neighbours.
        /// </summary>
        public const string _LTmpTbl = "LTMP";
        public const string _MituTbl = "VMITU";
        public const string _LnkPTbl = "XLNKP";
        public const string _LnkSTbl = "XLNKS";
        public const string _RHikTbl = "XRHIK";
        public const string _LnkATbl = "XLNKA";
        public const string _MOptTbl = "XMOPT";
        public const string _NyukTbl = "XNYUK";
        public const string _OptMTbl = "XOPTM";
        public const string _OptPTbl = "XOPTP";
        public const string _PActTbl = "XPACT";
        public const string _PickTbl = "XPICK";
        public const string _ProjTbl = "XPROJ";
        public const string _PrtsTbl = "XPRTS";
        public const string _RActTbl = "XRACT";
        public const string _ReceTbl = "XRECE";
        public const string _RireTbl = "XRIRE";
        public const string _SActTbl = "XSACT";
        public const string _SaiBTbl = "XSAIB";
        public const string _SectTbl = "XSECT";
        public const string _SeikTbl = "XSEIK";
        /// <summary>
        /// TranTbl returns this constant directly, so changing this string changes TranTbl's
        /// result.
        /// </summary>
        public const string _TrnsTbl = "XTRNS";
        public const string _SikaTbl = "VSIKA";


        public const string _ZLotTbl = "XZLOT";
        public const string _SkyuTbl = "XSKYU";
        public const string _SlipTbl = "XSLIP";
        public const string _SrchTbl = "XSRCH";
        public const string _SummTbl = "XSUMM";
        public const string _TActTbl = "XTACT";
        public const string _TankTbl = "XTANK";
        public const string _TeikTbl = "XTEIK";
        /// <summary>
        /// TempTbl joins this constant with LedgerDb's schema, so changing the string changes the
        /// qualified temp table name.
        /// </summary>
        public const string _TempTbl = "XTEMP";
        public const string _TimeTbl = "XTIME";
        public const string _TmFcTbl = "XTMFC";
        public const string _TrceTbl = "XTRCE";
        public const string _TrmlTbl = "XTRML";
        public const string _UkebTbl = "VUKEB";
        public const string _UrikTbl = "VURIK";
        public const string _UserTbl = "XUSER";
        public const string _WManTbl = "XWMAN";
        public const string _WorkTbl = "XWORK";
        public const string _WRecTbl = "XWREC";
        public const string _YoteTbl = "XYOTE";
        public const string _ZaikTbl = "XZAIK";
        public const string _ZaisTbl = "VZAIS";
        public const string _ZOldTbl = "XZOLD";
        public const string _ZuCdTbl = "XZUCD";


        public const string _VDnpTbl = "VDENP";
        public const string _VHtpTbl = "VHTMP";
        public const string _VRceTbl = "VRECE";

        public const string _SlHiTbl = "VSLHI";
        public const string _MSeiTbl = "VMSEI";
        public const string _SeSHTbl = "VSESH";

        public const string _PackTbl = "XPACK";
        public const string _LPckTbl = "XLPCK";
        public const string _VPckTbl = "VPACK";
        public const string _VhclTbl = "XVHCL";
        public const string _LVhcTbl = "XLVHC";
        public const string _VVhcTbl = "VVHCL";
        public const string _AreaTbl = "XAREA";
        public const string _LAreTbl = "XLARE";
        public const string _VAreTbl = "VAREA";
        public const string _HaisTbl = "XHAIS";
        public const string _LHaiTbl = "XLHAI";
        public const string _VHaiTbl = "VHAIS";
        public const string _LoadTbl = "XLOAD";
        public const string _LLoaTbl = "XLLOA";
        public const string _VLoaTbl = "VLOAD";
        public const string _FLogTbl = "FLOG";
        public const string _VSncPTbl = "VSNCP";
        public const string _VSncJTbl = "VSNCJ";
        public const string _VZSuiTbl = "VZSUI";
        public const string _VTehiTbl = "VTEHI";
        public const string _VNoriTbl = "VNORI";
        public const string _VCDwnTbl = "VCDWN";
        public const string _VMBskTbl = "VMBSK";
        public const string _VBdmrTbl = "VBDMR";
        public const string _VSsDkTbl = "VSSDK";

        public const string _SPrtTbl = "XSPRT";
        /// <summary>
        /// The property for this name is spelled LSPrtTbl, not LSPrTbl, so a search for the
        /// constant's identifier will not find its property.
        /// </summary>
        public const string _LSPrTbl = "XLSPR";
        public const string _VSPrTbl = "VSPRT";
        public const string _SrvcTbl = "XSRVC";
        public const string _LSrvTbl = "XLSRV";
        public const string _VSrvTbl = "VSRVC";
        public const string _RsrvTbl = "XRSRV";
        public const string _LRsvTbl = "XLRSV";
        public const string _VRsvTbl = "VRSRV";

        public const string _PayMTbl = "XPAYM";
        public const string _PaySTbl = "XPAYS";
        public const string _PayATbl = "XPAYA";

        //******* JIHAN ****


        static public bool IsLoaded = false;



        /// <summary>
        /// From here on, each getter reads its Teigi member's SchemaTable at the moment it is
        /// called, and nothing is cached. A change to the definition shows at the next read. If the
        /// member is null at that moment, the getter throws NullReferenceException.
        /// </summary>
        static public string EfldTbl
        {
            get
            {
                return Teigi.Efld.SchemaTable;
            }
        }


        static public string UfldTbl
        {
            get
            {
                return Teigi.Ufld.SchemaTable;
            }
        }


        static public string EFrmTbl
        {
            get
            {
                // Property and Teigi member names often differ: EFrmTbl reads EditForm. Search by
                // the member when tracing where a name comes from.
                return Teigi.EditForm.SchemaTable;
            }
        }


        static public string ETabTbl
        {
            get
            {
                return Teigi.ETab.SchemaTable;
            }
        }




        static public string DictTbl
        {
            get
            {
                return Teigi.Dict.SchemaTable;
            }
        }


        static public string CaleTbl
        {
            get
            {
                return Teigi.Cale.SchemaTable;
            }
        }


        static public string SectTbl
        {
            get
            {
                return Teigi.Sect.SchemaTable;
            }
        }


        static public string WManTbl
        {
            get
            {
                // WManTbl reads Teigi.WorkManager, while the list and view forms below read
                // ManagerList and ManagerView.
                return Teigi.WorkManager.SchemaTable;
            }
        }


        static public string TActTbl
        {
            get
            {
                return Teigi.TAct.SchemaTable;
            }
        }


        static public string TogoTbl
        {
            get
            {
                return Teigi.Togo.SchemaTable;
            }
        }


        static public string TOrgTbl
        {
            get
            {
                return Teigi.TOrg.SchemaTable;
            }
        }


        static public string MMstTbl
        {
            get
            {
                // MMstTbl reads Teigi.MainMaster.
                return Teigi.MainMaster.SchemaTable;
            }
        }


        static public string TmplTbl
        {
            get
            {
                return Teigi.Template.SchemaTable;
            }
        }


        static public string HeadTbl
        {
            get
            {
                return Teigi.Head.SchemaTable;
            }
        }



        static public string ItemTbl
        {
            get
            {
                return Teigi.Item.SchemaTable;
            }
        }


        static public string PrtsTbl
        {
            get
            {
                return Teigi.Parts.SchemaTable;
            }
        }


        static public string TankTbl
        {
            get
            {
                return Teigi.Tank.SchemaTable;
            }
        }

        /// <summary>The ID column by which a price row (TankTbl) is looked up, as in IDTbls.</summary>
        static public string TankHoho
        {
            get
            {
                return "TID";
            }
        }


        static public string JikaTbl
        {
            get
            {
                // JikaTbl reads Teigi.Schedule, while LJikTbl and VJikTbl read ScheduleList and
                // ScheduleView.
                return Teigi.Schedule.SchemaTable;
            }
        }


        static public string WorkTbl
        {
            get
            {
                return Teigi.Work.SchemaTable;
            }
        }


        static public string KoutTbl
        {
            get
            {
                return Teigi.Kout.SchemaTable;
            }
        }


        static public string ChngTbl
        {
            get
            {
                return Teigi.Change.SchemaTable;
            }
        }


        static public string BunkTbl
        {
            get
            {
                return Teigi.Bunk.SchemaTable;
            }
        }


        static public string DiviTbl
        {
            get
            {
                return Teigi.Divi.SchemaTable;
            }
        }


        static public string CurrTbl
        {
            get
            {
                return Teigi.Curr.SchemaTable;
            }
        }


        static public string ZaikTbl
        {
            get
            {
                // Stock-related names come from four different members: ZaikTbl from
                // StockFieldDefinitions, ZaisTbl from StockSub, LZaiTbl from StockList and VZaiTbl
                // from StockView.
                return Teigi.StockFieldDefinitions.SchemaTable;
            }
        }

        static public string ZaisTbl
        {
            get
            {
                return Teigi.StockSub.SchemaTable;
            }
        }

        static public string SlHiTbl
        {
            get
            {
                return Teigi.SlipHistory.SchemaTable;
            }
        }

        static public string MSeiTbl
        {
            get
            {
                return Teigi.MaterialSet.SchemaTable;
            }
        }

        static public string SeSHTbl
        {
            get
            {
                return Teigi.ProductionSheet.SchemaTable;
            }
        }


        static public string ZOldTbl
        {
            get
            {
                return Teigi.ZOld.SchemaTable;
            }
        }


        static public string SeikTbl
        {
            get
            {
                return Teigi.Seik.SchemaTable;
            }
        }

        /// <summary>
        /// The detail table whose rows are told apart by an extra EDA column (DataHouseControl
        /// .MakeWhereStr). No table of the schema (Teigi) has an EDA column, so there is none: null.
        /// </summary>
        static public string MeisTbl
        {
            get
            {
                return null;
            }
        }


        static public string KanpTbl
        {
            get
            {
                return Teigi.Kanp.SchemaTable;
            }
        }


        static public string KanmTbl
        {
            get
            {
                return Teigi.Kanm.SchemaTable;
            }
        }


        static public string TimeTbl
        {
            get
            {
                return Teigi.Time.SchemaTable;
            }
        }


        static public string DenpTbl
        {
            get
            {
                return Teigi.Denp.SchemaTable;
            }
        }


        static public string HTmpTbl
        {
            get
            {
                // HTmpTbl reads Teigi.TempFieldDefs. It is separate from TempTbl, which joins a
                // schema and a constant.
                return Teigi.TempFieldDefs.SchemaTable;
            }
        }


        static public string SlipTbl
        {
            get
            {
                return Teigi.Slip.SchemaTable;
            }
        }


        static public string SActTbl
        {
            get
            {
                return Teigi.SAct.SchemaTable;
            }
        }





        static public string HikiTbl
        {
            get
            {
                return Teigi.Hiki.SchemaTable;
            }
        }


        static public string HActTbl
        {
            get
            {
                return Teigi.HAct.SchemaTable;
            }
        }


        static public string PickTbl
        {
            get
            {
                return Teigi.Pick.SchemaTable;
            }
        }


        static public string PActTbl
        {
            get
            {
                return Teigi.PAct.SchemaTable;
            }
        }


        static public string KaikTbl
        {
            get
            {
                // KaikTbl reads Teigi.Accounting. The constant _KaikTbl holds a V name, so the two
                // can look unrelated when compared.
                return Teigi.Accounting.SchemaTable;
            }
        }


        static public string UkebTbl
        {
            get
            {
                // UkebTbl reads Teigi.Payable.
                return Teigi.Payable.SchemaTable;
            }
        }


        static public string CustTbl
        {
            get
            {
                return Teigi.Cust.SchemaTable;
            }
        }


        static public string BaikTbl
        {
            get
            {
                return Teigi.Baik.SchemaTable;
            }
        }


        static public string BankTbl
        {
            get
            {
                return Teigi.Bank.SchemaTable;
            }
        }


        static public string ReceTbl
        {
            get
            {
                return Teigi.Rece.SchemaTable;
            }
        }


        static public string RActTbl
        {
            get
            {
                return Teigi.RAct.SchemaTable;
            }
        }

        static public string RHikTbl
        {
            get
            {
                // RHikTbl reads Teigi.ReceiptDetail.
                return Teigi.ReceiptDetail.SchemaTable;
            }
        }


        static public string LnkATbl
        {
            get
            {
                // LnkATbl, LnkPTbl and LnkSTbl read LinkedAccount, LinkedPrimary and
                // LinkedSecondary.
                return Teigi.LinkedAccount.SchemaTable;
            }
        }


        static public string SkyuTbl
        {
            get
            {
                // SkyuTbl reads Teigi.Supply, and its list and view forms read SupplyList and
                // SupplyView.
                return Teigi.Supply.SchemaTable;
            }
        }


        static public string UrikTbl
        {
            get
            {
                return Teigi.Urik.SchemaTable;
            }
        }


        static public string NyukTbl
        {
            get
            {
                // NyukTbl reads Teigi.Intake, paired with IntakeList and IntakeView further down.
                return Teigi.Intake.SchemaTable;
            }
        }


        static public string MfctTbl
        {
            get
            {
                return Teigi.Manufacture.SchemaTable;
            }
        }


        static public string SeibTbl
        {
            get
            {
                return Teigi.Seib.SchemaTable;
            }
        }


        static public string LnkPTbl
        {
            get
            {
                return Teigi.LinkedPrimary.SchemaTable;
            }
        }


        static public string LnkSTbl
        {
            get
            {
                return Teigi.LinkedSecondary.SchemaTable;
            }
        }


        static public string AtoKTbl
        {
            get
            {
                // AtoKTbl reads Teigi.Adjust.
                return Teigi.Adjust.SchemaTable;
            }
        }


        static public string GnkBTbl
        {
            get
            {
                return Teigi.CostBudget.SchemaTable;
            }
        }


        static public string ProjTbl
        {
            get
            {
                return Teigi.Proj.SchemaTable;
            }
        }


        static public string TeikTbl
        {
            get
            {
                return Teigi.Teik.SchemaTable;
            }
        }


        static public string IraiTbl
        {
            get
            {
                return Teigi.Irai.SchemaTable;
            }
        }


        static public string MituTbl
        {
            get
            {
                return Teigi.Mitu.SchemaTable;
            }
        }


        static public string TrceTbl
        {
            get
            {
                return Teigi.Trce.SchemaTable;
            }
        }


        static public string SikaTbl
        {
            get
            {
                return Teigi.Sika.SchemaTable;
            }
        }


        static public string ZLotTbl
        {
            get
            {
                return Teigi.Lot.SchemaTable;
            }
        }


        static public string GnkLTbl
        {
            get
            {
                // GnkLTbl and VGnkLTbl read two different members, CostLedger and CostLedgerView,
                // so each can be renamed without affecting the other.
                return Teigi.CostLedger.SchemaTable;
            }
        }


        static public string VGnkLTbl
        {
            get
            {
                return Teigi.CostLedgerView.SchemaTable;
            }
        }


        static public string KensTbl
        {
            get
            {
                return Teigi.Kens.SchemaTable;
            }
        }


        static public string GameTbl
        {
            get
            {
                return Teigi.Game.SchemaTable;
            }
        }


        static public string HostTbl
        {
            get
            {
                return Teigi.Host.SchemaTable;
            }
        }


        static public string TrmlTbl
        {
            get
            {
                return Teigi.Terminal.SchemaTable;
            }
        }


        static public string HsFcTbl
        {
            get
            {
                return Teigi.HsForecast.SchemaTable;
            }
        }


        static public string TmFcTbl
        {
            get
            {
                return Teigi.TmForecast.SchemaTable;
            }
        }


        /// <summary>
        /// The transaction table XTRNS (no table definition stands for it, so the name is the
        /// constant as it is)
        /// </summary>
        static public string TranTbl
        {
            get
            {
                // Because TranTbl returns a constant, the name follows neither changes to the
                // schema definition nor the connection's schema, unlike TempTbl.
                return _TrnsTbl;
            }
        }


        static public string DelvTbl
        {
            get
            {
                return Teigi.Delv.SchemaTable;
            }
        }


        static public string DlvMTbl
        {
            get
            {
                return Teigi.DeliveryMaster.SchemaTable;
            }
        }


        static public string EPBMTbl
        {
            get
            {
                // EPBMTbl reads Teigi.PlanBook.
                return Teigi.PlanBook.SchemaTable;
            }
        }


        static public string ZuCdTbl
        {
            get
            {
                return Teigi.DrawingCode.SchemaTable;
            }
        }


        static public string AActTbl
        {
            get
            {
                return Teigi.AAct.SchemaTable;
            }
        }


        static public string ATrnTbl
        {
            get
            {
                // ATrnTbl reads Teigi.Transfer.
                return Teigi.Transfer.SchemaTable;
            }
        }


        static public string SaiBTbl
        {
            get
            {
                return Teigi.Billing.SchemaTable;
            }
        }


        static public string CostTbl
        {
            get
            {
                return Teigi.Cost.SchemaTable;
            }
        }


        static public string Cst2Tbl
        {
            get
            {
                return Teigi.SecondaryCost.SchemaTable;
            }
        }


        static public string GnkITbl
        {
            get
            {
                return Teigi.CostIndex.SchemaTable;
            }
        }


        static public string GnkSTbl
        {
            get
            {
                return Teigi.CostSecondary.SchemaTable;
            }
        }


        static public string SrchTbl
        {
            get
            {
                return Teigi.Search.SchemaTable;
            }
        }


        static public string JrnlTbl
        {
            get
            {
                return Teigi.Journal.SchemaTable;
            }
        }

        //******* JIHAN ****

        static public string LHedTbl
        {
            // The L...Tbl getters from here to LSkyTbl pair with the XL constants above by
            // identifier, but each returns its own Teigi member's SchemaTable.
            get
            {
                return Teigi.HeaderList.SchemaTable;
            }
        }
        static public string LItmTbl
        {
            get
            {
                return Teigi.ItemList.SchemaTable;
            }
        }
        static public string LTekTbl
        {
            get
            {
                return Teigi.RegularList.SchemaTable;
            }
        }
        static public string LSctTbl
        {
            get
            {
                return Teigi.SectionList.SchemaTable;
            }
        }
        static public string LManTbl
        {
            get
            {
                return Teigi.ManagerList.SchemaTable;
            }
        }
        static public string LPrtTbl
        {
            get
            {
                return Teigi.PartsList.SchemaTable;
            }
        }
        static public string LCurTbl
        {
            get
            {
                // LCurTbl reads a member named LCur itself, unlike most neighbours in this group.
                return Teigi.LCur.SchemaTable;
            }
        }
        static public string LTnkTbl
        {
            get
            {
                return Teigi.TankList.SchemaTable;
            }
        }
        static public string LBnkTbl
        {
            get
            {
                return Teigi.BunkerList.SchemaTable;
            }
        }
        static public string LDivTbl
        {
            get
            {
                return Teigi.LDiv.SchemaTable;
            }
        }
        static public string LChgTbl
        {
            get
            {
                return Teigi.ChangeList.SchemaTable;
            }
        }
        static public string LWrkTbl
        {
            get
            {
                return Teigi.WorkList.SchemaTable;
            }
        }
        static public string LTogTbl
        {
            get
            {
                return Teigi.DestinationList.SchemaTable;
            }
        }
        static public string LKouTbl
        {
            get
            {
                return Teigi.CourseList.SchemaTable;
            }
        }
        static public string LJikTbl
        {
            get
            {
                return Teigi.ScheduleList.SchemaTable;
            }
        }
        static public string LZaiTbl
        {
            get
            {
                return Teigi.StockList.SchemaTable;
            }
        }
        static public string LCalTbl
        {
            get
            {
                return Teigi.CalendarList.SchemaTable;
            }
        }
        static public string LBaiTbl
        {
            get
            {
                return Teigi.SaleList.SchemaTable;
            }
        }
        static public string LCstTbl
        {
            get
            {
                return Teigi.CustomerList.SchemaTable;
            }
        }

        static public string LRecTbl
        {
            get
            {
                // LRecTbl reads Teigi.LRec. The view side, VLReTbl, reads ReceiptListView.
                return Teigi.LRec.SchemaTable;
            }
        }

        static public string LRAcTbl
        {
            get
            {
                return Teigi.RActivityList.SchemaTable;
            }
        }

        static public string LSlpTbl
        {
            get
            {
                return Teigi.SlipList.SchemaTable;
            }
        }

        static public string LSAcTbl
        {
            get
            {
                return Teigi.SActivityList.SchemaTable;
            }
        }

        static public string LHikTbl
        {
            get
            {
                // LHikTbl reads WithdrawalList, and VHikTbl further down reads WithdrawalView.
                return Teigi.WithdrawalList.SchemaTable;
            }
        }

        static public string LHAcTbl
        {
            get
            {
                return Teigi.HActivityList.SchemaTable;
            }
        }

        static public string LPAcTbl
        {
            get
            {
                return Teigi.PActivityList.SchemaTable;
            }
        }
        static public string LPyATbl
        {
            get
            {
                return Teigi.PayAdvanceList.SchemaTable;
            }
        }
        static public string LNykTbl
        {
            get
            {
                return Teigi.IntakeList.SchemaTable;
            }
        }
        static public string LSkyTbl
        {
            get
            {
                return Teigi.SupplyList.SchemaTable;
            }
        }


        /// <summary>
        /// The V...Tbl getters from here to VSkyTbl pair with the V constants above. They read view
        /// members of Teigi, such as HeaderView.
        /// </summary>
        static public string VHedTbl
        {
            get
            {
                return Teigi.HeaderView.SchemaTable;
            }
        }
        static public string VItmTbl
        {
            get
            {
                return Teigi.ItemView.SchemaTable;
            }
        }
        static public string VTekTbl
        {
            get
            {
                return Teigi.RegularView.SchemaTable;
            }
        }
        static public string VSctTbl
        {
            get
            {
                return Teigi.SectionView.SchemaTable;
            }
        }
        static public string VManTbl
        {
            get
            {
                return Teigi.ManagerView.SchemaTable;
            }
        }
        static public string VPrtTbl
        {
            get
            {
                return Teigi.PartsView.SchemaTable;
            }
        }
        static public string VCurTbl
        {
            get
            {
                return Teigi.VCur.SchemaTable;
            }
        }
        static public string VTnkTbl
        {
            get
            {
                return Teigi.TankView.SchemaTable;
            }
        }
        static public string VBnkTbl
        {
            get
            {
                return Teigi.BunkerView.SchemaTable;
            }
        }
        static public string VDivTbl
        {
            get
            {
                return Teigi.VDiv.SchemaTable;
            }
        }
        static public string VChgTbl
        {
            get
            {
                return Teigi.ChangeView.SchemaTable;
            }
        }
        static public string VWrkTbl
        {
            get
            {
                return Teigi.WorkView.SchemaTable;
            }
        }
        static public string VKouTbl
        {
            get
            {
                return Teigi.CourseView.SchemaTable;
            }
        }
        static public string VJikTbl
        {
            get
            {
                return Teigi.ScheduleView.SchemaTable;
            }
        }
        static public string VCalTbl
        {
            get
            {
                return Teigi.CalendarView.SchemaTable;
            }
        }
        static public string VCstTbl
        {
            get
            {
                return Teigi.CustomerView.SchemaTable;
            }
        }
        static public string VBaiTbl
        {
            get
            {
                return Teigi.SaleView.SchemaTable;
            }
        }
        static public string VSlpTbl
        {
            get
            {
                return Teigi.SlipView.SchemaTable;
            }
        }

        static public string VSAcTbl
        {
            get
            {
                return Teigi.SActivityView.SchemaTable;
            }
        }

        static public string VHikTbl
        {
            get
            {
                return Teigi.WithdrawalView.SchemaTable;
            }
        }

        static public string VHAcTbl
        {
            get
            {
                return Teigi.HActivityView.SchemaTable;
            }
        }

        static public string VRAcTbl
        {
            get
            {
                return Teigi.RActivityView.SchemaTable;
            }
        }

        static public string VLReTbl
        {
            get
            {
                // VLReTbl reads Teigi.ReceiptListView, the counterpart of LRecTbl's LRec member.
                return Teigi.ReceiptListView.SchemaTable;
            }
        }
        static public string VPAcTbl
        {
            get
            {
                return Teigi.PActivityView.SchemaTable;
            }
        }
        static public string VZaiTbl
        {
            get
            {
                return Teigi.StockView.SchemaTable;
            }
        }
        static public string VPyATbl
        {
            get
            {
                return Teigi.PayAdvanceView.SchemaTable;
            }
        }
        static public string VNykTbl
        {
            get
            {
                return Teigi.IntakeView.SchemaTable;
            }
        }
        static public string VSkyTbl
        {
            get
            {
                return Teigi.SupplyView.SchemaTable;
            }
        }

        
        
        static public string TempTbl
        {
            get
            {
                // TempTbl is the only name built from connection information rather than from
                // Teigi. It passes "." as a separator argument, LedgerDb.Info.Schema and the
                // _TempTbl constant to Ui.BetweenAddStr, so it depends on LedgerDb having been set
                // up.
                return Ui.BetweenAddStr(".", LedgerDb.Info.Schema, _TempTbl);
            }
        }

        static public string UserTbl
        {
            get
            {
                // UserTbl reads Teigi.User.
                return Teigi.User.SchemaTable;
            }
        }
        static public string VDnpTbl
        {
            get
            {
                // VDnpTbl reads Teigi.VoucherView, VHtpTbl reads JudgmentView and VRceTbl reads
                // ReceiptView.
                return Teigi.VoucherView.SchemaTable;
            }
        }
        static public string VHtpTbl
        {
            get
            {
                return Teigi.JudgmentView.SchemaTable;
            }
        }
        static public string VRceTbl
        {
            get
            {
                return Teigi.ReceiptView.SchemaTable;
            }
        }
        static public string PackTbl
        {
            get
            {
                return Teigi.Pack.SchemaTable;
            }
        }
        static public string LPckTbl
        {
            get
            {
                return Teigi.PackageList.SchemaTable;
            }
        }
        static public string VPckTbl
        {
            get
            {
                return Teigi.PackageView.SchemaTable;
            }
        }



        static public string VhclTbl
        {
            get
            {
                return Teigi.Vehicle.SchemaTable;
            }
        }
        static public string LVhcTbl
        {
            get
            {
                return Teigi.VehicleList.SchemaTable;
            }
        }
        static public string VVhcTbl
        {
            get
            {
                return Teigi.VehicleView.SchemaTable;
            }
        }
        static public string AreaTbl
        {
            get
            {
                return Teigi.Area.SchemaTable;
            }
        }
        static public string LAreTbl
        {
            get
            {
                return Teigi.AreaList.SchemaTable;
            }
        }
        static public string VAreTbl
        {
            get
            {
                return Teigi.AreaView.SchemaTable;
            }
        }
        static public string HaisTbl
        {
            get
            {
                return Teigi.Hais.SchemaTable;
            }
        }
        static public string LHaiTbl
        {
            get
            {
                // LHaiTbl and VHaiTbl read DistributionList and DistributionView, while HaisTbl
                // reads Hais.
                return Teigi.DistributionList.SchemaTable;
            }
        }
        static public string VHaiTbl
        {
            get
            {
                return Teigi.DistributionView.SchemaTable;
            }
        }
        static public string LoadTbl
        {
            get
            {
                return Teigi.Load.SchemaTable;
            }
        }
        static public string LLoaTbl
        {
            get
            {
                return Teigi.LoadList.SchemaTable;
            }
        }
        static public string VLoaTbl
        {
            get
            {
                return Teigi.LoadView.SchemaTable;
            }
        }
        static public string VSncPTbl
        {
            get
            {
                return Teigi.SyncProductView.SchemaTable;
            }
        }
        static public string VSncJTbl
        {
            get
            {
                return Teigi.SyncJournalView.SchemaTable;
            }
        }
        static public string VZSuiTbl
        {
            get
            {
                // VZSuiTbl reads Teigi.EstimateView.
                return Teigi.EstimateView.SchemaTable;
            }
        }
        static public string VTehiTbl
        {
            get
            {
                return Teigi.VTehi.SchemaTable;
            }
        }
        static public string VNoriTbl
        {
            get
            {
                return Teigi.VNori.SchemaTable;
            }
        }
        static public string VCDwnTbl
        {
            get
            {
                return Teigi.CardDownloadView.SchemaTable;
            }
        }
        static public string VMBskTbl
        {
            get
            {
                return Teigi.MemberBaseView.SchemaTable;
            }
        }
        static public string VBdmrTbl
        {
            get
            {
                return Teigi.BudgetRecordView.SchemaTable;
            }
        }
        static public string VSsDkTbl
        {
            get
            {
                return Teigi.SubsidyView.SchemaTable;
            }
        }
        static public string SPrtTbl
        {
            get
            {
                return Teigi.SubParts.SchemaTable;
            }
        }
        static public string LSPrtTbl
        {
            get
            {
                // This property is spelled LSPrtTbl. Its constant is _LSPrTbl.
                return Teigi.SubPartsList.SchemaTable;
            }
        }
        static public string VSPrtTbl
        {
            get
            {
                return Teigi.SubPartsView.SchemaTable;
            }
        }
        static public string SrvcTbl
        {
            get
            {
                return Teigi.Service.SchemaTable;
            }
        }
        static public string LSrvTbl
        {
            get
            {
                return Teigi.ServiceList.SchemaTable;
            }
        }
        /// <summary>
        /// VSrvTbl reads Teigi.WorkStation.
        /// </summary>
        static public string VSrvTbl
        {
            get
            {
                return Teigi.WorkStation.SchemaTable;
            }
        }
        static public string RsrvTbl
        {
            get
            {
                return Teigi.Reserve.SchemaTable;
            }
        }
        static public string LRsvTbl
        {
            get
            {
                return Teigi.ReserveList.SchemaTable;
            }
        }
        static public string VRsvTbl
        {
            get
            {
                return Teigi.ReserveView.SchemaTable;
            }
        }
        static public string PayMTbl
        {
            get
            {
                return Teigi.PayM.SchemaTable;
            }
        }
        static public string PaySTbl
        {
            get
            {
                return Teigi.PayS.SchemaTable;
            }
        }
        static public string PayATbl
        {
            get
            {
                // PayMTbl, PaySTbl and PayATbl read members named PayM, PayS and PayA.
                return Teigi.PayA.SchemaTable;
            }
        }
        //******* JIHAN ****

        public AppStartup(int InstallMode = 0,string cfgpth="")
        {
            // ErrStr is computed before any try so that every later message can append it.
            // InstallMode selects the branches below: 1 passes the selected language to
            // Config.Load and saves it. 9 stops before any connection opens. 1 and 2, 3, 4 and
            // other values each show different messages when the schema check fails. 0 appends
            // ErrStr to an unexpected error. cfgpth goes straight to Config.Load.
            string ErrStr = MessageTranslator.TransMsg(31224);

            // IsConfigFileLoaded is declared outside both try blocks because the second block
            // reads the result of the load made in the first.
            bool IsConfigFileLoaded = false;

            // First step: wiring and config. An exception here shows a config error and returns.
            // Teigi is then never given its libraries, no connection opens and IsLoaded stays
            // false.
            try
            {
                // All four libraries share the one Network object, so a setting changed on Network
                // applies to every connection.
                ClientDb.Options = Network;
                LedgerDb.Options = Network;
                // This must happen before LateInit runs on the success path, so LedgerDb has its
                // cache by then.
                LedgerDb.Memory = MonitorLib;
                ReportDb.Options = Network;
                GeneralDb.Options = Network;

                string lang = null;

                // Only install mode 1 passes the selected language. Every other mode passes null
                // to Config.Load.
                if (InstallMode == 1)
                {
                    lang = MessageTranslator.SelectedLanguage;
                }

                // A missing or unreadable config makes Load return false rather than throw. The
                // false result is handled in the second step, which shows a message and returns.
                IsConfigFileLoaded = Config.Load(cfgpth, lang);

                // The selected language is saved into the config only when all three conditions
                // hold. For example, mode 1 with a loaded file and a language set sets
                // ServiceConfig.MyLanguage and calls Config.Save, while mode 0 never writes the
                // config here.
                if (IsConfigFileLoaded
                    && InstallMode == 1
                    && MessageTranslator.SelectedLanguage != null)
                {
                    ServiceConfig.MyLanguage = MessageTranslator.SelectedLanguage;
                    Config.Save();
                }


                // Pipeline is created fresh on each construction and then reached through
                // Network.PP as well as through this field.
                Pipeline = new ConfigManager();
                Network.PP = Pipeline;
                // Ui gets LedgerDb as Db, ClientDb as Calc and Network as Settings. Ui methods
                // used later, such as MakeAllDataLst, therefore work against these objects.
                Ui.Db = LedgerDb;
                NetworkBinding.DataSource = Network;
                Ui.Calc = ClientDb;
                Ui.Settings = Network;
                
                // Log is wired to Ui, GeneralDb and the static Teigi object here, before Teigi is
                // given its own libraries in the second step.
                Log.SetLibrary(Ui, GeneralDb,Teigi);
                // The connection type from Config.DataConn is copied to all four libraries,
                // including ReportDb, which is later opened on Config.MngeConn.
                GeneralDb.DBConnType = Config.DataConn.DBConnType;
                ReportDb.DBConnType = Config.DataConn.DBConnType;
                ClientDb.DBConnType = Config.DataConn.DBConnType;
                LedgerDb.DBConnType = Config.DataConn.DBConnType;
            }
            catch (Exception)
            {
                // The message lists three translated lines, the last followed by the config file
                // path, so the user can see which file was read.
                string m = "";
                m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(31225));
                m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(31226));
                m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(31227) + Config.ConfigFilePath);
                Ui.MsgBox(m, SystemIcons.Error);
                return;
            }

            // Second step: schema object, connections and readiness. Its errors are caught by the
            // two handlers at the end.
            try
            {

                // SetLibrary comes before newInstance, so Teigi already has Ui and Network when it
                // is given the four libraries.
                Teigi.SetLibrary(Ui, Network);
                Teigi.newInstance(LedgerDb, ClientDb, ReportDb, GeneralDb);

                // Cont.IsCreated is cleared before any connection opens, so the readiness check
                // below does not see a true value left from an earlier run.
                Teigi.Cont.IsCreated = false;

                // Mode 9 stops once the schema object is set up. No connection is opened, IsLoaded
                // stays false and the transaction bag and counters are not created.
                if (InstallMode == 9)
                {
                    return;
                }


                // A connection is opened only when the config loaded. GeneralDb is opened first,
                // on Config.DataConn.
                if (IsConfigFileLoaded)
                {
                    GeneralDb.SetOpenConnection(Config.DataConn, AppGlobals.HowConnect,true);
                }
                else
                {

                    // Without a config, mode 1 gets an information message. Every other mode gets
                    // an error that ends with ErrStr. Either way the constructor returns with
                    // nothing connected.
                    if (InstallMode == 1)
                    {
                        string m = "";
                        m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(31228));
                        m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(31229));
                        Ui.MsgBox(m, SystemIcons.Information);
                    }
                    else
                    {
                        Ui.MsgBox(MessageTranslator.TransMsg(31230) + "\r\n" + ErrStr, SystemIcons.Error);
                    }

                    return;
                }

                // Each library gets Teigi as its teigi only after its connection has been opened.
                GeneralDb.teigi = Teigi;

                //*********** メンテナンスデータベース接続追加 **********
                try
                {
                    // ReportDb alone uses Config.MngeConn, inside its own try. A failure here is
                    // reported with the exception text and clears Network.IsReadyMnge, but the
                    // remaining connections still open.
                    ReportDb.SetOpenConnection(Config.MngeConn, AppGlobals.HowConnect,true);
                    ReportDb.teigi = Teigi;
                    Network.IsReadyMnge = true;
                }
                catch (Exception ex)
                {
                    Network.IsReadyMnge = false;
                    Ui.MsgBox(MessageTranslator.TransMsg(29148) + "\r\n" + ex.Message, SystemIcons.Error);
                }
                //*********** メンテナンスデータベース接続追加 **********

                ClientDb.SetOpenConnection(Config.DataConn, AppGlobals.HowConnect, true);
                // ClientDb is opened on the same Config.DataConn as GeneralDb and LedgerDb.
                ClientDb.teigi = Teigi;

                // LedgerDb is opened last of the four.
                LedgerDb.SetOpenConnection(Config.DataConn, AppGlobals.HowConnect, true);
                LedgerDb.teigi = Teigi;
                // SetTblSet runs after all four connections have been tried, so it sees their
                // final state.
                AppGlobals.SetTblSet();
                // The connection type is recorded only after LedgerDb has been opened.
                OrgDBConnType = LedgerDb.DBConnType;
                // Both calls run before the readiness check, so the IsCreated flags it reads are
                // the values left after these calls.
                Teigi.Cont.ClearIsCreated();
                Teigi.SetTableOfFields();
             
                // The service tool needs both Teigi.Mnge and Teigi.Cont created, while any other
                // program needs only Teigi.Cont. For example, the service tool with Cont created
                // but Mnge not goes to the not-ready branch.
                if ((AppGlobals.Iam == AppGlobals.cServiceTool && Teigi.Mnge.IsCreated && Teigi.Cont.IsCreated)
                || (AppGlobals.Iam != AppGlobals.cServiceTool && Teigi.Cont.IsCreated))
                {

                    // Even with Cont created, Network.IsReady is set only when Cont.UserID is also
                    // created. Otherwise the message, with Network.Version inserted between two
                    // translated parts, goes to Err.Exit.
                    if (Teigi.Cont.UserID.IsCreated)
                    {
                        Network.IsReady = true;
                    }
                    else
                    {
                        string m = "";
                        m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(31231));
                        m = TextExtensions.AddLine(m, MessageTranslator.TransMsg(35828) + Network.Version + MessageTranslator.TransMsg(35437));
                        Err.Exit(m);
                    }
                    
                }
                else
                { 
                    // Not-ready path: IsReady is set false, and the message depends on
                    // InstallMode.
                    Network.IsReady = false;

                    // Modes 1 and 2 show their message only when HowConnect is null-like by
                    // TextExtensions.isNull or equals "First". In any other connect state they
                    // stay silent.
                    if (TextExtensions.In(InstallMode, new int[] { 1, 2 }))
                    {

                        if (TextExtensions.isNull(AppGlobals.HowConnect) || AppGlobals.HowConnect == "First")
                        {
                            Ui.MsgBox(MessageTranslator.TransMsg(31233), SystemIcons.Information);
                        }
                    }
                    else if (InstallMode == 3)
                    {
                        // Mode 3 shows four translated lines as information rather than as an
                        // error.
                        Ui.MsgBox(MessageTranslator.TransMsg(31237) + "\r\n" + MessageTranslator.TransMsg(31234) + "\r\n" + MessageTranslator.TransMsg(39638) + "\r\n" + MessageTranslator.TransMsg(39639), SystemIcons.Information);  
                    }
                    else if (InstallMode == 4)
                    {
                        //ここはメンテナンスDBが見つからない場合
                    }
                    else
                    {
                        // Modes other than 1 to 4 get an error message ending with ErrStr.
                        Ui.MsgBox(MessageTranslator.TransMsg(31237) + "\r\n" + ErrStr, SystemIcons.Error);
                    }

                    // The data list, transaction bag and counters are still created on this path,
                    // so callers can use them. IsLoaded stays false and LateInit is skipped.
                    Ui.AllDataList = Ui.MakeAllDataLst();
                    Transactions = new TransactionBag();
                    Counter = new ProgressCounterForm();
                    CounterForMemoryLib = new ProgressCounterForm();
                    CounterForETranRead = new ProgressCounterForm();

                    return;
                }

                // LateInit runs only on the ready path, after all connections and the schema
                // setup, and before IsLoaded is set.
                LedgerDb.LateInit();


                // IsLoaded becomes true only here. Every early return, the not-ready path and both
                // exception handlers leave it false.
                IsLoaded = true;
                Ui.AllDataList = Ui.MakeAllDataLst();
                Transactions = new TransactionBag();
                Counter = new ProgressCounterForm();
                CounterForMemoryLib = new ProgressCounterForm();
                CounterForETranRead = new ProgressCounterForm();

                // For the "Tx" program, HowConnect is cleared only after all connections are open.
                // The value used to open them is unchanged, and later readers see an empty string.
                if (AppGlobals.Iam == "Tx")
                {
                    AppGlobals.HowConnect = "";
                }

            }
            catch (System.TypeInitializationException tiex)
            {
                // This handler must come before the general one, because C# rejects a catch clause
                // that follows one catching Exception. It shows the inner message between
                // translated lines and does not clear Err.ErrList.
                Ui.MsgBox(MessageTranslator.TransMsg(31238) + "\r\n" + MessageTranslator.TransMsg(17642) + "\r\n" + tiex.Message + "\r\n\r\n" + MessageTranslator.TransMsg(31239), SystemIcons.Error);
            }
            catch (Exception ex)
            {
                // A DbOperationException supplies its TMessage. Any other exception supplies its
                // Message.
                string m = "";
                if (ex is DbOperationException)
                {
                    m = TextExtensions.AddLine(m, ((DbOperationException)ex).TMessage);
                }
                else
                {
                    m = TextExtensions.AddLine(m, ex.Message);
                }
                // Only install mode 0 appends ErrStr to the message.
                if (InstallMode == 0)
                {
                    m = TextExtensions.AddLine(m, ErrStr);
                }
                Ui.MsgBox(m, SystemIcons.Error);
                // Err.ErrList is cleared after the message is shown, so errors gathered during the
                // failed startup are not carried forward.
                Err.ErrList.Clear();
                return;
            }
        }
    }

}

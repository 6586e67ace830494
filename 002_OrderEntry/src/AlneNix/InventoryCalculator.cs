/*
 * InventoryCalculator answers per-item questions (Bumo, Hokan, Vendor, lot sizes, flags, units)
 * and runs small aggregate queries over order and stock tables. Most lookups go through GetItemRc,
 * which checks the item memory in MemoryCache first and otherwise queries the head and item
 * tables, adding what it reads to that memory. Many getters write into the shared itemMemory
 * field, so it holds whichever record was looked up last and each call overwrites it. Read any
 * result before making another lookup. LateInit must run once the connection is open, because it
 * creates the DataRowEditor that GetStrIntField and GetHikiBumoHokan use.
 */
namespace AlneNix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class InventoryCalculator : SqlBuilder
    {
        /// <summary>
        /// Stays null until LateInit runs with an open connection, so GetStrIntField, GetSeibanEda,
        /// GetPOrderPEda and GetHikiBumoHokan must be called only after that.
        /// </summary>
        private DataRowEditor sqlReader;
        /// <summary>
        /// Backing store for IDTbls, filled on first read and keyed by table name. SortedList keeps
        /// the entries in key order.
        /// </summary>
        private SortedList<string, string> SqlCache = new SortedList<string, string>();
        public TItemMemoryRc HyoujiItemD;
        public TSectRc HyoujiBumoD;
        public TCustRc HyoujiCustD;
        public TCurrRc HyoujiCurrD;
        public ATrnBusiness ATrnData;
        /// <summary>
        /// A second calculator that LateInit builds through the name constructor and opens on
        /// AppStartup.Config.DataConn. ATrnData runs its queries through this instance.
        /// </summary>
        public InventoryCalculator LLWriteTrn;
        /// <summary>
        /// Shared scratch record. Most getters pass it by ref to GetItemRc or as an out argument to
        /// the memory lookups, so its contents change on every call.
        /// </summary>
        private TItemMemoryRc itemMemory;
        private TSectRc sectRc;
        private TCustRc currentCustomerRc;
        private TWorkRc workRc;
        private ItemTable itemReader;
        private SectionTable sectQuery;
        private SeikTable dataContext;
        private CustomerTable custQuery;
        private WorkTable lspReader;
        private CurrBusiness currQuery;
        private ChngTable chngQuery;
        private PackTable ldbReader;
        private VehicleDataAccess mdiReader;
        /// <summary>モデル格納クラス</summary>
        public MemoryCache Memory = AppStartup.MonitorLib;

        /// <summary>
        /// コンストラクタです（数値コード局地用）。
        /// </summary>
        /// <paramref name="dbInfo">RDBに接続するための情報。</paramref>
        public InventoryCalculator
            (DbConnectionSettings dbInfo)
            : base(dbInfo)
        {
            // Init has an empty body, so this constructor only sets up the base SqlBuilder with
            // the connection settings.
            this.Init();
        }

        /// <summary>
        /// Called by both constructors and sets nothing, so neither constructor initialises any
        /// field here.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// IDテーブルの基本情報のリスト
        /// </summary>
        public SortedList<string, string> IDTbls
        {
            get
            {
                // The list is filled only when it is empty, so every later read returns the same
                // instance, including any changes a caller made to it. SortedList.Add throws on a
                // duplicate key, so all twenty AppStartup table names must be distinct. Many
                // tables share the same ID column name "LID", and that is allowed because only
                // keys must be unique.
                if (SqlCache.Count == 0)
                {
                    SqlCache.Add(AppStartup.HikiTbl, "HID");
                    SqlCache.Add(AppStartup.HActTbl, "AID");
                    SqlCache.Add(AppStartup.TankTbl, "TID");
                    SqlCache.Add(AppStartup.BaikTbl, "BID");
                    SqlCache.Add(AppStartup.KanpTbl, "MID");
                    SqlCache.Add(AppStartup.JrnlTbl, "JID");
                    SqlCache.Add(AppStartup.LPAcTbl, "LID");
                    SqlCache.Add(AppStartup.LRecTbl, "LID");
                    SqlCache.Add(AppStartup.LRAcTbl, "LID");
                    SqlCache.Add(AppStartup.LSlpTbl, "LID");
                    SqlCache.Add(AppStartup.LSAcTbl, "LID");
                    SqlCache.Add(AppStartup.LHikTbl, "LID");
                    SqlCache.Add(AppStartup.LHAcTbl, "LID");
                    SqlCache.Add(AppStartup.ATrnTbl, "ZID");
                    SqlCache.Add(AppStartup.AActTbl, "ZID");
                    SqlCache.Add(AppStartup.DenpTbl, "DID");
                    SqlCache.Add(AppStartup.GnkLTbl, "LID");
                    SqlCache.Add(AppStartup.TogoTbl, "CID");
                    SqlCache.Add(AppStartup.LTogTbl, "LID");
                    SqlCache.Add(AppStartup.TmplTbl, "CID");
                }
                // The live list is returned, not a copy, so callers share it with every other
                // reader of IDTbls.
                return SqlCache;
            }
        }

        /// <summary>
        /// Dispのデータベースへ接続した後に実行。
        /// </summary>
        public void LateInit()
        {
            // Does nothing while the base connection is closed. The null checks mean a repeated
            // call creates each helper only once.
            if (base.IsOpened)
            {
                if (this.sqlReader == null)
                {
                    this.sqlReader = new DataRowEditor(this);
                }
                // The transaction helper is built only when ATrnData is still unset and the AAct
                // definition reports IsCreated, so a later call can still build it once that
                // definition exists.
                if ((this.ATrnData == null) && AppStartup.Teigi.AAct.IsCreated)
                {
                    // The name constructor does not connect, so SetOpenConnection must follow
                    // before ATrnBusiness receives this instance.
                    this.LLWriteTrn = new InventoryCalculator("LLWriteTrn");
                    this.LLWriteTrn.SetOpenConnection(AppStartup.Config.DataConn, "", false);
                    this.ATrnData = new ATrnBusiness(this.LLWriteTrn);
                    this.ATrnData.GetNoData();
                }
            }
        }

        /// <summary>
        /// コンストラクタです（DL用）。
        /// </summary>
        /// <paramref name="_Name">名前。</paramref>
        public InventoryCalculator
            (string _Name)
            : base(_Name)
        {
            this.Init();
        }

        /// <summary>
        /// 棚番をファイル検索　Mode 0･･･在庫中のみ 
        /// </summary>
        public bool FindZaik(string dCode, string dHokan, int Mode)
        {
            // Both the code and the Hokan are required. Either one being null sends a message to
            // AppStartup.Err.Exit.
            if (TextExtensions.isNull(dCode) || TextExtensions.isNull(dHokan))
            {
                AppStartup.Err.Exit("FindZaik de Code mo Hokan mo null");
            }

            string SQLadd = "";
            // Mode 0 limits the count to JYOGAI=0 rows and Mode 1 to JYOGAI=1 rows. Any other Mode
            // adds no filter and counts every row for the code and Hokan.
            switch (Mode)
            {
                case 0:
                    SQLadd = " and JYOGAI=0";
                    break;
                case 1:
                    SQLadd = " and JYOGAI=1";
                    break;
            }

            // True when at least one matching row exists. Both values go through QuoteValue before
            // they are placed in the SQL text.
            return (GetInt("select count(*) from " + AppStartup.ZaikTbl + " Where CODE=" + this.QuoteValue(dCode) + " and HOKAN=" + this.QuoteValue(dHokan) + SQLadd) > 0);
        }

        /// <summary>
        /// データベース各表の選択変数の初期化
        /// </summary>
        public void InitializeFldDefVal()
        {
            // Copies the Maxb option into AppGlobals and then clears CheckedUserFields on each
            // table definition in AppStartup.Teigi.Tables.
            AppGlobals.Maxb = Options.Maxb;
            foreach (TxTable info in AppStartup.Teigi.Tables)
            {
                info.CheckedUserFields = false;
            }
        }

        /// <summary>
        /// 入力画面やデータベースの職場名称を職場の別名に変更
        /// </summary>
        public void DesNameHenkan(string tbl = "")
        {
            // Two delegates over this instance's methods, so each call below is
            // UpdateLikePrefix(table, column, label, key) or LockWorkRecord(table, column).
            Action<string, string, string, string> d = new Action<string, string, string, string>(this.UpdateLikePrefix);
            Action<string, string> d2 = new Action<string, string>(this.LockWorkRecord);
            // An empty tbl runs every block below. A specific table name runs only its own block;
            // for example, DesNameHenkan(AppStartup.CustTbl) makes just the three customer calls.
            // For the section table, LockWorkRecord runs before its six UpdateLikePrefix calls.
            if (tbl.In("", AppStartup.SectTbl))
            {
                d2(AppStartup.SectTbl, "DESNAME");
                d(AppStartup.SectTbl, "DESNAME", MessageTitle, "SLIP");
                d(AppStartup.SectTbl, "DESNAME", MessageLabelL, "WORK");
                d(AppStartup.SectTbl, "DESNAME", MessageLabelM, "GAIC");
                d(AppStartup.SectTbl, "DESNAME", MessageLabelN, "CONS");
                d(AppStartup.SectTbl, "DESNAME", LockPrefix, "WORK");
                d(AppStartup.SectTbl, "DESNAMEGENP", MessageLabelP, "GENP");
            }
            if (tbl.In("", AppStartup.ItemTbl))
            {
                // The item, work and game tables all use MessageLabelQ with key "KENS", differing
                // only in table and column.
                d(AppStartup.ItemTbl, "KDESNAME", MessageLabelQ, "KENS");
            }
            if (tbl.In("", AppStartup.WorkTbl))
            {
                d(AppStartup.WorkTbl, "KDESNAME", MessageLabelQ, "KENS");
            }
            if (tbl.In("", AppStartup.GameTbl))
            {
                d(AppStartup.GameTbl, "DESNAME", MessageLabelQ, "KENS");
            }
            if (tbl.In("", AppStartup.CustTbl))
            {
                d(AppStartup.CustTbl, "DESNAME", MessageLabelR, "NOUH");
                d(AppStartup.CustTbl, "DESNAMEGENP", MessageLabelP, "GENP");
                d(AppStartup.CustTbl, "DESNAMESKYU", MessageLabelS, "SKYU");
            }
            if (tbl.In("", AppStartup.SkyuTbl))
            {
                d(AppStartup.SkyuTbl, "DESNAMESKYU", MessageLabelS, "SKYU");
            }
        }

        /// <summary>
        /// 職場の別名から指図番号・・を取得
        /// </summary>
        /// <param name="DesName"> 別名</param>
        /// <param name="DoFukusuu">使用職場</param>
        /// <returns></returns>
        public string GetNewPOrder(string DesName, int DoFukusuu)
        {
            // Chooses the counter set from the DesName: SLIP, WORK, GAIC and CONS each have their
            // own. The head, length and counters come from Options, AppStartup.Pipeline and
            // AppGlobals. The AppGlobals length and last-number fields are passed by ref, so
            // SetOrder can advance the global counters.
            string T;
            if (SqlBuilder.Util.IsEqDesName(DesName, "SLIP"))
            {
                T = SqlBuilder.Util.SetOrder(Options.HeadOrderSlip, Options.LengthOrder, ref AppGlobals.LengthNumSlip, AppStartup.Pipeline.LastNumOrderSlip, ref AppGlobals.LastNumOrderSlip, Options.MultiSetPOrder);
            }
            else if (SqlBuilder.Util.IsEqDesName(DesName, "WORK"))
            {
                T = SqlBuilder.Util.SetOrder(Options.HeadOrderWork, Options.LengthOrder, ref AppGlobals.LengthNumWork, AppStartup.Pipeline.LastNumOrderWork, ref AppGlobals.LastNumOrderWork, Options.MultiSetPOrder);
            }
            else if (SqlBuilder.Util.IsEqDesName(DesName, "GAIC"))
            {
                T = SqlBuilder.Util.SetOrder(Options.HeadOrderGaic, Options.LengthOrder, ref AppGlobals.LengthNumGaic, AppStartup.Pipeline.LastNumOrderGaic, ref AppGlobals.LastNumOrderGaic, Options.MultiSetPOrder);
            }
            else if (SqlBuilder.Util.IsEqDesName(DesName, "CONS"))
            {
                T = SqlBuilder.Util.SetOrder(Options.HeadOrderCons, Options.LengthOrder, ref AppGlobals.LengthNumCons, AppStartup.Pipeline.LastNumOrderCons, ref AppGlobals.LastNumOrderCons, Options.MultiSetPOrder);
            }
            else if (DoFukusuu.In(AppGlobals.SikyuuSet))
            {
                T = SqlBuilder.Util.SetOrder(Options.HeadOrderCons, Options.LengthOrder, ref AppGlobals.LengthNumCons, AppStartup.Pipeline.LastNumOrderCons, ref AppGlobals.LastNumOrderCons, Options.MultiSetPOrder);
            }
            else
            {
                // For any other combination, the DesName is logged with message 45405 and the SLIP
                // counters are used anyway, so a number is still returned.
                AppStartup.Err.Log(MessageTranslator.TransMsg(45405) + DesName);
                T = SqlBuilder.Util.SetOrder(Options.HeadOrderSlip, Options.LengthOrder, ref AppGlobals.LengthNumSlip, AppStartup.Pipeline.LastNumOrderSlip, ref AppGlobals.LastNumOrderSlip, Options.MultiSetPOrder);
            }
            return T;
        }

        /// <summary>
        /// 使用職場フラグと母部門から所属の別名を取得
        /// </summary>
        /// <param name="Code">品番</param>
        /// <param name="OyaBumo">母部門</param>
        /// <param name="DoFukusuu">使用職場(品番の登録されている使用職場の使用用)</param>
        /// <returns></returns>
        public string GetNextBumo(string Code, string OyaBumo, int? DoFukusuu = null)
        {
            string s2;
            int val;
            // When no DoFukusuu is passed, the item's DoMultiple is read through GetDoFukusuu,
            // which also overwrites itemMemory.
            if (!DoFukusuu.HasValue)
            {
                val = this.GetDoFukusuu(Code);
            }
            else
            {
                val = DoFukusuu.Value;
            }
            // A value in NextBumoSet returns the given OyaBumo unchanged; any other value returns
            // AppGlobals.NotNextBumo. For example, GetNextBumo(code, "P1", v) with v in
            // NextBumoSet gives "P1".
            if (val.In(AppGlobals.NextBumoSet))
            {
                s2 = OyaBumo;
            }
            else
            {
                s2 = AppGlobals.NotNextBumo;
            }
            return s2;
        }

        /// <summary>
        /// 所属を取得(所属未使用(オーダー指図)は品番ファイルの母所属優先)。
        /// </summary>
        /// <param name="dCode">品番</param>
        /// <param name="dDoFukusuu">使用職場</param>
        /// <param name="OyaBumo">母部門</param>
        /// <returns></returns>
        public string GetHikiBumo(string dCode, int dDoFukusuu, string OyaBumo)
        {
            // Starts from Options.DefaultBumo. That default is returned when no branch below
            // supplies a non-null Bumo.
            string s = Options.DefaultBumo;
            TItemMemoryRc rc;
            rc = new TItemMemoryRc();
            // Reads the item's main record, the one with an empty Bumo, into a local so that the
            // memory lookup below can overwrite itemMemory without losing MainBumo.
            this.GetItemRc(dCode, "", ref rc, "", true);
            // When DoFukusuu is in NextBumoSet and memory holds a record for (code, OyaBumo), only
            // that record is used. If its Bumo is empty, the result stays DefaultBumo rather than
            // falling back to MainBumo.
            if (dDoFukusuu.In(AppGlobals.NextBumoSet) && AppStartup.MonitorLib.ItemMemory.GetFromOyaBumoItemMemory(dCode, OyaBumo, out this.itemMemory))
            {
                if (TextExtensions.isNotNull(this.itemMemory.Bumo))
                {
                    s = this.itemMemory.Bumo;
                }
            }
            else if (TextExtensions.isNotNull(rc.MainBumo))
            {
                s = rc.MainBumo;
            }
            return s;
        }

        /// <summary>
        /// 品番の主所属(複数引きは主所属)を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public string GetMainBumo(string Code)
        {
            // An empty Bumo makes GetItemRc return the record whose Bumo equals MainBumo. If the
            // code is not found, the record is cleared and whatever Clear leaves is returned,
            // because MotoTable is empty and no exit is raised.
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.MainBumo;
        }

        /// <summary>
        /// 品番の取引先を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public string GetMainBumoVendor(string Code)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.Vendor;
        }

        /// <summary>
        /// 品番の品目を取得(×のみ使用の予定。指図支給は在庫したは使っている)。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        /// <paramref name="Bumo">所属（複数引き不可）。</paramref>
        public int GetHimoku(string Code, string Bumo)
        {
            // With a Bumo given, GetItemRc looks up that exact (code, Bumo) record. A miss clears
            // itemMemory, so the value returned is the cleared one.
            GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.Himoku;
        }

        /// <summary>
        /// 品番の親区を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public int GetOyak(string Code)
        {
            // A null code returns the fixed value 9999 without any lookup.
            if (TextExtensions.isNull(Code))
            {
                return 9999;
            }
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.ParentFlag;
        }

        /// <summary>
        /// 品番の名称を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public string GetName(string Code)
        {
            // A null code returns an empty name without touching memory or the database.
            if (TextExtensions.isNull(Code))
            {
                return "";
            }
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.Name;
        }

        /// <summary>
        /// 品番の在庫管理を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public int GetNoKanri(string Code)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.NoKanri;
        }

        /// <summary>
        /// 品番の不良率を取得(所属(複数引き部門も可)＊不良)。
        /// </summary>
        /// <paramref name="Code">品番。</paramref> 
        /// <paramref name="Bumo">所属（複数引き不可）。</paramref>
        public decimal GetFuryou(string Code, string Bumo)
        {
            GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.Furyou;
        }

        /// <summary>
        /// 品番のｾﾝﾀｰ別引数を取得(こちら使う)。
        /// </summary>
        /// <paramref name="Code">品番。</paramref> 
        /// <paramref name="Bumo">所属。</paramref>
        public decimal GetLotS(string Code, string Bumo)
        {
            this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.LotSize;
        }

        /// <summary>
        /// 品番のセンター別円単位を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref> 
        /// <paramref name="Bumo">所属（複数引き不可）。</paramref>
        public int GetLotH(string Code, string Bumo)
        {
            this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.LotCount;
        }

        /// <summary>
        /// 品番引数(コストテーブルの引数)取得。
        /// </summary>
        public decimal GetHikiLotS(string Code, string Bumo = "")
        {
            this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.HikiLotS;
        }

        /// <summary>
        /// 品番の使用職場を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public int GetDoFukusuu(string Code)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.DoMultiple;
        }

        /// <summary>
        /// 受注の第二製番を取得
        /// </summary>
        public int GetDoSeibanRece(string SOrder, int SEda, string Code)
        {
            // GetIntEx can return a non-int value, so the pattern match uses the DOSEIBAN stored
            // on the order row only when one is actually read. Otherwise it falls back to the
            // item's own DoSeiban.
            if (GetIntEx("select DOSEIBAN from " + AppStartup.ReceTbl + " where " + MakeSOrderEStr(SOrder, SEda, "")) is int r)
            {
                return r;
            }
            else
            {
                return GetDoSeiban(Code);

            }
        }

        /// <summary>
        /// 品番の第二製番を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public int GetDoSeiban(string Code)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.DoSeiban;
        }

        /// <summary>
        /// 品番の工程計算を取得
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public int GetKoteiM(string Code, string Bumo)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.FixedPeriod;
        }

        /// <summary>
        /// 品番の分離先を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public string GetBunr(string Code, string Bumo)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            return this.itemMemory.Bunr;
        }

        /// <summary>
        /// 消し込みに使う品番、所属の最上段の累計単価を取得。
        /// </summary>
        public decimal GetSTumiPrice(string Code, string Bumo, int Dofukusuu)
        {
            // The STUMIPRICE column is read only when the NaibuTou option is on; otherwise the
            // price is always zero.
            if (AppStartup.Opt.NaibuTou)
            {
                return GetDcm("select STUMIPRICE from " + AppStartup.ItemTbl + " where CODE=" + this.QuoteValue(Code) + " and BUMO=" + this.QuoteValue(Bumo));
            }
            else
            {
                return (0.0m);
            }
        }

        /// <summary>
        /// 品番、所属の引数を取得。
        /// </summary>
        public decimal GetHikiLotsFloat(string Code, string Bumo, out bool dDoSeibanbol)
        {
            // Defaults to false before the switch reads the main record.
            dDoSeibanbol = false;
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            // DoSeiban 0 or 3 gives false. Every other value, including 1, 2, 4 and any unlisted
            // value such as 5, gives true.
            switch (this.itemMemory.DoSeiban)
            {
                case 0:
                case 3:
                    {
                        dDoSeibanbol = false;
                        break;
                    }
                case 1:
                case 2:
                case 4:
                    {
                        dDoSeibanbol = true;
                        break;
                    }
                default:
                    {
                        dDoSeibanbol = true;
                        break;
                    }
            }
            // The returned lot value comes from the main record, the one with an empty Bumo.
            return this.itemMemory.HikiLotS;
        }

        /// <summary>
        /// 部門と品番の使用による製番管理、職場数の出力。
        /// </summary>
        public void GetSeibanFukusuu(string Code, out int dDoSeiban, out int dDoFukusuu)
        {
            // Both outputs come from the same main-record read, so they are consistent with each
            // other.
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            dDoSeiban = this.itemMemory.DoSeiban;
            dDoFukusuu = this.itemMemory.DoMultiple;
        }

        /// <summary>
        /// 部門と品番の使用による名称等の出力。
        /// </summary>
        public void GetNameSectForDku(string Code, out string Name, out string Sect)
        {
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            Name = this.itemMemory.Name;
            // A DoMultiple in SikyuuSet always reports the record's Bumo. Otherwise the Vendor is
            // preferred when isNotNullBumo accepts it, with Bumo as the fallback.
            if (this.itemMemory.DoMultiple.In(AppGlobals.SikyuuSet))
            {
                Sect = this.itemMemory.Bumo;
            }
            else
            {
                if (TextExtensions.isNotNullBumo(this.itemMemory.Vendor))
                {
                    Sect = this.itemMemory.Vendor;
                }
                else
                {
                    Sect = this.itemMemory.Bumo;
                }
            }
        }

        /// <summary>
        /// 引きレベル高さを取得。
        /// </summary>
        public int GetFixLevel(string Code, string Bumo)
        {
            this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.FixLevel;
        }

        /// <summary>
        /// 部門の日割計数値を取得。
        /// </summary>
        public decimal GetDKaku(string Code, string Bumo)
        {
            this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.DRate;
        }

        /// <summary>
        /// 部門の歩留率を取得。
        /// </summary>
        public int GetSeibHku(string Code, string Bumo)
        {
            this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
            return this.itemMemory.SerialBlockCount;
        }

        /// <summary>
        /// 引数用SQLから文字列と数値を取得する
        /// </summary>
        public void GetStrIntField(string SQLStr, string SerchStrField, string SerchIntField, out string StrVal, out int IntVal)
        {
            // These defaults are what callers get when the query returns no row. Only the first
            // row's fields are read.
            StrVal = "";
            IntVal = 0;
            if (this.sqlReader.GetSQL(SQLStr, false, null))
            {
                StrVal = this.sqlReader.GetStr(SerchStrField);
                IntVal = this.sqlReader.GetInt(SerchIntField);
            }
        }

        /// <summary>
        /// 供給工程での繰上げ日数
        /// </summary>
        public int GetKuriageItem(string dCode, string dBumo)
        {
            this.GetItemRc(dCode, dBumo, ref this.itemMemory, "", true);
            return this.itemMemory.Kuriage;
        }

        /// <summary>
        /// 供給工程での控除日数を取得
        /// </summary>
        public int GetHikikuItem(string dCode, string dBumo)
        {
            this.GetItemRc(dCode, dBumo, ref this.itemMemory, "", true);
            return this.itemMemory.HikiKu;
        }

        /// <summary>
        /// 管理単価の算出ロジック番号
        /// </summary>
        public string GetJCodeItem(string dCode, string dBumo)
        {
            this.GetItemRc(dCode, dBumo, ref this.itemMemory, "", true);
            return this.itemMemory.JCode;
        }

        /// <summary>
        /// 品番・所属の在庫棚番を取得
        /// </summary>
        public string GetHokanItem(string dCode, string dBumo)
        {
            this.GetItemRc(dCode, dBumo, ref this.itemMemory, "", true);
            return this.itemMemory.Hokan;
        }

        public bool IsNoPrintVendor(string vendor, string bumo, int dofukusuu)
        {
            // The option is split on commas with no trimming, so an entry written as "A, B" yields
            // " B", which will not match "B".
            string[] array = Options.NoPrintDesName.Split(',');
            string dName = GetDesName(vendor);
            // For dofukusuu 5 the DesName is taken from the bumo instead of the vendor. The vendor
            // lookup above has already run and its result is discarded.
            if (dofukusuu == 5)
            {
                dName = GetDesName(bumo);
            }
            if (array.Contains(dName))
                return true;
            return false;
        }

        /// <summary>
        /// 注文先または引渡し元部門を取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        public string GetSect(string Code)
        {
            // The DefaultBumo start value is always replaced: by Vendor when isNotNullBumo accepts
            // it, otherwise by Bumo, even when Bumo is empty.
            string s2 = Options.DefaultBumo;
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            if (TextExtensions.isNotNullBumo(this.itemMemory.Vendor))
            {
                s2 = this.itemMemory.Vendor;
            }
            else
            {
                s2 = this.itemMemory.Bumo;
            }
            return s2;
        }

        /// <summary>
        /// 次所属から所属をメモリ優先で取得。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        /// <paramref name="Next">次所属。</paramref>
        public string GetBumoNext(string Code, string Next)
        {
            string s2 = Options.DefaultBumo;
            TItemMemoryRc rc;
            rc = new TItemMemoryRc();
            // The main record is kept in a local because the memory lookup below writes into
            // itemMemory.
            this.GetItemRc(Code, "", ref rc, "", true);
            // Memory is checked for (code, Next) whatever the item's DoMultiple is. A hit returns
            // that record's Bumo even when it is empty.
            if (AppStartup.MonitorLib.ItemMemory.GetFromOyaBumoItemMemory(Code, Next, out this.itemMemory))
            {
                return this.itemMemory.Bumo;
            }
            else if (TextExtensions.isNotNull(rc.MainBumo))
            {
                s2 = rc.MainBumo;
            }
            return s2;
        }

        /// <summary>
        /// 取引先のCURREの取得。
        /// </summary>
        public string GetCustCurre(string Cust)
        {
            // Fills the shared currentCustomerRc, so GetCustName and this method overwrite each
            // other's record.
            this.GetCustRc(Cust, ref this.currentCustomerRc, true, true);
            return this.currentCustomerRc.Curre;
        }

        /// <summary>
        /// 取引先の名称を取得。
        /// </summary>
        public string GetCustName(string Cust)
        {
            // A null customer, the literal "ALL" or AppGlobals.cDefBumo returns an empty name
            // without a lookup.
            if (TextExtensions.isNull(Cust) || (Cust == "ALL") || (Cust == AppGlobals.cDefBumo))
            {
                return "";
            }
            this.GetCustRc(Cust, ref this.currentCustomerRc, true, true);
            return this.currentCustomerRc.CName;
        }

        /// <summary>
        /// 取引先品番の取得(ファイルが無い場合はスルー)。
        /// </summary>
        public string GetCCode(string dCode, string dCust)
        {
            return GetStr("select CCODE from " + AppStartup.BaikTbl + " where CODE=" + this.QuoteValue(dCode) + " and CUST=" + this.QuoteValue(dCust));
        }

        /// <summary>
        /// 代表品番を取得	
        /// </summary>
        public string GetCodeFromVCode(string dVCode, string dVendor)
        {
            // The Tank table maps a vendor's VCODE to the item CODE. When no row is found, the
            // vendor code itself is returned.
            string s2 = GetStr("select CODE from " + AppStartup.TankTbl + " where VCODE=" + this.QuoteValue(dVCode) + " and VENDOR=" + this.QuoteValue(dVendor));
            if (TextExtensions.isNull(s2))
            {
                s2 = dVCode;
            }
            return s2;
        }

        /// <summary>
        /// 所属と在庫場所を取得。
        /// </summary>
        /// <paramref name="dCode">品番。</paramref>
        /// <paramref name="dDoFukusuu">使用職場。</paramref>
        /// <paramref name="OyaBumo">母部門</paramref>
        /// <paramref name="dBumo">出力　在庫に使用している所属垣か代表所属。</paramref>
        /// <paramref name="dHokan">出力　在庫棚番。</paramref>
        /// <returns></returns>
        public void GetHikiBumoHokan(string dCode, int dDoFukusuu, string OyaBumo, out string dBumo, out string dHokan)
        {
            // Both outputs start at DefaultBumo so they are assigned on every path.
            dBumo = Options.DefaultBumo;
            dHokan = Options.DefaultBumo;
            TItemMemoryRc rcH, rcF;
            rcF = new TItemMemoryRc();
            this.GetItemRc(dCode, "", ref rcF, "", true);
            // Memory here is initialised from AppStartup.MonitorLib, so this reaches the same
            // cache the other methods use unless Memory is reassigned.
            if (dDoFukusuu.In(AppGlobals.NextBumoSet) && this.Memory.ItemMemory.GetFromOyaBumoItemMemory(dCode, OyaBumo, out rcH))
            {
                dBumo = rcH.Bumo;
                dHokan = rcH.Hokan;
            }
            else
            {
                // Without a (code, OyaBumo) memory record, the Bumo is the item's MainBumo and the
                // Hokan is the OyaBumo itself.
                dBumo = rcF.MainBumo;
                dHokan = OyaBumo;
            }
            String SQLadd = "";
            // For NextBumoSet items, rows whose NEXTBUMO is AppGlobals.NotNextBumo are also
            // excluded from the conflict check below.
            if (dDoFukusuu.In(AppGlobals.NextBumoSet))
            {
                SQLadd = " and NEXTBUMO<> " + QuoteValue(AppGlobals.NotNextBumo);
            }
            // For multi-pick items, the code looks for an SKUBU=6 row at the same Hokan whose
            // NEXTBUMO is not OyaBumo, built with NotEqOrNull. Finding one only pools a message
            // naming the code, the Hokan, the found Bumo and the chosen Bumo; dBumo and dHokan are
            // left as set above.
            if (dDoFukusuu.In(AppGlobals.MultiHikiSet))
            {
                if (sqlReader.GetSQL("select BUMO from " + AppStartup.SeikTbl + " where CODE=" + this.QuoteValue(dCode) + " and HOKAN=" + this.QuoteValue(dHokan) + " and SKUBU=6 and " + AppStartup.LedgerDb.NotEqOrNull("NEXTBUMO", QuoteValue(OyaBumo)) + SQLadd, false, null))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(13345) + AppGlobals.MultiHikiMsg + MessageTranslator.TransMsg(14382), MessageTranslator.TransMsg(14383) + dCode + MessageTranslator.TransMsg(14384) + dHokan + MessageTranslator.TransMsg(14385) + sqlReader.Bumo + " : " + dBumo);
                }
            }
        }

        /// <summary>
        /// 引き棚番を取得。
        /// </summary>
        /// <paramref name="KCode">品番。</paramref>
        /// <paramref name="KBumo">品番引き所属。</paramref>
        /// <paramref name="KHokan">品番引き棚番。</paramref>
        /// <paramref name="OyaCode">親品番。</paramref>
        /// <paramref name="OyaBumo">親所属。</paramref>
        /// <paramref name="dDoFukusuu">使用職場。</paramref>
        public String GetHikiHokan(string KCode, string KBumo, string KHokan, string OyaCode, string OyaBumo, int dDoFukusuu, int dHand, string OyaVendor = "", int OyaPickKu = -9)
        {
            string GetHikiHokan_str;
            TItemMemoryRc rcO;
            rcO = new TItemMemoryRc();
            // The parent record is read with its own Bumo into a local. It supplies defaults for
            // OyaVendor when that is empty and for OyaPickKu when that is negative. The -9 default
            // therefore means "take PickKu from the parent".
            this.GetItemRc(OyaCode, OyaBumo, ref rcO, "", true);
            if (TextExtensions.isNull(OyaVendor))
            {
                OyaVendor = rcO.Vendor;
            }

            if (OyaPickKu < 0)
            {
                OyaPickKu = rcO.PickKu;
            }
            // The child record for (KCode, KBumo) goes into itemMemory, and its PickKu is compared
            // below.
            this.GetItemRc(KCode, KBumo, ref this.itemMemory, "", true);
            // A parent PickKu in PickOyaSet together with a child PickKu in PickKoSet picks at the
            // parent. That is the parent's vendor when SetPickSakiVendor is on and DoFukusuu is in
            // NotMultiHikiSet, otherwise OyaBumo. Every other combination is resolved by
            // GetPickMoto.
            if (OyaPickKu.In(AppGlobals.PickOyaSet) && this.itemMemory.PickKu.In(AppGlobals.PickKoSet))
            {
                if (Options.SetPickSakiVendor && dDoFukusuu.In(AppGlobals.NotMultiHikiSet))
                {
                    GetHikiHokan_str = OyaVendor;
                }
                else
                {
                    GetHikiHokan_str = OyaBumo;
                }
            }
            else
            {
                GetHikiHokan_str = GetPickMoto(KCode, KBumo, KHokan, OyaBumo, dDoFukusuu, dHand);
            }

            return GetHikiHokan_str;
        }

        /// <summary>
        /// ピッキング元棚番を取得。
        /// </summary>
        /// <paramref name="KCode">品番。</paramref>
        /// <paramref name="KBumo">品番(引渡し元)所属。</paramref>
        /// <paramref name="KHokan">品番(引渡し元)棚番。</paramref>
        /// <paramref name="OyaBumo">親所属。</paramref>
        /// <paramref name="dDoFukusuu">使用職場。</paramref>
        /// <paramref name="dHand">場所区分(手作業あるかどうか)。</paramref>
        public string GetPickMoto(string KCode, string KBumo, string KHokan, string OyaBumo, int dDoFukusuu, int dHand)
        {
            string GetPickMoto_str, NextBumoE, TStr;

            // For dHand 1, the first JYOGAI=1 Hokan for the code in the Zaik table is returned at
            // once if it is not null, without looking at KBumo.
            if (dHand == 1)
            {
                TStr = GetStr("Select HOKAN from " + AppStartup.ZaikTbl + " where CODE=" + this.QuoteValue(KCode) + " and JYOGAI=1");
                if (TextExtensions.isNotNull(TStr))
                { GetPickMoto_str = TStr; return GetPickMoto_str; }
            }
            // The NEXTBUMO value to match is OyaBumo for NextBumoSet items and
            // AppGlobals.NotNextBumo otherwise, the same rule GetNextBumo applies.
            if (dDoFukusuu.In(AppGlobals.NextBumoSet))
            {
                NextBumoE = OyaBumo;
            }
            else
            {
                NextBumoE = AppGlobals.NotNextBumo;
            }
            // Only SKUBU=0 rows for this code, Bumo and NEXTBUMO are considered. A non-null Hokan
            // from them wins.
            TStr = GetStr("Select HOKAN from " + AppStartup.SeikTbl + " where CODE=" + this.QuoteValue(KCode) + " and BUMO=" + this.QuoteValue(KBumo) + " and NEXTBUMO=" + this.QuoteValue(NextBumoE) + " and SKUBU=0");

            if (TextExtensions.isNotNull(TStr))
            {
                GetPickMoto_str = TStr;
            }
            else if (dDoFukusuu.In(AppGlobals.NextBumoSet))
            {
                // The Hokan left in itemMemory by the (KCode, OyaBumo) memory lookup is used. If
                // it is empty, the OyaBumo itself serves as the Hokan.
                AppStartup.MonitorLib.ItemMemory.GetFromOyaBumoItemMemory(KCode, OyaBumo, out this.itemMemory);
                TStr = this.itemMemory.Hokan;
                if (TextExtensions.isNotNull(TStr))
                {
                    GetPickMoto_str = TStr;
                }
                else
                {
                    GetPickMoto_str = OyaBumo;
                }
            }
            else
            {
                // Items outside NextBumoSet with no matching row fall back to the Hokan the caller
                // passed in.
                GetPickMoto_str = KHokan;
            }
            return GetPickMoto_str;
        }

        /// <summary>
        /// メモリから別名・・を取得。
        /// </summary>
        /// <paramref name="dCode">品番。</paramref>
        /// <paramref name="DoFukusuu">使用職場。</paramref>
        /// <paramref name="dBumo">出力 戻値がTrueなら別名・部門が入り　Falseなら品番所属。</paramref>
        /// <paramref name="dNextBumo">出力 流し作業工程の場合は母部門。</paramref>
        public bool GetBumoNextBumoFromHokan(string dCode, string dHokan, int DoFukusuu, out string dBumo, out string dNextBumo)
        {
            // This overload takes DoFukusuu from the caller. Items in NotMultiHikiSet use the main
            // record's MainBumo and NextBumo and ignore dHokan.
            if (DoFukusuu.In(AppGlobals.NotMultiHikiSet))
            {
                this.GetItemRc(dCode, "", ref this.itemMemory, "", true);
                dBumo = this.itemMemory.MainBumo;
                dNextBumo = this.itemMemory.NextBumo;
            }
            else if (TextExtensions.isNotNull(dHokan))
            {
                // When the main record is not held in memory with DoMultiple 0, GetItemRc queries
                // every Bumo row of the code and adds any missing ones to memory. That lets the
                // Hokan-based memory lookup on the next line find them.
                this.GetItemRc(dCode, "", ref this.itemMemory, "", true);
                AppStartup.MonitorLib.ItemMemory.GetFromHokanItemMemory(dCode, dHokan, out this.itemMemory);
                dBumo = this.itemMemory.Bumo;
                dNextBumo = this.itemMemory.NextBumo;
            }
            else
            {
                // A multi-pick item with no Hokan has no way to choose a Bumo, so both outputs are
                // left empty.
                dBumo = "";
                dNextBumo = "";
            }
            // An empty NextBumo is replaced with AppGlobals.NotNextBumo, so callers never receive
            // an empty NextBumo.
            if (TextExtensions.isNullBumo(dNextBumo))
            {
                dNextBumo = AppGlobals.NotNextBumo;
            }

            // True only when both outputs are non-null. Because NextBumo was just filled in, an
            // empty dBumo is what usually makes this false, as in the no-Hokan branch.
            return (TextExtensions.isNotNull(dBumo) & TextExtensions.isNotNull(dNextBumo));
        }

        /// <summary>
        /// 所属と次所属を取得。
        /// </summary>
        /// <paramref name="dCode">品番。</paramref>
        /// <paramref name="dDoFukusuu">使用職場。</paramref>
        /// <paramref name="dBumo">出力、、戻値がTrueなら別名・部門が入り　Falseなら品番所属。</paramref>
        /// <paramref name="dNextBumo">出力、、流し作業工程の場合は母部門。</paramref>
        public bool GetBumoNextBumoFromHokan(string dCode, string dHokan, out string dBumo, out string dNextBumo)
        {
            // Unlike the overload above, the multi-pick test here uses the item's own DoMultiple
            // from its main record. The memory lookup then overwrites itemMemory.
            this.GetItemRc(dCode, "", ref this.itemMemory, "", true);
            if (this.itemMemory.DoMultiple.In(AppGlobals.NotMultiHikiSet))
            {
                dBumo = this.itemMemory.MainBumo;
                dNextBumo = this.itemMemory.NextBumo;
            }
            else if (TextExtensions.isNotNull(dHokan))
            {
                AppStartup.MonitorLib.ItemMemory.GetFromHokanItemMemory(dCode, dHokan, out this.itemMemory);
                dBumo = this.itemMemory.Bumo;
                dNextBumo = this.itemMemory.NextBumo;
            }
            else
            {
                dBumo = "";
                dNextBumo = "";
            }
            if (TextExtensions.isNullBumo(dNextBumo))
            {
                dNextBumo = AppGlobals.NotNextBumo;
            }

            return (TextExtensions.isNotNull(dBumo) & TextExtensions.isNotNull(dNextBumo));
        }

        /// <summary>
        /// 製番実績合計を算出
        /// </summary>
        public decimal GetSeibanJitu(string SOrder, int SEda)
        {
            // Follows the chain from order (SORDER, SEDA) through LnkS to the Seib rows, then
            // through LnkP to the slips (PORDER, PEDA). It sums TJITU over slips with KBAN=0 only.
            return GetDcm("select sum(TJITU) from " + AppStartup.SlipTbl + " s," + AppStartup.SeibTbl + " b," + AppStartup.LnkSTbl + " ls," + AppStartup.LnkPTbl + " lp\r\n where ls.SORDER=" + this.QuoteValue(SOrder) + " and ls.SEDA=" + SEda.ToString() + " and b.SEIBAN=ls.SEIBAN and b.BEDA=ls.BEDA and lp.SEIBAN=b.SEIBAN and lp.BEDA=b.BEDA and s.PORDER=lp.PORDER and s.PEDA=lp.PEDA and s.KBAN=0");
        }

        /// <summary>
        /// 製番余を算出
        /// </summary>
        public decimal GetAsobiSeiban(string SOrder, int SEda)
        {
            // Sums KVOL minus HVOL over every Seib row linked through LnkS to the order and
            // branch.
            return GetDcm("select sum(b.KVOL-b.HVOL) from " + AppStartup.SeibTbl + " b," + AppStartup.LnkSTbl + " ls where ls.SORDER=" + this.QuoteValue(SOrder) + " and ls.SEDA=" + SEda.ToString() + "  and b.SEIBAN=ls.SEIBAN and b.BEDA=ls.BEDA");
        }

        /// <summary>
        /// 指図の最新の(枝番号)製番と枝番号を取得
        /// </summary>
        public void GetSeibanEda(string dPOrder, int dPEda, out string dSeiban, out int dEda)
        {
            // GetStrIntField reads only the first row, so the outputs are "" and 0 when the PORDER
            // and PEDA pair has no Mfct row.
            string SQLStr = "select SEIBAN,BEDA from " + AppStartup.MfctTbl + " where PORDER=" + this.QuoteValue(dPOrder) + " and PEDA=" + dPEda.ToString() + " Order by PORDER desc,PEDA desc";
            GetStrIntField(SQLStr, "SEIBAN", "BEDA", out dSeiban, out dEda);
        }

        /// <summary>
        /// 製番の最新の(枝番号)指図と枝番号を取得
        /// </summary>
        public void GetPOrderPEda(string dSeiban, int dEda, out string dPOrder, out int dPEda)
        {
            // Rows whose PORDER is "STOCK" are excluded through LedgerDb.NotEqOrNull before the
            // first row is taken.
            string SQLStr = "select PORDER,PEDA from " + AppStartup.MfctTbl + " where SEIBAN=" + this.QuoteValue(dSeiban) + " and BEDA=" + dEda.ToString() + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", QuoteValue("STOCK")) + " Order by SEIBAN desc,BEDA desc";
            GetStrIntField(SQLStr, "PORDER", "PEDA", out dPOrder, out dPEda);
        }

        /// <summary>
        /// 在庫棚番(商品明細の在庫場所)を母部門から作成。
        /// </summary>
        /// <paramref name="dCode">品番。</paramref>
        /// <paramref name="dBumo">引き所属（部門）。</paramref>
        public string GetHokan(string dCode, string dBumo)
        {
            // Reads the exact (code, Bumo) record. A miss leaves the cleared record's Hokan.
            this.GetItemRc(dCode, dBumo, ref this.itemMemory, "", true);
            return this.itemMemory.Hokan;
        }

        /// <summary>
        /// 品番、所属から原価計算で算出している所属を取得(お互い別名の所属があるから所属だけでは原価が集約出来ない場合の)。
        /// </summary>
        /// <param name="dCode">品番。</param>
        /// <param name="dBumo">品番所属、または別名(引渡し元部門と最次部門が同じなら別名入っている)。</param>
        public string GetGenkaFromCodeBumo(string dCode, string dBumo)
        {
            this.GetItemRc(dCode, dBumo, ref this.itemMemory, "", true);
            // DoMultiple 0, 1 or 2 reports the item's MainBumo; any other value reports the Bumo
            // of the record found. For example, DoMultiple 3 with Bumo "B2" returns "B2".
            if (this.itemMemory.DoMultiple.In(0, 1, 2))
            {
                return this.itemMemory.MainBumo;
            }
            else
            {
                return this.itemMemory.Bumo;
            }
        }

        /// <summary>
        /// 品番、在庫場所から原価計算で算出している所属から取得(どの工程に持ってってるか)。
        /// </summary>
        /// <param name="dCode">品番。</param>
        /// <param name="dHokan">在庫場所。</param>
        public string GetGenkaFromCodeHokan(string dCode, string dHokan)
        {
            // Same rule as GetGenkaFromCodeBumo, but the record is found by Hokan through
            // GetItemRcFromHokan.
            this.GetItemRcFromHokan(dCode, dHokan, ref this.itemMemory, "", true);
            if (this.itemMemory.DoMultiple.In(0, 1, 2))
            {
                return this.itemMemory.MainBumo;
            }
            else
            {
                return this.itemMemory.Bumo;
            }
        }

        public int UsedRecs(string Tbl)
        {
            // Tbl is placed into the SQL as given, not quoted, so it must be a table name.
            return GetInt("select count(*) from " + Tbl);
        }

        /// <summary>
        /// 品番と親所属から所属を取得
        /// </summary>
        /// <paramref name="dCode">品番</paramref>
        /// <paramref name="OyaBumo">親所属</paramref>
        /// <paramref name="ItemMemoryRc">指定された品番・所属の品番情報</paramref>
        /// <returns>配付所属</returns>
        public string GetBumoItemRcFromOyaBumo(string dCode, string OyaBumo, out TItemMemoryRc ItemMemoryRc)
        {
            string dBumo = "";
            ItemMemoryRc = new TItemMemoryRc();

            // The MotoTable text is non-empty, so an unknown code goes to AppStartup.Err.Exit
            // instead of returning a cleared record.
            GetItemRc(dCode, "", ref ItemMemoryRc, MessageTranslator.TransMsg(756));
            // Only NextBumoSet items consult the per-OyaBumo memory; all other items simply use
            // MainBumo.
            if (ItemMemoryRc.DoMultiple.In(AppGlobals.NextBumoSet))
            {
                TItemMemoryRc itemMemoryRc;
                if (Memory.ItemMemory.GetFromOyaBumoItemMemory(dCode, OyaBumo, out itemMemoryRc))
                {
                    ItemMemoryRc = itemMemoryRc;
                    dBumo = itemMemoryRc.Bumo;
                }
                else
                {
                    // With no (code, OyaBumo) memory record, the main record is returned with its
                    // Hokan set to OyaBumo. When TankaH is 3 and DoMultiple is 5, its Vendor is
                    // set to OyaBumo as well.
                    dBumo = ItemMemoryRc.MainBumo;
                    ItemMemoryRc.Hokan = OyaBumo;
                    if (ItemMemoryRc.TankaH.In(3) && ItemMemoryRc.DoMultiple.In(5))
                    {
                        ItemMemoryRc.Vendor = OyaBumo;
                    }
                }
            }
            else
            {
                dBumo = ItemMemoryRc.MainBumo;
            }

            return dBumo;
        }

        /// <summary>
        /// 単位を返す〔品番の単位、換算値による２次単位も〕。
        /// </summary>
        /// <paramref name="Code">品番。</paramref>
        /// <paramref name="Bumo">所属（とりあえず複数引き部門は単１を返す（主所属の換算値）。</paramref>
        public string GetTani(string Code, string Bumo)
        {
            string s2 = "";
            this.GetItemRc(Code, "", ref this.itemMemory, "", true);
            // Tani1 from the main record is the result unless conversion applies.
            s2 = this.itemMemory.Tani1;
            // Conversion applies only when DoKanzan is on and the main record's KanzanV is
            // non-zero. Then the Bumo record, if a Bumo is given, supplies Tani2; without a Bumo,
            // the main record's Tani2 is used.
            if (Options.DoKanzan && this.itemMemory.KanzanV != 0.0m)
            {
                if (TextExtensions.isNotNull(Bumo))
                {
                    this.GetItemRc(Code, Bumo, ref this.itemMemory, "", true);
                }
                s2 = this.itemMemory.Tani2;
            }
            return s2;
        }

        /// <summary>
        /// 作業コードから作業の取引先を取得
        /// </summary>
        /// <paramref name="wc">作業コード</paramref>
        public string GetVendorFromWCode(string wc)
        {
            // An empty WCode after the lookup means no work record was found. The method then
            // returns message 31767 in place of a vendor.
            GetWorkRc(wc, ref this.workRc, true);
            if (TextExtensions.isNotNull(this.workRc.WCode))
                return this.workRc.Vendor;
            return MessageTranslator.TransMsg(31767);
        }

        /// <summary>
        /// 部門と品番から別名があるかどうかを取得
        /// </summary>
        /// <paramref name="dCode">品番</paramref>
        /// <paramref name="dBumo">部門</paramref>
        /// <paramref name="ReReadTbl">品目情報をRDBから再取得する場合はTrue</paramref>
        public bool GetBumoFromHokan(string dCode, string dHokan, out string dBumo, bool ReReadTbl = true)
        {
            // ReReadTbl is passed through to GetItemRc; the lookup otherwise follows the same rule
            // as GetBumoNextBumoFromHokan, without the NextBumo output.
            this.GetItemRc(dCode, "", ref this.itemMemory, "", ReReadTbl);
            if (this.itemMemory.DoMultiple.In(AppGlobals.NotMultiHikiSet))
            {
                dBumo = this.itemMemory.MainBumo;
            }
            else if (TextExtensions.isNotNull(dHokan))
            {
                this.Memory.ItemMemory.GetFromHokanItemMemory(dCode, dHokan, out this.itemMemory);
                dBumo = this.itemMemory.Bumo;
            }
            else
            {
                dBumo = "";
            }
            return TextExtensions.isNotNull(dBumo);
        }

        /// <summary>
        /// 配合の親品番の投入パーツ行を取得
        /// </summary>
        /// <paramref name="KCode">品番</paramref>
        /// <paramref name="PrtsRc">配合行情報</paramref>
        public bool GetOyaPrtsRc(string KCode, out TPrtsMemoryRc PrtsRc)
        {
            bool result = false;
            // Returns exactly what GetOyaPrtsMemory reports. PrtsRc is whatever that call
            // assigned.
            if (!Memory.PrtsMemory.GetOyaPrtsMemory(KCode, out PrtsRc))
            {
                return result;
            }
            result = true;
            return result;
        }

        /// <summary>
        /// 配合の親品番の投入パーツ行を次行取得
        /// </summary>
        /// <paramref name="KCode">品番</paramref>
        /// <paramref name="PrtsRc">配合行情報</paramref>
        public bool NextOyaPrtsRc(string KCode, out TPrtsMemoryRc PrtsRc)
        {
            bool result = false;

            // Same pass-through as GetOyaPrtsRc, but through NextOyaPrtsMemory for the same code.
            if (!Memory.PrtsMemory.NextOyaPrtsMemory(KCode, out PrtsRc))
            {
                return result;
            }
            result = true;
            return result;
        }

        /// <summary>
        /// 棚番省略指示区分を出力
        /// </summary>
        /// <paramref name="Code">品番</paramref>
        /// <returns>棚番省略指示区分</returns>
        public int GetProjOnly(string Code)
        {

            GetItemRc(Code, "", ref itemMemory, "", true);
            return itemMemory.ProjOnly;
        }

        /// <summary>
        /// 棚番省略指示区分（新規品番の場合は、値3）を出力
        /// </summary>
        /// <paramref name="Code">品番</paramref>
        /// <returns>棚番省略指示区分</returns>
        public int GetProjOnlyWithNewCode(string Code)
        {
            // GetItemRc returns false for a null code or an unknown item, and either case yields
            // 3. Because MotoTable is empty, a miss does not exit.
            if (!GetItemRc(Code, "", ref itemMemory, "", true))
                return 3;

            return itemMemory.ProjOnly;
        }

        /// <summary>
        /// 指定の品番・部門のピッキング区分を返す
        /// </summary>
        /// <param name="Code">品番</param>
        /// <param name="Bumo">部門</param>
        /// <param name="PickLotS"></param>
        /// <returns></returns>
        public int GetPickKu(string Code, string Bumo, out decimal PickLotS)
        {
            // Both values come from the exact (code, Bumo) record. A miss returns the cleared
            // record's values.
            GetItemRc(Code, Bumo, ref itemMemory, "", true);
            PickLotS = itemMemory.PickLotS;
            return itemMemory.PickKu;
        }

        /// <summary>
        /// 品番・部門の品番情報を取得(メモリになければRDBから取得）
        /// </summary>
        /// <param name="Code">品番</param>
        /// <param name="Bumo">部門</param>
        /// <param name="ItemRc">[OUTPUT]品番情報</param>
        /// <param name="MotoTable">呼出し元ﾃｰﾌﾞﾙ名(見つから無かったら表示する。指定無し改なら、品番名) </param>
        /// <param name="ReReadTbl"> 	メモリ上の品目情報に設定して良いなら False 品目情報をRDBから再取得するならTrue</param>
        /// <returns>品番情報されていたら、Trueを返す</returns>
        public bool GetItemRc(string Code, string Bumo, ref TItemMemoryRc ItemRc, string MotoTable = "", bool ReReadTbl = true)
        {
            // The context holds MotoTable. The suffix delegate builds the tail of the error
            // message only when an exit message is actually composed.
            LookupContext context = new LookupContext();
            context.MessageText = MotoTable;
            Func<string> suffix = new Func<string>(context.BuildSuffix);
            // A null code clears the record and returns false without touching memory or the
            // database.
            if (TextExtensions.isNull(Code))
            {
                ItemRc.Clear();
                return false;
            }
            bool result;
            // A non-empty MotoTable turns a lookup miss into a call to AppStartup.Err.Exit; an
            // empty one just returns false.
            bool LstExitExit = TextExtensions.isNotNull(context.MessageText);
            // The reader is created on first use and then shared by every later call on this
            // instance.
            if (this.itemReader == null)
            {
                this.itemReader = new ItemTable();
            }
            // An empty Bumo asks for the main record. A memory hit is accepted only when
            // DoMultiple is 0, so items with any other DoMultiple are always re-read from the
            // database.
            if (TextExtensions.isNullBumo(Bumo))
            {
                if (this.Memory.ItemMemory.GetItemMemory(Code, "", out ItemRc) && ItemRc.DoMultiple == 0)
                {
                    return true;
                }
                result = false;
                // This query joins the header table to the item table with a left join, so a
                // header with no item rows still returns one row. That row has an empty BUMO and
                // is skipped by the check below, which leaves result false. This query quotes
                // through this instance.
                if (this.itemReader.GetSQL("select " + ItemTable.SelectStr + "from " + AppStartup.HeadTbl + " h left join " + AppStartup.ItemTbl + " i on i.CODE=h.CODE where h.CODE=" + this.QuoteValue(Code), false, null))
                {
                    do
                    {
                        // Only rows for this code with a non-null Bumo are used. The row whose
                        // Bumo equals MainBumo becomes the result, and each row not yet keyed in
                        // memory is added. For example, Bumo rows B1 (the main one) and B2 return
                        // B1 and cache both.
                        if (this.itemReader.Code == Code && TextExtensions.isNotNull(this.itemReader.Bumo))
                        {
                            if (this.itemReader.Bumo == this.itemReader.MainBumo)
                            {
                                ItemRc = this.itemReader.AllMemory();
                                result = true;
                            }
                            if (!this.Memory.ItemMemory.IsExist(this.Memory.ItemMemory.MakeItemKey(this.itemReader.Code, this.itemReader.Bumo)))
                            {
                                this.Memory.ItemMemory.AddItemMemory(this.itemReader.AllMemory());
                            }
                        }
                    }
                    while (this.itemReader.Next());
                    // The reader is freed only after every row has been read.
                    this.itemReader.Free();
                }
                else
                {
                    result = false;
                }
                if (!result)
                {
                    // A miss clears the record, so callers that ignore the return value read
                    // cleared fields.
                    ItemRc.Clear();
                    if (LstExitExit)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(37936) + "\r\n" + MessageTranslator.TransMsg(1612) + Code + suffix());
                    }
                }
            }
            else
            {
                // With an explicit Bumo, any memory hit is returned whatever its DoMultiple.
                if (this.Memory.ItemMemory.GetItemMemory(Code, Bumo, out ItemRc))
                {
                    return true;
                }
                // An inner join with the head table, so no row comes back unless both the head row
                // and the (code, Bumo) item row exist.
                if (this.itemReader.GetSQL("select " + ItemTable.SelectStr + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where h.CODE=" + this.QuoteValue(Code) + " and i.CODE=h.CODE and i.BUMO=" + this.QuoteValue(Bumo), false, null))
                {
                    ItemRc = this.itemReader.AllMemory();
                    this.itemReader.Free();

                    // The row is cached and accepted only when its code and Bumo match the request
                    // exactly; otherwise the result stays false.
                    if (ItemRc.Code == Code && ItemRc.Bumo == Bumo)
                    {
                        Memory.ItemMemory.AddItemMemory(ItemRc);
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
                if (!result)
                {
                    ItemRc.Clear();
                    if (LstExitExit)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(37937) + "\r\n" + MessageTranslator.TransMsg(1612) + Code + MessageTranslator.TransMsg(13693) + Bumo + suffix());
                    }
                }
            }
            // True only when a main record or the exact (code, Bumo) record was found in memory or
            // read from the database.
            return result;


        }
    }
}

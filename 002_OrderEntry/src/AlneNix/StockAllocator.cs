/*
 * Posts cost figures for one action record onto a matching row of the tank table, and keeps a
 * shared set of UAct_ tables for callers that process actions. CalcTankaMent decides from the
 * action kind and settings whether to post, works out a signed quantity, finds the target row's
 * TID from the slip or by building a WHERE clause, then runs one UPDATE. JituDataAllCreate and
 * JituDataAllFree count callers through UserCount, so nested users share one set of tables and
 * calls must be paired. SameOrder and HikiSameOrder compare an action record's keys with a row
 * editor's keys.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.XPath;
using AlneNix;

namespace AlneNix
{
      public partial class StockAllocator
    {
        /// <summary>
        /// These four references are read from AppStartup when each instance is created, so later
        /// changes to AppStartup do not reach an existing allocator.
        /// </summary>
        public InventoryCalculator Sql=AppStartup.LedgerDb;
        public ContStore Code=AppStartup.ClientDb;
        public AppUtilities Util=AppStartup.Ui;
        public MemoryCache Misc=AppStartup.MonitorLib;

        public bool ssEachHikiotoshi;
        public bool ssEachJituMoto;
        public bool KIkkatuMode;
        public bool AbortKIkkatuMode;
        public int RirekiOyaMode;

        public bool NoHokanErrmsgShowedUAct;

        public AppSettings Settings;
        /// <summary>
        /// The UAct_ tables start out allocated here and are replaced in JituDataAllCreate when the
        /// first user registers.
        /// </summary>
        public ItemTable UAct_ItemData=new ItemTable();
        public StockEntity UAct_ZaikData=new StockEntity();
        public ZoldTable UAct_ZOldData=new ZoldTable();
        public SectionTable UAct_SectData=new SectionTable();

        public HikiTable UAct_HikiData=new HikiTable();

        public ActTable UAct_HActData=new ActTable();
        
        public PrtsTable UAct_PrtsData=new PrtsTable();

        public SlipTable UAct_SlipData=new SlipTable();

        public ActTable2 UAct_SActData=new ActTable2();

        public string NoNewActCheckErrmsgUAct="";
                
        private PartsSearcher partsCursor;
        private AllocationManager dataSource;
        private SlipProcessor stockSlipRecorder;
        
        public bool NeedShowHiki_on_DoHikiotosi;

        public StockAllocator(AppSettings _SS){
            Settings=_SS;
            partsCursor=new PartsSearcher(Settings.Search255NoFMRP);
            // UserCount starts at zero so that the first JituDataAllCreate call rebuilds the
            // tables.
            UserCount=0;
            stockSlipRecorder=new SlipProcessor(Settings);
        }
        /// <summary>
        /// sw:処理原価対象に対する売上返品区分の掛け算値(売上=+1 または 返品=-1)
        /// </summary>
        public void CalcTankaMent(TSActRc MRc,TSlipRc SlipRc,string ItemVendor,int dumGku,int dumDoFukusuu,int sw,ProgressStatusStrip Footer,bool IkkatuMode,int dDoKoutei,TDMode DMode){
            int TID;
            TankTable Tank=new TankTable();
            string Komoku="",Joken="",OrderByBasho;
            string WJoken="";
            string EGJoken="",EJoken="";

            string ss="";
            string ak;
            decimal dKesuryou,dGenkaAdd;

            // With a slip JCode set, KBan zero and dumGku 1, nothing is posted.
            if (TextExtensions.isNotNull(SlipRc.JCode) && MRc.KBan==0 && dumGku==1) {
                return;
            }
            ak=Util.GetAKubu(MRc.AKubu,MRc.AKubu2);
            // && binds tighter than ||, so SonotaHanei gates only the T/Z/G/F kinds; kinds in
            // SeikiHaneiSet pass without it.
            if(TextExtensions.In(ak,AppGlobals.SeikiHaneiSet) || TextExtensions.In(ak,"T","Z","G","F") && Settings.SonotaHanei){
                if (TextExtensions.In(Settings.JituTankaH, 0,1,2,3)) {
                    if(TextExtensions.In(ak,"G")){
                        // sw carries the sign, so with sw=-1 and Jitu0=5 the quantity is -5; kinds
                        // G and F still add APrice*dKesuryou to the amount but add 0 to SOUSUUIN.
                        dKesuryou=sw * MRc.Jitu ;
                    }else{
                        dKesuryou=sw * MRc.Jitu0 ;
                    }
                    if (TextExtensions.In(ak, "G", "F")) {
                        dGenkaAdd = 0;
                    }else{
                        dGenkaAdd = dKesuryou;
                    }
                }else{
                    return;
                }
            }else{
                return;
            }

            bool SearchTankSougou=false;

            try {
                // When both conditions hold the slip's own TID is used and no search is made; a
                // TID of 0 then skips the update.
                if (TextExtensions.In(ak,AppGlobals.SeikiHaneiSet) && AppStartup.Network.TIDHanei) {
                    TID=SlipRc.TID;
                }else{
                    // Candidate rows are ranked newest TDATE first, then largest TVOL, then lowest
                    // PRICE.
                    OrderByBasho=" Order By t.VENDOR,t.TDATE DESC,t.TVOL DESC,t.PRICE ASC,t.VCODE desc";
                    Komoku=" t.CODE=" + Sql.MojiIns(MRc.Code);
                    Joken="";
                    if (TextExtensions.isNotNullBumo(MRc.Vendor)) {
                        Komoku=Sql.PlusAnd(Komoku) + "t.VENDOR=" + Sql.MojiIns(MRc.Vendor);
                    }
                    if (Settings.SearchTankByWcode) {
                        Komoku=Sql.PlusAnd(Komoku) + "t.WCODE=" + Sql.MojiIns(MRc.WCode);
                    }
                    if (TextExtensions.isNotNull(MRc.VCode)) {
                        // A row with a null VCODE also matches any VCode.
                        Joken=Sql.PlusAnd(Joken) + "(t.VCODE=" + Sql.MojiIns(MRc.VCode) + " or " + Sql.IsNull("t.VCODE",false) + ")";
                    }

                    if (TextExtensions.In(ak, AppGlobals.SeikiHaneiSet)) {
                        if(SlipRc.KVol!=decimal.Zero){
                            // For slip-reflected kinds the volume cap comes from the slip's KVol;
                            // a zero KVol adds no cap.
                            Joken=Sql.PlusAnd(Joken) + "t.TVOL<=" + Sql.KakkoF(SlipRc.KVol);
                        }
                        EGJoken="t.TDATE<=" + Sql.MojiIns(Util.SetYMD19S(SlipRc.YDate)) + " and t.EDATE>=" + Sql.MojiIns(Util.SetYMD19S(SlipRc.YDate));
                        EJoken ="t.TDATE<=" + Sql.MojiIns(Util.SetYMD19S(SlipRc.NDate)) + " and t.EDATE>=" + Sql.MojiIns(Util.SetYMD19S(SlipRc.NDate));
                    }else{
                        if (dKesuryou!=decimal.Zero) {
                            // dKesuryou*sw undoes the sign, so with sw=-1 and dKesuryou=-5 the cap
                            // becomes TVOL<=5.
                            Joken=Sql.PlusAnd(Joken) + "t.TVOL<=" + Sql.KakkoF(dKesuryou * sw);
                        }
                        EGJoken="t.TDATE<=" + Sql.MojiIns(Util.SetYMD19S(MRc.FDate)) + " and t.EDATE>=" + Sql.MojiIns(Util.SetYMD19S(MRc.FDate));
                        EJoken ="t.TDATE<=" + Sql.MojiIns(Util.SetYMD19S(MRc.FDate)) + " and t.EDATE>=" + Sql.MojiIns(Util.SetYMD19S(MRc.FDate));
                    }
                    // Any value other than 0 or 1 leaves WJoken empty, so no date window is
                    // applied.
                    switch (Settings.SearchTankDateHouhou) {
                    case 0:
                        WJoken=EGJoken;
                        break;
                    case 1:
                        WJoken=EJoken;
                        break;
                    case 2:
                        WJoken="";
                        break;
                    }

                    // Builds the full condition as Komoku, then Joken joined by and, then the date
                    // window if any, then the ordering.
                    Func<bool,string> MSqL=(DateVcodeCheckValid)=>{
                        string WSqlSLast="";
                        if (!TextExtensions.isNull(WJoken)) {
                            WSqlSLast=Komoku + Sql.AndPlus(Joken) + " and " + WJoken + OrderByBasho;
                        }else{
                            WSqlSLast=Komoku + Sql.AndPlus(Joken) + OrderByBasho;
                        }
                        return WSqlSLast;
                    };

                    // Sets the captured SearchTankSougou flag, which every later step reads to
                    // decide whether a row was found.
                    Func<string,int> MSelcIU=(Joki)=>{
                        int FoundTID=Code.NnboIndexFileLookupU(AppStartup.TankTbl,Joki,AppStartup.TankHoho);
                        SearchTankSougou=FoundTID > 0;
                        return FoundTID;
                    };

                    string WSqlS=MSqL(false);
                    TID=MSelcIU(WSqlS);
                    if (!SearchTankSougou) {
                        WSqlS=MSqL(true);
                        TID=MSelcIU(WSqlS);
                    }
                    // If the slip vendor found nothing, the search is repeated with the item's
                    // vendor; Komoku is rebuilt without the WCODE filter, while Joken and WJoken
                    // stay as built.
                    if (!SearchTankSougou && Settings.UseItemVendorTank==0 && MRc.Vendor!=ItemVendor) {
        
                        //--- 伝票の仕入先にて原価算出できなかった場合は品目の得意先で単価算出を試みる

                        Komoku=" t.CODE=" + Sql.MojiIns(MRc.Code) + " and t.VENDOR=" + Sql.MojiIns(ItemVendor);

                        WSqlS=MSqL(false);
                        TID=MSelcIU(WSqlS);
                        if(!SearchTankSougou){
                            WSqlS=MSqL(true);
                            TID=MSelcIU(WSqlS);
                        }
                    }
                    // When no row is found nothing is updated; only the last case shows message
                    // 11266 with code and vendor, the others return silently.
                    if(!SearchTankSougou){
                        if(Settings.UseItemVendorTank==1){

                            return;
                        }
                        if (TextExtensions.In(dumDoFukusuu, AppGlobals.SikyuuSet) || dumGku!=0) {
                            if(MRc.APrice==decimal.Zero){
                                return;
                            }
                        }
                        Util.MsgIkkatu(Footer,IkkatuMode,MessageTranslator.TransMsg(11266) + MRc.Code + "/" + MRc.Vendor,null);
                        return;
                    }
                }
                string WkSql;

                switch (Settings.TankaH) {
                case 1:
                    //単価上書き
                    if (TextExtensions.NotIn(DMode, TDMode.Del, TDMode.MinusJitu)) {
                        ss=",APRICE=" + Sql.KakkoF(MRc.APrice);
                    }else{
                        ss="";
                    }
                    break;
                case 2:
                    //単価平均
                    switch (Sql.DBType) {
                    case TDBType.OracleType:
                        // APRICE becomes (SOUKINGAKU + APrice*dKesuryou)/(SOUSUUIN + dGenkaAdd),
                        // or 0 when the new quantity total is zero; e.g. SOUSUUIN=10,
                        // SOUKINGAKU=1000, APrice=120, quantity 5 gives 1600/15, about 106.67.
                        ss=",APRICE=decode(SOUSUUIN+" + Sql.KakkoF(dGenkaAdd) + ",0,0," + "(SOUKINGAKU+" + Sql.KakkoF(MRc.APrice * dKesuryou) + ")" + "/(SOUSUUIN+" + Sql.KakkoF(dGenkaAdd) + "))";
                        break;
                    default:
                        //DBType.MSSQLType, DBType.DB2Type
                        ss=",APRICE=(case when SOUSUUIN+" + Sql.KakkoF(dGenkaAdd) + "=0 then 0 else " + "(SOUKINGAKU+" + Sql.KakkoF(MRc.APrice * dKesuryou) + ")" + "/(SOUSUUIN+" + Sql.KakkoF(dGenkaAdd) + ") end)";
                        break;
                    }
                    break;
                case 9:
                    //単価入力のみ
                    ss="";
                    break;

                }
                if(TID > 0){
                    // In SQL the right-hand sides read the row's values before this update, so the
                    // average in ss uses old totals plus this posting's additions.
                    WkSql="update " + AppStartup.TankTbl + " set SOUSUUIN=SOUSUUIN+" + Sql.KakkoF(dGenkaAdd) + ",SOUKINGAKU=SOUKINGAKU+" + Sql.KakkoF(MRc.APrice * dKesuryou) + ss + Sql.SetInputDate() + " where TID="+TID.ToString();
                    Sql.ExeSQL(WkSql);
                }
            } finally {
                // Runs on every return inside the try, including the early ones.
                Tank.Free();
            }

        }

        /// <summary>
        /// 実績用Data初期化
        /// </summary>
        public void JituDataAllCreate() {
            // Only the first user allocates fresh tables; later users share them.
            UserCount=UserCount + 1;
            if (UserCount==1) {
                UAct_ItemData=new ItemTable();
                UAct_ZaikData=new StockEntity();
                UAct_PrtsData=new PrtsTable();
                UAct_SectData=new SectionTable();
                UAct_SlipData=new SlipTable();
                UAct_SActData=new ActTable2();
                UAct_HikiData=new HikiTable();
                UAct_HActData=new ActTable();
            }
        }
        /// <summary>
        /// 実績用Data解放
        /// </summary>
        public void JituDataAllFree() {
            UserCount=UserCount - 1;
            // Tables are freed only when the last paired user releases them; an unpaired call
            // shifts the count and moves when this happens.
            if (UserCount==0) {
                UAct_ItemData.Free();
                UAct_ZaikData.Free();
                UAct_HikiData.Free();
                UAct_HActData.Free();
                UAct_PrtsData.Free();
                UAct_SectData.Free();
                UAct_SlipData.Free();
                UAct_SActData.Free();
            }
        }
        public bool SameOrder(TSActRc Mrc, DataRowEditor QF) {
            // True only when order number, process branch and portion are all equal.
            return Mrc.POrder == QF.POrder && Mrc.PEda == QF.ProcessBranch && Mrc.Bun == QF.Portion;
        }
        public bool HikiSameOrder(THActRc Mrc, DataRowEditor QF) {
            //比較キー:AID
            return Mrc.AID == QF.AccountId;
        }
    }
}

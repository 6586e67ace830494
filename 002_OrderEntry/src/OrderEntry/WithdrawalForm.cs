/*
 * Validates and posts HAct rows entered against Hiki rows, and keeps the linked totals in step:
 * Hiki TJITU, stock through ActionSet.HikiZaikMent, TUVOL, KARIUVOL and HAIKI on SAct or PAct
 * source rows, and Slip HVOL. MentHAct_AInptH is the transactional entry point. It locks by item
 * code, loads the Hiki row into ActionSet.UAct_HikiData and dispatches by TDMode: NewActCheck then
 * NewAct, or DelAct, or for Modi NewActCheck, DelAct of the old row, an insert and NewAct.
 * MaeShoriHAct and ReadToDataTable_AtoShori_HAct fill defaults on incoming rows beforehand, and
 * SetAkaData builds a sign-reversed copy of an existing row. The methods share state through
 * instance record fields: HikiMotoRc, HActOrgRc, OrgHActrc and AkaMotoRc must hold the right rows
 * before NewActCheck, NewAct or DelAct read them.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using global::AlneNix;

    public class WithdrawalForm
    {
        public const bool OrgROMainHiki = true;
        public const bool ROMain = true;
        public const decimal beforeV = -999999M;
        public HikiTable tempHikiData = new HikiTable();
        /// <summary>
        /// Static and initialized from AppStartup.LedgerDb when the type is first used, so every
        /// instance issues its SQL, lookups and transaction calls through the same object.
        /// </summary>
        public static InventoryCalculator Database = AppStartup.LedgerDb;
        /// <summary>
        /// Shared source of new ids; GetMaxID is called for the Hiki table when a Hiki row is
        /// generated and for the HAct table whenever a new AID is needed.
        /// </summary>
        public static ContStore IdGenerator = AppStartup.ClientDb;
        private static string cachedMessage1 = MessageTranslator.TransMsg(0x199);
        private static string cachedMessage2 = MessageTranslator.TransMsg(0x84ed);
        public AppUtilities Util;
        public ErrorHandler Err;
        public global::AlneNix.AppSettings Config;
        /// <summary>
        /// Holds the table objects the checks and postings work on (UAct_HikiData, UAct_SActData,
        /// UAct_SlipData, UAct_ItemData, UAct_ZaikData); the Find and GetSQL calls on them leave
        /// the matched row current, and later lines read fields straight from it.
        /// </summary>
        public StockAllocator ActionSet;
        /// <summary>
        /// Original HAct row of a modification; NewActCheck adds its Jitu0 back to the available
        /// quantity, and DelAct passes it to HikiZaikMent with -1 to undo its stock effect.
        /// </summary>
        public THActRc HActOrgRc;
        /// <summary>
        /// Record being posted by MentHAct_AInptH; NewActCheck may fill its Hokan, fromPS and FTime
        /// through its ref parameter before NewAct writes it.
        /// </summary>
        public THActRc HNewRc;
        /// <summary>
        /// Hiki row the entry is booked against; NewActCheck reloads it by its HID and uses KVol
        /// and TJitu for the open-quantity checks, and SetNewData reads its Code and Bumo.
        /// </summary>
        public THikiRc HikiMotoRc;
        private THikiRc spareHikiRc;
        public bool SetOKIPOrder;
        private int spareIndex;
        public string[] TableSet;
        /// <summary>
        /// Old HAct row whose Jitu is added back when the open Hiki quantity is computed;
        /// MentHAct_AInptH and MaeShoriHAct clear it for New and MinusJitu entries so no old
        /// quantity is credited.
        /// </summary>
        public THActRc OrgHActrc;
        /// <summary>
        /// Row being reversed in MinusJitu mode, set by MaeShoriHAct; NewActCheck bounds the
        /// reversal by its quantities and NewAct records its keys in SysNote.
        /// </summary>
        public THActRc AkaMotoRc;
        public bool TourokuBtnClick;
        public int dumLastOrder;
        private DataRowEditor spareRow;
        private int spareCount;
        public bool ssSearchEdaInput;
        public HikiTable FrmHikiData;
        /// <summary>
        /// Allowed first characters of the effective AKUBU; NewActCheck rejects any other and
        /// DelAct pools an error for it.
        /// </summary>
        public string[] ssCanInputAKubu;
        public bool ttCanInputPSumiB;
        /// <summary>
        /// Reused reader for the PAct source row looked up in NewActCheck.
        /// </summary>
        public PActBusiness PActData;
        public ActivityTable AllActData;
        /// <summary>
        /// When true, NewActCheck limits Jitu of non-C rows by CalcHikiSiyou.
        /// </summary>
        public bool ttDoCheckHikiSiyou;
        public int OrgStatus;
        private string text1;
        private string text2;
        private string text3;
        private string text4;
        /// <summary>
        /// Field list handed to CopyDt2Dt and OrgDataToModiData whenever Hiki values are moved onto
        /// HAct rows.
        /// </summary>
        private List<string> hikiCopyFields;
        public const bool SettingFlg = false;
        public const int DefaultValue = -999999;
        /// <summary>
        /// Buffer refilled by each Database.GetItemRc call in ReadToDataTable_AtoShori_HAct.
        /// </summary>
        private TItemMemoryRc itemRecord;

        /// <summary>
        /// Sets only the shared helpers and lists; Config and ActionSet stay null here, and most
        /// methods dereference them, so instances meant for posting come from the four-argument
        /// constructor.
        /// </summary>
        public WithdrawalForm()
        {
            this.text1 = "";
            this.text2 = "";
            this.text3 = "";
            this.text4 = "";
            this.PActData = new PActBusiness();
            this.hikiCopyFields = new List<string>(new string[] { "HID", "JITU", "JITU0", "AKUBU", "HOKAN", "IPORDER", "IEDA", "IBUN", "FROMPS", "NOTE", "IDATE" });
            this.Util = AppStartup.Ui;
            this.Err = AppStartup.Err;
            // Table names in the order Zaik, Hiki, HAct, Head, read from AppStartup at
            // construction time.
            this.TableSet = new string[] { AppStartup.ZaikTbl, AppStartup.HikiTbl, AppStartup.HActTbl, AppStartup.HeadTbl };
        }

        /// <summary>
        /// Runs the parameterless constructor first, then stores the settings. A null allocator is
        /// replaced by a new StockAllocator over those settings, and a null list of allowed AKUBU
        /// codes falls back to H and C.
        /// </summary>
        public WithdrawalForm(global::AlneNix.AppSettings dNN, StockAllocator dUA, ToolStripComboBox dCBoxAKubu, string[] dCanInputAKubu) : this()
        {
            this.Config = dNN;
            if (dUA == null)
            {
                this.ActionSet = new StockAllocator(this.Config);
            }
            else
            {
                this.ActionSet = dUA;
            }
            if (dCanInputAKubu == null)
            {
                this.ssCanInputAKubu = new string[] { "H", "C" };
            }
            else
            {
                this.ssCanInputAKubu = dCanInputAKubu;
            }
        }

        /// <summary>
        /// Assigns the table's All record to the ref target; callers pass instance fields such as
        /// HikiMotoRc, which is how the shared records are refreshed.
        /// </summary>
        public void SetMotoRc(HikiTable Data, ref THikiRc MRc)
        {
            MRc = Data.All;
        }

        /// <summary>
        /// Same as SetMotoRc for HAct tables; used to refresh HNewRc, OrgHActrc and HActOrgRc from
        /// a loaded or merged row.
        /// </summary>
        public void SetMentRc(ActTable Data, ref THActRc MRc)
        {
            MRc = Data.All;
        }

        /// <summary>
        /// For C rows, creates or updates the Hiki row that the HAct entry will point at, then
        /// makes it the current Hiki row for the checks that follow.
        /// </summary>
        public void MakeHikiFromHAct_forSeiban(ref ActTable HActData, TDMode DMode)
        {
            // The double negation reduces to: AccountClass is C and DoSeiban is in fbs_SeibanSet;
            // any other row leaves everything untouched.
            if (!((HActData.AccountClass != "C") || !TextExtensions.In(HActData.DoSeiban, AppGlobals.fbs_SeibanSet)))
            {
                // Without a Slip row for the entry's iPOrder, iEda and Code there is nothing to
                // link, so the method returns before writing anything.
                if (Database.GetStrEx("Select PORDER from " + AppStartup.SlipTbl + " where " + Database.MakePOrderECodeStr(HActData.iPOrder, HActData.iEda, HActData.Code, "")) == null)
                {
                    return;
                }
                HikiTable dest = new HikiTable();
                // In Modi the existing Hiki row is loaded first, so the copy below lands on that
                // row instead of an empty one.
                if (DMode == TDMode.Modi)
                {
                    dest.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + this.Util.ConvS(HActData.HID, false), false, null);
                }
                // Copies the HAct values into the Hiki row with IBUN and FROMPS as the field list
                // and JITU/KVOL, JITU0/TJITU and FDATE/PDATE as name pairs.
                Database.CopyDt2Dt(HActData, dest, new List<string> { "IBUN", "FROMPS" }, false, new Dictionary<string, string> { { "JITU", "KVOL" }, { "JITU0", "TJITU" }, { "FDATE", "PDATE" } }, true, true);
                // For a new row a fresh HID is drawn and written back into HActData as well, so
                // the HAct row inserted later carries the link.
                if (DMode != TDMode.Modi)
                {
                    dest.HID = IdGenerator.GetMaxID(AppStartup.HikiTbl);
                    dest.HikiKu = 8;
                    dest.PSumi = "Q";
                    HActData.HID = dest.HID;
                    // The item default for DoMultiplicity is overridden by DOFUKUSUU of the Slip
                    // row for iPOrder and iEda when that row exists.
                    dest.DoMultiplicity = Database.GetDoFukusuu(dest.Code);
                    if (TextExtensions.isNotNull(dest.iPOrder))
                    {
                        SlipTable dest2 = new SlipTable();
                        if (dest2.GetSQL("Select DOFUKUSUU from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(dest.iPOrder, dest.iEda, 0, ""), false, null))
                        {
                            dest.DoMultiplicity = dest2.DoMultiplicity;
                        }
                    }
                    // Seiban, BEda and, for multiplicity values in NextBumoSet, NextBumo come from
                    // the Slip row of the entry's own POrder and branch.
                    SlipTable dest3 = new SlipTable();
                    if (dest3.GetSQL("Select SEIBAN,BEDA,BUMO from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(HActData.POrder, HActData.ProcessBranch, 0, ""), false, null))
                    {
                        dest.Seiban = dest3.Seiban;
                        dest.BEda = dest3.BEda;
                        if (TextExtensions.In(dest.DoMultiplicity, AppGlobals.NextBumoSet))
                        {
                            dest.NextBumo = dest3.Bumo;
                        }
                    }
                    else if (TextExtensions.In(dest.DoMultiplicity, AppGlobals.NextBumoSet))
                    {
                        // Without that Slip row NextBumo must come from the item table: the item
                        // needs either a row whose NEXTBUMO is NotNextBumo or a row matching this
                        // Bumo and Hokan, and when both counts are zero the entry stops with
                        // order, branch, code, Bumo and Hokan in the message.
                        if ((0 >= Database.GetInt("select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(dest.Code) + " and NEXTBUMO=" + Database.MojiIns(AppGlobals.NotNextBumo))) && (0 >= Database.GetInt("select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(dest.Code) + " and BUMO=" + Database.MojiIns(dest.Bumo) + " and HOKAN=" + Database.MojiIns(dest.Hokan))))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0xd24f) + "\r\n" + MessageTranslator.TransMsg(0xb8d5) + "\r\n" + MessageTranslator.TransMsg(6) + dest.POrder + MessageTranslator.TransMsg(2) + dest.ProcessBranch.ToString() + MessageTranslator.TransMsg(0x76) + dest.Code + MessageTranslator.TransMsg(0x91) + dest.Bumo + MessageTranslator.TransMsg(11) + dest.Hokan);
                        }
                        dest.NextBumo = Database.GetStr("select NEXTBUMO from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(dest.Code) + " and HOKAN=" + Database.MojiIns(dest.Hokan));
                        // A missing NEXTBUMO, or one equal to NotNextBumo, falls back to the
                        // entry's own Hokan.
                        if (TextExtensions.isNull(dest.NextBumo) || (dest.NextBumo == AppGlobals.NotNextBumo))
                        {
                            dest.NextBumo = HActData.Hokan;
                        }
                    }
                }
                // After posting, the row is reloaded by HID into UAct_HikiData and HikiMotoRc,
                // which NewActCheck and NewAct read next.
                dest.Post(true, false, true);
                this.ActionSet.UAct_HikiData.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + this.Util.ConvS(HActData.HID, false), false, null);
                this.SetMotoRc(this.ActionSet.UAct_HikiData, ref this.HikiMotoRc);
            }
        }

        /// <summary>
        /// Fills AkaData as a reversing copy of orgData: same keys, a new AID, AccountClass A with
        /// the original class kept in AccountClass2, and negated UnitPrice and OriginalUnitPrice.
        /// </summary>
        public void SetAkaData(ActTable AkaData, ActTable orgData)
        {
            AkaData.AccountId = IdGenerator.GetMaxID(AppStartup.HActTbl);
            AkaData.HID = orgData.HID;
            AkaData.POrder = orgData.POrder;
            AkaData.ProcessBranch = orgData.ProcessBranch;
            // The branch number is offset by Config.AkaDefBun, so the reversal gets a Portion of
            // its own next to the original.
            AkaData.Portion = this.Config.AkaDefBun + orgData.Portion;
            AkaData.Code = orgData.Code;
            AkaData.Hokan = orgData.Hokan;
            AkaData.Bumo = orgData.Bumo;
            AkaData.AccountClass2 = orgData.AccountClass;
            AkaData.AccountClass = "A";
            AkaData.UnitPrice = -orgData.UnitPrice;
            AkaData.OriginalUnitPrice = -orgData.OriginalUnitPrice;
            // Sum of MINASIZAIK over every HAct row with the same order, branch, code and HID,
            // including rows already posted against it.
            decimal num = Database.GetDcm("select sum(MINASIZAIK) from " + AppStartup.HActTbl + " where " + Database.MakePOrderECodeHIDStr(orgData.POrder, orgData.ProcessBranch, orgData.Code, orgData.HID, ""));
            // A non-negative MinasiZaik is passed with that sum to Util.Small, a negative one to
            // Util.Large, and the result is negated to become the reversal's value.
            if (orgData.MinasiZaik >= 0M)
            {
                AkaData.MinasiZaik = -this.Util.Small(orgData.MinasiZaik, num);
            }
            else
            {
                AkaData.MinasiZaik = -this.Util.Large(orgData.MinasiZaik, num);
            }
            AkaData.IDate = orgData.IDate;
            // FDate is today rather than the original date, while IDate keeps the original's
            // value.
            AkaData.FDate = AppGlobals.Today19S;
            AkaData.HPrice = orgData.HPrice;
            AkaData.iPOrder = orgData.iPOrder;
            AkaData.iEda = orgData.iEda;
            AkaData.iBun = orgData.iBun;
            AkaData.fromPS = orgData.fromPS;
            AkaData.manuHiki = orgData.manuHiki;
            AkaData.DoRirekiKo = orgData.DoRirekiKo;
            AkaData.Seiban = orgData.Seiban;
            AkaData.BEda = orgData.BEda;
            AkaData.Note = orgData.Note;
            // Util.SetAkaData_WATRN receives the row last, after every copied value is in place.
            this.Util.SetAkaData_WATRN(AkaData);
        }

        /// <summary>
        /// Builds a new HAct row in DataSet from the Hiki row PData.
        /// </summary>
        public void SetNewData(ActTable DataSet, DataRowEditor PData)
        {
            DataSet.HID = PData.HID;
            DataSet.POrder = PData.POrder;
            DataSet.ProcessBranch = PData.ProcessBranch;
            DataSet.Code = PData.Code;
            DataSet.OyaCode = PData.OyaCode;
            DataSet.Bumo = PData.Bumo;
            // Uses HikiMotoRc, not PData, for the item lookup, so HikiMotoRc must already describe
            // the same Hiki row.
            this.AKUBUSet(this.HikiMotoRc.Code, this.HikiMotoRc.Bumo, DataSet);
            DataSet.Seiban = PData.Seiban;
            DataSet.BEda = PData.BEda;
            // Without the usage check, the quantity defaults to what is still open on the Hiki
            // row: KeyVolume 10 and ActualQuantity 4 give 6 in both UnitPrice and
            // OriginalUnitPrice.
            if (!this.Config.DoCheckHikiSiyou)
            {
                decimal num = PData.KeyVolume - PData.ActualQuantity;
                DataSet.UnitPrice = num;
                DataSet.OriginalUnitPrice = num;
            }
            DataSet.IDate = AppGlobals.Today19S;
            DataSet.FDate = AppGlobals.Today19S;
            // manuHiki and DoRirekiKo follow the Hiki row only when the Rireki option is on;
            // otherwise both are 0, which skips the source-link steps below.
            if (AppStartup.Opt.Rireki)
            {
                DataSet.manuHiki = PData.DoRirekiKo;
                DataSet.DoRirekiKo = PData.DoRirekiKo;
            }
            else
            {
                DataSet.manuHiki = 0;
                DataSet.DoRirekiKo = 0;
            }
            DataSet.Note = PData.Note;
            // The iPOrder, iEda, iBun and fromPS source link is taken over only when the Slip row
            // of this order and branch has DORIREKIOYA 2.
            if (DataSet.DoRirekiKo == 1)
            {
                if (Database.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(PData.POrder) + " and PEDA=" + PData.ProcessBranch.ToString()) == 2)
                {
                    DataSet.iPOrder = PData.iPOrder;
                    DataSet.iEda = PData.iEda;
                    DataSet.iBun = PData.iBun;
                    DataSet.fromPS = PData.fromPS;
                }
            }
            // With manuHiki 1 the Hokan comes from the SAct source row if one is found and
            // otherwise stays as it was; in the other case Hokan is the Hiki row's and HPrice is
            // the Zaik ATUMIPRICE for that code and Hokan.
            if (DataSet.manuHiki == 1)
            {
                if (this.ActionSet.UAct_SActData.FindPOrderEdaKBanBun(DataSet.iPOrder, DataSet.iEda, 0, DataSet.iBun))
                {
                    DataSet.Hokan = this.ActionSet.UAct_SActData.Hokan;
                }
            }
            else
            {
                DataSet.Hokan = PData.Hokan;
                DataSet.HPrice = Database.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(DataSet.Code) + " and HOKAN=" + Database.MojiIns(DataSet.Hokan));
            }
        }

        /// <summary>
        /// Sets AccountClass2 from the item's DefaultAKu2, but only for a non-empty code on an
        /// added or modified row whose item row is found with a non-blank value; in every other
        /// case AccountClass2 is left unchanged.
        /// </summary>
        public void AKUBUSet(string dCode, string dBumo, DataRowEditor Data)
        {
            if (TextExtensions.isNotNull(dCode) && TextExtensions.In(Data.DbState, new DataRowState[] { DataRowState.Modified, DataRowState.Added }))
            {
                string str = "";
                if (this.ActionSet.UAct_ItemData.FindCodeBumoH(dCode, dBumo, true))
                {
                    this.ActionSet.UAct_ItemData.DefaultAKu.ToUpper();
                    str = this.ActionSet.UAct_ItemData.DefaultAKu2;
                }
                if (!TextExtensions.isNull(str.Trim()))
                {
                    Data.AccountClass2 = str;
                }
            }
        }

        /// <summary>
        /// Returns how much may still be booked as H for one order, branch and BUN: the usable
        /// quantity from Database.UseHikiVol less the JITU already on H rows of that code and Bumo.
        /// </summary>
        public decimal CalcHikiSiyou(string dPOrder, int dEda, int dBun, string dCode, string dBumo)
        {
            decimal num;
            decimal num3 = Database.GetDcm("select JITU from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(dPOrder) + " and PEDA=" + dEda.ToString() + " and BUN=" + dBun.ToString());
            decimal hikiLotsFloat = Database.GetHikiLotsFloat(dCode, dBumo, out bool flag);
            // A zero SAct JITU yields 0, so any positive Jitu then exceeds the limit in
            // NewActCheck.
            if (num3 == 0M)
            {
                num = 0M;
            }
            else
            {
                decimal num4 = Database.GetDcm("select KVOL from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(dPOrder) + " and PEDA=" + dEda.ToString());
                decimal num5 = Database.GetDcm("select KVOL from " + AppStartup.HikiTbl + " where PORDER=" + Database.MojiIns(dPOrder) + " and PEDA=" + dEda.ToString());
                // UseHikiVol combines Slip KVOL, Hiki KVOL, the SAct JITU and the item's lot
                // settings from GetHikiLotsFloat. Example: if it returns 12 and H rows already
                // hold 5, the result is 7 and NewActCheck rejects a Jitu above 7.
                decimal num6 = Database.UseHikiVol(num4, num5, num3, hikiLotsFloat, flag);
                decimal num2 = Database.GetDcm("select sum(JITU) from " + AppStartup.HActTbl + " where PORDER=" + Database.MojiIns(dPOrder) + " and PEDA=" + dEda.ToString() + " and BUN=" + dBun.ToString() + " and CODE=" + Database.MojiIns(dCode) + " and BUMO=" + Database.MojiIns(dBumo) + " and AKUBU=" + Database.MojiIns("H"));
                num = num6 - num2;
            }
            return num;
        }

        /// <summary>
        /// Runs every check on Nrc before posting and returns true only when all pass; each failure
        /// calls Err.Exit, and where a return follows, the result is false. It reads HikiMotoRc,
        /// HActOrgRc, OrgHActrc and AkaMotoRc, so callers set those first, and it may change Nrc
        /// through ref (Hokan, fromPS, FTime).
        /// </summary>
        public bool NewActCheck(DataRowEditor PData, ref THActRc Nrc, TDMode DMode, bool Tana, bool DaitaiMode = false)
        {
            int num7 = 0;
            bool flag2;
            int num18;
            string text11;
            bool flag3 = false;
            // Order, branch, BUN and code of the entry, appended to many of the messages below.
            string str = MessageTranslator.TransMsg(0x223e) + Nrc.POrder + MessageTranslator.TransMsg(0x4060) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString() + MessageTranslator.TransMsg(10) + Nrc.Code;
            string str2 = "";
            string sMoji = "";
            string sMoji2 = "";
            string str9 = "";
            decimal num = 0M;
            decimal d = 0M;
            decimal num17 = 0M;
            // When reading from a text file, messages are prefixed with the current row number.
            if (AppGlobals.TextReadWrite)
            {
                str9 = MessageTranslator.TransMsg(0x97e3) + " " + AppGlobals.TextReadRowNum.ToString() + MessageTranslator.TransMsg(0x73e8) + ": ";
            }
            else
            {
                str9 = "";
            }
            // C rows, and A rows reversing a C row, are not tied to a Hiki row, so only the other
            // rows reload it by HikiMotoRc.HID.
            if (Nrc.AKubu != "C")
            {
                if ((Nrc.AKubu != "A") || (Nrc.AKubu2 != "C"))
                {
                    if (!PData.GetSQL("select * from " + AppStartup.HikiTbl + " where HID=" + this.HikiMotoRc.HID.ToString(), false, null))
                    {
                        AppStartup.Err.Exit(AppGlobals.NoTarget + MessageTranslator.TransMsg(0x160) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(10) + Nrc.Code);
                        return flag3;
                    }
                    // Order and branch must match. A different code is tolerated in DaitaiMode, or
                    // for MinusJitu entered on screen; in text reading a code mismatch is rejected
                    // unless DaitaiMode is set.
                    if ((PData.POrder != Nrc.POrder) || (PData.ProcessBranch != Nrc.PEda) || (!((PData.Code == Nrc.Code) | DaitaiMode) && (AppGlobals.TextReadWrite || (DMode != TDMode.MinusJitu))))
                    {
                        AppStartup.Err.Exit(AppGlobals.NoTarget + MessageTranslator.TransMsg(0x160) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(10) + Nrc.Code);
                        return flag3;
                    }
                    // In DaitaiMode a substituted code is refused when the Hiki row has DoRirekiKo
                    // 1 and a PICKKU 12 or 13 row whose FROMPS ends in H.
                    if (((PData.Code != Nrc.Code) & DaitaiMode) && (PData.DoRirekiKo == 1) && Database.ExistsSQL("select CODE from " + AppStartup.HikiTbl + " where HID=" + PData.HID.ToString() + " and PICKKU in (12,13) and FROMPS like " + Database.MojiIns("%H")))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0xb644) + "\r\n" + MessageTranslator.TransMsg(0xb645) + "\r\n" + MessageTranslator.TransMsg(0x6cb) + "=" + PData.Code + " HID=" + PData.HID.ToString());
                    }
                    // HikiMotoRc is refreshed from the row just read, so the quantity checks
                    // further down use current TJitu.
                    this.SetMotoRc((HikiTable)PData, ref this.HikiMotoRc);
                    if (PData.PSumi == "N")
                    {
                        flag3 = false;
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0xb83c) + "\r\n" + MessageTranslator.TransMsg(0x160) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString());
                        return flag3;
                    }
                }
            }
            // C rows of seiban items: the Slip DOSEIBAN of the order must allow them, and the row
            // needs an iPOrder, a code different from OyaCode, and equal Jitu and Jitu0.
            if ((Nrc.AKubu == "C") && TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                int? doSeiban = Database.GetIntEx("Select DOSEIBAN from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(Nrc.POrder, Nrc.PEda, ""));
                // A missing DOSEIBAN skips this test; 0 is refused outright and 1 is refused when
                // the item's DoSeiban is in bs_SeibanSet.
                if (doSeiban.HasValue)
                {
                    switch (this.Util.ConvI(doSeiban))
                    {
                        case 0:
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0xaa4f) + "\r\n" + MessageTranslator.TransMsg(0x160) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(0x76) + Nrc.Code + MessageTranslator.TransMsg(0x9bdf) + Nrc.OyaCode);
                            break;

                        case 1:
                            if (TextExtensions.In(Nrc.DoSeiban, AppGlobals.bs_SeibanSet))
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(0xaa50) + "\r\n" + MessageTranslator.TransMsg(0x160) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(0x76) + Nrc.Code + MessageTranslator.TransMsg(0x9bdf) + Nrc.OyaCode);
                            }
                            break;
                    }
                }
                if (TextExtensions.isNull(Nrc.iPOrder))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0xaa51) + "\r\n" + MessageTranslator.TransMsg(0x323c) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString());
                }
                if (Nrc.Code == Nrc.OyaCode)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0xaa52) + "\r\n" + MessageTranslator.TransMsg(0x323c) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString());
                }
                if (Nrc.Jitu != Nrc.Jitu0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0xaa53) + "\r\n" + MessageTranslator.TransMsg(0x323c) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString());
                }
                // The capacity check below is skipped when fromPS is P and the PAct row has KUBU
                // H, or when no Slip row exists for iPOrder, iEda and the code.
                flag2 = false;
                if (Nrc.fromPS == "P")
                {
                    flag2 = Database.GetStr("Select KUBU from " + AppStartup.PActTbl + " where " + Database.MakePOrderECodeBStr(Nrc.iPOrder, Nrc.iEda, Nrc.Code, Nrc.iBun, "")) == "H";
                    if (!flag2)
                    {
                        flag2 = Database.GetStrEx("Select PORDER from " + AppStartup.SlipTbl + " where " + Database.MakePOrderECodeStr(Nrc.iPOrder, Nrc.iEda, Nrc.Code, "")) == null;
                    }
                }
                if (!flag2)
                {
                    // Slip KVOL0-HVOL of the source order plus the Jitu0 held in HActOrgRc must
                    // cover Jitu0. Example: 3 open plus 2 old gives 5, so a Jitu0 of 6 is refused.
                    decimal num10 = Database.GetDcm("Select KVOL0-HVOL from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(Nrc.iPOrder, Nrc.iEda, 0, ""));
                    if ((num10 + this.HActOrgRc.Jitu0) < Nrc.Jitu0)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0xaa54) + "\r\n" + MessageTranslator.TransMsg(0xaa55) + Nrc.iPOrder + MessageTranslator.TransMsg(0xaa56) + Nrc.iEda.ToString() + "  " + MessageTranslator.TransMsg(0xaa57) + this.Util.ConvS(num10 + this.HActOrgRc.Jitu0, false));
                    }
                }
            }
            // Called for every row that reaches this point, with the Hiki row's Seiban and BEda.
            Database.ChkSeibanFinished(PData.Seiban, PData.BEda);
            // H entries are refused once any HAct row on the same HID has AKUBU N, J or K.
            if ((Nrc.AKubu == "H") && (0 < Database.GetInt("select count(AID) from " + AppStartup.HActTbl + " where HID=" + Nrc.HID.ToString() + " and AKUBU in (" + Database.MojiIns("N") + "," + Database.MojiIns("J") + "," + Database.MojiIns("K") + ")")))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x21c5) + "\r\n" + MessageTranslator.TransMsg(0x21c6) + "\r\n" + str);
                return flag3;
            }
            // H entries are also refused when the Slip row for the Hiki row's order, branch and
            // WCode has TJITUM above 0, unless HikiKu is 8 or 9.
            if ((Nrc.AKubu == "H") && TextExtensions.NotIn(PData.HikiKu, new int[] { 8, 9 }) && (0M < Database.GetDcm("select TJITUM from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEWStr(PData.POrder, PData.ProcessBranch, PData.WCode, ""))))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0xb481) + "\r\n" + MessageTranslator.TransMsg(0xb482) + "\r\n" + str);
                return flag3;
            }
            // GetAKubu combines AKubu and AKubu2 into the effective class; its first character
            // must be one of ssCanInputAKubu.
            str2 = this.Util.GetAKubu(Nrc.AKubu, Nrc.AKubu2);
            if (!TextExtensions.In(this.Util.Character(str2), this.ssCanInputAKubu))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x76e5) + "\r\n" + str + "\r\n" + MessageTranslator.TransMsg(0x3ba3) + TextExtensions.CommaText(this.ssCanInputAKubu));
                return flag3;
            }
            if (Nrc.Code == "")
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x1aa));
                return flag3;
            }
            // Dates are compared as strings, so FDate and the configured boundaries must share one
            // fixed format for the ordering to hold.
            if (string.Compare(Nrc.FDate, this.Config.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Exit(AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n" + str + MessageTranslator.TransMsg(0x223f) + Nrc.FDate);
            }
            // With NoInputLastMonthJitu set, an FDate before TogetuStartDate is refused; with
            // NoInputNextMonthJitu set, an FDate after TogetuEndDate is refused.
            if (this.Config.NoInputLastMonthJitu && (string.Compare(Nrc.FDate, this.Config.TogetuStartDate) < 0))
            {
                AppStartup.Err.Exit(AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + str + MessageTranslator.TransMsg(0x223f) + Nrc.FDate);
                return flag3;
            }
            if (this.Config.NoInputNextMonthJitu && (string.Compare(Nrc.FDate, this.Config.TogetuEndDate) > 0))
            {
                AppStartup.Err.Exit(AppGlobals.MsgDoNotInputNextMonth + "\r\n" + str + MessageTranslator.TransMsg(0x223f) + Nrc.FDate);
                return flag3;
            }
            // Only New and Modi check the time; SetTimeFormatChk gets FTime by ref and may rewrite
            // it.
            if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.Modi }) && !this.Util.SetTimeFormatChk(ref Nrc.FTime))
            {
                AppStartup.Err.Exit(str9 + MessageTranslator.TransMsg(0xb578) + "\r\n" + str + MessageTranslator.TransMsg(0xb579) + Nrc.FTime);
            }
            // A blank Hokan is allowed only for DoRirekiKo rows or rows with a source iPOrder,
            // whose Hokan is filled from the source row further down.
            if (((Nrc.Hokan == "") && (Nrc.DoRirekiKo != 1)) && (Nrc.iPOrder == ""))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x1ac));
                return flag3;
            }
            // A MinusJitu entry must be zero or have the opposite sign of the row it reverses, and
            // may not exceed it in size. Example: original Jitu0 5 allows -3 and -5, and refuses
            // -6 (too large) and 2 (5 × 2 > 0).
            if (DMode == TDMode.MinusJitu)
            {
                if (((Nrc.Jitu0 * this.AkaMotoRc.Jitu0) > 0M) || ((Math.Abs(Nrc.Jitu0) > Math.Abs(this.AkaMotoRc.Jitu0)) || (Math.Abs(Nrc.Jitu) > Math.Abs(this.AkaMotoRc.Jitu))))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x922c));
                }
            }
            // DoRirekiKo rows need a traceable source.
            if (Nrc.DoRirekiKo == 1)
            {
                // A C row with no SAct and no Slip row for its order is refused unless
                // CanInputRireNoOyaHAct is set; in that case a notice goes through MsgIkkatu and
                // the checks continue.
                if ((Nrc.AKubu == "C") && !this.ActionSet.UAct_SActData.FindPOrderEdaKBanBun(Nrc.POrder, Nrc.PEda, 0, Nrc.Bun) && !this.ActionSet.UAct_SlipData.FindPOrderEdaKBan(Nrc.POrder, Nrc.PEda, 0))
                {
                    if (!this.Config.CanInputRireNoOyaHAct)
                    {
                        flag3 = false;
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0x5ec0) + "\r\n" + MessageTranslator.TransMsg(0x475f) + "\r\n" + MessageTranslator.TransMsg(0x7f89) + "\r\n" + MessageTranslator.TransMsg(0xa448));
                        return flag3;
                    }
                    this.Util.MsgIkkatu(null, AppGlobals.TextReadWrite | Tana, MessageTranslator.TransMsg(0x5ec1) + "\r\n" + MessageTranslator.TransMsg(0x323c) + Nrc.POrder + " " + MessageTranslator.TransMsg(0x8789) + this.Util.ConvS(Nrc.PEda, false) + " " + MessageTranslator.TransMsg(0x2245) + this.Util.ConvS(Nrc.Bun, false) + " " + MessageTranslator.TransMsg(0x64c) + Nrc.Code, null);
                }
                // A DoRirekiKo row that moves quantity (Jitu0 non-zero) must name its source
                // iPOrder; the detailed hint is left out of the message when reading text.
                if ((Nrc.iPOrder == "") && (Nrc.Jitu0 != 0M))
                {
                    if (Nrc.AKubu == "C")
                    {
                        sMoji = MessageTranslator.TransMsg(0x46d9) + MessageTranslator.TransMsg(0x18b) + Nrc.Code;
                    }
                    else
                    {
                        sMoji = MessageTranslator.TransMsg(0x1b3) + Nrc.Code + "\r\n" + MessageTranslator.TransMsg(0x366c);
                    }
                    if (AppGlobals.TextReadWrite)
                    {
                        sMoji2 = "";
                    }
                    else
                    {
                        sMoji2 = "\r\n" + MessageTranslator.TransMsg(0x84ee) + "\r\n" + sMoji;
                    }
                    flag3 = false;
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x84ef) + sMoji2);
                    return flag3;
                }
                // num7 is the Slip DORIREKIOYA for non-C rows and 0 for C rows; it stays 0 when
                // DoRirekiKo is not 1, and the availability formula below adds Nrc.Jitu only when
                // it is 2.
                if (Nrc.AKubu != "C")
                {
                    num7 = Database.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString());
                }
                else
                {
                    num7 = 0;
                }
                // With DORIREKIOYA 2 on a non-A row, the source link and Jitu must equal the Hiki
                // row's iPOrder, iEda, iBun, fromPS and KeyVolume.
                if ((num7 == 2) && (Nrc.AKubu != "A"))
                {
                    if ((Nrc.iPOrder != PData.iPOrder) || (Nrc.iEda != PData.iEda) || (Nrc.iBun != PData.iBun) || (Nrc.fromPS != PData.fromPS) || (Nrc.Jitu != PData.KeyVolume))
                    {
                        flag3 = false;
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4a0f) + "\r\n" + MessageTranslator.TransMsg(0x84f0) + "\r\n" + MessageTranslator.TransMsg(0x4a11));
                        return flag3;
                    }
                }
            }
            // For seiban items an H row must point at the right source: the Hiki row's own order
            // and branch when its PickKu is in PickKoByPoSet, otherwise the Hiki row's iPOrder and
            // iEda. iBun 0 is refused for every seiban row.
            if (TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                if (Nrc.AKubu == "H")
                {
                    if (TextExtensions.In(PData.PickKu, AppGlobals.PickKoByPoSet))
                    {
                        if ((Nrc.iPOrder != PData.POrder) || (Nrc.iEda != PData.ProcessBranch))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0xd6e4));
                        }
                    }
                    else if ((Nrc.iPOrder != PData.iPOrder) || (Nrc.iEda != PData.iEda))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0x9b3c));
                    }
                }
                if (Nrc.iBun == 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x99fe));
                }
            }
            // The source-row check runs for DoRirekiKo or seiban rows, except DoRirekiKo rows with
            // no iPOrder and zero Jitu0, which the earlier check lets through.
            if ((Nrc.DoRirekiKo == 1) || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                if ((Nrc.DoRirekiKo != 1) || (Nrc.iPOrder != "") || (Nrc.Jitu0 != 0M))
                {
                    // fromPS S or blank is looked up in SAct first; a blank fromPS that finds
                    // nothing there falls through to the PAct lookup.
                    if (TextExtensions.In(Nrc.fromPS, new string[] { "S", "" }) && this.ActionSet.UAct_SActData.FindPOrderPEdaKBanBunA(Nrc.iPOrder, Nrc.iEda, 0, Nrc.iBun))
                    {
                        // The source must carry the same code, and the same Hokan when one was
                        // given; a blank Hokan and a blank fromPS are filled from the source row.
                        if (Nrc.Code != this.ActionSet.UAct_SActData.Code)
                        {
                            flag3 = false;
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x84f1) + "\r\n" + MessageTranslator.TransMsg(0x2d2e) + this.ActionSet.UAct_SActData.Code);
                            return flag3;
                        }
                        if ((Nrc.Hokan != "") && (Nrc.Hokan != this.ActionSet.UAct_SActData.Hokan))
                        {
                            flag3 = false;
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x84f2) + "\r\n" + MessageTranslator.TransMsg(0x2d30) + this.ActionSet.UAct_SActData.Hokan);
                            return flag3;
                        }
                        if (Nrc.Hokan == "")
                        {
                            Nrc.Hokan = this.ActionSet.UAct_SActData.Hokan;
                        }
                        if (TextExtensions.isNull(Nrc.fromPS))
                        {
                            Nrc.fromPS = "S";
                        }
                        // Available = OriginalUnitPrice - TotalVolume - KariUVol of the source
                        // row, plus Jitu when DORIREKIOYA is 2, plus the old Jitu0 in Modi.
                        // Example: 10 - 4 - 2 = 4, plus 1 old gives 5; Jitu0 5.5 exceeds that by
                        // 0.5 and is refused when Gosa is smaller.
                        num = (this.ActionSet.UAct_SActData.OriginalUnitPrice - this.ActionSet.UAct_SActData.TotalVolume) - this.ActionSet.UAct_SActData.KariUVol;
                        if (num7 == 2)
                        {
                            num += Nrc.Jitu;
                        }
                        if (DMode == TDMode.Modi)
                        {
                            num += this.HActOrgRc.Jitu0;
                        }
                        if ((Nrc.Jitu0 - num) > this.Config.Gosa)
                        {
                            flag3 = false;
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x396e) + "\r\n" + MessageTranslator.TransMsg(0xb517) + "=" + this.Util.ConvS(num, false) + " (" + MessageTranslator.TransMsg(0x7d58) + "=" + this.Util.ConvS(this.ActionSet.UAct_SActData.OriginalUnitPrice, false) + " " + MessageTranslator.TransMsg(0x88cf) + "=" + this.Util.ConvS(this.ActionSet.UAct_SActData.TotalVolume, false) + " " + MessageTranslator.TransMsg(0x88d0) + "=" + this.Util.ConvS(this.ActionSet.UAct_SActData.KariUVol, false) + ")");
                            return flag3;
                        }
                    }
                    else if (TextExtensions.In(Nrc.fromPS, new string[] { "P", "" }) && this.PActData.GetSQLw("Select * from " + AppStartup.PActTbl + " where " + Database.MakePOrderECodeBStr(Nrc.iPOrder, Nrc.iEda, Nrc.Code, Nrc.iBun, "")))
                    {
                        if (Nrc.Code != this.PActData.Code)
                        {
                            flag3 = false;
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x84f1) + "\r\n" + MessageTranslator.TransMsg(0x2d2e) + this.PActData.Code);
                            return flag3;
                        }
                        if ((Nrc.Hokan != "") && (Nrc.Hokan != this.PActData.Hokan))
                        {
                            flag3 = false;
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x84f2) + "\r\n" + MessageTranslator.TransMsg(0x2d30) + this.PActData.Hokan);
                            return flag3;
                        }
                        if (Nrc.Hokan == "")
                        {
                            Nrc.Hokan = this.PActData.Hokan;
                        }
                        if (TextExtensions.isNull(Nrc.fromPS))
                        {
                            Nrc.fromPS = "P";
                        }
                        // Same rule for a PAct source, except that KariUVol is not deducted when
                        // the Hiki row's PickKu is in PickKoSet and a Pick row exists for this
                        // order, branch and code.
                        num = (this.PActData.OriginalUnitPrice - this.PActData.TotalVolume) - this.PActData.KariUVol;
                        if (TextExtensions.In(PData.PickKu, AppGlobals.PickKoSet) && Database.ExistsSQL(" select CODE from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(Nrc.POrder, Nrc.PEda, Nrc.Code, "")))
                        {
                            num = this.PActData.OriginalUnitPrice - this.PActData.TotalVolume;
                        }
                        if (num7 == 2)
                        {
                            num += Nrc.Jitu;
                        }
                        if (DMode == TDMode.Modi)
                        {
                            num += this.HActOrgRc.Jitu0;
                        }
                        if ((Nrc.Jitu0 - num) > this.Config.Gosa)
                        {
                            flag3 = false;
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x396e) + "\r\n" + MessageTranslator.TransMsg(0x2d31) + this.Util.ConvS(num, false) + " (" + MessageTranslator.TransMsg(0x32be) + "=" + this.Util.ConvS(this.PActData.OriginalUnitPrice, false) + " " + MessageTranslator.TransMsg(0x88cf) + "=" + this.Util.ConvS(this.PActData.TotalVolume, false) + " " + MessageTranslator.TransMsg(0x88d0) + "=" + this.Util.ConvS(this.PActData.KariUVol, false) + ")");
                            return flag3;
                        }
                    }
                    else
                    {
                        // Neither source table holds the referenced row, so the entry is refused
                        // with fromPS and the iPOrder/iEda/iBun triple in the message.
                        flag3 = false;
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(0x84f3) + MessageTranslator.TransMsg(0x41de) + Nrc.fromPS + "\r\n" + Nrc.iPOrder + "/" + Nrc.iEda.ToString() + "/" + Nrc.iBun.ToString());
                        return flag3;
                    }
                }
            }
            // Loads the Zaik row for this code and Hokan into UAct_ZaikData; without one the entry
            // is refused.
            if (!this.ActionSet.UAct_ZaikData.GetSQLw("SELECT * FROM " + AppStartup.ZaikTbl + " WHERE CODE=" + Database.MojiIns(Nrc.Code) + " and HOKAN=" + Database.MojiIns(Nrc.Hokan) + " ORDER BY HOKAN"))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x2228));
                return flag3;
            }
            // The item row for code and Bumo must exist; FindCodeBumoH also makes it current in
            // UAct_ItemData.
            if (!this.ActionSet.UAct_ItemData.FindCodeBumoH(Nrc.Code, Nrc.Bumo, true))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x748b));
                return flag3;
            }
            // Apart from A, the effective class's first character must be in HikiKubuSet.
            if ((Nrc.AKubu != "A") && !TextExtensions.In(this.Util.Character(Nrc.AKubu), AppGlobals.HikiKubuSet))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x27bc) + "\r\n" + str);
                return flag3;
            }
            if ((Nrc.AKubu == "H") && (PData.HikiKu == 9))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x456c));
                return flag3;
            }
            // An entry with both quantities zero would change nothing and is refused.
            if ((Nrc.Jitu == 0M) && (Nrc.Jitu0 == 0M))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x47c2));
                return flag3;
            }
            // For non-C rows, Jitu may exceed the open Hiki quantity KVol - (TJitu - old Jitu) by
            // at most Gosa. Example: KVol 10, TJitu 7 and an old row of 3 leave 6 open, so 6.5 is
            // refused.
            if ((Nrc.AKubu != "C") && ((Nrc.Jitu - (this.HikiMotoRc.KVol - (this.HikiMotoRc.TJitu - this.OrgHActrc.Jitu))) > this.Config.Gosa))
            {
                flag3 = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x456e) + this.Util.ConvS(this.HikiMotoRc.KVol - (this.HikiMotoRc.TJitu - this.OrgHActrc.Jitu), false));
                return flag3;
            }
            // A negative H entry on a positive Hiki row may not drive TJitu below zero: TJitu 2,
            // Jitu -3 and no old row give -1 and are refused.
            if ((Nrc.AKubu == "H") && (Nrc.Jitu < 0M) && (this.HikiMotoRc.KVol > 0M) && (((this.HikiMotoRc.TJitu + Nrc.Jitu) - this.OrgHActrc.Jitu) < 0M))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x422d) + "\r\n" + MessageTranslator.TransMsg(0x422e));
                return flag3;
            }
            // IsTargetToChkHikiLimit sets the limit percentage num17 and decides whether the check
            // applies. ChkHikiLimit then gets the new Jitu and Jitu0 plus the sums of every other
            // HAct row on this order, branch and BUN, with the current AID excluded so a modified
            // row is not counted twice.
            if (this.ActionSet.IsTargetToChkHikiLimit(ref num17, Nrc.Code, Nrc.Bumo))
            {
                num18 = this.ActionSet.ChkHikiLimit(num17, Nrc.Jitu + Database.GetDcm("Select sum(JITU)  from " + AppStartup.HActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString() + " and BUN=" + Nrc.Bun.ToString() + " and " + Database.NotEqOrNull("AID", Nrc.AID.ToString())), Nrc.Jitu0 + Database.GetDcm("Select sum(JITU0) from " + AppStartup.HActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString() + " and BUN=" + Nrc.Bun.ToString() + " and " + Database.NotEqOrNull("AID", Nrc.AID.ToString())), Nrc.AKubu, new string[0]);
                // Results 1 and -1 both fail the limit, with different texts. With
                // HikiLimitCancelInput the entry is refused; otherwise a yes/no dialog lets the
                // user go on, and answering no returns false. Any other result passes.
                switch (num18)
                {
                    case 1:
                        if (this.Config.HikiLimitCancelInput)
                        {
                            text11 = str9 + MessageTranslator.TransMsg(0x9da8) + "\r\n" + MessageTranslator.TransMsg(0x61ca) + "\r\n" + str + " " + MessageTranslator.TransMsg(0x422c) + this.Util.ConvS(num17, false) + "%";
                            AppStartup.Err.Exit(text11);
                            return flag3;
                        }
                        text11 = str9 + MessageTranslator.TransMsg(0x9da9) + "\r\n" + MessageTranslator.TransMsg(0x88d) + "\r\n" + str + " " + MessageTranslator.TransMsg(0x422c) + this.Util.ConvS(num17, false) + "%";
                        if (!this.Util.MsgDlgSwYesNo(!AppGlobals.TextReadWrite, text11, null))
                        {
                            return flag3;
                        }
                        break;

                    case -1:
                        if (this.Config.HikiLimitCancelInput)
                        {
                            text11 = str9 + MessageTranslator.TransMsg(0x9da8) + "\r\n" + MessageTranslator.TransMsg(0x61cd) + "\r\n" + str + " " + MessageTranslator.TransMsg(0x422c) + this.Util.ConvS(num17, false) + "%";
                            AppStartup.Err.Exit(text11);
                            return flag3;
                        }
                        text11 = str9 + MessageTranslator.TransMsg(0x9daa) + "\r\n" + MessageTranslator.TransMsg(0x88d) + "\r\n" + str + " " + MessageTranslator.TransMsg(0x422c) + this.Util.ConvS(num17, false) + "%";
                        if (!this.Util.MsgDlgSwYesNo(!AppGlobals.TextReadWrite, text11, null))
                        {
                            return flag3;
                        }
                        break;
                }
            }
            // With ttDoCheckHikiSiyou set, Jitu of non-C rows may not exceed CalcHikiSiyou for
            // this order, branch, BUN, code and Bumo.
            if (this.ttDoCheckHikiSiyou && (Nrc.AKubu != "C"))
            {
                d = this.CalcHikiSiyou(Nrc.POrder, Nrc.PEda, Nrc.Bun, Nrc.Code, Nrc.Bumo);
                if (Nrc.Jitu > d)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x76e6) + "\r\n" + MessageTranslator.TransMsg(0x275b) + this.Util.ConvS(d, false));
                    flag3 = false;
                    return flag3;
                }
            }
            flag3 = true;
            return flag3;
        }

        /// <summary>
        /// Cross-checks the Hiki row's TJITU against the HAct rows booked on it; C rows are not
        /// checked and return true.
        /// </summary>
        public bool TJituCheck(THActRc Rc)
        {
            bool flag;
            if (TextExtensions.In(Rc.AKubu, new string[] { "C" }))
            {
                flag = true;
            }
            else
            {
                decimal num = Database.GetDcm("Select TJITU from " + AppStartup.HikiTbl + " where HID=" + Rc.HID.ToString());
                // Sums JITU of H rows and of A rows whose AKUBU2 is H, since both kinds are added
                // to TJITU by NewAct.
                decimal num2 = Database.GetDcm("Select Sum(JITU) from " + AppStartup.HActTbl + " where HID=" + Rc.HID.ToString() + " and ((AKUBU=" + Database.MojiIns("H") + ")or(AKUBU=" + Database.MojiIns("A") + " and AKUBU2=" + Database.MojiIns("H") + "))");
                // Passes only when the difference is strictly below Gosa: TJITU 10 against a sum
                // of 9.9995 passes with Gosa 0.001, while a difference of exactly Gosa fails.
                flag = Math.Abs(num - num2) < this.Config.Gosa;
                if (!flag)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x3839) + "\r\n" + MessageTranslator.TransMsg(6) + Rc.POrder + MessageTranslator.TransMsg(2) + Rc.PEda.ToString() + MessageTranslator.TransMsg(0x76) + Rc.Code + " " + MessageTranslator.TransMsg(0x2c06) + this.Util.ConvS(num, false) + MessageTranslator.TransMsg(0x76ad) + this.Util.ConvS(num2, false) + "\r\n" + MessageTranslator.TransMsg(0x3094) + "\r\n\r\n" + MessageTranslator.TransMsg(0x3095) + MessageTranslator.TransMsg(0x3096));
                }
            }
            return flag;
        }

        /// <summary>
        /// Posts a row that NewActCheck accepted: stock first, then the HAct insert for New and
        /// MinusJitu, then the Hiki, source-row and Slip totals. The only false return is when the
        /// stock update fails.
        /// </summary>
        public bool NewAct(DataRowEditor PData, THActRc Nrc, ActTable HActData, TDMode DMode)
        {
            bool flag = false;
            string sMoji = "";
            int num = 0;
            string str5 = "";
            decimal num2 = 0M;
            str5 = this.Util.GetAKubu(Nrc.AKubu, Nrc.AKubu2);
            // HikiZaikMent with +1 applies the stock effect; when it fails, nothing below runs and
            // the method returns false.
            if (!this.ActionSet.HikiZaikMent(Nrc, 1, null, AppGlobals.TextReadWrite, true))
            {
                return flag;
            }
            if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.MinusJitu }))
            {
                // New rows get an OyaCode. An H row takes it from the Hiki row and, on screen,
                // notes in SysNote when a different code was used; a C row takes the SAct code by
                // WCODE, falling back to the Slip code.
                if (DMode == TDMode.New)
                {
                    if (str5 == "H")
                    {
                        HActData.OyaCode = PData.OyaCode;
                        Nrc.OyaCode = HActData.OyaCode;
                        if ((!AppGlobals.TextReadWrite && TextExtensions.isNotNull(PData.Code)) && (PData.Code != Nrc.Code))
                        {
                            Nrc.SysNote = this.Util.BetweenAddStr("\r\n", MessageTranslator.TransMsg(0xb596) + Nrc.Code + "   " + MessageTranslator.TransMsg(0xb46e) + PData.Code, Nrc.SysNote);
                        }
                    }
                    else if (str5 == "C")
                    {
                        HActData.OyaCode = Database.GetStr("Select CODE from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString() + " and BUN=" + Nrc.Bun.ToString() + " and WCODE=" + Database.MojiIns(Nrc.WCode));
                        if (TextExtensions.isNull(HActData.OyaCode))
                        {
                            HActData.OyaCode = Database.GetStr("Select CODE from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda.ToString() + " and WCODE=" + Database.MojiIns(Nrc.WCode));
                        }
                        Nrc.OyaCode = HActData.OyaCode;
                    }
                }
                // A reversal appends the order, branch, BUN and AID of AkaMotoRc to SysNote.
                if (DMode == TDMode.MinusJitu)
                {
                    Nrc.SysNote = this.Util.BetweenAddStr("\r\n", Nrc.SysNote, MessageTranslator.TransMsg(0xb5e2) + this.Util.ConvS(this.AkaMotoRc.POrder, false) + " " + MessageTranslator.TransMsg(0x8789) + this.Util.ConvS(this.AkaMotoRc.PEda, false) + " " + MessageTranslator.TransMsg(0x995a) + this.Util.ConvS(this.AkaMotoRc.Bun, false) + " AID=" + this.Util.ConvS(this.AkaMotoRc.AID, false));
                }
                if (!AppGlobals.TextReadWrite)
                {
                    HActData.MakeUserFldList(HActData);
                }
                // Modi rows are not inserted here; MentHAct_AInptH inserts the changed row before
                // calling NewAct.
                HActData.Insert(Nrc, DMode, true, true, false);
            }
            // Hiki TJITU grows by Jitu for H and A rows, and IDATE is set to today.
            sMoji = " where HID=" + PData.HID.ToString();
            if (TextExtensions.In(this.Util.Character(str5), new string[] { "H", "A" }))
            {
                Database.ExeSQL("Update " + AppStartup.HikiTbl + " set TJITU=" + Database.KakkoF(Nrc.Jitu) + "+TJITU,IDATE=" + Database.MojiIns(AppGlobals.Today19S) + Database.SetInputDate(false) + sMoji);
            }
            // A TJITU mismatch is reported through Err.Pool, and the method carries on.
            if (this.Config.DoTJituCheck && !this.TJituCheck(Nrc))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(0x5932));
            }
            if (str5 == "H")
            {
                if (this.ActionSet.UAct_ItemData.FindCodeBumoH(Nrc.Code, Nrc.Bumo, true))
                {
                    // num2 is what comes off the source row's KARIUVOL: 0 when the Slip
                    // DORIREKIOYA is 1 or not found, Nrc.Jitu when it is 2.
                    if (Nrc.DoRirekiKo == 1)
                    {
                        if (this.ActionSet.UAct_SlipData.FindPOrderEdaKBan(Nrc.POrder, Nrc.PEda, 0))
                        {
                            num = this.ActionSet.UAct_SlipData.DoRirekiOya;
                        }
                        switch (num)
                        {
                            case 1:
                                num2 = 0M;
                                break;

                            case 2:
                                num2 = Nrc.Jitu;
                                break;
                        }
                    }
                    // For a screen entry under a code different from the Hiki row's, the source
                    // row gets TUVOL += Jitu0 and its KARIUVOL is left as it is.
                    if (!AppGlobals.TextReadWrite && TextExtensions.isNotNull(PData.Code) && (PData.Code != Nrc.Code))
                    {
                        if (Nrc.DoRirekiKo == 1)
                        {
                            if (Nrc.fromPS == "S")
                            {
                                sMoji = " where " + Database.MakePOrderEKBStr(Nrc.iPOrder, Nrc.iEda, 0, Nrc.iBun, "");
                                Database.ExeSQL("Update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Nrc.Jitu0) + Database.SetInputDate(false) + sMoji);
                            }
                            else
                            {
                                if (Database.ExistsSQL(" select CODE from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(Nrc.POrder, Nrc.PEda, Nrc.Code, "") + " and PICKKU in (2,3,12,13)"))
                                {
                                    num2 = Nrc.Jitu0;
                                }
                                Database.ExeSQL("Update " + AppStartup.PActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Nrc.Jitu0) + Database.SetInputDate(false) + " where " + Database.MakePOrderECodeBStr(Nrc.iPOrder, Nrc.iEda, Nrc.Code, Nrc.iBun, ""));
                            }
                        }
                        // When the Hiki row itself has DoRirekiKo 1 and a Pick row, the earliest
                        // PAct row by FDATE for the Hiki code that still holds at least Jitu0 of
                        // KARIUVOL gives up that amount; DelAct returns it in the same way.
                        if (PData.DoRirekiKo == 1)
                        {
                            DataRowEditor bubemmbu = new DataRowEditor();
                            if (TextExtensions.In(PData.PickKu, AppGlobals.PickKoSet) && Database.ExistsSQL(" select CODE from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(PData.POrder, PData.ProcessBranch, PData.Code, "")))
                            {
                                if (bubemmbu.GetSQL(" select s.PORDER as IPORDER,s.PEDA as IEDA,s.BUN as IBUN,s.FDATE from " + AppStartup.PActTbl + " s  where (KARIUVOL-" + Database.KakkoF(Nrc.Jitu0) + ") >=0 and  s.CODE=" + Database.MojiIns(PData.Code) + " and  (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) ) and s.PORDER = " + Database.MojiIns(PData.POrder) + " and s.PEDA = " + PData.ProcessBranch.ToString() + " and s.HID = " + PData.HID.ToString() + " and s. HOKAN=" + Database.MojiIns(PData.Hokan) + " order by FDATE", false, null))
                                {
                                    Database.ExeSQL("Update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + Database.KakkoF(Nrc.Jitu0) + Database.SetInputDate(false) + " where " + Database.MakePOrderECodeBStr(bubemmbu.iPOrder, bubemmbu.iEda, PData.Code, bubemmbu.iBun, ""));
                                }
                            }
                        }
                    }
                    else if ((Nrc.DoRirekiKo == 1) || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        // Normal case for DoRirekiKo or seiban rows: TUVOL += Jitu0 and KARIUVOL
                        // -= num2 on the source row.
                        if (Nrc.fromPS == "S")
                        {
                            sMoji = " where " + Database.MakePOrderEKBStr(Nrc.iPOrder, Nrc.iEda, 0, Nrc.iBun, "");
                            Database.ExeSQL("Update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Nrc.Jitu0) + ",KARIUVOL=KARIUVOL-" + Database.KakkoF(num2) + Database.SetInputDate(false) + sMoji);
                        }
                        else
                        {
                            // For a PAct source with a picked Hiki row (PickKu in PickKoSet,
                            // PickVol above 0, Pick row present), the full Jitu comes off
                            // KARIUVOL.
                            if (TextExtensions.In(PData.PickKu, AppGlobals.PickKoSet) && (PData.PickVol > 0M) && Database.ExistsSQL(" select CODE from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(Nrc.POrder, Nrc.PEda, Nrc.Code, "")))
                            {
                                num2 = Nrc.Jitu;
                            }
                            Database.ExeSQL("Update " + AppStartup.PActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Nrc.Jitu0) + ",KARIUVOL=KARIUVOL-" + Database.KakkoF(num2) + Database.SetInputDate(false) + " where " + Database.MakePOrderECodeBStr(Nrc.iPOrder, Nrc.iEda, Nrc.Code, Nrc.iBun, ""));
                        }
                    }
                }
                // Every H row is then passed with the HAct data to MentHikiateHVol_on_Hikiotosi.
                this.ActionSet.MentHikiateHVol_on_Hikiotosi(HActData, DMode, false);
            }
            else if ((str5 == "C") && (Nrc.iPOrder != ""))
            {
                // C rows with a source: TUVOL += Jitu0 on SAct or PAct, plus HAIKI += Jitu0 when
                // the order has no Slip row with KBAN 0.
                string str2 = "";
                if (!Database.ExistsSQL("Select PORDER from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + this.Util.ConvS(Nrc.PEda, false) + " and KBAN=0"))
                {
                    str2 = ",HAIKI=HAIKI+" + Database.KakkoF(Nrc.Jitu0);
                }
                if (Nrc.fromPS == "S")
                {
                    sMoji = " where " + Database.MakePOrderEKBStr(Nrc.iPOrder, Nrc.iEda, 0, Nrc.iBun, "");
                    Database.ExeSQL("Update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Nrc.Jitu0) + str2 + Database.SetInputDate(false) + sMoji);
                }
                else
                {
                    Database.ExeSQL("Update " + AppStartup.PActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Nrc.Jitu0) + str2 + Database.SetInputDate(false) + " where " + Database.MakePOrderECodeBStr(Nrc.iPOrder, Nrc.iEda, Nrc.Code, Nrc.iBun, ""));
                }
                // Seiban items also raise Slip HVOL of the source order, and set SEIBAN and BEDA
                // only where SEIBAN is still null.
                if (TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    Database.ExeSQL("Update " + AppStartup.SlipTbl + " set HVOL=HVOL+" + Database.KakkoF(Nrc.Jitu0) + ",SEIBAN=(case when " + Database.IsNull("SEIBAN", false) + " then " + Database.MojiIns_Cast(PData.Seiban) + " else SEIBAN end) ,BEDA=(case when " + Database.IsNull("SEIBAN", false) + " then " + this.Util.ConvS(PData.BEda, false) + " else BEDA end) " + Database.SetInputDate(false) + " where " + Database.MakePOrderEKStr(Nrc.iPOrder, Nrc.iEda, 0, ""));
                }
            }
            // Reached only on the success path, after every write.
            SharedState.ErrF.Return(null);
            flag = true;
            return flag;
        }

        /// <summary>
        /// Undoes a posted row Orc: Hiki actual quantity, stock, source-row totals and Slip HVOL,
        /// then deletes the HAct row Dst. MentHAct_AInptH uses it for Del and as the first half of
        /// Modi. The opening checks use Err.Pool instead of Err.Exit.
        /// </summary>
        public bool DelAct(DataRowEditor PData, THActRc Orc, DataRowEditor Dst, TDMode DMode)
        {
            bool flag = false;
            string str5 = "";
            string str6 = "";
            string str8 = "";
            int num = 0;
            if (!TextExtensions.In(this.Util.Character(Orc.AKubu), AppGlobals.HikiKubuSet))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(0x27bc));
            }
            if (!TextExtensions.In(this.Util.Character(Orc.AKubu), this.ssCanInputAKubu))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(0x76e5) + "\r\n" + MessageTranslator.TransMsg(0x3ba3) + TextExtensions.CommaText(this.ssCanInputAKubu));
            }
            if (string.Compare(Orc.FDate, this.Config.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + MessageTranslator.TransMsg(0x224c) + Orc.FDate);
            }
            if (this.Config.NoInputLastMonthJitu && (string.Compare(Orc.FDate, this.Config.TogetuStartDate) < 0))
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + MessageTranslator.TransMsg(0x224c) + Orc.FDate);
            }
            if (this.Config.NoInputNextMonthJitu && (string.Compare(Orc.FDate, this.Config.TogetuEndDate) > 0))
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotDelNextMonth + "\r\n" + MessageTranslator.TransMsg(0x224c) + Orc.FDate);
            }
            // Orc.AKubu is replaced by the effective class from GetAKubu, and every test below
            // compares against that value.
            Orc.AKubu = this.Util.GetAKubu(Orc.AKubu, Orc.AKubu2);
            str5 = "select * from " + AppStartup.HikiTbl + " where HID=" + Orc.HID.ToString();
            if (PData.GetSQLw(str5))
            {
                // For H rows the Hiki actual quantity drops by Jitu and must stay within KeyVolume
                // in size: KeyVolume 10, ActualQuantity 4 and Jitu -7 give 11 and stop the update.
                if (Orc.AKubu == "H")
                {
                    PData.ActualQuantity -= Orc.Jitu;
                    if (Math.Abs(PData.ActualQuantity) > Math.Abs(PData.KeyVolume))
                    {
                        str6 = MessageTranslator.TransMsg(0xebc);
                        if (DMode == TDMode.Modi)
                        {
                            str6 = MessageTranslator.TransMsg(0xebd);
                        }
                        AppStartup.Err.Exit(string.Format(MessageTranslator.TransMsg(0xb7fe), str6) + "\r\n" + MessageTranslator.TransMsg(0x160) + Orc.POrder + MessageTranslator.TransMsg(2) + Orc.PEda.ToString() + MessageTranslator.TransMsg(3) + Orc.Bun.ToString() + "\r\n" + string.Format(MessageTranslator.TransMsg(0xb7ff), str6) + this.Util.ConvS(PData.ActualQuantity, false) + " " + MessageTranslator.TransMsg(0x304b) + this.Util.ConvS(PData.KeyVolume, false));
                    }
                    // When nothing remains booked, IDate is cleared, and deleting a seiban Hiki
                    // row that has no Seiban also drops its source link. Otherwise IDate becomes
                    // today.
                    if (PData.ActualQuantity == 0M)
                    {
                        PData.IDate = "";
                        if ((DMode == TDMode.Del) && TextExtensions.In(PData.DoSeiban, AppGlobals.fbs_SeibanSet) && TextExtensions.isNull(PData.Seiban))
                        {
                            PData.iPOrder = "";
                            PData.iEda = 0;
                            PData.iBun = 0;
                        }
                    }
                    else
                    {
                        PData.IDate = AppGlobals.Today19S;
                    }
                    PData.Post(true, false, false);
                }
            }
            else if (Orc.AKubu != "C")
            {
                // A missing Hiki row is tolerated only for C rows.
                this.Util.MsgS(AppGlobals.NoTarget + Orc.POrder, null, null);
                flag = false;
                return flag;
            }
            // Stock is reversed by HikiZaikMent with -1 on HActOrgRc, which MentHAct_AInptH loads
            // from the same row as Orc; without a Zaik row for code and Hokan the method returns
            // false.
            if (this.ActionSet.UAct_ZaikData.FindZaik(Orc.Code, Orc.Hokan, 9))
            {
                if (!this.ActionSet.HikiZaikMent(this.HActOrgRc, -1, null, AppGlobals.TextReadWrite, DMode == TDMode.Del))
                {
                    return flag;
                }
            }
            else
            {
                this.Util.MsgS(AppGlobals.NoTarget + Orc.Code + ":" + Orc.Hokan, null, null);
                flag = false;
                return flag;
            }
            if (Orc.AKubu == "H")
            {
                if (this.ActionSet.UAct_ItemData.FindCodeBumoH(Orc.Code, Orc.Bumo, true))
                {
                    // DORIREKIOYA is read only for DoRirekiKo rows; num stays 0 otherwise.
                    if ((Orc.DoRirekiKo == 1) && this.ActionSet.UAct_SlipData.FindPOrderEdaKBan(Orc.POrder, Orc.PEda, 0))
                    {
                        num = this.ActionSet.UAct_SlipData.DoRirekiOya;
                    }
                    if ((Orc.DoRirekiKo == 1) || TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        // The source row's TotalVolume drops by Jitu0. With DORIREKIOYA 2,
                        // MentKariuvol adjusts KARIUVOL for this HID, and for a picked PAct source
                        // of the same code Jitu goes back onto KARIUVOL, mirroring NewAct.
                        if (Orc.fromPS == "S")
                        {
                            ActTable2 rdr = new ActTable2();
                            if (rdr.GetSQL("select PORDER,PEDA,KBAN,BUN,TUVOL,JITU0,KARIUVOL,INPUTDATE,INPUTUSER from " + AppStartup.SActTbl + " where " + Database.MakePOrderEKBStr(Orc.iPOrder, Orc.iEda, 0, Orc.iBun, ""), false, null))
                            {
                                rdr.TotalVolume -= Orc.Jitu0;
                                if ((Orc.AKubu == "H") && (num == 2))
                                {
                                    this.ActionSet.MentKariuvol(rdr, Orc.HID);
                                }
                                rdr.Post(true, false, false);
                            }
                        }
                        else
                        {
                            PActBusiness rdr2 = new PActBusiness();
                            if (rdr2.GetSQL("select PORDER,PEDA,CODE,BUN,HID,FROMHR,TUVOL,JITU0,KARIUVOL,INPUTDATE,INPUTUSER from " + AppStartup.PActTbl + " where " + Database.MakePOrderECodeBStr(Orc.iPOrder, Orc.iEda, Orc.Code, Orc.iBun, ""), false, null))
                            {
                                rdr2.TotalVolume -= Orc.Jitu0;
                                if ((Orc.AKubu == "H") && (num == 2))
                                {
                                    this.ActionSet.MentKariuvol(rdr2, Orc.HID);
                                }
                                else if (TextExtensions.In(PData.PickKu, AppGlobals.PickKoSet) && (PData.PickVol > 0M) && Database.ExistsSQL(" select CODE from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(Orc.POrder, Orc.PEda, Orc.Code, "")) && (PData.Code == Orc.Code))
                                {
                                    rdr2.KariUVol += Orc.Jitu;
                                }
                            }
                            rdr2.Post(true, false, false);
                        }
                        // MentHikiateHVol_on_Hikiotosi gets the HAct row Dst, with true for the
                        // reversal.
                        this.ActionSet.MentHikiateHVol_on_Hikiotosi((ActTable)Dst, DMode, true);
                    }
                    // Inverse of NewAct's substituted-code path: the earliest PAct row of the Hiki
                    // code with room for Jitu0 (JITU0 - HAIKI at least TUVOL + KARIUVOL + Jitu0)
                    // takes Jitu0 back onto KARIUVOL.
                    if (!AppGlobals.TextReadWrite && (PData.Code != Orc.Code) && (PData.DoRirekiKo == 1))
                    {
                        DataRowEditor bubemmbu = new DataRowEditor();
                        if (TextExtensions.In(PData.PickKu, AppGlobals.PickKoSet) && (PData.PickVol > 0M) && Database.ExistsSQL(" select CODE from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(PData.POrder, PData.ProcessBranch, PData.Code, "")))
                        {
                            if (bubemmbu.GetSQL(" select s.PORDER as IPORDER,s.PEDA as IEDA,s.BUN as IBUN,s.FDATE from " + AppStartup.PActTbl + " s  where (s.JITU0-s.HAIKI)>=(s.TUVOL + s.KARIUVOL+" + Database.KakkoF(Orc.Jitu0) + ") and  s.CODE=" + Database.MojiIns(PData.Code) + " and  (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) ) and s.PORDER = " + Database.MojiIns(PData.POrder) + " and s.PEDA = " + PData.ProcessBranch.ToString() + " and s.HID = " + PData.HID.ToString() + " and s. HOKAN=" + Database.MojiIns(PData.Hokan) + " order by FDATE", false, null))
                            {
                                Database.ExeSQL("Update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + Database.KakkoF(Orc.Jitu0) + Database.SetInputDate(false) + " where " + Database.MakePOrderECodeBStr(bubemmbu.iPOrder, bubemmbu.iEda, PData.Code, bubemmbu.iBun, ""));
                            }
                        }
                    }
                }
            }
            else if ((Orc.AKubu == "C") && (Orc.iPOrder != ""))
            {
                // C rows with a source: TUVOL -= Jitu0 and, when the order has no Slip row with
                // KBAN 0, HAIKI -= Jitu0.
                str8 = "";
                if (!Database.ExistsSQL("Select PORDER from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Orc.POrder) + " and PEDA=" + this.Util.ConvS((object)Orc.PEda, false) + " and KBAN=0"))
                {
                    str8 = ",HAIKI=HAIKI-" + Database.KakkoF(Orc.Jitu0);
                }
                if (Orc.fromPS == "S")
                {
                    Database.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL-" + Database.KakkoF(Orc.Jitu0) + str8 + Database.SetInputDate(false) + " where " + Database.MakePOrderEKBStr(Orc.iPOrder, Orc.iEda, 0, Orc.iBun, ""));
                }
                else
                {
                    Database.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL-" + Database.KakkoF(Orc.Jitu0) + str8 + Database.SetInputDate(false) + " where " + Database.MakePOrderECodeBStr(Orc.iPOrder, Orc.iEda, Orc.Code, Orc.iBun, ""));
                }
                // Seiban items lower Slip HVOL and clear SEIBAN and BEDA once it reaches zero or
                // below: HVOL 5 minus Jitu0 5 gives 0 and clears both.
                if ((Orc.AKubu == "C") && TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    Database.ExeSQL("Update " + AppStartup.SlipTbl + " set HVOL=HVOL-" + Database.KakkoF(Orc.Jitu0) + ",SEIBAN=(case when (HVOL-" + Database.KakkoF(Orc.Jitu0) + ")<=0 then " + Database.MojiIns_Cast("") + " else SEIBAN end) ,BEDA=(case when (HVOL-" + Database.KakkoF(Orc.Jitu0) + ")<=0 then 0 else BEDA end) " + Database.SetInputDate(false) + " where " + Database.MakePOrderEKStr(Orc.iPOrder, Orc.iEda, 0, ""));
                }
            }
            // Dst is deleted only when HikiSameOrder accepts it; in Del mode the two extra flags
            // passed to Delete are true.
            if (this.ActionSet.HikiSameOrder(Orc, Dst))
            {
                Dst.Delete(true, DMode == TDMode.Del, DMode == TDMode.Del);
            }
            if (this.Config.DoTJituCheck && !this.TJituCheck(Orc))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(0x5932));
            }
            // Deleting a seiban C row also deletes its Hiki row, the kind
            // MakeHikiFromHAct_forSeiban creates.
            if (((DMode == TDMode.Del) && (Orc.AKubu == "C")) && TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                Database.ExeSQL("Delete from " + AppStartup.HikiTbl + " where HID=" + this.Util.ConvS((object)Orc.HID, false));
            }
            // Shows order, branch, code and Jitu of the reversed row through MsgF.
            this.Util.MsgF(null, MessageTranslator.TransMsg(0x160) + Orc.POrder + MessageTranslator.TransMsg(2) + Orc.PEda.ToString() + MessageTranslator.TransMsg(0x18b) + Orc.Code + MessageTranslator.TransMsg(15) + this.Util.ConvS((object)Orc.Jitu, false));
            Database.ChkSeibanFinished(PData.Seiban, PData.BEda);
            SharedState.ErrF.Return(null);
            flag = true;
            return flag;
        }

        /// <summary>
        /// Completes a freshly read HAct row before validation; Modi rows are returned untouched.
        /// </summary>
        public void ReadToDataTable_AtoShori_HAct(TDMode DMode, SortedList<int, string> TargetList, ref ActTable HActData, ActivityTable AActData)
        {
            if (DMode == TDMode.Modi)
            {
                return;
            }
            bool flag3;
            bool flag4;
            bool flag5;
            // H rows take data from the Hiki row of the same order, branch, code and, when given,
            // HID; for New only rows with KVOL-TJITU above 0 qualify.
            if (HActData.AccountClass == "H")
            {
                HikiTable dest = new HikiTable();
                string str = "";
                if (HActData.HID > 0)
                {
                    str = "HID=" + this.Util.ConvS(HActData.HID, false) + " and ";
                }
                string sSQLw = "select * from " + AppStartup.HikiTbl + " where " + str + "PORDER=" + Database.MojiIns(HActData.POrder) + " and PEDA=" + HActData.ProcessBranch.ToString() + " and CODE=" + Database.MojiIns(HActData.Code);
                if (DMode == TDMode.New)
                {
                    sSQLw = sSQLw + Database.AndPlus("KVOL-TJITU>0");
                }
                if (dest.GetSQL(sSQLw, false, null))
                {
                    // Hiki values are moved onto the row through OrgDataToModiData with
                    // hikiCopyFields and TargetList, and a blank Hokan takes the Hiki row's.
                    Database.OrgDataToModiData(dest, HActData, this.hikiCopyFields, false, true, false, TargetList);
                    if (TextExtensions.isNullBumo(HActData.Hokan))
                    {
                        HActData.Hokan = dest.Hokan;
                    }
                }
                // Portion defaults to 1 for new rows, both here and in the branch below.
                if ((DMode == TDMode.New) && (TextExtensions.isNull(HActData.Portion) || (HActData.Portion == 0)))
                {
                    HActData.Portion = 1;
                }
            }
            else
            {
                // Other classes in New mode: default values are erased, POrder is drawn by
                // GetSetLastOrder(14, ...) when blank, and branch 0 and Portion 1 are filled in.
                if (DMode == TDMode.New)
                {
                    Database.TranDefvalErase(HActData);
                    if (TextExtensions.isNull(HActData.POrder))
                    {
                        HActData.POrder = this.Util.GetSetLastOrder(14, this.Config.MultiSetHandOrder);
                    }
                    if (TextExtensions.isNull(HActData.ProcessBranch))
                    {
                        HActData.ProcessBranch = 0;
                    }
                    if (TextExtensions.isNull(HActData.Portion) || (HActData.Portion == 0))
                    {
                        HActData.Portion = 1;
                    }
                }
                // For non-H classes, DoSeiban and DoRirekiKo are set from the item row, whatever
                // was entered.
                Database.GetItemRc(HActData.Code, HActData.Bumo, ref this.itemRecord, "", true);
                HActData.DoSeiban = this.itemRecord.DoSeiban;
                HActData.DoRirekiKo = this.itemRecord.DoRirekiKo;
            }
            flag3 = false;
            flag4 = false;
            flag5 = false;
            // Whether JITU0 and HPRICE were supplied: with AActData, a value different from
            // AActFloatDefVal counts as given; otherwise the column names in TargetList decide.
            if (AActData != null)
            {
                flag3 = AActData.OriginalUnitPrice != this.Config.AActFloatDefVal;
                flag4 = AActData.HPrice != this.Config.AActFloatDefVal;
            }
            else
            {
                flag3 = TargetList.ContainsValue("JITU0");
                flag4 = TargetList.ContainsValue("HPRICE");
            }
            bool flag6 = TextExtensions.isNotNullBumo(HActData.Bumo);
            flag5 = TextExtensions.isNotNullBumo(HActData.Hokan);
            // Without JITU0, OriginalUnitPrice copies UnitPrice; with JITU0 on a seiban C row,
            // UnitPrice copies OriginalUnitPrice instead.
            if (!flag3)
            {
                HActData.OriginalUnitPrice = HActData.UnitPrice;
            }
            else if ((HActData.AccountClass == "C") && TextExtensions.In(HActData.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                HActData.UnitPrice = HActData.OriginalUnitPrice;
            }
            // Blank dates become today, and a blank time becomes the current HH:mm.
            if (TextExtensions.isNull(HActData.FDate.Trim()))
            {
                HActData.FDate = AppGlobals.Today19S;
            }
            if (TextExtensions.isNull(HActData.IDate.Trim()))
            {
                HActData.IDate = AppGlobals.Today19S;
            }
            if (TextExtensions.isNull(HActData.FTime.Trim()))
            {
                HActData.FTime = this.Util.FormatDateTime("HH:mm", DateTime.Now);
            }
            // When no Bumo was given, it is the SKUBU=0 row of the Seik table for this code and
            // Hokan, or else the item's main Bumo.
            if (!flag6)
            {
                string maxPriorityBumo = Database.GetStr("Select BUMO from " + AppStartup.SeikTbl + " where CODE=" + Database.MojiIns(HActData.Code) + " and HOKAN=" + Database.MojiIns(HActData.Hokan) + " and SKUBU=0");
                if (TextExtensions.isNotNullBumo(maxPriorityBumo))
                {
                    HActData.Bumo = maxPriorityBumo;
                }
                else
                {
                    HActData.Bumo = Database.GetMainBumo(HActData.Code);
                }
            }
            // When no Hokan was given, it is taken from the item row for the code and the Bumo
            // just settled.
            if (!flag5)
            {
                Database.GetItemRc(HActData.Code, HActData.Bumo, ref this.itemRecord, "", true);
                HActData.Hokan = this.itemRecord.Hokan;
            }
            // HPrice for New defaults to the Zaik ATUMIPRICE of code and Hokan.
            if (!flag4 && (DMode == TDMode.New))
            {
                HActData.HPrice = Database.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(HActData.Code) + " and HOKAN=" + Database.MojiIns(HActData.Hokan));
            }
            if ((DMode == TDMode.New) && (HActData.AccountId == 0))
            {
                HActData.AccountId = IdGenerator.GetMaxID(AppStartup.HActTbl);
            }
            // fromPS is taken from AActData.Kubu whenever AActData is present.
            if (AActData != null)
            {
                HActData.fromPS = AActData.Kubu;
            }
        }

        /// <summary>
        /// Prepares the original and new records for a posting. OrgData is loaded from HAct for
        /// Del, Modi and MinusJitu, and OrgRc and NewRc are assigned on every path because they are
        /// out parameters.
        /// </summary>
        public void MaeShoriHAct(DataRowEditor ReadData, TDMode DMode, out THActRc OrgRc, out THActRc NewRc, DataRowEditor OrgData, ref string ErrStr, SortedList<int, string> TargetList = null)
        {
            if (TextExtensions.isNull(ReadData.FDate.Trim()))
            {
                ReadData.FDate = AppGlobals.Today19S;
            }
            if (TextExtensions.isNull(ReadData.FTime.Trim()))
            {
                ReadData.FTime = this.Util.FormatDateTime("HH:mm", DateTime.Now);
            }
            if (TextExtensions.isNull(ReadData.IDate.Trim()))
            {
                ReadData.IDate = AppGlobals.Today19S;
            }
            NewRc = new THActRc();
            if (TextExtensions.In(DMode, new object[] { TDMode.Del, TDMode.Modi, TDMode.MinusJitu }))
            {
                // The original is looked up by AID, then by order, branch, BUN and code; when both
                // fail, Err.Exit gets a mode-specific text and either the AID or the key values.
                if (!OrgData.GetSQL("select * from " + AppStartup.HActTbl + " where AID=" + ReadData.AccountId.ToString(), false, null) && !OrgData.GetSQL("select * from " + AppStartup.HActTbl + " where PORDER=" + Database.MojiIns(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch.ToString() + " and BUN=" + ReadData.Portion.ToString() + " and CODE=" + Database.MojiIns(ReadData.Code), false, null))
                {
                    string sMoji = "";
                    string sMoji2 = "";
                    switch (DMode)
                    {
                        case TDMode.Modi:
                            sMoji = MessageTranslator.TransMsg(0x7716);
                            break;

                        case TDMode.Del:
                            sMoji = MessageTranslator.TransMsg(0x9664);
                            break;

                        case TDMode.MinusJitu:
                            sMoji = MessageTranslator.TransMsg(0x9665);
                            break;
                    }
                    if (ReadData.AccountId > 0)
                    {
                        sMoji2 = "AID=" + ReadData.AccountId.ToString();
                    }
                    else
                    {
                        sMoji2 = MessageTranslator.TransMsg(6) + Database.MojiIns(ReadData.POrder) + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + ReadData.Portion.ToString() + MessageTranslator.TransMsg(10) + Database.MojiIns(ReadData.Code);
                    }
                    AppStartup.Err.Exit(sMoji, sMoji2);
                }
            }
            // Modi and Del keep the original InputDate on the incoming row.
            if (TextExtensions.In(DMode, new object[] { TDMode.Modi, TDMode.Del }))
            {
                OrgRc = ((ActTable)OrgData).All;
                ReadData.InputDate = OrgData.InputDate;
            }
            else if (TextExtensions.In(DMode, new object[] { TDMode.MinusJitu }))
            {
                // MinusJitu: CopyDt2Dt moves the original onto the incoming row with JITU, JITU0,
                // FDATE, INPUTUSER, IDATE, NOTE and MINASIZAIK as the field list, and a blank
                // IDate then becomes today.
                OrgRc = ((ActTable)OrgData).All;
                Database.CopyDt2Dt(OrgData, ReadData, new List<string> { "JITU", "JITU0", "FDATE", "INPUTUSER", "IDATE", "NOTE", "MINASIZAIK" }, false, null, true, true);
                if (TextExtensions.isNull(ReadData.IDate))
                {
                    ReadData.IDate = AppGlobals.Today19S;
                }
                // OrgDataToModiData then merges the original in under TargetList.
                Database.OrgDataToModiData(OrgData, ReadData, null, false, true, false, TargetList);
                // AkaMotoRc keeps the original for NewActCheck's bounds and NewAct's SysNote, and
                // the reversal gets a new AID.
                this.AkaMotoRc = ((ActTable)OrgData).All;
                ReadData.AccountId = IdGenerator.GetMaxID(AppStartup.HActTbl);
                // A quantity with the same sign as the original is negated, so 5 against an
                // original 5 becomes -5 while -5 stays. MinasiZaik with the same sign is
                // recomputed from the running sum with Util.Small or Util.Large, as in SetAkaData.
                if ((OrgData.UnitPrice * ReadData.UnitPrice) > 0M)
                {
                    ReadData.UnitPrice = -ReadData.UnitPrice;
                    ReadData.OriginalUnitPrice = -ReadData.OriginalUnitPrice;
                }
                if ((OrgData.MinasiZaik * ReadData.MinasiZaik) > 0M)
                {
                    decimal num = Database.GetDcm("select sum(MINASIZAIK) from " + AppStartup.HActTbl + " where " + Database.MakePOrderECodeHIDStr(OrgData.POrder, OrgData.ProcessBranch, OrgData.Code, OrgData.HID, ""));
                    if (ReadData.MinasiZaik >= 0M)
                    {
                        ReadData.MinasiZaik = -this.Util.Small(ReadData.MinasiZaik, num);
                    }
                    else
                    {
                        ReadData.MinasiZaik = -this.Util.Large(ReadData.MinasiZaik, num);
                    }
                }
                // OrgRc and OrgHActrc are cleared, so the reversal is checked and posted as a new
                // row with no old quantity credited.
                OrgRc.Clear();
                this.OrgHActrc.Clear();
            }
            else
            {
                OrgRc = new THActRc();
                OrgRc.Clear();
            }
            // NewRc is built from the incoming row; when an original exists, a blank code or Bumo
            // is taken from it.
            if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.Modi, TDMode.MinusJitu }))
            {
                NewRc = ActTable.GetAll(ReadData, false);
                if (TextExtensions.isNotNull(OrgRc.POrder))
                {
                    if (TextExtensions.isNull(NewRc.Code))
                    {
                        NewRc.Code = OrgRc.Code;
                    }
                    if (TextExtensions.isNullBumo(NewRc.Bumo))
                    {
                        NewRc.Bumo = OrgRc.Bumo;
                    }
                }
            }
            this.SetMentRc((ActTable)ReadData, ref NewRc);
            if (DMode == TDMode.New)
            {
                OrgRc.Clear();
            }
        }

        /// <summary>
        /// Transactional entry point for one HAct row in MentDb. orgData starts as a copy of MentDb
        /// that shares its user field list, and all work runs inside the QListHTextReadHJituInput
        /// transaction, which is committed only when the chosen posting returns true.
        /// </summary>
        public void MentHAct_AInptH(ActTable MentDb, TDMode DMode, bool Tana, bool JizenCheckTana, SortedList<int, string> TargetList = null)
        {
            MentDb.MakeUserFldList(MentDb);
            ActTable orgData = new ActTable();
            Database.CopyDt2Dt(MentDb, orgData, null, false, null, true, true);
            orgData.UserfldList = MentDb.UserfldList;
            string str = "";
            string str2 = "";
            string str3 = "";
            ProgressStatusStrip progress = new ProgressStatusStrip();
            bool boolNewValue = false;
            bool tranEnded = false;
            // Only a transaction opened here is rolled back in finally. Nested in a caller's
            // transaction, RBTrans under this name would throw, and the caller ends its own.
            bool ownTran = !Database.InTrans();
            if (DMode == TDMode.err)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4517));
            }
            // A row without a code cannot be locked or matched, so it stops before the transaction
            // starts.
            if (TextExtensions.isNull(orgData.Code))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4cf8));
            }
            try
            {
                Database.BeginTrans("QListHTextReadHJituInput", true);
                // The lock is taken per item code; when it cannot be taken, the transaction is
                // rolled back at once and the method returns.
                if (!Database.LockWithCode(orgData.Code, true))
                {
                    ((SqlBuilder)Database).RBTrans("QListHTextReadHJituInput", (Exception)null);
                    tranEnded = true;
                    return;
                }
                // The Hiki row is found by HID when one is given, otherwise by order, branch and
                // code; New accepts only rows with open quantity KVOL-TJITU above 0.
                if (TextExtensions.isNotNull(orgData.HID) && (orgData.HID != 0))
                {
                    str = "Select * from " + AppStartup.HikiTbl + " where HID=" + orgData.HID.ToString();
                }
                else
                {
                    str = "Select * from " + AppStartup.HikiTbl + " where PORDER=" + Database.MojiIns(orgData.POrder) + " and PEDA=" + orgData.ProcessBranch.ToString() + " and CODE=" + Database.MojiIns(orgData.Code);
                }
                if (DMode == TDMode.New)
                {
                    str = str + " and KVOL-TJITU>0";
                }
                // C rows skip the Hiki lookup; for any other class a failed lookup reaches the
                // final Err.Exit.
                if ((orgData.AccountClass == "C") || this.ActionSet.UAct_HikiData.GetSQL(str, false, null))
                {
                    if (orgData.AccountClass != "C")
                    {
                        // A unique match supplies the HID. With several matches, the row must name
                        // an HID whose Hiki row has the same order, branch, code and Bumo.
                        if (this.ActionSet.UAct_HikiData.RecordCount == 1)
                        {
                            orgData.HID = this.ActionSet.UAct_HikiData.HID;
                            MentDb.HID = orgData.HID;
                        }
                        else
                        {
                            if (TextExtensions.isNull(orgData.HID))
                            {
                                boolNewValue = false;
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4576) + MessageTranslator.TransMsg(0x160) + orgData.POrder + MessageTranslator.TransMsg(2) + orgData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + orgData.Portion.ToString());
                                return;
                            }
                            this.ActionSet.UAct_HikiData.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + orgData.HID.ToString(), false, null);
                            if (((!this.ActionSet.UAct_HikiData.ExistRecord || (this.ActionSet.UAct_HikiData.POrder != orgData.POrder)) || ((this.ActionSet.UAct_HikiData.ProcessBranch != orgData.ProcessBranch) || (this.ActionSet.UAct_HikiData.Code != orgData.Code))) || (this.ActionSet.UAct_HikiData.Bumo != orgData.Bumo))
                            {
                                boolNewValue = false;
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4577) + MessageTranslator.TransMsg(0x160) + orgData.POrder + MessageTranslator.TransMsg(2) + orgData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + orgData.Portion.ToString());
                                return;
                            }
                        }
                        // Hiki values are moved both onto orgData, which the checks use, and onto
                        // MentDb, the row the caller holds.
                        Database.CopyDt2Dt(this.ActionSet.UAct_HikiData, orgData, this.hikiCopyFields, false, null, true, true);
                        Database.CopyDt2Dt(this.ActionSet.UAct_HikiData, MentDb, this.hikiCopyFields, false, null, true, true);
                    }
                    if (TextExtensions.isNullBumo(orgData.Hokan))
                    {
                        orgData.Hokan = this.ActionSet.UAct_HikiData.Hokan;
                    }
                    // HikiMotoRc and HNewRc are set before any check, so NewActCheck and NewAct
                    // read this Hiki row and this entry.
                    this.SetMotoRc(this.ActionSet.UAct_HikiData, ref this.HikiMotoRc);
                    this.Util.MsgF(progress, MessageTranslator.TransMsg(0x1c9));
                    this.SetMentRc(orgData, ref this.HNewRc);
                    switch (DMode)
                    {
                        case TDMode.New:
                        case TDMode.MinusJitu:
                            // With JizenCheckTana the entry is only checked: no seiban Hiki row is
                            // generated and NewAct is not called, so boolNewValue stays false and
                            // the transaction rolls back.
                            if (!JizenCheckTana)
                            {
                                this.OrgHActrc.Clear();
                                this.MakeHikiFromHAct_forSeiban(ref orgData, DMode);
                                this.SetMentRc(orgData, ref this.HNewRc);
                            }
                            if (this.NewActCheck(this.ActionSet.UAct_HikiData, ref this.HNewRc, DMode, Tana, false) && !JizenCheckTana)
                            {
                                boolNewValue = this.NewAct(this.ActionSet.UAct_HikiData, this.HNewRc, orgData, DMode);
                            }
                            break;

                        case TDMode.Modi:
                            // Modi finds the stored row by code and Bumo when given, plus order,
                            // branch and BUN, narrowed by AID and HID when they are non-zero.
                            if (this.HNewRc.AID != 0)
                            {
                                str2 = " and AID=" + this.HNewRc.AID.ToString();
                            }
                            else
                            {
                                str2 = "";
                            }
                            if (this.HNewRc.HID != 0)
                            {
                                str3 = " and HID=" + this.HNewRc.HID.ToString();
                            }
                            string str4 = "";
                            if (TextExtensions.isNotNull(this.HNewRc.Code))
                            {
                                str4 = " CODE= " + Database.MojiIns(this.HNewRc.Code);
                            }
                            if (TextExtensions.isNotNullBumo(this.HNewRc.Bumo))
                            {
                                str4 = Database.PlusAnd(str4) + " BUMO= " + Database.MojiIns(this.HNewRc.Bumo);
                            }
                            if (orgData.GetSQL("Select * from " + AppStartup.HActTbl + " where " + Database.PlusAnd(str4) + " PORDER=" + Database.MojiIns(this.HNewRc.POrder) + " and PEDA=" + this.HNewRc.PEda.ToString() + " and BUN=" + this.HNewRc.Bun.ToString() + str2 + str3, false, null))
                            {
                                if (orgData.Table.Rows.Count > 1)
                                {
                                    boolNewValue = false;
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x9a5b) + "\r\n" + MessageTranslator.TransMsg(0xaa5e) + "\r\n" + MessageTranslator.TransMsg(0x160) + orgData.POrder + MessageTranslator.TransMsg(2) + orgData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + orgData.Portion.ToString());
                                }
                                // The stored row becomes both OrgHActrc and HActOrgRc: the old
                                // quantity credited in NewActCheck and the row reversed in DelAct.
                                this.SetMentRc(orgData, ref this.OrgHActrc);
                                this.SetMentRc(orgData, ref this.HActOrgRc);
                                // The stored row is merged into MentDb under TargetList, and
                                // MentDb keeps the stored AID, which the reload after the insert
                                // uses.
                                Database.OrgDataToModiData(orgData, MentDb, null, false, true, false, TargetList);
                                orgData.MakeUserFldList(MentDb);
                                MentDb.AccountId = orgData.AccountId;
                                this.MakeHikiFromHAct_forSeiban(ref MentDb, DMode);
                                this.SetMentRc(MentDb, ref this.HNewRc);
                                // The order matters: the new values are checked while the old row
                                // still counts, then DelAct undoes the old row, the new one is
                                // inserted, reloaded by AID and posted with NewAct.
                                if (this.NewActCheck(this.ActionSet.UAct_HikiData, ref this.HNewRc, DMode, false, false))
                                {
                                    boolNewValue = this.DelAct(this.ActionSet.UAct_HikiData, this.OrgHActrc, orgData, TDMode.Modi);
                                    if (!boolNewValue)
                                    {
                                        return;
                                    }
                                    orgData.Insert(this.HNewRc, TDMode.Modi, true, true, false);
                                    orgData.GetSQL("Select * from " + AppStartup.HActTbl + " where AID=" + this.HNewRc.AID.ToString(), false, null);
                                    boolNewValue = this.NewAct(this.ActionSet.UAct_HikiData, this.HNewRc, orgData, DMode);
                                }
                                else
                                {
                                    boolNewValue = false;
                                }
                            }
                            else
                            {
                                boolNewValue = false;
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4579) + MessageTranslator.TransMsg(0x160) + orgData.POrder + MessageTranslator.TransMsg(2) + orgData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + orgData.Portion.ToString());
                            }
                            break;

                        case TDMode.Del:
                            // Del without an AID draws a new id into HNewRc.AID, and the lookup
                            // then runs without an AID filter.
                            if (this.HNewRc.AID != 0)
                            {
                                str2 = " and AID=" + this.HNewRc.AID.ToString();
                            }
                            else
                            {
                                str2 = "";
                                this.HNewRc.AID = IdGenerator.GetMaxID(AppStartup.HActTbl);
                            }
                            if (this.HNewRc.HID != 0)
                            {
                                str3 = " and HID=" + this.HNewRc.HID.ToString();
                            }
                            if (orgData.GetSQL("Select * from " + AppStartup.HActTbl + " where CODE=" + Database.MojiIns(this.HNewRc.Code) + " and BUMO=" + Database.MojiIns(this.HNewRc.Bumo) + " and PORDER=" + Database.MojiIns(this.HNewRc.POrder) + " and PEDA=" + this.HNewRc.PEda.ToString() + " and BUN=" + this.HNewRc.Bun.ToString() + str2 + str3, false, null))
                            {
                                if (orgData.Table.Rows.Count > 1)
                                {
                                    boolNewValue = false;
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x9a5b) + "\r\n" + MessageTranslator.TransMsg(0xaa5f) + "\r\n" + MessageTranslator.TransMsg(0x160) + orgData.POrder + MessageTranslator.TransMsg(2) + orgData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + orgData.Portion.ToString());
                                }
                                this.SetMentRc(orgData, ref this.OrgHActrc);
                                this.SetMentRc(orgData, ref this.HActOrgRc);
                                boolNewValue = this.DelAct(this.ActionSet.UAct_HikiData, this.OrgHActrc, orgData, TDMode.Del);
                            }
                            else
                            {
                                boolNewValue = false;
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(0x4579) + MessageTranslator.TransMsg(0x160) + orgData.POrder + MessageTranslator.TransMsg(2) + orgData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + orgData.Portion.ToString());
                            }
                            break;
                    }
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(0x457a));
                }
            }
            catch (Exception exception)
            {
                // Any exception inside the try rolls the transaction back with that exception and
                // marks it ended, so finally does not roll back a second time.
                Database.RBTrans("QListHTextReadHJituInput", exception);
                tranEnded = true;
            }
            finally
            {
                // Commits only on success. A failure from an early return, a false result or
                // JizenCheckTana discards the edits on orgData and rolls back, unless the catch
                // already did.
                if (!boolNewValue)
                {
                    orgData.CancelEdit(false);
                }
                if (boolNewValue)
                {
                    Database.EndTrans("QListHTextReadHJituInput");
                }
                else if (!tranEnded && ownTran)
                {
                    ((SqlBuilder)Database).RBTrans("QListHTextReadHJituInput", (Exception)null);
                }
            }
        }
    }
}

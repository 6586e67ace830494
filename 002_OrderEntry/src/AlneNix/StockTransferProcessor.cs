/*
 * Validates and applies create, modify and delete operations on PActTbl rows that carry a Code
 * from a Moto code to a Hokan code. Each operation comes with a matching update through
 * ActionData.PActZaikMent_New and to any linked source row. MentPAct_ASoko is the entry point. It
 * maps the mode to a switch value, opens a transaction and locks the item code. It then runs
 * NewCheck and NewAct for a new row, DelCheck and NewCheck followed by DelAct and NewAct for a
 * modification, or DelCheck and DelAct for a deletion, and commits only when the last step reports
 * success. ReadToDataTable_AtoShori_ASoko fills defaults and looked-up values into an incoming row
 * beforehand. State passes between calls through instance fields: NewRc and OrgRc hold record
 * snapshots, PActTbl1 holds a loaded row, and AutoReDo tells NewCheck that an amount is being
 * split over several open source rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    public class StockTransferProcessor
    {
        /// <summary>
        /// Supplies the date limits ZengetuStartDate, TogetuStartDate and TogetuEndDate, the
        /// tolerance Gosa, the SokoAutoAddNouba switch and the order-length settings used
        /// throughout.
        /// </summary>
        public AppSettings Config;
        /// <summary>
        /// Provides the Zaik, ZOld and item lookups used by the checks, and the PActZaikMent_New
        /// call that NewAct and DelAct use with sign +1 or -1 to apply or reverse a row's effect.
        /// </summary>
        public StockAllocator ActionData;

        /// <summary>
        /// Base for AActData.AStatus. Success paths write OrgStatus + 1 and failure paths write
        /// OrgStatus + 9, so a base of 20 becomes 21 or 29.
        /// </summary>
        public int OrgStatus;

        /// <summary>
        /// Snapshot of the stored row as it was before a modify or delete, taken in MentPAct_ASoko.
        /// DelCheck, DelAct and NewCheck with sw 0 read it, so it must be set before any of them
        /// runs on that path.
        /// </summary>
        public TPActRc OrgRc;
        /// <summary>
        /// Snapshot of the incoming row taken by SetMentRc. NewAct reads its DoRirekiKo, DoSeiban
        /// and keys, and MentPAct_ASoko uses its keys to find the stored row for modify and delete.
        /// </summary>
        public TPActRc NewRc;
        public int LineCount=0 ;
        /// <summary>
        /// Row holder shared between ReadToDataTable_AtoShori_ASoko and the modify branch of
        /// MentPAct_ASoko; both load into it with FindCOrderA. The modify branch then hands it to
        /// DelAct. NewAct and DelAct declare locals of the same name, which hide this field inside
        /// those methods.
        /// </summary>
        PActBusiness PActTbl1;
        /// <summary>
        /// Amount still to be placed while MentPAct_ASoko splits one request over several open
        /// source rows. It is reset to 0 at each call and afterwards holds whatever was not placed.
        /// </summary>
        public decimal RemainingJitu;
        /// <summary>
        /// Set true only while MentPAct_ASoko is auto-splitting a new entry. NewCheck reads it to
        /// push Portion past the highest stored BUN on every pass.
        /// </summary>
        bool AutoReDo = false;
        /// <summary>
        /// Static initializers run on first use of the class, so AppStartup.LedgerDb and
        /// AppStartup.ClientDb must already be set by then. All instances share these two.
        /// </summary>
        public static InventoryCalculator DataAccess=AppStartup.LedgerDb;
        public static ContStore CommonOps = AppStartup.ClientDb;
        /// <summary>
        /// Instance copies taken at construction. The methods below call AppStartup.Err directly
        /// rather than this Err field.
        /// </summary>
        public AppUtilities Utilities=AppStartup.Ui;
        public ErrorHandler Err=AppStartup.Err;

        /// <summary>
        /// Passed to Utilities.MsgF for the progress message shown once the transaction has
        /// started.
        /// </summary>
        ProgressStatusStrip progressStrip = new ProgressStatusStrip();

        /// <summary>
        /// A null dUA makes the processor build its own StockAllocator from the same settings.
        /// </summary>
        public  StockTransferProcessor(AppSettings dNN,StockAllocator dUA)
        {
            Config=dNN;
            if(dUA==null)
            {
                 ActionData=new StockAllocator(Config);
            }
            else
            {
                ActionData=dUA;
            }
            PActTbl1 = new PActBusiness();
            // Overwrites the shared AppGlobals.LengthNumIdou on every construction; with
            // LengthOrder 10 and a two-character HeadOrderIdou it becomes 8.
            AppGlobals.LengthNumIdou = Config.LengthOrder- Config.HeadOrderIdou.Length        ;
        }

        /// <summary>
        /// Builds the record identifier appended to NewCheck's date messages, placing translated
        /// labels around the snapshot's POrder, PEda and Code.
        /// </summary>
        public string ErrInfo(TPActRc Rc)
        {
            return MessageTranslator.TransMsg(13014)+Rc.POrder+ MessageTranslator.TransMsg(2)+Rc.PEda+MessageTranslator.TransMsg(118)+Rc.Code;       
        }

        /// <summary>
        /// Returns the order number from Utilities.GetSetLastOrder with Config.MultiSetHandOrder.
        /// NewCheck offers this number as a replacement POrder when the current one is already
        /// taken.
        /// </summary>
        public string SetCOrder(bool sw)
        {
            return Utilities.GetSetLastOrder(15,Config.MultiSetHandOrder);
        }

        public void ReturnLastNumOrderIdou(DataRowEditor Db)
        {
        }

        /// <summary>
        /// Copies Data.All into MRc. MentPAct_ASoko calls this before the checks so that later
        /// steps work from the snapshot.
        /// </summary>
        public void SetMentRc(PActBusiness Data,ref TPActRc MRc)
        {
            MRc = Data.All;
        }

        /// <summary>
        /// Validates one row before NewAct and may adjust it: Portion, POrder, ProcessBranch,
        /// FTime, fromPS and GDate can all be rewritten here. sw 1 means a new row and sw 0 a
        /// modification. The only return statement returns true, so any rejection has to come from
        /// the Err calls inside.
        /// </summary>
        public bool NewCheck(ActivityTable AActData,DataRowEditor Data,int sw)
        {
            string emsg7;
            string emsg;
            string tState;
            decimal Volume7;
            int MaxBun;
            DataRowEditor MMbu;
            string SQll;
            string SQLll2;
            string TimeStr;

            SQll = "";
            SQLll2 = "";

            // In text-read mode every message gets a prefix naming the input row number;
            // interactive mode uses an empty prefix.
            if (AppGlobals.TextReadWrite == true)
            {
                emsg7 = MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum + MessageTranslator.TransMsg(29672) + ": ";
            }
            else
            {
                emsg7 = "";
            }

            if (TextExtensions.isNull(Data.Code))
            {
                AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(426));
                }

            // For DoSeiban values in fbs_SeibanSet, the row's POrder and branch are forced to the
            // linked iPOrder and iEda. When they change, or during an auto-split pass, Portion is
            // pushed past the highest BUN stored for that order and branch: a maximum of 3 with
            // Portion 2 gives 4, while Portion 5 is kept.
            if (TextExtensions.In(Data.DoSeiban,AppGlobals.fbs_SeibanSet))
            {
                if(Data.POrder != Data.iPOrder || Data.ProcessBranch != Data.iEda || (AActData != null && AutoReDo== true ))
                {
                    Data.POrder = Data.iPOrder;
                    Data.ProcessBranch = Data.iEda ;

                    MaxBun = DataAccess.GetInt("Select Max(BUN) from " + AppStartup.PActTbl + " where PORDER="
                        + DataAccess.QuoteValue(Data.POrder) + " and PEDA=" + Utilities.ConvS(Data.ProcessBranch));

                    if(MaxBun  >= Data.Portion)
                    {
                        Data.Portion = MaxBun+1;
                    }
                }
            }
            else
            { 
                    // Other rows keep their own POrder. Only an auto-split pass needs a fresh BUN
                    // here, so that successive passes get distinct keys.
                    if (AActData != null && AutoReDo == true )
                    {
                        MaxBun = DataAccess.GetInt("Select Max(BUN) from " + AppStartup.PActTbl + " where PORDER="
                        + DataAccess.QuoteValue(Data.POrder) + " and PEDA=" + Utilities.ConvS(Data.ProcessBranch));

                        if( MaxBun >= Data.Portion)
                        {
                            Data.Portion = MaxBun+1;
                        }
                }
            }

            // For new rows only, a clash on POrder, PEDA and BUN is resolved before the other
            // checks run.
            if ( sw==1 )
            {
                if (0 < (DataAccess.GetInt("SELECT Count( * ) FROM " + AppStartup.PActTbl + " WHERE PORDER=" + DataAccess.QuoteValue(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and BUN=" + Data.Portion)) )
                {
                    if (AppGlobals.TextReadWrite == false)
                    {
                        // A DoSeiban row keeps its order number, so the user is offered the MaxBun
                        // from GetMaxBunPAct1 and Portion is set to that value on acceptance.
                        // Declining cancels.
                        if (TextExtensions.In(Data.DoSeiban, AppGlobals.fbs_SeibanSet))
                        {
                            MaxBun = DataAccess.GetMaxBunPAct1(Data.POrder, Data.ProcessBranch);
                            if (Utilities.MsgDlg(MessageTranslator.TransMsg(13040) + Data.POrder + ">\r\n" + MessageTranslator.TransMsg(36402) + "\r\n"
                                + MessageTranslator.TransMsg(36403) + Utilities.ConvS(MaxBun), null ))
                            {
                                Data.Portion = MaxBun;
                            }
                            else
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                            }
                        }
                        else
                        {
                            // Other rows are offered a new order number from SetCOrder. Accepting
                            // replaces POrder; declining calls ReturnLastNumOrderIdou and then
                            // cancels.
                            tState = SetCOrder(true);

                            if (Utilities.MsgDlg(MessageTranslator.TransMsg(13040) + Data.POrder + ">\r\n"
                                + MessageTranslator.TransMsg(45) + "\r\n"
                                + MessageTranslator.TransMsg(46) + tState, null))
                            {
                                Data.POrder = tState;
                            }
                            else
                            {
                                ReturnLastNumOrderIdou(Data);
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                            }
                        }
                    }
                    else
                    {
                        // Text-read input cannot answer a dialog, so the clash is only reported
                        // here.
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13040) + Data.POrder + ">\r\n" + MessageTranslator.TransMsg(45));
                    }
                }
            }

            // The cast requires Data to be a PActBusiness at runtime; any other DataRowEditor type
            // throws InvalidCastException here.
            emsg = ErrInfo(((PActBusiness)Data).All);
            // Dates are compared as strings, so FDate and the Config limits must share one
            // fixed-width format for string order to match calendar order. Rows before
            // ZengetuStartDate are always reported; the next two checks depend on Config switches.
            if (string.Compare(Data.FDate, Config.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Pool(emsg7 + AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n" + emsg
                    + MessageTranslator.TransMsg(13041) + Data.FDate);
                }

            if (Config.NoInputLastMonthJitu && string.Compare(Data.FDate, Config.TogetuStartDate) < 0)
            {
                AppStartup.Err.Pool(emsg7 + AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + emsg
                    + MessageTranslator.TransMsg(13041) + Data.FDate);
            }

            if (Config.NoInputNextMonthJitu && string.Compare(Data.FDate, Config.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(emsg7 + AppGlobals.MsgDoNotInputNextMonth + "\r\n" + emsg
                    + MessageTranslator.TransMsg(13041) + Data.FDate);
                }


            // SetTimeFormatChk works on a ref copy, and the normalised text is written back only
            // when the check passes.
            TimeStr = Data.FTime;
            if (Utilities.SetTimeFormatChk(ref TimeStr) == false)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(46456) + "\r\n"
                    + MessageTranslator.TransMsg(352) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3) + Data.Portion
                    + MessageTranslator.TransMsg(46457) + Data.FTime);
            }
            else
            {
                Data.FTime = TimeStr;
            }

            // This class handles OriginalUnitPrice as the moved amount: it is compared against
            // source volumes and added to the source row's TotalVolume in NewAct. Zero and
            // negative values are therefore reported.
            if (Data.OriginalUnitPrice == 0)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(30498));
            }

            if (Data.OriginalUnitPrice < 0)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(30499));
            }

            // Moto must be present and must exist together with Code in the Zaik data via
            // FindZaik. It must also pass CheckHokan further down.
            if(TextExtensions.isNull(Data.Moto))
            {
                AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(13018));
                }

            if (ActionData.UAct_ZaikData.FindZaik(Data.Code, Data.Moto, 9) == false)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(8807) + MessageTranslator.TransMsg(395) + Data.Code + " " + MessageTranslator.TransMsg(6235) + Data.Moto);
            }

            // Back-dated rows also need ZOld entries for the period returned by GetZengetu, for
            // both Moto and Hokan, unless Config.SokoAutoAddNouba is on.
            if (string.Compare(Data.FDate, Config.TogetuStartDate) < 0)
            {
                tState = AppStartup.LedgerDb.GetZengetu("", false);

                if (ActionData.UAct_ZOldData.FindZOld(tState, Data.Code, Data.Moto, 9) == false && Config.SokoAutoAddNouba == false)
                {
                    AppStartup.Err.Pool(emsg7
                        + MessageTranslator.TransMsg(39996) + MessageTranslator.TransMsg(395) + Data.Code + " " + MessageTranslator.TransMsg(6235) + Data.Moto);
                }

                if (ActionData.UAct_ZOldData.FindZOld(tState, Data.Code, Data.Hokan, 9) == false && Config.SokoAutoAddNouba == false)
                {
                    AppStartup.Err.Pool(emsg7
                        + MessageTranslator.TransMsg(39996) + MessageTranslator.TransMsg(395) + Data.Code + " " + MessageTranslator.TransMsg(6235) + Data.Hokan);
                }
            }

            if (DataAccess.CheckHokan(Data.Moto) == false)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(6228) + MessageTranslator.TransMsg(395) + DataAccess.QuoteValue(Data.Moto));
            }

            // Hokan is tested with isNullBumo, unlike Code and Moto, which use isNull.
            if (TextExtensions.isNullBumo(Data.Hokan))
            {
                AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(13019));
            }

            // A missing Code/Hokan pair can be created on the spot when SokoAutoAddNouba is set.
            // Text-read mode inserts without asking, while interactive mode asks first and cancels
            // on refusal. GENKA is filled from GetMainBumo(Code), and DateUserStr and DateUserVal
            // add matching column names and values.
            if (ActionData.UAct_ZaikData.FindZaik(Data.Code, Data.Hokan, 9) == false)
            {
                if ( Config.SokoAutoAddNouba == true)
                {
                    if (AppGlobals.TextReadWrite == true || Utilities.MsgDlg(MessageTranslator.TransMsg(13020), null))
                    {
                        DataAccess.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZaikTbl
                            + "(CODE,HOKAN,GENKA" + DataAccess.DateUserStr(false) + ") values ("
                            + DataAccess.QuoteValue(Data.Code) + ","
                            + DataAccess.QuoteValue(Data.Hokan) + ","
                            + DataAccess.QuoteValue(DataAccess.GetMainBumo(Data.Code))
                            + DataAccess.DateUserVal(false) + ")", true);
                    }
                    else
                    {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                    }
                }
                else
                {
                    AppStartup.Err.Pool(emsg7
                        + MessageTranslator.TransMsg(8807) + MessageTranslator.TransMsg(395) + Data.Code + " " + MessageTranslator.TransMsg(6235) + Data.Hokan);
                }
            }

            if (DataAccess.CheckHokan(Data.Hokan) == false)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(6228) + MessageTranslator.TransMsg(395) + DataAccess.QuoteValue(Data.Hokan));
            }

            if (Data.Hokan == Data.Moto)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(13021));
            }

            // FindCodeBumoH positions ActionData.UAct_ItemData on Code. The LotCount test below,
            // and MentPAct_ASoko's later read of NoKanri, both use the state this lookup leaves;
            // when LotCount is 1 a LotName is required.
            if (ActionData.UAct_ItemData.FindCodeBumoH(Data.Code, "", false) == false)
            {
                AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(29825) + Data.Code);
            }

            if (ActionData.UAct_ItemData.LotCount == 1 && TextExtensions.isNull(Data.LotName))
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(491));
                }


            // Rows with DoRirekiKo 1 or a DoSeiban in fbs_SeibanSet draw from a linked source row
            // identified by iPOrder, iEda and iBun, and their amount is checked against that row.
            if (Data.DoRirekiKo == 1 || TextExtensions.In(Data.DoSeiban, AppGlobals.fbs_SeibanSet))
            {

                // On modification, what has already been taken onward from this row (TotalVolume +
                // KariUVol) must not exceed the new amount by more than Gosa: 8 + 2 against a new
                // 7 with Gosa 0 gives 3 and exits. Changing Hokan is also refused while anything
                // has been taken onward.
                if (sw == 0)
                {

                    if (Data.TotalVolume + Data.KariUVol - Data.OriginalUnitPrice  > Config.Gosa)
                    {
                        AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(12675) + "\r\n" + MessageTranslator.TransMsg(12676)
                            + "\r\n" + MessageTranslator.TransMsg(10876) + Utilities.ConvS(Data.TotalVolume + Data.KariUVol));
                    }

                    if (Data.Hokan != OrgRc.Hokan && Data.TotalVolume + Data.KariUVol > 0)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(39227) + "\r\n" + MessageTranslator.TransMsg(39241)
                            + "\r\n" + MessageTranslator.TransMsg(36613) + Utilities.ConvS(Data.TotalVolume) + "  " + MessageTranslator.TransMsg(36614) + Utilities.ConvS(Data.KariUVol));
                    }
                }

                // The source is looked up in SActTbl first: either fromPS is "S", or it is not
                // pinned to "P" and a row with AKUBU I, J, K, L, T, Z or Q exists. Otherwise
                // PActTbl is tried, matched by code as well. The chosen table is written back to
                // fromPS for NewAct and DelAct. If neither matches, SQll stays empty and the
                // not-found message below is pooled.
                MMbu = new DataRowEditor();
                if ((Data.fromPS == "S") ||
                (Data.fromPS != "P"
                && DataAccess.ExistsSQL(" select CODE from " + AppStartup.SActTbl + " where  "
                                + DataAccess.MakePOrderEKBStr(Data.iPOrder, Data.iEda, 0, Data.iBun, "") 
                                + "and (AKUBU=N'I' or AKUBU=N'J' "
                                + "or AKUBU=N'K' or AKUBU=N'L' "
                                + "or AKUBU=N'T' or AKUBU=N'Z' "
                                + "or AKUBU=N'Q')")))
                {
                    SQll = AppStartup.SActTbl;
                    Data.fromPS = "S";
                    SQLll2 = " where " + DataAccess.MakePOrderEKBStr(Data.iPOrder, Data.iEda, 0, Data.iBun, "");
                }
                else if ((Data.fromPS == "P") || DataAccess.ExistsSQL(" select CODE from " + AppStartup.PActTbl + " where  "
                    + DataAccess.MakePOrderECodeBStr(Data.iPOrder, Data.iEda, Data.Code, Data.iBun, "")))
                {
                    SQll = AppStartup.PActTbl;
                    Data.fromPS = "P";
                    SQLll2 = " where " + DataAccess.MakePOrderECodeBStr(Data.iPOrder, Data.iEda, Data.Code, Data.iBun, "");
                }

                // Only the first matching row in FDATE order is compared.
                if (TextExtensions.isNotNull(SQll) && MMbu.GetSQL("Select * from " + SQll + SQLll2 + " order by FDATE "))
                {
                        if (MMbu.Code != Data.Code)
                        {
                            AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(13024) + "\r\n"
                                + Data.iPOrder + ":" + Data.iEda + ":" + Data.iBun + "/" + MMbu.Code);
                        }

                        // The source row's Hokan must equal this row's Moto, so the amount leaves
                        // the code the source delivered to.
                        if (MMbu.Hokan != Data.Moto)
                        {
                            AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(13025) + "\r\n"
                                + Data.iPOrder + ":" + Data.iEda + ":" + Data.iBun + "/" + MMbu.Hokan);
                        }

                        // The account class is tested again here because rows pinned to "S"
                        // skipped the AKUBU filter in the lookup above.
                        if (SQll == AppStartup.SActTbl)
                        {
                            tState = Utilities.Character(MMbu.AccountClass);
                            if ( TextExtensions.In(tState, new string[] { "I", "J", "K", "L", "T", "Z" }) == false
                                && tState != "Q" )
                            {
                                AppStartup.Err.Exit(emsg7 + MessageTranslator.TransMsg(13026) + "\r\n" + MessageTranslator.TransMsg(521)
                                    + "I,J,K,L,T,Z,Q");
                            }
                        }

                        // GetHikiZan gives what remains available on the source. When the same
                        // link is being modified, the original OrgRc.Jitu0 is added back because
                        // it already counts as used. For example, 5 remaining plus 3 original
                        // gives 8, so a new amount of 9 with Gosa 0 exceeds it by 1 and is
                        // reported.
                        Volume7 = DataAccess.GetHikiZan(MMbu);

                        if (sw == 0 && OrgRc.iPOrder == Data.iPOrder && OrgRc.iEda == Data.iEda && OrgRc.iBun == Data.iBun && OrgRc.fromPS == Data.fromPS)
                        {
                            Volume7 = Volume7 + OrgRc.Jitu0;
                        }

                        if (Data.OriginalUnitPrice - Volume7  > Config.Gosa)
                        {
                            AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(13027) + "\r\n" + MessageTranslator.TransMsg(13028) + "\r\n" + MessageTranslator.TransMsg(6674) + Utilities.ConvS(Volume7)) ;
                        }

                        // The new row inherits GDate from its source.
                        Data.GDate = MMbu.GDate;

                }
                else
                {
                    AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(13042) + "\r\n" + MessageTranslator.TransMsg(13043) + "\r\n" + emsg);
                }
            }

            AppStartup.Err.Return();
            return true;
        }

        /// <summary>
        /// Writes the row that NewCheck has checked. NewCheck must run first because it sets
        /// Data.fromPS. Returns false only when PActZaikMent_New fails; the source update comes
        /// before that call, and MentPAct_ASoko's transaction decides whether it stays.
        /// </summary>
        public  bool NewAct(ActivityTable AActData,DataRowEditor Data,TDMode DMode)
        {
            bool NewAct;
            string BliKai;
            string wh;

            BliKai = "";
            wh = "";
            NewAct = false;

            // The linked source's TotalVolume grows by the new amount, so 4 plus 6 gives 10.
            // fromPS must already be "S" or "P"; any other value leaves BliKai empty and exits.
            if (NewRc.DoRirekiKo == 1 || TextExtensions.In(NewRc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                DataRowEditor MMbu = new DataRowEditor();

                if (Data.fromPS == "S")
                {
                    BliKai = AppStartup.SActTbl;

                    wh = " where " + DataAccess.MakePOrderEKBStr(Data.iPOrder, Data.iEda, 0, Data.iBun, "");
                }
                else if (Data.fromPS == "P")
                {
                    BliKai = AppStartup.PActTbl;

                    wh = " where " + DataAccess.MakePOrderECodeBStr(Data.iPOrder, Data.iEda, Data.Code, Data.iBun, "");
                }

                if (TextExtensions.isNotNull(BliKai) && MMbu.GetSQL("Select * from " + BliKai + wh))
                {
                        MMbu.TotalVolume = MMbu.TotalVolume +  Data.OriginalUnitPrice;
                        MMbu.Post(true, false, true);
                }
                else
                {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(13042) + NewRc.iPOrder + ":" + NewRc.iEda 
                            + ":" + NewRc.iBun);
                }
            }

            // Applies the row's effect with sign 1, using the NewRc snapshot rather than Data.
            if(ActionData.PActZaikMent_New(NewRc,1,true,DMode) == false)
            { 
                return NewAct;
            }

            AppStartup.Log.Write(2, MessageTranslator.TransMsg(17495) + Data.POrder + MessageTranslator.TransMsg(16) + Data.ProcessBranch  
                + MessageTranslator.TransMsg(23) + Data.Code + MessageTranslator.TransMsg(17491) + Data.Moto
                + MessageTranslator.TransMsg(17492) + Data.Hokan + MessageTranslator.TransMsg(17493) + Data.OriginalUnitPrice.ToString(), true);

            // A fresh PActBusiness receives a copy of Data through CopyDt2Dt and is posted. For a
            // modification, both trailing Post flags are false and a TDMode.Modi log entry is
            // written instead.
            PActBusiness PActTbl1 = new PActBusiness();
            DataAccess.CopyDt2Dt(Data, PActTbl1, null, false, null, true, true);

            PActTbl1.Post(true, DMode != TDMode.Modi, DMode != TDMode.Modi);

            if (DMode == TDMode.Modi)
            {
                PActTbl1.InsertLogATrn(PActTbl1.All, PActTbl1.All, TDMode.Modi) ;
                }

            // An AActData without a POrder receives NewRc's POrder, PEda and Code before its
            // status is set to OrgStatus + 1.
            if (AActData != null)
            {
                if (TextExtensions.isNull(AActData.POrder) == true)
                {
                    AActData.POrder = NewRc.POrder;
                    AActData.ProcessBranch = NewRc.PEda;
                    AActData.Code = NewRc.Code;
                }
                AActData.AStatus = OrgStatus + 1;
            }
            NewAct = true;

            AppStartup.Err.Return();
            return NewAct;
        }

        /// <summary>
        /// Checks a stored row before it is removed or replaced. It applies the same date window as
        /// NewCheck to dOrgRc.FDate and looks up both Code/Moto and Code/Hokan through FindZaikR.
        /// Like NewCheck, it only ever returns true.
        /// </summary>
        public bool DelCheck(ActivityTable AActData, TPActRc dOrgRc, int sw)
        {
            string emsg7;

            if (AppGlobals.TextReadWrite == true)
            {
                emsg7 = MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum + MessageTranslator.TransMsg(29672) + ": ";
            }
            else
            {
                emsg7 = "";
            }

            if (string.Compare(dOrgRc.FDate, Config.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Pool(emsg7 + AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780) + dOrgRc.FDate);
             }

            if(Config.NoInputLastMonthJitu && string.Compare(dOrgRc.FDate, Config.TogetuStartDate) < 0)
            {
                AppStartup.Err.Pool(emsg7 + AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780) + dOrgRc.FDate);
             }

            if(Config.NoInputNextMonthJitu && string.Compare(dOrgRc.FDate, Config.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(emsg7 + AppGlobals.MsgDoNotDelNextMonth + "\r\n" + MessageTranslator.TransMsg(8780) + dOrgRc.FDate);
             }

            // Only a full delete (sw 9) refuses a row from which TUVol or KariUVol has been taken.
            // A modification (sw 0) leaves that to NewCheck's amount check instead.
            if (sw == 9)
            {
                if((dOrgRc.TUVol > 0 ) || ( dOrgRc.KariUVol > 0) )
                {
                    AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(12675) + "\r\n" + MessageTranslator.TransMsg(6960));
                 }
            }

            if(ActionData.UAct_ZaikData.FindZaikR(dOrgRc.Code,dOrgRc.Moto,9) == false)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(21075) + MessageTranslator.TransMsg(118) + dOrgRc.Code
                    + MessageTranslator.TransMsg(15275) + dOrgRc.Moto);
                    }

            if (ActionData.UAct_ZaikData.FindZaikR(dOrgRc.Code, dOrgRc.Hokan, 9) == false)
            {
                AppStartup.Err.Pool(emsg7 + MessageTranslator.TransMsg(21077) + MessageTranslator.TransMsg(118) + dOrgRc.Code 
                    + MessageTranslator.TransMsg(15275) + dOrgRc.Hokan);
            }

            AppStartup.Err.Return();
            return true;
        }


        /// <summary>
        /// Reverses the stored row described by OrgRc, which must be set beforehand. Data only
        /// supplies the log text and the WHERE clause that locates the row to delete. Returns false
        /// when the source row is missing or PActZaikMent_New fails.
        /// </summary>
        public bool DelAct(ActivityTable AActData, DataRowEditor Data, TDMode DMode)
        {
            bool DelAct;

            string BliKai;
            string wh;

            BliKai = "";
            wh = "";
            DelAct = true;

            // The linked source's TotalVolume drops by the original OrgRc.Jitu0, so 10 minus 6
            // gives 4. A missing source is pooled and makes the result false, but the steps below
            // still run, and MentPAct_ASoko then takes its RBTrans branch.
            if (OrgRc.DoRirekiKo == 1 || TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                DataRowEditor MMbu = new DataRowEditor();

                if (OrgRc.fromPS == "S")
                {
                    BliKai = AppStartup.SActTbl;

                    wh = " where " + DataAccess.MakePOrderEKBStr(OrgRc.iPOrder, OrgRc.iEda, 0, OrgRc.iBun, "");
                }
                else if (OrgRc.fromPS == "P")
                {
                    BliKai = AppStartup.PActTbl;

                    wh = " where " + DataAccess.MakePOrderECodeBStr(OrgRc.iPOrder, OrgRc.iEda, OrgRc.Code, OrgRc.iBun, "");
                }

                if (TextExtensions.isNotNull(BliKai) && MMbu.GetSQL("Select * from " + BliKai + wh))
                {
                        MMbu.TotalVolume = MMbu.TotalVolume - OrgRc.Jitu0;
                        MMbu.Post(true, false, true);
                }
                else
                {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13042) + OrgRc.iPOrder + ":" + OrgRc.iEda
                            + ":" + OrgRc.iBun);
                        DelAct = false;
                }
            }
            if (AActData != null)
            {
                if (TextExtensions.isNull(AActData.POrder) == true)
                {
                    AActData.POrder = OrgRc.POrder;
                    AActData.ProcessBranch = OrgRc.PEda;
                    AActData.Code = OrgRc.Code;
                }
                // Status is written before the PActZaikMent_New reversal and is overwritten with
                // OrgStatus + 9 if that reversal fails.
                AActData.AStatus = DelAct ? OrgStatus + 1 : OrgStatus + 9;
            }

            // Sign -1 undoes the effect NewAct applied with +1. The third argument is true only
            // for a full delete.
            if(ActionData.PActZaikMent_New(OrgRc,-1,DMode == TDMode.Del,DMode) == false)
            {
                if (AActData != null)
                {
                    AActData.AStatus = OrgStatus + 9;
                }
                DelAct=false;
                return DelAct;
            }

            AppStartup.Log.Write(2, MessageTranslator.TransMsg(17496) + Data.POrder + MessageTranslator.TransMsg(16) + Data.ProcessBranch 
                + MessageTranslator.TransMsg(23) + Data.Code + MessageTranslator.TransMsg(17491) + Data.Moto
                + MessageTranslator.TransMsg(17492) + Data.Hokan + MessageTranslator.TransMsg(17493) + Data.OriginalUnitPrice.ToString(), true);

            PActBusiness PActTbl1 = new PActBusiness();

            // The row is reloaded by Data.CurrentWhere into a fresh object and deleted. As with
            // Post in NewAct, both extra flags are true only for TDMode.Del.
            PActTbl1.GetSQL("Select * from " + AppStartup.PActTbl + " where " + Data.CurrentWhere());

            PActTbl1.Delete(true, DMode == TDMode.Del, DMode == TDMode.Del);

            AppStartup.Err.Return();
            return DelAct;
        }

        /// <summary>
        /// Prepares ReadData for MentPAct_ASoko. It fills date, time, Kubu, Portion and POrder
        /// defaults, reads DoSeiban and DoRirekiKo for the item, resolves Moto and fromPS from a
        /// linked source, and sets HPrice. For anything other than a new row, it merges the stored
        /// row into ReadData through the shared PActTbl1 field.
        /// </summary>
        public void ReadToDataTable_AtoShori_ASoko(TDMode DMode, SortedList<int, String> TargetList, ref PActBusiness ReadData,ActivityTable AActData)
        {
            decimal tState;
            bool TF;

            tState = 0;

            ActTable2 IHeadTbl = new ActTable2();
            PActBusiness PActTbl = new PActBusiness();

            if (DMode  == TDMode.NorM)
            {
                DMode = TDMode.New;
            }

            if (AActData != null)
            {
                // TF records whether a BUN was supplied. For activity input this means Portion
                // differs from Config.AActFloatDefVal; otherwise it means TargetList names BUN.
                TF = AActData.Portion != Config.AActFloatDefVal;   

                ReadData.POrder = AActData.POrder;
                ReadData.FDate = AActData.FDate;
                ReadData.FTime = AActData.FTime;
            }
            else
            {
                TF = TargetList.ContainsValue("BUN") ;
            }

            // Trim is called before the null test, so FDate and FTime must be non-null strings on
            // entry.
            if(TextExtensions.isNull(ReadData.FDate.Trim()))
            {
                 ReadData.FDate = AppGlobals.Today19S;
            }

            if(TextExtensions.isNull(ReadData.FTime.Trim()))
            {
                 ReadData.FTime = Utilities.FormatDateTime("HH:mm", DateTime.Now);
            }

            ReadData.InputDate = DataAccess.TodayInputDate(false);

            // Every row prepared here starts with Kubu "Z"; MentPAct_ASoko may change it to "ZC"
            // for NoKanri 2 items.
            ReadData.Kubu =  "Z";

            if (DMode == TDMode.New)
            {
                // A new row without a usable BUN starts at 1, and an empty POrder draws a number
                // from GetSetLastOrder.
                if (TF == false || ReadData.Portion == 0)
                {
                    ReadData.Portion = 1;
                }

                if (TextExtensions.isNull(ReadData.POrder))
                {
                    ReadData.POrder = Utilities.GetSetLastOrder(15, Config.MultiSetHandOrder);
                }
            }


            if (TextExtensions.isNull(ReadData.Code))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(17750));
            }
            else
            {
                ReadData.DoSeiban = DataAccess.GetInt("Select DOSEIBAN from " + AppStartup.HeadTbl + " where CODE=" + DataAccess.QuoteValue(ReadData.Code));

                ReadData.DoRirekiKo = DataAccess.GetInt("Select DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + DataAccess.QuoteValue(ReadData.Code));

                // The source table to search comes from AActData.Kubu for activity input, or from
                // the row's own FROMPS field when it has one. Otherwise it stays empty and no
                // source is matched.
                string SActPAct = "";
                if (TextExtensions.isNotNull(AActData))
                {
                    SActPAct = AActData.Kubu;
                }
                else
                {
                    if (ReadData.FieldExist("FROMPS"))
                    {
                        SActPAct = ReadData.fromPS;
                    }
                }

                // Linked rows must carry all three i-keys. A match in the ActTable2 header or in
                // PActTbl supplies Moto (the source's Hokan) and fromPS; GDate comes only from the
                // ActTable2 side.
                if (ReadData.DoRirekiKo == 1 || TextExtensions.In(ReadData.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    if (TextExtensions.isNull(ReadData.iPOrder) || TextExtensions.isNull(ReadData.iEda) || TextExtensions.isNull(ReadData.iBun))
                    {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(36404));
                    }
                    else
                    {
                        if (SActPAct == "S" && IHeadTbl.FindPOrderPEdaKBanBunA(ReadData.iPOrder, ReadData.iEda, 0, ReadData.iBun))
                        {
                            ReadData.Moto = IHeadTbl.Hokan ;
                            ReadData.GDate = IHeadTbl.GDate ;
                            ReadData.fromPS = "S" ;
                        }
                        else if (SActPAct == "P" && PActTbl.FindCOrderA(ReadData.iPOrder, ReadData.iEda, ReadData.iBun, ReadData.Code))
                        {
                            ReadData.Moto = PActTbl.Hokan ;
                            ReadData.fromPS = "P" ;
                        }

                    }
                }
                else
                {
                    // Unlinked rows may still name a source. A match then also copies that
                    // source's DoSeiban and DoRirekiKo, which can turn the row into a linked one
                    // for the later checks.
                    if (TextExtensions.isNotNull(ReadData.iPOrder) && TextExtensions.isNotNull(ReadData.iEda) && TextExtensions.isNotNull(ReadData.iBun))
                    {
                        if (SActPAct == "S" && IHeadTbl.FindPOrderPEdaKBanBunA(ReadData.iPOrder, ReadData.iEda, 0, ReadData.iBun))
                        {
                            ReadData.Moto = IHeadTbl.Hokan ;
                            ReadData.GDate = IHeadTbl.GDate ;
                            ReadData.fromPS = "S" ;
                            ReadData.DoSeiban = IHeadTbl.DoSeiban ;
                            ReadData.DoRirekiKo = IHeadTbl.DoRirekiKo ;
                        }
                        else if (SActPAct == "P" && PActTbl.FindCOrderA(ReadData.iPOrder, ReadData.iEda, ReadData.iBun, ReadData.Code))
                        {
                            ReadData.Moto = PActTbl.Hokan ;
                            ReadData.fromPS = "P" ;
                            ReadData.DoSeiban = PActTbl.DoSeiban ;
                            ReadData.DoRirekiKo = PActTbl.DoRirekiKo ;
                        }
                    }
                }
            }


            // New rows take HPrice from the Zaik ATUMIPRICE for Code and Moto. Existing rows keep
            // the stored HPrice after OrgDataToModiData combines the stored row with ReadData
            // according to TargetList; if no stored row is found, preparation exits.
            if (DMode == TDMode.New)
            {
                DataAccess.TranDefvalErase(ReadData);
                tState =  DataAccess.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + DataAccess.QuoteValue( ReadData.Code   ) + " and HOKAN=" + DataAccess.QuoteValue(ReadData.Moto));
            }
            else if (PActTbl1.FindCOrderA(ReadData.POrder, ReadData.ProcessBranch, ReadData.Portion, ReadData.Code))
            {
                DataAccess.OrgDataToModiData(PActTbl1, ReadData, null, false, true, false, TargetList);

                tState =  PActTbl1.HPrice ;
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31475) + MessageTranslator.TransMsg(14379) + ReadData.POrder);
            }

            ReadData.HPrice = tState;

            // A zero amount stops preparation here, after the merge and before MentPAct_ASoko runs
            // its checks.
            if (ReadData.OriginalUnitPrice == 0)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(33640));
            }


            if (DMode == TDMode.New && TextExtensions.isNull(ReadData.POrder))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(17752));
            }
        }


        /// <summary>
        /// Entry point for one row. The mode becomes SW: 1 for new, 0 for modify, 9 for delete. Any
        /// other mode marks AActData with OrgStatus + 9 and exits. Everything after the
        /// required-field check runs inside one transaction with the item code locked, and
        /// Committed alone decides between commit and rollback in finally.
        /// </summary>
        public void MentPAct_ASoko(PActBusiness Db,ActivityTable AActData, TDMode DMode, List<string> RequiredList, String SQL = "", String WhereOrgStr = "", String UserWhereStr = "")
        {
            int SW = -1;
            // Per-call split state is reset here so that a previous call's values do not carry
            // over on a reused instance.
            RemainingJitu = 0;

            AutoReDo = false;
            bool Committed = false;

            if (DMode == TDMode.NorM)
            {
                DMode = TDMode.New;
            }

            if(DMode == TDMode.New)
            {
                SW = 1;
            }
            else  if(DMode == TDMode.Modi)
            {
                SW = 0;
            }
            else if (DMode == TDMode.Del)
            {
                SW = 9;
            }
            else
            {
                if (AActData != null)
                {
                    AActData.AStatus = OrgStatus + 9;
                    AActData.EResult = MessageTranslator.TransMsg(17687);
                }

                AppStartup.Err.Exit(MessageTranslator.TransMsg(17687));
            }

            Db.ChkRequiredFldAndDateFormat(true, RequiredList);

            String SQL40Selpw = "";
            // An auto-split applies to new activity input that names a source order and branch but
            // leaves the source BUN at Config.AActFloatDefVal. The query unions open SActTbl rows
            // (KBAN 0) with open PActTbl rows for that order, branch, Code and a Hokan equal to
            // Db.Moto. A row counts as open when JITU0 exceeds TUVOL + KARIUVOL, and ZAN holds the
            // difference. The union has no ORDER BY, so rows are used in whatever order the
            // database returns them.
            if (AActData != null && SW  == 1 && (TextExtensions.isNotNull(Db) && TextExtensions.isNotNull(Db.iPOrder) && Db.iEda != Config.AActFloatDefVal ))
            {
                if ( Db.iBun == Config.AActFloatDefVal ||AActData.iBun == Config.AActFloatDefVal      )
                {
                    AutoReDo = true;

               SQL40Selpw = "select 'S' as FROMPS,s.PORDER,s.PEDA,s.KBAN,s.BUN,s.CODE,s.VCODE,s.VENDOR,s.BUMO," 
                  + DataAccess.MojiIns_Cast("") +" as KUBU,0 as HID,(s.JITU0)-(s.TUVOL+s.KARIUVOL) as ZAN," 
                  + "(case when s2.DOSEIBAN in(1,2,4)  then s2.KVOL0-s2.HVOL else 0 end) as CANHVOL,s.JITU0,s.TUVOL,"
                  + "s.KARIUVOL,s.HAIKI,s.FURYOUVOL,s.MINASIZAIK,s.AKUBU,s.AKUBU2,s.IDATE,s.FDATE,s.GDATE,s.LOTNAME,"
                  + "s2.SEIBAN,s2.BEDA,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME,s.DOSEIBAN,s.DORIREKIKO\r\n"
                 + "from " + AppStartup.SActTbl + " s left join " + AppStartup.HeadTbl + " h on s.CODE=h.CODE "
                 + "left join " + AppStartup.SectTbl + " c2 on s.VENDOR=c2.BUMO "
                 + "left join " + AppStartup.SectTbl + " c3 on s.HOKAN=c3.BUMO "
                 + "left join " + AppStartup.SlipTbl + " s2 on s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s2.KBAN=0\r\n" 
                 + "where (s.JITU0)>(s.TUVOL+s.KARIUVOL) and s.KBAN=0 " + DataAccess.AndPlus(DataAccess.MakeKubu(AppStartup.Network.SikaJituKubu,"s"))
                 + DataAccess.AndPlus(DataAccess.MakeNotKubuHojyo(AppStartup.Network.SikaJituKubuHojyo,"s"))
                 + " and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4)) "
                 + "and s.PORDER=" + DataAccess.MojiIns_Cast(Db.iPOrder) + " and s.PEDA=" + Db.iEda
                 + " and s.CODE=" + DataAccess.MojiIns_Cast(Db.Code) + " and s.HOKAN=" + DataAccess.MojiIns_Cast(Db.Moto) +"\r\n"
                 + "union \r\n" 
                 + "select 'P' as FROMPS,s.PORDER,s.PEDA,0 as KBAN,s.BUN,s.CODE," + DataAccess.MojiIns_Cast("") +" as VCODE,"
                 + DataAccess.MojiIns_Cast("") +" as VENDOR," + DataAccess.MojiIns_Cast("") +" as BUMO,"
                 + "s.KUBU,s.HID,(s.JITU0)-(s.TUVOL+s.KARIUVOL) as ZAN,"
                 + "(case when s3.DOSEIBAN in(1,2,4) then s3.KVOL0-s3.HVOL else 0 end) as CANHVOL,"
                 + "s.JITU0,s.TUVOL,"
                 + "s.KARIUVOL,s.HAIKI,0 as FURYOUVOL,0 as MINASIZAIK," + DataAccess.MojiIns_Cast("") +" as AKUBU," + DataAccess.MojiIns_Cast("") +" as AKUBU2,"
                 + DataAccess.MojiIns_Cast("") +" as IDATE,s.FDATE,s.GDATE,s.LOTNAME,"
                 + "s2.SEIBAN,s2.BEDA,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME,s.DOSEIBAN,s.DORIREKIKO\r\n"
                 + "from " + AppStartup.PActTbl + " s left join " + AppStartup.HeadTbl  + " h on s.CODE=h.CODE "
                 + "left join " + AppStartup.SectTbl + " c2 on " + DataAccess.MojiIns_Cast("") + "=c2.BUMO "
                 + "left join " + AppStartup.SectTbl + " c3 on s.HOKAN=c3.BUMO "
                 + "left join " + AppStartup.PickTbl + " s2 on s.HID=s2.HID and s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s.CODE=s2.CODE "
                 + "left join " + AppStartup.SlipTbl + " s3 on s.PORDER=s3.PORDER and s.PEDA=s3.PEDA and s3.KBAN=0\r\n"
                 + "where (s.JITU0)>(s.TUVOL+s.KARIUVOL) and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4)) "
                 + "and s.PORDER=" + DataAccess.MojiIns_Cast(Db.iPOrder) + " and s.PEDA=" + Db.iEda
                 + " and s.CODE=" + DataAccess.MojiIns_Cast(Db.Code) + " and s.HOKAN=" + DataAccess.MojiIns_Cast(Db.Moto);
                }
            }

            try
            {
                // The transaction and the lock on Db.Code start here; every path out of the try
                // reaches the finally block below.
                DataAccess.BeginTrans("TextReadIdouInput", true);

                DataAccess.LockWithCode(Db.Code, true);

                if (Db.Active==false)
                {
                    Db.Open();
                }

                Utilities.MsgF(progressStrip, MessageTranslator.TransMsg(10277));

                // Outside an auto-split the snapshot is taken once; the split loop takes a new one
                // on each pass instead.
                if (AutoReDo == false)
                {
                    SetMentRc(Db,ref NewRc);
                }

                switch (SW)
                {
                    case 1:		// New 

                        if (AutoReDo == true)
                        {
                            if (TextExtensions.In(Db.DoSeiban, AppGlobals.fbs_SeibanSet))
                            {
                                Db.POrder = Db.iPOrder;
                                Db.ProcessBranch = Db.iEda ;
                            }

                            // The loop places parts of the request on successive open rows. Each
                            // pass takes its amount from Utilities.Small over the row's Balance
                            // and RemainingJitu, points iBun and fromPS at that row, then runs
                            // NewCheck (which gives the pass a new Portion) and NewAct. For
                            // example, with 10 requested, a pass of 6 leaves 4, which is above
                            // Gosa 0, so the next row is tried.
                            RemainingJitu = Db.OriginalUnitPrice;

                            PActBusiness dd00a = new PActBusiness();

                            if (dd00a.GetSQL(SQL40Selpw))
                            {
                                dd00a.First();

                                do
                                {
                                    Db.OriginalUnitPrice  = Utilities.Small(dd00a.Balance,RemainingJitu) ;

                                    Db.iBun = dd00a.Portion;
                                    Db.fromPS = dd00a.fromPS;

                                    SetMentRc(Db,ref NewRc);

                                    Committed = false;
                                    if (NewCheck(AActData, Db ,1) == true)
                                    {
                                        // During a split, an item with NoKanri 2 gets Kubu "ZC"
                                        // without asking.
                                        if (ActionData.UAct_ItemData.NoKanri == 2)
                                        {
                                            Db.Kubu = "ZC";
                                            NewRc.Kubu = Db.Kubu;
                                        }

                                        Committed = NewAct(AActData, Db, DMode);

                                    }

                                    // A failed pass stops the loop. Committed is then false, so
                                    // finally takes the RBTrans branch for the whole call,
                                    // including earlier passes.
                                    if (Committed == false)
                                    {
                                        break;
                                    }


                                    RemainingJitu = RemainingJitu - Db.OriginalUnitPrice    ;


                                    // The loop also ends when the open rows run out. Committed
                                    // then holds the last pass's result even if RemainingJitu is
                                    // still above Gosa.
                                    if (RemainingJitu <= Config.Gosa)
                                    {
                                        break;
                                    }
                                }
                                while (dd00a.Next());
                            }
                            else
                            {
                                // With no open source row, the activity is marked OrgStatus + 9
                                // and processing exits.
                                if (AActData != null)
                                {
                                    AActData.AStatus = OrgStatus + 9;
                                }
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(43745) + MessageTranslator.TransMsg(34927) + Db.iPOrder + MessageTranslator.TransMsg(34275) + Db.iEda + MessageTranslator.TransMsg(118) + Db.Code);
                            }
                        }
                        else
                        {

                            if(NewCheck(AActData,Db,1) == true)
                            {
                                // For NoKanri 2 the user chooses between "ZC" and "Z", and
                                // text-read mode always takes "ZC". NewRc.Kubu is updated too,
                                // because NewAct works from NewRc.
                                if (ActionData.UAct_ItemData.NoKanri == 2)
                                {
                                    if(AppGlobals.TextReadWrite ==true || Utilities.MsgDlg(MessageTranslator.TransMsg(37411)  + "\r\n" + MessageTranslator.TransMsg(37412), null))
                                    {
                                        Db.Kubu = "ZC";
                                    }
                                    else
                                    {
                                        Db.Kubu = "Z";
                                    }
                                    NewRc.Kubu= Db.Kubu;
                                }

                                Committed = NewAct(AActData,Db,DMode);


                                // Interactive saves must also pass Tourokucheck_ASokoLib; a true
                                // result clears Committed after NewAct has already run, so finally
                                // rolls back.
                                if(AppGlobals.TextReadWrite == false)
                                {
                                    if( Tourokucheck_ASokoLib(SQL, WhereOrgStr, UserWhereStr, DMode, Db) == true)
                                    {
                                        Committed = false;
                                    }
                                }

                            }
                        }
                        break;

                    case 0:		// Koushin

                        // For a modification, the stored row is found by NewRc's keys into the
                        // shared PActTbl1 and snapshotted into OrgRc. Both checks run before any
                        // write. The old row is then reversed and deleted and the new one written,
                        // with NewAct skipped if DelAct fails.
                        if (PActTbl1.FindCOrderA(NewRc.POrder, NewRc.PEda, NewRc.Bun, NewRc.Code))
                        {
                            SetMentRc(PActTbl1, ref OrgRc);

                            if (DelCheck(AActData,OrgRc,0) && NewCheck(AActData,Db,0))
                            {
                                Committed = DelAct(AActData, PActTbl1, DMode);

                                if (Committed)
                                {
                                    Committed = NewAct(AActData,Db,DMode);
                                }

                                if (AppGlobals.TextReadWrite == false)
                                {
                                    if (Tourokucheck_ASokoLib(SQL, WhereOrgStr, UserWhereStr, DMode, Db) == true)
                                    {
                                        Committed = false;
                                    }
                                }

                            }

                        }
                        else
                        {
                            if (AActData != null)
                            {
                                AActData.AStatus = OrgStatus + 9;
                                AActData.EResult = MessageTranslator.TransMsg(31475);
                            }

                            AppStartup.Err.Exit(MessageTranslator.TransMsg(31475) + MessageTranslator.TransMsg(352) + Db.POrder + MessageTranslator.TransMsg(2) + Db.ProcessBranch + MessageTranslator.TransMsg(118) + Db.Code);
                        }

                        break;

                    case 9:	 //  Del

                        // Deletion uses its own holder Db3 and calls DelCheck with sw 9, which
                        // also refuses rows that have already been drawn on.
                        PActBusiness Db3 = new PActBusiness();

                        if (Db3.FindCOrderA(NewRc.POrder, NewRc.PEda, NewRc.Bun, NewRc.Code))
                        {
                            SetMentRc(Db3, ref OrgRc);

                            if (DelCheck(AActData, OrgRc,9))
                            {
                                Committed = DelAct(AActData, Db3, DMode);
                            }
                        }
                        else
                        {
                            if (AActData != null)
                            {
                                AActData.AStatus = OrgStatus + 9;
                                AActData.EResult = MessageTranslator.TransMsg(17853);
                            }

                            AppStartup.Err.Exit(MessageTranslator.TransMsg(17853) + MessageTranslator.TransMsg(352) + Db.POrder + MessageTranslator.TransMsg(2) + Db.ProcessBranch + MessageTranslator.TransMsg(118) + Db.Code);
                        }
                        break;
                }
            }
            finally
            {
                // The finally block also runs on exceptions, so it follows whatever Committed
                // holds when control leaves the try. Uncommitted edits on Db are cancelled before
                // the rollback.
                if (Committed == false)
                {
                    Db.CancelEdit(false);
                }

                // The rollback branch casts DataAccess to SqlBuilder, so DataAccess must be a
                // SqlBuilder at runtime.
                if (Committed)
                {
                    DataAccess.EndTrans("TextReadIdouInput");
                }
                else
                {
                    ((SqlBuilder)DataAccess).RBTrans("TextReadIdouInput");
                }
            }
        }

        /// <summary>
        /// Returns true to block a save. It applies only when the user's right for
        /// FileLib.envSecurity_UserWhere is ReadOnly2 or None, SQL and UserWhereStr are both given,
        /// the mode is not a delete and Data.tName is PActTbl. In that case, a message is shown and
        /// true is returned when SQL returns no row.
        /// </summary>
        public bool Tourokucheck_ASokoLib(string SQL, string WhereOrgStr, string UserWhereStr, TDMode DMode, DataRowEditor Data)
        {
            bool ErReturn = false;

            if ( TextExtensions.In(AppStartup.Sessions.MyKengen(AppStartup.FileLib.envSecurity_UserWhere), new object[] { TKengen.ReadOnly2, TKengen.None }))
            {
                bool WhereChTF = true;

                // WhereChTF starts true, so any case that skips the query lets the save through.
                if (TextExtensions.isNotNull(SQL) && TextExtensions.isNotNull(UserWhereStr))
                {
                    if (TextExtensions.NotIn(DMode, new object[] { TDMode.Del }) && TextExtensions.In(Data.tName, new string[] { AppStartup.PActTbl }))
                    {
                        PActBusiness Cf = new PActBusiness();
                        if (Cf.GetSQL(SQL))
                        {
                            WhereChTF = true;
                        }
                        else
                        {
                            WhereChTF = false;
                        }
                    }

                    if (WhereChTF == false)
                    {
                        Utilities.MsgS(MessageTranslator.TransMsg(46603));
                        ErReturn = true;
                    }
                }
            }
            return ErReturn;
        }

    }
}

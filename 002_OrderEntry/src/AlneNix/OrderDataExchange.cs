/*
 * Moves order lines between the slip table, a host table and a terminal table, and exchanges them
 * with outside partners as CSV files. On the way out, SlipToHost builds host rows from slip
 * records, or re-requests rows already sent, through SetHostFromSlip, GetDState and GetRStatus.
 * WriteCSV and WriteTransCSV then group pending rows by vendor or customer name, write one file
 * per group, and stamp each row with a new COMSTATE and the file name. On the way in, ReadCSV and
 * ReadTransCSV scan the receive folder, check each file's first line, map its header names back
 * with ChgHeader, and apply each line through ImportRows or ApplyTransRow; a file whose lines all
 * apply is renamed to .old. AnsDataCheck and KanzanChousei then flag answered host rows, balance
 * converted volumes and renumber rows tied by ORGNUM. The static codes below are the COMSTATE,
 * REFSTATE, DSTATE and error values all of these share, and re-sent rows carry REQUESTAGAIN values
 * made of "Agin" plus a counter.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using System.Text;
using System.Data;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using static AlneNix.MessageTranslator;
using System.Data.Common;
using System.Globalization;
using System.Threading;

namespace AlneNix
{
    /// <summary>
    /// Each instance is tied to one mail server setting (ClearMailServer builds one for the host
    /// side and one for the terminal side) and keeps its settings and mailer for its whole life;
    /// the other objects it uses come from AppStartup or from the static codes below.
    /// </summary>
    public class OrderDataExchange
    {
        /// <summary>
        /// Set once by the constructor and read throughout for folders, char set, volume rounding,
        /// DSTATE rules and log level; nothing in this class replaces it.
        /// </summary>
        AppSettings settings;

        /// <summary>
        /// Built from the server info given to the constructor; it supplies the file-name headers,
        /// the first line of each outgoing CSV, the folder for transfer files and the POP3 settings
        /// and receive folder used by the readers.
        /// </summary>
        public MailSender mailer;

        /// <summary>
        /// Copied from AppStartup when the instance is constructed, so an instance keeps the
        /// objects that were current at that moment even if AppStartup later holds others.
        /// </summary>
        public InventoryCalculator db = AppStartup.LedgerDb;
        public AppUtilities util = AppStartup.Ui;
        public ContStore customerInfo = AppStartup.ClientDb;

        /// <summary>
        /// Helpers built lazily: stockMovement and ReceJisekiOpen on the first SetNDateKVolJDate
        /// call that finds an item, SlipToHostClass on the first DenpToHost call that passes its
        /// guards; each is then reused for the life of the instance.
        /// </summary>
        StockMovementProcessor stockMovement = null;
        ReceManager ReceJisekiOpen = null;

        SlipProcessor SlipToHostClass = null;

        /// <summary>
        /// Selector values passed to GetCorpNameIni as its int argument; any other value makes it
        /// return false with an empty name.
        /// </summary>
        public const int cHost = 0;

        public const int cTrml = 1;

        public const int cStart = 1;

        public const int cStop = 0;

        public const int cDenpToHost = 0;

        public const int cHostToSlip = 1;

        /// <summary>
        /// SQL list of the StWriteCSV and StTranWt codes, ready for an IN clause; its literals are
        /// typed by hand and must be kept equal to those two constants.
        /// </summary>
        public const string SendComStateSQL = "('Wrot','TrWt')";

        /// <summary>
        /// RSTATUS values: GetRStatus returns MitumoriChuu for rows in DtMituSet, imported terminal
        /// rows carrying KoushinRStatus are updated in place and reset to 0, and an inserted
        /// terminal re-request carrying KetteiRStatus gets REFSTATE RfStateHenkou.
        /// </summary>
        public const int KoushinRStatus = -1;
        public const int MitumoriChuu = 2;
        public const int KetteiRStatus = 22;

        /// <summary>
        /// COMSTATE codes. In this class rows start as StNew, get StWriteCSV when written to a data
        /// CSV, StReceived when an answer is imported, StTranWt when listed in a transfer CSV and
        /// StTranRv when a transfer file confirms them; rows in StSent are the ones the importers
        /// look for.
        /// </summary>
        public const string StWriteCSV = "Wrot";

        public const string StSent = "Sent";

        public const string StReceived = "Rcvd";

        public const string StTranWt = "TrWt";

        public const string StTranSt = "TrSt";

        public const string StTranRv = "TrRv";

        public const string StNew = "New";

        public const string StMod = "Mod";

        public const string StAnsErr = "Err";

        /// <summary>
        /// REFSTATE codes. RfAMot and RfHenkMot mark rows that a newer row has replaced; nearly
        /// every query here filters them out through RefStateNotInAMotSQL.
        /// </summary>
        public const string RfDone = "Done";

        public const string RfNot = "N";

        public const string RfMod = "Mod";

        public const string RfCanl = "Canl";

        public const string RfAgain = "Agin";

        public const string RfAMot = "AMot";

        public const string RfDivide = "Div";

        public const string RfHenk = "Hen";

        public const string RfHenkMot = "HMot";

        public const string RfStateHenkou = "StHn";

        /// <summary>
        /// The two retired REFSTATE codes as an array and as the matching SQL list; both are built
        /// from RfAMot and RfHenkMot when the class is first used.
        /// </summary>
        public static string[] RfAMotSet = new string[] { RfAMot, RfHenkMot };
        public static string RfAMotSQL = "('" + RfAMot + "','" + RfHenkMot + "')";
        /// <summary>
        /// Condition that keeps only live rows; a null REFSTATE counts as live because a plain NOT
        /// IN would drop nulls. Callers with a table alias rewrite it with Replace("REFSTATE",
        /// alias + "REFSTATE").
        /// </summary>
        public static string RefStateNotInAMotSQL = "(REFSTATE is null or REFSTATE not in ('" + RfAMot + "','" + RfHenkMot + "'))";

        public const string RaAgain = "Agin";

        public const string RaFrst = "0Frst";

        /// <summary>
        /// DSTATE codes chosen by GetDState and GetDStateBackOkTerm; the Str fields further down
        /// hold their display texts.
        /// </summary>
        public const string DtNoAns = "NAns";
        public const string DtDateDivide = "DtDv";
        public const string DtDate = "Dt";
        public const string DtSmallVol = "DtSm";
        public const string DtDateDividePrice = "DvPr";
        public const string DtDatePrice = "DtPr";
        public const string DtSmallVolPrice = "SmPr";
        public const string DtPrice = "Prc";
        public const string DtDateMitu = "DtMt";
        public const string DtVolMitu = "VlMt";
        public const string DtMitu = "Mt";
        /// <summary>
        /// ANSERR codes written by AnsDataCheck; when a row fails a second check, or already
        /// carried a code, MultiErr replaces the single code.
        /// </summary>
        public const string SUMErr = "SErr";
        public const string HolidayErr = "HErr";
        public const string CaleErr = "CErr";
        public const string MultiErr = "MErr";
        public const string KanzanErr = "KErr";
        public const string DivideErr = "DErr";

        /// <summary>
        /// Import error codes; FindCust sets TrmlImportErr1 when the customer name is empty and
        /// TrmlImportErr2 when no customer is found. HostImportErr2 and TrmlImportErr2 hold the
        /// same text, so the code alone does not show which side raised it.
        /// </summary>
        public const string HostImportErr2 = "Err2";
        public const string HostImportErr3 = "Err3";
        public const string TrmlImportErr1 = "Err1";
        public const string TrmlImportErr2 = "Err2";

        public const string KUGIRI = ",";

        public const string cHinban = "HINBAN";

        /// <summary>
        /// Evaluates to "*.csv"; a const may refer to a const declared after it, so the order of
        /// these two lines does not matter.
        /// </summary>
        public const string SearchExt = "*" + Ext;

        public const string Ext = ".csv";

        /// <summary>
        /// Extension given to an inbound file once every data line in it has been applied, through
        /// FileNameRepeatCount, so later scans for SearchExt no longer match it.
        /// </summary>
        public const string ChangedExt = ".old";

        public const string cKugiriChar = ",";

        /// <summary>
        /// Display texts fetched once through TransMsg by the static initializer; most pair with
        /// the code constant of the same stem above.
        /// </summary>
        public static string CmmdNullStr = TransMsg(43223);
        public static string cNoMaster = TransMsg(41733);
        /// <summary>
        /// RSTATUS filters built from the constants above; they are bare conditions with no leading
        /// "and".
        /// </summary>
        public static string KoushinRStatusSQL = "RSTATUS=" + KoushinRStatus.ToString();
        public static string KetteiRStatusSQL = "RSTATUS=" + KetteiRStatus.ToString();
        public static string NoSetteiMsg = TransMsg(42263);
        public static string ErrSetteiMsg = TransMsg(42264);
        public static string StWriteCSVStr = TransMsg(41385);
        public static string StSentStr = TransMsg(40869);
        public static string StReceivedStr = TransMsg(40870);
        public static string StTranWtStr = TransMsg(43224);
        public static string StTranStStr = TransMsg(43225);
        public static string StTranRvStr = TransMsg(43226);
        public static string StNewStr = TransMsg(3771);
        public static string StModStr = TransMsg(41550);
        public static string StAnsErrStr = TransMsg(16624);
        public static string RfDoneStr = TransMsg(16452);
        public static string RfNotStr = TransMsg(40848);
        public static string RfModStr = TransMsg(12506);
        public static string RfCanlStr = TransMsg(3770);
        public static string RfAgainStr = TransMsg(41471);
        public static string RfAMotStr = TransMsg(41551);
        public static string RfDivideStr = TransMsg(41043);
        public static string RfHenkStr = TransMsg(41465);
        public static string RfHenkMotStr = TransMsg(41921);
        public static string RfStateHenkouStr = TransMsg(41966);
        public static string RaAgainStr = TransMsg(41471);
        public static string RaFrstStr = TransMsg(41447);
        /// <summary>
        /// WEB values counted as SCM, as an int array and as SQL; the SQL repeats the numbers, so
        /// both need editing together. WebPrinSQL selects the even WEB values 0, 2, 4 and 6.
        /// </summary>
        public static int[] WebSCMSet = new int[] { 1, 2, 3, 4, 5, 6 };
        public static string WebSCMSQL = "WEB in (1,2,3,4,5,6)";
        public static string WebPrinSQL = "WEB in (0,2,4,6)";
        public static string DtNoAnsStr = TransMsg(40841);
        public static string DtDateDivideStr = TransMsg(41734);
        public static string DtDateStr = TransMsg(43227);
        public static string DtSmallVolStr = TransMsg(43228);
        public static string DtDateDividePriceStr = TransMsg(43229);
        public static string DtDatePriceStr = TransMsg(43230);
        public static string DtSmallVolPriceStr = TransMsg(43231);
        public static string DtPriceStr = TransMsg(1177);
        public static string DtDateMituStr = TransMsg(43232);
        public static string DtVolMituStr = TransMsg(43233);
        public static string DtMituStr = TransMsg(41742);
        /// <summary>
        /// DSTATE groups: DtPriceSet holds every price or Mitu code, DtMituSet the three Mitu codes
        /// that make GetRStatus return MitumoriChuu, and DtCanNotDiv groups DtDate, DtDatePrice and
        /// the three Mitu codes.
        /// </summary>
        public static string[] DtPriceSet = new string[] { DtDateDividePrice, DtDatePrice, DtSmallVolPrice, DtPrice, DtDateMitu, DtVolMitu, DtMitu };
        public static string[] DtMituSet = new string[] { DtDateMitu, DtVolMitu, DtMitu };
        public static string[] DtCanNotDiv = new string[] { DtDate, DtDatePrice, DtDateMitu, DtVolMitu, DtMitu };
        /// <summary>
        /// SQL forms of DtMituSet; the literals repeat DtDateMitu, DtVolMitu and DtMitu and must
        /// match them. The negated form lets a null DSTATE through.
        /// </summary>
        public static string DtMituSQL = "DSTATE in ('DtMt','VlMt','Mt')";
        public static string DtNotMituSQL = "(DSTATE is null or DSTATE not in ('DtMt','VlMt','Mt'))";
        public static string SUMErrStr = TransMsg(17320);
        public static string HolidayErrStr = TransMsg(17321);
        public static string CaleErrStr = TransMsg(31760);
        public static string MultiErrStr = TransMsg(17323);
        public static string KanzanErrStr = TransMsg(18039);
        public static string DivideErrStr = TransMsg(17324);

        /// <summary>
        /// Keeps the settings and builds the mailer; the db, util and customerInfo fields have
        /// already been filled from AppStartup by their initializers when this body runs.
        /// </summary>
        public OrderDataExchange(TMailServerInfo ServerInfo, AppSettings _NN)
        {
            settings = _NN;
            mailer = new MailSender(ServerInfo);
        }

        /// <summary>
        /// Derives RSTATUS: any Mitu DSTATE gives MitumoriChuu (2) whatever the date; otherwise a
        /// YDate at or before AppGlobals.Today19S gives 0 and a later one gives
        /// settings.NaijiStatus. For example DState "Mt" gives 2, while DState "Dt" with a YDate
        /// after today gives the configured value.
        /// </summary>
        public int GetRStatus(string YDate, string DState)
        {
            if (TextExtensions.In(DState, DtMituSet))
                return MitumoriChuu;
            // Dates are compared as strings, so YDate must share Today19S's fixed-width format for
            // an earlier date to sort first.
            if (YDate.CompareTo(AppGlobals.Today19S) <= 0)
                return 0;
            return settings.NaijiStatus;
        }

        /// <summary>
        /// Turns a TDenpRc into a slip record and sends it through SlipToHost. The guard reads as
        /// (JCode set and KBan 0) or vendor not SCM, since &amp;&amp; binds tighter than ||; either
        /// case returns without touching the host table.
        /// </summary>
        public void DenpToHost(TDenpRc DenpRc)
        {
            if (TextExtensions.isNotNull(DenpRc.JCode) && DenpRc.KBan == 0 || !db.GetIsSCM(DenpRc.Vendor, ""))
                return;
            if (SlipToHostClass == null)
                SlipToHostClass = new SlipProcessor(settings);
            TSlipRc slipRc;
            // SlipFromDenp fills slipRc; a negative KVol coming back is replaced by the record's
            // CVol in both KVol and KVol0, so the host row is built from CVol instead.
            SlipToHostClass.SlipFromDenp(DenpRc, out slipRc, 0m);
            if (slipRc.KVol < 0)
            {
                slipRc.KVol = DenpRc.CVol;
                slipRc.KVol0 = DenpRc.CVol;
            }
            // Passes the record's own vendor as the old vendor and NewMode true, so SlipToHost
            // takes no vendor-change path and repeats its JCode/KBan check.
            SlipToHost(slipRc, DenpRc.Vendor, true, "", null, false, null);
        }

        /// <summary>
        /// Fills one HostTable row from a slip record. DState is worked out first and RStatus from
        /// it; the GetDState call still sees the RStatus already on hostData, before this method
        /// replaces it.
        /// </summary>
        private void SetHostFromSlip(TSlipRc slipRc, HostTable hostData, int wid, string dState, int? iBan, bool fromDenpKakutei, DataRowEditor inputData = null)
        {
            TSectRc sectRc = default(TSectRc);
            // sectRc is reloaded three times, first for the vendor (NoAnsTerm and Web), then for
            // Bumo and again for the vendor; each value must be read before the next load
            // overwrites the record.
            db.GetSectRc(slipRc.Vendor, ref sectRc, true, true);
            hostData.DState = GetDState(sectRc.NoAnsTerm, slipRc.NDate, hostData.RStatus, slipRc.Price, slipRc.Code, slipRc.Bumo, sectRc.Web, dState);
            hostData.RStatus = GetRStatus(slipRc.YDate, hostData.DState);
            // For a row whose RStatus comes out 0, whose vendor WEB is 1, 3 or 5 and which is not
            // flagged FromDenpKakutei, the slip gets PSUMI "W" and today's DDATE: in inputData
            // when the caller passes a row it is still editing, else by a direct update keyed
            // through MakePOrderEKStr with the slip's PORDER, PEDA and KBAN.
            if (hostData.RStatus == 0 && TextExtensions.In(db.GetWeb(slipRc.Vendor), new int[] { 1, 3, 5 }) && !fromDenpKakutei)
            {
                if (inputData != null)
                {
                    inputData.PSumi = "W";
                    inputData.DDate = AppGlobals.Today19S;
                }
                else
                {
                    db.ExeSQL("update " + AppStartup.SlipTbl + " set PSUMI=" + db.QuoteValue("W") + ",DDATE=" + db.QuoteValue(AppGlobals.Today19S) + db.SetInputDate(false) + " where " + db.MakePOrderEKStr(slipRc.POrder, slipRc.PEda, slipRc.KBan, ""));
                }
            }
            // StNew marks the row as not yet sent, which is what lets a later SlipToHost call
            // overwrite or delete it instead of creating a re-request.
            hostData.ComState = StNew;
            hostData.POrder = slipRc.POrder;
            hostData.ProcessBranch = slipRc.PEda;
            hostData.BatchNumber = slipRc.KBan;
            if (iBan.HasValue)
                hostData.BankAccount = iBan.Value;
            hostData.WorkId = wid;
            hostData.Code = slipRc.Code;
            hostData.JCode = slipRc.JCode;
            hostData.WCode = slipRc.WCode;
            TWorkRc workRc = default(TWorkRc);
            db.GetWorkRc(hostData.WCode, ref workRc, true);
            hostData.WName = workRc.WName;
            hostData.Bumo = slipRc.Bumo;
            db.GetSectRc(slipRc.Bumo, ref sectRc, true, true);
            hostData.BumoName = sectRc.BName;
            hostData.Vendor = slipRc.Vendor;
            db.GetSectRc(slipRc.Vendor, ref sectRc, true, true);
            hostData.VendorName = sectRc.BName;
            hostData.VCode = slipRc.VCode;
            hostData.Hokan = slipRc.Hokan;
            // ReceivedVolume is converted to host units by HostVolKanzan direction 0, while
            // ReturnMoveVolume keeps the slip's own KVol; HachuuGaku is Price times the converted
            // volume. With KanzanV 1, KanzanK 12, KVol 3 and Price 5, ReceivedVolume is OrgF45 of
            // 36 and HachuuGaku is 180 when that stays 36.
            hostData.ReceivedVolume = HostVolKanzan(0, slipRc.KVol, slipRc.Code, slipRc.Bumo);
            hostData.MoveVolume = 0;
            hostData.ReturnMoveVolume = slipRc.KVol;
            hostData.RNDate = slipRc.NDate;
            hostData.MovingAverage = slipRc.Ema;
            hostData.Seiban = slipRc.Seiban;
            hostData.BEda = slipRc.BEda;
            hostData.Price = slipRc.Price;
            hostData.HachuuGaku = slipRc.Price * HostVolKanzan(0, slipRc.KVol, slipRc.Code, slipRc.Bumo);
            hostData.Opt = slipRc.Opt;
            hostData.Note = slipRc.Note;
            hostData.YDate = slipRc.YDate;
        }

        /// <summary>
        /// Creates or refreshes the host row for a slip line. Guards return early when SCM is off,
        /// when a new-mode slip has JCode with KBan 0, when the vendor is unknown, when a WEB 5 or
        /// 6 vendor gets a zero price, or when neither vendor is SCM; a given IBan bypasses the
        /// last two. After that it handles a vendor change, rewrites or deletes an unsent row,
        /// re-requests a sent one, or inserts a new row.
        /// </summary>
        public void SlipToHost(TSlipRc SlipRc, string OldVendor = null, bool NewMode = true, string DState = "", int? IBan = null, bool FromDenpKakutei_TokyuuCancelExist = false, DataRowEditor PInptDt = null)
        {
            if (!AppStartup.Opt.SCM)
                return;
            if (NewMode && TextExtensions.isNotNull(SlipRc.JCode) && SlipRc.KBan == 0)
                return;
            TSectRc sectRc = default(TSectRc);
            if (TextExtensions.isNull(OldVendor))
                OldVendor = SlipRc.Vendor;
            if (!db.GetSectRc(SlipRc.Vendor, ref sectRc, true, true))
                return;
            // WEB 5 and 6 are the vendors GetDStateBackOkTerm treats as Mitu; with a zero price
            // and no IBan no host row is made for them.
            if (!IBan.HasValue && TextExtensions.In(sectRc.Web, new int[] { 5, 6 }) && SlipRc.Price == 0)
                return;
            if (!db.GetIsSCM(SlipRc.Vendor, OldVendor) && !IBan.HasValue)
                return;

            HostTable hostData = new HostTable();
            SlipTable slipData = new SlipTable();
            // COMSTATE values meaning the row has not been sent; such rows may be deleted or
            // overwritten, while any other value leads to a re-request.
            string[] newStates = new string[] { StNew, "" };
            bool vendorChanged = false;
            int iBan = 0;
            if (IBan.HasValue)
                iBan = IBan.Value;

            // Vendor change: the live row under the old key is deleted when unsent, or else
            // retired with RfAMot and copied into a re-request with ReturnMoveVolume 0. Only when
            // the new vendor's WEB is 1 or 2 does the method go on and insert a fresh row for it
            // with vendorChanged set.
            if (SlipRc.Vendor != OldVendor && db.GetIsSCM(SlipRc.Vendor, OldVendor))
            {
                if (hostData.GetSQL("Select * From " + AppStartup.HostTbl + " Where " + MakeHostWhere(SlipRc.Code, SlipRc.POrder, SlipRc.PEda, SlipRc.KBan, iBan, null, "", "") + " order by WID,REQUESTAGAIN", false, null))
                {
                    if (TextExtensions.In(hostData.ComState, newStates))
                    {
                        hostData.Delete(true, false, true);
                    }
                    else
                    {
                        // Retires every live row for this order whose PEDA, KBAN or ORGNUM ties it
                        // to the key, that belongs to the old vendor and shares the found row's
                        // REQUESTAGAIN.
                        string oldWhere = MakePEKorgWhere(OldVendor, "", SlipRc.POrder, SlipRc.PEda, SlipRc.KBan, iBan, hostData.RequestAgain, "");
                        db.ExeSQLNoInputDate("update " + AppStartup.HostTbl + " set REFSTATE=" + db.QuoteValue(RfAMot) + " where " + oldWhere);
                        HostTable copyData = new HostTable();
                        db.CopyDt2Dt(hostData, copyData, null, false, null, true, true);
                        copyData.ReturnMoveVolume = 0;
                        // RequestAgain adds a row only when the copy's WID is 0; for other WIDs it
                        // returns true and nothing is inserted.
                        RequestAgain(hostData, copyData.All);
                    }
                    if (TextExtensions.NotIn(sectRc.Web, new int[] { 1, 2 }))
                        return;
                    vendorChanged = true;
                }
            }

            try
            {
                if (!vendorChanged)
                {
                    // Looks for the live row with the same PORDER, PEDA, KBAN, IBAN and CODE; the
                    // query orders by WID, then REQUESTAGAIN, so when several exist the lowest WID
                    // is the one examined.
                    if (hostData.GetSQL("Select * From " + AppStartup.HostTbl + " Where PORDER=" + db.QuoteValue(SlipRc.POrder) + " and PEDA=" + SlipRc.PEda.ToString() + " and KBAN=" + SlipRc.KBan.ToString() + " and IBAN=" + iBan.ToString() + " and CODE=" + db.QuoteValue(SlipRc.Code) + " and " + RefStateNotInAMotSQL + " order by WID,REQUESTAGAIN", false, null))
                    {
                        if (TextExtensions.In(hostData.ComState, newStates))
                        {
                            // An unsent row whose slip volume dropped to 0 is deleted outright
                            // instead of being rewritten with a zero volume.
                            if (SlipRc.KVol == 0)
                            {
                                hostData.Delete(true, false, true);
                                return;
                            }
                            // Clearing both stamps puts the row back into the set WriteCSV selects
                            // for Host, which requires RDATETIME=0 and ADATETIME=0.
                            hostData.RDateTime = 0;
                            hostData.ADateTime = 0;
                            SetHostFromSlip(SlipRc, hostData, hostData.WorkId, DState, IBan, FromDenpKakutei_TokyuuCancelExist, PInptDt);
                            hostData.Update(false, "", false, true);
                            return;
                        }
                        // The partner already has this row, so every live row of the key is
                        // retired with RfAMot and a new WID 0 row, rebuilt from the current slip,
                        // is passed to RequestAgain as a re-request.
                        string motWhere = db.MakePOrderEKIStr(SlipRc.POrder, SlipRc.PEda, SlipRc.KBan, iBan, "") + " and " + RefStateNotInAMotSQL;
                        db.ExeSQLNoInputDate("update " + AppStartup.HostTbl + " set REFSTATE=" + db.QuoteValue(RfAMot) + " where " + motWhere);
                        HostTable againData = new HostTable();
                        againData.AddRow(true);
                        SetHostFromSlip(SlipRc, againData, 0, DState, IBan, FromDenpKakutei_TokyuuCancelExist, PInptDt);
                        // RequestAgain inserts through hostData and builds its retire condition
                        // from hostData's vendor and keys, so the found row must still be the
                        // current one here.
                        RequestAgain(hostData, againData.All);
                        return;
                    }
                }

                // WID for a fresh row: 0 when no row of this key exists at all, retired rows
                // included; otherwise one more than the highest WID for the same PORDER, IBAN and
                // CODE across every PEDA and KBAN. With existing WIDs 0 and 3 the new row gets 4.
                int wid;
                if (hostData.GetSQL("Select PORDER From " + AppStartup.HostTbl + " Where PORDER=" + db.QuoteValue(SlipRc.POrder) + " and PEDA=" + SlipRc.PEda.ToString() + " and KBAN=" + SlipRc.KBan.ToString() + " and IBAN=" + iBan.ToString() + " and CODE=" + db.QuoteValue(SlipRc.Code), false, null))
                    wid = 1 + db.GetInt("Select MAX(WID) From " + AppStartup.HostTbl + " Where PORDER=" + db.QuoteValue(SlipRc.POrder) + " and IBAN=" + iBan.ToString() + " and CODE=" + db.QuoteValue(SlipRc.Code));
                else
                    wid = 0;

                HostTable newData = new HostTable();
                newData.AddRow(true);
                SetHostFromSlip(SlipRc, newData, wid, DState, IBan, FromDenpKakutei_TokyuuCancelExist, PInptDt);
                THostRc hostRc = newData.All;
                // After a vendor change the new row starts at WID 0 with the next host
                // REQUESTAGAIN value, so it is stored as a re-request of the order rather than as
                // a further WID.
                if (vendorChanged)
                {
                    hostRc.WID = 0;
                    hostRc.RequestAgain = RfAgain + GetMaxAgain1(hostRc.POrder, hostRc.PEda, hostRc.KBan, hostRc.IBan, hostRc.WID, TByHostOrTrmnl.Host);
                }
                else
                {
                    hostRc.WID = wid;
                }
                // For these Ema values the slip's IDATE, TJITU and TJITUM are copied onto the new
                // row; for other values those fields stay as SetHostFromSlip left them.
                if (TextExtensions.In(SlipRc.Ema, new int[] { 1, -1, 2, -2, -11, 4, -4 }))
                {
                    if (slipData.GetSQL("Select IDATE,TJITU,TJITUM From " + AppStartup.SlipTbl + " Where PORDER=" + db.QuoteValue(SlipRc.POrder) + " and PEDA=" + SlipRc.PEda.ToString() + " and KBAN=" + SlipRc.KBan.ToString() + " and CODE=" + db.QuoteValue(SlipRc.Code), false, null))
                    {
                        hostRc.IDate = slipData.IDate;
                        hostRc.TJitu = slipData.ActualQuantity;
                        hostRc.TJituM = slipData.ActualQuantityM;
                    }
                }
                hostData.Insert(hostRc);
            }
            finally
            {
                // Both table objects are freed on every exit, including the early returns inside
                // the try.
                hostData.Free();
                slipData.Free();
            }
        }

        /// <summary>
        /// Prepares a copy of a host row to be sent again: answer, stamp, error and file fields are
        /// emptied and REQUESTAGAIN is set to the next host-side value, computed from the row's own
        /// PORDER, PEDA, KBAN, IBAN and WID.
        /// </summary>
        public void ClearHostRc(ref THostRc hrc)
        {
            hrc.RefState = "";
            hrc.RequestAgain = RfAgain + GetMaxAgain1(hrc.POrder, hrc.PEda, hrc.KBan, hrc.IBan, hrc.WID, TByHostOrTrmnl.Host);
            hrc.ANDate = "";
            hrc.ACVol = 0;
            hrc.RDateTime = 0;
            hrc.ADateTime = 0;
            hrc.ErrState = "";
            hrc.ComState = "";
            hrc.AttachFile = "";
            hrc.TranFile = "";
            hrc.MVol = 0;
        }

        /// <summary>
        /// Inserts a re-request built from hrc and then retires the rows it replaces. Only WID 0
        /// rows are re-requested; any other WID returns true at once with no insert.
        /// </summary>
        public bool RequestAgain(HostTable hd, THostRc hrc)
        {
            if (hrc.WID != 0)
                return true;
            bool result;
            ClearHostRc(ref hrc);
            // ClearHostRc has just emptied RefState, so RfAgain is set afterwards; RStatus is
            // recomputed from the row's own YDate and DState.
            hrc.RefState = RfAgain;
            hrc.RStatus = GetRStatus(hrc.YDate, hrc.DState);
            // On a successful insert, rows matching hd's vendor, keys and REQUESTAGAIN through
            // MakePEKorgWhere, other than rows with the new REQUESTAGAIN, become RfAMot; when the
            // insert fails nothing is retired and false is returned.
            if (hd.Insert(hrc))
            {
                string where = MakePEKorgWhere(hd.Vendor, "", hd.POrder, hd.ProcessBranch, hd.BatchNumber, hd.BankAccount, hd.RequestAgain, "");
                db.ExeSQL("update " + AppStartup.HostTbl + " set REFSTATE=" + db.QuoteValue(RfAMot) + db.SetInputDate(false) + " where " + where + "and REQUESTAGAIN<>" + db.QuoteValue(hrc.RequestAgain));
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the counter for the next REQUESTAGAIN, to be placed after RfAgain. The current
        /// maximum for the key and WID is read from the host or terminal table, its counter taken
        /// from position 4, incremented, then bumped once more so host values are odd and terminal
        /// values even. Host with "Agin003" stored: 3+1 is 4, even, so "005"; nothing stored: 0+1
        /// gives "001" for the host and "002" for the terminal.
        /// </summary>
        public string GetMaxAgain1(string POrder, int PEda, int KBan, int IBan, int WID, TByHostOrTrmnl ByHostOrTrmnl)
        {
            string result = "0";
            string tableName;
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host)
                tableName = AppStartup.HostTbl;
            else
                tableName = AppStartup.TrmlTbl;
            // MAX works on strings here, so it follows numeric order only while every counter has
            // the same zero-padded width.
            string sql = "Select MAX(REQUESTAGAIN) From " + tableName + " Where " + db.MakePOrderEKIStr(POrder, PEda, KBan, IBan, "") + " and WID=" + WID.ToString() + " and REQUESTAGAIN like " + db.QuoteValue(RfAgain + "%");
            string maxAgain = db.GetStr(sql);
            if (TextExtensions.isNotNull(maxAgain))
                result = TextExtensions.Substr(maxAgain, 4, 4);
            int next = util.ConvI(result) + 1;
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host)
            {
                if (next % 2 == 0)
                    next++;
            }
            else if (next % 2 == 1)
            {
                next++;
            }
            result = next.ToString();
            // PadLeft adds zeros only up to three characters; a counter of 1000 or more keeps all
            // its digits.
            return result.PadLeft(3, '0');
        }

        /// <summary>
        /// Picks the DSTATE for a row outside the no-answer window. Unless RStatus is 0,
        /// DStateOuterKaku is 0, or DStateOuterKaku is 1 with KoteiM 1 or 3, the result is DtNoAns.
        /// Otherwise WEB 5 or 6 selects a Mitu code, noPrice selects a code without price and the
        /// rest a price code, with DoSeiban 4, DoSeiban 0 with CanAnsFMRP, or any other DoSeiban
        /// with CanAnsSeib choosing the family.
        /// </summary>
        public string GetDStateBackOkTerm(string Code, string Bumo, int RStatus, decimal Price, int Web, string DState)
        {
            int koteiM = db.GetKoteiM(Code, Bumo);
            if (!(RStatus == 0 || TextExtensions.In(settings.DStateOuterKaku, new int[] { 0 }) || TextExtensions.In(settings.DStateOuterKaku, new int[] { 1 }) && TextExtensions.In(koteiM, new int[] { 1, 3 })))
                return DtNoAns;

            int doSeiban = db.GetDoSeiban(Code);
            bool isMitu = TextExtensions.In(Web, new int[] { 5, 6 });
            // noPrice is true for WEB 1 or 2, and for WEB 3 or 4 only when DoPriceWhenZero is on
            // and Price is not 0, since && binds before ||. So WEB 3 with DoPriceWhenZero and
            // Price 100 gives true, and with Price 0 gives false.
            bool noPrice = TextExtensions.In(Web, new int[] { 1, 2 }) || TextExtensions.In(Web, new int[] { 3, 4 }) && settings.DoPriceWhenZero && Price != 0;

            if (doSeiban == 4)
                return isMitu ? DtDateMitu : noPrice ? DtDate : DtDatePrice;

            // For DoSeiban 0 the CanAnsFMRP setting decides: with 1 and noPrice the result is
            // DtDate, with 2 and a Mitu vendor it is DtVolMitu. A setting outside 0 to 3 yields an
            // empty DSTATE.
            if (doSeiban == 0)
            {
                switch (settings.CanAnsFMRP)
                {
                    case 0:
                        return isMitu ? DtMitu : noPrice ? DtNoAns : DtPrice;
                    case 1:
                        return isMitu ? DtDateMitu : noPrice ? DtDate : DtDatePrice;
                    case 2:
                        return isMitu ? DtVolMitu : noPrice ? DtDateDivide : DtDateDividePrice;
                    case 3:
                        return isMitu ? DtVolMitu : noPrice ? DtSmallVol : DtSmallVolPrice;
                    default:
                        return "";
                }
            }

            // For the remaining DoSeiban values CanAnsSeib decides; in its cases 2 and 3 a row
            // that already has a DState gets the plain date code instead of the divide or
            // small-volume code.
            bool noDState = TextExtensions.isNull(DState);
            switch (settings.CanAnsSeib)
            {
                case 0:
                    return isMitu ? DtMitu : noPrice ? DtNoAns : DtPrice;
                case 1:
                    return isMitu ? DtDateMitu : noPrice ? DtDate : DtDatePrice;
                case 2:
                    if (isMitu)
                        return DtVolMitu;
                    if (noPrice)
                        return noDState ? DtDateDivide : DtDate;
                    return noDState ? DtDateDividePrice : DtDatePrice;
                case 3:
                    if (isMitu)
                        return DtVolMitu;
                    if (noPrice)
                        return noDState ? DtSmallVol : DtDate;
                    return noDState ? DtSmallVolPrice : DtDatePrice;
                default:
                    return "";
            }
        }

        /// <summary>
        /// With a non-negative NoAnsTerm the delivery date is checked against a limit: today's
        /// calendar index moved by -NoAnsTerm through CaleOiage on the Bumo's calendar. NDate on or
        /// before the limit gives DtNoAns, later gives GetDStateBackOkTerm. If today or NDate is
        /// missing from the calendar the result stays empty. A negative NoAnsTerm skips the
        /// calendar and goes straight to GetDStateBackOkTerm.
        /// </summary>
        public string GetDState(int NoAnsTerm, string NDate, int RStatus, decimal Price, string Code, string Bumo, int Web, string DState)
        {
            string result = "";
            if (NoAnsTerm >= 0)
            {
                int backDays = -NoAnsTerm;
                bool todayFound;
                int today = util.CaleFind(AppGlobals.TodayS, -1, out todayFound);
                bool nDateFound;
                int nDay = util.CaleFind(NDate, -1, out nDateFound);
                // Both lookups have already run, so the non-short-circuit & only combines their
                // found flags.
                if (todayFound & nDateFound)
                {
                    int caleNo = db.GetCaleNo(Bumo);
                    int limit = util.CaleOiage(today, backDays, caleNo, true, false, false);
                    // The two conditions cover complementary ranges, so exactly one of them
                    // assigns result.
                    if (nDay <= limit)
                        result = DtNoAns;
                    if (limit < nDay)
                        result = GetDStateBackOkTerm(Code, Bumo, RStatus, Price, Web, DState);
                }
            }
            if (NoAnsTerm < 0)
                result = GetDStateBackOkTerm(Code, Bumo, RStatus, Price, Web, DState);
            return result;
        }

        /// <summary>
        /// Converts a volume between slip and host units using the item's KanzanV and KanzanK:
        /// direction 0 multiplies for KanzanV 1 and divides through Waru0 for KanzanV 2, direction
        /// 1 does the reverse, other KanzanV values leave the number as is, and the result goes
        /// through OrgF45 at settings.PeriodVol. With conversion off, an empty code or Bumo, an
        /// item not found, or another direction value, Vol comes back unchanged.
        /// </summary>
        public decimal HostVolKanzan(int TableToTable, decimal Vol, string Code, string Bumo)
        {
            decimal result = Vol;
            if (!settings.DoKanzan)
                return result;
            TItemMemoryRc itemRc = default(TItemMemoryRc);
            if (TextExtensions.isNotNull(Code) && TextExtensions.isNotNull(Bumo))
            {
                db.GetItemRc(Code, Bumo, ref itemRc, "", true);
                // The lookup can leave itemRc empty, so a matching code is the test that the item
                // was found; a miss shows a message and returns the input volume.
                if (itemRc.Code == Code)
                {
                    if (TableToTable == 0)
                    {
                        switch (itemRc.KanzanV)
                        {
                            case 1:
                                Vol *= itemRc.KanzanK;
                                break;
                            case 2:
                                Vol = util.Waru0(Vol, itemRc.KanzanK);
                                break;
                        }
                        result = util.OrgF45(Vol, settings.PeriodVol, 0);
                    }
                    else if (TableToTable == 1)
                    {
                        switch (itemRc.KanzanV)
                        {
                            case 1:
                                Vol = util.Waru0(Vol, itemRc.KanzanK);
                                break;
                            case 2:
                                Vol *= itemRc.KanzanK;
                                break;
                        }
                        result = util.OrgF45(Vol, settings.PeriodVol, 0);
                    }
                }
                else
                {
                    util.MsgS(TransMsg(40879) + Code + ", BUMO=" + Bumo, (Icon)null, null);
                }
            }
            else
            {
                // An empty code or Bumo is only logged at level 2, not shown to the user.
                AppStartup.Log.Write(2, TransMsg(40880) + Code + " Bumo=" + Bumo, true);
            }
            return result;
        }

        /// <summary>
        /// Writes the data CSVs for one side. Distinct owner names (VENDOR for host kinds, CUSTNAME
        /// for the terminal) with their mail address are listed, and WriteCSVWrite is called once
        /// per owner; owners without a mail address are skipped with a message unless communication
        /// is by folder. Returns true when at least one file received a row.
        /// </summary>
        public bool WriteCSV(string wstr, TByHostOrTrmnl ByHostOrTrmnl, bool ShowMsg)
        {
            bool result = false;
            string sortField, sortName, sendDir, mail;
            string kindName = "";
            string tableName = "";
            string where = "";
            string join = "";
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
            {
                sendDir = settings.SendDataFolder_Host;
                sortField = "VENDOR";
                // Host rows must have neither stamp yet, and HostYotei rows only need RDATETIME 0;
                // the terminal branch below needs ADATETIME 0 and a non-null ANDATE.
                switch (ByHostOrTrmnl)
                {
                    case TByHostOrTrmnl.Host:
                        tableName = AppStartup.HostTbl;
                        kindName = TransMsg(40881);
                        where = "Where " + wstr + " and RDATETIME=0 and ADATETIME=0 ";
                        break;
                    case TByHostOrTrmnl.HostYotei:
                        tableName = AppStartup.HsFcTbl;
                        kindName = TransMsg(40882);
                        where = "Where " + wstr + " and RDATETIME=0";
                        break;
                }
                // The join supplies the MAIL column: from the section record of the vendor for
                // host kinds, from the customer record of that name for the terminal.
                join = " left join " + AppStartup.SectTbl + " s on s.BUMO=VENDOR ";
            }
            else
            {
                sendDir = settings.SendDataFolder_Trml;
                kindName = TransMsg(40883);
                sortField = "CUSTNAME";
                tableName = AppStartup.TrmlTbl;
                where = "Where " + wstr + " and ADATETIME=0 and " + db.IsNotNull("ANDATE", false);
                join = " left join " + AppStartup.CustTbl + " c on c.CNAME=CUSTNAME ";
            }
            AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(40884), true);
            // WebMakeDir passes sendDir through YenCheck by reference before it is used, and
            // WriteCSVWrite appends the file name directly to that value.
            WebMakeDir(ref sendDir);
            DataRowEditor data = new DataRowEditor();
            try
            {
                // wstr is spliced into the query as is, so it must be a complete condition with no
                // leading "and".
                if (data.GetSQL("Select Distinct " + sortField + " as SORTNAME,MAIL From " + tableName + " " + join + where + " and " + RefStateNotInAMotSQL + " Order by " + sortField, false, null))
                {
                    do
                    {
                        sortName = data.GetStr("SORTNAME");
                        mail = data.Mail;
                        // A missing address is reported for that owner and the owner skipped; the
                        // loop goes on with the next one.
                        if (!settings.CommunicationByFolder && TextExtensions.isNull(mail))
                        {
                            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
                                util.MsgS(TransMsg(40885) + "\r\n" + TransMsg(40886) + sortName, (Icon)null, null);
                            else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl)
                                util.MsgS(TransMsg(40887) + "\r\n" + TransMsg(40888) + "\r\n" + TransMsg(40889) + sortName, (Icon)null, null);
                        }
                        else if (WriteCSVWrite(wstr, ByHostOrTrmnl, sortField, sortName, sendDir))
                        {
                            result = true;
                        }
                    } while (data.Next());
                }
                else
                {
                    // No owner matched; whether the message appears depends on ShowMsg.
                    util.MsgSW(ShowMsg, TransMsg(41388), null);
                }
            }
            finally
            {
                AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(40894), true);
                data.Free();
            }
            return result;
        }

        /// <summary>
        /// Builds the outgoing file name as mailer header + owner code + "_" + a yyMMdd(HHmmss)
        /// timestamp + "_" + AttachFileCompanyName + ".csv". With no company name configured it
        /// shows which setting is missing and returns false with an empty name, and callers then
        /// write nothing.
        /// </summary>
        public bool MakeWebFileName(out string FileName, TByHostOrTrmnl ByHostOrTrmnl, TDataOrTran DataOrTran, string ToCorpCode)
        {
            bool result = true;
            FileName = "";
            string header = mailer.GetMailHeader(ByHostOrTrmnl, DataOrTran);
            string companyName = settings.AttachFileCompanyName;
            if (TextExtensions.isNull(companyName))
            {
                if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
                    util.MsgS(TransMsg(41003), util.MakeSetteiMsg(TransMsg(40895), AppStartup.Pipeline.AttachFileCompanyName, true, true), (Icon)null, null);
                else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
                    util.MsgS(TransMsg(41003), util.MakeSetteiMsg(TransMsg(40897), AppStartup.Pipeline.AttachFileCompanyName, true, true), (Icon)null, null);
                result = false;
                return result;
            }
            string stamp = util.FormatDateTime("yyMMdd(HHmmss)", DateTime.Now);
            FileName = header + ToCorpCode + "_" + stamp + "_" + companyName + Ext;
            return result;
        }

        /// <summary>
        /// Writes one CSV for one owner: a first line from MakeCorpNamesforCheck, a header line,
        /// then one line per pending row, and after each row it updates that row in the table with
        /// COMSTATE StWriteCSV, the file name and the send stamp. Kinds other than Host, HostYotei
        /// and Trmnl return false before any query.
        /// </summary>
        public bool WriteCSVWrite(string wstr, TByHostOrTrmnl ByHostOrTrmnl, string SortFieldName, string SortName, string SendDataDir)
        {
            bool result = false;
            // Decides which columns go into the file; host kinds and the terminal each drop their
            // own list of internal fields, and any other kind keeps every column. It serves both
            // the header line and each data line, so the two stay aligned.
            Func<string, bool> isHostFieldWritable = fieldName =>
            {
                bool writable = true;
                string upperName = fieldName.ToUpper();
                if ((ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
                    && TextExtensions.In(upperName, new string[] { "COMSTATE", "ANSERR", "REFSTATE", "CMMD", "ERRSTATE", "CODE", "ATTACHFILE", "TRANFILE", "MVOL", "RMVOL", "INPUTDATE", "INPUTUSER" }))
                    writable = false;
                if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl
                    && TextExtensions.In(upperName, new string[] { "COMSTATE", "ANSERR", "REFSTATE", "CMMD", "ERRSTATE", "CCODE", "CUSTNAME", "CUST", "ATTACHFILE", "TRANFILE", "INPUTDATE", "INPUTUSER" }))
                    writable = false;
                return writable;
            };
            // isHost covers HostYotei too; the RHITO substitution and the RHITO update below apply
            // to Host alone.
            bool isHost = ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei;
            DataRowEditor data = new DataRowEditor();
            StreamWriter writer;
            string tableName, where, order, updateWhere, line, value;
            string corpCode = "";
            string fileName, filePath, stamp, updateSet, topLine;
            Encoding encoding;
            int count = 0;
            // Each kind picks its table, row order and pending-row condition; the
            // SortFieldName=SortName term limits the rows to the owner this file is for.
            switch (ByHostOrTrmnl)
            {
                case TByHostOrTrmnl.Host:
                    encoding = util.GetEncodingFromName(settings.MsgSendCharSet);
                    tableName = AppStartup.HostTbl;
                    order = "PORDER,PEDA,KBAN,WID";
                    where = SortFieldName + "=" + db.QuoteValue(SortName) + " and " + wstr + " and RDATETIME=0 and ADATETIME=0 and " + RefStateNotInAMotSQL;
                    break;
                case TByHostOrTrmnl.HostYotei:
                    encoding = util.GetEncodingFromName(settings.MsgSendCharSet);
                    tableName = AppStartup.HsFcTbl;
                    order = "PORDER";
                    where = SortFieldName + "=" + db.QuoteValue(SortName) + " and " + wstr + " and RDATETIME=0";
                    break;
                case TByHostOrTrmnl.Trmnl:
                    encoding = util.GetEncodingFromName(settings.MsgSendCharSet);
                    tableName = AppStartup.TrmlTbl;
                    order = "PORDER,PEDA,KBAN,WID";
                    where = SortFieldName + "=" + db.QuoteValue(SortName) + " and " + wstr + " and ADATETIME=0 and " + db.IsNotNull("ANDATE", false) + " and " + db.NotEqOrNull("DSTATE", db.QuoteValue(DtNoAns)) + " and " + RefStateNotInAMotSQL;
                    break;
                default:
                    return result;
            }
            try
            {
                if (data.GetSQL("Select * From " + tableName + " Where " + where + " Order By " + order, false, null))
                {
                    // The owner code in the file name is the vendor for host kinds; for the
                    // terminal it is the first row's CUST, or its CUSTNAME when CUST is empty.
                    if (isHost)
                        corpCode = SortName;
                    if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl)
                    {
                        if (TextExtensions.isNotNull(data.Cust))
                            corpCode = data.Cust;
                        else
                            corpCode = data.CustName;
                    }
                    if (!MakeWebFileName(out fileName, ByHostOrTrmnl, TDataOrTran.Data, corpCode))
                        return result;
                    filePath = SendDataDir + fileName;
                    // A file that cannot be created is reported and false returned; no rows have
                    // been marked yet, so they stay pending.
                    try
                    {
                        writer = new StreamWriter(filePath, false, encoding);
                    }
                    catch
                    {
                        util.MsgS(TransMsg(40899) + "\r\n" + TransMsg(40900) + filePath, (Icon)null, null);
                        return false;
                    }
                    try
                    {
                        // Rewinds to the first row, since MakeCorpNamesforCheck reads the vendor
                        // or customer of the current row and the write loop starts here.
                        data.First();
                        if (!MakeCorpNamesforCheck(ByHostOrTrmnl, TDataOrTran.Data, SortName, data, out topLine))
                            return result;
                        writer.WriteLine(topLine);
                        line = "";
                        // Header line: each kept column renamed by ChgHeader (host VCODE and
                        // terminal CODE become HINBAN), plus NAME after VCODE and HOKANNAME after
                        // HOKAN for host kinds; the data loop adds values in the same places.
                        for (int col = 0; col < data.FieldCount; col++)
                        {
                            string fieldName = data.GetFieldName(col).ToUpper();
                            if (isHostFieldWritable(fieldName))
                            {
                                line = line + ChgHeader(ByHostOrTrmnl, fieldName) + ",";
                                if (isHost)
                                {
                                    if (fieldName == "VCODE")
                                        line += "NAME,";
                                    if (fieldName == "HOKAN")
                                        line += "HOKANNAME,";
                                }
                            }
                        }
                        line = util.DelLastComma(line.ToUpper());
                        writer.WriteLine(line);
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(40901) + SortName + TransMsg(40902) + line, true);
                        // The send stamp joins the date shifted by settings.DefDate days with the
                        // current time, giving a yyMMddHHmmss number; one stamp serves every row
                        // of this file, both in the CSV and in the table.
                        stamp = util.FormatDateTime("yyMMdd", DateTime.Now.AddDays(settings.DefDate)) + util.FormatDateTime("HHmmss", DateTime.Now);
                        stamp = db.ParenthesizeNumber(util.ConvD(stamp));
                        do
                        {
                            line = "";
                            for (int col = 0; col < data.FieldCount; col++)
                            {
                                string fieldName = data.GetFieldName(col);
                                if (isHostFieldWritable(fieldName))
                                {
                                    string upperName = fieldName.ToUpper();
                                    // Substituted values: the stamp for RDATETIME on host kinds
                                    // and ADATETIME on the terminal, the current user for RHITO on
                                    // Host, the customer code CCODE in place of CODE on the
                                    // terminal when present, and CODE when a host row has no
                                    // VCODE; every other column is written as stored.
                                    if (isHost && upperName == "RDATETIME" || ByHostOrTrmnl == TByHostOrTrmnl.Trmnl && upperName == "ADATETIME")
                                        value = stamp;
                                    else if (ByHostOrTrmnl == TByHostOrTrmnl.Host && upperName == "RHITO")
                                        value = AppGlobals.MyUserName;
                                    else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl && upperName == "CODE" && TextExtensions.isNotNull(data.GetStr("CCODE")))
                                        value = data.GetStr("CCODE");
                                    else if (isHost && upperName == "VCODE" && TextExtensions.isNull(data.GetStr(col)))
                                        value = data.GetStr("CODE");
                                    else
                                        value = data.GetStr(col);
                                    line = line + value + ",";
                                    if (isHost)
                                    {
                                        // The extra host columns carry the item name, looked up by
                                        // CODE with an empty Bumo, and the section name of HOKAN.
                                        if (upperName == "VCODE")
                                        {
                                            TItemMemoryRc itemRc = default(TItemMemoryRc);
                                            db.GetItemRc(data.Code, "", ref itemRc, "", true);
                                            line = line + itemRc.Name + ",";
                                        }
                                        if (upperName == "HOKAN")
                                        {
                                            TSectRc sectRc = default(TSectRc);
                                            db.GetSectRc(data.Hokan, ref sectRc, true, true);
                                            line = line + sectRc.BName + ",";
                                        }
                                    }
                                }
                            }
                            // result turns true as soon as one row is written, and stays true
                            // whatever happens to later rows.
                            writer.WriteLine(util.DelLastComma(line));
                            result = true;
                            // The table update mirrors the stamp in the file; HostYotei also
                            // copies RCVOL to LASTRCVOL and RNDATE to LASTRNDATE and zeroes KVOL.
                            switch (ByHostOrTrmnl)
                            {
                                case TByHostOrTrmnl.Host:
                                    updateSet = "RHITO=" + db.QuoteValue(AppGlobals.MyUserName) + ",RDATETIME=" + stamp;
                                    break;
                                case TByHostOrTrmnl.Trmnl:
                                    updateSet = "ADATETIME=" + stamp;
                                    break;
                                case TByHostOrTrmnl.HostYotei:
                                    updateSet = "RDATETIME=" + stamp + ",LASTRCVOL=RCVOL,KVOL=0,LASTRNDATE=RNDATE";
                                    break;
                                default:
                                    return result;
                            }
                            // Host and terminal rows are updated by their full key including WID
                            // and REQUESTAGAIN; HostYotei rows by PORDER and CODE only.
                            switch (ByHostOrTrmnl)
                            {
                                case TByHostOrTrmnl.Host:
                                case TByHostOrTrmnl.Trmnl:
                                    updateWhere = SortFieldName + "=" + db.QuoteValue(SortName) + " and PORDER=" + db.QuoteValue(data.POrder) + " and CODE=" + db.QuoteValue(data.Code) + " and PEDA=" + data.ProcessBranch.ToString() + " and KBAN=" + data.BatchNumber.ToString() + " and IBAN=" + data.BankAccount.ToString() + " and WID=" + data.WorkId.ToString() + " and REQUESTAGAIN=" + db.QuoteValue(data.RequestAgain);
                                    break;
                                case TByHostOrTrmnl.HostYotei:
                                    updateWhere = SortFieldName + "=" + db.QuoteValue(SortName) + " and PORDER=" + db.QuoteValue(data.POrder) + " and CODE=" + db.QuoteValue(data.Code);
                                    break;
                                default:
                                    return result;
                            }
                            // Setting the stamp is what keeps the row out of the next WriteCSV
                            // run, since the pending conditions require it to be 0; COMSTATE and
                            // ATTACHFILE record which file carried it.
                            db.ExeSQLNoInputDate("update " + tableName + " Set COMSTATE=" + db.QuoteValue(StWriteCSV) + ",ATTACHFILE=" + db.QuoteValue(fileName) + "," + updateSet + " where " + updateWhere);
                            count++;
                            AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(40903) + SortName + TransMsg(40904) + count.ToString() + "=" + util.DelLastComma(line), true);
                        } while (data.Next());
                        if (count > 0)
                            AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(40905) + TransMsg(247) + SortName + "\u3000" + count.ToString() + TransMsg(385) + TransMsg(40906) + filePath, true);
                    }
                    finally
                    {
                        writer.Close();
                    }
                }
                else
                {
                    AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(40907), true);
                }
            }
            finally
            {
                data.Free();
            }
            return result;
        }

        /// <summary>
        /// Translates between table field names and CSV header names in both directions: used when
        /// writing headers, and by ChgHeaderAtStrArray when reading them. Host kinds swap VCODE and
        /// HINBAN, terminal kinds swap CODE and HINBAN; the second test compares the original
        /// argument, so one call never swaps back. "vcode" on Host gives "HINBAN"; any other name
        /// comes back unchanged, in its original case.
        /// </summary>
        public string ChgHeader(TByHostOrTrmnl ByHostOrTrmnl, string FieldNameOrCSVHeader)
        {
            string result = FieldNameOrCSVHeader;
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
            {
                if (FieldNameOrCSVHeader.ToUpper() == "VCODE")
                    result = cHinban;
                if (FieldNameOrCSVHeader.ToUpper() == cHinban)
                    result = "VCODE";
            }
            if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
            {
                if (FieldNameOrCSVHeader.ToUpper() == "CODE")
                    result = cHinban;
                if (FieldNameOrCSVHeader.ToUpper() == cHinban)
                    result = "CODE";
            }
            return result;
        }

        /// <summary>
        /// Reads this company's own name from settings for the host (cHost) or terminal (cTrml)
        /// side. The host name is required and must not exceed settings.NameLen; the terminal name
        /// may be empty but, when set, must fit the same length. Each failure shows a message and
        /// returns false, with the name already placed in ResultCorpName.
        /// </summary>
        public bool GetCorpNameIni(int cHostorTrml, out string ResultCorpName)
        {
            bool result = false;
            ResultCorpName = "";
            switch (cHostorTrml)
            {
                case cHost:
                    ResultCorpName = settings.CorpName_Host;
                    if (TextExtensions.isNull(ResultCorpName))
                    {
                        util.MsgS(util.MakeSetteiMsg_withRoot(TransMsg(40908), AppStartup.Pipeline.CorpName_Host, "", true), (Icon)null, null);
                        return false;
                    }
                    if (ResultCorpName.Length > settings.NameLen)
                    {
                        string msg = TransMsg(41004) + "\r\n" + TransMsg(40910) + "\r\n" + TransMsg(40911) + settings.NameLen.ToString();
                        util.MsgS(msg, ResultCorpName, (Icon)null, null);
                        return false;
                    }
                    result = true;
                    break;
                case cTrml:
                    ResultCorpName = settings.CorpName_Trml;
                    if (TextExtensions.isNotNull(ResultCorpName) && ResultCorpName.Length > settings.NameLen)
                    {
                        string msg = TransMsg(41005) + "\r\n" + TransMsg(40913) + "\r\n" + TransMsg(40911) + settings.NameLen.ToString();
                        util.MsgS(msg, ResultCorpName, (Icon)null, null);
                        return false;
                    }
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds the first line of an outgoing CSV through mailer.TopLine from a title, the
        /// owner's mail address and a name. Host kinds first require a valid own host name from
        /// GetCorpNameIni, but the name passed on is the row's VendorName and the address that of
        /// the vendor's section; terminal kinds use SortName, which must not be empty, and the
        /// customer's address. The title depends on data or transfer file and on the kind;
        /// TrmnlYotei gets an empty title.
        /// </summary>
        public bool MakeCorpNamesforCheck(TByHostOrTrmnl ByHostOrTrmnl, TDataOrTran DataOrTran, string SortName, DataRowEditor SortData, out string ResultStr)
        {
            string corpName = "";
            string title = "";
            string mail = "";
            ResultStr = "";
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
            {
                if (!GetCorpNameIni(cHost, out corpName))
                    return false;
                corpName = SortData.VendorName;
                TSectRc sectRc = default(TSectRc);
                db.GetSectRc(SortData.Vendor, ref sectRc, true, true);
                mail = sectRc.Mail;
            }
            else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
            {
                corpName = SortName;
                if (TextExtensions.isNull(corpName))
                {
                    util.MsgS(TransMsg(40914), (Icon)null, null);
                    return false;
                }
                TCustRc custRc = default(TCustRc);
                db.GetCustRc(SortData.Cust, ref custRc, true, true);
                mail = custRc.Mail;
            }
            switch (DataOrTran)
            {
                case TDataOrTran.Data:
                    switch (ByHostOrTrmnl)
                    {
                        case TByHostOrTrmnl.Host:
                            title = TransMsg(41006);
                            break;
                        case TByHostOrTrmnl.HostYotei:
                            title = TransMsg(41007);
                            break;
                        case TByHostOrTrmnl.Trmnl:
                            title = TransMsg(41008);
                            break;
                        case TByHostOrTrmnl.TrmnlYotei:
                            title = "";
                            break;
                    }
                    break;
                case TDataOrTran.Tran:
                    switch (ByHostOrTrmnl)
                    {
                        case TByHostOrTrmnl.Host:
                            title = TransMsg(41252);
                            break;
                        case TByHostOrTrmnl.HostYotei:
                            title = TransMsg(41253);
                            break;
                        case TByHostOrTrmnl.Trmnl:
                            title = TransMsg(41254);
                            break;
                        case TByHostOrTrmnl.TrmnlYotei:
                            title = "";
                            break;
                    }
                    break;
            }
            ResultStr = mailer.TopLine(title, mail, corpName);
            return true;
        }

        /// <summary>
        /// Makes sure a folder exists. An empty name returns false; otherwise the name is passed
        /// through YenCheck and written back to the caller. If the folder is missing and
        /// AutoMakeFolder is on, the path is rebuilt piece by piece between backslashes and each
        /// missing piece created, and result is true only if at least one piece was created.
        /// Otherwise a message names the folder and false is returned.
        /// </summary>
        public bool MakeDir(ref string DirName, bool AutoMakeFolder)
        {
            bool result = false;
            if (TextExtensions.isNull(DirName))
                return result;
            DirName = util.YenCheck(DirName);
            if (Directory.Exists(DirName))
            {
                result = true;
            }
            else if (AutoMakeFolder)
            {
                string rest = DirName;
                string path = "";
                do
                {
                    // Each piece is trimmed before it is added, and the loop stops once no
                    // backslash remains in the rest of the path.
                    path = path + util.CutStr("\\", ref rest, false).Trim() + "\\";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                        result = true;
                    }
                } while (TextExtensions.Pos(rest, "\\", false) != -1);
            }
            else
            {
                util.MsgS(TransMsg(40915) + DirName, (Icon)null, null);
            }
            return result;
        }

        public bool WebMakeDir(ref string DirName)
        {
            return MakeDir(ref DirName, settings.AutoMakeFolder);
        }

        /// <summary>
        /// Writes the transfer CSVs that confirm imported rows: owners (VENDOR for Host, CUSTNAME
        /// for Trmnl and TrmnlYotei) with rows in StReceived are listed with their mail address,
        /// and WriteTransCSVWrite is called for each. HostYotei and other kinds return false at
        /// once; files go to the mailer's mail folder rather than the data send folder.
        /// </summary>
        public bool WriteTransCSV(TByHostOrTrmnl ByHostOrTrmnl, bool ShowMsg)
        {
            bool result = false;
            string sortField, sortName, dir, tableName, mailSql, mail;
            string kindName = "";
            DataRowEditor data = new DataRowEditor();
            try
            {
                if (ByHostOrTrmnl == TByHostOrTrmnl.Host)
                {
                    kindName = TransMsg(40881);
                    sortField = "VENDOR";
                    tableName = AppStartup.HostTbl;
                    // The address comes from a correlated subquery on alias t instead of a join,
                    // and DISTINCT leaves one row per owner name and address.
                    mailSql = "(Select s.MAIL from " + AppStartup.SectTbl + " s Where t.VENDOR=s.BUMO)";
                }
                else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
                {
                    if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl)
                        kindName = TransMsg(40883);
                    else
                        kindName = TransMsg(40916);
                    sortField = "CUSTNAME";
                    mailSql = "(Select c.MAIL from " + AppStartup.CustTbl + " c Where t.CUSTNAME=c.CNAME)";
                    if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl)
                        tableName = AppStartup.TrmlTbl;
                    else
                        tableName = AppStartup.TmFcTbl;
                }
                else
                {
                    return result;
                }
                AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(41009), true);
                dir = mailer.GetMailFolder();
                WebMakeDir(ref dir);
                if (data.GetSQL("Select Distinct " + sortField + " as SORTNAME," + mailSql + " as MAIL From " + tableName + " t Where t.COMSTATE=" + db.QuoteValue(StReceived) + " and " + RefStateNotInAMotSQL + " Order by " + sortField, false, null))
                {
                    do
                    {
                        sortName = data.GetStr("SORTNAME");
                        mail = data.Mail;
                        if (!settings.CommunicationByFolder && TextExtensions.isNull(mail))
                        {
                            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
                                util.MsgS(TransMsg(40885) + "\r\n" + TransMsg(40918) + "\r\n" + TransMsg(40919) + sortName, (Icon)null, null);
                            else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
                                util.MsgS(TransMsg(40887) + "\r\n" + TransMsg(40888) + "\r\n" + TransMsg(40889) + sortName, (Icon)null, null);
                        }
                        else if (WriteTransCSVWrite(ByHostOrTrmnl, sortField, sortName, dir))
                        {
                            result = true;
                        }
                    } while (data.Next());
                }
                else
                {
                    util.MsgSW(ShowMsg, TransMsg(41388), null);
                }
            }
            finally
            {
                AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(41010), true);
                data.Free();
            }
            return result;
        }

        /// <summary>
        /// Writes one transfer CSV for one owner holding only key columns of each StReceived row,
        /// then marks each written row StTranWt with the file name. Host and Trmnl write PORDER,
        /// PEDA, KBAN, IBAN, WID, ORGNUM, ANSERR, REQUESTAGAIN and the item key (VCODE or CODE);
        /// TrmnlYotei writes PORDER and CODE.
        /// </summary>
        public bool WriteTransCSVWrite(TByHostOrTrmnl ByHostOrTrmnl, string SortFieldName, string SortName, string SendTransDir)
        {
            bool result = false;
            string keyFieldName = "";
            StreamWriter writer;
            int count;
            string line, fileName, filePath, topLine, tableName;
            string corpCode = "";
            string order, updateWhere;
            // keyFieldName is captured, not copied, so the lambda sees the value the switch below
            // assigns; the name is upper-cased inside, so callers may pass it in any case.
            Func<TByHostOrTrmnl, string, bool> isKeyHeader = (kind, fieldName) =>
            {
                bool isKey = false;
                string upperName = fieldName.ToUpper();
                if (kind == TByHostOrTrmnl.Host || kind == TByHostOrTrmnl.Trmnl)
                {
                    if (TextExtensions.In(upperName, new string[] { "PORDER", "PEDA", "KBAN", "IBAN", "WID", "ORGNUM", "ANSERR", "REQUESTAGAIN" }) || upperName == keyFieldName)
                        isKey = true;
                }
                if (kind == TByHostOrTrmnl.TrmnlYotei)
                {
                    if (upperName == "PORDER" || upperName == keyFieldName)
                        isKey = true;
                }
                return isKey;
            };
            count = 0;
            DataRowEditor data = new DataRowEditor();
            Encoding encoding;
            switch (ByHostOrTrmnl)
            {
                case TByHostOrTrmnl.Host:
                    encoding = util.GetEncodingFromName(settings.MsgSendCharSet);
                    keyFieldName = "VCODE";
                    tableName = AppStartup.HostTbl;
                    order = "t.PORDER,t.PEDA,t.KBAN,t.IBAN,t.WID,t.REQUESTAGAIN";
                    break;
                case TByHostOrTrmnl.Trmnl:
                    encoding = util.GetEncodingFromName(settings.MsgSendCharSet);
                    keyFieldName = "CODE";
                    tableName = AppStartup.TrmlTbl;
                    order = "t.PORDER,t.PEDA,t.KBAN,t.IBAN,t.WID,t.REQUESTAGAIN";
                    break;
                case TByHostOrTrmnl.TrmnlYotei:
                    encoding = util.GetEncodingFromName(settings.MsgSendCharSet);
                    keyFieldName = "CODE";
                    tableName = AppStartup.TmFcTbl;
                    order = "t.PORDER";
                    break;
                default:
                    return result;
            }
            try
            {
                // Only rows whose PORDER and item key are set are listed; rows with a missing key
                // stay in StReceived.
                if (data.GetSQLw("Select * From " + tableName + " t Where " + SortFieldName + "=" + db.QuoteValue(SortName) + " and t.COMSTATE=" + db.QuoteValue(StReceived) + " and " + db.IsNotNull("t.PORDER", false) + " and " + db.IsNotNull(keyFieldName, false) + " and " + RefStateNotInAMotSQL + " Order By " + order))
                {
                    if (ByHostOrTrmnl == TByHostOrTrmnl.Host)
                    {
                        corpCode = SortName;
                    }
                    else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
                    {
                        if (TextExtensions.isNotNull(data.Cust))
                            corpCode = data.Cust;
                        else
                            corpCode = data.CustName;
                    }
                    if (!MakeWebFileName(out fileName, ByHostOrTrmnl, TDataOrTran.Tran, corpCode))
                        return result;
                    filePath = SendTransDir + fileName;
                    try
                    {
                        writer = new StreamWriter(filePath, false, encoding);
                    }
                    catch
                    {
                        util.MsgS(TransMsg(40899) + "\r\n" + TransMsg(40900) + filePath, (Icon)null, null);
                        return false;
                    }
                    try
                    {
                        data.First();
                        if (!MakeCorpNamesforCheck(ByHostOrTrmnl, TDataOrTran.Tran, SortName, data, out topLine))
                            return result;
                        writer.WriteLine(topLine);
                        line = "";
                        // The header keeps the key columns in table order and renames them by
                        // ChgHeader, so the host VCODE and terminal CODE columns appear as HINBAN.
                        for (int col = 0; col < data.FieldCount; col++)
                        {
                            if (isKeyHeader(ByHostOrTrmnl, data.GetFieldName(col).ToUpper()))
                                line = line + ChgHeader(ByHostOrTrmnl, data.GetFieldName(col).ToUpper()) + ",";
                        }
                        line = util.DelLastComma(line.ToUpper());
                        writer.WriteLine(line);
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(40921) + SortName + TransMsg(40902) + line, true);
                        do
                        {
                            line = "";
                            for (int col = 0; col < data.FieldCount; col++)
                            {
                                if (isKeyHeader(ByHostOrTrmnl, data.GetFieldName(col)))
                                    line = line + data.GetStr(col) + ",";
                            }
                            result = true;
                            writer.WriteLine(util.DelLastComma(line));
                            // Unlike the data file, this update key has no REQUESTAGAIN term; for
                            // TrmnlYotei it is PORDER and CODE only.
                            switch (ByHostOrTrmnl)
                            {
                                case TByHostOrTrmnl.Host:
                                case TByHostOrTrmnl.Trmnl:
                                    updateWhere = SortFieldName + "=" + db.QuoteValue(SortName) + " and PORDER=" + db.QuoteValue(data.POrder) + " and CODE=" + db.QuoteValue(data.Code) + " and PEDA=" + data.ProcessBranch.ToString() + " and KBAN=" + data.BatchNumber.ToString() + " and IBAN=" + data.BankAccount.ToString() + " and WID=" + data.WorkId.ToString();
                                    break;
                                case TByHostOrTrmnl.HostYotei:
                                case TByHostOrTrmnl.TrmnlYotei:
                                    updateWhere = SortFieldName + "=" + db.QuoteValue(SortName) + " and PORDER=" + db.QuoteValue(data.POrder) + " and CODE=" + db.QuoteValue(data.Code);
                                    break;
                                default:
                                    return result;
                            }
                            // Moving COMSTATE off StReceived takes the row out of the next
                            // WriteTransCSV selection.
                            db.ExeSQLNoInputDate("update " + tableName + " Set COMSTATE=" + db.QuoteValue(StTranWt) + ",TRANFILE=" + db.QuoteValue(fileName) + " where " + updateWhere);
                            count++;
                            AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(40922) + SortName + TransMsg(40904) + count.ToString() + "=" + util.DelLastComma(line), true);
                        } while (data.Next());
                        if (count > 0)
                            AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(40905) + TransMsg(40923) + SortName + " " + count.ToString() + TransMsg(385) + TransMsg(40906) + filePath, true);
                    }
                    finally
                    {
                        writer.Close();
                    }
                }
                else
                {
                    // No rows for this owner: shown as a message, whereas WriteCSVWrite only logs
                    // this case.
                    util.MsgS(TransMsg(40924), (Icon)null, null);
                }
            }
            finally
            {
                data.Free();
            }
            return result;
        }

        public int MakeHsFc()
        {
            return 0;
        }

        /// <summary>
        /// Finds the customer code for a terminal record from its customer name. An existing Cust
        /// is kept unless OverSet; otherwise CUST is looked up by CNAME and, while more than one
        /// row matches, the search is narrowed with BUSHO equal to BumoName, then HITO equal to
        /// RHito, and a third ambiguous result is logged. An empty customer name gives Err1; no
        /// match gives Err2.
        /// </summary>
        public void FindCust(TerminalReceipt TrmlRc, ref string FoundCust, ref string ErrKubu, ref string ErrStr, bool OverSet)
        {
            CustomerTable custData = new CustomerTable();
            string where = "";
            int tries = 0;
            ErrKubu = "";
            ErrStr = "";
            FoundCust = TrmlRc.Cust;
            try
            {
                if (TextExtensions.isNotNull(TrmlRc.CustName))
                {
                    if (OverSet || TextExtensions.isNull(FoundCust))
                    {
                        where = " Where CNAME=" + db.QuoteValue(TrmlRc.CustName);
                        // Each pass takes the first row's CUST. Example: CNAME matches three
                        // customers, the BUSHO filter leaves one, so that row's CUST is kept and
                        // the loop ends. If a narrowed query returns nothing, the loop stops with
                        // the CUST found by the wider query.
                        while (tries < 4 && custData.GetSQL("Select CUST from " + AppStartup.CustTbl + where, false, null))
                        {
                            FoundCust = custData.Cust;
                            if (!custData.Next())
                                break;
                            tries++;
                            if (tries == 1)
                                where = where + " and BUSHO=" + db.QuoteValue(TrmlRc.BumoName);
                            if (tries == 2)
                                where = where + " and HITO=" + db.QuoteValue(TrmlRc.RHito);
                            if (tries == 3)
                                AppStartup.Log.Write(1, TransMsg(41131) + TrmlRc.CustName + TransMsg(41132) + TrmlRc.BumoName + TransMsg(41133) + TrmlRc.RHito, true);
                        }
                        // Err2 is reported only when no query returned a customer and the record
                        // had no Cust to start with.
                        if (TextExtensions.isNull(FoundCust))
                        {
                            ErrKubu = TrmlImportErr2;
                            ErrStr = TrmlImportErr2 + TransMsg(41141) + TrmlRc.CustName;
                            return;
                        }
                    }
                    else
                    {
                        // A record that already has a Cust with OverSet off only writes a log
                        // line; FoundCust keeps the record's value and no error is set.
                        AppStartup.Log.Write(1, TransMsg(41142) + "\r\n" + TransMsg(41143), true);
                        return;
                    }
                }
                else
                {
                    // Without a customer name nothing is looked up, and FoundCust stays the
                    // record's own Cust.
                    ErrKubu = TrmlImportErr1;
                    ErrStr = TrmlImportErr1 + TransMsg(41144);
                }
            }
            finally
            {
                custData.Free();
            }
        }

        /// <summary>
        /// Fetches one message from the POP3 account held by the mailer into its receive folder. In
        /// folder mode it returns true with no file at once; otherwise it returns true only when a
        /// message name came back, and with ShowMsg shows what was received.
        /// </summary>
        public bool ReceiveMail(out string ReceiveFile, bool ShowMsg)
        {
            if (settings.CommunicationByFolder)
            {
                ReceiveFile = "";
                return true;
            }
            string receiveInfo, receivedName;
            ReceiveFile = mailer.ReceiveSCM(mailer.POP3Rc.POPServerName, mailer.POP3Rc.POPPort, mailer.POP3Rc.POPUserName, mailer.POP3Rc.POPReceivAdr, mailer.POP3Rc.POPPassword, mailer.POP3Rc.ReceiveDataFolder, mailer.POP3Rc.POPUseSSL, out receiveInfo, out receivedName);
            if (ShowMsg && TextExtensions.isNotNull(receivedName))
                util.MsgS(TransMsg(41255) + "\r\n\r\n" + TransMsg(41448) + receiveInfo, (Icon)null, null);
            return TextExtensions.isNotNull(receivedName);
        }

        /// <summary>
        /// Reads every transfer CSV whose name starts with the mailer's transfer header for this
        /// kind and passes each to ReadTransCSVRead; returns true when at least one file could be
        /// opened and its first line accepted.
        /// </summary>
        public bool ReadTransCSV(TByHostOrTrmnl ByHostOrTrmnl, bool ShowMsg)
        {
            bool result = false;
            string kindName = "";
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
                kindName = TransMsg(40881);
            if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl)
                kindName = TransMsg(40883);
            AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(41257), true);
            string dir = mailer.POP3Rc.ReceiveDataFolder;
            WebMakeDir(ref dir);
            string pattern = mailer.GetReceiveHeader(ByHostOrTrmnl, TDataOrTran.Tran) + SearchExt;
            // AllDirectories includes subfolders; files already renamed to .old no longer match
            // the .csv pattern.
            string[] files = Directory.GetFiles(dir, pattern, SearchOption.AllDirectories);
            if (files.Length != 0)
            {
                foreach (string file in files)
                {
                    if (ReadTransCSVRead(ByHostOrTrmnl, file))
                        result = true;
                }
            }
            else
            {
                AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(41146), true);
            }
            AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(41258), true);
            return result;
        }

        /// <summary>
        /// Applies one line of a transfer CSV: finds the matching table row that is still StSent
        /// and sets it to StTranRv. Host rows match on PORDER, PEDA, KBAN, IBAN, WID, REQUESTAGAIN
        /// and VCODE; terminal rows also need CUSTNAME equal to the sender name; HostYotei matches
        /// on PORDER and VCODE only. Returns true and bumps updatedCount when a row was found,
        /// otherwise logs the line number and returns false.
        /// </summary>
        private bool ApplyTransRow(DataRowEditor readData, DataRowEditor tableData, TByHostOrTrmnl kind, string custName, int lineNo, ref int updatedCount)
        {
            bool result = false;
            string keyField = "";
            string keyLabel = "";
            string ownerLabel = "";
            switch (kind)
            {
                case TByHostOrTrmnl.Host:
                case TByHostOrTrmnl.HostYotei:
                    keyField = "VCODE";
                    keyLabel = TransMsg(41259);
                    ownerLabel = "VENDOR";
                    break;
                case TByHostOrTrmnl.Trmnl:
                    keyField = "CODE";
                    keyLabel = TransMsg(1739);
                    ownerLabel = "CUST";
                    break;
            }
            string keyValue = readData.GetStr(keyField);
            string stateWhere = "";
            if (kind == TByHostOrTrmnl.Host || kind == TByHostOrTrmnl.HostYotei)
                stateWhere = " COMSTATE=" + db.QuoteValue(StSent) + " and PORDER=" + db.QuoteValue(readData.POrder);
            else if (kind == TByHostOrTrmnl.Trmnl)
                stateWhere = " COMSTATE=" + db.QuoteValue(StSent) + " and CUSTNAME=" + db.QuoteValue(custName) + " and PORDER=" + db.QuoteValue(readData.POrder);

            string keyWhere;
            if (kind == TByHostOrTrmnl.Host)
            {
                keyWhere = " and PEDA=" + readData.ProcessBranch.ToString() + " and KBAN=" + readData.BatchNumber.ToString() + " and IBAN=" + readData.BankAccount.ToString() + " and WID=" + readData.WorkId.ToString() + " and REQUESTAGAIN=" + db.QuoteValue(readData.RequestAgain);
            }
            else if (kind == TByHostOrTrmnl.Trmnl)
            {
                // A terminal line counts as divided when ORGNUM is set and differs from its WID as
                // text. For such a line the PEDA (when KBAN is 0) or the KBAN is taken by subquery
                // from the row keyed with ORGNUM in that position and the same WID and
                // REQUESTAGAIN, rather than from the file's value.
                bool divided = TextExtensions.isNotNull(readData.OrgNum) && readData.WorkId.ToString() != readData.OrgNum;
                string orgWhere;
                if (readData.BatchNumber == 0)
                {
                    if (divided)
                        orgWhere = " and PEDA=(select PEDA from " + tableData.tName + " where " + db.MakePOrderEKStr(readData.POrder, util.ConvI(readData.OrgNum), readData.BatchNumber, "") + " and WID=" + readData.WorkId.ToString() + " and REQUESTAGAIN=" + db.QuoteValue(readData.RequestAgain) + ")";
                    else
                        orgWhere = " and PEDA=" + readData.ProcessBranch.ToString();
                    keyWhere = orgWhere + " and KBAN=" + readData.BatchNumber.ToString() + " and IBAN=" + readData.BankAccount.ToString() + " and WID=" + readData.WorkId.ToString() + " and REQUESTAGAIN=" + db.QuoteValue(readData.RequestAgain);
                }
                else
                {
                    if (divided)
                        orgWhere = " and KBAN=(select KBAN from " + tableData.tName + " where " + db.MakePOrderEKStr(readData.POrder, readData.ProcessBranch, util.ConvI(readData.OrgNum), "") + " and WID=" + readData.WorkId.ToString() + " and REQUESTAGAIN=" + db.QuoteValue(readData.RequestAgain) + ")";
                    else
                        orgWhere = " and KBAN=" + readData.BatchNumber.ToString();
                    keyWhere = " and PEDA=" + readData.ProcessBranch.ToString() + orgWhere + " and IBAN=" + readData.BankAccount.ToString() + " and WID=" + readData.WorkId.ToString() + " and REQUESTAGAIN=" + db.QuoteValue(readData.RequestAgain);
                }
            }
            else
            {
                keyWhere = "";
            }

            // The key value is compared in the column named by keyField, VCODE for host kinds and
            // CODE for the terminal.
            string sql = "Select * From " + tableData.tName + " Where " + stateWhere + keyWhere + " and " + keyField + "=" + db.QuoteValue(keyValue);
            if (tableData.GetSQL(sql, false, null))
            {
                // Terminal rows also take ANSERR from the file and adopt the file's KBAN and PEDA
                // where they differ.
                tableData.ComState = StTranRv;
                if (kind == TByHostOrTrmnl.Trmnl)
                {
                    tableData.AnsErr = readData.AnsErr;
                    if (tableData.BatchNumber != readData.BatchNumber)
                        tableData.BatchNumber = readData.BatchNumber;
                    if (tableData.ProcessBranch != readData.ProcessBranch)
                        tableData.ProcessBranch = readData.ProcessBranch;
                }
                tableData.Update(false, "", false, true);
                result = true;
                updatedCount = updatedCount + 1;
                switch (kind)
                {
                    case TByHostOrTrmnl.Host:
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41263) + updatedCount.ToString() + ":" + TransMsg(40923) + ownerLabel + TransMsg(6) + readData.POrder + TransMsg(2) + readData.ProcessBranch.ToString() + TransMsg(29915) + readData.BatchNumber.ToString() + TransMsg(40816) + readData.WorkId.ToString() + " " + keyLabel + "=" + keyValue, true);
                        break;
                    case TByHostOrTrmnl.HostYotei:
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41263) + updatedCount.ToString() + ":" + TransMsg(40923) + ownerLabel + TransMsg(6) + readData.POrder + " " + keyLabel + "=" + keyValue, true);
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41263) + updatedCount.ToString() + ":" + TransMsg(299) + ownerLabel + TransMsg(6) + readData.POrder + TransMsg(2) + readData.ProcessBranch.ToString() + TransMsg(29915) + readData.BatchNumber.ToString() + TransMsg(40816) + readData.WorkId.ToString() + " " + keyLabel + "=" + keyValue, true);
                        break;
                }
            }
            else
            {
                AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(41264) + lineNo.ToString() + TransMsg(41265) + readData.POrder + TransMsg(2) + readData.ProcessBranch.ToString() + TransMsg(29915) + readData.BatchNumber.ToString() + TransMsg(40816) + readData.WorkId.ToString() + " " + keyLabel + "=" + keyValue, true);
            }
            return result;
        }

        public bool ReadTransCSVRead(TByHostOrTrmnl ByHostOrTrmnl, string FileName)
        {
            bool result = false;
            DataRowEditor tableData = new DataRowEditor();
            string fromCorpName = "";
            string line, topLine, summary;
            int lineNo = 0;
            int updatedCount = 0;
            DataRowEditor readData = new DataRowEditor();
            List<string> headers = new List<string>();
            List<string> requiredHeaders = new List<string>();
            List<string> notNullFields = new List<string>();
            // TrmnlYotei has no case here, so readData and tableData stay plain DataRowEditor
            // objects for it.
            switch (ByHostOrTrmnl)
            {
                case TByHostOrTrmnl.Host:
                    readData = new HostTable();
                    tableData = new HostTable();
                    break;
                case TByHostOrTrmnl.HostYotei:
                    readData = new HsFcTable();
                    tableData = new HsFcTable();
                    break;
                case TByHostOrTrmnl.Trmnl:
                    readData = new TrmlTable();
                    tableData = new TrmlTable();
                    break;
            }
            // A missing file returns false before any reader is opened.
            if (!File.Exists(FileName))
                return false;
            Encoding encoding = AppStartup.Ui.GetEncodingFromName(settings.MsgSendCharSet);
            StreamReader reader = new StreamReader(FileName, encoding);
            try
            {
                readData.GetNoData();
                topLine = reader.ReadLine();
                if (!ChkReadCorpName(ByHostOrTrmnl, FileName, topLine, ref fromCorpName))
                    return result;
                // A trailing comma is added when missing before the header line is split into
                // names.
                line = reader.ReadLine();
                if (!line.EndsWith(","))
                    line += ",";
                headers = TextExtensions.CommaTextToList(line);
                ChgHeaderAtStrArray(ByHostOrTrmnl, ref headers);
                switch (ByHostOrTrmnl)
                {
                    case TByHostOrTrmnl.Host:
                        requiredHeaders = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "ORGNUM", "VCODE", "ANSERR" };
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        requiredHeaders = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "ORGNUM", "CODE", "ANSERR" };
                        break;
                    case TByHostOrTrmnl.TrmnlYotei:
                        requiredHeaders = new List<string>() { "PORDER", "CODE" };
                        break;
                }
                // Missing required headers and empty key values are only shown as messages; the
                // lines are still applied.
                foreach (string header in requiredHeaders)
                {
                    if (!headers.Contains(header))
                        util.MsgS(TransMsg(41164) + header, (Icon)null, null);
                }
                switch (ByHostOrTrmnl)
                {
                    case TByHostOrTrmnl.Host:
                        notNullFields = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "VCODE" };
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        notNullFields = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "CODE" };
                        break;
                    case TByHostOrTrmnl.HostYotei:
                        notNullFields = new List<string>() { "PORDER", "CODE" };
                        break;
                }
                result = true;
                // The whole file is read again from the start while reader is still open; the
                // first two lines, already consumed by reader, are skipped through lineNo.
                string[] lines = File.ReadAllLines(FileName, encoding);
                readData.AddRow(true);
                foreach (string text in lines)
                {
                    lineNo++;
                    if (lineNo > 2)
                    {
                        line = text;
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41165) + lineNo.ToString() + "=" + line, true);
                        foreach (string header in headers)
                        {
                            string value = util.CutStr(ref line);
                            readData.SetVal(header, value, null);
                        }
                        foreach (string field in notNullFields)
                        {
                            if (TextExtensions.isNull(readData.GetVal(field)))
                                util.MsgS(TransMsg(41166) + "\r\n" + TransMsg(41167) + lineNo.ToString() + "\r\n" + text + "\r\n" + TransMsg(40906) + FileName, (Icon)null, null);
                        }
                        // Each line has its own transaction and readData is cleared afterwards; an
                        // exception leaves the loop, RBTransErr rolls back the open transaction
                        // and no later line is read.
                        db.BeginTrans(TransMsg(41266), false);
                        ApplyTransRow(readData, tableData, ByHostOrTrmnl, fromCorpName, lineNo, ref updatedCount);
                        readData.Clear(null);
                        db.EndTrans(TransMsg(41266));
                    }
                }
            }
            catch (Exception ex)
            {
                db.RBTransErr(TransMsg(41266), ex);
            }
            finally
            {
                reader.Close();
                readData.Free();
            }
            // lineNo less the two header lines is the number of data lines. With 5 lines in the
            // file and 3 rows updated, all data lines applied and the file is renamed; with 2
            // updated it stays in place.
            if (lineNo > 0)
            {
                lineNo -= 2;
                summary = TransMsg(41267) + updatedCount.ToString() + TransMsg(41169) + lineNo.ToString() + TransMsg(41170) + TransMsg(41171) + (lineNo - updatedCount).ToString();
                AppStartup.Log.Write(settings.WebSupplyLogLevel, summary, true);
                if (lineNo == updatedCount)
                    File.Move(FileName, FileNameRepeatCount(FileName, ChangedExt));
            }
            return result;
        }

        /// <summary>
        /// Reads every data CSV whose name starts with the mailer's data header for this kind,
        /// searching subfolders too, and hands each to ReadCSVRead; returns true when at least one
        /// file was opened and accepted.
        /// </summary>
        public bool ReadCSV(TByHostOrTrmnl ByHostOrTrmnl, bool ShowMsg)
        {
            bool result = false;
            string kindName = "";
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host)
                kindName = TransMsg(40881);
            if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
                kindName = TransMsg(40883);
            AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(41145), true);
            string dir = mailer.POP3Rc.ReceiveDataFolder;
            WebMakeDir(ref dir);
            string pattern = mailer.GetReceiveHeader(ByHostOrTrmnl, TDataOrTran.Data) + SearchExt;
            string[] files = Directory.GetFiles(dir, pattern, SearchOption.AllDirectories);
            if (files.Length != 0)
            {
                foreach (string file in files)
                {
                    if (ReadCSVRead(ByHostOrTrmnl, file))
                        result = true;
                }
            }
            else
            {
                util.MsgSW(ShowMsg, TransMsg(41146), null);
            }
            AppStartup.Log.Write(settings.WebSupplyLogLevel, kindName + TransMsg(41147), true);
            return result;
        }

        /// <summary>
        /// Builds the SET list for an update from the columns whose value in readData differs from
        /// the current table row. Columns missing from the table or on the skip list are ignored;
        /// the terminal list protects the customer fields, the other list REFSTATE and RMVOL.
        /// String, memo and blob values are quoted, other types only when the text is not a number
        /// in invariant culture. With current ACVOL 5 and read ACVOL 7 the part is "ACVOL=7". When
        /// something changed and addInputDate is set, SetInputDate is appended; the leading comma
        /// is removed.
        /// </summary>
        private string MakeUpdateSetStr(DataRowEditor readData, DataRowEditor currentData, bool addInputDate, bool isTerminal)
        {
            string setStr = "";
            string[] skipFields;
            if (isTerminal)
                skipFields = new string[] { "CODE", "CUST", "CUSTNAME", "ATTACHFILE", "TRANFILE", "INPUTDATE", "INPUTUSER" };
            else
                skipFields = new string[] { "CODE", "REFSTATE", "RMVOL", "ATTACHFILE", "TRANFILE", "INPUTDATE", "INPUTUSER" };
            for (int col = 0; col < readData.Table.Columns.Count; col++)
            {
                string fieldName = readData.GetFieldName(col);
                if (!skipFields.Contains(fieldName) && currentData.FieldExist(fieldName))
                {
                    string oldValue = currentData.GetStr(fieldName);
                    string newValue = readData.GetStr(fieldName);
                    if (oldValue != newValue)
                    {
                        object fieldType = currentData.GetFieldType(fieldName);
                        if (TextExtensions.In(fieldType, new object[] { AppGlobals.TFieldType.ftString, AppGlobals.TFieldType.ftMemo, AppGlobals.TFieldType.ftBlob }))
                            newValue = AppStartup.LedgerDb.QuoteValue(newValue);
                        else if (!decimal.TryParse(newValue, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal _))
                            newValue = AppStartup.LedgerDb.QuoteValue(newValue);
                        setStr = setStr + "," + fieldName + "=" + newValue;
                    }
                }
            }
            if (TextExtensions.isNotNull(setStr) & addInputDate)
                setStr += db.SetInputDate(false);
            if (setStr.StartsWith(","))
                setStr = TextExtensions.RemoveStart(setStr, 1);
            return setStr;
        }

        /// <summary>
        /// Imports the rows already parsed into readData, one transaction per row. For each row it
        /// builds the key, clears earlier rejected host answers for that key, then decides between
        /// update, insert, duplicate and unknown kind; decideAction leaves tableData on the
        /// matching stored row, which updateRow then compares against. importedCount counts rows
        /// updated or inserted; the bool returned is the outcome of the last row.
        /// </summary>
        private bool ImportRows(DataRowEditor readData, DataRowEditor tableData, TByHostOrTrmnl kind, string customerName, out int importedCount)
        {
            TWhereRc whereInfo = default(TWhereRc);

            // Key of the row: PORDER, PEDA, KBAN and IBAN, plus VCODE for Host or CODE and
            // CUSTNAME for terminal kinds. WID and REQUESTAGAIN are kept in separate parts so the
            // host fallback in decideAction can leave them out; the Log parts carry the same key
            // for log lines.
            Action<DataRowEditor> buildWhereInfo = row =>
            {
                whereInfo.Where = db.MakePOrderEKIStr(row.POrder, row.ProcessBranch, row.BatchNumber, row.BankAccount, "") ?? "";
                whereInfo.WhereWID = " and WID=" + row.WorkId.ToString();
                whereInfo.WhereRAgain = " and REQUESTAGAIN=" + db.QuoteValue(row.RequestAgain);
                whereInfo.Log = db.MakeCodePOrderEKIMsg(row.Code, row.POrder, row.ProcessBranch, row.BatchNumber, row.BankAccount) ?? "";
                whereInfo.LogWID = TransMsg(40816) + row.WorkId.ToString();
                whereInfo.LogRAgain = TransMsg(41553) + row.RequestAgain;
                if (kind == TByHostOrTrmnl.Host)
                {
                    whereInfo.Where = whereInfo.Where + " and VCODE=" + db.QuoteValue(row.VCode);
                    whereInfo.Log = whereInfo.Log + TransMsg(41148) + row.VCode;
                }
                if (kind == TByHostOrTrmnl.Trmnl || kind == TByHostOrTrmnl.TrmnlYotei)
                {
                    whereInfo.Where = whereInfo.Where + " and CODE=" + db.QuoteValue(row.Code) + " and CUSTNAME=" + db.QuoteValue(customerName);
                    whereInfo.Log = whereInfo.Log + TransMsg(118) + row.Code;
                }
            };

            // An exact match on the full key becomes an update only when the stored row can still
            // take it: for Host when it is StTranRv or StSent with no stamp, accepted volume or
            // answer date yet; for Trmnl when the line carries RSTATUS KoushinRStatus; for
            // TrmnlYotei in every case. Other matches are logged as duplicates. With no exact
            // match a host line is inserted only when a row exists for the key whose WID is the
            // highest for its PORDER, PEDA, KBAN and REQUESTAGAIN; terminal lines are inserted.
            Func<DataRowEditor, DataRowEditor, int, TActionMode> decideAction = (row, current, lineNo) =>
            {
                string tableName = readData.tName;
                if (current.GetSQL("Select * From " + tableName + " Where " + whereInfo.Where + whereInfo.WhereWID + whereInfo.WhereRAgain, false, null))
                {
                    switch (kind)
                    {
                        case TByHostOrTrmnl.Host:
                            if (TextExtensions.In(current.ComState, new string[] { StTranRv, StSent }) && current.ADateTime == 0 && current.AcceptedVolume == 0 && TextExtensions.isNull(current.ANDate))
                                return TActionMode.Update;
                            AppStartup.Log.Write(1, TransMsg(41149) + lineNo.ToString() + " " + TransMsg(247) + current.Vendor + whereInfo.Log + whereInfo.LogWID, true);
                            return TActionMode.Duplicated;
                        case TByHostOrTrmnl.Trmnl:
                            if (row.RStatus == KoushinRStatus)
                                return TActionMode.Update;
                            AppStartup.Log.Write(1, TransMsg(41150) + lineNo.ToString() + " " + TransMsg(40923) + customerName + whereInfo.Log + whereInfo.LogWID, true);
                            return TActionMode.Duplicated;
                        case TByHostOrTrmnl.TrmnlYotei:
                            return TActionMode.Update;
                        default:
                            return TActionMode.Miteigi;
                    }
                }
                if (kind == TByHostOrTrmnl.Host)
                {
                    string sql = "Select * From " + tableName + " h1 Where " + whereInfo.Where + " and WID=(Select MAX(WID) From " + tableName + " h2 Where h1.PORDER=h2.PORDER and h1.PEDA=h2.PEDA and h1.KBAN=h2.KBAN  and h1.REQUESTAGAIN=h2.REQUESTAGAIN )";
                    if (current.GetSQL(sql, false, null))
                        return TActionMode.Insert;
                    AppStartup.Log.Write(1, TransMsg(41151) + lineNo.ToString() + whereInfo.Log, true);
                    return TActionMode.NotSameKind;
                }
                if (kind == TByHostOrTrmnl.Trmnl || kind == TByHostOrTrmnl.TrmnlYotei)
                    return TActionMode.Insert;
                return TActionMode.Miteigi;
            };

            // Updates the stored row from the line. Host: COMSTATE StReceived, CODE from VCODE
            // when empty, MVOL as ACVOL converted by HostVolKanzan direction 1, HOKAN from NOUBA.
            // Trmnl: lines without KoushinRStatus get REFSTATE RfCanl for a zero RCVOL or RfMod
            // otherwise, lines with it get RSTATUS 0; NOUBA is filled from HOKAN. TrmnlYotei: the
            // customer is looked up. The SET list holds only changed columns, and the change
            // summary is logged.
            Func<DataRowEditor, DataRowEditor, int, bool> updateRow = (row, current, lineNo) =>
            {
                bool updated = false;
                string foundCust = "";
                string errKubu = "";
                string errStr = "";
                string changes = "";
                TerminalReceipt trmlRc = default(TerminalReceipt);
                string tableName = row.tName;
                switch (kind)
                {
                    case TByHostOrTrmnl.Host:
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41152) + row.ADateTime.ToString());
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41153) + row.ANDate);
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41154) + row.AcceptedVolume.ToString());
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41554) + row.OrgNum);
                        row.ComState = StReceived;
                        if (TextExtensions.isNull(row.Code))
                            row.Code = db.GetCodeFromVCode(row.VCode, row.Bumo);
                        row.MoveVolume = HostVolKanzan(1, row.AcceptedVolume, row.Code, row.Bumo);
                        row.Hokan = row.Nouba;
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41555) + row.RDateTime.ToString());
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41556) + row.RNDate);
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41557) + row.ReceivedVolume.ToString());
                        changes = util.BetweenAddStr(" ", changes, TransMsg(41558) + row.OrgNum);
                        if (row.RStatus != KoushinRStatus)
                        {
                            if (row.ReceivedVolume == 0)
                                row.RefState = RfCanl;
                            else
                                row.RefState = RfMod;
                        }
                        else
                        {
                            row.RStatus = 0;
                        }
                        row.ComState = StReceived;
                        row.Nouba = row.Hokan;
                        row.NoubaName = row.HokanName;
                        break;
                    case TByHostOrTrmnl.TrmnlYotei:
                        row.ComState = StReceived;
                        row.CustName = customerName;
                        trmlRc.CustName = customerName;
                        trmlRc.BumoName = row.BumoName;
                        trmlRc.RHito = row.RHito;
                        trmlRc.Code = row.CCode;
                        trmlRc.Cust = "";
                        FindCust(trmlRc, ref foundCust, ref errKubu, ref errStr, false);
                        if (TextExtensions.isNotNull(foundCust))
                            row.Cust = foundCust;
                        if (TextExtensions.isNotNull(errKubu) && TextExtensions.isNotNull(errStr))
                            AppStartup.Log.Write(1, errStr, true);
                        break;
                    default:
                        return updated;
                }
                string setStr = MakeUpdateSetStr(row, current, true, kind == TByHostOrTrmnl.Trmnl);
                // Any non-negative result from ExeSQL, zero rows included, counts as success; a
                // negative result calls Delete on the line's row and reports it not imported.
                if (0 <= db.ExeSQL("update " + tableName + " Set " + setStr + " where " + whereInfo.Where + whereInfo.WhereWID + whereInfo.WhereRAgain))
                {
                    switch (kind)
                    {
                        case TByHostOrTrmnl.Host:
                            AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41156) + lineNo.ToString() + "=" + changes + TransMsg(247) + row.Vendor + whereInfo.Log + whereInfo.LogWID + TransMsg(41157) + row.VCode, true);
                            break;
                        case TByHostOrTrmnl.Trmnl:
                            AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41559) + lineNo.ToString() + "=" + changes + whereInfo.Log + whereInfo.LogWID, true);
                            break;
                        case TByHostOrTrmnl.TrmnlYotei:
                            AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41158) + lineNo.ToString() + TransMsg(40923) + customerName + TransMsg(6) + row.POrder, true);
                            break;
                    }
                    updated = true;
                }
                else
                {
                    row.Delete(true, false, true);
                }
                return updated;
            };

            // Adds a stored row built from the line and reports true. Host lines get converted
            // MVOL and RMVOL, cleared file and input fields and HOKAN from NOUBA; terminal lines
            // get their customer, an error state and, when needed, the own item code; each is
            // copied into a fresh table object and posted.
            Func<DataRowEditor, DataRowEditor, int, bool> insertRow = (row, current, lineNo) =>
            {
                string foundCust = "";
                string errKubu = "";
                string errStr = "";
                TerminalReceipt trmlRc = default(TerminalReceipt);
                row.ComState = StReceived;
                switch (kind)
                {
                    case TByHostOrTrmnl.Host:
                        if (TextExtensions.isNull(row.Code))
                            row.Code = db.GetCodeFromVCode(row.VCode, row.Bumo);
                        row.MoveVolume = HostVolKanzan(1, row.AcceptedVolume, row.Code, row.Bumo);
                        row.ReturnMoveVolume = HostVolKanzan(1, row.ReceivedVolume, row.Code, row.Bumo);
                        row.AttachFile = "";
                        row.InputDate = 0;
                        row.InputUser = "";
                        row.Hokan = row.Nouba;
                        // Even counters are the ones GetMaxAgain1 hands out for the terminal
                        // table, and a host line carrying one is stored with REFSTATE RfHenk:
                        // "Agin002" is even, "Agin003" is not. AnsDataCheck later retires the
                        // other rows of such a group.
                        if (TextExtensions.Substr(row.RequestAgain, 0, 4) == RfAgain)
                        {
                            string againNo = TextExtensions.Substr(row.RequestAgain, 4, 4);
                            if (util.ConvI(againNo) % 2 == 0)
                                row.RefState = RfHenk;
                        }
                        HostTable newHost = new HostTable();
                        newHost.GetNoData();
                        newHost.AddRow(true);
                        db.CopyDt2Dt(row, newHost, null, false, null, true, true);
                        newHost.Post(true, false, true);
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        row.CustName = customerName;
                        trmlRc = ((TrmlTable)row).All;
                        trmlRc.CustName = row.CustName;
                        trmlRc.BumoName = row.BumoName;
                        trmlRc.RHito = row.RHito;
                        FindCust(trmlRc, ref foundCust, ref errKubu, ref errStr, false);
                        trmlRc.Cust = foundCust;
                        trmlRc.ErrState = errKubu;
                        row.Cust = foundCust;
                        row.ErrState = errKubu;
                        if (TextExtensions.isNotNull(errKubu) && TextExtensions.isNotNull(errStr))
                            AppStartup.Log.Write(1, errStr, true);
                        trmlRc.Code = row.Code;
                        // When the item code has no name and NoCodeCopyCCode_Trml is on, the
                        // line's code is treated as the customer's code: the own CODE is looked up
                        // in BaikTbl by CCODE and CUST, the original moves to CCODE, and the name
                        // is looked up again. If there is still no name, cNoMaster is appended to
                        // ERRSTATE.
                        string itemName = db.GetName(trmlRc.Code);
                        if (TextExtensions.isNull(itemName))
                        {
                            if (settings.NoCodeCopyCCode_Trml)
                            {
                                string ownCode = db.GetStr("select CODE from  " + AppStartup.BaikTbl + " where CCODE=" + db.QuoteValue(trmlRc.Code) + " and CUST=" + db.QuoteValue(trmlRc.Cust));
                                if (TextExtensions.isNotNull(ownCode))
                                {
                                    trmlRc.CCode = trmlRc.Code;
                                    trmlRc.Code = ownCode;
                                    row.CCode = trmlRc.CCode;
                                    row.Code = ownCode;
                                    itemName = db.GetName(trmlRc.Code);
                                }
                            }
                            if (TextExtensions.isNull(itemName))
                            {
                                trmlRc.ErrState = trmlRc.ErrState + cNoMaster;
                                row.ErrState = trmlRc.ErrState;
                            }
                        }
                        // For a terminal re-request: RSTATUS KetteiRStatus gives RfStateHenkou, a
                        // zero RCVOL gives RfCanl, anything else RfAgain. These checks read
                        // trmlRc, the snapshot taken from the row before these edits.
                        if (TextExtensions.Substr(row.RequestAgain, 0, 4) == RfAgain)
                        {
                            if (trmlRc.RStatus == KetteiRStatus)
                                row.RefState = RfStateHenkou;
                            else if (trmlRc.RCVol == 0)
                                row.RefState = RfCanl;
                            else
                                row.RefState = RfAgain;
                        }
                        TrmlTable newTrml = new TrmlTable();
                        newTrml.GetNoData();
                        newTrml.AddRow(true);
                        db.CopyDt2Dt(row, newTrml, null, false, null, true, true);
                        newTrml.Post(true, false, true);
                        break;
                    case TByHostOrTrmnl.TrmnlYotei:
                        row.CustName = customerName;
                        trmlRc.CustName = row.CustName;
                        trmlRc.BumoName = row.BumoName;
                        trmlRc.RHito = row.RHito;
                        FindCust(trmlRc, ref foundCust, ref errKubu, ref errStr, false);
                        if (TextExtensions.isNotNull(errKubu) && TextExtensions.isNotNull(errStr))
                            AppStartup.Log.Write(1, errStr, true);
                        break;
                }
                switch (kind)
                {
                    case TByHostOrTrmnl.Host:
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41159) + lineNo.ToString() + TransMsg(247) + row.Vendor + whereInfo.Log + whereInfo.LogWID, true);
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41160) + lineNo.ToString() + TransMsg(40923) + customerName + whereInfo.Log + whereInfo.LogWID, true);
                        break;
                    case TByHostOrTrmnl.TrmnlYotei:
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41161) + lineNo.ToString() + TransMsg(40923) + customerName + TransMsg(6) + row.POrder, true);
                        break;
                }
                return true;
            };

            // Main loop, starting at the first parsed row; each row runs in its own transaction,
            // and an exception rolls back only that row before the loop moves on to the next.
            bool imported;
            int rowNo = 0;
            importedCount = 0;
            readData.First();
            do
            {
                rowNo++;
                imported = false;
                try
                {
                    db.BeginTrans(TransMsg(41268), true);
                    buildWhereInfo(readData);
                    // When the key already has a row with ANSERR set, the earlier rejected answer
                    // is undone: error rows carrying an ORGNUM are deleted except the one with the
                    // lowest WID, and the remaining error rows are reset to StTranRv with stamp,
                    // accepted volume, answer date, ORGNUM and ANSERR cleared, which lets the
                    // reset row pass decideAction's update test.
                    if (kind == TByHostOrTrmnl.Host && db.ExistsSQL("Select PORDER From " + AppStartup.HostTbl + " Where " + whereInfo.Where + " and " + db.IsNotNull("ANSERR", false)))
                    {
                        if (0 < db.ExeSQL("delete From " + AppStartup.HostTbl + " where " + whereInfo.Where + " and " + db.IsNotNull("ANSERR", false) + " and " + db.IsNotNull("ORGNUM", false) + " and WID<>(Select Min(WID) From " + AppStartup.HostTbl + " Where " + whereInfo.Where + " and " + db.IsNotNull("ANSERR", false) + " and " + db.IsNotNull("ORGNUM", false) + ")"))
                            AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(41162) + whereInfo.Log, true);
                        if (0 < db.ExeSQLNoInputDate("update " + AppStartup.HostTbl + " Set COMSTATE=" + db.QuoteValue(StTranRv) + ",ADATETIME=0,ACVOL=0,ANDATE=" + db.QuoteValue("") + ",ORGNUM=" + db.QuoteValue("") + ",ANSERR=" + db.QuoteValue("") + " where " + whereInfo.Where + " and " + db.IsNotNull("ANSERR", false)))
                            AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41163) + whereInfo.Log, true);
                    }
                    // Duplicated and NotSameKind rows were already logged in decideAction and are
                    // not counted.
                    switch (decideAction(readData, tableData, rowNo))
                    {
                        case TActionMode.Update:
                            imported = updateRow(readData, tableData, rowNo);
                            if (imported)
                                importedCount = importedCount + 1;
                            break;
                        case TActionMode.Insert:
                            imported = insertRow(readData, tableData, rowNo);
                            if (imported)
                                importedCount = importedCount + 1;
                            break;
                        case TActionMode.Duplicated:
                            break;
                        case TActionMode.NotSameKind:
                            break;
                    }
                    db.EndTrans(TransMsg(41268));
                }
                catch (Exception ex)
                {
                    db.RBTransErr(TransMsg(41268), ex);
                }
            } while (readData.Next());
            return imported;
        }

        public bool ReadCSVRead(TByHostOrTrmnl ByHostOrTrmnl, string FileName)
        {
            bool result = false;
            int lineNo = 0;
            DataRowEditor readData = new DataRowEditor();
            DataRowEditor tableData = new DataRowEditor();
            string fromCorpName = "";
            string topLine, line;
            List<string> headers = new List<string>();
            List<string> requiredHeaders = new List<string>();
            List<string> notNullFields = new List<string>();
            // TrmnlYotei has a case but builds no table objects, so plain DataRowEditor objects
            // are used for it.
            switch (ByHostOrTrmnl)
            {
                case TByHostOrTrmnl.Host:
                    readData = new HostTable();
                    tableData = new HostTable();
                    break;
                case TByHostOrTrmnl.Trmnl:
                    readData = new TrmlTable();
                    tableData = new TrmlTable();
                    break;
                case TByHostOrTrmnl.TrmnlYotei:
                    break;
            }
            if (!File.Exists(FileName))
                return false;
            Encoding encoding = AppStartup.Ui.GetEncodingFromName(settings.MsgSendCharSet);
            StreamReader reader = new StreamReader(FileName, encoding);
            try
            {
                readData.GetNoData();
                topLine = reader.ReadLine();
                if (!ChkReadCorpName(ByHostOrTrmnl, FileName, topLine, ref fromCorpName))
                    return result;
                // Extra columns outside the table layout: HOKAN and HOKANNAME for terminal lines
                // and NOUBA for host lines, so these file values have a column to land in and
                // updateRow and insertRow can copy NOUBA into HOKAN or HOKAN into NOUBA.
                if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl)
                {
                    readData.Table.Columns.Add("HOKAN");
                    readData.Table.Columns.Add("HOKANNAME");
                }
                else if (ByHostOrTrmnl == TByHostOrTrmnl.Host)
                {
                    readData.Table.Columns.Add("NOUBA");
                }
                line = reader.ReadLine();
                if (!line.EndsWith(","))
                    line += ",";
                headers = TextExtensions.CommaTextToList(line);
                ChgHeaderAtStrArray(ByHostOrTrmnl, ref headers);
                switch (ByHostOrTrmnl)
                {
                    case TByHostOrTrmnl.Host:
                        requiredHeaders = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "ORGNUM", "VCODE", "ACVOL", "ANDATE" };
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        requiredHeaders = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "ORGNUM", "CODE", "RCVOL", "RNDATE" };
                        break;
                    case TByHostOrTrmnl.TrmnlYotei:
                        requiredHeaders = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "ORGNUM", "CODE", "RCVOL", "RNDATE", "LASTRCVOL", "LASTRNDATE" };
                        break;
                }
                foreach (string header in requiredHeaders)
                {
                    if (!headers.Contains(header))
                        util.MsgS(TransMsg(41164) + header, (Icon)null, null);
                }
                switch (ByHostOrTrmnl)
                {
                    case TByHostOrTrmnl.Host:
                        notNullFields = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "VCODE", "ACVOL", "ANDATE" };
                        break;
                    case TByHostOrTrmnl.Trmnl:
                        notNullFields = new List<string>() { "PORDER", "PEDA", "KBAN", "WID", "CODE", "RCVOL", "RNDATE" };
                        break;
                    case TByHostOrTrmnl.TrmnlYotei:
                        notNullFields = new List<string>() { "PORDER", "CODE", "RCVOL", "RNDATE" };
                        break;
                }
                result = true;
                // The file is read again from the start and lineNo skips the two lines reader
                // already took. Unlike ReadTransCSVRead, each data line adds a new readData row
                // and nothing is written to the database in this loop.
                foreach (string text in File.ReadAllLines(FileName, encoding))
                {
                    lineNo++;
                    if (lineNo > 2)
                    {
                        readData.AddRow(true);
                        line = text;
                        AppStartup.Log.Write(settings.WebSupplyLogLevel + 1, TransMsg(41165) + lineNo.ToString() + "=" + text, true);
                        foreach (string header in headers)
                        {
                            string value = util.CutStr(ref line);
                            readData.SetVal(header, value, null);
                        }
                        foreach (string field in notNullFields)
                        {
                            if (TextExtensions.isNull(readData.GetVal(field)))
                            {
                                util.MsgS(TransMsg(41166) + "\r\n" + TransMsg(41167) + lineNo.ToString() + "\r\n" + text + "\r\n" + TransMsg(40906) + FileName, (Icon)null, null);
                                // Only the first empty key field of a line is reported.
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                reader.Close();
            }
            // lineNo less two is the number of data lines; ImportRows runs only if the file had
            // any line at all.
            if (lineNo > 0)
            {
                lineNo -= 2;
                int importedCount;
                ImportRows(readData, tableData, ByHostOrTrmnl, fromCorpName, out importedCount);
                AppStartup.Log.Write(settings.WebSupplyLogLevel, TransMsg(41269) + importedCount.ToString() + TransMsg(41169) + lineNo.ToString() + TransMsg(41170) + TransMsg(41171) + (lineNo - importedCount).ToString(), true);
                if (lineNo == importedCount)
                    File.Move(FileName, FileNameRepeatCount(FileName, ChangedExt));
            }
            return result;
        }

        /// <summary>
        /// Maps each header read from a CSV back to its table field name and upper-cases it, so
        /// "Hinban" in a host file becomes "VCODE" and "ansErr" becomes "ANSERR".
        /// </summary>
        public void ChgHeaderAtStrArray(TByHostOrTrmnl ByHostOrTrmnl, ref List<string> StrArray)
        {
            for (int i = 0; i < StrArray.Count; i++)
                StrArray[i] = ChgHeader(ByHostOrTrmnl, StrArray[i]).ToUpper();
        }

        /// <summary>
        /// Checks the first line of an inbound CSV. The fourth field, trimmed and unquoted, is
        /// compared with this company's configured name; the seventh is returned in
        /// ResultFromCorpName as the sender. For host kinds the own name must be configured, but a
        /// mismatch is only logged and the file accepted; for terminal kinds a configured name that
        /// differs is logged and the file refused. From a first line with fields a,b,c,X,d,e,Y,
        /// corpName is X and the sender is Y.
        /// </summary>
        public bool ChkReadCorpName(TByHostOrTrmnl ByHostOrTrmnl, string dFileName, string buffer, ref string ResultFromCorpName)
        {
            bool result = true;
            util.CutStr(ref buffer);
            util.CutStr(ref buffer);
            util.CutStr(ref buffer);
            string corpName = util.CutStr(ref buffer).Trim();
            corpName = util.DropDububleQuotes(corpName);
            util.CutStr(ref buffer);
            util.CutStr(ref buffer);
            string fromCorpName = util.CutStr(ref buffer).Trim();
            fromCorpName = util.DropDububleQuotes(fromCorpName);
            if (ByHostOrTrmnl == TByHostOrTrmnl.Host || ByHostOrTrmnl == TByHostOrTrmnl.HostYotei)
            {
                string iniName;
                if (!GetCorpNameIni(cHost, out iniName))
                    return false;
                if (corpName != iniName)
                    AppStartup.Log.Write(1, TransMsg(41172) + "\r\n" + TransMsg(41173) + corpName + "\r\n" + util.MakeSetteiMsg_withParent("", AppStartup.Pipeline.CorpName_Host, false) + " =" + iniName + "\r\n" + TransMsg(40906) + dFileName, true);
                ResultFromCorpName = fromCorpName;
                result = true;
            }
            else if (ByHostOrTrmnl == TByHostOrTrmnl.Trmnl || ByHostOrTrmnl == TByHostOrTrmnl.TrmnlYotei)
            {
                string iniName;
                // The result of GetCorpNameIni is not checked here; iniName holds the configured
                // name even when it failed the length test, and an empty name skips the
                // comparison.
                GetCorpNameIni(cTrml, out iniName);
                if (TextExtensions.isNotNull(iniName) && corpName != iniName)
                {
                    AppStartup.Log.Write(1, TransMsg(41174) + "\r\n" + TransMsg(41175) + corpName + "\r\n" + util.MakeSetteiMsg_withParent("", AppStartup.Pipeline.CorpName_Trml, false) + " =" + iniName + "\r\n" + TransMsg(40906) + dFileName, true);
                    return false;
                }
                ResultFromCorpName = fromCorpName;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns a free file name in the same folder with the given extension: the plain name if
        /// it does not exist, otherwise the name with (1), (2) and so on. An empty Ext keeps the
        /// file's own extension and a missing dot is added. For "in\a.csv" with ".old" when
        /// "in\a.old" exists, the result is "in\a(1).old".
        /// </summary>
        public string FileNameRepeatCount(string FileName, string Ext)
        {
            int count = 0;
            string suffix = "";
            if (TextExtensions.isNull(Ext))
                Ext = Path.GetExtension(FileName);
            if (TextExtensions.Substr(Ext, 0, 1) != ".")
                Ext = "." + Ext;
            string baseName = Path.GetDirectoryName(FileName) + "\\" + Path.GetFileNameWithoutExtension(FileName);
            while (File.Exists(baseName + suffix + Ext))
            {
                count++;
                suffix = "(" + count.ToString() + ")";
            }
            return baseName + suffix + Ext;
        }

        /// <summary>
        /// Returns the first KBAN above the row's own for which no host row exists under the same
        /// PORDER and PEDA; with KBAN 2 and rows at 3 and 4 it returns 5.
        /// </summary>
        private int NextFreeBatchNumber(DataRowEditor row)
        {
            int batchNumber = row.BatchNumber + 1;
            while (TextExtensions.isNotNull(db.GetStr("select PORDER from " + AppStartup.HostTbl + " where " + db.MakePOrderEKStr(row.POrder, row.ProcessBranch, batchNumber, ""))))
                batchNumber++;
            return batchNumber;
        }

        /// <summary>
        /// Checks every answered host row (StReceived, ADATETIME set, live) and writes ANSERR
        /// codes, then spreads errors across ORGNUM groups, lets KanzanChousei adjust MVOL on
        /// error-free groups and renumbers rows whose ORGNUM equals their own PEDA or KBAN. Each
        /// step reads what the earlier ones wrote, so the order matters.
        /// </summary>
        public void AnsDataCheck()
        {
            HostTable hostData = new HostTable();
            string ansDate, errors, where;
            decimal sumAcVol;
            bool found;
            int caleNo;
            int checkedCount = 0;
            int errorCount = 0;
            string sql;
            string sumErrText = TransMsg(41270);
            string caleErrText = TransMsg(41271);
            string holidayErrText = TransMsg(41272);
            string kanzanErrText = TransMsg(41274);
            try
            {
                // where uses alias h and is reused below inside the division-error subquery and
                // the renumbering query.
                AppStartup.Log.Write(1, TransMsg(41275), true);
                where = " h.COMSTATE=" + db.QuoteValue(StReceived) + " and h.ADATETIME<>0 and " + RefStateNotInAMotSQL.Replace("REFSTATE", "h.REFSTATE");
                if (hostData.GetSQLw("Select * From " + AppStartup.HostTbl + " h Where " + where + " Order by h.PORDER,h.PEDA,h.KBAN,h.WID"))
                {
                    do
                    {
                        errors = "";
                        // Sum check: ACVOL over the row's ORGNUM group (GetSumACVol with all)
                        // against the row's RCVOL. A sum above RCVOL is an error; a sum below is
                        // an error unless DSTATE is DtSmallVol. With RCVOL 10, answers of 6 and 3
                        // fail unless DtSmallVol, and 6 and 5 fail in every case. DtVolMitu and
                        // RfAgain rows skip this check.
                        sumAcVol = GetSumACVol(AppStartup.HostTbl, hostData.POrder, hostData.ProcessBranch, hostData.BatchNumber, hostData.BankAccount, hostData.RequestAgain, true, "SUM(t.ACVOL)");
                        if (TextExtensions.NotIn(hostData.DState, new string[] { DtVolMitu }) && TextExtensions.NotIn(hostData.RefState, new string[] { RfAgain }))
                        {
                            if (hostData.ReceivedVolume < sumAcVol || hostData.DState != DtSmallVol && hostData.ReceivedVolume > sumAcVol)
                            {
                                if (TextExtensions.isNull(hostData.AnsErr))
                                    hostData.AnsErr = SUMErr;
                                else
                                    hostData.AnsErr = MultiErr;
                                errors = errors + " " + sumErrText;
                            }
                        }
                        ansDate = hostData.ANDate;
                        // The answer date must be on the calendar, and on the main Bumo's calendar
                        // it must not fall on a day whose GetCDays value is 0.
                        int dayIndex = util.CaleFind(ansDate, -1, out found);
                        if (!found)
                        {
                            if (TextExtensions.isNull(hostData.AnsErr))
                                hostData.AnsErr = CaleErr;
                            else
                                hostData.AnsErr = MultiErr;
                            errors = errors + " " + caleErrText;
                        }
                        caleNo = db.GetCaleNo(db.GetMainBumo(hostData.Code));
                        if (util.GetCDays(caleNo, dayIndex) == 0)
                        {
                            if (TextExtensions.isNull(hostData.AnsErr))
                                hostData.AnsErr = HolidayErr;
                            else
                                hostData.AnsErr = MultiErr;
                            errors = errors + " " + holidayErrText;
                        }
                        // An accepted volume that converted to a zero MVOL is flagged with
                        // KanzanErr.
                        if (0 < hostData.AcceptedVolume && hostData.MoveVolume == 0)
                        {
                            if (TextExtensions.isNull(hostData.AnsErr))
                                hostData.AnsErr = KanzanErr;
                            else
                                hostData.AnsErr = MultiErr;
                            errors = errors + " " + kanzanErrText;
                        }
                        // Every checked row is written back, error or not; a code already in
                        // ANSERR counts as a first error, so any new failure turns it into
                        // MultiErr.
                        hostData.Update(false, "", false, true);
                        checkedCount++;
                        if (TextExtensions.isNotNull(errors))
                        {
                            errorCount++;
                            AppStartup.Log.Write(1, TransMsg(40904) + errorCount.ToString() + TransMsg(17) + hostData.POrder + TransMsg(16) + hostData.ProcessBranch.ToString() + TransMsg(41276) + hostData.BatchNumber.ToString() + TransMsg(41277) + hostData.WorkId.ToString() + " " + errors, true);
                        }
                    } while (hostData.Next());
                    if (errorCount != 0)
                        AppStartup.Log.Write(1, TransMsg(41278) + errorCount.ToString() + TransMsg(41279) + checkedCount.ToString(), true);
                    // For every group of PORDER, PEDA, KBAN and IBAN that holds an RfHenk row, all
                    // other live rows get REFSTATE RfHenkMot, which drops them out of every
                    // RefStateNotInAMotSQL query.
                    sql = "update " + AppStartup.HostTbl + " set REFSTATE=" + db.QuoteValue(RfHenkMot) + db.SetInputDate(false) + " where " + RefStateNotInAMotSQL + " and " + db.NotEqOrNull("REFSTATE", db.QuoteValue(RfHenk)) + " and exists(select t.PORDER,t.PEDA,t.KBAN,t.IBAN from " + AppStartup.HostTbl + " t where REFSTATE=" + db.QuoteValue(RfHenk) + " and  t.PORDER=" + AppStartup.HostTbl + ".PORDER and t.PEDA=" + AppStartup.HostTbl + ".PEDA and t.KBAN=" + AppStartup.HostTbl + ".KBAN and t.IBAN=" + AppStartup.HostTbl + ".IBAN)";
                    db.ExeSQL(sql);
                }
                // A row without ANSERR that shares PORDER, KBAN, IBAN and ORGNUM with an answered
                // row carrying an error gets DivideErr, so an error on one row of an ORGNUM group
                // flags the others.
                db.ExeSQLNoInputDate("update " + AppStartup.HostTbl + " Set ANSERR=" + db.QuoteValue(DivideErr) + " where  Exists(Select PORDER From " + AppStartup.HostTbl + " h Where " + AppStartup.HostTbl + ".PORDER=h.PORDER and " + AppStartup.HostTbl + ".KBAN=h.KBAN and " + AppStartup.HostTbl + ".IBAN=h.IBAN and " + AppStartup.HostTbl + ".ORGNUM=h.ORGNUM and " + db.IsNotNull("h.ORGNUM", false) + " and " + db.IsNotNull("h.ANSERR", false) + " and " + where + ") and " + db.IsNull("ANSERR", false));
                // Runs after ANSERR is final, since KanzanChousei only takes groups whose WID 0
                // row has no ANSERR.
                KanzanChousei();
                // Rows whose ORGNUM equals their own PEDA (KBAN 0) or their own KBAN, with no
                // error, are moved to a new number: PEDA becomes one more than the highest PEDA
                // for the PORDER, KBAN and IBAN outside RfAgain rows, or KBAN becomes
                // NextFreeBatchNumber. With PEDAs 1 to 3 in use, a KBAN 0 row with PEDA 1 and
                // ORGNUM "1" moves to PEDA 4.
                if (hostData.GetSQL("Select h.PORDER,h.PEDA,h.KBAN,h.IBAN,h.WID From " + AppStartup.HostTbl + " h Where " + db.IsNotNull("h.ORGNUM", false) + " and (h.KBAN=0 and h.PEDA=h.ORGNUM or h.KBAN>0 and h.KBAN=h.ORGNUM) and " + where + " and " + db.IsNull("h.ANSERR", false) + " Order by h.PORDER,h.PEDA,h.KBAN,h.IBAN,h.WID", false, null))
                {
                    do
                    {
                        if (hostData.BatchNumber == 0)
                        {
                            sql = "update " + AppStartup.HostTbl + " Set PEDA=(Select 1+Max(PEDA) From " + AppStartup.HostTbl + " where PORDER=" + db.QuoteValue(hostData.POrder) + " and KBAN=" + hostData.BatchNumber.ToString() + " and IBAN=" + hostData.BankAccount.ToString() + " and (REFSTATE<>" + db.QuoteValue(RfAgain) + " or " + db.IsNull("REFSTATE", false) + ")) Where " + db.MakePOrderEKIStr(hostData.POrder, hostData.ProcessBranch, hostData.BatchNumber, hostData.BankAccount, "") + " and WID=" + hostData.WorkId.ToString();
                        }
                        else
                        {
                            int batchNumber = NextFreeBatchNumber(hostData);
                            sql = "update " + AppStartup.HostTbl + " set KBAN=" + batchNumber.ToString() + " where " + db.MakePOrderEKIStr(hostData.POrder, hostData.ProcessBranch, hostData.BatchNumber, hostData.BankAccount, "") + " and WID=" + hostData.WorkId.ToString();
                        }
                        db.ExeSQLNoInputDate(sql);
                    } while (hostData.Next());
                }
            }
            finally
            {
                hostData.Free();
                AppStartup.Log.Write(1, TransMsg(41280), true);
            }
        }

        /// <summary>
        /// Balances rounding after unit conversion. For each error-free WID 0 group it sums ACVOL
        /// and MVOL over the ORGNUM group and compares the MVOL sum with the slip KVOL, or, for
        /// DtSmallVol, with the ACVOL sum converted back by HostVolKanzan direction 1. The
        /// difference divided by the smallest unit for PeriodVol, rounded, is the number of rows
        /// that get one unit added or removed, lowest MVOL first. With unit 0.01, KVOL 10 and MVOL
        /// total 10.02, two rows each lose 0.01.
        /// </summary>
        public void KanzanChousei()
        {
            HostTable hostData = new HostTable();
            HostTable detailData = new HostTable();
            decimal sumAcVol, acVol, kVol, diff, minUnit;
            string where = " COMSTATE=" + db.QuoteValue(StReceived) + " and ADATETIME<>0 and " + RefStateNotInAMotSQL;
            minUnit = AppGlobals.MinasiGosa[settings.PeriodVol];
            try
            {
                if (hostData.GetSQL("Select Distinct PORDER,PEDA,KBAN,IBAN,ORGNUM,CODE,BUMO,DSTATE,VENDOR,REQUESTAGAIN From " + AppStartup.HostTbl + " Where " + where + " and " + db.IsNull("ANSERR", false) + " and WID=0  Order by PORDER,PEDA,KBAN", false, null))
                {
                    do
                    {
                        acVol = GetSumACVol(AppStartup.HostTbl, hostData.POrder, hostData.ProcessBranch, hostData.BatchNumber, hostData.BankAccount, hostData.RequestAgain, true, "SUM(t.ACVOL)");
                        sumAcVol = GetSumACVol(AppStartup.HostTbl, hostData.POrder, hostData.ProcessBranch, hostData.BatchNumber, hostData.BankAccount, hostData.RequestAgain, true, "SUM(t.MVOL)");
                        kVol = db.GetDcm("Select KVOL From " + AppStartup.SlipTbl + " Where PORDER=" + db.QuoteValue(hostData.POrder) + " and PEDA=" + hostData.ProcessBranch.ToString() + " and KBAN=" + hostData.BatchNumber.ToString() + " and CODE=" + db.QuoteValue(hostData.Code));
                        if (hostData.DState != DtSmallVol)
                            diff = sumAcVol - kVol;
                        else
                            diff = sumAcVol - HostVolKanzan(1, acVol, hostData.Code, hostData.Bumo);
                        // Math.Round on a decimal rounds halves to even, so a difference of
                        // exactly 2.5 units gives 2 adjustments.
                        int adjustCount = util.ConvI(Math.Round(Math.Abs(diff / minUnit)));
                        // The rows walked are those tied to the order's key through PEDA, KBAN or
                        // ORGNUM for the group's vendor; if there are fewer rows than adjustments,
                        // the loop stops after the last row.
                        if (diff != 0 && adjustCount > 0 && detailData.GetSQLw("Select * From " + AppStartup.HostTbl + " Where " + MakePEKorgWhere(hostData.Vendor, "", hostData.POrder, hostData.ProcessBranch, hostData.BatchNumber, hostData.BankAccount, "", "") + " Order by MVOL,ANDATE DESC"))
                        {
                            int adjusted = 0;
                            do
                            {
                                adjusted++;
                                if (diff < 0)
                                    detailData.MoveVolume = detailData.MoveVolume + minUnit;
                                if (0 < diff)
                                    detailData.MoveVolume = detailData.MoveVolume - minUnit;
                                detailData.Update(false, "", false, true);
                            } while (detailData.Next() && adjusted != adjustCount);
                        }
                    } while (hostData.Next());
                }
            }
            finally
            {
                hostData.Free();
                detailData.Free();
            }
        }

        /// <summary>
        /// Fills derived fields of a receipt record. With a known customer and code, HDate comes
        /// from CDate's calendar index plus util.CaleFindIndex through CaleOiageYLead with the
        /// customer's YLead and calendar on the item's main Bumo calendar, capped so it is never
        /// later than CDate; when CDate is not on the calendar HDate is CDate. With a known item,
        /// KeyVolume is the case volume converted by SetKanzanJ and Hokan comes from the item.
        /// JDate is set to today in every case.
        /// </summary>
        public void SetNDateKVolJDate(ref ReceiptTableAccess ReceRc)
        {
            TItemMemoryRc itemRc = default(TItemMemoryRc);
            TCustRc custRc = default(TCustRc);
            if (TextExtensions.isNotNull(ReceRc.Cust) && TextExtensions.isNotNull(ReceRc.Code) && db.GetCustRc(ReceRc.Cust, ref custRc, true, true))
            {
                bool found;
                int cDay = util.CaleFind(ReceRc.CDate, -1, out found);
                if (found)
                {
                    int caleNo = db.GetCaleNo(db.GetMainBumo(ReceRc.Code));
                    int hDay = util.CaleOiageYLead(cDay + util.CaleFindIndex, custRc.YLead, custRc.CaleN, caleNo);
                    if (hDay > cDay)
                        hDay = cDay;
                    ReceRc.HDate = util.GetDate(hDay);
                }
                else
                {
                    ReceRc.HDate = ReceRc.CDate;
                }
            }
            if (TextExtensions.isNotNull(ReceRc.Code) && db.GetItemRc(ReceRc.Code, "", ref itemRc, "", true))
            {
                if (stockMovement == null)
                {
                    if (ReceJisekiOpen == null)
                        ReceJisekiOpen = new ReceManager(settings);
                    stockMovement = new StockMovementProcessor(settings, ReceJisekiOpen);
                }
                ReceRc.KeyVolume = stockMovement.SetKanzanJ(ReceRc.CaseVolume, itemRc.KanzanJ, itemRc.KanzanK);
                ReceRc.Hokan = itemRc.Hokan;
            }
            ReceRc.JDate = AppGlobals.Today19S;
        }

        /// <summary>
        /// Sums VAL over a row's ORGNUM group: KBAN 0 rows of the order whose ORGNUM is PEda and,
        /// with all, whose PEDA is PEda; KBAN above 0 rows with the same PEDA whose ORGNUM is KBan
        /// and, with all, whose KBAN is KBan; in both cases the same IBAN and REQUESTAGAIN, and
        /// either live or in REFSTATE RfDivide. VAL is the select expression on alias t, such as
        /// SUM(t.MVOL).
        /// </summary>
        public decimal GetSumACVol(string Tbl, string POrder, int PEda, int KBan, int IBan, string RequestAgain, bool all, string VAL = "SUM(t.ACVOL)")
        {
            string pedaOr = "";
            string kbanOr = "";
            if (all)
            {
                pedaOr = " or t.PEDA=" + PEda.ToString();
                kbanOr = " or t.KBAN=" + KBan.ToString();
            }
            string sql = "select " + VAL + " from " + Tbl + " t \r\nwhere \r\n(t.KBAN=0 and t.PORDER=" + db.QuoteValue(POrder) + " and (t.ORGNUM=" + db.QuoteValue(PEda.ToString()) + " " + pedaOr + ") and t.IBAN=" + IBan.ToString()
                + "\r\nor\r\nt.KBAN>0 and t.PORDER=" + db.QuoteValue(POrder) + " and t.PEDA=" + PEda.ToString() + " and (t.ORGNUM=" + db.QuoteValue(KBan.ToString()) + " " + kbanOr + ") and t.IBAN=" + IBan.ToString()
                + ")\r\nand t.REQUESTAGAIN=" + db.QuoteValue(RequestAgain) + " and (t.REFSTATE=" + db.QuoteValue(RfDivide) + " or " + RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE") + ")";
            return db.GetDcm(sql);
        }

        /// <summary>
        /// Condition for one host key: PORDER, PEDA, KBAN, IBAN (0 when null) and CODE, plus WID
        /// when given, plus REQUESTAGAIN when given or else the live-row filter. The alias gets a
        /// trailing dot added and is put on every column except CODE.
        /// </summary>
        private string MakeHostWhere(string code, string pOrder, int pEda, int kBan, int? iBan, int? wid, string requestAgain, string alias = "")
        {
            if (TextExtensions.isNotNull(alias) && !alias.EndsWith("."))
                alias += ".";
            int iBanValue = 0;
            if (iBan.HasValue)
                iBanValue = iBan.Value;
            string widWhere = "";
            string againWhere;
            if (wid.HasValue)
                widWhere = " and " + alias + "WID=" + wid.ToString();
            if (TextExtensions.isNotNull(requestAgain))
                againWhere = " and " + alias + "REQUESTAGAIN=" + db.QuoteValue(requestAgain);
            else
                againWhere = RefStateNotInAMotSQL.Replace("REFSTATE", alias + "REFSTATE");
            return alias + "PORDER=" + db.QuoteValue(pOrder) + " and " + alias + "PEDA=" + pEda.ToString() + " and " + alias + "KBAN=" + kBan.ToString() + " and " + alias + "IBAN=" + iBanValue.ToString() + widWhere + db.AndPlus(againWhere) + " and CODE=" + db.QuoteValue(code);
        }

        /// <summary>
        /// Condition matching a row and the rows tied to it by ORGNUM: rows with KBAN 0 whose PEDA
        /// or ORGNUM equals PEda, and rows with KBAN above 0 whose PEDA is PEda and whose KBAN or
        /// ORGNUM equals KBan, all with the same PORDER and IBAN (0 when null). VENDOR, CUST and
        /// REQUESTAGAIN are added only when non-empty, and retired rows are excluded. betu is an
        /// optional table alias.
        /// </summary>
        public string MakePEKorgWhere(string Vendor, string Cust, string POrder, int PEda, int KBan, int? IBan, string RequestAgain, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
                betu += ".";
            int iBan = 0;
            if (IBan.HasValue)
                iBan = IBan.Value;
            string againWhere = "";
            if (TextExtensions.isNotNull(RequestAgain))
                againWhere = " and " + betu + "REQUESTAGAIN=" + db.QuoteValue(RequestAgain);
            if (TextExtensions.isNotNull(Vendor))
                Vendor = " and " + betu + "VENDOR=" + db.QuoteValue(Vendor);
            if (TextExtensions.isNotNull(Cust))
                Cust = " and " + betu + "CUST=" + db.QuoteValue(Cust);
            return "\r\n(" + betu + "KBAN=0  and (" + betu + "PORDER=" + db.QuoteValue(POrder) + " and (" + betu + "PEDA=" + PEda.ToString() + " or " + betu + "ORGNUM=" + db.QuoteValue(PEda.ToString()) + ") and " + betu + "IBAN=" + iBan.ToString()
                + "\r\n)\r\nor\r\n" + betu + "KBAN>0  and (" + betu + "PORDER=" + db.QuoteValue(POrder) + " and " + betu + "PEDA=" + PEda.ToString() + " and (" + betu + "KBAN=" + KBan.ToString() + " or " + betu + "ORGNUM=" + db.QuoteValue(KBan.ToString()) + ") and " + betu + "IBAN=" + iBan.ToString()
                + "\r\n))\r\n" + Vendor + Cust + againWhere + " and " + RefStateNotInAMotSQL.Replace("REFSTATE", betu + "REFSTATE");
        }

        /// <summary>
        /// True when the row's command is "A", or, with fukumunull, empty; so with fukumunull an
        /// empty CMMD passes and without it only "A" does.
        /// </summary>
        public bool FukumuCmmd(DataRowEditor ad, bool fukumunull = true)
        {
            if (fukumunull)
                return (ad.Command == "A" || TextExtensions.isNull(ad.Command)) && ad.Command != "N";
            return ad.Command == "A" && ad.Command != "N";
        }

        public string CmmdStr()
        {
            return string.Format(TransMsg(41450), CmmdNullStr);
        }

        /// <summary>
        /// SQL form of FukumuCmmd on CMMD with an optional alias; the NotEqOrNull term is added to
        /// either choice.
        /// </summary>
        public string MakeCmmdSQL(bool fukumu, string betumei = "")
        {
            if (TextExtensions.isNotNull(betumei) && !betumei.EndsWith("."))
                betumei += ".";
            if (fukumu)
                return "(" + betumei + "CMMD=" + db.QuoteValue("A") + " or " + db.IsNull(betumei + "CMMD", false) + ") and " + db.NotEqOrNull(betumei + "CMMD", db.QuoteValue("N"));
            return betumei + "CMMD=" + db.QuoteValue("A") + " and " + db.NotEqOrNull(betumei + "CMMD", db.QuoteValue("N"));
        }

        /// <summary>
        /// Integer form for the dialog result: choice 0 means empty commands are included, any
        /// other choice means only "A".
        /// </summary>
        public string MakeCmmdSQL(int fukumu, string betumei = "")
        {
            return MakeCmmdSQL(fukumu == 0, betumei);
        }

        /// <summary>
        /// Asks the user, with one radio group, whether empty commands count, and returns the
        /// matching CMMD condition in wstr; Cancel returns false with wstr empty.
        /// </summary>
        public bool SetCmmdWhere(string btntext, out string wstr)
        {
            wstr = "";
            TResultRc[] results;
            string prompt = string.Format(TransMsg(42102), btntext);
            if (util.InputQuery(btntext, prompt, new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, "", CmmdStr(), 0, TIQType.RBtn, out results, (Icon)null) == DialogButton.Cancel)
                return false;
            wstr = MakeCmmdSQL(results[0].SelectedIndex, "");
            return true;
        }

        /// <summary>
        /// Walks the slip lines of an order and branch and, for each SCM vendor, compares each live
        /// host row with the slip: a different converted volume or delivery date resends the slip
        /// through SlipToHost with the host row's vendor as the old vendor. It then recurses into
        /// each HikiTbl row of the same order and branch, using its iPOrder and iEda.
        /// </summary>
        public void CheckHostSons(string POrder, int PEda)
        {
            SlipTable slipData = new SlipTable();
            if (slipData.GetSQL("select * from " + AppStartup.SlipTbl + " s where " + db.MakePOrderEStr(POrder, PEda, ""), false, null))
            {
                HikiTable hikiData = new HikiTable();
                HostTable hostData = new HostTable();
                do
                {
                    if (db.GetIsSCM(slipData.Vendor, ""))
                    {
                        if (hostData.GetSQL("select RCVOL,RNDATE,VENDOR from " + AppStartup.HostTbl + " where " + db.MakePOrderEKStr(slipData.POrder, slipData.ProcessBranch, slipData.BatchNumber, "") + " and " + RefStateNotInAMotSQL, false, null))
                        {
                            do
                            {
                                if (HostVolKanzan(0, slipData.KeyVolume, slipData.Code, slipData.Bumo) != hostData.ReceivedVolume || slipData.NDate != hostData.RNDate)
                                    SlipToHost(slipData.All, hostData.Vendor, true, "", null, false, null);
                            } while (hostData.Next());
                        }
                    }
                } while (slipData.Next());
                if (hikiData.GetSQL("select * from " + AppStartup.HikiTbl + " where " + db.MakePOrderEStr(POrder, PEda, ""), false, null))
                {
                    do
                    {
                        CheckHostSons(hikiData.iPOrder, hikiData.iEda);
                    } while (hikiData.Next());
                }
            }
        }

        /// <summary>
        /// Starts CheckHostSons for every order and branch linked to Seiban and BEda in the LnkPTbl
        /// table.
        /// </summary>
        public void CheckHost(string Seiban, int BEda)
        {
            PurchaseLinkLedger linkData = new PurchaseLinkLedger();
            if (linkData.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + db.MakeSeibEStr(Seiban, BEda, ""), false, null))
            {
                do
                {
                    CheckHostSons(linkData.POrder, linkData.ProcessBranch);
                } while (linkData.Next());
            }
        }

        /// <summary>
        /// Empties the host and terminal mailboxes by calling ReceiveMail until it reports no
        /// message, twice per side. The CommunicationByFolder check is required: in folder mode
        /// ReceiveMail returns true on every call, so the loops would not end.
        /// </summary>
        public static bool ClearMailServer()
        {
            string receiveFile;
            OrderDataExchange hostExchange = new OrderDataExchange(TMailServerInfo.Host, AppStartup.Network);
            if (hostExchange.mailer.MailSetteiCheck(false) && !hostExchange.settings.CommunicationByFolder)
            {
                while (hostExchange.ReceiveMail(out receiveFile, true))
                    Thread.Sleep(10);
                while (hostExchange.ReceiveMail(out receiveFile, true))
                    Thread.Sleep(10);
            }
            OrderDataExchange trmlExchange = new OrderDataExchange(TMailServerInfo.Trml, AppStartup.Network);
            if (trmlExchange.mailer.MailSetteiCheck(false) && !trmlExchange.settings.CommunicationByFolder)
            {
                while (trmlExchange.ReceiveMail(out receiveFile, true))
                    Thread.Sleep(10);
                while (trmlExchange.ReceiveMail(out receiveFile, true))
                    Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Deletes .csv and .old files from the send, backup and receive folders of both sides and
        /// returns how many were deleted. If any of the six folders is not configured it returns 0
        /// before deleting anything, with a message when ShowMsg is set; the host folders are
        /// checked first.
        /// </summary>
        public static int ClearMailFolder(bool ShowMsg)
        {
            if (TextExtensions.isNull(AppStartup.Network.SendDataFolder_Host) || TextExtensions.isNull(AppStartup.Network.BackUpMailFolder_Host) || TextExtensions.isNull(AppStartup.Network.ReceiveDataFolder_Host))
            {
                if (ShowMsg)
                    AppStartup.Ui.MsgS(AppStartup.Pipeline.SendDataFolder_Host?.ToString() + TransMsg(41281) + AppStartup.Pipeline.BackUpMailFolder_Host?.ToString() + TransMsg(41281) + AppStartup.Pipeline.ReceiveDataFolder_Host?.ToString() + TransMsg(41282), (Icon)null, null);
                return 0;
            }
            if (TextExtensions.isNull(AppStartup.Network.SendDataFolder_Trml) || TextExtensions.isNull(AppStartup.Network.BackUpMailFolder_Trml) || TextExtensions.isNull(AppStartup.Network.ReceiveDataFolder_Trml))
            {
                if (ShowMsg)
                    AppStartup.Ui.MsgS(AppStartup.Pipeline.SendDataFolder_Trml?.ToString() + TransMsg(41281) + AppStartup.Pipeline.BackUpMailFolder_Trml?.ToString() + TransMsg(41281) + AppStartup.Pipeline.ReceiveDataFolder_Trml?.ToString() + TransMsg(41282), (Icon)null, null);
                return 0;
            }
            return 0
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.SendDataFolder_Host, SearchExt)
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.SendDataFolder_Host, "*.old")
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.BackUpMailFolder_Host, SearchExt)
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.BackUpMailFolder_Host, "*.old")
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.ReceiveDataFolder_Host, SearchExt)
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.ReceiveDataFolder_Host, "*.old")
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.SendDataFolder_Trml, SearchExt)
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.SendDataFolder_Trml, "*.old")
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.BackUpMailFolder_Trml, SearchExt)
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.BackUpMailFolder_Trml, "*.old")
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.ReceiveDataFolder_Trml, SearchExt)
                + AppUtilities.DeleteFilesStatic(AppStartup.Network.ReceiveDataFolder_Trml, "*.old");
        }
    }
}

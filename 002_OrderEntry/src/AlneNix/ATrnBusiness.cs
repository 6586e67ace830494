/*
 * Maps an allocation-transaction record onto an editable row of the table named by
 * AppStartup.ATrnTbl, and back again. SetFields copies each record property into the inherited
 * column properties. It also stamps the input date and user, and posts the row when auto-commit is
 * on or a new row is being added. Add, AddSumi, Put and the All setter all go through it. Insert
 * skips the row editor and writes the record straight to the table with one generated INSERT
 * statement. GetAll reads the current or the Org-flagged column values into a new record, which
 * the All and AllOrg properties expose. SetFields, Insert and GetAll each list the columns by
 * hand, so a column added to the table must be added in all three.
 */
namespace AlneNix
{
    using System.Collections.Generic;

    /// <summary>
    /// Row editor bound to the allocation transaction table; tName selects the table and DbControl
    /// carries the connection that Insert runs its statement on.
    /// </summary>
    public class ATrnBusiness : DataRowEditor
    {
        /// <summary>
        /// Uses the base class's default connection and auto-commit setting; like every constructor
        /// here, it assigns tName before SetDefValInTeigi is called.
        /// </summary>
        public ATrnBusiness()
        {
            this.tName = AppStartup.ATrnTbl;
            base.SetDefValInTeigi();
        }

        /// <summary>
        /// Takes an explicit SqlBuilder so that Insert and the base queries run over the caller's
        /// connection.
        /// </summary>
        public ATrnBusiness(SqlBuilder _DBL)
        {
            this.DbControl = _DBL;
            this.tName = AppStartup.ATrnTbl;
            base.SetDefValInTeigi();
        }

        /// <summary>
        /// Passes the auto-commit choice to the base; when it is true, Put posts the row at once
        /// instead of leaving posting to the caller.
        /// </summary>
        public ATrnBusiness(bool _AutoCommit) : base(_AutoCommit)
        {
            this.tName = AppStartup.ATrnTbl;
            base.SetDefValInTeigi();
        }

        /// <summary>
        /// Combines a caller-supplied connection with an explicit auto-commit choice; DbControl is
        /// set before tName and the default-value setup, as in the connection-only constructor.
        /// </summary>
        public ATrnBusiness(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            this.DbControl = _DBL;
            this.tName = AppStartup.ATrnTbl;
            base.SetDefValInTeigi();
        }

        /// <summary>
        /// Copies each record property into the matching column property of the current row, then
        /// stamps the audit columns and optionally posts. Several record names differ from the
        /// properties they feed: PEda goes to ProcessBranch, Bun to Portion, Ema to MovingAverage,
        /// SeibHku to ProductionClass and Kahi to ProvisionalFlag. This method is the one place
        /// that mapping is written down. It returns true whatever Post does.
        /// </summary>
        private bool SetFields(AllocationTransactionRecord record, bool addMode)
        {
            // AddMode is raised before any column is assigned, so the assignments and the Post
            // below run with the editor in add mode; it is lowered again before returning.
            this.AddMode = addMode;
            this.DivisionClass = record.DKubu;
            this.AStatus = record.AStatus;
            this.POrder = record.POrder;
            this.ProcessBranch = record.PEda;
            this.BatchNumber = record.KBan;
            this.Portion = record.Bun;
            this.Code = record.Code;
            this.AccountClass = record.AKubu;
            this.AccountClass2 = record.AKubu2;
            this.UnitPrice = record.Jitu;
            this.FuryouVol = record.FuryouVol;
            this.OriginalUnitPrice = record.Jitu0;
            this.VCode = record.VCode;
            this.Bumo = record.Bumo;
            this.Vendor = record.Vendor;
            this.Hokan = record.Hokan;
            this.Moto = record.Moto;
            this.NextBumo = record.NextBumo;
            this.MovingAverage = record.Ema;
            this.PDate = record.PDate;
            this.DTime = record.DTime;
            this.STime = record.STime;
            this.JCode = record.JCode;
            this.WCode = record.WCode;
            this.Hand = record.Hand;
            this.PickKu = record.PickKu;
            this.SPickKu = record.SPickKu;
            this.ApproveKey = record.ApproveKey;
            this.Approver = record.Approver;
            this.ApproveDate = record.ApproveDate;
            this.DoMultiplicity = record.DoFukusuu;
            this.DoSeiban = record.DoSeiban;
            this.DoRirekiOya = record.DoRirekiOya;
            this.DoRirekiKo = record.DoRirekiKo;
            this.YDate = record.YDate;
            this.DDate = record.DDate;
            this.GDDate = record.GDDate;
            this.IDate = record.IDate;
            this.BDate = record.BDate;
            this.BTime = record.BTime;
            this.FDate = record.FDate;
            this.FTime = record.FTime;
            this.MinasiZaik = record.MinasiZaik;
            this.Haiki = record.Haiki;
            this.ADTime = record.ADTime;
            this.ATime = record.ATime;
            this.VMTime = record.VMTime;
            this.LotName = record.LotName;
            this.Opt = record.Opt;
            this.Revision = record.Rev;
            this.APrice = record.APrice;
            this.HPrice = record.HPrice;
            this.KounyuuGaku = record.KounyuuGaku;
            this.Tax = record.Tax;
            this.Rate = record.Rate;
            this.CRate = record.CRate;
            this.OyaCode = record.OyaCode;
            this.iPOrder = record.iPOrder;
            this.iEda = record.iEda;
            this.iBun = record.iBun;
            this.Kubu = record.Kubu;
            this.GDate = record.GDate;
            this.HID = record.HID;
            this.Seiban = record.Seiban;
            this.BEda = record.BEda;
            this.JobBranch = record.JEda;
            this.ProvisionalFlag = record.Kahi;
            this.ItemKubu = record.ItemKubu;
            this.DisplayRounding = record.DKaku;
            this.Himoku = record.Himoku;
            this.Tani = record.Tani;
            this.MTime = record.MTime;
            this.MPrice = record.MPrice;
            this.MiscAmount = record.MGaku;
            this.HVolume = record.HVol;
            this.ProductionClass = record.SeibHku;
            this.HikiKu = record.HikiKu;
            this.PickVol = record.PickVol;
            this.Need = record.Need;
            this.CCode = record.CCode;
            this.Cust = record.Cust;
            this.RStatus = record.RStatus;
            this.SLevel = record.SLevel;
            this.CDate = record.CDate;
            this.NDate = record.NDate;
            this.HDate = record.HDate;
            this.CaseVolume = record.CVol;
            this.KeyVolume = record.KVol;
            this.Price = record.Price;
            this.UriageGaku = record.UriageGaku;
            this.Nouba = record.Nouba;
            this.JDate = record.JDate;
            this.SalesOffice = record.Eigyou;
            this.Discount = record.Discount;
            this.Note = record.Note;
            this.SysNote = record.SysNote;
            this.EResult = record.EResult;
            this.ZoneId = record.ZID;
            this.AccountId = record.AID;
            this.KBranchNumber = record.KEda;
            this.KeyVolumeOriginal = record.KVol0;
            this.BuyerId = record.BID;
            // InputDate and InputUser are not taken from the record: every save overwrites them
            // with today's input date and the current user ID, whatever the caller put in the
            // record.
            this.InputDate = LL_DBLib.TodayInputDate(false, false);
            this.InputUser = AppGlobals.MyUserID;
            // Non-short-circuit OR of two bools: every add posts, and an update posts only when
            // the editor was built with auto-commit. For example, Put on an editor without
            // auto-commit sets the columns but does not post them.
            if (this.AutoCommit | addMode)
            {
                base.Post(true, false, true);
            }
            // Reset so that a later Put or All assignment on the same editor does not run in add
            // mode.
            this.AddMode = false;
            return true;
        }

        public bool Add(AllocationTransactionRecord rc)
        {
            // An empty column set means no query has filled this editor yet. The always-false
            // condition 1=2 fetches the table's column layout with zero rows, so the table has its
            // columns before SetFields assigns values.
            if (base.Table.Columns.Count == 0)
            {
                base.GetSQL("select * from " + AppStartup.ATrnTbl + " where 1=2", false, null);
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(0x7c2e) + " TATrnData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(0x7c2f), null, null);
            return this.SetFields(rc, true);
        }

        /// <summary>
        /// Loads the column layout if needed, then stores the record with addMode true, which
        /// always posts it regardless of auto-commit.
        /// </summary>
        public bool AddSumi(AllocationTransactionRecord rc)
        {
            if (base.Table.Columns.Count == 0)
            {
                base.GetSQL("select * from " + AppStartup.ATrnTbl + " where 1=2", false, null);
            }
            return this.SetFields(rc, true);
        }

        /// <summary>
        /// Writes the record into the row the editor already holds and loads no column layout, so a
        /// row should be loaded first. Nothing is posted here unless auto-commit is on.
        /// </summary>
        public bool Put(AllocationTransactionRecord rc)
        {
            return this.SetFields(rc, false);
        }

        /// <summary>
        /// Builds and runs one INSERT for the record without the row editor, so AddMode, AutoCommit
        /// and the editor's current row play no part. Returns true when ExeSQLNoCheck reports at
        /// least one row and false otherwise.
        /// </summary>
        public bool Insert(AllocationTransactionRecord rc)
        {
            // FStr and VStr are instance fields, so they are cleared first. Each following pair
            // appends a comma-prefixed column name and its value at the same position in the two
            // lists.
            this.FStr = "";
            this.VStr = "";
            this.FStr = this.FStr + ",DKUBU";
            // Text columns go through DbControl.QuoteValue, while numeric columns below are
            // written unquoted with ToString, so their text follows the current culture's number
            // formatting.
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.DKubu);
            this.FStr = this.FStr + ",ASTATUS";
            this.VStr = this.VStr + "," + rc.AStatus.ToString();
            this.FStr = this.FStr + ",PORDER";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.POrder);
            this.FStr = this.FStr + ",PEDA";
            this.VStr = this.VStr + "," + rc.PEda.ToString();
            this.FStr = this.FStr + ",KBAN";
            this.VStr = this.VStr + "," + rc.KBan.ToString();
            this.FStr = this.FStr + ",BUN";
            this.VStr = this.VStr + "," + rc.Bun.ToString();
            this.FStr = this.FStr + ",CODE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Code);
            this.FStr = this.FStr + ",AKUBU";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.AKubu);
            this.FStr = this.FStr + ",AKUBU2";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.AKubu2);
            this.FStr = this.FStr + ",JITU";
            this.VStr = this.VStr + "," + rc.Jitu.ToString();
            this.FStr = this.FStr + ",FURYOUVOL";
            this.VStr = this.VStr + "," + rc.FuryouVol.ToString();
            this.FStr = this.FStr + ",JITU0";
            this.VStr = this.VStr + "," + rc.Jitu0.ToString();
            this.FStr = this.FStr + ",VCODE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.VCode);
            this.FStr = this.FStr + ",BUMO";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Bumo);
            this.FStr = this.FStr + ",VENDOR";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Vendor);
            this.FStr = this.FStr + ",HOKAN";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Hokan);
            this.FStr = this.FStr + ",MOTO";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Moto);
            this.FStr = this.FStr + ",NEXTBUMO";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.NextBumo);
            this.FStr = this.FStr + ",EMA";
            this.VStr = this.VStr + "," + rc.Ema.ToString();
            this.FStr = this.FStr + ",PDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.PDate);
            this.FStr = this.FStr + ",DTIME";
            this.VStr = this.VStr + "," + rc.DTime.ToString();
            this.FStr = this.FStr + ",STIME";
            this.VStr = this.VStr + "," + rc.STime.ToString();
            this.FStr = this.FStr + ",JCODE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.JCode);
            this.FStr = this.FStr + ",WCODE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.WCode);
            this.FStr = this.FStr + ",HAND";
            this.VStr = this.VStr + "," + rc.Hand.ToString();
            this.FStr = this.FStr + ",PICKKU";
            this.VStr = this.VStr + "," + rc.PickKu.ToString();
            this.FStr = this.FStr + ",SPICKKU";
            this.VStr = this.VStr + "," + rc.SPickKu.ToString();
            this.FStr = this.FStr + ",APPROVEKEY";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.ApproveKey);
            this.FStr = this.FStr + ",APPROVER";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Approver);
            this.FStr = this.FStr + ",APPROVEDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.ApproveDate);
            this.FStr = this.FStr + ",DOFUKUSUU";
            this.VStr = this.VStr + "," + rc.DoFukusuu.ToString();
            this.FStr = this.FStr + ",DOSEIBAN";
            this.VStr = this.VStr + "," + rc.DoSeiban.ToString();
            this.FStr = this.FStr + ",DORIREKIOYA";
            this.VStr = this.VStr + "," + rc.DoRirekiOya.ToString();
            this.FStr = this.FStr + ",DORIREKIKO";
            this.VStr = this.VStr + "," + rc.DoRirekiKo.ToString();
            this.FStr = this.FStr + ",YDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.YDate);
            this.FStr = this.FStr + ",DDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.DDate);
            this.FStr = this.FStr + ",GDDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.GDDate);
            this.FStr = this.FStr + ",IDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.IDate);
            this.FStr = this.FStr + ",BDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.BDate);
            this.FStr = this.FStr + ",BTIME";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.BTime);
            this.FStr = this.FStr + ",FDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.FDate);
            this.FStr = this.FStr + ",FTIME";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.FTime);
            this.FStr = this.FStr + ",MINASIZAIK";
            this.VStr = this.VStr + "," + rc.MinasiZaik.ToString();
            this.FStr = this.FStr + ",HAIKI";
            this.VStr = this.VStr + "," + rc.Haiki.ToString();
            this.FStr = this.FStr + ",ADTIME";
            this.VStr = this.VStr + "," + rc.ADTime.ToString();
            this.FStr = this.FStr + ",ATIME";
            this.VStr = this.VStr + "," + rc.ATime.ToString();
            this.FStr = this.FStr + ",VMTIME";
            this.VStr = this.VStr + "," + rc.VMTime.ToString();
            this.FStr = this.FStr + ",LOTNAME";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.LotName);
            this.FStr = this.FStr + ",OPT";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Opt);
            this.FStr = this.FStr + ",REV";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Rev);
            this.FStr = this.FStr + ",APRICE";
            this.VStr = this.VStr + "," + rc.APrice.ToString();
            this.FStr = this.FStr + ",HPRICE";
            this.VStr = this.VStr + "," + rc.HPrice.ToString();
            this.FStr = this.FStr + ",KOUNYUUGAKU";
            this.VStr = this.VStr + "," + rc.KounyuuGaku.ToString();
            this.FStr = this.FStr + ",TAX";
            this.VStr = this.VStr + "," + rc.Tax.ToString();
            this.FStr = this.FStr + ",RATE";
            this.VStr = this.VStr + "," + rc.Rate.ToString();
            this.FStr = this.FStr + ",CRATE";
            this.VStr = this.VStr + "," + rc.CRate.ToString();
            this.FStr = this.FStr + ",OYACODE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.OyaCode);
            this.FStr = this.FStr + ",IPORDER";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.iPOrder);
            this.FStr = this.FStr + ",IEDA";
            this.VStr = this.VStr + "," + rc.iEda.ToString();
            this.FStr = this.FStr + ",IBUN";
            this.VStr = this.VStr + "," + rc.iBun.ToString();
            this.FStr = this.FStr + ",KUBU";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Kubu);
            this.FStr = this.FStr + ",GDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.GDate);
            this.FStr = this.FStr + ",HID";
            // HID is an integer but is written as a quoted literal built directly from ToString.
            // AID, KEDA, KVOL0, BID and INPUTDATE below follow the same pattern.
            this.VStr = this.VStr + ",'" + rc.HID.ToString() + "'";
            this.FStr = this.FStr + ",SEIBAN";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Seiban);
            this.FStr = this.FStr + ",BEDA";
            this.VStr = this.VStr + "," + rc.BEda.ToString();
            this.FStr = this.FStr + ",JEDA";
            this.VStr = this.VStr + "," + rc.JEda.ToString();
            this.FStr = this.FStr + ",KAHI";
            this.VStr = this.VStr + "," + rc.Kahi.ToString();
            this.FStr = this.FStr + ",ITEMKUBU";
            this.VStr = this.VStr + "," + rc.ItemKubu.ToString();
            this.FStr = this.FStr + ",DKAKU";
            this.VStr = this.VStr + "," + rc.DKaku.ToString();
            this.FStr = this.FStr + ",HIMOKU";
            this.VStr = this.VStr + "," + rc.Himoku.ToString();
            this.FStr = this.FStr + ",TANI";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Tani);
            this.FStr = this.FStr + ",MTIME";
            this.VStr = this.VStr + "," + rc.MTime.ToString();
            this.FStr = this.FStr + ",MPRICE";
            this.VStr = this.VStr + "," + rc.MPrice.ToString();
            this.FStr = this.FStr + ",MGAKU";
            this.VStr = this.VStr + "," + rc.MGaku.ToString();
            this.FStr = this.FStr + ",HVOL";
            this.VStr = this.VStr + "," + rc.HVol.ToString();
            this.FStr = this.FStr + ",SEIBHKU";
            this.VStr = this.VStr + "," + rc.SeibHku.ToString();
            this.FStr = this.FStr + ",HIKIKU";
            this.VStr = this.VStr + "," + rc.HikiKu.ToString();
            this.FStr = this.FStr + ",PICKVOL";
            this.VStr = this.VStr + "," + rc.PickVol.ToString();
            this.FStr = this.FStr + ",NEED";
            this.VStr = this.VStr + "," + rc.Need.ToString();
            this.FStr = this.FStr + ",CCODE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.CCode);
            this.FStr = this.FStr + ",CUST";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Cust);
            this.FStr = this.FStr + ",RSTATUS";
            this.VStr = this.VStr + "," + rc.RStatus.ToString();
            this.FStr = this.FStr + ",SLEVEL";
            this.VStr = this.VStr + "," + rc.SLevel.ToString();
            this.FStr = this.FStr + ",CDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.CDate);
            this.FStr = this.FStr + ",NDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.NDate);
            this.FStr = this.FStr + ",HDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.HDate);
            this.FStr = this.FStr + ",CVOL";
            this.VStr = this.VStr + "," + rc.CVol.ToString();
            this.FStr = this.FStr + ",KVOL";
            this.VStr = this.VStr + "," + rc.KVol.ToString();
            this.FStr = this.FStr + ",PRICE";
            this.VStr = this.VStr + "," + rc.Price.ToString();
            this.FStr = this.FStr + ",URIAGEGAKU";
            this.VStr = this.VStr + "," + rc.UriageGaku.ToString();
            this.FStr = this.FStr + ",NOUBA";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Nouba);
            this.FStr = this.FStr + ",JDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.JDate);
            this.FStr = this.FStr + ",EIGYOU";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Eigyou);
            this.FStr = this.FStr + ",DISCOUNT";
            this.VStr = this.VStr + "," + rc.Discount.ToString();
            this.FStr = this.FStr + ",NOTE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Note);
            this.FStr = this.FStr + ",SYSNOTE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.SysNote);
            this.FStr = this.FStr + ",ERESULT";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.EResult);
            this.FStr = this.FStr + ",AID";
            this.VStr = this.VStr + ",'" + rc.AID.ToString() + "'";
            this.FStr = this.FStr + ",KEDA";
            this.VStr = this.VStr + ",'" + rc.KEda.ToString() + "'";
            this.FStr = this.FStr + ",KVOL0";
            this.VStr = this.VStr + ",'" + rc.KVol0.ToString() + "'";
            this.FStr = this.FStr + ",BID";
            this.VStr = this.VStr + ",'" + rc.BID.ToString() + "'";
            this.FStr = this.FStr + ",INPUTDATE";
            // The stored input date and user come from the current day and the session, not from
            // rc.InputDate or rc.InputUser.
            this.VStr = this.VStr + ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
            this.FStr = this.FStr + ",INPUTUSER";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(AppGlobals.MyUserID);
            // Drops the leading comma left by the first append: ",DKUBU,ASTATUS" becomes
            // "DKUBU,ASTATUS". The value list is trimmed the same way, so names and values stay
            // aligned.
            this.FStr = this.FStr.Remove(0, 1);
            this.VStr = this.VStr.Remove(0, 1);
            // tName here is the value set by the constructor, AppStartup.ATrnTbl; the CR/LF pairs
            // only split the statement text into lines.
            return ((1 <= this.DbControl.ExeSQLNoCheck("insert into " + this.tName + " (" + this.FStr + ")\r\n values \r\n(" + this.VStr + ")")) ? true : false);
        }

        /// <summary>
        /// Reads each column of ad into a new record with the getter that matches its type: GetStr,
        /// GetInt or GetDcm. Org is passed unchanged to every getter; All passes false and AllOrg
        /// passes true. It is static, so it can read any DataRowEditor whose row has these columns,
        /// not only an instance of this class.
        /// </summary>
        public static AllocationTransactionRecord GetAll(DataRowEditor ad, bool Org)
        {
            // Record property names here follow the column names (PEda reads PEDA), unlike the
            // editor properties assigned in SetFields.
            return new AllocationTransactionRecord { 
                DKubu = ad.GetStr("DKUBU", Org), AStatus = ad.GetInt("ASTATUS", Org), POrder = ad.GetStr("PORDER", Org), PEda = ad.GetInt("PEDA", Org), KBan = ad.GetInt("KBAN", Org), Bun = ad.GetInt("BUN", Org), Code = ad.GetStr("CODE", Org), AKubu = ad.GetStr("AKUBU", Org), AKubu2 = ad.GetStr("AKUBU2", Org), Jitu = ad.GetDcm("JITU", Org), FuryouVol = ad.GetDcm("FURYOUVOL", Org), Jitu0 = ad.GetDcm("JITU0", Org), VCode = ad.GetStr("VCODE", Org), Bumo = ad.GetStr("BUMO", Org), 
                Vendor = ad.GetStr("VENDOR", Org), Hokan = ad.GetStr("HOKAN", Org), Moto = ad.GetStr("MOTO", Org), NextBumo = ad.GetStr("NEXTBUMO", Org), Ema = ad.GetInt("EMA", Org), PDate = ad.GetStr("PDATE", Org), DTime = ad.GetDcm("DTIME", Org), STime = ad.GetDcm("STIME", Org), JCode = ad.GetStr("JCODE", Org), WCode = ad.GetStr("WCODE", Org), Hand = ad.GetInt("HAND", Org), PickKu = ad.GetInt("PICKKU", Org), 
                SPickKu = ad.GetInt("SPICKKU", Org), ApproveKey = ad.GetStr("APPROVEKEY", Org), Approver = ad.GetStr("APPROVER", Org), ApproveDate = ad.GetStr("APPROVEDATE", Org), DoFukusuu = ad.GetInt("DOFUKUSUU", Org), DoSeiban = ad.GetInt("DOSEIBAN", Org), DoRirekiOya = ad.GetInt("DORIREKIOYA", Org), DoRirekiKo = ad.GetInt("DORIREKIKO", Org), YDate = ad.GetStr("YDATE", Org), DDate = ad.GetStr("DDATE", Org), GDDate = ad.GetStr("GDDATE", Org), IDate = ad.GetStr("IDATE", Org), 
                BDate = ad.GetStr("BDATE", Org), BTime = ad.GetStr("BTIME", Org), FDate = ad.GetStr("FDATE", Org), FTime = ad.GetStr("FTIME", Org), MinasiZaik = ad.GetDcm("MINASIZAIK", Org), Haiki = ad.GetDcm("HAIKI", Org), ADTime = ad.GetDcm("ADTIME", Org), ATime = ad.GetDcm("ATIME", Org), VMTime = ad.GetDcm("VMTIME", Org), LotName = ad.GetStr("LOTNAME", Org), Opt = ad.GetStr("OPT", Org), Rev = ad.GetStr("REV", Org), APrice = ad.GetDcm("APRICE", Org), HPrice = ad.GetDcm("HPRICE", Org), KounyuuGaku = ad.GetDcm("KOUNYUUGAKU", Org), 
                Tax = ad.GetDcm("TAX", Org), Rate = ad.GetDcm("RATE", Org), CRate = ad.GetDcm("CRATE", Org), OyaCode = ad.GetStr("OYACODE", Org), iPOrder = ad.GetStr("IPORDER", Org), iEda = ad.GetInt("IEDA", Org), iBun = ad.GetInt("IBUN", Org), Kubu = ad.GetStr("KUBU", Org), GDate = ad.GetStr("GDATE", Org), HID = ad.GetInt("HID", Org), Seiban = ad.GetStr("SEIBAN", Org), BEda = ad.GetInt("BEDA", Org), JEda = ad.GetInt("JEDA", Org), Kahi = ad.GetInt("KAHI", Org), ItemKubu = ad.GetInt("ITEMKUBU", Org), DKaku = ad.GetInt("DKAKU", Org), Himoku = ad.GetInt("HIMOKU", Org), Tani = ad.GetStr("TANI", Org), MTime = ad.GetDcm("MTIME", Org), MPrice = ad.GetDcm("MPRICE", Org), 
                MGaku = ad.GetDcm("MGAKU", Org), HVol = ad.GetDcm("HVOL", Org), SeibHku = ad.GetInt("SEIBHKU", Org), HikiKu = ad.GetInt("HIKIKU", Org), PickVol = ad.GetDcm("PICKVOL", Org), Need = ad.GetDcm("NEED", Org), CCode = ad.GetStr("CCODE", Org), Cust = ad.GetStr("CUST", Org), RStatus = ad.GetInt("RSTATUS", Org), SLevel = ad.GetInt("SLEVEL", Org), CDate = ad.GetStr("CDATE", Org), NDate = ad.GetStr("NDATE", Org), HDate = ad.GetStr("HDATE", Org), CVol = ad.GetDcm("CVOL", Org), KVol = ad.GetDcm("KVOL", Org), Price = ad.GetDcm("PRICE", Org), 
                UriageGaku = ad.GetDcm("URIAGEGAKU", Org), Nouba = ad.GetStr("NOUBA", Org), JDate = ad.GetStr("JDATE", Org), Eigyou = ad.GetStr("EIGYOU", Org), Discount = ad.GetDcm("DISCOUNT", Org), Note = ad.GetStr("NOTE", Org), SysNote = ad.GetStr("SYSNOTE", Org), EResult = ad.GetStr("ERESULT", Org), ZID = ad.GetInt("ZID", Org), AID = ad.GetInt("AID", Org), KEda = ad.GetInt("KEDA", Org), KVol0 = ad.GetDcm("KVOL0", Org), BID = ad.GetInt("BID", Org), InputDate = ad.GetDcm("INPUTDATE", Org), InputUser = ad.GetStr("INPUTUSER", Org)
             };
        }
                
        /// <summary>
        /// Reading returns a new record built from the current column values, so editing that
        /// record does not change the row. Writing copies the record in through SetFields and then
        /// posts unconditionally. With auto-commit on, SetFields has already posted once, so the
        /// setter posts a second time.
        /// </summary>
        public AllocationTransactionRecord All
        {
            get
            {
                return GetAll(this, false);
            }
            set
            {
                this.SetFields(value, false);
                base.Post(true, false, true);
            }
        }

        /// <summary>
        /// Same mapping as the All getter, but every column read is made with Org set to true;
        /// there is no setter.
        /// </summary>
        public AllocationTransactionRecord AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }
    }
}

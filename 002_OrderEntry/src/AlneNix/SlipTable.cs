/*
 * Maps a slip record (TSlipRc) to and from the row-editing base class, and runs several queries
 * that load slip rows by seiban or order relations. Add_Excute writes the record into the current
 * row, GetAll reads it back, and MakeInsertStr builds a raw INSERT for either the slip table or
 * the slip log table. Insert executes that statement and then either writes an ATrn entry directly
 * or goes through InsertLogATrn. InsertLogATrn can write both a log-table copy and an ATrn entry,
 * and it infers the change mode when none is given. Every lookup query keeps only slip rows with
 * KBAN=0.
 */
using System;
using System.Collections.Generic;
using AlneNix;
using System.Windows.Forms;


namespace AlneNix {
    /// <summary>
    /// 2013/06/17, V5txx3036→V5txx4000のため、SLIPの構造変更をしたため（オートコミット対応のため、新規画面丁番対応のため、検査資材対応のため）
    /// N資材データやBatchData等に回収して、共通的となるように、関数化した。
    /// </summary>
		public class SlipTable : DataRowEditor {

        /// <summary>
        /// Each constructor sets tName (and DbControl, when one is passed) before SetDefValInTeigi
        /// runs.
        /// </summary>
        public SlipTable() {
            tName = AppStartup.SlipTbl;
            SetDefValInTeigi();
        }
        public SlipTable(SqlBuilder _DBL) {
            DbControl = _DBL;
            tName = AppStartup.SlipTbl;
            SetDefValInTeigi();
        }
        public SlipTable(bool _AutoCommit) :
            base(_AutoCommit) {
            tName = AppStartup.SlipTbl;
            SetDefValInTeigi();
        }
        public SlipTable(SqlBuilder _DBL, bool _AutoCommit) :
            base(_AutoCommit) {
            DbControl = _DBL;
            tName = AppStartup.SlipTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// _AutoCommitがTrueでPost呼び出し（features#6871）
        /// </summary>
        public bool Add(TSlipRc rc) {
            // A query whose condition 1=2 never holds returns the slip table's columns and no
            // rows, so an empty editor has fields to fill.
            if (Table.Columns.Count == 0) {
                this.GetSQL("select * from " + AppStartup.SlipTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) +" TSlipData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Add_Excute(rc, true);
        }

        /// <summary>
        /// Loads the columns the same way as Add, but without Add's messages, then adds and posts
        /// the record.
        /// </summary>
        public bool AddSumi(TSlipRc rc) {
            if (Table.Columns.Count == 0) {
                this.GetSQL("select * from " + AppStartup.SlipTbl + " where 1=2");
            }
            return Add_Excute(rc, true);
        }

        /// <summary>
        /// Several editor properties carry different names from the record fields they take: PEda
        /// goes to ProcessBranch, KBan to BatchNumber, KVol to KeyVolume, TJitu to ActualQuantity,
        /// Ema to MovingAverage, Rev to Revision, TID to TradeId and DoFukusuu to DoMultiplicity. A
        /// new field must be added here, in MakeInsertStr and in GetAll to survive a full round
        /// trip.
        /// </summary>
        private bool Add_Excute(TSlipRc rc, bool AddMode) {
            this.AddMode = AddMode;
            POrder = rc.POrder;
            ProcessBranch = rc.PEda;
            BatchNumber = rc.KBan;
            Code = rc.Code;
            KariVol = rc.KariVol;
            Bumo =  rc.Bumo;
            Vendor = rc.Vendor;
            KeyVolume =  rc.KVol;
            KeyVolumeOriginal =  rc.KVol0;
            WeightVolume = rc.WVol;
            ActualQuantity =  rc.TJitu;
            SikaVol = rc.SikaVol;
            MovingAverage =  rc.Ema;
            PDate =  rc.PDate;
            NDate =  rc.NDate;
            IDate =  rc.IDate;
            DTime =  rc.DTime;
            STime =  rc.STime;
            Tax =  rc.Tax;
            Rate =  rc.Rate;
            CRate =  rc.CRate;
            YDate =  rc.YDate;
            DDate =  rc.DDate;
            FstDDate =  rc.FstDDate;
            PSumi =  rc.PSumi;
            ActualQuantityM =  rc.TJituM;
            JCode =  rc.JCode;
            WCode =  rc.WCode;
            Revision =  rc.Rev;
            Opt =  rc.Opt;
            Seiban =  rc.Seiban;
            BEda =  rc.BEda;
            TradeId =  rc.TID;
            Price =  rc.Price;
            VCode =  rc.VCode;
            Hokan =  rc.Hokan;
            NextBumo =  rc.NextBumo;
            HVolume = rc.HVol;
            Hand = rc.Hand;
            DoMultiplicity = rc.DoFukusuu;
            DoSeiban = rc.DoSeiban;
            LinkSlip = rc.LinkSlip;
            DoRirekiOya = rc.DoRirekiOya;
            DoRirekiKo = rc.DoRirekiKo;
            PickKu =  rc.PickKu;
            KoutHiki =  rc.KoutHiki;
            BDate =  rc.BDate;
            BTime =  rc.BTime;
            Dengon =  rc.Dengon;
            Note =  rc.Note;
            SysNote = rc.SysNote;
            ApproveKey =  rc.ApproveKey;
            Approver =  rc.Approver;
            ApproveDate =  rc.ApproveDate;
            ODate =  rc.ODate;
            Himoku =  rc.Himoku;
            WAtrn =  rc.WAtrn;
            // Input date and user always come from the current day and the logged-in user, so the
            // record's own InputDate and InputUser are overwritten.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // AddMode true (from Add and AddSumi) posts at once. From Put, the row posts only when
            // the editor was built with AutoCommit. AddMode is cleared afterwards either way.
            if (AutoCommit || AddMode) {
                Post(true,false,true);
            }
            this.AddMode = false;
            return true;
        }
        public bool Put(TSlipRc rc) {
            return Add_Excute(rc, false);
        }


        /// <summary>
        /// for Put and insert.the str string is used for Log
        /// </summary>
        public string MakeInsertStr(TSlipRc rc, string Kubu="") {
            // FStr and VStr are instance fields, so each call resets them. They stay filled after
            // the call, and InsertLogATrn relies on this by calling the method without using its
            // return value.
            FStr = "";
            VStr = "";
            // For log rows, MKUBU (with single quotes doubled) and ORGDATE come first in the
            // column list.
            if(TextExtensions.isNotNull(Kubu)){
                FStr += ",MKUBU"; VStr += ",'" + Kubu.Replace("'", "''") + "'";
                FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            // String fields go through DbControl.QuoteValue. Numeric fields are written with
            // ToString, unquoted.
            FStr += ",PORDER"; VStr +="," + DbControl.QuoteValue(rc.POrder);
            FStr += ",PEDA"; VStr +="," + rc.PEda.ToString();
            FStr += ",KBAN"; VStr +="," + rc.KBan.ToString();
            FStr += ",CODE"; VStr +="," + DbControl.QuoteValue(rc.Code);
            FStr += ",KARIVOL"; VStr +="," + rc.KariVol.ToString();
            FStr += ",BUMO"; VStr +="," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",VENDOR"; VStr +="," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",KVOL"; VStr +="," + rc.KVol.ToString();
            FStr += ",KVOL0"; VStr +="," + rc.KVol0.ToString();
            FStr += ",WVOL"; VStr +="," + rc.WVol.ToString();
            FStr += ",TJITU"; VStr +="," + rc.TJitu.ToString();
            FStr += ",EMA"; VStr +="," + rc.Ema.ToString();
            FStr += ",PDATE"; VStr +="," + DbControl.QuoteValue(rc.PDate);
            FStr += ",NDATE"; VStr +="," + DbControl.QuoteValue(rc.NDate);
            FStr += ",IDATE"; VStr +="," + DbControl.QuoteValue(rc.IDate);
            FStr += ",DTIME"; VStr +="," + rc.DTime.ToString();
            FStr += ",STIME"; VStr +="," + rc.STime.ToString();
            FStr += ",TAX"; VStr +="," + rc.Tax.ToString();
            FStr += ",RATE"; VStr +="," + rc.Rate.ToString();
            FStr += ",CRATE"; VStr +="," + rc.CRate.ToString();
            FStr += ",YDATE"; VStr +="," + DbControl.QuoteValue(rc.YDate);
            FStr += ",DDATE"; VStr +="," + DbControl.QuoteValue(rc.DDate);
            FStr += ",FSTDDATE"; VStr +="," + DbControl.QuoteValue(rc.FstDDate);
            FStr += ",PSUMI"; VStr +="," + DbControl.QuoteValue(rc.PSumi);
            FStr += ",TJITUM"; VStr +="," + rc.TJituM.ToString();
            FStr += ",SIKAVOL"; VStr +="," + rc.SikaVol.ToString();
            FStr += ",JCODE"; VStr +="," + DbControl.QuoteValue(rc.JCode);
            FStr += ",WCODE"; VStr +="," + DbControl.QuoteValue(rc.WCode);
            FStr += ",REV"; VStr +="," + DbControl.QuoteValue(rc.Rev);
            FStr += ",OPT"; VStr +="," + DbControl.QuoteValue(rc.Opt);
            FStr += ",SEIBAN"; VStr +="," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA"; VStr +="," + rc.BEda.ToString();
            FStr += ",TID"; VStr +="," + rc.TID.ToString();
            FStr += ",PRICE"; VStr +="," + rc.Price.ToString();
            FStr += ",VCODE"; VStr +="," + DbControl.QuoteValue(rc.VCode);
            FStr += ",HOKAN"; VStr +="," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",NEXTBUMO"; VStr +="," + DbControl.QuoteValue(rc.NextBumo);
            FStr += ",HVOL"; VStr +="," + rc.HVol.ToString();
            FStr += ",HAND"; VStr +="," + rc.Hand.ToString();
            FStr += ",DOFUKUSUU"; VStr +="," + rc.DoFukusuu.ToString();
            FStr += ",DOSEIBAN"; VStr +="," + rc.DoSeiban.ToString();
            FStr += ",LINKSLIP"; VStr +="," + rc.LinkSlip.ToString();
            FStr += ",DORIREKIOYA"; VStr +="," + rc.DoRirekiOya.ToString();
            FStr += ",DORIREKIKO"; VStr +="," + rc.DoRirekiKo.ToString();
            FStr += ",PICKKU"; VStr +="," + rc.PickKu.ToString();
            FStr += ",KOUTHIKI"; VStr +="," + rc.KoutHiki.ToString();
            FStr += ",BDATE"; VStr +="," + DbControl.QuoteValue(rc.BDate);
            FStr += ",BTIME"; VStr +="," + DbControl.QuoteValue(rc.BTime);
            FStr += ",DENGON"; VStr +="," + DbControl.QuoteValue(rc.Dengon);
            FStr += ",NOTE"; VStr +="," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr +="," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",APPROVEKEY"; VStr +="," + DbControl.QuoteValue(rc.ApproveKey);
            FStr += ",APPROVER"; VStr +="," + DbControl.QuoteValue(rc.Approver);
            FStr += ",APPROVEDATE"; VStr +="," + DbControl.QuoteValue(rc.ApproveDate);
            FStr += ",ODATE"; VStr +="," + DbControl.QuoteValue(rc.ODate);
            FStr += ",HIMOKU"; VStr +="," + rc.Himoku.ToString();
            FStr += ",WATRN"; VStr +="," + rc.WAtrn.ToString();
            // INPUTDATE and INPUTUSER come from the current day and user, not from rc.
            FStr += ",INPUTDATE"; VStr +=",'" + LL_DBLib.TodayInputDate(false) + "'";
            FStr += ",INPUTUSER"; VStr +="," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Runs while FStr and VStr still carry their leading comma, before the first character
            // of each is removed.
            UserFldInsertStrLogTbl(TextExtensions.isNotNull(Kubu), rc);
            FStr = FStr.Remove(0,1);
            VStr = VStr.Remove(0,1);
            // A non-empty Kubu sends the row to LSlpTbl. Otherwise it goes to the table named by
            // tName.
            if(TextExtensions.isNotNull(Kubu)){
                return "insert into " + AppStartup.LSlpTbl + " (" + FStr + ")\r\n"
                    + " values \r\n"
                    + "(" + VStr + ")";
            }else{
                return "insert into " + tName + " (" + FStr + ")\r\n"
                    + " values \r\n"
                    + "(" + VStr + ")";
            }
        }

        /// <summary>
        /// Puts rc into a separate empty SlipTable row and builds the user-field list from it,
        /// once, when the list is empty. UserFldInsertStr then runs against that row.
        /// </summary>
        private void UserFldInsertStrLogTbl(bool IsLog, TSlipRc rc) {
            SlipTable m = new SlipTable();
            m.GetNoData();
            m.AddRow(true);
            m.Put(rc);
            if (UserfldList.Count == 0) {
                this.MakeUserFldList(m);
            }
            UserFldInsertStr(IsLog, m);
        }

        /// <summary>
        /// IsLogTbl turns Kubu into a mode string, so the statement targets the log table.
        /// DoWriteAtrn with DoWriteLog goes through InsertLogATrn. DoWriteAtrn alone writes an ATrn
        /// entry keyed by KBAN. InsertLogATrn calls back with DoWriteAtrn false and IsLogTbl true,
        /// so the calls do not loop. The method returns true when at least one row was affected.
        /// </summary>
        public bool Insert(TSlipRc rc,TDMode Kubu=TDMode.New,bool DoWriteAtrn=true,bool DoWriteLog=false,bool IsLogTbl=false) {
            string S="";
            if(IsLogTbl){
                S = MakeDModeStr(Kubu);
            }
            int iRet = DbControl.ExeSQLNoCheck(MakeInsertStr(rc,S));
            if (DoWriteAtrn) {
                if (DoWriteLog) {
                    InsertLogATrn(rc, rc, Kubu);
                } else {
                    WriteATrn(AppStartup.SlipTbl, Kubu, null, false, new Dictionary<string, string>() { { "KBAN", rc.KBan.ToString() } });
                }
            }
            return (1 <= iRet);
        }



        /// <summary>
        /// AllDataをTSlipRcとして吸い出す
        /// </summary>
        public static TSlipRc GetAll(DataRowEditor ad,bool Org,bool DoExistChk=true) {
            // Columns checked with FieldExist are optional. When one is absent, the returned
            // record keeps its TSlipRc default, and a message is shown only when DoExistChk is
            // true. Columns without a check are read directly.
            TSlipRc Ret;//default
            Ret = new TSlipRc();
            Ret.POrder=ad.GetStr("PORDER", Org);
            Ret.PEda=ad.GetInt("PEDA", Org);
            Ret.KBan=ad.GetInt("KBAN", Org);
            Ret.Code=ad.GetStr("CODE", Org);
            if(ad.FieldExist("KARIVOL")){
                Ret.KariVol = ad.GetDcm("KARIVOL", Org);
            }else if(DoExistChk){
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(KARIVOL) ga false ni narimasita");
            }
            Ret.Bumo=ad.GetStr("BUMO", Org);
            Ret.Vendor=ad.GetStr("VENDOR", Org);
            Ret.KVol=ad.GetDcm("KVOL", Org);
            if(ad.FieldExist("KVOL0")){
                Ret.KVol0 = ad.GetDcm("KVOL0", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(KVOL0) ga false ni narimasita");
            }
            if (ad.FieldExist("WVOL")) {
                Ret.WVol = ad.GetDcm("WVOL", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(WVOL0) ga false ni narimasita");
            }
            if (ad.FieldExist("TJITU")) {
                Ret.TJitu = ad.GetDcm("TJITU", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(TJITU) ga false ni narimasita");
            }
            if (ad.FieldExist("SIKAVOL")) {

                Ret.SikaVol = ad.GetDcm("SIKAVOL", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(SIKAVOL) ga false ni narimasita");
            }
            Ret.Ema=ad.GetInt("EMA", Org);
            Ret.PDate=ad.GetStr("PDATE", Org);
            Ret.NDate=ad.GetStr("NDATE", Org);
            Ret.IDate=ad.GetStr("IDATE", Org);
            Ret.DTime=ad.GetDcm("DTIME", Org);
            Ret.STime=ad.GetDcm("STIME", Org);
            Ret.Tax=ad.GetDcm("TAX", Org);
            Ret.Rate=ad.GetDcm("RATE", Org);
            Ret.CRate=ad.GetDcm("CRATE", Org);
            Ret.YDate=ad.GetStr("YDATE", Org);
            Ret.DDate=ad.GetStr("DDATE", Org);
            if(ad.FieldExist("FstDDATE")){
                Ret.FstDDate = ad.GetStr("FstDDATE", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(FstDDATE) ga false ni narimasita");
            }
            if (ad.FieldExist("PSUMI")) {
                Ret.PSumi = ad.GetStr("PSUMI", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(PSUMI) ga false ni narimasita");
            }
            if (ad.FieldExist("TJITUM")) {
                Ret.TJituM = ad.GetDcm("TJITUM", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(TJITUM) ga false ni narimasita");
            }
            Ret.JCode=ad.GetStr("JCODE", Org);
            Ret.WCode=ad.GetStr("WCODE", Org);
            Ret.Rev=ad.GetStr("REV", Org);
            Ret.Opt=ad.GetStr("OPT", Org);
            Ret.Seiban=ad.GetStr("SEIBAN", Org);
            Ret.BEda=ad.GetInt("BEDA", Org);
            if (ad.FieldExist("TID")) {
                Ret.TID = ad.GetInt("TID", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(TID) ga false ni narimasita");
            }
            Ret.Price=ad.GetDcm("PRICE", Org);
            Ret.VCode=ad.GetStr("VCODE", Org);
            Ret.Hokan=ad.GetStr("HOKAN", Org);
            Ret.NextBumo = ad.GetStr("NEXTBUMO", Org);
            Ret.HVol=ad.GetDcm("HVOL", Org);
            Ret.Hand=ad.GetInt("HAND", Org);
            Ret.DoFukusuu=ad.GetInt("DOFUKUSUU", Org);
            Ret.DoSeiban=ad.GetInt("DOSEIBAN", Org);
            Ret.LinkSlip=ad.GetInt("LINKSLIP", Org);
            Ret.DoRirekiOya=ad.GetInt("DORIREKIOYA", Org);
            Ret.DoRirekiKo=ad.GetInt("DORIREKIKO", Org);
            Ret.PickKu=ad.GetInt("PICKKU", Org);
            if (ad.FieldExist("KOUTHIKI")) {
                Ret.KoutHiki = ad.GetInt("KOUTHIKI", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(KOUTHIKI) ga false ni narimasita");
            }
            Ret.BDate=ad.GetStr("BDATE", Org);
            Ret.BTime=ad.GetStr("BTIME", Org);
            if (ad.FieldExist("DENGON")) {
                Ret.Dengon = ad.GetStr("DENGON", Org);
            } else if (DoExistChk) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(DENGON) ga false ni narimasita");
            }
            Ret.Note=ad.GetStr("NOTE", Org);
            Ret.SysNote=ad.GetStr("SYSNOTE", Org);
            Ret.ApproveKey=ad.GetStr("APPROVEKEY", Org);
            Ret.Approver=ad.GetStr("APPROVER", Org);
            Ret.ApproveDate=ad.GetStr("APPROVEDATE", Org);
            Ret.ODate=ad.GetStr("ODATE", Org);
            Ret.Himoku=ad.GetInt("HIMOKU", Org);
            // WATRN is optional and is skipped with no message, even when DoExistChk is true.
            if (ad.FieldExist("WATRN")) {
                Ret.WAtrn = ad.GetInt("WATRN", Org);
            }
            Ret.InputDate=ad.GetDcm("INPUTDATE", Org);
            Ret.InputUser=ad.GetStr("INPUTUSER", Org);
            return Ret;
        }
        /// <summary>
        /// The getter reads current values. The setter writes the record and then posts, whatever
        /// the AutoCommit setting is.
        /// </summary>
        public TSlipRc All {
            get {return GetAll(this, false); }
            set{
                Add_Excute(value, false);
                Post(true,false,true);//AutoCommitに変更し、_AutoCommitがTrueでPost呼び出し（features#6871）を踏襲
            }
        }
        public TSlipRc AllOrg {
            get { return GetAll(this, true); }
        }

        /// <summary>
        /// 存在しないフィールドについてはスキップし、元のデータ構造体で補う
        /// </summary>
        public TSlipRc AllExist {
            // Same read as All, but optional columns that are absent are skipped silently.
            get { return GetAll(this, false,false); }
        }

        /// <summary>
        /// Search from order control table 20150501
        /// </summary>
        public bool GetSeibSeib(string dSeib, int? dBEda = null, string str = "s.*") {
            // The str argument is placed into the query as the select list. For example, dSeib X
            // with dBEda 2 adds "and p.BEDA=2". With a null dBEda, there is no BEDA filter, so
            // every branch of that seiban is matched. Slip rows must also agree with the link row
            // on SEIBAN and BEDA.
            string dBEda_Str = "";
            if (dBEda != null) {
                int dBEda_Val = (int)dBEda;
                dBEda_Str = " and p.BEDA=" + dBEda_Val.ToString();
            }

            return this.GetSQL("select " + str + " from " + AppStartup.SlipTbl + " s, " + AppStartup.LnkPTbl + " p"
                + " where s.PORDER=p.PORDER and s.PEDA=p.PEDA"
                + " and p.SEIBAN=" + LL_DBLib.MojiIns(dSeib)
                + dBEda_Str
                + " and s.KBAN=0"
                + " and s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA"//20130810 added p.BEDA=s.BEDA
                );
        }

        /// <summary>
        /// Change Seiban with x-kumi
        /// </summary>
        public bool GetSeibAllSeib(string dSeib, int? dBEda = null, string str = "s.*") {
            // A null dBEda becomes an empty string for MakeWithKuSeib. The text MakeWithKuSeib
            // returns is placed directly before the select. The select reads koip, koed, SEIBAN
            // and BEDA from a relation named saiki, so whatever that text defines under that name
            // must provide these columns.
            string dBedaStr = "";
            if (dBEda != null) {
                dBedaStr = ((int)dBEda).ToString();
            }

            string Sql = LL_DBLib.MakeWithKuSeib(dSeib, dBedaStr, true);
            return this.GetSQL(Sql + "select " + str + " from " +
                AppStartup.SlipTbl + " s," + "saiki" + "  where s.PORDER=saiki.koip and s.PEDA=saiki.koed and s.KBAN=0"
                + " and s.SEIBAN=saiki.SEIBAN and s.BEDA=saiki.BEDA"

                );


        }


        /// <summary>
        /// Parent Seiban
        /// </summary>
        public bool GetSeibSOrder(string dSOrder, int? dSEda = null, string str = "s.*") {
            // Finds LnkSTbl rows for the given SORDER (and SEDA, when it is given), reaches
            // LnkPTbl rows with the same SEIBAN and BEDA, and returns the slips with those PORDER
            // and PEDA values.
            string dSEda_Str = "";
            if (dSEda != null) {
                int dSEda_Val = (int)dSEda;
                dSEda_Str = " and n.SEDA=" + dSEda_Val.ToString();
            }

            return this.GetSQL("select " + str + " from " + AppStartup.SlipTbl + " s, "
                + AppStartup.LnkPTbl + " p, " + AppStartup.LnkSTbl + " n"
                + " where s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0"
                + " and n.SORDER=" + LL_DBLib.MojiIns(dSOrder)
                + dSEda_Str
                + " and p.SEIBAN=n.SEIBAN and p.BEDA=n.BEDA"
                );
        }

        /// <summary>
        /// Child Seiban
        /// </summary>
        public bool GetSeibAllSOrder(string dSOrder, int? dSEda = null, string str = "s.*") {
            // A null dSEda becomes an empty string for MakeWithKuSOrder. Slips are matched to
            // saiki only on koip and koed, with no seiban condition.
            string dSEda_Str = "";
            if (dSEda != null) {
                dSEda_Str = ((int)dSEda).ToString();
            }

            string Sql = LL_DBLib.MakeWithKuSOrder(dSOrder, dSEda_Str);
            return this.GetSQL(Sql + "select " + str + " from " +
                AppStartup.SlipTbl + " s," + "saiki" + "  where s.PORDER=saiki.koip and s.PEDA=saiki.koed and s.KBAN=0");
        }

        /// <summary>
        /// Parent Child
        /// </summary>
        public bool GetSeibPOrder(string dPOrder, int dPEda, string str = "s.*") {
            // Follows HikiTbl downward: the given order is h.PORDER and h.PEDA, and the returned
            // slips are the ones at h.IPORDER and h.IEDA.
            return this.GetSQL("select " + str + " from " + AppStartup.SlipTbl + " s,"
                + AppStartup.HikiTbl + " h"
                + " where h.PORDER=" + LL_DBLib.MojiIns(dPOrder)
                + " and h.PEDA=" + dPEda.ToString()
                + " and s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.KBAN=0");
        }

        /// <summary>
        /// Search Child Seiban
        /// </summary>
        public bool GetSeibAllPOrder(string dPOrder, int dPEda, string str = "s.*") {
            // The MakeWithKuPOrder text is placed before the select. Slips are joined to saiki on
            // koip and koed.
            string Sql = LL_DBLib.MakeWithKuPOrder(dPOrder, dPEda);
            return this.GetSQL(Sql + "select " + str + " from " +
                AppStartup.SlipTbl + " s," + "saiki" + "  where s.PORDER=saiki.koip and s.PEDA=saiki.koed" +
                "  and s.KBAN=0");
        }

        /// <summary>
        /// Child Parent
        /// </summary>
        public bool GetSeibOyaPOrder(string dPOrder, int dPEda, string str = "s.*") {
            // The reverse of GetSeibPOrder: the given order is matched as h.IPORDER and h.IEDA,
            // and the returned slips are the ones at h.PORDER and h.PEDA.
            return this.GetSQL("select " + str + " from " + AppStartup.SlipTbl + " s,"
                + AppStartup.HikiTbl + " h"
                + " where h.IPORDER=" + LL_DBLib.MojiIns(dPOrder)
                + " and h.IEDA=" + dPEda.ToString()
                + " and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0");
        }


        /// <summary>
        /// Clears the seiban and BEDA on the current row only; nothing is posted.
        /// </summary>
        public void ClearSeib() {
            Seiban = "";
            BEda = 0;
        }

        /// <summary>
        /// Runs in two independent stages. The log-table stage uses mode exactly as passed, so the
        /// default err writes nothing there. Mode is inferred only afterwards, for the ATrn stage.
        /// The return value reflects the log stage alone and stays true when that stage is skipped.
        /// </summary>
        public bool InsertLogATrn(TSlipRc orgrc,TSlipRc newrc,TDMode mode = TDMode.err, bool InDelAct=false) {
            bool Ret = true;

            if (AppStartup.Network.DoLogWriteSlip == 1) {
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New })) {//new item only, Write Slip LogTbl
                    Ret = Insert(newrc, mode,false,false,true);
                } else if (TextExtensions.In(mode, new object[] { TDMode.Del })) {
                    Ret = Insert(orgrc, mode,false,false,true);
                }
            }

            if (AppStartup.Network.WriteSlip) {
                // An err mode is inferred from the data. An empty orgrc.POrder gives New.
                // Otherwise a zero newrc.KVol gives Del, and any other case gives Modi. For
                // example, orgrc.POrder P1 with newrc.KVol 0 becomes Del.
                if (mode == TDMode.err) {
                    if (TextExtensions.isNull(orgrc.POrder)) {
                        mode = TDMode.New;
                    } else if (newrc.KVol == decimal.Zero) {
                        mode = TDMode.Del;
                    } else {
                        mode = TDMode.Modi;
                    }
                }
                // A Modi inside a delete action (InDelAct) skips the ATrn entry.
                if (InDelAct && mode== TDMode.Modi) {
                    //Nothing to do
                } else {
                    // Del and VerUp describe the old state, so orgrc is loaded with a mode string.
                    // Every other mode loads newrc with an empty one. The KBAN key passed to
                    // WriteATrn comes from the same record.
                    if (TextExtensions.In(mode, new object[] { TDMode.Del, TDMode.VerUp })) {
                        MakeInsertStr(orgrc, MakeDModeStr(mode));
                        WriteATrn(AppStartup.SlipTbl, mode, null, false, new Dictionary<string, string>() { { "KBAN", orgrc.KBan.ToString() } });
                    } else {
                        MakeInsertStr(newrc, "");
                        WriteATrn(AppStartup.SlipTbl, mode, null, false, new Dictionary<string, string>() { { "KBAN", newrc.KBan.ToString() } });
                    }
                }
            }
            return Ret;
        }
    }
}

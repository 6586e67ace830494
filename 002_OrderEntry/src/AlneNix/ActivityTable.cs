/*
 * Maps TAActRc records to and from rows of the table named by AppStartup.AActTbl, on top of the
 * DataRowEditor base. Every constructor sets tName and then calls SetDefValInTeigi; some also set
 * DbControl or pass an auto-commit flag to the base. Records come in through Add, AddSumi, Put or
 * the All setter, and all of them go through ApplyRecord. ApplyRecord copies each field onto the
 * inherited row properties and then decides whether to Post. Insert skips the row properties and
 * writes a row straight to the database with a built insert statement. GetAll reads the current
 * row back, either current or original values, and SetOrgData undoes edits on every column not
 * excluded.
 */
using System.Data;

namespace AlneNix {
    /// <summary>
    /// Relies on inherited members (Table, CurrentIndex, tName, DbControl, AutoCommit, AddMode,
    /// FStr, VStr, GetSQL and Post) and adds no fields of its own, so all state lives in the base.
    /// </summary>
    public class ActivityTable : DataRowEditor {


        /// <summary>
        /// 攬ħż御琶癘碍℃础ⅰ
        /// </summary>
        public ActivityTable() {
            // tName is assigned before SetDefValInTeigi runs, and every constructor keeps that
            // order.
            tName = AppStartup.AActTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// 攬ħż瓣迄、綦猀邏曇窟ż夭＝
        /// </summary>
        /// <param name="_DBL">
        /// C+FTBce 癘U
        /// </param>
        public ActivityTable(SqlBuilder _DBL) {
            // The supplied SqlBuilder becomes DbControl, which Insert later uses both to quote
            // character values and to run the statement.
            DbControl = _DBL;
            tName = AppStartup.AActTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// 攬ħż御琶癘碍℃础ⅰ
        /// </summary>
        /// <param name="_AutoCommit">
        /// Sql 癏腐鳍だ簧だ
        /// </param>
        public ActivityTable(bool _AutoCommit)
            : base(_AutoCommit) {
            // The flag goes to the base constructor; ApplyRecord reads AutoCommit to decide
            // whether a non-add apply posts on its own.
            tName = AppStartup.AActTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// 攬ħż瓣迄、綦猀邏曇窟ż夭＝
        /// </summary>
        /// <param name="_DBL">
        /// C+FTBce 癘U
        /// </param>
        /// <param name="_AutoCommit">
        /// Sql 癏腐鳍だ簧だ
        /// </param>
        public ActivityTable(SqlBuilder _DBL, bool _AutoCommit)
            : base(_AutoCommit) {
            // Combines both variants: DbControl is set from the argument, and the flag is handled
            // by the base as in the bool-only constructor.
            DbControl = _DBL;
            tName = AppStartup.AActTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// ExFld 
        /// </summary>
        public void SetOrgData(params string[] ExFld) {
            // Walks every column of Table and copies the DataRowVersion.Original value over the
            // current value in the row at CurrentIndex, unless the column's Caption is listed in
            // ExFld. Example: with columns A, B and C and ExFld holding "B", A and C go back to
            // their original values while B keeps its edit. With no arguments every column is
            // reverted.
            DataColumn clmN;
            foreach (DataColumn clm in Table.Columns) {
                clmN = clm;
                // Columns are matched by Caption, and the same Caption is then used as the column
                // key. ADO.NET sets Caption to the column name unless it is changed, so a column
                // with a changed caption would not be found this way.
                if (TextExtensions.NotIn(clmN.Caption, ExFld)) {
                    // CurrentIndex must point at an existing row, and that row must have an
                    // Original version. ADO.NET throws for a row that was added and not yet
                    // accepted, because such a row has none.
                    Table.Rows[CurrentIndex][clmN.Caption] = Table.Rows[CurrentIndex][clmN.Caption, DataRowVersion.Original];
                }
            }
        }

        /// <summary>
        /// 圊莘睚膣辞綦猀
        /// </summary>
        /// <param name="rc">
        /// 圊莘睚膣辞綦猀
        /// </param>
        /// <returns>
        /// True 声痲
        /// </returns>
        /// <remarks>
        /// 莘辞緗蜂 Table 窟 read 蛉。
        /// </remarks>
        public bool Add(TAActRc rc) {
            // When Table has no columns yet, this loads only the schema. The query's where clause
            // is never true, so it returns the table's columns and no rows. The check keeps the
            // query from running again once the columns exist.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.AActTbl + " where 1=2");

            // Here Add differs from AddSumi: it first calls AppStartup.Err.ExitEmg with translated
            // message 31790 plus " TAActData", and then AppStartup.Ui.MsgS with translated message
            // 31791. After that both methods do the same thing.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TAActData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));

            // Add mode is passed as true, so ApplyRecord posts whatever AutoCommit holds, and the
            // method returns ApplyRecord's result.
            return this.ApplyRecord(rc, true);
        }
        /// <summary>
        /// s贋惨誉押斉
        /// </summary>
        public bool AddSumi(TAActRc rc) {
            // The same schema-only load as in Add, so the row properties have columns to write to.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.AActTbl + " where 1=2");

            // Applies in add mode, which always posts, and skips the two message calls that Add
            // makes.
            return this.ApplyRecord(rc, true);
        }

        /// <summary>
        /// 奴綦猀預漣珽熗
        /// </summary>
        /// <param name="rc">
        /// 圊莘睚膣辞綦猀
        /// </param>
        /// <returns>
        /// True 声痲
        /// </returns>

        public bool Put(TAActRc rc) {
            // Applies without add mode, so ApplyRecord posts only when AutoCommit is set.
            // Otherwise the values stay on the row properties until a later Post, for example
            // through the All setter.
            return this.ApplyRecord(rc, false);
        }



        /// <summary>
        /// 圊莘睚膣辞綦猀
        /// </summary>
        /// <param name="rc">
        /// 圊莘睚膣辞綦猀
        /// </param>
        /// <returns>
        /// True 声痲
        /// </returns>
        /// <remarks>
        /// 碎〝緗蜂だだ螳漣珽熗。
        /// </remarks>
        public bool Insert(TAActRc rc) {
            // Both buffers start empty on each call. Every column below appends ",NAME" to FStr
            // and ",value" to VStr in the same step, so the nth name always lines up with the nth
            // value. The method works on the database directly and never touches Table or calls
            // Post.
            FStr = "";
            VStr = "";
            // ========[DKUBU,' '][dkubu,C,2]
            FStr += ",DKUBU";
            // Character columns are passed through DbControl.QuoteValue before they go into VStr.
            // Numeric columns such as the next one are appended by plain string conversion and are
            // not quoted.
            VStr += "," + DbControl.QuoteValue(rc.DKubu);
            // ========[ASTATUS,0][astatus,N,11.0]
            FStr += ",ASTATUS";
            VStr += "," + rc.AStatus;
            // ========[PORDER,' '][porder,C,14]
            FStr += ",PORDER";
            VStr += "," + DbControl.QuoteValue(rc.POrder);
            // ========[PEDA,0][peda,N,11.0]
            FStr += ",PEDA";
            VStr += "," + rc.PEda;
            // ========[KBAN,0][kban,N,11.0]
            FStr += ",KBAN";
            VStr += "," + rc.KBan;
            // ========[BUN,0][bun,N,11.0]
            FStr += ",BUN";
            VStr += "," + rc.Bun;
            // ========[CODE,' '][code,C,14]
            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            // ========[AKUBU,' '][akubu,C,3]
            FStr += ",AKUBU";
            VStr += "," + DbControl.QuoteValue(rc.AKubu);
            // ========[AKUBU2,' '][akubu2,C,3]
            FStr += ",AKUBU2";
            VStr += "," + DbControl.QuoteValue(rc.AKubu2);
            // ========[JITU,0][jitu,N,18.4]
            FStr += ",JITU";
            VStr += "," + rc.Jitu;
            // ========[FURYOUVOL,0][furyouvol,N,18.4]
            FStr += ",FURYOUVOL";
            VStr += "," + rc.FuryouVol;
            // ========[JITU0,0][jitu0,N,18.4]
            FStr += ",JITU0";
            VStr += "," + rc.Jitu0;
            // ========[VCODE,' '][vcode,C,10]
            FStr += ",VCODE";
            VStr += "," + DbControl.QuoteValue(rc.VCode);
            // ========[BUMO,' '][bumo,C,7]
            FStr += ",BUMO";
            VStr += "," + DbControl.QuoteValue(rc.Bumo);
            // ========[VENDOR,' '][vendor,C,10]
            FStr += ",VENDOR";
            VStr += "," + DbControl.QuoteValue(rc.Vendor);
            // ========[HOKAN,' '][hokan,C,7]
            FStr += ",HOKAN";
            VStr += "," + DbControl.QuoteValue(rc.Hokan);
            // ========[MOTO,' '][moto,C,7]
            FStr += ",MOTO";
            VStr += "," + DbControl.QuoteValue(rc.Moto);
            // ========[NEXTBUMO,' '][nextbumo,C,7]
            FStr += ",NEXTBUMO";
            VStr += "," + DbControl.QuoteValue(rc.NextBumo);
            // ========[EMA,0][ema,N,11.0]
            FStr += ",EMA";
            VStr += "," + rc.Ema;
            // ========[PDATE,' '][pdate,C,8]
            FStr += ",PDATE";
            VStr += "," + DbControl.QuoteValue(rc.PDate);
            // ========[DTIME,0][dtime,N,18.4]
            FStr += ",DTIME";
            VStr += "," + rc.DTime;
            // ========[STIME,0][stime,N,18.4]
            FStr += ",STIME";
            VStr += "," + rc.STime;
            // ========[JCODE,' '][jcode,C,14]
            FStr += ",JCODE";
            VStr += "," + DbControl.QuoteValue(rc.JCode);
            // ========[WCODE,' '][wcode,C,24]
            FStr += ",WCODE";
            VStr += "," + DbControl.QuoteValue(rc.WCode);
            // ========[HAND,0][hand,N,11.0]
            FStr += ",HAND";
            VStr += "," + rc.Hand;
            // ========[PICKKU,0][pickku,N,11.0]
            FStr += ",PICKKU";
            VStr += "," + rc.PickKu;
            // ========[SPICKKU,0][spickku,N,11.0]
            FStr += ",SPICKKU";
            VStr += "," + rc.SPickKu;
            // ========[APPROVEKEY,' '][approvekey,C,1]
            FStr += ",APPROVEKEY";
            VStr += "," + DbControl.QuoteValue(rc.ApproveKey);
            // ========[APPROVER,' '][approver,C,14]
            FStr += ",APPROVER";
            VStr += "," + DbControl.QuoteValue(rc.Approver);
            // ========[APPROVEDATE,' '][approvedate,C,8]
            FStr += ",APPROVEDATE";
            VStr += "," + DbControl.QuoteValue(rc.ApproveDate);
            // ========[DOFUKUSUU,0][dofukusuu,N,11.0]
            FStr += ",DOFUKUSUU";
            VStr += "," + rc.DoFukusuu;
            // ========[DOSEIBAN,0][doseiban,N,11.0]
            FStr += ",DOSEIBAN";
            VStr += "," + rc.DoSeiban;
            // ========[DORIREKIOYA,0][dorirekioya,N,11.0]
            FStr += ",DORIREKIOYA";
            VStr += "," + rc.DoRirekiOya;
            // ========[DORIREKIKO,0][dorirekiko,N,11.0]
            FStr += ",DORIREKIKO";
            VStr += "," + rc.DoRirekiKo;
            // ========[YDATE,' '][ydate,C,8]
            FStr += ",YDATE";
            VStr += "," + DbControl.QuoteValue(rc.YDate);
            // ========[DDATE,' '][ddate,C,8]
            FStr += ",DDATE";
            VStr += "," + DbControl.QuoteValue(rc.DDate);
            // ========[GDDATE,' '][gddate,C,8]
            FStr += ",GDDATE";
            VStr += "," + DbControl.QuoteValue(rc.GDDate);
            // ========[IDATE,' '][idate,C,8]
            FStr += ",IDATE";
            VStr += "," + DbControl.QuoteValue(rc.IDate);
            // ========[BDATE,' '][bdate,C,8]
            FStr += ",BDATE";
            VStr += "," + DbControl.QuoteValue(rc.BDate);
            // ========[BTIME,' '][btime,C,6]
            FStr += ",BTIME";
            VStr += "," + DbControl.QuoteValue(rc.BTime);
            // ========[FDATE,' '][fdate,C,8]
            FStr += ",FDATE";
            VStr += "," + DbControl.QuoteValue(rc.FDate);
            // ========[FTIME,' '][ftime,C,6]
            FStr += ",FTIME";
            VStr += "," + DbControl.QuoteValue(rc.FTime);
            // ========[MINASIZAIK,0][minasizaik,N,18.4]
            FStr += ",MINASIZAIK";
            VStr += "," + rc.MinasiZaik;
            // ========[HAIKI,0][haiki,N,18.4]
            FStr += ",HAIKI";
            VStr += "," + rc.Haiki;
            // ========[ADTIME,0][adtime,N,18.4]
            FStr += ",ADTIME";
            VStr += "," + rc.ADTime;
            // ========[ATIME,0][atime,N,18.4]
            FStr += ",ATIME";
            VStr += "," + rc.ATime;
            // ========[VMTIME,0][vmtime,N,18.4]
            FStr += ",VMTIME";
            VStr += "," + rc.VMTime;
            // ========[LOTNAME,' '][lotname,C,13]
            FStr += ",LOTNAME";
            VStr += "," + DbControl.QuoteValue(rc.LotName);
            // ========[OPT,' '][opt,C,50]
            FStr += ",OPT";
            VStr += "," + DbControl.QuoteValue(rc.Opt);
            // ========[REV,' '][rev,C,13]
            FStr += ",REV";
            VStr += "," + DbControl.QuoteValue(rc.Rev);
            // ========[APRICE,0][aprice,N,18.4]
            FStr += ",APRICE";
            VStr += "," + rc.APrice;
            // ========[HPRICE,0][hprice,N,18.4]
            FStr += ",HPRICE";
            VStr += "," + rc.HPrice;
            // ========[KOUNYUUGAKU,0][kounyuugaku,N,18.4]
            FStr += ",KOUNYUUGAKU";
            VStr += "," + rc.KounyuuGaku;
            // ========[TAX,0][tax,N,11.0]
            FStr += ",TAX";
            VStr += "," + rc.Tax;
            // ========[RATE,0][rate,N,18.4]
            FStr += ",RATE";
            VStr += "," + rc.Rate;
            // ========[CRATE,0][crate,N,18.4]
            FStr += ",CRATE";
            VStr += "," + rc.CRate;
            // ========[OYACODE,' '][oyacode,C,14]
            FStr += ",OYACODE";
            VStr += "," + DbControl.QuoteValue(rc.OyaCode);
            // ========[IPORDER,' '][iporder,C,14]
            FStr += ",IPORDER";
            VStr += "," + DbControl.QuoteValue(rc.iPOrder);
            // ========[IEDA,0][ieda,N,11.0]
            FStr += ",IEDA";
            VStr += "," + rc.iEda;
            // ========[IBUN,0][ibun,N,11.0]
            FStr += ",IBUN";
            VStr += "," + rc.iBun;
            // ========[KUBU,' '][kubu,C,7]
            FStr += ",KUBU";
            VStr += "," + DbControl.QuoteValue(rc.Kubu);
            // ========[GDATE,' '][gdate,C,8]
            FStr += ",GDATE";
            VStr += "," + DbControl.QuoteValue(rc.GDate);
            // ========[HID,0][hid,N,11.0]
            FStr += ",HID";
            // Unlike the other numeric columns, HID's value is wrapped in literal single quotes.
            // AID, KEDA, KVOL0 and BID below are handled the same way.
            VStr += ",'" + rc.HID + "'";
            // ========[SEIBAN,' '][seiban,C,12]
            FStr += ",SEIBAN";
            VStr += "," + DbControl.QuoteValue(rc.Seiban);
            // ========[BEDA,0][beda,N,11.0]
            FStr += ",BEDA";
            VStr += "," + rc.BEda;
            // ========[JEDA,0][jeda,N,11.0]
            FStr += ",JEDA";
            VStr += "," + rc.JEda;
            // ========[KAHI,0][kahi,N,11.0]
            FStr += ",KAHI";
            VStr += "," + rc.Kahi;
            // ========[ITEMKUBU,0][itemkubu,N,11.0]
            FStr += ",ITEMKUBU";
            VStr += "," + rc.ItemKubu;
            // ========[DKAKU,0][dkaku,N,11.0]
            FStr += ",DKAKU";
            VStr += "," + rc.DKaku;
            // ========[HIMOKU,0][himoku,N,11.0]
            FStr += ",HIMOKU";
            VStr += "," + rc.Himoku;
            // ========[TANI,' '][tani,C,2]
            FStr += ",TANI";
            VStr += "," + DbControl.QuoteValue(rc.Tani);
            // ========[MTIME,0][mtime,N,18.4]
            FStr += ",MTIME";
            VStr += "," + rc.MTime;
            // ========[MPRICE,0][mprice,N,18.4]
            FStr += ",MPRICE";
            VStr += "," + rc.MPrice;
            // ========[MGAKU,0][mgaku,N,18.4]
            FStr += ",MGAKU";
            VStr += "," + rc.MGaku;
            // ========[HVOL,0][hvol,N,18.4]
            FStr += ",HVOL";
            VStr += "," + rc.HVol;
            // ========[SEIBHKU,0][seibhku,N,11.0]
            FStr += ",SEIBHKU";
            VStr += "," + rc.SeibHku;
            // ========[HIKIKU,0][hikiku,N,11.0]
            FStr += ",HIKIKU";
            VStr += "," + rc.HikiKu;
            // ========[PICKVOL,0][pickvol,N,18.4]
            FStr += ",PICKVOL";
            VStr += "," + rc.PickVol;
            // ========[NEED,0][need,N,18.4]
            FStr += ",NEED";
            VStr += "," + rc.Need;
            // ========[CCODE,' '][ccode,C,14]
            FStr += ",CCODE";
            VStr += "," + DbControl.QuoteValue(rc.CCode);
            // ========[CUST,' '][cust,C,10]
            FStr += ",CUST";
            VStr += "," + DbControl.QuoteValue(rc.Cust);
            // ========[RSTATUS,0][rstatus,N,11.0]
            FStr += ",RSTATUS";
            VStr += "," + rc.RStatus;
            // ========[SLEVEL,0][slevel,N,11.0]
            FStr += ",SLEVEL";
            VStr += "," + rc.SLevel;
            // ========[CDATE,' '][cdate,C,8]
            FStr += ",CDATE";
            VStr += "," + DbControl.QuoteValue(rc.CDate);
            // ========[NDATE,' '][ndate,C,8]
            FStr += ",NDATE";
            VStr += "," + DbControl.QuoteValue(rc.NDate);
            // ========[HDATE,' '][hdate,C,8]
            FStr += ",HDATE";
            VStr += "," + DbControl.QuoteValue(rc.HDate);
            // ========[CVOL,0][cvol,N,18.4]
            FStr += ",CVOL";
            VStr += "," + rc.CVol;
            // ========[KVOL,0][kvol,N,18.4]
            FStr += ",KVOL";
            VStr += "," + rc.KVol;
            // ========[PRICE,0][price,N,18.4]
            FStr += ",PRICE";
            VStr += "," + rc.Price;
            // ========[URIAGEGAKU,0][uriagegaku,N,18.4]
            FStr += ",URIAGEGAKU";
            VStr += "," + rc.UriageGaku;
            // ========[NOUBA,' '][nouba,C,7]
            FStr += ",NOUBA";
            VStr += "," + DbControl.QuoteValue(rc.Nouba);
            // ========[JDATE,' '][jdate,C,8]
            FStr += ",JDATE";
            VStr += "," + DbControl.QuoteValue(rc.JDate);
            // ========[EIGYOU,' '][eigyou,C,8]
            FStr += ",EIGYOU";
            VStr += "," + DbControl.QuoteValue(rc.Eigyou);
            // ========[DISCOUNT,0][discount,N,18.4]
            FStr += ",DISCOUNT";
            VStr += "," + rc.Discount;
            // ========[NOTE,' '][note,C,100]
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            // ========[SYSNOTE,' '][sysnote,C,254]
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // ========[ERESULT,' '][eresult,C,1]
            FStr += ",ERESULT";
            VStr += "," + DbControl.QuoteValue(rc.EResult);
            // ========[AID,0][aid,N,11.0]
            FStr += ",AID";
            VStr += ",'" + rc.AID + "'";
            // ========[KEDA,0][keda,N,11.0]
            FStr += ",KEDA";
            VStr += ",'" + rc.KEda + "'";
            // ========[KVOL0,0][kvol0,N,18.4]
            FStr += ",KVOL0";
            VStr += ",'" + rc.KVol0 + "'";
            // ========[BID,0][bid,N,11.0]
            FStr += ",BID";
            VStr += ",'" + rc.BID + "'";
            // ========[INPUTDATE,0][inputdate,N,11.0]
            FStr += ",INPUTDATE";
            // INPUTDATE is taken from LL_DBLib.TodayInputDate() at the moment of insert, and any
            // input date carried by rc is ignored.
            VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
            // ========[INPUTUSER,' '][inputuser,C,15]
            FStr += ",INPUTUSER";
            // INPUTUSER always comes from AppGlobals.MyUserID rather than from rc, which stamps
            // the row with the current user.
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // Drops the single leading comma from each buffer, so ",DKUBU,ASTATUS" becomes
            // "DKUBU,ASTATUS". If anything other than a comma were prefixed first, the wrong
            // character would be cut.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // Builds "insert into <tName> (<FStr>)" followed by "values (<VStr>)", split over
            // lines with CRLF. It returns true when ExeSQLNoCheck gives 1 or more, and false for 0
            // or any negative result.
            return 1 <= DbControl.ExeSQLNoCheck(
            "insert into " + tName + " (" + FStr + ")\r\n" +
            " values \r\n(" + VStr + ")"
            );
        }

        /// <summary>
        /// Builds a new TAActRc from the current row of any DataRowEditor. Org picks which values
        /// are read: false reads current values, true reads original values. Character columns use
        /// GetStr, most numeric columns declared with width 11.0 use GetInt, and width 18.4 columns
        /// use GetDcm. TAX and INPUTDATE are read with GetDcm even though they are declared as
        /// 11.0.
        /// </summary>
        public static TAActRc GetAll(DataRowEditor ad, bool Org) {
            // The list also reads ZID, INPUTDATE and INPUTUSER. Together with the other fields,
            // this lets ApplyRecord or Insert take the result back as a complete record.
            var rt = new TAActRc {
                DKubu = ad.GetStr("DKUBU", Org),
                AStatus = ad.GetInt("ASTATUS", Org),
                POrder = ad.GetStr("PORDER", Org),
                PEda = ad.GetInt("PEDA", Org),
                KBan = ad.GetInt("KBAN", Org),
                Bun = ad.GetInt("BUN", Org),
                Code = ad.GetStr("CODE", Org),
                AKubu = ad.GetStr("AKUBU", Org),
                AKubu2 = ad.GetStr("AKUBU2", Org),
                Jitu = ad.GetDcm("JITU", Org),
                FuryouVol = ad.GetDcm("FURYOUVOL", Org),
                Jitu0 = ad.GetDcm("JITU0", Org),
                VCode = ad.GetStr("VCODE", Org),
                Bumo = ad.GetStr("BUMO", Org),
                Vendor = ad.GetStr("VENDOR", Org),
                Hokan = ad.GetStr("HOKAN", Org),
                Moto = ad.GetStr("MOTO", Org),
                NextBumo = ad.GetStr("NEXTBUMO", Org),
                Ema = ad.GetInt("EMA", Org),
                PDate = ad.GetStr("PDATE", Org),
                DTime = ad.GetDcm("DTIME", Org),
                STime = ad.GetDcm("STIME", Org),
                JCode = ad.GetStr("JCODE", Org),
                WCode = ad.GetStr("WCODE", Org),
                Hand = ad.GetInt("HAND", Org),
                PickKu = ad.GetInt("PICKKU", Org),
                SPickKu = ad.GetInt("SPICKKU", Org),
                ApproveKey = ad.GetStr("APPROVEKEY", Org),
                Approver = ad.GetStr("APPROVER", Org),
                ApproveDate = ad.GetStr("APPROVEDATE", Org),
                DoFukusuu = ad.GetInt("DOFUKUSUU", Org),
                DoSeiban = ad.GetInt("DOSEIBAN", Org),
                DoRirekiOya = ad.GetInt("DORIREKIOYA", Org),
                DoRirekiKo = ad.GetInt("DORIREKIKO", Org),
                YDate = ad.GetStr("YDATE", Org),
                DDate = ad.GetStr("DDATE", Org),
                GDDate = ad.GetStr("GDDATE", Org),
                IDate = ad.GetStr("IDATE", Org),
                BDate = ad.GetStr("BDATE", Org),
                BTime = ad.GetStr("BTIME", Org),
                FDate = ad.GetStr("FDATE", Org),
                FTime = ad.GetStr("FTIME", Org),
                MinasiZaik = ad.GetDcm("MINASIZAIK", Org),
                Haiki = ad.GetDcm("HAIKI", Org),
                ADTime = ad.GetDcm("ADTIME", Org),
                ATime = ad.GetDcm("ATIME", Org),
                VMTime = ad.GetDcm("VMTIME", Org),
                LotName = ad.GetStr("LOTNAME", Org),
                Opt = ad.GetStr("OPT", Org),
                Rev = ad.GetStr("REV", Org),
                APrice = ad.GetDcm("APRICE", Org),
                HPrice = ad.GetDcm("HPRICE", Org),
                KounyuuGaku = ad.GetDcm("KOUNYUUGAKU", Org),
                Tax = ad.GetDcm("TAX", Org),
                Rate = ad.GetDcm("RATE", Org),
                CRate = ad.GetDcm("CRATE", Org),
                OyaCode = ad.GetStr("OYACODE", Org),
                iPOrder = ad.GetStr("IPORDER", Org),
                iEda = ad.GetInt("IEDA", Org),
                iBun = ad.GetInt("IBUN", Org),
                Kubu = ad.GetStr("KUBU", Org),
                GDate = ad.GetStr("GDATE", Org),
                HID = ad.GetInt("HID", Org),
                Seiban = ad.GetStr("SEIBAN", Org),
                BEda = ad.GetInt("BEDA", Org),
                JEda = ad.GetInt("JEDA", Org),
                Kahi = ad.GetInt("KAHI", Org),
                ItemKubu = ad.GetInt("ITEMKUBU", Org),
                DKaku = ad.GetInt("DKAKU", Org),
                Himoku = ad.GetInt("HIMOKU", Org),
                Tani = ad.GetStr("TANI", Org),
                MTime = ad.GetDcm("MTIME", Org),
                MPrice = ad.GetDcm("MPRICE", Org),
                MGaku = ad.GetDcm("MGAKU", Org),
                HVol = ad.GetDcm("HVOL", Org),
                SeibHku = ad.GetInt("SEIBHKU", Org),
                HikiKu = ad.GetInt("HIKIKU", Org),
                PickVol = ad.GetDcm("PICKVOL", Org),
                Need = ad.GetDcm("NEED", Org),
                CCode = ad.GetStr("CCODE", Org),
                Cust = ad.GetStr("CUST", Org),
                RStatus = ad.GetInt("RSTATUS", Org),
                SLevel = ad.GetInt("SLEVEL", Org),
                CDate = ad.GetStr("CDATE", Org),
                NDate = ad.GetStr("NDATE", Org),
                HDate = ad.GetStr("HDATE", Org),
                CVol = ad.GetDcm("CVOL", Org),
                KVol = ad.GetDcm("KVOL", Org),
                Price = ad.GetDcm("PRICE", Org),
                UriageGaku = ad.GetDcm("URIAGEGAKU", Org),
                Nouba = ad.GetStr("NOUBA", Org),
                JDate = ad.GetStr("JDATE", Org),
                Eigyou = ad.GetStr("EIGYOU", Org),
                Discount = ad.GetDcm("DISCOUNT", Org),
                Note = ad.GetStr("NOTE", Org),
                SysNote = ad.GetStr("SYSNOTE", Org),
                EResult = ad.GetStr("ERESULT", Org),
                ZID = ad.GetInt("ZID", Org),
                AID = ad.GetInt("AID", Org),
                KEda = ad.GetInt("KEDA", Org),
                KVol0 = ad.GetDcm("KVOL0", Org),
                BID = ad.GetInt("BID", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org),
            };

            // Nothing is cached, so each call builds a fresh object from the row as it stands at
            // that moment.
            return rt;
        }

        /// <summary>
        /// Holds the shared path for Add, AddSumi, Put and the All setter. It copies every record
        /// field onto the matching inherited property, stamps the input date and user, posts when
        /// that is allowed, and then clears add mode. It always returns true, so its callers report
        /// no failure through the return value.
        /// </summary>
        bool ApplyRecord(TAActRc record, bool addMode) {
            // AddMode is raised before any property is assigned and lowered only after the
            // optional Post. It is therefore true for the whole copy-and-post sequence of an add.
            AddMode = addMode;

            // Set义 some value.
            DivisionClass = record.DKubu;
            // Many target properties do not share the record field's name: PEda goes to
            // ProcessBranch, KBan to BatchNumber, Jitu to UnitPrice, Jitu0 to OriginalUnitPrice,
            // Kahi to ProvisionalFlag, and so on. To change a mapping, follow this list and not
            // the names.
            AStatus = record.AStatus;
            POrder = record.POrder;
            ProcessBranch = record.PEda;
            BatchNumber = record.KBan;
            Portion = record.Bun;
            Code = record.Code;
            AccountClass = record.AKubu;
            AccountClass2 = record.AKubu2;
            UnitPrice = record.Jitu;
            FuryouVol = record.FuryouVol;
            OriginalUnitPrice = record.Jitu0;
            VCode = record.VCode;
            Bumo = record.Bumo;
            Vendor = record.Vendor;
            Hokan = record.Hokan;
            Moto = record.Moto;
            NextBumo = record.NextBumo;
            MovingAverage = record.Ema;
            PDate = record.PDate;
            DTime = record.DTime;
            STime = record.STime;
            JCode = record.JCode;
            WCode = record.WCode;
            Hand = record.Hand;
            PickKu = record.PickKu;
            SPickKu = record.SPickKu;
            ApproveKey = record.ApproveKey;
            Approver = record.Approver;
            ApproveDate = record.ApproveDate;
            DoMultiplicity = record.DoFukusuu;
            DoSeiban = record.DoSeiban;
            DoRirekiOya = record.DoRirekiOya;
            DoRirekiKo = record.DoRirekiKo;
            YDate = record.YDate;
            DDate = record.DDate;
            GDDate = record.GDDate;
            IDate = record.IDate;
            BDate = record.BDate;
            BTime = record.BTime;
            FDate = record.FDate;
            FTime = record.FTime;
            MinasiZaik = record.MinasiZaik;
            Haiki = record.Haiki;
            ADTime = record.ADTime;
            ATime = record.ATime;
            VMTime = record.VMTime;
            LotName = record.LotName;
            Opt = record.Opt;
            Revision = record.Rev;
            APrice = record.APrice;
            HPrice = record.HPrice;
            KounyuuGaku = record.KounyuuGaku;
            Tax = record.Tax;
            Rate = record.Rate;
            CRate = record.CRate;
            OyaCode = record.OyaCode;
            iPOrder = record.iPOrder;
            iEda = record.iEda;
            iBun = record.iBun;
            Kubu = record.Kubu;
            GDate = record.GDate;
            HID = record.HID;
            Seiban = record.Seiban;
            BEda = record.BEda;
            JobBranch = record.JEda;
            ProvisionalFlag = record.Kahi;
            ItemKubu = record.ItemKubu;
            DisplayRounding = record.DKaku;
            Himoku = record.Himoku;
            Tani = record.Tani;
            MTime = record.MTime;
            MPrice = record.MPrice;
            MiscAmount = record.MGaku;
            HVolume = record.HVol;
            ProductionClass = record.SeibHku;
            HikiKu = record.HikiKu;
            PickVol = record.PickVol;
            Need = record.Need;
            CCode = record.CCode;
            Cust = record.Cust;
            RStatus = record.RStatus;
            SLevel = record.SLevel;
            CDate = record.CDate;
            NDate = record.NDate;
            HDate = record.HDate;
            CaseVolume = record.CVol;
            KeyVolume = record.KVol;
            Price = record.Price;
            UriageGaku = record.UriageGaku;
            Nouba = record.Nouba;
            JDate = record.JDate;
            SalesOffice = record.Eigyou;
            Discount = record.Discount;
            Note = record.Note;
            SysNote = record.SysNote;
            EResult = record.EResult;
            ZoneId = record.ZID;
            AccountId = record.AID;
            KBranchNumber = record.KEda;
            KeyVolumeOriginal = record.KVol0;
            BuyerId = record.BID;
            // The record's own InputDate and InputUser are never used. They are replaced by
            // LL_DBLib.TodayInputDate() and AppGlobals.MyUserID, the same sources that Insert
            // uses.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // Put data to table.
            if (AutoCommit | addMode) Post();
            // Clearing AddMode here means property writes made after this call are not treated as
            // part of an add.
            AddMode = false;

            // Every path that reaches the end returns true, whatever Post did, so the caller
            // cannot tell a failed save from this value.
            return true;
        }

        /// <summary>
        /// 碎碕目癜甯窒緗蜂 set 全綦猀。
        /// </summary>
        /// <remarks>
        /// 綦猀ダЭ棉莘楸妗釭窶┏げ
        /// </remarks>
        public TAActRc All {
            // Reads the current, possibly edited, values of the row at the current position.
            get {
                return GetAll(this, false);
            }
            // Applies the value without add mode and then calls Post unconditionally. When
            // AutoCommit is set, Post therefore runs twice: once inside ApplyRecord and once here.
            set {
                this.ApplyRecord(value, false);
                Post();
            }
        }

        /// <summary>
        /// Reads the original values through GetAll with Org set to true. As in SetOrgData, the row
        /// must have an Original version for this to work.
        /// </summary>
        public TAActRc AllOrg {
            get {
                return GetAll(this, true);
            }
        }
    }
}

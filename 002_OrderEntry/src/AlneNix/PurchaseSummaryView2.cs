/*
 * Describes a summary view of purchase orders and their actual records. setFieldAll sets the
 * caption, type and checks for each output column. The constructor names the view and marks it as
 * an aggregate view, and ViewSelect builds the SQL that returns the rows. The SQL joins two
 * branches with UNION ALL. One branch gives one row per order slip line with its actual records
 * summed ('S'); the other gives rows from the HikiTbl/HActTbl pair ('H'). The slip branch keeps
 * rows whose DOSEIBAN is not 0, per Database.NotEqOrNull, and the other keeps rows where DOSEIBAN
 * is 0 on either side.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;      //Bitmap
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// Aggregate view class; each public FieldDef below describes one column of the view, but some
    /// SQL columns such as SLIPSGAKU, SACTAGAKU, HID and JCODE have no FieldDef here.
    /// </summary>
    public class PurchaseSummaryView2 : SelectView
    {
        /// <summary>
        /// Every caption comes from MessageTranslator by message number, except Mark's literal
        /// "MK". Only Seiban and BEda are key fields. Only Seiban, BEda, PEda and KBan are NullNG
        /// for both the required and not-null flags; every other field accepts null.
        /// </summary>
        public override void setFieldAll()
        {
            // Runs first, so any field the base also sets ends up with the values given below.
            base.setFieldAll();

            // One-character string for the MK column, which the view fills with 'S' on slip rows
            // and 'H' on rows of the second branch.
            Mark.SetField("MK", TFieldKind.UnKind, TFieldType.String, 1 ,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon);
            // Length comes from IdSource.SeibanLen, so it follows the system-wide setting rather
            // than a fixed number.
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField);
            // Integer key paired with Seiban, defaulting to 0.
            BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField);
            // Takes its base definition from FieldMaster.FloatVol. The view fills it with the sum
            // of a.FURYOUVOL when that sum is above 0, else 0, and always 0 on H rows.
            FuryouVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32094), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1060));
            // tpChkCode marks this as a code column; its length follows IdSource.CodeLen.
            Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon);
            // Copies its definition from the item table's Himoku field; on H rows the value comes
            // from i.HIMOKU or, failing that, i2.HIMOKU.
            Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null,null,"");
            // Based on the slip's KVol definition and tagged tpZaik, like TJitu.
            KVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(6163), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "",null,"");
            // Unlike the other FloatVol-based fields it passes an explicit FloatVol kind, Decimal
            // type, a true flag and ImeMode.Off; H rows always return null for it.
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15177), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836));
            TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "");
            // Jitu and ActualVolumeAlt share the same base field and the same trailing message
            // 32087. In the view, JITU sums actual JITU with AKUBU 'G' rows counted as 0.
            Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3283), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087));
            ActualVolumeAlt.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(34661), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087));
            // Copies the order number definition from the actuals table (SAct).
            POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,null,null,"");
            PEda.SetField(MessageTranslator.TransMsg(12881), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon);
            // Integer third part of the order key used in the slip-to-actuals join; H rows return
            // null for KBAN.
            KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon);
            // Length comes from BumoLen because the vendor code is joined to the section table's
            // BUMO column.
            Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            VendorName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon);
            // Nine-character date strings. The view replaces a null PDATE with nine 9s and a null
            // NDATE with nine 0s, and H rows always carry those two constants.
            PDate.SetField(MessageTranslator.TransMsg(3231), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            NDate.SetField(MessageTranslator.TransMsg(19266), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            Rev.SetField(MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon);
            // Slip unit price; like the other tpFTank fields its width follows IdSource.NumKeta.
            Price.SetField(MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            // The view computes it as DTIME + STIME*KVOL: a fixed time plus a per-unit time times
            // the quantity.
            VmSTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(14115));
            SKakouhi.SetField(MessageTranslator.TransMsg(3022), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            // Slip total per unit, including processing cost; the STANK expression in ViewSelect
            // shows the formula.
            STank.SetField(MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            // The check expression is built from Rate.Name, giving "<name> >= 0". The view returns
            // the average actual rate, or the slip rate when a line has no actuals.
            Rate.SetFieldFromField(Teigi.Sect.Rate, MessageTranslator.TransMsg(1182), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Rate.Name + ">=0", "", TFieldTp.tpRate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950));
            CRate.SetFieldFromField(Teigi.Slip.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "");
            // Weighted-average actual price, described under ViewSelect.
            APrice.SetField(MessageTranslator.TransMsg(33720), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            // Sum of actual purchase amounts; 0 when a slip line has no actuals.
            KounyuuGaku.SetField(MessageTranslator.TransMsg(3272), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(37537));
            VmTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(14115));
            // Sum of VMTIME*RATE over actuals; it mirrors SKakouhi on the actual side.
            AKakouhi.SetField(MessageTranslator.TransMsg(34663), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            ATank.SetField(MessageTranslator.TransMsg(3157), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            // SHPrice and AHPrice are always 0 on slip rows and filled only by the H branch.
            SHPrice.SetField(MessageTranslator.TransMsg(34664), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            AHPrice.SetField(MessageTranslator.TransMsg(34665), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank);
            // The check restricts values to 0, 1, 2 and 4, and the choice list holds exactly those
            // four values, each with two translated texts, so 3 is neither offered nor accepted.
            DoSeiban.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoSeiban.Name + " in (0,1,2,4)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31813)), new ChoiceItem(1, MessageTranslator.TransMsg(31814), MessageTranslator.TransMsg(31815)), new ChoiceItem(2, MessageTranslator.TransMsg(31816), MessageTranslator.TransMsg(31817)), new ChoiceItem(4, MessageTranslator.TransMsg(31820), MessageTranslator.TransMsg(31821)) }, ImeMode.NoControl);
        }

        /// <summary>
        /// Adds nothing of its own and only forwards to the base Init.
        /// </summary>
        public override void Init()
        {
            base.Init();
        }

        //フィールド名
        public FieldDef Mark = new FieldDef();              //手配区分
        /// <summary>
        /// Slip SEIBAN; together with BEda it is one of the two key fields set in setFieldAll.
        /// </summary>
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef FuryouVol = new FieldDef();
        public FieldDef Code = new FieldDef();             //コード
        public FieldDef Name = new FieldDef();             //品名
        public FieldDef Himoku = new FieldDef();           //費目
        /// <summary>
        /// Order number; on H rows it is taken from h.PORDER, falling back to ha.PORDER.
        /// </summary>
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef HVol = new FieldDef();
        public FieldDef TJitu = new FieldDef();
        public FieldDef Jitu = new FieldDef();
        /// <summary>
        /// Shares its settings with Jitu; it has no separate column name in this class.
        /// </summary>
        public FieldDef ActualVolumeAlt = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef VendorName = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef NDate = new FieldDef();
        public FieldDef Rev = new FieldDef();
        public FieldDef Price = new FieldDef();             //見積価格
        public FieldDef VmSTime = new FieldDef();
        public FieldDef SKakouhi = new FieldDef();
        public FieldDef STank = new FieldDef();
        public FieldDef Rate = new FieldDef();
        public FieldDef CRate = new FieldDef();
        public FieldDef APrice = new FieldDef();             //実績単価
        public FieldDef KounyuuGaku = new FieldDef();
        public FieldDef VmTime = new FieldDef();
        public FieldDef AKakouhi = new FieldDef();
        public FieldDef ATank = new FieldDef();
        public FieldDef SHPrice = new FieldDef();
        public FieldDef AHPrice = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();

        /// <summary>
        /// Passes the SqlBuilder to the base and sets the metadata that identifies this view.
        /// </summary>
        public PurchaseSummaryView2(SqlBuilder dbLib)
            : base(dbLib)
        {
            // Name under which this view appears in the table metadata.
            TableName = "VGNKB";
            TableCaption = MessageTranslator.TransMsg(33723);    //注文進行状況権限別
            // Marks this as an aggregate view kind rather than a plain table.
            TableKind = TTableKind.ViewShuukei;
        }


        #region ビュー定義
        /// <summary>
        /// UNION ALL matches columns by position and takes names from the first branch. Both
        /// branches therefore list the same 38 columns in the same order, and a column added to one
        /// branch must be added at the same place in the other. Each numeric column opens with
        /// cast( and Database.DecimalTypeSuffix supplies the rest of the cast for the chosen
        /// IdSource precision.
        /// </summary>
        public override string ViewSelect
        {
            // The first branch left-joins each slip line s to its actuals a on PORDER, PEDA and
            // KBAN, and groups by every slip column. The AKUBU set filter sits in the ON clause,
            // so a slip line without matching actuals still yields a row; its a-side sums are null
            // and the case expressions turn them into 0. Actuals with AKUBU 'G' stay joined but
            // count as 0 in JITU, JITU0 and the divisors of APRICE and ATANK.
            get
            {
                // A negative CRATE stands for a reciprocal rate, so -4 becomes 1/4 = 0.25 while
                // 150 stays 150. In SLIPSGAKU, PRICE 10, CRATE 1, KVOL 5, DTIME 2, STIME 1 and
                // RATE 3 give 10*1*5 + (2+1*5)*3 = 71. STANK uses the same terms without the
                // currency factor and divides by KVOL: (50+21)/5 = 14.2, or 0 when KVOL is 0.
                string strCRateS = "(case when s.CRATE<0 then 1/(-s.CRATE) else s.CRATE end)";
                // Same normalization for each actual row, used in SACTAGAKU =
                // sum(KOUNYUUGAKU*rate) + sum(VMTIME*RATE). That expression has no null-to-zero
                // case, so a slip line with no actuals gets null there. APRICE weights APRICE by
                // JITU0, so 2 at 100 and 3 at 50 give 350/5 = 70. ATANK divides KOUNYUUGAKU plus
                // VMTIME*RATE by the same JITU0 total, and both give 0 when that total is null or
                // 0.
                string strCRateA = "(case when a.CRATE<0 then 1/(-a.CRATE) else a.CRATE end)";

                // The second branch full-outer-joins h to ha on PORDER, PEDA, CODE and HID, so
                // rows appear for h records without actuals and for ha records without h.
                // Descriptive columns take the h-side value first, with n/n2, i/i2 and s/s2 joined
                // separately for each side. HID becomes -ha.AID for ha-only rows (AID 7 gives -7).
                // All slip money columns are 0; SHPRICE is STUMIPRICE, and AHPRICE is HPRICE
                // weighted by JITU0: 2 at 10 and 3 at 20 give 80/5 = 16.
                return
"select " + Database.MojiIns_Cast("S") + " as MK,s.PORDER,s.PEDA,s.KBAN,s.SEIBAN,s.BEDA,"  //手配区分
    + Database.SQL.Case("case", "when SUM(a.FURYOUVOL)>0 then SUM(a.FURYOUVOL)", " else 0") + "  as FURYOUVOL,"
    + "s.CODE,n.NAME,s.VENDOR,cs.BNAME as VENDORNAME,0 as HID,"
    //伝票の見積金額の合計
    + "cast((s.PRICE * " + strCRateS + "*s.KVOL"
    + "+(s.DTIME+s.STIME*s.KVOL)*s.RATE)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SLIPSGAKU,"
    //実績の支払(伝票に紐づくもの)セクションは実績の単価ベース
    + "cast((" + "sum(a.KOUNYUUGAKU *" + strCRateA
    + ") +sum(a.VMTIME*a.RATE))" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SACTAGAKU,"
    + SQL.Case("case ", "when s.PDATE is null then '999999999'", " else s.PDATE end") + " as PDATE,\r\n"
    + SQL.Case("case ", "when s.NDATE is null then '000000000'", " else s.NDATE end") + " as NDATE,\r\n"
    + "s.REV,cast(s.KVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL,cast(s.HVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as HVOL,cast(s.TJITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as TJITU,\r\n"
    + "cast(" + SQL.Case("case ", "when sum(a.JITU) is null then 0", " else sum(" + SQL.Case("case ", "when a.AKUBU=" + Database.QuoteValue("G") + " then 0", " else a.JITU end") + ") end") + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as JITU,\r\n"
    + "cast(" + SQL.Case("case ", "when sum(a.JITU0) is null then 0", " else sum(" + SQL.Case("case ", "when a.AKUBU=" + Database.QuoteValue("G") + " then 0", " else a.JITU0 end") + ") end") + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as JITU0,\r\n"
    + "cast(s.PRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as PRICE,\r\n"
    + "cast(s.DTIME+s.STIME*s.KVOL" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as VMSTIME,\r\n"
    + "cast((s.DTIME+s.STIME*s.KVOL)*s.RATE" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SKAKOUHI,\r\n"
    + "cast(" + SQL.Case("", new List<string>() { "when s.KVOL=0 then 0" }, "else (s.PRICE*s.KVOL+(s.DTIME+s.STIME*s.KVOL)*s.RATE)/s.KVOL end")
        + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as STANK,\r\n"
    + "cast(" + SQL.Case("case ", "when avg(a.RATE) is null then s.RATE", " else avg(a.RATE) end") + Database.DecimalTypeSuffix(IdSource.PeriodRate) + " as RATE,\r\n"
    + "cast(" + SQL.Case("case ", "when avg(a.CRATE) is null then s.CRATE", " else avg(a.CRATE) end") + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + " as CRATE,\r\n"
    + "cast(" + SQL.Case("", new List<string>() { "when sum(a.JITU0) is null or sum("
              + SQL.Case("case ", "when a.AKUBU=" + Database.QuoteValue("G") + " then 0", " else a.JITU0 end") + ")=0 then 0" }, "else (sum(a.APRICE*a.JITU0))/sum("
              + SQL.Case("case ", "when a.AKUBU=" + Database.QuoteValue("G") + " then 0", " else a.JITU0 end") + ") end") + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE,\r\n"
    + "cast(" + SQL.Case("case ", "when (sum(a.VMTIME) is null) then 0", " else sum(a.VMTIME) end") + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as VMTIME,\r\n"
    + "cast(" + SQL.Case("case ", "when (sum(a.VMTIME) is null) then 0", " else sum(a.VMTIME*a.RATE) end") + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as AKAKOUHI,\r\n"
    + "cast(" + SQL.Case("case ", "when (sum(a.KOUNYUUGAKU) is null) then 0", " else sum(a.KOUNYUUGAKU) end") + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KOUNYUUGAKU,\r\n"
    + "cast(" + SQL.Case("", new List<string>() { "when (sum(a.JITU0) is null) or (sum("
              + SQL.Case("case ", "when a.AKUBU=" + Database.QuoteValue("G") + " then 0", " else a.JITU0 end")
              + ")=0) then 0" }, "else (sum(a.KOUNYUUGAKU)+sum(a.VMTIME*a.RATE))/sum("
                + SQL.Case("case ", "when a.AKUBU=" + Database.QuoteValue("G") + " then 0", " else a.JITU0 end") + ") end") + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as ATANK,\r\n"
    + "cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as SHPRICE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as AHPRICE,s.HIMOKU,s.DOSEIBAN,s.JCODE\r\nfrom "
    + AppStartup.SlipTbl + " s left join " + AppStartup.SActTbl + " a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n"
    + " and a.AKUBU in(" + AppGlobals.VGnkBTaishouKubuSet + ")\r\n"
    + "left join " + AppStartup.ItemTbl + " i on i.CODE=s.CODE and i.BUMO=s.BUMO\r\n"
    + "left join " + AppStartup.HeadTbl + " n on n.CODE=s.CODE\r\n"
    + "left join " + AppStartup.SectTbl + " cs on cs.BUMO=s.VENDOR\r\n"
    + "where " + Database.NotEqOrNull("s.DOSEIBAN", "0") + " \r\n"
    + "group by s.PORDER,s.PEDA,s.KBAN,s.SEIBAN,s.BEDA,s.CODE,n.NAME,s.VENDOR,cs.BNAME,s.PDATE,s.NDATE,s.REV,s.KVOL,s.HVOL,s.TJITU,s.PRICE,s.DTIME,s.STIME,s.RATE,s.CRATE,s.HIMOKU,s.DOSEIBAN,s.JCODE\r\n"
    + "union all\r\nselect " + Database.MojiIns_Cast("H") + " as MK," + AppStartup.LedgerDb.NullFuncMultiField("PORDER,PEDA", "h", "ha", true) + "null as KBAN," + SQL.NullFuncDef("h.SEIBAN", "")
    + "," + SQL.NullFunc0("h.BEDA") + ",0 as FURYOUVOL," + AppStartup.LedgerDb.NullFuncMultiField("CODE", "h", "ha", true) + AppStartup.LedgerDb.NullFuncMultiField("NAME", "n", "n2", true) + AppStartup.LedgerDb.NullFuncMultiField("VENDOR", "i", "i2", true) + "\r\n"
    + Database.NullFuncStrAs("s.BNAME", "s2.BNAME", "VENDORNAME", true)
    + SQL.Case("case ", "when h.HID is null then -ha.AID", " else h.HID end") + " as HID,\r\n"
    + "cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SLIPSGAKU,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SACTAGAKU,\r\n"
    + Database.MojiIns_Cast("999999999") + " as PDATE," + Database.MojiIns_Cast("000000000") + " as NDATE,\r\n"
    + Database.MojiIns_Cast("") + " as REV,cast(" + SQL.NullFunc0("h.KVOL") + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL,null as HVOL,cast(" + SQL.NullFunc0("h.TJITU") + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITU,\r\n"
    + "cast(" + SQL.Case("case ", "when sum(ha.JITU) is null then 0", " else sum(ha.JITU) end") + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as JITU,\r\n"
    + "cast(" + SQL.Case("case ", "when sum(ha.JITU0) is null then 0", " else sum(ha.JITU0) end") + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as JITU0,\r\n"
    + "cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as PRICE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as VMSTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SKAKOUHI,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as STANK,\r\n"
    + "cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + " as RATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + " as CRATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as VMTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as AKAKOUHI,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KOUNYUUGAKU,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as ATANK,\r\n"
    + "cast(" + SQL.NullFuncNum("i.STUMIPRICE", "i2.STUMIPRICE") + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as SHPRICE,cast(" + SQL.Case("case ", "when (sum(ha.JITU0) is null) or (sum(ha.JITU0)=0) or (sum(ha.JITU0*ha.HPRICE)/sum(ha.JITU0) is null) then 0", " else sum(ha.JITU0*ha.HPRICE)/sum(ha.JITU0) end")
        + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as AHPRICE,\r\n"
    + AppStartup.LedgerDb.NullFuncMultiField("HIMOKU", "i", "i2", true) + AppStartup.LedgerDb.NullFuncMultiField("DOSEIBAN", "h", "ha", false) + "," + AppStartup.LedgerDb.MojiIns_Cast("") + " as JCODE \r\nfrom "
    + AppStartup.HikiTbl + " h full outer join " + AppStartup.HActTbl + " ha on h.PORDER=ha.PORDER and h.PEDA=ha.PEDA and h.CODE=ha.CODE and h.HID=ha.HID\r\n"
    + "left join " + AppStartup.HeadTbl + " n on n.CODE=h.CODE\r\n"
    + "left join " + AppStartup.ItemTbl + " i on h.CODE=i.CODE and h.BUMO=i.BUMO\r\n"
     + "left join " + AppStartup.SectTbl + " s on s.BUMO = i.VENDOR\r\n"
    + "left join " + AppStartup.HeadTbl + " n2 on n2.CODE=ha.CODE\r\n"
    + "left join " + AppStartup.ItemTbl + " i2 on ha.CODE=i2.CODE and ha.BUMO=i2.BUMO\r\n"
              + "left join " + AppStartup.SectTbl + " s2 on s2.BUMO = i2.VENDOR\r\n"
    + "where (h.DOSEIBAN=0 or ha.DOSEIBAN=0)\r\n"
    + "group by h.PORDER,h.PEDA,h.SEIBAN,h.BEDA,h.CODE,n.NAME,i.VENDOR,h.KVOL,h.TJITU,i.STUMIPRICE,i.HIMOKU,h.DOSEIBAN,h.HID,ha.PORDER,ha.PEDA,ha.CODE,ha.HID,ha.DOSEIBAN,ha.AID,n2.NAME,i2.VENDOR,i2.STUMIPRICE,i2.HIMOKU,s.BUMO,s.BNAME,s2.BNAME";

            } //end get
        } //end prop
    #endregion
    }
}

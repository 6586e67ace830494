/*
 * Defines the fields of the summary view VGNKI and builds the SQL text that fills it. setFieldAll
 * configures each FieldDef after the base setup, and the constructor fixes the table name, caption
 * and kind. ViewSelect and ViewSelect8 both turn IdSource settings into AKUBU and AKUBU2 filter
 * lists and splice them into WHERE clauses. Each wraps a UNION ALL of per-table row queries in an
 * outer SELECT that casts the results and derives the price columns. In both, HActTbl rows fill
 * the HIKI columns with KANSEI and KAKOUHI zero, and SActTbl rows do the reverse; ViewSelect8 also
 * scales prices by CurrTbl rates chosen per BUMO and FDATE.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
  /// <summary>
  /// 集計ビュー VGNKI を表す
  /// </summary>
  public class PurchaseCostView : SelectView
  {
    /// <summary>
    /// Each FieldDef describes one output column and is configured only in setFieldAll here;
    /// Hiki.Name and HikiGaku.Name are also read by both SELECT builders as column aliases, so
    /// changing them renames those query columns.
    /// </summary>
    public FieldDef Code = new FieldDef();
    public FieldDef Name = new FieldDef();
    public FieldDef Kansei = new FieldDef();
    public FieldDef Kakouhi = new FieldDef();
    public FieldDef Hiki = new FieldDef();
    public FieldDef HikiGaku = new FieldDef();
    public FieldDef APrice = new FieldDef();
    public FieldDef STPrice = new FieldDef();
    public FieldDef SAPrice = new FieldDef();
    public FieldDef POrder = new FieldDef();
    public FieldDef PEda = new FieldDef();
    public FieldDef KBan = new FieldDef();
    public FieldDef Himoku = new FieldDef();
    public FieldDef ActVendor = new FieldDef();
    public FieldDef PlnVendor = new FieldDef();
    public FieldDef KCode = new FieldDef();
    public FieldDef KoName = new FieldDef();
    public FieldDef WCode = new FieldDef();
    public FieldDef Hokan = new FieldDef();
    public FieldDef AKubu = new FieldDef();
    public FieldDef AKubu2 = new FieldDef();
    public FieldDef Note = new FieldDef();
    public FieldDef FDate = new FieldDef();

    /// <summary>
    /// Runs the base setup first, then gives each field a caption from MessageTranslator.TransMsg
    /// plus type, size and requirement options.
    /// </summary>
    public override void setFieldAll() {
      base.setFieldAll();
      // Code and KCode share the CodeLen size, NullNG for both requirement flags and tpChkCode;
      // Name and KoName use NameLen, the StrName kind and IME on.
      Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
      Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
      // The seven decimal columns from Kansei to SAPrice all use NumKeta and NullOK, differing
      // only in caption and in the TFieldTp passed.
      Kansei.SetField(MessageTranslator.TransMsg(15636), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
      Kakouhi.SetField(MessageTranslator.TransMsg(15637), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
      Hiki.SetField(MessageTranslator.TransMsg(3274), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
      HikiGaku.SetField(MessageTranslator.TransMsg(21408), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
      APrice.SetField(MessageTranslator.TransMsg(3157), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", "", null, null);
      STPrice.SetField(MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", "", null, null);
      SAPrice.SetField(MessageTranslator.TransMsg(2920), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpCTank, 0, null, ImeMode.Off, "", "", "", "", null, null);
      // SetFieldFromField copies the definition of a field from another Teigi table and passes
      // Unknown as the type; POrder is the only field here marked tpKeyField.
      POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
      PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
      ActVendor.SetField(MessageTranslator.TransMsg(34649), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      PlnVendor.SetField(MessageTranslator.TransMsg(34650), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      KCode.SetField(MessageTranslator.TransMsg(1808), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
      KoName.SetField(MessageTranslator.TransMsg(18259), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
      // WCode is the only field passing true with the default "NONE", and it pairs NullOK for the
      // required flag with NullNG for the not-null flag.
      WCode.SetFieldFromField(Teigi.Denp.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
      Hokan.SetField(MessageTranslator.TransMsg(3216), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
      // AKubu and AKubu2 use Misettei for both flags and, like FDate, pass an extra TransMsg text
      // near the end of the arguments.
      AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(1076), null, "");
      AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(1071), null, "");
      // Note and FDate take literal sizes, 1000 and 9; the FDATE column is also the date
      // ViewSelect8 uses to pick rates from CurrTbl.
      Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
      FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32089), null, null);
    }

    /// <summary>
    /// Only forwards to the base; anything added here runs after base.Init.
    /// </summary>
    public override void Init() {
      base.Init();
    }

    /// <summary>
    /// The assignments below run after the base constructor, so they override any name, caption or
    /// kind it sets.
    /// </summary>
    public PurchaseCostView(SqlBuilder dbLib) : base(dbLib) {
      this.TableName = "VGNKI";
      this.TableCaption = MessageTranslator.TransMsg(15575);
      this.TableKind = TTableKind.ViewShuukei;
    }//public PurchaseCostView()


    /// <summary>
    /// Rebuilt on every read from the current IdSource values, so changed settings take effect on
    /// the next read.
    /// </summary>
    public override string ViewSelect { // 通常のViewSelect
      get {
        string CostStr = "";
        string CostHojyoStr = "";
        string WhereHojyoStr = "";

        string WhereHojyoStr2 = "";

        string WhereJituClass;
        string WhereHojyoClass;

        CostStr = "";
        // CutStr takes pieces off costkubus through the ref argument, which is what lets the loop
        // end once the string is used up.
        string costkubus = IdSource.CostJituKubu + "," + IdSource.CostEJituKubu;
        while (TextExtensions.isNotNull(costkubus)) { 
          string obj = AppStartup.Ui.CutStr(ref costkubus);
          // Pieces U, B and A are dropped; every other piece, empty ones included, is quoted and
          // prefixed with a comma.
          if (obj != "U" && obj != "B" && obj != "A") {
            CostStr += ("," + SQL.QuoteValue(obj));
          } // if( sobj != "U" && sobj != "B" && sobj != "A" ) {
        } // while (CostKubus.isNotNull()) {
        // Drops the first character, the leading comma the loop put before the first quoted piece.
        CostStr = TextExtensions.Substr(CostStr, 1, 9999);

        // Both class clauses are the same AKUBU filter on alias a; WhereHojyoClass goes to the
        // HActTbl branch and WhereJituClass to the SActTbl branch, so either can change alone.
        WhereJituClass = " a.AKUBU in (" + CostStr + ")";
        WhereHojyoClass = " a.AKUBU in (" + CostStr + ")";

        CostHojyoStr = "";
        // Unlike the first list, this one keeps U, B and A and skips only empty pieces.
        costkubus = IdSource.CostHojyoNoKubu + "," + IdSource.CostEHojyoNoKubu;
        while (TextExtensions.isNotNull(costkubus)) {
          string obj = AppStartup.Ui.CutStr(ref costkubus);
          if (TextExtensions.isNotNull(obj)) {
            CostHojyoStr += ("," + SQL.QuoteValue(obj));
          } // if( sobj != "" ) {
        } // while (CostKubus.isNotNull()) {
        CostHojyoStr = TextExtensions.Substr(CostHojyoStr, 1, 9999);

        // If every piece was empty, both AKUBU2 clauses stay empty and no AKUBU2 filter is added;
        // otherwise both branches get the same NotInOrNull condition on a.AKUBU2.
        if (TextExtensions.isNotNull(CostHojyoStr)) {
          costkubus = CostHojyoStr;
          WhereHojyoStr = " and (" + Database.NotInOrNull("a.AKUBU2", costkubus) + ")";
          WhereHojyoStr2 = " and (" + Database.NotInOrNull("a.AKUBU2", costkubus) + ")";
        }

        // Yields the smaller of JITU0 and JITU: JITU0 10 and JITU 7 give 7, and equal values give
        // JITU0.
        string NokoFieldName = "(case when a.JITU0 > a.JITU then a.JITU else a.JITU0 end)";
        // Picks the quantity by i.GAKUJ: 1 takes JITU, 2 takes the smaller value above, and
        // anything else, null included, takes JITU0.
        string OkokuSF = "(case when i.GAKUJ = 1 then a.JITU when i.GAKUJ = 2 then " + NokoFieldName + " else a.JITU0 end)";
        // Multiplies APRICE by that quantity, then uses CRATE as a multiplier when zero or
        // positive and as a divisor when negative: APRICE 100, quantity 5 and CRATE -4 give 125,
        // CRATE 2 gives 1000, and CRATE 0 gives 0.
        string KHGaku = "(case when a.CRATE<0 then a.APRICE*" + OkokuSF + "/(-a.CRATE) else a.APRICE*" + OkokuSF + "*a.CRATE end)";
        // Same CRATE rule fixed on JITU0, feeding APRICE in the SActTbl branch: VMTIME*a.RATE plus
        // this total is divided by JITU0 unless AKUBU is G or JITU0 is 0, which keep the total; 50
        // plus 1000 over JITU0 10 gives 105.
        string JHGaku = "(case when a.CRATE<0 then a.APRICE*a.JITU0/(-a.CRATE) else a.APRICE*a.JITU0*a.CRATE end)";
        // Converts the slip's PRICE by the same CRATE rule and adds it to the time part of
        // STPRICE, which divides DTIME by KVOL unless KVOL is 0: DTIME 60, KVOL 20, STIME 2, RATE
        // 10 and a price term of 30 give (3+2)*10+30 = 80.
        string KnoTBCrate = "(case when s.CRATE<0 then s.PRICE/(-s.CRATE) else s.PRICE*s.CRATE end)";

        // The outer SELECT casts to the IdSource period precisions and sets SAPRICE to STPRICE
        // minus APRICE, so 80 and 105 give -25. The HActTbl branch left-joins HikiTbl by order,
        // code and BUMO, builds CODE from h.OYACODE and p.CODE, and fills HIKI and HIKIGAKU from
        // JITU0 and HPRICE; its n2 join matches h.CODE or a.CODE, so two different codes can give
        // two rows. The SActTbl branch left-joins the slip on PORDER, PEDA and KBAN.
        return
          "Select d1.CODE,d1.NAME,d1.JCODE,d1.HIMOKU,d1.KCODE,d1.KONAME,d1.WCODE,d1.HOKAN,d1.KANSEI,\r\n" +
          "cast(d1.KAKOUHI " + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KAKOUHI,\r\n" +
          "cast(d1.HIKI" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Hiki.Name + ",cast(d1.HIKIGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + HikiGaku.Name + ",\r\n" +
          "cast(d1.APRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE,\r\n" +
          "cast(d1.STPRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as STPRICE,\r\n" +
          "cast(d1.STPRICE-d1.APRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as SAPRICE\r\n" +
          ",d1.PLNVENDOR,d1.ACTVENDOR,d1.PORDER,d1.PEDA,d1.KBAN,d1.BUN,d1.AKUBU,d1.AKUBU2,d1.NOTE,d1.FDATE\r\n" +
          "From (\r\n" + SQL.MakeUnionSQLStr("Union All", new string[] {
          " select " + Database.NullFuncStrAs("h.OYACODE", "p.CODE", "CODE") + "n1.NAME as NAME,\r\n" +
          Database.MojiIns_Cast("") + " as JCODE,\r\n" +
          Database.NullFuncMultiField("PORDER,PEDA", "h", "a") + " 0 as KBAN, a.BUN,\r\n" +
          Database.NullFuncMultiField("WCODE", "h", "a") + "4444 as HIMOKU,\r\n" +
          Database.NullFuncStrAs("h.CODE", "a.CODE", "KCODE") + "n2.NAME as KONAME,\r\n" +
          Database.NullFuncMultiField("HOKAN", "h", "a") + "\r\n cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KANSEI, cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KAKOUHI,\r\n cast(a.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as HIKI, cast(a.HPRICE*a.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as HIKIGAKU,\r\n cast(a.HPRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE, cast(i.STUMIPRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as STPRICE,\r\n" +
          Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,\r\n a.AKUBU,a.AKUBU2,h.NOTE,a.FDATE\r\n" +
          " from " + AppStartup.HActTbl + " a left join " + AppStartup.HikiTbl + " h on h.PORDER=a.PORDER and h.PEDA=a.PEDA and h.CODE=a.CODE and h.BUMO=a.BUMO\r\n" +
          " left join " + AppStartup.SlipTbl + " p on p.PORDER=a.PORDER and p.PEDA=a.PEDA and p.KBAN=0 left join " + AppStartup.HeadTbl + " n1 on p.CODE=n1.CODE\r\n" +
          " left join " + AppStartup.HeadTbl + " n2 on (h.CODE=n2.CODE or a.CODE=n2.CODE) \r\n left join " + AppStartup.ItemTbl + " i on i.CODE=n2.CODE and i.BUMO=n2.MAINBUMO\r\n" +
          " where " + WhereHojyoClass + "\r\n" + WhereHojyoStr2,
          " select " + Database.NullFuncStrAs("s.CODE", "a.CODE", "CODE") + "n.NAME as NAME,\r\n" +
          "s.JCODE as JCODE,\r\n" + Database.NullFuncMultiField("PORDER,PEDA,KBAN", "s", "a") + " a.BUN,\r\n" +
          Database.NullFuncMultiField("WCODE", "s", "a") + "s.HIMOKU,\r\n" + Database.MojiIns_Cast(MessageTranslator.TransMsg(4994)) + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME,\r\n" +
          Database.NullFuncStrAs("s.HOKAN", "a.HOKAN", "HOKAN") + "\r\n cast(a.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KANSEI, cast(VMTIME*a.RATE+" + KHGaku + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KAKOUHI,\r\n" +
          " cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as HIKI, cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as HIKIGAKU,\r\n" +
          " cast(case when a.AKUBU=" + SQL.QuoteValue("G") + " or a.JITU0=0 then (VMTIME*a.RATE+" + JHGaku + ") else (VMTIME*a.RATE+" + JHGaku + ")/(a.JITU0) end" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE,\r\n" +
          " cast(case when s.KVOL=0 then  (s.DTIME+s.STIME)*s.RATE+" + KnoTBCrate + " else (s.DTIME/s.KVOL+s.STIME)*s.RATE+" + KnoTBCrate + " end" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as STPRICE,\r\n" +
          " s.VENDOR as PLNVENDOR, a.VENDOR as ACTVENDOR,\r\n a.AKUBU,a.AKUBU2,s.NOTE,a.FDATE\r\n" +
          " from " + AppStartup.SActTbl + " a left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n" +
          " left join " + AppStartup.HeadTbl + " n on a.CODE=n.CODE\r\n" +
          " left join " + AppStartup.ItemTbl + " i on n.CODE=i.CODE and i.BUMO=n.MAINBUMO\r\n" +
          " where " + WhereJituClass + "\r\n" + WhereHojyoStr} ) +
          ") d1 \r\n";
      } // get 
    } // public string ViewSelect 

    /// <summary>
    /// Builds a five-branch UNION ALL: one HActTbl branch matched to SActTbl rows by PORDER, PEDA,
    /// WCODE and BUN, then four SActTbl branches split by whether JITU0 is zero and by whether a
    /// SlipTbl row with the same PORDER, PEDA and KBAN exists. Zero-JITU0 branches keep APRICE as
    /// the undivided total, so nothing is divided by zero. Branches without a slip row take STPRICE
    /// from i.SSUMPRICE and wrap i.VENDOR in parentheses as PLNVENDOR. This is a plain property,
    /// not the override.
    /// </summary>
    public string ViewSelect8 {
      get {
        string CostStr = "";
        string CostHojyoStr = "";
        string WhereHojyoStr = "";

        string WhereHojyoStr2 = "";

        CostStr = "";
        string costkubus = IdSource.CostJituKubu + "," + IdSource.CostEJituKubu;
        while (TextExtensions.isNotNull(costkubus)) {
          string obj = AppStartup.Ui.CutStr(ref costkubus);
          if (obj != "U" && obj != "B" && obj != "A") {
            CostStr += ("," + SQL.QuoteValue(obj));
          } // if( sobj != "U" && sobj != "B" && sobj != "A" ) {
        } // while (CostKubus.isNotNull()) {
        CostStr = TextExtensions.Substr(CostStr, 1, 9999);
        // CostHikiStr must be built from the bare list before CostStr is replaced by its own
        // clause. Both accept a row whose AKUBU is in the list, or whose AKUBU is A and AKUBU2 is
        // in the list, so A rows can qualify here even though A was dropped from the list.
        string CostHikiStr = " and (h.AKUBU in (" + CostStr + ") or (h.AKUBU=" + SQL.QuoteValue("A") + " and h.AKUBU2 in(" + CostStr + ")))";
        // This s-alias clause is appended to all four SActTbl branches; those branches join every
        // table by WHERE equalities, so a row with no matching HeadTbl or ItemTbl row is left out
        // rather than padded with nulls.
        CostStr = " and (s.AKUBU in (" + CostStr + ") or (s.AKUBU=" + SQL.QuoteValue("A") + " and s.AKUBU2 in(" + CostStr + ")))";

        CostHojyoStr = "";

        costkubus = IdSource.CostHojyoNoKubu + "," + IdSource.CostEHojyoNoKubu;
        while (TextExtensions.isNotNull(costkubus)) {
          string obj = AppStartup.Ui.CutStr(ref costkubus);
          if (TextExtensions.isNotNull(obj)) {
            CostHojyoStr += ("," + SQL.QuoteValue(obj));
          } // if( sobj != "" ) {
        } // while (CostKubus.isNotNull()) {
        CostHojyoStr = TextExtensions.Substr(CostHojyoStr, 1, 9999);
        // With an empty list both AKUBU2 clauses stay empty and no exclusion is applied.
        if (TextExtensions.isNotNull(CostHojyoStr)) {
          costkubus = CostHojyoStr;
          WhereHojyoStr = " and (" + Database.NotInOrNull("s.AKUBU2", costkubus) + ")";
          // Only the HActTbl branch gets the h-alias clause; the SActTbl branches get the s-alias
          // one.
          WhereHojyoStr2 = " and (" + Database.NotInOrNull("h.AKUBU2", costkubus) + ")";
        }


        // d2 and d3 take, for the BUMO in PLNVENDOR and in ACTVENDOR, the CurrTbl row with the
        // latest TDATE not after the row's FDATE, since a later such row fails the not exists
        // test: rates at T1 < T2 <= FDATE < T3 select T2. COPE * multiplies by CRATES, / divides,
        // and anything else leaves the value unchanged. KAKOUHI and APRICE use d3, STPRICE uses
        // d2, and SAPRICE converts each side first: STPRICE 80 with * 2 and APRICE 105 with / 5
        // give 160 - 21 = 139. HIKI and HIKIGAKU stay unconverted.
        return
          "Select d1.CODE,d1.NAME,d1.HIMOKU,d1.KCODE,d1.KONAME,d1.HOKAN,d1.KANSEI\r\n" +
          ",cast(" +
            SQL.Case("d3.COPE",
              new List<string>() {
                "when " + SQL.QuoteValue("*") + " then d1.KAKOUHI*d3.CRATES",
                "when " + SQL.QuoteValue("/") + " then d1.KAKOUHI/d3.CRATES"
              },
            "else d1.KAKOUHI end") +
            Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KAKOUHI\r\n" +
          ",cast(d1.HIKI" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Hiki.Name + ",cast(d1.HIKIGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + HikiGaku.Name + "\r\n" +
          ",cast(" +
            SQL.Case("d3.COPE",
              new List<string>() {
                "when " + SQL.QuoteValue("*") + " then d1.APRICE*d3.CRATES",
                "when " + SQL.QuoteValue("/") + " then d1.APRICE/d3.CRATES"
              },
            "else d1.APRICE end") +
            Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE\r\n" +
          ",cast(" +
            SQL.Case("d2.COPE",
              new List<string>() {
                "when " + SQL.QuoteValue("*") + " then d1.STPRICE*d2.CRATES",
                "when " + SQL.QuoteValue("/") + " then d1.STPRICE/d2.CRATES"
              },
            "else d1.STPRICE end") +
            Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as STPRICE\r\n" +
          ",cast(" +
            SQL.Case("Case ",
              new List<string>() {
                "when (d2.COPE="+SQL.QuoteValue("*")+")and(d3.COPE="+SQL.QuoteValue("*")+") then (d1.STPRICE*d2.CRATES)-(d1.APRICE*d3.CRATES)",
                "when (d2.COPE="+SQL.QuoteValue("*")+")and(d3.COPE="+SQL.QuoteValue("/")+") then (d1.STPRICE*d2.CRATES)-(d1.APRICE/d3.CRATES)",
                "when (d2.COPE="+SQL.QuoteValue("*")+")and"+SQL.IsNull("d3.COPE", false)+" then (d1.STPRICE*d2.CRATES)-(d1.APRICE)",
                "when (d2.COPE="+SQL.QuoteValue("/")+")and(d3.COPE="+SQL.QuoteValue("*")+") then (d1.STPRICE/d2.CRATES)-(d1.APRICE*d3.CRATES)",
                "when (d2.COPE="+SQL.QuoteValue("/")+")and(d3.COPE="+SQL.QuoteValue("/")+") then (d1.STPRICE/d2.CRATES)-(d1.APRICE/d3.CRATES)",
                "when (d2.COPE="+SQL.QuoteValue("/")+")and"+SQL.IsNull("d3.COPE", false)+" then (d1.STPRICE/d2.CRATES)-(d1.APRICE)",
                "when "+SQL.IsNull("d2.COPE", false)+"and(d3.COPE="+SQL.QuoteValue("*")+") then (d1.STPRICE)-(d1.APRICE*d3.CRATES)",
                "when "+SQL.IsNull("d2.COPE", false)+"and(d3.COPE="+SQL.QuoteValue("/")+") then (d1.STPRICE)-(d1.APRICE/d3.CRATES)"
              },
            "else d1.STPRICE-d1.APRICE end") +
            Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as SAPRICE\r\n" +
          ",d1.PLNVENDOR,d1.ACTVENDOR,d1.PORDER,d1.PEDA,d1.KBAN,d1.AKUBU,d1.AKUBU2,d1.NOTE,d1.FDATE\r\n" +
          "From (\r\n" + SQL.MakeUnionSQLStr("Union All", new string[] {
          " select s.CODE,n1.NAME,4444 as HIMOKU,h.CODE as KCODE,n2.NAME as KONAME,h.HOKAN,\r\n" +
          " 0 as KANSEI,0 as KAKOUHI,\r\n" +
          " h.JITU0 as HIKI,h.HPRICE*h.JITU0 as HIKIGAKU,\r\n" +
          " h.HPRICE as APRICE,\r\n" +
          " i.STUMIPRICE as STPRICE,\r\n" +
          SQL.MojiIns_Cast9("") + " as PLNVENDOR," + SQL.MojiIns_Cast9("") + " as ACTVENDOR,s.PORDER,s.PEDA,s.KBAN,\r\n" +
          " h.AKUBU,h.AKUBU2,h.NOTE,h.FDATE\r\n" +
          " from " + AppStartup.HActTbl + " h," + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " n1," + AppStartup.HeadTbl + " n2," + AppStartup.ItemTbl + " i\r\n" +
          " where h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.WCODE=s.WCODE and h.BUN=s.BUN\r\n" +
          " and s.CODE=n1.CODE and h.CODE=n2.CODE and i.CODE=h.CODE and i.BUMO=n2.MAINBUMO\r\n" +
          CostHikiStr +"\r\n"+WhereHojyoStr2,
          " select s.CODE,n.NAME,i.HIMOKU," + SQL.QuoteValue(MessageTranslator.TransMsg(4994)) + " as KCODE," + SQL.MojiIns_Cast9("") + " as KONAME,s.HOKAN,\r\n" +
          " s.JITU0 as KANSEI,VMTIME*s.RATE+APRICE*s.JITU0 as KAKOUHI,\r\n" +
          " 0 as HIKI,0 as HIKIGAKU,\r\n" +
          " (VMTIME*s.RATE+APRICE*s.JITU0)/(s.JITU0) as APRICE,\r\n" +
          " case when p.KVOL=0 then (p.DTIME+p.STIME)*p.RATE+p.PRICE else (p.DTIME/p.KVOL+p.STIME)*p.RATE+p.PRICE end as STPRICE,\r\n" +
          " p.VENDOR as PLNVENDOR,s.VENDOR as ACTVENDOR,s.PORDER,s.PEDA,s.KBAN,\r\n" +
          " s.AKUBU,s.AKUBU2,s.NOTE,s.FDATE\r\n" +
          " from " + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " n," + AppStartup.SlipTbl + " p," + AppStartup.ItemTbl + " i\r\n" +
          " where s.CODE=n.CODE and s.CODE=i.CODE and i.BUMO=s.BUMO\r\n" +
          " and p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN and (" + Database.NotEqOrNull("(s.JITU0)", "0") + ")\r\n" +
          CostStr +"\r\n"+WhereHojyoStr,
          " select s.CODE,n.NAME,i.HIMOKU," + SQL.QuoteValue(MessageTranslator.TransMsg(4994)) + " as KCODE," + SQL.MojiIns_Cast9("") + " as KONAME,s.HOKAN,\r\n" +
          " s.JITU0 as KANSEI,VMTIME*s.RATE+APRICE*s.JITU0 as KAKOUHI,\r\n" +
          " 0 as HIKI,0 as HIKIGAKU,\r\n" +
          " (VMTIME*s.RATE+APRICE*s.JITU0) as APRICE,\r\n" +
          " case when p.KVOL=0 then (p.DTIME+p.STIME)*p.RATE+p.PRICE else (p.DTIME/p.KVOL+p.STIME)*p.RATE+p.PRICE end as STPRICE,\r\n" +
          " p.VENDOR as PLNVENDOR,s.VENDOR as ACTVENDOR,s.PORDER,s.PEDA,s.KBAN,\r\n" +
          " s.AKUBU,s.AKUBU2,s.NOTE,s.FDATE\r\n" +
          " from " + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " n," + AppStartup.SlipTbl + " p," + AppStartup.ItemTbl + " i\r\n" +
          " where s.CODE=n.CODE and s.CODE=i.CODE and i.BUMO=s.BUMO\r\n" +
          " and p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN and ((s.JITU0)=0)\r\n" +
          CostStr +"\r\n"+WhereHojyoStr,
          " select s.CODE,n.NAME,i.HIMOKU," + SQL.QuoteValue(MessageTranslator.TransMsg(4994)) + " as KCODE," + SQL.MojiIns_Cast9("") + " as KONAME,s.HOKAN,\r\n" +
          " s.JITU0 as KANSEI,VMTIME*s.RATE+APRICE*s.JITU0 as KAKOUHI,\r\n" +
          " 0 as HIKI,0 as HIKIGAKU,\r\n" +
          " (VMTIME*s.RATE+APRICE*s.JITU0)/(s.JITU0) as APRICE,\r\n" +
          " i.SSUMPRICE as STPRICE,\r\n" +
          SQL.QuoteValue("(")+SQL.Joint()+"i.VENDOR"+SQL.Joint()+SQL.QuoteValue(")")+" as PLNVENDOR,s.VENDOR as ACTVENDOR,s.PORDER,s.PEDA,s.KBAN,\r\n" +
          " s.AKUBU,s.AKUBU2,s.NOTE,s.FDATE\r\n" +
          " from " + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i\r\n" +
          " where s.CODE=n.CODE and s.CODE=i.CODE and i.BUMO=s.BUMO\r\n" +
          " and (" + Database.NotEqOrNull("(s.JITU0)", "0") + ")\r\n" +
          " and " + Database.NotEqOrNull("s.PORDER","All(Select p.PORDER from "+AppStartup.SlipTbl+" p where p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN)")+"\r\n" +
          CostStr +"\r\n"+WhereHojyoStr,
          " select s.CODE,n.NAME,i.HIMOKU," + SQL.QuoteValue(MessageTranslator.TransMsg(4994)) + " as KCODE," + SQL.MojiIns_Cast9("") + " as KONAME,s.HOKAN,\r\n" +
          " s.JITU0 as KANSEI,VMTIME*s.RATE+APRICE*s.JITU0 as KAKOUHI,\r\n" +
          " 0 as HIKI,0 as HIKIGAKU,\r\n" +
          " (VMTIME*s.RATE+APRICE*s.JITU0) as APRICE,\r\n" +
          " i.SSUMPRICE as STPRICE,\r\n" +
          SQL.QuoteValue("(")+SQL.Joint()+"i.VENDOR"+SQL.Joint()+SQL.QuoteValue(")")+" as PLNVENDOR,s.VENDOR as ACTVENDOR,s.PORDER,s.PEDA,s.KBAN,\r\n" +
          " s.AKUBU,s.AKUBU2,s.NOTE,s.FDATE\r\n" +
          " from " + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i\r\n" +
          " where s.CODE=n.CODE and s.CODE=i.CODE and i.BUMO=s.BUMO\r\n" +
          " and ((s.JITU0)=0)\r\n" +
          " and " + Database.NotEqOrNull("s.PORDER","All(Select p.PORDER from "+AppStartup.SlipTbl+" p where p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN)")+"\r\n" +
          CostStr +"\r\n"+WhereHojyoStr
          })+
          ") d1 left join(Select s2.BUMO,s2.CURRE,c2.CRATES,c2.COPE "+
          "from "+AppStartup.SectTbl+" s2  left Join "+AppStartup.CurrTbl+" c2 on s2.CURRE=c2.CURRE and c2.TDATE<=d1.FDATE and not exists"+
          "(select 1 from "+AppStartup.CurrTbl+" c1 where c1.CURRE=c2.CURRE and c1.TDATE>c2.TDATE and c1.TDATE<=d1.FDATE)) d2 on d1.PLNVENDOR=d2.BUMO left join"+
          "(Select s3.BUMO,s3.CURRE,c3.CRATES,c3.COPE "+
          "from "+AppStartup.SectTbl+" s3  left Join "+AppStartup.CurrTbl+" c3 on s3.CURRE=c3.CURRE and c3.TDATE<=d1.FDATE and not exists"+
          "(select 1 from "+AppStartup.CurrTbl+" c1 where c1.CURRE=c3.CURRE and c1.TDATE>c3.TDATE and c1.TDATE<=d1.FDATE)) d3 on d1.ACTVENDOR=d3.BUMO ";
      } // get 
    } // public string ViewSelect8 
  }//public class PurchaseCostView
}

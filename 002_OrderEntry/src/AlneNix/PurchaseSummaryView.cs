/*
 * Builds a summary view over activity rows. setFieldAll defines each output column, either by
 * copying a Teigi definition with a new caption or by giving its type, length and checks directly.
 * ViewSelect writes the SQL that produces those columns. That SQL joins the activity table to
 * slips, items, heads and sections, and filters rows by kind codes taken from IdSource settings.
 * It adds time cost (VMTIME times RATE) into the unit price and amounts, and routes quantities and
 * amounts to either the BUY or the CONS columns depending on the head's DOFUKUSUU.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
  public class PurchaseSummaryView : SelectView
  {
    public override void setFieldAll()
    {
      // The base fields are set up first; every line below then fills one of this class's FieldDef
      // objects, which already exist because they are created with the instance.
      base.setFieldAll();
      // Vendor, like most columns here, copies its definition from the activity table's field in
      // Teigi and only overrides the caption and a few flags.
      Vendor.SetFieldFromField(Teigi.SAct.Vendor, MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      PEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      KBan.SetFieldFromField(Teigi.SAct.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      Bun.SetFieldFromField(Teigi.SAct.Bun, MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      Code.SetFieldFromField(Teigi.SAct.Code, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      Name.SetFieldFromField(Teigi.Head.Name, MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      Bumo.SetFieldFromField(Teigi.SAct.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      VCode.SetFieldFromField(Teigi.SAct.VCode, MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      Opt.SetFieldFromField(Teigi.Slip.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
      AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
      AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
      // FDate and KDate are defined directly as 9-character date strings, because ViewSelect
      // computes them with CASE expressions instead of passing a stored column through.
      FDate.SetField(MessageTranslator.TransMsg(3282), TFieldKind.UnKind, TFieldType.String, 9, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
      KDate.SetField(MessageTranslator.TransMsg(25025), TFieldKind.UnKind, TFieldType.String, 9, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
      APrice.SetField(MessageTranslator.TransMsg(1177), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank, 0, null, ImeMode.Off, "", "", "", "", null, null);
      CRate.SetFieldFromField(Teigi.SAct.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpCurrRate, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
      Jitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(3283), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
      Buy.SetField(MessageTranslator.TransMsg(3284), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.Off, "", "", "", "", null, null);
      BuyGaku.SetFieldFromField(Teigi.SAct.KounyuuGaku, MessageTranslator.TransMsg(3285), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
      BuyTax.SetField(MessageTranslator.TransMsg(14326), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
      // TimeGaku copies from this view's own BuyGaku FieldDef rather than from Teigi, so it must
      // stay after the BuyGaku line; moving it earlier would copy an unfilled definition.
      TimeGaku.SetFieldFromField(BuyGaku, MessageTranslator.TransMsg(15637), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(16932), null, "s");
      VMTime.SetField(MessageTranslator.TransMsg(16933), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(14115));
      Cons.SetField(MessageTranslator.TransMsg(3288), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.Off, "", "", "", "", null, null);
      ConsGaku.SetField(MessageTranslator.TransMsg(3289), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
      ConsTax.SetField(MessageTranslator.TransMsg(14328), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);

      LotName.SetField(MessageTranslator.TransMsg(3261), "s", TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
      Hokan.SetField(MessageTranslator.TransMsg(3273), "s", TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "");
      // The check text is built from Keiri.Name as it stands when the argument is evaluated, which
      // is before this call runs; the check lists 0, 1, 2 and 9, while the choices list offers 0,
      // 1 and 2.
      Keiri.SetField(MessageTranslator.TransMsg(15922), "s", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Keiri.Name + " in(0,1,2,9)", "", TFieldTp.tpNon, 0,
                     new List<ChoiceItem> { new ChoiceItem(0, "", ""), new ChoiceItem(1, "", ""), new ChoiceItem(2, "", "") }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32120));
      // Sime is an integer parameter field whose check limits it to 0 through 31.
      Sime.SetField(MessageTranslator.TransMsg(3197), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 31, TRequired.NullOK, TNotNull.NullOK, Sime.Name + " Between 0 and 31", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "n");
      Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "i");
      // GakuJ takes 0, 1 or 2, the same values the APRICE CASE in ViewSelect tests to decide which
      // quantity spreads the time cost.
      GakuJ.SetField(MessageTranslator.TransMsg(32121), "i", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, GakuJ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
                     new List<ChoiceItem> { new ChoiceItem(0, "", ""), new ChoiceItem(1, "", ""), new ChoiceItem(2, "", "") }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32122));
      Note.SetField(MessageTranslator.TransMsg(3209), "s", TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
      Seiban.SetField(MessageTranslator.TransMsg(2277), "s", TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
      BEda.SetField(MessageTranslator.TransMsg(12880), "s", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
      PayOrder.SetField(MessageTranslator.TransMsg(44423), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      PayeeCode.SetField(MessageTranslator.TransMsg(44434), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
      // TaxRate copies the master float tax-rate field; its check requires a value of at least 0,
      // matching the computed TAXRATE column, which is 0 when there is no purchase amount.
      TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg(24113), TFieldKind.FloatRitu, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", "", TFieldTp.tpTaxRate, 0, null, ImeMode.Off, "", "", "", "", null, "");
    }

    public override void Init()
    {
      base.Init();
    }

    /// <summary>
    /// One FieldDef per view column, created at construction so none is null; setFieldAll fills
    /// them in.
    /// </summary>
    public FieldDef Vendor = new FieldDef();
    public FieldDef POrder = new FieldDef();
    public FieldDef PEda = new FieldDef();
    public FieldDef KBan = new FieldDef();
    public FieldDef Bun = new FieldDef();
    public FieldDef Code = new FieldDef();
    public FieldDef Name = new FieldDef();
    public FieldDef Bumo = new FieldDef();
    public FieldDef VCode = new FieldDef();
    public FieldDef Opt = new FieldDef();
    public FieldDef AKubu = new FieldDef();
    public FieldDef AKubu2 = new FieldDef();
    public FieldDef FDate = new FieldDef();
    public FieldDef KDate = new FieldDef();
    public FieldDef APrice = new FieldDef();
    public FieldDef CRate = new FieldDef();
    public FieldDef Jitu = new FieldDef();
    public FieldDef Buy = new FieldDef();
    public FieldDef BuyGaku = new FieldDef();
    public FieldDef BuyTax = new FieldDef();
    public FieldDef TimeGaku = new FieldDef();
    public FieldDef VMTime = new FieldDef();
    public FieldDef Cons = new FieldDef();
    public FieldDef ConsGaku = new FieldDef();
    public FieldDef ConsTax = new FieldDef();
    public FieldDef LotName = new FieldDef();
    public FieldDef Hokan = new FieldDef();
    public FieldDef Keiri = new FieldDef();
    public FieldDef Sime = new FieldDef();
    public FieldDef DoFukusuu = new FieldDef();
    public FieldDef Himoku = new FieldDef();
    public FieldDef GakuJ = new FieldDef();
    public FieldDef Note = new FieldDef();
    public FieldDef Seiban = new FieldDef();
    public FieldDef BEda = new FieldDef();
    public FieldDef PayOrder = new FieldDef();
    public FieldDef PayeeCode = new FieldDef();
    public FieldDef TaxRate = new FieldDef();

    /// <summary>
    /// Sets the view's table name, translated caption and aggregate-view kind; dbLib goes to the
    /// base class.
    /// </summary>
    public PurchaseSummaryView(SqlBuilder dbLib) :base(dbLib)
    {
      TableName = "VKAIK";
      TableCaption = MessageTranslator.TransMsg(753);
      TableKind = TTableKind.ViewShuukei;
    }

    /// <summary>
    /// Comma-separated names of the columns the view exposes; the SELECT built in ViewSelect
    /// produces a column under each of these names.
    /// </summary>
    public override string ViewList { get { return "VENDOR,PORDER,PEDA,BUN,KBAN,CODE,NAME,BUMO,VCODE,OPT,AKUBU,AKUBU2,FDATE,KDATE,APRICE,CRATE,JITU,BUY,BUYGAKU,BUYTAX,TIMEGAKU,VMTIME,CONS,CONSGAKU,CONSTAX,LOTNAME,HOKAN,KEIRI,SIME,DOFUKUSUU,HIMOKU,GAKUJ,NOTE,SEIBAN,BEDA,PAYORDER,PAYEECODE,TAXRATE"; } }

    /// <summary>
    /// Builds the whole SELECT text each time it is read, from current IdSource settings, so
    /// changes to those settings show up on the next read.
    /// </summary>
    public override string ViewSelect
    {
      get
      {
        string jyoken;
        Func<bool, string, WhenThenPair, List<WhenThenPair>, string> caseF;
        Func<string, bool> kubuMatch;
        Func<string, string, string, string> selectF;

        // Kind filter: when no kind list is configured, the list A,G,I,J,K,N,T is used, and
        // MakeAKubuJyokenStr turns the list into the condition.
        jyoken = this.IdSource.KaikJituKubu;
        if (TextExtensions.isNull(jyoken))
        {
          jyoken = "A,G,I,J,K,N,T";
        }
        jyoken = Database.MakeAKubuJyokenStr(jyoken, "");

        string jyoken2 = "";
        // Optional secondary-kind exclusion, built only when IdSource is ready and has a value.
        // Each token cut off the front by CutStr adds one NotEqOrNull test on AKUBU2, and a final
        // IsNull test is ORed on. For the tokens X and Y the result is " and (AKUBU2 test X and
        // AKUBU2 test Y or AKUBU2 null)". Because AND binds before OR, a null AKUBU2 passes even
        // when the other tests fail.
        if (this.IdSource.IsReady && TextExtensions.isNotNull(IdSource.KaikJituKubuHojyo))
        {
          string hen;
          string sWork = IdSource.KaikJituKubuHojyo;
          hen = Utils.CutStr(ref sWork);
          jyoken2 = " and (" + Database.NotEqOrNull("AKUBU2", SQL.MojiIns(hen));
          while (TextExtensions.isNotNull(sWork))
          {
            hen = Utils.CutStr(ref sWork);
            jyoken2 = jyoken2 + " and " + Database.NotEqOrNull("AKUBU2", SQL.MojiIns(hen));
          }
          jyoken2 = jyoken2 + " or " + SQL.IsNull("AKUBU2", false) + ")";
        }

        // Builds a CASE from the pair list. When prepend is true, it inserts first at the front of
        // the caller's list, which changes that list, so this pair is tested before all the
        // others.
        caseF = (prepend, elseValue, first, pairs) =>
        {
          if (prepend)
            pairs.Insert(0, first);
          return this.Database.SQL.Case("", pairs, elseValue);
        };

        // True only when the kind string reports a position above zero for both K and M. This
        // tests the configured KaikJituKubu itself, not the default list used for jyoken.
        kubuMatch = kubu => TextExtensions.Pos(kubu, "K", false) > 0 && TextExtensions.Pos(kubu, "M", false) > 0;

        selectF = (prefix, kubuColumns, sourceTable) =>
        {
          // The kind filter and the optional AKUBU2 clause are joined and passed through KakkoChk
          // before being ANDed with the join conditions in kwhere.
          string jyokenAll = this.Utils.KakkoChk(jyoken + jyoken2);
          bool specify = kubuMatch(this.IdSource.KaikJituKubu);
          // FDATE is blanked for kind K rows and KDATE for kind M rows; otherwise both carry
          // s.FDATE. APRICE adds time cost to the unit price. With GAKUJ 0, or GAKUJ 2 and
          // JITU0<=JITU, the cost is divided by JITU0; with GAKUJ 1, or GAKUJ 2 and JITU0>JITU, it
          // is divided by JITU; otherwise the full cost is added. Example: APRICE 100, VMTIME 2,
          // RATE 50, GAKUJ 0, JITU0 4 gives 100+100/4=125. When K and M are both configured, kind
          // M rows are matched first and get 0. Rows with DOFUKUSUU=5 put their quantity, amount
          // and tax in CONS, CONSGAKU and CONSTAX and zero the BUY columns; all other rows do the
          // reverse. TAXRATE is TAX/KOUNYUUGAKU*100, rounded, or 0 when KOUNYUUGAKU is 0; for
          // example, TAX 10 on 100 gives 10.
          string kselect = "Select s.VENDOR, s.PORDER, s.PEDA, s.BUN, s.KBAN, s.CODE, n.NAME, s.BUMO, s.VCODE, s.OPT, " + kubuColumns
             + this.Database.SQL.Case("", new WhenThenPair("s.AKUBU=" + this.Database.QuoteValue("K"), this.Database.QuoteValue("")), "s.FDATE") + " as FDATE,"
             + this.Database.SQL.Case("", new WhenThenPair("s.AKUBU=" + this.Database.QuoteValue("M"), this.Database.QuoteValue("")), "s.FDATE") + " as KDATE,"
             + caseF(specify, "cast(s.APRICE+(s.VMTIME*s.RATE)" + this.Database.DecimalTypeSuffix(IdSource.PeriodTanka),
                  new WhenThenPair("s.AKUBU=" + this.Database.QuoteValue("M"), "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodTanka)),
                  new List<WhenThenPair> {
                new WhenThenPair(" (" + this.Database.NotEqOrNull("s.JITU0", "0") + " and (i.GAKUJ=0 or (i.GAKUJ=2 and s.JITU0<=s.JITU)))", "cast(s.APRICE+(s.VMTIME*s.RATE/s.JITU0)" + this.Database.DecimalTypeSuffix(IdSource.PeriodTanka)),
                new WhenThenPair("(" + this.Database.NotEqOrNull("s.JITU", "0") + " and (i.GAKUJ=1 or (i.GAKUJ=2 and s.JITU0>s.JITU)))", "cast(s.APRICE+(s.VMTIME*s.RATE/s.JITU)" + this.Database.DecimalTypeSuffix(IdSource.PeriodTanka))}) + " as APRICE,\r\n"
             + "cast(s.CRATE" + this.Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + " as " + CRate.Name + ", cast(" + prefix + "s.JITU" + this.Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Jitu.Name + ", "
             + this.Database.SQL.Case("", new WhenThenPair("n.DOFUKUSUU=5", "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodVol)), "cast(" + prefix + "s.JITU0" + this.Database.DecimalTypeSuffix(IdSource.PeriodVol)) + " as BUY,"
             + this.Database.SQL.Case("", new WhenThenPair("n.DOFUKUSUU=5", "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)), "cast(" + prefix + "(s.KOUNYUUGAKU + (s.VMTIME * s.RATE))" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)) + " as BUYGAKU,"
             + this.Database.SQL.Case("", new WhenThenPair("n.DOFUKUSUU=5", "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)), "cast(" + prefix + "s.TAX" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)) + " as BUYTAX,"
                                       + "cast(" + prefix + "s.VMTIME * s.RATE" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as TIMEGAKU, "
                                       + "cast(" + prefix + "s.VMTIME" + this.Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + VMTime.Name + ", "
             + this.Database.SQL.Case("", new WhenThenPair("n.DOFUKUSUU=5", "cast(" + prefix + "s.JITU0" + this.Database.DecimalTypeSuffix(IdSource.PeriodVol)), "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodVol)) + " as CONS,"
             + this.Database.SQL.Case("", new WhenThenPair("n.DOFUKUSUU=5", "cast(" + prefix + "(s.KOUNYUUGAKU + (s.VMTIME * s.RATE))" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)), "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)) + " as CONSGAKU,"
             + this.Database.SQL.Case("", new WhenThenPair("n.DOFUKUSUU=5", "cast(" + prefix + "s.TAX" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)), "cast(0" + this.Database.DecimalTypeSuffix(IdSource.PeriodGaku)) + " as CONSTAX, s.LOTNAME, s.HOKAN, s.KEIRI, e.SIME, n.DOFUKUSUU, s.HIMOKU, i.GAKUJ, s.NOTE, s.SEIBAN, s.BEDA,s.PAYORDER, e.PAYEECODE,"
             + "cast(case when s.KOUNYUUGAKU<>0 then ROUND(s.TAX / s.KOUNYUUGAKU * 100," + IdSource.PeriodTaxRate.ToString() + ") else 0 end" + this.Database.DecimalTypeSuffix(IdSource.PeriodTaxRate) + " as TAXRATE";
          // The inner query takes activity columns from sourceTable and SEIBAN, BEDA and OPT from
          // the slip table. The left join on PORDER, PEDA and KBAN keeps activity rows that have
          // no slip. The item set i unions item rows with each CODE/BUMO pair of sourceTable that
          // has no item row, giving such pairs GAKUJ 0, so every activity row can still join to i.
          string kfrom = "From (Select a.VENDOR,a.PORDER,a.PEDA,a.BUN,a.KBAN,a.CODE,a.BUMO,a.VCODE,a.AKUBU,a.AKUBU2,a.FDATE,a.APRICE,a.CRATE,a.JITU,a.JITU0,a.KOUNYUUGAKU,a.TAX,"
             + "a.VMTIME,a.LOTNAME,a.HOKAN,a.KEIRI,a.NOTE,a.RATE,s.SEIBAN,s.BEDA,s.OPT,a.PAYORDER,a.HIMOKU From " + sourceTable + " a left join " + AppStartup.SlipTbl + " s "
             + "on a.PORDER=s.PORDER and a.PEDA=s.PEDA and a.KBAN=s.KBAN) s,\r\n"
             + "(" + this.Database.MakeUnionSQLStr("union", new string[] { "Select CODE,BUMO,GAKUJ from " + AppStartup.ItemTbl, "Select CODE,BUMO,0 from " + sourceTable + " where not exists(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + sourceTable + ".CODE and BUMO=" + sourceTable + ".BUMO)" }, "") + ") i,\r\n"
             + AppStartup.HeadTbl + " n," + AppStartup.SectTbl + " e";
          // Joins the aliases by code and section: a row is kept only if its VENDOR is not null,
          // matches a section's BUMO, and that section's SIME passes the NotEqOrNull test against
          // 0.
          string kwhere = " where " + jyokenAll + "\r\n"
             + " and (s.CODE=i.CODE)and(s.BUMO=i.BUMO)and(s.CODE=n.CODE)and(e.BUMO=s.VENDOR)and("
               + this.Database.NotEqOrNull("e.SIME", "0") + ")and(" + this.Database.IsNotNull("s.VENDOR", false) + ")";
          return kselect + "\r\n" + kfrom + "\r\n" + kwhere;
        };

        // The activity table is the source, and kind columns are selected straight through.
        return selectF("", " s.AKUBU, s.AKUBU2,", AppStartup.SActTbl);
      }
    }
  }
}

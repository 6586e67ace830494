/*
 * Builds the column definitions and the SELECT text for the VURIK summary view. setFieldAll
 * describes each output column, and the short alias string passed to most fields matches the table
 * alias that column is read from in ViewSelect. ViewSelect first turns two IdSource account-kind
 * settings into WHERE fragments. A local function then joins the RActTbl rows (r) with HeadTbl
 * (h), CustTbl (c) and a derived item set (i), casts amounts to configured decimal precision and
 * derives a tax-rate percentage. Init adds nothing beyond SelectView.
 */
using System;
using System.Collections.Generic;

namespace AlneNix {
    public class SalesSummaryView : SelectView {
        public FieldDef SkyOrder = new FieldDef();
        public FieldDef SOrder = new FieldDef();
        public FieldDef SEda = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Name = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef CCode = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef AKubu = new FieldDef();
        public FieldDef AKubu2 = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef APrice = new FieldDef();
        public FieldDef CRate = new FieldDef();
        public FieldDef Discount = new FieldDef();
        public FieldDef Jitu = new FieldDef();
        public FieldDef Jitu0 = new FieldDef();
        public FieldDef UriageGaku = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef Nouba = new FieldDef();
        public FieldDef LotName = new FieldDef();
        public FieldDef iPOrder = new FieldDef();
        public FieldDef ItemBranchNo = new FieldDef();
        public FieldDef ItemPartNo = new FieldDef();
        public FieldDef Keiri = new FieldDef();
        public FieldDef Sime = new FieldDef();
        public FieldDef Himoku = new FieldDef();
        public FieldDef GakuJ = new FieldDef();
        public FieldDef TaxRate = new FieldDef();
        public FieldDef Note = new FieldDef();
        public SalesSummaryView(SqlBuilder dbLib) : base(dbLib) {
            TableName = "VURIK";
            TableCaption = MessageTranslator.TransMsg(787);
            // No TableType is assigned here, unlike the receipt classes, so the value comes from
            // the base class.
            TableKind = TTableKind.ViewShuukei;
        }
        public override void setFieldAll() {
            base.setFieldAll();
            SkyOrder.SetField(  MessageTranslator.TransMsg(44428), TFieldKind.UnKind, TFieldType.String,       IdSource.OrderLen, 0, false,   null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,"", "", "", "", null, null);
            // The "r", "h" and "i" strings given to these fields match the aliases r, h and i in
            // ViewSelect; for example, Name uses "h" because the view reads h.NAME.
            SOrder.SetField(    MessageTranslator.TransMsg(3226),  "r",TFieldKind.UnKind, TFieldType.String,       IdSource.OrderLen, 0, false,   null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,"", "", "", "");
            SEda.SetFieldFromField(Teigi.Rece.SEda,     MessageTranslator.TransMsg(2278),TFieldKind.UnKind, TFieldType.Unknown,    0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"r");
            Bun.SetField(       MessageTranslator.TransMsg(3255),     "r",TFieldKind.UnKind, TFieldType.Int,          0, 0, false,      0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,"", "", "", "");
            Code.SetField(      MessageTranslator.TransMsg(1739),    "r",TFieldKind.UnKind, TFieldType.String,       IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 000, null, System.Windows.Forms.ImeMode.Off,"", "","","");
            Name.SetField(      MessageTranslator.TransMsg(1740),    "h",TFieldKind.UnKind, TFieldType.String,       IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,"","","","");
            Hokan.SetField(     MessageTranslator.TransMsg(3361),   "r",TFieldKind.UnKind, TFieldType.String,       IdSource.BumoLen, 0,  false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 000, null, System.Windows.Forms.ImeMode.Off,"","","","");
            CCode.SetField(     MessageTranslator.TransMsg(3343),   "r",TFieldKind.UnKind, TFieldType.String,       IdSource.CodeLen, 0,  false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,"","","","");
            Cust.SetField(      MessageTranslator.TransMsg(3316),    "r",TFieldKind.UnKind, TFieldType.String,       IdSource.BumoLen, 0,  false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 000, null, System.Windows.Forms.ImeMode.Off,"","","","");
            AKubu.SetFieldFromField(Teigi.RAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown,0,0,false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl,"", "","","",null,"r");
            AKubu2.SetFieldFromField(Teigi.RAct.AKubu2,MessageTranslator.TransMsg(3105),TFieldKind.UnKind, TFieldType.Unknown,0,0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl,"","","","",null,"r");
            FDate.SetField(     MessageTranslator.TransMsg(3369),   "r",TFieldKind.UnKind, TFieldType.String,       9, 0, false,      null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 000, null, System.Windows.Forms.ImeMode.Off,"", "", "", "");
            APrice.SetField(    MessageTranslator.TransMsg(3366),  "r",TFieldKind.UnKind, TFieldType.Decimal,      IdSource.NumKeta, 0, false,   0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFTank, 000, null, System.Windows.Forms.ImeMode.Off,"", "","","");
            CRate.SetFieldFromField(Teigi.RAct.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0,0,false,    null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"r");
            Discount.SetField(  MessageTranslator.TransMsg(3367),"r",TFieldKind.UnKind, TFieldType.Decimal,      IdSource.NumKeta, 0,  false,    0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 000, null, System.Windows.Forms.ImeMode.Off, "", "","","");
            Jitu.SetFieldFromField(Teigi.RAct.Jitu, MessageTranslator.TransMsg(3283), TFieldKind.UnKind, TFieldType.Unknown,0,0,false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"r");
            Jitu0.SetFieldFromField(Teigi.RAct.Jitu0, MessageTranslator.TransMsg(3380), TFieldKind.UnKind, TFieldType.Unknown,0,0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"r");
            UriageGaku.SetField(MessageTranslator.TransMsg(17275),"r",TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,    0,false,    0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 000, null, System.Windows.Forms.ImeMode.Off, "", "","","");
            Tax.SetField(       MessageTranslator.TransMsg(3286),     "r",TFieldKind.UnKind, TFieldType.Decimal,     IdSource.NumKeta,  0,false,  0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFTax,000, null, System.Windows.Forms.ImeMode.Off, "", "","","");
            Nouba.SetField(     MessageTranslator.TransMsg(3238),   "r",TFieldKind.UnKind, TFieldType.String,       IdSource.BumoLen, 0,  false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 000, null, System.Windows.Forms.ImeMode.Off, "", "","","");
            Keiri.SetField(     MessageTranslator.TransMsg(15922),   "r",TFieldKind.UnKind, TFieldType.Int,          0, 0,  false,  0, TRequired.NullOK, TNotNull.NullOK, Keiri.Name + " in(0,1,2,9)", "", TFieldTp.tpNon, 000, 
                                            new List<ChoiceItem>{new ChoiceItem(0,MessageTranslator.TransMsg(17880),""),new ChoiceItem(1,MessageTranslator.TransMsg(32091),""), new ChoiceItem(2,MessageTranslator.TransMsg(32092),"")},
                                            System.Windows.Forms.ImeMode.Off, "", "", "", "");
            // Sime is set as an IntParam without an alias, although the view reads c.SIME; 31 sits
            // where other fields pass 0 or null, and the check limits values to 0 through 31.
            Sime.SetField(      MessageTranslator.TransMsg(3197),    TFieldKind.IntParam, TFieldType.Int,          0, 0,  false,31, TRequired.NullOK, TNotNull.NullOK,   Sime.Name+" Between 0 and 31", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            Himoku.SetFieldFromField( Teigi.Item.Himoku,MessageTranslator.TransMsg(2248),TFieldKind.UnKind, TFieldType.Unknown,0,   0,false, null, TRequired.NullOK, TNotNull.Misettei, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"i");
            GakuJ.SetFieldFromField( Teigi.Item.GakuJ, MessageTranslator.TransMsg(32121),TFieldKind.UnKind, TFieldType.Unknown,0,    0,false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"i");
            // The view does not read a stored rate; it computes TaxRate from r.TAX and
            // r.URIAGEGAKU, and the check only rejects negative values.
            TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate,MessageTranslator.TransMsg(24113), TFieldKind.FloatRitu,TFieldType.Decimal,0,0,false,0,TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", "", TFieldTp.tpTaxRate, 000, null, System.Windows.Forms.ImeMode.Off,      "", "", "","",null,"");
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown,  0, 0, false,   null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.NoControl, "", "", "","",null,"r");
        }
        public override string ViewSelect {
            get {
                // kbu drives the AKUBU filter, and kbv lists the AKUBU2 values to exclude; both
                // come from IdSource settings.
                string kbu = IdSource.UrikJituKubu, kbv = IdSource.UrikJituKubuHojyo;
                // The resulting text is appended to the WHERE clause through Database.AndPlus,
                // together with ExtraCondition.
                string AccountKindCondition = Database.MakeAKubuJyokenStr(kbu, "");

                string ExtraCondition = "";
                // The do-while runs at least once only when kbv has content; each Utils.CutStr
                // call takes the next item off kbv through the ref parameter, so the loop ends
                // once kbv is used up. Each item adds a NotEqOrNull test on AKUBU2, joined by AND;
                // with two items A and B the chain holds two such tests, one for each quoted
                // value.
                if (TextExtensions.isNotNull(kbv)) {
                    do {
                        string AKubun = Utils.CutStr(ref kbv);
                        ExtraCondition = Database.PlusAnd(ExtraCondition) + Database.NotEqOrNull("AKUBU2", SQL.MojiIns(AKubun));
                    } while (!TextExtensions.isNull(kbv));

                    // Bracketing the AND chain and then ORing AKUBU2 IS NULL keeps rows that have
                    // no AKUBU2; the outer KakkoChk lets the whole test be ANDed onto the WHERE
                    // clause as a single unit.
                    ExtraCondition = Utils.KakkoChk(ExtraCondition) + " or " + SQL.IsNull("AKUBU2", false);
                    ExtraCondition = Utils.KakkoChk(ExtraCondition);
                }
                //ビューの定義
                string BuildSelectSql(string amountPrefix, string akubuColumns, string actTable) {
                    // The local function takes three values: amountPrefix is written directly
                    // before r.URIAGEGAKU, r.TAX, r.JITU and r.JITU0; akubuColumns is spliced
                    // between r.CUST, and r.FDATE, so it must end with a comma; actTable names the
                    // table aliased r. The only call passes an empty prefix.
                    return "Select  r.SKYORDER,r.SORDER,r.SEDA,r.BUN,r.CODE,h.NAME,r.HOKAN,r.CCODE,r.CUST," + akubuColumns + "r.FDATE," +
                           $"cast(r.APRICE{Database.DecimalTypeSuffix(IdSource.PeriodTanka)} as {APrice.Name},"      +
                                 $"cast(r.CRATE{Database.DecimalTypeSuffix(IdSource.PeriodCurrRate)} as {CRate.Name},\r\n" +
                           $"cast(r.DISCOUNT{Database.DecimalTypeSuffix(IdSource.PeriodGaku)} as {Discount.Name},"   +
                                 $"cast({amountPrefix}r.URIAGEGAKU{Database.DecimalTypeSuffix(IdSource.PeriodGaku)} as {UriageGaku.Name}," +
                                 $"cast({amountPrefix}r.TAX{Database.DecimalTypeSuffix(IdSource.PeriodGaku)} as {Tax.Name},"               +
                                 $"cast({amountPrefix}r.JITU{Database.DecimalTypeSuffix(IdSource.PeriodVol)} as {Jitu.Name},"              +
                                 $"cast({amountPrefix}r.JITU0{Database.DecimalTypeSuffix(IdSource.PeriodVol)} as {Jitu0.Name},"            +
                           $"cast(case when r.URIAGEGAKU<>0 then ROUND(r.TAX / r.URIAGEGAKU * 100," + IdSource.PeriodTaxRate + ") else 0 end" + Database.DecimalTypeSuffix(IdSource.PeriodTaxRate) +
                                 $" as {TaxRate.Name}," +
                           $"r.NOUBA,r.KEIRI,c.SIME,i.HIMOKU,i.GAKUJ,r.NOTE"
                         + "\r\n"
                         + $" From {actTable} r,{AppStartup.HeadTbl} h,{AppStartup.CustTbl} c,("
                         + Database.MakeUnionSQLStr("union", 
                              new string[] { 
                                  $"Select HOKAN,BUMO,GAKUJ,HIMOKU,CODE from {AppStartup.ItemTbl}",
                                  $"Select {Database.MojiIns_Cast("")} as HOKAN,MAINBUMO as BUMO,0 as GAKUJ,0 as HIMOKU,CODE from {AppStartup.HeadTbl}" +
                                    $" where not exists(Select CODE from {AppStartup.ItemTbl} where CODE={AppStartup.HeadTbl}.CODE and BUMO={AppStartup.HeadTbl}.MAINBUMO)"
                              },"") + ") i"
                         + "\r\n"
                         + " Where  (r.CODE=h.CODE)and(r.CODE=i.CODE)\r\n"
                         + " and ( (i.CODE=h.CODE and i.BUMO=h.MAINBUMO and h.DOFUKUSUU in (0,1,2))\r\n"
                         + $" or(r.CODE=i.CODE and r.HOKAN=i.HOKAN and i.CODE=h.CODE and h.DOFUKUSUU in (3,4,5))\r\n"
                         + $" or(i.CODE=h.CODE and i.BUMO=h.MAINBUMO and {Database.NotEqOrNull("r.HOKAN","i.HOKAN")} and h.DOFUKUSUU in (3,4,5)) )\r\n"
                         + $" and (r.CUST=c.CUST and {Database.IsNotNull("r.CUST", false)} and {Database.NotEqOrNull("c.SIME","0")} )\r\n"
                         + $"{Database.AndPlus(AccountKindCondition)}{Database.AndPlus(ExtraCondition)}\r\n"
                         + $" and {AppStartup.LedgerDb.NotEqOrNull("r.NYUKINJYOGAI", "9")}  ";
                }
                // The view reads RActTbl with AKUBU and AKUBU2 taken straight from r and no sign
                // prefix on the amount and volume columns.
                return BuildSelectSql("", " r.AKUBU, r.AKUBU2,", AppStartup.RActTbl);
            }
        }
        public override void Init() {
            // Nothing is added to SelectView's initialisation, so no key is defined for the view
            // here.
            base.Init();
        }
    }
}

/*
 * Describes the columns, keys and SQL of several tables and views: each class configures its
 * FieldDef members in setFieldAll, sets indexes in Init, and names its table and kind in the
 * constructor. SlipHikiView merges slip rows and allocation rows into one result through a SQL
 * union. SeibanTreeView wraps that union and keeps only the rows that match a tree set built by
 * Database.MakeWithKuTreeSeib. SeibanControl and CalendarTable2 are plain tables whose repeated
 * columns (PV1 onward, WdayNum1 to WdayNum31) are generated in loops. CalendarLog extends the
 * calendar table with log fields and its own key, and CalendarView exposes that log through
 * MakeLogViewSQL. Each setFieldAll calls its base setup first, except CalendarLog's, which calls
 * it last.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix {
  //======================================
  //3 製造指示テーブルVMSEI
  //======================================
  /// <summary>
  ///  製造指示テーブルVMSEI
  /// </summary>
  public class SlipHikiView : SelectView {
    /// <summary>
    /// The thirty fields are declared in the same order as the thirty columns each branch of
    /// ViewSelect returns, from KB through HID. A SQL union pairs columns by position, so a new
    /// column has to be added to both branches at the same place. KB carries the branch marker: 1
    /// for slip rows and 2 for allocation rows.
    /// </summary>
    public FieldDef KB = new FieldDef();
    public FieldDef POrder = new FieldDef();
    public FieldDef PEda = new FieldDef();
    public FieldDef Code = new FieldDef();
    public FieldDef Bumo = new FieldDef();
    public FieldDef WCode = new FieldDef();
    public FieldDef Vendor = new FieldDef();
    public FieldDef Seiban = new FieldDef();
    public FieldDef BEda = new FieldDef();
    public FieldDef Name = new FieldDef();
    public FieldDef BumoName = new FieldDef();
    public FieldDef VendorName = new FieldDef();
    public FieldDef KCode = new FieldDef();
    public FieldDef KoName = new FieldDef();
    public FieldDef NDate = new FieldDef();
    public FieldDef KVol = new FieldDef();
    public FieldDef KVol0 = new FieldDef();
    public FieldDef HVol = new FieldDef();
    public FieldDef TJitu = new FieldDef();
    /// <summary>
    /// iPOrder, iEda, iBun, fromPS and PickVol come only from the allocation table. The slip branch
    /// of ViewSelect returns N'' for IPORDER and null for the other four, so slip rows always show
    /// them empty.
    /// </summary>
    public FieldDef iPOrder = new FieldDef();
    public FieldDef iEda = new FieldDef();
    public FieldDef iBun = new FieldDef();
    public FieldDef fromPS = new FieldDef();
    public FieldDef PickVol = new FieldDef();
    public FieldDef DoSeiban = new FieldDef();
    public FieldDef DoRirekiKo = new FieldDef();
    public FieldDef DoRirekiOya = new FieldDef();
    public FieldDef LINKSLIP = new FieldDef();
    public FieldDef DoFukusuu = new FieldDef();
    /// <summary>
    /// HID is k.HID for allocation rows and the constant 0 for slip rows.
    /// </summary>
    public FieldDef HID = new FieldDef();

    /// <summary>
    /// 項目設定
    /// </summary>
    public override void setFieldAll() {
      // The base setup runs before any field here is configured, so the definitions below are
      // applied after whatever SelectView sets up.
      base.setFieldAll();

      // KB, POrder and PEda are the only fields marked TFieldTp.tpKeyField. If a slip row and an
      // allocation row share PORDER and PEDA, only KB (1 or 2) tells them apart in the union
      // result.
      KB.SetFieldFromField(Teigi.FieldMaster.KBan,
                  MessageTranslator.TransMsg(3024) /* "指示区分" */, TFieldKind.UnKind,
                  TFieldType.Unknown,0, 0, true, 0,
                  TRequired.NullNG, TNotNull.NullNG, null, "",
                  TFieldTp.tpKeyField, 0, null, ImeMode.Off, null,
                  null, null, "", null, "");
      POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3226) /* "製造指示番号" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, null,
                              TRequired.NullNG, TNotNull.NullNG, "", "",
                              TFieldTp.tpKeyField, 0, null, ImeMode.NoControl,
                              null, null, null, MessageTranslator.TransMsg(1033) /* "枝番" */, null, "");
      PEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(2278) /* "枝番号" */, TFieldKind.UnKind,
                                TFieldType.Unknown, 0, 0, true, null,
                                TRequired.NullNG, TNotNull.NullNG, "", "",
                                TFieldTp.tpKeyField, 0, null, ImeMode.NoControl,
                                null, null, null, MessageTranslator.TransMsg(1033) /* "枝番" */, null, "");
      // Code uses the same HeadCode definition as KCode. For slip rows it is s.CODE. For
      // allocation rows it is k.OYACODE, while k.CODE goes to KCode, so in those rows the two
      // fields come from different columns.
      Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739) /* "品番" */, TFieldKind.UnKind,
                          TFieldType.Unknown, 0, 0, false, null,
                          TRequired.NullNG, TNotNull.NullNG, "", "",
                          TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                          null, null, "", null, "");
      Bumo.SetFieldFromField(Teigi.Item.Bumo, MessageTranslator.TransMsg(1916) /* "工程コード" */, TFieldKind.UnKind,
                            TFieldType.Unknown, 0, 0, true, null,
                            TRequired.NullNG, TNotNull.NullNG, "", "",
                            TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                            null, null, "", null, "");
      // WCode is the only SetFieldFromField call in this class with a nonzero length,
      // IdSource.WCodeLen, and its default is the text "NONE" rather than null.
      WCode.SetFieldFromField(Teigi.Kout.WCode, MessageTranslator.TransMsg(3065) /* "作業コード" */, TFieldKind.UnKind,
                              TFieldType.Unknown, IdSource.WCodeLen, 0, false, "NONE",
                              TRequired.NullOK, TNotNull.NullNG, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, MessageTranslator.TransMsg(13777) /* "=ノーティーチ作業" */, null, "");
      // Vendor is typed tpChkCode, unlike the neighbouring code fields, which use tpNon. Its name
      // comes from the second join on the section table (alias sv) in ViewSelect, and allocation
      // rows return N'' for it.
      Vendor.SetFieldFromField(Teigi.Item.Vendor, MessageTranslator.TransMsg(13968) /* "委託先コード" */, TFieldKind.UnKind,
                                TFieldType.Unknown, 0, 0, false, null,
                                TRequired.NullNG, TNotNull.NullNG, "", "",
                                TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null,
                                null, null, "", null, "");
      // Seiban and BEda are NullOK on both flags. Slip rows take s.SEIBAN, while allocation rows
      // get one of two fixed strings chosen by k.DOSEIBAN. When it is 0 they get the "FMRP"
      // literal; for any other value, including null (the comparison is then unknown and falls to
      // else), they get the "Mihikiate" literal.
      Seiban.SetFieldFromField(Teigi.Seib.Seiban, MessageTranslator.TransMsg(2277) /* "製番" */, TFieldKind.UnKind,
                                TFieldType.Unknown, 0, 0, false, null,
                                TRequired.NullOK, TNotNull.NullOK, "", "",
                                TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                                null, null, "", null, "");
      BEda.SetFieldFromField(Teigi.Seib.BEda, MessageTranslator.TransMsg(12880) /* "部品枝番" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, "", null, "");
      Name.SetFieldFromField(Teigi.Head.Name, MessageTranslator.TransMsg(1740) /* "品名" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, null,
                              TRequired.Misettei, TNotNull.Misettei, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              "", "", "", null, "");
      // Unlike the fields around it, BumoName is built with SetField, which takes no Teigi
      // definition, so type and length are given here: TFieldType.String with IdSource.CompLen.
      // VendorName does the same, and KoName uses IdSource.NameLen.
      BumoName.SetField(MessageTranslator.TransMsg(3225) /* "工程名称" */, TFieldKind.UnKind,
                            TFieldType.String, IdSource.CompLen, 0, false, null,
                            TRequired.NullOK, TNotNull.NullOK, "", "",
                            TFieldTp.tpNon, 0, null, ImeMode.Off, "", "",
                            "", MessageTranslator.TransMsg(899) /* "文字列" */, null, null);
      VendorName.SetField(MessageTranslator.TransMsg(13969) /* "委託先名称" */, TFieldKind.UnKind,
                          TFieldType.String, IdSource.CompLen, 0, false, null,
                          TRequired.NullOK, TNotNull.NullOK, "", "",
                          TFieldTp.tpNon, 0, null, ImeMode.On, "", "",
                          "", "", null, null);
      // KCode copies the same HeadCode definition as Code but with its own caption. It is filled
      // only for allocation rows, from k.CODE, and is N'' on slip rows.
      KCode.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1808) /* "子品番" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullNG, TNotNull.NullNG, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, "", null, "");
      KoName.SetField(MessageTranslator.TransMsg(18259) /* "子品名" */, TFieldKind.UnKind,
                            TFieldType.String, IdSource.NameLen, 0, false, null,
                            TRequired.NullOK, TNotNull.NullOK, "", "",
                            TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "",
                            MessageTranslator.TransMsg(899) /* "文字列" */, null, null);

      NDate.SetFieldFromField(Teigi.Denp.NDate,MessageTranslator.TransMsg(3249) /* "所要日" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, null,
                              TRequired.NullNG, TNotNull.NullNG, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, null, null, "");
      // KVol, KVol0 and TJitu all copy Teigi.Denp.KVol and differ only in caption. KVol and TJitu
      // have a source column in both union branches, while allocation rows return null for KVol0
      // and for HVol.
      KVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(3227) /* "計画数" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0,true, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null,null, MessageTranslator.TransMsg(1034) /* "数量" */, null, "");
      KVol0.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(34632) /* "完成品数" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0,true, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null,null, MessageTranslator.TransMsg(1034) /* "数量" */, null, "");
      // HVol is the only field in this class given TFieldKind.FloatVol, TFieldType.Decimal and
      // TFieldTp.tpVol explicitly.
      HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15211) /* "引当数" */, TFieldKind.FloatVol,
                            TFieldType.Decimal, 0, 0,true, 0,
                            TRequired.NullOK, TNotNull.NullOK, "", "",
                            TFieldTp.tpVol, 0, null, ImeMode.Off, "", "",
                            "", MessageTranslator.TransMsg(39836) /* "引当指示数" */, null, "");
      TJitu.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0,true, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null,null, MessageTranslator.TransMsg(1034) /* "数量" */, null, "");

      // ----- 引当関連 -----
      iPOrder.SetFieldFromField(Teigi.TempFieldDefs.iPOrder, MessageTranslator.TransMsg(33702) /* "通し番号" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                              null, null, null, MessageTranslator.TransMsg(14051) /* "製造指示テーブル" */, null, "");
      iEda.SetFieldFromField(Teigi.TempFieldDefs.iEda, MessageTranslator.TransMsg(33703) /* "元枝番号" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, "", null, "");
      // iBun copies Teigi.Hiki.iEda, not a TempFieldDefs entry like iPOrder, iEda and fromPS. It
      // is the only field in this group flagged NullNG on both the required and not-null settings.
      iBun.SetFieldFromField(Teigi.Hiki.iEda, MessageTranslator.TransMsg(33704) /*"元分割番号" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullNG, TNotNull.NullNG, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, MessageTranslator.TransMsg(1079) /* "= 0 は分割なし" */, null, "");
      fromPS.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg(3024) /* "指示区分" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, MessageTranslator.TransMsg(15187) /* "=PS指示" */, null, "");
      // PickVol is the one allocation field typed TFieldTp.tpZaik, and slip rows return null for
      // it.
      PickVol.SetFieldFromField(Teigi.TempFieldDefs.PickVol,MessageTranslator.TransMsg(24519) /* "引当数量" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "",
                              null, null, "", null, "");


      // DoSeiban, DoRirekiKo, DoRirekiOya and DoFukusuu copy their Teigi.Denp definitions.
      // Allocation rows return k.DOSEIBAN, k.DORIREKIKO and k.DOFUKUSUU but a constant 0 for
      // DORIREKIOYA and LINKSLIP, so those two carry table values only on slip rows.
      DoSeiban.SetFieldFromField(Teigi.Denp.DoSeiban, MessageTranslator.TransMsg(15695) /* "製番単位引当" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, null, null, "");
      DoRirekiKo.SetFieldFromField(Teigi.Denp.DoRirekiKo,MessageTranslator.TransMsg(3119) /* "履歴引当，子品番に展開" */, TFieldKind.UnKind,
                              TFieldType.Unknown,0, 0, true, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, null, null, "");
      DoRirekiOya.SetFieldFromField(Teigi.Denp.DoRirekiOya, MessageTranslator.TransMsg(3118) /* "履歴引当，親品番を対象" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, null, null, "");
      // LINKSLIP offers exactly two choices: 0 with empty text, and 1 with a label and hint. Its
      // condition string limits stored values to the same set, so a value of 2 fails "in (0,1)".
      LINKSLIP.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33167) /* "手配和当帳連検索" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullOK, TNotNull.NullOK, LINKSLIP.Name +" in (0,1)", "",
                              TFieldTp.tpNon, 0, new List<ChoiceItem>(){
                                new ChoiceItem(0,"",""),
                                new ChoiceItem(1,MessageTranslator.TransMsg(7829) /* "ラベル印刷" */, MessageTranslator.TransMsg(33168) /* "連票での印刷を一回に抑える" */)}, ImeMode.NoControl, "", null,
                              null, "", null, "");
      DoFukusuu.SetFieldFromField(Teigi.Denp.DoFukusuu, MessageTranslator.TransMsg(13377) /* "複数引当" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                              null, null, null, null, "");
      // HID's caption is the literal "HID", not passed through MessageTranslator, so it stays the
      // same whatever TransMsg returns.
      HID.SetFieldFromField(Teigi.FieldMaster.ID, "HID", TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullOK, TNotNull.NullNG, "", "",
                              TFieldTp.tpNon,0, null, ImeMode.NoControl, "",
                              null, null, MessageTranslator.TransMsg(20551) /* "引当テーブル通し番号" */, null, "");

    }


    /// <summary>
    /// テーブルロード前の処理
    /// </summary>
    public override void Init() {
      // Nothing is added to the base initialisation. The view sets no PrimaryIndex or other index
      // of its own, unlike the table classes below.
      base.Init();
    }

    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="dbLib"></param>
    public SlipHikiView(SqlBuilder dbLib) : base(dbLib) {
      // The base constructor runs first, then these assignments follow it. SeibanTreeView's
      // constructor in turn overwrites the TableName and TableCaption set here.
      TableName = "VMSEI";
      TableCaption = MessageTranslator.TransMsg(40280) /* "製造指示 / 引当指示" */;
      TableKind = TTableKind.ViewTransaction;
    }

    /// <summary>
    /// ビューSELECT文
    /// </summary>
    public override string ViewSelect {
      // The SQL is built anew on every read of the property, so the table names from
      // AppStartup.SlipTbl, HeadTbl, SectTbl and HikiTbl are taken at call time.
      get {
        // The first branch reads slip rows with s.KBAN=0 and tags them 1, and the second reads
        // allocation rows and tags them 2. Column names of a SQL union come from the first branch,
        // so the second branch's alias KBAN still surfaces as KB, and "union" rather than "union
        // all" also drops exact duplicate rows. The section table is joined twice, as sb on BUMO
        // and sv on VENDOR. The left joins keep slip rows with no matching head or section row,
        // leaving their names null.
        return "select 1 as KB,\r\n" +
               " s.PORDER,s.PEDA,s.CODE,s.BUMO,s.WCODE,s.VENDOR,s.SEIBAN,s.BEDA,h.NAME,\r\n" +
               " sb.BNAME as BUMONAME,sv.BNAME  as VENDORNAME,N'' as KCODE,N'' as KONAME,\r\n" +
               " s.NDATE,s.KVOL,s.KVOL0,s.HVOL,s.TJITU,\r\n" +
               " N'' as IPORDER,null as IEDA,null as IBUN,null as FROMPS,null as PICKVOL,\r\n" +
               " s.DOSEIBAN,s.DORIREKIKO,s.DORIREKIOYA,s.LINKSLIP,s.DOFUKUSUU,0 as HID\r\n" +
               "from " + AppStartup.SlipTbl + " s\r\n" +
               " left join " + AppStartup.HeadTbl + " h on s.CODE=h.CODE\r\n" +
               " left join " + AppStartup.SectTbl + " sb on s.BUMO=sb.BUMO\r\n" +
               " left join " + AppStartup.SectTbl + " sv on s.VENDOR=sv.BUMO\r\n" +
               "where s.KBAN=0\r\n" +
              "union\r\n" +
               "select 2 as KBAN,\r\n" +
               " k.PORDER,k.PEDA,k.OYACODE,k.BUMO, k.WCODE,N'' as VENDOR,\r\n" +
               " (case when k.DOSEIBAN=0 then " + Database.MojiIns_Cast("FMRP") + " else " + Database.MojiIns_Cast("Mihikiate") + " end) as SEIBAN,\r\n"+
               " k.BEDA,N''  as NAME,\r\n" +
               " N'' as BUMONAME,N'' as VENDORNAME,k.CODE as KCODE,hk.NAME as KONAME,\r\n" +
               " k.NDATE,k.KVOL,null as KVOL0,null as HVOL,k.TJITU,\r\n" +
               " k.IPORDER,k.IEDA,k.IBUN,k.FROMPS,k.PICKVOL,\r\n" +
               " k.DOSEIBAN,k.DORIREKIKO,0 as DORIREKIOYA,0 as LINKSLIP,k.DOFUKUSUU,k.HID\r\n" +
               "from " + AppStartup.HikiTbl + " k\r\n" +
               " left join " + AppStartup.HeadTbl + " hk on k.CODE=hk.CODE\r\n" +
               "where " + Database.IsNull("k.IPORDER", false);
      }
    }
  }

  //======================================
  //4 製造指示テーブルVSESH
  //======================================
  /// <summary>
  ///  製造指示テーブルVSESH
  /// </summary>
  public class SeibanTreeView : SlipHikiView {


    /// <summary>
    /// 項目設定
    /// </summary>
    public override void setFieldAll() {
      // Adds no fields. The tree view exposes the same thirty FieldDefs as SlipHikiView, while the
      // extra columns its SQL returns (tree, lvl, usingseib, usingbeda, usingvol) have no FieldDef
      // in this class.
      base.setFieldAll();
    }

    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="dbLib"></param>
    public SeibanTreeView(SqlBuilder dbLib) : base(dbLib) {
      // Runs after SlipHikiView's constructor, so VSESH and its caption replace VMSEI, and
      // TableKind is set to the same value again.
      TableName = "VSESH";
      TableCaption = MessageTranslator.TransMsg(46243) /* "指示表示" */;
      TableKind = TTableKind.ViewTransaction;
    }

    /// <summary>
    /// ビューSELECT文
    /// </summary>
    public override string ViewSelect {
      get {
        // The whole SlipHikiView union becomes subquery m, joined to saiki on PORDER=koip and
        // PEDA=koed. This comma join with a where clause acts as an inner join: union rows with no
        // saiki match are dropped, and a row matching several saiki rows appears once per match.
        // The text from Database.MakeWithKuTreeSeib comes before the select, and the query only
        // works if it defines saiki. For example, a slip row with PORDER 100 and PEDA 2 is kept
        // only if saiki has a row with koip 100 and koed 2.
        return Database.MakeWithKuTreeSeib("", "", "", true) + "\r\n" +
               "select m.* ,tree,saiki.lvl,saiki.usingseib,saiki.usingbeda,saiki.usingvol \r\n" +
               "from (" + base.ViewSelect + ") m,saiki\r\n" +
               "where m.PORDER=saiki.koip and m.PEDA=saiki.koed";
      }
    }
  }

  //======================================
  //31 在庫テーブル
  //======================================
  /// <summary>
  ///  在庫テーブル
  /// </summary>
  public class SeibanControl : TransactionTable {

    /// <summary>
    /// 項目設定
    /// </summary>
    public override void setFieldAll() {
      // After the base TransactionTable setup, only the fields declared in this class are
      // configured, and PartVolumes is filled in the loop below.
      base.setFieldAll();
      Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739) /* "品番" */, TFieldKind.UnKind,
                        TFieldType.Unknown, 0, 0, false, null,
                        TRequired.NullNG, TNotNull.NullNG, "", "",
                        TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                        null, null, "", null, "");
      // Bumo here copies Teigi.FieldMaster.Bumo, not Teigi.Item.Bumo as in SlipHikiView, and
      // defaults to an empty string.
      Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916) /* "工程コード" */, TFieldKind.UnKind,
                        TFieldType.Unknown, 0, 0, false, "",
                        TRequired.NullNG, TNotNull.NullNG, "", "",
                        TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                        null, null, "", null, "");

      // Choice values run 0 to 9, then -1 to -3, then 11 to 15, so 10 is not among them. The list
      // is handed to SKubu below.
      var sek = new List<ChoiceItem>(){
        new ChoiceItem(0,MessageTranslator.TransMsg(3720) /* "自工程・主工程の場合" */, ""),
        new ChoiceItem(1,MessageTranslator.TransMsg(3721) /* "主工程・自工程の場合" */, ""),
        new ChoiceItem(2,MessageTranslator.TransMsg(37821) /* "自工程・工場出入の場合" */, ""),
        new ChoiceItem(3,MessageTranslator.TransMsg(3723) /* "主工程・損益工程不要" */, ""),
        new ChoiceItem(4,MessageTranslator.TransMsg(37822) /* "自工程・損益工程不要" */, ""),
        new ChoiceItem(5,MessageTranslator.TransMsg(3232) /* "工場出入" */, ""),
        new ChoiceItem(6,MessageTranslator.TransMsg(3724) /* "損益・工場出入" */, ""),
        new ChoiceItem(7,MessageTranslator.TransMsg(4200) /* "直送" */, ""),
        new ChoiceItem(8,MessageTranslator.TransMsg(2976) /* "消費" */, ""),
        new ChoiceItem(9,MessageTranslator.TransMsg(3726) /* "外注先直納" */, ""),
        new ChoiceItem(-1,MessageTranslator.TransMsg(37823) /* "(中止)外注先直送" */, ""),
        new ChoiceItem(-2,MessageTranslator.TransMsg(37824) /* "(中止)手配・自社へ受入" */, ""),
        new ChoiceItem(-3,MessageTranslator.TransMsg(37825) /* "(中止)手配・当社へ(転送)" */, ""),
        new ChoiceItem(11,MessageTranslator.TransMsg(37826) /* "直送・直送工程不要" */, ""),
        new ChoiceItem(12,MessageTranslator.TransMsg(25938) /* "在庫調整" */, ""),
        new ChoiceItem(13,MessageTranslator.TransMsg(45499) /* "完成アリ" */, ""),
        new ChoiceItem(14,MessageTranslator.TransMsg(45502) /* "合流なし移動移転" */, ""),
        new ChoiceItem(15,MessageTranslator.TransMsg(2277) /* "製番" */, ""),
      };

      // The "<=15" condition caps SKubu at the largest choice but sets no lower bound, so the
      // negative entries pass it: 12 and -2 are accepted, while 16 fails. SKubu is the second
      // column of the primary index.
      SKubu.SetFieldFromField(Teigi.FieldMaster.IntKubun,
                            MessageTranslator.TransMsg(3024), TFieldKind.UnKind,
                            TFieldType.Unknown, 0, 0, false, 0,
                            TRequired.NullNG, TNotNull.NullOK,
                            SKubu.Name + "<=15", "",
                            TFieldTp.tpSeikKubu, 36, sek, ImeMode.NoControl,
                            "", null, null, "", null, "");

      // NextBumo defaults to AppGlobals.NotNextBumo. Its description is assembled at setup time
      // from two translated messages with AppGlobals.NextBumoMsg between them.
      NextBumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(13374) /* "移動先工程" */, TFieldKind.UnKind,
                        TFieldType.Unknown, 0, 0, false, AppGlobals.NotNextBumo,
                        TRequired.NullNG, TNotNull.NullNG, "", "",
                        TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,
                        null, null, MessageTranslator.TransMsg(31960) /* "直送の場合，移動先工程（次工程）：" */ + AppGlobals.NextBumoMsg + MessageTranslator.TransMsg(13897) /* "を入力する" */, null, "");

      // This adds one completion-quantity column for each index from 1 to IdSource.Maxb, named
      // PV1, PV2 and so on, with a one-based suffix. With Maxb = 3, the columns are PV1, PV2 and
      // PV3.
      for (int i = 1; i <= IdSource.Maxb; i++) {
        // A new FieldDef is created on each pass, so every PV column is its own object in
        // PartVolumes.
        FieldDef em = new FieldDef();
        em.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(1176) /* "完成数" */ + i.ToString(), TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullNG, TNotNull.NullNG, "", "",
                              TFieldTp.tpSeikVol, 0, null, ImeMode.NoControl,
                              "", null, null, MessageTranslator.TransMsg(7663) /* "=ParCtlのValueで初期化" */, null, "");

        // The name is assigned after SetFieldFromField, so the column name is PV1, PV2 and so on,
        // while the caption is the translated text followed by the same number.
        em.Name = "PV" + i.ToString();
        PartVolumes.Add(em);
      }
      // Hokan copies Teigi.StockFieldDefinitions.Hokan, the only field here drawn from that set,
      // with an empty-string default.
      Hokan.SetFieldFromField(Teigi.StockFieldDefinitions.Hokan, MessageTranslator.TransMsg(3216) /* "引当順位" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, "",
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, MessageTranslator.TransMsg(15181) /* "引当指示データで一致なければ在庫参照" */, null, "");
      // SDKaku and SKaku share the IntParam definition, default to 0 and carry a ">=0" condition,
      // so a negative value fails it while 0 passes.
      SDKaku.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(13491) /* "支給月確定月数" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, 0,
                              TRequired.NullOK, TNotNull.NullOK, SDKaku.Name + ">=0", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, MessageTranslator.TransMsg(33160), null, "");
      SKaku.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(33161) /* "製造着手引当数凍結日数" */, TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, true, 0,
                              TRequired.NullOK, TNotNull.NullOK, SKaku.Name + ">=0", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                              null, null, MessageTranslator.TransMsg(33162), null, "");

      // Recover uses TFieldTp.tpNoKanzanVol rather than the tpSeikVol given to the PV columns,
      // though both copy the FloatVol definition.
      Recover.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3219) /* "ダウン品回収数" */, TFieldKind.UnKind,
                                TFieldType.Unknown, 0, 0, false, 0,
                                TRequired.NullOK, TNotNull.NullOK, "", "",
                                TFieldTp.tpNoKanzanVol, 0, null, ImeMode.NoControl,
                                 "", null, null, MessageTranslator.TransMsg(13776) /* "ダウン品回収データ表示での最新の回収数量" */, null, "");

    }
    /// <summary>
    /// These fields are declared after setFieldAll, but field initialisers run when the object is
    /// constructed. Every FieldDef therefore exists before setFieldAll or Init can touch it.
    /// </summary>
    public FieldDef Code = new FieldDef();
    public FieldDef Bumo = new FieldDef();
    public FieldDef SKubu = new FieldDef();
    public FieldDef NextBumo = new FieldDef();
    public FieldDef Hokan = new FieldDef();
    public FieldDef SDKaku = new FieldDef();
    public FieldDef SKaku = new FieldDef();
    public FieldDef Recover = new FieldDef();
    /// <summary>
    /// PartVolumes starts empty, and each setFieldAll call appends IdSource.Maxb entries, so it
    /// holds exactly Maxb fields only after a single call.
    /// </summary>
    public List<FieldDef> PartVolumes = new List<FieldDef>();

    /// <summary>
    /// テーブルロード前の処理
    /// </summary>
    public override void Init() {
      // Base initialisation runs first. Three indexes are then assigned and registered with
      // setIndexList.
      base.Init();

      // The primary index keys on Code, SKubu, Bumo and NextBumo in that order, and it is the only
      // index here built with true.
      PrimaryIndex = new IndexDef(new FieldDef[] {
        Code, SKubu, Bumo, NextBumo
      }, true);
      // Index1 holds the same four fields with SKubu moved last, so its leading columns are Code,
      // Bumo and NextBumo.
      Index1 = new IndexDef(new FieldDef[] {
        Code, Bumo, NextBumo, SKubu
      }, false);
      Index2 = new IndexDef(new FieldDef[] {  //登録日検索用
        InputDate
      }, false);
      // setIndexList is called once, after all three index assignments.
      setIndexList();
    }

    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="dbLib"></param>
    public SeibanControl(SqlBuilder dbLib) : base(dbLib) {
      // Unlike the view classes, this class is typed TTableType.Table with transaction kind, and
      // these assignments follow TransactionTable's constructor.
      TableName = "XSEIK";
      TableCaption = MessageTranslator.TransMsg(2999) /* "品番別在庫" */;
      TableType = TTableType.Table;
      TableKind = TTableKind.Transaction;
    }
  }

  //======================================
  //7 日付テーブル照合用XCALE
  //======================================
  /// <summary>
  ///  日付テーブルXCALE
  /// </summary>
  public class CalendarTable2 : TransactionTable {

    /// <summary>
    /// 項目設定
    /// </summary>
    public override void setFieldAll() {
      base.setFieldAll();

      // CaleName copies the Date definition but with TFieldKind.StrDateShift and as a key field.
      // It leads the primary index.
      CaleName.SetFieldFromField(Teigi.FieldMaster.Date,
                                  MessageTranslator.TransMsg(3211), TFieldKind.StrDateShift,
                                  TFieldType.Unknown,0, 0, false, null,
                                  TRequired.NullNG, TNotNull.NullNG, "", "",
                                  TFieldTp.tpKeyField, 0, null, ImeMode.NoControl,"", null,
                                  null, "", null, "");
      // CaleType allows 0 to 3, matching its four choices, with 0 shown as blank. A value of 4
      // fails the "in (0,1,2,3)" condition.
      CaleType.SetFieldFromField(Teigi.FieldMaster.IntKubun,
                                  MessageTranslator.TransMsg(44407) /* "四半区分" */, TFieldKind.UnKind,
                                  TFieldType.Unknown, 0,0, false, 0,
                                  TRequired.NullOK, TNotNull.NullOK, CaleType.Name + " in (0,1,2,3)", "",
                                  TFieldTp.tpNon, 0, new List<ChoiceItem>(){
                                    new ChoiceItem(0,"","" ),
                                    new ChoiceItem(1,MessageTranslator.TransMsg(3025) /* "月初め" */, ""),
                                    new ChoiceItem(2,MessageTranslator.TransMsg(44422) /* "四半開始日" */, ""),
                                    new ChoiceItem(3,MessageTranslator.TransMsg(2918) /* "グループ" */, "")
                                  }, ImeMode.NoControl, "", null,
                                  null, "", null, "");
      CaleNo.SetFieldFromField(Teigi.FieldMaster.IntParam,
                                  MessageTranslator.TransMsg(3190) /* "四半区分番号" */, TFieldKind.UnKind,
                                  TFieldType.Unknown, 0,0, false, 0,
                                  TRequired.NullNG, TNotNull.NullNG, "", "",
                                  TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null,
                                  null, "", null, "");
      CaleS.SetFieldFromField(Teigi.FieldMaster.IntParam,
                                  MessageTranslator.TransMsg(3212) /* "期初区分番号" */, TFieldKind.UnKind,
                                  TFieldType.Unknown, 0, 0, false, 0,
                                  TRequired.NullOK, TNotNull.NullNG, "", "",
                                  TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null,
                                  null, "", null, "");
      // DayN is capped by " <=31" with no lower bound, the same count as the WdayNum columns built
      // next.
      DayN.SetFieldFromField(Teigi.FieldMaster.IntParam,
                            MessageTranslator.TransMsg(3213) /* "日数" */, TFieldKind.UnKind,
                            TFieldType.Unknown, 0, 0, false, 0,
                            TRequired.NullOK, TNotNull.NullOK,DayN.Name + " <=31", "",
                            TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null,
                            null, MessageTranslator.TransMsg(31985) /* "=0はユーザー独自のカレンダー"*/, null, "");

      // The loop bound is the literal 31, not DayN, so every calendar row has all 31 day columns
      // however many days it uses.
      for (int i = 1; i <= 31; i++) {
        FieldDef em = new FieldDef();
        em.SetFieldFromField(Teigi.FieldMaster.FloatCale, "No" + i.ToString(), TFieldKind.UnKind,
                              TFieldType.Unknown, 0, 0, false, 0,
                              TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                              "", null, null, MessageTranslator.TransMsg(7662) /* "=日付に対応する稼働日番号，++  や　--演算で使用" */, null, "");
        // Setting Name after SetFieldFromField gives the columns the WdayNum prefix while captions
        // keep the No prefix. For i = 7 that is column WdayNum7 with caption No7.
        em.Name = "WdayNum" + i.ToString();
        WdayNum.Add(em);
      }

    }

    public FieldDef CaleName = new FieldDef();
    public FieldDef CaleType = new FieldDef();
    public FieldDef CaleNo = new FieldDef();
    public FieldDef CaleS = new FieldDef();
    public FieldDef DayN = new FieldDef();
    /// <summary>
    /// Like PartVolumes, WdayNum gains 31 entries on each setFieldAll call. CalendarLog reaches
    /// this setup once, through base.setFieldAll.
    /// </summary>
    public List<FieldDef> WdayNum = new List<FieldDef>();

    /// <summary>
    /// テーブルロード前の処理
    /// </summary>
    public override void Init() {
      base.Init();

      // The primary key is CaleName, CaleType, CaleNo and CaleS; DayN and the WdayNum columns are
      // not part of it.
      PrimaryIndex = new IndexDef(new FieldDef[] {
        CaleName, CaleType,CaleNo,CaleS
      }, true);
      setIndexList();

    }
    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="dbLib"></param>
    public CalendarTable2(SqlBuilder dbLib) : base(dbLib){
      // The class derives from TransactionTable but sets TTableKind.Master. CalendarLog and
      // CalendarView later replace these values in their own constructors.
      TableName = "XCALE";
      TableCaption = MessageTranslator.TransMsg(3210) /* "各年代日付" */;
      TableType = TTableType.Table;
      TableKind = TTableKind.Master;
    }
  }


  //======================================
  //8 日付テーブルログXLCAL
  //======================================
  /// <summary>
  ///  XCALEログテーブル
  /// </summary>
  public class CalendarLog : CalendarTable2 {

    /// <summary>
    /// 項目設定
    /// </summary>
    public override void setFieldAll() {
      // Unlike every other setFieldAll here, the log's own fields are configured before the base
      // call, and base.setFieldAll, which goes through CalendarTable2 and TransactionTable, runs
      // last. LID is TFieldType.AutoIncLong with tpId and, together with OrgDate, forms the log's
      // primary key.
      LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false,
                              null,
                              TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off,
                              "", "", "", MessageTranslator.TransMsg(21867) /* "ログID" */, null, null);

      // MKubu is a two-character string, with its caption and description taken from separate
      // messages.
      MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false,
                              null,
                              TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "",
                              "", MessageTranslator.TransMsg(33184) /* "ログ区分" */, null, null);
      // OrgDate copies Teigi.FieldMaster.OrgDate, is NullNG on both flags, and leads the log's
      // primary key ahead of LID.
      OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate,
                                  MessageTranslator.TransMsg(36532), TFieldKind.UnKind,
                                  TFieldType.Unknown, 0, 0, false, null,
                                  TRequired.NullNG, TNotNull.NullNG, "", "",
                                  TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null,
                                  null, MessageTranslator.TransMsg(33186) /* "XCALE日付の場合は日付と一致" */, null, "");
      base.setFieldAll();
    }
    public FieldDef LID = new FieldDef();
    public FieldDef MKubu = new FieldDef();
    public FieldDef OrgDate = new FieldDef();

    /// <summary>
    /// テーブルロード前の処理
    /// </summary>
    public override void Init() {
      // base.Init runs CalendarTable2's Init, which sets the calendar primary index and calls
      // setIndexList.
      base.Init();
      // Indexs is emptied after base.Init, so whatever that call placed there is dropped before
      // the log key is set and setIndexList runs again.
      Indexs.Clear();
      PrimaryIndex = new IndexDef(new FieldDef[] {
        OrgDate, LID
      }, true);
      setIndexList();

    }

    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="dbLib"></param>
    public CalendarLog(SqlBuilder dbLib) : base(dbLib) {
      // TTableKind.MasterLog replaces the Master kind set by CalendarTable2's constructor, which
      // runs first.
      TableName = "XLCAL";
      TableCaption = MessageTranslator.TransMsg(37683) /* "日付ログ" */;
      TableType = TTableType.Table;
      TableKind = TTableKind.MasterLog;
    }
  }

  //======================================
  //9 XCALEログ表示ビューVCALE
  //======================================
  /// <summary>
  ///  XCALEログ表示ビュー
  /// </summary>
  public class CalendarView : CalendarLog {
    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="dbLib"></param>
    public CalendarView(SqlBuilder dbLib) : base(dbLib) {
      // Runs after CalendarLog's constructor, switching TableType from Table to View and TableKind
      // to MasterView. Fields and Init are inherited unchanged, so the view keeps the OrgDate, LID
      // key.
      TableName = "VCALE";
      TableCaption = MessageTranslator.TransMsg(37684) /* "日付表示" */;
      TableType = TTableType.View;
      TableKind = TTableKind.MasterView;
    }

    /// <summary>
    /// クエリー実行前のビューSELECT文
    /// </summary>
    public override string ViewSelect {
      get {
        // The view SQL is produced by MakeLogViewSQL from AppStartup.LCalTbl and
        // AppStartup.CaleTbl, passed in that order.
        return MakeLogViewSQL(AppStartup.LCalTbl,AppStartup.CaleTbl);
      }
    }
  }

}

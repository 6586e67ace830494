/*
 * Defines two dashboard views and four table classes for the SqlBuilder-based table framework.
 * Each class declares FieldDef members, gives them captions, types and checks in setFieldAll, and
 * sets its keys in Init before setIndexList. The two dashboards set no keys. Their rows come only
 * from the grouped SQL in ViewSelect, limited to the last IdSource.DayNumOnView days. UserMaster
 * and ServiceProductTable are keyed tables. ServiceLogTable inherits the product columns, puts
 * LID, MKubu and OrgDate ahead of them and swaps the key for OrgDate plus LID; ServiceLogView
 * keeps that layout and reads through MakeLogViewSQL.
 */
using System;
using System.Linq;

namespace AlneNix {
  /// <summary>
  /// Dashboard view of quantity and yield per head code, vendor, worker and day, limited to work
  /// sections and the last IdSource.DayNumOnView days.
  /// </summary>
  public class VendorBudgetBoard: SelectView {

    /// <summary>
    /// Vendor, BName, WMan, MName and FDate match by name the grouping columns VENDOR, BNAME, WMAN,
    /// MNAME and FDATE that ViewSelect returns.
    /// </summary>
    public FieldDef Vendor = new FieldDef();
    public FieldDef BName = new FieldDef();
    public FieldDef WMan = new FieldDef();
    public FieldDef MName = new FieldDef();
    public FieldDef FDate = new FieldDef();

    /// <summary>
    /// Jitu to Budomari match the measure columns. JITU and JITU0 are group sums and SA is their
    /// difference. HAIKI is a sum, JITU2 is the sum of JITU0 minus HAIKI taken per row, and
    /// BUDOMARI is a percentage.
    /// </summary>
    public FieldDef Jitu = new FieldDef();
    public FieldDef Jitu0 = new FieldDef();
    public FieldDef Sa = new FieldDef();
    public FieldDef Haiki = new FieldDef();
    public FieldDef Jitu2 = new FieldDef();
    public FieldDef Budomari = new FieldDef();

    /// <summary>
    /// Only the name, caption and kind are set here. The columns come from setFieldAll and the rows
    /// from ViewSelect, and no TableType is assigned.
    /// </summary>
    public VendorBudgetBoard(SqlBuilder dbLib): base(dbLib) {
      TableName = "VBDMR";
      TableCaption = MessageTranslator.TransMsg(40011);
      TableKind = TTableKind.DBoard;
    }

    public override void setFieldAll() {

      // base.setFieldAll is called first. Then each member gets its caption from MessageTranslator
      // by message number, along with its type, length and nullability; none of these members
      // carries a check expression.
      base.setFieldAll();
      Vendor.SetField(MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      BName.SetField(MessageTranslator.TransMsg(13969), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
      // WMan and MName copy the Teigi.FieldMaster.Bumo template and override caption, length and
      // flags. WMan is the only grouping field that is NullNG for both required and not-null.
      WMan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(33060), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
      MName.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(42831), TFieldKind.UnKind, TFieldType.Unknown, IdSource.NameLen, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, null, null, null, "", null, "");
      // FDate is a 9-character string flagged tpDate, while ViewSelect fills it with only the
      // first 8 characters of a.FDATE.
      FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);

      // Jitu, Jitu0 and Jitu2 copy Teigi.FieldMaster.FloatVol with default 0. Jitu alone is NullNG
      // for required, and Jitu2 is flagged tpZaiTai instead of tpVol.
      Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32086), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
      Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1048), null, "");
      // Sa and Budomari start from the FloatTime template but are forced to Decimal, so the
      // difference and the percentage keep their fractions.
      Sa.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(2920), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
      Haiki.SetField(MessageTranslator.TransMsg(3276), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Jitu2.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1048), null, "");
      Budomari.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(42718), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
    }

    public override void Init() {
      // No key is set here; each row is already unique over its group-by columns.
      base.Init();
    }

    /// <summary>
    /// The SQL is rebuilt on every read, so the lower bound SQL.Today(-IdSource.DayNumOnView)
    /// follows the current day. Rows are kept only for sections whose DESNAME starts with WORK.
    /// That test is on the left-joined table c, so a VENDOR with no section row gets a null DESNAME
    /// and is dropped. A missing head or worker row only leaves NAME or MNAME null.
    /// </summary>
    public override string ViewSelect {
      get {
        // Cast target for the yield percentage; Oracle has no decimal type, so the same precision
        // is spelled number(20,6) there.
        string ss = " decimal(20,6) ";
        // The backend is read from AppStartup.LedgerDb on each get, so the cast text matches
        // whichever database type is active at that moment.
        if (AppStartup.LedgerDb.Info.DBType == TDBType.OracleType) {
          ss = " number(20,6) ";
        }
        // FDATE is cut to its first 8 characters so that several records of one day fall into one
        // group; the select and group-by lists must keep the same expression.
        return "select a.CODE,h.NAME,a.VENDOR,c.BNAME,a.WMAN,m.MNAME," + SQL.Substr("a.FDATE", 1, 8) + " as FDATE\r\n," +
          "SUM(a.JITU) as JITU,SUM(a.JITU0) as JITU0,sum(a.JITU)-sum(a.JITU0) as SA,sum(a.HAIKI) as HAIKI,sum(a.JITU0-a.HAIKI) as JITU2\r\n," +
          "case when sum(a.JITU)<>0 then " + AppStartup.LedgerDb.SQL.Cast("(sum(a.JITU0)-sum(a.HAIKI))*100/sum(a.JITU)", ss) + " else 100 end as BUDOMARI\r\n" +
          "from " + AppStartup.SActTbl + " a\r\n" +
          "left join " + AppStartup.HeadTbl + " h on a.CODE=h.CODE\r\n" +
          "left join " + AppStartup.SectTbl + " c on a.VENDOR=c.BUMO\r\n" +
          "left join " + AppStartup.WManTbl + " m on a.WMAN=m.WMAN\r\n" +
          "where c.DESNAME like 'WORK%' and " + SQL.Substr("a.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView, null) + "\r\n" +
          "group by a.CODE,h.NAME,a.VENDOR,c.BNAME,a.WMAN,m.MNAME," + SQL.Substr("a.FDATE", 1, 8);
      }
    }
  }


  /// <summary>
  /// Dashboard view of planned, actual and backlog work per section and day over the last
  /// IdSource.DayNumOnView days.
  /// </summary>
  public class ShipmentPlanBoard: SelectView {

    /// <summary>
    /// BName and Y4mmdd are the two grouping columns. No vendor member exists because the outer
    /// query groups by section name only.
    /// </summary>
    public FieldDef BName = new FieldDef();
    public FieldDef Y4mmdd = new FieldDef();
    /// <summary>
    /// Okure, Keikaku and Jisseki receive the three measures of ViewSelect: the remaining-quantity
    /// sum, the sum of slips due per day and the activity sum. All are decimals of IdSource.NumKeta
    /// digits shown as tpZGaku.
    /// </summary>
    public FieldDef Okure = new FieldDef();
    public FieldDef Keikaku = new FieldDef();
    public FieldDef Jisseki = new FieldDef();

    public ShipmentPlanBoard(SqlBuilder dbLib): base(dbLib) {
      TableName = "VSSDK";
      TableCaption = MessageTranslator.TransMsg(40147);
      TableKind = TTableKind.DBoard;
    }


    public override void setFieldAll() {

      base.setFieldAll();
      BName.SetField(MessageTranslator.TransMsg(13969), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
      // Y4mmdd is a 9-character date-flagged string that ViewSelect fills with an 8-character date
      // prefix.
      Y4mmdd.SetField(MessageTranslator.TransMsg(1914), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Okure.SetField(MessageTranslator.TransMsg(47236), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Keikaku.SetField(MessageTranslator.TransMsg(47237), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Jisseki.SetField(MessageTranslator.TransMsg(47238), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);

    }

    public override void Init() {
      base.Init();

    }


    /// <summary>
    /// The inner query is a UNION of three grouped branches; each fills one measure and leaves the
    /// other two at zero. Activity rows with VMTIME&lt;&gt;0 give jisseki per FDATE day. Slips due
    /// between the window start and today with STIME+DTIME&lt;&gt;0 give keikaku per NDATE day.
    /// Slips in that range still short of quantity (KVOL&gt;TJITU) give okure, all dated today.
    /// Each branch zeroes the other measures, so UNION's duplicate removal can only merge rows that
    /// add nothing.
    /// </summary>
    public override string ViewSelect {
      // Take one slip with KVOL 10, TJITU 4, STIME 2, DTIME 3 and RATE 1.5. Keikaku is 10×2×1.5 +
      // 3×1.5 = 34.5 on its NDATE day, and okure is (10−4)×2×1.5 + 3×1.5 = 22.5 on today's row.
      // Because of the left join to the section table, vendors without a section row are summed
      // under a null BNAME.
      get {

        // The outer grouping is by section name rather than VENDOR, so vendors sharing one BNAME
        // are added together.
        return "select c.BNAME,Y4MMDD,sum(okure) as OKURE,sum(keikaku) as KEIKAKU,sum(jisseki) as JISSEKI\r\n" +
          "from (\r\n" +
          "select a.VENDOR," + SQL.Substr("a.FDATE", 1, 8) + " as Y4MMDD,0 as okure,0 as keikaku ,sum(a.VMTIME*a.RATE) as jisseki\r\nfrom " + AppStartup.SActTbl + " a\r\n" +
          "where " + SQL.Substr("a.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView, null) + " and a.VMTIME<>0\r\n" +
          "group by a.VENDOR," + SQL.Substr("a.FDATE", 1, 8) + "\r\n" +
          "union\r\n" +
          "select s.VENDOR," + SQL.Substr("s.NDATE", 1, 8) + " as Y4MMDD ," +
          "0 as okure,sum(s.KVOL*s.STIME*s.RATE+s.DTIME*s.RATE) as keikaku,0 as jisseki\r\n" +
          " from " + AppStartup.SlipTbl + " s\r\n where " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView, null) + " and " + SQL.Substr("s.NDATE", 1, 8) + "<=\r\n" + Database.SQL.Today(0, null) + " and s.STIME+s.DTIME<>0\r\n " +
          "group by s.VENDOR," + SQL.Substr("s.NDATE", 1, 8) + "\r\n " +
          "union\r\n " +
          "select s.VENDOR,\r\n" + Database.SQL.Today(0, null) + " as Y4MMDD ,sum((s.KVOL-s.TJITU)*s.STIME*s.RATE +s.DTIME*s.RATE) as okure ,0 as keikaku,0 as jisseki\r\n " +
          "from " + AppStartup.SlipTbl + " s\r\n where " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView, null) + " and " + SQL.Substr("s.NDATE", 1, 8) + "<=\r\n" + Database.SQL.Today(0, null) + " and s.KVOL>s.TJITU and s.STIME+s.DTIME<>0\r\n" +
          " group by s.VENDOR\r\n " +
          ") b\r\n " +
          "left join " + AppStartup.SectTbl + " c on b.VENDOR=c.BUMO\r\n " +
          "group by c.BNAME,Y4MMDD";
      }
    }
  }


  /// <summary>
  /// A system table holding one row per QID, with string columns Sys, Func, IDate and Title and a
  /// memo Note.
  /// </summary>
  public class UserMaster: TransactionTable {

    public FieldDef QID = new FieldDef();
    public FieldDef Sys = new FieldDef();
    public FieldDef Func = new FieldDef();
    public FieldDef IDate = new FieldDef();
    public FieldDef Note = new FieldDef();
    public FieldDef Title = new FieldDef();

    public UserMaster(SqlBuilder dbLib): base(dbLib) {
      TableName = "XUSER";
      TableCaption = MessageTranslator.TransMsg(39726);
      TableType = TTableType.Table;
      TableKind = TTableKind.System;

    }

    public override void setFieldAll() {

      base.setFieldAll();
      // QID is a 12-character string that is NullNG for both required and not-null, since it is
      // the whole key. Its caption is the literal QID rather than a translated message.
      QID.SetField("QID", TFieldKind.UnKind, TFieldType.String, 12, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Sys.SetField(MessageTranslator.TransMsg(3395), TFieldKind.UnKind, TFieldType.String, 20, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Func.SetField(MessageTranslator.TransMsg(40226), TFieldKind.UnKind, TFieldType.String, 40, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      // IDate is a 9-character string flagged tpNon, so unlike FDate or TDate it carries no date
      // marker.
      IDate.SetField(MessageTranslator.TransMsg(3397), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Note.SetField(MessageTranslator.TransMsg(2332), TFieldKind.UnKind, TFieldType.UniMemo, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Title.SetField(MessageTranslator.TransMsg(4083), TFieldKind.UnKind, TFieldType.String, 2000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
    }

    public override void Init() {
      base.Init();
      // One row per QID; the index is set before setIndexList so that the list includes it.
      PrimaryIndex = new IndexDef(new FieldDef[] { QID }, true);
      setIndexList();
    }
  }


  /// <summary>
  /// Code conversion master; each code may have one row per parent code.
  /// </summary>
  public class ServiceProductTable: TransactionTable {

    /// <summary>
    /// Code and Oya form the key; the other members hold the new code, a parameter, lead time,
    /// prices, tax rate, a date and notes.
    /// </summary>
    public FieldDef Code = new FieldDef();
    public FieldDef NewCode = new FieldDef();
    public FieldDef Oya = new FieldDef();
    public FieldDef Taiyou = new FieldDef();
    public FieldDef TehaiLead = new FieldDef();
    public FieldDef Price = new FieldDef();
    public FieldDef HPrice = new FieldDef();
    public FieldDef TaxRate = new FieldDef();
    public FieldDef TDate = new FieldDef();
    public FieldDef Note = new FieldDef();
    public FieldDef SysNote = new FieldDef();

    /// <summary>
    /// TableKind SrvcMst marks the master; ServiceLogTable and ServiceLogView replace these values
    /// in their own constructors.
    /// </summary>
    public ServiceProductTable(SqlBuilder dbLib): base(dbLib) {
      TableName = "XSPRT";
      TableCaption = MessageTranslator.TransMsg(40350);
      TableType = TTableType.Table;
      TableKind = TTableKind.SrvcMst;

    }

    public override void setFieldAll() {

      base.setFieldAll();
      // Code copies Teigi.FieldMaster.HeadCode and passes Misettei for both required and not-null,
      // as Note and SysNote do.
      Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
      NewCode.SetField(MessageTranslator.TransMsg(40434), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      // ParentCode defaults to "ALL" and must not be null, because it is part of the primary key.
      Oya.SetField(MessageTranslator.TransMsg(4768), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, "ALL", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Taiyou.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(40435), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
      // Lead time defaults to 1 and must not be negative.
      TehaiLead.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(40436), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, TehaiLead.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
      // Price and HPrice copy FloatTank, are forced to Decimal and default to 0. Unlike TaxRate,
      // they carry no check, so negative values pass.
      Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(40437), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
      HPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(40438), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
      // A tax rate must not be negative.
      TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg(24113), TFieldKind.FloatRitu, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", "", TFieldTp.tpTaxRate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
      TDate.SetField(MessageTranslator.TransMsg(3397), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
      Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
      SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
    }

    public override void Init() {

      // ServiceLogTable.Init calls this and then discards the Code plus Oya key it sets.
      base.Init();
      // Code plus ParentCode is unique, so one code may map differently under several parents.
      PrimaryIndex = new IndexDef(new FieldDef[] { Code, Oya }, true);
      setIndexList();

    }
  }


  /// <summary>
  /// Change log of the conversion master; it holds every master column plus a log id, a division
  /// kind and an original date.
  /// </summary>
  public class ServiceLogTable: ServiceProductTable {

    public FieldDef LID = new FieldDef();
    public FieldDef MKubu = new FieldDef();
    public FieldDef OrgDate = new FieldDef();

    /// <summary>
    /// The base constructor runs first, so these assignments replace the master's XSPRT name,
    /// caption and SrvcMst kind.
    /// </summary>
    public ServiceLogTable(SqlBuilder dbLib): base(dbLib) {
      TableName = "XLSPR";
      TableCaption = MessageTranslator.TransMsg(40439);
      TableType = TTableType.Table;
      TableKind = TTableKind.SrvcLog;

    }

    /// <summary>
    /// The log fields are set before base.setFieldAll(), so they come ahead of the inherited master
    /// fields.
    /// </summary>
    public override void setFieldAll() {

      // LID is AutoIncLong and flagged tpId. It is NullOK for required but NullNG for not-null:
      // input may leave it empty, while the stored column never is.
      LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
      MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
      // OrgDate copies the OrgDate template and is NullNG for both required and not-null, since it
      // leads the log key.
      OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");
      base.setFieldAll();
    }

    public override void Init() {

      // base.Init runs ServiceProductTable.Init, which sets the Code plus Oya key and calls
      // setIndexList; everything it set is discarded below.
      base.Init();
      // The index list inherited from the master is cleared first, because a logged code may occur
      // many times and the Code/ParentCode key would reject its history.
      Indexs.Clear();
      // OrgDate plus the auto-increment LID keeps every log row unique.
      PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
      setIndexList();

    }
  }


  /// <summary>
  /// Browse view built from the log table and the master table; its columns are those of the log
  /// table.
  /// </summary>
  public class ServiceLogView: ServiceLogTable {

    /// <summary>
    /// Runs after ServiceLogTable's constructor, so View and SrvcView replace the log's Table and
    /// SrvcLog. The columns and the OrgDate plus LID key come unchanged from the log class.
    /// </summary>
    public ServiceLogView(SqlBuilder dbLib): base(dbLib) {
      TableName = "VSPRT";
      TableCaption = MessageTranslator.TransMsg(40440);
      TableType = TTableType.View;
      TableKind = TTableKind.SrvcView;
    }

    public override string ViewSelect {
      get {
        // MakeLogViewSQL receives the log table first and the master table second, the same order
        // XchngLogView, KoutLogView and WorkLogView use.
        return MakeLogViewSQL(AppStartup.LSPrtTbl, AppStartup.SPrtTbl);
      }
    }

  }

}

/*
 * Reads master records such as sections, routing rows, customers, work codes, currencies, code
 * changes and customer pack data, and takes row locks on voucher headers. Most getters follow the
 * same path. An empty key clears the record, a hit in the matching `Memory` cache returns at once,
 * and otherwise a lazily created table reader runs one query. The row's key is compared with the
 * requested key before it is cached, and a failure clears the record and may report through
 * `Err.Exit`. Several single-value getters share the `sectRc` field, so each call overwrites the
 * previous section. The lock methods build a key in `UnderLockWith` and hand a statement to
 * `LockWithRetry`, which rolls back, restarts the transaction and repeats `ExecuteLockQuery` on
 * timeouts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Data.Common;

namespace AlneNix
{
  /// <summary>
	/// 伝票DB操作処理０
	/// </summary>
	public partial class InventoryCalculator : SqlBuilder
  {
    #region 拠点間情報取得

    /// <summary>
    /// 拠点間情報から商品情報を取得する。(DB読み込み)
    /// </summary>
    /// <param name="Code">Code</param>
    /// <param name="Hokan">補完用Hokan</param>
    /// <param name="ItemRc">商品レコード</param>
    /// <param name="MotoTable">元テーブル</param>
    /// <param name="ReReadTbl">テーブルの読み直し</param>
    public bool GetItemRcFromHokan(String Code, String Hokan, ref TItemMemoryRc ItemRc, string MotoTable = "", bool ReReadTbl = true)
    {
      string Bumo = "";
      // The department code is derived from Code and Hokan first, and the item is then read for
      // that derived code; the derivation's own outcome is not checked, so only `GetItemRc`'s
      // return value decides the result.
      GetBumoFromHokan(Code, Hokan, out Bumo, ReReadTbl);
      return GetItemRc(Code, Bumo, ref ItemRc, MotoTable, ReReadTbl);
    }
    #endregion


    #region GetBumoName

    /// <summary>
    /// GetBumoName
    /// </summary>
    /// <param name="Bumo">Bumo</param>
    public string GetBumoName(string Bumo)
    {
      // Empty, "ALL" and `NotNextBumo` codes return an empty name without touching `sectRc` or the
      // database.
      if (TextExtensions.isNullBumo(Bumo) || (Bumo == "ALL") || (Bumo == AppGlobals.NotNextBumo)) return "";
      // The default department gets a translated label instead of a section lookup.
      if (Bumo == AppGlobals.cDefBumo) return MessageTranslator.TransMsg(2334); // "デフォルト";
      // Reads into the shared `sectRc` field; when no section exists, `GetSectRc` clears it and
      // reports by default, so the name returned is the cleared value.
      GetSectRc(Bumo, ref sectRc);
      return sectRc.BName;
    }

    #endregion


    #region 部門略称を取得

    /// <summary>
    /// 部門略称を取得
    /// </summary>
    /// <param name="Bumo">部門Ｃ</param>
    public string GetDesName(string Bumo)
    {
      // No placeholder filter here, so an empty code makes `GetSectRc` clear `sectRc` and this
      // returns the cleared `DesName`.
      GetSectRc(Bumo, ref sectRc);
      return sectRc.DesName;
    }

    #endregion


    #region 通貨記号を取得

    /// <summary>
    /// 通貨記号を取得
    /// </summary>
    /// <param name="Bumo">部門Ｃ</param>
    public string GetBumoCurre(string Bumo)
    {
      // Uses the same placeholder filter as `GetBumoName` but has no default-department case.
      if (TextExtensions.isNullBumo(Bumo) || (Bumo == "ALL") || (Bumo == AppGlobals.NotNextBumo)) return "";
      GetSectRc(Bumo, ref sectRc);
      return sectRc.Curre;
    }

    #endregion


    #region 単位区分を取得

    /// <summary>
    /// 単位区分を取得
    /// </summary>
    /// <param name="Bumo">部門Ｃ</param>
    public int GetGku(string Bumo, bool DoNoSectMsg = true)
    {
      // `DoNoSectMsg` is passed through so a caller can read the unit class without the
      // missing-section report.
      GetSectRc(Bumo, ref sectRc, DoNoSectMsg);
      return sectRc.Gku;
    }

    #endregion


    #region 締区分を取得

    /// <summary>
    /// 締区分を取得
    /// </summary>
    /// <param name="Bumo">部門Ｃ</param>
    public int GetCaleNo(string Bumo)
    {
      // Like the other section getters, this leaves `sectRc` holding the section just read.
      GetSectRc(Bumo, ref sectRc);
      return sectRc.CaleN;
    }

    #endregion


    #region Web区分を取得

    /// <summary>
    /// Web区分を取得
    /// </summary>
    /// <param name="Vendor">部門Ｃ</param>
    public int GetWeb(string Vendor)
    {
      // The Vendor argument is used as a department code for the section lookup.
      GetSectRc(Vendor, ref sectRc);
      return sectRc.Web;
    }

    #endregion


    #region 伝票作成様式区分を取得

    /// <summary>
    /// 伝票作成様式区分を取得
    /// </summary>
    /// <param name="Vendor">部門Ｃ</param>
    public string GetDenpPattern(string Vendor)
    {
      // The pattern comes from the same shared `sectRc` read, so a missing section yields the
      // cleared record's value.
      GetSectRc(Vendor, ref sectRc);
      return sectRc.DenpPattern;
    }

    #endregion

    #region 拠点情報を取得

    /// <summary>
    /// 拠点情報を取得
    /// </summary>
    /// <param name="SectRc">拠点データエリア</param>
    /// <param name="Bumo">部門Ｃ</param>
    /// <param name="DoNoSectMsg">拠点無のエラーメッセージ表示</param>
    /// <param name="ReReadTbl">最新の情報を、必ずＤＢから取得するのかどうか</param>
    /// <returns></returns>
    public bool GetSectRc(string Bumo, ref TSectRc SectRc, bool DoNoSectMsg = true, bool ReReadTbl = true)
    {
      // An empty code returns before the cache or database is touched; clearing keeps a stale
      // section from an earlier call out of the caller's record.
      if (TextExtensions.isNullBumo(Bumo))
      {
        SectRc.Clear();
        return false;
      }
      // A cache hit fills SectRc and returns true without querying.
      if (Memory.SectMemory.GetSectMemory(Bumo, out SectRc)) return true;

      // The reader is created on first use and reused by later calls.
      if (sectQuery == null) sectQuery = new SectionTable();

      bool result;
      // Selects the single section row whose BUMO equals the requested code.
      if (sectQuery.GetSQL("select " + SectionTable.SelectStr + " from " + AppStartup.SectTbl + " Where BUMO=" + QuoteValue(Bumo)))
      {
        SectRc = sectQuery.AllMemory();
        sectQuery.Free();
        // Only a row whose code matches the request is cached and counted as found.
        if (SectRc.Bumo == Bumo)
        {
          Memory.SectMemory.PutSectMemory(SectRc);
          result = true;
        }
        else result = false;
      }
      else result = false;

      // On any failure the record is cleared, and the missing code is appended to the report when
      // `DoNoSectMsg` is set.
      if (!result)
      {
        SectRc.Clear();
        if (DoNoSectMsg) AppStartup.Err.Exit(MessageTranslator.TransMsg(36601) + Bumo); // "拠点マスター:無 Bumo=",true);
      }

      return result;
    }

    #endregion


    #region ＳＣＭベンダーかどうかを取り出す

    /// <summary>
    /// ＳＣＭベンダーかどうかを取り出す
    /// </summary>
    /// <param name="Vendor">地区Ｃ（標準マスター読替処理中のとき使用）</param>
    /// <param name="OldVendor">旧地区Ｃ（標準マスター読替処理中のとき使用）</param>
    public bool GetIsSCM(string Vendor, string OldVendor = "")
    {
      GetSectRc(Vendor, ref sectRc);
      // With no old vendor, only the current vendor's Web class is tested against `WebSCMSet`.
      if (TextExtensions.isNull(OldVendor)) return TextExtensions.In(sectRc.Web, OrderDataExchange.WebSCMSet);
      // Web is saved because the next `GetSectRc` call overwrites the shared `sectRc`.
      int Web = sectRc.Web;
      GetSectRc(OldVendor, ref sectRc);
      // True if either vendor is in the set; for example, a current vendor outside the set and an
      // old vendor inside it gives true.
      return TextExtensions.In(Web, OrderDataExchange.WebSCMSet) || TextExtensions.In(sectRc.Web, OrderDataExchange.WebSCMSet);
    }

    #endregion


    #region 成行（ナリユキ）の読み込み（LL＠）

    /// <summary>
    /// 成行（ナリユキ）の読み込み(LLで使用)
    /// </summary>
    /// <param name="Code">コード</param>
    /// <param name="Bumo">拠点</param>
    /// <param name="NextBumo">次拠点</param>
    /// <param name="Skubu">種別</param>
    /// <param name="SeikRc">成行レコード</param>
    /// <param name="DoNoSeikMsg">DoNoSeiMsg</param>
    /// <param name="ReReadTbl">ReReadTbl</param>
    public bool GetSeikRc(string Code, string Bumo, string NextBumo, int Skubu, ref TSeikRc SeikRc, bool DoNoSeikMsg = true, bool ReReadTbl = true)
    {
      // Only an empty Bumo short-circuits; an empty Code still goes through cache and query.
      if (TextExtensions.isNullBumo(Bumo))
      {
        SeikRc.Clear(0);
        return false;
      }
      // The cache is keyed by all four of Code, Bumo, NextBumo and Skubu.
      if (Memory.SeikMemory.GetSeikMemory0(Code, Bumo, NextBumo, Skubu, out SeikRc)) return true;

      if (dataContext == null) dataContext = new SeikTable();

      bool result = false;
      // The query matches all four key columns, with Skubu written as a bare number.
      if (dataContext.GetSQL("select * from " + AppStartup.SeikTbl + " Where CODE=" + LLWriteTrn.QuoteValue(Code) + " and BUMO= " + LLWriteTrn.QuoteValue(Bumo) + " and NEXTBUMO=" + LLWriteTrn.QuoteValue(NextBumo) + " and SKUBU=" + Skubu.ToString()))
      {
        SeikRc = dataContext.All;
        dataContext.Free();
        // Only Bumo is compared against the request before the row is accepted.
        if (SeikRc.Bumo == Bumo)
        {
          // The same record is stored in both `OrgSeikMemory` and `SeikMemory`.
          Memory.OrgSeikMemory.PutSeikMemory(SeikRc);
          Memory.SeikMemory.PutSeikMemory(SeikRc);
          result = true;
        }
        else result = false;
      }
      else result = false;

      if (!result)
      {
        SeikRc.Clear(0);
        // The report lists all four key parts so the missing routing row can be identified.
        if (DoNoSeikMsg) AppStartup.Err.Exit(MessageTranslator.TransMsg(43784) + Code + " BUMO=" + Bumo + " NEXTBUMO=" + NextBumo + " SKUBU=" + Skubu.ToString());
      }

      return result;
    }

    #endregion


    #region 得意先情報を取得

    /// <summary>
    /// 得意先情報を取得
    /// </summary>
    /// <param name="Cust">得意先Ｃ</param>
    /// <param name="CustRc">得意先レコード</param>
    /// <param name="DoExistChk">存在チェック</param>
    /// <param name="ReReadTbl">マスターを再読み込み</param>
    public bool GetCustRc(string Cust, ref TCustRc CustRc, bool DoExistChk = true, bool ReReadTbl = true)
    {
      // An empty customer code clears the record and returns false without a report.
      if (TextExtensions.isNull(Cust))
      {
        CustRc.Clear();
        return false;
      }

      if (Memory.CustMemory.GetCustMemory(Cust, out CustRc)) return true;

      if (custQuery == null) custQuery = new CustomerTable();

      // Sets the customer cache's gotten time before the query runs on a cache miss.
      Memory.CustMemory.SetGottenTime();

      bool result;
      // Two select lists are concatenated; `AllMemory2` reads the row built from both.
      if (custQuery.GetSQL("select " + CustomerTable.SelectStr + CustomerTable.SelectStr2 +
                            " from " + AppStartup.CustTbl + " Where CUST=" + QuoteValue(Cust)))
      {
        CustRc = custQuery.AllMemory2();
        custQuery.Free();
        // Only a row whose CUST equals the request is cached.
        if (CustRc.Cust == Cust)
        {
          Memory.CustMemory.PutCustMemory(CustRc);
          result = true;
        }
        else result = false;
      }
      else result = false;

      if (!result)
      {
        CustRc.Clear();
        // `DoExistChk` decides whether a missing customer is reported.
        if (DoExistChk) AppStartup.Err.Exit(MessageTranslator.TransMsg(37507) + Cust); // "得意先マスター:無 CUST=",true);
      }

      return result;
    }

    #endregion


    #region 作業情報を取得

    /// <summary>
    /// 作業情報を取得
    /// </summary>
    /// <param name="WCode">作業Ｃ</param>
    /// <param name="WorkRc">作業レコード</param>
    /// <param name="ReReadTbl">マスターを再読み込み</param>
    public bool GetWorkRc(string WCode, ref TWorkRc WorkRc, bool ReReadTbl = true)
    {
      // "NONE" is treated the same as an empty work code.
      if (TextExtensions.isNull(WCode) || WCode == "NONE")
      {
        WorkRc.Clear();
        return false;
      }

      if (Memory.WorkMemory.GetWorkMemory(WCode, out WorkRc)) return true;

      if (lspReader == null) lspReader = new WorkTable();

      Memory.WorkMemory.SetGottenTime();

      bool result;
      // Reads the work row by WCODE with all columns.
      if (lspReader.GetSQL("select * from " + AppStartup.WorkTbl + " Where WCODE=" + QuoteValue(WCode)))
      {
        WorkRc = lspReader.All;
        lspReader.Free();
        if (WorkRc.WCode == WCode)
        {
          Memory.WorkMemory.PutWorkMemory(WorkRc);
          result = true;
        }
        else result = false;
      }
      else result = false;

      if (!result)
      {
        WorkRc.Clear();
        // Unlike the section and customer getters, a missing work code is always reported; there
        // is no flag to suppress it.
        AppStartup.Err.Exit(MessageTranslator.TransMsg(37508) + WCode); // "作業情報:無 WCODE=",true);
      }

      return result;
    }

    #endregion


    #region 通貨情報を取得

    /// <summary>
    /// 通貨情報を取得
    /// </summary>
    /// <param name="Curre">通貨コード</param>
    /// <param name="TDate">適用開始期日</param>
    /// <param name="CurrRc">通貨情報</param>
    /// <param name="ReReadTbl">マスターを再読み込み</param>
    public bool GetCurrRc(string Curre, string TDate, ref TCurrRc CurrRc, bool ReReadTbl = true)
    {
      if (TextExtensions.isNull(Curre))
      {
        CurrRc.Clear();
        return false;
      }

      bool result = false;
      // An empty date defaults to today, so both the cache lookup and the query are date-scoped.
      if (TextExtensions.isNull(TDate)) TDate = AppGlobals.Today19S;
      // The cache is keyed by currency and date together.
      if (Memory.CurrMemory.GetCurrMemory(Curre, TDate, out CurrRc)) return true;

      if (currQuery == null) currQuery = new CurrBusiness();

      Memory.CurrMemory.SetGottenTime();
      // The derived table finds, for this currency, the greatest TDATE not after the requested
      // date, and the join returns that row; with rows dated A<B<C and a request between B and C,
      // the row at B is chosen.
      if (currQuery.GetSQL("select c.* from " + AppStartup.CurrTbl +
                            //テーブルの最大値を呼び出す
                            " c,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where " +
                            //指定した日以前で最大値をCURRE毎
                            "CURRE=" + QuoteValue(Curre) + " and TDATE<=" + QuoteValue(TDate) + " group by CURRE) c2 Where c.CURRE=c2.CURRE and c.TDATE=c2.TDATE"))
      {
        result = true;
      }
      else
      {
        //適用開始期日(TDate)が登録内容(TDate)未満のため、最大値が取得できない場合
        if (TDate == "000000000")
        {
          // Only when the requested date is exactly "000000000" is the dated query repeated once
          // with "000000011" as the upper bound.
          TDate = "000000011";
          if (currQuery.GetSQL("select c.* from " + AppStartup.CurrTbl +
                                " c,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where " +
                                "CURRE=" + QuoteValue(Curre) + " and TDATE<=" + QuoteValue(TDate) + " group by CURRE) c2 Where c.CURRE=c2.CURRE and c.TDATE=c2.TDATE"))
          {
            result = true;
          }
        }
        // As a last resort, any row for the currency is read, ignoring dates.
        if (!result)
        {
          if (currQuery.GetSQL("select * from " + AppStartup.CurrTbl + " where CURRE=" + QuoteValue(Curre)))
          {
            result = true;
          }
        }
      }
      if (result)
      {
        CurrRc = currQuery.All;
        currQuery.Free();
        // A row whose CURRE differs from the request turns the result back to false and is not
        // cached.
        if (CurrRc.Curre == Curre)
        {
          Memory.CurrMemory.PutCurrMemory(CurrRc);
          result = true;
        }
        else result = false;
      }

      if (!result)
      {
        CurrRc.Clear();
        // A currency that cannot be found is always reported, with the code appended.
        AppStartup.Err.Exit(MessageTranslator.TransMsg(37509) + Curre); // "通貨情報:無 CURRE=",true);
      }

      return result;
    }

    #endregion


    #region 変更情報を取得

    /// <summary>
    /// 変更情報を取得
    /// </summary>
    /// <param name="dCode">コード</param>
    /// <param name="dBumo">拠点</param>
    /// <param name="dNextBumo">次拠点</param>
    /// <param name="dDoFukusuu">複数</param>
    /// <param name="ChngRc">変更レコード</param>
    /// <param name="ReReadTbl">テーブルの読み直し</param>
    public void GetChngRc(string dCode, string dBumo, string dNextBumo, int dDoFukusuu, out CodeChangeRecord ChngRc, bool ReReadTbl = true)
    {
      // An empty code yields a fresh record and no query.
      if (TextExtensions.isNull(dCode))
      {
        ChngRc = new CodeChangeRecord();
        return;
      }

      // `dDoFukusuu` is part of the cache key here and is also passed when the record is stored.
      if (Memory.ChngMemory.GetChngMemory(dCode, dBumo, dNextBumo, dDoFukusuu, out ChngRc)) return;

      // On a cache miss, a record whose Fixed is 9 in the cache's output ends the method without
      // reading the database.
      if (ChngRc.Fixed == 9) return;

      if (chngQuery == null) chngQuery = new ChngTable();

      Memory.ChngMemory.SetGottenTime();
      // The query excludes rows whose FIXED is 9, so such rows are never read from the table.
      if (chngQuery.GetSQL("select * from " + AppStartup.ChngTbl + " Where CODE=" + QuoteValue(dCode) +
                            " and BUMO=" + QuoteValue(dBumo) + " and NEXTBUMO=" + QuoteValue(dNextBumo) + " and FIXED<>9"))
      {
        ChngRc = chngQuery.All;
        chngQuery.Free();
        // Only a row matching Code, Bumo and NextBumo is cached.
        if (ChngRc.Code == dCode && ChngRc.Bumo == dBumo && ChngRc.NextBumo == dNextBumo)
        {
          Memory.ChngMemory.PutChngMemory(ChngRc, dDoFukusuu);
          return;
        }
      }
      else ChngRc = new CodeChangeRecord();
    }

    #endregion


    #region 新コードから変更情報を取得

    /// <summary>
    /// 差し替え商品情報を検索した変更情報を取得
    /// </summary>
    /// <param name="dNewCode">新しい商品Ｃ</param>
    /// <param name="dBumo">変更をかけた拠点</param>
    /// <param name="dNextBumo">変更をかけた先の拠点</param>
    /// <param name="ChngRc">未処理の変更レコード</param>
    /// <param name="dDoFukusuu">複数</param>
    /// <param name="ReReadTbl">テーブルの読み直し</param>
    public void GetChngNewRc(string dNewCode, string dBumo, string dNextBumo, int dDoFukusuu, out CodeChangeRecord ChngRc, bool ReReadTbl = true)
    {
      // This lookup uses only the cache. An empty new code and a cache miss both return a record
      // whose NewCode is the same marker string.
      if (TextExtensions.isNull(dNewCode))
      {
        ChngRc = new CodeChangeRecord();
        ChngRc.NewCode = "### chngrc nashi ###";
        return;
      }

      if (Memory.ChngMemory.GetChngNewMemory(dNewCode, dBumo, dNextBumo, dDoFukusuu, out ChngRc)) return;

      ChngRc = new CodeChangeRecord();
      ChngRc.NewCode = "### chngrc nashi ###";
    }

    #endregion


    #region 得意先パック商品情報取得

    /// <summary>
    /// 得意先パック商品情報取得
    /// 得意先別の情報が無い場合は、全得意先(ALL)の情報を取得する。
    /// </summary>
    /// <param name="dCode">コード</param>
    /// <param name="dCust">得意先</param>
    /// <param name="PackRc">商品得意先情報</param>
    /// <param name="ReReadTbl">テーブルの読み直し</param>
    public bool GetPackRc(string dCode, string dCust, ref TPackRc PackRc, bool ReReadTbl = true)
    {
      // Both the item code and the customer code are required; if either is empty, the record is
      // cleared and false is returned without a report.
      if (TextExtensions.isNull(dCode) || TextExtensions.isNull(dCust)) { PackRc.Clear(); return false; }

      // The customer-specific cache entry is tried first.
      if (Memory.PackMemory.GetPackMemory(dCode, dCust, out PackRc)) return true;

      // Then the cache entry for all customers ("ALL") is tried for the same item.
      if ((Memory.PackMemory).GetPackMemory(dCode, "ALL", out PackRc)) return true;

      if (ldbReader == null) ldbReader = new PackTable();

      Memory.PackMemory.SetGottenTime();

      bool result;
      // On a double cache miss, the database is queried for the customer-specific row first.
      if (ldbReader.GetSQL("select * from " + AppStartup.PackTbl +
                            " Where CODE=" + QuoteValue(dCode) + " and CUST=" + QuoteValue(dCust)))
      {
        PackRc = ldbReader.All;
        ldbReader.Free();
        // A read row counts only when both CODE and CUST match the request.
        if (PackRc.Code == dCode && PackRc.Cust == dCust)
        {
          Memory.PackMemory.PutPackMemory(PackRc);
          result = true;
        }
        else result = false;
      }
      else
      {
        // The "ALL" row is queried only when the customer-specific query reads nothing; a read but
        // mismatched row does not fall back.
        if (ldbReader.GetSQL("select * from " + AppStartup.PackTbl +
                              " Where CODE=" + QuoteValue(dCode) + " and CUST=" + QuoteValue("ALL")))
        {
          PackRc = ldbReader.All;
          ldbReader.Free();
          if (PackRc.Code == dCode && PackRc.Cust == "ALL")
          {
            Memory.PackMemory.PutPackMemory(PackRc);
            result = true;
          }
          else result = false;
        }
        else result = false;
      }

      // A missing pack row is always reported, with the item and customer codes appended.
      if (!result) { PackRc.Clear(); AppStartup.Err.Exit(MessageTranslator.TransMsg(38396) + dCode + " Cust=" + dCust); } ;  // "商品パック情報: 無 CODE=", true

      return result;
    }

    #endregion


    #region 自己引の仮単価金額計算取得等数を計算する為の関数

    /// <summary>
    /// 自己引の仮単価金額計算取得
    /// 　引落明細の名義で、今回の出荷引落の対象を拾ってくる。（まとめ出荷のため、すでに出荷されていることがある。）
    /// </summary>
    /// <param name="dHID">hid</param>
    /// <param name="dPOrder">受注C</param>
    /// <param name="dPEda">受注枝番</param>
    /// <param name="dCode">商品Ｃ</param>
    public decimal GetMyKariUVolOfNow(int dHID, string dPOrder, int dPEda, string dCode)
    {
      // The result is this line's KARIUVOL, read with the "H" key form and only when JITU0 and
      // KARIUVOL are positive. From it are subtracted the JITU0 already drawn on HAct rows linked
      // through Hiki rows of this HID under another order, and the KVOL still open on child Hiki
      // rows that point at this shipment's PAct rows; for example, 10 − 3 − 2 gives 5.
      return GetDcm("select KARIUVOL from " + AppStartup.PActTbl + " where " + MakePOrderECodeHIDFromHRStr(dPOrder, dPEda, dCode, dHID, "H") + " and JITU0>0 and KARIUVOL>0")
           - GetDcm("select sum(a.JITU0) from " + AppStartup.HActTbl + " a where " + IsNull("a.IDATE", false) +
                                                                      " and exists(select h.PORDER from " + AppStartup.HikiTbl + " h where h.HID=" + dHID.ToString() + /* 誰かが引落に指定したワンパレのひもをもつ */
                                                                      " and (" + NotEqOrNull("h.PORDER", "a.PORDER") +
                                                                      " or " + NotEqOrNull("h.PEDA", "a.PEDA") + ") " +
                                                                    " and h.PORDER=a.IPORDER and h.PEDA=a.IEDA and h.CODE=a.CODE and " + IsNull("h.IPORDER", false) +
                                                                    " and h.DORIREKIKO=1) group by a.IPORDER,a.IEDA,a.IBUN,a.CODE")
            - GetDcm("select sum(h.KVOL) from " + AppStartup.HikiTbl + " h where " + IsNotNull("h.IPORDER", false) + " and h.KVOL>h.TJITU and h.DORIREKIKO=1" +    /* この出荷引落で、子に記載がある */
                                                  " and exists(select p.PORDER from " + AppStartup.PActTbl + " p where p.HID=" + dHID.ToString() +      /* この出荷引落の、伝票をさしている */
                                                  " and p.PORDER=h.IPORDER and p.PEDA=h.IEDA and p.BUN=h.IBUN and p.CODE=h.CODE and p.DORIREKIKO=1)" +
                                                  " and exists(select s.PORDER from " + AppStartup.SlipTbl + " s where s.PORDER=h.PORDER and s.PEDA=h.PEDA " +
                                                  "and s.CODE=h.OYACODE and s.DORIREKIOYA=2) group by h.IPORDER,h.IEDA,h.IBUN,h.CODE");
    }

    /// <summary>
    /// 自己引の仮単価金額計算取得
    /// </summary>
    /// <param name="dHID">hid</param>
    /// <param name="dPOrder">受注C</param>
    /// <param name="dPEda">受注枝番</param>
    /// <param name="dCode">商品Ｃ</param>
    public decimal GetMyKariUVolOfNowForRece(int dHID, string dPOrder, int dPEda, string dCode)
    {
      // Only the first term of `GetMyKariUVolOfNow` is used here, with the "R" key form and no
      // deductions.
      return GetDcm("select KARIUVOL from " + AppStartup.PActTbl + " where " + MakePOrderECodeHIDFromHRStr(dPOrder, dPEda, dCode, dHID, "R") + " and JITU0>0 and KARIUVOL>0");
    }

    /// <summary>
    /// 残
    /// </summary>
    /// <param name="ad">Ad</param>
    public decimal GetHikiZan(DataRowEditor ad)
    {
      // Worked example: 100 − 30 − 20 gives 50.
      return ad.OriginalUnitPrice - ad.TotalVolume - ad.KariUVol;
    }

    /// <summary>
    /// MakeHikiZanStr
    /// </summary>
    /// <param name="Betu">別</param>
    public string MakeHikiZanStr(string Betu = "")
    {
      // A prefix gets a trailing dot when it lacks one; for example, "a" gives
      // "a.JITU0-a.TUVOL-a.KARIUVOL", and an empty prefix gives "JITU0-TUVOL-KARIUVOL".
      if (TextExtensions.isNotNull(Betu) && !Betu.EndsWith(".")) Betu = Betu + ".";
      return Betu + "JITU0-" + Betu + "TUVOL-" + Betu + "KARIUVOL";
    }

    #endregion


    #region 規定車両情報を取得

    /// <summary>
    /// 規定車両情報を取得
    /// </summary>
    /// <param name="vrc">車両レコード</param>
    public void GetStdVhcl(out VehicleRecord vrc)
    {
      // No cache is used. This reads a vehicle with VKUBU 2 and a non-zero capacity or payload,
      // and otherwise returns a new empty record.
      if (mdiReader == null) mdiReader = new VehicleDataAccess();

      if (mdiReader.GetSQL("select * from " + AppStartup.VhclTbl + " where VKUBU=2 and (CAPACITY<>0 or PAYLOAD<>0)"))
      {
        vrc = mdiReader.All;
        return;
      }
      vrc = new VehicleRecord();
    }

    #endregion


    #region Public内臓関数 LockWithSQLStrその他

    /// <summary>
    /// Builds a database-specific lock statement from SQLStr and the timeout. Oracle runs it as an
    /// existence query, whose SELECT … FOR UPDATE takes the lock. Other databases execute it and
    /// use the affected-row count. The result is classified as Success, Err or Timeout.
    /// </summary>
    TLockTimeOutResult ExecuteLockQuery(DbConnectionSettings cn, string SQLStr, int LockTimeoutMSec, bool DoneMsg = true)
    {
      Func<TDBType, string, int, string> makeSQLFunc = BuildLockSql;
      TLockTimeOutResult result = TLockTimeOutResult.Success;
            string qSQLStr = makeSQLFunc(cn.DBType, SQLStr, LockTimeoutMSec);
      // If no lock statement is produced for this database type, nothing runs and the result stays
      // Success.
      if (TextExtensions.isNotNull(qSQLStr))
      {
        try
        {
          int exeResult = 0;
          if (cn.DBType == TDBType.OracleType) // SELECT ~ For Updateを実行するとLockが取れる。
          {
            if (ExistsSQL(qSQLStr)) exeResult++;
          }
          else
          {
            exeResult = ExeSQLNoInputDate(qSQLStr);
          }
          // A non-negative count is success. When zero rows were affected in `LockTestMode` with
          // `DoneMsg`, the user is asked, and a refusal throws; the catch below turns that into
          // Err.
          if (0 <= exeResult)
          {
            result = TLockTimeOutResult.Success;

            if (exeResult == 0 && DoneMsg
              && Options.LockTestMode && !Util.MsgDlg(MessageTranslator.TransMsg(35017)
                                                     + "\r\n" + UnderLockWith + "\r\n" + qSQLStr + "\r\n" + MessageTranslator.TransMsg(35010)))
              throw new Exception(MessageTranslator.TransMsg(35271) + "\r\n「" + UnderLockWith + MessageTranslator.TransMsg(35016));
          }
          else if (cn.DBType == TDBType.MSSQLType)
          {
            result = TLockTimeOutResult.Err;
          }
        }
        catch (Exception ex)
        {
          result = TLockTimeOutResult.Err;
          DbOperationException dsw = AppStartup.Err.ConvertToTException(ex);
          // Lock-timeout and update-conflict database errors become Timeout, which `LockWithRetry`
          // retries. Other errors go through `InCatch` and stay Err.
          if (dsw.DbErr != null)  // DBエラーの数値を分類する。
          {
            if (IsLockTimeoutErr(cn.DBConnType, dsw.DbErr) || IsUpdateConflictErr(cn.DBConnType, dsw.DbErr))
              result = TLockTimeOutResult.Timeout;
            else
              AppStartup.Err.InCatch(ex, false);
          }
          else
            AppStartup.Err.InCatch(ex, false);
        }
      }
      return result;
    }
    /// <summary>
    /// sqlserver:1222 postgre:57014 oracle:54,30006
    /// </summary>
    public bool IsLockTimeoutErr(TDBConnType DBConnType, DbException E)
    {
      // Starts as true, so any connection type outside the switch counts as a lock timeout. SQL
      // Server checks error 1222, both Oracle providers check 54 or 30006, and PostgreSQL matches
      // the statement-timeout message text.
      bool result = true;
      switch (DBConnType)
      {
        case TDBConnType.MSSQLType:
          result = ((System.Data.SqlClient.SqlException)E).Number == 1222;
          break;
        case TDBConnType.OracleType:
          result = TextExtensions.In(((System.Data.OracleClient.OracleException)E).Code, 54, 30006);
          break;
        case TDBConnType.OracleODPType:
          result = TextExtensions.In(((Oracle.ManagedDataAccess.Client.OracleException)E).Number, 54, 30006);
          break;
        case TDBConnType.PostgreSQLType:
          result = (E.Message.IndexOf("canceling statement due to statement timeout") >= 0);
          break;
      }
      return result;
    }

    /// <summary>
    /// sqlserver:3960
    /// </summary>
    public bool IsUpdateConflictErr(TDBConnType DBConnType, DbException E)
    {
      // Only SQL Server error 3960 counts as an update conflict; every other type gives false.
      bool result = false;
      switch (DBConnType)
      {
        case TDBConnType.MSSQLType:
          result = ((System.Data.SqlClient.SqlException)E).Number == 3960;
          break;
        case TDBConnType.OracleType:
          break;
        case TDBConnType.OracleODPType:
          break;
      }
      return result;
    }

    /// <summary>
    /// DBType別のLockTimeoutの設定文を作り、実行する。
    /// </summary>
    public bool _SetLockTimeOut(TDBType DBType, int LockTimeoutMSec, ref int CurLockTimeoutMSec, bool ChkCurrentLockTimeout)
    {
      bool result = true;
      Func<TDBType, string> getCurrentLockTimeOutFunc = LockTimeoutHelper.Instance.LockTimeoutQuery;
      Func<TDBType, int, string> makeLockTimeoutStrFunc = LockTimeoutHelper.Instance.LockTimeoutStatement;
      string qSQLStr;
      // When asked, the current timeout is read first; -1 means this database type has no query
      // for it.
      if (ChkCurrentLockTimeout)
      {
        qSQLStr = getCurrentLockTimeOutFunc(DBType);
        if (TextExtensions.isNull(qSQLStr)) CurLockTimeoutMSec = -1;
        else CurLockTimeoutMSec = AppStartup.LedgerDb.GetInt(qSQLStr);
      }
      qSQLStr = makeLockTimeoutStrFunc(DBType, LockTimeoutMSec);
      // True when there is no statement to run or when it returns a non-negative count.
      if (TextExtensions.isNotNull(qSQLStr)) result = 0 <= AppStartup.LedgerDb.ExeSQL(qSQLStr);
      return result;
    }

    /// <summary>
    /// ロック用のSQLを実行し、タイムアウトした場合はトランザクションをやり直して
    /// GFE.LockMaxRetryCount回まで再試行する。
    /// </summary>
    private bool LockWithRetry(string SQLStr, bool DoMsg = true, bool IsReDrow = false, DataRowEditor TableSetting = null)
    {
      // With locking disabled, success is reported without running any SQL.
      if (AppGlobals.DoLock == false) return true;
      bool result = true;
            bool rbTrn = true;
      // Starts at -1 so the first pass is attempt 0. The loop repeats while retryCount does not
      // exceed `LockMaxRetryCount`; with a maximum of 3, passes 0 to 4 run, which is five attempts
      // at most.
      int retryCount = -1;
      int defaultLockTimeout;
      // The transaction name and lock key are captured before the loop so they can be restored
      // after a rollback and restart.
      string qTranskey = _ActTransName;
      string qLockWithKey = UnderLockWith;

            TLockTimeOutResult resultStatus = TLockTimeOutResult.Success;
      if (TextExtensions.isNull(SQLStr.Trim())) AppStartup.Err.Exit(MessageTranslator.TransMsg(35018));
      if (WriteLockSQL) AppStartup.Log.Write(1, "LockWithSQL  " + SQLStr, true);
      try
      {
        // A redraw waits with the longer wait timeout from the first attempt; otherwise the first
        // attempt uses the first-try timeout.
        if (IsReDrow) defaultLockTimeout = AppGlobals.LockQueryLockTimeoutWaitMSec; else defaultLockTimeout = AppGlobals.LockQueryLockTimeoutFirstMSec;
        do
        {
          retryCount++;
          if (retryCount >= 1)
          {
            // The progress counter starts only on the first retry and advances on each later one.
            if (retryCount == 1) AppStartup.Counter.Start(MessageTranslator.TransMsg(44708), AppGlobals.LockMaxRetryCount, "", true);
            AppStartup.Counter.Count();
          }
          // After a timeout, an Oracle temp table is dropped, errors are cleared, the transaction
          // is rolled back, the code waits and restarts it, the lock key is restored, and later
          // attempts use the wait timeout.
          if (resultStatus == TLockTimeOutResult.Timeout && rbTrn)
          {
            if (DBType == TDBType.OracleType && TableSetting != null) Ddl.TempTable.Drop(TableSetting.tName);
            AppStartup.Err.Clear();
            base.RBTrans(qTranskey);
            System.Threading.Thread.Sleep(AppGlobals.LockLocalWaitMSec);
            BeginTrans(qTranskey, true);
            UnderLockWith = qLockWithKey;
            defaultLockTimeout = AppGlobals.LockQueryLockTimeoutWaitMSec;

            if (TableSetting != null)
            {
              string updatePass = TableSetting.tName;
              // The temp table is rebuilt, and if its name changed, the lock SQL is rewritten to
              // use the new name.
              CopyCodesToTemp(ref TableSetting.tName, TableSetting);
              if (updatePass != TableSetting.tName)
                SQLStr = SQLStr.Replace(updatePass, TableSetting.tName);
            }
          }
          resultStatus = ExecuteLockQuery(AppStartup.LedgerDb.Info, SQLStr, defaultLockTimeout, DoMsg);
          // An Err result also repeats the loop, but without the rollback step, which only a
          // Timeout triggers.
          switch (resultStatus)
          {
            case TLockTimeOutResult.Success:
              result = true;
              break;
            case TLockTimeOutResult.Err:
              result = false;
              break;
            case TLockTimeOutResult.Timeout:
              result = false;
              break;
          }
        }
        while (resultStatus != TLockTimeOutResult.Success && rbTrn && AppGlobals.LockMaxRetryCount >= retryCount);

      }
      catch (DbOperationException ex)
      {
        AppStartup.Err.Show("lock", ex, 0);
      }
      finally
      {
        // An Oracle temp table is dropped, `SuccessLock` is published, and the counter is stopped
        // only if a retry started it.
        if (DBType == TDBType.OracleType && TableSetting != null) Ddl.TempTable.Drop(TableSetting.tName);
        AppGlobals.SuccessLock = (resultStatus == TLockTimeOutResult.Success);
        if (0 < retryCount) AppStartup.Counter.Stop();
      }
      if (result == false)
      {
        // A final timeout cancels the process; any other failure goes to `Exit`.
        if (resultStatus == TLockTimeOutResult.Timeout) AppStartup.Err.CancelProc(ErrorHeader);
        else AppStartup.Err.Exit(ErrorHeader);
      }
      else if (Options.LockStopMode)
      {
        // In `LockStopMode`, a successful lock is logged with the transaction, user and SQL, then
        // shown to the user.
        AppStartup.Log.Write(1, "【LockStopMode】 : " + MessageTranslator.TransMsg(43535) + "; " + "\r\n" +
                    MessageTranslator.TransMsg(37997) + " : " + AppStartup.LedgerDb._ActTransName + "; " + "\r\n" +
                    MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + "; " + "\r\n" +
                    MessageTranslator.TransMsg(43528) + " : " + SQLStr + ";", true);
        Util.MsgBox("【LockStopMode】 : " + MessageTranslator.TransMsg(43535) + "; " + "\r\n" +
                   MessageTranslator.TransMsg(37997) + " : " + AppStartup.LedgerDb._ActTransName + "; " + "\r\n" +
                   MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";");
      }
      return result;
    }

    /// <summary>
    /// 伝票ヘッダーを指定したwhere句でロックする。
    /// </summary>
    /// <param name="WhereStr">伝票ヘッダー(headtbl)のwhere句</param>
    /// <param name="DoMsg">取得失敗メッセージを表示する</param>
    public bool LockWithSQLStr(string WhereStr, bool DoMsg = true)
    {
      // The key does not include WhereStr, so while this key is current, later calls return true
      // without running another lock.
      if (TextExtensions.isNull(WhereStr)) return false;
      string qLockWithKey = "LockWithSQLStr";
      if (qLockWithKey == UnderLockWith) return true;
      // In `LockTestMode`, switching from a different held key asks the user and throws if
      // declined. "NoCheck" skips this check and is never replaced by a new key.
      if (TextExtensions.isNotNull(UnderLockWith) && UnderLockWith != "NoCheck" && Options.LockTestMode
        && !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n"
                     + MessageTranslator.TransMsg(35020) + UnderLockWith + "\r\n" + MessageTranslator.TransMsg(35021) + qLockWithKey + "\r\n" + MessageTranslator.TransMsg(35010)))
        throw new Exception(MessageTranslator.TransMsg(35271) + "\r\n「" + UnderLockWith + MessageTranslator.TransMsg(35016));
      if (UnderLockWith != "NoCheck") UnderLockWith = qLockWithKey;

      // The no-op update of INPUTDATE to itself row-locks the matching headers without changing
      // data.
      return LockWithRetry("update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where " + WhereStr, DoMsg, false);
    }


    /// <summary>
    /// 指定した商品の構成部品を含む伝票ヘッダーをロックする。
    /// </summary>
    /// <param name="dCode">商品C</param>
    /// <param name="DoMsg">取得失敗メッセージを表示する</param>
    /// <param name="OyaCodeList">追加でロックする親商品Cのリスト</param>
    public bool LockWithPrtsAll(string dCode, bool DoMsg = true, List<string> OyaCodeList = null, string dOpt = "")
    {
      if (TextExtensions.isNull(dCode)) return false;
      string qLockWithKey = "LockWithPrtsAll(" + dCode + ")";
      if (qLockWithKey == UnderLockWith) return true;
      if (TextExtensions.isNotNull(UnderLockWith) && UnderLockWith != "NoCheck" && Options.LockTestMode
        && !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n"
                     + MessageTranslator.TransMsg(35020) + UnderLockWith + "\r\n" + MessageTranslator.TransMsg(35021) + qLockWithKey + "\r\n" + MessageTranslator.TransMsg(35010)))
        throw new Exception(MessageTranslator.TransMsg(35271) + "\r\n「" + UnderLockWith + MessageTranslator.TransMsg(35016));
      if (UnderLockWith != "NoCheck") UnderLockWith = qLockWithKey;

      string oraWithStr = "", withStr = "";
      // The WITH clause that defines saiki is placed inside the IN subquery for Oracle and before
      // the update for other databases.
      if (DBType == TDBType.OracleType) oraWithStr = MakeWithKuCode(dCode, true, dOpt); else withStr = MakeWithKuCode(dCode, true, dOpt);

      string ocdStr = "";
      // Each parent code adds an OR term; for example, a list of A and B adds " or CODE=" with
      // quoted A and then with quoted B.
      if (TextExtensions.isNotNull(OyaCodeList))
        foreach (string oyaCode in OyaCodeList)
          ocdStr = ocdStr + " or CODE=" + QuoteValue(oyaCode);
      return LockWithRetry(withStr + "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in(" + oraWithStr + "select distinct kocode from saiki)" + ocdStr, DoMsg, false);
    }

    /// <summary>
    /// 指定した商品の構成情報を含む伝票ヘッダーをロックする。
    /// </summary>
    /// <param name="dCode">商品C</param>
    /// <param name="DoMsg">取得失敗メッセージを表示する</param>
    public bool LockWithInfoAll(string dCode, bool DoMsg = true)
    {
      if (TextExtensions.isNull(dCode)) return false;
      string qLockWithKey = "LockWithInfoAll(" + dCode + ")";
      if (qLockWithKey == UnderLockWith) return true;
      if (TextExtensions.isNotNull(UnderLockWith) && UnderLockWith != "NoCheck" && Options.LockTestMode
        && !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n"
                     + MessageTranslator.TransMsg(35020) + UnderLockWith + "\r\n" + MessageTranslator.TransMsg(35021) + qLockWithKey + "\r\n" + MessageTranslator.TransMsg(35010)))
        throw new Exception(MessageTranslator.TransMsg(35271) + "\r\n「" + UnderLockWith + MessageTranslator.TransMsg(35016));
      if (UnderLockWith != "NoCheck") UnderLockWith = qLockWithKey;

      string oraWithStr = "", withStr = "";
      // Uses the same Oracle and non-Oracle placement as `LockWithPrtsAll`, but the saiki clause
      // comes from `MakeWithKuInfo` and no parent codes are added.
      if (DBType == TDBType.OracleType) oraWithStr = MakeWithKuInfo(dCode); else withStr = MakeWithKuInfo(dCode);
      return LockWithRetry(withStr + "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in(" + oraWithStr + "select distinct kocode from saiki)", DoMsg, false);
    }

    /// <summary>
    /// 指定した商品の伝票ヘッダーをロックする。
    /// </summary>
    /// <param name="dCode">商品C</param>
    /// <param name="DoMsg">取得失敗メッセージを表示する</param>
    public bool LockWithCode(string dCode, bool DoMsg = true)
    {
      if (TextExtensions.isNull(dCode))
      {
        // An empty code with `DoMsg` false sets "NoCheck", which turns off the key checks for
        // later lock calls.
        if (DoMsg == false) UnderLockWith = "NoCheck";
        return false;
      }

      string qLockWithKey = "LockWithCode(" + dCode + ")";
      if (qLockWithKey == UnderLockWith) return true;
      if (TextExtensions.isNotNull(UnderLockWith) && UnderLockWith != "NoCheck" && Options.LockTestMode
        && !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n"
                     + MessageTranslator.TransMsg(35020) + UnderLockWith + "\r\n" + MessageTranslator.TransMsg(35021) + qLockWithKey + "\r\n" + MessageTranslator.TransMsg(35010)))
        throw new Exception(MessageTranslator.TransMsg(35271) + "\r\n「" + UnderLockWith + MessageTranslator.TransMsg(35016));
      if (UnderLockWith != "NoCheck") UnderLockWith = qLockWithKey;

      // Locks every header row whose CODE equals the given item code.
      return LockWithRetry("update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE=" + QuoteValue(dCode), DoMsg, false);
    }


    /// <summary>
    /// 指定した複数の商品の伝票ヘッダーを、一時テーブル経由でロックする。
    /// </summary>
    /// <param name="Codes">商品コード群</param>
    public bool LockWithCodes(string[] Codes)
    {
      if (TextExtensions.isNull(Codes)) return false;
      String tmpTableNm = "LTMP";
      StringBuilder StrBld = new StringBuilder();// 毎回の文字列代入、削除を避ける為、StringBuilder使用。
      foreach (String str in Codes)
      {
        StrBld.Append("," + QuoteValue(str));
      }
      if (StrBld.Length > 0) StrBld.Remove(0, 1);
      // The key joins the quoted codes with commas under the same "LockWithCode(" prefix, so a
      // single-code array gives the same key as `LockWithCode` for that code.
      string qLockWithKey = "LockWithCode(" + StrBld.ToString() + ")";

      if (qLockWithKey == UnderLockWith) return true;
      if (TextExtensions.isNotNull(UnderLockWith) && UnderLockWith != "NoCheck" && Options.LockTestMode
        && !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n"
                     + MessageTranslator.TransMsg(35020) + UnderLockWith + "\r\n" + MessageTranslator.TransMsg(35021) + qLockWithKey + "\r\n" + MessageTranslator.TransMsg(35010)))
        throw new Exception(MessageTranslator.TransMsg(35271) + "\r\n「" + UnderLockWith + MessageTranslator.TransMsg(35016));
      if (UnderLockWith != "NoCheck") UnderLockWith = qLockWithKey;

      try
      {
        // The `where 1=2` query creates an empty temp table shaped like the header CODE column.
        // Each code is then inserted, and the headers are locked from it.
        Ddl.TempTable.CreateTempTableFromSubQuery(ref tmpTableNm, "select CODE from " + AppStartup.HeadTbl + " where 1=2", new List<string>(), false);
        for (int i = 0; i < Codes.Length; i++)
        {
          ExeSQLNoCheck("insert into " + tmpTableNm + " (CODE) values (" + QuoteValue(Codes[i]) + ")");
        }
        return LockFromTempTable(ref tmpTableNm, false);
      }
      finally
      {
        // The temp table is dropped even when inserting or locking throws.
        Ddl.TempTable.Drop(tmpTableNm);
      }
    }
    #endregion


  }
}

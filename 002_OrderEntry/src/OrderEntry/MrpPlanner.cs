/*
 * Part of the planner class that reports and maintains production-plan results for an MRP run.
 * Journal messages are buffered in JournalBuffer by WriteToEditor and shown in the journal view
 * only when WriteToEditor_New flushes them, while WriteJrnl also sends numbered entries to the
 * log. GetSeikNew and PutSeikNew read and write plan quantities in the in-memory plan store.
 * SeikPutInputDate and SeikClear change the plan table with SQL, and SeikClear does all of its
 * work in one transaction. LogPrint reports plan changes and lot overruns, and through AllOyaWrite
 * it also prints the order backlog of upper-level parts, reusing results cached per parent code.
 * GetCaleNo resolves a department to a calendar number and keeps the last one found in BumoCnRc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlneNix;
using System.Data;

namespace OrderEntry
{
  public partial class MrpPlanner
  {
    /// <summary>
    /// Holds the last department GetCaleNo resolved (Bumo, CaleN, DoFlat), so a repeat call for the
    /// same department skips the memory lookup. LogPrint also reads its CaleN to skip non-working
    /// periods, so it must be set before LogPrint runs.
    /// </summary>
    public TBumoCnRc BumoCnRc; //部署
    public TGyakutenRc GyakutenRc;
    public int logcount1;
    public int logcount2;
    public const int one = 1;
    private const bool AutoPrint = false;
    private const bool UseJournal = true;
    private bool IsReady;
    private const int FallbackCode = 987;
    private bool IsBusy;
    private int Level;
    private decimal Ratio;
    private AlneNix.AllocationManager RunState;
    public static AlneNix.TSeikRc[] SetGrpSeikRc;
    public static AlneNix.TSeikRc[] OrgSetGrpSeikRc;
    public static decimal[] SetGrpRatioAry;
    public static decimal[] SetGrpLotSAry;
    public static decimal[] SetGrpLotKikan;
    public static string PlantStr;
    /// <summary>
    /// The extra 1 on each dimension lets period indexes 1..Maxb be used directly, matching the PV
    /// loops elsewhere that run from 1 to Maxb.
    /// </summary>
    public decimal[,] DiviArray = new decimal[AlneNix.AppGlobals.Maxb + 1, MaxDivi + 1];
    public decimal[] DiviArray1 = new decimal[AlneNix.AppGlobals.Maxb + 1];
    public decimal[,] DiviPV = new decimal[AlneNix.AppGlobals.Maxb + 1, MaxDivi + 1];
    private InventoryCalculator database = AlneNix.AppStartup.LedgerDb;
    private ContStore CalcAccess = AlneNix.AppStartup.ClientDb;
    private List<ChangeGroup> PendingItems = new List<ChangeGroup>();
    private StringBuilder JournalBuffer = new StringBuilder();
    private List<KeyCount> OyaRecords = new List<KeyCount>();
    private AppUtilities Calendar = AlneNix.AppStartup.Ui;
    private List<TListsRc> ListRecords = new List<TListsRc>();
    private FormManager DateUtil = SharedState.Vocabulary;
    private PartsSearcher Sequencer = new PartsSearcher(false);
    private MemoryCache memoryStore = AlneNix.AppStartup.MonitorLib;
    /// <summary>
    /// Maps a child code to the parent codes FindSouOya_New found for it. An entry is added only
    /// when the list is non-empty and Oyak is below 255, and the first list stored for a code is
    /// kept.
    /// </summary>
    private Dictionary<string, List<string>> OyaCache = new Dictionary<string, List<string>>();
    private AccountingFormatter PvMemory = new AccountingFormatter(AlneNix.AppStartup.Network);
    private AlneNix.SlipProcessor LotMemory = new AlneNix.SlipProcessor(AlneNix.AppStartup.Network);
    public AlneNix.AppSettings Options = AlneNix.AppStartup.Network;
    private StepTimer RapTime = AlneNix.AppStartup.RapTimeLib;
    /// <summary>
    /// Comma-joined parent codes for the code in AllOyaWrittenCode, or the text of message 14598
    /// when none were found. AllOyaWrite tests for that text, and LogPrint appends this value to
    /// its journal entries.
    /// </summary>
    private string CachedText = "";
    private List<string> CachedKeys = new List<string>();
    /// <summary>印刷済の上位品番ごとの受注残</summary>
    private SortedList<string, UniqueMultiValueMap> CachedEntries = new SortedList<string, UniqueMultiValueMap>();
    /// <summary>印刷済の上位品番に付く最初の日付</summary>
    private SortedList<string, string> LastDates = new SortedList<string, string>();
    private SeikTable BufferOne = new SeikTable();
    private SeikTable BufferTwo = new SeikTable();
    private SeikTable BufferThree = new SeikTable();
    private SeikTable BufferFour = new SeikTable();
    private SeikTable BufferFive = new SeikTable();
    private ItemTable BufferSix = new ItemTable();
    private SortedList<string, decimal> DecimalCache = new SortedList<string, decimal>();
    private int LastDepth = -1;
    private string PendingCode = "";
    private string PendingDate = "";
    private string PendingBumo = "";
    /// <summary>
    /// Text goes only into JournalBuffer, and only when WriteJrnlToEditor is on. Nothing reaches
    /// the view until WriteToEditor_New runs. Setting OutPutJournal records that journal text was
    /// produced.
    /// </summary>
    public void WriteToEditor(string Msg)
    {
      if (Options.WriteJrnlToEditor)
      {
        JournalBuffer.Append(AppGlobals.JrnlLeftMargin);
        JournalBuffer.AppendLine(Msg);
        AppGlobals.OutPutJournal = true;
      }
    }
    /// <summary>
    /// Replaces the whole text of the journal view with the buffer and then empties the buffer, so
    /// each flush shows only the messages appended since the previous flush.
    /// </summary>
    public void WriteToEditor_New()
    {
      if (Options.WriteJrnlToEditor)
      {
        JournalView.Instance.rtBox.Text = JournalBuffer.ToString();
        JournalBuffer.Clear();
      }
    }

    /// <summary>
    /// 動きの印刷
    /// </summary>
    /// <param name="w2e">エディタへの印刷ならTrue</param>
    /// <param name="MsgNum">動き印刷者表示番号</param>
    /// <param name="Setumei">説明漢字</param>
    /// <param name="Vals">情報白抜き文字</param>
    public void WriteJrnl(bool w2e, int MsgNum, string Setumei, string[] Vals, int CodePos = 1)
    {
      // In EasyMRP mode only the listed message numbers pass. Every other number returns here and
      // goes neither to the log nor to the editor.
      if (EasyMRP && TextExtensions.NotIn(MsgNum, new int[] { 61, 70, 71, 72, 73, 74, 95, 96, 97, 98 }))
        return;
      // Joins Vals, writing str in front of each element. For example, str "> " with Vals
      // {"A","B"} gives "> A> B", and f("") simply concatenates the values. A null Vals gives "".
      Func<string, string> f = str => {
        string ret = "";
        if (Vals != null)
        {
          for (int i = 0; i < Vals.Length; i++)
          {
            ret = ret + (String.IsNullOrEmpty(str) ? "" : str) + Vals[i];
          }
        }
        return ret;
      };
      string jrnlout = "";
      string temp1 = "";
      string temp3 = "";
      string temp4 = "";
      try
      {
        temp1 = Setumei;
        temp3 = f(AppGlobals.JrnlLeftMargin + " ");
        // Vals is laid out as label/value pairs, so the default CodePos of 1 picks the first value
        // as the code passed to the log. A one-element array gives an empty code. An index past
        // the end throws, and the catch below reports it.
        if (Vals.Length > 1 && CodePos >= 0)
          temp4 = Vals[CodePos];
        else
          temp4 = "";
        // The log entry is written whether or not w2e is set. w2e only decides whether a copy also
        // goes to the editor buffer.
        AlneNix.AppStartup.Log.LogMessageNumber(MsgNum, Setumei, temp4, f(""));
        if (w2e)
        {
          // The description and the margin-prefixed values are combined by Calendar.BetweenAddStr,
          // with a line break plus the margin as its separator argument.
          jrnlout = AppGlobals.JrnlLeftMargin + Calendar.BetweenAddStr("\r\n" + AppGlobals.JrnlLeftMargin + " ", temp1, temp3);
          WriteToEditor(jrnlout);
        }
      }
      catch (System.Exception ex)
      {
        // Any failure while formatting or logging is shown through the error display with message
        // 29946 and is not rethrown to the caller.
        AlneNix.AppStartup.Err.Show(MessageTranslator.TransMsg(29946), ex);
      }
    }

    /// <summary>部所/計画部所の合計生産計画を取得
    /// </summary>
    /// <param name="dCode">品番</param>
    /// <param name="dBumo">部所</param>
    /// <param name="dNextBumo">計画部所</param>
    /// <param name="i">生産計画の指定位置</param>
    public decimal GetSeikNew(string dCode, string dBumo, string dNextBumo, int dSKubu, int i)
    {
      // Looks up the in-memory plan record by code, department, planning department and SKubu.
      // When no record exists it returns 0, so a missing record cannot be told apart from a zero
      // quantity.
      decimal get;
      if (memoryStore.SeikMemory.GetSeikMemoryInLoop0(dCode, dBumo, dNextBumo, dSKubu, out var b))
      {
        get = b.PV[i];
      }
      else
        get = 0;
      return get;
    }
    /// <summary>部所/計画部所の合計生産計画を格納</summary>
    /// <param name="dCode">品番</param>
    /// <param name="dBumo">部所</param>
    /// <param name="dNextBumo">計画部所</param>
    /// <param name="i">生産計画の指定位置</param>
    /// <param name="dPv">代入値</param>
    public bool PutSeikNew(string dCode, string dBumo, string dNextBumo, int dSKubu, int i, decimal dPv)
    {
      // Only an existing record is updated, and it is written back with PutSeikMemory. When no
      // record matches, nothing is created and the method returns false.
      bool put = true;
      if (memoryStore.SeikMemory.GetSeikMemoryInLoop0(dCode, dBumo, dNextBumo, dSKubu, out var b))
      {
        b.PV[i] = dPv;
        memoryStore.SeikMemory.PutSeikMemory(b);
      }
      else
        put = false;
      return put;
    }
    /// <summary>生産計画の入力日を変更して更新
    ///　※OrgRc.Codeが空なら NewRcのPVは全部更新する
    ///　※OrgRc.Codeに品コードが入っていれば
    ///   　PVが同じ量のところは対象から除外する
    /// </summary>
    public bool SeikPutInputDate(TSeikRc OrgRc, TSeikRc NewRc)
    {
      // The SET clause holds only the PV columns that differ. For example, with OrgRc.PV[3]=5,
      // NewRc.PV[3]=7 and all other periods equal, it builds ",PV3=7". When OrgRc.Code is empty,
      // all Maxb columns are included.
      bool result;
      string wUpdState = "";
      string wSQLstr = "";
      result = false;
      for (int i = 1; i <= AppGlobals.Maxb; ++i)
      {
        if (TextExtensions.isNull(OrgRc.Code) || OrgRc.PV[i] != NewRc.PV[i])
        {
          wUpdState = wUpdState + ",PV" + i.ToString() + "=" + database.ParenthesizeNumber(NewRc.PV[i]);
        }
      }
      // When no column differs, no SQL runs and the method still returns true. Only an update that
      // affects zero rows produces a message and a false result.
      if (TextExtensions.isNotNull(wUpdState))
      {
        // Drops the leading comma that the loop put in front of the first assignment.
        wUpdState = wUpdState.Remove(0, 1);
        // The target row is chosen by NewRc's CODE, SKUBU, BUMO and NEXTBUMO. The key fields of
        // OrgRc are not used here.
        wSQLstr = "update " + AlneNix.AppStartup.SeikTbl + " Set "
                            + wUpdState + database.SetInputDate(false)
                            + " where CODE=" + database.QuoteValue(NewRc.Code)
                            + " and SKUBU=" + NewRc.SKubu.ToString()
                            + " and BUMO=" + database.QuoteValue(NewRc.Bumo)
                            + " and NEXTBUMO=" + database.QuoteValue(NewRc.NextBumo);
        if (database.ExeSQL(wSQLstr) == 0)
        {
          Calendar.MsgS("SeikPutInputDate Error in SeikPutInputDate Count=0\r\n" + wSQLstr);
        }
        else
        {
          result = true;
        }
      }
      else
      {
        result = true;
      }
      return result;
    }
    /// <summary>全体計算結果をクリア</summary>
    public bool SeikClear(bool FromETeik, bool Do6 = true)
    {
      // When called with FromETeik, the calendar is synchronised first. If that fails, a message
      // is shown and the method stops before opening the transaction, so the table is not changed.
      bool result = true;
      string wSQLstr;
      string wUpdState1;
      string wUpdState2;
      string wToday;
      bool wTodayMax;
      try
      {
        if (FromETeik)
        {
          AlneNix.AppStartup.Counter.Start(MessageTranslator.TransMsg(19557), 0, "", true);
          SeikCalendarSync l_ARgd = new SeikCalendarSync();
          if (!l_ARgd.SeikNewCale(true))
          {
            Calendar.MsgS(MessageTranslator.TransMsg(38993));
            return result;
          }
        }
        Options.ClearedFMRPData = true;
        // TodayPoint, the period index of today's date, is computed only while it is still 0.
        // wTodayMax is not used afterwards.
        if (TodayPoint == 0)
          TodayPoint = Calendar.CaleFindStartNr(AppGlobals.Today19S, 2, out wTodayMax);
        // All deletes and updates below run in one transaction. Any exception rolls it back
        // through RBTransErr and returns false. Head rows that have plan rows are locked first.
        database.BeginTrans(MessageTranslator.TransMsg(35097), true);
        database.LockWithSQLStr(String.Format("Exists(Select * From {0} s Where s.CODE={1}.CODE)", AlneNix.AppStartup.SeikTbl, AlneNix.AppStartup.HeadTbl), true);
        AlneNix.AppStartup.Counter.CMsg(AlneNix.AppStartup.SeikTbl + " Checking...");
        wSQLstr = "";
        // Rows with SKUBU 2, 4, 8, 11 and 12 are always deleted. SKUBU 9 rows are deleted too when
        // DoCalcStock is off. wSQLstr stays empty, so it adds no extra condition.
        wUpdState1 = "SKUBU=2 or SKUBU=4 or ";
        if (Options.DoCalcStock)
        {
          wUpdState2 = "";
        }
        else
        {
          wUpdState2 = " or SKUBU=9";
        }

        database.ExeSQL("delete from " + AlneNix.AppStartup.SeikTbl + " where ("
                    + wUpdState1 + " SKUBU=8 or SKUBU=11 or SKUBU=12" + wUpdState2 + ")" + wSQLstr);
        // With DoCalcStock on, SKUBU 9 rows are kept except for items whose head has DOFUKUSUU 0,
        // 1 or 2 and whose BUMO is not the head's MAINBUMO.
        if (Options.DoCalcStock)
        {
          database.ExeSQL("delete from " + AlneNix.AppStartup.SeikTbl + " where SKUBU=9 and CODE in " +
          "(select CODE from " + AlneNix.AppStartup.HeadTbl + " where CODE=" + AlneNix.AppStartup.SeikTbl + ".CODE and DOFUKUSUU in (0,1,2)) and not(" +
                  "BUMO=(select MAINBUMO from " + AlneNix.AppStartup.HeadTbl + " where CODE=" + AlneNix.AppStartup.SeikTbl + ".CODE)) ");
        }
        // Removes SKUBU 6 rows for heads with DOFUKUSUU 0, 1 or 2 whose department fails the
        // NotEqOrNull comparison with the head's MAINBUMO.
        database.ExeSQL("delete from " + AlneNix.AppStartup.SeikTbl + " where SKUBU=6 and CODE=" +
          "(select CODE from " + AlneNix.AppStartup.HeadTbl + " h where h.CODE=" + AlneNix.AppStartup.SeikTbl + ".CODE and DOFUKUSUU in (0,1,2) and " +
          database.NotEqOrNull("h.MAINBUMO", AlneNix.AppStartup.SeikTbl + ".BUMO") + " and " + AlneNix.AppStartup.SeikTbl + ".SKUBU=6)");
        // The remaining SKUBU 6 rows (unless Do6 is false) and SKUBU 7 rows (when KigenHanei is
        // on) get the periods starting at TodayPoint set to 0. When both conditions are empty, no
        // update runs and result stays true.
        wUpdState1 = "SKUBU=6";
        wUpdState2 = "";
        if (Options.KigenHanei)
        {
          wUpdState2 = " SKUBU=7";
        }
        if (!Do6) wUpdState1 = "";
        wToday = database.MakePVStr(TodayPoint, AppGlobals.Maxb, "", ",", "=0");
        if (TextExtensions.isNotNull(wUpdState2 + wUpdState1))
        {
          result = database.ExeSQL("update " + AlneNix.AppStartup.SeikTbl + " Set "
                              + wToday + database.SetInputDate(false)
                              + " where (" + Calendar.BetweenAddStr(" or ", wUpdState1, wUpdState2) + ")" + wSQLstr) >= 0;
        }
        // A negative row count is treated as failure. The exception below leads to the rollback in
        // the catch.
        if (!result)
          throw new Exception("SeikClear update Count<0");

        // For each past period i before TodayPoint, PVi is cleared on SKUBU 0 rows whose SDKAKU is
        // below i. For example, with TodayPoint=4 and SDKAKU=2, PV3 is cleared while PV1 and PV2
        // stay. ExeSQLNoInputDate is used, so no input date is written.
        for (int i = 1; i < TodayPoint; i++)
        {
          wToday = "PV" + i.ToString() + "=0";
          result = database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.SeikTbl + " Set "
                                + wToday
                                + " where (SKUBU=0 and SDKAKU<" + i.ToString() + ")" + wSQLstr) >= 0;
          if (!result)
            throw new Exception("SeikClear update Count<0");
        }

        database.EndTrans(MessageTranslator.TransMsg(35097));
        if (FromETeik)
        {
          Calendar.MsgEnd(MessageTranslator.TransMsg(38994));
        }
        return result;
      }
      catch (Exception e)
      {
        database.RBTransErr(MessageTranslator.TransMsg(35097), e);
        return false;
      }
    }
    /// <summary>
    /// Shows the error status and item code in a retry prompt. It returns 0 when JobRetry returns
    /// true and otherwise passes Gyaku back unchanged.
    /// </summary>
    public int ExitFMRP(TSeikRc seik, int Gyaku)
    {
      int result;
      if (Calendar.JobRetry(MessageTranslator.TransMsg(15102)
                          + "\r\n" + MessageTranslator.TransMsg(2504)
                          + "\r\n  ErrStatus=" + Gyaku.ToString()
                          + "\r\n" + MessageTranslator.TransMsg(13840) + seik.Code
                          + "\r\n" + MessageTranslator.TransMsg(2505) + "\r\n" + MessageTranslator.TransMsg(15103)
                          + "\r\n" + MessageTranslator.TransMsg(2507)
                          + "\r\n" + MessageTranslator.TransMsg(2508), null))
        result = 0;
      else
        result = Gyaku;
      return result;
    }
    public List<string> FindSouOya_New(string KoCode, int Oyak)
    {
      // CollectParentParts is called through ExcludeTest with this planner as Owner and fills
      // search.Codes. OyaCache is not read before the search runs.
      OyaSearch search = new OyaSearch();
      search.Owner = this;
      search.Codes = new List<string>();
      search.ExcludeTest = search.CollectParentParts;
      search.ExcludeTest(KoCode);

      if (Oyak < 255 && search.Codes.Count > 0 && !OyaCache.ContainsKey(KoCode))
        OyaCache.Add(KoCode, search.Codes);
      return search.Codes;
    }
    public void AllOyaWrite(string Code, string dNDate, int Oyak)
    {
      string wDateSQL;
      string wSQLstr;
      UniqueMultiValueMap wTable = new UniqueMultiValueMap();
      ReceiptTableAccess wReceRc = new ReceiptTableAccess();
      string[] OyasArry = null;

      //全ての上位品番を対象にしない時はやらない
      if (!ttDoSearchOya)
        return;
      // The parent search runs again only when the code differs from AllOyaWrittenCode.
      // Consecutive calls for the same code reuse CachedKeys and CachedText and print the parent
      // list only once.
      if (AllOyaWrittenCode != Code)    //今と違うコードか?
      {
        AllOyaWrittenCode = Code;       //検索対象コードを今のコードに変えて
        this.CachedKeys = FindSouOya_New(Code, Oyak);
        if (this.CachedKeys.Count > 0) //見つかってれば
          this.CachedText = TextExtensions.CommaText(this.CachedKeys); //取り出して
        else
          this.CachedText = MessageTranslator.TransMsg(14598);
        WriteToEditor("  " + Code + " " + MessageTranslator.TransMsg(8363) + this.CachedText); //今のコードの「全ての上位品番」をエディタに出力
      }
      // The backlog is printed only with the Jyuchuu option on, Level above 0, a date given and at
      // least one parent found.
      if (AlneNix.AppStartup.Opt.Jyuchuu && Level > 0 && TextExtensions.isNotNull(dNDate) && TextExtensions.isNotNull(this.CachedText) && this.CachedText != MessageTranslator.TransMsg(14598))
      {
        string Oyas = this.CachedText; //CommaText形式
        string linkg = "";
        CodeSQL = "";
        // With ttWriteKensuu 0, all parents are merged into one OR condition and queried in a
        // single pass, which empties Oyas and ends the loop. Otherwise one parent is taken per
        // pass. For example, "A,B" gives CODE='A' or CODE='B' in the first case, and passes for A
        // and then B in the second.
        do
        {
          if (ttWriteKensuu == 0)
          {
            while (TextExtensions.isNotNull(Oyas)) //CODE=上位品番1 or CODE=上位品番2...という形にする
            {
              linkg = Calendar.CutStr(ref Oyas);
              CodeSQL = database.BetweenOr(CodeSQL, "CODE=" + database.QuoteValue(linkg));
            }
          }
          else //上位品番を１つずつ処理
          {
            linkg = Calendar.CutStr(ref Oyas);
            CodeSQL = "CODE=" + database.QuoteValue(linkg);
          }

          wDateSQL = "";
          OyasArry = null;
          //Table に格納されたコードかを調べる
          bool wTableExist = CachedEntries.ContainsKey(linkg);
          if (ttWriteKensuu != 0)
          {
            // LastDates keeps the earliest date requested for each parent. wPrevDate is that
            // earlier date, or dNDate itself on the first request.
            string wPrevDate = LastDates.ContainsKey(linkg) ? LastDates[linkg] : dNDate;
            if (!LastDates.ContainsKey(linkg)) //まだ格納されていなければ対象の日付を代入
              LastDates.Add(linkg, dNDate);
            //格納されていれば、より前の日付を代入
            else if (LastDates[linkg].CompareTo(dNDate) > 0)
              LastDates[linkg] = dNDate;

            if (wTableExist)
            {
              // Selects the cached backlog keys dated after dNDate. Dates are compared as strings,
              // so their format must sort in date order.
              var Dct_keys = CachedEntries[linkg].Entries.Keys.Where(a => a.CompareTo(dNDate) > 0);
              OyasArry = Dct_keys.ToArray();

              // When the stored date is not after dNDate, the cache already covers everything from
              // dNDate. It prints from the cache, and continue goes straight to the loop condition
              // without querying.
              if (wPrevDate.CompareTo(dNDate) <= 0)
              {
                WriteReceRows(OyasArry, linkg, ttWriteKensuu);
                continue; //処理は不要なので次へ
              }
              // Otherwise the query is limited to dates before the first later cached key, so only
              // backlog not yet cached is fetched.
              foreach (string item in Dct_keys)
              {
                wDateSQL = " and HDATE <" + database.QuoteValue(item);
                break;
              }

            }

          }
          // Only backlog with KVOL above 0 from dNDate onward is read, newest order date first,
          // then by delivery date and code.
          wSQLstr = "Select * from " + AlneNix.AppStartup.ReceTbl
                    + " where (" + CodeSQL + ") and HDATE>=" + database.QuoteValue(dNDate) + wDateSQL + " and KVOL>0 Order By JDATE desc,HDATE asc,CODE";
          wReceRc = new ReceiptTableAccess();
          wTable = new UniqueMultiValueMap();
          // The first row goes into a fresh wTable. On a parent's first query, that table becomes
          // its cache entry, and later rows are added to the same object. If the parent was
          // already cached, each row is added to the existing entry instead.
          if (wReceRc.GetSQL(wSQLstr, false))
          {
            wTable.Add(wReceRc.HDate, wReceRc.All);
            do
            {
              if (ttWriteKensuu != 0)
              {
                if(!wTableExist)
                {
                  wTableExist = true;
                  //Table に追加していく
                  CachedEntries.Add(linkg, wTable);
                }
                else
                  CachedEntries[linkg].Add(wReceRc.HDate, wReceRc.All);
              }

              // Rows are printed while the record index is below the limit, or without limit when
              // ttWriteKensuu is 0. Rows past the limit are still cached.
              if (wReceRc.CurrentIndex < ttWriteKensuu || ttWriteKensuu == 0)
              {
                WriteToEditor(MessageTranslator.TransMsg(15416) + wReceRc.Code + MessageTranslator.TransMsg(6) + wReceRc.SOrder + MessageTranslator.TransMsg(2) + wReceRc.SlipNumber + MessageTranslator.TransMsg(37718) + wReceRc.RStatus + MessageTranslator.TransMsg(297) + wReceRc.SLevel + MessageTranslator.TransMsg(9437) + Calendar.YMDc(wReceRc.HDate) + MessageTranslator.TransMsg(9436) + Calendar.YMDc(wReceRc.CDate) + MessageTranslator.TransMsg(15) + Calendar.ConvS(wReceRc.KeyVolume, false) + MessageTranslator.TransMsg(299) + wReceRc.Cust + MessageTranslator.TransMsg(300) + wReceRc.SalesOffice + MessageTranslator.TransMsg(301) + Calendar.CutMD(wReceRc.JDate));
                WriteJrnl(false, 2, MessageTranslator.TransMsg(15417),
                new string[]{MessageTranslator.TransMsg(395), wReceRc.Code,
                              MessageTranslator.TransMsg(352), wReceRc.SOrder,
                              MessageTranslator.TransMsg(56), wReceRc.SlipNumber.ToString(),
                              MessageTranslator.TransMsg(37719), wReceRc.RStatus.ToString(),
                              MessageTranslator.TransMsg(20135), wReceRc.SLevel.ToString(),
                              MessageTranslator.TransMsg(20136), Calendar.YMDc(wReceRc.HDate),
                              MessageTranslator.TransMsg(20137), Calendar.YMDc(wReceRc.CDate),
                              MessageTranslator.TransMsg(20138), Calendar.ConvS(wReceRc.KeyVolume, false),
                              MessageTranslator.TransMsg(10840), wReceRc.Cust,
                              MessageTranslator.TransMsg(20139), wReceRc.SalesOffice,
                              MessageTranslator.TransMsg(20140), Calendar.CutMD(wReceRc.JDate)}, 1);
              }
            } while (wReceRc.Next());
            if (!AlneNix.AppStartup.Network.DoSearchOya)
              AlneNix.AppStartup.Log.End(AlneNix.MessageTranslator.TransMsg(15104));
          }
          // Tops up from the cache when the query returned fewer rows than the limit. For example,
          // with a limit of 5 and 2 rows from the query, up to 3 more come from the cached later
          // dates.
          if (wReceRc.Table.Rows.Count < ttWriteKensuu && TextExtensions.isNotNull(OyasArry))
          {
            int AtaiZan = ttWriteKensuu - wReceRc.Table.Rows.Count;
            WriteReceRows(OyasArry, linkg, AtaiZan);//テーブルの個数が指定された件数に満たない場合
          }
        } while (!TextExtensions.isNull(Oyas));
      }
    }
    /// <summary>
    /// Prints cached backlog rows date by date in OyasArry order, stopping once KensuuLimit rows
    /// have been written. A limit of 0 or less prints them all.
    /// </summary>
    private void WriteReceRows(string[] OyasArry, string linkg, int KensuuLimit)
    {
      int jusin = 0;
      foreach (string oyar in OyasArry)
      {
        foreach (TReceRc tablereceRc in CachedEntries[linkg].GetList(oyar))
        {
          jusin++;
          WriteToEditor(MessageTranslator.TransMsg(15416) + tablereceRc.Code + MessageTranslator.TransMsg(6) + tablereceRc.SOrder + MessageTranslator.TransMsg(2) + tablereceRc.SEda + MessageTranslator.TransMsg(37718) + tablereceRc.RStatus + MessageTranslator.TransMsg(297) + tablereceRc.SLevel + MessageTranslator.TransMsg(9437) + Calendar.YMDc(tablereceRc.HDate) + MessageTranslator.TransMsg(9436) + Calendar.YMDc(tablereceRc.CDate) + MessageTranslator.TransMsg(15) + Calendar.ConvS(tablereceRc.KVol, false) + MessageTranslator.TransMsg(299) + tablereceRc.Cust + MessageTranslator.TransMsg(300) + tablereceRc.Eigyou + MessageTranslator.TransMsg(301) + Calendar.CutMD(tablereceRc.JDate));
          WriteJrnl(false, 2, MessageTranslator.TransMsg(15417),
          new string[]{MessageTranslator.TransMsg(395), tablereceRc.Code,
                              MessageTranslator.TransMsg(352), tablereceRc.SOrder,
                              MessageTranslator.TransMsg(56), tablereceRc.SEda.ToString(),
                              MessageTranslator.TransMsg(37719), tablereceRc.RStatus.ToString(),
                              MessageTranslator.TransMsg(20135), tablereceRc.SLevel.ToString(),
                              MessageTranslator.TransMsg(20136), Calendar.YMDc(tablereceRc.HDate),
                              MessageTranslator.TransMsg(20137), Calendar.YMDc(tablereceRc.CDate),
                              MessageTranslator.TransMsg(20138), Calendar.ConvS(tablereceRc.KVol, false),
                              MessageTranslator.TransMsg(10840), tablereceRc.Cust,
                              MessageTranslator.TransMsg(20139), tablereceRc.Eigyou,
                              MessageTranslator.TransMsg(20140), Calendar.CutMD(tablereceRc.JDate)}, 1);
        if (jusin >= KensuuLimit && KensuuLimit > 0)
          break;
        }
        if (jusin >= KensuuLimit && KensuuLimit > 0)
          break;
      }
    }
    /// <summary>
    /// Writes the header once, until OutPutHeader is reset. It shows the real date and time, and
    /// adds the calculation date in parentheses when that date differs and TodaySr is set.
    /// </summary>
    public void LogHeader()
    {
      string cDateStr, wDateStr;
      if (!AppGlobals.OutPutHeader)
      {
        cDateStr = Calendar.TDateTimeToDateStrSura(DateTime.Today, true);
        wDateStr = Calendar.ShowDateFormatOrg(AppGlobals.Today19S, true, true, true, true, true, true, false, Options.YMDFormat, Options.AddShiftPoint, Options.DateSeparator);

        if (cDateStr != wDateStr && TextExtensions.isNotNull(AppGlobals.TodaySr))
          cDateStr = cDateStr + " " + Calendar.TDateTimeToTimeStr(DateTime.Now, false, false) + " (" + wDateStr + ")";
        else
          cDateStr = "(" + cDateStr + " " + Calendar.TDateTimeToTimeStr(DateTime.Now, false, false) + ")";

        WriteToEditor(MessageTranslator.TransMsg(15429)
                     + cDateStr + " -----");
        AppGlobals.OutPutHeader = true;
      }
    }
    /// <summary>
    /// Turns a period index into a date string. Indexes past Maxb, such as a change point pushed to
    /// the end, show the text of message 10648 instead.
    /// </summary>
    public string HenkouBi(int i)
    {
      string result;
      result = "";
      if (i <= AppGlobals.Maxb)
      {
        result = Calendar.ShowDateFormat(Calendar.GetDate(i));
      }
      else
      {
        result = MessageTranslator.TransMsg(10648);
      }
      return result;
    }
    /// <summary>
    /// Skipped for items whose DoSeiban is in bs_SeibanSet. For each period from TodayPoint to the
    /// fixed horizon, it compares the new plan (SeikRc plus SubKakutei) with TotalZenk. For
    /// example, TotalZenk 10, SeikRc 8 and SubKakutei 3 give a rounded difference of 1, which
    /// prints "10 -&gt; 11".
    /// </summary>
    public void LogPrint(TItemMemoryRc MainItemRc, TSeikRc SeikRc, TSeikRc SubKakutei, TSeikRc TotalZenk)
    {
      bool WriteItemName;
      int HenkouPoint;
      string ErrMsg;
      ErrMsg = MessageTranslator.TransMsg(15430);
      if (TextExtensions.In(MainItemRc.DoSeiban, AppGlobals.bs_SeibanSet))
        return;
      AppGlobals.NowPrinting = true;
      WriteItemName = true;
      for (int i = TodayPoint; i <= SeikRc.SelectKaku(MainItemRc.FixedPeriod); ++i)
      {
        if (Calendar.RoundVolume(Math.Abs(SeikRc.PV[i] + SubKakutei.PV[i] - TotalZenk.PV[i])) > 0)
        {
          if (WriteItemName)
          {
            LogHeader();
            WriteToEditor(SeikRc.Bumo + " " + SeikRc.Code + " " + MainItemRc.Name + " ");
          }
          // The change point is the first period after the fixed horizon, moved forward past
          // periods with no calendar days in the department calendar, but never past Maxb.
          HenkouPoint = SeikRc.SelectKaku(MainItemRc.FixedPeriod) + 1;
          AllOyaWrite(SeikRc.Code, Calendar.GetDate(i), MainItemRc.ParentFlag);
          for (; Calendar.GetCDays(BumoCnRc.CaleN, HenkouPoint) == 0 && HenkouPoint < AppGlobals.Maxb; ++HenkouPoint) ;
          // ErrMsg is never reset. Once a changed period beyond SDKaku is met, message 39365 is
          // used for that period and every later one.
          if (i > SeikRc.SDKaku)
            ErrMsg = MessageTranslator.TransMsg(39365);
          WriteToEditor(AppGlobals.JrnlIndentSpc + MessageTranslator.TransMsg(20142) + HenkouBi(i) + MessageTranslator.TransMsg(34817)
                        + HenkouBi(HenkouPoint) + AppGlobals.JrnlIndentSpc + Calendar.FloatToStrP(TotalZenk.PV[i], MainItemRc.PDigits)
                        + " -> " + Calendar.FloatToStrP(SeikRc.PV[i] + SubKakutei.PV[i], MainItemRc.PDigits));
          WriteJrnl(false, 1, ErrMsg,
            new string[]{MessageTranslator.TransMsg(1612), SeikRc.Code,
                              MessageTranslator.TransMsg(20141), MainItemRc.Name,
                              MessageTranslator.TransMsg(5433), SeikRc.Bumo,
                              MessageTranslator.TransMsg(20142), HenkouBi(i),
                              MessageTranslator.TransMsg(20143), HenkouBi(HenkouPoint),
                              MessageTranslator.TransMsg(20144), Calendar.FloatToStrP(TotalZenk.PV[i],  MainItemRc.PDigits),
                              MessageTranslator.TransMsg(20145), Calendar.FloatToStrP(SeikRc.PV[i] + SubKakutei.PV[i], MainItemRc.PDigits ) + "  ",
                              Calendar.FloatToStrP(TotalZenk.PV[i], MainItemRc.PDigits) + " -> " + Calendar.FloatToStrP(SeikRc.PV[i] + SubKakutei .PV[i], MainItemRc.PDigits ) + " ", 
                              MessageTranslator.TransMsg(8363), CachedText }, 1);
          WriteItemName = false;
        }
      }
      // When ttDoMaxLPrn is on and MaxLotH is non-zero, every period from TodayPoint to Maxb whose
      // quantity exceeds MaxLotS is listed under one heading.
      if (ttDoMaxLPrn && MainItemRc.MaxLotH != 0)
      {
        WriteItemName = true;
        for (int i = TodayPoint; i <= AppGlobals.Maxb; ++i)
        {
          if (SeikRc.PV[i] > MainItemRc.MaxLotS)
          {
            if (WriteItemName)
            {
              WriteToEditor(MessageTranslator.TransMsg(15438) + SeikRc.Bumo + " " + SeikRc.Code + " " + MainItemRc.Name + MessageTranslator.TransMsg(15439) + Calendar.FloatToStrP(MainItemRc.MaxLotS, MainItemRc.PDigits));
            }
            WriteToEditor(AppGlobals.JrnlIndentSpc + HenkouBi(i) + " " + Calendar.FloatToStrP(SeikRc.PV[i], MainItemRc.PDigits));
            WriteJrnl(false, 4, MessageTranslator.TransMsg(15440),
            new string[]{MessageTranslator.TransMsg(1612), SeikRc.Code,
                              MessageTranslator.TransMsg(20141), MainItemRc.Name, MessageTranslator.TransMsg(5433), SeikRc.Bumo,
                              MessageTranslator.TransMsg(20146), Calendar.FloatToStrP(MainItemRc.MaxLotS, MainItemRc.PDigits),
                              MessageTranslator.TransMsg(24347) + HenkouBi(i) + MessageTranslator.TransMsg(39366) + Calendar.FloatToStrP(SeikRc.PV[i], MainItemRc.PDigits) }, 1);
            WriteItemName = false;
          }
        }
      }
      AppGlobals.NowPrinting = false;
    }
    /// <summary>
    /// Appends with a trailing comma, so "A" and then "B" give "A,B,". Repeats are not filtered.
    /// </summary>
    public void AddBumos(string Bumo)
    {
      Bumos = Bumos + Bumo + ",";
    }

    /// <summary>
    /// 部所から計算カレンダー番号を求める
    /// </summary>
    /// <param name="dCode">品目番号</param>
    /// <param name="dHCode">引用品目番号</param>
    /// <param name="dHBumo">引用部所</param>
    /// <param name="dSBumo">部所</param>
    /// <param name="dHNextBumo">引用計画部所</param>
    /// <param name="dSNextBumo">計画部所</param>
    /// <param name="DoFukusuu">受注，出荷，支給指定</param>
    /// <param name="Pos">エラー発生位置</param>
    public int GetCaleNo(string dCode, string dHCode, string dHBumo, string dSBumo, string dHNextBumo, string dSNextBumo, int DoFukusuu, int Pos, int Youto)
    {
      // Chooses the department. For Youto 1 with DoFukusuu in SikyuuSet, it uses the planning
      // department, or the quoted planning department under MultiHikiSet. Otherwise it uses the
      // quoted department when MultiHikiSet applies and one is given. An empty result is only
      // journaled, and the lookup still goes on.
      int Result;
      string bumo;
      string ErrMSg;
      int ErrJNum;

      ErrMSg = MessageTranslator.TransMsg(15447);
      ErrJNum = 97;

      bumo = dSBumo;
      if (Youto == 1 && TextExtensions.In(DoFukusuu, AppGlobals.SikyuuSet))
      {
        bumo = dSNextBumo;
        if (TextExtensions.In(DoFukusuu, AppGlobals.MultiHikiSet) && TextExtensions.isNotNull(dHCode) && TextExtensions.isNotNullBumo(dHNextBumo))
        {
          bumo = dHNextBumo;
        }
        ErrMSg = String.Format(MessageTranslator.TransMsg(42996), AppGlobals.NotNextBumo);
        ErrJNum = 96;
      }
      else if (TextExtensions.In(DoFukusuu, AppGlobals.MultiHikiSet) && TextExtensions.isNotNull(dHCode) && TextExtensions.isNotNullBumo(dHBumo))
      {
        bumo = dHBumo;
      }

      if (TextExtensions.isNullBumo(bumo))
      {
        WriteJrnl(true, 99, MessageTranslator.TransMsg(44017) + "(" + MessageTranslator.TransMsg(5358) + "=" + Options.DefaultBumo + ")",
                          new string[] { MessageTranslator.TransMsg(10842), MessageTranslator.TransMsg(20147), dCode,
                                          "ErrorPos=", Pos.ToString(), "DoFukusuu=", DoFukusuu.ToString() }, 2);
      }
      // On a hit, a calendar number above ttCaleCnt silently becomes 1. The journal message for it
      // is written only on the lookup that first loaded this department.
      if ((bumo == BumoCnRc.Bumo) && (TextExtensions.isNotNullBumo(BumoCnRc.Bumo)))
      {
        Result = BumoCnRc.CaleN;
        if (Result > ttCaleCnt)
          Result = 1;
        if (Options.DoFlat && BumoCnRc.DoFlat > 0)
          AddBumos(BumoCnRc.Bumo);
        return Result;
      }

      // A found department is copied into BumoCnRc so the next call can take the fast path. An
      // unknown department is journaled with ErrJNum and falls back to calendar 1.
      if (memoryStore.SectMemory.GetSectMemory(bumo, out var tSectRc))
      {
        BumoCnRc.Bumo = tSectRc.Bumo;
        BumoCnRc.CaleN = tSectRc.CaleN;
        BumoCnRc.DoFlat = tSectRc.DoFlat;
        Result = BumoCnRc.CaleN;
        if (Result > ttCaleCnt)
        {
          WriteJrnl(true, 98, MessageTranslator.TransMsg(44018), new string[] { MessageTranslator.TransMsg(1916) + "=", bumo,
            MessageTranslator.TransMsg(44019) + "=", Calendar.Kakko(Result), MessageTranslator.TransMsg(27998) + "=", ttCaleCnt.ToString() },1);
          Result = 1;
        }
        if (Options.DoFlat && BumoCnRc.DoFlat > 0)
          AddBumos(BumoCnRc.Bumo);
      }
      else
      {
        WriteJrnl(true, ErrJNum, ErrMSg, new string[] { MessageTranslator.TransMsg(1612), dCode, MessageTranslator.TransMsg(5433), bumo, "ErrPos=", Pos.ToString() }, 1);
        Result = 1;
      }

      return Result;
    }
  }
}

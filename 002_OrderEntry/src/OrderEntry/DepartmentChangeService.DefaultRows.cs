/*
 * Adds default rows to several ledger tables for items that lack them. SQL text is built from the
 * table names held on AppStartup and the literal helpers on AppStartup.LedgerDb. Each query
 * carries a not Exists guard, so a rerun only adds rows that are still missing. The Add wrappers
 * set AppStartup.Network.WriteMsgRirekiToTbl to true around one call and then put back the saved
 * value. The row-by-row methods take a starting ID from ClientDb.GetNextID_fromTbl_or_Cont, call
 * CanLockContLastID, hand out consecutive IDs, and unlock in a finally block, while
 * AppStartup.Counter shows progress and can cancel.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
  public partial class DepartmentChangeService
  {
    private static string EmptyValue = "";

    /// <summary>
    /// Inserts one row per item and vendor, with WCODE 'NONE', into JikaTbl in a single INSERT ...
    /// SELECT and returns the row count from ExeSQL_for_InsertWithUserSql. SiboriStr is used only
    /// when FromItem is true. It is appended after "i.CODE=h.CODE ", so it must begin with "and".
    /// </summary>
    public int InsertJikaTblForFlat(bool FromItem, bool MsgSw, string SiboriStr = "")
    { int lReturn = 0;
      string Msg = "";
      string OptStr = "";
      if (FromItem)
      { Msg = MessageTranslator.TransMsg(34356);
        OptStr = SiboriStr;
      }
      else
      { Msg = MessageTranslator.TransMsg(14935);
      }
      // Nothing is inserted unless MsgDlgSW returns true for the composed prompt; otherwise 0 is
      // returned before the cursor is changed.
      if (formatHelper.MsgDlgSW(MsgSw,MessageTranslator.TransMsg(34358) + "\r\n" +
                         MessageTranslator.TransMsg(33275) + "\r\n"+ Msg))
      { 
      }
      else
      { return lReturn;
      }
      try
      { formatHelper.MouseH();
        // Items are joined to their vendor's section row v and to the header row h. The left joins
        // on BUMO, HOKAN and NEXTBUMO add no selected columns but give OptStr the aliases b, s3
        // and s4 to filter on. The not Exists clause skips item and vendor pairs that already hold
        // a 'NONE' row.
        lReturn = AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.JikaTbl + "(CODE,VENDOR,WCODE" + AppStartup.LedgerDb.DateUserStr(false) + ") " +
                                                  "select i.CODE,i.VENDOR," + AppStartup.LedgerDb.MojiIns("NONE") + AppStartup.LedgerDb.DateUserVal(false) + " from " + AppStartup.ItemTbl + " i " +
                                                  "left join " + AppStartup.SectTbl + "  b on i.BUMO=b.BUMO " +
                                                  "left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO " +
                                                  "left join " + AppStartup.SectTbl + "  s4 on i.NEXTBUMO=s4.BUMO," +
                                                      AppStartup.SectTbl + " v, " +
                                                      AppStartup.HeadTbl + " h  " +
                                                  "where not Exists(" +
                                                  "select j.CODE from " + AppStartup.JikaTbl +
                                                  " j where j.CODE=i.CODE" +
                                                  " and j.VENDOR=i.VENDOR" +
                                                  " and j.WCODE=" + AppStartup.LedgerDb.MojiIns("NONE") +") " +
                                                  "and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9") + " " +
                                                  "and (v.BUMO=i.VENDOR and " + AppStartup.LedgerDb.NotEqOrNull("v.DOFLAT","0") + " ) " +
                                                  "and i.CODE=h.CODE " + OptStr,true);
        // A zero count and a positive count get different result messages; in the second, the
        // count is prefixed to the text.
        if (lReturn == 0)
        { formatHelper.MsgSW(MsgSw,MessageTranslator.TransMsg(1552));
        }
        else
        { formatHelper.MsgSW(MsgSw,lReturn.ToString()+MessageTranslator.TransMsg(1553));
        }
        return lReturn;
      }
      finally
      { formatHelper.MouseD();
      }
    }

    /// <summary>
    /// Forces WriteMsgRirekiToTbl to true while InsertJikaTblForStime runs with MsgSw true, then
    /// restores the value saved in WLog.
    /// </summary>
    public int AddForStime(string WhereStr = "", bool FromItem = true)
    { bool WLog = AppStartup.Network.WriteMsgRirekiToTbl;
      AppStartup.Network.WriteMsgRirekiToTbl = true;
      int lReturn = this.InsertJikaTblForStime(FromItem,true,WhereStr);
      AppStartup.Network.WriteMsgRirekiToTbl = WLog;
      return lReturn;
    }
    /// <summary>
    /// Same pattern as AddForStime, but for InsertJikaTblForStimeKout.
    /// </summary>
    public int AddForStimeKout(string WhereStr = "", bool FromItem = true)
    { bool WLog = AppStartup.Network.WriteMsgRirekiToTbl;
      AppStartup.Network.WriteMsgRirekiToTbl = true;
      int lReturn = this.InsertJikaTblForStimeKout(FromItem,true,WhereStr);
      AppStartup.Network.WriteMsgRirekiToTbl = WLog;
      return lReturn;
    }
    /// <summary>
    /// Same pattern for InsertJikaTblForFlat; here WhereStr reaches the query only when FromItem is
    /// true.
    /// </summary>
    public int AddForFlat(string WhereStr = "", bool FromItem = true)
    { bool WLog = AppStartup.Network.WriteMsgRirekiToTbl;
      AppStartup.Network.WriteMsgRirekiToTbl = true;
      int lReturn = this.InsertJikaTblForFlat(FromItem,true,WhereStr);
      AppStartup.Network.WriteMsgRirekiToTbl = WLog;
      return lReturn;
    }
    /// <summary>
    /// Runs the three inserts in order with MsgSw false and returns the sum of their counts; for
    /// example, 5, 0 and 2 new rows give 7.
    /// </summary>
    public int AddAll(string WhereStr = "", bool FromItem = true)
    { bool WLog = AppStartup.Network.WriteMsgRirekiToTbl;
      AppStartup.Network.WriteMsgRirekiToTbl = true;
      int lReturn = this.InsertJikaTblForStime(FromItem,false,WhereStr)
                   +this.InsertJikaTblForStimeKout(FromItem,false,WhereStr)
                   +this.InsertJikaTblForFlat(FromItem,false,WhereStr);
      AppStartup.Network.WriteMsgRirekiToTbl = WLog;
      return lReturn;
    }

    /// <summary>
    /// Inserts default rows into PackTbl for codes found in BaikTbl and returns the inserted count.
    /// The INSERT has no column list, so the selected values must follow the table's column order.
    /// </summary>
    public int AddPack(bool ByItem)
    { string SDate = "";
      // AppGlobals.UseDbDate chooses the date. SDate is either a database time expression from
      // GetDBTimeSQL(12) wrapped by SetKakko, or today's input date wrapped by KakkoF. Either way
      // it is spliced into the select list just before the quoted user ID.
      if (AppGlobals.UseDbDate)
      { SDate = AppStartup.LedgerDb.SetKakko(AppStartup.LedgerDb.GetDBTimeSQL(12));
      }
      else
      { SDate = AppStartup.LedgerDb.KakkoF(AppStartup.LedgerDb.TodayInputDate(false,false));
      }
      // With ByItem, each code gets one row whose CUST is 'ALL', and a code is skipped if PackTbl
      // has any row for it. Otherwise there is one row per CODE and CUST pair, skipped per pair.
      // The distinct keyword keeps a value repeated in BaikTbl from being inserted twice.
      if (ByItem)
      { return AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql(
                                            "insert into " + AppStartup.PackTbl + "\r\n" +
                                            "select distinct CODE,'ALL','',1,0,1,1,'','',"+SDate+","+ AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID)+" from " + AppStartup.BaikTbl+" b"+ "\r\n" +
                                            "where not exists(select * from " + AppStartup.PackTbl + " p where p.CODE=b.CODE)",true);
      }
      else
      { return AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql(
                                            "insert into " + AppStartup.PackTbl + "\r\n" +
                                            "select distinct CODE,CUST,'',1,0,1,1,'','',"+SDate+","+ AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID)+" from " + AppStartup.BaikTbl+" b"+ "\r\n" +
                                            "where not exists(select * from " + AppStartup.PackTbl + " p where p.CODE=b.CODE and p.CUST=b.CUST)",true);
      }
    }

    /// <summary>
    /// Inserts one default BaikTbl record, with consecutive BIDs, for each qualifying item that has
    /// none, and returns how many were inserted. For example, if the next ID is 100 and three items
    /// qualify, they get BID 100, 101 and 102 and the result is 3.
    /// </summary>
    public int AddProdBaik(string WhereStr, bool FromItem = true)
    { int lReturn = 0;
      int lBID;
      ItemTable buAdd = new ItemTable();
      try
      { formatHelper.MouseH();
        lReturn = 0;
        // The ID is read before the lock call; the finally block unlocks it on every exit,
        // including cancel.
        lBID = AppStartup.ClientDb.GetNextID_fromTbl_or_Cont(AppStartup.BaikTbl);
        AppStartup.ClientDb.CanLockContLastID(AppStartup.BaikTbl);
        // The FromItem query adds left joins that give WhereStr the aliases b, v, s3 and s4, and
        // it appends WhereStr after a space. The other branch also requires h.OYAK=0 and appends
        // WhereStr with no space, so there WhereStr must start with whitespace. Both branches keep
        // only items whose BUMO equals the header's MAINBUMO.
        if (FromItem)
        { if (buAdd.GetSQL("select i.CODE,i.BUNR from " + AppStartup.ItemTbl + " i  " +
                           "left join " + AppStartup.SectTbl + " b on i.BUMO=b.BUMO " +
                           "left join " + AppStartup.SectTbl + " v on i.VENDOR=v.BUMO " +
                           "left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO " +
                           "left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO=s4.BUMO," +
                                        AppStartup.HeadTbl + " h " +
                           "where i.CODE=h.CODE " +
                           "and i.BUMO=h.MAINBUMO " +
                           "and not Exists(Select ba.CODE from " + AppStartup.BaikTbl + " ba where ba.CODE=i.CODE) " +
                            "and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9") + " " + WhereStr, false))
          { AppStartup.Counter.Start("Doing...", buAdd.RecordCount_Old, "", true);
            SalesPriceRecord rc = new SalesPriceRecord();
            BaikRecordTable bu = new BaikRecordTable();
            // rc starts from bu.AllDef and is reused for every row; only Code and BID are
            // overwritten, so all other fields keep those defaults.
            rc = bu.AllDef;
            do
            { AppStartup.Counter.Count();
              AppStartup.Counter.CMsg(buAdd.Code);
              // On cancel the count so far is returned; the finally block still unlocks, stops the
              // counter and reports that count.
              if (AppStartup.Counter.Canceled == true)
              { formatHelper.MsgS(AppGlobals.cCancelMsg);
                return lReturn;
              }
              rc.Code = buAdd.Code;
              rc.BID = lBID;
              bu.Insert(rc,TDMode.err,true);
              lBID++;
              lReturn += 1;
            } while (buAdd.Next());
          }
        }
        else
        { if (buAdd.GetSQL("select i.CODE,i.BUNR from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h " +
                           "where i.CODE=h.CODE " +
                           "and i.BUMO=h.MAINBUMO " +
                           "and not Exists(Select b.CODE from " + AppStartup.BaikTbl + " b where b.CODE=i.CODE) " +
                           "and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9") + " " +
                           "and h.OYAK=0"+WhereStr, false))
          { AppStartup.Counter.Start("Doing...", buAdd.RecordCount, "", true);
            SalesPriceRecord rc = new SalesPriceRecord();
            BaikRecordTable bu = new BaikRecordTable();
            rc = bu.AllDef;
            do
            { AppStartup.Counter.Count();
              AppStartup.Counter.CMsg1(buAdd.Code,false);
              if (AppStartup.Counter.Canceled == true)
              { formatHelper.MsgS(AppGlobals.cCancelMsg);
                return lReturn;
              }
              rc.Code = buAdd.Code;
              rc.BID = lBID;
              bu.Insert(rc,TDMode.err,true);
              lBID++;
              lReturn += 1;
            } while (buAdd.Next());
          }
        }
      }
      finally
      {
        AppStartup.ClientDb.UnLockContLastID(AppStartup.BaikTbl);
        buAdd.Free();
        AppStartup.Counter.Stop();
        formatHelper.MouseD();
        // The result message is shown on every exit from the try block, including after cancel.
        if (lReturn == 0)
        { formatHelper.MsgS(MessageTranslator.TransMsg(1552));
        }
        else
        { formatHelper.MsgS(lReturn.ToString()+MessageTranslator.TransMsg(1553));
        }
      }
      return lReturn;
    }

    /// <summary>
    /// Inside a LedgerDb transaction, inserts a BaikTbl record for each SPrtTbl row whose CODE has
    /// no record, and returns the count.
    /// </summary>
    public int AddSrvcBaik(string WhereStr)
    { int lReturn = 0;
      int lBID;
      SparePartTable buAdd = new SparePartTable();
      try
      { formatHelper.MouseH();
        // The transaction is opened before the ID is read. It is ended on normal completion and on
        // cancel. An exception goes to RBTransErr with the same label instead of propagating, so
        // the method then returns the count reached before the failure.
        AppStartup.LedgerDb.BeginTrans(MessageTranslator.TransMsg(40607));
        lReturn = 0;
        lBID = AppStartup.ClientDb.GetNextID_fromTbl_or_Cont(AppStartup.BaikTbl);
        AppStartup.ClientDb.CanLockContLastID(AppStartup.BaikTbl);
        if (buAdd.GetSQL("select s.CODE,s.NEWCODE,s.PRICE from " + AppStartup.SPrtTbl + " s " +
                         "where not Exists(" +
                         "Select ba.CODE from " + AppStartup.BaikTbl + " ba where ba.CODE=s.CODE) "+ WhereStr, false))
        { AppStartup.Counter.Start("Doing...", buAdd.RecordCount_Old, "", true);
          SalesPriceRecord rc = new SalesPriceRecord();
          BaikRecordTable bu = new BaikRecordTable();
          rc = bu.AllDef;
          do
          { AppStartup.Counter.Count();
            if (AppStartup.Counter.Canceled == true)
            { formatHelper.MsgS(AppGlobals.cCancelMsg);
              AppStartup.LedgerDb.EndTrans(MessageTranslator.TransMsg(40607));
              return lReturn;
            }
            // When NEWCODE is set, the record takes it as its code instead of CODE; the spare
            // part's PRICE is copied into the record as well.
            if (TextExtensions.isNull(buAdd.NewCode))
            { rc.Code = buAdd.Code;
            }
            else
            { rc.Code = buAdd.NewCode;
            }
            rc.Price = buAdd.Price;
            rc.BID = lBID;
            bu.Insert(rc, TDMode.err,true);
            lBID++;
            lReturn += 1;
          } while (buAdd.Next());
        }
        AppStartup.LedgerDb.EndTrans(MessageTranslator.TransMsg(40607));
      }
      catch(Exception Ex)
      { AppStartup.LedgerDb.RBTransErr(MessageTranslator.TransMsg(40607),Ex);
      }
      finally
      {
        AppStartup.ClientDb.UnLockContLastID(AppStartup.BaikTbl);
        buAdd.Free();
        AppStartup.Counter.Stop();
        formatHelper.MouseD();
        if (lReturn == 0)
        { formatHelper.MsgS(MessageTranslator.TransMsg(1552));
        }
        else
        { formatHelper.MsgS(lReturn.ToString()+MessageTranslator.TransMsg(1553));
        }
      }
      return lReturn;
    }

    /// <summary>
    /// Inserts a TankTbl row with a new TID for each item and vendor pair that has none, chooses
    /// the vendor filter by SyoriMode, and returns the count.
    /// </summary>
    public int AddTank(string WhereStr, int SyoriMode, bool FromItem = true)
    { string SQLStr;
      string SyoriSQL = "";
      int lReturn = 0;
      // Modes 0, 2 and 4 keep vendor sections whose DESNAME starts with SLIP, WORK or GAIC, and
      // apply NotEqOrNull to h.DOFUKUSUU with 5. Mode 6 keeps CONS names or DOFUKUSUU=5. Mode 8
      // keeps sections with GKU=0.
      switch (SyoriMode)
      { case 0: SyoriSQL = "v.DESNAME like " + AppStartup.LedgerDb.MojiIns("SLIP%") + " and "+ AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")+" ";
          break;
        case 2: SyoriSQL = "v.DESNAME like " + AppStartup.LedgerDb.MojiIns("WORK%") + " and "+ AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")+" ";
          break;
        case 4: SyoriSQL = "v.DESNAME like " + AppStartup.LedgerDb.MojiIns("GAIC%") + " and "+ AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")+" ";
          break;
        case 6: SyoriSQL = "(v.DESNAME like " + AppStartup.LedgerDb.MojiIns("CONS%") + " or h.DOFUKUSUU=5)";
          break;
        case 8: SyoriSQL = "v.GKU=0";
          break;
        // Mode 9 hands off to InsertTankaTblForStimeKout with MsgSw true, discards the string it
        // returns, and returns 0 without touching the counter or the TID lock.
        case 9: this.InsertTankaTblForStimeKout(FromItem,true,WhereStr);
                  return lReturn;
      }
      int lTID;
      ItemTable buAdd = new ItemTable();
      try
      { formatHelper.MouseH();
        lReturn = 0;

        lTID = AppStartup.ClientDb.GetNextID_fromTbl_or_Cont(AppStartup.TankTbl);
        AppStartup.ClientDb.CanLockContLastID(AppStartup.TankTbl);

        // The distinct keyword collapses repeated item and vendor pairs, so each pair gets at most
        // one TID. SyoriSQL is followed directly by WhereStr, so WhereStr must begin with
        // whitespace.
        SQLStr = "Select distinct i.CODE,i.VENDOR from " + AppStartup.ItemTbl + " i " +
                 "left join " + AppStartup.SectTbl + " b on i.BUMO=b.BUMO " +
                 "left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO " +
                 "left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO=s4.BUMO," +
                           AppStartup.SectTbl + " v,"+AppStartup.HeadTbl+" h " +
                 "where not Exists(Select CODE,VENDOR from " + AppStartup.TankTbl +
                                  " t where t.CODE=i.CODE and t.VENDOR=i.VENDOR) " +
                 "and " + AppStartup.LedgerDb.NotEqOrNull("i.NOKANRI","9") + " " +
                 " and i.VENDOR=v.BUMO " +
                 " and h.CODE=i.CODE and "+SyoriSQL+WhereStr;
        // The counter is sized from RecordCount_Old when FromItem is true, and from RecordCount
        // otherwise.
        if (buAdd.GetSQL(SQLStr, false))
        { if (FromItem)
          { AppStartup.Counter.Start("Doing...", buAdd.RecordCount_Old, "", true);
          }
          else
          { AppStartup.Counter.Start("Doing...", buAdd.RecordCount, "", true);
          }
          // As in AddProdBaik, rc is reused for every row, with only Code, Vendor and TID
          // overwritten from the AllDef defaults.
          TTankRc rc = new TTankRc();
          TankTable bu = new TankTable();
          rc = bu.AllDef;
          do
          { AppStartup.Counter.Count();
            AppStartup.Counter.CMsg1(buAdd.Code,false);
            if (AppStartup.Counter.Canceled == true)
            { formatHelper.MsgS(AppGlobals.cCancelMsg);
              return lReturn;
            }
            rc.Code = buAdd.Code;
            rc.Vendor = buAdd.Vendor;
            rc.TID = lTID;
            bu.Insert(rc, TDMode.err,true);
            lTID++;
            lReturn += 1;
          } while (buAdd.Next());
        }
      }
      finally
      {
        // Frees the query, stops the counter, releases the TID lock and reports the count on every
        // exit from the try block.
        buAdd.Free();
        AppStartup.Counter.Stop();
        AppStartup.ClientDb.UnLockContLastID(AppStartup.TankTbl);
        formatHelper.MouseD();
        if (lReturn == 0)
        { formatHelper.MsgS(MessageTranslator.TransMsg(1552));
        }
        else
        { formatHelper.MsgS(lReturn.ToString()+MessageTranslator.TransMsg(1553));
        }
      }
      return lReturn;
    }

    /// <summary>
    /// Inserts TankTbl rows one INSERT at a time, one per item, work-table vendor and WCODE found
    /// through KoutTbl. It returns a message rather than a count: "" when the prompt is declined or
    /// when MsgSw is true, the count message when MsgSw is false, and AppGlobals.cCancelMsg on
    /// cancel.
    /// </summary>
    public string InsertTankaTblForStimeKout(bool FromItem, bool MsgSw, string SiboriStr = "")
    { int lReturn = 0;
      string Msg = "";
      string OptStr = "";
      if (FromItem)
      { Msg = MessageTranslator.TransMsg(34356);
        OptStr = SiboriStr;
      }
      else
      { Msg = MessageTranslator.TransMsg(14935);
      }
      // Declining here returns "" before any query runs or the cursor changes.
      if (formatHelper.MsgDlgSW(MsgSw,MessageTranslator.TransMsg(37384) + "\r\n" +
                         MessageTranslator.TransMsg(37385) + "\r\n"+ Msg))
      { 
      }
      else
      { return "";
      }
      try
      { ItemTable buAdd = new ItemTable();
        formatHelper.MouseH();
        // An item qualifies when its JCODE is not null and matches a KoutTbl row whose WCODE is in
        // WorkTbl for a vendor whose section has GKU=0. Group by yields one row per CODE, VENDOR
        // and WCODE, and not Exists skips triples already in TankTbl. OptStr follows "s.GKU=0"
        // directly, so it must start with whitespace.
        if (buAdd.GetSQL("select i.CODE,w.VENDOR,k.WCODE"+AppStartup.LedgerDb.DateUserVal(false)+" from " + AppStartup.ItemTbl + " i," + AppStartup.KoutTbl + " k,"+AppStartup.WorkTbl+" w, " + AppStartup.SectTbl + " s  " +
                         "where not Exists(select t.CODE from " + AppStartup.TankTbl + " t where t.CODE=i.CODE and t.VENDOR=w.VENDOR and t.WCODE=k.WCODE) " +
                         "and " + AppStartup.LedgerDb.IsNotNull("i.JCODE",false) + " " +
                         "and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9") + " " +
                         "and (i.JCODE=k.JCODE and k.WCODE=w.WCODE) "+
                         "and w.VENDOR=s.BUMO "+
                         "and s.GKU=0"+OptStr+" Group by i.CODE,w.VENDOR,k.WCODE",false))
        { int lTID = AppStartup.ClientDb.GetNextID_fromTbl_or_Cont(AppStartup.TankTbl);
          AppStartup.ClientDb.CanLockContLastID(AppStartup.TankTbl);
          AppStartup.Counter.Start("Doing...", buAdd.RecordCount, "", true);
          do
          { AppStartup.Counter.Count();
            AppStartup.Counter.CMsg1(buAdd.Code,false);
            // Each row gets the fixed TDATE literal, zero TVOL, SPRICE and PRICE, and the next
            // TID; lReturn adds the row count each statement reports.
            lReturn += AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.TankTbl + "(CODE,VENDOR,WCODE,TDATE,TVOL,SPRICE,PRICE,TID" + AppStartup.LedgerDb.DateUserStr(false) + ")" +
                                                    "values(" + AppStartup.LedgerDb.MojiIns(buAdd.Code) + "," + AppStartup.LedgerDb.MojiIns(buAdd.Vendor) + "," + AppStartup.LedgerDb.MojiIns(buAdd.WCode) + "," +
                                                               AppStartup.LedgerDb.MojiIns("000000011") + ",0,0,0," +
                                                               lTID.ToString() + AppStartup.LedgerDb.DateUserVal(false) + ")",true);
            // Cancel is checked only after the current row's INSERT has run, so that row is
            // already counted.
            if (AppStartup.Counter.Canceled == true)
            { return AppGlobals.cCancelMsg;
            }
            lTID++;
          }while(buAdd.Next());
        }
        if (lReturn == 0)
        { Msg = MessageTranslator.TransMsg(1552);
        }
        else
        { Msg = lReturn.ToString()+MessageTranslator.TransMsg(1553);
        }
        // With MsgSw true the message is shown and "" returned; otherwise the caller receives the
        // message to show itself.
        if (MsgSw)
        { formatHelper.MsgS(Msg);
          return "";
        }
        else
        { return Msg;
        }
      }
      finally
      {
        // Stops the counter, releases the TID lock and restores the cursor on every exit after the
        // prompt, including cancel.
        AppStartup.Counter.Stop();
        AppStartup.ClientDb.UnLockContLastID(AppStartup.TankTbl);
        formatHelper.MouseD();
      }
    }
  }
}

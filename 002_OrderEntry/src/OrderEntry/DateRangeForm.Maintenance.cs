/*
 * Maintenance actions for a docked form: each one reads its inputs from the form's controls, asks
 * for confirmation, builds SQL by joining table names from AlneNix.AppStartup with filter or date
 * conditions, and runs it through Database. Most actions wrap their updates in BeginTrans and
 * EndTrans and call RBTransErr on any exception, so a failure partway leaves nothing half-applied.
 * The price and time updates narrow their rows with the filter held by a display form's ActiveDh.
 * The snapshot copies the stock table into the old-stock table under a date key, and its caller
 * owns the transaction. Log deletion goes straight to LedgerDb with a temporary command timeout
 * that is always restored.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OrderEntry{
  public partial class DateRangeForm     : BaseDockForm {

    /// <summary>
    /// Disposes the designer's components container only on an explicit dispose with the container
    /// present; base.Dispose runs in every case.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //------------------------------------------------------------
    //在庫更新
    //------------------------------------------------------------
    public void DoTankaKosinZ1(bool ZOldMode = false) {
      // ZOldModeはtrue:前月作成時 false:手動

      string ZMsgNew = AlneNix.MessageTranslator.TransMsg(29460); //"グループ商品の単価を更新します。"
      // Manual mode works on the current stock table and the stock display form's filter, with no
      // date condition.
      string ZTblName = AlneNix.AppStartup.ZaikTbl;
      string Z4MMDD = "";
      DataEntryForm ZHyouziData = QZaikForm.Instance;

      // Old-stock mode switches the message, the target table and the filtering form, and limits
      // rows to the Y4MMDD key that Database.GetZengetu returns; the trailing space keeps the
      // condition apart when it is appended later.
      if( ZOldMode ) {
        ZMsgNew = AlneNix.MessageTranslator.TransMsg(42608);
        ZTblName = AlneNix.AppStartup.ZOldTbl;
        ZHyouziData = ZoldStockForm.Current;
        Z4MMDD = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("",false)) + " ";
      }

      // Nothing runs unless the user confirms; the message also shows the current filter text.
      if( Dialogs.MsgDlg(ZMsgNew + "\r\n(" + AlneNix.AppGlobals.ShiboriMsg + ")") ) {
        // Counts head rows whose CODE and MAINBUMO have no matching item row. The second update
        // below takes its price from that main-unit item, so if even one is missing the user is
        // told and the method returns before any transaction starts.
        if( 0 < Database.GetInt("Select Count( * ) from " + AlneNix.AppStartup.HeadTbl + " where not exists(Select CODE from " + AlneNix.AppStartup.ItemTbl + " where CODE=" + AlneNix.AppStartup.HeadTbl + ".CODE and BUMO=" + AlneNix.AppStartup.HeadTbl + ".MAINBUMO)") ) {
          Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(44010) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1872));
          return;
        }

        try {
          Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(35077),false);
          string ZFrom;
          string ZWhere;
          string ZOKense;
          string ZKensu = "";
          string ZKenOr = "";
          // Reads the FROM clause and the filter condition currently applied on the chosen display
          // form.
          LayoutManager.GetSQLStr(ZHyouziData,out ZFrom,out ZWhere,out ZOKense);
          // With no filter, ZKensu stays empty and both updates reach every row of the target
          // table, limited only by Z4MMDD in old-stock mode.
          if( AlneNix.TextExtensions.isNotNull(ZOKense) ) {
            // Folds the Y4MMDD condition into the filter. MakeWhereStrKouseiHyouji also returns
            // ZKenOr, a prefix that is put in front of each update statement below.
            ZOKense = Dialogs.AddWhere(Database.BetweenAnd(ZOKense,Z4MMDD));
            ZOKense = ZHyouziData.ActiveDh.MakeWhereStrKouseiHyouji(ZOKense,out ZKenOr,true);
            // Limits the updates to codes that appear in the filtered result; the clause is
            // appended inside each Exists subquery.
            ZKensu = " and " + ZTblName + ".CODE in (select distinct z.CODE " + ZFrom + " " + ZOKense + ")";
          }

          // First pass: stock rows whose CODE and HOKAN both match item rows get the average
          // STUMIPRICE of those items. For example, two matching item rows priced 100 and 120 give
          // ATUMIPRICE 110.
          Database.ExeSQLNoInputDate(ZKenOr + 
            "update " + ZTblName + " set ATUMIPRICE=(Select" + //平均単価で更新
              " avg(STUMIPRICE) from " + AlneNix.AppStartup.ItemTbl +
            " where CODE=" + ZTblName + ".CODE" +
              " and HOKAN=" + ZTblName + ".HOKAN)" +
            " where Exists(Select CODE,HOKAN from " + AlneNix.AppStartup.ItemTbl + " where CODE=" + ZTblName + ".CODE" +
                        " and HOKAN=" + ZTblName + ".HOKAN" + ZKensu + ")" + Database.AndPlus(Z4MMDD)
          );
          // Second pass covers only rows the first pass skipped (no item row with the same CODE
          // and HOKAN). They take STUMIPRICE from the item at the head's MAINBUMO, which the
          // pre-check above requires to exist.
          Database.ExeSQLNoInputDate(ZKenOr +
            "update " + ZTblName + " set ATUMIPRICE=(Select STUMIPRICE" +
            " from " + AlneNix.AppStartup.ItemTbl + " i," +
                       AlneNix.AppStartup.HeadTbl + " h" +
            " where i.CODE=h.CODE" +
              " and i.BUMO=h.MAINBUMO" +
              " and h.CODE=" + ZTblName + ".CODE)" +
            " where not Exists(Select CODE,HOKAN from " + AlneNix.AppStartup.ItemTbl + " where CODE=" + ZTblName + ".CODE" +
                            " and HOKAN=" + ZTblName + ".HOKAN" + ZKensu + ")" +
              " and Exists(Select i.CODE from " + AlneNix.AppStartup.ItemTbl + " i," +
                                               AlneNix.AppStartup.HeadTbl + " h" +
                         " where h.CODE=" + ZTblName + ".CODE" +
                           " and i.CODE=h.CODE" +
                           " and i.BUMO=h.MAINBUMO" + ZKensu + ")" + Database.AndPlus(Z4MMDD)
          );
          // Both passes commit together; if either throws, the catch rolls both back.
          Database.EndTrans(AlneNix.MessageTranslator.TransMsg(35077));
          Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg);//処理が終了しました
        }
        catch( Exception e ) {
          Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(35077),e);
        }
      }
    }

    /// <summary>
    /// Copies STIME into ATIME and DTIME into ADTIME for the rows selected on the time display
    /// form, in a single transaction. DoJikanKosin1 copies in the opposite direction.
    /// </summary>
    public void DoJikanKosin0() {
      if( Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(35078) + "\r\n(" + AlneNix.AppGlobals.ShiboriMsg + ")") ) {
        try {
          Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(35079),false);
          string ZFrom;
          string ZWhere;
          string ZOKense;
          string ZKensu = "";
          string ZKenOr = "";
          // The filter comes from JikaForm.Instance, so the rows changed are the ones that form
          // currently selects.
          LayoutManager.GetSQLStr(JikaForm.Instance,out ZFrom,out ZWhere,out ZOKense);
          if( AlneNix.TextExtensions.isNotNull(ZOKense) ) {
            ZOKense = JikaForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(ZOKense,out ZKenOr,true);
            if( AlneNix.TextExtensions.isNotNull(ZOKense) ) {
              // Correlates the filter's alias j with the row being updated on CODE, WCODE and
              // VENDOR, so the Exists below tests that row and not merely whether any filtered row
              // exists.
              ZOKense = Database.SQL.BetweenAnd(ZOKense,
                  " " + AlneNix.AppStartup.JikaTbl + ".CODE=j.CODE and " +
                        AlneNix.AppStartup.JikaTbl + ".WCODE=j.WCODE and " +
                        AlneNix.AppStartup.JikaTbl + ".VENDOR=j.VENDOR "
              );
            }
            // Without a filter, ZKensu is empty and both updates reach every row of the table.
            ZKensu = " where Exists(select j.CODE " + ZFrom + " " + ZOKense + ")";
          }
          // The two columns are updated by separate statements inside the same transaction, so
          // either both copies commit or neither does.
          Database.ExeSQLNoInputDate(ZKenOr + "Update " + AlneNix.AppStartup.JikaTbl + " set ATIME=STIME" + ZKensu);
          Database.ExeSQLNoInputDate(ZKenOr + "Update " + AlneNix.AppStartup.JikaTbl + " set ADTIME=DTIME" + ZKensu);
          Database.EndTrans(AlneNix.MessageTranslator.TransMsg(35079));
          Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg);//処理が終了しました
        }
        catch( Exception e ) {
          Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(35079),e);
        }
      }
    }

    /// <summary>
    /// Reverse of DoJikanKosin0: writes ATIME back into STIME and ADTIME back into DTIME, with the
    /// same filter handling and the same single transaction.
    /// </summary>
    public void DoJikanKosin1() {
      if( Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(35080) + "\r\n(" + AlneNix.AppGlobals.ShiboriMsg + ")") ) {
        try {
          Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(35081),false);
          string ZFrom;
          string ZWhere;
          string ZOKense;
          string ZKensu = "";
          string ZKenOr = "";
          LayoutManager.GetSQLStr(JikaForm.Instance,out ZFrom,out ZWhere,out ZOKense);
          if( AlneNix.TextExtensions.isNotNull(ZOKense) ) {
            ZOKense = JikaForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(ZOKense,out ZKenOr,true);
            if( AlneNix.TextExtensions.isNotNull(ZOKense) ) {
              ZOKense = Database.SQL.BetweenAnd(ZOKense,
                  " " + AlneNix.AppStartup.JikaTbl + ".CODE=j.CODE and " +
                        AlneNix.AppStartup.JikaTbl + ".WCODE=j.WCODE and " +
                        AlneNix.AppStartup.JikaTbl + ".VENDOR=j.VENDOR "
              );
            }
            ZKensu = " where Exists(select j.CODE " + ZFrom + " " + ZOKense + ")";
          }
          // The filter clause matches DoJikanKosin0, so both directions act on the same set of
          // rows for a given filter.
          Database.ExeSQLNoInputDate(ZKenOr + "Update " + AlneNix.AppStartup.JikaTbl + " set STIME=ATIME "   + ZKensu);
          Database.ExeSQLNoInputDate(ZKenOr + "Update " + AlneNix.AppStartup.JikaTbl + " set DTIME=ADTIME " + ZKensu);
          Database.EndTrans(AlneNix.MessageTranslator.TransMsg(35081));
          Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg);//処理が終了しました
        }
        catch( Exception e ) {
          Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(35081),e);
        }
      }
    }
    //------------------------------------------------------------
    //まとめビュー
    //------------------------------------------------------------
    #region まとめビュー
    private void SetButtonHints( object sender,EventArgs e ) {
      // Hints are skipped entirely while an automatic task is running.
      if( AlneNix.AppGlobals.AutoTask.On ) { return; }
      // Fixed indexes: the main group needs at least five buttons and the sub and time groups at
      // least two each, or these lines throw.
      SetHint(MainRadioGroup.RadioButtons[0],AlneNix.MessageTranslator.TransMsg(29447));
      SetHint(MainRadioGroup.RadioButtons[1],AlneNix.MessageTranslator.TransMsg(29449));
      SetHint(MainRadioGroup.RadioButtons[2],AlneNix.MessageTranslator.TransMsg(29451));
      SetHint(MainRadioGroup.RadioButtons[3],AlneNix.MessageTranslator.TransMsg(29452));
      SetHint(MainRadioGroup.RadioButtons[4],AlneNix.MessageTranslator.TransMsg(29455));
      SetHint(SubRadioGroup.RadioButtons[0],AlneNix.MessageTranslator.TransMsg(29457));
      SetHint(SubRadioGroup.RadioButtons[1],AlneNix.MessageTranslator.TransMsg(29460));
      SetHint(TimeRadioGroup.RadioButtons[0],AlneNix.MessageTranslator.TransMsg(29463));
      SetHint(TimeRadioGroup.RadioButtons[1],AlneNix.MessageTranslator.TransMsg(29465));
    }
    #endregion


    /// <summary>
    /// Replaces the old-stock rows for DateStr with a copy of the current stock table. It opens no
    /// transaction of its own, so SnapshotButtonClick's transaction covers both the delete and the
    /// insert.
    /// </summary>
    public void BBtnPrintClick( string DateStr ) {
      List<string> ZFld_Zaik = new List<string>();
      List<string> ZFld_OK = new List<string>();
      List<string> ZFld_NG = new List<string>();

      // Every old-stock column except the key Y4MMDD must exist in the stock table, and the
      // reverse must hold too; otherwise the positional insert below would misalign.
      ZFld_Zaik = AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.ZaikTbl).GetFieldNameList;

      foreach( string ZName in AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.ZOldTbl).GetFieldNameList ) {
        if( ZFld_Zaik.Contains(ZName) ) {
          ZFld_OK.Add(ZName);
        }
        else if( ZName != "Y4MMDD" ) {
          ZFld_NG.Add(ZName);
        }
      }

      // Old-stock columns missing from the stock table are listed to the user and nothing is
      // changed.
      if( ZFld_NG.Count!=0 ) {
        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(42143) + "\r\n" +
                                                                   AlneNix.MessageTranslator.TransMsg(42144) + "\r\n\r\n" +
                                                                   AlneNix.MessageTranslator.TransMsg(42145) + "  " + AlneNix.TextExtensions.CommaText(ZFld_NG));
        return;
      }

      // A count mismatch here means the stock table has columns the old-stock table lacks. For
      // example, stock {CODE,HOKAN,QTY} against old {Y4MMDD,CODE,HOKAN} gives 2 matches against 3,
      // and QTY is reported.
      if( ZFld_OK.Count!=ZFld_Zaik.Count ) {
        foreach( string ZName in ZFld_Zaik ) {
          if( !ZFld_OK.Contains(ZName) ) {
            ZFld_NG.Add(ZName);
          }
        }
        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(42146) + "\r\n" +
                                                                   AlneNix.MessageTranslator.TransMsg(42147) + "\r\n\r\n" +
                                                                   AlneNix.MessageTranslator.TransMsg(42145) + "  " + AlneNix.TextExtensions.CommaText(ZFld_NG));
        return;
      }

      // Deleting first means a second snapshot on the same date replaces the earlier one and does
      // not duplicate it.
      Database.ExeSQL("delete from " + AlneNix.AppStartup.ZOldTbl + " where Y4MMDD=" + Database.MojiIns(DateStr) );
      // The insert has no column list, so values go by position: the date literal fills the first
      // column and the rest follow the old table's own field order, the order ZFld_OK was built
      // in.
      Database.ExeSQL_for_InsertWithUserSql(
        "Insert Into " + AlneNix.AppStartup.ZOldTbl + 
              " select " + Database.MojiIns(DateStr) + "," + AlneNix.TextExtensions.CommaText(ZFld_OK) + 
              " from " + AlneNix.AppStartup.ZaikTbl,true);
    }

    //------------------------------------------------------------
    private void SnapshotButtonClick( object sender,EventArgs e ) {
      try{
        // The transaction opens before the input dialog, so every exit below, including cancel and
        // empty input, must pass through EndTrans.
        Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(23891),true);
        AlneNix.TResultRc[] ZResults;
        // Three dialog rows: a label, a text box prefilled with CutYM of today's date, and a
        // second label. Only the text box's value is used, at ZResults[1].
        if(Dialogs.InputQuery(AlneNix.MessageTranslator.TransMsg(23891),"",new AlneNix.DialogButton[] {AlneNix.DialogButton.OK,AlneNix.DialogButton.Cancel},"",
              AlneNix.MessageTranslator.TransMsg(23897),"",AlneNix.TIQType.Lbl,
              "",AlneNix.MessageTranslator.TransMsg(15724),Dialogs.CutYM(AlneNix.AppGlobals.Today19S),AlneNix.TIQType.Txt,
              "",AlneNix.MessageTranslator.TransMsg(23892),"",AlneNix.TIQType.Lbl,
              out ZResults)
            == AlneNix.DialogButton.OK ) {
             // An empty date shows a message and ends the transaction without copying anything.
             if( AlneNix.TextExtensions.isNull(ZResults[1].ResultStr) ) {
               Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(15991));
               Database.EndTrans(AlneNix.MessageTranslator.TransMsg(23891));
               return;
             }
          // If BBtnPrintClick returns early on a column mismatch, EndTrans still runs after it, so
          // no rows are touched.
          BBtnPrintClick(ZResults[1].ResultStr);
        }
        Database.EndTrans(AlneNix.MessageTranslator.TransMsg(23891));
      }
      catch( Exception err ) {
        Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(23891),err);
      }
    }
    //日付クリック
    private void OnCalendarSelected( object sender, DateRangeEventArgs e ) {
      // The calendar selection is turned into yyyyMMdd text, then into display format for the date
      // box; the date-changed handler below does the same.
      string dateStr = DateCalendar.SelectionStart.ToString("yyyyMMdd");
      DeleteLogText.Text = Dialogs.ShowDateFormatSura(dateStr);
    }

    private void OnCalendarDateChanged( object sender, DateRangeEventArgs e ) {
      string dateStr = DateCalendar.SelectionStart.ToString("yyyyMMdd");
      DeleteLogText.Text = Dialogs.ShowDateFormatSura(dateStr);
    }


    private void DeleteOldLogs( object sender,EventArgs e ) {//実行
      // The date text is validated and rewritten in place by SetDateFormatChkEx with DMY ordering;
      // invalid input ends the method before anything is deleted.
      string ZForm = DeleteLogText.Text;
      // ZCOld starts as the current timeout, so the finally block restores a sensible value even
      // when the method returns before SetTempCommandTimeout runs.
      int ZCOld = AlneNix.AppGlobals.CommandTimeout;
      try {
        if( !Dialogs.SetDateFormatChkEx(ref ZForm,true,AlneNix.AppGlobals.TShowShiftMode.NoShift,AlneNix.AppGlobals.TYMDFormat.DMY) ) return;

        if( Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(39163)) ) {

          // The sender decides the scope. DeleteAllCheck sets both flags, DeleteLogBoxA sets only
          // AND_M (master logs) and DeleteLogBoxB sets only AND_K (transaction and management
          // logs).
          bool AND_M = AlneNix.TextExtensions.In(sender,DeleteAllCheck,DeleteLogBoxA);//すべて削除      or 最古日－２
          bool AND_K = AlneNix.TextExtensions.In(sender,DeleteAllCheck,DeleteLogBoxB);//すべて削除      or 最古日
          // Saves the current timeout into ZCOld and applies the temporary one for the
          // long-running deletes.
          Dialogs.SetTempCommandTimeout(out ZCOld);
          foreach( var ZTT in AlneNix.AppStartup.Teigi.Tables ) {
            // Only tables that are actually created are touched; each qualifying kind deletes rows
            // whose ORGDATE is on or before the first eight characters of the validated date.
            if( ZTT.IsCreated ) {
              if( AND_M && AlneNix.TextExtensions.In(ZTT.TableKind,AlneNix.TTableKind.MasterLog) ) {
                // These deletes go straight to LedgerDb with no transaction, so tables already
                // processed stay deleted if a later one fails.
                AlneNix.AppStartup.LedgerDb.ExeSQL("delete " + ZTT.SchemaTable + " where ORGDATE <= " + AlneNix.TextExtensions.Substr(ZForm,0,8));
              }

              if( AND_K && AlneNix.TextExtensions.In(ZTT.TableKind,AlneNix.TTableKind.TransactionLog,AlneNix.TTableKind.KanriLog) ) {
                AlneNix.AppStartup.LedgerDb.ExeSQL("delete " + ZTT.SchemaTable + " where ORGDATE <= " + AlneNix.TextExtensions.Substr(ZForm,0,8));
              }

              // Summary logs need both flags, so only DeleteAllCheck removes them.
              if( AND_M && AND_K && AlneNix.TextExtensions.In(ZTT.TableKind,AlneNix.TTableKind.ShuukeiLog) ) {
                AlneNix.AppStartup.LedgerDb.ExeSQL("delete " + ZTT.SchemaTable + " where ORGDATE <= " + AlneNix.TextExtensions.Substr(ZForm,0,8));
              }
            }
          }
          Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(688));
        }
      }
      finally {
        Dialogs.ResetTempCommandTimeout(ZCOld);
      }
    }

    private void SetDateToTwoMonthsAgo( object sender,EventArgs e ) {
      // DateTime.AddMonths clamps the day to the target month's length, so day 31 becomes day 30
      // in a 30-day month.
      DeleteLogText.Text = Dialogs.ShowDateFormatSura(DateTime.Now.AddMonths(-2).ToString("yyyyMMdd"));
    }

    private void OpenDeleteLogPanel( object sender,EventArgs e ) {//□削除ログ削除
      // Resets the calendar's today marker before the delete-log panel is shown.
      DateCalendar.TodayDate = System.DateTime.Today;
      PnlDeleteLog.Switch(ContentPanel);
    }
    //------------------------------------------------------------
    //偶数月在庫更新
    //------------------------------------------------------------
    private void OpenSummaryPanel( object sender,EventArgs e ) {//□偶数月在庫更新
      // Shows the rate panel with defaults: the first table option, a year-month range from the
      // first six characters of the current period's start and end dates, and no vendor filter.
      InfoPanelB.Switch(ContentPanel);
      EighthChoice._ItemIndex = 0;
      InfoInputB._StrVal = AlneNix.TextExtensions.Substr(AlneNix.AppStartup.Network.TogetuStartDate,0,6);
      EndDateInput._StrVal = AlneNix.TextExtensions.Substr(AlneNix.AppStartup.Network.TogetuEndDate,0,6);
      CaptionedDateBoxA._StrVal = "";
    }
    private void UpdateSlipRates( object sender,EventArgs e ) {
      string S年月 = InfoInputB._StrVal;
      string E年月 = EndDateInput._StrVal;
      // Slashes are removed, and a result shorter than five characters gets the "20" prefix, so
      // "yy/MM" becomes "20yyMM"; anything that is still not six characters is rejected below.
      S年月 = S年月.Replace("/","");
      if( S年月.Length<5 ) { S年月 = "20" + S年月; }
      E年月 = E年月.Replace("/","");
      if( E年月.Length<5 ) { E年月 = "20" + E年月; }

      if(S年月.Length!=6 ||E年月.Length!=6 ) {
        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45128) +
                "\r\n\r\n" +
                AlneNix.MessageTranslator.TransMsg(45129) +InfoInputB._StrVal + "\r\n" +
                AlneNix.MessageTranslator.TransMsg(45130) +EndDateInput._StrVal);
        return;
      }

      string ZMsg = "";
      string ZSiboriIn = "";
      string ZVendor = CaptionedDateBoxA._StrVal;
      string Z掲示テーブル = "";
      string Z掲示名称 = "";
      string ZUriRate = "";
      string ZRateName = "";
      string ZDateKFld = "";

      // Option 0 updates SlipTbl by its NDATE field; any other index updates SActTbl by FDATE.
      if ( EighthChoice._ItemIndex==0 ) {
        Z掲示テーブル = AlneNix.AppStartup.SlipTbl ; Z掲示名称 = AlneNix.MessageTranslator.TransMsg(28660) ; ZDateKFld = "NDATE" ;
      } else {
        Z掲示テーブル = AlneNix.AppStartup.SActTbl ; Z掲示名称 = AlneNix.MessageTranslator.TransMsg(3782) ; ZDateKFld = "FDATE" ;
      }
      // Chooses which section-table column, RATE or ARATE, is copied into the target's RATE.
      if( RateSelector._ItemIndex == 0 ){
        ZUriRate = "RATE"  ; ZRateName = AlneNix.MessageTranslator.TransMsg(1182);
      }else{
        ZUriRate = "ARATE" ; ZRateName = AlneNix.MessageTranslator.TransMsg(33717);
      }
      //得意先ＣＤ指定時
      if( AlneNix.TextExtensions.isNotNull(ZVendor) ) {
        // A given vendor code must exist as a BUMO in the section table, or the update is refused.
        if( !Database.ExistsSQL("select BUMO from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + Database.MojiIns_Cast(ZVendor)) ) { //登録なしのとき
          Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45175) + "\r\n\r\n" +
                                                  AlneNix.MessageTranslator.TransMsg(5433) + ZVendor);
          return;
        }
        ZSiboriIn = " and " + Z掲示テーブル + ".VENDOR=" + Database.MojiIns_Cast(ZVendor);
      } else {
        // With no vendor given, ZVendor only carries the display text for the confirmation;
        // ZSiboriIn stays empty, so every vendor is updated.
        ZVendor = AlneNix.MessageTranslator.TransMsg(45176);
      }
      ZMsg = string.Format(AlneNix.MessageTranslator.TransMsg(45177),ZRateName,Z掲示名称);
      if( Dialogs.MsgDlg(ZMsg + "\r\n\r\n" +
                    AlneNix.MessageTranslator.TransMsg(45178) + ZVendor + "\r\n\r\n" +
                    AlneNix.MessageTranslator.TransMsg(45133) + "  " + S年月 + "～" + E年月) ) {
        try {
          Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(45134),false);
          // Each row in the month range takes its rate from the section row whose BUMO equals the
          // row's VENDOR. The bounds are the start month joined with "011" and the end month
          // joined with "991", compared against the date field.
          Database.ExeSQLNoInputDate(
                  "update " + Z掲示テーブル
                    + " set RATE=(select " + ZUriRate + " from " + AlneNix.AppStartup.SectTbl 
                            + " where BUMO=" + Z掲示テーブル + ".VENDOR)"
                    + " where " + ZDateKFld + ">=" + Database.MojiIns_Cast(S年月) + Database.SQL.Joint() + Database.MojiIns_Cast("011")
                      + " and " + ZDateKFld + "<=" + Database.MojiIns_Cast(E年月) + Database.SQL.Joint() + Database.MojiIns_Cast("991") + ZSiboriIn
          );
          Database.EndTrans(AlneNix.MessageTranslator.TransMsg(45134));
          Dialogs.MsgS(AlneNix.AppGlobals.EndMsg);//処理が終了しました
        }
        catch( Exception e2 ) {
          Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(45134),e2);
        }
      }
    }
    //------------------------------------------------------------
    //通貨掛率更新
    //------------------------------------------------------------
    private void OpenExchangePanel( object sender,EventArgs e ) { //□通貨掛率更新
      // Shows the currency panel with the first table option, the current period's year-month
      // range and an empty currency, then narrows the currency box to a 50-pixel editor plus a
      // 2-pixel margin.
      ExchangePanel.Switch(ContentPanel);
      FifthChoice._ItemIndex = 0;
      ExchangeStartInput._StrVal = AlneNix.TextExtensions.Substr(AlneNix.AppStartup.Network.TogetuStartDate,0,6);
      ExchangeEndInput._StrVal = AlneNix.TextExtensions.Substr(AlneNix.AppStartup.Network.TogetuEndDate,0,6);
      CaptionedDateBoxB._StrVal = "";
      CaptionedDateBoxB.EditDbEdt0.Width = 50;
      CaptionedDateBoxB.Width = CaptionedDateBoxB.EditDbEdt0.Left + CaptionedDateBoxB.EditDbEdt0.Width + 2;
    }
    private void UpdateExchangeRates( object sender,EventArgs e ) {
      string S年月 = ExchangeStartInput._StrVal;
      string E年月 = ExchangeEndInput._StrVal;
      // Same year-month normalization as UpdateSlipRates: "yy/MM" becomes "20yyMM", and anything
      // not six characters after that is rejected.
      S年月 = S年月.Replace("/","");
      if( S年月.Length<5 ) { S年月 = "20" + S年月; }
      E年月 = E年月.Replace("/","");
      if( E年月.Length<5 ) { E年月 = "20" + E年月; }

      if( S年月.Length!=6 || E年月.Length!=6 ) {
        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45128) +
                "\r\n\r\n" +
                AlneNix.MessageTranslator.TransMsg(45129) + ExchangeStartInput._StrVal + "\r\n" +
                AlneNix.MessageTranslator.TransMsg(45130) + ExchangeEndInput._StrVal );
        return;
      }

      string ZMsg = "";
      string ZSiboriIn = "";
      string ZCurrency = CaptionedDateBoxB._StrVal;
      string ZTable = "";
      string ZName  = "";
      string ZDateKFld = "";
      string ZJoinTable = "";
      string ZCustInChk = "";
      string ZExistsB = "";

      // A given currency must exist in the currency table. Its condition goes inside the partner
      // Exists below, so only partners using that currency are updated.
      if( AlneNix.TextExtensions.isNotNull(ZCurrency) ) {
        if( !Database.ExistsSQL("select CURRE from " + AlneNix.AppStartup.CurrTbl + " where CURRE=" + Database.MojiIns_Cast(ZCurrency)) ) { //登録なしのとき
          Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45197) + "\r\n\r\n" +
                                                  AlneNix.MessageTranslator.TransMsg(45198) + ZCurrency);
          return;
        }
        ZSiboriIn = " and CURRE="+Database.MojiIns_Cast(ZCurrency);
      } else {
        ZCurrency = AlneNix.MessageTranslator.TransMsg(45199);
      }

      // Each option picks the target table, its date field and the partner table that holds CURRE.
      // Slips and SActTbl join the section table on VENDOR; ReceTbl, RActTbl and MfctTbl join the
      // customer table on CUST.
      if( FifthChoice._ItemIndex == 0 ) {
        ZTable = AlneNix.AppStartup.SlipTbl ; ZName = AlneNix.MessageTranslator.TransMsg(28660);
        ZDateKFld = "NDATE";
        ZJoinTable = AlneNix.AppStartup.SectTbl;
        ZCustInChk = " and c.BUMO=" + ZTable + ".VENDOR";
        // Rows are updated only when the partner has a non-null CURRE, plus the currency match
        // when one was given, so rows of partners without a currency are left as they are.
        ZExistsB = " and exists(select CURRE from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + ZTable + ".VENDOR and " + 
                   Database.IsNotNull("CURRE", false) + ZSiboriIn + ")";
      } else if( FifthChoice._ItemIndex==1 ){
        ZTable = AlneNix.AppStartup.SActTbl ; ZName = AlneNix.MessageTranslator.TransMsg(3782);
        ZDateKFld = "FDATE";
        ZJoinTable = AlneNix.AppStartup.SectTbl;
        ZCustInChk = " and c.BUMO=" + ZTable + ".VENDOR";
        ZExistsB = " and exists(select CURRE from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + ZTable + ".VENDOR and " + 
                   Database.IsNotNull("CURRE", false) + ZSiboriIn + ")";
      } else if( FifthChoice._ItemIndex==2 ){
        ZTable = AlneNix.AppStartup.ReceTbl ; ZName = AlneNix.MessageTranslator.TransMsg(9110);
        ZDateKFld = "CDATE";
        ZJoinTable = AlneNix.AppStartup.CustTbl;
        ZCustInChk = " and c.CUST=" + ZTable + ".CUST";
        ZExistsB = " and exists(select CURRE from " + AlneNix.AppStartup.CustTbl + " where CUST=" + ZTable + ".CUST and " + 
                   Database.IsNotNull("CURRE", false) + ZSiboriIn + ")";
      } else if( FifthChoice._ItemIndex==3 ){
        ZTable = AlneNix.AppStartup.RActTbl ; ZName = AlneNix.MessageTranslator.TransMsg(11848);
        ZDateKFld = "FDATE";
        ZJoinTable = AlneNix.AppStartup.CustTbl;
        ZCustInChk = " and c.CUST=" + ZTable + ".CUST";
        ZExistsB = " and exists(select CURRE from " + AlneNix.AppStartup.CustTbl + " where CUST=" + ZTable + ".CUST and " + 
                   Database.IsNotNull("CURRE", false) + ZSiboriIn + ")";
      } else if( FifthChoice._ItemIndex==4 ){
        ZTable = AlneNix.AppStartup.MfctTbl ; ZName = AlneNix.MessageTranslator.TransMsg(32632);
        ZDateKFld = "CDATE";
        ZJoinTable = AlneNix.AppStartup.CustTbl;
        ZCustInChk = " and c.CUST=" + ZTable + ".CUST";
        ZExistsB = " and exists(select CURRE from " + AlneNix.AppStartup.CustTbl + " where CUST=" + ZTable + ".CUST and " + 
                   Database.IsNotNull("CURRE", false) + ZSiboriIn + ")";
      }

      ZMsg = string.Format(AlneNix.MessageTranslator.TransMsg(45200),ZName);

      if( Dialogs.MsgDlg(ZMsg + "\r\n\r\n" +
                    AlneNix.MessageTranslator.TransMsg(45201) + ZCurrency + "\r\n\r\n" +
                    AlneNix.MessageTranslator.TransMsg(45133) + "  " + S年月 + "～" + E年月)) {
        try {
          Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(45202),false);

          // CRATE becomes the partner currency's CRATES with the latest TDATE on or before the
          // row's date: the not-exists drops any rate with a later TDATE that still falls within
          // that date. With TDATEs A<B<C and a row date between B and C, B's rate is used.
          Database.ExeSQLNoInputDate(
                  "update " + ZTable
                    + " set CRATE=(select r.CRATES"
                              + " from " + AlneNix.AppStartup.CurrTbl + " r," +
                                           ZJoinTable + " c" +
                              " where r.CURRE=c.CURRE " +
                                       ZCustInChk +
                                " and r.TDATE<=" + ZTable + "." + ZDateKFld +
                                " and not exists(select 1 from " + AlneNix.AppStartup.CurrTbl + " r2" +
                                " where r2.CURRE=r.CURRE" + 
                                  " and r2.TDATE>r.TDATE" +
                                  " and r2.TDATE<=" + ZTable + "." + ZDateKFld + "))" +
                    " where " + ZDateKFld + ">=" + Database.MojiIns_Cast(S年月) + Database.SQL.Joint() + Database.MojiIns_Cast("011") +
                      " and " + ZDateKFld + "<=" + Database.MojiIns_Cast(E年月) + Database.SQL.Joint() + Database.MojiIns_Cast("991") + ZExistsB
          );
          Database.EndTrans(AlneNix.MessageTranslator.TransMsg(45202));
          Dialogs.MsgS(AlneNix.AppGlobals.EndMsg);
        }
        catch( Exception e2 ) {
          Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(45202),e2);
        }
      }
    }
    //------------------------------------------------------------
    //年月期首状態化
    //------------------------------------------------------------
    private void RunMaintenance( object sender,EventArgs e ) {
      bool ZOK = true;
      // At least one of the three steps must be checked.
      if( !( NoteDateBoxC.Checked  || NoteDateBoxB.Checked || NoteDateBoxA.Checked )) {
        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(46221));
        return;
      }
      if( NoteDateBoxC.Checked ) {
        // The period step reads both dates through SetDateFormat and rejects them when their first
        // six characters (year and month) are equal.
        string fDate = Dialogs.SetDateFormat(FromDateText.Text);
        string tDate = Dialogs.SetDateFormat(ToDateText.Text);
        if(AlneNix.TextExtensions.Substr(fDate,0,6)==AlneNix.TextExtensions.Substr(tDate,0,6)) {
          Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(45959));
          return;
        }
        // The To date is stored as ZenkiStartDate and the From date as ToukiStartDate, and both
        // labels are refreshed from the stored values.
        AlneNix.AppStartup.Network.ZenkiStartDate = tDate;
        AlneNix.AppStartup.Network.ToukiStartDate = fDate;
        NoteTextA.Text = AlneNix.AppStartup.Network.ToukiStartDate;
        NoteTextB.Text = AlneNix.AppStartup.Network.ZenkiStartDate;
      }
      if( NoteDateBoxB.Checked ) {
        // If this step is not checked, ZOK keeps its initial true and does not block the next
        // step.
        ZOK = MakeKishoZaik();
      }
      if( NoteDateBoxA.Checked ) {
        // Short-circuit evaluation skips UpdateTotalInOut when the previous step returned false.
        ZOK = ZOK && UpdateTotalInOut(false);
      }
      // The completion message appears only when every step that ran returned true.
      if( ZOK ) {
        Dialogs.MsgS(AlneNix.AppGlobals.EndMsg);//処理が終了しました
      }
    }
  }
}
#pragma warning restore 1591

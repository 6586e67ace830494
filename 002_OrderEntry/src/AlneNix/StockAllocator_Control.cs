/*
 * Applies one slip row's actual quantity and amounts, signed by sw (1 applies, -1 reverses), to
 * the stock record in UAct_ZaikData and, for dates before TogetuStartDate, to the previous-period
 * record in UAct_ZOldData. The header row (KBan 0) of an order is always processed, and a detail
 * row is processed only when it is the lowest-numbered detail row of an order whose header has
 * KOUTHIKI 1. The method first locates or creates the records it needs and computes a SIKAZAIK
 * delta. In header mode it maintains amounts and unit price, then adds to the counters chosen by
 * the kubu and checks stock limits. Last it moves the in/out dates forward and posts every touched
 * record.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace AlneNix {
  /// <summary>
  /// スプレッド入力後のデータベース更新クラス。コントロール関連。
  /// </summary>
  public partial class StockAllocator {
    public bool ZaikMent_New( ref TSActRc MRc, int sw, ProgressStatusStrip Footer, bool dSlipMode, bool IkkatuMode, bool NoTankaMent, bool NeedBelowZeroChk, TSActRc OyaOrgRc, TSActRc OyaNewRc, TDMode DMode ) {
      bool ZaikMent_NewR;
      decimal dJITU;
      decimal TENDKINGAKU = 0;
      decimal TJITU = 0;
      decimal TJITUK;
      string KKubu;
      decimal SOSUUIN;
      decimal SOSUUINK;
      decimal SOSUUOUT = 0;
      decimal SOSUUOUTK;
      decimal SOSUUOUTK0 = 0;
      decimal PMINASIZAIK;
      decimal uMINASIZAIK;
      bool qOldZOldData = false;
      bool qZOldFound = false;
      bool IsSikaSeibanKubu = false;
      decimal qSIKAVOL = 0;
      string qKubu = "";
      int qMinKBan = -1;
      bool pOldZOldData = false;
      bool qOld_pActQ;
      decimal qJITU;

      // Header-row mode is decided by KBan alone, so the dSlipMode value passed in is replaced
      // here.
      dSlipMode = MRc.KBan == 0;
      // qOld_pActQ is true only when the order's header row (KBAN=0) has KOUTHIKI equal to 1.
      qOld_pActQ = Sql.GetInt( "Select KOUTHIKI from " + AppStartup.SlipTbl
        + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=0" ) == 1;
      // The SIKA flags can be set only under KouteiType 1 or 2. In every other case both stay
      // false, so a detail row returns at the early exit below.
      if( qOld_pActQ && TextExtensions.In( Settings.KouteiType, 1, 2 ) ) {
        if( dSlipMode ) {
          string qSIKAKUBU = Sql.GetStr( "Select JCODE from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder )
            + " and PEDA=" + MRc.PEda + " and KBAN=" + MRc.KBan );
          // In header mode KBan is 0, so this reads the header's own JCODE. Any value other than
          // null or "NONE" marks the header as carrying a SIKA stock volume.
          IsSikaSeibanKubu = qSIKAKUBU != "NONE" && TextExtensions.isNotNull( qSIKAKUBU );
        } else {
          // For a detail row, qOldZOldData marks the lowest-numbered detail row of the order. Only
          // that row posts SIKAZAIK, through the second switch.
          qMinKBan = Sql.GetMinKBan( MRc.POrder, MRc.PEda, "", true );
          qOldZOldData = MRc.KBan == qMinKBan;
        }
      }

      ZaikMent_NewR = true; pOldZOldData = false;
      // A detail row that is not the lowest one changes no stock and reports success.
      if( !dSlipMode && !qOldZOldData ) return ZaikMent_NewR;

      // KKubu merges AKubu and AKubu2, and it selects every later branch, including both switches
      // below.
      KKubu = Util.GetAKubu( MRc.AKubu, MRc.AKubu2 );
      // The item record cached in UAct_ItemData is reloaded only when it holds a different code.
      // Its MinZaik is read by the minimum-stock check near the end.
      if( UAct_ItemData.Code != MRc.Code ) {
        if( !UAct_ItemData.FindCodeBumoH( MRc.Code, MRc.Bumo, false ) ) {
          AppStartup.Err.Exit( MessageTranslator.TransMsg( 31586 ) + MRc.Code );
        }
      }

      // qACode is the storage location used to load UAct_ZaikData. For the lowest detail row it is
      // replaced by the header row's location.
      string qACode = MRc.Hokan;
      SlipTable pSlip = new SlipTable();
      TSlipRc pSlipRc = default( TSlipRc );
      StockEntity pActZaik;
      StockEntity pUAct_Zaik;

      pActZaik = new StockEntity();
      pUAct_Zaik = new StockEntity();
      ZoldTable pActZOld = new ZoldTable();

      pOldZOldData = false;
      // The header row is read only for kubu in SeikiHaneiSet. When a header with JCODE has a
      // different location from this row, a second stock record at the header's location is loaded
      // into pActZaik, and pOldZOldData makes sure it is posted separately.
      if( TextExtensions.In( KKubu, AppGlobals.SeikiHaneiSet ) ) {
        pSlip.GetSQL( "Select * from " + AppStartup.SlipTbl + " where " + Sql.MakePOrderEKStr( MRc.POrder, MRc.PEda, 0 ), false );
        pSlipRc = pSlip.All;

        if( qOldZOldData ) {
          qACode = pSlipRc.Hokan;
        } else if( IsSikaSeibanKubu ) {
          if( MRc.Hokan != pSlipRc.Hokan ) {
            pOldZOldData = true;
            pActZaik.FindZaik( MRc.Code, pSlipRc.Hokan, 9 );
          }
        }
      }
      // pUAct_Zaik is the record that takes SIKAZAIK in the first switch. When the locations
      // match, it refers to the same object as UAct_ZaikData, so both updates land on one record.
      if( pOldZOldData ) {
        pUAct_Zaik = pActZaik;
      } else {
        pUAct_Zaik = UAct_ZaikData;
      }

      // Every counter update below goes through UAct_ZaikData, so a missing stock row ends the
      // process here.
      if( !UAct_ZaikData.FindZaik( MRc.Code, qACode, 9 ) ) {
        AppStartup.Err.Exit( MessageTranslator.TransMsg( 31587 ) + MRc.Code + "/" + qACode );
        return ZaikMent_NewR;
      }

      // Dates are compared as strings, so FDate and TogetuStartDate must share one sortable
      // format. An earlier date belongs to the previous period, whose record is keyed by TKey.
      if( String.Compare( MRc.FDate, Settings.TogetuStartDate ) < 0 ) {
        string TKey = Sql.GetZengetu( "", false );
        qZOldFound = UAct_ZOldData.FindZOld( TKey, MRc.Code, MRc.Hokan, 9 );
        // With AutoAddNouba set, a missing previous-period row is inserted with the item's GENKA.
        // In TextReadWrite mode this happens without a prompt; otherwise the user is asked, and
        // declining cancels the process. The row is then searched for again.
        if( !qZOldFound && Settings.AutoAddNouba ) {
          if( AppGlobals.TextReadWrite || Util.MsgDlg( MessageTranslator.TransMsg( 42924 ) + "\r\n" + MessageTranslator.TransMsg( 1612 ) + MRc.Code + MessageTranslator.TransMsg( 11 ) + MRc.Hokan, ( Icon )null) ) {
            Sql.ExeSQL_for_InsertWithUserSql( "Insert into "
              + AppStartup.ZOldTbl + "(Y4MMDD,CODE,HOKAN,GENKA" + Sql.DateUserStr() + ") values ("
              + Sql.MojiIns( TKey ) + "," + Sql.MojiIns( MRc.Code ) + ","
              + Sql.MojiIns( MRc.Hokan ) + "," + Sql.MojiIns( Sql.GetGenkaFromCodeBumo( MRc.Code, MRc.Bumo ) ) + Sql.DateUserVal() + ")", true );
            Util.MsgIkkatu( null, AppGlobals.TextReadWrite,  MessageTranslator.TransMsg( 42925 ) 
              +MRc.Code + ":" + MRc.Hokan, null);
            qZOldFound = UAct_ZOldData.FindZOld( TKey, MRc.Code, MRc.Hokan, 9 );
          } else {
            AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 29786 ) );
          }
        }
        // If the previous-period row still cannot be found, the process stops with the key, code
        // and location in the message.
        if( !qZOldFound ) {
          AppStartup.Err.Exit( MessageTranslator.TransMsg( 35903 ) + "\r\n"
            + MessageTranslator.TransMsg( 35904 ) + "\r\n\r\n"
            + MessageTranslator.TransMsg( 35905 ) + TKey + "  "
            + MessageTranslator.TransMsg( 1612 ) + MRc.Code + "  " + MessageTranslator.TransMsg( 6235 ) + MRc.Hokan );
        }

        // The same find-or-insert is repeated for the header's location into pActZOld. Otherwise
        // pActZOld refers to UAct_ZOldData. Either way, qZOldFound now holds the result of the
        // last lookup.
        if( pOldZOldData ) {
          qZOldFound = pActZOld.FindZOld( TKey, MRc.Code, pSlipRc.Hokan, 9 );
          if( !qZOldFound && Settings.AutoAddNouba ) {
            if( AppGlobals.TextReadWrite
            || Util.MsgDlg( MessageTranslator.TransMsg( 42924 ) + "\r\n" + MessageTranslator.TransMsg( 1612 ) + MRc.Code + MessageTranslator.TransMsg( 11 ) + pSlipRc.Hokan, ( Icon )null) ) {
              Sql.ExeSQL_for_InsertWithUserSql( "Insert into "
              + AppStartup.ZOldTbl + "(Y4MMDD,CODE,HOKAN,GENKA" + Sql.DateUserStr() + ") values ("
              + Sql.MojiIns( TKey ) + "," + Sql.MojiIns( MRc.Code ) + ","
              + Sql.MojiIns( pSlipRc.Hokan ) + "," + Sql.MojiIns( Sql.GetGenkaFromCodeBumo( MRc.Code, MRc.Bumo ) ) + Sql.DateUserVal() + ")", true );
              Util.MsgIkkatu( null, AppGlobals.TextReadWrite, MessageTranslator.TransMsg( 42925 )
              +MRc.Code + ":" + pSlipRc.Hokan, null);
              qZOldFound = pActZOld.FindZOld( TKey, MRc.Code, pSlipRc.Hokan, 9 );
            } else {
              AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 29786 ) );
            }
          }
          if( !qZOldFound ) {
            AppStartup.Err.Exit( MessageTranslator.TransMsg( 35903 ) + "\r\n"
              + MessageTranslator.TransMsg( 35904 ) + "\r\n\r\n"
              + MessageTranslator.TransMsg( 35905 ) + TKey + "  "
              + MessageTranslator.TransMsg( 1612 ) + MRc.Code + "  " + MessageTranslator.TransMsg( 6235 ) + pSlipRc.Hokan );
          }
        } else {
          pActZOld = UAct_ZOldData;
        }
      }

      // dJITU is the signed movement quantity. Kubu G uses Jitu and every other kubu uses Jitu0.
      // For example, sw -1 with Jitu0 5 gives -5.
      if( KKubu == "G" ) dJITU = sw * MRc.Jitu; else dJITU = sw * MRc.Jitu0;

      TENDKINGAKU = 0;
      SOSUUOUTK = 0;
      // The signed MinasiZaik is passed as both the current and the second delta of MINASIZAIK.
      PMINASIZAIK = MRc.MinasiZaik * ( decimal )sw;
      uMINASIZAIK = PMINASIZAIK;

      // For the lowest detail row, SikaZaikMentType 1 selects Jitu, any other type selects Jitu0,
      // and qSIKAVOL is that value signed by sw.
      if( qOldZOldData ) {
        if( Settings.SikaZaikMentType == 1 ) {
          qJITU = MRc.Jitu;
          qKubu = MessageTranslator.TransMsg( 32086 ); //"実登録数";
        } else {
          qJITU = MRc.Jitu0;
          qKubu = MessageTranslator.TransMsg( 32088 ); //"実数";
        }
        qSIKAVOL = qJITU * sw;
        // On a reversal, the header's remaining SIKAVOL plus this delta (plus the header's new
        // quantity when modifying) must not fall below -Gosa. For example, SikaVol 3 with qSIKAVOL
        // -5 and 0 gives -2, which stops the process.
        if( sw == -1 && TextExtensions.In( KKubu, AppGlobals.SeikiHaneiSet ) && TextExtensions.In( KKubu, AppGlobals.SeikiHaneiSet) ) {
          SlipTable pSlip0 = new SlipTable();
          pSlip0.GetSQL( "Select KVOL,TJITU,SIKAVOL from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) +
                  " and PEDA=" + MRc.PEda + " and KBAN=0", false );
          decimal tOyaNewJitu = 0;
          if( DMode == TDMode.Modi ) {
            if( Settings.SikaZaikMentType == 1 ) tOyaNewJitu = OyaNewRc.Jitu; else tOyaNewJitu = OyaNewRc.Jitu0;
          }
          if( pSlip0.SikaVol + qSIKAVOL + tOyaNewJitu < -Settings.Gosa ) {
            ZaikMent_NewR = false;
            AppStartup.Err.Exit( MessageTranslator.TransMsg( 40468 ) + "\r\n"
              + Sql.MakeCodePOrderEKBMsg( MRc.Code, MRc.POrder, MRc.PEda, MRc.KBan, MRc.Bun ) + "\r\n"
              + qKubu + " = " + Util.ConvS( qJITU ) + "\r\n"
              + MessageTranslator.TransMsg( 31589 ) );
          }
          // Under type 2, once the header has an actual quantity, its Jitu and Jitu0 may not
          // change in a modification.
          if( Settings.SikaZaikMentType == 2 ) {
            if( (pSlip0.ActualQuantity > 0) ) {
              if( (OyaOrgRc.Jitu != OyaNewRc.Jitu) || (OyaOrgRc.Jitu0 != OyaNewRc.Jitu0) ) {
                ZaikMent_NewR = false;
                AppStartup.Err.Exit( MessageTranslator.TransMsg( 40469 ) + "\r\n"
                  + Sql.MakeCodePOrderEKBMsg( MRc.Code, MRc.POrder, MRc.PEda, MRc.KBan, MRc.Bun ) + "\r\n"
                  + MessageTranslator.TransMsg( 31589 ) + "\r\n"
                  + MessageTranslator.TransMsg( 40470 ) + " = " + MessageTranslator.TransMsg( 40471 ) + " : " + MessageTranslator.TransMsg( 40472 ) );
              }
            }
          }
        }
      }


      // A header with JCODE uses Jitu under type 1, or when a modification changed the header's
      // Jitu; otherwise it uses Jitu0.
      if( IsSikaSeibanKubu ) {
        if( Settings.SikaZaikMentType == 1 || (DMode == TDMode.Modi && OyaOrgRc.Jitu != OyaNewRc.Jitu) ) {
          qJITU = MRc.Jitu;
          qKubu = MessageTranslator.TransMsg( 32086 ); //"実登録数";
        } else {
          qJITU = MRc.Jitu0;
          qKubu = MessageTranslator.TransMsg( 32088 ); //"実数";
        }
        // The block runs only when GetMinKBan gives a positive KBan. pKVol is that detail row's
        // KVOL and pKVol0 is the header's KVOL.
        qMinKBan = Sql.GetMinKBan( MRc.POrder, MRc.PEda, "", true );
        if( qMinKBan > 0 ) {
          decimal pTJitu = Sql.GetDcm( "Select sum(TJITU) from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=0" );
          decimal pKVol = Sql.GetDcm( "Select KVOL from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=" + qMinKBan );
          decimal pKVol0 = Sql.GetDcm( "Select KVOL from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=0" );
          // The delta is negated, so that posting into this header's stock uses up the SIKA
          // volume. Type 2 rounds the signed quantity with f45, and other types let UseSikaVol
          // convert it through the two KVOL values.
          if( Settings.SikaZaikMentType == 2 ) {
            qSIKAVOL = -Util.f45( qJITU * sw, Settings.PeriodVol, Settings.V45 );
          } else {
            qSIKAVOL = -Sql.UseSikaVol( pKVol0, pKVol, qJITU * sw );
          }
          // When applying, pZaikK is the header's actual quantity after this row. In a
          // modification the header's new Jitu replaces its old one; for example, ActualQuantity
          // 10, OyaNewRc.Jitu 4 and MRc.Jitu 6 give 12. pTJitu and ActualQuantity are adjusted by
          // the same old-minus-new difference.
          if( (sw == 1) && TextExtensions.In( KKubu, AppGlobals.SeikiHaneiSet ) ) {
            SlipTable pSlip0 = new SlipTable();
            pSlip0.GetSQL( "Select KVOL,TJITU,SIKAVOL from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) +
              " and PEDA=" + MRc.PEda + " and KBAN=0", false );
            decimal pZaikK = pSlip0.ActualQuantity + MRc.Jitu;
            if( DMode == TDMode.Modi ) {
              pTJitu = pTJitu + OyaOrgRc.Jitu - OyaNewRc.Jitu;
              pZaikK = pSlip0.ActualQuantity - OyaNewRc.Jitu + MRc.Jitu;
              pSlip0.ActualQuantity = pSlip0.ActualQuantity + OyaOrgRc.Jitu - OyaNewRc.Jitu;
            }
            // The SIKA volume left after this delta may not drop below -Gosa. Under type 2
            // modification the message adds a hint.
            if( pSlip0.SikaVol + qSIKAVOL < -Settings.Gosa ) {
              ZaikMent_NewR = false;
              string ErrMsg = "";
              if( Settings.SikaZaikMentType == 2 && DMode == TDMode.Modi ) {
                ErrMsg = "\r\n\r\n" + MessageTranslator.TransMsg( 40473 )
                  + "\r\n" + MessageTranslator.TransMsg( 40470 ) + " = " + MessageTranslator.TransMsg( 40471 ) + " : " + MessageTranslator.TransMsg( 40472 );
              }
              AppStartup.Err.Exit( MessageTranslator.TransMsg( 40474 ) + "\r\n"
                + Sql.MakeCodePOrderEKBMsg( MRc.Code, MRc.POrder, MRc.PEda, MRc.KBan, MRc.Bun )  + "\r\n"
                + qKubu + " = " + Util.ConvS( qJITU ) + ErrMsg );
            }
            // && binds tighter than ||. When the key volume is met within Gosa (for example
            // KeyVolume 12 and pZaikK 12), or a type 2 modification leaves the header's quantity
            // unchanged with pTJitu at or below 0, the delta becomes -SikaVol, which clears
            // exactly what remains.
            if( (pSlip0.KeyVolume - pZaikK) < Settings.Gosa || Settings.SikaZaikMentType == 2 && DMode == TDMode.Modi && pTJitu <= 0 && OyaOrgRc.Jitu == OyaNewRc.Jitu ) {
              qSIKAVOL = -pSlip0.SikaVol;
            }
          }
          // A type 2 deletion recomputes the delta from totals rather than from this row. The new
          // value is the lowest detail row's SeikiHanei JITU0 minus the header's SIKAVOL, and when
          // the header has TJITU it also subtracts the header's other BUN rows.
          if( Settings.SikaZaikMentType == 2 && DMode == TDMode.Del ) {
            decimal qJITU0 = Sql.GetDcm( "Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=" + qMinKBan + " and AKUBU in(" + AppGlobals.SeikiHaneiKubu + ")" );
            decimal qSIKAVOL2 = Sql.GetDcm( "Select SIKAVOL from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=0" );
            if( pTJitu <= 0 ) {
              qSIKAVOL = qJITU0 - qSIKAVOL2;
            } else {
              decimal qJ = Sql.GetDcm( "Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and KBAN=0 and " + Sql.NotEqOrNull( "BUN", MRc.Bun.ToString() ) + " and AKUBU in(" + AppGlobals.SeikiHaneiKubu + ")" );
              qSIKAVOL = qJITU0 - qJ - qSIKAVOL2;
            }
          }
        }
      }

      if( dSlipMode ) {                       // 作業予定/指図　を編集中

        // Amount and unit-price upkeep runs only for SeikiHanei kubu, for T/Z/G under SonotaHanei,
        // or for Q with a seiban/history item under SonotaHaneiSeiban.
        if( TextExtensions.In( KKubu, AppGlobals.SeikiHaneiSet ) ||
           ( TextExtensions.In( KKubu, "T", "Z", "G") && Settings.SonotaHanei ) ||
           ( (TextExtensions.In( MRc.DoSeiban, AppGlobals.fbs_SeibanSet ) || TextExtensions.In( MRc.DoRirekiKo, 1 ))
            && (TextExtensions.In( KKubu, "Q") && Settings.SonotaHaneiSeiban) ) ) {

          if( TextExtensions.In( Settings.JituTankaH, 0, 1, 2, 3 ) ) {

            // Kubu G moves no priced quantity, so its TJITU stays 0.
            if( KKubu == "G" ) TJITU = 0; else TJITU = dJITU;

            if( NoTankaMent ) {
              TJITUK = 0;
            } else {
              // The row amount is the signed purchase amount plus the signed processing amount,
              // both converted at CRate. The same value is added to SOUKINGAKU as its current and
              // its second amount.
              decimal mKingaku = Util.CalcGaku( MRc.KounyuuGaku * sw, MRc.CRate )
                + Util.CalcKakouGaku_New( MRc.VMTime * sw, 0, MRc.Rate, MRc.CRate );
              TJITUK = mKingaku;
              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUKINGAKU", TJITUK, TJITUK, MRc.FDate);

              // When applying, the consumed parts for this BUN are valued at the current
              // accumulated price from the stock table. When reversing, they are valued at the
              // HPRICE stored on those rows.
              if( sw == 1 ) {
                TENDKINGAKU = ( decimal )sw * Sql.GetDcm( "Select sum(JITU0*ATUMIPRICE) from " + AppStartup.HActTbl + " h," + AppStartup.ZaikTbl + " z where h.CODE=z.CODE and h.HOKAN=z.HOKAN and PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and BUN="
                  + MRc.Bun );
              } else {
                TENDKINGAKU = ( decimal )sw * Sql.GetDcm( "Select sum(JITU0*HPRICE) from " + AppStartup.HActTbl + " where PORDER=" + Sql.MojiIns( MRc.POrder ) + " and PEDA=" + MRc.PEda + " and BUN="
                  + MRc.Bun );
              }
              // For customer-supplied items the row amount is negated. With DoSikyuuAtumi0 set and
              // a nonzero amount, SOUTUMIKINGAKU gets 0; otherwise it gets the row amount plus the
              // parts amount.
              bool mKikan = TextExtensions.In( Sql.GetDoFukusuu( MRc.Code ), AppGlobals.SikyuuSet );   //客先支給区分
              if( mKikan ) {
                TJITUK = -TJITUK;
              }
              if( !mKikan || !Settings.DoSikyuuAtumi0 || ( TJITUK == 0 ) ) {
                SOSUUOUTK = TJITUK + TENDKINGAKU;
              }

              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUTUMIKINGAKU", SOSUUOUTK, SOSUUOUTK, MRc.FDate );
            }
          }

          if( !NoTankaMent ) {
            // The unit price is recomputed from StockQuantity2 as it stands before the counters
            // below change. With NoTankaMent, only the process time is maintained.
            CalcZaikTankaMent_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc, false, false, Settings.TumiageHanei, UAct_ZaikData.StockQuantity2,
              dJITU, TJITU, 0, TENDKINGAKU, sw, DMode );
          } else {
            CalcKoutTime_New( ref MRc, sw, DMode );
          }
        }
      }

      // Current-period rows fill SOSUUIN and SOSUUOUT and leave the second deltas at 0.
      // Previous-period rows fill the second deltas instead, while SOSUUOUT keeps dJITU. Either
      // way, any SOSUUOUTK left from the amount step is replaced here.
      if( String.Compare( MRc.FDate, Settings.TogetuStartDate ) >= 0 ) {
        SOSUUIN = dJITU;
        SOSUUOUT = dJITU;
        SOSUUINK = 0;
        SOSUUOUTK = 0;
      } else {
        SOSUUOUTK0 = dJITU;
        SOSUUINK = dJITU;
        SOSUUOUTK = dJITU;
        SOSUUIN = 0;
        SOSUUOUT = dJITU;

        // Only previous-period applications of kubu other than M and D call NeedHikiTeisei with
        // the header's old and new records.
        if( !TextExtensions.In( KKubu, "M", "D" ) && sw == 1 ) NeedHikiTeisei( OyaOrgRc, OyaNewRc, true );
      }


      // Each PutZaikVolPlus_New call adds a current delta and a second delta to the named counter.
      // A false result from the first call of a kind stops the method with false, before any later
      // counter is touched.
      if( !qOldZOldData ) {
        switch( KKubu ) {
          case "N":
            //　外注受入
            if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMIN", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK) ) {
              ZaikMent_NewR = false;
              return ZaikMent_NewR;
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK );
            if( Settings.SonotaHanei ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", dJITU, MRc.Rev, MRc.FDate, SOSUUOUTK0 );
              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUOUTKINGAKU", dJITU * MRc.APrice, SOSUUOUTK0 * MRc.APrice, MRc.FDate );
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUIN", dJITU, MRc.Rev, MRc.FDate, SOSUUOUTK0 );
            if( IsSikaSeibanKubu ) {
              Sql.PutZaikVolPlus_New( ref pUAct_Zaik, ref pActZOld, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL );
              Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            }
            break;
          case "J":
          case "L":
          case "I":
            if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMIN", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK) ) {
              ZaikMent_NewR = false;
              return ZaikMent_NewR;
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", ( decimal ) 0, MRc.Rev, MRc.FDate, ( decimal )0 );
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", SOSUUOUT, MRc.Rev, MRc.FDate, SOSUUOUTK);
            if( IsSikaSeibanKubu ) {
              Sql.PutZaikVolPlus_New( ref pUAct_Zaik, ref pActZOld, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL );
              Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "MINASIZAIK", PMINASIZAIK, MRc.Rev, MRc.FDate, uMINASIZAIK );
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUIN", dJITU, MRc.Rev, MRc.FDate, SOSUUOUTK0 );
            if( Settings.SonotaHanei ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", 0, MRc.Rev, MRc.FDate, 0 );
              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUOUTKINGAKU", 0 * MRc.APrice, 0 * MRc.APrice, MRc.FDate );
            }
            break;
          case "K":
            // Kubu K follows J/L/I and also lowers ZAIKK. With MentKensZaikByJitu, ZAIKK is
            // lowered by the signed Jitu instead of dJITU.
            if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMIN", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK) ) {
              ZaikMent_NewR = false;
              return ZaikMent_NewR;
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", 0, MRc.Rev, MRc.FDate, 0 );
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", SOSUUOUT, MRc.Rev, MRc.FDate, SOSUUOUTK);
            if( IsSikaSeibanKubu ) {
              Sql.PutZaikVolPlus_New( ref pUAct_Zaik, ref pActZOld, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL );
              Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "MINASIZAIK", PMINASIZAIK, MRc.Rev, MRc.FDate, uMINASIZAIK );
            if( Settings.MentKensZaikByJitu ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKK", ( -sw ) * MRc.Jitu, MRc.Rev, MRc.FDate, ( -sw ) * MRc.Jitu );
            } else {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKK", -dJITU, MRc.Rev, MRc.FDate, (-SOSUUOUTK0) );
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUIN", dJITU, MRc.Rev, MRc.FDate, SOSUUOUTK0 );
            if( Settings.SonotaHanei ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", 0, MRc.Rev, MRc.FDate, 0 );
              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUOUTKINGAKU", 0 * MRc.APrice, 0 * MRc.APrice, MRc.FDate );
            }
            break;
          case "M":
            // 強制入出
            if( Settings.MentKensZaikByJitu ) {
              // Kubu M changes only ZAIKK, raising it, by the signed Jitu or by SOSUUOUT depending
              // on MentKensZaikByJitu.
              if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKK", sw * MRc.Jitu, MRc.Rev, MRc.FDate, sw * MRc.Jitu ) ) {
                ZaikMent_NewR = false;
                return ZaikMent_NewR;
              }
            } else {
              if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKK", SOSUUOUT, MRc.Rev, MRc.FDate, SOSUUOUTK) ) {
                ZaikMent_NewR = false;
                return ZaikMent_NewR;
              }

            }
            break;
          case "T":
          case "Z":
            // 外注出庫
            // 外注返品
            if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", SOSUUOUT, MRc.Rev, MRc.FDate, SOSUUOUTK) ) {
              ZaikMent_NewR = false;
              return ZaikMent_NewR;
            }
            if( IsSikaSeibanKubu ) {
              Sql.PutZaikVolPlus_New( ref pUAct_Zaik, ref pActZOld, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL );
              Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOIN", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK );
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", 0, MRc.Rev, MRc.FDate, 0 );
            if ( Settings.SonotaHanei ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUIN", dJITU, MRc.Rev, MRc.FDate, SOSUUOUTK0 );
            }
            if ( Settings.SonotaHanei ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", 0, MRc.Rev, MRc.FDate, 0 );
              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUOUTKINGAKU", 0 * MRc.APrice, 0 * MRc.APrice, MRc.FDate );
            }
            break;
          case "B":
          case "U":
            // 社内出庫
            // 社内返品
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK);
            if( Settings.SonotaHanei ) {
              Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", SOSUUOUT, MRc.Rev, MRc.FDate, SOSUUOUTK);
              Sql.PutZaikKingaku_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, MRc.Hokan, "SOUOUTKINGAKU",
                SOSUUOUT * MRc.APrice, SOSUUOUTK * MRc.APrice, MRc.FDate );
            }
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -SOSUUOUT, MRc.Rev, MRc.FDate, -SOSUUOUTK );
            break;
          case "D":
            // 品目交換
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKK", -SOSUUOUT, MRc.Rev, MRc.FDate, -SOSUUOUTK);
            break;
          case "Q":
            // 製番出庫
            if (TextExtensions.In(MRc.DoSeiban, AppGlobals.fbs_SeibanSet) || TextExtensions.In(MRc.DoRirekiKo, 1)) {
              if( TextExtensions.In( MRc.DoSeiban, AppGlobals.fbs_SeibanSet ) ) {
                // 編集
                if( DMode == TDMode.Modi ) {
                  if( sw == 1 ) {
                    UpdateSlipForSeibanAKubuQ( MRc );
                  }
                } else {
                  if( sw == 1 ) {
                    MakeSlipForSeibanAKubuQ( MRc, UAct_ZaikData.ATumiPrice, default( TSlipRc ) );
                  } else {
                    DeleteSlipForSeibanAKubuQ( MRc );
                  }
                }
              }

              Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", SOSUUOUT, MRc.Rev, MRc.FDate, SOSUUOUTK);
              Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "TMOIN", SOSUUIN, MRc.Rev, MRc.FDate, SOSUUINK);
              if ((TextExtensions.In(MRc.DoSeiban, AppGlobals.fbs_SeibanSet) || TextExtensions.In(MRc.DoRirekiKo, 1)) && Settings.SonotaHaneiSeiban ) {
                Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUIN", dJITU, MRc.Rev, MRc.FDate, SOSUUOUTK0);
              }
            }
            break;
        }
      }
      // The lowest detail row posts only SIKAZAIK, to the stock record at the header's location
      // loaded into UAct_ZaikData, and passes the same delta to MentKMotoSikaVol. For B and U the
      // sign is reversed.
      if( qOldZOldData ) {
        switch( KKubu ) {
          case "N":
          case "J":
          case "L":
          case "I":
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL );
            Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            break;
          case "K":
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL );
            Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            break;
          case "T":
          case "Z":
            if( !Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SIKAZAIK", qSIKAVOL, MRc.Rev, MRc.FDate, qSIKAVOL ) ) {
              ZaikMent_NewR = false;
              return ZaikMent_NewR;
            }
            Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, qSIKAVOL );
            break;
          case "B":
          case "U":
            Sql.PutZaikVolPlus_New( ref UAct_ZaikData, ref UAct_ZOldData, MRc.Code, ref MRc.Hokan, "SIKAZAIK", -qSIKAVOL, MRc.Rev, MRc.FDate, -qSIKAVOL );
            Sql.MentKMotoSikaVol( MRc.POrder, MRc.PEda, -qSIKAVOL );
            break;
        }
      }

      // The negative-stock check reads StockQuantity2 after the counter updates. Outside red
      // (MinusJitu) processing it stops the process and returns false.
      if( Settings.NoInputZaikBelow0 & NeedBelowZeroChk && DMode != TDMode.MinusJitu ) {
        if( UAct_ZaikData.StockQuantity2 < 0 ) {
          AppStartup.Err.Exit( MessageTranslator.TransMsg( 25391 ) + MRc.Code + "/" + MRc.Hokan + "\r\n" + MessageTranslator.TransMsg( 25392 ) + "\r\n\r\n" + Util.MakeSetteiMsg( MessageTranslator.TransMsg( 30487 )
            , AppStartup.Pipeline.NoInputZaikBelow0, true, true ) //"在庫数：0以下入力禁止"
           );
          ZaikMent_NewR = false;
          return ZaikMent_NewR;
        }
      }
      // DMode = TDMode.MinusJitu の場合は赤処理中
      if( Settings.NoInputZaikBelow0_Aka && DMode == TDMode.MinusJitu ) {
        if( UAct_ZaikData.StockQuantity2 < 0 ) {
          AppStartup.Err.Exit( MessageTranslator.TransMsg( 25391 ) + MRc.Code + "/" + MRc.Hokan + "\r\n" + MessageTranslator.TransMsg( 25392 ) + "\r\n\r\n" + Util.MakeSetteiMsg( MessageTranslator.TransMsg( 30487 )
            , AppStartup.Pipeline.NoInputZaikBelow0_Aka, true, true ) //"在庫数：0以下入力禁止"
           );
        }
      }
      if( Settings.DoJituMsgMinZaik & NeedBelowZeroChk ) {
        // The below-minimum warning is given only when this movement lowers stock. For an out kubu
        // that means a larger new Jitu0 in a modification, or a positive SOSUUOUT otherwise; an in
        // kubu is the reverse. In batch mode the warning is logged.
        if( UAct_ZaikData.StockQuantity2 < UAct_ItemData.MinZaik ) {
          bool JitJugment = false;
          if( DMode == TDMode.Modi ) {

            if( TextExtensions.In( KKubu, AppGlobals.ZaikOutKubuSetch ) ) {
              JitJugment = OyaOrgRc.Jitu0 < OyaNewRc.Jitu0;
            } else if( TextExtensions.In( KKubu, AppGlobals.ZaikInKubuSetch ) ) {
              JitJugment = OyaOrgRc.Jitu0 > OyaNewRc.Jitu0;
            }
          } else {
            if( TextExtensions.In( KKubu, AppGlobals.ZaikOutKubuSetch ) ) {
              JitJugment = SOSUUOUT > 0;
            } else if( TextExtensions.In( KKubu, AppGlobals.ZaikInKubuSetch ) ) {
              JitJugment = SOSUUOUT < 0;
            }
          }
          if( JitJugment ) {
            if( IkkatuMode ) {
              AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 31591 ) + MRc.Code + "/" + MRc.Hokan, true );
            } else {
              Util.MsgIkkatu( Footer, IkkatuMode, MessageTranslator.TransMsg( 31591 ) + MRc.Code + "/" + MRc.Hokan, null );
            }
          }
        }
      }
      if( Settings.DoKensZaikMsg & NeedBelowZeroChk && TextExtensions.In( KKubu, "K", "M") ) {
        // The warning for a negative start quantity applies only to K and M, the kubu that change
        // ZAIKK.
        if( UAct_ZaikData.StockStartQuantity < 0 ) {
          if( IkkatuMode ) {
            AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 31592 ) + MRc.Code + "/" + MRc.Hokan, true );
          } else {
            Util.MsgIkkatu( Footer, IkkatuMode, MessageTranslator.TransMsg( 31592 ) + MRc.Code + "/" + MRc.Hokan, null );
          }
        }
      }

      // 払出し履歴の最後出庫日付/最後入庫日付を更新する
      if( TextExtensions.In( KKubu, "B" ) && String.Compare( UAct_ZaikData.Saigo, MRc.FDate ) < 0 ) {
        UAct_ZaikData.Saigo = MRc.FDate;
      }
      // The dates only move forward, so reversing a row never moves them back. N, U and B set the
      // last-out date.
      if( TextExtensions.In( KKubu, "N", "U", "B" ) && String.Compare( UAct_ZaikData.FinalOutDate, MRc.FDate ) < 0 ) {
        UAct_ZaikData.FinalOutDate = MRc.FDate;
      }
      // Every kubu other than U and B sets the last-in date.
      if( TextExtensions.NotIn( KKubu, "U", "B" ) && String.Compare( UAct_ZaikData.FinalInDate, MRc.FDate ) < 0 ) {
        UAct_ZaikData.FinalInDate = MRc.FDate;
      }
      // Counters are changed in memory and reach the database only through these Post calls: the
      // stock record first, then the previous-period record.
      UAct_ZaikData.Post( true, false, true );

      if( qZOldFound ) {
        UAct_ZOldData.Post( true, false, true );
      }

      if( pOldZOldData ) {
        // The separate header-location stock record is posted, and its previous-period record too
        // when the date is in the previous period and a record was loaded.
        pUAct_Zaik.Post( true, false, true );
        if( String.Compare( MRc.FDate, Settings.TogetuStartDate ) < 0 && pActZOld.RecordCount > 0 ) {
          pActZOld.Post( true, false, true );
        }
      }
      AppStartup.Err.Return();

      return ZaikMent_NewR;
    }

  }

}

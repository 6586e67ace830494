/*
 * Runs the follow-up work after an item record held in a DataRowEditor is saved: depending on
 * which fields changed (VENDOR, HOKAN, DKAKU/KAKU, BUMO, the KOUKI fields), it copies or updates
 * rows in related tables. Whether it asks the user or writes a log line instead is decided by
 * AppGlobals.TextReadWrite. MentItem calls AdjustSlipHikiByItem when the user confirms a KOUKI
 * change; that method recomputes PDATE on open slip rows and on their Hiki child rows. The two
 * InsertJikaTbl methods bulk-insert missing JikaTbl rows and return the count. NeedSaihyoujiFlg,
 * VendorChangeFlg and FieldWriter.DKakuKakuList are the state these methods leave for the caller
 * and for MentBumo/MentHokan.
 */
namespace OrderEntry {
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using AlneNix;

    public partial class DepartmentChangeService {

        /// <summary>
        /// Returns HowMent, which may be replaced by the user's answer in the merged-BUMO or KOUKI
        /// branches. If the caller passes a value other than OK or Yes (for example All or Abort),
        /// the merged-BUMO branch uses it directly and shows no prompt. The single-item BUMO branch
        /// keeps its answer in Ret and never changes HowMent.
        /// </summary>
        public AlneNix.DialogButton MentItem( AlneNix.DataRowEditor Db, bool NewRecord, AlneNix.DialogButton HowMent ) {
            // The check runs before any flag is reset or any related table is touched, so whatever
            // it raises stops the whole method before changes are made.
            MentItem_Check( Db, NewRecord );

            // Starts cleared on every call; branches below set it to true after they change
            // related data or abandon a change, so the caller can tell whether a redisplay is
            // needed.
            NeedSaihyoujiFlg = false;

            // Only for an existing record whose VENDOR changed while the ChgVendorToJikaTank
            // network setting is on; new records have no old vendor to copy from.
            if( !NewRecord && Db.Changed( "VENDOR" ) && AppStartup.Network.ChgVendorToJikaTank ) {
                // In interactive mode this always runs; in text read mode it runs only when
                // NoAddMasterInReading is off.
                if( !AppGlobals.TextReadWrite || AppGlobals.TextReadWrite && !AppStartup.Network.NoAddMasterInReading ) {
                    // Copies the JikaTbl rows of the old vendor (taken from OrgVal) to the new
                    // vendor. The not Exists guard stops the copy once any row for this code and
                    // the new vendor exists, so saving again does not duplicate rows.
                    AppStartup.LedgerDb.ExeSQL( "insert into " + AppStartup.JikaTbl + " (CODE,WCODE,VENDOR,DTIME,STIME,DTSUM,DANSUU,ADTIME,SOUTIME,SOUSUUIN,ATIME,NOTE" + AppStartup.LedgerDb.DateUserStr( false ) + ") " +
                                    "select j.CODE,j.WCODE," + AppStartup.LedgerDb.MojiIns( Db.Vendor ) + ",j.DTIME,j.STIME,j.DTSUM,j.DANSUU,j.ADTIME,j.SOUTIME,j.SOUSUUIN,j.ATIME,j.NOTE" + AppStartup.LedgerDb.DateUserVal( false ) + " from " + AppStartup.JikaTbl + " j where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and " +
                                    "VENDOR=" + AppStartup.LedgerDb.MojiIns( formatHelper.ConvS( Db.OrgVal( "VENDOR", null ), false ) ) + " and not Exists(Select CODE from " + AppStartup.JikaTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns( Db.Vendor ) + ")" );
                    // The lock is held across the TankTbl insert because the new TIDs are computed
                    // from MAX(TID) inside that statement; it is released straight after the
                    // insert.
                    AppStartup.ClientDb.CanLockContLastID( AppStartup.TankTbl );
                    // Each copied row's TID is MAX(TID) plus its rank among the old vendor's rows
                    // for this code. For example, with MAX(TID)=500 and source rows with TIDs 10,
                    // 12 and 15, the copies get 501, 502 and 503.
                    AppStartup.LedgerDb.ExeSQL( "insert into " + AppStartup.TankTbl + " (TID,CODE,VCODE,VENDOR,WCODE,MAKERNAME,TDATE,EDATE,TVOL,TEMA,SPRICE,PRICE,TAXRATE,TAXKUBU,SOUKINGAKU,SOUSUUIN,APRICE,HOKAN,NOTE" + AppStartup.LedgerDb.DateUserStr( false ) + ") " +
                                    "select ((select MAX(TID) from " + AppStartup.TankTbl + ")+(select count( * ) from " + AppStartup.TankTbl + " tt where t.TID>=tt.TID and tt.CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and tt.VENDOR=" + AppStartup.LedgerDb.MojiIns( formatHelper.ConvS( Db.OrgVal( "VENDOR", null ), false ) ) + ")) as TEMPTID,t.CODE,t.VCODE," + AppStartup.LedgerDb.MojiIns( Db.Vendor ) + ",t.WCODE,t.MAKERNAME,t.TDATE,t.EDATE,t.TVOL,t.TEMA,t.SPRICE,t.PRICE,t.TAXRATE,t.TAXKUBU,t.SOUKINGAKU,t.SOUSUUIN,t.APRICE,t.HOKAN,t.NOTE" + AppStartup.LedgerDb.DateUserVal( false ) + " from " + AppStartup.TankTbl + " t where t.CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and t.VENDOR=" + AppStartup.LedgerDb.MojiIns( formatHelper.ConvS( Db.OrgVal( "VENDOR", null ), false ) ) + " " +
                                    "and not Exists(Select CODE from " + AppStartup.TankTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns( Db.Vendor ) + ")" );
                    AppStartup.ClientDb.UnLockContLastID( AppStartup.TankTbl );
                }
            }


            // Only a pooled warning; the save goes on. It fires when the record has a nonzero
            // LinkSlip and HeadTbl holds a row for the code with DOSEIBAN 2 or 3.
            if( Db.LinkSlip != 0 && AppStartup.LedgerDb.ExistsSQL( "select * from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and DOSEIBAN IN (2,3)" ) ) {
                AppStartup.Err.Pool( MessageTranslator.TransMsg( 33250 ) ); //品目表は改訂されますが、関連している伝票には影響しません。
            }

            // Ret is reused by several dialogs below and is read only inside the branch that set
            // it.
            AlneNix.DialogButton Ret;
            // iWCode and iId are filled only in the new merged-record branch, with the DKAKU and
            // KAKU values of the other row for the same code.
            int iWCode;
            int iId;
            // HOKAN branch: only for an existing record whose new HOKAN passes isNotNullBumo and
            // differs from its original value.
            if( !NewRecord && AlneNix.TextExtensions.isNotNullBumo( Db.Hokan ) && Db.Changed( "HOKAN" ) ) {
                // Text read mode also needs AddZaik on and NoAddMasterInReading off; interactive
                // mode always goes on.
                if( !AppGlobals.TextReadWrite || AppGlobals.TextReadWrite && AppStartup.Network.AddZaik && !AppStartup.Network.NoAddMasterInReading ) {

                    // Acts only when ZaikTbl has no row yet for this code with the new HOKAN; if
                    // one exists, the else branch below only logs.
                    if( AppStartup.LedgerDb.GetInt( "select Count(CODE) from " + AppStartup.ZaikTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and HOKAN=" + AppStartup.LedgerDb.MojiIns( Db.Hokan ) ) == 0 ) {

                        // Case where ZaikTbl still has rows under the old HOKAN. Text read mode
                        // forces Yes and logs it; interactive mode asks the user.
                        if( AppStartup.LedgerDb.GetInt( "select Count(CODE) from " + AppStartup.ZaikTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and HOKAN=" + AppStartup.LedgerDb.MojiIns( formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ) ) ) > 0 ) {
                            if( AppGlobals.TextReadWrite ) {
                                Ret = AlneNix.DialogButton.Yes;
                                AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 32482 ) + Db.Code, true ); //'合併読み込み:変換ランクにより在庫を追加
                            } else {
                                // The dialog offers Yes, YesToAll and No. No leaves ZaikTbl as it
                                // is, Yes adds one row for the new HOKAN, and YesToAll hands the
                                // old-to-new move to MentHokan.
                                Ret = formatHelper.MsgDlgManual2((
                                                        MessageTranslator.TransMsg( 22995 ) +
                                                        MessageTranslator.TransMsg( 22996 ) + "\r\n" +
                                                        MessageTranslator.TransMsg( 22997 ) + "\r\n" +
                                                        MessageTranslator.TransMsg( 22998 ) + "\r\n" +
                                                        MessageTranslator.TransMsg( 22999 ) + "\r\n" +
                                                        MessageTranslator.TransMsg( 23000 ) + "\r\n  " + MessageTranslator.TransMsg( 33996 ) ), new DialogButton[ 3 ] { DialogButton.Yes, DialogButton.YesToAll, DialogButton.No }, null );
                            }
                            switch( Ret ) {
                                case AlneNix.DialogButton.No: {
                                        break;
                                    }
                                case AlneNix.DialogButton.Yes: {
                                        // Adds one ZaikTbl row for this code under the record's
                                        // BUMO and new HOKAN; the old HOKAN rows stay as they are.
                                        ZaikDataAdd( Db.Code, Db.Bumo, Db.Hokan, "" );
                                        break;
                                    }
                                case AlneNix.DialogButton.YesToAll: {
                                        bool bWkSHokan;

                                        // If MentHokan returns false, the flag is raised and
                                        // Err.Exit ends processing. If it returns true but reports
                                        // through bWkSHokan that nothing was applied, the user
                                        // gets a message naming the code and both HOKAN values.
                                        if( !MentHokan( Db.Code, formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ), Db.Hokan, out bWkSHokan, "XITEM" ) ) {
                                            NeedSaihyoujiFlg = true;
                                            AppStartup.Err.Exit( MessageTranslator.TransMsg( 32483 ) ); //'在庫データの変更処理が中断しました。
                                        } else if( !bWkSHokan ) {
                                            //---反映しなかったら教えてあげたら
                                            formatHelper.MsgS( MessageTranslator.TransMsg(46560) + "\r\n\r\n" +
                                                      MessageTranslator.TransMsg( 1612 ) + Db.Code + "  " +
                                                      MessageTranslator.TransMsg( 23006 ) + Db.Hokan + "  " +
                                                      MessageTranslator.TransMsg( 23007 ) + formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ) ); //'在庫テーブルは変更されませんでした。
                                        }

                                        break;
                                    }
                                // Handles a Cancel result from MsgDlgManual2 by cancelling through
                                // Err.CancelProc.
                                case AlneNix.DialogButton.Cancel: {
                                        AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                                        break;
                                    }
                            }
                        } else {
                            // No ZaikTbl rows exist for the old HOKAN either. A row is added only
                            // when the code's GetDoFukusuu value is in NotMultiHikiSet; otherwise
                            // the else branch logs that nothing was added.
                            if( AlneNix.TextExtensions.In( AppStartup.LedgerDb.GetDoFukusuu( Db.Code ), AppGlobals.NotMultiHikiSet ) ) {
                                // The prompt is skipped and Yes is assumed in text read mode, or
                                // when the old HOKAN equals cDefBumo and the code has no ZaikTbl
                                // rows at all.
                                if( AppGlobals.TextReadWrite || ( formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ) == AppGlobals.cDefBumo && AppStartup.LedgerDb.GetInt( "select Count(CODE) from " + AppStartup.ZaikTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) ) == 0 ) ) {
                                    Ret = AlneNix.DialogButton.Yes;
                                    AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 32482 ) + Db.Code, true ); //'合併読み込み:変換ランクにより在庫を追加
                                } else {
                                    Ret = formatHelper.MsgDlgManual2(
                                                            MessageTranslator.TransMsg( 22995 ) +
                                                            MessageTranslator.TransMsg( 23002 ) + "\r\n" +
                                                            MessageTranslator.TransMsg( 22997 ) + "\r\n" +
                                                            MessageTranslator.TransMsg( 22998 ) + "\r\n" +
                                                            MessageTranslator.TransMsg( 22999 ) + "\r\n" +
                                                            MessageTranslator.TransMsg( 23003 ) + "\r\n  " + MessageTranslator.TransMsg( 33997 ), new DialogButton[ 3 ] { DialogButton.Yes, DialogButton.YesToAll, DialogButton.No }, null );
                                }
                                switch( Ret ) {
                                    case AlneNix.DialogButton.No: {
                                            break;
                                        }
                                    case AlneNix.DialogButton.Yes: {
                                            ZaikDataAdd( Db.Code, Db.Bumo, Db.Hokan, "" );
                                            break;
                                        }
                                    case AlneNix.DialogButton.YesToAll: {
                                            // Unlike the YesToAll above, this adds the new-HOKAN
                                            // row first and then calls MentHokan, because there
                                            // are no old-HOKAN rows to move.
                                            ZaikDataAdd( Db.Code, Db.Bumo, Db.Hokan, "" );
                                            bool bWkSHokan;

                                            if( !MentHokan( Db.Code, formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ), Db.Hokan, out bWkSHokan, "XITEM" ) ) {
                                                NeedSaihyoujiFlg = true;
                                                AppStartup.Err.Exit( MessageTranslator.TransMsg( 32483 ) ); //'在庫データの変更処理が中断しました。
                                            } else if( !bWkSHokan ) {
                                                //---反映しなかったら教えてあげたら
                                                formatHelper.MsgS( MessageTranslator.TransMsg( 46560 ) + "\r\n" +
                                                          MessageTranslator.TransMsg( 1612 ) + Db.Code +
                                                          MessageTranslator.TransMsg( 23006 ) + Db.Hokan +
                                                          MessageTranslator.TransMsg( 23007 ) + formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ) ); //'在庫テーブルは変更されませんでした。
                                            }

                                            break;
                                        }
                                    case AlneNix.DialogButton.Cancel: {
                                            AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                                            break;
                                        }
                                }
                            } else {
                                // Logged with level -1 and nothing is written to ZaikTbl, because
                                // the code's GetDoFukusuu value is outside NotMultiHikiSet.
                                AppStartup.Log.Write( -1, MessageTranslator.TransMsg( 23005 ) + //'合併読み込み:▲合併品番▲が合併品番ではありませんので、
                                               MessageTranslator.TransMsg( 1612 ) + Db.Code +
                                               MessageTranslator.TransMsg( 23006 ) + Db.Hokan +
                                               MessageTranslator.TransMsg( 23007 ) + formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ), true ); //'在庫テーブルは追加しませんでした。
                            }
                        }
                    } else {
                        //'在庫テーブルは追加しません。
                        AppStartup.Log.Write( -1, MessageTranslator.TransMsg( 23008 ) + //'指定の倉庫をもった在庫データがありますので、
                                       MessageTranslator.TransMsg( 1612 ) + Db.Code +
                                       MessageTranslator.TransMsg( 23006 ) + Db.Hokan +
                                       MessageTranslator.TransMsg( 23007 ) + formatHelper.ConvS( Db.OrgVal( "HOKAN", null ), false ), true ); // '在庫テーブルは追加しませんでした。
                    }
                }
            }

            // New record whose code has GetDoFukusuu 2. It looks for another ItemTbl row with the
            // same CODE whose BUMO and DKAKU both differ from this record (null counts as
            // different through NotEqOrNull).
            if( NewRecord && AppStartup.LedgerDb.GetDoFukusuu( Db.Code ) == 2 ) {
                //'合併登録時の「材質」と「略字」が違っていたら警告
                if( AlneNix.TextExtensions.isNotNull( AppStartup.LedgerDb.GetStr( "Select CODE from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and " + AppStartup.LedgerDb.NotEqOrNull( "BUMO", AppStartup.LedgerDb.MojiIns( Db.Bumo ) ) + " and " + AppStartup.LedgerDb.NotEqOrNull( "DKAKU", AppStartup.LedgerDb.KakkoF( Db.DisplayRounding ) ) ) ) ) {
                    // Interactive mode asks for confirmation, and declining cancels through
                    // Err.CancelProc; text read mode only writes a log line.
                    if( !AppGlobals.TextReadWrite ) {
                        if( !formatHelper.MsgDlg( MessageTranslator.TransMsg( 33270 ) + "\r\n" + //'同じ品名品番で、材質の違う品目が未分離状態にありますので、
                                          MessageTranslator.TransMsg( 32485 ) + "\r\n" + //'品目テーブルに自動的に分離します。
                                          MessageTranslator.TransMsg( 14521 ), Ret: null ) ) {
                            AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                        }
                    } else {
                        AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 33270 ) + MessageTranslator.TransMsg( 32485 ) + MessageTranslator.TransMsg( 1612 ) + AppStartup.LedgerDb.MojiIns( Db.Code ) + MessageTranslator.TransMsg( 145 ) + AppStartup.LedgerDb.MojiIns( Db.Bumo ), true );
                    }
                    // The new record takes DKAKU and KAKU from the existing row of the same code,
                    // so all rows of the code end up with the same pair.
                    iWCode = AppStartup.LedgerDb.GetInt( "Select DKAKU from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and " + AppStartup.LedgerDb.NotEqOrNull( "BUMO", AppStartup.LedgerDb.MojiIns( Db.Bumo ) ) );
                    iId = AppStartup.LedgerDb.GetInt( "Select KAKU from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and " + AppStartup.LedgerDb.NotEqOrNull( "BUMO", AppStartup.LedgerDb.MojiIns( Db.Bumo ) ) );
                    Db.DisplayRounding = iWCode;
                    Db.Rounding = iId;
                }
            } else if( Db.Changed( "DKAKU" ) || Db.Changed( "KAKU" ) ) {
                //'合併品番の合併順にかかわらず材質等が変更されDKAKUが決定したら関連品の材質を確定
                if( AppStartup.LedgerDb.GetDoFukusuu( Db.Code ) == 2 && AppStartup.LedgerDb.GetInt( "Select Count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) ) > 0 ) {
                    // The confirmation is shown only when not in text read mode and the counter
                    // name is not cHenkanDoing; otherwise a log line takes its place.
                    if( !AppGlobals.TextReadWrite && AppStartup.Counter.CName != AppGlobals.cHenkanDoing ) {  //'通常読み込み時
                        if( !formatHelper.MsgDlg( MessageTranslator.TransMsg( 33271 ) + "\r\n" +
                                          MessageTranslator.TransMsg( 32487 ) + "\r\n" +
                                          MessageTranslator.TransMsg( 14524 ), Ret: null ) ) {
                            AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                        }
                    } else {   //'合併読み込み時
                        AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 33271 ) + MessageTranslator.TransMsg( 32487 ) + MessageTranslator.TransMsg( 1612 ) + AppStartup.LedgerDb.MojiIns( Db.Code ) + MessageTranslator.TransMsg( 145 ) + AppStartup.LedgerDb.MojiIns( Db.Bumo ), true );
                    }
                    // Interactive mode writes DKAKU/KAKU to every other BUMO row of the code at
                    // once. Text read mode instead records the pair per code in DKakuKakuList, so
                    // repeated changes to one code keep only the last pair.
                    if( !AppGlobals.TextReadWrite ) { //'読み込み時にUpdateするとerr多発になるので、Mentitemの終りでXされる時にまとめてUpdateする。
                        AppStartup.LedgerDb.ExeSQL( "update " + AppStartup.ItemTbl + " set DKAKU=" + AppStartup.LedgerDb.KakkoF( Db.DisplayRounding ) + ",KAKU=" + AppStartup.LedgerDb.KakkoF( Db.Rounding ) + AppStartup.LedgerDb.SetInputDate( false ) + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and BUMO<>" + AppStartup.LedgerDb.MojiIns( Db.Bumo ) );
                    } else {
                        if( FieldWriter.DKakuKakuList.ContainsKey( Db.Code ) ) {
                            // The pair is read, changed and stored back under the same key, so the
                            // list holds the new values whether RoundingPair is a value type or a
                            // reference type.
                            AlneNix.RoundingPair DKakuKaku = FieldWriter.DKakuKakuList[ Db.Code ];
                            DKakuKaku.RoundedValue = Db.DisplayRounding;
                            DKakuKaku.RoundingStep = Db.Rounding;
                            FieldWriter.DKakuKakuList[ Db.Code ] = DKakuKaku;
                        } else {
                            FieldWriter.DKakuKakuList.Add( Db.Code, new AlneNix.RoundingPair( Db.DisplayRounding, Db.Rounding ) );
                        }
                    }
                    // Raised whenever the pair was pushed to other rows or queued, so the caller
                    // redisplays the item.
                    NeedSaihyoujiFlg = true;
                }
            }

            // BUMO branch: only for an existing record in interactive mode. VendorChangeFlg is
            // cleared first so a value left from an earlier call cannot leak into MentBumo.
            if( !NewRecord && Db.Changed( "BUMO" ) && !AppGlobals.TextReadWrite ) {
                VendorChangeFlg = false;
                // GetDoFukusuu 0 path, with choices Yes, Abort and All. Yes and All both call
                // MentBumo with the old and new BUMO; All may also move the vendor.
                if( AppStartup.LedgerDb.GetDoFukusuu( Db.Code ) == 0 ) { //'単品：全親指図明細のbumoを更新
                    Ret = formatHelper.MsgDlgManual2(
                                            MessageTranslator.TransMsg( 39808 ) + "\r\n\r\n" +
                                            MessageTranslator.TransMsg( 20088 ) + "\r\n" +
                                            MessageTranslator.TransMsg( 20089 ) + "\r\n" +
                                            MessageTranslator.TransMsg( 39809 ) + "\r\n" +
                                            MessageTranslator.TransMsg( 39810 ), new DialogButton[ 3 ] { DialogButton.Yes, DialogButton.Abort, DialogButton.All }, null );
                    switch( Ret ) {
                        case AlneNix.DialogButton.Yes: {
                                // If MentBumo returns false, the flag is raised and Err.Exit stops
                                // processing.
                                if( !MentBumo( Db.Code, formatHelper.ConvS( Db.OrgVal( "BUMO", null ), false ), Db.Bumo, AppStartup.ItemTbl ) ) {
                                    NeedSaihyoujiFlg = true;
                                    AppStartup.Err.Exit( MessageTranslator.TransMsg( 32488 ) ); //'製造部Ｎの変更処理が中断されました。
                                }
                                break;
                            }
                        case AlneNix.DialogButton.All: {
                                //新品目作成中のJikaTankが存在する品番に、品目表の仕入先コードが(0)or(1)で修正があった場合はTankTbl/JikaTblの仕入先を更新するように修正
                                VendorChangeFlg = (Ret == DialogButton.All && AppStartup.LedgerDb.GetGku(Db.Bumo).In(0, 1));

                                if( !MentBumo( Db.Code, formatHelper.ConvS( Db.OrgVal( "BUMO", null ), false ), Db.Bumo, AppStartup.ItemTbl ) ) {
                                    NeedSaihyoujiFlg = true;
                                    AppStartup.Err.Exit( MessageTranslator.TransMsg( 32488 ) ); //'製造部Ｎの変更処理が中断されました。
                                }
                                //'製造部と仕入先が同じ場合、仕入先も変更
                                if( Db.OrgVal( "BUMO", null ).Equals( Db.Vendor ) ) {
                                    Db.Vendor = Db.Bumo;
                                }
                                VendorChangeFlg = false;
                                break;
                            }
                        // Cancel and Abort both raise the flag and cancel through Err.CancelProc.
                        case AlneNix.DialogButton.Cancel:
                        case DialogButton.Abort: {
                                NeedSaihyoujiFlg = true;
                                AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) );
                                break;
                            }
                    }
                } else {                    //'合併：全親数量合計の製造部、仕入先を更新
                    // Merged path (GetDoFukusuu not 0). It acts only if HeadTbl ties the code to
                    // the old BUMO, either as MAINBUMO or, in the second branch, through DOFUKUSUU
                    // 1 or 2.
                    if ( !AppGlobals.TextReadWrite && Db.Changed( "BUMO" ) ) { //'HeadTbl読込時は除く
                        // First case: a HeadTbl row for this code has MAINBUMO equal to the old
                        // BUMO.
                        if ( AppStartup.LedgerDb.ExistsSQL( " select CODE from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + //'合併せず有効品番の時何も表示されない
                                          " and MAINBUMO=" + AppStartup.LedgerDb.MojiIns( Db.OrgVal( "BUMO", null ).ToString() ) ) ) {
                            // The dialog appears only when the caller passed OK or Yes. Its answer
                            // replaces HowMent and is returned, so the caller can pass it to later
                            // calls and skip asking again.
                            if ( AlneNix.TextExtensions.In( HowMent, new AlneNix.DialogButton[ 2 ] { DialogButton.OK, DialogButton.Yes } ) ) { //HowMent=3(ＦＯＭのIF文呼出時と区分け)
                                HowMent = formatHelper.MsgDlgManual2(
                                    MessageTranslator.TransMsg( 44039 ) + "\r\n\r\n" +
                                    MessageTranslator.TransMsg( 20088 ) + "\r\n" +
                                    MessageTranslator.TransMsg( 20089 ) + "\r\n" +
                                    MessageTranslator.TransMsg( 39809 ) + "\r\n" +
                                    MessageTranslator.TransMsg( 39810 ), new DialogButton[ 3 ] { DialogButton.Yes, DialogButton.Abort, DialogButton.All }, null );
                            }
                            new AlneNix.HeadRecordTable();
                            if ( TextExtensions.In( HowMent, new DialogButton[ 2 ] { DialogButton.Yes, DialogButton.All } ) ) {
                                // Here the original BUMO comes from GetOrgVal with -1 as the
                                // fallback value, and Yes or All both move the BUMO.
                                MentBumo( Db.Code, Db.GetOrgVal("BUMO",-1).ToString() , Db.Bumo, AppStartup.ItemTbl );
                                // Only All also moves the vendor, and only when it equalled the
                                // old BUMO.
                                if ( HowMent == DialogButton.All ) {
                                    if ( Db.OrgVal( "BUMO", null ).Equals( Db.Vendor ) ) {
                                        Db.Vendor = Db.Bumo;
                                    }
                                }
                            } else if ( HowMent == DialogButton.Abort ) {
                                AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                            }
                        } else if ( AppStartup.LedgerDb.ExistsSQL( " select CODE from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + //'合併せず有効品番の時何も表示されない
                                          " and DOFUKUSUU in (1,2) and NOT EXISTS (select CODE from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and MAINBUMO=" + AppStartup.LedgerDb.MojiIns( Db.OrgVal( "BUMO", null ).ToString() ) + ")" ) ) {
                            // Second case: the code has HeadTbl rows with DOFUKUSUU 1 or 2 but
                            // none with MAINBUMO equal to the old BUMO; the flow is the same as
                            // above, with a different message.
                            if ( AlneNix.TextExtensions.In( HowMent, new AlneNix.DialogButton[ 2 ] { DialogButton.OK, DialogButton.Yes } ) ) { //HowMent=3(ＦＯＭのIF文呼出時と区分け)
                                HowMent = formatHelper.MsgDlgManual2(
                                    MessageTranslator.TransMsg( 42220 ) + "\r\n\r\n" +
                                    MessageTranslator.TransMsg( 20088 ) + "\r\n" +
                                    MessageTranslator.TransMsg( 20089 ) + "\r\n" +
                                    MessageTranslator.TransMsg( 39809 ) + "\r\n" +
                                    MessageTranslator.TransMsg( 39810 ), new DialogButton[ 3 ] { DialogButton.Yes, DialogButton.Abort, DialogButton.All }, null );
                            }
                            new AlneNix.HeadRecordTable();
                            if ( TextExtensions.In( HowMent, new DialogButton[ 2 ] { DialogButton.Yes, DialogButton.All } ) ) {
                                MentBumo( Db.Code, Db.GetOrgVal( "BUMO", -1 ).ToString(), Db.Bumo, AppStartup.ItemTbl );
                                if ( HowMent == DialogButton.All ) {
                                    if ( Db.OrgVal( "BUMO", null ).Equals( Db.Vendor ) ) {
                                        Db.Vendor = Db.Bumo;
                                    }
                                }
                            } else if ( HowMent == DialogButton.Abort ) {
                                AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                            }
                        }
                    }
                }
                // Raised after every BUMO change in interactive mode, whichever branch ran.
                NeedSaihyoujiFlg = true;
            }

            // Reacts to KOUKI changes only for an existing record, in interactive mode, when
            // AdjustPdateByItem is on.
            if( !AppGlobals.TextReadWrite && !NewRecord && AppStartup.Network.AdjustPdateByItem ) {
                if ( Db.Changed("KOUKI") || Db.Changed("KOUKI2") || Db.Changed("TANIKOUKI") ) {
                    // Records whose DOSEIBAN is in bs_SeibanSet return at once with HowMent
                    // unchanged, so their slips are never re-dated here.
                    if ( Db.FieldExist( "DOSEIBAN" ) && Db.DoSeiban.In( AppGlobals.bs_SeibanSet ) ) {
                        return HowMent;
                    }

                    // HowMent takes the answer to this Yes/Abort prompt, and that answer is what
                    // the method returns.
                    HowMent = formatHelper.MsgDlgManual2( MessageTranslator.TransMsg( 39812 ) + "\r\n\r\n" + //'工期が変更されています。
                                                 MessageTranslator.TransMsg( 38249 ) + Db.Code + MessageTranslator.TransMsg( 5433 ) + Db.Bumo,
                                                 new AlneNix.DialogButton[ 2 ] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.Abort }, Ret: null );
                    if( HowMent == AlneNix.DialogButton.Yes ) {
                        // Yes re-dates the open slip and Hiki rows for this code and BUMO.
                        AdjustSlipHikiByItem( Db, NewRecord );
                    } else if( HowMent == AlneNix.DialogButton.Abort ) {
                        AppStartup.Err.CancelProc( MessageTranslator.TransMsg( 32452 ) ); //キャンセルされました。
                    }
                }
            }
            // Reached by every path except the early DOSEIBAN return, and unless Err.Exit or
            // Err.CancelProc ended processing earlier.
            return HowMent;
        }

        /// <summary>
        /// Reads open slips (KVOL&gt;TJITU) for the record's code and BUMO, ordered by PORDER,
        /// PEDA. It recomputes PDATE for batch-0 slips, then for the matching Hiki child rows, and
        /// shows and logs any slip whose date ends up out of order.
        /// </summary>
        public void AdjustSlipHikiByItem( AlneNix.DataRowEditor Db, bool NewRecord ) {
            //'指図ＴＢＬのＷＨＥＲＥ句を作る
            AlneNix.SlipTable S = new AlneNix.SlipTable();
            // S and H are cursor-style tables: GetSQL loads the first row and returns false when
            // there are none, and Next moves on until the rows run out.
            AlneNix.HikiTable H = new AlneNix.HikiTable();

            // sWhere collects an OR of (PORDER, PEDA, WCODE) keys for every open slip; sWhere2
            // holds the last recomputed PDate; sTest2 collects the lines for the final report.
            string sWhere = "";
            string sWhere2 = "";
            string sTest2 = "";

            if( S.GetSQL( " select PORDER,PEDA,KBAN,WCODE,NDATE,PDATE,KVOL,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl +
                          " where CODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + " and BUMO=" + AppStartup.LedgerDb.MojiIns( Db.Bumo ) + " and KVOL>TJITU order by PORDER,PEDA ", false ) ) {
                do {
                    // Every open slip adds its key to the filter, whatever its batch number, so
                    // the Hiki pass below covers children of all of them.
                    sWhere = AppStartup.LedgerDb.BetweenOr( sWhere, "(PORDER= " + AppStartup.LedgerDb.MojiIns( S.POrder ) + " and PEDA= " + S.ProcessBranch + " and WCODE= " + AppStartup.LedgerDb.MojiIns( S.WCode ) + " ) " );
                    // Batch 0 slips get a new PDate: the KOUKI fields and the slip's KeyVolume
                    // give a span, which OiageDate applies to NDate using the BUMO's calendar.
                    // Post then saves the row.
                    if( S.BatchNumber == 0 ) {
                        decimal iKouki = formatHelper.CalcKouki( Db.PeriodCode, Db.Kouki2, Db.TaniKouki, S.KeyVolume );
                        S.PDate = formatHelper.OiageDate( S.NDate, iKouki, AppStartup.LedgerDb.GetCaleNo( Db.Bumo ) );
                        sWhere2 = S.PDate;
                        S.Post( true, false, true );
                    } else if( AlneNix.TextExtensions.isNotNull( sWhere2 ) && sWhere2.CompareTo( S.PDate ) > 0 ) {
                        sTest2 = sTest2 + "\r\n" + MessageTranslator.TransMsg( 39813 ) + S.POrder + MessageTranslator.TransMsg( 38015 ) + S.ProcessBranch;
                        sWhere2 = "";
                    }
                }
                while( S.Next() );

                // If no slip matched, sWhere stays empty and the child query is skipped.
                sWhere = " and " + AppStartup.LedgerDb.SetKakko(sWhere);
            }
            // sWhere already starts with " and " and a bracketed OR list, so it is appended right
            // after the OYACODE condition; an empty sWhere skips the Hiki pass.
            if( AlneNix.TextExtensions.isNotNull( sWhere ) && H.GetSQL( " select HID,NDATE,PDATE,KVOL,INPUTDATE,INPUTUSER from " + AppStartup.HikiTbl +
                          " where OYACODE=" + AppStartup.LedgerDb.MojiIns( Db.Code ) + sWhere + " and KVOL>TJITU", false ) ) {
                do {
                    // Uses the same span formula as the parent slips but with each child row's own
                    // KeyVolume, so children of one slip can get different dates.
                    decimal iKouki = formatHelper.CalcKouki( Db.PeriodCode, Db.Kouki2, Db.TaniKouki, H.KeyVolume );
                    H.PDate = formatHelper.OiageDate( H.NDate, iKouki, AppStartup.LedgerDb.GetCaleNo( Db.Bumo ) );
                    H.Post( true, false, true );
                }
                while( H.Next() );
            }

            // Only when at least one slip was listed: a message box, then a log entry with the
            // full list.
            if( AlneNix.TextExtensions.isNotNull( sTest2 ) ) {
                formatHelper.MsgS( MessageTranslator.TransMsg( 39814 ) + "\r\n" + MessageTranslator.TransMsg( 39815 ) );
                AppStartup.Log.Write( 1, MessageTranslator.TransMsg( 39816 ) + "\r\n" + sTest2, true );
            }
        }

        /// <summary>
        /// Inserts one JikaTbl row with WCODE "NONE" per item CODE and VENDOR that lacks one. The
        /// vendor's SectTbl row must have GKU=1, the item must have a HeadTbl row, and NOKANRI must
        /// not be 9. Returns the inserted count, or 0 when the user declines.
        /// </summary>
        public int InsertJikaTblForStime( bool FromItem, bool MsgSw, string SiboriStr = "" ) {
            int Ret = 0;
            string SibData = "";
            string sSelect = "";

            // SiboriStr is used only when FromItem is true. It is appended right after the fixed
            // conditions, so it must begin with its own connective such as " and ".
            if( FromItem ) {
                SibData = MessageTranslator.TransMsg( 34356 ); //絞込んだ品目に対して
                sSelect = SiboriStr;
            } else {
                SibData = MessageTranslator.TransMsg( 14935 ); //全品目に対して
            }
            // MsgSw is passed to MsgDlgSW and MsgSW; when the user declines, nothing is inserted
            // and 0 is returned.
            if( !formatHelper.MsgDlgSW( MsgSw, MessageTranslator.TransMsg( 37382 ) + "\r\n" + SibData ) ) {  //時間記入基準で自家データを登録しますか？
                return Ret;
            }

            try {
                // MouseD sits in the finally block, so it runs even if the insert throws.
                formatHelper.MouseH();

                // The aliases b, s3 and s4 are joined so that a SiboriStr filter can refer to
                // them; the shown conditions do not use them. The GROUP BY collapses the
                // duplicates that several HeadTbl rows per code would produce.
                Ret += AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql( "Insert into " + AppStartup.JikaTbl + "(CODE,VENDOR,WCODE" + AppStartup.LedgerDb.DateUserStr( false ) + ") " +
                                "select i.CODE,i.VENDOR," + AppStartup.LedgerDb.MojiIns( "NONE" ) + AppStartup.LedgerDb.DateUserVal( false ) + " from " + AppStartup.ItemTbl + " i left join " + AppStartup.SectTbl + " b on i.BUMO=b.BUMO " +
                                "left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO=s4.BUMO" +
                                "," + AppStartup.SectTbl + " v, " + AppStartup.HeadTbl + " h " +
                                " where not Exists(select j.CODE from " + AppStartup.JikaTbl + " j where j.CODE=i.CODE and j.VENDOR=i.VENDOR and j.WCODE=" + AppStartup.LedgerDb.MojiIns( "NONE" ) + ") and " +
                                AppStartup.LedgerDb.NotEqOrNull( "NOKANRI", "9" ) + " and v.BUMO=i.VENDOR and v.GKU=1 and i.CODE=h.CODE " + sSelect +
                                " Group by i.CODE,i.VENDOR", true );

                // A count of 0 means every qualifying pair already had its "NONE" row or nothing
                // matched the filter.
                if( Ret == 0 ) {
                    formatHelper.MsgSW( MsgSw, MessageTranslator.TransMsg( 1552 ) ); //登録できるデータがありません。
                } else {
                    formatHelper.MsgSW( MsgSw, Ret.ToString() + MessageTranslator.TransMsg( 1553 ) ); //件自家データを登録しました。
                }
                return Ret;
            } finally {
                formatHelper.MouseD();
            }
        }

        /// <summary>
        /// Like InsertJikaTblForStime, but it builds rows from KoutTbl and WorkTbl. Each item with
        /// a non-null JCODE gets one row per WCODE that KoutTbl lists for that JCODE, keyed by the
        /// WorkTbl vendor, whose SectTbl row must have GKU=1.
        /// </summary>
        public int InsertJikaTblForStimeKout( bool FromItem, bool MsgSw, string SiboriStr = "" ) {
            int Ret = 0;
            string SibData = "";
            string sSelect = "";

            if( FromItem ) {
                SibData = MessageTranslator.TransMsg( 34356 ); //絞込んだ品目に対して
                sSelect = SiboriStr;
            } else {
                SibData = MessageTranslator.TransMsg( 14935 ); //全品目に対して
            }
            // Returns 0 at once when the confirmation, shown or skipped according to MsgSw, is not
            // accepted.
            if( !formatHelper.MsgDlgSW( MsgSw, MessageTranslator.TransMsg( 37383 ) + "\r\n" + SibData ) ) {
                return Ret;
            }

            try {
                formatHelper.MouseH();
                string sStrOR = "";
                // With CanTourokuJikaNoCode on, an existing JikaTbl row with CODE "ALL" for the
                // same vendor and WCODE also blocks the insert for every item.
                if( AppStartup.Network.CanTourokuJikaNoCode ) {
                    sStrOR = " or j.CODE=" + AppStartup.LedgerDb.MojiIns( "ALL" );
                }
                // The not Exists check compares the WorkTbl vendor and KoutTbl WCODE, not the
                // item's own VENDOR. The GROUP BY removes duplicates from the joins, and SiboriStr
                // again needs its own leading connective.
                Ret += AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql( "Insert into " + AppStartup.JikaTbl + "(CODE,VENDOR,WCODE" + AppStartup.LedgerDb.DateUserStr( false ) + ") " +
                                "select i.CODE,w.VENDOR,k.WCODE" + AppStartup.LedgerDb.DateUserVal( false ) + " from " + AppStartup.ItemTbl + " i left join " + AppStartup.HeadTbl + " h on i.CODE=h.CODE left join " + AppStartup.SectTbl + " b on i.BUMO=b.BUMO " +
                                "left join " + AppStartup.SectTbl + " v on i.VENDOR=v.BUMO left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO=s4.BUMO" +
                                "," + AppStartup.KoutTbl + " k," + AppStartup.WorkTbl + " w, " + AppStartup.SectTbl + " s " +
                                " where not Exists(select j.CODE from " + AppStartup.JikaTbl + " j where (j.CODE=i.CODE " + sStrOR + ") and j.VENDOR=w.VENDOR and j.WCODE=k.WCODE) and " +
                                AppStartup.LedgerDb.IsNotNull( "i.JCODE" ) + " and " + AppStartup.LedgerDb.NotEqOrNull( "NOKANRI", "9" ) + " and (i.JCODE=k.JCODE and k.WCODE=w.WCODE) and w.VENDOR=s.BUMO and s.GKU=1" + sSelect +
                                " Group by i.CODE,w.VENDOR,k.WCODE", true );

                if( Ret == 0 ) {
                    formatHelper.MsgSW( MsgSw, MessageTranslator.TransMsg( 1552 ) ); //登録できるデータがありません。
                } else {
                    // Reports how many rows were inserted; this count is also the return value.
                    formatHelper.MsgSW( MsgSw, Ret.ToString() + MessageTranslator.TransMsg( 1553 ) );
                }
                return Ret;
            } finally {
                formatHelper.MouseD();
            }
        }

    }
}

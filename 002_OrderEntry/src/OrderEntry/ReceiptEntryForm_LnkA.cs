/*
 * Builds the allocation link rows (the LnkA table) that tie a receipt action row to the history,
 * stock and purchase rows its quantities come from. MakeLnkA keeps two running remainders, rdJitu
 * and rdJitu0, which start as rd's UnitPrice and OriginalUnitPrice and shrink as each link row is
 * written. In the modify mode it rebuilds the existing links, in the MinusJitu mode it adds scaled
 * copies of them, and otherwise it walks the open history rows. Local lambdas pass the remainders
 * to an AllocationContext and read them back after each call, so the context and the method always
 * share the same values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;

using AlneNix;

namespace OrderEntry {
public partial class ReceiptEntryForm {

	/// <summary>
	/// Returns without writing anything unless rd.AccountClass is S, V or R. In the modify mode it
	/// exits with an error when rd has no link rows yet.
	/// </summary>
	public void MakeLnkA( RActTable rd, TDMode dMode ) {

		//-----ローカル関数
		// The link helpers are those of AllocationContext; the ones below hand the remainders to it and take them back.
		AllocationContext ctx = new AllocationContext();
		// The context shares the form, the order row, the link table d and the history query Rr
		// with the lambdas below, so its row methods see the same cursors as this method.
		ctx.Form = this;
		ctx.Order = rd;
		Action<string ,int ,int> CheckOtherOrders = ( pSOrder ,pSEda ,pSeiban ) => {

			// The open-reservation check runs only when this SOrder/SEda already has rows in the
			// LnkP table, and only after all link changes in MakeLnkA are done.
			if (SqlHelper.GetInt("select count(*) from "+AppStartup.LnkPTbl+" where SORDER="+SqlHelper.MojiIns(pSOrder)+" and SEda="+pSEda.ToString())>0) {
				ctx.CheckOtherOrders( pSOrder, pSEda, pSeiban );
			}
		};

		// Accounting classes other than S, V and R get no link rows and no open-reservation check.
		if (TextExtensions.NotIn(rd.AccountClass, new string[]{"S","V","R"})) return;

		// iSeiban is used three times: it gates the top-up step in the modify mode, it widens the
		// loop condition of the history search, and it goes to CheckOtherOrders at the end.
		int iSeiban = SqlHelper.GetDoSeiban( rd.Code );
		int doRirekiKo = rd.DoRirekiKo;
		RHikTable Rr = new RHikTable();		// 履歴から取った数量
		LnkATable d = new LnkATable();		//---紐づけデータを作るのに使う
		PActBusiness p = new PActBusiness();		// 発注を見る用
		decimal rdJitu = rd.UnitPrice;					//---残
		decimal rdJitu0 = rd.OriginalUnitPrice;					//---残
		LnkATable dTmp = new LnkATable();
		ctx.LinkTable = d;
		ctx.Query = Rr;
		// The context's remainders must be loaded from the locals before each call and copied back
		// afterwards. Otherwise later deductions in this method would work from stale numbers.
		Action<DataRowEditor ,string ,decimal ,decimal ,int> AllocatePiece = ( pSource ,pFromPs ,pQty ,pAmount ,pReid ) => {
			ctx.RemainingAmount = rdJitu0;
			ctx.RemainingQty = rdJitu;
			ctx.AllocatePiece( pSource ,pFromPs ,pQty ,pAmount ,pReid );
			rdJitu0 = ctx.RemainingAmount;
			rdJitu = ctx.RemainingQty;
		};
		// Uses the same load-call-copy-back sequence as AllocatePiece, for collected history
		// records that could not be linked directly.
		Action<AlneNix.RHikRecord> AddAllocationRow = ( pHik ) => {
			ctx.RemainingAmount = rdJitu0;
			ctx.RemainingQty = rdJitu;
			ctx.AddAllocationRow( pHik );
			rdJitu0 = ctx.RemainingAmount;
			rdJitu = ctx.RemainingQty;
		};
		// Points straight at ctx.InsertLink without syncing the remainders. The wrapper below sets
		// the remainders on the row it passes instead.
		Action<RActTable> InputLnkA = ctx.InsertLink;

		// Builds its row from a clone of rd carrying the current remainders, not from the
		// argument. It inserts only when rd's SOrder/SEda/Bun has no link row yet, so repeated
		// calls add at most one row.
		Action<RActTable> InsertLink = ( Task ) => {

			RActTable task = rd.Clone();
			task.UnitPrice = rdJitu;
			task.OriginalUnitPrice = rdJitu0;
			SetiPorderToLnkA( task, 0 );
			if (SqlHelper.GetInt("select count(*) from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" ))==0) {
				InputLnkA( task );
			}
		};

		//-----

		if (dMode == TDMode.Modi) {	// 変更

			// Ordering by RAID makes the rebuild visit the old links in the order they were
			// created. The remainders are handed out to the earliest ones first.
			if (dTmp.GetSQL( "select * from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" )+" order by RAID" )) {
				// The old links are removed only after they have been read into dTmp, which still
				// holds them for the loop.
				DeleteLnkA( rd );	// まず今迄の紐リンク付けを外す

				// d starts empty and collects every rebuilt row. The d.Post below writes them all
				// at once.
				d.GetNoData();

				do {
					// Inside a do-while, continue still evaluates dTmp.Next(), so a skipped row
					// does not stall the loop.
					if (dTmp.Hokan != rd.Hokan) continue;	// 違う保管は飛ばす

					// sDoContinue becomes true when the history row for this REID now points at a
					// different source order, branch or portion than the stored link. That forces
					// the actual-quantity update further down.
					bool sDoContinue = false;
					if (Rr.GetSQL( "select * from "+AppStartup.RHikTbl+" where "+SqlHelper.MakeSOrderEStr( rd.SOrder ,rd.SlipNumber ,"" )+" and IBUN>0" +" and REID="+dTmp.REID.ToString() )) {
						if (TextExtensions.In(Rr.fromPS, new string[]{"S","SH","P","PH"}))
							sDoContinue = ( Rr.iPOrder != dTmp.iPOrder || Rr.iEda != dTmp.iEda || Rr.iBun != dTmp.iBun );
						else if (TextExtensions.In(Rr.fromPS, new string[]{"SP","PP"})) {
							if (p.GetSQL( "select * from "+AppStartup.PActTbl+" where "+SqlHelper.MakeHIDPOrderECodeStr( Rr.REID ,Rr.SOrder, Rr.SlipNumber ,rd.Code ,"" ) )) {
								sDoContinue = ( dTmp.iPOrder != p.POrder || dTmp.iEda != p.ProcessBranch || dTmp.iBun != p.Portion );
							}
						}
					}
					// Each stored quantity is capped by what remains. Example: dTmp.UnitPrice 5
					// with rdJitu 3 gives itu 3.
					decimal itu           = UiMessages.Small(dTmp.UnitPrice , rdJitu);            // 数 を 順番に見る
					decimal itu0          = 0m;                                    // 数 を 順番に見る
					// In history modes 1 and 2, itu0 uses the stored UnitPrice whenever either the
					// stored row or the remainders show a gap between the two quantities.
					// Otherwise it uses the stored OriginalUnitPrice.
					if (rd.DoRirekiKo == 1 || rd.DoRirekiKo == 2) {
						if ( dTmp.UnitPrice != dTmp.OriginalUnitPrice || rdJitu != rdJitu0 ) {
							itu0          = UiMessages.Small(dTmp.UnitPrice  , rdJitu0);          // 数0
						} else
							itu0          = UiMessages.Small(dTmp.OriginalUnitPrice , rdJitu0);          // 数0
					} else
						itu0          = UiMessages.Small(dTmp.OriginalUnitPrice , rdJitu0);          // 数0
					// Drops a link that would carry nothing. Mode 0 tests the itu0 quantity; modes
					// 1 and 2 test the itu quantity.
					if (rd.DoRirekiKo == 0 && itu0 == 0 || (rd.DoRirekiKo == 1 || rd.DoRirekiKo == 2) && itu == 0) continue;

					d.AddRow();
					SqlHelper.CopyDt2Dt( dTmp, d, null, false, null, true, true );	//---数以外
					d.UnitPrice  = itu;
					d.OriginalUnitPrice = itu0;
					// Each rebuilt row gets a fresh RAID rather than reusing the deleted one.
					d.RAID  = CommonLib.GetMaxID( AppStartup.LnkATbl );

					string fromPS = SqlHelper.GetStr("select FROMPS from "+AppStartup.RHikTbl+" where "+SqlHelper.MakeSOrderEStr( d.SOrder ,d.SlipNumber ,"" )+" and REID="+d.REID.ToString()+" ");
					// Stock movements are rewritten in mode 0, for sources other than S, P, SP and
					// PP, or when the source key changed. Otherwise the existing movement stands.
					if ((rd.DoRirekiKo == 0 || TextExtensions.NotIn(fromPS, new string[]{"S","P","SP","PP"})) || sDoContinue ) {
						UpdateActualQuantity( rd, d.All );
					}

					rdJitu0 -= itu0;
					rdJitu  -= itu;

					// Once rdJitu0 is used up while rd's two quantities differ, the gap itu - itu0
					// is released from the source row's KariUVol. The result is floored at zero.
					if ((rd.DoRirekiKo == 1 || rd.DoRirekiKo == 2) && rd.UnitPrice != rd.OriginalUnitPrice && rdJitu0 <= 0) {
						//---履歴を検索
						if (Rr.GetSQL( "select h.*,r.CODE from "+AppStartup.RHikTbl+" h left join "+AppStartup.ReceTbl+" r on h.SORDER=r.SORDER and h.SEDA=r.SEDA where "+SqlHelper.MakeSOrderEStr( rd.SOrder, rd.SlipNumber ,"h." )+" and h.KVOL>h.TJITU" )) {
							do {
								// Only history rows belonging to the link being rebuilt are
								// adjusted.
								if (Rr.REID != dTmp.REID) continue;

								if (TextExtensions.In(Rr.fromPS, new string[]{"SP","PP"})) {
									PActBusiness Rde = new PActBusiness();
									// When the history quantity no longer matches the stored link,
									// the purchase row is found by order key, code, portion and
									// storage. Otherwise it is found by HID equal to REID.
									if (Rr.KeyVolume != dTmp.UnitPrice) {
										if (Rde.GetSQL( "select * from "+AppStartup.PActTbl+" where "+SqlHelper.MakePOrderECodeBStr( dTmp.iPOrder, dTmp.iEda, Rr.Code, dTmp.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan)+" and FROMHR="+SqlHelper.MojiIns("R") )) {
											Rde.KariUVol = UiMessages.Large( 0 ,Rde.KariUVol - ( itu - itu0 ) );
											Rde.Post();
										}
									} else if (Rde.GetSQL( "select * from "+AppStartup.PActTbl+" where HID="+Rr.REID.ToString()+" and FROMHR="+SqlHelper.MojiIns("R") )) {
										Rde.KariUVol = UiMessages.Large( 0 ,Rde.KariUVol - ( itu - itu0 ) );
										Rde.Post();
									}
								} else if (Rr.fromPS == "S") {
									ActTable2 Sde = new ActTable2();
									if (Sde.GetSQL( "select * from "+AppStartup.SActTbl+" where "+SqlHelper.MakePOrderEKBStr( Rr.iPOrder, Rr.iEda, 0, Rr.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan) )) {
										Sde.KariUVol = UiMessages.Large( 0 ,Sde.KariUVol - ( itu - itu0 ) );
										Sde.Post();
									}
								} else if (Rr.fromPS == "P") {
									PActBusiness Pde = new PActBusiness();
									if ( Pde.GetSQL( "select * from "+AppStartup.PActTbl+" where "+SqlHelper.MakePOrderECodeBStr( Rr.iPOrder , Rr.iEda, Rr.Code, Rr.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan) ) ) {
										Pde.KariUVol = UiMessages.Large( 0 ,Pde.KariUVol - ( itu - itu0 ) );
										Pde.Post();
									}
								}

							} while (Rr.Next());
						}

					}
				} while(dTmp.Next());
				d.Post();

				// Top-up step: runs only while rdJitu0 is left and the code has a seiban number.
				// It extends the rebuilt links with free stock from their own sources.
				if (rdJitu0 > 0 && iSeiban != 0) {
					//---4/3 BC工程で切り捨てた後、その工程の引落品番の発注情報が残っていたなら、BC工程分もそちらの発注情報を残すように

					if (d.GetSQL( "select * from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber, rd.Portion ,"" )+" order by RAID" )) {
						do {
							decimal UVol;
							// Free quantity is JITU0 - TUVOL - KARIUVOL on the S or P action row
							// behind the link.
							if      (d.fromPS == "S") UVol = SqlHelper.GetDcm( "select JITU0 - TUVOL - KARIUVOL from "+AppStartup.SActTbl+" where "+SqlHelper.MakePOrderEKBStr( d.iPOrder, d.iEda, 0, d.iBun ,"" ) );
							else                      UVol = SqlHelper.GetDcm( "select JITU0 - TUVOL - KARIUVOL from "+AppStartup.PActTbl+" where "+SqlHelper.MakePOrderEBStr ( d.iPOrder, d.iEda,       d.iBun ,"" ) );

							if (UVol > 0) {
								string iPorder = d.iPOrder;
								int iEda = d.iEda;
								// A link that points back at this same order is resolved to its
								// real source through the history row with the link's REID.
								if (rd.SOrder == iPorder && rd.SlipNumber == iEda && d.REID > 0) {
									if (Rr.GetSQL( "select * from "+AppStartup.RHikTbl+" where REID="+d.REID.ToString() )) {
										iPorder = Rr.iPOrder;
										iEda    = Rr.iEda;
									}
								}

								// kvol is the open seiban quantity (KVOL - HVOL) on seibans linked
								// both to this sales order and to the source purchase order.
								decimal kvol = SqlHelper.GetDcm( "select sum(KVOL - HVOL) from "+AppStartup.SeibTbl+ " b"
									+" where Exists(select * from "+AppStartup.LnkSTbl+" ls where ls.SEIBAN=b.SEIBAN and ls.BEDA=b.BEDA and ls.SORDER="+SqlHelper.MojiIns(rd.SOrder)+" and ls.SEDA="+rd.SlipNumber.ToString()+")"
									+" and Exists(select * from "+AppStartup.LnkPTbl+" lp where lp.SEIBAN=b.SEIBAN and lp.BEDA=b.BEDA and lp.PORDER="+SqlHelper.MojiIns(iPorder)+" and lp.PEDA="+iEda.ToString()+")"
								);

								// Takes the smallest of remainder, free stock and open seiban
								// quantity. Example: rdJitu0 4, UVol 10 and kvol 2 give itu 2.
								decimal itu = UiMessages.Small(UiMessages.Small( rdJitu0 , UVol ), kvol );

								if (itu > 0) {
									d.OriginalUnitPrice += itu;
									rdJitu0 -= itu;
									//---次に受払いへ
									AlneNix.ActLinkRecord aRc = d.All;
									// The movement record carries only the increment in Jitu0, so
									// UpdateActualQuantity books just the added amount.
									aRc.Jitu0 = itu;
									UpdateActualQuantity( rd, aRc );
									d.Post();
								}
							}
						} while (rdJitu0 > 0 && d.Next());
					}

					// Whatever is still left is taken from the purchase rows of this order (FROMHR
					// R), then from stock reachable through the linked seibans.
					if (rdJitu0 > 0) {
						//---親G品番の発注残を1つ見、その子G品番の発注残を見、発注残がある数を引き落とす
						SeibanTable sEnu = new SeibanTable();
						DataRowEditor pEnu = new DataRowEditor();

						if (pEnu.GetSQL( "select * from "+AppStartup.PActTbl+" where "+SqlHelper.MakePOrderEStr( rd.SOrder, rd.SlipNumber ,"" )+" and FROMHR="+SqlHelper.MojiIns("R")+" and (JITU0 - TUVOL -KARIUVOL)>0 order by HID" )) {
							do {
								decimal uVol = pEnu.OriginalUnitPrice - pEnu.TotalVolume - pEnu.KariUVol;
								decimal itu = UiMessages.Small( rdJitu0 , uVol );
								// The same value goes in as both quantity and amount, capped by
								// the free stock of this purchase row.
								AllocatePiece( pEnu, "P", itu, itu, pEnu.HID );
							} while(rdJitu0 > 0 && pEnu.Next());
						}
						if (sEnu.GetSQL( "select * from "+AppStartup.SeibTbl+" b where KVOL>HVOL and Exists(select * from "+AppStartup.LnkSTbl+" s where s.SEIBAN=b.SEIBAN and s.BEDA=b.BEDA and s.SORDER="+SqlHelper.MojiIns(rd.SOrder)+" and s.SEDA="+rd.SlipNumber.ToString()+")" )) {
							do {
								decimal uVol;
								decimal kVol = sEnu.KeyVolume - sEnu.HVolume;
								decimal itu;
								// Candidate stock rows have any purchase link, KBAN 0, the same
								// storage and some free quantity.
								if (pEnu.GetSQL( "select * from "+AppStartup.SActTbl+" s where Exists(select * from "+AppStartup.LnkPTbl+" lp where lp.PORDER=s.PORDER and lp.PEDA=s.PEDA) and s.KBAN=0 and s.HOKAN="+SqlHelper.MojiIns(rd.Hokan)+" and (s.JITU0 - s.TUVOL - s.KARIUVOL) > 0") ) {
									do {
										uVol = pEnu.OriginalUnitPrice - pEnu.TotalVolume - pEnu.KariUVol;
										itu = UiMessages.Small(UiMessages.Small( rdJitu0 , uVol ),kVol);
										// The quantity argument is the running rdJitu, while the
										// amount is capped by the free stock and by the seiban's
										// open quantity.
										AllocatePiece( pEnu, "S", rdJitu, itu, 0 );
									} while (rdJitu0 > 0 && pEnu.Next());
								}
								// Skips the purchase-row search for this seiban once nothing
								// remains.
								if (rdJitu0 == 0) break;

								if (pEnu.GetSQL( "select * from "+AppStartup.PActTbl+" s where Exists(select * from "+AppStartup.LnkPTbl+" lp where lp.PORDER=s.PORDER and lp.PEDA=s.PEDA) and s.HOKAN="+SqlHelper.MojiIns(rd.Hokan)+" and (s.JITU0 - s.TUVOL - s.KARIUVOL) > 0") ) {
									do {
										uVol = pEnu.OriginalUnitPrice - pEnu.TotalVolume - pEnu.KariUVol;
										itu = UiMessages.Small(UiMessages.Small( rdJitu0 , uVol ),kVol);
										AllocatePiece( pEnu, "P", rdJitu, itu, 0 );
									} while (rdJitu0 > 0 && pEnu.Next());
								}

							} while (rdJitu0 != 0 && sEnu.Next());
						}
					}
				}

				// Adds a final row when quantity is still left or when every link was dropped, so
				// the receipt always ends with at least one link row.
				if (rdJitu0 > 0 || SqlHelper.GetInt("select count(*) from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" ))==0) {
					// 足りなかったら、最後に１件追加する
					RActTable lastRc = new RActTable();
					lastRc.GetNoData();
					lastRc.AddRow();
					SqlHelper.CopyDt2Dt( rd, lastRc, null, false, null, true, true );	//---数以外
					lastRc.UnitPrice  = rdJitu;
					lastRc.OriginalUnitPrice = rdJitu0;
					SetiPorderToLnkA( lastRc, 0 );
					if (SqlHelper.GetInt("select count(*) from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" ))==0) {
						InsertLink( lastRc );
					}
				}

			} else
				AppStartup.Err.Exit( MessageTranslator.TransMsg( 45614 ) );	//このロット品番は受注から追加までに削除されています。\n削除してから最初からやり直すしかありません。
			// This return means the CheckOtherOrders call at the end is reached only by the other
			// two modes.
			return;
		} else if (dMode == TDMode.MinusJitu) {

			RActTable rActRc = new RActTable();
			// The stored receipt row is required, because the scale factors come from its
			// quantities.
			if (!rActRc.GetSQL( "select * from "+AppStartup.RActTbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber, rd.Portion ,""))) {
				AppStartup.Err.Exit( MessageTranslator.TransMsg(44642)+"\r\n"+SqlHelper.MakeCodeSOrderEBMsg( rd.Code ,rd.SOrder, rd.SlipNumber, rd.Portion ) ) ;	//受注情報が無い\nロット品番受注登録で先に受注情報を登録して下さい。
			}
			// Both factors come from UiMessages.Waru0, comparing rd's quantities against the
			// stored receipt row. Each copied link row's quantities are multiplied by them.
			decimal uritJitu  = UiMessages.Waru0( rd.UnitPrice  , rActRc.UnitPrice  );
			decimal uritJitu0 = UiMessages.Waru0( rd.OriginalUnitPrice , rActRc.OriginalUnitPrice );

			// Existing link rows are only read here. New rows go into d0 with a new portion and
			// RAID, and d0.Post writes them together.
			if (d.GetSQL( "select * from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" ))) {
				LnkATable d0 = new LnkATable();
				d0.GetNoData();

				do {
					d0.AddRow();
					SqlHelper.CopyDt2Dt( d, d0, null, false, null, true, true );	//---数以外
					d0.Portion   = SqlHelper.GetMaxBunRAct1( d0.SOrder ,d0.SlipNumber );
					d0.UnitPrice  = d0.UnitPrice  * uritJitu;
					d0.OriginalUnitPrice = d0.OriginalUnitPrice * uritJitu0;
					d0.RAID  = CommonLib.GetMaxID( AppStartup.LnkATbl );

					if (doRirekiKo == 1 || doRirekiKo == 2) {
						// In history modes 1 and 2, a link whose two quantities differ hands that
						// difference back to KariUVol on its source row.
						if (d.UnitPrice != d.OriginalUnitPrice) {
							if (Rr.GetSQL( "select h.*,r.CODE from "+AppStartup.RHikTbl+" h left join "+AppStartup.ReceTbl+" r on h.SORDER=r.SORDER and h.SEDA=r.SEDA where "+SqlHelper.MakeSOrderEStr( rd.SOrder, rd.SlipNumber ,"h." ) )) {
								do {
									if (Rr.REID != d.REID) continue;

									if (TextExtensions.In(Rr.fromPS, new string[]{"SP","PP"})) {
										PActBusiness RPde = new PActBusiness();
										if (RPde.GetSQL( "select * from "+AppStartup.PActTbl+" where HID="+Rr.REID.ToString()+" and FROMHR="+SqlHelper.MojiIns("R") )) {
											// For SP/PP sources the raised KariUVol is passed
											// through UiMessages.Small together with JITU0 -
											// TUVOL. The S and P branches use UiMessages.Large
											// instead.
											RPde.KariUVol = UiMessages.Small( RPde.OriginalUnitPrice - RPde.TotalVolume ,RPde.KariUVol + ( d.UnitPrice - d.OriginalUnitPrice ) );
											RPde.Post();
										}
									} else if (Rr.fromPS == "S") {
										ActTable2 RSde = new ActTable2();
										if (RSde.GetSQL( "select * from "+AppStartup.SActTbl+" where "+SqlHelper.MakePOrderEKBStr( Rr.iPOrder, Rr.iEda, 0, Rr.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan) )) {
											RSde.KariUVol = UiMessages.Large( RSde.OriginalUnitPrice - RSde.TotalVolume ,RSde.KariUVol + ( d.UnitPrice - d.OriginalUnitPrice ) );
											RSde.Post();
										}
									} else if (Rr.fromPS == "P") {
										PActBusiness RPde = new PActBusiness();
										if ( RPde.GetSQL( "select * from "+AppStartup.PActTbl+" where "+SqlHelper.MakePOrderECodeBStr( Rr.iPOrder , Rr.iEda, Rr.Code, Rr.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan) ) ) {
											RPde.KariUVol = UiMessages.Large( RPde.OriginalUnitPrice - RPde.TotalVolume ,RPde.KariUVol + ( d.UnitPrice - d.OriginalUnitPrice ) );
											RPde.Post();
										}
									}

								} while (Rr.Next());
							}
						}
					}

				} while(d.Next());
				d0.Post();
			}

		} else {	//---実績受入でサーチ
			// Only history rows still open (KVOL > TJITU) are considered. Each matched one yields
			// a link row built from the history copy plus the source's key, lot and storage.
			if (Rr.GetSQL( "select h.*,r.CODE from "+AppStartup.RHikTbl+" h left join "+AppStartup.ReceTbl+" r on h.SORDER=r.SORDER and h.SEDA=r.SEDA where "+SqlHelper.MakeSOrderEStr( rd.SOrder, rd.SlipNumber, "h." )+" and h.KVOL>h.TJITU" )) {

				List<AlneNix.RHikRecord> opiRc = new List<AlneNix.RHikRecord>();

				do {
					// d is cleared for every history row, so each Post writes only the row just
					// built.
					d.GetNoData();
					d.AddRow();
					SqlHelper.CopyDt2Dt( Rr, d, null, false, null, true, true );	//---数以外

					AlneNix.ActLinkRecord task = new AlneNix.ActLinkRecord();
					task.SOrder = rd.SOrder;
					task.SEda   = rd.SlipNumber  ;
					task.Bun    = rd.Portion   ;
					task.REID   = Rr.REID;

					if (TextExtensions.In(Rr.fromPS, new string[]{"SP","PP"})) {
						if (p.GetSQL( "select * from "+AppStartup.PActTbl+" where HID="+Rr.REID.ToString()+" and FROMHR="+SqlHelper.MojiIns("R") )) {
							task.IPOrder = p.POrder;
							task.IEda    = p.ProcessBranch  ;
							task.IBun    = p.Portion   ;
							task.FromPS  = "P";
							task.LotName = p.LotName;
							task.Hokan   = p.Hokan;

							// itu is capped by the history row's open quantity, and itu0 by the
							// purchase row's JITU0 - TUVOL.
							decimal itu  = UiMessages.Small( Rr.KeyVolume - Rr.ActualQuantity ,  rdJitu  );      // 数 を 順番に見る
							decimal itu0 = UiMessages.Small( p.OriginalUnitPrice - p.TotalVolume  ,  rdJitu0 );      // 数0
							task.Jitu    = itu ;
							task.Jitu0   = itu0;
							task.RAID    = CommonLib.GetMaxID( AppStartup.LnkATbl );
							d.Put(task);
							d.Post();
							//---5/8 最後の明細で相手側の出庫も埋めた方がいいと思ったが、これより後で相手側の出庫を埋めているのでなくてもいい
							if (p.DoRirekiKo == 0) UpdateActualQuantity( rd, task );

							// While rdJitu0 is still positive, rdJitu is reduced by itu0 rather
							// than itu. Example: both remainders 5 with itu and itu0 both 3 leaves
							// rdJitu0 2, so rdJitu drops by 3 to 2.
							rdJitu0 -= itu0;
							if (rdJitu0 <= 0) {
								rdJitu -= itu;
							} else
								rdJitu -= itu0;

							//---履歴がOffで、日置0のとき、KariUVolを出庫数-日置数に
							if ((p.DoRirekiKo == 1 || p.DoRirekiKo == 2) && rdJitu0 <= 0 && itu > itu0) {
								// KariUVol gives back the gap itu - itu0 but is floored at itu0.
								p.KariUVol = UiMessages.Large( itu0 ,p.KariUVol - ( itu - itu0 ) );
								p.Post();
							}
						} else {
							// With no matching purchase row, the history row's PickVol comes off
							// both remainders.
							rdJitu  -= Rr.PickVol;
							rdJitu0 -= Rr.PickVol;
						}
					} else if (TextExtensions.In(Rr.fromPS, new string[]{"SH","PH"})) {
						// Transfer rows are considered only once rdJitu0 is used up. They are kept
						// for later and reduce rdJitu alone.
						if (rdJitu0 == 0) {
							//---倉庫間移動の数はない
							opiRc.Add( Rr.All );    // すべてをコピると、あとでエラーメッセージがおかしくなるので
							decimal itu  = UiMessages.Small( Rr.KeyVolume - Rr.ActualQuantity ,  rdJitu );      // 数 を 順番に見る
							rdJitu -= itu;
						}
					} else if (Rr.fromPS == "S") {
						ActTable2 acRec = new ActTable2();
						if (acRec.GetSQL( "select * from "+AppStartup.SActTbl+" where "+SqlHelper.MakePOrderEKBStr( Rr.iPOrder, Rr.iEda, 0, Rr.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan) )) {
							task.IPOrder = acRec.POrder;
							task.IEda    = acRec.ProcessBranch  ;
							task.IBun    = acRec.Portion   ;
							task.FromPS  = "S";
							task.LotName = acRec.LotName;
							task.Hokan   = acRec.Hokan;

							decimal itu  = UiMessages.Small( Rr.KeyVolume - Rr.ActualQuantity ,  rdJitu  );      // 数 を 順番に見る
							decimal itu0 = UiMessages.Small( Rr.KeyVolume - Rr.ActualQuantity ,  rdJitu0 );      // 数0
							task.Jitu    = itu ;
							task.Jitu0   = itu0;
							task.RAID    = CommonLib.GetMaxID( AppStartup.LnkATbl );
							d.Put(task);
							d.Post();

							rdJitu  -= itu ;
							rdJitu0 -= itu0;
							// Same release as above: the unused gap leaves KariUVol, floored at
							// itu0.
							if ((acRec.DoRirekiKo == 1 || acRec.DoRirekiKo == 2) && rdJitu0 <= 0 && itu > itu0) {
								acRec.KariUVol = UiMessages.Large( itu0 ,acRec.KariUVol - (itu - itu0) );
								acRec.Post();
							}
						}	//---検索出来なかったら、解除するだけ

					} else if (Rr.fromPS == "P") {
						PActBusiness acRec = new PActBusiness();
						if ( acRec.GetSQL( "select * from "+AppStartup.PActTbl+" where "+SqlHelper.MakePOrderECodeBStr( Rr.iPOrder , Rr.iEda, Rr.Code, Rr.iBun ,"" )+" and HOKAN="+SqlHelper.MojiIns(rd.Hokan) ) ) {

							task.IPOrder = acRec.POrder;
							task.IEda    = acRec.ProcessBranch  ;
							task.IBun    = acRec.Portion   ;
							task.FromPS  = "P";
							task.LotName = acRec.LotName;
							task.Hokan   = acRec.Hokan;

							decimal itu  = UiMessages.Small( Rr.KeyVolume - Rr.ActualQuantity ,  rdJitu  );      // 数 を 順番に見る
							decimal itu0 = UiMessages.Small( Rr.KeyVolume - Rr.ActualQuantity ,  rdJitu0 );      // 数0
							task.Jitu    = itu ;
							task.Jitu0   = itu0;
							task.RAID    = CommonLib.GetMaxID( AppStartup.LnkATbl );
							d.Put(task);
							d.Post();

							rdJitu  -= itu ;
							rdJitu0 -= itu0;
							if ((acRec.DoRirekiKo == 1 || acRec.DoRirekiKo == 2) && rdJitu0 <= 0 && itu > itu0) {
								acRec.KariUVol = UiMessages.Large( itu0 ,acRec.KariUVol - ( itu - itu0 ) );
								acRec.Post();
							}
						}	//---検索出来なかったら、解除するだけ

					} else if (TextExtensions.isNull(Rr.fromPS)) {
						// History rows with no source kind are kept so they can still get a link
						// row below.
						opiRc.Add(Rr.All);		// すべてをコピると、あとでエラーメッセージがおかしくなるので
					}

					// Leaves the loop at the last row before the condition is tested. The
					// condition continues on rdJitu0 in mode 0, and on rdJitu in modes 1 and 2 or
					// for seibans in fbs_SeibanSet.
					if (!Rr.Next()) break;
				} while ( doRirekiKo == 0 && rdJitu0 > 0
					|| ( doRirekiKo == 1 || doRirekiKo == 2 || TextExtensions.In(iSeiban, AppGlobals.fbs_SeibanSet) ) && rdJitu > 0 );

				//---以下は入出庫も予定もない｡ QAOHを入れ､あとは無視
				if (  (rdJitu0 > 0)			// 00で002 出庫の×0なので ※MakeLnkA時に個数登録が必要★
					|| ( TextExtensions.isNull(Rr.fromPS) && (doRirekiKo == 1 || doRirekiKo == 2) )
					|| ( TextExtensions.In(iSeiban, AppGlobals.fbs_SeibanSet) && rdJitu0 == 0 ) ) {

					 if (opiRc.Count>0) {	// 倉間で紐づけは出来ないよ！しかし、受払いが無ければ、出して置いた方がいい
						foreach (var opRc in opiRc) {

							// Mode 2 adds every collected row directly. Other modes first look for
							// an existing link on the same REID.
							if (SystemSettings.AllTourokMode == 2) {	//---全部一度に登録
								AddAllocationRow(opRc);
							} else {
								RActTable task = new RActTable();
								task.GetNoData();
								task.AddRow();
								SqlHelper.CopyDt2Dt( rd, task, null, false, null, true, true );	//---数以外
								task.UnitPrice = UiMessages.Small(rdJitu , opRc.KVol - opRc.TJitu );
								task.OriginalUnitPrice = rdJitu0;
								SetiPorderToLnkA( task ,opRc.REID );

								if (!task.GetSQL(
										  "select * from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" )
										+" and REID="+opRc.REID.ToString()
								)) {
									// Without an existing link for this REID, a new row is added
									// through the context. Otherwise the task's quantities are
									// taken off the remainders instead.
									AddAllocationRow( opRc );
								} else {
									rdJitu  -= task.UnitPrice;
									rdJitu0 -= task.OriginalUnitPrice;
								}
							}
						}

					}
				}

			} else {
				// With no open history rows, a single link is made from rd itself.
				if (SystemSettings.AllTourokMode == 2) {	//---全部一度に登録
					InsertLink( rd );
				} else {
					SetiPorderToLnkA( rd, 0 );
					if (SqlHelper.GetInt("select count(*) from "+AppStartup.LnkATbl+" where "+SqlHelper.MakeSOrderEBStr( rd.SOrder ,rd.SlipNumber ,rd.Portion ,"" ))==0) {
						InsertLink( rd );
					}
				}

			}
		}
		// Runs for the MinusJitu and history-search modes after all their rows are posted.
		CheckOtherOrders( rd.SOrder ,rd.SlipNumber ,iSeiban );
	}
}	// ReceiptEntryForm
}	// OrderEntry

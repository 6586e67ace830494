/*
 * Deletes one recorded work activity against a production slip, or backs out its old values during
 * a modification, and unwinds every quantity that activity had pushed into other tables. DelAct
 * runs the whole sequence in this order: date and class checks, slip quantity rollback, stock and
 * unit-cost maintenance, allocation cancellation, cost-record upkeep, settling any red-black
 * counter-entry through MentAkaMotoTUVol_OnDelAct, deleting the row, and an optional total check
 * through TJituCheck. The class fields NewRc (the replacement values in modify mode), OrgRc,
 * MotoRc, AkaMotoRc and JikaMentRc carry state between these steps. ReadToDataTable_MaeShori
 * separately turns one delimited input line into a DataRow prefilled from the matching slip.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class ActivityValidator
    {
        /// <summary>
        /// Acts only on a row at KBan 0 with a negative Jitu0 whose DoRirekiKo is 1 or whose
        /// DoSeiban is in fbs_SeibanSet. It finds the single positive source row with the same
        /// order, branch, KBan and class and lowers that row's TUVOL by the deleted amount. DelAct
        /// calls it before removing the row.
        /// </summary>
        public void MentAkaMotoTUVol_OnDelAct(TSActRc Orc, TDMode DMode)
        {
            // A negative Jitu0 is what marks the row as the counter entry here; positive rows and
            // rows with a nonzero KBan return without any change.
            if( Orc.Jitu0<0 && Orc.KBan==0 ) {
                if( Orc.DoRirekiKo==1 || TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet) ) {
                    ActTable2 AkaRc = new ActTable2();
                    // The source must match order, branch, KBan and AKUBU and have both JITU0 and
                    // TUVOL above zero, so a source whose TUVOL is already zero is never picked.
                    if( AkaRc.GetSQL("Select * from "+AppStartup.SActTbl
                              +" where "+Database.MakePOrderEKStr(Orc.POrder,Orc.PEda,Orc.KBan,"")
                              +" and AKUBU="+Database.QuoteValue(Orc.AKubu)+" and JITU0>0 and TUVOL>0",false,null) ) {
                        // More than one candidate makes the match ambiguous, so it is reported
                        // through Err.Exit instead of one being chosen.
                        if( 1<AkaRc.RecordCount ) {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(41115)/*指示番号、枝番、BANの、同じ赤黒データが２行以上あり、終了します  m41115*/  );
                        }
                        else {
                            // AkaMotoRc keeps the matched source row for use outside this method
                            // as well.
                            AkaMotoRc = AkaRc.All;
                            // Zan is the source Jitu0 left after its KariUVol, its TUVol and this
                            // row's negative Jitu0 are taken off. Example: source Jitu0 10,
                            // KariUVol 0, TUVol 6, Orc.Jitu0 -6 gives Zan = 10 - (0 + 6 - 6) = 10.
                            decimal Zan = AkaMotoRc.Jitu0 - (AkaMotoRc.KariUVol + AkaMotoRc.TUVol + Orc.Jitu0);
                            // In modify mode the replacement NewRc.Jitu0 is added to Zan, and a
                            // total below -Gosa is refused. Continuing the example, NewRc.Jitu0
                            // -12 gives -2, which fails for any Gosa under 2.
                            if( DMode==TDMode.Modi && -Options.Gosa>Zan+NewRc.Jitu0 )
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(37392)/*赤黒データのTUVOLがマイナスになる変更はできません  m37392*/
                                            +"\r\n"+MessageTranslator.TransMsg(37393)/*数量が、 参照用： -  m37393*/
                                         +"-"+Helper.ConvD(Zan) );
                            // Adds the negative Orc.Jitu0 to TUVOL, so in the example TUVOL drops
                            // from 6 to 0. The row is addressed by the source's own key including
                            // its Bun, not by the counter row's key.
                            Database.ExeSQL("Update "+AppStartup.SActTbl
                                                +" set TUVOL=TUVOL+"+Database.ParenthesizeNumber(Orc.Jitu0) + Database.SetInputDate(false)
                                                +" where "+Database.MakePOrderEKBStr(AkaMotoRc.POrder,AkaMotoRc.PEda,AkaMotoRc.KBan,AkaMotoRc.Bun,"") );
                        }
                    }
                    else {
                        // A missing source is passed over only for AKUBU "Q"; every other class is
                        // reported.
                        if( TextExtensions.NotIn(Orc.AKubu, new string[]{"Q"}) ) 
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(41116)/*指示番号、枝番、BANの、赤黒データがありませんでしたが、終了しませんでした  m41116*/ );
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when every stage completes, and each early return yields false. Orc is
        /// the stored row being removed, Dst the editor for that row, and PData the slip table. In
        /// modify mode (TDMode.Modi) the same path runs, and several checks add the NewRc
        /// quantities back in to judge the net result.
        /// </summary>
        public bool DelAct(SlipTable PData, TSActRc Orc, DataRowEditor Dst, TDMode DMode)
        {
            // Result stays false until all checks and updates near the end have passed.
            bool Result=false;
            // Working copy of the cost record; it is either refilled from JikaData or cleared
            // before use further down.
            LaborCostRecord wJikaMentRc = new LaborCostRecord();
            
            // 前月チェック
            if( String.Compare(Orc.FDate, Options.ZengetuStartDate)<0 ) 
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780)/*日付：  m8780*/ + Orc.FDate);
            
            // These date checks compare FDate as plain strings, so they rely on all dates sharing
            // one fixed, sortable format. The ZengetuStartDate cutoff is always checked; the
            // current-month start and end are checked only when their options are on.
            if( Options.NoInputLastMonthJitu && String.Compare(Orc.FDate, Options.TogetuStartDate)<0 ) 
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780)/*日付：  m8780*/ + Orc.FDate);
            
            if( Options.NoInputNextMonthJitu && String.Compare(Orc.FDate, Options.TogetuEndDate)>0 ) 
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelNextMonth + "\r\n" + MessageTranslator.TransMsg(8780)/*日付：  m8780*/ + Orc.FDate);

            // Orc.AKubu is overwritten with the value combined from AKubu and AKubu2, so every
            // later class test and every method receiving Orc sees the combined value.
            Orc.AKubu = Helper.GetAKubu(Orc.AKubu, Orc.AKubu2);
            // Only the first character of the class is tested against the allowed set.
            if( !TextExtensions.In(Helper.Character(Orc.AKubu),ssCanInputAKubu) ) {//（'A'で当該工程がない場合を考慮）
                AppStartup.Err.Pool( MessageTranslator.TransMsg(30453)/*採用処理不可能な実績区分の作業実績を削除しようとしています  m30453*/
                            +"\r\n"+MessageTranslator.TransMsg(30454)/*区分=  m30454*/+TextExtensions.CommaText(ssCanInputAKubu));
            }

            // --原価計算-- Start
            if( Orc.AKubu!="I" && Orc.AKubu!="M" ) // A管対応の為
            if( 0 < Database.GetDcm("Select Sum(JITU) from "+AppStartup.SActTbl+" where PORDER="+Database.QuoteValue(Orc.POrder)+" and PEDA="+Orc.PEda.ToString()
                             +" and (AKUBU="+Database.QuoteValue("I")+" or(AKUBU="+Database.QuoteValue("A")+" and AKUBU2="+Database.QuoteValue("I")+"))" ) ) {
                AppStartup.Err.Pool( MessageTranslator.TransMsg(25403)/*この作業実績の指示書の指示数量として加算された作業内訳があるため削除できません  m25403*/
                            +"\r\n"+MessageTranslator.TransMsg(25404)/*より先に、指示書の指示数量として加算された作業内訳を作業実績から削除してください  m25404*/);
            }
            // --原価計算-- End

            bool wFindPOrderEdaKBanA = PData.FindPOrderEdaKBanA(Orc.POrder, Orc.PEda, Orc.KBan);

            // KeyVolume is captured before the slip is changed, so DeleteHikiotosi later receives
            // the quantity as it stood before this deletion.
            decimal dumTJitu = PData.KeyVolume;
            // All slip edits below go through PData after this lookup, and they are written by the
            // single Post at the end of this branch.
            if( wFindPOrderEdaKBanA ) { // 実績があり、未納入数量を超えていなければ削除する   
                // Furyou and ProductionClass, read further down, come from this item lookup by
                // Code and Bumo.
                Actions.UAct_ItemData.FindCodeBumoH(Orc.Code, Orc.Bumo, true);

				if( TextExtensions.In(Helper.Character(Orc.AKubu),AppGlobals.SeikiHaneiSet) ) {
				    // TUVol here is the sum of JITU0 over every row of the order and branch,
				    // whatever its KBan, class or Bun; it is the processed total that the deletion
				    // must not undercut.
				    decimal TUVol = Database.GetDcm( " select sum(JITU0) from "+AppStartup.SActTbl+" where "+Database.MakePOrderEStr(Orc.POrder,Orc.PEda,"") );

                    // 削除前に、TJITUを修正する
					PData.ActualQuantity = PData.ActualQuantity - Orc.Jitu;

					// Delete mode checks the reduced slip quantity. Below -Gosa is pooled, above
					// KeyVolume goes to Err.Exit, and a deletion larger than the processed total
					// is pooled. Example: ActualQuantity 100 minus Orc.Jitu 30 leaves 70, which
					// passes when KeyVolume is at least 70.
					if( DMode==TDMode.Del ) {
                        if (PData.ActualQuantity < -Options.Gosa) { // 【TJITU】が０より小さい
							// The message shows the quantity before the subtraction by adding
							// Orc.Jitu back.
							AppStartup.Err.Pool(MessageTranslator.TransMsg(36162)/*作業実績入力差し引きにより指示数量がマイナスになったので取消ません  m36162*/
								+"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(29915)/*、Kban=  m29915*/+Orc.KBan.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() 
								+"\r\n"+MessageTranslator.TransMsg(36163)/*削除する作業実績の指示数量=  m36163*/+Helper.ConvS(Orc.Jitu,false)+" "+MessageTranslator.TransMsg(11270)/*指示数量=  m11270*/+Helper.ConvS(PData.ActualQuantity+Orc.Jitu,false) );
						}

                        // 【TJITU】が'KVOL'より大きい
                        if( PData.ActualQuantity > PData.KeyVolume) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(36309)/*作業実績入力差し引きにより指示数量が納入数量より多くなるので取消ません  m36309*/
								+"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(29915)/*、Kban=  m29915*/+Orc.KBan.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() 
								+"\r\n"+MessageTranslator.TransMsg(36310)/*削除する作業実績の指示数量=  m36310*/+Helper.ConvS(PData.ActualQuantity,false)+" "+MessageTranslator.TransMsg(12363)/*納入数量=  m12363*/+Helper.ConvS(PData.KeyVolume,false) );
                        }

						// 加工済み数量との比較チェック
						if( TUVol-Orc.Jitu0<0 ) {
							AppStartup.Err.Pool(MessageTranslator.TransMsg(36373)/*以降の工程で作業実績が入力済みのため、取消できません  m36373*/
								+"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(29915)/*、Kban=  m29915*/+Orc.KBan.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() 
								+"\r\n"+MessageTranslator.TransMsg(36372)/*加工済み=  m36372*/+Helper.ConvS(TUVol,false)+" "+MessageTranslator.TransMsg(30494)/*修正後の数量=  m30494*/+Helper.ConvS(Orc.Jitu0,false) );
						}
					} else {
						// In modify mode the replacement quantity is added back, so the slip ends
						// with the net change. An old 30 and a new 25 turn 100 into 95.
						if( DMode==TDMode.Modi )
							PData.ActualQuantity = PData.ActualQuantity + NewRc.Jitu;
						// The processed total is judged after the old quantity is swapped for the
						// new one. TUVol 20, old 15 and new 3 give 8 and pass; a new -10 gives -5
						// and is pooled.
						if( TUVol-Orc.Jitu0+NewRc.Jitu0<0 ) { // 修正したばあい、加工済み数量より小さい数量となる場合
							AppStartup.Err.Pool(MessageTranslator.TransMsg(36371)/*以降の工程で作業実績が入力済みのため、修正できません  m36371*/
								+"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() 
								+"\r\n"+MessageTranslator.TransMsg(36372)/*加工済み=  m36372*/+Helper.ConvS(TUVol,false) );
						} else if( DMode==TDMode.Modi && NewRc.Jitu0<0 && 0<=Orc.Jitu0 ) { // 赤黒になるばあいのチェック
							// A change from a non-negative to a negative quantity is refused when
							// the new row's DoRirekiKo is 1 or its DoSeiban is in fbs_SeibanSet.
							if( NewRc.DoRirekiKo==1 || TextExtensions.In(NewRc.DoSeiban, AppGlobals.fbs_SeibanSet) ) { // 更新履歴工程あるいは、SEIBANまたはSEIBANSKBNがカンマ区切りで指定されている場合はエラー
							    AppStartup.Err.Exit(MessageTranslator.TransMsg(46956) /*本尺記号に括り付き指示がありません。赤黒になる修正はできません  m46956*/);
							}
						}
					}

                    // Class N adds Jitu minus HVol back to KeyVolumeOriginal and passes the HVol
                    // adjustment to MentSeibHVolOnAKubuN. All other classes go through the
                    // FuryouNasiVol path below.
                    if (Orc.AKubu=="N") { // 【作業区分】が'N'
						PData.KeyVolumeOriginal = PData.KeyVolumeOriginal + (Orc.Jitu - Orc.HVol);
                        MentSeibHVolOnAKubuN(PData, Orc, Orc.HVol, true);
                    } else {
                        // FuryouNasiVol is derived from Jitu and the item's Furyou value. The
                        // corrections below run only when it differs from Jitu0, and they use the
                        // difference Jitu0 - FuryouNasiVol.
                        decimal FuryouNasiVol = Helper.FuryouNasiVol(Orc.Jitu, Actions.UAct_ItemData.Furyou);
                        if (Orc.Jitu0 != FuryouNasiVol) {
                            if( Orc.KBan==0 ) {
                                if( Orc.Jitu >= 0) {
                                    // For ProductionClass 1 the difference comes off both the
                                    // slip's HVolume and the KVOL of the HikiTbl row for this code
                                    // and order with PICKVOL 0. Example: Jitu0 12 and
                                    // FuryouNasiVol 10 lower both by 2.
                                    if( Actions.UAct_ItemData.ProductionClass==1 ) {
                                        PData.HVolume = PData.HVolume - (Orc.Jitu0 - FuryouNasiVol);
                                        HikiTable HikiRc = new HikiTable();
                                        if( HikiRc.GetSQL("Select HID,PORDER,PEDA,CODE,KVOL,TJITU,PICKVOL,FROMPS,IPORDER,IEDA,INPUTDATE,INPUTUSER from "+AppStartup.HikiTbl
                                                           +" where CODE="+Database.QuoteValue(Orc.Code)
                                                           +" and IPORDER="+Database.QuoteValue(Orc.POrder)
                                                           +" and IEDA="+Helper.ConvS(Orc.PEda,false)
                                                           +" and PICKVOL=0",false,null) ) {
                                            HikiRc.KeyVolume = HikiRc.KeyVolume - (Orc.Jitu0 - FuryouNasiVol);
                                            // The allocation row is posted only when the query
                                            // returned a row; otherwise HikiTbl is left untouched.
                                            HikiRc.Post(true, false, true);
                                        }
                                    } else if( TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet) ) {
                                        // Items in fbs_SeibanSet split on direction. A shortfall
                                        // (Jitu0 below FuryouNasiVol) goes through
                                        // LnkPSeibanSaiHikiate and HikiSeibanSaiHikiate, and an
                                        // excess goes through ReleaseLinkedPlanSerial and
                                        // HikiSeibanKaijyo.
                                        if( Orc.Jitu0 < FuryouNasiVol ) {
                                            // Ago is the shortfall, and amounts within Gosa are
                                            // ignored. Example: FuryouNasiVol 10 and Jitu0 7 give
                                            // Ago 3.
                                            decimal Ago = FuryouNasiVol - Orc.Jitu0;
                                            if( Options.Gosa < Ago ) {

                                                // この実績で入力された連携製番品の数量を引く
                                                decimal SaikeisanDiff;
                                                // Each helper returns through its out parameter the
                                                // amount HVolume must change by, and the two amounts
                                                // are applied one after the other.
                                                LnkPSeibanSaiHikiate(Ago, PData, Orc, out SaikeisanDiff);
                                                PData.HVolume = PData.HVolume + SaikeisanDiff;

                                                // この実績で入力された引き当て済み品の数量を引く
                                                decimal HSaikeisanDiff;
                                                HikiSeibanSaiHikiate(Ago, PData, Orc, out HSaikeisanDiff);
                                                PData.HVolume = PData.HVolume + HSaikeisanDiff;
                                            }
                                        } else if( Orc.Jitu0 > FuryouNasiVol ) {

                                            // Hin is how far HVolume exceeds KeyVolumeOriginal
                                            // once the excess is removed. Example: HVolume 20,
                                            // KeyVolumeOriginal 15 and an excess of 2 give Hin =
                                            // 20 - 13 = 7, and HVolume falls to 13.
                                            decimal Hin = PData.HVolume - (PData.KeyVolumeOriginal-(Orc.Jitu0-FuryouNasiVol));

                                            if( Options.Gosa < Hin ) {

                                                // この実績で入力された連携製番品の数量を引く

                                                PData.HVolume = PData.HVolume - Hin ;// '[入庫予定]から過不足数量分を引いているので、'納品引当数'からも過不足数量分を引く

                                                // Both helpers receive the same Hin that was just
                                                // taken off HVolume.
                                                ReleaseLinkedPlanSerial(Hin, PData, Orc);
                                                HikiSeibanKaijyo(Hin, PData, Orc);
                                            }
                                        }
                                    }
                                }
                            }
                            // Applies to every class except N whenever the two quantities differ,
                            // whatever the KBan or the sign of Jitu. In the ProductionClass
                            // example KeyVolumeOriginal drops by 2.
                            PData.KeyVolumeOriginal = PData.KeyVolumeOriginal - (Orc.Jitu0 - FuryouNasiVol);
                        }
                    }
                }



                // The purchased quantity ActualQuantityM is reduced by the Jitu of the class field
                // OrgRc.
                if( Helper.Character(Orc.AKubu)=="M" ) {
                    PData.ActualQuantityM = PData.ActualQuantityM - OrgRc.Jitu;
                    if( DMode==TDMode.Del ) {
                        // In delete mode the slip quantity may not exceed the remaining purchased
                        // quantity, and the purchased quantity may not fall below -Gosa.
                        if( PData.ActualQuantity>PData.ActualQuantityM ) {
                            // 購入品変更で必要数量よりも多いとエラー
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36960)/*購入品変更で作業実績入力差し引きを行い、該当する品目指示書の作業内訳より指示数量が多くなるので取消ません  m36960*/
                                        +"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(29915)/*、Kban=  m29915*/+Orc.KBan.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() 
                                        +"\r\n"+MessageTranslator.TransMsg(36165)/*購入数量=  m36165*/+Helper.ConvS(PData.ActualQuantityM+Orc.Jitu,false)+" "+MessageTranslator.TransMsg(11270)/*指示数量=  m11270*/+Helper.ConvS(PData.ActualQuantity,false) );
                        }

                        if( PData.ActualQuantityM<-Options.Gosa ) {
                            // 削除する数量よりも、購入数量のほうが少ないとエラー
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36164)/*購入品変更でマイナスの作業実績入力差し引きを行い、購入数量がマイナスになるので取消ません  m36164*/
                                        +"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(29915)/*、Kban=  m29915*/+Orc.KBan.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() 
                                        +"\r\n"+MessageTranslator.TransMsg(36163)/*削除する作業実績の指示数量=  m36163*/+Helper.ConvS(Orc.Jitu,false)+" "+MessageTranslator.TransMsg(36165)/*購入数量=  m36165*/+Helper.ConvS(PData.ActualQuantityM+Orc.Jitu,false) );
                        }
                    }
                }

                // 指示書ロットのTJITUが０になったら【IDATE】を空白にする
                if( PData.ActualQuantity == 0 ) PData.IDate="" ; else PData.IDate=AppGlobals.Today19S;

                // IDate is cleared when the slip quantity reaches exactly zero and is otherwise
                // set to today. KariVol is reset to 0 before the slip row is written.
                PData.KariVol = 0; //仮入力KariVolを戻す。
                // One post writes every slip change made above.
                PData.Post(true, false,false);
			} else {
				// No table has been written yet when the slip row is missing, so the method stops
				// here with false.
				AppStartup.Err.Exit( SlipNotFoundMsg
					+"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(29915)/*、Kban=  m29915*/+Orc.KBan.ToString()
					+MessageTranslator.TransMsg(118)/*部品コード:  m118*/+Orc.Code ) ;
				return Result;
			}


			// 在庫番時
            Actions.RirekiOyaMode = Orc.DoRirekiOya;//【更新履歴工程オート登録判定用(親へ)】
			// A stock row for Code and Hokan must exist. Without one a message is shown and false
			// is returned, but by then the slip has already been posted.
			if( Actions.UAct_ZaikData.FindZaik(Orc.Code,Orc.Hokan,9) ) {
                // MotoRc is filled from the slip before stock maintenance runs, so it holds the
                // values as they were before the change.
                if( AppStartup.Opt.Seiban ) SetMotoRc(PData, ref MotoRc); // 済み数の変更なので、まず元のデータをセットしておく。
                // Orc is passed by ref, so any change ZaikMent_New makes to it is seen by every
                // later step. A false result stops the deletion.
                if( !Actions.ZaikMent_New(ref Orc, -1, Footer, true, IkkatuBtnClick,
                            TextExtensions.isNotNull(PData.JCode) && Options.KouteiType==1, DMode==TDMode.Del, Orc, NewRc, DMode) ) return Result;
                // Unit-cost maintenance runs only after stock maintenance has succeeded.
                Actions.CalcTankaMent(Orc, PData.All, Actions.UAct_ItemData.Vendor, Database.GetGku(Orc.Vendor, true),
                                   PData.DoMultiplicity, -1, Footer, IkkatuBtnClick, 0, DMode);
			} else {
			    Helper.MsgS( MessageTranslator.TransMsg(21014)/*在庫ファイルにありません  m21014*/+" "
			                +MessageTranslator.TransMsg(118)/*部品コード:  m118*/+Orc.Code+MessageTranslator.TransMsg(18)/*  在庫番=  m18*/+Orc.Hokan, null );
				return Result;
			}

			// 引き当て取消
			if( TextExtensions.In(Helper.Character(Orc.AKubu), new string[]{"J","K","N","I","L"})
			 && !Actions.DeleteHikiotosi(Footer, Orc.POrder, Orc.FDate, Orc.FTime, Orc.PEda, Orc.Bun, Orc.WCode, Orc.Jitu,
			                         dumTJitu, Orc.Code, Orc.AKubu, true, Orc, NewRc, DMode, Orc.FDate) ) return Result;

			// このデータは修正前の結果を参照したいので、常に修正前のデータは作る
			if( JikaData.FindJika(Orc.Code,Orc.Vendor,Orc.WCode) ) // CodeBaseの場合、Sortを変えられないので、ソート順とは関係ないものを見つける。
			{wJikaMentRc = JikaData.All;}
			else {wJikaMentRc.Clear();}

			// KouteiJikaMent always receives the cost record as found before any change, or a
			// cleared one when none exists. Only delete mode keeps that snapshot in JikaMentRc.
			Actions.KouteiJikaMent(Orc, wJikaMentRc, false, DMode);
			if( DMode==TDMode.Del ) JikaMentRc = wJikaMentRc.All;


            // さっきと同じ指示書以下のデータの場合
            if( Actions.SameOrder(Orc, Dst) ) {
                // 【KBAN】
                // 寸法データは、赤黒で引けたか判定しなくてもよい。
                if (Orc.KBan == 0 && (Orc.DoRirekiKo == 1 || TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet)) ) {
                    // Settles the counter-entry first. Then the B-class row at Bun + BDefBun for
                    // the same order and branch is deleted, except for items in fbs_SeibanSet, for
                    // which only a message is pooled.
                    MentAkaMotoTUVol_OnDelAct(Orc, DMode);
                    ActTable2 BHonRc = new ActTable2();
                    // BHonRc is opened here and freed in the finally block even if the query or
                    // the delete throws.
                    BHonRc.Open();
                    try {
                        if (BHonRc.GetSQL("Select * from "+AppStartup.SActTbl
				                         +" where PORDER="+Database.QuoteValue(Orc.POrder)
				                         +" and PEDA="+Orc.PEda.ToString()
				                         +" and BUN="+(Orc.Bun+Options.BDefBun).ToString()
										 +" and AKUBU="+Database.QuoteValue("B") ,false,null) ) {
                            if( TextExtensions.In(Orc.DoSeiban, AppGlobals.fbs_SeibanSet) ) {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(25683)/*この作業実績は赤黒移行して本尺になっています  m25683*/
                                               +"\r\n"+MessageTranslator.TransMsg(25684)/*赤黒だと判定して取消しましたが　社外加工費が取消ませんでした。  m25684*/
                                                   +"\r\n"+MessageTranslator.TransMsg(25685)/*社外加工プログラムにより登録されたデータがあっても取消されません  m25685*/);
                            } else
							    BHonRc.Delete(true, false, true);
						}
					} finally {
						BHonRc.Free();
					}

					// && binds tighter than ||, so the row is deleted outright when both TUVol and
					// KariUVol are zero, or whenever Jitu0 is negative. Otherwise it still carries
					// TUVol or KariUVol and goes through the checks below.
					if( Orc.TUVol==0 && Orc.KariUVol==0 || Orc.Jitu0<0 ) {
						Dst.Delete(true, DMode==TDMode.Del, DMode==TDMode.Del);
                    } else {
                        // 赤黒反映数量
                        if( DMode==TDMode.Modi ) {
                            // A modification may not move a row that carries TUVol or KariUVol to
                            // another Hokan.
                            if( NewRc.Hokan!=Orc.Hokan ) {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(39227)/*赤黒データが引けました  m39227*/
                                            +"\r\n"+MessageTranslator.TransMsg(39228)/*しかし。赤黒品目の在庫番がちがいます。改造依頼をお願いします。  m39228*/
                                            +"\r\n"+MessageTranslator.TransMsg(36613)/*赤黒反映数量  m36613*/+Helper.ConvS(Orc.TUVol,false)+"  "+MessageTranslator.TransMsg(36614)/*過不足  m36614*/+Helper.ConvS(Orc.KariUVol,false) );
                            }
                            // The new quantity must cover TUVol plus KariUVol to within Gosa.
                            // Example: TUVol 5, KariUVol 0 and NewRc.Jitu0 5 give 0 and the row is
                            // deleted; NewRc.Jitu0 3 gives 2 and fails when Gosa is below 2.
                            if( Orc.TUVol+Orc.KariUVol-NewRc.Jitu0<=Options.Gosa )
                                Dst.Delete(true, DMode==TDMode.Del, DMode==TDMode.Del);
                            else
                                AppStartup.Err.Exit( MessageTranslator.TransMsg(36612)/*数量の修正はできません  m36612*/+"\r\n"
                                            +MessageTranslator.TransMsg(36613)/*赤黒反映数量  m36613*/+Helper.FormatDbl(Options.FormatVol,Orc.TUVol)+" "
                                            +MessageTranslator.TransMsg(36614)/*過不足  m36614*/+Helper.FormatDbl(Options.FormatVol,Orc.KariUVol)+" "
                                            +"\r\n"+MessageTranslator.TransMsg(5864)/*修正する数量  m5864*/+Helper.FormatDbl(Options.FormatVol,NewRc.Jitu0) );
                        } else {
                            // Deleting a row that still carries TUVol or KariUVol is refused.
                            AppStartup.Err.Exit( MessageTranslator.TransMsg(36615)/*赤黒反映数量があるため、数量をマイナスにできません  m36615*/+MessageTranslator.TransMsg(10444)/*取消できません m10444*/ );
                        }
                    }
                } else { // 【KBAN】
                    // Rows with a nonzero KBan, or with neither DoRirekiKo 1 nor a listed
                    // DoSeiban, are deleted directly after the user field list is built.
                    Dst.MakeUserFldList(Dst);
                    Dst.Delete(true, DMode==TDMode.Del, DMode==TDMode.Del);
                }
            }
			else { // 【SameOrder】
			    // Reached when Actions.SameOrder(Orc, Dst) is false; Dst.Delete is not called in
			    // this branch.
			    AppStartup.Err.Exit( MessageTranslator.TransMsg(506)/*TSActテーブルのカーソル位置異常です  m506*/+"\r\n"
			                +MessageTranslator.TransMsg(12398)/*削除できません m12398*/);
			}

			if( Options.DoTJituCheck ) {
				// Any row still left with the same order, branch, KBan and Bun after the delete is
				// reported.
				if( 0<Database.GetInt("Select count(PORDER) from "+AppStartup.SActTbl+" where PORDER="+Database.QuoteValue(Orc.POrder)+" and PEDA="+Orc.PEda.ToString()+" and KBAN="+Orc.KBan.ToString()+" and BUN="+Orc.Bun.ToString()) ) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(12490)/*作業実績明細の合計が赤黒も含めて指示数量にならないので削除できません  m12490*/
					            +"\r\n"+MessageTranslator.TransMsg(12398)/*削除できません m12398*/
					            +"\r\n"+MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(3)/*、分納=  m3*/+Orc.Bun.ToString() );
				}
				// The slip-versus-activity total check runs for deletions only, not for
				// modifications.
				if( DMode!=TDMode.Modi && !TJituCheck(Orc) ) return Result;
			}

			Helper.MsgF(Footer, MessageTranslator.TransMsg(352)/*指示No .  m352*/+Orc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Orc.PEda.ToString()+MessageTranslator.TransMsg(1612)/*  品  m1612*/+Orc.Code+MessageTranslator.TransMsg(15)/*  実績数量  m15*/+Helper.ConvS(Orc.Jitu,false));

            // T-time deletions only raise a warning; TTimeDelCheck never blocks.
            TTimeDelCheck(DMode, Orc); // T時間の削除禁止

            // 棚卸中に加工実績を取消処理を追加する
            if (DMode==TDMode.Del && Actions.UAct_SectData.FindBumoR(Orc.Vendor) && (Actions.UAct_SectData.Sime>0 && Actions.UAct_SectData.Sime<=31) && String.Compare(Database.GetStr("select LASTSIMEDATE from "+AppStartup.SectTbl+" where BUMO=" + Database.QuoteValue(Orc.Vendor)),Orc.FDate)>=0)  {
                // In delete mode only: when the Bumo named by Orc.Vendor has a Sime between 1 and
                // 31 and its LASTSIMEDATE is on or after FDate, again compared as strings, a
                // warning is pooled.
                AppStartup.Err.Pool( MessageTranslator.TransMsg(44140)  /*製造履歴削除の警告 この締日より前に作業実績が発生しています。テータを遡及更新してください  m44140*/ );
            }
            SharedState.ErrF.Return(null);
            // True is reached only after the stock, allocation, cost and row-deletion steps have
            // all completed; ChkSeibanFinished is then called with the slip's Seiban and BEda.
            Result = true;

            // 製番の在庫計画を変更する
            Database.ChkSeibanFinished(PData.Seiban, PData.BEda);

            return Result;
        }

		//************************************** TJituCheck **************************************
		protected bool TJituCheck(TSActRc Rc)
		{
            bool Result ;
            // Reads the TJITU stored in the slip table, so it reflects the slip Post that DelAct
            // made earlier in the same run.
            decimal SlipTJitu = Database.GetDcm("Select TJITU from "+AppStartup.SlipTbl+" where PORDER="+Database.QuoteValue(Rc.POrder)+" and PEDA="+Rc.PEda.ToString()+" and KBAN="+Rc.KBan.ToString());
		    // The sum includes rows whose AKUBU is in SeikiHaneiKubu, or class A rows whose AKUBU2
		    // is in that list.
		    decimal ActJitu = Database.GetDcm("Select Sum(JITU) from "+AppStartup.SActTbl+" where PORDER="+Database.QuoteValue(Rc.POrder)+" and PEDA="+Rc.PEda.ToString()+" and KBAN="+Rc.KBan.ToString() +" and (AKUBU in("+AppGlobals.SeikiHaneiKubu+") or (AKUBU="+Database.QuoteValue("A")+" and AKUBU2 in ("+AppGlobals.SeikiHaneiKubu+")))") ;
			// The match is within Gosa. With Gosa 0.001, TJITU 100 and a sum of 99.9995 pass,
			// while a sum of 99 does not.
			Result = Math.Abs(SlipTJitu-ActJitu) < Options.Gosa;
			if( !Result ) {
				AppStartup.Err.Exit(MessageTranslator.TransMsg(30482)/*指示書明細ファイルの指示数量と作業実績明細ファイルの　Jitu　が合わないので削除できません  m30482*/
					+"\r\n"+MessageTranslator.TransMsg(6)/*、指示No .  m6*/+Rc.POrder+MessageTranslator.TransMsg(2)/*、枝番=  m2*/+Rc.PEda.ToString()+" "+MessageTranslator.TransMsg(11270)/*指示数量=  m11270*/+Helper.ConvS(SlipTJitu,false)+MessageTranslator.TransMsg(30483)/*の時、積み上げた実績Jituは=  m30483*/+Helper.ConvS(ActJitu,false)
					+"\r\n"+MessageTranslator.TransMsg(12436)/*との差が０ではありません m12436*/
					+"\r\n\r\n"+MessageTranslator.TransMsg(12437)/* これは T1 や T2 などの状態のデータから修正しようとしたからだと思われます。。 m12437*/
					+MessageTranslator.TransMsg(12438) /*（A品の在庫となる寸法データを追加した時、T1=T2状態でも可能です。）。 m12438*/);
			}
			return Result;
		}

		//************************************** TTimeModiCheck **************************************
		protected void TTimeModiCheck(TDMode DMode, TSActRc Orc, TSActRc Nrc)
		{//実績のＴ時間の情報を修正する場合、警告を表示する

			// Only modified T-time rows (SetTAct 1 with a nonzero VMTime) whose Jitu0 or IDate
			// actually changed trigger the warning, and the change is never blocked.
			if(DMode==TDMode.Modi && Orc.SetTAct == 1 && Orc.VMTime != 0)
			{
				if(Orc.Jitu0 != Nrc.Jitu0 || Orc.IDate != Nrc.IDate) {
				    Helper.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(33390)/*Tタイム実績で１加工１実績でコストＭに登録しているデータを修正するときは    m33390*/+"\r\n"
										     +MessageTranslator.TransMsg(33391)/*その旨を品質保証室（管理）に連絡してください（原価集計をＴ時間累計Ｔで後で修正させるため）  m33391*/);
				}
			}
		}

		//************************************** TTimeDelCheck **************************************
		protected void TTimeDelCheck(TDMode DMode, TSActRc Orc)
		{
			// Same condition as the modify check but for deletions; any such deletion warns,
			// whatever the values were.
			if(DMode==TDMode.Del && Orc.SetTAct == 1 && Orc.VMTime != 0)
			    Helper.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(33392)/*Tタイム実績で１加工１実績でコストＭに登録しているデータを「取消」したので  m33392*/+"\r\n"
			                     +MessageTranslator.TransMsg(33391)/*その旨を品質保証室（管理）に連絡してください（原価集計をＴ時間累計Ｔで後で修正させるため）  m33391*/);
		}

        //************************************** HaikiKubuCheck **************************************
		protected bool HaikiKubuCheck(DataRowEditor Data, string dumAkubu)
		{
            // Returns true for every input, and neither argument is read.
            bool Result = true;
			return Result;
		}

        public void SetMentRc(DataRowEditor Data, ref TSActRc MRc)
        {
            // MRc is replaced by the record that GetAll builds from Data.
            MRc = ActTable2.GetAll(Data,false,true);
        }

        // 実績フォーム用も汎用的に使えるように作られています
        public void ReadToDataTable_MaeShori(string buf, string SelectStr, System.Collections.Generic.SortedList<int, string> TargetList
                                              , ref System.Data.DataRow row
                                              , ActivityTable AActData=null)
        {
            // Splits buf into fields and maps field positions through TargetList to column names.
            // It then builds a key WHERE for the slip from the primary-key fields and, for classes
            // in SeikiKubuSet, overwrites row with a record prefilled from that slip. When
            // AActData is supplied, the key, class and insert mode come from it instead of the
            // text.
            string Val, dumName, SetS;
            decimal NumVal;
            // ExchangeSigns runs on the whole line before it is cut and ReExchangeSigns on each
            // field afterwards, so the two calls must stay paired.
            string Sep = Helper.ExchangeSigns(buf);

            // PlanData is opened here and reused for the slip lookup below.
            PlanData.Open();

            int j = 0; string Where = "" ;
            string AKubu = "";
            // FstIns true means a first insert, for which new-record quantities are computed; a
            // DKUBU value matching the red-black, modify or delete code clears it.
            bool FstIns = true ;
            if( AActData==null ) {
                // 本尺の主キーは SAct に存在するフィールドのみなので、プロパティの主キー定義から作成する(本当は key 1 の実関連から取るべき)
                List<string> KeyFList = AppStartup.Teigi.GetTable(PlanData.tName).PrimaryIndex.FieldStrs ;

                // Fields are cut one at a time from the front of Sep until it is empty: at tabs
                // when ReadTSV is set, otherwise by CutStr's default separator.
                while( TextExtensions.isNotNull(Sep) ) {
                    if( AppStartup.Network.ReadTSV ) Val = Helper.CutStr("\t", ref Sep, false);
                    else Val = Helper.CutStr(ref Sep);
                    Val = Helper.ReExchangeSigns(Val);
                    Val = Helper.RemoveDoubleQuotation(Val);
                    // Empty fields are skipped but still use up their position.
                    if( TextExtensions.isNotNull(Val) ) {
                        if( TargetList.ContainsKey(j) ) {
                            dumName = TargetList[j];
                            if( dumName=="DKUBU" ) {
                                // Case-insensitive comparison against the three configured codes.
                                if( TextExtensions.In(Val.ToUpper(), new string[]{Options.DKubuAka.ToUpper(), Options.DKubuModi.ToUpper(), Options.DKubuDel.ToUpper()}) )
                                    FstIns = false ; // 赤黒モードは２度目のインサートのはず。
                            }
                            if( KeyFList.Contains(dumName) ) {
                                // Key fields with type code 0 are always quoted. Others go in bare
                                // only when they parse as an invariant-culture decimal with an
                                // optional sign and point, so "-12.5" goes in unquoted and "1,000"
                                // is quoted.
                                if(Database.GetFieldType(PlanData.Table.Columns[dumName])==0) SetS = dumName+"="+Database.QuoteValue(Val.ToString()) ;
                                else if( decimal.TryParse(Val, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out NumVal) ) SetS = dumName+"="+Val.ToString();
                                else SetS = dumName+"="+Database.QuoteValue(Val.ToString());
                                // Each key condition is joined onto Where with
                                // Database.BetweenAnd.
                                Where = Database.BetweenAnd(Where, SetS);
                            } else if( dumName=="AKUBU" ) {
                                // AKUBU is captured even though it is not a key field, because it
                                // decides the branch below.
                                AKubu = Val;
                            }
                        }
                    }
                    // j advances for every field, empty ones included, so it stays equal to the
                    // column position TargetList is keyed by.
                    j++;
                }
            } else {
                // With an activity record supplied, only a DivisionClass that resolves to
                // TDMode.New counts as a first insert, and the key comes from POrder,
                // ProcessBranch and BatchNumber.
                FstIns = ( Helper.GetDMode(AActData.DivisionClass,TDMode.NorM)==TDMode.New );
                AKubu = AActData.AccountClass;
                Where = Database.MakePOrderEKStr( AActData.POrder, AActData.ProcessBranch, AActData.BatchNumber, "" );
            }

            // Only classes in SeikiKubuSet are prefilled from the slip; classes in ExceptKubuSet
            // pass through untouched, and any other class is reported.
            if( TextExtensions.In(AKubu, AppGlobals.SeikiKubuSet) ) { // 生管反映区分を１にしたとき、対象となる工程のみが、計上、ＴＶＯＬ，ＫＡＲＩＵＶＯＬを反映する。
                // 対象となる工程では　仕上げ数量等が、CJOjb_MUIw_ReadZissekiPlan.cs　で　シュミレーションで　算出された数量で表示されている。　でこの数量をここで上書きする
                if( AActData==null ) {
                    // Indices are collected first and removed afterwards, because a SortedList
                    // cannot be changed while it is being enumerated. TargetList belongs to the
                    // caller, so the removal persists for later lines read with the same list.
                    System.Collections.Generic.List<int> KLP = new System.Collections.Generic.List<int>();
                    foreach (System.Collections.Generic.KeyValuePair<int, string> kv in TargetList ) {
                        // KEIRI, TUVOL and KARIUVOL are always dropped; CODE is dropped only when
                        // the WHERE clause contains an order key.
                        if( TextExtensions.In(kv.Value, new string[]{"KEIRI","TUVOL","KARIUVOL"})
                            || ( kv.Value=="CODE" && Where.Contains("PORDER=") )
                        ) KLP.Add(kv.Key);
                    }
                    foreach (int ind in KLP ) {
                        TargetList.Remove(ind);
                    }
                }

                // When Where is empty or the slip query finds nothing, the method ends without
                // touching row.
                if( TextExtensions.isNotNull(Where) ) {
                    // 加工中止で UPDATE があった場合、1行とれても該当データがない場合があるのでチェックを入れる ORZ
                    if( PlanData.GetSQL("Select * from "+AppStartup.SlipTbl+" where "+Where,false) ) {
                        // buDB is built from SelectStr and given one new row, which becomes the
                        // template copied into row.
                        ActTable2 buDB = new ActTable2();
                        buDB.GetSQL(SelectStr, true);
                        buDB.AddRow(true);

                        // MotoRc is set from the slip before any new-data step.
                        SetMotoRc(PlanData, ref MotoRc); // クリヤして元をセットしておく
                        // 品目情報の取得をしておく。
                        Actions.UAct_ItemData.FindCodeBumoH(MotoRc.Code, MotoRc.Bumo, true); // コードが異なる時はサブ工程へ。製番の場合は、数量が取れているならコードは違ってもいい。

                        // Only a first insert computes quantities through SetNewData and then
                        // SetNewDataK; later inserts keep the new row as it was added.
                        if( FstIns ) {
                            SetNewData(buDB, PlanData); // ここで、必要な数量が取得される。
                            SetNewDataK(buDB);
                        }

                        // MINASIZAIK is the one value kept from the incoming row; every other
                        // column is overwritten by buDB's current row.
                        decimal Cpy = Helper.ConvD(row["MINASIZAIK"]);
                        row.ItemArray = buDB.Table.Rows[buDB.CurrentIndex].ItemArray ;
                        row["MINASIZAIK"] = Cpy ;
                        // RejectChanges drops the added row from buDB's table after its values
                        // have been copied, and the early return skips the class check.
                        buDB.Table.RejectChanges();
                        return ;
                    }
                }
            } else {
                // Reaching here means the class is outside SeikiKubuSet; anything not in
                // ExceptKubuSet is reported through Err.Exit.
                if( !TextExtensions.In(AKubu, AppGlobals.ExceptKubuSet) ) AppStartup.Err.Exit(MessageTranslator.TransMsg(35948) /*ReadToDataTable_MaeShori　どの区分でも実績コード編集でもない区分ですか？　　m35948*/);
            }
        }
    }
}

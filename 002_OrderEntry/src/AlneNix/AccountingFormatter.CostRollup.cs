/*
 * Rolls up accumulated costs through a parts hierarchy held in database tables, and shows a
 * confirmation check for that roll-up. STumiPriceSaisyuukei optionally asks the user first and
 * validates that parts and prices are registered. It then writes each item's own cost into
 * SSUMPRICE from labor-rate and unit-price tables valid on the accumulation date. Finally it fills
 * STUMIPRICE level by level, from the deepest parent level up to level 0, so each parent reads
 * child totals already computed. Progress goes to a status strip and counter, problems go to the
 * log or error pool, and two out flags report whether a log was written and whether the roll-up
 * finished.
 */
using System;
using System.Data.OracleClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
		/// <summary>
		/// Runs the whole roll-up in one pass. NeedMsg shows the opening dialog, and NeedEndMsg
		/// shows the completion and cancel prompts. Any early return leaves SyuukeiOK false, so
		/// callers must check it before trusting STUMIPRICE. LogOpen is set to true on those
		/// returns so the caller can show the logged entries.
		/// </summary>
		public void STumiPriceSaisyuukei(bool NeedMsg,bool NeedEndMsg,ProgressStatusStrip Footer,out bool LogOpen,out bool SyuukeiOK)
		{
			// Both out parameters are assigned before any return path, which C# requires;
			// SyuukeiOK is cleared just below for the same reason.
			LogOpen=false;
			DataRowEditor MyCoM;
            int i, OyakOya;
			DialogButton Ret;
            string Msg,SQL1,SQL2,SQL3;
            string v1 = "";
            string v3 = "";
            string SYmd;
            ItemTable WNoTum;
            PrtsTable KoumokuNoTum;
			DataRowEditor TourokuDefTum;
			string SASQL;
			string FSQL="";
			string FASQL="";
            string TanFCalc = "";
			string Fusokuryounogenkahasyori = "";
			string FuryouFld;
			string TankahWhere;
			bool SkipCheck=false;

		    MyCoM=new DataRowEditor();
		    Calendar.MouseH();
		    SyuukeiOK=false;
            bool TtueYar = settings.TumiageKout2ByShosai;
			// The accumulation date falls back to today when the setting is empty. Every validity
			// window later on uses this single value: unit-price TDATE/EDATE, parts SDATE/EDATE
			// and the latest currency rate.
			SYmd = Calendar.SetYMD19S(settings.STumiDate);
			if (TextExtensions.isNull(SYmd)) SYmd = AppGlobals.Today19S;
			Msg=MessageTranslator.TransMsg(25622)+MessageTranslator.TransMsg(14667)+Calendar.ShowDateFormat(SYmd);
			if(NeedMsg)
			{
				// The dialog has three outcomes. Abort restores the cursor and leaves. No still
				// runs the level check below but skips the registration checks through SkipCheck.
				// Any other answer runs everything.
				Ret=Calendar.MsgDlg3(Msg+"\r\n"
				+MessageTranslator.TransMsg(2370)+"\r\n"
				+MessageTranslator.TransMsg(703)+"\r\n"
				+"\r\n"
				+MessageTranslator.TransMsg(2371)+"\r\n"
				+MessageTranslator.TransMsg(2390)+"\r\n"
				+MessageTranslator.TransMsg(11183)+"\r\n"
				+"\r\n"
				+MessageTranslator.TransMsg(26069)+"\r\n"   
				+MessageTranslator.TransMsg(26070)+"\r\n"   
				+AppGlobals.NoShiboriMsg   
			               ,null,false);   
     			if(Ret==DialogButton.Abort) {Calendar.MouseD();return;}

     			//仮累積行を除いて親行に集計（仕上がり寸法、歩留り、単価）  
                Calendar.MsgF(Footer,MessageTranslator.TransMsg(2375));
                AppStartup.Counter.Count();
                // First counts header rows whose OYAK is not 255 (or is null) yet have no parts
                // rows. If there are none, it counts rows with OYAK 255 that do have parts rows.
                // Either mismatch makes OyakSetAll recompute the levels, because the level loop at
                // the end relies on OYAK.
                i=Database.GetInt("Select Count(CODE) from "+AppStartup.HeadTbl+" h where "+Database.NotEqOrNull("OYAK",255.ToString())+""
                           +" and not Exists(Select p.CODE from "+AppStartup.PrtsTbl+" p where h.CODE=p.CODE)");
                if(i==0) i=Database.GetInt("Select Count(CODE) from "+AppStartup.HeadTbl+" h where OYAK="+255.ToString()
                           +" and Exists(Select p.CODE from "+AppStartup.PrtsTbl+" p where h.CODE=p.CODE)");
                if(i!=0){OyakSetAll();AppStartup.Log.Write(1,MessageTranslator.TransMsg(2376),true);}   //厚対応
                // Without NeedMsg, SkipCheck stays false, so unattended runs always perform the
                // checks.
                SkipCheck=(Ret==DialogButton.No);
			}

            if(!SkipCheck)
            {
     			//開始メッセージ＆ログ書き出し
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(2374), true);

				WNoTum=new ItemTable();
				KoumokuNoTum=new PrtsTable();

                AppStartup.Counter.Start(MessageTranslator.TransMsg(14692),3,"",true);  //集計対象のチェック
                Calendar.MsgF(Footer, MessageTranslator.TransMsg(2385)); 
                AppStartup.Counter.Count();

                //構成明細に諸元なし  
                if(KoumokuNoTum.GetSQL("select distinct KCODE from "+AppStartup.PrtsTbl+" p where not exists (select i.CODE from "+AppStartup.ItemTbl+" i where i.CODE=p.KCODE)"))
                {
                    // GetSQL returning true is treated as standing on the first row, since the
                    // loop reads KCode before calling Next.
                    do{AppStartup.Err.Pool(MessageTranslator.TransMsg(29805),MessageTranslator.TransMsg(575)+KoumokuNoTum.KCode );}while(KoumokuNoTum.Next());
                    if(NeedEndMsg)Calendar.MsgS(MessageTranslator.TransMsg(29806));
                    LogOpen=true;return;
                }

                //厚対応
                LogOpen=AppGlobals.LogWritten;
                Calendar.MsgF(Footer, MessageTranslator.TransMsg(2388));

                //明細単価未登録
		    	if (settings.UseAllAvg)
                {
                    Calendar.MsgF(Footer, MessageTranslator.TransMsg(14021));
                    AppStartup.Counter.Count();

                    // With UseAllAvg set, an item is flagged only if it has neither a unit-price
                    // row nor a labor row under any vendor. Rows with DOFUKUSUU=5 and items whose
                    // NOKANRI is 9 are left out.
                    SQL3 = Database.MakeJoinSQLStr(
                            "Select i.CODE,j.CODE,t.CODE",
                            "From " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i", 
                            new string[] {
                                "Left Join " + AppStartup.TankTbl + " t on i.CODE=t.CODE", 
                                "Left Join " + AppStartup.JikaTbl + " j on i.CODE=j.CODE" 
                            },
                            "Where i.CODE=h.CODE and " + Database.IsNull("t.CODE", false) + " and " + Database.IsNull("j.CODE", false)
                            + " and not(DOFUKUSUU=5) and " + AppStartup.LedgerDb.NotEqOrNull("i.NOKANRI","9") + " ");
                    if (WNoTum.GetSQL(SQL3))
                    {
                        do { AppStartup.Log.Write(1, MessageTranslator.TransMsg(29807), MessageTranslator.TransMsg(1348) + WNoTum.Code); } while (WNoTum.Next());
                        // Flagged items are only logged. The user can cancel here, which returns
                        // with LogOpen true; without NeedEndMsg the run continues.
                        if ((NeedEndMsg) && (!Calendar.MsgDlg(MessageTranslator.TransMsg(14023) + "\r\n" + MessageTranslator.TransMsg(13620) + "\r\n" + MessageTranslator.TransMsg(13621), null)))
                        { LogOpen = true; return; }
                    }

                    //厚対応
                    LogOpen = AppGlobals.LogWritten;
                    Calendar.MsgF(Footer, MessageTranslator.TransMsg(2388));
                }
                else
                {
                    Calendar.MsgF(Footer, MessageTranslator.TransMsg(13622));
                    AppStartup.Counter.Count();

                    // This branch is stricter and matches by vendor. When the item's VENDOR is
                    // null, its BUMO is used as the vendor key. For example, an item with VENDOR
                    // null and BUMO 'A' passes only if a price row exists for its CODE with VENDOR
                    // 'A'. Items with a process code (JCODE) are not checked.
                    SQL3 = "Select i.CODE From " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h\r\n"
                        + " Where i.CODE=h.CODE and not(DOFUKUSUU=5) and " + Database.IsNull("i.JCODE", false) + " and " + AppStartup.LedgerDb.NotEqOrNull("i.NOKANRI", "9") + " \r\n"
                        + " and not Exists(Select * From " + AppStartup.TankTbl + " t  Where i.CODE=t.CODE and i.BUMO=t.VENDOR and " + Database.IsNull("i.VENDOR", false) + ")\r\n"
                        + " and not Exists(Select * From " + AppStartup.TankTbl + " t2 Where i.CODE=t2.CODE and i.VENDOR=t2.VENDOR and " + Database.IsNotNull("i.VENDOR", false) + ")\r\n"
                        + " and not Exists(Select * From " + AppStartup.JikaTbl + " j  Where i.CODE=j.CODE and i.BUMO=j.VENDOR and " + Database.IsNull("i.VENDOR", false) + ")\r\n"
                        + " and not Exists(Select * From " + AppStartup.JikaTbl + " j2 Where i.CODE=j2.CODE and i.VENDOR=j2.VENDOR and " + Database.IsNotNull("i.VENDOR", false) + ")";
                    if (WNoTum.GetSQL(SQL3))
                    {
                        do { AppStartup.Log.Write(1, MessageTranslator.TransMsg(14025), MessageTranslator.TransMsg(1348) + WNoTum.Code); } while (WNoTum.Next());
                        if ((NeedEndMsg) && (!Calendar.MsgDlg(MessageTranslator.TransMsg(13624) + "\r\n" + MessageTranslator.TransMsg(14025) + "\r\n" + MessageTranslator.TransMsg(13626) + "\r\n" + MessageTranslator.TransMsg(13621), null)))
                        { LogOpen = true; return; }
                    }

                    //厚対応
                    LogOpen = AppGlobals.LogWritten;
                    Calendar.MsgF(Footer, MessageTranslator.TransMsg(2388));
                }

				// Releases both readers once the checks finish; the early returns above leave
				// without reaching this line.
				WNoTum.Free();KoumokuNoTum.Free();
			}

            Calendar.MsgF(Footer, MessageTranslator.TransMsg(11184));

            // When UseFukusuuCurre is set, each vendor section is joined to its currency's latest
            // rate dated on or before SYmd. The unit price is then scaled: COPE '*' multiplies by
            // CRATES, '/' divides, and anything else uses 1. For example, SPRICE 10 with COPE '/'
            // and CRATES 2 gives 5. TanFCalc adds CRATES and COPE to the GROUP BY so the factor is
            // a grouped column. When the setting is off, all these fragments are empty and prices
            // stay unscaled.
            if(settings.UseFukusuuCurre)
            {
                FSQL=" left join "+AppStartup.SectTbl+" sc"
                    +" Left Join (select c1.* from "+AppStartup.CurrTbl+" c1,"
                    +"(select CURRE,max(TDATE) as TDATE from "+AppStartup.CurrTbl+" where TDATE <= "+Database.MojiIns(SYmd)+" group by CURRE) c2"
                    +" where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c"
                    +" on sc.CURRE=c.CURRE on VENDOR=sc.BUMO "; //通貨掛け率テーブルの最大化テーブルを内部結合
                FASQL="";
                Fusokuryounogenkahasyori="*(case when COPE="+Database.MojiIns("*")+" then CRATES"
                                        +" when COPE="+Database.MojiIns("/")+" then 1/CRATES else 1 end)";
                TanFCalc=",CRATES,COPE";
            }
            else
            {
                FSQL="";
                FASQL="";
                Fusokuryounogenkahasyori="";
                TanFCalc="";
            }

            //仮累積行を除く集計 
            SASQL="Select CODE,sum(SPRICE)as SPRICE from ("
            +Database.MakeUnionSQLStr("union all",new string[]{
            "Select j.CODE,j.VENDOR,AVG((j.DTIME/i.LOTS+j.STIME)*s.RATE) as SPRICE"
            +" from "+AppStartup.JikaTbl+" j,"+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h,"+AppStartup.SectTbl+" s"
            +" where j.WCODE="+Database.MojiIns("NONE")+" and j.VENDOR=s.BUMO and j.CODE=h.CODE and h.CODE=i.CODE and i.BUMO=h.MAINBUMO"
            +" group by j.CODE,j.VENDOR",
            "Select CODE,VENDOR,AVG(SPRICE)"+Fusokuryounogenkahasyori+" as SPRICE"
            +" from "+AppStartup.TankTbl+" t "+FSQL   //厚対応
            +" where t.TDATE<="+Database.MojiIns(SYmd)+" and EDATE>="+Database.MojiIns(SYmd)+Database.AndPlus(FASQL) //厚対応
            +" group by CODE,VENDOR"+TanFCalc}, "")
            +") d group by d.CODE,d.VENDOR"; 

            // SASQL, built above, gives one row per CODE and VENDOR. Each row is the sum of the
            // averaged labor cost and the averaged unit price valid on SYmd. Labor uses WCODE
            // 'NONE' and the item row in the header's MAINBUMO. For example, DTIME 60, LOTS 10,
            // STIME 2 and RATE 100 give (6+2)*100=800.
            if (settings.UseAllAvg)
            {
                // Items with no price at all in SASQL are logged as warnings only. The update that
                // follows then gives TANKAH=0 items found in either price table the average of
                // their per-vendor SASQL prices.
                TourokuDefTum=new DataRowEditor();
                //部署の単価がなく、原価差し替え対象コードの登録不備チェック
                if(TourokuDefTum.GetSQL("SELECT CODE,BUMO FROM "+AppStartup.ItemTbl+" i Where not exists(select * from ("+SASQL+")  tnk where i.CODE=tnk.CODE )"))
                {
                    do{AppStartup.Log.Write(1,MessageTranslator.TransMsg(29808),MessageTranslator.TransMsg(1348)+TourokuDefTum.Code);}while(TourokuDefTum.Next());
                }
                TourokuDefTum.Free();

                //部署の単価がなく、原価差し替え対象コードに、　最大化した部署コード単位の原価を登録
                Database.ExeSQLNoInputDate("update "+AppStartup.ItemTbl+" set SSUMPRICE="+Database.NullFunc0("(Select SPRICE from (Select CODE,AVG(SPRICE) as SPRICE from ("+SASQL+") d2 group by d2.CODE) d3 where "+AppStartup.ItemTbl+".CODE=d3.CODE)")
                                 +" where (CODE in (Select CODE from "+AppStartup.TankTbl+") or CODE in (Select CODE from "+AppStartup.JikaTbl+")) and TANKAH=0");
            }

            //【原価】手付を除いて積算集計  
            AppStartup.Counter.Start(MessageTranslator.TransMsg(17252),0,"",true);

            // Under UseAllAvg, items with TANKAH 0 already got SSUMPRICE from the update above, so
            // the main update skips them and leaves those values in place.
            if (settings.UseAllAvg)
                TankahWhere=" where "+AppStartup.LedgerDb.NotEqOrNull("TANKAH","0");
            else
                TankahWhere="";

            // This is a correlated subquery for each item row, keyed by CODE, BUMO and VENDOR. The
            // '1ITEM' part serves items without JCODE: labor with WCODE 'NONE' plus the
            // currency-scaled average unit price, summed. The 'TENKAI' part follows JCODE to the
            // process steps and sums labor or unit price per work step at that step's vendor. If
            // both parts yield a row, they are averaged, so 500 and 700 give 600. When no currency
            // row matches, COPE is null and the factor is 1.
            SQL2="select AVG(PRICE) as SSUMPRICE \r\n"
                +"from \r\n"
                +"(select I.CODE,I.BUMO,I.VENDOR,sum(I.PRICE) as PRICE ,'1ITEM' as KIND \r\n"
                +" from (select ii.CODE,ii.BUMO,ii.VENDOR,((j.DTIME/ii.LOTS+j.STIME)*s.RATE) as PRICE  ,'JIKA' as TBL  \r\n"
                +"from "+AppStartup.ItemTbl+" ii \r\n"
                +"left join "+AppStartup.SectTbl+" s on ii.VENDOR=s.BUMO  \r\n"
                +"inner join "+AppStartup.JikaTbl+" j on ii.CODE=j.CODE and ii.VENDOR=j.VENDOR \r\n"
                +" where  j.WCODE='NONE' and (ii.JCODE is null or ii.JCODE='') \r\n"
                +"union all \r\n"
                +"select ii.CODE,ii.BUMO,ii.VENDOR,avg(t.SPRICE*(case when COPE=N'*' then CRATES when COPE=N'/' then 1/CRATES else 1 end)) as PRICE  ,'TANK' as TBL"
                +" from "+AppStartup.ItemTbl+" ii left join "+AppStartup.SectTbl+" sc on ii.VENDOR=sc.BUMO"
                +" left Join (select c1.* from "+AppStartup.CurrTbl+" c1,(select CURRE,max(TDATE) as TDATE from "+AppStartup.CurrTbl+" where TDATE<="+Database.MojiIns(SYmd)+" group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c on c.CURRE=sc.CURRE"
                +" inner join "+AppStartup.TankTbl+" t on ii.CODE=t.CODE and ii.VENDOR=t.VENDOR"
                +" where  (t.WCODE='NONE' or t.WCODE='') and (ii.JCODE is null or ii.JCODE='') "
                +" and t.TDATE<="+Database.MojiIns(SYmd)+" and t.EDATE>="+Database.MojiIns(SYmd)
                +" Group by ii.CODE,ii.BUMO,ii.VENDOR ) I Group by I.CODE,I.BUMO,I.VENDOR"
                +" union all"
                +" select K.CODE,K.BUMO,K.VENDOR,sum(K.PRICE) as PRICE ,'TENKAI' as KIND"
                +" From (select ii.CODE,ii.BUMO,ii.VENDOR,(j.DTIME/ii.LOTS+j.STIME)*s.RATE as PRICE,'JIKA' as TBL"
                +" from "+AppStartup.ItemTbl+" ii  left join "+AppStartup.KoutTbl+" k on ii.JCODE=k.JCODE"
                +" left join "+AppStartup.WorkTbl+" w on k.WCODE=w.WCODE"
                +" left join "+AppStartup.SectTbl+" s on s.BUMO=w.VENDOR "
                +" inner join "+AppStartup.JikaTbl+" j on ii.CODE=j.CODE and w.VENDOR=j.VENDOR and w.WCODE=j.WCODE"
                +" union all"
                +" select ii.CODE,ii.BUMO,ii.VENDOR,t.SPRICE*(case when COPE=N'*' then CRATES when COPE=N'/' then 1/CRATES else 1 end) as PRICE,'TANK' as TBL"
                +" from "+AppStartup.ItemTbl+" ii left join "+AppStartup.KoutTbl+" k on ii.JCODE=k.JCODE"
                +" left join "+AppStartup.WorkTbl+" w on k.WCODE=w.WCODE"
                +" left join "+AppStartup.SectTbl+" sc on w.VENDOR=sc.BUMO"
                +" left Join (select c1.* from "+AppStartup.CurrTbl+" c1,(select CURRE,max(TDATE) as TDATE from "+AppStartup.CurrTbl+" where TDATE<="+Database.MojiIns(SYmd)+" group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c on c.CURRE=sc.CURRE"
                +" inner join "+AppStartup.TankTbl+" t on ii.CODE=t.CODE and w.VENDOR=t.VENDOR and w.WCODE=t.WCODE"
                +" where t.TDATE<="+Database.MojiIns(SYmd)+" and t.EDATE>="+Database.MojiIns(SYmd)
                +") K Group By K.CODE,K.BUMO,K.VENDOR ) IK"
                +" where IK.CODE="+AppStartup.ItemTbl+".CODE and IK.BUMO="+AppStartup.ItemTbl+".BUMO and IK.VENDOR="+AppStartup.ItemTbl+".VENDOR"
                +" group by IK.CODE,IK.BUMO,IK.VENDOR";
            // The currency scaling inside SQL2 is written in directly, so it applies whether or
            // not UseFukusuuCurre is set.
            Database.ExeSQLNoInputDate("Update "+AppStartup.ItemTbl+" set SSUMPRICE=("+Database.NullFunc0("("+SQL2+")")+")"+TankahWhere);

            AppStartup.Counter.Count();
            Calendar.MsgF(Footer, MessageTranslator.TransMsg(2392));

            // The deepest parent level below 255 becomes the starting point of the roll-up loop.
            OyakOya=Database.GetInt("Select Max(OYAK) from "+AppStartup.HeadTbl+" where OYAK<"+255.ToString());

            //末端行は材料原価をそのまま積算原価にする
            Database.ExeSQLNoInputDate("update "+AppStartup.ItemTbl+" set STUMIPRICE=SSUMPRICE where CODE in (Select CODE from "+AppStartup.HeadTbl+" where CODE="+AppStartup.ItemTbl+".CODE and OYAK>="+255.ToString()+")");

            // When on, v1 divides each parts quantity by (1 - parts FURYOU%), and the child's
            // FURYOU is also read for the outer divisor. When off, FURYOU reads as 0.0, which
            // makes that divisor 1. For example, FURYOU 20 divides by 0.8, so 10 becomes 12.5.
            if (settings.IncludeFuryouInPrice)
            {
                FuryouFld="FURYOU";
                v1="/(1-p.FURYOU*0.01)";
            }
            else
            {
                FuryouFld="0.0 as FURYOU";
            }
            v3 = "";
            // The SIYOUF amount is spread over the item's LOTS and added to each parts quantity
            // unless the setting turns it off.
            if(!(settings.NotIncludeSiyouFInPrice)) 
                v3="+(p.SIYOUF/i.LOTS)";

            // The loop runs from deepest to shallowest. Children sit at deeper levels or are
            // terminal rows already set above, so their STUMIPRICE is final before the parent
            // reads it. Running upward would read stale child totals.
            for(i=OyakOya;i>=0;i--)
            {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(10215),0,"",true);
                AppStartup.Counter.CMsg(MessageTranslator.TransMsg(2544)+i);
                // For each parent at level i, it sums child cost × quantity over parts rows valid
                // on SYmd, where a null SDATE or EDATE means an open end and OPT must be null.
                // Parts rows may belong to the parent's BUMO or the shared DefaultAllBumo. Child
                // costs come from the child's MAINBUMO row. The parent's own SSUMPRICE is then
                // added, or subtracted when DOFUKUSUU=5. For example, child 100, SIYOU 2, SIYOUW
                // 1, no extras and own cost 50 give 250.
                SQL1="Update "+AppStartup.ItemTbl
                +" set STUMIPRICE="+Database.NullFuncDefNumField(
                                              "(Select Sum(("
                                               +Database.SQL.Case("",new List<string>(){ "When (pi.NOKANRI=9 or p.NOKANRI=9) then (pi.STUMIPRICE-pi.SSUMPRICE)" },"else pi.STUMIPRICE end") //原価が"9"の場合のみ[子行原価]-[子材料原価]＝子手付額
                                               +"*((p.SIYOU/p.SIYOUW)"+v1+v3+"))"
                                               +"/(1-pi.FURYOU*0.01))"  //歩留率
                                               +"+(case when DOFUKUSUU=5 then -"+AppStartup.ItemTbl+".SSUMPRICE else "+AppStartup.ItemTbl+".SSUMPRICE end)"
                                   +" from "+AppStartup.HeadTbl+" h,"+AppStartup.PrtsTbl+" p,"+AppStartup.ItemTbl+" i ,"
                                   +"(Select CODE,STUMIPRICE,SSUMPRICE,NOKANRI,"+FuryouFld+" from "+AppStartup.ItemTbl
                                   +" where exists(Select CODE from "+AppStartup.HeadTbl+" where CODE="+AppStartup.ItemTbl+".CODE and MAINBUMO="+AppStartup.ItemTbl+".BUMO)) pi "
                                   +" where h.CODE="+AppStartup.ItemTbl+".CODE"
                                   +" and p.CODE="+AppStartup.ItemTbl+".CODE and p.KCODE=pi.CODE"
                                   +" and(p.BUMO="+AppStartup.ItemTbl+".BUMO or p.BUMO="+Database.MojiIns(settings.DefaultAllBumo)+")"  //（厚対応）全部署共通の構成にも対応
                                   +" and i.CODE="+AppStartup.ItemTbl+".CODE and i.BUMO="+AppStartup.ItemTbl+".BUMO"
                                   +" and (p.SDATE<="+Database.MojiIns(SYmd)+" or "+Database.IsNull("p.SDATE",false)+") and ("+Database.MojiIns(SYmd)+"<=p.EDATE or "+Database.IsNull("p.EDATE",false)+")"
                                   +" and "+Database.IsNull("p.OPT",false)+" Group by DOFUKUSUU)"
                                   ,"SSUMPRICE")
                +" Where CODE in (Select CODE from "+AppStartup.HeadTbl+" where CODE="+AppStartup.ItemTbl+".CODE and OYAK="+i+")";
                Database.ExeSQLNoInputDate(SQL1);
                AppStartup.Counter.Count();
            }
            // SyuukeiOK becomes true only after every level has been written.
            SyuukeiOK=true;
            if(NeedEndMsg)Calendar.MsgEnd(AppGlobals.EndMsg);
            MyCoM.Free();
            AppStartup.Counter.Stop();Calendar.MsgF(Footer, AppGlobals.EndMsg);Calendar.MouseD();

            AppStartup.Err.Return();
        }


        #region "通常材料代警告・積算処理選択フォーム表示処理"

        /// <summary>
        /// Returns true without a dialog when NeedMsg is false. Otherwise it shows the on/off state
        /// of two network settings plus a period-start notice. Any button other than Jikkou gives
        /// false.
        /// </summary>
        public bool ATumiPriceSaisyuukeiCheck(string dKoumoku2, bool NeedMsg,bool CalcTougetuMode=true)
        {
            bool OK=true;
            string sA="";
            string sD="";
            bool G0GetuBug=false;

            if(NeedMsg)
            {
                if(AppStartup.Network.SetATumiPriceCheck)sA="[ON]";else sA="[OFF]";
                if(AppStartup.Network.SetDefaultASumPrice)sD="[ON]";else sD="[OFF]";
                TResultRc[] RcArray;

                if (AppStartup.Ui.InputQuery("[" + dKoumoku2 + "] " + MessageTranslator.TransMsg(6329),""
                    ,new DialogButton[2]{DialogButton.Jikkou,DialogButton.Cancel}
                    ,"",dKoumoku2 + MessageTranslator.TransMsg(23977) //積算
                    + "\r\n\r\n●" + MessageTranslator.TransMsg(29809)
                    ,"",TIQType.Lbl
                    ,"",""
                    ,MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(29810)+"  →  "+sA,"",TIQType.Lbl  
                    ,"",""
                    ,MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(29811)+"  →  "+sD,"",TIQType.Lbl  
                    ,"",""
                    ,Database.ToukiStartDateNoticeMsg(out G0GetuBug, CalcTougetuMode), "", TIQType.Lbl
                    ,"",out RcArray) != DialogButton.Jikkou) OK=false;   
            }

            // A run confirmed with Jikkou still returns false when the period-start notice reports
            // G0GetuBug, which the notice sets through its out parameter based on CalcTougetuMode.
            return OK && !G0GetuBug;

        }


        #endregion
    }
}

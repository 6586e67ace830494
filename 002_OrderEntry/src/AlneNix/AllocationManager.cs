/*
 * Turns a parent slip, a parts row and an item record into a child slip (SetKoSlip) or an
 * allocation record (SetHiki), working out quantities and dates through the shared Database and
 * Util helpers. It also rescales project-table rows when quantity moves between a Seiban-expanded
 * process and its source process. Each touched Seiban/BEda/JEda key is added once to the class's
 * MentRcJogaiList. SetKoSlip and SetHiki can also raise the class's DoFHikiate flag.
 * MentProjZanHikiate copies a project tree under new JEDA numbers and expands the copy through
 * SeibanTenkaiSons, which then copies the AppGlobals last-number counters into ConfigSettings.
 */
using System;
using System.Windows.Forms;
namespace AlneNix
{
	/// <summary>
	/// パーツ表 展開処リ
	/// </summary>
	public partial class AllocationManager
	{
		/// <summary>
		/// Taken from AppStartup when the object is built; every SQL read and write in this class
		/// goes through it, except a few helper calls that use AppStartup.LedgerDb directly.
		/// </summary>
		public InventoryCalculator Database = AppStartup.LedgerDb;
		/// <summary>
		/// Date back-off (OiageDate), lead-time (CalcKouki), defect-free quantity and conversion
		/// helpers all come from this shared instance.
		/// </summary>
		public AppUtilities Util = AppStartup.Ui;
		/// <summary>
		/// The settings object that the caller hands in.
		/// </summary>
		public AppSettings ConfigSettings;

		/// <summary>
		/// The settings passed here must be non-null: SetKoSlip, SetHiki and SetMentRcJogaiList
		/// read flags from it, and SeibanTenkaiSons writes the last-number counters back into it.
		/// </summary>
		public AllocationManager(AppSettings _NN)
		{
			ConfigSettings = _NN;
		}

		#region クラス特有のサブルーチン
		/// <summary>
		/// 下位伝票をセットする
		/// </summary>
		public void SetKoSlip(int dLevel,string dSeiban,int dBEda,ref TSlipRc KoSlipRc,TSlipRc OyaSlipRc,
			TPrtsMemoryRc dPrtsRc,string KoBumo9,TItemMemoryRc mItemRc,TSectRc SectRc9,ref string ErrMsg,string dPSumi="",decimal OyaKouki=-1,bool FromSeibanTankai=false)
		{
			// The child slip gets the literal placeholder "mada" as its order number and zero
			// branch and line numbers; the error message built below quotes this placeholder.
			KoSlipRc.POrder = "mada";
			KoSlipRc.PEda = 0;
			KoSlipRc.KBan = 0;
			KoSlipRc.Code = dPrtsRc.KCode;
			KoSlipRc.KariVol = 0;
			KoSlipRc.Bumo = KoBumo9;
			KoSlipRc.Vendor = mItemRc.Vendor;

			// Below the top level, the quantity comes from the parent's KVol through
			// SiyouVolMemory with the part's defect rate and the item's lot setting. The due date
			// is counted back from the parent's start date on the section calendar. At level 0 the
			// child mirrors the parent's quantity and due date instead.
			if( dLevel > 0 )
			{
                KoSlipRc.KVol = Database.SiyouVolMemory(OyaSlipRc.KVol, dPrtsRc,  dPrtsRc.Furyou, mItemRc.HikiLotS);
                // The extra OyaKouki offset applies only when the parent's code differs from the
                // part's code and OyaKouki is not negative, so the default -1 turns it off.
                // Example: Lead 3, Lead2 1, OyaKouki 2 passes an offset of 6 to OiageDate instead
                // of 4.
                if (OyaSlipRc.Code != dPrtsRc.Code && OyaKouki >= 0)
                {
                    KoSlipRc.NDate = Util.OiageDate(OyaSlipRc.PDate, mItemRc.Lead + mItemRc.Lead2 + OyaKouki, SectRc9.CaleN);
                }
                else
                {
                    KoSlipRc.NDate = Util.OiageDate(OyaSlipRc.PDate, mItemRc.Lead + mItemRc.Lead2, SectRc9.CaleN);
                }
			}
			else
			{
				KoSlipRc.KVol = OyaSlipRc.KVol;
				KoSlipRc.NDate = OyaSlipRc.NDate;
			}
			// Computed after both branches so that it follows whichever KVol was chosen above.
			KoSlipRc.KVol0 = Util.FuryouNasiVol(KoSlipRc.KVol,mItemRc.Furyou);

			KoSlipRc.HVol = OyaSlipRc.KVol;

			KoSlipRc.WVol = 0;
			KoSlipRc.TJitu = 0;
			KoSlipRc.Ema = 0;
			// The start date is backed off from NDate by a span that CalcKouki derives from the
			// item's two periods, TaniKouki and the quantity, so KVol and NDate must already be
			// set. It uses NDate before any clamping to today below.
			KoSlipRc.PDate = Util.OiageDate(KoSlipRc.NDate,Util.CalcKouki(mItemRc.ExpiryPeriod,mItemRc.ExpiryPeriod2,mItemRc.TaniKouki,KoSlipRc.KVol),SectRc9.CaleN);
            // Records whether either date was pulled forward to today, which is what triggers the
            // warning below.
            bool IsPDateTorikeshi = false;
            // Any non-zero setting clamps a due date earlier than AppGlobals.Today19S; the check
            // is a string CompareTo on the two date values.
            if (ConfigSettings.CanNotPastPDate1_NDate2Seib!=0 && KoSlipRc.NDate.CompareTo(AppGlobals.Today19S) < 0)
            {
                KoSlipRc.NDate = AppGlobals.Today19S;
                IsPDateTorikeshi = true;
            }
            // Only setting value 1 also clamps the start date, so value 2 moves NDate alone while
            // value 1 moves both.
            if (ConfigSettings.CanNotPastPDate1_NDate2Seib == 1 && KoSlipRc.PDate.CompareTo(AppGlobals.Today19S) < 0)
            {
                KoSlipRc.PDate = AppGlobals.Today19S;
                IsPDateTorikeshi = true;
            }
            if (IsPDateTorikeshi)
            {
                // When called from the Seiban path with a non-positive quantity, the warning is
                // suppressed. Otherwise the message is appended to ErrMsg after a CRLF, so
                // repeated calls accumulate lines, and it is also logged with a translated prefix.
                if (!FromSeibanTankai || KoSlipRc.KVol > 0)
                {
                    string aMsg = Database.MakeSeibEMsg(dSeiban, dBEda) + "  " + Database.MakeCodeNamePOrderEMsg(KoSlipRc.Code, mItemRc.Name, KoSlipRc.POrder, KoSlipRc.PEda);
                    ErrMsg = ErrMsg + "\r\n" + aMsg;
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(39866) + aMsg, true);
                }
            }

			// KoSlipRc arrives by ref, so these fields are reset explicitly and do not carry over
			// from whatever the record held before.
			KoSlipRc.IDate = "";

			KoSlipRc.DDate = "";
			KoSlipRc.FstDDate = "";
			KoSlipRc.PSumi = "";
			KoSlipRc.TJituM = 0;
			KoSlipRc.SikaVol = 0;
			KoSlipRc.Rev = "";
			// The option code is inherited from the parent, just as Hand is further down.
			KoSlipRc.Opt = OyaSlipRc.Opt;

			KoSlipRc.Seiban = dSeiban;
			KoSlipRc.BEda = dBEda;
			// For items whose DoMultiple is in NextBumoSet, the next department follows the
			// parent. If the parent has no code, the parent's own NextBumo is used; otherwise the
			// parent's department is used. Any other item uses its own NextBumo.
			if (TextExtensions.In(mItemRc.DoMultiple,AppGlobals.NextBumoSet))
			{
				if (TextExtensions.isNull(OyaSlipRc.Code))
				{
					KoSlipRc.NextBumo = OyaSlipRc.NextBumo;
				}
				else
				{
					KoSlipRc.NextBumo = OyaSlipRc.Bumo;
				}
			}
			else
			{
				KoSlipRc.NextBumo = mItemRc.NextBumo;
			}
			// An empty result falls back to NotNextBumo, so NextBumo is not left empty.
			if (TextExtensions.isNull(KoSlipRc.NextBumo))
				KoSlipRc.NextBumo = AppGlobals.NotNextBumo;
			// HVol ends up equal to the child's own KVol; the earlier assignment from the parent's
			// KVol is replaced here.
			KoSlipRc.HVol	  = KoSlipRc.KVol;
			KoSlipRc.Hand = OyaSlipRc.Hand;
			// The class-wide DoFHikiate flag is raised for DoSeiban 1 unless dPSumi is "N"; this
			// method only sets it and never clears it.
			if (TextExtensions.In(mItemRc.DoSeiban,1) && dPSumi != "N")
			{
				DoFHikiate = true;
			}
			KoSlipRc.DoFukusuu = mItemRc.DoMultiple;
			KoSlipRc.DoSeiban = mItemRc.DoSeiban;
			KoSlipRc.DoRirekiOya = mItemRc.DoRirekiOya;
			KoSlipRc.DoRirekiKo = mItemRc.DoRirekiKo;
			KoSlipRc.LinkSlip = 0;
			KoSlipRc.BDate = "";
			KoSlipRc.BTime = "";			
			KoSlipRc.Dengon = "";
			KoSlipRc.Note = "";
			KoSlipRc.SysNote = "";
			KoSlipRc.ApproveKey = "";
			KoSlipRc.Approver = "";
			KoSlipRc.ApproveDate = "";
			// ODate takes NDate after any clamping to today, so it can differ from the date
			// computed from the lead times.
			KoSlipRc.ODate = KoSlipRc.NDate;
			// This final value replaces the empty PSumi set earlier.
			KoSlipRc.PSumi = dPSumi;
			KoSlipRc.Himoku = mItemRc.Himoku;
		}

		/// <summary>
		/// 引当をセットする
		/// </summary>
		public void SetHiki(ref THikiRc HikiRc,TSlipRc OyaSlipRc,TPrtsMemoryRc dPrtsRc,
			string KoBumo,TItemMemoryRc mItemRc,string dPSumi="",decimal OyaKouki=-1)
		{
			// The allocation is keyed by the child part code under the parent slip's order number
			// and branch, which ties it to that parent order.
			HikiRc.Code = dPrtsRc.KCode;
			HikiRc.POrder= OyaSlipRc.POrder;			
			HikiRc.PEda = OyaSlipRc.PEda;
			HikiRc.OyaCode = OyaSlipRc.Code;			
			HikiRc.Bumo	= KoBumo;
            // Because && binds tighter than ||, the second alternative needs all four of its
            // conditions. When neither alternative holds, KEda keeps whatever the ref record
            // already contained.
            if(ConfigSettings.MakeHikiByEachPrtsData
                || ConfigSettings.fmrpMakeHikiDousaOnSeibanTenkai==2 && mItemRc.DoSeiban==0 && dPrtsRc.Usage<0 && TextExtensions.isNotNull(dPrtsRc.Opt))
            {
                HikiRc.KEda = dPrtsRc.KeySubNumber;
            }
            // One call yields both the required quantity and, through the out argument, the pure
            // quantity stored in _KVol0.
            HikiRc.KVol = Database.SiyouVolMemory_and_GetPureVol(OyaSlipRc.KVol, dPrtsRc, dPrtsRc.Furyou, mItemRc.HikiLotS, out HikiRc._KVol0);
			HikiRc.Hokan = Database.GetHikiHokan(dPrtsRc.KCode,KoBumo,mItemRc.Hokan,OyaSlipRc.Code,OyaSlipRc.Bumo,mItemRc.DoMultiple,OyaSlipRc.Hand,OyaSlipRc.Vendor,OyaSlipRc.PickKu);
			// The pick class is copied only when the item's class is in PickKoSet and the parent's
			// is in PickOyaSet; any other pairing gives 0. The vendor override further down
			// depends on this value, so this step must come first.
			if (TextExtensions.In(mItemRc.PickKu,AppGlobals.PickKoSet) && TextExtensions.In(OyaSlipRc.PickKu,AppGlobals.PickOyaSet))
			{
				HikiRc.PickKu = mItemRc.PickKu;
			}
			else
			{
				HikiRc.PickKu = 0;
			}
			// Unlike SetKoSlip, the next department here comes from a Database lookup on the part
			// code, the parent's department and DoMultiple.
			HikiRc.NextBumo = Database.GetNextBumo( dPrtsRc.KCode,OyaSlipRc.Bumo,mItemRc.DoMultiple );
			HikiRc.Opt = OyaSlipRc.Opt;
			HikiRc.PickVol = 0;
            // Same condition as in SetKoSlip, but the offset is OyaKouki alone and the calendar is
            // looked up from the parent's department. Example: OyaKouki 2 backs the parent's PDate
            // off by 2 on that calendar.
            if (OyaSlipRc.Code != dPrtsRc.Code && OyaKouki >= 0)
            {
                HikiRc.PDate = Util.OiageDate(OyaSlipRc.PDate, OyaKouki, Database.GetCaleNo(OyaSlipRc.Bumo));
            }
            else
            {
                HikiRc.PDate = OyaSlipRc.PDate;
            }
			HikiRc.NDate = OyaSlipRc.NDate;			
			// Seiban and BEda are copied only for DoSeiban 2 or 0; for other values the record
			// keeps what it already held.
			if (TextExtensions.In(mItemRc.DoSeiban, 2, 0))
			{
				HikiRc.Seiban = OyaSlipRc.Seiban;
				HikiRc.BEda = OyaSlipRc.BEda;
			}
			HikiRc.TJitu = 0;
			HikiRc.IDate = "";
			// For a parent with KoutHiki 1 and a JCode, WCODE and VENDOR are read from the parent
			// order's row whose KBAN is the minimum among rows passing the NotEqOrNull KBAN
			// filter. Otherwise the parent slip's own WCode is used.
			if (OyaSlipRc.KoutHiki == 1 && TextExtensions.isNotNull(OyaSlipRc.JCode))
			{
				SlipTable KoutData = new SlipTable();
				KoutData.GetSQL("Select WCODE,VENDOR from "+AppStartup.SlipTbl+" where "+Database.MakePOrderEStr(
					OyaSlipRc.POrder,OyaSlipRc.PEda,"")+" and KBAN=(Select Min(KBAN) from "+AppStartup.SlipTbl+" where "+Database.MakePOrderEStr(
					OyaSlipRc.POrder,OyaSlipRc.PEda,"")+" and "+AppStartup.LedgerDb.NotEqOrNull("KBAN","0")+" )");
				HikiRc.WCode = KoutData.WCode;
				// The storage location is replaced by that row's vendor only when the setting is
				// on and the pick class chosen above is in PickKoSet.
				if (ConfigSettings.MakePickToKoutHikiVendor && TextExtensions.In(HikiRc.PickKu,AppGlobals.PickKoSet))
				{
					HikiRc.Hokan = KoutData.Vendor;
				}
			}
			else
			{
				HikiRc.WCode = OyaSlipRc.WCode;
			}
			// A parent Hand of 2 becomes 0 on the allocation; every other value is copied
			// unchanged.
			if(OyaSlipRc.Hand == 2)
			{
				HikiRc.Hand = 0;
			}
			else
			{
				HikiRc.Hand = OyaSlipRc.Hand;
			}
			HikiRc.fromPS = "";
			HikiRc.Note = "";
			HikiRc.SysNote = "";
			HikiRc.PSumi = "";
			HikiRc.DoFukusuu = mItemRc.DoMultiple;
			// Unlike SetKoSlip, DoSeiban 1 raises DoFHikiate here regardless of dPSumi.
			if (TextExtensions.In(mItemRc.DoSeiban, 1))
			{
				DoFHikiate = true;				
			}
			HikiRc.DoSeiban = mItemRc.DoSeiban;
			HikiRc.SeibHku = mItemRc.SerialBlockCount;
			HikiRc.DoRirekiKo = mItemRc.DoRirekiKo;
			HikiRc.HikiKu = mItemRc.HikiKu;
			HikiRc.iBun	  = 0;
			HikiRc.fromPS = "";
			HikiRc.PSumi = dPSumi;
		}

        /// <summary>
        /// 工程が改正されクロスした場合、工程が入れ替わった側の工程で工程展開を行うが、
        /// まだ改正処理が完了していないため、もとの工程が取得できない
        /// そのため、工程展開の終了時に、入れ替わった側の工程を除外することにするため、リストを作る
        /// </summary>
        public void SetMentRcJogaiList(ref ProjectTable ProjData,decimal TuikaVol,decimal OrgVol, bool All)
        {
            // ProjData8 walks the sibling rows that share Seiban, BEda, NextEda and Code.
            // ProjData1 walks the rows that ProjSaikiStr selects for each of those siblings, and
            // RecMentRc carries each key into the list.
            DataRowEditor   ProjData1 = new DataRowEditor();
            ProjectTable  ProjData8 = new ProjectTable();
            TMentRc RecMentRc = new TMentRc();

            // kitih is the factor applied to KVOL in one SQL update; strKitih is an optional extra
            // SET clause for the status column.
            decimal kitih;//旧 / 新改正率 
            string   strKitih;
            // Stays true only until the first sibling with an order number has been handled, so
            // only that one sibling has its quantity reduced.
            bool TorikeshiKoutei = true;

            // Nothing is done unless at least one sibling with this code meets the IsNull
            // condition on PORDER.
            if (Database.GetInt("select count(SEIBAN) from "+AppStartup.ProjTbl+ " where "+Database.MakeProjNextStr(
                ProjData.Seiban,ProjData.BEda,ProjData.NextEda) + " and CODE="+Database.MojiIns(ProjData.Code) +" and "+Database.IsNull("PORDER",false) )>0)
            {
                if (ProjData8.GetSQL("select * from "+AppStartup.ProjTbl+ " where "+Database.MakeProjNextStr(
                    ProjData.Seiban,ProjData.BEda,ProjData.NextEda)+" and CODE="+Database.MojiIns(ProjData.Code)))
                {
                    do
                    {
                        // Reset for each sibling, so a factor or status clause from the previous
                        // sibling is not reused.
                        strKitih = "";
                        kitih = 0;

                        if (TextExtensions.isNull(ProjData8.POrder))
                        {
                            //製番展開先の工程
                            //指示数を積み増し
                            if (OrgVol != 0 && ProjData8.KeyVolume != 0)
                            {
                                // Example: KeyVolume 10, OrgVol 5, TuikaVol 2 gives (10 + 3) / 10
                                // = 1.3, so every row in that tree has KVOL multiplied by 1.3. The
                                // factor stays 0 when OrgVol or KeyVolume is 0.
                                kitih = (ProjData8.KeyVolume + (OrgVol - TuikaVol)) / ProjData8.KeyVolume;
                            }
                            if (ProjData1.GetSQL(
                                AppStartup.LedgerDb.ProjSaikiStr(ProjData8)))
                            {
                                // The status clause is chosen once per sibling, by looking only at
                                // the first tree row's KeyVolume.
                                if (kitih == 0 && ProjData1.KeyVolume != 0)
                                {
                                    strKitih = ",PSTATUS=882 ";
                                }
                                do
                                {
                                    // With OrgVol 0 no update runs, but the keys are still
                                    // recorded for exclusion.
                                    if (OrgVol != 0)
                                    {
                                        Database.ExeSQL(
                                            " update " + AppStartup.ProjTbl +
                                            " set KVOL=KVOL*" + Database.KakkoF(kitih) + strKitih +
                                            " where SEIBAN = " + Database.MojiIns(ProjData1.Seiban) +
                                            " and BEDA = " + ProjData1.BEda.ToString() + " and JEDA= " + ProjData1.JobBranch.ToString() +
                                            " and RBAN = " + ProjData1.ReceiptNumber.ToString());
                                    }
                                    RecMentRc.Seiban = ProjData1.Seiban;
                                    RecMentRc.BEda = ProjData1.BEda;
                                    RecMentRc.JEda = ProjData1.JobBranch;
                                    // Contains skips keys already present, so a row reached
                                    // through several siblings or calls is listed once.
                                    if (!MentRcJogaiList.Contains(RecMentRc))
                                    {
                                        MentRcJogaiList.Add(RecMentRc);
                                    }
                                }
                                while (ProjData1.Next());
                            }
                        }
                        else
                        {
                            //製番展開元の工程
                            //指示数を積み減らす
                            if (TorikeshiKoutei && TuikaVol != 0 && ProjData8.KeyVolume != 0)
                            {
                                // Example: KeyVolume 10, TuikaVol -4 gives 0.6. TuikaVol -10 gives
                                // 0, which also adds the status clause and multiplies KVOL by 0.
                                kitih = (ProjData8.KeyVolume + TuikaVol) / ProjData8.KeyVolume;
                            }

                            if (ProjData1.GetSQL(
                                AppStartup.LedgerDb.ProjSaikiStr(ProjData8)))
                            {
                                if (kitih == 0 && ProjData1.KeyVolume != 0)
                                {
                                    strKitih = ",PSTATUS=882 ";
                                }
                                do
                                {
                                    if (TorikeshiKoutei && TuikaVol != 0)
                                    {
                                        Database.ExeSQL(
                                            " update " + AppStartup.ProjTbl +
                                            " set KVOL=KVOL*" + Database.KakkoF(kitih) + strKitih +
                                            " where SEIBAN = " + Database.MojiIns(ProjData1.Seiban) +
                                            " and BEDA = " + ProjData1.BEda.ToString() + " and JEDA= " + ProjData1.JobBranch.ToString() +
                                            " and RBAN = " + ProjData1.ReceiptNumber.ToString());
                                    }
                                    RecMentRc.Seiban = ProjData1.Seiban;
                                    RecMentRc.BEda = ProjData1.BEda;
                                    RecMentRc.JEda = ProjData1.JobBranch;
                                    if (!MentRcJogaiList.Contains(RecMentRc))
                                    {
                                        MentRcJogaiList.Add(RecMentRc);
                                    }
                                }
                                while (ProjData1.Next());
                            }
                            // Later siblings with an order number only have their tree keys
                            // recorded; their KVOL is left unchanged.
                            TorikeshiKoutei = false;
                        }
                    }
                    while (ProjData8.Next());
                }
            }
        }

        #region 製番展開の後始末
        /// <summary>
        /// プロジェクト引当削除の展開先の製番の作成
        /// プロジェクトデータの展開
        /// 部品枝番の異なる工程を含めた展開
        /// モードが未設定使用もあるため、SetInputDate(false)を使いません
        /// </summary>
        /// <param name="OrgTehaiVol">引き当て削除数</param>
        public void MentProjZanHikiate(ref ProjectTable ProjData,TSlipRc SlipRc,decimal OrgTehaiVol,
            int dLevel,SlipTable SlipData,HikiTable HikiData,TSlipRc OyaSlipRc,
            TPrtsMemoryRc dPrtsRc,string dPSumi,ref int TaishouCount,ref string ErrMsg,MultiValueMap ListTaishou,bool FromProjForProccesCount,
            bool ModMode=false,decimal OyaModHiritu=0)
        {
            // ProjData1 walks the source tree, ProjDataS8 holds the top row of the new copy, and
            // ProjDataS walks that copy's tree.
            DataRowEditor ProjData1 = new DataRowEditor();
            DataRowEditor ProjDataS = new DataRowEditor();
            ProjectTable ProjDataS8 = new ProjectTable();
            TMentRc RecMentRc = new TMentRc();

            if (ModMode && SlipRc.KVol > 0)
            {
                //改正モードでは、現在手配数から必要数を計算し直す
                OrgTehaiVol = ProjData.KeyVolume * OyaModHiritu;
                // The tree is rescaled only when the status lookup for the slip's order at RBAN 0
                // yields nothing by isNull, and no other row with this code in the same NextEda
                // group has a different JEDA.
                if (TextExtensions.isNull(Database.GetIntEx(
                        "select PSTATUS from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(
                            SlipRc.POrder, SlipRc.PEda,
                            SlipRc.Seiban, SlipRc.BEda) + " and RBAN=0")))
                {
                    //前工程が「子番」でないなら、
                    if (Database.GetInt(
                        "select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(
                            ProjData.Seiban, ProjData.BEda, ProjData.NextEda) +
                        " and RBAN=0 and CODE=" + Database.MojiIns(ProjData.Code) + " and " + Database.NotEqOrNull("JEDA",
                            ProjData.JobBranch.ToString())) == 0)
                    {
                        //引当削除展開先の工程の指示数を率(OyaModHiritu)で修正する
                        if (ProjData1.GetSQL(
                            AppStartup.LedgerDb.ProjSaikiStr(ProjData)))
                        {
                            do
                            {
                                // Each row is addressed by its full key (SEIBAN, BEDA, JEDA,
                                // RBAN), so one statement runs for every row in the tree.
                                Database.ExeSQL(
                                    " update " + AppStartup.ProjTbl +
                                    " set KVOL=KVOL*" + Database.KakkoF(OyaModHiritu) +
                                    " where SEIBAN = " + Database.MojiIns(ProjData1.Seiban) +
                                    " and BEDA = " + ProjData1.BEda.ToString() + " and JEDA= " +
                                    ProjData1.JobBranch.ToString() +
                                    " and RBAN = " + ProjData1.ReceiptNumber.ToString());
                            }
                            while (ProjData1.Next());
                        }
                    }
                }
            }

            // When ProjSaikiStr finds no rows, nothing is copied and no quantities change.
            if (ProjData1.GetSQL(
                AppStartup.LedgerDb.ProjSaikiStr(ProjData)))
            {
                if (SlipRc.KVol > 0) //スリップが０以下ならば積み替える製番はない
                {
                    //残りは製番展開する。
                    string SirSeiban = ProjData.Seiban;
                    string SirBEda = ProjData.BEda.ToString();
                    string SirJEda = ProjData.JobBranch.ToString();
                    string SirTSeiban = ProjData.Seiban;
                    string SirTBEda = ProjData.BEda.ToString();
                    string SirTNextEda = ProjData.NextEda.ToString();

                    // The column list comes from the table definition, with key, status and order
                    // columns replaced by constants. KVOL is scaled to the slip quantity. Example:
                    // KVOL 8, OrgTehaiVol 10, SlipRc.KVol 4 gives a copied KVOL of 3.2.
                    string strfield = TextExtensions.CommaText(AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetFieldNameList);
                    strfield = TextExtensions.ReplaceOnce(strfield, "SEIBAN", Database.MojiIns(SirTSeiban) + " as SEIBAN", true);
                    strfield = TextExtensions.ReplaceOnce(strfield, "BEDA", SirTBEda + " as BEDA", true);
                    strfield = TextExtensions.ReplaceOnce(strfield, "PSTATUS", "0 as PSTATUS", true);
                    strfield = TextExtensions.ReplaceOnce(strfield, "PORDER", Database.MojiIns_Cast("") + " as PORDER", true);
                    strfield = TextExtensions.ReplaceOnce(strfield, "PEDA", "0 as PEDA", true);
                    strfield = TextExtensions.ReplaceOnce(strfield, "KVOL",
                        "KVOL/" + Database.KakkoF(OrgTehaiVol) + "*" + Database.KakkoF(SlipRc.KVol) + " as KVOL", true);
                    if (TextExtensions.isNull(SirBEda))
                        SirBEda = "0";
                    // The tree query joins every source row at RBAN 0 to its tree level, and the
                    // final ORDER BY uses that level.
                    string strsaiki = Database.MakeWithKuTreeProje(SirSeiban, SirBEda, Util.ConvI(SirJEda));
                    string strselect1 = ",saiki ";
                    string strselect2 = "p.SEIBAN=saiki.sb and p.BEDA=saiki.be and p.JEDA=saiki.koj and p.RBAN=0";
                    string strselect3 = " where " + strselect2;
                    string strselect4 = " order by saiki.lvl";
                    // Copies are numbered upward from this value. Example: 7 with three source
                    // rows gives JEDA 7, 8 and 9.
                    int IntM30aSirT1 = Database.GetMaxJEda1(SirTSeiban, Util.ConvI(SirTBEda));
                    if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                    {
                        // On SQL Server the numbering follows the key order of the source rows.
                        // RBAN temporarily holds each row's source JEDA, so that the next update
                        // can find a copy from its old number.
                        strfield = TextExtensions.ReplaceOnce(strfield, "JEDA",
                            "(row_number() over(order by p.SEIBAN,p.BEDA,p.NEXTEDA,p.JEDA,p.RBAN))+" +
                            (IntM30aSirT1 - 1).ToString() + " as JEDA", true);
                        strfield = TextExtensions.ReplaceOnce(strfield, ",RBAN", ",JEDA as RBAN", true);
                        string strins = strsaiki + " insert into " + AppStartup.ProjTbl + " select " + strfield;
                        Database.ExeSQLNoInputDate(
                        strins
                        + " from " + AppStartup.ProjTbl + " p" + strselect1 + strselect3 +
                        " and (not(p.PSTATUS in(6,62,7,72,8,82,9,92,77,772,88,882)))"
                        + "\r\n" + "\r\n"
                        + strselect4);
                        // For each copy above the first, NEXTEDA still holds the parent's old
                        // JEDA. It is replaced by the new JEDA of the copy whose RBAN equals that
                        // old number, and RBAN is reset to 0. Example: source rows 3 and 4, with 4
                        // under 3, copied as 7 and 8; row 8 then points to 7.
                        Database.ExeSQLNoInputDate(
                         "update " + AppStartup.ProjTbl + " set NEXTEDA=" +
                         "(select "+Database.SQL.Case(
                           "" ,new WhenThenPair(Database.IsNull("p.JEDA", false),"0") ,"p.JEDA"
                         ) + " from " + AppStartup.ProjTbl + " p where p.SEIBAN=" + AppStartup.ProjTbl + ".SEIBAN" +
                         " and p.BEDA=" + AppStartup.ProjTbl + ".BEDA " +
                         " and p.JEDA>" + (IntM30aSirT1 - 1).ToString() + "" +
                               "and p.RBAN=" + AppStartup.ProjTbl + ".NEXTEDA),RBAN=0 where SEIBAN=" + Database.MojiIns(SirTSeiban) + " and BEDA=" + SirTBEda +
                         " and JEDA>" + IntM30aSirT1.ToString());
                        // The copy numbered IntM30aSirT1 is attached to the source's NextEda,
                        // which links the new tree at the same place as the original.
                        Database.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NEXTEDA=" + SirTNextEda +
                         ",RBAN=0 where SEIBAN=" + Database.MojiIns(SirTSeiban) +
                          " and BEDA=" + SirTBEda + " and JEDA=" +
                          IntM30aSirT1.ToString());
                    }
                    else if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
                    {
                        string fields = TextExtensions.CommaText( AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetFieldNameList );
                        // On Oracle row_number, ordered by saiki.lvl (tree order), numbers the copies instead, from
                        // IntM30aSirT1, so the first copy again gets IntM30aSirT1.
                        strfield = TextExtensions.ReplaceOnce(strfield,"JEDA","(row_number() over(order by saiki.lvl,p.JEDA,p.RBAN))+"+( IntM30aSirT1 - 1).ToString()+" as JEDA"      ,true);
                        strfield = TextExtensions.ReplaceOnce(strfield,",RBAN",",JEDA as RBAN"      ,true);
                        // On Oracle the tree query and its select sit inside a subquery, and only
                        // the plain field list is inserted, so the saiki columns stay
                        // out of the insert.
                        string strins = " insert into " + AppStartup.ProjTbl + " select " + fields+ " from ("+ strsaiki +
                            " select " + strfield;                        
                        Database.ExeSQLNoInputDate(strins +
                        " from " + AppStartup.ProjTbl + " p" + strselect1 + strselect3 +
                        " and (not(p.PSTATUS in(6,62,7,72,8,82,9,92,77,772,88,882)))" + "\r\n" + "\r\n"
                        + strselect4+") p");
                        // Same parent remapping as on SQL Server, applied to the rows inserted by
                        // the Oracle statement.
                        Database.ExeSQLNoInputDate(
                            "update " + AppStartup.ProjTbl + " set NEXTEDA=" +
                             "(select "+Database.SQL.Case(
                               "" ,new WhenThenPair(Database.IsNull("p.JEDA", false),"0") ,"p.JEDA"
                             ) + " from " + AppStartup.ProjTbl + " p where p.SEIBAN=" + AppStartup.ProjTbl + ".SEIBAN" +
                             " and p.BEDA=" + AppStartup.ProjTbl + ".BEDA " +
                             " and p.JEDA>" + (IntM30aSirT1 - 1).ToString() + "" +
                              "and p.RBAN=" + AppStartup.ProjTbl + ".NEXTEDA),RBAN=0 where SEIBAN=" + Database.MojiIns(SirTSeiban) + " and BEDA=" + SirTBEda +
                            " and JEDA>" + IntM30aSirT1.ToString());
                        Database.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NEXTEDA=" + SirTNextEda +
                             ",RBAN=0 where SEIBAN=" + Database.MojiIns(SirTSeiban) + " and BEDA=" + SirTBEda + " and JEDA=" +
                             IntM30aSirT1.ToString());
                    }

                    // The copy's top row is reloaded so that it can be expanded as an ordinary
                    // Seiban process.
                    ProjDataS8.GetSQL("select * from " + AppStartup.ProjTbl + " p" 
                                      + " where SEIBAN=" + Database.MojiIns(ProjData.Seiban) + " and BEDA=" + ProjData.BEda.ToString() + " and JEDA=" + IntM30aSirT1.ToString()
                                      + " and RBAN=0");
                    // FromProjZanHikiate is true only when the part row has no code.
                    if (SeibanTenkaiSons(dLevel, SlipData, HikiData, ProjDataS8, ProjData.Seiban, ProjData.BEda,
                        OyaSlipRc, dPrtsRc, dPSumi, ref TaishouCount, default(TSlipRc), ref ErrMsg, ListTaishou, IsPInpt:false, 
                        TenkaiMode: TSeibanTenkaiMode.NormalSeibanTenkai, 
                        FromProjForProccesCount:FromProjForProccesCount, FromProjZanHikiate: TextExtensions.isNull(dPrtsRc.Code)))
                    {
                        // After a successful expansion, a status in the listed set goes through
                        // NewPStatus. Only a positive result is saved and counted in TaishouCount.
                        if (TextExtensions.In(ProjDataS8.PStatus, 0, 2, 4, 42, 5, 52))
                        {
                            int statsh = NewPStatus(ProjDataS8.PStatus, true);
                            if (statsh > 0)
                            {
                                ProjDataS8.PStatus = statsh;
                                ProjDataS8.Update();
                                TaishouCount = TaishouCount + 1;
                            }
                        }
                    }
                    // Every row of the new copy's tree is listed for exclusion, as well as the
                    // source rows handled below.
                    if (ProjDataS.GetSQL(
                        AppStartup.LedgerDb.ProjSaikiStr(ProjDataS8)))
                    {
                        do
                        {
                            RecMentRc.Seiban = ProjDataS.Seiban;
                            RecMentRc.BEda = ProjDataS.BEda;
                            RecMentRc.JEda = ProjDataS.JobBranch;
                            if (!MentRcJogaiList.Contains(RecMentRc))
                            {
                                MentRcJogaiList.Add(RecMentRc);
                            }
                        }
                        while (ProjDataS.Next());
                    }
                }

                //saikiを使うので、最後に大本の数を修正します
                do
                {
                    RecMentRc.Seiban = ProjData1.Seiban;
                    RecMentRc.BEda = ProjData1.BEda;
                    RecMentRc.JEda = ProjData1.JobBranch;
                    if (!MentRcJogaiList.Contains(RecMentRc))
                    {
                        MentRcJogaiList.Add(RecMentRc);
                    }

                    // The source row itself gets KVOL set to OrgTehaiVol minus the slip quantity,
                    // and the other rows are scaled by the same share. Example: OrgTehaiVol 10 and
                    // slip 4 set the source row to 6, and a row with KVOL 8 becomes 4.8, which
                    // with the copy's 3.2 makes the original 8 again.
                    if (ProjData1.JobBranch == ProjData.JobBranch)
                    {
                        Database.ExeSQL(
                            " update " + AppStartup.ProjTbl +
                            " set PSTATUS=13,KVOL=" + Database.KakkoF(OrgTehaiVol - SlipRc.KVol) +
                            " where SEIBAN = " + Database.MojiIns(ProjData.Seiban) + " and BEDA = " + ProjData.BEda.ToString() + " and JEDA= " + ProjData.JobBranch.ToString() +
                            " and RBAN = " + ProjData.ReceiptNumber.ToString());
                        // The database row is updated in every case, but the in-memory status and
                        // the count change only for a row with a positive NextEda.
                        if (ProjData.NextEda > 0)
                        {
                            ProjData.PStatus = 13;
                            TaishouCount = TaishouCount + 1;
                        }
                    }
                    else
                    {
                        Database.ExeSQL(
                            " update " + AppStartup.ProjTbl + " set PSTATUS=132,KVOL=KVOL/" +
                            Database.KakkoF(OrgTehaiVol) +
                            "*" + Database.KakkoF(OrgTehaiVol - SlipRc.KVol) +
                            " where SEIBAN = " + Database.MojiIns(ProjData1.Seiban) + " and BEDA = " + ProjData1.BEda.ToString() + " and JEDA= " + ProjData1.JobBranch.ToString() +
                            " and RBAN = " + ProjData1.ReceiptNumber.ToString());
                    }
                }
                while (ProjData1.Next());
            }
        }
        #endregion
        /// <summary>
        /// 展開した伝票の改正IDを変更する。
        /// 子番かどうかはPEdaで判断する
        /// </summary>
		public void MentRevOfSlip(TSlipRc OyaSlipRc,TPrtsMemoryRc dPrtsRc)
		{
            // Runs only when the parent slip has an order number and the part carries a revision.
            // It updates the order's KBAN 0 row only when REV is empty or lower than the new
            // value, so this update only raises the revision.
            if (TextExtensions.isNotNull(OyaSlipRc.POrder) && TextExtensions.isNotNull(dPrtsRc.Revision))
            {
                Database.ExeSQL(
                    "Update " + AppStartup.SlipTbl
                    + " set REV=" + Database.MojiIns(dPrtsRc.Revision)
                    + Database.SetInputDate(false)
                    + " where PORDER=" + Database.MojiIns(OyaSlipRc.POrder) + " and PEDA=" + Util.ConvS(OyaSlipRc.PEda) + " and KBAN=0"
                    + " and (" + Database.IsNull("REV") + " or REV<" + Database.MojiIns(dPrtsRc.Revision) + ")"
                    );
            }
        }
		#endregion

        #region クラス部品表展開から引き継いだ共通サブルーチン
        /// <summary>
        /// 製番展開したとき、下位側の工程を製番展開します。
        /// _SeibanTenkaiSonsを呼び、最終発番番号を設定に反映します。
        /// </summary>
        /// <param name="SlipData">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="HikiData">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="ProjData">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="dSeiban">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="dBEda">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="OyaSlipRc">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="dPrtsRc">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="dPSumi">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="TaishouCount">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="ErrMsg">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="ListTaishou">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="IsPInpt">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="TenkaiMode">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="FromProjForProccesCount">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="FromProjZanHikiate">void _SeibanTenkaiSonsを参照下さい</param>
        /// <param name="MentSeikOya">void _SeibanTenkaiSonsを参照下さい</param>
        public bool SeibanTenkaiSons(int dLevel, SlipTable SlipData, HikiTable HikiData, ProjectTable ProjData, string dSeiban, int dBEda, 
            TSlipRc OyaSlipRc, TPrtsMemoryRc dPrtsRc, string dPSumi, ref int TaishouCount, TSlipRc JibunSlipRc,  ref string ErrMsg, MultiValueMap ListTaishou, bool IsPInpt=false,
            TSeibanTenkaiMode TenkaiMode = TSeibanTenkaiMode.NormalSeibanTenkai, bool FromProjForProccesCount = false, bool FromProjZanHikiate = false,
            decimal OyaKouki=-1, bool MentSeikOya=true)
        {
            // The inner expansion's result is returned unchanged after the counters are copied.
            bool blRet = _SeibanTenkaiSons(dLevel, SlipData, HikiData, ProjData, dSeiban, dBEda, OyaSlipRc, dPrtsRc, dPSumi, ref TaishouCount, JibunSlipRc,
                ref ErrMsg, ListTaishou, IsPInpt, TenkaiMode, FromProjForProccesCount, FromProjZanHikiate, OyaKouki, MentSeikOya);

            // When MultiSetPOrder is off, each AppGlobals last-number counter that is zero or more
            // is copied into the settings object; a negative counter leaves its setting unchanged.
            if (!ConfigSettings.MultiSetPOrder)
            {
                if (AppGlobals.LastNumOrderSlip >= 0)
                    ConfigSettings.LastNumOrderSlip = AppGlobals.LastNumOrderSlip;
                if (AppGlobals.LastNumOrderWork >= 0)
                    ConfigSettings.LastNumOrderWork = AppGlobals.LastNumOrderWork;
                if (AppGlobals.LastNumOrderGaic >= 0)
                    ConfigSettings.LastNumOrderGaic = AppGlobals.LastNumOrderGaic;
                if (AppGlobals.LastNumOrderCons >= 0)
                    ConfigSettings.LastNumOrderCons = AppGlobals.LastNumOrderCons;
            }
            return blRet;
        }
        #endregion
    }
}

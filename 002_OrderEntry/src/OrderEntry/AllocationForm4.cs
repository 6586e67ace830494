/*
 * Lists stock rows in a search form and, when applied, allocates them to the receipt line held by
 * the owning form, all inside one database transaction. CalcHikiateKanou turns the selected rows
 * into OR filters kept in IkkatuWhere and SeibWhere. PrepareSQL splices IkkatuWhere into the query
 * placeholders, and the apply handler uses SeibWhere to find lot links. The apply handler walks
 * the checked rows and caps each allocation by the remaining request, lot and part free stock, and
 * the row's unallocated count. It then registers each result through ReceiptEntryForm.Instance and
 * rolls everything back if a step throws.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using AlneNix;

namespace OrderEntry
{
	public class AllocationForm4 : SearchForm
	{
		// フォームの型
		public static Type FormType = typeof(AllocationForm4);

		/// <summary>
		/// The same object as the inherited Lib (both are set in the constructor), kept under its
		/// concrete type so its members need no cast.
		/// </summary>
		public AllocationFormLibrary2 FrmLib;
		
		public static AllocationForm4 Instance;

		private System.ComponentModel.IContainer components = null;
		
		public AllocationForm4()
		{
			InitializeComponent();

			FrmLib = new AllocationFormLibrary2();
			Lib = FrmLib;
		}

		/// <summary>
		/// ターゲットロードイベント名称
		/// </summary>
		public override void Each_Load(object sender, EventArgs e)
		{
			base.Each_Load(sender,e);


			// The apply handler also creates these when they are still null, so it does not depend
			// on this load having run first.
			RLib = new ReceManager(SystemSettings);			Allocator = new AllocationManager(SystemSettings);

		}

		private string helperText;

		/// <summary>
		/// OR-joined filters rebuilt by CalcHikiateKanou from the selected rows. IkkatuWhere still
		/// contains a [FROMPS] placeholder, which PrepareSQL fills with 'S' or 'P' depending on the
		/// branch it is put into.
		/// </summary>
		private string SeibWhere = "";
		private string IkkatuWhere = "";
		
		public static string BaikAndWhere = "";
		public static string BaikCust = "";

		public ReceManager RLib;		public AllocationManager Allocator;
		
		/// <summary>
		/// SQL作成
		/// </summary>
		/// <param name="SelectStr"></param>
		/// <param name="FromStr"></param>
		/// <param name="WhereStr"></param>
		/// <param name="UnionStr"></param>
		/// <param name="OrderByStr"></param>
		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
		{
			//＜単発起動の判定＞
			if (TextExtensions.isNull(OwnerFrm))
			{
				//単発起動は注文情報なし
				WhereStr = WhereStr.Replace("[SERCHDATAS]", "");
				// Without an owning form there is no receipt line to allocate for, so the search
				// placeholder is dropped and the union branch is discarded entirely.
				UnionStr = "";
			}
			else
			{
				//絞り込み条件
				string SiboriWhere = Dh.SiboriWhereBun(Dh.SearchPanel, Dh.SearchPanel.BtnDo.Checked, Dh.SearchPanel.BtnAnd.Checked, "");

				// Opens a derived table over the whole union so the ORDER BY applies to the
				// combined rows; it is closed by the ") temp " prefix added to OrderByStr below,
				// and the two edits must stay paired.
				SelectStr = "select * from ( " + SelectStr;
				//<ユニオン>
				//Sは売上データが対象
				UnionStr = UnionStr.Replace("[SERCHDATAS]",
					" and s.CODE = " + SqlHelper.QuoteValue(OwnerFrm.SubDh.Database.Code) + //注文の引当可能数を取得する為条件に 
					SqlHelper.AndPlus(IkkatuWhere.Replace("[FROMPS]", SqlHelper.QuoteValue("S"))) +
					SqlHelper.AndPlus(SiboriWhere)
				);
				//	Pは引当データが対象
				UnionStr = UnionStr.Replace("[SERCHDATAP]",
					" and s.CODE = " + SqlHelper.QuoteValue(OwnerFrm.SubDh.Database.Code) + //注文の引当可能数を取得する為条件に 
					SqlHelper.AndPlus(IkkatuWhere.Replace("[FROMPS]", SqlHelper.QuoteValue("P"))) +
					SqlHelper.AndPlus(SiboriWhere)
				);
				//< ユニオンしない部分のWhere句 ＞
				WhereStr = WhereStr.Replace("[SERCHDATAS]",
					" and s.CODE = " + SqlHelper.QuoteValue(OwnerFrm.SubDh.Database.Code) + //注文の引当可能数を取得する為条件に
					SqlHelper.AndPlus(IkkatuWhere.Replace("[FROMPS]", SqlHelper.QuoteValue("S")))
				);
				OrderByStr = ") temp " + OrderByStr;
			};

			// The base class builds the final statement from the strings edited above, so every
			// placeholder replacement has to happen before this call.
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
			
		}
		
		/// <summary>
		/// 適用ボタン
		/// </summary>
		public override void On_BtnTekiyou_Click(object sender, EventArgs e)
		{
			if (IsEfldSearchFormThenSetValue())
			{
				return;
			}
			
			//×月×日までの伝票を引当引当処理を開始します。よろしいでしょうか
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(40317), null))		return;
			
			//引当数量を退避しておく(エラー知らせメッセージ用に)
			decimal KVolSave = OwnerFrm.SubData.OriginalUnitPrice;
			
			

			//	引当数量を転記							
			ReceiptTableAccess RecRec=new ReceiptTableAccess();	RActTable RowRec = new RActTable();
			RecRec.GetNoData();
			SqlHelper.CopyDt2Dt(OwnerFrm.SubData, RowRec);
			// Copies the owner's detail row into the new header record, mapping JITU0 onto KVOL.
			// RecRec collects every allocation made in the loop and is inserted once after it.
			SqlHelper.CopyDt2Dt(OwnerFrm.SubData, RecRec, null, false, new Dictionary<string,string>{ {"JITU0","KVOL"} });
			TRActRc DefACt = ((RActTable)OwnerFrm.SubData).All;

			if (Allocator == null)		Allocator = new AllocationManager(SystemSettings);
			if (RLib == null)		RLib = new ReceManager(SystemSettings);
			// The receipt entry form's record set is created on demand because its ItemRc supplies
			// DoSeiban here and is passed by ref to later checks.
			if (ReceiptEntryForm.Instance.Records == null)		ReceiptEntryForm.Instance.Records = new StockMovementProcessor(SystemSettings, RLib);
			RecRec.DoSeiban = ReceiptEntryForm.Instance.Records.ItemRc.DoSeiban;

			
			try
			{
				// Every write up to EndTrans belongs to this transaction; the catch block rolls it
				// back and the finally block resets the receipt entry form either way.
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(40318), true);
				// Quantity allocated but not yet written to a detail line, keyed by order, branch
				// and source. Rows sharing a key draw down one shared balance.
				SortedList<string, decimal> TmpOldJitu = new SortedList<string, decimal>();
				
				decimal ZumiKVol = 0;
				decimal HikiAte = 0;
				decimal HikiZan;
				//	納期／伝票日付を検索日付に
				RecRec.NDate = OwnerFrm.SubData.FDate;			RecRec.CDate = OwnerFrm.SubData.FDate;
				RecRec.HDate = OwnerFrm.SubData.FDate;
				MainDh.Database.First();
				int IkkatuCnt = 0;
				
				//ロット引当処理用
				int LotSuiTotalCntZan =0;

				// Rows are visited in FDATE then SEIBAN order, so earlier-dated rows get first
				// claim on the limited stock.
				foreach ( int Point in MainDh.SelectedList(1, true, "FDATE,SEIBAN") ) //DB明細レコードのループ抽出
				{
					MainData.CurrentIndex = Point; // 作成したチェック列のデータセット
					
					// ZAN may carry a second figure in parentheses. For "10(3)" the index is 2 and
					// the usable count is "10"; for "8" there is no parenthesis, the length 1 is
					// used, and the count is "8".
					LotSuiTotalCntZan = MainDh.Database.GetStr("ZAN").IndexOf("(");
					if (LotSuiTotalCntZan == -1) LotSuiTotalCntZan = MainDh.Database.GetStr("ZAN").Length; //未入荷がなければ、ロットの水揚げフルで払い出し出来ます。
					//(2)品番の総未引当数
					HikiZan = 0;
					// Free stock for the part: the sum of (JITU0-HAIKI)-(TUVOL+KARIUVOL) over
					// positive rows in the P table, with the S-table sum for the listed AKUBU
					// codes added next. It is reduced after each allocation.
					HikiZan =   SqlHelper.GetDcm(" select SUM(( JITU0- HAIKI)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.PActTbl + 
									" where ( JITU0- HAIKI)>( TUVOL +  KARIUVOL) and " + 
									"   CODE=" + SqlHelper.QuoteValue(MainDh.Database.Code) + " and " + 
									"  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and " +
									"   HOKAN=" + SqlHelper.QuoteValue(MainDh.Database.Hokan) + 
									" and " + SqlHelper.MakePOrderEStr(MainDh.Database.POrder,MainDh.Database.ProcessBranch, "")
								);
					HikiZan +=	SqlHelper.GetDcm(" select SUM(( JITU0- HAIKI)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.SActTbl + 
									" where ( JITU0- HAIKI)>( TUVOL+ KARIUVOL) and  KBAN=0  " +
									" and ( AKUBU=N'I' or " +
									"  AKUBU=N'J' or  AKUBU=N'K' or  AKUBU=N'L' or  AKUBU=N'T' or  AKUBU=N'Z' or  AKUBU=N'Q') " +
									" and " +
									"   CODE=" + SqlHelper.QuoteValue(MainDh.Database.Code) + " and " +
									"  ( DORIREKIKO<>0 or " +
									"   DOSEIBAN in(1,2,4) ) and " + 
									"   HOKAN=" + SqlHelper.QuoteValue(MainDh.Database.Hokan) + 
									" and " + SqlHelper.MakePOrderEStr(MainDh.Database.POrder,MainDh.Database.ProcessBranch, "")
								);
					string POrderPEda = MainDh.Database.POrder + MainDh.Database.ProcessBranch.ToString() + MainDh.Database.fromPS;
					if (! TmpOldJitu.ContainsKey(POrderPEda))
					{
						// Starts the key at zero so that only quantity actually allocated in this
						// click can be written back.
						TmpOldJitu.Add(POrderPEda,0);//引当数量を超えてうちやわなあいように0にしてる
					}

					DataRowEditor LnkPRc = new DataRowEditor(); //注文引当レコード
					bool SeibanDone = false;
					if ( TextExtensions.isNotNull(MainDh.Database.Seiban) )
					{
						if ( LnkPRc.GetSQL(" select se.KVOL-se.HVOL as SZAN,se.SEIBAN,se.BEDA,lp.HVOL,se.KVOL from " + AppStartup.LnkPTbl + " lp " +
								" inner join " + AppStartup.SeibTbl + " se on se.SEIBAN = lp.SEIBAN and se.BEDA = lp.BEDA where " + 
								SqlHelper.MakePOrderEStr(MainDh.Database.POrder,MainDh.Database.ProcessBranch, "lp") + SqlHelper.AndPlus(SeibWhere) )
						)
						{
							//ロット引当
							//＜引当数量を求める＞
							//　引当数量＝品番の総引当出来る数と　注文数と　製番の水揚げ数、の一番小さいもの
							do //引当処理 (引当対象ロット分ループ)
							{
								// Takes the smallest of four limits. With HVOL 5, remaining
								// request 8, SZAN 6 and HikiZan 20 this gives 5; the row's
								// unallocated count of 4 then lowers it to 4.
								HikiAte = UiMessages.Small(
											LnkPRc.HVolume,
											UiMessages.Small(
												KVolSave - ZumiKVol, //を超えないように
												UiMessages.Small(			// と製番引当出来数と
													LnkPRc.GetDcm("SZAN"), 
													HikiZan            // 品番トータル引当数（すなわち、品番の引当出来る数）
												)
											) //を超えないように
										);
								HikiAte = UiMessages.Small(
												UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan)),//と伝票未引当数量と
												HikiAte
											 );	//引当数量の小さい方
							   
								// Inside a do-while, continue jumps to the Next() test, so a lot
								// with nothing to give is skipped rather than ending the loop.
								if( HikiAte<=0) continue;
								//引当処理
								Allocator.HikiateFromRece  ( 
														  (DataRowEditor)RecRec
														, LnkPRc.Seiban
														, LnkPRc.BEda 
														, false
														, HikiAte		
														, false 
													);
								ZumiKVol = ZumiKVol + HikiAte; // 総仮置済み数量
								TmpOldJitu[POrderPEda] += HikiAte; //仮置き数量
								HikiZan = HikiZan - HikiAte;
							}
							while(LnkPRc.Next());
							// Set whenever link rows were found, even if every lot was skipped, so
							// the fallback below does not run for such a row.
							SeibanDone = true;
						}
					}

					//製番が存在しない場合のロットから引当
					if ( !SeibanDone && HikiZan > 0 && (KVolSave - ZumiKVol > 0 ) )
					{
						SalesLinkLedger RLOmu=new SalesLinkLedger(); //ロットマスタ レコードオブジェクト
						PurchaseLinkLedger RLOmuRen=new PurchaseLinkLedger(); //ロットマスタ連結レコードオブジェクト
						SeibanTable RCJFtu=new SeibanTable(); //仕番引当レコードオブジェクト
						
						// Fallback for rows without lot links: capped by the remaining request,
						// the row's unallocated count and the header's KeyVolume.
						HikiAte = UiMessages.Small(
										KVolSave - ZumiKVol, //を超えないように
										UiMessages.Small(
											UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan)), //と伝票未引当数量　
											RecRec.KeyVolume
										)
								  );

						
						// The seiban is keyed by the header's order and slip number, so repeated
						// rows in one click reuse and enlarge the same seiban record.
						if (RCJFtu.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(RecRec.SOrder, RecRec.SlipNumber)))
						{
							//製番管理無しなので常に製番は伝票（納品）単位
							decimal zenKvol = RCJFtu.HVolume;//計算のため、事前にHVOLのバックアップをとっている
							// KeyVolume grows by the new amount and HVolume is raised to match.
							// With HVolume 3, KeyVolume 3 and HikiAte 2, both become 5 and 2 is
							// allocated; the difference is stored back into HikiAte.
							RCJFtu.KeyVolume +=  HikiAte;
							RCJFtu.Update();
							
							RCJFtu.HVolume = RCJFtu.KeyVolume;
							Allocator.HikiateFromRece((DataRowEditor)RecRec, RecRec.SOrder, RecRec.SlipNumber, true, RCJFtu.HVolume - zenKvol, true);
							HikiAte = RCJFtu.HVolume - zenKvol;
						}
						else
						{
							Allocator.MakeSeibanFromRece (RLib , RLOmu, RCJFtu, RecRec
														, ref ReceiptEntryForm.Instance.Records.ItemRc
														, TMakeSeibanMode.ExceptMakeSeiban
														, false, HikiAte);
							// For a newly made seiban the key volume is capped again by part free
							// stock and the row's unallocated count.
							RCJFtu.KeyVolume = UiMessages.Small(
												UiMessages.Small(
													HikiAte//と伝票数量
													, HikiZan//と品番未引当数と
												),
												UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan)) //と伝票未引当数量　
											);
					   }
					   IkkatuCnt ++;
					   RCJFtu.HLevel = 1;
						// The single order line that HikiateAll is allowed to allocate against.
						TTaishouRc Taisho = new TTaishouRc();
						Taisho.Code = MainDh.Database.Code;
						Taisho.POrder = MainDh.Database.POrder;
						Taisho.PEda = MainDh.Database.ProcessBranch;
						MultiValueMap TaisyoRows= new MultiValueMap();
						TaisyoRows.Add(Taisho.Code, Taisho);

						TmpOldJitu[POrderPEda] += HikiAte;  

						LinkPRecord TmpLink=new LinkPRecord();
						TmpLink.Seiban = RCJFtu.Seiban;
						TmpLink.BEda = RCJFtu.BEda;
						TmpLink.HVol = HikiAte;
						// A temporary link marked "Mihikiate" with branch 0 carries the quantity
						// into HikiateAll. The existence check below treats a leftover marker as
						// an allocation that did not complete.
						TmpLink.POrder = "Mihikiate";
						TmpLink.PEda = 0;

						//オブジェクトの作成
						RLOmuRen.GetNoData();
						  //未引当レコード
						RLOmuRen.Insert(TmpLink);
						// Allocates the seiban against the target rows in NoHikiateSeibanTenkai
						// mode; the seiban's Update only follows after it.
						Allocator.HikiateAll(RCJFtu , TaisyoRows , true , true , null , false , TSeibanTenkaiMode.NoHikiateSeibanTenkai , false);
						ZumiKVol = ZumiKVol + HikiAte;
						RCJFtu.Update();
				
						if ( SqlHelper.ExistsSQL(
								" select SEIBAN from " + AppStartup.LnkPTbl + 
								" where " + SqlHelper.MakeSeibEStr(TmpLink.Seiban, TmpLink.BEda) + 
								" and " + SqlHelper.MakePOrderEStr("Mihikiate", 0, "")
							)
						)
						{
							// Raises the same cancel message as the final shortage check, so the
							// transaction does not commit with the marker link left in place.
							AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));
						}
					}
					// Only writes a detail line when this click actually allocated something for
					// the key.
					if (TmpOldJitu.ContainsKey(POrderPEda) && TmpOldJitu[POrderPEda] > 0) //引き当て後の無理がなければ
					{
						OwnerFrm.SubData.SetVal("IPORDER", MainDh.Database.POrder);
						OwnerFrm.SubData.SetVal("IEDA", MainDh.Database.ProcessBranch);
						OwnerFrm.SubData.SetVal("IBUN", MainDh.Database.Portion);
						OwnerFrm.SubData.SetVal("FROMPS", MainDh.Database.fromPS);
						OwnerFrm.SubData.SetVal("BUN", SqlHelper.GetMaxBunRAct1(OwnerFrm.SubData.SOrder, OwnerFrm.SubData.SlipNumber));
						// Writes at most the row's unallocated count. With 7 held and ZAN 5, JITU
						// becomes 5 and 2 stays for the next row with the same key; with 3 held,
						// JITU is 3 and the balance drops to 0.
						if (TmpOldJitu[POrderPEda] >= UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan))) 
						{
							OwnerFrm.SubData.SetVal("JITU", UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan)));
							OwnerFrm.SubData.SetVal("JITU0", UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan)));
							TmpOldJitu[POrderPEda] = TmpOldJitu[POrderPEda] - UiMessages.ConvD(MainDh.Database.GetStr("ZAN").Substr(0,LotSuiTotalCntZan));
						}
						else
						{
							OwnerFrm.SubData.SetVal("JITU", TmpOldJitu[POrderPEda]);
							OwnerFrm.SubData.SetVal("JITU0", TmpOldJitu[POrderPEda]);
							TmpOldJitu[POrderPEda] = 0;
						}
						// Reads OriginalUnitPrice after JITU and JITU0 were set above.
						RecRec.ActualQuantity += OwnerFrm.SubData.OriginalUnitPrice; //引当合計
						OwnerFrm.SubData.Hokan = MainDh.Database.Hokan;
						OwnerFrm.SubData.LotName = MainDh.Database.LotName;
						// 得意先ＣＯＤＥには、引当元のＣＯＤＥ
						RLib.SetRcs(OwnerFrm.SubData.Code, OwnerFrm.SubData.Hokan, OwnerFrm.SubData.Cust, OwnerFrm.SubData.FDate, ref ReceiptEntryForm.Instance.Records.ItemRc, ref ReceiptEntryForm.Instance.Records.SectRc, ref ReceiptEntryForm.Instance.Records.CustRc, ref ReceiptEntryForm.Instance.Records.CurrRc);
						Boolean wkFlg = false;
						int wkInt = 0;
						string wkString = "";
						// The column checks stop at the first column that fails. CheckRAct runs only when
						// every column passed, and a failed check ends the entry below.
						foreach (DataColumn xxx in RowRec.Table.Columns) //ロット部分に入力された金額があった場合、上書きされる
						{
							wkFlg = RLib.CheckRece(false, OwnerFrm.SubData, ReceiptEntryForm.Instance.SelectedDMode, xxx.ColumnName, ref wkInt, ref wkString, ref ReceiptEntryForm.Instance.Records.ItemRc, ref ReceiptEntryForm.Instance.Records.SectRc, ref ReceiptEntryForm.Instance.Records.CustRc, ref ReceiptEntryForm.Instance.Records.NoubaRc, ref ReceiptEntryForm.Instance.Records.CurrRc, true, default(TReceRc), false, false, DefACt );
							if (!wkFlg)
							{
								break;
							}
						}
						if (wkFlg)
						{
							wkFlg =RLib.CheckRAct((RActTable)OwnerFrm.SubData, (ReceiptTableAccess)OwnerFrm.MainData, ReceiptEntryForm.Instance.thisTaxRate, ReceiptEntryForm.Instance.Records.ItemRc, ReceiptEntryForm.Instance.Records.CustRc, "");
						}
						if (!wkFlg)
						{
							// Ends the entry with the message filled in by CheckRece.
							AppStartup.Err.Exit(wkString);
						}
						// The allocation type comes from the bar first. The row's own AccountClass
						// is used only when the bar yields err and that class is not null.
						ReceiptEntryForm.TAkubu AKTYpe = ReceiptEntryForm.Instance.GetAKTYpe(ReceiptEntryForm.Instance.GetAkubuFromBar());
						
						TDMode MYMode = SelectedDMode;
						if (TextExtensions.isNotNull(OwnerFrm.SubData.AccountClass) && AKTYpe == ReceiptEntryForm.TAkubu.err)
						{
							AKTYpe = ReceiptEntryForm.Instance.GetAKTYpe(OwnerFrm.SubData.AccountClass);
						}
						// Registers the filled-in detail line through the receipt entry form, once
						// per row that received stock.
						ReceiptEntryForm.Instance.Touroku(AKTYpe, MYMode, true);
					}
				}
				// The header is inserted after the loop. If its KeyVolume still exceeds HVolume,
				// the shortfall cancels the whole transaction.
				RecRec.SLevel = 2;
				RecRec.CaseVolume = RecRec.KeyVolume;
				RecRec.Insert(RecRec.All , TDMode.New , true);
				//実際に出庫を実行しようとしてエラーとなる数があるか確認する
				if ( RecRec.KeyVolume-RecRec.HVolume > 0 )
				{
					AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));
				}

				SqlHelper.EndTrans(MessageTranslator.TransMsg(40318));
			}
			catch (Exception Ex)

			{	
				// Rolls back everything written since BeginTrans, including rows already
				// registered in earlier iterations.
				SqlHelper.RBTrans(MessageTranslator.TransMsg(40318));
				AppStartup.Err.Show( MessageTranslator.TransMsg(40318), Ex );
			}
			finally
			{
				// Runs on success and on failure, leaving the receipt entry form ready for a new
				// line.
				ReceiptEntryForm.Instance.SetAddBtn();
				ReceiptEntryForm.Instance.SubDh.GetNoRecord();
				ReceiptEntryForm.Instance.SubDh.MeisaiClear();
			}
		}
		
		/// <summary>
		/// 総数量表示
		/// </summary>
		public decimal CalcHikiateKanou()
		{
			decimal TotalZan; TotalZan = 0;
			// Cleared first so filters from an earlier selection never carry over.
			IkkatuWhere= "";			SeibWhere = "";
			string UnionStr = "";
			SeibanTable TmpSCJRc= new SeibanTable();	DataRowEditor TmpPEOmu= new DataRowEditor();
			if ( MainDh.Database.ExistRecord )
			{
				//DB明細レコードのループ抽出
				var ix = MainDh.SelectedList(0);
				if (ix.Count > 0)
				{
					foreach (int Point in ix)
					{
						MainDh.Database.CurrentIndex = Point;
						// A null seiban is matched with IsNull on both SEIBAN and BEDA instead of
						// an equality test.
						if (TextExtensions.isNull(MainDh.Database.Seiban))
						{
							SeibWhere = SqlHelper.PlusOr(SeibWhere) + "(" + SqlHelper.IsNull("se.SEIBAN", false) + " and " + SqlHelper.IsNull("se.BEDA", false) + ")";
						}
						else
						{
							SeibWhere = SqlHelper.PlusOr(SeibWhere) + "( se.SEIBAN = " + SqlHelper.QuoteValue(MainDh.Database.Seiban) + " and se.BEDA = " + MainDh.Database.BEda.ToString() + ")";
						}
						// Each selected row adds one OR group on order, branch, portion, source
						// and seiban. [FROMPS] is left as a placeholder for PrepareSQL to fill in
						// per branch.
						IkkatuWhere = SqlHelper.PlusOr(IkkatuWhere) + "( s.PORDER = " + SqlHelper.QuoteValue(MainDh.Database.POrder) +
																" and s.PEDA = " + MainDh.Database.ProcessBranch.ToString() +
																" and s.BUN = " + MainDh.Database.Portion.ToString() +
																" and [FROMPS] = " + SqlHelper.QuoteValue(MainDh.Database.fromPS) +
																" and" + SqlHelper.EqChkNull("se.SEIBAN", MainDh.Database.Seiban) +
																" and se.BEDA = " + MainDh.Database.BEda.ToString() + ")";
						UnionStr = SqlHelper.PlusOr(UnionStr) + "( s.PORDER = " + SqlHelper.QuoteValue(MainDh.Database.POrder) +
																" and s.PEDA = " + MainDh.Database.ProcessBranch.ToString() +
																" and s.BUN = " + MainDh.Database.Portion.ToString() +
																" and [FROMPS] = " + SqlHelper.QuoteValue(MainDh.Database.fromPS) + ")";
					}
					// Wraps each OR chain with SetKakko before it is appended to other conditions,
					// so it combines as a single condition.
					IkkatuWhere = SqlHelper.SetKakko(IkkatuWhere);
					SeibWhere = SqlHelper.SetKakko(SeibWhere);
				}
			}
			// The filters must be in place before the search this triggers, because PrepareSQL
			// reads IkkatuWhere when it builds the query.
			SubDh.MeisaiHyouji();
			return TotalZan;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: sets the child order of the inherited panels and the form's size, name
		/// and caption, with layout suspended until the end.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// SJExcept
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SJExcept";
			this.Text = "SJExcept";
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
	
    /// <summary>
    /// ライブラリクラス
    /// </summary>
	public class AllocationFormLibrary2 : SharedServices
	{			
		/// <summary>
		/// Adds nothing to SharedServices. The form keeps the one instance in both FrmLib and Lib.
		/// </summary>
		public AllocationFormLibrary2()
		{
			
		}

	}
}
